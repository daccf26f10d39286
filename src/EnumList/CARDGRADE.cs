namespace EnumList
{
	/// <summary>
	/// Card grade numbers as the card data holds them: bronze 1, silver 2, gold 3, ranking 4,
	/// legend 11, special 12 (the same numbers CardEnchantPopup.Potential switches on). 0 is a card
	/// without a grade, which is what NPC players carry.
	/// </summary>
	public enum CARDGRADE
	{
		npc = 0,
		NORMAL = 0,
		BRONZE = 1,
		SILVER = 2,
		GOLD = 3,
		RANKING = 4,
		LEGEND = 11,
		SPECIAL = 12,
	}
}
