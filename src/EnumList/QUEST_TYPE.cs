namespace EnumList
{
	/// <summary>
	/// Goods kinds an event popup can point at (buyType).
	/// </summary>
	public enum QUEST_TYPE
	{
		NONE,
		ITEM,
		MAGU,
		EQUIP,
		GUNY,
		CASH,
	}
}
