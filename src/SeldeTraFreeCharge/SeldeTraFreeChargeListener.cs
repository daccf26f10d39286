using UnityEngine;

namespace SeldeTraFreeCharge
{
    /// <summary>
    /// Free-reward listener; each native event name maps to one event type.
    /// </summary>
    public class SeldeTraFreeChargeListener : MonoBehaviour
    {
        private static SeldeTraFreeChargeListener pInstance = null;

        //이벤트 델리게이트
        private SeldeTraFreeChargeEventDelegate m_eventDelegate;
        
        //게임오브젝트 생성
        public static SeldeTraFreeChargeListener GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                GameObject ListenerObject				= new GameObject("SeldeTraFreeChargeListener");
                pInstance = ListenerObject.AddComponent<SeldeTraFreeChargeListener>();//한번만 추가하고싶을때
            }
            return pInstance;
        }

        /**
	    * @brief 무과금보상 이벤트 전달받을 델리게이트 지정한다.
	    * @param[in] eventDelegate    delegate
	    */
        public void SetEventDelegate(SeldeTraFreeChargeEventDelegate eventDelegate)
        {
            m_eventDelegate = eventDelegate;
        }
        
        
        /// <summary>
        /// Events before SetEventDelegate are lost.
        /// </summary>
        private void EventDelegateCall(SeldeTraFreeChargeEventType callbackType ) {
            if (m_eventDelegate != null)
                m_eventDelegate(callbackType);
        }
        
        
		//무과금 보상 페이지 오픈 결과 콜백
        private void Event_FreeChargeViewOpen(string sData)
        {
            EventDelegateCall(SeldeTraFreeChargeEventType.FreeChargeViewOpen );
        }
        
        //무과금 보상 페이지 닫기 결과 콜백
        private void Event_FreeChargeViewClose(string sData)
        {
            EventDelegateCall(SeldeTraFreeChargeEventType.FreeChargeViewClose);
        }
        
        //무과금 보상 목록 불러오기 실패 콜백
        private void Event_FreeChargeViewFail(string sData)
        {
            EventDelegateCall(SeldeTraFreeChargeEventType.FreeChargeViewFail);
        }
        
        //무과금 보상 보상 획득 결과 콜백
        private void Event_FreeChargeViewReward(string sData)
        {
            EventDelegateCall(SeldeTraFreeChargeEventType.FreeChargeViewReward );
        }

        /// <summary>
        /// Keeps the object across scenes and tells the bridge where to send callbacks.
        /// </summary>
        private void OnEnable()
        {
            GameObject.DontDestroyOnLoad(this.gameObject); // 씬이 바뀌어도 소멸하지 않게해줌
            SeldeTraFreeChargeManager.GetInstance().GetHelper().SetCallbackGameObjectName(gameObject.name);
        }
    }
}
