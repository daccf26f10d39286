namespace EnumList
{
	/// <summary>
	/// COACH is the first staff position (13, M); staff text indices are counted from it.
	/// </summary>
	public enum COACH_POS
	{
		COACH = 13,
	}
}
