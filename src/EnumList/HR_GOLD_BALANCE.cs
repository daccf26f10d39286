/*
 * Holds fixed gold amounts for home-run events. The three bonus tiers double at each step, from 15
 * to 30 to 60, and perfect gives 15 against 5 for great.
 */
namespace EnumList
{
	static class HR_GOLD_BALANCE
	{
		public const int homerun_gold_perfect = 15;
		public const int homerun_gold_great = 5;
		public const int homerun_gold_direction = 5;
		public const int homerun_gold_piver = 30;
		public const int homerun_gold_critical = 30;
		public const int homerun_gold_bouns_good = 15;
		public const int homerun_gold_bouns_great = 30;
		public const int homerun_gold_bouns_perfect = 60;	
	};
}
