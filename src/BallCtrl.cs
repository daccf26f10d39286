/*
 * Drives one baseball object. A batted ball or a throw has its flight computed in advance by a
 * small physics integrator, and the sampled positions are replayed over real time while bounces,
 * fence hits, home runs and fouls are judged. Pitches instead follow a spline tween built from
 * table data. Ball_Set_PosData fills m_Ball.m_posT by stepping Ball_Trajectory every 0.02 seconds,
 * and FixedUpdate calls Ball_Calc to show the frame that matches elapsed time. The simulation
 * works in units 200 times the world's, which is why positions are scaled by 200 going in and by
 * 0.005 coming out. Pitches need pitching_Set_PosData before PitchingBall_start.
 */
using UnityEngine;

public class BallCtrl : MonoBehaviour {
	/// <summary>
	/// Shared flight record: start position, launch velocity, the sampled positions m_posT and the
	/// key frame indices (bound, fence, catch) that Ball_Calc and the judgment logic read.
	/// </summary>
	public ballData m_Ball;
	/// <summary>
	/// Integrator state in simulation units. It is reused for every real trajectory and for the
	/// frame-count probe in Ball_XZangle_distance_FrameChecking.
	/// </summary>
	_RigidBody _rBall;
	public Transform shadow;
	public Transform ballSpot;
	public GameObject m_ballEffect;
	public GameObject m_outLine;
	MeshRenderer ballMeshRenderer;
	MeshRenderer shadowMeshRenderer;
	
	/// <summary>
	/// Row of the hitting-ball table used only while debugging is on; -1 leaves the range fields
	/// below as they are.
	/// </summary>
	public int m_debugballtype = -1;
	public bool m_BallDebug;

	/// <summary>
	/// Current ball state. FixedUpdate polls the pitch tween for PITCHING and replays the
	/// trajectory for any state except NONE and CATCHING.
	/// </summary>
	public BALL_TYPE m_nState;
	
	/// <summary>
	/// Launch ranges for a hit: power is multiplied by 25 later and angles are in degrees. The
	/// defaults have min equal to max, so a debug hit with m_debugballtype -1 always gets the same
	/// launch.
	/// </summary>
	public float power_max = 200, power_min = 200, angleX_max = 150, angleX_min = 150, angleY_max = 22, angleY_min = 22;
	
	/// <summary>
	/// Last launch values. Every hit writes them, and they are read back instead of random values
	/// when the batter's m_recvBattingFalg is set.
	/// </summary>
	public float ballData_power ,ballData_angleX,ballData_angleY;
	
	bool m_Visible;
	//투구위치 관련
	public Vector3 distance;
	/// <summary>
	/// Set once a batted play is decided: home run, ground-rule double, or a foul whose catch frame
	/// is at the end or at least 10 frames ahead. Ball_initialize clears it.
	/// </summary>
	public bool m_bStop;
	public bool m_bCatch;
	/// <summary>
	/// Mirrors whether the drop-spot marker is shown; Ball_Calc hides the marker once replay passes
	/// the bound frame.
	/// </summary>
	public bool m_bDropDraw;
	public bool m_bLastCatch;
	/// <summary>
	/// Set by Ball_Calc when a foul from hitting result 54 or 47 is judged and its replay jumps to
	/// the end.
	/// </summary>
	public bool m_bNoViewFoulBall;
		
	// 필드관련
	Vector3[] m_Fence;
	/// <summary>
	/// Number of fence points copied from the stadium; segment i joins points i and i+1.
	/// </summary>
	public int m_Fence_Length;
	/// <summary>
	/// Segment range scanned by Field_fence_check: HitBall uses 2 up to 17, WildPitch_Ball uses 19
	/// up to the last point.
	/// </summary>
	int m_virtual_Fence_start;
	int m_virtual_Fence_end;
	
	//투구 궤적
	public int pitchingBall_BezierData_Count;
	/// <summary>
	/// Pitch path control points, 30 slots. Only the first pitchingBall_BezierData_Count are
	/// filled, and they are rewritten in place for each pitch.
	/// </summary>
	public Vector3[] pitchingBall_BezierData;
	
	public float pitchingBall_maxAngularVelocity;
	public Vector3 pitchingBall_torque;
	
	/// <summary>
	/// Spline tween of the current pitch; FixedUpdate treats its Destroyed state as the pitch
	/// having arrived.
	/// </summary>
	public AbstractGoTween pitchingTween;
	public bool m_bPitchball;
	
	/// <summary>
	/// When its bDebug is set, Ball_force_setting_detail replays the stored random values;
	/// otherwise it records the latest ones here.
	/// </summary>
	public BallDebugData balldebugData = new BallDebugData();
	
	/// <summary>
	/// Cached in Start and read by GetPosZ and WildPitch_Ball.
	/// </summary>
	public Transform m_transform;
		
	void Awake(){
		
	}
	
	// Use this for initialization
	void Start () {
		// m_Ball, _rBall and the arrays are created here, so methods that use them cannot run
		// before Start.
		m_Ball = new ballData();
		m_Ball._gravity    = 9.81f;
		m_Ball._air_resistance   = 0.998f;
		
		_rBall = new _RigidBody();
		
		// Fixed capacities: pitching_ballData_Setting and FieldSetting copy into these arrays
		// without resizing, so their sources must fit in 30 and 40 entries.
		pitchingBall_BezierData = new Vector3[30];
		m_Fence = new Vector3[40];

		// The renderers must be fetched before setVisible below switches them.
		ballMeshRenderer = gameObject.GetComponent<MeshRenderer>();
		shadowMeshRenderer = shadow.GetComponent<MeshRenderer>();
		
		setVisible(false);
		
		m_Ball.haveplayer = -1;
		m_Ball.m_catchplayer = EnumList.DEF_TYPE.NONE;
		
		m_bPitchball = false;
		
		// Shadow and drop spot are moved to the ball's parent so they stop following the ball's
		// own transform. The shadow is parked below ground until FixedUpdate places it.
		shadow.parent = transform.parent;
		shadow.transform.position = new Vector3(0,-20,0);
		
		ballSpot.parent = transform.parent;
		setBallDropSpot(false);
		setBallTail(false);
		
		// Must follow the m_Fence allocation above.
		FieldSetting( GameManager.MatchManager.GetInstance().matchInfo.stadium );
		
		m_transform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Does its work only for a visible ball. The one exception is the throw timer, which keeps
	/// counting down while the ball is hidden and m_bCatch is set.
	/// </summary>
	void FixedUpdate ()
	{
		if(ballMeshRenderer.enabled)
		{		
			if(m_nState == BALL_TYPE.PITCHING)
			{
				// A Destroyed tween means the pitch path has finished. The ball then either
				// disappears with no judgment (home run battle) or passes to the catcher through
				// the CATCH match state.
				if(pitchingTween.state == GoTweenState.Destroyed)
				{
					if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
					{
						baseBallManager.CBALL().setVisible(false);
						GameManager.MatchManager.GetInstance().Match_judgment_set(EnumList.JUDGMENT_TYPE.NONE);
						GameManager.HRBattleManager.GetInstance().SetCatchBall();
					}	
					else	
					{
						Go.removeTween(baseBallManager.CBALL().pitchingTween);
						GameManager.MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.CATCH ,0 ,true);
						baseBallManager.CDEFENDER(EnumList.DEF_TYPE.C).SetCatcher_Catching();
					}
				}					
			}
			else if(m_nState != BALL_TYPE.NONE && m_nState != BALL_TYPE.CATCHING)
				Ball_Calc();
			
			// The shadow tracks the ball's x and z just below ground on each physics step, and its
			// scale is reset each time.
			shadow.position = new Vector3(transform.position.x,-0.02f,transform.position.z);
			shadow.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
				
		}
		
		else if(m_bCatch)
		{
			// m_ThrowTime counts down in physics time and stops at 0.
			m_Ball.m_ThrowTime -= Time.deltaTime;
			
			if(m_Ball.m_ThrowTime < 0)
				m_Ball.m_ThrowTime = 0;
		}
	}
	
