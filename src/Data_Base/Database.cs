/*
 * Singleton store for the game's static tables and local settings. Each DB_Load_ method reads one
 * tab-separated text asset through LoadTextTable and replaces its collection, and ToInt, ToFloat
 * and ToStr turn missing or bad cells into 0 or empty. Options, the play count and the read-notice
 * lists live in PlayerPrefs, with option keys built from the ST_OPTION field names by reflection.
 * The getters near the end read the lookups filled by the parameter loader and derive weather
 * multipliers, level stats, club experience bars and team ratings from them.
 */
using UnityEngine;
using System.Collections.Generic;

using Util;

namespace Data_Base
{
	/// <summary>
	/// 게임 테이블과 옵션. 테이블은 에셋 번들의 "c_dbfile/이름" 텍스트 표(탭으로 나눈 줄, # 줄은 설명)에서
	/// 읽고, 옵션과 읽은 공지 목록은 PlayerPrefs 에 둔다.
	/// </summary>
	public partial class Database
	{
		private static Database pInstance = null;

		/// <summary>
		/// Created lazily on the first call and shared by every caller after that, including the
		/// struct Clear methods that reach back into it.
		/// </summary>
		public static Database GetInstance()
		{
			if (pInstance == null)
				pInstance = new Database();
			return pInstance;
		}

		public const int HAVEPLAYER_MAX = 1000;
		public const int define_POST_MAX = 100;
		public const int NOTICE_MESSAGE_MAX = 20;
		/// <summary>
		/// Sizes the tutorial flag array, so it holds one flag for each eTUTORIAL value before MAX.
		/// </summary>
		public readonly int TUTO_TOTAL = (int)EnumList.eTUTORIAL.MAX;

		public bool m_bDataLoad = false;
		public bool m_isXmlTextRoad = false;
		public int m_DeviceScreenWidth = 0;
		public int m_DeviceScreenHeight = 0;

		public enum CARD_TYPE { BATTER, PITCHER, COACH, CHEER, TYPE_MAX }
		// eCARD_GRADE 의 빈 자리 7, 8 을 쓰는 특수 등급
		public enum PLAYER_GRADE { HAEDAI = 7, RAID = 8 }

		#region 구조체
		/// <summary>
		/// Every public field is saved under "Option_" plus its name by DB_Save_Option, so renaming
		/// a field makes the old saved value stop loading and the default take its place.
		/// </summary>
		public struct ST_OPTION
		{
			public int nBackSound;
			public int nEffectSound;
			public int nCheerSound;
			public int nQuality;
			public int nChanelIndex;
			public bool bAutoDefending;
			public bool bAutoRunning;
			public bool bPhotoPublic;
			public bool bWeather;
			public bool bVibration;
			public bool bPlayNameView;
			public bool bInGameChat;
			public bool bExplainVoice;
			public bool bGift;
			public bool bfriendExplore;
			public bool bShadow;
			public bool bScout;
			public bool bReset;
			public bool bPvPInvite;
			public bool bEvent;
			public bool bDof;
			public bool bCardMsg;
			public bool bBattle;
			public bool bMessage;

			public void Clear()
			{
				// The three volume settings start at 100, and every toggle starts on.
				nBackSound = 100;
				nEffectSound = 100;
				nCheerSound = 100;
				nQuality = 1;
				nChanelIndex = 0;
				bAutoDefending = true;
				bAutoRunning = true;
				bPhotoPublic = true;
				bWeather = true;
				bVibration = true;
				bPlayNameView = true;
				bInGameChat = true;
				bExplainVoice = true;
				bGift = true;
				bfriendExplore = true;
				bShadow = true;
				bScout = true;
				bReset = true;
				bPvPInvite = true;
				bEvent = true;
				bDof = true;
				bCardMsg = true;
				bBattle = true;
				bMessage = true;
			}
		}

		public struct ST_TUTORIAL
		{
			public bool[] bTutorialData;

			public void Clear()
			{
				bTutorialData = new bool[Database.GetInstance().TUTO_TOTAL];
			}
		}

		public struct ST_PARAMETER2
		{
			public float[] fValue;

			/// <summary>
			/// 파라미터2 표의 값으로 되돌린다.
			/// </summary>
			public void Clear()
			{
				// Copies the list into a new array, so later changes to m_listParameter2 do not
				// show up until Clear is called again.
				List<float> values = Database.GetInstance().m_listParameter2;
				fValue = values.ToArray();
			}
		}

