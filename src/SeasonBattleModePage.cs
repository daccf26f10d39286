/*
 * Runs the season (league) battle lobby page. It pairs the local player with a random or invited
 * opponent over the GAME socket. If no match comes within about ten seconds, it falls back to a
 * dummy opponent. It then counts down both ready steps and hands the match settings to
 * MenuDirector. Two states work together: m_eMatchState drives the panels through
 * ChangeMatch_StateSetting, and m_SeasonMode_state drives the network steps through
 * Change_SeasonMode_State, which Update polls each frame for its timers. Button callbacks and
 * relay callbacks only move these two states, and slot 0 of m_Player is the local player's panel
 * while slot 1 is the opponent's.
 */
using System;
using UnityEngine;
using Util;
using Data_Base;
using EnumList;
using Director;
using Network;
using Network_Web;
using UIManager;

/// <summary>
/// Expects a sibling SBMode_StateView component and a parent object that holds the named labels
/// filled in Initialize.
/// </summary>
public class SeasonBattleModePage : MonoBehaviour
{
	[SerializeField] public SeasonModeShop m_ModeShop;
	[SerializeField] public Mode_InvitePopup m_FriendInvitePop;
	[SerializeField] public VS_ModeControll m_VSControll;
	[SerializeField] public SeasonInningCountSet m_InningCount;
	/// <summary>
	/// Two panels, each carrying a SeasonModePlayer component. The per-player setters below index
	/// this array by the player enum cast to int, the same way m_bReady is indexed.
	/// </summary>
	[SerializeField] public GameObject[] m_Player = new GameObject[ 2 ];
	[SerializeField] public PitcherChange m_PitcherChange;
	[SerializeField] public Menu_BattleVsCompare m_VSCompare;

	private static SeasonBattleModePage m_pInstance = null;
	/// <summary>
	/// Finds the page in the scene on first use and caches it until OnDestroy clears the cache.
	/// Returns null while no such component exists.
	/// </summary>
	public static SeasonBattleModePage GetInstance() 
	{
		if( m_pInstance == null )
			m_pInstance = FindObjectOfType( typeof(SeasonBattleModePage) ) as SeasonBattleModePage;
		return m_pInstance;
	}

	/// <summary>
	/// Holds the countdown shared by the game-start wait, which starts at 3, and the opponent-ready
	/// wait, which starts at 5.
	/// </summary>
	private int m_nReady_Count;
	/// <summary>
	/// Set from outside through SetOtherStartPitcher and copied onto the rival team's starting slot
	/// in GameStart_Setting.
	/// </summary>
	private int m_nOtherStartPitcher;

	/// <summary>
	/// Checked with &gt;= in several places, so those checks depend on the enum order NON,
	/// MATCH_ING, MATCH_SUCCESS, MATCH_READY as progress.
	/// </summary>
	public SB_MATCH_STATE m_eMatchState;
	private SBMode_StateView m_ViewState;
	/// <summary>
	/// Stored before each handler runs; UpdateChangeState reads it every frame to run the timeouts
	/// and countdowns.
	/// </summary>
	private SBATTLENET_MENU_STATE m_SeasonMode_state;
	/// <summary>
	/// Seconds counted in the current timed state; each state that starts a timer resets it to
	/// zero.
	/// </summary>
	private float m_count_delay;
	/// <summary>
	/// Records who left the room (MY or OTHER) so State_MenuBattle knows whether to reset only the
	/// opponent or to leave the match.
	/// </summary>
	private LEAVE_TYPE m_leavetype;

	private bool[] m_bReady = new bool[2];
	private bool m_bHome;

	[SerializeField] public GameObject m_LiveMark = null;
	[SerializeField] public GameObject[] m_LiveWifi = null;
	[SerializeField] public UILabel m_ChangeBtnLabel = null;
	[SerializeField] public UILabel m_MyTeamLabel = null;

	/// <summary>
	/// Gates the return button; it becomes true when an opponent enters or the rank info is
	/// refreshed, and false while the opponent's account info is being fetched.
	/// </summary>
	public bool m_bPageIniti = false;

	void Awake()
	{
		// The first send parameter is filled before the request that reads it; the ranking popup
		// and the dummy matching path set the same value.
		Net_Data.GetInstance().m_sendparam[0] = "6";
		Net_Mgr.GetInstance().Web_Request( eWEBCOMM.RANK_LEAGUEINFO );
	}
	
	void Start()
	{
		// Labels are set before Initialize, and LiveMark_Wifi starts its own five-second repeat
		// after the page is built.
		Indicator.GetInstance().setMainVisible( false );
		
		Sound_Control.GetInstance().Pause_Music_Main();
		Sound_Control.GetInstance().Play_Music( CM_SOUND.BGM_VS, true);
		
		m_ChangeBtnLabel.text	= BpTextResourceManager.GetInstance().GetStringWithKey( "realtime_text55" );
		m_MyTeamLabel.text		= BpTextResourceManager.GetInstance().GetStringWithKey( "realtime_text56" );
		
		Initialize();
		
		LiveMark_Wifi();
	}
	
	void Update() 
	{
		// All timers (login and join timeouts, both ready countdowns, the invite countdown)
		// advance only here.
		UpdateChangeState();
	}
	
	void OnDestroy() 
	{
		// Clears the cached instance so a later GetInstance looks up the next page instead of
		// returning a destroyed one.
		m_pInstance = null;
	}
	
	//////////////////////////////////////////////////////////////////////Initialize
	
	private void Initialize()
	{
		// TeamName & Record Set
		Utility.GetInstance().SetLabel( transform.parent.gameObject, "TextLabel_00",		"pvp_text1" );
		// Each label is found by name under the parent object and filled from a text key; the two
		// team labels share one key, and so do the two ranking labels.
		Utility.GetInstance().SetLabel( transform.parent.gameObject, "TextLabel_01",		"pvp_text1" );
		Utility.GetInstance().SetLabel( transform.parent.gameObject, "RankingLabel_00",		"RankingPage_label1" );
		Utility.GetInstance().SetLabel( transform.parent.gameObject, "RankingLabel_01",		"RankingPage_label1" );
		Utility.GetInstance().SetLabel( transform.parent.gameObject, "MatchLabel_00",		"HB_Mode_text0" );
		Utility.GetInstance().SetLabel( transform.parent.gameObject, "MatchLabel_01",		"HB_Mode_text1" );
		Utility.GetInstance().SetLabel( transform.parent.gameObject, "MatchCancelLabel_00", "pvp_text3" );


		// Guest accounts in the "tw" locale cannot invite friends, so the button is hidden for
		// them.
		if(Game_Setting.Get_Local().Equals("tw") && MenuDirector.GetInstance().m_bGuest)
		{
			FriendButton.SetActive(false);
		}

		Frame_Top.GetInstance().InitFrameTop( ( int )eMODE.LIVE );
		
		// The state view must be initialized here, before ChangeMatch_StateSetting below calls its
		// ChangedStateSetting.
		m_ViewState = GetComponent< SBMode_StateView >();
		m_ViewState.Initialize();
		
		// Routes the shop's item toggles to SetShopItemBoolen, which updates the local player's
		// item icons.
		DelegateSetting();
		
		m_ModeShop.Init_Reflash();
		
		// Runs after the shop's Init_Reflash, since it reads the shop's item list for both the
		// icons and MenuDirector's item value.
		InitializeMyPlayer();
		
		CreateMenuBatterSetting();
		
		// NON resets both ready sprites, hides the opponent's character, clears the dummy flag,
		// hides the live mark and unlocks invites.
		ChangeMatch_StateSetting( SB_MATCH_STATE.NON );
		
		// The game stays offline until ReFlashRankInfo switches it online for mode page 4.
		MenuDirector.GetInstance().m_networkGame = HR_ONLINEGAME.OFFLINE;
		
		//배틀등록
		CNetworkManager.GetInstance().m_netsend.Init_BattleRegister_Season();
		
		// A friend invite that brought the player here on mode page 3 is joined now. The page is
		// then set to 2, so a later INIT, which calls Initialize again, does not join a second
		// time.
		if( MenuDirector.GetInstance().m_nModeSelectPage == 3 &&CPacketProcessFunction.GetInstance().PvPMatchType == E_PVPMATCH_TYPE.PVPMATCH_FRIENDS )
		{
			CPacketProcessFunction.GetInstance().SendSeverConnect_FriendInvite_Join();
			MenuDirector.GetInstance().m_nModeSelectPage = 2;
		}
		// Stops any invite countdown left running from an earlier visit.
		EndInviteCount();
	}
	
