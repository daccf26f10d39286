namespace EnumList
{
	/// <summary>
	/// VIP buff kinds (stUseVip.nType of a VIP_BUFF entry), counted from 1 like
	/// eVIP_REWARD_TYPE. 4 is the extra waiting game: each such entry adds one slot to the
	/// three the battle join allows (Net_Recv.Dispatch, code 254).
	/// </summary>
	public enum eVIP_BUFF_TYPE
	{
		STADIUM_BUFF_COUNT = 1,
		SSTADIUN_BUFF_EXP = 2,
		STADIUM_BUFF_GOLD = 3,
		WAITING_GAME_MAX_ONE = 4,
		SHOP_BUFF_SAIL = 5,
		STADIUM_BUFF_TIME = 6,
	}
}
