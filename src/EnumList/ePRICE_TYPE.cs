/*
 * Six price types valued 0 to 5; MAX is 6, their count.
 */
namespace EnumList
{
    public enum ePRICE_TYPE
    {
        GOLD = 0,
        MAGUBALL,
        VIP,
        INAPP,
        FRIEND,
        SPONSOR,
        MAX,
    }
}
