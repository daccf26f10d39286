/*
 * Lazy singleton that owns one helper and exposes the typed customer-support calls. ShowConsult
 * casts the start-page enum to its int value before handing it on, so the enum's numeric values
 * are what reach the helper. ShowReview forwards with no arguments. GetHelper returns the helper
 * the listener uses to register its callback name.
 */
namespace SeldeTraCustomerSupport
{
    public class SeldeTraCustomerSupportManager
    {
        private SeldeTraCustomerSupportHelper m_pHelper = null;

        private static SeldeTraCustomerSupportManager pInstance = null;

        public static SeldeTraCustomerSupportManager GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                pInstance = new SeldeTraCustomerSupportManager();
            }
            return pInstance;
        }
        private SeldeTraCustomerSupportManager()
        {
            m_pHelper = new SeldeTraCustomerSupportHelper();
        }
        
        /**
	    * @brief 1:1 상담 페이지를 호출한다.
	    * @param[in] startPage	eSELDETRACustomerSupport_ShowConsult_StartPage 타입의 값 (상담이력, 상담하기 페이지 결정)
	    */
        public void ShowConsult( eSELDETRACustomerSupport_ShowConsult_StartPage startPage )
        {
            m_pHelper.ShowConsult( (int) startPage );
        }
        
        
        /**
	    * @brief Play-Store, Google Play 리뷰 평가 페이지를 호출한다.
	    */
        public void ShowReview()
        {
            m_pHelper.ShowReview();
        }


        public SeldeTraCustomerSupportHelper GetHelper()
        {
            return m_pHelper;
        }
    }
}
