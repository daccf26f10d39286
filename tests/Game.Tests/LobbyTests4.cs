using System.Linq;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby pages' buttons their views offer: the ranking's list buttons and reward list, the record ranks' sorts.</summary>
	public class LobbyTests4
	{
		/// <summary>Two rivals ranked above the player, the player, five below: a list long enough to scroll to his row.</summary>
		static LitJson.JsonData EightRows()
		{
			System.Func<int, string> rival = i => string.Format("[{0}, \"R{0}\", \"\", \"{0}\", 0, 2, 1, 0, 0, 0, {1}]", 20001 + i, 200 - i);
			string me = "[\"{{account_idx|10001}}\", \"Me\", \"\", \"{{login:sns_idx|10001}}\", 0, 1, 1, 0, 0, 0, 150]";
			return LitJson.JsonMapper.ToObject("[" + rival(0) + "," + rival(1) + "," + me + "," + string.Join(",", Enumerable.Range(2, 5).Select(rival)) + "]");
		}

		[Fact]
		public void TheRankingsTopAndMyRankButtonsScrollTheLeagueAndFriendListsToTheTopAndToThePlayersRow()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby(json => {
				json["rank/leagueinfo"]["league_list"] = EightRows();
				json["rank/leagueinfo"]["league_friend_list"] = EightRows();
			}))
			{
				RankingPage page = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerBattleSingle");
					Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage/m_ReadyBtn") != null && !Player.Locked, 10f), "no ranking page");
					page = Object.FindObjectOfType<RankingPage>();
					lobby.Tap("RankingPage/m_TabPanel0/m_sortBtn0");
					Assert.Equal(0f, page.m_pScroll_League_bar.value);
					lobby.Tap("RankingPage/m_TabPanel0/m_sortBtn1");
					Assert.Equal(2 / 3.1f, page.m_pScroll_League_bar.value, 3);
					lobby.Tap("RankingPage/m_TabSprite1/1");
					lobby.Tap("RankingPage/m_TabPanel1/m_sortBtn2");
					Assert.Equal(0f, page.m_pScroll_Friend_bar.value);
					lobby.Tap("RankingPage/m_TabPanel1/m_sortBtn3");
				});
				Assert.Equal(2 / 3.1f, page.m_pScroll_Friend_bar.value, 3);
			}
		}

		[Fact]
		public void TheRankingsRewardButtonShowsTheRewardListAndItsCloseMovesItAway()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				GameObject popup = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerBattleSingle");
					Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage/m_ReadyBtn") != null && !Player.Locked, 10f), "no ranking page");
					popup = GameObject.Find("RankingPage/m_pPopup_Reward");
					Assert.Equal(1000f, popup.transform.localPosition.x);
					lobby.Tap("RankingPage/btnRewardList");
					Assert.True(Player.RunUntil(() => !Player.Locked, 3f), "the indicator stays");
					Assert.Equal(0f, popup.transform.localPosition.x);
					lobby.Tap("RankingPage/m_pPopup_Reward/Close");
				});
				Assert.Equal(1000f, popup.transform.localPosition.x);
			}
		}

		[Fact]
		public void TheRecordRanksSortButtonsSelectTheirColumns()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
				SocialTests4.ToTheRecordRanks(lobby, () => {
					RecordRank page = Object.FindObjectOfType<RecordRank>();
					Player.NoExceptions(() => {
						foreach (string list in new[] { "PI", "ALLPI", "BI", "ALLBI", "TEAM" })
							lobby.Tap("RecordRank(Clone)/m_" + list + "_Sort/1");
					});
					foreach (UISprite[] buttons in new[] { page.m_PI_SortBtn, page.m_ALLPI_SortBtn, page.m_BI_SortBtn, page.m_ALLBI_SortBtn, page.m_TEAM_SortBtn })
						Assert.Equal("common_select_1", buttons[1].spriteName);
					// (the team standings, sorted by winning rate at the start, now by wins)
					Assert.Equal("common_select_2", page.m_TEAM_SortBtn[3].spriteName);
				});
		}

		[Fact]
		public void TheRecordRanksScoutButtonOpensTheShopAndItsShopButtonTheTeam()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				SocialTests4.ToTheRecordRanks(lobby, () => Player.NoExceptions(() => {
					lobby.Tap("RecordRank(Clone)/btnScout");
					lobby.Sent(EnumList.eWEBCOMM.GAME_PLAYERLIST);
					Assert.True(Player.RunUntil(() => GameObject.Find("NewShopPage(Clone)") != null && !Player.Locked, 5f), "no shop");
				}));
			}
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				SocialTests4.ToTheRecordRanks(lobby, () => Player.NoExceptions(() => {
					lobby.Tap("RecordRank(Clone)/btnShop");
					Assert.True(Player.RunUntil(() => GameObject.Find("TeamManagerment(Clone)") != null && !Player.Locked, 5f), "no team page");
				}));
				Assert.Equal(eMANU.TEAM, ViewManager.GetInstance().m_eViewMode);
			}
		}

		[Fact]
		public void TheTeamPagesPowerBadgeOpensTheTeamPowerBoxThatClosesAndItsGraphButtonTogglesTheGraph()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/m_TeamPowInbox2");
					Assert.NotNull(Object.FindObjectOfType<TeamPowInfoBox>());
					lobby.Tap(Object.FindObjectOfType<TeamPowInfoBox>().name + "/btnClose");
					Assert.Null(Object.FindObjectOfType<TeamPowInfoBox>());
					GameObject graph = Object.FindObjectOfType<TeamManagerment>().m_pGraphPage[0];
					bool shown = graph.activeSelf;
					lobby.Tap("TeamManagerment(Clone)/btnGraph");
					Assert.Equal(!shown, graph.activeSelf);
					lobby.Tap("TeamManagerment(Clone)/btnGraph");
					Assert.Equal(shown, graph.activeSelf);
				});
			}
		}

		[Fact]
		public void TheScoutButtonsOfTheLobbyAndTheTeamPageOpenTheShopsScoutAndTheTeamPagesShopButtonTheShop()
		{
			foreach (string button in new[] { "MainLobbyPage(Clone)/btnScout", "TeamManagerment(Clone)/btnScout", "TeamManagerment(Clone)/btnShop" })
				using (CardTests3.Lobby lobby = new CardTests3.Lobby())
				{
					Player.NoExceptions(() => {
						if (button.StartsWith("Team"))
							lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
						lobby.Tap(button);
						Assert.True(Player.RunUntil(() => GameObject.Find("NewShopPage(Clone)") != null && !Player.Locked, 5f), "no shop");
					});
					Assert.Equal(eMANU.SHOP, ViewManager.GetInstance().m_eViewMode);
					// (the scout's shop opens on the players to scout, the shop's on its own first tab)
					Assert.Equal(button.EndsWith("btnShop"), Director.MenuDirector.GetInstance().m_bShopPage);
				}
		}

		[Fact]
		public void AMixSlotsCardTakenBackByATapLeavesTheSlotAndTheMixPagesShopButtonOpensTheShop()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnMix");
					Assert.True(Player.RunUntil(() => CardMixPage.GetInstance() != null && !Player.Locked));
					lobby.Tap("0.Script/btnAutoAdd");
					Assert.NotNull(Net_Data.GetInstance().m_stMixCardInfo[1].card);
					lobby.Tap("0.Script/1_CardList");
					Assert.Null(Net_Data.GetInstance().m_stMixCardInfo[1].card);
					Assert.NotNull(Net_Data.GetInstance().m_stMixCardInfo[0].card);
					lobby.Tap("0.Script/btnShop");
					Assert.True(Player.RunUntil(() => GameObject.Find("NewShopPage(Clone)") != null && !Player.Locked, 5f), "no shop");
				});
				Assert.Equal(eMANU.SHOP, ViewManager.GetInstance().m_eViewMode);
				Assert.All(Net_Data.GetInstance().m_stMixCardInfo, info => Assert.Null(info.card));
			}
		}

		[Fact]
		public void TheItemPagesShopButtonOpensTheShopWhoseReturnComesBackToTheItems()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnItem");
					Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
					lobby.Tap("HaveItemPage(Clone)/btnShop");
					Assert.True(Player.RunUntil(() => GameObject.Find("NewShopPage(Clone)") != null && !Player.Locked, 5f), "no shop");
					lobby.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked, 5f), "no item page");
				});
				Assert.Equal(eMANU.ITEM, ViewManager.GetInstance().m_eViewMode);
			}
		}

		[Fact]
		public void TheSetDeckSearchsColumnButtonsSortByTheirColumnEachWayInTurn()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				SetdeckInfo info = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/btnSetDeckInfo");
					info = Object.FindObjectOfType<SetdeckInfo>();
					lobby.Tap(info.name + "/btnMainSearch");
					lobby.Tap(info.name + "/m_MainBG1/m_SearchSort/0");
				});
				Assert.StartsWith("[96EEFE][FFFF00]", info.m_SearchTitle2[0].text);
				Assert.EndsWith("▼[-]", info.m_SearchTitle2[0].text);
				Assert.DoesNotContain("[FFFF00]", info.m_SearchTitle2[8].text);
				Player.NoExceptions(() => lobby.Tap(info.name + "/m_MainBG1/m_SearchSort/0"));
				Assert.EndsWith("▲[-]", info.m_SearchTitle2[0].text);
			}
		}
	}
}
