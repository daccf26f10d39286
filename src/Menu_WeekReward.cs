/*
 * Gathers last week's ranks, scores and reward items across several ranking modes, once per server
 * week, and shows the ranks in a popup. Init_WeekReward starts the chain only when the server week
 * has changed. Change_WeekRewardState sends one web request per state, and each callback stores
 * the reply and moves on: single, online, battle total, then battle friends only if the battle
 * score is positive, then verification. The popup state is entered when CallBack_Raven_verifyrmRM
 * is called. It is a plain lazily created singleton, not a component.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu_WeekReward	{
	/// <summary>
	/// Callbacks switch on this state to know which mode's reply has just arrived.
	/// </summary>
	private MENU_WEEKREWARD m_weekreward_state;
	
	/// <summary>
	/// Both arrays are indexed by the MENU_WEEKREWARD integer value. The popup reads indexes 0 to
	/// 3, and a 0 rank means no rank.
	/// </summary>
	private long[] m_weekrank = new long[6];
	private long[] m_weekscore = new long[6];
	/// <summary>
	/// Reward item strings from every mode are appended here and cleared only at INIT.
	/// </summary>
	public List<string> m_weekrewardItem = new List<string>();

	public Menu_WeekReward () {
	}
	
	static Menu_WeekReward pInstance = null;
	public static Menu_WeekReward GetInstance () {
		if( pInstance == null ) {
			pInstance = new Menu_WeekReward ();	
		}
		
		return pInstance;
	}

	void OnDestroy () {
		if( pInstance != null ) {
			pInstance = null;
		}
	}
	
	public void Init_WeekReward () {
		// With nServerWeek 12 and nLastServerWeek 11, the last week is set to 12 before the chain
		// starts, so a second call in the same week does nothing.
		if (Data_Base.UserInfo.GetInstance ().m_stUserInfo.nServerWeek != 
		    Data_Base.UserInfo.GetInstance ().m_stUserInfo.nLastServerWeek) {
			Data_Base.UserInfo.GetInstance ().m_stUserInfo.nLastServerWeek = Data_Base.UserInfo.GetInstance ().m_stUserInfo.nServerWeek;
			Change_WeekRewardState (MENU_WEEKREWARD.INIT);
		}
	}

	// state 에 따라 웹에 보내기

	private void Change_WeekRewardState(MENU_WEEKREWARD _state) {
		m_weekreward_state = _state;
		switch (_state) {
		// INIT clears all collected data and then enters HR_SINGLE within the same call, which
		// sends the first request.
		case MENU_WEEKREWARD.INIT:
			m_weekrewardItem.Clear ();
			System.Array.Clear (m_weekrank, 0, m_weekrank.Length);
			System.Array.Clear (m_weekscore, 0, m_weekscore.Length);
			Change_WeekRewardState (MENU_WEEKREWARD.HR_SINGLE);
			break;
		case MENU_WEEKREWARD.HR_SINGLE:
			Network_Web.FenreToSend.GetInstance().Web_MarblePost_GlobalInfo(Network_Web.FenreToData.MARBLERANK_MODE.HR_SINGLE_MODE, -1, CallBack_BattleRank);
			break;
		case MENU_WEEKREWARD.HR_ONLINE:
			Network_Web.FenreToSend.GetInstance().Web_MarblePost_GlobalInfo(Network_Web.FenreToData.MARBLERANK_MODE.HR_ONLINE_MODE, -1, CallBack_BattleRank);
			break;
		case MENU_WEEKREWARD.BATTLE_TOTAL:
			Network_Web.FenreToSend.GetInstance().Web_MarblePost_GlobalInfo(Network_Web.FenreToData.MARBLERANK_MODE.BATTLE_MODE, -1, CallBack_BattleRank);
			break;
		case MENU_WEEKREWARD.BATTLE_FRIEND:
			// Get_FriendList runs before Get_FriendRankList builds the list that is sent.
			Network_Web.FenreToData.GetInstance ().Get_FriendList();
			Network_Web.FenreToSend.GetInstance().Web_MarblePost_FriendList(Network_Web.FenreToData.GetInstance ().Get_FriendRankList(), Network_Web.FenreToData.MARBLERANK_MODE.BATTLE_MODE, -1, CallBack_BattleFriend);
			break;
		case MENU_WEEKREWARD.SEND_VERIFYRM:
			// 요거 순위 변동이 있을 때만 보낸다...
			if (m_weekrank [2] != 0 || m_weekrank [3] != 0 || m_weekrank [1] != 0) {
				Network_Web.Net_Mgr.GetInstance ().Web_Request (EnumList.eWEBCOMM.RAVEN_VERIFYRM);
			}
			break;
		case MENU_WEEKREWARD.POPUP:
			string _title = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_WeekReward_text0");

			// A rank of 0 is shown as "-". For example, ranks[2] = 15 and ranks[3] = 0 give "15"
			// and "-".
			string _str1 = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_WeekReward_text1", 
			                                                                    m_weekrank[2] == 0 ? "-" : m_weekrank[2].ToString(), 
			                                                                    m_weekrank[3] == 0 ? "-" : m_weekrank[3].ToString());
			
			string _str2 = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_WeekReward_text2", 
			                                                                    m_weekrank[1] == 0 ? "-" : m_weekrank[1].ToString(), 
			                                                                    m_weekrank[0] == 0 ? "-" : m_weekrank[0].ToString());


			// 순위 결과창...
			Util.PopupBox.GetInstance().SetPopup_Ranking(_title, _str1, _str2, 470, 360, null);
			break;
		}
	}


	// global 및 refresh 시퀀스 결과값.... m_stGlobalInfo 에 있으니 이 내용을 변화 체크 해서 출력해준다.. 
	public void CallBack_BattleRank(int _result) {
		// The _result argument is not read. The reply is matched to its request only through
		// m_weekreward_state, and any state outside these three is ignored.
		switch (m_weekreward_state) {
		case MENU_WEEKREWARD.HR_SINGLE:
			Set_WeekRewardData(m_weekreward_state);
			Change_WeekRewardState (MENU_WEEKREWARD.HR_ONLINE);
			break;
		case MENU_WEEKREWARD.HR_ONLINE:
			Set_WeekRewardData(m_weekreward_state);
			Change_WeekRewardState (MENU_WEEKREWARD.BATTLE_TOTAL);
			break;
		case MENU_WEEKREWARD.BATTLE_TOTAL:
			Set_WeekRewardData(m_weekreward_state);
			// Here the score is read at index (int)BATTLE_TOTAL. A score of 0 skips the friend
			// ranking and goes straight to verification.
			if (m_weekscore[(int)m_weekreward_state] > 0) {
				// The friend rank list is reset before the first BATTLE_FRIEND request.
				Network_Web.FenreToData.GetInstance ().Init_FriendRankList ();
				Change_WeekRewardState (MENU_WEEKREWARD.BATTLE_FRIEND);
			} else {
				Change_WeekRewardState (MENU_WEEKREWARD.SEND_VERIFYRM);
			}
			break;
		}
	}
	
	/// <summary>
	/// The state's integer value is the index into the local arrays. Any such state must stay
	/// below 6, the length of the arrays. m_stGlobalInfo is kept by the mode asked for, one above
	/// the state (HR_SINGLE 2 asks mode 3, HR_ONLINE 3 mode 4, BATTLE_TOTAL 1 mode 2).
	/// </summary>
	private void Set_WeekRewardData(MENU_WEEKREWARD _state) {
		m_weekrank[(int)_state] = Network_Web.FenreToData.GetInstance().m_stGlobalInfo[(int)_state + 1].rank;
		m_weekscore[(int)_state] = Network_Web.FenreToData.GetInstance().m_stGlobalInfo[(int)_state + 1].score;
		//...set_Reward도 여기에서 함.
		if (Network_Web.FenreToData.GetInstance().m_stGlobalInfo[(int)_state + 1].lastSeasonReward != null && Network_Web.FenreToData.GetInstance().m_stGlobalInfo[(int)_state + 1].lastSeasonReward.Count > 0) {
			m_weekrewardItem.AddRange( Network_Web.FenreToData.GetInstance().m_stGlobalInfo[(int)_state + 1].lastSeasonReward );
		}
	}
	// 친구 랭킹이 끝난 뒤....
	public void CallBack_BattleFriend(int _result) {
		// While Check_SendFriendList returns true, BATTLE_FRIEND is entered again and sends
		// another friend request, which loops back here.
		if (Network_Web.FenreToData.GetInstance().Check_SendFriendList()) {
			Change_WeekRewardState (MENU_WEEKREWARD.BATTLE_FRIEND);
		} else {
			Network_Web.FenreToData.GetInstance().Set_FriendDataRank();
			int _index = Network_Web.FenreToData.GetInstance ().Find_IndexOfList();
			// Find_IndexOfList is zero-based, so index 4 gives rank 5. A result of -1 leaves the
			// rank at the 0 set by INIT, which the popup shows as "-".
			if( _index > -1) {
				m_weekrank [(int)m_weekreward_state] = _index + 1;
				m_weekscore [(int)m_weekreward_state] = Network_Web.FenreToData.GetInstance ().m_stFriendUserList.stScorelist [_index].score;
				if (Network_Web.FenreToData.GetInstance().m_stGlobalInfo[(int)m_weekreward_state].lastSeasonReward != null) {
					m_weekrewardItem.AddRange( Network_Web.FenreToData.GetInstance().m_stGlobalInfo[(int)m_weekreward_state].lastSeasonReward );
				}
			}
			Change_WeekRewardState(MENU_WEEKREWARD.SEND_VERIFYRM);
		}
	}
	
	/// <summary>
	/// This is the only shown path into POPUP. It is called from outside this class after the
	/// verify request.
	/// </summary>
	public void CallBack_Raven_verifyrmRM() {
		Change_WeekRewardState(MENU_WEEKREWARD.POPUP);
	}
}
