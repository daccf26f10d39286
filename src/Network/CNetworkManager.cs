using System;
using UnityEngine;
using Network;

/// <summary>
/// The TCP side of the game: two connections, chat (socket 0) and the battle server (socket 1),
/// both to the server Game_Setting.Get_TcpGameServerUrl() names. CNetSend builds what goes out;
/// what comes in is queued by the sockets' receive threads and handed, in Update on the frame
/// loop, to CNetReceive by its message id. A socket that sent nothing
/// for PING_INTERVAL seconds sends a ping.
/// </summary>
public class CNetworkManager : MonoBehaviour
{
	private const float PING_INTERVAL = 10f;
	private const float CHAT_RECONNECT_INTERVAL = 5f;

	private static CNetworkManager m_Instance;

	public CNetSend m_netsend;
	public CNetReceive m_netreceive;

	/// <summary>The last card acquisition announced to the chat room.</summary>
	public Packet_CS_AcquireCard AcquirePacket = new Packet_CS_AcquireCard();
	/// <summary>This player's battle registration, filled before each register.</summary>
	public Packet_CS_BattleRegister m_MyRegisterPacket = new Packet_CS_BattleRegister();
	/// <summary>The opponent of the current battle.</summary>
	public Packet_SC_BattleJoin m_BattleJoin = new Packet_SC_BattleJoin();

	/// <summary>The key of the match the server assigned; -1 while there is none.</summary>
	public int m_gamekey = -1;
	/// <summary>The score that wins the battle, from its start notice.</summary>
	public int m_gameMaxscore;
	/// <summary>Set while the chat room to enter is left to the server to pick.</summary>
	public bool bCheckRecommandChannel;
	public bool isChallengeHomerunBattle;
	/// <summary>Set when the battle socket was reopened to go back into an interrupted match.</summary>
	public bool m_bReconnectGameServer;
	/// <summary>When set, a chat connection that drops is opened again by the manager.</summary>
	public bool m_bEnableAutoReconnectChatServer;

	private readonly CTCPSocket[] m_tcpSockets = { new CTCPSocket(), new CTCPSocket() };
	private readonly float[] m_fLastSendTime = new float[2];
	private bool m_bChatWanted;
	private float m_fNextChatReconnect;


	public static CNetworkManager GetInstance()
	{
		if (m_Instance == null)
		{
			GameObject go = new GameObject("CNetworkManager");
			DontDestroyOnLoad(go);
			go.AddComponent<CNetworkManager>();
		}
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
		m_netsend = new CNetSend(this);
		m_netreceive = new CNetReceive(this);
	}

	void OnDestroy()
	{
		DisconnectAll();
		if (m_Instance == this)
			m_Instance = null;
	}

