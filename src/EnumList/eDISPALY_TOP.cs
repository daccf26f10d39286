namespace EnumList
{
	/// <summary>
	/// Frame top types, numbered as eFRAME_TOP_TYPE: the team page is 10 (TEAM_MGR), the mix
	/// formula 26 (MIX_FORMULA).
	/// </summary>
	public enum eDISPALY_TOP
	{
		MYPAGE = 10,
		CHANGE_MIX_FORMULA = 26,
	}
}
