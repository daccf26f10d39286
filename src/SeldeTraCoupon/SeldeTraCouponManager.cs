/*
 * Lazy singleton holding one coupon helper, created in the private constructor. ShowCouponView
 * forwards the title bar text to that helper. GetHelper returns the same instance, which the
 * listener uses to register its callback object name.
 */
namespace SeldeTraCoupon
{
    public class SeldeTraCouponManager
    {
        private SeldeTraCouponHelper m_pHelper = null;

        private static SeldeTraCouponManager pInstance = null;
        
        public static SeldeTraCouponManager GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                pInstance = new SeldeTraCouponManager();
            }
            return pInstance;
        }

        private SeldeTraCouponManager()
        {
            m_pHelper = new SeldeTraCouponHelper();
        }

        /**
	    * @brief 쿠폰 페이지를 호출한다.
        * @param[in] sTitleBarName    타이틀바에 표시하는 텍스트
	    */
        public void ShowCouponView(string sTitleBarName)
        {
            m_pHelper.ShowCouponView(sTitleBarName);
        }
        
        
        public SeldeTraCouponHelper GetHelper()
        {
            return m_pHelper;
        }
        

    }
}