	/// <summary>
	/// Fills the local player's panel: nickname, a league score line (1000 when the score is
	/// unknown), profile picture, the starting pitcher of the team at nTeamIdx, the team power
	/// line, the shop items, honor level and set deck. The uniform index is reset to 0 first.
	/// </summary>
	private void InitializeMyPlayer()
	{
		// 유니폼 초기화
		MenuDirector.GetInstance().m_nHomerunUniform = 0;
		
		// 이름 Set
		string strName			= CNetworkManager.GetInstance().Get_nickname();
		
		// 커멘츠 Set
		string strTeam			= BpTextResourceManager.GetInstance().GetStringWithKey( "HRBattleOnline_Menu_text6", new object[]{ GetLeagueScore( UserInfo.GetInstance().m_stUserInfo.nUserSeq ) } );
		
		// 프로필사진 Set
		string strURL    		= Net_Data.GetInstance().m_nLoginData.profile_url;
		
		// 마운드 카드 Set
		Data_Base.TeamInfo myTeam	= PlayerData.GetInstance().m_LeagueTeam[ UserInfo.GetInstance().m_stUserInfo.nTeamIdx ];
		// The mound card is whichever pitcher sits in the team's PitcherStartingSlot.
		PitcherInfo stPitcher		= myTeam.m_tblPI[ myTeam.PitcherStartingSlot ];
		setDeckInfo[] myTeamSetDeck = PlayerData.GetInstance().m_LeagueTeam[ UserInfo.GetInstance().m_stUserInfo.nTeamIdx ].Get_SetDeck();

		// Player Power Set
		string strPower			= string.Format( "{0}", BpTextResourceManager.GetInstance().GetStringWithKey( "Popup_TeamInfo_label3" ) );
		// The power number is rated from GetMyLeagueTeam(), while the pitcher and set deck come
		// from m_LeagueTeam[nTeamIdx].
		string strPowerNum		= string.Format( "{0}", Database.GetInstance().DB_Update_LineUp_TotalRating( PlayerData.GetInstance().GetMyLeagueTeam() ) );
		// For a label "Power" and a rating of 1234, the line reads "Power : 1234".
		string strTeamPowerNum	= string.Format( "{0} : {1}", strPower, strPowerNum );

		// 아이템
		MenuDirector.GetInstance().m_nSingleItem = m_ModeShop.GetIsItemListInt();
		
		// Player 정보 Set
		SetAllInfo( SB_MODE_PLAYER_.ME, stPitcher, strName, strTeamPowerNum, strTeam, strURL, m_ModeShop.GetIsItemList() );
		// Honor and set deck are set after SetAllInfo, on the same panel.
		SetPlayerHonorInfo( SB_MODE_PLAYER_.ME, UserInfo.GetInstance().m_stUserInfo.nHonorLevel );
		SetPlayerSetdeck( SB_MODE_PLAYER_.ME, myTeamSetDeck );
	}
	
	private void CreateMenuBatterSetting()
	{
		// Both characters are placed at the origin of their own panel.
		Vector3 vPos = new Vector3( 0, 0, 0 );
		SetMenuCharacter( SB_MODE_PLAYER_.ME, vPos );
		ReflashCharacter_SeasonOnItem( SB_MODE_PLAYER_.ME );
		// With bBatter false and bActive false, SetMenuCharacterActive shows the batter and hides
		// the pitcher.
		SetMenuCharacterActive( SB_MODE_PLAYER_.ME, false, false );
		
		vPos = new Vector3( 0, 0, 0 );
		SetMenuCharacter( SB_MODE_PLAYER_.ENUMY1, vPos );
		// The opponent's characters stay hidden until a match succeeds.
		SetMenuCharacterActiveAll( SB_MODE_PLAYER_.ENUMY1, false );
		
		// Each panel is told which side it represents, slot 0 the local player and slot 1 the
		// opponent.
		m_Player[ 0 ].GetComponent< SeasonModePlayer >().Set_CharacterHomeAway( SB_MODE_PLAYER_.ME );
		m_Player[ 1 ].GetComponent< SeasonModePlayer >().Set_CharacterHomeAway( SB_MODE_PLAYER_.ENUMY1 );
	}

	public void ReflashCharacter_SeasonOnItem( SB_MODE_PLAYER_ eIndex )
	{
		// The flag is true only for the opponent, so the local panel is refreshed with false.
		bool bBatter = ( eIndex == SB_MODE_PLAYER_.ENUMY1 ? true : false );
		m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >().ReflashCharacter_SeasonOnItem( bBatter );
	}
	
	public void DelegateSetting()
	{
		// Registers the callback the shop calls when an item is toggled.
		m_ModeShop.SetItemBoolen_Delegate( SetShopItemBoolen );
	}
	
	//////////////////////////////////////////////////////////////////////Call_Back
	
