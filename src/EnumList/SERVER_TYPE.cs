namespace EnumList
{
	/// <summary>
	/// TCP servers by socket index, numbered as Network.E_SOCKETTYPE (chat 0, game 1): the battle
	/// server is the game socket.
	/// </summary>
	public enum SERVER_TYPE
	{
		SRVTYPE_BATTLE = 1,
	}
}
