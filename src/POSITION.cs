/// <summary>
/// Positions as the card data numbers them: 10 SP, 11 RP, 12 CP (POSITION_STRING), and 25 the
/// line-up mark (ePLAYER_POS._LU).
/// </summary>
public enum POSITION
{
	SP = 10,
	RP = 11,
	CP = 12,
	LineUp = 25,
}
