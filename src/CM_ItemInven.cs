/// <summary>
/// Reward kinds of a home-run helper (m_nHR_Help_Reward_Type, an int), numbered as
/// eREWARD_TYPE: they print with the same texts GetItemBasicName gives gold (0), cash (8), magu
/// bats (11) and social points (10).
/// </summary>
static class CM_ItemInven
{
	public const int HOE = 0;
	public const int ENERGY = 8;
	public const int MYSTONE = 11;
	public const int BOOSTER = 10;
};
