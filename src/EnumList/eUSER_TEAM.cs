namespace EnumList
{
	public enum eUSER_TEAM
	{
		HOME,
		AWAY,
	}
}
