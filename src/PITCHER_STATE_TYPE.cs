/// <summary>
/// Pitcher stat rows of the equipment view: stamina, control, then one row per pitch.
/// </summary>
public enum PITCHER_STATE_TYPE
{
	STAMINA,
	CONTROL,
	BALL_FASTBALL,
}
