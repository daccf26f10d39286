/*
 * Decodes raw server payloads for room chat, chat notices and online battle matchmaking and play,
 * and turns each into client-side state changes or outgoing requests. Each public Receive_ method
 * takes one packet body and returns at once on null. It reads fields in BitConverter's platform
 * byte order, advancing a running offset, and passes the result to singleton managers, menu pages
 * or the battle game. Shared state lives on the CNetworkManager given to the constructor (game
 * key, joined-opponent record, send helper) and on its recommend-channel flag. Some handlers reply
 * at once by sending the next request, so chat room entry and battle matchmaking advance one
 * server response at a time.
 */
using UnityEngine;
using System;
using System.Net;
using System.Text;

public class CNetReceive
{

	/// <summary>
	/// Network manager used to send follow-up requests and to store battle state such as the game
	/// key and opponent data; it is set only in the constructor.
	/// </summary>
	CNetworkManager m_networkmanager;

	public CNetReceive(CNetworkManager _manager)
	{	
		m_networkmanager = _manager;
	}
	/// <summary>
	/// Layout: a one-byte disconnect flag, a two-byte error code, a two-byte message length, then
	/// that many UTF-8 bytes of message text.
	/// </summary>
	public void Receive_Error(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		//변수 선언 및 수신받은 데이터 분류 작업
		
			Network.Packet_Bp_Error stRecv = new Network.Packet_Bp_Error();
			// The cast to byte keeps only the low byte of the two that ToChar reads, which on a
			// little-endian platform is the byte at the offset, so each such field moves the
			// offset by one.
			stRecv.byDisconnect				=	(byte)BitConverter.ToChar(byBuffer, nOffset);	 	nOffset +=1;
			stRecv.uErrorCode				=	BitConverter.ToUInt16(byBuffer, nOffset);			nOffset +=2;
			stRecv.uMsgLen					=	BitConverter.ToUInt16(byBuffer, nOffset);			nOffset +=2;
		{
			string a_szData 				= 	Encoding.UTF8.GetString(byBuffer, nOffset, stRecv.uMsgLen);			nOffset +=stRecv.uMsgLen;
			stRecv.szMsg 					= 	a_szData.ToCharArray();

        }
		
	}
	
	/// <summary>
	/// Handles chat-server replies. Every reply starts with a four-byte result number (0 means
	/// success), and packetikd selects how the rest is read.
	/// </summary>
	public void Receive_ChatResult(byte[] byBuffer, int packetikd)
	{
		if(byBuffer == null)
			return;

		int nOffset = 0;
		int nResultNo = BitConverter.ToInt32(byBuffer, nOffset);	nOffset+=4;

		switch(packetikd)
		{
		// Resets pings with argument 0 (the battle connect reply uses 1), then asks to enter the
		// room the chat manager has queued as its change target.
		case (int)PROTOCOL_ID.SC_RES_CHATTING_ROOM_QUICK_ENTER:
			{
                m_networkmanager.Init_PingSend(0);
                m_networkmanager.m_netsend.Send_ChattingRoomEnter(Chat_Manager.GetInstance().Get_ChangeRoomNumber());
			}
			break;
			
		case (int)PROTOCOL_ID.SC_RES_CHATTING_ROOM_ENTER:
			{
				if (nResultNo == 0 )
                {
                    // A change target of -1 with the recommend flag set means the server chose a
                    // room; its index follows the result number. The flag is cleared before the
                    // second enter request, so the next successful reply falls through to
                    // startChatConn instead of looping.
                    if (CNetworkManager.GetInstance().bCheckRecommandChannel && Chat_Manager.GetInstance().Get_ChangeRoomNumber() == -1)
                    {
                        int newindex = BitConverter.ToInt32(byBuffer, nOffset); nOffset += 4;
                        CNetworkManager.GetInstance().bCheckRecommandChannel = false;
                        m_networkmanager.m_netsend.Send_ChattingRoomEnter(newindex);
                    }
                    else
                    {
                        CNetworkManager.GetInstance().bCheckRecommandChannel = false;
                        startChatConn();
                    }
				}
                else if (CNetworkManager.GetInstance().bCheckRecommandChannel && Chat_Manager.GetInstance().Get_ChangeRoomNumber() == -1 && nResultNo == (int)EnumList.CHAT_RESULT.ENTER_FAIL)
                {
                    enterNormalRoom();
                }
				else
				{
					// Tells the user that entering the requested room failed (the room number is
					// formatted into the text), then moves the client to room 0 and reports the
					// change through the network manager.
					csChatData firstdata = new csChatData();
					firstdata.Clear();
                    CNetworkManager.GetInstance().bCheckRecommandChannel = false;
					firstdata.m_eType = eCHAT_TYPE.NORMAL_NOTICE;
					firstdata.m_strText = BpTextResourceManager.GetInstance().GetStringWithKey("CNetReceive_text1", Chat_Manager.GetInstance().Get_ChangeRoomNumber());
					Chat_Manager.GetInstance().AddChat(firstdata);
					Chat_Manager.GetInstance().SetRoomNumber(0);
					m_networkmanager.CallBackChattingRoomChange( Chat_Manager.GetInstance().Get_ChangeRoomNumber() );
				}
			}
			break;
			
		// The server only acknowledges the send, so the line is rebuilt locally from the stored
		// outgoing text and the player's own nickname, level and honor level.
		case (int)PROTOCOL_ID.SC_RES_CHATTING_SEND:
			{
				csChatData newdata = new csChatData();
				newdata.Clear();
				newdata.m_eType = eCHAT_TYPE.NORMAL_CHAT;
                newdata.m_strNickName = m_networkmanager.Get_nickname();
                newdata.m_strText = Chat_Manager.GetInstance().Get_ChatSendString( );
                newdata.m_UserGrade = (byte)(Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel);
                newdata.m_HonorGrade = (byte)(Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel);
                Chat_Manager.GetInstance().AddChat(newdata);
			}
			break;
			
		// These send acknowledgements need no client action.
		case (int)PROTOCOL_ID.SC_RES_CHATTING_SEND_ALL:
		case (int)PROTOCOL_ID.SC_RES_CHATTING_SEND_BOAST:
		case (int)PROTOCOL_ID.SC_RES_CHATTING_SEND_PLAYER:
		case (int)PROTOCOL_ID.SC_RES_CHATTING_SEND_PLAYER_PICTURE:
			break;
		}
	}
	
