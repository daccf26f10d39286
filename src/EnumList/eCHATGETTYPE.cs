namespace EnumList
{
	/// <summary>
	/// Where a boasted item came from, numbered as eCHAT_GAINPLACE (6 bought equipment, 7 opened
	/// equipment).
	/// </summary>
	public enum eCHATGETTYPE
	{
		SHOP_USE = 6,
		BOX_OPEN = 7,
	}
}
