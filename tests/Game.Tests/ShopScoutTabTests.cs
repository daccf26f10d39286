/*
 * Tests the shop's scout tab, stress bar, scout report and gold and bat tabs by tapping through a
 * lobby whose web server answers each request with canned JSON. OpenScoutTab is the shared way in:
 * it taps the shop button, lets three frames pass, then taps the first tab, expecting the
 * player-list request. Last parses the body of the newest request sent for a command, so a test
 * can check what the client sent. ScoutGoods is the player-list reply most tests give, edited by
 * string replacement where one test needs the report turned off.
 */
using System.Linq;
using Data_Base;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop's scout tab (today's player, the scout report) and its gold and bat tabs, tapped from the lobby.</summary>
	public class ShopScoutTabTests
	{
		/// <summary>
		/// The fields carry no outer braces, as every server.Answer in these tests passes them. One
		/// test replaces the exact text "\"scout_active\":1" with 0, so that text must stay as
		/// written here.
		/// </summary>
		const string ScoutGoods = "\"today_scout\":0,\"scout_time\":0,\"scout_active\":1,\"goods_player_list\":[[1,1,1,1,0,0,\"Batter Scout\",\"A batter card\",[1,1,1,-1,-1,-1],[100,280,450,850],[1,3,5,10]]],"
			+ "\"goods_event_player_list\":[],\"stress_info\":[0,0,1000,100000,0,\"Scout Bonus\"]";

		/// <summary>The shop's scout tab tapped open from the lobby (its goods, today's player answered).</summary>
		static void OpenScoutTab(WebServer server)
		{
			// The three frames let the shop page come up before its first tab button is looked up.
			// TapFor is given the path of GAME_PLAYERLIST, the request that opening the tab sends.
			Player.Tap("btnShop");
			StartupScene.Frames(3);
			Player.TapFor(server, "m_OpenButton0", WebServer.PathOf(EnumList.eWEBCOMM.GAME_PLAYERLIST));
		}

		static LitJson.JsonData Last(WebServer server, EnumList.eWEBCOMM eType)
		{
			// LINQ's Last with a predicate throws when no request with that path was sent, so
			// calling this before the request goes out fails the test. The matched request's body
			// is parsed as JSON.
			return LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == WebServer.PathOf(eType)).Value);
		}

		[Fact]
		public void TheScoutTabsTodayButtonOpensTodaysPlayer()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				// An account with the scout report off: the tab shows today's player alone.
				Net_Data.GetInstance().m_nScoutActive = 0;
				// (no offer of today's player loaded yet: the tab asks for it)
				Net_Data.GetInstance().m_stTodayPlayerInfo.nTime = 0;
				// Only the scout_active flag differs from ScoutGoods. Today's player is offered at
				// price 70, and that 70 is what the popup's gold label must show.
				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERLIST, ScoutGoods.Replace("\"scout_active\":1", "\"scout_active\":0"));
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":200012,\"price\":70,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				Player.NoExceptions(() => {
					OpenScoutTab(server);
					Player.Answered();
					Player.Tap("TodayScoutBtn1");
					StartupScene.Frames(2);
				});
				// The popup is found after the taps, from any loaded object of its type, and its
				// gold label is read directly.
				TodayScoutPopup popup = Object.FindObjectOfType<TodayScoutPopup>();
				Assert.NotNull(popup);
				Assert.Equal("70", popup.m_Gold.text);
			}
		}

		[Fact]
		public void TodaysPlayerBoughtFromTheLobbyIsNotSoldAgainByTheShopThatDay()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				WebServer server = lobby.Server;
				Player.NoExceptions(() => {
					// Tapping today's player asks for its info, and the popup's first yes button
					// buys it. The shop tab then reuses the lobby's offer instead of asking again.
					Player.TapFor(server, "btnTodayPlayer", WebServer.PathOf(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO));
					// (not bought yet: no signed mark)
					Assert.False(Object.FindObjectOfType<TodayScoutPopup>().m_TodayScout.activeSelf);
					Player.TapFor(server, Object.FindObjectOfType<TodayScoutPopup>().name + "/m_YesBtnType0", WebServer.PathOf(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER));
					OpenScoutTab(server);
					Player.Answered();
					// The tab shows today's player from the lobby's offer (its time not run out, the tab asks nothing), signed.
					Assert.Equal("Jp_text133", NewShopPage.GetInstance().m_NewShopPage_label7.text);
					Assert.Equal("50", NewShopPage.GetInstance().m_ScoutTimeAndPrice[1].text);
					Player.Tap("TodayScoutBtn0");
					StartupScene.Frames(2);
				});
				// The scout tab's goods tell it bought: its offer shows as signed, with no yes button to buy it.
				TodayScoutPopup popup = Object.FindObjectOfType<TodayScoutPopup>();
				// The hidden first yes button, together with the shown signed mark, means the
				// popup offers no second purchase of the same player.
				Assert.False(popup.m_YesBtnType[0].activeSelf);
				Assert.True(popup.m_TodayScout.activeSelf);
			}
		}

		[Fact]
		public void TheStressBarsButtonTogglesItsTextAndAPackThatFillsTheBarShowsTheRewardUntilItsYes()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				// The card-buy reply sets stress_value to 100000 and stress_reward to 1, which is
				// what makes the reward notice appear after the purchase.
				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERLIST, ScoutGoods);
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":200012,\"price\":50,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				// The pack bought fills the bar (100000) and earns its reward.
				server.Answer(EnumList.eWEBCOMM.ITEM_CARDBUY, "\"card_list\":[[9001,12,0,0,1]],\"guny\":1000,\"cash\":20,\"stress_value\":100000,\"stress_reward\":1");
				GameObject notice = null;
				Player.NoExceptions(() => {
					OpenScoutTab(server);
					// The second stress text starts visible, and each tap of StressDescBtn flips
					// it, so two taps bring it back to visible.
					GameObject text = NewShopPage.GetInstance().m_StressText[1].gameObject;
					Assert.True(text.activeSelf);
					Player.Tap("StressDescBtn");
					Assert.False(text.activeSelf);
					Player.Tap("StressDescBtn");
					Assert.True(text.activeSelf);

					// The first card buy button opens a price box, and its btn_price sends
					// ITEM_CARDBUY. The buy effect popup then has up to 20 seconds to show its
					// second stress parent, the reward notice, which its yes button hides again.
					Player.Tap("CardBuyButton0");
					StartupScene.Frames(2);
					Player.TapFor(server, "btn_price", WebServer.PathOf(EnumList.eWEBCOMM.ITEM_CARDBUY));
					CardBuyEffectPopup popup = Object.FindObjectOfType<CardBuyEffectPopup>();
					notice = popup.m_StressParent[1];
					Assert.True(Player.RunUntil(() => notice.activeSelf, 20f));
					Player.Tap(popup.name + "/m_StressParent1/btnStressYes");
					StartupScene.Frames(1);
				});
				Assert.False(notice.activeSelf);
				// After the yes, the first stress parent must be left at a scale of 0.4, 0.4, 1.
				Assert.Equal(new Vector3(0.4f, 0.4f, 1), Object.FindObjectOfType<CardBuyEffectPopup>().m_StressParent[0].transform.localScale);
			}
		}

		[Fact]
		public void TheScoutReportOpensFromTheShopSignsTheChosenSlotRefreshesAndBuysASlot()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERLIST, ScoutGoods);
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":200012,\"price\":50,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				// The report reply holds two slots, and the second costs 500. Signing answers cash
				// 60. Adding a slot answers three entries and cash 10, and that 10 is the figure
				// the top bar must show at the end.
				server.Answer(EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO, "\"scout_list\":[[0,200012,0,300,1],[1,100040,0,500,1]],\"scout_time\":3600,\"reflash_price\":20,\"reflash_price_type\":1");
				server.Answer(EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER, "\"card_list\":[[9101,100040,1,0,1]],\"cash\":60");
				server.Answer(EnumList.eWEBCOMM.GAME_SCOUTREPORTADDSLOT, "\"scout_list\":[[0,200012,0,300,1],[1,100040,1,500,1],[0,200012,0,300,1]],\"cash\":10");
				ScoutPopup popup = null;
				Player.NoExceptions(() => {
					// The scout report's button shows with the report on (the goods list's flag), on the next entry of the shop.
					OpenScoutTab(server);
					// Two returns lead back to the lobby, and the wait for btnShop to exist makes
					// the second OpenScoutTab a fresh entry to the shop.
					Player.Tap("Frame_Top/btnReturn");
					StartupScene.Frames(2);
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("btnShop") != null));
					Player.Answered();
					OpenScoutTab(server);
					Player.TapFor(server, "ScoutReportBtn", WebServer.PathOf(EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO));
					popup = Object.FindObjectOfType<ScoutPopup>();
					Assert.NotNull(popup);
					// The second slot chosen, then signed.
					Player.Tap(popup.name + "/1");
					// The child named "1" is the second slot, so its price label must show 500
					// once it is picked.
					StartupScene.Frames(1);
					Assert.Equal("500", popup.m_ScoutPrice.text);
					Player.TapFor(server, popup.name + "/ScoutBtn", WebServer.PathOf(EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER));
					// Picking child 1 sends slot_number 2, so the request counts slots from one
					// while the popup's children and m_stScoutReportInfo count from zero. The
					// signed slot shows its cover, and its nScoutCheck becomes 1.
					Assert.Equal(2, (int)Last(server, EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER)["slot_number"]);
					Assert.True(popup.m_ScoutSlotCover[1].activeSelf);
					Assert.Equal(1, Net_Data.GetInstance().m_stScoutReportInfo[1].nScoutCheck);
					// A paid refresh, confirmed in its box.
					Player.Tap(popup.name + "/ScoutReflashedBtn");
					// The paid refresh goes through a price box whose btn_price sends
					// GAME_SCOUTREPORTINFO again, this time with type 1 in its body.
					StartupScene.Frames(2);
					Player.TapFor(server, "btn_price", WebServer.PathOf(EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO));
					Assert.Equal(1, (int)Last(server, EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO)["type"]);
					// The first locked slot (past the offers) asks to buy it.
					Player.Tap(popup.name + "/2");
					// Child 2 lies past the two offered slots, so tapping it asks to buy a slot.
					// The ADDSLOT reply's three entries then replace the list, giving a count of
					// 3.
					StartupScene.Frames(2);
					Player.TapFor(server, "btn_price", WebServer.PathOf(EnumList.eWEBCOMM.GAME_SCOUTREPORTADDSLOT));
					Assert.Equal(3, Net_Data.GetInstance().m_stScoutReportInfo.Count);
					Player.Tap(popup.name + "/btnClose");
					StartupScene.Frames(2);
				});
				// btnClose must remove the popup, and the top bar's cash must end at the 10 from
				// the ADDSLOT reply.
				Assert.Null(Object.FindObjectOfType<ScoutPopup>());
				Assert.Equal("10", GameObject.Find("Frame_Top/nCash0").GetComponent<UILabel>().text);
			}
		}

		[Fact]
		public void TheScoutTabWithoutTheSpecialScoutShowsOnlyTheNormalPanel()
		{
			// (the replies' pm_buy_active 0: no special scout tab)
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// The shop is opened through MainLobbyPage's own button, and the tab's request is
				// named by its literal path, game/playerlist.
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnShop");
					Player.TapFor(lobby.Server, "m_OpenButton0", "game/playerlist");
				});
				Assert.True(NewShopPage.GetInstance().m_LowPanel[0].activeSelf);
				Assert.False(NewShopPage.GetInstance().m_LowPanel[1].activeSelf);
			}
		}

		[Fact]
		public void TheGoldAndBatTabsBuyTheTappedRow()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				// The goods reply lists one cash row, two gold rows and two bat rows. The second
				// gold row costs 30 and the second bat row 20, the prices the buy button's label
				// must show.
				server.Answer(EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST, "\"cash_list\":[[1,100,10,1200,\"cash_100\",0]],\"guny_list\":[[1,10,5000,1,0],[2,30,20000,1,0]],"
					+ "\"bat_list\":[[1,10,5,1,0],[2,20,12,1,0]],\"event_buy\":0");
				server.Answer(EnumList.eWEBCOMM.ITEM_EXCHANGECASH, "\"guny\":70000,\"cash\":270");
				server.Answer(EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE, "\"bat\":17,\"guny\":70000,\"cash\":250");
				Player.NoExceptions(() => {
					Player.Tap("btnShop");
					StartupScene.Frames(3);
					// m_OpenButton5 opens the gold tab, which sends ITEM_GOODSPURCHASELIST. Grid
					// child "1" is the second row, and m_CardBuyPrice[4] is the buy button's price
					// label on both the gold and the bat tab.
					Player.TapFor(server, "m_OpenButton5", WebServer.PathOf(EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST));
					// The second row: its price on the buy button, bought through the price box.
					Player.Tap("m_ScrollView6/Grid/1");
					StartupScene.Frames(1);
					Assert.Equal("30", NewShopPage.GetInstance().m_CardBuyPrice[4].text);
					Player.Tap("GoldBuyButton");
					StartupScene.Frames(2);
					Player.TapFor(server, "btn_price", WebServer.PathOf(EnumList.eWEBCOMM.ITEM_EXCHANGECASH));
					// product_idx 2 is the second row's first field. The reply's guny of 70000
					// reaches the top bar formatted as "70,000".
					Assert.Equal(2, (int)Last(server, EnumList.eWEBCOMM.ITEM_EXCHANGECASH)["product_idx"]);
					Assert.Equal("70,000", GameObject.Find("Frame_Top/nGuny0").GetComponent<UILabel>().text);

					// m_OpenButton6 switches to the bat tab. The same pick of the second row,
					// followed by the price box, sends ITEM_ENERGYITEMCHARGE instead.
					Player.Tap("m_OpenButton6");
					StartupScene.Frames(2);
					Player.Tap("m_ScrollView7/Grid/1");
					StartupScene.Frames(1);
					Assert.Equal("20", NewShopPage.GetInstance().m_CardBuyPrice[4].text);
					Player.Tap("BatBuyButton");
					StartupScene.Frames(2);
					Player.TapFor(server, "btn_price", WebServer.PathOf(EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE));
				});
				Assert.Equal(2, (int)Last(server, EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE)["product_idx"]);
				// The charge reply's cash of 250 replaces the 270 left by the gold exchange.
				Assert.Equal("250", GameObject.Find("Frame_Top/nCash0").GetComponent<UILabel>().text);
			}
		}
	}
}
