using System;
using System.Collections.Generic;
using UnityEngine;

namespace Network
{
	/// <summary>
	/// Relay messages (RelayData) between the two players of a room. The server hands every relay
	/// to everyone in the room, the sender included, so each side acts on the echo of its own
	/// message as well: the pages and the match take effect when the message comes back.
	/// </summary>
	public partial class CPacketProcessFunction
	{
		/// <summary>One received relay of the match, kept until the match scene's frame takes it.</summary>
		private struct InGameRelay
		{
			public bool bMine;
			public E_TCP_RELAY eRelay;
			public CPacketProcessRecvData recvData;
		}

		/// <summary>Relays of the match (the league in-game codes, 20 and up), in arrival order.</summary>
		private readonly Queue<InGameRelay> m_InGameRelayQueue = new Queue<InGameRelay>();

		/// <summary>
		/// Sends a relay to the room (lTargetID -1) or to one player of it. Body: game key, target,
		/// relay length (2 bytes), relay bytes. The server echoes it to the whole room, sender
		/// included, and each side acts on the echo.
		/// </summary>
		public void sendBattleRelayData(RelayData relayData, long lTargetID = -1L)
		{
			CPacketProcessSendData sendData = new CPacketProcessSendData(E_TCPPACKET.COMM_BATTLE_DATA_RELAY_INROOM);
			sendData.SetInt32(CNetworkManager.GetInstance().m_gamekey);
			sendData.SetInt64(lTargetID);
			sendData.SetInt16((short)relayData.GetDataSize());
			sendData.SetBinary(relayData.GetDataBuffer(), relayData.GetDataSize());
			Send(sendData);
		}

		/// <summary>A relay from the room: the sender's game id, the relay length (2 bytes), the relay.</summary>
		private void Receive_NotiDataRelay(CPacketProcessRecvData recvData)
		{
			long lSenderID = recvData.GetInt64();
			int nLength = recvData.GetUInt16();
			byte[] data = recvData.GetBinary(nLength);
			if (data == null)
				return;

			ReceiveRelay(lSenderID == CNetworkManager.GetInstance().Get_GameID(), new CPacketProcessRecvData(data));
		}

