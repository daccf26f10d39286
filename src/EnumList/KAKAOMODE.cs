namespace EnumList
{
	/// <summary>
	/// Tabs of the friend page, numbered as FRIENDMANAGE_TAB: the game friend tab is 1.
	/// </summary>
	public enum KAKAOMODE
	{
		FRIEND = 1,
	}
}
