/*
 * Holds eight direction constants, from S 0 turning through W and N to SE 7, with NONE -1 and MAX
 * 8.
 */
namespace EnumList
{
	static class ARROW
	{
		public const int NONE = -1;
		public const int S = 0;
		public const int SW = 1;
		public const int W = 2;
		public const int NW = 3;
		public const int N = 4;
		public const int NE = 5;
		public const int E = 6;
		public const int SE = 7;
		public const int MAX = 8;
	};
}
