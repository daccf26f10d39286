/*
 * Drives the main lobby screen. On enable it releases the shared button locks and settles which
 * tutorial path applies. It then calls Set_LobbyPage, which picks the first step of a popup chain.
 * Update advances that chain one step per frame through UpdatePopupStatus: marble pop, seven-day,
 * attendance, event, then guerrilla. Each step moves m_nPopupStatus forward through
 * SetPopupStatus, which will not leave NO_POPUP unless forced. Most button callbacks ignore a
 * second tap through the shared Net_Data.m_bMenu_Btn_Flag. Much of the state lives in singletons
 * (Net_Data, MenuDirector, tutorial data), so the order of OnEnable, Start and Set_LobbyPage
 * matters.
 */
using UnityEngine;
using Network;
using File_Mgr;
using Data_Base;
using Network_Web;
using GameManager;
using Util;
using SeldeTraMarblePop;
using UIManager;
using BpWebView;
using Director;

public class MainLobbyPage : MonoBehaviour
{
	/// <summary>
	/// Cached singleton reference. OnEnable overwrites it with the instance being enabled and
	/// OnDestroy clears it, so after destruction GetInstance searches the scene again.
	/// </summary>
	private static MainLobbyPage			pInstance		= null;
	// Get Instance
	public static MainLobbyPage GetInstance()
	{
		// Lazy lookup: if nothing has registered yet, an active MainLobbyPage in the scene is
		// found and cached, and the result stays null if there is none.
		if( pInstance == null )
		{
			pInstance = FindObjectOfType( typeof( MainLobbyPage ) ) as MainLobbyPage;
		}
		return pInstance;
	}

	// Use this for initialization
	private void Awake()
	{
		// Fills each team-management label from the text table once, before any enable. Key
		// numbers start at 01, so index 0 reads Team_Management_text01 and index 9 reads
		// Team_Management_text10.
		BpTextResourceManager tm = BpTextResourceManager.GetInstance();

		for (int i = 0; i < lb_TeamManagement.Length; i++) {
			string fullKey = string.Format("Team_Management_text{0:00}", i + 1);
			lb_TeamManagement [i].text = tm.GetStringWithKey(
				string.Format("Team_Management_text{0:00}", i + 1));
		}

		// Resizes every icon sprite to its native pixel size, then scales the first two up, so
		// spr_Icons needs at least two entries for the scale lines to run.
		for (int i = 0; i < spr_Icons.Length; i++) {
			spr_Icons [i].MakePixelPerfect ();
		}
		spr_Icons [0].transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
		spr_Icons [1].transform.localScale = new Vector3 (1.35f, 1.35f, 1.35f);

		// The club button is hidden only when the locale setting is "tw" and the version string is
		// exactly "2.0.3"; any other combination leaves it as placed in the scene.
		if (Game_Setting.Get_Local().Equals("tw") && GameVersion.version.Equals("2.0.3")) {
			ClubButton.SetActive (false);
		}
	}

	// Destroy
	private void OnDestroy()
	{
		// Drops inspector references on destruction; clearing pInstance last makes GetInstance
		// fall back to a scene search.
		if( m_MainLobbyPage != null )
		{
			m_MainLobbyPage = null;
		}

		if( m_Menu != null )
		{
			m_Menu = null;
		}

		if( objEvent != null )
		{
			objEvent = null;
		}
		 
		pInstance			= null;
	}

