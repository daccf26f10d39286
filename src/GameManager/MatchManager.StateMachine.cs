using UnityEngine;
using Data_Base;
using Director;
using Util;

namespace GameManager
{
	/// <summary>
	/// 경기 상태 머신: 로딩 → 팀 소개 → 경기 정보 → 타자 소개 → 타석(TOOTA) → 투구 → 포구/타구 → 판정 → 다음 투구,
	/// 다음 타자, 공수 교대(전광판) 또는 경기 결과. baseBallManager 가 매 프레임 update 와 lateupdate 를 부른다.
	/// </summary>
	public partial class MatchManager
	{
		const float TEAM_INFO_TIME = 3.0f;
		const float MATCH_INFO_TIME = 2.0f;
		const float SCOREBOARD_TIME = 2.5f;
		const float BATTER_INFO_TIME = 1.5f;
		const float CATCH_TIME = 1.0f;
		const float JUDGEMENT_TIME = 1.5f;
		const float DEAD_BALL_TIME = 2.5f;			// 홈런, 파울 같은 죽은 공이 떨어질 때까지
		const float PLAY_SETTLE_TIME = 1.5f;
		const int LOADING_LAST = 15;				// baseBallManager.loadingUpdate 의 마지막 단계

		/// <summary>
		/// 경기 화면 UI 를 GUIManager 에서 가져오고 상태를 비운다. 매치 종류는 GameSet 이 정한다.
		/// </summary>
		public void Init()
		{
			GUIManager gui = GUIManager.Instance;
			if (gui != null)
			{
				ui_InMenuinfo = gui.ui_InMenuinfo;
				ui_matchinfo = gui.ui_matchinfo;
				ui_gameinfo = gui.ui_gameinfo;
				ui_playinfo = gui.ui_playinfo;
				ui_judgment_script = gui.ui_judgment_script;
				ui_scorebaordInfo = gui.ui_scorebaordInfo;
				s_strikezone = gui.s_strikezone;
				ui_scorePlus = gui.ui_scorePlus;
				ui_ScBaseInfo = gui.ui_ScBaseInfo;
			}
			ui_Cards = Object.FindObjectOfType<CB_UiCard>();
			m_ScreenAllTouch = GameObject.Find("ScreenAllTouch");

			m_nState = EnumList.MATCH_STATE.NONE;
			m_nNextState = EnumList.MATCH_STATE.NONE;
			m_bChangeState = false;
			m_nState_type = 0;
			m_time = 0f;
			m_nLoadingCnt = -1;
			m_bMatchEnd = false;
			m_bAtBatEnd = false;
			m_bSideChange = false;
			ResetPlay();
		}

		/// <summary>
		/// 씬마다 한 번: 게임 속도, PvP 수신 큐, 선수 교체 표시를 처음 값으로.
		/// </summary>
		public void BasicInit()
		{
			Utility.G_SetFloat(m_BasicGameSpeed, 1f);
			Utility.G_SetFloat(m_defGameSpeed, 1f);
			m_bPvpMy_Onece_AutoPlay = false;
			m_bPvp_CalledGameEnd = false;
			m_recv_JugmentFlag = false;
			m_recv_match_state = EnumList.MATCH_STATE.NONE;
			m_recv_HoldrunFlag = false;
			m_recv_StealFlag = false;
			m_recv_Defender_data = new RecvDefenderData();
			m_recv_jugment_set = new RecvJugmentSet();
			m_Queue_recv_Defender_data.Clear();
			m_Queue_recv_jugment_set.Clear();
			m_recv_arrive = new int[] { -1, -1, -1, -1 };
			m_recv_judgment = EnumList.JUDGMENT_TYPE.MAX;
			m_changeType = 0;
			m_bPitcherChange = false;
			m_TootaAttView = 0;
			m_GameView = EnumList.FIELD_VIEW.BATTER;
		}

		// 한 번의 투구/플레이마다 지우는 값
		void ResetPlay()
		{
			m_nHitball_type = EnumList.HITBALL_TYPE.NONE;
			m_bFlyOut = false;
			m_nTagUp = 0;
			m_bPerfectHitBall = false;
			m_PreCheck_Defence_Catch = 0;
			m_defenser_delay_Time = 0f;
			m_bHitStop = false;
			m_bHitStop_After = false;
			m_fHitStopTime = 0f;
			if (matchInfo != null)
			{
				matchInfo.judgment = EnumList.JUDGMENT_TYPE.NONE;
				matchInfo.judgment_hitball = EnumList.JUDGMENT_TYPE.NONE;
			}
		}

