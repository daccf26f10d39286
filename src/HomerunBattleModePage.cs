/*
 * Runs the home-run battle lobby screen: it ranks the player's team batters to offer the top three
 * (plus a friend batter in slot 3), fills both player panels, and drives a menu state machine from
 * matching through entry, readiness, a countdown and game start. Change_HRMode_State records
 * m_homebattle_state and runs that state's one-shot handler, while Update calls UpdateChangeState
 * each frame to advance timed states with m_count_delay and to run the invite countdown. A second
 * value, m_eMatchState, is set through ChangeMatch_StateSetting and switches the view; several
 * callbacks compare it with MATCH_ING to decide whether a batter change is relayed to the other
 * player or applied locally. Results such as final power, contact, uniform and items are written
 * to MenuDirector and Net_Data singletons for the game to read. Awake requests league info, and
 * Start then runs the INIT state, which performs all setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomerunBattleModePage : MonoBehaviour
{
	/// <summary>
	/// Pairs a team slot (0 to 14) with that batter's weather-adjusted contact plus power total;
	/// InitTop3BatterCardSetting builds one per slot only to rank them.
	/// </summary>
	public struct stBATTERTOP3
	{
		public int nSlot;
		public float fTotal;

		public void Clear()
		{
			this.nSlot = 0;
			this.fTotal = 0f;
		}
	}

	/// <summary>
	/// Two alternatives: element 0 is shown for non-guests when social point gifts are enabled,
	/// element 1 otherwise, as set in BatterChangeCheckSetting.
	/// </summary>
	public GameObject[] m_GuestCheck;

	public ChangeBatterListBox m_ChangeBatterPop;

	public HRMode_FriendBatter m_FriendBatterPop;

	public Mode_InvitePopup m_FriendInvitePop;

	public HomerunModeShop m_ModeShop;

	public Friend_BatInfoBox m_FriendInfoBox;

	public GameObject m_FriendBtnUIfx;

	public VS_ModeControll m_VSControll;

	public GameObject m_leaguNewIcon;

	public UILabel m_MyTeamLabel;

	/// <summary>
	/// Indexed by casting HB_MODE_PLAYER_ to int; element 1 is the panel Init_OtherData shows and
	/// hides for the other player.
	/// </summary>
	public GameObject[] m_Player = new GameObject[2];

	/// <summary>
	/// Slots 0 to 2 hold the three highest-scoring team batters from InitTop3BatterCardSetting, and
	/// slot 3 holds a friend batter stored by SelectFriendBat. m_nSelectBat indexes this array, so
	/// a selection of 3 means the friend batter is in use.
	/// </summary>
	private Data_Base.BatterInfo[] m_TopBatter = new Data_Base.BatterInfo[4];

	/// <summary>
	/// Rebuilt from scratch on each InitTop3BatterCardSetting call: 15 entries sorted by descending
	/// total.
	/// </summary>
	private List<HomerunBattleModePage.stBATTERTOP3> m_stBatTop3 = new List<HomerunBattleModePage.stBATTERTOP3>();

	/// <summary>
	/// Persisted under the PlayerPrefs key "m_nSelectBat"; Network_MyChangeBatter skips saving 3,
	/// and Initialize resets a saved 3 to 0.
	/// </summary>
	private int m_nSelectBat;

	/// <summary>
	/// Five flags filled by SetItemBool from the saved item counts and indexed by EnumList.HR_ITEM
	/// values in SetGameStart_Abillity.
	/// </summary>
	private bool[] m_bItem = new bool[5];

	/// <summary>
	/// Ready flag per player; in offline play UpdateChangeState starts the countdown only once both
	/// are true.
	/// </summary>
	private bool[] m_bReady = new bool[2];

	/// <summary>
	/// NONE after joining, MY after this player leaves, OTHER after the other player leaves;
	/// State_MenuBattle branches on it.
	/// </summary>
	private LEAVE_TYPE m_leavetype;

	/// <summary>
	/// Countdown value shared by two states: GAME_START_WAIT counts down from 3 and OTHER_READY
	/// from 5, one step per second.
	/// </summary>
	private int m_nReady_Count;

	/// <summary>
	/// Seconds accumulated by UpdateChangeState; handlers reset it on entry so each timed state
	/// measures from its own start.
	/// </summary>
	private float m_count_delay;

	/// <summary>
	/// Current menu state; set through Change_HRMode_State, except that State_LoginSend writes INIT
	/// directly on failure without running Initialize.
	/// </summary>
	private HBATTLENET_MENU_STATE m_homebattle_state;

	/// <summary>
	/// Compared with relational operators (&gt;, &gt;=, &lt;=) in several methods, so those checks
	/// depend on the declared order of HB_MATCH_STATE.
	/// </summary>
	public HB_MATCH_STATE m_eMatchState;

	private HBMode_StateView m_ViewState;

	public GameObject m_LiveMark;

	public GameObject[] m_LiveWifi;

	/// <summary>
	/// Gates the back button; set by ReFlashRankInfo and State_OtherEnter and cleared when the
	/// other player comes in.
	/// </summary>
	public bool m_bPageIniti;

	public GameObject m_FriendMatchButton;

	/// <summary>
	/// Invite countdown: m_bInviteCount enables it, m_nInviteCount holds the seconds left,
	/// m_fInviteSecond accumulates frame time, and m_bInviteLock blocks CallBackMatchingCancel.
	/// </summary>
	private bool m_bInviteCount;

	private int m_nInviteCount;

	private float m_fInviteSecond;

	private bool m_bInviteLock;

	/// <summary>
	/// Cached lookup result; OnDestroy clears it so a later GetInstance searches the scene again
	/// instead of returning a destroyed object.
	/// </summary>
	private static HomerunBattleModePage m_pInstance = null;

	public static HomerunBattleModePage GetInstance()
	{
		if (HomerunBattleModePage.m_pInstance == null)
		{
			// FindObjectOfType returns null when no active instance exists, so callers can receive
			// null before the page is loaded.
			HomerunBattleModePage.m_pInstance = (UnityEngine.Object.FindObjectOfType(typeof(HomerunBattleModePage)) as HomerunBattleModePage);
		}
		return HomerunBattleModePage.m_pInstance;
	}

	private void OnDestroy()
	{
		HomerunBattleModePage.m_pInstance = null;
	}

	/// <summary>
	/// The league info request goes out before Start runs Initialize; until it is answered,
	/// GetMyLeagueScore falls back to 1000.
	/// </summary>
	private void Awake()
	{
		this.InitNetwork();
	}

	private void Start()
	{
		Indicator.GetInstance().setMainVisible(false);
		Sound_Control.GetInstance().Pause_Music_Main();
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_VS, true);
		this.m_MyTeamLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text56", new object[0]);
		// INIT runs Initialize synchronously, so every panel and the match state are set up before
		// the friend button and wifi animation below.
		this.Change_HRMode_State(HBATTLENET_MENU_STATE.INIT);
		// Under the "tw" locale, guests cannot use friend matching, so its button is hidden.
		if (Game_Setting.Get_Local().Equals("tw") && Director.MenuDirector.GetInstance().m_bGuest)
		{
			this.m_FriendMatchButton.SetActive(false);
		}
		this.LiveMark_Wifi();
	}

	private void Update()
	{
		this.UpdateChangeState();
	}

	/// <summary>
	/// Back presses are ignored until m_bPageIniti is set, which happens after the rank info
	/// refresh or the other player's entry.
	/// </summary>
	public void Callback_PrevBtn()
	{
		if (this.m_bPageIniti)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.JOINGAME_LEAVE);
		}
	}

	/// <summary>
	/// Toggles the batter choice popup; on opening it receives the current top-batter array and
	/// selection so it can mark the chosen card.
	/// </summary>
	public void Callback_ChangeBatterBox()
	{
		if (this.m_ChangeBatterPop.gameObject.activeSelf)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
			this.m_ChangeBatterPop.gameObject.SetActive(false);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			this.m_ChangeBatterPop.gameObject.SetActive(true);
			this.m_ChangeBatterPop.SetBatterInfo(this.m_TopBatter, this.m_nSelectBat);
		}
	}

	/// <summary>
	/// The clicked object's name must be the numeric slot (0 to 3); int.Parse throws on anything
	/// else. During a live match past MATCH_ING only a card-change relay is sent and the local
	/// selection is left unchanged; otherwise the slot is selected, saved, and shown at once.
	/// </summary>
	public void Callback_ChangeSelectBatter(GameObject goSelect)
	{
		int nBatIndex = int.Parse(goSelect.name);
		if (CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME) && this.m_eMatchState > HB_MATCH_STATE.MATCH_ING)
		{
			this.InitMyMenuBatterUniformSetting();
			this.SendRelayData_BatterChange(this.m_TopBatter[nBatIndex], Director.MenuDirector.GetInstance().m_nHomerunUniform);
		}
		else
		{
			this.m_nSelectBat = nBatIndex;
			PlayerPrefs.SetInt("m_nSelectBat", nBatIndex);
			this.m_ChangeBatterPop.gameObject.SetActive(false);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
			this.SetShowBatterCard(HB_MODE_PLAYER_.ME, this.m_TopBatter[this.m_nSelectBat], true);
			this.m_FriendInfoBox.gameObject.SetActive(false);
			this.m_FriendBtnUIfx.SetActive(false);
			this.ReflashLockBat(false);
		}
	}

	/// <summary>
	/// Applies a selection by card Index rather than by slot: the first slot whose batter has that
	/// Index becomes selected, and if none match m_nSelectBat keeps its previous value. Slot 3 is
	/// not saved to PlayerPrefs, and the friend info box and effect are shown only when the friend
	/// slot ends up selected.
	/// </summary>
	public void Network_MyChangeBatter(int nCardIndex)
	{
		for (int i = 0; i < this.m_TopBatter.Length; i++)
		{
			if (this.m_TopBatter[i].Index == nCardIndex)
			{
				this.m_nSelectBat = i;
				if (i != 3)
				{
					PlayerPrefs.SetInt("m_nSelectBat", i);
				}
				break;
			}
		}
		this.m_ChangeBatterPop.gameObject.SetActive(false);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
		if (this.m_nSelectBat == 3)
		{
			this.m_FriendInfoBox.gameObject.SetActive(true);
			this.m_FriendBtnUIfx.SetActive(true);
			this.m_FriendBatterPop.gameObject.SetActive(false);
			this.m_ModeShop.SetPreviewFlag(false);
			this.InitBatterPowCon(true);
			this.ReflashLockBat(true);
		}
		else
		{
			this.m_FriendInfoBox.gameObject.SetActive(false);
			this.m_FriendBtnUIfx.SetActive(false);
			this.InitBatterPowCon(true);
			this.ReflashLockBat(false);
		}
	}

	/// <summary>
	/// Closing the shop turns preview off and, when no friend batter is shown, reapplies the
	/// installed uniform and redraws the card without the card-change flag.
	/// </summary>
	public void Callback_ModeShop()
	{
		if (this.m_ModeShop.gameObject.activeSelf)
		{
			this.m_ModeShop.gameObject.SetActive(false);
			this.m_ModeShop.SetPreviewFlag(false);
			if (!this.m_FriendInfoBox.gameObject.activeSelf)
			{
				this.InitMyMenuBatterUniformSetting();
				this.InitBatterPowCon(false);
			}
		}
		else
		{
			this.m_ModeShop.gameObject.SetActive(true);
		}
	}

	public void CallBackChangeFriendBat()
	{
		this.m_ChangeBatterPop.gameObject.SetActive(false);
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_FRIENDBATTERUSELIST);
	}

	/// <summary>
	/// Random matching needs at least one MaguBat; with zero it opens the purchase popup on price
	/// tab 2 instead of starting the LOGIN_SEND state.
	/// </summary>
	public void CallBackRandMatchBtn()
	{
		if (Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5", new object[0]), "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(PopupCtrl.GetInstance().PriceBuyEvent), -1000, 0, false, false, 0, 0);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.LOGIN_SEND);
		}
	}

	/// <summary>
	/// Guests only get a notice; others need at least one MaguBat, after which the friend user list
	/// is requested from the web server.
	/// </summary>
	public void CallBackFriendMatchBtn()
	{
		if (Director.MenuDirector.GetInstance().m_bGuest)
		{
			string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]);
			string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text48", new object[0]);
			Util.PopupBox.GetInstance().SetPopupBox_TextUp(Util.ePopup_TextUp._Ok, strTitle, strDesc);
		}
		else if (Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5", new object[0]), "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(PopupCtrl.GetInstance().PriceBuyEvent), -1000, 0, false, false, 0, 0);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_MAGUUSERLIST);
		}
	}

	/// <summary>
	/// While m_bInviteLock is set (after InviteSuccessLockOn), cancel presses do nothing.
	/// </summary>
	public void CallBackMatchingCancel()
	{
		if (!this.m_bInviteLock)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.JOINGAME_LEAVE);
		}
	}

	/// <summary>
	/// Readying needs the same MaguBat count as matching; with enough, SEND_READY sends the ready
	/// packet and moves this player to JOINGAME_READY.
	/// </summary>
	public void CallBackReadyBtn()
	{
		if (Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5", new object[0]), "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(PopupCtrl.GetInstance().PriceBuyEvent), -1000, 0, false, false, 0, 0);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.SEND_READY);
		}
	}

	/// <summary>
	/// Clears the league "new" flag and hides its icon before opening the ranking popup with
	/// parameter "4".
	/// </summary>
	public void CallBackLeagueRankBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		Network_Web.Net_Data.GetInstance().m_bHR_leagueNewIcon = false;
		this.m_leaguNewIcon.SetActive(Network_Web.Net_Data.GetInstance().m_bHR_leagueNewIcon);
		Network_Web.Net_Data.GetInstance().m_sendparam[0] = "4";
		Util.PopupBox.GetInstance().SetRankingPopup();
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
	}

	/// <summary>
	/// Full page setup run by the INIT state. Order matters: the top three batters must exist
	/// before InitializeMyPlayer indexes them, the shop delegates are attached before the shop is
	/// initialized, and the player panels must be ready before ChangeMatch_StateSetting(NON)
	/// updates them. The mode select page value then decides whether to resume an online session
	/// (4) or join a friend invite (3), and either case sets it back to 2.
	/// </summary>
	private void Initialize()
	{
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "TextLabel_00", "pvp_text1", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "TextLabel_01", "pvp_text1", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "RankingLabel_00", "RankingPage_label1", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "RankingLabel_01", "RankingPage_label1", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "MatchLabel_00", "HB_Mode_text0", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "MatchLabel_01", "HB_Mode_text1", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "MatchCancelLabel_00", "pvp_text3", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "HomerunPage_label7", "ChallengePage_label19", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "HomerunPage_label8", "HomerunPage_label8", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "HomerunPage_label11", "HomerunPage_label11", null);
		Util.Utility.GetInstance().SetLabel(base.transform.parent.gameObject, "HomerunPage_label3", "HomerunPage_label3", null);
		Util.Utility.GetInstance().SetLabel(this.m_ModeShop.gameObject, "HomerunPage_label0", "HomerunPage_label0", null);
		// Both middle pitchers from the main menu are hidden so they do not overlap this page.
		for (int i = 0; i < 2; i++)
		{
			MenuPitcher middlePitcher = MainMenu.GetInstance().GetMiddlePitcher(i);
			if (middlePitcher.gameObject.activeSelf)
			{
				middlePitcher.gameObject.SetActive(false);
			}
		}
		Frame_Top.GetInstance().InitFrameTop(4);
		// Potentials are set before InitTop3BatterCardSetting reads each batter's homerun values.
		Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().setPotential();
		this.m_ViewState = base.GetComponent<HBMode_StateView>();
		this.m_ViewState.Initialize();
		// Slot 3 is only filled by SelectFriendBat, which has not run yet, so a saved friend
		// selection is reset to the first top batter before InitializeMyPlayer indexes m_TopBatter
		// with it.
		if (PlayerPrefs.GetInt("m_nSelectBat") == 3)
		{
			PlayerPrefs.SetInt("m_nSelectBat", 0);
		}
		this.DelegateSetting();
		this.m_ModeShop.InitPageShop();
		this.InitTop3BatterCardSetting();
		this.InitializeMyPlayer();
		this.CreateMenuBatterSetting();
		this.BatterChangeCheckSetting();
		this.InitMyMenuBatterUniformSetting();
		// Starts in offline mode; only the resume case below switches to online.
		Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.OFFLINE;
		CNetworkManager.GetInstance().m_netsend.Init_BattleRegister();
		this.ChangeMatch_StateSetting(HB_MATCH_STATE.NON);
		if (Director.MenuDirector.GetInstance().m_nModeSelectPage == 4)
		{
			Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.ONLINE;
			Network.CPacketProcessFunction.GetInstance().sendBattleSyncData(5);
			Director.MenuDirector.GetInstance().m_nModeSelectPage = 2;
		}
		else if (Director.MenuDirector.GetInstance().m_nModeSelectPage == 3 && Network.CPacketProcessFunction.GetInstance().PvPMatchType == Network.E_PVPMATCH_TYPE.PVPMATCH_FRIENDS)
		{
			Network.CPacketProcessFunction.GetInstance().SendSeverConnect_FriendInvite_Join();
			Director.MenuDirector.GetInstance().m_nModeSelectPage = 2;
		}
		// Clears the flag before EndInviteCount so no earlier fallback session carries into this
		// page.
		Network.CPacketProcessFunction.GetInstance().m_bDemyData = false;
		this.EndInviteCount();
	}

	/// <summary>
	/// Fills a whole player panel at once; items are applied only when bItems is given, and the
	/// other player's panel passes null.
	/// </summary>
	public void SetAllInfo(HB_MODE_PLAYER_ eIndex, Data_Base.BatterInfo Batter, string strNickname, string strScore, string strURL, bool[] bItems = null)
	{
		HomerunModePlayer modePlayer = this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>();
		modePlayer.SetShowBatterCard(Batter, eIndex, true);
		modePlayer.SetPlayerInfo(strNickname, strScore);
		modePlayer.SetPlayerPicture(strURL);
		if (bItems != null)
		{
			modePlayer.SetItemInfo(bItems, eIndex);
		}
	}

	public void SetShowBatterCard(HB_MODE_PLAYER_ eIndex, Data_Base.BatterInfo Batter, bool bCardChange)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().SetShowBatterCard(Batter, eIndex, bCardChange);
	}

	public void SetPlayerInfo(HB_MODE_PLAYER_ eIndex, string strNickname, string strScore)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().SetPlayerInfo(strNickname, strScore);
	}

	public void SetPlayerHonorInfo(HB_MODE_PLAYER_ eIndex, int nLevel)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().SetPlayerHonorInfo(nLevel);
	}

	public void SetPlayerPicture(HB_MODE_PLAYER_ eIndex, string strURL)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().SetPlayerPicture(strURL);
	}

	public void SetPlayerReadyState(HB_MODE_PLAYER_ eIndex, HomerunModePlayer.MODE_READYSTATE eState)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().SetSpriteReadyState(eState);
	}

	public void SetPlayerWinInfo(HB_MODE_PLAYER_ eIndex, int nWinCount)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().Set_CwinPoint(nWinCount);
	}

	public void SetItemInfo(HB_MODE_PLAYER_ eIndex, bool[] bItems)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().SetItemInfo(bItems, eIndex);
	}

	public void SetMenuBatter(HB_MODE_PLAYER_ eIndex, Vector3 vPos)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().SetMiddleBatterCharacter(eIndex, vPos);
	}

	/// <summary>
	/// When a batter character is shown, its uniform is refreshed; uniform display is enabled only
	/// for the ENUMY1 panel.
	/// </summary>
	public void SetMenuBatterActive(HB_MODE_PLAYER_ eIndex, bool bActive)
	{
		HomerunModePlayer modePlayer = this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>();
		modePlayer.SetMenuBatterActive(bActive);
		if (bActive)
		{
			bool enableUniform = eIndex == HB_MODE_PLAYER_.ENUMY1;
			modePlayer.ReflashBatter_HomerunOnItem(enableUniform, null);
		}
	}

	public void SetMenuCharacterAnimation(HB_MODE_PLAYER_ eIndex, string strAni)
	{
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().SetMenuCharacterAnimation(strAni);
	}

	/// <summary>
	/// Same uniform rule as SetMenuBatterActive: enabled for ENUMY1 only, with no explicit batter
	/// passed.
	/// </summary>
	public void ReflashBatter_HomerunOnItem(HB_MODE_PLAYER_ eIndex)
	{
		bool enableUniform = eIndex == HB_MODE_PLAYER_.ENUMY1;
		this.m_Player[(int)eIndex].GetComponent<HomerunModePlayer>().ReflashBatter_HomerunOnItem(enableUniform, null);
	}

	public void SetReadyBoolen(HB_MODE_PLAYER_ ePlayer, bool bReady)
	{
		this.m_bReady[(int)ePlayer] = bReady;
	}

	public bool GetReadyBoolen(HB_MODE_PLAYER_ ePlayer)
	{
		return this.m_bReady[(int)ePlayer];
	}

	/// <summary>
	/// Parameter "4" is set before the request so the league info call uses it.
	/// </summary>
	private void InitNetwork()
	{
		Network_Web.Net_Data.GetInstance().m_sendparam[0] = "4";
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.RANK_LEAGUEINFO);
	}

	/// <summary>
	/// Guests, or any player when social point gifts are disabled, see the second variant with a
	/// single label; everyone else sees the first variant with two labels.
	/// </summary>
	private void BatterChangeCheckSetting()
	{
		if (Director.MenuDirector.GetInstance().m_bGuest || !BpCDNConfig.GetInstance().GiftSocialPointEnable)
		{
			this.m_GuestCheck[0].SetActive(false);
			this.m_GuestCheck[1].SetActive(true);
			ObjectTools.findChild<UILabel>(this.m_GuestCheck[1], "HomerunPage_label31").text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_label31", new object[0]);
		}
		else
		{
			this.m_GuestCheck[0].SetActive(true);
			this.m_GuestCheck[1].SetActive(false);
			ObjectTools.findChild<UILabel>(this.m_GuestCheck[0], "HomerunPage_label31").text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_label31", new object[0]);
			ObjectTools.findChild<UILabel>(this.m_GuestCheck[0], "HomerunPage_label29").text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_label29", new object[0]);
		}
	}

	/// <summary>
	/// Scores the first 15 team slots as (contact + power) times the weather factor for the game's
	/// weather and the batter's own weather; for example contact 40, power 50 and a factor of 1.1
	/// give 99. The list is sorted by sortTotal in descending order and slots 0 to 2 of m_TopBatter
	/// take the three best, so m_tblBI must hold at least 15 batters. List.Sort is not stable, so
	/// batters with equal totals may come out in any order.
	/// </summary>
	private void InitTop3BatterCardSetting()
	{
		this.m_stBatTop3.Clear();
		Data_Base.BatterInfo batterInfo = null;
		float fWeather = 1f;
		float fScore = 0f;
		for (int i = 0; i < 15; i++)
		{
			batterInfo = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];
			fWeather = Data_Base.Database.GetInstance().DB_Get_Weather(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.weather, batterInfo.weather);
			fScore = batterInfo.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT) * fWeather + batterInfo.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER) * fWeather;
			HomerunBattleModePage.stBATTERTOP3 item = default(HomerunBattleModePage.stBATTERTOP3);
			item.Clear();
			item.nSlot = i;
			item.fTotal = fScore;
			this.m_stBatTop3.Add(item);
		}
		this.m_stBatTop3.Sort(new Comparison<HomerunBattleModePage.stBATTERTOP3>(this.sortTotal));
		for (int j = 0; j < 3; j++)
		{
			this.m_TopBatter[j] = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[this.m_stBatTop3[j].nSlot];
		}
	}

	/// <summary>
	/// Both batter characters are placed at the origin; the ENUMY1 character stays hidden until
	/// MATCH_SUCCESS shows it.
	/// </summary>
	private void CreateMenuBatterSetting()
	{
		this.SetMenuBatter(HB_MODE_PLAYER_.ME, new Vector3(0f, 0f, 0f));
		this.SetMenuBatter(HB_MODE_PLAYER_.ENUMY1, new Vector3(0f, 0f, 0f));
		this.SetMenuBatterActive(HB_MODE_PLAYER_.ENUMY1, false);
	}

	/// <summary>
	/// Resets the uniform to 0 and scans every equipment entry; when several are installed the last
	/// one wins. The uniform number is the item index minus 30000, so index 30012 gives 12.
	/// </summary>
	private void InitMyMenuBatterUniformSetting()
	{
		Director.MenuDirector.GetInstance().m_nHomerunUniform = 0;
		for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_stHomerunEquipmentinfo.Length; i++)
		{
			if (Network_Web.Net_Data.GetInstance().m_stHomerunEquipmentinfo[i].iInstall == 1)
			{
				Director.MenuDirector.GetInstance().m_nHomerunUniform = Network_Web.Net_Data.GetInstance().m_stHomerunEquipmentinfo[i].iIndex - 30000;
			}
		}
		this.ReflashBatter_HomerunOnItem(HB_MODE_PLAYER_.ME);
	}

	/// <summary>
	/// Redraws this player's card for the current selection; the shop also calls it through a
	/// delegate.
	/// </summary>
	private void InitBatterPowCon(bool bCardChange)
	{
		this.SetShowBatterCard(HB_MODE_PLAYER_.ME, this.m_TopBatter[this.m_nSelectBat], bCardChange);
	}

	/// <summary>
	/// Writes through panel 0 for every call and passes ePlayer along to the panel.
	/// </summary>
	private void SetShopItemBoolen(int nIndex, bool bBool, HB_MODE_PLAYER_ ePlayer)
	{
		this.m_Player[0].GetComponent<HomerunModePlayer>().SetItemInfoPiece(nIndex, bBool, ePlayer);
	}

	/// <summary>
	/// Gives the shop callbacks into this page, so shop purchases and previews can refresh the
	/// batter, uniform, card and item flags here.
	/// </summary>
	public void DelegateSetting()
	{
		this.m_ModeShop.SetReflashBatter_Delegate(new HomerunShop_Uniform.Reflash_Batter(this.ReflashBatter_HomerunOnItem));
		this.m_ModeShop.SetUniform_Init(new HomerunModeShop.InitUniform_Setting(this.InitMyMenuBatterUniformSetting));
		this.m_ModeShop.SetReflashPowCon_Delegate(new HomerunShop_Uniform.Reflash_PowCon(this.InitBatterPowCon));
		this.m_ModeShop.SetItemBoolen_Delegate(new HomerunShop_Item.SetItemBoolen(this.SetShopItemBoolen));
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a first visit selects the top batter. The
	/// score label uses the league score, which is 1000 if the league info has not arrived.
	/// </summary>
	private void InitializeMyPlayer()
	{
		this.m_nSelectBat = PlayerPrefs.GetInt("m_nSelectBat");
		Data_Base.BatterInfo batterInfo = this.m_TopBatter[this.m_nSelectBat];
		string nickname = CNetworkManager.GetInstance().Get_nickname();
		string strScore = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text6", new object[]
		{
			this.GetMyLeagueScore()
		});
		string strURL = Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url;
		this.SetAllInfo(HB_MODE_PLAYER_.ME, batterInfo, nickname, strScore, strURL, Director.MenuDirector.GetInstance().m_nHomerunItem);
		this.SetPlayerHonorInfo(HB_MODE_PLAYER_.ME, Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel);
		this.SetPlayerReadyState(HB_MODE_PLAYER_.ME, HomerunModePlayer.MODE_READYSTATE.STANDBY);
	}

	/// <summary>
	/// Called after the league info is available; setting m_bPageIniti here is what enables the
	/// back button.
	/// </summary>
	public void ReFlashRankInfo()
	{
		string nickname = CNetworkManager.GetInstance().Get_nickname();
		string strScore = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text6", new object[]
		{
			this.GetMyLeagueScore()
		});
		this.SetPlayerInfo(HB_MODE_PLAYER_.ME, nickname, strScore);
		this.SetPlayerWinInfo(HB_MODE_PLAYER_.ME, Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_cwin);
		this.m_bPageIniti = true;
	}

	/// <summary>
	/// Copies match settings into MenuDirector for the game scene. The stadium is picked with
	/// Random.Range, whose int upper bound is exclusive: 0 to 8 for "kr" and 0 to 4 for "tw", while
	/// other locales keep the previous value. Power and contact are computed before stadium 7 is
	/// replaced by 0.
	/// </summary>
	private void GameStart_Setting()
	{
		Director.MenuDirector.GetInstance().m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_MENU_BATTLE;
		Director.MenuDirector.GetInstance().setHomeAway(false);
		Director.MenuDirector.GetInstance().m_bFullCount = false;
		Director.MenuDirector.GetInstance().m_bLeague = false;
		Director.MenuDirector.GetInstance().m_myTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		Director.MenuDirector.GetInstance().m_cpuTeam = UnityEngine.Random.Range(0, 8);
		Director.MenuDirector.GetInstance().m_myTeamDBIndex = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex;
		string strLocale = Game_Setting.Get_Local();
		if (strLocale == "kr")
		{
			Director.MenuDirector.GetInstance().m_Stadium = UnityEngine.Random.Range(0, 9);
		}
		else if (strLocale == "tw")
		{
			Director.MenuDirector.GetInstance().m_Stadium = UnityEngine.Random.Range(0, 5);
		}
		Director.MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.HOMERUNBATTLE;
		this.SetGameStart_Abillity();
		if (Director.MenuDirector.GetInstance().m_Stadium == 7)
		{
			Director.MenuDirector.GetInstance().m_Stadium = 0;
		}
		if (!Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			Data_Base.PlayerData.GetInstance().m_RivalTeam.Clear();
		}
		// The weather bonus flag is set only when the game's weather matches the selected batter's
		// weather.
		if (Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.weather == this.m_TopBatter[this.m_nSelectBat].weather)
		{
			Director.MenuDirector.GetInstance().m_bHomerunWeather = true;
		}
		else
		{
			Director.MenuDirector.GetInstance().m_bHomerunWeather = false;
		}
		// m_nBatNum is reset to -1 unless the friend slot is selected.
		if (this.m_nSelectBat != 3)
		{
			Director.MenuDirector.GetInstance().m_nBatNum = -1;
		}
		Util.PopupBox.GetInstance().m_nPvPInviteIndicator = -1;
		Util.PopupBox.GetInstance().InitPvPInvitePopupKey();
	}

	/// <summary>
	/// Builds final power and contact in fixed steps: weather-scaled base values, equipment (own
	/// batter only, truncated to int), items, enhancement levels, the flat uniform bonus, then the
	/// percentage uniform bonus. For example, power 50 with factor 1.0, equipment +3, the power-up
	/// item +2, level 3 (+2) and a +4 uniform gives 61, stored as an int.
	/// </summary>
	private void SetGameStart_Abillity()
	{
		float fPow = this.m_TopBatter[this.m_nSelectBat].get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER);
		float fCon = this.m_TopBatter[this.m_nSelectBat].get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT);
		float fWeather = Data_Base.Database.GetInstance().DB_Get_Weather(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.weather, this.m_TopBatter[this.m_nSelectBat].weather);
		fPow *= fWeather;
		fCon *= fWeather;
		// A visible friend info box means the friend batter is used, so this player's equipment is
		// not added.
		if (!this.m_FriendInfoBox.gameObject.activeSelf)
		{
			if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
			{
				fPow += (int)this.m_TopBatter[this.m_nSelectBat].m_equipData_new.GetAbility(EnumList.eEQUIP_WEAR.POW, this.m_TopBatter[this.m_nSelectBat].grade);
				fCon += (int)this.m_TopBatter[this.m_nSelectBat].m_equipData_new.GetAbility(EnumList.eEQUIP_WEAR.CON, this.m_TopBatter[this.m_nSelectBat].grade);
			}
			else
			{
				fPow += (int)Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().GetAbility(EnumList.eEQUIP_WEAR.POW, this.m_TopBatter[this.m_nSelectBat].grade);
				fCon += (int)Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().GetAbility(EnumList.eEQUIP_WEAR.CON, this.m_TopBatter[this.m_nSelectBat].grade);
			}
		}
		// Item flags are refreshed from saved counts right before they are read.
		this.SetItemBool();
		if (this.m_bItem[(int)EnumList.HR_ITEM.HR_ITEM_POWER_UP])
		{
			fPow += 2f;
		}
		if (this.m_bItem[(int)EnumList.HR_ITEM.HR_ITEM_RANDOM])
		{
			if (Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.randomItem == 20001)
			{
				fPow += 5f;
			}
			if (Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.randomItem == 20002)
			{
				fCon += 10f;
			}
		}
		// Level 1 adds nothing; each level above 1 adds one point, so batterLevel {3, 1} gives +2
		// power and +0 contact.
		fPow += Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0] - 1;
		fCon += Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[1] - 1;
		// The item flags and random item index are handed to MenuDirector for the game.
		Director.MenuDirector.GetInstance().m_nHomerunItem = this.m_bItem;
		Director.MenuDirector.GetInstance().m_nHomerunRandomIdx = Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.randomItem;
		// For the friend batter, enhancement and uniform are left as they were; only this player's
		// own batter takes them from Net_Data here.
		if (!this.m_FriendInfoBox.gameObject.activeSelf)
		{
			Director.MenuDirector.GetInstance().m_nHomerunEnhance = Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel;
			Director.MenuDirector.GetInstance().m_nHomerunUniform = 0;
			// This scan stops at m_UniformCount, while InitMyMenuBatterUniformSetting scans the
			// whole equipment array; again, the last installed entry wins.
			for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_UniformCount; i++)
			{
				if (Network_Web.Net_Data.GetInstance().m_stHomerunEquipmentinfo[i].iInstall == 1)
				{
					Director.MenuDirector.GetInstance().m_nHomerunUniform = Network_Web.Net_Data.GetInstance().m_stHomerunEquipmentinfo[i].iIndex - 30000;
				}
			}
		}
		fPow += this.GetBatterUniformValue(true);
		fCon += this.GetBatterUniformValue(false);
		// The percentage uniform bonus is applied only when the weather multiplier does not boost
		// the batter (fWeather <= 1).
		if (fWeather <= 1f)
		{
			for (int j = 0; j < Network_Web.Net_Data.GetInstance().m_stHomerunUniform.Count; j++)
			{
				if (Network_Web.Net_Data.GetInstance().m_stHomerunUniform[j].nValueType1 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_GET_WEATHER_ADV_ALWAYS && Network_Web.Net_Data.GetInstance().m_stHomerunUniform[j].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
				{
					float fUniformRate = 1f;
					fUniformRate += Network_Web.Net_Data.GetInstance().m_stHomerunUniform[j].nValue1 * 0.01f;
					// Each bonus is truncated to a whole number before it is added. For example,
					// with pow 57.0 and nValue1 = 10 (so fUniformRate = 1.10), 57 * 1.10 - 57 = 5.7 and
					// pow becomes 62. Only the equipped uniform entry applies its percentage.
					fPow += (int)(fPow * fUniformRate - fPow);
					fCon += (int)(fCon * fUniformRate - fCon);
				}
			}
		}
		// The int casts truncate, so 61.9 becomes 61.
		Director.MenuDirector.GetInstance().m_nHomerunPow = (int)fPow;
		Director.MenuDirector.GetInstance().m_nHomerunCon = (int)fCon;
		if (this.m_nSelectBat != 3)
		{
			Director.MenuDirector.GetInstance().m_nBatNum = -1;
		}
	}

	/// <summary>
	/// Any count above zero turns the item on. The loop follows the length of the saved array, and
	/// m_bItem has five entries.
	/// </summary>
	private void SetItemBool()
	{
		for (int i = 0; i < Util.PlayerPrefabsDada.GetInstance().m_bHomerun_CheckItem.Length; i++)
		{
			this.m_bItem[i] = ((Util.PlayerPrefabsDada.GetInstance().m_bHomerun_CheckItem[i] <= 0) ? false : true);
		}
	}

	/// <summary>
	/// Returns the flat bonus of the first uniform table row matching the equipped uniform: the
	/// first value when its first type is the requested power or contact type, otherwise the second
	/// value when the second type matches, otherwise 0.
	/// </summary>
	private int GetBatterUniformValue(bool _pow)
	{
		int nUniformRow = -1;
		int i;
		// If no uniform entry matches the equipped uniform (none worn included), nUniformRow stays -1 and
		// there is no bonus.
		for (i = 0; i < Network_Web.Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
		{
			if (Network_Web.Net_Data.GetInstance().m_stHomerunUniform[i].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
			{
				nUniformRow = i;
				break;
			}
		}
		if (nUniformRow < 0)
		{
			return 0;
		}
		if (_pow)
		{
			if (Network_Web.Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValueType1 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_POWERUP)
			{
				return Network_Web.Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValue1;
			}
			if (Network_Web.Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValueType2 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_POWERUP)
			{
				return Network_Web.Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValue2;
			}
		}
		else
		{
			if (Network_Web.Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValueType1 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_CONTACTUP)
			{
				return Network_Web.Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValue1;
			}
			if (Network_Web.Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValueType2 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_CONTACTUP)
			{
				return Network_Web.Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValue2;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the score of the league entry whose nIndex equals nSeq, or 1000 when the league info
	/// or its list is missing or the user is not listed.
	/// </summary>
	private int GetLeagueScore(int nSeq)
	{
		int result = 1000;
		if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo != null && Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList != null)
		{
			for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count; i++)
			{
				if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nIndex == nSeq)
				{
					result = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nScore;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Both batter popups are closed when a match succeeds so neither stays open over the match
	/// view.
	/// </summary>
	private void InitClosePopupSetting()
	{
		this.m_ChangeBatterPop.gameObject.SetActive(false);
		this.m_FriendBatterPop.gameObject.SetActive(false);
	}

	public int GetMyLeagueScore()
	{
		return this.GetLeagueScore(Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq);
	}

	/// <summary>
	/// Returns grade 0 while the league info has not arrived.
	/// </summary>
	public int GetMyLeagueGrade()
	{
		if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo != null)
		{
			return Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nGrade;
		}
		return 0;
	}

	/// <summary>
	/// Comparison for List.Sort that puts higher totals first: it returns -1 when st1 is larger, 1
	/// when smaller, and 0 when equal.
	/// </summary>
	public int sortTotal(HomerunBattleModePage.stBATTERTOP3 st1, HomerunBattleModePage.stBATTERTOP3 st2)
	{
		if (st1.fTotal > st2.fTotal)
		{
			return -1;
		}
		if (st1.fTotal < st2.fTotal)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Forwards to the shop; bNetworkCheck defaults to true.
	/// </summary>
	public void UniformReflash(bool bBuy, bool bNetworkCheck = true)
	{
		this.m_ModeShop.GetComponent<HomerunModeShop>().UniformReflash(bBuy, bNetworkCheck);
	}

	public void BatteUpReflash(int nLevel)
	{
		this.m_ModeShop.BatteUpReflash(nLevel);
	}

	public void Network_ItemSetting(bool[] bItems)
	{
		this.m_ModeShop.GetComponent<HomerunModeShop>().SetShopItemSpite(bItems);
	}

	public void HRMode_FRBatter_InitNew()
	{
		this.m_FriendBatterPop.gameObject.SetActive(true);
		this.m_FriendBatterPop.InitFriend_new();
	}

	/// <summary>
	/// Raw homerun power of the selected batter, without the weather, equipment, item or uniform
	/// bonuses applied in SetGameStart_Abillity.
	/// </summary>
	public float GetMyBat_Pow()
	{
		return this.m_TopBatter[this.m_nSelectBat].get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER);
	}

	public float GetMyBat_Con()
	{
		return this.m_TopBatter[this.m_nSelectBat].get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT);
	}

	public void ClearSelect()
	{
		this.m_FriendBatterPop.ClearSelect();
	}

	/// <summary>
	/// Always stores the friend batter in slot 3 and shows its info box. Outside a live match (not
	/// connected, or match state at or below MATCH_ING) it is also selected at once; during a live
	/// match NetworkCheck_FriendBat relays the change instead.
	/// </summary>
	public void SelectFriendBat(int nIndex)
	{
		this.m_TopBatter[3] = this.m_FriendBatterPop.SelectFriendBat(nIndex);
		this.m_FriendInfoBox.gameObject.SetActive(true);
		this.m_FriendInfoBox.SetFriend_Info(nIndex);
		if (!CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME) || this.m_eMatchState <= HB_MATCH_STATE.MATCH_ING)
		{
			this.m_nSelectBat = 3;
			this.m_ChangeBatterPop.gameObject.SetActive(false);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
			this.m_FriendBtnUIfx.SetActive(true);
			this.m_FriendBatterPop.gameObject.SetActive(false);
			this.m_ModeShop.SetPreviewFlag(false);
			this.InitBatterPowCon(true);
		}
	}

	/// <summary>
	/// In a live match the friend card is relayed and the info box hidden again, leaving the local
	/// selection alone; otherwise the shop tab is locked for the friend batter.
	/// </summary>
	public void NetworkCheck_FriendBat()
	{
		if (CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME) && this.m_eMatchState > HB_MATCH_STATE.MATCH_ING)
		{
			this.SendRelayData_BatterChange(this.m_TopBatter[3], Director.MenuDirector.GetInstance().m_nHomerunUniform);
			this.m_FriendInfoBox.gameObject.SetActive(false);
		}
		else
		{
			this.ReflashLockBat(true);
		}
	}

	/// <summary>
	/// Redraws this player's batter, switches the shop to its item tab, then sets the lock; locking
	/// happens when a friend batter is in use.
	/// </summary>
	public void ReflashLockBat(bool bLock)
	{
		this.ReflashBatter_HomerunOnItem(HB_MODE_PLAYER_.ME);
		this.m_ModeShop.CallBackItemTepBtn();
		this.m_ModeShop.SetLockTep(bLock);
	}

	/// <summary>
	/// Shows or hides the parent object, which holds the whole page.
	/// </summary>
	public void SetActive(bool bActive)
	{
		base.transform.parent.gameObject.SetActive(bActive);
	}

	/// <summary>
	/// The state is recorded before its handler runs, so a handler that changes state again
	/// (JOINGAME_ENTER moves to JOINGAME_WAIT) leaves the later value. REGIST_WAIT and DEMY_WAIT
	/// have empty handlers and only record the state.
	/// </summary>
	public void Change_HRMode_State(HBATTLENET_MENU_STATE eState)
	{
		this.m_homebattle_state = eState;
		switch (eState)
		{
		case HBATTLENET_MENU_STATE.INIT:
			this.Initialize();
			break;
		case HBATTLENET_MENU_STATE.LOGIN_SEND:
			this.State_LoginSend();
			break;
		case HBATTLENET_MENU_STATE.REGIST_WAIT:
			this.State_Regist_Wait();
			break;
		case HBATTLENET_MENU_STATE.JOINGAME_ENTER:
			this.State_JoinGame_Endter();
			break;
		case HBATTLENET_MENU_STATE.JOINGAME_WAIT:
			this.State_JoinGame_Wait();
			break;
		case HBATTLENET_MENU_STATE.JOINGAME_READY:
			this.State_JoinGame_Ready();
			break;
		case HBATTLENET_MENU_STATE.JOINGAME_LEAVE:
			this.State_JoinGame_Leave();
			break;
		case HBATTLENET_MENU_STATE.GAME_START_WAIT:
			this.State_GameStart_Wait();
			break;
		case HBATTLENET_MENU_STATE.GAME_START:
			this.State_GameStart();
			break;
		case HBATTLENET_MENU_STATE.SEND_READY:
			this.State_SendReady();
			break;
		case HBATTLENET_MENU_STATE.OTHER_ENTER:
			this.State_OtherEnter();
			break;
		case HBATTLENET_MENU_STATE.OTHER_READY:
			this.State_OtherReady();
			break;
		case HBATTLENET_MENU_STATE.OTHER_LEAVE:
			this.State_OtherLeave();
			break;
		case HBATTLENET_MENU_STATE.MENU_BATTLE:
			this.State_MenuBattle();
			break;
		case HBATTLENET_MENU_STATE.DEMY_DATA:
			this.State_DemyData();
			break;
		case HBATTLENET_MENU_STATE.DEMY_WAIT:
			this.State_DemyWait();
			break;
		case HBATTLENET_MENU_STATE.NET_ERROR:
			this.State_NetError();
			break;
		}
	}

	/// <summary>
	/// On success the match view switches to MATCH_ING and UpdateChangeState starts the 10-second
	/// timeout. On failure the state returns to INIT without rerunning Initialize, so no timeout
	/// runs.
	/// </summary>
	private void State_LoginSend()
	{
		if (CNetworkManager.GetInstance().MatchNetworking(Network.E_SOCKETTYPE.GAME, Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN, Network.E_PVPMATCH_TYPE.PVPMATCH_RANDOM))
		{
			this.ChangeMatch_StateSetting(HB_MATCH_STATE.MATCH_ING);
		}
		else
		{
			this.m_homebattle_state = HBATTLENET_MENU_STATE.INIT;
		}
		this.m_count_delay = 0f;
	}

	private void State_Regist_Wait()
	{
	}

	/// <summary>
	/// The nested change runs first, so the state after this call is JOINGAME_WAIT with
	/// LEAVE_TYPE.NONE and this player not ready.
	/// </summary>
	private void State_JoinGame_Endter()
	{
		this.m_leavetype = LEAVE_TYPE.NONE;
		this.Change_HRMode_State(HBATTLENET_MENU_STATE.JOINGAME_WAIT);
		this.SetReadyBoolen(HB_MODE_PLAYER_.ME, false);
	}

	private void State_JoinGame_Wait()
	{
		this.SetPlayerReadyState(HB_MODE_PLAYER_.ME, HomerunModePlayer.MODE_READYSTATE.STANDBY);
		this.m_count_delay = 0f;
		this.SetReadyBoolen(HB_MODE_PLAYER_.ME, false);
	}

	/// <summary>
	/// Marks this player ready both in the panel and in m_bReady, which the offline check in
	/// UpdateChangeState reads.
	/// </summary>
	private void State_JoinGame_Ready()
	{
		this.SetPlayerReadyState(HB_MODE_PLAYER_.ME, HomerunModePlayer.MODE_READYSTATE.STANDBY_OK);
		this.ChangeMatch_StateSetting(HB_MATCH_STATE.MATCH_READY);
		this.m_count_delay = 0f;
		this.SetReadyBoolen(HB_MODE_PLAYER_.ME, true);
	}

	/// <summary>
	/// With a valid game key and an open game socket, a pending PvP request is cancelled (when room
	/// info exists) and a leave packet is sent. Otherwise the page goes straight to MENU_BATTLE.
	/// Either way this player's ready flag and the join data are reset.
	/// </summary>
	private void State_JoinGame_Leave()
	{
		this.m_leavetype = LEAVE_TYPE.MY;
		if (CNetworkManager.GetInstance().m_gamekey > -1 && CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME))
		{
			if (Network.CPacketProcessFunction.GetInstance().PvPRoomInfoCreate != null)
			{
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PVPREQUESTCANCEL);
			}
			CNetworkManager.GetInstance().m_netsend.Send_Battle(Network.E_TCPPACKET.COMM_CS_BATTLELEAVE);
		}
		else
		{
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.MENU_BATTLE);
		}
		this.SetReadyBoolen(HB_MODE_PLAYER_.ME, false);
		CNetworkManager.GetInstance().m_BattleJoin.Initialize();
	}

	/// <summary>
	/// Shows 3 on the countdown, saves the shop data and fixes the game settings; UpdateChangeState
	/// then counts down to GAME_START.
	/// </summary>
	private void State_GameStart_Wait()
	{
		this.m_count_delay = 0f;
		this.Set_ReadyCount(3, true);
		this.m_ModeShop.SaveDataShop();
		this.GameStart_Setting();
	}

	/// <summary>
	/// Switches the view to game start, marks the online menu as in game, and notifies the server
	/// that the PvP game has started.
	/// </summary>
	private void State_GameStart()
	{
		this.m_ViewState.ChangedStateSetting(HB_MODE_STATE.START_GAME);
		Director.MenuDirector.GetInstance().m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_GAME_BATTLE;
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PVPSTART);
		Network.CPacketProcessFunction.GetInstance().m_bInviteJoin = false;
	}

	/// <summary>
	/// Sends the ready packet, then moves this player to JOINGAME_READY, which also sets
	/// MATCH_READY.
	/// </summary>
	private void State_SendReady()
	{
		CNetworkManager.GetInstance().m_netsend.Send_Battle(Network.E_TCPPACKET.COMM_CS_BATTLEREADY);
		this.CallBack_MyChangeState(HB_CHANGE_STATE.WAITING_OK);
		this.ChangeMatch_StateSetting(HB_MATCH_STATE.MATCH_READY);
	}

	/// <summary>
	/// Fills the ENUMY1 panel from the join data. A random match sends a relay sync packet, while
	/// other match types reset the room info.
	/// </summary>
	private void State_OtherEnter()
	{
		this.Init_OtherData(false);
		this.SetPlayerReadyState(HB_MODE_PLAYER_.ENUMY1, HomerunModePlayer.MODE_READYSTATE.STANDBY);
		if (Network.CPacketProcessFunction.GetInstance().PvPMatchType == Network.E_PVPMATCH_TYPE.PVPMATCH_RANDOM)
		{
			Network.CPacketProcessFunction.GetInstance().SendRelaySyncPacket();
		}
		else
		{
			Network.CPacketProcessFunction.GetInstance().InitPvPRoomInfoCreate();
		}
		this.m_bPageIniti = true;
	}

	/// <summary>
	/// Sets the countdown to 5 without showing it; UpdateChangeState shows it each second and sends
	/// this player's ready when it reaches 0.
	/// </summary>
	private void State_OtherReady()
	{
		this.Set_ReadyCount(5, false);
		this.SetPlayerReadyState(HB_MODE_PLAYER_.ENUMY1, HomerunModePlayer.MODE_READYSTATE.STANDBY_OK);
		this.SetReadyBoolen(HB_MODE_PLAYER_.ENUMY1, true);
	}

	/// <summary>
	/// Clears the other player's panel, disconnects the game socket, resets the stored equipment,
	/// and returns the match type to random for the next match.
	/// </summary>
	private void State_OtherLeave()
	{
		this.m_leavetype = LEAVE_TYPE.OTHER;
		this.Init_OtherData(true);
		CNetworkManager.GetInstance().m_netsend.Send_Battle(Network.E_TCPPACKET.COMM_CS_BATTLELEAVE);
		this.SetReadyBoolen(HB_MODE_PLAYER_.ENUMY1, false);
		this.Initialize_BatterEqip();
		Network.CPacketProcessFunction.GetInstance().PvPMatchType = Network.E_PVPMATCH_TYPE.PVPMATCH_RANDOM;
		CNetworkManager.GetInstance().m_BattleJoin.Initialize();
	}

	/// <summary>
	/// When the other player left, only that player's side is reset and the page stays. Otherwise
	/// the game socket is closed: a match at MATCH_ING or later drops back to NON on this page, and
	/// with no match (NON) the page returns to the lobby with the main music.
	/// </summary>
	private void State_MenuBattle()
	{
		if (this.m_leavetype == LEAVE_TYPE.OTHER)
		{
			this.Init_OtherData(true);
		}
		else
		{
			CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.GAME);
			if (this.m_eMatchState >= HB_MATCH_STATE.MATCH_ING)
			{
				this.ChangeMatch_StateSetting(HB_MATCH_STATE.NON);
			}
			else
			{
				Sound_Control.GetInstance().Pause_Music_Main();
				Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);
				this.m_ModeShop.ResetInitShop();
				UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
				Network_Web.Net_Data.GetInstance().backToMainFromOtherMenu = true;
				MethodsManager.GetInstance().InitReturnPvP();
				MainLobbyPage.GetInstance().CallBackVSMode();
			}
		}
	}

	/// <summary>
	/// Fallback after a timeout: switches to offline, clears the game key and socket, requests a
	/// league match from the web server, and clears the ENUMY1 items. The flag set here is checked
	/// three seconds later by Invoke_SetEnumyReadyTrue.
	/// </summary>
	private void State_DemyData()
	{
		Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.OFFLINE;
		CNetworkManager.GetInstance().Init_GameKey();
		CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.GAME);
		Network_Web.Net_Data.GetInstance().m_sendparam[0] = 4.ToString();
		Network_Web.Net_Mgr.GetInstance().Web_LeagueMatching();
		bool[] bItem = new bool[5];
		this.SetItemInfo(HB_MODE_PLAYER_.ENUMY1, bItem);
		Network.CPacketProcessFunction.GetInstance().m_bDemyData = true;
		base.Invoke("Invoke_SetEnumyReadyTrue", 3f);
	}

	/// <summary>
	/// A return to NON in the meantime clears m_bDemyData, so a stale call does nothing.
	/// </summary>
	private void Invoke_SetEnumyReadyTrue()
	{
		if (Network.CPacketProcessFunction.GetInstance().m_bDemyData)
		{
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.OTHER_READY);
		}
	}

	private void State_DemyWait()
	{
	}

	/// <summary>
	/// The popup's button runs PopupClick_PopupConnect, which triggers the top frame's return
	/// button.
	/// </summary>
	private void State_NetError()
	{
		string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleManager__text0", new object[0]);
		string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleManager__text1", new object[0]);
		Util.PopupBox.GetInstance().SetPopupBox_TypeA(strTitle, strDesc, "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(this.PopupClick_PopupConnect), 0, 0, false, false, 0, 0);
	}

	public void PopupClick_PopupConnect(int value)
	{
		Frame_Top.GetInstance().returnButton();
	}

	/// <summary>
	/// The label and sound appear only when _isActive is true; OTHER_READY uses false and updates
	/// its own label.
	/// </summary>
	private void Set_ReadyCount(int _count, bool _isActive)
	{
		this.m_nReady_Count = _count;
		if (_isActive)
		{
			this.m_VSControll.SetProgressLabelText(VS_CONTROLL.VS_GAME_START_WAIT, BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text0", new object[]
			{
				this.m_nReady_Count
			}));
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF22);
		}
	}

	/// <summary>
	/// With true, hides the other player's panel, marks them not joined, disconnects and returns to
	/// NON. With false, builds their batter from the join data and shows the panel. Equipment from
	/// the join data is applied only when m_bDemyData is set, and a battle point of 0 is shown as
	/// 1000.
	/// </summary>
	public void Init_OtherData(bool _isInit)
	{
		if (_isInit)
		{
			this.m_Player[1].SetActive(false);
			CNetworkManager.GetInstance().m_BattleJoin.bJoined = false;
			CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.GAME);
			this.ChangeMatch_StateSetting(HB_MATCH_STATE.NON);
			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.GAME);
		}
		else
		{
			this.m_Player[1].SetActive(true);
			Data_Base.BatterInfo batterInfo = Data_Base.PlayerData.GetInstance().GetBatterByIndex(CNetworkManager.GetInstance().m_BattleJoin.ncardindex);
			Util.Utility.G_SetInt(batterInfo.g_level, CNetworkManager.GetInstance().m_BattleJoin.ncardlevel);
			if (Network.CPacketProcessFunction.GetInstance().m_bDemyData)
			{
				this.SetBatterEquipData(batterInfo);
			}
			string strNickName = CNetworkManager.GetInstance().m_BattleJoin.strNickName;
			if (CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint == 0)
			{
				CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint = 1000;
			}
			string strScore = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text6", new object[]
			{
				CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint
			});
			string strPictureUrl = CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl;
			this.SetAllInfo(HB_MODE_PLAYER_.ENUMY1, batterInfo, strNickName, strScore, strPictureUrl, null);
			this.SetPlayerWinInfo(HB_MODE_PLAYER_.ENUMY1, CNetworkManager.GetInstance().m_BattleJoin.hr_cwin);
			this.SetPlayerHonorInfo(HB_MODE_PLAYER_.ENUMY1, CNetworkManager.GetInstance().m_BattleJoin.nHonorLevel);
			this.ChangeMatch_StateSetting(HB_MATCH_STATE.MATCH_SUCCESS);
		}
	}

	public void CallBack_MyChangeState(HB_CHANGE_STATE eState)
	{
		switch (eState)
		{
		case HB_CHANGE_STATE.WAITING:
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.JOINGAME_WAIT);
			break;
		case HB_CHANGE_STATE.WAITING_OK:
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.JOINGAME_READY);
			break;
		}
	}

	/// <summary>
	/// IN is handled only with a non-empty nickname, without m_bDemyData, and either outside friend
	/// matches or when bTcpChange is false; it then requests the other account's equipment.
	/// WAITING_OK moves to OTHER_READY only once the match has reached MATCH_SUCCESS.
	/// </summary>
	public void CallBack_OtherChangeState(HB_CHANGE_STATE eState, bool bTcpChange = true)
	{
		switch (eState)
		{
		case HB_CHANGE_STATE.IN:
			if (CNetworkManager.GetInstance().m_BattleJoin.strNickName != null && CNetworkManager.GetInstance().m_BattleJoin.strNickName.Length > 0 && !Network.CPacketProcessFunction.GetInstance().m_bDemyData && (Network.CPacketProcessFunction.GetInstance().PvPMatchType != Network.E_PVPMATCH_TYPE.PVPMATCH_FRIENDS || !bTcpChange))
			{
				this.m_bPageIniti = false;
				Network_Web.Net_Recv.GetInstance().m_nOtherPage = 3;
				Network_Web.Net_Data.GetInstance().m_receive_account_idx = (int)CNetworkManager.GetInstance().m_BattleJoin.nOtherid;
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST);
				Network.CPacketProcessFunction.GetInstance().SetOther_InOutMsg(true, CNetworkManager.GetInstance().m_BattleJoin.strNickName);
				this.LiveMark_OnOff(true);
			}
			break;
		case HB_CHANGE_STATE.OUT:
			Network.CPacketProcessFunction.GetInstance().SetOther_InOutMsg(false, CNetworkManager.GetInstance().m_BattleJoin.strNickName);
			this.Change_HRMode_State(HBATTLENET_MENU_STATE.OTHER_LEAVE);
			break;
		case HB_CHANGE_STATE.WAITING:
			this.SetPlayerReadyState(HB_MODE_PLAYER_.ENUMY1, HomerunModePlayer.MODE_READYSTATE.STANDBY);
			break;
		case HB_CHANGE_STATE.WAITING_OK:
			if (this.m_eMatchState >= HB_MATCH_STATE.MATCH_SUCCESS)
			{
				this.Change_HRMode_State(HBATTLENET_MENU_STATE.OTHER_READY);
			}
			break;
		}
	}

	/// <summary>
	/// Runs every frame. In offline mode JOINGAME_WAIT moves to OTHER_ENTER, and on the next frame
	/// OTHER_ENTER moves to DEMY_WAIT. A ready state starts the countdown once both ready flags are
	/// true. The timed states below see any state changed earlier in the same frame.
	/// </summary>
	private void UpdateChangeState()
	{
		if (Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.OFFLINE)
		{
			switch (this.m_homebattle_state)
			{
			case HBATTLENET_MENU_STATE.JOINGAME_WAIT:
				this.Change_HRMode_State(HBATTLENET_MENU_STATE.OTHER_ENTER);
				break;
			case HBATTLENET_MENU_STATE.JOINGAME_READY:
			case HBATTLENET_MENU_STATE.OTHER_READY:
				if (this.GetReadyBoolen(HB_MODE_PLAYER_.ME) && this.GetReadyBoolen(HB_MODE_PLAYER_.ENUMY1))
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.GAME_START_WAIT);
				}
				break;
			case HBATTLENET_MENU_STATE.OTHER_ENTER:
				this.Change_HRMode_State(HBATTLENET_MENU_STATE.DEMY_WAIT);
				break;
			}
		}
		switch (this.m_homebattle_state)
		{
		case HBATTLENET_MENU_STATE.LOGIN_SEND:
			this.m_count_delay += Time.deltaTime;
			// After 10 seconds without progress, an open game socket or general network connection
			// leads to DEMY_DATA; with neither the error popup is shown.
			if (this.m_count_delay > 10f)
			{
				if (CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME))
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.DEMY_DATA);
				}
				else if (CNetworkManager.GetInstance().IsNetworkConnect())
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.DEMY_DATA);
				}
				else
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.NET_ERROR);
				}
				this.m_count_delay = 0f;
			}
			break;
		case HBATTLENET_MENU_STATE.JOINGAME_WAIT:
			this.m_count_delay += Time.deltaTime;
			if (this.m_count_delay > 10f)
			{
				if (CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME))
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.DEMY_DATA);
				}
				else if (CNetworkManager.GetInstance().IsNetworkConnect())
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.DEMY_DATA);
				}
				else
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.NET_ERROR);
				}
				this.m_count_delay = 0f;
			}
			break;
		case HBATTLENET_MENU_STATE.JOINGAME_READY:
			break;
		case HBATTLENET_MENU_STATE.GAME_START_WAIT:
			this.m_count_delay += Time.deltaTime;
			// Starting from 3, one step each second shows 2, 1 and 0, and at 0 GAME_START follows,
			// about three seconds after entry.
			if (this.m_count_delay > 1f)
			{
				this.m_count_delay = 0f;
				this.Set_ReadyCount(this.m_nReady_Count - 1, true);
				if (this.m_nReady_Count == 0)
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.GAME_START);
				}
			}
			break;
		case HBATTLENET_MENU_STATE.OTHER_READY:
		{
			this.m_count_delay += Time.deltaTime;
			// Starting from 5, the label shows 5, 4, 3, 2, 1, 0 on successive seconds; at 0
			// SEND_READY runs and moves the state on, so the decrement to -1 is never shown.
			if (this.m_count_delay > 1f)
			{
				this.m_count_delay = 0f;
				string strProgress = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text13", new object[]
				{
					this.m_nReady_Count
				});
				this.m_VSControll.SetProgressLabelText(VS_CONTROLL.VS_READY, strProgress);
				if (this.m_nReady_Count == 0)
				{
					this.Change_HRMode_State(HBATTLENET_MENU_STATE.SEND_READY);
				}
				this.m_nReady_Count--;
			}
			break;
		}
		}
		// Counts down once per second from StartInviteCount's 9. At 0 the lock is cleared first,
		// because CallBackMatchingCancel does nothing while it is set, then matching is cancelled
		// and a notice is shown.
		if (this.m_bInviteCount)
		{
			this.m_fInviteSecond += Time.deltaTime;
			if (this.m_fInviteSecond > 1f)
			{
				this.m_fInviteSecond = 0f;
				this.m_nInviteCount--;
				if (this.m_nInviteCount <= 0)
				{
					this.m_bInviteLock = false;
					this.CallBackMatchingCancel();
					string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("User_UpGrade_label1", new object[0]);
					string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text35", new object[0]);
					Util.PopupBox.GetInstance().SetPopupBox_TextUp(Util.ePopup_TextUp._Ok, strTitle, strDesc);
				}
			}
		}
	}

	/// <summary>
	/// Records the match state and updates the view to match. NON resets both panels, equipment,
	/// live mark, icon and invite lock. MATCH_ING hides the ENUMY1 batter. MATCH_SUCCESS shows it
	/// and closes the popups. MATCH_READY reapplies the uniform and switches the shop to its item
	/// tab.
	/// </summary>
	public void ChangeMatch_StateSetting(HB_MATCH_STATE eState)
	{
		this.m_eMatchState = eState;
		switch (eState)
		{
		case HB_MATCH_STATE.NON:
			this.SetPlayerReadyState(HB_MODE_PLAYER_.ME, HomerunModePlayer.MODE_READYSTATE.STANDBY);
			this.SetPlayerReadyState(HB_MODE_PLAYER_.ENUMY1, HomerunModePlayer.MODE_READYSTATE.STANDBY);
			this.SetMenuBatterActive(HB_MODE_PLAYER_.ENUMY1, false);
			this.m_ViewState.ChangedStateSetting(HB_MODE_STATE.MATCH_NON);
			Network.CPacketProcessFunction.GetInstance().m_bDemyData = false;
			this.Initialize_BatterEqip();
			this.LiveMark_OnOff(false);
			Frame_Top.GetInstance().SetPvpHideIcon(false);
			this.m_bInviteLock = false;
			this.EndInviteCount();
			break;
		case HB_MATCH_STATE.MATCH_ING:
			this.SetPlayerReadyState(HB_MODE_PLAYER_.ME, HomerunModePlayer.MODE_READYSTATE.STANDBY);
			this.SetMenuBatterActive(HB_MODE_PLAYER_.ENUMY1, false);
			this.m_ViewState.ChangedStateSetting(HB_MODE_STATE.MATCH_ING);
			Network.CPacketProcessFunction.GetInstance().m_bInviteJoin = false;
			this.LiveMark_OnOff(false);
			Frame_Top.GetInstance().SetPvpHideIcon(true);
			break;
		case HB_MATCH_STATE.MATCH_SUCCESS:
			this.SetMenuBatterActive(HB_MODE_PLAYER_.ENUMY1, true);
			this.InitClosePopupSetting();
			this.m_ViewState.ChangedStateSetting(HB_MODE_STATE.MATCH_SUCCESS);
			Frame_Top.GetInstance().SetPvpHideIcon(true);
			this.EndInviteCount();
			break;
		case HB_MATCH_STATE.MATCH_READY:
			this.InitMyMenuBatterUniformSetting();
			this.m_ModeShop.CallBackItemTepBtn();
			this.m_ViewState.ChangedStateSetting(HB_MODE_STATE.MATCH_READY);
			break;
		}
	}

	/// <summary>
	/// Layout: an int32 count, then one int8 (0 or 1) per item flag.
	/// </summary>
	public void SendRelayData_ItemData(bool[] bItemDatas)
	{
		Network.RelayData relayData = new Network.RelayData(Network.E_TCP_RELAY.RELAYMSG_PUBLIC_ITEMINFO);
		relayData.SetInt32(bItemDatas.Length);
		for (int i = 0; i < bItemDatas.Length; i++)
		{
			relayData.SetInt8(Convert.ToSByte(bItemDatas[i]));
		}
		Network.CPacketProcessFunction.GetInstance().sendBattleRelayData(relayData, -1L);
	}

	/// <summary>
	/// Layout: an int8 buy flag (1 or 0), then the int32 uniform number.
	/// </summary>
	public void SendRelayData_Uniform(bool bBuy, int nUniform)
	{
		Network.RelayData relayData = new Network.RelayData(Network.E_TCP_RELAY.RELAYMSG_HOMERUN_COSTUMEINFO);
		relayData.SetInt8((sbyte)(bBuy ? 1 : 0));
		relayData.SetInt32(nUniform);
		Network.CPacketProcessFunction.GetInstance().sendBattleRelayData(relayData, -1L);
	}

	/// <summary>
	/// Layout: card index, card level and uniform as int32, then the number of equipment slots with
	/// a serial above zero, then parts and index (int32) and serial (int64) for each such slot. The
	/// count is computed in a first pass so it can be written before the entries.
	/// </summary>
	public void SendRelayData_BatterChange(Data_Base.BatterInfo Batter, int nUniform)
	{
		Network.RelayData relayData = new Network.RelayData(Network.E_TCP_RELAY.RELAYMSG_PUBLIC_CARDCHANGE);
		relayData.SetInt32(Batter.Index);
		relayData.SetInt32(Util.Utility.G_GetInt(Batter.g_level));
		relayData.SetInt32(nUniform);
		int nEquipCount = 0;
		for (int i = 0; i < Batter.m_equipData_new.serial.Length; i++)
		{
			if (Batter.m_equipData_new.serial[i] > 0L)
			{
				nEquipCount++;
			}
		}
		relayData.SetInt32(nEquipCount);
		for (int j = 0; j < Batter.m_equipData_new.serial.Length; j++)
		{
			if (Batter.m_equipData_new.serial[j] > 0L)
			{
				relayData.SetInt32(Batter.m_equipData_new.nParts[j]);
				relayData.SetInt32(Batter.m_equipData_new.nIndex[j]);
				relayData.SetInt64(Batter.m_equipData_new.serial[j]);
			}
		}
		Network.CPacketProcessFunction.GetInstance().sendBattleRelayData(relayData, -1L);
	}

	public void SendInviteFriend()
	{
		this.m_FriendInvitePop.SendInviteFriend();
	}

	/// <summary>
	/// Only the ENUMY1 panel is refreshed; a missing batter or any other player returns early.
	/// </summary>
	public void ReInit_BatterEqip(HB_MODE_PLAYER_ ePlayer)
	{
		Data_Base.BatterInfo batterInfo = this.m_Player[(int)ePlayer].GetComponent<HomerunModePlayer>().m_BatterInfo;
		if (batterInfo == null)
		{
			return;
		}
		switch (ePlayer)
		{
		case HB_MODE_PLAYER_.ME:
			return;
		case HB_MODE_PLAYER_.ENUMY1:
			break;
		default:
			return;
		}
		this.SetBatterEquipData(batterInfo);
		this.SetShowBatterCard(HB_MODE_PLAYER_.ENUMY1, batterInfo, false);
		this.m_Player[(int)ePlayer].GetComponent<HomerunModePlayer>().ReflashBatter_HomerunOnItem(true, batterInfo);
	}

	/// <summary>
	/// Copies the equipment received in the join data into the batter. Entries with serial 0 or
	/// less are skipped, and each remaining entry goes to the slot given by its equip table parts
	/// value, not by its position in the received arrays.
	/// </summary>
	public void SetBatterEquipData(Data_Base.BatterInfo Batter)
	{
		int[] nParts = CNetworkManager.GetInstance().m_BattleJoin.nParts;
		int[] nEqipIndex = CNetworkManager.GetInstance().m_BattleJoin.nEqipIndex;
		long[] equipSerial = CNetworkManager.GetInstance().m_BattleJoin.EqipSerial;
		for (int i = 0; i < nEqipIndex.Length; i++)
		{
			if (equipSerial[i] > 0L)
			{
				int parts = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEqipIndex[i]].parts;
				Batter.m_equipData_new.nParts[parts] = nParts[i];
				Batter.m_equipData_new.nIndex[parts] = nEqipIndex[i];
				Batter.m_equipData_new.serial[parts] = equipSerial[i];
			}
		}
	}

	/// <summary>
	/// Setting every serial to -1 makes SetBatterEquipData skip all entries until new join data
	/// arrives.
	/// </summary>
	public void Initialize_BatterEqip()
	{
		for (int i = 0; i < CNetworkManager.GetInstance().m_BattleJoin.nParts.Length; i++)
		{
			CNetworkManager.GetInstance().m_BattleJoin.nParts[i] = -1;
			CNetworkManager.GetInstance().m_BattleJoin.nEqipIndex[i] = -1;
			CNetworkManager.GetInstance().m_BattleJoin.EqipSerial[i] = -1L;
		}
	}

	private void LiveMark_OnOff(bool bOn)
	{
		if (bOn)
		{
			this.m_LiveMark.GetComponent<UISprite>().alpha = 1f;
		}
		else
		{
			this.m_LiveMark.GetComponent<UISprite>().alpha = 0f;
		}
	}

	/// <summary>
	/// Restarts each wifi fade from alpha 0 and schedules itself again after 5 seconds, so the
	/// animation repeats for the page's lifetime.
	/// </summary>
	private void LiveMark_Wifi()
	{
		for (int i = 0; i < this.m_LiveWifi.Length; i++)
		{
			this.m_LiveWifi[i].GetComponent<TweenAlpha>().enabled = false;
			this.m_LiveWifi[i].GetComponent<UISprite>().alpha = 0f;
			this.m_LiveWifi[i].GetComponent<TweenAlpha>().enabled = true;
		}
		base.Invoke("LiveMark_Wifi", 5f);
	}

	/// <summary>
	/// Nine one-second steps, so an unanswered invite is cancelled after about nine seconds.
	/// </summary>
	public void StartInviteCount()
	{
		this.m_bInviteCount = true;
		this.m_nInviteCount = 9;
		this.m_fInviteSecond = 0f;
	}

	public void EndInviteCount()
	{
		this.m_bInviteCount = false;
		this.m_nInviteCount = 0;
		this.m_fInviteSecond = 0f;
	}

	/// <summary>
	/// Open popups are moved to y 1500 rather than deactivated, so they keep their state;
	/// AllPopup_Init moves them back to the origin.
	/// </summary>
	public void AllPopup_Disable()
	{
		if (this.m_FriendBatterPop.gameObject.activeSelf)
		{
			this.m_FriendBatterPop.transform.position = new Vector3(0f, 1500f, 0f);
		}
		if (this.m_FriendInvitePop.gameObject.activeSelf)
		{
			this.m_FriendInvitePop.transform.position = new Vector3(0f, 1500f, 0f);
		}
	}

	public void AllPopup_Init()
	{
		if (this.m_FriendBatterPop.gameObject.activeSelf)
		{
			this.m_FriendBatterPop.transform.position = new Vector3(0f, 0f, 0f);
		}
		if (this.m_FriendInvitePop.gameObject.activeSelf)
		{
			this.m_FriendInvitePop.transform.position = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Once an invite is accepted, cancelling is locked and the invite countdown stops.
	/// </summary>
	public void InviteSuccessLockOn()
	{
		this.m_bInviteLock = true;
		this.EndInviteCount();
		this.m_VSControll.SetProgressLabelText(VS_CONTROLL.VS_ENUMY_IN, null);
	}

	/// <summary>
	/// True only for a real opponent: the game socket is open, the match is past MATCH_ING, and the
	/// fallback data flag is not set.
	/// </summary>
	public bool IsMatchingLivePlayer()
	{
		return CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME) && this.m_eMatchState > HB_MATCH_STATE.MATCH_ING && !Network.CPacketProcessFunction.GetInstance().m_bDemyData;
	}
}
