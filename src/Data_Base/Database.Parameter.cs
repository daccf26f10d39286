/*
 * Loads the match tuning parameters, the mix-item recipes and the social-item rewards from the
 * tab-separated text tables, using the shared LoadTextTable, ToInt, ToFloat and ToStr helpers. The
 * parameter rows name a field path such as group.field, and reflection writes each value into a
 * boxed ST_PARAMETER, so a table row only has to match a field name. The raw parameter rows are
 * kept after loading, so ST_PARAMETER.Clear can rebuild the same values later without reading the
 * asset again. DB_Load_DBInfoParameter also fills the weather, card-grade and level-value lookups
 * that the getters in Database.cs read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace Data_Base
{
	/// <summary>
	/// 경기 파라미터, 합성 아이템, 소셜 아이템.
	/// </summary>
	public partial class Database
	{
		#region 파라미터
		public struct ST_BATTER_PARAM
		{
			public float position_penalty;
			public float batting_timing_fast, batting_timing_middle, batting_timing_slow, batting_timing_miss_swing;
			public float batting_timingBar_Base, batting_timingBar_Cons1, batting_timingBar_Cons2;
			public float pvp_batting_timing_fast, pvp_batting_timing_middle, pvp_batting_timing_slow, pvp_batting_timing_miss_swing;
			public float pvp_batting_timingBar_Base, pvp_batting_timingBar_Cons1, pvp_batting_timingBar_Cons2;
			public float batting_zone_base, power_zone_per, power_plus, contac_minus;
			public float hitting_per_max, hitting_per_min, hitting_per_base1, hitting_per_base2, hitting_penalty_cons;
			public float ability_new_cons, ability_new_max;
			public float catch_action_cons, catch_base, catch_field_cons, catch_time_cons;
			public float infielder_speed_per, outfielder_speed_per, runner_speed_base, runner_speed_cons;
			public float ballpow_cons, contact_cons, power_cons, focus_cons, timing_cons, missball_cons, cut_base, cut_cons;
			public float battle_join_hitting_per_at, battle_join_hitting_per_de;
		}

		public struct ST_AI_PARAM
		{
			public float ai_control_cons, ai_control_max, ai_control_minus, ai_focus_base;
			public float ai_pickoff_normal, ai_pickoff_per;
			public float ai_pitching_error_ball, ai_pitching_error_base, ai_pitching_error_center, ai_pitching_error_cons, ai_pitching_error_dead, ai_pitching_error_wild;
			public float ai_pitching_point_base, ai_pitching_type_minus, fullcount_strike_per;
			public float ai_ball_hit_base, ai_ball_hit_base_easy, ai_ball_hit_base_full, ai_ball_hit_cons, ai_ball_hit_cons_full;
			public float ai_ball_miss_base, ai_ball_miss_base_easy, ai_ball_miss_base_full, ai_ball_miss_cons, ai_ball_miss_cons_full;
			public float ai_ball_stay_base, ai_ball_stay_base_easy, ai_ball_stay_base_full;
			public float ai_strike_hit_base, ai_strike_hit_base_easy, ai_strike_hit_base_full, ai_strike_hit_cons, ai_strike_hit_cons_full;
			public float ai_strike_miss_base, ai_strike_miss_base_easy, ai_strike_miss_base_full, ai_strike_miss_cons, ai_strike_miss_cons_full;
			public float ai_strike_stay_base, ai_strike_stay_base_easy, ai_strike_stay_base_full;
			public float ai_bunt_base, ai_bunt_cons, ai_bunt_minus, ai_power_base, ai_power_cons, ai_power_minus;
			public float ai_swing_cons, ai_swing_fast, ai_swing_perfect, ai_swing_slow, ai_swingtype_base, ai_swingtype_cons, pitching_error_cons;
			public int ai_balltype_cons, ai_power_bonus;
		}

		public struct ST_PITCHINGBALL_PARAM
		{
			public float ball_control_base, ball_control_cons, ball_miss_base, ball_miss_cons;
			public float ball_speed_base, ball_speed_cons, ball_speed_virtual_cons, pvp_ball_speed_virtual_cons;
			public float movement_base, movement_cons, perfect_pitching_need;
			public float pitching_gauge_base, pitching_gauge_cons, pitching_miss_center, pitching_miss_dead, pitching_miss_wild;
		}

		public struct ST_HITOUT_PARAM
		{
			public float base2_hit_base, base2_hit_cons, base2_hit_minus, base2_hit_wind_per;
			public float base3_hit_base, base3_hit_cons, base3_hit_wind_per;
			public float homerun_base, homerun_cons, homerun_minus, homerun_wind_per;
			public float wind_length_cons;
			public float C_1base_base, C_fast_1base_base, C_fly_base, C_homerun_base, C_long_2base_base;
			public float LRC_2base_base, LRC_3base_base, LRC_groundout_base, LRC_long_3base_base;
			public float LR_1base_base, LR_2base_base, LR_3base_base, LR_fast_1base_base, LR_fly_base, LR_foul_base, LR_groundout_base;
			public float LR_homerun_base, LR_homerun_foul_base, LR_long_2base_base, LR_long_3base_base, LR_long_foul_base;
			public float back_foul_base, catcher_fly_base, flyout_base, foul_base, groundout_base, infield_foul_fly_base, linedrive_homerun_base;
			public float outfield_fly_cons, outfield_fly_minus, outfield_foul_fly_base, pitcher_fly_base, pitching_point_cons, pitchr_groundout_base;
			public float wind_fly_cons, wind_width_cons;
			public int focus_hit_base, push_pull_base, swing_type_base;
		}

		public struct ST_SIMUL_PARAM
		{
			public float simul_ballpow_cons, simul_ballswing_ballpow, simul_ballswing_base, simul_ballswing_contact, simul_balltype_minus;
			public float simul_bunt_base, simul_bunt_cons, simul_bunt_minus, simul_bunthit_base, simul_bunthit_cons, simul_bunthit_minus;
			public float simul_contact_cons, simul_control_cons, simul_control_minus, simul_deadball_base, simul_deadball_cons;
			public float simul_doubleplay_base, simul_error_base, simul_error_cons, simul_error_minus;
			public float simul_fieldfail_base, simul_fieldfail_cons, simul_fieldfail_minus, simul_flyout_base, simul_hit_base, simul_miss_base;
			public float simul_nicefly_base, simul_nicefly_cons, simul_nicefly_minus;
			public float simul_nicethrowing_base, simul_nicethrowing_cons, simul_nicethrowing_minus;
			public float simul_spd_cons, simul_steal_base, simul_stealtry_base, simul_stealtry_cond, simul_stealtry_cons, simul_stealtry_minus;
			public float simul_swing_ballpow, simul_swing_base, simul_swing_contact, simul_throwing_cons;
		}

		public struct ST_BUNTHIT_PARAM
		{
			public float bunt_foul_base, bunt_hit_base, bunt_hit_contact_cons, bunt_hit_speed_cons, bunt_sac_base, bunt_sac_contact_cons;
		}

		public struct ST_PRICE_PARAM
		{
			public int price_leadership_rare;
			public int[] price_Scout;		// 등급별 관찰력 가격
		}

		/// <summary>
		/// Root that BuildParameter fills: a row path like stBatterParam.position_penalty picks one
		/// of the group fields below and then a field inside it, while the arrays nSeasonModeParam
		/// and fVarBalance are named on their own with no dot.
		/// </summary>
		public struct ST_PARAMETER
		{
			public ST_BATTER_PARAM stBatterParam;
			public ST_AI_PARAM stAiParam;
			public ST_PITCHINGBALL_PARAM stPitchingBallParam;
			public ST_HITOUT_PARAM stHitOutParam;
			/// <summary>
			/// A table row must spell this path exactly as stSimulPsaram, because SetParameter
			/// matches field names literally and silently skips names it cannot find.
			/// </summary>
			public ST_SIMUL_PARAM stSimulPsaram;
			public ST_BUNTHIT_PARAM stBuntHitParam;
			public ST_PRICE_PARAM stPriceParam;
			public int[] nSeasonModeParam;
			public float[] fVarBalance;

			/// <summary>
			/// 파라미터 표(DB_Load_DBInfoParameter 가 읽은 값)로 되돌린다.
			/// </summary>
			public void Clear()
			{
				// Rebuilds from the cached m_listParameterRows rather than the asset, so it gives
				// the loaded values only after DB_Load_DBInfoParameter has run; before that, every
				// number is zero and every array is empty.
				this = Database.GetInstance().BuildParameter();
			}
		}

		public ST_PARAMETER m_stParameter;
		// 파라미터 표의 줄: 이름(그룹.필드 또는 필드), 값…
		private List<string[]> m_listParameterRows = new List<string[]>();

		/// <summary>
		/// 표 "parameter" 를 읽어 m_stParameter 에 넣는다. 줄마다 "stBatterParam.position_penalty	90" 처럼
		/// 필드 경로와 값(배열이면 값 여러 개)을 쓴다. 표 "weather" (경기 날씨, 선수 날씨, 배율),
		/// "cardgrade_cons" (등급, 상수), "level_value" (레벨, 주 능력치, 부 능력치), "level_of_difficulty" 도 함께 읽는다.
		/// </summary>
		public void DB_Load_DBInfoParameter()
		{
			// The rows have to be stored before BuildParameter runs, because BuildParameter reads
			// only this field.
			m_listParameterRows = LoadTextTable("parameter");
			m_stParameter = BuildParameter();

			m_dicWeather.Clear();
			foreach (string[] r in LoadTextTable("weather"))
				m_dicWeather[((long)ToInt(r, 0) << 32) | (uint)ToInt(r, 1)] = ToFloat(r, 2);

			m_dicCardgradeCons.Clear();
			foreach (string[] r in LoadTextTable("cardgrade_cons"))
				m_dicCardgradeCons[ToInt(r, 0)] = ToFloat(r, 1);

			LoadLevelOfDifficulty();

			m_listMainLevelValue.Clear();
			m_listSubLevelValue.Clear();
			// A row's position gives its level: the first row is level 1, and column 0 is not
			// read.
			foreach (string[] r in LoadTextTable("level_value"))
			{
				m_listMainLevelValue.Add(ToInt(r, 1));
				m_listSubLevelValue.Add(ToInt(r, 2));
			}
		}

		// 표 "parameter2": 줄마다 값 하나, fValue 의 순서대로
		public void DB_Load_DBInfoParameter2()
		{
			m_listParameter2.Clear();
			foreach (string[] r in LoadTextTable("parameter2"))
				m_listParameter2.Add(ToFloat(r, 0));
			// Must come after the list is filled, because Clear copies m_listParameter2 into
			// fValue.
			m_stParameter2.Clear();
		}

		private ST_PARAMETER BuildParameter()
		{
			// The struct is boxed once so that FieldInfo.SetValue changes this single object;
			// setting a field on an unboxed struct value would only change a temporary copy.
			object param = new ST_PARAMETER();
			foreach (string[] row in m_listParameterRows)
			{
				// Column 0 holds the path, and surrounding spaces are trimmed before it is split
				// on dots.
				string[] path = row[0].Trim().Split('.');
				SetParameter(param, path, 0, row);
			}
			ST_PARAMETER st = (ST_PARAMETER)param;
			// Arrays that no row set are replaced with empty ones, so callers can read Length
			// without a null check.
			if (st.nSeasonModeParam == null) st.nSeasonModeParam = new int[0];
			if (st.fVarBalance == null) st.fVarBalance = new float[0];
			if (st.stPriceParam.price_Scout == null) st.stPriceParam.price_Scout = new int[0];
			return st;
		}

		// 구조체 안의 구조체는 상자에 담아 고친 뒤 다시 넣는다.
		private static void SetParameter(object _target, string[] _path, int _depth, string[] _row)
		{
			// An unknown name at any depth drops the whole row without an error.
			FieldInfo f = _target.GetType().GetField(_path[_depth]);
			if (f == null)
				return;
			if (_depth < _path.Length - 1)
			{
				// GetValue returns a boxed copy of the inner struct; the recursion changes that
				// copy, and the SetValue below writes it back, without which the change would be
				// lost.
				object inner = f.GetValue(_target);
				SetParameter(inner, _path, _depth + 1, _row);
				f.SetValue(_target, inner);
				return;
			}
			// Only float, int, float[] and int[] leaf fields get a value; a path that ends on a
			// field of any other type is ignored.
			if (f.FieldType == typeof(float))
				f.SetValue(_target, ToFloat(_row, 1));
			else if (f.FieldType == typeof(int))
				f.SetValue(_target, ToInt(_row, 1));
			else if (f.FieldType == typeof(float[]))
			{
				// Every column after the path becomes one element: the row "fVarBalance 1.5 2"
				// gives { 1.5, 2 }, and a row with no values gives an empty array.
				float[] v = new float[_row.Length - 1];
				for (int i = 0; i < v.Length; i++) v[i] = ToFloat(_row, i + 1);
				f.SetValue(_target, v);
			}
			else if (f.FieldType == typeof(int[]))
			{
				int[] v = new int[_row.Length - 1];
				for (int i = 0; i < v.Length; i++) v[i] = ToInt(_row, i + 1);
				f.SetValue(_target, v);
			}
		}
		#endregion

		#region 합성 아이템
		public struct ST_MIXITEM_INFO
		{
			public int nIndex;
			public int[] nType;				// 재료 카드 종류 (5칸)
			public int nNumber;				// 재료 카드 수
			public int[] nCardIndex;		// 재료 카드 번호 (5칸)
			public int nResultType;
			public int nResultCardIndex;
			public int enable;
			public string strName;
			public string strDesc;
			public string strDesc2;
		}

		public List<ST_MIXITEM_INFO> m_stMixItemInfo = new List<ST_MIXITEM_INFO>();

		/// <summary>
		/// 표 "mix_item": 번호, 재료 종류 (5칸 모두), 재료 수, 재료 카드 5칸, 결과 종류, 결과 카드, 등급, 사용(1), 이름, 설명, 설명2
		/// </summary>
		public void DB_Load_DBInfoMixItem()
		{
			m_stMixItemInfo.Clear();
			foreach (string[] r in LoadTextTable("mix_item"))
			{
				// Columns: 0 index, 1 material type, 2 material count, 3 to 7 material cards, 8
				// result type, 9 result card, 11 enable, 12 to 14 texts; column 10 is not read.
				ST_MIXITEM_INFO st = new ST_MIXITEM_INFO();
				st.nIndex = ToInt(r, 0);
				st.nNumber = ToInt(r, 2);
				st.nType = new int[5];
				st.nCardIndex = new int[5];
				for (int i = 0; i < 5; i++)
				{
					// All five type slots take the same column 1 value, while each card slot reads
					// its own column from 3 to 7.
					st.nType[i] = ToInt(r, 1);
					st.nCardIndex[i] = ToInt(r, 3 + i);
				}
				st.nResultType = ToInt(r, 8);
				st.nResultCardIndex = ToInt(r, 9);
				st.enable = ToInt(r, 11);
				st.strName = ToStr(r, 12);
				st.strDesc = ToStr(r, 13);
				st.strDesc2 = ToStr(r, 14);
				m_stMixItemInfo.Add(st);
			}
		}

		/// <summary>
		/// 합성 아이템 번호로 찾는다. 없으면 번호 -1 인 빈 항목.
		/// </summary>
		public ST_MIXITEM_INFO GetMixItemInfo(int _index)
		{
			// Linear search that returns the first row with a matching index, so a later row with
			// the same index is never found.
			for (int i = 0; i < m_stMixItemInfo.Count; i++)
			{
				if (m_stMixItemInfo[i].nIndex == _index)
					return m_stMixItemInfo[i];
			}
			// The fallback has allocated arrays and empty strings, so callers can test nIndex ==
			// -1 and still index or print it safely.
			ST_MIXITEM_INFO none = new ST_MIXITEM_INFO();
			none.nIndex = -1;
			none.nType = new int[5];
			none.nCardIndex = new int[5];
			none.strName = string.Empty;
			none.strDesc = string.Empty;
			none.strDesc2 = string.Empty;
			return none;
		}
		#endregion

		/// <summary>
		/// 표 "social_item": 경기장 레벨마다 한 줄, (종류, 값, 개수) 다섯 묶음. PlayerData.m_stSocialItem 은
		/// 레벨로 찾으므로 0번 줄부터 차례로 넣는다.
		/// </summary>
		public void DB_Load_DBInfoSocialItem()
		{
			// The list belongs to PlayerData and is cleared and refilled in place, so references
			// to it elsewhere see the new rows.
			List<stSOCIAL_ITEM> list = PlayerData.GetInstance().m_stSocialItem;
			list.Clear();
			foreach (string[] r in LoadTextTable("social_item"))
			{
				stSOCIAL_ITEM st = new stSOCIAL_ITEM();
				st.Clear();
				for (int i = 0; i < 5; i++)
				{
					// Group i takes columns 1+3i to 3+3i, so group 2 reads columns 7, 8 and 9;
					// column 0 is not read.
					st.nType[i] = ToInt(r, 1 + i * 3);
					st.nValue[i] = ToInt(r, 2 + i * 3);
					st.nCount[i] = ToInt(r, 3 + i * 3);
				}
				list.Add(st);
			}
		}
	}
}
