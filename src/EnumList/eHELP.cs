/*
 * Help topics numbered from NONE = 0, so the real topics run 1 to 23 and MAX is 24, one past
 * HOMERUN4.
 */
namespace EnumList
{
    public enum eHELP
    {
        NONE = 0,

        OPTION,
        MAIL,
        FRIEND,
        MISSION,

        EQUIP, 
        SCOUT1,
        SCOUT2,
        SHOP1,
        SHOP2,

        TEAM_MGR1, 
        TEAM_MGR2,
        TEAM_MGR3,
        TEAM_UPGRADE1,
        TEAM_UPGRADE2, 
        TEAM_MIX1, 
        TEAM_MIX2, 

        SINGLE1, 
        SINGLE2,
        SINGLE3,

        HOMERUN1,
        HOMERUN2,
        HOMERUN3,
        HOMERUN4,

        MAX,
    }
}
