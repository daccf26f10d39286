/*
 * Three items, POWER = 0 to STAMINA = 2; MAX is 3, their count.
 */
namespace EnumList
{
    public enum eHOMERUNRACE_ITEM
    {
        POWER = 0,
        CONTACT,
        STAMINA,

        MAX,
    }
}
