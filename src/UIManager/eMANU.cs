using UnityEngine;
using Network;

namespace UIManager
{
	public enum eMANU
	{
		/// <summary>
		/// LOGIN is set to -1 so that LOBBY takes 0 and the later members count up from there.
		/// Inserting a member in the middle shifts every value after it, including MAX.
		/// </summary>
		LOGIN		  =-1,
		LOBBY,			//0
		SINGLE,			//1 
        HOMERUN,		//2
        HOMERUN_BATTLE, //3
		BATTLE,			//4
		TEAM,
		SHOP,
        CREATE_TEAM,
        RECORDRANK,
        CARDMIX,
        MIXFOMULA,
        ITEM,
        FRIENDMANAGE,
        MAIL,
        CARDINFO,
        OPTION,
        ATTENDANCE,
        LEAGUE,
        MiSSION,
        BOOKPAGE,
        EQUIT,
		SCOUT,
		CHALLENGE,
		MODESELECT1,
        MODESELECT2,
        NEW_HOMERUN_BATTLE,     //새로운 홈런배틀
        NEW_SEASON_BATTLE,      //새로운 시즌배틀
		MAIN_VS_MODE,
		MAIN_SINGLE_MODE,
		CLUBSYSTEM_,			// 클럽 시스템
		CLUBHOUSE,				// 클럽하우스
		/// <summary>
		/// MAX is the count of members from LOBBY onward and is not a screen. It stays correct only
		/// while it remains the last screen; the names after it are other names for screens.
		/// </summary>
		MAX,

		TITLE			= LOGIN,
		HOME			= LOBBY,
		MAIN			= LOBBY,
		MENU			= LOBBY,
		MGR_LOBBY		= LOBBY,
		MGR_GAMEREADY	= MAX + 2,	// no screen: no page of these is the game-ready one
		COMMON			= MAX + 1,	// no screen
	}
};
