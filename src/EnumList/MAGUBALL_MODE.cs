namespace EnumList
{
	/// <summary>
	/// Magu ball shop kinds, numbered as MaguballShop.eMAGUSHOP_TYPE: 0 premium (the monthly list),
	/// 1 normal, 2 discount, 3 smart package.
	/// </summary>
	public enum MAGUBALL_MODE
	{
		MONTH = 0,
		BASIC = 1,
		DISCOUNT = 2,
		CHARACT = 3,
	}
}
