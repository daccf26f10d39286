/*
 * Routes button and touch callbacks from the in-game UI to the match, batter, pitcher, sound, chat
 * and network singletons, and holds references to the match UI panels so other scripts can reach
 * them through the static Instance. Batting and pitching buttons pass fixed integer codes to the
 * batter and pitcher objects, so the codes chosen here must match what those objects expect. The
 * skip and auto-play cash popups freeze the game by setting Time.timeScale to 0 after saving the
 * previous scale in m_savetimescale. Their callbacks, or popupGamePauseRelease, put that scale
 * back.
 */
using UnityEngine;
using Director;
using Network;
public class GUIManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it is null until this component wakes, and the last instance to wake
	/// replaces any earlier one.
	/// </summary>
	public static GUIManager Instance;
	public bool m_bPause;

	public ui_TRMenuInfo ui_InMenuinfo;
	public UI_matchInfo ui_matchinfo;
	public gameInfo ui_gameinfo;
	public PlayerInfo ui_playinfo;
	public UIJudgmentInfo ui_judgment_script;
	public ScoreBoardInfo ui_scorebaordInfo;
	public StrikeZone s_strikezone;
	public UI_ScorePlus ui_scorePlus;
	public ui_ScBaseInfo ui_ScBaseInfo;
	public ui_defenderBtn ui_ScDefenderBtn;
	public ui_runnerBtn ui_ScrunnerBtn;
	public ui_playchangeInfo ui_scPlayerChangeInfo;
	public singleMissionScript ui_singleMissionScript;
	public GameObject uifx_FoulCrack;
    public ui_WeatherScript ui_WeatherScript2;
	public Bat_TimingBarInfo ui_BT_Bar;
    public gameInfo2 ui_gameinfo2;
	public PvpForamtionScript ui_pvpFormationScript;
	public NoticeWindowScript ui_pvpNoticeWindow;
	public GameObject def_Icon;

	public ui_PvpNoticeScript ui_PvpnotiSc;
	public PvpGageScript ui_PvpGageSc;
	public UI_userEmoticon ui_MyProfileEmoticon;
	public UI_userEmoticon ui_OpponentProfileEmoticon;
	public UI_userProfile m_PvpUserProfile;

	/// <summary>
	/// Holds the time scale captured just before a popup freezes the game, and is reset to 0 once
	/// restored. A second freezing popup must not open while one is pending, because its save would
	/// capture 0 and the later restore would keep the game frozen.
	/// </summary>
	private float m_savetimescale;

	void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
//-----------------------------------------
	public void ShowEmoticonPanel(){
		GameManager.MatchManager.GetInstance().ui_InMenuinfo.Show_Emoticon();
	}
//-----------------------------------------
	public void testBtnClick()
	{
		// Challenge mode uses its own pause menu, and outside it tutorial matches ignore the
		// button. In both cases the menu is only shown when it is not already active, so repeated
		// taps do nothing.
		if(Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			if(!Menu_ChallengePause.GetInstance().gameObject.activeSelf)
				Menu_ChallengePause.GetInstance().Show_Pause();
		}
		else
		{
			if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TUTORIAL)
				return;

			if(!Menu_InGamePause.GetInstance().gameObject.activeSelf)
				Menu_InGamePause.GetInstance().Show_Pause();
		}
	}
//-----------------------------------------
	public void CallbackViewChange()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		GameManager.MatchManager.GetInstance().ChangeTootaView();
	}
//-----------------------------------------
	public void IngmaePauseEvent()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
		Sound_Control.GetInstance().Stop_ALLPlay();
	}
