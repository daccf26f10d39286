/*
 * Keeps the one shared store of card tables, teams and owned cards, created on the first
 * GetInstance call. The tables are keyed by card index and are never handed out directly by the
 * lookups, which return copies. The overloads taking a HavePlayerInfo then lay the owned card's
 * level, grade, state and gear on that copy. DB_Insert_HavePlayer appends an owned card and marks
 * it in the book arrays by the player's sidx, which the book readers check later. SetBookYear must
 * run after the tables are filled, since it sets START_YEAR, NOW_YEAR and the year-by-team grid
 * that isBookYear and GetBookYear read.
 */
using UnityEngine;
using System.Collections.Generic;

using Util;
using EnumList;

namespace Data_Base
{
	/// <summary>
	/// The core of PlayerData: the singleton, the card tables loaded by TableDataLoad, the teams
	/// built from them, the owned-card list and the start-up lists the loaders fill.
	/// </summary>
	public partial class PlayerData
	{
		private static PlayerData pInstance = null;

		/// <summary>
		/// Creates the instance on the first call and returns that same one afterwards.
		/// </summary>
		public static PlayerData GetInstance()
		{
			if (pInstance == null)
				pInstance = new PlayerData();
			return pInstance;
		}

		/// <summary>
		/// The first and last season of the card book. SetBookYear sets them from the card tables.
		/// </summary>
		public static int START_YEAR = 1982;
		/// <summary>
		/// Static, so every caller shares them, and they keep their old values when SetBookYear
		/// finds no cards.
		/// </summary>
		public static int NOW_YEAR = 1982;

		// Record slots of BatterInfo.m_Record / PitcherInfo.m_Record that PennantData reads for a goal: this game's
		// block (1), where the match's Add_record counts the game. A batter's hits by bases (1B, 2B, 3B, home run),
		// grounded into a double play, stolen bases; a pitcher's saves, complete games, strikeouts.
		public enum eBatterRecord { OneHomerun = BAT_RECORD.MAX + BAT_RECORD.H1B, TwoHomerun = BAT_RECORD.MAX + BAT_RECORD.H2B, ThreeHomerun = BAT_RECORD.MAX + BAT_RECORD.H3B, ITHomerun = BAT_RECORD.MAX + BAT_RECORD.HR, DoublePlay = BAT_RECORD.MAX + BAT_RECORD.GIDP, Holding = BAT_RECORD.MAX + BAT_RECORD.SB }
		public enum ePitcherRecord { Save = PIT_RECORD.MAX + PIT_RECORD.SV, Firkog = PIT_RECORD.MAX + PIT_RECORD.CG, window = PIT_RECORD.MAX + PIT_RECORD.K }
		public enum ePlayer_Batter { Count = 15 }
		public enum ePlayer_Pitcher { Count = 10 }

		// 카드 테이블 (TableDataLoad)
		private Dictionary<int, BatterInfo> m_dicBatterTable = new Dictionary<int, BatterInfo>();
		private Dictionary<int, PitcherInfo> m_dicPitcherTable = new Dictionary<int, PitcherInfo>();
		private Dictionary<int, StaffInfo> m_dicStaffTable = new Dictionary<int, StaffInfo>();
		private Dictionary<int, CheerInfo> m_dicCheerTable = new Dictionary<int, CheerInfo>();
		private Dictionary<int, PlayerInfo> m_dicNameTable = new Dictionary<int, PlayerInfo>();
		/// <summary>
		/// Searched by GetBallTypeByIndex on both ball number and stat.
		/// </summary>
		private List<pitchingBalltype> m_listBallType = new List<pitchingBalltype>();

		public bool m_bLoad = false;

		// 보유 선수
		public stHAVEPLAYER m_stHavePlayer;
		public BatterInfo[] m_tblBI_copy = null;
		public HavePlayerInfo[] m_haveBI_copy = null;

		// 팀
		public TeamInfo[] m_BasicTeam = new TeamInfo[0];
		public TeamInfo[] m_SingleTeam = new TeamInfo[0];
		public TeamInfo[] m_LeagueTeam = new TeamInfo[0];
		public TeamInfo m_RivalTeam = new TeamInfo();
		public TeamInfo m_OtherTeam = new TeamInfo();
		/// <summary>
		/// Shared empty team that GetMyLeagueTeam returns when the league list does not cover the
		/// user's team index.
		/// </summary>
		private TeamInfo m_NoTeam = new TeamInfo();
		public stTEAM_ABILITY[] m_TeamAbility = new stTEAM_ABILITY[0];
		public stHITTING[] m_Hitting_ball_type = new stHITTING[0];
		public ExpainInfoTable m_tblEX = new ExpainInfoTable();

		// 세트덱
		public byte[] m_pSetDeckData = null;
		public List<stSETDECKDATA> m_SetDeckList = new List<stSETDECKDATA>();
		public stSetDeckUniform m_stSetDeckUniform;

