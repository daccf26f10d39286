namespace EnumList
{
	/// <summary>
	/// Team equipment slots, in ITEM_TYPE order: UNIT is the uniform slot (5).
	/// </summary>
	public enum EQUIP_TYPE
	{
		UNIT = 5,
	}
}
