/*
 * Positions start at _DH = 1, so no member is 0 and MAX is 28, one past _E = 27, not a count.
 */
namespace EnumList
{
    /// <summary>
    /// 주포지션 Enum
    /// </summary>
    public enum ePLAYER_POS
    {
        _DH = 1,
        _C,
		_1B,
		_2B,
		_3B,
		_SS,
		_LF,
		_CF,
		_RF,
		_SP,
		_RP,
		_CP,
		_M,
		_HD,
		_HC,
		_BC,
		_PC,
		_DC,
		_IF,
		_OF,
		_SP2,
		_BP,
        _DUMY1,
        _DUMY2,
		_LU,
		_GU,
		_E,

		MAX,
    }
}
