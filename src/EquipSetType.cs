/// <summary>
/// Set bonus types, numbered as eEQUIP_WEAR_NEW: batter rows are 1 to 5, then 6 control, 7
/// fastball, 8 change-up.
/// </summary>
public enum EquipSetType
{
	PITCHERCTRL = 6,
	STRIAGHTPOWER = 7,
	OFFSPEEDPOWER = 8,
}
