/// <summary>
/// Card classes of a mix formula: batter 0, pitcher 1, cheer 3 (staff is 2), as
/// Database.CARD_TYPE numbers them.
/// </summary>
public enum CARD_TYPE
{
	BATTER = 0,
	PITCHER = 1,
	CHEER = 3,
}