	/// <summary>
	/// Finishes a successful room entry: commits the room change, saves it as the preferred
	/// channel, posts a joined notice and marks chat as connected.
	/// </summary>
	void startChatConn( )
	{
		csChatData firstdata = new csChatData();
		firstdata.Clear();
		// Runs before Get_RoomNumber is read, so the saved option and the notice text both use the
		// room number as it stands after this call.
		Chat_Manager.GetInstance().SetChangeRoomNumber();
		
		Data_Base.Database.GetInstance().m_stOption.nChanelIndex = Chat_Manager.GetInstance().Get_RoomNumber();
		Data_Base.Database.GetInstance().DB_Save_Option();		

		firstdata.m_eType = eCHAT_TYPE.NORMAL_NOTICE;
		firstdata.m_strText = BpTextResourceManager.GetInstance().GetStringWithKey( "CNetReceive_text0",Chat_Manager.GetInstance().Get_RoomNumber());
        Chat_Manager.GetInstance().AddChat(firstdata);

		Chat_Manager.GetInstance().ChatConnect = true;
	}

    /// <summary>
    /// Falls back to room 0 when a recommended entry fails and clears the recommend flag so later
    /// entries take the normal path.
    /// </summary>
    void enterNormalRoom()
    {
        CNetworkManager.GetInstance().bCheckRecommandChannel = false;
        Chat_Manager.GetInstance().SetRoomNumber(0);
        m_networkmanager.CallBackChattingRoomChange(Chat_Manager.GetInstance().Get_ChangeRoomNumber());
    }

	
	/// <summary>
	/// Layout: an eight-byte user id, a one-byte nickname length, the nickname, then a one-byte
	/// chat type that picks one of two mode texts for the notice.
	/// </summary>
	public void Receive_NoticeRoom(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;

		Network.Packet_SC_Room_Notice stNoti = new Network.Packet_SC_Room_Notice();
			
		stNoti.uKakaoID 		= BitConverter.ToInt64(byBuffer, nOffset);	nOffset+=8;
		stNoti.wNickNameLen 	= (byte)BitConverter.ToChar(byBuffer, nOffset);	nOffset +=1;
		{
			// Lengths count UTF-8 bytes, not characters, so the offset always moves by the byte
			// count read from the packet.
			stNoti.strNickName 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wNickNameLen);nOffset +=stNoti.wNickNameLen;
		}
		stNoti.byChatType		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;

		csChatData newdata = new csChatData();
		newdata.Clear();
		newdata.m_eType = eCHAT_TYPE.NORMAL_NOTICE;

