namespace EnumList
{
	/// <summary>
	/// Network game kinds as MenuDirector.m_networkGame holds them (HR_ONLINEGAME): NONE is the
	/// single, local game.
	/// </summary>
	static class NETWORKGAME
	{
		public const HR_ONLINEGAME NONE = HR_ONLINEGAME.NONE;
	};
}
