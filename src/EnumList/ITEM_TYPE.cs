/*
 * Numbers seven equipment slots from BAT 0 to HELMET 6, with MAX 7.
 */
namespace EnumList
{
	public enum ITEM_TYPE
	{
		BAT = 0,
		HANDGLOVES,
		LEGGUARD,
		GOGGLE,
		GLOVES,
		UNIFORM,
		HELMET,
		MAX,
	};
}
