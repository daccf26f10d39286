/*
 * Enums and data structs for the game's menus and play flow: shortcut targets, the web request
 * lifecycle and its result callback, skill button and use states, simulation scene steps, network
 * battle matching and menu states, movement modes and camera view slots. The structs are plain
 * value containers for skill effects, set effects and roulette entries. Several enums add a
 * negative member such as NONE = -1 below the normal 0-based range, and a MAX or END member after
 * the last real one.
 */
using UnityEngine;

/// <summary>
/// Indentation only groups sub-entries visually; values run 0 to 38 in order, so eBattle is 6,
/// eShop is 14 and ePost is 38, and inserting an entry shifts every later value.
/// </summary>
public enum eShortCut
{
	eMainLobby = 0,
	eSingle,
			eSingleHomerun,
			eSingleSingle,
			eSingleBattle,
			eSingleChallenge,
	eBattle,
			eBattleSingle,
			eBattleHomerun,
   	eChallenge,
			eChallengeHomerun,
			eChallengeSingle,
			eChallengeBattle,
			eChallengeOneday,
	eShop,
			eShopCard,
			eShopItem,
			eShopEquipment,
			eShopBat,
			eShopGold,
			eShopMaguBall,
	eTeam,
			eTeamChange,
			eTeamLevelup,
			eTeamGradeup,
			eTeamEvolution,
			eTeamEquipment,
			eTeamCompose,
	eFriend,
			eFriendInvite,
			eFriendStadium,
			eFriendGameFriend,
			eFriendKakao,
			eFriendMakeFriend,
	eMission,
	eCompose,
	eInventory,
	eCollection,	
	ePost,
}

public enum eWWWNetworkState
{
	STATE_IDLE,
	STATE_REQUESTING,
	STATE_RESULT_PROCESSING,
};

/// <summary>
/// Called with the request result, the result message, an error message and the request type.
/// </summary>
public delegate void WWWCallbackDelegate(eWWWNetworkResult eResult, string resultMessage, string sErrorMessage, EnumList.eWEBCOMM eType);

/// <summary>
/// Result enumerated type를 정리해드립니다.
/// 해당 enumerated type은 API 콜 할 때 성공 했는지, 실패했는지를 체크합니다.
/// </summary>
public enum eWWWNetworkResult
{
	RESULT_OK,				// 정상성공
	RESULT_ERROR,			// 정상실패

	/// <summary>
	/// Alias for RESULT_OK, both 0; the two names cannot appear as separate case labels in one
	/// switch.
	/// </summary>
	Success = RESULT_OK,
};

public enum eSTATE
{
	eSTATE_NONE = 0,
	eSTATE_SIMUL,
}


public enum PLEVELUP_STATE
{
	INIT,
	WAIT,
	PROCESS,
	END
}

internal enum VSCOMPARE_STATE
{
	INFO, BATTER, PITCHER
}

public enum SKILLBTN_STATE
{
	INIT,
	INITUPDATE,
	UPDATE,
	FULL,
	RESERVE,
	ACTIVE,
	HIDE,
}

public enum SKILLUSE_STATE
{
	PRICE,
	BUY,
	USE,
	LEVELUP
}

public struct ST_SKILLEFFECT
{
	public int		index;
	public int		levelup;
	public int		level;
	public string	name;
	public string	description;
	public int		skilltype;
	public int		skillusestate;
	public int		skillcount;
	public int		skilllineup;
	public int		skilleffect;
	public int		skillvalue;
	public int		skillpercent;
	public int		skillcooltime;
	public int		icon;		
	public int		levelup_per;
	public int		levelup_price;
	public int		buy_gold;
	public int		buy_magu;
	public int		buy_level;
	public bool		isSkillbuy;
	public bool		isSkilluse;
}

/// <summary>
/// Copying this struct copies the three array references, not the arrays, so a copy and the
/// original share the contents of lineup, card_sidx and effect.
/// </summary>
public struct ST_SETEFFECT
{
	public int		index;
	public string	name;
	public int		team;
	public int		sort_point;
	public int[]	lineup;
	public int[]	card_sidx;
	public int[]	effect;
	public bool		active;
}

public struct ST_ROULETTEITEM
{
	public int		index;
	public int[]	basestate;	
	public int		per;
}

public enum SIMUL_SCENE_TYPE
{
	/// <summary>
	/// NONE is -1 and lies outside the range; PLAY_BALL through GAME_RESULT_VIEW take 0 to 27, so
	/// MAX is 28, the number of real scenes.
	/// </summary>
	NONE = -1,

	PLAY_BALL,
	MYINFO_VIEW,
	SETEFFECT_VIEW,
	TEAMEFFECT_VIEW,
	SKILLEFFECT_VIEW,
	START,
	READ_GAME,AT_BAT,PITCH,AB_RESULT,JOIN_RESULT,
	ROULETTE_ANI,ROULETTE_END,
	CUTANI_BATTER,CUTANI_PITCHER,CUTANI_END,
	CHECK_BASE,BASE,END_BASE,SCORE,BATTER_CHANGE,PITCHER_CHANGE,STEAL,THREE_OUT,ATTACK_CHANGE,
	GAME_END,GAME_SELECT_REWARD,GAME_RESULT_VIEW,
	MAX
};

