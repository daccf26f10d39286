/*
 * Controls one baseball runner: each frame it reads the current play to choose a target base,
 * steers and accelerates the runner toward it, brakes, stops or dives at bases, and reports outs
 * and runs to MatchManager. Base indices 0-3 wrap around, with 0 as home, and m_Type is this
 * object's slot, 0 being the batter-runner and 1-3 the runner leading off that base. Runner_Set
 * loads a player and starting state, and Set_Obj turns a current base and target base into the
 * next leg. Update then runs Update_judgment to re-aim by play type, Update_Move and Check_Break
 * while moving, and Check_Arrive once braking ends. Velocity, acceleration and brake fields belong
 * to the base class, while m_data holds the base, next base, target base and out or score flags
 * that other runners read through baseBallManager.CRUNNER.
 */
using System;
using UnityEngine;
using EnumList;
using GameManager;
using Data_Base;

/// <summary>
/// One instance per runner slot; Update skips it entirely while m_data.m_idx is -1, which is the
/// value ReSet and Runner_delete leave behind.
/// </summary>
public class RunnerCtrl : RunGameObject {

    /// <summary>
    /// Shared runner state: Runner_Check_ObjBase on the other slots reads it to detect base
    /// conflicts, and Check_Arrive sends it over the network in live PvP.
    /// </summary>
    public Runner_Data m_data = new Runner_Data();

    /// <summary>
    /// Picks between two appearance paths in setFace and Change_TeamImage: indexed helmet groups
    /// with a combined team texture, or two helmets plus a skin texture offset.
    /// </summary>
    public bool m_NewModel;
    public SkinnedMeshRenderer[] skinrenderer; // 좌우타석 장갑 표현
    public GameObject[] m_HelmetUse;           // 좌우타석 헬맷 표현
    /// <summary>
    /// Stride of m_HelmetUse per body type in setFace; the index is body * this + skin * 2 +
    /// handed, e.g. stride 6, body 1, skin 2, left-handed gives 6 + 4 + 1 = 11.
    /// </summary>
    public int m_CountEachHelmetGroup;
    /// <summary>
    /// Runner slot 0-3, read both as the slot index and as the base the runner leads off from in
    /// Out_Pos_Runner and the foul and tag-up logic.
    /// </summary>
    int m_Type;
    public ParticleSystem m_Smog;
    Animator am;
    /// <summary>
    /// Kept non-null from Awake onward so Update and SetVisible can test or destroy it without a
    /// null check; while a tween is live Update leaves the RunSpeed animator value alone.
    /// </summary>
    GoTween m_ActionTween;
    /// <summary>
    /// Seconds since the runner was put out or scored; Update hides the runner once this passes 1,
    /// and Runner_Out and HomeBase_Touch reset it to 0.
    /// </summary>
    public float m_outFadeTime;
    /// <summary>
    /// Last heading in degrees; Update_Move compares each new heading with it to detect a turn of
    /// 30 degrees or more.
    /// </summary>
    float m_angle;
    /// <summary>
    /// How the current stop should finish; it is set before Set_State(BREAK) because Set_State
    /// picks the brake force from it and Check_Arrive picks the arrival handling from it.
    /// </summary>
    BREAK_TYPE m_BreakType;
    /// <summary>
    /// Set once the runner has touched a base or the ball situation makes touching irrelevant; the
    /// tag-up and return-to-base rules in Update_judgment depend on it.
    /// </summary>
    public bool m_bBaseTouch;
    /// <summary>
    /// Acceleration magnitude used by MoveToward and the tag-up time simulation.
    /// </summary>
    float m_BaseAccel;
    /// <summary>
    /// Marks the runner chosen to tag up, so HomeBase_Touch lets only this runner score while
    /// m_nTagUp &gt; 0 and Get_Runner_SafeOut counts it as safe on a fly out.
    /// </summary>
    public bool m_bTagUprunner;
    float m_shadowSc;
    float m_shadowSc2;
    float m_shadowSc3;
    /// <summary>
    /// Countdown used while in WAIT_LEAD during HOLDRUN; the steal leg starts on the first frame it
    /// is found below zero.
    /// </summary>
    public float m_stealWaitTime;
    /// <summary>
    /// One-shot flag so Update_Move snaps the velocity onto the straight line to the target only
    /// once per leg; Set_Obj clears it.
    /// </summary>
    bool m_Angel_corr;
    int m_dustArrow;

    /// <summary>
    /// Batter speed rating: it feeds the max running speed in Runner_Set and the bands in
    /// Get_Runner_ConditionIndex.
    /// </summary>
    float m_TotalSpeed;
    float m_LevelSpeed;

    /// <summary>
    /// Zero-based skin index from the player record, used for helmet choice and texture offset in
    /// setFace.
    /// </summary>
    int m_skinColor;

    /// <summary>
    /// Animator state hashes are computed once and shared by all runners, so Play does not hash
    /// strings each call.
    /// </summary>
    private static int LeadIdleState = Animator.StringToHash("Base Layer.LeadIdle01");
    private static int LeadingState = Animator.StringToHash("Base Layer.Leading");

	public Transform m_transform;

    /// <summary>
    /// Destroys any live tween first so a hidden runner is not left sliding, then toggles the
    /// GameObject.
    /// </summary>
    public void SetVisible(bool bVisible) {
        if (m_ActionTween != null)
            m_ActionTween.destroy();

        if (gameObject != null) {
            gameObject.SetActive(bVisible);
        }
    }

    void Awake()
    {
        if (gameObject != null)
        {
            // Creating and immediately destroying a tween leaves m_ActionTween in the Destroyed
            // state, which is what lets Update drive RunSpeed from velocity.
            am = gameObject.GetComponent<Animator>();
            m_ActionTween = new GoTween(transform, 1f, new GoTweenConfig().position(Vector3.zero));
            m_ActionTween.destroy();
            Init();
        }
    }

	// Use this for initialization
	void Start () {
		m_transform = transform;
        // Smoke stays off until StartMove turns it on for a run.
        m_Smog.enableEmission = false;
	}

	// Update is called once per frame
	void Update () {
        // Empty slots and the card-battle phase skip all physics, judgment and state handling.
        if (m_data.m_idx == -1 || MatchManager.GetInstance().m_nState == MATCH_STATE.CARDBATTLE) {
            return;
        }

        //현 주자 물리엔진 처리
        Update_Object();

        //정상플레이인지 구분
        Update_judgment();

        //사라지거나 들어간 이후 처리
        if (m_data.m_bOut || m_data.m_bScore) {
            // Counts only while the runner is out or has scored; more than one second later the
            // runner is hidden.
            m_outFadeTime += Time.deltaTime;
            if (m_outFadeTime > 1) {
                SetVisible(false);
            }
        }

        //현재 상태 처리
        switch(m_data.m_nState) {
            case RUNNER_STATE.WAIT:
                break;

            case RUNNER_STATE.WAIT_LEAD:
                //베이스마다 2초후에 스틸 시도할지 검토
                if (MatchManager.GetInstance().GetState() == MATCH_STATE.HOLDRUN) {
                    // Once the countdown has gone below zero with m_bSteal set, Set_Obj(m_Type,
                    // m_Type) aims slot 1-3 at Base_Position[m_Type] from the lead spot, and
                    // Set_Obj moves the state off WAIT_LEAD so this fires once.
                    if (m_data.m_bSteal && m_stealWaitTime < 0) {
                        Set_Obj(m_Type, m_Type, false);
                    }
                    // Decremented after the check, so the leg starts on the frame after the timer
                    // first drops below zero.
                    m_stealWaitTime -= Time.deltaTime;
                }
                break;

            // All moving states share the same steering, speed cap and stop checks.
            case RUNNER_STATE.WALK_START:
            case RUNNER_STATE.WALKING:
            case RUNNER_STATE.ACCELERATION:
            case RUNNER_STATE.RUNNING:
            case RUNNER_STATE.ACCELERATION_RIGHT:
            case RUNNER_STATE.ACCELERATION_LEFT:
                Update_Move();
                Check_Break();
                break;

            case RUNNER_STATE.BREAK:
            case RUNNER_STATE.STOP:
                // Stops target the next base when it is 0-3, otherwise the world origin.
                Vector3 p = Vector3.zero;
                if (m_data.m_basenext >= 0 && m_data.m_basenext <= 3)
                    p = Data_Base.Database.Base_Position[m_data.m_basenext];

                // Check_Arrive finishes the stop once the runner is within 0.91 units of that
                // point or fully stopped, which keeps it from oscillating around the base.
                float dist = Util.Utility.GetInstance().vDistance(transform.position, p);
                //멈추기 직전이면 멈추고 더 왔다갔다 하는 버그 방지!
                if (dist <= 0.91f || m_Vel.magnitude == 0)
                    Check_Arrive(p);
                break;

            case RUNNER_STATE.DIVING:
                Update_Diving();
                break;

            default:
                break;
        }

        //wait runner
        if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play) {
        }

        //animation speed
        if (m_ActionTween.state == GoTweenState.Destroyed) {
            // With no tween running, the RunSpeed parameter follows actual speed; tweened moves in
            // Moveing set RunSpeed 2 themselves.
            if (gameObject.activeSelf) {
                am.SetFloat("RunSpeed", m_Vel.magnitude);
            }
        }

