/*
 * Runs the pitcher character in a match: it plays the pitcher's animations, reads the player's
 * location, pitch-type and gauge input, or picks the location, pitch type and power for the AI,
 * and hands the result to the ball, batter and match-manager singletons. Change_State does the
 * entry work for each EnumList.PITCHING_STATE. StateUpdate, called from Update every frame, times
 * the transitions and starts the ball once PitchingEvent has set m_bPitching_Event. A human pitch
 * goes through choose_ball_init, SetArsenalTouch, the gauge that FixedUpdate fills, and
 * PitchingCallBack, while the AI branch of Change_State chooses everything itself. Both paths end
 * in Set_NowPitcher_PitchBall, which builds m_pitchingBall from the current pitcher's stats and
 * database parameters. Fields such as m_throw_power, m_Pitching_Type, m_nTouchArsenal and the
 * ball's distance are shared between these steps, so the order of the calls matters.
 */
using UnityEngine;

public class PitcherCtrl : MonoBehaviour {
	/// <summary>
	/// Index 0 or 1, chosen by m_nHand, is sampled as a release point in the debug routines. Index
	/// 2 anchors the icon effect and the emoticon, and index 9 places the shadow, so the array
	/// needs at least ten entries.
	/// </summary>
	public Transform[] m_tPitchingBall; // 투구자세
	/// <summary>
	/// Two gloves. SetHand activates entry 0 when m_nHand is 0 and entry 1 otherwise, and always
	/// turns both off first.
	/// </summary>
	public GameObject[] m_Glove; // 투수 글러브
	/// <summary>
	/// Entry 0 takes the uniform texture, 1 the cap texture, 2 the face atlas and 3 the hand atlas,
	/// so at least four renderers are required.
	/// </summary>
	public SkinnedMeshRenderer[] skinrenderer; // 투수 텍스쳐

	public GameObject m_IconEff; // 구속,커맨드,회전류 투구시 표시되는 이펙트
	public GameObject m_Emoticon; // 감정 표현 이모티콘
	public Transform m_shadow; // 그림자

	public Transform m_ThrowEff; // 투구 이펙트
	
	/// <summary>
	/// Even entries receive the uniform texture in Change_TeamImage and odd entries the face
	/// texture and offset in setFace. ApplyPlayerBody switches them on in pairs.
	/// </summary>
	public GameObject[] m_playerBody; // 유니폼 본체, 티셔츠 distinct 처리용

	/// <summary>
	/// The stride between body groups in m_playerBody. ApplyPlayerBody activates only the first two
	/// entries of the chosen group.
	/// </summary>
	public int m_CountBodiesEachGroup;

	// 상태 hash캐싱 변수 
	static int IdleState = Animator.StringToHash ("Pit Layer.Idle");
	static int PitchingState = Animator.StringToHash ("Pit Layer.Pitching");

	/// <summary>
	/// A per-mille strike chance indexed [strikes, balls] by Get_StrikeBall. Its three rows by four
	/// columns cover 0–2 strikes and 0–3 balls. For example, 1 strike and 2 balls reads 750, a 75%
	/// strike chance.
	/// </summary>
	static short[,] StrikeBall_Per = new short[,] { { 650, 750, 800, 400 }, { 550, 600, 750, 600 }, { 400, 500, 700, 500 } };
	/// <summary>
	/// The centres of a 3×3 grid as (x, y), numbered row by row from (-0.4, -0.4), with 4 as the
	/// middle cell. Set_Pitching_Course classifies a location into the same numbering, and
	/// Get_PitchingPoint adds an offset to one of these centres.
	/// </summary>
	static float[,] StrikeZonel_point = new float[,] { { -0.4f, -0.4f }, { 0f, -0.4f }, { 0.4f, -0.4f }, { -0.4f, 0f }, { 0f, 0f }, { 0.4f, 0f }, { -0.4f, 0.4f }, { 0f, 0.4f }, { 0.4f, 0.4f } };

	/// <summary>
	/// Filled by Init. Update does nothing while it is still null.
	/// </summary>
	[HideInInspector]public Animator am;                          // 애니메이터 담고 있을 변수
	/// <summary>
	/// Refreshed from layer 0 once per Update. The three animation getters below return this cached
	/// snapshot rather than querying the Animator.
	/// </summary>
	private AnimatorStateInfo currentBaseState;                     // Animator 상태 변수	
	
	// UI 사용 변수
	[HideInInspector]public LocationPointInfo 	ui_pitchingPoint; // 제구점 찍을 화면
	[HideInInspector]public ArsenalInfo 		ui_pitchingArsenal; // 구종 보여줄 화면(아래 5가지)
	[HideInInspector]public UIpitgtageInfo		ui_pitchingGage; // 게이지 관련 화면(아래 2가지)
	
	// 투수 객체
	[HideInInspector]public Transform m_transform; // 투수 객체
	/// <summary>
	/// Written at the end of Change_State, or early in the PITCHING_AI branch when the match is
	/// already in HOLDRUN.
	/// </summary>
	[HideInInspector]public EnumList.PITCHING_STATE m_nState; // 현재 투수 상태
	/// <summary>
	/// Reset to zero by every Change_State. It accumulates only in the SIGN and PITCHING states,
	/// where StateUpdate compares it with 0.1 s and 1.7 s.
	/// </summary>
	public float m_time; // 공 던지는 타임 처리
	public int m_cMotion; // 투구폼
	/// <summary>
	/// 0 or 1, taken from the pitcher's hand1 (up to 6 gives 0). It selects the glove, the animator
	/// "hand" value and the release bone.
	/// </summary>
	public int m_nHand; // 방향
	public int m_skinColor; //피부색
	
	public bool m_bLocationTouch;
	public bool m_bArsenalTouch; // 구종 리스트 선택(Drag)
	/// <summary>
	/// -1 means no slot is selected. Otherwise it is a slot in m_ballIndex, which PitchingCallBack
	/// reads to find the pitcher's ball index.
	/// </summary>
	public int m_nTouchArsenal; // 구종 리스트 선택(Touch)
	/// <summary>
	/// One flag per arsenal button slot. choose_ball_init clears all six before filling them, so a
	/// slot holds at most one pitch.
	/// </summary>
	public bool[] m_bArsenalflag; // 구종 리스트 사용여부
	public int[] m_ballIndex; // 구종별 가지고있는 구종 체크
	
	/// <summary>
	/// While true in the CHOOSE state, FixedUpdate fills the gauge and checks for release or
	/// overshoot.
	/// </summary>
	public bool m_bThrowgage; // 투구 게이지 상태
	private RuntimeAnimatorController myController;
	
	/// <summary>
	/// Filled by Set_NowPitcher_PitchBall. Its type is what the ball's pitching_Set_PosData
	/// receives in the non-debug paths.
	/// </summary>
	public Data_Base.stPitchingBall m_pitchingBall; // 현재 투수 공
	/// <summary>
	/// 0 by default, 1 shows the icon effect when the pitch is thrown, and 3 marks a wild pitch. It
	/// is also passed to the stamina update.
	/// </summary>
	public int m_Pitching_Type; // 투구,볼 결정
	public int m_Pitching_ballIndex; // 구종 결정
	/// <summary>
	/// Gauge value clamped to 100, which becomes the pitching power handed to
	/// Set_NowPitcher_PitchBall.
	/// </summary>
	public float m_throw_power; // 투수 파워
	/// <summary>
	/// Rises at the same rate as m_throw_power but is never clamped. Once it passes 100 -
	/// m_minus_power the throw is forced as an overshoot.
	/// </summary>
	public float m_throw_power2; // 투수 파워2
	/// <summary>
	/// The stamina deficit in percent, set by pitching_Ready. It lowers the gauge's overshoot point
	/// and gates the perfect check.
	/// </summary>
	public float m_minus_power;

	/// <summary>
	/// m_bThrowing and m_bPitching_Event form a handshake. PitchingEvent raises the event flag, and
	/// StateUpdate launches the ball once, sets m_bThrowing and clears the event.
	/// </summary>
	public bool m_bThrowing; // 투구중인지 체크하는 변수
	public bool m_bPitching_Event;
	/// <summary>
	/// Set to 1 by PitchingCallBack only when the release falls inside the perfect window, and
	/// reset to 0 at the start of every callback.
	/// </summary>
	public int m_PerfectPitching; // 파워,제구 게이지 완벽성공 체크

	/// <summary>
	/// These three values override the AI's pickoff, mistake and pitch-type choices only when
	/// m_bPit_debug is true and the value is 0 or more.
	/// </summary>
	public int m_Cheat_Pit_pickoff = -1; // 견제 display
	public int m_Cheat_Pit_pitError = -1; // 컨트롤 하지 못한 볼 display
	public int m_Cheat_Pit_ballindex = -1; // 구종 체인지 display
	/// <summary>
	/// Width of the perfect window in gauge percent: 7 by default, 14 on difficulty 2, and 20 after
	/// tutorial 17 is shown.
	/// </summary>
	public float m_fPerfectTutoZone; //게이지바 완벽 구간 크기
	public bool m_bbSteal; //도루를 시도했는가 

	/// <summary>
	/// Lets setVisble move the pitcher only when visibility actually changes.
	/// </summary>
	private bool m_bVisible;
	
	public bool m_bTuto;
	
	public bool m_bPit_debug;

	/// <summary>
	/// Finds the three pitching UI panels by object name and hides each one that exists. A panel
	/// that is not found leaves its field null. Of the later uses, only the READY state and
	/// tutoPitchingReset check ui_pitchingGage for null.
	/// </summary>
	public void Awake() {
		GameObject tmpObj = GameObject.Find("ui_pitchingArsenal");
		if( tmpObj != null )
		{
			ui_pitchingArsenal = tmpObj.GetComponent<ArsenalInfo>();

			ui_pitchingArsenal.setVisible(false);
		}
		
		tmpObj = GameObject.Find("ui_selPitchingPoint");
		if( tmpObj  != null )
		{
			ui_pitchingPoint = tmpObj.GetComponent<LocationPointInfo>();
			
			ui_pitchingPoint.setVisible(false);
		}
		
		tmpObj = GameObject.Find("ui_pitchingGage");
		if( tmpObj  != null )
		{
			ui_pitchingGage = tmpObj.GetComponent<UIpitgtageInfo>();
			
			ui_pitchingGage.setVisible(false);	
		}
	}
	
