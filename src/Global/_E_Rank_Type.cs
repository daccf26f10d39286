namespace Global
{
	/// <summary>
	/// League reward rows: 0 gives rank ranges (RankingPage), any other type percent ranges.
	/// </summary>
	public enum _E_Rank_Type
	{
		OnlyMy = 0,
	}
}
