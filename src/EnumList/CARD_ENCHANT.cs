/*
 * Groups enchant codes by tens: 1 to 6, then 11 to 16, 21 to 28 and 31 to 38.
 */
namespace EnumList
{
	public enum CARD_ENCHANT
	{
		NONE		= 0,
		PT,
		PS,
		PF,
		CT,
		CS,
		CF,
		/// <summary>
		/// Each ALL code is its base code plus 10, so ALLPT is 11 for PT 1 and ALLW is 31 for W 21.
		/// </summary>
		ALLPT = 11,
		ALLPS,
		ALLPF,
		ALLCT,
		ALLCS,
		ALLCF,
		W = 21,
		A,
		S,
		D,
		C,
		Z,
		X,
		F,
		ALLW = 31,
		ALLA,
		ALLS,
		ALLD,
		ALLC,
		ALLZ,
		ALLX,
		ALLF
	};
}
