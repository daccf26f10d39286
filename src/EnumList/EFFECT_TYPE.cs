/*
 * Holds two effect kinds, BAT 0 and ALL 1, with MAX 2.
 */
namespace EnumList
{
	public enum EFFECT_TYPE
	{
		BAT,
		ALL,
		MAX
	};
}
