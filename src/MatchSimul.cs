/*
 * Simulates a baseball plate appearance pitch by pitch, then applies the outcome to runners,
 * counts and player records. get_ABResult runs each pitch through SelectBallType, Pitching_Ball,
 * BuntResult, Make_Hit and TrySteal and returns a result code. set_Base then moves the runners,
 * updates the hit table and stores the at-bat result; Absolute_Result does the per-pitch
 * bookkeeping when the caller supplies the result code instead. Every random decision is a
 * per-mille draw against a threshold built from player ratings and tuning values in Database.
 * Balls, strikes and outs live in the shared pInfo object, and runner slots 0 to 3 come from an
 * injected array or from baseBallManager, so all methods read and write the same match state.
 */
using UnityEngine;
using Util;
using System;

using Data_Base;

public class MatchSimul
{
	/// <summary>
	/// Position index of the fielder who handles the last ball. Make_Hit sets it to a value from 2
	/// to 7, TrySteal sets it to 1, and get_ABResult sets it back to 0 before every pitch.
	/// </summary>
	public int fielder_index;
	/// <summary>
	/// Make_Hit sets this to 5 when fielder_index is 2 and to 2 otherwise. get_ABResult clears it
	/// before every pitch.
	/// </summary>
	public int first_index;
    /// <summary>
    /// Fielding outcome flags for the last ball in play. Make_Hit clears nicecatch, nicethrow,
    /// onemorebase, catchfail and error when it starts, then sets at most one of those five.
    /// </summary>
    public bool nicecatch;
    public bool nicethrow;
    public bool onemorebase;
    public bool doubleplay;
    public bool catchfail;
    public bool error;

    /// <summary>
    /// Holds -1 when no steal happened on the current pitch, otherwise the SIMUL_RESULT code that
    /// TrySteal returned. get_ABResult and Absolute_Result reset it to -1 when they start.
    /// </summary>
    public int steal_result;
    /// <summary>
    /// The m_startingNum of the runner in the last steal, or -1. get_ABResult writes -1 before each
    /// steal check, and Set_StealResult fills it in.
    /// </summary>
    public int steal_startingNum;

	/// <summary>
	/// Both objects are fetched once in the constructor. pInfo holds the ball, strike and out
	/// counters and the per-inning hit table that this class updates.
	/// </summary>
	public MatchInfo pMatch = null;
    public stINFO pInfo = null;

    /// <summary>
    /// Refreshed at the start of every get_ABResult call and read by Make_Hit for the hitper skill
    /// bonus. Make_Hit therefore relies on get_ABResult having set it first.
    /// </summary>
    private TeamInfo m_pAttTeam = null;

    /// <summary>
    /// Set to true in the constructor and not changed anywhere else in the class. It decides
    /// whether a pitch that leaves the count open reports -100.
    /// </summary>
    private bool showPitching;
    /// <summary>
    /// Optional runner array indexed by slot: 0 is the batter, and 1 to 3 are the runners on those
    /// bases when the play begins. When it is null, CRUNNER reads the runners from baseBallManager
    /// instead.
    /// </summary>
    private Runner_Data[] m_manageRunner = null;
	
	public MatchSimul () 
    {
        pMatch = GameManager.MatchManager.GetInstance().Match_Get_MatchData();
        pInfo = GameManager.MatchManager.GetInstance().Match_Get_InfoData();

        steal_result = -1;
        showPitching = true;
	}
	
	~MatchSimul () 
    {

	}

    
    /// <summary>
    /// Passing null sends CRUNNER back to baseBallManager's runner data. A non-null array is kept
    /// by reference, so runner changes made here are visible to whoever owns that array.
    /// </summary>
    public void InitRunner(Runner_Data[] _datarunner)
    {
        if (_datarunner == null)
        {
            m_manageRunner = null;
        }
        else
        {
            m_manageRunner = _datarunner;
        }
    }

    /// <summary>
    /// Every runner read and write in this class goes through this method, so an injected array
    /// fully replaces the manager's runners. The loops call it with i from 0 to 3, so the array
    /// needs at least four entries.
    /// </summary>
    public Runner_Data CRUNNER(int i)
    {
        if (m_manageRunner == null)
        {
            return baseBallManager.CRUNNER(i).m_data;
        }

        return m_manageRunner[i];
    }
   
    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes maxValue. So WELL_RANDOM(0, 1000) gives
    /// 0 to 999, WELL_RANDOM(6, 8) gives 6 or 7, and WELL_RANDOM(2, 5) gives 2 to 4.
    /// </summary>
    private int WELL_RANDOM(int minValue, int maxValue)
    {
        return UnityEngine.Random.Range(minValue, maxValue);
    }