		public void StartLoading()
		{
			Change_State(EnumList.MATCH_STATE.LOADING, 0, true);
		}

		/// <summary>
		/// 경기 시작: 카드배틀은 시뮬레이션(CB_Manager)을 만들어 돌리고, 홈런 배틀은 바로 타석으로 (공은
		/// HRBattleManager 가 던진다), 나머지는 팀 소개부터.
		/// </summary>
		public void StartState()
		{
			if (matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
			{
				// 카드 테이블의 두 팀 선수 카드 (CB_UiGame 이 자리를 잡는다)
				ui_Cards.Init_Card(Match_Get_Team(Match_Get_AWAYTeamType()), Match_Get_Team(Match_Get_HOMETeamType()));
				CB_Manager.GetInstance().Init_Game();
				Change_State(EnumList.MATCH_STATE.CARDBATTLE, 0, true);
			}
			else if (matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
			{
				Change_State(EnumList.MATCH_STATE.TOOTA, 0, true);
			}
			else
			{
				Change_State(EnumList.MATCH_STATE.TEAM_INFO, 0, true);
			}
		}

		public void StartState_Challenge()
		{
			// 자동 아이템 없이 하는 도전 경기는 직접 하는 경기: 메뉴의 자동 버튼을 끈 모양으로 두고 참여 미션(SINGLE_JOIN)을 센다.
			if (!matchInfo.m_bAutoPlay && ui_InMenuinfo != null)
				ui_InMenuinfo.InitAutoPlay();
			Change_State(EnumList.MATCH_STATE.CHALLENGE_INFO, 0, true);
		}

		public void update()
		{
			m_time += Time.deltaTime;

			// 상대가 보낸 판정 (baseBallManager 가 큐에서 꺼내 둔 것): 한 번 적용하고 플래그를 내려
			// 다음 판정을 받는다. 주자 -1 은 공격 쪽의 판정 이벤트와 그 판정 (그 앞의 판정을 다 적은 뒤).
			if (m_recv_jugment_set.m_recv_jugment_set_flag)
			{
				m_recv_jugment_set.m_recv_jugment_set_flag = false;
				if (m_recv_jugment_set.m_runner == -1)
				{
					m_recv_judgment = (EnumList.JUDGMENT_TYPE)m_recv_jugment_set.m_base;
					m_recv_JugmentFlag = true;
				}
				else
					Match_jugment_Recv(m_recv_jugment_set.m_type, m_recv_jugment_set.m_runner, m_recv_jugment_set.m_count, m_recv_jugment_set.m_base);
			}

			// 타격 순간의 멈춤: 정해진 시간 동안 공이 멈춰 있다 (BallCtrl 이 m_bHitStop 을 본다).
			if (m_bHitStop)
			{
				m_fHitStopTime -= Time.deltaTime;
				if (m_fHitStopTime <= 0f)
					HitStopSetting(false, 0f);
			}

			switch (m_nState)
			{
				case EnumList.MATCH_STATE.LOADING:
					{
						baseBallManager.BBMANAGER.loadingUpdate(m_nLoadingCnt);
						m_nLoadingCnt++;
						if (m_nLoadingCnt > LOADING_LAST)
						{
							baseBallManager.BBMANAGER.loadGameSet();
							if (MenuDirector.GetInstance().m_bChallengeMode)
								StartState_Challenge();
							else
								StartState();
						}
					}
					break;
				case EnumList.MATCH_STATE.TEAM_INFO:
					if (m_time > TEAM_INFO_TIME || TakeScreenTouch())
						Change_State(EnumList.MATCH_STATE.MATCH_INFO);
					break;
				case EnumList.MATCH_STATE.CHALLENGE_INFO:
				case EnumList.MATCH_STATE.MATCH_INFO:
					if (m_time > MATCH_INFO_TIME || TakeScreenTouch())
						Change_State(EnumList.MATCH_STATE.BATTER_INFO);
					break;
				case EnumList.MATCH_STATE.SCOREBOARD:
					if (m_time > SCOREBOARD_TIME || TakeScreenTouch())
					{
						if (ui_scorebaordInfo != null)
							ui_scorebaordInfo.setVisible(false);
						Change_State(EnumList.MATCH_STATE.BATTER_INFO);
					}
					break;
				case EnumList.MATCH_STATE.PLAYER_INFO:
				case EnumList.MATCH_STATE.BATTER_INFO:
				case EnumList.MATCH_STATE.PITCHER_INFO:
				case EnumList.MATCH_STATE.PLAYER_CHANGE:
					if (m_time > BATTER_INFO_TIME || TakeScreenTouch())
						Change_State(EnumList.MATCH_STATE.TOOTA);
					break;
				case EnumList.MATCH_STATE.TOOTA:
					TootaManager.GetInstance().update();
					break;
				case EnumList.MATCH_STATE.PITCHING:
					// 내 공격: 스윙 버튼의 터치 (누름, 누른 채, 뗌) 가 타자의 스윙이 된다.
					if (Match_isMyAttack())
						baseBallManager.CBATTER().SwingUpdate();
					break;
				case EnumList.MATCH_STATE.CATCH:
					if (m_time > CATCH_TIME)
						Change_State(EnumList.MATCH_STATE.JUDGEMENT_EVENT);
					break;
				case EnumList.MATCH_STATE.HIT:
					// 홈런 배틀: 수비와 주자가 없다. 타구가 날아간 뒤 다음 공을 기다린다.
					if (matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
					{
						if (m_time > DEAD_BALL_TIME)
							Change_State(EnumList.MATCH_STATE.TOOTA);
					}
					else if (Check_PlayEnd())
						Change_State(EnumList.MATCH_STATE.JUDGEMENT_EVENT);
					break;
				case EnumList.MATCH_STATE.WILD_PITCH:
				case EnumList.MATCH_STATE.HOLDRUN:
				case EnumList.MATCH_STATE.STEAL:
					if (Check_PlayEnd())
						Change_State(EnumList.MATCH_STATE.JUDGEMENT_EVENT);
					break;
				case EnumList.MATCH_STATE.JUDGEMENT_EVENT:
					if (m_time > JUDGEMENT_TIME)
						Next_AfterJudgement();
					break;
				case EnumList.MATCH_STATE.RESULT:
					if (m_time > SCOREBOARD_TIME || TakeScreenTouch())
						Change_State(EnumList.MATCH_STATE.RESULT2);
					break;
				case EnumList.MATCH_STATE.CARDBATTLE:
					CB_Manager.GetInstance().Update_CB();
					break;
				case EnumList.MATCH_STATE.CARDBATTLE_INGAME_RESULT:
					if (m_time > JUDGEMENT_TIME)
					{
						Change_State(EnumList.MATCH_STATE.CARDBATTLE);
						CB_Manager.GetInstance().CallBack_ReturnGame();
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// 상태에 들어갈 때 한 번: 카메라, UI, 선수 컨트롤러를 그 상태에 맞춘다.
		/// </summary>
		void Enter_State(EnumList.MATCH_STATE state)
		{
			if (m_nState == EnumList.MATCH_STATE.TOOTA && state != EnumList.MATCH_STATE.TOOTA && matchInfo.type != EnumList.MATCH_TYPE.HOMERUN_BATTLE)
				TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.NONE, true);

			m_nState = state;
			m_bChangeState = false;
			m_time = 0f;

			switch (state)
			{
				case EnumList.MATCH_STATE.LOADING:
					m_nLoadingCnt = -1;
					baseBallManager.BBMANAGER.loadingStart();
					break;
				case EnumList.MATCH_STATE.TEAM_INFO:
					CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.TEAMINFO_1);
					if (ui_matchinfo != null)
						ui_matchinfo.setVisible(true);
					break;
				case EnumList.MATCH_STATE.CHALLENGE_INFO:
				case EnumList.MATCH_STATE.MATCH_INFO:
					if (ui_matchinfo != null)
						ui_matchinfo.setVisible(false);
					CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.START_0);
					Refresh_GameInfo();
					if (ui_gameinfo != null)
						ui_gameinfo.setVisible(true);
					break;
				case EnumList.MATCH_STATE.SCOREBOARD:
					CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.SCOREBOARD_0);
					if (ui_scorebaordInfo != null)
					{
						ui_scorebaordInfo.setVisible(true);
						ui_scorebaordInfo.AttackArrow();
					}
					break;
				case EnumList.MATCH_STATE.PLAYER_INFO:
				case EnumList.MATCH_STATE.BATTER_INFO:
					Set_AtBat();
					CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.PLAYINFO_BATTER);
					if (ui_playinfo != null)
						ui_playinfo.SetInfoState(true);
					break;
				case EnumList.MATCH_STATE.PITCHER_INFO:
					CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.PLAYINFO_PITCHER);
					if (ui_playinfo != null)
						ui_playinfo.SetInfoState(true);
					break;
				case EnumList.MATCH_STATE.PLAYER_CHANGE:
					// 바뀐 투수/타자를 마운드와 타석에 다시 세운다.
					if (m_changeType == 2)
					{
						OrderInfo att = Match_Get_AttOrder();
						RunnerCtrl batter = baseBallManager.CRUNNER(0);
						batter.Runner_Set(att.BatterCurrentIdx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, batter.m_data.m_idx_pitcher, att.BatterStartingRotation, -1);
					}
					baseBallManager.CPITCHER().Pitcher_initialize(Match_Get_DefTeamType(), false);
					Change_TeamImages();
					break;
				case EnumList.MATCH_STATE.TOOTA:
					// 스킵 (GUIManager.CallBackDirectEnd 의 응답이 켠다): 남은 경기는 시뮬레이션으로 끝내고 결과로
					if (baseBallManager.BBMANAGER.m_debug_skip_Ingame && matchInfo.type != EnumList.MATCH_TYPE.HOMERUN_BATTLE)
					{
						new Simulator().init(Match_Get_AWAYTeam().db_idx, Match_Get_HOMETeam().db_idx, matchInfo.type, true);
						Change_State(EnumList.MATCH_STATE.RESULT, 0, true);
						break;
					}
					Enter_Toota();
					break;
				case EnumList.MATCH_STATE.PITCHING:
					// 내 공격: 타자가 준비되면 상대 투수가 사인을 받고 던진다. 내 수비는 투수 조작이 이미 진행 중이다.
					if (Match_isMyAttack())
						baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.SIGN);
					break;
				case EnumList.MATCH_STATE.CATCH:
					// The catcher holds the ball now (his glove's ball shows): the pitched ball leaves the
					// field, so its frame hands over no second catch, and a swing still going meets no
					// pitched ball.
					baseBallManager.CBALL().setVisible(false);
					baseBallManager.CBALL().m_nState = BALL_TYPE.CATCHING;
					Send_PvpBatting(false);
					// 배트에 맞지 않고 포수에게 온 공: 헛스윙이나 스트라이크 존이면 스트라이크, 아니면 볼. 라이브 PvP 의 수비 쪽은
					// 공격 쪽이 알린 스윙으로 (이쪽 타자는 그 스윙을 다시 할 뿐, 이쪽의 스윙 입력은 공격 쪽에 없다).
					bool bSwing = baseBallManager.BBMANAGER.m_Single_Pvp_Mode && m_bPvp_Live_Play && !Match_isMyAttack() ? baseBallManager.CBATTER().m_bRecvStrike : baseBallManager.CBATTER().m_bSwing;
					if (bSwing || baseBallManager.CBALL().Ball_isStrike())
						Match_judgment_set(Match_add_count(EnumList.COUNT_TYPE.STRIKE, false), -1);
					else
						Match_judgment_set(Match_add_count(EnumList.COUNT_TYPE.BALL, false), -1);
					break;
				case EnumList.MATCH_STATE.HIT:
					// 타구가 났다: 수비수는 공과 베이스로, 타자와 밀려나는 주자는 다음 루로.
					if (matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
						break;
					m_nTagUp = 0;
					m_nPlayOuts = 0;
					// 라이브 PvP 의 수비 쪽: 공격 쪽 타자의 타격 순간 멈춤 (알려 온 긴 멈춤, 아니면 타자 시점의 짧은 멈춤) 그대로,
					// 공이 같은 자리에서 같은 때에 날아가게 (이쪽 타자의 스윙은 공에 닿지 않는다)
					if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && m_bPvp_Live_Play && !Match_isMyAttack())
						HitStopSetting(true, baseBallManager.CBATTER().m_RecvStop_play ? 1.0f : 0.08f);
					// 타구의 길 (타자가 정한 결과로): 수비수는 이 길에서 공을 잡을 자리를 찾는다
					baseBallManager.CBALL().HitBall();
					baseBallManager.CDEFENDAI().Defender_HitSetting();
					Send_PvpBatting(true);
					baseBallManager.CRUNNERAI().Runner_HitSetting();
					break;
				case EnumList.MATCH_STATE.WILD_PITCH:
					Send_PvpBatting(false);
					Match_judgment_set(Match_add_count(EnumList.COUNT_TYPE.BALL, false), -1);
					m_nHitball_type = EnumList.HITBALL_TYPE.WILDPITCH;
					baseBallManager.CDEFENDAI().Defender_HitSetting();
					break;
				case EnumList.MATCH_STATE.HOLDRUN:
					// 견제: m_nState_type 이 견제할 베이스. 투수가 그 베이스로 던진다.
					m_recv_Holdrun_base = m_nState_type;
					baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.PITCHING_AI);
					// 마운드의 투수(수비수 P)가 공을 쥐고, 던질 베이스를 받아 (DefenderCtrl 이 대기 중에 던진다)
					baseBallManager.CBALL().Ball_catching((int)EnumList.DEF_TYPE.P);
					baseBallManager.CDEFENDER((int)EnumList.DEF_TYPE.P).m_ThrowingObj = m_nState_type;
					break;
				case EnumList.MATCH_STATE.JUDGEMENT_EVENT:
					if (ui_judgment_script != null)
						ui_judgment_script.setJudgment(0, matchInfo.judgment);
					Refresh_GameInfo();
					break;
				case EnumList.MATCH_STATE.CARDBATTLE_INGAME_RESULT:
					CB_Manager.GetInstance().judgment_ABResult = Get_ABResult(matchInfo.judgment);
					break;
				case EnumList.MATCH_STATE.RESULT:
					// (스킵한 경기는 시뮬레이션이 승패 투수와 경기 수를 이미 적었다)
					if (!baseBallManager.BBMANAGER.m_debug_skip_Ingame)
					{
						Match_check_savePitcher(matchInfo.winTeam, true);
						Match_check_PitcherRecord();
					}
					// 도전 모드 미션: 내 팀(0)의 승리 (결과 저장 요청이 미션 별을 보낸다)
					if (matchInfo.winTeam == 0)
						ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_WIN);
					if (matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE || matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON)
						Send_SingleResult();
					else if (MenuDirector.GetInstance().m_bChallengeMode)
						Send_ChallengeResult();
					else if (matchInfo.type == EnumList.MATCH_TYPE.PVPTEAMLEAGUE)
						Send_PvpEnd();
					CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.SCOREBOARD_1);
					if (ui_scorebaordInfo != null)
						ui_scorebaordInfo.setVisible(true, true);
					break;
				case EnumList.MATCH_STATE.RESULT2:
					// 결과 화면: 리그 경기는 다른 구장 결과부터, 나머지는 승/패 투수와 점수부터 (둘 다 다음은 Single_Result)
					if (matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE)
						SingleResult.GetInstance().Show_ResultReward();
					else
						Single_ResultReward.GetInstance().Show_ResultReward();
					break;
				default:
					break;
			}
		}

		// 시즌 경기의 결과 저장: 내 팀의 홈/원정(1 원정, 0 홈), 상대 팀 이름과 두 팀 점수를 Single_RewardOk 와 저장 요청이 읽는 칸에.
		void Send_SingleResult()
		{
			string[] param = Network_Web.Net_Data.GetInstance().m_sendparam;
			param[2] = matchInfo.m_Awayindex == 0 ? "1" : "0";
			param[1] = matchInfo.teamInfo[1].teamName;
			param[(int)Network_Web.Net_Data.eSendParam.Team_Score] = Match_Get_Score(0, INNING_SLOT).ToString();
			param[(int)Network_Web.Net_Data.eSendParam.Rival_Score] = Match_Get_Score(1, INNING_SLOT).ToString();
			Network_Web.Net_Mgr.GetInstance().Web_Request(matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE ? EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACERESULTSAVE : EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONRESULTSAVE);
		}

		// 도전 모드 경기의 결과 (일일 도전은 월드 결과): 경기 종류(0, 한 경기), 이닝, 풀카운트, 두 팀 점수를 저장 요청이 읽는 칸에.
		void Send_ChallengeResult()
		{
			string[] param = Network_Web.Net_Data.GetInstance().m_sendparam;
			param[0] = "0";
			param[1] = Utility.G_GetInt(matchInfo.m_nInningMode).ToString();
			param[2] = matchInfo.bFullCountMode ? "1" : "0";
			param[(int)Network_Web.Net_Data.eSendParam.Team_Score] = Match_Get_Score(0, INNING_SLOT).ToString();
			param[(int)Network_Web.Net_Data.eSendParam.Rival_Score] = Match_Get_Score(1, INNING_SLOT).ToString();
			Network_Web.Net_Mgr.GetInstance().Web_Request(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == 5 ? EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEWORLDMODEEND : EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEEND);
		}

		// 한 타석의 시작: 타자를 홈 주자 자리(0)에 세우고 카운트를 지운다.
		void Set_AtBat()
		{
			OrderInfo att = Match_Get_AttOrder();
			OrderInfo def = Match_Get_DefOrder();
			Reset_Count();
			ResetPlay();
			matchInfo.bNextBatter = false;
			baseBallManager.CRUNNER(0).Runner_delete();
			baseBallManager.CRUNNER(0).Runner_Set(att.BatterCurrentIdx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, def.PitcherCurrentIdx, att.BatterStartingRotation, -1);
			baseBallManager.CBATTER().Init();
			baseBallManager.CPITCHER().Pitcher_initialize(Match_Get_DefTeamType(), false);
			// 수비 팀의 유니폼과 수비수의 이름, 능력, 발 빠르기 (공수 교대 뒤 새 수비 팀)
			Change_TeamImages();
			baseBallManager.CDEFENDAI().Defender_Initialize(matchInfo.m_formation);
		}

		// 투구 하나의 시작
		void Enter_Toota()
		{
			// 홈런 배틀은 처음 한 번 타자를 홈런 타석에 세운다 (손, 모습, 타이밍 창; 공이 올 때마다 투수와 타자는 HRBattleManager 가 움직인다).
			if (matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
			{
				if (TootaManager.GetInstance().GetState() != EnumList.TOOTA_STATE.HOMERUNBATTLE)
				{
					baseBallManager.CBATTER().batting_Ready();
					TootaManager.GetInstance().init();
					TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.HOMERUNBATTLE, true);
				}
				return;
			}
			ResetPlay();
			TootaManager.GetInstance().init();
			baseBallManager.CBALL().Ball_initialize(BALL_TYPE.NONE);
			// 수비수는 투구마다 제자리로 (지난 파울이나 견제에서 잡은 공, 맡은 행동을 지운다)
			baseBallManager.CDEFENDAI().Defender_Initialize(matchInfo.m_formation);
			// The pitcher's and the batter's per-pitch resets (ready states, the last pitch's throw
			// cleared; a new batter's hand, looks and timing window).
			baseBallManager.CPITCHER().pitching_Ready();
			baseBallManager.CBATTER().batting_Ready();
			if (ui_ScBaseInfo != null)
				ui_ScBaseInfo.SetBtnEnable(Match_isMyAttack());
			// The menu bar's player change and view buttons, which the last pitch turned off
			// (PitcherCtrl), take taps again; the change only while its rule allows it
			// (ui_TRMenuInfo.SetEnable asks chaeckChange_play).
			if (ui_InMenuinfo != null)
			{
				ui_InMenuinfo.SetEnable(1, true);
				ui_InMenuinfo.SetEnable(2, true);
			}

			// 내 공격은 스윙 코스 고르기, 수비는 투구 코스 고르기 (자동 경기면 TootaManager 가 바로 던지게 한다).
			if (Match_isMyAttack())
			{
				m_TootaAttView = m_TootaAttView < 3 ? m_TootaAttView : 0;
				TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.CHOOSE_HITCOURSE, true);
			}
			else
			{
				m_TootaAttView = m_TootaAttView >= 3 ? m_TootaAttView : 3;
				TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.CHOOSE_COURSE, true);
			}
			m_GameView = (EnumList.FIELD_VIEW)m_TootaAttView;
			CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.BATTER + m_TootaAttView);
		}

		/// <summary>
		/// 타구/폭투/견제가 끝났는지: 죽은 공은 잠시 뒤, 살아 있는 공은 수비수가 공을 쥐고 뛰는 주자가 없을 때
		/// (모두 베이스에 닿았거나 목표가 없거나 아웃/득점; 세 번째 아웃이면 바로).
		/// </summary>
		bool Check_PlayEnd()
		{
			switch (matchInfo.judgment)
			{
				case EnumList.JUDGMENT_TYPE.FOUL:
				case EnumList.JUDGMENT_TYPE.OUT_FOUL:
					return m_time > DEAD_BALL_TIME;
			}
			// 홈런과 인정 2루타는 죽은 공: 주자들이 준 루까지 (홈런은 홈까지) 다 간 뒤에 끝난다.
			bool bDeadBall = matchInfo.judgment == EnumList.JUDGMENT_TYPE.HOMERUN || matchInfo.judgment == EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE;
			if (m_time < (bDeadBall ? DEAD_BALL_TIME : PLAY_SETTLE_TIME))
				return false;
			if (GetOutCount() >= 3)
				return true;
			if (!bDeadBall && baseBallManager.CBALL().m_Ball.haveplayer == -1)
				return false;
			for (int i = 0; i < 4; i++)
			{
				Runner_Data r = baseBallManager.CRUNNER(i).m_data;
				if (r.m_idx != -1 && !r.m_bOut && !r.m_bScore && !r.m_bArrive && r.m_basenext != -1 && m_recv_arrive[i] == -1)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 판정 화면 다음: 경기 끝 → 결과, 3 아웃 → 공수 교대 후 전광판, 타석 끝 → 다음 타자, 아니면 다음 투구.
		/// </summary>
		void Next_AfterJudgement()
		{
			if (m_bMatchEnd)
			{
				Change_State(EnumList.MATCH_STATE.RESULT);
			}
			else if (m_bSideChange)
			{
				// 타석을 마친 타자로 이닝이 끝났으면 다음 이닝은 그 다음 타자부터
				if (m_bAtBatEnd)
					Match_Next_Batter();
				Match_Change_Attack();
				Change_State(EnumList.MATCH_STATE.SCOREBOARD);
			}
			else if (m_bAtBatEnd)
			{
				Match_Next_Batter();
				Change_State(EnumList.MATCH_STATE.BATTER_INFO);
			}
			else
			{
				Change_State(EnumList.MATCH_STATE.TOOTA);
			}
			m_bAtBatEnd = false;
			m_bSideChange = false;
		}

		void Refresh_GameInfo()
		{
			if (ui_gameinfo == null)
				return;
			ui_gameinfo.setinning(Utility.G_GetInt(matchInfo.stInfo.inning) + 1, matchInfo.stInfo.bhalf);
			ui_gameinfo.SetTeamName();
			ui_gameinfo.setStrike();
			ui_gameinfo.setBall();
			ui_gameinfo.setOutcnt();
			ui_gameinfo.setScore();
		}

		// 이번 타석의 판정을 타석 결과로 (카드배틀 결과 칸, 타자 정보 창의 타석 결과)
		EnumList.AB_RESULT Get_ABResult(EnumList.JUDGMENT_TYPE _judgment)
		{
			switch (_judgment)
			{
				case EnumList.JUDGMENT_TYPE.STRIKE_OUT: return EnumList.AB_RESULT.K_OUT;
				case EnumList.JUDGMENT_TYPE.OUT_FOUL: return EnumList.AB_RESULT.K_OUT;
				case EnumList.JUDGMENT_TYPE.OUT_HITTER: return m_bFlyOut ? EnumList.AB_RESULT.FLY_OUT : EnumList.AB_RESULT.BOUND_OUT;
				case EnumList.JUDGMENT_TYPE.OUT_RUNNER: return EnumList.AB_RESULT.OUT;
				case EnumList.JUDGMENT_TYPE.DOUBLEPLAY: return EnumList.AB_RESULT.DOUBLE_OUT;
				case EnumList.JUDGMENT_TYPE.BASE_ON_BALL: return EnumList.AB_RESULT.BB;
				case EnumList.JUDGMENT_TYPE.HIT_BY_PITCH_BALL: return EnumList.AB_RESULT.HBP;
				case EnumList.JUDGMENT_TYPE.HOMERUN: return EnumList.AB_RESULT.HR;
				case EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE: return EnumList.AB_RESULT.BASE2;
			}
			// 안타: 타자 주자가 닿은 베이스
			switch (m_nBatterBase)
			{
				case 1: return EnumList.AB_RESULT.BASE1;
				case 2: return EnumList.AB_RESULT.BASE2;
				case 3: return EnumList.AB_RESULT.BASE3;
				case 4: return EnumList.AB_RESULT.HR;
			}
			return EnumList.AB_RESULT.NONE;
		}

		bool TakeScreenTouch()
		{
			bool touch = m_bScreenTouchNext;
			m_bScreenTouchNext = false;
			return touch;
		}

		/// <summary>
		/// 화면 전체 터치 (GUIManager): 소개 화면과 전광판을 넘긴다.
		/// </summary>
		public void ScreenAllTouchEvent()
		{
			m_bScreenTouchNext = true;
		}

		/// <summary>
		/// 화면 전체 터치 판을 켜고 끈다. _bNext 가 켜져 있으면 지금 화면을 바로 넘긴다.
		/// </summary>
		public void ScreenTouch_Enable(bool _flag, bool _bNext)
		{
			if (m_ScreenAllTouch != null)
				m_ScreenAllTouch.SetActive(_flag);
			if (_bNext)
				m_bScreenTouchNext = true;
		}

		public GameObject Get_ScreenAllTouch()
		{
			return m_ScreenAllTouch;
		}

		/// <summary>
		/// 타격 순간 멈춤: 켜면 _time 초 동안 타구가 멈춰 있고, 시간이 지나면 풀린다.
		/// </summary>
		public void HitStopSetting(bool _flag, float _time)
		{
			m_bHitStop = _flag;
			m_fHitStopTime = _time;
		}

		/// <summary>
		/// 공격 시점 바꾸기: 내 공격이면 타자 시점 0..2, 수비면 투수 시점 3..4 를 돌린다.
		/// </summary>
		public void ChangeTootaView()
		{
			if (Match_isMyAttack())
				m_TootaAttView = (m_TootaAttView + 1) % 3;
			else
				m_TootaAttView = m_TootaAttView == 3 ? 4 : 3;
			m_GameView = (EnumList.FIELD_VIEW)m_TootaAttView;
			CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.BATTER + m_TootaAttView);
		}

		/// <summary>
		/// 타석 화면에서 타자를 보여 줄지: 내 공격의 타자 시점(0..2)일 때.
		/// </summary>
		public bool Check_View_batter()
		{
			return Match_isMyAttack() && m_TootaAttView < 3;
		}

		/// <summary>
		/// 타자, 투수, 수비수, 주자의 유니폼을 지금 공수에 맞춘다.
		/// </summary>
		public void Change_TeamImages()
		{
			baseBallManager.CBATTER().Change_TeamImage();
			baseBallManager.CPITCHER().Change_TeamImage();
			// 투수 자리의 수비수는 빼고 (DefenderCtrl.Change_TeamImage 는 타자의 수비 위치로 찾는다)
			for (int i = (int)EnumList.DEF_TYPE.C; i < (int)EnumList.DEF_TYPE.P; i++)
			{
				DefenderCtrl def = baseBallManager.CDEFENDER((EnumList.DEF_TYPE)i);
				if (def != null)
					def.Change_TeamImage();
			}
			// 투수 자리의 수비수는 지금 투수로 (이름, 손, 발 빠르기; 자동 경기 종류도)
			baseBallManager.CDEFENDER(EnumList.DEF_TYPE.P).Change_Setting();
			for (int i = 0; i < 4; i++)
				baseBallManager.CRUNNER(i).Change_TeamImage();
		}

		/// <summary>
		/// 카드배틀에서 조작 경기의 작은 화면(볼 카운트, 점수)을 켜고 끈다.
		/// </summary>
		public void ChallengMini_Visible(bool _flag)
		{
			if (ui_gameinfo != null)
				ui_gameinfo.setVisible(_flag);
			if (ui_scorePlus != null)
				ui_scorePlus.setVisible(_flag);
		}

		/// <summary>
		/// 디버그 경고: 화면 메뉴의 디버그 줄에 경고 번호를 남긴다.
		/// </summary>
		public void SetWarringDebug(int _index)
		{
			if (ui_InMenuinfo != null)
				ui_InMenuinfo.addDebugLabel(string.Format("warning {0}", _index));
		}
	}
}
