/*
 * Runs a card-battle baseball match as a timed scene machine. Init_Game prepares the UI, runners,
 * skill lists and speed, then runs PLAY_BALL. Each frame Update_CB adds scaled time, and once the
 * current delay has passed, Update_SimulState takes the next reserved scene from m_scenqueue and
 * Change_SimulState performs it; most scenes reserve their own follow-ups, and an empty queue
 * leads to READ_GAME, which computes the next at-bat result. That result, kept in m_result, flows
 * through the result, cut, roulette, base, scoring and inning-change scenes, which record stats,
 * move runners, award points and end the game. CallBack_JoinGame hands an at-bat to live play and
 * CallBack_ReturnGame replays the judged outcome back into the queue.
 */
using UnityEngine;
using GameManager;
using System.Collections;
using System.Collections.Generic;

//카드배틀 통합매니저
public class CB_Manager : MonoBehaviour {
	// The game still runs up to ATTACK_CHANGE; GAME_END and later close it.
	public static class SIMUL_STATE { public const SIMUL_SCENE_TYPE SIMUL_CONTINUE_GAME = SIMUL_SCENE_TYPE.ATTACK_CHANGE; }
	/// <summary>
	/// Card battle UI root; Init_Game builds it from the asset bundle only when it is still null,
	/// so later games reuse the same instance.
	/// </summary>
	[HideInInspector]
	public CB_UiGame				m_uigame;
	/// <summary>
	/// Scene now being executed; Change_SimulState sets it before running the case, and
	/// Update_SimulState checks it for BASE to keep stepping runner animation instead of dequeuing.
	/// </summary>
	SIMUL_SCENE_TYPE				m_scenetype		= 0;			// 시뮬 상태값
	/// <summary>
	/// FIFO of reserved scenes; each delay tick dequeues one, so the order of Reserve_SimulState
	/// calls is the order scenes play.
	/// </summary>
	Queue<SIMUL_SCENE_TYPE>			m_scenqueue		= new Queue<SIMUL_SCENE_TYPE>();

	/// <summary>
	/// Advanced by TEAMEFFECT_VIEW from AWAY to HOME to MAX, so each team's first deck card effect
	/// is shown at most once before START is reserved.
	/// </summary>
	EnumList.TEAM_DATA1				m_checkdeckview = 0;			// 덱상태값
	ScoreBoardInfo					m_scoreborarinfo;

	[HideInInspector]
	public Data_Base.stINFO			pInfo;
	
	/// <summary>
	/// Speed level 0 to 2, or up to 3 while the speed-up item state is 1; Set_GameSpeed clamps it
	/// and derives timeScale and the base delay from it.
	/// </summary>
	int								m_gamespeed			= 2;		// 게임 스피드값
	MatchSimul						m_pSimul;
	
	// Read_BattleGame에서 체크해서 결과값 나옴
	bool							m_nextReadGame		= false;	// ReadGame 할껀지
	[HideInInspector]
	public bool						m_isJoinGame		= false;	// 조인중인지

	/// <summary>
	/// Scaled seconds since the last scene step; reset after every step and whenever the speed
	/// changes.
	/// </summary>
	float							m_delayTime			= 0.0f;		// 시뮬 상태 흐름
	/// <summary>
	/// Threshold m_delayTime must exceed before the next step; Change_SimulState resets it to
	/// ui_delay_base and Set_DelayTime adds each scene's extra wait.
	/// </summary>
	float							ui_delay_time		= 0.0f;
	/// <summary>
	/// Per-speed minimum wait between scenes, from 0.3 at level 0 down to 0.14 at level 3, measured
	/// in scaled time.
	/// </summary>
	float							ui_delay_base		= 0.0f;
	
	/// <summary>
	/// Outcome code shared by the result, base and score scenes; Read_BattleGame maps -100 to PITCH
	/// and -200 to STEAL, and only codes 0 to 23 are recorded as at-bats.
	/// </summary>
	int								m_result			= 0;		// 결과 타입
	/// <summary>
	/// Runs scored by the last BaseCheck; END_BASE reserves SCORE when it is above zero and SCORE
	/// uses it to pick the result view.
	/// </summary>
	int								m_resultscore		= 0;		// 결과 스코어
	/// <summary>
	/// Index into CB_DataBase.array_seteffect while a set effect is forcing results, -1 when none;
	/// while set, joins are refused and cut scenes are skipped.
	/// </summary>
	int								m_seteffect_index	= -1;		// 시뮬 이펙트값
	/// <summary>
	/// Which of the active set effect's forced results is used next; END_BASE increments it per
	/// batter and resets the effect once it passes 2.
	/// </summary>
	int								m_seteffect_count	= 0;		// 이펙트 카운트
	/// <summary>
	/// Remaining animation steps per runner slot 0 to 3, filled by Init_BaseCheck and consumed one
	/// step per tick by Update_BaseCheck; m_basename moves alongside it.
	/// </summary>
	int[]							m_basecheck			= new int[4];
	string[]						m_basename			= new string[4];

	/// <summary>
	/// Batting rotation whose result is on screen; captured before END_BASE advances the order so
	/// the UI keeps pointing at the batter who just hit.
	/// </summary>
	int								m_beforeRotation	= 0;		// 이전 타자

	/// <summary>
	/// Number of point awards on each side plus the point and card totals; all are sent to the
	/// server in GAME_END and reset by Init_GameGet.
	/// </summary>
	int								m_getgamepoint_battercnt = 0;	// 카반땄을때 카운트
	int								m_getgamepoint_picthercnt = 0;
	int								m_getgamepoint		= 0;
	int								m_getgamecard		= 0;

	// 스킬
	ST_ACTIVESKILL					m_useskill;
	/// <summary>
	/// Effect id of an armed result skill; Read_BattleGame feeds it to Absolute_Result instead of
	/// simulating, and END_BASE clears it after that batter.
	/// </summary>
	int				m_useResultskill_index	= -1;										// 특수결과스킬
	/// <summary>
	/// Skills requested by Add_UseSkillList and waiting for their SKILLEFFECT_VIEW scene; one entry
	/// is removed per scene, oldest first.
	/// </summary>
	List<ST_ACTIVESKILL>			activeskill_list		= new List<ST_ACTIVESKILL>();		// 쇼출력용
	/// <summary>
	/// Result skills (effect below 50) waiting for Check_ResultUseSkill to arm one that fits the
	/// current attacking or defending team.
	/// </summary>
	List<ST_ACTIVESKILL>			useResultskill_list		= new List<ST_ACTIVESKILL>();
	/// <summary>
	/// Active stat skills (effect 50 and up); ATTACK_CHANGE counts each one down per half inning
	/// and removes it at zero.
	/// </summary>
	List<ST_ACTIVESKILL>			useStateskill_list		= new List<ST_ACTIVESKILL>();

	//
	public EnumList.AB_RESULT		judgment_ABResult	= EnumList.AB_RESULT.NONE;		// 점수판 정보
	[HideInInspector]
	int								judgment_changeType	= 0;							// 점수판 정보
	[HideInInspector]
	public int						judgment_RBI		= 0;							// 점수판 정보
	[HideInInspector]
	public int						judgment_StealResult = 0;							// 점수판 정보
	[HideInInspector]
	public int						judgment_StealStartingNum = 0;						// 점수판 정보
	//------------------------케쉬맴 Start------------------------

	void View_SingGameUI (bool _isView)	{
		// 진행중인 UI 숨기기
		baseBallManager.CBATTER().ui_BattingInfo.buntui.gameObject.SetActive(_isView);
		baseBallManager.CBATTER().ui_BattingInfo.gameObject.SetActive(_isView);
		baseBallManager.CBATTER().ui_PowerSwingInfo.gameObject.SetActive(_isView);
		baseBallManager.CPITCHER().ui_pitchingGage.gameObject.SetActive(_isView);
		// Power swing info is hidden again whenever the local side is not attacking, even while
		// the rest of the live UI is being shown.
		if(_isView && !GameManager.MatchManager.GetInstance().Match_isMyAttack()) {
			baseBallManager.CBATTER().ui_PowerSwingInfo.gameObject.SetActive(false);
		}

		GameManager.MatchManager.GetInstance().ui_InMenuinfo.gameObject.SetActive(_isView);
		GameManager.MatchManager.GetInstance().ui_gameinfo.gameObject.SetActive(_isView);
		GameManager.MatchManager.GetInstance().ui_playinfo.gameObject.SetActive(_isView);
		GameManager.MatchManager.GetInstance().ui_judgment_script.gameObject.SetActive(_isView);
		GameManager.MatchManager.GetInstance().s_strikezone.gameObject.SetActive(_isView);
		GameManager.MatchManager.GetInstance().ui_scorePlus.gameObject.SetActive(_isView);


		// The match info panel is destroyed whichever way the UI is switched, so it never survives
		// a change between card view and live play.
		if(GameManager.MatchManager.GetInstance().ui_matchinfo != null) {
			DestroyImmediate(GameManager.MatchManager.GetInstance().ui_matchinfo.gameObject);
		}
		GameManager.MatchManager.GetInstance().Get_ScreenAllTouch().SetActive(false);

		// 진행중, 결과 UI
		GameManager.MatchManager.GetInstance().ui_ScBaseInfo.gameObject.SetActive(_isView);
		GUIManager.Instance.ui_ScDefenderBtn.gameObject.SetActive(_isView);
		GUIManager.Instance.ui_ScrunnerBtn.gameObject.SetActive(_isView);

		GUIManager.Instance.ui_gameinfo2.gameObject.SetActive(_isView);

		// Needs m_scoreborarinfo already assigned; Init_Game fetches it before its own call here.
		m_scoreborarinfo.setVisible_NextBatter(_isView);
	}
	
	// 전조건 매치정보에 팀이 들어간 후 생성해야함, 매치정보 팀에셋 생성, 불러오기
	public void Init_Game () {
		// Resets earned points, cards, the join flag and both teams' skill abilities before
		// anything in this setup reads them.
		Init_GameGet();

		// pInfo holds inning, half and score; Get_AttTeamSlot, Get_DefTeamSlot and Add_GameScore
		// all read it, so it must be set before the first scene.
		pInfo = GameManager.MatchManager.GetInstance().Match_Get_InfoData();
		m_pSimul = new MatchSimul();
		// A fresh simulator per game, so ball, strike, out and steal values from a previous game
		// are dropped.
		m_pSimul.InitRunner(null);
		if(m_uigame == null) {
			GameObject newObject = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("g_game/03_cardbattle_game"));
			newObject.transform.parent = GameObject.Find("Panel").transform;
			newObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			newObject.transform.localPosition = Vector3.zero;
			m_uigame = newObject.GetComponent<CB_UiGame>();
		}

		// Init_Runner calls into m_uigame, so it has to come after the UI is created above.
		Init_Runner();
		// Clearing the queue keeps scenes left from an earlier game from running, and enabling the
		// read flag lets Update_CB start stepping.
		Clear_SimulState();
		Set_nextReadGame(true);		// 경기 진행
		Init_UseSkillList();
		// The scoreboard reference is taken once and kept for later games.
		if(m_scoreborarinfo == null) {
			m_scoreborarinfo = GameManager.MatchManager.GetInstance().ui_scorebaordInfo;
		}
		Init_SetEffectValue();
		View_SingGameUI(false);
		m_uigame.Set_UiGameActive(true);
		m_uigame.Set_GameInfo(m_scoreborarinfo);
		GameManager.MatchManager.GetInstance().ui_scorebaordInfo.setVisible(true, true);
		GameManager.MatchManager.GetInstance().ui_scorebaordInfo.setVisible_NextBatter(false);