		// 잠재력
		public byte[] m_pPotenData = null;
		public stPOTENIALTYPE[] m_stPotenial = new stPOTENIALTYPE[0];

		// 커스텀 / 도감
		public stCUSTOM_YEAR[] m_stCustomYear = new stCUSTOM_YEAR[50];
		public int m_nCustomTeamCount = 0;
		public List<stCustomData> m_CustomData = new List<stCustomData>();
		public List<stCustomData> m_CustomEquipData = new List<stCustomData>();
		/// <summary>
		/// Book marks indexed by a card's player sidx, with '1' meaning owned; filled by
		/// DB_Insert_HavePlayer and read by GetMarkingHavePlayer.
		/// </summary>
		public char[] m_nCheckBat = new char[1500];
		public char[] m_nCheckPit = new char[1500];
		/// <summary>
		/// Same layout for cards raised to their maximum level, read by GetMarkingMaxPlayer.
		/// </summary>
		public char[] batLevelMax = new char[1500];
		public char[] pitLevelMax = new char[1500];
		public int[] m_nBookRewardList = new int[1000];
		public int[] m_BookYear = new int[0];
		public int[] m_BookYearTeamCount = new int[0];
		/// <summary>
		/// Rows are years counted from START_YEAR and columns the teams with cards that year;
		/// filled by SetBookYear.
		/// </summary>
		public int[,] m_nCheckYear = new int[0, 0];
		public int bookYearCount = 0;
		public int bookTeamCount = 0;
		public int m_nCollectionHaveCount = 0;
		private List<stCOLLECTION> m_listCollection = new List<stCOLLECTION>();

		// 이벤트 카드
		public List<stEVENT_CARD_DATA> m_stEventCardData = new List<stEVENT_CARD_DATA>();
		public List<stEVENT_CARD_DATA> m_stEventCardDataTable = new List<stEVENT_CARD_DATA>();
		public int m_nPopupEventBook = 0;
		public List<int> m_nPopupEventBookList = new List<int>();
		public bool[] m_nPopupSetDeckList = new bool[4];
		public bool m_nPopupTrio = false;
		public Dictionary<int, int> m_MissionPopupDic = new Dictionary<int, int>();

		// 시작 테이블 목록
		public List<stMIX_SCORE> m_MixScore = new List<stMIX_SCORE>();
		public List<stSINGLE_MISSION> m_SingleMi = new List<stSINGLE_MISSION>();
		public List<stSINGLE_REWARD_DATA> m_stSingleRewardData = new List<stSINGLE_REWARD_DATA>();
		public List<stSEASON_REWARD_DATA> m_stSeasonRewardData = new List<stSEASON_REWARD_DATA>();
		public List<stCHALLENGE> m_ChallengeStageList = new List<stCHALLENGE>();
		public List<int> m_ChallengePageCount = new List<int>();
		public List<int> m_ChallengePageIndex = new List<int>();
		public int m_nTotalCountChallengeStars = 0;
		public List<stLevelUpData> m_LevelDataList = new List<stLevelUpData>();
		public List<stLevelUpData2> m_LevelDataList2 = new List<stLevelUpData2>();
		public List<stCardGradebaseScore> m_CardGradeBaseScore = new List<stCardGradebaseScore>();
		public List<stCardGrade_Info> m_CardGrade_info = new List<stCardGrade_Info>();
		public List<stLEAGUE_SORT> m_LeagueSortList = new List<stLEAGUE_SORT>();
		public List<stSocial_VisitTime> m_stSocial_VisitTimeList = new List<stSocial_VisitTime>();
		public List<ST_GOLDENGLOVE_REWARD_LIST> m_GoldenGloveList = new List<ST_GOLDENGLOVE_REWARD_LIST>();
		public List<ST_EQUIP_LIST> m_stAllEquipList = new List<ST_EQUIP_LIST>();
		public List<stSTADIUM_LEVELUP> m_stStadiumLevelUpList = new List<stSTADIUM_LEVELUP>();
		public List<stKAKAO_INVITE_DATA> m_stKakao_Invite_data = new List<stKAKAO_INVITE_DATA>();
		public List<stSOCIAL_ITEM> m_stSocialItem = new List<stSOCIAL_ITEM>();
		public List<stTABLE_LEAGUE_REWARD> m_LeagueRewardList = new List<stTABLE_LEAGUE_REWARD>();
		public stTABLE_LEAGUE_REWARD m_stTableLeagueReward;
		public List<stAttendData> m_AttendData = new List<stAttendData>();
		public List<int> m_PromoCard = new List<int>();
		public stFacebookUserData m_stFacebookUserData;

		// 중간 목표
		public List<stMiddlePurpose> m_stMiddlePurpose = new List<stMiddlePurpose>();
		public List<stMiddlePurposeData> m_stMiddlePurposeData = new List<stMiddlePurposeData>();
		public List<stMiddlePurpose> m_stMiddlePurposeReward = new List<stMiddlePurpose>();

