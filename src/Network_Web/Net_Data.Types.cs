using System;
using System.Collections.Generic;
using UnityEngine;
using Data_Base;

namespace Network_Web
{
	public partial class Net_Data
	{
		public enum eSendParam { Team_Score = 4, Rival_Score = 5 }

		/// <summary>Which of the league formulas the player has bought, and in which inventory slot.</summary>
		public struct FormulaBuyInfo
		{
			public int playerIndex;
			public int inventoryIndex;
		}

		public struct FormulaSaleInfo
		{
			public int playerIndex;
			public int discountPercent;
			public int discountCharge;
		}

		/// <summary>A friend who can be asked for help in the home-run mode.</summary>
		public struct HR_HELP_LIST
		{
			public long serial_idx;
			public string game_nick;
			public string kakao_id;
			public string kakao_url;
			public int social;

			public void Clear()
			{
				serial_idx = -1;
				game_nick = string.Empty;
				kakao_id = string.Empty;
				kakao_url = string.Empty;
				social = 0;
			}
		}

		/// <summary>One card battle of the attack or defence history.</summary>
		public struct ST_CARD_BATTLE_HISTORY
		{
			public int nIndex;
			public int result;
			public int changegold;
			public string battletime;
			public string otherName;
			public int otherTeamIdx;
			public int team;
			public string profileurl;
			public int TeamLineup;
		}

		/// <summary>A chat tip, by its place in the tip list.</summary>
		public struct ST_CHAT_MSG_DATA
		{
			public int nIndex;
			public string strText;

			public ST_CHAT_MSG_DATA(int nIndex, string strText)
			{
				this.nIndex = nIndex;
				this.strText = strText;
			}
		}

		public struct ST_CROSS_PROMOTION
		{
			public int nIndex;
			public int nType;
			public int nTarget;
			public long nTime;

			public void Clear()
			{
				nIndex = 0;
				nType = 0;
				nTarget = 0;
				nTime = 0;
			}
		}

		/// <summary>
		/// One piece of equipment the player owns, with the table data (m_stAllEquipList) copied in
		/// for the screens.
		/// </summary>
		public struct ST_EQUIP_HAVE_LIST
		{
			public int nSerial;
			public int nIndex;
			public int nParts;
			public int nLevel;
			public int nWear;
			public int nResource;
			public int nGrade;
			public int nDataIndex;
			public string strName;
			public int nAddAbility;
			public int nAddAbilityType;
			public int nAddGrade;

			public void Clear()
			{
				nSerial = 0;
				nIndex = 0;
				nParts = 0;
				nLevel = 0;
				nWear = 0;
				nResource = 0;
				nGrade = 0;
				nDataIndex = -1;
				strName = string.Empty;
				nAddAbility = 0;
				nAddAbilityType = 0;
				nAddGrade = 0;
			}

			/// <summary>Starts a received entry from nothing before its fields are read.</summary>
			public void SecureVer_init()
			{
				Clear();
			}
		}

		/// <summary>An event collection of the card book: the cards to gather and its reward.</summary>
		public struct ST_EVENTBOOKLIST
		{
			public int severIdx;
			public string name;
			public string desc;
			public string desc_sub;
			public int team;
			public int sort;
			public int[] type;
			public int[] card_num;
			public int reward_type;
			public int reward_value;
			public int reward_count;
		}

		public struct ST_EVENT_BUFF_TEXTDATA
		{
			public int nIndex;
			public string strName;
			public string strDesc;
			public string strIconName;

			public void Clear()
			{
				nIndex = 0;
				strName = string.Empty;
				strDesc = string.Empty;
				strIconName = string.Empty;
			}
		}

		/// <summary>A player this client has asked to be friends with.</summary>
		public struct ST_GAME_REQ_FRIEND
		{
			public int idx;
		}

		public struct stATTENDANCEREWARDLIST
		{
			public int nDay;
			public int nType;
			public int nValue;
			public int nCnt;
		}

		/// <summary>A friend who has reached a stage of the challenge mode.</summary>
		public struct stCHALLENGE_FRIEND_LIST
		{
			public int nStage;
			public string strName;
			public string strURL;
		}

