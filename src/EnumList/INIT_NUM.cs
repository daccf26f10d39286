/*
 * Declares one named constant, INIT_MINUS_1, whose value is -1.
 */
namespace EnumList
{
	public enum INIT_NUM
	{
		INIT_MINUS_1 = -1,
	}
}
