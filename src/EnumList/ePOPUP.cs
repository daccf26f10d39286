namespace EnumList
{
	//팝업 종류
	public enum ePOPUP
	{
		/// <summary>
		/// NONE is 0 and MAX is 5.
		/// </summary>
		NONE = 0,
		OK,
		YESNO,
		PLAYERINFO,
		PLAYERINFO2,
		MAX,
		TEAM_POPUP,		// team page opened outside the main view
	}
}