		// 장비
		public Dictionary<int, stEquip_table> m_dicEquipTable = new Dictionary<int, stEquip_table>();
		public Dictionary<int, stEquip_Price> m_dicEquipPriceTable = new Dictionary<int, stEquip_Price>();
		public Dictionary<int, stEquip_Evolution> m_dicEquipEvolution = new Dictionary<int, stEquip_Evolution>();
		private List<stEquip_Set> m_listEquipSet = new List<stEquip_Set>();

		// 싱글 스킵 / 자동 진행 캐시 [난이도, 경기]
		public int[,] m_nSingleSkipCash = new int[0, 0];
		public int[,] m_nSingleAutoCash = new int[0, 0];

		// 강화 실패 확률
		public int stadiumLevelFailValue = -1;
		public int changeTeamFailValue = -1;
		public int[] battleModeSkillFailValue = null;
		public int[] homerunmodeFailValue = null;
		public bool recvBattleUpgradeFail = false;
		public bool recvHomerunUpgradeFail = false;

		public ClubManager clubMgr = null;

		private List<stLEVEL_UP_PRESENT> m_listLevelUpPresent = new List<stLEVEL_UP_PRESENT>();
		private List<stLEVEL_UP_PRESENT> m_listHonorLevelUpPresent = new List<stLEVEL_UP_PRESENT>();
		private List<stCHALLENGE_STAR_REWARD> m_listChallengeStarReward = new List<stCHALLENGE_STAR_REWARD>();

		public PlayerData()
		{
			// The owned-card list and the per-year custom slots start cleared, so the first insert
			// finds them ready.
			m_stHavePlayer.Clear();
			for (int i = 0; i < m_stCustomYear.Length; i++)
				m_stCustomYear[i].Clear();
			m_stSetDeckUniform.Clear();
			m_stTableLeagueReward.Clear();
			m_stFacebookUserData.Clear();
			// 상대가 아직 없을 때 메뉴 캐릭터가 입는 팀 (MenuPitcher/MenuBatter 가 비어 있는 라이벌 대신 읽는다): 빈 카드
			for (int i = 0; i < m_OtherTeam.m_tblBI.Length; i++)
				m_OtherTeam.SetBatter(i, new BatterInfo());
			for (int i = 0; i < m_OtherTeam.m_tblPI.Length; i++)
				m_OtherTeam.SetPitcher(i, new PitcherInfo());
		}

		#region 카드 조회
		/// <summary>
		/// A copy of the batter card with this index from the card table, or null when the table has
		/// no such card.
		/// </summary>
		public BatterInfo GetBatterByIndex(int _index)
		{
			BatterInfo pBat;
			if (!m_dicBatterTable.TryGetValue(_index, out pBat))
				return null;
			// Clone copies the fields but shares the arrays, so the three potential arrays are
			// cloned to keep edits off the table card.
			BatterInfo copy = (BatterInfo)pBat.Clone();
			copy.potential = (int[])pBat.potential.Clone();
			copy.potential_type = (int[])pBat.potential_type.Clone();
			copy.potential_value = (int[])pBat.potential_value.Clone();
			copy.g_level = new stDATAINT();
			// A table copy of a batter always starts at level 0 with no gear; owned-card values
			// come from the overload below.
			Utility.G_SetInt(copy.g_level, 0);
			copy.m_equipData_new = new EquipmenetData();
			copy.m_equipData_new.Clear();
			return copy;
		}

		/// <summary>
		/// The table card with the owned card's serial, level, grade, state and gear applied.
		/// </summary>
		public BatterInfo GetBatterByIndex(int _index, HavePlayerInfo _have)
		{
			BatterInfo pBat = GetBatterByIndex(_index);
			if (pBat == null)
				return null;
			pBat.serial_idx = _have.serial_idx;
			pBat.state = _have.state;
			Utility.G_SetInt(pBat.g_level, _have.level);
			pBat.potential_select = _have.potential_select;
			pBat.scout = _have.scout;
			pBat.maxLevel = _have.maxLevel;
			// A grade of 0 in the owned record keeps the table grade; any higher grade replaces
			// it.
			if (_have.grade > 0) pBat.grade = _have.grade;
			pBat.nextGrade = _have.nextGrade;
			pBat.maxGrade = _have.MaxGrade;
			pBat.exp = _have.exp;
			pBat.position2_enable = _have.position2_enable;
			pBat.addPersent = _have.addPersent;
			pBat.bLockCard = _have.bLockCard;
			// Gear slots come from the owned record; without one the copy keeps its cleared gear.
			SetHaveEquip(pBat.m_equipData_new, _have);
			return pBat;
		}

		public PitcherInfo GetPitcherByIndex(int _index)
		{
			PitcherInfo pPit;
			if (!m_dicPitcherTable.TryGetValue(_index, out pPit))
				return null;
			// Copy gives the pitcher its own arrays and empty gear but keeps the table card's
			// level value, unlike the batter lookup, which resets level to 0.
			return pPit.Copy();
		}

