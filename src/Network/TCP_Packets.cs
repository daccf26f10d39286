/*
 * Defines the TCP protocol's message classes: a common header, then one subclass per message whose
 * constructor writes that message's id into nPacketMessage. The fields of each subclass are
 * declared in the order they travel, and every string comes after a length field declared just
 * before it. The client-to-server classes are declared with sequential, byte-packed layout. The
 * server-to-client ones are plain classes whose fields are filled one by one. Packet_SC_BattleJoin
 * also keeps state after it is received, and its Initialize method resets that state.
 */
using System;
using System.Runtime.InteropServices;

namespace Network
{
	/// <summary>
	/// The 8-byte header every TCP packet starts with: fixed-length flag (1 byte), total packet
	/// length (4), message id (2) and the body mask (1). The layout is packed, so Marshal.SizeOf of
	/// the header is 8: CNetSend masks the body from that offset on. The packets below add their
	/// fields in the order CNetSend writes them or CNetReceive reads them; a string field follows
	/// its one-byte (or, where noted, two-byte) length.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class CTCPPacketHeader
	{
		/// <summary>
		/// No constructor here sets this flag, so it stays 0 unless assigned later.
		/// </summary>
		public byte bFixedLength;
		/// <summary>
		/// The total length is not computed from the fields here, so it stays 0 until someone
		/// assigns it.
		/// </summary>
		public Int32 uPacketLength;
		public short nPacketMessage;
		public byte byPacketMask;

		/// <summary>
		/// Leaves every header field at 0, including the message id.
		/// </summary>
		public CTCPPacketHeader()
		{
		}

		/// <summary>
		/// The message id is the only header field this constructor sets; the length, flag and mask
		/// keep their default of 0.
		/// </summary>
		public CTCPPacketHeader(E_TCPPACKET ePacket)
		{
			// The enum value is narrowed to the two-byte message id field.
			nPacketMessage = (short)ePacket;
		}
	}

	// ---- client to server ----

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_Ping : CTCPPacketHeader
	{
		/// <summary>
		/// Ping has no body, so on the wire it is just the eight header bytes.
		/// </summary>
		public Packet_Ping() : base(E_TCPPACKET.COMM_PING) { }
	}

