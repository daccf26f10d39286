/*
 * Two sets of client team indexes. Each has NONE = -1 placed below a run of explicit values
 * starting at 0, and a MAX one past the last value, so MAX counts the real teams: 24 in the first
 * set and 19 in the second.
 */
using UnityEngine;

namespace EnumList
{
	public enum eTEAM_CLIENT_INDEX
	{
		/// <summary>
		/// NONE is -1, so a loop from 0 up to MAX never reaches it.
		/// </summary>
		eTEAM_CLIENT_INDEX_NONE = -1,
		eTEAM_CLIENT_INDEX_SAMSUNG = 0,
		eTEAM_CLIENT_INDEX_DOOSAN = 1,
		eTEAM_CLIENT_INDEX_KIA = 2,
		eTEAM_CLIENT_INDEX_SK = 3,
		eTEAM_CLIENT_INDEX_LG = 4,
		eTEAM_CLIENT_INDEX_HANHWA = 5,
		eTEAM_CLIENT_INDEX_LOTTE = 6,
		eTEAM_CLIENT_INDEX_NEXEN = 7,
		eTEAM_CLIENT_INDEX_NC = 8,
		eTEAM_CLIENT_INDEX_HYUNDAI = 9,
		eTEAM_CLIENT_INDEX_HAETAE = 10,
		eTEAM_CLIENT_INDEX_BINGGRAE = 11,
		eTEAM_CLIENT_INDEX_MBC = 12,
		eTEAM_CLIENT_INDEX_TAEPUNGYANG = 13,
		eTEAM_CLIENT_INDEX_SSANGBANGWOOL = 14,
		eTEAM_CLIENT_INDEX_OB = 15,
		eTEAM_CLIENT_INDEX_CHUNGBO = 16,
		eTEAM_CLIENT_INDEX_SAMMI = 17,
		eTEAM_CLIENT_INDEX_NATIONAL = 18,
		eTEAM_CLIENT_INDEX_WORLD = 19,
		eTEAM_CLIENT_INDEX_ASIA = 20,
		eTEAM_CLIENT_INDEX_INTEGRATION = 21,
		eTEAM_CLIENT_INDEX_EAST = 22,
		eTEAM_CLIENT_INDEX_WEST = 23,
		eTEAM_CLIENT_INDEX_MAX = 24,
	}

	public enum eTEAM_CLIENT_INDEX_TW
	{
		eTEAM_CLIENT_INDEX_TW_NONE = -1,
		eTEAM_CLIENT_INDEX_TW_CBE = 0,
		eTEAM_CLIENT_INDEX_TW_UPSL = 1,
		eTEAM_CLIENT_INDEX_TW_SBULLS = 2,
		eTEAM_CLIENT_INDEX_TW_LMONKEYS = 3,
		eTEAM_CLIENT_INDEX_TW_TW = 4,
		/// <summary>
		/// These three names lack the _TW_ part that the others carry, but they still take 5 to 7
		/// in this sequence.
		/// </summary>
		eTEAM_CLIENT_INDEX_05EDA = 5,
		eTEAM_CLIENT_INDEX_12LMONKEYS = 6,
		eTEAM_CLIENT_INDEX_10CBE = 7,
		eTEAM_CLIENT_INDEX_TW_LANEW = 8,
		eTEAM_CLIENT_INDEX_TW_MCOBRA = 9,
		eTEAM_CLIENT_INDEX_TW_CWHALES = 10,
		eTEAM_CLIENT_INDEX_TW_DTREX = 11,
		eTEAM_CLIENT_INDEX_TW_CHUNGTAI = 12,
		eTEAM_CLIENT_INDEX_TW_MTIGERS = 13,
		eTEAM_CLIENT_INDEX_TW_CTEAGLES = 14,
		eTEAM_CLIENT_INDEX_TW_TWWHITE = 15,
		eTEAM_CLIENT_INDEX_TW_TWHONG = 16,
		eTEAM_CLIENT_INDEX_TW_TWASIANTEAM = 17,
		eTEAM_CLIENT_INDEX_TW_WCDRAGONS = 18,
		/// <summary>
		/// MAX is 19, one past the last explicit value, 18.
		/// </summary>
		eTEAM_CLIENT_INDEX_TW_MAX = 19, 
	}
}
