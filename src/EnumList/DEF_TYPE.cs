namespace EnumList
{
	/// <summary>
	/// Starts at -1, so DH is 0 and P is 9; this ordering does not match the BATTER_POSITION
	/// constants, where DH is 1.
	/// </summary>
	public enum DEF_TYPE
	{
		NONE = -1,
		DH,
		C,
		B1,
		B2,
		B3,
		SS,
		LF,
		CF,
		RF,
		P,
		MAX,

		// Bounds of the infield: LEFT is the last infielder (SS), RC the first outfielder (LF).
		LEFT = SS,
		RC = LF,
	}
}
