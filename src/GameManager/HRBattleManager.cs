using UnityEngine;
using Data_Base;
using Director;
using Util;

namespace GameManager
{
	/// <summary>
	/// 홈런 배틀 한 판: 시작 → 준비(시작 아이템) → 경기(제한 시간 동안 공을 던지고 쳐서 점수) → 시간 끝(파이널 볼이
	/// 남았으면 보너스 스윙) → 끝. 판정(퍼펙트/그레이트/굿/배드/미스)마다 점수, 콤보, 피버 게이지가 오르고,
	/// 대전에서는 두 사람의 점수(Get_BattleScore 0 은 나, 1 은 상대)를 겨룬다. 장면에 하나 있는 MonoBehaviour.
	/// 밸런스 값(HR_Balance)은 EnumList.eHR_BALANCE 순서로 인스펙터에서 받는다.
	/// </summary>
	public class HRBattleManager : MonoBehaviour
	{
		const float NEXT_BALL_TIME = 1.0f;		// 판정 뒤 다음 공까지
		const float READY_TIME = 1.0f;
		const float ITEMUSE_TIME = 1.5f;
		const float END_TIME = 2.0f;
		const int JUDGMENT_MAX = 5;				// HR_JUDGMENT 수
		const int JUDGMENT_COUNT_MAX = 10;

		private static HRBattleManager pInstance = null;
		public static HRBattleManager GetInstance()
		{
			return pInstance;
		}

		// 화면 조각 (장면에서 연결)
		public HRScore hrScore;
		public HRCombo hrCombo;
		public HRTime hrTime;
		public HRFinalBall hrFinalBall;
		public HRPiver hrPiver;
		public HRNextPlan hrNextPlan;
		public HRItem hrItem;
		public HRItemSlot hrItemSlot;
		public HRHitDirection hrHitDirection;
		public HRUniform hrUniform;
		public HREffectManager hrEffect;
		public GameObject UIPanel_hrui;
		public GameObject[] goButtonOut = new GameObject[0];	// 나가기 버튼 (혼자 하는 경기 중에 보인다)
		public GameObject goResultEffect;

		public float[] HR_Balance = new float[(int)EnumList.eHR_BALANCE.ball21_plus + 1];

		// 상태
		public EnumList.HR_STATE mMainState = EnumList.HR_STATE.HR_STATE_START;
		public EnumList.HR_STATE mNotyetGoState = EnumList.HR_STATE.HR_STATE_START;
		public bool bNotyetGoState = false;		// mNotyetGoState 로 갈 때를 기다리는 중
		float m_fStateDelay = 0f;
		float m_fNextBall = -1f;				// 다음 공까지 남은 시간 (-1 은 기다리지 않음)
		bool m_bBallLive = false;				// 던진 공이 아직 판정되지 않았다
		bool m_bLoaded = false;					// 한 판의 처음을 마쳤다 (대전은 서버의 시작을 기다린다)

		// 판정과 기록
		public int[] iJudgment = new int[JUDGMENT_MAX];					// 판정별 횟수
		public int[] iJudgmentCount = new int[JUDGMENT_COUNT_MAX];		// 피버, 콤보 같은 보상 집계
		public int iJudgmentScore = 0;									// 판정 평균 (0~100)
		public int iHomerunNum = 0;
		public int iCameraViewIndex = 0;
		public stDATAINT iBalence_PlayerPower = new stDATAINT();
		public stDATAINT iBalence_PlayerContact = new stDATAINT();
		float m_fCriticalPer = 0f;										// 크리티컬 (점수 두 배) 확률 %

		// 대전
		int[] m_nBattleScore = new int[2];
		public long m_battlewinid = 0;
		public bool m_isbattlewinlose = true;
		public bool bInitOfflineMaxScore = false;
		public bool bHrTutorialMgr = false;

		// 구종별 나올 비중 (공을 던질수록 늘어난다)
		float[] m_BallKindWeight = new float[(int)EnumList.CASTBALLTYPE.MAX];

