/// <summary>Constants of the TCP connections.</summary>
public class NETWORK
{
	/// <summary>The manager's two sockets: chat, and the battle (game) server.</summary>
	public enum TCP_SOCKET_INDEX
	{
		SOCKET_INDEX_CHATTING = 0,
		SOCKET_INDEX_BATTLE = 1,
	}
}

/// <summary>
/// The answers CNetReceive tells apart. A request and its answer share one wire id
/// (Network.E_TCPPACKET), and the login answer means something else on each socket, so
/// CNetworkManager turns socket and wire id into one of these before handing the body over.
/// </summary>
public enum PROTOCOL_ID
{
	/// <summary>Login answered on the chat socket: the client goes on to enter its room.</summary>
	SC_RES_CHATTING_ROOM_QUICK_ENTER = 1,
	SC_RES_CHATTING_ROOM_ENTER,
	SC_RES_CHATTING_SEND,
	/// <summary>A card acquisition was announced to everyone.</summary>
	SC_RES_CHATTING_SEND_ALL,
	SC_RES_CHATTING_SEND_BOAST,
	SC_RES_CHATTING_SEND_PLAYER,
	/// <summary>The nickname and picture were updated (modify user info).</summary>
	SC_RES_CHATTING_SEND_PLAYER_PICTURE,

	/// <summary>Login answered on the battle socket: the client joins or registers.</summary>
	SC_RES_HRBATTLEMATCHING_CONNECT,
	SC_RES_HRBATTLE_REGISTER,
	SC_RES_HRBATTLE_JOIN,
	/// <summary>The battle scene has loaded on both sides.</summary>
	SC_RES_HRBATTLE_START,
	/// <summary>The answer to ready: the player's own new state.</summary>
	SC_RES_HRBATTLE_CHANGE_STATE,
	SC_RES_HRBATTLE_REMATCH_INVITE,
	SC_RES_HRBATTLE_LEAVE,
}
