namespace EnumList
{
	/// <summary>
	/// Price types PriceChecking is called with: 0 gold, 1 cash, 4 the remaining kind (the three
	/// values Menu_BattleVs passes).
	/// </summary>
	public enum PRICE_CHECKING
	{
		GUNY = 0,
		CASH = 1,
		NOITEM = 4,
	}
}