public enum SB_MODE_STATE
{
	MATCH_NON,
	MATCH_ING,
	MATCH_SUCCESS,
	MATCH_READY,
	START_GAME,
	MODE_END
}

public enum SB_MODE_PLAYER_
{
	ME,
	ENUMY1,
	/// <summary>
	/// MAX is 2, the number of player slots, ME and ENUMY1.
	/// </summary>
	MAX,
}

public enum SBATTLENET_MENU_STATE
{
	INIT		= 0,
	LOGIN_SEND,
	REGIST_WAIT,
	JOINGAME_ENTER,
	JOINGAME_WAIT,
	JOINGAME_READY,
	JOINGAME_LEAVE,
	GAME_START_WAIT,
	GAME_START,
	SEND_READY,
	OTHER_ENTER,
	OTHER_READY,
	OTHER_LEAVE,
	MENU_BATTLE,
	DEMY_DATA,
	DEMY_WAIT,
	NET_ERROR
}

//*********************************************************
public enum SB_MATCH_STATE
{
	NON = 0,
	MATCH_ING,
	MATCH_SUCCESS,
	MATCH_READY,
}

public enum SB_CHANGE_STATE
{
	IN = 0,
	OUT,
	WAITING,
	WAITING_OK,
}

//*********************************************************

public enum SETMOVE_TYPE
{
	NONE = -1,
	NOW_MOVE,
	NOW_POS_MOVE,
	POS_MOVE,	
	PATH_MOVE,
	TARGET_MOVE,
	TARGET_MOVE_OPP,
	TARGET_LOOKAT
}

public enum eSELECTMODE_
{
	NON				= -1,
	SINGLE_SEASON	= 0,
	SINGLE_HOMRUN	= 1,
	MULTY_SEASON	= 2,
	MULTY_HOMRUN	= 3,
}

public enum LEAVE_TYPE
{
	NONE,
	MY,
	OTHER
}

public enum eRESULT
{
	PITCH		= -100,
	STEAL		= -200,
}

public enum VS_CONTROLL
{
	NON = 0,
	VS_SELECT_WAIT,
	VS_SEARCH,
	VS_SEARCH_OK,
	VS_ENUMY_IN,
	VS_READY,
	VS_GAME_START_WAIT,
	VS_GAME_START,
}

public enum LOCALPUSH
{
	BAT = 201401,
	MAX = 201402,
}

public enum MENU_WEEKREWARD
{
	/// <summary>
	/// INIT is -1 and MAX is 6, one past POPUP, which gives six real entries from 0 to 5.
	/// </summary>
	INIT			= -1,
	BATTLE_FRIEND	= 0,
	BATTLE_TOTAL	= 1,
	HR_SINGLE		= 2,
	HR_ONLINE		= 3,
	SEND_VERIFYRM	= 4,
	POPUP			= 5,
	MAX				= 6,
}

public enum VIEW_TYPE
{
	/// <summary>
	/// FIND_PATH is -2, and no member is -1.
	/// </summary>
	FIND_PATH		= -2,
	START_0			= 0,
	START_1			= 1,
	START_2			= 2,
	SCOREBOARD_0	= 3,
	SCOREBOARD_1	= 4,
	SCOREBOARD_2	= 5,
	SCOREBOARD_3	= 6,
	PLAYINFO_BATTER	= 7,
	PLAYINFO_PITCHER= 8,
	TEAMINFO_1		= 9,
	TEAMINFO_2		= 10,
	BATTER			= 11,
	BATTER1			= 12,
	BATTER2			= 13,
	BATTER_HIT		= 14,
	PITCHER			= 15,
	PITCHER1		= 16,
	DEFENSE			= 17,
	MOVETARGET		= 18,
	MOVETARGET2		= 19,
	MOVETARGET3		= 20,
	MOVETARGET_DEFENCE = 21,
	MOVETARGET_WILDPITCH = 22,
	HR_MOVETARGET = 23,
	MENU				= 24,
	BATTER_HRREADY = 25,
	BATTER_HR = 26,
	BATTER_HR_BOUNS = 27,
	BATTER_HR_END = 28,
	CARDBATTLE_START = 29,
	/// <summary>
	/// The values jump to 100 here, leaving 30 to 99 unnamed; the members after this count up from
	/// 101 to 112 at PIXED_3BASE_OVER.
	/// </summary>
	PIXED_BASE1_1	= 100,
	PIXED_BASE3_1,

	PIXED_HOMEBASE_3,
	PIXED_HOMEBASE_1,

	PIXED_OUTSIDE_3,
	PIXED_OUTSIDE_1,
	PIXED_HOMERUN_3,	// 홈런 제 1구간 확장
	PIXED_HOMERUN_1,
	PIXED_HOMERUN_CENTER,
	
	PIXED_HOMEBASE_OVER,
	PIXED_1BASE_OVER,
	PIXED_2BASE_OVER,
	PIXED_3BASE_OVER,
};
