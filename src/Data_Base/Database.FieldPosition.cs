using UnityEngine;
using System.Collections.Generic;

namespace Data_Base
{
	/// <summary>
	/// 경기장 배치와 고정 값. 처음 쓸 때 표 "field_position" 에서 한 번 읽는다: 줄마다 이름, 첫 번호,
	/// 둘째 번호(1차원이면 0), 값 3개(위치) 또는 4개(회전, 색).
	/// </summary>
	public partial class Database
	{
		public static Vector3[] Base_Position;			// BASE_TYPE 순서의 베이스 위치
		public static Vector3[] Defenser_baseAdd;		// 베이스 수비 위치 보정
		public static Vector3[] Dugout_formation;		// 원정/홈 더그아웃
		public static Vector3[,] defenser_formation;	// [수비 대형, 포지션]
		public static Vector3[] referee_formation;
		public static Quaternion[] referee_rotation;
		public static Quaternion[] Stadium_sky;			// 경기장별 하늘 회전
		public static Vector3[] Throw_position;			// 송구 종류(4) × 손
		public static Color[,] LevelEffect_Color;		// [색 번호, 효과 칸]

		static Database()
		{
			Dictionary<string, List<string[]>> groups = new Dictionary<string, List<string[]>>();
			foreach (string[] r in LoadTextTable("field_position"))
			{
				List<string[]> g;
				if (!groups.TryGetValue(r[0], out g))
				{
					g = new List<string[]>();
					groups.Add(r[0], g);
				}
				g.Add(r);
			}
			Base_Position = Vectors(groups, "Base_Position");
			Defenser_baseAdd = Vectors(groups, "Defenser_baseAdd");
			Dugout_formation = Vectors(groups, "Dugout_formation");
			referee_formation = Vectors(groups, "referee_formation");
			Throw_position = Vectors(groups, "Throw_position");
			referee_rotation = Rotations(groups, "referee_rotation");
			Stadium_sky = Rotations(groups, "Stadium_sky");

			List<string[]> rows = Rows(groups, "defenser_formation");
			defenser_formation = new Vector3[MaxIndex(rows, 1), MaxIndex(rows, 2)];
			foreach (string[] r in rows)
				defenser_formation[ToInt(r, 1), ToInt(r, 2)] = new Vector3(ToFloat(r, 3), ToFloat(r, 4), ToFloat(r, 5));

			rows = Rows(groups, "LevelEffect_Color");
			LevelEffect_Color = new Color[MaxIndex(rows, 1), MaxIndex(rows, 2)];
			foreach (string[] r in rows)
				LevelEffect_Color[ToInt(r, 1), ToInt(r, 2)] = new Color(ToFloat(r, 3), ToFloat(r, 4), ToFloat(r, 5), ToFloat(r, 6));
		}

		private static List<string[]> Rows(Dictionary<string, List<string[]>> _groups, string _name)
		{
			List<string[]> rows;
			return _groups.TryGetValue(_name, out rows) ? rows : new List<string[]>();
		}

		private static int MaxIndex(List<string[]> _rows, int _col)
		{
			int max = 0;
			foreach (string[] r in _rows)
				max = Mathf.Max(max, ToInt(r, _col) + 1);
			return max;
		}

		private static Vector3[] Vectors(Dictionary<string, List<string[]>> _groups, string _name)
		{
			List<string[]> rows = Rows(_groups, _name);
			Vector3[] v = new Vector3[MaxIndex(rows, 1)];
			foreach (string[] r in rows)
				v[ToInt(r, 1)] = new Vector3(ToFloat(r, 3), ToFloat(r, 4), ToFloat(r, 5));
			return v;
		}

		private static Quaternion[] Rotations(Dictionary<string, List<string[]>> _groups, string _name)
		{
			List<string[]> rows = Rows(_groups, _name);
			Quaternion[] q = new Quaternion[MaxIndex(rows, 1)];
			foreach (string[] r in rows)
				q[ToInt(r, 1)] = new Quaternion(ToFloat(r, 3), ToFloat(r, 4), ToFloat(r, 5), ToFloat(r, 6));
			return q;
		}

