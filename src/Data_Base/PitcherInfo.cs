/*
 * Holds one pitcher card and turns its raw card values into the numbers a match uses. Each total
 * starts from the card's own stat, scaled by addPersent, and adds the slot potentials and the
 * selected potentials. While setTeamInfo has linked a team, it also adds the team's set decks,
 * skill and cheer bonuses. Gear comes next, and the weather factor is multiplied in last unless
 * the bare value is asked for. Current stamina lives in current_stamina and changes only through
 * Set_Pitcher_stamina, which clamps it to the total. Match records are counted into four blocks of
 * m_Record, which Get_Record and the ERA and WHIP readers index by block number.
 */
using UnityEngine;
using Util;

namespace Data_Base
{
	/// <summary>
	/// 투수 카드. 타자 카드(BatterInfo)와 같은 짜임에 제구, 체력, 구종을 가진다.
	/// </summary>
	public class PitcherInfo
	{
		/// <summary>
		/// Null until setTeamInfo links a team. While it is null, every team bonus is skipped and
		/// get_ComparePosition returns 1. Copy resets it, so a copy starts without a team.
		/// </summary>
		private TeamInfo teamInfo = null;

		//Card
		public long serial_idx;		//!< 고유 시리얼 넘버
		public int Index;			//!< 선수 인덱스 값
		public int sidx;			//!< 인게임 선수 serial index

		public PlayerInfo player;

		//Character
		public int position1;		//!< 선발/중계/마무리
		public int grade;
		public int weather;
		public int hand1;			//!< 투구 손 (1 부터)
		public int hand2;
		public int team;
		public int year;
		public EnumList.CARD_ENCHANT enchant;
		/// <summary>
		/// Indices into PlayerData's m_stPotenial table; potential_select chooses which of these
		/// three count in get_Poten.
		/// </summary>
		public int[] potential = new int[3];
		public int allstar;
		public int recruit;

		//Property
		public int cont;			//!< CONTROL
		public int sta;				//!< STAMINA
		public int balltype_count;	//!< 구종 수
		public pitchingBalltype[] ball = new pitchingBalltype[BALL_MAX];
		public float addPersent;

		public float era;
		public int win;
		public int lose;
		public int save;

		//Other
		public int form;
		public int uniform;
		public int rating;
		public int maxLevel;
		public int nextGrade;
		public int maxGrade;
		/// <summary>
		/// Forty slots are allocated, but getPotential only sums the first 20.
		/// </summary>
		public int[] potential_type = new int[40];
		public int[] potential_value = new int[40];
		public long exp;
		public int gradeUpIdx;
		public int state;
		public EquipmenetData m_equipData_new = new EquipmenetData();
		public string playerDesc;
		public int currentPosition;
		public int potential_select;
		public stDATAINT g_level = new stDATAINT();
		/// <summary>
		/// Four blocks of RECORD_BLOCK counters each; a stat's slot is its PIT_RECORD value plus
		/// RECORD_BLOCK times the block number.
		/// </summary>
		public int[] m_Record = new int[RECORD_BLOCK * 4];
		public float[] current_stamina = new float[(int)EnumList.STAMINA_TYPE.MAX];
		public int scout;
		public int position2_enable;
		public bool bLockCard;

		public const int BALL_MAX = 6;	// 구종 6칸 (ball[5] 까지 읽는다)
		private const int RECORD_BLOCK = (int)EnumList.PIT_RECORD.MAX;
		private const int STAMINA_NOW = 1;	// current_stamina[1] 이 지금 체력

		public PitcherInfo()
		{
			for (int i = 0; i < BALL_MAX; i++)
				ball[i].Clear();
		}

