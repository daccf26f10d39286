/*
 * Holds batter position codes DH 1 to RF 9 and leaves 0 unused; PITCHER_POSITION continues at 10.
 */
namespace EnumList
{
	static class BATTER_POSITION
	{
		public const int DH = 1;
		public const int C = 2;
		public const int B1 = 3;
		public const int B2 = 4;
		public const int B3 = 5;
		public const int SS = 6;
		public const int LF = 7;
		public const int CF = 8;
		public const int RF = 9;
	};
}
