namespace EnumList
{
	/// <summary>
	/// Labels of the inventory info box: 0 the item name, 1 its description (the empty-tab texts
	/// fill the same two labels).
	/// </summary>
	public enum CardIntroText
	{
		C_TermsName,
		C_TermsDescription,
	}
}
