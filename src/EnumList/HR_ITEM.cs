/*
 * Numbers five home-run items 0 to 4, with RANDOM last at 4 and no MAX.
 */
namespace EnumList
{
	public enum HR_ITEM
	{
		HR_ITEM_COMBO_PLUS5 = 0,
		HR_ITEM_MISS_DEFENSE,
		HR_ITEM_POWER_UP,
		HR_ITEM_CRITICAL_UP,
		HR_ITEM_RANDOM,
	};
}
