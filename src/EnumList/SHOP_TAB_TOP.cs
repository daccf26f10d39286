namespace EnumList
{
	/// <summary>
	/// Declares a top shop tab enum with the single value AMATEUR.
	/// </summary>
	public enum SHOP_TAB_TOP
	{
		AMATEUR,
	}
}