	public void CallBackReturnBtn()
	{
		// Ignored until m_bPageIniti is set, so the player cannot leave while the opponent's data
		// is still loading.
		if( m_bPageIniti == true )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );
			
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.JOINGAME_LEAVE );
		}
	}

	public void CallBackRandMatchBtn()
	{
		// A ball count of zero or below blocks matching and opens the buy popup instead. The
		// friend and ready buttons repeat the same check.
		if(Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			
			// Set before the popup, whose confirm callback is PriceBuyEvent.
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
			
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
			                                              BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5"),
			                                              "common2_icon_nono", string.Empty, 
			                                              PopupCtrl.GetInstance().PriceBuyEvent);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );

			// Starts random matching; State_LoginSend opens the socket and Update starts a
			// ten-second timeout.
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.LOGIN_SEND );
		}
	}

	public void CallBackFriendMatchBtn()
	{
		// Guests are stopped with a notice before the ball count is checked.
		if(Director.MenuDirector.GetInstance().m_bGuest)
		{
			string title = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
			string desc = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text48");

			PopupBox.GetInstance().SetPopupBox_TextUp(Util.ePopup_TextUp._Ok, title, desc);
			return;
		}

		if(Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
			
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
			                                              BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5"),
			                                              "common2_icon_nono", string.Empty, 
			                                              PopupCtrl.GetInstance().PriceBuyEvent);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );
			
			// Fetches the friend list for the invite popup; no match state changes here.
			Net_Mgr.GetInstance().Web_Request( eWEBCOMM.FRIEND_MAGUUSERLIST );
		}
	}
	
	// API Call_Back
	
	public void CallBackMatchingCancel()
	{
		// While an accepted invite holds the lock, cancelling is refused. The lock clears on the
		// NON state or when the invite countdown runs out.
		if( m_bInviteLock == false )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21 );
			
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.JOINGAME_LEAVE );
		}
	}
	
	public void CallBackReadyBtn()
	{
		// Same ball check as the match buttons; readying also costs a ball.
		if(Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
			
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
			                                              BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5"),
			                                              "common2_icon_nono", string.Empty, 
			                                              PopupCtrl.GetInstance().PriceBuyEvent);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

			// SEND_READY sends the ready packet and moves this side to JOINGAME_READY.
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.SEND_READY );
		}
	}
	
	public void CallBackLeagueRankBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		
		// Clears the new-badge flag and sets the send parameter before opening the ranking popup.
		Net_Data.GetInstance().m_bSeason_leagueNewIcon = false;
		
		Net_Data.GetInstance().m_sendparam[ 0 ] = "6";
		
		PopupBox.GetInstance().SetRankingPopup();		
	}
	
	public void CallBackLoadPitcherCangePopup()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );

		// The popup is activated before SetPlayerInfo fills it with the current league team.
		m_PitcherChange.gameObject.SetActive( true );
		
		Data_Base.TeamInfo TempTeamInfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[ Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx ];
		
		m_PitcherChange.SetPlayerInfo( TempTeamInfo, 1 );
	}
	
	public void CallBackPitcherChange()
	{
		Data_Base.TeamInfo TempTeamInfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[ Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx ];
		
		PitcherInfo Pitcher = TempTeamInfo.m_tblPI[ TempTeamInfo.PitcherStartingSlot ];

		// Same test as IsMatchingLivePlayer. In a live match the change is only relayed to the
		// opponent and the local card is not redrawn here; otherwise the card is redrawn at once.
		if( CNetworkManager.GetInstance().IsConnect( E_SOCKETTYPE.GAME ) == true && m_eMatchState >= SB_MATCH_STATE.MATCH_SUCCESS && CPacketProcessFunction.GetInstance().m_bDemyData == false )
		{
			SendRelayData_ChangePitcher( Pitcher.Index, Utility.G_GetInt( Pitcher.g_level ), TempTeamInfo.PitcherStartingSlot );
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );

			SetShowPitcherCard( SB_MODE_PLAYER_.ME, Pitcher );
		}
	}
	
	/// <summary>
	/// nCardIndex is not used; the card shown is whatever sits in the team's current starting slot.
	/// </summary>
	public void Network_MyChangePitcher( int nCardIndex )
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );
		
		Data_Base.TeamInfo TempTeamInfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[ Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx ];
		
		PitcherInfo Pitcher = TempTeamInfo.m_tblPI[ TempTeamInfo.PitcherStartingSlot ];

		SetShowPitcherCard( SB_MODE_PLAYER_.ME, Pitcher );
	}
	
	public void CallBackVSCompare()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		
		m_VSCompare.Show_BattleVsCompare();
	}
	
	//////////////////////////////////////////////////////////////////////Player_Setting
	
	public void SetAllInfo( SB_MODE_PLAYER_ eIndex, PitcherInfo Pitcher, string strNickname, string TeamPow, string strScore, string strURL, bool[] bItems = null )
	{
		// Every per-player setter below fetches the panel's SeasonModePlayer and forwards the
		// call. Items are applied only when bItems is non-null; the opponent's panel is filled
		// with null here.
		SeasonModePlayer SeasonplayerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		SeasonplayerState.SetShowPitcherCard( Pitcher, eIndex );
		SeasonplayerState.SetPlayerInfo( strNickname, TeamPow, strScore );
		SeasonplayerState.SetPlayerPicture( strURL );
		if( bItems != null ) SeasonplayerState.SetItemInfo( bItems, eIndex );
	}
	
	public void SetShowPitcherCard( SB_MODE_PLAYER_ eIndex, PitcherInfo Pitcher )
	{
		SeasonModePlayer SeasonplayerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		SeasonplayerState.SetShowPitcherCard( Pitcher, eIndex );
	}
	
	public void SetPlayerInfo( SB_MODE_PLAYER_ eIndex, string strNickname, string TeamPow, string strScore )
	{
		SeasonModePlayer SeasonplayerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		SeasonplayerState.SetPlayerInfo( strNickname, TeamPow, strScore );
	}
	
	public void SetPlayerHonorInfo( SB_MODE_PLAYER_ eIndex, int nLevel )
	{
		SeasonModePlayer SeasonplayerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();		
		SeasonplayerState.SetPlayerHonorInfo( nLevel );
	}
	
	public void SetPlayerScore( SB_MODE_PLAYER_ eIndex, string strScore )
	{
		SeasonModePlayer Seasonplayer = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		Seasonplayer.SetPlayerRankScore( strScore );
	}
	
	public void SetPlayerPicture( SB_MODE_PLAYER_ eIndex, string strURL )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		
		playerState.SetPlayerPicture( strURL );
	}
	
	public void SetPlayerReadyState( SB_MODE_PLAYER_ eIndex, SeasonModePlayer.MODE_READYSTATE eState )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		playerState.SetSpriteReadyState( eState );
	}
	
	public void SetPlayerWinInfo( SB_MODE_PLAYER_ eIndex, int nWinCount )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		playerState.Set_CwinPoint( nWinCount );
	}
	
	public void SetItemInfo( SB_MODE_PLAYER_ eIndex, bool[] bItems )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		playerState.SetItemInfo( bItems, eIndex );
	}
	
	public void SetPlayerSetdeck( SB_MODE_PLAYER_ eIndex, setDeckInfo[] DataList )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		playerState.Set_SetdeckData( DataList );
	}
	
	public void SetMenuCharacter( SB_MODE_PLAYER_ eIndex, Vector3 vPos )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		playerState.SetMiddleBatterCharacter( eIndex, vPos );
		playerState.SetMiddlePitcherCharacter( eIndex, vPos );
	}
	
	public void SetMenuCharacterActiveAll( SB_MODE_PLAYER_ eIndex, bool bActive )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		playerState.SetMenuCharacterActiveAll( bActive );
	}
	
	/// <summary>
	/// The batter and the pitcher always get opposite states. For example bBatter true with bActive
	/// true shows the batter and hides the pitcher; bBatter false with bActive true shows the
	/// pitcher and hides the batter.
	/// </summary>
	public void SetMenuCharacterActive( SB_MODE_PLAYER_ eIndex, bool bBatter, bool bActive )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		
		if( bBatter == true ) 
		{
			playerState.SetMenuBatterActive( bActive );
			playerState.SetMenuPitcherActive( !bActive );
		}
		else
		{
			playerState.SetMenuBatterActive( !bActive );
			playerState.SetMenuPitcherActive( bActive );
		}
	}
	
	public void SetMenuCharacterAnimation( SB_MODE_PLAYER_ eIndex, string strAni )
	{
		SeasonModePlayer playerState = m_Player[ ( int )eIndex ].GetComponent< SeasonModePlayer >();
		playerState.SetMenuCharacterAnimation( strAni );
	}
	
	//////////////////////////////////////////////////////////////////////ETC
	
	private void SetShopItemBoolen( int nIndex, bool bBool, SB_MODE_PLAYER_ ePlayer )
	{
		// Shop toggles always go to slot 0's panel, with ePlayer passed through.
		m_Player[ 0 ].GetComponent< SeasonModePlayer >().SetItemInfoPiece(nIndex, bBool, ePlayer );
	}

	public void Network_ItemSetting(bool[] bItems)
	{		
		// Item flags received from the network are shown on the shop's sprites.
		m_ModeShop.SetShopItemSpite(bItems);
	}
	
	/// <summary>
	/// Home puts the local player on the mound and the opponent at bat. With bHome true, ME gets
	/// bBatter false and shows its pitcher, while ENUMY1 gets bBatter true and shows its batter.
	/// Leaving calls this with false to go back to away.
	/// </summary>
	public void SetHomeSetting( bool bHome )
	{
		m_bHome = bHome;
		SetMenuCharacterActive( SB_MODE_PLAYER_.ME, !m_bHome, true );
		SetMenuCharacterActive( SB_MODE_PLAYER_.ENUMY1, m_bHome, true );
		
		m_Player[ 0 ].GetComponent< SeasonModePlayer >().Set_HomeAway( bHome );
		m_Player[ 1 ].GetComponent< SeasonModePlayer >().Set_HomeAway( !bHome );
	}
	
	private int GetLeagueScore( int nSeq )
	{
		// 1000 is returned when the league info is missing, its list is missing, or no entry has
		// nIndex equal to nSeq. The first matching entry wins.
		int nScore = 1000;
		
		if( Net_Data.GetInstance().m_stLeagueInfo == null ) {}
		else if( Net_Data.GetInstance().m_stLeagueInfo.stLeagueList == null ) {}
		else
		{
			for( int i = 0; i < Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count; i++ )
			{
				if( Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[ i ].nIndex == nSeq )
				{
					nScore = Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[ i ].nScore;
					break;
				}
			}
		}
		
		return nScore;
	}
	
	public int GetMyLeagueScore()
	{
		return GetLeagueScore( UserInfo.GetInstance().m_stUserInfo.nUserSeq );
	}
	
	public int GetMyLeagueGrade()
	{
		// Grade 0 stands in when no league info has arrived yet.
		if( Net_Data.GetInstance().m_stLeagueInfo != null ) return Net_Data.GetInstance().m_stLeagueInfo.nGrade;
		return 0;
	}
	
	//////////////////////////////////////////////////////////////////////CNetworkManager 
	
	public void ChangeMatch_StateSetting( SB_MATCH_STATE eState )
	{
		// The state is stored before the panels change, so the >= checks elsewhere see the new
		// value.
		m_eMatchState = eState;
		
		switch( eState )
		{
		case SB_MATCH_STATE.NON:
			
			SetPlayerReadyState( SB_MODE_PLAYER_.ME,		SeasonModePlayer.MODE_READYSTATE.STANDBY );
			SetPlayerReadyState( SB_MODE_PLAYER_.ENUMY1,	SeasonModePlayer.MODE_READYSTATE.STANDBY );
			SetMenuCharacterActive( SB_MODE_PLAYER_.ME,		true, true );
			SetMenuCharacterActiveAll( SB_MODE_PLAYER_.ENUMY1, false );
			
			m_ViewState.ChangedStateSetting( SB_MODE_STATE.MATCH_NON );
			
			CPacketProcessFunction.GetInstance().m_bDemyData = false;
			
			LiveMark_OnOff( false );
			
			// NON shows the top frame's PvP icons again; matching and success hide them.
			Frame_Top.GetInstance().SetPvpHideIcon( false );

			m_bInviteLock = false;

			EndInviteCount();

			break;
		case SB_MATCH_STATE.MATCH_ING:
			
			SetPlayerReadyState( SB_MODE_PLAYER_.ME, SeasonModePlayer.MODE_READYSTATE.STANDBY );
			SetMenuCharacterActive( SB_MODE_PLAYER_.ME, true, true );
			SetMenuCharacterActiveAll( SB_MODE_PLAYER_.ENUMY1, false );
			
			m_ViewState.ChangedStateSetting( SB_MODE_STATE.MATCH_ING );
			
			// Clears the invite-join flag once matching starts.
			CPacketProcessFunction.GetInstance().m_bInviteJoin = false;
			
			LiveMark_OnOff( false );
			
			Frame_Top.GetInstance().SetPvpHideIcon( true );
			
			break;
		case SB_MATCH_STATE.MATCH_SUCCESS:
			
			m_ViewState.ChangedStateSetting( SB_MODE_STATE.MATCH_SUCCESS );
			
			// Only the opponent's character is refreshed on success; the local one is refreshed at
			// MATCH_READY.
			ReflashCharacter_SeasonOnItem( SB_MODE_PLAYER_.ENUMY1 );
			
			Frame_Top.GetInstance().SetPvpHideIcon( true );

			// A successful match stops the invite countdown so it cannot cancel the match.
			EndInviteCount();

			break;
		case SB_MATCH_STATE.MATCH_READY:
			
			ReflashCharacter_SeasonOnItem( SB_MODE_PLAYER_.ME );
			m_ViewState.ChangedStateSetting( SB_MODE_STATE.MATCH_READY );
			
			break;
		}
	}
	
	//////////////////////////////////////////////////////////////////////Season_Mode_State_Ctrl
	
	public void Change_SeasonMode_State( SBATTLENET_MENU_STATE eState )
	{
		// The state is stored before its handler runs. A handler that changes state again
		// (JOINGAME_ENTER moves on to JOINGAME_WAIT) leaves the later state stored. REGIST_WAIT
		// and DEMY_WAIT have empty handlers and only park the state, so no timer in
		// UpdateChangeState acts on them.
		m_SeasonMode_state = eState;
		
		switch( eState )
		{
		case SBATTLENET_MENU_STATE.INIT:
			
			Initialize();
			
			break;
		case SBATTLENET_MENU_STATE.LOGIN_SEND:
			
			State_LoginSend();
			
			break;
		case SBATTLENET_MENU_STATE.REGIST_WAIT:
			
			State_Regist_Wait();
			
			break;
		case SBATTLENET_MENU_STATE.JOINGAME_ENTER:
			
			State_JoinGame_Endter();
			
			break;
		case SBATTLENET_MENU_STATE.JOINGAME_WAIT:
			
			State_JoinGame_Wait();
			
			break;
		case SBATTLENET_MENU_STATE.JOINGAME_READY:
			
			State_JoinGame_Ready();
			
			break;
		case SBATTLENET_MENU_STATE.JOINGAME_LEAVE:
			
			State_JoinGame_Leave();
			
			break;
		case SBATTLENET_MENU_STATE.GAME_START_WAIT:
			
			State_GameStart_Wait();
			
			break;
		case SBATTLENET_MENU_STATE.GAME_START:
			
			State_GameStart();
			
			break;
		case SBATTLENET_MENU_STATE.SEND_READY:
			
			State_SendReady();
			
			break;
		case SBATTLENET_MENU_STATE.OTHER_ENTER:
			
			State_OtherEnter();
			
			break;
		case SBATTLENET_MENU_STATE.OTHER_READY:
			
			State_OtherReady();
			
			break;
		case SBATTLENET_MENU_STATE.OTHER_LEAVE:
			
			State_OtherLeave();
			
			break;
		case SBATTLENET_MENU_STATE.MENU_BATTLE:
			
			State_MenuBattle();
			
			break;
		case SBATTLENET_MENU_STATE.DEMY_DATA:
			
			State_DemyData();
			
			break;
		case SBATTLENET_MENU_STATE.DEMY_WAIT:
			
			State_DemyWait();
			
			break;
		case SBATTLENET_MENU_STATE.NET_ERROR:
			
			State_NetError();
			
			break;
		}
	}
	
	private void State_LoginSend()
	{		
		// On success the page shows matching and Update's ten-second timeout begins. On failure
		// the state is set to INIT directly, without running Initialize, and Update has no case
		// for INIT, so the page waits.
		if( CNetworkManager.GetInstance().MatchNetworking( E_SOCKETTYPE.GAME, E_PVPGAME_TYPE.PVPGAME_LEAGUE, E_PVPMATCH_TYPE.PVPMATCH_RANDOM )	== true )
		{
			ChangeMatch_StateSetting( SB_MATCH_STATE.MATCH_ING );
		}
		else
		{
			m_SeasonMode_state = SBATTLENET_MENU_STATE.INIT;
		}
		
		m_count_delay = 0.0f;
	}
	
	private void State_Regist_Wait()
	{
	}
	
	private void State_JoinGame_Endter()
	{
		// A fresh join clears any earlier leave type before waiting.
		m_leavetype = LEAVE_TYPE.NONE;
		
		Change_SeasonMode_State( SBATTLENET_MENU_STATE.JOINGAME_WAIT );
		
		SetReadyBoolen( SB_MODE_PLAYER_.ME, false );
	}
	
	private void State_JoinGame_Wait()
	{
		// UI 가만히 있는 상태로 바꿈
		SetPlayerReadyState( SB_MODE_PLAYER_.ME, SeasonModePlayer.MODE_READYSTATE.STANDBY );
		
		// Restarts the ten-second timer that leads to the dummy opponent or a network error.
		m_count_delay = 0.0f;
		
		// 레디 상태 지움
		SetReadyBoolen( SB_MODE_PLAYER_.ME, false );
	}
	
	private void State_JoinGame_Ready()
	{
		// 대기 상태 바뀜
		SetPlayerReadyState( SB_MODE_PLAYER_.ME, SeasonModePlayer.MODE_READYSTATE.STANDBY_OK );
		
		ChangeMatch_StateSetting( SB_MATCH_STATE.MATCH_READY );
		
		// JOINGAME_READY has no timer in Update; the page waits here for the opponent or the
		// countdown.
		m_count_delay = 0.0f;
		
		// 레디 상태 변경
		SetReadyBoolen( SB_MODE_PLAYER_.ME, true );
	}
	
	private void State_JoinGame_Leave()
	{
		// Resets both sides to away before leaving.
		SetHomeSetting( false );
		
		m_leavetype = LEAVE_TYPE.MY;
		
		// With a game key and a connected socket, the leave goes to the server and this branch
		// does not reach MENU_BATTLE itself. Otherwise MENU_BATTLE runs straight away.
		if( CNetworkManager.GetInstance().m_gamekey > -1 && CNetworkManager.GetInstance().IsConnect( E_SOCKETTYPE.GAME ) == true )
		{
			// A pending room request is cancelled on the web side before the leave packet is sent.
			if( CPacketProcessFunction.GetInstance().PvPRoomInfoCreate != null )
			{
				Net_Mgr.GetInstance().Web_Request( eWEBCOMM.GAME_PVPREQUESTCANCEL );
			}
			
			CNetworkManager.GetInstance().m_netsend.Send_Battle( E_TCPPACKET.COMM_CS_BATTLELEAVE );
		}
		else
		{
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.MENU_BATTLE );
		}
		
		// These resets run after either branch, so no ready flag, dummy flag or joined-opponent
		// data remains.
		SetReadyBoolen( SB_MODE_PLAYER_.ME, false );
		
		CPacketProcessFunction.GetInstance().m_bDemyData = false;
		
		CNetworkManager.GetInstance().m_BattleJoin.Initialize();
	}
	
	private void State_GameStart_Wait()
	{
		// The countdown starts at 3 and Update counts it down: 3, 2, 1, 0, one step each time more
		// than a second passes, then GAME_START.
		m_count_delay = 0.0f;
		
		//변수 세팅
		Set_ReadyCount( 3, true );
		
		// The shop items are saved, and GameStart_Setting copies the match settings into
		// MenuDirector before the countdown ends.
		m_ModeShop.ItemSave();
		
		GameStart_Setting();
	}
	
	private void State_GameStart()
	{
		//실제 전투화면으로 전환
		m_ViewState.ChangedStateSetting( SB_MODE_STATE.START_GAME );
		
		// vs 라운드 시작 카운팅
		Net_Mgr.GetInstance().Web_Request( eWEBCOMM.GAME_PVPSTART );
		
		CPacketProcessFunction.GetInstance().m_bInviteJoin = false;
	}

	private void State_SendReady()
	{
		// tpc 보냄
		CNetworkManager.GetInstance().m_netsend.Send_Battle( E_TCPPACKET.COMM_CS_BATTLEREADY );

		CallBack_MyChangeState( SB_CHANGE_STATE.WAITING_OK );

		// 내 화면 바꿈
		ChangeMatch_StateSetting( SB_MATCH_STATE.MATCH_READY );
	}
	
	private void State_OtherEnter()
	{
		// Fills the opponent's panel and sets the match to MATCH_SUCCESS.
		Init_OtherData( false );
		SetPlayerReadyState( SB_MODE_PLAYER_.ENUMY1, SeasonModePlayer.MODE_READYSTATE.STANDBY );
		
		// A random match syncs by relay packet; a friend match resets the room info created for
		// the invite.
		if( CPacketProcessFunction.GetInstance().PvPMatchType == E_PVPMATCH_TYPE.PVPMATCH_RANDOM ) CPacketProcessFunction.GetInstance().SendRelaySyncPacket();
		else CPacketProcessFunction.GetInstance().InitPvPRoomInfoCreate();

		// A real opponent makes the game live; a dummy does not.
		MenuDirector.GetInstance().m_bPvPLive = !CPacketProcessFunction.GetInstance().m_bDemyData;
		
		// The return button works from here on.
		m_bPageIniti = true;
	}
	
	private void State_OtherReady()
	{
		// The count is stored without a label; Update's OTHER_READY case draws it. From 5 it shows
		// 5, 4, 3, 2, 1, 0 about a second apart, and at 0 goes to SEND_READY, readying this side
		// automatically.
		Set_ReadyCount( 5, false );
		SetPlayerReadyState( SB_MODE_PLAYER_.ENUMY1, SeasonModePlayer.MODE_READYSTATE.STANDBY_OK );
		SetReadyBoolen( SB_MODE_PLAYER_.ENUMY1, true );
	}
	
	/// <summary>
	/// Runs when the opponent leaves. The opponent's panel is cleared, the GAME socket is
	/// disconnected and the match returns to NON. The leave packet is sent, and the match type goes
	/// back to random.
	/// </summary>
	private void State_OtherLeave()
	{				
		SetHomeSetting( false );
		
		m_leavetype = LEAVE_TYPE.OTHER;
		
		Init_OtherData( true );
		CNetworkManager.GetInstance().m_netsend.Send_Battle( E_TCPPACKET.COMM_CS_BATTLELEAVE );
		
		SetReadyBoolen( SB_MODE_PLAYER_.ENUMY1, false );
		
		CPacketProcessFunction.GetInstance().PvPMatchType = E_PVPMATCH_TYPE.PVPMATCH_RANDOM;
		
		CNetworkManager.GetInstance().m_BattleJoin.Initialize();
	}
	
	private void State_MenuBattle()
	{
		// When the opponent left, only their data is reset and the player stays on this page.
		if( m_leavetype == LEAVE_TYPE.OTHER )
		{
			Init_OtherData( true );
		}
		else
		{
			//나가기 API
			CNetworkManager.GetInstance().Disconnect( E_SOCKETTYPE.GAME );
			
			// A match that had started returns this page to NON. Otherwise the player leaves for
			// the lobby with the main music and a reset shop.
			if( m_eMatchState >= SB_MATCH_STATE.MATCH_ING ) ChangeMatch_StateSetting( SB_MATCH_STATE.NON );
			else
			{
				Sound_Control.GetInstance().Pause_Music_Main();
				Sound_Control.GetInstance().Play_Music( CM_SOUND.BGM_MAIN, true);
				
				m_ModeShop.ResetSaveAndInit();
				
				UIManager.ViewManager.GetInstance().ChangeView( eMANU.LOBBY );
				Net_Data.GetInstance().backToMainFromOtherMenu = true;
				MethodsManager.GetInstance().InitReturnPvP();
				MainLobbyPage.GetInstance().CallBackVSMode();
			}
			
			// The game key is cleared whenever the local player leaves, so State_JoinGame_Leave
			// takes its direct branch next time.
			CNetworkManager.GetInstance().m_gamekey = -1;
		}
	}
	
	/// <summary>
	/// Reached when a join or login wait times out. It sets up a dummy opponent through web league
	/// matching, with no items and an automatic ready after a random 3 to 5 seconds.
	/// </summary>
	private void State_DemyData()
	{
		Net_Data.GetInstance().m_sendparam[ 0 ] = 6.ToString();
		Net_Mgr.GetInstance().Web_LeagueMatching();
		
		// Four false flags: the dummy opponent shows no items.
		bool[] bItems = new bool[ 4 ];
		SetItemInfo( SB_MODE_PLAYER_.ENUMY1, bItems );
		
		// Invoked by method name, so renaming Invoke_SetEnumyReadyTrue breaks the call without a
		// compile error.
		Invoke( "Invoke_SetEnumyReadyTrue", UnityEngine.Random.Range( 3.0f, 5.0f ) );
		
		CPacketProcessFunction.GetInstance().m_bDemyData = true;
		// No opponent enters (State_OtherEnter sets the live flag for one who does): the match is
		// not live, whatever an earlier live match left.
		MenuDirector.GetInstance().m_bPvPLive = false;
		CPacketProcessFunction.GetInstance().SendBattleWithDummy( E_WITHDEMY_TYPE.DEMY_CREATE );
		
		InitWholeInningFullcount();
		
		if( Game_Setting.Get_Local().Equals("kr") == true )
		{
			// Unity's integer Random.Range excludes the upper bound: 0 to 8 for "kr" and 0 to 4
			// for "tw". Other locales keep the current stadium.
			MenuDirector.GetInstance().m_Stadium = UnityEngine.Random.Range( 0, 9 );
		}
		else if( Game_Setting.Get_Local().Equals("tw") == true )
		{
			MenuDirector.GetInstance().m_Stadium = UnityEngine.Random.Range( 0, 5 );
		}
		
		// Stadium 7 is replaced by 0, so under "kr" stadium 0 comes up with chance 2/9.
		if( MenuDirector.GetInstance().m_Stadium == 7 ) MenuDirector.GetInstance().m_Stadium = 0;
		
		CPacketProcessFunction.GetInstance().SendBattleSaveLeagueInfo( MenuDirector.GetInstance().m_Stadium );
	}
	
	private void Invoke_SetEnumyReadyTrue()
	{
		// If the player left in the 3 to 5 seconds before this fires, the dummy flag is already
		// cleared and nothing happens.
		if( CPacketProcessFunction.GetInstance().m_bDemyData == true )
		{
			CPacketProcessFunction.GetInstance().SendBattleWithDummy( E_WITHDEMY_TYPE.DEMY_READY );
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.OTHER_READY );
		}
	}
	
	/// <summary>
	/// Parks the state so the login and join timeouts in Update stop firing.
	/// </summary>
	private void State_DemyWait()
	{
		
	}
	
	private void State_NetError()
	{
		string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey( "HRBattleManager__text0" );
		string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey( "HRBattleManager__text1" );
		
		// The popup's callback leaves through the top frame's return button.
		PopupBox.GetInstance().SetPopupBox_TypeA( strTitle,
		                                         strDesc,
		                                         "common2_icon_nono", string.Empty,
		                                         PopupClick_PopupConnect );
	}

	public void PopupClick_PopupConnect( int value )
	{
		Frame_Top.GetInstance().returnButton();
	}
	
	//////////////////////////////////////////////////////////////////////Method
	
	private void Set_ReadyCount( int _count, bool _isActive )
	{
		// The label and sound are shown only for the game-start countdown; the opponent-ready
		// countdown draws its own label in Update.
		m_nReady_Count = _count;
		
		if( _isActive ) 
		{
			m_VSControll.SetProgressLabelText( VS_CONTROLL.VS_GAME_START_WAIT, BpTextResourceManager.GetInstance().GetStringWithKey( "HRBattleOnline_Menu_text0", new object[] {m_nReady_Count} ) );
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF22);
		}
	}
	
	/// <summary>
	/// true clears the opponent (hides the panel, disconnects, returns to NON); false fills the
	/// opponent panel from the joined player's data and sets MATCH_SUCCESS.
	/// </summary>
	public void Init_OtherData( bool _isInit )
	{
		if( _isInit )
		{
			m_Player[ 1 ].SetActive( false );
			
			CNetworkManager.GetInstance().m_BattleJoin.bJoined = false;
			
			CNetworkManager.GetInstance().Disconnect( E_SOCKETTYPE.GAME );
			
			ChangeMatch_StateSetting( SB_MATCH_STATE.NON );
			
			CPacketProcessFunction.GetInstance().PvPInviteImpossable_End( PVPINVITE_IMPOSSABLE.GAME );
		}
		else
		{
			m_Player[ 1 ].SetActive( true );
			
			string strName		= CNetworkManager.GetInstance().m_BattleJoin.strNickName;
			// A battle point of 0 is shown as 1000 and written back into the join data.
			if(CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint == 0) CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint = 1000;
			string strCommenter	= BpTextResourceManager.GetInstance().GetStringWithKey( "HRBattleOnline_Menu_text6", new object[]{CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint} );
			string strURL		= CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl;
			
			Data_Base.TeamInfo TempTeamInfo = PlayerData.GetInstance().m_RivalTeam;
			// Check_SetDeck runs before the set deck and rating are read from the rival team.
			TempTeamInfo.Check_SetDeck();
			
			Data_Base.PitcherInfo Pitcher;
			
			// A dummy opponent uses the rival team's starting pitcher; a real one uses the card
			// index sent on join.
			if( CPacketProcessFunction.GetInstance().m_bDemyData == true ) Pitcher = TempTeamInfo.m_tblPI[ TempTeamInfo.PitcherStartingSlot ];
			else Pitcher = PlayerData.GetInstance().GetPitcherByIndex( CNetworkManager.GetInstance().m_BattleJoin.ncardindex );

			// Writes the joined card level into the chosen pitcher's level before the card is
			// drawn.
			Utility.G_SetInt( Pitcher.g_level, CNetworkManager.GetInstance().m_BattleJoin.ncardlevel );
			
			string strPower			= string.Format( "{0}", BpTextResourceManager.GetInstance().GetStringWithKey( "Popup_TeamInfo_label3" ) );
			string strPowerNum		= string.Format( "{0}", Database.GetInstance().DB_Update_LineUp_TotalRating( TempTeamInfo ) );
			string strTeamPowerNum	= string.Format( "{0} : {1}", strPower, strPowerNum );
			
			SetAllInfo( SB_MODE_PLAYER_.ENUMY1, Pitcher, strName, strTeamPowerNum, strCommenter, strURL, null );
			SetPlayerWinInfo( SB_MODE_PLAYER_.ENUMY1, CNetworkManager.GetInstance().m_BattleJoin.hr_cwin );
			SetPlayerHonorInfo( SB_MODE_PLAYER_.ENUMY1, CNetworkManager.GetInstance().m_BattleJoin.nHonorLevel );
			SetPlayerSetdeck( SB_MODE_PLAYER_.ENUMY1, TempTeamInfo.m_setDeck );
			
			ChangeMatch_StateSetting( SB_MATCH_STATE.MATCH_SUCCESS );
		}
	}
	
	////////////////////////////////////////////////////////////Relay-CallBack
	
	public void CallBack_MyChangeState( SB_CHANGE_STATE eState )
	{
		// WAITING_OK leads to JOINGAME_READY, which also marks this side ready.
		switch( eState )
		{
		case SB_CHANGE_STATE.WAITING:
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.JOINGAME_WAIT );
			break;
		case SB_CHANGE_STATE.WAITING_OK:
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.JOINGAME_READY );
			break;
		}
	}
	
	public void CallBack_OtherChangeState( SB_CHANGE_STATE eState, bool bTcpChange = true )
	{
		switch( eState )
		{
		case SB_CHANGE_STATE.IN:
			
			// Arrivals are acted on only with a non-empty nickname and no dummy match running.
			if( CNetworkManager.GetInstance().m_BattleJoin.strNickName != null 
			   && CNetworkManager.GetInstance().m_BattleJoin.strNickName.Length > 0
			   && CPacketProcessFunction.GetInstance().m_bDemyData == false
			   )
			{				
				// In a friend match an arrival reported with bTcpChange true is skipped; break
				// leaves the switch.
				if( CPacketProcessFunction.GetInstance().PvPMatchType == E_PVPMATCH_TYPE.PVPMATCH_FRIENDS && bTcpChange == true ) break;
				
				// The return button is blocked until the opponent's data has loaded.
				m_bPageIniti = false;

				Net_Recv.GetInstance().m_nOtherPage									= 3;
				Net_Data.GetInstance().m_receive_account_idx						= ( int )CNetworkManager.GetInstance().m_BattleJoin.nOtherid;
				Net_Data.GetInstance().m_strSend_OtherSnsIdx						= null;
				Net_Data.GetInstance().m_strSend_OtherNick							= CNetworkManager.GetInstance().m_BattleJoin.strNickName;
				// The opponent's account info (his line-up, the match's rival team), keyed by his
				// account id and nickname; its reply asks for his equipment list.
				Net_Mgr.GetInstance().Web_Request( eWEBCOMM.LOGIN_OTHERACCOUNTINFO );
				
				CPacketProcessFunction.GetInstance().SetOther_InOutMsg( true, CNetworkManager.GetInstance().m_BattleJoin.strNickName );
				
				LiveMark_OnOff( true );
			}
			
			break;
		case SB_CHANGE_STATE.OUT:
			
			CPacketProcessFunction.GetInstance().SetOther_InOutMsg( false, CNetworkManager.GetInstance().m_BattleJoin.strNickName );
			
			Change_SeasonMode_State( SBATTLENET_MENU_STATE.OTHER_LEAVE );
			
			break;
		case SB_CHANGE_STATE.WAITING:
			SetPlayerReadyState( SB_MODE_PLAYER_.ENUMY1, SeasonModePlayer.MODE_READYSTATE.STANDBY );
			break;
		case SB_CHANGE_STATE.WAITING_OK:
			// The opponent's ready counts only once a match has succeeded; earlier it is ignored.
			if( m_eMatchState >= SB_MATCH_STATE.MATCH_SUCCESS ) Change_SeasonMode_State( SBATTLENET_MENU_STATE.OTHER_READY );
			break;
		}
	}
	
	//////////////////////////////////////////////////////////////////////Update
	
	private void UpdateChangeState()
	{
		//더미 데이터실행
		if( CPacketProcessFunction.GetInstance().m_bDemyData == true )
		{
			// In a dummy match, JOINGAME_WAIT requests the opponent's account info once and parks
			// in DEMY_WAIT. OTHER_ENTER is parked the same way, so no timeout fires on a dummy
			// match.
			switch( m_SeasonMode_state )
			{
			case SBATTLENET_MENU_STATE.JOINGAME_WAIT:
				
				Net_Recv.GetInstance().m_nOtherPage									= 3;
				Net_Data.GetInstance().m_receive_account_idx						= ( int )CNetworkManager.GetInstance().m_BattleJoin.nOtherid;
				Net_Data.GetInstance().m_strSend_OtherSnsIdx						= null;
				Net_Data.GetInstance().m_strSend_OtherNick							= CNetworkManager.GetInstance().m_BattleJoin.strNickName;
				Net_Mgr.GetInstance().Web_Request( eWEBCOMM.LOGIN_OTHERACCOUNTINFO );
				
				Change_SeasonMode_State( SBATTLENET_MENU_STATE.DEMY_WAIT );
				break;
			case SBATTLENET_MENU_STATE.JOINGAME_READY:
			case SBATTLENET_MENU_STATE.OTHER_READY:
				break;
			case SBATTLENET_MENU_STATE.OTHER_ENTER:
				Change_SeasonMode_State( SBATTLENET_MENU_STATE.DEMY_WAIT );
				break;
			}
		}

		switch( m_SeasonMode_state )
		{
		case SBATTLENET_MENU_STATE.GAME_START_WAIT:
			
			m_count_delay += Time.deltaTime;
			
			// Each tick needs more than a second and resets to 0, dropping the leftover time. A
			// countdown from 3 therefore takes a little over three seconds.
			if( m_count_delay > 1.0f )
			{
				m_count_delay = 0.0f;
				
				Set_ReadyCount( m_nReady_Count - 1, true );
				
				if( m_nReady_Count == 0 )
				{
					Change_SeasonMode_State( SBATTLENET_MENU_STATE.GAME_START );
				}
			}
			
			break;
		case SBATTLENET_MENU_STATE.JOINGAME_READY:
			break;
		case SBATTLENET_MENU_STATE.OTHER_READY:

			m_count_delay += Time.deltaTime;
			
			if( m_count_delay > 1.0f )
			{
				m_count_delay = 0.0f;
				
				string strtemp = BpTextResourceManager.GetInstance().GetStringWithKey( "HRBattleOnline_Menu_text13", new object[] {m_nReady_Count} );
				m_VSControll.SetProgressLabelText( VS_CONTROLL.VS_READY, strtemp );
				
				// The count is shown before it is tested, so 0 is displayed. After SEND_READY the
				// state ends as JOINGAME_READY, so the decrement to -1 is not read by this
				// countdown.
				if( m_nReady_Count == 0 ) Change_SeasonMode_State( SBATTLENET_MENU_STATE.SEND_READY );
				m_nReady_Count--;
			}
			break;
			
		case SBATTLENET_MENU_STATE.LOGIN_SEND:

			m_count_delay += Time.deltaTime;
			
			// After more than ten seconds in LOGIN_SEND, a connected GAME socket or any network
			// connection leads to the dummy opponent; no connection at all leads to the error
			// popup. Either handler changes the state, so this fires once.
			if( m_count_delay > 10.0f )
			{
				if( CNetworkManager.GetInstance().IsConnect( E_SOCKETTYPE.GAME) == true )
				{
					Change_SeasonMode_State( SBATTLENET_MENU_STATE.DEMY_DATA );
				}
				else if( CNetworkManager.GetInstance().IsNetworkConnect() == true )
				{
					Change_SeasonMode_State( SBATTLENET_MENU_STATE.DEMY_DATA );
				}
				else
				{
					Change_SeasonMode_State( SBATTLENET_MENU_STATE.NET_ERROR );
				}
				
				m_count_delay = 0.0f;
			}
			
			break;
		case SBATTLENET_MENU_STATE.JOINGAME_WAIT:

			m_count_delay += Time.deltaTime;
			
			// The same ten-second timeout as LOGIN_SEND, for a join that never brings an opponent.
			if( m_count_delay > 10.0f )
			{
				if( CNetworkManager.GetInstance().IsConnect( E_SOCKETTYPE.GAME) == true )
				{
					Change_SeasonMode_State( SBATTLENET_MENU_STATE.DEMY_DATA );
				}
				else if( CNetworkManager.GetInstance().IsNetworkConnect() == true )
				{
					Change_SeasonMode_State( SBATTLENET_MENU_STATE.DEMY_DATA );
				}
				else
				{
					Change_SeasonMode_State( SBATTLENET_MENU_STATE.NET_ERROR );
				}
				
				m_count_delay = 0.0f;
			}

			break;
		}
		
		if( m_bInviteCount == true )
		{
			// StartInviteCount begins at 9, so the invite expires after nine ticks of a little
			// over a second each.
			m_fInviteSecond += Time.deltaTime;
			if( m_fInviteSecond > 1.0f )
			{
				m_fInviteSecond = 0.0f;
				m_nInviteCount--;
				
				if( m_nInviteCount <= 0 )
				{
					// Unlocking first lets CallBackMatchingCancel pass its lock check.
					m_bInviteLock = false;

					CallBackMatchingCancel();

					string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey( "User_UpGrade_label1" );
					string strDesc  = BpTextResourceManager.GetInstance().GetStringWithKey( "realtime_text35" );
					PopupBox.GetInstance().SetPopupBox_TextUp( ePopup_TextUp._Ok, strTitle, strDesc );
				}
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////////Menu_Function
	
	public void SetActive( bool bActive )
	{
		// Hides or shows the whole page through its parent, not only this component's object.
		transform.parent.gameObject.SetActive( bActive );
	}
	
	public void SetReadyBoolen( SB_MODE_PLAYER_ ePlayer, bool bReady )
	{
		// Indexed by the player enum cast to int; the array holds two entries.
		m_bReady[ ( int )ePlayer ] = bReady;
	}
	
	public bool GetReadyBoolen( SB_MODE_PLAYER_ ePlayer )
	{
		return m_bReady[ ( int )ePlayer ];
	}
	
	private void GameStart_Setting()
	{
		// 아이템
		MenuDirector.GetInstance().m_nSingleItem		= m_ModeShop.GetIsItemListInt();
		MenuDirector.GetInstance().setHomeAway( m_bHome );
		// Full count is on when the inning setter reports a value above 0.
		MenuDirector.GetInstance().m_bFullCount			= ( m_InningCount.GetFullCount() > 0 );
		MenuDirector.GetInstance().m_Inning				= m_InningCount.GetInning();
		MenuDirector.GetInstance().m_bLeague			= true;
		MenuDirector.GetInstance().m_myTeam				= UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		// The integer Random.Range gives a team from 0 to 7.
		MenuDirector.GetInstance().m_cpuTeam			= UnityEngine.Random.Range( 0, 8 );
		MenuDirector.GetInstance().m_myTeamDBIndex		= UserInfo.GetInstance().m_stUserInfo.nTeamIndex;
		
		MenuDirector.GetInstance().m_nGameMode			= GAMEMODE.SINGLEBATTLE;
		
		// The opponent's starting pitcher received through SetOtherStartPitcher becomes the rival
		// team's starting slot.
		PlayerData.GetInstance().m_RivalTeam.PitcherStartingSlot = m_nOtherStartPitcher;
		
		PopupBox.GetInstance().m_nPvPInviteIndicator			= -1;
		PopupBox.GetInstance().InitPvPInvitePopupKey();

		// The inning settings are saved last, after MenuDirector has read them.
		m_InningCount.SaveInningFullCount();
	}

	/////////////////////

	public void SendRelayData_ItemData( int[] bItemDatas )
	{
		// The packet holds the count as int32, then one int8 per item. Convert.ToSByte throws
		// OverflowException for values outside -128 to 127.
		RelayData relayData = new RelayData( E_TCP_RELAY.RELAYMSG_PUBLIC_ITEMINFO );
		
		relayData.SetInt32( bItemDatas.Length );
		
		for( int i = 0; i < bItemDatas.Length; i++ )
		{
			sbyte value = Convert.ToSByte( bItemDatas[ i ] );
			
			relayData.SetInt8( value );
		}
		
		CPacketProcessFunction.GetInstance().sendBattleRelayData( relayData );
	}
	
	public void SendRelayData_ChangePitcher( int nCardIndex, int nCardLv, int nStartPitcher )
	{
		// Three int32 values in this order: card index, card level, starting slot. The receiver
		// must read them in the same order.
		RelayData relayData = new RelayData( E_TCP_RELAY.RELAYMSG_PUBLIC_CARDCHANGE );
		
		relayData.SetInt32( nCardIndex );
		relayData.SetInt32( nCardLv );
		relayData.SetInt32( nStartPitcher );
		
		CPacketProcessFunction.GetInstance().sendBattleRelayData( relayData );
	}

	public void SendInviteFriend()
	{
		m_FriendInvitePop.SendInviteFriend();
	}
	
	/// <summary>
	/// Refreshes the reward and the local player's score line and win count after new rank info
	/// arrives.
	/// </summary>
	public void ReFlashRankInfo()
	{
		m_InningCount.SetReward();

		string strName			= CNetworkManager.GetInstance().Get_nickname();

		string strCommenter		= BpTextResourceManager.GetInstance().GetStringWithKey( "HRBattleOnline_Menu_text6", new object[]{GetMyLeagueScore()} );

		Data_Base.TeamInfo myTeam	= PlayerData.GetInstance().m_LeagueTeam[ UserInfo.GetInstance().m_stUserInfo.nTeamIdx ];

		SetPlayerScore( SB_MODE_PLAYER_.ME, strCommenter );
		SetPlayerWinInfo( SB_MODE_PLAYER_.ME, Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_cwin );
		
		// The page counts as ready here. Mode page 4 switches the game online, sends sync value 5
		// and resets the page to 2 so this runs once.
		m_bPageIniti = true;
		if( MenuDirector.GetInstance().m_nModeSelectPage == 4 )
		{
			MenuDirector.GetInstance().m_networkGame = HR_ONLINEGAME.ONLINE;
			CPacketProcessFunction.GetInstance().sendBattleSyncData( 5 );
			MenuDirector.GetInstance().m_nModeSelectPage = 2;
		}
	}

	public void SetOtherStartPitcher( int nPitcher )
	{
		m_nOtherStartPitcher = nPitcher;
	}
	
	public void InitWholeInningFullcount()
	{
		m_InningCount.InitWholeSetting();
	}
	
	private void LiveMark_OnOff( bool bOn )
	{
		// Only the sprite's alpha changes; the object stays active.
		if( bOn ) m_LiveMark.GetComponent< UISprite >().alpha = 1.0f;
		else m_LiveMark.GetComponent< UISprite >().alpha = 0.0f;
	}
	
	private void LiveMark_Wifi()
	{
		// Each wifi sprite's tween is stopped, reset to alpha 0 and restarted, so the sprites
		// blink in step.
		for( int i = 0; i < m_LiveWifi.Length; i++ )
		{
			m_LiveWifi[ i ].GetComponent< TweenAlpha >().enabled = false;
			m_LiveWifi[ i ].GetComponent< UISprite >().alpha = 0.0f;
			m_LiveWifi[ i ].GetComponent< TweenAlpha >().enabled = true;
		}
		
		// Calls itself by name every five seconds.
		Invoke( "LiveMark_Wifi", 5.0f );
	}

	/// <summary>
	/// Assigned in the scene; hidden in Initialize for guests in the "tw" locale.
	/// </summary>
	public UnityEngine.GameObject FriendButton;

	// Invite Count
	private bool m_bInviteCount;
	private int m_nInviteCount;
	private float m_fInviteSecond;
	
	public void StartInviteCount()
	{
		m_bInviteCount = true;
		// Nine ticks; UpdateChangeState cancels matching when the count reaches 0.
		m_nInviteCount = 10 - 1;
		m_fInviteSecond = 0;
	}

	public void EndInviteCount()
	{
		// Stops the countdown and zeroes both counters.
		m_bInviteCount = false;
		m_nInviteCount = 0;
		m_fInviteSecond = 0;
	}

	public void AllPopup_Disable()
	{
		// Open popups are moved off screen to y 1500 rather than deactivated, so AllPopup_Init can
		// bring them back to the origin. Closed popups are left alone.
		if( m_FriendInvitePop.gameObject.activeSelf == true )
		{
			m_FriendInvitePop.transform.position = new Vector3( 0, 1500, 0 );
		}
		
		if( m_PitcherChange.gameObject.activeSelf == true )
		{
			m_PitcherChange.transform.position = new Vector3( 0, 1500, 0 );
		}
	}

	public void AllPopup_Init()
	{
		if( m_FriendInvitePop.gameObject.activeSelf == true )
		{
			m_FriendInvitePop.transform.position = new Vector3( 0, 0, 0 );
		}
		
		if( m_PitcherChange.gameObject.activeSelf == true )
		{
			m_PitcherChange.transform.position = new Vector3( 0, 0, 0 );
		}
	}

	public void InviteSuccessLockOn()
	{
		// An accepted invite locks cancelling, stops the invite countdown and clears the progress
		// label.
		m_bInviteLock = true;
		EndInviteCount();
		m_VSControll.SetProgressLabelText( VS_CONTROLL.VS_ENUMY_IN, null );
	}

	/// <summary>
	/// Read by CallBackMatchingCancel; cleared by the NON state and by the invite timeout.
	/// </summary>
	private bool m_bInviteLock = false;

	public bool IsMatchingLivePlayer()
	{
		// Live means a connected GAME socket, a match at MATCH_SUCCESS or later, and no dummy
		// opponent.
		if( CNetworkManager.GetInstance().IsConnect( E_SOCKETTYPE.GAME ) == true && m_eMatchState >= SB_MATCH_STATE.MATCH_SUCCESS && CPacketProcessFunction.GetInstance().m_bDemyData == false )
		{
			return true;
		}
		
		return false;
	}
}