	void OnTriggerEnter(Collider other) {
	}
		
	/// <summary>
	/// Returns the ball to a hidden idle state and clears the per-flight flags.
	/// </summary>
	public void Ball_initialize(BALL_TYPE _type = BALL_TYPE.NONE)
	{
		setVisible(false);
		setBallTail(false);
		
		m_nState = BALL_TYPE.NONE;
		m_bCatch = false;
		m_bStop = false;
		
		m_Ball.haveplayer = -1;
		m_Ball.m_ThrowingRelayer = -1;
		m_Ball.m_catchplayer = EnumList.DEF_TYPE.NONE;
		
		// Bound and fence frames go back to -1, which lets Ball_Trajectory record new ones on the
		// next flight.
		m_Ball.m_frame = -1;
		m_Ball.m_maxframe = 0;
		m_Ball.m_boundframe = -1;
		
		m_bPitchball = false;
		
		rigidbody.useGravity = false;
		m_Ball.m_bThrowing = false;
		
		// m_bBound and the tag-up counter are reset only for NONE, HIT or PITCHING, so any other
		// type keeps the previous bound flag.
		if(_type == BALL_TYPE.NONE || _type == BALL_TYPE.HIT || _type == BALL_TYPE.PITCHING)
		{
			m_Ball.m_bBound = false;
			GameManager.MatchManager.GetInstance ().m_nTagUp = 0;
		}
		
    	m_Ball.m_fenceover	= -1;
    	m_Ball.m_fenceframe = -1;
    
    	m_Ball.m_bFence		= false;
    	m_Ball.m_bFoul		= false;
        m_Ball.m_CatchDelayTime = 0.0f;
    	m_Ball.m_bdivingCheck = true;
	}

	public void setBallTail (bool _flag)
	{
		gameObject.GetComponent<TrailRenderer>().enabled = _flag;
	}
	
	/// <summary>
	/// Launches a batted ball. Launch ranges come from the hitting-ball table row for the batter's
	/// result (or the debug row), Ball_force_setting_detail draws random power and angles, and
	/// Ball_Set_PosData computes the whole flight in advance. Bound and fence frames are recorded
	/// only while they are -1, so Ball_initialize must have run since the last flight.
	/// </summary>
	public void HitBall(bool debugflag = false,bool debugtype = false)
	{
		//출력
		setVisible(true);
		
		baseBallManager.CDEFENDAI().m_bRealThrow = true;
		
		baseBallManager.CPITCHER().m_bThrowing = false;
		
		GameManager.MatchManager.GetInstance().m_nHitball_type = EnumList.HITBALL_TYPE.NORMAL;
		GameManager.MatchManager.GetInstance().m_bFlyOut = false;
		
		//초기화
		if(pitchingTween != null)
		{
			// Stops the pitch tween so it no longer moves the transform that replay now drives.
			Go.removeTween(pitchingTween);
		}
			
		
		rigidbody.useGravity = false;
		
		//타자 맞는 위치 재설정
		if(GameManager.MatchManager.GetInstance().m_bHitStop == true)
		{
			// During hit stop the launch point is the batter's hitting start point for the current
			// hand, moved 0.21 in z; otherwise it is a fixed point.
			Vector3 hitStartPos = baseBallManager.CBATTER().m_hittingStart[baseBallManager.CBATTER().m_nHand].position + new Vector3(0, 0, 0.21f);
			
			m_Ball.vStartPos = hitStartPos;
		}
		else
		{
			m_Ball.vStartPos = new Vector3(0 , 0.67f , 0.55f);
		}
		
		// For a batted ball, only the fence points from 2 to 17 are tested.
		m_virtual_Fence_start = 2;
		m_virtual_Fence_end = 17;
		
		//타구값
		if(debugflag == true || m_BallDebug == true)
		{
			// With debugging on and m_debugballtype at -1, the range fields keep their current
			// values.
			if(m_debugballtype > -1)
			{
				power_min 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [m_debugballtype].p_min;
				power_max 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [m_debugballtype].p_max;
				angleX_min 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [m_debugballtype].w_min;
				angleX_max 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [m_debugballtype].w_max;
				angleY_min 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [m_debugballtype].h_min;
				angleY_max 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [m_debugballtype].h_max;
			}
		}
		else
		{
			power_min 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [baseBallManager.CBATTER().m_nHitting_result].p_min;
			power_max 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [baseBallManager.CBATTER().m_nHitting_result].p_max;
			angleX_min 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [baseBallManager.CBATTER().m_nHitting_result].w_min;
			angleX_max 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [baseBallManager.CBATTER().m_nHitting_result].w_max;
			angleY_min 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [baseBallManager.CBATTER().m_nHitting_result].h_min;
			angleY_max 	= Data_Base.PlayerData.GetInstance().m_Hitting_ball_type [baseBallManager.CBATTER().m_nHitting_result].h_max;
		}
		
		// The launch vector is left in m_Ball._saveForce, and Ball_Set_PosData turns it into the
		// initial velocity.
		Ball_force_setting_detail(power_min, power_max, angleX_min, angleX_max, angleY_min, angleY_max);
		Ball_Set_PosData(BALL_TYPE.HIT, m_Ball._saveForce);
		m_Ball.m_bHit = true;
		
		// The drop spot reads m_posT[m_boundframe], so it relies on the flight just computed
		// having a bound frame.
		if(GameManager.MatchManager.GetInstance().matchInfo.type != EnumList.MATCH_TYPE.HOMERUN_BATTLE)
			baseBallManager.CBALL().setBallDropSpot(true);
	}
	
	/// <summary>
	/// Sends the ball off from its current position with fixed ranges: power 50 to 200 (1250 to
	/// 5000 after the factor of 25), direction 210 to 330 degrees, and elevation 0 to 3 degrees.
	/// Those directions have a negative sine, so z comes out negative, unless debug or received
	/// values replace them. Unlike HitBall, it sets no m_bHit and shows no drop spot.
	/// </summary>
	public void WildPitch_Ball(bool debugflag = false,bool debugtype = false)
	{
		//타구속도, 방향 재설정
		//타구발사 위치 재설정
		//타구예측위치 재설정
		//출력 및 진행중 체크
		setVisible(true);
		
		baseBallManager.CDEFENDAI().m_bRealThrow = true;
		
		baseBallManager.CPITCHER().m_bThrowing = false;
		
		GameManager.MatchManager.GetInstance().m_nHitball_type = EnumList.HITBALL_TYPE.NORMAL;
		GameManager.MatchManager.GetInstance().m_bFlyOut = false;
		
		//초기화
		if(pitchingTween != null)
			Go.removeTween(pitchingTween);
		
		rigidbody.useGravity = false;
		
		//타자 맞는 위치 재설정
		
		m_Ball.vStartPos = baseBallManager.CBALL().m_transform.position;

		//타구값
		{
			power_min 	= 50;
			power_max 	= 200;
			angleX_min 	= 210;
			angleX_max 	= 330;
			angleY_min 	= 0;
			angleY_max 	= 3;
		}

		// Fence segments from 19 up to the last point are tested instead of the batted-ball range.
		m_virtual_Fence_start = 19;
		m_virtual_Fence_end = m_Fence_Length-1;
		
		//구속 방향결정
		Ball_force_setting_detail(power_min, power_max, angleX_min, angleX_max, angleY_min, angleY_max);
		
		//공의 속도, 위치 업데이트
		Ball_Set_PosData(BALL_TYPE.HIT, m_Ball._saveForce);
	}
	
