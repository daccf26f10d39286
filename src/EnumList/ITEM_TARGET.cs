/*
 * Numbers item targets BATTER 0, PITCHER 1 and DEFANCE 2.
 */
namespace EnumList
{
	public enum ITEM_TARGET
	{
		BATTER = 0,
		PITCHER,
		DEFANCE,
	};
}
