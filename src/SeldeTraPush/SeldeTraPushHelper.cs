/*
 * Wraps a Java bridge class for push notifications. It registers which Unity GameObjects receive
 * push data and request results, and reads the data the app was launched with. It also requests or
 * sets the push-enabled state and schedules or cancels local pushes by ID. Each method is a
 * null-checked CallStatic; without a bridge, setters do nothing and getters return null.
 */
using UnityEngine;

namespace SeldeTraPush
{
	public class SeldeTraPushHelper
	{
		// Constant Class
		private const string m_sBridgeClassName						= "bp.bridge.BridgeForQUASARENPush";
		
		// Bridge Class
		private AndroidJavaClass m_bridgeClass						= null;
		
		private bool m_bIsUnityEditor								= false;


		/// <summary>
		/// Public constructor; SeldeTraPushManager creates the one instance it hands out, but
		/// nothing here stops other instances.
		/// </summary>
		public SeldeTraPushHelper()
		{
			if(!m_bIsUnityEditor)
			{	// for android java
				// Init Bridges
				m_bridgeClass							= new AndroidJavaClass(m_sBridgeClassName);
			}			
		}
		
		////////////////////////////////////////////////////////////////
		// Method
		///
		//	QUASAREN Push Function
		///
		////////////////////////////////////////////////////////////////
		
		public void SetReceivePushGameObjectName(string sGameObjectName)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {sGameObjectName};
				// SeldeTraPushReceiveRemotePushListener passes its own GameObject name here from
				// OnEnable.
				m_bridgeClass.CallStatic("SetReceivePushGameObjectName", objArg);				
			}
		}
		
		public void SetRequestCallbackGameObjectName(string sGameObjectName)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {sGameObjectName};
				m_bridgeClass.CallStatic("SetRequestCallbackGameObjectName", objArg);
			}
		}
		
		public string GetLaunchGameData()
		{
			if(m_bridgeClass != null)
			{	// for android java
				return m_bridgeClass.CallStatic<string>("GetLaunchGameData");
			}		
			return null;
		}
		
		public string GetLaunchAlertData()
		{
			if(m_bridgeClass != null)
			{	// for android java
				return m_bridgeClass.CallStatic<string>("GetLaunchAlertData");
			}		
			return null;
		}
		
		public void RequestGetPushEnable()
		{
			if(m_bridgeClass != null)
			{	// for android java
				// Returns nothing; SeldeTraPushRequestCallbackListener has handlers for the
				// success and failure outcomes of get and set requests.
				m_bridgeClass.CallStatic("RequestGetPushEnable");
			}			
		}
		
		public void RequestSetPushEnable(bool bEnableStatus)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {bEnableStatus};
				m_bridgeClass.CallStatic("RequestSetPushEnable", objArg);
			}			
		}
		
		public void RegistLocalPush(int nPushID, int nDelaySecond, string sMessage, int nBadgeCount)
		{
			if(m_bridgeClass != null)
			{	// for android java
				// Arguments reach Java as ID, delay in seconds, message, badge count; the same ID
				// is what CancelRegistedLocalPush takes.
				object [] objArg = {nPushID, nDelaySecond, sMessage, nBadgeCount};
				m_bridgeClass.CallStatic("RegistLocalPush", objArg);
			}
		}
		
		public void CancelRegistedLocalPush(int nPushID)
		{
			if(m_bridgeClass != null)	
			{	// for android java
				object [] objArg = {nPushID};
				m_bridgeClass.CallStatic("CancelRegistedLocalPush", objArg);
			}
		}
	}
}
