namespace EnumList
{
	/// <summary>
	/// m_nResultMode values: 0 returns to the lobby (MainMenu.SetMainMenu).
	/// </summary>
	public enum RESULTSTATS
	{
		BACK = 0,
	}
}
