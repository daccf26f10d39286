/// <summary>
/// Card kinds of the enchant data (m_stEnchantData.nType): batter 0, pitcher 1.
/// </summary>
public enum CM_TYPE
{
	BAT,
	PIT,
}
