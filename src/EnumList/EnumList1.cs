/*
 * Shared enumerations and int-constant tables used across the game: challenge goals, card-battle
 * items, staff slots, team sides, record views, lobby spots, home-run enchants and distances, chat
 * lines, graphics levels, and card bonus and reduction codes. Many enums number members from 0 in
 * declaration order and end with a MAX entry equal to their member count. Some pin explicit values
 * instead, which leaves gaps or fixed ranges.
 */
using UnityEngine;


namespace EnumList
{
	/// <summary>
	/// Values are positional: NONE is 0, SINGLE_WIN 1, HOMERUN_GOOD 11 and BATTLE_SKILL 17, up to
	/// MAX at 47. Inserting a member anywhere but just before MAX renumbers every goal after it.
	/// </summary>
	public enum eCHALLENGE_TYPE 
	{
		NONE,

		SINGLE_WIN,
		SINGLE_STEAL,
		SINGLE_HIT,
		SINGLE_HOMERUN,	
		SINGLE_K,		
		SINGLE_2B,		
		SINGLE_3B,		
		SINGLE_DP,		
		SINGLE_FOUL,		
		SINGLE_SCORE,
		
		HOMERUN_GOOD,	
		HOMERUN_GREAT,	
		HOMERUN_PERFECT,
		HOMERUN_BAD,	
		HOMERUN_FEVER,	
		HOMERUN_SCORE,	
		
		BATTLE_SKILL,	
		BATTLE_WIN,		
		BATTLE_1B,		
		BATTLE_2B,		
		BATTLE_3B,		
		BATTLE_HOMERUN,	

		BATTLE_JOIN,		//	"지원받은 횟수",
		BATTLE_JOIN_RBI,	//	"지원타자의 타점",
		BATTLE_JOIN_HOMERUN,//	"지원타자의 홈런",

		HOMERUN_CRITICAL,
		SINGLE_1B,
		BATTLE_HIT,

		SINGLE_2B_OVER,
		SINGLE_3B_OVER,
		SINGLE_BB,

		HOMERUN_COMBO,
		HOMERUN_DIRECTION,
		HOMERUN_SCOREBOARD,
		HOMERUN_RIGHT_GOOD,
		HOMERUN_CENTER_GOOD,
		HOMERUN_LEFT_GOOD,

		BATTLE_SCORE_MY,
		BATTLE_SCORE_AI,

		BATTLE_PIT_HIT,
		BATTLE_JOIN_K,
		BATTLE_TRIO,
		BATTLE_PIT_CHANGE,
		SINGLE_JOIN,

		HOMERUN_BATTLE_WIN, 
		HIT_AIRSHIP,

		MAX,
	}

	/// <summary>
	/// NON at -1 lies outside the range. MAX is pinned at 5, the number of RANDOM members (RANDOM1
	/// is 0, RANDOM5 is 4), so adding one means raising MAX by hand.
	/// </summary>
	public enum eCARDBATTLE_RANDOMITEM
	{
		NON=-1,
		RANDOM1=0,
		RANDOM2,
		RANDOM3,
		RANDOM4,
		RANDOM5,
		MAX=5,
	}

	/// <summary>
	/// MAX is pinned at 4, matching items 0 to 3. A new item placed before it would take 4 and
	/// share that value with MAX.
	/// </summary>
	public enum eCARDBATTLE_ITEM
	{
		DOUBLEBOOSTER=0,
		SKILLCOLLTIME,
		SKILLNONTIME,
		RANDOM,
		MAX=4,
	}

	public enum eRECORD_CARD
	{
		ALL=0,
		BATTER,
		PITCHER,
		MAX=3,
	}

	/// <summary>
	/// TODAY_BUSINESS is the only member and has the value 2, so a default eEVENT_ITEM (0) has no
	/// name.
	/// </summary>
	public enum eEVENT_ITEM
	{
		TODAY_BUSINESS=2,
	};

	/// <summary>
	/// Ten consecutive int constants from 13 to 22, so a loop from M to BP visits each slot. They
	/// are not zero-based indices.
	/// </summary>
	internal static class STAFF_POSITION
	{
		public const int M=13;
		public const int HD=14;
		public const int HC=15;
		public const int BC=16;
		public const int PC=17;
		public const int DC=18;
		public const int IF=19;
		public const int OF=20;
		public const int SP=21;
		public const int BP=22;
	}

	/// <summary>
	/// MAX stays 2 because the aliases after it take explicit values. NONE and MYTEAM equal MY, so
	/// turning 0 back into a name may yield any of the three.
	/// </summary>
	public enum TEAM_DATA
	{
		MY,
		AI,
		MAX,

		// The skill UI's names for the player's own side.
		NONE = MY,
		MYTEAM = MY,
	}

