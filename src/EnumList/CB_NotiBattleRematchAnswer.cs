/*
 * Declares the rematch answer values: VAL_CANCELED at 0 and VAL_OK at 1.
 */
namespace EnumList
{
	public enum CB_NotiBattleRematchAnswer
	{
		VAL_CANCELED,
		VAL_OK,
	}
}
