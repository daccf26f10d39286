using UnityEngine;

namespace SeldeTraCustomerSupport {
    /// <summary>
    /// Wraps the customer-support Java bridge; calls are no-ops when the bridge is null.
    /// </summary>
    public class SeldeTraCustomerSupportHelper
    {
    	private const string m_sBridgeClassName = "bp.bridge.BridgeForQUASARENCustomerSupport";

	    private AndroidJavaClass m_bridgeClass				= null;

		private bool m_bIsUnityEditor						= false;

	    public SeldeTraCustomerSupportHelper()
	    {
			if (m_bIsUnityEditor == false)
				m_bridgeClass	= new AndroidJavaClass(m_sBridgeClassName);
	    }

        /**
	    * @brief 사용 할 콜백을 처리할 UnityObject 의 이름을 설정합니다.
	    * @param[in] sGameObjectName 콜백을 받을 UnityObject 의 이름 (Default : SeldeTraCustomerSupportListener )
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
	    * @brief 1:1 상담 페이지를 호출한다.
	    * @param[in] nStartPage	eSELDETRACustomerSupport_ShowConsult_StartPage 타입의 값 (상담이력, 상담하기 페이지 결정)
	    */
        public void ShowConsult(int nStartPage)
        {
            // nStartPage is the int value of the enum the manager casts; the native side decides
            // which page it means.
            if (m_bridgeClass != null)
            {
                object[] param = new object[1] { nStartPage };
                m_bridgeClass.CallStatic("ShowConsult", param);
            }
        }
        
        /**
	    * @brief Play-Store, Google Play 리뷰 평가 페이지를 호출한다.
	    */
        public void ShowReview()
        {
            // No arguments, so the parameterless CallStatic overload is used.
            if (m_bridgeClass != null)
            {
                m_bridgeClass.CallStatic("ShowReview");
            }
        }
    }
}
