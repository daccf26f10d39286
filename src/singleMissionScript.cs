/*
 * Runs the single-player mission for a match, keeping its state in matchInfo through
 * Utility.G_GetInt and G_SetInt, where index -1 means no mission. SettingMission picks a mission
 * that fits the match settings and stores its index. CheckMission advances the progress count on
 * matching events, and viewMission shows the progress. CompleteMission reports whether the target
 * was met.
 */
using UnityEngine;
using GameManager;
using Util;

public class singleMissionScript : MonoBehaviour {

	public UILabel m_missionLabel;

	public void viewMission() {
		int MissionIndex = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_singleMission_Index);
		if(MissionIndex > -1) {
			// Toggling the parent off and on reruns its enable-time behaviour, so the panel shows
			// again on each update.
			m_missionLabel.gameObject.transform.parent.gameObject.SetActive(false);
			m_missionLabel.gameObject.transform.parent.gameObject.SetActive(true);
			int Target = Data_Base.PlayerData.GetInstance().m_SingleMi[MissionIndex].nTarget;
			int Cnt = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_singleMission_cnt);
			// Fills the text key with the mission name, its target and the current count.
			m_missionLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("singleMissionScript_text0",Data_Base.PlayerData.GetInstance().m_SingleMi[MissionIndex].name,Target,Cnt);
		}
	}

	public void SettingMission() {
		int MissionIndex = 1;
		// The array holds every mission that could match, and never fewer than 10 slots.
		int[] tempIndex = new int[Mathf.Max(10, Data_Base.PlayerData.GetInstance().m_SingleMi.Count)];
		int cnt = 0;
		for(int i=0;i<Data_Base.PlayerData.GetInstance().m_SingleMi.Count;i++) {
			// A mission qualifies only when its level, inning mode and full-count flag all equal
			// the match settings.
			if( Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_difficulty) == Data_Base.PlayerData.GetInstance().m_SingleMi[i].nLevel ) {
				if( Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_nInningMode) == Data_Base.PlayerData.GetInstance().m_SingleMi[i].nInning ) {
					if( MatchManager.GetInstance().matchInfo.bFullCountMode == Data_Base.PlayerData.GetInstance().m_SingleMi[i].bFullCount ) {
						tempIndex[cnt] = i;
						cnt++;
					}
				}
			}
		}
		// Random.Range with int bounds excludes the upper bound, so one of the cnt matches is
		// picked. With no matches it returns 0, and slot 0, still holding 0, is stored.
		MissionIndex = tempIndex[Random.Range(0,cnt)];
		Utility.G_SetInt(MatchManager.GetInstance().matchInfo.m_singleMission_Index,MissionIndex);
	}

	public void CheckMission(int index) {
		int MissionIndex = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_singleMission_Index);
		int Cnt = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_singleMission_cnt);
		if(MissionIndex > -1) {
			// Progress counts only events whose index equals the mission's nMissionIdx. This
			// method stops raising the count once it reaches nTarget.
			if( Data_Base.PlayerData.GetInstance().m_SingleMi[MissionIndex].nMissionIdx == index) {
				if( Data_Base.PlayerData.GetInstance().m_SingleMi[MissionIndex].nTarget > Cnt ) {
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_05); //미션 사운드
					Utility.G_SetInt(MatchManager.GetInstance().matchInfo.m_singleMission_cnt,Cnt + 1);
					viewMission();
				}
			}
		}
	}

	public int CompleteMission() {
		int MissionIndex = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_singleMission_Index);
		int Cnt = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_singleMission_cnt);
		if(MissionIndex > -1) {
			// Reaching the target logs the result and returns the mission's nIdx; every other case
			// returns -1.
			if( Data_Base.PlayerData.GetInstance().m_SingleMi[MissionIndex].nTarget <= Cnt ) {
				Network_Web.FenreToLogo.GetInstance().SendLogData_0007_0100(1);
				return Data_Base.PlayerData.GetInstance().m_SingleMi[MissionIndex].nIdx;
			}
		}
		return -1;
	}
}
