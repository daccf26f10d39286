namespace EnumList
{
	/// <summary>
	/// Card kind of a player index: batter 0, pitcher 1, as Get_PlayerType's callers test it.
	/// </summary>
	public enum PLAYERTYPE
	{
		BATTER,
		PITCHHER,
	}
}
