/*
 * Singleton holding team league progress state, including a nested mid-season goal record with its
 * reward fields. GetInstance creates the object on first use. m_stTeamLeagueData keeps its default
 * values, zeros and null arrays, until Clear is called on it.
 */
using UnityEngine;

namespace Data_Base
{
    public class TeamLeagueData {
        public struct ST_MIDDLEPURPOSE
        {
            public int				nState;

            public int              nIndex;
            public int              nCount;
            public int              nProgress;

            public int				nRewardType;
            public int[]			nRetryPrice;
            public int[]			nRetryPriceType;
            public int				nRetryCount;

            //실제로 받을수 있는 보상
            public int				nRealRewardType;
            public int				nRealRewardIndex;
            public int				nRealRewardCount;
            public int				nRealRewardGold;

            /// <summary>
            /// Leaves the retry price arrays untouched, so they keep whatever was assigned before.
            /// The reward type, retry count and real reward fields go to -1, while the state and
            /// counters go to 0.
            /// </summary>
            public void Clear() {
                nState = 0;

                nIndex = 0;
                nCount = 0;
                nProgress = 0;

                nRewardType = -1;
                nRetryCount = -1;

                nRealRewardType = -1;
                nRealRewardIndex = -1;
                nRealRewardCount = -1;
                nRealRewardGold = -1;
            }
        }

        public struct ST_TEAMLEAGUEDATA
        {
            public int nState;
            public int nGoldenGloveState;

            public ST_MIDDLEPURPOSE stMiddlePurpose;

            public int nGoldenGloveRewardCount;

            public int nMiddlePurposeInning;
            public int nGoldenGloveInning;
            public int nPostSeasonInning;

            //임시 변수
            public int nPreState;

            public void Clear() {
                nState = 0;
                nPreState = 0;

                nGoldenGloveState = 0;

                // Called on the field itself, so the nested struct is reset in place rather than
                // as a copy.
                stMiddlePurpose.Clear();

                nGoldenGloveRewardCount = 0;

                nMiddlePurposeInning = 0;
                nGoldenGloveInning = 0;
                nPostSeasonInning = 0;
            }
        }

        /// <summary>
        /// Public struct field, so changes made through GetInstance().m_stTeamLeagueData act on the
        /// stored value, while a local copy does not.
        /// </summary>
        public ST_TEAMLEAGUEDATA m_stTeamLeagueData;

        public int m_nRandomVal;


        private static TeamLeagueData pInstance = null;

        public static TeamLeagueData GetInstance() {
            if (pInstance == null) {
                pInstance = new TeamLeagueData();
            }
            return pInstance;
        }
    }
}
