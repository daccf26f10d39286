using UnityEngine;

/// <summary>
/// Page indices run from 0 in declaration order, and MAX equals the number of pages, so it can size
/// per-page arrays. Add new pages above MAX.
/// </summary>
public enum PAGE_TYPE
{
	LOBBY,	
	SINGLE,
	HOMERUN,
	BATTLE,	
	EQUIP,	
	CHALLENGE,
	SHOP,
	SEASON,
	MAX
}

namespace Data_Base
{
	/// <summary>
	/// One post entry. The ID is a long, not an int, so the full 64-bit value fits.
	/// </summary>
	public struct ST_POSTDATA
	{
		public string			serial_index;
		public string			nick;
		public long				kakaoID;
		public int				teamindex;
	}
}

// 홈런 온라인 게임 상점 아이템 종류
public enum HR_ONLINE_ITEMKIND
{
	/// <summary>
	/// Zero means no item, so a zero-initialised field reads as "not used".
	/// </summary>
	ITEMKIND_NOTUSE = 0,					//아이템 사용 안함
	ITEMKIND_GET_MSCORE,					//획득 메가 스코어 t
	ITEMKIND_GET_COMBOFIVER,				//획득 콤보 2배
	ITEMKIND_GET_SHAKE,						//획득 흔들기 t
	ITEMKIND_GET_BLIND,						//획득 보이지 않는 볼
	ITEMKIND_GET_BSPEED,					//획득 빠른 구속 t
	ITEMKIND_GET_CAMERA,					//획득 카메라 t
	ITEMKIND_GET_PLSCORE,					//획득 보충 스코어
	ITEMKIND_GET_STEAL_SCORE,				//획득 상대 Best 스코어 베끼기
	ITEMKIND_GET_STEAL_ITEM,				//획득 획득한 아이템 훔치기
	ITEMKIND_GET_HIDDEN_BALL,				//획득 히든 볼
	ITEMKIND_GET_DEFENCE_ATTACK,			//획득 방어 : 공격
	ITEMKIND_GET_RETURN_ATTACK,				//획득 반격 : 공격
	//---------------------------------------
	ITEMKIND_SEND_MSCORE,					//(보낸) 메가 스코어
	ITEMKIND_SEND_COMBOFIVER,				//(보낸) 콤보 2배
	ITEMKIND_SEND_SHAKE,					//(보낸) 흔들기
	ITEMKIND_SEND_BLIND,					//(보낸) 보이지 않는 볼
	ITEMKIND_SEND_BSPEED,					//(보낸) 빠른 구속
	ITEMKIND_SEND_CAMERA,					//(보낸) 카메라
	ITEMKIND_SEND_PLSCORE,					//(보낸) 보충 스코어
	ITEMKIND_SEND_STEAL_SCORE,				//(보낸) 베끼기
	ITEMKIND_SEND_STEAL_ITEM,				//(보낸) 훔치기
	ITEMKIND_SEND_HIDDEN_BALL,				//(보낸) 히든 볼
	ITEMKIND_SEND_DEFENCE_ATTACK,			//(보낸) 방어 : 공격
	ITEMKIND_SEND_RETURN_ATTACK,			//(보낸) 반격 : 공격
	//---------------------------------------
	ITEMKIND_RECEIVE_MSCORE,				//(받은) 메가 스코어
	ITEMKIND_RECEIVE_COMBOFIVER,			//(받은) 콤보 2배
	ITEMKIND_RECEIVE_SHAKE,					//(받은) 흔들기
	ITEMKIND_RECEIVE_BLIND,					//(받은) 보이지 않는 볼
	ITEMKIND_RECEIVE_BSPEED,				//(받은) 빠른 구속
	ITEMKIND_RECEIVE_CAMERA,				//(받은) 카메라
	ITEMKIND_RECEIVE_PLSCORE,				//(받은) 보충 스코어
	ITEMKIND_RECEIVE_STEAL_SCORE,			//(받은) 베끼기
	ITEMKIND_RECEIVE_STEAL_ITEM,			//(받은) 훔치기
	ITEMKIND_RECEIVE_HIDDEN_BALL,			//(받은) 히든 볼
	ITEMKIND_RECEIVE_DEFENCE_ATTACK,		//(받은) 방어 : 공격
	ITEMKIND_RECEIVE_RETURN_ATTACK,			//(받은) 반격 : 공격
	//---------------------------------------
	ITEMKIND_STEAL_ITEM_NO_ITEM,			//(획득) 획득한 아이템 훔치기
	ITEMKIND_END_BUFF_DEFENCE,				//방어 아이템 종료 체크용.
	ITEMKIND_END_BUFF_RETURN,				//반격 아이템 종료 체크용.
	//---------------------------------------
	ITEMKIND_DEFENCE_OTHER_ATTACK,			//(받은) 방어 되었을때, 상대에게 수집되었던 에너지 소모
	ITEMKIND_RETURN_OTHER_ATTACK,			//(보값) 반격 되었을때, 상대에게 수집되었던 에너지 소모
	//---------------------------------------
	ITEMKIND_MAX
};

