/// <summary>
/// Tabs of the player select popup, indexing its batter and pitcher lists: batter 0, pitcher 1.
/// </summary>
public enum PLAYERTYPE
{
	Batter,
	Pitcher,
}
