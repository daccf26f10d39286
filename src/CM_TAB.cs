/// <summary>
/// Tabs of the card enchant popup: level-up 0, grade-up 1, evolution 2, potential 3 (the
/// detail view forces tab 3), then normal, record and equipment (tab 6).
/// </summary>
public enum CM_TAB
{
	LEVEL,
	GRADE,
	GRADE2,
	POTENTIAL,
	NORMAL,
	RECORD,
	EQUIP,
}
