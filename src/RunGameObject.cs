/*
 * Moves a game object each frame through Update_Object, which first advances any timed tween
 * (straight, bounce or cubic curve) and then applies the selected physics mode; only EPHY_Accel
 * has a step. Acceleration physics integrates m_Vel and m_Accel into the transform and, once
 * m_bBrake is set, bleeds speed by m_BrakeForce until it stops. UpdatePhysics_Accel_Simul replays
 * the same integration without moving anything, to estimate how long reaching a point takes.
 * Runner_Data is a separate record of one runner's base, state and display name, filled from the
 * attacking team's batter table.
 */
using UnityEngine;
public class RunGameObject : MonoBehaviour {
	
	
	public enum EPhysics
	{
		EPHY_None = 0,
		EPHY_Accel,
		EPHY_Curve,
		EPHY_Anim,
		EPHY_Interpolation,
		EPHY_Grenade,
		EPHY_CubicCurve,
	}	

	/// <summary>
	/// Set by SetPhysics. It defaults to EPHY_None, so nothing is integrated until a mode is
	/// chosen.
	/// </summary>
	EPhysics	m_Physics;
	public Vector3 m_Vel = Vector3.zero;
	public Vector3 m_Accel = Vector3.zero;
    int m_Action;   
    float m_Duration;
    float m_elapsed;
    Vector3 m_delta;    
    Vector3 m_ActionPos_a = Vector3.zero;
    Vector3 m_ActionPos_b = Vector3.zero;
    Vector3 m_startPosition;
    Vector3 m_endPosition;

    /// <summary>
    /// Compared with squared speed in the simulation. m_VelMax is the length that speed is clamped
    /// to there.
    /// </summary>
    public float m_VelMax_Sq;
    public float m_VelMax;
    public float m_BrakeForce;   
	public bool m_bBrake;

    /// ////////////////////////////////////////////////////////////////Update

    public void Update_Object () {
        UpdatePhysics (Time.deltaTime);

	}

    public void SetPhysics (EPhysics newPhysics)
    {
        m_Physics = newPhysics;
    }

    void BrakeMovement ()
    {       
		m_bBrake = true;
    }

    /// <summary>
    /// ActionStep runs before the physics switch, so a tween and acceleration can both move the
    /// transform in one frame.
    /// </summary>
    void UpdatePhysics (float DeltaTime) {
        ActionStep (DeltaTime);
        switch (m_Physics) {
            case EPhysics.EPHY_None:
                break;
            case EPhysics.EPHY_Accel:
                UpdatePhysics_Accel (DeltaTime);
                break;
            case EPhysics.EPHY_Curve:
                break;
            case EPhysics.EPHY_Anim:
                break;
            case EPhysics.EPHY_Interpolation:
                break;
            case EPhysics.EPHY_Grenade:
                break;
            case EPhysics.EPHY_CubicCurve:
                break;
        }
    }

    void UpdatePhysics_Accel (float DeltaTime) {

		// Clamping the step to 0.05 s keeps a long frame from jumping the object far. For example,
		// m_Vel (10,0,0), m_Accel (2,0,0) and dt 0.05 move it 10*0.05 + 0.5*2*0.0025 = 0.5025.
		if( DeltaTime > 0.05f )
			DeltaTime = 0.05f;

		var move_delta = m_Vel * DeltaTime + m_Accel * (float)(0.5f * DeltaTime * DeltaTime);

		// While braking, acceleration still adds to the displacement but no longer to velocity.
		if (!m_bBrake)
            m_Vel = m_Vel + m_Accel * DeltaTime;

        var LocalAdd = this.transform.position+move_delta;
        this.transform.position = LocalAdd;

        if ( m_bBrake) {
			// Holds the plain speed, which drops by m_BrakeForce per second while the direction is
			// kept, e.g. 3 - 50*0.02 = 2.
			float velSq = m_Vel.magnitude;
			velSq -= m_BrakeForce * DeltaTime;
            if (velSq < 0) {
                velSq = 0;
            }
            // Reaching zero ends braking and clears both vectors, so the object rests until new
            // values are set.
            if (velSq <= 0) {
				m_bBrake = false;
				m_Accel = Vector3.zero;
				m_Vel = Vector3.zero;
            }
            else {
				m_Vel = m_Vel.normalized;
				m_Vel = m_Vel * velSq;
                                    
            }
        }
    }

