using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The server stand-in's accounts as the game meets them: each sign-in key its own account, team
	/// and nickname; the optional features its config turns on (the guest login, the coupon); the
	/// account's data the jobs list (missions, a new user's missions, a friend request, a gear piece).
	/// </summary>
	public class ServerAccountTests
	{
		/// <summary>The login the title sends once the platform signed in with this key.</summary>
		static void Login(WebServer server, string strKey)
		{
			Net_Data.GetInstance().m_nLoginData.sns_idx = strKey;
			Net_Data.GetInstance().m_nServerVersion = 0;
			server.Request(EnumList.eWEBCOMM.LOGIN);
		}

		/// <summary>The title's start: the platform's user, the account cleared (InitData), the text table and the local tables.</summary>
		static void Tables()
		{
			Player.SignIn();
			UserInfo.GetInstance().m_stUserInfo.Clear();
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
		}

		/// <summary>What a login with no team leaves (Menu_Main's team creation, its chat manager) goes, as the program's end takes it.</summary>
		static void Leave()
		{
			Net_Recv.GetInstance().m_bCreateTeam = false;
			Player.RemoveChat();
		}

		/// <summary>A new account signed in with its team made and past the tutorial (whose end logs in anew), in the lobby its login ends on.</summary>
		static void Lobby(WebServer server)
		{
			Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
			// The sign-in's friends (none), as its user info asks for them.
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList(0, 0));
			Tables();
			Login(server, "111");
			Net_Data.GetInstance().m_strBufNickName = "Slugger";
			CreateTeamDataManager.instance.m_iTeamIdx = 0;
			server.Request(EnumList.eWEBCOMM.GAME_TEAMCREATE);
			Net_Recv.GetInstance().m_bCreateTeam = false;
			Login(server, "111");
			Assert.True(Player.RunUntil(() => Object.FindObjectOfType<MainLobbyPage>() != null && server.Requests.Any(r => r.Key == "game/energycheck") && !Player.Locked));
			// (and the new account's weekly rank reward, which the entry asks for)
			Player.Answered();
			StartupScene.Frames(2);
		}

		[Fact]
		public void TheServersConfigOffersTheGuestLoginWithItsNotice()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Download", "Panel"))
			{
				Player.NoExceptions(() => {
					MenuDirector.GetInstance().m_bAutoLogin = false;
					Player.LoadScene("Menu_Login");
					StartupScene.Frames(2);
					// The title's guest button shows; its tap asks the server for the guest notice first.
					GameObject.Find("Panel/Login_KakaoBtn(Clone)/GuestLogin").SendMessage("OnClick");
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_GUESTMESSAGE)) && !Player.Locked));
				});
			}
		}

		[Fact]
		public void EachSignInKeyHasItsOwnAccountWithItsOwnTeamAndNickname()
		{
			using (WebServer server = Web.Start(true))
			{
				UserInfo.ST_USERINFO user() => UserInfo.GetInstance().m_stUserInfo;
				try
				{
					Tables();
					Player.NoExceptions(() => {
						// A first sign-in: a new account with no team, which the player makes.
						Login(server, "111");
						Assert.Equal(WebServer.FirstAccount, user().nUserSeq);
						Assert.Equal(-1, user().nTeamIndex);
						Net_Data.GetInstance().m_strBufNickName = "Slugger";
						CreateTeamDataManager.instance.m_iTeamIdx = 0;
						server.Request(EnumList.eWEBCOMM.GAME_TEAMCREATE);

						// Another key on the same server: an account of its own, still to make its team.
						Login(server, "222");
						Assert.NotEqual(WebServer.FirstAccount, user().nUserSeq);
						Assert.NotEqual(WebServer.RivalAccount, user().nUserSeq);
						Assert.Equal(-1, user().nTeamIndex);
						Assert.Equal(string.Empty, user().strNickName);

						// The first key signs in again: its own account, team and nickname.
						Login(server, "111");
						Assert.Equal(WebServer.FirstAccount, user().nUserSeq);
						Assert.Equal("Slugger", user().strNickName);
						Assert.NotEqual(-1, user().nTeamIndex);
					});
				}
				finally
				{
					Leave();
				}
			}
		}

		[Fact]
		public void TheMissionButtonListsTheAccountsMissionsFromTheMissionTable()
		{
			using (WebServer server = Web.Start(true))
			{
				try
				{
					Player.NoExceptions(() => {
						Lobby(server);
						// A new user's missions, the first of the shipped new-user table.
						Assert.True(AchieveManager.instance.IsNewReturnMissionUser());
						Assert.Equal("Mission 1", Mission_NewReturnUserMgr.instance.GetCurrentMissionInfo().title);
						// The top bar shows the new user's icon alone; its tap opens those missions.
						Assert.Null(GameObject.Find("Frame_Top/m_MissionReturnUser"));
						GameObject.Find("Frame_Top/m_MissionNewUser").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<Mission_NewReturnUser>() != null));
						Object.Destroy(Object.FindObjectOfType<Mission_NewReturnUser>().gameObject);
						// The quick menu's mission button: the daily and weekly missions, rows of the shipped mission table.
						GameObject.Find("btnMission").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => GameObject.Find("m_ScrollDay/Grid/clip_0/Name") != null && !Player.Locked));
					});
					// (claimable ones first: the order follows the progress)
					string[] daily = { "Mission 1", "Mission 2", "Mission 3" };
					Assert.Equal(daily, MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.DAILY).Select(m => m.strName).OrderBy(n => n).ToArray());
					Assert.Contains(GameObject.Find("m_ScrollDay/Grid/clip_0/Name").GetComponent<UILabel>().text, daily);
					Assert.Contains(GameObject.Find("m_ScrollDay/Grid/clip_1/Name").GetComponent<UILabel>().text, daily);
					Assert.Equal("Mission 11", GameObject.Find("m_ScrollWeekly/Grid/clip_0/Name").GetComponent<UILabel>().text);
				}
				finally
				{
					ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
					Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
					Leave();
				}
			}
		}

		[Fact]
		public void TheAccountsGearIsWornThroughTheGearPage()
		{
			using (WebServer server = Web.Start(true))
			{
				try
				{
					string path = WebServer.PathOf(EnumList.eWEBCOMM.ITEM_ACCOUNTGEAREQUIP);
					Player.NoExceptions(() => {
						Lobby(server);
						// The gear the login asked for: the account's piece of the shipped gear table.
						Assert.Equal(1, Assert.Single(UserInfo.GetInstance().m_stTotalEquipHaveList_new).nIndex);
						// The lobby's equipment button; the first batter tapped twice picks him, the
						// gear piece tapped twice asks to wear it, the popup's confirm wears it.
						GameObject.Find("btnEquipment").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => GameObject.Find("m_pGrid0/0/0") != null && !Player.Locked));
						StartupScene.Frames(2);
						GameObject.Find("m_pGrid0/0/0").SendMessage("OnClick");
						GameObject.Find("m_pGrid0/0/0").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => GameObject.Find("m_ItemScroll/Grid/0/Equip_Card0") != null));
						GameObject.Find("m_ItemScroll/Grid/0/Equip_Card0").SendMessage("OnClick");
						GameObject.Find("m_ItemScroll/Grid/0/Equip_Card0").SendMessage("OnClick");
						GameObject.Find("m_Popup/m_PopBtn0/1").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == path) && !Player.Locked));
					});
					LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests.Single(r => r.Key == path).Value);
					Assert.Equal(5001, (int)body["account_equipment_idx"]);
					Assert.Equal(1, (int)body["equipment_idx"]);
					Assert.Equal(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].serial_idx, (long)body["account_player_idx"]);
					// The batter wears it.
					Assert.Equal(1, PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].m_equipData_new.nIndex[0]);
				}
				finally
				{
					ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
					Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
					Leave();
				}
			}
		}

		[Fact]
		public void AFriendRequestOfTheAccountIsAcceptedThroughItsButtons()
		{
			using (WebServer server = Web.Start(true))
			{
				Net_FriendManagement fm = Net_FriendManagement.GetInstance();
				fm.m_listGameFriendData.Clear();
				fm.m_stRequestFriendRecommands.m_listRecvReqFriend.Clear();
				MenuDirector.GetInstance().m_bGuest = false;
				try
				{
					Player.NoExceptions(() => {
						Lobby(server);
						// The lobby's quick menu shows the coupon button; it opens the coupon view (closed at once).
						GameObject.Find("btnQuickMenu6").SendMessage("OnClick");
						// The lobby's quick menu opens the friends page, its request tab the requests.
						GameObject.Find("btnQuickMenu0").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.FRIENDMANAGE && !Player.Locked));
						StartupScene.Frames(2);
						GameObject.Find("m_TabBtn3").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => GameObject.Find("m_gridRequestFriend/FriendReq_0/btn_Yes") != null && !Player.Locked));
						Assert.Equal(WebServer.RivalAccount, Assert.Single(fm.m_stRequestFriendRecommands.m_listRecvReqFriend).nUserIndex);
						int nFriends = fm.m_listGameFriendData.Count;

						// Its accept button, then the confirm popup's yes.
						GameObject.Find("m_gridRequestFriend/FriendReq_0/btn_Yes").SendMessage("OnClick");
						StartupScene.Frames(1);
						Object.FindObjectsOfType<PopupCtrl>().Single(p => p.transform.Find("btn_yes") != null && p.transform.Find("btn_yes").gameObject.activeInHierarchy)
							.transform.Find("btn_yes").SendMessage("OnClick");
						string path = WebServer.PathOf(EnumList.eWEBCOMM.FRIEND_REQUESTRESULT);
						Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == path) && !Player.Locked));
						LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == path).Value);
						Assert.Equal(1, (int)body["buddy_request_idx"]);
						// The request leaves the list; its account joins the friends.
						Assert.Empty(fm.m_stRequestFriendRecommands.m_listRecvReqFriend);
						Assert.Equal(nFriends + 1, fm.m_listGameFriendData.Count);
						Assert.Equal(WebServer.RivalAccount, fm.m_listGameFriendData.Last().nUserIndex);
					});
				}
				finally
				{
					ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
					Util.PopupBox.GetInstance().DeletePopupAll();
					Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
					Leave();
				}
			}
		}
	}
}
