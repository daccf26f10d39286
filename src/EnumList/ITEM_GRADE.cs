namespace EnumList
{
	/// <summary>
	/// Equipment grades from 1. Grades above 3 are announced, and 4, 5 and 6 count for the
	/// platinum, legend and elite equipment achievements (EquipBuyPopup).
	/// </summary>
	public enum ITEM_GRADE
	{
		NORMAL = 1,
		RARE = 2,
		UNIQUE = 3,
		EPIC = 4,
		LEGEND = 5,
		TEAM = 6,
	}
}
