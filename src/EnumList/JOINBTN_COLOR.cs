namespace EnumList
{
	/// <summary>
	/// Join button start values; Init_JoinValue takes the join price, and a new match starts at 0,
	/// which shows the placeholder until the price is known.
	/// </summary>
	static class JOINBTN_COLOR
	{
		public const int BATTER = 0;
	};
}
