namespace EnumList
{
	/// <summary>
	/// Price-buy answers: 0 declines, so PRICE is 1.
	/// </summary>
	public enum ePriceBuy
	{
		PRICE = 1,
	}
}
