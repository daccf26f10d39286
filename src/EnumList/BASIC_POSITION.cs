namespace EnumList
{
	/// <summary>
	/// Batter positions as the card data numbers them (1 DH, 2 C, ... as in POSITION_STRING and
	/// ePLAYER_POS), so CATCHER is 2.
	/// </summary>
	public enum BASIC_POSITION
	{
		CATCHER = 2,
	}
}