		/// <summary>
		/// 테이블 카드를 보유 카드로 쓸 때의 복사본: 배열과 장비는 따로 가진다.
		/// </summary>
		public PitcherInfo Copy()
		{
			// MemberwiseClone shares every array and object with the source, so each one the copy
			// may change is replaced below. Without these lines, changing a copy's stamina, record
			// or potentials would change the table card too.
			PitcherInfo p = (PitcherInfo)MemberwiseClone();
			p.teamInfo = null;
			p.potential = (int[])potential.Clone();
			p.ball = (pitchingBalltype[])ball.Clone();
			p.potential_type = (int[])potential_type.Clone();
			p.potential_value = (int[])potential_value.Clone();
			p.m_Record = (int[])m_Record.Clone();
			p.current_stamina = (float[])current_stamina.Clone();
			p.g_level = new stDATAINT();
			// The level value is carried over into the copy's own stDATAINT.
			Utility.G_SetInt(p.g_level, Utility.G_GetInt(g_level));
			// Gear is never carried over: the copy starts with cleared gear, which the owned-card
			// lookup fills afterwards.
			p.m_equipData_new = new EquipmenetData();
			p.m_equipData_new.Clear();
			return p;
		}

		public void setTeamInfo(TeamInfo _teamInfo)
		{
			teamInfo = _teamInfo;
		}

		public bool isEquip()
		{
			// Six gear slots; any slot with an index above zero counts as equipped.
			for (int i = 0; i < 6; i++)
			{
				if (m_equipData_new.nIndex[i] > 0)
					return true;
			}
			return false;
		}

		public string getPlayerName()
		{
			if (year == 0)
				return player.name;
			// Example: year 1995 gives "95 name" and year 2003 gives "03 name", since D2 pads to
			// two digits.
			return string.Format("{0:D2} {1}", year % 100, player.name);
		}

		public string getPositionSS()
		{
			// hand1 is counted from 1, so it is shifted to the 0-based index the hand string
			// lookup takes.
			return Utility.GetInstance().GetPositionString(position1) + "  " + Utility.GetInstance().GetHandString(hand1 - 1);
		}

		private int GetMatchWeather(int _weather)
		{
			// An explicit weather of zero or more wins; -1 falls back to the linked team's match
			// weather, then to CLOUDY.
			if (_weather >= 0)
				return _weather;
			if (teamInfo != null && teamInfo.matchInfo != null)
				return teamInfo.matchInfo.m_Weather;
			return (int)EnumList.WEATHER_TYPE.CLOUDY;
		}

		//날씨 체크
		public float getCheckWeather()
		{
			return Database.GetInstance().DB_Get_Weather(GetMatchWeather(-1), weather);
		}

		//잠재력 (처음 20칸의 합, 200 이상은 음수)
		public int getPotential(int type)
		{
			int value = 0;
			for (int i = 0; i < 20; i++)
			{
				if (potential_type[i] == type)
					value += potential_value[i] < 200 ? potential_value[i] : potential_value[i] - 256;
			}
			return value;
		}

		private int get_OnePotenValue(int _idx, int _type)
		{
			int total = 0;
			// Each of the three potential slots names a table row with up to two type/value pairs,
			// decoded the same way as in getPotential.
			stPOTENIALTYPE st = PlayerData.GetInstance().m_stPotenial[potential[_idx]];
			for (int i = 0; i < 2; i++)
			{
				if (st.type[i] == _type)
					total += st.value[i] < 200 ? st.value[i] : st.value[i] - 256;
			}
			return total;
		}

		// potential_select 는 세 잠재력 칸의 비트 마스크 (1, 2, 4)
		public float get_Poten(EnumList.POTENTIAL_TYPE _type)
		{
			float total = 0;
			for (int i = 0; i < 3; i++)
			{
				// Example: potential_select 5 (binary 101) adds slots 0 and 2 and skips slot 1.
				if ((potential_select & (1 << i)) != 0)
					total += get_OnePotenValue(i, (int)_type);
			}
			return total;
		}

		private float Get_addPersent(float state)
		{
			// Stat 80 with addPersent 0.1 gives 80 + 8 = 88; zero or negative leaves the stat as
			// it is.
			return addPersent > 0 ? state + state * addPersent : state;
		}

		// 선발 투수 자리(0)에 선발, 나머지에 계투가 서면 1, 아니면 파라미터의 페널티 비율
		public float get_ComparePosition()
		{
			// Without a team, or when the pitcher plays the card's own position, the factor is 1.
			// Otherwise it is the batter parameter's position_penalty percent, so 80 gives 0.8.
			if (teamInfo == null || currentPosition == position1)
				return 1;
			return Database.GetInstance().m_stParameter.stBatterParam.position_penalty / 100f;
		}