		// In challenge mode, any world other than 1 runs without the tutorial even if the flag was
		// set.
		if(Director.MenuDirector.GetInstance().m_bChallengeMode && Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != 1) {
			Director.MenuDirector.GetInstance().m_bTutorial		= false;
		}

		// The tutorial forces item state 0 to 1, which Init_GameSpeed and Set_GameSpeed treat as
		// unlocking speed level 3.
		if(Director.MenuDirector.GetInstance().m_bTutorial) {
			Director.MenuDirector.GetInstance().m_nUseitem_state[0]		= 1;
		}

		// 스킬 UI
		m_uigame.m_uiskill.Init_UseSkillEffect(EnumList.TEAM_DATA.MY,	GameManager.MatchManager.GetInstance().Match_Get_MYTeam().Get_CBSkill());
		m_uigame.m_uiskill.Init_UseSkillEffect(EnumList.TEAM_DATA.AI,	GameManager.MatchManager.GetInstance().Match_Get_AITeam().Get_CBSkill());
		// 처음 시작시 말풍선 활성화
		if(GameManager.MatchManager.GetInstance().Match_Get_MYTeam().Get_CBSkill() > -1 && Director.MenuDirector.GetInstance().m_nUseitem_state[2] == 1) {
			if(GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(0)) {
				m_uigame.m_uiskill.Change_SkillUpdateAll(SKILLBTN_STATE.FULL, 1);
			} else {
				m_uigame.m_uiskill.Change_SkillUpdateAll(SKILLBTN_STATE.FULL, 0);
			}
		}

		// Applies the starting speed; it needs m_uigame because Set_GameSpeed updates the speed
		// display.
		Init_GameSpeed(true);		// 게임 스피트 설정

		// 스킵 아이템
		if(Director.MenuDirector.GetInstance().m_nUseitem_state[1] == 1) {
			m_uigame.Set_AutoSkillButton		(true);
		}

