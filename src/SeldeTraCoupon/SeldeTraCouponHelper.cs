using UnityEngine;


namespace SeldeTraCoupon
{
    /// <summary>
    /// Thin wrapper over the static methods of the Java bridge class; every call is skipped when
    /// the bridge is null.
    /// </summary>
    public class SeldeTraCouponHelper
    {
    	private const string m_sBridgeClassName = "bp.bridge.BridgeForQUASARENCoupon";

	    private AndroidJavaClass m_bridgeClass							= null;

		/// <summary>
		/// Nothing shown sets this flag, so the bridge class is always created, even in the editor.
		/// </summary>
		private bool m_bIsUnityEditor = false;

    	public SeldeTraCouponHelper()
	    {
			if (m_bIsUnityEditor == false)
				m_bridgeClass	= new AndroidJavaClass(m_sBridgeClassName);
	    }

        /**
	    * @brief 사용 할 콜백을 처리할 UnityObject 의 이름을 설정합니다.
	    * @param[in] sGameObjectName 콜백을 받을 UnityObject 의 이름 (Default : SeldeTraCouponListener )
	    */
        public void SetCallbackGameObjectName(string sGameObjectName)
        {
            // Native callbacks go to whatever name was last passed here, so renaming the listener
            // object needs another call.
            if (m_bridgeClass != null)
            {
                object[] param = new object[1] { sGameObjectName }; 
                m_bridgeClass.CallStatic("SetCallbackGameObjectName", param);
            }
        }
        
        /**
	    * @brief 쿠폰 페이지를 호출한다.
        * @param[in] sTitleBarName    타이틀바에 표시하는 텍스트
	    */
        public void ShowCouponView(string sTitleBarName)
        {
            if (m_bridgeClass != null)
            {
                // Arguments are passed positionally and must match the Java method signature in
                // order and type.
                object[] param = new object[1] { sTitleBarName }; 
                m_bridgeClass.CallStatic("ShowCouponView", param);
            }
        }
        
    }
}
