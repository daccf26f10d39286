/// <summary>
/// Challenge stage reward kinds, numbered as eREWARD_TYPE: 2 is a use item.
/// </summary>
public enum PRIZE_TYPE
{
	ITEM = 2,
}
