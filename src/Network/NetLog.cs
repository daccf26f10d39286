/*
 * Builds network log lines that start with a marker and the current time, and returns at once when
 * Game_Setting.Get_Debug() reports that debug mode is off.
 */
using System;


//***************************************************************************
//	Network Log Printer
//***************************************************************************

namespace Network
{
    public class NETLOG
    {
        /// <summary>
        /// Private constructor: the class is used only through its static Write methods.
        /// </summary>
        private NETLOG()
        {
        }
        //---------------------------------------------------------------------
        //	데이터를 받아활용합니다.
        //---------------------------------------------------------------------
        static public void Write(String strFormat, params object[] values)
        {
            if (!Game_Setting.Get_Debug()) return; // 디버깅 모드가 아니면 로그 찍지 마라.

            // [ 날짜 시간 ] ----------------------------
            String strSystem = ">>>>>>>>>>>>>>>>>>>> " +
                                String.Format("[ {0:tt hh:mm:ss}.{1} ] ", DateTime.Now, DateTime.Now.Millisecond);
            //------------------------------------------

            String strMSG = strSystem + String.Format(strFormat, values);

        }

        /// <summary>
        /// Unlike the overload above, strFormat is appended as is, so braces in it are not read as
        /// placeholders. Both build a stamp like [ PM 03:07:09.42 ], with the AM/PM marker from the
        /// current culture and milliseconds that are not zero-padded.
        /// </summary>
        static public void Write(String strFormat)
        {
            if (!Game_Setting.Get_Debug()) return; // 디버깅 모드가 아니면 로그 찍지 마라.

            // [ 날짜 시간 ] ----------------------------
            String strSystem = ">>>>>>>>>>>>>>>>>>>> " +
                                String.Format("[ {0:tt hh:mm:ss}.{1} ] ", DateTime.Now, DateTime.Now.Millisecond);
            //------------------------------------------

            String strMSG = strSystem + strFormat;

        }
    }
}
