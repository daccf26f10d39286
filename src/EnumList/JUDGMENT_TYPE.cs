/*
 * Numbers judgments from PITCHING 0 to PICKOFF_STA_DOWN 20, with NONE -1 and MAX 21. PITCHING 0
 * lifts BALL through HOMERUN one above their NET_JUDGMENT_TYPE values. From GROUND_RULE_DOUBLE 6
 * to OUT_RUNNER 12 the two enums match.
 */
namespace EnumList
{
	public enum JUDGMENT_TYPE
	{
		NONE = -1,
		PITCHING = 0,
		BALL,
		STRIKE,
		SAFE,
		FOUL,
		HOMERUN,
		GROUND_RULE_DOUBLE,
		BASE_ON_BALL,
		HIT_BY_PITCH_BALL,
		STRIKE_OUT,
		OUT_HITTER,
		OUT_FOUL,
		OUT_RUNNER,
		BOUND,
		DOUBLEPLAY,
		COUNT3,
		COUNT2,
		COUNT1,
		CUT,
		NOTOUT,
		PICKOFF_STA_DOWN,
		MAX
	};
}