    /// <summary>
    /// Simulates pitches until the plate appearance ends, or only one pitch when bDirect is false.
    /// Return codes: 0 for a strikeout, 13 from the dead-ball roll, 14 after four balls, a bunt or
    /// Make_Hit code, -100 when the count stays open, and -200 when a steal ended the call. Runner
    /// slot 0 is filled with the batter only for codes that put the batter on base.
    /// </summary>
    public int get_ABResult(PitcherInfo pPitcher, BatterInfo pBatter, bool bDirect = true)
    {
        int PL = 1;
        bool bLoop = true;
        int return_result;
        bool bPitch = true;
        int BT;
        float TotalHit;
        int buntResult;

        m_pAttTeam = GameManager.MatchManager.GetInstance().Match_Get_AttTeam();

        float TotalControl = pPitcher.Get_TotalControl();
        Data_Base.Database.ST_SIMUL_PARAM pParam = Data_Base.Database.GetInstance().m_stParameter.stSimulPsaram;
        // Per-mille chance of the dead-ball roll; it falls as control rises when
        // simul_deadball_cons is positive. Example: base 30, cons 0.2 and control 50 give 20, so
        // only draws above 980 (19 of the 1000 values) end the at-bat.
        float DeadBall = pParam.simul_deadball_base - TotalControl * pParam.simul_deadball_cons;

        return_result = -1;


        // Cleared here so that a steal code left over from an earlier call is not read as a steal
        // on this pitch.
        steal_result = -1;

        int att_type = GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
        OrderInfo pDefOrder = GameManager.MatchManager.GetInstance().Match_Get_DefOrder();
        OrderInfo pPitchOrder = GameManager.MatchManager.GetInstance().Match_Get_AttOrder();

        while (bLoop)
        {
            // Per-pitch reset. Make_Hit and TrySteal overwrite these values only on the code paths
            // where they run.
            fielder_index = 0;
            first_index = 0;

            BT = SelectBallType(pPitcher);
            // Counts the pitch for the defending side: att_type 0 maps to side 1, and any other
            // value maps to side 0. The pitch is counted even when the dead-ball roll then ends
            // the at-bat.
            GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_NUM, (att_type == 0 ? 1 : 0), PL);
            if (this.WELL_RANDOM(0, 1000) > 1000f - DeadBall)
            {
                // The break leaves the loop before the strike and ball checks. This pitch
                // therefore ends the at-bat with 13, even though addBall also raises the ball
                // count.
                return_result = 13;
                this.addBall(1);
                this.CRUNNER(0).Runner_Set(pPitchOrder.BatterCurrentIdx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, pDefOrder.PitcherCurrentIdx, pPitchOrder.BatterStartingRotation);
                break;
            }

            // Pitching_Ball spends pitcher stamina and decides which of the two contact formulas
            // below applies to this pitch.
            bPitch = this.Pitching_Ball(pPitcher);

            // A bunt is rolled on every pitch, after Pitching_Ball has already charged stamina.
            // Any positive code from BuntResult ends the at-bat at once, and only a bunt hit
            // places the batter in runner slot 0 here.
            buntResult = BuntResult(pBatter);
            if (buntResult == (int)EnumList.SIMUL_RESULT.BUNT_HIT)
            {
                this.CRUNNER(0).Runner_Set(pPitchOrder.BatterCurrentIdx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, pDefOrder.PitcherCurrentIdx, pPitchOrder.BatterStartingRotation);
            }
            if (buntResult > 0)
            {
                return_result = buntResult;
                break;
            }
            
            if (bPitch)
            {
                float fContact = pBatter.get_TotalContact(pPitcher, -1, false, false) * pParam.simul_swing_contact;
              
                float fBallpow = (float)pPitcher.get_BallPow(BT, -1, false) * pParam.simul_swing_ballpow;
               
                // Per-mille contact chance: base, plus scaled contact, minus the scaled power of
                // the pitch type chosen above. Example: base 500, contact term 200 and power term
                // 150 give 550, so draws 0 to 550 reach Make_Hit.
                TotalHit = pParam.simul_swing_base + fContact - fBallpow;

                
                // 카드 배틀 
                if (  Director.MenuDirector.GetInstance().m_bChallengeMode == false && Database.GetInstance().m_stGamePlayCount.nPlayCardBattle < 3 )
                {
                    // This block runs only outside challenge mode and while fewer than three card
                    // battles are recorded. fVarBalance[0] is added when the user's team bats and
                    // subtracted when it fields. The attacking team's hitper skill then scales the
                    // chance by hitper percent.
                    if ( GameManager.MatchManager.GetInstance().Match_isMyAttack() == true )
                    {
                        TotalHit += Database.GetInstance().m_stParameter.fVarBalance[0];
                    }
                    else
                    {
                        TotalHit -= Database.GetInstance().m_stParameter.fVarBalance[0];
                    }

                    TotalHit += TotalHit*(m_pAttTeam.m_skillAbility.hitper/100);
                }
                
                
                // Whatever Make_Hit returns ends the at-bat. The batter runner is set only for
                // codes from 7 through HIT_HR.
                if (this.WELL_RANDOM(0, 1000) <= TotalHit)
                {
                    return_result = Make_Hit(pBatter, pPitcher, BT);
                    if (return_result >= 7 && return_result <= (int)EnumList.SIMUL_RESULT.HIT_HR)
                    {
                        this.CRUNNER(0).Runner_Set(pPitchOrder.BatterCurrentIdx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, pDefOrder.PitcherCurrentIdx, pPitchOrder.BatterStartingRotation);
                    }
                    bLoop = false;
                    break;
                }
                // A missed contact roll adds a strike. While the count stays at two strikes or
                // fewer, the pitch reports -100 and a steal may be tried.
                this.addStrike(1);
                if (this.getStrike() <= 2)
                {
                    // The braced block after this statement is not controlled by the if. TrySteal
                    // therefore runs whenever strikes are two or fewer, whatever value
                    // showPitching holds.
                    if (showPitching) return_result = -100;
                    {
                        steal_result = TrySteal();
                    }
                }
            }
            else
            {
                // This second formula applies when Pitching_Ball returned false and has its own
                // base and weights. A draw at or under it goes on to the control check below; a
                // draw above it adds a ball.
                TotalHit = pParam.simul_ballswing_base + pBatter.get_TotalContact(pPitcher, -1, false, false) * pParam.simul_ballswing_contact - pPitcher.get_BallPow(BT, -1, false) * pParam.simul_ballswing_ballpow;

                if (this.WELL_RANDOM(0, 1000) <= TotalHit)
                {
                    // Cut
                    if (this.WELL_RANDOM(0, 1000) <= pParam.simul_miss_base + (pPitcher.Get_TotalControl() - pParam.simul_control_minus) * pParam.simul_control_cons)
                    {
                        // The control check passed, so a full strike is added, with the same -100
                        // and steal handling as the branch above.
                        this.addStrike(1);
                        if (this.getStrike() <= 2)
                        {
                            if (showPitching) return_result = -100;
                            {
                                steal_result = TrySteal();
                            }
                        }
                    }
                    else
                    {
                        // The control check failed. The pitch still reports -100, but a strike is
                        // added only from 0 or 1 strikes, so this path never takes two strikes to
                        // three.
                        if (showPitching) return_result = -100;
                        if (this.getStrike() <= 1)
                        {
                            this.addStrike(1);
                        }
                    }
                }
                else
                {
                    // Outside both thresholds the pitch is a ball. As above, TrySteal in the
                    // braces runs on every ball, including ball four, and a steal is then handled
                    // before the four-ball check below.
                    this.addBall(1);
                    if (this.getBall() <= 3 && showPitching) return_result = -100;
                    {
                        steal_result = TrySteal();
                    }
                }
            }


            // Clearing this before the check leaves it at -1 whenever no steal happened on this
            // pitch.
            steal_startingNum = -1;
            // A steal ends the call with -200 even when bDirect is true. Set_StealResult updates
            // the runner flags, and the strike and ball checks below are skipped.
            if (steal_result > -1)
			{
                bLoop = false;
                Set_StealResult(steal_result);
                return -200;
            }


            // Three strikes add one out, record the strikeout for both players and store the
            // batter's result. The test is an equality, so the strike count has to start each
            // at-bat below three.
            if( getStrike() == 3)
            {
                bLoop = false;
                return_result = 0;
                addOutCount(1);

                GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_OUT, (att_type == 0 ? 1 : 0), PL);
                GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_SO, (att_type == 0 ? 1 : 0), PL);
                GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_K, att_type, PL);

                pBatter.Set_ABResult(return_result);
            }

            // Four balls give code 14 and place the batter in slot 0. Like the strike test, this
            // depends on the ball count having been reset between batters, which this method does
            // not do itself.
            if( getBall() == 4)
            {
                bLoop = false;
                return_result = 14;
                this.CRUNNER(0).Runner_Set(pPitchOrder.BatterCurrentIdx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, pDefOrder.PitcherCurrentIdx, pPitchOrder.BatterStartingRotation);
            }

            // With bDirect false the loop body runs once. One call then covers one pitch, and -100
            // means the at-bat is still open.
            if (bDirect == false) bLoop = false;
        }

        return return_result;
    }

    /// <summary>
    /// Applies a steal code to the runner flags. The out codes mark the runner in slot 1 or 2 as
    /// stealing and out; the safe codes move that runner one base, for example slot 1 from base 1
    /// to base 2. Any other code leaves the runners and steal_startingNum unchanged.
    /// </summary>
    public void Set_StealResult( int _steal_result )
    {
        switch (_steal_result)
        {
            case (int)EnumList.SIMUL_RESULT.STEAL_3TH_OUT:
                CRUNNER(1).m_bSteal = true; CRUNNER(1).m_bOut = true;
                steal_startingNum = CRUNNER(1).m_startingNum;
                break;
            case (int)EnumList.SIMUL_RESULT.STEAL_HOME_OUT:
                CRUNNER(2).m_bSteal = true; CRUNNER(2).m_bOut = true;
                steal_startingNum = CRUNNER(2).m_startingNum;
                break;
            case (int)EnumList.SIMUL_RESULT.STEAL_2TH_SAFE:
                CRUNNER(1).m_bSteal = true; CRUNNER(1).m_base = 2;
                steal_startingNum = CRUNNER(1).m_startingNum;
                break;
            case (int)EnumList.SIMUL_RESULT.STEAL_HOME_SAVE:
                CRUNNER(2).m_bSteal = true; CRUNNER(2).m_base = 3;
                steal_startingNum = CRUNNER(2).m_startingNum;
                break;
        }
    }

    /// <summary>
    /// Does get_ABResult's per-pitch bookkeeping for a result code chosen by the caller. The pitch
    /// is always counted, and 0 adds an out and the strikeout records. Walk, hit-by-pitch and hit
    /// codes place the batter in slot 0, other codes only count the pitch, and the code is returned
    /// unchanged.
    /// </summary>
    public int Absolute_Result(int result) 
    {
        int PL = 1;
        int nAtt = GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
        OrderInfo pDefOrder = GameManager.MatchManager.GetInstance().Match_Get_DefOrder();
        OrderInfo pPitchOrder = GameManager.MatchManager.GetInstance().Match_Get_AttOrder();

        steal_result = -1;

        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_NUM, (nAtt == 0 ? 1 : 0), PL);

        switch (result)
        {
            case -100:
                break;
            case 0:
                {
                    addOutCount(1);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_OUT, (nAtt == 0 ? 1 : 0), PL);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_SO, (nAtt == 0 ? 1 : 0), PL);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_K, nAtt, PL);
                }
                break;
            case (int)EnumList.SIMUL_RESULT.WALK:
            case (int)EnumList.SIMUL_RESULT.HBP:
            case (int)EnumList.SIMUL_RESULT.HIT_1B:
            case (int)EnumList.SIMUL_RESULT.HIT_2B:
            case (int)EnumList.SIMUL_RESULT.HIT_3B:
            case (int)EnumList.SIMUL_RESULT.HIT_HR:
                this.CRUNNER(0).Runner_Set(pPitchOrder.BatterCurrentIdx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, pDefOrder.PitcherCurrentIdx, pPitchOrder.BatterStartingRotation);
                break;
         }

        return result;
    }

    /// <summary>
    /// Writes the new base for runner slot _setbase. A runner who scores is parked at base 0 with
    /// m_bScore set, so m_base alone cannot tell a scored runner from a batter who has not moved.
    /// </summary>
    private void set_moverunner(int _setbase, int _targetbase, bool _isscore = false)
    {
        this.CRUNNER(_setbase).m_base = _targetbase;

        if (_isscore == true)
        {
            CRUNNER(_setbase).m_bScore = true;
        }
    }

    /// <summary>
    /// Applies an at-bat result to the runners, the out count, the per-inning hit table and the
    /// player records. It returns true when a runner moved or a walk or hit was applied. Slots keep
    /// their index while m_base changes, so the loops below test slots, not bases.
    /// </summary>
    public bool set_Base(int result)
    {
        int PL = 1;

        int i;
        bool rtValue = false;

        int nAtt = GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
        OrderInfo pDefOrder = GameManager.MatchManager.GetInstance().Match_Get_DefOrder();
        OrderInfo pPitchOrder = GameManager.MatchManager.GetInstance().Match_Get_AttOrder();
       
        switch (result)
        {
            // 볼넷 or 사구
            case (int)EnumList.SIMUL_RESULT.WALK:
            case (int)EnumList.SIMUL_RESULT.HBP:
                {
                    if (result == (int)EnumList.SIMUL_RESULT.WALK)
                    {
                        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_BB, (nAtt == 0 ? 1 : 0), PL);
                        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_BB, nAtt, PL);
                    }
                    else
                    {
                        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_HP, (nAtt == 0 ? 1 : 0), PL);
                        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_HBP, nAtt, PL);
                    }

                    // Forced advance chain: a runner moves only if every slot below it is
                    // occupied. Example: with runners in slots 1 and 3, the batter goes to first
                    // and slot 1 to second, then the chain stops and slot 3 stays on third.
                    set_moverunner(0, 1);
                    if (CRUNNER(1).m_idx >= 0)
                    {
                        set_moverunner(1, 2);
                        if (CRUNNER(2).m_idx >= 0)
                        {
                            set_moverunner(2, 3);
                            if (CRUNNER(3).m_idx >= 0)
                            {
                                set_moverunner(3, 0, true);
                            }
                        }
                    }

                    rtValue = true;
                }
                break;
            case (int)EnumList.SIMUL_RESULT.IK_1:
            case (int)EnumList.SIMUL_RESULT.HIT_1B:
            case (int)EnumList.SIMUL_RESULT.BUNT_HIT:
                {
                    // The hit table holds 15 entries per side, indexed by team type times 15 plus
                    // the inning; for example, nAtt 1 in inning 4 increments entry 19. Error codes
                    // IK_1 to IK_3 share the hit records of the matching single, double or triple.
                    i = Util.Utility.G_GetInt(pMatch.stInfo.inning);
                    pInfo.hit[nAtt * 15 + i]++;
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_H, (nAtt == 0 ? 1 : 0), PL);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_1B, nAtt, PL);

                    // Every occupied slot, the batter included, moves one base, and anyone passing
                    // 3 is parked at 0 and scores. Example: a runner on third reaches 4 and
                    // scores, while the batter goes from 0 to 1.
                    for (i = 0; i < 4; i++)
                    {
                        if (CRUNNER(i).m_idx >= 0)
                        {
                            set_moverunner(i, CRUNNER(i).m_base + 1);
                            if (CRUNNER(i).m_base > 3)
                            {
                                set_moverunner(i, 0, true);
                            }
                        }
                    }
                    rtValue = true;
                }
                break;
            case (int)EnumList.SIMUL_RESULT.IK_2:
            case (int)EnumList.SIMUL_RESULT.HIT_2B:
                {
                    i = Util.Utility.G_GetInt(pMatch.stInfo.inning);
                    pInfo.hit[nAtt * 15 + i]++;
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_H, (nAtt == 0 ? 1 : 0), PL);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_2B, nAtt, PL);

                    for (i = 0; i < 4; i++)
                    {
                        if (CRUNNER(i).m_idx >= 0)
                        {
                            // The same loop with two bases: runners on second and third pass 3 and
                            // score, a runner on first stops on third, and the batter reaches
                            // second.
                            set_moverunner(i, CRUNNER(i).m_base + 2);

                            if (CRUNNER(i).m_base > 3)
                            {
                                set_moverunner(i, 0, true);
                            }
                        }
                    }
                    rtValue = true;
                }
                break;
            case (int)EnumList.SIMUL_RESULT.IK_3:
            case (int)EnumList.SIMUL_RESULT.HIT_3B:
                {
                    i = Util.Utility.G_GetInt(pMatch.stInfo.inning);
                    pInfo.hit[nAtt * 15 + i]++;
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_H, (nAtt == 0 ? 1 : 0), PL);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_3B, nAtt, PL);

                    
                    for (i = 0; i < 4; i++)
                    {
                        if (CRUNNER(i).m_idx >= 0)
                        {
                            // With three bases, any runner already on base passes 3 and scores,
                            // and the batter ends on third.
                            set_moverunner(i, CRUNNER(i).m_base + 3);
                            if (CRUNNER(i).m_base > 3)
                            {
                                set_moverunner(i, 0, true);
                            }
                        }
                    }
                    rtValue = true;
                }
                break;
            case (int)EnumList.SIMUL_RESULT.HIT_HR:
                {
                    i = Util.Utility.G_GetInt(pMatch.stInfo.inning);
                    pInfo.hit[nAtt * 15 + i]++;
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_H, (nAtt == 0 ? 1 : 0), PL);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_HR, (nAtt == 0 ? 1 : 0), PL);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_HR, nAtt, PL);

                    
                    for (i = 0; i < 4; i++)
                    {
                        if (CRUNNER(i).m_idx >= 0)
                        {
                            // Four bases take every occupied slot past 3, so the batter and all
                            // runners score.
                            set_moverunner(i, CRUNNER(i).m_base + 4);
                            if (CRUNNER(i).m_base > 3)
                            {
                                set_moverunner(i, 0, true);
                            }
                        }
                    }
                    rtValue = true;
                }
                break;
            case (int)EnumList.SIMUL_RESULT.OUT_GROUND:
            case (int)EnumList.SIMUL_RESULT.OUT_SAC_BUNT:
            case 22:
                {
                    // The batter is out and slot 0 does not move. Each runner in slots 1 to 3
                    // advances one base; one who passes third scores only if the out just added
                    // leaves the count at two or fewer. rtValue becomes true as soon as any runner
                    // exists.
                    addOutCount(1);
                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_OUT, (nAtt == 0 ? 1 : 0), PL);
                    if (result == (int)EnumList.SIMUL_RESULT.OUT_SAC_BUNT)
                        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_SHB, nAtt, PL);
                    for (i = 1; i < 4; i++)
                    {
                        if (CRUNNER(i).m_idx >= 0)
                        {
                            set_moverunner(i, CRUNNER(i).m_base + 1);
                            if (CRUNNER(i).m_base > 3)
                            {
                                set_moverunner(i, 0);
                                if (getOutCount() <= 2)
                                {
                                    CRUNNER(i).m_bScore = true;
                                }
                            }
                            rtValue = true;
                        }
                    }
                }
                break;
            case (int)EnumList.SIMUL_RESULT.OUT_FLY:
            case (int)EnumList.SIMUL_RESULT.OUT_SAC_FLY:
                {
                    addOutCount(1);
                    // A runner on third tags up only on a plain fly that leaves two or fewer outs.
                    // Draws 0 to 600 (601 of 1000) score that runner and turn the code into a sac
                    // fly, which changes both the batter record and the result stored below.
                    if (result == (int)EnumList.SIMUL_RESULT.OUT_FLY && CRUNNER(3).m_idx >= 0 && getOutCount() <= 2)
                    {
                        if (WELL_RANDOM(0, 1000) <= 600)
                        {
                            set_moverunner(3, 0, true);
                            rtValue = true;
                            result = (int)EnumList.SIMUL_RESULT.OUT_SAC_FLY;
                        }
                    }
                    // The advance from second runs only when slot 3 is empty. A runner on third
                    // who scored above keeps their m_idx, so this never follows that case. Draws 0
                    // to 400 (401 of 1000) move the runner to third.
                    if (CRUNNER(3).m_idx == -1 && CRUNNER(2).m_idx >= 0)
                    {
                        if (WELL_RANDOM(0, 1000) <= 400)
                        {
                            if (getOutCount() <= 2)
                            {
                                set_moverunner(2, 3);
                                rtValue = true;
                            }
                        }
                    }

                    GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_OUT, (nAtt == 0 ? 1 : 0), PL);
                    if (result == (int)EnumList.SIMUL_RESULT.OUT_SAC_FLY)
                        GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_SHF, nAtt, PL);
                }
                break;
            case (int)EnumList.SIMUL_RESULT.OUT_DOUBLE:
                GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_OUT, (nAtt == 0 ? 1 : 0), PL);
                GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, EnumList.RECORDING.PITCHER_GIDP, (nAtt == 0 ? 1 : 0), PL);
                GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, pPitchOrder.BatterCurrentIdx, EnumList.RECORDING.BATTER_DP, nAtt, PL);
                // Only one out is added to the count here; the runner in slot 1 is flagged out
                // through m_bOut instead. Runners in slots 2 and 3 advance one base only if the
                // count is then 1 or less, so from 0 outs a runner on third scores.
                addOutCount(1);
                CRUNNER(1).m_bOut = true;
                if (getOutCount() <= 1)
                {
                    for (i = 2; i < 4; i++)
                    {
                        if (CRUNNER(i).m_idx >= 0 && !CRUNNER(i).m_bOut)
                        {
                            set_moverunner(i, CRUNNER(i).m_base + 1);

                            if (CRUNNER(i).m_base > 3)
                            {
                                set_moverunner(i, 0, true);
                            }
                            rtValue = true;
                        }
                    }
                }
                break;
            // 도루 
            default:
                break;

        }

        // Codes from 0 through OUT_SAC_FLY are stored as the current batter's result, after any
        // sac-fly conversion above. Codes outside that range are not stored.
        if (result >= 0 && result <= (int)EnumList.SIMUL_RESULT.OUT_SAC_FLY)
        {
            GameManager.MatchManager.GetInstance().Match_Get_NowBatter().Set_ABResult(result);
        }

        return rtValue;
    }

    /// <summary>
    /// Chooses one of five pitch types by weighted draw. Each type with a positive stat gets weight
    /// stat minus simul_balltype_minus. The weights are rescaled to a total of about 1000, and a
    /// draw from 0 to 998 is matched against their running sums.
    /// </summary>
    private int SelectBallType(PitcherInfo pPitcher)
    {
        int nBallType = 0;
        float nMaxBall = 0;
        int i;
        int nRand = 0;
        int[] iPer = new int[5];

        nRand = WELL_RANDOM(0, 999);

        Database.ST_SIMUL_PARAM pParam = Database.GetInstance().m_stParameter.stSimulPsaram;

        for (i = 0; i < 5; i++)
        {
            iPer[i] = 0;
            if (pPitcher.ball[i].stat > 0)
            {
                iPer[i] = (int)(pPitcher.ball[i].stat - pParam.simul_balltype_minus);
                nMaxBall += iPer[i];
            }
        }

        // 확률 재조정.
        float MaxBall1000 = 1000/nMaxBall;

        // Example: weights 60, 30 and 10 on the first three types sum to 100 and scale by 10 to
        // 600, 300 and 100. Draws 0 to 600 then pick STRAIGHT, 601 to 900 SINKER, and 901 to 998
        // CURVE.
        for (i = 0; i < 5; i++)
        {
            iPer[i] = (int)(iPer[i]*MaxBall1000);
        }

        // Any draw above the sum of the first four scaled weights picks CHANGEUP, including the
        // small gap that the int casts can leave below 1000.
        if (nRand <= iPer[0]) nBallType = (int)EnumList.PITCH_BALL_TYPE.STRAIGHT;
        else if (nRand <= iPer[0] + iPer[1]) nBallType = (int)EnumList.PITCH_BALL_TYPE.SINKER;
        else if (nRand <= iPer[0] + iPer[1] + iPer[2]) nBallType = (int)EnumList.PITCH_BALL_TYPE.CURVE;
        else if (nRand <= iPer[0] + iPer[1] + iPer[2] + iPer[3]) nBallType = (int)EnumList.PITCH_BALL_TYPE.SLIDER;
        else nBallType = (int)EnumList.PITCH_BALL_TYPE.CHANGEUP;

        return nBallType;
    }

    /// <summary>
    /// Returns true with a per-mille chance set by the count: the outer switch is on balls, the
    /// inner one on strikes, and the default cases cover three or more balls or two or more
    /// strikes. Example: 2 balls and 0 strikes give 800, true for draws 0 to 800. Every call
    /// consumes 50 pitcher stamina, whichever way the roll goes.
    /// </summary>
    private bool Pitching_Ball(PitcherInfo pPitcher)
    {
        int iSwingper = 0;
        int iRand = 0;

        switch (getBall())
        {
            case 0:
                switch (getStrike())
                {
                    case 0:
                        iSwingper = 650;
                        break;
                    case 1:
                        iSwingper = 600;
                        break;
                    default:
                        iSwingper = 600;
                        break;
                }
                break;
            case 1:
                switch (getStrike())
                {
                    case 0:
                        iSwingper = 700;
                        break;
                    case 1:
                        iSwingper = 650;
                        break;
                    default:
                        iSwingper = 800;
                        break;
                }
                break;
            case 2:
                switch (getStrike())
                {
                    case 0:
                        iSwingper = 800;
                        break;
                    case 1:
                        iSwingper = 700;
                        break;
                    default:
                        iSwingper = 700;
                        break;
                }
                break;
            default:
                switch (getStrike())
                {
                    case 0:
                        iSwingper = 300;
                        break;
                    case 1:
                        iSwingper = 350;
                        break;
                    default:
                        iSwingper = 400;
                        break;
                }
                break;
        }

        iRand = this.WELL_RANDOM(0, 1000);

        pPitcher.Set_Pitcher_stamina(EnumList.STACHANGE_TYPE.CONSUME, 50f, 0);

        if (iRand <= iSwingper)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 0 when no bunt happens, which is always the case with two or more outs. minusBunt is
    /// the per-mille chance of a bunt and hitBunt the chance that the bunt becomes a hit. A failed
    /// bunt is a sacrifice when Check_baseState is positive and a ground out otherwise.
    /// </summary>
    private int BuntResult(BatterInfo pBatter)
    {
        int iBuntresult = 0;
        float BatterSpeed = pBatter.get_TotalSpeed();
        Database.ST_SIMUL_PARAM pParam = Database.GetInstance().m_stParameter.stSimulPsaram;

        int minusBunt = (int)(pParam.simul_bunt_base + (BatterSpeed - BatterSpeed / 100f * pParam.simul_bunt_minus) * pParam.simul_bunt_cons);
        int hitBunt = (int)(pParam.simul_bunthit_base + (BatterSpeed - pParam.simul_bunthit_minus) * pParam.simul_bunthit_cons);

        if (getOutCount() < 2)
        {
            // The test rand > 1000 - minusBunt passes for minusBunt - 1 of the 1000 values; for
            // example, minusBunt 50 passes on 951 to 999.
            if (this.WELL_RANDOM(0, 1000) > 1000 - minusBunt)
            {
                // Check_baseState is negative when slot 0 is active (see that method), so this
                // test then takes the ground-out branch.
                if (Check_baseState() > 0)
                {
                    if (this.WELL_RANDOM(0, 1000) <= hitBunt)
                    {
                        iBuntresult = (int)EnumList.SIMUL_RESULT.BUNT_HIT;
                    }
                    else
                    {
                        iBuntresult = (int)EnumList.SIMUL_RESULT.OUT_SAC_BUNT;
                    }
                }
                else
                {
                    if (this.WELL_RANDOM(0, 1000) <= hitBunt)
                    {
                        iBuntresult = (int)EnumList.SIMUL_RESULT.BUNT_HIT;
                    }
                    else
                    {
                        iBuntresult = (int)EnumList.SIMUL_RESULT.OUT_GROUND;
                    }
                }
            }
        }

        return iBuntresult;
    }

    /// <summary>
    /// Resolves contact into a result code. A per-mille hit chance, built from contact, pitch
    /// power, card grades and deck sync, decides hit versus out. Fielding rolls can then turn a hit
    /// into an out, or an out into a hit or an error. The method also sets fielder_index,
    /// first_index and the fielding flags that match the result.
    /// </summary>
    private int Make_Hit(BatterInfo pBatter, PitcherInfo pPitcher, int balltype)
    {
        int PL = 1;
        int result = -1;
        Database.ST_SIMUL_PARAM pParam = Database.GetInstance().m_stParameter.stSimulPsaram;

        float BatterContact = pBatter.get_TotalContact(pPitcher, -1, false, false)*pParam.simul_contact_cons* Database.GetInstance().DB_Get_Cardgrade_Cons(pBatter.grade);
        float PitcherBallPow = pPitcher.get_BallPow(balltype, -1, false) * pParam.simul_ballpow_cons * Database.GetInstance().DB_Get_Cardgrade_Cons(pPitcher.grade);

        float TotalHit = pParam.simul_hit_base + BatterContact - PitcherBallPow;

        // 덱 싱크로.
        TeamInfo pAtt = GameManager.MatchManager.GetInstance().Match_Get_AttTeam();
        float batSync = pBatter.grade == (int)EnumList.CARDGRADE.npc ? 0 : PlayerData.GetInstance().setDeck_Sum(pAtt);
        TeamInfo pDef = GameManager.MatchManager.GetInstance().Match_Get_DefTeam();
        float patSync = pPitcher.grade == (int)EnumList.CARDGRADE.npc ? 0 : PlayerData.GetInstance().setDeck_Sum(pDef);
        // Deck sync scales the chance by a percentage, and NPC cards count as 0. Example: batSync
        // 10, patSync 4 and fValue[28] of 2 give (100 + 12) * 0.01, a 1.12 multiplier.
        TotalHit *= (100 + (batSync - patSync) * Database.GetInstance().m_stParameter2.fValue[28]) * 0.01f;
        
        // The chance is clamped to the hitting_per limits before the hitper skill bonus is
        // applied, so a positive bonus can lift the final value above hitting_per_max.
        if ( TotalHit < Database.GetInstance().m_stParameter.stBatterParam.hitting_per_min )
        {
            TotalHit = Database.GetInstance().m_stParameter.stBatterParam.hitting_per_min;
        }
        else if ( TotalHit > Database.GetInstance().m_stParameter.stBatterParam.hitting_per_max )
        {
            TotalHit = Database.GetInstance().m_stParameter.stBatterParam.hitting_per_max;
        }

        TotalHit += TotalHit*(m_pAttTeam.m_skillAbility.hitper / 100);

        int iRand = 0;
       
        // Only one of these flags is set per call, so clearing them first keeps the previous
        // ball's value from carrying over.
        nicecatch = false;
        nicethrow = false;
        onemorebase = false;
        catchfail = false;
        error = false;
        
        if (this.WELL_RANDOM(0, 1000) <= TotalHit)
        {
            // 안타
            iRand = Get_base_hit_per(pBatter, pPitcher);
            // The hit type picks the fielder: doubles, triples and home runs go to positions 6 or
            // 7, and singles go to 2 through 7.
            switch (iRand)
            {
                case (int)EnumList.HITTING_TYPE.HOMERUN:
                    fielder_index = WELL_RANDOM(6, 8);
                    result = (int)EnumList.SIMUL_RESULT.HIT_HR;
                    break;
                case (int)EnumList.HITTING_TYPE.HIT_2B:
                    fielder_index = WELL_RANDOM(6, 8);
                    result = (int)EnumList.SIMUL_RESULT.HIT_2B;
                    break;
                case (int)EnumList.HITTING_TYPE.HIT_3B:
                    fielder_index = WELL_RANDOM(6, 8);
                    result = (int)EnumList.SIMUL_RESULT.HIT_3B;
                    break;
                case (int)EnumList.HITTING_TYPE.HIT_1B:
                    fielder_index = WELL_RANDOM(2, 8);
                    result = (int)EnumList.SIMUL_RESULT.HIT_1B;
                    break;
            }

            // The position index is mapped to the current defender, whose fielding and throwing
            // ratings drive the rolls below.
            int batterPos = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition(fielder_index);
            var pDefbatter = GameManager.MatchManager.GetInstance().Match_Get_DefBatter(batterPos);

            float BatterFeild = pDefbatter.get_TotalFielding();
            float BatterArm = pDefbatter.get_TotalThrowing();


            // Home runs skip the fielding rolls. Otherwise a nice catch turns the hit into a fly
            // out. Failing that, a nice throw gives a fly out for fielders above 5 and a ground
            // out for the rest. Failing both, a single to position 6 or 7 with runners on can set
            // onemorebase, which only flags the play and keeps the code.
            if(iRand != (int)EnumList.HITTING_TYPE.HOMERUN)
            {
                if ( this.WELL_RANDOM(0,1000) <= pParam.simul_nicefly_base + (BatterFeild - pParam.simul_nicefly_minus)*pParam.simul_nicefly_cons)
                {
                    nicecatch = true;
                    result = (int)EnumList.SIMUL_RESULT.OUT_FLY;
                }
                else if (this.WELL_RANDOM(0, 1000) <= pParam.simul_nicethrowing_base + (BatterArm - pParam.simul_nicethrowing_minus) * pParam.simul_nicethrowing_cons)
                {
                    if (fielder_index > 5)
                    {
                        nicecatch = true;
                        result = (int)EnumList.SIMUL_RESULT.OUT_FLY;
                    }
                    else
                    {
                        nicethrow = true;
                        result = (int)EnumList.SIMUL_RESULT.OUT_GROUND;
                    }
                }
                else
                {
                    float BatPower = pBatter.get_TotalPower(pPitcher, -1, false, false);

                    // The onemorebase draw passes when it is at or above power times contact_cons
                    // minus arm times ballpow_cons. Example: 400 minus 300 needs a draw of 100 or
                    // more, which is 900 of the 1000 values.
                    if (result == (int)EnumList.SIMUL_RESULT.HIT_1B && fielder_index > 5 && Check_baseState() > 0 &&
                        this.WELL_RANDOM(0, 1000) >= BatPower * pParam.simul_contact_cons - BatterArm * pParam.simul_ballpow_cons)
                    {
                        onemorebase = true;
                    }
                }
            }
        }
        else
        {
            // A double play needs the RUNNER_ONE bit, a draw at or under simul_doubleplay_base,
            // and at most one out. Because of the && order, no draw is made when that bit is
            // clear. Fly outs can go to positions 2 to 7; double plays and ground outs go to
            // positions 2 to 4.
            if ((Check_baseState() & (int)EnumList.RUNNER_BASE.RUNNER_ONE) != 0 && 
                this.WELL_RANDOM(0, 1000) <= pParam.simul_doubleplay_base && getOutCount() <= 1)
            {
                fielder_index = WELL_RANDOM(2, 5);
                doubleplay = true;
                result = (int)EnumList.SIMUL_RESULT.OUT_DOUBLE;
            }
            else if (this.WELL_RANDOM(0, 1000) <= pParam.simul_flyout_base)
            {
                fielder_index = WELL_RANDOM(2, 8);
                result = (int)EnumList.SIMUL_RESULT.OUT_FLY;
            }
            else
            {
                fielder_index = WELL_RANDOM(2, 5);
                result = (int)EnumList.SIMUL_RESULT.OUT_GROUND;
            }

            int batterPos = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition(fielder_index);
            var pDefbatter = GameManager.MatchManager.GetInstance().Match_Get_DefBatter(batterPos);
            
            float BatterFeild = pDefbatter.get_TotalFielding();

            // A failed catch turns whatever out was chosen above, a double play included, into a
            // hit. Draws 0 to 830 give a single (831 of 1000), 831 to 980 a double (150), and 981
            // to 999 a triple (19). The error roll uses the same split for IK_1 to IK_3 and
            // records the error against the defender at batterPos.
            if ( this.WELL_RANDOM(0,1000) <= pParam.simul_fieldfail_base - (BatterFeild - pParam.simul_fieldfail_minus)*pParam.simul_fieldfail_cons)
            {
                catchfail = true;
                iRand = this.WELL_RANDOM(0, 1000);

                if (iRand <= 830)
                {
                    result = (int)EnumList.SIMUL_RESULT.HIT_1B;
                }
                else if (iRand <= 980)
                {
                    result = (int)EnumList.SIMUL_RESULT.HIT_2B;
                }
                else
                {
                    result = (int)EnumList.SIMUL_RESULT.HIT_3B;
                }
            }
            else if (this.WELL_RANDOM(0, 1000) <= pParam.simul_error_base + (BatterFeild - pParam.simul_error_minus) * pParam.simul_error_cons)
            {
                GameManager.MatchManager.GetInstance().BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, batterPos, EnumList.RECORDING.BATTER_E, GameManager.MatchManager.GetInstance().Match_Get_AttTeamType(), PL);
                error = true;

                iRand = this.WELL_RANDOM(0, 1000);

                if (iRand <= 830)
                {
                    result = (int)EnumList.SIMUL_RESULT.IK_1;
                }
                else if (iRand <= 980)
                {
                    result = (int)EnumList.SIMUL_RESULT.IK_2;
                }
                else
                {
                    result = (int)EnumList.SIMUL_RESULT.IK_3;
                }
            }
        }

        if (fielder_index == 2)
        {
            first_index = 5;
        }
        else
        {
            first_index = 2;
        }

        return result;
    }

    /// <summary>
    /// Splits a hit into a home run, double, triple or single with one draw against cumulative
    /// per-mille ranges. Batter power feeds the home-run and double rates, power plus speed feed
    /// the triple rate, and matchInfo.m_Wind.z adds a signed share to each rate.
    /// </summary>
    private int Get_base_hit_per(BatterInfo pBat, PitcherInfo pPit)
    {
        Database.ST_HITOUT_PARAM pParam = Database.GetInstance().m_stParameter.stHitOutParam;

        float iBatterPower = pBat.get_TotalPower(pPit, -1, false, false);
        float iBatterSpeed = pBat.get_TotalSpeed(-1, false);

        // 풍속 반영
        float HomeperArr = pParam.homerun_base + (iBatterPower - pParam.homerun_minus) * pParam.homerun_cons * 0.01f + GameManager.MatchManager.GetInstance().matchInfo.m_Wind.z * pParam.wind_length_cons * pParam.homerun_wind_per * 0.01f;
        float Hit2perArr = pParam.base2_hit_base + (iBatterPower - pParam.base2_hit_minus) * pParam.base2_hit_cons * 0.01f + GameManager.MatchManager.GetInstance().matchInfo.m_Wind.z * pParam.wind_length_cons * pParam.base2_hit_wind_per * 0.01f;
        float Hit3perArr = (pParam.base3_hit_base + iBatterPower + iBatterSpeed) * pParam.base3_hit_cons * 0.01f + GameManager.MatchManager.GetInstance().matchInfo.m_Wind.z * pParam.wind_length_cons * pParam.base3_hit_wind_per * 0.01f;


        var iRand1000 =  this.WELL_RANDOM(0, 1000);
        
        int IRet = (int)EnumList.HITTING_TYPE.HIT_1B;

        // These tests use strict <, unlike the <= tests elsewhere. Example: rates 50, 150 and 20
        // give a home run for draws 0 to 49, a double for 50 to 199, a triple for 200 to 219, and
        // a single for 220 to 999.
        if (iRand1000 < HomeperArr)
        {
            IRet = (int)EnumList.HITTING_TYPE.HOMERUN;
        }
        else if (iRand1000 < (HomeperArr + Hit2perArr))
        {
            IRet = (int)EnumList.HITTING_TYPE.HIT_2B;
        }
        else if (iRand1000 < (HomeperArr + Hit2perArr + Hit3perArr))
        {
            IRet = (int)EnumList.HITTING_TYPE.HIT_3B;
        }

        return IRet;
    }

    /// <summary>
    /// Builds a bitmask of slots whose runner is present, not out and not scored; slot i sets bit i
    /// - 1, so slots 1 and 3 give 1 | 4 = 5. For slot 0 the shift count is -1, which C# masks to
    /// 31. An active slot 0 therefore sets the sign bit, the result is negative, and tests written
    /// as &gt; 0 do not pass.
    /// </summary>
    public int Check_baseState()
    {
        int result = 0;

        for (int i = 0; i < 4; i++)
        {
            if (CRUNNER(i).m_idx > -1 && CRUNNER(i).m_bOut == false && CRUNNER(i).m_bScore == false)
            {
                result |= 1 << (i - 1);
            }
        }

        return result;
    }

    /// <summary>
    /// Only a steal of second is tried, by the runner in slot 1 against the current catcher. It
    /// needs a runner on first, second open, and an out count other than two. An attempt needs a
    /// per-mille draw to pass and speed of at least throwing minus simul_stealtry_cond; a second
    /// draw then decides safe or out.
    /// </summary>
    private int TrySteal()
    {
        int baseState = Check_baseState();
        int pos_idx;
        Database.ST_SIMUL_PARAM pParam = Database.GetInstance().m_stParameter.stSimulPsaram;

        pos_idx = GameManager.MatchManager.GetInstance().Match_Get_DefenseCurPosition((int)EnumList.POSITION_MODE.POS_CATCHER);
        var pDefBat = GameManager.MatchManager.GetInstance().Match_Get_DefBatter(pos_idx);

        int return_result = -1;
        // This is set before the early return, so every call leaves fielder_index at 1 even when
        // no steal is attempted.
        fielder_index = 1;

        if (getOutCount() == 2)
        {
            return return_result;
        }

        if ((baseState & (int)EnumList.RUNNER_BASE.RUNNER_ONE) != 0 && (baseState & (int)EnumList.RUNNER_BASE.RUNNER_TWO) == 0)
        {
            var pAttBat = GameManager.MatchManager.GetInstance().Match_Get_AttBatter(CRUNNER(1).m_idx);

            float BatterSpeed = pAttBat.get_TotalSpeed(-1, false);
            float BatThrowing = pDefBat.get_TotalThrowing(-1, false);

            // Example: with simul_stealtry_cond 20, a runner with speed 55 never tries against a
            // catcher with throwing 80, because 55 is below 60.
            if ( this.WELL_RANDOM(0,1000) <= pParam.simul_stealtry_base + (BatterSpeed - pParam.simul_stealtry_minus)*pParam.simul_stealtry_cons &&
                 BatterSpeed >= BatThrowing-pParam.simul_stealtry_cond)
            {
                if ( this.WELL_RANDOM(0,1000) <= pParam.simul_steal_base + BatterSpeed*pParam.simul_spd_cons - BatThrowing*pParam.simul_throwing_cons)
                {
                    return_result = (int)EnumList.SIMUL_RESULT.STEAL_2TH_SAFE;
                }
                else
                {
                    return_result = (int)EnumList.SIMUL_RESULT.STEAL_3TH_OUT;
                }
            }
        }

        return return_result;
    }

    /// <summary>
    /// The counters live in pInfo and are read and written through Utility.G_SetInt and G_GetInt.
    /// get_ABResult never resets them, so setStrike, setBall and setOutConut are the public setters
    /// for putting them back to zero.
    /// </summary>
    public void setOutConut(int index) { Utility.G_SetInt(pInfo.g_outCount, index); }
    public void addOutCount(int add) { Utility.G_SetInt(pInfo.g_outCount, Utility.G_GetInt(pInfo.g_outCount) + add); }
    public int getOutCount() { return Utility.G_GetInt(pInfo.g_outCount); }
    public void setStrike(int index) { Utility.G_SetInt(pInfo.g_strike, index); }
    private void addStrike(int add) { Utility.G_SetInt(pInfo.g_strike, Utility.G_GetInt(pInfo.g_strike) + add); }
    private int getStrike() { return Utility.G_GetInt(pInfo.g_strike); }
    public void setBall(int index) { Utility.G_SetInt(pInfo.g_ball, index); }
    private void addBall(int add) { Utility.G_SetInt(pInfo.g_ball, Utility.G_GetInt(pInfo.g_ball) + add); }
    private int getBall() { return Utility.G_GetInt(pInfo.g_ball); }

    /// <summary>
    /// Counts the same active slots that Check_baseState uses, slot 0 included. A batter placed in
    /// slot 0 who is not out and has not scored therefore adds one to the count.
    /// </summary>
    public int Runner_Count()
    {
        int i;
        int rtValue = 0;

        for ( i =  0; i < 4 ; i++ )
        {
            if (CRUNNER(i).m_idx > -1 && CRUNNER(i).m_bOut == false && CRUNNER(i).m_bScore == false)
            {
                ++rtValue;
            }
        }

        return rtValue;
    }

 
}
