using System;
using System.Net;
using UnityEngine;

namespace Network
{
	/// <summary>
	/// The PvP protocol around a match: friend rooms and their invites, the battle sync notices,
	/// the practice opponent, and the dispatch of the battle server's PvP messages.
	/// </summary>
	public partial class CPacketProcessFunction
	{
		/// <summary>
		/// Handles one received message of the PvP protocol (on the frame loop's thread, from
		/// CNetworkManager); false when the id is not one of them.
		/// </summary>
		public bool ReceivePacket(E_TCPPACKET ePacket, byte[] byBody)
		{
			CPacketProcessRecvData recvData = new CPacketProcessRecvData(byBody);
			switch (ePacket)
			{
				case E_TCPPACKET.COMM_BATTLE_CREATE_ROOM:			Receive_CreateRoom(recvData); break;
				case E_TCPPACKET.COMM_SC_NOTINOTICEINVITE:			Receive_NotiInvite(recvData); break;
				case E_TCPPACKET.COMM_SC_NOTINOTICEINVITECANCEL:	Receive_NotiInviteCancel(recvData); break;
				case E_TCPPACKET.COMM_BATTLE_INVITE_RESULT:			Receive_InviteResult(recvData); break;
				case E_TCPPACKET.COMM_SC_NOTIBATTLEREALJOIN:		Receive_NotiRealJoin(recvData); break;
				case E_TCPPACKET.COMM_SC_NOTIBATTLEDATARELAY:		Receive_NotiDataRelay(recvData); break;
				case E_TCPPACKET.COMM_SC_NOTIBATTLESYNCDATA:		Receive_NotiSyncData(recvData); break;

				// answers that carry only a result
				case E_TCPPACKET.COMM_BATTLE_DATA_RELAY_INROOM:
				case E_TCPPACKET.COMM_CS_REQBATTLESYNCDATA:
				case E_TCPPACKET.COMM_BATTLE_WITH_DUMMY:
				case E_TCPPACKET.COMM_BATTLE_SAVE_LEAGUE_INFO:
				case E_TCPPACKET.COMM_BATTLESYNCEXPIRE:
					break;

				default:
					return false;
			}
			return true;
		}

		#region Friend match

		/// <summary>
		/// Shows the friends to invite on the open mode page: the list is built again (connected
		/// friends first) and the page's invite popup opens for the page's game.
		/// </summary>
		public void FriendsListCheck()
		{
			Mode_InvitePopup invitePopup;
			eINVITE_MODE_FR eMode;
			if (SeasonBattleModePage.GetInstance() != null)
			{
				invitePopup = SeasonBattleModePage.GetInstance().m_FriendInvitePop;
				eMode = eINVITE_MODE_FR._Season;
			}
			else if (HomerunBattleModePage.GetInstance() != null)
			{
				invitePopup = HomerunBattleModePage.GetInstance().m_FriendInvitePop;
				eMode = eINVITE_MODE_FR._Homerun;
			}
			else
			{
				return;
			}

			ModeFriendListManager.GetInstance().InitIndexList();
			ModeFriendListManager.GetInstance().InitSelectIndex();
			invitePopup.gameObject.SetActive(true);
			invitePopup.InitFriend_new(eMode);
		}

		/// <summary>
		/// Opens a room for a friend match of the given game on the battle socket (MatchNetworking
		/// connected it just before). Body: game type, the invited friend's user seq
		/// (ModeFriendListManager.SetUserSeqForIndex), then the player's register fields. The server
		/// invites the friend and answers with the room (Receive_CreateRoom).
		/// </summary>
		public void sendBattleCreateRoom(E_PVPGAME_TYPE eGame)
		{
			PvPGameType = eGame;
			PvPMatchType = E_PVPMATCH_TYPE.PVPMATCH_FRIENDS;

			CPacketProcessSendData sendData = new CPacketProcessSendData(E_TCPPACKET.COMM_BATTLE_CREATE_ROOM);
			sendData.SetInt32((int)eGame);
			sendData.SetInt32(ModeFriendListManager.GetInstance().GetUserSeq());
			SetRegisterData(sendData);
			Send(sendData);
		}

