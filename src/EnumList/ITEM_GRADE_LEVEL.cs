/*
 * Declares an item grade enum whose single value, ITEM_GRADE_LEVEL_0, is 0.
 */
namespace EnumList
{
	public enum ITEM_GRADE_LEVEL
	{
		ITEM_GRADE_LEVEL_0,
	}
}