	public enum TEAM_DATA1
	{	
		AWAY,
		HOME,
		MAX,
	}

	internal static class RECORD_TYPE
	{
		public const int ALL=0;
		public const int TODAY=1;
		public const int SEASON=2;
		public const int CARD=3;
		public const int MAX=4;
	}

	/// <summary>
	/// Slot indices 0 to 6 with no count member, so the slot count is HELMETR plus 1.
	/// </summary>
	internal static class SKIN_MESH
	{
		public const int BODY = 0;
		public const int CAP = 1;
		public const int FACE = 2;
		public const int HAND = 3;
		public const int GLOVEL = 4;
		public const int GLOVER = 5;
		public const int HELMETR = 6;
	}

    public enum eCardRank
    {
        Card,
        Blue,
        Silver,
        Gold,
        Max
    }

	public enum eLOBBY_STANDING_POINT
	{
		Lobby_Title,
		Lobby_CurrentTeam,
		Lobby_Gunny,
		Lobby_MaguBall,
		Lobby_CardShop,
		Lobby_Mission,
		Lobby_Season,
		Lobby_Homerun,
		Lobby_Battle,
		Lobby_Challange,
		Lobby_Mix,
		Lobby_InvenCards,
		Lobby_InvenItems,
		Lobby_Playlevel,
		Lobby_Friend,
		Lobby_Setting,
		Lobby_ChatInput,
		Lobby_Max
	}

	public enum eItemInfo
	{
		Alarm,
		Pop,
		Mission,
		Card_Buy,
		Card_Grade,
		Card_Chage,
		Card_All,
		Card_Attr,
		Homerun_PlayerHire,
		Homerun_Badge,
		ChallengeCard,
		Batcall,
		Max
	}

	public enum eCHALLENGE_KTYPE
	{
		GIFT,
		INFO,
		IMSI,
		MAX
	}

	/// <summary>
	/// eHR_BIT shifts by these indices, so reordering them also changes the bit values.
	/// </summary>
	public enum eHR_ENCHANT
	{
		eEnchant1,
		eEnchant2,
		eEnchant3,
		eEnchant4,
		eEnchant_Max
	}

	/// <summary>
	/// Each flag shifts 1 by an enchant index, giving SHORT 1, AVRAGE 2, POWER_HITTER 4 and CONTI
	/// 8, so several can share one int through bitwise OR. eBIT_TYPE_MAX takes the next value, 9,
	/// which is neither a flag nor the union of all four (15).
	/// </summary>
	public enum eHR_BIT
	{
		eBIT_TYPE_SHORT			= (1 << eHR_ENCHANT.eEnchant1),
		eBIT_TYPE_AVRAGE		= (1 << eHR_ENCHANT.eEnchant2),
		eBIT_TYPE_POWER_HITTER	= (1 << eHR_ENCHANT.eEnchant3),
		eBIT_TYPE_CONTI			= (1 << eHR_ENCHANT.eEnchant4),
		eBIT_TYPE_MAX
	}

	/// <summary>
	/// The explicit values have gaps (0, 2, 5, 6, 7, 8). A loop from SHORT to VERY_LONG_SOLO would
	/// pass through 1, 3 and 4, which have no name.
	/// </summary>
	public enum eHR_DIST
	{
		SHORT	= 0,
		AVRAGE	= 2,
		MIDDLE	= 5,
		LONG	= 6,
		VERY_LONG = 7,
		VERY_LONG_SOLO = 8,
	}

    public enum eCalcMode
    {
        Single,
        Battle,
        Homerun,
        Max
    }

