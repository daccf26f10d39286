/*
 * Card_Utill is a singleton, created on first use, that holds the selection state shared by the
 * card screens: the enchant card with its material slots, the player pick, and the donation cards.
 * It also works out card figures: bar widths, NGUI grade colour codes, grade order, prices,
 * experience and stat labels. The screens fill m_stEnchantData. Get_LevelUpPrice, Get_Sum_MatExp
 * and Set_CardData read it, and Reflashed_PlayerData writes the server's answer back into the
 * batter or pitcher it holds. Table lookups scan PlayerData lists and return 0 when nothing
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;

using Data_Base;

namespace Util
{
	/// <summary>
	/// 카드 화면들이 함께 쓰는 선택 상태(강화, 선수 선택, 기부)와 카드 수치 계산.
	/// </summary>
	public class Card_Utill
	{
		/// <summary>
		/// Set by the first GetInstance. The constructor is public, so other instances hold their
		/// own separate state.
		/// </summary>
		private static Card_Utill pInstance = null;

		public static Card_Utill GetInstance()
		{
			if (pInstance == null)
				pInstance = new Card_Utill();
			return pInstance;
		}

		/// <summary>
		/// Sizes the slot array and every material, grade and evolution array that Clear allocates,
		/// and bounds the loop in Get_Sum_MatExp.
		/// </summary>
		public const int MAT_SLOT_MAX = 10;			// 강화 재료 칸
		public const int DONATION_MAX = 10;			// 클럽 기부 칸
		public const int STATE_BAR_WIDTH = 100;		// 능력치 막대의 가득 찬 너비

		/// <summary>
		/// 강화 화면의 상태: 강화할 카드(종류 nType, 카드), 재료 칸 시리얼(slot)과 재료 카드, 등급업/진화 재료, 다시 시도 정보.
		/// </summary>
		public struct ST_ENCHANT_DATA
		{
			/// <summary>
			/// Only PLAYER_TYPE.PITCHER picks the pitcher in EnchantGrade and EnchantLevel; any
			/// other value is read as a batter.
			/// </summary>
			public int nType;				// PLAYER_TYPE
			public long serial_idx;
			public int nSlot_idx;
			public bool bHave;
			public bool bDoubleClick;
			public BatterInfo batter;
			public PitcherInfo pitcher;
			public StaffInfo staff;
			public CheerInfo cheer;
			/// <summary>
			/// Serials of the chosen materials. Clear sets each one to -1, and Get_LevelUpPrice
			/// counts only entries above 0, so 0 also reads as empty.
			/// </summary>
			public long[] slot;
			public BatterInfo[] matBat;
			public PitcherInfo[] matPit;
			public StaffInfo[] matSttaf;
			public CheerInfo[] matCheer;
			public BatterInfo[] gradeBat;
			public PitcherInfo[] gradePit;
			public CheerInfo[] gradeCheer;
			public BatterInfo[] evolutionBat;
			public PitcherInfo[] evolutionPit;
			public CheerInfo[] evolutionCheer;
			public BatterInfo[] m_gradeRetryBat;
			public PitcherInfo[] m_gradeRetryPit;
			public int nRetryCnt;
			public int nRetryPriceType;
			public int[] nRetryPrice;
			public int[] nRetrySailPur;
			public long item_mercenary_index;
			public long item_poten_index;

			/// <summary>
			/// Clear changes the struct in place only when it is called on the stored field. It
			/// allocates new arrays, so any reference still held to the old arrays keeps the old
			/// contents.
			/// </summary>
			public void Clear()
			{
				nType = 0;
				serial_idx = 0;
				nSlot_idx = -1;
				bHave = false;
				bDoubleClick = false;
				batter = null;
				pitcher = null;
				staff = null;
				cheer = null;
				slot = new long[MAT_SLOT_MAX];
				for (int i = 0; i < MAT_SLOT_MAX; i++)
					slot[i] = -1;
				matBat = new BatterInfo[MAT_SLOT_MAX];
				matPit = new PitcherInfo[MAT_SLOT_MAX];
				matSttaf = new StaffInfo[MAT_SLOT_MAX];
				matCheer = new CheerInfo[MAT_SLOT_MAX];
				gradeBat = new BatterInfo[MAT_SLOT_MAX];
				gradePit = new PitcherInfo[MAT_SLOT_MAX];
				gradeCheer = new CheerInfo[MAT_SLOT_MAX];
				evolutionBat = new BatterInfo[MAT_SLOT_MAX];
				evolutionPit = new PitcherInfo[MAT_SLOT_MAX];
				evolutionCheer = new CheerInfo[MAT_SLOT_MAX];
				m_gradeRetryBat = new BatterInfo[3];	// 등급업 재시도: 주 카드와 재료 두 장
				m_gradeRetryPit = new PitcherInfo[3];
				nRetryCnt = 0;
				nRetryPriceType = 0;
				nRetryPrice = new int[2];
				nRetrySailPur = new int[2];
				item_mercenary_index = 0;
				item_poten_index = 0;
			}
		}

		/// <summary>
		/// After Clear, m_nSelect is -1 for no pick and m_nSelectTab is 0.
		/// </summary>
		public struct ST_SELECT_PLAYER_DATA
		{
			public TeamInfo m_TeamInfo;
			public long m_Serial_idx;
			public bool m_bHave;
			public int m_nSelect;
			public int m_nSelectTab;

			public void Clear()
			{
				m_TeamInfo = null;
				m_Serial_idx = 0;
				m_bHave = false;
				m_nSelect = -1;
				m_nSelectTab = 0;
			}
		}

		/// <summary>
		/// m_max is 0 in a default struct and becomes DONATION_MAX only after Clear.
		/// </summary>
		public struct ST_DONATION_PLAYER_DATA
		{
			public BatterInfo[] m_batter;
			public PitcherInfo[] m_pitcher;
			public int m_cardCount;
			public int m_max;

			public void Clear()
			{
				m_batter = new BatterInfo[DONATION_MAX];
				m_pitcher = new PitcherInfo[DONATION_MAX];
				m_cardCount = 0;
				m_max = DONATION_MAX;
			}
		}

		/// <summary>
		/// Has no Clear, and the constructor does not reset it, so m_cardCount starts at 0.
		/// </summary>
		public struct ST_DONATION_EQUIP_DATA
		{
			public int m_cardCount;
		}

		/// <summary>
		/// These are struct fields. Changing a scalar field on a local copy does not reach the
		/// singleton, while array elements do, because the copy shares the arrays.
		/// </summary>
		public ST_ENCHANT_DATA m_stEnchantData;
		public ST_SELECT_PLAYER_DATA m_stSelectPlayerData;
		public ST_DONATION_PLAYER_DATA m_stDonationPlayerData;
		public ST_DONATION_EQUIP_DATA m_stDonationEquipData;
		public int m_nSelectPlayerTab = 0;		// 선수 화면의 탭 (타자, 투수, 스탭)
		public int m_nTeamPage = 0;				// 팀 관리 화면의 페이지

		/// <summary>
		/// Prepares three of the four states. The equip donation state keeps its default values.
		/// </summary>
		public Card_Utill()
		{
			m_stEnchantData.Clear();
			m_stSelectPlayerData.Clear();
			m_stDonationPlayerData.Clear();
		}

		#region 막대와 색
		/// <summary>
		/// 능력치 막대의 너비: 값 / 최대값 만큼 STATE_BAR_WIDTH 를 채운다.
		/// </summary>
		public int GetCardState(int _value, int _max = 100)
		{
			// The guard avoids a division by zero. Integer maths truncates: value 33 and max 70
			// give 33*100/70 = 47. Value 150 and max 200 give 75, and a negative value gives 0.
			if (_max <= 0)
				return 0;
			return Mathf.Clamp(_value, 0, _max) * STATE_BAR_WIDTH / _max;
		}

		/// <summary>
		/// 너비 _width 인 막대를 능력치(100 이 가득)만큼 채운다. _bOver 면 100 을 넘어도 늘인다.
		/// </summary>
		public int GetCardState2(int _width, int _value, bool _bOver = false)
		{
			// With width 200 and value 130, the result is 200 when _bOver is false (capped at 100)
			// and 260 when it is true. A negative value always gives 0.
			int value = Mathf.Max(0, _bOver ? _value : Mathf.Min(_value, 100));
			return _width * value / 100;
		}

		// 등급 색 (NGUI 색 코드)
		public string GetTextColor(int _grade)
		{
			// Any grade outside these seven cases, NORMAL among them, falls to white.
			switch ((EnumList.eCARD_GRADE)_grade)
			{
			case EnumList.eCARD_GRADE.SPEACIAL: return "[5ee84a]";
			case EnumList.eCARD_GRADE.RARE: return "[3fa9ff]";
			case EnumList.eCARD_GRADE.ELITE: return "[c86cff]";
			case EnumList.eCARD_GRADE.CHANGEABLE: return "[ff9c3a]";
			case EnumList.eCARD_GRADE.PROMOTION: return "[ff5a5a]";
			case EnumList.eCARD_GRADE.LEGEND: return "[ffd200]";
			case EnumList.eCARD_GRADE.PLATINUM: return "[9ff0ff]";
			default: return "[ffffff]";
			}
		}

		public string GetConverTextColor(string _text, int _grade)
		{
			// "[-]" closes the NGUI colour tag. For example, ("5", RARE) gives "[3fa9ff]5[-]".
			return GetTextColor(_grade) + _text + "[-]";
		}

		/// <summary>
		/// CHANGEABLE and PROMOTION are not in this list, so Get_Grade_idx gives them 0, the same
		/// as NORMAL.
		/// </summary>
		private static readonly int[] s_gradeOrder = {
			(int)EnumList.eCARD_GRADE.NORMAL, (int)EnumList.eCARD_GRADE.SPEACIAL, (int)EnumList.eCARD_GRADE.RARE,
			(int)EnumList.eCARD_GRADE.ELITE, (int)EnumList.eCARD_GRADE.LEGEND, (int)EnumList.eCARD_GRADE.PLATINUM };

		// 등급의 순서 (보급형 0 … 플래티넘 5), 없으면 0
		public int Get_Grade_idx(int _grade)
		{
			// IndexOf returns -1 for a grade not in the list, and that becomes 0. For example,
			// LEGEND gives 4.
			int i = System.Array.IndexOf(s_gradeOrder, _grade);
			return i < 0 ? 0 : i;
		}

		/// <summary>
		/// 최대 등급이면 "MAX", 아니면 다음 등급의 이름색으로 쓴 다음 등급 번호.
		/// </summary>
		public string SetNextGrade(int _maxGrade, int _grade = 0)
		{
			// With _maxGrade 5 and _grade 3, the result is "4" wrapped in the colour of grade
			// value 4. With _grade 5 or more, the result is "MAX".
			if (_grade >= _maxGrade)
				return "MAX";
			return GetConverTextColor((_grade + 1).ToString(), _grade + 1);
		}

		// 팀 그래프: 그 칸 카드의 레벨 (0~7)
		public float CheckSideGraph(int _type, int _slot, TeamInfo _team)
		{
			// Batter and pitcher levels are stDATAINT values read through Utility.G_GetInt, while
			// the staff level is a plain int. An empty slot or an unknown _type gives 0.
			stDATAINT level = null;
			switch (_type)
			{
			case 0: if (_team.m_tblBI[_slot] != null) level = _team.m_tblBI[_slot].g_level; break;
			case 1: if (_team.m_tblPI[_slot] != null) level = _team.m_tblPI[_slot].g_level; break;
			case 2: return _team.m_tblSI[_slot] != null ? Mathf.Clamp(_team.m_tblSI[_slot].level, 0, 7) : 0;
			}
			return level == null ? 0 : Mathf.Clamp(Utility.G_GetInt(level), 0, 7);
		}
		#endregion

		#region 가격과 경험치
		/// <summary>
		/// 카드 등급 기본 점수 표(PlayerData.m_CardGradeBaseScore)의 _type 묶음에서 등급의 값.
		/// </summary>
		public long GetBaseScord(int _type, int _grade)
		{
			// Returns the price of the first group whose type matches and the first entry in it
			// with that grade, or 0. This file asks for type 2 (potential) and type 3 (level-up).
			List<PlayerData.stCardGradebaseScore> table = PlayerData.GetInstance().m_CardGradeBaseScore;
			for (int i = 0; i < table.Count; i++)
			{
				if (table[i].nType != _type)
					continue;
				for (int j = 0; j < table[i].stCardScore.Count; j++)
				{
					if (table[i].stCardScore[j].nGrade == _grade)
						return table[i].stCardScore[j].nPrice;
				}
			}
			return 0;
		}

		/// <summary>
		/// 잠재력 변경 가격 (레어는 파라미터의 가격). 값이 0 이면 "무료" 글.
		/// </summary>
		public string GetPotenPrice(int _grade, bool _bRare)
		{
			// A price of 0 or less, including a grade missing from the table, shows the text of
			// key CB_UiJoinBtn_text1 instead of a number.
			long price = _bRare ? Database.GetInstance().m_stParameter.stPriceParam.price_leadership_rare : GetBaseScord(2, _grade);
			if (price <= 0)
				return BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiJoinBtn_text1");
			return price.ToString();
		}

		// 등급의 최대 레벨: 레벨 표에 있는 그 등급의 가장 높은 레벨
		public int GetMaxLevel(int _grade)
		{
			// Returns 0 when the level table has no row for the grade.
			int max = 0;
			List<stLevelUpData2> list = PlayerData.GetInstance().m_LevelDataList2;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].grade == _grade && list[i].level > max)
					max = list[i].level;
			}
			return max;
		}

		public long GetNextExp(int _grade, int _level)
		{
			return PlayerData.GetInstance().GetLevelUpDataValue((EnumList.eCARD_GRADE)_grade, _level);
		}

		// 등급업에 필요한 재료 카드 수
		public int Get_MatCnt(int _grade)
		{
			List<PlayerData.stCardGrade_Info> list = PlayerData.GetInstance().m_CardGrade_info;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].grade == _grade)
					return list[i].matCnt;
			}
			return 0;
		}

		private int EnchantGrade()
		{
			// A missing card gives grade 0, and Get_LevelUpPrice then looks up grade 0.
			if (m_stEnchantData.nType == (int)EnumList.PLAYER_TYPE.PITCHER)
				return m_stEnchantData.pitcher != null ? m_stEnchantData.pitcher.grade : 0;
			return m_stEnchantData.batter != null ? m_stEnchantData.batter.grade : 0;
		}

		private int EnchantLevel()
		{
			if (m_stEnchantData.nType == (int)EnumList.PLAYER_TYPE.PITCHER)
				return m_stEnchantData.pitcher != null ? Utility.G_GetInt(m_stEnchantData.pitcher.g_level) : 0;
			return m_stEnchantData.batter != null ? Utility.G_GetInt(m_stEnchantData.batter.g_level) : 0;
		}

		// 레벨업 가격: 강화할 카드 등급의 가격 × 고른 재료 수
		public long Get_LevelUpPrice()
		{
			// Example: a base price of 500 with three slots above 0 gives 1500. Only the slot
			// serials are counted, not the material arrays.
			int count = 0;
			for (int i = 0; i < m_stEnchantData.slot.Length; i++)
				if (m_stEnchantData.slot[i] > 0) count++;
			return GetBaseScord(3, EnchantGrade()) * count;
		}

		/// <summary>
		/// 고른 재료 카드가 주는 경험치 합: 재료 등급의 합성 점수와 재료가 가진 경험치.
		/// </summary>
		public long Get_Sum_MatExp()
		{
			// Batter and pitcher materials add their own exp on top of the grade's mix score;
			// staff and cheer materials add only the score. Example: two batter materials whose
			// grade scores 100 each, with exp 20 and 0, give 220.
			PlayerData pd = PlayerData.GetInstance();
			long sum = 0;
			for (int i = 0; i < MAT_SLOT_MAX; i++)
			{
				if (m_stEnchantData.matBat[i] != null) sum += pd.GetMixBaseScore(m_stEnchantData.matBat[i].grade) + m_stEnchantData.matBat[i].exp;
				if (m_stEnchantData.matPit[i] != null) sum += pd.GetMixBaseScore(m_stEnchantData.matPit[i].grade) + m_stEnchantData.matPit[i].exp;
				if (m_stEnchantData.matSttaf[i] != null) sum += pd.GetMixBaseScore(m_stEnchantData.matSttaf[i].grade);
				if (m_stEnchantData.matCheer[i] != null) sum += pd.GetMixBaseScore(m_stEnchantData.matCheer[i].grade);
			}
			return sum;
		}

		// 강화할 카드의 [등급, 레벨]
		public void Set_CardData(int[] _data)
		{
			// _data needs at least two elements. Grade goes to index 0 and level to index 1, and
			// each is 0 when there is no card.
			_data[0] = EnchantGrade();
			_data[1] = EnchantLevel();
		}

		/// <summary>
		/// 서버 응답 뒤 강화한 카드(0 타자, 1 투수)의 레벨, 최대 레벨, 경험치, 잠재력 선택, 관찰력을 고친다.
		/// </summary>
		public void Reflashed_PlayerData(int _type, int _level, int _maxLevel, long _exp, int _potenSelect, int _scout)
		{
			// Writes into the card objects held by m_stEnchantData. Nothing changes for a _type
			// other than 0 or 1 or when that card is null. The level goes through G_SetInt like
			// the other stDATAINT fields.
			if (_type == 0 && m_stEnchantData.batter != null)
			{
				Utility.G_SetInt(m_stEnchantData.batter.g_level, _level);
				m_stEnchantData.batter.maxLevel = _maxLevel;
				m_stEnchantData.batter.exp = _exp;
				m_stEnchantData.batter.potential_select = _potenSelect;
				m_stEnchantData.batter.scout = _scout;
			}
			else if (_type == 1 && m_stEnchantData.pitcher != null)
			{
				Utility.G_SetInt(m_stEnchantData.pitcher.g_level, _level);
				m_stEnchantData.pitcher.maxLevel = _maxLevel;
				m_stEnchantData.pitcher.exp = _exp;
				m_stEnchantData.pitcher.potential_select = _potenSelect;
				m_stEnchantData.pitcher.scout = _scout;
			}
		}
		#endregion

		#region 능력치 글
		/// <summary>
		/// Each label is skipped when its array is null, too short or has a null entry. The stat is
		/// cut to an int and prefixed with _color, with no closing tag.
		/// </summary>
		private static void SetStateLabel(UILabel[] _value, UILabel[] _name, int _i, string _key, float _state, string _color)
		{
			if (_value != null && _i < _value.Length && _value[_i] != null)
				_value[_i].text = _color + ((int)_state).ToString();
			if (_name != null && _i < _name.Length && _name[_i] != null)
				_name[_i].text = BpTextResourceManager.GetInstance().GetStringWithKey(_key);
		}

		/// <summary>
		/// 카드 능력치(타자: 파워, 컨택, 스피드, 수비, 송구 / 투수: 제구, 체력, 구종)를 라벨에 쓴다.
		/// _bTotal 이면 레벨과 잠재력을 더한 값, _color 가 있으면 그 색으로.
		/// </summary>
		public void Get_Stete_Color(UILabel[] _value, UILabel[] _name, BatterInfo _bat, PitcherInfo _pit = null, bool _bTotal = false, string _color = "")
		{
			if (_bat != null)
			{
				// When both cards are given, only the batter is written.
				SetStateLabel(_value, _name, 0, "BATTER_STATE_NAME_0", _bTotal ? _bat.get_TotalPower(null, -1, false, true) : _bat.pow, _color);
				SetStateLabel(_value, _name, 1, "BATTER_STATE_NAME_1", _bTotal ? _bat.get_TotalContact(null, -1, false, true) : _bat.con, _color);
				SetStateLabel(_value, _name, 2, "BATTER_STATE_NAME_2", _bTotal ? _bat.get_TotalSpeed(-1, true) : _bat.spd, _color);
				SetStateLabel(_value, _name, 3, "BATTER_STATE_NAME_3", _bTotal ? _bat.get_TotalFielding(-1, true) : _bat.def, _color);
				SetStateLabel(_value, _name, 4, "BATTER_STATE_NAME_4", _bTotal ? _bat.get_TotalThrowing(-1, true) : _bat.thro, _color);
			}
			else if (_pit != null)
			{
				SetStateLabel(_value, _name, 0, "PITCHER_STATE_NAME_0", _bTotal ? _pit.Get_TotalControl(-1, true) : _pit.cont, _color);
				SetStateLabel(_value, _name, 1, "PITCHER_STATE_NAME_1", _bTotal ? _pit.get_sta() : _pit.sta, _color);
				// Pitch labels start at index 2, so at most three pitches are shown, whatever
				// balltype_count is.
				for (int i = 0; i < _pit.balltype_count && i + 2 < 5; i++)
				{
					if (_value != null && i + 2 < _value.Length && _value[i + 2] != null)
						_value[i + 2].text = _color + ((int)(_bTotal ? _pit.get_BallPow(i, -1, true) : _pit.ball[i].stat)).ToString();
					if (_name != null && i + 2 < _name.Length && _name[i + 2] != null)
						_name[i + 2].text = _pit.ball[i].kor_name;
				}
			}
		}

		/// <summary>
		/// 내 카드 능력치: 카드 값에 더해지는 몫(레벨, 잠재력, 팀)이 있으면 초록으로 쓴다. _bTotal 이면 더한 값을 쓴다.
		/// </summary>
		public void Get_myState_Color(UILabel[] _value, UILabel[] _name, BatterInfo _bat, PitcherInfo _pit = null, bool _bTotal = false, bool _bBase = false)
		{
			if (_bat != null)
			{
				float[] card = { _bat.pow, _bat.con, _bat.spd, _bat.def, _bat.thro };
				float[] total = { _bat.get_pow(), _bat.get_con(), _bat.get_spd(), _bat.get_def(), _bat.get_thro() };
				string[] keys = { "BATTER_STATE_NAME_0", "BATTER_STATE_NAME_1", "BATTER_STATE_NAME_2", "BATTER_STATE_NAME_3", "BATTER_STATE_NAME_4" };
				// The total from the get_ methods is shown when _bTotal is set and _bBase is not;
				// otherwise the card value is shown. Example: pow 60 and get_pow 72 show
				// "[5ee84a]72" with _bTotal and "[5ee84a]60" without it. _bBase removes both the
				// total and the green.
				for (int i = 0; i < 5; i++)
					SetStateLabel(_value, _name, i, keys[i], _bBase || !_bTotal ? card[i] : total[i], total[i] > card[i] && !_bBase ? "[5ee84a]" : string.Empty);
			}
			else if (_pit != null)
			{
				// Control compares Get_TotalControl with cont, and stamina compares get_sta with
				// sta, using the same green rule as the batter stats.
				float cont = _pit.Get_TotalControl(-1, true);
				float sta = _pit.get_sta();
				SetStateLabel(_value, _name, 0, "PITCHER_STATE_NAME_0", _bBase || !_bTotal ? _pit.cont : cont, cont > _pit.cont && !_bBase ? "[5ee84a]" : string.Empty);
				SetStateLabel(_value, _name, 1, "PITCHER_STATE_NAME_1", _bBase || !_bTotal ? _pit.sta : sta, sta > _pit.sta && !_bBase ? "[5ee84a]" : string.Empty);
				for (int i = 0; i < _pit.balltype_count && i + 2 < 5; i++)
				{
					float pow = _pit.get_BallPow(i, -1, true);
					if (_value != null && i + 2 < _value.Length && _value[i + 2] != null)
						_value[i + 2].text = (pow > _pit.ball[i].stat && !_bBase ? "[5ee84a]" : string.Empty) + ((int)(_bBase || !_bTotal ? _pit.ball[i].stat : pow)).ToString();
					if (_name != null && i + 2 < _name.Length && _name[i + 2] != null)
						_name[i + 2].text = _pit.ball[i].kor_name;
				}
			}
		}
		#endregion

		#region 튜토리얼 / 이벤트
		// 튜토리얼에서 주는 두 타자 (PlayerData 의 튜토리얼 팀 표)
		public int Get_TutorialPlayer1()
		{
			// Returns 0 when the tutorial table has no first entry; Get_TutorialPlayer2 does the
			// same for the second.
			int[] team = PlayerData.GetInstance().m_nTutorialTeam;
			return team.Length > 0 ? team[0] : 0;
		}

		public int Get_TutorialPlayer2()
		{
			int[] team = PlayerData.GetInstance().m_nTutorialTeam;
			return team.Length > 1 ? team[1] : 0;
		}

		/// <summary>
		/// 이벤트 카드 목록을 이벤트 표에서 다시 만든다 (정렬 순서).
		/// </summary>
		public void Init_EventCard()
		{
			// The list is emptied and refilled from the table on each call, so repeated calls do
			// not duplicate cards. List.Sort is not stable, so cards with equal sort values may
			// come out in any order.
			PlayerData pd = PlayerData.GetInstance();
			pd.m_stEventCardData.Clear();
			pd.m_stEventCardData.AddRange(pd.m_stEventCardDataTable);
			pd.m_stEventCardData.Sort((a, b) => a.sort.CompareTo(b.sort));
		}
		#endregion
	}
}
