using UnityEngine;

namespace SeldeTraLog
{
    /// <summary>
    /// Native log bridge; the logs are sent from the Java side.
    /// </summary>
    public class SeldeTraLogHelper
    {
    	private const string m_sBridgeClassName = "bp.bridge.BridgeForQUASARENLog";

	    private AndroidJavaClass m_bridgeClass							= null;

		private bool m_bIsUnityEditor = false;

    	public SeldeTraLogHelper()
	    {
			if (m_bIsUnityEditor == false)
				m_bridgeClass	= new AndroidJavaClass(m_sBridgeClassName);
	    }

        /**
	    * @brief 로그 전송 함수.
		* @param[in] nLogID     로그 목적 ID
		* @param[in] nLogDetailID     서브 디테일 ID
		* @param[in] nAccountSeq    계정 Seq
		* @param[in] sLogDescJson     로그 메시지(Json 포맷)
	    */
        public void SendLog(int nLogID, int nLogDetailID, int nAccountSeq, string sLogDescJson)
        {
            if (m_bridgeClass != null)
            {
                // Four positional arguments; the user ID is not passed on this path.
                object[] param = new object[4] { nLogID, nLogDetailID, nAccountSeq, sLogDescJson }; 
                m_bridgeClass.CallStatic("SendLog", param);
            }
        }

        
    }
}
