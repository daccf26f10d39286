namespace EnumList
{
	/// <summary>
	/// Score board columns: 15 is the run total (Single_RewardOk reads the totals there).
	/// </summary>
	public enum Info
	{
		iRUN = 15,
	}
}
