/*
 * Indexes seventeen pitching record stats from W 0 to CB 16, with MAX 17.
 */
namespace EnumList
{
	public enum PIT_RECORD
	{
		W = 0,
		L,
		SV,
		HR,
		BB,
		K,
		R,
		O,
		HLD,
		H,
		P,
		HBP,
		GAME,
		DP,
		E,
		CG,
		CB,
		MAX
	};
}
