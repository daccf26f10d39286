/*
 * Holds pitcher position codes SP 10, RP 11 and CP 12, after the batter codes 1 to 9.
 */
namespace EnumList
{
	static class PITCHER_POSITION
	{
		public const int SP = 10;
		public const int RP = 11;
		public const int CP = 12;
	};
}