		/// <summary>
		/// The room of a friend match, after the result code: game key, then the server the friend
		/// joins it on (ip 0 and port 0: the server this socket is on). This player is in the room
		/// already and waits for the friend's answer.
		/// </summary>
		private void Receive_CreateRoom(CPacketProcessRecvData recvData)
		{
			int nResult = recvData.GetInt32();
			if (nResult != 0)
			{
				Util.PopupBox.GetInstance().SetPopupBox_TypeA(
					BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text7"),
					BpTextResourceManager.GetInstance().GetStringWithKey("Net_Mgr_text0"),
					"common2_icon_nono", string.Empty);
				CNetworkManager.GetInstance().Disconnect(E_SOCKETTYPE.GAME);
				return;
			}

			NetBattleInvite room = new NetBattleInvite();
			room.m_eBattleType = PvPGameType;
			room.m_eMatchType = E_PVPMATCH_TYPE.PVPMATCH_FRIENDS;
			room.m_nBattleKey = recvData.GetInt32();
			room.m_nAddrIP = recvData.GetInt32();
			room.m_wAddrPort = recvData.GetUInt16();
			SetRoomAddress(room, (int)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE);

			PvPRoomInfoCreate = room;
			m_RoomInfoReconnect = room;
			// No join answer comes to the room's maker: the opponent of an earlier match is
			// forgotten here, so the friend's real-join notice finds no one and puts this player at home.
			CNetworkManager.GetInstance().m_BattleJoin.Initialize();
			CNetworkManager.GetInstance().m_gamekey = room.m_nBattleKey;
			Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.ONLINE;

			if (PvPGameType == E_PVPGAME_TYPE.PVPGAME_LEAGUE && SeasonBattleModePage.GetInstance() != null)
			{
				SeasonBattleModePage.GetInstance().ChangeMatch_StateSetting(SB_MATCH_STATE.MATCH_ING);
				SeasonBattleModePage.GetInstance().StartInviteCount();
			}
			else if (PvPGameType == E_PVPGAME_TYPE.PVPGAME_HOMERUN && HomerunBattleModePage.GetInstance() != null)
			{
				HomerunBattleModePage.GetInstance().ChangeMatch_StateSetting(HB_MATCH_STATE.MATCH_ING);
				HomerunBattleModePage.GetInstance().StartInviteCount();
			}
		}

		/// <summary>
		/// A friend invites this player (on the chat socket): game key, game type, the room's server
		/// (ip, port; 0: the server this socket is on) and the friend's nickname (one-byte length).
		/// While the player is busy, has invites turned off or is in a friend room already, the
		/// invite is declined at once; otherwise the invite popup asks.
		/// </summary>
		private void Receive_NotiInvite(CPacketProcessRecvData recvData)
		{
			NetBattleInvite room = new NetBattleInvite();
			room.m_nBattleKey = recvData.GetInt32();
			room.m_eBattleType = (E_PVPGAME_TYPE)recvData.GetInt32();
			room.m_eMatchType = E_PVPMATCH_TYPE.PVPMATCH_FRIENDS;
			room.m_nAddrIP = recvData.GetInt32();
			room.m_wAddrPort = recvData.GetUInt16();
			room.m_strUserNickname = recvData.GetString(recvData.GetUInt8()).TrimEnd('\0');
			SetRoomAddress(room, (int)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING);

			if (m_InviteImpossable.Count > 0
				|| !Data_Base.Database.GetInstance().m_stOption.bPvPInvite
				|| m_RoomInfoInvite != null
				|| PvPRoomInfoCreate != null)
			{
				sendBattleInviteResult(room.m_nBattleKey, false, true);
				return;
			}

			m_RoomInfoInvite = room;
			Util.PopupBox.GetInstance().PvPInvitePopupKey = Util.PopupBox.GetInstance().SetPopupBox_TextUp(
				Util.ePopup_TextUp._FriendInvite,
				BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
				BpTextResourceManager.GetInstance().GetStringWithKey(
					room.m_eBattleType == E_PVPGAME_TYPE.PVPGAME_LEAGUE ? "CPacketProcessFunction_text2" : "CPacketProcessFunction_text3",
					room.m_strUserNickname));
		}

