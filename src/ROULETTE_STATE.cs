/// <summary>
/// Start states of the lucky roulette as the server sends them.
/// </summary>
public enum ROULETTE_STATE
{
	USE,
	LUCKYBALL,
	TICKET,
}
