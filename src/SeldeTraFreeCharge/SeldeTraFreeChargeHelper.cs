using UnityEngine;


namespace SeldeTraFreeCharge
{
    /// <summary>
    /// FreeCharge bridge wrapper; a null bridge turns every call into a no-op.
    /// </summary>
    public class SeldeTraFreeChargeHelper
    {
    	private const string m_sBridgeClassName = "bp.bridge.BridgeForQUASARENFreeCharge";

	    private AndroidJavaClass m_bridgeClass							= null;

		private bool m_bIsUnityEditor = false;

	    public SeldeTraFreeChargeHelper()
	    {
			if (m_bIsUnityEditor == false)
				m_bridgeClass	= new AndroidJavaClass(m_sBridgeClassName);
	    }

        /**
	    * @brief 사용 할 콜백을 처리할 UnityObject 의 이름을 설정합니다.
	    * @param[in] sGameObjectName 콜백을 받을 UnityObject 의 이름 (Default : SeldeTraFreeChargeListener )
	    */
        public void SetCallbackGameObjectName(string sGameObjectName)
        {
            if (m_bridgeClass != null)
            {
                object[] param = new object[1] { sGameObjectName }; 
                m_bridgeClass.CallStatic("SetCallbackGameObjectName", param);
            }
        }
        
        /**
	    * @brief 무과금보상 페이지를 호출한다.
	    */
        public void ShowFreeChargeView()
        {

			if (m_bridgeClass != null)
			{
                // Parameterless static call on the Java bridge.
                m_bridgeClass.CallStatic("ShowFreeChargeView");
			}
        }
        
    }
}
