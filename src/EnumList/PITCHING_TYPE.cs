/*
 * Numbers pitch kinds from NORMAL 0 to MISSNOCATCH 3, with NONE -1 and MAX 4.
 */
namespace EnumList
{
	public enum PITCHING_TYPE
	{
		NONE = -1,
		NORMAL = 0,
		MISS,
		PICKOFF,
		MISSNOCATCH,
		MAX
		
	}
}