		public struct ST_USEITEM_INFO
		{
			public int nIdx;
			public int nIcon;
			public string strName;
			public string strDesc;
			public int nCount;
			public int nSell;
		}

		public struct ST_EQUIPITEM_INFO
		{
			public int nIdx;
			public int nIcon;
			public string strName;
			public string strDesc;
		}

		public struct ST_GAMEPLAYCOUNT
		{
			public int nPlayCardBattle;
		}

		public struct ST_NOTICE
		{
			public int nIndex;
			public int nCarrierID;
			public int nMode;
			public string strURL;

			public void Clear()
			{
				nIndex = 0;
				nCarrierID = 0;
				nMode = 0;
				strURL = string.Empty;
			}
		}

		public struct ST_NOTICE_MESSAGE
		{
			public int nMode;
			public string strMessage;
		}

		public struct ST_NOTICE_MESSAGE_LIST
		{
			public int nCount;
			public ST_NOTICE_MESSAGE[] stNoticeMessage;

			public void Clear()
			{
				nCount = 0;
				// Always allocates exactly NOTICE_MESSAGE_MAX (20) slots; nCount says how many of
				// them are in use.
				stNoticeMessage = new ST_NOTICE_MESSAGE[NOTICE_MESSAGE_MAX];
			}
		}

		public struct ST_WRONGWARD
		{
			public string message;
			public int usestate;		// 2: 바꾸지 않고 막기만
		}

		public struct ST_LOADINGCARD
		{
			public int index;
			public string subtext;
		}

		public class EmblemData
		{
			public string spriteName;
			public int isAvaible;
			public int price;
		}

		public class ClubHouseLvData
		{
			public string desc;
		}

		public class ClubHouseLvTable
		{
			public int price;
		}

		public class ClubLevelUpData
		{
			public int grade;
			public string desc;
		}

		public class ClubLevelUpTable
		{
			public int level;
			public int accumulateExp;		// 이 레벨까지 모아야 하는 경험치 합
		}
		#endregion

		public ST_OPTION m_stOption;
		public ST_TUTORIAL m_stTutorial;
		public ST_PARAMETER2 m_stParameter2;
		public ST_GAMEPLAYCOUNT m_stGamePlayCount;
		public Dictionary<int, ST_USEITEM_INFO> m_stUseItemInfo = new Dictionary<int, ST_USEITEM_INFO>();
		public Dictionary<int, ST_EQUIPITEM_INFO> m_stEquipItemInfo = new Dictionary<int, ST_EQUIPITEM_INFO>();
		public List<ST_NOTICE> m_stNoticeList = new List<ST_NOTICE>();
		public ST_NOTICE_MESSAGE_LIST m_stNoticeMessageList;
		public List<ST_WRONGWARD> m_listworngward = new List<ST_WRONGWARD>();
		public List<ST_LOADINGCARD> m_listlodingcard = new List<ST_LOADINGCARD>();
		public List<PichingPathData> m_BallData = new List<PichingPathData>();

		public List<EmblemData> emblemData = new List<EmblemData>();
		public List<ClubHouseLvData> clubHouseLevelUpData = new List<ClubHouseLvData>();
		public List<ClubHouseLvTable> clubHouseLevelUpTable = new List<ClubHouseLvTable>();
		public List<ClubLevelUpData> clubLevelUpData = new List<ClubLevelUpData>();
		public List<ClubLevelUpData> clubUserLevelUpData = new List<ClubLevelUpData>();
		public List<ClubLevelUpTable> clubLevelUpTable = new List<ClubLevelUpTable>();
		public List<ClubLevelUpTable> clubUserLevelUpTable = new List<ClubLevelUpTable>();

		public int[] m_BattleSkillFail = new int[0];
		public float[] m_HomerunUpgradeFail = new float[0];
		public int[] m_StadiumLevelFail = new int[0];

		private List<float> m_listParameter2 = new List<float>();
		/// <summary>
		/// Keyed by match weather in the high 32 bits and player weather in the low 32 bits.
		/// </summary>
		private Dictionary<long, float> m_dicWeather = new Dictionary<long, float>();
		private Dictionary<int, float> m_dicCardgradeCons = new Dictionary<int, float>();
		private List<int> m_listMainLevelValue = new List<int>();
		private List<int> m_listSubLevelValue = new List<int>();
		private List<int> m_listReadNotice = new List<int>();
		private List<int> m_listReadTodayNotice = new List<int>();
		// 읽기만 하고 아직 이 클라이언트에서 보는 곳이 없는 표 (해킹 목록, 출석, 패키지 …)
		private Dictionary<string, List<string[]>> m_dicTable = new Dictionary<string, List<string[]>>();