	/// <summary>
	/// Replays the flight computed in advance. It places the ball at the sample for the current
	/// frame, applies bound, fence, home run and foul judgments for HIT balls, and then moves
	/// m_frame forward from elapsed time. tmp_frame is the frame drawn on this step.
	/// </summary>
	void Ball_Calc ()
	{
		int tmp_frame = m_Ball.m_frame;

		if(m_bCatch == true)
		{
			m_Ball.m_ThrowTime -= Time.deltaTime;
			
			if(m_Ball.m_ThrowTime < 0 )
				m_Ball.m_ThrowTime  = 0;
		}
		else
		{			
			// Keeps the index inside the recorded samples.
			if(tmp_frame >= m_Ball.m_maxframe)
				tmp_frame = m_Ball.m_maxframe-1;
				
			transform.position = m_Ball.m_posT[tmp_frame];
				
			if(m_nState == BALL_TYPE.HIT)
			{
				//--바운드체크
				if(m_Ball.m_bBound == false)
				{
					// Happens once per flight: the first drawn frame at or past the bound frame
					// marks the bounce, and it sets a BOUND judgment only if no judgment exists
					// yet.
					if(tmp_frame >= m_Ball.m_boundframe)
					{
						if(GameManager.MatchManager.GetInstance().matchInfo.judgment <= 0)
							GameManager.MatchManager.GetInstance().Match_judgment_set(EnumList.JUDGMENT_TYPE.BOUND);
						
						m_Ball.m_bBound = true;
						
						if(m_Ball.m_bFoul == true)
						{
							// For a foul, play stops when the catch frame is the last frame or at
							// least 10 frames ahead. Example: tmp_frame 40 with catch frame 55
							// stops; catch frame 45 with more frames after it does not.
							if( (m_Ball.m_maxframe-1 <= m_Ball.m_catchframe) || (tmp_frame + 10 <= m_Ball.m_catchframe) )
							{
								m_bStop =true;
							}
						}
					}
				}

				//--펜스체크
				if(m_Ball.m_fenceframe != -1)
				{
					// m_bFence turns true only after replay has passed the recorded fence frame.
					if(m_Ball.m_frame > m_Ball.m_fenceframe)
						m_Ball.m_bFence = true;
				}
				
				// These judgments apply only while there is no judgment or just BOUND, so a play
				// already decided is not overwritten.
				if(GameManager.MatchManager.GetInstance().matchInfo.judgment <= 0 ||
					GameManager.MatchManager.GetInstance().matchInfo.judgment == EnumList.JUDGMENT_TYPE.BOUND)
				{
					if(m_Ball.m_bFoul == false)
					{
						if(m_Ball.m_fenceframe != -1)
						{
							if(m_Ball.m_bFence == true)
							{						
								// Ball_Trajectory set HOMERUN or GROUND when the precomputed path
								// cleared the fence; the judgment waits until replay reaches that
								// point.
								if(GameManager.MatchManager.GetInstance().m_nHitball_type == EnumList.HITBALL_TYPE.HOMERUN)
								{
									GameManager.MatchManager.GetInstance().Match_judgment_set(EnumList.JUDGMENT_TYPE.HOMERUN);
									m_bStop = true;
								}
								else if(GameManager.MatchManager.GetInstance().m_nHitball_type == EnumList.HITBALL_TYPE.GROUND)
								{
									GameManager.MatchManager.GetInstance().Match_judgment_set(EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE);
									m_bStop = true;
								}
							}
						}							
					}
					else if(m_Ball.m_bFoul == true)
					{
						//바운드 또는 펜스 통과시
						if(m_Ball.m_bBound == true || m_Ball.m_bFence == true || (m_Ball.m_fenceover != -1 && tmp_frame > m_Ball.m_fenceover) ||
								((baseBallManager.CBATTER().m_nHitting_result == 54 ||baseBallManager.CBATTER().m_nHitting_result == 47) && tmp_frame > 30) )
						{
							//파울, 파울홈런이면
							if(GameManager.MatchManager.GetInstance().m_nHitball_type == EnumList.HITBALL_TYPE.FOUL_LEFT ||	
							   GameManager.MatchManager.GetInstance().m_nHitball_type == EnumList.HITBALL_TYPE.FOUL_RIGHT||
							   GameManager.MatchManager.GetInstance().m_nHitball_type == EnumList.HITBALL_TYPE.FOULHOMERUN_LEFT||
							   GameManager.MatchManager.GetInstance().m_nHitball_type == EnumList.HITBALL_TYPE.FOULHOMERUN_RIGHT)
							{
								// A foul is judged only after the ball has bounced, reached the
								// fence, passed m_fenceover, or (for hitting results 54 and 47)
								// gone past frame 30. For those two results, replay then jumps to
								// its end time and the ball is flagged not to be shown.
								if(baseBallManager.CBATTER().m_nHitting_result == 54 || baseBallManager.CBATTER().m_nHitting_result == 47)
								{
									m_Ball.m_curTime = m_Ball.m_RunTime;
									m_bNoViewFoulBall = true;
								}
								
								//번트파울시 아웃카운트 증가
								if(m_Ball.m_bBunt == true && GameManager.MatchManager.GetInstance ().GetStrike() >= 2)
								{
									// A bunt foul with two strikes already counts as an out: the
									// out is added, its judgment is applied, and runner 0 is put
									// out.
									GameManager.MatchManager.GetInstance().Match_judgment_set(GameManager.MatchManager.GetInstance().Match_add_count (EnumList.COUNT_TYPE.OUT_HITTER_FOUL, false));
									
									baseBallManager.CRUNNER(0).Runner_Out();
								}
								else
									GameManager.MatchManager.GetInstance().Match_judgment_set(EnumList.JUDGMENT_TYPE.FOUL);
							}
						}
					}
				}
			}

			// Time stands still during hit stop, so the ball holds its frame.
			if(GameManager.MatchManager.GetInstance().m_bHitStop == false)
				m_Ball.m_curTime += Time.deltaTime;
			
			// Maps elapsed time onto the recorded frames. Example: m_RunTime 4.0 s, m_maxframe 200
			// and m_curTime 1.0 give frame 50.
			int calcFrame = (int)((m_Ball.m_curTime/m_Ball.m_RunTime)*m_Ball.m_maxframe);
			
			// While a key frame (bound, catch, fence, diving catch) still lies ahead, it caps the
			// jump, so replay lands on it even when a long step would skip it. Example: m_frame
			// 48, bound 49 and calcFrame 52 give 49. A key frame of -1 never caps.
			if(m_Ball.m_frame < m_Ball.m_boundframe)
			if(calcFrame > m_Ball.m_boundframe)
				calcFrame = m_Ball.m_boundframe;
			
			if(m_Ball.m_frame < m_Ball.m_catchframe)
			if(calcFrame > m_Ball.m_catchframe)
				calcFrame = m_Ball.m_catchframe;
			
			if(m_Ball.m_frame < m_Ball.m_fenceframe)
			if(calcFrame > m_Ball.m_fenceframe)
				calcFrame = m_Ball.m_fenceframe;

			if(m_Ball.m_frame < m_Ball.m_divingCatchframe)
			if( calcFrame > m_Ball.m_divingCatchframe)
				calcFrame = m_Ball.m_divingCatchframe;
			
			m_Ball.m_frame = calcFrame;
			
			if(m_Ball.m_frame > m_Ball.m_maxframe-1)
				m_Ball.m_frame = m_Ball.m_maxframe-1;
		}
		
		// The drop spot is hidden once the drawn frame is past the bound frame.
		if(m_bDropDraw == true)
		{
			if(m_Ball.m_boundframe < tmp_frame)
				setBallDropSpot(false);
		}
	}
	
	void Ball_Set_Resistance (BALL_TYPE _type)
	{
		switch(_type)
		{
			case BALL_TYPE.PITCHING:
				break;
			case BALL_TYPE.HIT:
				m_Ball._gravity    = 9.8f;
				m_Ball._air_resistance   = 1.0f;
				break;
		}
	}
	
