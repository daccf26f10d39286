/*
 * Runs the battle menu screen. Start sets the top frame title and shows one of two start buttons
 * based on the challenge world index, then runs Change_State from INIT. INIT reads the player's
 * win streak and score from the league list and passes to REFRESH_CHECK. REFRESH_CHECK either asks
 * the server for the opponent's account or calls CallBack_RefreshGetPlayer directly. That method
 * resets the match request fields in Net_Data, then either requests league matching or calls
 * CompleteNet_VsInfo. CompleteNet_VsInfo opens the VS panel through VSINFO when no refresh was
 * requested. The component is reached through the static GetInstance, and the virtual-use value in
 * UserInfo is reset when it is disabled or destroyed.
 */
using UnityEngine;

public class Menu_Battle : MonoBehaviour {

	public GameObject m_BatConsume;
	public Menu_BattleVs m_vs_panel;
	public Menu_PopupBattle m_popupbattle;
	public GameObject[] m_StartButton;
	public GameObject[] m_RepositionTW;

	private GameObject m_Menu_Battle;

	static Menu_Battle pInstance = null;
	/// <summary>
	/// Looks up the component in the scene with FindObjectOfType only while the static is null;
	/// FindObjectOfType returns null when none exists, so callers get null in that case.
	/// </summary>
	public static Menu_Battle GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = (Menu_Battle)FindObjectOfType(typeof(Menu_Battle)); 
		}
		return pInstance; 
	}

	void OnDestroy() 
	{
		if(pInstance != null)
		{
			pInstance = null; 	
		}
		Data_Base.UserInfo.GetInstance().ResetVirtualUseGuny();
		// The FindObjectOfType check keeps Frame_Top.GetInstance from being reached when no
		// Frame_Top is in the scene during teardown.
		if(FindObjectOfType(typeof(Frame_Top)) != null)
		{
			Frame_Top.GetInstance().CallBackAllReflash(false);
		}
		
	}

	void OnDisable()
	{
		Data_Base.UserInfo.GetInstance().DB_Set_UserInfo_VirtualUseGuny(0);
	}
	
	void Awake() 
	{
		if( pInstance == null )
		{
			pInstance = this;
		}
		else if( this != pInstance )
		{
			Destroy( gameObject );
			pInstance = null;
		}
	}
	
	/// <summary>
	/// m_Menu_Battle is assigned only in Start, so calling this before Start throws a
	/// NullReferenceException.
	/// </summary>
	public void m_Menu_BattleActive ( bool bActive )
	{
		m_Menu_Battle.SetActive ( bActive );
	}

	void Start () {
		Frame_Top.GetInstance().InitFrameTop(6);
		CB_Util.GetInstance().LabelManegement( (gameObject), "BattlePage_New_label0" , 30 );

		m_Menu_Battle = gameObject;
		// Needs at least one entry in m_RepositionTW.
		Util.Utility.setOffsetForTw(m_RepositionTW[0].transform, 0, -3);

		UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.BATTLE;
		Data_Base.UserInfo.GetInstance().DB_Set_UserInfo_VirtualUseGuny (0);
		Frame_Top.GetInstance().m_TitleName.spriteName  = "top_txt_13";
		
		
		if(Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			// Challenge mode replaces the title sprite set just above, and MakePixelPerfect below
			// then sizes the label to whichever sprite was chosen last.
			Frame_Top.GetInstance().m_TitleName.spriteName  = "top_txt_25";
			MainMenu.GetInstance().Set_BackGround (string.Empty, false, true);
		}
		
		// Both buttons are hidden first, and the world index check below turns exactly one back
		// on.
		m_StartButton[0].SetActive (false);
		m_StartButton[1].SetActive (false);
		
		if(Director.MenuDirector.GetInstance().m_bTutorial)
		{
			Util.TutorialMgr.GetInstance ().ShowTutorialPop (EnumList.eTUTORIAL.MENU_CAHLLENGE_24 , 0, null, null);
		}		
		
		// World index 1 shows button 0; any other index shows button 1. For example, index 5 shows
		// button 1, whose cost label is filled at the end of Start.
		if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != 1)
		{
			m_StartButton[0].SetActive (false);
			m_StartButton[1].SetActive (true);
		}
		else
		{	
			m_StartButton[0].SetActive (true);
			m_StartButton[1].SetActive (false);
		}
		
		Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();
		Indicator.GetInstance().setMainVisible(false);
		Change_State (MENUBATTLE_STATE.INIT);	
		if(Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			// Button 1 is the visible one here because the index is not 1. The label reads a minus
			// sign plus the current stage's bat_count; a bat_count of 3 gives "-3".
			if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
			{
				GameObject batCost = ObjectTools.findChild (m_StartButton[1], "Sprite");
				UILabel batlabel = ObjectTools.findChild (batCost, "Label").GetComponent<UILabel> ();
				batlabel.text = string.Format ("-{0}", Data_Base.PlayerData.GetInstance ().m_ChallengeStageList [Network_Web.Net_Data.GetInstance ().m_nChallengeCur].bat_count);		
			}
		}
	}

	/// <summary>
	/// Opens the ranking popup, clears the league new-icon flag and result mode, then moves to the
	/// lobby view.
	/// </summary>
	public void LeagueRankBtn()
	{
		Util.PopupBox.GetInstance ().SetRankingPopup ();
		Indicator.GetInstance().Active();
		Director.MenuDirector.GetInstance().m_nResultMode = 0;
		Network_Web.Net_Data.GetInstance().m_bBattle_leagueNewIcon = false;
		UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
	}

	void Change_State( MENUBATTLE_STATE _state)
	{
		switch(_state)
		{
		case MENUBATTLE_STATE.INIT: 
			// A zero refresh flag makes the later CompleteNet_VsInfo take the VSINFO path rather
			// than Init_BaseData.
			Network_Web.Net_Data.GetInstance().m_Send_BattleReflash = 0;
			Menu_RankingCheck.GetInstance ().Check_ChangeRank(EnumList.GAMEMODE_TYPE.BATTLE_MODE);
			Change_State(MENUBATTLE_STATE.REFRESH_CHECK);

			// The defaults 0 and 1000 stay in place when the league list is null or has no entry
			// for this user.
			Network_Web.Net_Data.GetInstance().m_NetCB_nMyContinueWin = 0;
			Network_Web.Net_Data.GetInstance().m_NetCB_nMyBattlePoint = 1000;

			if(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList != null)
			{
				for(int i=0; i<Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count; ++i)
				{
					// An entry matches on nIndex equal to the user's sequence number. The score is
					// always copied from a match, but the streak only when it is positive; an
					// entry with ncWin 0 and nScore 1200 gives streak 0 and point 1200.
					if(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nIndex ==
					   Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq)
					{
						if(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].ncWin >0)
						{
							Network_Web.Net_Data.GetInstance().m_NetCB_nMyContinueWin =
								Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].ncWin;
						}

						Network_Web.Net_Data.GetInstance().m_NetCB_nMyBattlePoint =
							Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nScore;
					}
				}
			}

			break;
		case MENUBATTLE_STATE.REFRESH_CHECK:
			Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF02);
			// With an opponent nickname already set, challenge and VS modes go straight to the
			// refresh callback. Otherwise the other account's info is requested, starting at page
			// 1.
			if(Network_Web.Net_Data.GetInstance().m_strSend_OtherNick != null)
			{
				if (Director.MenuDirector.GetInstance().m_bChallengeMode)
				{
					GetInstance().CallBack_RefreshGetPlayer(false);
				}
				else if (!Network_Web.Net_Data.GetInstance().m_bBattleVS)
				{
					Network_Web.Net_Recv.GetInstance().m_nOtherPage = 1;
					Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO);
				}
				else
				{
					GetInstance().CallBack_RefreshGetPlayer(false);
				}
			}
			else
			{
				if(Director.MenuDirector.GetInstance().m_bChallengeMode)
				{
					// In challenge mode with no nickname, the rival team's name becomes the
					// opponent nickname. Outside challenge mode the nickname stays null.
					Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = Data_Base.PlayerData.GetInstance ().m_RivalTeam.teamName;
				}
				
				GetInstance().CallBack_RefreshGetPlayer(false);
			}
			break;
		case MENUBATTLE_STATE.VSINFO:
			// Random.Range with int arguments returns 0 or 1. Zero passes false and one passes
			// true, so each value is picked about half the time.
			Director.MenuDirector.GetInstance().setHomeAway(Random.Range(0,2) == 0 ? false : true);
			m_vs_panel.Show_BattleVs();
			Indicator.GetInstance().Disabled();
			if(Director.MenuDirector.GetInstance().m_bRankPage)
			{
				RankingPage.GetInstance().Hide_RankignPage();
			}
			break;
		}
	}

	/// <summary>
	/// Closes the innermost open layer first: the VS compare panel, then the VS panel, and only
	/// when neither is open goes straight to the lobby.
	/// </summary>
	public void CallBack_BackBtn()
	{
		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
		if(m_vs_panel.m_vscompare.gameObject.activeSelf)
		{
			m_vs_panel.Click_CloseVsCompare();
		}
		else if(m_vs_panel.gameObject.activeSelf)
		{
			if(Director.MenuDirector.GetInstance().m_bChallengeMode)
			{
				UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.CHALLENGE );
				Director.MenuDirector.GetInstance().m_bChallengeReturnStageInfo = true;
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEDETAILINFO);
			}
			else
			{
				// Clearing the VS flag and the nickname means the next visit goes through the
				// server account lookup in REFRESH_CHECK instead of the direct path.
				if (Network_Web.Net_Data.GetInstance().m_bBattleVS)
				{
					Network_Web.Net_Data.GetInstance().m_bBattleVS = false;
					Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = null;
				}
				Network_Web.Net_Data.GetInstance().m_sendparam[0] = string.Format("{0}",2);
				Indicator.GetInstance().Active();
				Network_Web.Net_Data.GetInstance().directMoveOhterMenu = true;
				Director.MenuDirector.GetInstance().m_nResultMode      = 0;
				UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
				Util.PopupBox.GetInstance ().SetRankingPopup ();
			}
		}
		else
		{
			Indicator.GetInstance().Active();
			Network_Web.Net_Data.GetInstance().directMoveOhterMenu = true;
			Director.MenuDirector.GetInstance().m_nResultMode      = 0;
			UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
		}
	}

	/// <summary>
	/// Every call resets the other index, matching type and refresh flag. A refresh sets the flag
	/// to 1 and the matching index to -1, so CompleteNet_VsInfo re-inits the VS panel data instead
	/// of switching state.
	/// </summary>
	public void CallBack_RefreshGetPlayer( bool _isrefesh )
	{
		Network_Web.Net_Data.GetInstance ().m_Send_BattleOtherIndex = -1;
		Network_Web.Net_Data.GetInstance ().m_send_BattleMatchingtype = 0;
		Network_Web.Net_Data.GetInstance ().m_Send_BattleReflash = 0;
		if(_isrefesh)
		{
			Network_Web.Net_Data.GetInstance().m_Send_BattleReflash = 1; 
			Network_Web.Net_Data.GetInstance().m_nBattleMatchingIndex = -1;
		}

		// Challenge and VS modes complete without a server request; only the plain league path
		// sends Web_LeagueMatching.
		if(Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			Network_Web.Net_Recv.GetInstance().m_nOtherPage = 0;
			GetInstance().CompleteNet_VsInfo();
		}
		else if(!Network_Web.Net_Data.GetInstance().m_bBattleVS)
		{
			Network_Web.Net_Data.GetInstance ().m_sendparam [0] = 2.ToString ();
			Network_Web.Net_Mgr.GetInstance().Web_LeagueMatching();
		}
		else
		{
			GetInstance().CompleteNet_VsInfo();
		}
	}

	/// <summary>
	/// Fixes the match setup at 9 innings, card battle mode and result mode 3, with the user's team
	/// index as the player's team, then loads the card battle scene.
	/// </summary>
	public void CompleteNet_GAME_BATTLE_START()
	{
		Director.MenuDirector.GetInstance().m_Inning                = 9;
		Director.MenuDirector.GetInstance().m_bFullCount            = false;
		Director.MenuDirector.GetInstance().m_bLeague               = false;	
		Director.MenuDirector.GetInstance().m_nGameMode             = EnumList.GAMEMODE.CARDBATTLE;
		Director.MenuDirector.GetInstance().m_nResultMode           = 3;
		
		Director.MenuDirector.GetInstance().m_myTeam                = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		Director.MenuDirector.GetInstance().m_cpuTeam               = 0;
		
		Util.Utility.GetInstance().Next_Scenes("Game_CardBattle");
	}
	
	/// <summary>
	/// Writes the same fields with the same values as CompleteNet_GAME_BATTLE_START, so both paths
	/// start an identical card battle.
	/// </summary>
	public void BatConsumeFinished()
	{
		Director.MenuDirector.GetInstance().m_Inning                = 9;
		Director.MenuDirector.GetInstance().m_bFullCount            = false;
		Director.MenuDirector.GetInstance().m_bLeague               = false;	
		Director.MenuDirector.GetInstance().m_nGameMode             = EnumList.GAMEMODE.CARDBATTLE;
		Director.MenuDirector.GetInstance().m_nResultMode           = 3;
		
		Director.MenuDirector.GetInstance().m_myTeam                = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		Director.MenuDirector.GetInstance().m_cpuTeam               = 0;
		
		Util.Utility.GetInstance().Next_Scenes("Game_CardBattle");
	}

	public void CompleteNet_VsInfo()
	{
		// A refresh flag of 0 shows the VS panel through VSINFO; any other value only reloads the
		// panel's data. The top frame is refreshed either way.
		if(Network_Web.Net_Data.GetInstance().m_Send_BattleReflash == 0)
			Change_State(MENUBATTLE_STATE.VSINFO);
		else
			m_vs_panel.Init_BaseData();

		Frame_Top.GetInstance().CallBackAllReflash(true);
	}
}
