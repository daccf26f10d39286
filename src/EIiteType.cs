/// <summary>
/// Grade-chance items in rising order; the value is also the item's slot in the item box
/// (m_nChecking_Item_serial 0 to 3).
/// </summary>
public enum EIiteType
{
	RareChance,
	PlatinumChance,
	LegendChance,
	EliteChance,
}
