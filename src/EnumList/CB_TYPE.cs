namespace EnumList
{
	/// <summary>
	/// Attendance reward kinds, numbered as eREWARD_TYPE: the four currencies AttendanceBox names
	/// (0 gold, 8 cash, 10 social points, 11 magu bats) show as icons. Magu ball and gold money
	/// are 11 and 0; GP and ALL take social points and cash.
	/// </summary>
	public enum CB_TYPE
	{
		GM = 0,
		ALL = 8,
		GP = 10,
		BALL = 11,
	}
}
