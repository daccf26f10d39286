/// <summary>
/// Buttons of the equipment info box, in m_EquipSelect order.
/// </summary>
public enum EQUIP_BUTTON_TYPE
{
	WEAR,
	WEAR2,
	WEAR_CANCLE,
	SELL,
	BUY_SLOT,
	BUY,
}