		/// <summary>An event popup of the lobby, or the buff event made in EventBuff.</summary>
		public struct stEVENT_DATA
		{
			public int index;
			public int eType;
			public int resources;
			public int aType;
			public int buttonType;
			public int directType;
			public int ActiveType;
			public int buyActiveType;
			public int buyType;
			public int buyTab;
			public int buyIndex;
			public int time;
			public bool bFlag;
			public bool bClose;
			public bool bOpenExit;

			public void Clear()
			{
				index = 0;
				eType = 0;
				resources = 0;
				aType = 0;
				buttonType = 0;
				directType = 0;
				ActiveType = 0;
				buyActiveType = 0;
				buyType = 0;
				buyTab = 0;
				buyIndex = -1;
				time = 0;
				bFlag = false;
				bClose = false;
				bOpenExit = false;
			}
		}

		/// <summary>A friend's batter to borrow in the home-run mode.</summary>
		public struct stHOMERUN_FRIEND
		{
			public int nUserIndex;
			public string strGameName;
			public string strURL;
			public int nType;
			public int nPlayerIndex;
			public int nPlayerLevel;
			public int nTime;
			public int nUseTime;
			public bool bUse;
			public float fTotal;
		}

		/// <summary>A home-run shop item or uniform: its prices, effects and buy conditions.</summary>
		public struct stHOMERUN_ITEM
		{
			public int nIndex;
			public string strName;
			public string strDesc;
			public int nPrice1;
			public int nPriceType1;
			public int nPrice2;
			public int nPriceType2;
			public int nValueType1;
			public int nValue1;
			public int nValueType2;
			public int nValue2;
			public int nBuyType;
			public int nBuyCount;
			public int nShowValue;
		}

		/// <summary>A player of the league tables (all players, or friends only).</summary>
		public struct stLEAGUE_FRIEND_LIST
		{
			public int nIndex;
			public string strName;
			public string strURL;
			public string sKakaoid;
			public bool bKakao;
			public int nTeam;
			public int nGrade;
			public int nScore;
			public int ncWin;
			public int nLineup;
			public int nLineupPoint;
		}

		/// <summary>One card slot of the card mix screen.</summary>
		public struct stMIX_DATA
		{
			public GameObject card;
			public long serial_idx;
			public int index;
			public int type;
			public int grade;
			public int level;
			public bool bEquip;

			public void Clear()
			{
				card = null;
				serial_idx = 0;
				index = 0;
				type = 0;
				grade = 0;
				level = 0;
				bEquip = false;
			}
		}

		public struct stPOPUP_INFO
		{
			public int nIndex;
			public string strTitle;
			public string strDesc;

			public void Clear()
			{
				nIndex = 0;
				strTitle = string.Empty;
				strDesc = string.Empty;
			}
		}

		public struct stBONUS_CARD_DATA
		{
			public int index;
			public string desc;
		}

		/// <summary>An item that can be bought before a card battle.</summary>
		public struct stCB_ITEM
		{
			public string itemname;
			public int itemprice;
			public int itempricetype;
		}

		public struct stGAME_REWARD
		{
			public int nIndex;
			public int value;
		}

		/// <summary>The lucky roulette: its slots' rewards, the gold for each ball and the reset price.</summary>
		public struct stLUCKY_ROULETTE
		{
			public int luckyBallCount;
			public int[] type;
			public int[] index;
			public int[] count;
			public int[] gunyReward;
			public int StartState;
			public int StartCash;
			public int resetCash;
			public int resetCashType;
		}

		/// <summary>What one turn of the lucky roulette gave.</summary>
		public struct stLUCKY_ROULETTE_USE
		{
			public int type;
			public int index;
			public int count;
			public long serial;
			public int maxCount;
			public int luckyBallCount;
		}

		/// <summary>A free player that comes back after a wait in the shop.</summary>
		public struct stPREE_BUY_DATA
		{
			public int PreeBuyIndex;
			public int PreeBuySendIndex;
			public int nBundle;
			public float PreeBuyStartTime;
			public float PreeBuyActionTime;
			public float PreeBuyDelayTime;
		}

		/// <summary>The month's attendance: days checked and the reward for a full month.</summary>
		public struct stATTENDANCE
		{
			public int nCnt;
			public int nPrevMonth;
			public int nNextMonth;
			public bool bLast;
			public bool bReset;
			public int nClearReward_type;
			public int nClearReward_Idx;
			public int nClearRewrad_Cnt;

