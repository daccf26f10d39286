namespace EnumList
{
	/// <summary>
	/// Equipment parts as nParts holds them, in ITEM_TYPE order: bat, batting glove, leg guard,
	/// goggle, glove, uniform (the sprite each one draws).
	/// </summary>
	public enum ITEM_INVENTORY_TYPE
	{
		BAT_1P,
		BAT_2P,
		BAT_3P,
		BAT_WINDOW,
		GLOVE_1P,
		GLOVE_2P,
	}
}
