/*
 * Drives a per-turn sequence of pitching and batting steps through a single shared state machine,
 * telling the pitcher and batter to change state as each step begins. Callers request a step with
 * Change_State, and the request waits until lateupdate or draw applies it through Enter_State,
 * unless the immediate flag applies it at once. Each frame, update advances the current step: it
 * fades a control alpha in and times the batter's choice window. Auto-play turns skip straight to
 * the throw.
 */
using UnityEngine;

namespace GameManager
{
    public class TootaManager
    {
        /// <summary>
        /// m_nState is the step being run, m_nNextState is the step waiting to be applied, and
        /// m_bChangeState says whether one is waiting.
        /// </summary>
        EnumList.TOOTA_STATE m_nState;
        EnumList.TOOTA_STATE m_nNextState;
		bool m_bChangeState;

        // alpha
        float m_CtrlAlpha;
        /// <summary>
        /// Seconds spent in the current step; update adds the frame time on every frame and
        /// Enter_State zeroes it only on entering CHOOSE_HITCOURSE.
        /// </summary>
        float m_fCurtime;


        public TootaManager()
		{
		}

        private static TootaManager pInstance = null;
        /// <summary>
        /// Lazily creates the one shared instance on first call; init must still be called to set
        /// the starting step.
        /// </summary>
        public static TootaManager GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new TootaManager();
            }

            return pInstance;
        }

        public EnumList.TOOTA_STATE GetState()
        {
            return m_nState;
        }

        /// <summary>
        /// Sets the step to CHOOSE_COURSE directly without running Enter_State, so the pitcher and
        /// batter are not told to change state here.
        /// </summary>
        public void init()
		{
            m_nState = EnumList.TOOTA_STATE.CHOOSE_COURSE;
            m_nNextState = EnumList.TOOTA_STATE.CHOOSE_COURSE;
			m_bChangeState = false;

            m_CtrlAlpha = 0.0f;
            m_fCurtime = 0.0f;
		}

		public void update()
		{
            switch (m_nState)
            {
                case EnumList.TOOTA_STATE.CHOOSE_COURSE:
                    {
                        // Rises by 8 per second and is clamped at 1, so the fade-in is complete
                        // after 0.125 s.
                        m_CtrlAlpha += Time.deltaTime * 8.0f;
                        if (m_CtrlAlpha >= 1.0f)
                            m_CtrlAlpha = 1.0f;
                    }
                    break;
                case EnumList.TOOTA_STATE.CHOOSE_BALL:
                    {
                        m_CtrlAlpha = 0;
                    }
                    break;
                case EnumList.TOOTA_STATE.CHOOSE_HITCOURSE:
                    {
                        // The power button fills from 0 to 1 over the 1.5 s window.
                        baseBallManager.CBATTER().ui_PowerSwingInfo.setPowerBtnFillAmount(m_fCurtime / 1.5f);
                        // The batter moves on when the 1.5 s window has passed while it is still
                        // choosing, or as soon as the screen is touched.
                        if ((baseBallManager.CBATTER().m_nState == EnumList.BATTING_STATE.CHOOSE && m_fCurtime > 1.5f) || baseBallManager.CBATTER().ui_PowerSwingInfo.bScreenTouch)
                        {
                            baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING_READY);
                            baseBallManager.CBATTER().m_bFocusHit = false;
                        } 
                    }
                    break;
                case EnumList.TOOTA_STATE.PITCHING_THROW: break;
                default:
                    break;
            }

            m_fCurtime += Time.deltaTime;
		}

		public void lateupdate()
		{
			// A waiting change is applied by whichever of lateupdate or draw runs first;
			// Enter_State clears the flag, so the other call does nothing.
			if (m_bChangeState)
			{
				Enter_State(m_nNextState);
			}
		}

		public void draw()
		{
            switch (m_nState)
            {
                case EnumList.TOOTA_STATE.CHOOSE_COURSE:
                    {

                    }
                    break;
                case EnumList.TOOTA_STATE.CHOOSE_BALL:
                    {

                    }
                    break;
                case EnumList.TOOTA_STATE.CHOOSE_HITCOURSE:
                    {

                    }
                    break;
                default:
                    break;
            }

			if (m_bChangeState)
			{
				Enter_State(m_nNextState);
			}
		}

        /// <summary>
        /// With flag set, the step is entered at once and the waiting change is cleared, since
        /// Enter_State resets m_bChangeState at its end.
        /// </summary>
        public void Change_State(EnumList.TOOTA_STATE state, bool flag = false)
        {           
            m_bChangeState = true;
            m_nNextState = state;
			if (flag)
			{
				m_nNextState = EnumList.TOOTA_STATE.CHOOSE_COURSE;
				Enter_State(state);
			}
        }
        
        void Enter_State(EnumList.TOOTA_STATE state)
        {
            switch (state)
            {
                case EnumList.TOOTA_STATE.CHOOSE_COURSE:
                    {
                        m_CtrlAlpha = 0;
                        if (MatchManager.GetInstance().matchInfo.m_bAutoPlay)
                        {                            
                            // Trace: Enter_State(CHOOSE_COURSE) calls Change_State(PITCHING_THROW,
                            // true), which enters PITCHING_THROW and stores it in m_nState; the
                            // return stops CHOOSE_COURSE from overwriting it.
                            Change_State(EnumList.TOOTA_STATE.PITCHING_THROW, true);
                            return;
                        }
                        else
                        {
                            baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.LOCATION);
                           
                            // The GAME_SINGLE_15 popup appears only on the opponent's attack and
                            // only when IsTutorial reports false for it.
                            if (!MatchManager.GetInstance().Match_isMyAttack() && !Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.GAME_SINGLE_15))
                            {
                                Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_15, 0, null, null);
                            }
                        }
                    }
                    break;
                case EnumList.TOOTA_STATE.CHOOSE_BALL:
                    {
                        baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.SIGN);
                    }
                    break;
                case EnumList.TOOTA_STATE.CHOOSE_HITCOURSE:
                    {
                        // Resetting the timer gives the batter a fresh 1.5 s window in update.
                        m_fCurtime = 0.0f;

                        if (MatchManager.GetInstance().matchInfo.m_bAutoPlay)
                        {
                            Change_State(EnumList.TOOTA_STATE.PITCHING_THROW, true);
                            return;
                        }
                        else
                        {
                            // During the GAME_SINGLE_9 tutorial the batter is not set to CHOOSE,
                            // so in update only a screen touch moves it to BATTING_READY.
                            if (Util.TutorialMgr.GetInstance().m_eType != EnumList.eTUTORIAL.GAME_SINGLE_9)
                            {
                                baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.CHOOSE);
                            }
                        }
                    }
                    break;
                case EnumList.TOOTA_STATE.HOMERUNBATTLE:
                    {
                        baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.HR_BATTING_READY);
                    }
                    break;
                case EnumList.TOOTA_STATE.PITCHING_THROW:
                    {
                        baseBallManager.CPITCHER().ui_pitchingPoint.setVisible(false);
                        baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.SIGN);
                    }
                    break;
                default:
                    break;
            }
            m_nState = state;
            m_bChangeState = false;
        }
    }    
}