		public Database()
		{
			// Clear 는 GetInstance 를 거치므로 여기서는 부르지 않고 바로 만든다.
			m_stOption.Clear();
			// Until the table loaders run, the constructor fills its fields directly: all tutorial
			// flags are false, fValue is an empty array, and the parameter struct is built from
			// the still-empty row list, so every number is zero and every array is empty.
			m_stTutorial.bTutorialData = new bool[TUTO_TOTAL];
			m_stParameter2.fValue = new float[0];
			m_stNoticeMessageList.Clear();
			m_stParameter = BuildParameter();
		}

		#region 표 읽기
		/// <summary>
		/// "c_dbfile/이름" 텍스트 표의 줄들. 빈 줄과 # 으로 시작하는 줄은 건너뛰고, 칸은 탭으로 나눈다.
		/// </summary>
		internal static List<string[]> LoadTextTable(string _name)
		{
			List<string[]> rows = new List<string[]>();
			// A missing asset gives an empty list, so each loader that uses it ends with an empty
			// collection rather than an error.
			TextAsset ta = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/" + _name);
			if (ta == null)
				return rows;
			string[] lines = ta.text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				// Removing the trailing carriage return lets files with CRLF line ends parse the
				// same as files with plain LF.
				string line = lines[i].TrimEnd('\r');
				// Only a # in the very first character marks a comment; a line that is blank or
				// holds only whitespace is skipped too.
				if (line.Trim().Length == 0 || line.StartsWith("#"))
					continue;
				rows.Add(line.Split('\t'));
			}
			return rows;
		}

		internal static int ToInt(string[] _row, int _col)
		{
			// A missing column or a cell that does not parse gives 0.
			int v = 0;
			if (_col < _row.Length)
				int.TryParse(_row[_col].Trim(), out v);
			return v;
		}

		internal static float ToFloat(string[] _row, int _col)
		{
			float v = 0;
			if (_col < _row.Length)
				float.TryParse(_row[_col].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v);
			return v;
		}

		internal static string ToStr(string[] _row, int _col)
		{
			// A literal backslash-n in a cell becomes a real line break; a missing column gives an
			// empty string.
			return _col < _row.Length ? _row[_col].Replace("\\n", "\n") : string.Empty;
		}

		private void LoadNamedTable(string _name)
		{
			// Loading the same name again replaces the earlier rows for that name.
			m_dicTable[_name] = LoadTextTable(_name);
		}
		#endregion

		#region 옵션 (PlayerPrefs)
		/// <summary>
		/// 옵션 필드마다 "Option_필드이름" 키로 읽는다. 저장된 적 없는 값은 기본값(Clear)으로 둔다.
		/// </summary>
		public void DB_Load_Option()
		{
			m_stOption.Clear();
			// The struct is boxed so the reflection writes change one object, which is then
			// unboxed back into m_stOption.
			object boxed = m_stOption;
			foreach (System.Reflection.FieldInfo f in typeof(ST_OPTION).GetFields())
			{
				string key = "Option_" + f.Name;
				// Keys that were never saved keep the defaults set by Clear above.
				if (!PlayerPrefs.HasKey(key))
					continue;
				int v = PlayerPrefs.GetInt(key);
				// Bools are stored as ints, and any nonzero value reads as true.
				if (f.FieldType == typeof(bool))
					f.SetValue(boxed, v != 0);
				else
					f.SetValue(boxed, v);
			}
			m_stOption = (ST_OPTION)boxed;
		}

		public void DB_Save_Option()
		{
			foreach (System.Reflection.FieldInfo f in typeof(ST_OPTION).GetFields())
			{
				object v = f.GetValue(m_stOption);
				// Stores a bool as 1 or 0 and an int as itself, which is the format DB_Load_Option
				// expects.
				PlayerPrefs.SetInt("Option_" + f.Name, v is bool ? ((bool)v ? 1 : 0) : (int)v);
			}
			PlayerPrefs.Save();
		}

