using UnityEngine;

namespace EnumList
{
	/// <summary>
	/// NONE is 0, the default.
	/// </summary>
	public enum HR_ONLINEMENU
	{
		NONE = 0,
		HR_MENU,
		HR_MENU_SINGLE,
		HR_MENU_BATTLE,
		HR_GAME_SINGLE,
		HR_GAME_BATTLE,
		HR_RESULT_BATTLE,
		ONLINE_CREATE,		// no home-run menu entered yet
	}
}