			public void Clear()
			{
				nCnt = 0;
				nPrevMonth = 0;
				nNextMonth = 0;
				bLast = false;
				bReset = false;
				nClearReward_type = 0;
				nClearReward_Idx = 0;
				nClearRewrad_Cnt = 0;
			}
		}

		public struct stCHALLENGE_MODE_DETAIL_INFO
		{
			public int nCurStage;
			public int nStageMax;
		}

		public struct stCHALLENGE_STAGE
		{
			public int nStage;
			public int nStarCount;
			public int[] nReward;
		}

		/// <summary>A world of the challenge mode: its stages, open days and entry grade.</summary>
		public struct stCHALLENGE_WORLD
		{
			public int nWorldIndex;
			public string nWorldName;
			public string nWorldSub;
			public int nWorldCount;
			public int nWorldStar;
			public int nCurrentStage;
			public int nGameMode;
			public int nDay;
			public int nOpenGrade;
			public int nChanceCount;
			public int nMaxChanceCount;
		}

		/// <summary>Which version of the chat tip texts the client holds and the server has.</summary>
		public struct stCHAT_MSG_INFO
		{
			public int nType;
			public int nLocalVer;
			public int nServerVer;

			public void Clear()
			{
				nType = 0;
				nLocalVer = 0;
				nServerVer = 0;
			}
		}

		/// <summary>The reward for clearing all daily, weekly or monthly missions.</summary>
		public struct stCLEAR_MI_DATA
		{
			public int nType;
			public int nIdx;
			public int nCnt;
		}

		public struct stEVENT_BUFF
		{
			public int nType;
			public int nRemainedTime;
			public float fTime;
			public int nValue1;
			public int nValue2;
		}

		/// <summary>A special offer of the "for you" popup and the rewards it holds.</summary>
		public struct stEVENT_INFO
		{
			public int index;
			public int[] rewardType;
			public int[] rewardIndex;
		}

		public struct stGOLDEN_GLOVE
		{
			public int nType;
			public int nIndex;
			public int nCnt;
			public long serial_idx;
		}

		/// <summary>The golden glove ranking of one position, best first.</summary>
		public struct stGOLDEN_GLOVE_RANK
		{
			public stGOLDEN_GLOVE_RANK_DATA[] rank;
		}

		private static stGOLDEN_GLOVE_RANK[] NoGoldenGloveRank()
		{
			stGOLDEN_GLOVE_RANK[] ranks = new stGOLDEN_GLOVE_RANK[10];
			for (int i = 0; i < ranks.Length; i++)
			{
				ranks[i].rank = new stGOLDEN_GLOVE_RANK_DATA[3];
				for (int j = 0; j < ranks[i].rank.Length; j++)
					ranks[i].rank[j].nTeam = -1;
			}
			return ranks;
		}

