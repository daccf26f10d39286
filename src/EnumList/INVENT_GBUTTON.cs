namespace EnumList
{
	/// <summary>
	/// Button masks of the inventory info box, in m_InboxButtonMask order.
	/// </summary>
	public enum INVENT_GBUTTON
	{
		USE,
		SELL,
		CHANGE,
		WEAR,
	}
}