		public PitcherInfo GetPitcherByIndex(int _index, HavePlayerInfo _have)
		{
			PitcherInfo pPit = GetPitcherByIndex(_index);
			if (pPit == null)
				return null;
			pPit.serial_idx = _have.serial_idx;
			pPit.state = _have.state;
			Utility.G_SetInt(pPit.g_level, _have.level);
			pPit.potential_select = _have.potential_select;
			pPit.scout = _have.scout;
			pPit.maxLevel = _have.maxLevel;
			if (_have.grade > 0) pPit.grade = _have.grade;
			pPit.nextGrade = _have.nextGrade;
			pPit.maxGrade = _have.MaxGrade;
			pPit.exp = _have.exp;
			pPit.position2_enable = _have.position2_enable;
			pPit.addPersent = _have.addPersent;
			pPit.bLockCard = _have.bLockCard;
			// Stamina is copied only over the slots both arrays have, so a shorter or longer saved
			// array cannot run past the card's.
			if (_have.current_stamina != null)
			{
				for (int i = 0; i < _have.current_stamina.Length && i < pPit.current_stamina.Length; i++)
					pPit.current_stamina[i] = _have.current_stamina[i];
			}
			SetHaveEquip(pPit.m_equipData_new, _have);
			return pPit;
		}

		public StaffInfo GetStaffByIndex(int _index)
		{
			StaffInfo pStaff;
			if (!m_dicStaffTable.TryGetValue(_index, out pStaff))
				return null;
			// The shallow copy shares arrays, so the two leadership arrays are cloned here.
			StaffInfo copy = ShallowCopy(pStaff);
			copy.leadership = (int[])pStaff.leadership.Clone();
			copy.leadership_enable = (bool[])pStaff.leadership_enable.Clone();
			return copy;
		}

		public StaffInfo GetStaffByIndex(int _index, HavePlayerInfo _have)
		{
			StaffInfo pStaff = GetStaffByIndex(_index);
			if (pStaff == null)
				return null;
			pStaff.serial_idx = _have.serial_idx;
			pStaff.state = _have.state;
			pStaff.level = _have.level;
			if (_have.grade > 0) pStaff.grade = _have.grade;
			pStaff.bLockCard = _have.bLockCard;
			// leadership_enable comes from the owned record over the shorter length; without one
			// the table's flags stay.
			if (_have.leadership_enable != null)
			{
				for (int i = 0; i < _have.leadership_enable.Length && i < pStaff.leadership_enable.Length; i++)
					pStaff.leadership_enable[i] = _have.leadership_enable[i];
			}
			return pStaff;
		}

		public CheerInfo GetCheerByIndex(int _index)
		{
			CheerInfo pCheer;
			if (!m_dicCheerTable.TryGetValue(_index, out pCheer))
				return null;
			CheerInfo copy = ShallowCopy(pCheer);
			copy.ballidx = (int[])pCheer.ballidx.Clone();
			copy.ballstat = (int[])pCheer.ballstat.Clone();
			return copy;
		}

		public CheerInfo GetCheerByIndex(int _index, HavePlayerInfo _have)
		{
			CheerInfo pCheer = GetCheerByIndex(_index);
			if (pCheer == null)
				return null;
			// A cheer card takes only serial, state, grade and lock from the owned record.
			pCheer.serial_idx = _have.serial_idx;
			pCheer.state = _have.state;
			if (_have.grade > 0) pCheer.grade = _have.grade;
			pCheer.bLockCard = _have.bLockCard;
			return pCheer;
		}

		/// <summary>
		/// Reflection reaches object's protected MemberwiseClone, so one helper can copy any card
		/// class.
		/// </summary>
		private static readonly System.Reflection.MethodInfo s_memberwiseClone =
			typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		// 테이블 카드의 얕은 복사 (배열은 호출한 쪽에서 따로 복사한다)
		private static T ShallowCopy<T>(T _src) where T : class
		{
			return (T)s_memberwiseClone.Invoke(_src, null);
		}

		/// <summary>
		/// Copies gear index and serial pair by pair up to the shorter of the owned and card
		/// arrays; the serial array is read at the same positions as the index array.
		/// </summary>
		private void SetHaveEquip(EquipmenetData _equip, HavePlayerInfo _have)
		{
			if (_have.equip_Index == null)
				return;
			for (int i = 0; i < _have.equip_Index.Length && i < _equip.nIndex.Length; i++)
			{
				_equip.nIndex[i] = _have.equip_Index[i];
				_equip.serial[i] = _have.equip_serial[i];
			}
		}

		/// <summary>
		/// 구종 테이블에서 구종 번호와 스탯이 같은 행. 없으면 빈 구종.
		/// </summary>
		public pitchingBalltype GetBallTypeByIndex(short _idx, short _stat)
		{
			for (int i = 0; i < m_listBallType.Count; i++)
			{
				// The first row matching both ball number and stat wins; the same ball number at
				// another stat is a different row.
				if (m_listBallType[i].idx == _idx && m_listBallType[i].stat == _stat)
					return m_listBallType[i];
			}
			pitchingBalltype empty = new pitchingBalltype();
			empty.Clear();
			return empty;
		}
		#endregion

