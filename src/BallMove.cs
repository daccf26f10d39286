using UnityEngine;

public enum BALL_TYPE{ NONE, HIT, THROW_INF, THROW_OUTF, THROW_OUTF_FAST, THROW_TOSS, THROW_REPLAY, HOMERUN, HOLDRUN, PITCHING, CATCHING, HOMERUN_HIT };
public enum CARD3_TYPE{ LEVEL_UP, GREAD_UP, MAX };
public enum CARDHAVE_STATE{ NONE, HAVE, USE, NULL = NONE }
public enum BATTLEVS_STATE{ VSROOM_STATE, VSCOMPARE_STATE};
public enum BATTLEITEM_LIST{ ITEM_TYPE, SKILL_TYPE};
public enum BATTLEHISTORY_STATE{ ATTACK, DEFENCE};
/// <summary>
/// NONE is -1, so ERROR is 0 and SWING is 3.
/// </summary>
public enum CB_IMGEFFECT{ NONE = -1, ERROR, STEAL_L, STEAL_R, SWING };

public enum CBCHANGE_STATE { INIT, CHANGE, NOPLAYER }
// 이동
public enum CBMOVE_STATE { INIT, FORWARD, SETRUNNER, CHANGE }
// 점수변경
public enum CBRESULT_STATE { INIT, COUNT, EFFECT }

// 팝업
public enum CBPOPUP_STATE { NULL,CHANGE_PLAY, MAXLEVEL, RANDOMITEM }
// 룰렛
public enum CB_ROULETTE { NULL, INIT, TWEENMOVE, START, STOP, GETWAIT, GETITEM, END }
public enum CB_ITEM_TYPE { SPEEDUP, AUTOSKILL, NONSTOP, RANDOM }

/// <summary>
/// NONE is -1, so the first real item, COOLTIME20, is 0.
/// </summary>
public enum CB_ITEM_RANDOM { NONE = -1, COOLTIME20, COOLTIME50, RADERPOINT2, EXPERIENCE2 }
// 스킬
public enum CB_SKILLEFFECT { NULL, INIT, START, SOUND1, SOUND2, END }
public enum CUTANI_STATE { NULL, INIT, START, ANIMATION, ANIMATION_CHECK, END }
public enum CB_TEAMEFFECT { NULL , INIT, START, END }
/// <summary>
/// HOMERUN and ATTACK are challenge stage kinds (nType 3 and 5, as ChallengePopup tests them).
/// </summary>
public enum CHALLENGETYPE { WORLD, WORLDINFO, STAGE, STAGEINFO, START, HOMERUN = 3, ATTACK = 5 }
public enum CB_SETEFFECT { NULL, INIT, START, END }
/// <summary>
/// Values follow position, so inserting or removing a sound shifts every later one. SOUND_MAX must
/// stay the last clip, as the count; the names after it are not clips.
/// </summary>
public enum CM_SOUND
	{
		BGM08,
		BGM09,
		BGM10,
		BGM11,
		BGM12,
		BGM_BATTLE,
		BGM_FEVER,
		BGM_HOMERUN,
		BGM_HOMERUN2,
		BGM_MAIN,
		BGM_TITLE,
		BGM_VS,
		env_doosan1,
		env_doosan2,
		env_doosan3,
		env_hanhwa1,
		env_hanhwa2,
		env_hanhwa3,
		env_kia1,
		env_kia2,
		env_kia3,
		env_lg1,
		env_lg2,
		env_lg3,
		env_lotte1,
		env_lotte2,
		env_lotte3,
		env_nexen1,
		env_nexen2,
		env_samsung1,
		env_samsung2,
		env_samsung3,
		env_sk1,
		env_sk2,
		env_sk3,
		env_nc1,
		env_nc2,
		env_nc3,
		env_nc4,
		EFF01,
		EFF01A,
		EFF01B,
		EFF02,
		EFF02A,
		EFF02B,
		EFF03,
		EFF03_A,
		EFF04,
		EFF05,
		EFF06,
		EFF07,
		EFF08,
		EFF09,
		EFF10,
		EFF11,
		EFF12,
		EFF13,
		EFF14,
		EFF15,
		EFF16,
		EFF18,
		EFF19,
		EFF20,
		EFF21,
		EFF22,
		EFF23,
		EFF24,
		EFF25,
		EFF26,
		EFF27,
		EFF30,
		EFF101,
		EFF102,
		EFF106,
		EFF107,
		EFF108,
		EFF109,
		EFF110,
		EFF111,
		EFF112,
		EFF113,
		EFF116,
		EFF117,
		EFF120,
		EFF121,
		MEFF02,
		MEFF04,
		MEFF05,
		MEFF06,
		MEFF07,
		MEFF08,
		MEFF09,
		MEFF11,
		MEFF12,
		MEFF13,
		MEFF14,
		MEFF16,
		MEFF17,
		MEFF19,
		MEFF20,
		MEFF21,
		MEFF22,
		MEFF23,
		MEFF24,
		MEFF25,
		MEFF27,
		MEFF_2_01,
		MEFF_2_05,
		MEFF_2_06,
		MEFF_2_07,
		MEFF_2_08,
		MEFF_2_17,
		MEFF_2_18,
		MEFF_2_19,
		MEFF_2_20,
		MEFF_2_21,
		MEFF_2_22,
		MEFF_2_23,
		MEFF_2_24,
		MEFF_2_25,
		MEFF_2_26,
		MEFF_2_27,
		REF101,
		REF102,
		REF103,
		REF104,
		REF201,
		REF202,
		REF203,
		REF204,
		REF301,
		REF302,
		REF303,
		REF304,
		REF401,
		REF402,
		REF403,
		REF404,
		shout01,
		shout02,
		shout03,
		shout04,
		shout05,
		shout06,
		shout07,
		shout08,
		shout09,
		shout10,
		shout11,
		emoticon01,
		emoticon02,
		emoticon03,
		emoticon04,
		emoticon05,
		emoticon06,
		emoticon07,
		emoticon08,
		emoticon09,
		emoticon10,
		emoticonPanel01,
		emoticonPanel02,
		env_brother,
		env_eda5,
		env_lamigo,
		env_lion,
		SOUND_MAX,

		Max = SOUND_MAX,
		// Cheer voices Play_Cheer loads by file number (the mgvoice 41xx series), not clips.
		MCHEER01 = 4101,
		MCHEER02 = 4102,
		MCHEER07 = 4107,
	};
public enum DOWNLOAD_STATE { FENRETO_LOGO, INIT, CHECK_D0WN}
/// <summary>
/// POPUP_HELP0 to POPUP_HELP8 are 0 to 8, and CHEER_HELP1 is 9.
/// </summary>
public enum HELP_STATE { POPUP_HELP0 = 0, POPUP_HELP1, POPUP_HELP2, POPUP_HELP3, POPUP_HELP4, POPUP_HELP5, POPUP_HELP6, POPUP_HELP7, POPUP_HELP8, CHEER_HELP1, }
/// <summary>
/// MONEY is the acquire code of a bought card, the value eITEM_ACQUIRE.MONEY has.
/// </summary>
public enum E_CHATACQUIRE { ROOM_CHAT, ALL_CHAT, CHECK_CHAT, MONEY = 7 }
/// <summary>
/// Takes no arguments and returns nothing, so a callback gets no result data.
/// </summary>
public delegate void BpCDNRecallFunction();