		/// <summary>
		/// The season's golden glove ranking from the league teams' season records (block 2 of
		/// m_Record, the block RecordRank reads): batters 0-4 by home runs, average, hits, runs
		/// batted in and steals, pitchers 5-9 by wins, ERA, strikeouts, holds and saves. Average
		/// (1) and ERA (6) go into value2, the decimals the popup shows; the lowest ERA wins among
		/// the pitchers who got an out.
		/// </summary>
		public void SetGoldenGloveRank()
		{
			stGOLDEN_GLOVE_RANK[] ranks = NoGoldenGloveRank();
			TeamInfo[] teams = PlayerData.GetInstance().m_LeagueTeam;
			for (int award = 0; award < ranks.Length; award++)
			{
				List<stGOLDEN_GLOVE_RANK_DATA> list = new List<stGOLDEN_GLOVE_RANK_DATA>();
				for (int t = 0; t < teams.Length; t++)
				{
					if (teams[t] == null)
						continue;
					int count = award < 5 ? teams[t].m_tblBI.Length : teams[t].m_tblPI.Length;
					for (int s = 0; s < count; s++)
					{
						stGOLDEN_GLOVE_RANK_DATA st = new stGOLDEN_GLOVE_RANK_DATA();
						st.nTeam = t;
						st.team_slot_index = s;
						if (award < 5)
						{
							BatterInfo bat = teams[t].m_tblBI[s];
							if (bat == null)
								continue;
							st.nIndex = bat.Index;
							switch (award)
							{
							case 0: st.value = bat.Get_Record(EnumList.BAT_RECORD.HR, 2); break;
							case 1: st.value2 = bat.Get_RecordAVG(2); break;
							case 2: st.value = bat.Get_RecordHIT(2); break;
							case 3: st.value = bat.Get_Record(EnumList.BAT_RECORD.RBI, 2); break;
							case 4: st.value = bat.Get_Record(EnumList.BAT_RECORD.SB, 2); break;
							}
						}
						else
						{
							PitcherInfo pit = teams[t].m_tblPI[s];
							if (pit == null)
								continue;
							st.nIndex = pit.Index;
							switch (award)
							{
							case 5: st.value = pit.Get_Record(EnumList.PIT_RECORD.W, 2); break;
							case 6: st.value = pit.Get_Record(EnumList.PIT_RECORD.O, 2); st.value2 = pit.Get_RecordERA(2); break;
							case 7: st.value = pit.Get_Record(EnumList.PIT_RECORD.K, 2); break;
							case 8: st.value = pit.Get_Record(EnumList.PIT_RECORD.HLD, 2); break;
							case 9: st.value = pit.Get_Record(EnumList.PIT_RECORD.SV, 2); break;
							}
						}
						if (award != 1 && award != 6)
							st.value2 = st.value;
						list.Add(st);
					}
				}
				int ranked = award;
				list.Sort(delegate(stGOLDEN_GLOVE_RANK_DATA a, stGOLDEN_GLOVE_RANK_DATA b)
				{
					int c;
					if (ranked == 6)
					{
						c = (b.value > 0).CompareTo(a.value > 0);
						if (c == 0) c = a.value2.CompareTo(b.value2);
					}
					else
						c = b.value2.CompareTo(a.value2);
					if (c == 0) c = a.nTeam.CompareTo(b.nTeam);
					return c != 0 ? c : a.team_slot_index.CompareTo(b.team_slot_index);
				});
				for (int r = 0; r < ranks[award].rank.Length && r < list.Count; r++)
					ranks[award].rank[r] = list[r];
			}
			m_stGoldenGloveRank = ranks;
		}

		public struct stGOLDEN_GLOVE_RANK_DATA
		{
			public int nTeam;
			public int team_slot_index;
			public int nIndex;
			public int value;
			public float value2;
		}

		/// <summary>A home-run uniform or equipment the player owns and whether it is worn.</summary>
		public struct stHOMERUN_EQUIPMENT_INFO
		{
			public int iIndex;
			public int iType;
			public int iInstall;
		}

		public struct stHOMERUN_GAME_INFO
		{
			public int[] batterLevel;
			public int weather;
			public int randomItem;
			public int score;
			public int battleScore;
			public string friend;
		}

		/// <summary>The league the player is in: grade, time left and its tables.</summary>
		public class stLEAGUE_INFO
		{
			public int nGrade;
			public int nTime;
			public int nFull;
			public int nState;
			public List<stLEAGUE_FRIEND_LIST> stLeagueList = new List<stLEAGUE_FRIEND_LIST>();
			public List<stLEAGUE_FRIEND_LIST> stLeagueFriendList = new List<stLEAGUE_FRIEND_LIST>();
		}

		/// <summary>Where the last league ended and what it gave.</summary>
		public struct stLEAGUE_REWARD
		{
			public int nRank;
			public int nGrade;
			public int nMaxPlayer;
			public int nScore;
			public int nType1;
			public int nValue1;
			public int nCount1;
		}

		/// <summary>One card moved in a line-up change: its serial and the slot it goes to.</summary>
		public struct stLINEUP_CHANGE
		{
			public long nLineUpSerial;
			public int nLineUpSlot;
			public int nLineUpPosition;
			public int nLineUpStarting;

			public void Clear()
			{
				nLineUpSerial = 0;
				nLineUpSlot = -1;
				nLineUpPosition = 0;
				nLineUpStarting = 0;
			}
		}

		public struct stMIDDLE_PURPOSE_INFO
		{
			public int nCnt;
			public int nInning;
		}

