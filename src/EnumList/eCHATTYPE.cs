namespace EnumList
{
	/// <summary>
	/// Boasted item kinds, numbered as eCHAT_GETITEM (4 equipment).
	/// </summary>
	public enum eCHATTYPE
	{
		EQUIP = 4,
	}
}
