/*
 * Nine stat kinds repeated in three tiers; tier n starts at 9 × (n − 1), and MAX is 27.
 */
namespace EnumList
{
	public enum eMIDDLE_INDEX
	{
	    HIT1=0,
		LONG_HIT1,
		HOMERUN1,
		RBI1,
		STEAL1,
		WIN1,
		HOLD1,
		SAVE1,
		K1,

		HIT2,
		LONG_HIT2,
		HOMERUN2,
		RBI2,
		STEAL2,
		WIN2,
		HOLD2,
		SAVE2,
		K2,

		HIT3,
		LONG_HIT3,
		HOMERUN3,
		RBI3,
		STEAL3,
		WIN3,
		HOLD3,
		SAVE3,
		K3,
		MAX
    }
}
