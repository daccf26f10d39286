using System;
using System.Collections.Generic;
using UnityEngine;
using Data_Base;

namespace Network_Web
{
	/// <summary>
	/// The client's state from the game server: what the screens set before a request and what the
	/// reply parsers store for the screens to read back. One shared instance.
	/// </summary>
	public partial class Net_Data
	{
		private static Net_Data pInstance = null;

		public static Net_Data GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new Net_Data();
			}
			return pInstance;
		}

		public int achieveListSubPage;
		public int afterListShowpopup;
		public bool backToMainFromOtherMenu;
		public bool bNetCheck;
		public int changeClubInfoType;
		public string changeClubName = string.Empty;
		public string changeClubNotice = string.Empty;
		public int changeEmblemIndex;
		public int clubDonationCount;
		public int clubDonationIndex;
		public int clubDonationType;
		public int comment_level;
		public int dailyMissionRemainTime;
		public int directMenuType;
		public bool directMoveOhterMenu;
		public bool enableLobbyOther;
		public bool endWebResponse;
		public bool FirstLobbyCheck;
		public int formulaBuyIndex;
		public int formulaBuyRemainTime;
		public int formulaRemainCount;
		public int formulaResetCost;
		public int formulaResetCostType;
		public int formulaResetFullTime;
		public int initRewardPopupType;
		public int isInDailyEvent;
		public int isInMonthlyEvent;
		public int isInWeeklyEvent;
		public bool m_bAddExpCheck;
		public bool m_bBattle_leagueNewIcon;
		public bool m_bBattleVS;
		public bool m_bCard_Change_Flag;
		public bool m_bCash_Btn_Flag;
		public bool m_bChallengeStarRewardFlag;
		public bool m_bCreateTeamCheck;
		public bool m_bEventLogin;
		public bool m_bFriendAllSend;
		public bool m_bHaveWeb;
		public bool m_bHR_leagueNewIcon;
		public bool m_bInvitationButton;
		public bool m_bInvitationRewardBox;
		public bool m_bIsAchieveSave;
		public bool m_bLeagueSaveFlag;
		public bool m_bLeftPromotion;
		public bool m_bMail_Btn_Flag;
		public bool m_bMenu_Btn_Flag;
		public bool m_bNewIcon_Equipment;
		public bool m_bNewIcon_EvnetBook;
		public bool m_bNewIcon_FriendReq;
		public bool m_bNewIcon_Mail;
		public bool m_bNewIcon_StadiumExplore;
		public bool m_bOption_Btn_Flag;
		public bool m_bPriceCheck;
		public bool m_bQuickGame;
		public bool m_bRankingChange;
		public bool m_bResultRewardCheck;
		public bool m_bRoulette;
		public bool m_bSeason_leagueNewIcon;
		public bool m_bSevenDaysCheck;
		public int m_bStaffPage;
		public bool m_bSuccess;
		public bool m_bTeamNewIcon;
		public bool m_bTutorialBox;
		public int m_CardBattle_nSafety_code;
		public int m_Challenge_nSafety_code;
		public int m_Checking_HaveCount;
		public bool m_DailyChallengeGoHome;
		public int m_DailyChallengeMaxCount;
		public int m_DailyChallengePlayCount;
		public int m_EquipReBuy;
		public float m_fFailPer;
		public float m_fRemainCheckTime;
		public float m_fRemainDailyChallengeTime;
		public long m_LeagueInSave;
		public long m_LeagueOutSave;
		public long m_LockSerial;
		public bool m_LockState;
		public int m_LuckyBallGoCheck;
		public long m_MixItemSerial1 = -1;
		public long m_MixItemSerial2 = -1;
		public int m_nAchieveListNextSequence;
		public int m_nBattleMatchingIndex;
		public int m_nBeforStage;
		public int m_nBoast_Player_DelayTime;
		public int m_nBoast_Stadium_DelayTime;
		public int m_nBookIndex;
		public int m_nBookType;
		public int m_nBufTeam;
		public int m_nBuyWearEquipIndex;
		public int m_nCardBuyTutorial;
		public int m_nCardBuyType;
		public int m_nCardEnchantTutorial;
		public int m_nCardRepurchase;
		public int m_nCardUpgradePopupTab;
		public int m_nChallengeCur;
		public int m_nChallengeFirst;
		public int m_nChallengeWorldIdx;
		public int m_nChattingGetType;
		public int m_nCurrentGameCount;
		public int m_nEquipBuyWear;
		public int m_NetCB_nGetGold;
		public int m_NetCB_nLevelupResult;
		public int m_NetCB_nLevelupSkillindex;
		public int m_NetCB_nLoseCWinAvtive;
		public long m_NetCB_nLoseCWinPrice;
		public int m_NetCB_nLoseCWinPriceType;
		public int m_NetCB_nMyBattlePoint;
		public int m_NetCB_nMyContinueWin;
		public int m_NetCB_nMySkill = -1;
		public int m_NetCB_nMySkillType = -1;
		public int m_NetCB_nOtherSkill = -1;
		public int m_NetCB_nRefleshGold;
		public int m_nEventBoxKey;
		public int m_nEventBuyCheck;
		public int m_nExchangeCash;
		public int m_nExchangeKey;
		public int m_nExchangePrice;
		public int m_nFriend_Result;
		public int m_nFriendRequestUserIndex;
		public int m_nGameFrinedMax;
		public int m_nGameLoginState;
		public int m_nGameRewardItemCount;
		public long m_nGameRewardValue;
		public int m_nGoldenCnt;
		public int m_nGoldRouletteTicket;
		public int m_nGradeAndEvolutionType;
		public int m_nHaveEquipCnt;
		public int m_nHaveMixTap;
		public int m_nHelpAndBoastSend = -1;
		public int m_nHomerunLevel;
		public int m_nHomerunLevelPrice;
		public int m_nHomerunLevelType;
		public int m_nHR_Help_Reward_Cnt;
		public int m_nHR_Help_Reward_Type = -1;
		public int m_nInvitationCheck;
		public int m_nInvitationFail;
		public int m_nItemCnt;
		public int m_nItemIndx;
		public long m_nItemSerialIdx;
		public int m_nKakaoBlockFail;
		public int m_nKakaoBoastHelp;
		public int m_nKakaoDelayFail;
		public int m_nKakaoDeviceFail;
		public int m_nKakaoLeaveFail;
		public string m_nKakaoSendID = string.Empty;
		public int m_nKakaoSendLoop;
		public int m_nKakaoSendMax;
		public int m_nKakaoTodayFail;
		public int m_nLevelUpCheck;
		public float m_nLevelUpExp1;
		public float m_nLevelUpExp2;
		public long m_nLEvelUpExpReflashed;
		public int m_nLineUpChangeSlot1;
		public int m_nLineUpChangeSlot2;
		public bool m_nLineUpPos;
		public int m_nLineUpScene;
		public int m_nLineUpType;
		public int m_nMissionType;
		public int m_nMixCardCount;
		public int m_nNewIcon_Battle;
		public int m_nNewIcon_Challenge;
		public int m_nNewIcon_Homerun;
		public int m_nNewIcon_Single;
		public int m_nNextChallangeStarRewardIndexDB;
		public int m_nPackageActive;
		public int m_nPMBuyActive;
		public int m_nPricebuyTab;
		public int m_nPvPLeagueFlag;
		public int m_nRecv_OtherSeq;
		public float m_nRepurchasePur;
		public int m_nReqKakaoDayCnt;
		public int m_nReqKakaoTotalCheck;
		public int m_nReqKakaoTotalCnt;
		public int m_nScoutActive;
		public int m_nScoutReflashedPrice;
		public int m_nScoutReflashedPriceType;
		public int m_nScoutReportType;
		public int m_nScoutTime;
		public int m_nSearchFriend_ID;
		public int m_nSeasonResetActive;
		public int m_nSend_BuyBatIndex;
		public int m_nSend_icon;
		public int m_nSend_Index;
		public int m_nSend_Type;
		public int m_nSend_ValueIdx;
		public int m_nServerVersion;
		public bool m_nSevenDays_btn_open;
		public int m_nSevenDays_day;
		public int m_nSevenDays_flag;
		public bool m_nSevenDays_Login_Req;
		public int m_nSevenDays_reward;
		public int m_nShop_ChangeTeam;
		public int m_nShopBatEvnet;
		public int m_nShopCardEvnet;
		public int m_nShopEquipEvnet;
		public int m_nShopGoldEvnet;
		public int m_nShopItemEvnet;
		public int m_nShopMaguBallEvnet;
		public int m_nShopPackageEvnet;
		public int m_nSingleLevel;
		public int m_nSinglePopup;
		public int m_nSkipPrice;
		public int m_nSocialAllSend;
		public int m_nSocialGameSuccess;
		public int m_nSocialKakaoSuccess;
		public int m_nSocialSelect;
		public int m_nSocialSendMax;
		public long m_nTempSerialIdx;
		public int m_nTodayScout;
		public int m_nTodayWeather;
		public int m_nTutorialSaveType;
		public bool m_OpenEventPopup;
		public int m_Present_AccountIdx;
		public string m_Present_AccountNick = string.Empty;
		public bool m_QuickMenubNotice;
		public int m_receive_account_idx;
		public string m_RecvMsg = string.Empty;
		public bool m_RouletteIng;
		public bool m_RouletteInit;
		public int m_send_BattleMatchingtype;
		public int m_Send_BattleOtherIndex;
		public int m_Send_BattleReflash;
		public int m_sevendaySelectReward;
		public int m_sevendaysType;
		public bool m_sevenPopupToturialEnd;
		public int m_stMaguUserCnt;
		public string m_strBufNickName = string.Empty;
		public string m_strEncrytionKey = "BaseballWebKey";
		public string m_strExchangeKey = string.Empty;
		public string m_strFriendReqList = string.Empty;
		public string m_strGolden = string.Empty;
		public string m_strMaxLevelCardName = string.Empty;
		public string m_strRecv_KakaoID = string.Empty;
		public string m_strRecv_KakaoNick = string.Empty;
		public string m_strRecv_ProfileURL = string.Empty;
		public string m_strSearchFriend_ID = string.Empty;
		public int m_strSend_OtherBattlenWin;
		public int m_strSend_OtherBattlePoint;
		public string m_strSend_OtherNick = string.Empty;
		public string m_strSend_OtherSnsIdx = string.Empty;
		public int m_UniformCount;
		public int memeberaccountIdx;
		public bool missionForceChallenge;
		public int monthlyMissionRemainTime;
		public int nClubListType;
		public int nDonateIndex;
		public int nDonateItemType;
		public int nDoNotShowIntro;
		public int nFirstReview;
		public int nGuerrillaCheck;
		public int nReqClubIndex;
		public int nReqFacilityType;
		public int nShowClubPage;
		public int nShowRequestPage;
		public int nTodayCheck;
		public int nTodayMonthlyRewardCheck;
		public int nTodayRewardCheck;
		public int nTodayWeeklyRewardCheck;
		public int reqFailSkilltype;
		public string reqMakeClubName = string.Empty;
		public int reqViewClubindex;
		public int selectClubEmblemIndex;
		public int setMainMenuAniNum;
		public int signUpAccountIdx;
		public int signUptype;
		public string strSearchNick = string.Empty;
		public int weeklyMissionRemainTime;

		/// <summary>
		/// The address a request of the given kind is posted to: the web server from Game_Setting,
		/// then the family before the first '_' as a folder and the rest as the page, both in lower
		/// case. LOGIN_CHECKID gives "login/checkid", GAME_SINGLE_START "game/single_start"; a name
		/// without '_' (LOGIN) is a page of its own ("login").
		/// </summary>
		public string GetUrl(EnumList.eWEBCOMM eType)
		{
			string strName = eType.ToString().ToLowerInvariant();
			int nCut = strName.IndexOf('_');
			if (nCut > 0)
			{
				strName = strName.Substring(0, nCut) + "/" + strName.Substring(nCut + 1);
			}
			return Game_Setting.Get_WebServerUrl() + strName;
		}

		/// <summary>
		/// Guards the buy buttons against a second press while a purchase is on its way: true when a
		/// press is already being handled; otherwise the buttons are locked and false is returned.
		/// SetButtonUnlock, called when the purchase ends or is refused, frees them again.
		/// </summary>
		public bool CheckButtonLocking()
		{
			if (m_bButtonLock)
			{
				return true;
			}
			m_bButtonLock = true;
			return false;
		}

		public void SetButtonUnlock()
		{
			m_bButtonLock = false;
		}

		private bool m_bButtonLock = false;

		/// <summary>
		/// Picks the in-app market of this build when none is chosen yet (the shops reset it to
		/// NotDefined on entry, and the market popup may set it first).
		/// </summary>
		public void InitMarketType()
		{
			if (m_eInappMarketID == EnumList.BpSystem_CarrierID.NotDefined)
			{
				m_eInappMarketID = Game_Setting.Get_Market_type();
			}
		}

		public EnumList.BpSystem_CarrierID m_eInappMarketID = EnumList.BpSystem_CarrierID.NotDefined;

		/// <summary>
		/// Stores the goods to buy for the ITEM_CARDBUY/ITEM_USEITEMBUY requests: the shop index and
		/// the bundle (0 for one, then the next bundle sizes), kept as a step from 1 as the buy
		/// effect reads it back.
		/// </summary>
		public void Web_SetPostData_CardBuy(int nIndex, int nBundle)
		{
			m_nSend_Index = nIndex;
			m_nSend_ValueIdx = nBundle + 1;
		}

		/// <summary>
		/// True when the club list of the type (1 all clubs, 2 clubs asked to join) has no entries
		/// for the page to show, so it must be asked for again; the page then starts over.
		/// </summary>
		public bool IsCheck_ClubListRequest(int nType)
		{
			switch (nType)
			{
				case 1:
					if (recvClubList == null || recvClubList.Length <= nShowClubPage * 20)
					{
						nShowClubPage = 0;
						return true;
					}
					return false;
				case 2:
					if (recvRequestList == null || recvRequestList.Length <= nShowRequestPage * 20)
					{
						nShowRequestPage = 0;
						return true;
					}
					return false;
			}
			return true;
		}

		/// <summary>
		/// Texture path of the logo of a team the server names by its DB index.
		/// </summary>
		public string getTeamLogoSprName(int nTeamIndex)
		{
			return SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogoDBIdx(nTeamIndex, true);
		}

		/// <summary>Highest score first, as the rankings show the league.</summary>
		public static int SortLeagueList(stLEAGUE_FRIEND_LIST a, stLEAGUE_FRIEND_LIST b)
		{
			return b.nScore.CompareTo(a.nScore);
		}

		public static int SortFriendLeagueList(stLEAGUE_FRIEND_LIST a, stLEAGUE_FRIEND_LIST b)
		{
			return b.nScore.CompareTo(a.nScore);
		}
	}
}
