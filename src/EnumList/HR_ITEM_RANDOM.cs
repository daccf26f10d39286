/*
 * Numbers six random item results 0 to 5, then RELEASE 6. The values differ from HR_ITEM:
 * COMBO_PLUS5 is 3 here but 0 there.
 */
namespace EnumList
{
	public enum HR_ITEM_RANDOM
	{
		HR_ITEM_RANDOM_POWER_UP = 0,
		HR_ITEM_RANDOM_CONTACT_UP,
		HR_ITEM_RANDOM_PIVERTIME_UP,
		HR_ITEM_RANDOM_COMBO_PLUS5,
		HR_ITEM_RANDOM_SCORE1000,
		HR_ITEM_RANDOM_MISS_DEFENSE,
		HR_ITEM_RANDOM_RELEASE,		// no random item drawn
	};
}
