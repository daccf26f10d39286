/*
 * Exposes device queries (clipboard, device name, Android version code, free storage, memory) and
 * native UI actions (alert popup, badge count, exit dialog) through one lazily created instance.
 * Each call is forwarded to static methods of a Java bridge class, which the private constructor
 * looks up once and keeps in m_bridgeClass. Every method except GetTotalMemorySizeInBytes first
 * checks that bridge for null. Without a bridge, those methods return false, null, 0 or -1, or do
 * nothing. Method names passed to CallStatic must match the Java side exactly.
 */
using UnityEngine;
using System;

namespace BpSystem
{
	public class BpSystemManager
	{
		// Constant Class
		private const string m_sBridgeClassName						= "bp.bridge.BridgeForSystem";
		
		// Bridge Class
		private AndroidJavaClass m_bridgeClass						= null;
		
		/// <summary>
		/// Only read by the constructor; if it were true the bridge would stay null and every
		/// bridge-backed method would take its fallback path.
		/// </summary>
		private bool m_bIsUnityEditor								= false;
		
		// Singletone
		private BpSystemManager()
		{
			if(!m_bIsUnityEditor)
			{	// for android java
				// Init Bridges
				m_bridgeClass							= new AndroidJavaClass(m_sBridgeClassName);
			}			
		}
		
		private static BpSystemManager pInstance				= null;
		
		/// <summary>
		/// Builds the instance on the first call and returns that same instance on every later
		/// call.
		/// </summary>
		public static BpSystemManager GetInstance()
		{
			if(pInstance == null)
			{
				pInstance = new BpSystemManager();
			}
			
			return pInstance;
		}
		
		////////////////////////////////////////////////////////////////
		// Method
		///
		//	System Function
		///
		////////////////////////////////////////////////////////////////

		public bool SetStringToClipBoard(string sString)
		{
			bool bResult							= false;
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {sString};
				// The Java method returns the success flag; false is also returned when there is
				// no bridge, so callers cannot tell the two cases apart.
				bResult								= m_bridgeClass.CallStatic<bool>("SetStringToClipBoard", objArg);
				return bResult;
			}
			return false;
		}
		
		public string GetStringFromClipBoard()
		{
			string sResult							= null;
			if(m_bridgeClass != null)
			{	// for android java
				// The Java method name is spelled "Clipboard", unlike the C# method name; the
				// string is what must match the Java side.
				sResult								= m_bridgeClass.CallStatic<string>("GetStringFromClipboard");
				return sResult;
			}
			return null;
		}
		
		public string GetDeviceName()
		{
			if(m_bridgeClass != null)
			{	// for android java
				return m_bridgeClass.CallStatic<string>("GetDeviceName");
			}
			return null;
		}
		
		public Int32 GetAndroidVersionCode()
		{
			Int32 iVersionCode						= 0;
			
			if(m_bridgeClass != null)
			{	// for android java
				iVersionCode						= m_bridgeClass.CallStatic<Int32>("GetAndroidVersionCode");
				return iVersionCode;
			}
			return iVersionCode;
		}
		
		public Int64 GetStorageFreeSpacePersistentPath()
		{
			Int64 lResult							= 0;
			if(m_bridgeClass != null)
			{	// for android java
				// The app's persistent data path is sent so the Java side measures free space for
				// the storage holding it; 0 is returned when there is no bridge.
				object [] objArg = {Application.persistentDataPath};
				lResult								= m_bridgeClass.CallStatic<Int64>("GetStorageFreeSpacePersistentPath", objArg);
				return lResult;
			}
			return lResult;
		}
		
		public Int64 GetTotalMemorySizeInBytes()
		{
			// systemMemorySize is in megabytes; casting to Int64 before shifting left by 20
			// multiplies by 1,048,576 without 32-bit overflow, e.g. 4096 MB becomes 4,294,967,296
			// bytes, which would not fit in an Int32.
			Int64 nTotalMemorySize					= (Int64)SystemInfo.systemMemorySize << 20;
			return nTotalMemorySize;
		}
		
		public Int64 GetUsedMemorySizeInBytes()
		{
			Int64 nFreeMemorySize					= -1;
			
			if(m_bridgeClass != null)
			{	// for android java
				nFreeMemorySize						= m_bridgeClass.CallStatic<Int64>("GetFreeMemorySizeBytes");
				// Used memory is total minus the free bytes reported by Java, e.g. 4096 MB total
				// and 1,073,741,824 free gives 3,221,225,472; -1 means there is no bridge.
				return ((Int64)SystemInfo.systemMemorySize << 20) - nFreeMemorySize;
			}
			
			return -1;			
		}
		
		public Int64 GetFreeMemorySizeInBytes()
		{
			Int64 nFreeMemorySize					= -1;
			
			if(m_bridgeClass != null)
			{	// for android java
				nFreeMemorySize						= m_bridgeClass.CallStatic<Int64>("GetFreeMemorySizeBytes");
				return nFreeMemorySize;
			}
			
			return -1;
		}
		
		public void OpenSystemAlertPopupWithMessage(string a_strExitMsg, bool a_bExit)
		{
			if(m_bridgeClass != null)
			{	// for android java
				// The Java method receives the message first and the bool second.
				object [] objArg = {a_strExitMsg, a_bExit};
				m_bridgeClass.CallStatic("OpenSystemAlertWithMessage", objArg);
			}
		}
		
		public void ClearBadgeCount()
		{
			if(m_bridgeClass != null)
			{	// for android java
				// Clearing makes the same Java call as UpdateBadgeCount, with a count of 0.
				object [] objArg = {0};
				m_bridgeClass.CallStatic("UpdateBadgeCount", objArg);
			}			
		}
		
		public void UpdateBadgeCount(Int32 nCount)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {nCount};
				m_bridgeClass.CallStatic("UpdateBadgeCount", objArg);
			}			
		}
		
		public void ShowNativeExitDialog()
		{
			if(m_bridgeClass != null)
			{	// for android java
				m_bridgeClass.CallStatic("ShowNativeExitDialog");
			}
		}
	}
}
