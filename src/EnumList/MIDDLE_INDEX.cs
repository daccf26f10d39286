/*
 * Indexes nine stats from HIT 1 to K 9 and leaves 0 unused; MAX is 10.
 */
namespace EnumList
{
	public enum MIDDLE_INDEX
	{
		HIT = 1,
		LONG_HIT,
		HOMERUN,
		RBI,
		STEAL,
		WIN,
		HOLD,
		SAVE,
		K,
		MAX
	}
}
