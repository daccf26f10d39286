/*
 * Keeps one shared, lazily created instance that carries card-battle scene state between callers:
 * team info, the home/away flag, scores, pitcher and batter numbers, item slots, chat settings,
 * weather and random values passed in from outside. Fields are public and most setters only
 * assign, so every caller going through GetInstance reads and writes the same values. The
 * fixed-size arrays are allocated when the instance is built and are not reallocated here, so
 * callers must keep indexes inside those sizes.
 */
namespace Data_Base 
{
	using UnityEngine;

	//------------------------------------------------------------
	///
	/// @class	CardSceneDirector
	///
	public class CardSceneDirector
    {
        /// <summary>
        /// Sets the length of m_stRankTarget when an instance is constructed. Because this static
        /// is writable, changing it after GetInstance has run leaves the existing array at its old
        /// size.
        /// </summary>
        public static int RANK_TARGET_MAX = 5;              // CardScene String Data의 RankTarget의 한 세트 갯수

        private static CardSceneDirector	pInstance;
		public TeamInfo								m_stAway;
		public TeamInfo								m_stHome;
        public stRANKTARGET[]                       m_stRankTarget = new stRANKTARGET[RANK_TARGET_MAX];
		
		public BatterInfo							m_stScoutBatterInfo;		
		
		public EnumList.eCARDBATTLE_GAME	m_eCardBattleGameType;		
		
		public int									m_chattype;				// 채팅SDK에 사용되는 방타입
		public int									message_height;			// 채팅HUD에 사용되는 메시지 HUD높이
		public int									skipinning;				// 경기 스킵 IN넘버

		public int									m_nStadium;				
		public int									m_nMyScore;
		public int									m_nRivalScore;
		public int									m_nPitNum;
		public int									m_nBatNum;
        public int                                  m_nBatSaveNum;          // 대타 타자의 저장용 변수
		public int[]								m_nGambleItemSlot               = new int[2];
		public int                                  m_nGambleItemRepurchase;

		public int									m_nBastScore;
								
		public int									m_nGameSceneSize;
		public int[]								m_nItem                         = new int[4];

		public int									m_nFriendBattleindex;

		public int									m_nScoutBatterIndex;

		public int									m_nDelFrameIndex;

		public int									m_nWinPitcherIndex;
		public int									m_nLosePitcherIndex;
		public int									m_nSavePitcherIndex;

		/// <summary>
		/// Two rows of five entries, so the first index accepts 0 or 1 and the second accepts 0 to
		/// 4.
		/// </summary>
		public int[,]								m_nHoldPitcherIndex = new int[2, 5];

		public int								    m_nMultiPlayJoinCount;	//p2p 참가회수				




		public bool									m_bHome;
		public bool[]								m_bEquipItemEquip               = new bool[4];

		public int[]								m_nEquipItemCount               = new int[4];	

		public string								m_szMyNickName;
		public string								m_szRivalNickName;
		public string								m_szRivalProfileName;

        // 게이트에서 받아온 날씨
        public int                                  m_nWeather;                        // 경기장 날씨 상태
        public int                                  m_nCardBattleRandVal;
        
        // 홈런레이스 랜덤값
        public int                                  m_nHomeRunRaceRandVal;

		public bool									m_bFriendBattle;



        // 승리수에 의한 구슬 증가량
        public int                                  m_nCountJoinChance;

        // 승리수에 의한 게임머니 증가량
        public int                                  m_nCountMultiVictories;

        // 승리수 증가로 추가된 게임머니량
        public int                                  m_nAddGunyMultiVictories;

		public CardSceneDirector()
		{
			
		}

		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards, so
		/// values set through it persist until they are overwritten.
		/// </summary>
		public static CardSceneDirector GetInstance()
		{
			if ( pInstance == null )
			{
				pInstance = new CardSceneDirector();	
			}
			
			return pInstance;
		}			
		
		public void setScoutBatterIndex(int nIndex)
		{
			m_nScoutBatterIndex = nIndex;
		}		
		
		public void setCountCardBattleVictories(int nCount)
		{
			// Stores the count in m_nCountMultiVictories, so readers must look there rather than
			// for a card-battle field.
			m_nCountMultiVictories = nCount;
		}

		/// <summary>
		/// nIndex must be 0 to 3, the length of m_bEquipItemEquip; any other value throws
		/// IndexOutOfRangeException.
		/// </summary>
		public bool isHomeRunRaceEquipItemEquip(int nIndex)
		{
			return m_bEquipItemEquip[nIndex];
		}

		public void clearHomeRunRaceEquipItemEquip(int nIndex)
		{
			// Resets only the flag; the matching m_nEquipItemCount entry keeps its value.
			m_bEquipItemEquip[nIndex] = false;
		}

        public void setCardBattleRandomValue(int _nRandVal)
        {
            m_nCardBattleRandVal = _nRandVal;
        }

        public void setHomeRunRaceRandomValue(int _nRandVal)
        {
            m_nHomeRunRaceRandVal = _nRandVal;
        }

        public void setWeather(int nWeather)
        {
            m_nWeather = nWeather;
        }
	}

}
