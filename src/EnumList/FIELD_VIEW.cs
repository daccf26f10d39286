/*
 * Numbers eight field views, three batter and two pitcher variants first, with MAX 8.
 */
namespace EnumList
{
	public enum FIELD_VIEW
	{
		BATTER = 0,
		BATTER1,
		BATTER2,
		PITCHER,
		PITCHER1,
		DEFENCE,
		HOLDRUN,
		WILDPITCH,
		MAX
	}
}