		public void DB_Load_GamePlayCount()
		{
			m_stGamePlayCount.nPlayCardBattle = PlayerPrefs.GetInt("GamePlayCount_CardBattle", 0);
		}
		#endregion

		#region 공지
		public void DB_Set_Notice(int _index, ST_NOTICE _notice)
		{
			// Fills any gap with cleared entries first, so setting index 3 on an empty list adds
			// slots 0 to 2 as empty and then puts the notice at 3.
			while (m_stNoticeList.Count <= _index)
			{
				ST_NOTICE empty = new ST_NOTICE();
				empty.Clear();
				m_stNoticeList.Add(empty);
			}
			m_stNoticeList[_index] = _notice;
		}

		/// <summary>
		/// 보여 줄 공지 수. 목록에서 그 뒤의 옛 공지는 버린다.
		/// </summary>
		public void DB_Set_NoticeListMax(int _max)
		{
			// With 5 notices and _max 3, slots 3 and 4 are removed; a list that is already short
			// enough is left alone.
			if (m_stNoticeList.Count > _max)
				m_stNoticeList.RemoveRange(_max, m_stNoticeList.Count - _max);
		}

		private static List<int> LoadIntList(string _key)
		{
			List<int> list = new List<int>();
			string s = PlayerPrefs.GetString(_key, string.Empty);
			// Reads a comma-separated list and skips parts that do not parse, so an unset key
			// gives an empty list.
			foreach (string part in s.Split(','))
			{
				int v;
				if (int.TryParse(part, out v))
					list.Add(v);
			}
			return list;
		}

		// 다시 보지 않기로 한 공지
		public void DB_Load_ReadNoticeList()
		{
			m_listReadNotice = LoadIntList("ReadNoticeList");
		}

		// 오늘 하루 보지 않기로 한 공지
		public void DB_Load_ReadTodayNotice()
		{
			m_listReadTodayNotice = LoadIntList("ReadTodayNotice");
		}

		/// <summary>
		/// 오늘 하루 보지 않기 목록은 날짜가 바뀌면 비운다.
		/// </summary>
		public void DB_Check_ReadTodayNotice()
		{
			// Compares the device's local date; when it differs from the saved day, both the
			// in-memory list and the stored list are cleared and the new day is saved.
			string today = System.DateTime.Now.ToString("yyyyMMdd");
			if (PlayerPrefs.GetString("ReadTodayNoticeDate", string.Empty) != today)
			{
				m_listReadTodayNotice.Clear();
				PlayerPrefs.SetString("ReadTodayNotice", string.Empty);
				PlayerPrefs.SetString("ReadTodayNoticeDate", today);
				PlayerPrefs.Save();
			}
		}

		public bool DB_Is_ReadNoticeList(int _index)
		{
			return m_listReadNotice.Contains(_index);
		}

		public bool DB_Is_ReadTodayNotice(int _index)
		{
			return m_listReadTodayNotice.Contains(_index);
		}
		#endregion

		#region 아이템 표
		// 표 "equip_item": 번호, 아이콘, 이름, 설명
		public void DB_Load_DBInfoEquipItem()
		{
			m_stEquipItemInfo.Clear();
			foreach (string[] r in LoadTextTable("equip_item"))
			{
				ST_EQUIPITEM_INFO st = new ST_EQUIPITEM_INFO();
				st.nIdx = ToInt(r, 0);
				st.nIcon = ToInt(r, 1);
				st.strName = ToStr(r, 2);
				st.strDesc = ToStr(r, 3);
				// Keyed by item number, so a later row with the same number replaces the earlier
				// one.
				m_stEquipItemInfo[st.nIdx] = st;
			}
		}

		// 표 "use_item": 번호, 아이콘, 이름, 설명, 묶음 수, 판매가 (PlayerData.TableDataLoad 의 USE_ITEM)
		internal void DB_Load_UseItem()
		{
			m_stUseItemInfo.Clear();
			foreach (string[] r in LoadTextTable("use_item"))
			{
				ST_USEITEM_INFO st = new ST_USEITEM_INFO();
				st.nIdx = ToInt(r, 0);
				st.nIcon = ToInt(r, 1);
				st.strName = ToStr(r, 2);
				st.strDesc = ToStr(r, 3);
				st.nCount = ToInt(r, 4);
				st.nSell = ToInt(r, 5);
				m_stUseItemInfo[st.nIdx] = st;
			}
		}