	/// <summary>
	/// TALK_n has the value n minus 1: TALK_1 is 0, TALK_100 is 99 and TALK_201 is 200. TALK_MAX is
	/// 201, the line count.
	/// </summary>
	public enum eTALK_TRIVIAL_LIST
	{
		TALK_1	,	
		TALK_2	,	
		TALK_3	,	
		TALK_4	,	
		TALK_5	,	
		TALK_6	,	
		TALK_7	,	
		TALK_8	,	
		TALK_9	,	
		TALK_10	,	
		TALK_11	,	
		TALK_12	,	
		TALK_13	,	
		TALK_14	,	
		TALK_15	,	
		TALK_16	,	
		TALK_17	,	
		TALK_18	,	
		TALK_19	,	
		TALK_20	,	
		TALK_21	,	
		TALK_22	,	
		TALK_23	,	
		TALK_24	,	
		TALK_25	,	
		TALK_26	,	
		TALK_27	,	
		TALK_28	,	
		TALK_29	,	
		TALK_30	,	
		TALK_31	,	
		TALK_32	,	
		TALK_33	,	
		TALK_34	,	
		TALK_35	,	
		TALK_36	,	
		TALK_37	,	
		TALK_38	,	
		TALK_39	,	
		TALK_40	,	
		TALK_41	,	
		TALK_42	,	
		TALK_43	,	
		TALK_44	,	
		TALK_45	,	
		TALK_46	,	
		TALK_47	,	
		TALK_48	,	
		TALK_49	,	
		TALK_50	,	
		TALK_51	,	
		TALK_52	,	
		TALK_53	,	
		TALK_54	,	
		TALK_55	,	
		TALK_56	,	
		TALK_57	,	
		TALK_58	,	
		TALK_59	,	
		TALK_60	,	
		TALK_61	,	
		TALK_62	,	
		TALK_63	,	
		TALK_64	,	
		TALK_65	,	
		TALK_66	,	
		TALK_67	,	
		TALK_68	,	
		TALK_69	,	
		TALK_70	,	
		TALK_71	,	
		TALK_72	,	
		TALK_73	,	
		TALK_74	,	
		TALK_75	,	
		TALK_76	,	
		TALK_77	,	
		TALK_78	,	
		TALK_79	,	
		TALK_80	,	
		TALK_81	,	
		TALK_82	,	
		TALK_83	,	
		TALK_84	,	
		TALK_85	,	
		TALK_86	,	
		TALK_87	,	
		TALK_88	,	
		TALK_89	,	
		TALK_90	,	
		TALK_91	,	
		TALK_92	,	
		TALK_93	,	
		TALK_94	,	
		TALK_95	,	
		TALK_96	,	
		TALK_97	,	
		TALK_98	,	
		TALK_99	,	
		TALK_100,	
		TALK_101,	
		TALK_102,	
		TALK_103,	
		TALK_104,	
		TALK_105,	
		TALK_106,	
		TALK_107,	
		TALK_108,	
		TALK_109,	
		TALK_110,	
		TALK_111,	
		TALK_112,	
		TALK_113,	
		TALK_114,	
		TALK_115,	
		TALK_116,	
		TALK_117,	
		TALK_118,	
		TALK_119,	
		TALK_120,	
		TALK_121,	
		TALK_122,	
		TALK_123,	
		TALK_124,	
		TALK_125,	
		TALK_126,	
		TALK_127,	
		TALK_128,	
		TALK_129,	
		TALK_130,	
		TALK_131,	
		TALK_132,	
		TALK_133,	
		TALK_134,	
		TALK_135,	
		TALK_136,	
		TALK_137,	
		TALK_138,	
		TALK_139,	
		TALK_140,	
		TALK_141,	
		TALK_142,	
		TALK_143,	
		TALK_144,	
		TALK_145,	
		TALK_146,	
		TALK_147,	
		TALK_148,	
		TALK_149,	
		TALK_150,	
		TALK_151,	
		TALK_152,	
		TALK_153,	
		TALK_154,	
		TALK_155,	
		TALK_156,	
		TALK_157,	
		TALK_158,	
		TALK_159,	
		TALK_160,	
		TALK_161,	
		TALK_162,	
		TALK_163,	
		TALK_164,	
		TALK_165,	
		TALK_166,	
		TALK_167,	
		TALK_168,	
		TALK_169,	
		TALK_170,	
		TALK_171,	
		TALK_172,	
		TALK_173,	
		TALK_174,	
		TALK_175,	
		TALK_176,	
		TALK_177,	
		TALK_178,	
		TALK_179,	
		TALK_180,	
		TALK_181,	
		TALK_182,	
		TALK_183,	
		TALK_184,	
		TALK_185,	
		TALK_186,	
		TALK_187,	
		TALK_188,	
		TALK_189,	
		TALK_190,	
		TALK_191,	
		TALK_192,	
		TALK_193,	
		TALK_194,	
		TALK_195,	
		TALK_196,	
		TALK_197,	
		TALK_198,	
		TALK_199,	
		TALK_200,	
		TALK_201,
		TALK_MAX 
	}

    public enum eCheer_Sound
    {
        Wind1,      // 바람 1
        Wind2,      // 바람 2
        Rain1,      // 비 1
        Rain2,      // 비 2
        Max
    }

    public enum eSpraySheet
    {
        RELEASE,
        SINGLE,
        BATTLE,
        HOMERUN,
        CHALLENGE,
        MAX
    }


    public enum eFENRETO_GCM_ARG1
    {
        GIFT,
        FRIEND,
        MAX
    }

    /// <summary>
    /// FPS, QUALITY and COLLISION each run from 0 to 2 with no count member. FPS and QUALITY rise
    /// from low to high, while COLLISION goes from FULL at 0 to NONE at 2.
    /// </summary>
    public enum FPS
    {
        LOW_FPS,
        MIDDLE_FPS,  
        HIGH_FPS
    };

