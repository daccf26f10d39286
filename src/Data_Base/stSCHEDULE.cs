using UnityEngine;
using System.Collections.Generic;

namespace Data_Base
{
	/// <summary>
	/// 싱글 시즌 일정. 난이도(0 어려움, 1 보통, 2 쉬움)마다 경기일 표가 있고, 한 경기일은 맞붙는 두 팀의
	/// 시즌 전 순위를 짝지어 적은 줄이다. 결과와 점수는 [팀, 경기] 로 모은다.
	/// </summary>
	public struct stSCHEDULE
	{
		public int myLeague;
		public int myTeam;
		public int myYear;							// 시즌 연도 (1 부터)
		public int difficulty;
		public int singleModeType;
		public stDATAINT game;						// 치른 경기 수 (새 시즌은 0)
		public int gameMax;
		public int nnRestGame_cnt;					// 오늘 자동으로 치른 다른 팀 경기 수

		public int m_nMaxTeam;
		public int[] m_nMaxWeeks;					// 난이도별 경기 수
		public int[] m_nMaxGoldendGloveWeeks;		// 난이도별 골든글러브 집계 경기 수
		public int[] m_listScheduleTableEasy;		// 경기일마다 (팀 수 / 2 * 2) 칸
		public int[] m_listScheduleTableNormal;
		public int[] m_listScheduleTableHard;
		public int[,,] schedule;					// [0, 대진, 0/1] 오늘의 대진 (시즌 전 순위)

		public int[] BeforeSeasonRanking;			// 팀 → 시즌 전 순위
		public int[] SeasonRanking;					// 팀 → 지금 순위
		public int[,] gameResult;					// [팀, 경기] 1 승, 2 무, 3 패
		public int[,] scheduleScore;				// [팀, 경기] 득점, 아직이면 -1
		public int[] scheduleLoseScore;				// 팀 → 마지막 경기 실점
		public int[] gameResult_Rest_Today;			// [팀 + 경기 수 × 팀 수]
		public int[] scheduleScore_Rest_Today;

		/// <summary>
		/// 일정 표를 읽는다. _league 가 0 이상이면 그 리그로 바꾼다. 표 "schedule_setting" (난이도, 경기 수,
		/// 골든글러브 경기 수) 과 "schedule_easy"/"schedule_normal"/"schedule_hard" (경기일마다 한 줄, 순위 짝들).
		/// 팀 수는 리그 팀 표에서 오고, 시즌 전 순위는 팀 순서로, 결과와 점수는 비운다. 연도가 아직 없으면 첫 해(1)로 둔다.
		/// </summary>
		public void LoadTable(int _league)
		{
			if (_league >= 0)
				myLeague = _league;

			m_nMaxWeeks = new int[3];
			m_nMaxGoldendGloveWeeks = new int[3];
			foreach (string[] r in Database.LoadTextTable("schedule_setting"))
			{
				int d = Database.ToInt(r, 0);
				if (d < 0 || d >= 3) continue;
				m_nMaxWeeks[d] = Database.ToInt(r, 1);
				m_nMaxGoldendGloveWeeks[d] = Database.ToInt(r, 2);
			}

			m_nMaxTeam = PlayerData.GetInstance().m_LeagueTeam.Length;
			int nMax = m_nMaxTeam / 2 * 2;
			m_listScheduleTableEasy = LoadDays("schedule_easy", nMax);
			m_listScheduleTableNormal = LoadDays("schedule_normal", nMax);
			m_listScheduleTableHard = LoadDays("schedule_hard", nMax);

			int weeks = Mathf.Max(m_nMaxWeeks[0], Mathf.Max(m_nMaxWeeks[1], m_nMaxWeeks[2]));
			schedule = new int[1, Mathf.Max(1, nMax / 2), 2];
			BeforeSeasonRanking = new int[m_nMaxTeam];
			SeasonRanking = new int[m_nMaxTeam];
			for (int i = 0; i < m_nMaxTeam; i++)
			{
				BeforeSeasonRanking[i] = i;
				SeasonRanking[i] = i + 1;
			}
			gameResult = new int[m_nMaxTeam, weeks];
			scheduleScore = new int[m_nMaxTeam, weeks];
			for (int t = 0; t < m_nMaxTeam; t++)
				for (int w = 0; w < weeks; w++)
					scheduleScore[t, w] = -1;
			scheduleLoseScore = new int[m_nMaxTeam];
			gameResult_Rest_Today = new int[m_nMaxTeam * Mathf.Max(1, m_nMaxTeam)];
			scheduleScore_Rest_Today = new int[m_nMaxTeam * Mathf.Max(1, m_nMaxTeam)];

			if (game == null)
			{
				game = new stDATAINT();
				Util.Utility.G_SetInt(game, 0);
			}
			if (myYear < 1)
				myYear = 1;
			gameMax = m_nMaxWeeks[Mathf.Clamp(difficulty, 0, 2)];
			nnRestGame_cnt = 0;
		}

		private static int[] LoadDays(string _table, int _perDay)
		{
			List<int> list = new List<int>();
			foreach (string[] r in Database.LoadTextTable(_table))
			{
				for (int i = 0; i < _perDay; i++)
					list.Add(Database.ToInt(r, i));
			}
			return list.ToArray();
		}
	}
}