	private void OnEnable()
	{
		// Releases the shared button locks first, so lobby buttons that check m_bMenu_Btn_Flag
		// accept input again after returning from another menu.
		resetDupulicateTouchFlag();
		pInstance				= this;

		m_bStart			= false;
		// The lobby page is restored from the director. Set_ChrTouch treats 0 as the batter and
		// anything else as the pitcher, and Main3d_Play keeps the director value in sync.
		m_nPage				= Director.MenuDirector.GetInstance().m_nLobbyPage;

		// Frame type 19 is what OpenEvent checks before showing the monthly reward, so this must
		// run before the popup chain reaches OPEN_EVENT.
		Frame_Top.GetInstance().InitFrameTop( 19 );
		UIManager.ViewManager.GetInstance().m_nMainPrevView		= UIManager.eMANU.LOBBY;
        
		Network_Web.Net_Data	net_data				= Network_Web.Net_Data.GetInstance ();
		CallBackIsPlaying();

		// scpQuickMenu must be set before Check_Icon or any quick-menu handler runs, since
		// SettingQuickMenuToggle and the equipment and compose handlers dereference it.
		scpQuickMenu 										= m_QuickMenuPopup.GetComponent<QuickMenuPopup>();

        
        // Shop start slot 2 is reset to -1 on every lobby entry; CallBackShopBtn resets slot 1 the
        // same way.
        Director.MenuDirector.GetInstance().m_nShopStart[ 2 ] = -1;
        Util.TutorialMgr tm = Util.TutorialMgr.GetInstance();
        
        // If the first challenge tutorial is unfinished, the tutorial starts and entries 14 and 15
        // are marked undone. bTuto keeps its value (true on a fresh instance), which keeps the
        // popup chain and the icon refresh idle.
        if ( !tm.IsTutorial( EnumList.eTUTORIAL.MENU_CAHLLENGE_1 ) )
        {
            //튜토리얼 시작
            Director.MenuDirector.GetInstance().m_bTutorial = true;
            Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[14] = false;
            Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[15] = false;
            
            Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.MENU_CAHLLENGE_1, 0, null, null );
        }
        else
        {
            // Challenge tutorial done but team tutorial 15 not: requests the tutorial reward with
            // today's check set to -1. Either way bTuto becomes false, and nothing in this class
            // sets it back to true.
            if ( !Util.TutorialMgr.GetInstance().IsTutorial( EnumList.eTUTORIAL.MENU_TEAM_15 ) )
            {
                net_data.nTodayCheck					= -1;
                net_data.m_nGradeAndEvolutionType = 1;
                Director.MenuDirector.GetInstance().m_nTutorialReward = 2;
                
                Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_TUTORIALREWARD );
                
                bTuto = false;
            }
            else
            {
                bTuto = false;
            }
        }
        
       
		MainMenu.GetInstance().setMainCameraDOF();
        
		// Runs after bTuto is settled, because Set_LobbyPage reads it to choose the first popup
		// state.
		InitLobbyPage();
        
        
        Director.MenuDirector.GetInstance().m_nModeSelectPage		= 0;
        
		// Clearing backToMainFromOtherMenu lets Init_MiniAchieveInfo refresh the mini mission on
		// later calls. enableLobbyOther is a one-shot request to restore the lobby camera and
		// stadium animation, cleared once applied.
		net_data.backToMainFromOtherMenu	= false;
		if (net_data.enableLobbyOther) {
			MainMenu.GetInstance().SetMainLobbyCameraFlag( true );
			MainMenu.GetInstance().SetStadiumAni( net_data.setMainMenuAniNum );
			net_data.enableLobbyOther	= false;
		}
        
		Init_PvPToken();
		// Clears any pending realignment; the guerrilla step or SetAlignRightIcon sets it again.
		isAlignRightIcon = false;
	}

	/// <summary>
	/// Runs once after the first enable. It caches the 3D menu characters from MainMenu and
	/// repaints their team images unless a deck has been set. It then refreshes outfits and layers
	/// for pitcher and batter in the same order.
	/// </summary>
	void Start()
	{
		Director.MenuDirector.GetInstance().m_bChallengeMode		= false;

		m_MenuBatter						= MainMenu.GetInstance().getBatter();
		m_MenuPitcher						= MainMenu.GetInstance().getPitchar();
		m_MenuDefender						= MainMenu.GetInstance().getDefender();

		if ( !Director.MenuDirector.GetInstance().m_bSetDeck ) {
			m_MenuPitcher.GetComponent<MenuPitcher>().Change_MyTeamImage();
			m_MenuBatter.GetComponent<MenuBatter>().Change_MyTeamImage();

            m_MenuDefender.GetComponent<DefenderCtrl>().Change_MyTeamImage();

		}
		m_MenuPitcher.GetComponent<MenuPitcher>().CallBackWearReflash2();
		m_MenuPitcher.GetComponent<MenuPitcher>().CallBackWearReflash();
		m_MenuPitcher.GetComponent<MenuPitcher>().ChangeDefaultLayer();//Init Set layer
		
		m_MenuBatter.GetComponent<MenuBatter>().CallBackWearReflash2();
		m_MenuBatter.GetComponent<MenuBatter>().CallBackWearReflash();
		m_MenuBatter.GetComponent<MenuBatter>().ChangeDefaultLayer();//Init Set layer

        
		Director.MenuDirector.GetInstance().m_bBackButton	= true;
		CPacketProcessFunction.GetInstance().m_bInviteJoin 	= false;

        
		// m_RouletteIng is the guard in CallBack_LuckyRoulette_Btn; clearing it here reopens the
		// roulette button.
		Network_Web.Net_Data.GetInstance().m_RouletteIng	= false;
		// LeftPromotion builds the promotion web view only while none exists, so this call and the
		// one in Set_LobbyPage do not create two.
		LeftPromotion();
	}

    #region Indicator
	/// <summary>
	/// Shared double-tap guard. It returns false if a menu action already holds m_bMenu_Btn_Flag;
	/// otherwise it takes the lock, shows the indicator and returns true. Callers return early on
	/// false.
	/// </summary>
	private bool enableIndicator() {
		Net_Data net_data		= Net_Data.GetInstance();
		Indicator indicator		= Indicator.GetInstance();

		if ( net_data.m_bMenu_Btn_Flag ) {
			return false;
		}
		net_data.m_bMenu_Btn_Flag	= true;
		indicator.setMainVisible( true );

		return true;
	}
    #endregion

	/// <summary>
	/// Tabs and the buff anchor are always shown or hidden together.
	/// </summary>
	public void hideTabs( bool bActive )
	{
		for ( int i = 0; i < toogleHideTab.Length ; i ++ )
		{
			toogleHideTab[i].SetActive( bActive );
		}
		
		SetBuffAnchor ( bActive );
	}

	public void Check_Icon()
	{
		// Every icon refresh below is skipped while bTuto is true.
		if( !bTuto ) {
			bool EventCard = false;
			if (PlayerData.GetInstance ().m_stEventCardData != null) {
				if( PlayerData.GetInstance().m_stEventCardData.Count > 0){

					for(int i=0; i<PlayerData.GetInstance().m_stEventCardData.Count; i++){
						// An event card counts as live while its time exceeds realtimeSinceStartup
						// truncated to whole seconds. For example, time 500 at 420.7 s gives 80 >
						// 0, so button 3 is shown and the scan stops. If no card is live, the
						// event card data is reset.
						if(PlayerData.GetInstance().m_stEventCardData[i].time - (int)Time.realtimeSinceStartup > 0){
							EventCard = true;
							m_EventButton[3].SetActive(true);
							break;
						}
					}
				}
			}
				
			if(!EventCard)Card_Utill.GetInstance().Init_EventCard();


			if( Network_Web.Net_Data.GetInstance().m_bSevenDaysCheck ) {
				// Seven-day type 1 swaps button 0 to the alternate icon sprite before it is shown;
				// other types keep the scene sprite.
				if( Network_Web.Net_Data.GetInstance().m_sevendaysType == 1) {
					m_EventButton[ 0 ].gameObject.GetComponent<UISprite>().atlas			= m_EventButton[ 0 ].gameObject.GetComponent<UIAtlas>();
					m_EventButton[ 0 ].gameObject.GetComponent<UISprite>().spriteName		= "7day_event_icon_2";
					m_EventButton[ 0 ].gameObject.GetComponent<UISprite>().MakePixelPerfect();
				}

				if ( m_EventButton[ 0 ] != null ) {
					m_EventButton[ 0 ].SetActive( true );
				}
			}
            
			setNewIconActive();
			Init_MiniAchieveInfo();
		}
	}

	/// <summary>
	/// Decides whether the team-management tutorial should resume. With team tutorial 1 unfinished
	/// and 9 done, entries 87 to 95 are marked done, and it returns false if 15 is also done. With
	/// 10 unfinished and 16 done, entries 96 to 100 are marked done and it returns false. Otherwise
	/// it sets bTutoTeam, advances mission type 69 when active and calls InitLobbyPage, which opens
	/// team management after 0.5 s; only then does it return true.
	/// </summary>
	private bool Check_Tutorial(){
		if( !Util.TutorialMgr.GetInstance().IsTutorial( EnumList.eTUTORIAL.MENU_TEAM_1 ) ){

			if(Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_TEAM_9)){
				for(int i=0; i<9; i++){
					Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[87 + i] = true;
				}
				if(Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_TEAM_15))return false;
			}
			
            // 팀관리 Tutorial
            bTutoTeam = true;
            if( Data_Base.MissionData.GetInstance().Check_ActiveMissionTargetType( 69 ) ) {
                Data_Base.MissionData.GetInstance().SetMission_Progress( 69, 1, 0 );
                InitLobbyPage();
            }
            else {
                InitLobbyPage();
            }

            return true;
		}else if( !Util.TutorialMgr.GetInstance().IsTutorial( EnumList.eTUTORIAL.MENU_TEAM_10 ) ){

			if(Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_TEAM_16)){
				for(int i=0; i<5; i++){
					Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[96 + i] = true;
				}
				return false;
			}
			
			// 팀관리 Tutorial
			bTutoTeam = true;
			if( Data_Base.MissionData.GetInstance().Check_ActiveMissionTargetType( 69 ) ) {
				Data_Base.MissionData.GetInstance().SetMission_Progress( 69, 1, 0 );
				InitLobbyPage();
			}
			else {
				InitLobbyPage();
			}
			
			return true;
		}

		return false;

	}
    
    public void Set_ChrTouch()
    {
        // Only in icon view mode. The threshold is OPEN_SEVEN_DAY (20). Touches 1 to 19 call
        // TouchMaguDole on the batter or pitcher for the current page. The 20th resets the count,
        // swaps the page through Main3d_Play and adds one lobby-touch achievement step.
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eSTATE.ICON)
        {
            changePositonTouchCount++;
            if (changePositonTouchCount >= OPEN_SEVEN_DAY)
            {
                changePositonTouchCount = 0;
                Main3d_Play();
                AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_LOBBY_TOUCH, 1);
            }
            else
            {
                if (m_nPage == BATTER_VIEW)
                {
                    m_MenuBatter.GetComponent<MenuBatter>().TouchMaguDole();
                }
                else
                {
                    m_MenuPitcher.GetComponent<MenuPitcher>().TouchMaguDole();
                }
            }
        }
    }
    
    /// <summary>
    /// Page value that Set_ChrTouch routes to the batter; every other page value goes to the
    /// pitcher.
    /// </summary>
    private static int	BATTER_VIEW		= 0;
    
    private QuickMenuPopup	scpQuickMenu	= null;
    private bool		m_bStart		= false;
    /// <summary>
    /// Current lobby page; Main3d_Play only flips between 0 and 1.
    /// </summary>
    private int			m_nPage			= 0;
    /// <summary>
    /// Set by Check_Tutorial. While true, Set_LobbyPage schedules the team-management callback and
    /// returns before any popup state is chosen.
    /// </summary>
    private bool		bTutoTeam		= false;
    
    /// <summary>
    /// Indices into the quick menu's new-icon array used by SettingQuickMenuToggle; the array needs
    /// at least five entries to reach QUICK_MENU_BOOKPAGE.
    /// </summary>
    private	const int	QUICK_MENU_FRIND		= 0;
    private	const int	QUICK_MENU_MISSION		= 1;
    private	const int	QUICK_MENU_EQUIP		= 2;
    private	const int	QUICK_MENU_INVENTORY	= 3;
    private	const int	QUICK_MENU_BOOKPAGE		= 4;


    /// <summary>
    /// Handlers here that check m_bMenu_Btn_Flag stay blocked until the flag is cleared, which
    /// OnEnable does through this call.
    /// </summary>
    private void resetDupulicateTouchFlag()
    {
        Net_Data	net_data	= Net_Data.GetInstance ();
        net_data.SetButtonUnlock ();
        net_data.m_bCash_Btn_Flag		= false;
        net_data.m_bMenu_Btn_Flag		= false;
        net_data.m_bCard_Change_Flag	= false;
    }

    #region QuickMenu
    /// <summary>
    /// Turns one new-icon badge on or off and skips a null slot; scpQuickMenu itself must already
    /// be assigned.
    /// </summary>
    private void SettingQuickMenuToggle( int type, bool bActive )
    {
        if( scpQuickMenu.getNewIconObject()[ type ] != null ) {
            scpQuickMenu.getNewIconObject()[ type ].SetActive( bActive );
        }
    }
    #endregion

    /// <summary>
    /// Refreshes lobby badges from Net_Data and player data. Friend and inventory badges are only
    /// switched on here. Mission, book page and equipment badges are set to their current value
    /// either way.
    /// </summary>
    private void setNewIconActive()
    {
        int				i		= 0;
        float			qqq		= 0;
        float			rot		= 0;
        
        Net_Data		net_data			= Net_Data.GetInstance();
        UserInfo		user_info			= UserInfo.GetInstance();
        GameObject[]	m_questItemArr		= scpQuickMenu.getNewIconObject();

#region Bottom
        newIconTeamManagement.SetActive( net_data.m_bTeamNewIcon );
        newIconInnerTeamMgr.SetActive( net_data.m_bTeamNewIcon );
#endregion

#region Top
#region IconFreePlayerGet
        // Shows the free-player icon once any entry's start time minus the whole seconds since its
        // action time reaches zero or less. For example, start 300, action 100 and Time.time 450
        // give 300 - 350 = -50.
        for ( i = 0; i < net_data.m_PreeBuyData.Count; i ++ ) {
            qqq		= net_data.m_PreeBuyData[ i ].PreeBuyStartTime;
            rot		= net_data.m_PreeBuyData[ i ].PreeBuyActionTime;
            if ( qqq - ( int )( Time.time - rot ) <= 0 ) {
                iconFreePlayerGet.SetActive( true );
                break;
            }
        }
#endregion

        //Quick Menu - Friend
        if ( !Director.MenuDirector.GetInstance().m_bGuest ) {
            // Guests get no friend badge; otherwise a friend request or a stadium-explore flag
            // turns it on.
            if( net_data.m_bNewIcon_FriendReq || net_data.m_bNewIcon_StadiumExplore ) {
                SettingQuickMenuToggle( QUICK_MENU_FRIND, true );
            }
        }

        //Quick Menu - Item
        for ( i = 0 ;i < net_data.m_bNewIcon_HaveItem.Length; i ++ ) {
            // One owned item flagged new is enough to badge the inventory entry.
            if ( net_data.m_bNewIcon_HaveItem[ i ] ) {
                SettingQuickMenuToggle( QUICK_MENU_INVENTORY, true );
                break;
            }
        }

        //Quick Menu - Mision
        SettingQuickMenuToggle( QUICK_MENU_MISSION, Util.PlayerPrefabsDada.GetInstance().Get_MissionNewIconActive() );

        //Quick Menu - BookPage
        SettingQuickMenuToggle( QUICK_MENU_BOOKPAGE, PlayerData.GetInstance().GetEventBookCompleted() );

        //Quick Menu - Equipment
        SettingQuickMenuToggle( QUICK_MENU_EQUIP, net_data.m_bNewIcon_Equipment );

        //VIP 정보를 처음 받았다면 popup 창 띄워주기
        if(user_info.m_stUserInfo.stUseVip.nVersion != -1 &&
           user_info.m_stUserInfo.stUseVip.nMyGrade > 0 
           && user_info.m_stUserInfo.stUseVip.nMyGrade <= user_info.m_stUserInfo.stUseVip.nGrade.Count
           && !PlayerPrefs.HasKey ("FIRST_VIP_NOTICE")){
            // The VIP popup needs a known VIP version (not -1), a grade from 1 up to the grade
            // list's count, and no FIRST_VIP_NOTICE key. Storing the key here stops it from
            // showing again with the same local preferences. Other sounds stop before the VIP
            // sound plays.
            PlayerPrefs.SetInt("FIRST_VIP_NOTICE",0);
            Sound_Control.GetInstance().Stop_Sound();
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
            PopupBox.GetInstance().SetPopupBox_VIP(EnumList.eVIP_POPUPBOX_TYPE.FIRST, true );

        }
#endregion
    }

    /// <summary>
    /// Maps a new-icon type to a sprite name: 1 and 5 share the plain big icon, 2 to 4 pick
    /// variants, and any other index gives an empty name.
    /// </summary>
    private string Set_Main_NewIcon_Sprite( int index )
    {
        switch( index ) {
        case 1 : return "common_new_icon_big"; 
        case 2 : return "common_new_icon_big_hot";
        case 3 : return "common_new_icon_big_buf";
        case 4 : return "common_new_icon_big_exp";
        case 5 : return "common_new_icon_big";
        default : return string.Empty; 
        }
    }

    #region PopupStatus
    /// <summary>
    /// Current step of the lobby popup chain that Update advances. Opening steps use multiples of
    /// ten and their end steps add one. Most end steps do nothing in UpdatePopupStatus, so the
    /// chain waits there until something else moves it; onResume handles END_MARBLE_POP.
    /// </summary>
    private			int				m_nPopupStatus				= NO_POPUP;
    public const	int				NO_POPUP					= 0;
    public const	int				OPEN_MARBLE_POP				= 10;
    public const	int				END_MARBLE_POP				= 11;
    public const	int				OPEN_SEVEN_DAY				= 20;
    public const	int				END_SEVEN_DAY				= 21;
    public const	int				OPEN_ATTENDANCE				= 30;
    public const	int				END_ATTENDANCE				= 31;
    public const	int				OPEN_DAILY_ATTENDANCE		= 40;
    public const	int				END_DAILY_ATTENDANCE		= 41;
    public const	int				OPEN_EVENT					= 50;
    public const	int				END_EVENT					= 51;
    public const    int             OPEN_GUERRILA_POPUP         = 60;
    public const    int             END_GUERRILA_POPUP          = 61;
    public const	int				GO_TO_TEAM_MGR				= 1;
    // The new-mission popup waits in the daily state, which the chain holds without a step.
    public static class POPUP_STATUS { public const int E_NEW_MISSION = OPEN_DAILY_ATTENDANCE; }
    public static class VIEWMODE { public const UIManager.eMANU MAINLOBBY = UIManager.eMANU.LOBBY; }

    /// <summary>
    /// Deck data cached on first use by CallBackSetDeck or Button_SetDeck; later calls reuse the
    /// cached array without reading PlayerData again.
    /// </summary>
    private  Data_Base.setDeckInfo[]m_setdeckData		= null;
    /// <summary>
    /// Touch counter for Set_ChrTouch, reset to zero at the 20th touch.
    /// </summary>
    private  int					changePositonTouchCount	= 0;
    
