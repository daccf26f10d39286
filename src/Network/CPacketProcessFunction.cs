using System;
using System.Collections.Generic;
using UnityEngine;

namespace Network
{
	/// <summary>
	/// The real-time PvP side of the battle connection: the kind of match being played and the
	/// packets of the PvP protocol, built with CPacketProcessSendData and sent on the battle socket.
	/// </summary>
	public partial class CPacketProcessFunction
	{
		private static CPacketProcessFunction m_Instance = null;

		public static CPacketProcessFunction GetInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new CPacketProcessFunction();
			}
			return m_Instance;
		}

		/// <summary>The game of the current match: league (season) or home-run battle.</summary>
		public E_PVPGAME_TYPE PvPGameType { get; set; }

		/// <summary>Whether the opponent was found at random or invited as a friend.</summary>
		public E_PVPMATCH_TYPE PvPMatchType { get; set; }

		/// <summary>Set when this client joins a rematch through the opponent's invite.</summary>
		public bool m_bInviteJoin;

		/// <summary>The match to go back into after an interruption (see CPacketProcessContinueGame).</summary>
		public NetBattleInvite m_RoomInfoReconnect;

		/// <summary>The friend match this player was invited to, while the invite is open.</summary>
		public NetBattleInvite m_RoomInfoInvite;

		/// <summary>The room this player opened for a friend match, until the friend is in or it is given up.</summary>
		public NetBattleInvite PvPRoomInfoCreate { get; private set; }

		/// <summary>Set while the opponent is a practice opponent the client plays itself.</summary>
		public bool m_bDemyData;

		/// <summary>What the player is busy with now; while any is held, PvP invites cannot be taken.</summary>
		private readonly HashSet<PVPINVITE_IMPOSSABLE> m_InviteImpossable = new HashSet<PVPINVITE_IMPOSSABLE>();

		/// <summary>
		/// Real-time PvP runs while the web server has a PvP league open (beta or full); otherwise
		/// the battle server's older register-and-join matching is used.
		/// </summary>
		public bool GetPvPActive()
		{
			return Network_Web.Net_Data.GetInstance().m_nPvPLeagueFlag != NetworkDefine.ePVP_INIT_DATA.NONE;
		}

		/// <summary>Whether a PvP match is on: PvP is active and the battle socket holds a joined opponent.</summary>
		public bool GetPvPGame()
		{
			return GetPvPActive()
				&& CNetworkManager.GetInstance().IsConnect(E_SOCKETTYPE.GAME)
				&& CNetworkManager.GetInstance().m_BattleJoin.bJoined;
		}

		/// <summary>Forgets the friend-match room this player opened.</summary>
		public void InitPvPRoomInfoCreate()
		{
			PvPRoomInfoCreate = null;
		}

		/// <summary>The player became busy with this (a game, a payment, the shop ...).</summary>
		public void PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE eReason)
		{
			m_InviteImpossable.Add(eReason);
		}

		public void PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE eReason)
		{
			m_InviteImpossable.Remove(eReason);
		}

		/// <summary>The player is busy with nothing any more.</summary>
		public void PvPInviteImpossable_Init()
		{
			m_InviteImpossable.Clear();
		}

		/// <summary>Registers for a random home-run battle, with the register packet CNetSend filled.</summary>
		public void sendBattleRandomMatchRegister()
		{
			SendRandomMatchRegister(E_PVPGAME_TYPE.PVPGAME_HOMERUN);
		}

		/// <summary>Registers for a random league (season) match, with the register packet CNetSend filled.</summary>
		public void sendBattleRandomMatchRegister_Season()
		{
			SendRandomMatchRegister(E_PVPGAME_TYPE.PVPGAME_LEAGUE);
		}

		/// <summary>
		/// Body: game type and match type (4 bytes each), then the player's register fields in the
		/// order and widths of the older battle register.
		/// </summary>
		private void SendRandomMatchRegister(E_PVPGAME_TYPE eGame)
		{
			PvPGameType = eGame;
			PvPMatchType = E_PVPMATCH_TYPE.PVPMATCH_RANDOM;

			CPacketProcessSendData sendData = new CPacketProcessSendData(E_TCPPACKET.COMM_BATTLE_RANDOM_MATCH_REGISTER);
			sendData.SetInt32((int)PvPGameType);
			sendData.SetInt32((int)PvPMatchType);
			SetRegisterData(sendData);
			Send(sendData);
		}

		/// <summary>Writes the player's register fields (filled by CNetSend) in the order and widths of the older battle register.</summary>
		private void SetRegisterData(CPacketProcessSendData sendData)
		{
			Packet_CS_BattleRegister register = CNetworkManager.GetInstance().m_MyRegisterPacket;
			sendData.SetUInt8(register.byTeamindex);
			sendData.SetInt32(register.nCWinPoint);
			sendData.SetInt32(register.nBattleScore);
			sendData.SetInt32(register.nCardindex);
			sendData.SetInt32(register.nCardLevel);
			sendData.SetUInt8(register.byLeagueGrade);
			sendData.SetUInt8(register.byPower);
			sendData.SetUInt8(register.byContact);
			sendData.SetInt32(register.nWearindex);
		}

		/// <summary>Sends a finished packet on the battle socket; false (nothing sent) while it is closed.</summary>
		private bool Send(CPacketProcessSendData sendData)
		{
			return Send(sendData, (int)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE);
		}

		private bool Send(CPacketProcessSendData sendData, int nSocket)
		{
			CTCPSocket socket = CNetworkManager.GetInstance().Get_TcpSoket(nSocket);
			if (!socket.IsConnected())
				return false;

			byte[] buffer = sendData.GetSendBuffer();
			CNetworkManager.GetInstance().Init_PingSend(nSocket);
			socket.SendPacket(buffer, sendData.GetSendBufferSize());
			return true;
		}
	}
}
