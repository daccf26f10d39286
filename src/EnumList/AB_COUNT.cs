namespace EnumList
{
	/// <summary>
	/// Card-battle counters. CARD_COUNT is the step by which one roulette spin moves the reward
	/// index (Add_GameCard), so it is 1.
	/// </summary>
	public enum AB_COUNT
	{
		CARD_COUNT = 1,
	}
}
