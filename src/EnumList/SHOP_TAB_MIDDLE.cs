namespace EnumList
{
	/// <summary>
	/// Declares a middle shop tab enum with the single value SPECIAL.
	/// </summary>
	public enum SHOP_TAB_MIDDLE
	{
		SPECIAL,
	}
}
