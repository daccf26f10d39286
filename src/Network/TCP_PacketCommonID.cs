/*
 * Declares the network enums: PvP game and match kinds, socket kind, and 16-bit TCP packet IDs.
 * Packet IDs are grouped in thousands by area: 1xxx login, 2xxx chat, 3xxx admin, 5xxx battle,
 * 8xxx ping. Within an area, request/reply IDs start at x001 and server-pushed notices start at
 * x101.
 */
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Network
{
	/// <summary>
	/// Values start at 1, so the default value 0 is not a named member of this enum or the next.
	/// </summary>
	public enum E_PVPGAME_TYPE : int
	{
		PVPGAME_LEAGUE = 1,
		PVPGAME_HOMERUN = 2,
	}

	public enum E_PVPMATCH_TYPE : int
	{
		PVPMATCH_RANDOM = 1,
		PVPMATCH_FRIENDS = 2,
	}

	/// <summary>
	/// CHAT is 0, so default(E_SOCKETTYPE) is CHAT.
	/// </summary>
	public enum E_SOCKETTYPE : int
	{
		CHAT = 0,
		GAME = 1,
	}

	/// <summary>
	/// A client-to-server (CS) name and its server-to-client (SC) name share one value. Casting a
	/// received ID back to this enum therefore cannot tell the direction, and ToString may return
	/// either name.
	/// </summary>
	public enum E_TCPPACKET : short
	{
		/// <summary>
		/// -1 is outside the positive ranges used by every other ID.
		/// </summary>
		COMM_BP_ERROR = -1,
		// Login
		COMM_CS_LOGIN = 1001,
		COMM_SC_LOGIN = 1001,
		COMM_CS_MODIFY_USERINFO = 1002,
		COMM_SC_MODIFY_USERINFO = 1002,

		// Chat
		COMM_CS_ROOM_ENTER = 2001,
		COMM_SC_ROOM_ENTER = 2001,
		COMM_CS_CHAT = 2002,
		COMM_SC_CHAT = 2002,
		COMM_CS_ACQUIRECARD = 2003,
		COMM_SC_ACQUIRECARD = 2003,
		COMM_CS_ROOMBOASTPLAYER = 2004,
		COMM_SC_ROOMBOASTPLAYER = 2004,
		COMM_CS_ROOMBOAST = 2005,
		COMM_SC_ROOMBOAST = 2005,
		COMM_SC_NOTICE_ROOMACCESS = 2101,
		COMM_SC_NOTICE_CHAT = 2102,
		COMM_SC_NOTICE_ACQUIRECARD = 2103,
		COMM_SC_NOTICE_BOASTPLAYER = 2104,
		COMM_SC_NOTICE_BOAST = 2105,

		// Admin
		COMM_SC_NOTICE_ADMIN = 3101,
		COMM_SC_USER_KICK = 3102,
		COMM_SC_NOTINOTICEINVITE = 3103,
		COMM_SC_NOTINOTICEINVITECANCEL = 3104,

		// Battle
		COMM_CS_BATTLEREGISTER = 5001,
		COMM_SC_BATTLEREGISTER = 5001,
		COMM_CS_BATTLEJOIN = 5002,
		COMM_SC_BATTLEJOIN = 5002,
		COMM_CS_BATTLELEAVE = 5003,
		COMM_SC_BATTLELEAVE = 5003,
		COMM_CS_BATTLEREADY = 5004,
		COMM_SC_BATTLEREADY = 5004,
		COMM_CS_BATTLEOBTAINSCORE = 5005,
		COMM_SC_BATTLEOBTAINSCORE = 5005,
		COMM_CS_BATTLEREMATCH = 5006,
		COMM_SC_BATTLEREMATCH = 5006,
		COMM_CS_BATTLEREMATCHANSWER = 5007,
		COMM_SC_BATTLEREMATCHANSWER = 5007,
		COMM_CS_BATTLELOADING = 5008,
		COMM_SC_BATTLELOADING = 5008,
		COMM_BATTLE_CREATE_ROOM = 5009,
		COMM_BATTLE_DATA_RELAY_INROOM = 5010,
		COMM_BATTLE_JOIN_ROOM = 5011,
		COMM_CS_REQBATTLESYNCDATA = 5012,
		COMM_BATTLE_RANDOM_MATCH_REGISTER = 5013,
		COMM_BATTLE_LOAD_DATA = 5014,
		COMM_BATTLE_SAVE_DATA = 5015,
		COMM_BATTLE_REAL_JOIN = 5016,
		COMMON_CS_BATTLEUSEITEM = 5017,
		COMMON_SC_BATTLEUSEITEM = 5017,
		COMM_BATTLE_INNING_END = 5018,

		// 클라가 로딩까지 완료했지만 (서버도 서버상 로딩 시간이 끝났지만)
		//  상대방 클라에서 로딩이 완료되지 않았을 경우!!
		// 로딩중이라고 표시하기 위한 패킷
		COMM_BATTLE_WITH_DUMMY = 5019,

		// 차일드 클라이언트가 이닝종료 시 해당 데이터를 받기 위함.
		COMM_BATTLE_LOAD = 5020,

		// 서버에 데이터 저장
		COMM_BATTLE_SAVE = 5021,

		COMM_BATTLE_DATA = 5022,	// 배틀 데이터 인덱스 20150319


		COMMON_CS_BATTLEGETITEM = 5023,
		COMMON_SC_BATTLEGETITEM = 5023,
		COMM_BATTLE_SAVE_LEAGUE_INFO = 5024,
		COMM_BATTLESYNCEXPIRE = 5025,
		COMM_BATTLE_EXTRAINFO = 5026,

		COMM_SC_NOTIBATTLEREGISTER = 5101,
		COMM_SC_NOTIBATTLECHANGESTATE = 5102,
		COMM_SC_NOTIBATTLESTART = 5103,
		COMM_SC_NOTIBATTLEEND = 5104,
		COMM_SC_NOTIBATTLENOWSCORE = 5105,
		COMM_SC_NOTIBATTLEREMATCH = 5106,
		COMM_SC_NOTIBATTLEREMATCHANSWER = 5107,
		COMM_SC_NOTIBATTLEATTACK = 5108,
		COMM_SC_NOTIBATTLEDATARELAY = 5109,
		COMM_SC_NOTIBATTLESYNCDATA = 5110,
		COMM_SC_NOTIBATTLEREALJOIN = 5111,
		COMM_SC_NOTIBATTLEGETITEM = 5112,
		COMM_SC_NOTIREQSAVE = 5113,
		COMM_SC_NOTIRESLOAD = 5114,

		COMM_BATTLE_INVITE_RESULT = 5201,

		COMM_PING = 8001,
		/// <summary>
		/// One above the highest ID listed, 8001.
		/// </summary>
		COMM_MAX = 8002,
	}
}