		// 표 "wrongward": 금칙어, 처리 (2 면 막기만)
		public void DB_Load_Wrongward()
		{
			m_listworngward.Clear();
			foreach (string[] r in LoadTextTable("wrongward"))
			{
				ST_WRONGWARD st = new ST_WRONGWARD();
				st.message = ToStr(r, 0);
				st.usestate = ToInt(r, 1);
				// Rows with an empty word are dropped.
				if (st.message.Length > 0)
					m_listworngward.Add(st);
			}
		}

		// 표 "loadingcard": 타자 카드 번호, 로딩 화면 설명
		public void DB_Load_LoadingCard()
		{
			m_listlodingcard.Clear();
			foreach (string[] r in LoadTextTable("loadingcard"))
			{
				ST_LOADINGCARD st = new ST_LOADINGCARD();
				st.index = ToInt(r, 0);
				st.subtext = ToStr(r, 1);
				m_listlodingcard.Add(st);
			}
		}

		// 표 "upgrade_fail": 종류(battle/homerun/stadium), 레벨 순서의 실패 확률
		public void DB_Load_SkillUpgradeFail()
		{
			List<int> battle = new List<int>();
			List<float> homerun = new List<float>();
			List<int> stadium = new List<int>();
			foreach (string[] r in LoadTextTable("upgrade_fail"))
			{
				// Rows are sorted by their kind in column 0, and within each kind they keep their
				// file order as the level order; rows of any other kind are ignored.
				switch (ToStr(r, 0))
				{
				case "battle": battle.Add(ToInt(r, 1)); break;
				case "homerun": homerun.Add(ToFloat(r, 1)); break;
				case "stadium": stadium.Add(ToInt(r, 1)); break;
				}
			}
			m_BattleSkillFail = battle.ToArray();
			m_HomerunUpgradeFail = homerun.ToArray();
			m_StadiumLevelFail = stadium.ToArray();
		}

		public void DB_Load_DBInfoHackingList() { LoadNamedTable("hacking_list"); }
		public void DB_Load_DBInfoAttendCheck() { LoadNamedTable("attend_check"); }
		public void DB_Load_GoldenGloveRewardList() { LoadNamedTable("goldenglove_reward"); }
		public void DB_Load_GoldenGloveRewardListNormal() { LoadNamedTable("goldenglove_reward_normal"); }
		public void DB_Load_GoldenGloveRewardListEasy() { LoadNamedTable("goldenglove_reward_easy"); }
		public void DB_Load_InviteReset() { LoadNamedTable("invite_reset"); }
		public void DB_Load_GoldBox() { LoadNamedTable("goldbox"); }
		public void DB_Load_PurchasePackageList() { LoadNamedTable("purchase_package"); }
		public void DB_Load_ItemPackageList() { LoadNamedTable("item_package"); }
		public void DB_Load_PurchasePackageCancle() { LoadNamedTable("purchase_package_cancel"); }
		#endregion

		#region 클럽
		// 표 "club_emblem": 스프라이트, 사용 가능(1), 가격
		public void DB_Load_EmblemData()
		{
			emblemData.Clear();
			foreach (string[] r in LoadTextTable("club_emblem"))
			{
				EmblemData d = new EmblemData();
				d.spriteName = ToStr(r, 0);
				d.isAvaible = ToInt(r, 1);
				d.price = ToInt(r, 2);
				emblemData.Add(d);
			}
		}

		/// <summary>
		/// 엠블럼 번호는 1 부터 (표의 첫 줄이 1번).
		/// </summary>
		public EmblemData getEmblemData(int _index)
		{
			// Index 1 returns the first row, and 0 or anything past the row count returns null.
			if (_index < 1 || _index > emblemData.Count)
				return null;
			return emblemData[_index - 1];
		}

