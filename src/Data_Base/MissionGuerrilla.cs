/*
 * Manages the single guerrilla mission, the first entry of the GUERILLA list in MissionData, for
 * the lobby. Check_GuerrillaLobby picks the lobby icon state from the entry's reward and
 * completion flags. On a qualifying visit it also marks the entry as viewed and shows the popup.
 * ShowCheerGirl creates the popup once and reuses it, and GotoShortCuts sends the player to mail
 * or to a game mode by target type. View state changes go through Set_GuerrillaViewState, which
 * writes the entry back to MissionData; Complete_RewardGuerrilla uses it to record a claimed
 * reward.
 */
using UnityEngine;

namespace Data_Base
{
	public class MissionGuerrilla
	{
		/// <summary>
		/// Cached popup instance; null until the first ShowCheerGirl call creates it.
		/// </summary>
		private GameObject m_GuerrillaPopup;
		
		private static MissionGuerrilla pInstance = null;
		/// <summary>
		/// Lazily created singleton; every caller, including this class's own methods, shares this
		/// one instance and its popup and sound state.
		/// </summary>
		public static MissionGuerrilla GetInstance(){
			if(pInstance == null){
				pInstance = new MissionGuerrilla();
			}
			return pInstance;
		}

#region Check_Function
		/// <summary>
		/// Always reads entry 0 of the guerrilla list, so every method here acts on that one
		/// mission.
		/// </summary>
		public Data_Base.ST_ACHIEVE_DATA Get_GuerrillaData()
		{
			return Data_Base.MissionData.GetInstance().Get_MissionTargetArrayData(Data_Base.MISSIONTYPE.GUERILLA, 0);
		}

		public void Check_GuerrillaLobby(){

			Data_Base.ST_ACHIEVE_DATA[] missionGuerrilla = Data_Base.MissionData.GetInstance().Get_MissionTargetArray(Data_Base.MISSIONTYPE.GUERILLA);

			if (missionGuerrilla != null && missionGuerrilla.Length > 0)
			{
				Data_Base.ST_ACHIEVE_DATA scrData = Get_GuerrillaData();

				// Order matters: a claimed reward hides the icon even when nComplete is also set,
				// so nComplete decides only for unclaimed missions.
				if (scrData.nCheckReward == 1) {	// 완료 보상 수령

					if (MainLobbyPage.GetInstance() != null) {
						MainLobbyPage.GetInstance().ActiveGuerrillaIcon(false);
					}

				} else if (scrData.nComplete == 1) {	// 완료

					if(MainLobbyPage.GetInstance() != null) {
						MainLobbyPage.GetInstance().CompleteGuerrilla();
					}

				} else {	// 진행중

					if(MainLobbyPage.GetInstance() != null) {
						MainLobbyPage.GetInstance().ActiveGuerrillaIcon(true);
					}

				}

				// 오늘 접속
				if (Network_Web.Net_Data.GetInstance().nTodayCheck == 0
				    && Network_Web.Net_Data.GetInstance().nGuerrillaCheck != 1
				    && Frame_Top.GetInstance().m_nMainType == 19
				    && scrData.nView < 1 && scrData.nProgress < 1) 	// 치어걸 미등장
				{
					// Setting nGuerrillaCheck and saving view state 1 both make this condition
					// fail on later calls, so a repeat call does not show the popup again unless
					// both are reset.
					Network_Web.Net_Data.GetInstance().nGuerrillaCheck = 1;
					Set_GuerrillaViewState(1);
					
					// 치어걸 등장
					GetInstance().ShowCheerGirl();
				}


			}
			else
			{
				if(MainLobbyPage.GetInstance() != null) {
					MainLobbyPage.GetInstance().ActiveGuerrillaIcon(false);
				}
			}
		}

		/// <summary>
		/// Returns true for exactly the target types GotoShortCuts has a case for; adding a type to
		/// one switch needs the same change in the other.
		/// </summary>
		public bool Check_GotoShortCuts()
		{
			bool bResult = false;

			Data_Base.ST_ACHIEVE_DATA scrData = Get_GuerrillaData();

			switch(scrData.nTargetType)
			{
			case 71:
			case 72:
			case 73:
			case 74:
			case 75:
			case 76:
			case 77:
			case 78:
			case 79:
			case 80:
			case 81:
			case 85:

				bResult = true;
				break;
			}

			return bResult;
		}

