/*
 * Lazy singleton holding one MarblePop helper. The typed show methods cast their location enums to
 * int before forwarding, so the enums' numeric values are what reach the helper. GetHelper returns
 * the same instance the listener registers its callback name on.
 */
namespace SeldeTraMarblePop
{
    public class SeldeTraMarblePopManager
    {
        private SeldeTraMarblePopHelper m_pHelper = null;

        private static SeldeTraMarblePopManager pInstance = null;
        
        public static SeldeTraMarblePopManager GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                pInstance = new SeldeTraMarblePopManager();
            }
            return pInstance;
        }

        private SeldeTraMarblePopManager()
        {
            m_pHelper = new SeldeTraMarblePopHelper();
        }


        public void ShowPopupView(eSeldeTraMarblePop_LocationType eLocationType , bool bIsPopup)
        {
            m_pHelper.ShowPopupView((int)eLocationType,bIsPopup);
        }
        

        public void ShowNoticeView(eSELDETRAMarblePop_NoticeLocType eNoticeLocationType , string sTitle)
        {
            m_pHelper.ShowNoticeView((int)eNoticeLocationType , sTitle);
        }
        
        /**
	    * @brief 종료배너 페이지를 호출한다. 링크 url은 상의해서 셋팅해주면 된다
	    */
        public void ShowExitView()
        {
            // This overload passes null as the link, and the helper forwards it to the bridge
            // unchanged.
            m_pHelper.ShowExitView(null);
        }
       
        public void ShowExitView( string sLinkUrl )
        {
            m_pHelper.ShowExitView(sLinkUrl);
        }
        
        public SeldeTraMarblePopHelper GetHelper()
        {
            return m_pHelper;
        }
        

    }
}
