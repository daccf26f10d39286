/*
 * Turns string callbacks about push-state requests into SeldeTraPushRequestCallbackEventType
 * values passed to one delegate. A single listener GameObject is created on the first GetInstance
 * call and kept across scene loads. It registers its name with the push helper whenever it is
 * enabled. Only the get-success path carries a state: its string is parsed as a bool, and empty or
 * unparsable text is reported as GetPushEnableFail.
 */
using UnityEngine;

namespace SeldeTraPush
{
	public enum SeldeTraPushRequestCallbackEventType
	{
		GetPushEnableSuccess		= 0,
		GetPushEnableFail			= 1,
		SetPushEnableSuccess		= 2,
		SetPushEnableFail			= 3
	}
	
	public class SeldeTraPushRequestCallbackListener : MonoBehaviour
	{
		private SeldeTraPushRequestCallbackEventDelegate m_eventDelegate					= null;
		
		private static SeldeTraPushRequestCallbackListener pInstance						= null;
		public static SeldeTraPushRequestCallbackListener GetInstance()
		{
			if(pInstance == null)
			{
				// AddComponent runs OnEnable on the new active object, which registers this name
				// with the helper.
				pInstance									= new GameObject("SeldeTraPushRequestCallbackListener").AddComponent<SeldeTraPushRequestCallbackListener>();
			}
			
			return pInstance;
		}
		
		public void SetEventDelegate(SeldeTraPushRequestCallbackEventDelegate eventDelegate)
		{
			// Replaces any earlier delegate; with null, events are not reported.
			m_eventDelegate									= eventDelegate;
		}
		
		private void EventDelegateCall(SeldeTraPushRequestCallbackEventType eventType, bool bGettedPushState)
		{
			if(m_eventDelegate != null)
			{
				m_eventDelegate(eventType, bGettedPushState);
			}
		}
		
		
		////////////////////////////////////////////////////////////////
		// Call Back Method
		///
		//	Request Result Method
		///
		////////////////////////////////////////////////////////////////

		private void Event_GetPushEnableSuccess(string sGettedPushState)
		{
			bool isTrueCompareSuccess			= true;
			
			if(string.IsNullOrEmpty(sGettedPushState) == true)
			{
				EventDelegateCall(SeldeTraPushRequestCallbackEventType.GetPushEnableFail, false);
				return;
			}
			
			// bool.TryParse accepts "true" or "false" in any letter case with surrounding
			// whitespace, so " True " yields GetPushEnableSuccess with true, while "1" or "yes"
			// yields GetPushEnableFail with false.
			if(bool.TryParse(sGettedPushState, out isTrueCompareSuccess) == false)
			{
				EventDelegateCall(SeldeTraPushRequestCallbackEventType.GetPushEnableFail, false);
				return;
			}
			
			EventDelegateCall(SeldeTraPushRequestCallbackEventType.GetPushEnableSuccess, isTrueCompareSuccess);
		}
		
		private void Event_GetPushEnableFail(string sData)
		{
			EventDelegateCall(SeldeTraPushRequestCallbackEventType.GetPushEnableFail, false);
		}
		
		private void Event_SetPushEnableSuccess(string sData)
		{
			// The bool argument is fixed at false for this event and for both fail events.
			EventDelegateCall(SeldeTraPushRequestCallbackEventType.SetPushEnableSuccess, false);
		}
		
		private void Event_SetPushEnableFail(string sData)
		{
			EventDelegateCall(SeldeTraPushRequestCallbackEventType.SetPushEnableFail, false);
		}
		
		private void OnEnable()
		{
			// Keeps the listener across scene loads, so the GameObject registered by name stays
			// alive.
			DontDestroyOnLoad(this.gameObject);
			
			SeldeTraPushManager.GetInstance().GetHelper().SetRequestCallbackGameObjectName(this.gameObject.name);
		}
	}		
}
