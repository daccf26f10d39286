/*
 * Indexes twelve in-game experience events from AB 0 to STEALOUT 11, with MAX 12.
 */
namespace EnumList
{
	public enum INGEXP 
	{
		AB = 0,
		BASE1,
		BASE2,
		BASE3,
		HR,
		SB,
		HBP,
		RBI,
		FLY_OUT,
		OUT,
		DOUBLEOUT,
		STEALOUT,
		MAX
	};
}