		public struct stMIDDLE_PURPOSE_REWARD
		{
			public int[] nRewardType;
			public int[] nRewardIndex;
			public int[] nRewardCnt;
			public long[] nRewardSeridx;
		}

		/// <summary>The formula item to use and, for each of its five ingredients, the card given.</summary>
		public struct stMIX_ITEM_DATA
		{
			public int item_idx;
			public stMIX_ITEM[] data;

			public void Clear()
			{
				item_idx = 0;
				data = new stMIX_ITEM[5];
				for (int i = 0; i < data.Length; i++)
				{
					data[i].type = -1;
				}
			}
		}

		public struct stMIX_ITEM
		{
			public int type;
			public long serial;
		}

		/// <summary>The notices the LOGIN reply brought; nMax of them are in stNotice.</summary>
		public struct stNOTICE_LIST
		{
			public int nMax;
			public Database.ST_NOTICE[] stNotice;
		}

		public struct stSTADIUM_MAR
		{
			public int nlevel;
		}

		public struct stCARD_BUY
		{
			public int nCntRecvCard;
		}

		/// <summary>A player of the scout report and whether it is scouted yet.</summary>
		public struct stSCOUT_REPORT_INFO
		{
			public int nPlayerType;
			public int nPlayerIdx;
			public int nScoutCheck;
			public int nPrice;
			public int nPriceType;
		}

		public struct stSEVEN_DAYS
		{
			public int nDay;
			public int nIndex;
		}

		/// <summary>Equipment on sale in the shop, with its prices by bundle.</summary>
		public struct stSHOP_EQUIP_DATA
		{
			public int nIndex;
			public string strName;
			public string strDesc;
			public int nIcon;
			public int nGrade;
			public int nPriceType;
			public int[] nPrice;
			public int[] nCount;
			public int nEvent;
			public int[] nEventPrice;
			public int nSalePur;
		}

		/// <summary>Today's player in the shop and the seconds until the next one.</summary>
		public struct stTODAY_PLAYER_INFO
		{
			public int nType;
			public int nIdx;
			public int nPrice;
			public int nPriceType;
			public float nTime;
		}

		/// <summary>The player's grades and scores in each game mode.</summary>
		public struct stGAME_MODE_INFO
		{
			public int battle_grade;
			public int battle_score;
			public int hr_single_grade;
			public int hr_single_score;
			public int hr_pvp_grade;
			public int hr_pvp_score;
			public int hr_pvp_cwin;
			public int chall_star;
		}

		public struct stPVP_GAME_INFO
		{
			public int nLeague_Win;
			public int nLeague_Draw;
			public int nLeague_Lose;
			public int nHomerun_Win;
			public int nHomerun_Lose;
		}

		/// <summary>
		/// Who is logged in and from what: sent at the head of every request (WritePublicPacket) and
		/// read by the screens that show the player's own profile.
		/// </summary>
		public struct stLOGIN_DATA
		{
			public int sns_id;
			public string sns_idx;
			public string profile_url;
			public string channel_id;
			public string device_id;
			public string app_version;
			public int carrier_id;

			public void Clear()
			{
				sns_id = 0;
				sns_idx = string.Empty;
				profile_url = string.Empty;
				channel_id = string.Empty;
				device_id = SystemInfo.deviceUniqueIdentifier;
				app_version = BpSystem.BpSystemManager.GetInstance().GetAndroidVersionCode().ToString();
				carrier_id = (int)Game_Setting.Get_Market_type();
			}

			/// <summary>Takes the id, picture and channel of the signed-in social account.</summary>
			public void SetKakaoID()
			{
				SeldeTraAccount.SeldeTraAccountUserInfo pMe = SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo;
				if (pMe == null)
				{
					return;
				}
				sns_idx = pMe.ID;
				profile_url = pMe.ImageURL;
				channel_id = pMe.ChannelID;
			}
		}