	/// <summary>
	/// Loads the launch into a body: the start position is scaled by 200 into simulation units,
	/// velocity comes from _vx/_vy/_vz, and mass is 10. It also clears m_posT and the frame
	/// counters. bSimul false marks a real flight, which lets Ball_Trajectory record bound frames
	/// and fouls.
	/// </summary>
	public void InitializeBall(_RigidBody body)
    {
    	body.bSimul    = false;
        body.vPosition = m_Ball.vStartPos * 200;
        
        body.vVelocity.x   = m_Ball._vx;
        body.vVelocity.y   = m_Ball._vy;
        body.vVelocity.z   = m_Ball._vz;
     	
     	body.vForces.x   = 0.0f;
        body.vForces.y   = 0.0f;
        body.vForces.z   = 0.0f;
        
        body.dMass     = 10.0f;
        
        body.bColl  = false;
        body.bColl2 = false;
        
    	m_Ball.m_curTime = 0;
    	
    	m_Ball.m_maxframe = 0;
    	m_Ball.m_frame = 0;
    	m_Ball.m_catchframe = 0;
    	
    	m_Ball.m_posT.Clear();
    }
    
    /// <summary>
    /// Gives the ball to player index. The CATCHING state stops replay in FixedUpdate, the ball is
    /// hidden, and m_CatchDelayTime restarts at 0.
    /// </summary>
    public void Ball_catching(int index)
    {
    	m_bCatch = true;
    	m_Ball.m_CatchDelayTime = 0.0f;
    		
		m_nState = BALL_TYPE.CATCHING;
    	m_Ball.m_bThrowing = false;
    	
    	m_Ball.haveplayer = index;
    	m_Ball.m_catchplayer = EnumList.DEF_TYPE.NONE;
    	
    	setVisible(false);
    }
    
    /// <summary>
    /// Builds the force for one step. It starts from the body's velocity vector, adds drag opposite
    /// the motion of 0.25 × 0.5 × |v|² × 0.001 × _air_resistance, and subtracts 981 × mass in y.
    /// Example: |v| 1000 with resistance 0.998 gives about 125 of drag, and with mass 10 gravity
    /// contributes -9810.
    /// </summary>
    void CalcLoads_Ball(_RigidBody body)
    {
         Vector3 tmpForces;
         Vector3 tmpVelocity;
         Vector3 tmpAirResis;

         tmpForces.x   = body.vVelocity.x;
         tmpForces.y   = body.vVelocity.y;
         tmpForces.z   = body.vVelocity.z;
         
         tmpVelocity.x = body.vVelocity.x;
         tmpVelocity.y = body.vVelocity.y;
         tmpVelocity.z = body.vVelocity.z;
         
         // The length is taken before normalizing; a zero velocity normalizes to a zero vector,
         // which gives no drag direction.
         float length = tmpVelocity.magnitude;
         
         tmpVelocity.Normalize();
         
         tmpAirResis.x = -(tmpVelocity.x);
         tmpAirResis.y = -(tmpVelocity.y);
         tmpAirResis.z = -(tmpVelocity.z);
        
       float airDrag = 0.5f * (length*length) * 0.001f * m_Ball._air_resistance;
       
       // A contact flag from the previous step multiplies drag by 10 / _air_resistance, which
       // cancels that factor and leaves 0.005 × |v|² before the 0.25 scale. Clearing the flag
       // limits the boost to one evaluation.
       if(body.bColl == true)		// 바닥에 닿으면
       {
       		airDrag *= (10 / m_Ball._air_resistance);
       		body.bColl = false;
       }
       	
       if(body.bColl2 == true)		// 바운드에 닿으면
       {
       		airDrag *= (10 / m_Ball._air_resistance);
       		body.bColl2 = false;
       }
        
         tmpAirResis = tmpAirResis * 0.25f * airDrag;
         
         tmpForces.x += tmpAirResis.x;
         tmpForces.y += tmpAirResis.y;
         tmpForces.z += tmpAirResis.z;
         
         tmpForces.y -= 981 * body.dMass;
         
         body.vForces = tmpForces;
    }
    
