/*
 * Lists the hit kinds from HIT_1B to HOMERUN, numbered 0 to 3.
 */
namespace EnumList
{
	public enum HITTING_TYPE
	{
		HIT_1B,
		HIT_2B,
		HIT_3B,
		HOMERUN,
	}
}
