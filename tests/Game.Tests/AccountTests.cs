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
	/// <summary>The account's screens from the top bar: options, logout, team info, real-team and nickname change, the buy buttons, grade rewards; and the guest login.</summary>
	public class AccountTests
	{
		/// <summary>The option page's account tab's button (logout, withdraw), its confirmation, then its notice's yes, which leaves for the title (no auto login, the account to load again).</summary>
		static void LeaveForTheTitle(string button, Action confirm)
		{
			Player.NoExceptions(() => {
				Player.Tap("btnOption");
				StartupScene.Frames(2);
				Player.Tap("OptionPage/Tab/4");
				Player.Tap(button);
				StartupScene.Frames(1);
				confirm();
				Assert.True(Player.RunUntil(() => GameObject.Find("btn_yes") != null));
				Player.Tap("btn_yes");
				Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Loading"));
			});
			Assert.False(MenuDirector.GetInstance().m_bAutoLogin);
			Assert.False(PlayerData.GetInstance().m_bLoad);
		}

		[Fact]
		public void EachOptionTabOpensAndAPushSwitchSavedIsSentAndGivenBackAtTheNextLogin()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					Player.Tap("btnOption");
					StartupScene.Frames(2);
					for (int i = 4; i >= 0; i--)
					{
						Player.Tap("OptionPage/Tab/" + i);
						Assert.NotNull(GameObject.Find("OptionPage/m_Page" + i));
					}
					// The notice page's gift switch, turned off and saved.
					Player.Tap("OptionPage/Tab/3");
					Assert.True(Database.GetInstance().m_stOption.bGift);
					Player.Tap("m_opt_Gift");
					Assert.False(Database.GetInstance().m_stOption.bGift);
					Player.Tap("OptionPage/btnReturn");
					StartupScene.Frames(1);
					Player.TapFor(server, "btn_yes", "login/optionstatechange");
				});
				LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "login/optionstatechange").Value);
				Assert.Equal(0, (int)body["gift"]);
				Assert.Equal(1, (int)body["event"]);
				Assert.Null(UnityEngine.Object.FindObjectOfType<OptionPage_New>());
				// The next login's account gives the saved switches back.
				Database.GetInstance().m_stOption.bGift = true;
				server.Request(EnumList.eWEBCOMM.LOGIN);
				Assert.False(Database.GetInstance().m_stOption.bGift);
				Assert.True(Database.GetInstance().m_stOption.bEvent);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void LogoutReturnsToATitleThatWaitsForTheLoginAndALoginThenLoadsTheAccount()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				// (the platform's logout answers on a later frame, with the notice)
				LeaveForTheTitle("m_LogOutButton0", () => Player.Tap("btn_yes"));
				Assert.Equal("Menu_Download", MenuDirector.GetInstance().m_strloadScene);

				// The title offers the terms and the login, and sends nothing until the login is tapped.
				int nSent = server.Requests.Count;
				Player.NoExceptions(() => {
					Player.LoadScene("Menu_Login");
					StartupScene.Frames(5);
					Assert.Equal(nSent, server.Requests.Count);
					Player.Tap("Agree0/0");
					Player.Tap("Agree1/1");
					Player.Tap("LoginKr");
					// The login reloads the tables logout dropped: the account's league team is read again.
					Assert.True(Player.RunUntil(() => server.Requests.Skip(nSent).Any(r => r.Key == "login/accountteaminfo") && !Player.Locked));
					StartupScene.Frames(2);
				});
				Assert.Equal(new[] { "login/checkver", "login" }, server.Requests.Skip(nSent).Select(r => r.Key).Take(2));
				Assert.NotNull(PlayerData.GetInstance().GetMyLeagueTeam());
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void WithdrawingLeavesTheGameAndReturnsToATitleThatWaitsForTheLogin()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				// The platform unregisters the account, then the server's leave, with the notice.
				LeaveForTheTitle("btnLeave", () => Player.TapFor(server, "btn_yes", "game/leave"));
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheTeamInfoShowsTheTeamItsOwnerAndCardsAndTheGradeRewardsHoldTheirCards()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					Player.Tap("Frame_Top/btnTeamInfo");
					StartupScene.Frames(3);
				});
				TeamInfoPopup popup = UnityEngine.Object.FindObjectOfType<TeamInfoPopup>();
				int nTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
				Assert.Equal(BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SAMSUNG", nTeam), popup.m_PopupText[0].text);
				Assert.NotEqual(string.Empty, popup.m_PopupText[0].text);
				Assert.Equal("Slugger", popup.m_PlayerName.text);
				// The two best batters' and pitchers' cards, and the next grades' reward cards in their slots.
				Assert.All(popup.m_CardBG, bg => Assert.Equal(1, bg.transform.childCount));
				Assert.All(popup.m_GradeRewardBG, bg => Assert.NotNull(bg.GetComponentInChildren<RewardCard>()));
				Assert.NotNull(popup.transform.Find("btnNickNameChange"));
				Assert.NotNull(popup.transform.Find("btnTeamChange"));

				// The top bar's grade rewards: each row's card is inside the row.
				Player.NoExceptions(() => {
					Player.Tap("Frame_Top/btnGradeReward");
					StartupScene.Frames(3);
				});
				GradeRewardList[] rows = UnityEngine.Object.FindObjectsOfType<GradeRewardList>();
				Assert.NotEmpty(rows);
				Assert.All(rows, row => Assert.Equal(row.m_Parent.transform, row.GetComponentInChildren<RewardCard>().transform.parent));
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheTeamInfosExpBarFillsThePartOfTheLevelDone()
		{
			// (25 of the first level's 100 exp)
			WebServer server = Player.EnterLobby(json => json["login"]["account_info"][5] = 25);
			try
			{
				Player.NoExceptions(() => {
					Player.Tap("Frame_Top/btnTeamInfo");
					StartupScene.Frames(3);
				});
				Assert.Equal(0.25f, UnityEngine.Object.FindObjectOfType<TeamInfoPopup>().m_ProgressBar.value, 2);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void ARealTeamPickedFromTheListIsSentAndTheLobbyReloadsOnIt()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				// (no team league running, as an earlier test's league page may leave it: a running league holds the change)
				TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 0;
				int nTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
				Player.NoExceptions(() => {
					Player.Tap("Frame_Top/btnTeamInfo");
					StartupScene.Frames(2);
					Player.TapFor(server, "btnTeamChange", "item/itemlist");
					Player.Tap("btn_price");
					StartupScene.Frames(2);
				});
				// The list holds the other teams, drawn from its row template.
				TeamChangePopupLogo[] rows = UnityEngine.Object.FindObjectsOfType<TeamChangePopupLogo>().Where(r => r.gameObject.activeInHierarchy).ToArray();
				Assert.NotEmpty(rows);
				Assert.DoesNotContain(nTeam, rows.Select(r => r.Idx));
				int nPick = rows[0].Idx;
				Player.NoExceptions(() => {
					Player.Tap(rows[0].name);
					Player.Tap("TeamChangePage/OK");
					Player.TapFor(server, "LastCheckPage/Yes", "item/teamchange");
					Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Loading"));
				});
				LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "item/teamchange").Value);
				Assert.Equal(Database.GetInstance().GetTeamIndexClientToDB(nPick), (int)body["team_idx"]);
				Assert.Equal(nPick, UserInfo.GetInstance().m_stUserInfo.nTeamIdx);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void ANicknameChangeRenamesTheTopBarAndTheTeamInfo()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					Player.Tap("Frame_Top/btnTeamInfo");
					StartupScene.Frames(2);
					// (the name entry opens at once: a nickname change has no price box)
					Player.TapFor(server, "btnNickNameChange", "item/itemlist");
					UIInput input = GameObject.Find("m_NicName").GetComponent<UIInput>();
					input.value = "Batter9";
					input.Submit();
					Player.TapFor(server, "m_Page0/btnCheck", "login/nicknamecheck");
					Player.TapFor(server, "m_Page1/btnChange", "item/nicknamechange");
				});
				Assert.Equal("Batter9", Frame_Top.GetInstance().m_strName.text);
				Assert.Equal("Batter9", UnityEngine.Object.FindObjectOfType<TeamInfoPopup>().m_PlayerName.text);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheTopBarsBuyButtonsOpenThePriceListOnTheirTabs()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				foreach (var button in new[] { ("btnBatBuy", 2), ("btnGunyBuy", 1), ("btnCashBuy", 0) })
				{
					Player.NoExceptions(() => {
						Player.TapFor(server, "Frame_Top/" + button.Item1, "item/goodspurchaselist");
						StartupScene.Frames(2);
					});
					Assert.Equal(button.Item2, Net_Data.GetInstance().m_nPricebuyTab);
					Assert.NotNull(GameObject.Find("m_TabOBJ" + button.Item2));
					Util.PopupBox.GetInstance().DeletePopupAll();
					StartupScene.Frames(1);
				}
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void AGuestLogsInFromTheTitleAndEntersTheLobby()
		{
			WebServer server = Player.RepliesServer();
			try
			{
				BpCDNConfig.GetInstance().GuestLoginPopupEnable = true;
				// A guest has no platform user.
				MenuDirector.GetInstance().m_bAutoLogin = false;
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetUserInfo(null);
				SeldeTraAccount.SeldeTraAccountListener.GetInstance().SetEventDelegate(Util.Utility.GetInstance().KakaoCallbackDelegate);
				Database.GetInstance().m_bDataLoad = false;
				PlayerData.GetInstance().m_bLoad = false;
				Player.NoExceptions(() => {
					Player.LoadScene("Menu_Login");
					StartupScene.Frames(2);
					Player.Tap("Agree0/0");
					Player.Tap("Agree1/1");
					Player.TapFor(server, "GuestLogin", "login/guestmessage");
					Player.Tap("btn_yes");
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "login/accountteaminfo") && !Player.Locked));
					StartupScene.Frames(2);
					// The title's tap enters Menu_Main; the top bar opens on the lobby.
					Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
					MainMenu.GetInstance().enabled = false;
					MenuDirector.GetInstance().m_bTutorial = false;
					ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
					StartupScene.Frames(3);
				});
				Assert.True(MenuDirector.GetInstance().m_bGuest);
				Assert.Equal(new[] { "login/guestmessage", "login/checkid", "login/checkver", "login" }, server.Requests.Select(r => r.Key).Take(4));
				Assert.True(Frame_Top.GetInstance().gameObject.activeInHierarchy);
			}
			finally
			{
				MenuDirector.GetInstance().m_bGuest = false;
				PlayerPrefs.DeleteKey("Guest_Login");
				Player.SignIn();
				Player.LeaveLobby(server);
			}
		}
	}
}