        //루상주자 득점 가능할 때, 타자주자 득점되면 게임끝내기 에러 검사
        Runner_WaitRunner_AddScore();
	}

    /// <summary>
    /// Sets the base acceleration and clears all runner state; Awake calls it so a fresh runner
    /// starts in WAIT with m_idx -1.
    /// </summary>
    public void Init()
    {
        m_BaseAccel = 15f;
        ReSet();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    void ReSet()
    {
        m_data.m_nState = RUNNER_STATE.WAIT;
        m_data.m_idx_pitcher = 0;
        m_data.m_startingNum = 0;
        m_outFadeTime = 0f;
        m_angle = 0f;

        m_data.m_base = 0;
        m_data.m_basenext = 0;
        m_data.m_baseobj = 0;

        m_BreakType = BREAK_TYPE.NONE;

        m_data.m_bArrive = false;
        m_data.m_bSteal = false;
        m_bBaseTouch = false;
        m_data.m_bOut = false;
        m_data.m_bScore = false;
        m_data.m_bScoreWait = false;
        m_bTagUprunner = false;

        m_VelMax = 0f;
        m_VelMax_Sq = 10f;


        // -1 means no leg, no target and no player; Update returns early while m_idx is -1.
        m_data.m_basenext = -1;
        m_data.m_baseobj = -1;
        m_data.m_idx = -1;

        m_BaseAccel = 15f;

        m_Vel = Vector3.zero;
        m_Accel = Vector3.zero;

        DelAction();

        m_outFadeTime = 0f;
    }

    /// <summary>
    /// Assigns the slot index that every base lookup and slot-based rule in this class uses.
    /// </summary>
    public void Setting(int type) {
        m_Type = type;
    }

    /// <summary>
    /// 퍼포먼스에 기반한 풀 스피드 계산.
    /// Max 29.11 / 수비 30m 주루 31m 주루, 10.3726/10.0504/9.8817 10의 Min 스피드, ( 10초 정도의 시간에 대한 퍼포먼스 Base값)
    /// 베이스 거리 37.9164(27.0389) ( 현재 라이브는 28.9972)기준. (초당 이동거리)
    /// </summary>
    /// <param name="newSpeed"></param>
    private void SetSpeed(float newSpeed) {
        // The squared max is cached so Update_Move can compare sqrMagnitude without a square root,
        // e.g. speed 10 gives 100.
        m_VelMax = newSpeed;
        m_VelMax_Sq = m_VelMax * m_VelMax;
    }

    public void StopSpeed() {
        m_Vel = Vector3.zero;
        m_Accel = Vector3.zero;
    }

    /// <summary>
    /// Records the state, then applies that state's one-time side effects; callers set m_BreakType
    /// first where it matters.
    /// </summary>
    void Set_State(RUNNER_STATE state)
    {
        m_data.m_nState = state;
        switch(state) {
            case RUNNER_STATE.WAIT:
            case RUNNER_STATE.STOP_WAIT:
                am.SetInteger("nDiving", 0);
                // Velocity is kept only when the pending break is STOP or OVER; any other break
                // type zeroes it.
                if (m_BreakType != BREAK_TYPE.STOP && m_BreakType != BREAK_TYPE.OVER)
                    m_Vel = Vector3.zero;
                break;

            case RUNNER_STATE.LEADING:
                am.Play(LeadingState);
                break;

            case RUNNER_STATE.WAIT_LEAD:
                // The lead spot is placed, velocity cleared and the runner turned toward
                // Database.defenser_formation[0, 9].
                Out_Pos_Runner(true);
                m_Vel = Vector3.zero;
                am.Play(LeadIdleState);
                m_angle = Util.Utility.GetInstance().GetAngle(transform.position, Data_Base.Database.defenser_formation[0, 9]);
                transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);
                break;

            // Both batter states restart from the batter's current position with zero velocity.
            case RUNNER_STATE.ACCELERATION_RIGHT:
                m_Vel = Vector3.zero;
                transform.position = baseBallManager.CBATTER().transform.position;
                break;

            case RUNNER_STATE.ACCELERATION_LEFT:
                m_Vel = Vector3.zero;
                transform.position = baseBallManager.CBATTER().transform.position;
                break;

            case RUNNER_STATE.RUNNING:
                break;

            case RUNNER_STATE.STOP:
                am.SetInteger("nDiving", 0);
                break;

            case RUNNER_STATE.DIVING:
                //홀드면에서 다이빙시 속도 약간 줄임
                if (MatchManager.GetInstance().GetState() == MATCH_STATE.HOLDRUN) {
                    m_Vel.Normalize();
                    m_Vel = m_Vel * m_VelMax * 0.7f;
                }
                 
                //다이빙 설정
                MoveToAccel(Data_Base.Database.Base_Position[m_data.m_basenext], 1.1f);
                am.SetInteger("nDiving", 1);
                break;

            case RUNNER_STATE.BREAK:
                ////속도 감축
                if (m_BreakType == BREAK_TYPE.SLOWSTOP || m_BreakType == BREAK_TYPE.OVER) {
                    m_bBrake = true;
                    m_BrakeForce = 15f;
                } else {
                    m_bBrake = true;
                    m_BrakeForce = 50f;
                }

                //연기 제거
                m_Smog.enableEmission = false;
                break;

            case RUNNER_STATE.RUNNING_WAIT:
                //달리기 경로 재설정 대기
                m_bBrake = true;
                m_BrakeForce = 50f;

                //연기 제거
                m_Smog.enableEmission = false;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// New models take a combined texture per attacking team; old models load a runner texture by
    /// home/away letter and team index, or by uniform item index + 1 when a skin item is equipped.
    /// </summary>
    public void Change_TeamImage() {
        if (m_NewModel) {
            int pTeamType = MatchManager.GetInstance().Match_Get_AttTeamType();
            for (int i = 0, t = m_HelmetUse.Length; i < t; i++)
                m_HelmetUse[i].renderer.material.mainTexture = baseBallManager.BBMANAGER.combinedTexture[pTeamType];
        } else { //이전 7개팀
            TeamInfo attTeam = MatchManager.GetInstance().Match_Get_AttTeam();
            string TeamType = MatchManager.GetInstance().Match_isAWAYHOME_TEAM(MatchManager.GetInstance().Match_Get_AttTeamType()) ? "H" : "A";
            Texture tex1 = null;

            int idx = baseBallManager.CITEMMANAGER().getSkinItem(ITEM_TYPE.UNIFORM, ITEM_TARGET.BATTER);
            if (idx == -1)
                tex1 = Util.Utility.GetInstance().Get_RunnerTexture(TeamType, attTeam.db_idx);
            else
                tex1 = Util.Utility.GetInstance().Get_RunnerTexture(TeamType, idx + 1);

            // The old model path writes the same texture to the first three skinned renderers, so
            // the array must hold at least three.
            skinrenderer[0].material.SetTexture("_MainTex", tex1);
            skinrenderer[1].material.SetTexture("_MainTex", tex1);
            skinrenderer[2].material.SetTexture("_MainTex", tex1);
        }
    }

    public void Runner_LeadSet()
    {
        am.Play(LeadIdleState);
    }

    public void Runner_delete()
    {
        SetVisible(false);
        ReSet();
        m_data.m_idx = -1;
        m_data.m_baseobj = -1;
        m_data.m_basenext = -1;
    }

    /// <summary>
    /// Runs at a fixed speed of 10 toward the current base; the modulo keeps the index in 0-3.
    /// </summary>
    public void SimulRunning() {
        SetSpeed(10);
        StartMove(Data_Base.Database.Base_Position[m_data.m_base % 4]);
    }

    /// <summary>
    /// Loads batter idx from the attacking team, sets speed, appearance and name tag, clears run
    /// state, then places the runner for the given state and starts its first leg via Set_LeadStart
    /// or Set_Obj.
    /// </summary>
    public void Runner_Set(int idx, RUNNER_STATE state, int obj, int idx_pitcher, int startingNum, int _hand) {
        if (idx >= 0)
            SetVisible(true);

        m_data.m_idx = idx;
        m_data.m_idx_pitcher = idx_pitcher;
        m_data.m_startingNum = startingNum;
        m_data.m_nHand = _hand;
        m_data.Runner_SetInfo(idx);

        TeamInfo pTeam = MatchManager.GetInstance().Match_Get_AttTeam();

        BatterInfo pBatter = pTeam.m_tblBI[idx];
        // A hand of -1 means derive it from the batter record, turning hand1 into a zero-based
        // value.
        if (m_data.m_nHand == -1) {
            m_data.m_nHand = pBatter.hand1 - 1;
        }
        m_TotalSpeed = pBatter.get_TotalSpeed();
        m_LevelSpeed = pBatter.get_spd();

        float pRunnerSpeed = 0f;
            // Max speed = base + total speed * constant * 0.01; for example base 8, constant 5 and
            // total 80 give 8 + 4 = 12.
            pRunnerSpeed = Data_Base.Database.GetInstance().m_stParameter.stBatterParam.runner_speed_base + (m_TotalSpeed * Data_Base.Database.GetInstance().m_stParameter.stBatterParam.runner_speed_cons * 0.01f);

        SetSpeed(pRunnerSpeed);

        m_skinColor = pBatter.player.skin - 1;

        setFace();

        //컨디션 표시
        MatchManager.GetInstance().ui_ScBaseInfo.SetCondition(m_Type);

        //타석 선수 이름표 표기
        if (baseBallManager.BBMANAGER.m_namingScript != null) {
            Color cColor = Util.Utility.GetInstance().GetCardColor(pBatter.grade);
            // Name-tag slots are 10 + m_Type, one per runner slot.
            baseBallManager.BBMANAGER.m_namingScript.NameSetting(10 + m_Type, pBatter.getPlayerName(), cColor);
        }


        m_BreakType = BREAK_TYPE.NONE;

        m_data.m_bArrive = false;
        m_data.m_bSteal = false;
        m_data.m_base = 0;
        m_data.m_basenext = 0;
        m_data.m_baseobj = 0;
        m_outFadeTime = 0;
        m_bBaseTouch = false;
        m_data.m_bOut = false;
        m_data.m_bScore = false;
        m_data.m_bScoreWait = false;

        //연기 제거
        m_Smog.enableEmission = false;

        // On an out-foul the batter-runner is marked out immediately but still takes the leg
        // below.
        if(m_Type == 0 && MatchManager.GetInstance().matchInfo.judgment == JUDGMENT_TYPE.OUT_FOUL)
        {
            m_data.m_bOut = true;
        }

        // Set_State runs before placement, so the placement below repeats the batter and lead
        // positions Set_State already applied.
        Set_State(state);

        if (state == RUNNER_STATE.ACCELERATION_RIGHT)
        {
            transform.position = baseBallManager.CBATTER().transform.position;
        }
        else if (state == RUNNER_STATE.ACCELERATION_LEFT)
        {
            transform.position = baseBallManager.CBATTER().transform.position;
        }
        else if (state == RUNNER_STATE.WAIT_LEAD)
        {
            Out_Pos_Runner(true);
            m_data.m_bArrive = false;
        }
        else
        {
            Out_Pos_Runner(false);
        }

        // A leading runner tweens to the lead spot; every other state starts the leg at obj
        // without the base conflict check.
        if (state == RUNNER_STATE.LEADING) {
            Set_LeadStart();
        }
        else
            Set_Obj(m_Type, obj, false);
    }

    /// <summary>
    /// 주자 베이스 리드 위치 이동?
    /// </summary>
    /// <param name="bLead"></param>
    private void Out_Pos_Runner(bool bLead) {
        // The lead spot is 3.2 units off the base on each axis, with signs per base: 1 gives
        // (-3.2, +3.2), 2 gives (-3.2, -3.2), 3 gives (+3.2, -3.2), and home has no offset.
        if (bLead) {
            float OffsetX = 3.2f;
            float OffsetZ = 3.2f;

            if (m_Type == 1) {
                OffsetX *= -1;
            } else if (m_Type == 2) {
                OffsetX *= -1;
                OffsetZ *= -1;
            } else if (m_Type == 3) {
                OffsetZ *= -1;
            } else {
                OffsetX = 0;
                OffsetZ = 0;
            }

            transform.position = Data_Base.Database.Base_Position[m_Type] + new Vector3(OffsetX, 0, OffsetZ);
        } else {
            transform.position = Data_Base.Database.Base_Position[m_Type];
        }
    }

    /// <summary>
    /// Same offsets as Out_Pos_Runner but for any base and written to _obj instead of moving the
    /// runner; used when no next base is set.
    /// </summary>
    private void Out_Pos_Runner1(ref Vector3 _obj, int _base, bool bLead) {
        if (bLead) {
            float OffsetX = 3.2f;
            float OffsetZ = 3.2f;

            if (_base == 1) {
                OffsetX *= -1;
            } else if (_base == 2) {
                OffsetX *= -1;
                OffsetZ *= -1;
            } else if (_base == 3) {
                OffsetZ *= -1;
            } else {
                OffsetX = 0;
                OffsetZ = 0;
            }

            _obj = (Data_Base.Database.Base_Position[_base] + new Vector3(OffsetX, 0, OffsetZ));
        } else {
            _obj = (Data_Base.Database.Base_Position[_base]);
        }
    }

    /// <summary>
    /// Tweens to the lead spot at 1 unit per second, so the 3.2 by 3.2 offset (about 4.53 units)
    /// takes about 4.5 seconds from the base.
    /// </summary>
    public void Set_LeadStart() {
        m_data.m_bArrive = false;
        Vector3 pObj = Vector3.zero;
        Out_Pos_Runner1( ref pObj, m_Type, true);
        float _dis = Util.Utility.GetInstance().vDistance(transform.position, pObj);
        float _Eta = _dis / 1f;
        // The old tween is removed first so two tweens never drive the transform at once.
        Go.removeTween(m_ActionTween);
        m_ActionTween = Go.to(transform, _Eta, new GoTweenConfig().position(pObj));
        am.SetFloat("LeadSpeed", 2);

        // The runner faces the previous base index, m_Type - 1.
        float _angle = Util.Utility.GetInstance().GetAngle(transform.position, Data_Base.Database.Base_Position[m_Type - 1]);
        transform.rotation = Quaternion.AngleAxis(_angle, Vector3.up);
    }

    /// <summary>
    /// Sets a leg from _base toward target obj: m_basenext is the next base to touch and m_baseobj
    /// the final one. It returns false when it refuses or parks the runner, and true when a leg is
    /// set.
    /// </summary>
    public bool Set_Obj(int _base, int obj, bool bCheckBase, int debug = 0)
    {
        // The previous next and target bases are kept to detect a redirection while the runner is
        // moving.
        int bObj = m_data.m_basenext;
        int bBaseObj = m_data.m_baseobj;
        bool changeObj = false;
        Vector3 nextObj = Vector3.zero;
        m_Angel_corr = false;

        // Refused for a scored or diving runner, for a base change while in RUNNING_WAIT, and when
        // the runner has already arrived at obj.
        if (m_data.m_bScore || m_data.m_nState == RUNNER_STATE.DIVING || (_base != obj && m_data.m_nState == RUNNER_STATE.RUNNING_WAIT) || (m_data.m_base == obj && m_data.m_bArrive)) {
            return false;
        }

        m_BreakType = BREAK_TYPE.NONE;
        m_data.m_bArrive = false;

        // obj -1 parks the runner at _base with no leg and zero motion; a leading runner stays
        // not-arrived so the lead logic keeps running.
        if (obj == -1 && m_data.m_nState != RUNNER_STATE.WALK_START) {
            m_data.m_base = _base;
            if (m_data.m_nState != RUNNER_STATE.WAIT_LEAD) {
                m_data.m_bArrive = true;
            }

            m_data.m_baseobj = -1;
            m_data.m_basenext = -1;

            m_Vel = Vector3.zero;
            m_Accel = Vector3.zero;

            return false;
        }

        m_data.m_base = _base;
        m_data.m_baseobj = obj;

        // Moving forward or home means one base at a time, with 3 wrapping to 0; otherwise the
        // runner goes straight back. E.g. _base 1, obj 3 gives next 2; _base 2, obj 1 gives next
        // 1.
        if (obj == 0 || obj > _base) {
            if (_base == 3) {
                m_data.m_basenext = 0;
            }
            else {
                m_data.m_basenext = _base + 1;
            }
        } else {
            m_data.m_basenext = obj;
        }

        //다른 주자 겹칠시 처리
        if (bCheckBase && m_data.m_basenext != -1 && m_data.m_base != 0 && !m_data.m_bSteal && Runner_Check_ObjBase(m_data.m_basenext)) {
            changeObj = true;
            m_data.m_basenext = _base;
            m_data.m_baseobj = _base;
        }

        // A runner that is nearly stopped starts the leg at once; a moving runner only brakes and
        // turns below.
        if (m_Vel.magnitude <= 0.01f) {
            if (m_data.m_basenext > -1) {
                nextObj = Data_Base.Database.Base_Position[m_data.m_basenext];
            }
            else {
                Out_Pos_Runner1(ref nextObj, m_data.m_base, true);
            }

            //방향설정
            m_angle = Util.Utility.GetInstance().GetAngle(transform.position, nextObj);

            if (m_data.m_nState == RUNNER_STATE.WALK_START) {
                m_data.m_bArrive = false;
                //walk_start 상태일 때는 이동중지
            } else {
				
                // The batter from the box always heads to first; on a walk or hit-by-pitch a sound
                // effect also plays.
                if(m_data.m_nState == RUNNER_STATE.ACCELERATION_LEFT || m_data.m_nState == RUNNER_STATE.ACCELERATION_RIGHT) {
                    m_data.m_bArrive = false;
                    StartMove(Data_Base.Database.Base_Position[1]);
					if(MatchManager.GetInstance().matchInfo.judgment == JUDGMENT_TYPE.BASE_ON_BALL || MatchManager.GetInstance().matchInfo.judgment == JUDGMENT_TYPE.HIT_BY_PITCH_BALL)
					{
                    	Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF16);
					}
                }
                else
                {
                    m_data.m_bArrive = false;
                    
                    Set_State(RUNNER_STATE.ACCELERATION);

                    StartMove(nextObj);

                    //OUTCOUNT 처리
                    if (!m_data.m_bOut && !m_data.m_bScore && MatchManager.GetInstance().GetOutCount() <= 2 && baseBallManager.CBALL().m_Ball.haveplayer != -1 &&
                        baseBallManager.CBALL().m_Ball.haveplayer == baseBallManager.CDEFENDAI().Get_ActionPlayer((DEF_ACTION)(0 + m_data.m_base))) {
                            MatchManager.GetInstance().Match_jugment_NetSetting(NET_JUDGMENT_TYPE.OUT, m_Type, COUNT_TYPE.OUT_RUNNER);
                    }
                }
            }

        }
        else if (changeObj || ((bBaseObj != -1 && bBaseObj != m_data.m_baseobj) && bObj != m_data.m_basenext)) {
            Set_State(RUNNER_STATE.BREAK);
            m_BreakType = BREAK_TYPE.TURN;
        }

        return true;
    }

    /// <summary>
    /// Returns true when another live runner is on _base (stopped or arrived) or heading to it as
    /// its target; `check` widens that to any runner merely passing _base when this slot is at or
    /// beyond _base.
    /// </summary>
    public bool Runner_Check_ObjBase(int _base) {
        bool check = false;
        if (m_Type >= _base && _base != 0)
            check = true;

        for (int i = 0; i < 4; i++) {
            // Outside HOLDRUN and STEAL, first base counts as taken whenever slot 0 is empty.
            if (MatchManager.GetInstance().m_nState != MATCH_STATE.HOLDRUN && MatchManager.GetInstance().m_nState != MATCH_STATE.STEAL && i == 0 && _base == 1) {
                if (baseBallManager.CRUNNER(i).m_data.m_idx == -1) {
                    return true;
                }
            }

            if (i == m_Type)
                continue;

            if(baseBallManager.CRUNNER(i).m_data.m_idx > -1) {
                if (!baseBallManager.CRUNNER(i).m_data.m_bOut && !baseBallManager.CRUNNER(i).m_data.m_bScore) {
                    if ((baseBallManager.CRUNNER(i).m_data.m_base == _base &&
                        (baseBallManager.CRUNNER(i).m_data.m_base == baseBallManager.CRUNNER(i).m_data.m_basenext || baseBallManager.CRUNNER(i).m_data.m_bArrive)) ||
                        (baseBallManager.CRUNNER(i).m_data.m_basenext == _base &&
                        (baseBallManager.CRUNNER(i).m_data.m_basenext == baseBallManager.CRUNNER(i).m_data.m_baseobj || check))) {
                        // Two runners both heading home are not a conflict.
                        if (_base == 0 && baseBallManager.CRUNNER(i).m_data.m_basenext == 0) {
                            continue;
                        } else {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 주자 달리기 시작
    /// </summary>
    /// <param name="posObj"></param>
    private void StartMove(Vector3 posObj)
    {
        //브레이크 여부
        m_bBrake = false;

        //초기화
        m_Vel = new Vector3(0, 0, 0);
        // Velocity and acceleration are cleared so MoveToward sets acceleration only, and the
        // runner builds speed from zero.
        m_Accel = new Vector3(0, 0, 0);

        MoveToward(posObj);

        //방향설정
        m_angle = Util.Utility.GetInstance().GetAngle(transform.position, posObj);
        // The starting heading is stored so Update_Move measures later turns against it.
        transform.rotation = Quaternion.AngleAxis(m_angle, Vector3.up);

        //Physics
        SetPhysics(EPhysics.EPHY_Accel);

        //연기 설정
        m_Smog.Clear();
        // Old particles are cleared before emission restarts for the new run.
        m_Smog.enableEmission = true;
    }

    /// <summary>
    /// 주자 달리기 중지
    /// </summary>
    private void StopMove()
    {
        // Brakes hard with no follow-up action; Check_Arrive then treats the NONE break type like
        // a turn and accelerates again.
        m_BreakType = BREAK_TYPE.NONE;
        Set_State(RUNNER_STATE.BREAK);
    }

    /// <summary>
    /// Enters RUNNING_WAIT with hard braking; Update_judgment resumes the runner later by forcing
    /// WAIT and calling Set_Obj.
    /// </summary>
    private void SetRunningWait() {
        m_BreakType = BREAK_TYPE.NONE;
        Set_State(RUNNER_STATE.RUNNING_WAIT);
    }

    /// <summary>
    /// 주자 고의사구로 인한 일시 정지
    /// </summary>
    public void MoveStop_BaseOnBalls() {
        m_BreakType = BREAK_TYPE.NONE;
        Set_State(RUNNER_STATE.BREAK);
    }

    /// <summary>
    /// 주자가 베이스를 향해 방향 설정
    /// </summary>
    /// <param name="dest"></param>
    private void MoveToward(Vector3 dest)
    {
        // Keeps the current speed but points it at dest and accelerates at m_BaseAccel; if already
        // at dest the direction stays zero, so velocity and acceleration both become zero.
        Vector3 diff = dest - transform.position;
        Vector3 dir = diff;
        if (dir.sqrMagnitude > 0)
        {
            dir.Normalize();
        }

        m_Accel = dir * m_BaseAccel;
        float m_Speed = m_Vel.magnitude;
        m_Vel = dir * m_Speed;
    }

    /// <summary>
    /// 주자가 베이스를 향해 방향 설정 다이빙
    /// </summary>
    /// <param name="dest"></param>
    private void MoveToAccel(Vector3 dest, float acc)
    {
        // Like MoveToward with a caller-chosen acceleration; at dest the velocity is left
        // unchanged and only the acceleration goes to zero.
        Vector3 diff = dest - transform.position;
        Vector3 dir = diff;
        float m_Speed = m_Vel.magnitude;

        if (dir.sqrMagnitude > 0)
        {
            dir.Normalize();
            m_Vel = dir * m_Speed;
        }

        m_Accel = dir * acc;
    }

    private void Update_Move()
    {
        //방향 변경 처리
        Vector3 cObj = Vector3.zero;

        float dx = 0;

        // The target is the next base, or the lead spot of the current base when no leg is set.
        if (m_data.m_basenext > -1) {
            cObj = Data_Base.Database.Base_Position[m_data.m_basenext];
        } else {
            Out_Pos_Runner1(ref cObj, m_data.m_base, true);
        }
        
        dx = Util.Utility.GetInstance().GetAngle(transform.position, cObj);

        //방향설정
        transform.rotation = Quaternion.AngleAxis(dx, Vector3.up);

        // A turn of 30 degrees or more (e.g. 20 to 55 degrees) resets velocity to full speed along
        // the new line and switches to RUNNING.
        float changeAngle = Mathf.Abs(dx - m_angle);

        //어느정도 방향 변경시 다시 달리기.
        if (changeAngle >=30)
        {
            Vector3 diff = cObj - transform.position;
            Vector3 dir = diff;
            if (dir.sqrMagnitude > 0)
            {
                dir.Normalize();
            }
            m_Vel = dir * m_VelMax;
            Set_State(RUNNER_STATE.RUNNING);
            m_angle = dx;
        }
        else
        {
            m_angle = dx;
        }

        //속도 체크
        if (m_Vel.sqrMagnitude > m_VelMax_Sq)
        {
            m_Vel.Normalize();
            m_Vel = m_Vel * m_VelMax;
            m_Accel = Vector3.zero;

            if (m_data.m_nState == RUNNER_STATE.ACCELERATION || m_data.m_nState == RUNNER_STATE.ACCELERATION_RIGHT || m_data.m_nState == RUNNER_STATE.ACCELERATION_LEFT)
                Set_State(RUNNER_STATE.RUNNING);
            else if (m_data.m_nState == RUNNER_STATE.WALK_START)
                Set_State(RUNNER_STATE.WALKING);
        }

        float dis = Util.Utility.GetInstance().vDistance(transform.position, cObj);

        //각도보정
        if (!m_Angel_corr && dis < 5)
        {
            float m_Speed = m_Vel.magnitude;
            if (m_Speed != 0)
            {
                Vector3 diff = cObj - transform.position;
                diff.Normalize();
                m_Vel = diff * m_Speed;
                m_Angel_corr = true;
            }
        }

        //수비 포구 판단하여 멈추기.
        if (!MatchManager.GetInstance().m_bPerfectHitBall)
        {
            if (m_data.m_bSteal)
            {
                if (!baseBallManager.CRUNNERAI().Check_AddScore() && MatchManager.GetInstance().GetOutCount() != 2 && !baseBallManager.CRUNNERAI().m_runner_control)
                {
                    // This fires after ball frame 100 for normal and bounding hits, or after frame
                    // 20 for diving catches or a pre-checked catch.
                    if (((MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.NORMAL || MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.IF_BOUND ||
                        MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.OF_BOUND) && baseBallManager.CBALL().m_Ball.m_boundframe > NET_FRAME_TIME.Frame_100) ||
                        ((MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.DIVING || 
                        MatchManager.GetInstance().m_PreCheck_Defence_Catch == 1 ) && baseBallManager.CBALL().m_Ball.m_boundframe > NET_FRAME_TIME.Frame_20)){
                        // Stealing runners get a 16.458 limit, others 15.458.
                        float distBase = 16.458f;

                        if (m_Type != 0 && m_Type != m_data.m_basenext)
                        {

                            float distbase2 = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[m_Type]);
                            if (distbase2 > distBase)
                            {
                                SetRunningWait();
                            }
                        }
                    }
                }
            }
            else {

                if (!baseBallManager.CRUNNERAI().Check_AddScore() && MatchManager.GetInstance().GetOutCount() != 2 && !baseBallManager.CRUNNERAI().m_runner_control)
                {
                    if (((MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.NORMAL || MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.IF_BOUND ||
                       MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.OF_BOUND) && baseBallManager.CBALL().m_Ball.m_boundframe > NET_FRAME_TIME.Frame_100) ||
                           ((MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.DIVING ||
                           MatchManager.GetInstance().m_PreCheck_Defence_Catch == 1) && baseBallManager.CBALL().m_Ball.m_boundframe > NET_FRAME_TIME.Frame_20))
                    {
                        float distBase = 15.458f;

                        if (m_Type != 0 && m_Type != m_data.m_basenext)
                        {
                            float distbase2 = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[m_Type]);
                            if (distbase2 > distBase)
                            {
                                SetRunningWait();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dive step: cap speed, then on reaching the base apply the tag-out check, record arrival,
    /// score at home, and brake with OVER.
    /// </summary>
    private void Update_Diving()
    {
        //waypoint에 도달 했는지 판단
        float dis = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[m_data.m_basenext]);

        if (m_Vel.sqrMagnitude > m_VelMax * m_VelMax + 5)
        {
            m_Vel.Normalize();
            m_Vel = m_Vel * (m_VelMax + 5);
            m_Accel = Vector3.zero;
        }

        // A dive ends within 1.6 units of the base, wider than the 0.91 used by Check_Break.
        if (dis <= 1.6f)
        {
            m_data.m_bArrive = true;

            // Out when the fielder assigned to that base holds a caught ball, unless this is a
            // wild-pitch run.
            if (!m_data.m_bOut && !m_data.m_bScore && baseBallManager.CBALL().m_bCatch && baseBallManager.CBALL().m_Ball.haveplayer == baseBallManager.CDEFENDAI().Get_ActionPlayer((DEF_ACTION)m_data.m_basenext) && !m_data.m_bWild_run)
            {
                MatchManager.GetInstance().Match_jugment_NetSetting(NET_JUDGMENT_TYPE.OUT, m_Type, COUNT_TYPE.OUT_RUNNER);
                return;
            }

            m_bBaseTouch = true;

            //베이스에 도착
            m_data.m_bArrive = true;
            if(m_data.m_bOut) {
            }
            else
            {
                m_data.m_base = m_data.m_basenext;
            }

            // Reaching base 0 tries to score through HomeBase_Touch.
            if (m_data.m_base == 0)
            {
                HomeBase_Touch();
            }
        }

        if (m_data.m_bArrive) {
            m_BreakType = BREAK_TYPE.OVER;
            Set_State(RUNNER_STATE.BREAK);
        }
    }

    /// <summary>
    /// Re-targets the runner every frame from the current play result; most branches end in Set_Obj
    /// calls, which refuse repeats, so calling this each frame is harmless.
    /// </summary>
    private void Update_judgment()
    {
        if (m_data.m_idx == -1) {
            return;
        }

        //타격 종류에 따라 변경
        switch (MatchManager.GetInstance().matchInfo.judgment_hitball)
        {
            case JUDGMENT_TYPE.GROUND_RULE_DOUBLE:
            {
                // A batter-runner who has not started yet (no target, at home) is left alone.
                if (m_data.m_baseobj == -1 && m_data.m_base == 0) {
                    break;
                }

                if (m_data.m_base < m_Type + 2) {
                    // Each runner goes two bases past its slot, wrapping to home: slot 0 goes to
                    // 2, slot 1 to 3, and slots 2 and 3 go to home.
                    if (m_data.m_baseobj != ((m_Type + 2) >= 4 ? 0 : (m_Type + 2))) {
                        Set_Obj(m_data.m_base, (m_Type + 2) >= 4 ? 0 : (m_Type + 2), false, 1);
                    }
                }

                break;
            }

            case JUDGMENT_TYPE.HOMERUN:
            {
                if (m_data.m_baseobj == -1 && m_data.m_base == 0) {
                    break;
                }

                // Every runner targets home; Set_Obj steps it one base at a time.
                if (m_data.m_baseobj != 0) {
                    Set_Obj(m_data.m_base, 0, false, 2);
                }

                // Set_Obj refuses base changes in RUNNING_WAIT, so the state is forced to WAIT
                // first and the runner sent to the base after its slot.
                if (m_data.m_nState == RUNNER_STATE.RUNNING_WAIT) {
                    m_data.m_nState = RUNNER_STATE.WAIT;
                    m_Vel = new Vector3(0, 0, 0);
                    Set_Obj(m_Type, (m_Type + 1) % 4, false, 5);
                }

                break;
            }

            case JUDGMENT_TYPE.FOUL:
            case JUDGMENT_TYPE.OUT_FOUL:
            {
                //타자는 일루로 달려가기 때문에 패스
                if (m_data.m_baseobj != m_Type) {
                    if (m_data.m_base != m_Type || !m_data.m_bArrive) {
                        if (m_Type == 0) {
                            if (m_data.m_nState != RUNNER_STATE.STOP && m_data.m_nState != RUNNER_STATE.STOP_WAIT) {
                                m_BreakType = BREAK_TYPE.OVER;
                                Set_State(RUNNER_STATE.BREAK);
                            }
                        }
                        else {
                            Set_Obj(m_Type, m_Type, false, 3);
                        }
                    }
                }

                break;
            }

            default:
            {
                // No batted ball: this covers pitches, wild pitches and steals.
                if (MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.NONE) {
                    m_bBaseTouch = true;

                    // 베이스에 멈추고 있는 주자는 폭투,보크가 발생해도 가던 베이스를 정상적으로 가도록 로직추가
                    if (MatchManager.GetInstance().GetState() == MATCH_STATE.WILD_PITCH) {                        
                        m_bBaseTouch = true;
                        if (m_data.m_nState == RUNNER_STATE.RUNNING_WAIT) {
                            m_data.m_nState = RUNNER_STATE.WAIT;
                            m_Vel = new Vector3(0, 0, 0);
                            Set_Obj(m_Type, (m_Type + 1) % 4, false, 5);
                        }
                    }
                    
                    // 파울로 주자가 멈춰 있을경우로 인하여 (히트존을 벗어나면  나오도록)
                    if (m_data.m_bSteal && baseBallManager.CBALL().get_BallType() == BALL_TYPE.PITCHING && !baseBallManager.CBALL().m_bCatch)
                    {
                        bool _allow = false;

                        float _buff = 0;

                        // The pitch-timing threshold per slot is 0.2 plus an offset: slot 1 uses
                        // 0.3, slot 2 0.15, slot 3 0.4, and slot 0 0.2.
                        if (m_Type == 1) { //고속카메라 기준 프레임
                            _buff = 0.1f;
                        } else if (m_Type == 2) {
                            _buff = -0.05f;
                        } else if (m_Type == 3) {
                            _buff = 0.2f;
                        }

                        //피처 정상 타이밍 체크
                        if ((baseBallManager.CPITCHER().getAniStatePitching() && baseBallManager.CPITCHER().getCurrent_normalizedTime() > 0.2f + _buff)) {
                            _allow = true;
                        }

                        // A steal starts only from a settled lead; the target is the next base, so
                        // slot 3 steals home.
                        if (_allow && m_data.m_nState == RUNNER_STATE.WAIT_LEAD && m_data.m_basenext == -1) {
                            int _Steal_BaseType = (m_Type + 1) % 4;

                            baseBallManager.CPITCHER().m_bbSteal = true;
                            Set_Obj(m_Type, _Steal_BaseType, true, 4);
                            int _base_type = _Steal_BaseType;

                            if (_base_type != 0) {
                                // If no defender covers the stolen base, defender 1 + base is
                                // given the cover action directly; home steals skip this.
                                if (baseBallManager.CDEFENDAI().Get_ActionPlayer((DEF_ACTION)_base_type) == -1) {
                                    baseBallManager.CDEFENDER(1 + _base_type).Set_ActionDirect((DEF_ACTION)_base_type, Vector3.zero, MOVE_TYPE.STOP_BREAK);
                                }
                            }
                        }
                    }
                }

                else {
                    //베이스에 도착하면 처리
                    if (baseBallManager.CBALL().m_Ball.m_bBound || MatchManager.GetInstance().GetState() == MATCH_STATE.WILD_PITCH) {                        
                        // Once the ball has bounced, or on a wild pitch, no tag-up applies; a
                        // runner held in RUNNING_WAIT resumes to the base after its slot.
                        m_bBaseTouch = true;

                        // 베이스에 멈추고 있는 주자는 폭투가 발생해도 가던 베이스를 정상적으로 가도록 로직추가
                        if (m_data.m_nState == RUNNER_STATE.RUNNING_WAIT) {
                            m_data.m_nState = RUNNER_STATE.WAIT;
                            m_Vel = new Vector3(0, 0, 0);
                            Set_Obj(m_Type, (m_Type + 1) % 4, false, 5);
                        }
                    }
                    //홈인으로 변경해준다.
                    else if (baseBallManager.CBALL().get_BallType() != BALL_TYPE.HIT && m_Type != 0 && m_data.m_base != 0 && m_data.m_base != 1 && m_bBaseTouch && m_data.m_bArrive
                        && !m_data.m_bOut && !m_data.m_bScore && m_Type == m_data.m_base && m_data.m_baseobj == -1 && !baseBallManager.CBALL().m_Ball.m_bFoul) {


                        // Only runners on second or third who are back on their own base may tag
                        // up on a fly out or a pending tag-up.
                        if (MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.IF_FLY_OUT || MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.OF_FLY_OUT || MatchManager.GetInstance().m_nTagUp == 1) {                                

                            int next = ( (m_data.m_base + 1) % 4 );
                            m_bTagUprunner = true;
                                
                            bool bStep = false;
                            //베이스 태깅업
                            if (baseBallManager.CBALL().m_Ball.haveplayer != -1 &&
                                (baseBallManager.CDEFENDER(baseBallManager.CBALL().m_Ball.haveplayer).Get_ThrowTime(next, ref bStep) - 0.15f) > Get_TagUp_Basenext_Time(next)) {
                                    if (MatchManager.GetInstance().GetOutCount() < 3 && baseBallManager.CRUNNERAI().Check_Auto()) {
                                        Set_Obj(m_data.m_base, next, true, 6);
                                        MatchManager.GetInstance().m_nTagUp = 2;
                                    }
                                }
                        }
                    }

                    int _PreCatch_Player = baseBallManager.CDEFENDAI().Get_ActionPlayer(DEF_ACTION.BALL) ;
                    int _Catch_Player = baseBallManager.CDEFENDAI().Get_ActionPlayer(DEF_ACTION.CATCH);
                    int _ThrowPlayer = baseBallManager.CBALL().m_Ball.haveplayer;

                    bool _handled = false;

                    // With fewer than 2 outs and a hit ball caught within 14 frames, an untouched
                    // runner on slots 1-3 returns to its own base on a foul or fly out; _handled
                    // skips the rest.
                    if (!m_bBaseTouch && MatchManager.GetInstance().GetOutCount() < 2 && baseBallManager.CBALL().get_BallType() == BALL_TYPE.HIT && (baseBallManager.CBALL().m_Ball.m_frame + 14) > baseBallManager.CBALL().m_Ball.m_catchframe) {
                        if (baseBallManager.CBALL().m_Ball.m_bFoul || MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.IF_FLY_OUT || MatchManager.GetInstance().m_nHitball_type == HITBALL_TYPE.OF_FLY_OUT || MatchManager.GetInstance().m_bFlyOut) {
                            if (m_Type != 0 && m_data.m_baseobj != m_Type) {
                                if (m_data.m_base != m_Type || !m_data.m_bArrive) {
                                    Set_Obj(m_data.m_base, m_Type, true, 7);
                                }
                            }
                            _handled = true;
                        }
                    }

                    //베이스 커버 치기
                    if (!_handled && (baseBallManager.CBALL().get_BallType() == BALL_TYPE.HIT || baseBallManager.CBALL().get_BallType() == BALL_TYPE.THROW_REPLAY)) {
                        if (MatchManager.GetInstance().m_nHitball_type != HITBALL_TYPE.IF_FLY_OUT && MatchManager.GetInstance().m_nHitball_type != HITBALL_TYPE.OF_FLY_OUT) {

                            if (!baseBallManager.CBALL().m_Ball.m_bFoul || m_data.m_bOut || m_data.m_bScore || MatchManager.GetInstance().GetOutCount() >= 3)
                            {
                                // A standing runner advances one base when the fielder's time to
                                // throw there plus the remaining flight time beats the one-base
                                // run time and Check_baseObj(_next) is false.
                                if (m_data.m_basenext == -1 && baseBallManager.CRUNNERAI().Check_Auto())
                                {
                                    int _next = ((m_data.m_base + 1) % 4);

                                    // Remaining flight frames are clamped to 0 once the catch
                                    // frame has passed or the ball is caught; each frame counts as
                                    // 0.02 s.
                                    int _frame = baseBallManager.CBALL().m_Ball.m_catchframe - baseBallManager.CBALL().m_Ball.m_frame;
                                    if (_frame < 0 || baseBallManager.CBALL().m_bCatch) { _frame = 0; }
                                    bool _Frame_Zero = false;
                                    float _dis = 0f;
                                    if (_PreCatch_Player != -1) {
                                        _dis = baseBallManager.CDEFENDER(_PreCatch_Player).Get_ThrowTime(_next, ref _Frame_Zero) - 0.15f;
                                    }
                                    else if (_Catch_Player != -1) {
                                        _dis = baseBallManager.CDEFENDER(_Catch_Player).Get_ThrowTime(_next, ref _Frame_Zero) - 0.15f;
                                    }

                                    //1루러너, 2루러너 공통으로 수비시간 -1베이스 검토
                                    if (((_dis + (float)(_frame * 0.02f)) > Get_OneBase_Time()) && !baseBallManager.CRUNNERAI().Check_baseObj(_next))
                                    {
                                        // From third the runner waits for the ball to bounce
                                        // before heading home.
                                        if (m_data.m_base == 3) { //3루 -> 홈 다이빙
                                            if (!baseBallManager.CBALL().m_Ball.m_bBound) {
                                                //bound되기 전에는 예비움직임 금지
                                            }
                                            else {
                                                //태그업
                                                Set_Obj(m_data.m_base, (m_data.m_base + 1) % 4, true, 9);
                                            }
                                        }
                                        else {
                                            //수비시간 ~- >홈, 주로시간 ~- > 다음베이스 체크하여 달려나가기
                                            Set_Obj(m_data.m_base, (m_data.m_base + 1) % 4, true, 10);
                                        }
                                    }
                                }
                                //중간에 베이스 커버
                                else if (baseBallManager.CRUNNERAI().Check_Auto() && _PreCatch_Player != -1 && m_data.m_basenext != 0 && m_data.m_base < m_data.m_basenext && m_data.m_basenext == m_data.m_baseobj)
                                {
                                    //대상이 허상 주로일 경우 검사.

                                    float _my_dis = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[m_data.m_basenext]);
                                    // Within 6.8575 units of its target base, the runner extends
                                    // one more base when the fielder's time beats its time to that
                                    // base plus one more base.
                                    if (_my_dis < 6.8575f) {//6.8575f(잡기전 강제 홈, 가다서기 2베이스거리)
                                        int _next = ((m_data.m_basenext + 1) % 4);

                                        int _frame = baseBallManager.CBALL().m_Ball.m_catchframe - baseBallManager.CBALL().m_Ball.m_frame;
                                        if (_frame < 0 || baseBallManager.CBALL().m_bCatch) { _frame = 0; }
                                        bool _Frame_Zero = false;

                                        //공이 날아가는 상태면 이방향의 베이스로 달려나가는 것으로 예상.
                                        float _dis = baseBallManager.CDEFENDER(_PreCatch_Player).Get_ThrowTime(_next, ref _Frame_Zero) - 0.15f;

                                        //악성패턴 방지 블럭
                                        if (!baseBallManager.CRUNNERAI().Check_baseObj2(_next)) {
                                            if ((_dis + (float)(_frame * 0.02f)) > (Get_Basenext_Time(m_data.m_basenext) + Get_OneBase_Time())) {
                                                Set_Obj(m_data.m_base, _next, true, 11);
                                            }
                                        }
                                    }
                                }
                                //저장해 둔 잡은 선수를 나중에 잡을 수도 있어서 체크해줘야함.
                                else if (baseBallManager.CRUNNERAI().Check_Auto() && m_data.m_basenext != 0 && m_data.m_base < m_data.m_basenext && m_data.m_basenext == m_data.m_baseobj) {
                                    //대상이 허상 주로일 경우 검사.


                                    if (_Catch_Player != -1 || _ThrowPlayer != -1) {
                                        // Same extension rule, timed from the catching fielder or
                                        // else the ball holder, when no pre-catch fielder is set.
                                        float _my_dis = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[m_data.m_basenext]);
                                        if (_my_dis < 6.8575f) {//6.8575f(잡기전 강제 홈, 가다서기 2베이스거리)
                                            int _next = ((m_data.m_basenext + 1) % 4);

                                            int _frame = baseBallManager.CBALL().m_Ball.m_catchframe - baseBallManager.CBALL().m_Ball.m_frame;
                                            if (_frame < 0 || baseBallManager.CBALL().m_bCatch) { _frame = 0; }
                                            bool _Frame_Zero = false;

                                            float _date = (_frame * 0.02f); ;

                                            if (_Catch_Player != -1) {
                                                //공이 날아가는 상태면 이방향의 베이스로 달려나가는 것으로 예상.
                                                _date += baseBallManager.CDEFENDER(_Catch_Player).Get_ThrowTime(_next, ref _Frame_Zero) - 0.15f;
                                            }
                                            else if (_ThrowPlayer != -1) {
                                                //공이 날아가는 상태면 이방향의 베이스로 달려나가는 것으로 예상.
                                                _date += baseBallManager.CDEFENDER(_ThrowPlayer).Get_ThrowTime(_next, ref _Frame_Zero) - 0.15f;
                                            }

                                            //악성패턴 방지 블럭
                                            if (!baseBallManager.CRUNNERAI().Check_baseObj2(_next)) {
                                                if (_date > (Get_Basenext_Time(m_data.m_basenext) + Get_OneBase_Time())) {
                                                    Set_Obj(m_data.m_base, _next, true, 11);
                                                }
                                            }
                                        }

                                    }
                                }

                                //1베이스 커버 상황일 때 3루주자 안나가 있을 때.
                                if (_PreCatch_Player != -1 && m_Type != 0 && m_data.m_basenext != m_data.m_base && baseBallManager.CBALL().m_Ball.m_catchframe < NET_FRAME_TIME.Frame_40 && !baseBallManager.CRUNNERAI().Check_baseObj(m_data.m_base)) {
                                    baseBallManager.CRUNNERAI().Check_baseObj(m_data.m_base);
                                    // A non-stealing runner on a non-bunt with fewer than 2 outs
                                    // returns to its current base while a pre-catch fielder is set
                                    // and the catch frame is under 40.
                                    if (!baseBallManager.CBALL().m_Ball.m_bBunt && !m_data.m_bSteal && MatchManager.GetInstance().GetOutCount() < 2) {
                                        Set_Obj(m_data.m_base, m_data.m_base, true, 12);
                                    }
                                }
                            }
                            _handled = true;
                        }
                    }

                    //병살타 주로제거!.
                    if (!_handled && m_data.m_base != 0 && baseBallManager.CRUNNERAI().Check_Auto() && !m_data.m_bOut && !m_data.m_bScore && m_data.m_basenext != -1 && m_data.m_basenext != m_data.m_base) {
                        if (m_data.m_basenext == 0 && baseBallManager.CBALL().m_Ball.haveplayer > 5 && baseBallManager.CBALL().m_Ball.haveplayer > 9) {
                            float _nextPosDis = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[m_data.m_basenext]);
                            float _throwerDis = Util.Utility.GetInstance().vDistance(baseBallManager.CDEFENDER(baseBallManager.CBALL().m_Ball.haveplayer).transform.position, Data_Base.Database.Base_Position[m_data.m_basenext]);

                            // A runner more than 16.458 units from home, with the ball holder
                            // within 41.145 units of home, returns to its current base.
                            if (_nextPosDis > 16.458f && _throwerDis < 41.145f && !baseBallManager.CRUNNERAI().Check_baseObj(m_data.m_base)) {
                                Set_Obj(m_data.m_base, m_data.m_base, true, 13);
                            }

                        }   //태깅주자가 홈에서 다이빙으로 득점시 이론검토용 소스
                        else if (m_data.m_basenext == 0) {
                            // The distance is measured from the base the runner left; the home
                            // cover fielder catching the ball turns back a running runner still
                            // within 13.715 units of it.
                            float _nextPosDis = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[m_data.m_base]);

                            if (_Catch_Player == baseBallManager.CDEFENDAI().Get_ActionPlayer(DEF_ACTION.HOME)
                                && m_data.m_nState == RUNNER_STATE.RUNNING && _nextPosDis < 13.715f
                                && !baseBallManager.CRUNNERAI().Check_baseObj(m_data.m_base)) {
                                Set_Obj(m_data.m_base, m_data.m_base, true, 14);
                            }
                        }
                        else {
                            float _nextPosDis = Util.Utility.GetInstance().vDistance(transform.position, Data_Base.Database.Base_Position[m_data.m_basenext]);
                            bool _Frame_Zero = false;
                            //1베이스러너가 볼이 던져진 상황에서 원투터치(BOUND 체크)
                            if (_nextPosDis > 16.458f && m_data.m_base != m_Type && baseBallManager.CBALL().m_Ball.haveplayer != -1 &&
                                (baseBallManager.CDEFENDER(baseBallManager.CBALL().m_Ball.haveplayer).Get_ThrowTime(m_data.m_basenext, ref _Frame_Zero)- 0.15f) <= Get_Basenext_Time(m_data.m_basenext)
                                && !baseBallManager.CRUNNERAI().Check_baseObj(m_data.m_base)) {
                                Set_Obj(m_data.m_base, m_data.m_base, true, 15);

                            }
                        }
                    }

                    // A standing runner whose own base gets Check_baseObj true on a fair, non-fly
                    // ball is forced to the next base.
                    if (m_data.m_basenext == -1 && !m_data.m_bOut && !m_data.m_bScore && !baseBallManager.CBALL().m_Ball.m_bFoul &&
                        MatchManager.GetInstance().m_nHitball_type != HITBALL_TYPE.IF_FLY_OUT && MatchManager.GetInstance().m_nHitball_type != HITBALL_TYPE.OF_FLY_OUT &&
                        !MatchManager.GetInstance().m_bFlyOut && m_data.m_base != 0 && baseBallManager.CRUNNERAI().Check_baseObj(m_data.m_base)) {
                        Set_Obj(m_data.m_base, (m_data.m_base + 1) % 4, true, 16);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// 주자 멈춰야 하는지 판단
    /// </summary>
    /// <returns></returns>
    private bool Check_Break()
    {
        // Distances are measured to the next base, or to the lead spot when no leg is set.
        Vector3 pObj = Vector3.zero;
        if (m_data.m_basenext > -1) {
            pObj = Data_Base.Database.Base_Position[m_data.m_basenext];
        }
        else {
            Out_Pos_Runner1(ref pObj, m_data.m_base, true);
        }
        
        float dis = Util.Utility.GetInstance().vDistance(transform.position, pObj);

        // Stop decisions are made only while no break is pending; once one is set the runner just
        // keeps braking.
        if (m_BreakType == BREAK_TYPE.NONE)
        {
            if (m_data.m_nState == RUNNER_STATE.WALK_START || m_data.m_nState == RUNNER_STATE.WALKING)
            {
            }
            else if (m_data.m_nState == RUNNER_STATE.LEADING)
            {
                // A leading runner settles into WAIT_LEAD within 0.91 units of the lead spot.
                if (dis <= 0.91f)
                {
                    Set_State(RUNNER_STATE.WAIT_LEAD);
                    return false;
                }
            }
            else {

                //방향이 변경 될때

                if (!m_data.m_bOut && !m_data.m_bScore && m_data.m_nState != RUNNER_STATE.BREAK && dis <= 5.0f &&   // Tag Up Check
                    baseBallManager.CDEFENDAI().Get_ActionPlayer(DEF_ACTION.CATCH) != -1 &&
                    baseBallManager.CDEFENDAI().Get_ActionPlayer((DEF_ACTION)(0 + m_data.m_basenext)) == baseBallManager.CDEFENDAI().Get_ActionPlayer(DEF_ACTION.CATCH) &&
                    m_Vel.magnitude > 0 && NET_FRAME_TIME.Frame_30 > baseBallManager.CBALL().m_Ball.m_catchframe - baseBallManager.CBALL().m_Ball.m_frame) {

                    // Dive when within 5 units of a base whose cover fielder is also the catcher
                    // and the catch is under 30 frames away; the batter's first leg from home
                    // never dives.
                    if (m_data.m_base != 0 || m_data.m_basenext != 1) {
                        Set_State(RUNNER_STATE.DIVING);
                        return false;
                    }
                }

                // Runners heading home, and the batter running to first on a ball in play, run
                // through the base instead of slowing for it.
                if (m_data.m_basenext == 0 || (m_Type == 0 && m_data.m_base == 0 && m_data.m_baseobj == 1 &&
                    MatchManager.GetInstance().matchInfo.judgment_hitball != JUDGMENT_TYPE.BASE_ON_BALL &&
                    MatchManager.GetInstance().matchInfo.judgment_hitball != JUDGMENT_TYPE.HIT_BY_PITCH_BALL)) {



                    if (dis <= 0.91f) {
                        if (!m_data.m_bOut && !m_data.m_bScore && baseBallManager.CBALL().m_bCatch && baseBallManager.CBALL().m_Ball.haveplayer == baseBallManager.CDEFENDAI().Get_ActionPlayer((DEF_ACTION)m_data.m_basenext) && !m_data.m_bWild_run) {
                            MatchManager.GetInstance().Match_jugment_NetSetting(NET_JUDGMENT_TYPE.OUT, m_Type, COUNT_TYPE.OUT_RUNNER);
                            return true;
                        }

                        // Passing an intermediate base chains straight into the next leg toward
                        // m_baseobj.
                        if (!m_data.m_bOut && !m_data.m_bScore && m_data.m_basenext != m_data.m_baseobj) {
                            Set_Obj(m_data.m_basenext, m_data.m_baseobj, true);
                            m_data.m_bWild_run = false;
                            return true;
                        }

                        if (!m_data.m_bOut && !m_data.m_bScore && m_data.m_base != m_data.m_basenext) {
                            m_angle = Util.Utility.GetInstance().GetAngle(Data_Base.Database.Base_Position[m_data.m_base], pObj);
                        }

                        m_bBaseTouch = true;

                        //베이스에 도착
                        m_data.m_bArrive = true;
                        // An out runner keeps its old base; otherwise the base is advanced and the
                        // leg cleared.
                        if (m_data.m_bOut) { }
                        else
                            m_data.m_base = m_data.m_basenext;

                        m_data.m_basenext = -1;
                        m_data.m_baseobj = -1;
                        m_BreakType = BREAK_TYPE.OVER;

                        if (m_data.m_base == 0) {
                            HomeBase_Touch();
                        }
                    }
                }
                else if (dis <= 1.3f) {

                    // Within 1.3 units, out or scored runners slow-stop; live runners either turn
                    // through the base or stop on it.
                    if (m_data.m_bOut || m_data.m_bScore)
                        m_BreakType = BREAK_TYPE.SLOWSTOP;
                    else {


                        //방향 변경 시점일 때 즉 각도로 체크
                        if (m_data.m_basenext != m_data.m_baseobj && dis <= 0.91f) {
                            if (baseBallManager.CBALL().m_bCatch && baseBallManager.CBALL().m_Ball.haveplayer == baseBallManager.CDEFENDAI().Get_ActionPlayer((DEF_ACTION)m_data.m_basenext) && !m_data.m_bWild_run) {
                                MatchManager.GetInstance().Match_jugment_NetSetting(NET_JUDGMENT_TYPE.OUT, m_Type, COUNT_TYPE.OUT_RUNNER);
                                return false;
                            }
                            // If Set_Obj refuses the onward leg, the runner brakes on the base
                            // instead.
                            if (!Set_Obj(m_data.m_basenext, m_data.m_baseobj, true)) {
                                Set_State(RUNNER_STATE.BREAK);
                            }

                            m_data.m_bWild_run = false;
                            return true;
                        }
                        else if (m_data.m_basenext == m_data.m_baseobj) {
                            if (baseBallManager.CBALL().m_bCatch && baseBallManager.CBALL().m_Ball.haveplayer == baseBallManager.CDEFENDAI().Get_ActionPlayer((DEF_ACTION)m_data.m_basenext) && !m_data.m_bWild_run) {
                                MatchManager.GetInstance().Match_jugment_NetSetting(NET_JUDGMENT_TYPE.OUT, m_Type, COUNT_TYPE.OUT_RUNNER);
                                return false;
                            }

                            //정지
                            m_BreakType = BREAK_TYPE.STOP;
                        }

                    }
                }
            }

            // Any break type chosen above starts braking at once.
            if (m_BreakType != BREAK_TYPE.NONE)
            {
                Set_State(RUNNER_STATE.BREAK);
                return true;
            }
        }
        else
        {
            Set_State(RUNNER_STATE.BREAK);
        }

        return false;
    }

    /// <summary>
    /// 주자가 베이스에 도착했는지 판단
    /// </summary>
    /// <param name="objPos"></param>
    private void Check_Arrive(Vector3 objPos)
    {
        // A STOP-state runner only moves to STOP_WAIT here; the base bookkeeping happens on the
        // BREAK path.
        if (m_data.m_nState == RUNNER_STATE.STOP) {
            Set_State(RUNNER_STATE.STOP_WAIT);
            return;
        }


        // A slow-stopping live runner is tagged out when the fielder covering its next base holds
        // a caught ball.
        if (m_BreakType == BREAK_TYPE.SLOWSTOP && !m_data.m_bOut && !m_data.m_bScore && baseBallManager.CBALL().m_bCatch && baseBallManager.CBALL().m_Ball.haveplayer == baseBallManager.CDEFENDAI().Get_ActionPlayer((DEF_ACTION)m_data.m_basenext)) {
            MatchManager.GetInstance().Match_jugment_NetSetting(NET_JUDGMENT_TYPE.OUT, m_Type, COUNT_TYPE.OUT_RUNNER);
            return;
        }

        //정리
        m_Vel = Vector3.zero;
        m_data.m_bArrive = true;

        // In live PvP the attacking side reports each arrival to the opponent.
        if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play && MatchManager.GetInstance().Match_isMyAttack()) {
            Network.CPacketProcessFunction.GetInstance().Send_Runner_Arrive(m_Type, m_data);
        }

        Set_State(RUNNER_STATE.WAIT);
        m_data.m_bWild_run = false;

        //아웃스코어 되었으면 이후 처리 검토
        if (m_data.m_bOut || m_data.m_bScore)
        {
            // Out or scored runners just clear their leg.
            m_data.m_basenext = -1;
            m_data.m_baseobj = -1;
            return;
        }

        //slow stop에 대한 처리
        if (m_BreakType == BREAK_TYPE.SLOWSTOP)
        {
            // A slow stop snaps onto the base and advances m_base.
            transform.position = objPos;
            if (!m_data.m_bOut)
                m_data.m_base = m_data.m_basenext;
            m_data.m_basenext = -1;
            m_data.m_baseobj = -1;

            m_bBaseTouch = true;
        }
        //stop에 대한 처리
        else if (m_BreakType == BREAK_TYPE.STOP)
        {
            // A stop slides onto the base by tween at 3 units per second, then advances m_base.
            Moveing(0, objPos);
            if (!m_data.m_bOut)
                m_data.m_base = m_data.m_basenext;
            m_data.m_basenext = -1;
            m_data.m_baseobj = -1;

            m_bBaseTouch = true;
        }
        else if (m_BreakType == BREAK_TYPE.OVER)
        {
            // An overrun of first walks back onto first.
            if (m_data.m_base == 1) {
                Moveing(0, Data_Base.Database.Base_Position[m_data.m_base]);
            }
        }
        else if (m_BreakType == BREAK_TYPE.TURN || m_BreakType == BREAK_TYPE.NONE)
        {
            // After a turn, or a stop with no type, the runner goes back to ACCELERATION so
            // Update_Move steers it along the leg Set_Obj already chose.
            Set_State(RUNNER_STATE.ACCELERATION);
            m_data.m_bArrive = false;
        }

        // The break type is cleared so the next Check_Break can decide afresh.
        m_BreakType = BREAK_TYPE.NONE;
    }

	void Moveing(int index, Vector3 pos)
	{
		// ETA = distance / 3, e.g. 4.5 units takes 1.5 s; at zero distance no tween is started,
		// and the old one is still destroyed.
		float dis = Util.Utility.GetInstance().vDistance(transform.position, pos);
		
		//속도는 초속 3.0으로 도달시간을 계산해줌.
		float _Eta = dis / 3.0f;
		m_ActionTween.destroy();
		
		if (_Eta > 0f)
		{
			m_ActionTween = Go.to(transform, _Eta, new GoTweenConfig().position(pos));
			am.SetFloat("RunSpeed", 2);
			
			//방향설정
			float _angle = Util.Utility.GetInstance().GetAngle(transform.position, pos);
			transform.rotation = Quaternion.AngleAxis(_angle, Vector3.up);
		}
	}

    /// <summary>
    /// WAIT RUNNER가 실수로 즉시 득점되는 일이 발생하여 추가.
    /// </summary>
    private void Runner_WaitRunner_AddScore() {
        // A runner whose score was deferred retries HomeBase_Touch every frame until the run
        // counts.
        if (m_data.m_idx > -1 && !m_data.m_bOut && !m_data.m_bScore && m_data.m_bScoreWait) {
            HomeBase_Touch();
        }
    }

    /// <summary>
    /// 오버런 ROOT에서 죽기
    /// </summary>
    public void Runner_Out()
    {
        // Only live runners can be put out; an out batter-runner lets the next batter come up at
        // once.
        if (m_data.m_idx > -1 && !m_data.m_bOut && !m_data.m_bScore) {
            m_data.m_bOut = true;
            m_outFadeTime = 0;
            if (m_Type == 0) { MatchManager.GetInstance().matchInfo.bNextBatter = true; }//당장 다음 타석으로 넘어가게 설정.
            m_BreakType = BREAK_TYPE.OVER;
            Set_State(RUNNER_STATE.BREAK);
        }
    }

    private void HomeBase_Touch() {
        if (!m_data.m_bOut && !m_data.m_bScore && MatchManager.GetInstance().GetOutCount() < 3) {
            // On a ground-rule double (GROUND) neither the batter nor the runner from first scores.
            // During a tag-up only the tagging runner may score.
            if ((m_Type >= 2 || MatchManager.GetInstance().m_nHitball_type != HITBALL_TYPE.GROUND)) {
                // During a tag-up (m_nTagUp > 0) only the runner flagged by the tag-up branch may
                // score.
                if ((MatchManager.GetInstance().m_nTagUp == 0) ||
                    (MatchManager.GetInstance().m_nTagUp > 0 && m_bTagUprunner)) {

                    // If Check_AddScore() is false the run is deferred through m_bScoreWait;
                    // otherwise one run is added for the attacking team in the current inning,
                    // charged to m_idx_pitcher.
                    if (!baseBallManager.CRUNNERAI().Check_AddScore()) {
                        m_data.m_bScoreWait = true;
                    } else {
                        int _inning = Util.Utility.G_GetInt(MatchManager.GetInstance().matchInfo.stInfo.inning);
                        MatchManager.GetInstance().Match_Add_Score(1, MatchManager.GetInstance().Match_Get_AttTeamType(), _inning, m_data.m_idx_pitcher);
                        m_data.m_bScore = true;
                        m_outFadeTime = 0f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns 20 for every base.
    /// </summary>
    private int Get_Basenext_Frame(int basetype) {
        int Frame = 20;

        return Frame;
    }

    /// <summary>
    /// 다음 베이스까지의 걸리는 시간값을 가져옴.
    /// </summary>
    /// <param name="dest"></param>
    /// <returns></returns>
    public float Get_Basenext_Time(int basetype) {
        float Time = 0f;
        // Simulated from the runner's current velocity and acceleration, so a runner already at
        // speed gets a shorter time.
        Time = UpdatePhysics_Accel_Simul(Data_Base.Database.Base_Position[basetype], m_Vel, m_Accel);

        return Time;
    }

    /// <summary>
    /// Tag Up Attempt 명령이 떨어진 직후부터 다음베이스까지 름요한 시간 return.
    /// </summary>
    private float Get_TagUp_Basenext_Time( int basetype )
    {
        //방향 변경 처리
        Vector3 diff = Data_Base.Database.Base_Position[basetype] - transform.position;
        Vector3 dir = diff;
        if ( dir.sqrMagnitude > 0 ) {
            dir.Normalize();
        }
        // Simulated from rest with full base acceleration toward the base, matching a runner who
        // starts from a tag-up.
        Vector3 accel = dir * m_BaseAccel;

        float Time = 0f;
        Time = UpdatePhysics_Accel_Simul( Data_Base.Database.Base_Position[basetype], Vector3.zero, accel );
        
        return Time;
    }

    private float Get_OneBase_Time() {
        // E.g. max speed 10 gives 19.39 / 10 + 0.2 = 2.139 s; a max of 0 would divide by zero.
        float onebase_time = (19.39f / m_VelMax) + 0.2f; //19.39f 거리는 1.2 멀리남김 0.2+  기존 오차범위.

        return onebase_time;
    }

    public float Get_Runner_TotalSpeed() {
        return m_TotalSpeed;
    }

    /// <summary>
    /// Bands by total speed: above 85 gives 4, above 75 gives 3, above 65 gives 2, and 65 or below
    /// gives 1.
    /// </summary>
    public int Get_Runner_ConditionIndex() {
        if (m_TotalSpeed > 85)
            return 4;
        if (m_TotalSpeed > 75)
            return 3;
        if (m_TotalSpeed > 65)
            return 2;
        return 1;
    }

    float Get_Runner_LevelSpeed() {
        return m_LevelSpeed;
    }

    /// <summary>
    /// On a fly out only a runner back on its own slot base or the tag-up runner is safe; otherwise
    /// the runner is safe unless live-PvP hold-run data marks this slot out.
    /// </summary>
    public bool Get_Runner_SafeOut() {
        if (MatchManager.GetInstance().m_bFlyOut) {
            if (m_Type == m_data.m_base)
                return true;
            else if (m_bTagUprunner)
                return true;
        } else {
            if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play && MatchManager.GetInstance().m_recv_HoldrunFlag && MatchManager.GetInstance().m_recv_Holdrun_base == m_Type && MatchManager.GetInstance().m_recv_Holdrun_out == 1) {
                return false;
            }

            return true;
        }
        return false;
    }

    public void setFace() {
        if (m_NewModel) {
            TeamInfo attTeam = MatchManager.GetInstance().Match_Get_AttTeam();
            BatterInfo pBatter = attTeam.m_tblBI[m_data.m_idx];

            for (int i = 0, t = m_HelmetUse.Length; i < t; i++) {
                m_HelmetUse[i].SetActive(false);
            }

            // Right-handed (0) selects the first helmet of each skin pair, any other value the
            // second.
            int handed = (m_data.m_nHand == 0) ? 0 : 1;
            int body = pBatter.player.body;

            // Exactly one helmet is shown; all are hidden first so a previous player's helmet does
            // not remain.
            m_HelmetUse[(body * m_CountEachHelmetGroup) + (m_skinColor * 2) + handed].SetActive(true);
        } else {
            m_HelmetUse[0].SetActive(false);
            m_HelmetUse[1].SetActive(false);

            if (m_data.m_nHand == 0) {
                m_HelmetUse[0].SetActive(true);
            } else {
                m_HelmetUse[1].SetActive(true);
            }

            // The skin texture is a 2 by 2 grid: skin 0 is (0, 0), 1 is (0.5, 0), 2 is (0, -0.5),
            // and 3 is (0.5, -0.5).
            float x = (m_skinColor % 2) * 0.5f;
            float y = (m_skinColor / 2) * -0.5f;

            skinrenderer[3].material.mainTextureOffset = new Vector2(x, y);
        }
    }
}
