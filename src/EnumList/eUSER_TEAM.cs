namespace EnumList
{
	/// <summary>
	/// Sides of a home-run battle as HRBattleManager.Get_BattleScore takes them (an int): the
	/// player's own score is 0 and the opponent's 1, as the battle game reads them.
	/// </summary>
	static class eUSER_TEAM
	{
		public const int HOME = 0;
		public const int AWAY = 1;
	};
}
