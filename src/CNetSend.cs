/*
 * Builds outgoing client packets in two reusable 512-byte buffers, one for socket index 0 and one
 * for index 1, and passes them to the network manager's TCP sockets. Every Send_ method follows
 * the same order. Init_SendValue resets the offset and clears the buffer. Write_TCPHeader writes a
 * fixed-length byte, a 4-byte length, a 2-byte message id and a random mask byte. Typed Write_
 * helpers then append the body, and Write_EndTcpBody XOR-masks the body, appends the mask as a
 * trailer and patches the real length into bytes 1–4. The buffers and offsets are instance fields
 * shared by all methods, so two packets for the same index must not be built at once, and every
 * Send_ method swallows exceptions, so a failed build or send drops the packet without a signal.
 */
using UnityEngine;
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Net.Sockets;



/// <summary>
/// Keeps no packet state between calls beyond the two buffers and their offsets; each Send_ method
/// rebuilds its packet from scratch after Init_SendValue.
/// </summary>
public class CNetSend
{
    /// <summary>
    /// Supplies the TCP sockets, the player's id and nickname, and the shared AcquirePacket and
    /// m_MyRegisterPacket objects that some senders fill in; set once by the constructor.
    /// </summary>
    private CNetworkManager m_networkmanager;

    /// <summary>
    /// Used for every index other than 0. Write_Byte copies two bytes, so the largest packet that
    /// fits is 511 bytes: the trailer's Write_Byte at offset 510 still has room for its second
    /// byte, while at 511 Array.Copy throws and the send is dropped.
    /// </summary>
    private byte[] bySendGameBuffer = new byte[512];    // 게임 버퍼 
    /// <summary>
    /// Used only for index 0; Send_Chatting's 255-byte cap keeps chat text well inside it.
    /// </summary>
    private byte[] bySendChatBuffer = new byte[512];    // 채팅 버퍼 
    
    /// <summary>
    /// Write position per socket index; slot 0 goes with the chat buffer and slot 1 with the game
    /// buffer, and any other index throws in Init_SendValue.
    /// </summary>
    private Int32[] nOffset = new Int32[2];


    /// <summary>
    /// Only stores the manager; the buffers exist from field initialization, so any Send_ method
    /// may be called right after construction.
    /// </summary>
    public CNetSend(CNetworkManager _manager)
    {
        m_networkmanager = _manager;
    }

    /// <summary>
    /// Maps index 0 to the chat buffer and every other index to the game buffer; it never fails
    /// itself, so an out-of-range index is caught by the nOffset access in Init_SendValue.
    /// </summary>
    private byte[] Get_Buffer(Int32 _socketindex)
    {
        if (_socketindex == 0)
        {
            return bySendChatBuffer;
        }
        else // default
        {
            return bySendGameBuffer;
        }
    }

    /// <summary>
    /// Must run before each packet's first write: rewinding the offset to 0 puts the header at byte
    /// 0, where Write_EndTcpBody expects the length at bytes 1–4, and zeroing the buffer leaves no
    /// bytes of the previous packet behind.
    /// </summary>
    private void Init_SendValue(Int32 _index)
    {
        nOffset[_index] = 0;

		// The manager is notified through Init_PingSend for every outgoing packet on this index,
		// not only for pings.
		m_networkmanager.Init_PingSend(_index);

        System.Array.Clear(Get_Buffer(_index), 0, Get_Buffer(_index).Length);
    }

	

#region < 패킷 보내기 >

