namespace EnumList
{
	/// <summary>
	/// Team sides, away 0 and home 1, as TEAM_DATA1 numbers them.
	/// </summary>
	public enum Teams
	{
		AWAY,
		HOME,
	}
}
