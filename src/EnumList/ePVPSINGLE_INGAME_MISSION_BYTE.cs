/*
 * One mission kind valued 0; MAX is 1, the count.
 */
namespace EnumList
{
    public enum ePVPSINGLE_INGAME_MISSION_BYTE
    {
        PVP_SINGLE_USE_EMOTICON = 0,
        MAX,
    }
}
