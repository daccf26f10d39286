/*
 * Numbers grades S 0 down to F 5 with no E, and MAX 6; the enum has no public modifier, so it is
 * internal.
 */
namespace EnumList
{
	enum PLAYER_CLASS
	{
		S	= 0,
		A,
		B,
		C,
		D,
		F,
		MAX
	};
}
