/*
 * EMPTY is -1, so UNUSED is 0, USED is 1 and MAX is 2.
 */
namespace EnumList
{
    public enum ePLAYER_STATE
    {
        EMPTY = -1,
        UNUSED,
        USED,
        MAX,
    }
}
