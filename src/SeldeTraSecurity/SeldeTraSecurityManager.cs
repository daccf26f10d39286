/*
 * Single lazily created wrapper around a Java security bridge class. GetCertValue sends a token to
 * Java and returns its string result, and SendLogApkError makes a Java call with no arguments.
 * Without a bridge, GetCertValue returns null and SendLogApkError does nothing.
 */
using UnityEngine;

namespace SeldeTraSecurity
{
	public class SeldeTraSecurityManager
	{
		// Constant Class
		private const string m_sBridgeClassName						= "bp.bridge.BridgeForQUASARENSecurity";
		
		// Bridge Class
		private AndroidJavaClass m_bridgeClass						= null;
		
		private bool m_bIsUnityEditor								= false;
		
		// Singletone
		private SeldeTraSecurityManager()
		{
			// m_bIsUnityEditor is only read here; if it were true the bridge would stay null.
			if(!m_bIsUnityEditor)
			{	// for android java
				// Init Bridges
				m_bridgeClass							= new AndroidJavaClass(m_sBridgeClassName);
			}			
		}
		
		private static SeldeTraSecurityManager pInstance				= null;
		
		public static SeldeTraSecurityManager GetInstance()
		{
			if(pInstance == null)
			{
				pInstance = new SeldeTraSecurityManager();
			}
			
			return pInstance;
		}
		
		////////////////////////////////////////////////////////////////
		// Method
		///
		//	QUASAREN Security Function
		///
		////////////////////////////////////////////////////////////////

		public string GetCertValue(string sToken)
		{
			if(m_bridgeClass != null)
			{	// for android java
				object [] objArg = {sToken};
				// The token is the only argument, and the Java string result is returned
				// unchanged.
				return m_bridgeClass.CallStatic<string>("GetCertValue", objArg);
			}
			return null;
		}
		
		public void SendLogApkError()
		{
			if(m_bridgeClass != null)
			{	// for android java
				m_bridgeClass.CallStatic("SendLogApkError");
			}
		}
	}
}
