/// <summary>
/// Price-buy popup tabs: 2 is the magu ball tab, opened when no bats are left.
/// </summary>
public enum ITEM_BUY_TYPE
{
	SELECT_POP = 2,
}