		// The template receives the nickname as argument 0 and the mode text as argument 1;
		// trailing NUL padding is stripped from the nickname first.
		newdata.m_strText = string.Format( BpTextResourceManager.GetInstance().GetStringWithKey("")
		                                      ,stNoti.strNickName.TrimEnd('\0')
		                                      ,stNoti.byChatType == (int)EnumList.CHAT_MODE.NORMAL ?  BpTextResourceManager.GetInstance().GetStringWithKey("CNetReceive_text3") : BpTextResourceManager.GetInstance().GetStringWithKey("CNetReceive_text4"));
		Chat_Manager.GetInstance().AddChat( newdata );
	}

	
	/// <summary>
	/// Other players' chat lines. Layout after the eight-byte id: nickname length and nickname,
	/// message length and message, then user grade and honor grade, one byte each. With a five-byte
	/// nickname the message length sits at offset 14.
	/// </summary>
	public void Receive_NoticeChatting(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		Network.Packet_SC_NOTICE_CHAT stNoti = new Network.Packet_SC_NOTICE_CHAT();
			
		stNoti.uKakaoID 		= BitConverter.ToInt64(byBuffer, nOffset);	nOffset+=8;
		stNoti.wNickNameLen 	= (byte)BitConverter.ToChar(byBuffer, nOffset);	nOffset +=1;
		{
			stNoti.strNickName 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wNickNameLen);nOffset +=stNoti.wNickNameLen;
		}
		stNoti.wMessagLen		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		{
			stNoti.strMessage 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wMessagLen);nOffset +=stNoti.wMessagLen;
		}
		stNoti.wUserGrade		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.wHonorGrade		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;

		csChatData newdata = new csChatData();
		newdata.Clear();
		newdata.m_eType = eCHAT_TYPE.NORMAL_CHAT;
        // The 64-bit id is assigned without a cast, as in the other notices.
        newdata.m_KakaoID = stNoti.uKakaoID;
		// TrimEnd removes trailing NUL bytes that padded fixed-size strings would leave in the
		// decoded text.
		newdata.m_strNickName = stNoti.strNickName.TrimEnd('\0');
		newdata.m_strText = stNoti.strMessage.TrimEnd('\0');
        newdata.m_UserGrade = stNoti.wUserGrade;
        newdata.m_HonorGrade = stNoti.wHonorGrade;

		Chat_Manager.GetInstance().AddChat( newdata );
	}

	
	/// <summary>
	/// Card acquisition notice. After the id and nickname come get type, card type, a four-byte
	/// card index, level, user grade and honor grade. With a six-byte nickname the card index
	/// starts at offset 17 (8 + 1 + 6 + 1 + 1).
	/// </summary>
	public void Receive_NoticeAcquireCard(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_NOTICE_ACQUIRECARD stNoti = new Network.Packet_SC_NOTICE_ACQUIRECARD();
			
		stNoti.uKakaoID 		= BitConverter.ToInt64(byBuffer, nOffset);	nOffset+=8;
		stNoti.wNickNameLen 	= (byte)BitConverter.ToChar(byBuffer, nOffset);	nOffset +=1;
		{
			stNoti.strNickName 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wNickNameLen);nOffset +=stNoti.wNickNameLen;
		}
		stNoti.byGetType		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.byCardType		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.uCardIndex		= BitConverter.ToInt32(byBuffer, nOffset);			nOffset +=4;
		stNoti.byLevel			= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.wUserGrade		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.wHonorGrade		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		
		csChatData newdata = new csChatData();
		newdata.Clear();
		newdata.m_eType = eCHAT_TYPE.GET_NOTICE;
		newdata.m_KakaoID = stNoti.uKakaoID;
		newdata.m_strNickName = stNoti.strNickName.TrimEnd('\0');

		// The get type and card type bytes are cast straight to the chat enums, so their numbering
		// must match the server's values.
		newdata.m_eGainGet = (eCHAT_GAINPLACE) (stNoti.byGetType);			
		newdata.m_cardindex = stNoti.uCardIndex;

		newdata.m_eplayertype = (eCHAT_GETITEM) (stNoti.byCardType);
		newdata.m_ecardLevel = stNoti.byLevel;
		newdata.m_UserGrade = stNoti.wUserGrade;
		newdata.m_HonorGrade = stNoti.wHonorGrade;
		
		Chat_Manager.GetInstance().AddChat( newdata );
	}

	
	/// <summary>
	/// Admin notice: a four-byte index, then a two-byte text length (read as a char and cast to
	/// short, so the offset moves by two), then the UTF-8 text.
	/// </summary>
	public void Receive_NoticeAdmin(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_NOTICE_ADMIN stNoti = new Network.Packet_SC_NOTICE_ADMIN();
			
		stNoti.index 			= BitConverter.ToInt32(byBuffer, nOffset);	nOffset+=4;
		stNoti.wNoticeLen		= (short)BitConverter.ToChar(byBuffer, nOffset);	nOffset +=2;
		{
			stNoti.strNoticeText 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wNoticeLen);nOffset +=stNoti.wNoticeLen;
		}
		
		csChatData newdata = new csChatData();
		newdata.Clear();
		newdata.m_eType = eCHAT_TYPE.SYSTEM_NOTICE;
		newdata.m_strText = stNoti.strNoticeText.TrimEnd('\0');

		Chat_Manager.GetInstance().AddChat( newdata );
	}
	
	/// <summary>
	/// Kick message: a two-byte length followed by UTF-8 text. The error popup's callback quits the
	/// application, so closing the popup ends the app.
	/// </summary>
	public void Receive_KickUser(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_USER_KICK stNoti = new Network.Packet_SC_USER_KICK();
		
		stNoti.wKickMessageLen 	= BitConverter.ToInt16(byBuffer, nOffset);	nOffset+=2;
		stNoti.strKickMessage 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wKickMessageLen);nOffset +=stNoti.wKickMessageLen;
		
		Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                   BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8")
		                                          ,stNoti.strKickMessage.TrimEnd('\0')
		                                          ,AppQuit);
	}
	/// <summary>
	/// Popup callback; the int argument is ignored.
	/// </summary>
	void AppQuit(int value)
	{
		Util.Utility.GetInstance().AppQuit();
	}

	
	/// <summary>
	/// Boast notice linking to a card or player. Besides the acquisition fields it carries
	/// potential and scout bytes, which are read only to keep the offset aligned and are not copied
	/// into the chat entry.
	/// </summary>
	public void Receive_NoticeBoastplayer(byte[] byBuffer)
	{
		
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_NOTICE_BOASTPLAYER stNoti = new Network.Packet_SC_NOTICE_BOASTPLAYER();
			
		stNoti.uKakaoID 		= BitConverter.ToInt64(byBuffer, nOffset);	nOffset+=8;
		stNoti.wNickNameLen 	= (byte)BitConverter.ToChar(byBuffer, nOffset);	nOffset +=1;
		{
			stNoti.strNickName 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wNickNameLen);nOffset +=stNoti.wNickNameLen;
		}
		stNoti.byBoastType		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.byCardType		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.uCardIndex		= BitConverter.ToInt32(byBuffer, nOffset);			nOffset +=4;
		stNoti.byLevel			= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.byPoten			= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.byScout			= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.wUserGrade		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.wHonorGrade		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		
		csChatData newdata = new csChatData();
		newdata.Clear();
		// A boast type of 1 shows a card link; every other value, 0 included, shows a player link.
		newdata.m_eType = (stNoti.byBoastType == 1) ? eCHAT_TYPE.BOAST_CARD_LINK : eCHAT_TYPE.BOAST_PLAYER_LINK;
		newdata.m_KakaoID = stNoti.uKakaoID;

		newdata.m_eGainGet = eCHAT_GAINPLACE.NONE;			
		newdata.m_strNickName = stNoti.strNickName.TrimEnd('\0');
		newdata.m_cardindex = stNoti.uCardIndex;

		newdata.m_eplayertype = (eCHAT_GETITEM) (stNoti.byCardType);
		newdata.m_ecardLevel = stNoti.byLevel;
		newdata.m_UserGrade = stNoti.wUserGrade;
		newdata.m_HonorGrade = stNoti.wHonorGrade;

		Chat_Manager.GetInstance().AddChat( newdata );
	}

	
	/// <summary>
	/// Boast chat carries a message and a second nickname, each with a one-byte length prefix; the
	/// second nickname is read but not shown.
	/// </summary>
	public void Receive_NoticeBoast(byte[] byBuffer)
	{
		
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_NOTICE_BOAST stNoti = new Network.Packet_SC_NOTICE_BOAST();
			
		stNoti.uKakaoID 		= BitConverter.ToInt64(byBuffer, nOffset);	nOffset+=8;
		stNoti.wNickNameLen 	= (byte)BitConverter.ToChar(byBuffer, nOffset);	nOffset +=1;
		{
			stNoti.strNickName 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wNickNameLen);nOffset +=stNoti.wNickNameLen;
		}
		stNoti.byBoastType		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		
		stNoti.wMessagLen		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		{
			stNoti.strMessage 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wMessagLen);nOffset +=stNoti.wMessagLen;
		}
		
		stNoti.wOtherNickNameLen		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		{
			stNoti.strOtherNickName 	= Encoding.UTF8.GetString(byBuffer, nOffset, stNoti.wOtherNickNameLen);nOffset +=stNoti.wOtherNickNameLen;
		}
		
		stNoti.wUserGrade				= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		stNoti.wHonorGrade				= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset +=1;
		
		csChatData newdata = new csChatData();
		newdata.Clear();
		newdata.m_eType = eCHAT_TYPE.BOAST_CHAT;
		newdata.m_KakaoID = stNoti.uKakaoID;
		newdata.m_strNickName = stNoti.strNickName.TrimEnd('\0');
		newdata.m_strText = stNoti.strMessage;

		newdata.m_UserGrade = stNoti.wUserGrade;
		newdata.m_HonorGrade = stNoti.wHonorGrade;
		Chat_Manager.GetInstance().AddChat(newdata);
	}
	/// <summary>
	/// Handles battle server replies. As with chat, a four-byte result number comes first and
	/// packetikd selects the branch.
	/// </summary>
	public void Receive_GameResult(byte[] byBuffer, int packetikd)
	{
		if(byBuffer == null)
			return;

		int nOffset = 0;
		int nResultNo = BitConverter.ToInt32(byBuffer, nOffset);	nOffset+=4;

		switch(packetikd)
		{
		// After the battle connection opens, the next request depends on state: a stored game key
		// of 0 or more joins that game directly; otherwise an open season page registers for a
		// season match, and anything else does a normal registration.
		case (int)PROTOCOL_ID.SC_RES_HRBATTLEMATCHING_CONNECT:
			{
                m_networkmanager.Init_PingSend(1);
                if (m_networkmanager.m_gamekey > -1)
                {
                    m_networkmanager.m_netsend.Send_BattleJoin();
                }
                else if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && SeasonBattleModePage.GetInstance())
                {
                    m_networkmanager.m_netsend.Send_BattleRegister_Season();
                }
                else
                {
                    m_networkmanager.m_netsend.Send_BattleRegister();
                }

			}
			break;
		case (int)PROTOCOL_ID.SC_RES_HRBATTLE_REGISTER:
			{
			}
			break;
		// On success, reads the opponent's profile into the network manager's join record in wire
		// order: id, nickname, picture URL, team index, win count, battle points, card index and
		// level, league grade, power, contact and wear index.
		case (int)PROTOCOL_ID.SC_RES_HRBATTLE_JOIN:
			{
				if(nResultNo==0)
				{
                    m_networkmanager.m_BattleJoin.nOtherid = BitConverter.ToInt64(byBuffer, nOffset); nOffset += 8;
                    m_networkmanager.m_BattleJoin.wNickNameLen = (byte)BitConverter.ToChar(byBuffer, nOffset); nOffset += 1;
                    {
                        m_networkmanager.m_BattleJoin.strNickName = Encoding.UTF8.GetString(byBuffer, nOffset, m_networkmanager.m_BattleJoin.wNickNameLen); nOffset += m_networkmanager.m_BattleJoin.wNickNameLen;
                    }
                    m_networkmanager.m_BattleJoin.wPictureUrl = (byte)BitConverter.ToChar(byBuffer, nOffset); nOffset += 1;
                    {
                        m_networkmanager.m_BattleJoin.strPictureUrl = Encoding.UTF8.GetString(byBuffer, nOffset, m_networkmanager.m_BattleJoin.wPictureUrl); nOffset += m_networkmanager.m_BattleJoin.wPictureUrl;
                    }
                    m_networkmanager.m_BattleJoin.byteamindex = (byte)BitConverter.ToChar(byBuffer, nOffset); nOffset += 1;
                    m_networkmanager.m_BattleJoin.hr_cwin = BitConverter.ToInt32(byBuffer, nOffset);			nOffset += 4;
                    m_networkmanager.m_BattleJoin.hr_battlepoint = BitConverter.ToInt32(byBuffer, nOffset); nOffset += 4;
                    m_networkmanager.m_BattleJoin.ncardindex = BitConverter.ToInt32(byBuffer, nOffset); nOffset += 4;
                    m_networkmanager.m_BattleJoin.ncardlevel = BitConverter.ToInt32(byBuffer, nOffset); 		nOffset += 4;
                    m_networkmanager.m_BattleJoin.byleagueGrade = (byte)BitConverter.ToChar(byBuffer, nOffset); nOffset += 1;
                    m_networkmanager.m_BattleJoin.bypower = (byte)BitConverter.ToChar(byBuffer, nOffset); nOffset += 1;
                    m_networkmanager.m_BattleJoin.bycontact = (byte)BitConverter.ToChar(byBuffer, nOffset); nOffset += 1;
                    m_networkmanager.m_BattleJoin.nwearindex = BitConverter.ToInt32(byBuffer, nOffset); nOffset += 4;

                    // bJoined is set before the menu change so that screens entered through
                    // JOINGAME_ENTER already see a complete record.
                    m_networkmanager.m_BattleJoin.bJoined = true;
                    // The same page choice repeats across handlers: homerun mode page when a mode
                    // page is selected and it exists, then season page, then the online battle
                    // menu.
                    if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance())
                    {
                        HomerunBattleModePage.GetInstance().Change_HRMode_State(HBATTLENET_MENU_STATE.JOINGAME_ENTER);
                    }
                    else if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && SeasonBattleModePage.GetInstance())
                    {
                        SeasonBattleModePage.GetInstance().Change_SeasonMode_State(SBATTLENET_MENU_STATE.JOINGAME_ENTER);
                    }
                    else
                    {
                        HRBattleOnline_Menu.GetInstance().Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.JOINGAME_ENTER);
                    }
				}
				else
				{
                    // A failed join goes back to plain registration to find another match.
                    m_networkmanager.m_netsend.Send_BattleRegister();
				}	
			}
			break;
		case (int)PROTOCOL_ID.SC_RES_HRBATTLE_START:
			{
				if(Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance())
				{
					HomerunBattleModePage.GetInstance().Change_HRMode_State(HBATTLENET_MENU_STATE.MENU_BATTLE);
				}
                else if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && SeasonBattleModePage.GetInstance())
                {
                    SeasonBattleModePage.GetInstance().Change_SeasonMode_State(SBATTLENET_MENU_STATE.MENU_BATTLE);
                }
				else if(HRBattleOnline_Menu.GetInstance() != null)
				{
					HRBattleOnline_Menu.GetInstance().Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.MENU_BATTLE);
				}
				else{}	
			}
			break;
		case (int)PROTOCOL_ID.SC_RES_HRBATTLE_CHANGE_STATE:
			{
				if(Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance())
				{
					// The state byte sits right after the result number. Mode pages number their
					// states two higher than the wire value, so wire value 1 becomes enum value 3;
					// the older menu gets the raw value.
					HomerunBattleModePage.GetInstance().CallBack_MyChangeState((HB_CHANGE_STATE)(2 + BitConverter.ToChar(byBuffer, nOffset)));
				}
				else if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && SeasonBattleModePage.GetInstance())
				{
					SeasonBattleModePage.GetInstance().CallBack_MyChangeState((SB_CHANGE_STATE)(2 + BitConverter.ToChar(byBuffer, nOffset)));
				}
				else
				{
					HRBattleOnline_Menu.GetInstance().CallBack_MyChangeState(BitConverter.ToChar(byBuffer, nOffset));
				}
			}
			break;
        // Result 0 lets the rematch invite go ahead and raises the popup box's invite indicator;
        // any other result shows an error popup and greys out the invite button.
        case (int)PROTOCOL_ID.SC_RES_HRBATTLE_REMATCH_INVITE:
            {
                if (nResultNo == 0)
                {
                    Single_RewardOk.GetInstance().SetPopup_PvPRePlay(true);
                    Util.PopupBox.GetInstance().m_nPvPInviteIndicator = 1;

                }
                else
                {
                    string pvpErrMsg = BpTextResourceManager.GetInstance().GetStringWithKey("Invite_Popup_text7");
                    Util.PopupBox.GetInstance().SetPopupBox_TextUp(Util.ePopup_TextUp._Ok, BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), pvpErrMsg);
                    Single_RewardOk.GetInstance().PvPInviteButtonGray(true);
                }
            }
            break;
		case (int)PROTOCOL_ID.SC_RES_HRBATTLE_LEAVE:
			{
                // Only the leave-failure result ends the game connection here; other results are
                // ignored.
                if (nResultNo == (int)EnumList.HRBATTLEMATCHING_RESULT.LEAVE_FAIL)
				{
					HRBattleOnline_Game.GetInstance().Set_GameConnectEnd();
				}
				
			}
			break;

		}
	}

	/// <summary>
	/// Matchmaking result: four-byte game key, four-byte server IPv4 address, two-byte port. A key
	/// of -1 or below means no opponent was found.
	/// </summary>
	public void Receive_NotiBattleRegister(byte[] byBuffer)
	{

		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_NotiBattleRegister stNoti = new Network.Packet_SC_NotiBattleRegister();
        stNoti.nGamekey = BitConverter.ToInt32(byBuffer, nOffset); nOffset += 4;
        stNoti.nServer_ip = BitConverter.ToInt32(byBuffer, nOffset); nOffset += 4;
        stNoti.nServer_port = BitConverter.ToInt16(byBuffer, nOffset); nOffset += 2;

        m_networkmanager.m_gamekey = stNoti.nGamekey;

        if (m_networkmanager.m_gamekey > -1)
		{
			Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.ONLINE;

            // An address of 0 means the game stays on the current battle server, so that socket's
            // own address and port are reused.
            if (stNoti.nServer_ip == 0)
            {
                m_networkmanager.CallBackMathServerChange(m_networkmanager.Get_TcpSoket((int)EnumList.SERVER_TYPE.SRVTYPE_BATTLE).GetIPnPort());
            }
            else
            {
                IPAddress ipaddr = new IPAddress((uint)stNoti.nServer_ip);
                m_networkmanager.CallBackMathServerChange(string.Format("{0}:{1}", ipaddr.ToString(), stNoti.nServer_port));
            }
		}
		else
		{
			// With no game key the pages switch to DEMY_DATA instead of going online.
			if( Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance()) 
			{
				HomerunBattleModePage.GetInstance().Change_HRMode_State(HBATTLENET_MENU_STATE.DEMY_DATA);
			}
			else if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && SeasonBattleModePage.GetInstance())
			{
				SeasonBattleModePage.GetInstance().Change_SeasonMode_State(SBATTLENET_MENU_STATE.DEMY_DATA);
			}
			else
			{
				HRBattleOnline_Menu.GetInstance().Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.DEMY_DATA);
			}
		}
	}

	/// <summary>
	/// Opponent state change, applied only while the online flag is set. States below 4 go to the
	/// battle menu when it exists, or to the game otherwise; higher states go to the game only
	/// while the battle manager exists.
	/// </summary>
	public void Receive_NotiBattleChangeState(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		if(Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.ONLINE)
		{		
			int nOffset = 0;
				
			Network.Packet_SC_NotiBattleChangeState stNoti = new Network.Packet_SC_NotiBattleChangeState();
			stNoti.byState= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset+=1;
			
			if(stNoti.byState < 4)
			{
				if(HRBattleOnline_Menu.GetInstance() != null)
				{
					HRBattleOnline_Menu.GetInstance().CallBack_OtherChangeState(stNoti.byState);
				}
				else
				{
					HRBattleOnline_Game.GetInstance().CallBack_ChangeState(stNoti.byState);
				}
			}
			else
			{
				if(GameManager.HRBattleManager.GetInstance() != null)
				{
					HRBattleOnline_Game.GetInstance().CallBack_ChangeState(stNoti.byState);
				}
			}
		}
	}

	/// <summary>
	/// Stores the four-byte maximum score on the network manager before moving the active page to
	/// GAME_START_WAIT; if none of the three pages exists, only the score is kept.
	/// </summary>
	public void Receive_NotiBattleStart(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;

        CNetworkManager.GetInstance().m_gameMaxscore = BitConverter.ToInt32(byBuffer, nOffset); nOffset += 4;

		if( Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance()) 
		{
			HomerunBattleModePage.GetInstance().Change_HRMode_State(HBATTLENET_MENU_STATE.GAME_START_WAIT);
		}
        else if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && SeasonBattleModePage.GetInstance())
        {
            SeasonBattleModePage.GetInstance().Change_SeasonMode_State(SBATTLENET_MENU_STATE.GAME_START_WAIT);
        }
        else if (HRBattleOnline_Menu.GetInstance() != null)
		{
			HRBattleOnline_Menu.GetInstance().Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.GAME_START_WAIT);
		}
					
	}

	/// <summary>
	/// Own-score confirmation, read only while the menu is in the battle-game state. A hit count of
	/// -1 still updates the count (to 0) but skips the send and total-score steps.
	/// </summary>
	public void Receive_BattleObtainScore(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		if(Director.MenuDirector.GetInstance().m_bHRMenuOnlineState == EnumList.HR_ONLINEMENU.HR_GAME_BATTLE)
		{
		
			int nOffset = 0;
		
			Network.Packet_SC_BattleObtainScore stNoti = new Network.Packet_SC_BattleObtainScore();
			stNoti.byHitCount							= BitConverter.ToInt16(byBuffer, nOffset);				nOffset+=2;
			stNoti.nGameScore							= BitConverter.ToInt32(byBuffer, nOffset);				nOffset+=4;	
		
			// The count is one past the server's zero-based hit count: hit count 4 sets the count
			// to 5.
			HRBattleOnline_Game.GetInstance().Set_BattleCnt(stNoti.byHitCount + 1);
			if(stNoti.byHitCount != -1)
			{
				
				HRBattleOnline_Game.GetInstance().m_OnlineScoreSendReady = true;
			}
			// Sends the next queued score only while fewer scores have been sent than the local
			// list holds, so each confirmation releases at most one more send.
			if(stNoti.byHitCount != -1 && HRBattleOnline_Game.GetInstance().Get_SendBattleCnt()  < HRBattleOnline_Game.GetInstance().Get_BattleScoreListCnt())
			{
				HRBattleOnline_Game.GetInstance().Send_BattleScore();
			}
			// Total score slot 0 is updated only for a real hit with a positive score.
			if(stNoti.byHitCount >= 0 && stNoti.nGameScore > 0)
			{
				HRBattleOnline_Game.GetInstance().Set_TotalScoreList(0,stNoti.nGameScore);
			}
		}
	}
	/// <summary>
	/// Opponent's running score; it is passed on only while in the battle-game state and the battle
	/// manager exists.
	/// </summary>
	public void Receive_NotiBattleNowScore(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		if(Director.MenuDirector.GetInstance().m_bHRMenuOnlineState == EnumList.HR_ONLINEMENU.HR_GAME_BATTLE)
		{
		
			int nOffset = 0;
		
			Network.Packet_SC_NotiBattleNowScore stNoti = new Network.Packet_SC_NotiBattleNowScore();
			stNoti.nGameScore							= BitConverter.ToInt32(byBuffer, nOffset);				nOffset+=4;		
			
			if(GameManager.HRBattleManager.GetInstance() != null)
			{
				HRBattleOnline_Game.GetInstance().CallBack_OtherScore(stNoti.nGameScore);		
			}
			
		}
	}
	/// <summary>
	/// Game end: the eight-byte winner id goes to the game, which decides the result by comparing
	/// ids.
	/// </summary>
	public void Receive_NotiBattleEnd(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		if(Director.MenuDirector.GetInstance().m_bHRMenuOnlineState == EnumList.HR_ONLINEMENU.HR_GAME_BATTLE)
		{
		
			int nOffset = 0;
		
			Network.Packet_SC_NotiBattleEnd stNoti = new Network.Packet_SC_NotiBattleEnd();
			stNoti.nWinnerid				=	BitConverter.ToInt64(byBuffer, nOffset);	nOffset+=8;
				HRBattleOnline_Game.GetInstance().CallBack_GameEnd(stNoti.nWinnerid);	
		}
	}
	
	/// <summary>
	/// Rematch offer from the opponent; the buffer is not read. The popup key is stored so the
	/// invite popup can be found again later.
	/// </summary>
	public void Receive_NotiBattleRematch(byte[] byBuffer)
	{
        string mainText = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Result_text1");
        string subText = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Result_text0");

        Util.PopupBox.GetInstance().PvPInvitePopupKey = Util.PopupBox.GetInstance().SetPopupBox_TextUp(Util.ePopup_TextUp._PvPReMatch, mainText, subText);
	}
	
	/// <summary>
	/// Rematch answer: a result code byte and a user byte that says which side the answer concerns.
	/// </summary>
	public void Receive_NotiBattleRematchAnswer(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_NotiBattleRematchAnswer stNoti = new Network.Packet_SC_NotiBattleRematchAnswer();

		stNoti.nResultCode		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset+=1;
		stNoti.nUser					= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset+=1;
		switch(stNoti.nResultCode)
		{
		case (int)EnumList.CB_NotiBattleRematchAnswer.VAL_CANCELED:
			{
				Single_RewardOk.GetInstance().CallBack_RePlayCancel();
				// The cancel popup is shown only when the user byte is 1.
				if(stNoti.nUser == 1)
				{
                    string pvpErrTitle = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label0");
                    string pvpErrMsg = BpTextResourceManager.GetInstance().GetStringWithKey("Invite_Popup_text6");
                    Util.PopupBox.GetInstance().SetPopupBox_TextUp(Util.ePopup_TextUp._PvPReMatch_Cancel, pvpErrTitle, pvpErrMsg);
				}
			}
			break;
		case (int)EnumList.CB_NotiBattleRematchAnswer.VAL_OK:
			{
				// All popups are cleared before the rematch starts so none stay over the new game.
				Util.PopupBox.GetInstance().DeletePopupAll();

				// User 0 marks this rematch as a joined invite for the packet processor.
				if(stNoti.nUser == 0)
				{
					Network.CPacketProcessFunction.GetInstance().m_bInviteJoin = true;
				}
				Single_RewardOk.GetInstance().PvPMode_ReInvitePlay();
				Network_Web.Net_Data.GetInstance().m_bRankingChange = false;
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Opponent item use: a one-byte item code and a four-byte applied value. Offline, the game
	/// only receives the item code; online, the item takes effect with the AI use type and is
	/// removed from the opponent's slots.
	/// </summary>
	public void Receive_NotiBattleAttack(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_NotiBattleAttack stNoti = new Network.Packet_SC_NotiBattleAttack();
		stNoti.nResultCode				= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset+=1;
		stNoti.nApplyValue				= BitConverter.ToInt32(byBuffer, nOffset);			nOffset+=4;	
		if(Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.OFFLINE)
		{
			if(GameManager.HRBattleManager.GetInstance() != null)
			{
				HRBattleOnline_Game.GetInstance().CallBack_OtherItem(stNoti.nResultCode);
			}
		}
		else
		{
            if (GameManager.HRBattleManager.GetInstance() != null)
            {
                HRBattleOnline_Game.GetInstance().Use_HBItemNew((int)EnumList.HB_ITEM_USE_TYPE.AI, stNoti.nResultCode, stNoti.nApplyValue);

                HRItemSlot.instance.DeleteOtherItemOnline(stNoti.nResultCode);
            }
		}
	}
	
	/// <summary>
	/// Records an item the opponent picked up in the first free opponent slot, where an index below
	/// 0 means empty. If both slots are filled, the item is dropped.
	/// </summary>
	public void Receive_NotiBattleGetItem(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_NotiBattleGetItem stNoti = new Network.Packet_SC_NotiBattleGetItem();
			
		stNoti.nAttackType		= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset+=1;
		if(GameManager.HRBattleManager.GetInstance() != null)
		{
			HRItemSlot itemslotObj = HRItemSlot.instance;
			if(itemslotObj.otherItems != null)
			{
				if(itemslotObj.otherItems[0].index < 0)
				{
					itemslotObj.otherItems[0].index = stNoti.nAttackType;
				}
				else if(itemslotObj.otherItems[1].index < 0)
				{
					itemslotObj.otherItems[1].index = stNoti.nAttackType;				
				}
			}
		}
	}
	
	/// <summary>
	/// Result of the player's own item use: a four-byte result code and a four-byte applied value.
	/// Attack applies the locked item; last clutch and green-ball block show the opponent view, and
	/// block also spends the locked item as the AI.
	/// </summary>
	public void Receive_BattleUseItem(byte[] byBuffer)
	{
			if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_BattleUseItem stNoti = new Network.Packet_SC_BattleUseItem();
		stNoti.nResultCode				= BitConverter.ToInt32(byBuffer, nOffset);			nOffset+=4;
		stNoti.nApplyValue				= BitConverter.ToInt32(byBuffer, nOffset);			nOffset+=4;	

        switch (stNoti.nResultCode)
        {
            case (int)EnumList.CB_AttackType.VAL_ATTACK:
                {
                    HRBattleOnline_Game.GetInstance().Use_HBItemNew((int)EnumList.HB_ITEM_USE_TYPE.USER, GameManager.HRBattleManager.GetInstance().hrItemSlot.lockedItem, stNoti.nApplyValue);
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);
                }
                break;
            case (int)EnumList.CB_AttackType.VAL_LAST_WCLUTCH:
                {
                    HRBattleOnline_Game.GetInstance().m_otehrview.Show_OtherView((int)EnumList.CB_AttackType.VAL_LAST_WCLUTCH);
                }
                break;
            case (int)EnumList.CB_AttackType.VAL_BLOCK_GREENBULL:
                {
                    HRBattleOnline_Game.GetInstance().m_otehrview.Show_OtherView((int)EnumList.CB_AttackType.VAL_BLOCK_GREENBULL);
                    HRBattleOnline_Game.GetInstance().Use_HBItemOffLine((int)EnumList.HB_ITEM_USE_TYPE.AI, GameManager.HRBattleManager.GetInstance().hrItemSlot.lockedItem);
                }
                break;
		}
		
        // The used slot's effect plays and the item is removed whatever the result code; slots are
        // unlocked only for codes other than the three handled above.
        HRItemSlot.instance.ShowFxAndDeleteItem(HRItemSlot.instance.useSlotIdx);
		if(!(stNoti.nResultCode == (int)EnumList.CB_AttackType.VAL_ATTACK || stNoti.nResultCode == (int)EnumList.CB_AttackType.VAL_LAST_WCLUTCH ||
			stNoti.nResultCode == (int)EnumList.CB_AttackType.VAL_BLOCK_GREENBULL))
        {
            HRItemSlot.instance.UnLockSlots();
        }
	}
	
	/// <summary>
	/// Items the player received, one byte per slot; a value of 0 leaves that slot's sprite
	/// unchanged.
	/// </summary>
	public void Receive_BattleGetItem(byte[] byBuffer)
	{
		if(byBuffer == null)
			return;
		
		int nOffset = 0;
		
		Network.Packet_SC_BattleGetItem stNoti = new Network.Packet_SC_BattleGetItem();
			
		stNoti.nFirstSlot				= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset+=1;
       	stNoti.nSecondSlot				= (byte)BitConverter.ToChar(byBuffer, nOffset);		nOffset+=1;
		if(stNoti.nFirstSlot > 0)
		{
			GameManager.HRBattleManager.GetInstance().hrItemSlot.SetItemSlotSpriteNew(0, stNoti.nFirstSlot);
		}
		if(stNoti.nSecondSlot > 0)
		{
			GameManager.HRBattleManager.GetInstance().hrItemSlot.SetItemSlotSpriteNew(1, stNoti.nSecondSlot);
		}
		
	}


}
