namespace EnumList
{
	/// <summary>
	/// Low panels of the card shop: 0 the normal scout list, 1 the event (collaboration) list.
	/// </summary>
	public enum PRODUCT_SHOP_SELECTMODE
	{
		NEW,
		COLLABO,
	}
}
