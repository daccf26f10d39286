/*
 * Holds daily, weekly, monthly and guerrilla missions and tracks their progress. The login flow
 * calls Init_MissionData(type) to clear old data, then Init_MissionData once per response row,
 * then Convert_MissionListArry to join each row with its definition from the mission table, and
 * may call the Sort methods. Game events call the progress methods, which go through
 * SetMission_Progress to raise progress on incomplete missions of a target type across all four
 * kinds. When a mission completes, SetMission_Progress records it in the player's completion popup
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

using EnumList;

namespace Data_Base
{
	/// <summary>
	/// 일일, 주간, 월간, 게릴라 미션. 미션 정의는 표 "mission" (번호, 종류, 레벨, 목표 종류, 목표 수, 보상 종류,
	/// 보상 번호, 보상 수, 바로가기, 이름, 설명)에서 읽고, 로그인 응답이 준 진행 상태(Init_MissionData)를 정의에
	/// 붙여 종류별 목록을 만든다.
	/// </summary>
	public class MissionData
	{
		private static MissionData pInstance = null;

		public static MissionData GetInstance()
		{
			if (pInstance == null)
				pInstance = new MissionData();
			return pInstance;
		}

		// 로그인 응답의 한 줄
		private struct ST_MISSION_INFO
		{
			public MISSIONTYPE type;
			public int index;			// 슬롯
			public int progress;
			public int id;				// 미션 표 번호
			public int state;			// 0 진행, 1 완료, 2 보상 받음
		}

		/// <summary>
		/// Stays null until LoadTable runs; null means the table has not been read yet.
		/// </summary>
		private Dictionary<int, ST_ACHIEVE_DATA> m_dicMissionTable = null;
		/// <summary>
		/// Raw response rows of every kind, in arrival order until Sort_MissionList regroups them.
		/// </summary>
		private List<ST_MISSION_INFO> m_listMissionInfo = new List<ST_MISSION_INFO>();
		/// <summary>
		/// Built lists for every kind except GUERILLA, which uses the public list.
		/// </summary>
		private Dictionary<MISSIONTYPE, List<ST_ACHIEVE_DATA>> m_dicMission = new Dictionary<MISSIONTYPE, List<ST_ACHIEVE_DATA>>();
		public List<ST_ACHIEVE_DATA> m_stListMissionGuerilla = new List<ST_ACHIEVE_DATA>();

		/// <summary>
		/// The kinds scanned by progress and completion checks; ALL is not among them.
		/// </summary>
		private static readonly MISSIONTYPE[] s_activeTypes = { MISSIONTYPE.DAILY, MISSIONTYPE.WEEK, MISSIONTYPE.MONTH, MISSIONTYPE.GUERILLA };

		private void LoadTable()
		{
			m_dicMissionTable = new Dictionary<int, ST_ACHIEVE_DATA>();
			foreach (string[] r in Database.LoadTextTable("mission"))
			{
				ST_ACHIEVE_DATA st = new ST_ACHIEVE_DATA();
				st.Clear();
				st.nIndex = Database.ToInt(r, 0);
				st.nSlot = Database.ToInt(r, 1);
				st.nlevel = Database.ToInt(r, 2);
				st.nTargetType = Database.ToInt(r, 3);
				st.nTargetCnt = Database.ToInt(r, 4);
				st.stRewardInfo.nType = Database.ToInt(r, 5);
				st.stRewardInfo.nIndex = Database.ToInt(r, 6);
				st.stRewardInfo.nCount = Database.ToInt(r, 7);
				st.nShortcutType = Database.ToInt(r, 8);
				st.strName = Database.ToStr(r, 9);
				st.strDesc = Database.ToStr(r, 10);
				// A later row with the same number overwrites the earlier one.
				m_dicMissionTable[st.nIndex] = st;
			}
		}

		private List<ST_ACHIEVE_DATA> GetList(MISSIONTYPE _type)
		{
			// Other kinds get an empty list the first time they are asked for, so callers never
			// get null.
			if (_type == MISSIONTYPE.GUERILLA)
				return m_stListMissionGuerilla;
			List<ST_ACHIEVE_DATA> list;
			if (!m_dicMission.TryGetValue(_type, out list))
			{
				list = new List<ST_ACHIEVE_DATA>();
				m_dicMission.Add(_type, list);
			}
			return list;
		}

		#region 로그인 응답
		/// <summary>
		/// ALL 이면 미션 표를 (처음 한 번) 읽고 모든 목록을 비운다.
		/// </summary>
		public void Init_MissionData(MISSIONTYPE _type)
		{
			if (m_dicMissionTable == null)
				LoadTable();
			// The table is read only on the first call. ALL clears everything; any other kind
			// clears only its own list and rows.
			if (_type == MISSIONTYPE.ALL)
			{
				m_dicMission.Clear();
				m_stListMissionGuerilla.Clear();
				m_listMissionInfo.Clear();
			}
			else
			{
				GetList(_type).Clear();
				m_listMissionInfo.RemoveAll(x => x.type == _type);
			}
		}

		public void Init_MissionData(MISSIONTYPE _type, int _index, int _progress, int _id, int _state)
		{
			ST_MISSION_INFO info = new ST_MISSION_INFO();
			info.type = _type;
			info.index = _index;
			info.progress = _progress;
			info.id = _id;
			info.state = _state;
			// Rows are appended as given, and duplicates are kept.
			m_listMissionInfo.Add(info);
		}

		/// <summary>
		/// 이 종류의 응답 줄을 슬롯 순서로, 만들어진 목록은 정렬 번호 순서로 정렬한다.
		/// </summary>
		public void Sort_MissionList(MISSIONTYPE _type)
		{
			// This kind's rows are ordered by slot and moved to the end of the shared row list;
			// rows of other kinds keep their order.
			List<ST_MISSION_INFO> infos = m_listMissionInfo.FindAll(x => x.type == _type);
			infos.Sort((a, b) => a.index.CompareTo(b.index));
			m_listMissionInfo.RemoveAll(x => x.type == _type);
			m_listMissionInfo.AddRange(infos);

			List<ST_ACHIEVE_DATA> list = GetList(_type);
			list.Sort((a, b) => a.nSlot.CompareTo(b.nSlot));
			for (int i = 0; i < list.Count; i++)
			{
				ST_ACHIEVE_DATA st = list[i];
				// Each entry is read out, changed and written back so the new sort index stays in
				// the list.
				st.nSortIndex = i;
				list[i] = st;
			}
		}

		/// <summary>
		/// 응답 줄마다 미션 표의 정의를 찾아 진행 상태를 붙인 미션을 만든다. 표에 없는 미션은 건너뛴다.
		/// </summary>
		public void Convert_MissionListArry(MISSIONTYPE _type)
		{
			if (m_dicMissionTable == null)
				LoadTable();
			// The list is rebuilt from scratch in row order, so Sort_MissionList only affects this
			// when it runs first.
			List<ST_ACHIEVE_DATA> list = GetList(_type);
			list.Clear();
			for (int i = 0; i < m_listMissionInfo.Count; i++)
			{
				ST_MISSION_INFO info = m_listMissionInfo[i];
				ST_ACHIEVE_DATA def;
				if (info.type != _type || !m_dicMissionTable.TryGetValue(info.id, out def))
					continue;
				ST_ACHIEVE_DATA st = new ST_ACHIEVE_DATA();
				st.Clear();
				st.InitCopy(def);
				st.nSlot = info.index;
				st.nProgress = info.progress;
				st.nServerSave = info.progress;
				// A mission counts as complete when the server says so or the progress has reached
				// the target. For example, state 0 with progress 10 and target 10 gives nComplete
				// 1. State 2 also marks the reward as taken.
				st.nComplete = info.state >= 1 || info.progress >= def.nTargetCnt ? 1 : 0;
				st.nCheckReward = info.state >= 2 ? 1 : 0;
				st.nSortIndex = list.Count;
				list.Add(st);
			}
		}

		public void Clear_MissionInfoList()
		{
			m_listMissionInfo.Clear();
		}
		#endregion

		#region 조회
		public ST_ACHIEVE_DATA[] Get_MissionTargetArray(MISSIONTYPE _type)
		{
			// Returns a new array, so changes to it do not reach the stored list; use
			// Save_MissionTargetData for that.
			return GetList(_type).ToArray();
		}

		public ST_ACHIEVE_DATA Get_MissionTargetArrayData(MISSIONTYPE _type, int _i)
		{
			List<ST_ACHIEVE_DATA> list = GetList(_type);
			if (_i >= 0 && _i < list.Count)
				return list[_i];
			// An out-of-range index returns a freshly cleared entry instead of throwing.
			ST_ACHIEVE_DATA none = new ST_ACHIEVE_DATA();
			none.Clear();
			return none;
		}

		public ST_ACHIEVE_DATA Get_MissionTargetArryIndex(MISSIONTYPE _type, int _i)
		{
			return Get_MissionTargetArrayData(_type, _i);
		}

		/// <summary>
		/// 종류와 미션 번호(nIndex)로 찾는다 (완료 알림 목록 m_MissionPopupDic 의 값, 키).
		/// </summary>
		public ST_ACHIEVE_DATA Get_MissionTargetData(int _type, int _index)
		{
			List<ST_ACHIEVE_DATA> list = GetList((MISSIONTYPE)_type);
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].nIndex == _index)
					return list[i];
			}
			ST_ACHIEVE_DATA none = new ST_ACHIEVE_DATA();
			none.Clear();
			return none;
		}

		public void Save_MissionTargetData(MISSIONTYPE _type, int _i, ST_ACHIEVE_DATA _data)
		{
			List<ST_ACHIEVE_DATA> list = GetList(_type);
			// An out-of-range index is ignored.
			if (_i >= 0 && _i < list.Count)
				list[_i] = _data;
		}

		/// <summary>
		/// 화면 순서: 보상 받을 수 있는 미션, 진행 중인 미션, 보상을 받은 미션. 같은 묶음은 슬롯 순서.
		/// </summary>
		public void Sort_Missions(MISSIONTYPE _type)
		{
			List<ST_ACHIEVE_DATA> list = GetList(_type);
			list.Sort((a, b) =>
			{
				int ga = Group(a), gb = Group(b);
				return ga != gb ? ga.CompareTo(gb) : a.nSlot.CompareTo(b.nSlot);
			});
			for (int i = 0; i < list.Count; i++)
			{
				ST_ACHIEVE_DATA st = list[i];
				st.nSortIndex = i;
				list[i] = st;
			}
		}

		private static int Group(ST_ACHIEVE_DATA _st)
		{
			// Group 0 is a claimable reward, 1 is in progress and 2 is a reward already taken;
			// ties are ordered by slot.
			if (_st.nCheckReward != 0) return 2;
			return _st.nProgress >= _st.nTargetCnt ? 0 : 1;
		}

		// 보상을 받을 수 있는 미션 수
		public int Check_MissionCompleteCount(MISSIONTYPE _type)
		{
			// A taken reward is not counted even when the target is met.
			return GetList(_type).FindAll(x => x.nCheckReward == 0 && x.nProgress >= x.nTargetCnt).Count;
		}

		// 목표를 채운 미션 수 (보상을 받은 미션 포함)
		public int Check_MissionCompleteRewardCount(MISSIONTYPE _type)
		{
			return GetList(_type).FindAll(x => x.nCheckReward != 0 || x.nProgress >= x.nTargetCnt).Count;
		}

		// 이 목표 종류의 미션이 아직 진행 중인지
		public bool Check_ActiveMissionTargetType(int _targetType)
		{
			foreach (MISSIONTYPE t in s_activeTypes)
			{
				List<ST_ACHIEVE_DATA> list = GetList(t);
				for (int i = 0; i < list.Count; i++)
				{
					// Only nComplete is checked, so a mission completed by the server no longer
					// counts as active.
					if (list[i].nTargetType == _targetType && list[i].nComplete == 0)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 이 목표 종류의 미션이 모두 목표를 채웠는지. _current 가 0 이상이면 그 값을, -1 이면 저장된 진행도를 본다.
		/// </summary>
		public bool Check_AllMissionComplete(eACHIEVE _type, int _current)
		{
			foreach (MISSIONTYPE t in s_activeTypes)
			{
				List<ST_ACHIEVE_DATA> list = GetList(t);
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].nTargetType != (int)_type)
						continue;
					// Returns true when no mission of that target type exists. A _current of 0 or
					// more is compared against every such mission in place of its stored progress.
					int value = _current >= 0 ? _current : list[i].nProgress;
					if (value < list[i].nTargetCnt)
						return false;
				}
			}
			return true;
		}
		#endregion

		#region 진행
		/// <summary>
		/// 이 목표 종류의 진행 중인 미션을 올린다: _current 가 양수면 더하고, 아니면 _total 을 진행도로 둔다.
		/// 목표를 채우면 완료로 표시하고 완료 알림 목록에 넣는다 (목록이 비어 있었으면 알림을 띄운다).
		/// </summary>
		public void SetMission_Progress(int _targetType, int _current, int _total)
		{
			foreach (MISSIONTYPE t in s_activeTypes)
			{
				List<ST_ACHIEVE_DATA> list = GetList(t);
				for (int i = 0; i < list.Count; i++)
				{
					ST_ACHIEVE_DATA st = list[i];
					// Completed missions are skipped, so progress never changes after completion.
					if (st.nTargetType != _targetType || st.nComplete != 0)
						continue;
					if (_current > 0)
						st.nProgress = Mathf.Max(st.nProgress, 0) + _current;
					else
						st.nProgress = _total;
					if (st.nProgress >= st.nTargetCnt)
					{
						// Progress is clamped to the target. The popup is only opened for the
						// first entry, while later completions are only added to the dictionary.
						st.nProgress = st.nTargetCnt;
						st.nComplete = 1;
						Dictionary<int, int> popup = PlayerData.GetInstance().m_MissionPopupDic;
						bool bFirst = popup.Count == 0;
						popup[st.nIndex] = (int)t;
						if (bFirst)
							Util.PopupBox.GetInstance().SetMissionCompleted((int)t, st);
					}
					list[i] = st;
				}
			}
		}

		private bool HasTarget(eACHIEVE _type)
		{
			foreach (MISSIONTYPE t in s_activeTypes)
			{
				if (GetList(t).Exists(x => x.nTargetType == (int)_type && x.nComplete == 0))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the target of the first incomplete mission of the type, or int.MaxValue when
		/// there is none, so no level can reach it.
		/// </summary>
		private int TargetCount(eACHIEVE _type)
		{
			foreach (MISSIONTYPE t in s_activeTypes)
			{
				ST_ACHIEVE_DATA st = GetList(t).Find(x => x.nTargetType == (int)_type && x.nComplete == 0);
				// An entry with a matching target type means Find found a mission.
				if (st.nTargetType == (int)_type)
					return st.nTargetCnt;
			}
			return int.MaxValue;
		}

		private void AddIfValid(eACHIEVE[] _types, eCARD_GRADE _grade)
		{
			foreach (eACHIEVE type in _types)
			{
				// Each listed type with an incomplete mission and a valid grade gets 1 added.
				if (HasTarget(type) && AchieveManager.instance.CheckValidGrade(type, _grade))
					SetMission_Progress((int)type, 1, 0);
			}
		}

		public void PlayerCardLevelUp()
		{
			if (HasTarget(eACHIEVE.TRY_PLAYER_LEVELUP))
				SetMission_Progress((int)eACHIEVE.TRY_PLAYER_LEVELUP, 1, 0);
			eACHIEVE[] types = { eACHIEVE.TRY_PLAYER_LEVELUP_NORMAL, eACHIEVE.TRY_PLAYER_LEVELUP_SPECIAL, eACHIEVE.TRY_PLAYER_LEVELUP_RARE,
				eACHIEVE.TRY_PLAYER_LEVELUP_PLATINUM, eACHIEVE.TRY_PLAYER_LEVELUP_ELITE, eACHIEVE.TRY_PLAYER_LEVELUP_LEGEND };
			foreach (eACHIEVE type in types)
			{
				if (!HasTarget(type))
					continue;
				// [등급, 레벨]
				int[] cardinfo = new int[2];
				Util.Card_Utill.GetInstance().Set_CardData(cardinfo);
				// If the grade is valid and the card level has reached the target, progress is set
				// to the target, which completes the mission. For example, a target of 20 with
				// level 25 gives progress 20.
				int target = TargetCount(type);
				if (AchieveManager.instance.CheckValidGrade(type, (eCARD_GRADE)cardinfo[0]) && cardinfo[1] >= target)
					SetMission_Progress((int)type, 0, target);
			}
		}

		public void PlayerCardGradeUp(eCARD_GRADE _grade)
		{
			if (HasTarget(eACHIEVE.TRY_PLAYER_GRADEUP))
				SetMission_Progress((int)eACHIEVE.TRY_PLAYER_GRADEUP, 1, 0);
			AddIfValid(new eACHIEVE[] { eACHIEVE.TRY_PLAYER_GRADEUP_NORMAL, eACHIEVE.TRY_PLAYER_GRADEUP_SPECIAL, eACHIEVE.TRY_PLAYER_GRADEUP_RARE,
				eACHIEVE.TRY_PLAYER_GRADEUP_PLATINUM, eACHIEVE.TRY_PLAYER_GRADEUP_ELITE }, _grade);
		}

		public void PlayerCardEvolution(eCARD_GRADE _grade)
		{
			if (HasTarget(eACHIEVE.TRY_PLAYER_EVOLUTION))
				SetMission_Progress((int)eACHIEVE.TRY_PLAYER_EVOLUTION, 1, 0);
			AddIfValid(new eACHIEVE[] { eACHIEVE.TRY_PLAYER_EVOLUTION_NORMAL, eACHIEVE.TRY_PLAYER_EVOLUTION_SPECIAL, eACHIEVE.TRY_PLAYER_EVOLUTION_RARE,
				eACHIEVE.TRY_PLAYER_EVOLUTION_PLATINUM, eACHIEVE.TRY_PLAYER_EVOLUTION_ELITE }, _grade);
		}

		public void PlayerPotential(eCARD_GRADE _grade)
		{
			if (HasTarget(eACHIEVE.TRY_PLAYER_POTENTIAL))
				SetMission_Progress((int)eACHIEVE.TRY_PLAYER_POTENTIAL, 1, 0);
			AddIfValid(new eACHIEVE[] { eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_RARE, eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_PLATINUM,
				eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_ELITE, eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_LEGEND }, _grade);
		}

		public void EquipItem(eCARD_GRADE _grade)
		{
			AddIfValid(new eACHIEVE[] { eACHIEVE.EQUIP_ITEM_NORMAL, eACHIEVE.EQUIP_ITEM_SPECIAL, eACHIEVE.EQUIP_ITEM_RARE,
				eACHIEVE.EQUIP_ITEM_PLATINUM, eACHIEVE.EQUIP_ITEM_ELITE, eACHIEVE.EQUIP_ITEM_LEGEND }, _grade);
		}

		public void ChangeTeam(eCARD_GRADE _grade)
		{
			AddIfValid(new eACHIEVE[] { eACHIEVE.CHANGE_PLAYER_TEAM_RARE, eACHIEVE.CHANGE_PLAYER_TEAM_PLATINUM,
				eACHIEVE.CHANGE_PLAYER_TEAM_ELITE, eACHIEVE.CHANGE_PLAYER_TEAM_LEGEND }, _grade);
		}

		// 홈런 타자 강화 1~4: 타자 레벨을 진행도로
		public void CheckHomerunSkill()
		{
			eACHIEVE[] types = { eACHIEVE.TRY_HR_STRENGTHEN1, eACHIEVE.TRY_HR_STRENGTHEN2, eACHIEVE.TRY_HR_STRENGTHEN3, eACHIEVE.TRY_HR_STRENGTHEN4 };
			for (int i = 0; i < types.Length; i++)
			{
				if (HasTarget(types[i]))
					SetMission_Progress((int)types[i], 0, Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[i]);
			}
		}

		// 배틀 스킬 강화 1~8: 스킬 레벨을 진행도로
		public void CheckBattleSkill()
		{
			eACHIEVE[] types = { eACHIEVE.TRY_CBSKILL_STRENGTHEN1, eACHIEVE.TRY_CBSKILL_STRENGTHEN2, eACHIEVE.TRY_CBSKILL_STRENGTHEN3, eACHIEVE.TRY_CBSKILL_STRENGTHEN4,
				eACHIEVE.TRY_CBSKILL_STRENGTHEN5, eACHIEVE.TRY_CBSKILL_STRENGTHEN6, eACHIEVE.TRY_CBSKILL_STRENGTHEN7, eACHIEVE.TRY_CBSKILL_STRENGTHEN8 };
			for (int i = 0; i < types.Length; i++)
			{
				if (HasTarget(types[i]))
					SetMission_Progress((int)types[i], 0, CB_DataBase.GetInstance().list_typeskilleffect[i].level);
			}
		}

		// 세트덱: 선수덱이 있으면, 스탭덱(400~599)이 있으면 1
		public void CheckSetDeck()
		{
			setDeckInfo[] deck = PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck();
			// Each condition sets progress to 1, which completes any mission whose target count is
			// 1.
			if (deck[0].idx > 0)
			{
				SetMission_Progress((int)eACHIEVE.COLLECT_TEAM_DECK, 0, 1);
				SetMission_Progress((int)eACHIEVE.COMPLETE_PLAYER_SET_DECK, 0, 1);
			}
			if (deck[1].idx >= 400 && deck[1].idx < 600)
				SetMission_Progress((int)eACHIEVE.COLLECT_STAFF_DECK, 0, 1);
		}
		#endregion
	}
}
