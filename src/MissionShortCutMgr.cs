/*
 * Turns a one-byte shortcut code into a chain of UI navigation steps. CallShortCut stores the code
 * in m_eType, closes open popups through Frame_Top, and schedules InvokeShortCut with Unity's
 * Invoke after DELAY_TIME. InvokeShortCut opens the main page for the code's group (play modes,
 * versus, challenge, shop, team, friends, a quick-menu page or mail). If the code names a
 * sub-page, it also schedules one Invoke_ method for a further DELAY_TIME, and that method picks
 * the tab or stage on the page just opened. Invoke passes no arguments, so m_eType is the only
 * state carried between the steps.
 */
using UnityEngine;

public sealed class MissionShortCutMgr : MonoBehaviour
{
	// single ton
	private static MissionShortCutMgr m_Instance = null;
	/// <summary>
	/// Returns the cached component, else the first one found in the scene, else a fresh component
	/// on a new GameObject named MissionShortCutMgr, so callers get an instance even when none was
	/// placed in the scene.
	/// </summary>
	public static MissionShortCutMgr instance{
		get{
			if( null == m_Instance ){
				m_Instance = (MissionShortCutMgr)FindObjectOfType(typeof(MissionShortCutMgr));
			}

			if(null == m_Instance)
			{
				GameObject container = new GameObject("MissionShortCutMgr");
				m_Instance = (MissionShortCutMgr)container.AddComponent(typeof(MissionShortCutMgr));
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Holds the code between CallShortCut and the delayed InvokeShortCut, because Invoke cannot
	/// pass arguments. A second CallShortCut before the first fires overwrites it, so both pending
	/// InvokeShortCut calls then act on the newer code.
	/// </summary>
	private eShortCut m_eType;
	/// <summary>
	/// Used for both delays, first from closing popups to opening a page and then from opening the
	/// page to choosing its tab, so a sub-page shortcut such as eShopGold finishes 0.6 s after
	/// CallShortCut.
	/// </summary>
	private readonly float DELAY_TIME = 0.3f;	// 왜 딜레이를 주냐고 묻지 마. 딜레이는 눈물이야

	public void CallShortCut( byte type )
	{
		// Any byte is accepted; a value with no matching case only closes popups, because the
		// switch in InvokeShortCut then does nothing.
		m_eType = (eShortCut)type;

		// 다른 팝업은 모두 닫자
		Frame_Top.GetInstance().returnButton();
		// Invoke looks the method up by its name string, so renaming InvokeShortCut or any Invoke_
		// target without updating its string stops that step from running.
		Invoke("InvokeShortCut", DELAY_TIME );
	}

	void InvokeShortCut()
	{
		// eMainLobby needs no step because CallShortCut has already closed the popups. In each
		// group, the first label (eSingle, eBattle, eChallenge, eShop, eTeam, eFriend) only opens
		// the page; the other labels open the same page and then choose their tab or stage after
		// the second delay.
		switch( m_eType )
		{
		//#region 메인 이동
		case eShortCut.eMainLobby:
			// 딱히 해줄께 없다.
			break;
		//#endregion
		//#region 경기 준비
		case eShortCut.eSingle:
		case eShortCut.eSingleHomerun:
		case eShortCut.eSingleSingle:
		case eShortCut.eSingleBattle:
		case eShortCut.eSingleChallenge:
			// Runs at once so that the page exists before the sub-page step below fires. Example:
			// eSingleBattle opens this page at 0.3 s and calls callbackInnerBattleSingle at 0.6 s.
			MainLobbyPage.GetInstance().CallBackPlayGameMode();

			switch( m_eType )
			{
			case eShortCut.eSingleHomerun:
				Invoke( "Invoke_callbackInnerHomeunSingle", DELAY_TIME );
				break;
			case eShortCut.eSingleSingle:
				Invoke( "Invoke_callbackInnerNormalSingle", DELAY_TIME );
				break;
			case eShortCut.eSingleBattle:
				Invoke( "Invoke_callbackInnerBattleSingle", DELAY_TIME );
				break;
			case eShortCut.eSingleChallenge:
				Invoke( "Invoke_callbackInnerChallengeSingle", DELAY_TIME );
				break;
			}
			break;
		//#endregion
		//#region 대결
		case eShortCut.eBattle:
		case eShortCut.eBattleSingle:
		case eShortCut.eBattleHomerun:
			MainLobbyPage.GetInstance().CallBackVSMode();

			switch( m_eType )
			{
			case eShortCut.eBattleSingle:
				Invoke( "Invoke_CallbackInnerNormalVS", DELAY_TIME );
				break;
			case eShortCut.eBattleHomerun:
				Invoke( "Invoke_callbackInnerHomerunVS", DELAY_TIME );
				break;
			
			}
			break;
		//#endregion
		//#region 도전 모드
		case eShortCut.eChallenge:
		case eShortCut.eChallengeHomerun:
		case eShortCut.eChallengeSingle:
		case eShortCut.eChallengeBattle:
		case eShortCut.eChallengeOneday:

			// The challenge group enters through the same lobby method that
			// Invoke_callbackInnerChallengeSingle uses for eSingleChallenge. The specific world is
			// then chosen through Challenge_Mode.
			MainLobbyPage.GetInstance().callbackInnerChallangeSingle();
			switch( m_eType )
			{
			case eShortCut.eChallengeHomerun:
				Invoke("Invoke_Challenge_PlayHomerun", DELAY_TIME );
				break;
			case eShortCut.eChallengeSingle:
				Invoke("Invoke_Challenge_PlaySingle", DELAY_TIME );
				break;
			case eShortCut.eChallengeBattle:
				Invoke("Invoke_Challenge_PlayBattle", DELAY_TIME );
				break;
			case eShortCut.eChallengeOneday:
				Invoke("Invoke_Challenge_PlayOneday", DELAY_TIME );
				break;
			}
			break;
		//#endregion
		//#region 상점
		case eShortCut.eShop:
		case eShortCut.eShopCard:
		case eShortCut.eShopItem:
		case eShortCut.eShopEquipment:
		case eShortCut.eShopBat:
		case eShortCut.eShopGold:
		case eShortCut.eShopMaguBall:

			MainLobbyPage.GetInstance().CallBackShopBtn();

			switch( m_eType )
			{
			case eShortCut.eShopCard:
				Invoke("Invoke_MiddlePanel_Scount",DELAY_TIME);
				break;
			case eShortCut.eShopItem:
				Invoke("Invoke_MiddlePanel_ITEM",DELAY_TIME);
				break;
			case eShortCut.eShopEquipment:
				Invoke("Invoke_MiddlePanel_Equip",DELAY_TIME);
				break;
			case eShortCut.eShopBat:
				Invoke("Invoke_MiddlePanel_Bat",DELAY_TIME);
				break;
			case eShortCut.eShopGold:
				Invoke("Invoke_MiddlePanel_Gold",DELAY_TIME);
				break;
			case eShortCut.eShopMaguBall:
				Invoke("Invoke_MiddlePanel_MaguBall",DELAY_TIME);
				break;
			}
			break;
		//#endregion
		//#region 팀관리
		case eShortCut.eTeam:
		case eShortCut.eTeamChange:
		case eShortCut.eTeamLevelup:
		case eShortCut.eTeamGradeup:
		case eShortCut.eTeamEvolution:
		case eShortCut.eTeamEquipment:
		case eShortCut.eTeamCompose:
			MainLobbyPage.GetInstance().CallBackTeamManagementBtn();
		
			switch( m_eType )
			{
			case eShortCut.eTeamChange:
				Invoke("Invoke_cbInnerChangePlayer",DELAY_TIME);
				break;
			case eShortCut.eTeamLevelup:
				Invoke("Invoke_cbInnerPlayerLevelUp",DELAY_TIME);
				break;
			case eShortCut.eTeamGradeup:
				Invoke("Invoke_cbInnerPlayerGradeUp",DELAY_TIME);
				break;
			case eShortCut.eTeamEvolution:
				Invoke("Invoke_cbInnerPlayerEvolutionPlayer",DELAY_TIME);
				break;
			case eShortCut.eTeamEquipment:
				Invoke("Invoke_cbInnerManagePlayerEquipment",DELAY_TIME);
				break;
			case eShortCut.eTeamCompose:
				Invoke("Invoke_cbInnerComposePlayer",DELAY_TIME);
				break;
			}
			break;
		//#endregion
		//#region 집사부담임
		case eShortCut.eFriend:
		case eShortCut.eFriendInvite:
		case eShortCut.eFriendStadium:
		case eShortCut.eFriendGameFriend:
		case eShortCut.eFriendKakao:
		case eShortCut.eFriendMakeFriend:

			// If the lobby page or its quick-menu object is missing, nothing opens and no tab is
			// scheduled. The tab step is still scheduled when the object has no QuickMenuPopup
			// component; in that case the FriendManagementDriven check decides the outcome.
			if( null != MainLobbyPage.GetInstance() && null != MainLobbyPage.GetInstance().m_QuickMenuPopup )
			{
				QuickMenuPopup tQuickMenu = MainLobbyPage.GetInstance().m_QuickMenuPopup.GetComponent<QuickMenuPopup>();
			
				if( null != tQuickMenu )
				{
					tQuickMenu.cbFriendManagement();
				}
			
				switch( m_eType )
				{
				case eShortCut.eFriendInvite:
					Invoke("Invoke_FriendManagementDrivenInvitationTabBtn",DELAY_TIME);
					break;
				case eShortCut.eFriendStadium:
					Invoke("Invoke_FriendManagementDrivenStadiumTabBtn",DELAY_TIME);
					break;
				case eShortCut.eFriendGameFriend:
					Invoke("Invoke_FriendManagementDrivenGameFriendTabBtn",DELAY_TIME);
					break;
				case eShortCut.eFriendKakao:
					Invoke("Invoke_FriendManagementDrivenSocialFriendTabBtn",DELAY_TIME);
					break;
				case eShortCut.eFriendMakeFriend:
					Invoke("Invoke_FriendManagementDrivenFriendReqTabBtn",DELAY_TIME);
					break;
				} // end of switch
			}
			break;
		//#endregion
		//#region 미션
		case eShortCut.eMission:
			// Mission, compose, inventory and collection each open a single quick-menu page, with
			// no second delay, behind the same null checks.
			if( null != MainLobbyPage.GetInstance() && null != MainLobbyPage.GetInstance().m_QuickMenuPopup )
			{
				QuickMenuPopup tQuickMenu = MainLobbyPage.GetInstance().m_QuickMenuPopup.GetComponent<QuickMenuPopup>();
				
				if( null != tQuickMenu )
				{
					tQuickMenu.cbMission();
				}
			}
			break;
		//#endregion
		//#region 조합
		case eShortCut.eCompose:
			if( null != MainLobbyPage.GetInstance() && null != MainLobbyPage.GetInstance().m_QuickMenuPopup )
			{
				QuickMenuPopup tQuickMenu = MainLobbyPage.GetInstance().m_QuickMenuPopup.GetComponent<QuickMenuPopup>();
				
				if( null != tQuickMenu )
				{
					tQuickMenu.cbMixFormula();
				}
			}
			break;
		//#endregion
		//#region 인벤토리
		case eShortCut.eInventory:
			if( null != MainLobbyPage.GetInstance() && null != MainLobbyPage.GetInstance().m_QuickMenuPopup )
			{
				QuickMenuPopup tQuickMenu = MainLobbyPage.GetInstance().m_QuickMenuPopup.GetComponent<QuickMenuPopup>();
				
				if( null != tQuickMenu )
				{
					tQuickMenu.cbItemManagement();
				}
			}
			break;
		//#endregion
		//#region 도감
		case eShortCut.eCollection:
			if( null != MainLobbyPage.GetInstance() && null != MainLobbyPage.GetInstance().m_QuickMenuPopup )
			{
				QuickMenuPopup tQuickMenu = MainLobbyPage.GetInstance().m_QuickMenuPopup.GetComponent<QuickMenuPopup>();
				
				if( null != tQuickMenu )
				{
					tQuickMenu.cbBookPage();
				}
			}
			break;
		//#endregion
		//#region 우편
		case eShortCut.ePost:
			// Mail opens through Frame_Top, not through the lobby's quick menu, so this case does
			// not depend on MainLobbyPage.
			Frame_Top.GetInstance().CallBackMail();
			break;
		//#endregion
		} // end of switch
	}

	//#region 단일경기
	void Invoke_callbackInnerHomeunSingle()
	{
		// Each Invoke_ method is a no-argument Invoke target that forwards to one page method,
		// DELAY_TIME after InvokeShortCut opened that page.
		MainLobbyPage.GetInstance().callbackInnerHomerunSingle();
	}

	void Invoke_callbackInnerNormalSingle()
	{
		MainLobbyPage.GetInstance().callbackInnerNormalSingle();
	}
	
	void Invoke_callbackInnerBattleSingle()
	{
		MainLobbyPage.GetInstance().callbackInnerBattleSingle();
	}
	void Invoke_callbackInnerChallengeSingle()
	{
		MainLobbyPage.GetInstance().callbackInnerChallangeSingle();
	}
	//#endregion
	//#region 대결
	void Invoke_CallbackInnerNormalVS()
	{
		MainLobbyPage.GetInstance().callbackInnerNormalVS();
	}
	void Invoke_callbackInnerHomerunVS()
	{
		MainLobbyPage.GetInstance().callbackInnerHomerunVS();
	}
	//#endregion
	//#region 도전모드	
	void Invoke_Challenge_PlayHomerun()
	{
		// Sets the active world and then shows its stages, passing the same value to both calls.
		// The four challenge handlers differ only in that value, 2 to 5.
		Challenge_Mode.GetInstance().m_challengeworld.Set_ActiveWorld( 2 );
		Challenge_Mode.GetInstance().m_challengeworld.View_ChallengeStage( 2 );
	}
	void Invoke_Challenge_PlaySingle()
	{
		Challenge_Mode.GetInstance().m_challengeworld.Set_ActiveWorld( 3 );
		Challenge_Mode.GetInstance().m_challengeworld.View_ChallengeStage( 3 );
	}
	void Invoke_Challenge_PlayBattle()
	{
		Challenge_Mode.GetInstance().m_challengeworld.Set_ActiveWorld( 4 );
		Challenge_Mode.GetInstance().m_challengeworld.View_ChallengeStage( 4 );
	}
	void Invoke_Challenge_PlayOneday()
	{
		Challenge_Mode.GetInstance().m_challengeworld.Set_ActiveWorld( 5 );
		Challenge_Mode.GetInstance().m_challengeworld.View_ChallengeStage( 5 );
	}
	//#endregion
	//#region 상점
	void Invoke_MiddlePanel_Scount()
	{
		// Runs after CallBackShopBtn and calls NewShopPage.GetInstance() directly, so it depends
		// on that page being reachable by then. eShopCard reaches this handler, which calls
		// MiddlePanel_Scout.
		NewShopPage.GetInstance().MiddlePanel_Scout();
	}
	void Invoke_MiddlePanel_Equip()
	{
		NewShopPage.GetInstance().MiddlePanel_Equip();
	}
	void Invoke_MiddlePanel_ITEM()
	{
		NewShopPage.GetInstance().MiddlePanel_ITEM();
	}
	void Invoke_MiddlePanel_MaguBall()
	{
		NewShopPage.GetInstance().MiddlePanel_MaguBall();
	}
	void Invoke_MiddlePanel_Gold()
	{
		NewShopPage.GetInstance().MiddlePanel_Gold();
	}
	void Invoke_MiddlePanel_Bat()
	{
		NewShopPage.GetInstance().MiddlePanel_Bat();
	}
	//#endregion
	//#region 팀관리
	void Invoke_cbInnerChangePlayer()
	{
		MainLobbyPage.GetInstance().cbInnerChangePlayer();
	}
	void Invoke_cbInnerPlayerLevelUp()
	{
		MainLobbyPage.GetInstance().cbInnerPlayerLevelUp();
	}
	void Invoke_cbInnerPlayerGradeUp()
	{
		MainLobbyPage.GetInstance().cbInnerPlayerGradeUp();
	}
	void Invoke_cbInnerPlayerEvolutionPlayer()
	{
		MainLobbyPage.GetInstance().cbInnerEvolutionPlayer();
	}
	void Invoke_cbInnerManagePlayerEquipment()
	{
		MainLobbyPage.GetInstance().cbInnerManagePlayerEquipment();
	}
	void Invoke_cbInnerComposePlayer()
	{
		MainLobbyPage.GetInstance().cbInnerComposePlayer();
	}
	//#endregion
	//#region 집사
	void Invoke_FriendManagementDrivenInvitationTabBtn()
	{
		// Checked when the call fires; if no friend page instance exists, the tab click is
		// skipped.
		if( null != FriendManagementDriven.GetInstance() )
		{
			FriendManagementDriven.GetInstance().InvitationTabBtn();
		}
	}
	void Invoke_FriendManagementDrivenStadiumTabBtn()
	{
		if( null != FriendManagementDriven.GetInstance() )
		{
			FriendManagementDriven.GetInstance().StadiumTabBtn();
		}
	}

	void Invoke_FriendManagementDrivenGameFriendTabBtn()
	{
		if( null != FriendManagementDriven.GetInstance() )
		{
			FriendManagementDriven.GetInstance().GameFriendTabBtn();
		}
	}

	void Invoke_FriendManagementDrivenSocialFriendTabBtn()
	{
		if( null != FriendManagementDriven.GetInstance() )
		{
			FriendManagementDriven.GetInstance().SocialFriendTabBtn();
		}
	}

	void Invoke_FriendManagementDrivenFriendReqTabBtn()
	{
		if( null != FriendManagementDriven.GetInstance() )
		{
			FriendManagementDriven.GetInstance().FriendReqTabBtn();
		}
	}
	//#endregion
}
