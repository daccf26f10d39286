/*
 * Exercises the ranking page and the versus pages it opens, by taps in a lobby session. Two
 * helpers bring up the ranking, one through the versus season and one through the card battle
 * button, each waiting until its target object exists and input is free, with a message naming
 * what failed to appear. Tests then tap tabs or buttons and judge the result by which objects
 * GameObject.Find can reach, by ViewManager's view mode, and by labels filled in from the replies.
 */
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The ranking page and the card battle's versus pages it opens, from the lobby by taps on the
	/// server stand-in's account.
	/// </summary>
	public class RankingTests
	{
		/// <summary>The lobby's versus season, then its ranking button: the ranking page over it.</summary>
		static void OpenVsRanking(CardTapTests.Lobby lobby)
		{
			lobby.Tap("MainLobbyPage(Clone)/btnModeVS");
			lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalVS");
			// RunUntil gives up after 5 s, and the assertion then reports the message given.
			Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_BtnRanking") != null && !Player.Locked, 5f), "no versus season");
			lobby.Tap("SeasonBattleModePage(Clone)/m_BtnRanking");
			// The first league row's line-up button shows that the ranking list has been filled.
			Assert.True(Player.RunUntil(() => GameObject.Find("m_pScroll_League/Grid/clip_001/LineUp_Btn") != null && !Player.Locked, 5f), "no ranking");
		}

		[Fact]
		public void ARankedPlayerOpensFromTheVersusSeasonsRankingAndItsReturnLeaves()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// (a player who has not opened the card battle since he signed in: its basic info not read yet)
				Net_Data.GetInstance().m_CBRandomItemList.Clear();
				Player.NoExceptions(() => {
					OpenVsRanking(lobby);
					lobby.Tap("m_pScroll_League/Grid/clip_001/LineUp_Btn");
					// Sent checks that tapping the row asked for the other account's equipment
					// list.
					lobby.Sent(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST);
					// The versus panel is ready once the rival's name label exists and input is
					// free.
					Assert.True(Player.RunUntil(() => GameObject.Find("m_vs_panel/m_vsroom/m_vsinfo/m_info_name1") != null && !Player.Locked, 5f), "no versus panel");
				});
				Assert.Equal("Rival", GameObject.Find("m_vs_panel/m_vsroom/m_vsinfo/m_info_name1").GetComponent<UILabel>().text);
				// The card battle's items priced from its basic info, asked for on the way.
				Assert.NotEmpty(Net_Data.GetInstance().m_CBRandomItemList);
				Player.NoExceptions(() => {
					lobby.Tap("Frame_Top/btnReturn");
					Player.Answered();
					StartupScene.Frames(3);
				});
				// Returning must leave the card battle page and go back to the lobby view mode,
				// with the ranking page still open over it.
				Assert.Null(GameObject.Find("Menu_Battle(Clone)"));
				Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);
				Assert.NotNull(GameObject.Find("RankingPage(Clone)"));
			}
		}
		/// <summary>The lobby's card battle button: its ranking page, answered.</summary>
		static void OpenCardBattleRanking(CardTapTests.Lobby lobby)
		{
			lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
			lobby.Tap("MainLobbyPage(Clone)/btnInnerBattleSingle");
			// The ranking page's ready button marks the page loaded; it gets up to 10 s.
			Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage/m_ReadyBtn") != null && !Player.Locked, 10f), "no ranking page");
		}

		[Fact]
		public void TheHistoryTabListsTheBattlesAndItsButtonsSwitchAttackAndDefence()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Transform row = null;
				Player.NoExceptions(() => {
					OpenCardBattleRanking(lobby);
					// The history tab is tab 3; tapping it must send the battle history request.
					lobby.Tap("RankingPage/m_TabSprite3/3");
					lobby.Sent(EnumList.eWEBCOMM.GAME_BATTLE_HISTORY);
					Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage/m_TabPanel3") != null && !Player.Locked, 5f), "no history tab");
					// The row is read before the defence tap and its label checked afterwards, so
					// it must come from the history list the reply filled.
					row = GameObject.Find("m_pScroll_History1/Grid/clip_000").transform;
					lobby.Tap("RankingPage/m_TabPanel3/btnDef");
				});
				Assert.Equal("Rival", row.Find("Name").GetComponent<UILabel>().text);
				// The defence button removes history page 0 and shows page 1, the attack button
				// swaps them back, and the tab 0 panel is gone throughout.
				Assert.Null(GameObject.Find("RankingPage/m_TabPanel0"));
				Assert.Null(GameObject.Find("RankingPage/m_pHistoryPage0"));
				Assert.NotNull(GameObject.Find("RankingPage/m_pHistoryPage1"));
				Player.NoExceptions(() => lobby.Tap("RankingPage/m_TabPanel3/btnAtt"));
				Assert.NotNull(GameObject.Find("RankingPage/m_pHistoryPage0"));
				Assert.Null(GameObject.Find("RankingPage/m_pHistoryPage1"));
			}
		}

		[Fact]
		public void TheLeagueInfoTabAndItsButtonShowTheLeagueInfo()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenCardBattleRanking(lobby);
					// Tab 2's panel appears on its tab, goes when tab 0 is tapped, and must still
					// show after its own league info button is tapped.
					lobby.Tap("RankingPage/m_TabSprite2/2");
					Assert.NotNull(GameObject.Find("RankingPage/m_TabPanel2"));
					lobby.Tap("RankingPage/m_TabSprite0/0");
					Assert.Null(GameObject.Find("RankingPage/m_TabPanel2"));
					lobby.Tap("RankingPage/m_TabSprite2/2");
					lobby.Tap("RankingPage/m_TabPanel2/LeagueInfoBtn");
				});
				Assert.NotNull(GameObject.Find("RankingPage/m_TabPanel2"));
				Assert.Null(GameObject.Find("RankingPage/m_TabPanel0"));
				// The league tab's sprite shows it as the selected tab.
				Assert.Equal("common_tab_btn_2", GameObject.Find("RankingPage/m_TabSprite2").GetComponent<UISprite>().spriteName);
			}
		}

		[Fact]
		public void TheCardBattlesRankButtonOpensTheRankingOverTheLobby()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenCardBattleRanking(lobby);
					lobby.Tap("RankingPage/m_ReadyBtn");
					// The card battle page's league rank button must bring the ranking back over
					// the lobby, not over the card battle.
					Assert.True(Player.RunUntil(() => GameObject.Find("Menu_Battle(Clone)/m_LeagueRankBtn") != null && !Player.Locked, 10f), "no card battle page");
					lobby.Tap("Menu_Battle(Clone)/m_LeagueRankBtn");
					Player.Answered();
					StartupScene.Frames(3);
				});
				Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);
				Assert.Null(GameObject.Find("Menu_Battle(Clone)"));
				Assert.NotNull(GameObject.Find("RankingPage(Clone)"));
			}
		}
		[Fact]
		public void TheVersusSeasonsTeamCompareSwitchesItsTabsAndClosesByItsButton()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeVS");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalVS");
					Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_BtnRanking") != null && !Player.Locked, 5f), "no versus season");
					// The compare panel is not there until its handler runs.
					Assert.Null(GameObject.Find("SeasonBattleModePage(Clone)/m_VSCompare"));
					// (the page's own compare button is SeasonBattleModePage's handler)
					SeasonBattleModePage.GetInstance().CallBackVSCompare();
					StartupScene.Frames(2);
					lobby.Tap("SeasonBattleModePage(Clone)/m_VSCompare/m_compare_btn1");
					// The compare panel's second button shows the batter view and removes the info
					// view; the close button must remove the whole panel.
					Assert.True(GameObject.Find("SeasonBattleModePage(Clone)/m_VSCompare/m_compare_batter") != null);
					Assert.Null(GameObject.Find("SeasonBattleModePage(Clone)/m_VSCompare/m_compare_info"));
					lobby.Tap("SeasonBattleModePage(Clone)/m_VSCompare/btn_CloseCompare");
				});
				Assert.Null(GameObject.Find("SeasonBattleModePage(Clone)/m_VSCompare"));
				Assert.NotNull(GameObject.Find("SeasonBattleModePage(Clone)/m_BtnRanking"));
			}
		}
	}
}
