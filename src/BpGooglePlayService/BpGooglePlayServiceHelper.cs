/*
 * Forwards Google Play sign-in, achievement and leaderboard requests from Unity to native Android
 * code, naming each Java static method by string. The constructor creates the bridge once, and
 * every later call goes through that one handle. Methods with arguments pack them into an object
 * array in the order the Java method takes them; the rest call with none.
 */
using UnityEngine;

namespace BpGooglePlayService {
/// <summary>
/// Thin wrapper over the static methods of the Java bridge class; every call is skipped when the
/// bridge is null. Results come back as callbacks on BpGooglePlayServiceListener.
/// </summary>
public class BpGooglePlayServiceHelper {
	/// <summary>
	/// Fully qualified Java class name; it must match the native class exactly, or creating the
	/// bridge fails.
	/// </summary>
	private const string m_sBridgeClassName = "bp.bridge.BridgeForGooglePlayService";
	private AndroidJavaClass m_bridgeClass = null;

	/// <summary>
	/// Stays false within this class, so the constructor always creates the bridge.
	/// </summary>
	private bool m_bIsUnityEditor = false;

	public BpGooglePlayServiceHelper() {
		if(m_bIsUnityEditor == false) {
			m_bridgeClass = new AndroidJavaClass(m_sBridgeClassName);
		}
	}

	public void SetCallbackGameObjectName(string sGameObjectName) {
		if(m_bridgeClass != null) {
			// One-element array, so CallStatic passes the name as a single string argument.
			object[] param = new object[1] { sGameObjectName };
			m_bridgeClass.CallStatic("SetCallbackGameObjectName", param);
		}
	}

	public void Request_Login() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestLogin");
		}
	}

	public void Request_Logout() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestLogout");
		}
	}

	public void Request_onShowAchievements() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestShowAchievements");
		}
	}

	public void Request_onShowLeaderboards() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestShowLeaderboards");
		}
	}

	/// <summary>
	/// Answered by Event_GooglePlay_GetAchievementsInfo on the listener.
	/// </summary>
	public void Request_AchievementsInfo() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestAchievementsInfo");
		}
	}

	/// <summary>
	/// Answered by Event_GooglePlay_GetLeaderboardInfo on the listener.
	/// </summary>
	public void Request_LeaderboardsInfo() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestLeaderboardsInfo");
		}
	}

	public void Achievement_Unlock(string sAchivement_ID) {
		if(m_bridgeClass != null) {
			object[] param = new object[1] { sAchivement_ID };
			m_bridgeClass.CallStatic("AchievementUnlock", param);
		}
	}

	public void Achievement_increment(string sAchivement_ID, int nProgress) {
		if(m_bridgeClass != null) {
			// The id and progress travel in this order; the Java method's parameters must match
			// it.
			object[] param = new object[2] { sAchivement_ID, nProgress };
			m_bridgeClass.CallStatic("AchievementIncrement", param);
		}
	}

	public void Leaderboard_SubmitScore(string sLeaderboard_ID, int nScore) {
		if(m_bridgeClass != null) {
			object[] param = new object[2] { sLeaderboard_ID, nScore };
			m_bridgeClass.CallStatic("LeaderboardSubmitScore", param);
		}
	}
}

}