	/// <summary>
	/// Advances _rBall by dt seconds, then applies the ground, fence and foul rules. Forces are
	/// evaluated twice: dv1 from the current velocity, then dv2 after dv1 is added to body. _rBall
	/// receives the average of the two, and its position then moves by the new velocity × dt.
	/// </summary>
	public void Ball_Trajectory(float dt)
    {    
        Vector3 accel;
        _RigidBody body = new _RigidBody();
        body = _rBall;
 
        CalcLoads_Ball(body);
        accel = body.vForces / body.dMass;
 
        Vector3 dv1 = accel * dt;
        body.vVelocity += dv1;
 
        CalcLoads_Ball(body);
        accel = body.vForces / body.dMass;
 
        Vector3 dv2 = accel * dt;
        Vector3 dv = (dv1 + dv2) / 2;
 
        _rBall.vVelocity += dv;
 
        Vector3 prevPos = _rBall.vPosition;
		
        _rBall.vPosition += _rBall.vVelocity * dt;
        
        
        //땅바닥 충돌
        if(_rBall.vPosition.y <= 30)
        {
        
       		// Ground is y 30 in simulation units, 0.15 in world units; the ball is clamped onto
       		// it.
       		_rBall.vPosition.y = 30;
       		
        	//첫 바운드 프레임 지정
            if(m_Ball.m_boundframe == -1)
            {
            	// The first ground touch of a real flight records the current time and step count
            	// as the bound time and frame; this is skipped while m_bThrowing or bSimul is set.
            	if(!m_Ball.m_bThrowing && _rBall.bSimul == false)
            	{
            		m_Ball.m_BoundTime = m_Ball.m_curTime;
            		m_Ball.m_boundframe = m_Ball.m_maxframe;
            	}
    		}
    		
        	//정지
            if(m_Ball._before_y <= 30)
            {
            	// The ball was already on the ground last step, so this is a rolling contact,
            	// which raises drag in the next force evaluation.
            	_rBall.bColl = true;
            }
            //바운드
            else
            {
            	// The ball came down from above, so it bounces: vertical speed reverses and scales
            	// by 0.4, horizontal by 0.64. Example: vy -1000 becomes 400 and vx 500 becomes
            	// 320.
            	_rBall.bColl2 = true;
				
				_rBall.vVelocity.y = -(_rBall.vVelocity.y * 0.5f * 0.8f);
				_rBall.vVelocity.x = (_rBall.vVelocity.x * 0.8f * 0.8f);
				_rBall.vVelocity.z = (_rBall.vVelocity.z * 0.8f * 0.8f);
       		}

        }
        
		//펜스 체크
		int fencechk = Field_fence_check(prevPos * 0.005f, _rBall.vPosition * 0.005f);

        //펜스충돌
		if(fencechk  >= 0 && m_Ball.m_curTime > 0.2f && m_Ball.m_fenceframe == -1)
		{
			// Only the first fence crossing after 0.2 s of flight counts. Field_fence_check works
			// in world units, so both positions are scaled by 0.005.
			m_Ball.m_fenceframe = m_Ball.m_maxframe;
			m_Ball.m_fenceTime = m_Ball.m_curTime;
			
			//펜스를 넘어갈 때
			if(fencechk >= 100)
			{
				if(get_BallType() == BALL_TYPE.HIT)
				{
					
					// When the ball clears the fence, the angle GetAngle returns from the origin
					// decides the call. Within ±45 degrees, a fair ball is a home run if it has
					// not bounced and GROUND if it has. Beyond 45 on either side, it is a foul
					// home run and m_bFoul is set.
					float angle = Util.Utility.GetInstance().GetAngle (Vector3.zero, _rBall.vPosition * 0.005f);
					
					if (!baseBallManager.CBALL().m_Ball.m_bFoul && angle >= -45 && angle <= 45)
					{
						if(m_Ball.m_boundframe == -1)
							GameManager.MatchManager.GetInstance ().m_nHitball_type = EnumList.HITBALL_TYPE.HOMERUN;
						else
							GameManager.MatchManager.GetInstance ().m_nHitball_type = EnumList.HITBALL_TYPE.GROUND;
					}
					else if(angle > 45 && angle <= 180)
					{
						GameManager.MatchManager.GetInstance ().m_nHitball_type = EnumList.HITBALL_TYPE.FOULHOMERUN_RIGHT;
						baseBallManager.CBALL().m_Ball.m_bFoul = true;
					}
					else if(angle < -45 && angle >= -180)
					{
						GameManager.MatchManager.GetInstance ().m_nHitball_type = EnumList.HITBALL_TYPE.FOULHOMERUN_LEFT;
						baseBallManager.CBALL().m_Ball.m_bFoul = true;
					}
				}
			}
			//펜스충돌
			else
			{
				m_Ball.m_fenceframe = m_Ball.m_maxframe;
				m_Ball.m_fenceTime = m_Ball.m_curTime;
				
				//첫 바운드 프레임 지정
	            if(m_Ball.m_boundframe == -1)
	            {
					// A fence hit also counts as the first bound if the ball has not touched the
					// ground yet.
					if(!m_Ball.m_bThrowing && _rBall.bSimul == false)
	            	{
	            		m_Ball.m_BoundTime = m_Ball.m_curTime;
            			m_Ball.m_boundframe = m_Ball.m_maxframe;
            		}
    			}

				// On a fence hit, the horizontal velocity is mirrored about the segment normal as
				// v - 2(v·n)n, then every component is halved. Example: for a segment along x, n
				// is (0, ±1), so vz 200 becomes -200 and then -100, while vx only halves.
				Vector2 AB = new Vector2(m_Fence[fencechk].x - m_Fence[fencechk + 1].x, m_Fence[fencechk].z - m_Fence[fencechk +1].z);
			  	Vector2 normalVec = new Vector2 (-AB.y, AB.x);
			  	normalVec.Normalize ();
			  	
				float Vdotn = _rBall.vVelocity.x * normalVec.x + _rBall.vVelocity.z * normalVec.y;
				
				_rBall.vVelocity.x = _rBall.vVelocity.x - normalVec.x * 2 * Vdotn;
				_rBall.vVelocity.z = _rBall.vVelocity.z - normalVec.y * 2 * Vdotn;
				
				_rBall.vVelocity.x *= 0.5f;
				_rBall.vVelocity.y *= 0.5f;
				_rBall.vVelocity.z *= 0.5f;
			}
		}
		
		//파울체크
		if(_rBall.bSimul == false && m_Ball.m_curTime > 0.2f)
		{
			// For a real hit, the foul check runs on the step of the first bounce (m_maxframe
			// still equals m_boundframe) or while z is no farther than Base_Position[1]. A
			// direction beyond ±45 degrees marks a foul on that side unless that side already has
			// a foul home run.
			if(get_BallType() == BALL_TYPE.HIT)
			{
				if(m_Ball.m_maxframe == m_Ball.m_boundframe || _rBall.vPosition.z*0.005f <= Data_Base.Database.Base_Position[1].z )
				{
					float angle2 = Util.Utility.GetInstance().GetAngle (Vector3.zero, _rBall.vPosition * 0.005f);
					
					
					if(angle2 > 45 && angle2 <= 180)
					{	
						if(GameManager.MatchManager.GetInstance().m_nHitball_type != EnumList.HITBALL_TYPE.FOULHOMERUN_RIGHT )
						{

							GameManager.MatchManager.GetInstance ().m_nHitball_type = EnumList.HITBALL_TYPE.FOUL_RIGHT;
							baseBallManager.CBALL().m_Ball.m_bFoul = true;
						}
					}
					else if(angle2 < -45 && angle2 >= -180)
					{
						if(GameManager.MatchManager.GetInstance().m_nHitball_type != EnumList.HITBALL_TYPE.FOULHOMERUN_LEFT )
						{
							GameManager.MatchManager.GetInstance ().m_nHitball_type = EnumList.HITBALL_TYPE.FOUL_LEFT;
							baseBallManager.CBALL().m_Ball.m_bFoul = true;
						}
					}
				}
			}
		}
    }
    
    /// <summary>
    /// Copies the stadium's fence points into m_Fence; m_Fence has 40 slots, so the stadium array
    /// must not be longer.
    /// </summary>
    public void FieldSetting(int index)
    {
		int i=0;

		m_Fence_Length = baseBallManager.BBMANAGER.m_stadiumFence.Length;
		
		for( i =0; i < m_Fence_Length; i++)
		{
			m_Fence[i] = baseBallManager.BBMANAGER.m_stadiumFence[i];
		}
    }
    
