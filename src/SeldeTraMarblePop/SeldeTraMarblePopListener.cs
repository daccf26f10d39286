/*
 * Receives callbacks for both the popup banner page and the notice page, and turns each one into a
 * SeldeTraMarblePopEventType for a single delegate. GetInstance creates a GameObject named after
 * the class on first use. Adding the component runs OnEnable immediately, which keeps the object
 * across scene loads and registers its name with the MarblePop helper. Every Event_ handler
 * ignores its string argument.
 */
using UnityEngine;


namespace SeldeTraMarblePop
{
    public class SeldeTraMarblePopListener : MonoBehaviour
    {
        private static SeldeTraMarblePopListener pInstance = null;

        //이벤트 델리게이트
        private SeldeTraMarblePopEventDelegate m_eventDelegate;
        
        //게임오브젝트 생성
        public static SeldeTraMarblePopListener GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                GameObject ListenerObject				= new GameObject("SeldeTraMarblePopListener");
                pInstance = ListenerObject.AddComponent<SeldeTraMarblePopListener>();//한번만 추가하고싶을때
            }
            return pInstance;
        }

        public void SetEventDelegate(SeldeTraMarblePopEventDelegate eventDelegate)
        {
            m_eventDelegate = eventDelegate;
        }
        
        
        /// <summary>
        /// With no delegate set, events are dropped. SetEventDelegate replaces rather than combines
        /// the stored delegate.
        /// </summary>
        private void EventDelegateCall(SeldeTraMarblePopEventType callbackType ) {
            if (m_eventDelegate != null)
                m_eventDelegate(callbackType);
        }
        

        // 팝업페이지 오픈 결과 콜백
        private void Event_PopupViewOpen(string sData)
        {
            // Popup and notice events share this one delegate, so a handler can tell them apart
            // only by the event type value.
            EventDelegateCall(SeldeTraMarblePopEventType.PopupViewOpen );
        }
        
        //팝업페이지 닫기 결과 콜백
        private void Event_PopupViewClose(string sData)
        {
            EventDelegateCall(SeldeTraMarblePopEventType.PopupViewClose);
        }
        
        //팝업데이터 불러오기 실패
        private void Event_PopupViewFail(string sData)
        {
            EventDelegateCall(SeldeTraMarblePopEventType.PopupViewFail);
        }
        
        //팝업 획득
        private void Event_PopupViewReward(string sData)
        {
            EventDelegateCall(SeldeTraMarblePopEventType.PopupViewReward );
        }
        
        // 공지페이지 오픈 결과 콜백
        private void Event_NoticeViewOpen(string sData)
        {
            EventDelegateCall(SeldeTraMarblePopEventType.NoticeViewOpen );
        }
        
        //공지페이지 닫기 결과 콜백
        private void Event_NoticeViewClose(string sData)
        {
            EventDelegateCall(SeldeTraMarblePopEventType.NoticeViewClose);
        }
        
        //공지데이터 불러오기 실패
        private void Event_NoticeViewFail(string sData)
        {
            EventDelegateCall(SeldeTraMarblePopEventType.NoticeViewFail);
        }
        
        //공지데이터 획득
        private void Event_NoticeViewReward(string sData)
        {
            EventDelegateCall(SeldeTraMarblePopEventType.NoticeViewReward );
        }
        
        private void OnEnable()
        {
            GameObject.DontDestroyOnLoad(this.gameObject); // 씬이 바뀌어도 소멸하지 않게해줌
            // Registering the name also creates the MarblePop manager singleton and its helper if
            // they do not exist yet.
            SeldeTraMarblePopManager.GetInstance().GetHelper().SetCallbackGameObjectName(gameObject.name);
        }
        
    }
}