		/// <summary>The friend gave up the invite (game key): its popup closes.</summary>
		private void Receive_NotiInviteCancel(CPacketProcessRecvData recvData)
		{
			int nBattleKey = recvData.GetInt32();
			if (m_RoomInfoInvite == null || m_RoomInfoInvite.m_nBattleKey != nBattleKey)
				return;

			m_RoomInfoInvite = null;
			Util.PopupBox.GetInstance().InitPvPInvitePopupKey();
		}

		/// <summary>
		/// Answers a friend's invite on the chat socket, where it came: game key, accepted (1) or
		/// not, and whether the client declined it by itself; a yes then the player's register fields
		/// (the invited game's page filled them), as the room's other player. A declined invite is closed.
		/// </summary>
		public void sendBattleInviteResult(int nBattleKey, bool bAccept, bool bAuto)
		{
			CPacketProcessSendData sendData = new CPacketProcessSendData(E_TCPPACKET.COMM_BATTLE_INVITE_RESULT);
			sendData.SetInt32(nBattleKey);
			sendData.SetUInt8((byte)(bAccept ? 1 : 0));
			sendData.SetUInt8((byte)(bAuto ? 1 : 0));
			if (bAccept)
				SetRegisterData(sendData);
			Send(sendData, (int)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING);

			if (!bAccept && m_RoomInfoInvite != null && m_RoomInfoInvite.m_nBattleKey == nBattleKey)
				m_RoomInfoInvite = null;
		}

		/// <summary>
		/// The friend answered this player's invite: game key, accepted, declined by the client.
		/// On yes the page waits for the friend to come in; on no the room is given up.
		/// </summary>
		private void Receive_InviteResult(CPacketProcessRecvData recvData)
		{
			int nBattleKey = recvData.GetInt32();
			bool bAccept = recvData.GetUInt8() != 0;
			if (PvPRoomInfoCreate == null || PvPRoomInfoCreate.m_nBattleKey != nBattleKey)
				return;

			SeasonBattleModePage season = PvPGameType == E_PVPGAME_TYPE.PVPGAME_LEAGUE ? SeasonBattleModePage.GetInstance() : null;
			HomerunBattleModePage homerun = PvPGameType == E_PVPGAME_TYPE.PVPGAME_HOMERUN ? HomerunBattleModePage.GetInstance() : null;
			if (bAccept)
			{
				if (season != null)
					season.InviteSuccessLockOn();
				if (homerun != null)
					homerun.InviteSuccessLockOn();
				return;
			}

			InitPvPRoomInfoCreate();
			if (season != null)
			{
				season.EndInviteCount();
				season.CallBackMatchingCancel();
			}
			if (homerun != null)
			{
				homerun.EndInviteCount();
				homerun.CallBackMatchingCancel();
			}
			Util.PopupBox.GetInstance().SetPopupBox_TextUp(Util.ePopup_TextUp._Ok,
				BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label0"),
				BpTextResourceManager.GetInstance().GetStringWithKey("Invite_Popup_text6"));
		}

		/// <summary>
		/// Accepts the open invite: the mode page of the invited game opens (select page 3), answering
		/// the friend and joining the room as it starts (SendSeverConnect_FriendInvite_Join).
		/// </summary>
		public void SendServer_FriendInvite_Join()
		{
			NetBattleInvite room = m_RoomInfoInvite;
			if (room == null)
				return;

			PvPGameType = room.m_eBattleType;
			PvPMatchType = E_PVPMATCH_TYPE.PVPMATCH_FRIENDS;
			Director.MenuDirector.GetInstance().m_nModeSelectPage = 3;

			if (room.m_eBattleType == E_PVPGAME_TYPE.PVPGAME_LEAGUE)
				MethodsManager.GetInstance().BattleSeasonSelect();
			else
				MethodsManager.GetInstance().BattleHomerunSelect();
		}

