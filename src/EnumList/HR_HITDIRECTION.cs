/*
 * Numbers hit directions LEFT 0, CENTER 1 and RIGHT 2, then MISS 3; the list has no MAX.
 */
namespace EnumList
{
	public enum HR_HITDIRECTION
	{
		HR_HITDIRECTION_LEFT = 0,
		HR_HITDIRECTION_CENTER,
		HR_HITDIRECTION_RIGHT,
		HR_HITDIRECTION_MISS,
	};
}
