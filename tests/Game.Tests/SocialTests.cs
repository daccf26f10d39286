/*
 * Holds the friend, invitation and stadium tests and the helpers both halves of SocialTests share.
 * SetSocialFriends hands the account manager a friend list built from id strings. FriendPage
 * builds a FriendManagementDriven page in code, with blanks in each empty array field and a scroll
 * view and grid pair per list, and CloseFriendPage removes it again. ClearFriends empties the
 * friend lists and resets guest mode and the view, and RunUntilRequests waits for a number of
 * requests and a reply. The tests answer commands with canned JSON, call the page's callbacks with
 * 1 for a popup's yes, and check Net_FriendManagement and Net_Data.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Data_Base;
using Director;
using NGUIUsage;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public partial class SocialTests
	{
		// The social account's friends, as the platform sign-in hands them over.
		static void SetSocialFriends(string[] appIDs, string[] otherIDs)
		{
			// The list is sized from the two arrays. Each friend repeats its id across several
			// fields and is named "app " or "other " plus the id, which is why the invitation test
			// expects "other o3".
			SeldeTraAccount.SeldeTraAccountFriendsInfoList friends = new SeldeTraAccount.SeldeTraAccountFriendsInfoList(appIDs.Length, otherIDs.Length);
			foreach (string id in appIDs)
				friends.AddAppFriend(new SeldeTraAccount.SeldeTraAccountFriendInfo("app " + id, id, "", false, id, true, id));
			foreach (string id in otherIDs)
				friends.AddOtherFriend(new SeldeTraAccount.SeldeTraAccountFriendInfo("other " + id, id, "", false, id, true, id));
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(friends);
		}

		// The friend management page as the scene holds it. Its Start lays out the tabs from the
		// scene's art, so the page stays disabled; its arrays get blank objects and each list
		// driver is a scroll view with its grid as a child, as the scene wires them.
		static FriendManagementDriven FriendPage()
		{
			// Any page left from an earlier test goes first. The object stays inactive while it is
			// filled, so the page's Awake and OnEnable run only at SetActive(true), and enabled
			// false keeps its Start from running.
			CloseFriendPage();
			GameObject root = new GameObject("FriendManagePage");
			GameObject go = new GameObject("0.FriendManagePage");
			go.transform.SetParent(root.transform, false);
			go.SetActive(false);
			FriendManagementDriven page = go.AddComponent<FriendManagementDriven>();
			page.enabled = false;
			// Reflection visits the page's public instance fields. Every array field still null
			// gets eight elements: plain GameObjects are used as they are, and component types are
			// added to new children of the page. Arrays the component already set are left alone.
			foreach (FieldInfo f in typeof(FriendManagementDriven).GetFields())
			{
				if (!f.FieldType.IsArray || f.GetValue(page) != null)
					continue;
				Type type = f.FieldType.GetElementType();
				Array blanks = Array.CreateInstance(type, 8);
				for (int i = 0; i < blanks.Length; i++)
				{
					GameObject blank = new GameObject(f.Name + i);
					blank.transform.SetParent(go.transform, false);
					blanks.SetValue(type == typeof(GameObject) ? blank : blank.AddComponent(type), i);
				}
				f.SetValue(page, blanks);
			}
			// The two arrays pair up by position: driver i gets a UIReuseScrollView and grid i
			// becomes its child. Both arrays must therefore list the five lists in the same order.
			Component[] drivers = { page.m_scrGameFriend, page.m_scrSocialFriend, page.m_scrRequestFriend, page.m_scrRecommandFriend, page.m_scrFriendStadium };
			UIReuseGrid[] grids = { page.m_gridGameFriend, page.m_gridSocialFriend, page.m_gridRequestFriend, page.m_gridRecommendFriend, page.m_gridFriendStadiumList };
			for (int i = 0; i < drivers.Length; i++)
			{
				drivers[i].gameObject.AddComponent<UIReuseScrollView>();
				grids[i].transform.SetParent(drivers[i].transform, false);
			}
			// The recommendation driver is flagged, and a StadiumMap texture is put under the
			// first tab panel, before the page becomes active.
			page.m_scrRecommandFriend.m_isRecommend = true;
			new GameObject("StadiumMap").AddComponent<UITexture>().transform.SetParent(page.m_TabPanel[0].transform, false);
			go.SetActive(true);
			return page;
		}

		// The sound player the menu scene carries (its Resources prefab is art), with its effect
		// channels wired as the scene wires them.
		// Closes the page, so that no later request finds it (the page keeps itself in a static).
		static void CloseFriendPage()
		{
			// The page is found by its own name, and its parent, the root FriendPage creates, is
			// destroyed, which takes the page with it.
			GameObject old = GameObject.Find("0.FriendManagePage");
			if (old != null)
				UnityEngine.Object.DestroyImmediate(old.transform.parent.gameObject);
		}

		static void ClearFriends()
		{
			// Four lists are cleared here; the invitation list and the stadium info are left as
			// they are.
			Net_FriendManagement fm = Net_FriendManagement.GetInstance();
			fm.m_listGameFriendData.Clear();
			fm.m_listKakaoFriendData.Clear();
			fm.m_stRequestFriendRecommands.m_listRecvReqFriend.Clear();
			fm.m_stRequestFriendRecommands.m_listRecommFriend.Clear();
			MenuDirector.GetInstance().m_bGuest = false;
			ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
		}

		static void RunUntilRequests(WebServer server, int nCount)
		{
			// RunUntil's result is ignored, so a wait that runs out lets the test carry on and
			// fail at its next assertion. The reply check requires m_RecvMsg to be non-empty.
			Player.RunUntil(() => server.Requests.Count >= nCount && Net_Data.GetInstance().m_RecvMsg != string.Empty);
		}

		[Fact]
		public void FriendMenuKeepsGuestsOutAndOpensOnTheGameFriends()
		{
			using (WebServer server = Web.Start())
			{
				ClearFriends();
				SetSocialFriends(new string[0], new[] { "s1", "s2" });
				// The menu flag starts false, so the guest check below can show that a refused tap
				// left it untouched.
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				// The friends page opens in Menu_Main, on the title's tables; its stadium tab asks for the level.
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				// The scene is loaded with these four objects, MainMenu is disabled, and the
				// player data is reloaded from scratch by clearing m_bLoad before InitLoad.
				Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
				MainMenu.GetInstance().enabled = false;
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				server.Answer(EnumList.eWEBCOMM.GAME_STADIUMBASICINFO, "\"stadium_level\":1");
				// The quick menu's Start lays out its scene buttons, so only its tap runs here.
				GameObject go = new GameObject("QuickMenuPopup");
				// The object stays inactive, so QuickMenuPopup's Start never runs and only
				// cbFriendManagement is exercised.
				go.SetActive(false);
				QuickMenuPopup menu = go.AddComponent<QuickMenuPopup>();

				// As a guest, cbFriendManagement sends nothing and leaves the menu flag false.
				MenuDirector.GetInstance().m_bGuest = true;
				menu.cbFriendManagement();
				Assert.Empty(server.Requests);
				Assert.False(Net_Data.GetInstance().m_bMenu_Btn_Flag);

				MenuDirector.GetInstance().m_bGuest = false;
				// The reply holds two friend rows and a friend_max of 30. The first row gives
				// index 101, stadium level 4 and social point true; the second gives sort 1 and
				// social point false.
				server.Answer(EnumList.eWEBCOMM.FRIEND_MAGUUSERLIST, "\"friend_max\":30,\"friend_list\":[[101,\"Kim\",3,2,4,60,\"\",1,1,0,1,100,100001,1,200003,1],[102,\"Lee\",1,5,1,0,\"\",0,0,0,1,100,100001,1,200003,1]]");
				menu.cbFriendManagement();
				Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.FRIENDMANAGE, 3f));

				// sns_idx joins the social ids set above with commas, giving "s1,s2".
				Assert.Equal("s1,s2", (string)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["sns_idx"]);
				List<Net_FriendManagement.ST_FRIEND_DATA> friends = Net_FriendManagement.GetInstance().m_listGameFriendData;
				Assert.Equal(2, friends.Count);
				Assert.Equal(101, friends[0].nUserIndex);
				Assert.Equal("Kim", friends[0].strUserName);
				Assert.Equal(4, friends[0].nStadiumLevel);
				Assert.True(friends[0].bSocialPoint);
				Assert.False(friends[1].bSocialPoint);
				Assert.Equal(1, friends[1].nSort);
				Assert.Equal(30, Net_Data.GetInstance().m_nGameFrinedMax);
				// The first page went out; the menu asks for the next.
				Assert.Equal(1, Net_Data.GetInstance().m_stMaguUserCnt);
				// The friends page comes up here, its own requests to this server.
				Player.NoExceptions(() => StartupScene.Frames(5));
				// The flag and the quick menu's object are reset so later tests do not find them.
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				UnityEngine.Object.DestroyImmediate(go);
			}
		}

		[Fact]
		public void AcceptedFriendRequestLeavesTheListAndJoinsTheFriends()
		{
			using (WebServer server = Web.Start())
			{
				ClearFriends();
				SetSocialFriends(new[] { "k201" }, new string[0]);
				// Each request row holds a request id, a user index, a name and a social id. The
				// first row's k201 matches the app friend set above, and the second row has no
				// social id. Any received request turns the request icon on.
				server.Answer(EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST, "\"request_list\":[[7,201,\"Park\",\"k201\"],[8,202,\"Choi\",\"\"]],\"recommend_list\":[[301,\"Jung\",\"\"]]");
				server.Request(EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST);
				Net_FriendManagement.ST_REQUEST_FRIEND_RECOMMANDS req = Net_FriendManagement.GetInstance().m_stRequestFriendRecommands;
				Assert.Equal(2, req.m_listRecvReqFriend.Count);
				Assert.Equal(8, req.m_listRecvReqFriend[1].nRequestID);
				Assert.Equal(202, req.m_listRecvReqFriend[1].nUserIndex);
				Assert.Equal(301, req.m_listRecommFriend[0].nUserIndex);
				Assert.True(Net_Data.GetInstance().m_bNewIcon_FriendReq);

				FriendManagementDriven page = FriendPage();
				// Park is already a friend of the social account: accepting is refused.
				page.ReqYesBtn(0);
				// Only the list request has gone out, so the refused accept sent nothing.
				Assert.Single(server.Requests);

				server.Answer(EnumList.eWEBCOMM.FRIEND_REQUESTRESULT, "\"friend\":[202,\"Choi\",2,3,1,0,\"\",1,0,0,1,100,100001,1,200003,1]");
				// ReqYesBtn(1) picks the second request and RequestCallEvent(1) answers yes,
				// sending request id 8 with is_accept 1. That request leaves the list, the reply's
				// friend 202 becomes the first game friend, and the grid shows one request.
				page.ReqYesBtn(1);
				page.RequestCallEvent(1);
				RunUntilRequests(server, 2);

				LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests[1].Value);
				Assert.Equal(8, (int)body["buddy_request_idx"]);
				Assert.Equal(1, (int)body["is_accept"]);
				Assert.Single(req.m_listRecvReqFriend);
				Assert.Equal("Park", req.m_listRecvReqFriend[0].strGameName);
				Assert.Equal(202, Net_FriendManagement.GetInstance().m_listGameFriendData[0].nUserIndex);
				Assert.Equal(1, page.m_gridRequestFriend.MaxItemData);
				CloseFriendPage();
			}
		}

		[Fact]
		public void FoundPlayerIsAskedAsFriendByTheRecommendationOrTheSearchIndex()
		{
			using (WebServer server = Web.Start())
			{
				ClearFriends();
				// A recommendation for user 301 is added. The stored friend-request list is
				// emptied in PlayerPrefs and Net_Data, so at the end the list holds only this
				// test's requests.
				Net_FriendManagement.ST_REQ_FRIEND_DATA jung = new Net_FriendManagement.ST_REQ_FRIEND_DATA();
				jung.nUserIndex = 301;
				jung.strGameName = "Jung";
				Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecommFriend.Add(jung);
				PlayerPrefs.SetString("FriendList", "");
				Net_Data.GetInstance().m_strFriendReqList = string.Empty;
				Net_Data.GetInstance().m_stClientFriendReqList = null;
				FriendManagementDriven page = FriendPage();
				server.Answer(EnumList.eWEBCOMM.FRIEND_REQUEST, "");

				// SearchFriendBtn sends the name typed (its input filter is in the bundles' text table).
				server.Answer(EnumList.eWEBCOMM.FRIEND_GAMESEARCH, "\"account_idx\":404,\"nickname\":\"Yoon\"");
				// The typed name goes out as it was stored. The reply sets the found index 404 and
				// replaces the stored name with the found nickname.
				Net_Data.GetInstance().m_strSearchFriend_ID = "yoon";
				Assert.Equal("yoon", (string)server.Request(EnumList.eWEBCOMM.FRIEND_GAMESEARCH)["nickname"]);
				Assert.Equal(404, Net_Data.GetInstance().m_nSearchFriend_ID);
				Assert.Equal("Yoon", Net_Data.GetInstance().m_strSearchFriend_ID);

				// The found player's popup is answered yes.
				page.SearchFriendEvent(1);
				// Request 2 is the friend request sent to the found index 404.
				RunUntilRequests(server, 2);
				Assert.Equal(404, (int)LitJson.JsonMapper.ToObject(server.Requests[1].Value)["friend_account_idx"]);

				// A search answering account_idx 0 with the recommendation's nickname makes the
				// yes fall back to that recommendation's index, 301. Requests 3 and 4 are that
				// search and the friend request, and PlayerPrefs ends with both indices joined by
				// "/".
				server.Answer(EnumList.eWEBCOMM.FRIEND_GAMESEARCH, "\"account_idx\":0,\"nickname\":\"Jung\"");
				server.Request(EnumList.eWEBCOMM.FRIEND_GAMESEARCH);
				page.SearchFriendEvent(1);
				RunUntilRequests(server, 4);
				Assert.Equal(301, (int)LitJson.JsonMapper.ToObject(server.Requests[3].Value)["friend_account_idx"]);
				Assert.Equal("404/301", PlayerPrefs.GetString("FriendList"));
				CloseFriendPage();
			}
		}

		[Fact]
		public void InvitationListMarksTheSocialFriendsInvitedAlready()
		{
			using (WebServer server = Web.Start())
			{
				ClearFriends();
				SetSocialFriends(new string[0], new[] { "o1", "o2", "o3" });
				// The send maximum is set to 2 beforehand; after the reply it must read 0.
				Net_Data.GetInstance().m_nKakaoSendMax = 2;
				server.Answer(EnumList.eWEBCOMM.FRIEND_KAKAO_INVITE_INFO, "\"invited_list\":[\"o2\"],\"invite_total_count\":4,\"invite_day_count\":1");
				// The invitation tab asks for it once its reward texts (from the bundles) are set.
				Net_FriendManagement.GetInstance().m_stKakaoInviteReq.RequestStart();
				RunUntilRequests(server, 1);

				// All three other-friend ids go out comma-joined. An entry is marked invited only
				// when its id appears in invited_list, so only the second, o2, is.
				Assert.Equal("o1,o2,o3", (string)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["sns_idx"]);
				List<Net_FriendManagement.ST_FRIEND_DATA> list = Net_FriendManagement.GetInstance().m_listNonMG2UserData;
				Assert.Equal(3, list.Count);
				Assert.Equal("other o3", list[2].strKakaoName);
				Assert.False(list[0].bInvited);
				Assert.True(list[1].bInvited);
				Assert.False(list[2].bInvited);
				Assert.Equal(4, Net_Data.GetInstance().m_nReqKakaoTotalCnt);
				Assert.Equal(1, Net_Data.GetInstance().m_nReqKakaoDayCnt);
				Assert.Equal(0, Net_Data.GetInstance().m_nKakaoSendMax);
			}
		}

		[Fact]
		public void StadiumUpgradeNeedsItsPriceAndTakesTheOutcome()
		{
			using (WebServer server = Web.Start())
			{
				ClearFriends();
				FriendManagementDriven page = FriendPage();
				// Stadium level 3, a zero fail count and bNetCheck false let the later wait on
				// bNetCheck see only this test's reply.
				Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel = 3;
				PlayerData.GetInstance().StadiumUpgradeFail = 0;
				Net_Data.GetInstance().bNetCheck = false;

				// At 29999 gold StadiumLevelUp(1) sends nothing, while at 30000 it does, so the
				// price for this level is exactly 30000.
				UserInfo.GetInstance().m_stUserInfo.nGuny = 29999;
				page.StadiumLevelUp(1);
				Player.RunUntil(() => false, 0.2f);
				Assert.Empty(server.Requests);

				UserInfo.GetInstance().m_stUserInfo.nGuny = 30000;
				// is_success 0 clears m_bSuccess. fail_per arrives as the string "0.25" and is
				// read as a float, and fail_count and guny replace the stored fail count and gold.
				server.Answer(EnumList.eWEBCOMM.GAME_STADIUMLEVELUP, "\"is_success\":0,\"fail_per\":\"0.25\",\"fail_count\":2,\"guny\":1000");
				page.StadiumLevelUp(1);
				Assert.True(Player.RunUntil(() => Net_Data.GetInstance().bNetCheck, 3f));
				Assert.False(Net_Data.GetInstance().m_bSuccess);
				Assert.Equal(0.25f, Net_Data.GetInstance().m_fFailPer);
				Assert.Equal(2, PlayerData.GetInstance().StadiumUpgradeFail);
				Assert.Equal(1000, UserInfo.GetInstance().m_stUserInfo.nGuny);
				CloseFriendPage();
			}
		}

		[Fact]
		public void StadiumVisitExploresTheChosenFriendOnceAndPaysItsFind()
		{
			using (WebServer server = Web.Start())
			{
				ClearFriends();
				// The stadium tables of level 1 (Database reads them from the bundles' data files).
				PlayerData pd = PlayerData.GetInstance();
				pd.m_stSocialItem.Clear();
				for (int i = 0; i < 2; i++)
				{
					stSOCIAL_ITEM item = new stSOCIAL_ITEM();
					item.Clear();
					pd.m_stSocialItem.Add(item);
				}
				pd.m_stSocial_VisitTimeList.Clear();
				pd.m_stSocial_VisitTimeList.Add(new stSocial_VisitTime { nLevel = 1, fTime = 135 });
				pd.m_stStadiumLevelUpList.Clear();
				pd.m_stStadiumLevelUpList.Add(new PlayerData.stSTADIUM_LEVELUP { level = 1, price = 10000 });
				// sns_idx "me1" is what the reward request must send.
				Net_Data.GetInstance().m_nLoginData.sns_idx = "me1";
				FriendManagementDriven page = FriendPage();

				// Friends 101 and 102 have stadiums, and 102 is waiting to be explored, which
				// turns the explore icon on.
				server.Answer(EnumList.eWEBCOMM.GAME_STADIUMBASICINFO, "\"stadium_level\":1,\"friend_stadium_list\":[101,102],\"explore_list\":[102]");
				server.Request(EnumList.eWEBCOMM.GAME_STADIUMBASICINFO);
				Net_FriendManagement.ST_STADIUM_INFO info = Net_FriendManagement.GetInstance().m_stStadiumInfo;
				Assert.Equal(1, info.nStadiumLevel);
				Assert.Equal(102, info.listFriendStadiumData[1].UserIndex);
				Assert.True(Net_Data.GetInstance().m_bNewIcon_StadiumExplore);

				server.Answer(EnumList.eWEBCOMM.GAME_STADIUMVISIT, "");
				// StadiumExploreBtn(1) picks the second stadium friend, 102, and
				// StadiumExploreStart(1) answers yes. The visit empties the explore list, turns
				// the icon off and shows the level text and price.
				page.StadiumExploreBtn(1);
				// The explore window is answered yes.
				page.StadiumExploreStart(1);
				RunUntilRequests(server, 2);
				Assert.Equal(102, (int)LitJson.JsonMapper.ToObject(server.Requests[1].Value)["friend_account_idx"]);
				Assert.Empty(info.listExploreData);
				Assert.False(Net_Data.GetInstance().m_bNewIcon_StadiumExplore);
				Assert.Equal("LV.1", page.m_StadiumText[1].text);
				Assert.Equal("10,000", page.m_LevelUpGoldText.text);

				// Social points start at 0. The reward reply's one entry, with count 300, becomes
				// the only gift, and its social_point of 25 replaces the stored points.
				UserInfo.GetInstance().m_stUserInfo.nSocialPoint = 0;
				server.Answer(EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD, "\"reward_list\":[[1,0,300,0]],\"social_point\":25");
				page.StadiumRewardBtn(1);
				RunUntilRequests(server, 3);
				LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests[2].Value);
				Assert.Equal(102, (int)body["friend_account_idx"]);
				Assert.Equal("me1", (string)body["sns_idx"]);
				Assert.Single(Net_Data.GetInstance().m_RecvGiftList);
				Assert.Equal(300, Net_Data.GetInstance().m_RecvGiftList[0].nCount);
				Assert.Equal(25, UserInfo.GetInstance().m_stUserInfo.nSocialPoint);
				CloseFriendPage();
			}
		}
	}
}
