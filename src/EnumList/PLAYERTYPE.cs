namespace EnumList
{
	/// <summary>
	/// Card kind of a player index, as Get_PlayerType's callers test it: 0 draws a batter, 1 a
	/// pitcher; Get_PlayerType gives PITCHHER for the 2xxxxx ids, the batters' ids everywhere else
	/// (Chat_Line, SevenDays, Menu_Loading_EventCard), so PITCHHER stands first.
	/// </summary>
	public enum PLAYERTYPE
	{
		PITCHHER,
		BATTER,
	}
}
