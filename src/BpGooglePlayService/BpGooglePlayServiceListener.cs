/*
 * Turns Google Play result messages, each a single string, into BpGooglePlayServiceEventType
 * events for one registered delegate. GetInstance creates a persistent GameObject that holds the
 * listener. OnEnable then passes that object's name to the manager's helper, so callbacks
 * addressed by name reach the private handlers. The info handlers parse a JSON payload and store
 * the list on BpGooglePlayServiceManager before raising their event, so the delegate can already
 * read the new list when the event arrives.
 */
using UnityEngine;
using BpJsonUnity;
using System;

namespace BpGooglePlayService {
public class BpGooglePlayServiceListener : MonoBehaviour {
	public BpGooglePlayServiceListener() { }

	private static BpGooglePlayServiceListener pInstance = null;
	/// <summary>
	/// AddComponent runs OnEnable at once on the new active object, so the callback name is
	/// registered before this returns.
	/// </summary>
	public static BpGooglePlayServiceListener GetInstance() {
		if(pInstance == null) {
			GameObject newObj = new GameObject("BpGooglePlayServiceListener");
			pInstance = newObj.AddComponent<BpGooglePlayServiceListener>();
		}
		return pInstance;
	}

	private BpGooglePlayServiceEventDelegate m_eventDelegate = null;
	/// <summary>
	/// Only one delegate is held at a time; a later call replaces it, and null silences all events.
	/// </summary>
	public void SetEventDelegate(BpGooglePlayServiceEventDelegate eventDelegate) {
		m_eventDelegate = eventDelegate;
	}

	private void EventDelegateCall(BpGooglePlayServiceEventType callbackType, string sMessage) {
		if(m_eventDelegate != null) {
			m_eventDelegate(callbackType, sMessage);
		}
	}

	private void Event_GooglePlay_LoginSuccess(string sData) {
		EventDelegateCall(BpGooglePlayServiceEventType.BpGooglePlayService_Login_Success, sData);	
	}

	private void Event_GooglePlay_LoginFail(string sData) {
		// The fail and logout handlers ignore their payload and pass null as the message.
		EventDelegateCall(BpGooglePlayServiceEventType.BpGooglePlayService_Login_Fail, null);
	}
	
	private void Event_GooglePlay_LogoutSuccess(string sData) {
		EventDelegateCall(BpGooglePlayServiceEventType.BpGooglePlayService_Logout_Success, null);
	}
	
	private void Event_GooglePlay_GetAchievementsInfo(string sData) {
		JSonUnity jsonUnity = new JSonUnity(sData);
		
		try {
			JSonUnityArray arrayAchivementsList = jsonUnity.GetArrayWithKey("Achievement");
			// When no array comes back, this returns quietly: the stored list stays as it was and
			// no event fires.
			if(arrayAchivementsList == null) {
				return ;
			}
			
			int nAchivementsCount = arrayAchivementsList.Count;
			BpGooglePlayServiceInfoList serviceInfoList = new BpGooglePlayServiceInfoList(nAchivementsCount);
			for(int nIndex = 0; nIndex < nAchivementsCount; ++nIndex) {
				JSonUnityObject objectAchievement = arrayAchivementsList.GetObjectWithIndex(nIndex);
				
				string sAchivementsId = objectAchievement.GetValueWithKey("AchievementId");
				string sAchievementName = objectAchievement.GetValueWithKey("AchievementName");
				// Empty strings become null, so an entry whose AchievementName is "" is stored
				// with a null name.
				if(string.IsNullOrEmpty(sAchivementsId)) {
					sAchivementsId = null;
				}
				if(string.IsNullOrEmpty(sAchievementName)) {
					sAchievementName = null;
				}
				
				BpGooglePlayServiceInfo info = new BpGooglePlayServiceInfo(sAchievementName, sAchivementsId);
				serviceInfoList.AddServiceInfo(info);
			}
			
			BpGooglePlayServiceManager.GetInstance().SetAchievementsInfoList(serviceInfoList);
			EventDelegateCall(BpGooglePlayServiceEventType.BpGooglePlayService_Get_AchievementsInfo, null);
		} catch(Exception e) {}
	}
	
	private void Event_GooglePlay_GetLeaderboardInfo(string sData) { 
		// Same steps as the achievement handler, using the "Leaderboard" array and the
		// LeaderboardId and LeaderboardName keys, and storing into the leaderboard list.
		JSonUnity jsonUnity = new JSonUnity(sData);
		
		try {
			JSonUnityArray arrayLeaderboardList = jsonUnity.GetArrayWithKey("Leaderboard");
			if(arrayLeaderboardList == null) {
				return ;
			}
			
			int nLeaderboardCount = arrayLeaderboardList.Count;
			BpGooglePlayServiceInfoList serviceInfoList = new BpGooglePlayServiceInfoList(nLeaderboardCount);
			for(int nIndex = 0; nIndex < nLeaderboardCount; ++nIndex) {
				JSonUnityObject objectLeaderboard = arrayLeaderboardList.GetObjectWithIndex(nIndex);
				
				string sLeaderboardId = objectLeaderboard.GetValueWithKey("LeaderboardId");
				string sLeaderboardName = objectLeaderboard.GetValueWithKey("LeaderboardName");
				if(string.IsNullOrEmpty(sLeaderboardId)) {
					sLeaderboardId = null;
				}
				if(string.IsNullOrEmpty(sLeaderboardName)) {
					sLeaderboardName = null;
				}
				
				BpGooglePlayServiceInfo info = new BpGooglePlayServiceInfo(sLeaderboardName, sLeaderboardId);
				serviceInfoList.AddServiceInfo(info);
			}
			
			BpGooglePlayServiceManager.GetInstance().SetLeaderboardsInfoList(serviceInfoList);
			EventDelegateCall(BpGooglePlayServiceEventType.BpGooglePlayService_Get_LeaderboardInfo, null);
		} catch(Exception e) {}
	}
	
	void OnEnable() {
		// Keeps the object across scene loads so the registered callback name stays valid.
		GameObject.DontDestroyOnLoad(this.gameObject);
		BpGooglePlayServiceManager.GetInstance().GetHelper().SetCallbackGameObjectName(this.gameObject.name);
	}
}

}
