/*
 * Numbers debuffs INJURY 1, BLUES 2 and BAD 3 after NONE 0; the list has no MAX.
 */
namespace EnumList
{
	public enum DEBUFF_TYPE 
	{
		NONE = 0,
		INJURY,
		BLUES,
		BAD,
	};
}