		#region 팀
		/// <summary>
		/// 유저의 팀: 리그 팀 목록에서 유저의 팀 번호(UserInfo nTeamIdx) 자리의 팀.
		/// </summary>
		public TeamInfo GetMyLeagueTeam()
		{
			// nTeamIdx is used as a position in m_LeagueTeam.
			int idx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
			// 리그 표를 읽기 전에는 빈 팀 (선수 없음)
			if (m_LeagueTeam == null || idx < 0 || idx >= m_LeagueTeam.Length)
				return m_NoTeam;
			return m_LeagueTeam[idx];
		}

		/// <summary>
		/// 두 세트덱 능력치 합 (파워, 컨택, 스피드, 송구, 수비).
		/// </summary>
		public int setDeck_Sum(TeamInfo _team)
		{
			int sum = 0;
			setDeckInfo[] deck = _team.Get_SetDeck();
			for (int i = 0; i < deck.Length; i++)
			{
				// Slots with idx 0 or below are empty decks and add nothing.
				if (deck[i].idx <= 0)
					continue;
				sum += deck[i].pow + deck[i].con + deck[i].spd + deck[i].thro + deck[i].def;
			}
			return sum;
		}

		/// <summary>
		/// 내 팀 타자 중 종합 능력치가 가장 높은 타자의 카드 인덱스.
		/// </summary>
		public int GetMyTeamBest_Bat()
		{
			TeamInfo team = GetMyLeagueTeam();
			int best = -1;
			// Starting at float.MinValue lets even a negative total win; with no batters the
			// result stays -1.
			float bestRating = float.MinValue;
			for (int i = 0; i < team.m_tblBI.Length; i++)
			{
				if (team.m_tblBI[i] == null)
					continue;
				float[] rating = team.m_tblBI[i].get_TotalRating();
				float total = 0;
				for (int j = 0; j < rating.Length; j++)
					total += rating[j];
				// Strict > keeps the first batter of equal totals. Example: totals 300, 320, 320
				// pick the second batter's Index.
				if (total > bestRating)
				{
					bestRating = total;
					best = team.m_tblBI[i].Index;
				}
			}
			return best;
		}
		#endregion

		#region 보유 선수
		/// <summary>
		/// 보유 카드 목록 끝에 새 카드를 넣는다. 슬롯이 다 찼으면 넣지 않는다.
		/// </summary>
		public void DB_Insert_HavePlayer(long nSerialIdx, int nIndex, int nType, int nState, int nLevel, bool bLock = false)
		{
			// A list that was never cleared is set up here before its length is read.
			if (m_stHavePlayer.m_HPInfo == null)
				m_stHavePlayer.Clear();
			// When every slot is used the card is dropped without notice, so count never passes
			// the array length.
			if (m_stHavePlayer.count >= m_stHavePlayer.m_HPInfo.Length)
				return;

			HavePlayerInfo stHP = new HavePlayerInfo();
			stHP.Clear();
			stHP.serial_idx = nSerialIdx;
			stHP.idx = nIndex;
			stHP.type = nType;
			stHP.state = nState;
			stHP.level = nLevel;
			stHP.bLockCard = bLock;

			switch ((PLAYER_TYPE)nType)
			{
			case PLAYER_TYPE.BATTER:
				{
					BatterInfo pBat = GetBatterByIndex(nIndex);
					// Grade, level cap and next grade start from the table card; a card missing
					// from the table keeps the cleared defaults.
					if (pBat != null) { stHP.grade = pBat.grade; stHP.maxLevel = pBat.maxLevel; stHP.nextGrade = pBat.nextGrade; stHP.MaxGrade = pBat.maxGrade; }
					int nMark = BookMark(nType, nIndex);
					// The book mark goes at the player's sidx, not the card index, and only when
					// that falls inside the mark array.
					if (nMark >= 0 && nMark < m_nCheckBat.Length) m_nCheckBat[nMark] = '1';
				}
				break;
			case PLAYER_TYPE.PITCHER:
				{
					PitcherInfo pPit = GetPitcherByIndex(nIndex);
					// A new pitcher also starts with the table card's current stamina in slot 1.
					if (pPit != null) { stHP.grade = pPit.grade; stHP.maxLevel = pPit.maxLevel; stHP.nextGrade = pPit.nextGrade; stHP.MaxGrade = pPit.maxGrade; stHP.current_stamina[1] = pPit.current_stamina[1]; }
					int nMark = BookMark(nType, nIndex);
					if (nMark >= 0 && nMark < m_nCheckPit.Length) m_nCheckPit[nMark] = '1';
				}
				break;
			case PLAYER_TYPE.COACH:
				{
					// Coaches and cheer cards take only the grade and set no book mark.
					StaffInfo pStaff = GetStaffByIndex(nIndex);
					if (pStaff != null) stHP.grade = pStaff.grade;
				}
				break;
			case PLAYER_TYPE.CHEER:
				{
					CheerInfo pCheer = GetCheerByIndex(nIndex);
					if (pCheer != null) stHP.grade = pCheer.grade;
				}
				break;
			}

			// Appended at count, so owned cards stay in insert order.
			m_stHavePlayer.m_HPInfo[m_stHavePlayer.count] = stHP;
			m_stHavePlayer.count++;
		}
		#endregion