    //목표 지점까지 도달 시간 예측
    public float UpdatePhysics_Accel_Simul (Vector3 pos, Vector3 __vel, Vector3 __accel) {
        // Steps a copy of the motion in fixed 0.02 s slices from the current position and returns
        // the elapsed time at the first stop condition. The transform is never moved, and 5 s is
        // the ceiling.
        float time = 0;
        Vector3 _Vel = __vel;
        Vector3 _Accel = __accel;
        Vector3 CunrrnetPos = this.transform.position;
        bool m_bBrake_sim = false;
        float fDelta = 0.02f;
        float currnt_decostant = Vector3.Distance (CunrrnetPos, pos);
        while (true) {   
            //detla
            float DeltaTime = fDelta;
			Vector3 move_delta = _Vel * DeltaTime + _Accel * (float)(0.5f * DeltaTime * DeltaTime);
			// While the simulated runner brakes, the velocity stops gaining acceleration.
			if (!m_bBrake_sim)
                _Vel = _Vel + _Accel * DeltaTime;

            Vector3 LocalAdd = CunrrnetPos + move_delta;
            CunrrnetPos = LocalAdd;
            if (m_bBrake_sim) {
                float velSq = _Vel.magnitude;
                velSq -= m_BrakeForce * DeltaTime;
                if (velSq < 0) {
                    velSq = 0;
                }
                if (velSq <= 0) {
                    m_bBrake_sim = false;
                    _Accel = Vector3.zero;
                    _Vel = Vector3.zero;
                }
                else {
                    _Vel = _Vel.normalized;
                    _Vel = _Vel * velSq;
                }
            }

            //time
            time += fDelta;

            // Once squared speed exceeds m_VelMax_Sq by 1, speed is clamped to m_VelMax and
            // acceleration is dropped, so the simulated runner cruises.
            if (_Vel.sqrMagnitude >= m_VelMax_Sq + 1) {
                _Vel = _Vel.normalized;
                _Vel = _Vel * m_VelMax;
                _Accel = Vector3.zero;
            }

            float NextPos = Vector3.Distance (CunrrnetPos, pos);
            //범위안에 들어왔다면 브레이크 아니면 return
            if (NextPos <= 1.3f) { //선수가 나갔을 경우는 너무 빨리 거리 측정을 끝내는 경우가 있어서 변경 해줌.
                // Within 1.3 units braking starts with force 50. This is written to the shared
                // m_BrakeForce field, so later real braking uses it too. Arrival counts at 0.91.
                m_bBrake_sim = true;
                m_BrakeForce = 50;
                if (NextPos <= 0.91f) {
                    return time;
                }
            }
            else if (NextPos > currnt_decostant + 1) {
                return time;
            }
            currnt_decostant = NextPos;

            //속력이 순간 0이고 반감하고 있을때 멈추는 시점 계산.
            if (_Vel.magnitude == 0) {
                return time;
            }
            // Caps the estimate. With 0.02 s steps this is about 250 iterations.
            if (time > 5) {
                return 5;
            }
        }
    }
    /// ///////////////////////////////////////RunGameOBject
    int GetAction () {
        return m_Action;
    }

    /// <summary>
    /// Clearing m_delta makes GetActionEnd report done and makes ActionStep skip.
    /// </summary>
    public void DelAction () {
        this.m_Action = -1;
        this.m_delta.x = 0f;
        this.m_delta.y = 0f;
		m_delta.z = 0;
    }

	public bool GetActionEnd()
	{
		// The action counts as done when m_delta is zero. ActionStep clears x, y and z on
		// completion.
		return this.m_delta.magnitude == 0;
	}

    /// <summary>
    /// Starts a straight tween from the current position. ActionStep divides by m_Duration, so it
    /// needs a nonzero duration.
    /// </summary>
    void MoveTo (Vector3 _point, float _duration) {
        this.m_Action = 1;
        this.m_endPosition = _point;
        this.m_Duration = _duration;
        if (this.m_Duration == 0f)
            this.m_Duration = 0;
        this.m_elapsed = 0f;
        this.m_startPosition = this.transform.position;
        this.m_delta = this.m_endPosition - this.m_startPosition;
    }

    void MoveBy (Vector3 _point, float _duration) {
        this.m_Action = 1;
        this.m_endPosition = this.m_startPosition + _point;
        this.m_Duration = _duration;
        if (this.m_Duration == 0f)
            this.m_Duration = 0;
        this.m_elapsed = 0;
        this.m_startPosition = this.transform.position;
        this.m_delta = _point;
    }


    void ActionStep (float deltaTime) {
        if (this.m_Action == -1 || this.m_delta.magnitude == 0f){
            return;
        }            
        this.m_elapsed += deltaTime;
        // Progress is elapsed time over duration, clamped to 1. For example, 0.3 s of a 0.6 s move
        // gives 0.5, placing the object halfway along m_delta.
        float progress = 1f >= this.m_elapsed / this.m_Duration ? this.m_elapsed / this.m_Duration : 1f;
        if (this.m_Action == 1) {
            this.MoveToUpdate (progress);
        }
        else if (this.m_Action == 2) {
            this.BounceOutUpdate (progress);
        }
        else if (this.m_Action == 3) {
            this.CubicCurveUpdate (progress);
        }
        // Zeroing m_delta at the end is what marks completion for GetActionEnd.
        if (progress == 1f) {
            this.m_delta.x = 0;
            this.m_delta.y = 0;
            this.m_delta.z = 0;
        }
    }