		// Result and stat skill lists are cleared here; the pending action list was cleared
		// earlier by Init_UseSkillList.
		useResultskill_list.Clear();
		useStateskill_list.Clear();
		// PLAY_BALL runs immediately rather than waiting for a delay tick.
		Change_SimulState(SIMUL_SCENE_TYPE.PLAY_BALL);
	}
	
	// 카운트 초기화
	void Init_GameCount()	{
		m_pSimul.setBall(0);
		m_pSimul.setStrike(0);
	}

	// 베이스러너 초기화
	void Init_Runner() {
		// Clears all four runner slots (index 0 to 3) and then redraws the diamond from the
		// emptied state.
		for(int i=0; i<4; i++) {
			baseBallManager.CRUNNER(i).Runner_delete();
		}
		m_uigame.Update_Mound();
	}

	/// <summary>
	/// Ticks the scene machine while the read flag is on: scaled deltaTime accumulates until it
	/// exceeds ui_delay_time, then one scene step runs and the timer restarts. Example: at speed 2
	/// the base is 0.2, AB_RESULT adds 0.4, so the next step waits 0.6 scaled seconds, which is
	/// 0.24 real seconds at timeScale 2.5. Skill cool-downs only advance while the machine runs.
	/// </summary>
	public void Update_CB() {
		// 작은 시뮬돌리기
		if(Get_nextReadGame()) {
			m_delayTime += Time.deltaTime;
			m_uigame.m_uiskill.Update_SkillCoolTime();
			if(m_delayTime > ui_delay_time) {
				Update_SimulState();
				m_delayTime = 0.0f;
			}
		}
	}
	//------------------------케쉬맴 END------------------------
	public int Get_OutCount() {
		return m_pSimul.getOutCount();
	}
	public int Get_SeteffectIndex() {
		return m_seteffect_index;
	}
	int Get_UseResultSkillIndex() {
		return m_useResultskill_index;
	}
	// 시뮬상태 초기화
	public SIMUL_SCENE_TYPE Get_CurrentSimulState() {
		return m_scenetype;
	}
	/// <summary>
	/// Lets other code test whether a scene is already reserved without removing it.
	/// </summary>
	public bool Get_ContainsSimulState(SIMUL_SCENE_TYPE _state) {
		return m_scenqueue.Contains(_state);
	}
	void Reserve_SimulState(SIMUL_SCENE_TYPE _state) {
		m_scenqueue.Enqueue(_state);
	}
	
	void Clear_SimulState() {
		m_scenqueue.Clear();
	}
	
	/// <summary>
	/// Returns NONE on an empty queue, which Update_SimulState treats as the signal to reserve
	/// READ_GAME.
	/// </summary>
	SIMUL_SCENE_TYPE Get_SimulState() {
		if(m_scenqueue.Count > 0) {
			return m_scenqueue.Dequeue();
		}
		return SIMUL_SCENE_TYPE.NONE;
	}

	/// <summary>
	/// Performs one tick. During BASE, each tick moves animated runners one base; when nothing
	/// moves, END_BASE is reserved and the queue is read in the same tick. Otherwise the next
	/// reserved scene runs, or READ_GAME is queued so the next at-bat is computed one tick later.
	/// </summary>
	void Update_SimulState() {
		bool							_isstate			= true;

		if(m_scenetype == SIMUL_SCENE_TYPE.BASE) {
			if(Update_BaseCheck())	{
				m_uigame.Tween_UiMound(m_basecheck, m_basename);
				ui_delay_time = ui_delay_base;
				_isstate = false;
			} else {
				Reserve_SimulState(SIMUL_SCENE_TYPE.END_BASE);
			}
		} 
		if(_isstate) {
			SIMUL_SCENE_TYPE				_type				= Get_SimulState();
			if(_type == SIMUL_SCENE_TYPE.NONE) {
				Reserve_SimulState(SIMUL_SCENE_TYPE.READ_GAME);
			} else {
				Change_SimulState(_type);
			}
		}
	}

	//------------------------케쉬맴 Start------------------------

	// 배틀 진행
	public void Read_BattleGame () {
		// Priority is an active set effect, then an armed result skill, then a normal
		// pitcher-versus-batter simulation. Example: index 2 with count 1 forces effect[1] of
		// array_seteffect[2].
		if(m_seteffect_index > -1) {
			m_result = m_pSimul.Absolute_Result(CB_DataBase.GetInstance().array_seteffect[m_seteffect_index].effect[m_seteffect_count]);
		} else if(m_useResultskill_index > -1) {
			m_result = m_pSimul.Absolute_Result(m_useResultskill_index);
		} else {
			m_result = m_pSimul.get_ABResult(GameManager.MatchManager.GetInstance().Match_Get_NowPitcher(), GameManager.MatchManager.GetInstance().Match_Get_NowBatter(), true);
		} 

		// A -100 result only continues the pitch sequence, and -200 starts a steal; every other
		// value goes through AB_RESULT.
		if(m_result == -100) {
			// 볼간 그냥 돌리기
			Reserve_SimulState(SIMUL_SCENE_TYPE.PITCH);
		} else if(m_result == -200) {
			Reserve_SimulState(SIMUL_SCENE_TYPE.STEAL);
		} else {
			Reserve_SimulState(SIMUL_SCENE_TYPE.AB_RESULT);
		}
	}

	// 개인카드 특별아이템 체크
	public bool Check_Rouletteitem () {
		// 3개 얻기 까지만해당
		if(Network_Web.Net_Data.GetInstance().m_GameRewardList.Count > Get_GameCard()) {
			int				_incount		= 0;
			float			_per			= 0.0f;
			int				_num			= 100000;
			// Occupancy flags for runner slots 1 to 3 (1 when the slot has a runner), matched
			// position by position against each table entry.
			int[]			_this			= {
				baseBallManager.CRUNNER(1).m_data.m_idx >= 0 ? 1 : 0,
				baseBallManager.CRUNNER(2).m_data.m_idx >= 0 ? 1 : 0,
				baseBallManager.CRUNNER(3).m_data.m_idx >= 0 ? 1 : 0,
			};
			
			// The first table entry whose basestate matches every flag wins; each basestate must
			// have at most three values, one per flag.
			for( int i=0; i<CB_DataBase.GetInstance().array_rouletteitem.Length; i++ ) {
				_incount = 0;
				for( int j=0; j<CB_DataBase.GetInstance().array_rouletteitem[i].basestate.Length; j++ ) {
					if(CB_DataBase.GetInstance().array_rouletteitem[i].basestate[j] == _this[j]) {
						_incount++;
					}
				}
				if(_incount >= CB_DataBase.GetInstance().array_rouletteitem[i].basestate.Length) {
					_per = CB_DataBase.GetInstance().array_rouletteitem[i].per / 1000.0f;
					break;
				}
			}
			
			// Chance is per divided by 1000. Example: per 250 gives 0.25, so a roll in 0 to 99999
			// below 25000 succeeds, which is 25 percent; no matching entry leaves _per at 0 and
			// returns false.
			int _ranNum = Random.Range(0, _num);
			if(_per > 0 && _ranNum < (_num * _per)) {
				return true;
			}
		}
		return false;
	}
	
	// 컷연출 체크
	public bool Check_CutAnimation ( int _result, bool _isBatter ) {
		int				_cut				= 0;
		int				_num				= 100000;
		// Each step is 10000 of 100000, so the cut values below are 20, 30, 40 and 50 percent.
		int				_per				= _num / 10;
		int				_ranNum				= Random.Range(0, _num);

		// For the batter the chance depends on the result code: 16 gives 20 percent, 17 and 18
		// give 30, 19 and 20 give 40, and any other code 50; the pitcher side is a flat 40
		// percent.
		if(_isBatter) {
			// 1루타 추가
			switch(_result) {
			case 16: 
				_cut		= _per * 2;
				break;
			case 17: case 18:
				_cut		= _per * 3;
				break;
			case 19: case 20:
				_cut		= _per * 4;
				break;
			default:
				_cut		= _per * 5;
				break;
			}
		} else {
			// 딜
				_cut		= _per * 4;
		}

		if(_ranNum < _cut ) {
			return true;		// 아웃 상황일때 돌려주기
		}
		return false;
	}

	/// <summary>
	/// Runs one scene: resets the delay to the base, records the scene, does its UI and game-state
	/// work and reserves its follow-ups. Update_SimulState calls it for dequeued scenes, Init_Game
	/// calls it for PLAY_BALL, and GAME_END can re-enter it through the debug skip.
	/// </summary>
	public void	Change_SimulState (SIMUL_SCENE_TYPE _state) {
		ui_delay_time		= ui_delay_base;

		// Orders are read once here; ATTACK_CHANGE reads them again after the half switches.
		Data_Base.OrderInfo			_attOrder				= GameManager.MatchManager.GetInstance().Match_Get_AttOrder();
		Data_Base.OrderInfo			_defOrder				= GameManager.MatchManager.GetInstance().Match_Get_DefOrder();
		GameManager.MatchManager					_gamemng				= GameManager.MatchManager.GetInstance();
		// Attacking team type, 0 or 1; the result, point and mission branches below take different
		// paths for each value.
		int											_attteamtype			= _gamemng.Match_Get_AttTeamType();
		bool										_isstate				= true;

		m_scenetype			= _state;
		switch (_state)	{
			case SIMUL_SCENE_TYPE.PLAY_BALL:
				{
					// 홈팀 어웨이팀 표기
					CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.SCOREBOARD_0);

					// The intro chain is PLAY_BALL, MYINFO_VIEW, then TEAMEFFECT_VIEW repeated per
					// deck, then START.
					Reserve_SimulState(SIMUL_SCENE_TYPE.MYINFO_VIEW);
					Set_nextReadGame(true);
					Set_DelayTime(1.5f);
					GameManager.MatchManager.GetInstance().ChallengMini_Visible(true);
				}
				break;

			case SIMUL_SCENE_TYPE.MYINFO_VIEW:
				{
					// 공격팀 일때만 하이라이트
					if(GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(0)) {
						GetInstance().m_uigame.m_teamuimng[1].Set_MyteamEffect(true);
					} else {
						GetInstance().m_uigame.m_teamuimng[0].Set_MyteamEffect(true);
					}
					Reserve_SimulState(SIMUL_SCENE_TYPE.TEAMEFFECT_VIEW);
					Set_DelayTime(5.0f);
					Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_BATTLE, true);
				}
				break;
				
			case SIMUL_SCENE_TYPE.TEAMEFFECT_VIEW:
				{
					// 공격팀 초기화
					if(GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(0)) {
						GetInstance().m_uigame.m_teamuimng[1].Set_MyteamEffect(false);
					} else {
						GetInstance().m_uigame.m_teamuimng[0].Set_MyteamEffect(false);
					}

					// 덱 카드 상태값 보여주기
					if(m_checkdeckview == EnumList.TEAM_DATA1.AWAY  && GameManager.MatchManager.GetInstance().Match_Get_AWAYTeam().m_setDeck[0].idx > 0) {
						if(m_uigame.m_teameffect) {
							m_uigame.m_teameffect.Set_TeamEffect(EnumList.TEAM_DATA1.AWAY, GameManager.MatchManager.GetInstance().Match_Get_AWAYTeam().m_setDeck[0]);
						}
						Reserve_SimulState(SIMUL_SCENE_TYPE.TEAMEFFECT_VIEW);
						m_checkdeckview = EnumList.TEAM_DATA1.HOME;
					} else if(m_checkdeckview < EnumList.TEAM_DATA1.MAX && GameManager.MatchManager.GetInstance().Match_Get_HOMETeam().m_setDeck[0].idx > 0) {
						if(m_uigame.m_teameffect) {
							m_uigame.m_teameffect.Set_TeamEffect(EnumList.TEAM_DATA1.HOME, GameManager.MatchManager.GetInstance().Match_Get_HOMETeam().m_setDeck[0]);
						}
						Reserve_SimulState(SIMUL_SCENE_TYPE.TEAMEFFECT_VIEW);
						m_checkdeckview = EnumList.TEAM_DATA1.MAX;

					} else {
						// 투토리얼
						if(Director.MenuDirector.GetInstance().m_bTutorial && Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_29)) {
							// 인게임 처음
							Tutorial_BattleStep(EnumList.eTUTORIAL.MENU_CAHLLENGE_29);
						} else {
							Reserve_SimulState(SIMUL_SCENE_TYPE.START);
							// Pvp 덱및공지 오브젝트 삭제
							DestroyPVPObjects(m_uigame.transform.parent.gameObject);
							if(m_uigame.m_teameffect) {
								DestroyImmediate(m_uigame.m_teameffect.gameObject);
							}
						}
					}
				}
				break;

			case SIMUL_SCENE_TYPE.SETEFFECT_VIEW:
				// Uses the index chosen by Check_SetEffect; START was already reserved behind this
				// scene, so play continues after the effect is shown.
				m_uigame.m_seteffect.Set_SetEffect(Get_AttTeamSlot(), _attOrder.BatterStartingRotation, CB_DataBase.GetInstance().array_seteffect[m_seteffect_index]);// 적용
				break;

			case SIMUL_SCENE_TYPE.SKILLEFFECT_VIEW:
				{
					// Takes the oldest requested skill. Effect 50 and above is a stat skill,
					// applied to the team and tracked for countdown; a lower value joins the
					// result list and may be armed at once. Failed rolls in Add_UseSkillList set
					// the effect to 0 to 2, so failures go down the result path.
					ST_ACTIVESKILL					_skill				= Get_UseSkillList();
					if(_skill.skilleffect >= 50) {
						useStateskill_list.Add(_skill);
						Set_GameSkillAblity(_skill, false);
						GetInstance().m_uigame.m_teamuimng[_skill.slotindex].Init_SkillParticle(true, _skill);
					} else {
						useResultskill_list.Add(_skill);
						Check_ResultUseSkill();
					}
					m_uigame.m_skilleffect.Set_CBSkillEffect(_skill.teamtype, CB_DataBase.GetInstance().array_useskilleffect[_skill.skillindex], _skill.isaction);
				}
				break;

			case SIMUL_SCENE_TYPE.START:
				{
					// 이닝당 최종스코어 업데이트
					Get_Scoreboard().SetInningScore(true);
					// 실제 이펙트
					if(Check_SetEffect()) {
						Reserve_SimulState(SIMUL_SCENE_TYPE.SETEFFECT_VIEW);
						Reserve_SimulState(SIMUL_SCENE_TYPE.START);
						_isstate		= false;
						// 유저 체인지
					} else if(!m_uigame.Get_AutoChange() && Check_UserChagePlayer(_attOrder.BatterStartingRotation)) {			// 유저 플레이어 체인지 상황
						Reserve_SimulState(SIMUL_SCENE_TYPE.START);
						_isstate		= false;
					}
					// Team images and defender positions are refreshed even when START is
					// deferred.
					GameManager.MatchManager.GetInstance().Change_TeamImages();
					// 배틀중 껏다켰을대 수비수 초기화
					baseBallManager.CDEFENDAI().Defender_Initialize(GameManager.MatchManager.GetInstance().matchInfo.m_formation);

					if (_isstate) {
						// 이펙트 없을때는 괜찮다. 이펙트 있을땐 넘어가면 딜레이 시킨뒤 이동시킨다
						m_uigame.Show_AttackBatter(Get_AttTeamSlot(), _attOrder.BatterStartingRotation, m_beforeRotation);
						m_uigame.Show_DefencePitcher(Get_DefTeamSlot(), 0);
						m_uigame.m_uimound.Set_MoundSprites();

						// AT_BAT is reserved only when a skill is pending, a join is reserved or
						// auto-skill is on; otherwise the queue empties and READ_GAME follows on
						// the next tick.
						if(activeskill_list.Count > 0 || Get_Reserved_Joingame() || m_uigame.m_uiskill.Check_AutoSkill()) {
							Reserve_SimulState(SIMUL_SCENE_TYPE.AT_BAT);
						}
						m_uigame.m_uiskill.Change_SkillUpdateAll(SKILLBTN_STATE.UPDATE);
					} 
				}
				break;
				
			case SIMUL_SCENE_TYPE.READ_GAME:
				Read_BattleGame();
				break;

			// Both scenes first check substitutions; when one is queued during AT_BAT, AT_BAT is
			// reserved again behind it, while PITCH falls through to READ_GAME after the change.
			case SIMUL_SCENE_TYPE.AT_BAT:
			case SIMUL_SCENE_TYPE.PITCH:
				{
					if(m_uigame.Get_AutoChange()) {
						if(GameManager.MatchManager.GetInstance().Match_Check_PitcherChange(true, false, null)) {
							Reserve_SimulState(SIMUL_SCENE_TYPE.PITCHER_CHANGE);
							_isstate	= false;
						} else if(GameManager.MatchManager.GetInstance().Match_Check_BatterChange(true, false, null)) {
							Reserve_SimulState(SIMUL_SCENE_TYPE.BATTER_CHANGE);	
							_isstate	= false;
						}
						if(!_isstate && m_scenetype == SIMUL_SCENE_TYPE.AT_BAT) {
							Reserve_SimulState(SIMUL_SCENE_TYPE.AT_BAT);
						}
					} else {
						// Without auto change, only the pitcher is checked when the attacking type
						// is 0 and only the batter when it is 1; if neither check queues a change,
						// a pressed change button on the cards is honoured instead.
						if(_attteamtype == 0 && GameManager.MatchManager.GetInstance().Match_Check_PitcherChange(true, false, null)) {
							Reserve_SimulState(SIMUL_SCENE_TYPE.PITCHER_CHANGE);
							_isstate	= false;
						} else if(_attteamtype == 1 && GameManager.MatchManager.GetInstance().Match_Check_BatterChange(true, false, null)) {
							Reserve_SimulState(SIMUL_SCENE_TYPE.BATTER_CHANGE);
							_isstate	= false;
						} 
						if(!_isstate) {
							if(m_scenetype == SIMUL_SCENE_TYPE.AT_BAT) {
								Reserve_SimulState(SIMUL_SCENE_TYPE.AT_BAT);
							}
						} else {
							_isstate	= !Check_UserChagePlayer(_attOrder.BatterStartingRotation);
						}
					}

					// 공격시
					if(_isstate && _state == SIMUL_SCENE_TYPE.AT_BAT) {
						// Setup for a new batter: ball and strike counts are reset and the batter
						// card and attack UI are shown.
						Init_GameCount();
						m_uigame.Show_AttackBatter(Get_AttTeamSlot(), _attOrder.BatterStartingRotation, m_beforeRotation);
						m_uigame.m_uigameinfo.Set_AcctackUi(Get_AttTeamSlot());

						m_uigame.Set_GameResultView(EnumList.AB_RESULT.K_OUT, 0, 0, false);
						
						// The join popup opens only when auto-skill is off and a join is reserved;
						// Get_Reserved_Joingame refuses while a set effect or result skill forces
						// the outcome.
						if(!m_uigame.m_uiskill.Check_AutoSkill()) {
							if(Get_Reserved_Joingame()) {
								m_uigame.m_uijoinbtn.JoinGame_PopupData();
							}
						}
					}
				}
				break;

			case SIMUL_SCENE_TYPE.AB_RESULT:
				bool				_isRBI				= false;

				// Codes 0 to 23 are recorded as an at-bat for the current batter; any other code
				// skips the whole case.
				if((m_result>=0) && (m_result<=23)) {
					GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, _attOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_AB, _attteamtype, 1);
					// Roulette and cut scenes are considered only while no set effect is forcing
					// the result.
					if(Get_SeteffectIndex() < 0) {
						// 1루만 판단되는 부분
						if(_attteamtype == 0) {
							if(baseBallManager.CRUNNER(2).m_data.m_idx >= 0 || baseBallManager.CRUNNER(3).m_data.m_idx >= 0) {
								_isRBI		= true;

								if(Check_Rouletteitem() && Get_UseResultSkillIndex() == -1 && !Director.MenuDirector.GetInstance().m_bChallengeMode) {
									Reserve_SimulState(SIMUL_SCENE_TYPE.ROULETTE_ANI);
								} else if(Check_CutAnimation(m_result, true) && (m_result >= 16 && m_result <= 21)) {
									Reserve_SimulState(SIMUL_SCENE_TYPE.CUTANI_BATTER);
								} else {
									_isRBI      	= false;
									baseBallManager.BBMANAGER.SetSpectator(3.0f);
								}
							} else {
								//홈런 일때만
								if(m_result == 21) {
									_isRBI		= true;		// 딜
									Reserve_SimulState(SIMUL_SCENE_TYPE.CUTANI_BATTER);
								}
							}
						} else if(_attteamtype == 1) {
							// 딜만 판단되는 부분
							if(m_result == 0) {
								if(baseBallManager.CRUNNER(2).m_data.m_idx >= 0 || baseBallManager.CRUNNER(3).m_data.m_idx >= 0) {
									if(Check_CutAnimation(m_result, false)) {
										_isRBI		= true;
										Reserve_SimulState(SIMUL_SCENE_TYPE.CUTANI_PITCHER);
									} else {
										_isRBI		= false;
									}
								}
							}
						}
					}

					// Captured before END_BASE advances the rotation, so views and scoring refer
					// to the batter who produced this result.
					m_beforeRotation		= _attOrder.BatterStartingRotation;
					// 컷연출 있을때
					if(!_isRBI) {
						m_uigame.Update_AttackBatter(_state, (EnumList.AB_RESULT)m_result, Get_AttTeamSlot(), m_beforeRotation, 0);
						m_uigame.Set_GameResultView((EnumList.AB_RESULT)m_result, Get_AttTeamSlot(), m_beforeRotation);
						m_uigame.Set_GameCountBaord();
						CB_Util.GetInstance().Set_GameSound(m_result);

						Reserve_SimulState(SIMUL_SCENE_TYPE.CHECK_BASE);
						Set_DelayTime(0.4f);
					}
					Get_Scoreboard().SetHitError();
				}
				break;

			// Replays a joined at-bat: it records and shows the result like AB_RESULT but goes
			// straight to END_BASE, so CHECK_BASE, set_Base and its Check_GamePoint award are not
			// run for it.
			case SIMUL_SCENE_TYPE.JOIN_RESULT: 
				CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.SCOREBOARD_0);

				if((m_result>=0) && (m_result<=23)) {
					m_beforeRotation		= _attOrder.BatterStartingRotation;
					GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, _attOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_AB, _attteamtype, 1);
					m_uigame.Update_AttackBatter(_state, (EnumList.AB_RESULT)m_result, Get_AttTeamSlot(), m_beforeRotation, 0);
					m_uigame.Set_GameResultView((EnumList.AB_RESULT)m_result, Get_AttTeamSlot(), m_beforeRotation);

					m_uigame.Set_GameCountBaord();
					CB_Util.GetInstance().Set_GameSound(m_result);

					Reserve_SimulState(SIMUL_SCENE_TYPE.END_BASE);
					Set_DelayTime(0.4f);
					Get_Scoreboard().SetHitError();
				}

				// 공격
				if(_attteamtype == 0) {
					switch(m_result) {
						case 8:
						case 15: case 16: 
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_JOIN_RBI);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_1B);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HIT);
							break;
						case 9:
						case 17: case 18: 
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_JOIN_RBI);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_2B);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HIT);
							break;
						case 10:
						case 19: case 20: 
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_JOIN_RBI);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_3B);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HIT);
							break;
						case 7:
						case 11: case 12: case 21: 
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_JOIN_HOMERUN);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HOMERUN);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_JOIN_RBI);
							Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HIT);
							break;
					}
				// 딜
				} else {
					if(m_result == 0) {
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_JOIN_K);
					}
				}
				break;

			case SIMUL_SCENE_TYPE.CUTANI_BATTER:
				// 컷연출 Play
				m_uigame.m_cutanimation.Set_CutAni(Get_AttTeamSlot(), (EnumList.AB_RESULT)m_result, EnumList.PLAYER_TYPE.BATTER);
				Reserve_SimulState(SIMUL_SCENE_TYPE.CUTANI_END);
				break;

			case SIMUL_SCENE_TYPE.CUTANI_PITCHER:
				// 컷연출 Play
				m_uigame.m_cutanimation.Set_CutAni(Get_DefTeamSlot(), (EnumList.AB_RESULT)m_result, EnumList.PLAYER_TYPE.PITCHER);
				Reserve_SimulState(SIMUL_SCENE_TYPE.CUTANI_END);
				break;

			// Shows the batter update and count after the cut, then waits 2.5 extra seconds before
			// CHECK_BASE.
			case SIMUL_SCENE_TYPE.CUTANI_END:
				m_uigame.Update_AttackBatter(_state, (EnumList.AB_RESULT)m_result, Get_AttTeamSlot(), m_beforeRotation, 0);
				m_uigame.Set_GameCountBaord();

				Reserve_SimulState(SIMUL_SCENE_TYPE.CHECK_BASE);
				Set_DelayTime(2.5f);
				break;

			case SIMUL_SCENE_TYPE.ROULETTE_ANI:
				// 컷연출 Play
				m_uigame.m_roulette.Set_Roulette((EnumList.AB_RESULT)m_result);
				Reserve_SimulState(SIMUL_SCENE_TYPE.ROULETTE_END);
				break;
				
			// Same display work as a plain result, run after the roulette, with no extra delay
			// before CHECK_BASE.
			case SIMUL_SCENE_TYPE.ROULETTE_END:
				m_uigame.Update_AttackBatter(_state, (EnumList.AB_RESULT)m_result, Get_AttTeamSlot(), m_beforeRotation, 0);
				m_uigame.Set_GameResultView((EnumList.AB_RESULT)m_result, Get_AttTeamSlot(), m_beforeRotation);
				m_uigame.Set_GameCountBaord();
				CB_Util.GetInstance().Set_GameSound(m_result);
				Reserve_SimulState(SIMUL_SCENE_TYPE.CHECK_BASE);
				break;

			case SIMUL_SCENE_TYPE.STEAL:
				// m_result stays -200 here; END_BASE uses that value together with steal_result to
				// decide whether the join popup opens.
				m_uigame.Set_GameResultView((EnumList.AB_RESULT)m_pSimul.steal_result, Get_AttTeamSlot(), m_pSimul.steal_startingNum);

				Reserve_SimulState(SIMUL_SCENE_TYPE.CHECK_BASE);
				break; 
				
			case SIMUL_SCENE_TYPE.CHECK_BASE:
				// Points are awarded before the bases change; set_Base returns true when runners
				// need animating, which fills the step counters and goes through BASE, otherwise
				// straight to END_BASE.
				Check_GamePoint(m_result, _attteamtype);
				if(m_pSimul.set_Base(m_result)) {
					Init_BaseCheck();
					m_uigame.Update_Mound();
					Reserve_SimulState(SIMUL_SCENE_TYPE.BASE);
				} else {
					Reserve_SimulState(SIMUL_SCENE_TYPE.END_BASE);
				}
				// Passing minus the base makes ui_delay_time zero, so the next step runs on the
				// next frame. Example: base 0.2 plus -0.2 gives 0.
				Set_DelayTime(-ui_delay_base);
				break;
				
			case SIMUL_SCENE_TYPE.BASE:
				// Draws the first animation frame; Update_SimulState then keeps stepping while
				// m_scenetype stays BASE.
				m_uigame.Tween_UiMound(m_basecheck, m_basename);
				break;
				
			case SIMUL_SCENE_TYPE.END_BASE:
				// BaseCheck settles runners and sets m_resultscore; SCORE is reserved ahead of
				// AT_BAT or THREE_OUT so runs show first.
				BaseCheck( m_result );									// 기록까지함
				if(m_resultscore > 0) {
					Reserve_SimulState(SIMUL_SCENE_TYPE.SCORE);
				}
				m_uigame.Update_Mound();		// 다이아몬드 UI 갱신
				// Resets the lineup cards, then re-marks the players who are still on base.
				Check_BaseRunner();				// 주자 원위치

				// 도루할때
				if(m_pSimul.steal_result == -1) {
					_attOrder.BatterStartingRotation = (_attOrder.BatterStartingRotation + 1) % 9;
					_attOrder.BatterCurrentIdx = _attOrder.BatterStartingSlot[_attOrder.BatterStartingRotation];

					// SetEffect 끝났을때 초기화
					if(Get_SeteffectIndex() > -1) {
						// Each set effect forces three batters' results (counts 0, 1, 2); after
						// the third the effect is cleared.
						m_seteffect_count++;
						if(m_seteffect_count > 2) {
							Init_SetEffectValue();
						}
						// UseResultskill 끝났을때 초기화
					} else if(Get_UseResultSkillIndex() > -1) {
						Init_UseResultSkillValue();
					}
				}
				m_uigame.Set_GameCountBaord();

				// Game end is checked before three outs, so a deciding run ends the game even when
				// the same play made the third out.
				if(GameManager.MatchManager.GetInstance().Match_Check_MatchEnd() ) {
					// 경기 끝
					Reserve_SimulState(SIMUL_SCENE_TYPE.GAME_END);
					Set_DelayTime(2.0f);
					// 쓰리아웃만 체크하도록 수정// 도루하기 전에 or 경기종료 되기전 경기 발생
				} else {
					if( m_pSimul.getOutCount() >= 3) {		// 3 아웃 검사
						Reserve_SimulState(SIMUL_SCENE_TYPE.THREE_OUT);
					} else if(m_pSimul.steal_result == -1) {
						Reserve_SimulState(SIMUL_SCENE_TYPE.AT_BAT);// 공격
					} 
					// 조인대기   (도루조인대기)
					if(m_result == -200 && m_pSimul.steal_result == judgment_StealResult && m_pSimul.getOutCount() < 3) {
						if(Get_Reserved_Joingame()) {
							m_uigame.m_uijoinbtn.JoinGame_PopupData();
						}
						judgment_StealResult			= -1;
						judgment_StealStartingNum		= -1;
					}
					// Steal values are reset on every non-ending pass, so the next END_BASE treats
					// the play as a normal at-bat.
					m_pSimul.steal_result = -1;	// 도루,결과 초기화
					m_pSimul.steal_startingNum = -1;
					
					Set_DelayTime(-ui_delay_base);
				}
				break;
				
			case SIMUL_SCENE_TYPE.SCORE:
				// Points for m_result are awarded here as well; Check_GamePoint skips its missions
				// while m_scenetype is SCORE.
				Check_GamePoint(m_result, _attteamtype);
				Get_Scoreboard().SetInningScore(true);
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF14);
				// Result view code is built from runs scored. Example: 2 runs give (AB_RESULT)(-5
				// + 2 - 1) = -4.
				m_uigame.Set_GameResultView((EnumList.AB_RESULT)(-5 + m_resultscore -1), Get_AttTeamSlot(), m_beforeRotation);
				if(_attteamtype == 0) {
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout02);
					baseBallManager.BBMANAGER.SetSpectator(3.0f);
				} else {
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout11);
				}
				// NextBatter 값 다시 True 사용하지마
				Set_DelayTime(0.6f);
				break;

			case SIMUL_SCENE_TYPE.BATTER_CHANGE:
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
				m_uigame.Set_GameSceneTypeView(_state);
				m_uigame.Show_AttackBatter(Get_AttTeamSlot(), _attOrder.BatterStartingRotation, m_beforeRotation);
				m_uigame.Change_AttackBatter(Get_AttTeamSlot(), _attOrder.BatterStartingRotation, _attOrder.BatterCurrentIdx);
				Set_DelayTime(1.5f);
				break;

			case SIMUL_SCENE_TYPE.PITCHER_CHANGE:
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
				m_uigame.Set_GameSceneTypeView(_state);
				m_uigame.Change_DefencePitcher(Get_DefTeamSlot(), _defOrder.PitcherCurrentIdx , 0);
				Set_DelayTime(1.5f);
				break;

			case SIMUL_SCENE_TYPE.THREE_OUT:
				// UI 결과 표시 - 쓰리이웃
				m_uigame.Set_GameResultView(EnumList.AB_RESULT.CHANGE_3OUT, Get_AttTeamSlot(), m_beforeRotation);
				Set_DelayTime(1.5f);
				Reserve_SimulState(SIMUL_SCENE_TYPE.ATTACK_CHANGE);
				break;

			// Ends a half inning: the set effect and runners are reset, the inning increases only
			// after the bottom half (bhalf true), then bhalf flips, which swaps the attacking and
			// defending slots. Example: inning 3 with bhalf true becomes inning 4 with bhalf
			// false.
			case SIMUL_SCENE_TYPE.ATTACK_CHANGE:
				{
					m_uigame.m_uimound.Set_MoundSprites();
					m_uigame.Update_AttackBatter(_state, EnumList.AB_RESULT.K_OUT, Get_AttTeamSlot(), 0, 0);

					Init_SetEffectValue();		// 이펙트 초기화
					Init_Runner();				// 베이스러너 초기화

					// 이닝초기화
					if(pInfo.bhalf){
						int		inning = Util.Utility.G_GetInt(pInfo.inning);
						Util.Utility.G_SetInt(pInfo.inning,inning+1);
					}
					pInfo.bhalf = !pInfo.bhalf;
					m_pSimul.setOutConut(0);						// 아웃카운트 초기화
					Init_GameCount();								// 볼, 스트라이크 초기화
					m_uigame.Set_GameCountBaord();

					// 스킬사용 체크
					for(int i=0; i<useStateskill_list.Count; i++) {
						if(useStateskill_list[i].skillcount > 0) {
							ChangeListCount(useStateskill_list, i, useStateskill_list[i].skillcount-1);
						}
						// 스킬사용 끝나는거 체크
						if(useStateskill_list[i].skillcount < 1) {
							GetInstance().m_uigame.m_teamuimng[useStateskill_list[i].slotindex].Init_SkillParticle(false, new ST_ACTIVESKILL());
							m_uigame.m_uiskill.Change_SkillState(useStateskill_list[i].slotindex, SKILLBTN_STATE.INITUPDATE);
							Set_GameSkillAblity(useStateskill_list[i], true);
							useStateskill_list.RemoveAt(i);
							i--;
						}
					}

					// 공수교대
					_attOrder = GameManager.MatchManager.GetInstance().Match_Get_AttOrder();
					_defOrder = GameManager.MatchManager.GetInstance().Match_Get_DefOrder();
					m_uigame.Change_Attackteam(Get_AttTeamSlot(), _attOrder.BatterStartingRotation, 0);

					m_uigame.Set_GameSceneTypeView(_state);
					// 공격팀 변경
					Get_Scoreboard().AttackArrow();
					// 센터로 화면이동있어
					if(Director.MenuDirector.GetInstance().m_bTutorial) {
						int		_inning		= Util.Utility.G_GetInt(pInfo.inning);
					 	if(_inning == 6 && !pInfo.bhalf) {
							if(Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_BATTLE_1)) {
								Tutorial_BattleStep(EnumList.eTUTORIAL.GAME_BATTLE_1);
							} else {
								Set_DelayTime(1.5f);
								Reserve_SimulState(SIMUL_SCENE_TYPE.START);
							}
					 	} else if(_inning == 7 && !pInfo.bhalf) {
							if(Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_BATTLE_3)) {
								// 스킬버튼 오픈
								if(GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(0)) {
									m_uigame.m_uiskill.Change_SkillUpdateAll(SKILLBTN_STATE.FULL, 1);
								} else {
									m_uigame.m_uiskill.Change_SkillUpdateAll(SKILLBTN_STATE.FULL, 0);
								}
								GetInstance().Tutorial_BattleStep(EnumList.eTUTORIAL.GAME_BATTLE_3);
							} else {
								Set_DelayTime(1.5f);
								Reserve_SimulState(SIMUL_SCENE_TYPE.START);
							}
					 	} else if(_inning == 8 && pInfo.bhalf) {
							if(Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_BATTLE_5)) {
								Tutorial_BattleStep(EnumList.eTUTORIAL.GAME_BATTLE_5);
							} else {
								Set_DelayTime(1.5f);
								Reserve_SimulState(SIMUL_SCENE_TYPE.START);
							}
						} else {
							Set_DelayTime(1.5f);
							Reserve_SimulState(SIMUL_SCENE_TYPE.START);
						}
					} else {
						// 스피드업
						if(m_gamespeed == 3) {
							Set_DelayTime(4.0f);
						} else {
							Set_DelayTime(1.5f);
						}
						Reserve_SimulState(SIMUL_SCENE_TYPE.START);
					}
				}
				break;

			case SIMUL_SCENE_TYPE.GAME_END:
				// Records the pitcher results, then stops the machine and drops to speed 0, which
				// sets timeScale back to 1.
				GameManager.MatchManager.GetInstance().Match_check_savePitcher(GameManager.MatchManager.GetInstance().matchInfo.winTeam, true);	// 기록
				GameManager.MatchManager.GetInstance().Match_check_PitcherRecord();

				// 홈, 어웨이 팀 표기
				CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.SCOREBOARD_1);
				GameManager.MatchManager.GetInstance().ChallengMini_Visible(false);
				Set_nextReadGame		(false);
				Set_GameSpeed			(0, false);

				// send
				Network_Web.Net_Data.GetInstance().m_sendparam[0]		= System.Convert.ToString(Network_Web.Net_Data.GetInstance().m_CardBattle_nSafety_code);
				// Slots 1 to 5 flag each won card with 1 and the rest with 0. Example: 2 cards
				// give 1, 1, 0, 0, 0.
				for(int i = 0; i < 5; i++ ) {
					if(i < m_getgamecard) {
						Network_Web.Net_Data.GetInstance().m_sendparam[i + 1] = System.Convert.ToString(1);	// 보상카드 1장씩
					} else {
						Network_Web.Net_Data.GetInstance().m_sendparam[i + 1] = System.Convert.ToString(0);	// 보상카드 1장씩
					}
				}
				// The two team scores go into slots 6 and 7, and BATTLE_WIN is set only when the
				// first is strictly greater.
				int				_WinScore		= GameManager.MatchManager.GetInstance().Match_Get_Score(0, 15);
				int				_LoseScore		= GameManager.MatchManager.GetInstance().Match_Get_Score(1, 15);

				Network_Web.Net_Data.GetInstance().m_sendparam[6]		= System.Convert.ToString(_WinScore);																		
				Network_Web.Net_Data.GetInstance().m_sendparam[7]		= System.Convert.ToString(_LoseScore);
				if(_WinScore > _LoseScore) {
					Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_WIN);
				}
				int				_hitcount		= GameManager.MatchManager.GetInstance().matchInfo.teamInfo[1].Get_RecordHIT(1);
				Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_SCORE_MY, _WinScore);
				Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_SCORE_AI, _LoseScore);
				Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_PIT_HIT, _hitcount);


				// Point award counts per side and the point total go into slots 8 to 10 before the
				// record request is sent.
				Network_Web.Net_Data.GetInstance().m_sendparam[8]		= System.Convert.ToString(m_getgamepoint_battercnt);																		
				Network_Web.Net_Data.GetInstance().m_sendparam[9]		= System.Convert.ToString(m_getgamepoint_picthercnt);																		
				Network_Web.Net_Data.GetInstance().m_sendparam[10]		= System.Convert.ToString(m_getgamepoint);																		
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_PLAYERRECORD);
				// 결과값 바로 띄우기 (팝업함수까지 같이 호출)
				if(Director.MenuDirector.GetInstance().m_bTutorial && !Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.GAME_BATTLE_7)) {
					Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_BATTLE_7);
				}

				break;

			case SIMUL_SCENE_TYPE.GAME_RESULT_VIEW:
				m_uigame.Set_UiGameActive(false);
				CB_UiResult.GetInstance().Show_GameResult();
				Sound_Control.GetInstance().SetDoubleVibration();
				break;
				
			case SIMUL_SCENE_TYPE.GAME_SELECT_REWARD:
				CB_UiResult.GetInstance().Set_ResultActive(false);
				ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/", "ui_single_rewardOK", null);
				break;
		}

		// Debug_idx에 따른 바로스킵 기능
		if(baseBallManager.BBMANAGER.m_debug_skip_Ingame && m_scenetype < SIMUL_SCENE_TYPE.GAME_END) {
			Simulator		sim		= new Simulator();
			sim.init(GameManager.MatchManager.GetInstance().Match_Get_AWAYTeam().db_idx, GameManager.MatchManager.GetInstance().Match_Get_HOMETeam().db_idx, GameManager.MatchManager.GetInstance().matchInfo.type);
			Change_SimulState(SIMUL_SCENE_TYPE.GAME_END);
		}
	}

	// pvp 덱 및 pvp 공지 오브젝트 삭제
	void DestroyPVPObjects(GameObject destParent) {
		GameObject pvpObj = ObjectTools.findChild(destParent, "pvpscprit");
		if(pvpObj != null) {
			DestroyImmediate(pvpObj);
		}
		
		pvpObj = ObjectTools.findChild(destParent, "ui_PvpFormation");
		if(pvpObj != null) {
			DestroyImmediate(pvpObj);
		}
		
		pvpObj = ObjectTools.findChild(destParent, "ui_PvpNotice");
		if(pvpObj != null) {
			DestroyImmediate(pvpObj);
		}
		
		pvpObj = ObjectTools.findChild(destParent, "ui_pvpNoticeWindow");
		if(pvpObj != null) {
			DestroyImmediate(pvpObj);
		}
	}

	void Action_EndVibration () {
		Sound_Control.GetInstance().SetVibration();
	}

	//------------------------스킬 관련 부분 Start------------------------
	// 게임 스킬능력치 적용
	void Set_GameSkillAblity ( ST_ACTIVESKILL _skill , bool _isClear ) {
		Data_Base.TeamInfo								teamInfo		= null;
		if(_skill.teamtype == EnumList.TEAM_DATA.MY) {
			teamInfo			= GameManager.MatchManager.GetInstance().Match_Get_MYTeam();
		} else {
			teamInfo			= GameManager.MatchManager.GetInstance().Match_Get_AITeam();
		}
		// The whole ability set is cleared first, so a team carries at most one stat skill's
		// values, and a clear call leaves every value at zero.
		teamInfo.m_skillAbility.Clear();

		if(!_isClear) {
			// Effects 50 to 58 set one value each; 60 sets pow, con and spd together and 61 sets
			// cont, fast and changeup; any other effect leaves the ability cleared.
			switch(_skill.skilleffect) {
				case 50:
					teamInfo.m_skillAbility.pow = _skill.skillvalue;
					break;
				case 51:
					teamInfo.m_skillAbility.con = _skill.skillvalue;
					break;
				case 52:
					teamInfo.m_skillAbility.spd = _skill.skillvalue;
					break;
				case 53:
					teamInfo.m_skillAbility.thro = _skill.skillvalue;
					break;
				case 54:
					teamInfo.m_skillAbility.def = _skill.skillvalue;
					break;
				case 55:
					teamInfo.m_skillAbility.cont = _skill.skillvalue;
					break;
				case 56:
					teamInfo.m_skillAbility.fast = _skill.skillvalue;
					break;
				case 57:
					teamInfo.m_skillAbility.changeup = _skill.skillvalue;
					break;
				case 58:
					teamInfo.m_skillAbility.hitper = _skill.skillvalue;
					break;
				case 60:
					teamInfo.m_skillAbility.pow = _skill.skillvalue;
					teamInfo.m_skillAbility.con = _skill.skillvalue;
					teamInfo.m_skillAbility.spd = _skill.skillvalue;
					break;
				case 61:
					teamInfo.m_skillAbility.cont = _skill.skillvalue;
					teamInfo.m_skillAbility.fast = _skill.skillvalue;
					teamInfo.m_skillAbility.changeup = _skill.skillvalue;
					break;
			}
		}
	}

	/// <summary>
	/// Returns every lineup card that is on base or moving forward to its idle state first, then
	/// marks as runners the starting numbers found in runner slots 0 to 3, so cards of players who
	/// left the bases are reset.
	/// </summary>
	void Check_BaseRunner() {
		int				_attteamslot		= Get_AttTeamSlot();
		for(int i = 0; i < 9; i++) {
			if(m_uigame.m_teamuimng[_attteamslot].m_batterscript[i].Get_TweenState() == CBMOVE_STATE.SETRUNNER
			|| m_uigame.m_teamuimng[_attteamslot].m_batterscript[i].Get_TweenState() == CBMOVE_STATE.FORWARD) {
				m_uigame.Show_AttackRunner(_attteamslot, i, CBMOVE_STATE.INIT);
			}
		}
		for(int i=0; i<4; i++) {
			if(baseBallManager.CRUNNER(i).m_data.m_idx >= 0) {
				m_uigame.Show_AttackRunner(_attteamslot, baseBallManager.CRUNNER(i).m_data.m_startingNum, CBMOVE_STATE.SETRUNNER);
			}
		}
	}

	// 스킬능력치 값 추가(_useStateList <--- ST_ACTIVESKILL value :   index, count )
	void ChangeListCount(List<ST_ACTIVESKILL> _useStateList, int index, int count) {
		// Reads the entry, changes its count and writes it back into the same list slot, so the
		// stored entry holds the new count.
		ST_ACTIVESKILL			_skill			= _useStateList[index];
		_skill.skillcount = count;
		_useStateList[index] = _skill;
	}

	void Init_SetEffectValue() {
		m_seteffect_index		= -1;
		m_seteffect_count		= 0;
	}
	void Init_UseResultSkillValue() {
		m_useResultskill_index	= -1;
	}
	/// <summary>
	/// Arms at most one result skill: nothing happens with an empty list or while one is already
	/// armed. The first skill with lineup 0 belonging to the attacking team, or lineup 1 belonging
	/// to the defending team, wins; its effect id becomes m_useResultskill_index and it is removed
	/// from the list.
	/// </summary>
	bool Check_ResultUseSkill() {
		if(useResultskill_list.Count < 1 || m_useResultskill_index > -1) {
			return false;
		}
		int				_index				= -1;
		for(int i=0; i<useResultskill_list.Count; i++) {
			// 공격수는 자기팀만, 전략수는 상대팀 사용가능, 둘다 사용가능한 이벤트만 사용가능
			if(useResultskill_list[i].skilllineup == 0) {
				if(useResultskill_list[i].teamtype == (EnumList.TEAM_DATA)(GameManager.MatchManager.GetInstance().Match_Get_AttTeamType())) {
					_index = i;
					break;
				}
			}
			if(useResultskill_list[i].skilllineup == 1) {
				if(useResultskill_list[i].teamtype == (EnumList.TEAM_DATA)(GameManager.MatchManager.GetInstance().Match_Get_DefTeamType())) {
					_index = i;
					break;
				}
			}
		}

		if(_index > -1) {
			m_useResultskill_index			= useResultskill_list[_index].skilleffect;

			useResultskill_list.RemoveAt(_index);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Set effects start only at zero outs and only while none is active. For each table entry,
	/// lineup[j] must equal the current rotation plus j + 1 and that position's card must match
	/// card_sidx[j]. Example: rotation 2 needs lineup 3, 4, 5; positions do not wrap past the
	/// ninth.
	/// </summary>
	bool Check_SetEffect() {
		if(m_pSimul.getOutCount() > 0 || Get_SeteffectIndex() > -1) {
			return false;
		}
	
		int				_attteamtype		= GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
		Data_Base.OrderInfo			_attOrder = GameManager.MatchManager.GetInstance().Match_Get_Order(_attteamtype);
		int				_starting			= _attOrder.BatterStartingRotation;
		Data_Base.BatterInfo	_data;
		bool				_result				= false;
		int				_incount			= 0;
	
		// 셋이펙트 모두 체크
		for(int i=0; i<CB_DataBase.GetInstance().array_seteffect.Length; i++) {
			_incount = 0;
			_result = false;
			for(int j=0; j<CB_DataBase.GetInstance().array_seteffect[i].lineup.Length; j++) {
				if(CB_DataBase.GetInstance().array_seteffect[i].lineup[j] == _starting + j + 1) {
					// lineup values are 1-based positions, hence the -1 when indexing
					// BatterStartingSlot.
					_data					= GameManager.MatchManager.GetInstance().Match_Get_Batter(_attteamtype, _attOrder.BatterStartingSlot[CB_DataBase.GetInstance().array_seteffect[i].lineup[j] - 1]);
					if(_data.Index == CB_DataBase.GetInstance().array_seteffect[i].card_sidx[j]) {
						_incount++;
						if(_incount >= CB_DataBase.GetInstance().array_seteffect[i].lineup.Length) {
							_result = true;
						}
					}
				}
			}
			// 셋이펙트 발동되는지 체크
			if(_result) {
				m_seteffect_index = i;
				return true;
			}
		}
		return false;
	}
	//------------------------스킬 관련 부분 END------------------------
	//------------------------유저체인지 관련 부분 END------------------------
	// 투수 타자 체인지 체크
	bool Check_ChangePitcher() {
		// True when the defending team's pitcher card has been marked for change.
		if(m_uigame.m_teamuimng[Get_DefTeamSlot()].m_pitcherscript.Get_PlayerChange() == CBCHANGE_STATE.CHANGE) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// True when the attacking team's batter card at _index has been marked for change.
	/// </summary>
	bool Check_ChangeBatter(int _index ) {
		if(m_uigame.m_teamuimng[Get_AttTeamSlot()].m_batterscript[_index].Get_PlayerChange() == CBCHANGE_STATE.CHANGE) {
			return true;
		}
		return false;
	}
	// 유저 누군가 버튼 눌려있는지 체크
	bool Check_UserChagePlayer ( int _rotation ) {
		// A pitcher request takes precedence over a batter request; each request is either
		// consumed (reset to INIT with its change scene reserved) or marked NOPLAYER when the
		// match refuses it.
		bool				_checkChange	= false;
		if(Check_ChangePitcher()) {
			if(GameManager.MatchManager.GetInstance().Match_Check_PitcherChange(true, true, null)) {
				m_uigame.m_teamuimng[Get_DefTeamSlot()].m_pitcherscript.Set_Playerchange(CBCHANGE_STATE.INIT);
				Reserve_SimulState(SIMUL_SCENE_TYPE.PITCHER_CHANGE);
				_checkChange			= true;
			} else {
				m_uigame.m_teamuimng[Get_DefTeamSlot()].m_pitcherscript.Set_Playerchange(CBCHANGE_STATE.NOPLAYER);
			}
		}
		else if(Check_ChangeBatter ( _rotation )) {
			if(GameManager.MatchManager.GetInstance().Match_Check_BatterChange(true, true, null)) {
				m_uigame.m_teamuimng[Get_AttTeamSlot()].m_batterscript[_rotation].Set_Playerchange(CBCHANGE_STATE.INIT);
				Reserve_SimulState(SIMUL_SCENE_TYPE.BATTER_CHANGE);
				_checkChange			= true;
			} else {
				m_uigame.m_teamuimng[Get_AttTeamSlot()].m_batterscript[_rotation].Set_Playerchange(CBCHANGE_STATE.NOPLAYER);
			}
		}
		return _checkChange;
	}
	//------------------------유저체인지 관련 부분 END------------------------

	//------------------------베이스 체크 Start------------------------
	// 베이스 초기화
	void Init_BaseCheck() {
		// Steps per runner are target base minus slot index, with base 0 counted as 4. Example:
		// slot 1 heading to base 0 needs 0 + 4 - 1 = 3 steps, and slot 2 heading to base 3 needs
		// 1.
		for(int i=3; i>=0; i--) {
			m_basecheck[i]		= 0;
			m_basename[i]		 = string.Empty;
			if(baseBallManager.CRUNNER(i).m_data.m_idx >= 0 && baseBallManager.CRUNNER(i).m_data.m_base >= 0) {
				if(baseBallManager.CRUNNER(i).m_data.m_base == 0 ) {
					m_basecheck[i]		= baseBallManager.CRUNNER(i).m_data.m_base + 4 - i;
					m_basename[i]		= baseBallManager.CRUNNER(i).m_data.m_colorName;
				} else {
					m_basecheck[i]		= baseBallManager.CRUNNER(i).m_data.m_base - i;
					m_basename[i]		= baseBallManager.CRUNNER(i).m_data.m_colorName;
				}
			}
		}
	}
	// 베이스 Check
	bool Update_BaseCheck() {
		bool				_result		= false;
		// Iterating from 3 down keeps an entry moved into i + 1 from moving again in the same
		// tick. Example: slot 1 with 3 steps moves to slot 2 on the first tick and slot 3 on the
		// second, and the third tick clears slot 3 and returns false.
		for(int i=3; i>=0; i--) {
			// Slot 3 is the last stop, so whatever reached it is cleared on the next tick.
			if(i == 3) {
				m_basecheck[i] = 0;
			} else if(m_basecheck[i] > 0) {
				m_basecheck[i]--;
			}
			if(m_basecheck[i] > 0 && i < 3) {
				m_basename[i+1]= m_basename[i];
				m_basecheck[i+1] = m_basecheck[i];
				m_basecheck[i] = 0;
				m_basename[i] = string.Empty;
				_result		= true;
			}
		}
		return _result;
	}
	//------------------------베이스 체크 END------------------------

	// 베이스 갱신
	void BaseCheck ( int result )
	{	
		int				_attteamnum			= GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
		Data_Base.OrderInfo			_attOrder			= GameManager.MatchManager.GetInstance().Match_Get_AttOrder();
		Data_Base.OrderInfo			_defOrder			= GameManager.MatchManager.GetInstance().Match_Get_DefOrder();

		m_resultscore											= 0;
		// Runners are settled from slot 3 down so leading runners leave their slots before
		// trailing runners move into them.
		for ( int i=3; i>=0; i-- ) {
			// 주자 있을때
			if(baseBallManager.CRUNNER(i).m_data.m_idx >= 0) {	
				// An out is charged to the current pitcher's at-bat record for the defending side,
				// adds one out and removes the runner.
				if(baseBallManager.CRUNNER(i).m_data.m_bOut) {
					GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, _defOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_AB,
						_attteamnum == 0 ? 1 : 0, 0);
					m_pSimul.addOutCount(1);		//아웃,
					baseBallManager.CRUNNER(i).Runner_delete();
					// 도루에 관하여(스코어만 기록), 경기 종료 후 추가
				} else 	{				// 도루
					if(baseBallManager.CRUNNER(i).m_data.m_bSteal) {
						GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, baseBallManager.CRUNNER(i).m_data.m_idx, EnumList.RECORDING.BATTER_SB, _attteamnum, 0);
					}

					if(baseBallManager.CRUNNER(i).m_data.m_bScore) {
						GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, baseBallManager.CRUNNER(i).m_data.m_idx_pitcher, EnumList.RECORDING.PITCHER_ER, 
							_attteamnum == 0 ? 1 : 0, 0);
						GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, baseBallManager.CRUNNER(i).m_data.m_idx, EnumList.RECORDING.BATTER_RC, _attteamnum, 0);
						
						// The current batter gets the RBI unless the run came on a steal without a
						// simulator error.
						if(!baseBallManager.CRUNNER(i).m_data.m_bSteal || m_pSimul.error) {
							GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, _attOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_RBI, _attteamnum, 0);
						}
						
						// Both branches add one run; they differ only in the score row, 0 when the
						// local side attacks and 1 otherwise.
						if(GameManager.MatchManager.GetInstance().Match_isMyAttack()) {
							m_resultscore++;
							Add_GameScore(Util.Utility.G_GetInt(pInfo.inning),0,baseBallManager.CRUNNER(i).m_data.m_idx_pitcher); 
						} else {
							m_resultscore++;
							Add_GameScore(Util.Utility.G_GetInt(pInfo.inning),1,baseBallManager.CRUNNER(i).m_data.m_idx_pitcher); 
						}

						baseBallManager.CRUNNER(i).Runner_delete();
						// After a run, a match end stops settling the remaining runners, except
						// when the result is 21.
						if(result != 21) {
							if(GameManager.MatchManager.GetInstance().Match_Check_MatchEnd()) {
								break;
							}
						}
					} else {
						// A runner not on its own slot is moved into the slot of its base number,
						// keeping its pitcher, starting number and hand, and the old slot is
						// emptied.
						if(baseBallManager.CRUNNER(i).m_data.m_idx >= 0 && baseBallManager.CRUNNER(i).m_data.m_base != i) {
							baseBallManager.CRUNNER(baseBallManager.CRUNNER(i).m_data.m_base).Runner_Set(baseBallManager.CRUNNER(i).m_data.m_idx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, 
								baseBallManager.CRUNNER(i).m_data.m_idx_pitcher, baseBallManager.CRUNNER(i).m_data.m_startingNum, baseBallManager.CRUNNER(i).m_data.m_nHand);
							baseBallManager.CRUNNER(i).Runner_delete();
						}
					}
				}
			}
		}
	}
	//------------------------케쉬맴 End------------------------
	
	void Add_GameScore ( int inning, int attTeamType ,int idx_pitcher)
	{
		// Scores sit in one flat array with 15 entries per team: team 1, inning 4 uses index 1 *
		// 15 + 4 = 19.
		int score = Util.Utility.G_GetInt(pInfo.g_score[attTeamType * 15 + inning]) + 1;
		Util.Utility.G_SetInt(pInfo.g_score[attTeamType * 15 + inning], score);		
		GameManager.MatchManager.GetInstance().Match_check_winPitcher(attTeamType);
		GameManager.MatchManager.GetInstance().Match_check_losePitcher(( attTeamType == 0 ) ? 1 : 0, idx_pitcher);
	}

	/// <summary>
	/// The wait is the base plus the extra, so negative extras shorten it. Example: base 0.25 plus
	/// 1.5 gives 1.75 scaled seconds.
	/// </summary>
	void Set_DelayTime(float _delayTime) {
		ui_delay_time = ui_delay_base + _delayTime;
	}
	//------------------------케쉬맴 Start------------------------
	//------------------------스킬 관련 부분 Start------------------------

	// 스킬액션 리스트 초기화 // 초기화, 스킬액션 추가, 인스턴스 완료시 스킬액션 한개 지우기
	void Init_UseSkillList() {
		activeskill_list.Clear();
	}
	/// <summary>
	/// Copies the skill's table values into the reused m_useskill, rolls activation, queues the
	/// copy and reserves one SKILLEFFECT_VIEW. Example: skillpercent 30 succeeds when the roll in 0
	/// to 100 is below 30, which is 30 of 101 values; 100 or more skips the roll, and the local
	/// team in the tutorial is forced to 100.
	/// </summary>
	public void Add_UseSkillList (EnumList.TEAM_DATA _teamtype, int _slotindex, int _skilindex ) {
		m_useskill.slotindex		= _slotindex;
		m_useskill.skillindex		= _skilindex;
		m_useskill.teamtype			= _teamtype;
		m_useskill.skillpercent		= CB_DataBase.GetInstance().array_useskilleffect[_skilindex].skillpercent;
		m_useskill.skillcount		= CB_DataBase.GetInstance().array_useskilleffect[_skilindex].skillcount;
		m_useskill.skilllineup		= CB_DataBase.GetInstance().array_useskilleffect[_skilindex].skilllineup;
		m_useskill.skilleffect		= CB_DataBase.GetInstance().array_useskilleffect[_skilindex].skilleffect;
		m_useskill.skillvalue		= CB_DataBase.GetInstance().array_useskilleffect[_skilindex].skillvalue;
		// 투토리얼인경우 스킬발동 강제
		if(_teamtype == EnumList.TEAM_DATA.MY && Director.MenuDirector.GetInstance().m_bTutorial) {
			m_useskill.skillpercent		= 100;
		}
		if(m_useskill.skillpercent < 100) {
			// 스킬 사용시 확률로 계산하여 성공다면
			if(m_useskill.skillpercent > Random.Range(0, 100 + 1)) {
				m_useskill.isaction			= true;
			} else {
				m_useskill.isaction			= false;
				m_useskill.skilleffect		= Random.Range(0, 3);// 피버타임으로만 나옴
			}
		} else {
			m_useskill.isaction			= true;
		}

		activeskill_list.Add(m_useskill);
		Reserve_SimulState(SIMUL_SCENE_TYPE.SKILLEFFECT_VIEW);
	}
	/// <summary>
	/// Each SKILLEFFECT_VIEW reservation is paired with one Add_UseSkillList call, so the list
	/// holds an entry when this runs.
	/// </summary>
	ST_ACTIVESKILL Get_UseSkillList() {
		ST_ACTIVESKILL		skill		= activeskill_list[0];
		activeskill_list.RemoveAt(0);
		return skill;
	}
	//------------------------스킬 관련 부분 END------------------------
	//------------------------게임속도 관련 부분 Start------------------------
	// 게임속도 초기화
	public void Init_GameSpeed(bool _isFirst = false) {
		if(_isFirst) {
			if(Director.MenuDirector.GetInstance().m_nUseitem_state[0] == 1) {
				Set_GameSpeed(3, true);
				m_uigame.Set_SpeeUpButton(true);
			} else {
				Set_GameSpeed(m_gamespeed, true);
				m_uigame.Set_SpeeUpButton(false);
			}
		} else {
			Set_GameSpeed(m_gamespeed, true);
		}
	}

	public void GameSpeed_Up() {
		Set_GameSpeed(m_gamespeed + 1);
	}

	public void GameSpeed_Down() {
		Set_GameSpeed(m_gamespeed - 1);
	}

	/// <summary>
	/// Clamps the level to 0 up to 2, or to 3 with the speed item, then sets the base delay and
	/// timeScale. Example: speeding up from 2 without the item asks for 3 and is clamped back to 2.
	/// timeScale is global, so every time-based system in the scene speeds up with it.
	/// </summary>
	public void Set_GameSpeed(int _gamespeed, bool _isView = true) {
		int				_maxhight	= 2;

		if(Director.MenuDirector.GetInstance().m_nUseitem_state[0] == 1) {
			_maxhight	= 3;
		}

		if(_gamespeed < 0) {
			_gamespeed = 0;
		} else if(_gamespeed > _maxhight) {
			_gamespeed = _maxhight;
		}
		

		m_gamespeed = _gamespeed;
		if(_isView) {
			m_uigame.m_uigameinfo.Set_Gamespeed(_gamespeed, _maxhight);
		}
		// Restarting the accumulated time keeps the old speed's progress from firing an early
		// step.
		m_delayTime = 0;
		
		if(_gamespeed == 0) {
			ui_delay_base = 0.3f;
			Time.timeScale = 1f;
		} else if(_gamespeed == 1) {
			ui_delay_base = 0.25f;
			Time.timeScale = 2f;
		} else if(_gamespeed == 2) {
			ui_delay_base = 0.2f;
			Time.timeScale = 2.5f;
		} else if(_gamespeed == 3) {
			ui_delay_base = 0.14f;
			Time.timeScale = 7f;
		}
	}
	
	public void Set_nextReadGame(bool _isnextread) {
		m_nextReadGame = _isnextread;
	}

	bool Get_nextReadGame() {
		return m_nextReadGame;
	}
	//------------------------게임속도 관련 부분 END------------------------
	ScoreBoardInfo Get_Scoreboard() {
		return m_scoreborarinfo;
	}
	/// <summary>
	/// The attacking UI slot is 1 in the bottom half and 0 otherwise, and Get_DefTeamSlot is the
	/// opposite; both index m_teamuimng.
	/// </summary>
	public int Get_AttTeamSlot() {
		if(pInfo.bhalf) {
			return 1;
		} 
		return 0;
	}
	public int Get_DefTeamSlot() {
		if(pInfo.bhalf) {
			return 0;
		} 
		return 1;
	}
	
	// 배틀 끝나고 정보 잡은 포인트랑 모은 카드들
	void Init_GameGet()	{
		m_isJoinGame							= false;
		m_getgamepoint							= 0;
		m_getgamecard							= 0;
		m_getgamepoint_battercnt				= 0;
		m_getgamepoint_picthercnt				= 0;

		Data_Base.TeamInfo			_teamaway;			
		Data_Base.TeamInfo			_teamhome;
		
		_teamaway = GameManager.MatchManager.GetInstance().Match_Get_AWAYTeam();
		
		// Both teams' skill abilities are cleared, so no stat skill carries over into the next
		// game.
		_teamaway.m_skillAbility.Clear();
		_teamhome = GameManager.MatchManager.GetInstance().Match_Get_HOMETeam();
		_teamhome.m_skillAbility.Clear();

		Data_Base.UserInfo.GetInstance().ResetVirtualUseGuny();
	}

	// 포인트
	public int Get_GamePoint() {
		return m_getgamepoint;
	}
	public void Set_GamePoint ( int _value ) {
		m_getgamepoint	= _value;
	}

	// 카드
	public int Get_GameCard() {
		return m_getgamecard;
	}
	/// <summary>
	/// Each change refreshes the point and card display.
	/// </summary>
	public void Add_GameCard( int _plus ) {
		m_getgamecard	+= _plus;
		m_uigame.Show_GamePoint();
	}
	
	// 포인트 배율 확인
	void Add_GamePoint(int _plus, int _attTeamType) {
		// Counts the number of awards per side, not the points; the side is picked by attacking
		// team type 0 or other.
		if(_attTeamType == 0) {
			m_getgamepoint_battercnt++;
		} else {
			m_getgamepoint_picthercnt++;
		}
		m_getgamepoint		+= _plus;
		m_uigame.Show_GamePoint();
	}

	// 배틀 중에 보상받은 포인트 확인
	void Check_GamePoint(int _result, int _attTeamType) {
		int				_gettemp		= 0;
		float			_per			= 1.0f;
		int				_grade;
		
		// The multiplier grade comes from the current batter when the attacking type is 0,
		// otherwise from the current pitcher.
		if(_attTeamType == 0) {
			_grade			= GameManager.MatchManager.GetInstance().Match_Get_NowBatter().grade;
		} else {
			_grade			= GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().grade;
		}
		
		// 타자
		if(_attTeamType == 0) {
			switch(_result) {
				case 8:
				case 15: case 16:
					_gettemp			= 8;
					// Missions are skipped during SCORE, since the same result already counted
					// them in CHECK_BASE.
					if(m_scenetype != SIMUL_SCENE_TYPE.SCORE) {
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_1B);
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HIT);
					}
					break;
				case 9:
				case 17: case 18:
					_gettemp			= 16;
					if(m_scenetype != SIMUL_SCENE_TYPE.SCORE) {
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_2B);
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HIT);
					}
					break;
				case 10:
				case 19: case 20:
					_gettemp			= 24;
					if(m_scenetype != SIMUL_SCENE_TYPE.SCORE) {
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_3B);
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HIT);
					}
					break;
				case 7:
				case 11: case 12: case 21:
					_gettemp			= 40;
					if(m_scenetype != SIMUL_SCENE_TYPE.SCORE) {
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HOMERUN);
						Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_HIT);
					}
					break;
				case 13:
					_gettemp			= 8;
					break;
				case 14:
					_gettemp			= 4;
					break;
				case 24: case 26: case 28:
					_gettemp			= 8;
					break;
				case -5: case -4: case -3: case -2:
					_gettemp			= 32;
					break;
			}
		// 투술
		} else {
			switch(_result) {
				case 1:
					break;
				case 2:
					break;
				case 0:
					_gettemp			= 4;
					break;
				case 3:
					_gettemp			= 12;
					break;
				case 25: case 27: case 29:
					_gettemp			= 8;
					break;
			}
		}

		// 배율 체크
		switch ( _grade ) {
			case 2:
				_per				= 1.2f;
				break;
			case 3:
				_per				= 1.4f;
				break;
			case 12:
				_per				= 1.6f;
				break;
			case 11:
				_per				= 1.8f;
				break;
			case 4:
				_per				= 2.0f;
				break;
		}
		
		if(_gettemp > 0) {
			// 배율까지 처리후 값 반영
			int			_getvalue			= (int)(_gettemp * _per);
			// 상한 체크
			if(Get_GamePoint() + _getvalue > Network_Web.Net_Data.GetInstance().m_NetCB_nGetGold) {
				_getvalue			= Network_Web.Net_Data.GetInstance().m_NetCB_nGetGold - Get_GamePoint();
			}
			// 최종안착
			if(_getvalue > 0) {
				Add_GamePoint(_getvalue, _attTeamType);
			}
		}
	}

	//------------------------포인트 및 카드  END------------------------

	//------------------------조작 보류 조인 체크 Start------------------------
	// 조인리서브 체크
	public bool Get_Reserved_Joingame () {
		if(Get_SeteffectIndex() > -1 || Get_UseResultSkillIndex() > -1) {
			return false;
		}
 		return m_uigame.m_uijoinbtn.JoinReserve;
	}

	/// <summary>
	/// Clears the earned values and team abilities before leaving for the main menu.
	/// </summary>
	public void Goto_MainMenu () {
		Init_GameGet();
		Util.Utility.GetInstance().Next_MenuMain();
	}

	// 채팅함수 호출
	public void CallBackChatting () {
		Chat_Manager.GetInstance().Set_ChatWindowToggle();
	}

	//------------------------조작 보류 조인 체크 END------------------------
	//------------------------JoinGame & ReturnGame Start------------------------
	// 조인
	public void CallBack_JoinGame(int _nextgold) {
		if(Time.timeScale != 1) {
			Time.timeScale = 1;
		}
		
		// 조작하기전 UI 초기화
		m_isJoinGame							= true;
		m_pSimul.setBall(0);
		m_pSimul.setStrike(0);
		judgment_StealResult					= -1;
		judgment_StealStartingNum				= -1;
		
		// 조작하기
		m_uigame.m_uijoinbtn.Init_JoinValue(_nextgold);
		m_uigame.Set_UiGameActive(false);
		baseBallManager.BBMANAGER.m_namingScript.setVisible(true);
		Sound_Control.GetInstance().Stop_Music();
		Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_JOIN);
		View_SingGameUI(true);
		// The stored inning value is shown plus one, along with the current half.
		GameManager.MatchManager.GetInstance().ui_gameinfo.setinning(Util.Utility.G_GetInt(GameManager.MatchManager.GetInstance().matchInfo.stInfo.inning) + 1, GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf);
		GameManager.MatchManager.GetInstance().ui_gameinfo.SetTeamName();
		GameManager.MatchManager.GetInstance().ui_gameinfo.setBall();
		GameManager.MatchManager.GetInstance().ui_gameinfo.setOutcnt();
		GameManager.MatchManager.GetInstance().ui_gameinfo.setStrike();
		GameManager.MatchManager.GetInstance().ui_gameinfo.setScore();

		GameManager.MatchManager.GetInstance().ui_judgment_script.TweenEffectEnd_Homerun();
		GameManager.MatchManager.GetInstance().ui_scorePlus.setTeam();

		// 배틀중 껏다켰을대 수비수 초기화
		baseBallManager.CDEFENDAI().Defender_Initialize(GameManager.MatchManager.GetInstance().matchInfo.m_formation);
		// 배틀중 껏다켰을대 피처리셋
		baseBallManager.CPITCHER().Pitcher_initialize(GameManager.MatchManager.GetInstance().Match_Get_DefTeamType(), false);

		// 체인지 다이아몬드 끄기
		if(baseBallManager.CBATTER().ui_PowerSwingInfo != null) {
			baseBallManager.CBATTER().ui_PowerSwingInfo.setVisible(false);
		}

		GameManager.MatchManager.GetInstance().Change_TeamImages();
		GameManager.MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.PLAYER_INFO);
		GameManager.MatchManager.GetInstance().matchInfo.bNextBatter	= false;
		
		// 루너 도루 상태 꺼주기
		for(int i=0; i<4; i++) {
			baseBallManager.CRUNNER(i).m_data.m_bSteal = false;
		}

		// 조인시 성우 추임새
		switch(Game_Setting.Get_Local()) {
			case "kr":
				if(!GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf) {
					Sound_Control.GetInstance().Play_Cheeringsong((EnumList.eTEAM_CLIENT_INDEX)GameManager.MatchManager.GetInstance().Match_Get_AWAYTeam().client_idx);
				} else if(GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf) {
					Sound_Control.GetInstance().Play_Cheeringsong((EnumList.eTEAM_CLIENT_INDEX)GameManager.MatchManager.GetInstance().Match_Get_HOMETeam().client_idx);
				}
				break;
			
			case "tw":
				if(!GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf) {
					Sound_Control.GetInstance().Play_Cheeringsong((EnumList.eTEAM_CLIENT_INDEX_TW)GameManager.MatchManager.GetInstance().Match_Get_AWAYTeam().client_idx);
				} else if(GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf) {
					Sound_Control.GetInstance().Play_Cheeringsong((EnumList.eTEAM_CLIENT_INDEX_TW)GameManager.MatchManager.GetInstance().Match_Get_HOMETeam().client_idx);
				}
				break;
			}
	}

	// 리턴
	public void CallBack_ReturnGame() {
		CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.CARDBATTLE_START);
		Init_GameSpeed(false);
		
		View_SingGameUI(false);
		m_uigame.Set_UiGameActive(true);
		baseBallManager.BBMANAGER.m_namingScript.setVisible(false);
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_BATTLE, true);

		// 수비팀 변경되었을때는 피쳐 변경
		if(GameManager.MatchManager.GetInstance().m_changeType > 0) {
			Data_Base.OrderInfo				_attOrder				= GameManager.MatchManager.GetInstance().Match_Get_AttOrder();
			Data_Base.OrderInfo				_defOrder				= GameManager.MatchManager.GetInstance().Match_Get_DefOrder();

			m_uigame.Change_DefencePitcher(Get_DefTeamSlot(), _defOrder.PitcherCurrentIdx , 0);
			m_uigame.Change_AttackBatter(Get_AttTeamSlot(), _attOrder.BatterStartingRotation, _attOrder.BatterCurrentIdx);
		}