		void Awake()
		{
			pInstance = this;
		}

		void OnDestroy()
		{
			if (pInstance == this)
				pInstance = null;
		}

		void Start()
		{
			// 튜토리얼 계정이 홈런 더비 안내를 아직 보지 않았을 때만 (거절하면 그 단계들이 끝난 것으로 남는다), 혼자 하는 경기에서만: 대전은 제 시간으로 간다
			bHrTutorialMgr = MenuDirector.GetInstance().m_bTutorial && !TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.GAME_HOMERUN_1) && MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.NONE;
			ChangeState(EnumList.HR_STATE.HR_STATE_START, 0f);
		}

		void Update()
		{
			if (bNotyetGoState)
			{
				m_fStateDelay -= Time.deltaTime;
				if (m_fStateDelay <= 0f)
				{
					bNotyetGoState = false;
					Enter_State(mNotyetGoState);
				}
			}

			switch (mMainState)
			{
				case EnumList.HR_STATE.HR_STATE_START:
					// 경기장 로딩과 경기 설정(MatchManager)이 끝나 타석에 서면 시작
					// 대전은 점수판을 열고 로딩 끝을 알린 뒤, 둘 다 로딩되면 서버가 준비 상태(4)로 시작한다
					if (!bNotyetGoState && !m_bLoaded && MatchManager.GetInstance().GetState() == EnumList.MATCH_STATE.TOOTA)
					{
						Game_Initialize();
						m_bLoaded = true;
						if (MenuDirector.GetInstance().m_networkGame != EnumList.HR_ONLINEGAME.NONE)
							HRBattleOnline_Game.GetInstance().Show_HRBattle();
						if (MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.ONLINE)
							HRBattleOnline_Game.GetInstance().Send_BattleLoadingFinish();
						else
							ChangeState(EnumList.HR_STATE.HR_STATE_PLAYREADY, READY_TIME);
					}
					break;
				case EnumList.HR_STATE.HR_STATE_END_WAIT:
					// 대전: 서버가 끝(승자)을 알리면 (연습 상대는 바로) 결과 화면
					if (!bNotyetGoState && (MenuDirector.GetInstance().m_networkGame != EnumList.HR_ONLINEGAME.ONLINE || HRBattleOnline_Game.GetInstance().m_OnlineGameEnd))
						ChangeState(EnumList.HR_STATE.HR_STATE_END_REAL, 0f);
					break;
				case EnumList.HR_STATE.HR_STATE_PLAY:
					// 대전은 서버가 끝을 알리면 (목표 점수) 그대로 끝
					if (Battle_End())
						break;
					hrTime.PlayTime_Update();
					if (hrTime.GetPlayTime() <= 0f && !bNotyetGoState)
					{
						ChangeState(EnumList.HR_STATE.HR_STATE_INDEMNIFY_END, END_TIME);
						break;
					}
					Update_NextBall();
					break;
				case EnumList.HR_STATE.HR_STATE_PLAYBOUNSSWING_PLAY:
					if (Battle_End())
						break;
					// 보너스 스윙: 파이널 볼을 다 쓰면 끝
					if (hrFinalBall.GetFinalBallNum() <= 0 && m_fNextBall < 0f && !m_bBallLive && !bNotyetGoState)
					{
						ChangeState(EnumList.HR_STATE.HR_STATE_END, END_TIME);
						break;
					}
					Update_NextBall();
					break;
			}
		}

		// 대전에서 서버가 끝(승자)을 알렸다: 남은 공 없이 끝으로
		bool Battle_End()
		{
			if (bNotyetGoState || MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.NONE || !HRBattleOnline_Game.GetInstance().m_OnlineGameEnd)
				return false;
			ChangeState(EnumList.HR_STATE.HR_STATE_END, 0f);
			return true;
		}

		void Update_NextBall()
		{
			if (m_fNextBall < 0f)
				return;
			m_fNextBall -= Time.deltaTime;
			if (m_fNextBall <= 0f)
			{
				m_fNextBall = -1f;
				HR_BallThrow();
			}
		}

