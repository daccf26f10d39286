namespace EnumList
{
	/// <summary>
	/// Pitch kinds in the order of the pitcher's rate table iPer[0..4] (MatchSimul).
	/// </summary>
	public enum PITCH_BALL_TYPE
	{
		STRAIGHT,
		SINKER,
		CURVE,
		SLIDER,
		CHANGEUP,
	}
}
