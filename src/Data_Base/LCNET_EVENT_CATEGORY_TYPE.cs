namespace Data_Base
{
	/// <summary>
	/// Event book reward kinds, numbered as eREWARD_TYPE: the icons match the mission rewards
	/// (common_gold_2 gold 0, common_gold_1 magu bats 11, common_gold_3 cash 8, common_gold_4
	/// social points 10).
	/// </summary>
	public enum LCNET_EVENT_CATEGORY_TYPE
	{
		T_GOLD = 0,
		T_Ticket = 8,
		T_DiamondParam2 = 10,
		T_ITEM_MONEY = 11,
	}
}
