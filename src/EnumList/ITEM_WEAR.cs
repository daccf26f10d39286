/*
 * Declares an item wear enum whose single value, NO, is 0.
 */
namespace EnumList
{
	public enum ITEM_WEAR
	{
		NO,
	}
}