		/// <summary>
		/// 구종(CASTBALLTYPE 값) 순서의 투구 궤적 프리팹 이름 (Resources "g_ballquality/이름").
		/// 값이 없는 0번과 MAX 자리는 직구 궤적을 쓴다.
		/// </summary>
		public static readonly string[] pitchball_Name = {
			"FOURSEAM", "FOURSEAM", "SLIDER", "CURVE", "SCREW", "FORK", "CHANGEUP", "SINGKER", "RFAST", "VTWOSEAM", "HTWOSEAM",
			"CUTTER", "VSLIDER", "SCURVE", "KCURVE", "CCHANGEUP", "PALMBALL", "SPLITTER", "KNUCKLE", "SLURVE", "CURVE126", "PCURVE",
			"FOURSEAM", "SKILL_0", "SKILL_1", "SKILL_2", "SKILL_3" };

		// 시즌 7 경기마다의 AI 난이도 (DB_Load_DBInfoParameter 가 표 "level_of_difficulty" 에서 채운다)
		public static int[] LevelofDifficulty = new int[0];

		private static string[][] s_googleAchievementKey = null;

		/// <summary>
		/// 구글 업적 키: [0] 유저 등급별, [1] 명예 등급별. 표 "google_achievement" (묶음, 키) 를 처음 쓸 때 읽는다.
		/// </summary>
		public static string[][] m_sGoogleAchievementKey
		{
			get
			{
				if (s_googleAchievementKey == null)
				{
					List<string>[] keys = { new List<string>(), new List<string>() };
					foreach (string[] r in LoadTextTable("google_achievement"))
					{
						int g = ToInt(r, 0);
						if (g == 0 || g == 1)
							keys[g].Add(ToStr(r, 1).Trim());
					}
					s_googleAchievementKey = new string[][] { keys[0].ToArray(), keys[1].ToArray() };
				}
				return s_googleAchievementKey;
			}
		}

		private void LoadLevelOfDifficulty()
		{
			List<int> list = new List<int>();
			foreach (string[] r in LoadTextTable("level_of_difficulty"))
				list.Add(ToInt(r, 0));
			LevelofDifficulty = list.ToArray();
		}

		/// <summary>
		/// 홈런 배틀 AI 의 상태와 조정 값. Clear 는 진행 값을 비우고 조정 값을 파라미터 표의
		/// "ST_HOMERUNAI.필드" 줄에서 다시 넣는다.
		/// </summary>
		public struct ST_HOMERUNAI
		{
			public int aiState;					// 0~3 타격 결과 단계
			public int aiCombo;
			public bool isaiFiver;
			public int aiFiverCnt;
			public int aiUserItemCnt;
			public int[] aiPerBasic;			// 단계별 기본 확률
			public float[] aiPercent;			// 이번 타격의 단계별 누적 확률
			public int[] aiscore;				// 단계별 점수
			public int aicomboscorevlaue;
			public float aicombostatevlaue;
			public float aicriticalvlaue;
			public float aiuseritemvlaue;
			public float contact_item;
			public int item_active_min;
			public int item_rand1;
			public int item_rand2;

			public void Clear()
			{
				object boxed = new ST_HOMERUNAI();
				foreach (string[] row in Database.GetInstance().m_listParameterRows)
				{
					string[] path = row[0].Trim().Split('.');
					if (path.Length == 2 && path[0] == "ST_HOMERUNAI")
						SetParameter(boxed, new string[] { path[1] }, 0, row);
				}
				this = (ST_HOMERUNAI)boxed;
				if (aiPerBasic == null || aiPerBasic.Length < 4) aiPerBasic = new int[4];
				if (aiscore == null || aiscore.Length < 4) aiscore = new int[4];
				aiPercent = new float[4];
			}
		}
	}
}
