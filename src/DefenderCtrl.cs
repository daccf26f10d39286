/*
 * Controls one fielder. Each frame, Update refreshes the animator state and clears the catch and
 * throw flags as the animator returns to idle. While a ball exists, it then runs Check_Tag for the
 * ball holder, followed by Update_State and Update_Action. Update_State steps through m_State.
 * Set_Action keeps a current and a queued action, and Set_ActionDirect turns an action into a
 * destination and a GoTween whose Destroyed state means arrival. Catches end in Check_Catching,
 * which calls outs through MatchManager, and throws are picked by the defence AI and released by
 * the ThrowEvent animation event. Ball state from baseBallManager.CBALL(), such as haveplayer and
 * m_catchframe, is shared state that this fielder both reads and writes.
 */
using UnityEngine;
using GameManager;
using System.Collections.Generic; //추가

/// <summary>
/// One instance per fielding position. m_Type is compared with the ball's haveplayer and
/// m_catchplayer to decide whether this fielder owns the ball, and it is the index other code
/// passes to baseBallManager.CDEFENDER.
/// </summary>
public class DefenderCtrl : BasePlayer {

    public bool m_NewModel;
    public SkinnedMeshRenderer[] skinrenderer;
    public GameObject[] m_Glove;
    /// <summary>
    /// Size of one body's block in m_Glove for the new model. SetHand picks glove body ×
    /// m_CountEachGloveGroup + m_skinColor × 2 + handOffset, so with a group size of 8, body 1,
    /// skin 2 and handOffset 1 it activates glove 13.
    /// </summary>
    public int m_CountEachGloveGroup;
    public GameObject m_Smog;
    public GameObject m_catchBall;
    /// <summary>
    /// Full-path hashes computed once. Update and Update_Throwing compare them with
    /// AnimatorStateInfo.nameHash, and Change_State, ReSet and setCaterAnimation pass them to
    /// Animator.Play.
    /// </summary>
    private static int CaterState = Animator.StringToHash("Cater Layer.CatingType");
    private static int IdleState = Animator.StringToHash("Base Layer.Idle");
    private static int ThrowState = Animator.StringToHash("Base Layer.Throw");
    private static int catch_errorState = Animator.StringToHash("Base Layer.catch_error");
        
    private Animator am;
    private AnimatorStateInfo currentBaseState;
    /// <summary>
    /// Movement tween toward m_posObj. Update_State treats its Destroyed state as "arrived", so
    /// code that stops a fielder destroys it rather than clearing a flag.
    /// </summary>
    private GoTween m_ActionTween;

    public GameObject m_IconEff;

    public EnumList.DEF_TYPE m_Type;
    public int m_idx;
    public string m_name;
    public string m_colorName;
    public Color m_gradeColor;
    int m_nGrade;
    public int m_skinColor;

    public EnumList.DEF_ACTION m_nAction;
    public EnumList.DEF_ACTION m_nAction_next;
    public EnumList.MOVE_TYPE m_MoveType;
    public Vector3 m_posObj;
    public bool m_bVisible;

    /// <summary>
    /// True once the fielder stands at m_posObj or has no destination. Catch and tag logic in
    /// Update_Action and Check_Catching require it.
    /// </summary>
    public bool m_bArrive;
    public EnumList.DEF_STATE m_State;
    public bool m_bThrowing;
    public bool m_bCatch;
    /// <summary>
    /// Base or target the holder intends to throw to, with −1 meaning none. Values 0–3 are base
    /// indices in Get_ThrowDelayTime and Get_ThrowTime, 4 and 5 are other targets, and it is cast
    /// to THROW_TYPE for Set_Throw.
    /// </summary>
    public int m_ThrowingObj;
    /// <summary>
    /// Throw target parked while running. When the fielder arrives holding the ball with action
    /// MOVE, Update_State moves it back into m_ThrowingObj and resets this to −1.
    /// </summary>
    public int m_ThrowingObj_Moving;
    float m_oldArrow;
    public float m_arrow;
    float m_angle;
    /// <summary>
    /// 0 or 1, derived from the player's hand value (≤ 6 gives 0). It drives the animator "hand"
    /// float, the glove choice and the Throw_position row.
    /// </summary>
    public int m_nHand;
    public int m_frameobj;
    float m_curTime;
    public float m_Speed;
    float m_Fielding;
    float m_Throwing;
    float m_TotalSpeed;
    float m_TotalFielding;
    public float m_TotalThrowing;

    float m_shadowSc;
    float m_shadowSc2;
    float m_shadowSc3;
    /// <summary>
    /// Countdown shared by the dive and jump handlers after the catch roll. When it reaches zero
    /// they restore the time scale and return to WAIT.
    /// </summary>
    float m_diving_delaytTime;
    Vector3[] m_dust3DPos;
    int m_dustArrow;

    /// <summary>
    /// Set when a dive or jump catch fails, so the roll happens only once per attempt.
    /// m_Error_catchidx stores what Set_ErrorAction returned, so that the error action can be
    /// cleared later only if it belongs to this fielder.
    /// </summary>
    bool m_bError;
    int m_Error_catchidx;
    /// <summary>
    /// m_bThrow_Event is raised by the ThrowEvent animation event. m_bThrow_Event2 arms the
    /// release, so Update_Throwing shows and launches the ball once per throw; both are re-armed in
    /// ReSet, Change_State(THROW) and at the end of the throw animation.
    /// </summary>
    bool m_bThrow_Event;
    bool m_bThrow_Event2;
    /// <summary>
    /// 1–4, chosen by getThrowType. It feeds the animator "ThrowType" float, selects Throw_position
    /// together with m_nHand, and type 4 suppresses the ball tail.
    /// </summary>
    public int m_throwType;
    /// <summary>
    /// Facing set by getThrowType and applied only when Change_State enters THROW, so getThrowType
    /// has to run first.
    /// </summary>
    float m_targetAngle;
    public Transform m_transform;
    public Transform m_tBattingBall;

    bool m_bflag_icon;
    float m_icon_time;
    /// <summary>
    /// Real-time wait for a networked throw decision in live PvP. After 5 seconds without a packet
    /// the catch branch gives up and resumes the game.
    /// </summary>
    float m_pvp_throw_packet_Time;

    /// <summary>
    /// Creates and immediately destroys a tween. From the start m_ActionTween refers to an object
    /// whose state reads Destroyed, which the BREAK and RUNNING branches take as arrival, and the
    /// calls on it need no null checks.
    /// </summary>
    void Awake() {
        am = gameObject.GetComponent<Animator>();
        m_ActionTween = new GoTween(transform, 1f,
                                    new GoTweenConfig().position(m_posObj, false));
        m_ActionTween.destroy();
        m_ThrowingObj = -1;

        // Head bone transform used elsewhere as an anchor; the lookup searches child objects by
        // name.
        m_tBattingBall = ObjectTools.findChild<Transform>(gameObject, "Bip01 Head", true);
    }
    void Start() {
        // Check_Tag, Get_RunningTime and Get_ThrowDelayTime read m_transform, so they rely on
        // Start having run.
        m_transform = transform;
        if( m_Smog != null ) {
            m_Smog.SetActive(false);
        }
    }
    void Update() {
        // Cached for the whole frame; Update_Throwing reads the same snapshot to detect the end of
        // the throw animation.
        currentBaseState = am.GetCurrentAnimatorStateInfo(0);

        // While the throw or error clip is blending toward Idle, the catch and throw parameters
        // are cleared, so the animator does not re-enter the clip once it reaches Idle.
        if(currentBaseState.nameHash == ThrowState ||
           currentBaseState.nameHash == catch_errorState)
        {
            if (am.GetNextAnimatorStateInfo(0).nameHash == IdleState)
            {
                am.SetFloat("CatchType", -1);
                am.SetBool("bCatching", false);
                am.SetBool("bCatchingError", false);
                am.SetBool("bThrowing", false);
            }
        }
        UpdateS();
        BallCtrl ball = baseBallManager.CBALL();
        // Without a ball object, no state or action logic runs and the fielder only animates.
        if (ball != null) { 
            // Only the fielder holding the ball can tag a runner, and tags are skipped during a
            // base on balls.
            if (ball.m_Ball.haveplayer == (int)m_Type && GameManager.MatchManager.GetInstance().GetState() != EnumList.MATCH_STATE.BASE_ON_BALL)
            {
                this.Check_Tag();
            }
            // State is updated before action, so arrivals and catches detected in Update_State are
            // visible to Update_Action in the same frame.
            Update_State();
            Update_Action();
        }
    }

    /// <summary>
    /// Only records the position; names, stats and looks are loaded later by Change_Setting.
    /// </summary>
    public void Setting(EnumList.DEF_TYPE type)
    {
        m_Type = type;
    }

    /// <summary>
    /// TeamCtrl에서 player 변경패킷이 오는 경우 호출
    /// </summary>
    public void Change_Setting() {
        // Reloads name, colour, ratings, hand, skin and speed for whoever now plays this position.
        // The pitcher comes from the current pitcher and other fielders from the defensive lineup
        // slot mapped by Match_Get_DefenseCurPosition. It ends by pushing the name to the optional
        // naming script.
        if (m_Type == EnumList.DEF_TYPE.P) {
            Data_Base.PitcherInfo pitcher = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
            m_name = pitcher.getPlayerName();
            m_gradeColor = Util.Utility.GetInstance().GetCardColor(pitcher.grade);
            // NGUI colour markup, giving "[rrggbb]name[-]" with the grade colour encoded as hex.
            m_colorName = string.Format("[{0}]{1}[-]", NGUIText.EncodeColor(m_gradeColor), m_name);

            // Pitchers get fixed totals of 70. With them, m_Speed below is (runner_speed_base + 70
            // × runner_speed_cons × 0.01) × infielder_speed_per × 0.01; for example base 5, cons
            // 10 and per 90 give (5 + 7) × 0.9 = 10.8.
            m_TotalSpeed = 70;
            m_TotalFielding = 70;
            m_TotalThrowing = 70;

            // Hand value 7 or more maps to 1, anything up to 6 maps to 0.
            m_nHand = pitcher.hand1 <= 6 ? 0 : 1;
            // Stored zero-based. setFace uses it as a 2×2 texture cell and SetHand as an offset
            // within a glove group.
            m_skinColor = pitcher.player.skin-1;

            // SetHand reads m_nHand and m_skinColor, so both must be assigned before this call.
            SetHand();
            setFace();

            //idle 속도를 현재 발재간 계산식으로
            m_Speed = (Data_Base.Database.GetInstance().m_stParameter.stBatterParam.runner_speed_base +
                                   (m_TotalSpeed * Data_Base.Database.GetInstance().m_stParameter.stBatterParam.runner_speed_cons * 0.01f)) *
                                   Data_Base.Database.GetInstance().m_stParameter.stBatterParam.infielder_speed_per * 0.01f;
        } else {
            // Maps this field position to a lineup index before looking up the batter who plays
            // it.
            int position = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition((int)m_Type, 0);
            Data_Base.BatterInfo batter = GameManager.MatchManager.GetInstance().Match_Get_DefBatter(position);

            m_name = batter.getPlayerName();
            m_gradeColor = Util.Utility.GetInstance().GetCardColor(batter.grade);
            m_colorName = string.Format("[{0}]{1}[-]", NGUIText.EncodeColor(m_gradeColor), m_name);

            m_TotalSpeed = batter.get_TotalSpeed();
            m_TotalFielding = batter.get_TotalFielding();
            m_TotalThrowing = batter.get_TotalThrowing();

            m_nHand = batter.hand2 <= 6 ? 0 : 1;
            m_skinColor = batter.player.skin-1;

            SetHand();
            setFace();

            // Positions ordered before RC in DEF_TYPE use the infield speed formula; the rest use
            // the outfield one.
            if( m_Type < EnumList.DEF_TYPE.RC ) {
                m_Speed = batter.get_infielder_speed();
            } else {
                m_Speed = batter.get_outfielder_speed();
            }
        }

        // The naming script is optional, and the label is only refreshed when one is attached.
        if(baseBallManager.BBMANAGER.m_namingScript != null)
        {
            baseBallManager.BBMANAGER.m_namingScript.NameSetting((int)m_Type, m_name, m_gradeColor);
        }
    }
    
