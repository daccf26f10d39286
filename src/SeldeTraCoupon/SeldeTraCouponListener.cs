/*
 * Turns coupon-page callbacks into SeldeTraCouponEventType values for one delegate, on a listener
 * GameObject that GetInstance creates on first use. When the component is added, OnEnable runs
 * right away: it keeps the object across scene loads and registers its name with the coupon
 * manager's helper. The open, close, fail and reward handlers all ignore their string argument.
 */
using UnityEngine;

namespace SeldeTraCoupon
{
    public class SeldeTraCouponListener : MonoBehaviour
    {
        private static SeldeTraCouponListener pInstance = null;

        //이벤트 델리게이트
        private SeldeTraCouponEventDelegate m_eventDelegate;
        
        //게임오브젝트 생성
        public static SeldeTraCouponListener GetInstance() //싱글톤
        {
            if (pInstance == null)
            {
                GameObject ListenerObject				= new GameObject("SeldeTraCouponListener");
                pInstance = ListenerObject.AddComponent<SeldeTraCouponListener>();//한번만 추가하고싶을때
            }
            return pInstance;
        }

        public void SetEventDelegate(SeldeTraCouponEventDelegate eventDelegate)
        {
            m_eventDelegate = eventDelegate;
        }
        
        
        /// <summary>
        /// With no delegate set, the event is dropped. Calling SetEventDelegate again replaces the
        /// earlier delegate.
        /// </summary>
        private void EventDelegateCall(SeldeTraCouponEventType callbackType ) {
            if (m_eventDelegate != null)
                m_eventDelegate(callbackType);
        }
        

        // 쿠폰 페이지 오픈 결과 콜백
        private void Event_CouponViewOpen(string sData)
        {
            EventDelegateCall(SeldeTraCouponEventType.CouponViewOpen );
        }
        
        //쿠폰 페이지 닫기 결과 콜백
        private void Event_CouponViewClose(string sData)
        {
            EventDelegateCall(SeldeTraCouponEventType.CouponViewClose);
        }
        
        //쿠폰 목록 불러오기 실패 콜백
        private void Event_CouponViewFail(string sData)
        {
            EventDelegateCall(SeldeTraCouponEventType.CouponViewFail);
        }
        
        //쿠폰 보상 획득 결과 콜백
        private void Event_CouponViewReward(string sData)
        {
            EventDelegateCall(SeldeTraCouponEventType.CouponViewReward );
        }
        
        
        
        
        private void OnEnable()
        {
            GameObject.DontDestroyOnLoad(this.gameObject); // 씬이 바뀌어도 소멸하지 않게해줌
            // The name passed to the helper here is the current GameObject name, which is
            // "SeldeTraCouponListener" when GetInstance created the object.
            SeldeTraCouponManager.GetInstance().GetHelper().SetCallbackGameObjectName(gameObject.name);
        }
    }
}