    /// <summary>
    /// Body after the 8-byte header: 8-byte id, nickname byte count, nickname, picture URL byte
    /// count, URL, user grade, honor grade. Example: a 3-byte nickname with the URL "1" gives 8 +
    /// 16 = 24 bytes, and the mask trailer makes the sent length 25.
    /// </summary>
    public void Send_Login(Int32 _socketindex)
    {
        try
        {
            Init_SendValue(_socketindex);

			byte[] bySendBuffer = Get_Buffer(_socketindex);

            Network.Packet_CS_Connect packet_con = new Network.Packet_CS_Connect();
            // This size goes into the header's length field for now; Write_EndTcpBody later
            // overwrites bytes 1–4 with the length actually written.
            packet_con.uPacketLength = Marshal.SizeOf(packet_con);
            
            packet_con.uSnsID       = m_networkmanager.Get_GameID();
            // The prefix counts UTF-8 bytes, not characters, because Write_String copies exactly
            // GetByteCount bytes; one Hangul syllable counts as 3.
            packet_con.wNickName    = (byte)Encoding.UTF8.GetByteCount(CNetworkManager.GetInstance().Get_nickname());
            packet_con.strNickName  = m_networkmanager.Get_nickname();
            // The byte cast keeps only the low 8 bits of the level.
            packet_con.wUserGrade   = (byte) Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel;
            packet_con.wHonorGrade  = (byte) Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel;


            // The chatting socket, a missing profile URL or a private-photo option all send the
            // one-byte string "1" in place of a URL, so this branch never sends a zero-length URL.
            if (_socketindex == (int)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING ||
                Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url == null ||
                Data_Base.Database.GetInstance().m_stOption.bPhotoPublic == false)
            {
                packet_con.wPictureUrl = 1;
                packet_con.strPictureUrl = "1";
            }
            else
            {
                // Prefix and string both come from the same profile_url, so the prefix equals the
                // bytes Write_String copies.
                packet_con.wPictureUrl = (byte)Encoding.UTF8.GetByteCount(Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url);
                packet_con.strPictureUrl = Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url;
            }

            // The packet carries no field tags, so the order of these calls is the wire format;
            // reordering them changes what the receiver reads.
            Write_TCPHeader(packet_con, ref nOffset[_socketindex], ref bySendBuffer);
            Write_Long(packet_con.uSnsID, ref nOffset[_socketindex], ref bySendBuffer);
            Write_Byte(packet_con.wNickName, ref nOffset[_socketindex], ref bySendBuffer);            
            Write_String(packet_con.strNickName, ref nOffset[_socketindex], ref bySendBuffer);
            Write_Byte(packet_con.wPictureUrl, ref nOffset[_socketindex], ref bySendBuffer);
            Write_String(packet_con.strPictureUrl, ref nOffset[_socketindex], ref bySendBuffer);
            Write_Byte(packet_con.wUserGrade, ref nOffset[_socketindex], ref bySendBuffer);
            Write_Byte(packet_con.wHonorGrade, ref nOffset[_socketindex], ref bySendBuffer);
			packet_con.uPacketLength = nOffset[_socketindex];

            // Uses the mask Write_TCPHeader stored on this same packet object, so the mask byte in
            // the header and the trailer agree.
            Write_EndTcpBody(packet_con.byPacketMask, ref nOffset[_socketindex], ref bySendBuffer);

            // Send				

            m_networkmanager.Get_TcpSoket(_socketindex).SendPacket(bySendBuffer, nOffset[_socketindex]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Smallest packet: header plus mask trailer with no body fields, 9 bytes on the index the
    /// caller gives.
    /// </summary>
    public void Send_Ping(Int32 _socketindex)
    {
        try
        {
            Init_SendValue(_socketindex);

            byte[] bySendBuffer = Get_Buffer(_socketindex);

            Network.Packet_Ping packet_ping = new Network.Packet_Ping();
            packet_ping.uPacketLength = Marshal.SizeOf(packet_ping);

            Write_TCPHeader(packet_ping, ref nOffset[_socketindex], ref bySendBuffer);
            Write_EndTcpBody(packet_ping.byPacketMask, ref nOffset[_socketindex], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket(_socketindex).SendPacket(bySendBuffer, nOffset[_socketindex]);

        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Always goes out on the chatting socket; the body is the room number as a 2-byte short.
    /// </summary>
    public void Send_ChattingRoomEnter(int nRoomNumber)
    {
        try
        {
            Init_SendValue((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING);
            byte[] bySendBuffer = Get_Buffer((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING);

            // 채팅방 번호를 Singleton에 세팅해놓음 
            Chat_Manager.GetInstance().SetRoomNumber(nRoomNumber);

            // init
            Network.Packet_CS_Chat_Room_Enter packet_con = new Network.Packet_CS_Chat_Room_Enter();
            // The room number set in Chat_Manager just above stays set even if anything from here
            // on throws.
            packet_con.uPacketLength = Marshal.SizeOf(packet_con);
            // The cast keeps only the low 16 bits, so 40000 would go out as -25536.
            packet_con.nRoomNumber = (short)nRoomNumber;

            // header
            Write_TCPHeader(packet_con, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            Write_Short(packet_con.nRoomNumber, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            Write_EndTcpBody(packet_con.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends one chat line on the chatting socket as a length byte plus UTF-8 text; the text is not
    /// added to Chat_Manager here.
    /// </summary>
    public void Send_Chatting(string strChat)
    {
        // Empty text sends nothing; a null string throws here, outside the try, so that exception
        // reaches the caller.
        if (strChat.Length == 0)
            return;

        // The limit is in UTF-8 bytes: 85 Hangul syllables (255 bytes) pass, while 86 (258 bytes)
        // are dropped without notice.
        if (Encoding.UTF8.GetByteCount(strChat) > 255)
            return;

        try
        {
            Init_SendValue((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING);
            byte[] bySendBuffer = Get_Buffer((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING);

            // init
            Network.Packet_CS_Chat packet_con = new Network.Packet_CS_Chat();
            packet_con.uPacketLength = Marshal.SizeOf(packet_con);
            // Fits in one byte, since messages over 255 UTF-8 bytes return above.
            packet_con.wChatLen = (byte)Encoding.UTF8.GetByteCount(strChat);
            packet_con.strChat = strChat;

            // header
            Write_TCPHeader(packet_con, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            // The length byte goes first because Write_String writes no terminator.
            Write_Byte(packet_con.wChatLen, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            Write_String(packet_con.strChat, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            Write_EndTcpBody(packet_con.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends on the chatting socket through the manager's shared AcquirePacket, so its fields keep
    /// this call's values afterwards; level defaults to 0.
    /// </summary>
    public void Send_AcquireCard(int gettype, int cardtype, int cardindex, int level = 0)
    {
        try
        {

            Init_SendValue((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING);
            byte[] bySendBuffer = Get_Buffer((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING);

            // init
            m_networkmanager.AcquirePacket.uPacketLength = Marshal.SizeOf(m_networkmanager.AcquirePacket);
            // The (Byte) casts keep the low 8 bits, so 256 would go out as 0.
            m_networkmanager.AcquirePacket.byGetType = (Byte)gettype;  
            m_networkmanager.AcquirePacket.byCardType = (Byte)cardtype;
            m_networkmanager.AcquirePacket.uCardIndex = cardindex;
            m_networkmanager.AcquirePacket.byLevel = (Byte)level;

            // header
            Write_TCPHeader(m_networkmanager.AcquirePacket, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            Write_Byte(m_networkmanager.AcquirePacket.byGetType, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            Write_Byte(m_networkmanager.AcquirePacket.byCardType, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            // The card index is the only 4-byte field: the body is 1 + 1 + 4 + 1 = 7 bytes, 16 in
            // total with header and trailer.
            Write_Int(m_networkmanager.AcquirePacket.uCardIndex, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            Write_Byte(m_networkmanager.AcquirePacket.byLevel, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);
            Write_EndTcpBody(m_networkmanager.AcquirePacket.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_CHATTING]);

            // The local notice is added only after SendPacket returns without throwing and only
            // when the card-message option is on; it reads back the same AcquirePacket fields, so
            // it matches what was sent.
            if (Data_Base.Database.GetInstance().m_stOption.bCardMsg)
            {
                csChatData newChat = new csChatData();
                newChat.Clear();
                newChat.m_eType = eCHAT_TYPE.GET_NOTICE;
                newChat.m_KakaoID = m_networkmanager.Get_GameID();
                newChat.m_strNickName = m_networkmanager.Get_nickname();
                // Byte values are cast straight to the chat enums; a value with no matching member
                // still yields an enum value.
                newChat.m_eGainGet = (eCHAT_GAINPLACE)m_networkmanager.AcquirePacket.byGetType;
                newChat.m_cardindex = m_networkmanager.AcquirePacket.uCardIndex;
                newChat.m_eplayertype = (eCHAT_GETITEM)m_networkmanager.AcquirePacket.byCardType;
                newChat.m_ecardLevel = m_networkmanager.AcquirePacket.byLevel; ;
                Chat_Manager.GetInstance().AddChat(newChat);
            }
        }
        catch (Exception)
        {
        }
    }    
    
	/// <summary>
	/// Always uses index 0, meaning the chat buffer and socket 0. byPoten and byScout go out as 0,
	/// and the local chat entry is built from the arguments rather than from the packet.
	/// </summary>
	public void Send_BoastPlayer(int uCardIndex, int byCardType, int nlevel, int byBoastType = 0) // 자랑하기(의식하지 않음)
    {
        try
        {
            Init_SendValue(0);

            byte[] bySendBuffer = Get_Buffer(0);

            Network.Packet_CS_BoastPlayer packet_BoastPlayer = new Network.Packet_CS_BoastPlayer();
            packet_BoastPlayer.uPacketLength = Marshal.SizeOf(packet_BoastPlayer);
            packet_BoastPlayer.byBoastType = (Byte)byBoastType;
            packet_BoastPlayer.byCardType = (Byte)byCardType;
            packet_BoastPlayer.uCardIndex = uCardIndex;
            packet_BoastPlayer.byLevel = (Byte)nlevel;
            packet_BoastPlayer.byPoten = 0;
            packet_BoastPlayer.byScout = 0;
            
            // Body is 1 + 1 + 4 + 1 + 1 + 1 = 9 bytes, so 18 in total.
            Write_TCPHeader(packet_BoastPlayer, ref nOffset[0], ref bySendBuffer);
            Write_Byte(packet_BoastPlayer.byBoastType, ref nOffset[0], ref bySendBuffer);
            Write_Byte(packet_BoastPlayer.byCardType, ref nOffset[0], ref bySendBuffer);
            Write_Int(packet_BoastPlayer.uCardIndex, ref nOffset[0], ref bySendBuffer);
            Write_Byte(packet_BoastPlayer.byLevel, ref nOffset[0], ref bySendBuffer);
            Write_Byte(packet_BoastPlayer.byPoten, ref nOffset[0], ref bySendBuffer);
            Write_Byte(packet_BoastPlayer.byScout, ref nOffset[0], ref bySendBuffer);
            Write_EndTcpBody(packet_BoastPlayer.byPacketMask, ref nOffset[0], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket(0).SendPacket(bySendBuffer, nOffset[0]);

            // 채팅리스트에 추가.
			csChatData newChat = new csChatData();
			newChat.Clear();
			// A boast type of 1 shows locally as a scout boast; every other value, including the
			// default 0, shows as a player boast.
			newChat.m_eType = (packet_BoastPlayer.byBoastType == 1 ) ? eCHAT_TYPE.BOAST_SCOUT : eCHAT_TYPE.BOAST_PLAYER;
			// long.Parse throws on a null or non-numeric sns_idx; the packet has already gone out
			// by then, so the server receives it but no local entry is added.
			newChat.m_KakaoID = long.Parse( Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx);

			newChat.m_strNickName = Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;
			newChat.m_eGainGet = eCHAT_GAINPLACE.NONE;
			newChat.m_cardindex = uCardIndex;
			newChat.m_eplayertype = (eCHAT_GETITEM)byCardType;
			newChat.m_ecardLevel =  nlevel;
			Chat_Manager.GetInstance().AddChat(newChat);


        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends free text on index 0 followed by a second length-prefixed string fixed to "12" (length
    /// 2), then adds the text to the local chat as BOAST_CHAT.
    /// </summary>
    public void Send_Boast(int byBoastType, string strChat)
    {
        try
        {

            Init_SendValue(0);
            byte[] bySendBuffer = Get_Buffer(0);

            Network.Packet_CS_Boast packet_Boast = new Network.Packet_CS_Boast();
            packet_Boast.uPacketLength = Marshal.SizeOf(packet_Boast);
            packet_Boast.byBoastType = (Byte)byBoastType;
            // The message length counts UTF-8 bytes to match what Write_String copies.
            packet_Boast.wMessagLen = (byte)Encoding.UTF8.GetByteCount(strChat);
            packet_Boast.strMessage = strChat;
            packet_Boast.wOtherNickNameLen = (byte)Encoding.UTF8.GetByteCount("12");
            packet_Boast.strOtherNickName = "12";

            Write_TCPHeader(packet_Boast, ref nOffset[0], ref bySendBuffer);
            Write_Byte(packet_Boast.byBoastType, ref nOffset[0], ref bySendBuffer);
            Write_Byte(packet_Boast.wMessagLen, ref nOffset[0], ref bySendBuffer);
            Write_String(packet_Boast.strMessage, ref nOffset[0], ref bySendBuffer);
            Write_Byte(packet_Boast.wOtherNickNameLen, ref nOffset[0], ref bySendBuffer);
            Write_String(packet_Boast.strOtherNickName, ref nOffset[0], ref bySendBuffer);
            Write_EndTcpBody(packet_Boast.byPacketMask, ref nOffset[0], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket(0).SendPacket(bySendBuffer, nOffset[0]);


            // 채팅리스트에 추가.
            csChatData newChat = new csChatData();
            newChat.Clear();
            newChat.m_eType = eCHAT_TYPE.BOAST_CHAT;
            // As in Send_BoastPlayer, a parse failure here skips only the local entry, since the
            // packet was already sent.
            newChat.m_KakaoID = long.Parse(Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx);

            newChat.m_strNickName = Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;
            newChat.m_strText = strChat;
            newChat.m_eGainGet = eCHAT_GAINPLACE.NONE;
            Chat_Manager.GetInstance().AddChat(newChat);            

        }
        catch (Exception)
        {
        }
    }

	/// <summary>
	/// Fills the manager's shared m_MyRegisterPacket from season-mode sources, then calls
	/// Init_GameKey. Convert.ToByte throws OverflowException outside 0–255, so a team index or
	/// grade of 256 aborts; when called from Send_BattleRegister_Season, that exception is
	/// swallowed and nothing is sent.
	/// </summary>
	public void Init_BattleRegister_Season()
	{
		m_networkmanager.m_MyRegisterPacket.uPacketLength = Marshal.SizeOf(m_networkmanager.m_MyRegisterPacket);
		m_networkmanager.m_MyRegisterPacket.byTeamindex = Convert.ToByte(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx);
		m_networkmanager.m_MyRegisterPacket.nCWinPoint = Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_cwin;
		m_networkmanager.m_MyRegisterPacket.nBattleScore = SeasonBattleModePage.GetInstance().GetMyLeagueScore();
		m_networkmanager.m_MyRegisterPacket.nCardindex = Director.MenuDirector.GetInstance().m_nSeasonPlayer.Index;
		m_networkmanager.m_MyRegisterPacket.nCardLevel = Util.Utility.G_GetInt(Director.MenuDirector.GetInstance().m_nSeasonPlayer.g_level);
		m_networkmanager.m_MyRegisterPacket.byLeagueGrade = Convert.ToByte(SeasonBattleModePage.GetInstance().GetMyLeagueGrade());
		m_networkmanager.m_MyRegisterPacket.byPower = Convert.ToByte(SeasonBattleModePage.GetInstance().m_InningCount.GetSeverInning());
		m_networkmanager.m_MyRegisterPacket.byContact = Convert.ToByte(SeasonBattleModePage.GetInstance().m_InningCount.GetSeverFullCount());
		// Season registration always sends wear index 0.
		m_networkmanager.m_MyRegisterPacket.nWearindex = 0;

		// Init_GameKey runs only after every field above was filled without throwing.
		m_networkmanager.Init_GameKey();
	}

	/// <summary>
	/// Registers for a season battle on index 1. When CPacketProcessFunction reports PvP active,
	/// sending is handed to sendBattleRandomMatchRegister_Season and this method writes nothing,
	/// though the game buffer has already been cleared.
	/// </summary>
	public void Send_BattleRegister_Season()
	{
		try
		{
			// Init_SendValue and Get_Buffer take the literal 1 while the writes index nOffset by
			// SOCKET_INDEX_BATTLE; both must name the same slot for the offset reset to reach the
			// writes.
			Init_SendValue(1);

			byte[] bySendBuffer = Get_Buffer(1);			
			
			// Called before the branch, so m_MyRegisterPacket is filled and Init_GameKey has run
			// on both paths.
			Init_BattleRegister_Season();

			if (Network.CPacketProcessFunction.GetInstance().GetPvPActive() == true)
			{
				Network.CPacketProcessFunction.GetInstance().sendBattleRandomMatchRegister_Season();
			}
			else
			{
				// header
				Write_TCPHeader(m_networkmanager.m_MyRegisterPacket, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				// Body: team byte, four ints, three bytes and the wear int, 24 bytes in all, so 33
				// with the 8-byte header and trailer.
				Write_Byte(m_networkmanager.m_MyRegisterPacket.byTeamindex, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_Int(m_networkmanager.m_MyRegisterPacket.nCWinPoint, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_Int(m_networkmanager.m_MyRegisterPacket.nBattleScore, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_Int(m_networkmanager.m_MyRegisterPacket.nCardindex, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_Int(m_networkmanager.m_MyRegisterPacket.nCardLevel, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_Byte(m_networkmanager.m_MyRegisterPacket.byLeagueGrade, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_Byte(m_networkmanager.m_MyRegisterPacket.byPower, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_Byte(m_networkmanager.m_MyRegisterPacket.byContact, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_Int(m_networkmanager.m_MyRegisterPacket.nWearindex, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
				Write_EndTcpBody(m_networkmanager.m_MyRegisterPacket.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

				// Stores the final length, trailer included, on the shared packet; the buffer
				// already carries the same value at bytes 1–4.
				m_networkmanager.m_MyRegisterPacket.uPacketLength = nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE];

				// Send
				m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);
			}
		}
		catch (Exception)
		{
		}
	}

    /// <summary>
    /// Homerun counterpart of Init_BattleRegister_Season, with the same fields and the same
    /// Convert.ToByte range rule. Score and grade come from web data, card, power and contact come
    /// from the homerun player via get_LevelAndPoten, and the homerun uniform is sent as the wear
    /// index.
    /// </summary>
    public void Init_BattleRegister()
    {
        m_networkmanager.m_MyRegisterPacket.uPacketLength = Marshal.SizeOf(m_networkmanager.m_MyRegisterPacket);
        m_networkmanager.m_MyRegisterPacket.byTeamindex = Convert.ToByte(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx); ;
        m_networkmanager.m_MyRegisterPacket.nCWinPoint = Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_cwin;
        m_networkmanager.m_MyRegisterPacket.nBattleScore = Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.battleScore;
        m_networkmanager.m_MyRegisterPacket.nCardindex = Director.MenuDirector.GetInstance().m_nHomerunPlayer.Index;
        m_networkmanager.m_MyRegisterPacket.nCardLevel = Util.Utility.G_GetInt(Director.MenuDirector.GetInstance().m_nHomerunPlayer.g_level);
        m_networkmanager.m_MyRegisterPacket.byLeagueGrade = Convert.ToByte(Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nGrade);
        m_networkmanager.m_MyRegisterPacket.byPower = Convert.ToByte(Director.MenuDirector.GetInstance().m_nHomerunPlayer.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.POWER));
        m_networkmanager.m_MyRegisterPacket.byContact = Convert.ToByte(Director.MenuDirector.GetInstance().m_nHomerunPlayer.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.CONTACT));
        m_networkmanager.m_MyRegisterPacket.nWearindex = Director.MenuDirector.GetInstance().m_nHomerunUniform;

        m_networkmanager.Init_GameKey();
    }

    /// <summary>
    /// Same flow and 33-byte layout as Send_BattleRegister_Season, with
    /// sendBattleRandomMatchRegister as the PvP path.
    /// </summary>
    public void Send_BattleRegister()
    {
        try
        {
            Init_SendValue(1);

            byte[] bySendBuffer = Get_Buffer(1);            

            Init_BattleRegister();

            if (Network.CPacketProcessFunction.GetInstance().GetPvPActive() == true)
			{
				Network.CPacketProcessFunction.GetInstance().sendBattleRandomMatchRegister();
            }
            else
            {
                // header
                Write_TCPHeader(m_networkmanager.m_MyRegisterPacket, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Byte(m_networkmanager.m_MyRegisterPacket.byTeamindex, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Int(m_networkmanager.m_MyRegisterPacket.nCWinPoint, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Int(m_networkmanager.m_MyRegisterPacket.nBattleScore, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Int(m_networkmanager.m_MyRegisterPacket.nCardindex, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Int(m_networkmanager.m_MyRegisterPacket.nCardLevel, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Byte(m_networkmanager.m_MyRegisterPacket.byLeagueGrade, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Byte(m_networkmanager.m_MyRegisterPacket.byPower, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Byte(m_networkmanager.m_MyRegisterPacket.byContact, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_Int(m_networkmanager.m_MyRegisterPacket.nWearindex, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
                Write_EndTcpBody(m_networkmanager.m_MyRegisterPacket.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

                // As on the season path, the sent length is kept on m_MyRegisterPacket.
                m_networkmanager.m_MyRegisterPacket.uPacketLength = nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE];

                // Send
                m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);
            }
		}
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends m_gamekey as one int on the battle socket; whatever value it holds at call time is
    /// sent, as nothing here refreshes it.
    /// </summary>
    public void Send_BattleJoin()
    {
        try
        {
            Init_SendValue(1);

            byte[] bySendBuffer = Get_Buffer(1);            
        
            // init
            Network.Packet_CS_BattleJoin packet_BattleJoin = new Network.Packet_CS_BattleJoin();
            packet_BattleJoin.uPacketLength = Marshal.SizeOf(packet_BattleJoin);
            packet_BattleJoin.ngamekey = m_networkmanager.m_gamekey;

            // header
            Write_TCPHeader(packet_BattleJoin, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_Int(packet_BattleJoin.ngamekey, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_EndTcpBody(packet_BattleJoin.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Body-less battle packet: the E_TCPPACKET argument goes only to the Packet_CS_Battle
    /// constructor, and only header and trailer are written, 9 bytes in total.
    /// </summary>
    public void Send_Battle(Network.E_TCPPACKET _tcppacket)
    {        
        try
        {
            Init_SendValue(1);

            byte[] bySendBuffer = Get_Buffer(1);

            // init
            Network.Packet_CS_Battle packet_Battle = new Network.Packet_CS_Battle(_tcppacket);
            packet_Battle.uPacketLength = Marshal.SizeOf(packet_Battle);

            // header
            Write_TCPHeader(packet_Battle, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_EndTcpBody(packet_Battle.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reports a hit count and score on the battle socket, then clears HRBattleOnline_Game's
    /// m_OnlineScoreSendReady; if any conversion or the send throws, the flag stays as it was.
    /// </summary>
    public void Send_BattleObtainScore(Int32 _hitcnt, HRScoreList _scorelist)
    {
        try
        {
            Init_SendValue(1);

            byte[] bySendBuffer = Get_Buffer(1);

            // init
            Network.Packet_CS_BattleObtainScore packet_BattleObtainScore = new Network.Packet_CS_BattleObtainScore();
            packet_BattleObtainScore.uPacketLength = Marshal.SizeOf(packet_BattleObtainScore);
            // Convert.ToInt16 throws for counts above 32767; the count goes out as a 2-byte short.
            packet_BattleObtainScore.byHitCount = Convert.ToInt16(_hitcnt);
            packet_BattleObtainScore.nGameScore = Util.Utility.G_GetInt(_scorelist.nScore);
			// Convert.ToByte throws for item values outside 0–255, which also skips the send.
			packet_BattleObtainScore.nyUseItem = Convert.ToByte(Util.Utility.G_GetInt(_scorelist.nUseitem)); // 사용 아아템

            // header
            Write_TCPHeader(packet_BattleObtainScore, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            // Body is 2 + 4 + 1 = 7 bytes, so 16 in total.
            Write_Short(packet_BattleObtainScore.byHitCount, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_Int(packet_BattleObtainScore.nGameScore, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
			Write_Byte(packet_BattleObtainScore.nyUseItem, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_EndTcpBody(packet_BattleObtainScore.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);

            // Reached only when every write and SendPacket returned normally.
            HRBattleOnline_Game.GetInstance().m_OnlineScoreSendReady = false;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds the packet from a bare CTCPPacketHeader with message id 5006 and no body.
    /// </summary>
    public void Send_BattleRematch()
    {
        try
        {
            Init_SendValue(1);

            byte[] bySendBuffer = Get_Buffer(1);

            // init
            Network.CTCPPacketHeader Header = new Network.CTCPPacketHeader();
            // No uPacketLength is set on this header; Write_EndTcpBody still places the real
            // length, 9, at bytes 1–4.
            Header.nPacketMessage = 5006;

            // header
            Write_TCPHeader(Header, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_EndTcpBody(Header.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends a one-byte answer; Convert.ToByte throws outside 0–255, and the answer is then not
    /// sent.
    /// </summary>
    public void Send_BattleRematchAnswer(Int32 _answer)
    {
        try
        {
            Init_SendValue(1);

            byte[] bySendBuffer = Get_Buffer(1);

            // init
            Network.Packet_CS_BattleRematchAnswer packet_BattleRematchAnswer = new Network.Packet_CS_BattleRematchAnswer();
            packet_BattleRematchAnswer.uPacketLength = Marshal.SizeOf(packet_BattleRematchAnswer);
            packet_BattleRematchAnswer.nResultCode = Convert.ToByte(_answer);

            // header
            Write_TCPHeader(packet_BattleRematchAnswer, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_Byte(packet_BattleRematchAnswer.nResultCode, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_EndTcpBody(packet_BattleRematchAnswer.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);
        }
        catch (Exception)
        {
        }
    }

	/// <summary>
	/// The body is the attack type as one byte, converted with Convert.ToByte, so values outside
	/// 0–255 drop the packet; 10 bytes in total.
	/// </summary>
	public void Send_BattleUseItem(int index,int nAttackType)
    {
        try
        {
            Init_SendValue(1);
            byte[] bySendBuffer = Get_Buffer(1);

            Network.Packet_CS_BattleUseItem packet_BattleUseItem = new Network.Packet_CS_BattleUseItem();
            packet_BattleUseItem.uPacketLength = Marshal.SizeOf(packet_BattleUseItem);
            packet_BattleUseItem.nAttackType = Convert.ToByte(nAttackType);
            
            Write_TCPHeader(packet_BattleUseItem, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_Byte(packet_BattleUseItem.nAttackType, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_EndTcpBody(packet_BattleUseItem.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The item index goes out as a single byte; Convert.ToByte throws above 255, and the item is
    /// then not reported.
    /// </summary>
    public void Send_BattleGetItem(int itemIndex)
    {
        try
        {
            Init_SendValue(1);
            byte[] bySendBuffer = Get_Buffer(1);

            Network.Packet_CS_BattleGetItem packet_BattleGetItem = new Network.Packet_CS_BattleGetItem();
            packet_BattleGetItem.uPacketLength = Marshal.SizeOf(packet_BattleGetItem);
            packet_BattleGetItem.nItemType = Convert.ToByte(itemIndex);
            
            Write_TCPHeader(packet_BattleGetItem, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_Byte(packet_BattleGetItem.nItemType, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);
            Write_EndTcpBody(packet_BattleGetItem.byPacketMask, ref nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE], ref bySendBuffer);

            // Send
            m_networkmanager.Get_TcpSoket((Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE).SendPacket(bySendBuffer, nOffset[(Int32)NETWORK.TCP_SOCKET_INDEX.SOCKET_INDEX_BATTLE]);
        }
        catch (Exception)
        {
        }
    } 

	/// <summary>
	/// Sends nickname and levels with one level raised by one: bUser true raises the user level,
	/// false the honor level. Example: stored level 9 and honor 3 with bUser true sends 10 and 3.
	/// The stored UserInfo values are not changed, and the index defaults to 0.
	/// </summary>
	public void Send_ModifyUserInfo(Int32 _socketindex = 0, bool bUser = true)
    {
        try
        {
            Init_SendValue(_socketindex);

			byte[] bySendBuffer = Get_Buffer(_socketindex);

            Network.Packet_CS_ModifyUserInfo packet_ModifyUserInfo = new Network.Packet_CS_ModifyUserInfo();
            packet_ModifyUserInfo.uPacketLength = Marshal.SizeOf( packet_ModifyUserInfo );
            packet_ModifyUserInfo.wNickName     = (byte)Encoding.UTF8.GetByteCount(CNetworkManager.GetInstance().Get_nickname());
            packet_ModifyUserInfo.strNickName   = m_networkmanager.Get_nickname();
            packet_ModifyUserInfo.nUserLevel    = (byte)Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel;
            packet_ModifyUserInfo.nHonorLevel   = (byte)Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel;   

            if(bUser == true)
            {
                // The byte increment wraps, so a stored level of 255 goes out as 0.
                packet_ModifyUserInfo.nUserLevel++;
            }
            else
            {
                packet_ModifyUserInfo.nHonorLevel++;
            }

            // With a 3-byte nickname the body is 1 + 3 + 1 + 1 = 6 bytes, 15 in total.
            Write_TCPHeader( packet_ModifyUserInfo, ref nOffset[_socketindex], ref bySendBuffer);
            Write_Byte(packet_ModifyUserInfo.wNickName, ref nOffset[_socketindex], ref bySendBuffer);
            Write_String(packet_ModifyUserInfo.strNickName, ref nOffset[_socketindex], ref bySendBuffer);
            Write_Byte(packet_ModifyUserInfo.nUserLevel, ref nOffset[_socketindex], ref bySendBuffer);
            Write_Byte(packet_ModifyUserInfo.nHonorLevel, ref nOffset[_socketindex], ref bySendBuffer);	
			Write_EndTcpBody(packet_ModifyUserInfo.byPacketMask, ref nOffset[_socketindex], ref bySendBuffer);

			// Send	
            m_networkmanager.Get_TcpSoket(_socketindex).SendPacket(bySendBuffer, nOffset[_socketindex]);
        }
        catch (Exception)
        {
        }
    }
#endregion


    #region <타입별 Write 함수>

    /// <summary>
    /// Converts to short so BitConverter yields two bytes, copies both, but advances by one. On
    /// little-endian platforms the second byte is 0 and is overwritten by the next write, or left
    /// past the packet end after the last one, so the buffer needs one spare byte past every byte
    /// field.
    /// </summary>
    private void Write_Byte(byte _write, ref Int32 nOffset, ref byte[] bySendBuffer)
    {
        byte[] byWrite = BitConverter.GetBytes((short)_write);
        System.Array.Copy(byWrite, 0, bySendBuffer, nOffset, byWrite.Length);
        nOffset += 1;
    }

    /// <summary>
    /// Two bytes in BitConverter's platform order; 300 on a little-endian platform becomes 0x2C
    /// 0x01.
    /// </summary>
    private void Write_Short(short _write, ref Int32 nOffset, ref byte[] bySendBuffer)
    {
        byte[] byWrite = BitConverter.GetBytes(_write);
        System.Array.Copy(byWrite, 0, bySendBuffer, nOffset, byWrite.Length);
        nOffset += 2;
    }

    /// <summary>
    /// Four bytes; if fewer than 4 remain, Array.Copy throws and the callers' catch drops the
    /// packet.
    /// </summary>
    private void Write_Int(Int32 _write, ref Int32 nOffset, ref byte[] bySendBuffer)
    {
        byte[] byWrite = BitConverter.GetBytes(_write);
        System.Array.Copy(byWrite, 0, bySendBuffer, nOffset, byWrite.Length);
        nOffset += 4;
    }

    /// <summary>
    /// Called only for the id in Send_Login; eight bytes in platform order.
    /// </summary>
    private void Write_Long(Int64 _write, ref Int32 nOffset, ref byte[] bySendBuffer)
    {
        byte[] byWrite = BitConverter.GetBytes(_write);
        System.Array.Copy(byWrite, 0, bySendBuffer, nOffset, byWrite.Length);
        nOffset += 8;
    }

    /// <summary>
    /// Copies UTF-8 bytes with no terminator and no length; callers write the byte count first. An
    /// empty string writes nothing and leaves the offset unchanged, and a null string throws in
    /// GetByteCount.
    /// </summary>
    private void Write_String(string _write, ref Int32 nOffset, ref byte[] bySendBuffer)
    {
        Int32 nStrCount = Encoding.UTF8.GetByteCount(_write);
        byte[] byWrite = Encoding.UTF8.GetBytes(_write);
        System.Array.Copy(byWrite, 0, bySendBuffer, nOffset, nStrCount);
        nOffset += nStrCount;
    }


    /// <summary>
    /// Closes a packet: XORs every byte from the marshaled header size up to the current offset,
    /// appends the mask as a trailer, then writes the final offset into bytes 1–4. Example: a body
    /// ending at offset 15 gets the trailer at 15 and the length 16, so the length counts every
    /// byte from the fixed-length byte through the trailer.
    /// </summary>
    public void Write_EndTcpBody(byte byPacketMask, ref Int32 nOffset, ref byte[] byBuffer)
    {
        Network.CTCPPacketHeader Header = new Network.CTCPPacketHeader();

        // Masking starts at the marshaled size of a fresh header, so bytes before that index stay
        // unmasked.
        Int32 nStIndex = Marshal.SizeOf(Header);
        
        SetPacketMask(ref byBuffer, nStIndex, nOffset, byPacketMask);

        // Written after SetPacketMask so the trailer is not XORed; writing it first would move
        // nOffset past it and mask it to 0.
        Write_Byte(byPacketMask, ref nOffset, ref byBuffer);
        // nOffset now includes the trailer, so this is the full byte count the callers pass to
        // SendPacket.
        byte[] byLength = BitConverter.GetBytes(nOffset);

        // Overwrites the 4-byte length Write_TCPHeader wrote at index 1, just after the
        // fixed-length byte.
        System.Array.Copy(byLength, 0, byBuffer, 1, 4);
    }
    /// <summary>
    /// Writes 1 + 4 + 2 + 1 = 8 bytes from the current offset, which Init_SendValue has set to 0.
    /// </summary>
    public void Write_TCPHeader(Network.CTCPPacketHeader Header, ref Int32 nOffset, ref byte[] byBuffer)
    {
        Write_Byte(Header.bFixedLength, ref nOffset, ref byBuffer);

        Write_Int(Header.uPacketLength, ref nOffset, ref byBuffer);

        Write_Short(Header.nPacketMessage, ref nOffset, ref byBuffer);

		// Random.Range with int arguments excludes the upper bound, so the mask is 1–254 and never
		// 0, which would leave the body unchanged. It is stored on the passed packet object so the
		// caller can give the same value to Write_EndTcpBody.
		Header.byPacketMask =  Convert.ToByte(UnityEngine.Random.Range(1, 255));

        Write_Byte(Header.byPacketMask, ref nOffset, ref byBuffer);
    }
    #endregion

    /// <summary>
    /// XOR with the same byte undoes itself, so masking twice restores the data: 0x41 ^ 0x0F = 0x4E
    /// and 0x4E ^ 0x0F = 0x41. An end index at or below the start masks nothing.
    /// </summary>
    private void SetPacketMask(ref byte[] byBuffer, Int32 nStartIndex, Int32 nEndIndex, byte byBitMask)
    {
        for( Int32 n = nStartIndex; n < nEndIndex; ++n )
        {
            // Mask.
            byBuffer[n] = (byte)(byBitMask ^ byBuffer[n]);
        }
    }

}