		public int[] OneDayChallenge_RewardType = new int[0];
		public int[] OneDayChallenge_RewardValue = new int[0];
		public int[] OneDayChallenge_RewardCount = new int[0];
		public int[] formulaInfo = new int[0];
		public FormulaBuyInfo[] myFormulaBuyInfo = null;
		public FormulaSaleInfo[] saleFormulaInfo = new FormulaSaleInfo[0];
		public bool[] m_bCardNewIcon = new bool[3];
		public bool[] m_bNewIcon_HaveItem = new bool[3];
		public bool[] m_bNewIcon_Mission = new bool[4];
		public bool[] m_bChallengeComp = new bool[3];
		public int[] m_nGameEndRewardExp = new int[13];
		public int[] m_nGameEndRewardPoint = new int[11];
		public int[] m_nGameEndRaderPoint = new int[2];
		public int[] m_MaxLevelInfo = new int[2] { -1, 0 };
		public int[] m_nMissionIndex = new int[10];
		public int[] m_nHomerunEquipBuy = new int[2];
		public int[] m_nGameRewardIndex = new int[4];
		public int[] m_nGameRewardType = new int[4];
		public string[] m_staSingleItemName = new string[10];
		public string[] m_staSingleItemDesc = new string[10];
		public int[] m_staSingleItemPrice = new int[10];
		public int[] m_staSingleItemPriceType = new int[10];
		public string[] m_strInApp = new string[0];
		public string[] m_strLineUpPlayer = new string[2];
		public string[] m_strLineUpCoach = new string[1];
		public string[] m_strLineUpCheer = new string[1];
		public string[] m_sendparam = new string[20];
		public int[] m_stHomerunFriendUse = new int[0];
		public List<int> m_nGiftIdx = new List<int>();
		public List<int> m_nWeeklyMissionIndex = new List<int>();
		public List<int> m_nMonthlyMissionIndex = new List<int>();

