/*
 * Routes each log entry by locale and server type. With locale "tw" it goes only through
 * BpLogManager's HTTP post. Otherwise it goes through the native log helper, and on servers other
 * than REAL or QA it also goes through BpLogManager. The user ID sent to BpLogManager is "guest"
 * until setUserID changes it; the helper path never receives a user ID.
 */
using System;
using UnityEngine;

namespace SeldeTraLog
{
    public class SeldeTraLogManager
    {
        private SeldeTraLogHelper m_pHelper	= null;
		private string mUserID				= "guest";

        private static SeldeTraLogManager pInstance = null;
        
        public static SeldeTraLogManager GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                pInstance = new SeldeTraLogManager();
            }
            return pInstance;
        }

        private SeldeTraLogManager()
        {
            m_pHelper = new SeldeTraLogHelper();
        }

		public void setUserID(string userID)
		{
			mUserID = userID;
		}

        public void SendLog(int nLogID, int nLogDetailID, int nAccountSeq, string sLogDescJsonString)
        {
			if (Game_Setting.Get_Local().Equals("tw"))
			{
				BpLogManager.Instance.SendLog(nLogID, nLogDetailID, nAccountSeq, mUserID, sLogDescJsonString);
			}
			else
			{
				if( Game_Setting.Get_Server() == SERVER_TYPE.REAL || Game_Setting.Get_Server() == SERVER_TYPE.QA )
				{
					m_pHelper.SendLog(nLogID, nLogDetailID, nAccountSeq, sLogDescJsonString);
				}
				else
				{
					m_pHelper.SendLog(nLogID, nLogDetailID, nAccountSeq, sLogDescJsonString);
					BpLogManager.Instance.SendLog(nLogID, nLogDetailID, nAccountSeq, mUserID, sLogDescJsonString);
				}
			}
        }
    }
}
