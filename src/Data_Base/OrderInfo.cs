using UnityEngine;

namespace Data_Base
{
	/// <summary>
	/// 한 팀의 경기 중 타순과 투수: 선발 9칸의 선수 슬롯, 지금 타순 자리, 지금 타자와 투수의 팀 슬롯, 벤치.
	/// </summary>
	public class OrderInfo
	{
		public const int STARTING_MAX = 9;

		public int[] BatterStartingSlot = new int[STARTING_MAX];	// 타순 → 팀 타자 슬롯
		public int BatterStartingRotation;							// 지금 타순 자리 (0~8)
		public int BatterCurrentIdx;								// 지금 타자의 팀 슬롯
		public int PitcherCurrentIdx;								// 지금 투수의 팀 슬롯
		public int[] BatterBenchSlot = new int[TeamInfo.BATTER_MAX];
		public int BatterBenchCount;
		public int[] PitcherBenchSlot = new int[TeamInfo.PITCHER_MAX];
		public int PitcherBenchCount;
	}
}
