/*
 * Numbers judgments from PERFECT 0 down to MISS 4.
 */
namespace EnumList
{
	public enum HR_JUDGMENT
	{
		HR_JUDGMENT_PERFECT = 0,
		HR_JUDGMENT_GREAT,
		HR_JUDGMENT_GOOD,
		HR_JUDGMENT_BAD,
		HR_JUDGMENT_MISS,
	};
}
