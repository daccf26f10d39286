/*
 * Drives the lobby's popups through taps in a running scene and checks which tabs, panels and
 * popups are active afterwards. Each test opens a lobby session (CardTapTests.Lobby, a
 * ModeTapTests.Lobby over a started WebServer, or Player.EnterLobby) and runs its taps inside
 * Player.NoExceptions. Any state the assertions need is captured into locals inside that lambda,
 * so the checks after it see values read at the right moment. Shared singletons such as UserInfo,
 * PlayerData and Time.timeScale are changed only for one test and put back in finally blocks, so
 * later tests start from the same account. Requests are checked through lobby.Sent or the server's
 * Requests list.
 */
using System.Linq;
using Data_Base;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The popups' buttons for what their scripts offer: the top bar's VIP and grade
	/// rewards, the inventory's team pick, the card battle room's trio notice, the mix formula's
	/// compose and return, the challenge star rewards' list, by taps from the lobby.
	/// </summary>
	public class PopupTabAndListTests
	{
		[Fact]
		public void TheTopBarsVipPopupSwitchesItsInfoTabsAndClosesOnItsCloseButton()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				PopupBox_VIP popup = null;
				// Each array holds one activeSelf flag per info tab, read after a given tap;
				// ToArray copies the flags, so later taps cannot change what was recorded.
				bool[] opened = null, shop = null, classes = null;
				Player.NoExceptions(() => {
					lobby.Tap("Frame_Top/btnVIP");
					popup = Object.FindObjectOfType<PopupBox_VIP>();
					Assert.NotNull(popup);
					opened = popup.m_InfoTab.Select(tab => tab.activeSelf).ToArray();
					// The tab buttons sit under m_TabType2, so the popup's info layout must be the
					// one showing for these paths to resolve.
					lobby.Tap("m_TabType2/m_InfoTabButton1");
					shop = popup.m_InfoTab.Select(tab => tab.activeSelf).ToArray();
					lobby.Tap("m_TabType2/m_InfoTabButton0");
					classes = popup.m_InfoTab.Select(tab => tab.activeSelf).ToArray();
					lobby.Tap("m_TabType2/btnClose");
				});
				// The popup opens on tab 0, button 1 shows only tab 1, and button 0 brings back
				// only tab 0.
				Assert.Equal(new[] { true, false }, opened);
				Assert.Equal(new[] { false, true }, shop);
				Assert.Equal(new[] { true, false }, classes);
				// FindObjectOfType skips inactive objects, so this holds whether the close button
				// destroys the popup or only hides it.
				Assert.Null(Object.FindObjectOfType<PopupBox_VIP>());
			}
		}

		[Fact]
		public void TheFirstVipPopupsDirectButtonTurnsItIntoTheInfoTab()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// The player's VIP data is saved here and written back in finally, because grade 1
				// and bVip are set on the shared UserInfo.
				ST_VIP_DATA vip = UserInfo.GetInstance().m_stUserInfo.stUseVip;
				try
				{
					// A grade 1 VIP (the replies' grade table has two), as the lobby opens it the first time.
					UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade = 1;
					UserInfo.GetInstance().m_stUserInfo.stUseVip.bVip = true;
					PopupBox_VIP popup = null;
					Player.NoExceptions(() => {
						// The FIRST type opens the popup as the lobby does on first entry, and two
						// frames let it build before it is looked up.
						Util.PopupBox.GetInstance().SetPopupBox_VIP(EnumList.eVIP_POPUPBOX_TYPE.FIRST, true);
						StartupScene.Frames(2);
						popup = Object.FindObjectOfType<PopupBox_VIP>();
						lobby.Tap("m_TabType0/btnDirect");
						// Waits up to 2 s for the popup to settle at x 0 after the direct tap;
						// only then are the tab layouts checked, with layout 0 hidden and layout 2
						// shown, which is why the close path runs through m_TabType2.
						Assert.True(Player.RunUntil(() => popup.transform.localPosition.x == 0f, 2f));
						Assert.False(popup.m_TabType[0].activeSelf);
						Assert.True(popup.m_TabType[2].activeSelf);
						lobby.Tap("m_TabType2/btnClose");
					});
					Assert.Null(Object.FindObjectOfType<PopupBox_VIP>());
				}
				finally
				{
					UserInfo.GetInstance().m_stUserInfo.stUseVip = vip;
				}
			}
		}

		[Fact]
		public void TheGradeRewardsTabsShowTheirListsAndItsCloseButtonClosesIt()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				User_GradeRewardPopup popup = null;
				Player.NoExceptions(() => {
					lobby.Tap("Frame_Top/btnGradeReward");
					popup = Object.FindObjectOfType<User_GradeRewardPopup>();
					// Paths are built from the popup's own object name, so the taps reach this
					// instance whatever it is called when it is created.
					lobby.Tap(popup.name + "/m_TabButton1");
					Assert.False(popup.m_TabPanel[0].activeSelf);
					Assert.True(popup.m_TabPanel[1].activeSelf);
					lobby.Tap(popup.name + "/m_TabButton0");
					Assert.True(popup.m_TabPanel[0].activeSelf);
					lobby.Tap(popup.name + "/btnClose");
				});
				Assert.Null(Object.FindObjectOfType<User_GradeRewardPopup>());
			}
		}

		/// <summary>
		/// Path prefix for the inventory page's objects.
		/// </summary>
		const string Items = "HaveItemPage(Clone)/";

		// The inventory by the team page's item button, item 161 picked in it and its use tapped: the team pick's popup.
		static CustomPoup UseItem161(CardTapTests.Lobby lobby)
		{
			lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
			lobby.Tap("TeamManagerment(Clone)/btnItem");
			// The page is created after the tap; waiting for the instance and for input to unlock,
			// then three frames, gives its item grid time to fill.
			Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
			StartupScene.Frames(3);
			HaveItemPage page = HaveItemPage.GetInstance();
			// Looks item 161 up in the first list of the first page's data, so the slot tapped is
			// wherever that item sits.
			int index = System.Array.FindIndex(page.m_stHaveCardData[0][0].stUseItem, item => item.nIdx == 161);
			// The grid holds two slots per row, so the row is index / 2 and the slot index % 2;
			// for index 5 the path is m_Scroll0/Grid/2/m_SlotBack1/5.
			lobby.Tap(Items + "m_Scroll0/Grid/" + index / 2 + "/m_SlotBack" + index % 2 + "/" + index);
			lobby.Tap(Items + "btnUse");
			return Object.FindObjectOfType<CustomPoup>();
		}

		[Fact]
		public void TheTeamPickOfItem161IsCancelledAndThenConfirmedWithTheItem()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					CustomPoup popup = UseItem161(lobby);
					Assert.NotNull(popup);
					lobby.Tap(popup.name + "/btnCancel");
					Assert.Null(Object.FindObjectOfType<CustomPoup>());
					// Cancelling must close the popup without sending the use request; Requests is
					// keyed by request path.
					Assert.DoesNotContain(lobby.Server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.ITEM_USEITEMCARD));
					// The item stays selected after the cancel, so the same use button opens a
					// fresh popup.
					lobby.Tap(Items + "btnUse");
					popup = Object.FindObjectOfType<CustomPoup>();
					lobby.Tap(popup.name + "/btnOK");
					body = lobby.Sent(EnumList.eWEBCOMM.ITEM_USEITEMCARD);
					// Waits up to 5 s for the reply to unlock input, so the popup's closing after
					// OK is checked once the exchange is over.
					Player.RunUntil(() => !Player.Locked, 5f);
				});
				Assert.Null(Object.FindObjectOfType<CustomPoup>());
				Assert.Equal(161, (int)body["item_idx"]);
				// No team picked.
				Assert.Equal(-1, (int)body["custom_key"]);
			}
		}

		[Fact]
		public void ATeamTappedInItem161sListIsCentredNamedAndSentWithTheItem()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				string name = null;
				Player.NoExceptions(() => {
					CustomPoup popup = UseItem161(lobby);
					// The list's rows, built after a moment: the first is no team, the next the first team the book holds.
					Assert.True(Player.RunUntil(() => GameObject.Find(popup.name + "/m_Scroll_team/Grid/1") != null, 2f));
					lobby.Tap(popup.name + "/m_Scroll_team/Grid/1");
					// Read right after the row tap, before OK closes the popup: the first select
					// label shows the picked team's name.
					name = popup.m_SelectText[0].text;
					lobby.Tap(popup.name + "/btnOK");
					body = lobby.Sent(EnumList.eWEBCOMM.ITEM_USEITEMCARD);
					Player.RunUntil(() => !Player.Locked, 5f);
				});
				Assert.Null(Object.FindObjectOfType<CustomPoup>());
				Assert.Equal(161, (int)body["item_idx"]);
				// The account's book holds the first team (index 0): its key is sent, its name shown.
				Assert.Equal(0, (int)body["custom_key"]);
				Assert.Equal("Team 1", name);
			}
		}

		[Fact]
		public void TheCardBattleRoomsTrioNoticeGoesOnToTheTrioList()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				bool bTrio = PlayerData.GetInstance().m_nPopupTrio;
				// With the flag cleared, opening the room shows the trio notice; the saved value
				// is restored in finally.
				PlayerData.GetInstance().m_nPopupTrio = false;
				try
				{
					Player.NoExceptions(() => {
						CardBattleTests.OpenRoom(server);
						TutorialNoticePopup notice = Object.FindObjectOfType<TutorialNoticePopup>();
						Assert.NotNull(notice);
						// The go button hides the notice and must open the trio popup under the
						// versus panel; two frames let that happen.
						Player.Tap(notice.name + "/btnGo");
						StartupScene.Frames(2);
						Assert.False(notice.gameObject.activeSelf);
						Assert.NotNull(GameObject.Find("m_vs_panel/m_trio_popup"));
						Player.Tap("m_trio_popup/btn_close");
					});
				}
				finally
				{
					PlayerData.GetInstance().m_nPopupTrio = bTrio;
					// Removes any popup left open, including one left by an assertion that failed
					// mid-way.
					Util.PopupBox.GetInstance().DeletePopupAll();
				}
			}
		}

		[Fact]
		public void TheBookPagesFormulaButtonOpensTheFormulasWhoseBoughtFormulaComposesAndTheTopBarReturnsToTheLobby()
		{
			// EnterLobby returns the server the session talks to; LeaveLobby in finally always
			// ends the session.
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					Player.Tap("btnBook");
					// The book page's formula button only exists once the page has loaded and
					// input is free.
					Assert.True(Player.RunUntil(() => GameObject.Find("0.BookPage/btnMixFormula") != null && !Player.Locked));
					Player.TapFor(server, "0.BookPage/btnMixFormula", "item/compose_formula_info");
					Assert.True(Player.RunUntil(() => GameObject.Find("Mix_formula(Clone)") != null));
					// Three frames let the formula page build its list before a formula is bought.
					StartupScene.Frames(3);
					// The first formula bought, then composed.
					ShippedFormulaTests.BuyAndCompose(server, 0);
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("MainLobbyPage(Clone)") != null && !Player.Locked));
				});
				// Returning must set the lobby view mode and remove the formula page, not just
				// show the lobby over it.
				Assert.Equal(UIManager.eMANU.LOBBY, UIManager.ViewManager.GetInstance().m_eViewMode);
				Assert.Null(GameObject.Find("Mix_formula(Clone)"));
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheChallengeStarRewardsListClosesOnItsCloseButton()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					// Taps only after the lobby's lobbycheck request has gone out and input is
					// free, then five frames let the lobby settle.
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/lobbycheck") && !Player.Locked));
					StartupScene.Frames(5);
					Player.TapFor(server, "btnInnerChallengeSingle", "game/challenge_challengemodebasicinfo");
					// The reward notice's list button appears after the challenge info reply,
					// within 3 s.
					Assert.True(Player.RunUntil(() => GameObject.Find("ChallengeStarRewardNotice/btn_RewardList") != null, 3f));
					Player.Tap("ChallengeStarRewardNotice/btn_RewardList");
					ChallengeStarRewardList list = Object.FindObjectOfType<ChallengeStarRewardList>();
					Assert.NotNull(list);
					Player.Tap(list.name + "/btnClose");
					// Two frames let the list close before it is looked for outside the lambda.
					StartupScene.Frames(2);
				});
				Assert.Null(Object.FindObjectOfType<ChallengeStarRewardList>());
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		sealed class Scene : MatchScene
		{
			/// <summary>
			/// The match scene is built with the fixed arguments 9, false and false.
			/// </summary>
			public Scene() : base(9, false, false)
			{
				// (the match entered from the lobby)
				UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
			}
		}

		[Fact]
		public void TheResultsBoxScoreButtonOpensTheBoxScoreWhoseNextButtonComesBackAndOneResultMarkShows()
		{
			// The game skipped to its end (as MatchMenuBarTests's skip test), then its result screens.
			using (WebServer server = Web.Start())
			using (new Scene())
			{
				// Cash is set to 300 for the result screens and set back once the taps are done.
				long cash = UserInfo.GetInstance().m_stUserInfo.nCash;
				UserInfo.GetInstance().m_stUserInfo.nCash = 300;
				int nMarks = 0;
				Player.NoExceptions(() => {
					// Waits up to 30 s for the match to reach TOOTA, the state in which menu6 and
					// its yes button skip to the end.
					Assert.True(Player.RunUntil(() => GameManager.MatchManager.GetInstance().GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					Player.Tap("menu6");
					Player.Tap("btn_yes");
					// Skipping to the end can take long, so the reward screen gets up to 180 s.
					Assert.True(Player.RunUntil(() => GameObject.Find("ui_single_resultreward/NextBtn") != null, 180f));
					Player.Tap("ui_single_resultreward/NextBtn");
					Single_Result result = Object.FindObjectOfType<Single_Result>();
					// Counts the win/lose marks that are shown; exactly one must be.
					nMarks = result.m_winlose_obj.Count(mark => mark.activeSelf);
					// The box score button hides the result and shows the reward screen, whose
					// next button must bring the result back.
					Player.Tap("ui_single_result/m_resultBtn0");
					Assert.False(result.gameObject.activeSelf);
					Assert.NotNull(GameObject.Find("ui_single_resultreward"));
					Player.Tap("ui_single_resultreward/NextBtn");
					Assert.True(result.gameObject.activeSelf);
				});
				UserInfo.GetInstance().m_stUserInfo.nCash = cash;
				Assert.Equal(1, nMarks);
			}
		}

		[Fact]
		public void TheCardBattleResultsBoxScoreButtonComesBackToItAndTheRewardsGaugeCommitsTheGrade()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				// The grade is saved, then cleared before the next tap, so a non-empty grade shows
				// the commit has happened.
				string strGrade = UserInfo.GetInstance().m_stUserInfo.strGrade;
				string strCommitted = null;
				try
				{
					Player.NoExceptions(() => {
						MatchScreenButtonTests.ToTheCardBattle(server);
						// The card battle runs to its result screen, which may take up to 1500 s.
						Assert.True(Player.RunUntil(() => GameObject.Find("04_cardbattle_result/NextBtn") != null, 1500f));
						Player.Tap("04_cardbattle_result/m_resultBtn");
						Assert.Null(GameObject.Find("04_cardbattle_result"));
						Assert.NotNull(GameObject.Find("ui_single_resultreward"));
						Player.Tap("ui_single_resultreward/NextBtn");
						Assert.NotNull(GameObject.Find("04_cardbattle_result"));
						UserInfo.GetInstance().m_stUserInfo.strGrade = string.Empty;
						Player.Tap("04_cardbattle_result/NextBtn");
						Assert.True(Player.RunUntil(() => GameObject.Find("ui_single_rewardOK") != null, 10f));
						// The gauge's tween runs to its end, which commits the exp and level the reply gave (reward_exp 3 and 4).
						Assert.True(Player.RunUntil(() => UserInfo.GetInstance().m_stUserInfo.strGrade != string.Empty, 10f));
						strCommitted = UserInfo.GetInstance().m_stUserInfo.strGrade;
					});
				}
				finally
				{
					// The time scale is reset to 1 in case the battle or its result screens left
					// it changed.
					Time.timeScale = 1f;
					UserInfo.GetInstance().m_stUserInfo.strGrade = strGrade;
				}
				// The committed grade must equal the text resource EQUIP_BUY_LIMIT_0 at index 1,
				// with exp 10 and level 1 left in UserInfo.
				Assert.Equal(BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", 1), strCommitted);
				Assert.Equal(10, UserInfo.GetInstance().m_stUserInfo.nExp);
				Assert.Equal(1, UserInfo.GetInstance().m_stUserInfo.nLevel);
			}
		}

		[Fact]
		public void AFinishedMissionsNoticeShowsItsNameAndDescription()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				MissionPopup notice = null;
				// The mission popup queue is emptied first so only the mission this progress
				// finishes can show, and emptied again in finally.
				PlayerData.GetInstance().m_MissionPopupDic.Clear();
				try
				{
					// Hearts sent to friends finish the account's daily mission 2.
					Player.NoExceptions(() => AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, 10));
					notice = Object.FindObjectOfType<MissionPopup>();
					Assert.NotNull(notice);
					Assert.Equal("Mission 2", notice.transform.Find("TitleName").GetComponent<UILabel>().text);
					Assert.Equal("Mission 2 desc", notice.transform.Find("Desc").GetComponent<UILabel>().text);
					// Of the two types checked, the notice shows Type0 and hides Type10.
					Assert.True(notice.transform.Find("Type0").gameObject.activeSelf);
					Assert.False(notice.transform.Find("Type10").gameObject.activeSelf);
				}
				finally
				{
					PlayerData.GetInstance().m_MissionPopupDic.Clear();
					Util.PopupBox.GetInstance().DeletePopupAll();
				}
			}
		}
	}
}