	void Update()
	{
		for (int i = 0; i < m_tcpSockets.Length; i++)
		{
			byte[] packet;
			while ((packet = m_tcpSockets[i].PopPacket()) != null)
			{
				try
				{
					Dispatch(i, (E_TCPPACKET)CTCPSocket.GetPacketMessage(packet), CTCPSocket.GetBody(packet));
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}

			if (m_tcpSockets[i].IsConnected() && Time.realtimeSinceStartup - m_fLastSendTime[i] >= PING_INTERVAL)
				m_netsend.Send_Ping(i);
		}

		if (m_bEnableAutoReconnectChatServer && m_bChatWanted && !m_tcpSockets[0].IsConnected() && Time.realtimeSinceStartup >= m_fNextChatReconnect)
		{
			m_fNextChatReconnect = Time.realtimeSinceStartup + CHAT_RECONNECT_INTERVAL;
			Connect((int)E_SOCKETTYPE.CHAT, Game_Setting.Get_TcpGameServerUrl());
		}
	}

	/// <summary>Hands one received body to its handler; the login and user-info answers depend on the socket.</summary>
	private void Dispatch(int nSocket, E_TCPPACKET ePacket, byte[] byBody)
	{
		bool bChat = nSocket == (int)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING;
		switch (ePacket)
		{
			case E_TCPPACKET.COMM_BP_ERROR:					m_netreceive.Receive_Error(byBody); break;
			case E_TCPPACKET.COMM_SC_LOGIN:
				if (bChat)
					m_netreceive.Receive_ChatResult(byBody, (int)PROTOCOL_ID.SC_RES_CHATTING_ROOM_QUICK_ENTER);
				else
					m_netreceive.Receive_GameResult(byBody, (int)PROTOCOL_ID.SC_RES_HRBATTLEMATCHING_CONNECT);
				break;
			case E_TCPPACKET.COMM_SC_MODIFY_USERINFO:
				if (bChat)
					m_netreceive.Receive_ChatResult(byBody, (int)PROTOCOL_ID.SC_RES_CHATTING_SEND_PLAYER_PICTURE);
				break;

			case E_TCPPACKET.COMM_SC_ROOM_ENTER:			m_netreceive.Receive_ChatResult(byBody, (int)PROTOCOL_ID.SC_RES_CHATTING_ROOM_ENTER); break;
			case E_TCPPACKET.COMM_SC_CHAT:					m_netreceive.Receive_ChatResult(byBody, (int)PROTOCOL_ID.SC_RES_CHATTING_SEND); break;
			case E_TCPPACKET.COMM_SC_ACQUIRECARD:			m_netreceive.Receive_ChatResult(byBody, (int)PROTOCOL_ID.SC_RES_CHATTING_SEND_ALL); break;
			case E_TCPPACKET.COMM_SC_ROOMBOASTPLAYER:		m_netreceive.Receive_ChatResult(byBody, (int)PROTOCOL_ID.SC_RES_CHATTING_SEND_PLAYER); break;
			case E_TCPPACKET.COMM_SC_ROOMBOAST:				m_netreceive.Receive_ChatResult(byBody, (int)PROTOCOL_ID.SC_RES_CHATTING_SEND_BOAST); break;
			case E_TCPPACKET.COMM_SC_NOTICE_ROOMACCESS:		m_netreceive.Receive_NoticeRoom(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTICE_CHAT:			m_netreceive.Receive_NoticeChatting(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTICE_ACQUIRECARD:	m_netreceive.Receive_NoticeAcquireCard(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTICE_BOASTPLAYER:	m_netreceive.Receive_NoticeBoastplayer(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTICE_BOAST:			m_netreceive.Receive_NoticeBoast(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTICE_ADMIN:			m_netreceive.Receive_NoticeAdmin(byBody); break;
			case E_TCPPACKET.COMM_SC_USER_KICK:				m_netreceive.Receive_KickUser(byBody); break;

			case E_TCPPACKET.COMM_SC_BATTLEREGISTER:		m_netreceive.Receive_GameResult(byBody, (int)PROTOCOL_ID.SC_RES_HRBATTLE_REGISTER); break;
			case E_TCPPACKET.COMM_SC_BATTLEJOIN:			m_netreceive.Receive_GameResult(byBody, (int)PROTOCOL_ID.SC_RES_HRBATTLE_JOIN); break;
			case E_TCPPACKET.COMM_SC_BATTLELEAVE:			m_netreceive.Receive_GameResult(byBody, (int)PROTOCOL_ID.SC_RES_HRBATTLE_LEAVE); break;
			case E_TCPPACKET.COMM_SC_BATTLEREADY:			m_netreceive.Receive_GameResult(byBody, (int)PROTOCOL_ID.SC_RES_HRBATTLE_CHANGE_STATE); break;
			case E_TCPPACKET.COMM_SC_BATTLELOADING:			m_netreceive.Receive_GameResult(byBody, (int)PROTOCOL_ID.SC_RES_HRBATTLE_START); break;
			case E_TCPPACKET.COMM_SC_BATTLEREMATCH:			m_netreceive.Receive_GameResult(byBody, (int)PROTOCOL_ID.SC_RES_HRBATTLE_REMATCH_INVITE); break;
			case E_TCPPACKET.COMM_SC_BATTLEOBTAINSCORE:		m_netreceive.Receive_BattleObtainScore(byBody); break;
			case E_TCPPACKET.COMMON_SC_BATTLEUSEITEM:		m_netreceive.Receive_BattleUseItem(byBody); break;
			case E_TCPPACKET.COMMON_SC_BATTLEGETITEM:		m_netreceive.Receive_BattleGetItem(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLEREGISTER:	m_netreceive.Receive_NotiBattleRegister(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLECHANGESTATE:	m_netreceive.Receive_NotiBattleChangeState(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLESTART:		m_netreceive.Receive_NotiBattleStart(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLEEND:			m_netreceive.Receive_NotiBattleEnd(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLENOWSCORE:	m_netreceive.Receive_NotiBattleNowScore(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLEREMATCH:		m_netreceive.Receive_NotiBattleRematch(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLEREMATCHANSWER:	m_netreceive.Receive_NotiBattleRematchAnswer(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLEATTACK:		m_netreceive.Receive_NotiBattleAttack(byBody); break;
			case E_TCPPACKET.COMM_SC_NOTIBATTLEGETITEM:		m_netreceive.Receive_NotiBattleGetItem(byBody); break;

			// answers that carry only a result: the notices that follow do the work
			case E_TCPPACKET.COMM_PING:
			case E_TCPPACKET.COMM_SC_BATTLEREMATCHANSWER:
			case E_TCPPACKET.COMM_BATTLE_RANDOM_MATCH_REGISTER:
				break;

			default:
				// the PvP protocol (friend rooms, relays, sync) is handled by CPacketProcessFunction
				if (!CPacketProcessFunction.GetInstance().ReceivePacket(ePacket, byBody))
					Debug.LogError("TCP message not handled: " + ePacket);
				break;
		}
	}


	public CTCPSocket Get_TcpSoket(int nIndex)
	{
		return m_tcpSockets[nIndex];
	}

	/// <summary>Connects the socket to the TCP server and logs in on it; false when it cannot connect.</summary>
	public bool DoNetworking(E_SOCKETTYPE eSocket)
	{
		if (eSocket == E_SOCKETTYPE.CHAT)
		{
			m_bChatWanted = true;
			m_fNextChatReconnect = Time.realtimeSinceStartup + CHAT_RECONNECT_INTERVAL;
		}
		return Connect((int)eSocket, Game_Setting.Get_TcpGameServerUrl());
	}

	/// <summary>Connects for a match of the given game and match type, logging in on the socket.</summary>
	public bool MatchNetworking(E_SOCKETTYPE eSocket, E_PVPGAME_TYPE eGame, E_PVPMATCH_TYPE eMatch)
	{
		CPacketProcessFunction.GetInstance().PvPGameType = eGame;
		CPacketProcessFunction.GetInstance().PvPMatchType = eMatch;
		return DoNetworking(eSocket);
	}

	public void ReconnectToChatServer()
	{
		DoNetworking(E_SOCKETTYPE.CHAT);
	}

	/// <summary>
	/// The match was placed on the battle server at "ip:port": the battle socket moves there and
	/// logs in again, and the login answer then joins the match with the game key.
	/// </summary>
	public void CallBackMathServerChange(string strIPnPort)
	{
		Connect((int)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE, strIPnPort);
	}

	/// <summary>Entering a chat room failed or was left to a fallback: enters the room given instead.</summary>
	public void CallBackChattingRoomChange(int nRoomNumber)
	{
		m_netsend.Send_ChattingRoomEnter(nRoomNumber);
	}

	private bool Connect(int nSocket, string strIPnPort)
	{
		CTCPSocket socket = m_tcpSockets[nSocket];
		socket.SetIPnPort(strIPnPort);
		if (!socket.Connect())
			return false;

		m_netsend.Send_Login(nSocket);
		return true;
	}

	public void Disconnect(E_SOCKETTYPE eSocket)
	{
		if (eSocket == E_SOCKETTYPE.CHAT)
			m_bChatWanted = false;
		m_tcpSockets[(int)eSocket].Close();
	}

	public void DisconnectAll()
	{
		Disconnect(E_SOCKETTYPE.CHAT);
		Disconnect(E_SOCKETTYPE.GAME);
	}

	public bool IsConnect(E_SOCKETTYPE eSocket)
	{
		return m_tcpSockets[(int)eSocket].IsConnected();
	}

	/// <summary>Whether the device has a network at all.</summary>
	public bool IsNetworkConnect()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>Restarts the ping wait of a socket: called whenever a packet is sent on it.</summary>
	public void Init_PingSend(int nSocket)
	{
		m_fLastSendTime[nSocket] = Time.realtimeSinceStartup;
	}

	public void Init_GameKey()
	{
		m_gamekey = -1;
	}

	public string Get_nickname()
	{
		return Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;
	}

	/// <summary>The player's id on the battle server: the account's index (the pages ask the web server for the rival's account by it); 0 before login.</summary>
	public long Get_GameID()
	{
		return Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq;
	}
}
