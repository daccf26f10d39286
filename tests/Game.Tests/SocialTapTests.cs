using System;
using System.IO;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The social jobs as the lobby's buttons reach them, on the server stand-in's account.</summary>
	public class SocialTapTests
	{
		/// <summary>
		/// Logs the replies' account in (its team made, every tutorial done), enters Menu_Main on the
		/// lobby and runs the taps; no exception may be logged.
		/// </summary>
		static void InTheLobby(Action<WebServer> taps, Action<LitJson.JsonData> replies = null)
		{
			// (every path answered from the replies as given, with the test's changes)
			WebServer server = Player.EnterLobby(replies ?? (json => { }));
			try
			{
				Player.NoExceptions(() => taps(server));
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		// A tap on the object the path finds (active), then the reply its request asked for.
		static void Tap(string path)
		{
			GameObject go = null;
			Player.RunUntil(() => (go = GameObject.Find(path)) != null, 3f);
			Tap(go, path);
		}

		static void Tap(GameObject go, string path)
		{
			Assert.True(go != null && go.activeInHierarchy, "no active " + path);
			go.SendMessage("OnClick");
			StartupScene.Frames(1);
			Player.Answered();
			StartupScene.Frames(2);
		}

		static LitJson.JsonData Sent(WebServer server, EnumList.eWEBCOMM eType)
		{
			string path = WebServer.PathOf(eType);
			Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == path), 5f), path + " not sent");
			return LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == path).Value);
		}

		static string Label(string path)
		{
			return GameObject.Find(path).GetComponent<UILabel>().text;
		}

		// The lobby's quick menu button opens the friends page on the server's friend list.
		static void OpenFriends(WebServer server)
		{
			Tap("m_QuickMenuPopup/btnQuickMenu0");
			Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") != null && !Player.Locked, 5f));
			StartupScene.Frames(2);
		}

		[Fact]
		public void TheFriendListsDrawAFriendARequestAndARecommendationAndTheTabsSwitch()
		{
			InTheLobby(server => {
				OpenFriends(server);
				Tap("0.FriendManagePage/m_TabBtn1");
				Assert.True(GameObject.Find("0.FriendManagePage/m_TabPanel1") != null);
				Assert.Equal("Rival", Label("m_gridGameFriend/GameFriend_0/Name"));
				// The request tab asks for the requests and recommendations: the one received lists
				// with its accept button, the recommended one with its ask button.
				Tap("0.FriendManagePage/m_TabBtn3");
				Sent(server, EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST);
				Assert.Equal("Lee", Label("m_gridRequestFriend/FriendReq_0/Name"));
				Assert.NotNull(GameObject.Find("m_gridRequestFriend/FriendReq_0/btn_Yes"));
				Assert.Equal("Rival", Label("m_gridRecommendFriend/FriendReq_0/Name"));
				Assert.NotNull(GameObject.Find("m_gridRecommendFriend/FriendReq_0/btn_Request"));
				Assert.Null(GameObject.Find("m_gridRecommendFriend/FriendReq_0/btn_Yes"));
				Assert.Null(GameObject.Find("0.FriendManagePage/m_EmptyOBJ4"));
				// The received request accepted: the confirmation's yes sends the answer.
				Tap("m_gridRequestFriend/FriendReq_0/btn_Yes");
				Tap("btn_yes");
				Assert.Equal(1, (int)Sent(server, EnumList.eWEBCOMM.FRIEND_REQUESTRESULT)["is_accept"]);
			}, json => json["friend/requestandrecommendlist"]["request_list"] = LitJson.JsonMapper.ToObject("[[7, 10003, \"Lee\", \"10003\"]]"));
		}

		[Fact]
		public void AFriendsRowSendsHimOneSocialPoint()
		{
			InTheLobby(server => {
				OpenFriends(server);
				Tap("0.FriendManagePage/m_TabBtn1");
				Tap("m_gridGameFriend/GameFriend_0/btn_SocialPoint");
				LitJson.JsonData body = Sent(server, EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
				Assert.Equal(10002, (int)body["friend_account_idx"]);
				Assert.Equal(0, (int)body["send_type"]);
				// His point went today: the row's button goes.
				Assert.True(Player.RunUntil(() => GameObject.Find("m_gridGameFriend/GameFriend_0/btn_SocialPoint") == null, 3f));
				Assert.Equal(0, Net_Data.GetInstance().m_nSocialSendMax);
			});
		}

		[Fact]
		public void TheInvitationTabShowsItsFiveRewards()
		{
			InTheLobby(server => {
				OpenFriends(server);
				Tap("0.FriendManagePage/m_TabBtn2");
				Sent(server, EnumList.eWEBCOMM.FRIEND_KAKAO_INVITE_INFO);
				Assert.True(GameObject.Find("0.FriendManagePage/m_TabPanel2") != null);
				Assert.Equal(5, GameObject.Find("0.FriendManagePage/m_TabPanel2").GetComponentsInChildren<RewardCard>().Length);
				Assert.Equal(PlayerData.GetInstance().m_stKakao_Invite_data[4].title, Label("0.FriendManagePage/m_InviteRewardLabel0"));
				Assert.Equal(PlayerData.GetInstance().m_stKakao_Invite_data[0].desc, Label("0.FriendManagePage/m_InviteRewardLabel9"));
			});
		}

		[Fact]
		public void TheStadiumGoesUpOneLevelAPurchase()
		{
			InTheLobby(server => {
				OpenFriends(server);
				Tap("0.FriendManagePage/m_TabBtn0");
				Net_FriendManagement.ST_STADIUM_INFO info = Net_FriendManagement.GetInstance().m_stStadiumInfo;
				Assert.Equal(1, info.nStadiumLevel);
				PlayerData.GetInstance().StadiumUpgradeFail = 0;
				Tap("m_TabPanel0/btn_StadiumUp");
				Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<StadiumUpPopup>() != null, 3f));
				// The first tap on the upgrade button buys the level; the close button waits for the end.
				Transform popup = UnityEngine.Object.FindObjectOfType<StadiumUpPopup>().transform;
				Tap(popup.Find("m_ButtonType0").gameObject, "m_ButtonType0");
				Sent(server, EnumList.eWEBCOMM.GAME_STADIUMLEVELUP);
				Assert.False(popup.Find("btn_Close").gameObject.activeSelf);
				Assert.True(Player.RunUntil(() => popup.Find("m_ButtonType1").gameObject.activeSelf, 8f));
				Assert.Equal(2, info.nStadiumLevel);
				Tap(popup.Find("m_ButtonType1").gameObject, "m_ButtonType1");
				Tap(popup.Find("btn_Close").gameObject, "btn_Close");
				Assert.Null(UnityEngine.Object.FindObjectOfType<StadiumUpPopup>());
				Assert.Equal(2, info.nStadiumLevel);
				Assert.Equal("LV.2", Label("0.FriendManagePage/m_StadiumText1"));
				// A second purchase: the next level's row is read, one more level.
				LevelUp();
				Assert.Equal(3, info.nStadiumLevel);
				Assert.Equal(2, server.Requests.Count(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_STADIUMLEVELUP)));
			});
		}

		// The stadium tab's upgrade button, the popup's upgrade and, once its gauge ends, its buttons to close it.
		static void LevelUp()
		{
			Tap("m_TabPanel0/btn_StadiumUp");
			Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<StadiumUpPopup>() != null, 3f));
			Transform popup = UnityEngine.Object.FindObjectOfType<StadiumUpPopup>().transform;
			Tap(popup.Find("m_ButtonType0").gameObject, "m_ButtonType0");
			Assert.True(Player.RunUntil(() => popup.Find("m_ButtonType1").gameObject.activeSelf, 8f));
			Tap(popup.Find("m_ButtonType1").gameObject, "m_ButtonType1");
			Tap(popup.Find("btn_Close").gameObject, "btn_Close");
		}

		// The top frame's friends button: the friends page, then its stadium tab.
		static void OpenStadium()
		{
			Tap("Frame_Top/btnSocial");
			Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") != null && !Player.Locked, 5f));
			StartupScene.Frames(2);
			Tap("0.FriendManagePage/m_TabBtn0");
			Assert.True(Player.RunUntil(() => !Player.Locked, 5f));
		}

		[Fact]
		public void TheStadiumsLevelUpsStayWhenItsTabIsOpenedAgain()
		{
			// (the replies file's own answers, which the server stand-in gives the level it keeps)
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					OpenStadium();
					Assert.Equal("LV.1", Label("0.FriendManagePage/m_StadiumText1"));
					LevelUp();
					LevelUp();
					Assert.Equal("LV.3", Label("0.FriendManagePage/m_StadiumText1"));
					// Back to the lobby and the stadium tab again: its info gives the level the two level-ups made.
					Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") == null, 5f));
					string path = WebServer.PathOf(EnumList.eWEBCOMM.GAME_STADIUMBASICINFO);
					int nAsked = server.Requests.Count(r => r.Key == path);
					OpenStadium();
					Assert.Equal(nAsked + 1, server.Requests.Count(r => r.Key == path));
					Assert.Equal("LV.3", Label("0.FriendManagePage/m_StadiumText1"));
				});
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheClubHousesFacilityTabUpgradesTheClubHouse()
		{
			InTheLobby(server => {
				Tap("ClubButton");
				Assert.True(Player.RunUntil(() => GameObject.Find("2.Facility") != null, 3f));
				Tap("2.Facility");
				Tap("Facility0/m_objActive/m_objMasterBtn");
				Assert.NotNull(GameObject.Find("m_objExPopup"));
				Tap("m_objExPopup/btn_ExCall");
				Assert.Equal(1, (int)Sent(server, EnumList.eWEBCOMM.CLUB_FACILITYLEVELUP)["facility_type"]);
				Assert.Equal(2, PlayerData.GetInstance().getClubManager().getMyClub().clubHouseLv);
				Assert.Null(GameObject.Find("m_objExPopup"));
			});
		}

		[Fact]
		public void AClubListRowsJoinButtonAsksToJoin()
		{
			InTheLobby(server => {
				Tap("ClubButton");
				Assert.True(Player.RunUntil(() => GameObject.Find("m_ClubListGrid/ClubListItem_0/btn_Join") != null, 3f));
				Tap("m_ClubListGrid/ClubListItem_0/btn_Join");
				Assert.Equal(21, (int)Sent(server, EnumList.eWEBCOMM.CLUB_SIGNUP)["club_idx"]);
			}, json => {
				json["club/info"]["is_join"] = 0;
				json["club/info"]["club_list"] = LitJson.JsonMapper.ToObject("[[21,\"Lions\",3,2,900,\"Boss\",8,20,5,100,50,7000,\"hello\",0,0,0,1,1,1,4,2]]");
			});
		}

		[Fact]
		public void TheRecordRanksTabsSwitch()
		{
			// (the season's goal popup opened by its reply, whose goal prices it reads, not by hand on what an earlier test left)
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
				BoastAndRankTests.ToTheRecordRanks(lobby, () => Player.NoExceptions(() => {
					Assert.NotNull(GameObject.Find("m_TabPanel1"));
					Tap("m_TabButton/3");
					Assert.NotNull(GameObject.Find("m_TabPanel3"));
					Assert.Null(GameObject.Find("m_TabPanel1"));
				}));
		}

		[Fact]
		public void ARankedPlayersLineUpButtonOpensTheVersusPanelAgainstHim()
		{
			InTheLobby(server => {
				// The lobby's card battle pick (its mode button) checks the league and shows the ranking.
				MainLobbyPage.GetInstance().callbackInnerBattleSingle();
				Assert.True(Player.RunUntil(() => GameObject.Find("m_pScroll_League/Grid/clip_001/LineUp_Btn") != null && !Player.Locked, 5f));
				Assert.Equal("Rival", Net_Data.GetInstance().m_stLeagueInfo.stLeagueList[1].strName);
				Tap("m_pScroll_League/Grid/clip_001/LineUp_Btn");
				Assert.Equal("Rival", (string)Sent(server, EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO)["nickname"]);
				Sent(server, EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST);
				Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.BATTLE && Menu_Battle.GetInstance() != null && Menu_Battle.GetInstance().m_vs_panel.gameObject.activeSelf, 5f));
				Assert.Null(GameObject.Find("RankingPage(Clone)"));
				Assert.Equal(2, PlayerData.GetInstance().m_RivalTeam.db_idx);
			});
		}

		/// <summary>The set-deck popup opened from the lobby, then from the team page: its close button removes it, and the lobby's buttons answer again.</summary>
		[Fact]
		public void TheSetDeckPopupsCloseButtonClosesIt()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
				Player.NoExceptions(() => {
					for (int i = 0; i < 2; i++) {
						lobby.Tap("MainLobbyPage(Clone)/btnSetDeck");
						lobby.Tap(UnityEngine.Object.FindObjectOfType<SetdeckInfo>().name + "/btnClose");
					}
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/btnSetDeckInfo");
					lobby.Tap(UnityEngine.Object.FindObjectOfType<SetdeckInfo>().name + "/btnClose");
					Assert.Null(UnityEngine.Object.FindObjectOfType<SetdeckInfo>());
					Assert.False(MenuDirector.GetInstance().m_bSetDeck);
				});
		}
	}
}