		/// <summary>
		/// Tells the friend the invite is accepted (with the register fields the page filled) and moves
		/// the battle socket to the accepted room's server with its game key: the login answer there
		/// joins the room (CNetReceive, SC_RES_HRBATTLEMATCHING_CONNECT).
		/// </summary>
		public void SendSeverConnect_FriendInvite_Join()
		{
			NetBattleInvite room = m_RoomInfoInvite;
			m_RoomInfoInvite = null;
			if (room == null)
				return;

			sendBattleInviteResult(room.m_nBattleKey, true, false);

			m_RoomInfoReconnect = room;
			Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = room.m_strUserNickname;
			CNetworkManager.GetInstance().m_gamekey = room.m_nBattleKey;
			Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.ONLINE;
			CNetworkManager.GetInstance().CallBackMathServerChange(string.Format("{0}:{1}", room.m_strAddrIP, room.m_wAddrPort));
		}

		/// <summary>
		/// The other player came into this player's room: the same opponent fields as the answer to
		/// a battle join (after its result code). The page shows the opponent and asks for their
		/// equipment. The player who was in the room first (its join answer held no one) is at home
		/// in a league match, the one who came in is away.
		/// </summary>
		private void Receive_NotiRealJoin(CPacketProcessRecvData recvData)
		{
			Packet_SC_BattleJoin other = CNetworkManager.GetInstance().m_BattleJoin;
			bool bFirstIn = other.nOtherid == 0;
			other.nOtherid = recvData.GetInt64();
			other.wNickNameLen = recvData.GetUInt8();
			other.strNickName = recvData.GetString(other.wNickNameLen).TrimEnd('\0');
			other.wPictureUrl = recvData.GetUInt8();
			other.strPictureUrl = recvData.GetString(other.wPictureUrl).TrimEnd('\0');
			other.byteamindex = recvData.GetUInt8();
			other.hr_cwin = recvData.GetInt32();
			other.hr_battlepoint = recvData.GetInt32();
			other.ncardindex = recvData.GetInt32();
			other.ncardlevel = recvData.GetInt32();
			other.byleagueGrade = recvData.GetUInt8();
			other.bypower = recvData.GetUInt8();
			other.bycontact = recvData.GetUInt8();
			other.nwearindex = recvData.GetInt32();
			other.bJoined = true;
			Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = other.strNickName;

			if (PvPGameType == E_PVPGAME_TYPE.PVPGAME_LEAGUE && SeasonBattleModePage.GetInstance() != null)
			{
				SeasonBattleModePage.GetInstance().SetHomeSetting(bFirstIn);
				SeasonBattleModePage.GetInstance().Change_SeasonMode_State(SBATTLENET_MENU_STATE.OTHER_ENTER);
				SeasonBattleModePage.GetInstance().CallBack_OtherChangeState(SB_CHANGE_STATE.IN, false);
			}
			else if (PvPGameType == E_PVPGAME_TYPE.PVPGAME_HOMERUN && HomerunBattleModePage.GetInstance() != null)
			{
				HomerunBattleModePage.GetInstance().Change_HRMode_State(HBATTLENET_MENU_STATE.OTHER_ENTER);
				HomerunBattleModePage.GetInstance().CallBack_OtherChangeState(HB_CHANGE_STATE.IN, false);
			}
		}

		/// <summary>
		/// Writes a room's server as text; an address of 0 is the server the given socket is on.
		/// The address is read from the wire as IPAddress(long) reads it (first octet lowest).
		/// </summary>
		private static void SetRoomAddress(NetBattleInvite room, int nSocket)
		{
			string strIPnPort = CNetworkManager.GetInstance().Get_TcpSoket(nSocket).GetIPnPort();
			int colon = strIPnPort.LastIndexOf(':');
			if (room.m_nAddrIP == 0)
				room.m_strAddrIP = strIPnPort.Substring(0, colon);
			else
				room.m_strAddrIP = new IPAddress((uint)room.m_nAddrIP).ToString();
			if (room.m_wAddrPort == 0)
				room.m_wAddrPort = ushort.Parse(strIPnPort.Substring(colon + 1));
		}

