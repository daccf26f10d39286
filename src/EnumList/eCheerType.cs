namespace EnumList
{
	/// <summary>
	/// Cheer voices, as Play_Cheer takes them (mgvoice file numbers): the team-management series
	/// starts at 2501, before the 2502 to 2507 the team and enchant screens play.
	/// </summary>
	public enum eCheerType
	{
		TEAM = 2501,
	}
}