	/// <summary>Login on either socket: the player's game id, nickname, picture URL and grades.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_Connect : CTCPPacketHeader
	{
		public Int64 uSnsID;
		/// <summary>
		/// Length of strNickName, sent before it; because it is a byte, it can hold at most 255.
		/// </summary>
		public byte wNickName;
		public string strNickName;
		/// <summary>
		/// One-byte length for strPictureUrl, so the URL can be at most 255 long.
		/// </summary>
		public byte wPictureUrl;
		public string strPictureUrl;
		public byte wUserGrade;
		public byte wHonorGrade;

		/// <summary>
		/// The same login body is used whichever socket it is sent on; only the header id
		/// identifies it.
		/// </summary>
		public Packet_CS_Connect() : base(E_TCPPACKET.COMM_CS_LOGIN) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_ModifyUserInfo : CTCPPacketHeader
	{
		/// <summary>
		/// One-byte length of the new nickname that follows it.
		/// </summary>
		public byte wNickName;
		public string strNickName;
		public byte nUserLevel;
		public byte nHonorLevel;

		public Packet_CS_ModifyUserInfo() : base(E_TCPPACKET.COMM_CS_MODIFY_USERINFO) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_Chat_Room_Enter : CTCPPacketHeader
	{
		/// <summary>
		/// The room number is a two-byte short.
		/// </summary>
		public short nRoomNumber;

		public Packet_CS_Chat_Room_Enter() : base(E_TCPPACKET.COMM_CS_ROOM_ENTER) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_Chat : CTCPPacketHeader
	{
		/// <summary>
		/// The chat text is limited to 255 by this one-byte length.
		/// </summary>
		public byte wChatLen;
		public string strChat;

		public Packet_CS_Chat() : base(E_TCPPACKET.COMM_CS_CHAT) { }
	}

	/// <summary>A card the player got, announced to the chat room.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_AcquireCard : CTCPPacketHeader
	{
		public byte byGetType;
		public byte byCardType;
		/// <summary>
		/// The card index is four bytes, between the one-byte type and level fields.
		/// </summary>
		public Int32 uCardIndex;
		public byte byLevel;

		public Packet_CS_AcquireCard() : base(E_TCPPACKET.COMM_CS_ACQUIRECARD) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_BoastPlayer : CTCPPacketHeader
	{
		public byte byBoastType;
		public byte byCardType;
		/// <summary>
		/// Same card fields as Packet_CS_AcquireCard, followed by two extra bytes: byPoten and
		/// byScout.
		/// </summary>
		public Int32 uCardIndex;
		public byte byLevel;
		public byte byPoten;
		public byte byScout;

		public Packet_CS_BoastPlayer() : base(E_TCPPACKET.COMM_CS_ROOMBOASTPLAYER) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_Boast : CTCPPacketHeader
	{
		public byte byBoastType;
		/// <summary>
		/// Two strings follow, each with its own one-byte length: the message first, then the other
		/// player's nickname.
		/// </summary>
		public byte wMessagLen;
		public string strMessage;
		public byte wOtherNickNameLen;
		public string strOtherNickName;

		public Packet_CS_Boast() : base(E_TCPPACKET.COMM_CS_ROOMBOAST) { }
	}

	/// <summary>The player's side of a home-run battle registration.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_BattleRegister : CTCPPacketHeader
	{
		public byte byTeamindex;
		/// <summary>
		/// The four-byte fields and the byte fields are interleaved in exactly this order, so
		/// reordering them changes the bytes that are sent.
		/// </summary>
		public Int32 nCWinPoint;
		public Int32 nBattleScore;
		public Int32 nCardindex;
		public Int32 nCardLevel;
		public byte byLeagueGrade;
		public byte byPower;
		public byte byContact;
		public Int32 nWearindex;

		public Packet_CS_BattleRegister() : base(E_TCPPACKET.COMM_CS_BATTLEREGISTER) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_BattleJoin : CTCPPacketHeader
	{
		/// <summary>
		/// The game key to join, four bytes.
		/// </summary>
		public Int32 ngamekey;

		public Packet_CS_BattleJoin() : base(E_TCPPACKET.COMM_CS_BATTLEJOIN) { }
	}

	/// <summary>A battle message with no body; the message id is the one given.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_Battle : CTCPPacketHeader
	{
		/// <summary>
		/// The message id comes from the caller, so this one class can serve several battle
		/// messages that have no body.
		/// </summary>
		public Packet_CS_Battle(E_TCPPACKET ePacket) : base(ePacket) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_BattleObtainScore : CTCPPacketHeader
	{
		/// <summary>
		/// Despite its by prefix, this is a two-byte Int16.
		/// </summary>
		public Int16 byHitCount;
		public Int32 nGameScore;
		/// <summary>
		/// One trailing byte comes after the four-byte score.
		/// </summary>
		public byte nyUseItem;

		public Packet_CS_BattleObtainScore() : base(E_TCPPACKET.COMM_CS_BATTLEOBTAINSCORE) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_BattleRematchAnswer : CTCPPacketHeader
	{
		/// <summary>
		/// A one-byte answer to a rematch request.
		/// </summary>
		public byte nResultCode;

		public Packet_CS_BattleRematchAnswer() : base(E_TCPPACKET.COMM_CS_BATTLEREMATCHANSWER) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_BattleUseItem : CTCPPacketHeader
	{
		/// <summary>
		/// A one-byte attack type.
		/// </summary>
		public byte nAttackType;

		public Packet_CS_BattleUseItem() : base(E_TCPPACKET.COMMON_CS_BATTLEUSEITEM) { }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class Packet_CS_BattleGetItem : CTCPPacketHeader
	{
		/// <summary>
		/// A one-byte item type.
		/// </summary>
		public byte nItemType;

		public Packet_CS_BattleGetItem() : base(E_TCPPACKET.COMMON_CS_BATTLEGETITEM) { }
	}

	// ---- server to client: the bodies CNetReceive reads ----

	/// <summary>An error from the server: disconnect flag, code and a message of uMsgLen bytes.</summary>
	public class Packet_Bp_Error : CTCPPacketHeader
	{
		public byte byDisconnect;
		public UInt16 uErrorCode;
		/// <summary>
		/// The message length takes two bytes here, so it can reach 65535, unlike the one-byte
		/// string lengths elsewhere.
		/// </summary>
		public UInt16 uMsgLen;
		/// <summary>
		/// A char array, not a string, sized by uMsgLen.
		/// </summary>
		public char[] szMsg;

		public Packet_Bp_Error() : base(E_TCPPACKET.COMM_BP_ERROR) { }
	}

	public class Packet_SC_Room_Notice : CTCPPacketHeader
	{
		/// <summary>
		/// An eight-byte id that comes before the nickname and its one-byte length.
		/// </summary>
		public Int64 uKakaoID;
		public byte wNickNameLen;
		public string strNickName;
		/// <summary>
		/// The chat type byte comes after the nickname.
		/// </summary>
		public byte byChatType;

		public Packet_SC_Room_Notice() : base(E_TCPPACKET.COMM_SC_NOTICE_ROOMACCESS) { }
	}

	public class Packet_SC_NOTICE_CHAT : CTCPPacketHeader
	{
		public Int64 uKakaoID;
		public byte wNickNameLen;
		public string strNickName;
		public byte wMessagLen;
		public string strMessage;
		/// <summary>
		/// The two grade bytes come last, after the message.
		/// </summary>
		public byte wUserGrade;
		public byte wHonorGrade;

		public Packet_SC_NOTICE_CHAT() : base(E_TCPPACKET.COMM_SC_NOTICE_CHAT) { }
	}

	public class Packet_SC_NOTICE_ACQUIRECARD : CTCPPacketHeader
	{
		public Int64 uKakaoID;
		public byte wNickNameLen;
		public string strNickName;
		public byte byGetType;
		public byte byCardType;
		public Int32 uCardIndex;
		public byte byLevel;
		/// <summary>
		/// The sender's grades come after the card fields, which are the same as in the client's
		/// acquire-card body.
		/// </summary>
		public byte wUserGrade;
		public byte wHonorGrade;

		public Packet_SC_NOTICE_ACQUIRECARD() : base(E_TCPPACKET.COMM_SC_NOTICE_ACQUIRECARD) { }
	}

	public class Packet_SC_NOTICE_BOASTPLAYER : CTCPPacketHeader
	{
		public Int64 uKakaoID;
		public byte wNickNameLen;
		public string strNickName;
		public byte byBoastType;
		public byte byCardType;
		public Int32 uCardIndex;
		public byte byLevel;
		public byte byPoten;
		public byte byScout;
		public byte wUserGrade;
		/// <summary>
		/// Same order as the client's boast-player body, preceded by id and nickname and followed
		/// by the two grades.
		/// </summary>
		public byte wHonorGrade;

		public Packet_SC_NOTICE_BOASTPLAYER() : base(E_TCPPACKET.COMM_SC_NOTICE_BOASTPLAYER) { }
	}

	public class Packet_SC_NOTICE_BOAST : CTCPPacketHeader
	{
		public Int64 uKakaoID;
		public byte wNickNameLen;
		public string strNickName;
		public byte byBoastType;
		public byte wMessagLen;
		public string strMessage;
		public byte wOtherNickNameLen;
		/// <summary>
		/// Two length-prefixed strings, then the grades.
		/// </summary>
		public string strOtherNickName;
		public byte wUserGrade;
		public byte wHonorGrade;

		public Packet_SC_NOTICE_BOAST() : base(E_TCPPACKET.COMM_SC_NOTICE_BOAST) { }
	}

	/// <summary>An operator notice; its length takes two bytes.</summary>
	public class Packet_SC_NOTICE_ADMIN : CTCPPacketHeader
	{
		/// <summary>
		/// A four-byte index comes before the two-byte notice length.
		/// </summary>
		public Int32 index;
		public short wNoticeLen;
		public string strNoticeText;

		public Packet_SC_NOTICE_ADMIN() : base(E_TCPPACKET.COMM_SC_NOTICE_ADMIN) { }
	}

	public class Packet_SC_USER_KICK : CTCPPacketHeader
	{
		/// <summary>
		/// The kick message also has a two-byte length, like the operator notice.
		/// </summary>
		public Int16 wKickMessageLen;
		public string strKickMessage;

		public Packet_SC_USER_KICK() : base(E_TCPPACKET.COMM_SC_USER_KICK) { }
	}

	/// <summary>
	/// The opponent, from the answer to a battle join (after its result code), plus what the
	/// match screens keep of them: whether the join is done, the honor level and the equipment of
	/// the six parts (-1 where empty).
	/// </summary>
	public class Packet_SC_BattleJoin : CTCPPacketHeader
	{
		/// <summary>
		/// Size of the three equipment arrays; each index 0 to 5 is one part slot.
		/// </summary>
		public const int EQUIP_COUNT = 6;

		/// <summary>
		/// Fields from here down to nwearindex match the opponent data a client sends in
		/// Packet_CS_BattleRegister.
		/// </summary>
		public Int64 nOtherid;
		public byte wNickNameLen;
		public string strNickName;
		public byte wPictureUrl;
		public string strPictureUrl;
		public byte byteamindex;
		public Int32 hr_cwin;
		public Int32 hr_battlepoint;
		public Int32 ncardindex;
		public Int32 ncardlevel;
		public byte byleagueGrade;
		public byte bypower;
		public byte bycontact;
		public Int32 nwearindex;

		/// <summary>
		/// bJoined and everything after it are the kept state the summary describes; Initialize
		/// resets them together with the received fields.
		/// </summary>
		public bool bJoined;
		public Int32 nHonorLevel;
		/// <summary>
		/// These field initializers run before the constructor body, so the arrays already exist
		/// when the constructor calls Initialize.
		/// </summary>
		public int[] nParts = new int[EQUIP_COUNT];
		public int[] nEqipIndex = new int[EQUIP_COUNT];
		public long[] EqipSerial = new long[EQUIP_COUNT];

		public Packet_SC_BattleJoin() : base(E_TCPPACKET.COMM_SC_BATTLEJOIN)
		{
			// Without this call the arrays would hold 0, but empty slots are marked with -1.
			Initialize();
		}

		/// <summary>Forgets the opponent: no join, empty names, zero values, empty equipment.</summary>
		public void Initialize()
		{
			nOtherid = 0;
			wNickNameLen = 0;
			strNickName = string.Empty;
			wPictureUrl = 0;
			strPictureUrl = string.Empty;
			byteamindex = 0;
			hr_cwin = 0;
			hr_battlepoint = 0;
			ncardindex = 0;
			ncardlevel = 0;
			byleagueGrade = 0;
			bypower = 0;
			bycontact = 0;
			nwearindex = 0;
			bJoined = false;
			nHonorLevel = 0;
			// Resets the same arrays in place instead of allocating new ones, so any reference
			// already held to them also sees the cleared values.
			for (int i = 0; i < EQUIP_COUNT; i++)
			{
				nParts[i] = -1;
				nEqipIndex[i] = -1;
				EqipSerial[i] = -1L;
			}
		}
	}

	/// <summary>The match found: its game key and the battle server to play it on (ip 0: this one).</summary>
	public class Packet_SC_NotiBattleRegister : CTCPPacketHeader
	{
		public Int32 nGamekey;
		/// <summary>
		/// The address takes four bytes and the port two.
		/// </summary>
		public Int32 nServer_ip;
		public Int16 nServer_port;

		public Packet_SC_NotiBattleRegister() : base(E_TCPPACKET.COMM_SC_NOTIBATTLEREGISTER) { }
	}

	public class Packet_SC_NotiBattleChangeState : CTCPPacketHeader
	{
		/// <summary>
		/// A single byte gives the new battle state.
		/// </summary>
		public byte byState;

		public Packet_SC_NotiBattleChangeState() : base(E_TCPPACKET.COMM_SC_NOTIBATTLECHANGESTATE) { }
	}

	public class Packet_SC_BattleObtainScore : CTCPPacketHeader
	{
		/// <summary>
		/// A two-byte hit count, as in the client's score body, but without the trailing item byte.
		/// </summary>
		public Int16 byHitCount;
		public Int32 nGameScore;

		public Packet_SC_BattleObtainScore() : base(E_TCPPACKET.COMM_SC_BATTLEOBTAINSCORE) { }
	}

	public class Packet_SC_NotiBattleNowScore : CTCPPacketHeader
	{
		/// <summary>
		/// The four-byte current score.
		/// </summary>
		public Int32 nGameScore;

		public Packet_SC_NotiBattleNowScore() : base(E_TCPPACKET.COMM_SC_NOTIBATTLENOWSCORE) { }
	}

	public class Packet_SC_NotiBattleEnd : CTCPPacketHeader
	{
		/// <summary>
		/// The winner's id is eight bytes, the same size as the other player ids in these bodies.
		/// </summary>
		public Int64 nWinnerid;

		public Packet_SC_NotiBattleEnd() : base(E_TCPPACKET.COMM_SC_NOTIBATTLEEND) { }
	}

	public class Packet_SC_NotiBattleRematchAnswer : CTCPPacketHeader
	{
		public byte nResultCode;
		/// <summary>
		/// A second byte after the result code identifies which user answered.
		/// </summary>
		public byte nUser;

		public Packet_SC_NotiBattleRematchAnswer() : base(E_TCPPACKET.COMM_SC_NOTIBATTLEREMATCHANSWER) { }
	}

	public class Packet_SC_NotiBattleAttack : CTCPPacketHeader
	{
		public byte nResultCode;
		/// <summary>
		/// A four-byte value after the one-byte result code.
		/// </summary>
		public Int32 nApplyValue;

		public Packet_SC_NotiBattleAttack() : base(E_TCPPACKET.COMM_SC_NOTIBATTLEATTACK) { }
	}

	public class Packet_SC_NotiBattleGetItem : CTCPPacketHeader
	{
		/// <summary>
		/// A one-byte attack type.
		/// </summary>
		public byte nAttackType;

		public Packet_SC_NotiBattleGetItem() : base(E_TCPPACKET.COMM_SC_NOTIBATTLEGETITEM) { }
	}

	public class Packet_SC_BattleUseItem : CTCPPacketHeader
	{
		/// <summary>
		/// This result code is four bytes, unlike the one-byte result codes of the other battle
		/// replies, so it must be read as an Int32.
		/// </summary>
		public Int32 nResultCode;
		public Int32 nApplyValue;

		public Packet_SC_BattleUseItem() : base(E_TCPPACKET.COMMON_SC_BATTLEUSEITEM) { }
	}

	public class Packet_SC_BattleGetItem : CTCPPacketHeader
	{
		/// <summary>
		/// Two slot bytes, read in this order.
		/// </summary>
		public byte nFirstSlot;
		public byte nSecondSlot;

		public Packet_SC_BattleGetItem() : base(E_TCPPACKET.COMMON_SC_BATTLEGETITEM) { }
	}
}
