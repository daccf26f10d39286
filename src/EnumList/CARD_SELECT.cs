namespace EnumList
{
	/// <summary>
	/// Which cell of a two-item inventory row is selected; HaveItemList tests 1 and 2.
	/// </summary>
	public enum CARD_SELECT
	{
		CARD,
		FIRST,
		SECOND,
	}
}
