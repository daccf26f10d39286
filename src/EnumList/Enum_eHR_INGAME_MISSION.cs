/*
 * In-game mission kinds counted as bytes and as ints, each numbered implicitly from 0; MAX is one
 * past the last member, 16 for the byte kinds and 2 for the int kinds.
 */
using UnityEngine;

namespace EnumList
{
	public enum eHR_INGAME_MISSION_BYTE
    {
        ITEM_USE = 0,
        ITEM_USE_HALFSCORE,
        ITEM_USE_RESETFIVER,
        ITEM_USE_EARTHQUAKE,
        ITEM_USE_BLINDSCREEN,
        ITEM_USE_SPEEDBALL,
        ITEM_USE_CHANGECAMERA,
        HIT_GREATE,
        HIT_PERFECT,
        HIT_CRITICAL,
        HIT_CONTINUOUS_GREATE,
        HIT_CONTINUOUS_PERFECT,
        HIT_CONTINUOUS_CRITICAL,
        HIT_JUMBOTRON,
        HIT_3DIRECTION,
        HIT_COMBO,
        MAX

    }


    public enum eHR_INGAME_MISSION_INT
    {
        EARN_LEDDERPOINT = 0,
        EARN_GOLD,
        MAX,
    }
}