GameManager.MatchManager.GetInstance().m_changeType = 0;
		Get_Scoreboard().SetInningScore(true);

		// 상황 초기화
		Clear_SimulState();
		
		// 게임 ReadGame 실행
		if(!Get_nextReadGame()) {
			Set_nextReadGame(true);
		}
		// 조인대기
		if(judgment_ABResult == EnumList.AB_RESULT.NONE && judgment_StealResult > 0) {
			m_result = -200;
			m_pSimul.steal_result = judgment_StealResult;
			m_pSimul.Set_StealResult(judgment_StealResult);
			m_pSimul.steal_startingNum = judgment_StealStartingNum;
			Reserve_SimulState(SIMUL_SCENE_TYPE.STEAL);
		} else {
			m_result = (int)judgment_ABResult;
			Reserve_SimulState(SIMUL_SCENE_TYPE.JOIN_RESULT);
		}

		// 배틀중 껏다켰을대 수비수 초기화
		baseBallManager.CDEFENDAI().Defender_Initialize(GameManager.MatchManager.GetInstance().matchInfo.m_formation);
		m_isJoinGame = false;
		// Outside the tutorial the join button is clicked once more after returning.
		if(!Director.MenuDirector.GetInstance().m_bTutorial) {
			m_uigame.m_uijoinbtn.Click_JoinBtn();
		}
		// 루너 도루 상태 꺼주기
		for(int i=0; i<4; i++) {
			baseBallManager.CRUNNER(i).m_data.m_bSteal = false;
		}
	}
	//------------------------JoinGame & ReturnGame END------------------------
	//------------------------투토리얼 Start------------------------
	public void Tutorial_BattleStep(EnumList.eTUTORIAL _type) {
		switch(_type) {
		case EnumList.eTUTORIAL.MENU_CAHLLENGE_29:
		case EnumList.eTUTORIAL.GAME_BATTLE_1:
		case EnumList.eTUTORIAL.GAME_BATTLE_3:
		case EnumList.eTUTORIAL.GAME_BATTLE_5:
			Time.timeScale		= 1f;
			Set_nextReadGame(false);
			break;

		// 현재 (전체 리턴 받았을 때 띄우기, 조인버튼 끄기 처리)
		case EnumList.eTUTORIAL.GAME_BATTLE_2:			// 조인
			m_uigame.m_uijoinbtn.PopupClick_JoinEvent(1);
			Init_GameSpeed(false);
			Set_DelayTime(1.5f);
			Reserve_SimulState(SIMUL_SCENE_TYPE.START);
			Set_nextReadGame(true);
			break;
		
		case EnumList.eTUTORIAL.GAME_BATTLE_4:		// 스킬
			m_uigame.m_uiskill.PopupClick_UseSkillEvent(1);
			Init_GameSpeed(false);
			Set_DelayTime(1.5f);
			Reserve_SimulState(SIMUL_SCENE_TYPE.START);
			Set_nextReadGame(true);
			break;

		case EnumList.eTUTORIAL.GAME_BATTLE_6:		// 체인지
			// Triggers the pitcher change button on the team UI selected by Match_Get_AWAYHOME(0).
			GetInstance().m_uigame.m_teamuimng[GameManager.MatchManager.GetInstance().Match_Get_AWAYHOME(0)].m_pitcherscript.Click_PlayerChange();
			Init_GameSpeed(false);
			Set_DelayTime(1.5f);
			Reserve_SimulState(SIMUL_SCENE_TYPE.START);
			Set_nextReadGame(true);
			break;
		}
	}

	// 투토리얼
	public void setTutorialReStart() {
		Set_DelayTime(1.0f);
		Init_GameSpeed(false);
		Reserve_SimulState(SIMUL_SCENE_TYPE.START);
		Set_nextReadGame(true);
	}
	//------------------------투토리얼 END------------------------
	//------------------------싱글턴 패턴 Start------------------------
	static private CB_Manager pInstance = null;
	/// <summary>
	/// Looks the instance up lazily, first by type, then by the object name as a fallback, and
	/// caches it.
	/// </summary>
	static public CB_Manager GetInstance () {
		if (pInstance == null) {
			pInstance = (CB_Manager)FindObjectOfType(typeof(CB_Manager));
			if (pInstance == null) {
				pInstance = ObjectTools.findObjectScript<CB_Manager>("BattleGameManager");
			}
		}
		return pInstance;
	}

	/// <summary>
	/// Dropping the static reference makes the next GetInstance search the scene again instead of
	/// returning a destroyed object.
	/// </summary>
	void OnDestroy () {
		if(m_pSimul != null) {
			m_pSimul = null;
		}
		if(pInstance != null) {
			pInstance = null;
		}
	}
	//------------------------싱글턴 패턴 END------------------------
}
