namespace EnumList
{
	/// <summary>
	/// Who used a home-run battle item: 0 is the player and 1 the opponent, as Use_HBItemOffLine
	/// tells them apart.
	/// </summary>
	public enum HB_ITEM_USE_TYPE
	{
		USER,
		AI,
	}
}
