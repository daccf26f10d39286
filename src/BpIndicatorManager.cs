/*
 * Tracks whether a native activity indicator is shown and drives it through static calls on a Java
 * bridge class. A three-state field lets OnApplicationPause hide an active indicator on pause and
 * show it again on resume, while leaving an inactive one alone.
 */
using UnityEngine;

public class BpIndicatorManager {
	
	private string m_sBridgeClassName="bp.bridge.BridgeForIndicator";
	private AndroidJavaClass m_bridgeClass;
	/// <summary>
	/// While this flag is false the constructor creates the bridge; without a bridge every call
	/// below does nothing and the state never changes.
	/// </summary>
	private static bool m_bIsUnityEditor = false;
	
	private BpIndicatorManager() {
		if(!m_bIsUnityEditor)
			m_bridgeClass = new AndroidJavaClass(m_sBridgeClassName);
	}
	private static BpIndicatorManager pInstance = null;
	public static BpIndicatorManager GetInstance() {
		if(pInstance == null) {
			pInstance = new BpIndicatorManager();
		}
		return pInstance;
	}
	
	private enum eState { OnActive, OnInactive, OnActived_Before_ApplicationPause };
	private eState m_eState = eState.OnInactive;

	public bool isActive() {
		return (eState.OnActive == m_eState);
	}

    public void OnApplicationPause(bool pause) {
		if(pause) {
			//"OnApplicationPause(true)" is called before "Activity.OnPause".
			if(m_eState == eState.OnActive) {
				DisableIndicator();
				// Set after DisableIndicator, which leaves OnInactive, so the pause is remembered:
				// OnActive, then pause(true) gives this state, then pause(false) calls
				// ActiveIndicator and ends at OnActive.
				m_eState = eState.OnActived_Before_ApplicationPause;
			}
		} else {
			//"OnApplicationPause(false)" is called after "Activity.OnResume".
			if(m_eState == eState.OnActived_Before_ApplicationPause)
				ActiveIndicator();
		}
	}

	public void SetIndicatorScaleFactor(float fScaleFactor) {
		if(m_bridgeClass != null) {
			object[] args = new object[1];
			args[0] = fScaleFactor;
			m_bridgeClass.CallStatic("SetIndicatorScaleFactor", args);
		}
	}

	public void ActiveIndicator() {
		if(m_bridgeClass != null) {
			if(m_eState == eState.OnActive)
				return;
			
			//active Indicator routine is in UIThread
			m_bridgeClass.CallStatic("ActiveIndicator");
			
			m_eState = eState.OnActive;
		}
	}
	
	/// <summary>
	/// This also runs from the remembered-pause state, so disabling during a pause cancels the
	/// restore on resume.
	/// </summary>
	public void DisableIndicator() {
		if(m_bridgeClass != null) {
			if(m_eState == eState.OnInactive)
				return;

			//disable Indicator routine is in UIThread
			m_bridgeClass.CallStatic("DisableIndicator");
			
			m_eState = eState.OnInactive;
		}
	}
}