		#region 도감
		/// <summary>
		/// 카드 테이블에서 연도별 팀 목록을 만든다. m_nCheckYear[연도 - START_YEAR, 칸] 은 그 해에 카드가 있는
		/// 팀의 DB 인덱스 (없으면 0).
		/// </summary>
		public void SetBookYear()
		{
			// SortedDictionary keeps years ascending, so m_BookYear and the grid rows come out
			// oldest first.
			SortedDictionary<int, List<int>> yearTeams = new SortedDictionary<int, List<int>>();
			foreach (BatterInfo pBat in m_dicBatterTable.Values)
				AddBookYearTeam(yearTeams, pBat.year, pBat.team);
			foreach (PitcherInfo pPit in m_dicPitcherTable.Values)
				AddBookYearTeam(yearTeams, pPit.year, pPit.team);

			// With no cards the grids are emptied and the counters zeroed, while START_YEAR and
			// NOW_YEAR keep their previous values.
			if (yearTeams.Count == 0)
			{
				m_BookYear = new int[0];
				m_BookYearTeamCount = new int[0];
				m_nCheckYear = new int[0, 0];
				bookYearCount = 0;
				bookTeamCount = 0;
				return;
			}

			int first = int.MaxValue, last = int.MinValue, maxTeam = 0;
			foreach (KeyValuePair<int, List<int>> kv in yearTeams)
			{
				if (kv.Key < first) first = kv.Key;
				if (kv.Key > last) last = kv.Key;
				if (kv.Value.Count > maxTeam) maxTeam = kv.Value.Count;
			}
			START_YEAR = first;
			NOW_YEAR = last;
			// The row count spans every year from first to last, including years without cards.
			// Example: teams 1 and 2 in 1982 and team 3 in 1984 give bookYearCount 3 and
			// bookTeamCount 2. They also give m_BookYear {1982, 1984}, m_BookYearTeamCount {2, 0,
			// 1} and rows {1, 2}, {0, 0}, {3, 0}.
			bookYearCount = last - first + 1;
			bookTeamCount = maxTeam;
			// m_BookYear lists only years that have cards, so it can be shorter than
			// bookYearCount.
			m_BookYear = new int[yearTeams.Count];
			m_BookYearTeamCount = new int[bookYearCount];
			m_nCheckYear = new int[bookYearCount, bookTeamCount];

			int n = 0;
			foreach (KeyValuePair<int, List<int>> kv in yearTeams)
			{
				m_BookYear[n++] = kv.Key;
				m_BookYearTeamCount[kv.Key - first] = kv.Value.Count;
				for (int j = 0; j < kv.Value.Count; j++)
					m_nCheckYear[kv.Key - first, j] = kv.Value[j];
			}
		}

		private void AddBookYearTeam(SortedDictionary<int, List<int>> _yearTeams, int _year, int _team)
		{
			// A year or team of 0 or below is skipped, which keeps 0 free as the empty-cell mark
			// in m_nCheckYear.
			if (_year <= 0 || _team <= 0)
				return;
			List<int> teams;
			if (!_yearTeams.TryGetValue(_year, out teams))
			{
				teams = new List<int>();
				_yearTeams.Add(_year, teams);
			}
			// A team is listed once per year, however many of its cards share that year.
			if (!teams.Contains(_team))
				teams.Add(_team);
		}

		/// <summary>
		/// m_nCheckYear 행 번호(START_YEAR 부터)의 해에 도감 카드가 있는지.
		/// </summary>
		public bool isBookYear(int _row)
		{
			// _row is a year minus START_YEAR; gap years inside the range read false because their
			// team count is 0.
			if (_row < 0 || _row >= bookYearCount)
				return false;
			return m_BookYearTeamCount[_row] > 0;
		}

		/// <summary>
		/// 이 팀(DB 인덱스)의 카드가 있는 연도 목록, 오래된 해부터.
		/// </summary>
		public List<int> GetBookYear(int _team)
		{
			List<int> years = new List<int>();
			for (int k = 0; k < bookYearCount; k++)
			{
				for (int j = 0; j < bookTeamCount; j++)
				{
					// The zero test keeps empty cells from matching a team of 0, and break adds
					// each year at most once.
					if (m_nCheckYear[k, j] != 0 && m_nCheckYear[k, j] == _team)
					{
						years.Add(START_YEAR + k);
						break;
					}
				}
			}
			return years;
		}

