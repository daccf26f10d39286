namespace EnumList
{
	/// <summary>
	/// Slots of a pitcher's current_stamina: 1 is the current value, and a swap copies all four.
	/// </summary>
	public enum STAMINA_TYPE
	{
		MAX = 4,
	}
}
