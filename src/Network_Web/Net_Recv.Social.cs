using System.Collections.Generic;

using UnityEngine;
using BpJsonUnity;
using Data_Base;
using UIManager;
using Util;

namespace Network_Web
{
/// <summary>
/// Reply handlers of the social requests: friends, invitations, boasts, stadium visits, clubs and
/// the league rankings. The keys each handler reads are listed on its first line; a row is a JSON
/// array whose fields are named on the reader that takes it.
/// </summary>
public partial class Net_Recv
{
	/// <summary>
	/// Adds the reward_list rows [type, index, count, serial] to the list.
	/// </summary>
	private static void SocialReadRewards(JSonUnity jsonUnity, List<ST_GIFT_INFO> list)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("reward_list");
		if(ja == null)
			return;

		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			ST_GIFT_INFO gift = new ST_GIFT_INFO();
			gift.Clear();
			gift.nType				= row.GetValueWithIndexInt(0);
			gift.nIndex				= row.GetValueWithIndexInt(1);
			gift.nSumCount			= gift.nCount = row.GetValueWithIndexInt(2);
			gift.nGiftSerialIndex	= row.GetValueWithIndexLong(3);
			list.Add(gift);
		}
	}

	/// <summary>
	/// Shows what the reply granted (reward_list) after taking the new totals.
	/// </summary>
	private static void SocialShowRewards(JSonUnity jsonUnity)
	{
		List<ST_GIFT_INFO> list = Net_Data.GetInstance().m_RecvGiftList;
		list.Clear();
		SocialReadRewards(jsonUnity, list);
		ReadMoney(jsonUnity);
		if(list.Count > 0)
			PopupBox.GetInstance().Set_ItemAcquireBox(list, EnumList.eITEM_ACQUIRE.NORMAL);
	}

	/// <summary>The friend management page, or null when it is not open.</summary>
	private static FriendManagementDriven SocialFriendPage()
	{
		if(GameObject.Find("0.FriendManagePage") == null)
			return null;
		return FriendManagementDriven.GetInstance();
	}

	/// <summary>
	/// The signed-in social account's friend with the id, or null.
	/// </summary>
	private static SeldeTraAccount.SeldeTraAccountFriendInfo SocialFindAppFriend(string strID)
	{
		SeldeTraAccount.SeldeTraAccountFriendsInfoList friends = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList;
		if(friends == null || friends.AppFriendsList == null || strID == null || strID == string.Empty)
			return null;
		return friends.AppFriendsList.Find(x => x.ID == strID);
	}

	/// <summary>
	/// A friend row: [account_idx, nickname, user_grade, team_idx, stadium_level, last_conn_time,
	/// sns_idx, social_point (1 one can be sent), push (1 on), then the friend's PvP state: connected
	/// now (1), takes invites (1), team power, first pitcher and level, fourth batter and level]. A
	/// friend of the social account also takes that account's name and picture.
	/// </summary>
	private static Net_FriendManagement.ST_FRIEND_DATA SocialReadFriend(JSonUnityArray row)
	{
		Net_FriendManagement.ST_FRIEND_DATA st = new Net_FriendManagement.ST_FRIEND_DATA();
		st.nUserIndex		= row.GetValueWithIndexInt(0);
		st.strUserName		= row.GetValueWithIndex(1);
		st.nUserGrade		= row.GetValueWithIndexInt(2);
		st.nTeamIndex		= row.GetValueWithIndexInt(3);
		st.nStadiumLevel	= row.GetValueWithIndexInt(4);
		st.nLastConnTime	= row.GetValueWithIndexInt(5);
		st.strKakaoID		= row.GetValueWithIndex(6) ?? string.Empty;
		st.bSocialPoint		= row.GetValueWithIndexInt(7) == 1;
		st.bPush			= row.GetValueWithIndexInt(8) == 1;
		st.stPvpInfo.bLogin		= row.GetValueWithIndexInt(9) == 1;
		st.stPvpInfo.bInviteFlag	= row.GetValueWithIndexInt(10) == 1;
		st.stPvpInfo.nTeamPow	= row.GetValueWithIndexInt(11);
		st.stPvpInfo.pitcher1	= row.GetValueWithIndexInt(12);
		st.stPvpInfo.pitcherLv	= row.GetValueWithIndexInt(13);
		st.stPvpInfo.batter4	= row.GetValueWithIndexInt(14);
		st.stPvpInfo.batterLv	= row.GetValueWithIndexInt(15);
		st.strKakaoName		= string.Empty;
		st.urlKakaoPhoto	= string.Empty;
		st.strFBMessageID	= string.Empty;
		st.bDeviceSupport	= true;

		SeldeTraAccount.SeldeTraAccountFriendInfo social = SocialFindAppFriend(st.strKakaoID);
		if(social != null)
		{
			st.bKakaoFriend		= true;
			st.strKakaoName		= social.NickName;
			st.urlKakaoPhoto	= social.ImageURL;
			st.strFBMessageID	= social.MessageUserKey;
			st.bBlocked			= social.Block;
			st.bDeviceSupport	= social.DeviceSupport;
		}
		return st;
	}

	/// <summary>
	/// Rebuilds the list from the friend_list rows; nSort keeps the server's order.
	/// </summary>
	private static void SocialReadFriendList(JSonUnity jsonUnity, List<Net_FriendManagement.ST_FRIEND_DATA> list)
	{
		list.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("friend_list");
		if(ja == null)
			return;

		for(int i = 0; i < ja.Count; i++)
		{
			Net_FriendManagement.ST_FRIEND_DATA st = SocialReadFriend(ja.GetArrayWithIndex(i));
			st.nSort = i;
			list.Add(st);
		}
	}

	/// <summary>
	/// A social point went to the game friend at nIndex: no other can go to that friend, in either
	/// list.
	/// </summary>
	private static void SocialSetPointSent(int nIndex)
	{
		Net_FriendManagement fm = Net_FriendManagement.GetInstance();
		if(nIndex < 0 || nIndex >= fm.m_listGameFriendData.Count)
			return;

		Net_FriendManagement.ST_FRIEND_DATA st = fm.m_listGameFriendData[nIndex];
		st.bSocialPoint = false;
		fm.m_listGameFriendData[nIndex] = st;

		int nSub = fm.m_listKakaoFriendData.FindIndex(x => x.nUserIndex == st.nUserIndex);
		if(nSub != -1)
		{
			Net_FriendManagement.ST_FRIEND_DATA st2 = fm.m_listKakaoFriendData[nSub];
			st2.bSocialPoint = false;
			fm.m_listKakaoFriendData[nSub] = st2;
		}
	}

	/// <summary>
	/// The social friends who do not play yet, from the signed-in account, marked where the
	/// server has them invited (invited_list), and the invite counts.
	/// </summary>
	private static void SocialReadInviteList(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		Net_FriendManagement fm = Net_FriendManagement.GetInstance();

		List<string> invited = new List<string>();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("invited_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
				invited.Add(ja.GetValueWithIndex(i));
		}

		fm.m_listNonMG2UserData.Clear();
		SeldeTraAccount.SeldeTraAccountFriendsInfoList friends = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList;
		if(friends != null && friends.OtherFriendsList != null)
		{
			for(int i = 0; i < friends.OtherFriendsList.Count; i++)
			{
				SeldeTraAccount.SeldeTraAccountFriendInfo social = friends.OtherFriendsList[i];
				Net_FriendManagement.ST_FRIEND_DATA st = new Net_FriendManagement.ST_FRIEND_DATA();
				st.nUserIndex		= -1;
				st.strUserName		= string.Empty;
				st.nSort			= i;
				st.strKakaoID		= social.ID;
				st.strKakaoName		= social.NickName;
				st.urlKakaoPhoto	= social.ImageURL;
				st.strFBMessageID	= social.MessageUserKey;
				st.bBlocked			= social.Block;
				st.bDeviceSupport	= social.DeviceSupport;
				st.bInvited			= invited.Contains(social.ID);
				fm.m_listNonMG2UserData.Add(st);
			}
		}

		data.m_nReqKakaoTotalCnt	= GetKeyInt(jsonUnity, "invite_total_count", data.m_nReqKakaoTotalCnt);
		data.m_nReqKakaoDayCnt		= GetKeyInt(jsonUnity, "invite_day_count", data.m_nReqKakaoDayCnt);
		// Nobody is selected on the new list.
		data.m_nKakaoSendMax = 0;

		FriendManagementDriven page = SocialFriendPage();
		if(page != null)
		{
			page.InitKakaoInvitation(true);
			page.InitInvitationCountText();
		}
	}

	/// <summary>
	/// A league row: [account_idx, nickname, pic_url, sns_idx, is_sns (0/1), team_idx, grade,
	/// score, cwin, lineup, lineup_point]. The list is rebuilt.
	/// </summary>
	private static void SocialReadLeagueRows(JSonUnityArray ja, List<Net_Data.stLEAGUE_FRIEND_LIST> list)
	{
		list.Clear();
		if(ja == null)
			return;

		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stLEAGUE_FRIEND_LIST st = new Net_Data.stLEAGUE_FRIEND_LIST();
			st.nIndex		= row.GetValueWithIndexInt(0);
			st.strName		= row.GetValueWithIndex(1);
			st.strURL		= row.GetValueWithIndex(2) ?? string.Empty;
			st.sKakaoid		= row.GetValueWithIndex(3) ?? string.Empty;
			st.bKakao		= row.GetValueWithIndexInt(4) == 1;
			st.nTeam		= row.GetValueWithIndexInt(5);
			st.nGrade		= row.GetValueWithIndexInt(6);
			st.nScore		= row.GetValueWithIndexInt(7);
			st.ncWin		= row.GetValueWithIndexInt(8);
			st.nLineup		= row.GetValueWithIndexInt(9);
			st.nLineupPoint	= row.GetValueWithIndexInt(10);
			list.Add(st);
		}
	}

	//-------------------------------------------------------------------------
	// Friends

	// keys: friend_list [friend rows], friend_max
	/// <summary>
	/// The game friends; a versus page's friend match lists them, else the friend management
	/// opens on them, or shows them again when open.
	/// </summary>
	void Web_Parsing_FRIEND_MAGUUSERLIST(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		SocialReadFriendList(jsonUnity, Net_FriendManagement.GetInstance().m_listGameFriendData);
		data.m_nGameFrinedMax = GetKeyInt(jsonUnity, "friend_max", data.m_nGameFrinedMax);

		eMANU eView = ViewManager.GetInstance().m_eViewMode;
		if(eView == eMANU.NEW_HOMERUN_BATTLE || eView == eMANU.NEW_SEASON_BATTLE)
		{
			Network.CPacketProcessFunction.GetInstance().FriendsListCheck();
			return;
		}

		if(ViewManager.GetInstance().m_eViewMode != eMANU.FRIENDMANAGE)
		{
			ViewManager.GetInstance().ChangeView(eMANU.FRIENDMANAGE);
			return;
		}

		FriendManagementDriven page = SocialFriendPage();
		if(page != null)
			page.InitFriendTab();
	}

	// keys: friend_list [friend rows], friend_max
	/// <summary>
	/// The game friends, as the older request gave them.
	/// </summary>
	void Web_Parsing_FRIEND_LIST(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		SocialReadFriendList(jsonUnity, Net_FriendManagement.GetInstance().m_listGameFriendData);
		data.m_nGameFrinedMax = GetKeyInt(jsonUnity, "friend_max", data.m_nGameFrinedMax);

		FriendManagementDriven page = SocialFriendPage();
		if(page != null)
			page.InitFriendTab();
	}

	// keys: friend_list [friend rows of the page's social friends who play]
	/// <summary>
	/// One page of the social friends who play is added (a friend already listed is replaced);
	/// the page is the last when it reached the end of the account's app friends.
	/// </summary>
	void Web_Parsing_FRIEND_KakaoFriendInfo(JSonUnity jsonUnity)
	{
		Net_FriendManagement fm = Net_FriendManagement.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("friend_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
			{
				Net_FriendManagement.ST_FRIEND_DATA st = SocialReadFriend(ja.GetArrayWithIndex(i));
				int nFind = fm.m_listKakaoFriendData.FindIndex(x => x.nUserIndex == st.nUserIndex);
				if(nFind != -1)
				{
					st.nSort = fm.m_listKakaoFriendData[nFind].nSort;
					fm.m_listKakaoFriendData[nFind] = st;
				}
				else
				{
					st.nSort = fm.m_listKakaoFriendData.Count;
					fm.m_listKakaoFriendData.Add(st);
				}
			}
		}

		SeldeTraAccount.SeldeTraAccountFriendsInfoList friends = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList;
		int nAppFriends = (friends == null || friends.AppFriendsList == null) ? 0 : friends.AppFriendsList.Count;
		fm.m_stKakaoFriendReq.RequestEnd((fm.m_stKakaoFriendReq.m_nPage + 1) * Net_Send.KAKAO_FRIEND_PAGE_SIZE >= nAppFriends);
	}

	// keys: invited_list [sns_idx, ...], invite_total_count, invite_day_count
	/// <summary>
	/// The social friends to invite; the invitation tab shows them.
	/// </summary>
	void Web_Parsing_FRIEND_KakaoInviteInfo(JSonUnity jsonUnity)
	{
		SocialReadInviteList(jsonUnity);
	}

	// keys: invited_list [sns_idx, ...], invite_total_count, invite_day_count
	void Web_Parsing_FRIEND_INVITELISTREFRESH(JSonUnity jsonUnity)
	{
		SocialReadInviteList(jsonUnity);
	}

	// keys: request_list [[request_idx, account_idx, nickname, sns_idx], ...], recommend_list [[account_idx, nickname, sns_idx], ...]
	/// <summary>
	/// The friend requests received and the players recommended; the screen that asked is called
	/// back.
	/// </summary>
	void Web_Parsing_FRIEND_REQUESTANDRECOMMENDLIST(JSonUnity jsonUnity)
	{
		Net_FriendManagement.ST_REQUEST_FRIEND_RECOMMANDS req = Net_FriendManagement.GetInstance().m_stRequestFriendRecommands;

		req.m_listRecvReqFriend.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("request_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray row = ja.GetArrayWithIndex(i);
				Net_FriendManagement.ST_REQ_FRIEND_DATA st = new Net_FriendManagement.ST_REQ_FRIEND_DATA();
				st.nRequestID	= row.GetValueWithIndexInt(0);
				st.nUserIndex	= row.GetValueWithIndexInt(1);
				st.strGameName	= row.GetValueWithIndex(2);
				st.strKakaoID	= row.GetValueWithIndex(3) ?? string.Empty;
				req.m_listRecvReqFriend.Add(st);
			}
		}

		req.m_listRecommFriend.Clear();
		ja = jsonUnity.GetArrayWithKey("recommend_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray row = ja.GetArrayWithIndex(i);
				Net_FriendManagement.ST_REQ_FRIEND_DATA st = new Net_FriendManagement.ST_REQ_FRIEND_DATA();
				st.nRequestID	= -1;
				st.nUserIndex	= row.GetValueWithIndexInt(0);
				st.strGameName	= row.GetValueWithIndex(1);
				st.strKakaoID	= row.GetValueWithIndex(2) ?? string.Empty;
				req.m_listRecommFriend.Add(st);
			}
		}

		Net_Data.GetInstance().m_bNewIcon_FriendReq = req.m_listRecvReqFriend.Count > 0;
		req.RequestEnd();
	}

	// keys: (none)
	/// <summary>
	/// The request went out: it is remembered on this device, and the recommendations show it.
	/// </summary>
	void Web_Parsing_FRIEND_REQUEST(JSonUnity jsonUnity)
	{
		FriendRequestListSave(true);

		FriendManagementDriven page = SocialFriendPage();
		if(page != null)
			page.InitRecommList();
	}

	// keys: friend (friend row, when the request was accepted)
	/// <summary>
	/// The selected request is answered: it leaves the list, and an accepted one's player joins
	/// the game friends.
	/// </summary>
	void Web_Parsing_FRIEND_REQUESTRESULT(JSonUnity jsonUnity)
	{
		Net_FriendManagement fm = Net_FriendManagement.GetInstance();
		FriendManagementDriven page = FriendManagementDriven.GetInstance();
		List<Net_FriendManagement.ST_REQ_FRIEND_DATA> list = fm.m_stRequestFriendRecommands.m_listRecvReqFriend;

		if(page.m_nSelectNum >= 0 && page.m_nSelectNum < list.Count)
			list.RemoveAt(page.m_nSelectNum);

		JSonUnityArray row = jsonUnity.GetArrayWithKey("friend");
		if(Net_Data.GetInstance().m_nFriend_Result == 1 && row != null && row.Count > 0)
		{
			Net_FriendManagement.ST_FRIEND_DATA st = SocialReadFriend(row);
			st.nSort = fm.m_listGameFriendData.Count;
			fm.m_listGameFriendData.Add(st);
		}

		page.InitReqFriendInfo();
	}

	// keys: (none)
	/// <summary>
	/// Every request received was turned down.
	/// </summary>
	void Web_Parsing_FRIEND_BUDDYREQUESTCLEAR(JSonUnity jsonUnity)
	{
		Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend.Clear();
		Net_Data.GetInstance().m_bNewIcon_FriendReq = false;

		FriendManagementDriven page = SocialFriendPage();
		if(page != null)
			page.InitReqFriendInfo();
	}

	// keys: account_idx, nickname
	/// <summary>
	/// The player searched for was found: the player is asked whether to send a friend request
	/// (FriendManagementDriven.SearchFriendEvent).
	/// </summary>
	void Web_Parsing_FRIEND_GAMESEARCH(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nSearchFriend_ID = GetKeyInt(jsonUnity, "account_idx", -1);
		string strName = ModeKeyString(jsonUnity, "nickname");
		if(strName != string.Empty)
			data.m_strSearchFriend_ID = strName;

		FriendManagementDriven page = SocialFriendPage();
		if(page == null)
			return;

		BpTextResourceManager tm = BpTextResourceManager.GetInstance();
		PopupBox.GetInstance().SetPopupBox_TypeA(tm.GetStringWithKey("ui_itemTab_text8"),
			string.Format("{0}\n{1}", data.m_strSearchFriend_ID, tm.GetStringWithKey("Jp_text14")),
			"common2_ok_icon", string.Empty, page.SearchFriendEvent, -1000);
	}

	// keys: (none)
	/// <summary>
	/// The selected game friend is no longer a friend.
	/// </summary>
	void Web_Parsing_FRIEND_GAMEDELETE(JSonUnity jsonUnity)
	{
		List<Net_FriendManagement.ST_FRIEND_DATA> list = Net_FriendManagement.GetInstance().m_listGameFriendData;
		FriendManagementDriven page = FriendManagementDriven.GetInstance();
		if(page.m_nSelectNum >= 0 && page.m_nSelectNum < list.Count)
			list.RemoveAt(page.m_nSelectNum);

		page.InitFriendTab();
	}

	// keys: social_point
	/// <summary>
	/// A social point went to a friend. Sending to all goes on to the next friend until all had
	/// theirs; a single send ends as the social message sends do (Kakao_FinishedSocialSendMessage).
	/// </summary>
	void Web_Parsing_FRIEND_BUDDYSOCIALPOINTSEND(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		Net_FriendManagement fm = Net_FriendManagement.GetInstance();
		ReadMoney(jsonUnity);

		// Sent from outside the friend management (the rankings): only the totals change.
		FriendManagementDriven page = SocialFriendPage();
		if(page == null)
			return;

		if(data.m_bFriendAllSend)
		{
			SocialSetPointSent(data.m_nSocialSelect);
			data.m_nInvitationCheck++;
			data.m_nSocialAllSend++;
			if(fm.m_sendGameFriend.Count > data.m_nSocialAllSend)
				data.m_nSocialSelect = fm.m_sendGameFriend[data.m_nSocialAllSend];

			InvitationRewadPopup.GetInstance().SetAllPointData();
			if(data.m_nSocialAllSend < fm.m_sendGameFriend.Count)
			{
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
			}
			else
			{
				data.m_nKakaoSendLoop = 0;
				data.m_nSocialSendMax = 0;
				Indicator.GetInstance().Disabled();
				page.InitFriendTab();
			}
			return;
		}

		if(page.m_TabPanel[(int)FriendManagementDriven.FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND].activeSelf)
			data.m_nSocialGameSuccess++;
		else
			data.m_nSocialKakaoSuccess++;
		Utility.GetInstance().Kakao_FinishedSocialSendMessage();
	}

	// keys: social_point
	void Web_Parsing_FRIEND_AGGRO(JSonUnity jsonUnity)
	{
		ReadMoney(jsonUnity);
	}

	// keys: reward_list, guny, cash, social_point
	void Web_Parsing_FRIEND_RANDOMFRIENDINVITEREWARD(JSonUnity jsonUnity)
	{
		SocialShowRewards(jsonUnity);
	}

	// keys: reward_list, guny, cash, social_point
	void Web_Parsing_GAME_FRIENDREWARD(JSonUnity jsonUnity)
	{
		SocialShowRewards(jsonUnity);
	}

	// keys: reward_list, invite_total_count, guny, cash, social_point
	/// <summary>
	/// The reward for the invites made so far.
	/// </summary>
	void Web_Parsing_GAME_FRIENDINVITEREWARD(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nReqKakaoTotalCnt = GetKeyInt(jsonUnity, "invite_total_count", data.m_nReqKakaoTotalCnt);
		SocialShowRewards(jsonUnity);

		FriendManagementDriven page = SocialFriendPage();
		if(page != null)
			page.InitInvitationCountText();
	}

	// keys: reward_list, invite_total_count, invite_day_count, guny, cash, social_point
	/// <summary>
	/// An invite reached the server: its rewards wait for the invitation summary to close
	/// (m_KakaoGiftList), and the invites go on to the next friend selected.
	/// </summary>
	void Web_Parsing_GAME_FRIENDINVITEREWARD2(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nReqKakaoTotalCnt	= GetKeyInt(jsonUnity, "invite_total_count", data.m_nReqKakaoTotalCnt);
		data.m_nReqKakaoDayCnt		= GetKeyInt(jsonUnity, "invite_day_count", data.m_nReqKakaoDayCnt);
		SocialReadRewards(jsonUnity, data.m_KakaoGiftList);
		ReadMoney(jsonUnity);

		if(SocialFriendPage() != null)
			Utility.GetInstance().Kakao_FinishedSendMessage();
	}

	// keys: league_friend_list [league rows]
	void Web_Parsing_GAME_BOASTFRIENDLIST(JSonUnity jsonUnity)
	{
		SocialReadLeagueRows(jsonUnity.GetArrayWithKey("league_friend_list"), Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList);
	}

	//-------------------------------------------------------------------------
	// Stadium

	// keys: stadium_level, friend_stadium_list [account_idx, ...], explore_list [account_idx, ...]
	/// <summary>
	/// The player's stadium level, the friends' stadiums and those not explored yet; the stadium
	/// tab is called back.
	/// </summary>
	void Web_Parsing_GAME_STADIUMBASICINFO(JSonUnity jsonUnity)
	{
		Net_FriendManagement.ST_STADIUM_INFO info = Net_FriendManagement.GetInstance().m_stStadiumInfo;
		info.nStadiumLevel = GetKeyInt(jsonUnity, "stadium_level", info.nStadiumLevel);

		info.listFriendStadiumData.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("friend_stadium_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
			{
				Net_FriendManagement.ST_FRIEND_STADIUM_DATA st = new Net_FriendManagement.ST_FRIEND_STADIUM_DATA();
				st.UserIndex = ja.GetValueWithIndexInt(i);
				info.listFriendStadiumData.Add(st);
			}
		}

		info.listExploreData.Clear();
		ja = jsonUnity.GetArrayWithKey("explore_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
				info.listExploreData.Add(ja.GetValueWithIndexInt(i));
		}

		Net_Data.GetInstance().m_bNewIcon_StadiumExplore = info.listExploreData.Count > 0;
		info.RequestEnd();
	}

	// keys: stadium_level
	/// <summary>
	/// The stadium level, for the achievement that counts it.
	/// </summary>
	void Web_Parsing_GAME_STADIUMLEVELINFO(JSonUnity jsonUnity)
	{
		Net_FriendManagement.ST_STADIUM_INFO info = Net_FriendManagement.GetInstance().m_stStadiumInfo;
		info.nStadiumLevel = GetKeyInt(jsonUnity, "stadium_level", info.nStadiumLevel);
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_GROUND_UPGRADE, 0, info.nStadiumLevel);
	}

	// keys: is_success (1/0), fail_per, fail_count, guny
	/// <summary>
	/// The upgrade's outcome. The upgrade popup plays its gauge once bNetCheck is set, and raises
	/// the level itself when the gauge ends on a success.
	/// </summary>
	void Web_Parsing_GAME_STADIUMLEVELUP(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_bSuccess = GetKeyInt(jsonUnity, "is_success", 0) == 1;
		string strFailPer = jsonUnity.GetValueWithKey("fail_per");
		data.m_fFailPer = (strFailPer == null || strFailPer == string.Empty) ? 1f : float.Parse(strFailPer);
		PlayerData.GetInstance().StadiumUpgradeFail = GetKeyInt(jsonUnity, "fail_count", PlayerData.GetInstance().StadiumUpgradeFail);
		ReadMoney(jsonUnity);

		if(data.m_bSuccess)
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_GROUND_UPGRADE, 0, Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel + 1);

		data.bNetCheck = true;
	}

	// keys: (none)
	/// <summary>
	/// The exploration of the selected friend's stadium has started: it is explored no more today.
	/// </summary>
	void Web_Parsing_GAME_STADIUMVISIT(JSonUnity jsonUnity)
	{
		Net_FriendManagement.ST_STADIUM_INFO info = Net_FriendManagement.GetInstance().m_stStadiumInfo;
		FriendManagementDriven page = FriendManagementDriven.GetInstance();
		if(page.m_nSelectNum >= 0 && page.m_nSelectNum < info.listFriendStadiumData.Count)
			info.listExploreData.Remove(info.listFriendStadiumData[page.m_nSelectNum].UserIndex);

		page.InitStadiumPrefabText();
	}

	// keys: reward_list, guny, cash, social_point
	/// <summary>
	/// What the exploration found; the friend's stadium leaves the list with its reward taken.
	/// </summary>
	void Web_Parsing_GAME_STADIUMVISITREWARD(JSonUnity jsonUnity)
	{
		SocialShowRewards(jsonUnity);

		Net_FriendManagement.ST_STADIUM_INFO info = Net_FriendManagement.GetInstance().m_stStadiumInfo;
		int nSelect = FriendManagementDriven.GetInstance().m_nSelectNum;
		if(nSelect >= 0 && nSelect < info.listFriendStadiumData.Count)
			info.listFriendStadiumData.RemoveAt(nSelect);

		FriendManagementDriven page = SocialFriendPage();
		if(page != null)
			page.InitStadiumPrefabText();
	}

	//-------------------------------------------------------------------------
	// Rankings

	// keys: league_info [grade, time_left, full, state], league_list [league rows], league_friend_list [league rows], league_reward [rank, grade, max_player, score, type, index, count], my_rank
	/// <summary>
	/// The league the player is in, its tables, the last league's reward (rank -1 when none) and
	/// the player's rank now (m_LeagueOutSave). The single season goes on to its page; the other
	/// leagues end the ranking check (Menu_RankingCheck FINISH), which shows the change or the
	/// page.
	/// </summary>
	void Web_Parsing_RANK_LEAGUEINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		Net_Data.stLEAGUE_INFO info = data.m_stLeagueInfo;

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("league_info");
		if(ja != null && ja.Count >= 4)
		{
			info.nGrade	= ja.GetValueWithIndexInt(0);
			info.nTime	= ja.GetValueWithIndexInt(1);
			info.nFull	= ja.GetValueWithIndexInt(2);
			info.nState	= ja.GetValueWithIndexInt(3);
		}
		SocialReadLeagueRows(jsonUnity.GetArrayWithKey("league_list"), info.stLeagueList);
		SocialReadLeagueRows(jsonUnity.GetArrayWithKey("league_friend_list"), info.stLeagueFriendList);

		Net_Data.stLEAGUE_REWARD reward = new Net_Data.stLEAGUE_REWARD();
		reward.nRank = -1;
		ja = jsonUnity.GetArrayWithKey("league_reward");
		if(ja != null && ja.Count >= 7)
		{
			reward.nRank		= ja.GetValueWithIndexInt(0);
			reward.nGrade		= ja.GetValueWithIndexInt(1);
			reward.nMaxPlayer	= ja.GetValueWithIndexInt(2);
			reward.nScore		= ja.GetValueWithIndexInt(3);
			reward.nType1		= ja.GetValueWithIndexInt(4);
			reward.nValue1		= ja.GetValueWithIndexInt(5);
			reward.nCount1		= ja.GetValueWithIndexInt(6);
		}
		data.m_stLeagueReward = reward;
		data.m_LeagueOutSave = GetKeyLong(jsonUnity, "my_rank", data.m_LeagueOutSave);

		if(data.m_sendparam[0] == "1")
		{
			MethodsManager.GetInstance().GoSingleSeasonPage();
			return;
		}
		// The card battle's page shows its items and skills, and every ranking page opens it (its
		// ready button, a ranked player's line-up, the tutorial's game): asked for first when not
		// there yet, their reply ends the check.
		if(data.m_CBRandomItemList.Count == 0)
		{
			m_bBattleInfoForRanking = true;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_BASICINFO);
			return;
		}
		Menu_RankingCheck.GetInstance().Change_RankingCheck(RANKINGCHECK_STATE.FINISH);
	}

	private bool m_bBattleInfoForRanking = false;

	// keys: league_friend_list [league rows]
	void Web_Parsing_RANK_LEAGUEFRIENDINFO(JSonUnity jsonUnity)
	{
		SocialReadLeagueRows(jsonUnity.GetArrayWithKey("league_friend_list"), Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList);
	}

	//-------------------------------------------------------------------------
	// Clubs

	/// <summary>
	/// A club row: [club_idx, name, emblem_idx, level, boss_account_idx, boss_name, join_count,
	/// max_join_count, rank, point, exp, money, notice, auto_join (0/1), reject (0/1),
	/// join_second, club_house_lv, stadium_lv, shop_lv, win, lose].
	/// </summary>
	private static void SocialReadClub(JSonUnityArray row, ClubInfo info)
	{
		info.index				= row.GetValueWithIndexInt(0);
		info.name				= row.GetValueWithIndex(1);
		info.emblemIndex		= row.GetValueWithIndexInt(2);
		info.ClubLevel			= row.GetValueWithIndexInt(3);
		info.bossUserIndex		= row.GetValueWithIndexInt(4);
		info.bossName			= row.GetValueWithIndex(5);
		info.joinCount			= row.GetValueWithIndexInt(6);
		info.maxJoinCount		= row.GetValueWithIndexInt(7);
		info.rank				= row.GetValueWithIndexInt(8);
		info.point				= row.GetValueWithIndexInt(9);
		info.exp				= row.GetValueWithIndexInt(10);
		info.money				= row.GetValueWithIndexInt(11);
		info.notice				= row.GetValueWithIndex(12) ?? string.Empty;
		info.bAutoJoin			= row.GetValueWithIndexInt(13) == 1;
		info.bReject			= row.GetValueWithIndexInt(14) == 1;
		info.JoinSecond			= row.GetValueWithIndexInt(15);
		info.clubHouseLv		= row.GetValueWithIndexInt(16);
		info.stadiumLv			= row.GetValueWithIndexInt(17);
		info.shopLv				= row.GetValueWithIndexInt(18);
		info.winCount			= row.GetValueWithIndexInt(19);
		info.loseCount			= row.GetValueWithIndexInt(20);
	}

	/// <summary>The clubs of the list under the key, or null when the reply has none.</summary>
	private static ClubInfo[] SocialReadClubList(JSonUnity jsonUnity, string sKey)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey(sKey);
		if(ja == null)
			return null;

		ClubInfo[] list = new ClubInfo[ja.Count];
		for(int i = 0; i < ja.Count; i++)
		{
			list[i] = new ClubInfo();
			SocialReadClub(ja.GetArrayWithIndex(i), list[i]);
		}
		return list;
	}

	/// <summary>
	/// The player's donations of each kind (the list is kept when the reply has none): donation_list
	/// [[donate_idx, type (0 player cards, 1 equipment, 2 goods), item_type, today_count,
	/// today_max, total_count, remain_time], ...].
	/// </summary>
	private static void SocialReadDonations(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("donation_list");
		if(ja == null)
			return;

		List<ClubManager.CLUB_DONATION_INFO> list = PlayerData.GetInstance().getClubManager().getDonationList();
		list.Clear();
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			ClubManager.CLUB_DONATION_INFO st = new ClubManager.CLUB_DONATION_INFO();
			st.index					= row.GetValueWithIndexInt(0);
			st.type						= row.GetValueWithIndexInt(1);
			st.itemtype					= row.GetValueWithIndexInt(2);
			st.todayDonationCount		= row.GetValueWithIndexInt(3);
			st.todatMaxDonationCount	= row.GetValueWithIndexInt(4);
			st.totalDonationItemCount	= row.GetValueWithIndexInt(5);
			st.remainTime				= row.GetValueWithIndexInt(6);
			list.Add(st);
		}
	}

	/// <summary>
	/// The player's own club (club_info) and place in it: my_position (0 member, 1 sub-manager,
	/// 2 master), my_grade, my_exp, visit_today, visit_count, visit_present, and the donations
	/// (donation_list).
	/// </summary>
	private static void SocialReadMyClub(JSonUnity jsonUnity)
	{
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		ClubInfo info = cm.getMyClub();
		JSonUnityArray row = jsonUnity.GetArrayWithKey("club_info");
		if(row != null && row.Count > 0)
			SocialReadClub(row, info);

		cm.JoinClub			= true;
		cm.MyContribution	= GetKeyInt(jsonUnity, "my_position", cm.MyContribution);
		cm.ClubBoss			= cm.MyContribution == 2;
		cm.MyGrade			= GetKeyInt(jsonUnity, "my_grade", cm.MyGrade);
		cm.MyExp			= GetKeyInt(jsonUnity, "my_exp", cm.MyExp);
		cm.VisitToday		= GetKeyInt(jsonUnity, "visit_today", cm.VisitToday ? 1 : 0) == 1;
		cm.VisitCount		= GetKeyInt(jsonUnity, "visit_count", cm.VisitCount);
		cm.VisitPresent		= GetKeyInt(jsonUnity, "visit_present", cm.VisitPresent);
		SocialReadDonations(jsonUnity);
		info.bJoin = true;
		info.bBoss = cm.ClubBoss;
	}

	/// <summary>
	/// The player is in no club any more; the lobby is shown.
	/// </summary>
	private static void SocialLeaveClub()
	{
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		ClubInfo info = cm.getMyClub();
		cm.JoinClub = false;
		cm.ClubBoss = false;
		cm.MyContribution = 0;
		cm.Select = -1;
		cm.m_stUserInfo.Clear();
		info.bJoin = false;
		info.bBoss = false;
		info.index = 0;

		ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
	}

	/// <summary>The club list page shows the clubs and join requests again, when it is open.</summary>
	private static void SocialReflashClubPage()
	{
		CreateClubPage page = CreateClubPage.GetInstance();
		if(page == null)
			return;
		page.InitRequestCount();
		page.SetGridItem();
	}

	// keys: club_info [club row], guny, cash, my_position, my_grade, my_exp, donation_list [donation rows]
	/// <summary>
	/// The club is made, with the player as its master; the club house opens.
	/// </summary>
	void Web_Parsing_CLUB_CREATE(JSonUnity jsonUnity)
	{
		SocialReadMyClub(jsonUnity);
		PlayerData.GetInstance().getClubManager().MyContribution = 2;
		PlayerData.GetInstance().getClubManager().ClubBoss = true;
		PlayerData.GetInstance().getClubManager().getMyClub().bBoss = true;
		Net_Data.GetInstance().recvJoinList = null;
		ReadMoney(jsonUnity);

		PopupBox.GetInstance().DeletePopupAll();
		ViewManager.GetInstance().ChangeView(eMANU.CLUBHOUSE);
	}

	// keys: make_user_grade, make_money_type, make_money, is_join, club_info [club row], my_position, my_grade, my_exp, visit_today, visit_count, visit_present, donation_list [donation rows], club_list [club rows], join_list [club rows]
	/// <summary>
	/// What making a club costs, and the player's club: a member goes to the club house, anyone
	/// else to the club list with the clubs recommended and those asked to join.
	/// </summary>
	void Web_Parsing_CLUB_INFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		cm.SetStaticClubData(GetKeyInt(jsonUnity, "make_user_grade", 0), GetKeyInt(jsonUnity, "make_money_type", 0), GetKeyInt(jsonUnity, "make_money", 0));

		if(GetKeyInt(jsonUnity, "is_join", 0) == 1)
		{
			SocialReadMyClub(jsonUnity);
			ViewManager.GetInstance().ChangeView(eMANU.CLUBHOUSE);
			return;
		}

		cm.JoinClub = false;
		cm.ClubBoss = false;
		cm.getMyClub().bJoin = false;
		data.recvClubList = SocialReadClubList(jsonUnity, "club_list");
		data.nShowClubPage = 0;
		data.recvJoinList = SocialReadClubList(jsonUnity, "join_list");
		ViewManager.GetInstance().ChangeView(eMANU.CLUBSYSTEM_);
	}

	// keys: guny, cash
	/// <summary>
	/// The change asked for (changeClubInfoType) is made: 1 name, 2 emblem, 3 notice, 4 auto-join,
	/// 5 member sent off, 6 club closed, 7 and 8 member's position. The screen that asked shows it.
	/// </summary>
	void Web_Parsing_CLUB_CHANGEINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		ClubInfo info = cm.getMyClub();
		ReadMoney(jsonUnity);

		switch(data.changeClubInfoType)
		{
		case 1:
			if(ClubPopupEditClubName.GetInstance() != null)
				ClubPopupEditClubName.GetInstance().EndChangeName();
			break;
		case 2:
			{
				info.emblemIndex = data.changeEmblemIndex;
				ClubEmblemSelect popup = Object.FindObjectOfType<ClubEmblemSelect>();
				if(popup != null)
					popup.EndChangeEmblem();
			}
			break;
		case 3:
			if(ClubPopupEditClubNotice.GetInstance() != null)
				ClubPopupEditClubNotice.GetInstance().EndChangeNotice();
			break;
		case 4:
			info.bAutoJoin = !info.bAutoJoin;
			if(ClubHouseAcceptJoin.GetInstance() != null)
				ClubHouseAcceptJoin.GetInstance().setAutoJoinCheck();
			break;
		case 5:
			if(cm.Select >= 0 && cm.Select < cm.m_stUserInfo.Count)
			{
				cm.m_stUserInfo.RemoveAt(cm.Select);
				info.joinCount = cm.m_stUserInfo.Count;
			}
			cm.Select = -1;
			if(ClubHouse.GetInstance() != null)
				ClubHouse.GetInstance().Reflashed_UserInfoPage(0);
			break;
		case 6:
			SocialLeaveClub();
			break;
		case 7:
		case 8:
			if(ClubHouse.GetInstance() != null)
				ClubHouse.GetInstance().Reflashed_UserInfoPage(2);
			break;
		}
	}

	// keys: club_list [club rows]
	/// <summary>
	/// The clubs of the list asked for (nClubListType 1 recommended, 2 popular, 3 search).
	/// </summary>
	void Web_Parsing_CLUB_LIST(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ClubInfo[] list = SocialReadClubList(jsonUnity, "club_list");
		switch(data.nClubListType)
		{
		case 1:
			data.recvClubList = list;
			break;
		case 2:
			data.recvRequestList = list;
			break;
		default:
			data.recvSearchList = list;
			break;
		}

		if(CreateClubPage.GetInstance() != null)
			CreateClubPage.GetInstance().SetGridItem();
	}

	// keys: club_info [club row]
	void Web_Parsing_CLUB_OTHERINFO(JSonUnity jsonUnity)
	{
		ClubInfo info = new ClubInfo();
		JSonUnityArray row = jsonUnity.GetArrayWithKey("club_info");
		if(row != null && row.Count > 0)
			SocialReadClub(row, info);
		Net_Data.GetInstance().recvOtherClubInfo = info;

		Indicator.GetInstance().setMainVisible(false);
		PopupBox.GetInstance().SetClubInfoPopup();
	}

	// keys: is_join, join_list [club rows], and when joined at once: club_info [club row], my_position, my_grade, my_exp
	/// <summary>
	/// The request to join went out; a club that takes members at once has the player in it, and
	/// the club house opens.
	/// </summary>
	void Web_Parsing_CLUB_SIGNUP(JSonUnity jsonUnity)
	{
		if(GetKeyInt(jsonUnity, "is_join", 0) == 1)
		{
			Net_Data.GetInstance().recvJoinList = null;
			SocialReadMyClub(jsonUnity);
			ViewManager.GetInstance().ChangeView(eMANU.CLUBHOUSE);
			return;
		}

		Net_Data.GetInstance().recvJoinList = SocialReadClubList(jsonUnity, "join_list");
		SocialReflashClubPage();
	}

	// keys: join_list [club rows]
	void Web_Parsing_CLUB_SIGNUPCANCEL(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().recvJoinList = SocialReadClubList(jsonUnity, "join_list");
		SocialReflashClubPage();
	}

	// keys: join_list [club rows]
	void Web_Parsing_CLUB_SIGNUPINFO(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().recvJoinList = SocialReadClubList(jsonUnity, "join_list");
		SocialReflashClubPage();
	}

	// keys: join_list [club rows]
	void Web_Parsing_CLUB_SIGNUPINFODELETE(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().recvJoinList = SocialReadClubList(jsonUnity, "join_list");
		SocialReflashClubPage();
	}

	// keys: signup_list [[account_idx, nickname, team_idx, pic_url, remain_time], ...]
	/// <summary>
	/// The players asking to join the club; the acceptance tab lists them.
	/// </summary>
	void Web_Parsing_CLUB_CLUBMASTER_SIGNUPLIST(JSonUnity jsonUnity)
	{
		List<ClubManager.SIGNUP_INFO> list = PlayerData.GetInstance().getClubManager().getSignUpList();
		list.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("signup_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray row = ja.GetArrayWithIndex(i);
				ClubManager.SIGNUP_INFO st = new ClubManager.SIGNUP_INFO();
				st.userIndex	= row.GetValueWithIndexInt(0);
				st.nickName		= row.GetValueWithIndex(1);
				st.teamIndex	= row.GetValueWithIndexInt(2);
				st.picUrl		= row.GetValueWithIndex(3) ?? string.Empty;
				st.remainTime	= row.GetValueWithIndexInt(4);
				list.Add(st);
			}
		}

		Indicator.GetInstance().setMainVisible(false);
		if(ClubHouseAcceptJoin.GetInstance() != null)
			ClubHouseAcceptJoin.GetInstance().InitList();
	}

	// keys: join_count
	/// <summary>
	/// The request of signUpAccountIdx is answered (signUptype 1 accepted, 2 refused) and leaves
	/// the list.
	/// </summary>
	void Web_Parsing_CLUB_SIGNUPRESULT(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		cm.getSignUpList().RemoveAll(x => x.userIndex == data.signUpAccountIdx);
		if(data.signUptype == 1)
			cm.getMyClub().joinCount = GetKeyInt(jsonUnity, "join_count", cm.getMyClub().joinCount + 1);

		if(ClubHouseAcceptJoin.GetInstance() != null)
			ClubHouseAcceptJoin.GetInstance().InitList();
	}

	// keys: member_list [[account_idx, team_idx, club_grade, position (0 member, 1 sub-manager, 2 master), user_grade, honor_grade, last_time, memo_grade, pic_url, nickname, memo, attend (0/1)], ...]
	/// <summary>
	/// The club's members; the player's own row gives the player's grade and position. The member
	/// tab shows them.
	/// </summary>
	void Web_Parsing_CLUB_MEMBERLIST(JSonUnity jsonUnity)
	{
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		int nMySeq = UserInfo.GetInstance().m_stUserInfo.nUserSeq;
		cm.m_stUserInfo.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("member_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray row = ja.GetArrayWithIndex(i);
				ClubManager.ST_USER_INFO st = new ClubManager.ST_USER_INFO();
				st.Clear();
				st.serial_Index			= row.GetValueWithIndexInt(0);
				st.nDB_Index			= i;
				st.nTeamIndex			= row.GetValueWithIndexInt(1);
				st.nGrade				= row.GetValueWithIndexInt(2);
				st.nContribution		= row.GetValueWithIndexInt(3);
				st.nTempContribution	= st.nContribution;
				st.nUserGrade			= row.GetValueWithIndexInt(4);
				st.nHonorGrade			= row.GetValueWithIndexInt(5);
				st.fLastTime			= row.GetValueWithIndexInt(6);
				st.nMemoActiveGrade		= row.GetValueWithIndexInt(7);
				st.strURL				= row.GetValueWithIndex(8) ?? string.Empty;
				st.strNickName			= row.GetValueWithIndex(9);
				st.strMemoe				= row.GetValueWithIndex(10) ?? string.Empty;
				st.strTempMemoe			= st.strMemoe;
				st.bAttend				= row.GetValueWithIndexInt(11) == 1;
				st.bMyTeam				= st.serial_Index == nMySeq;
				if(st.bMyTeam)
				{
					cm.MyGrade			= st.nGrade;
					cm.MyContribution	= st.nContribution;
					cm.ClubBoss			= st.nContribution == 2;
				}
				cm.m_stUserInfo.Add(st);
			}
		}
		cm.getMyClub().joinCount = cm.m_stUserInfo.Count;

		if(ClubHouse.GetInstance() != null)
			ClubHouse.GetInstance().Reflashed_UserInfoPage(0);
	}

	// keys: club_money, club_exp, my_exp, guny, cash, donation_list [donation rows]
	/// <summary>
	/// The donation is in the club's safe and counted in the donations the choice popup shows;
	/// donated cards (clubDonationIndex 3) leave the player's cards.
	/// </summary>
	void Web_Parsing_CLUB_DONATE(JSonUnity jsonUnity)
	{
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		ClubInfo info = cm.getMyClub();
		info.money	= GetKeyInt(jsonUnity, "club_money", info.money);
		info.exp	= GetKeyInt(jsonUnity, "club_exp", info.exp);
		cm.MyExp	= GetKeyInt(jsonUnity, "my_exp", cm.MyExp);
		ReadMoney(jsonUnity);
		SocialReadDonations(jsonUnity);
		ClubContribute_Select select = Object.FindObjectOfType<ClubContribute_Select>();
		if(select != null)
			select.InitClubDonationData();

		if(Net_Data.GetInstance().clubDonationIndex == 3)
		{
			Card_Utill.ST_DONATION_PLAYER_DATA donation = Card_Utill.GetInstance().m_stDonationPlayerData;
			for(int i = 0; i < donation.m_batter.Length; i++)
			{
				if(donation.m_batter[i] != null)
					PlayerData.GetInstance().DB_Delete_HavePlayer(donation.m_batter[i].serial_idx, (int)EnumList.PLAYER_TYPE.BATTER);
				if(i < donation.m_pitcher.Length && donation.m_pitcher[i] != null)
					PlayerData.GetInstance().DB_Delete_HavePlayer(donation.m_pitcher[i].serial_idx, (int)EnumList.PLAYER_TYPE.PITCHER);
			}
			donation.Clear();
			Card_Utill.GetInstance().m_stDonationPlayerData = donation;
		}

		if(ClubHouseClubInfo.GetInstance() != null)
			ClubHouseClubInfo.GetInstance().InitClubInfo();
	}

	// keys: (none)
	/// <summary>
	/// The player has left the club.
	/// </summary>
	void Web_Parsing_CLUB_SIGNOUT(JSonUnity jsonUnity)
	{
		SocialLeaveClub();
	}

	// keys: facility_level, club_money
	/// <summary>
	/// The facility (nReqFacilityType 1 club house, 2 stadium, 3 shop) is a level up, paid from
	/// the club's safe; the facility tab is called back.
	/// </summary>
	void Web_Parsing_CLUB_FACILITYLEVELUP(JSonUnity jsonUnity)
	{
		ClubInfo info = PlayerData.GetInstance().getClubManager().getMyClub();
		switch(Net_Data.GetInstance().nReqFacilityType)
		{
		case 1:
			info.clubHouseLv = GetKeyInt(jsonUnity, "facility_level", info.clubHouseLv + 1);
			break;
		case 2:
			info.stadiumLv = GetKeyInt(jsonUnity, "facility_level", info.stadiumLv + 1);
			break;
		case 3:
			info.shopLv = GetKeyInt(jsonUnity, "facility_level", info.shopLv + 1);
			break;
		}
		info.money = GetKeyInt(jsonUnity, "club_money", info.money);

		if(info.m_Reflash_ != null)
			info.m_Reflash_();
	}

	// keys: (none)
	/// <summary>
	/// The member's memo the editor set is kept; the member tab shows it.
	/// </summary>
	void Web_Parsing_CLUB_COMMENTCHANGE(JSonUnity jsonUnity)
	{
		if(ClubHouse.GetInstance() != null)
			ClubHouse.GetInstance().Reflashed_UserInfoPage(1);
	}

	// keys: record_list [[account_idx, nickname, record_type, user_grade, club_grade, pic_url, data1, data2, event_time], ...]
	/// <summary>
	/// The club's activity log; the record tab shows it.
	/// </summary>
	void Web_Parsing_CLUE_HISTORYLIST(JSonUnity jsonUnity)
	{
		List<ClubManager.CLUB_RECORD_INFO> list = PlayerData.GetInstance().getClubManager().getRecordList();
		list.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("record_list");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray row = ja.GetArrayWithIndex(i);
				ClubManager.CLUB_RECORD_INFO st = new ClubManager.CLUB_RECORD_INFO();
				st.recordUserIndex	= row.GetValueWithIndexInt(0);
				st.userNickName		= row.GetValueWithIndex(1);
				st.recordType		= row.GetValueWithIndexInt(2);
				st.userGrade		= row.GetValueWithIndexInt(3);
				st.inClubGrade		= row.GetValueWithIndexInt(4);
				st.picUrl			= row.GetValueWithIndex(5) ?? string.Empty;
				st.recordData1		= row.GetValueWithIndex(6) ?? string.Empty;
				st.recordData2		= row.GetValueWithIndex(7) ?? string.Empty;
				st.eventTime		= row.GetValueWithIndexInt(8);
				list.Add(st);
			}
		}

		if(ClubHouserRecord.GetInstance() != null)
			ClubHouserRecord.GetInstance().initRecordData();
	}
}
}