	void Start() {
		Init();
	}
	/// <summary>
	/// Runs its setup only while am is null, so a second call, such as the one Change_TeamImage
	/// makes when am is missing, changes nothing. myController keeps the base controller so that
	/// SpecialLoad can always build an override on top of it.
	/// </summary>
	public void Init() {
		if( am == null )
		{
			am = gameObject.GetComponent<Animator> ();
			myController = am.runtimeAnimatorController;


			m_nHand = 0;
			
			m_bArsenalflag = new bool[6];
			m_ballIndex = new int[6];
			
			m_PerfectPitching = 0;
			// Difficulty 2 doubles the perfect zone from 7 to 14 gauge points.
			m_fPerfectTutoZone = 7f; // 말도안되게 잘 쳤을때
			if (Util.Utility.G_GetInt(GameManager.MatchManager.GetInstance().matchInfo.m_difficulty) == 2) {
				m_fPerfectTutoZone = 14f; // 보통난이도
			}
			
			m_transform = transform;
			
			m_pitchingBall.Clear();
		}
	}

	/// <summary>
	/// Prepares the current pitcher: it loads any special form, sets the hand and motion from
	/// hand1, resets the mental value of the given slot, and on the first call scales stamina by
	/// the weather factor.
	/// </summary>
	public void Pitcher_initialize(int type, bool _bfrist = false) {
		 Data_Base.PitcherInfo pPit = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();

		// Needs am to be set already, because it writes animator parameters and may replace the
		// controller.
		SpecialFormManager ();

		if (pPit.hand1 <= 6) {
			m_nHand = 0;
		}
		else {
			m_nHand = 1;
		}
		SetHand ();

		// Example: hand1 = 8 gives m_nHand 1 and motion (8 - 4) % 3 = 1, and hand1 = 5 gives hand
		// 0 and motion 1.
		m_cMotion = (pPit.hand1 - 4) % 3;
		am.SetFloat ("PitchingType", m_cMotion);

		if (GameManager.MatchManager.GetInstance().matchInfo.type_sub != EnumList.MATCH_SUBTYPE.AUTO)
		{
			baseBallManager.CDEFENDER (EnumList.DEF_TYPE.P).Change_Setting ();
		}
		
		GameManager.MatchManager.GetInstance().matchInfo.Mental[type] = 0f;
		
		GameManager.MatchManager.GetInstance().bPitWeather_view = false;

		if( _bfrist )
		{
			int weather = GameManager.MatchManager.GetInstance().matchInfo.m_Weather;

			// Applied only when _bfrist is true, so the weather multiplier does not compound on
			// later initialisations.
			pPit.current_stamina[1] *= Data_Base.Database.GetInstance().DB_Get_Weather(weather, pPit.weather);

			pPit.Get_CurrentStamina(-1);
		}
	}
	
	/// <summary>
	/// Each frame the shadow is moved under bone 9, then the animator state is cached before
	/// StateUpdate so that the state logic and the getters see the same snapshot.
	/// </summary>
	void Update() {
		if(am == null){
			return;
		}
		
		// The shadow keeps the bone's x and z but sits 0.01 above the pitcher's own height.
		m_shadow.position = new Vector3(m_tPitchingBall[9].position.x, 0.01f+m_transform.position.y, m_tPitchingBall[9].position.z);
		
		currentBaseState = am.GetCurrentAnimatorStateInfo(0);

		StateUpdate();
		Updata_IconEffect();

		Update_Emoticon(); // 감정 표현 이모티콘
	}

	// 투구 게이지 업데이트
	void FixedUpdate() {
		// Time.deltaTime inside FixedUpdate returns the fixed step, so the gauge rises 75 points
		// per second and reaches 100 in about 1.33 s while the touch is held.
		if (m_bThrowgage == true && m_nState == EnumList.PITCHING_STATE.CHOOSE) {
			if (m_bArsenalTouch == true) {
				m_throw_power += Time.deltaTime * 75f;
				m_throw_power2 += Time.deltaTime * 75f;

				if (m_throw_power >= 100f) {
					m_throw_power = 100f;
				}

				ui_pitchingGage.setGage(0, m_throw_power * 0.01f);
			}

			// Overshoot: with m_minus_power = 20, the forced throw happens once m_throw_power2
			// passes 80, about 1.07 s after the press. Releasing earlier, with a slot selected,
			// takes the normal path.
			if (m_throw_power2 > 100f - m_minus_power) {
				PitchingCallBack(1);
			}
			else if (m_nTouchArsenal > -1 && m_bArsenalTouch == false) {
				PitchingCallBack(0);
			}
		}
	}
	
	// 계산 사용
	private int debug_state = 10;
	private int debug_form = 0;
	private Vector3[] debug_vecPos = new Vector3[100];
	/// <summary>
	/// Steps through pitching types, one debug_form per cycle. State 0 sets the hand and type,
	/// state 1 plays the pitching state frozen at the stored timing, and state 2 records a point
	/// near the release bone and moves to the next form.
	/// </summary>
	public void UpdataDebug_noaml() {

		if (debug_state == 0) {
			// 1( 준비 하는 상태)
			am.SetFloat("specialForm", 0); // 폼 1
			// Forms 0–2 use hand 0 with types 0–2. Later forms use hand 1 with type debug_form -
			// 3.
			if (debug_form < 3) {
				m_nHand = 0;
				am.SetFloat ("PitchingType", debug_form); // 투구 타입
			} else {
				m_nHand = 1;
				am.SetFloat ("PitchingType", debug_form-3); // 투구 타입
			}
			debug_state = 1;
			SetHand ();
		}else if(debug_state >= 10) {
			debug_state++;
			if( debug_state>20){
				debug_state = 0;
			}
			setVisble (true);
		} else if (debug_state == 1 ) {
			am.Play(PitchingState,0, Data_Base.SpecialFormData.GetInstance().m_fPitcherTiming[0]);
			// Speed 0 holds the pose at the requested normalized time, so the point sampled on the
			// next call comes from that frame.
			am.speed = 0f;
			debug_state = 2;
		} else if (debug_state == 2) {
			// TransformPoint turns the local offset (-0.1, 0, 0) on the hand bone into a world
			// position.
			debug_vecPos[debug_form] = m_tPitchingBall[m_nHand].TransformPoint(-0.1f,0,0);
			debug_state = 0;
			debug_form++;
			if( debug_form >= 33 ){
				debug_state = 3;
			}
		} else if (debug_state == 3){
			string test = string.Empty;
			for(int i=0; i< 90; i++ ){
				test += debug_vecPos[i];
			}
			debug_state= 4;
		}
		
	}

	// 계산 사용
	public void UpdataDebug() {
		if (debug_state == 0) {
			// 1( 준비 하는 상태)
			DebugPitPosGet();
			debug_state = 1;
			// Forms 65 and above use hand 1, and form 87 is set back to 0 as the existing note
			// states.
			m_nHand = debug_form >=65 ?1:0;
			m_nHand = debug_form == 87 ?0:m_nHand; // 기본 웨스트9형(1일 경우)을 때문에 왼손으로 고정
			SetHand ();
		}else if(debug_state >= 10) {
			debug_state++;
			if( debug_state>20){
				debug_state = 0;
			}
			setVisble (true);
		} else if (debug_state == 1 ) {
			am.Play(PitchingState,0, Data_Base.SpecialFormData.GetInstance().m_fPitcherTiming[debug_form]);
			am.speed = 0f;
			debug_state = 2;
		} else if (debug_state == 2) {
			debug_vecPos[debug_form] = m_tPitchingBall[m_nHand].TransformPoint(-0.1f,0,0);
			debug_state = 0;
			debug_form++;
			if( debug_form >= 33 ){
				debug_state = 3;
			}
		} else if (debug_state == 3){
			string test = string.Empty;
			for(int i=0; i< 90; i++ ){
				test += debug_vecPos[i];
			}
			debug_state= 4;
		}

	}
	
	// 투구 상태에서 무조건 실행되는 부분
	private void PitchingEvent() {
		m_bPitching_Event = true;
		am.SetBool("isPitching", false);
		// 타자 연결
		baseBallManager.CBATTER().am.SetBool("isReady", true);

		baseBallManager.CBATTER().Swing_reset();

		// 투구 개수 회복
		baseBallManager.CPITCHER().Set_Pitcher_stamina( GameManager.MatchManager.GetInstance().Match_Get_NowPitcher(), EnumList.STACHANGE_TYPE.CONSUME );
		GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER
			,GameManager.MatchManager.GetInstance().Match_Get_DefOrder().PitcherCurrentIdx
			,EnumList.RECORDING.PITCHER_P
			,GameManager.MatchManager.GetInstance().Match_Get_DefTeamType()
			,2
			);
  
		// 투수 판단 active 
		baseBallManager.CPITCHER().am.SetInteger("JudgmentType", 0);
		
