namespace EnumList
{
	/// <summary>
	/// Slots of the home-run judgment counters, as the JudgArray comments in Net_Send give them.
	/// </summary>
	public enum eHITRESULT
	{
		HITRESULT_FEVER = 0,
		HITRESULT_CRITICAL = 1,
		HITRESULT_BONUS_GOOD1 = 2,
		HITRESULT_BONUS_GREAT = 3,
		HITRESULT_BONUS_PERFECT = 4,
		HITRESULT_SWING = 5,
		HITRESULT_PERFECT = 6,
		HITRESULT_HOMERUN = 7,
		HITRESULT_GOOD1 = 8,
		HITRESULT_3HIT = 9,
	}
}