    void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
	}
	
	/// <summary>
	/// Tests the move from before to pos, in world x and z, against the segments from
	/// m_virtual_Fence_start up to m_virtual_Fence_end. A segment counts as crossed when both
	/// points lie alongside it on opposite sides of its line, and the last matching index wins. It
	/// returns that index, plus 100 if the ball is at or above the height stored in the segment's
	/// first point, or -1 when nothing is crossed.
	/// </summary>
	int Field_fence_check(Vector3 before, Vector3 pos)
    {
    	int   i;
        int   fence_collision = -1;
    
        i=m_virtual_Fence_start;
	    for(; i<m_virtual_Fence_end; i+=1)
        {
			// Each call returns -1 or 1 for the side of the segment's line, or 0 when the point is
			// not alongside the segment, so a 0 at either end rules the segment out.
			int front = collision_line_point1(m_Fence[i].x,  m_Fence[i].z, m_Fence[i+1].x,  m_Fence[i+1].z, pos.x, pos.z);
			int before1 = collision_line_point1(m_Fence[i].x,  m_Fence[i].z, m_Fence[i+1].x,  m_Fence[i+1].z, before.x, before.z);
			if(front != 0 && before1 != 0 && front != before1)
			{
				fence_collision = i;
			}
        }
        
        if(fence_collision >= 0)
        {
        	//넘어감
        	if(m_Fence[fence_collision].y <= pos.y)
        	fence_collision += 100;
        }
	
	    return fence_collision;
	}

	/// <summary>
	/// Side test for a point against segment p0–p1 in the x–z plane. result is the line equation:
	/// positive on one side, zero or negative on the other. The point must also lie between the
	/// perpendicular through p0 and one 6 units past p1, or 0 is returned. Example: segment
	/// (0,0)–(10,0): (5,2) gives result -20 and returns -1; (20,2) lies past 16 and returns 0.
	/// </summary>
	int collision_line_point1(float p0_x, float p0_y, float p1_x, float p1_y, float x, float y)
    {
        float a,b,c;
        float a1,b1,c1;

        float result;
        float result2;
        
        a = p1_y - p0_y;
        b = p0_x - p1_x;
        c = p1_x * p0_y - p0_x * p1_y;

		result = (a * x + b * y  + c);

        Vector2 a1_B1 = new Vector2((p1_x - p0_x), (p1_y - p0_y));
        a1_B1.Normalize();

        Vector2 normalVec = new Vector2(-(p1_y - p0_y), (p1_x - p0_x));
        normalVec.Normalize();

        float temp1 = normalVec.x  + p0_x;
        float temp2 = normalVec.y  + p0_y;

        a1 = temp2 - p0_y;
        b1 = p0_x - temp1;
        c1 = temp1 * p0_y - p0_x * temp2;

        result2 = (a1 * x + b1 * y  + c1);

        bool result2_result;

        // result2 here is the distance along the segment measured from p0, so it is non-negative
        // at or beyond p0.
        if(result2 >= 0)
            result2_result = true;
        else
            result2_result = false;

        p1_x = p1_x + (a1_B1.x * 6);
        p1_y = p1_y + (a1_B1.y * 6);

        float temp11 = normalVec.x  + p1_x;
        float temp22 = normalVec.y  + p1_y;

        // This line's coefficients run in the opposite orientation, so its value is non-negative
        // at or before the extended end; the two flags agree only inside the strip.
        a1 = p1_y - temp22;
        b1 = temp11 - p1_x;
        c1 = p1_x * temp22 - temp11 * p1_y;

        result2 = (a1 * x + b1 * y  + c1);

        bool result2_2_result;

        if(result2 >= 0)
            result2_2_result = true;
        else
            result2_2_result = false;

        if(result2_result == result2_2_result)
        {
            if(result <= 0.0) {
                return -1;
            }
            else if(result > 0.0) {
                return 1;
            }
        }

        return 0;
    }
    
    public BALL_TYPE get_BallType() {
        return m_nState;
    }
    
    public void set_BallType(BALL_TYPE _type) {
       m_nState = _type;
    }
    
    /// <summary>
    /// Computes a whole flight in advance for a hit or a throw. The launch vector becomes the
    /// initial velocity, and Ball_Trajectory runs in 0.02-second steps, each position going into
    /// m_posT in world units. The loop stops after m_LimitMaxframe steps or once the ball is on the
    /// ground with |vx| and |vz| both at most 100. m_RunTime keeps the simulated duration, and
    /// m_curTime is reset for replay.
    /// </summary>
    public void Ball_Set_PosData(BALL_TYPE _type, Vector3 _angle)
	{
		m_nState = _type;
		
		// Hits allow 700 steps (14 s). Throw types get 200 from Ball_force_setting_throw, and
		// other types keep the previous limit.
		if(_type == BALL_TYPE.HIT || _type == BALL_TYPE.HOMERUN_HIT)
			m_Ball.m_LimitMaxframe = 700;
		
		Ball_Set_Resistance(_type);
		
		// The _air_resistance assigned here is the value CalcLoads_Ball scales drag with during
		// the loop below.
		m_Ball._gravity    = 9.81f;
		m_Ball._air_resistance   = 0.998f;
		
		m_Ball._vx = _angle.x;
		m_Ball._vy = _angle.y;
		m_Ball._vz = _angle.z;
		
		InitializeBall(_rBall);
		m_Ball.m_posT.Add(_rBall.vPosition * 0.005f);
		
		// _before_y holds the previous step's height, which Ball_Trajectory uses to tell a bounce
		// from rolling.
		m_Ball._before_y = _rBall.vPosition.y;

        while (true)
        {
        	// Time advances before the step, so bound and fence times recorded inside
        	// Ball_Trajectory are the end of that step.
        	m_Ball.m_curTime += 0.02f;
        	Ball_Trajectory(0.02f);
        	
        	m_Ball._before_y = _rBall.vPosition.y;
        	
        	m_Ball.m_posT.Add(_rBall.vPosition * 0.005f);
        	
        	m_Ball.m_maxframe++;
        	
        	if(m_Ball.m_maxframe > m_Ball.m_LimitMaxframe)
        		break;
        		
        	if(_rBall.vPosition.y <= 30 && Mathf.Abs(_rBall.vVelocity.x) <= 100 && Mathf.Abs(_rBall.vVelocity.z) <= 100)
        	{
        		break;
        	}
        }
        
        m_Ball.m_RunTime = m_Ball.m_curTime;
        m_Ball.m_curTime = 0;
    }
    
    /*-------------------------------------------------------------
	* FunctionName		: Ball_XZangle_distance_FrameChecking
	*
	* Description		: 지정 거리까지 도달하는 프레임 수 계산 (시뮬레이션)
	*
	*--------------------------------------------------------------*/
	
	public int Ball_XZangle_distance_FrameChecking(float dis, float angleX, int defType, float _throw)
	{
		// Counts how many 0.02-second steps a throw needs to get farther than dis from the origin
		// in world units, without recording a path. It stops at 1000 steps with warning 2, or once
		// the ball rests on the ground. A result of 50 means about one second.
		int frame_num = 0;
		
		float crr_dis = 0.0f;
        
		//비공식 투구타입
		BALL_TYPE  ball_type =  (BALL_TYPE)( 2 +  baseBallManager.CDEFENDER(defType).getThrowType(angleX, dis)  -1);
		
		// The throw type is 1 plus the defender's getThrowType result; with _bSimul true, only the
		// launch vector and frame limit are set and no flight is recorded.
		Ball_force_setting_throw(ball_type, dis, angleX, _throw, true);
		
		// bSimul keeps bound frames and fouls from being recorded during the probe, and it stays
		// true until InitializeBall clears it on the next real flight.
		_rBall.bSimul = true;
		
		_rBall.vPosition = Vector3.zero;
		
		_rBall.vVelocity = m_Ball._saveForce;
     	
     	_rBall.vForces = new Vector3(0 , 0 , 0);
     	
     	_rBall.dMass     = 10.0f;
        
        _rBall.bColl  = false;
        _rBall.bColl2 = false;
    	
    	while (true) 
		{
			Ball_Trajectory(0.02f);
			frame_num ++;

			crr_dis = Util.Utility.GetInstance().vDistance(Vector3.zero, _rBall.vPosition * 0.005f);

			if(dis < crr_dis)
				break;
			
			if(frame_num > 1000)
			{
				GameManager.MatchManager.GetInstance().SetWarringDebug(2);
				break;
			}
			
			//속도가 거의 없으면 중단
			if(Mathf.Abs(_rBall.vVelocity.x) <= 100 && Mathf.Abs(_rBall.vVelocity.z) <= 100 && _rBall.vPosition.y <= 30)
			{
				break;
			}
		}

		return frame_num;
	}
	
	/// <summary>
	/// Turns ranges into a launch vector in m_Ball._saveForce: angleY is the elevation and angleX
	/// the direction in the x–z plane. Example with the field defaults: power 5000, angleX 150 and
	/// angleY 22 give y ≈ 1873 and horizontal ≈ 4636, so x ≈ -4015 and z ≈ 2318.
	/// </summary>
	void Ball_force_setting_detail (float _power_min , float _power_max , float _angleX_min , float _angleX_max , float _angleY_min , float _angleY_max)
	{
		float power_t, angleX_t, angleY_t;
		float power_xz;
		
		float powerMin_t = _power_min * 25;
		float powerMax_t = _power_max * 25;
		
		power_t = Random.Range(powerMin_t 	,	powerMax_t); 
		angleX_t = Random.Range(_angleX_min 	, 	_angleX_max); 
		angleY_t = Random.Range(_angleY_min 	, 	_angleY_max);
		
		if(balldebugData.bDebug == true)
		{
			power_t 	= balldebugData.power_rand;
			angleX_t 	= balldebugData.angleX_rand;
			angleY_t 	= balldebugData.angleY_rand;
		}
		else
		{
			balldebugData.power_rand = power_t;
			balldebugData.angleX_rand = angleX_t;
			balldebugData.angleY_rand = angleY_t;
		}
		
		// Received values win over the debug replay, and they are copied into balldebugData so a
		// later debug replay reuses them.
		if(baseBallManager.CBATTER().m_recvBattingFalg)
		{
			power_t 	= ballData_power;
			angleX_t 	= ballData_angleX;
			angleY_t 	= ballData_angleY;
			
			balldebugData.power_rand = power_t;
			balldebugData.angleX_rand = angleX_t;
			balldebugData.angleY_rand = angleY_t;
		}
		else
		{
			ballData_power 	= power_t;
			ballData_angleX = angleX_t;
			ballData_angleY = angleY_t;
		}
		
		m_Ball._saveForce.y = power_t * Mathf.Sin(angleY_t * Mathf.Deg2Rad);
		power_xz = power_t * Mathf.Cos(angleY_t * Mathf.Deg2Rad);
		
		m_Ball._saveForce.x = power_xz * Mathf.Cos(angleX_t * Mathf.Deg2Rad);
		m_Ball._saveForce.z = power_xz * Mathf.Sin(angleX_t * Mathf.Deg2Rad);
	}
	
	/// <summary>
	/// Same spherical conversion without randomness. Negative angles are moved into 0–360, which
	/// leaves sin and cos unchanged.
	/// </summary>
	void Ball_force_setting (float power, float angleX, float angleY) 
	{
		float power_xz;
		
		if(angleY < 0)
			angleY += 360;

		if(angleX < 0)
			angleX += 360;
		
		m_Ball._saveForce.y = power * Mathf.Sin(angleY * Mathf.Deg2Rad);
		power_xz = power * Mathf.Cos(angleY * Mathf.Deg2Rad);
		m_Ball._saveForce.x = power_xz * Mathf.Cos(angleX * Mathf.Deg2Rad);
		m_Ball._saveForce.z = power_xz * Mathf.Sin(angleX * Mathf.Deg2Rad);
	}
    
    
    //투구 
    
    void pitching_ballData_Setting(EnumList.CASTBALLTYPE type)
    {
    	// Loads the path points, spin cap and torque for a pitch type. NULL takes them from the
    	// PichingPath component found in the scene, and any other type reads
    	// m_BallData[(int)type]. All 30 slots are cleared first, so a source must have at most 30
    	// points.
    	m_Ball.m_type = type;
    	
    	//공의 궤적정보
    	if(type == EnumList.CASTBALLTYPE.NULL)
    	{
    		//현재 투수만 훈련 모드 궤적 사용
    		PichingPathData pitching_path_data = new PichingPathData();
    		PichingPath pitching_path = FindObjectOfType(typeof(PichingPath)) as PichingPath;
    		
    		pitching_path_data.data = pitching_path.Get_Pathpos();
    		
    		pitchingBall_BezierData_Count = pitching_path_data.data.Length;
    		System.Array.Clear(pitchingBall_BezierData, 0, 30);
    		System.Array.Copy(pitching_path_data.data, pitchingBall_BezierData, pitchingBall_BezierData_Count);
			
			pitchingBall_maxAngularVelocity = pitching_path.speed;
			
			pitchingBall_torque = pitching_path.rotation;
    	}
    	else
    	{
    		pitchingBall_BezierData_Count = Data_Base.Database.GetInstance().m_BallData[(int)type].data.Length;
    		System.Array.Clear(pitchingBall_BezierData, 0, 30);
    		System.Array.Copy(Data_Base.Database.GetInstance().m_BallData[(int)type].data, pitchingBall_BezierData, pitchingBall_BezierData_Count);
    	
			pitchingBall_maxAngularVelocity = Data_Base.Database.GetInstance().m_BallData[(int)type].maxAngularVelocity;
			
			pitchingBall_torque = Data_Base.Database.GetInstance().m_BallData[(int)type].torque;
    	}
    }
    
    /// <summary>
    /// Turns the loaded points into world positions for this pitch, changing them in place, so
    /// pitching_ballData_Setting must reload them before every pitch. Points after the first are
    /// scaled by the movement factor and mirrored in x when the hand is not 0. Each point is then
    /// placed by its z: 0.45 maps to endPos and 18.4 to initPos, with x and y offsets added on top
    /// of the straight line between them.
    /// </summary>
    void pitching_Balldata_Update ()
    {
    	float off_batTouch = 0.1f;
    	float off_pitTouch = 0.1f;
    
    	Data_Base.PitcherInfo pitcherInfo = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
    	
    	baseBallManager.BBMANAGER.m_catcherColl.GetComponent<BoxCollider>().enabled = true;
    	
    	//홈런배틀 아닐때
    	if(GameManager.MatchManager.GetInstance().matchInfo.type != EnumList.MATCH_TYPE.HOMERUN_BATTLE)
    	{
			// Outside a home run battle, both offsets are potential 12 of batter and pitcher
			// divided by 100. Example: movement 1.0 with potentials 20 and 30 gives 1.5. In a home
			// run battle, both offsets stay at 0.1.
			off_batTouch = GameManager.MatchManager.GetInstance().Match_Get_NowBatter().getPotential(12) / (float)100;
    		off_pitTouch = pitcherInfo.getPotential(12)/ (float)100;
		}
    	
    	float movement_h = baseBallManager.CPITCHER().m_pitchingBall.movement + off_batTouch + off_pitTouch;
    	float movement_v = baseBallManager.CPITCHER().m_pitchingBall.movement + off_batTouch + off_pitTouch;
    	
    	Vector3 initPos;
    	
    	// A pitcher with form above 0 starts from a special-form entry; others start from the
    	// normal table, which has three motion entries per hand.
    	if(pitcherInfo.form > 0)
    	{	
    		initPos = Data_Base.SpecialFormData.GetInstance().m_vPitchingBallStart_Sp[pitcherInfo.form];
    	}
    	else
    	{
			initPos = Data_Base.SpecialFormData.GetInstance().m_vPitchingBallStart_No[baseBallManager.CPITCHER().m_cMotion + 3 * baseBallManager.CPITCHER().m_nHand];
		}
		
		baseBallManager.CPITCHER().m_ThrowEff.gameObject.SetActive(true);
		baseBallManager.CPITCHER().m_ThrowEff.position = initPos;
			
		transform.position = initPos;
		// The target is a fixed point shifted by distance, the same offset the strike tests read.
		Vector3 endPos = new Vector3(0 , 0.67f , 0.45f);
		endPos += distance;
		
    	for(int i=0; i<pitchingBall_BezierData_Count; i++)
    	{
    		if(i>0 && i < pitchingBall_BezierData_Count)
    		{
    			//left
    			if(baseBallManager.CPITCHER().m_nHand == 0)
					pitchingBall_BezierData[i].x = 1 * pitchingBall_BezierData[i].x * movement_h;
				//right
				else
					pitchingBall_BezierData[i].x = -1 * pitchingBall_BezierData[i].x * movement_h;
    			
				pitchingBall_BezierData[i].y = pitchingBall_BezierData[i].y * movement_v;
    		}
    		
			// Example: a point at z 18.4 gets factor 1 and lands on initPos plus its offset; z
			// 9.425 gets 0.5, halfway between endPos and initPos.
			pitchingBall_BezierData[i].x = pitchingBall_BezierData[i].x + endPos.x + ((pitchingBall_BezierData[i].z-0.45f) / (18.4f-0.45f)) * (initPos.x-endPos.x);
			pitchingBall_BezierData[i].y = pitchingBall_BezierData[i].y + endPos.y + ((pitchingBall_BezierData[i].z-0.45f) / (18.4f-0.45f)) * (initPos.y-endPos.y);
			pitchingBall_BezierData[i].z = endPos.z + (initPos.z-endPos.z) / (18.4f-0.45f) * (pitchingBall_BezierData[i].z-0.45f);
    	}
    }
    
    //투구 속도 구함
    void pitching_Ball_speed()
    {
    	// Speeds below 40 are replaced by 120 before use.
    	if(baseBallManager.CPITCHER().m_pitchingBall.ballspeed < 40)
    		baseBallManager.CPITCHER().m_pitchingBall.ballspeed = 120;
    	
		// Flight time is 18.4 divided by the speed after ×1000/3600, then scaled by
		// ballspeed_virtual. Example: 144 becomes 40 per second, giving 0.46 s before that factor.
		m_Ball.m_speed = baseBallManager.CPITCHER().m_pitchingBall.ballspeed;

		//투구속도에 따른 투구 궤적의 시간을 구함
		m_Ball.m_moveToTime = 18.4f / (m_Ball.m_speed*1000.0f/3600.0f) * baseBallManager.CPITCHER().m_pitchingBall.ballspeed_virtual;
    }
    
    /// <summary>
    /// Prepares a pitch: sets PITCHING, loads the path data and computes the duration.
    /// PitchingBall_start must follow, because only it creates pitchingTween, which FixedUpdate
    /// polls.
    /// </summary>
    public void pitching_Set_PosData(EnumList.CASTBALLTYPE ballType)
	{
		m_nState = BALL_TYPE.PITCHING;
		
		pitching_ballData_Setting(ballType);
		
		pitching_Ball_speed();
		
		m_bPitchball = false;
	}
	
	/*-------------------------------------------------------------
	* FunctionName		: PitchingBall_start
	*
	* Description		: 투구 궤적 생성
	*
	*--------------------------------------------------------------*/
	
	public void PitchingBall_start()
	{
		// Builds the world path, then tweens the ball along it over m_moveToTime, moves the
		// strike-zone marker to distance in the same time, and spins the ball. The frame fields
		// are reset because frame replay is not used while PITCHING.
		setVisible(true);
		
		m_Ball.m_maxframe = 60;
		m_Ball.m_frame = 0;
		m_Ball.m_curTime = 0;
		
		//투구궤적
		pitching_Balldata_Update();
		
		//투구시작
		GoSpline pitch_spline = new GoSpline(pitchingBall_BezierData);
		pitchingTween = Go.to(transform, m_Ball.m_moveToTime, new GoTweenConfig().positionPath(pitch_spline));
		
		// 공
	   	Go.to(GameManager.MatchManager.GetInstance().s_strikezone.m_ball_tween_pos.transform, m_Ball.m_moveToTime, new GoTweenConfig().localPosition(distance));
	    
		// 공회전
		rigidbody.maxAngularVelocity = pitchingBall_maxAngularVelocity;
		
		// For hand 1, the torque is applied with z negated.
		if(baseBallManager.CPITCHER().m_nHand == 1)
			rigidbody.AddTorque(pitchingBall_torque.x , pitchingBall_torque.y , (pitchingBall_torque.z) * -1);
		else
			rigidbody.AddTorque(pitchingBall_torque);
		
		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF06);
	}
	
	/*-------------------------------------------------------------
	* FunctionName		: Ball_isPitchBall
	*
	* Description		: 볼이 투구인지 체크
	*
	*--------------------------------------------------------------*/
    public bool Ball_isPitchBall()
    {
    	return m_bPitchball;
    }
	
	/*-------------------------------------------------------------
	* FunctionName		: Ball_isStrike
	*
	* Description		: 볼이 스트라이크인지 체크
	*
	*--------------------------------------------------------------*/
    public bool Ball_isStrike()
    {
    	// A strike is any offset within 0.4 in both x and y. Ball_isDistantBall uses a 0.56 box,
    	// so an offset of x 0.5 is neither a strike nor distant.
    	bool res = false;
    	
    	float posX = 0.4f;
		float posY = 0.4f;
    	
    	if(Mathf.Abs(distance.x) <= posX && Mathf.Abs(distance.y) <= posY)
    	{
    		res = true;
    	}
    	
    	return res;
    }
	
	/*-------------------------------------------------------------
	* FunctionName		: Ball_isDistantBall
	*
	* Description		: 볼이 스트라이크존 밖인지 체크
	*
	*--------------------------------------------------------------*/
    public bool Ball_isDistantBall()
    {
    	bool res = true;
    	
    	float posX = 0.56f;
		float posY = 0.56f;
		
    	if(Mathf.Abs(distance.x) <= posX && Mathf.Abs(distance.y) <= posY)
    	{
    		res = false;
    	}
    	
    	return res;
    }
    
	public float GetPosZ(){
		return m_transform.position.z;
	}

	public float GetPosZ_Bound(){
		// Needs a recorded bound frame; -1 is not a valid index.
		return m_Ball.m_posT[m_Ball.m_boundframe].z;
	}

    public void setVisible(bool flag)
    {
    	// m_Visible is the flag setBallEffect checks.
    	m_Visible = flag;
		
		ballMeshRenderer.enabled = flag;
		
		shadowMeshRenderer.enabled = flag;
		
		m_outLine.SetActive(flag);
    }
    
    public void setBallEffect(bool _flag)
    {
   		// Calls made while the ball is hidden are ignored, so the effect keeps its last state.
   		if(m_Visible == true)
    				m_ballEffect.SetActive(_flag);
    }
    
    public void setBallShadow(bool flag)
    {
    	shadow.gameObject.SetActive(flag);
    }
    
    
    /*-------------------------------------------------------------
	* FunctionName		: setBallDropSpot
	*
	* Description		: 볼 인식 비콘
	*
	*--------------------------------------------------------------*/
    public void setBallDropSpot(bool flag)
    {
    	// When shown, the marker starts at the first bounce point moved against the wind by wind ×
    	// m_boundframe × a step size. It then tweens to the true bounce point over m_boundframe ×
    	// 0.02 s, the simulated time to that bounce. Example: bound frame 100 gives step 0.0025,
    	// so wind x 2 starts it 0.5 toward negative x, with a 2 s tween.
    	m_bDropDraw = flag;
    	ballSpot.gameObject.SetActive(flag);
    
    	if(m_bDropDraw == true)
    	{
			Vector3 ball_fallPos = new Vector3(m_Ball.m_posT[m_Ball.m_boundframe].x, 0.1f, m_Ball.m_posT[m_Ball.m_boundframe].z);
			
			float pos_offset = 0;
			
			if(m_Ball.m_boundframe >110)
				pos_offset = 0.005f;
			else if(m_Ball.m_boundframe > 70)
				pos_offset = 0.0025f;
			else
				pos_offset = 0.001f;
			
			ballSpot.position = new Vector3(m_Ball.m_posT[m_Ball.m_boundframe].x - GameManager.MatchManager.GetInstance().matchInfo.m_Wind.x * m_Ball.m_boundframe * pos_offset, 0.1f, m_Ball.m_posT[m_Ball.m_boundframe].z - GameManager.MatchManager.GetInstance().matchInfo.m_Wind.z * m_Ball.m_boundframe * pos_offset);
			Go.to( ballSpot, m_Ball.m_boundframe*0.02f, new GoTweenConfig().position(ball_fallPos) );
		}
    }
    
    // 투구 타입에 따른 힘 세팅
    public void Ball_force_setting_throw(BALL_TYPE type , float dis , float angleX, float _throw, bool _bSimul = false)
	{
		// Sets the launch for a throw. angleY, passed as the power, is 7000 + (_throw - 50) × 15,
		// and the direction is 90 - angleX, so angleX 0 points along +z. Elevation depends on the
		// type. Example: THROW_INF with dis 45 and _throw 60 gives 6 degrees at power 7150. Types
		// not listed keep elevation 10 and the previous frame limit.
		rigidbody.useGravity = false;
		
		float angleY = 7000;
		float angleYStatus = 10;
		
		// 속도 낮게
		if(type == BALL_TYPE.THROW_INF || type == BALL_TYPE.THROW_REPLAY)
		{
			angleYStatus = 3 + dis / 15;
			m_Ball.m_LimitMaxframe = 200;
		}
		// 빠르게
		else if(type == BALL_TYPE.THROW_OUTF_FAST)
		{
			angleYStatus = 3 + dis / 15;
			m_Ball.m_LimitMaxframe = 200;
		}
		// 커트치기
		else if(type == BALL_TYPE.THROW_OUTF)
		{
			// Example: dis 60 with _throw 70 gives 10 + 0.12 - 1 = 9.12 degrees; a higher _throw
			// lowers the arc.
			angleYStatus = angleYStatus + dis / 500 + (50 - _throw) *0.05f;
			m_Ball.m_LimitMaxframe = 200;
		}
		
		angleY = angleY + (_throw - 50) *15;
		
		Ball_force_setting(angleY , 90 - angleX,  angleYStatus);
		
		if(!_bSimul)
			Ball_Set_PosData(type, m_Ball._saveForce);
	}
}
