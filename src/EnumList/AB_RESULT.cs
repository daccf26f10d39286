namespace EnumList
{
	/// <summary>
	/// Negative values mark run or inning-change events and stay below NONE, so a check like value
	/// &gt;= 0 selects only at-bat outcomes.
	/// </summary>
	public enum AB_RESULT
	{
		CHANGE_3OUT = -6,
		SCORE_1 = -5,
		SCORE_2 = -4,
		SCORE_3 = -3,
		SCORE_4 = -2,
		NONE = -1,
		K_OUT = 0,
		BOUND_OUT,
		FLY_OUT,
		DOUBLE_OUT,
		OUT,
		SACRIFICE_BUNT,
		ERR,
		HR_RUN,
		BASE1_BUNT,
		BASE2_BUNT,
		BASE3_BUNT,
		HR_BUNT,
		HR_RUN_BUNT,
		HBP,
		BB,
		ERR_1B,
		BASE1,
		ERR_2B,
		BASE2,
		ERR_3B,
		BASE3,
		HR,
		SHB,
		SHF,
		STEAL_SUCCESS,
		CAUGHT_STEALING,
		STEAL_SUCCESS_3B,
		CAUGHT_STEALING_3B,
		STEAL_SUCCESS_HOME,
		CAUGHT_STEALING_HOME,
		MAX,

		// CHANCE is the first result that puts the batter on base with a hit (the card roulette
		// rewards it and above). The reels draw results below EDGE_CASE: the plate results up to HR.
		CHANCE = BASE1_BUNT,
		EDGE_CASE = SHB,
	};
}
