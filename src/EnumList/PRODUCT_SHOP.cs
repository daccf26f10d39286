namespace EnumList
{
	/// <summary>
	/// Shop middle tabs as NewShopPage.M_TAB numbers them, named by the list each tab sells:
	/// use items (ITEM 1), packages (PACKAGE 2), equipment (3), cash (MAGU 4), gold (GOLD 5),
	/// magu bats (BAT 6), player cards (SCOUT 0). m_nSelect holds each tab's selection at tab + 1.
	/// </summary>
	public enum PRODUCT_SHOP
	{
		CARD = 0,
		BAT = 1,
		BAL = 2,
		EQUIP = 3,
		CASH = 4,
		GUNY = 5,
		MAGU = 6,
	}
}
