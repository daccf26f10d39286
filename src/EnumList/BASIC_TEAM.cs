namespace EnumList
{
	/// <summary>
	/// The two basic teams, as team indices (eTEAM_DB_INDEX TWWHITE 75 and TWHONG 76).
	/// </summary>
	public enum BASIC_TEAM
	{
		WHITE = 75,
		RED = 76,
	}
}
