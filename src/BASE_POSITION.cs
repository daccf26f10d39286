/// <summary>
/// Pitcher positions as the card data numbers them (POSITION_STRING: 10 SP, 11 RP, 12 CP).
/// </summary>
public enum BASE_POSITION
{
	StartingPitcher = 10,
	MiddlePitcher = 11,
	CloserPitcher = 12,
}
