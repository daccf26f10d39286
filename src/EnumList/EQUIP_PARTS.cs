namespace EnumList
{
	/// <summary>
	/// Team equipment slots, in ITEM_TYPE order: the cap comes with the uniform slot (5), which
	/// without equipment falls back to the team's own. NONE marks a table entry with no part.
	/// </summary>
	public enum EQUIP_PARTS
	{
		NONE = -1,
		CAP = 5,
	}
}