		/// <summary>Adds the notice that the opponent came onto (or left) the mode page to the PvP chat.</summary>
		public void SetOther_InOutMsg(bool bIn, string strNickName)
		{
			csChatData data = new csChatData();
			data.Clear();
			data.m_eType = eCHAT_TYPE.PVP_NOTICE;
			data.m_strText = BpTextResourceManager.GetInstance().GetStringWithKey(bIn ? "CPacketProcessFunction_text0" : "CPacketProcessFunction_text1", strNickName);
			Chat_Manager.GetInstance().AddChat(data);
		}

		#endregion

		#region Battle sync

		public void sendBattleSyncData(eSYNC_TYPE eSync)
		{
			sendBattleSyncData((int)eSync);
		}

		/// <summary>Body: game key, sync type (eSYNC_TYPE). The server tells the room (Receive_NotiSyncData).</summary>
		public void sendBattleSyncData(int nSyncType)
		{
			CPacketProcessSendData sendData = new CPacketProcessSendData(E_TCPPACKET.COMM_CS_REQBATTLESYNCDATA);
			sendData.SetInt32(CNetworkManager.GetInstance().m_gamekey);
			sendData.SetInt32(nSyncType);
			Send(sendData);
		}

		/// <summary>
		/// A sync of a player of the room: the player's id, then the sync type. When the opponent came
		/// back to the mode page for the rematch, the page takes them in again.
		/// </summary>
		private void Receive_NotiSyncData(CPacketProcessRecvData recvData)
		{
			long lSenderID = recvData.GetInt64();
			eSYNC_TYPE eSync = (eSYNC_TYPE)recvData.GetInt32();
			if (lSenderID == CNetworkManager.GetInstance().Get_GameID())
				return;

			if (eSync == eSYNC_TYPE.PVP_REMATCH_ENTER)
				OtherInToPage();
		}

		/// <summary>The opponent is on the mode page: the open page fetches their equipment and shows them live.</summary>
		private void OtherInToPage()
		{
			if (PvPGameType == E_PVPGAME_TYPE.PVPGAME_LEAGUE && SeasonBattleModePage.GetInstance() != null)
				SeasonBattleModePage.GetInstance().CallBack_OtherChangeState(SB_CHANGE_STATE.IN, false);
			else if (PvPGameType == E_PVPGAME_TYPE.PVPGAME_HOMERUN && HomerunBattleModePage.GetInstance() != null)
				HomerunBattleModePage.GetInstance().CallBack_OtherChangeState(HB_CHANGE_STATE.IN, false);
		}

		/// <summary>
		/// The wait for the opponent to come back ran out: the server is told to end the kept match
		/// (body: game key).
		/// </summary>
		public void Send_ReqBattleSyncExpire()
		{
			CPacketProcessSendData sendData = new CPacketProcessSendData(E_TCPPACKET.COMM_BATTLESYNCEXPIRE);
			sendData.SetInt32(CNetworkManager.GetInstance().m_gamekey);
			Send(sendData);
		}

		#endregion

		#region Practice opponent

		/// <summary>
		/// Tells the server the match goes on against a practice opponent the client plays (created,
		/// then ready). Body: the step, the game type.
		/// </summary>
		public void SendBattleWithDummy(E_WITHDEMY_TYPE eType)
		{
			CPacketProcessSendData sendData = new CPacketProcessSendData(E_TCPPACKET.COMM_BATTLE_WITH_DUMMY);
			sendData.SetInt32((int)eType);
			sendData.SetInt32((int)PvPGameType);
			Send(sendData);
		}

		/// <summary>Saves the league match's settings on the server. Body: the stadium.</summary>
		public void SendBattleSaveLeagueInfo(int nStadium)
		{
			CPacketProcessSendData sendData = new CPacketProcessSendData(E_TCPPACKET.COMM_BATTLE_SAVE_LEAGUE_INFO);
			sendData.SetInt32(nStadium);
			Send(sendData);
		}

		#endregion
	}
}