		public EnumList.HR_STATE Get_MainState()
		{
			return mMainState;
		}

		/// <summary>
		/// _delay 초 뒤에 _state 로 (0 이면 바로). 기다리는 동안 mNotyetGoState 를 바꾸면 그리로 간다.
		/// </summary>
		public void ChangeState(EnumList.HR_STATE _state, float _delay = 0f)
		{
			if (_delay <= 0f)
			{
				bNotyetGoState = false;
				Enter_State(_state);
				return;
			}
			mNotyetGoState = _state;
			bNotyetGoState = true;
			m_fStateDelay = _delay;
		}

		void Enter_State(EnumList.HR_STATE _state)
		{
			mMainState = _state;
			Set_ButtonOut(false);
			switch (_state)
			{
				case EnumList.HR_STATE.HR_STATE_START:
					break;
				case EnumList.HR_STATE.HR_STATE_PLAYREADY:
					hrScore.Show_HRScore();
					hrTime.Show_HRTime();
					hrTime.PlayTime_Stop();
					if (hrItem.HRItem_StartItemUse())
						ChangeState(EnumList.HR_STATE.HR_STATE_PLAY_ITEMUSE, 0f);
					else
						ChangeState(EnumList.HR_STATE.HR_STATE_PLAY, READY_TIME);
					break;
				case EnumList.HR_STATE.HR_STATE_PLAY_ITEMUSE:
					PlyerInfo_Refash();
					ChangeState(EnumList.HR_STATE.HR_STATE_PLAYREADY_LOADWAIT, ITEMUSE_TIME);
					break;
				case EnumList.HR_STATE.HR_STATE_PLAYREADY_LOADWAIT:
					ChangeState(EnumList.HR_STATE.HR_STATE_PLAY, 0f);
					break;
				case EnumList.HR_STATE.HR_STATE_PLAY:
					Set_ButtonOut(MenuDirector.GetInstance().m_networkGame != EnumList.HR_ONLINEGAME.ONLINE);
					if (MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.OFFLINE)
						bInitOfflineMaxScore = true;
					// 튜토리얼은 안내창이 닫힐 때 시간이 가고 공이 온다 (HRBattleGo_Time, HR_BallThrow)
					if (!bHrTutorialMgr)
					{
						HRBattleGo_Time();
						HR_BallThrow();
					}
					else
					{
						TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_HOMERUN_1);
					}
					break;
				case EnumList.HR_STATE.HR_STATE_INDEMNIFY_END:
					// 시간 끝: 파이널 볼이 있으면 HRFinalBall 이 보너스 스윙으로 돌린다
					hrTime.PlayTime_Stop();
					hrPiver.PlayTime_Stop();
					hrPiver.PiverOff();
					m_fNextBall = -1f;
					if (hrFinalBall.GetFinalBallNum() > 0)
						ChangeState(EnumList.HR_STATE.HR_STATE_PLAYBOUNSSWING_EFFECT, END_TIME);
					else
						ChangeState(EnumList.HR_STATE.HR_STATE_END, END_TIME);
					break;
				case EnumList.HR_STATE.HR_STATE_PLAYBOUNSSWING_EFFECT:
					hrFinalBall.Active_FinalBall(true);
					ChangeState(EnumList.HR_STATE.HR_STATE_PLAYBOUNSSWING_PLAY, END_TIME);
					break;
				case EnumList.HR_STATE.HR_STATE_PLAYBOUNSSWING_PLAY:
					HR_BallThrow();
					break;
				case EnumList.HR_STATE.HR_STATE_END:
					hrFinalBall.Active_FinalBall(false);
					hrTime.PlayTime_Stop();
					m_fNextBall = -1f;
					Set_JudgmentScore();
					Active_ResultEffect(true);
					// 혼자 하는 경기는 점수를 보내고, 그 답이 결과 화면을 연다
					if (MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.NONE)
						Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_END);
					else
						ChangeState(EnumList.HR_STATE.HR_STATE_END_WAIT, 0f);
					break;
				case EnumList.HR_STATE.HR_STATE_END_REAL:
					HRBattleOnline_Result.GetInstance().Show_HRBattleOnline_Result();
					break;
				case EnumList.HR_STATE.HR_STATE_END_REWARD:
					Active_ResultEffect(false);
					// 대전은 결과를 보고 대전 서버를 떠나 메뉴로
					if (MenuDirector.GetInstance().m_networkGame != EnumList.HR_ONLINEGAME.NONE)
					{
						if (CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME))
						{
							CNetworkManager.GetInstance().m_netsend.Send_Battle(Network.E_TCPPACKET.COMM_CS_BATTLELEAVE);
							CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.GAME);
						}
						Goto_MainMenu();
					}
					break;
				case EnumList.HR_STATE.HR_STATE_CHALLENGE:
					Goto_MainMenu();
					break;
				default:
					break;
			}
		}

		// 한 판의 처음: 화면 조각, 판정 기록, 타자 힘/정확, 구종 비중
		void Game_Initialize()
		{
			hrScore.HRScore_Initialize();
			hrCombo.initialize();
			hrFinalBall.FinalBall_Initialize();
			hrPiver.PiverGauge_Initialize();
			hrNextPlan.NextPlan_init();
			hrItem.HRItem_Initialize();
			hrHitDirection.HitDirection_FirstInit();
			System.Array.Clear(iJudgment, 0, iJudgment.Length);
			System.Array.Clear(iJudgmentCount, 0, iJudgmentCount.Length);
			System.Array.Clear(m_nBattleScore, 0, m_nBattleScore.Length);
			iJudgmentScore = 0;
			iHomerunNum = 0;
			m_fNextBall = -1f;
			m_bBallLive = false;
			bInitOfflineMaxScore = false;

			BatterInfo bat = MatchManager.GetInstance().Match_Get_NowBatter();
			Utility.G_SetInt(iBalence_PlayerPower, bat != null ? (int)bat.get_pow() : 0);
			Utility.G_SetInt(iBalence_PlayerContact, bat != null ? (int)bat.get_con() : 0);
			PlyerInfo_Refash();
			Balence_BallKind_Init();
		}

		void Set_ButtonOut(bool _flag)
		{
			for (int i = 0; i < goButtonOut.Length; i++)
			{
				if (goButtonOut[i] != null)
					goButtonOut[i].SetActive(_flag);
			}
		}

		float Balance(EnumList.eHR_BALANCE _index)
		{
			return HR_Balance[(int)_index];
		}

		/// <summary>
		/// 타자의 힘이 바뀌면 (아이템) 크리티컬 확률을 다시 잡는다: 기본 + (힘 - 기준) × 계수.
		/// </summary>
		public void PlyerInfo_Refash()
		{
			int power = Utility.G_GetInt(iBalence_PlayerPower);
			m_fCriticalPer = Balance(EnumList.eHR_BALANCE.homerun_cri_base)
				+ (power - Balance(EnumList.eHR_BALANCE.homerun_cri_minus)) * Balance(EnumList.eHR_BALANCE.homerun_cri_cons);
		}

		/// <summary>
		/// 구종 비중을 밸런스의 기본값으로 (콤보가 끊기면 다시 쉬운 공부터).
		/// </summary>
		public void Balence_BallKind_Init()
		{
			for (int i = 0; i < m_BallKindWeight.Length; i++)
				m_BallKindWeight[i] = 0f;
			for (int k = (int)EnumList.CASTBALLTYPE.FOURSEAM; k < (int)EnumList.CASTBALLTYPE.MAX; k++)
				m_BallKindWeight[k] = HR_Balance[(int)EnumList.eHR_BALANCE.ball1_base + k - 1];
		}

		/// <summary>
		/// 게임 시계를 다시 돌린다 (튜토리얼 안내창이 닫힐 때).
		/// </summary>
		public void HRBattleGo_Time()
		{
			hrTime.PlayTime_Go();
			hrPiver.PlayTime_Go();
		}

		/// <summary>
		/// 다음 공: 경기 중이거나 보너스 스윙이면 투수가 던진다. 보너스 스윙은 파이널 볼을 하나 쓴다.
		/// </summary>
		public void HR_BallThrow()
		{
			if (mMainState == EnumList.HR_STATE.HR_STATE_PLAYBOUNSSWING_PLAY)
			{
				if (hrFinalBall.GetFinalBallNum() <= 0)
					return;
				hrFinalBall.SetFinalBallNum_Minus();
			}
			else if (mMainState != EnumList.HR_STATE.HR_STATE_PLAY)
			{
				return;
			}
			m_bBallLive = true;
			baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.HR_PITCHING_AI);
		}

		/// <summary>
		/// 이번 공의 구종과 속도: 구종은 비중대로 뽑고 뽑힌 구종 밖의 비중은 밸런스만큼 는다 (다음 공이 어려워진다).
		/// 속도는 기본 속도에 공마다 오르는 값을 더하되 최소/최대 속도 안.
		/// </summary>
		public void Set_NowPitcher_PitchBall()
		{
			float total = 0f;
			for (int i = 0; i < m_BallKindWeight.Length; i++)
				total += m_BallKindWeight[i];
			EnumList.CASTBALLTYPE type = EnumList.CASTBALLTYPE.FOURSEAM;
			if (total > 0f)
			{
				float pick = Random.Range(0f, total);
				for (int i = 0; i < m_BallKindWeight.Length; i++)
				{
					pick -= m_BallKindWeight[i];
					if (m_BallKindWeight[i] > 0f && pick <= 0f)
					{
						type = (EnumList.CASTBALLTYPE)i;
						break;
					}
				}
			}
			for (int k = (int)EnumList.CASTBALLTYPE.FOURSEAM; k < (int)EnumList.CASTBALLTYPE.MAX; k++)
			{
				if (k != (int)type)
					m_BallKindWeight[k] += HR_Balance[(int)EnumList.eHR_BALANCE.ball1_plus + k - 1];
			}

			int thrown = iJudgment[0] + iJudgment[1] + iJudgment[2] + iJudgment[3] + iJudgment[4];
			float speed = Balance(EnumList.eHR_BALANCE.defult_ball_speed) + Balance(EnumList.eHR_BALANCE.ball_speedup) * thrown;
			speed = Mathf.Clamp(speed, Balance(EnumList.eHR_BALANCE.min_ball_speed), Balance(EnumList.eHR_BALANCE.max_ball_speed));

			PitcherCtrl pitcher = baseBallManager.CPITCHER();
			pitcher.m_pitchingBall.type = type;
			pitcher.m_pitchingBall.ballspeed = speed;
			pitcher.m_pitchingBall.ballspeed_virtual = Database.GetInstance().m_stParameter.stPitchingBallParam.ball_speed_virtual_cons;
			baseBallManager.CBALL().pitching_Set_PosData(type);
		}

		/// <summary>
		/// 스윙이 공에 맞았을 때 (BatterCtrl): 타이밍으로 판정 (정타 퍼펙트, 빠름 그레이트, 느림 굿), 점수와 콤보와
		/// 피버를 올리고, 홈런 타구 결과(타구표 번호: 퍼펙트는 가운데, 그레이트는 좌우, 굿은 직선 홈런)를 돌려준다.
		/// </summary>
		public int HRBattle_BallFly()
		{
			EnumList.HR_JUDGMENT judgment;
			int result;
			switch (baseBallManager.CBATTER().m_nTimingType)
			{
				case EnumList.TIMING_TYPE.MIDDLE:
					judgment = EnumList.HR_JUDGMENT.HR_JUDGMENT_PERFECT;
					result = 3;
					break;
				case EnumList.TIMING_TYPE.FAST:
					judgment = EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT;
					result = Random.Range(0, 2) == 0 ? 2 : 4;
					break;
				default:
					judgment = EnumList.HR_JUDGMENT.HR_JUDGMENT_GOOD;
					result = Random.Range(0, 2);
					break;
			}

			int score;
			if (judgment == EnumList.HR_JUDGMENT.HR_JUDGMENT_PERFECT)
				score = (int)Balance(EnumList.eHR_BALANCE.homerun_score_perfect);
			else if (judgment == EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT)
				score = (int)Balance(EnumList.eHR_BALANCE.homerun_score_great);
			else
				score = (int)Balance(EnumList.eHR_BALANCE.homerun_score_good);
			if (mMainState == EnumList.HR_STATE.HR_STATE_PLAYBOUNSSWING_PLAY)
				score += (int)Balance(EnumList.eHR_BALANCE.homerun_score_final);

			bool critical = Random.Range(0f, 100f) < m_fCriticalPer;
			if (critical)
				score *= 2;

			iHomerunNum++;
			Judgment(judgment);
			Plus_Score(score);
			if (hrEffect != null)
				hrEffect.HitEffectPlay(judgment, critical);
			m_fNextBall = NEXT_BALL_TIME;
			return result;
		}

		/// <summary>
		/// 치지 못한 공이 포수에게 갔다: 미스.
		/// </summary>
		public void SetCatchBall()
		{
			Judgment(EnumList.HR_JUDGMENT.HR_JUDGMENT_MISS);
			if (hrEffect != null)
				hrEffect.TextEffectPlay(EnumList.HR_JUDGMENT.HR_JUDGMENT_MISS);
			m_fNextBall = NEXT_BALL_TIME;
		}

		void Judgment(EnumList.HR_JUDGMENT _judgment)
		{
			m_bBallLive = false;
			iJudgment[(int)_judgment]++;
			hrCombo.ComboPlusCheck(_judgment);
			hrPiver.PiverGauge_Plus(_judgment);
			Set_JudgmentScore();
		}

		// 판정 평균: 퍼펙트 100, 그레이트 75, 굿 50, 배드 25, 미스 0 의 평균
		void Set_JudgmentScore()
		{
			int count = 0;
			int sum = 0;
			for (int i = 0; i < JUDGMENT_MAX; i++)
			{
				count += iJudgment[i];
				sum += iJudgment[i] * (100 - 25 * i);
			}
			iJudgmentScore = count > 0 ? sum / count : 0;
		}

		// 혼자 하는 경기는 점수판에, 대전은 대전 점수에 (상대가 보는 점수)
		void Plus_Score(int _score)
		{
			if (MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.NONE)
			{
				hrScore.Plus_NowScore(_score);
			}
			else if (MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.OFFLINE)
			{
				HRBattleOnline_Game.GetInstance().Plus_NowItemNScoreOffLine(0, _score, -1);
			}
			else
			{
				HRBattleOnline_Game.GetInstance().Plus_NowItemNScoreOnline(0, _score, 0);
			}
		}

		public int Get_BattleScore(int _index)
		{
			return m_nBattleScore[_index];
		}

		public void Set_BattleScore(int _index, int _score)
		{
			m_nBattleScore[_index] = _score;
		}

		/// <summary>
		/// 결과 연출을 켜고 끈다.
		/// </summary>
		public void Active_ResultEffect(bool _flag)
		{
			if (goResultEffect != null)
				goResultEffect.SetActive(_flag);
		}

		/// <summary>
		/// 대전 서버와의 연결이 끝났다: 경기를 끝낸다.
		/// </summary>
		public void CallBack_CONNECTEND()
		{
			if (mMainState < EnumList.HR_STATE.HR_STATE_END)
				ChangeState(EnumList.HR_STATE.HR_STATE_END, 0f);
		}

		/// <summary>
		/// 홈런 모드 화면으로 돌아간다 (메인 메뉴가 결과 모드 2 로 홈런 정보를 다시 연다).
		/// </summary>
		public void Goto_MainMenu()
		{
			Time.timeScale = 1f;
			MenuDirector.GetInstance().m_nResultMode = 2;
			Utility.GetInstance().Next_MenuMain();
		}
	}
}
