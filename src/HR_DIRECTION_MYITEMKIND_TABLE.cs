/// <summary>
/// Home-run battle items the player's own switch handles, numbered as HR_ONLINE_ITEMKIND:
/// 8 takes 10000 of the opponent's score, 9 removes an opponent item, 11 and 12 are the
/// defence and return buffs.
/// </summary>
public enum HR_DIRECTION_MYITEMKIND_TABLE
{
	HR_DIRMITEMKIND_MSCORE_TABLE = 8,
	HR_DIRMITEMKIND_NO_OTHERITEM = 9,
	HR_DIRMITEMKIND_HIT_DEFENCE = 11,
	HR_DIRMITEMKIND_HIT_BUFF = 12,
}
