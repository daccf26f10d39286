/// <summary>
/// Frame counts along the ball's computed path (m_boundframe, m_catchframe ...) that the runners
/// compare against, so both clients of a PvP match take the same decisions.
/// </summary>
public static class NET_FRAME_TIME
{
	public const int Frame_20 = 20;
	public const int Frame_30 = 30;
	public const int Frame_40 = 40;
	public const int Frame_100 = 100;
}

/// <summary>The kinds of home-run game as MenuDirector.m_networkGame holds them.</summary>
public static class CM_NETWORM
{
	/// <summary>The local (single) game, the same value as MenuDirector.GAMETYPE.LOCAL.</summary>
	public const EnumList.HR_ONLINEGAME LOCAL = Director.MenuDirector.GAMETYPE.LOCAL;
}

/// <summary>Values the web server uses for the single-mode items.</summary>
public static class Net_Defind
{
	/// <summary>
	/// The items the random item slot can draw. Each value is the number of its text keys
	/// (SINGLE_ITEM_NAME_n, SINGLE_ITEM_DESC_n).
	/// </summary>
	public enum SINGLE_ITEM
	{
		RAND_TWO_STRIKE = 3,
		RAND_FULL_COUNT = 4,
		RAND_POWERSHOT = 5,
		RAND_CONTINUE = 6,
	}
}
