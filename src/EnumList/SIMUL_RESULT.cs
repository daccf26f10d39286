namespace EnumList
{
	/// <summary>
	/// Simulated plate results share AB_RESULT's numbering, which Set_ABResult records: the
	/// simulator returns 0 for a strikeout, 13 for a hit-by-pitch and 14 for a walk, hits from 7
	/// up to HIT_HR put the batter on base, results up to OUT_SAC_FLY end the at-bat, and the
	/// steal results come after it.
	/// </summary>
	public enum SIMUL_RESULT
	{
		OUT_GROUND = 1,		// AB_RESULT.BOUND_OUT
		OUT_FLY = 2,		// AB_RESULT.FLY_OUT
		OUT_DOUBLE = 3,		// AB_RESULT.DOUBLE_OUT
		OUT_SAC_BUNT = 5,	// AB_RESULT.SACRIFICE_BUNT (MatchSimul lists 22, SHB, beside it)
		BUNT_HIT = 8,		// AB_RESULT.BASE1_BUNT
		HBP = 13,
		WALK = 14,			// AB_RESULT.BB
		IK_1 = 15,		// AB_RESULT.ERR_1B
		HIT_1B = 16,
		IK_2 = 17,		// AB_RESULT.ERR_2B
		HIT_2B = 18,
		IK_3 = 19,		// AB_RESULT.ERR_3B
		HIT_3B = 20,
		HIT_HR = 21,
		OUT_SAC_FLY = 23,	// AB_RESULT.SHF
		STEAL_2TH_SAFE = 24,	// runner on first reaches second
		STEAL_3TH_OUT = 25,		// runner on first caught
		STEAL_HOME_SAVE = 26,	// runner on second reaches third
		STEAL_HOME_OUT = 27,	// runner on second caught
	}
}