public enum MENUBATTLE_STATE
{
	INIT,
	REFRESH_CHECK,
	VSINFO,
}

public enum RADERRANK_STATE
{
	GET_MYSCORE,
	GET_TOTALRANK,
	GET_FRIENDRANK,
	TOTAL,
	FRIEND,
}

public enum RANKNTIME_STATE
{
	RANK,
	TIME
}

public enum LOOKPATH_TYPE
{
	LOOK,
	MOVE,
}

public enum eINVITE_MODE_FR
{
	_Season,
	_Homerun,
}

/// <summary>
/// These values are explicit and not consecutive, so they are not indices. Keep them as written.
/// </summary>
public enum BASIC_PARAM
{
	BALL_TYPES		= 210,
	BALL_SPEED		= 452,
	TARGET_POS_HIT	= 819,
}

namespace Data_Base
{
	public enum MISSIONTYPE
	{
		/// <summary>
		/// ALL is -1 so it can never collide with a real mission type. DAILY through MONTHRND are 0
		/// to 5.
		/// </summary>
		ALL = -1,
		DAILY,
		DAILYRND,
		WEEK,
		MONTH,
		WEEKRND,
		MONTHRND,
		/// <summary>
		/// GUERILLA is fixed at 10 and leaves a gap after MONTHRND, so it does not move when types
		/// are added above it.
		/// </summary>
		GUERILLA = 10,
	}
}

public enum LODING_TYPE
{
	MIX			= 0,
	DECKLIST	= 1,
	LEVELMAX	= 2,
	CARD		= 3,
	GAMEBONUS	= 4,
	IMAGEHELP	= 5,
	EVENTCARD	= 6,
	TXTURE		= 7,
}

public enum eCHAT_GETITEM
{
	BATTER = 0,
	PITCHER,
	COACH,
	CHEER,
	EQUIP,
	MAX,
	COSTUME,		// always boasted, whatever the count
}

public enum eCHAT_GAINPLACE
{
	/// <summary>
	/// NONE is -1 so that 0 stays a real place, SHOOP.
	/// </summary>
	NONE			= -1,
	SHOOP			= 0,
	COMPOUND		= 1,
	ITEMCARD		= 2,
	GRADEUP			= 3,
	EVOLUTION		= 4,
	CARDMIXITEM		= 5,
	SHOPEQUIP		= 6,
	OPENEQUIP		= 7,
	MAIL			= 8,
	RAID			= 9,	// not boasted
}

public enum eCHAT_TYPE
{
	NORMAL_CHAT		= 0,
	NORMAL_NOTICE,
	SYSTEM_NOTICE,
	GET_NOTICE,
	TIP_NOTICE,
	BOAST_PLAYER,
	BOAST_CHAT,
	BOAST_PLAYER_LVMAX,
	PVP_CHAT,
	PVP_NOTICE,

	// A scout boast (boast type 1) as sent and as received; a received player boast reads like a
	// sent one.
	BOAST_SCOUT,
	BOAST_CARD_LINK		= BOAST_SCOUT,
	BOAST_PLAYER_LINK	= BOAST_PLAYER,
}

public enum eCLUB_TYPE
{
	CLUBLIST = 0,
	JOINLIST,
}

public enum PVPINVITE_IMPOSSABLE
{
	GAME = 0,
	PAY,
	USE_ITEM,
	STRENGTH,
	SHOP,
	MAILBOX,
	RULLET,
	HELP,
	MARBLEPOP,
	MIX_FORMULA
}

public enum WORLDINOUTTYEP
{
	NONE	= 0,
	IN		= 1,
	OUT		= 2,
}

public enum CAMERA_EFFECT_TYPE
{
	REVERSE_SHAKE,
	POS_MOVE_EXPEL
}

public enum EFFECT_TYPE
{
	/// <summary>
	/// This enum starts at 1, so a zero value is not a valid effect.
	/// </summary>
	LIGHT_PTCENTER		= 1,
	FLOOR_CENTER_PTRSIDE,
	FLOOR_LSIDE_CENTER_PTRSIDE,
	FLOOR_RSIDE_CENTER_PTRSIDE,
	FLOOR_RSIDE_CENTER,
	FLOOR_LSIDE_CENTER,
	FLAT_CENTER,
}
