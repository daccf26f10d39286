namespace EnumList
{
	/// <summary>
	/// Play events a batter's result list can hold beside the at-bat results. They are numbered
	/// after AB_RESULT.MAX (30), so no at-bat result that Set_ABResult stores in the same list reads
	/// as one of them.
	/// </summary>
	public enum PLEVENTS
	{
		H1B_LEFT = 30,
		H1B_RIGHT,
		H2B_LEFT,
		H2B_RIGHT,
		H3B_LEFT,
		H3B_RIGHT,
		HR_LEFT,
		HR_RIGHT,
		INFIELDHILT,
		GOODSLUG,
	}
}
