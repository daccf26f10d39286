/*
 * Holds one team's cards in fixed slot arrays (batters, pitchers, staff, cheer), plus two set
 * decks, equipment and season flags. SetBatter and SetPitcher keep the filled counts and each
 * card's link back to the team in step. Values that depend on the whole lineup (set deck validity,
 * the averaged ability, potential slots and summed records) are recomputed on demand by walking
 * the slots and skipping empty ones. setPotential rebuilds every card's potential arrays from
 * scratch, so it has to run again after any lineup or staff change. Records are never stored on
 * the team, so a card taken out of a slot drops out of the totals.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Data_Base
{
	/// <summary>
	/// 한 팀: 타자, 투수, 코치, 응원단 카드와 세트덱, 팀 장비. 경기 기록은 선수 카드의 기록 칸을 더해 준다.
	/// </summary>
	public class TeamInfo
	{
		/// <summary>
		/// Slot array sizes. Empty batter and pitcher slots hold null, so counts and averages skip
		/// nulls instead of relying on these maximums.
		/// </summary>
		public const int BATTER_MAX = 15;
		public const int PITCHER_MAX = 10;
		public const int STAFF_MAX = 6;
		public const int CHEER_MAX = 4;

		public int db_idx;				// 팀 DB 인덱스
		public int client_idx;			// 클라이언트 팀 인덱스
		public int teamLogo;
		public string teamName;

		/// <summary>
		/// Indexed by slot number. SetBatter writes here directly, so a slot outside 0 to 14 throws
		/// there, while Get_Batter returns null for it.
		/// </summary>
		public BatterInfo[] m_tblBI = new BatterInfo[BATTER_MAX];
		public PitcherInfo[] m_tblPI = new PitcherInfo[PITCHER_MAX];
		public StaffInfo[] m_tblSI = new StaffInfo[STAFF_MAX];
		public CheerInfo[] m_tblCI = new CheerInfo[CHEER_MAX];
		/// <summary>
		/// Recounted only by SetBatter, from the whole array.
		/// </summary>
		public int BatterCount;
		public int PitcherCount;
		public int PitcherStartingSlot;

		/// <summary>
		/// Two set deck entries. Clear and Check_SetDeck call Clear on each element in place.
		/// </summary>
		public setDeckInfo[] m_setDeck = new setDeckInfo[2];
		public setDeckInfo m_skillAbility;
		private EquipmenetData m_equip = new EquipmenetData();

		[System.Xml.Serialization.XmlIgnore]
		public MatchInfo matchInfo = null;	// 경기 중인 팀이면 그 경기 (날씨)

		public int m_nCBSkill = -1;			// 카드배틀에 장착한 스킬 (CB_DataBase.array_useskilleffect 번호), 없으면 -1

		public bool bHomerunFlag;			// 이번 시즌 홈런 연출을 했는지
		public float nHomerunCnt;
		public int nScoreGap;

		public TeamInfo()
		{
			// Clear also fills the staff and cheer slots with new cleared objects, so those two
			// arrays hold no null entries after construction.
			Clear();
		}

		public void Clear()
		{
			db_idx = 0;
			client_idx = 0;
			teamLogo = 0;
			teamName = string.Empty;
			// Batter and pitcher slots go back to null, unlike the staff and cheer slots below.
			System.Array.Clear(m_tblBI, 0, m_tblBI.Length);
			System.Array.Clear(m_tblPI, 0, m_tblPI.Length);
			// 코치 칸도 비어 있으면 serial_idx 0 인 카드로 둔다 (팀 그래프가 m_tblSI[i].serial_idx 를 본다).
			for (int i = 0; i < m_tblSI.Length; i++)
			{
				m_tblSI[i] = new StaffInfo();
				m_tblSI[i].Clear();
			}
			// 응원단 칸은 비어 있어도 Index 0 인 카드로 둔다 (선수 능력치 계산이 m_tblCI[0].Index 를 본다).
			for (int i = 0; i < m_tblCI.Length; i++)
			{
				m_tblCI[i] = new CheerInfo();
				m_tblCI[i].Clear();
			}
			BatterCount = 0;
			PitcherCount = 0;
			PitcherStartingSlot = 0;
			for (int i = 0; i < m_setDeck.Length; i++)
				m_setDeck[i].Clear();
			m_skillAbility.Clear();
			m_equip.Clear();
			// -1 marks that no card battle skill is equipped, the same as the field's initial
			// value.
			m_nCBSkill = -1;
			bHomerunFlag = false;
			nHomerunCnt = 0;
			nScoreGap = 0;
		}

		/// <summary>
		/// 선수 카드를 팀에 넣고 각 카드가 이 팀을 가리키게 한다.
		/// </summary>
		public void SetBatter(int _slot, BatterInfo _bat)
		{
			m_tblBI[_slot] = _bat;
			// A null card empties the slot. The count is rebuilt from the whole array, so setting
			// a filled slot again does not count it twice: filling slots 0 and 1 and then setting
			// slot 1 again still gives 2.
			if (_bat != null) _bat.setTeamInfo(this);
			BatterCount = CountFilled(m_tblBI);
		}

		public void SetPitcher(int _slot, PitcherInfo _pit)
		{
			m_tblPI[_slot] = _pit;
			if (_pit != null) _pit.setTeamInfo(this);
			PitcherCount = CountFilled(m_tblPI);
		}

		/// <summary>
		/// Counts the entries that are not null. Shared by SetBatter and SetPitcher.
		/// </summary>
		private static int CountFilled<T>(T[] _list) where T : class
		{
			int n = 0;
			for (int i = 0; i < _list.Length; i++)
				if (_list[i] != null) n++;
			return n;
		}

		public BatterInfo Get_Batter(int _slot)
		{
			// Negative or too-large slots return null instead of throwing.
			if (_slot < 0 || _slot >= m_tblBI.Length)
				return null;
			return m_tblBI[_slot];
		}

		public PitcherInfo Get_Pitcher(int _slot)
		{
			if (_slot < 0 || _slot >= m_tblPI.Length)
				return null;
			return m_tblPI[_slot];
		}

		public setDeckInfo[] Get_SetDeck()
		{
			// Returns the team's own array, so changes the caller makes to its elements change
			// this team.
			return m_setDeck;
		}

		public int Get_CBSkill()
		{
			return m_nCBSkill;
		}

		public EquipmenetData Get_Equip()
		{
			return m_equip;
		}

		/// <summary>
		/// 세트덱 조건(같은 팀, 같은 해의 선수 수)이 지금 라인업에서 맞지 않으면 그 세트덱을 비운다.
		/// </summary>
		public void Check_SetDeck()
		{
			for (int i = 0; i < m_setDeck.Length; i++)
			{
				// An idx of 0 or less marks an unused deck, which is not checked.
				if (m_setDeck[i].idx <= 0)
					continue;
				// need counts the nonzero team ids the deck lists; zero entries are ignored.
				int need = 0;
				for (int j = 0; j < m_setDeck[i].team.Length; j++)
					if (m_setDeck[i].team[j] > 0) need++;
				int have = 0;
				for (int j = 0; j < m_tblBI.Length; j++)
				{
					// A batter counts when its year equals the deck's year and its team appears
					// anywhere in the deck's team list. Pitchers are never counted. For example,
					// deck teams {3,5,0} need 2, and two batters of team 3 from the deck's year
					// give have 2, so the deck is kept.
					if (m_tblBI[j] != null && m_tblBI[j].year == m_setDeck[i].year && System.Array.IndexOf(m_setDeck[i].team, m_tblBI[j].team) >= 0)
						have++;
				}
				// The whole deck is cleared, not trimmed, so it has to be set again once the
				// lineup meets the condition.
				if (have < need)
					m_setDeck[i].Clear();
			}
		}

		/// <summary>
		/// 팀 능력치: 선발 타자 능력치 평균과 투수 능력치 평균.
		/// </summary>
		public stTEAM_ABILITY Get_Ability()
		{
			stTEAM_ABILITY ab = new stTEAM_ABILITY();
			ab.Clear();
			// Every non-null batter is included. The five batting stats are summed and then
			// divided by nBat; for example, pow values of 70 and 80 average to 75.
			int nBat = 0;
			for (int i = 0; i < m_tblBI.Length; i++)
			{
				BatterInfo b = m_tblBI[i];
				if (b == null) continue;
				ab.pow += b.get_pow();
				ab.con += b.get_con();
				ab.spd += b.get_spd();
				ab.thro += b.get_thro();
				ab.def += b.get_def();
				nBat++;
			}
			// This guard stops an empty lineup from dividing by zero. The stats then keep their
			// cleared values.
			if (nBat > 0)
			{
				ab.pow /= nBat; ab.con /= nBat; ab.spd /= nBat; ab.thro /= nBat; ab.def /= nBat;
			}
			int nPit = 0;
			for (int i = 0; i < m_tblPI.Length; i++)
			{
				PitcherInfo p = m_tblPI[i];
				if (p == null) continue;
				// Pitcher control and stamina are read from fields, not from getters as the batter
				// stats are.
				ab.cont += p.cont;
				ab.sta += p.sta;
				nPit++;
			}
			if (nPit > 0)
			{
				ab.cont /= nPit; ab.sta /= nPit;
			}
			return ab;
		}

		/// <summary>
		/// 라인업이 바뀐 뒤 각 카드의 잠재력 칸(potential_type/value)을 다시 채운다: 카드가 고른 잠재력
		/// (potential_select 비트)과 코치의 켜진 리더십이 팀 전원에게 붙는다.
		/// </summary>
		public void setPotential()
		{
			// The shared potential table comes from PlayerData. Each card's type and value arrays
			// are rewritten in place.
			PlayerData pd = PlayerData.GetInstance();
			for (int i = 0; i < m_tblBI.Length; i++)
			{
				BatterInfo b = m_tblBI[i];
				if (b == null) continue;
				FillPotential(pd, b.potential, b.potential_select, b.potential_type, b.potential_value);
			}
			for (int i = 0; i < m_tblPI.Length; i++)
			{
				PitcherInfo p = m_tblPI[i];
				if (p == null) continue;
				FillPotential(pd, p.potential, p.potential_select, p.potential_type, p.potential_value);
			}
		}

		private void FillPotential(PlayerData _pd, int[] _potential, int _select, int[] _type, int[] _value)
		{
			// Both output arrays are zeroed first, so every entry past the new count is 0.
			System.Array.Clear(_type, 0, _type.Length);
			System.Array.Clear(_value, 0, _value.Length);
			int n = 0;
			for (int k = 0; k < _potential.Length; k++)
			{
				// Bit k of _select picks _potential[k]. For example, _select 5 (binary 101) adds
				// entries 0 and 2.
				if ((_select & (1 << k)) != 0)
					n = AddPotential(_pd, _potential[k], _type, _value, n);
			}
			// After the card's own picks, every staff slot with an Index above 0 adds each of its
			// enabled leadership entries. Every batter and pitcher therefore gets the same staff
			// bonuses.
			for (int s = 0; s < m_tblSI.Length; s++)
			{
				StaffInfo staff = m_tblSI[s];
				if (staff == null || staff.Index <= 0) continue;
				for (int k = 0; k < staff.leadership.Length; k++)
				{
					if (staff.leadership_enable[k])
						n = AddPotential(_pd, staff.leadership[k], _type, _value, n);
				}
			}
		}

		private int AddPotential(PlayerData _pd, int _idx, int[] _type, int[] _value, int _n)
		{
			// An index of 0 or less, or one past the table, adds nothing and returns the count
			// unchanged.
			if (_idx <= 0 || _idx >= _pd.m_stPotenial.Length)
				return _n;
			stPOTENIALTYPE st = _pd.m_stPotenial[_idx];
			// Copies the nonzero type and value pairs of one table entry and stops once 20 are
			// filled. Anything added after that cap is dropped.
			for (int j = 0; j < st.type.Length && _n < 20; j++)
			{
				if (st.type[j] == 0) continue;
				_type[_n] = st.type[j];
				_value[_n] = st.value[j];
				_n++;
			}
			return _n;
		}

		#region 팀 기록 (선수 기록 합)
		/// <summary>
		/// Adds one record type at _index over all filled batter slots. What _index selects is up
		/// to Get_Record.
		/// </summary>
		private int SumBatter(EnumList.BAT_RECORD _type, int _index)
		{
			int sum = 0;
			for (int i = 0; i < m_tblBI.Length; i++)
				if (m_tblBI[i] != null) sum += m_tblBI[i].Get_Record(_type, _index);
			return sum;
		}

		private int SumPitcher(EnumList.PIT_RECORD _type, int _index)
		{
			int sum = 0;
			for (int i = 0; i < m_tblPI.Length; i++)
				if (m_tblPI[i] != null) sum += m_tblPI[i].Get_Record(_type, _index);
			return sum;
		}

		/// <summary>
		/// Hits are summed through each batter's Get_RecordHIT instead of through one record type.
		/// </summary>
		public int Get_RecordHIT(int _index)
		{
			int sum = 0;
			for (int i = 0; i < m_tblBI.Length; i++)
				if (m_tblBI[i] != null) sum += m_tblBI[i].Get_RecordHIT(_index);
			return sum;
		}

		public int Get_RecordHR(int _index) { return SumBatter(EnumList.BAT_RECORD.HR, _index); }
		public int Get_RecordSB(int _index) { return SumBatter(EnumList.BAT_RECORD.SB, _index); }
		public int Get_RecordBB(int _index) { return SumBatter(EnumList.BAT_RECORD.BB, _index); }
		public int Get_RecordHBP(int _index) { return SumBatter(EnumList.BAT_RECORD.HBP, _index); }
		/// <summary>
		/// The error total adds batter errors and pitcher errors.
		/// </summary>
		public int Get_RecordE(int _index) { return SumBatter(EnumList.BAT_RECORD.E, _index) + SumPitcher(EnumList.PIT_RECORD.E, _index); }
		// 투수 탈삼진
		public int Get_RecordPK(int _index) { return SumPitcher(EnumList.PIT_RECORD.K, _index); }
		#endregion
	}
}