		public void GotoShortCuts()
		{
			Data_Base.ST_ACHIEVE_DATA scrData = Get_GuerrillaData();

			// A finished but unclaimed mission sends the player to mail instead of to the mode
			// shortcut.
			if (scrData.nComplete == 1 && scrData.nCheckReward == 0) {

				UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.MAIL);

			} else {

				switch(scrData.nTargetType)
				{
				case 71:
				case 72:
					MainLobbyPage.GetInstance().callbackInnerNormalSingle();
					break;
				case 73:
				case 75:
				case 76:
					Director.MenuDirector.GetInstance().m_nResultMode = 2;
					Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.NONE;
					MainLobbyPage.GetInstance().callbackInnerHomerunSingle();
					break;
				case 74:
					Director.MenuDirector.GetInstance().m_nResultMode = 2;
					Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.OFFLINE;
					Director.MenuDirector.GetInstance().m_nModeSelectPage = 2;
					MainLobbyPage.GetInstance().callbackInnerHomerunVS();
					break;
				case 77:
				case 78:
				case 79:
					MainLobbyPage.GetInstance().callbackInnerBattleSingle();
					break;
				case 80:
				case 81:
				case 85:
					MainLobbyPage.GetInstance().callbackInnerChallangeSingle();
					break;
				}
			}
		}



		public void Check_GuerrillaPopup()
		{
			Data_Base.ST_ACHIEVE_DATA scrData = Get_GuerrillaData();
			if (scrData.nComplete == 1 && scrData.nCheckReward == 0)
			{
				// Clears all ten slots first, so only slot 0 carries this mission's index into the
				// reward request.
				for (int i = 0; i < 10; i++) {
					Network_Web.Net_Data.GetInstance().m_nMissionIndex[i] = -1;
				}
				
				Network_Web.Net_Data.GetInstance().m_nMissionIndex[0] = scrData.nIndex;
				Network_Web.Net_Data.GetInstance().m_nMissionType = 10;
				Network_Web.Net_Data.GetInstance().m_RecvRewardList.Clear();
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
			}
			else
			{
				// Anything other than a pending reward just shows the guide popup again.
				ShowCheerGirl();
			}
		}
		
		public void Complete_RewardGuerrilla()
		{
			if (Data_Base.MissionData.GetInstance().m_stListMissionGuerilla == null) {
				return;
			}
			
			// View state 2 also sets nCheckReward to 1, so the next Check_GuerrillaLobby hides the
			// icon.
			Set_GuerrillaViewState(2);
			
			ShowCheerGirl();
			
			if(Data_Base.MissionData.GetInstance().m_stListMissionGuerilla.Count <= 0) {
				return;
			}
		}
		#endregion

		public void ShowCheerGirl()
		{
			if( m_GuerrillaPopup == null ){
				m_GuerrillaPopup = ObjectTools.CreatePrefabs_AssetBundle("Panel", "c_popup/", "GuerrillaPopup", null);
				m_GuerrillaPopup.transform.localPosition = new Vector3(0, 0, -550);
				m_GuerrillaPopup.GetComponent<UIPanel>().depth = 120;
			}

			Data_Base.ST_ACHIEVE_DATA scrData = Get_GuerrillaData();

			m_GuerrillaPopup.GetComponent<GuerrillaPopup>().ShowGuerrillaGuide(scrData);

			// Random.Range with int bounds returns 0 to 2. A roll equal to the last cue is bumped
			// to the next one, wrapping 2 to 0, so two calls in a row never play the same cue; for
			// example, last 1 and roll 1 gives 2.
			int sound = UnityEngine.Random.Range (0, 3);

			if(m_RanmdomSound == sound){
				m_RanmdomSound++;
				if (m_RanmdomSound > 2) {
					m_RanmdomSound = 0;
				}
			}else{
				m_RanmdomSound = sound;
			}
			
			switch (m_RanmdomSound)
			{
			case 0:
				Sound_Control.GetInstance().Play_Cheer(4102, -1);
				break;
			case 1:
				Sound_Control.GetInstance().Play_Cheer(4106, -1);
				break;
			case 2:
				Sound_Control.GetInstance().Play_Cheer(4105, -1);
				break;
			}
		}

		private int m_RanmdomSound = 0;
		public void Set_GuerrillaViewState(int _viewstate)
		{
			// Returns without saving when the list is missing or empty, so no entry is read or
			// written then.
			if(Data_Base.MissionData.GetInstance().m_stListMissionGuerilla == null) {
				return;
			}
			
			if(Data_Base.MissionData.GetInstance().m_stListMissionGuerilla.Count <= 0) {
				return;
			}
			
			Data_Base.ST_ACHIEVE_DATA scrData = Get_GuerrillaData();
			scrData.nView = _viewstate;

			if(_viewstate == 2) {
				scrData.nCheckReward = 1;	
			}

			// Writes the changed entry back to slot 0; the new state is stored only through this
			// save.
			Data_Base.MissionData.GetInstance().Save_MissionTargetData(Data_Base.MISSIONTYPE.GUERILLA, 0, scrData);
		}

		public string Get_GuerrillaMarkName(bool _isComplete)
		{
			if (_isComplete) {
				return "guerrilla_event_icon 1";
			}

			return "guerrilla_event_icon";
		}

	}
}