		/// <summary>
		/// 그 해 그 팀의 타자와 투수 카드를 도감 목록으로 모은다 (등급, 인덱스 순).
		/// </summary>
		public void SetCollectionSort(int _year, int _team)
		{
			m_listCollection.Clear();
			m_nCollectionHaveCount = 0;

			foreach (BatterInfo pBat in m_dicBatterTable.Values)
			{
				if (pBat.year != _year || pBat.team != _team)
					continue;
				stCOLLECTION st = new stCOLLECTION();
				st.Clear();
				st.nType = (int)PLAYER_TYPE.BATTER;
				st.nYear = pBat.year;
				st.nTeam = pBat.team;
				st.nGrade = pBat.grade;
				st.nIndex = pBat.Index;
				st.nPos = pBat.position1;
				// The entry holds the table card itself, not a copy, so any edit through it
				// changes the table.
				st.pBat = pBat;
				m_listCollection.Add(st);
			}
			foreach (PitcherInfo pPit in m_dicPitcherTable.Values)
			{
				if (pPit.year != _year || pPit.team != _team)
					continue;
				stCOLLECTION st = new stCOLLECTION();
				st.Clear();
				st.nType = (int)PLAYER_TYPE.PITCHER;
				st.nYear = pPit.year;
				st.nTeam = pPit.team;
				st.nGrade = pPit.grade;
				st.nIndex = pPit.Index;
				st.nPos = pPit.position1;
				st.pPit = pPit;
				m_listCollection.Add(st);
			}
			// Higher grade first, then lower index first. Example: grades 5, 5, 3 with indices 20,
			// 10, 30 sort as index 10, 20, 30.
			m_listCollection.Sort((a, b) => a.nGrade != b.nGrade ? b.nGrade.CompareTo(a.nGrade) : a.nIndex.CompareTo(b.nIndex));

			for (int i = 0; i < m_listCollection.Count; i++)
			{
				// m_nCollectionHaveCount counts the listed cards the user has ever owned, by their
				// book marks.
				if (GetMarkingHavePlayer(m_listCollection[i].nType, m_listCollection[i].nIndex))
					m_nCollectionHaveCount++;
			}
		}

		public List<stCOLLECTION> GetCollection()
		{
			// Returns the live list, which the next SetCollectionSort clears and refills.
			return m_listCollection;
		}

		/// <summary>
		/// 도감 표시 칸: 카드 번호(200001 …)가 아니라 그 카드 선수의 sidx (표시 배열은 1500 칸). 표에 없는 카드는 -1.
		/// </summary>
		private int BookMark(int _type, int _index)
		{
			// Pitcher cards map through the pitcher table, every other type through the batter
			// table.
			if (_type == (int)PLAYER_TYPE.PITCHER)
			{
				PitcherInfo pPit;
				return m_dicPitcherTable.TryGetValue(_index, out pPit) ? pPit.sidx : -1;
			}
			BatterInfo pBat;
			return m_dicBatterTable.TryGetValue(_index, out pBat) ? pBat.sidx : -1;
		}

		/// <summary>
		/// 이 카드를 가진 적이 있는지 (m_nCheckBat / m_nCheckPit 표시).
		/// </summary>
		public bool GetMarkingHavePlayer(int _type, int _index)
		{
			char[] check = _type == (int)PLAYER_TYPE.PITCHER ? m_nCheckPit : m_nCheckBat;
			// The card index is turned into the player's sidx first, so all cards of one player
			// share one mark.
			_index = BookMark(_type, _index);
			if (_index < 0 || _index >= check.Length)
				return false;
			return check[_index] == '1';
		}

		/// <summary>
		/// 이 카드를 최대 레벨까지 올린 적이 있는지.
		/// </summary>
		public bool GetMarkingMaxPlayer(int _type, int _index)
		{
			char[] check = _type == (int)PLAYER_TYPE.PITCHER ? pitLevelMax : batLevelMax;
			_index = BookMark(_type, _index);
			if (_index < 0 || _index >= check.Length)
				return false;
			return check[_index] == '1';
		}

		/// <summary>
		/// 그 해 그 팀의 도감 보상을 이미 받았는지 (book_idx = year * 1000 + team).
		/// </summary>
		public bool GetCollectionReward(int _year, int _team)
		{
			// Example: year 1995 and team 3 give key 1995003.
			return m_listBookReward.Contains(_year * 1000 + _team);
		}
		#endregion