		public List<ST_GIFT_INFO> m_RecvGiftList = new List<ST_GIFT_INFO>();
		public List<ST_GIFT_INFO> m_RecvRewardList = new List<ST_GIFT_INFO>();
		public List<ST_GIFT_INFO> m_KakaoGiftList = new List<ST_GIFT_INFO>();
		public List<stBONUS_CARD_DATA> m_Bonus_Card_Data = new List<stBONUS_CARD_DATA>();
		public List<stCB_ITEM> m_CBNorItemList = new List<stCB_ITEM>();
		public List<stCB_ITEM> m_CBRandomItemList = new List<stCB_ITEM>();
		public List<stCHALLENGE_FRIEND_LIST> m_ChallengeFriend = new List<stCHALLENGE_FRIEND_LIST>();
		public List<stGAME_REWARD> m_GameRewardList = new List<stGAME_REWARD>();
		public stLUCKY_ROULETTE m_LuckyRoulette;
		public stLUCKY_ROULETTE_USE m_LuckyRouletteUse;
		public List<stPREE_BUY_DATA> m_PreeBuyData = new List<stPREE_BUY_DATA>();
		public List<stLEAGUE_FRIEND_LIST> m_RandomBattleList = new List<stLEAGUE_FRIEND_LIST>();
		public List<stLEAGUE_FRIEND_LIST> m_RandomHomerunList = new List<stLEAGUE_FRIEND_LIST>();
		public stATTENDANCE m_stAttendance;
		public List<stATTENDANCEREWARDLIST> m_stAttendanceReward = new List<stATTENDANCEREWARDLIST>();
		public stCHALLENGE_MODE_DETAIL_INFO m_stChallengeModeDetailInfo;
		public List<stCHALLENGE_STAGE> m_stChallengeStage = new List<stCHALLENGE_STAGE>();
		public List<PlayerData.stCHALLENGE_STAR_REWARD> m_stChallengeStarRewards = new List<PlayerData.stCHALLENGE_STAR_REWARD>();
		public List<stCHALLENGE_WORLD> m_stChallengeWorld = new List<stCHALLENGE_WORLD>();
		public List<ST_CHAT_MSG_DATA> m_stChatMsgData = new List<ST_CHAT_MSG_DATA>();
		public stCHAT_MSG_INFO m_stChatMsgInfo;
		public stCLEAR_MI_DATA m_stClearMI_Data;
		public stCLEAR_MI_DATA m_stWeeklyClearMI_Data;
		public stCLEAR_MI_DATA m_stMonthlyClearMI_Data;
		public List<ST_GAME_REQ_FRIEND> m_stClientFriendReqList = null;
		public List<ST_CROSS_PROMOTION> m_stCrossPromotion = new List<ST_CROSS_PROMOTION>();
		public List<ST_EQUIP_HAVE_LIST> m_stEquipHaveList = new List<ST_EQUIP_HAVE_LIST>();
		public List<stSHOP_EQUIP_DATA> m_stEquipShopList = new List<stSHOP_EQUIP_DATA>();
		public List<stSHOP_EQUIP_DATA> m_stShopEquipData = new List<stSHOP_EQUIP_DATA>();
		public List<ST_EVENTBOOKLIST> m_stEventBookList = new List<ST_EVENTBOOKLIST>();
		public List<stEVENT_BUFF> m_stEventBuffList = new List<stEVENT_BUFF>();
		public List<ST_EVENT_BUFF_TEXTDATA> m_stEventBuffTextDataList = new List<ST_EVENT_BUFF_TEXTDATA>();
		public List<stEVENT_DATA> m_stEventPopup = new List<stEVENT_DATA>();
		public List<stEVENT_INFO> m_stEvent_Info = new List<stEVENT_INFO>();
		public List<stGOLDEN_GLOVE> m_stGoldenGlove = new List<stGOLDEN_GLOVE>();
		/// <summary>The ten awards' rankings (batters 0-4, pitchers 5-9), three places each; no team (-1) holds a place until the season's ranking is made.</summary>
		public stGOLDEN_GLOVE_RANK[] m_stGoldenGloveRank = NoGoldenGloveRank();
		public List<HR_HELP_LIST> m_stHR_Help_List = new List<HR_HELP_LIST>();
		public stHOMERUN_EQUIPMENT_INFO[] m_stHomerunEquipmentinfo = new stHOMERUN_EQUIPMENT_INFO[0];
		public List<stHOMERUN_FRIEND> m_stHomerunFriend = new List<stHOMERUN_FRIEND>();
		public stHOMERUN_GAME_INFO m_stHomerunGameInfo;
		public List<stHOMERUN_ITEM> m_stHomerunItem = new List<stHOMERUN_ITEM>();
		public List<stHOMERUN_ITEM> m_stHomerunUniform = new List<stHOMERUN_ITEM>();
		public stLEAGUE_INFO m_stLeagueInfo = new stLEAGUE_INFO();
		public stLEAGUE_REWARD m_stLeagueReward;
		public stLINEUP_CHANGE m_stLineUpChange1;
		public stLINEUP_CHANGE m_stLineUpChange2;
		public stMIDDLE_PURPOSE_INFO m_stMiddlePurposeInfo;
		public stMIDDLE_PURPOSE_REWARD m_stMiddlePurposeReward;
		public stMIX_DATA[] m_stMixCardInfo = new stMIX_DATA[10];
		public stMIX_ITEM_DATA m_stMixItemData;
		public stPOPUP_INFO[] m_stPopupInfo = new stPOPUP_INFO[0];
		public stNOTICE_LIST m_stRecv_NoticeList;
		public stSTADIUM_MAR m_stRecv_StadiumMar;
		public List<ST_CARD_BATTLE_HISTORY> m_stRecv_atkhistory = new List<ST_CARD_BATTLE_HISTORY>();
		public List<ST_CARD_BATTLE_HISTORY> m_stRecv_dfshistory = new List<ST_CARD_BATTLE_HISTORY>();
		public stCARD_BUY m_stRecv_cardBuy;
		public List<stSCOUT_REPORT_INFO> m_stScoutReportInfo = new List<stSCOUT_REPORT_INFO>();
		public List<stSEVEN_DAYS> m_stSevenDaysList = new List<stSEVEN_DAYS>();
		public List<int> m_stSingleScheduleData = new List<int>();
		public stTODAY_PLAYER_INFO m_stTodayPlayerInfo;
		public stGAME_MODE_INFO stGetUseGameModeInfo;
		public stPVP_GAME_INFO stPvPGameInfo;
		public stLOGIN_DATA m_nLoginData;

		public GameObject webView = null;
		public BpWebView.BpWebViewUnit web = null;
		public GameObject popupInstance = null;
		public ClubInfo[] recvClubList = null;
		public ClubInfo[] recvRequestList = null;
		public ClubInfo[] recvSearchList = null;
		public ClubInfo[] recvJoinList = null;
		public ClubInfo recvOtherClubInfo = null;
	}
}
