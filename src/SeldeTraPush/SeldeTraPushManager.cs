/*
 * Single lazily created entry point for push features; it owns one SeldeTraPushHelper and forwards
 * each call to it unchanged. The listener components reach that helper through GetHelper to
 * register their GameObject names.
 */
using UnityEngine;

namespace SeldeTraPush
{
	public class SeldeTraPushManager
	{
		private SeldeTraPushHelper m_pHelper;
		
		private SeldeTraPushManager()
		{
			// The helper, and with it the Java bridge lookup, is created once, when the singleton
			// is first built.
			m_pHelper						= new SeldeTraPushHelper();			
		}
		
		private static SeldeTraPushManager pInstance				= null;
		public static SeldeTraPushManager GetInstance()
		{
			if(pInstance == null)
			{
				pInstance = new SeldeTraPushManager();
			}
			
			return pInstance;
		}
		
		public string GetLaunchGameData()
		{
			return m_pHelper.GetLaunchGameData();			
		}
		
		public string GetLaunchAlertData()
		{
			return m_pHelper.GetLaunchAlertData();
		}
		
		public void RequestGetPushEnable()
		{
			m_pHelper.RequestGetPushEnable();			
		}
		
		public void RequestSetPushEnable(bool bEnableStatus)
		{
			m_pHelper.RequestSetPushEnable(bEnableStatus);
		}
		
		public void RegistLocalPush(int nPushID, int nDelaySecond, string sMessage, int nBadgeCount)
		{
			m_pHelper.RegistLocalPush(nPushID, nDelaySecond, sMessage, nBadgeCount);
		}
		
		public void CancelRegistedLocalPush(int nPushID)
		{
			m_pHelper.CancelRegistedLocalPush(nPushID);
		}
		
		// Only use to Push Unit
		public SeldeTraPushHelper GetHelper()
		{
			// Returns the same helper on every call, so name registration and push calls share one
			// bridge wrapper.
			return m_pHelper;
		}
	}
}
