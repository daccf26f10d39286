/*
 * Numbers league tiers from BEGINNER 0 to CHAMPIONS 3, with EMPTY at -1 outside that range and MAX
 * 4.
 */
namespace Data_Base
{
    public enum eTOURNAMENT_LEAGUE_TYPE
    {
        eTOURNAMENT_LEAGUE_TYPE_EMPTY = -1,
        eTOURNAMENT_LEAGUE_TYPE_BEGINNER = 0,
        eTOURNAMENT_LEAGUE_TYPE_AMATUER,
        eTOURNAMENT_LEAGUE_TYPE_PRO,
        eTOURNAMENT_LEAGUE_TYPE_CHAMPIONS,
        eTOURNAMENT_LEAGUE_TYPE_MAX
    }
}
