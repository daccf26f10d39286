namespace EnumList
{
	/// <summary>
	/// Fielder slots as Match_Get_DefenseCurPosition takes them, in DEF_TYPE order: the catcher is 1.
	/// </summary>
	public enum POSITION_MODE
	{
		POS_CATCHER = 1,
	}
}
