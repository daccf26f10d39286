/*
 * Taps the lobby's own buttons and popups, then checks the requests sent, the views opened and the
 * shared game state. Tests either pair Web.Start(true) with a disposable LobbyRewardTests.Lobby,
 * or pair Player.EnterLobby with LeaveLobby in a finally block. server.Answer sets a request
 * type's reply before the tap that sends it, and Player.TapFor taps a path and waits for a request
 * with the given path. Many tests first change shared singletons such as Net_Data, MissionData,
 * AchieveManager, the account info, the CDN config or the tutorial state to reach a screen. They
 * restore that state in finally, so later tests start from the same lobby.
 */
using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby page's own buttons: the quick menu's open/close, today's player, the mix.</summary>
	public class LobbyButtonTests
	{
		[Fact]
		public void TheQuickMenusButtonOpensTheMenuAndClosesItAgain()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				// Both tweens are read before the taps, so their direction can be checked after
				// each one.
				TweenPosition root = GameObject.Find("m_QuickMenuPopup/btnRoot").GetComponent<TweenPosition>();
				TweenHeight height = GameObject.Find("m_QuickMenuPopup/m_BackGround").GetComponent<TweenHeight>();
				Player.NoExceptions(() => {
					Player.Tap("btnOpenClose");
					StartupScene.Frames(2);
					// The first tap starts the menu's tweens forward.
					Assert.True(root.enabled);
					Assert.Equal(AnimationOrTween.Direction.Forward, root.direction);
					Assert.Equal(AnimationOrTween.Direction.Forward, height.direction);
					Player.Tap("btnOpenClose");
					StartupScene.Frames(2);
				});
				// The second tap turns both tweens back to reverse.
				Assert.Equal(AnimationOrTween.Direction.Reverse, root.direction);
				Assert.Equal(AnimationOrTween.Direction.Reverse, height.direction);
			}
		}

		[Fact]
		public void TodaysPlayerOpensFromTheLobbyAndItsYesButtonSignsTheOfferedCard()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				// A batter of the test's card table, offered for two hours.
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":200012,\"price\":50,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				// The signing reply adds one card, sets today_scout to 1 and cash to 250, which
				// the later asserts check.
				server.Answer(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER, "\"card_list\":[[9201,200012,0,0,1]],\"today_scout\":1,\"cash\":250");
				int nCards = PlayerData.GetInstance().m_stHavePlayer.count;
				TodayScoutPopup popup = null;
				Player.NoExceptions(() => {
					Player.TapFor(server, "btnTodayPlayer", WebServer.PathOf(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO));
					popup = Object.FindObjectOfType<TodayScoutPopup>();
					Assert.NotNull(popup);
					Assert.Equal("50", popup.m_Gold.text);
					Assert.Equal("02 : 00 : 00", popup.m_TimeLimit.text);
					Player.TapFor(server, popup.name + "/m_YesBtnType0", WebServer.PathOf(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER));
				});
				// TapFor waited for the scout request, so the last request is its body, naming the
				// offered card.
				LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests.Last().Value);
				Assert.Equal(200012, (int)sent["player_idx"]);
				Assert.Equal(0, (int)sent["player_type"]);
				Assert.Null(Object.FindObjectOfType<TodayScoutPopup>());
				Assert.Equal(nCards + 1, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.Equal(1, Net_Data.GetInstance().m_nTodayScout);
				Assert.Equal("250", GameObject.Find("Frame_Top/nCash0").GetComponent<UILabel>().text);
			}
		}

		[Fact]
		public void TodaysPlayersCloseButtonClosesTheOfferAndFreesTheMenu()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":200012,\"price\":50,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				Player.NoExceptions(() => {
					Player.TapFor(server, "btnTodayPlayer", WebServer.PathOf(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO));
					// Set before the close, so the false afterwards shows the close cleared it.
					Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
					Player.Tap(Object.FindObjectOfType<TodayScoutPopup>().name + "/btnClose");
					StartupScene.Frames(2);
				});
				Assert.Null(Object.FindObjectOfType<TodayScoutPopup>());
				Assert.False(Net_Data.GetInstance().m_bMenu_Btn_Flag);
				// A single info request shows the close does not ask for the offer again.
				Assert.Single(server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO));
			}
		}

		[Fact]
		public void TheMixButtonOpensTheMixPageAsTheLobbysOwn()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				Player.NoExceptions(() => {
					Player.Tap("btnMix");
					StartupScene.Frames(5);
					Player.Answered();
				});
				Assert.Equal(eMANU.CARDMIX, ViewManager.GetInstance().m_eViewMode);
				Assert.NotNull(Object.FindObjectOfType<CardMixPage>());
				// The mix page is opened with team page 5.
				Assert.Equal(5, Util.Card_Utill.GetInstance().m_nTeamPage);
			}
		}

		[Fact]
		public void TheMiniAchievementOpensTheMissionPageWhoseAttendanceButtonOpensTheCheckIn()
		{
			using (WebServer server = Web.Start(true))
			{
				// Level 1 (Achieve 2) under way: the lobby's mini achievement shows it.
				AchieveManager.instance.currentLevel = 1;
				AchieveManager.instance.LoadAchieves();
				using (new LobbyRewardTests.Lobby(server))
				{
					// The month's rewards, as the lobby's entry asks for them (its reply's box closed).
					Player.NoExceptions(() => {
						// Sends the attendance rewards request directly, then closes the reply's
						// box so the later taps are not covered by it.
						server.Request(EnumList.eWEBCOMM.ATTENDREWARDLISTREQUEST);
						Util.PopupBox.GetInstance().DeletePopupAll();
						StartupScene.Frames(2);
					});
					Player.NoExceptions(() => {
						Player.Tap("MainMission");
						StartupScene.Frames(10);
						// The mini achievement switches the view to the mission page.
						Assert.Equal(eMANU.MiSSION, ViewManager.GetInstance().m_eViewMode);
						Player.Tap("0.MissionPage/btnAttendance");
						StartupScene.Frames(3);
					});
					Assert.NotNull(Object.FindObjectOfType<AttendanceBox>());
				}
			}
		}

		[Fact]
		public void TheTopBarsSocialButtonOpensFriendManagement()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				// Waits for the friend list request the social button sends.
				Player.NoExceptions(() => Player.TapFor(server, "Frame_Top/btnSocial", "friend/maguuserlist"));
				Assert.Equal(eMANU.FRIENDMANAGE, ViewManager.GetInstance().m_eViewMode);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheLevelUpPopupsInfoButtonOpensTheGradeRewardsAndItsYesButtonClosesIt()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				User_UpGradePopup popup = null;
				Player.NoExceptions(() => {
					// As the level-up effect's clip event opens it on the lobby.
					Util.PopupBox.GetInstance().SetUserUpgradeBox(2, true);
					StartupScene.Frames(2);
					popup = Object.FindObjectOfType<User_UpGradePopup>();
					Player.Tap(popup.name + "/btnInfo");
					StartupScene.Frames(2);
					// The info button opens the grade rewards on top of the level-up popup.
					Assert.NotNull(Object.FindObjectOfType<User_GradeRewardPopup>());
					Player.Tap(popup.name + "/btnYes");
					StartupScene.Frames(2);
				});
				Assert.Null(Object.FindObjectOfType<User_UpGradePopup>());
			}
		}

		[Fact]
		public void TheOptionPagesLinksOpenTheirWebViewsAndTheInquiryTheConsult()
		{
			WebServer server = Player.EnterLobby();
			{
				// The customer support's native side, which the inquiry calls.
				System.Collections.Generic.List<string> consult = new System.Collections.Generic.List<string>();
				// A handler stands in for the customer support bridge class and records each
				// method name called on it. The inquiry's call can then be checked.
				AndroidJavaClass.RegisterHandler("bp.bridge.BridgeForQUASARENCustomerSupport", (method, args) => { consult.Add(method); return null; });
				bool bGift = BpCDNConfig.GetInstance().GiftSocialPointEnable;
				// Gift social points are switched on for the test, and the saved value is put back
				// in finally.
				BpCDNConfig.GetInstance().GiftSocialPointEnable = true;
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnOption");
						StartupScene.Frames(3);
						Player.Tap("OptionPage/Tab/4");
						StartupScene.Frames(1);
						// Each row names a link button, the web view object it opens and a
						// fragment its URL must contain.
						foreach (string[] link in new[] { new[] { "btnHelp", "WebView_Help", "help.html" }, new[] { "btnFAQ", "WebView_FAQ", "faq.asp" },
							new[] { "btnPolicy", "WebView_Policy", "policy.asp" }, new[] { "m_HomepageButton", "WebView_HomePage", "cafe_url_text1" } })
						{
							Player.Tap(link[0]);
							// A null URL becomes empty, so the check waits instead of throwing.
							Assert.True(Player.RunUntil(() => GameObject.Find(link[1]) != null && (GameObject.Find(link[1]).GetComponent<BpWebView.BpWebViewUnit>().URL ?? "").Contains(link[2]), 2f), link[0]);
							// (its close button touched, the view goes)
							Assert.True(Player.RunUntil(() => GameObject.Find(link[1]) == null, 2f), link[0]);
							StartupScene.Frames(2);
						}
						Player.Tap("btnInquiry");
					});
					Assert.Contains("ShowConsult", consult);
				}
				finally
				{
					BpCDNConfig.GetInstance().GiftSocialPointEnable = bGift;
					Player.LeaveLobby(server);
				}
			}
		}

		[Fact]
		public void TheLockedGiftSwitchOfABlockedAccountTellsWhy()
		{
			WebServer server = Player.EnterLobby();
			{
				// The current account info is kept and restored in finally.
				SeldeTraAccount.SeldeTraAccountUserInfo user = SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo;
				// An account built with its flag argument set to true; the gift tab's block switch
				// then shows a notice label.
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetUserInfo(new SeldeTraAccount.SeldeTraAccountUserInfo("slugger", "77", "none", true, "77", "77"));
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnOption");
						StartupScene.Frames(3);
						Player.Tap("OptionPage/Tab/3");
						StartupScene.Frames(1);
						Player.Tap("m_opt_Gift/KakaoBlock");
						StartupScene.Frames(2);
					});
					Assert.Contains(Object.FindObjectsOfType<UILabel>(), label => label.text == "Net_Recv_text74");
				}
				finally
				{
					SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetUserInfo(user);
					Player.LeaveLobby(server);
				}
			}
		}

		[Fact]
		public void TheGuerrillaIconOfADoneGuerrillaMissionClaimsItsReward()
		{
			using (WebServer server = Web.Start(true))
			{
				// The login's guerrilla mission: mission 1, done, its reward not taken.
				MissionData data = MissionData.GetInstance();
				// The guerrilla list is cleared, then filled with one mission, sorted, converted
				// to its array and the info list cleared. The lobby's check then finds that
				// mission.
				data.Init_MissionData(MISSIONTYPE.GUERILLA);
				data.Init_MissionData(MISSIONTYPE.GUERILLA, 0, 1, 1, 1);
				data.Sort_MissionList(MISSIONTYPE.GUERILLA);
				data.Convert_MissionListArry(MISSIONTYPE.GUERILLA);
				data.Clear_MissionInfoList();
				try
				{
					using (new LobbyRewardTests.Lobby(server))
					{
						LitJson.JsonData sent = null;
						Player.NoExceptions(() => {
							// The lobby's entry chain ends on the guerrilla check, which shows the icon.
							Assert.True(Player.RunUntil(() => GameObject.Find("m_EventButton2") != null, 5f));
							Player.TapFor(server, "m_EventButton2", WebServer.PathOf(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD));
							sent = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD)).Value);
						});
						// The reward request names mission 1.
						Assert.Equal(1, (int)sent["mission_idx_list"][0]);
						// The cheer girl's guide comes up after the reward; its close button takes it away.
						Assert.NotNull(Object.FindObjectOfType<GuerrillaPopup>());
						Player.NoExceptions(() => {
							Player.Tap("GuerrillaPopup/btnCancel");
							StartupScene.Frames(2);
						});
						Assert.Null(Object.FindObjectOfType<GuerrillaPopup>());
					}
				}
				finally
				{
					// Clears the guerrilla list again so later lobbies show no icon.
					data.Init_MissionData(MISSIONTYPE.GUERILLA);
				}
			}
		}

		[Fact]
		public void TheQuickMenusMixFormulaButtonOpensTheFormulasWhoseButtonsSearchShowBuyAndLock()
		{
			// (the replies' account, whose team table names the formulas' teams)
			WebServer server = Player.EnterLobby();
			try
			{
				ScoutMixEffect formulas = null;
				Player.NoExceptions(() => {
					Player.TapFor(server, "objMixFormula", "item/compose_formula_info");
					Assert.True(Player.RunUntil(() => GameObject.Find("Mix_formula(Clone)") != null));
					StartupScene.Frames(3);
					formulas = ScoutMixEffect.GetInstance();
					// The team search: a team that has formulas picked, then searched; the search box closes.
					Player.Tap("btnSort");
					Assert.True(formulas.searchPopup.activeSelf);
					// The first of team1 to team19 with the plain list sprite, which marks an
					// unselected team; the tap turns it to the selected sprite.
					GameObject pick = Enumerable.Range(1, 19).Select(i => GameObject.Find("searchPopup/objteam/team" + i)).First(t => t.GetComponent<UISprite>().spriteName == "common_list_bg_S");
					Player.Tap("searchPopup/objteam/" + pick.name);
					Assert.Equal("common_list_bg_S_me", pick.GetComponent<UISprite>().spriteName);
					string team = pick.transform.Find("Label").GetComponent<UILabel>().text;
					Player.Tap("searchPopup/btnOK");
					Assert.False(formulas.searchPopup.activeSelf);
					// OK closes the search and shows the picked team's name. Reopening and closing
					// leaves the search box shut.
					Assert.Equal(team, formulas.lb_search.text);
					Player.Tap("btnSort");
					Player.Tap("searchPopup/btnClose");
					Assert.False(formulas.searchPopup.activeSelf);
					// The reset time's notice.
					Player.Tap("btnResetTime");
					StartupScene.Frames(2);
					// The reset time notice's label starts with the key, and DeletePopupAll clears
					// it before the formula taps.
					Assert.Contains(Object.FindObjectsOfType<UILabel>(), label => label.text.StartsWith("mix_text10"));
					Util.PopupBox.GetInstance().DeletePopupAll();

					// The list's first formula: its result card's info, then bought.
					Player.Tap("Mix_formula(Clone)/Mix_formula/reuseGrid/FomulaCardItem_0/0");
					StartupScene.Frames(1);
					Player.Tap("result_card");
					StartupScene.Frames(2);
					Assert.NotNull(Object.FindObjectOfType<PlayerInfoPopup>());
					Util.PopupBox.GetInstance().DeletePopupAll();
					StartupScene.Frames(1);
					// Its first ingredient's info, and the lock of an owned ingredient.
					Player.Tap("0.ingredient");
					StartupScene.Frames(2);
					Assert.NotNull(Object.FindObjectOfType<PlayerInfoPopup>());
					Util.PopupBox.GetInstance().DeletePopupAll();
					StartupScene.Frames(1);
					// The first of ingredients 0 to 4 that has a lock object, which only an owned
					// ingredient shows.
					int owned = Enumerable.Range(0, 5).First(i => GameObject.Find(i + ".ingredient/" + i + ".lock") != null);
					Player.TapFor(server, owned + ".ingredient/" + owned + ".lock/m_CardLock" + owned, WebServer.PathOf(EnumList.eWEBCOMM.GAME_LOCKCARD));
					// After the lock request the sprite shows the card as locked.
					Assert.Equal("ui_icon_lock", GameObject.Find("m_CardLock" + owned).GetComponent<UISprite>().spriteName);
					Player.Tap("obj_buyBtn");
					StartupScene.Frames(2);
					Player.TapFor(server, "btn_yes", "item/compose_formula_buy");
				});
				// The buy sends the first formula's index, 1.
				Assert.Equal(1, (int)LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "item/compose_formula_buy").Value)["formula_idx"]);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheSevenDayEventsButtonsTurnTodaysCardTakeItAndClose()
		{
			using (WebServer server = Web.Start(true))
			{
				// The login's seven-day event on, day 3 of it, nothing taken yet.
				Net_Data net = Net_Data.GetInstance();
				// The event is switched on before the lobby is built; the finally block switches
				// it off for later tests.
				net.m_bSevenDaysCheck = true;
				net.m_sevendaysType = 0;
				net.m_sevenPopupToturialEnd = false;
				// Day 3 of a seven-day list with nothing taken yet.
				server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO, "\"day\":3,\"flag\":0,\"seven_days_list\":[[1,200012],[2,100040],[3,200012]]");
				try
				{
					using (new LobbyRewardTests.Lobby(server))
					{
						SevenDays popup = null;
						LitJson.JsonData taken = null;
						Player.NoExceptions(() => {
							// The lobby's seven-day icon opens the event.
							Player.TapFor(server, "m_EventButton0", WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO));
							popup = Object.FindObjectOfType<SevenDays>();
							// Flag 3 turns box 0 over to box 1, today's card.
							server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD, "\"flag\":3");
							Player.TapFor(server, popup.name + "/m_BoxType0/openBtn", WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD));
							Assert.True(popup.m_BoxType[1].activeSelf);
							// Taking today's card asks first (the event is not at its last day).
							Player.Tap(popup.name + "/m_BoxType1/buyBtn");
							Assert.True(popup.m_popupScout.activeSelf);
							// Flag 2 with one card in card_list is the reply to taking the card.
							server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD, "\"flag\":2,\"card_list\":[[9301,200012,0,0,1]]");
							Player.TapFor(server, popup.name + "/m_popupScout/btnYes", WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD));
							taken = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD)).Value);
							// The signing plays, then the event's close.
							Assert.True(Player.RunUntil(() => popup.m_BoxType[2].activeSelf, 5f));
							Player.Tap(popup.name + "/m_BoxType2/closeBtn");
							StartupScene.Frames(2);
						});
						// The take request sends reward type 2 and day 3 from the info reply.
						Assert.Equal(2, (int)taken["reward_type"]);
						Assert.Equal(3, (int)taken["select_day"]);
						Assert.Null(Object.FindObjectOfType<SevenDays>());
					}
				}
				finally
				{
					net.m_bSevenDaysCheck = false;
				}
			}
		}

		[Fact]
		public void OnTheSevenDayEventsLastDayGivingUpAsksFirstAndItsYesClosesTheEvent()
		{
			using (WebServer server = Web.Start(true))
			{
				Net_Data net = Net_Data.GetInstance();
				net.m_bSevenDaysCheck = true;
				net.m_sevendaysType = 0;
				// Day 7 is the last, so closing box 1 asks to give up instead of closing at once.
				server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO, "\"day\":7,\"flag\":0,\"seven_days_list\":[[1,200012],[2,100040],[3,200012],[4,200012],[5,200012],[6,200012],[7,200012]]");
				server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD, "\"flag\":3");
				try
				{
					using (new LobbyRewardTests.Lobby(server))
					{
						SevenDays popup = null;
						Player.NoExceptions(() => {
							Player.TapFor(server, "m_EventButton0", WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO));
							popup = Object.FindObjectOfType<SevenDays>();
							Player.TapFor(server, popup.name + "/m_BoxType0/openBtn", WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD));
							Player.Tap(popup.name + "/m_BoxType1/closeBtn");
							// The give-up box opens with a text whose key starts with
							// sevenPopup_text.
							Assert.True(popup.m_popupGiveup.activeSelf);
							Assert.StartsWith("sevenPopup_text", GameObject.Find(popup.name + "/m_popupGiveup/Desc").GetComponent<UILabel>().text);
							Player.Tap(popup.name + "/m_popupGiveup/btnYes");
							StartupScene.Frames(2);
						});
						Assert.Null(Object.FindObjectOfType<SevenDays>());
						// (the yes closes it; only the card's turn was sent)
						Assert.Single(server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD));
					}
				}
				finally
				{
					net.m_bSevenDaysCheck = false;
				}
			}
		}

		[Fact]
		public void TheTeamTutorialsEndPopupClosesOnItsButton()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				TutorialPopUp popup = null;
				Player.NoExceptions(() => {
					// The team tutorial's last step, not done yet, as the grade-up's end shows it on the lobby.
					Database.GetInstance().m_stTutorial.bTutorialData[(int)EnumList.eTUTORIAL.MENU_TEAM_15] = false;
					Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_TEAM_15, 0);
					StartupScene.Frames(2);
					popup = Object.FindObjectOfType<TutorialPopUp>();
					Assert.True(popup.m_lastPopup.activeSelf);
					// The last popup's first text holds the tutorial end key.
					Assert.Equal("Tutorial_End_Popup_Text1", popup.m_lastPopupText[0].text);
					Player.Tap("m_lastPopup/btnOk");
				});
				Assert.False(popup.m_lastPopup.activeSelf);
				// (the step's popup goes, and holds nothing for the tests after, nor its step)
				Util.TutorialMgr.GetInstance().ClosePop();
				Util.TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
			}
		}
	}
}