#region ComponentInGame
    public GameObject 				m_MainLobbyPage;
    public GameObject 				m_Menu;
    public GameObject 				objEvent;
	public GameObject 				m_QuickMenuPopup;
	public GameObject				teammMode;
	
	public Animator					mainUIAnimator;
	public Animator					statiumAnimator;
    
    public GameObject				iconFreePlayerGet;
    
    public GameObject 				newIconVS;
    public GameObject 				newIconSingle;
    public GameObject				newIconTeamManagement;
	public GameObject 				newIconInnerTeamMgr;
	public GameObject 				m_BuffAnchor;
    
    public GameObject				lobbyTouchBox;
    
    /// <summary>
    /// Tabs toggled as a group by hideTabs.
    /// </summary>
    public GameObject[] 			toogleHideTab		= null;
    
    /// <summary>
    /// Lobby event buttons by index, as the methods below use them: 0 seven-day, 1 lucky roulette,
    /// 2 guerrilla, 3 event card. Update stacks the active ones.
    /// </summary>
    public GameObject[] 			m_EventButton		= null;
    
    /// <summary>
    /// Set in Start from MainMenu; Active3DCharacter can refill the batter and pitcher by scene
    /// name.
    /// </summary>
    private GameObject 				m_MenuBatter		= null;
    private GameObject 				m_MenuPitcher		= null;
    private GameObject 				m_MenuDefender		= null;

	public UserGradeNotice			m_UserGradeNotice;

	/// <summary>
	/// Set when team management opens; from then on Init_MiniAchieveInfo keeps the mini mission
	/// hidden.
	/// </summary>
	private bool					m_bTeamPage			= false;
	public GameObject				m_PvPToken;
	public UILabel					m_PvPTokenLabel;

	public UILabel[]				lb_TeamManagement;
	public UISprite[]				spr_Icons;
	/// <summary>
	/// When true, the next Update restacks the active event buttons and clears the flag.
	/// </summary>
	private bool					isAlignRightIcon;
    #endregion
    
    /// <summary>
    /// True until OnEnable settles the tutorial path. While true, the attendance, seven-day and
    /// event steps and the icon refresh stay idle.
    /// </summary>
    private bool 					bTuto				= true;
	/// <summary>
	/// Lets CallBackTeamManagementBtn play its sound; that method resets it to true on every call.
	/// </summary>
	private bool					m_bSound			= true;
    #endregion
    
    #region InitLobbyPage
    /// <summary>
    /// Entry point used by OnEnable and Check_Tutorial; it only forwards to Set_LobbyPage.
    /// </summary>
    public void InitLobbyPage()
    {
        Set_LobbyPage();
	}

	/// <summary>
	/// Moves the chain only if it is already running. Once the status is NO_POPUP, calls here are
	/// ignored. OpenMarblePop can pass OPEN_SEVEN_DAY because the status is END_MARBLE_POP at that
	/// moment.
	/// </summary>
	public void SetPopupStatus( int type )
	{
		if ( m_nPopupStatus != NO_POPUP ) {
			m_nPopupStatus		= type;
		}
	}

	/// <summary>
	/// With set true the status is forced, the only way these setters can start the chain from
	/// NO_POPUP; with false it behaves like the one-argument form.
	/// </summary>
	public void SetPopupStatus( int type, bool set )
	{
		if ( set ) {
			m_nPopupStatus		= type;
		} else {
			if ( m_nPopupStatus != NO_POPUP ) {
				m_nPopupStatus	= type;
			}
		}
	}

    #region UpdatePopupStatus
	/// <summary>
	/// Shows the marble popup and its notice, then moves to END_MARBLE_POP and straight on to
	/// OPEN_SEVEN_DAY in the same call, so the next frame runs the seven-day step.
	/// </summary>
	private void OpenMarblePop()
	{
		SeldeTraMarblePopManager		marblepop	= SeldeTraMarblePopManager.GetInstance();
		
		marblepop.ShowPopupView( eSeldeTraMarblePop_LocationType.LocType_Main, false );
		marblepop.ShowNoticeView( eSELDETRAMarblePop_NoticeLocType.NoticeLocType_InGame, BpTextResourceManager.GetInstance()
		                         .GetStringWithKey( "Menu_Download_text0" ) );

		SetPopupStatus( END_MARBLE_POP );
		SetPopupStatus( OPEN_SEVEN_DAY );
	}

    /// <summary>
    /// With the seven-day check on and bTuto false, nTodayCheck 1 flags the login request, parks at
    /// END_SEVEN_DAY and requests the type 0 or platinum attendance info. Any other nTodayCheck
    /// moves to OPEN_ATTENDANCE. With bTuto true nothing changes and the step repeats next frame.
    /// With the check off, button 0 is hidden and the chain goes to attendance.
    /// </summary>
    private void OpenSevenDayMiracle()
    {
        if ( Net_Data.GetInstance().m_bSevenDaysCheck ) {
            if ( !bTuto ) {
				if ( Net_Data.GetInstance().nTodayCheck == 1 ) {
					Net_Data.GetInstance().m_nSevenDays_Login_Req	= true;

					SetPopupStatus( END_SEVEN_DAY );
					
					if ( Net_Data.GetInstance().m_sevendaysType == 0 ) {
						Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.LOGIN_EVENTATDINFO );
					} else {
						Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.LOGIN_EVENTATDINFO_PLATINUM );
					}
				} else {
					SetPopupStatus( OPEN_ATTENDANCE );
				}
            }
        } else {
            m_EventButton[ 0 ].SetActive( false );
            SetPopupStatus( OPEN_ATTENDANCE );
        }
    }
    
    /// <summary>
    /// Acts only after team tutorial 15 is done; before that the status stays OPEN_ATTENDANCE and
    /// the step repeats each frame. With nTodayCheck 1, attend types 0 and 2 show the attendance
    /// box. Type 1 shows the retry box once, clearing bNoneSelect, or else the seven-day box. Other
    /// types skip to OPEN_EVENT.
    /// </summary>
    private void OpenAttendance()
    {
		if ( Util.TutorialMgr.GetInstance().IsTutorial( EnumList.eTUTORIAL.MENU_TEAM_15 ) ) {
			if ( Network_Web.Net_Data.GetInstance().nTodayCheck == 1 ) {
				switch( UserInfo.GetInstance().m_stUserInfo.nAttendType ) {
					case 0:
						PopupBox.GetInstance().SetAttendanceBox();
						SetPopupStatus( END_ATTENDANCE );
						break;
					case 1:
						if ( UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect ) {
							PopupBox.GetInstance().SetAttendanceRetryBox();
							UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = false;
						} else {
							PopupBox.GetInstance().SetSevenDayAttendBox();
						}
						SetPopupStatus( END_ATTENDANCE );
						break;
                    case 2:
                        PopupBox.GetInstance().SetAttendanceBox();
                        SetPopupStatus(END_ATTENDANCE);
                        break;
					default:
						SetPopupStatus( OPEN_EVENT );
						break;
				}
			} else {
				// On other days only a pending no-selection matters. Type 1 shows the retry box
				// and clears the flag, type 2 shows the attendance box without clearing it, and
				// everything else goes to OPEN_EVENT.
				switch( UserInfo.GetInstance().m_stUserInfo.nAttendType ) {
					case 1:
						if ( UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect ) {
							PopupBox.GetInstance().SetAttendanceRetryBox();
							UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = false;

							SetPopupStatus( END_ATTENDANCE );
						} else {
							SetPopupStatus( OPEN_EVENT );
						}
						break;
			case 2:
						if ( UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect ) {
							PopupBox.GetInstance().SetAttendanceBox();
							SetPopupStatus( END_ATTENDANCE );
						} else {
							SetPopupStatus( OPEN_EVENT );
						}
						break;
					default:
						SetPopupStatus( OPEN_EVENT );
						break;
				}
			}
			
		}

		// This method is only reached from OPEN_ATTENDANCE, so END_ATTENDANCE here means a box was
		// shown in this call; that advances mission type 69 when it is active.
		if ( m_nPopupStatus == END_ATTENDANCE && Data_Base.MissionData.GetInstance().Check_ActiveMissionTargetType( 69 ) ) {
			Data_Base.MissionData.GetInstance().SetMission_Progress( 69, 1, 0 );
		}
    }


    /// <summary>
    /// Idle while bTuto is true, so the step repeats. On the lobby frame type 19, a pending monthly
    /// reward sets m_nMonthEventState to 1 and replaces the received-gift list with one gift of
    /// type 8, index m_nMonthEventMaguball, count 1. That gift is shown before the event popup is
    /// activated.
    /// </summary>
    private void OpenEvent()
    {
        if( !bTuto ) {
			if ( Frame_Top.GetInstance().m_nMainType == 19 ) {
				if ( UserInfo.GetInstance().IsMonthEventGetReward() ) {
					UserInfo.GetInstance().m_nMonthEventState		= 1;

					Net_Data.GetInstance().m_RecvGiftList.Clear();
					ST_GIFT_INFO	Gift			= new ST_GIFT_INFO ();
					Gift.Clear ();
					Gift.nType						= 8;
					Gift.nIndex						= UserInfo.GetInstance().m_nMonthEventMaguball;
					Gift.nCount						= 1;
					Net_Data.GetInstance().m_RecvGiftList.Add( Gift );
					
					PopupBox.GetInstance().Set_ItemAcquireBox( Net_Data.GetInstance().m_RecvGiftList,
					                                                                             EnumList.eITEM_ACQUIRE.MONTH_EVENT,
					                                                                             200,
					                                                                             3800,"", null );
				}
				Util.Utility.GetInstance().Active_EventPopup( 0 );
			}

            // With no event popup open the chain goes on to the guerrilla step; otherwise it parks
            // at END_EVENT.
            if ( !Net_Data.GetInstance().m_OpenEventPopup ) {
				SetPopupStatus( OPEN_GUERRILA_POPUP );
			} else {
				SetPopupStatus( END_EVENT );
			}
        }
    }

	/// <summary>
	/// Called every frame by Update. Each opening step does its work and moves the status.
	/// END_GUERRILA_POPUP ends the chain by returning to NO_POPUP, after which the one-argument
	/// SetPopupStatus has no effect.
	/// </summary>
	private void UpdatePopupStatus()
	{
		switch( m_nPopupStatus ) {
		case OPEN_MARBLE_POP:	OpenMarblePop();	break;
		case END_MARBLE_POP:						break;
		case OPEN_SEVEN_DAY:	OpenSevenDayMiracle();	break;
		case END_SEVEN_DAY:							break;
		case OPEN_ATTENDANCE:	OpenAttendance();		break;
		case END_ATTENDANCE:						break;
		case OPEN_DAILY_ATTENDANCE:					break;
		case END_DAILY_ATTENDANCE:					break;
		case OPEN_EVENT:		OpenEvent();		break;
		case END_EVENT:								break;
        // After the guerrilla lobby check the right-side event buttons are restacked on the next
        // Update.
        case OPEN_GUERRILA_POPUP:
            MissionGuerrilla.GetInstance().Check_GuerrillaLobby();
            SetPopupStatus( END_GUERRILA_POPUP );

			isAlignRightIcon = true;
			break;
            
        case END_GUERRILA_POPUP:
            SetPopupStatus( NO_POPUP );
            break;
		}
	}
    #endregion

    #region Stop | Resume
    public void onPause()
    {
    }

    /// <summary>
    /// Resuming while parked at END_MARBLE_POP moves straight to the seven-day step by direct
    /// assignment; other states are left alone.
    /// </summary>
    public void onResume()
    {
        switch( m_nPopupStatus )
        {
        case OPEN_MARBLE_POP:	break;
        case END_MARBLE_POP:	m_nPopupStatus = OPEN_SEVEN_DAY;	break;
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Resets the chain and chooses its first step, assigning the status directly and so bypassing
    /// the NO_POPUP guard in SetPopupStatus. While bTutoTeam is set it only schedules
    /// CallBackTeamManagementBtn after 0.5 s and returns, leaving the status at NO_POPUP.
    /// </summary>
    public void Set_LobbyPage()
    {

        
        Indicator.GetInstance().setMainVisible( true );
        
        m_nPopupStatus			= NO_POPUP;
        Net_Data		net_data			= Net_Data.GetInstance();

        // 팀 관리 튜토리얼일 때 확인
		
        if ( bTutoTeam ) { 
            Invoke( "CallBackTeamManagementBtn" , 0.5f );
            return;
        }
        if ( !net_data.directMoveOhterMenu ) {
            // 오늘 출석 했는지 + 친구 추천인지 요청 
            Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_LOBBYCHECK );

        }
        
        net_data.m_bLeagueSaveFlag		= true;//re Download Flag For Mini Stadium
        LeftPromotion();//check left promotion

		// Outside the tutorial, on a day with nTodayCheck 0, a completed event book takes priority
		// over an achievement-success notice; at most one notice box is shown.
		if ( !bTuto ) {
			Menu_WeekReward.GetInstance().Init_WeekReward();
			if ( Network_Web.Net_Data.GetInstance().nTodayCheck == 0 ) {
				if ( PlayerData.GetInstance().GetEventBookCompleted() ) {
					PopupBox.GetInstance().SetTutorialNoticeBox( 3 );
					AchieveManager.instance.UpdateProgress( EnumList.eACHIEVE.COLLECT_PLAYEREVENT, 0, 1 );
				} else if ( AchieveManager.instance.Check_AchieveSuccessView() ) {
					PopupBox.GetInstance().SetTutorialNoticeBox( 0 );
				}
			}
		}

        // The first lobby visit starts at the marble popup unless in tutorial or the seven-popup
        // tutorial has ended. Later visits skip the marble step and start at OPEN_SEVEN_DAY. A
        // direct move to another menu shows no popups and opens team management when
        // directMenuType is 1.
        if ( net_data.FirstLobbyCheck ) {
            if( !bTuto ) {
                if ( !net_data.m_sevenPopupToturialEnd ) {
					m_nPopupStatus			= OPEN_MARBLE_POP;
                } else {
					m_nPopupStatus			= NO_POPUP;
                }
            } else {
				m_nPopupStatus			= NO_POPUP;
            }
			
			net_data.FirstLobbyCheck	= false;
        } 
		else {
			if ( net_data.directMoveOhterMenu ) {
				m_nPopupStatus			= NO_POPUP;

				if ( net_data.directMenuType == 1 ) {
					CallBackTeamManagementBtn();
				}
			} else {
				if ( !Net_Data.GetInstance().m_sevenPopupToturialEnd ) {
					m_nPopupStatus		= OPEN_SEVEN_DAY;
				} else {
					m_nPopupStatus		= NO_POPUP;
				}
			}

			net_data.directMoveOhterMenu	= false;
		}

		// Unless the last in-game result was a battle, it is reset to lobby and the indicator
		// shown at the top of this method is hidden again.
		if ( UIManager.ViewManager.GetInstance().m_nInGameResult != UIManager.eMANU.BATTLE ) {
			UIManager.ViewManager.GetInstance().m_nInGameResult		= UIManager.eMANU.LOBBY;
			Indicator.GetInstance().setMainVisible( false );
		}
    }

    // 2014.08.27 -> EventCardPopup
    public void EventCardPopup() {
        PopupBox.GetInstance().SetEventCardPopup();
    }

	public void EnableLuckyRoullet(bool bEnable)
	{
		m_EventButton[ 1 ].SetActive( bEnable );
	}
    
    #region Callback
    #region Event_Request
    /// <summary>
    /// Requests the friend request and recommend list whatever value the popup passes.
    /// </summary>
    private void EventBoxYes( int value )
    {
        Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST );
    }
    #endregion
    #endregion
    
    /// <summary>
    /// Restacks only the active event buttons from the top, 55 units apart at x -36, skipping null
    /// slots. With buttons 0 and 2 active and 1 hidden, button 0 goes to y 80 and button 2 to y 25.
    /// </summary>
    void Update()
    {
		UpdatePopupStatus();
		
		if( isAlignRightIcon ) {
			int activeEvnet = 0;
			for ( int i = 0 ; i < m_EventButton.Length ; i ++ ) {
				if( (m_EventButton[i] != null) &&  m_EventButton[ i ].activeSelf ) {
					m_EventButton[ i ].transform.localPosition	= new Vector3(-36, 80 - (55 * activeEvnet) );
					++ activeEvnet;
				}
			}
			
			isAlignRightIcon			= false;
		}
    }
	
	public void SetAlignRightIcon()
	{
		isAlignRightIcon				= true;
	}


    #region Main3d
    /// <summary>
    /// Flips between page 0 and 1 and picks the stadium animation. 0 to 1 gives 1000 or 1010, and 1
    /// to 0 gives 2000 or 2010, since integer Random.Range(0, 2) returns 0 or 1. Any other page
    /// value keeps the page and sends 0. The page is stored in the director and in the VIEW
    /// preference.
    /// </summary>
    public void Main3d_Play()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF06);

        int tstnum				= 0;
        switch( m_nPage )
        {
        case 0 :	m_nPage		= 1;	tstnum = 1000 + Random.Range(0, 2) * 10;	break;
        case 1 :	m_nPage		= 0;	tstnum = 2000 + Random.Range(0, 2) * 10;	break;
        }

        MainMenu.GetInstance().SetChangeStadiumAni( tstnum );	
        
        Director.MenuDirector.GetInstance().m_nLobbyPage			= m_nPage;
        PlayerPrefs.SetInt( "VIEW", m_nPage );
    }
    #endregion
    
    /// <summary>
    /// OnEnable calls this after m_nPage is loaded, so the VIEW preference saved here matches the
    /// director's page.
    /// </summary>
    public void CallBackIsPlaying()
    {
		m_Menu.SetActive( true );
		
		PlayerPrefs.SetInt( "VIEW", m_nPage );
		
		m_bStart			= true;
    }

    /// <summary>
    /// Fills the batter and pitcher references by scene object name when either one is missing;
    /// both are reassigned together.
    /// </summary>
    public void Active3DCharacter( bool bBatter, bool bPitcher )
    {
		if ( m_MenuBatter == null || m_MenuPitcher == null ) {
			m_MenuBatter		= GameObject.Find( "Batter_middle" );
			m_MenuPitcher		= GameObject.Find( "Pitcher_middle" );
		}
    }
    
    #region QuickMenu Touchs
	public void TouchMaguDole()
	{
		if ( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eSTATE.ICON ) {
			Set_ChrTouch();
		}
	}

	public void CallbackMixFormula()
	{
	}
    #endregion
	
	/// <summary>
	/// Sets team page 5 and switches to the card mix view without taking the menu lock.
	/// </summary>
	public void CallBackMixBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);
		Indicator.GetInstance().Active();
		Card_Utill.GetInstance().m_nTeamPage		= 5;
		UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.CARDMIX );
	}
	
	/// <summary>
	/// Ignored while the menu lock is held; takes the lock before switching to the item view.
	/// </summary>
	public void CallBackItemBtn()
	{
		if ( Net_Data.GetInstance().m_bMenu_Btn_Flag ) {
			return;
		}

		Net_Data.GetInstance().m_bMenu_Btn_Flag		= true;
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18 );
		Indicator.GetInstance().Active();
		UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.ITEM );
	}
	
	/// <summary>
	/// Marks this as a non-shop entry and requests the player list; no view change happens in this
	/// method.
	/// </summary>
	public void CallBackScoutBtn()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18 );
        Director.MenuDirector.GetInstance().m_bShopPage			= false;
		Indicator.GetInstance().Active();
		Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_PLAYERLIST );
	}
    
    public void CallBackTodayPlayer()
    {
        Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18 );
        Indicator.GetInstance().Active();
        Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO );
    }
	
	/// <summary>
	/// Loads the deck of the user's current league team on first use and reuses it afterwards;
	/// unlike Button_SetDeck it does not take the menu lock.
	/// </summary>
	public void CallBackSetDeck()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		
		if ( m_setdeckData == null ) {
			m_setdeckData	= PlayerData.GetInstance().m_LeagueTeam[ Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx ].Get_SetDeck();
		}
		PopupBox.GetInstance().SetSetDeckPopupBox( m_setdeckData, false, null );
	}
	
	/// <summary>
	/// Opens the team-management panel, hides the lobby tabs and sets m_bTeamPage. A pending
	/// grade-up retry shows the retry box and returns before the top frame switches to type 25. The
	/// first batter entry is checked first, then the first pitcher entry.
	/// </summary>
	public void CallBackTeamManagementBtn()
	{
		if ( m_bSound ) {
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		}
		m_bSound		= true;

		teammMode.SetActive(true);
		hideTabs( false );

		m_bTeamPage				= true;
		// When the batter list exists, both first entries are checked here; the pitcher list is
		// checked alone only when the batter list is null.
		if ( Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat != null )
		{
			if ( Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[ 0 ] != null )
			{
				PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
			}
				
			if ( Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[ 0 ] != null )
			{
				PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
			}
		}
		else if ( Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit != null )
		{
			if ( Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[ 0 ] != null )
			{
				PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
			}
		}
		
	
		Frame_Top.GetInstance().InitFrameTop( 25 );
	}
	
	/// <summary>
	/// Takes the menu lock through enableIndicator, then loads saved match data to see whether an
	/// auto-saved match belongs to this user. A yes/no popup routed to TutorialYesOrNo3 appears
	/// when the shop tutorial is unfinished, nSlot minus 10 exceeds the owned player count (40
	/// slots, 25 players: 30 &gt; 25) and there is no auto-save. Otherwise it opens the team view
	/// on page 1.
	/// </summary>
	public void cbInnerChangePlayer() {
		if ( !enableIndicator() ) {
			return;
		}

		bool autoSaveFlag										= false;

		GameManager.MatchManager.GetInstance();
		File_Mgr.SaveLoad.instance.Load_data();
		if ( GameManager.MatchManager.GetInstance().matchInfo != null && GameManager.MatchManager.GetInstance().matchInfo.bSaveMode
		    && GameManager.MatchManager.GetInstance().matchInfo.nUserSeq == UserInfo.GetInstance().m_stUserInfo.nUserSeq ) {
			autoSaveFlag										= true;
		}

		if( (!TutorialMgr.GetInstance().IsTutorial( EnumList.eTUTORIAL.MENU_SHOP_1 ) &&
		    (UserInfo.GetInstance().m_stUserInfo.nSlot - 10 > PlayerData.GetInstance().m_stHavePlayer.count)) && !autoSaveFlag )
		{
			string text		= BpTextResourceManager.GetInstance().GetStringWithKey( "Tutorial_Skip_Popup_Text2" );
			
            PopupBox.GetInstance().SetPopupBox_TypeFree(  EnumList.eP_F.YES_NO_CLOSE,
			                                                                             EnumList.eP_F_SUB.NONE,
			                                                                             EnumList.eP_F_ICON.CAUTION,
			                                                                             "", text, TutorialYesOrNo3, -1,
			                                                                             3300,
			                                                                             -500, null );
		} else {
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18 );
			Director.MenuDirector.GetInstance().m_nLevelUpPage = 0;
			Card_Utill.GetInstance().m_nTeamPage		= 1;
			UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.TEAM );
		}
	}
	
	/// <summary>
	/// Equipment and compose set their team page before handing off to the quick menu's own
	/// handlers.
	/// </summary>
	public void cbInnerManagePlayerEquipment() {
		Card_Utill.GetInstance().m_nTeamPage		= 3;
		scpQuickMenu.cbEquip();
	}
	
	public void cbInnerComposePlayer() {
		Card_Utill.GetInstance().m_nTeamPage		= 2;
		scpQuickMenu.cbCompose();
	}
	
	/// <summary>
	/// Level-up, grade-up and evolution share team page 1 and differ only in select-player tab 0, 1
	/// or 2 before the select-player box opens.
	/// </summary>
	public void cbInnerPlayerLevelUp() {
		Card_Utill.GetInstance().m_nTeamPage		= 1;
        Card_Utill.GetInstance().m_nSelectPlayerTab		= 0;
        PopupBox.GetInstance().SetSelectPlayerBox();
	}
	
	public void cbInnerPlayerGradeUp() {
		Card_Utill.GetInstance().m_nTeamPage		= 1;
        Card_Utill.GetInstance().m_nSelectPlayerTab		= 1;
        PopupBox.GetInstance().SetSelectPlayerBox();
	}

	public void cbInnerEvolutionPlayer() {
		Card_Utill.GetInstance().m_nTeamPage		= 1;
        Card_Utill.GetInstance().m_nSelectPlayerTab		= 2;
        PopupBox.GetInstance().SetSelectPlayerBox();
	}
	
	/// <summary>
	/// Under the shared menu lock, shop entry clears shop start slot 1 and resets the in-app market
	/// id before switching view.
	/// </summary>
	public void CallBackShopBtn()
	{
		if ( Net_Data.GetInstance().m_bMenu_Btn_Flag ) {
			return;
		}
		Net_Data.GetInstance().m_bMenu_Btn_Flag		= true;

		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18 );
        Director.MenuDirector.GetInstance().m_bShopPage				= true;
		Indicator.GetInstance().Active();
        Director.MenuDirector.GetInstance().m_nShopStart[ 1 ]			= -1;

		// 캐시샵 or 골드샵 진입시 Reset
		Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.NotDefined;
        UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.SHOP );
	}

	/// <summary>
	/// Leaves the team panel, sets the top frame and drives mainUIAnimator through its menuflag
	/// integer, which callers pass as 0 for VS and 1 for single play.
	/// </summary>
	private void SetGoToMenuAni( EnumList.eFRAME_TOP_TYPE type, int uiAniNum, int cameraAniNum )
	{
		teammMode.SetActive( false );
		Frame_Top.GetInstance().InitFrameTop( (int)type );
		mainUIAnimator.enabled		= true;
		mainUIAnimator.SetInteger( "menuflag", uiAniNum );
	}

	/// <summary>
	/// Left and right mode buttons differ only in mode select page 1 or 2 and their target view.
	/// </summary>
	public void CallBackLeftModeBtn()
	{
		if ( Net_Data.GetInstance().m_bMenu_Btn_Flag ) {
			return;
		}
        Director.MenuDirector.GetInstance().m_nModeSelectPage			= 1;
		Net_Data.GetInstance().m_bMenu_Btn_Flag		= true;

		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );

		UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.MODESELECT1 );
	}

	public void CallBackRightModeBtn()
	{
		if ( Net_Data.GetInstance().m_bMenu_Btn_Flag ) {
			return;
		}
        Director.MenuDirector.GetInstance().m_nModeSelectPage			= 2;
		Net_Data.GetInstance().m_bMenu_Btn_Flag		= true;

		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );

		UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.MODESELECT2 );
	}

	public void CallBackVSMode()
	{
		// Mode select page 2 is shared with the inner VS callbacks below.
		SetGoToMenuAni( EnumList.eFRAME_TOP_TYPE.MAIN_MODE_VS, 0, 4 );
		Director.MenuDirector.GetInstance().m_nModeSelectPage				= 2;
		hideTabs( false );

        m_UserGradeNotice.Set_Honor();
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
	}

	public void CallBackPlayGameMode()
	{	
        Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		SetGoToMenuAni( EnumList.eFRAME_TOP_TYPE.MAIN_MODE_SINGLE, 1, 5 );
		hideTabs( false );
        m_UserGradeNotice.Set_User();
	}

	/// <summary>
	/// PvP league states 1 and 2 stop here with a popup; only state 1 can go on to PvP, through the
	/// popup's OK callback.
	/// </summary>
	public void callbackInnerNormalVS(){

		Director.MenuDirector.GetInstance().m_nModeSelectPage				= 2;
		if(CheckPvPLeagueFlag())return;
		GotoPvPMode();
	}
    public void callbackInnerHomerunVS(){
		// Checks the menu lock without taking it.
		if ( Net_Data.GetInstance().m_bMenu_Btn_Flag ) 
			return;
			
		Director.MenuDirector.GetInstance().m_nModeSelectPage				= 2;
		MethodsManager.GetInstance().BattleHomerunSelect();
	}

	
	/// <summary>
	/// Takes the menu lock and sets send parameter 0 to "1". If any league team slot below
	/// m_nMaxTeam is null, league info is requested instead of opening the single season page; the
	/// loop checks every slot without stopping early.
	/// </summary>
	public void callbackInnerNormalSingle(){
		Network_Web.Net_Data net_data_manager = Network_Web.Net_Data.GetInstance();
        if ( net_data_manager.m_bMenu_Btn_Flag ) {
            return;
        }
        net_data_manager.m_bMenu_Btn_Flag		= true;
        Indicator.GetInstance().setMainVisible( true );
        Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );
        net_data_manager.m_sendparam[ 0 ]		= string.Format( "1" );

        int teamIndex = 0;
        bool checkLeague = false;

        for( teamIndex = 0; teamIndex < Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxTeam; ++teamIndex )
        {
            if( Data_Base.PlayerData.GetInstance().m_LeagueTeam[teamIndex] == null )
                checkLeague = true;
        }
        
        if( checkLeague )
        {
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.RANK_LEAGUEINFO);
        }
        else
        MethodsManager.GetInstance().GoSingleSeasonPage();
	}

    /// <summary>
    /// Sets result mode 2 and no network game before the tutorial check in playHomerunMode; the
    /// lock is only checked here, and TutorialYesOrNo takes it.
    /// </summary>
    public void callbackInnerHomerunSingle()
	{
        Network_Web.Net_Data	net_data_manager	= Network_Web.Net_Data.GetInstance();
        if ( net_data_manager.m_bMenu_Btn_Flag ) {
            return;
        }
        Director.MenuDirector.GetInstance().m_nResultMode		= 2;
        Director.MenuDirector.GetInstance().m_networkGame		= EnumList.HR_ONLINEGAME.NONE;
		playHomerunMode();
	}

    /// <summary>
    /// With challenge tutorial 19 unfinished, asks whether to take it and routes the answer to
    /// TutorialYesOrNo; otherwise selects the single homerun game directly.
    /// </summary>
    private void playHomerunMode()
    {
        if ( !Util.TutorialMgr.GetInstance().IsTutorial( EnumList.eTUTORIAL.MENU_CAHLLENGE_19 ) )
        {
            string text		= BpTextResourceManager.GetInstance().GetStringWithKey( "Tutorial_Skip_Popup_Text5" );

            PopupBox.GetInstance().SetPopupBox_TypeFree(  EnumList.eP_F.YES_NO_CLOSE,
                                                                                            EnumList.eP_F_SUB.NONE,
                                                                                            EnumList.eP_F_ICON.CAUTION,
                                                                                            "", text, TutorialYesOrNo, -1,
                                                                                            3300,
                                                                                            -500, null );
        }
        else
        {
            MethodsManager.GetInstance().SingleHomerunSelect();
        }
    }

	/// <summary>
	/// Same pattern for battle mode with challenge tutorial 24 and TutorialYesOrNo2. The direct
	/// path takes the lock, hides the tabs and runs the battle-mode ranking check.
	/// </summary>
	public void callbackInnerBattleSingle()
	{
        if ( Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag )
		{
            return;
        }
        
        if ( !Util.TutorialMgr.GetInstance().IsTutorial( EnumList.eTUTORIAL.MENU_CAHLLENGE_24 ) ) {
            string text		= BpTextResourceManager.GetInstance().GetStringWithKey( "Tutorial_Skip_Popup_Text4" );
			
            PopupBox.GetInstance().SetPopupBox_TypeFree(  EnumList.eP_F.YES_NO_CLOSE,
			                                                                               EnumList.eP_F_SUB.NONE,
			                                                                               EnumList.eP_F_ICON.CAUTION,
			                                                                               "", text, TutorialYesOrNo2, -1,
			                                                                               3300,
			                                                                               -500, null );
        } else {
            Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag		= true;
            Indicator.GetInstance().setMainVisible( true );
            hideTabs(false);
            Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );
            
            Menu_RankingCheck.GetInstance().Init_RankingCheck( EnumList.GAMEMODE_TYPE.BATTLE_MODE );
        }
    }
	
	/// <summary>
	/// Clears the return-to-stage flag, takes the lock, closes any tutorial popup and requests the
	/// challenge base info; TutorialEvent reuses this for answer 1.
	/// </summary>
	public void callbackInnerChallangeSingle()
	{
		if (Net_Data.GetInstance().m_bMenu_Btn_Flag) {
			return;
		}
		
		Director.MenuDirector.GetInstance().m_bChallengeReturnStageInfo	= false;
		Net_Data.GetInstance().m_bMenu_Btn_Flag							= true;
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);

		Util.TutorialMgr.GetInstance().ClosePop();
		Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO );
	}
    
    /// <summary>
    /// Creates the shared promotion web view once; later calls find Net_Data.webView set and do
    /// nothing. The view is enabled but its object is left inactive, positioned in screen-relative
    /// units.
    /// </summary>
    public void LeftPromotion()
    {
        if ( Network_Web.Net_Data.GetInstance().webView == null ) {
            Network_Web.Net_Data.GetInstance().webView = new GameObject();
            
            Network_Web.Net_Data.GetInstance().webView.name	= string.Format( "ShopWebView_{0:00}", 0 );
            Network_Web.Net_Data.GetInstance().webView.AddComponent<BpWebViewUnit>();
            
            Network_Web.Net_Data.GetInstance().web							= Network_Web.Net_Data.GetInstance().webView.GetComponent<BpWebViewUnit>();

			// WebView Position Adjust
			float webTempValue												= Screen.width * 17.0f
				/ ( Screen.height * 800.0f );
			// CenterY is -(width*17)/(height*800); on a 1280 by 720 screen that is -21760/576000,
			// about -0.038.
			Network_Web.Net_Data.GetInstance().web.CenterX					= -0.356875d;
			Network_Web.Net_Data.GetInstance().web.CenterY					= -webTempValue;
			
			Network_Web.Net_Data.GetInstance().web.Width					= 0.23749999701976776d;
			
			// Height is 370*width/(800*height); at 1280 by 720, 720/(1280/800) is 450 and 370/450
			// is about 0.82.
			float webTempValue2												= 370.0f / 
				( Screen.height / ( Screen.width / 800.0f ) );
			Network_Web.Net_Data.GetInstance().web.Height					= webTempValue2;

			Network_Web.Net_Data.GetInstance().web.URL						= Game_Setting.Get_BannerUrl() ;
			
			Network_Web.Net_Data.GetInstance().web.SetEnableWebView( true );
			Network_Web.Net_Data.GetInstance().webView.SetActive( false );
        }
    }
	
	/// <summary>
	/// Uses the same type 0 or platinum request choice as OpenSevenDayMiracle, but sets the
	/// button-open flag instead of the login flag.
	/// </summary>
	public void CallBack_SevenDay_Btn()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );
		Indicator.GetInstance().Active();
		Network_Web.Net_Data.GetInstance().m_nSevenDays_btn_open	= true;

		if ( Network_Web.Net_Data.GetInstance().m_sevendaysType == 0 ) {
			Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.LOGIN_EVENTATDINFO );
		} else {
			Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.LOGIN_EVENTATDINFO_PLATINUM );
		}
	}

	public void CallBack_LuckyRoulette_Btn()
	{
		// m_RouletteIng blocks repeat taps and Start clears it; the request, stadium animation,
		// PvP invite block and hidden tabs all start together.
		if ( Network_Web.Net_Data.GetInstance().m_RouletteIng ) {
			return;
		}
		Network_Web.Net_Data.GetInstance().m_LuckyBallGoCheck		= 0;
		Network_Web.Net_Data.GetInstance().m_RouletteInit			= true;	
		Network_Web.Net_Data.GetInstance().m_RouletteIng			= true;
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18 );
		Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO );
		MainMenu.GetInstance().SetStadiumAni( 6 );
		
		Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.RULLET);
		hideTabs( false );
	}

	public void CallBack_Guerrilla_Btn()
	{
		MissionGuerrilla.GetInstance().Check_GuerrillaPopup();
	}

	public void CallBack_EventCard_Btn()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18 );
		
		PopupBox.GetInstance().SetEventCardPopup();
	}
	
	public void SetBuffAnchor( bool active )
	{
		m_BuffAnchor.SetActive( active );
        // Once m_bBuffPosDown is set, each call moves the anchor's vertical offset to 0.077.
        if ( Director.MenuDirector.GetInstance().m_bBuffPosDown )
		  m_BuffAnchor.GetComponent<UIAnchor>().relativeOffset.y = 0.077f;//down
	}

	public void CompleteGuerrilla()
	{
		// Showing button 2 first sets the normal guerrilla mark, which the next line replaces with
		// the completed mark.
		if ( m_EventButton[ 2 ] == null ) {
			return;
		}

		ActiveGuerrillaIcon( true );
		m_EventButton[ 2 ].GetComponent<UISprite>().spriteName	= 
			MissionGuerrilla.GetInstance().Get_GuerrillaMarkName( true );
	}

	public void ActiveGuerrillaIcon( bool _isActive )
	{
		// A null button 2 makes both guerrilla icon methods do nothing.
		if ( m_EventButton[ 2 ] == null ) {
			return;
		}

		m_EventButton[ 2 ].SetActive( _isActive );
		if ( _isActive ) {
			m_EventButton[ 2 ].GetComponent<UISprite>().spriteName = 
				MissionGuerrilla.GetInstance().Get_GuerrillaMarkName( false );
		}
	}

	public void Button_SetDeck()
	{
		// Same as CallBackSetDeck, but under the shared menu lock.
		if ( Net_Data.GetInstance().m_bMenu_Btn_Flag ) {
			return;
		}
		Net_Data.GetInstance().m_bMenu_Btn_Flag		= true;
		
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );

		if ( m_setdeckData == null ) {
			m_setdeckData	= PlayerData.GetInstance().m_LeagueTeam[ Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx ].Get_SetDeck();
		}
		PopupBox.GetInstance().SetSetDeckPopupBox( m_setdeckData, false, null );
	}
	public void Init_MiniAchieveInfo()
	{
		// 만약 기전카드 사용후라면 호출하지 않는다.(애니메이션 대기)
	if ( !Network_Web.Net_Data.GetInstance().backToMainFromOtherMenu ) 
		{
			// Finds the MainMission child; it is hidden when no achievement is current and filled
			// with the current one otherwise, then hidden again whenever the team page is open.
			GameObject minimissionHandle	= ObjectTools.findChild( this.gameObject, "MainMission", true );
			if ( minimissionHandle != null )
			{
				AchieveInfo data			= AchieveManager.instance.GetCurrentAchieve ();
				if ( data == null )
					minimissionHandle.SetActive( false );
				else
				{
					MainMissionPopup minimissionScript	= minimissionHandle.GetComponent<MainMissionPopup>();
					minimissionScript.Init_MainMissionNew( data );
				}

				if ( m_bTeamPage ) {
					minimissionHandle.SetActive( false );
				}
			}
		}
	}

	/// <summary>
	/// The three notice popups share the same title and caution icon and differ in body text; the
	/// second and third also play a sound.
	/// </summary>
	public void CallBackTuto1()
	{
		string text		= BpTextResourceManager.GetInstance().GetStringWithKey( "MainLobbyPage_text1" );
		
        PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey( "ui_itemTab_text8" ),
		                                                                            text, "common2_icon_caution",
		                                                                            "", null, 0, 0,
		                                                                            false, false,
		                                                                            0, 0 );
	}

	public void CallBackTuto2()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );
		
		string text		= BpTextResourceManager.GetInstance().GetStringWithKey( "MainLobbyPage_text3" );

        PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey( "ui_itemTab_text8" ),
		                                                                            text, "common2_icon_caution",
		                                                                            "", null, 0, 0,
		                                                                            false, false,
		                                                                            0, 0 );
	}

	public void CallBackTuto3()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );

		string text		= BpTextResourceManager.GetInstance().GetStringWithKey( "MainLobbyPage_text5" );

        PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey( "ui_itemTab_text8" ),
		                                                                            text, "common2_icon_caution",
		                                                                            "", null, 0, 0,
		                                                                            false, false,
		                                                                            0, 0 );
	}
	
	public void CallBackTuto2Evnet( int value )
	{
		// Answer 0 is ignored; any other value opens the single-play view.
		if ( value == 0 ) {
			return;
		}
		
        UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.SINGLE );
	}

	public void CallBackTuto3Evnet( int value )
	{
		if ( value == 0 ) {
			return;
		}

		// With fewer than one homerun played, the second notice is shown instead of opening the
		// homerun view.
		if( Data_Base.UserInfo.GetInstance().m_stUserInfo.nHomerunCount < 1)
		{
			CallBackTuto2();
			return;
		}
		
        UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.HOMERUN );

	}

	public void TutorialEvent( int value)
	{
		if ( value == 1 ) {
			callbackInnerChallangeSingle();
		}
	}
	
	/// <summary>
	/// Answer 1 starts the tutorial. Any other answer marks tutorial entries 59 to 67 done (nine
	/// entries) and saves with type 5. Both paths then take the menu lock and request homerun game
	/// info.
	/// </summary>
	private void TutorialYesOrNo( int value )
	{
		if( value == 1 )
		{
			Director.MenuDirector.GetInstance().m_bTutorial = true;
		}
		else
		{
			int i				= 0;
			for( i = 59; i < 68; ++i )
			{
				Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[i]	= true;
			}
			
			Net_Data.GetInstance().m_nTutorialSaveType							= 5;	
			Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_TUTORIALSAVE );
		}

		Net_Data.GetInstance().m_bMenu_Btn_Flag						= true;
		Indicator.GetInstance().setMainVisible( true );
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );
		
		Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO );
	}
	
	/// <summary>
	/// Same shape for battle mode: refusal marks entries 71 to 83 (13 entries) and saves with type
	/// 4, and both paths run the battle ranking check.
	/// </summary>
	private void TutorialYesOrNo2( int value )
	{
		
		if( value == 1 )
		{
			Director.MenuDirector.GetInstance().m_bTutorial = true;
		}
		else
		{
			int i				= 0;
			
			for(i = 71; i < 84; ++i)
			{
				Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[i]	= true;
			}
			
			Net_Data.GetInstance().m_nTutorialSaveType							= 4;	
			Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_TUTORIALSAVE );
		}
		
		Net_Data.GetInstance().m_bMenu_Btn_Flag										= true;
		Indicator.GetInstance().setMainVisible( true );
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );
		Menu_RankingCheck.GetInstance().Init_RankingCheck( EnumList.GAMEMODE_TYPE.BATTLE_MODE );
	}
	
	/// <summary>
	/// Answer 1 starts the shop tutorial on team page 1. Refusal marks entries 84 to 100 (17
	/// entries, covering the ones Check_Tutorial sets), saves with type 1, takes the lock and opens
	/// the team view.
	/// </summary>
	private void TutorialYesOrNo3( int value )
	{
		if( value == 1 ) {
			Director.MenuDirector.GetInstance().m_bTutorial			= true;
			Card_Utill.GetInstance().m_nTeamPage					= 1;
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_SHOP_1, 0, null, null );
		} else {
			int i				= 0;
			
			for( i = 84; i < 101; ++i ) {
				Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[i]	= true;
			}
			
			Net_Data.GetInstance().m_nTutorialSaveType							= 1;
			Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_TUTORIALSAVE );
			
			Net_Data.GetInstance().m_bMenu_Btn_Flag			= true;
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18 );
			Indicator.GetInstance().Active();
			Director.MenuDirector.GetInstance().m_nLevelUpPage		= 0;
			UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.TEAM );
		}
	}

	public void GradeRewardPopup()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		// nType 0 opens the reward box with true, any other type with false.
		if ( m_UserGradeNotice.nType == 0 ) {
			PopupBox.GetInstance().SetUserGradeRewardBox ( true );
		} else {
			PopupBox.GetInstance().SetUserGradeRewardBox ( false );
		}
	}

	private void Init_PvPToken(){

		// League flag 0 hides the PvP tag, 1 shows the beta tag and 2 the check tag, each with its
		// text and outline colour; other values leave the tag as placed.
		switch( Network_Web.Net_Data.GetInstance().m_nPvPLeagueFlag){
			case 0: //PvP 리그 사용안함
				m_PvPToken.SetActive( false );
			break;
		case 1://베타 PVP리그
			m_PvPToken.GetComponent<UISprite>().spriteName				= "beta_tag";
			m_PvPTokenLabel.text										= BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text47");
			m_PvPTokenLabel.effectColor									= new Color(100f,10f,50f);
			break;		
		case 2://정식 PVP리그
			m_PvPToken.GetComponent<UISprite>().spriteName				= "check_tag";
			m_PvPTokenLabel.text										= BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text48");
			m_PvPTokenLabel.effectColor									= new Color(5f,50f,90f);
			break;
			
		}

	}
	
	/// <summary>
	/// Returns true when a PvP league popup was shown, so the caller stops. Flag 0 and unknown
	/// flags return false and the caller goes to PvP directly. Only the beta popup has an OK
	/// callback.
	/// </summary>
	private bool CheckPvPLeagueFlag(){
		
		switch( Network_Web.Net_Data.GetInstance().m_nPvPLeagueFlag){
		case 0: //PvP 리그 사용안함
			break;
		case 1://베타 PVP리그
			string title		= BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
			string text			= BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text44");
			
			PopupBox.GetInstance().SetPopupBox_TypeA( title, text, "common2_icon_caution","",PvPBataPopupOkLink, 0, 0, false, false, 0, 0 );
			return true;
			
		case 2://정식 PVP리그
			string officialTitle		= BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
			string officialDesc		= BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text45");
			PopupBox.GetInstance().SetPopupBox_TypeA( officialTitle, officialDesc, "common2_icon_nono","",null, 0,0, false, false, 0, 0 );
			return true;
		default:
			break;
		}
		return false;
	}

	private void PvPBataPopupOkLink( int value ){
		// Ignores the popup value and continues to PvP.
		GotoPvPMode();
	}
	private void GotoPvPMode(){

		// Stops when a continued PvP game is detected; otherwise takes the menu lock and opens
		// battle season selection.
		if(Network.CPacketProcessContinueGame.GetInstance().PvPGameCheck()){
			return;
		}
		Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
		MethodsManager.GetInstance().BattleSeasonSelect();
	}

    // Club Button
    public GameObject ClubButton;
    
    public void CallBackClubButton()
    {
        // Requests club info with no lock or sound; Awake may have hidden the button that calls
        // this.
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_INFO);
    }
}
