namespace EnumList
{
	/// <summary>
	/// Gift kinds (ST_GIFT_INFO.nType), numbered as eREWARD_TYPE: 0 gold, 1 equipment, 2 use item,
	/// 5 to 7 player cards (MailList shows one icon, common3_bosang_5, for the range), 8 cash,
	/// 10 social points, 11 magu bats. The roulette's lucky ball follows the list.
	/// </summary>
	public enum eITEM_CNS_CTG
	{
		GUNNY = 0,
		EQUIP = 1,
		USE_ITEM = 2,
		BATTER = 5,
		PITCHER = 6,
		CHEER = 7,
		NEOCASH = 8,
		SOCIALPOINT = 10,
		NEOCASH_BONUS = 11,
		LUCKYBALL = 16,
	}
}
