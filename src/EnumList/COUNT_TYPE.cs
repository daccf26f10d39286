/*
 * Indexes count kinds from BALL 0 to INNING 5, with MAX 6.
 */
namespace EnumList
{
	public enum COUNT_TYPE
	{
		BALL = 0,
		STRIKE,
		OUT_HITTER,
		OUT_HITTER_FOUL,
		OUT_RUNNER,
		INNING,
		MAX
	};
}
