namespace EnumList
{
	/// <summary>
	/// Reward types as the server sends them in ST_REWARD_INFO.nType, the numbering of
	/// eREWARD_TYPE (0 gold, 1 equipment, 2 use item, 5 player, 8 cash, 10 social point, 11 magu
	/// bat, 15 last). MYPLAYER is the gold reward as the name functions print it (an amount, like
	/// cash). The three look-only types follow the server's list.
	/// </summary>
	public enum REWARD_TYPE
	{
		GUNY = 0,
		MYPLAYER = 0,
		EQUIPMENT = 1,
		USEITEM = 2,
		PLAYER = 5,
		CASH = 8,
		SOCIALPOINT = 10,
		MAGU = 11,
		BACKGROUND = 16,
		Card_UniForm = 17,
		TEXTURE = 18,
	}
}
