/*
 * Controls the batter in a match. Update reads the Animator's base-layer state to start and end
 * swings and bunts. When a swing reaches the batter's contact timing, it grades that timing from
 * the ball's z position and rolls a numeric hitting result, which it passes to MatchManager, the
 * camera, sound and hit effects. Swings come from touch input (SwingEvent, then SwingUpdate), from
 * AI choices made when entering BATTING_AI_READY, or from received live-PvP values. batting_Ready
 * must run before each pitch; for a new batter it reloads side, skin, body, equipment, animation
 * overrides and timing thresholds.
 */
using UnityEngine;
using GameManager;
using EnumList;
using Data_Base;
using Util;

public class BatterCtrl : MonoBehaviour
{
	/// <summary>
	/// Indices passed to CHITEFFECT().HitEffectPlay and HitEffectPause, following that component's
	/// effect numbering.
	/// </summary>
	public const int EFF_SWING = 0;
	public const int EFF_HIT = 1;
	public const int EFF_HITBUNT = 2;
	public const int EFF_HITMISS = 4;

	public const int EFF_HITHOMERUN = 6;

	/// <summary>
	/// Filled from this GameObject by Init. Every Animator call in the class goes through it, and
	/// Update does nothing while it is still null.
	/// </summary>
	[HideInInspector] public Animator am;
	
	/// <summary>
	/// Bone transforms that Init looks up when fewer than nine are assigned: 0 left hand, 1 right
	/// hand, 2 head, then left toe, calf and foot, then right foot, calf and toe. m_nHand indexes
	/// it to pick the hand the bat effect hangs from, and entry 2 anchors the emoticon.
	/// </summary>
	public Transform[] m_tBattingBall;
	/// <summary>
	/// Two-entry pairs of helmet and bat models; SetHand shows entry 0 when m_nHand is 0 and entry
	/// 1 otherwise.
	/// </summary>
	public GameObject[] m_HelmetUse;
	public GameObject[] m_BatUse;
	/// <summary>
	/// Renderer slots used by index: 0 takes the uniform texture, 1 and 6 the helmet texture, 2 the
	/// face atlas and 3 the hand atlas, so the array needs at least seven entries.
	/// </summary>
	public SkinnedMeshRenderer[] skinrenderer;
	/// <summary>
	/// Body variants stored in pairs. Even entries receive the uniform texture and odd entries the
	/// face offset, and ApplyPlayerBody shows one pair at a time.
	/// </summary>
	public GameObject[] m_playerBody;
	/// <summary>
	/// Stride from a body index to the first entry of its pair. ApplyPlayerBody shows that entry
	/// and the next one; for example, body 2 with a stride of 2 shows entries 4 and 5.
	/// </summary>
	public int m_CountBodiesEachGroup;
	public Transform m_shadow;
	
	public Transform[] m_hittingStart;
	
	/// <summary>
	/// Tracks whether the batter is shown; setVisible moves the transform only when the requested
	/// state differs from this flag.
	/// </summary>
	private bool m_bVisible;

	/// <summary>
	/// Full-path hashes compared against AnimatorStateInfo.nameHash, so they match only Base Layer
	/// states with exactly these names.
	/// </summary>
	public static int WarmUpState = Animator.StringToHash("Base Layer.Warm_up");
	public static int HRReadyState = Animator.StringToHash("Base Layer.HR_Ready");
	public static int HREndState = Animator.StringToHash("Base Layer.HR_Ending");
	
	public static int IdleState = Animator.StringToHash("Base Layer.Idle");
	public static int swingState = Animator.StringToHash("Base Layer.Swing");
	
	static int buntState = Animator.StringToHash("Base Layer.Bunt");
	
	AnimatorStateInfo currentBaseState;
	/// <summary>
	/// The Animator's own controller, captured on the first Init. SpecialFormManager and
	/// SpecialLoad wrap this controller, so each new batter starts from the original clips rather
	/// than from the previous batter's overrides.
	/// </summary>
	RuntimeAnimatorController myController;
	/// <summary>
	/// Found by name in Awake and left null when the scene has no such object; the code here checks
	/// it for null before use.
	/// </summary>
	[HideInInspector] public BattingUIInfo ui_BattingInfo;
	public PowerSwingInfo ui_PowerSwingInfo;
	[HideInInspector] public Transform m_transform;

	/// <summary>
	/// Team database index whose uniform was last applied; the home-run paths overwrite it with the
	/// event uniform number when one is chosen.
	/// </summary>
	int saveteamindex = -1;
	
	/// <summary>
	/// Runs from Start and can run again. The am == null guard limits Animator, effect-slot and
	/// side setup to the first call, while the bone table and the touch and swing counters are
	/// refreshed on every call.
	/// </summary>
	public void Init()
	{
		if (am == null)
		{
			am = gameObject.GetComponent<Animator>();
			
			myController = am.runtimeAnimatorController;
			
			// Slots indexed by casting EFFECT_TYPE to int, sized for two types; m_FXEffect_Hand
			// runs parallel to it.
			m_FXEffect = new GameObject[2];
			m_FXEffect_Hand = new int[2];

			// Starts on side 0. SetHand needs am already assigned because it writes the Animator's
			// hand parameter.
			m_nHand = 0;
			SetHand();
			
			// Set before setVisible(true) so that call sees no change and leaves the y position
			// alone; it only records the flag.
			m_bVisible = true;

			// Card battles skip the warm-up animation and the visibility call.
			if(GameManager.MatchManager.GetInstance().matchInfo.type != MATCH_TYPE.CARDBATTLE)
			{
				am.Play(WarmUpState);
				setVisible(true);
			}
			
			m_transform = transform;
		}
		
		// An assigned array of nine or more bones is kept as it is; anything shorter is replaced
		// by a fresh lookup through ObjectTools.findChild.
		if(m_tBattingBall == null || m_tBattingBall.Length < 9)
		{
			m_tBattingBall = null;
			m_tBattingBall = new Transform[9];
			m_tBattingBall[0] = ObjectTools.findChild<Transform>(gameObject, "Bip01 L Hand", true);
			m_tBattingBall[1] = ObjectTools.findChild<Transform>(gameObject, "Bip01 R Hand", true);
			m_tBattingBall[2] = ObjectTools.findChild<Transform>(gameObject, "Bip01 Head", true);
			m_tBattingBall[3] = ObjectTools.findChild<Transform>(gameObject, "Bip01 L Toe0", true);
			m_tBattingBall[4] = ObjectTools.findChild<Transform>(gameObject, "Bip01 L Calf", true);
			m_tBattingBall[5] = ObjectTools.findChild<Transform>(gameObject, "Bip01 L Foot", true);
			m_tBattingBall[6] = ObjectTools.findChild<Transform>(gameObject, "Bip01 R Foot", true);
			m_tBattingBall[7] = ObjectTools.findChild<Transform>(gameObject, "Bip01 R Calf", true);
			m_tBattingBall[8] = ObjectTools.findChild<Transform>(gameObject, "Bip01 R Toe0", true);
		}
		
		// Clears the touch state machine that SwingUpdate reads, so no half-finished press carries
		// over.
		m_SwingBtnEvent = 0;
		m_TouchIndex = 0;
		m_TouchTime = 0.0f;
		m_TotalMoveY = 0.0f;
		m_batting_swingType = 0;
	}
	
	// Use this for initialization
	public void Awake()
    {
		// Finds the batting and power-swing UI objects by name and starts both hidden. _bHRState
		// starts false, so the normal swing-back and swing-and-miss animation logic is active.
		GameObject a_contents = GameObject.Find("ui_batting");

		if (a_contents != null)
		{
			ui_BattingInfo = a_contents.GetComponent<BattingUIInfo>();
			ui_BattingInfo.setVisible(false);
		}

		GameObject b_contents = GameObject.Find("ui_powerSwing");

		if (b_contents != null)
		{
			ui_PowerSwingInfo = b_contents.GetComponent<PowerSwingInfo>();
			ui_PowerSwingInfo.setVisible(false);
		}

		_bHRState = false;
    }

	void Start () 
    {
		Init();
	}

	void Update () 
	{
		// Init fills am in Start; until then no frame logic runs.
		if (am == null)
			return;

		m_shadow.position = new Vector3(m_tBattingBall[9].position.x, 0.01f + m_transform.position.y, m_tBattingBall[9].position.z);
		
		// Read once per frame; every nameHash check below uses this snapshot.
		currentBaseState = am.GetCurrentAnimatorStateInfo(0);
		
		// m_bSwing2 is the one-shot flag that Set_swing raises. Once the Animator has actually
		// entered Swing, isSwing is cleared and the swing effect and sound play once. If no pitch
		// is in flight, isSwingBack sends the batter straight back.
		if (m_bSwing2 == true && currentBaseState.nameHash == swingState)
		{
			am.SetBool("isSwing", false);
			m_bSwing2 = false;

			baseBallManager.CHITEFFECT().HitEffectPlay(EFF_SWING);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF08);

			if (baseBallManager.CPITCHER().m_bThrowing == false)
			{
				am.SetBool("isSwing", false);
				am.SetBool("isSwingBack", true);
			}
		}
		else if (m_bSwing2 == false && currentBaseState.nameHash == IdleState)
		{
			// Back in Idle with no swing pending, so the swing is over. Clearing m_bSwing lets
			// Set_swing accept new input, and the swing type resets to -1.
			m_bSwing = false;
			baseBallManager.CBATTER().m_SwingType = -1;
		}

		switch (m_nState)
		{
		case BATTING_STATE.BATTING:
			// In live PvP, once batting data has arrived the received swing is replayed; until
			// then the opponent's pitch is held back.
			if( baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play )
			{
				if(baseBallManager.CBATTER().m_recvBattingFalg)
				{
					if(m_bSwing == false && m_RecvSwingType > -1)
					{
						// Bunt stances 3 and 4 apply as soon as they are received. Swings wait
						// until the local pitch tween reaches the sender's recorded time less
						// 0.005 s, which lines the contact up with the same point of the pitch.
						// Resetting to -1 makes each received swing fire once.
						if(m_RecvSwingType == 3 || m_RecvSwingType == 4)
						{
							Set_swing(m_RecvSwingType);
							m_RecvSwingType = -1;
						}
						else if(baseBallManager.CBALL().pitchingTween != null && baseBallManager.CBALL().pitchingTween.totalElapsedTime >= m_RecvSwingTime - 0.005f && baseBallManager.CPITCHER() != null && baseBallManager.CPITCHER().m_bThrowing == true)
						{
							Set_swing(m_RecvSwingType);
							m_RecvSwingType = -1;
						}
					}
				}
				else
				{
					if(MatchManager.GetInstance().Match_isMyAttack() == false)
					{
						if(baseBallManager.CBALL().pitchingTween != null && baseBallManager.CBALL().GetPosZ() < 3f)
						{
							// Without remote batting data, the opponent's pitch is held before it
							// reaches z 3 (once it is thrown).
							baseBallManager.CBALL().pitchingTween.pause();
						}
					}
				}
			}
			break;
		case BATTING_STATE.BATTING_AI_READY:
			// The AI acts only while the pitch is in flight and it has not swung yet; it follows
			// decisions made when entering BATTING_AI_READY.
			if(m_bSwing == false && baseBallManager.CPITCHER().m_bThrowing == true)
			{
				if(m_bAIBunt)
				{
					// The bunt stance is taken once the ball's z is within 13, unless a stance (3
					// or 4) is already set; m_BuntType of 0 or 1 selects stance 3 or 4.
					if(m_SwingType != 3 && m_SwingType != 4 && Mathf.Abs(baseBallManager.CBALL().GetPosZ()) < 13)
					{
						Set_swing(3 + m_BuntType);
					}
				}
				else
				{
					// m_AItiming, set by Get_AI_BattingStat, is the absolute z at which the AI
					// starts its swing.
					if(m_bAISwing == true && Mathf.Abs(baseBallManager.CBALL().GetPosZ()) < m_AItiming)
					{
						Set_swing(m_AISwingType);
					}
				}
			}

			break;
		}

