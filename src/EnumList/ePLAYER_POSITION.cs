namespace EnumList
{
	/// <summary>
	/// Card classes: batter 0, pitcher 1, staff 2, cheer 3.
	/// </summary>
	public enum ePLAYER_POSITION
	{
		BAT,
		PIT,
		STAFF,
		CHEER,
	}
}