    public void setVisible(bool falg)
    {
        // Hiding a fielder cancels any movement, so it does not reappear mid-run.
        if( m_ActionTween != null ) {
            m_ActionTween.destroy();
        }
        m_bVisible = falg;

        gameObject.SetActive(falg);
        // SetHand only acts while the object is active, so the glove is refreshed after
        // reactivation.
        if( falg ) {
            SetHand();
        }
    }
    public bool getVisible()
    {
        return m_bVisible;
    }
    /// <summary>
    /// Returns the fielder to a fresh per-play state: no actions, WAIT, no throw target, no error.
    /// It also re-arms the throw release and stops movement.
    /// </summary>
    public void ReSet() {
        m_bThrowing = false;
        m_bCatch = false;
        m_nAction = EnumList.DEF_ACTION.NONE;
        m_nAction_next = EnumList.DEF_ACTION.NONE;
        m_State = EnumList.DEF_STATE.WAIT;
        m_bArrive = false;
	    m_ThrowingObj = -1;
	    m_MoveType = EnumList.MOVE_TYPE.STOP_OVER;
	    m_arrow = 0;
	    m_angle = 0;

	    m_bError = false;
	    m_Error_catchidx = -1;

        // Animator parameters are only written while the fielder is flagged visible.
        if (getVisible())
        {
	        am.SetFloat("RunSpeed", -1);
	        m_Smog.SetActive(false);

	        am.SetFloat("CatchType", -1);
	        am.SetFloat("ThrowType", -1);

	        am.SetBool("bCatching", false);
	        am.SetBool("bThrowing", false);
            am.SetBool("bCatchingError", false);
        }
	    m_bThrow_Event = false;
	    // Re-arms the one-shot release in Update_Throwing for the next throw.
	    m_bThrow_Event2 = true;
	    m_ActionTween.destroy();

        // The catcher is left in its current animation; setCaterAnimation controls it separately.
        if(m_Type != EnumList.DEF_TYPE.C)
        {
            am.Play(IdleState);
        }

        reset_IconEffect();
    }

    /// <param name="_view">0:일반, 1:점프, 2:다이빙</param>
    void Set_ChangeView(int _view)
    {

    }

    /// <summary>
    /// Applies the entry effects of a new state (facing, animator parameters, dust, time scale) and
    /// then stores it. m_State still holds the old state inside the switch.
    /// </summary>
    public void Change_State(EnumList.DEF_STATE _state) {

        // Any change out of THROW forces Idle, which includes the THROW → WAIT change at the end
        // of the throw animation.
        if(m_State == EnumList.DEF_STATE.THROW) {
            am.Play(IdleState);
        }
        switch( _state ) {
        case EnumList.DEF_STATE.CHANGE:
            m_arrow = 0;
            break;
        case EnumList.DEF_STATE.WAIT:
        case EnumList.DEF_STATE.WAIT_UP:
            m_bArrive = true;
            m_Smog.SetActive(false);
            // The ball holder turns toward the nearest runner, or toward the world origin when
            // Get_nearRunner returns −1; other fielders face the ball.
            if (baseBallManager.CBALL().m_Ball.haveplayer == (int)m_Type)
            {
                int idx = baseBallManager.CRUNNERAI().Get_nearRunner(transform.position);
                if(idx == -1)
                {
                    m_angle = Util.Utility.GetInstance().GetAngle(transform.position, Vector3.zero);
                }
                else
                {
                    m_angle = Util.Utility.GetInstance().GetAngle(transform.position, baseBallManager.CRUNNER(idx).transform.position);
                }
            } else {
                m_angle = Util.Utility.GetInstance().GetAngle(transform.position, baseBallManager.CBALL().transform.position);
            }
            transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);
            break;
        case EnumList.DEF_STATE.ACCELERATION:
            break;
        case EnumList.DEF_STATE.BREAK:
            break;
        case EnumList.DEF_STATE.RUNNING:
            m_angle = Util.Utility.GetInstance().GetAngle(transform.position, m_posObj);
            transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);
            // Old dust particles are cleared before the dust object is reactivated.
            m_Smog.GetComponent<ParticleSystem>().Clear();
            m_Smog.SetActive(true);
            if (gameObject.activeSelf) {
                am.SetFloat("RunSpeed", m_Speed);
                am.SetFloat("CatchType", -1);
                am.SetBool("bCatching", false);
                am.SetBool("bCatchingError", false);
                am.SetBool("bThrowing", false);
            }

            break;
        // m_bRealThrow stays false until Update_Throwing actually releases the ball, so receivers
        // in Update_Action do not start catching early.
        case EnumList.DEF_STATE.THROW:
            m_bCatch = false;
            m_bThrowing = true;
            m_bThrow_Event2 = true;
            baseBallManager.CDEFENDAI().m_bRealThrow = false;