		/// <summary>
		/// The relays of the mode pages are handled at once; those of the match wait for the match
		/// scene (UpdateNotiBattleDataRelay), so none is lost while the scene loads.
		/// </summary>
		private void ReceiveRelay(bool bMine, CPacketProcessRecvData recvData)
		{
			E_TCP_RELAY eRelay = (E_TCP_RELAY)recvData.GetInt16();
			if (eRelay >= E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_PITCHER_PITCHING)
			{
				InGameRelay relay = new InGameRelay();
				relay.bMine = bMine;
				relay.eRelay = eRelay;
				relay.recvData = recvData;
				m_InGameRelayQueue.Enqueue(relay);
				return;
			}

			switch (eRelay)
			{
				case E_TCP_RELAY.RELAYMSG_PUBLIC_ITEMINFO:		Recv_ItemInfo(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_PUBLIC_CARDCHANGE:	Recv_CardChange(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_HOMERUN_COSTUMEINFO:	Recv_CostumeInfo(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_PUBLIC_SYNCPACKET:
					if (!bMine)
						OtherInToPage();
					break;
			}
		}

		/// <summary>Handles the match relays received so far; the match scene calls it every frame.</summary>
		public void UpdateNotiBattleDataRelay()
		{
			while (m_InGameRelayQueue.Count > 0)
			{
				InGameRelay relay = m_InGameRelayQueue.Dequeue();
				ReceiveInGameRelay(relay.bMine, relay.eRelay, relay.recvData);
			}
		}

		#region Mode pages

		/// <summary>Tells the opponent that this player is on the mode page (random match).</summary>
		public void SendRelaySyncPacket()
		{
			sendBattleRelayData(new RelayData(E_TCP_RELAY.RELAYMSG_PUBLIC_SYNCPACKET));
		}

		/// <summary>
		/// The items a player picked: count (4 bytes), then one byte (0 or not) per item. The
		/// player's own shop shows them when they come back; the opponent's panel shows theirs.
		/// </summary>
		private void Recv_ItemInfo(bool bMine, CPacketProcessRecvData recvData)
		{
			int nCount = recvData.GetInt32();
			bool[] bItems = new bool[Math.Max(nCount, 0)];
			for (int i = 0; i < bItems.Length; i++)
				bItems[i] = recvData.GetInt8() != 0;

			if (PvPGameType == E_PVPGAME_TYPE.PVPGAME_LEAGUE)
			{
				SeasonBattleModePage page = SeasonBattleModePage.GetInstance();
				if (page == null)
					return;
				if (bMine)
					page.Network_ItemSetting(bItems);
				else
					page.SetItemInfo(SB_MODE_PLAYER_.ENUMY1, bItems);
			}
			else
			{
				HomerunBattleModePage page = HomerunBattleModePage.GetInstance();
				if (page == null)
					return;
				if (bMine)
					page.Network_ItemSetting(bItems);
				else
					page.SetItemInfo(HB_MODE_PLAYER_.ENUMY1, bItems);
			}
		}

		/// <summary>
		/// A player changed the card they play with. League: card index, level, starting slot (a
		/// pitcher). Home-run battle: card index, level, uniform, the count of equipped parts and
		/// (part, index, serial) for each (a batter).
		/// </summary>
		private void Recv_CardChange(bool bMine, CPacketProcessRecvData recvData)
		{
			Packet_SC_BattleJoin other = CNetworkManager.GetInstance().m_BattleJoin;
			int nCardIndex = recvData.GetInt32();
			int nCardLevel = recvData.GetInt32();

			if (PvPGameType == E_PVPGAME_TYPE.PVPGAME_LEAGUE)
			{
				int nStartPitcher = recvData.GetInt32();
				SeasonBattleModePage page = SeasonBattleModePage.GetInstance();
				if (page == null)
					return;
				if (bMine)
				{
					page.Network_MyChangePitcher(nCardIndex);
					return;
				}

				other.ncardindex = nCardIndex;
				other.ncardlevel = nCardLevel;
				page.SetOtherStartPitcher(nStartPitcher);
				Data_Base.PitcherInfo pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(nCardIndex);
				if (pitcher == null)
					return;
				Util.Utility.G_SetInt(pitcher.g_level, nCardLevel);
				page.SetShowPitcherCard(SB_MODE_PLAYER_.ENUMY1, pitcher);
			}
			else
			{
				recvData.GetInt32();	// the uniform goes with the player's own shop (COSTUMEINFO)
				int nEquipCount = recvData.GetInt32();
				int[] nParts = new int[Packet_SC_BattleJoin.EQUIP_COUNT];
				int[] nEqipIndex = new int[Packet_SC_BattleJoin.EQUIP_COUNT];
				long[] EqipSerial = new long[Packet_SC_BattleJoin.EQUIP_COUNT];
				for (int i = 0; i < Packet_SC_BattleJoin.EQUIP_COUNT; i++)
				{
					nParts[i] = -1;
					nEqipIndex[i] = -1;
					EqipSerial[i] = -1L;
				}
				for (int i = 0; i < nEquipCount; i++)
				{
					int nPart = recvData.GetInt32();
					int nIndex = recvData.GetInt32();
					long lSerial = recvData.GetInt64();
					if (i < Packet_SC_BattleJoin.EQUIP_COUNT)
					{
						nParts[i] = nPart;
						nEqipIndex[i] = nIndex;
						EqipSerial[i] = lSerial;
					}
				}

				HomerunBattleModePage page = HomerunBattleModePage.GetInstance();
				if (page == null)
					return;
				if (bMine)
				{
					page.Network_MyChangeBatter(nCardIndex);
					return;
				}

				other.ncardindex = nCardIndex;
				other.ncardlevel = nCardLevel;
				Array.Copy(nParts, other.nParts, nParts.Length);
				Array.Copy(nEqipIndex, other.nEqipIndex, nEqipIndex.Length);
				Array.Copy(EqipSerial, other.EqipSerial, EqipSerial.Length);
				Data_Base.BatterInfo batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(nCardIndex);
				if (batter == null)
					return;
				Util.Utility.G_SetInt(batter.g_level, nCardLevel);
				page.SetShowBatterCard(HB_MODE_PLAYER_.ENUMY1, batter, true);
				page.ReInit_BatterEqip(HB_MODE_PLAYER_.ENUMY1);
			}
		}

		/// <summary>
		/// A home-run battle uniform was bought (1) or put on (0), then its index. The player's own
		/// shop applies it when it comes back.
		/// </summary>
		private void Recv_CostumeInfo(bool bMine, CPacketProcessRecvData recvData)
		{
			bool bBuy = recvData.GetInt8() != 0;
			recvData.GetInt32();	// the uniform index: the shop applies its own selection
			if (bMine && HomerunBattleModePage.GetInstance() != null)
				HomerunBattleModePage.GetInstance().UniformReflash(bBuy, false);
		}

		#endregion
	}
}
