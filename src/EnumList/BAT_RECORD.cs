/*
 * Indexes sixteen batting record stats from H1B 0 to E 15, with MAX 16.
 */
namespace EnumList
{
	public enum BAT_RECORD
	{
		H1B =0,
		H2B,
		H3B,
		HR,
		SB,
		K,
		HBP,
		BB,
		AB,
		RBI,
		RC,
		SHB,
		SHF,
		GAME,
		GIDP,
		E,
		MAX
	};
}
