/*
 * Gives sound clips fixed indexes, written partly in hex and partly in decimal. A few lineup and
 * batting entries sit at 1, 6, 11, 16, 79 and 100. The rest form an unbroken run from BASE_SAFE
 * 101 to BASE_STEAL 142, and MAX is 143, one past the last clip.
 */
namespace EnumList
{
	public enum EXPAIN_SOUND
	{
		AWAY_LINEUP = 0x01,
		HOME_LINEUP = 0x06,
		START_BATTERLINEUP = 0xb,
		BATTING_INDEX_X = 0x10,
		BATTING_INDEX_BOUND_5_25 = 0x4f,	// 바운드 5 ~ 25M;
		BATTING_INDEX_BOUND_AFTER = 0x64,	// 바운드 5M 이하;
		BASE_SAFE = 0x65,
		THROW_HOME = 0x66,
		THROW_1BASE = 0x67,
		THROW_2BASE = 0x68,
		THROW_3BASE = 0x69,
		/// <summary>
		/// OUT_DEFENCE_C to OUT_DEFENCE_P fill 0x6a to 0x72 in DEF_TYPE order C to P; for the
		/// catcher, DCF_OUT + (1 - 9) gives 0x72 - 8 = 0x6a.
		/// </summary>
		OUT_DEFENCE_C = 0x6a,
		OUT_DEFENCE_1B = 0x6b,
		OUT_DEFENCE_2B = 0x6c,
		OUT_DEFENCE_3B = 0x6d,
		OUT_DEFENCE_SS = 0x6e,
		OUT_DEFENCE_LF = 0x6f,
		OUT_DEFENCE_CF = 0x70,
		OUT_DEFENCE_RF = 0x71,
		OUT_DEFENCE_P = 0x72,
		/// <summary>
		/// The decimal values 115 to 118 fill the gap between 0x72 (114) and 0x77 (119), so the run
		/// has no holes.
		/// </summary>
		BATTER_SWING_STRIKE = 115,
		BATTER_SWING_BALL = 116,
		BATTER_NOSWING_STRIKE = 117,
		BATTER_NOSWING_BALL = 118,
		BATTER_LOOKING_STRIKEOUT = 0x77,
		BATTER_SWING_STRIKEOUT = 0x78,
		BATTER_BASEONBALLS = 0x79,
		BATTER_HITBYPITCHEDBALL = 0x7a,
		OUT_HOME = 0x7b,
		OUT_1BASE = 0x7c,
		OUT_2BASE = 0x7d,
		OUT_3BASE = 0x7e,
		RUNNER_STEAL_S = 0x7f,
		RUNNER_STEAL_S1 = 0x80,
		RUNNER_STEAL_S2 = 0x81,
		/// <summary>
		/// 130 is 0x82, which falls between 0x81 and 0x83.
		/// </summary>
		RUNNER_STEAL_S3 = 130,
		PITCH_HOLD_1BASE = 0x83,
		PITCH_HOLD_2BASE = 0x84,
		PITCH_HOLD_3BASE = 0x85,
		OUT_DOUBLE_OUT = 0x86,
		JUMPCATCH_OUT = 0x87,
		TRIPLEPLAY_OUT = 0x88,
		SLIDINGCATCH_OUT = 0x89,
		BATTER_CHANGE = 0x8a,
		PITCHER_CHANGE = 0x8b,
		BATTING_FASTSWING_BOUND_AFTER = 0x8c,
		BATTING_SLOWSWING_BOUND_AFTER = 0x8d,
		BASE_STEAL = 0x8e,
		MAX = 0x8f,

		// DCF_OUT + (fielder - DEF_TYPE.P) reaches OUT_DEFENCE_C to OUT_DEFENCE_P, so it is the
		// pitcher's clip; the hit-result clips start at BATTING_INDEX_X.
		DCF_OUT = OUT_DEFENCE_P,
		BATTER_AIRFAULT_HRNER = BATTING_INDEX_X,
	};
}
