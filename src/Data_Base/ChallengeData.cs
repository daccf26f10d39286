/*
 * Tracks progress toward the three missions of the current challenge stage. A 47-entry counter
 * array indexed by challenge type is updated per event and then compared with the stage's targets.
 * Met missions set completion flags in Net_Data and in the mini display. ClearData zeroes the
 * counters and the three flags, and SetChallengeMission does nothing unless MenuDirector reports
 * challenge mode.
 */
namespace Data_Base
{
    using UnityEngine;

    //------------------------------------------------------------
	///
	/// @class	ChallengeData
	///
	public class ChallengeData
    {
        private static ChallengeData    pInstance = null;
        /// <summary>
        /// Has one slot per challenge type cast to int, so a type value of 47 or more would throw
        /// when indexed.
        /// </summary>
        private int[]                   m_nMissionCount = new int[47];

        public static ChallengeData GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new ChallengeData();
            }
            return pInstance;
        }

		// 도전의 탑 모드 2016-05-25
		public void ClearData()
		{
			int i = 0;

			// The bound 47 must match the array length above.
			for (i = 0; i < 47; i++ )
			{
				m_nMissionCount[i] = 0;
			}

			for (i = 0; i < 3; i++)
			{
				Network_Web.Net_Data.GetInstance ().m_bChallengeComp[i] = false;
			}

		}


        public void SetChallengeMission(EnumList.eCHALLENGE_TYPE _type, int _score = 0)
        {
            if (Director.MenuDirector.GetInstance().m_bChallengeMode)
            {
                int i = 0;

                //홈런수 , 콤보수 , 득점 ... 등등은 점수대입

                if ((_type == EnumList.eCHALLENGE_TYPE.HOMERUN_SCORE) ||
                (_type == EnumList.eCHALLENGE_TYPE.HOMERUN_COMBO) ||
                (_type == EnumList.eCHALLENGE_TYPE.BATTLE_SCORE_AI) ||
                (_type == EnumList.eCHALLENGE_TYPE.BATTLE_PIT_HIT) ||
                (_type == EnumList.eCHALLENGE_TYPE.BATTLE_SCORE_MY)
                    )  
                {
                    // Score-type missions overwrite the slot with the latest _score. Every other
                    // type counts calls, so three calls with a counting type leave 3.
                    m_nMissionCount[(int)_type] = _score;
                }
                else
                {
                    m_nMissionCount[(int)_type]++;
                }

                // m_nChallengeCur must be a valid index into the stage list, or this read fails
                // before any mission is checked.
                stCHALLENGE challenge = PlayerData.GetInstance().m_ChallengeStageList[Network_Web.Net_Data.GetInstance().m_nChallengeCur];

                // For these two types, lower is better. A mission completes while the value stays
                // at or below its target: with a target of 2, a stored 1 completes and a stored 3
                // does not.
                if ((_type == EnumList.eCHALLENGE_TYPE.BATTLE_SCORE_AI) ||
                (_type == EnumList.eCHALLENGE_TYPE.BATTLE_PIT_HIT))
                {
                    for (i = 0; i < 3; i++)
                    {
                        if (challenge.mission_target[i] == (int)_type && m_nMissionCount[challenge.mission_target[i]] <= challenge.mission_value[i])
                        {
                            Network_Web.Net_Data.GetInstance().m_bChallengeComp[i] = true;
                            ChallengeMini.GetInstance().Set_ChallengeMiniData(i, true);
                        }
                    }
                }
                else
                {
                    // Other types complete once the value reaches the target, so a target of 5 is
                    // met on the fifth counted event. Flags are only set to true here; ClearData
                    // is what resets them.
                    for (i = 0; i < 3; i++)
                    {
                        if (challenge.mission_target[i] == (int)_type && m_nMissionCount[challenge.mission_target[i]] >= challenge.mission_value[i])
                        {
                            Network_Web.Net_Data.GetInstance().m_bChallengeComp[i] = true;
                            ChallengeMini.GetInstance().Set_ChallengeMiniData(i, true);
                        }
                    }
                }



                // Runs after the flags are updated, so the mini display checks the latest
                // completion state.
                ChallengeMini.GetInstance().Check_ChallengeMini();
            }
        }
    }
}
