/// <summary>
/// A pitcher's ball kinds: 0 is the straight ball, as the equipment views test ball[i].type.
/// </summary>
public enum P_BALL_TYPE
{
	STRAIGHT = 0,
}
