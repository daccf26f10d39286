/*
 * Creates one manager lazily, and that manager owns one helper built in its private constructor.
 * ShowAchievementView passes the title bar text straight to that helper. GetHelper returns the
 * same helper instance, so the listener can register its callback object name on it.
 */
namespace SeldeTraAchievement
{
    public class SeldeTraAchievementManager
    {
        private SeldeTraAchievementHelper m_pHelper = null;

        private static SeldeTraAchievementManager pInstance = null;

        public static SeldeTraAchievementManager GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                pInstance = new SeldeTraAchievementManager();
            }
            return pInstance;
        }
        private SeldeTraAchievementManager()
        {
            m_pHelper = new SeldeTraAchievementHelper();
        }

        /**
	    * @brief 업적 페이지를 호출한다.
        * @param[in] sTitleBarName    타이틀바에 표시하는 텍스트
	    */
        public void ShowAchievementView(string sTitleBarName)
        {
            m_pHelper.ShowAchievementView(sTitleBarName);
        }
        
        
        public SeldeTraAchievementHelper GetHelper()
        {
            return m_pHelper;
        }

    }
}
