namespace EnumList
{
	/// <summary>
	/// Lobby popup states, numbered as MainLobbyPage's chain: the daily state is 40, a state the
	/// chain waits in.
	/// </summary>
	public enum LOBBY_POPUP
	{
		DAILY_SPECIAL = 40,
	}
}
