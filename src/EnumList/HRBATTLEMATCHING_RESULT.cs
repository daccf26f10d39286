namespace EnumList
{
	/// <summary>
	/// Home-run battle matching results: 0 is success.
	/// </summary>
	public enum HRBATTLEMATCHING_RESULT
	{
		LEAVE_FAIL = 1,
	}
}