//-----------------------------------------
	public void PlayChnageEvent()
	{
		GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable(-1, false);
		
		// Side 0 is used with the attacking team when the local player bats, and side 1 with the
		// defending team otherwise.
		if (GameManager.MatchManager.GetInstance().Match_isMyAttack())
			baseBallManager.CITEMMANAGER().SetPlayerChange(0, GameManager.MatchManager.GetInstance().Match_Get_AttTeam());
		else
			baseBallManager.CITEMMANAGER().SetPlayerChange(1, GameManager.MatchManager.GetInstance().Match_Get_DefTeam());

		// In PvP the change is also sent to the opponent as a packet with all-zero arguments,
		// after the local change has been applied.
		if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
			CPacketProcessFunction.GetInstance().Send_Player_Change(0,0,0,0);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
	}

	public void testPitching()
	{
		baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.PITCHING_AI);
	}

	public void BuntBtnPress(GameObject button)
	{
		// Tutorials GAME_SINGLE_1 and GAME_SINGLE_10 ignore bunt input. A button named exactly
		// "LBunt" sends swing code 3 and every other bunt button sends 4, and release sends the
		// same code as press.
		if(Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_1
			||
			Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_10)
			return;

		if (button.name.CompareTo("LBunt") == 0)
			baseBallManager.CBATTER().Set_swing(3);
		else
			baseBallManager.CBATTER().Set_swing(4);
	}

	public void BuntBtnRelease(GameObject button)
	{
		if(Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_1
			||
			Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_10)
			return;

		if (button.name.CompareTo("LBunt") == 0)
			baseBallManager.CBATTER().Set_swing(3);
		else
			baseBallManager.CBATTER().Set_swing(4);
	}

	public void SwingBtnClick(GameObject button)
	{
		// Maps the swing-type buttons by name: "levelswing" gives 1, "downswing" gives 0, and any
		// other name gives 2.
		if(button.name.CompareTo("levelswing") == 0)
			baseBallManager.CBATTER().Set_swing(1);
		else if(button.name.CompareTo("downswing") == 0)
			baseBallManager.CBATTER().Set_swing(0);
		else
			baseBallManager.CBATTER().Set_swing(2);
	}	

	public void SwingBtnPress(GameObject button){
		// Only tutorial GAME_SINGLE_1 blocks this, while the bunt buttons also block
		// GAME_SINGLE_10. Press passes event 1 and release passes event 2, each with UICamera's
		// last touch position.
		if(Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_1)
			return;
		baseBallManager.CBATTER().SwingEvent(1,UICamera.lastTouchPosition);
	}

	public void SwingBtnRelease(GameObject button)
	{
		if(Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_1)
			return;
		baseBallManager.CBATTER().SwingEvent(2,UICamera.lastTouchPosition);
	}

	public void ScreenTouchEvent(){
		GameManager.MatchManager.GetInstance().ScreenAllTouchEvent();
	}

	/// <summary>
	/// Press handlers send 0 to 5 for pitch buttons 1 to 6, and the matching release handlers send
	/// the same value plus 6. For example, button 3 sends 2 on press and 8 on release.
	/// </summary>
	public void ArsenalOnPress1()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(0);
	}
	
	public void ArsenalOnPress2()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(1);
	}
	
	public void ArsenalOnPress3()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(2);
	}
	
	public void ArsenalOnPress4()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(3);
	}
	
	public void ArsenalOnPress5()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(4);
	}
	
	public void ArsenalOnPress6()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(5);
	}
	
	public void ArsenalOnRelease1()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(6);
	}
	
	public void ArsenalOnRelease2()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(7);
	}
	
	public void ArsenalOnRelease3()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(8);
	}
	
	public void ArsenalOnRelease4()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(9);
	}
	
	public void ArsenalOnRelease5()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(10);
	}
	
	public void ArsenalOnRelease6()
	{
		baseBallManager.CPITCHER().SetArsenalTouch(11);
	}

	public void SetFoulCrack(Vector3 pos){
		// Places the effect at the same screen spot as the world point. The main camera turns the
		// point into viewport coordinates and the UI camera turns those back into its own world
		// space. Without a main camera nothing happens.
		Camera mainCamera = Camera.main;
		
		if (mainCamera != null)
		{
			Vector3 Pos = mainCamera.WorldToViewportPoint(pos);
			
			if (uifx_FoulCrack != null)
			{
				// Turning the object off and then on restarts its effect, even if it is still
				// showing.
				uifx_FoulCrack.SetActive(false);
				uifx_FoulCrack.SetActive(true);
				
				Camera curCamera = UICamera.currentCamera;
				// Without a UI camera, the effect is reactivated where it last was and no sound
				// plays.
				if (curCamera != null)
				{
					uifx_FoulCrack.transform.position = curCamera.ViewportToWorldPoint(Pos);
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF03_A);
				}
			}                                                               
		}
	}
	//-----------------------------------------
	public void CallBackChatting()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		Chat_Manager.GetInstance().Set_ChatWindowToggle();
	}
	//-----------------------------------------
	public void CallBackDirectEnd()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		// The inning selects a row of the skip-cost table, shifted by 12 in full-count mode, and
		// column 1 holds the cash price. For example, inning 3 in full-count mode reads row 15.
		int iIdx = Util.Utility.G_GetInt(GameManager.MatchManager.GetInstance().matchInfo.stInfo.inning);
		int iFullCount = (GameManager.MatchManager.GetInstance().matchInfo.bFullCountMode) ? 12 : 0;

		if(Data_Base.PlayerData.GetInstance().m_nSingleSkipCash[iIdx+iFullCount,1] > Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash)//캐쉬가 부족할경우 
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SKIPCHECK);
		else
		{
			// The message arguments are the price, the inning counted from 1, the half label
			// chosen by bhalf, ON or OFF for full-count mode, and the user's current cash.
			string sMssage = BpTextResourceManager.GetInstance().GetStringWithKey("DirectEnd_text3",new object[]{Data_Base.PlayerData.GetInstance().m_nSingleSkipCash[iIdx+iFullCount,1],iIdx+1,GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf ?
							BpTextResourceManager.GetInstance().GetStringWithKey("PopupBox_text73",new object[]{}) :
							BpTextResourceManager.GetInstance().GetStringWithKey("PopupBox_text74",new object[]{}) ,GameManager.MatchManager.GetInstance().matchInfo.bFullCountMode ? "ON":"OFF",Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash});
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE,EnumList.eP_F_SUB.NONE,EnumList.eP_F_ICON.CAUTION,string.Empty,
			                                                 sMssage,
			                                                 popupEvent,13,3300,-500);
			// The scale must be saved before it is zeroed, or the callback would restore 0 and the
			// game would stay frozen.
			m_savetimescale = Time.timeScale;
			Time.timeScale	= 0;
		}
	}
	public void popupEvent(int value){
		// An answer of 0 closes the popup and resumes at the saved scale. Any other value also
		// resumes and then sends the skip request. If the pitcher is still choosing a location or
		// pitch, its selection UI is hidden and the state jumps to the throw so play can continue.
		if(value == 0){
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
			Time.timeScale = m_savetimescale;
			m_savetimescale = 0;
		}else{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
			Time.timeScale = m_savetimescale;
			m_savetimescale = 0;
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SKIPCHECK);
			
			if(baseBallManager.CPITCHER().m_nState == EnumList.PITCHING_STATE.LOCATION  ||  baseBallManager.CPITCHER().m_nState == EnumList.PITCHING_STATE.CHOOSE)
			{
				baseBallManager.CPITCHER().ui_pitchingPoint.setVisible(false);
				baseBallManager.CPITCHER().ui_pitchingArsenal.setVisible(false);
				GameManager.TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.PITCHING_THROW);
			}
			// 메뉴 팝업 삭제
			GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable(6, false);
			
		}
	}
	//-----------------------------------------
	public void CallBackAutoPlay_Dir()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		int iIdx = Util.Utility.G_GetInt(GameManager.MatchManager.GetInstance().matchInfo.stInfo.inning);
		int iFullCount = (GameManager.MatchManager.GetInstance().matchInfo.bFullCountMode) ? 12 : 0;
		// Column 0 chooses the message: 8 selects the text that shows cash, 0 selects the text
		// that shows nGuny, and any other value leaves sMssage as initialized while the popup
		// still opens. Column 1 becomes the first message argument.
		int X3 = Data_Base.PlayerData.GetInstance().m_nSingleAutoCash[iIdx+iFullCount,0];
		int iInninge = Data_Base.PlayerData.GetInstance().m_nSingleAutoCash[iIdx+iFullCount,1];

		string sMssage = "";
		if(X3 == 8)
		{
			sMssage = BpTextResourceManager.GetInstance().GetStringWithKey("Newauto_x3_text1",new object[]{iInninge,iIdx+1,GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf ?
				BpTextResourceManager.GetInstance().GetStringWithKey("PopupBox_text73",new object[]{}) :
				BpTextResourceManager.GetInstance().GetStringWithKey("PopupBox_text74",new object[]{}) ,GameManager.MatchManager.GetInstance().matchInfo.bFullCountMode ? "ON":"OFF",Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash});
		}
		else if(X3 == 0)
		{
			sMssage = BpTextResourceManager.GetInstance().GetStringWithKey("autoplay_text2",new object[]{iInninge,iIdx+1,GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf ?
				BpTextResourceManager.GetInstance().GetStringWithKey("PopupBox_text73",new object[]{}) :
				BpTextResourceManager.GetInstance().GetStringWithKey("PopupBox_text74",new object[]{}) ,GameManager.MatchManager.GetInstance().matchInfo.bFullCountMode ? "ON":"OFF",Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny});
		}
		// Unlike the skip offer, this popup always opens and freezes the game, and it is answered
		// through popupEvent2.
		Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE,EnumList.eP_F_SUB.NONE,EnumList.eP_F_ICON.CAUTION,string.Empty,
		                                                 sMssage,
		                                                 popupEvent2,13,3300,-500);
		m_savetimescale = Time.timeScale;
		Time.timeScale	= 0;
	}

	/// <summary>
	/// Restores the scale saved by a freezing popup and clears the saved value, the same steps
	/// popupEvent and popupEvent2 take on an answer of 0.
	/// </summary>
	public void popupGamePauseRelease(){

		Time.timeScale = m_savetimescale;
		m_savetimescale = 0;
	}

	public void popupEvent2(int value){
		// On a nonzero answer the game stays frozen here and only the auto-play request is sent.
		// m_savetimescale keeps the old scale so popupGamePauseRelease can restore it later.
		if(value == 0){
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
			Time.timeScale = m_savetimescale;
			m_savetimescale = 0;
		}else{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.SINGLE_INGAMEAUTO);
		}
	}
	//-----------------------------------------
	public void CallBackEmoticon(GameObject button){

		GameManager.MatchManager.GetInstance().ui_InMenuinfo.Hide_Emoticon();

		// The button name must be a plain integer, or int.Parse throws. Names count from 1 while
		// the relay index counts from 0, so button "1" sends 0.
		int iValue = int.Parse(button.name);

		CPacketProcessFunction.GetInstance().SendRelayEmoticon(iValue-1);
	}

	public void Set_PvP_Notice(EnumList.PVP_NOTICE_TYPE _type)
	{
		ui_PvpnotiSc.setVisible(true);
		ui_PvpnotiSc.SetNotice(_type);
	}
	public void Set_PvP_TimerNoti(bool bMygage, EnumList.PVP_GAGE_TYPE _type, float TimeMax)
	{
		ui_PvpGageSc.gameObject.SetActive(true);
		ui_PvpGageSc.SetGageTimer(bMygage ,_type, TimeMax);
	}
	public void SettingPVP_SC()
	{
		// The PvP notice window is only turned on in single PvP mode, and it is never turned off
		// here.
		if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
			ui_pvpNoticeWindow.gameObject.SetActive(true);
	}
	
	//-----------------------------------------
	//-----------------------------------------
}
