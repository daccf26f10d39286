namespace EnumList
{
	/// <summary>
	/// Popup answers: 0 is no, as the popup callbacks test it.
	/// </summary>
	public enum eBUTTON
	{
		NO = 0,
	}
}
