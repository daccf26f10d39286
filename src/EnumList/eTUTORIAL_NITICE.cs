/*
 * Seven notice kinds valued 0 to 6; MAX is 7, their count.
 */
using UnityEngine;

namespace EnumList
{
    public enum eTUTORIAL_NITICE
    {
        ACHIEVE = 0, 
        DAY_MISSION, 
        CHALLENGE_STEP,
        EVENT_BOOK,
        TRIO,
        SETDECK1, 
        SETDECK2,

        MAX,
    }
}
