/*
 * Builds and runs the league ranking page. Start reads the game type from Net_Data.m_sendparam[0]
 * and runs one mode setup, which picks the title, the tab layout and the grade image table. Init
 * then fills the player's grade, the countdown, the status bar, the league and friend lists and
 * the reward tables from the shared Net_Data and PlayerData singletons. Update counts the league's
 * remaining seconds down once a second and hands the reset to MainMenu at zero. Button callbacks
 * switch tabs, scroll lists, open the reward and grade popups, and send lineup or battle requests
 * that find the chosen row from its "clip_NNN" object name. CallBackReturn restores the top frame
 * and the page the player came from while the page object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Network_Web;

/// <summary>
/// Lists and status texts are built once in Start from Net_Data and are not refreshed by later
/// changes to it. The one exception is the countdown label, which Update redraws every second.
/// </summary>
public class RankingPage : MonoBehaviour
{
	public UISprite m_SpriteTitle;				// 타이틀	
	/// <summary>
	/// Only passed to TabSetting, where Homerun_Single, Homerun_Battle and SeasonBattle all hide
	/// tab 3. The enum values are never used as tab indexes.
	/// </summary>
	private enum Tab
	{
		Battle,
		Homerun_Single,
		Homerun_Battle,
		SeasonBattle,
	}

	public UISprite[] m_TabSprite;				// 탭 버튼
	public GameObject[] m_TabPanel;				// 탭 패널
	public GameObject[] m_MyState;				// 내 상태정보
	public Transform m_MyGrade;					// 내 등급 그림
	public UILabel m_LastTime;					// 시간정보
	public UILabel[] m_MyRankText;				// 내 랭킹표시
	public UILabel[] m_MyScoreText;				// 내 스코어표시
	public UISprite[] m_LeagueReward;			// 리그 보상 BG
	public UILabel[] m_LeagueRewardText;		// 리그 보상 텍스트
	public UILabel[] m_LeagueRewardCount;		// 리그 보상 개수
	public UITexture[] m_MyGradeTexture;		// 내 등급 이미지
	public UITexture[] m_MyGradeNumTexture;		// 내 등급 넘버 이미지
	public UILabel m_MyGradeText;				// 내 등급 텍스트	
	public UILabel m_MyGradeDesc;				// 내 등급 기타설명 텍스트
	public UISprite m_MyLevel;					// 내 레벨
	/// <summary>
	/// The player's place in the league list as a whole percent, computed in InitRank_League as
	/// rank / list size × 100 and truncated, so rank 3 of 40 gives 7. It stays 100 when the player
	/// is not in the list. Init, InitRank_Friend and the reward table all read it, so
	/// InitRank_League has to run before them.
	/// </summary>
	private int m_nMyPercent = 100;				// 내 랭킹 퍼센트
	/// <summary>
	/// Zero-based index of the player in the sorted league list, or -1 when absent. The reward
	/// table compares m_nMyRanking + 1 against rank ranges, so an absent player is compared as rank
	/// 0.
	/// </summary>
	private int m_nMyRanking = -1;				// 내 석차
	/// <summary>
	/// Image names indexed by grade 0 to 12, assigned by the mode setup in Start before Init reads
	/// them. Index 0 is "none", and each group of three grades shares one name whose last
	/// character, '1' to '4', picks the number image prefix ui_b, ui_s, ui_g or ui_w.
	/// </summary>
	private string[] m_GradeName;				// 이미지명
	/// <summary>
	/// Thirteen display names read from the text resources when the component is created, indexed
	/// by grade the same way as m_GradeName.
	/// </summary>
	private string[] m_GradeName2 = BpTextResourceManager.GetInstance().GetStringArrayWithKey("RankingPage_text0_1", 13);		// 등급명

	public UIDraggablePanel2 m_pScroll_League;	// 전체리그 스크롤뷰
	public UIDraggablePanel2 m_pScroll_Friend;	// 친구리그 스크롤뷰
	public UIDraggablePanel2 m_pScroll_History1;	// 공격히스토리 스크롤뷰
	public UIDraggablePanel2 m_pScroll_History2;	// 방어히스토리 스크롤뷰
	// The URL each list row's photo was last given, so a download that ends after its row was
	// reused for another player is not drawn on it.
	private Dictionary<UITexture, string> m_PhotoURL = new Dictionary<UITexture, string>();
	public UIScrollBar m_pScroll_League_bar;	// 스크롤뷰 바
	public UIScrollBar m_pScroll_Friend_bar;	// 스크롤뷰 바
	public GameObject[] m_pHistoryPage;			// 히스토리창(공격, 방어 2개)
	public UILabel[] m_pLabelRankReward;		// 보상 등급들 라벨
	public GameObject m_myClassPos;				// 내 등급 위치
	public UILabel m_myClassPosState;			// 내 등급 위치 텍스트
	public UISprite[] m_ClassBar;				// 등급 바들
	public UILabel[] m_ClassPerText;			// 등급 퍼센트
	public UILabel[] m_ClassName;				// 등급 명칭
	public UITexture m_popGrade;				// 등급 팝업 등급 이미지
	public UITexture m_popGradeNum;				// 등급 팝업 등급 넘버 이미지
	public UILabel m_popGradeText;				// 등급 팝업 등급
	public UILabel m_popRank;					// 등급 팝업 등수명
	public UILabel m_popScore;					// 등급 팝업 스코어
	public UILabel m_popPercent;				// 등급 팝업 퍼센트
	public UISprite m_popReward;				// 등급 팝업 보상 BG	
	public UILabel m_popRewardText;				// 등급 팝업 보상 텍스트
	public UILabel m_popText;					// 등급 팝업 보상 문구
	private GameObject m_RewardCard;			// 등급 팝업 보상 보드

	// 라인업라벨
	public UILabel[] m_pLineUpText;				// 라인업 라벨

	// 리그준비버튼 
	public GameObject m_ReadyBtn;				// 리그 준비 버튼

	public GameObject m_pPopup;					// 등급 표시 팝업
	public GameObject m_pEndPopup;				// 종료일 경우 표시되는 팝업
	/// <summary>
	/// Set to true in Start only on the reward branch. CallBackPopupNo reads it to decide whether
	/// closing the grade popup also opens the end popup.
	/// </summary>
	private bool m_IsEndPopup;					// 종료팝업 출현여부 체크용
	public UILabel[] m_endPopText;
	public UITexture m_popGrade2;				// 종료 팝업 등급 이미지
	public UITexture m_popGradeNum2;			// 종료 팝업 등급 넘버 이미지
	public UILabel m_popGradeText2;				// 종료 팝업 등급

	// 등급 보상 팝업창////////
	public UIDraggablePanel2 m_LeaguRankReward;			// 리그 보유 등급 스크롤
	//////////////////////

	// 랭킹초기화시간 미표시 라벨
	public UILabel m_RankingReset;

	// 정렬버튼 라벨
	public UILabel[] m_sortBtnLabel;

	/// <summary>
	/// Guard for CallBackGameReady so the battle menu is opened at most once per page. Start clears
	/// it, and the tutorial path clears it again just before calling.
	/// </summary>
	public bool m_bGameStart;					// 이미 게임 시작했음 체크

	// 보상확인 팝업
	public GameObject m_pPopup_Reward;			// 보상확인 팝업(보상리스트 묶음)
	public UILabel m_pTitle_Reward;				// 보상확인 팝업_타이틀
	public UIDraggablePanel2 m_pScroll_Reward;	// 보상확인 팝업_스크롤
	public UIScrollBar m_pScrollbar_Reward;		// 보상확인 팝업_스크롤바

	/// <summary>
	/// Time.time after which Update may tick the countdown again. It starts at 0, so the first
	/// Update after the page opens ticks at once.
	/// </summary>
	private float m_fNextTime;					// 시간 갱신 체크용

	private int nDay;							// 남은 날짜
	private int nHour;							// 남은 시간
	private int nMinu;							// 남은 분
	private int nSeco;							// 남은 초

	/// <summary>
	/// Set when the countdown reaches zero, so the local push and the page reset in Update run only
	/// once.
	/// </summary>
	private bool m_bReset;

	/// <summary>
	/// Parsed from m_sendparam[0] in Start. The cases handled here are 1, 2, 3, 4 and 6, and any
	/// other value runs no mode setup.
	/// </summary>
	private int m_gametype;						// 야구구단이냐 베이스스타야냐 홈런레이스 홈런더비

	/// <summary>
	/// Zero-based index of the player's row in the league and friend lists, used to scroll each
	/// list to that row. When the player is not found it stays 0, which scrolls to the top.
	/// </summary>
	private int m_nMyRankNum_League = 0;
	private int m_nMyRankNum_Friend = 0;

	// Mask
	public GameObject m_BgMask;
	
	/// <summary>
	/// Frame_Top's starting render queue from before setFrametopRenderQueue changed it. The flag
	/// below records that it was saved, and CallBackReturn restores the value only when that flag
	/// is set.
	/// </summary>
	private int m_nFrameRenderQue;
	private bool m_bFrameRenderQueSaved;

	/// <summary>
	/// Makes OnEnable's work run once per instance. Nothing resets it, so re-enabling the same
	/// object skips InitFrameTop.
	/// </summary>
	private bool m_bEnable;

	private static RankingPage pInstance = null;
	/// <summary>
	/// Returns the cached instance, or searches the scene when none is cached. It returns null if
	/// no RankingPage exists. OnEnable also stores the component here.
	/// </summary>
	public static RankingPage GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = (RankingPage) GameObject.FindObjectOfType(typeof(RankingPage));
		}	
		return pInstance;
	}
	
	/// <summary>
	/// Clears the static reference so GetInstance does not return this destroyed page and searches
	/// the scene again next time.
	/// </summary>
	void OnDestroy()
	{
		if (pInstance != null)
		{
			pInstance = null;
		}
	}

	void OnEnable()
	{
		if (m_bEnable == true)
			return;
		
		m_bEnable = true;
		// Registers this component as the instance before anything else asks for it, since Start
		// runs after OnEnable.
		pInstance = this;
		
		Frame_Top.GetInstance().InitFrameTop(7);
	}

	/// <summary>
	/// Saves Frame_Top's current starting render queue into m_nFrameRenderQue and then replaces it.
	/// It does nothing when no object named "Frame_Top" exists. Start calls it at most once per
	/// mode, so the saved value is the queue from before the page opened.
	/// </summary>
	void setFrametopRenderQueue(int renderQueue)
	{
		GameObject frametopObj = GameObject.Find("Frame_Top");
		if( frametopObj != null)
		{
			// 원래 값 보관해놓고
			m_nFrameRenderQue = frametopObj.GetComponent<UIPanel>().startingRenderQueue;
			m_bFrameRenderQueSaved = true;
			// 변경
			frametopObj.GetComponent<UIPanel>().startingRenderQueue = renderQueue;
		}
	}

	// 원래 값으로 셋팅
	void setFrametopRenderQuque()
	{
		GameObject frametopObj = GameObject.Find("Frame_Top");
		if( frametopObj != null)
		{
			// Unlike the restore in CallBackReturn, this one does not check
			// m_bFrameRenderQueSaved. If nothing was saved, it writes the field's default of 0.
			frametopObj.GetComponent<UIPanel>().startingRenderQueue = m_nFrameRenderQue;
		}
	}

	/// <summary>
	/// Fills fixed label texts, then runs the mode setup chosen by m_sendparam[0]. That setup must
	/// run before Init, because Init and the list builders index m_GradeName, which only the setup
	/// assigns. After Init, Start shows tab panel 0, chooses the end-of-league popup, and handles
	/// the lose-result and tutorial shortcuts into CallBackGameReady.
	/// </summary>
	void Start ()
	{
		// 1위 ~ 10위 보상목록 텍스트
		for(int i = 0; i < 4; i++)
		{
			// Labels are looked up by name under the parent object, so any of the four that are
			// missing are skipped instead of failing.
			UILabel label = ObjectTools.findChild<UILabel>(transform.parent.gameObject, string.Format("RankingPage_label_reward{0}", i), true);
			if(label != null)
			{
				label.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_label3");
				Util.Utility.setOffsetForTw(label.transform, 0f, -2f);
			}
		}

		// 지난 랭킹 보상 텍스트
		UILabel label_weeklyReward = ObjectTools.findChild<UILabel>(transform.parent.gameObject, "RankingPage_label_weeklyreward", true);
		if(label_weeklyReward != null)
		{
			label_weeklyReward.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_label9");
		}

		// 지난 주 랭킹보물상자 텍스트
		UILabel leagueStateInboxLabel = ObjectTools.findChild<UILabel>(transform.parent.gameObject, "LeagueStateInboxLabel", true);
		if(leagueStateInboxLabel != null)
		{
			leagueStateInboxLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_label17");
		}
		

		// 시합 버튼 텍스트
		UILabel readlyBtnLabel = ObjectTools.findChild<UILabel>(transform.parent.gameObject, "01_ready_text_label", true);
		if(readlyBtnLabel != null)
		{
			readlyBtnLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("single_menu_text_04");
			Util.Utility.setOffsetForTw(readlyBtnLabel.transform, 0f, -2f);
		}

		// 오른쪽 라인업 텍스트
		for(int i = 0; i < 4; i++)
		{
			UILabel rightLineupLabel = ObjectTools.findChild<UILabel>(transform.parent.gameObject, string.Format("Lineup_label_{0}", i), true);
			if(rightLineupLabel != null)
			{
				rightLineupLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_TeamInfo_label3");
			}
		}
		// 타이틀
		CB_Util.GetInstance().LabelManegement(this.gameObject, "RankingPage_label0" , 48 );
		
		// Marks the page as open. Hide_RankignPage clears this flag again.
		Director.MenuDirector.GetInstance().m_bRankPage = true;
		m_bReset = false;
		m_bGameStart = false;

		if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.LOBBY )
		{
			MainLobbyPage.GetInstance().m_MainLobbyPage.SetActive(false);
		}

		// int.Parse throws a FormatException if the first send parameter is not a number, and
		// Start would stop here.
		m_gametype = int.Parse(Net_Data.GetInstance().m_sendparam[0]);
		// The background mask is off by default. Only the league entry of mode 4 and mode 6 turn
		// it on.
		m_BgMask.SetActive(false);

		switch( m_gametype )
		{
		case 1:	InitSingle();			break;
		case 2:
			InitBattle();
			// The Frame_Top queue set here is written back by CallBackReturn using the saved
			// value.
			setFrametopRenderQueue(3055);
			// Battle mode also hides the main indicator while the page is open.
			Indicator.GetInstance().setMainVisible (false);
			break;
		case 3:
			m_ReadyBtn.SetActive(false);
			// Homerun single mode hides the homerun page. CallBackReturn does not show it again
			// for mode 3 unless HomerunPage still exists.
			HomerunPage.GetInstance().HomerunPageActive(false);
			InitHomerun_Single();
			setFrametopRenderQueue(3055);
			break;
		case 4:
			m_ReadyBtn.SetActive(false);
			// 홈런레이스 리그에서 들어온 건지, 홈런구단에서 들어온건지
			if(Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance() != null)
			{
				// 홈런레이스 리그입장
				m_BgMask.SetActive(true);
				// The page is set to 3250, Frame_Top to 3255 and the reward popup to 3275. NGUI
				// draws higher starting queues later, so the top frame covers the page and the
				// reward popup covers both.
				setFrametopRenderQueue(3255);
				
				// RankPage 앞으로
				GetComponentInParent<UIPanel>().startingRenderQueue = 3250;
				
				// 보상Popup 앞으로
				m_pPopup_Reward.GetComponent<UIPanel>().startingRenderQueue = 3275;
				
				// 랭킹페이지 열릴때 상단 Menu icon 숨김 ( 랭킹페이지도 사라지면서 다시 보여줌)
				Frame_Top.GetInstance().SetPvpHideIcon(true);
			}
			else if(HomerunPage.GetInstance() != null)
			{
				// 홈런구단페이지 보이지 않게 처리.
				HomerunPage.GetInstance().HomerunPageActive(false);
			}
			// Runs for both ways into mode 4. Only the mask, the layering and the icon hiding
			// differ between the two entry paths.
			InitHomerun_Battle();
			break;
		case 6:
			// 시즌배틀
			m_ReadyBtn.SetActive(false);
			m_BgMask.SetActive(true);
			
			// Season battle always gets the same layering as the league entry of mode 4, without
			// checking where the player came from.
			InitSeasonBattle();
			
			setFrametopRenderQueue(3255);
			
			// RankPage 앞으로
			GetComponentInParent<UIPanel>().startingRenderQueue = 3250;
			
			// 보상Popup 앞으로
			m_pPopup_Reward.GetComponent<UIPanel>().startingRenderQueue = 3275;
			
			// 랭킹페이지 열릴때 상단 Menu icon 숨김 ( 랭킹페이지도 사라지면서 다시 보여줌)
			Frame_Top.GetInstance().SetPvpHideIcon(true);
			break;
		}

		// 정렬버튼 텍스트
		m_sortBtnLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("rank_top_text1");
		// The first two labels and the last two get the same pair of texts: top first, then the
		// player's own rank.
		m_sortBtnLabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("rank_my_text1");
		m_sortBtnLabel[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("rank_top_text1");
		m_sortBtnLabel[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("rank_my_text1");
		
		// Must follow the switch above, because Init reads m_GradeName and m_gametype, which the
		// mode setup has just set.
		Init();

		// Hides all four panels and then shows panel 0. LineUpBtn and CallBackVS treat panel 0 as
		// the league list and panel 1 as the friend list.
		for (int i = 0; i < 4; i++)
			m_TabPanel[i].SetActive(false);

		m_TabPanel[0].SetActive(true);

		m_pEndPopup.SetActive(false);
		m_IsEndPopup = false;
		int nState = Net_Data.GetInstance().m_stLeagueInfo.nState;
		// A state of -1, or a reward rank of -1, means there is no popup. Both popup branches set
		// nRank to -1 after showing, so reopening the page with the same Net_Data shows no popup
		// again.
		if(nState == -1 || Net_Data.GetInstance().m_stLeagueReward.nRank == -1)
		{
			m_pPopup.SetActive(false);
		}
		else if(nState == 3 )
		{
			// State 3 shows the grade popup with an empty reward card and does not arm the end
			// popup.
			m_pPopup.SetActive(true);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
			InitNoRewardPopup();
			Net_Data.GetInstance().m_stLeagueReward.nRank = -1;
		}
		else
		{
			// Any other state shows the reward version and arms the end popup. The end popup
			// appears when the grade popup is closed through CallBackPopupNo.
			m_IsEndPopup = true;
			m_pPopup.SetActive(true);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
			InitRewardPopup();
			Net_Data.GetInstance().m_stLeagueReward.nRank = -1;
		}

		// Only battle mode 2 takes the lose-result shortcut straight into CallBackGameReady. The
		// flag is cleared so that opening the page again does not repeat it.
		if (Director.MenuDirector.GetInstance().m_bResultLoseMode == true && int.Parse(Net_Data.GetInstance().m_sendparam[0]) == 2 )
		{
			CallBackGameReady();
			Director.MenuDirector.GetInstance().m_bResultLoseMode = false;
		}

		m_RankingReset.text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text1");

		// 튜토리얼 강제 코드
		if (Director.MenuDirector.GetInstance().m_bTutorial == true)
		{
			m_bGameStart = false;
			// Forces the game type parameter to "2" so the checks inside CallBackGameReady pass.
			// m_gametype keeps the value parsed earlier.
			Net_Data.GetInstance().m_sendparam[0] = 2.ToString();
			CallBackGameReady();
		}
	}
	
	/// <summary>
	/// Advances the league countdown by one second each time Time.time passes m_fNextTime, and
	/// redraws the remaining time label.
	/// </summary>
	void Update()
	{
		// Ticks only while nTime is 0 or more. The decrement below can take it to -1, and after
		// that the countdown stops.
		if (Net_Data.GetInstance().m_stLeagueInfo.nTime >= 0 && Time.time > m_fNextTime)
		{
			m_fNextTime = Time.time + 1;
			
			// Writes back into Net_Data, so every reader of m_stLeagueInfo.nTime sees the same
			// countdown.
			Net_Data.GetInstance().m_stLeagueInfo.nTime--;

			// Splits the seconds into days, hours, minutes and seconds. For example, 90061 gives 1
			// day (90061 / 86400), 1 hour (3661 / 3600), 1 minute (61 / 60) and 1 second (90061 %
			// 60).
			nDay = Net_Data.GetInstance().m_stLeagueInfo.nTime / 86400;
			nHour = Net_Data.GetInstance().m_stLeagueInfo.nTime % 86400 / 3600;
			nMinu = Net_Data.GetInstance().m_stLeagueInfo.nTime % 86400 % 3600 / 60;
			nSeco = Net_Data.GetInstance().m_stLeagueInfo.nTime % 60;
			m_LastTime.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text1", nDay, nHour, nMinu, nSeco);
			
			// At zero all four parts are 0, or nSeco is -1 after the step from 0 to -1. Either way
			// the branch fires, and m_bReset keeps it to a single run.
			if (nDay <= 0 && nHour <= 0 && nMinu <= 0 && nSeco <= 0 && m_bReset == false)
			{
				m_bReset = true;
				// 로컬 푸쉬
				AchieveManager.instance.LocalPush(2, 1, "RankingPage_text32");
				MainMenu.GetInstance().reSetRankingPage();
			}
		}
	}

	/// <summary>
	/// Leaves the page and returns to the screen it was opened from. Unity delays the Destroy in
	/// Hide_RankignPage to the end of the frame, so the rest of this method still runs on this
	/// component.
	/// </summary>
	public void CallBackReturn()
	{
		// 버튼
		Frame_Top top = GameObject.FindObjectOfType<Frame_Top>();
		if(top  != null)
		{
			// 우측 상단 버튼
			UIManager.eMANU MenuMode = UIManager.ViewManager.GetInstance().m_eViewMode;
			// Sets the top frame's main type from the current view mode. Any view mode not listed
			// leaves it unchanged.
			if(MenuMode == UIManager.eMANU.HOMERUN)
			{
				Frame_Top.GetInstance().m_nMainType = 3;
			}
			else if( MenuMode == UIManager.eMANU.HOMERUN_BATTLE || MenuMode == UIManager.eMANU.NEW_HOMERUN_BATTLE)
			{
				Frame_Top.GetInstance().m_nMainType = 4;
			}
			else if( MenuMode == UIManager.eMANU.NEW_SEASON_BATTLE)
			{
				Frame_Top.GetInstance().m_nMainType = 22;
			}
		}

		Hide_RankignPage();

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

		// Parses the parameter again instead of using m_gametype, so a parameter changed while the
		// page was open, such as by the tutorial path, decides where the player returns.
		int eGameType = int.Parse(Network_Web.Net_Data.GetInstance().m_sendparam[0]);

		// Battle mode goes back to the lobby's play-mode screen. Modes 3 and 4 reopen either the
		// homerun battle mode page or the homerun page, whichever Start hid, and mode 6 reopens
		// the season battle mode page.
		if (eGameType == 2)
		{
			Indicator.GetInstance().Active();
			Director.MenuDirector.GetInstance().m_nResultMode = 0;
			UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
			MainLobbyPage.GetInstance().CallBackPlayGameMode();
			Net_Data.GetInstance().backToMainFromOtherMenu = true;
		}
		else if(eGameType == 3 || eGameType == 4 )
		{
			// 돌아갈페이지 셋팅
			if(Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance() != null)
			{
				// 홈런레이스 리그입장
				HomerunBattleModePage.GetInstance().SetActive(true);
				// Called after SetActive(true), the same order the season branch below relies on.
				HomerunBattleModePage.GetInstance().AllPopup_Init();
				
				// MainLobby 세팅
				MainMenu.GetInstance().SetMainLobbyCameraFlag(true);
				
				// 상단에 pvp 숨기기
				Frame_Top.GetInstance().SetPvpHideIcon(false);
			}
			else if(HomerunPage.GetInstance() != null)
			{
				// 홈런구단페이지 보이게 처리.
				HomerunPage.GetInstance().HomerunPageActive(true);
			}
		}
		else if(eGameType == 6 )
		{
			// 시즌배틀 리그입장
			if(Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && SeasonBattleModePage.GetInstance() != null)
			{
				// 시즌배틀창 열어주기
				SeasonBattleModePage.GetInstance().SetActive(true);
				
				// SetActive이후 AllPopup_Init 실행
				SeasonBattleModePage.GetInstance().AllPopup_Init();
				
				// MainLobby 세팅
				MainMenu.GetInstance().SetMainLobbyCameraFlag(true);
				
				// 상단에 pvp 숨기기
				Frame_Top.GetInstance().SetPvpHideIcon(false);
			}
		}
		
		// setFrametopRenderQueue()를 호출했다면 원래 값으로 돌려준다.
		GameObject frametopObj = GameObject.Find("Frame_Top");
		// Restores the queue saved by setFrametopRenderQueue. If that was never called, the queue
		// is left as it is.
		if( frametopObj != null && m_bFrameRenderQueSaved)
		{
			frametopObj.GetComponent<UIPanel>().startingRenderQueue = m_nFrameRenderQue;
		}
	}

	/// <summary>
	/// Destroys the parent object, so the whole page goes, this component included. It first clears
	/// the open flag that Start set.
	/// </summary>
	public void Hide_RankignPage()
	{
		Director.MenuDirector.GetInstance().m_bRankPage = false;
		Destroy(transform.parent.gameObject);
	}
	
	// 리그준비 버튼 누르면
	public void CallBackGameReady()
	{

		// Runs once per page because of m_bGameStart, and only when the current parameter is
		// battle mode 2.
		if (m_bGameStart == false)
		{
			if (int.Parse(Net_Data.GetInstance().m_sendparam[0]) == 2)
			{
				// Clears the opponent sequence and nickname that LineUpBtn and CallBackVS set,
				// before the battle menu is opened.
				Net_Data.GetInstance().m_nRecv_OtherSeq = 0;
				Net_Data.GetInstance().m_strSend_OtherNick = null;
				CB_Util.GetInstance().Set_BattleMenu(false);
				m_bGameStart = true;
			}
		}
	}

	/// <summary>
	/// Closes the grade popup. It opens the end popup only if Start armed it through the reward
	/// branch.
	/// </summary>
	public void CallBackPopupNo()
	{
		m_pPopup.SetActive(false);

		if(!m_IsEndPopup)
			return;

		// 종료시 등급 표시 팝업
		m_pEndPopup.SetActive(true);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF08);
	}

	public void CallBackPopupNo2()
	{
		// 종료시 등급 표시 팝업
		m_pEndPopup.SetActive(false);
	}

	/// <summary>
	/// Fills the grade popup for state 3 from m_stLeagueReward: the grade images, rank, score and
	/// percentile, an empty reward card, and a message with the player count. It also updates the
	/// achievement progress for modes 4 and 2.
	/// </summary>
	private void InitNoRewardPopup()
	{
		Network_Web.Net_Data data = Network_Web.Net_Data.GetInstance();
		AssetBundleManager m_pAssetInst = AssetBundleManager.GetInstance();
		BpTextResourceManager inst = BpTextResourceManager.GetInstance();

		int nPreGrade = data.m_stLeagueReward.nGrade;
		int nCurGrade = data.m_stLeagueReward.nGrade;

		int nMaxPlayer = data.m_stLeagueInfo.nFull;
		int nRewardPer = (int)(data.m_stLeagueReward.nRank / (float)data.m_stLeagueReward.nMaxPlayer * 1000.0f);

		m_popGrade.mainTexture = m_pAssetInst.LoadAsset_Texture (string.Format("c_image/{0}", m_GradeName [nCurGrade]));
		string gradeReader = m_GradeName [nCurGrade];
		// The last character of the grade image name, '1' to '4', picks the number image set.
		char cGrade = gradeReader[gradeReader.Length - 1];
		string[] strImagePath = new string[]
		{
			"c_image/ui_b_{0}",
			"c_image/ui_s_{0}",
			"c_image/ui_g_{0}",
			"c_image/ui_w_{0}",
		};

		// cGrade - '1' turns '1'..'4' into index 0..3, and 1 + (grade - 1) % 3 gives the position
		// within the group. For grade 5 with a name ending in '2', this loads c_image/ui_s_2.
		m_popGradeNum.mainTexture = m_pAssetInst.LoadAsset_Texture (string.Format (strImagePath [cGrade - '1'], (1 + (nCurGrade - 1) % 3)));
		m_popGradeText.text = m_GradeName2 [nCurGrade];
		m_popRank.text = inst.GetStringWithKey ("RankingPage_text2", data.m_stLeagueReward.nRank);
		m_popScore.text = data.m_stLeagueReward.nScore.ToString();
		m_popPercent.text = inst.GetStringWithKey ("RankingPage_text3", nRewardPer / 10.0f);
		// The reward card is instantiated once and kept in m_RewardCard. Both popup fillers redraw
		// the same card.
		if (m_RewardCard == null)
		{
			m_RewardCard = m_pAssetInst.LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
			m_RewardCard = Instantiate(m_RewardCard, m_popReward.transform.localPosition, m_popReward.transform.rotation);
		}
		// Passes -1 as the first argument, where InitRewardPopup passes the reward type, with zero
		// value and count.
		m_RewardCard.GetComponent<RewardCard>().DrawRewardCard(-1, 0, 0, 0L, m_popReward.gameObject, null, false, false);
		
		Data_Base.stLEAGUE_SORT Sort = Data_Base.PlayerData.GetInstance().m_LeagueSortList[nCurGrade];
		string szText = string.Empty;
		
		szText = BpTextResourceManager.GetInstance().GetStringWithKey("new_rankingpage_text_1", data.m_stLeagueReward.nMaxPlayer);
		// Clears the end popup's second line, since this path never arms the end popup.
		m_endPopText[1].text = string.Empty;

		m_popText.text = szText;
		
		// Achievement progress is recorded only for mode 4 and mode 2. Other modes skip it.
		switch (m_gametype)
		{
		case 4:
			// 업적 : 홈런레이스 미션
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_HRBATTLE_LEAGUE, 0, nCurGrade);
			break;
		case 2:
			// 업적 : RVR 미션
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_CB_LEAGUE, 0, nCurGrade);
			break;
		}
	}

	/// <summary>
	/// Fills the grade popup in the same way as InitNoRewardPopup, but with the real reward. It
	/// then picks the message by where nRewardPer falls against the grade's thresholds, and
	/// prepares the end popup with the resulting grade, nPreGrade.
	/// </summary>
	private void InitRewardPopup()
	{
		Network_Web.Net_Data data = Network_Web.Net_Data.GetInstance();
		AssetBundleManager m_pAssetInst = AssetBundleManager.GetInstance();
		BpTextResourceManager inst = BpTextResourceManager.GetInstance();

		int nPreGrade = data.m_stLeagueReward.nGrade;
		int nCurGrade = data.m_stLeagueReward.nGrade;

		int nMaxPlayer = data.m_stLeagueInfo.nFull;
		int nRewardPer = (int)(data.m_stLeagueReward.nRank / (float)data.m_stLeagueReward.nMaxPlayer * 1000.0f);

		m_popGrade.mainTexture = m_pAssetInst.LoadAsset_Texture (string.Format("c_image/{0}", m_GradeName [nCurGrade]));
		string gradeReader = m_GradeName [nCurGrade];
		char cGrade = gradeReader[gradeReader.Length - 1];
		string[] strImagePath = new string[]
		{
			"c_image/ui_b_{0}",
			"c_image/ui_s_{0}",
			"c_image/ui_g_{0}",
			"c_image/ui_w_{0}",
		};

		m_popGradeNum.mainTexture = m_pAssetInst.LoadAsset_Texture (string.Format (strImagePath [cGrade - '1'], (1 + (nCurGrade - 1) % 3)));
		m_popGradeText.text = m_GradeName2 [nCurGrade];
		m_popRank.text = inst.GetStringWithKey ("RankingPage_text2", data.m_stLeagueReward.nRank);
		m_popScore.text = data.m_stLeagueReward.nScore.ToString();
		m_popPercent.text = inst.GetStringWithKey ("RankingPage_text3", nRewardPer / 10.0f);
		if (m_RewardCard == null)
		{
			m_RewardCard = m_pAssetInst.LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
			m_RewardCard = Instantiate(m_RewardCard, m_popReward.transform.localPosition, m_popReward.transform.rotation);
		}
		// Draws the first reward slot's type, value and count onto the shared card.
		m_RewardCard.GetComponent<RewardCard>().DrawRewardCard(data.m_stLeagueReward.nType1, data.m_stLeagueReward.nValue1, data.m_stLeagueReward.nCount1, 0L, m_popReward.gameObject, null, false, false);

		Data_Base.stLEAGUE_SORT Sort = Data_Base.PlayerData.GetInstance().m_LeagueSortList[nCurGrade];
		string szText = string.Empty;

		// An empty league (nFull of 0) takes its own message, and the end popup shows the current
		// grade.
		if (nMaxPlayer == 0)
		{
			szText = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text34", data.m_stLeagueReward.nMaxPlayer);
			m_endPopText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("leaguegradePopup_text4", m_GradeName2[nPreGrade]);
		}
		else if (1000 - nRewardPer < Sort.nDegrade)
		{
			// Bottom zone. With nRewardPer 900 and nDegrade 200, 1000 - 900 = 100 is below 200, so
			// the end popup shows grade nCurGrade - 1.
			nPreGrade = nCurGrade - 1;
			szText = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text4", m_GradeName2[nCurGrade], (1000 - Sort.nDegrade) / 10);
			m_endPopText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("leaguegradePopup_text3", m_GradeName2[nPreGrade]);
		}
		else if (nRewardPer <= Sort.nGradeUp)
		{
			// Top zone. nRewardPer 50 against nGradeUp 100 passes, since 50 <= 100, and the end
			// popup shows nCurGrade + 1. The bottom test runs first, so a rank that falls in both
			// ranges takes the lower grade.
			nPreGrade = nCurGrade + 1;
			szText = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text5", m_GradeName2[nCurGrade], Sort.nGradeUp / 10);
			m_endPopText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("leaguegradePopup_text2", m_GradeName2[nPreGrade]);
		}
		else
		{
			// Keep zone. nPreGrade stays the current grade, and the message gets both zone edges
			// as whole percents.
			szText = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text6", m_GradeName2[nCurGrade], (1000 - Sort.nGradeUp) / 10, (1000 - Sort.nKeep) / 10);
			m_endPopText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("leaguegradePopup_text4", m_GradeName2[nPreGrade]);
		}

		m_popText.text = szText;

		switch (m_gametype)
		{
		case 4:
			// 업적 : 홈런레이스 미션
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_HRBATTLE_LEAGUE, 0, nCurGrade);
			break;
		case 2:
			// 업적 : RVR 미션
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_CB_LEAGUE, 0, nCurGrade);
			break;
		}

		m_endPopText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("leaguegradePopup_text1");
		// The end popup shows nPreGrade, the grade chosen by the zone test above, not the grade
		// that was just played.
		m_popGrade2.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_GradeName[nPreGrade]));
		gradeReader = m_GradeName [nPreGrade];
		cGrade = gradeReader[gradeReader.Length - 1];
		// Only last characters '1' to '4' match. Any other character leaves m_popGradeNum2 with
		// its previous texture.
		switch( cGrade )
		{
		case '1':
			m_popGradeNum2.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (nPreGrade - 1) % 3)));
			break;
		case '2':
			m_popGradeNum2.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_s_{0}", (1 + (nPreGrade - 1) % 3)));
			break;
		case '3':
			m_popGradeNum2.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_g_{0}", (1 + (nPreGrade - 1) % 3)));
			break;
		case '4':
			m_popGradeNum2.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_w_{0}", (1 + (nPreGrade - 1) % 3)));
			break;
		}
		m_popGradeText2.text = m_GradeName2[nPreGrade];
	}

	/// <summary>
	/// Fills everything on the page that depends on the player's league grade. It calls the three
	/// list builders in a fixed order, lays out the three-zone grade bar and its labels, and builds
	/// the reward table list. It reads m_GradeName and m_gametype, so the mode setup must have run
	/// first.
	/// </summary>
	private void Init()
	{
		// The names of the three bar zones are written only when at least three labels are wired.
		if (null != m_ClassName && 3 <= m_ClassName.Length)
		{
			m_ClassName[0].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("RankingPage_text8");
			m_ClassName[1].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("RankingPage_text10");
			m_ClassName[2].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("RankingPage_text9");
		}

		// Draws the same grade image and number into four slots, so m_MyGradeTexture and
		// m_MyGradeNumTexture each need at least four entries.
		for (int i = 0; i < 4; i++)
		{
			m_MyGradeTexture[i].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_GradeName[Net_Data.GetInstance().m_stLeagueInfo.nGrade]));
			m_MyGradeTexture[i].MakePixelPerfect();

			// 등급 이미지
			string gradeReader = m_GradeName [Net_Data.GetInstance().m_stLeagueInfo.nGrade];
			char cGrade = gradeReader [gradeReader.Length - 1];
			switch (cGrade)
			{
			case '1':
				m_MyGradeNumTexture [i].mainTexture = AssetBundleManager.GetInstance ().LoadAsset_Texture (string.Format ("c_image/ui_b_{0}", (1 + (Net_Data.GetInstance ().m_stLeagueInfo.nGrade - 1) % 3)));
				break;

			case '2':
				m_MyGradeNumTexture [i].mainTexture = AssetBundleManager.GetInstance ().LoadAsset_Texture (string.Format ("c_image/ui_s_{0}", (1 + (Net_Data.GetInstance ().m_stLeagueInfo.nGrade - 1) % 3)));
				break;

			case '3':
				m_MyGradeNumTexture [i].mainTexture = AssetBundleManager.GetInstance ().LoadAsset_Texture (string.Format ("c_image/ui_g_{0}", (1 + (Net_Data.GetInstance ().m_stLeagueInfo.nGrade - 1) % 3)));
				break;

			case '4':
				m_MyGradeNumTexture [i].mainTexture = AssetBundleManager.GetInstance ().LoadAsset_Texture (string.Format ("c_image/ui_w_{0}", (1 + (Net_Data.GetInstance ().m_stLeagueInfo.nGrade - 1) % 3)));
				break;

			}
		}

		// Picks the level sprite from the position within the group of three. Grade 4 gives (3 %
		// 3) + 1 = 1, so "1st". Grade 0 gives (-1 % 3) + 1 = 0 in C#, so no sprite is set.
		if ((1 + (Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1) % 3) == 1)
		{
			m_MyLevel.spriteName = "common3_league_1st";
		}
		else if ((1 + (Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1) % 3) == 2)
		{
			m_MyLevel.spriteName = "common3_league_2nd";
		}
		else if ((1 + (Net_Data.GetInstance ().m_stLeagueInfo.nGrade - 1) % 3) == 3)
		{
			m_MyLevel.spriteName = "common3_league_3rd";
		}

		// 보상 세팅
		Data_Base.PlayerData.GetInstance().SetLeagueReward(m_gametype, Net_Data.GetInstance().m_stLeagueInfo.nGrade);
		
		// A negative nTime shows "-". Otherwise this fills the label once, and Update replaces it
		// each second under a different text key.
		if (Net_Data.GetInstance().m_stLeagueInfo.nTime >= 0)
		{
			nDay = Net_Data.GetInstance().m_stLeagueInfo.nTime / 86400;
			nHour = Net_Data.GetInstance().m_stLeagueInfo.nTime % 86400 / 3600;
			nMinu = Net_Data.GetInstance().m_stLeagueInfo.nTime % 86400 % 3600 / 60;
			nSeco = Net_Data.GetInstance().m_stLeagueInfo.nTime % 60;
			m_LastTime.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text7", nDay, nHour, nMinu, nSeco);
		}
		else
		{
			m_LastTime.text = "-";
		}
		
		// Order matters: InitRank_League sets m_nMyPercent and m_nMyRanking, which
		// InitRank_Friend, the status test below and the reward table read.
		InitRank_League();
		InitRank_Friend();
		InitRank_Reward();

		Data_Base.stLEAGUE_SORT Sort = Data_Base.PlayerData.GetInstance().m_LeagueSortList[Net_Data.GetInstance().m_stLeagueInfo.nGrade];
		// Hides the three status objects so that exactly one of them is shown by the test below.
		for (int i = 0; i < 3; i++)
			m_MyState[i].SetActive(false);

		string szTempText = string.Empty;
		string szTempText2 = string.Empty;
		// Same zones as the popup, in parts per thousand. m_nMyPercent 85 with nDegrade 200 gives
		// 1000 - 850 = 150 < 200, so the lowest zone, m_MyState[0], is shown.
		if( 1000 - (m_nMyPercent * 10) < Sort.nDegrade )
		{
			m_MyState[0].SetActive(true);
			szTempText = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text8");
		}
		else if( (m_nMyPercent * 10) <= Sort.nGradeUp )
		{
			m_MyState[2].SetActive(true);
			szTempText = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text9");
		}
		else
		{
			m_MyState[1].SetActive(true);
			szTempText = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text10");
		}
		// Turns the grade dial by 20 degrees per grade, starting from 40. Grade 1 gives 20 degrees
		// and grade 12 gives -200.
		m_MyGrade.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 40  - Net_Data.GetInstance().m_stLeagueInfo.nGrade * 20));

		// Grades above 9, 6, 3 and 0 each get a color tag. Grade 0 leaves szTempText2 empty. The
		// format strings have no placeholders, so only the tag ends up in the text.
		if( Net_Data.GetInstance().m_stLeagueInfo.nGrade > 9)
		{
			szTempText2 = string.Format("[CA51FF]", m_nMyPercent, szTempText);
		}
		else if( Net_Data.GetInstance().m_stLeagueInfo.nGrade > 6 )
		{
			szTempText2 = string.Format("[FFEB0A]", m_nMyPercent, szTempText);
		}
		else if( Net_Data.GetInstance().m_stLeagueInfo.nGrade > 3 )
		{
			szTempText2 = string.Format("[EBEBEB]", m_nMyPercent, szTempText);
		}
		else if( Net_Data.GetInstance().m_stLeagueInfo.nGrade > 0 )
		{
			szTempText2 = string.Format("[F36100]", m_nMyPercent, szTempText);
		}

		// The bar is 240 units wide for 1000 parts per thousand.
		int nMaxBarWidth = 240;
		int nMaxNum = 1000;
		int nUpBar = Sort.nKeep;
		int nDownBar = Sort.nDegrade;
		// Places the player's marker so that a better rank is further right. m_nMyPercent 7 gives
		// 240 - 0.07 × 240 = 223.2.
		m_myClassPos.transform.localPosition = new Vector3(240 - (m_nMyPercent * 0.01f)  * nMaxBarWidth, 0f, 0f);

		// 현재 구단
		if (Net_Data.GetInstance().m_stLeagueInfo.nFull == 0)
		{
			m_myClassPosState.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text145", BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text10"));			
		}
		else
		{
			m_myClassPosState.text = string.Format("{0}{1}", szTempText2, BpTextResourceManager.GetInstance().GetStringWithKey("rank_text1", m_nMyPercent));
		}

		// Nudges the marker label inward at either end of the bar, for 2 percent or less and for
		// 98 percent or more.
		if (m_nMyPercent <= 2)
		{
			m_myClassPosState.transform.localPosition = new Vector3(-10f, 14.5f, 0f);
		} 
		else if (m_nMyPercent >= 98)
		{
			m_myClassPosState.transform.localPosition = new Vector3(14f, 14.5f, 0f);
		}
		else
		{
			m_myClassPosState.transform.localPosition = new Vector3(0f, 14.5f, 0f);
		}

		// With no bottom zone (nDegrade 0), its bar, its name and its edge percent are hidden.
		if (nDownBar == 0)
		{
			// 바, 문구 비활성
			m_ClassBar[0].gameObject.SetActive(false);
			m_ClassPerText[1].gameObject.SetActive(false);
			m_ClassName[0].gameObject.SetActive(false);
		}
		else
		{
			// 바, 문구 활성
			m_ClassBar[0].gameObject.SetActive(true);
			m_ClassBar[0].width = (int)(nMaxBarWidth * ( nDownBar / (nMaxNum * 1.0f) ));
			m_ClassName[0].gameObject.SetActive(true);
			m_ClassName[0].transform.localPosition = new Vector3(m_ClassBar[0].width / 2, -8f, 0f);

			nMaxNum = nMaxNum - nDownBar;
			m_ClassPerText[1].gameObject.SetActive(true);
			m_ClassPerText[1].transform.localPosition = new Vector3(m_ClassBar[0].width, -25f, 0f);
			m_ClassPerText[1].text = string.Format("{0}%", nMaxNum * 0.1f);

			// A bottom zone of 100 or less hides m_ClassPerText[0], and nothing on this page turns
			// it back on.
			if (nDownBar <= 100)
			{
				// 하위에서 2시 방향일 경우 퍼센트 유동 이유.. 기획
				m_ClassPerText[0].gameObject.SetActive(false);
			}
		}

		// 중간등급바 볼륨 = 유지율(nUpBar) + 하향구간(nDownBar)
		m_ClassBar[1].width = (int)(nMaxBarWidth * ( (nUpBar + nDownBar) / (1000 * 1.0f) ));

		// 상위등급바 볼륨 = 최대 볼륨
		m_ClassBar[2].width = nMaxBarWidth;
		// Centers each zone name between the edges of the bars on either side of it. Without a
		// bottom zone, the middle name is centered on the middle bar alone.
		if (nDownBar == 0)
		{
			m_ClassName[1].transform.localPosition = new Vector3(m_ClassBar[1].width / 2, -8f, 0f);
			m_ClassName[2].transform.localPosition = new Vector3((m_ClassBar[1].width + m_ClassBar[2].width) / 2, -8f, 0f);
		}
		else
		{
			m_ClassName[1].transform.localPosition = new Vector3((m_ClassBar[0].width + m_ClassBar[1].width) / 2, -8f, 0f);
			m_ClassName[2].transform.localPosition = new Vector3((m_ClassBar[1].width + m_ClassBar[2].width) / 2, -8f, 0f);
		}

		// 상위구간 퍼센트 표기
		m_ClassPerText[2].gameObject.SetActive(true);
		// With nDegrade 200 and nKeep 500, this shows (800 - 500) × 0.1 = 30%. Without a bottom
		// zone, nMaxNum is still 1000.
		m_ClassPerText[2].text = string.Format("{0}%",	(nMaxNum - nUpBar) * 0.1f);
		m_ClassPerText[2].transform.localPosition = new Vector3(m_ClassBar[1].width, -25f, 0f);
			

		// 보상 리스트
		GameObject temp = null;

		// The row template prefab is loaded only when none is assigned yet.
		if( null == m_LeaguRankReward.TemplatePrefab )
		{
			m_LeaguRankReward.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("m_popup/Rank_RewardList"));
		}
		bool bCheck = false;

		// 리그 인원이 없을 경우 유지 구간만 표시
		if (Net_Data.GetInstance().m_stLeagueInfo.nFull == 0)
		{
			// An empty league (nFull of 0) overrides the bar layout worked out above, so this
			// block must stay after it. Only the middle bar is left, at full width, and all score
			// texts show the keep text.
			szTempText = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text10");
			m_ClassName[0].gameObject.SetActive(false);
			m_ClassName[2].gameObject.SetActive(false);
			m_ClassName[1].transform.localPosition = new Vector3(120f, -8f, 0f);
			m_ClassBar[0].gameObject.SetActive(false);
			m_ClassBar[2].gameObject.SetActive(false);
			m_ClassBar[1].width = 240;
			m_ClassPerText[0].gameObject.SetActive(false);
			m_ClassPerText[1].gameObject.SetActive(false);
			m_ClassPerText[2].gameObject.SetActive(false);
			m_MyScoreText[0].text = m_MyScoreText[1].text = m_MyScoreText[2].text = m_MyGradeDesc.text = string.Format("({0}%, {1})", m_nMyPercent, szTempText);
		}

		// Builds one row per reward table entry, with the entry that contains the player's rank or
		// percent marked by bCheck.
		m_LeaguRankReward.Init(Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.length, delegate(UIListItem item, int _index) {
			temp = item.Target;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero ;
			bCheck = false;
			// rankType 0 compares absolute ranks. Any other type compares percents, stored times
			// 10000, so min 10000 and max 50000 cover 1 to 5 percent after integer division.
			if(Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.rankType[_index] == 0)
			{
				if(m_nMyRanking + 1 >= Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.min[_index] && m_nMyRanking + 1 <= Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.max[_index])
				{
					bCheck = true;
				}
			}
			else
			{
				if(m_nMyPercent >= Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.min[_index] / 10000 && m_nMyPercent <= Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.max[_index] / 10000)
				{
					bCheck = true;
				}
			}
			
			temp.GetComponent<Rank_RewardList>().DrawRewardList(Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.min[_index], Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.max[_index],Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.type[_index],Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.index[_index], Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.count[_index],Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.rankType[_index],bCheck);
		},1f);

		// With fewer than 5 rows the list cannot be dragged.
		if(Data_Base.PlayerData.GetInstance().m_stTableLeagueReward.length < 5)
		{
			m_LeaguRankReward.enabled = false;
		}
	}

	private void InitSingle()
	{
		Frame_Top.GetInstance().m_TitleName.spriteName = "top_txt_16";	
		Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();
		
		for (int i = 0; i < 4; i++)
			m_pLineUpText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text12");
	}

	// 탭 셋팅
	private void TabSetting(Tab _eTab)
	{
		// Lays out the visible tabs left to right from x = -320, one tab width minus one apart,
		// with hidden tabs leaving no gap. For a tab 121 wide with tab 1 hidden, tab 2 sits at
		// -200.
		float fStartX = -320f;
		float fPosY = 139f;
		int nMovespace = (int)m_TabSprite[0].localSize.x - 1;
		int nTabCnt = 0;

		// Every tab starts visible. The two checks below can hide tab 3 and tab 1.
		bool[] bCheck = new bool[m_TabSprite.Length];
		for (int i = 0; i < bCheck.Length; ++i)
		{
			bCheck[i] = true;
		}

		// 홈런 야구 구단, 홈런레이스, 시즌배틀
		if (_eTab == Tab.Homerun_Battle ||
			_eTab == Tab.Homerun_Single ||
			_eTab == Tab.SeasonBattle)
		{
			// 베이스 스타 라인업 비활성화
			bCheck[3] = false;
		}
		
		// 게스트, 대만버전
		if (Director.MenuDirector.GetInstance().m_bGuest == true
		    && Game_Setting.Get_Local().Equals("tw"))
		{
			// Guests on the "tw" locale lose tab 1, the friend list.
			bCheck[1] = false;
		}

		for (int i = 0; i < m_TabSprite.Length; ++i)
		{
			if (bCheck[i] == true)
			{
				// 원래대로
				m_TabSprite[i].transform.localPosition = new Vector3(fStartX + (nMovespace * nTabCnt), fPosY, 0);
				++nTabCnt;
			}
			else
			{
				// 비활성화
				m_TabSprite[i].gameObject.SetActive(false);
				// Hiding also turns off the matching panel, so m_TabPanel needs at least as many
				// entries as m_TabSprite.
				m_TabPanel[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Setup for battle mode 2. It clears the VS flag and the chosen opponent, starts on the attack
	/// history page, and installs the Battle grade image names.
	/// </summary>
	private void InitBattle()
	{
		Frame_Top.GetInstance().m_TitleName.spriteName = "top_txt_13";	
		Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();	
		Net_Data.GetInstance().m_bBattleVS = false;
		Net_Data.GetInstance().m_strSend_OtherSnsIdx = null;
		
		TabSetting(Tab.Battle);
		
		for (int i = 0; i < 4; i++)
		m_pLineUpText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text13");
		
		// 공격, 방어 히스토리 각각 분리된 페이지로
		m_pHistoryPage[0].SetActive(true);
		m_pHistoryPage[1].SetActive(false);
		
		// Thirteen entries: "none" for grade 0, then three grades per image name.
		m_GradeName = new string[]{"none", "Battle_1", "Battle_1", "Battle_1", "Battle_2", "Battle_2", "Battle_2", "Battle_3", "Battle_3", "Battle_3", "Battle_4", "Battle_4", "Battle_4" };
	}

	private void InitHomerun_Single()
	{
		Frame_Top.GetInstance().m_TitleName.spriteName = "top_txt_26";	
		Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();	
		
		TabSetting(Tab.Homerun_Single);
		
		for (int i = 0; i < 4; i++)
			m_pLineUpText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text12");
		
		m_GradeName = new string[]{ "none", "HomerunS_1", "HomerunS_1", "HomerunS_1", "HomerunS_2", "HomerunS_2", "HomerunS_2", "HomerunS_3", "HomerunS_3", "HomerunS_3", "HomerunS_4", "HomerunS_4", "HomerunS_4" };
	}
	
	/// <summary>
	/// Setup for homerun battle mode 4: the title, the tab layout without tab 3, and the HomerunB
	/// grade image names.
	/// </summary>
	private void InitHomerun_Battle()
	{
		Frame_Top.GetInstance().m_TitleName.spriteName = "top_txt_27";	
		Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();	

		TabSetting(Tab.Homerun_Battle);
		
		for (int i = 0; i < 4; i++)
			m_pLineUpText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text12");
		
		
		m_GradeName = new string[]{"none", "HomerunB_1", "HomerunB_1", "HomerunB_1", "HomerunB_2", "HomerunB_2", "HomerunB_2", "HomerunB_3", "HomerunB_3", "HomerunB_3", "HomerunB_4", "HomerunB_4", "HomerunB_4" };
	}
	
	/// <summary>
	/// Season battle reuses the homerun battle title sprite and the Battle grade image names, and
	/// clears the VS flag and opponent in the same way as InitBattle.
	/// </summary>
	private void InitSeasonBattle()
	{
		Frame_Top.GetInstance().m_TitleName.spriteName = "top_txt_27";	
		Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();	
		
		TabSetting(Tab.SeasonBattle);
		
		Net_Data.GetInstance().m_bBattleVS = false;
		Net_Data.GetInstance().m_strSend_OtherSnsIdx = null;

		
		for (int i = 0; i < 4; i++)
			m_pLineUpText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text12");

		// 공격, 방어 히스토리 각각 분리된 페이지로
		m_pHistoryPage[0].SetActive(true);
		m_pHistoryPage[1].SetActive(false);
		
		m_GradeName = new string[]{"none", "Battle_1", "Battle_1", "Battle_1", "Battle_2", "Battle_2", "Battle_2", "Battle_3", "Battle_3", "Battle_3", "Battle_4", "Battle_4", "Battle_4" };
	}
	
	/// <summary>
	/// Sorts the league list, finds the player in it to set the rank, score, percent and zone
	/// texts, then builds the scrolling rows and scrolls to the player.
	/// </summary>
	private void InitRank_League()
	{
		int i = 0;
		Network_Web.Net_Data data = Network_Web.Net_Data.GetInstance();
		BpTextResourceManager inst = BpTextResourceManager.GetInstance ();

		UISprite bg_box;
		UITexture grade;
		UITexture gradeNum;
		UITexture team;
		UILabel rank;
		UILabel name;
		UILabel score;
		UILabel lineup;
		UITexture picture;
		GameObject pBtn1;
		GameObject pBtn2;
		GameObject temp;

		// Sorts Net_Data's list in place. Row indexes here, and the indexes LineUpBtn and
		// CallBackVS read back from row names, all refer to this sorted order.
		data.m_stLeagueInfo.stLeagueList.Sort(Network_Web.Net_Data.SortLeagueList);

		// Placeholder texts for a player who is not in the list, wrapped by a mode-specific format
		// in the switch below.
		m_MyRankText [0].text = m_MyRankText [2].text = m_MyGradeText.text = inst.GetStringWithKey ("RankingPage_text14");
		m_MyGradeDesc.text = inst.GetStringWithKey ("Jp_text60");

		switch (m_gametype)
		{
		case 1:
			// 베이스스타.....
			break;
		case 2:
		case 4:
			// 야구구단 리그
			m_MyRankText [0].text = inst.GetStringWithKey ("Jp_text58",m_MyRankText [0].text);
			m_MyRankText [2].text = inst.GetStringWithKey ("Jp_text58",m_MyRankText [2].text);
			m_MyGradeText.text = inst.GetStringWithKey ("Jp_text58",m_MyGradeText.text);
			break;
		case 3:
			m_MyRankText [0].text = inst.GetStringWithKey ("Jp_text59",m_MyRankText [0].text);
			m_MyRankText [2].text = inst.GetStringWithKey ("Jp_text59",m_MyRankText [2].text);
			m_MyGradeText.text = inst.GetStringWithKey ("Jp_text59",m_MyGradeText.text);
			break;
		case 6:
			m_MyRankText [0].text = inst.GetStringWithKey ("Jp_text58",m_MyRankText [0].text);
			m_MyRankText [2].text = inst.GetStringWithKey ("Jp_text58",m_MyRankText [2].text);
			m_MyGradeText.text = inst.GetStringWithKey ("Jp_text58",m_MyGradeText.text);
			break;
		}

		m_MyScoreText [0].text = m_MyScoreText [2].text = m_MyGradeDesc.text = inst.GetStringWithKey ("Jp_text60");

		// Looks up the player by nUserSeq and stops at the first match.
		for (i = 0; i < Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count; i++)
		{
			if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq == Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nIndex)
			{
				// Rank 3 of 40 gives (int)(3 / 40 × 100) = 7. The loop index is zero-based, hence
				// i + 1.
				m_nMyPercent = (int)((i + 1) / (float)Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count * 100.0f);
				m_MyRankText [0].text = inst.GetStringWithKey ("RankingPage_text16", i + 1);
				m_MyScoreText [0].text = inst.GetStringWithKey ("RankingPage_text17", Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nScore);
				m_MyRankText [0].text = string.Format ("{0}. {1}", m_MyRankText [0].text, m_MyScoreText [0].text);
				m_nMyRanking = i;

				m_MyRankText [2].text = inst.GetStringWithKey ("RankingPage_text16", i + 1);
				m_MyScoreText [2].text = inst.GetStringWithKey ("RankingPage_text17", Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nScore);
				m_MyRankText [2].text = string.Format ("{0}. {1}", m_MyRankText [2].text, m_MyScoreText [2].text);

				m_nMyRankNum_League = i;

				m_MyGradeText.text = inst.GetStringWithKey ("RankingPage_text16", i + 1);
				m_MyGradeDesc.text = inst.GetStringWithKey ("RankingPage_text17", Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[i].nScore);
				m_MyGradeText.text = string.Format ("{0}. {1}", m_MyGradeText.text, m_MyGradeDesc.text);

				Data_Base.stLEAGUE_SORT stcSort = Data_Base.PlayerData.GetInstance().m_LeagueSortList[Net_Data.GetInstance().m_stLeagueInfo.nGrade];
				string szTemp = string.Empty;
				// Same zone test as Init. Only the bottom and top zones use the Jp_text61 format,
				// and the keep zone uses a plain "(pct%, text)" string.
				if( 1000 - (m_nMyPercent * 10) < stcSort.nDegrade )
				{
					szTemp = inst.GetStringWithKey("RankingPage_text8");
					m_MyScoreText[0].text = m_MyScoreText[2].text = m_MyGradeDesc.text = inst.GetStringWithKey("Jp_text61", m_nMyPercent, szTemp);
				}
				else if( (m_nMyPercent * 10) <= stcSort.nGradeUp )
				{
					szTemp = inst.GetStringWithKey("RankingPage_text9");
					m_MyScoreText[0].text = m_MyScoreText[2].text = m_MyGradeDesc.text = inst.GetStringWithKey("Jp_text61", m_nMyPercent, szTemp);
				}
				else
				{
					szTemp = inst.GetStringWithKey("RankingPage_text10");
					m_MyScoreText[0].text = m_MyScoreText[2].text = m_MyGradeDesc.text = string.Format("({0}%, {1})", m_nMyPercent, szTemp);
				}
				break;
			}
		}


		// Row callback. Rows are reused for other indexes, so every visible state is set from
		// scratch, including the player's highlight, which is reset before being applied.
		m_pScroll_League.Init(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count, delegate(UIListItem item, int index) {
			temp = item.Target;
			// Row names like "clip_007" are read back by LineUpBtn and CallBackVS through
			// Substring(5, 3).
			temp.transform.name = string.Format("clip_{0:D3}", index);
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;
			bg_box = temp.GetComponent<UISprite>();
			bg_box.spriteName = "common_list_bg_L";

			GameObject my_cover = ObjectTools.findChild(temp, "my_cover", true);
			my_cover.SetActive(false);

			UILabel leagueLabel = ObjectTools.findChild<UILabel>(temp, "imageLabel", true);
			if(leagueLabel != null)
			{
				leagueLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text12");
			}

			// Every row shows the league's own grade, m_stLeagueInfo.nGrade, not a grade stored
			// per player.
			grade = ObjectTools.findChild<UITexture>(temp, "League");
			grade.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_GradeName[Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nGrade]));
			
			gradeNum = ObjectTools.findChild<UITexture>(temp, "LeagueNum");
			
			string gradeReader = m_GradeName [Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nGrade];
			char cGrade = gradeReader[gradeReader.Length - 1];
			switch( cGrade )
			{
			case '1':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1) % 3)));
				break;
			case '2':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_s_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1) % 3)));
				break;
			case '3':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_g_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1) % 3)));
				break;
			case '4':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_w_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1) % 3)));
				break;
			}

			rank = ObjectTools.findChild<UILabel>(temp, "LeagueRank");
			rank.text = (index + 1).ToString();

			name = ObjectTools.findChild<UILabel>(temp, "Name");
			name.text = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[index].strName;
			
			team = ObjectTools.findChild<UITexture>(temp, "team", true);
			team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[index].nTeam, true));
			
			ObjectTools.findChild(temp, "Score_H", true).SetActive(false);

			score = ObjectTools.findChild<UILabel>(temp, "Score", true);
			score.text = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[index].nScore.ToString();
			
			lineup = ObjectTools.findChild<UILabel>(temp, "Lineup", true);
			lineup.text = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[index].nLineupPoint.ToString();
			
			picture = ObjectTools.findChild<UITexture>(temp, "Photo", true);
			string szURL = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList [index].strURL;
			// The URL is stored before the cache check, so a download that finishes for an older
			// URL is ignored by DownloadKakaoImage.
			m_PhotoURL[picture] = szURL;
			picture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(szURL);
			if (null == picture.mainTexture)
			{
				picture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
				// On a cache miss, the empty texture is shown until the coroutine finishes
				// loading.
				StartCoroutine(DownloadKakaoImage(szURL, picture));
			}
			
			pBtn1 = ObjectTools.findChild(temp, "LineUp_Btn", true);
			pBtn2 = ObjectTools.findChild(temp, "VS_Btn", true);
			pBtn1.GetComponent<UIButtonMessage>().target = gameObject;
			pBtn1.SetActive(true);
			// Outside battle mode, the lineup button moves to x = 185 and the VS button is hidden.
			if (int.Parse(Net_Data.GetInstance().m_sendparam[0]) != 2)
			{
				pBtn1.transform.localPosition = new Vector3(185, 0, 0);
				pBtn2.SetActive(false);
			}
			else
			{
				pBtn2.GetComponent<UIButtonMessage>().target = gameObject;
				pBtn2.SetActive(true);
			}
			
			// The player's own row gets no buttons, the "me" background and the cover.
			if (Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[index].nIndex == Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq)
			{
				pBtn1.SetActive(false);
				pBtn2.SetActive(false);
				bg_box.spriteName = "common_list_bg_L_me";
				my_cover.SetActive(true);
			}
		}, 1f);
		

		// Fewer than 6 rows cannot be dragged, and the scroll bar is left where it is.
		if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count < 6)
			m_pScroll_League.enabled = false;
		else
			m_pScroll_League.enabled = true;

		// Scrolls to the player. Index 10 in a list of 20 gives 10 / 15.1, about 0.66.
		if (Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count >= 6)
			m_pScroll_League_bar.value = m_nMyRankNum_League / (Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count - 4.9f);

	}

	/// <summary>
	/// Builds the friend list in the same way as InitRank_League, but uses each friend's own grade.
	/// The zone text reuses m_nMyPercent from the league list, so InitRank_League must run first.
	/// </summary>
	private void InitRank_Friend()
	{
		int i = 0;
		GameObject temp = null;
		GameObject my_cover = null;
		UISprite bg_box;
		UITexture grade;
		UITexture gradeNum;
		UITexture team;
		UILabel rank;
		UILabel name;
		UILabel score;
		UILabel lineup;
		UITexture picture;
		GameObject pBtn1;
		GameObject pBtn2;

		// Sorted in place, so LineUpBtn and CallBackVS index the same order when they read a row's
		// name.
		Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Sort (Net_Data.SortFriendLeagueList);

		m_MyRankText [1].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text14");

		switch( m_gametype)
		{
		case 1:
			// 베이스스타.....
			break;
		case 2:
		case 4:
			m_MyRankText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text58", m_MyRankText[1].text);
			break;
		case 3:
			m_MyRankText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text59", m_MyRankText[1].text);
			break;
		case 6:
			m_MyRankText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text58", m_MyRankText[1].text);
			break;
		}
		m_MyScoreText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text60");

		for (i = 0; i < Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count; i++)
		{
			if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq == Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].nIndex)
			{
				m_MyRankText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text16", i + 1);
				m_MyScoreText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text17", Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].nScore);
				// Used by the scroll below and by CallBackFriendMy. It stays 0 if the player is
				// not among the friends.
				m_nMyRankNum_Friend = i;
				m_MyRankText[1].text = string.Format("{0}. {1}", m_MyRankText[1].text, m_MyScoreText[1].text);

				Data_Base.stLEAGUE_SORT stcSort = Data_Base.PlayerData.GetInstance().m_LeagueSortList[Net_Data.GetInstance().m_stLeagueInfo.nGrade];
				string szTemp = string.Empty;
				if( 1000 - (m_nMyPercent * 10) < stcSort.nDegrade )
				{
					szTemp = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text8");
					m_MyScoreText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text61", m_nMyPercent, szTemp);
				}
				else if( (m_nMyPercent * 10) <= stcSort.nGradeUp )
				{
					szTemp = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text9");
					m_MyScoreText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text61", m_nMyPercent, szTemp);
				}
				else
				{
					szTemp = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text10");
					m_MyScoreText[1].text = string.Format("({0}%, {1})", m_nMyPercent, szTemp);
				}
				break;
			}
		}

		m_pScroll_Friend.Init(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count, delegate(UIListItem item, int index) {
			temp = item.Target;
			temp.transform.name = string.Format("clip_{0:D3}", index);
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;
			bg_box = temp.GetComponent<UISprite>();
			bg_box.spriteName = "common_list_bg_L";

			my_cover = ObjectTools.findChild(temp, "my_cover", true);
			my_cover.SetActive(false);

			UILabel leagueLabel = ObjectTools.findChild<UILabel>(temp, "imageLabel", true);
			if(leagueLabel != null)
			{
				leagueLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text12");
			}

			grade = ObjectTools.findChild<UITexture>(temp, "League");
			// Each friend row loads the grade image for that friend's nGrade.
			grade.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_GradeName[Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nGrade]));
			
			gradeNum = ObjectTools.findChild<UITexture>(temp, "LeagueNum");
			string gradeReader = m_GradeName [Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList [index].nGrade];
			char cGrade = gradeReader [gradeReader.Length - 1];
			switch (cGrade)
			{
			case '1':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture (string.Format ("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nGrade - 1) % 3)));
				break;
			case '2':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture (string.Format ("c_image/ui_s_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nGrade - 1) % 3)));
				break;
			case '3':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture (string.Format ("c_image/ui_g_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nGrade - 1) % 3)));
				break;
			case '4':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture (string.Format ("c_image/ui_w_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nGrade - 1) % 3)));
				break;
			}
			
			rank = ObjectTools.findChild<UILabel>(temp, "LeagueRank");
			rank.text = (index + 1).ToString();
			
			name = ObjectTools.findChild<UILabel>(temp, "Name");
			name.text = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].strName;
			
			lineup = ObjectTools.findChild<UILabel>(temp, "Lineup");
			// Friend rows show nLineup, whereas league rows show nLineupPoint.
			lineup.text = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nLineup.ToString();
			
			team = ObjectTools.findChild<UITexture>(temp, "team", true);
			team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nTeam, true));
			
			ObjectTools.findChild(temp, "Score_H", true).SetActive(false);

			score = ObjectTools.findChild<UILabel>(temp, "Score", true);
			score.text = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nScore.ToString();

			GameObject SpriteObj = ObjectTools.findChild(temp, "Sprite", true);
			// Friend rows turn on the "Sprite" child and the photo object, which the league rows
			// leave as they are.
			SpriteObj.SetActive(true);

			picture = ObjectTools.findChild<UITexture>(temp, "Photo", true);
			picture.gameObject.SetActive(true);
			string szURL = Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList [index].strURL;
			m_PhotoURL[picture] = szURL;
			picture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(szURL);
			if (null == picture.mainTexture)
			{
				picture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
				StartCoroutine(DownloadKakaoImage(szURL, picture));
			}
			
			
			
			pBtn1 = ObjectTools.findChild(temp, "LineUp_Btn", true);
			pBtn2 = ObjectTools.findChild(temp, "VS_Btn", true);
			pBtn1.GetComponent<UIButtonMessage>().target = gameObject;
			pBtn1.SetActive(true);
			if (int.Parse(Net_Data.GetInstance().m_sendparam[0]) != 2)
			{
				pBtn1.transform.localPosition = new Vector3(185, 0, 0);
				pBtn2.SetActive(false);
			}
			else
			{
				pBtn2.GetComponent<UIButtonMessage>().target = gameObject;
				pBtn2.SetActive(true);
			}
			
			if (Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[index].nIndex == Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq)
			{
				pBtn1.SetActive(false);
				pBtn2.SetActive(false);
				bg_box.spriteName = "common_list_bg_L_me";
				my_cover.SetActive(true);
			}
		}, 1f);

		// Same rule as the league list: under 6 rows, dragging is off and the bar is not moved.
		if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count < 6)
			m_pScroll_Friend.enabled = false;
		else
			m_pScroll_Friend.enabled = true;

		if(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count >= 6)
			m_pScroll_Friend_bar.value = m_nMyRankNum_Friend / (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count - 4.9f);
	}
	
	/// <summary>
	/// Sizes the reward popup to the longest reward list, then builds 12 rows, one per grade, from
	/// the highest grade down. The popup is activated so that its children can be found and filled,
	/// and is then parked off screen until SetScrollBar moves it in.
	/// </summary>
	private void InitRank_Reward()
	{
		float m_fItemPos = 0.0f;
		Data_Base.PlayerData.GetInstance().SetLeagueReward(m_gametype);
		int Max= 0;
		int i = 0;
		// Max is the most rewards any grade has. It sets the width of every row.
		for (i = 0; i < Data_Base.PlayerData.GetInstance().m_LeagueRewardList.Count; i++)
		{
			if(Max < Data_Base.PlayerData.GetInstance().m_LeagueRewardList[i].length)
			{
				Max = Data_Base.PlayerData.GetInstance().m_LeagueRewardList[i].length;
			}
		}

		m_pPopup_Reward.SetActive(true);

		// With Max 3, the width is 150 + 255 = 405: the inner box 365, a clip region 405 wide, the
		// scroll bar at x = 262.5 and the close button at x = 177.5.
		int _Width = 150 + (85 * Max) ;
		UISprite Backinbox = ObjectTools.findChild<UISprite>(m_pPopup_Reward, "0.Inbox", true);
		Backinbox.width = _Width -40;
		UISprite BackGround = ObjectTools.findChild<UISprite>(m_pPopup_Reward, "0.BG", true);
		BackGround.width=  _Width;
		UIPanel ScrollClipping = ObjectTools.findChild<UIPanel>(m_pPopup_Reward, "RewardScrollView", true) ;
		ScrollClipping.baseClipRegion = new Vector4(0, -90, _Width, 300);
		GameObject Scrollbar = ObjectTools.findChild(m_pPopup_Reward,"ScrollBar",true);
		Vector3  CCPos= Scrollbar.transform.localPosition;
		CCPos.x = (_Width * 0.5f) + 60 ;
		Scrollbar.transform.localPosition = CCPos;

		GameObject Closebutton = ObjectTools.findChild(m_pPopup_Reward,"Close",true);
		 CCPos= Closebutton.transform.localPosition;
		CCPos.x = (_Width * 0.5f) - 25 ;
		Closebutton.transform.localPosition = CCPos;


		i = 0;
		GameObject _InstantRewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
		if(_InstantRewardCard == null)
		{
			_InstantRewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
		}
		// Twelve rows. nidx = 11 - index puts the highest grade entry at the top.
		m_pScroll_Reward.Init(12, delegate(UIListItem item, int index) {
			GameObject temp = item.Target;
			temp.transform.name = string.Format("clip_{0:D3}", index);
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;
			int nidx = 11 - index;
			Data_Base.PlayerData.GetInstance().SetLeagueReward(m_gametype);
			// Shifts the item row left by half its length to center it. Three rewards give 85 × 3
			// × -0.5 = -127.5.
			m_fItemPos = 85 * Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].length  * -0.5f ;
			ObjectTools.findChild(temp, "Item", true).transform.localPosition = new Vector3(m_fItemPos, 0, 0);

			UISprite bg_box = temp.GetComponent<UISprite>();
			bg_box.spriteName = "common_list_bg_L";
			bg_box.width = _Width - 45  ; 
			GameObject my_cover = ObjectTools.findChild(temp, "my_cover", true);
			my_cover.SetActive(false);
			my_cover.GetComponent<UISprite>().width = _Width - 45  ; 
			// Highlights the row whose grade nidx + 1 equals the player's league grade.
			if (Net_Data.GetInstance().m_stLeagueInfo.nGrade  == nidx + 1 )
			{
				bg_box.spriteName = "common_list_bg_L_me";
				my_cover.SetActive(true);
			}

			UILabel name = ObjectTools.findChild<UILabel>(temp, "ItemName");
			name.text = string.Format("{0}{1}", BpTextResourceManager.GetInstance ().GetStringIndexWithKey ("TeamInfoPopup_text0_2", nidx), BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text33"));

			UITexture gradeTexture = ObjectTools.findChild<UITexture>(temp, "Mark");
			gradeTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_GradeName[nidx + 1]));

			UITexture numTexture = ObjectTools.findChild<UITexture>(temp, "MarkNum");
			// nidx / 3 picks the number image set and 1 + nidx % 3 the number. For example, nidx 4
			// gives ui_s_2.
			switch(nidx / 3)
			{
			case 0:
				numTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", 1 + nidx % 3));
				break;
			case 1:
				numTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_s_{0}", 1 + nidx % 3));
				break;
			case 2:
				numTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_g_{0}", 1 + nidx % 3));
				break;
			case 3:
				numTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_w_{0}", 1 + nidx % 3));
				break;
			}

			// Reward items are found again by their "RewardItem{i}" name, so a reused row gets new
			// items only for slots it lacks.
			for (i = 0; i < Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].length; i++)
			{
				GameObject RewardItem = ObjectTools.findChild(temp, string.Format("RewardItem{0}", i));
				if(RewardItem == null)
				{
					RewardItem = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/RewardItem");
					RewardItem = Instantiate(RewardItem,Vector3.zero,Quaternion.identity ); 
					RewardItem.name = string.Format("RewardItem{0}", i);
					RewardItem.transform.parent = ObjectTools.findChild(temp, "Grid" , true).transform;
					RewardItem.transform.localScale = Vector3.one;
					RewardItem.transform.localPosition = Vector3.one;
				}
				
				UILabel rank_sub = ObjectTools.findChild<UILabel>(RewardItem, "rank_sub");
				// rankType 0 shows one rank, or a range when min differs from max. Other types
				// show percents, dividing the stored values by 10000.
				if( Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].rankType[i] == 0 )
				{
					if( Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].min[i] == Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].max[i] )
						rank_sub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text18", Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].min[i] );
					else
						rank_sub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text96", Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].min[i], Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].max[i] );
				}
				else
				{
					if( Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].min[i] == Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].max[i] )
						rank_sub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text97", Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].min[i] / 10000  );
					else
						rank_sub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text98", Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].min[i] / 10000, Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].max[i] / 10000 );
				}



				GameObject reward_parent = ObjectTools.findChild(RewardItem,"icon");
				// Reuses the instantiated card under "icon" when one exists. A new card has its
				// BoxCollider turned off.
				RewardCard Reward_Card = ObjectTools.findChild<RewardCard>(reward_parent, "RewardCard(Clone)");
				if(Reward_Card == null)
				{
					GameObject InstantRewardCard = Instantiate(_InstantRewardCard, reward_parent.transform.localPosition, reward_parent.transform.rotation);
					Reward_Card = InstantRewardCard.GetComponent<RewardCard>();
					Reward_Card.transform.parent = reward_parent.transform;
					Reward_Card.transform.localScale = Vector3.one;
					Reward_Card.transform.localPosition =  Vector3.zero;
					Reward_Card.GetComponent<BoxCollider>().enabled = false;
				}
				
				int type = Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].type[i];
				int rewardIndex = Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].index[i];
				int count = Data_Base.PlayerData.GetInstance().m_LeagueRewardList[nidx].count[i];
				Reward_Card.DrawAttendCard(type, rewardIndex, count);
				
			}


		}, 1f);
			
		// Parks the popup at x = 1000, off screen. SetScrollBar and CallBackRewardListClose move
		// it between there and 0.
		m_pPopup_Reward.transform.localPosition = new Vector3(1000f,0f,0f);
		m_pTitle_Reward.text = BpTextResourceManager.GetInstance().GetStringWithKey ("RankingPage_label9");


	
	}

	/// <summary>
	/// Brings the reward popup on screen, scrolls it to the player's grade, and turns off the
	/// indicator that CallBackRewardListOpen turned on.
	/// </summary>
	public void SetScrollBar()
	{
		m_pPopup_Reward.transform.localPosition = new Vector3(0f,0f,0f);
		
		// Rows run from grade 12 down, so grade 12 gives 0 (the top) and grade 3 gives 9 / 9.3,
		// about 0.97.
		m_pScrollbar_Reward.value = (12 - Net_Data.GetInstance().m_stLeagueInfo.nGrade)/9.3f;

		m_pPopup_Reward.SetActive(false);
		// Turns the popup off and on again, so its children go through disable and enable after
		// the move.
		m_pPopup_Reward.SetActive(true);
		Indicator.GetInstance().Disabled();
	}

	/// <summary>
	/// Builds the attack history rows from m_stRecv_atkhistory. Each row shows the grade held in
	/// changegold, the time since the battle, the opponent, the lineup, the team and the result
	/// text.
	/// </summary>
	public void InitRank_History1()
	{
		GameObject temp = null;
		UITexture grade;
		UITexture gradeNum;
		UITexture team;
		UILabel rank;
		UILabel name;
		UILabel score;
		UILabel lineup;
		UITexture picture;
		GameObject pBtn1;
		GameObject pBtn2;

		string[] strResult = BpTextResourceManager.GetInstance ().GetStringArrayWithKey ("RankingPage_text28_1", 4);
		m_pScroll_History1.Init(Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory.Count, delegate(UIListItem item, int index) {
			temp = item.Target;
			temp.transform.name = string.Format("clip_{0:D3}", index);
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;

			// 라벨 텍스트 설정
			UILabel leagueLabel = ObjectTools.findChild<UILabel>(temp, "imageLabel", true);
			if(leagueLabel != null)
			{
				leagueLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text12");
			}

			grade = ObjectTools.findChild<UITexture>(temp, "League", true);
			// changegold is used as the grade index into m_GradeName, in the same way nGrade is
			// used in the league rows.
			grade.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_GradeName[Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].changegold]));
			
			gradeNum = ObjectTools.findChild<UITexture>(temp, "LeagueNum", true);
			string gradeReader = m_GradeName [Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].changegold];
			char cGrade = gradeReader[gradeReader.Length - 1];
			switch( cGrade )
			{
			case '1':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].changegold - 1) % 3)));
				break;
			case '2':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_s_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].changegold - 1) % 3)));
				break;
			case '3':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_g_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].changegold - 1) % 3)));
				break;
			case '4':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_w_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].changegold - 1) % 3)));
				break;
			}
			
			rank = ObjectTools.findChild<UILabel>(temp, "LeagueRank", true);
			rank.fontSize = 14;
			// DateTime.Parse throws on text it cannot read. The elapsed time is measured against
			// the device's local clock.
			System.DateTime temptime = System.DateTime.Parse(Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].battletime);
			
			// A battle time later than now shows "-" instead of a negative span.
			if ((DateTime.Now - temptime).TotalSeconds < 0)
			{
				rank.text = "-";
			}
			else
			{
				rank.text = Convert_TimeText(DateTime.Now - temptime);
			}
			
			name = ObjectTools.findChild<UILabel>(temp, "Name", true);
			name.text = Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].otherName;
			
			lineup = ObjectTools.findChild<UILabel>(temp, "Lineup", true);
			lineup.text = Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].TeamLineup.ToString();
			
			team = ObjectTools.findChild<UITexture>(temp, "team", true);
			team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[index].team, true));
			
			score = ObjectTools.findChild<UILabel>(temp, "Score_H", true);
			// result indexes the 4-entry array read above, so it must be between 0 and 3.
			score.text = strResult[Net_Data.GetInstance().m_stRecv_atkhistory[index].result];
			
			picture = ObjectTools.findChild<UITexture>(temp, "Photo", true);
			string szURL = Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory [index].profileurl;
			m_PhotoURL[picture] = szURL;
			picture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(szURL);
			if (null == picture.mainTexture)
			{
				picture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
				StartCoroutine(DownloadKakaoImage(szURL, picture));
			}
			
			pBtn1 = ObjectTools.findChild(temp, "LineUp_Btn", true);
			pBtn2 = ObjectTools.findChild(temp, "VS_Btn", true);
			pBtn1.GetComponent<UIButtonMessage>().target = gameObject;
			pBtn1.SetActive(true);
			if (int.Parse(Net_Data.GetInstance().m_sendparam[0]) != 2)
			{
				pBtn1.transform.localPosition = new Vector3(185, 0, 0);
				pBtn2.SetActive(false);
			}
			else
			{
				pBtn2.GetComponent<UIButtonMessage>().target = gameObject;
				pBtn2.SetActive(true);
			}
			
			// A row for the player hides both buttons but keeps the normal background.
			if (Net_Data.GetInstance().m_stRecv_atkhistory[index].nIndex == Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq)
			{
				pBtn1.SetActive(false);
				pBtn2.SetActive(false);
			}

		}, 1f);

		// History lists turn dragging off below 4 rows, not 6.
		if (Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory.Count < 4)
			m_pScroll_History1.enabled = false;
		else
			m_pScroll_History1.enabled = true;
	}

	/// <summary>
	/// Same as InitRank_History1, built from the defense list m_stRecv_dfshistory.
	/// </summary>
	public void InitRank_History2()
	{
		GameObject temp = null;
		UITexture grade;
		UITexture gradeNum;
		UITexture team;
		UILabel rank;
		UILabel name;
		UILabel score;
		UILabel lineup;
		UITexture picture;
		GameObject pBtn1;
		GameObject pBtn2;

		string[] strResult = BpTextResourceManager.GetInstance ().GetStringArrayWithKey ("RankingPage_text28_1", 4);
		m_pScroll_History2.Init(Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory.Count, delegate(UIListItem item, int index) {
			temp = item.Target;
			temp.transform.name = string.Format("clip_{0:D3}", index);
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;

			// 라벨 텍스트 설정
			UILabel leagueLabel = ObjectTools.findChild<UILabel>(temp, "imageLabel", true);
			if(leagueLabel != null)
			{
				leagueLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text12");
			}

			grade = ObjectTools.findChild<UITexture>(temp, "League", true);
			grade.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_GradeName[Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].changegold]));
			
			gradeNum = ObjectTools.findChild<UITexture>(temp, "LeagueNum", true);
			string gradeReader = m_GradeName [Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].changegold];
			char cGrade = gradeReader[gradeReader.Length - 1];
			switch( cGrade )
			{
			case '1':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].changegold - 1) % 3)));
				break;
			case '2':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_s_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].changegold - 1) % 3)));
				break;
			case '3':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_g_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].changegold - 1) % 3)));
				break;
			case '4':
				gradeNum.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_w_{0}", (1 + (Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].changegold - 1) % 3)));
				break;
			}
			
			rank = ObjectTools.findChild<UILabel>(temp, "LeagueRank", true);
			rank.fontSize = 14;
			System.DateTime temptime = System.DateTime.Parse(Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].battletime);
			if ((DateTime.Now - temptime).TotalSeconds < 0)
			{
				rank.text = "-";
			}
			else
			{
				rank.text = Convert_TimeText(DateTime.Now - temptime);
			}
			
			name = ObjectTools.findChild<UILabel>(temp, "Name", true);
			name.text = Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].otherName;
			
			team = ObjectTools.findChild<UITexture>(temp, "team", true);
			lineup = ObjectTools.findChild<UILabel>(temp, "Lineup", true);
			lineup.text = Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].TeamLineup.ToString();
			team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[index].team, true));
			
			score = ObjectTools.findChild<UILabel>(temp, "Score_H", true);
			score.text = strResult[Net_Data.GetInstance().m_stRecv_dfshistory[index].result];
			
			picture = ObjectTools.findChild<UITexture>(temp, "Photo", true);
			string szURL = Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory [index].profileurl;
			m_PhotoURL[picture] = szURL;
			picture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(szURL);
			if (null == picture.mainTexture)
			{
				picture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
				StartCoroutine(DownloadKakaoImage(szURL, picture));
			}
			
			pBtn1 = ObjectTools.findChild(temp, "LineUp_Btn", true);
			pBtn2 = ObjectTools.findChild(temp, "VS_Btn", true);
			pBtn1.GetComponent<UIButtonMessage>().target = gameObject;
			pBtn1.SetActive(true);
			if (int.Parse(Net_Data.GetInstance().m_sendparam[0]) != 2)
			{
				pBtn1.transform.localPosition = new Vector3(185, 0, 0);
				pBtn2.SetActive(false);
			}
			else
			{
				pBtn2.GetComponent<UIButtonMessage>().target = gameObject;
				pBtn2.SetActive(true);
			}
			
			if (Net_Data.GetInstance().m_stRecv_dfshistory[index].nIndex == Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq)
			{
				pBtn1.SetActive(false);
				pBtn2.SetActive(false);
			}

		}, 1f);

		if (Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory.Count < 4)
			m_pScroll_History2.enabled = false;
		else
			m_pScroll_History2.enabled = true;
	}

	/// <summary>
	/// Uses the largest non-zero unit. 1 day 3 hours gives text29(1, 3), 2 hours 5 minutes gives
	/// text30(2, 5), and 45 minutes gives text31(45).
	/// </summary>
	private string Convert_TimeText(TimeSpan _time)
	{
	    if (_time.Days > 0)
	    {
	        return BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text29", _time.Days, _time.Hours);
	    }
	    
	    if (_time.Hours > 0)
	    {
	        return BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text30", _time.Hours, _time.Minutes);
	    }
	    return BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text31", _time.Minutes);
	}

	/// <summary>
	/// The button's object name must be the tab number.
	/// </summary>
	public void ChangeTab(GameObject _Button)
	{
		int nKey = int.Parse (_Button.name);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		// Opening tab 3 from another tab sends a battle history request and does not switch tabs
		// here. When tab 3 is already shown, it is switched to directly.
		if( nKey == 3 && m_TabPanel[nKey].activeSelf == false )
		{
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_HISTORY);
		}
		else
		{
			SetChangeTab( nKey );
		}
	}

	/// <summary>
	/// Resets every tab to the normal sprite and hides every panel, then highlights and shows tab
	/// nKey.
	/// </summary>
	public void SetChangeTab(int nKey)
	{
		// 칼라 처리		
		for (int i = 0; i < m_TabSprite.Length; i++)
		{
			m_TabSprite [i].spriteName = string.Format ("common_tab_btn_1");
			m_TabPanel[i].SetActive(false);
		}
		
		m_TabSprite[nKey].spriteName = string.Format("common_tab_btn_2");
		m_TabPanel[nKey].SetActive(true);

		// 카카오 라인업탭 버튼 딤처리 작업
		if(nKey == 2)
		{
			// Tab 2's info button is grayed out each time that tab is shown.
			UISprite pLeagueInfoBtn = ObjectTools.findChild<UISprite>(m_TabPanel[2], "LeagueInfoBtn_gray");
			pLeagueInfoBtn.GrayScale(true);
		}
	}
	public void CallBackAtt()
	{
		m_pHistoryPage[0].SetActive(true);
		m_pHistoryPage[1].SetActive(false);
	}

	public void CallBackDef()
	{
		m_pHistoryPage[0].SetActive(false);
		m_pHistoryPage[1].SetActive(true);
	}

	/// <summary>
	/// Destroys the page like Hide_RankignPage, but leaves m_bRankPage and the top frame's render
	/// queue as they are.
	/// </summary>
	public void CallBackDisable()
	{
		Destroy(transform.parent.gameObject);
	}

	/// <summary>
	/// Reads the row index from the parent's name, picks the list from whichever panel is active,
	/// stores that player's sequence and nickname in Net_Data, and requests that account's info.
	/// </summary>
	public void LineUpBtn(GameObject _Button)
	{
		Indicator.GetInstance().Active();

		// The parent "clip_007" gives Substring(5, 3) = "007", which is 7. The button must sit
		// directly under the row.
		int nKey = int.Parse(_Button.transform.parent.name.Substring(5, 3));

		Net_Data.GetInstance().m_strSend_OtherSnsIdx = null;

		// Panel 0 is the league list and panel 1 the friend list. Any other panel falls back to
		// whichever history page is shown.
		if (m_TabPanel[0].activeSelf == true)
		{
			Net_Data.GetInstance().m_nRecv_OtherSeq = Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[nKey].nIndex;
			Net_Data.GetInstance().m_strSend_OtherNick = Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[nKey].strName;
			Net_Recv.GetInstance().m_nOtherPage = 6;
		}
		else if (m_TabPanel[1].activeSelf == true)
		{
			Net_Data.GetInstance().m_nRecv_OtherSeq = Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[nKey].nIndex;
			Net_Data.GetInstance().m_strSend_OtherNick = Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[nKey].strName;
			Net_Recv.GetInstance().m_nOtherPage = -1;
		}
		else
		{
			if (m_pHistoryPage[0].activeSelf == true)
			{
				Net_Data.GetInstance().m_nRecv_OtherSeq = Net_Data.GetInstance().m_stRecv_atkhistory[nKey].nIndex;
				Net_Data.GetInstance().m_strSend_OtherNick = Net_Data.GetInstance().m_stRecv_atkhistory[nKey].otherName;
			}
			else
			{
				Net_Data.GetInstance().m_nRecv_OtherSeq = Net_Data.GetInstance().m_stRecv_dfshistory[nKey].nIndex;
				Net_Data.GetInstance().m_strSend_OtherNick = Net_Data.GetInstance().m_stRecv_dfshistory[nKey].otherName;
			}
			Net_Recv.GetInstance().m_nOtherPage = 6;
		}
		
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO);
	}

	public void CallBackLeagueInfoBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		SetChangeTab(2);
	}
	
	public void CallBackVS(GameObject _Button)
	{
		Network_Web.Net_Data web_data = Net_Data.GetInstance();
		// Uses the same row-name parsing as LineUpBtn, but sets only the nickname and the VS flag
		// before the request.
		int nKey = int.Parse(_Button.transform.parent.name.Substring(5, 3));
		
		Indicator.GetInstance().Active();
		
		web_data.m_strSend_OtherSnsIdx = null;
		web_data.m_bBattleVS = true;

		if ( m_TabPanel[0].activeSelf == true )
			web_data.m_strSend_OtherNick = web_data.m_stLeagueInfo.stLeagueList[nKey].strName;
		else if ( m_TabPanel[1].activeSelf == true )
			web_data.m_strSend_OtherNick = web_data.m_stLeagueInfo.stLeagueFriendList[nKey].strName;
		else
		{
			if ( m_pHistoryPage[0].activeSelf == true )
				web_data.m_strSend_OtherNick = web_data.m_stRecv_atkhistory[nKey].otherName;
			else
				web_data.m_strSend_OtherNick = web_data.m_stRecv_dfshistory[nKey].otherName;
		}
		Net_Recv.GetInstance().m_nOtherPage = 2;
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO);
	}

	// 다운 받기
	IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		// Waits for the picture pool to finish loading the URL before looking it up.
		yield return StartCoroutine (Data_Base.PicturePool.GetInstance().load(_url));
		// Skips the assignment if the row was given a different URL while this download ran.
		if (m_PhotoURL[_target] == _url)
			_target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
	}

	// 리그 랭킹 상위 버튼
	void CallBackLeagueTop()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		// Scrolls the league list to its top.
		m_pScroll_League_bar.value = 0f;
	}

	// 리그 랭킹 내랭킹 버튼
	void CallBackLeagueMy()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		// Scrolls the league list to the player, using the same formula and the same 6-row minimum
		// as InitRank_League.
		if (Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count >= 6)
			m_pScroll_League_bar.value = m_nMyRankNum_League / (Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count - 4.9f);
	}

	// 친선 랭킹 상위 버튼
	void CallBackFriendTop()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		// Scrolls the friend list to its top.
		m_pScroll_Friend_bar.value = 0f;
	}

	// 친선 랭킹 내랭킹 버튼
	void CallBackFriendMy()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		// Scrolls the friend list to the player's row. Lists under 6 rows are left as they are.
		if(Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count >= 6)
			m_pScroll_Friend_bar.value = m_nMyRankNum_Friend / (Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count - 4.9f);
	}

	// 보상 팝업 열기
	void CallBackRewardListOpen()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		Indicator.GetInstance().Active();
		// SetScrollBar is called by name after 0.3 seconds. The indicator turned on here stays on
		// until SetScrollBar turns it off.
		Invoke( "SetScrollBar", 0.3f);
	}

	// 보상 팝업 닫기
	void CallBackRewardListClose()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		// Closing only moves the popup back off screen. It stays active and keeps its rows.
		m_pPopup_Reward.transform.localPosition = new Vector3(1000f,0f,0f);
	}
}
