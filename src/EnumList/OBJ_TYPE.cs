namespace EnumList
{
	/// <summary>
	/// Middle-purpose goal kinds, as Get_MiddleText receives them. Nothing else fixes them, so
	/// they count from 0 in order of use.
	/// </summary>
	public enum OBJ_TYPE
	{
		NORMAL_NORMAL,
		PLUS_NORMAL,
		PRO,
		NORMAL_SPEACIAL,
		PLUS_SPEACIAL,
		SPECIAL,
		NORMAL_RARE,
		PLUS_RARE,
		RARE,
		NORMAL_ELITE,
		PLUS_ELITE,
		ELITE,
		PLUS,
		PLUS_PRO,
		PLUS_PREMIUM,
		MONEY_PIGGY,
		MONEY_DOLL,
		CASH_CAMP_METAL,
		MONEY_DAILY,
		MONEY_AD,
		CASH_COIN,
		POWER_MAGUBALL,
		CASH_COIN_GOLD,
		MONEY_BAR,
		MONEY_COIN,
		CASH_PACKAGE_METAL,
		CASH_PACKAGE_GOLD,
	}
}
