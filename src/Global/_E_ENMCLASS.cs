namespace Global
{
	/// <summary>
	/// League reward kinds, numbered as eREWARD_TYPE. The icons say which: common_gold_2 is gold
	/// (0), common_gold_1 magu bats (11), common_gold_3 cash (8 and 13), common_gold_4 social
	/// points (10), and a use item (2) shows its name. The four kinds the list leaves blank take
	/// the next reward types in order.
	/// </summary>
	public enum _E_ENMCLASS
	{
		Frigate = 0,
		thread = 1,
		CropsItem = 2,
		Crafting = 3,
		Plunder = 4,
		Trading = 5,
		Food = 8,
		Jewel = 10,
		UseItem = 11,
		Food_Terms = 13,
	}
}
