/// <summary>
/// Today's weather for a challenge game, drawn from SUNNY to WINDY and passed on as
/// MenuDirector.m_Weather (1 to 4); 0 is not drawn yet.
/// </summary>
public enum Pitcher_Weather
{
	NONE = 0,
	SUNNY = 1,
	DRIEST = 2,
	RAINY = 3,
	WINDY = 4,
}
