/*
 * Lazy singleton owning one free-charge helper, built in the private constructor.
 * ShowFreeChargeView forwards to that helper with no arguments. GetHelper returns the same
 * instance, which the listener uses to register its callback object name.
 */
namespace SeldeTraFreeCharge
{
    public class SeldeTraFreeChargeManager
    {
        private SeldeTraFreeChargeHelper m_pHelper = null;

        private static SeldeTraFreeChargeManager pInstance = null;

        public static SeldeTraFreeChargeManager GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                pInstance = new SeldeTraFreeChargeManager();
            }
            return pInstance;
        }

        private SeldeTraFreeChargeManager()
        {
            m_pHelper = new SeldeTraFreeChargeHelper();
        }
        
        /**
	    * @brief 무과금 보상 페이지를 호출한다.
	    */
        public void ShowFreeChargeView()
        {
            m_pHelper.ShowFreeChargeView();
        }
        
        
        public SeldeTraFreeChargeHelper GetHelper()
        {
            return m_pHelper;
        }

    }
}
