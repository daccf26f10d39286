/*
 * Five in-game mission kinds valued 0 to 4; MAX is 5, their count.
 */
namespace EnumList
{
    public enum eSINGLE_INGAME_MISSION_BYTE
    {
		SWITCH_BATTER = 0,
        SWITCH_PITCHER,
        TRY_PICKOFF_THROW,
        TRY_SAFE_HIT,
        TRY_HOMERUN,
		MAX
    }
}
