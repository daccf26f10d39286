namespace Define.Match
{
	/// <summary>
	/// Team sides as Match_isAWAYHOME_TEAM takes them: away 0, home 1 (EnumList.Teams).
	/// </summary>
	static class MatchRule
	{
		public const int AWAY = 0;
	};
}
