namespace EnumList
{
	/// <summary>
	/// Bit flags, one per base: BASE1 | BASE3 gives 5, which is BASE13, and all three give FULL
	/// (7).
	/// </summary>
	public enum BASE_STATE 
	{
		NONE = 0,
		BASE1 = 1,
		BASE2 = 2,
		BASE3 = 4,
		BASE12 = 3,
		BASE13 = 5,
		BASE23 = 6,
		FULL = 7,
	};

	public enum BASE_TYPE
	{
		NONE = -1,
		HOME = 0,
		BASE1,
		BASE2, 
		BASE3,
		MAX,

		// The same numbers under the names the fielding code uses, and as the card kinds the
		// line-up and owned-card code uses: batter 0, pitcher 1, staff 2, cheer 3.
		HOME_BASE = HOME,
		BASE_1 = BASE1,
		BASE_2 = BASE2,
		BASE_3 = BASE3,
		BATTER = 0,
		PICHTER = 1,
		STAFF = 2,
		FAMILY = 3,
	};
}
