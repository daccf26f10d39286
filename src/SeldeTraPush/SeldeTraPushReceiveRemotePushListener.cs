using System;
using UnityEngine;

namespace SeldeTraPush
{
	/*
	 *	Return Data (remote Push Data)
	 *		
	 *	{
	 *		gamedata : { Free Form JSON Data },
	 *		alert : { Message of PUSH }
	 *	}
	 *		
	 */
	
	/*
	 *	Return Data (local Push Data)
	 *		
	 *	{
	 *		gamedata : { Free Form JSON Data },
	 *		alert : { Message of PUSH }
	 *	}
	 *		
	 */
	
	public class SeldeTraPushReceiveRemotePushListener : MonoBehaviour
	{
		/// <summary>
		/// Only one delegate is held. Setting a new one replaces the previous one.
		/// </summary>
		private SeldeTraPushReceiveRemotePushEventDelegate m_eventDelegate				= null;
		
		private static SeldeTraPushReceiveRemotePushListener pInstance					= null;
		public static SeldeTraPushReceiveRemotePushListener GetInstance()
		{
			if(pInstance == null)
			{
				// The object name must match the name registered in OnEnable. The native side
				// reaches this component by that name.
				pInstance								= new GameObject("SeldeTraPushReceiveRemotePushListener").AddComponent<SeldeTraPushReceiveRemotePushListener>();
			}
			
			return pInstance;
		}
		
		public void SetEventDelegate(SeldeTraPushReceiveRemotePushEventDelegate eventDelegate)
		{
			m_eventDelegate							= eventDelegate;	
		}
		
		private void EventDelegateCall(string sGameData, string sAlertData)
		{
			if(m_eventDelegate != null)
			{
				m_eventDelegate(sGameData, sAlertData);
			}	
		}
		
		////////////////////////////////////////////////////////////////
		// Call Back Method
		///
		//	Push Result Method
		///
		////////////////////////////////////////////////////////////////
		private void Event_ReceivePushData(string sReceivedPushJsonData)
		{
			// A null payload or a JSON parse error is dropped without notifying the delegate.
			if(sReceivedPushJsonData == null)
			{
				return;	
			}
			
			// Parsing to Json Result String
			BpJsonUnity.JSonUnity jsonHandler			= new BpJsonUnity.JSonUnity(sReceivedPushJsonData);
			if(string.IsNullOrEmpty(jsonHandler.GetError()) == false)
			{
				return;
			}
			
			// Get Game Data
			string sGameData							= jsonHandler.GetValueWithKey("gamedata");
			// Get Push Alert
			string sAlertData							= jsonHandler.GetValueWithKey("alert");
			
			// Exceptional error system, but user can not do anything, always set GameData property
			if(string.IsNullOrEmpty(sGameData))
			{
				sGameData								= null;
			}
			if(string.IsNullOrEmpty(sAlertData))
			{
				sAlertData								= null;
			}
			
			// EventDelegateCall
			EventDelegateCall(sGameData, sAlertData);
		}
		
		private void OnEnable()
		{
			// Keeps the listener alive across scene loads, so that pushes arriving later still
			// find their receiver.
			DontDestroyOnLoad(this.gameObject);
			
			SeldeTraPushManager.GetInstance().GetHelper().SetReceivePushGameObjectName(this.gameObject.name);
		}
	}
}
