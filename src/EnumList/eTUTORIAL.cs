/*
 * Tutorial steps as one implicit sequence from NONE = 0 to MAX = 115, grouped by screen or game
 * mode. No member after NONE has an explicit value, so each step's number is its position, and
 * inserting or removing a step renumbers every step after it.
 */
using UnityEngine;

namespace EnumList
{
    public enum eTUTORIAL
    {
        NONE = 0,

        // 팀 생성
        CREATE_START,
        /// <summary>
        /// CREATE_START is 1 and CREATE_END is 13, so the team creation group fills 1 to 13.
        /// </summary>
        CREATE_2,
        CREATE_3,
        CREATE_4,
        CREATE_5,
        CREATE_6,
        CREATE_7,
        CREATE_8,
        CREATE_9,
        CREATE_10,
        CREATE_11,
        CREATE_12,
        CREATE_END,

        // 챌린지
        MENU_CAHLLENGE_1,
        /// <summary>
        /// The first challenge group starts with MENU_CAHLLENGE_1 = 14 and runs to 20.
        /// </summary>
        MENU_CAHLLENGE_2,
        MENU_CAHLLENGE_3,
        MENU_CAHLLENGE_4,
        MENU_CAHLLENGE_5,
        MENU_CAHLLENGE_6,
        MENU_CAHLLENGE_7,

        // 싱글게임 튜토리얼
        GAME_SINGLE_1,
        GAME_SINGLE_2,
        /// <summary>
        /// GAME_SINGLE_1 is 21 and GAME_SINGLE_2_1 takes 23, so from GAME_SINGLE_3 = 24 onward each
        /// GAME_SINGLE_n is n + 21, ending with GAME_SINGLE_22 = 43.
        /// </summary>
        GAME_SINGLE_2_1,
        GAME_SINGLE_3,
        GAME_SINGLE_4,
        GAME_SINGLE_5,
        GAME_SINGLE_6,
        GAME_SINGLE_7,
        GAME_SINGLE_8,
        GAME_SINGLE_9,
        GAME_SINGLE_10,
        GAME_SINGLE_11,
        GAME_SINGLE_12,
        GAME_SINGLE_13,
        GAME_SINGLE_14,
        GAME_SINGLE_15,
        GAME_SINGLE_16,
        GAME_SINGLE_17,
        GAME_SINGLE_18,
        GAME_SINGLE_19,
        GAME_SINGLE_20,
        GAME_SINGLE_21,
        GAME_SINGLE_22,

        // 챌린지 2
        MENU_CAHLLENGE_8,
        /// <summary>
        /// Challenge naming resumes at 8 with value 44, so challenge step numbers do not map to
        /// consecutive values across groups; this group runs from 44 to 51.
        /// </summary>
        MENU_CAHLLENGE_9,
        MENU_CAHLLENGE_10,
        MENU_CAHLLENGE_11,
        MENU_CAHLLENGE_12,
        MENU_CAHLLENGE_13,
        MENU_CAHLLENGE_14,
        MENU_CAHLLENGE_15,

        /// <summary>
        /// Auto single steps take 52 to 55.
        /// </summary>
        GAME_SINGLE_AUTO_1,
        GAME_SINGLE_AUTO_2,
        GAME_SINGLE_AUTO_3,
		GAME_SINGLE_AUTO_4,

		// 챌린지 3
        MENU_CAHLLENGE_16,
        /// <summary>
        /// The third challenge group runs from 56 to 60.
        /// </summary>
        MENU_CAHLLENGE_17,
        MENU_CAHLLENGE_18,
        MENU_CAHLLENGE_19,
		MENU_CAHLLENGE_20,

        // 홈런더비 튜토리얼
        GAME_HOMERUN_1,
        /// <summary>
        /// Home run steps run from 61 to 67.
        /// </summary>
        GAME_HOMERUN_2,
        GAME_HOMERUN_3,
        GAME_HOMERUN_4,
        GAME_HOMERUN_5,
        GAME_HOMERUN_6,
        GAME_HOMERUN_7,

        // 챌린지 4
        MENU_CAHLLENGE_21,
        /// <summary>
        /// The fourth challenge group runs from 68 to 76.
        /// </summary>
        MENU_CAHLLENGE_22,
        MENU_CAHLLENGE_23,
        MENU_CAHLLENGE_24,
        MENU_CAHLLENGE_25,
        MENU_CAHLLENGE_26,
        MENU_CAHLLENGE_27,
        MENU_CAHLLENGE_28,
        MENU_CAHLLENGE_29,

        // 배틀 튜토리얼
        GAME_BATTLE_1,
        /// <summary>
        /// Battle steps run from 77 to 83.
        /// </summary>
        GAME_BATTLE_2,
        GAME_BATTLE_3,
        GAME_BATTLE_4,
        GAME_BATTLE_5,
        GAME_BATTLE_6,
        GAME_BATTLE_7,

        // 상점 튜토리얼
        MENU_SHOP_1,
        /// <summary>
        /// Shop steps take 84 to 86.
        /// </summary>
        MENU_SHOP_2,
        MENU_SHOP_3,

        // 팀 튜토리얼
        MENU_TEAM_1,
        /// <summary>
        /// Team steps run from 87 to 103.
        /// </summary>
        MENU_TEAM_2,
        MENU_TEAM_3,
        MENU_TEAM_4,
        MENU_TEAM_5,
        MENU_TEAM_6,
        MENU_TEAM_7,
        MENU_TEAM_8,
        MENU_TEAM_9,
        MENU_TEAM_10,
        MENU_TEAM_11,
        MENU_TEAM_12,
        MENU_TEAM_13,
        MENU_TEAM_14,
        MENU_TEAM_15,
        MENU_TEAM_16,
        MENU_TEAM_17,

        /// <summary>
        /// DUMY_1 to DUMY_6 hold 104 to 109, so the popup steps after them start at 110.
        /// </summary>
        DUMY_1,
        DUMY_2,
        DUMY_3,
        DUMY_4,
        DUMY_5,
        DUMY_6,

        POPUP_MIX,
        POPUP_EQUIP_1,
        POPUP_EQUIP_2,
        POPUP_FRIEND_1,
        POPUP_FRIEND_2,

        /// <summary>
        /// MAX is 115, one past POPUP_FRIEND_2 = 114.
        /// </summary>
        MAX,
    }
}
