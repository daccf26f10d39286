using UnityEngine;

namespace Data_Base
{
	/// <summary>
	/// 경기 진행 상태: 이닝과 초/말, 볼카운트, 이닝별 점수와 안타 (팀 × 15 이닝). 값은 stDATAINT 로 감싸 둔다.
	/// </summary>
	public class stINFO
	{
		public const int INNING_MAX = 15;

		public stDATAINT inning = new stDATAINT();
		public bool bhalf;						// false: 초, true: 말
		public stDATAINT g_ball = new stDATAINT();
		public stDATAINT g_strike = new stDATAINT();
		public stDATAINT g_outCount = new stDATAINT();
		public stDATAINT[] g_score = new stDATAINT[2 * INNING_MAX];
		public int[] hit = new int[2 * INNING_MAX];

		public stINFO()
		{
			for (int i = 0; i < g_score.Length; i++)
				g_score[i] = new stDATAINT();
			Clear();
		}

		public void Clear()
		{
			Util.Utility.G_SetInt(inning, 0);
			bhalf = false;
			Util.Utility.G_SetInt(g_ball, 0);
			Util.Utility.G_SetInt(g_strike, 0);
			Util.Utility.G_SetInt(g_outCount, 0);
			for (int i = 0; i < g_score.Length; i++)
				Util.Utility.G_SetInt(g_score[i], 0);
			System.Array.Clear(hit, 0, hit.Length);
		}
	}
}
