/// <summary>
/// Sort entries of the card equipment list: Max is the count, the four labels InitEquipData
/// puts in the dropdown.
/// </summary>
public enum CARD_EQUIP_SORT_TYPE
{
	Max = 4,
}
