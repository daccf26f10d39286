/*
 * Runs the late-frame step of the match state machine: Change_State records a requested state, and
 * lateupdate applies it after the current state's own late update. A pending judgement step is
 * resolved before the next state is entered. In a live single PvP match during the opponent's
 * attack, the judgement waits for a received flag; otherwise it is sent and evaluated locally.
 */
using UnityEngine;

namespace GameManager
{
    public partial class MatchManager
    {
        public void lateupdate()
        {
            switch (m_nState)
            {
                case EnumList.MATCH_STATE.TOOTA:
                    {
                        TootaManager.GetInstance().lateupdate();
                    }
                    break;
                default:
                    break;
            }

            if (m_bChangeState)
            {
                if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && Match_isMyAttack() == false && m_bPvp_Live_Play)
                {
                    if (m_nNextState == EnumList.MATCH_STATE.JUDGEMENT_EVENT)
                    {
                        // Until the flag arrives, nothing is entered, so the change stays pending
                        // and is checked again each frame.
                        if (m_recv_JugmentFlag)
                        {
                            m_recv_JugmentFlag = false;
                            // A true judgement result sends the match to the in-game result state
                            // instead of the judgement event.
                            if (Match_judgment_Event() == true)
                            {
                                m_nNextState = EnumList.MATCH_STATE.CARDBATTLE_INGAME_RESULT;
                            }
                            Enter_State(m_nNextState);
                        }
                    }
                    else
                    {
                        Enter_State(m_nNextState);
                    }
                }
                else
                {
                    if (m_nNextState == EnumList.MATCH_STATE.JUDGEMENT_EVENT)
                    {
                        Send_PvpJugmentEvent();
                        if (Match_judgment_Event() == true)
                        {
                            m_nNextState = EnumList.MATCH_STATE.CARDBATTLE_INGAME_RESULT;
                        }
                    }
                    Enter_State(m_nNextState);
                }
            }
        }
        public void Change_State(EnumList.MATCH_STATE state, int type = 0, bool flag = false)
        {
            m_nNextState = state;
            m_nState_type = type;
            m_bChangeState = true;

            // With flag set, the state is entered at once and the pending target becomes NONE,
            // while m_bChangeState is left set for lateupdate.
            if (flag == true)
            {
                m_nNextState = EnumList.MATCH_STATE.NONE;
                Enter_State(state);
            }
        }
        public EnumList.MATCH_STATE GetState()
        {
            return m_nState;
        }
    }
}
