/*
 * Numbers match subtypes 0 to 3, with NONE -1 and MAX 4.
 */
namespace EnumList
{
	public enum MATCH_SUBTYPE
	{
		NONE	= -1,
		TUTORAIL,
		TUTORAIL2,
		GUEST,
		AUTO,
		MAX
	};
}
