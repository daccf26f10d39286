/*
 * Holds tournament league state and reward tables in one lazily created instance. The constructor
 * resets league state through InitData and then clears every reward slot. loadWeekReward and
 * loadWinReward fill the reward, join cost and rating tables from binary files, and fall back to
 * named assets when the numbered file is missing. Week ids read from those files index arrays
 * sized by eWEEKLEAGEDATA.END, and setState keeps the previous state alongside the current one.
 */
using UnityEngine;

namespace Data_Base {
    public struct ST_REWARD_INFO
    {
        public int nCount;
        public int nType;
        public int nIndex;
        /// <summary>
        /// Marks the slot empty: count 0, with type and index -1; the constructor applies this to
        /// every reward slot.
        /// </summary>
        public void Clear()
        {
            nCount = 0;
            nType = -1;
            nIndex = -1;
        }
    }

    public struct ST_TOURNAMENT_LEAGUE_USERINFO
    {
        public int	    nState;                                     // 유저가 참가 여부

        public long     nKakaoID;
        public string   strKakaoProfileURL;
        public string   strNickName;
        public int      nTeamIndex;
        public int      nTournamentValue;

        /// <summary>
        /// Resets the seat to empty values; nState goes to 1 rather than 0 or -1.
        /// </summary>
        public void Clear()
        {
            nState = 1;

            nKakaoID = -1;
            strKakaoProfileURL = string.Empty;
            strNickName = string.Empty;
            nTeamIndex = -1;
            nTournamentValue = 0;
        }
    }

    public class TournamentData
    {
        public int m_nState;
        public int m_nPreState;

        public int m_nLeagueType;           // 1주차~4주차

        public int m_nMyRank;               // 내가 참가한대회에서의 등수, 참여한 대회가 종료시 서버에 요청
        public int m_nMyUserInfoIndex;		// 내가 참가한 대회에서 나의 정보가 있는 인덱스
        public int m_nMyTournamentValue;	// 나의 토너먼트 점수

        public int m_nEventFlag;            // 이벤트 참여 여부 1:참여, 0:비참여

        public int m_nLeagueUserCount;      //참여한 유저 수

        public int[] m_nWeekVictoryCount = new int[(int)eWEEKLEAGEDATA.END];            // 각각 주차별 승리 횟수
        public ST_TOURNAMENT_LEAGUE_USERINFO[] m_stLeagueUserInfo = new ST_TOURNAMENT_LEAGUE_USERINFO[(int)LIMIT_COUNT.TOURNAMENT_COUNT];  // 모든 유저 정보(8명)

        // 서버에서 받는 정보의 저장 4주차들의 모든 정보
        public int[] m_nLeagueData = new int[15];

        public ST_REWARD_INFO[,] m_stWeekReward = new ST_REWARD_INFO[(int)eWEEKLEAGEDATA.END, (int)LIMIT_COUNT.WEEK_REWARD_COUNT];  // 주차별 보상, 1주차~4주차, 한주차당 7개의 일차
        public ST_REWARD_INFO[] m_stWinReward = new ST_REWARD_INFO[(int)eWEEKLEAGEDATA.END];                    // 주차별 승리 보상
        public ST_REWARD_INFO[] m_stWinBonusReward = new ST_REWARD_INFO[(int)eWEEKLEAGEDATA.END];               // 주차별 승리 보너스

        public int[] m_nLeagueJoinGuny = new int[(int)eWEEKLEAGEDATA.END];                                   // 주차별 참가금액
        public int[] m_nLeagueMaxTotalRating = new int[(int)eWEEKLEAGEDATA.END];

        //singleton 생성
        private static TournamentData pInstance = null;

