namespace EnumList
{
	/// <summary>
	/// Network game kinds as MenuDirector.m_networkGame holds them (HR_ONLINEGAME). The single
	/// home-run game is HR_ONLINEGAME.NONE: the single home-run menus set it, and its results go to
	/// the single ranking.
	/// </summary>
	static class NETWORK_TYPE
	{
		public const HR_ONLINEGAME NT_INGAME_NONE = HR_ONLINEGAME.NONE;
		public const HR_ONLINEGAME SINGLE_PLAY = HR_ONLINEGAME.NONE;
	};
}
