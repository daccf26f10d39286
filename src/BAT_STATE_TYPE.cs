/// <summary>
/// Batter stat rows of the equipment view: power, contact, speed (2, which takes no gear),
/// then the two rows the set types number the other way round.
/// </summary>
public enum BAT_STATE_TYPE
{
	SPEED = 2,
	BUNT = 3,
	CHANSU = 4,
}
