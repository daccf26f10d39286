/*
 * Forwards customer-support callbacks to one registered delegate as an event type plus an error
 * code and message. The success handlers report code 0 and a null message. The failure handlers
 * pass their raw string through EventDelegateCallForError, which turns it into a code and a
 * message. As in the other listeners, GetInstance creates a persistent GameObject whose OnEnable
 * registers its name with the customer-support helper.
 */
using UnityEngine;


namespace SeldeTraCustomerSupport {
    public class SeldeTraCustomerSupportListener : MonoBehaviour {
        
        private static SeldeTraCustomerSupportListener pInstance = null; 

        //이벤트 델리게이트
        private SeldeTraCustomerSupportEventDelegate m_eventDelegate;      
        
        //게임오브젝트 생성
        public static SeldeTraCustomerSupportListener GetInstance()//싱글톤
        {
            if(pInstance == null)
            {
                GameObject ListenerObject = new GameObject("SeldeTraCustomerSupportListener");
                pInstance = ListenerObject.AddComponent<SeldeTraCustomerSupportListener>();//한번만 추가하고싶을때
            }
            
            return pInstance;
        }

        public void SetEventDelegate( SeldeTraCustomerSupportEventDelegate eventDelegate )
        {
            m_eventDelegate = eventDelegate;
        }
        
        

        private void EventDelegateCall( SeldeTraCustomerSupportEventType callbackType, int nError, string sErrorMessage ) {
            if (m_eventDelegate != null)
                m_eventDelegate(callbackType, nError, sErrorMessage );
        }
        
        /// <summary>
        /// Empty or null input gives -500 with "Unknown error.". A parser error, or an errorCode
        /// that does not parse as an int, gives -9001 with "JsonParse Error". Otherwise errorCode
        /// and errorMessage pass through unchanged, so a payload with errorCode "404" and
        /// errorMessage "x" reaches the delegate as 404 and "x".
        /// </summary>
        private void EventDelegateCallForError( SeldeTraCustomerSupportEventType eventType, string sErrorData )
        {
     		if (string.IsNullOrEmpty(sErrorData))
			{
				EventDelegateCall(eventType, -500,"Unknown error." );
				return;
			}

         BpJsonUnity.JSonUnity cParser = new BpJsonUnity.JSonUnity(sErrorData);

			// A non-empty GetError result means the text could not be parsed, so no key is read in
			// that case.
			if(!string.IsNullOrEmpty(cParser.GetError()))
			{
                EventDelegateCall(eventType, -9001,"JsonParse Error" );
                return;
			}
            
            int nError = 0;
            
            if (int.TryParse(cParser.GetValueWithKey("errorCode"), out nError) == false)
			{
                EventDelegateCall(eventType, -9001, "JsonParse Error" );
                return;
            }

            string sErrorMessage			= cParser.GetValueWithKey( "errorMessage" );
            
            EventDelegateCall(eventType, nError, sErrorMessage );
        }
        
        //1:1 상담 결과 콜백 ( 상담 성공 )
        private void Event_CustomerSupportConsultSuccess(string sData)
        {

            // A success carries no error detail, so the delegate receives 0 and a null message.
            // Handlers must not assume the message is non-null.
            EventDelegateCall(SeldeTraCustomerSupportEventType.CustomerSupportConsultSuccess, 0, null);
        }
        
        //1:1 상담 결과 콜백 ( 상담 실패 )
        private void Event_CustomerSupportConsultFailed(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraCustomerSupportEventType.CustomerSupportConsultFailed, sErrorData);
        }
        
        //리뷰 평가 결과 콜백 ( 리뷰 평가 성공 )
        private void Event_CustomerSupportReviewSuccess(string sData)
        {
            EventDelegateCall(SeldeTraCustomerSupportEventType.CustomerSupportReviewSuccess, 0, null);
        }
        
        //리뷰 평가 결과 콜백 ( 리뷰 평가 실패 )
        private void Event_CustomerSupportReviewFailed(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraCustomerSupportEventType.CustomerSupportReviewFailed, sErrorData);
        }
        
        
        
        private void OnEnable() {
            GameObject.DontDestroyOnLoad(this.gameObject); // 씬이 바뀌어도 소멸하지 않게해줌
            SeldeTraCustomerSupportManager.GetInstance().GetHelper().SetCallbackGameObjectName(gameObject.name);
		}
    }// class
}// code