		//체력 (잠재력 포함)
		public float get_sta()
		{
			// The stamina potential is added after the addPersent scaling, so it is not itself
			// scaled.
			return Get_addPersent(sta) + getPotential((int)EnumList.POTENTIAL_TYPE.STACONSUM);
		}

		//제구: 카드, 잠재력, 세트덱, 스킬, 응원단, 장비를 더하고 날씨를 곱한다
		public float Get_TotalControl(int _weather = -1, bool _bTrue = false)
		{
			float state = Get_addPersent(cont) + getPotential((int)EnumList.POTENTIAL_TYPE.CONTROL) + get_Poten(EnumList.POTENTIAL_TYPE.CONTROL);
			if (teamInfo != null)
			{
				state += teamInfo.m_setDeck[0].cont + teamInfo.m_setDeck[1].cont;
				state += teamInfo.m_skillAbility.cont;
				// Cheer slot 0 only adds when an index above zero marks it as present.
				if (teamInfo.m_tblCI[0].Index > 0)
					state += teamInfo.m_tblCI[0].cont;
			}
			state += m_equipData_new.cont;
			// With _bTrue the weather factor is skipped, giving the value before weather.
			if (!_bTrue)
				state *= Database.GetInstance().DB_Get_Weather(GetMatchWeather(_weather), weather);
			return state;
		}

		public float Get_TotalStamina(int _weather = -1)
		{
			float state = get_sta();
			if (teamInfo != null)
			{
				if (teamInfo.m_tblCI[0].Index > 0)
					state += teamInfo.m_tblCI[0].sta;
			}
			// Unlike control, stamina takes no set-deck, skill or gear bonus and always applies
			// weather.
			return state * Database.GetInstance().DB_Get_Weather(GetMatchWeather(_weather), weather);
		}

		public float Get_CurrentStamina(int _weather = -1)
		{
			float total = Get_TotalStamina(_weather);
			float now = current_stamina[STAMINA_NOW];
			// Stored stamina above a total that has since dropped, for example from weather, is
			// capped on read without changing the stored value.
			return now > total ? total : now;
		}

		/// <summary>
		/// 체력 변화: 이닝/경기 회복은 잠재력만큼 회복, 소모는 공의 힘만큼 줄인다, FULL 은 가득, CUSTOM 은 그 값으로.
		/// </summary>
		public void Set_Pitcher_stamina(EnumList.STACHANGE_TYPE _type, float _value, int _pitchingType)
		{
			// The cap uses the current match weather (-1), so the same total bounds every change.
			float total = Get_TotalStamina(-1);
			float now = current_stamina[STAMINA_NOW];
			switch (_type)
			{
			case EnumList.STACHANGE_TYPE.RECOVERY_INNING:
				now += _value + getPotential((int)EnumList.POTENTIAL_TYPE.RECOVERY_INNING);
				break;
			case EnumList.STACHANGE_TYPE.RECOVERY_GAME:
				now += _value;
				break;
			case EnumList.STACHANGE_TYPE.CONSUME:
				// Example: _value 50 with a non-zero pitching type drains 50 × 1.2 / 100 = 0.6;
				// with type 0 it drains 0.5.
				now -= _value * (_pitchingType == 0 ? 1.0f : 1.2f) / 100f;
				break;
			case EnumList.STACHANGE_TYPE.FULL:
				now = total;
				break;
			case EnumList.STACHANGE_TYPE.CUSTOM:
				now = _value;
				break;
			}
			// Every branch ends clamped to 0..total, including an unknown type that leaves now
			// unchanged. So recovery never overfills and consumption never goes below zero.
			current_stamina[STAMINA_NOW] = Mathf.Clamp(now, 0, total);
		}

		//구종 능력치 (잠재력 포함)
		public float get_ballstat(int _ball)
		{
			// Slots outside the pitcher's balltype_count read 0.
			if (_ball < 0 || _ball >= balltype_count)
				return 0;
			// Type 0 counts as a fastball and takes the fastball potential; every other type takes
			// the breaking-ball potential.
			EnumList.POTENTIAL_TYPE type = ball[_ball].type == 0 ? EnumList.POTENTIAL_TYPE.FASTBALL : EnumList.POTENTIAL_TYPE.BREAKINGBALL;
			return Get_addPersent(ball[_ball].stat) + getPotential((int)type);
		}