        /// <summary>
        /// Reward tables are cleared here rather than in InitData, so InitData can reset league
        /// state without wiping rewards already read by the load methods.
        /// </summary>
        private TournamentData()
        {
            int i = 0;
            int j = 0;
            
            InitData();

            for (i = 0; i < (int)eWEEKLEAGEDATA.END; i++)
            {
                for (j = 0; j < (int)LIMIT_COUNT.WEEK_REWARD_COUNT; j++)
                {
                    m_stWeekReward[i, j].Clear();
                }
                m_stWinReward[i].Clear();
                m_stWinBonusReward[i].Clear();
            }
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object afterwards.
        /// </summary>
        public static TournamentData GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new TournamentData();
            }
            return pInstance;
        }

        /// <summary>
        /// Resets state, rank, user slots and the 15 league data values; it leaves the reward
        /// tables, join costs and rating limits as they are.
        /// </summary>
        public void InitData()
        {
            int i = 0;

            m_nPreState = -1;
            m_nState = -1;
            m_nLeagueType = -1;

            // Only these four named weeks are reset here.
            m_nWeekVictoryCount[(int)eWEEKLEAGEDATA.FIRST] = 0;
            m_nWeekVictoryCount[(int)eWEEKLEAGEDATA.SECOND] = 0;
            m_nWeekVictoryCount[(int)eWEEKLEAGEDATA.THIRD] = 0;
            m_nWeekVictoryCount[(int)eWEEKLEAGEDATA.FORTH] = 0;

            m_nMyRank = -1;
            m_nMyUserInfoIndex = -1;
            m_nMyTournamentValue = 0;

            m_nEventFlag = 0;
            m_nLeagueUserCount = 0;
            
            for (i = 0; i < (int)LIMIT_COUNT.TOURNAMENT_COUNT; i++)
            {
                m_stLeagueUserInfo[i].Clear();
            }

            // The bound 15 matches the m_nLeagueData allocation, so the two must change together.
            for (i = 0; i < 15; i++)
            {
                m_nLeagueData[i] = -1;
            }
        }

        /// <summary>
        /// Reads the weekly reward table from file id 44, or from the asset tournament_reward. The
        /// layout is a 2-byte record count followed by 11-byte records: a week byte, a day byte, a
        /// type byte, a 4-byte index and a 4-byte count. A missing file leaves the table unchanged.
        /// </summary>
        public void loadWeekReward()
        {
            byte[] arrData = null;

            int nDataOffset = 0;
            int i = 0;
            int nTotalCount = 0;

            int nWeekId = 0;                                                        // 몇주차인지
            int nWeekRewardDay = 0;                                                 // 일차

            ST_REWARD_INFO stWeekRewardTemp = new ST_REWARD_INFO();
            stWeekRewardTemp.Clear();

            arrData = File_Mgr.FileManager.GetInstance().File_Load(44);

            if (arrData == null) {
                arrData = File_Mgr.FileManager.GetInstance().File_Load("tournament_reward");
            }

            if (arrData == null)
            {
                return;
            }

            nDataOffset = 0;
            nTotalCount = Util.Utility.GetInstance().ByteToShort(arrData, nDataOffset);
            nDataOffset += 2;

            for (i = 0; i < nTotalCount; i++)
            {
                stWeekRewardTemp.Clear();
                nWeekId = arrData[nDataOffset];
                nDataOffset += 1;
                nWeekRewardDay = arrData[nDataOffset];
                nDataOffset += 1;

                stWeekRewardTemp.nType = arrData[nDataOffset];                  
                nDataOffset += 1;
                stWeekRewardTemp.nIndex = Util.Utility.GetInstance().ByteToInt(arrData, nDataOffset);       
                nDataOffset += 4;
                stWeekRewardTemp.nCount = Util.Utility.GetInstance().ByteToInt(arrData, nDataOffset);       
                nDataOffset += 4;

                // Days are 1-based in the file, so week 2, day 1 lands in m_stWeekReward[2, 0]. A
                // week at or beyond eWEEKLEAGEDATA.END, or a day of 0 or above WEEK_REWARD_COUNT,
                // throws IndexOutOfRangeException.
                m_stWeekReward[nWeekId, nWeekRewardDay - 1] = stWeekRewardTemp;

            }

            // Zeroes the buffer once parsing is done, then drops the reference.
            System.Array.Clear(arrData, 0, arrData.Length);
            arrData = null;
        }

