/*
 * Four equip items numbered 0 to 3; MAX is 4, their count.
 */
namespace EnumList
{
    public enum eHOMERUNRACE_EQUIPITEM
    {
        PROTECT_COMBO = 0,
        CONTACT_HIT,
        DOUBLE_COMBO,
        DOUBLE_RANDOM,

        MAX,
    }
}