		// While the pitch is in flight, home-run modes send any started swing back and clear
		// m_bSwing. Other modes keep isSwingBack off so the swing plays through, unless _bHRState
		// is set.
		if (baseBallManager.CPITCHER() != null && baseBallManager.CPITCHER().m_bThrowing == true)
		{
			if(m_nState == BATTING_STATE.HR_BATTING || m_nState == BATTING_STATE.HR_BATTING_READY)
			{
				if(m_bSwing == true)
				{
					am.SetBool("isSwingBack", true);
					m_bSwing = false;
				}
			}
			else
			{
				if (m_bSwing == true && _bHRState == false)
				{
					am.SetBool("isSwingBack", false);
				}
			}
			
			// Bunt contact is checked on every frame the Animator is in the Bunt state.
			if (currentBaseState.nameHash == buntState)
			{
				float i_battingTiming = am.GetFloat("BuntTiming");

				// Because && binds tighter than ||, this holds in two cases. The first is a
				// locally timed bunt: no bunt registered yet, not in CATCH, ball z between -1.0
				// and 1.6, and BuntTiming above 0.2. The second is when the received match state
				// is already HIT with the ball in the same z window.
				if (baseBallManager.CBALL().m_Ball.m_bBunt == false && MatchManager.GetInstance().m_nState != MATCH_STATE.CATCH && baseBallManager.CBALL().GetPosZ() < 1.6f && baseBallManager.CBALL().GetPosZ() > -1.0f && i_battingTiming > 0.2f || (MatchManager.GetInstance().m_recv_match_state == MATCH_STATE.HIT && baseBallManager.CBALL().GetPosZ() < 1.6f && baseBallManager.CBALL().GetPosZ() > -1.0f))
				{
					// Locally decided bunts go ahead; with received data the bunt waits for the
					// remote HIT state.
					if(m_recvBattingFalg == false || (m_recvBattingFalg == true && MatchManager.GetInstance().m_recv_match_state == MATCH_STATE.HIT))
					{
						m_nHitting_result = Get_BuntHit();
						
						if (TutorialMgr.GetInstance().m_eType == eTUTORIAL.GAME_SINGLE_6)
						{
							// This tutorial step fixes the result inside the 55 to 62 range that
							// Get_BuntHit produces.
							m_nHitting_result = 56;
							TutorialMgr.GetInstance ().ClosePop ();
						}
						
						am.SetBool("isBunt", true);
						
						// Marking the ball as bunted stops this block from firing again on later
						// frames of the same bunt.
						baseBallManager.CBALL().m_Ball.m_bBunt = true;
						m_nTimingType = TIMING_TYPE.MIDDLE;
						
						MatchManager.GetInstance().Change_State(MATCH_STATE.HIT, 0, true);
						
						baseBallManager.CHITEFFECT().HitEffectPlay(EFF_HITBUNT);
						Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF15);

						if(MatchManager.GetInstance().Match_isMyAttack())
						{
							GUIManager.Instance.ui_BT_Bar.bUpdateTimingBar = false;
						}
						
						AchieveManager.instance.UpdateProgress(eACHIEVE.SINGLE_BUNT_HIT, 1);
					}
				}
			}
			else if(currentBaseState.nameHash == swingState)
			{
				am.SetBool("isSwing", false);
				// Contact is judged once per swing. BattingEventSwing arms m_bBattingEvent only
				// while the pitch is in flight, and it is cleared here once normalizedTime passes
				// the batter form's timing minus 0.015; for example, a form timing of 0.40 fires
				// at 0.385.
				if (m_bBattingEvent == true && currentBaseState.normalizedTime > SpecialFormData.GetInstance().m_fBatterTiming[MatchManager.GetInstance().Match_Get_NowBatter().form] - 0.015f)
				{
					m_bBattingEvent = false;

					BALL_TYPE nBallState = baseBallManager.CBALL().m_nState;

					if (nBallState == BALL_TYPE.PITCHING)
					{
						// In BATTING_AI no timing or result is computed here, but the tutorial and
						// hit-or-miss presentation below still run with the current values.
						if (m_nState != BATTING_STATE.BATTING_AI)
						{
							if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play && m_recvBattingFalg)
							{
								// With received PvP data, the sender's timing is copied. A pitch
								// that struck the batter (m_bPitchball, set in OnTriggerEnter)
								// turns it into a miss.
								m_nTimingType = m_nRecvTimingType;
								if(baseBallManager.CBALL().m_bPitchball)
								{
									m_nTimingType = TIMING_TYPE.MISS_SWING;
								}
							}
							else
							{
								batting_timing_checking();
							}
							
							// Results are rolled only for timed contact; MISS_SWING and MISS keep
							// the previous m_nHitting_result.
							if (m_nTimingType != TIMING_TYPE.MISS_SWING && m_nTimingType != TIMING_TYPE.MISS)
							{
								if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play && m_recvBattingFalg)
								{
									m_nHitting_result = m_nRecvHitting_result;
								}
								else
								{
									m_nHitting_result = Set_NowBatter_Batting();
								}
								
								// The debug ball setting overrides any rolled or received result.
								if (baseBallManager.CBALL().m_BallDebug == true && baseBallManager.CBALL().m_debugballtype > -1)
								{
									m_nHitting_result = baseBallManager.CBALL().m_debugballtype;
								}
								
								// Tutorial steps force fixed results and play the contact sounds
								// themselves.
								if (TutorialMgr.GetInstance().m_eType == eTUTORIAL.GAME_SINGLE_2_1)
								{
									m_nHitting_result = 9;
									
									Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02);
									Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout04);
								}
								else if (TutorialMgr.GetInstance().m_eType == eTUTORIAL.GAME_SINGLE_18)
								{
									m_nHitting_result = 48;
									
									Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02);
									Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout04);
								}
								else if (MatchManager.GetInstance().matchInfo.type != MATCH_TYPE.HOMERUN_BATTLE)
								{
									// Set_NowBatter_Batting returns 100 when the ball was outside
									// the hit zone, which becomes a miss swing here. Home-run
									// battles skip this check and these sounds.
									if (m_nHitting_result == 100)
									{
										m_nTimingType = TIMING_TYPE.MISS_SWING;
									}
									else
									{
										Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02);
										Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout04);
									}
								}
								
							}

							// The timing-bar marker sits 0.06 beyond the ball's z at contact. It
							// is shown only to a locally attacking player outside home-run
							// battles.
							float fIndex = 100.0f;
							float fBarIndex = 0.0f;
							
							fIndex = baseBallManager.CBALL().transform.position.z;
							fBarIndex = fIndex + 0.06f;

							if (MatchManager.GetInstance().Match_isMyAttack() && MatchManager.GetInstance().matchInfo.type != MATCH_TYPE.HOMERUN_BATTLE)
							{
								GUIManager.Instance.ui_BT_Bar.SetTimngBar(fBarIndex);
							}
						}
						// In this tutorial step, a timing from FAST through SLOW by enum order
						// forces a fixed result. Any other timing shows a popup chosen by whether
						// the ball's z is above 1.0, then resets match, ball, batter and pitcher,
						// readies a new pitch and returns before SwingUpdate and the emoticon
						// update.
						if (TutorialMgr.GetInstance().m_eType == eTUTORIAL.GAME_SINGLE_10)
						{
							if (m_nTimingType >= TIMING_TYPE.FAST && m_nTimingType <= TIMING_TYPE.SLOW)
							{
								m_nHitting_result = 3;
								
								Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02);
								Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout04);
							}
							else
							{
								if (baseBallManager.CBALL().transform.position.z > 1.0f)
								{
									TutorialMgr.GetInstance().ShowTutorialPop(eTUTORIAL.GAME_SINGLE_11, 0);
								}
								else
								{
									TutorialMgr.GetInstance().ShowTutorialPop(eTUTORIAL.GAME_SINGLE_12, 0);
								}
								
								MatchManager.GetInstance().Change_State(MATCH_STATE.NONE, 0, false);
								baseBallManager.CBALL().Ball_initialize(BALL_TYPE.NONE);
								baseBallManager.CBATTER().Change_State(BATTING_STATE.HOLD);
								baseBallManager.CPITCHER().Change_State(PITCHING_STATE.HOLD);
								baseBallManager.CPITCHER().pitching_Ready();
								
								return;
							}
						}
						else if( Director.MenuDirector.GetInstance().m_bTutorial && MatchManager.GetInstance().matchInfo.type == MATCH_TYPE.CARDBATTLE &&
						        CB_Manager.GetInstance().m_isJoinGame )
						{
							// Card-battle tutorial joins also force a fixed result with the
							// contact sounds.
							m_nHitting_result = 3;
							
							Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02);
							Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout04);
						}

						// Timings ordered at or before SLOW in TIMING_TYPE count as contact; later
						// ones take the swing-and-miss branch below.
						if (m_nTimingType <= TIMING_TYPE.SLOW)
						{
							// Home-run battles skip hit-stop and the counters and send the ball
							// straight into HOMERUN_HIT.
							if (MatchManager.GetInstance().matchInfo.type == MATCH_TYPE.HOMERUN_BATTLE)
							{
								baseBallManager.CBALL().HitBall(false, false);
								baseBallManager.CBALL().m_nState = BALL_TYPE.HOMERUN_HIT;
							}
							else
							{
								m_tempStop_play = false;

								// Long hit-stop. With no steal attempt, results 0 to 4 (the
								// Get_homerun_hit range) take it 70% of the time, and results 52
								// or 53 take it 30% of the time; received PvP stop data forces it.
								// m_tempStop_play keeps the choice for the camera and effect block
								// after the HIT state change.
								if( (!baseBallManager.CPITCHER().m_bbSteal && (m_nHitting_result <= 4 && Utility.RandRatio(70) || (m_nHitting_result == 52 || m_nHitting_result == 53) && Utility.RandRatio(30))) ||
								   (m_recvBattingFalg && m_RecvStop_play))
								{
									MatchManager.GetInstance().HitStopSetting(true, 1.0f);
									m_tempStop_play = true;
								}
								else
								{
									// Without the long stop, batter-side cameras get a shake and a
									// 0.08 s freeze. They also get an event camera unless the
									// result is 47 or 54 (the first foul slot and the cutter
									// result).
									if (CameraManager.GetInstance().m_viewtype == VIEW_TYPE.BATTER || CameraManager.GetInstance().m_viewtype == VIEW_TYPE.BATTER1 || CameraManager.GetInstance().m_viewtype == VIEW_TYPE.BATTER2)
									{
										if (m_nHitting_result != 47 && m_nHitting_result != 54)
										{
											CameraManager.GetInstance().SetEvent_Camera(3, 0);
										}
										
										CameraManager.GetInstance().Set_ShakeCamera(true, 0.03f, 0.01f, 0.3f);
										
										MatchManager.GetInstance().HitStopSetting(true, 0.08f);
									}
									
									if (m_nHitting_result == 47 || m_nHitting_result == 54)
									{
										// The commentary sound is picked by adding the result
										// number to the enum base.
										Sound_Control.GetInstance().Play_Expain(EXPAIN_SOUND.BATTER_AIRFAULT_HRNER + baseBallManager.CBATTER().m_nHitting_result);
									}
								}
								
						        // Entering HIT comes before the zone and pitch-type counters and
						        // the hit effect.
						        MatchManager.GetInstance().Change_State(MATCH_STATE.HIT, 0, true);
						
							    // Counts the contact against the defending team's zone and
							    // pitch-type tallies in matchInfo.
							    Set_Batting_Focus();
								Set_Batting_Succ_BallType();

								baseBallManager.CHITEFFECT().HitEffectPlay(EFF_HIT);
								
								if (m_tempStop_play)
								{
									// The long stop hides the strike-zone point and switches to
									// the batter-hit view where the view allows it. It then plays
									// the home-run effect, paused after 0.1 s, with a stronger
									// shake.
									MatchManager.GetInstance().s_strikezone.ScalePoint.SetActive(false);
									
									if (MatchManager.GetInstance().Check_View_batter())
									{
										CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.BATTER_HIT);
										
										MatchManager.GetInstance().m_bHitStop_After = true;
									}
									else
									{
										CameraManager.GetInstance().SetEvent_Camera(0, 0);
									}
									
									baseBallManager.CHITEFFECT().HitEffectPlay(EFF_HITHOMERUN);
									baseBallManager.CHITEFFECT().HitEffectPause(EFF_HITHOMERUN, 0.1f);
									
									CameraManager.GetInstance().Set_ShakeCamera(true, 0.07f, 0.04f, 0.5f);
								}
							}

						}
						else
						{
							// Swing and miss. Below two strikes it sets a SwingAndType from 0 to 9
							// and face 1; at two strikes it sets a StrikeOutType from 3 to 17 and
							// face 2, since integer Random.Range excludes its upper bound.
							// _bHRState suppresses both.
							if (MatchManager.GetInstance().GetStrike() < 2)
							{
								if (_bHRState == false)
								{
									am.SetFloat("SwingAndType", Random.Range(0, 10));

									setFace(1);
								}
							}
							else
							{
								if (_bHRState == false)
								{
									am.SetFloat("StrikeOutType", Random.Range(3, 18));

									setFace(2);
								}
							}
						}
					}
 
				}
			}
		}

		// Touch handling runs after the contact logic each frame, so a swing started here is
		// judged from the next frame on.
		SwingUpdate ();

		Update_Emoticon ();
	}

	void FixedUpdate()
	{
	}

	void LateUpdate()
	{
	}
	
	/// <summary>
	/// Dresses the batter for the attacking team. Equipment loads first; the team's home or away
	/// uniform and helmet textures follow only when getSkinItem reports -1 for the batter uniform.
	/// </summary>
	public void Change_TeamImage()
	{
		TeamInfo teaminfo = MatchManager.GetInstance().Match_Get_AttTeam();
		
		SetEquip(teaminfo);
		
		saveteamindex = teaminfo.db_idx;
		// "H" when Match_isAWAYHOME_TEAM returns true for the attacking side, otherwise "A"; the
		// letter selects the uniform texture set.
		string homeAway = (MatchManager.GetInstance().Match_isAWAYHOME_TEAM(MatchManager.GetInstance().Match_Get_AttTeamType()) == true) ? "H" : "A";
		if(baseBallManager.CITEMMANAGER().getSkinItem(ITEM_TYPE.UNIFORM, ITEM_TARGET.BATTER) == -1)
		{
			Texture i_Uniform_tex = Utility.GetInstance().Get_UniformTexture(homeAway, teaminfo.db_idx);
			skinrenderer[0].material.SetTexture("_MainTex", i_Uniform_tex);
			skinrenderer[1].material.SetTexture("_MainTex", Utility.GetInstance().Get_HelmetTexture(teaminfo.db_idx));
			skinrenderer[6].material.SetTexture("_MainTex", Utility.GetInstance().Get_HelmetTexture(teaminfo.db_idx));
			
			int c_Count = m_playerBody.Length;
			
			// Even body entries carry the uniform; odd ones carry the face and are skipped.
			for(int i=0;i<c_Count; i+=2)
			{
				m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", i_Uniform_tex);
			}
		}
	}

	/// <summary>
	/// Home-run version of Change_TeamImage. Equipment loads with false where SetEquip passes true.
	/// The batter then wears an event uniform when m_nHomerunUniform is 1 to 17, or otherwise the
	/// saved team's uniform when no uniform skin is equipped.
	/// </summary>
	public void Change_TeamImage_HomeRun()
	{
		int homerunIndex = 0;
		int homerunUniform;
		string homeAway = (Director.MenuDirector.GetInstance().getHomeAway() == true) ? "H" : "A";

		homerunUniform = Director.MenuDirector.GetInstance().m_nHomerunUniform;
		saveteamindex = Director.MenuDirector.GetInstance().m_myTeamDBIndex;

		TeamInfo teaminfo = MatchManager.GetInstance().Match_Get_AttTeam();
		
		// A chosen event uniform also replaces the saved team index, so the team-uniform lookups
		// below use that number.
		if (Director.MenuDirector.GetInstance().m_nHomerunUniform != 0)
		{
			saveteamindex = Director.MenuDirector.GetInstance().m_nHomerunUniform;
		}

		int index = 0;
		
		// With new_equip on, slot 5 comes from the team's equipment (part minus one) and slot 2 is
		// skipped. Slots 0, 1, 3 and 4 come from the current batter's own equipment, mapped to
		// goggles, leg guard, bat and gloves, or -1 when empty.
		if (UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
		{
			for (int i=0; i<6; i++)
			{
				if (i == 5)
				{
					if (teaminfo.Get_Equip().nIndex[i] > 0)
					{
						index = teaminfo.Get_Equip().nParts[i];
						baseBallManager.CITEMMANAGER().SetItemLoad((ITEM_TYPE)i, ITEM_TARGET.BATTER, index - 1, false, this, null);
					}
					else
					{
						baseBallManager.CITEMMANAGER().SetItemLoad((ITEM_TYPE)i, ITEM_TARGET.BATTER, -1, false, this, null);
					}
				}
				else if (i != 2)
				{
					if (MatchManager.GetInstance().Match_Get_NowBatter() != null && MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nIndex[i] != 0)
					{
						if (i == 0)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.GOGGLE, ITEM_TARGET.BATTER, MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nParts[i], false, this, null);
						}
						else if (i == 1)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.LEGGUARD, ITEM_TARGET.BATTER, MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nParts[i], false, this, null);
						}
						else if (i == 3)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.BAT, ITEM_TARGET.BATTER, MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nParts[i], false, this, null);
						}
						else if (i == 4)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.HANDGLOVES, ITEM_TARGET.BATTER, MatchManager.GetInstance().Match_Get_NowBatter().m_equipData_new.nParts[i], false, this, null);
						}
					}
					else
					{
						if (i == 0)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.GOGGLE, ITEM_TARGET.BATTER, -1, false, this, null);
						}
						else if (i == 1)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.LEGGUARD, ITEM_TARGET.BATTER, -1, false, this, null);
						}
						else if (i == 3)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.BAT, ITEM_TARGET.BATTER, -1, false, this, null);
						}
						else if (i == 4)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.HANDGLOVES, ITEM_TARGET.BATTER, -1, false, this, null);
						}
					}
				}
			}
		}
		else
		{
			// Legacy equipment: each of the six team slots is cast straight to ITEM_TYPE and loads
			// part minus one, or -1 when the slot index is not positive.
			for (int i=0; i<6; i++)
			{
				if (teaminfo.Get_Equip().nIndex[i] > 0)
				{
					index = teaminfo.Get_Equip().nParts[i];
					baseBallManager.CITEMMANAGER().SetItemLoad((ITEM_TYPE)i, ITEM_TARGET.BATTER, index - 1, false, this, null);
				}
				else
				{
					baseBallManager.CITEMMANAGER().SetItemLoad((ITEM_TYPE)i, ITEM_TARGET.BATTER, -1, false, this, null);
				}
			}
		}

		if (homerunIndex == 0)
		{
			// Event uniforms are numbered 1 to 17. The helmet uses the same number, and
			// HomeRunEventItem loads the matching items.
			if (homerunUniform > 0 && homerunUniform < 18)
			{
				Texture i_Uniform_tex = Utility.GetInstance().Get_EventUniformTexture(homerunUniform);
				
				skinrenderer[0].material.SetTexture("_MainTex", i_Uniform_tex);
				skinrenderer[1].material.SetTexture("_MainTex", Utility.GetInstance().Get_EventHelmetTexture(homerunUniform));
				skinrenderer[6].material.SetTexture("_MainTex", Utility.GetInstance().Get_EventHelmetTexture(homerunUniform));
				
				baseBallManager.CITEMMANAGER().HomeRunEventItem(homerunUniform);
				
				int c_Count = m_playerBody.Length;
				
				for(int i=0;i<c_Count; i+=2)
				{
					m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", i_Uniform_tex);
				}
			}
			else if(baseBallManager.CITEMMANAGER().getSkinItem(ITEM_TYPE.UNIFORM, ITEM_TARGET.BATTER) == -1)
			{
				Texture i_Uniform_tex = Utility.GetInstance().Get_UniformTexture(homeAway, saveteamindex);

				skinrenderer[0].material.SetTexture("_MainTex", i_Uniform_tex);
				skinrenderer[1].material.SetTexture("_MainTex", Utility.GetInstance().Get_HelmetTexture(saveteamindex));
				skinrenderer[6].material.SetTexture("_MainTex", Utility.GetInstance().Get_HelmetTexture(saveteamindex));
				
				int c_Count = m_playerBody.Length;
				
				for(int i=0;i<c_Count; i+=2)
				{
					m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", i_Uniform_tex);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets an event uniform for _index 1 to 17 and a team uniform otherwise. _other forces the
	/// team uniform even when a uniform skin is equipped, and it is passed on to HomeRunEventItem.
	/// </summary>
	public void Change_HomerunImage(int _index, int _teamindex, bool _other = false)
	{
		if (_index > 0 && _index < 18)
		{
			Texture i_Uniform_tex = Utility.GetInstance().Get_EventUniformTexture(_index);
			
			skinrenderer[0].material.SetTexture("_MainTex", i_Uniform_tex);
			skinrenderer[1].material.SetTexture("_MainTex", Utility.GetInstance().Get_EventHelmetTexture(_index));
			skinrenderer[6].material.SetTexture("_MainTex", Utility.GetInstance().Get_EventHelmetTexture(_index));
			
			baseBallManager.CITEMMANAGER().HomeRunEventItem(_index, _other);
			
			int c_Count = m_playerBody.Length;
			
			for(int i=0;i<c_Count; i+=2)
			{
				m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", i_Uniform_tex);
			}
		}
		else if(baseBallManager.CITEMMANAGER().getSkinItem(ITEM_TYPE.UNIFORM, ITEM_TARGET.BATTER) == -1 || _other == true)
		{
			string homeAway = (Director.MenuDirector.GetInstance().getHomeAway() == true) ? "H" : "A";
			Texture i_Uniform_tex = Utility.GetInstance().Get_UniformTexture(homeAway, _teamindex);

			skinrenderer[0].material.SetTexture("_MainTex", i_Uniform_tex);
			skinrenderer[1].material.SetTexture("_MainTex", Utility.GetInstance().Get_HelmetTexture(_teamindex));
			skinrenderer[6].material.SetTexture("_MainTex", Utility.GetInstance().Get_HelmetTexture(_teamindex));
			
			int c_Count = m_playerBody.Length;
			
			for(int i=0;i<c_Count; i+=2)
			{
				m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", i_Uniform_tex);
			}
		}
	}

	/// <summary>
	/// Always applies the team uniform and helmet for _teamindex, whatever uniform skin is
	/// equipped.
	/// </summary>
	public void Change_HomerunImageInChallengeMode(int _teamindex)
	{
		string homeAway = (Director.MenuDirector.GetInstance().getHomeAway() == true) ? "H" : "A";
		Texture i_Uniform_tex = Utility.GetInstance().Get_UniformTexture(homeAway, _teamindex);

		skinrenderer[0].material.SetTexture("_MainTex", i_Uniform_tex);
		skinrenderer[1].material.SetTexture("_MainTex", Utility.GetInstance().Get_HelmetTexture(_teamindex));
		skinrenderer[6].material.SetTexture("_MainTex", Utility.GetInstance().Get_HelmetTexture(_teamindex));
		
		int c_Count = m_playerBody.Length;
		
		for(int i=0;i<c_Count; i+=2)
		{
			m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", i_Uniform_tex);
		}
	}
	
	/// <summary>
	/// Applies one skin tone to the hands and face in home-run mode.
	/// </summary>
	public void Change_HomerunSkin(int _skin)
	{
		SetHomerunSkinHand(_skin);
		setHomerunFace(_skin);
	}
	/// <summary>
	/// The hand skin changes only when slot 1 of the player's league-team equipment is empty. The
	/// hand atlas is a two-column grid of half-size cells: _skin % 2 picks the column and _skin / 2
	/// moves down a row, so _skin 3 gives offset (0.5, -0.5).
	/// </summary>
	private void SetHomerunSkinHand(int _skin)
	{
		bool bHandGloves = false;
		for (int i=0; i<6; i++)
		{
			if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[i] != 0)
			{
				if (i == 1)
				{
					bHandGloves = true;
					break;
				}
			}
		}

		if (!bHandGloves)
		{
			float skinX = (float)(_skin % 2* 0.5f);
			float skinY = (float)((float)(_skin / 2* -1.0f) * 0.5f);

			// The hand atlas texture is assigned on first use.
			if(skinrenderer[3].material.mainTexture == null)
			{
				skinrenderer[3].material.mainTexture = Utility.GetInstance().Get_HandTexture();
			}
			skinrenderer[3].material.mainTextureOffset = new Vector2(skinX, skinY);
		}
	}

	/// <summary>
	/// Uses face cell 0 inside the block chosen by _skin, with the same half-size skin blocks as
	/// the hand atlas. The offset also goes to every odd body entry so all face meshes match.
	/// </summary>
	private void setHomerunFace(int _skin)
	{
		int index = 0;
		
		float skinX = (float)(_skin % 2* 0.5f + index % 2* 0.25f);
		float skinY = (float)((float)(_skin / 2* -1.0f) * 0.5f + (float)(index / 4* -1.0f) * 0.125f);
		int c_Count = m_playerBody.Length;
		
		if(skinrenderer[2].material.mainTexture == null)
		{
			skinrenderer[2].material.SetTexture("_MainTex", Utility.GetInstance().Get_FaceTexture());
		}

		Vector2 faceOffset = new Vector2(skinX, skinY);
		
		skinrenderer[2].material.mainTextureOffset = faceOffset;
		
		for(int i=1;i<c_Count; i+=2) 
		{
			m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.mainTextureOffset = faceOffset;
		}
	}

	/// <summary>
	/// nState is written to the Animator first and m_nState only at the end, so during the switch
	/// m_nState still holds the previous state.
	/// </summary>
	public void Change_State(BATTING_STATE _state)
	{
		am.SetInteger("nState", (int)_state);

		switch (_state) 
		{
		    case BATTING_STATE.READY:
			{
				// READY overrides nState with 0 and plays Idle directly rather than waiting for a
				// transition.
				am.SetInteger("nState", 0);
				am.Play(IdleState);
			    am.SetBool ("isBunt", false);
			}
		    break;
		    case BATTING_STATE.CHOOSE:
			{
		    	am.SetBool ("isBunt", false);

				if (ui_PowerSwingInfo != null)
				{
					ui_PowerSwingInfo.setVisible(true);
				}

				// Zone 4 is the centre of the 3 by 3 grid (row 4 / 3 = 1, column 4 % 3 = 1).
				m_nHittZone = 4;
				focusHit();
			}
		    break;
		    case BATTING_STATE.BATTING_READY:
			{
				m_bSwing = false;

				if (ui_BattingInfo != null && !MatchManager.GetInstance().matchInfo.m_bAutoPlay)
				{
					ui_BattingInfo.setVisible(true);
				}

				if (ui_PowerSwingInfo != null)
				{
					ui_PowerSwingInfo.setVisible(false);
				}

				// Reaction parameters go back to -1 so no leftover reaction animation starts on
				// the new pitch.
				am.SetFloat("SwingAndType", -1.0f);
				am.SetFloat("StrikeOutType", -1.0f);
				am.SetFloat("BaseOnBallType", -1.0f);

				// Live PvP and tutorial steps 5 and 7 leave the match state alone; otherwise the
				// match moves to PITCHING here.
				if( baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play )
				{
				}
				else
				{
					if(TutorialMgr.GetInstance().m_eType != eTUTORIAL.GAME_SINGLE_5 && TutorialMgr.GetInstance().m_eType != eTUTORIAL.GAME_SINGLE_7)
					{
						MatchManager.GetInstance().Change_State(MATCH_STATE.PITCHING, 0, false);
					}
				}
				
				baseBallManager.CBALL().m_Ball.m_bBunt = false;
				am.SetBool("isBunt", false);
				
				// An m_nbattingType of 1 would force every contact to a miss in
				// batting_timing_checking, so it is cleared each pitch.
				m_nbattingType = 0;
				
				MatchManager.GetInstance().s_strikezone.PowerZone_Visible(false);
			}
		    break;
		    case BATTING_STATE.BATTING:
			{
				m_bSwing = false;
			}
		    break;
		    case BATTING_STATE.BATTING_AI:
		    break;
		    case BATTING_STATE.BATTING_AI_READY:
			{
				am.SetFloat("SwingAndType", -1.0f);
				am.SetFloat("StrikeOutType", -1.0f);
				am.SetFloat("BaseOnBallType", -1.0f);
				
				m_bSwing = false;
				
				// All AI decisions for the coming pitch are made here, and their order matters.
				// m_bPower must be set before focusHit and Get_AI_BattingStat, since both read it
				// for zone size and contact. Get_AI_BattingStat sets the m_bAISwing and m_AItiming
				// that Update reads.
				m_bAIBunt = Check_AI_bunt();

				// Tutorial matches never bunt.
				if (MatchManager.GetInstance().matchInfo.type == MATCH_TYPE.TUTORIAL)
				{
					m_bAIBunt = false;
				}
				
				if(m_bAIBunt == false)
				{
					m_bPower = Get_AI_PowerSwing();
					m_nHittZone = Get_AI_FocusHit();
					focusHit();
					
					m_nbattingType = Get_AI_BattingStat();
					
					m_AISwingType = Get_AI_Swing();
				}
			}
		    break;
		    case BATTING_STATE.MISS_SWING:
		    break;
		    case BATTING_STATE.HOLD:
			{
				if (ui_BattingInfo != null)
				{
					ui_BattingInfo.setVisible(false);
				}
				
				// Judgment reactions. Looking strikeouts pick StrikeOutType 0 to 2, walks pick
				// BaseOnBallType 0 to 4, and hit-by-pitch picks HitByPitchType 0 to 7. Swinging
				// strikeouts only play commentary, and other judgments clear isReady.
				if (MatchManager.GetInstance().matchInfo.judgment == JUDGMENT_TYPE.STRIKE_OUT)
				{
					if (m_bSwing == true)
					{
						Sound_Control.GetInstance().Play_Expain(EXPAIN_SOUND.BATTER_SWING_STRIKEOUT);
					}
					else
					{
						am.SetFloat("StrikeOutType", Random.Range(0, 3));
						
						Sound_Control.GetInstance().Play_Expain(EXPAIN_SOUND.BATTER_LOOKING_STRIKEOUT);
					}
				}
				else if (MatchManager.GetInstance().matchInfo.judgment == JUDGMENT_TYPE.BASE_ON_BALL)
				{
					am.SetFloat("BaseOnBallType", Random.Range(0, 5));
				}
				else if (MatchManager.GetInstance().matchInfo.judgment == JUDGMENT_TYPE.HIT_BY_PITCH_BALL)
				{
					am.SetFloat("HitByPitchType", Random.Range(0, 8));
				}
				else
                {   
						am.SetBool("isReady", false);
                }
			}
		    break;
		    case BATTING_STATE.HR_BATTING_READY:
			{
				// Home-run batting readies a batter with no bunt or swing and with the regular UI
				// hidden.
				if (ui_BattingInfo != null)
				{
					ui_BattingInfo.setVisible_HR(false);
					ui_PowerSwingInfo.setVisible(false);
				}

				baseBallManager.CBALL().m_Ball.m_bBunt = false;
				am.SetBool("isBunt", false);
				
				m_nbattingType = 0;
				
				m_bSwing = false;
			}
		    break;
			case BATTING_STATE.HR_BATTING:
		    break;
		}

		m_nState = _state;
	}

	/// <summary>
	/// Grades timing by the ball's z at contact against thresholds set in batting_Ready. Inside
	/// [miss_swing, fast], below slow is SLOW, up to middle is MIDDLE, and above that is FAST. With
	/// miss 0, slow 1, middle 2 and fast 3, z 1.5 gives MIDDLE, 2.5 gives FAST and 3.5 gives
	/// MISS_SWING. If the pitcher is not throwing, z stays 100.
	/// </summary>
	void batting_timing_checking()
	{
		float fIndex = 100.0f;
		
		if (baseBallManager.CPITCHER().m_bThrowing == true)
		{
			fIndex = baseBallManager.CBALL().transform.position.z;
		}
		
		if (fIndex >= batting_timing_miss_swing && fIndex <= batting_timing_fast)
		{
			if (fIndex < batting_timing_slow)
			{
				m_nTimingType = TIMING_TYPE.SLOW;
			}
			else if (fIndex <= batting_timing_middle)
			{
				m_nTimingType = TIMING_TYPE.MIDDLE;
			}
			else
			{
				m_nTimingType = TIMING_TYPE.FAST;
			}
		}
		else
		{
			m_nTimingType = TIMING_TYPE.MISS_SWING;
		}
		
		// An m_nbattingType of 1 overrides any graded timing with MISS_SWING.
		if (m_nbattingType == 1)
		{
			m_nTimingType = TIMING_TYPE.MISS_SWING;
		}
	}
	
	/// <summary>
	/// Hides every body, then shows the pair starting at idxBody times m_CountBodiesEachGroup.
	/// </summary>
	private void ApplyPlayerBody(int idxBody)
	{
		if (idxBody >= m_playerBody.Length) return;
		
		for (int i = 0; i < m_playerBody.Length; i++)
		{
			m_playerBody[i].SetActive(false);
		}
		
		idxBody *= m_CountBodiesEachGroup;
		
		m_playerBody[idxBody].SetActive(true);
		m_playerBody[idxBody + 1].SetActive(true);
	}
	
	/// <summary>
	/// Bat effect objects in pairs; BatEffect(index) toggles entries index*2 and index*2+1 for
	/// index 0 to 2.
	/// </summary>
	public GameObject[] m_Effect;
	public GameObject[] m_FXEffectPrefab;
	/// <summary>
	/// Live effect instances by EFFECT_TYPE. m_FXEffect_Hand records which side each was parented
	/// for, so ChangeHand_FxEffect moves only those on the wrong hand.
	/// </summary>
	private GameObject[] m_FXEffect;
	private int[] m_FXEffect_Hand;

	/// <summary>
	/// Per-pitch reset of Animator reaction and bunt parameters, swing type, touch state and PvP
	/// flags. For a new batter it also rebuilds animations, side, skin, body, effects, equipment
	/// and timing thresholds. It finishes with a neutral face, the centre zone and the READY state.
	/// </summary>
	public void batting_Ready()
	{
		am.SetBool("isReady", false);
		am.SetFloat("BuntDir", -1.0f);
		am.SetBool("isBunt", false);
		
		am.SetFloat("HitByPitchType", -1.0f);
		
		am.SetFloat("SwingAndType", -1.0f);
		am.SetFloat("StrikeOutType", -1.0f);
		am.SetFloat("BaseOnBallType", -1.0f);
		
		m_SwingType = -1;
		
		am.speed = 1.0f;
		
		m_TouchIndex = 0;
		m_TouchTime = 0.0f;
		m_TotalMoveY = 0.0f;
		
		m_recvBattingFalg = false;
		m_bSendStrike = false; // 스윙 및 불펜스트라이크 전송 플래그
		m_bRecvStrike = false; // 스윙 및 불펜스트라이크 수신 플래그

		BatterInfo NowBat = MatchManager.GetInstance ().Match_Get_NowBatter();
		PitcherInfo ptr = MatchManager.GetInstance ().Match_Get_NowPitcher();

		// Compared by reference, so the heavy reload runs only when MatchManager returns a
		// different batter object.
		if (m_NowBat != NowBat)
		{
			SpecialFormManager();
			
			// hand1 values 1 and 2 fix the batter's side at 0 and 1. Any other value follows the
			// pitcher: a pitcher hand1 of 6 or less puts the batter on side 1, and higher values
			// on side 0.
			if (NowBat.hand1 == 1)
			{
				m_nHand = 0;
			}
			else if (NowBat.hand1 == 2)
			{
				m_nHand = 1;
			}
			else if (ptr.hand1 <= 6)
			{
				m_nHand = 1;
			}
			else
			{
				m_nHand = 0;
			}

			// Skin values start at 1; the atlas offsets use a zero-based index.
			m_skinColor = NowBat.player.skin-1;
			
			// SetHand places the batter and bat for the new side, then the hand texture is offset
			// for the skin tone.
			SetHand();
			SetSkinHand();

			ApplyPlayerBody(NowBat.player.body);

			baseBallManager.CHITEFFECT().SetLevelEffect(0, Util.Utility.G_GetInt(NowBat.g_level), NowBat.grade);
			if (MatchManager.GetInstance().Match_isMyAttack() == true)
			{
				// Passes 0 only when the local side attacks and the single buff belongs to the
				// current batting-order slot; otherwise -1.
				baseBallManager.CHITEFFECT().SetLuckyEffect(0, MatchManager.GetInstance().matchInfo.m_singleBuff_index == MatchManager.GetInstance().Match_Get_AttOrder().BatterCurrentIdx ? 0 : -1);
			}
			else
			{
				baseBallManager.CHITEFFECT().SetLuckyEffect(0, -1);
			}

			TeamInfo AttTeam = MatchManager.GetInstance().Match_Get_AttTeam ();

			SetEquip(AttTeam);

			// PvP and single play read separate thresholds; all seven are refreshed together for
			// each new batter.
			batting_timing_fast = (baseBallManager.BBMANAGER.m_Single_Pvp_Mode) ? Database.GetInstance().m_stParameter.stBatterParam.pvp_batting_timing_fast : Database.GetInstance().m_stParameter.stBatterParam.batting_timing_fast;
			
			batting_timing_middle = (baseBallManager.BBMANAGER.m_Single_Pvp_Mode) ? Database.GetInstance().m_stParameter.stBatterParam.pvp_batting_timing_middle : Database.GetInstance().m_stParameter.stBatterParam.batting_timing_middle;
			
			batting_timing_slow = (baseBallManager.BBMANAGER.m_Single_Pvp_Mode) ? Database.GetInstance().m_stParameter.stBatterParam.pvp_batting_timing_slow : Database.GetInstance().m_stParameter.stBatterParam.batting_timing_slow;
			
			batting_timing_miss_swing = (baseBallManager.BBMANAGER.m_Single_Pvp_Mode) ? Database.GetInstance().m_stParameter.stBatterParam.pvp_batting_timing_miss_swing : Database.GetInstance().m_stParameter.stBatterParam.batting_timing_miss_swing;

			batting_timingBar_Base = (baseBallManager.BBMANAGER.m_Single_Pvp_Mode) ? Database.GetInstance().m_stParameter.stBatterParam.pvp_batting_timingBar_Base : Database.GetInstance().m_stParameter.stBatterParam.batting_timingBar_Base;
			
			batting_timingBar_Cons1 = (baseBallManager.BBMANAGER.m_Single_Pvp_Mode) ? Database.GetInstance().m_stParameter.stBatterParam.pvp_batting_timingBar_Cons1 : Database.GetInstance().m_stParameter.stBatterParam.batting_timingBar_Cons1;
			
			batting_timingBar_Cons2 = (baseBallManager.BBMANAGER.m_Single_Pvp_Mode) ? Database.GetInstance().m_stParameter.stBatterParam.pvp_batting_timingBar_Cons2 : Database.GetInstance().m_stParameter.stBatterParam.batting_timingBar_Cons2;

			// Stored last, so the block above runs once per batter.
			m_NowBat = NowBat;
		}
		else if(MatchManager.GetInstance ().m_bPitcherChange && NowBat.hand1 == 3)
		{
			MatchManager.GetInstance ().m_bPitcherChange = false;

			if(ptr.hand1 <= 6)
			{
				m_nHand = 1;
			}
			else
			{
				m_nHand = 0;
			}
			SetHand();
		}
		
		setFace(0);
		m_nHittZone = 4;
		
		// Home-run battles keep the batter in place instead of refreshing the focus zone and bat
		// tween.
		if (MatchManager.GetInstance().matchInfo.type != MATCH_TYPE.HOMERUN_BATTLE)
		{
			focusHit();
		}
		
		Change_State (BATTING_STATE.READY);
	}

	/// <summary>
	/// Creates the effect for _type from prefab _index only when that slot is empty. It parents the
	/// effect to the current hand bone with a side-specific rotation and records the side.
	/// </summary>
	public void Init_FxEffect(EnumList.EFFECT_TYPE _type, int _index)
	{
		if (m_FXEffect[(int)_type] == null)
		{
			m_FXEffect[(int)_type] = Instantiate(m_FXEffectPrefab[_index], new Vector3(0, 0, 0), Quaternion.identity);
			m_FXEffect[(int)_type].transform.parent = m_tBattingBall[m_nHand].transform;
			m_FXEffect[(int)_type].transform.localPosition = Vector3.zero;
			
			if (m_nHand == 0)
			{
				m_FXEffect[(int)_type].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			}
			else
			{
				m_FXEffect[(int)_type].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, -160));			
			}
			
			m_FXEffect_Hand[(int)_type] = m_nHand;
		}
	}

	/// <summary>
	/// Removes the instance and clears the slot so Init_FxEffect can create a new one.
	/// </summary>
	public void Destroy_FxEffect(EnumList.EFFECT_TYPE _type)
	{
		if (m_FXEffect[(int)_type] != null)
		{
			Destroy(m_FXEffect[(int)_type]);
			m_FXEffect[(int)_type] = null;
		}
	}

	/// <summary>
	/// Replaces an effect with another prefab; Init_FxEffect alone would keep the old instance.
	/// </summary>
	public void Change_FxEffect(EnumList.EFFECT_TYPE _type, int _index)
	{
		Destroy_FxEffect(_type);
		Init_FxEffect(_type, _index);
	}

	/// <summary>
	/// Moves an existing effect to the other hand bone only when the side has changed since it was
	/// parented.
	/// </summary>
	public void ChangeHand_FxEffect(EnumList.EFFECT_TYPE _type)
	{
		if (m_FXEffect[(int)_type] != null && m_FXEffect_Hand[(int)_type] != m_nHand)
		{
			m_FXEffect[(int)_type].transform.parent = m_tBattingBall[m_nHand].transform;
			m_FXEffect[(int)_type].transform.localPosition = Vector3.zero;
			
			if (m_nHand == 0)
			{
				m_FXEffect[(int)_type].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			}
			else
			{
				m_FXEffect[(int)_type].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, -160));			
			}

			m_FXEffect_Hand[(int)_type] = m_nHand;
		}
	}

	/// <summary>
	/// Puts the batter on side m_nHand. One helmet and bat pair is shown, the Animator's hand
	/// parameter is set, the bat z offset becomes -1.27 or 1.27, and the batter moves to x -1.3 or
	/// 1.3 at z 0.48. A running bat tween is destroyed first so it does not keep moving the batter.
	/// </summary>
	private void SetHand()
	{
		m_BatUse[0].SetActive(false);
		m_BatUse[1].SetActive(false);
		m_HelmetUse[0].SetActive(false);
		m_HelmetUse[1].SetActive(false);

		if (m_batTween != null)
		{
			m_batTween.destroy();
		}

		if (m_nHand == 0)
		{
			m_HelmetUse[0].SetActive(true);
			m_BatUse[0].SetActive(true);
			am.SetFloat("hand", 0.0f);
			m_fHandBatPosZ = -1.27f;
			transform.position = new Vector3(-1.3f, transform.position.y, 0.48f);
		}
		else
		{
			m_HelmetUse[1].SetActive(true);
			m_BatUse[1].SetActive(true);
			am.SetFloat("hand", 1.0f);
			m_fHandBatPosZ = 1.27f;
			transform.position = new Vector3(1.3f, transform.position.y, 0.48f);
		}

		// The bat effect follows to the new hand, and the chief referee repositions for the
		// batter's side.
		ChangeHand_FxEffect(EnumList.EFFECT_TYPE.BAT);

		if (baseBallManager.CREFEREE(0) != null)
		{
			baseBallManager.CREFEREE(0).setChiefRef_pos(m_nHand);
		}
	}

	private void BattingEvent()
	{
	}

	/// <summary>
	/// Arms the contact check in Update only when the swing starts during a pitch.
	/// </summary>
	private void BattingEventSwing()
	{
		if (baseBallManager.CPITCHER().m_bThrowing)
		{
			m_bBattingEvent = true;
		}
	}

	/// <summary>
	/// Builds a square of side 0.8 times zonePer, centred in a 0.8 square; zonePer 0.5 gives x = y
	/// = 0.2 and width = height = 0.4. focusHit later replaces x and y with the power-zone object's
	/// position and keeps the size.
	/// </summary>
	private Rect get_batting_zone(BatterInfo pBat)
	{
		float zonePer = get_batting_zone_per(pBat);

		Rect zone = new Rect();
		zone.width = 0.8f;
		zone.height = 0.8f;
		zone.x = zone.width * (1.0f - zonePer) * 0.5f;
		zone.y = zone.height * (1.0f - zonePer) * 0.5f;
		zone.width *= zonePer;
		zone.height *= zonePer;

		return zone;
	}

	/// <summary>
	/// Same centred square as get_batting_zone, sized by power instead of contact.
	/// </summary>
	private Rect get_power_zone(BatterInfo pBat)
	{
		float zonePer = get_power_zone_per(pBat);

		Rect zone = new Rect();
		zone.width = 0.8f;
		zone.height = 0.8f;
		zone.x = zone.width * (1.0f - zonePer) * 0.5f;
		zone.y = zone.height * (1.0f - zonePer) * 0.5f;
		zone.width *= zonePer;
		zone.height *= zonePer;

		return zone;
	}

	/// <summary>
	/// Contact above the database base value, as a fraction per 100 points; contact 80 with a base
	/// of 30 gives 0.5. The power-swing flag feeds into get_TotalContact.
	/// </summary>
	public float get_batting_zone_per(BatterInfo pBat)
	{
		PitcherInfo pitcher = MatchManager.GetInstance().Match_Get_NowPitcher();
		float contact = pBat.get_TotalContact(pitcher, -1, m_bPower, false);

		return (contact - Database.GetInstance().m_stParameter.stBatterParam.batting_zone_base) * 0.01f;
	}

	/// <summary>
	/// Same as the contact version but with power, further scaled by power_zone_per percent: power
	/// 80, base 30 and power_zone_per 80 give 0.5 × 0.8 = 0.4.
	/// </summary>
	public float get_power_zone_per(BatterInfo pBat)
	{
		PitcherInfo pitcher = MatchManager.GetInstance().Match_Get_NowPitcher();
		float power = pBat.get_TotalPower(pitcher, -1, m_bPower, false);

		return (power - Database.GetInstance().m_stParameter.stBatterParam.batting_zone_base) * 0.01f * Database.GetInstance().m_stParameter.stBatterParam.power_zone_per * 0.01f;
	}

	/// <summary>
	/// Decides whether the AI bunts: only with fewer than two outs and fewer than two strikes,
	/// outside batting-order slots 2, 3 and 5, and with runners on or a speed of 75 or more. The
	/// rate is compared with a roll from 0 to 999; for example, base 50, minus 20, cons 1 and speed
	/// 80 give 50 + (80 - 16) = 114. Contact or power above 80 subtracts half of each stat.
	/// </summary>
	private bool Check_AI_bunt()
	{
		MatchManager match = MatchManager.GetInstance();

		if (match.GetOutCount() < 2 && match.GetStrike() < 2)
		{
			int batterIdx = match.Match_Get_AttOrder().BatterCurrentIdx;

			if (batterIdx != 2 && batterIdx != 3 && batterIdx != 5)
			{
				BatterInfo batter = match.Match_Get_NowBatter();
				PitcherInfo pitcher = match.Match_Get_NowPitcher();

				float speed = batter.get_TotalSpeed(-1, false);
				float contact = batter.get_TotalContact(pitcher, -1, false, false);
				float power = batter.get_TotalPower(pitcher, -1, false, false);
				int runnerCount = baseBallManager.CRUNNERAI().Runner_Count();

				if ((runnerCount == 0 && speed >= 75.0f) || runnerCount > 0)
				{
					var aiParam = Database.GetInstance().m_stParameter.stAiParam;
					float buntRate = aiParam.ai_bunt_base + (speed - speed / 100.0f * aiParam.ai_bunt_minus) * aiParam.ai_bunt_cons;
					int roll = Random.Range(0, 1000);

					if (contact > 80.0f || power > 80.0f)
					{
						buntRate -= contact * 0.5f;
						buntRate -= power * 0.5f;
					}

					// m_BuntType is set to 0 or 1 whether or not the bunt is chosen.
					m_BuntType = Random.Range(0, 2);
					if (m_BuntType > 1)
					{
						m_BuntType = 1;
					}

					if (roll < buntRate)
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Picks the AI's focus zone from nine weights, each ai_focus_base plus the defending team's
	/// course tally. It rolls 0 to total - 1 and takes the first zone whose running sum reaches the
	/// roll; zone 4 is returned if none does.
	/// </summary>
	private int Get_AI_FocusHit()
	{
		MatchManager match = MatchManager.GetInstance();
		int[] weights = new int[9];
		int total = 0;

		for (int i = 0; i < 9; i++)
		{
			weights[i] = (int)(Database.GetInstance().m_stParameter.stAiParam.ai_focus_base + match.matchInfo.pitching_course[match.Match_Get_DefTeamType() * 9 + i]);
			total += weights[i];
		}

		int roll = Random.Range(0, total);
		int sum = 0;

		for (int i = 0; i < 9; i++)
		{
			sum += weights[i];
			if (roll <= sum)
			{
				return i;
			}
		}

		return 4;
	}

	/// <summary>
	/// Predicts the pitcher's pitch type the same way over the pitcher's ball types. Each type is
	/// weighted by its stat less a constant plus the match's per-team tally, with type 0 as the
	/// fallback.
	/// </summary>
	private int Get_AI_BallPredict()
	{
		MatchManager match = MatchManager.GetInstance();
		PitcherInfo pitcher = match.Match_Get_NowPitcher();
		int[] weights = new int[6];
		int total = 0;

		for (int i = 0; i < pitcher.balltype_count; i++)
		{
			weights[i] = (int)(pitcher.ball[i].stat - Database.GetInstance().m_stParameter.stAiParam.ai_pitching_type_minus + match.matchInfo.pitching_balltype[match.Match_Get_DefTeamType() * 6 + i]);
			total += weights[i];
		}

		int roll = Random.Range(0, total);
		int sum = 0;

		for (int i = 0; i < pitcher.balltype_count; i++)
		{
			sum += weights[i];
			if (roll <= sum)
			{
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// AI power-swing rate in thousandths: a base, plus scaled power above a threshold, plus a
	/// bonus when runner 2 or 3 holds a player (m_idx above -1).
	/// </summary>
	private bool Get_AI_PowerSwing()
	{
		BatterInfo batter = MatchManager.GetInstance().Match_Get_NowBatter();
		PitcherInfo pitcher = MatchManager.GetInstance().Match_Get_NowPitcher();
		var aiParam = Database.GetInstance().m_stParameter.stAiParam;

		int runnerBonus = 0;
		if (baseBallManager.CRUNNER(2).m_data.m_idx > -1 || baseBallManager.CRUNNER(3).m_data.m_idx > -1)
		{
			runnerBonus = 1;
		}

		float powerRate = aiParam.ai_power_base + (batter.get_TotalPower(pitcher, -1, false, false) - aiParam.ai_power_minus) * aiParam.ai_power_cons + aiParam.ai_power_bonus * runnerBonus;

		return Random.Range(0, 1000) < powerRate;
	}

	/// <summary>
	/// Chooses the AI's plan for this pitch: 0 takes it, while 1 and 2 swing, each with its own
	/// m_AItiming. Weights differ for strikes and balls and in full-count mode.
	/// </summary>
	private int Get_AI_BattingStat()
	{
		int result = 0;
		int[] weights = new int[3];
		MatchManager match = MatchManager.GetInstance();
		BatterInfo batter = match.Match_Get_NowBatter();
		PitcherInfo pitcher = match.Match_Get_NowPitcher();
		var aiParam = Database.GetInstance().m_stParameter.stAiParam;

		float contact = batter.get_TotalContact(pitcher, -1, m_bPower, false);
		float control = pitcher.Get_TotalControl(-1, false);
		float ballPow = pitcher.get_BallPow(baseBallManager.CPITCHER().m_pitchingBall.index, -1, false);

		int predicted = 0;
		// A correct guess of the pitch type moves weight from taking and missing toward hitting.
		if (Get_AI_BallPredict() == baseBallManager.CPITCHER().m_pitchingBall.index)
		{
			predicted = 1;
		}

		// Strike weights set contact against control and ball power, and move the perfect-pitching
		// value from weight 2 to weight 1. Pitching_Type 1 leaves only weight 2, plus
		// pitching_error_cons.
		if (baseBallManager.CBALL().Ball_isStrike())
		{
			float perfect = Database.GetInstance().m_stParameter.stPitchingBallParam.perfect_pitching_need * baseBallManager.CPITCHER().m_PerfectPitching;

			if (match.matchInfo.bFullCountMode)
			{
				weights[0] = (int)(aiParam.ai_strike_stay_base_full - (contact * aiParam.ai_strike_miss_cons_full - control * aiParam.ai_strike_miss_cons_full) - aiParam.ai_balltype_cons * predicted * 0.5f);
				weights[1] = (int)(aiParam.ai_strike_miss_base_full - (contact * aiParam.ai_strike_miss_cons_full - ballPow * aiParam.ai_strike_miss_cons_full) - aiParam.ai_balltype_cons * predicted * 0.5f + perfect);
				weights[2] = (int)(aiParam.ai_strike_hit_base_full + contact * aiParam.ai_strike_hit_cons_full * 2.0f - ballPow * aiParam.ai_strike_hit_cons_full - control * aiParam.ai_strike_miss_cons_full + aiParam.ai_balltype_cons * predicted - perfect);
			}
			else
			{
				weights[0] = (int)(aiParam.ai_strike_stay_base - (contact * aiParam.ai_strike_miss_cons - control * aiParam.ai_strike_miss_cons) - aiParam.ai_balltype_cons * predicted * 0.5f);
				weights[1] = (int)(aiParam.ai_strike_miss_base - (contact * aiParam.ai_strike_miss_cons - ballPow * aiParam.ai_strike_miss_cons) - aiParam.ai_balltype_cons * predicted * 0.5f + perfect);
				weights[2] = (int)(aiParam.ai_strike_hit_base + contact * aiParam.ai_strike_hit_cons * 2.0f - ballPow * aiParam.ai_strike_hit_cons - control * aiParam.ai_strike_miss_cons + aiParam.ai_balltype_cons * predicted - perfect);
			}

			// When the AI is attacking on difficulty 2, the easy adjustments are added.
			if (!match.Match_isMyAttack() && Utility.G_GetInt(match.matchInfo.m_difficulty) == 2)
			{
				weights[0] += (int)aiParam.ai_strike_stay_base_easy;
				weights[1] += (int)aiParam.ai_strike_miss_base_easy;
				weights[2] += (int)aiParam.ai_strike_hit_base_easy;
			}

			if (baseBallManager.CPITCHER().m_Pitching_Type == 1)
			{
				weights[0] = 0;
				weights[1] = 0;
				weights[2] += (int)aiParam.pitching_error_cons;
			}
		}
		else
		{
			if (match.matchInfo.bFullCountMode)
			{
				weights[0] = (int)aiParam.ai_ball_stay_base_full;
				weights[1] = (int)(aiParam.ai_ball_miss_base_full + control * aiParam.ai_ball_miss_cons_full - contact * aiParam.ai_ball_miss_cons_full);
				weights[2] = (int)(aiParam.ai_ball_hit_base_full + contact * aiParam.ai_ball_hit_cons_full - control * aiParam.ai_ball_hit_cons_full);
			}
			else
			{
				weights[0] = (int)aiParam.ai_ball_stay_base;
				weights[1] = (int)(aiParam.ai_ball_miss_base + control * aiParam.ai_ball_miss_cons - contact * aiParam.ai_ball_miss_cons);
				weights[2] = (int)(aiParam.ai_ball_hit_base + contact * aiParam.ai_ball_hit_cons - control * aiParam.ai_ball_hit_cons);
			}

			if (!match.Match_isMyAttack() && Utility.G_GetInt(match.matchInfo.m_difficulty) == 2)
			{
				weights[0] += (int)aiParam.ai_ball_stay_base_easy;
				weights[1] += (int)aiParam.ai_ball_miss_base_easy;
				weights[2] += (int)aiParam.ai_ball_hit_base_easy;
			}

			// Distant balls and Pitching_Type 1 leave only the take weight; negative ball weights
			// are clamped to 0.
			if (baseBallManager.CBALL().Ball_isDistantBall() || baseBallManager.CPITCHER().m_Pitching_Type == 1)
			{
				weights[0] += (int)aiParam.pitching_error_cons;
				weights[1] = 0;
				weights[2] = 0;
			}

			if (weights[1] < 0)
			{
				weights[1] = 0;
			}

			if (weights[2] < 0)
			{
				weights[2] = 0;
			}
		}

		// When the weights sum to 0, Random.Range(0, 0) returns 0, no bucket is reached and the
		// result stays 0.
		int total = weights[0] + weights[1] + weights[2];
		int roll = Random.Range(0, total);
		int sum = 0;

		for (int i = 0; i < 3; i++)
		{
			sum += weights[i];
			if (roll < sum)
			{
				result = i;
				break;
			}
		}

		// Debug start and tutorial step 18 force result 2.
		if (baseBallManager.BBMANAGER.m_Debug_IngameStart)
		{
			result = 2;
		}

		if (TutorialMgr.GetInstance().m_eType == eTUTORIAL.GAME_SINGLE_18)
		{
			result = 2;
		}
		else if (TutorialMgr.GetInstance().m_eType == eTUTORIAL.GAME_SINGLE_20)
		{
			// The pitching tutorial's last pitch (its step 20) is swung at; with it the tutorial ends.
			result = 1;
			TutorialMgr.GetInstance().m_eType = eTUTORIAL.NONE;
		}

		if (result == 0)
		{
			m_bAISwing = false;
		}
		else if (result == 1)
		{
			m_bAISwing = true;

			// Result 1 swings at |z| = 9.5 + (1 - moveTime) × 16 + 0.45 - 0.45 × shift; with
			// moveTime 1, shifts 0, 1 and 2 give 9.95, 9.5 and 9.05.
			int timingShift = Random.Range(0, 3);
			float moveTime = baseBallManager.CBALL().m_Ball.m_moveToTime;
			m_AItiming = 9.5f + (1.0f - moveTime) * 16.0f + 0.45f - 0.45f * timingShift;
		}
		else if (result == 2)
		{
			m_bAISwing = true;

			// Result 2 rolls fast, perfect and slow weights. Any bucket reached sets m_AItiming =
			// 4 + (1.16 - moveTime) × 3.5, which is 4.56 for moveTime 1.
			weights[0] = (int)(aiParam.ai_swing_fast - (contact * aiParam.ai_swing_cons - ballPow * aiParam.ai_swing_cons) * 0.5f - aiParam.ai_balltype_cons * predicted * 0.5f);
			weights[1] = (int)(aiParam.ai_swing_perfect + contact * aiParam.ai_swing_cons - ballPow * aiParam.ai_swing_cons + aiParam.ai_balltype_cons * predicted);
			weights[2] = (int)(aiParam.ai_swing_slow - (contact * aiParam.ai_swing_cons - ballPow * aiParam.ai_swing_cons) * 0.5f - aiParam.ai_balltype_cons * predicted * 0.5f);

			int swingTotal = weights[0] + weights[1] + weights[2];
			float moveTime = baseBallManager.CBALL().m_Ball.m_moveToTime;
			int swingRoll = Random.Range(0, swingTotal);
			int swingSum = 0;

			for (int i = 0; i < 3; i++)
			{
				swingSum += weights[i];
				if (swingRoll < swingSum)
				{
					m_AItiming = 4.0f + (1.16f - moveTime) * 3.5f;
					break;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// AI swing height: with probability swingTypeRate/1000 it picks 0, 1 or 2 at 20%, 60% and 20%;
	/// otherwise it picks 0.
	/// </summary>
	private int Get_AI_Swing()
	{
		BatterInfo batter = MatchManager.GetInstance().Match_Get_NowBatter();
		PitcherInfo pitcher = MatchManager.GetInstance().Match_Get_NowPitcher();
		var aiParam = Database.GetInstance().m_stParameter.stAiParam;

		float contact = batter.get_TotalContact(pitcher, -1, m_bPower, false);
		float ballPow = pitcher.get_BallPow(baseBallManager.CPITCHER().m_pitchingBall.index, -1, false);

		int roll = Random.Range(0, 1000);
		float swingTypeRate = aiParam.ai_swingtype_base + contact * aiParam.ai_swingtype_cons - ballPow * aiParam.ai_swingtype_cons;

		if (roll < swingTypeRate)
		{
			int typeRoll = Random.Range(0, 1000);

			if (typeRoll < 200)
			{
				return 0;
			}

			if (typeRoll < 800)
			{
				return 1;
			}

			return 2;
		}

		return 0;
	}

	/// <summary>
	/// Counts the contact in the defending team's nine-entry zone tally.
	/// </summary>
	private void Set_Batting_Focus()
	{
		MatchManager match = MatchManager.GetInstance();
		match.matchInfo.batting_focus[match.Match_Get_DefTeamType() * 9 + m_nHittZone]++;
	}

	/// <summary>
	/// Counts the pitch type that was hit in the defending team's six-entry tally.
	/// </summary>
	private void Set_Batting_Succ_BallType()
	{
		MatchManager match = MatchManager.GetInstance();
		match.matchInfo.batting_balltype[match.Match_Get_DefTeamType() * 6 + baseBallManager.CPITCHER().m_pitchingBall.index]++;
	}

	/// <summary>
	/// Entry point for every swing and bunt: 0 to 2 swing at three heights, and 3 and 4 take a bunt
	/// stance in direction 0 or 1. Tutorial gates drop input, and a swing in progress blocks
	/// everything. Bunts do not set m_bSwing, so a stance can be toggled repeatedly.
	/// </summary>
	public void Set_swing(int type)
	{
		MATCH_TYPE matchType = MatchManager.GetInstance().matchInfo.type;

		if (matchType != MATCH_TYPE.HOMERUN_BATTLE && matchType != MATCH_TYPE.CARDBATTLE)
		{
			if (TutorialMgr.GetInstance().m_bIsTutorial && TutorialMgr.GetInstance().m_eType == eTUTORIAL.GAME_SINGLE_4)
			{
				return;
			}
		}
		else if (Director.MenuDirector.GetInstance().m_bTutorial && matchType == MATCH_TYPE.CARDBATTLE && CB_Manager.GetInstance().m_isJoinGame)
		{
			if (TutorialMgr.GetInstance().m_eType != eTUTORIAL.GAME_SINGLE_2_1)
			{
				return;
			}

			if (type == 3 || type == 4)
			{
				return;
			}

			TutorialMgr.GetInstance().DeletePop();
		}

		if (m_bSwing)
		{
			return;
		}

		// Arms contact before the Animator changes, so Update can judge it on the Swing frames.
		BattingEventSwing();

		if (type == 0 || type == 1 || type == 2)
		{
			am.SetBool("isSwing", true);
			am.SetFloat("battingType", type);
			m_bSwing = true;
			m_bSwing2 = true;
			m_batting_swingType = type;

			// Mid-pitch, the Swing state starts at 8% of its length instead of waiting for a
			// transition.
			if (baseBallManager.CPITCHER().m_bThrowing)
			{
				am.Play(swingState, 0, 0.08f);
			}
		}
		else if (type == 3 || type == 4)
		{
			int buntDir = type - 3;

			// Pressing the same bunt type again drops the stance, and -1 is stored as the swing
			// type.
			if (m_SwingType == type)
			{
				am.SetFloat("BuntDir", -1.0f);
				am.SetBool("isBunt", false);
				type = -1;
				m_bSwing2 = false;
			}
			else
			{
				am.SetFloat("BuntDir", buntDir);
				am.SetFloat("BuntDir2", buntDir);
				m_bSwing2 = true;
			}

			m_BuntType = buntDir;
		}

		m_SwingType = type;

		// The pitch tween's elapsed time at the swing is kept in m_SwingTime.
		if (baseBallManager.CBALL().pitchingTween != null)
		{
			m_SwingTime = baseBallManager.CBALL().pitchingTween.totalElapsedTime;
		}
	}

	/// <summary>
	/// Drops any bunt stance and clears the swing type.
	/// </summary>
	public void BuntReset()
	{
		am.SetFloat("BuntDir", -1.0f);
		am.SetBool("isBunt", false);
		m_SwingType = -1;
	}

	/// <summary>
	/// With _isActive, the GameObject is switched on or off. Otherwise the batter is hidden by
	/// moving to y -100 and shown by returning to y 0, and only when m_bVisible changes.
	/// </summary>
	public void setVisible(bool falg, bool _isActive = false)
	{
		if (_isActive)
		{
			gameObject.SetActive(falg);
		}
		else if (m_bVisible && !falg)
		{
			transform.position = new Vector3(transform.position.x, -100.0f, transform.position.z);
		}
		else if (!m_bVisible && falg)
		{
			transform.position = new Vector3(transform.position.x, 0.0f, transform.position.z);
		}

		m_bVisible = falg;
	}

	/// <summary>
	/// Returns the result code. Home-run battles ask HRBattleManager; otherwise a local perfect hit
	/// gives a home-run code, a cutter hit gives 54, and the rest go through Get_NomalHit. Codes
	/// run home run 0-4, single 5-10, double 11-17, triple 18-25, infield fly 26-33, outfield fly
	/// 34-41, grounder 42-46 and foul 47-53; 100 means the ball missed the hit zone.
	/// </summary>
	private int Set_NowBatter_Batting()
	{
		int result = 0;

		if (MatchManager.GetInstance().matchInfo.type == MATCH_TYPE.HOMERUN_BATTLE)
		{
			result = HRBattleManager.GetInstance().HRBattle_BallFly();
		}
		else
		{
			BatterInfo batter = MatchManager.GetInstance().Match_Get_NowBatter();
			TeamInfo team = MatchManager.GetInstance().Match_Get_AttTeam();

			if (MatchManager.GetInstance().Match_isMyAttack() && Get_PerfectHit(team, batter))
			{
				result = Get_homerun_hit();
			}
			else if (Get_CutterHit(batter))
			{
				result = 54;
			}
			else
			{
				int hitType = Get_NomalHit(team, batter);

				// hitType 0 is an out or foul, one of four kinds chosen by Get_hit_out.
				if (hitType == 0)
				{
					int outType = Get_hit_out(batter);

					if (outType == 0)
					{
						result = Get_infield_flyout();
					}
					else if (outType == 1)
					{
						result = Get_outfield_flyout(batter);
					}
					else if (outType == 2)
					{
						result = Get_ground_ball();
					}
					else if (outType == 3)
					{
						result = Get_foul_ball(batter);
					}
				}
				else if (hitType == 1)
				{
					// baseType 1 is a home run, 2 a double, 3 a triple and 0 a single, as rolled
					// by Get_base_hit_per.
					int baseType = Get_base_hit_per(team, batter);

					if (baseType == 0)
					{
						result = Get_one_base_hit();
					}
					else if (baseType == 1)
					{
						result = Get_homerun_hit();
					}
					else if (baseType == 2)
					{
						result = Get_two_base_hit();
					}
					else if (baseType == 3)
					{
						result = Get_three_base_hit();
					}
				}
				else if (hitType == 2)
				{
					return 100;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// True when the ball's offset lies within ±0.4 (±0.34 on a power swing) of the ball-zone
	/// marker's local position on both axes.
	/// </summary>
	private bool Get_HitZoneHit()
	{
		Transform ballZone = MatchManager.GetInstance().s_strikezone.m_BallZone.transform;
		float zoneX = ballZone.localPosition.x;
		float zoneY = ballZone.localPosition.y;
		float range = m_bPower ? 0.34f : 0.4f;
		var distance = baseBallManager.CBALL().distance;

		return distance.x >= zoneX - range && distance.x <= zoneX + range && distance.y >= zoneY - range && distance.y <= zoneY + range;
	}

	/// <summary>
	/// Reads m_HittRect with y as its top edge: the ball's x must lie in [x, x + width] and its y
	/// in [y - height, y].
	/// </summary>
	public bool Get_focusHit()
	{
		float rectX = m_HittRect.x;
		float rectY = m_HittRect.y;
		var distance = baseBallManager.CBALL().distance;

		return distance.x >= rectX && distance.x <= rectX + m_HittRect.width && distance.y <= rectY && distance.y >= rectY - m_HittRect.height;
	}

	/// <summary>
	/// Checks the swing height against the ball's vertical offset: 0 needs y ≤ 0, 1 needs |y| ≤
	/// 0.4, and 2 needs y ≥ 0. Bunt types and -1 never match.
	/// </summary>
	private bool Get_swingHit()
	{
		float distanceY = baseBallManager.CBALL().distance.y;

		switch (m_SwingType)
		{
		case 0:
			if (distanceY <= 0.0f)
			{
				return true;
			}
			break;
		case 1:
			if (Mathf.Abs(distanceY) <= 0.4f)
			{
				return true;
			}
			break;
		case 2:
			if (distanceY >= 0.0f)
			{
				return true;
			}
			break;
		}

		return false;
	}

	/// <summary>
	/// Counts four conditions: power 80 or more, MIDDLE timing, ball in the focus rect, and
	/// Pitching_Type 1. Four conditions pass 100 to RandRatio, three pass 50, two pass 5 and fewer
	/// pass 0.
	/// </summary>
	private bool Get_PerfectHit(TeamInfo pTeam, BatterInfo pBat)
	{
		int conditionCount = 0;
		int chance = 0;
		PitcherInfo pitcher = MatchManager.GetInstance().Match_Get_NowPitcher();

		if (pBat.get_TotalPower(pitcher, -1, m_bPower, false) >= 80.0f)
		{
			conditionCount++;
		}

		if (m_nTimingType == TIMING_TYPE.MIDDLE)
		{
			conditionCount++;
		}

		if (Get_focusHit())
		{
			conditionCount++;
		}

		if (baseBallManager.CPITCHER().m_Pitching_Type == 1)
		{
			conditionCount++;
		}

		if (conditionCount >= 4)
		{
			chance = 100;
		}
		else if (conditionCount >= 3)
		{
			chance = 50;
		}
		else if (conditionCount >= 2)
		{
			chance = 5;
		}

		return Utility.RandRatio(chance);
	}

	/// <summary>
	/// A cutter hit needs contact at least equal to power, two strikes, no power swing, a timing
	/// other than MIDDLE and the ball outside the focus rect. It then needs RandRatio(cut_base +
	/// contact × cut_cons) to pass.
	/// </summary>
	private bool Get_CutterHit(BatterInfo pBat)
	{
		var batterParam = Database.GetInstance().m_stParameter.stBatterParam;
		float cutRate = batterParam.cut_base + pBat.get_con() * batterParam.cut_cons;

		return pBat.get_con() >= pBat.get_pow() && MatchManager.GetInstance().GetStrike() == 2 && !m_bPower && m_nTimingType != TIMING_TYPE.MIDDLE && !Get_focusHit() && Utility.RandRatio(cutRate);
	}

	/// <summary>
	/// Returns 1 for a hit, 0 for an out and 2 when the ball missed the hit zone. The rate, on a
	/// 1000 scale, starts from the side's base and adds bonuses for MIDDLE timing, focus and
	/// Pitching_Type 1. It then adds batter contact and power and subtracts pitch power, each
	/// scaled by its card-grade constant.
	/// </summary>
	private int Get_NomalHit(TeamInfo pTeam, BatterInfo pBat)
	{
		MatchManager match = MatchManager.GetInstance();
		Database db = Database.GetInstance();
		var batterParam = db.m_stParameter.stBatterParam;
		float[] balance = db.m_stParameter.fVarBalance;

		float hitRate = batterParam.hitting_per_base2;
		float difficultyCons = 1.0f;
		int difficulty = Utility.G_GetInt(match.matchInfo.m_difficulty);

		// difficultyCons uses fValue entries 0-2 for the local attacker and 3-5 otherwise, chosen
		// by difficulty; it is applied only in team league.
		if (match.Match_isMyAttack())
		{
			hitRate = batterParam.hitting_per_base1;
			difficultyCons = db.m_stParameter2.fValue[difficulty];
		}
		else
		{
			difficultyCons = db.m_stParameter2.fValue[3 + difficulty];
		}

		PitcherInfo pitcher = match.Match_Get_NowPitcher();
		TeamInfo defTeam = match.Match_Get_DefTeam();

		float bonus = 0.0f;

		if (m_nTimingType == TIMING_TYPE.MIDDLE)
		{
			bonus += batterParam.timing_cons;
		}

		if (Get_focusHit())
		{
			bonus += batterParam.focus_cons;
		}

		if (baseBallManager.CPITCHER().m_Pitching_Type == 1)
		{
			bonus += batterParam.missball_cons;
		}

		hitRate = hitRate
			+ pBat.get_TotalContact(pitcher, -1, m_bPower, false) * db.DB_Get_Cardgrade_Cons(pBat.grade) * batterParam.contact_cons
			+ pBat.get_TotalPower(pitcher, -1, m_bPower, false) * db.DB_Get_Cardgrade_Cons(pBat.grade) * batterParam.power_cons
			- pitcher.get_BallPow(baseBallManager.CPITCHER().m_pitchingBall.index, -1, false) * db.DB_Get_Cardgrade_Cons(pitcher.grade) * batterParam.ballpow_cons
			+ bonus;

		// Deck sums count only when the position factor is exactly 1 and the card grade is not 1.
		// In team league the opponent's deck is always ignored.
		bool ignoreAttDeck = pBat.get_ComparePosition(true) != 1.0f;
		bool ignoreDefDeck = pitcher.get_ComparePosition() != 1.0f;

		bool isTeamLeague = match.matchInfo.type == MATCH_TYPE.TEAMLEAGUE || match.matchInfo.type == MATCH_TYPE.TEAMLEAGUE_POSTSEASON;

		if (isTeamLeague)
		{
			if (match.Match_isMyAttack())
			{
				ignoreDefDeck = true;
			}
			else
			{
				ignoreAttDeck = true;
			}
		}

		int attDeck = ignoreAttDeck ? 0 : (pBat.grade == 1 ? 0 : PlayerData.GetInstance().setDeck_Sum(pTeam));
		int defDeck = ignoreDefDeck ? 0 : (pitcher.grade == 1 ? 0 : PlayerData.GetInstance().setDeck_Sum(defTeam));

		// Each point of deck difference moves the rate by fValue[28] percent: decks of 120 against
		// 100 with 0.5 give ×1.1.
		hitRate *= (100.0f + (attDeck - defDeck) * db.m_stParameter2.fValue[28]) * 0.01f;

		// The clamp comes before the league, mode, season, score and schedule adjustments, so the
		// final rate can leave [min, max].
		if (hitRate < batterParam.hitting_per_min)
		{
			hitRate = batterParam.hitting_per_min;
		}

		if (hitRate > batterParam.hitting_per_max)
		{
			hitRate = batterParam.hitting_per_max;
		}

		if (isTeamLeague)
		{
			hitRate *= difficultyCons;
		}

		if (match.matchInfo.type == MATCH_TYPE.CARDBATTLE)
		{
			if (match.Match_isMyAttack())
			{
				hitRate *= batterParam.battle_join_hitting_per_at;
			}
			else
			{
				hitRate *= batterParam.battle_join_hitting_per_de;
			}
		}

		// In the first four games of year one, outside debug and autoplay, balance[4] is added
		// when the local side attacks and subtracted otherwise.
		if (!baseBallManager.BBMANAGER.m_Debug_IngameStart && !match.matchInfo.m_bAutoPlay && PennantData.GetInstance().m_stSchedule.myYear == 1 && PennantData.GetInstance().GetGameCount(pTeam.client_idx) <= 4)
		{
			if (match.Match_isMyAttack())
			{
				hitRate += balance[4];
			}
			else
			{
				hitRate -= balance[4];
			}
		}

		if (match.matchInfo.m_bAutoPlay)
		{
			hitRate *= 0.4f;
		}

		// Score-gap adjustment for the local attacker. Leading by n subtracts balance[13] +
		// balance[5]·n. Tied from the sixth inning adds balance[10] + balance[12]·(inning - 5),
		// capped at balance[11]. Trailing adds balance[13] + balance[5]·|gap|, capped at
		// balance[14].
		if (match.Match_isMyAttack())
		{
			if (pTeam.nScoreGap > 0)
			{
				hitRate -= balance[13] + balance[5] * pTeam.nScoreGap;
			}
			else if (pTeam.nScoreGap == 0)
			{
				int inning = Utility.G_GetInt(match.matchInfo.stInfo.inning);

				if (inning >= 6)
				{
					float lateBonus = balance[10] + balance[12] * (inning - 5);

					if (lateBonus > balance[11])
					{
						lateBonus = balance[11];
					}

					hitRate += lateBonus;
				}
			}
			else
			{
				float catchUpBonus = balance[13] - balance[5] * pTeam.nScoreGap;

				if (catchUpBonus > balance[14])
				{
					catchUpBonus = balance[14];
				}

				hitRate += catchUpBonus;
			}
		}

		if (!baseBallManager.BBMANAGER.m_Debug_IngameStart && match.Match_isMyAttack() && match.matchInfo.type == MATCH_TYPE.TEAMLEAGUE)
		{
			var schedule = PennantData.GetInstance().m_stSchedule;

			if (schedule.SeasonRanking != null)
			{
				int ranking = schedule.SeasonRanking[pTeam.client_idx];

				// Rank r below 4 subtracts balance[6]·(5 - r); other ranks add balance[6]·(r - 4).
				// Rank 1 takes -4 steps, rank 4 none and rank 6 +2.
				if (ranking < 4)
				{
					hitRate -= balance[6] * (5 - ranking);
				}
				else
				{
					hitRate += balance[6] * (ranking - 4);
				}
			}

			// Games come in blocks of seven: games 1-7 read entry 0 of LevelofDifficulty and games
			// 8-14 entry 1. Level 0 adds balance[7] and level 2 subtracts it.
			int levelOfDifficulty = Database.LevelofDifficulty[(Utility.G_GetInt(schedule.game) - 1) / 7];

			if (levelOfDifficulty == 0)
			{
				hitRate += balance[7];
			}
			else if (levelOfDifficulty == 2)
			{
				hitRate -= balance[7];
			}

			// Each season after the first subtracts balance[8].
			hitRate -= (schedule.myYear - 1) * balance[8];
		}

		int potential = pBat.getPotential(1);
		// Potential is a percentage: a potential of 10 raises a rate of 300 to 330.
		hitRate += hitRate * (potential / 100.0f);

		// A wrong swing height scales the rate by the penalty constant; a ball outside the hit
		// zone returns 2 before any roll.
		int swingFocus = Get_SwingFocusHit();

		if (swingFocus == 1)
		{
			hitRate *= batterParam.hitting_penalty_cons;
		}
		else if (swingFocus == 2)
		{
			return 2;
		}

		if (Utility.RandRatioCustomize(hitRate, 1000.0f))
		{
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Shared weighted pick. Negative weights are set to 0 in the caller's array, the roll runs
	/// from 0 to total inclusive, and the first index whose running sum reaches the roll is
	/// returned. Since the last sum equals the total, -1 comes back only for an empty array.
	/// </summary>
	private int Pick_WeightedIndex(int[] weights)
	{
		int total = 0;

		for (int i = 0; i < weights.Length; i++)
		{
			if (weights[i] < 0)
			{
				weights[i] = 0;
			}

			total += weights[i];
		}

		int roll = Random.Range(0, total + 1);
		int sum = 0;

		for (int i = 0; i < weights.Length; i++)
		{
			sum += weights[i];
			if (roll <= sum)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Bunt outcome on a 1000 scale: weights for bunt hit, sacrifice and foul, with the remainder
	/// going to the fourth outcome. The code is 55 + 2 × picked + m_BuntType, so the two directions
	/// interleave: picked 1 with direction 1 gives 58.
	/// </summary>
	private int Get_BuntHit()
	{
		BatterInfo batter = MatchManager.GetInstance().Match_Get_NowBatter();
		PitcherInfo pitcher = MatchManager.GetInstance().Match_Get_NowPitcher();
		var buntParam = Database.GetInstance().m_stParameter.stBuntHitParam;
		float contact = batter.get_TotalContact(pitcher, -1, m_bPower, false);

		int[] weights = new int[4];
		weights[0] = (int)(buntParam.bunt_hit_base + contact * buntParam.bunt_hit_contact_cons * 0.01f + batter.get_TotalSpeed(-1, false) * buntParam.bunt_hit_speed_cons * 0.01f);
		weights[1] = (int)(buntParam.bunt_sac_base + contact * buntParam.bunt_sac_contact_cons * 0.01f);
		weights[2] = (int)buntParam.bunt_foul_base;
		weights[3] = 1000 - weights[0] - weights[1] - weights[2];

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			return m_BuntType + picked * 2 + 55;
		}

		return 55;
	}

	/// <summary>
	/// One roll from 0 to 999 against stacked rates in thousandths. Below the home-run rate gives
	/// 1, the next band (two-base) gives 2, the next (three-base) gives 3, and anything else gives
	/// 0 for a single. Wind z adds to each rate.
	/// </summary>
	private int Get_base_hit_per(TeamInfo pTeam, BatterInfo pBat)
	{
		MatchManager match = MatchManager.GetInstance();
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float[] balance = Database.GetInstance().m_stParameter.fVarBalance;
		PitcherInfo pitcher = match.Match_Get_NowPitcher();
		float power = pBat.get_TotalPower(pitcher, -1, m_bPower, false);
		float windZ = match.matchInfo.m_Wind.z;

		float homerunRate = hitOut.homerun_base + (power - hitOut.homerun_minus) * hitOut.homerun_cons * 0.01f + windZ * hitOut.wind_length_cons * hitOut.homerun_wind_per * 0.01f;

		// A local team in its first four games of year one whose bHomerunFlag is false gets a
		// home-run boost that grows with nHomerunCnt.
		if (match.Match_isMyAttack() && PennantData.GetInstance().m_stSchedule.myYear == 1 && PennantData.GetInstance().GetGameCount(pTeam.client_idx) <= 4 && !pTeam.bHomerunFlag)
		{
			homerunRate += balance[1] + balance[3] * pTeam.nHomerunCnt;
		}

		float twoBaseRate = hitOut.base2_hit_base + (power - hitOut.base2_hit_minus) * hitOut.base2_hit_cons * 0.01f + windZ * hitOut.wind_length_cons * hitOut.base2_hit_wind_per * 0.01f;
		float threeBaseRate = (hitOut.base3_hit_base + power + pBat.get_TotalSpeed(-1, false)) * hitOut.base3_hit_cons * 0.01f + windZ * hitOut.wind_length_cons * hitOut.base3_hit_wind_per * 0.01f;

		int roll = Random.Range(0, 1000);

		if (roll < homerunRate)
		{
			return 1;
		}

		if (roll < homerunRate + twoBaseRate)
		{
			return 2;
		}

		if (roll < homerunRate + twoBaseRate + threeBaseRate)
		{
			return 3;
		}

		return 0;
	}

	/// <summary>
	/// Chooses among infield fly (0), outfield fly (1), grounder (2) and foul (3). Outfield impact
	/// moves weight from 0 to 1, and length impact moves weight from grounders to flies.
	/// </summary>
	private int Get_hit_out(BatterInfo pBat)
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float outfield = Get_outfield_impact(pBat);
		float length = Get_length_impact();

		int[] weights = new int[4];
		weights[0] = (int)(hitOut.flyout_base - outfield + length * 0.5f);
		weights[1] = (int)(hitOut.flyout_base + outfield + length * 0.5f);
		weights[2] = (int)(hitOut.groundout_base - length);
		weights[3] = (int)hitOut.foul_base;

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			return picked;
		}

		return 101;
	}

	/// <summary>
	/// Five home-run slots; width impact moves weight between slots 0 and 1 and between slots 2 and
	/// 4.
	/// </summary>
	private int Get_homerun_hit()
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float width = Get_width_impact();

		int[] weights = new int[5];
		weights[0] = (int)(hitOut.linedrive_homerun_base - width);
		weights[1] = (int)(hitOut.linedrive_homerun_base + width);
		weights[2] = (int)(hitOut.LR_homerun_base - width);
		weights[3] = (int)hitOut.C_homerun_base;
		weights[4] = (int)(hitOut.LR_homerun_base + width);

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			return picked;
		}

		return 110;
	}

	/// <summary>
	/// Six single slots, offset by 5. Length favours the first three, and width shifts each trio
	/// between its two ends.
	/// </summary>
	private int Get_one_base_hit()
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float length = Get_length_impact();
		float width = Get_width_impact();

		int[] weights = new int[6];
		weights[0] = (int)(hitOut.LR_1base_base + length - width);
		weights[1] = (int)(hitOut.C_1base_base + length);
		weights[2] = (int)(hitOut.LR_1base_base + length + width);
		weights[3] = (int)(hitOut.LR_fast_1base_base - length - width);
		weights[4] = (int)(hitOut.C_fast_1base_base - length);
		weights[5] = (int)(hitOut.LR_fast_1base_base - length + width);

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			return picked + 5;
		}

		return 110;
	}

	/// <summary>
	/// Seven double slots, offset by 11. The pick stands 80% of the time; otherwise a shift of 1 to
	/// 6 moves it to another slot modulo 7, so picked 5 with shift 3 gives 11 + 1 = 12.
	/// </summary>
	private int Get_two_base_hit()
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float length = Get_length_impact();
		float width = Get_width_impact();

		int[] weights = new int[7];
		weights[0] = (int)(hitOut.LR_2base_base - length - width);
		weights[1] = (int)(hitOut.LRC_2base_base - length - width * 0.5f);
		weights[2] = (int)(hitOut.LRC_2base_base - length + width * 0.5f);
		weights[3] = (int)(hitOut.LR_2base_base - length + width);
		weights[4] = (int)(hitOut.LR_long_2base_base + length - width);
		weights[5] = (int)(hitOut.C_long_2base_base + length);
		weights[6] = (int)(hitOut.LR_long_2base_base + length + width);

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			if (Utility.RandRatio(80))
			{
				return picked + 11;
			}

			int shift = Random.Range(1, 7);
			return 11 + (shift + picked) % 7;
		}

		return 112;
	}

	/// <summary>
	/// Eight triple slots, offset by 18, with the same 80% rule. A shift of 1 to 7 moves the pick
	/// modulo 8, so picked 6 with shift 4 gives 18 + 2 = 20.
	/// </summary>
	private int Get_three_base_hit()
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float length = Get_length_impact();
		float width = Get_width_impact();

		int[] weights = new int[8];
		weights[0] = (int)(hitOut.LR_3base_base - length - width);
		weights[1] = (int)(hitOut.LRC_3base_base - length - width * 0.5f);
		weights[2] = (int)(hitOut.LRC_3base_base - length + width * 0.5f);
		weights[3] = (int)(hitOut.LR_3base_base - length + width);
		weights[4] = (int)(hitOut.LR_long_3base_base + length - width);
		weights[5] = (int)(hitOut.LRC_long_3base_base + length - width * 0.5f);
		weights[6] = (int)(hitOut.LRC_long_3base_base + length + width * 0.5f);
		weights[7] = (int)(hitOut.LR_long_3base_base + length + width);

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			if (Utility.RandRatio(80))
			{
				return picked + 18;
			}

			int shift = Random.Range(1, 8);
			return 18 + (shift + picked) % 8;
		}

		return 113;
	}

	/// <summary>
	/// Eight infield fly slots, offset by 26; width tilts slots 1 to 4.
	/// </summary>
	private int Get_infield_flyout()
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float width = Get_width_impact();

		int[] weights = new int[8];
		weights[0] = (int)hitOut.pitcher_fly_base;
		weights[1] = (int)(hitOut.LR_fly_base + width);
		weights[2] = (int)(hitOut.LR_fly_base + width * 0.5f);
		weights[3] = (int)(hitOut.LR_fly_base - width);
		weights[4] = (int)(hitOut.LR_fly_base - width);
		weights[5] = (int)hitOut.catcher_fly_base;
		weights[6] = (int)hitOut.infield_foul_fly_base;
		weights[7] = (int)hitOut.infield_foul_fly_base;

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			return picked + 26;
		}

		return 101;
	}

	/// <summary>
	/// Eight outfield fly slots, offset by 34; outfield impact moves weight from the first trio to
	/// the second.
	/// </summary>
	private int Get_outfield_flyout(BatterInfo pBat)
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float width = Get_width_impact();
		float outfield = Get_outfield_impact(pBat);

		int[] weights = new int[8];
		weights[0] = (int)(hitOut.LR_fly_base - width - outfield);
		weights[1] = (int)(hitOut.C_fly_base - outfield);
		weights[2] = (int)(hitOut.LR_fly_base + width - outfield);
		weights[3] = (int)(hitOut.LR_fly_base - width + outfield);
		weights[4] = (int)(hitOut.C_fly_base + outfield);
		weights[5] = (int)(hitOut.LR_fly_base + width + outfield);
		weights[6] = (int)(hitOut.outfield_foul_fly_base - width);
		weights[7] = (int)(hitOut.outfield_foul_fly_base + width);

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			return picked + 34;
		}

		return 101;
	}

	/// <summary>
	/// Five grounder slots, offset by 42; width tilts the four slots after the first.
	/// </summary>
	private int Get_ground_ball()
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float width = Get_width_impact();

		int[] weights = new int[5];
		weights[0] = (int)hitOut.pitchr_groundout_base;
		weights[1] = (int)(hitOut.LR_groundout_base + width);
		weights[2] = (int)(hitOut.LRC_groundout_base + width * 0.5f);
		weights[3] = (int)(hitOut.LRC_groundout_base - width * 0.5f);
		weights[4] = (int)(hitOut.LR_groundout_base - width);

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			return picked + 42;
		}

		return 101;
	}

	/// <summary>
	/// Seven foul slots, offset by 47; outfield impact pushes weight toward the last four.
	/// </summary>
	private int Get_foul_ball(BatterInfo pBat)
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		float width = Get_width_impact();
		float outfield = Get_outfield_impact(pBat);

		int[] weights = new int[7];
		weights[0] = (int)hitOut.back_foul_base;
		weights[1] = (int)(hitOut.LR_foul_base - width - outfield);
		weights[2] = (int)(hitOut.LR_foul_base + width - outfield);
		weights[3] = (int)(hitOut.LR_long_foul_base - width + outfield);
		weights[4] = (int)(hitOut.LR_long_foul_base + width + outfield);
		weights[5] = (int)(hitOut.LR_homerun_foul_base - width + outfield);
		weights[6] = (int)(hitOut.LR_homerun_foul_base + width + outfield);

		int picked = Pick_WeightedIndex(weights);
		if (picked >= 0)
		{
			return picked + 47;
		}

		return 101;
	}

	/// <summary>
	/// 2 when the ball misses the hit zone, 1 when the swing height does not match, 0 otherwise.
	/// </summary>
	private int Get_SwingFocusHit()
	{
		if (!Get_HitZoneHit())
		{
			return 2;
		}

		return Get_swingHit() ? 0 : 1;
	}

	/// <summary>
	/// Length impact: swing type and focus row each contribute -1, 0 or +1 steps, and a positive
	/// vertical ball offset reduces the total.
	/// </summary>
	private float Get_length_impact()
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;

		return hitOut.swing_type_base * get_swingtype_cons() + hitOut.focus_hit_base * get_focushit_length_cons() - baseBallManager.CBALL().distance.y * hitOut.pitching_point_cons;
	}

	/// <summary>
	/// Width impact combines focus column, horizontal ball offset, wind z and the push-pull sign of
	/// the timing.
	/// </summary>
	private float Get_width_impact()
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;

		return hitOut.focus_hit_base * get_focushit_width_cons() + baseBallManager.CBALL().distance.x * hitOut.pitching_point_cons + MatchManager.GetInstance().matchInfo.m_Wind.z * hitOut.wind_width_cons + hitOut.push_pull_base * get_pushpull_cons();
	}

	/// <summary>
	/// Power above outfield_fly_minus per 100 points, plus wind z; larger values move outs and
	/// fouls toward their deep slots.
	/// </summary>
	private float Get_outfield_impact(BatterInfo pBat)
	{
		var hitOut = Database.GetInstance().m_stParameter.stHitOutParam;
		PitcherInfo pitcher = MatchManager.GetInstance().Match_Get_NowPitcher();

		return (pBat.get_TotalPower(pitcher, -1, m_bPower, false) - hitOut.outfield_fly_minus) * hitOut.outfield_fly_cons * 0.01f + MatchManager.GetInstance().matchInfo.m_Wind.z * hitOut.wind_fly_cons;
	}

	/// <summary>
	/// Row of the 3 by 3 focus grid mapped to -1, 0, +1 for zones 0-2, 3-5 and 6-8.
	/// </summary>
	private int get_focushit_length_cons()
	{
		return m_nHittZone / 3 - 1;
	}

	/// <summary>
	/// Column mapped to +1, 0, -1: zone 3 gives +1 and zone 5 gives -1.
	/// </summary>
	private int get_focushit_width_cons()
	{
		return (m_nHittZone % 3 - 1) * -1;
	}

	/// <summary>
	/// Swing types 0, 1 and 2 become -1, 0 and +1.
	/// </summary>
	private int get_swingtype_cons()
	{
		return m_SwingType - 1;
	}

	/// <summary>
	/// Timing enum value minus 1, with the sign flipped when m_nHand equals CM_HAND.LEFT.
	/// </summary>
	private int get_pushpull_cons()
	{
		int pushPull = (int)m_nTimingType - 1;

		if (m_nHand == CM_HAND.LEFT)
		{
			pushPull *= -1;
		}

		return pushPull;
	}

	/// <summary>
	/// Handles a pitched ball tagged "Tball" touching the batter outside home-run battles. The
	/// pitch tween is removed and gravity plus a random push drop the ball. m_bPitchball makes
	/// Update treat a received swing as a miss, and the match goes to CATCH.
	/// </summary>
	private void OnTriggerEnter(Collider coll)
	{
		if (MatchManager.GetInstance().matchInfo.type != MATCH_TYPE.HOMERUN_BATTLE && coll.CompareTag("Tball") && baseBallManager.CBALL().get_BallType() == BALL_TYPE.PITCHING)
		{
			Go.removeTween(baseBallManager.CBALL().pitchingTween);
			baseBallManager.CBALL().rigidbody.useGravity = true;

			Vector3 force = new Vector3(Random.Range(-100, 100), Random.Range(-50, 50), Random.Range(150, 200));
			baseBallManager.CBALL().rigidbody.AddForce(force);

			baseBallManager.CBALL().m_bPitchball = true;
			MatchManager.GetInstance().Change_State(MATCH_STATE.CATCH, 0, true);
		}
	}

	/// <summary>
	/// Hand skin offset from m_skinColor, on the same half-cell atlas as SetHomerunSkinHand. It is
	/// skipped when getSkinItem reports a glove skin.
	/// </summary>
	public void SetSkinHand()
	{
		if (baseBallManager.CITEMMANAGER().getSkinItem(ITEM_TYPE.HANDGLOVES, ITEM_TARGET.BATTER) == -1)
		{
			float skinX = (m_skinColor % 2) * 0.5f;
			float skinY = (m_skinColor / 2) * -0.5f;

			if (skinrenderer[3].material.mainTexture == null)
			{
				skinrenderer[3].material.mainTexture = Utility.GetInstance().Get_HandTexture();
			}
			skinrenderer[3].material.mainTextureOffset = new Vector2(skinX, skinY);
		}
	}

	/// <summary>
	/// Face expression by index: 0 gives cell 0, 1 a random cell 3 or 6, 2 a random cell 3, 6 or 7,
	/// 3 cell 2, 4 cell 7, and anything else cell 0. The skin block sets the half-size offset, and
	/// the face cell adds 0.25 across and 0.125 down per pair: skin 1 with cell 3 gives (0.75,
	/// -0.125).
	/// </summary>
	public void setFace(int index)
	{
		int faceIndex = 0;

		if (index == 0)
		{
			faceIndex = 0;
		}
		else if (index == 1)
		{
			int[] faces = { 3, 6 };
			faceIndex = faces[Random.Range(0, 2)];
		}
		else if (index == 2)
		{
			int[] faces = { 3, 6, 7 };
			faceIndex = faces[Random.Range(0, 3)];
		}
		else if (index == 3)
		{
			faceIndex = 2;
		}
		else if (index == 4)
		{
			faceIndex = 7;
		}

		float skinX = (m_skinColor % 2) * 0.5f + (faceIndex % 2) * 0.25f;
		float skinY = (m_skinColor / 2) * -0.5f - (faceIndex / 2) * 0.125f;
		int c_Count = m_playerBody.Length;

		if (skinrenderer[2].material.mainTexture == null)
		{
			skinrenderer[2].material.SetTexture("_MainTex", Utility.GetInstance().Get_FaceTexture());
		}

		Vector2 faceOffset = new Vector2(skinX, skinY);

		skinrenderer[2].material.mainTextureOffset = faceOffset;

		for (int i = 1; i < c_Count; i += 2)
		{
			m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.mainTextureOffset = faceOffset;
		}
	}

	/// <summary>
	/// Turns the pair of bat effect objects for index 0 to 2 on or off; other indexes are ignored.
	/// </summary>
	public void BatEffect(bool _falg, int index = 0)
	{
		if (index < 0)
		{
			return;
		}

		if (index >= 3)
		{
			return;
		}

		m_Effect[index * 2].SetActive(_falg);
		m_Effect[1 + index * 2].SetActive(_falg);
	}

	/// <summary>
	/// Rebuilds the Animator controller for the current batter: special-form clips when form is
	/// above 0, otherwise a fresh wrap of the original controller. Reaction clips are layered on
	/// top afterwards, since BatterAniLoad wraps whatever controller am holds at that moment.
	/// </summary>
	public void SpecialFormManager()
	{
		BatterInfo batter = MatchManager.GetInstance().Match_Get_NowBatter();

		if (batter.form > 0)
		{
			if (batter.hand1 == 1)
			{
				SpecialLoad(batter.form, true, false);
			}
			else if (batter.hand1 == 2)
			{
				SpecialLoad(batter.form, false, false);
			}
			else if (batter.hand1 == 3)
			{
				SpecialLoad(batter.form, true, true);
			}

			am.SetFloat("specialForm", 0.0f);
		}
		else
		{
			AnimatorOverrideController overrideController = new AnimatorOverrideController();
			overrideController.runtimeAnimatorController = myController;
			am.runtimeAnimatorController = overrideController;
			am.SetFloat("specialForm", 0.0f);
		}

		if (batter.hand1 == 1)
		{
			BatterAniLoad(true, false);
		}
		else if (batter.hand1 == 2)
		{
			BatterAniLoad(false, false);
		}
		else if (batter.hand1 == 3)
		{
			BatterAniLoad(true, true);
		}
	}

	/// <summary>
	/// Loads Idle, three swing heights and TakeBack for the form index. A switch hitter loads both
	/// R and L clips, whose paths carry the side; others load one set without a side suffix, mapped
	/// onto that side's state clips. Any exception is swallowed, leaving the controller as it was.
	/// </summary>
	private void SpecialLoad(int index, bool bHand, bool bswitch = false)
	{
		string[] hands = bswitch ? new string[] { "R", "L" } : new string[] { bHand ? "R" : "L" };
		string[] clipNames = { "Idle", "Swing_Upper", "Swing_Level", "Swing_Down", "TakeBack" };

		try
		{
			AnimationClip[,] clips = new AnimationClip[hands.Length, clipNames.Length];

			for (int h = 0; h < hands.Length; h++)
			{
				for (int i = 0; i < clipNames.Length; i++)
				{
					string path = bswitch
						? string.Format("g_playerspecial_kr_batter/{0}_{1}_{2}", index, clipNames[i], hands[h])
						: string.Format("g_playerspecial_kr_batter/{0}_{1}", index, clipNames[i]);

					clips[h, i] = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(path);
				}
			}

			AnimatorOverrideController overrideController = new AnimatorOverrideController();
			overrideController.runtimeAnimatorController = myController;

			for (int h = 0; h < hands.Length; h++)
			{
				for (int i = 0; i < clipNames.Length; i++)
				{
					overrideController[string.Format("{0}_{1}", clipNames[i], hands[h])] = clips[h, i];
				}
			}

			am.runtimeAnimatorController = overrideController;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Picks one random variant per reaction kind, using the same number for both sides.
	/// Random.Range excludes the upper count, so variants run 1-11, 1-15, 1-9 and 1-5, written as
	/// two digits; they replace the clips named with number 01.
	/// </summary>
	private void BatterAniLoad(bool bHand, bool bswitch = false)
	{
		string[] hands = bswitch ? new string[] { "R", "L" } : new string[] { bHand ? "R" : "L" };
		string[] clipNames = { "SwingAndMiss", "StrikeOut_Swing", "HitByPitch", "BaseOnBalls" };
		int[] clipCounts = { 12, 16, 10, 6 };

		try
		{
			AnimatorOverrideController overrideController = new AnimatorOverrideController();
			overrideController.runtimeAnimatorController = am.runtimeAnimatorController;

			AnimationClip[,] clips = new AnimationClip[clipNames.Length, hands.Length];

			for (int i = 0; i < clipNames.Length; i++)
			{
				int clipNo = Random.Range(1, clipCounts[i]);

				for (int h = 0; h < hands.Length; h++)
				{
					clips[i, h] = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_batter_ani/{0}{1:D2}_{2}", clipNames[i], clipNo, hands[h]));
				}
			}

			for (int h = 0; h < hands.Length; h++)
			{
				for (int i = 0; i < clipNames.Length; i++)
				{
					overrideController[string.Format("{0}01_{1}", clipNames[i], hands[h])] = clips[i, h];
				}
			}

			am.runtimeAnimatorController = overrideController;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Touch state machine fed by SwingEvent. While a touch is held (event 1, index 0), it tracks
	/// hold time and vertical drag; a release within 0.1 s is bumped to 0.11 so a tap still swings.
	/// A swing fires after 0.1 s of hold or a drag beyond 15: drag above 10 gives type 0, below -10
	/// type 2, and anything else 1.
	/// </summary>
	public void SwingUpdate()
	{
		if (m_TouchIndex == 0 && m_SwingBtnEvent == 1)
		{
			m_TouchTime += Time.deltaTime;
			m_TotalMoveY = m_startPos.y - UICamera.lastTouchPosition.y;
		}
		else if (m_SwingBtnEvent == 2)
		{
			if (m_TouchIndex == 0)
			{
				if (m_TouchTime >= 0.0f && m_TouchTime <= 0.1f)
				{
					m_TouchTime = 0.11f;
				}
			}
			else
			{
				// After a swing has already fired during the hold, the release resets the counters
				// and parks the state at 3 until the next press.
				m_TouchTime = 0.0f;
				m_TouchIndex = 0;
				m_TotalMoveY = 0.0f;
				m_SwingBtnEvent = 3;
			}
		}

		if (m_TouchTime > 0.1f || m_TotalMoveY > 15.0f || m_TotalMoveY < -15.0f)
		{
			if (m_TotalMoveY > 10.0f)
			{
				Set_swing(0);
			}
			else if (m_TotalMoveY < -10.0f)
			{
				Set_swing(2);
			}
			else
			{
				Set_swing(1);
			}

			// Index 1 blocks further swings from the same touch.
			m_TouchIndex = 1;
			m_TouchTime = 0.0f;
			m_TotalMoveY = 0.0f;
		}
	}

	/// <summary>
	/// Event 1 records the press position. Event 2 counts only after a press and takes the final
	/// drag from the release position.
	/// </summary>
	public void SwingEvent(int index, Vector2 _pos)
	{
		if (index == 1)
		{
			m_SwingBtnEvent = index;
			m_startPos = _pos;
		}
		else if (index == 2 && m_SwingBtnEvent == 1)
		{
			m_SwingBtnEvent = index;
			m_endPos = _pos;
			m_TotalMoveY = m_startPos.y - m_endPos.y;
		}
	}

	/// <summary>
	/// Resizes the focus rect for the current swing mode, scales the strike-zone marker and slides
	/// the batter over 0.1 s toward the chosen column.
	/// </summary>
	public void focusHit(int hittZone = -1)
	{
		if (hittZone > -1)
		{
			m_nHittZone = hittZone;
		}

		BatterInfo batter = MatchManager.GetInstance().Match_Get_NowBatter();
		Rect zone;
		float zonePer;

		if (m_bPower)
		{
			zone = get_power_zone(batter);
			zonePer = get_power_zone_per(batter);
		}
		else
		{
			zone = get_batting_zone(batter);
			zonePer = get_batting_zone_per(batter);
		}

		MatchManager.GetInstance().s_strikezone.PowerZone_Scale(m_bPower, zonePer, m_nHittZone);

		Transform powerZone = MatchManager.GetInstance().s_strikezone.m_PowerZone.transform;

		// Rect y becomes the top edge used by Get_focusHit: the marker's y, less 0.67, plus the
		// rect height.
		m_HittRect = zone;
		m_HittRect.x = powerZone.position.x;
		m_HittRect.y = powerZone.position.y - 0.67f + m_HittRect.height;

		if (m_batTween != null)
		{
			m_batTween.destroy();
		}

		// On side 0, column 0 moves the batter to x -1.4 and column 2 to -1.2. Side 1 mirrors it,
		// with column 2 going to 1.4 and column 0 to 1.2. The tween sets y to 0.
		int column = m_nHittZone % 3;

		if (m_nHand == 0)
		{
			if (column == 0)
			{
				m_batTween = Go.to(transform, 0.1f, new GoTweenConfig().position(new Vector3(-1.4f, 0.0f, 0.48f), false));
			}
			else if (column == 1)
			{
				m_batTween = Go.to(transform, 0.1f, new GoTweenConfig().position(new Vector3(-1.3f, 0.0f, 0.48f), false));
			}
			else if (column == 2)
			{
				m_batTween = Go.to(transform, 0.1f, new GoTweenConfig().position(new Vector3(-1.2f, 0.0f, 0.48f), false));
			}
		}
		else
		{
			if (column == 2)
			{
				m_batTween = Go.to(transform, 0.1f, new GoTweenConfig().position(new Vector3(1.4f, 0.0f, 0.48f), false));
			}
			else if (column == 1)
			{
				m_batTween = Go.to(transform, 0.1f, new GoTweenConfig().position(new Vector3(1.3f, 0.0f, 0.48f), false));
			}
			else if (column == 0)
			{
				m_batTween = Go.to(transform, 0.1f, new GoTweenConfig().position(new Vector3(1.2f, 0.0f, 0.48f), false));
			}
		}
	}

	/// <summary>
	/// Clears the swing flags and the whole touch state machine, including both positions.
	/// </summary>
	public void Swing_reset()
	{
		m_bSwing = false;
		m_bSwing2 = false;
		am.SetBool("isSwing", false);
		m_TouchTime = 0.0f;
		m_TouchIndex = 0;
		m_TotalMoveY = 0.0f;
		m_SwingBtnEvent = 0;
		m_startPos = Vector2.zero;
		m_endPos = Vector2.zero;
	}

	/// <summary>
	/// Loads the batter's equipment like Change_TeamImage_HomeRun, but with true as the fourth
	/// SetItemLoad argument. Slot 5 comes from the team (part minus one) and slots 0, 1, 3 and 4
	/// from the batter under new_equip; otherwise all six team slots are used.
	/// </summary>
	public void SetEquip(TeamInfo teaminfo)
	{
		int index = 0;

		if (UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
		{
			for (int i=0; i<6; i++)
			{
				if (i == 5)
				{
					if (teaminfo.Get_Equip().nIndex[i] > 0)
					{
						index = teaminfo.Get_Equip().nParts[i];
						baseBallManager.CITEMMANAGER().SetItemLoad((ITEM_TYPE)i, ITEM_TARGET.BATTER, index - 1, true, this, null);
					}
					else
					{
						baseBallManager.CITEMMANAGER().SetItemLoad((ITEM_TYPE)i, ITEM_TARGET.BATTER, -1, true, this, null);
					}
				}
				else if (i != 2)
				{
					BatterInfo nowBatter = MatchManager.GetInstance().Match_Get_NowBatter();

					if (nowBatter != null && nowBatter.m_equipData_new.nIndex[i] != 0)
					{
						int part = nowBatter.m_equipData_new.nParts[i];

						if (i == 0)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.GOGGLE, ITEM_TARGET.BATTER, part, true, this, null);
						}
						else if (i == 1)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.LEGGUARD, ITEM_TARGET.BATTER, part, true, this, null);
						}
						else if (i == 3)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.BAT, ITEM_TARGET.BATTER, part, true, this, null);
						}
						else if (i == 4)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.HANDGLOVES, ITEM_TARGET.BATTER, part, true, this, null);
						}
					}
					else
					{
						if (i == 0)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.GOGGLE, ITEM_TARGET.BATTER, -1, true, this, null);
						}
						else if (i == 1)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.LEGGUARD, ITEM_TARGET.BATTER, -1, true, this, null);
						}
						else if (i == 3)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.BAT, ITEM_TARGET.BATTER, -1, true, this, null);
						}
						else if (i == 4)
						{
							baseBallManager.CITEMMANAGER().SetItemLoad(ITEM_TYPE.HANDGLOVES, ITEM_TARGET.BATTER, -1, true, this, null);
						}
					}
				}
			}
		}
		else
		{
			for (int i=0; i<6; i++)
			{
				if (teaminfo.Get_Equip().nIndex[i] > 0)
				{
					index = teaminfo.Get_Equip().nParts[i];
					baseBallManager.CITEMMANAGER().SetItemLoad((ITEM_TYPE)i, ITEM_TARGET.BATTER, index - 1, true, this, null);
				}
				else
				{
					baseBallManager.CITEMMANAGER().SetItemLoad((ITEM_TYPE)i, ITEM_TARGET.BATTER, -1, true, this, null);
				}
			}
		}
	}

	/// <summary>
	/// Keeps a visible emoticon 1.5 units above the head bone and hides it after 2.5 s.
	/// </summary>
	public void Update_Emoticon()
	{
		if (m_Emoticon != null && m_Emoticon.activeSelf)
		{
			m_Emoticon.transform.position = m_tBattingBall[2].transform.position + new Vector3(0.0f, 1.5f, 0.0f);
			m_Emoticon_time += Time.deltaTime;

			if (m_Emoticon_time > 2.5f)
			{
				reset_Emoticon();
			}
		}
	}

	/// <summary>
	/// Shows emoticon _index from a 4 by 4 atlas, where index 5 gives offset (0.25, -0.25), and
	/// restarts the timer.
	/// </summary>
	public void set_Emoticon(int _index)
	{
		if (m_Emoticon != null)
		{
			m_Emoticon_time = 0.0f;
			m_Emoticon.SetActive(true);

			float offsetX = (_index % 4) * 0.25f;
			float offsetY = (_index / 4) * -0.25f;
			m_Emoticon.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(offsetX, offsetY);
		}
	}

	public void reset_Emoticon()
	{
		if (m_Emoticon != null)
		{
			m_Emoticon.SetActive(false);
		}
	}
	
	/// <summary>
	/// Written only at the end of Change_State; Update switches on it.
	/// </summary>
	public BATTING_STATE m_nState;
	/// <summary>
	/// m_bSwing stays true from Set_swing until the Animator is back in Idle and blocks new swings;
	/// m_bSwing2 is cleared once the Swing state is entered.
	/// </summary>
	public bool m_bSwing;
	public bool m_bSwing2;
	/// <summary>
	/// Result code of the last contact; ranges are listed at Set_NowBatter_Batting, with bunts at
	/// 55-62.
	/// </summary>
	public int m_nHitting_result;

	// 배팅 타이밍
	public TIMING_TYPE m_nTimingType;
	
	/// <summary>
	/// Cleared each pitch or set by Get_AI_BattingStat for the AI; a value of 1 forces a miss in
	/// batting_timing_checking.
	/// </summary>
	public int m_nbattingType;

	/// <summary>
	/// Armed by BattingEventSwing and consumed at the first judged swing frame in Update.
	/// </summary>
	public bool m_bBattingEvent;
	
	public bool m_bFocusHit;

	/// <summary>
	/// Zero-based skin tone used for the face and hand atlas offsets.
	/// </summary>
	public int m_skinColor;
	
	/// <summary>
	/// Batter side, 0 or 1, chosen in batting_Ready.
	/// </summary>
	public int m_nHand;
	public float m_fHandBatPosZ;
	
	/// <summary>
	/// Bunt direction 0 or 1; 3 plus this is the bunt swing type, and it is also added into the
	/// bunt result code.
	/// </summary>
	public int m_BuntType;
	public int m_AIBuntType;
	
	/// <summary>
	/// Power-swing flag; it selects the power zone and feeds the stat lookups.
	/// </summary>
	public bool m_bPower;
	
	/// <summary>
	/// Focus cell 0 to 8 in the 3 by 3 grid, row by row; 4 is the centre.
	/// </summary>
	public int m_nHittZone;

	public Vector3 m_HittPoint;
	/// <summary>
	/// Focus rect set by focusHit, with y as the top edge.
	/// </summary>
	public Rect m_HittRect;

	// 스윙
	public int m_SwingType;
	/// <summary>
	/// Swing height the AI will use, from Get_AI_Swing.
	/// </summary>
	public int m_AISwingType;
	public float m_SwingTime; // 타격 판정시킨 공의 Time
	
	/// <summary>
	/// Swing received in live PvP, replayed in Update once its time arrives; -1 when none is
	/// waiting.
	/// </summary>
	public int m_RecvSwingType;
	public float m_RecvSwingTime;
	
	public bool m_bAIBunt;
	public bool m_bAISwing;
	/// <summary>
	/// Absolute z at which the AI swings, set by Get_AI_BattingStat.
	/// </summary>
	public float m_AItiming;

	/// <summary>
	/// Touch state: 0 idle, 1 pressed, 2 released, 3 handled after a swing during the hold.
	/// </summary>
	public int m_SwingBtnEvent;
	/// <summary>
	/// Set to 1 once the current touch has fired a swing.
	/// </summary>
	public int m_TouchIndex;
	public float m_TouchTime;
	public float m_TotalMoveY;

	public Vector2 m_startPos;
	public Vector2 m_endPos;
	
	/// <summary>
	/// When set, the swing-back change and the swing-and-miss reactions in Update are skipped.
	/// </summary>
	public bool _bHRState;

	/// <summary>
	/// Tween sliding the batter toward the focus column; destroyed before a new one starts or the
	/// side changes.
	/// </summary>
	public GoTween m_batTween;

	public int m_batting_swingType;

	private static int[] DefaultState;
	
	/// <summary>
	/// Last batter fully set up by batting_Ready.
	/// </summary>
	public BatterInfo m_NowBat;

	// 타이밍 변수
	public float batting_timing_fast;
	/// <summary>
	/// Together with batting_timing_fast, these are the z thresholds batting_timing_checking
	/// compares against, refreshed for each new batter.
	/// </summary>
	public float batting_timing_middle;
	public float batting_timing_slow;
	public float batting_timing_miss_swing;
	
	// 타이밍 바 변수
	public float batting_timingBar_Base;
	public float batting_timingBar_Cons1;
	public float batting_timingBar_Cons2;

	/// <summary>
	/// True once batting data from the PvP opponent has arrived for this pitch; batting_Ready
	/// clears it.
	/// </summary>
	public bool m_recvBattingFalg;
	public TIMING_TYPE m_nRecvTimingType;
	public int m_nRecvHitting_result;
	/// <summary>
	/// Whether this contact took the long hit-stop; read later in the same contact block.
	/// </summary>
	public bool m_tempStop_play;
	public bool m_RecvStop_play;
	
	// 공격 상대편의 스트라이크 공의 유/무 (사용하려고 했으나 보류)
	public bool m_bSendStrike;
	public bool m_bRecvStrike;
	
	public bool m_bRecvSwing;
	public bool m_bRecvPitchball;
	
	public GameObject m_Emoticon;
	private float m_Emoticon_time;
}