        /// <summary>
        /// Reads per-week entry rules and win rewards from file id 45, or from the asset
        /// tournament_join. Each record is 27 bytes: a week byte, a 4-byte rating limit and a
        /// 4-byte join cost, then two 9-byte rewards (type byte, 4-byte index, 4-byte count) for
        /// the win and the win bonus. A later record for the same week overwrites an earlier one.
        /// </summary>
        public void loadWinReward()
        {
            byte[] arrData = null;
            int nTotalCount = 0;
            int nDataOffset = 0;
            int i = 0;
            int nMaxTotalRating = 0;
            int nGuny = 0;

            int nWeekId = 0;
            ST_REWARD_INFO stWinRewardTemp = new ST_REWARD_INFO();
            ST_REWARD_INFO stWinBonusRewardTemp = new ST_REWARD_INFO();

            arrData = File_Mgr.FileManager.GetInstance().File_Load(45);

            if (arrData == null) {
                arrData = File_Mgr.FileManager.GetInstance().File_Load("tournament_join");
            }

            if (arrData == null)
            {
                return;
            }

            nDataOffset = 0;
            nTotalCount = Util.Utility.GetInstance().ByteToShort(arrData, nDataOffset);                   
            nDataOffset += 2;

            for (i = 0; i < nTotalCount; i++)
            {
                stWinRewardTemp.Clear();

                nWeekId = arrData[nDataOffset];                                                     //주차
                nDataOffset += 1;
                nMaxTotalRating = Util.Utility.GetInstance().ByteToInt(arrData, nDataOffset);       //토너먼트 참가자격
                nDataOffset += 4;
                nGuny = Util.Utility.GetInstance().ByteToInt(arrData, nDataOffset);                 //토너먼트 참가비
                nDataOffset += 4;

                stWinRewardTemp.nType = arrData[nDataOffset];
                nDataOffset += 1;
                stWinRewardTemp.nIndex = Util.Utility.GetInstance().ByteToInt(arrData, nDataOffset);
                nDataOffset += 4;
                stWinRewardTemp.nCount = Util.Utility.GetInstance().ByteToInt(arrData, nDataOffset);
                nDataOffset += 4;

                // The bonus temp is not cleared per record, but all three of its fields are
                // overwritten each time.
                stWinBonusRewardTemp.nType = arrData[nDataOffset];
                nDataOffset += 1;
                stWinBonusRewardTemp.nIndex = Util.Utility.GetInstance().ByteToInt(arrData, nDataOffset);
                nDataOffset += 4;
                stWinBonusRewardTemp.nCount = Util.Utility.GetInstance().ByteToInt(arrData, nDataOffset);
                nDataOffset += 4;

                m_nLeagueMaxTotalRating[nWeekId] = nMaxTotalRating;
                m_nLeagueJoinGuny[nWeekId] = nGuny;

                m_stWinReward[nWeekId] = stWinRewardTemp;
                m_stWinBonusReward[nWeekId] = stWinBonusRewardTemp;
            }

            System.Array.Clear(arrData,0, arrData.Length);
            arrData = null;
        }
        
        public int getState()
        {
            return m_nState;
        }

        /// <summary>
        /// Saves the current state as the previous one before storing the new value, so after
        /// setState(3) and then setState(5), getPreState returns 3.
        /// </summary>
        public void setState( int _nState )
        {
            m_nPreState = m_nState;
            m_nState = _nState;
        }

        public int getPreState()
        {
            return m_nPreState;
        }
        
        /// <summary>
        /// _nType indexes the week array directly; values outside 0 to END-1 throw.
        /// </summary>
        public int getWeekVictoryCount( int _nType )
        {
            return m_nWeekVictoryCount[ _nType ];
        }
        public void setWeekVictoryCount( int _nType, int _nCount )
        {
            m_nWeekVictoryCount[ _nType ] = _nCount;
        }
    }
}
