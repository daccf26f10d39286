using UnityEngine;


namespace SeldeTraMarblePop
{
    /// <summary>
    /// Wraps the popup, notice and exit-page bridge calls; does nothing when the bridge is null.
    /// </summary>
    public class SeldeTraMarblePopHelper
    {
    	private const string m_sBridgeClassName = "bp.bridge.BridgeForQUASARENMarblePop";

	    private AndroidJavaClass m_bridgeClass							= null;

		private bool m_bIsUnityEditor = false;

    	public SeldeTraMarblePopHelper()
	    {
			if (m_bIsUnityEditor == false)
				m_bridgeClass	= new AndroidJavaClass(m_sBridgeClassName);
	    }

        /**
	    * @brief 사용 할 콜백을 처리할 UnityObject 의 이름을 설정합니다.
	    * @param[in] sGameObjectName 콜백을 받을 UnityObject 의 이름 (Default : SeldeTraMarblePopListener )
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
	    * @brief 팝업 페이지 호출
        * @param[in] nLocType 팝업 배너 그룹 타입
        * @param[in] isPopup  하루팝업 사용 여부
	    */
        public void ShowPopupView(int nLocType , bool isPopup)
        {
            if (m_bridgeClass != null)
            {
                // nLocType is the int form of the manager's location enum; isPopup is documented
                // as the once-a-day popup flag.
                object[] param = new object[2] { nLocType , isPopup }; 
                m_bridgeClass.CallStatic("ShowPopupView", param);
            }
        }

        /**
	    * @brief 공지 페이지 호출
        * @param[in] nLocType 공지 배너 그룹 타입
        * @param[in] sTitle   게임 네비게이션 바 타이틀
	    */
        public void ShowNoticeView(int nLocType, string sTitle)
        {
            if (m_bridgeClass != null)
            {
                object[] param = new object[2] { nLocType , sTitle }; 
                m_bridgeClass.CallStatic("ShowNoticeView", param);
            }
        }
        
        /**
	    * @brief 종료팝업 페이지 호출
	    */
        public void ShowExitView( string sLinkUrl )
        {
            if (m_bridgeClass != null)
            {
                // sLinkUrl may be null; the manager's parameterless overload sends null.
                object[] param = new object[1] { sLinkUrl }; 
                m_bridgeClass.CallStatic("ShowExitView", param);
            }
        }
    }
}