            transform.rotation = Quaternion.AngleAxis(m_targetAngle, Vector3.up);
            am.SetBool("bThrowing", true);
            am.SetFloat("ThrowType", m_throwType);
            am.SetFloat("RunSpeed", -1);
            m_Smog.SetActive(false);
            break;
        case EnumList.DEF_STATE.DIVING:
            // A dive moves the catch point to the planned diving frame. m_catchframe − 1 is then
            // used as an index into m_posT, so that frame must be at least 1.
            baseBallManager.CBALL().m_Ball.m_catchframe = baseBallManager.CBALL().m_Ball.m_divingCatchframe;
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF10);

            m_angle = Util.Utility.GetInstance().GetAngle(transform.position, 
                        baseBallManager.CBALL().m_Ball.m_posT[baseBallManager.CBALL().m_Ball.m_catchframe-1]);
            transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);
            am.SetFloat("CatchType", 4);
            m_Smog.SetActive(false);
            // Slows play for the dive. With a basic speed of 1.5, Time.timeScale becomes 1.0 until
            // Update_Diving restores it.
            Time.timeScale = Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_BasicGameSpeed) - 0.5f;
            am.SetFloat("RunSpeed", -1);
            break;
        case EnumList.DEF_STATE.JUMP:
            baseBallManager.CBALL().m_Ball.m_catchframe = baseBallManager.CBALL().m_Ball.m_divingCatchframe;
            m_angle = Util.Utility.GetInstance().GetAngle(transform.position, baseBallManager.CBALL().transform.position);
            transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);
            am.SetFloat("CatchType", 3);
            m_Smog.SetActive(false);
            Time.timeScale = Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_BasicGameSpeed) - 0.5f;
            am.SetFloat("RunSpeed", -1);
            break;
        case EnumList.DEF_STATE.CATCH:
                m_pvp_throw_packet_Time = 0;
            // For a batted ball, CatchType is chosen from the ball height at the frame before the
            // catch frame. The rule is above 1.6 → 1, above 0.91 → 0, otherwise 2; for example a
            // height of 1.2 gives 0 and 2.0 gives 1.
            if (m_nAction == EnumList.DEF_ACTION.BALL) {
                float height = baseBallManager.CBALL().m_Ball.m_posT[baseBallManager.CBALL().m_Ball.m_catchframe-1].y;
                // A ball still rising into the catch frame is treated as height 0.45, which always
                // selects CatchType 2.
                if (baseBallManager.CBALL().m_Ball.m_posT[baseBallManager.CBALL().m_Ball.m_catchframe-1].y < baseBallManager.CBALL().m_Ball.m_posT[baseBallManager.CBALL().m_Ball.m_catchframe].y) {
                    height = 0.45f;
                }

                int idx = 0;
                if( height > 1.6f ) {
                    idx = 1;
                } else if( height > 0.91f ) {
                    idx = 0;
                } else {
                    idx = 2;
                }

                m_angle = Util.Utility.GetInstance().GetAngle(transform.position, baseBallManager.CBALL().transform.position);
                transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);
                am.SetFloat("CatchType", idx);
            } else {
                m_angle = Util.Utility.GetInstance().GetAngle(transform.position, baseBallManager.CBALL().transform.position);
                transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);
                am.SetFloat("CatchType", 0);
            }
            m_Smog.SetActive(false);
            break;
        case EnumList.DEF_STATE.RETURN:
            break;
        default:
            break;
        }
        // Stored last, so the cases above could read the previous state.
        m_State = _state;
    }

    void Setting(int type) {
    }
    void AllMove(int formation) {
    }

    /// <summary>
    /// Sets the current action, chooses the destination for it, and starts running there with a
    /// tween. The STOP and NONE actions, and a destination equal to the current position, end
    /// without a tween.
    /// </summary>
    public void Set_ActionDirect(EnumList.DEF_ACTION _action, Vector3 _pos, EnumList.MOVE_TYPE moveType) {
        // Once a dive or jump run is under way, new orders are ignored until m_MoveType changes.
        if(m_MoveType == EnumList.MOVE_TYPE.DIVING || m_MoveType == EnumList.MOVE_TYPE.JUMP) {
            return;
        }
        m_nAction = _action;
        m_MoveType = moveType;
        switch( _action ) {
        // No movement: the fielder counts as arrived at once.
        case EnumList.DEF_ACTION.NONE:
            m_bArrive = true;
            m_frameobj = 0;
            m_curTime = 0;
            return;
        case EnumList.DEF_ACTION.HOME:
            // Home uses the offset itself as the position. The bases below subtract their offset
            // from Base_Position.
            m_posObj = Data_Base.Database.Defenser_baseAdd[0];
            break;
        case EnumList.DEF_ACTION.B1:
            m_posObj = Data_Base.Database.Base_Position[(int)EnumList.BASE_TYPE.BASE_1] - Data_Base.Database.Defenser_baseAdd[1];
            break;
        case EnumList.DEF_ACTION.B2:
            m_posObj = Data_Base.Database.Base_Position[(int)EnumList.BASE_TYPE.BASE_2] - Data_Base.Database.Defenser_baseAdd[2];
            break;
        case EnumList.DEF_ACTION.B3:
            m_posObj = Data_Base.Database.Base_Position[(int)EnumList.BASE_TYPE.BASE_3] - Data_Base.Database.Defenser_baseAdd[3];
            break;
        case EnumList.DEF_ACTION.RELAY_SS:
        case EnumList.DEF_ACTION.RELAY_2B:
            m_posObj = _pos;
            break;
        case EnumList.DEF_ACTION.BALL:
        case EnumList.DEF_ACTION.CATCH:
            // Claims the ball as this fielder's catch. The target is dropped to ground level
            // because the supplied point can be in the air.
            baseBallManager.CBALL().m_Ball.m_catchplayer = m_Type;
            m_posObj = _pos;
            m_posObj.y = 0;
            break;
        case EnumList.DEF_ACTION.COVER:
        case EnumList.DEF_ACTION.MOVE:
        case EnumList.DEF_ACTION.MOVE_TAG:
            m_posObj = _pos;
            break;
        // Enters BREAK and destroys the tween; the BREAK branch of Update_State then sees
        // Destroyed and switches to WAIT on a later frame.
        case EnumList.DEF_ACTION.STOP:
            m_State = EnumList.DEF_STATE.BREAK;
            m_MoveType = EnumList.MOVE_TYPE.STOP_OVER;
            am.SetFloat("RunSpeed", -1);
            m_Smog.SetActive(false);

            m_ActionTween.destroy();
            return;
        case EnumList.DEF_ACTION.MOVE_DUGOUT:
            m_posObj = Data_Base.Database.Dugout_formation[GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex];
            break;
        // The bunt actions set no new destination, so the fielder runs toward whatever m_posObj
        // already held.
        case EnumList.DEF_ACTION.MOVE_BUNT_1B:
            break;
        case EnumList.DEF_ACTION.MOVE_BUNR_3B:
            break;
        default:
            break;
        }

        // Exact vector equality; any tiny offset still starts a run.
        if( transform.position == m_posObj ) {
            m_bArrive = true;
            m_frameobj = 0;
            m_curTime = 0;
            return;
        }

        // RUNNING is entered before m_frameobj is computed, so the facing toward m_posObj is
        // already set.
        Change_State(EnumList.DEF_STATE.RUNNING);   // move 상태로 바꿈
        m_curTime = 0;
        m_frameobj = 0;

        m_frameobj = baseBallManager.CDEFENDAI().Get_RunningFrame(transform.position, m_posObj, 0, m_Speed, 0, 0, (int)m_MoveType, -1);
        m_bArrive = false;

        float speed = m_Speed;
        // Extra 10 % speed only affects the tween duration in InitMoveing.
        if (baseBallManager.CBALL().m_Ball.haveplayer == (int)m_Type)
        {
            // The ball holder runs this move 10 % faster; m_Speed itself stays as set.
            speed *= 1.1f;
        }
        InitMoveing(speed);
    }

    /// <summary>
    /// Changes the current action and manages the queued one in m_nAction_next. With _bnext false
    /// the action simply replaces both slots. Repeating the current action returns without
    /// resetting m_curTime and m_frameobj.
    /// </summary>
    public void Set_Action(EnumList.DEF_ACTION _action, bool _bnext) {
        if( m_nAction == _action ) {
            return;
        }
        m_curTime = 0;
        m_frameobj = 0;

        if( _bnext ) {
            // Finishing an action when the current one is a value up to MOVE_DUGOUT clears only
            // the queue and leaves m_nAction unchanged. Otherwise a queued action is promoted, or
            // the fielder drops to NONE.
            if( _action == EnumList.DEF_ACTION.NONE ) {
                if (m_nAction != EnumList.DEF_ACTION.NONE && (int)m_nAction <= (int)EnumList.DEF_ACTION.MOVE_DUGOUT) {
                    m_nAction_next = EnumList.DEF_ACTION.NONE;
                }
                else if( m_nAction_next != EnumList.DEF_ACTION.NONE ) {
                    m_nAction = m_nAction_next;
                    m_nAction_next = EnumList.DEF_ACTION.NONE;
                } else {
                    m_nAction = _action;
                }
            } else if( _action == EnumList.DEF_ACTION.STOP ) {
                if( m_nAction == EnumList.DEF_ACTION.MOVE ) {
                    if( m_nAction_next != EnumList.DEF_ACTION.NONE ) {
                        m_nAction = m_nAction_next;
                        m_nAction_next = EnumList.DEF_ACTION.NONE;
                    } else {
                        m_nAction = m_nAction_next = EnumList.DEF_ACTION.NONE;
                    }
                }
            } else {
                // Taking the CATCH action also marks this fielder as the ball's intended catcher.
                if(_action == EnumList.DEF_ACTION.CATCH)
                    baseBallManager.CBALL().m_Ball.m_catchplayer = m_Type;

                if(  m_nAction != _action ) {
                    // A new base-cover action (HOME to B3) clears the queue. Another action keeps
                    // the current base cover queued, unless a base is already queued. For example,
                    // a fielder covering B2 and told to chase the ball ends with m_nAction BALL
                    // and m_nAction_next B2.
                    if( _action > EnumList.DEF_ACTION.NONE && _action <= EnumList.DEF_ACTION.B3 ) {
                        m_nAction_next = EnumList.DEF_ACTION.NONE;
                    } else if( !(m_nAction_next > EnumList.DEF_ACTION.NONE && m_nAction_next <= EnumList.DEF_ACTION.B3) ) {
                        if( m_nAction > EnumList.DEF_ACTION.NONE && m_nAction <= EnumList.DEF_ACTION.B3 ) {
                            m_nAction_next = m_nAction;
                        }
                    }
                } else {
                    m_nAction_next = EnumList.DEF_ACTION.NONE;
                }
                m_nAction = _action;
                // Prevents the queue from repeating the action just started.
                if( m_nAction == m_nAction_next ) {
                    m_nAction_next = EnumList.DEF_ACTION.NONE;
                }
            }
        } else {
            // Non-queued form: replace the action and forget any queue.
            m_nAction_next = EnumList.DEF_ACTION.NONE;
            m_nAction = _action;
        }
    }

    /// <summary>
    /// The run time is distance ÷ speed, cut down to whole 0.02-second steps and then shortened by
    /// one step. For example, 10 units at speed 8 gives 1.25 s → 62 steps → 1.22 s.
    /// </summary>
    void InitMoveing(float speed) {
        var dist = Vector3.Distance(this.transform.position, m_posObj);
        float runTime = dist / speed;
        int runSteps = (int)(runTime/0.02f);
        runTime = runSteps * 0.02f - 0.02f;

        m_ActionTween.destroy();
        // For very short runs the result is 0 or less, no new tween is made, and the destroyed
        // tween signals arrival on the next state update. For example, 0.2 units at speed 8 gives
        // 1 step → 0 s.
        if( runTime > 0 ) {
            m_ActionTween = Go.to(transform, runTime, new GoTweenConfig().position(m_posObj, false));
        }
    }
    /// <summary>
    /// Stops a run in place without changing state. The MOVE action calls this before throwing
    /// mid-run.
    /// </summary>
    void StopMoving() {
        am.SetFloat("RunSpeed", -1);
	    m_Smog.SetActive(false);
	    m_ActionTween.destroy();
    }
    public GoTweenState GetActionState() {
        return m_ActionTween.state;
    }
    /// <summary>
    /// Drops all actions and enters BREAK with the tween destroyed, so the BREAK branch returns the
    /// fielder to WAIT on a later frame.
    /// </summary>
    public void ActionStop() {
        Set_Action(EnumList.DEF_ACTION.NONE, false);
        m_State = EnumList.DEF_STATE.BREAK;
        m_MoveType = EnumList.MOVE_TYPE.STOP_OVER;
        ActionEndBreak();
    }

    int Get_Action() {
        return (int)m_nAction;

    }

    /// <summary>
    /// Per-frame state handler. WAIT decides and issues throws for the holder, RUNNING and BREAK
    /// detect arrival, CATCH waits briefly and then picks a throw target, and the other states
    /// defer to their Update_ methods.
    /// </summary>
    void Update_State() {

        bool bready = true;

        switch( m_State ) {
        case EnumList.DEF_STATE.WAIT:
        case EnumList.DEF_STATE.WAIT_UP:
            if (baseBallManager.CBALL().m_Ball.haveplayer == (int)m_Type)
            {
                int idx = baseBallManager.CRUNNERAI().Get_nearRunner(transform.position);
            } else if (m_Type == EnumList.DEF_TYPE.P) {
                m_angle = Util.Utility.GetInstance().GetAngle(transform.position, baseBallManager.CBALL().transform.position);
                transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);
            }
            // Throw decisions need fewer than three outs, no ball in flight, this fielder holding
            // a caught ball, and m_ThrowTime at or below zero.
            if(GameManager.MatchManager.GetInstance().GetOutCount() < 3 &&
               !baseBallManager.CBALL().m_Ball.m_bThrowing &&
               (baseBallManager.CBALL().m_Ball.haveplayer == (int)m_Type && baseBallManager.CBALL().m_bCatch && baseBallManager.CBALL().m_Ball.m_ThrowTime <= 0)) {

                // The AI picks a target when none is set and either the local side is batting or
                // auto-defence, auto-play or single PvP mode is on. Any other case with a target
                // already set re-issues that throw instead.
                if( ((GameManager.MatchManager.GetInstance().Match_isMyAttack() && m_ThrowingObj == -1) &&
                     (GameManager.MatchManager.GetInstance().GetState()!= EnumList.MATCH_STATE.HOLDRUN || m_ThrowingObj == -1)) 
                     || 
                    (m_ThrowingObj == -1 && (Data_Base.Database.GetInstance().m_stOption.bAutoDefending|| GameManager.MatchManager.GetInstance().matchInfo.m_bAutoPlay || baseBallManager.BBMANAGER.m_Single_Pvp_Mode))) {
                    // When the local side is batting, the shared m_defenser_delay_Time must build
                    // up to 0.05 s before the AI throws. Check_Catching resets it to zero on each
                    // catch.
                    if(GameManager.MatchManager.GetInstance().Match_isMyAttack())
                    {
                        GameManager.MatchManager.GetInstance().m_defenser_delay_Time += Time.deltaTime;
                        if (GameManager.MatchManager.GetInstance().m_defenser_delay_Time < 0.05f)
                        {
                            bready = false;
                        }

                    }
                    if (bready)
                    {
                        // Get_ThrowBase returning −1 means the holder keeps the ball, which is
                        // recorded on the ball as m_bLastCatch.
                        m_ThrowingObj = baseBallManager.CDEFENDAI().Get_ThrowBase((int)m_Type);
                        baseBallManager.CBALL().m_bLastCatch = false;
                        if (m_ThrowingObj == -1)
                        {
                            baseBallManager.CBALL().m_bLastCatch = true;
                        }

                        if (m_ThrowingObj > -1)
                        { //태그 방지
                            baseBallManager.CDEFENDAI().Set_Throw((int)m_Type, (EnumList.THROW_TYPE)m_ThrowingObj);
                        }
                    }
                } else if (m_ThrowingObj != -1) {
                    baseBallManager.CDEFENDAI().Set_Throw((int)m_Type, (EnumList.THROW_TYPE)m_ThrowingObj);
                }
            }else if(m_nAction == EnumList.DEF_ACTION.MOVE_DUGOUT && m_bArrive){
                if(m_curTime < 0.3f)
                    m_curTime += Time.deltaTime;
            }
            break;
        case EnumList.DEF_STATE.ACCELERATION:
            break;
        case EnumList.DEF_STATE.BREAK:
            // BREAK lasts until the tween is gone; Set_ActionDirect(STOP) and ActionStop destroy
            // it, so this normally completes on the next frame.
            if( m_ActionTween.state == GoTweenState.Destroyed ) {
                m_bArrive = true;
                am.SetFloat("RunSpeed", -1);
                m_Smog.SetActive(false);
                Change_State(EnumList.DEF_STATE.WAIT);
            }
            break;
        case EnumList.DEF_STATE.RUNNING:
            // Dives and jumps are triggered by ball frame, counted back from m_divingCatchframe.
            // With a diving frame of 80, a dive starts at frame 50 and a jump at frame 70.
            if(m_MoveType == EnumList.MOVE_TYPE.DIVING) {
                if( baseBallManager.CBALL().m_Ball.m_frame >= baseBallManager.CBALL().m_Ball.m_divingCatchframe-30 ) {
                    Change_State(EnumList.DEF_STATE.DIVING);
                }
            } else if( m_MoveType == EnumList.MOVE_TYPE.JUMP ) {
                if( baseBallManager.CBALL().m_Ball.m_frame >= baseBallManager.CBALL().m_Ball.m_divingCatchframe-10 ) {
                    Change_State(EnumList.DEF_STATE.JUMP);
                }
            }

            // Tween finished, meaning the fielder has arrived.
            if( m_ActionTween.state == GoTweenState.Destroyed ) {
                m_bArrive = true;
                // A holder who ran with the ball treats the pending throw target as the base
                // reached. The value is stored in m_nAction and passed to Check_Catching as the
                // base touched, and the throw target is cleared.
                if (baseBallManager.CBALL().m_Ball.haveplayer == (int)m_Type) {
                    int type = m_ThrowingObj;
                    m_ThrowingObj = -1;
                    m_nAction = (EnumList.DEF_ACTION)type;
                    baseBallManager.CBALL().m_Ball.m_ThrowTime = 0;
                    Check_Catching(type);
                    // After a MOVE, the target parked in m_ThrowingObj_Moving becomes the live
                    // throw target.
                    if (m_nAction == EnumList.DEF_ACTION.MOVE && m_ThrowingObj_Moving != -1) {
                        m_ThrowingObj = m_ThrowingObj_Moving;
                        m_ThrowingObj_Moving =-1;
                    }
                }
                am.SetFloat("RunSpeed", -1);
                m_Smog.SetActive(false);
                Change_State(EnumList.DEF_STATE.WAIT);
            }
            break;
        case EnumList.DEF_STATE.THROW:
            Update_Throwing();
            break;
        case EnumList.DEF_STATE.DIVING:
            Update_Diving();
            break;

        case EnumList.DEF_STATE.JUMP:
            Update_Jump();
            break;
        case EnumList.DEF_STATE.CATCH:
            // A fielder who has just caught the ball waits until the ball's m_CatchDelayTime
            // reaches 0.05 s. It then picks a target, lets the holder run or throw, and returns to
            // WAIT.
            if( baseBallManager.CBALL().m_Ball.haveplayer == (int)m_Type && m_bCatch && !m_bThrowing ) {
                bool ready = true;
                baseBallManager.CBALL().m_Ball.m_CatchDelayTime += Time.deltaTime;
                if (baseBallManager.CBALL().m_Ball.m_CatchDelayTime >= 0.05f)
                {
                    bool bTmpThrow = false;
                        // && binds tighter than ||, so auto-defending only matters in the last
                        // clause, when there is no target or the target is 5 or more.
                        if (GameManager.MatchManager.GetInstance().Match_isMyAttack()
                   || GameManager.MatchManager.GetInstance().matchInfo.m_bAutoPlay
                   || baseBallManager.BBMANAGER.m_Single_Pvp_Mode
                    || (m_ThrowingObj == -1 || m_ThrowingObj >= 5) && Data_Base.Database.GetInstance().m_stOption.bAutoDefending
                    )
                        {
                            m_ThrowingObj = baseBallManager.CDEFENDAI().Get_ThrowBase((int)m_Type);
                            
                        }

                    // Live PvP: the client whose side is batting computes the defender's choice
                    // and sends it. The other client waits for that choice instead of computing
                    // its own.
                    if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && GameManager.MatchManager.GetInstance().m_bPvp_Live_Play == true)
                    {
                       
                            if (GameManager.MatchManager.GetInstance().Match_isMyAttack())
                            {
                                ready = true;
                                Network.CPacketProcessFunction.GetInstance().SendDefender_throw(((int)m_Type),
                                                                                                 m_ThrowingObj, 
                                                                                                 baseBallManager.CBALL().m_bLastCatch);
                            }
                            else
                            {
                                
                                // The receiving side discards any local choice and uses only a
                                // received target.
                                m_ThrowingObj = -1;
                                // A received record for this fielder is applied and consumed, and
                                // the game unfreezes.
                                if (GameManager.MatchManager.GetInstance().m_recv_Defender_data.m_recv_Defender_data_flag)
                                {
                                    if (GameManager.MatchManager.GetInstance().m_recv_Defender_data.m_Defindex ==  (int)m_Type)
                                    {
                                        m_ThrowingObj = GameManager.MatchManager.GetInstance().m_recv_Defender_data.m_type;
                                        GameManager.MatchManager.GetInstance().m_recv_Defender_data.m_recv_Defender_data_flag = false;
                                        m_pvp_throw_packet_Time = 0.0f;
                                        Time.timeScale = 1;
                                        ready = true;
                                    }
                                    else if (GameManager.MatchManager.GetInstance().m_Queue_recv_Defender_data.Count > 0)
                                    {

                                        GameManager.MatchManager.GetInstance().m_Queue_recv_Defender_data.Enqueue(
                                            GameManager.MatchManager.GetInstance().m_recv_Defender_data);

                                        GameManager.MatchManager.GetInstance().m_recv_Defender_data = 
                                            GameManager.MatchManager.GetInstance().m_Queue_recv_Defender_data.Dequeue();
                                        ready = false;
                                    }
                                    else
                                    {
                                        ready = false;
                                    }
                                }
                                else
                                {
                                    // Nothing received yet: the game is frozen (timeScale 0) while
                                    // waiting.
                                    Time.timeScale = 0;
                                    ready = false;
                                }
                            }
                            
                        
                    }
                    // Counted with RealTime.deltaTime because game time does not advance at
                    // timeScale 0. After 5 s the wait is abandoned and play resumes with
                    // m_ThrowingObj still −1.
                    if (Time.timeScale == 0)
                    {
                        m_pvp_throw_packet_Time += RealTime.deltaTime;
                        
                        if (m_pvp_throw_packet_Time > 5.0f)
                        {
                            ready = true;
                            m_pvp_throw_packet_Time = 0.0f;
                            Time.timeScale = 1;
                        }
                    }

                    if (ready)
                    {
                        // Only targets 0–3 are bases, so only they are checked for whether
                        // carrying the ball there beats throwing.
                        if (m_ThrowingObj >= 0 && m_ThrowingObj < 4)
                        {
                            Get_ThrowTime(m_ThrowingObj, ref bTmpThrow);
                        }

                        // When running or no cover wins, m_ThrowTime is 0 so the WAIT branch acts
                        // at once; otherwise it is the distance-based delay from
                        // Get_ThrowDelayTime.
                        if(bTmpThrow)
                        {
                            baseBallManager.CBALL().m_Ball.m_ThrowTime = 0;
                        }
                        else
                        {
                            baseBallManager.CBALL().m_Ball.m_ThrowTime = Get_ThrowDelayTime(m_ThrowingObj);
                        }
                        // Ends the CATCH action, promoting any queued base cover, before the WAIT
                        // branch takes over the throw.
                        Set_Action(EnumList.DEF_ACTION.NONE, true);
                        Change_State(EnumList.DEF_STATE.WAIT);
                    }
                }
            }
            break;
        case EnumList.DEF_STATE.RETURN:
            break;
        default:
            break;
        }
        // Accumulates for every state on each frame.
        m_curTime += Time.deltaTime;
    }

    /// <summary>
    /// Per-frame action handler. The ball's m_bStop overrides everything; otherwise it starts
    /// queued actions, throws mid-run when needed, and turns a ball chase or a cover assignment
    /// into a catch once the ball's frame reaches m_catchframe.
    /// </summary>
    void Update_Action() {
        // When the ball stops, every fielder still running is braked with STOP_BREAK and nothing
        // else is processed.
        if( baseBallManager.CBALL().m_bStop ) {
            if( !m_bArrive && m_nAction != EnumList.DEF_ACTION.STOP ) {
                Set_ActionDirect(EnumList.DEF_ACTION.STOP, Vector3.zero, EnumList.MOVE_TYPE.STOP_BREAK);
            }
            return;
        }

        switch( m_nAction ) {
        // Starts a queued action with _bnext false. This only sets the action and does not start
        // movement.
        case EnumList.DEF_ACTION.NONE:
            if( m_nAction_next != EnumList.DEF_ACTION.NONE ) {
                Set_Action(m_nAction_next, false);
            } else if( m_State == EnumList.DEF_STATE.WAIT || m_State == EnumList.DEF_STATE.WAIT_UP ) {
                m_bArrive = true;
            }
            break;
        case EnumList.DEF_ACTION.HOME:
        case EnumList.DEF_ACTION.B1:
        case EnumList.DEF_ACTION.B2:
        case EnumList.DEF_ACTION.B3:
            // A base cover that has arrived, thrown and caught is put back to WAIT unless it is
            // returning.
            if( m_bArrive && m_bThrowing && m_bCatch && m_State != EnumList.DEF_STATE.RETURN ) {
                m_State = EnumList.DEF_STATE.WAIT;
            }
            break;
        case EnumList.DEF_ACTION.RELAY_SS:
        case EnumList.DEF_ACTION.RELAY_2B:
            break;
        case EnumList.DEF_ACTION.MOVE:
            // A holder running to a base with a throw target and an elapsed m_ThrowTime asks
            // Get_ThrowTime whether carrying still wins. If not, it stops in place and throws.
            if (!m_bArrive && (int)m_Type == baseBallManager.CBALL().m_Ball.haveplayer && baseBallManager.CBALL().m_Ball.m_ThrowTime <= 0&& m_ThrowingObj > -1 ) {
                bool bTouchBase = false;
                Get_ThrowTime(m_ThrowingObj, ref bTouchBase);
                if( !bTouchBase ) {
                    StopMoving();
                    baseBallManager.CDEFENDAI().Set_Throw((int)m_Type, (EnumList.THROW_TYPE)m_ThrowingObj);
                }
            }
            break;

        case EnumList.DEF_ACTION.BALL:
            // Chasing a batted ball only matters while nobody holds it.
            if( baseBallManager.CBALL().m_Ball.haveplayer == -1 ) {
                // A fielder already waiting at the spot switches to CATCH; Change_State runs while
                // m_nAction is still BALL, so the height-based CatchType is used. It catches at
                // once if the ball has already reached the catch frame.
                if( m_State == EnumList.DEF_STATE.WAIT ||
                    m_State == EnumList.DEF_STATE.WAIT_UP ) {
                    Change_State(EnumList.DEF_STATE.CATCH);
                    Set_Action(EnumList.DEF_ACTION.CATCH, true);
                    if( baseBallManager.CBALL().m_Ball.m_catchframe <= baseBallManager.CBALL().m_Ball.m_frame ) {
                        Check_Catching(-1);
                    }
                } else if( baseBallManager.CBALL().m_Ball.m_divingCatchframe <= 0 && baseBallManager.CBALL().m_Ball.m_catchframe-1 <= baseBallManager.CBALL().m_Ball.m_frame ) {
                    // Reached only if the fielder is not waiting at the spot: with no diving catch
                    // planned (m_divingCatchframe ≤ 0), it catches one frame early without waiting
                    // to arrive.
                    Change_State(EnumList.DEF_STATE.CATCH);
                    Set_Action(EnumList.DEF_ACTION.CATCH, true);
                    Check_Catching(-1);
                }
            }
            break;
        
        case EnumList.DEF_ACTION.CATCH:
            // Receiving a throw requires being in place, a loose ball, a released throw
            // (m_bRealThrow) and no catch yet.
            if( m_bArrive && baseBallManager.CBALL().m_Ball.haveplayer == -1 && baseBallManager.CDEFENDAI().m_bRealThrow && !m_bCatch ) {
                if(m_State == EnumList.DEF_STATE.WAIT || m_State == EnumList.DEF_STATE.WAIT_UP) {
                    // The catch animation starts when the ball is under 35 frames away; for
                    // example a catch frame of 120 at frame 90 leaves 30, so CATCH begins.
                    if( (baseBallManager.CBALL().m_Ball.m_catchframe - baseBallManager.CBALL().m_Ball.m_frame) < 35 ) {
                        Change_State(EnumList.DEF_STATE.CATCH);
                    }
                }
                if( baseBallManager.CBALL().m_Ball.m_frame >= baseBallManager.CBALL().m_Ball.m_catchframe ) {
                    baseBallManager.CBALL().setBallDropSpot(false);
                    baseBallManager.CBALL().m_Ball.m_CatchDelayTime = 0;
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF13);
                    // Clearing m_bRealThrow stops this branch from firing again for the same
                    // throw.
                    baseBallManager.CDEFENDAI().m_bRealThrow = false;
                    Check_Catching(-1); // 캐치
                }
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Runs the THROW state. It releases the ball once after the animation event, ends the state
    /// when the throw clip completes, and hands the ball off when a relay target is set.
    /// </summary>
    void Update_Throwing() {
        // Throwing is suspended while the match is in CARDBATTLE.
        if (GameManager.MatchManager.GetInstance().GetState() == EnumList.MATCH_STATE.CARDBATTLE)
            return;

        // All three flags are needed: throwing, the animation event fired, and release armed.
        // Clearing both event flags makes the release happen once.
        if (m_bThrowing && m_bThrow_Event && m_bThrow_Event2) {
            baseBallManager.CBALL().setVisible(true);
            // Throw type 4 is released without the ball tail.
            if (m_throwType != 4) {
                baseBallManager.CBALL().setBallTail(true);
            }
            baseBallManager.CBALL().m_bCatch = false;
            m_bThrow_Event = false;
            m_bThrow_Event2 = false;
            baseBallManager.CDEFENDAI().m_bRealThrow = true;

            // Outside hold-run and steal plays, the camera switches to the intended catcher: a
            // fixed camera under auto-play, a moving camera otherwise.
            if( GameManager.MatchManager.GetInstance().GetState() != EnumList.MATCH_STATE.HOLDRUN&&
                GameManager.MatchManager.GetInstance().GetState() != EnumList.MATCH_STATE.STEAL) {
                if(GameManager.MatchManager.GetInstance().matchInfo.m_bAutoPlay) {
                    CameraManager.GetInstance().SetPixedCamera(
                        VIEW_TYPE.PIXED_HOMEBASE_OVER,
                        baseBallManager.CDEFENDER(baseBallManager.CBALL().m_Ball.m_catchplayer).transform, 3);

                    CameraManager.GetInstance().PiexdCam_zoomReturn();
                } else {
                    CameraManager.GetInstance().SetMoveCamera(
                        VIEW_TYPE.MOVETARGET2,
                        baseBallManager.CDEFENDER(baseBallManager.CBALL().m_Ball.m_catchplayer).transform,
                        true);
                }
            }
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF08);
        }

        // The throw ends when the Throw clip completes (normalizedTime ≥ 1). Change_State also
        // plays Idle because the state is still THROW.
        if( currentBaseState.nameHash == ThrowState && currentBaseState.normalizedTime >= 1.0f ) {
            am.SetFloat("CatchType", -1);
            am.SetBool("bCatching", false);
            am.SetBool("bCatchingError", false);

            m_bThrowing = false;
            m_bThrow_Event2 = true;
            am.SetBool("bThrowing", false);
            Change_State(EnumList.DEF_STATE.WAIT);
        }

        // A relay target set on the ball makes this fielder pass the ball on immediately. The
        // holder gives up possession, and m_ThrowingObj is cleared only after ThrowRelayer copies
        // it to the receiver.
        if( baseBallManager.CBALL().m_Ball.m_ThrowingRelayer != -1 ) {
            ThrowRelayer();
            m_ThrowingObj = -1;

            baseBallManager.CBALL().m_Ball.m_ThrowingPlayer = (int)m_Type;
            baseBallManager.CBALL().m_Ball.haveplayer = -1;
            baseBallManager.CBALL().m_Ball.m_bThrowing = false;
            m_bCatch = false;
        }
    }

    void ThrowRelayer() {
        // Launches a relay throw to whichever fielder has the action stored in m_ThrowingRelayer,
        // finds the receiver's catch frame and assigns the receiver the catch. If nobody has that
        // action, only the relay flag is cleared.
        int idx = baseBallManager.CDEFENDAI().Get_ActionPlayer((EnumList.DEF_ACTION)baseBallManager.CBALL().m_Ball.m_ThrowingRelayer);
        if( idx != -1 ) {
            float angle;
            float distance;

            BALL_TYPE type = BALL_TYPE.THROW_REPLAY;
            // Initialises the ball for a relay throw before its force is set from distance, angle
            // and this fielder's throwing total.
            baseBallManager.CBALL().Ball_initialize(type);

            distance = Util.Utility.GetInstance().vDistance(transform.position, baseBallManager.CDEFENDER(idx).transform.position);
            angle = Util.Utility.GetInstance().GetAngle(transform.position, baseBallManager.CDEFENDER(idx).transform.position);

            baseBallManager.CBALL().m_Ball.m_bFence = false;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);

            baseBallManager.CBALL().Ball_force_setting_throw(type, distance, angle, m_TotalThrowing, false);
            int frame;
            int catchFrame = 0;
            float frameDistance;

            // The catch frame is the trajectory frame closest to the receiver; for example, if
            // frame 37 is nearest, m_catchframe becomes 37. If no frame comes within 1000 units,
            // it stays 0.
            float minDistance = 1000.0f;
            for ( frame = 0 ; frame < baseBallManager.CBALL().m_Ball.m_maxframe ; frame++ ) {
                frameDistance = Util.Utility.GetInstance().vDistance(baseBallManager.CDEFENDER(idx).transform.position,
                                                                     baseBallManager.CBALL().m_Ball.m_posT[frame]);

                if( frameDistance < minDistance ) {
                    catchFrame = frame;
                    minDistance = frameDistance;
                }
            }

            // The receiver is marked arrived so the CATCH branch of its Update_Action can fire,
            // and it inherits this thrower's target base.
            baseBallManager.CDEFENDER(idx).Set_Action(EnumList.DEF_ACTION.CATCH, true);
            baseBallManager.CDEFENDER(idx).m_bArrive = true;
            baseBallManager.CDEFENDER(idx).m_ThrowingObj = m_ThrowingObj;
            baseBallManager.CBALL().m_Ball.m_catchframe = catchFrame;
            baseBallManager.CBALL().m_bCatch = false;
            baseBallManager.CBALL().m_Ball.m_bThrowing = true;
            baseBallManager.CBALL().m_Ball.m_ThrowingRelayer = -1;
        }
        // Cleared even when no receiver is found, so Update_Throwing does not retry.
        baseBallManager.CBALL().m_Ball.m_ThrowingRelayer = -1;
    }

    /// <summary>
    /// Resolves a dive once the ball reaches the catch frame. An unreachable dive only plays the
    /// error animation. A reachable one rolls success against fielding, then runs a timed wind-down
    /// that restores the time scale and returns to WAIT.
    /// </summary>
    void Update_Diving() {
        // m_bdivingCheck false marks a dive that cannot reach the ball, so no roll is made.
        if( !baseBallManager.CBALL().m_Ball.m_bdivingCheck ) {
            if( baseBallManager.CBALL().m_Ball.m_catchframe <= baseBallManager.CBALL().m_Ball.m_frame ) {
                if( m_diving_delaytTime <= 0 ) {
                    m_diving_delaytTime = 0.4f;
                    am.SetBool("bCatchingError", true);
                }
            }
        } else {
            // The roll happens once, at or after the catch frame, if the ball is still uncaught
            // and no error has been recorded.
            if( baseBallManager.CBALL().m_Ball.m_catchframe <= baseBallManager.CBALL().m_Ball.m_frame && !baseBallManager.CBALL().m_bCatch && !m_bError ) {
                int rand = Random.Range(0, 100);

                // In live PvP a roll held by the defence AI (m_DivingJump_rand) is used instead of
                // a local one.
                if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && GameManager.MatchManager.GetInstance().m_bPvp_Live_Play == true)
                {
                    rand = baseBallManager.CDEFENDAI().m_DivingJump_rand;
                }

                // Success threshold: catch_base − catch_time_cons − catch_action_cons + fielding ÷
                // catch_field_cons. With 90, 10, 5 and fielding 80 over 4, the threshold is 95, so
                // rolls 96–99 (4 of 100) fail.
                float ratio = Data_Base.Database.GetInstance().m_stParameter.stBatterParam.catch_base 
                    - Data_Base.Database.GetInstance().m_stParameter.stBatterParam.catch_time_cons 
                    - Data_Base.Database.GetInstance().m_stParameter.stBatterParam.catch_action_cons
                    + m_TotalFielding / Data_Base.Database.GetInstance().m_stParameter.stBatterParam.catch_field_cons;
                if( rand > ratio ) {
                    m_diving_delaytTime = 0.4f;
                    m_bError = true;
                    // An error is recorded in the stats only when RandRatio(100) returns true:
                    // against the current pitcher, or against the lineup slot of this position.
                    if( Util.Utility.RandRatio(100) ) {
                        if( m_Type == EnumList.DEF_TYPE.P ) {
                            Data_Base.OrderInfo orderInfo = GameManager.MatchManager.GetInstance().Match_Get_DefOrder();
                            int pitcherIdx = orderInfo.PitcherCurrentIdx;
                            GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER,
                                                                                      pitcherIdx,
                                                                                      EnumList.RECORDING.PITCHER_E,
                                                                                      GameManager.MatchManager.GetInstance().Match_Get_DefTeamType());
                        } else {
                            int position = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition((int)m_Type, 0);
                            GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER,
                                                                                      position,
                                                                                      EnumList.RECORDING.BATTER_E,
                                                                                      GameManager.MatchManager.GetInstance().Match_Get_DefTeamType());

                        }
                    }

                    // Restores normal speed (basic plus defence speed) as soon as the miss is
                    // known.
                    Time.timeScale = Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_BasicGameSpeed) + 
                        Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_defGameSpeed);
                    m_Error_catchidx = baseBallManager.CDEFENDAI().Set_ErrorAction(m_Type);

                    am.SetBool("bCatchingError", true);
                } else {
                    Sound_Control.GetInstance().Play_Expain(EnumList.EXPAIN_SOUND.SLIDINGCATCH_OUT);

                    // A successful dive cancels the catch assignment of any other fielder after
                    // the pitcher in DEF_TYPE order who was set to catch this ball.
                    if((int)baseBallManager.CBALL().m_Ball.m_catchplayer > (int)EnumList.DEF_TYPE.P && baseBallManager.CBALL().m_Ball.m_catchplayer != m_Type) {
                        baseBallManager.CDEFENDER(baseBallManager.CBALL().m_Ball.m_catchplayer).Set_Action(EnumList.DEF_ACTION.NONE, false);
                    }
                    Check_Catching(-1);
                    m_diving_delaytTime = 0.4f;
                }
            }
        }

        // After the 0.4 s wind-down both outcomes return to WAIT with STOP_BREAK. A miss clears
        // the error action only if this fielder owns it, and a catch delays the next throw by 0.2
        // s through m_ThrowTime.
        if( m_diving_delaytTime > 0 ) {
            m_diving_delaytTime -= Time.deltaTime;

            if( m_diving_delaytTime <= 0 ) {
                m_diving_delaytTime = 0;
                Time.timeScale = Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_BasicGameSpeed) + 
                    Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_defGameSpeed);
                if( m_bError ) {
                    Change_State(EnumList.DEF_STATE.WAIT);
                    Set_Action(EnumList.DEF_ACTION.NONE, true);
                    m_MoveType = EnumList.MOVE_TYPE.STOP_BREAK;

                    if( m_Error_catchidx == (int)m_Type ) {
                        baseBallManager.CDEFENDAI().Set_ErrorAction(EnumList.DEF_TYPE.NONE);
                    }
                } else {
                    baseBallManager.CBALL().m_Ball.m_ThrowTime = 0.2f;
                    Change_State(EnumList.DEF_STATE.WAIT);
                    Set_Action(EnumList.DEF_ACTION.NONE, true);
                    m_MoveType = EnumList.MOVE_TYPE.STOP_BREAK;
                }
            }
        }
    }

    /// <summary>
    /// Same catch roll as Update_Diving, without the reachability check and with a 0.1 s wind-down.
    /// After a successful catch, whoever still has the BALL action is braked and cleared.
    /// </summary>
    void Update_Jump() {
        if( baseBallManager.CBALL().m_Ball.m_catchframe <= baseBallManager.CBALL().m_Ball.m_frame && !baseBallManager.CBALL().m_bCatch && !m_bError ) {
            int rand = Random.Range(0, 100);
            if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && GameManager.MatchManager.GetInstance().m_bPvp_Live_Play == true)
            {
                rand = baseBallManager.CDEFENDAI().m_DivingJump_rand;
            }
            float ratio = Data_Base.Database.GetInstance().m_stParameter.stBatterParam.catch_base 
                - Data_Base.Database.GetInstance().m_stParameter.stBatterParam.catch_time_cons 
                - Data_Base.Database.GetInstance().m_stParameter.stBatterParam.catch_action_cons
                + m_TotalFielding / Data_Base.Database.GetInstance().m_stParameter.stBatterParam.catch_field_cons;

            // Failure mirrors the dive: error flag, optional stat record, time scale restored,
            // error action registered and error animation played.
            if( rand > ratio ) {
                    m_diving_delaytTime = 0.1f;
                    m_bError = true;
                    if( Util.Utility.RandRatio(100) ) {
                    if( m_Type == EnumList.DEF_TYPE.P ) {
                        Data_Base.OrderInfo orderInfo = GameManager.MatchManager.GetInstance().Match_Get_DefOrder();
                        int pitcherIdx = orderInfo.PitcherCurrentIdx;
                        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER,
                                                                                  pitcherIdx,
                                                                                  EnumList.RECORDING.PITCHER_E,
                                                                                  GameManager.MatchManager.GetInstance().Match_Get_DefTeamType());
                    } else {
                        int position = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition((int)m_Type, 0);
                        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER,
                                                                                  position,
                                                                                  EnumList.RECORDING.BATTER_E,
                                                                                  GameManager.MatchManager.GetInstance().Match_Get_DefTeamType());

                    }
                }

                Time.timeScale = Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_BasicGameSpeed) +
                    Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_defGameSpeed);
                m_Error_catchidx = baseBallManager.CDEFENDAI().Set_ErrorAction(m_Type);

                am.SetBool("bCatchingError", true);
            } else {
                Sound_Control.GetInstance().Play_Expain(EnumList.EXPAIN_SOUND.JUMPCATCH_OUT);
                // As with a dive, a successful jump cancels another non-pitcher fielder's catch
                // assignment.
                if((int)baseBallManager.CBALL().m_Ball.m_catchplayer > (int)EnumList.DEF_TYPE.P && baseBallManager.CBALL().m_Ball.m_catchplayer != m_Type) {
                    baseBallManager.CDEFENDER(baseBallManager.CBALL().m_Ball.m_catchplayer).Set_Action(EnumList.DEF_ACTION.NONE, false);
                }
                Check_Catching(-1);
                m_diving_delaytTime = 0.1f;
            }
        }

        if( m_diving_delaytTime > 0 ) {
            m_diving_delaytTime -= Time.deltaTime;

            if( m_diving_delaytTime <= 0 ) {
                m_diving_delaytTime = 0;
                Time.timeScale = Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_BasicGameSpeed) +
                    Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_defGameSpeed);
                if( m_bError ) {
                    Change_State(EnumList.DEF_STATE.WAIT);
                    Set_Action(EnumList.DEF_ACTION.NONE, true);
                    m_MoveType = EnumList.MOVE_TYPE.STOP_BREAK;

                    if( m_Error_catchidx == (int)m_Type ) {
                        baseBallManager.CDEFENDAI().Set_ErrorAction(EnumList.DEF_TYPE.NONE);
                    }
                } else {
                    baseBallManager.CBALL().m_Ball.m_ThrowTime = 0.2f;
                    Change_State(EnumList.DEF_STATE.WAIT);
                    Set_Action(EnumList.DEF_ACTION.NONE, true);
                    m_MoveType = EnumList.MOVE_TYPE.STOP_BREAK;

                    // The fielder still chasing the ball is put into BREAK with its tween
                    // destroyed, so it returns to WAIT on a later frame.
                    int defender = baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.BALL);
                    if(defender != -1) {
                        baseBallManager.CDEFENDER(defender).m_State = EnumList.DEF_STATE.BREAK;
                        baseBallManager.CDEFENDER(defender).m_MoveType = EnumList.MOVE_TYPE.STOP_OVER;
                        baseBallManager.CDEFENDER(defender).ActionEndBreak();

                        baseBallManager.CDEFENDER(defender).Set_Action(EnumList.DEF_ACTION.NONE, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks this fielder as having caught the ball, then judges the play. Foul balls at the fence
    /// only record the catch. Otherwise it records fly outs, force outs at the touched base, or
    /// runners doubled off on tag-ups. baseTouch is a base index, or −1 to derive it from the
    /// current or queued base action.
    /// </summary>
    void Check_Catching(int baseTouch) {
        int forceOut = -1;
        baseBallManager.CBALL().setBallDropSpot(false);
        m_bCatch = true;
        // A foul ball at the fence is caught without any out or runner judgment.
        if( baseBallManager.CBALL().m_Ball.m_bFoul && baseBallManager.CBALL().m_Ball.m_bFence ) {
            am.SetBool("bCatching", true);
            am.SetFloat("RunSpeed", -1);
            m_Smog.SetActive(false);

            baseBallManager.CBALL().Ball_catching((int)m_Type);
            return;
        }

        // Restarts the 0.05 s hold that the WAIT branch uses before AI throws.
        GameManager.MatchManager.GetInstance().m_defenser_delay_Time = 0.0f;
        

        // forceOut remembers the base-cover action held at catch time so it can be compared with
        // the throw target at the end.
        if( m_nAction > EnumList.DEF_ACTION.NONE && m_nAction <= EnumList.DEF_ACTION.B3 ) {
            forceOut = (int)m_nAction;
        }

        baseBallManager.CDEFENDAI().DefenderStop();
        
        // A batted ball caught before bouncing is a fly out: an out is added and the batter-runner
        // (runner 0) is put out.
        if( baseBallManager.CBALL().get_BallType() == BALL_TYPE.HIT && !baseBallManager.CBALL().m_Ball.m_bBound ) {
            GameManager.MatchManager.GetInstance().Match_judgment_set(GameManager.MatchManager.GetInstance().Match_add_count(EnumList.COUNT_TYPE.OUT_HITTER, false), -1);
            baseBallManager.CRUNNER(0).m_data.m_bOut = false;
            baseBallManager.CRUNNER(0).m_data.m_bScore = false;
            baseBallManager.CRUNNER(0).Runner_Out();
            GameManager.MatchManager.GetInstance().m_bFlyOut = true;

            // The announcement is chosen by offsetting DCF_OUT by this position's distance from P
            // in DEF_TYPE; a fielder two places after P gets DCF_OUT + 2.
            Sound_Control.GetInstance().Play_Expain((EnumList.EXPAIN_SOUND)((int)EnumList.EXPAIN_SOUND.DCF_OUT + ((int)m_Type - (int)EnumList.DEF_TYPE.P)));
        }

        am.SetBool("bCatching", true);
        am.SetFloat("RunSpeed", -1);
        m_Smog.SetActive(false);

        baseBallManager.CBALL().Ball_catching((int)m_Type);
        // With no base given, the base action in m_nAction, or failing that in m_nAction_next,
        // counts as the base touched.
        if( baseTouch == -1 ) {
            if( m_nAction >= EnumList.DEF_ACTION.HOME && m_nAction <= EnumList.DEF_ACTION.B3 ) {
                baseTouch = (int)m_nAction;
            } else if( m_nAction_next >= EnumList.DEF_ACTION.HOME && m_nAction_next <= EnumList.DEF_ACTION.B3 ) {
                baseTouch = (int)m_nAction_next;
            }
        }

        //forceOut체크
        int runnerCheck = 3;
        // The defence AI's verdict comes first: 0 puts out the runner it names, 1 calls safe, and
        // any other value falls through to the checks below.
        runnerCheck = baseBallManager.CDEFENDAI().Defender_Check_Runner();
        if (runnerCheck == 0)
        {
            GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, baseBallManager.CDEFENDAI().pOut_Runner_idx, EnumList.COUNT_TYPE.OUT_RUNNER);
        }
        else if (runnerCheck == 1)
        {
            GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.SAFE, 0, EnumList.COUNT_TYPE.STRIKE);
        }
        else
        {
            //JUDGE
            if (baseTouch != -1 && baseBallManager.CRUNNER(0).m_data.m_idx > -1 && !baseBallManager.CRUNNER(0).m_data.m_bOut && !baseBallManager.CRUNNER(0).m_data.m_bScore) {
                // Force outs are checked in order for runners 0 to 3, each at the base it is
                // heading to. The runner must not have arrived or be on a wild run, and must still
                // be at the previous base or off the bag. At most one out is recorded, and the
                // chain stops at the first empty runner slot.
                if (baseTouch == (int)EnumList.BASE_TYPE.BASE_1 && baseBallManager.CRUNNER(0).m_data.m_basenext == (int)EnumList.BASE_TYPE.BASE_1 && !baseBallManager.CRUNNER(0).m_data.m_bArrive &&
                    !baseBallManager.CRUNNER(0).m_data.m_bWild_run &&
                    (baseBallManager.CRUNNER(0).m_data.m_base == (int)EnumList.BASE_TYPE.HOME_BASE || !baseBallManager.CRUNNER(0).m_bBaseTouch)) {
                    GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, 0, EnumList.COUNT_TYPE.OUT_HITTER, (int)EnumList.BASE_TYPE.BASE_1);
                }
                else {
                    if (baseBallManager.CRUNNER(1).m_data.m_idx > -1 && !baseBallManager.CRUNNER(1).m_data.m_bOut && !baseBallManager.CRUNNER(1).m_data.m_bScore) {
                        if (baseTouch == (int)EnumList.BASE_TYPE.BASE_2 && baseBallManager.CRUNNER(1).m_data.m_basenext == (int)EnumList.BASE_TYPE.BASE_2 &&
                            !baseBallManager.CRUNNER(1).m_data.m_bArrive && !baseBallManager.CRUNNER(1).m_data.m_bWild_run &&
                            (baseBallManager.CRUNNER(1).m_data.m_base == (int)EnumList.BASE_TYPE.BASE_1 || !baseBallManager.CRUNNER(1).m_bBaseTouch)) {
                            GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, 1, EnumList.COUNT_TYPE.OUT_RUNNER, (int)EnumList.BASE_TYPE.BASE_2);
                        }
                        else {
                            if (baseBallManager.CRUNNER(2).m_data.m_idx > -1 && !baseBallManager.CRUNNER(2).m_data.m_bOut && !baseBallManager.CRUNNER(2).m_data.m_bScore) {
                                if (baseTouch == (int)EnumList.BASE_TYPE.BASE_3 && baseBallManager.CRUNNER(2).m_data.m_basenext == (int)EnumList.BASE_TYPE.BASE_3 &&
                                    !baseBallManager.CRUNNER(2).m_data.m_bArrive && !baseBallManager.CRUNNER(2).m_data.m_bWild_run &&
                                    (baseBallManager.CRUNNER(2).m_data.m_base == (int)EnumList.BASE_TYPE.BASE_2 || !baseBallManager.CRUNNER(2).m_bBaseTouch)) {
                                    GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, 2, EnumList.COUNT_TYPE.OUT_RUNNER, (int)EnumList.BASE_TYPE.BASE_3);
                                }
                                else {
                                    if (baseBallManager.CRUNNER(3).m_data.m_idx > -1 && !baseBallManager.CRUNNER(3).m_data.m_bOut && !baseBallManager.CRUNNER(3).m_data.m_bScore) {
                                        if (baseTouch == (int)EnumList.BASE_TYPE.HOME_BASE && baseBallManager.CRUNNER(3).m_data.m_basenext == (int)EnumList.BASE_TYPE.HOME_BASE &&
                                            !baseBallManager.CRUNNER(3).m_data.m_bArrive && !baseBallManager.CRUNNER(3).m_data.m_bWild_run &&
                                            (baseBallManager.CRUNNER(3).m_data.m_base == (int)EnumList.BASE_TYPE.BASE_3 || !baseBallManager.CRUNNER(3).m_bBaseTouch)) {
                                            GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, 3, EnumList.COUNT_TYPE.OUT_RUNNER, (int)EnumList.BASE_TYPE.HOME_BASE);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } else if( !baseBallManager.CBALL().m_Ball.m_bBound ) {
                // On the first fly catch (m_nTagUp 0, fewer than three outs), runners 1–3 that are
                // not already heading for their own base are sent back, on a hit ball for all of
                // them and otherwise only for the runner on third.
                for( int i = 1; i < 4; i++ ) {
                    if( baseBallManager.CRUNNER(i).m_data.m_idx > -1 && GameManager.MatchManager.GetInstance().m_nTagUp == 0 && GameManager.MatchManager.GetInstance().GetOutCount() < 3 ) {
                        if( baseBallManager.CBALL().m_Ball.m_bHit || i == (int)EnumList.BASE_TYPE.BASE_3 ) {
                            if( !baseBallManager.CRUNNERAI().Check_baseObj(i) ) {
                                baseBallManager.CRUNNER(i).Set_Obj(i, i, false);
                            }
                        }
                    }
                }

                // Setting m_nTagUp to 1 keeps the send-back above from running again on later
                // catches.
                if( GameManager.MatchManager.GetInstance().m_nTagUp == 0 ) {
                    GameManager.MatchManager.GetInstance().m_nTagUp = 1;
                }
                
                // If this fielder covers the base of a returning runner who is off the bag and not
                // yet arrived, that runner is doubled off. Only the first match among bases 1 to 3
                // is called.
                if( !baseBallManager.CRUNNER(1).m_data.m_bOut && !baseBallManager.CRUNNER(1).m_data.m_bScore &&
                    m_Type == (EnumList.DEF_TYPE)baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.B1) &&
                    baseBallManager.CRUNNER(1).m_data.m_idx > -1 && !baseBallManager.CRUNNER(1).m_data.m_bArrive &&
                    !baseBallManager.CRUNNER(1).m_bBaseTouch ) {
                    GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, 1, EnumList.COUNT_TYPE.OUT_RUNNER);
                } else if( !baseBallManager.CRUNNER(2).m_data.m_bOut && !baseBallManager.CRUNNER(2).m_data.m_bScore &&
                           m_Type == (EnumList.DEF_TYPE)baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.B2) &&
                           baseBallManager.CRUNNER(2).m_data.m_idx > -1 && !baseBallManager.CRUNNER(2).m_data.m_bArrive &&
                           !baseBallManager.CRUNNER(2).m_bBaseTouch ) {
                    GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, 2, EnumList.COUNT_TYPE.OUT_RUNNER);
                } else if( !baseBallManager.CRUNNER(3).m_data.m_bOut && !baseBallManager.CRUNNER(3).m_data.m_bScore &&
                           m_Type == (EnumList.DEF_TYPE)baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.B3) &&
                           baseBallManager.CRUNNER(3).m_data.m_idx > -1 && !baseBallManager.CRUNNER(3).m_data.m_bArrive &&
                           !baseBallManager.CRUNNER(3).m_bBaseTouch ) {
                    GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, 3, EnumList.COUNT_TYPE.OUT_RUNNER);
                }
            }
        }

        // When the local side is defending and the holder has a target, a throw target equal to
        // the force base just recorded is dropped.
        if(GameManager.MatchManager.GetInstance().GetOutCount() < 3) {
            if(!GameManager.MatchManager.GetInstance().Match_isMyAttack() && 
               baseBallManager.CDEFENDER(baseBallManager.CBALL().m_Ball.haveplayer).m_ThrowingObj != -1) {
                if (m_ThrowingObj == forceOut)
                {
                    m_ThrowingObj = -1;
                }
            }
        }
    }

    /// <summary>
    /// Puts out any live runner who is not arrived, out, scored or on a wild run and whose 2.5 ×
    /// 2.5 box around their position contains this fielder's ground position. Every runner is
    /// checked, so several tags can happen in one call.
    /// </summary>
    void Check_Tag() {
        int i;
        float width = 2.5f;
        float height = 2.5f;
        bool tag = false;
        if( GameManager.MatchManager.GetInstance().GetOutCount() < 3 )
        {
            for( i = 0 ; i < 4 ; i++ )
            {
                if (baseBallManager.CRUNNER(i).m_data.m_idx > -1 && !baseBallManager.CRUNNER(i).m_data.m_bOut && !baseBallManager.CRUNNER(i).m_data.m_bScore &&
                       !baseBallManager.CRUNNER(i).m_data.m_bArrive &&
                       !baseBallManager.CRUNNER(i).m_data.m_bWild_run)
                {
                    if (Util.Utility.Intersect(m_transform.position.x, m_transform.position.z, baseBallManager.CRUNNER(i).m_transform.position.x - width * 0.5f, baseBallManager.CRUNNER(i).m_transform.position.z - height * 0.5f, width, height))
                    {
                        // The count type passed depends only on whether the runner is the
                        // batter-runner (index 0).
                        GameManager.MatchManager.GetInstance().Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, i, (EnumList.COUNT_TYPE)(i == 0 ? 2 : 4));

                        tag = true;
                        Change_State(EnumList.DEF_STATE.WAIT);
                    }
                }
            }

            // After a tag, any fielder waiting to catch the holder's throw is released and a throw
            // in progress is cancelled.
            if( tag ) {
                if( m_ThrowingObj != -1 ) {
                    int idx = baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.CATCH);
                    if( idx != -1 ) {
                        baseBallManager.CDEFENDER(idx).Set_Action(EnumList.DEF_ACTION.NONE, true);
                    }
                }
                if( m_bThrowing ) {
                    baseBallManager.CBALL().m_Ball.m_ThrowTime = 0;
                    baseBallManager.CBALL().m_Ball.m_bThrowing = false;
                    m_bThrowing = false;
                    m_State = EnumList.DEF_STATE.WAIT;
                }
            }
        }
    }

    /// <summary>
    /// Straight-line distance ÷ m_Speed, or 0 for zero distance; for example 20 units at speed 8
    /// gives 2.5 s. moveType has no effect on the result.
    /// </summary>
    public float Get_RunningTime(Vector3 posobj, EnumList.MOVE_TYPE moveType) {
        float distance = Util.Utility.GetInstance().vDistance(m_transform.position, posobj);
        if( distance <= 0.0f ) {
            return 0;
        }

        float time = distance / m_Speed;

        return time;
    }

    /// <summary>
    /// Same estimate toward the current destination m_posObj.
    /// </summary>
    public float Get_RunningTime() {
        float distance = Util.Utility.GetInstance().vDistance(m_transform.position, m_posObj);
        if( distance <= 0.0f ) {
            return 0;
        }

        float time = distance / m_Speed;

        return time;
    }

    /// <summary>
    /// Estimates the time for the ball to get from one base to another: flight frames × 0.02 s plus
    /// 0.1 s, raised to the covering fielder's running time if that fielder is still on the way to
    /// base1.
    /// </summary>
    public float Get_ThrowTime_BaseToBase(EnumList.BASE_TYPE basetype, EnumList.BASE_TYPE base1) {
        float distance;
        float angle;
        float time = 0;

        distance = Util.Utility.GetInstance().vDistance(Data_Base.Database.Base_Position[(int)basetype], Data_Base.Database.Base_Position[(int)base1]);
        angle = Util.Utility.GetInstance().GetAngle(Data_Base.Database.Base_Position[(int)basetype], Data_Base.Database.Base_Position[(int)base1]);
        // Flight frames use this fielder's position and throwing total even though the throw is
        // modelled from basetype.
        float frametime = baseBallManager.CBALL().Ball_XZangle_distance_FrameChecking(distance, angle, (int)m_Type, m_TotalThrowing);
        time += frametime * 0.02f;

        time += 0.1f;

        int idx = baseBallManager.CDEFENDAI().Get_ActionPlayer((EnumList.DEF_ACTION)((int)EnumList.DEF_ACTION.HOME + (int)base1));
        // idx comes from the cover lookup and is −1 when no one covers that base: no cover time is added.
        if( idx != -1 && !baseBallManager.CDEFENDER(idx).m_bArrive ) {
            float runningTime = baseBallManager.CDEFENDER(idx).Get_RunningTime(Data_Base.Database.Base_Position[(int)base1], m_MoveType);
            // Equivalent to setting time to runningTime; for example 1.1 s of flight with a 1.5 s
            // cover run gives 1.5 s.
            if( time < runningTime ) {
                time += runningTime - time;
            }
        }

        return time;
    }

    /// <summary>
    /// _bTouchBase 수비수의 도착지가 태그될 장소일 경우 true
    /// </summary>
    public float Get_ThrowTime(int basetype, ref bool bTouchBase) {
        // Estimates when a ball thrown to the given base is ready there, starting from the catch
        // delay already elapsed. bTouchBase is only ever set to true here, never back to false, so
        // callers initialise it to false.
        int idx;
        float distance_base;
        float angle_base;
        float throwTime = -1.0f;
        //일단 구현이 되어있지 않으면 최대값을 리턴 해서 갑자기 날아가지는 않게 수정
        if(m_Type == EnumList.DEF_TYPE.NONE)
        {
            // Without a position, a very large time is returned so callers treat throwing as too
            // slow.
            return 1000.0f;
        }
        // idx is the fielder covering the base (action HOME + basetype).
        idx = baseBallManager.CDEFENDAI().Get_ActionPlayer((EnumList.DEF_ACTION)((int)EnumList.DEF_ACTION.HOME + basetype)); //베이스는 3이 마지막
        // If this fielder is the cover, it returns 0 without setting bTouchBase.
        if(idx == (int)m_Type)
        {
            return 0.0f;
        }
        // With nobody covering the base, this fielder has to carry the ball there itself.
        if(idx == -1) {
            bTouchBase = true;
            return 0.0f;
        }

        distance_base = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[basetype]);
        angle_base = Util.Utility.GetInstance().GetAngle(transform.position, Data_Base.Database.Base_Position[basetype]);

        // Starts from m_CatchDelayTime, so time already spent holding the ball counts.
        throwTime = baseBallManager.CBALL().m_Ball.m_CatchDelayTime;

        // 릴레이 동선이 54m가 넘어갈때만 릴레이 플레이어를 체크한다.
        int relay = -1;
        if(distance_base > 54.0f)
        {
            relay = baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.RELAY_2B);
            if(relay == -1)
            {
                relay = baseBallManager.CDEFENDAI().Get_ActionPlayer(EnumList.DEF_ACTION.RELAY_SS);
            }
        }

        // A throw through a relay fielder adds two flight legs: thrower to relay, then relay to
        // the base, with the relay's index on the second leg.
        if( relay != -1 ) {
            float throwFrames;
            Vector3 rpos = baseBallManager.CDEFENDER(relay).transform.position;

            distance_base = Util.Utility.GetInstance().vDistance(transform.position, rpos);
            angle_base = Util.Utility.GetInstance().GetAngle(transform.position, rpos);
            throwFrames = baseBallManager.CBALL().Ball_XZangle_distance_FrameChecking(distance_base, angle_base, (int)m_Type, m_TotalThrowing);
            throwTime += throwFrames * 0.02f;
           
            distance_base = Util.Utility.GetInstance().vDistance(rpos, Data_Base.Database.Base_Position[basetype]);
            angle_base = Util.Utility.GetInstance().GetAngle(rpos, Data_Base.Database.Base_Position[basetype]);
            
            throwFrames = baseBallManager.CBALL().Ball_XZangle_distance_FrameChecking(distance_base, angle_base, relay, m_TotalThrowing);
            throwTime += throwFrames * 0.02f;
        } else {
            // Direct throw: the distance-based delay from Get_ThrowDelayTime is added first.
            throwTime += Get_ThrowDelayTime(basetype);

            // With the cover still running, this fielder compares its own running time to the base
            // with the cover's.
            if(!baseBallManager.CDEFENDER(idx).m_bArrive) {
                float selfRunTime = Get_RunningTime(Data_Base.Database.Base_Position[basetype], EnumList.MOVE_TYPE.STOP_OVER);
                
                distance_base = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[basetype]);
                angle_base = Util.Utility.GetInstance().GetAngle(transform.position, Data_Base.Database.Base_Position[basetype]);
                float frametime = baseBallManager.CBALL().Ball_XZangle_distance_FrameChecking(distance_base, angle_base, (int)m_Type, m_TotalThrowing);
                float throwArriveTime = throwTime + frametime * 0.02f;

                float runtime = baseBallManager.CDEFENDER(idx).Get_RunningTime(Data_Base.Database.Base_Position[basetype], m_MoveType);
                // If this fielder is slower, it throws and the ball waits for the cover: for
                // example a throw ready at 1.2 s with a cover arriving at 2.0 s gives 2.0 s.
                if(selfRunTime > runtime) {
                    throwTime = throwArriveTime;
                    if(throwTime < runtime) {
                        throwTime += runtime - throwTime;
                    }
                } else {
                    // If this fielder is at least as fast, it runs: the result is its own running
                    // time and bTouchBase is set.
                    throwTime = selfRunTime;
                    bTouchBase = true;
                }
            } else{
                // Cover already on the base: the throw's flight time is simply added.
                float frametime = baseBallManager.CBALL().Ball_XZangle_distance_FrameChecking(distance_base, angle_base, (int)m_Type, m_TotalThrowing);
                throwTime += frametime * 0.02f;
            }
        }
        // 공 locking 이 풀리는 시간
        throwTime += 0.1f;
        // Includes the 0.1 s added just above.
        return throwTime;
    }



    #region DustEff
    
    void InitDust(int index, int arrow) {
    }
    
    void UpdateDust(float dt) {
    }
    void AllResetDust() {
    }
    #endregion DustEff

    /// <summary>
    /// Wind-up delay before a throw. Bases 0–3 scale with distance: up to 5.55 gives 0.01 s, up to
    /// 42.9 gives 0.05 s, and beyond that 0.2 s, so 30 units gives 0.05 s. Targets 4 and 5 always
    /// take 0.2 s, and any other value, including −1, takes 0.
    /// </summary>
    float Get_ThrowDelayTime(int _ThrowingOb) {
        float time = 0;
        switch(_ThrowingOb) {
        case 0:
        case 1:
        case 2:
        case 3:
            float distance = Util.Utility.GetInstance().vDistance(m_transform.position, Data_Base.Database.Base_Position[_ThrowingOb]);
            if( distance <= 5.55f ) {
                time = 0.01f;
            } else if( distance <= 42.9f) {
                time = 0.05f;
            } else {
                time = 0.2f;
            }
            break;
        case 4:
        case 5:
            time = 0.2f;
            break;
        default:
            break;
        }
        return time;
    }
    /// <summary>
    /// Applies the user's own team texture to every skinned renderer, using the catcher texture
    /// set.
    /// </summary>
    public void Change_MyTeamImage() {
        Texture texture = null;
        int overflag = -1;
        Data_Base.TeamInfo teamInfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx];
        // overflag is fixed at −1 here, so the texture comes from the team's db_idx.
        if(overflag == -1) {
            texture = Util.Utility.GetInstance().Get_CatcherTexture("H", teamInfo.db_idx);
        } else {
            texture = Util.Utility.GetInstance().Get_CatcherTexture("H", overflag + 1);
        }
        for ( int i = 0; i < 6; i++ ) {
            // Only the CAP slot affects the result, and only in the new-equipment UI. An equipped
            // cap selects its part texture (nParts − 1), and no cap selects the user's team index
            // minus one.
            if ( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1 && i == (int)EnumList.EQUIP_PARTS.CAP ) {
                if ( Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[i] != 0 ) { //모자착용 시 이 코드 추가
                    texture = Util.Utility.GetInstance().Get_CatcherTexture("H", Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nParts[i] - 1);
                } else if ( Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[i] == 0 ) { //모자비착용 시 이 코드 추가
                    texture = Util.Utility.GetInstance().Get_CatcherTexture("H", Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex - 1);
                }
            }
        }

        for(int i = 0; i < skinrenderer.Length; i++ ) {
            skinrenderer[i].material.SetTexture("_MainTex", texture);
        }
    }
    public void Change_TeamImage() {
        // Re-dresses the fielder for the defending team and then reloads the player through
        // Change_Setting. The new model only retextures the gloves; the old model picks a uniform
        // texture and applies it to the body renderers.
        if (m_NewModel)
        {

            int curdefTeamType = GameManager.MatchManager.GetInstance().Match_Get_DefTeamType();

            // New model: every glove uses the combined texture stored for the defending team type.
            for (int i = 0, size = m_Glove.Length; i < size; i++)
            {
                m_Glove[i].renderer.material.mainTexture = baseBallManager.BBMANAGER.combinedTexture[curdefTeamType];
            }
            Change_Setting();
        }
        else
        {
            Data_Base.TeamInfo teamInfo = GameManager.MatchManager.GetInstance().Match_Get_DefTeam();
            int position = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition((int)m_Type, 0);
            Data_Base.BatterInfo batter = teamInfo.m_tblBI[position];
            // m_nHand is set here from the lineup batter even for the pitcher position, and
            // Change_Setting then reassigns it.
            m_nHand = batter.hand2 <= 6 ? 0 : 1;

            // A uniform skin item overrides the team texture. −1 means none, and otherwise the
            // texture index is ovarIdx + 1.
            int ovarIdx = baseBallManager.CITEMMANAGER().getSkinItem(EnumList.ITEM_TYPE.UNIFORM, EnumList.ITEM_TARGET.PITCHER);
            Texture texture = null;
            // "H" or "A" according to Match_isAWAYHOME_TEAM for the defending team type.
            string type = GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(GameManager.MatchManager.GetInstance().Match_Get_DefTeamType()) ? "H" : "A";
            if (m_Type == EnumList.DEF_TYPE.C) {
                if (ovarIdx == -1) {
                    texture = Util.Utility.GetInstance().Get_CatcherTexture(type, teamInfo.db_idx);
                } else {
                    texture = Util.Utility.GetInstance().Get_CatcherTexture(type, ovarIdx + 1);
                }
            } else {
                if (ovarIdx == -1) {
                    texture = Util.Utility.GetInstance().Get_FielderTexture(type, teamInfo.db_idx);
                } else {
                    texture = Util.Utility.GetInstance().Get_FielderTexture(type, ovarIdx + 1);
                }
            }

            // The catcher uses the texture on every renderer, while other fielders use only
            // renderers 0–2, because setFace offsets renderer 3 for the face.
            if (m_Type == EnumList.DEF_TYPE.C) {
                for(int i = 0; i < skinrenderer.Length; i++ ) {
                    skinrenderer[i].material.SetTexture("_MainTex", texture);
                }
            } else {
                for (int i = 0; i < 3; i++ ) {
                    skinrenderer[i].material.SetTexture("_MainTex", texture);
                }
            }

            // Change_Setting also reruns SetHand and setFace with the new player's hand and skin.
            Change_Setting();
        }

    }
    /// <summary>
    /// Shows the glove for the current hand and sets the animator "hand" float, only while the
    /// object is active. It then reloads the goggle equipment in the new-equipment UI.
    /// </summary>
    private void SetHand() {
        if (m_NewModel)
        {
            if (gameObject.activeSelf)
            {
                // The first eight gloves are hidden before all gloves are hidden in the loop
                // below, so m_Glove needs at least eight entries.
                for (int i = 0; i < 8; i++)
                {
                    m_Glove[i].SetActive(false);
                }
                // The animator "hand" float is 0 for BATHAND.RIGHT and 1 otherwise.
                if (m_nHand == (int)EnumList.BATHAND.RIGHT)
                {
                    am.SetFloat("hand", 0);
                }
                else
                {
                    am.SetFloat("hand", 1);
                }

                //넘버는 1부터 쓰기로 했으니 계산에서 -1 해줘야한다.
                for (int i=0, size = m_Glove.Length; i < size; i++)
                {
                    m_Glove[i].SetActive(false);
                }
                int handOffset;
                // Within each skin colour's pair of gloves, BATHAND.RIGHT takes the second slot.
                if (m_nHand == (int)EnumList.BATHAND.RIGHT)
                {
                    handOffset = 1;
                }
                else
                {
                    handOffset = 0;
                }
                if (m_Type == EnumList.DEF_TYPE.P)
                {
                    Data_Base.PitcherInfo pitcher = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
                    // For example, body 2, group size 8, skin 1 and a right hand give glove 2 × 8
                    // + 2 + 1 = 19.
                    m_Glove[pitcher.player.body * m_CountEachGloveGroup + m_skinColor * 2 + handOffset].SetActive(true);
                }
                else
                {
                    int position = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition((int)m_Type, 0);
                    Data_Base.BatterInfo batter = GameManager.MatchManager.GetInstance().Match_Get_DefBatter(position);
                    m_Glove[batter.player.body * m_CountEachGloveGroup + m_skinColor * 2 + handOffset].SetActive(true);
                }
            }
        }
        else
        {
            // The old model has one glove per hand, indexed by the BATHAND values.
            if (gameObject.activeSelf)
            {
                m_Glove[(int)EnumList.BATHAND.RIGHT].SetActive(false);
                m_Glove[(int)EnumList.BATHAND.LEFT].SetActive(false);
                if (m_nHand == (int)EnumList.BATHAND.RIGHT)
                {
                    m_Glove[(int)EnumList.BATHAND.RIGHT].SetActive(true);
                    am.SetFloat("hand", 0);
                }
                else
                {
                    m_Glove[(int)EnumList.BATHAND.LEFT].SetActive(true);
                    am.SetFloat("hand", 1);
                }
            }
        }
        // Runs even when the object is inactive, unlike the glove setup above.
        if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
        {
            SetEquip();
        }
    }

    /// <summary>
    /// Feeds the catch target to the animator as posX/posY blend parameters.
    /// </summary>
    public void SetCatchingPos(Vector3 pos) {
        am.SetFloat("posX", pos.x);
        am.SetFloat("posY", pos.y);
    }

    /// <summary>
    /// Index 0 returns to Idle. Index 1 starts the catcher layer state facing 0°, with the dust
    /// hidden and the catching pose reset.
    /// </summary>
    public void setCaterAnimation(int index) {
        if( index == 0 ) {
            am.Play(IdleState);
        } else if( index == 1 ) {
            m_Smog.SetActive(false);
            am.Play(CaterState);
            transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
            SetCatcher_Catching_reset();
        }
    }

    /// <summary>
    /// Starts the catcher's catching pose and shows the held ball, only while the object is active.
    /// </summary>
    public void SetCatcher_Catching() {
        if (gameObject.activeSelf) {
            am.SetBool("bCatcher_catching", true);
            if( m_catchBall != null ) {
                m_catchBall.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Undoes SetCatcher_Catching and zeroes the catch blend position.
    /// </summary>
    public void SetCatcher_Catching_reset() {
        if (gameObject.activeSelf) {
            am.SetBool("bCatcher_catching", false);
            am.SetFloat("posX", 0);
            am.SetFloat("posY", 0);
            if( m_catchBall != null ) {
                m_catchBall.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Animation event at the release point of the throw clip; index is ignored. Update_Throwing
    /// consumes the flag.
    /// </summary>
    void ThrowEvent(int index) {
        m_bThrow_Event = true;
    }

    /// <summary>
    /// Chooses the throw animation and the ball's start point from the target direction and
    /// distance. The angle is stored for Change_State(THROW) to apply, and the chosen type is
    /// returned.
    /// </summary>
    public int getThrowType(float _targetAngle, float _targetDis) {
        m_targetAngle = _targetAngle;
        // Pitcher and positions up to LEFT throw type 1, or type 4 when the target is under 5.55
        // units away.
        if(m_Type == EnumList.DEF_TYPE.P || m_Type <= EnumList.DEF_TYPE.LEFT) {
            m_throwType = 1;
            // 18.287 피트
            if( _targetDis < 5.55f ) {    // C, P 에게 던짐
                m_throwType = 4;
            }
        } else {
            m_throwType = 2;
            // Other positions throw type 2, or type 3 when within 77 units of the world origin.
            if( Util.Utility.GetInstance().vDistance(Vector3.zero, transform.position) < 77.0f) {
                m_throwType = 3;
            }
        }

        // Throw_position holds four entries per hand: throw type 3 with m_nHand 1 uses entry 2 + 4
        // = 6.
        baseBallManager.CBALL().m_Ball.vStartPos = transform.TransformPoint(Data_Base.Database.Throw_position[m_throwType - 1 + m_nHand * 4]);
        return m_throwType;
    }
    /// <summary>
    /// Destroying the tween ends any run, and Update_State treats the fielder as arrived.
    /// </summary>
    public void ActionEndBreak() {
        m_ActionTween.destroy();
    }

    /// <summary>
    /// 0~3 번까지 캐릭터 머리 16번 인덱스에 맞게 조절
    /// </summary>
    public void setFace() {
        // The new model needs no face adjustment.
        if (m_NewModel)
        {
         
        }
        else
        {
            // The skin index selects a cell of a 2 × 2 atlas: 0 → (0, 0), 1 → (0.5, 0), 2 → (0,
            // −0.5), 3 → (0.5, −0.5).
            float U = (m_skinColor % 2) * 0.5f;
            float V = (m_skinColor / 2) * -0.5f;

            // The catcher's renderers carry no face texture, so only other fielders get the
            // offset.
            if (m_Type != EnumList.DEF_TYPE.C)
            {
                skinrenderer[3].material.mainTextureOffset = new Vector2(U, V);
            }
        }
    }
    /// <summary>
    /// While the icon flag is set, the shared defence icon is placed 2.8 units above this fielder
    /// in UI space, until m_icon_time runs out.
    /// </summary>
    void Icon_Update() {
        if( m_bflag_icon ) {
            Vector3 t_Pos = Camera.main.WorldToViewportPoint(transform.position + new Vector3(0f, 2.8f, 0f));
            if (UICamera.currentCamera == null)
            {
                // Without a UI camera the icon is moved far off screen instead of being hidden.
                GUIManager.Instance.def_Icon.transform.position =new Vector3(-1000f, 0, 0);
            }
            else
            {
                GUIManager.Instance.def_Icon.transform.position = UICamera.currentCamera.ViewportToWorldPoint(t_Pos);
                // The icon shrinks with depth: a local z of 600 gives a scale of 1 − 600/6000 =
                // 0.9.
                float iconScale = 1f - GUIManager.Instance.def_Icon.transform.localPosition.z / 6000f;
                GUIManager.Instance.def_Icon.transform.localScale = new Vector3(iconScale, iconScale, iconScale);
            }

            // The flag clears once the timer drops below zero; the icon keeps its last position.
            m_icon_time -= Time.deltaTime;
            if( m_icon_time < 0 ) {
                m_bflag_icon = false;
            }
        }
    }

    /// <summary>
    /// Turns on the effect object when one is assigned; ReSet turns it off through
    /// reset_IconEffect.
    /// </summary>
    public void set_IconEffect() {
        if( m_IconEff != null ) {
            m_IconEff.SetActive(true);
        }
    }

    public void reset_IconEffect() {
        if( m_IconEff != null ) {
            m_IconEff.SetActive(false);
        }
    }

    /// <summary>
    /// Loads goggles for the current player, using slot 0 of the new equipment data. An equipped
    /// item passes its part number, and an empty slot or a missing player passes −1.
    /// </summary>
    public void SetEquip()
    {
        if (m_Type == EnumList.DEF_TYPE.P)
        {
            Data_Base.PitcherInfo pitcher = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
            if (pitcher != null && pitcher.m_equipData_new.nIndex[0] != 0)
            {
                baseBallManager.CITEMMANAGER().SetGoggleLoad((int)m_Type, pitcher.m_equipData_new.nParts[0], this);
            }
            else
            {
                baseBallManager.CITEMMANAGER().SetGoggleLoad((int)m_Type, -1, this);
            }
        }
        else
        {
            int position = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition((int)m_Type, 0);
            Data_Base.BatterInfo batter = GameManager.MatchManager.GetInstance().Match_Get_DefBatter(position);

            if (batter != null && batter.m_equipData_new.nIndex[0] != 0)
            {
                baseBallManager.CITEMMANAGER().SetGoggleLoad((int)m_Type, batter.m_equipData_new.nParts[0], this);
            }
            else
            {
                baseBallManager.CITEMMANAGER().SetGoggleLoad((int)m_Type, -1, this);
            }
        }
    }
}
