namespace EnumList
{
	/// <summary>
	/// Web view callers: 0 the shop popups.
	/// </summary>
	public enum eWEBVIEWTYPE
	{
		SHOP = 0,
	}
}