		#region 장비
		/// <summary>
		/// 착용 장비의 등급과 팀으로 맞는 장비 세트. 없으면 index 0 인 빈 세트.
		/// </summary>
		public stEquip_Set CheckEquipSet(int _type, int _grade, int[] _teamList)
		{
			for (int i = 0; i < m_listEquipSet.Count; i++)
			{
				stEquip_Set set = m_listEquipSet[i];
				// A set fits when its type matches, its grade is at most the gear grade, and one
				// of its non-zero teams appears in _teamList. The first such set in list order
				// wins.
				if (set.type != _type || set.grade > _grade)
					continue;
				bool bTeam = false;
				for (int j = 0; j < set.team.Length && !bTeam; j++)
				{
					for (int k = 0; k < _teamList.Length; k++)
					{
						if (set.team[j] != 0 && set.team[j] == _teamList[k])
						{
							bTeam = true;
							break;
						}
					}
				}
				if (bTeam)
					return set;
			}
			stEquip_Set none = new stEquip_Set();
			none.Clear();
			return none;
		}
		#endregion

		#region 보상
		public stLEVEL_UP_PRESENT GetLevelUpPresent(int _level)
		{
			// The reward tables are loaded before each read.
			LoadRewardTables();
			return FindPresent(m_listLevelUpPresent, _level);
		}

		public stLEVEL_UP_PRESENT GetHonorLevelUpPresent(int _level)
		{
			LoadRewardTables();
			return FindPresent(m_listHonorLevelUpPresent, _level);
		}

		private stLEVEL_UP_PRESENT FindPresent(List<stLEVEL_UP_PRESENT> _list, int _level)
		{
			// Levels count from 1, so level 1 reads entry 0; 0 or a level past the list gives a
			// cleared present.
			if (_level >= 1 && _level <= _list.Count)
				return _list[_level - 1];
			stLEVEL_UP_PRESENT none = new stLEVEL_UP_PRESENT();
			none.Clear();
			return none;
		}

		public List<stCHALLENGE_STAR_REWARD> GetChallengeStarReward()
		{
			LoadRewardTables();
			return m_listChallengeStarReward;
		}

		/// <summary>
		/// m_LeagueRewardList 에서 게임 종류(리그 보상 테이블 번호)의 보상표를 m_stTableLeagueReward 로
		/// 고른다. 등급을 주면 그 등급 이하 행만 남긴다.
		/// </summary>
		public void SetLeagueReward(int _gameType, int _grade = -1)
		{
			LoadRewardTables();
			// The selection is cleared first, so a game type out of range leaves an empty table
			// rather than the previous one.
			m_stTableLeagueReward.Clear();
			if (_gameType < 0 || _gameType >= m_LeagueRewardList.Count)
				return;
			stTABLE_LEAGUE_REWARD src = m_LeagueRewardList[_gameType];
			int n = 0;
			for (int i = 0; i < src.length; i++)
			{
				// Rows ranked above the grade are dropped and the rest packed from slot 0.
				// Example: rank types 0, 1, 2 with grade 1 keep the first two, and length becomes
				// 2. A grade below 0 keeps every row.
				if (_grade >= 0 && src.rankType[i] > _grade)
					continue;
				m_stTableLeagueReward.type[n] = src.type[i];
				m_stTableLeagueReward.index[n] = src.index[i];
				m_stTableLeagueReward.count[n] = src.count[i];
				m_stTableLeagueReward.rankType[n] = src.rankType[i];
				m_stTableLeagueReward.min[n] = src.min[i];
				m_stTableLeagueReward.max[n] = src.max[i];
				n++;
			}
			m_stTableLeagueReward.length = n;
		}

		/// <summary>
		/// 이벤트 도감: 진행 중인 이벤트 카드를 모두 가졌는지.
		/// </summary>
		public bool GetEventBookCompleted()
		{
			// With no running event cards the book counts as not completed.
			if (m_stEventCardData.Count == 0)
				return false;
			for (int i = 0; i < m_stEventCardData.Count; i++)
			{
				int target = m_stEventCardData[i].targetIndex;
				// A target counts once it is marked in either the batter or the pitcher book.
				if (!GetMarkingHavePlayer((int)PLAYER_TYPE.BATTER, target) && !GetMarkingHavePlayer((int)PLAYER_TYPE.PITCHER, target))
					return false;
			}
			return true;
		}
		#endregion

		#region 세트덱
		/// <summary>
		/// m_SetDeckList 에서 이 세트덱 idx 의 위치, 없으면 -1.
		/// </summary>
		public int GetSetDeckIdx(int _idx)
		{
			for (int i = 0; i < m_SetDeckList.Count; i++)
			{
				// The first entry with this idx wins.
				if (m_SetDeckList[i].idx == _idx)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// 세트덱 이름. _type 0 은 선수 세트덱(번호 400 미만), 1 은 스탭 세트덱(400 이상)에서 찾고, 없으면 빈 글.
		/// </summary>
		public string GetSetDeckName(int _idx, int _type = 0)
		{
			int i = GetSetDeckIdx(_idx);
			// Type 0 needs idx below 400, and any other type needs 400 or above. Example: idx 405
			// asked for with type 0 gives an empty name.
			if (i < 0 || (_type == 0) != (m_SetDeckList[i].idx < 400))
				return string.Empty;
			return m_SetDeckList[i].name;
		}
		#endregion
	}
}