		public float get_BallPow(int _ball, int _weather, bool _bTrue = false)
		{
			float state = get_ballstat(_ball);
			// Gear adds its fast bonus to type 0 and its changeup bonus to every other type, while
			// set decks and skill add their fast value whatever the type.
			if (ball[_ball].type == 0)
				state += m_equipData_new.fast;
			else
				state += m_equipData_new.changeup;
			if (teamInfo != null)
			{
				state += teamInfo.m_setDeck[0].fast + teamInfo.m_setDeck[1].fast;
				state += teamInfo.m_skillAbility.fast;
			}
			if (!_bTrue)
				state *= Database.GetInstance().DB_Get_Weather(GetMatchWeather(_weather), weather);
			return state;
		}

		/// <summary>
		/// 타자 카드와 같은 6칸: 카드(제구+체력+구종), 잠재력과 응원단, 레벨, 세트덱 1, 세트덱 2, 장비.
		/// </summary>
		public float[] get_TotalRating()
		{
			float[] rating = new float[6];
			// Slot 0 sums the card's raw control, stamina and each used ball's stat, without
			// addPersent or weather.
			rating[0] = cont + sta;
			for (int i = 0; i < balltype_count && i < BALL_MAX; i++)
				rating[0] += ball[i].stat;
			rating[1] = getPotential((int)EnumList.POTENTIAL_TYPE.CONTROL) + getPotential((int)EnumList.POTENTIAL_TYPE.FASTBALL) + getPotential((int)EnumList.POTENTIAL_TYPE.BREAKINGBALL);
			if (teamInfo != null && teamInfo.m_tblCI[0].Index > 0)
				rating[1] += teamInfo.m_tblCI[0].cont + teamInfo.m_tblCI[0].sta;
			// Slot 2 comes from the level table for the card's level.
			rating[2] = Database.GetInstance().DB_Get_Main_Level_Value(Utility.G_GetInt(g_level));
			if (teamInfo != null)
			{
				rating[3] = teamInfo.m_setDeck[0].cont + teamInfo.m_setDeck[0].fast;
				rating[4] = teamInfo.m_setDeck[1].cont + teamInfo.m_setDeck[1].fast;
			}
			rating[5] = m_equipData_new.cont + m_equipData_new.fast + m_equipData_new.changeup;
			return rating;
		}

		#region 기록
		// As the batter's: this game's record (block 1), which the match's screens read, and beside it the
		// season's (block 2) or the card battle's (block 3).
		public void Add_record(EnumList.PIT_RECORD type, int index)
		{
			// Block 1 is always counted. The season block 2 is counted only in a team-league match
			// and block 3 only in a card battle, so other match types touch block 1 alone.
			m_Record[(int)type + RECORD_BLOCK]++;
			if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE)
				m_Record[(int)type + RECORD_BLOCK * 2]++;
			else if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
				m_Record[(int)type + RECORD_BLOCK * 3]++;
		}

		public int Get_Record(EnumList.PIT_RECORD type, int index)
		{
			// index picks the block: 1 is this game, 2 the season, 3 the card battle.
			return m_Record[(int)type + RECORD_BLOCK * index];
		}

		// 평균자책: 실점 × 27 / 잡은 아웃
		public float Get_RecordERA(int index)
		{
			int outs = Get_Record(EnumList.PIT_RECORD.O, index);
			if (outs == 0)
				return 0;
			// Nine innings hold 27 outs, so 3 runs over 18 outs gives 3 × 27 / 18 = 4.5. With no
			// outs it reads 0 instead of dividing by zero.
			return Get_Record(EnumList.PIT_RECORD.R, index) * 27f / outs;
		}

		// WHIP: (볼넷 + 피안타) × 3 / 잡은 아웃
		public string Get_RecordWHIP(int index)
		{
			int outs = Get_Record(EnumList.PIT_RECORD.O, index);
			if (outs == 0)
				return "0.00";
			// Example: 2 walks and 7 hits over 27 outs give 9 × 3 / 27 = 1.00, formatted with two
			// decimals.
			return string.Format("{0:N2}", (Get_Record(EnumList.PIT_RECORD.BB, index) + Get_Record(EnumList.PIT_RECORD.H, index)) * 3f / outs);
		}
		#endregion
	}
}
