namespace EnumList
{
	/// <summary>
	/// Tabs of the price-buy popup (m_nPricebuyTab): 0 buys cash, 1 buys gold (a gold shortage
	/// opens tab 1, a cash shortage tab 0), 2 buys magu balls. The event tables follow.
	/// </summary>
	public enum PLAYER_BUY_TAB
	{
		CASH = 0,
		GUNY = 1,
		FREE = 3,
		MONTHTABLE = 4,
		BARGAINTABLE = 5,
		PACKAGE = 6,
		COLLABOTABLE = 7,
	}
}
