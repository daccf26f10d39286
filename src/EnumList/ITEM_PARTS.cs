namespace EnumList
{
	/// <summary>
	/// Equipment part numbers, in ITEM_TYPE order: the uniform is 5.
	/// </summary>
	public enum ITEM_PARTS
	{
		UNIFORM = 5,
	}
}