    void MoveToUpdate (float time) {
        this.SetPosition (this.m_startPosition + this.m_delta * time);
    }


    void BounceOutUpdate (float time) {
        this.MoveToUpdate (this.bounceTime (time));
    }

    //기본 커브(베지어 커브) 
    void CubicCurveUpdate (float time) {
        // Cubic Bezier with start, m_ActionPos_a, m_ActionPos_b and end as control points. At time
        // 0.5 the weights are 1/8, 3/8, 3/8 and 1/8.
        var pos = this.m_startPosition * (1 - time) * (1 - time) * (1 - time) + this.m_ActionPos_a * 3 * time * (1 - time) * (1 - time) + this.m_ActionPos_b * 3 * (1 - time) * time * time + this.m_endPosition * time * time * time;
        this.transform.position = pos;
    }

    void SetPosition (Vector3 _pos) {
        this.transform.position = _pos;
    }

    /// <summary>
    /// Piecewise parabolas that rise to 1 with shrinking rebounds. For example, 0.2 maps to
    /// 7.5625*0.04 = 0.3025, and 1 maps to 0.984375 + 7.5625*(1/22)^2 = 1.
    /// </summary>
    float bounceTime (float time) {
        if (time < 0.7272727272727273f / 2f) {
            return 7.5625f * time * time;
        }
        if (time < 2f / 2.75f) {
            time -= 1.5f / 2.75f;
            return 7.5625f * time * time + 0.75f;
        }
        if (time < 2.5f / 2.75f) {
            time -= 2.25f / 2.75f;
            return 7.5625f * time * time + 0.9375f;
        }
        time -= 2.625f / 2.75f;
        return 7.5625f * time * time + 0.984375f;
    }
}
/// ////////////////////////////////////////////////////////////////Runner

public class Runner_Data : System.ICloneable  {

	//기본 정보
	public int m_idx;			/// *create 선수 id
	public int	m_idx_pitcher;
	public int	m_startingNum;
	public int		m_base;
	public int		m_basenext;
	public int		m_baseobj;

	//주루 데이터
	public bool m_bArrive;
	public bool m_bOut;
	public bool m_bSteal;
	public bool m_bScore;
	public bool m_bScoreWait;

	//주루 상태 정보
	public EnumList.RUNNER_STATE	m_nState;
	public string			m_colorName;
	public int m_nHand;
	public bool m_bWild_run;

	/// ////////////////////////////함수
	//컨테이너와 정보 연동
    public object Clone()
    {
        // MemberwiseClone makes a shallow field-by-field copy.
        Runner_Data target = (Runner_Data)MemberwiseClone();
        return target;
    }
	/// <summary>
	/// Returns the record to an empty slot: state WAIT, m_idx and m_baseobj at -1, and all flags
	/// false.
	/// </summary>
	public void			Runner_delete()
	{
		m_idx_pitcher = 0;
		m_startingNum = 0;
		m_base = 0;
		m_basenext = 0;
		m_nState = EnumList.RUNNER_STATE.WAIT;
		m_bOut = false;
		m_bScore = false;
		m_bSteal = false;
		m_bArrive = false;
		m_bScoreWait = false;
		m_idx = -1;
		m_baseobj = -1;
        m_nHand = 0;//새로 추가
		m_bWild_run = false;
	}

	public void			Runner_Set(int idx, EnumList.RUNNER_STATE state, int obj, int idx_pitcher, int startingNum)
	{
		m_idx = idx;
		m_idx_pitcher = idx_pitcher;
		m_startingNum = startingNum;
		m_nState = state;
		m_baseobj = obj;
		// Hand starts at -1 here, unlike 0 after Runner_delete.
		m_nHand = -1;
		m_bWild_run = false;
		Runner_SetInfo(idx);
	}
	
	public void			Runner_SetInfo(int idx) {
		Data_Base.TeamInfo team = GameManager.MatchManager.GetInstance().Match_Get_AttTeam();
		// Indexes by m_idx rather than the idx argument, so Runner_Set must assign m_idx first.
		// The name is wrapped in an NGUI colour tag for the card grade.
		Data_Base.BatterInfo batter = team.m_tblBI[m_idx];
		Color gradeColor = Util.Utility.GetInstance().GetCardColor(batter.grade);
		m_colorName = string.Format("[{0}]{1}[-]",NGUIText.EncodeColor(gradeColor),batter.getPlayerName());
	}
}
/// ////////////////////////////////////////////////////////////////
