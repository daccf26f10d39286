/*
 * A lazily created singleton that forwards Google Play requests to a single
 * BpGooglePlayServiceHelper. It also caches the achievement and leaderboard lists that
 * BpGooglePlayServiceListener parses from the replies. The request methods return no result; data
 * arrives later through the listener, which stores it here before raising its event.
 */
using UnityEngine;

namespace BpGooglePlayService {
public class BpGooglePlayServiceManager {
	private BpGooglePlayServiceManager() { 
		m_pHelper = new BpGooglePlayServiceHelper();
	}
	private static BpGooglePlayServiceManager pInstance = null;
	public static BpGooglePlayServiceManager GetInstance() {
		if(pInstance == null) {
			pInstance = new BpGooglePlayServiceManager();
		}
		return pInstance;
	}
	
	/// <summary>
	/// Created once in the constructor and shared with the listener through GetHelper.
	/// </summary>
	private BpGooglePlayServiceHelper m_pHelper;	
	private BpGooglePlayServiceInfoList m_AchievementsInfoList;
	private BpGooglePlayServiceInfoList m_LeaderboardsInfoList;

	/// <summary>
	/// Null until the listener handles its first achievement info reply; each later reply replaces
	/// the whole list.
	/// </summary>
	public BpGooglePlayServiceInfoList AchievementsInfoList { 
		get { 
			return m_AchievementsInfoList; 
		} 
		private set { 
			m_AchievementsInfoList = value; 
		} 
	}
	public BpGooglePlayServiceInfoList LeaderboardsInfoList { 
		get { 
			return m_LeaderboardsInfoList; 
		} 
		private set { 
			m_LeaderboardsInfoList = value; 
		} 
	}	
	
	public void Request_Login() {
		m_pHelper.Request_Login();
	}

	public void Request_Logout() {
		m_pHelper.Request_Logout();
	}
	
	public void Request_onShowAchievements() {
		m_pHelper.Request_onShowAchievements();
	}
	
	public void Request_onShowLeaderboards() {
		m_pHelper.Request_onShowLeaderboards();
	}
	
	public void Request_AchievementsInfo() {
		m_pHelper.Request_AchievementsInfo();
	}
	
	public void Request_LeaderboardsInfo() {
		m_pHelper.Request_LeaderboardsInfo();
	}

	public void Achievement_Unlock(string sAchivement_ID) {
		m_pHelper.Achievement_Unlock(sAchivement_ID);
	}
	
	public void Achievement_increment(string sAchivement_ID, int nProgress) {
		m_pHelper.Achievement_increment(sAchivement_ID, nProgress);
	}

	public void Leaderboard_SubmitScore(string sLeaderboard_ID, int nScore) {
		m_pHelper.Leaderboard_SubmitScore(sLeaderboard_ID, nScore);
	}
	
	/// <summary>
	/// The listener uses this to register its GameObject name for callbacks.
	/// </summary>
	public BpGooglePlayServiceHelper GetHelper() {
		return m_pHelper;
	}
	
	/// <summary>
	/// Replaces the reference, not the contents, so callers still holding the old list keep seeing
	/// old data.
	/// </summary>
	public void SetAchievementsInfoList(BpGooglePlayServiceInfoList achievementsInfoList) {
		m_AchievementsInfoList = achievementsInfoList;
	}

	public void SetLeaderboardsInfoList(BpGooglePlayServiceInfoList leaderboardsInfoList) {
		m_LeaderboardsInfoList = leaderboardsInfoList;
	}
}

}