    public enum QUALITY
    {
        QUALITY_LOW,
        QUALITY_MIDDLE,
        QUALITY_HIGH
    };

    public enum COLLISION
    {
        COLLISION_FULL,
        COLLISION_MIDDLE,
        COLLISION_NONE
    };

    /// <summary>
    /// Anchors split the values into blocks: 0 to 1, 5 to 9, 11 to 13, 14 to 16, 17, 18 to 21, and
    /// 22 to 26 (HR_GIFTPOINT_DOWN through BATTLE_ITEM_INVENPOINT_UP). This leaves 2 to 4 and 10
    /// unused. A block can grow only until it reaches the next anchor's value.
    /// </summary>
    public enum eCARD_ETC_BOOST_PLUS
    {
        HR_LEAGUE_GIFT_POINT_UP,             // 홈런 리그회원 기프트포인트 획득 증가
        HR_LEAGUE_TROPHY_UP,                 // 홈런 리그회원 우승컵 획득 증가

        CHANLLENGE_PLAY_GUNNY = 5,                   // 챌린지 플레이 건니 증가
        CHANLLENGE_PLAY_MAGUBALL,                    // 챌린지 플레이 마구볼 증가
        CHANLLENGE_PLAY_GIFTPOINT,                   // 챌린지 플레이 기프트 포인트 증가
        CHANLLENGE_USE_ITEM_DOWN,                    // 챌린지 아이템 사용 비율 감소
        HR_USE_ITEM_HARD_DOWN,                       // 실리신이 있는 홈런 챌린지에서 사용 아이템 비율 감소

        NORMAL_SINGLE_GPOINT_UP = 11,                 // 노말 모드에서 기프트포인트 UP
        NORMAL_HR_GPOINT_UP,                     // 노말 홈런 모드에서 기프트포인트 UP
        NORMAL_BATTLE_GPOINT_UP,                 // 노말 배틀 모드에서 기프트포인트 UP

        PVP_GUNNY = 14,                              // PVP 건니 획득
        PVP_MAGBALL,                             // PVP 매구볼 획득
        PVP_GIFTPOINT,                           // PVP 기프트포인트 획득

        SPECIAL_COULM_BO = 17,                       // 쌍둥이 수집 보너스 적용

        SECRETCOACH_SINGLE_GPOINT_UP = 18,           // 히든코치가 단판에서 기프트포인트 UP  
        SECRETCOACH_HR_GPOINT_UP,                // 히든코치가 홈런 스팟에서 기프트포인트 UP
        SECRETCOACH_BATLE_GPOINT_UP,             // 히든코치가 배틀에서 기프트포인트 UP
        SECRETCOACH_CB_GPOINT_UP,                // 히든코치가 챌린지 백마에서 기프트포인트 UP 

        HR_GIFTPOINT_DOWN = 22,                      // 홈런 스팟 기프트포인트 획득 감소

        HR_FRIENDPOINT_UP,                           // 홈런 스팟 우정도 증가  

        HR_LEVELBOOST_UP,                            // 홈런 스팟 레벨 부스트 UP

        CB_LEVELBOOST_UP,                            // 챌린지 백마 레벨 부스트 UP       

        BATTLE_ITEM_INVENPOINT_UP,                   // 배틀 보상 아이템 인벤포인트 증가  

    }

    /// <summary>
    /// Codes start at 100 (100 to 103), so they never overlap eCARD_ETC_BOOST_PLUS, whose values
    /// stop at 26.
    /// </summary>
    public enum eCARD_ETC_REDUCTION_BY_PERCENT
    {
        PVE_BATLE_LEVEL_REDUCTION = 100,              // PVE 배틀 레벨 감소
        HR_LEVEL_REDUCTION_BY_ASEP,                   // 홈런 모드에서 특정 카드로 인한 능력치 퍼센트 감소  
        HR_LEVEL_REDUCTION_BY_DREW,                   // 홈런 모드에서 특정 카드로 인한 능력치 퍼센트 감소  
        LEVEL_REDUCTION_BY_PARKJINHEE,                // 특정 카드로 인한 능력치 퍼센트 감소  
    }

    public enum eATTACHMENT
    {
        LIGHT,
        COLLIDER,
        MAX
    };

    public enum eSTADIUM_SKIN
    {
        eDEFAULT,
        eDOME,
        eFIRE,
        eRAIN,
        eSNOW,
        eUV
    }

    /// <summary>
    /// Columns 0 to 4, with E_MAX 5 as their count.
    /// </summary>
    public enum eLEAGUEGROUP_INFO
    {
        E_RESULT         = 0,
        E_INNING         ,   
        E_SCORE          ,
        E_TOTAL_SCORE_MY ,
        E_TOTAL_SCORE_AI ,
        E_MAX
    }

}
