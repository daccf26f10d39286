/// <summary>
/// Slots of a player's own equipment (m_equipData_new), in ePARTS order: goggle, leg guard
/// and glove are 0 to 2, as the pitcher view reads them.
/// </summary>
public enum EquipType_New
{
	New_GOLLA,
	New_LEGGUARD,
	New_GLOVES,
	New_BAT,
	New_HANDGLOVES,
}
