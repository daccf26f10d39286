namespace EnumList
{
	/// <summary>
	/// Shop card kinds, in the order of the shop's selection slots (m_nSelect 0 to 7).
	/// </summary>
	public enum eCARDSHOP_TYPE
	{
		SCOUT,
		SCOUT_SPECIAL,
		USE_ITEM,
		PACKAGE_ITEM,
		EQUIP,
		MAGU_BALL,
		GOLD,
		BAT,
	}
}