		public void SetEmblemTexture(UITexture _tex, int _index)
		{
			// An index below 1 falls back to emblem 1; nothing is drawn when the label texture or
			// that emblem is missing.
			EmblemData d = getEmblemData(_index < 1 ? 1 : _index);
			if (_tex == null || d == null)
				return;
			_tex.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + d.spriteName);
		}

		// 표 "club_house_levelup": 레벨, 설명
		public void DB_Load_ClubHouseLevelUpData()
		{
			clubHouseLevelUpData.Clear();
			foreach (string[] r in LoadTextTable("club_house_levelup"))
			{
				ClubHouseLvData d = new ClubHouseLvData();
				// Column 0 is not read, so a row's place in the list, not its level cell, decides
				// which level it stands for.
				d.desc = ToStr(r, 1);
				clubHouseLevelUpData.Add(d);
			}
		}

		// 표 "club_house_price": 레벨, 가격
		public void DB_Load_ClubHouseLevelUpTable()
		{
			clubHouseLevelUpTable.Clear();
			foreach (string[] r in LoadTextTable("club_house_price"))
			{
				ClubHouseLvTable d = new ClubHouseLvTable();
				d.price = ToInt(r, 1);
				clubHouseLevelUpTable.Add(d);
			}
		}

		private static List<ClubLevelUpData> LoadClubReward(string _name)
		{
			List<ClubLevelUpData> list = new List<ClubLevelUpData>();
			foreach (string[] r in LoadTextTable(_name))
			{
				ClubLevelUpData d = new ClubLevelUpData();
				d.grade = ToInt(r, 0);
				d.desc = ToStr(r, 1);
				list.Add(d);
			}
			return list;
		}

		private static List<ClubLevelUpTable> LoadClubExp(string _name)
		{
			List<ClubLevelUpTable> list = new List<ClubLevelUpTable>();
			foreach (string[] r in LoadTextTable(_name))
			{
				ClubLevelUpTable d = new ClubLevelUpTable();
				d.level = ToInt(r, 0);
				d.accumulateExp = ToInt(r, 1);
				list.Add(d);
			}
			return list;
		}

		// 표 "club_levelup" / "club_user_levelup": 레벨(등급), 보상 설명
		public void DB_Load_ClubLevelUpData() { clubLevelUpData = LoadClubReward("club_levelup"); }
		public void DB_Load_ClubUserLevelUpData() { clubUserLevelUpData = LoadClubReward("club_user_levelup"); }
		// 표 "club_exp" / "club_user_exp": 레벨(등급), 그 레벨까지의 누적 경험치
		public void DB_Load_ClubLevelUpTable() { clubLevelUpTable = LoadClubExp("club_exp"); }
		public void DB_Load_ClubUserLevelUpTable() { clubUserLevelUpTable = LoadClubExp("club_user_exp"); }

		/// <summary>
		/// 지금 레벨 안에서 모은 경험치 / 다음 레벨까지 필요한 경험치를 라벨에 쓰고, 막대 채움(0~1)을 돌려준다.
		/// </summary>
		private static float SetExpText(List<ClubLevelUpTable> _table, UILabel _label, string _format, int _level, int _exp)
		{
			// Finds the total experience needed to reach the current level and the next one; a
			// level missing from the table leaves its value at 0.
			int start = 0, next = 0;
			for (int i = 0; i < _table.Count; i++)
			{
				if (_table[i].level == _level) start = _table[i].accumulateExp;
				if (_table[i].level == _level + 1) next = _table[i].accumulateExp;
			}
			// When the next level is missing or needs no more than the current one, the bar shows
			// "MAX" and is full.
			bool bMax = next <= start;
			int have = _exp - start, need = next - start;
			if (_label != null)
				_label.text = bMax ? "MAX" : string.Format(_format, have, need);
			if (bMax)
				return 1f;
			// Example: level 1 at 100 and level 2 at 250 with exp 160 give have 60 and need 150,
			// so the label reads "60 / 150" and the result is 0.4.
			return Mathf.Clamp01((float)have / need);
		}

		public float SetClubLevelText(UILabel _label, int _level, int _exp)
		{
			return SetExpText(clubLevelUpTable, _label, "{0} / {1}", _level, _exp);
		}

		public float SetClubUserLevelText(UILabel _label, string _format, int _grade, int _exp)
		{
			// A null or empty format falls back to the same "{0} / {1}" that the club bar uses.
			return SetExpText(clubUserLevelUpTable, _label, string.IsNullOrEmpty(_format) ? "{0} / {1}" : _format, _grade, _exp);
		}
		#endregion

		#region 팀 번호
		/// <summary>
		/// 팀 DB 번호 → 클라이언트 팀 번호 (팀 정보 표에서의 순서). 없으면 -1.
		/// </summary>
		public int GetTeamIndexDBToClient(int _db)
		{
			List<SingleTeamData.stTeam> list = SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo;
			if (list == null)
				return -1;
			// FindIndex returns -1 when no team has that DB number.
			return list.FindIndex(x => x.nTeamDBIndex == _db);
		}

		public int GetTeamIndexClientToDB(int _client)
		{
			List<SingleTeamData.stTeam> list = SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo;
			// A missing team list or an out-of-range client index gives 0 rather than -1.
			if (list == null || _client < 0 || _client >= list.Count)
				return 0;
			return list[_client].nTeamDBIndex;
		}
		#endregion

		#region 능력치
		/// <summary>
		/// 경기 날씨와 선수의 날씨 속성에 따른 배율. 표에 없으면 1.
		/// </summary>
		public float DB_Get_Weather(int _matchWeather, int _playerWeather)
		{
			float v;
			if (m_dicWeather.TryGetValue(((long)_matchWeather << 32) | (uint)_playerWeather, out v))
				return v;
			return 1.0f;
		}

		public float DB_Get_Cardgrade_Cons(int _grade)
		{
			float v;
			// Grades missing from the "cardgrade_cons" table count as a multiplier of 1.
			return m_dicCardgradeCons.TryGetValue(_grade, out v) ? v : 1.0f;
		}

		// 카드 레벨로 오르는 주 능력치 / 부 능력치
		public int DB_Get_Main_Level_Value(int _level)
		{
			return LevelValue(m_listMainLevelValue, _level);
		}

		public int DB_Get_Sub_Level_Value(int _level)
		{
			return LevelValue(m_listSubLevelValue, _level);
		}

		private static int LevelValue(List<int> _list, int _level)
		{
			if (_list.Count == 0 || _level <= 0)
				return 0;
			// Level n reads row n-1, and levels past the table use the last row: with 3 rows,
			// level 5 reads index 2. An empty table or a level of 0 or less gives 0.
			return _list[Mathf.Min(_level, _list.Count) - 1];
		}

		// 라인업 점수: 카드 종합 능력치의 합
		public int DB_Update_LineUp_BatterRating(BatterInfo _bat)
		{
			if (_bat == null)
				return 0;
			float sum = 0;
			// The float ratings are summed first and truncated to int only at the end.
			foreach (float v in _bat.get_TotalRating())
				sum += v;
			return (int)sum;
		}

		public int DB_Update_LineUp_PitcherRating(PitcherInfo _pit)
		{
			if (_pit == null)
				return 0;
			float sum = 0;
			foreach (float v in _pit.get_TotalRating())
				sum += v;
			return (int)sum;
		}

		/// <summary>
		/// 팀 전력: 라인업 카드 점수의 평균.
		/// </summary>
		public int DB_Update_LineUp_TotalRating(TeamInfo _team)
		{
			if (_team == null)
				return 0;
			int sum = 0, n = 0;
			for (int i = 0; i < _team.m_tblBI.Length; i++)
			{
				if (_team.m_tblBI[i] == null) continue;
				sum += DB_Update_LineUp_BatterRating(_team.m_tblBI[i]);
				n++;
			}
			for (int i = 0; i < _team.m_tblPI.Length; i++)
			{
				if (_team.m_tblPI[i] == null) continue;
				sum += DB_Update_LineUp_PitcherRating(_team.m_tblPI[i]);
				n++;
			}
			// Empty slots are left out of the count, so three cards with a sum of 250 give 83 by
			// integer division, and a team with no cards gives 0.
			return n == 0 ? 0 : sum / n;
		}

		/// <summary>
		/// 경기에서 쌓인 기록을 팀의 카드에 옮긴다.
		/// </summary>
		public void DBBatter_Update_GameData(EnumList.MATCH_TYPE _type, ref BatterInfo _team, BatterInfo _match)
		{
			if (_team == null || _match == null)
				return;
			// Copies only as many entries as the shorter of the two record arrays holds.
			System.Array.Copy(_match.m_Record, _team.m_Record, Mathf.Min(_match.m_Record.Length, _team.m_Record.Length));
		}

		public void DBPitcher_Updata_GameData(EnumList.MATCH_TYPE _type, ref PitcherInfo _team, PitcherInfo _match)
		{
			if (_team == null || _match == null)
				return;
			System.Array.Copy(_match.m_Record, _team.m_Record, Mathf.Min(_match.m_Record.Length, _team.m_Record.Length));
			// A pitcher also takes its current stamina from the match, again limited to the
			// shorter array.
			System.Array.Copy(_match.current_stamina, _team.current_stamina, Mathf.Min(_match.current_stamina.Length, _team.current_stamina.Length));
		}
		#endregion
	}
}