		// 제구 확인(최종투구데이터)
		if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE) {
			GameManager.MatchManager.GetInstance().s_strikezone.Set_point(0, baseBallManager.CBALL().distance);
		} else {
			GameManager.MatchManager.GetInstance().s_strikezone.Set_point(0, baseBallManager.CBALL().distance);
		}
		
		// 통계 체크
		Set_Pitching_Course();
	}
	
	// 상태 바꾸기
	public void Change_State(EnumList.PITCHING_STATE _state) {
		am.SetInteger("nState", (int)_state);
		
		switch (_state) {
		case EnumList.PITCHING_STATE.READY:
			Data_Base.PitcherInfo pPit = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
			// Example: 25 of 100 stamina is 25%, below 30, so while defending in the TOOTA,
			// PLAYER_INFO or PLAYER_CHANGE match state a notice pops up and the change button is
			// highlighted.
			if ((pPit.Get_CurrentStamina(-1) / pPit.Get_TotalStamina(-1)) * 100f < 30f) {
				EnumList.MATCH_STATE state = EnumList.MATCH_STATE.NONE;
				bool bMyAttack = false;
				
				state = GameManager.MatchManager.GetInstance().m_nState;
				
				bMyAttack = GameManager.MatchManager.GetInstance().Match_isMyAttack();

				if (bMyAttack == false) {
					if (state == EnumList.MATCH_STATE.TOOTA || state == EnumList.MATCH_STATE.PLAYER_INFO
						|| state == EnumList.MATCH_STATE.PLAYER_CHANGE) {
						
						Util.PopupBox.GetInstance().SetNoticeBox(BpTextResourceManager.GetInstance().GetStringWithKey(("INGAME_PIT_STAMINA")));
						
						GameManager.MatchManager.GetInstance().ui_InMenuinfo.setChangeEff(true);
					}
				}

			}
			
			// Clears every gauge field so that the next pitch starts from an empty gauge with no
			// slot selected.
			m_bArsenalTouch = false;
			m_nTouchArsenal = -1;
			m_bThrowgage = false;
			
			m_throw_power = 0f;
			m_throw_power2 = 0f;
			
			if( ui_pitchingGage != null ) ui_pitchingGage.setVisible(false);
			
			break;

		case EnumList.PITCHING_STATE.LOCATION:
			// In single PvP the formation panel is shown and a timer notice is sent with phase 1
			// and 5 seconds.
			if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true )
			{
				GUIManager.Instance.ui_pvpFormationScript.setVisible (true);
				Network.CPacketProcessFunction.GetInstance().Send_State_TimerNoti(1, 5f);
			}
			
			ui_pitchingPoint.setVisible(true);
			
			break;
			
		case EnumList.PITCHING_STATE.CHOOSE:
			// Fills the arsenal buttons before the tutorial check. When tutorial 17 has not yet
			// been shown while defending, it pops up and widens the active pitcher's perfect
			// window to 20.
			choose_ball_init();

			if (!GameManager.MatchManager.GetInstance ().Match_isMyAttack () && !Util.TutorialMgr.GetInstance ().IsTutorial(EnumList.eTUTORIAL.GAME_SINGLE_17) ) {
				Util.TutorialMgr.GetInstance ().ShowTutorialPop (EnumList.eTUTORIAL.GAME_SINGLE_17, 0, null, null);
				baseBallManager.CPITCHER ().m_fPerfectTutoZone = 20.0f; // 말도안되게 잘 쳤을때
			}			

			if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true )
			{
				Network.CPacketProcessFunction.GetInstance().Send_State_TimerNoti(2, 5f);
			}
			
			
			break;
			
		case EnumList.PITCHING_STATE.SIGN:
			// Takes the location the player placed in the location UI as the ball's target offset.
			baseBallManager.CBALL().distance = ui_pitchingPoint.GetGapPos();

			if (GameManager.MatchManager.GetInstance().matchInfo.m_bAutoPlay == true
					|| GameManager.MatchManager.GetInstance().m_bPvpMy_Onece_AutoPlay == true
					|| GameManager.MatchManager.GetInstance().m_bPvpMy_Onece_AutoPlay == true ) {
				
				if( GameManager.MatchManager.GetInstance().Match_isMyAttack() == false ) {
					GameManager.MatchManager.GetInstance().ui_ScBaseInfo.SetBtnEnable(false);	
				}
			}
			
			break;
			
		case EnumList.PITCHING_STATE.HR_SIGN:
			break;
			
		// Entry for a human pitch. It hides the throw effect, disables the base and menu buttons,
		// and sets isPitching to start the animation. In single PvP while defending the animator
		// slows to 0.65, and StateUpdate restores speed 1 when the ball is launched.
		case EnumList.PITCHING_STATE.PITCHING:
			m_ThrowEff.gameObject.SetActive( false );
			
			GameManager.MatchManager.GetInstance().ui_ScBaseInfo.SetBtnEnable( false );
			GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable( 1, false );
			GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable( 2, false );

			m_time = 0;
			
			if( m_Pitching_Type == 1 ) {
				set_IconEffect();
			}
			am.SetBool("isPitching", true);

			if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true
				&& GameManager.MatchManager.GetInstance().Match_isMyAttack() == false ) {
				am.speed = 0.65f;
			}
			
			m_bbSteal = false; // 견제 성공시 도루 시도하는가?

			// With the debug pitch switch on, the counts are zeroed and the ball path uses the
			// debug ball type instead of m_pitchingBall.type.
			if (baseBallManager.BBMANAGER.m_bDebug_pitchingBall == true) {
				// 타석 투수 교체 후 스트라이크 볼 아웃 카운터 리셋이 바로 안되는 현상 수정
				GameManager.MatchManager.GetInstance().SetStrike(0);
				GameManager.MatchManager.GetInstance().SetBall(0);
				GameManager.MatchManager.GetInstance().SetOutConut(0);
				
				baseBallManager.CBALL().pitching_Set_PosData(
					(EnumList.CASTBALLTYPE)baseBallManager.BBMANAGER.m_bDebug_pitchingBall_index
					);
			}
			else {
				baseBallManager.CBALL().pitching_Set_PosData( m_pitchingBall.type );
			}

			// The batter is player-controlled in live PvP or when the local side bats. Otherwise
			// it gets the AI ready state.
			if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true) {
				if(GameManager.MatchManager.GetInstance().m_bPvp_Live_Play == true
					|| GameManager.MatchManager.GetInstance().Match_isMyAttack() == true )
				{
					baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING);	
				}
				else
				{
					baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING_AI_READY);	
				}
			}
			else {
				baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING_AI_READY);	
			}

			break;
			
		// While a hold-run is already in progress, only the state and timer are stored. This
		// return also skips the reset of m_bPvpMy_Onece_AutoPlay at the end of this case.
		case EnumList.PITCHING_STATE.PITCHING_AI:
              
			if( GameManager.MatchManager.GetInstance().GetState() == EnumList.MATCH_STATE.HOLDRUN ) {
				m_nState = _state;
				m_time = 0;
				return;
			}
		  
		  	m_ThrowEff.gameObject.SetActive( false );
			
			if( GameManager.MatchManager.GetInstance().Match_isMyAttack() == false )
			{

				GameManager.MatchManager.GetInstance().ui_ScBaseInfo.SetBtnEnable(false);	
			}

			Data_Base.PitcherInfo pPit2 = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
			Data_Base.TeamInfo pTeam2 = GameManager.MatchManager.GetInstance().Match_Get_DefTeam();

			// Get_PickOff returns the base to throw to, or 0 to pitch normally.
			int _runners = Get_PickOff();
			
			if( m_bPit_debug == true ) {
				if( m_Cheat_Pit_pickoff >= 0 )
					_runners = m_Cheat_Pit_pickoff;
			}

			GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable( 1, false );
			GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable( 2, false );

			if (baseBallManager.BBMANAGER.m_bDebug_pitchingBall == true) {
				//debug 모드일때 스트라이크 볼 아웃 카운트 리셋이안돼서 강제로..
				GameManager.MatchManager.GetInstance().SetStrike(0);
				GameManager.MatchManager.GetInstance().SetBall(0);
				GameManager.MatchManager.GetInstance().SetOutConut(0);
				
				am.SetBool("isPitching", true);
				
				// Debug power is stamina% - 10, floored at 5. For example, 12% stamina gives 2,
				// which becomes 5.
				float stamina = (pPit2.Get_CurrentStamina(-1)/pPit2.Get_TotalStamina(-1))*100f;
				stamina -= 10.0f;
				stamina = stamina < 5.0f?5.0f:stamina; // 최소 5로 위력 설정
				
				Set_NowPitcher_PitchBall(0,stamina);
				
				baseBallManager.CBALL().distance = new Vector3(0f, 0f, 0f);
				
				baseBallManager.CBALL().pitching_Set_PosData(
					(EnumList.CASTBALLTYPE)baseBallManager.BBMANAGER.m_bDebug_pitchingBall_index
					);
				
				baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING);	
			}
			else 
			{
			// Tutorials 4 and 6 and card battles never throw to a base.
			if( Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_4
				|| Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_6
				|| GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE )
				_runners = 0;
			
			// A positive result hands control to the match's HOLDRUN state, and no pitch is
			// prepared in this call.
			if (_runners > 0)
			{
				GameManager.MatchManager.GetInstance().m_recv_HoldrunFlag = false;
				
				GameManager.MatchManager.GetInstance().Change_State( EnumList.MATCH_STATE.HOLDRUN, _runners, false );
			}
			else if (_runners == 0) {
				// AI 일경우 공에 대해서 자동으로 실수여부 판단
				int nPitchingError = Get_PitchingError(pTeam2, pPit2);

				if( Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_1
					|| Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_4
					|| Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_6
					|| Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_10 ) {
					nPitchingError = 0;
				}
				else if( Director.MenuDirector.GetInstance().m_bTutorial
					&& GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE
					&& CB_Manager.GetInstance().m_isJoinGame ) {
					nPitchingError = 0;
				}
				
				if( m_bPit_debug == true ) {
					if( m_Cheat_Pit_pitError >= 0 )
						nPitchingError = m_Cheat_Pit_pitError;
				}
				
				// When m_bbSteal is set on the active pitcher, a dead-ball mistake is turned into
				// a plain ball.
				if(nPitchingError == 1 && baseBallManager.CPITCHER().m_bbSteal == true )
					nPitchingError = 2;
				
				// 기본값으로 돌려놓기(투구 이펙트)
				m_Pitching_Type = 0;	
				
				if( nPitchingError == 0 ) // Center  // 노실수일경우 
	            {
					m_Pitching_Type = 1;
					
					// The centre mistake lands within ±0.1 of the zone middle on both axes.
					float fx = UnityEngine.Random.Range(-0.1f, 0.1f);
					float fy = UnityEngine.Random.Range(-0.1f, 0.1f);
					
					baseBallManager.CBALL().distance = new Vector3(fx, fy, 0);
				}
				else if( nPitchingError == 1 ) { // DeadBall
					m_Pitching_Type = 1;
	                
					// The dead ball aims at the batter's local x, with a height between -0.6 and
					// 0.1.
					float fx = baseBallManager.CBATTER().gameObject.transform.localPosition.x;
					float fy = UnityEngine.Random.Range(-0.6f, 0.1f);
					
					baseBallManager.CBALL().distance = new Vector3(fx, fy, 0);
				}
				else if( nPitchingError == 2 ) { // Ball
					m_Pitching_Type = 1;
					
					// Ball and wild pitches land 0.6–0.7 to the side. The side is mirrored when
					// the batter's m_nHand is 1.
					float fx = UnityEngine.Random.Range(0.6f, 0.7f);
					float fy = UnityEngine.Random.Range(-0.6f, 0.4f);
	                
					// 컨트롤 아웃일 경우 기본값: 좌투 해당구역/ 우투 좌구석역
					if (baseBallManager.CBATTER().m_nHand == 1) {
						fx *= -1.0f;
					}
					baseBallManager.CBALL().distance = new Vector3(fx, fy, 0);
				}
				else if( nPitchingError == 3 ) { // Wild
					m_Pitching_Type = 3;
					
					float fx = UnityEngine.Random.Range(0.6f, 0.7f);
					float fy = UnityEngine.Random.Range(-0.6f, 0.4f);
					
					// 컨트롤 아웃일 경우 기본값: 좌투 해당구역/ 우투 좌구석역
					if (baseBallManager.CBATTER().m_nHand == 1) {
						fx *= -1.0f;
					}
					baseBallManager.CBALL().distance = new Vector3(fx, fy, 0);
				}
				else { // 실수안할경우 일경우(좌우중앙만 기본값 값)
					// No mistake: the location comes from the weighted cell choice in
					// Get_PitchingPoint.
					Vector3 v3 = Get_PitchingPoint(pTeam2, pPit2);
					
					baseBallManager.CBALL().distance = new Vector3(v3.x, v3.y, 0);
				}
				
				// Get_AI_Arsenal, called next, assigns 80 to m_throw_power, and that is the value
				// Set_NowPitcher_PitchBall receives below.
				m_throw_power = Get_AI_ThrowPower(pTeam2, pPit2);

				m_Pitching_ballIndex = Get_AI_Arsenal( pPit2 );
				
				if( m_bPit_debug == true ) {
					if( m_Cheat_Pit_ballindex >= 0 )
						m_Pitching_ballIndex = m_Cheat_Pit_ballindex;
				}

				// In these tutorials the AI always throws its first pitch type to the exact
				// centre.
				if( Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_1
					|| Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_4
					|| Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_6
					|| Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_10 ) {
					m_Pitching_ballIndex = 0;
					baseBallManager.CBALL().distance = Vector3.zero;
				}
				else if( Director.MenuDirector.GetInstance().m_bTutorial
					&& GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE
					&& CB_Manager.GetInstance().m_isJoinGame ) {
					m_Pitching_ballIndex = 0;
					baseBallManager.CBALL().distance = Vector3.zero;
				}

				// In single PvP the pitch is sent over the network instead of being played here.
				// Otherwise it is animated locally, the ball data is computed, and the batter is
				// set to AI or player batting depending on autoplay.
				if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true )
				{
					Network.CPacketProcessFunction.GetInstance().sendPitcher_Pitching();
				}
				else
				{
					if( m_Pitching_Type == 1 ) {
						set_IconEffect();
					}
					am.SetBool("isPitching", true);
					Set_NowPitcher_PitchBall( m_Pitching_ballIndex, m_throw_power );
					baseBallManager.CBALL().pitching_Set_PosData( m_pitchingBall.type );
				
					if( GameManager.MatchManager.GetInstance().matchInfo.m_bAutoPlay == true )
						baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING_AI_READY);
					else
						baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING);
				}
				}
			}
			// The one-pitch autoplay flag is cleared after each AI pitch.
			GameManager.MatchManager.GetInstance().m_bPvpMy_Onece_AutoPlay = false;
			
			break;
		// Home-run battle pitch: it advances the ball index, lets the battle manager fill the ball
		// data, and puts the batter in HR_BATTING.
		case EnumList.PITCHING_STATE.HR_PITCHING_AI:
			baseBallManager.CBALL_INDEX_INCREASE();
			
			m_bThrowing = false;

			GameManager.HRBattleManager.GetInstance().Set_NowPitcher_PitchBall();
			
			am.SetBool("isPitching", true);
			
			baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.HR_BATTING);
			break;
			
		case EnumList.PITCHING_STATE.HOLD:
			if( GameManager.MatchManager.GetInstance().matchInfo.judgment == EnumList.JUDGMENT_TYPE.STRIKE_OUT )
			{
				// The integer form of Random.Range excludes its upper bound, so the strike-out
				// reaction is 0–2, the walk reaction 0–1 and the hit-by-pitch reaction 0–2.
				am.SetFloat("StrikeOutType", Random.Range(0, 3));
				
				setFace(1);
			}
			else if( GameManager.MatchManager.GetInstance().matchInfo.judgment == EnumList.JUDGMENT_TYPE.BASE_ON_BALL )
			{
				am.SetFloat("BaseOnBallType", Random.Range(0, 2));
			}
			else if( GameManager.MatchManager.GetInstance().matchInfo.judgment == EnumList.JUDGMENT_TYPE.HIT_BY_PITCH_BALL )
			{
				am.SetFloat("HitByPitchType", Random.Range(0, 3));
			}
			
			m_bThrowgage = false;
			ui_pitchingGage.setVisible(false);
			
			break;
			
		case EnumList.PITCHING_STATE.HOLD_HIT:
			m_bThrowgage = false;
			ui_pitchingGage.setVisible(false);
			
			// The home-run reaction runs only when the ball's bounce position is beyond 70 in z or
			// it bounces after more than 5 seconds. A home run picks a variant from 0–6, and any
			// other hit uses 4.
			if(  baseBallManager.CBALL().m_Ball.m_posT[baseBallManager.CBALL().m_Ball.m_boundframe].z > 70.0f || baseBallManager.CBALL().m_Ball.m_BoundTime > 5.0f )
			{
				if( GameManager.MatchManager.GetInstance ().m_nHitball_type == EnumList.HITBALL_TYPE.HOMERUN )
				{
					am.SetFloat("HomerunType", Random.Range(0, 7));
				}
				else
				{
					am.SetFloat("HomerunType", 4);
				}
			}
			
			break;
			
		default:
			break;
		}
		
		m_nState = _state;
		m_time = 0f;
	}
	
	/// <summary>
	/// Ends a pitch the same way as the non-PvP path of PitchingCallBack. During tutorials 19 and
	/// 20 the state is left unchanged.
	/// </summary>
	public void testPitching() {
		Set_NowPitcher_PitchBall(m_Pitching_ballIndex, m_throw_power);
		
		if (Util.TutorialMgr.GetInstance ().m_eType != EnumList.eTUTORIAL.GAME_SINGLE_19
			&& Util.TutorialMgr.GetInstance ().m_eType != EnumList.eTUTORIAL.GAME_SINGLE_20) {
			Change_State (EnumList.PITCHING_STATE.PITCHING);
		}
	}
	
	/// <summary>
	/// These getters read the snapshot cached in Update, so they describe the animator as of this
	/// frame's Update.
	/// </summary>
	public bool getAniStatePitching() {
		if( currentBaseState.nameHash == PitchingState ) {
			return true;
		}
		
		return false;
	}
	public float getCurrent_normalizedTime() {
		return currentBaseState.normalizedTime;
	}
	public float getAnimation_CurrentLength() {
		return currentBaseState.length;
	}
		
	/// <summary>
	/// Per-frame part of the state machine. READY, LOCATION and CHOOSE wait for input, SIGN waits
	/// 0.1 s before routing, and the pitching states launch the ball once the animation event has
	/// fired.
	/// </summary>
	public void StateUpdate() {
		switch (m_nState) {
		case EnumList.PITCHING_STATE.READY:
			break;
			
		case EnumList.PITCHING_STATE.LOCATION:
			break;
			
		case EnumList.PITCHING_STATE.CHOOSE:
			break;
			
		case EnumList.PITCHING_STATE.SIGN:
			m_time += Time.deltaTime;
			
			// When the AI pitches, because the local side bats or autoplay is on, SIGN leads to
			// PITCHING_AI. Live PvP uses PITCHING_READY unless the one-pitch autoplay flag is set.
			// A human pitcher goes to CHOOSE.
			if( GameManager.MatchManager.GetInstance().Match_isMyAttack() || GameManager.MatchManager.GetInstance().matchInfo.m_bAutoPlay || GameManager.MatchManager.GetInstance().m_bPvpMy_Onece_AutoPlay ) {
                if ( m_time >= 0.1f)
                {
                    if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true && GameManager.MatchManager.GetInstance().m_bPvp_Live_Play == true)
                    {
                        if (GameManager.MatchManager.GetInstance().m_bPvpMy_Onece_AutoPlay == true)
                        {
                            Change_State(EnumList.PITCHING_STATE.PITCHING_AI);
                        }
                        else
                        {
                            Change_State(EnumList.PITCHING_STATE.PITCHING_READY);
                        }
                    }
                    else {
                        Change_State(EnumList.PITCHING_STATE.PITCHING_AI);
                    }
                }
			}
			else {
				// 투구 선택 대기.
				if ( m_time >= 0.1f ) {
					Change_State(EnumList.PITCHING_STATE.CHOOSE);
				}
			}
			break;
			
		case EnumList.PITCHING_STATE.PITCHING:
			
			m_time += Time.deltaTime;

			// Runs once per pitch: m_bThrowing blocks repeats and m_bPitching_Event is consumed.
			// The animator speed is restored here after the PvP slowdown.
			if (m_bThrowing == false && m_bPitching_Event == true)
			{
				if( m_Pitching_Type == 1 ) {
					set_IconEffect();
				}

				// 공 Start!
				baseBallManager.CBALL().PitchingBall_start();
				
				m_bThrowing = true;
				m_bPitching_Event = false;
				am.SetBool("isPitching", false);
				am.speed = 1f;

				ui_pitchingPoint.strikeZone_points(false);
			}
			
			if( m_bThrowing == true ) {
				// The gauge is hidden once 1.7 s have passed since entering PITCHING, measured
				// after the ball was launched.
				if( m_time > 1.7f ) {
					m_bThrowgage = false;
					ui_pitchingGage.setVisible(false);
                }
			}
			break;
			
		case EnumList.PITCHING_STATE.PITCHING_AI:
		case EnumList.PITCHING_STATE.HR_PITCHING_AI:
			
			// Same one-time launch for AI and home-run pitches. A home-run pitch also resets the
			// judgment to -1.
			if (m_bThrowing == false && m_bPitching_Event == true)
			{
				// 공 Start!
				baseBallManager.CBALL().PitchingBall_start();
				
				m_bThrowing = true;
				m_bPitching_Event = false;
				am.SetBool("isPitching", false);
				
				if( m_nState == EnumList.PITCHING_STATE.HR_PITCHING_AI ) {
					am.SetInteger("JudgmentType", -1);
				}

				// 대충치기일땐 사용 안함
				if (Util.Utility.G_GetInt(GameManager.MatchManager.GetInstance().matchInfo.m_difficulty) == 2 &&   // 보통 난이도 일땐
					GameManager.MatchManager.GetInstance ().Match_isMyAttack () == true && // 내가 공격일 경우
					GameManager.MatchManager.GetInstance ().matchInfo.type != EnumList.MATCH_TYPE.HOMERUN_BATTLE) { // 홈런 볼 치기가 아닐경우
					GUIManager.Instance.ui_BT_Bar.SetEsayTimingBar();
				}
			}
			break;

		default:
			break;
		}
	}
	
	// 투구 관련 TOUCH 업데이트 함수
	public void Event_Touch() {
		if( m_nState == EnumList.PITCHING_STATE.LOCATION ) {
			if( m_bLocationTouch == true ) {
			}
		}
	}
	
	
	/// <summary>
	/// Performs the same gauge reset as entering READY but leaves the state unchanged.
	/// </summary>
	public void tutoPitchingReset() {
		m_bArsenalTouch = false;
		m_nTouchArsenal = -1;
		m_bThrowgage = false;
		
		m_throw_power = 0f;
		m_throw_power2 = 0f;
		
		if( ui_pitchingGage != null ) ui_pitchingGage.setVisible(false);		
	}
	
	// 견제 계산
	private int Get_PickOff() {
		if( GameManager.MatchManager.GetInstance().GetOutCount() <= 2 && baseBallManager.BBMANAGER.m_Single_Pvp_Mode == false ) {
			int nRunner;

			nRunner = baseBallManager.CRUNNERAI().Check_StealRunner();
			if( nRunner > 0 ) {
				int nRandom = Random.Range(0, 1000);
				if( nRandom < Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pickoff_per ) {
					return nRunner;
				}
			}
			else {
				if( baseBallManager.CRUNNERAI().Runner_check_steal() == true ) {
					int nRandom = Random.Range(0, 1000);
					if( nRandom < Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pickoff_normal ) {
						if( baseBallManager.CRUNNER(EnumList.BASE_TYPE.BASE1).m_data.m_idx > -1 ) {
							return 1;
						}
						else if( baseBallManager.CRUNNER(EnumList.BASE_TYPE.BASE2).m_data.m_idx > -1 ) {
							return 2;
						}
					}
				}
			}
		}

		return 0;
	}
	private int Get_PitchingError(Data_Base.TeamInfo pTeam, Data_Base.PitcherInfo pPit) {
		// 제구실수일 경우(AI) ai_pitching_error_base - stat("구위")*ai_pitching_error_cons
		float fMistakePer = Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_error_base - pPit.Get_TotalControl(-1, false) * Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_error_cons;
		if( fMistakePer < 0f )
			fMistakePer = 10;
		
		int nRam = Random.Range(0, 1000);
		
		// Forcing the roll to 0 makes any positive chance produce a mistake.
		if( GameManager.MatchManager.GetInstance().m_bPvpMy_Onece_AutoPlay )
			nRam = 0;
		
		if( nRam < fMistakePer ) {
			//= 1. 중앙(ai_pitching_error_center), 데드볼(ai_pitching_error_dead), 볼(ai_pitching_error_ball), 와일드피치(ai_pitching_error_wild)

			int[] nErrData= new int[4];
			int nSum = 0;

			nErrData[0] = (int)Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_error_center;
			nErrData[1] = (int)Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_error_dead;
			nErrData[2] = (int)Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_error_ball;
			nErrData[3] = (int)Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_error_wild;
			// Subtracting the wild weight from itself leaves card battles with a wild weight of 0.
			if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE ) // 카드배틀일때 와일드피치 발생 금지
				nErrData[3] -= (int)Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_error_wild;

			
			for( int i = 0 ; i < 4 ; i++ )
				nSum += nErrData[i];

			// 튜토리얼은 정실수 없음
			if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TUTORIAL ) {
				return 0;
			}
			else
			{	
				// Weighted pick over the cumulative sums. With weights 400, 100, 300 and 200, a
				// roll of 450 passes 400 and stops at 500, returning 1. A roll equal to a
				// boundary, such as 400, returns the lower slot.
				nRam = Random.Range(0, nSum);

				int nSum2 = 0;
				for( int i = 0 ; i < 4 ; i++ ) {
					nSum2 += nErrData[i];

					if( nRam <= nSum2 ) {
						return i;
					}
				}
			}
		}

		// No mistake this pitch.
		return -1;
	}
	/// <summary>
	/// Returns 1 for a strike-aimed pitch and 0 for a ball. Full-count mode replaces the table with
	/// a single per-mille parameter. The table index needs strikes of 0–2 and balls of 0–3.
	/// </summary>
	private int Get_StrikeBall() {
		int nStrike = GameManager.MatchManager.GetInstance().GetStrike();
		int nBall = GameManager.MatchManager.GetInstance().GetBall();
		
		int nStrikePer = StrikeBall_Per[nStrike, nBall];
		
		int nRam = Random.Range(0, 1000);
		if( GameManager.MatchManager.GetInstance().matchInfo.bFullCountMode )
		{
			if( nRam < Data_Base.Database.GetInstance().m_stParameter.stAiParam.fullcount_strike_per ) {
				return 1;
			}
		}
		else if( nRam < nStrikePer ) {
			return 1;
		}
		
		return 0;
	}
	private int Get_AI_Arsenal(Data_Base.PitcherInfo pPit) {
		m_throw_power = 80;
		
		int[] nBallRatio = new int[9];
		int i = 0;
		
		int nBallPer = 0;
		int nBallPer_PT = 0;

		// Sums how often the batting side has faced each of the six pitch slots, using the
		// defending team's row of six.
		for (i = 0; i < 6; i++) {
			nBallPer_PT += GameManager.MatchManager.GetInstance().matchInfo.batting_balltype[GameManager.MatchManager.GetInstance().Match_Get_DefTeamType()*6+i];
		}
		
		for (i = 0; i < pPit.balltype_count; i++) {					
			// 기본구위 - 20 + 타자의 해당 공 경험치 - 20 - 피처할 해당 공 경험치
			nBallRatio[i] = pPit.ball[i].stat - (int)Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_type_minus + nBallPer_PT - GameManager.MatchManager.GetInstance().matchInfo.batting_balltype[GameManager.MatchManager.GetInstance().Match_Get_DefTeamType()*6+i];
			
			nBallPer += nBallRatio[i];
		}
		
		// The roll is matched against the cumulative weights in the same way as in
		// Get_PitchingError. If nothing matches, slot 0 is returned.
		int nRam = Random.Range(0, nBallPer);
		
		int nEnd = 0;
		for (i = 0; i < pPit.balltype_count; i++) {
			nEnd += nBallRatio[i];
			if (nRam <= nEnd) {
				return i;
			}
		}

		return 0;
	}
	/// <summary>
	/// Returns a random power between 20 and the current stamina percentage.
	/// </summary>
	public float Get_AI_ThrowPower(Data_Base.TeamInfo pTeam, Data_Base.PitcherInfo pPit) {
		float fStamina = (pPit.Get_CurrentStamina(-1) / pPit.Get_TotalStamina(-1))*100f;
		
		// 20~스테미너
		return UnityEngine.Random.Range(20f, fStamina);
	}
	public Vector3 Get_PitchingPoint(Data_Base.TeamInfo pTeam, Data_Base.PitcherInfo pPit) {
		int nFocus = 0;
		int i = 0;
		int idx = 0;
		
		int idxRow = GameManager.MatchManager.GetInstance().Match_Get_DefTeamType(); // 팀 타입(0 home, 1 away)
		
		// Batting_focus에 기록된 사용 횟수 합
		for (i = 0; i < 9; i++) {
			nFocus += GameManager.MatchManager.GetInstance().matchInfo.batting_focus[idxRow*9+i];
		}
		
		// Pitching_course 계산용 Score배열, 4(idx) 제외
		int[] Score = new int[9];
		int idxScore = 0;
		
		for (i = 0; i < 9; i++) {
			if (i == 4) {
				continue;
			}
			
			// Weight for each of the eight outer cells = nFocus - times pitched there +
			// ai_pitching_point_base, so rarely used cells become likelier. The middle cell 4
			// never gets weight, and idx stays 0 if no cell matches.
			Score[i] = nFocus - GameManager.MatchManager.GetInstance().matchInfo.pitching_course[idxRow*9+i] + (int)Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pitching_point_base;
			
			idxScore += Score[i];
		}
		
		int nRam = UnityEngine.Random.Range(0, idxScore);
		
		int fEnd = 0;
		for (i = 0; i < 9; i++) {
			if (i == 4) {
				continue;
			}
			
			fEnd += Score[i];
			
			if (nRam <= fEnd) {
				idx = i;
				break;
			}
		}
		
		// 볼나올 비율 계산
		Vector3 RatioPoint = new Vector3();
		// The offset on each axis starts between 0.1818 and ai_control_max.
		RatioPoint.x = UnityEngine.Random.Range(0.1818f, Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_control_max);
		RatioPoint.y = UnityEngine.Random.Range(0.1818f, Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_control_max);
		
		// The control term grows with the pitcher's total control and is subtracted from one axis
		// below, keeping the pitch nearer its cell centre.
		float ball = (pPit.Get_TotalControl(-1, false) - Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_control_minus) * Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_control_cons;
		
		int nSide = UnityEngine.Random.Range(0, 2);
		
		switch (idx) {
		case 0:
		case 2:
		case 6:
		case 8:
			// For corner cells a random side decides which axis is reduced, with a floor of 0.01.
			// The sign flips for cells 2, 6 and 8 then point the offset toward the zone middle.
			if (nSide == 0) {
				RatioPoint.x -= ball;
				
				if (RatioPoint.x < 0.01f) {
					RatioPoint.x = 0.01f;
				}
			}
			else {
				RatioPoint.y -= ball;
				
				if (RatioPoint.y < 0.01f) {
					RatioPoint.y = 0.01f;
				}
			}
			
			if (idx == 2) {
				RatioPoint.x *= -1f;
			}
			if (idx == 6) {
				RatioPoint.y *= -1f;
			}
			if (idx == 8) {
				RatioPoint.x *= -1f;
				RatioPoint.y *= -1f;
			}
			break;
			
		// For the top and bottom middle cells the vertical part points inward, and the horizontal
		// part is halved to a random side.
		case 1:
		case 7:
			RatioPoint.y -= ball;
			
			if (RatioPoint.y < 0.01f) {
				RatioPoint.y = 0.01f;
			}
			RatioPoint.x *= (nSide == 0 ? 0.5f : -0.5f);

			if (idx == 7)
				RatioPoint.y *= -1;
			break;
			
		// For the left and right middle cells the horizontal part points inward, and the vertical
		// part is halved to a random side.
		case 3:
		case 5:
			RatioPoint.x -= ball;
			
			if (RatioPoint.x < 0.01f) {
				RatioPoint.x = 0.01f;
			}
			RatioPoint.y *= (nSide == 0 ? 0.5f : -0.5f);

			if (idx == 5)
				RatioPoint.x *= -1;
			break;
			
		default:
			break;
		}
		
		int strikePlace = 0;
		
		strikePlace = Get_StrikeBall();
		
		// 볼이될 비율이 나오면 스트라이크 될 로칼 X,Y값
		if (strikePlace == 0) {
			RatioPoint.x *= -0.7f;
			RatioPoint.y *= -0.5f;
		}
		
		return new Vector3(StrikeZonel_point[idx, 0] + RatioPoint.x, StrikeZonel_point[idx, 1] + RatioPoint.y, 0);
	}
	
	// AI, U 공통 함수
	private float Set_NowPitcher_PitchBall(int ballIndex, float pitchingGauge) {
		Data_Base.PitcherInfo pPit = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();

		m_pitchingBall.ballpow = pPit.get_BallPow(ballIndex, -1, false);
		
		// 실질위력
		m_pitchingBall.total_ballpow = m_pitchingBall.ballpow * ( Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_gauge_base + (pitchingGauge/ Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_gauge_cons) )/100f
				* Data_Base.Database.GetInstance().DB_Get_Cardgrade_Cons( pPit.grade );
		
		// 실질구속
		m_pitchingBall.ballspeed = (pPit.ball[ballIndex].min_spd + ( (pPit.ball[ballIndex].max_spd - pPit.ball[ballIndex].min_spd)*m_pitchingBall.ballpow/100f) )*
				( Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.ball_speed_base + (pitchingGauge/ Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.ball_speed_cons ) )/100f;

		// 가상구속
		 m_pitchingBall.ballspeed_virtual = baseBallManager.BBMANAGER.m_Single_Pvp_Mode? Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pvp_ball_speed_virtual_cons:
			Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.ball_speed_virtual_cons;
		
		// 변화구 연산(커브도 연산에 의해서 처리)
		m_pitchingBall.movement = 1f + ( m_pitchingBall.total_ballpow - Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.movement_base )*
				Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.movement_cons/100f;
		
		// 제구력
		m_pitchingBall.total_control = pPit.Get_TotalControl(-1, false);
		
		// control_success is later fed to RandRatio in PitchingCallBack. control_error is the
		// half-width of the random slip on each axis.
		m_pitchingBall.control_success = Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.ball_control_base + m_pitchingBall.total_control*Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.ball_control_cons/100f;
		m_pitchingBall.control_error = (Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.ball_miss_base - m_pitchingBall.total_control)/Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.ball_miss_cons;
		
		// 공 종류 set
		m_pitchingBall.type = (EnumList.CASTBALLTYPE)pPit.ball[ballIndex].sidx;
		
		m_pitchingBall.index = ballIndex;

		return 0f;
	}
	
	public void Change_TeamImage() {
		Data_Base.TeamInfo pTeam = GameManager.MatchManager.GetInstance().Match_Get_DefTeam();
		Data_Base.PitcherInfo pPit = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();

		Change_TeamImage(pTeam, pPit);
	}
	/// <summary>
	/// Reapplies motion, special form, hand, equipment and uniform. The hand is taken from the
	/// match's current pitcher rather than from pPit.
	/// </summary>
	public void Change_TeamImage(Data_Base.TeamInfo teaminfo, Data_Base.PitcherInfo pPit) {
		if( am == null )
		{
			Init();
		}

		m_cMotion = (pPit.hand1 - 4) % 3;
		am.SetFloat ("PitchingType", m_cMotion);
		
		SpecialFormManager ();

		if (GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().hand1 <= 6) {
			m_nHand = 0;
		}
		else {
			m_nHand = 1;
		}

		SetEquip (teaminfo);
		
		// "H" or "A" selects the uniform texture variant from the defending team's home or away
		// side.
		string param = GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(GameManager.MatchManager.GetInstance().Match_Get_DefTeamType()) ? "H" : "A";
		
		// Team textures are applied only when no uniform skin item is set for the pitcher.
		if (baseBallManager.CITEMMANAGER().getSkinItem(EnumList.ITEM_TYPE.UNIFORM, EnumList.ITEM_TARGET.PITCHER) == -1) {
			Texture tex = Util.Utility.GetInstance().Get_UniformTexture (param, teaminfo.db_idx);
			skinrenderer[0].material.SetTexture ("_MainTex", tex);
			skinrenderer[1].material.SetTexture ("_MainTex", Util.Utility.GetInstance().Get_CapTexture(teaminfo.db_idx));

			int max = m_playerBody.Length;
			for (int i=0; i< max; i+=2) {
				m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", tex);		
			}
		}
	}
	
	/// <summary>
	/// Shows only one body group. The check keeps both indices used below inside the array.
	/// Example: with a group size of 2, idxBody 1 activates entries 2 and 3 after every entry has
	/// been turned off.
	/// </summary>
	private void ApplyPlayerBody(int idxBody)
	{
		// The group's second entry, the last one used below, must be inside the array.
		if( idxBody * m_CountBodiesEachGroup + 1 >= m_playerBody.Length )
		{
			return;
		}

		for (int i = 0; i < m_playerBody.Length; ++i)
		{
			m_playerBody[i].SetActive(false);
		}

		idxBody *= m_CountBodiesEachGroup;
		m_playerBody[idxBody].SetActive(true);
		m_playerBody[idxBody + 1].SetActive(true);
	}
	
	/// <summary>
	/// Prepares the pitcher before each pitch: it resets the animation, enters READY, clears the
	/// throw flags and applies stamina, form, appearance and equipment. m_skinColor must be set
	/// before SetSkinHand and setFace, which use it.
	/// </summary>
	public void pitching_Ready() {
		Data_Base.PitcherInfo pPit = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();

		GameManager.MatchManager.GetInstance().m_bPvpMy_Onece_AutoPlay = false;

		PitAnimation_reset();

			Change_State(EnumList.PITCHING_STATE.READY);

		m_bThrowing = false;
		m_bPitching_Event = false;
		
		m_bbSteal = false;
		
		m_skinColor = pPit.player.skin-1;
		
		float fCurStamina = pPit.Get_CurrentStamina(-1);
		float fTotStamina = pPit.Get_TotalStamina(-1);
		
		// Example: 60 of 80 stamina is 75%, so m_minus_power is 25. The gauge then overshoots at
		// 75, and the perfect check is allowed while this value stays below 50.
		m_minus_power = 100 - ((fCurStamina*100)/fTotStamina);
		
		// For special-form pitchers the animator value is 2 in a home-run battle or with runners
		// on base, and 1 otherwise.
		if( pPit.form > 0 ) {
			if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE) {
				am.SetFloat("specialForm", 2);
			} else if(baseBallManager.CRUNNERAI().Runner_Count() > 0) {
				am.SetFloat("specialForm", 2);
			} else {
				am.SetFloat("specialForm", 1);
			}
		}
		
		reset_IconEffect();
		
		GameManager.MatchManager.GetInstance().s_strikezone.Del_point(0);

		SetHand ();
		SetSkinHand();
		
		ApplyPlayerBody(pPit.player.body);

		baseBallManager.CHITEFFECT().SetLevelEffect(1, 
													Util.Utility.G_GetInt(pPit.g_level), 
													pPit.grade
													, null);

		// face 변경
		setFace (0);

		// Equip 변경
		Data_Base.TeamInfo pTeam = GameManager.MatchManager.GetInstance().Match_Get_DefTeam();
		
		SetEquip (pTeam);
	}
	
	/// <summary>
	/// Clears the judgment and reaction parameters, returns to Idle, and picks the tired stance
	/// when stamina is below 30%.
	/// </summary>
	public void PitAnimation_reset(){
		am.SetInteger("JudgmentType", -1);
		am.SetFloat("StrikeOutType", 0);
		am.SetFloat("HitByPitchType", 0);
		am.SetFloat("BaseOnBallType", 0);
		am.SetFloat("HomerunType", -1);
		
		am.Play(IdleState);

		Data_Base.PitcherInfo pPit = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
		if ((pPit.Get_CurrentStamina(-1) / pPit.Get_TotalStamina(-1)) * 100f < 30f) {
			am.SetFloat ("ExhaustType", 1f);
		} else {
			am.SetFloat ("ExhaustType", 0f);
		}
	}
	
	/// <summary>
	/// Hiding drops the pitcher 100 units below the field, and showing places it at the first
	/// defensive formation point. Repeated calls with the same value do nothing.
	/// </summary>
	public void setVisble( bool falg ) {
		if( m_bVisible == true && falg == false ) {
			PitAnimation_reset();

			transform.position += new Vector3( 0, -100, 0 );
		}
		else if( m_bVisible == false && falg == true ) {
			transform.position = Data_Base.Database.defenser_formation[0,0];
		}
		
		m_bVisible = falg;
	}
	
	///////////////////////
	// Custom Function
	////////////////////////
	public void Set_Pitching_Course() {
		// 포커싱 해당 코스 기록 저장
		int i = 0;
		float temp = 0.15f;
		
		if (baseBallManager.CBALL().distance.x < -temp) {
			if (baseBallManager.CBALL().distance.y < -temp) {
				i = 0;
			}
			else if (baseBallManager.CBALL().distance.y > temp) {
				i = 6;
			}
			else {
				i = 3;
			}
		}
		else if (baseBallManager.CBALL().distance.x > temp) {
			if (baseBallManager.CBALL().distance.y < -temp) {
				i = 2;
			}
			else if (baseBallManager.CBALL().distance.y > temp)  {
				i = 8;
			}
			else {
				i = 5;
			}
		}
		else {
			if (baseBallManager.CBALL().distance.y < -temp) {
				i = 1;
			}
			else if (baseBallManager.CBALL().distance.y > temp) {
				i = 7;
			}
			else {
				i = 4;
			}
		}
		
		int idxTeam = GameManager.MatchManager.GetInstance().Match_Get_DefTeamType();
		
		// These counters are what Get_PitchingPoint reads, so each thrown pitch lowers the weight
		// of its own cell for the defending team.
		GameManager.MatchManager.GetInstance().matchInfo.pitching_course[idxTeam * 9 + i]++;
		if(  m_pitchingBall.index >= 0 && m_pitchingBall.index < 6 ) {
			GameManager.MatchManager.GetInstance().matchInfo.pitching_balltype[idxTeam*6 + m_pitchingBall.index]++;
		}
	}
	
	// 제구점 터치 
	public void SetPitchingTouch(bool bflag) {
		m_bLocationTouch = bflag;
		
		if (bflag == false) {
			ui_pitchingPoint.setVisible(false);
			GUIManager.Instance.ui_PvpGageSc.SetFinish(0);
			
			if (GameManager.TootaManager.GetInstance().GetState() != EnumList.TOOTA_STATE.PITCHING_THROW) {
				GameManager.TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.CHOOSE_BALL, true);
			}
		}
	}
	
	// 구종 리스트 터치 
	public void SetArsenalTouch(int nTouchArsenal) {
		if ( nTouchArsenal < 6) {
			if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true )
			{
				GUIManager.Instance.ui_pvpFormationScript.setVisible (false);
			}

			m_nTouchArsenal = nTouchArsenal;
			
			m_bThrowgage = true;
			ui_pitchingGage.setVisible(true);
			ui_pitchingGage.setAllGage(0, m_minus_power*0.01f, m_fPerfectTutoZone*0.01f, 0);
			
			m_bArsenalTouch = true;
			
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.EFF19 );
							
			ui_pitchingArsenal.PressTween(nTouchArsenal);

			GUIManager.Instance.ui_PvpGageSc.SetFinish(0);
		}
		else if ( nTouchArsenal < 12) {
			m_bArsenalTouch = false;
		}
	}
	
	// 게이지 TOUCH시 실행되는 함수
	public void PitchingCallBack(int _index) {	
		m_PerfectPitching = 0;
		m_Pitching_Type = 0;

		if (_index == 0) {
			// Example: a zone of 14 and a deficit of 20 need power of at least 66. The overshoot
			// comes at 80, so the perfect window is 66–80.
			if ( m_minus_power < 50f && m_throw_power >= (100f - m_fPerfectTutoZone) - m_minus_power) {
				m_PerfectPitching = 1;
				ui_pitchingGage.setPerfect_effect(1, m_throw_power);
				if (!Director.MenuDirector.GetInstance().m_bTutorial) {
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);

				} else if (!m_bTuto) {
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);
					
					m_bTuto = true;
				}

				if (Util.TutorialMgr.GetInstance ().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_18) {
					Util.TutorialMgr.GetInstance ().ShowTutorialPop (EnumList.eTUTORIAL.GAME_SINGLE_20,0,null, null);
				}
			}
			else {				
				ui_pitchingGage.setPerfect_effect(0, m_throw_power);
				if (Util.TutorialMgr.GetInstance ().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_18) {
					Util.TutorialMgr.GetInstance ().ShowTutorialPop (EnumList.eTUTORIAL.GAME_SINGLE_19,0,null, null);
				}
			}
			
			// A released throw keeps the location the player placed.
			baseBallManager.CBALL().distance = ui_pitchingPoint.GetGapPos();
		}
		else if (_index == 1) {
			ui_pitchingGage.setPerfect_effect(0, m_throw_power);
			if (!Director.MenuDirector.GetInstance().m_bTutorial) {
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF20);
			} else if (!m_bTuto) {
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF20);
				m_bTuto = true;
			}

			// The overshoot roll runs over 1000, shortened by the wild weight in card battles.
			// Cumulative bands of centre, dead, and wild parameters decide the miss, and the rest
			// is a ball.
			int nPitchingError = 1000;
			
			if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE ) // 카드배틀일때 와일드피치 발생 금지
				nPitchingError -= (int)Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_miss_wild;


			m_Pitching_Type = 1;
			
			//= 1. 중앙(ai_pitching_error_center), 데드볼(ai_pitching_error_dead), 볼(ai_pitching_error_ball), 와일드피치(ai_pitching_error_wild)
			int nRam = UnityEngine.Random.Range(0, nPitchingError);
			// Tutorial 18 forces the roll to 0, so the overshoot lands in the centre band.
			if (Util.TutorialMgr.GetInstance ().m_eType == EnumList.eTUTORIAL.GAME_SINGLE_18) {
				Util.TutorialMgr.GetInstance ().ShowTutorialPop (EnumList.eTUTORIAL.GAME_SINGLE_19, 0, null, null);
				nRam = 0;				
			}
			
			if( Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_miss_center > nRam || GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TUTORIAL) {
				float fx = UnityEngine.Random.Range(-0.1f, 0.1f);
				float fy = UnityEngine.Random.Range(-0.1f, 0.1f);
				
				baseBallManager.CBALL().distance = new Vector3(fx, fy, 0);
			}
			else if( Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_miss_dead + Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_miss_center > nRam) {
				float fx = baseBallManager.CBATTER().gameObject.transform.localPosition.x;
				float fy = UnityEngine.Random.Range(-0.6f, 0.1f);
				
				baseBallManager.CBALL().distance = new Vector3(fx, fy, 0);
			}
			else if( Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_miss_dead + Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_miss_center + Data_Base.Database.GetInstance().m_stParameter.stPitchingBallParam.pitching_miss_wild > nRam) {
				m_Pitching_Type = 3;
				
				float fx = UnityEngine.Random.Range(0.6f, 0.7f);
				float fy = UnityEngine.Random.Range(-0.6f, 0.4f);
				
				// 컨트롤 아웃일 경우 기본값: 좌투 해당구역/ 우투 좌구석역
				if (baseBallManager.CBATTER().m_nHand == 1) {
					fx *= -1.0f;
				}
				baseBallManager.CBALL().distance = new Vector3(fx, fy, 0);
			}
			else {
				float fx = UnityEngine.Random.Range(0.6f, 0.7f);
				float fy = UnityEngine.Random.Range(-0.6f, 0.4f);
				
				// 컨트롤 아웃일 경우 기본값: 좌투 해당구역/ 우투 좌구석역
				if (baseBallManager.CBATTER().m_nHand == 1) {
					fx *= -1.0f;
				}
				baseBallManager.CBALL().distance = new Vector3(fx, fy, 0);
			}
		}
		
		// 완벽 컨트롤이 아닐경우 실수 처리
		if (Util.Utility.RandRatio(m_pitchingBall.control_success) == false && m_Pitching_Type != 1) {
			float fErrX = UnityEngine.Random.Range(-m_pitchingBall.control_error, m_pitchingBall.control_error);
			float fErrY = UnityEngine.Random.Range(-m_pitchingBall.control_error, m_pitchingBall.control_error);
			
			baseBallManager.CBALL().distance += new Vector3(fErrX, fErrY, 0f);
		}
		
		ui_pitchingArsenal.setVisible(false);
		
		if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true )
		{

			// In PvP only the chosen ball index is sent, and the state moves to PITCHING_READY to
			// stay in sync.
			baseBallManager.CPITCHER().m_Pitching_ballIndex = m_ballIndex[m_nTouchArsenal];
			Network.CPacketProcessFunction.GetInstance().sendPitcher_Pitching();
			
			Change_State( EnumList.PITCHING_STATE.PITCHING_READY ); // PvpGame 동기화용
		}
		else {
			// The slot touched in the arsenal is mapped to the pitcher's ball index through
			// m_ballIndex.
			Set_NowPitcher_PitchBall( m_ballIndex[m_nTouchArsenal], m_throw_power );
			
			if (Util.TutorialMgr.GetInstance ().m_eType != EnumList.eTUTORIAL.GAME_SINGLE_19
				&& Util.TutorialMgr.GetInstance ().m_eType != EnumList.eTUTORIAL.GAME_SINGLE_20) {
				Change_State( EnumList.PITCHING_STATE.PITCHING );
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the six arsenal buttons for the current pitcher and leaves slot 0 selected.
	/// </summary>
	public void choose_ball_init() {
		Data_Base.PitcherInfo pPit = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();

		ui_pitchingArsenal.setVisible(true);
		
		m_nTouchArsenal = 0;
		
		int i = 0;
		int Index = 0;
		
		// 구종 버튼 비활성화
		for (i = 0; i < 6; i++) {
			m_bArsenalflag[i] = false;
			ui_pitchingArsenal.arsenalBtn[i].SetActive(false);
		}
		
		// 종류별 구질 1개씩 보이기
		for (i = 0; i < pPit.balltype_count; i++) {
			Index = -1;
			
			switch (pPit.ball[i].group) {
			case 23: // 직구
				Index = 0;
				break;
			case 21: // 슬라이더
				Index = 4;
				break;
			case 22: // 커브
				Index = 2;
				break;
			case 24: // 체인지업
				Index = 3;
				break;
			case 27: // 포크볼
				Index = 1;
				break;
			}
			
			if (Index > -1 && m_bArsenalflag[Index] == false) {
				set_Arsenal(Index, i, pPit.ball[i],pPit.get_ballstat(i) );
			}
		}
		
		// 종류별 구질 1개씩 보이기
		for (i = 0; i < pPit.balltype_count; i++) {
			Index = -1;
			
			switch (pPit.ball[i].group) {
			case 25: // 투심
				Index = 0;
				break;
			case 26: // 슬상
				Index = 0;
				break;
			case 28: // 싱커
				Index = 0;
				break;
			}
			
			if (Index > -1) {
				for (int j = 0; j < 6; j++) {
					if (m_bArsenalflag[j] == false) {
						set_Arsenal(j, i, pPit.ball[i],pPit.get_ballstat(i) );
						
						break;	
					}	
				}
			}
		}


	}
	/// <summary>
	/// Turns a stat into a grade from 0 to 4: 70 or less, up to 80, up to 90, up to 95, and above.
	/// Example: 85 gives 2, shown as sprite suffix 3.
	/// </summary>
	private int GetRatingInt(float nValue)
	{
		if (nValue <= 70f)
		{
			return 0;
		}
		if (nValue > 70f && nValue <= 80f) {
			return 1;
		}
		if (nValue > 80f && nValue <= 90f) {
			return 2;
		}
		if (nValue > 90f && nValue <= 95f) {
			return 3;
		}
		return 4;
	}
	
	/// <summary>
	/// Fills slot i with the ball's name, grade sprite and group icon, marks it used and records
	/// the ball index. A group not listed leaves the icon sprite name empty.
	/// </summary>
	private void set_Arsenal(int i, int _ballindex, Data_Base.pitchingBalltype _ball, float stat) {
		ui_pitchingArsenal.arsenalBtn[i].SetActive(true);
		ui_pitchingArsenal.label[i].text = _ball.kor_name;

		ui_pitchingArsenal.grade [i].spriteName = string.Format("in_game_pitcher_gage_{0}" , 1 + GetRatingInt(stat));
		
		m_bArsenalflag[i] = true;
		m_ballIndex[i] = _ballindex;
		
		string str = string.Empty;
		switch (_ball.group) {
		case 23: //직구
			str = "in_game_85";
			break;
		case 21: //슬라이더
			str = "in_game_88";
			break;
		case 22: //커브
			str = "in_game_87";
			break;
		case 24: //체인지업
			str = "in_game_86";
			break;
		case 27: //포크볼
			str = "in_game_86";
			break;
		case 25: //투심
			str = "in_game_88";
			break;
		case 26: //슬상
			str = "in_game_87";
			break;
		case 28: //싱커
			str = "in_game_86";
			break;
		}

		ui_pitchingArsenal.sprite[i].spriteName = str;
		ui_pitchingArsenal.sprite [i].MakePixelPerfect ();
	}
	
	/// <summary>
	/// Passes the current gauge power and pitch type along with the change type to the pitcher's
	/// stamina update.
	/// </summary>
	public void Set_Pitcher_stamina( Data_Base.PitcherInfo pPit, EnumList.STACHANGE_TYPE index) {
		pPit.Set_Pitcher_stamina(index, m_throw_power, m_Pitching_Type);	
	}
	
	private void SetHand() {
		m_Glove [0].SetActive (false);
		m_Glove [1].SetActive (false);

		if (m_nHand == 0) {
			m_Glove[0].SetActive(true); // L
			am.SetFloat ("hand", 0);
		}
		else {
			m_Glove[1].SetActive(true); // R
			am.SetFloat ("hand", 1);
		}
	}

	public void SetSkinHand() {
		// The skin index picks a quadrant of a 2×2 atlas: 0 gives (0, 0), 1 gives (0.5, 0), 2
		// gives (0, -0.5) and 3 gives (0.5, -0.5). The hand texture is loaded only when none is
		// set.
		float fx = (m_skinColor % 2) * 0.5f;
		float fy = (m_skinColor / 2) * -0.5f;
		
		if (skinrenderer[3].material.mainTexture == null) {
			skinrenderer[3].material.mainTexture = Util.Utility.GetInstance().Get_HandTexture();
		}
		
		skinrenderer[3].material.mainTextureOffset = new Vector2(fx, fy);
	}

	public void setFace(int index) {
		// 0: 기본, 1: 위, 2: 아래, 3: 별로, 4:좋음
		int i = 0;
		
		// Index 1 picks face 2 or 4 and index 2 picks face 1 or 5 at random. Any index not listed
		// keeps face 0.
		if (index == 0) {
			i = 0;
		}
		else if (index == 1) {
			int[] _face= new int[2];
			_face[0] = 2;
			_face[1] = 4;
			int k = UnityEngine.Random.Range(0, 2);
			i = _face[k];
		}
		else if (index == 2) {
			int[] _face = new int[2];
			_face[0] = 1;
			_face[1] = 5;
			int k = UnityEngine.Random.Range(0, 2);
			i = _face[k];
		}
		else if (index == 3) {
			i = 1;
		}
		else if (index == 4) {
			i = 5;
		}
		
		// Faces are cells 0.25 wide and 0.125 tall, two per row, inside the skin quadrant.
		// Example: skin 1 and face 5 give (0.75, -0.25).
		float fx = (m_skinColor % 2) * 0.5f +  (i % 2) * 0.25f;
		float fy = (m_skinColor / 2) * -0.5f - (i / 2) * 0.125f;
		int max = m_playerBody.Length;

		// The face texture is assigned once, also to the odd body entries, but the offset is
		// reapplied on every call.
		if (skinrenderer [2].material.mainTexture == null) {
			Texture texf = Util.Utility.GetInstance ().Get_FaceTexture ();		
			skinrenderer [2].material.SetTexture ("_MainTex", texf);

			for (int t=1; t<max; t+=2) {
				m_playerBody[t].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", texf);
			}
		}
		Vector2 v2 = new Vector2 (fx, fy);
		skinrenderer [2].material.mainTextureOffset = v2;

		for (int l=1; l<max; l+=2) {
			m_playerBody[l].GetComponent<SkinnedMeshRenderer>().material.mainTextureOffset = v2;
		}
	}
	
	// 홈런 투구 함수 
	public void HR_Pitching() {
		Change_State( EnumList.PITCHING_STATE.HR_PITCHING_AI );
	}



	// Effect ==================
	// 이펙트 업데이트
	public void Updata_IconEffect() {
		// Keeps the active icon effect 1 unit above bone 2 each frame.
		if ( m_IconEff != null && m_IconEff.activeSelf == true ) {
			m_IconEff.transform.position = m_tPitchingBall[2].transform.position + new Vector3(0, 1f, 0);
		}
	}
	// 이펙트 show
	public void set_IconEffect() {
		if( m_IconEff != null ) {
			m_IconEff.SetActive(true);
		}
	}
	// 이펙트 none
	public void reset_IconEffect() {
		if( m_IconEff != null ) {
			m_IconEff.SetActive(false);
		}
	}
	
	// 감정 표현 ==================
	public void Update_Emoticon() {
		// The emoticon follows 1.5 units above bone 2 and hides itself 2.5 s after set_Emoticon
		// reset its timer.
		if ( m_Emoticon != null && m_Emoticon.activeSelf == true ) {
			m_Emoticon.transform.position = m_tPitchingBall[2].transform.position + new Vector3(0, 1.5f, 0);
			
			m_Emoticon_time += Time.deltaTime;
			
			if( m_Emoticon_time > 2.5f ) {
				reset_Emoticon();
			}
		}
	}
	
	private float m_Emoticon_time;
	public void set_Emoticon( int _index ) {
		if( m_Emoticon != null ) {
			m_Emoticon_time = 0;
			
			// n - 0:점, 1:응원, 2:격려, 3:OK, 4:NO, 5:사탕, 6:피치, 7:베이스볼
			m_Emoticon.SetActive(true);
			
			// The emoticon sheet has four columns of 0.25. Example: index 6 sits in column 2, row
			// 1, at offset (0.5, -0.25).
			float fx = (_index % 4) * 0.25f;
			float fy = (_index / 4) * -0.25f;

			m_Emoticon.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(fx,fy);
		}
	}
	public void reset_Emoticon() {
		if( m_Emoticon != null ) {
			m_Emoticon.SetActive(false);
		}
	}
	
	
	
	/////
	
	private void SpecialFormManager() {
		// A form above 0 loads the special clips and sets specialForm to 1, which pitching_Ready
		// may later raise to 2.
		Data_Base.PitcherInfo pitcher = GameManager.MatchManager.GetInstance ().Match_Get_NowPitcher ();
		if (pitcher.form > 0) {
			SpecialLoad(pitcher.form);
			am.SetFloat ("specialForm", 1);
		} else {
			am.SetFloat ("specialForm", 0);
		}
	}
	/// <summary>
	/// Loads the six clips for the form and swaps them into a new override of the base controller
	/// kept in myController. Each call therefore replaces the previous override instead of layering
	/// on it.
	/// </summary>
	private void SpecialLoad(int index) {
		AnimationClip aniClip0 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip ("g_playerspecial_kr_pitcher/" + index + "_ToSetPosition");
		AnimationClip aniClip1 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip ("g_playerspecial_kr_pitcher/" + index + "_SetPosition");
		AnimationClip aniClip2 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip ("g_playerspecial_kr_pitcher/" + index + "_Pitching");

		AnimationClip aniClip3 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip ("g_playerspecial_kr_pitcher/" + index + "_ToSetPosition_Q");
		AnimationClip aniClip4 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip ("g_playerspecial_kr_pitcher/" + index + "_SetPosition_Q");
		AnimationClip aniClip5 = AssetBundleManager.GetInstance().LoadAsset_AnimationClip ("g_playerspecial_kr_pitcher/" + index + "_Pitching_Q");
		
		AnimatorOverrideController aniOverride = new AnimatorOverrideController ();
		aniOverride.runtimeAnimatorController = myController;

		aniOverride ["ToSetPosition_Sp"] = aniClip0;
		aniOverride ["SetPosition_Sp"] = aniClip1;
		aniOverride ["SpecialPitching"] = aniClip2;

		aniOverride ["ToSetPosition_Sp_Q"] = aniClip3;
		aniOverride ["SetPosition_Sp_Q"] = aniClip4;
		aniOverride ["SpecialPitching_Q"] = aniClip5;

		am.runtimeAnimatorController = aniOverride;
	}
	
	/// <summary>
	/// debug 모드 시에만 멤버 함수로 AnimatorController 처리
	/// </summary>
	public void DebugPitPosGet() {
		if (debug_form > 0) {
			SpecialLoad (debug_form);
			am.SetFloat ("specialForm", 1);
		} else {
			am.SetFloat ("specialForm", 0);
		}
	}
	
	/// <summary>
	/// With new_equip set to 1, slot 5 comes from the team equipment and slots 0–2 from the
	/// pitcher's own parts, while slots 3 and 4 are not loaded. Otherwise all six slots come from
	/// the team. Team part numbers are passed as part - 1, the pitcher's parts as they are, and -1
	/// loads nothing.
	/// </summary>
	public void SetEquip(Data_Base.TeamInfo teaminfo) {
		int index = 0;
		if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1) {
			for (int i=0; i < 6; i++) {
				if (i == 5) {
					if (teaminfo.Get_Equip().nIndex [i] > 0) {
						index = teaminfo.Get_Equip().nParts [i];
						baseBallManager.CITEMMANAGER().SetItemLoad((EnumList.ITEM_TYPE)i, EnumList.ITEM_TARGET.PITCHER, index-1, true, null, this);
					} else {
						baseBallManager.CITEMMANAGER().SetItemLoad((EnumList.ITEM_TYPE)i, EnumList.ITEM_TARGET.PITCHER, -1, true, null, this);
					}
				} else {
					if (i < 3) {
						if (GameManager.MatchManager.GetInstance().Match_Get_NowPitcher() != null 
							&& GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().m_equipData_new.nIndex[i] != 0) {

							if (i == 0) {
								baseBallManager.CITEMMANAGER().SetItemLoad(EnumList.ITEM_TYPE.GOGGLE, EnumList.ITEM_TARGET.PITCHER, GameManager.MatchManager.GetInstance ().Match_Get_NowPitcher().m_equipData_new.nParts[i], true, null, this);
							} else if (i == 1) {
								baseBallManager.CITEMMANAGER().SetItemLoad(EnumList.ITEM_TYPE.LEGGUARD, EnumList.ITEM_TARGET.PITCHER, GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().m_equipData_new.nParts[i], true, null, this);				
							} else if (i == 2) {
								baseBallManager.CITEMMANAGER().SetItemLoad(EnumList.ITEM_TYPE.GLOVES, EnumList.ITEM_TARGET.PITCHER, GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().m_equipData_new.nParts[i], true, null, this);
							}
						} else {
							if (i == 0) {
								baseBallManager.CITEMMANAGER().SetItemLoad(EnumList.ITEM_TYPE.GOGGLE, EnumList.ITEM_TARGET.PITCHER, -1, true, null, this);
							} else if (i == 1) {
								baseBallManager.CITEMMANAGER().SetItemLoad(EnumList.ITEM_TYPE.LEGGUARD, EnumList.ITEM_TARGET.PITCHER, -1, true, null, this);
							} else if (i == 2) {
								baseBallManager.CITEMMANAGER().SetItemLoad(EnumList.ITEM_TYPE.GLOVES, EnumList.ITEM_TARGET.PITCHER, -1, true, null, this);
							}
						}
					}
				}
			}
		} else {
			for (int i=0; i < 6; i++) {
				if (teaminfo.Get_Equip().nIndex[i] > 0) {
					index = teaminfo.Get_Equip().nParts[i];
					baseBallManager.CITEMMANAGER().SetItemLoad((EnumList.ITEM_TYPE)i, EnumList.ITEM_TARGET.PITCHER, index-1, true, null, this);
				} else {
					baseBallManager.CITEMMANAGER().SetItemLoad((EnumList.ITEM_TYPE)i, EnumList.ITEM_TARGET.PITCHER, -1, true, null, this);
				}
			}
		}
	}
}
