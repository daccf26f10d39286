/*
 * Receives achievement-page callbacks on a GameObject that survives scene loads and turns each one
 * into a SeldeTraAchievementEventType for a single registered delegate. GetInstance creates the
 * object on first use. Adding the component runs OnEnable at once, which keeps the object alive
 * across scenes and gives its name to the achievement manager's helper as the callback target.
 * That also creates the manager singleton as a side effect. Each Event_ handler ignores its string
 * argument.
 */
using UnityEngine;

namespace SeldeTraAchievement{
    public class SeldeTraAchievementListener : MonoBehaviour {
        
        /// <summary>
        /// GetInstance is the only place this is set. Unity's null check also treats a destroyed
        /// listener as null, so GetInstance would then build a new GameObject.
        /// </summary>
        private static SeldeTraAchievementListener pInstance = null; 

        //이벤트 델리게이트
        private SeldeTraAchievementEventDelegate m_eventDelegate;      
        
        //게임오브젝트 생성
        public static SeldeTraAchievementListener GetInstance()//싱글톤
        {
            if(pInstance == null)
            {
                GameObject ListenerObject = new GameObject("SeldeTraAchievementListener");
                pInstance = ListenerObject.AddComponent<SeldeTraAchievementListener>();//한번만 추가하고싶을때
            }
            
            return pInstance;
        }

        public void SetEventDelegate( SeldeTraAchievementEventDelegate eventDelegate )
        {
            m_eventDelegate = eventDelegate;
        }

       
        private void EventDelegateCall(SeldeTraAchievementEventType callbackType ) {
            // Events that arrive before SetEventDelegate, or after it is given null, are dropped
            // without notice. SetEventDelegate replaces the stored delegate rather than adding to
            // it.
            if (m_eventDelegate != null)
                m_eventDelegate(callbackType);
        }
        
        
	    //업적 페이지 오픈 결과 콜백
        private void Event_AchievementViewOpen(string sData)
        {
            EventDelegateCall(SeldeTraAchievementEventType.AchievementViewOpen );
        }
        
        //업적 페이지 닫기 결과 콜백
        private void Event_AchievementViewClose(string sData)
        {
            EventDelegateCall(SeldeTraAchievementEventType.AchievementViewClose);
        }
        
        //업적 불러오기 실패 콜백
        private void Event_AchievementViewFail(string sData)
        {
            EventDelegateCall(SeldeTraAchievementEventType.AchievementViewFail);
        }
        
        //업적 별 보상 획득 결과 콜백
        private void Event_AchievementViewReward(string sData)
        {
            EventDelegateCall(SeldeTraAchievementEventType.AchievementViewReward );
        }
        
        
        
        
         private void OnEnable() {
            GameObject.DontDestroyOnLoad(this.gameObject); // 씬이 바뀌어도 소멸하지 않게해줌
             
             SeldeTraAchievementManager.GetInstance().GetHelper().SetCallbackGameObjectName(gameObject.name);
		}
    }// class
}// code
