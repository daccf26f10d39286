/*
 * Drives the team page and the card mix page from the lobby by tapping scene paths. Each test
 * opens a CardTapTests.Lobby on a served account and opens the team page with OpenTeam, or the mix
 * page with OpenMix, which goes through the team page. It then taps objects by their hierarchy
 * path and collects request bodies with lobby.Sent. The taps and waits run inside
 * Player.NoExceptions, so an exception thrown by the UI code fails the test. Most asserts run
 * after that block, against the request JSON and the singletons (PlayerData, Net_Data,
 * TeamManagerment, UserInfo) that the replies update. Waits use Player.RunUntil with a condition,
 * usually also requiring !Player.Locked, so taps don't land while the UI is still busy.
 */
using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The team page's buttons (lock, card info, mix formula, order and position change, auto
	/// line-up, set deck and legend info, mix and item) and the card mix page's tabs, auto add and
	/// item boxes, by taps from the lobby on the server stand-in's account.
	/// </summary>
	public class TeamPageTests
	{
		/// <summary>
		/// The root of the team page's clone; every team-page tap path starts with it.
		/// </summary>
		const string Team = "TeamManagerment(Clone)/";

		static string Label(string path)
		{
			// GameObject.Find returns only active objects, so an inactive label fails with the "no
			// active" message rather than a null reference.
			GameObject go = GameObject.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		/// <summary>The lobby's team button: the team page.</summary>
		static void OpenTeam(CardTapTests.Lobby lobby)
		{
			// The lobby's change-player button is the team page's entry; the assert checks that
			// its clone exists right after the tap.
			lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
			Assert.NotNull(GameObject.Find("TeamManagerment(Clone)"));
		}

		[Fact]
		public void TheLockButtonLocksTheSelectedCardAndASecondTapUnlocksIt()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData locked = null, unlocked = null;
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					// Grid 0's first cell is the line-up's first batter, which is serial 1001 in
					// the request below.
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "btnLock");
					locked = lobby.Sent(EnumList.eWEBCOMM.GAME_LOCKCARD);
					// The lock takes effect only once the reply is handled, shown by the lock_on
					// marker appearing in the info popup.
					Assert.True(Player.RunUntil(() => GameObject.Find(Team + "m_pInforPopup0/lock_on") != null));
					// The lock is stored on the card in the player's league team, the same object
					// the unlock assert checks afterwards.
					Assert.True(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].bLockCard);
					lobby.Tap(Team + "btnLock");
					unlocked = lobby.Sent(EnumList.eWEBCOMM.GAME_LOCKCARD);
					Assert.True(Player.RunUntil(() => GameObject.Find(Team + "m_pInforPopup0/lock_on") == null));
				});
				Assert.Equal(1001L, (long)locked["account_player_idx"]);
				// lock is 1 on the first tap and 0 on the second, so the button toggles.
				Assert.Equal(1, (int)locked["lock"]);
				Assert.Equal(0, (int)unlocked["lock"]);
				Assert.False(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].bLockCard);
			}
		}

		[Fact]
		public void TheOrderButtonSwapsTwoBattersSlotsAndThePositionButtonTheirFieldPositions()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData order = null, position = null;
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					// The first batter picked twice (held), the second once, then the order button.
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "m_pGrid0/1/1");
					lobby.Tap(Team + "btnPosChange");
					order = lobby.Sent(EnumList.eWEBCOMM.GAME_LINEUPCHANGE);
					// Waits up to 5 seconds for the UI lock and the card-change flag to clear. Its
					// result isn't asserted, so the test carries on after a timeout.
					Player.RunUntil(() => !Player.Locked && !Net_Data.GetInstance().m_bCard_Change_Flag, 5f);
					// Three extra frames let the grid redraw before the same cells are tapped
					// again.
					StartupScene.Frames(3);
					// The number of requests so far, so the wait below looks only at requests made
					// after this point and finds the second line-up change, not the first.
					int sent = lobby.Server.Requests.Count;
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "m_pGrid0/1/1");
					lobby.Tap(Team + "btnSPosChange");
					Assert.True(Player.RunUntil(() => lobby.Server.Requests.Skip(sent).Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_LINEUPCHANGE))));
					position = lobby.Sent(EnumList.eWEBCOMM.GAME_LINEUPCHANGE);
					Player.RunUntil(() => !Player.Locked && !Net_Data.GetInstance().m_bCard_Change_Flag, 5f);
				});
				// The catcher (1001) and the second batter (1002) trade slots, each keeping its position.
				Assert.Equal(1001L, (long)order["account_player_idx1"]);
				Assert.Equal(1, (int)order["line_up_slot1"]);
				Assert.Equal(1002L, (long)order["account_player_idx2"]);
				Assert.Equal(0, (int)order["line_up_slot2"]);
				// Then the two keep their slots and trade field positions.
				Assert.Equal(1002L, (long)position["account_player_idx1"]);
				Assert.Equal(0, (int)position["line_up_slot1"]);
				// The position request carries the same position values as the order request,
				// since only the field positions are traded between the two batters.
				Assert.Equal((int)order["position1"], (int)position["position1"]);
				Assert.Equal(1001L, (long)position["account_player_idx2"]);
				Assert.Equal(1, (int)position["line_up_slot2"]);
				Assert.Equal((int)order["position2"], (int)position["position2"]);
				// The batter now in slot 0 (1002) holds position1 locally too, so the reply's
				// change reached the league team.
				Assert.Equal((int)order["position1"], PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].currentPosition);
			}
		}

		[Fact]
		public void TheOrderButtonSendsEachSwappedPitcherWithTheRoleOfTheSlotItEnters()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData order = null;
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					// The first starter picked twice (held), the closer once, then the order button.
					lobby.Tap(Team + "1.tab");
					lobby.Tap(Team + "m_pGrid2/0/0");
					lobby.Tap(Team + "m_pGrid2/0/0");
					// Cell 9 of grid 2 is the closer's slot, the tenth pitcher slot.
					lobby.Tap(Team + "m_pGrid2/9/9");
					lobby.Tap(Team + "btnPosChange");
					order = lobby.Sent(EnumList.eWEBCOMM.GAME_LINEUPCHANGE);
				});
				// The starter goes to the closer's slot as closer (12), the closer to the first slot as starter (10).
				Assert.Equal(9, (int)order["line_up_slot1"]);
				Assert.Equal(12, (int)order["position1"]);
				Assert.Equal(0, (int)order["line_up_slot2"]);
				Assert.Equal(10, (int)order["position2"]);
			}
		}

		[Fact]
		public void TheAutoLineUpPopupsYesBringsTheBetterOwnedCardIntoTheLineUp()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					lobby.Tap(Team + "btnAutoLineUp");
					AutoLineUpPopup popup = Object.FindObjectOfType<AutoLineUpPopup>();
					Assert.NotNull(popup);
					// Its cancel closes it; a second tap opens it again.
					lobby.Tap(popup.name + "/btnCancel");
					Assert.Null(Object.FindObjectOfType<AutoLineUpPopup>());
					// The flag is cleared before the second tap so the button starts from the
					// not-running state; the wait below then watches for it to fall to false again
					// when the auto line-up ends.
					TeamManagerment.GetInstance().m_bAutoFlag = false;
					lobby.Tap(Team + "btnAutoLineUp");
					lobby.Tap(Object.FindObjectOfType<AutoLineUpPopup>().name + "/btnOK");
					lobby.Sent(EnumList.eWEBCOMM.GAME_LINEUPCHANGE);
					// Auto line-up can run for a while, so the wait allows up to 10 seconds.
					Assert.True(Player.RunUntil(() => !TeamManagerment.GetInstance().m_bAutoFlag, 10f));
					// (its first change)
					body = LitJson.JsonMapper.ToObject(lobby.Server.Requests.First(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_LINEUPCHANGE)).Value);
				});
				Assert.Null(Object.FindObjectOfType<AutoLineUpPopup>());
				// The owned grade-3 first baseman takes the third slot from the line-up's one.
				Assert.Equal(1003L, (long)body["account_player_idx1"]);
				Assert.Equal(1019L, (long)body["account_player_idx2"]);
				Assert.Equal(2, (int)body["line_up_slot2"]);
				// The reply's change is applied locally: slot 2 now holds serial 1019.
				Assert.Equal(1019L, PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[2].serial_idx);
			}
		}

		[Fact]
		public void TheAutoLineUpPopupsYearsAreTheBookYearsWithCardsAndThePickedOneIsKept()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				AutoLineUpPopup popup = null;
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					lobby.Tap(Team + "btnAutoLineUp");
					popup = Object.FindObjectOfType<AutoLineUpPopup>();
					// The popup slides in, and it is ready once its local x reaches 0.
					Assert.True(Player.RunUntil(() => popup.transform.localPosition.x == 0f));
				});
				// The cards' years are 1982, 2013 and 2014: the third year is 1982, not the empty 2012.
				GameObject row = popup.m_Scroll_year.Grid.transform.Find("3").gameObject;
				Assert.Equal("1982", row.GetComponent<AutoLineUpData>().m_YearText.text);
				// The year row is picked by calling its callback directly with the row object.
				popup.callbackYear(row);
				Player.NoExceptions(() => lobby.Tap(popup.name + "/btnOK"));
				// (all teams: no team filter beside the year)
				Assert.Equal(-1, TeamManagerment.GetInstance().m_AutoLineUpTeam);
				// The picked year is kept on TeamManagerment after the popup's OK.
				Assert.Equal(1982, TeamManagerment.GetInstance().m_AutoLineUpYear);
			}
		}

		[Fact]
		public void TheCardInfoButtonOpensThePickedCardsUpgradePopupOnItsInfoTab()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "btnCardInfo");
					Assert.True(Player.RunUntil(() => Object.FindObjectOfType<CardEnchantPopup>() != null && !Player.Locked));
				});
				// Net_Data records which upgrade-popup tab to open; this button sets it to 4.
				Assert.Equal(4, Net_Data.GetInstance().m_nCardUpgradePopupTab);
				// The enchant data holds the picked card, serial 1001, the line-up's first batter.
				Assert.Equal(1001L, Util.Card_Utill.GetInstance().m_stEnchantData.batter.serial_idx);
			}
		}

		[Fact]
		public void TheMixFormulaButtonAsksForTheFormulasAndOpensTheirPage()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					lobby.Tap(Team + "MixFormula");
					lobby.Sent(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO);
					Assert.True(Player.RunUntil(() => GameObject.Find("Mix_formula(Clone)") != null && !Player.Locked));
				});
				// The remaining count comes from the formula reply.
				Assert.Equal(3, Net_Data.GetInstance().formulaRemainCount);
			}
		}

		[Fact]
		public void TheLegendAndSetDeckInfoButtonsOpenTheirPopups()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					lobby.Tap(Team + "btnLegendInfo");
					// The popup is found through one of its labels, and its parent is the popup
					// root whose name builds the OK path.
					Transform box = GameObject.Find("Count0").transform.parent;
					// No transferred or legend card in the line-up.
					Assert.Equal("0/3", box.Find("Count0").GetComponent<UILabel>().text);
					Assert.Equal("0/5", box.Find("Count1").GetComponent<UILabel>().text);
					lobby.Tap(box.name + "/btn_ok");
					lobby.Tap(Team + "btnSetDeckInfo");
				});
				SetdeckInfo popup = Object.FindObjectOfType<SetdeckInfo>();
				Assert.NotNull(popup);
				// The first set deck's first row shows the team name and year from the tables.
				Assert.Equal("Team 1 2014", popup.m_SetDeck[0].transform.Find("Grid/0/1.Name").GetComponent<UILabel>().text);
			}
		}

		[Fact]
		public void TheMixAndItemButtonsOpenTheirPages()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					lobby.Tap(Team + "btnMix");
					Assert.True(Player.RunUntil(() => CardMixPage.GetInstance() != null && !Player.Locked));
					Assert.Equal(eMANU.CARDMIX, ViewManager.GetInstance().m_eViewMode);
					// The return button's callback is called directly, and the test then waits
					// until the team page is back and unlocked.
					CardMixPage.GetInstance().CallBackReturnBtn();
					Assert.True(Player.RunUntil(() => GameObject.Find("TeamManagerment(Clone)") != null && !Player.Locked));
					lobby.Tap(Team + "btnItem");
					Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
				});
				Assert.Equal(eMANU.ITEM, ViewManager.GetInstance().m_eViewMode);
			}
		}

		/// <summary>The team page's mix button: the card mix page.</summary>
		static CardMixPage OpenMix(CardTapTests.Lobby lobby)
		{
			OpenTeam(lobby);
			lobby.Tap(Team + "btnMix");
			Assert.True(Player.RunUntil(() => CardMixPage.GetInstance() != null && !Player.Locked));
			// Three frames let the mix page fill its card lists before any tap.
			StartupScene.Frames(3);
			return CardMixPage.GetInstance();
		}

		[Fact]
		public void TheMixPagesTabsListEachKindOfCardAndAutoAddFillsTheSlotsFromTheOpenOne()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				CardMixPage page = null;
				Player.NoExceptions(() => {
					page = OpenMix(lobby);
					// Mix page paths start at 0.Script. The tabs set mSelectTab to 0 for batters,
					// 1 for pitchers and 2 for staff, and show only that kind's slot.
					lobby.Tap("0.Script/m_PitcherButton");
					Assert.Equal(1, page.mSelectTab);
					Assert.True(page.m_PitcherSlot.activeSelf);
					Assert.False(page.m_BatterSlot.activeSelf);
					Assert.NotNull(page.m_PitcherDraggable.transform.Find("Grid/0"));
					lobby.Tap("0.Script/m_StaffButton");
					Assert.Equal(2, page.mSelectTab);
					Assert.True(page.m_StaffSlot.activeSelf);
					lobby.Tap("0.Script/m_BatterButton");
					Assert.Equal(0, page.mSelectTab);
					lobby.Tap("0.Script/btnAutoAdd");
				});
				// The owned batters (none locked) fill the mix slots.
				Net_Data.stMIX_DATA[] slots = Net_Data.GetInstance().m_stMixCardInfo.Where(info => info.card != null).ToArray();
				Assert.True(slots.Length >= 3, "auto add placed " + slots.Length);
				Assert.All(slots, info => Assert.Equal(0, info.type));
			}
		}

		[Fact]
		public void TheMixPagesFortuneItemIsBoughtFromItsButtonThenPickedInItsBox()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData buy = null;
				CardMixPage page = null;
				Player.NoExceptions(() => {
					page = OpenMix(lobby);
					// None owned: the button offers to buy one.
					lobby.Tap("0.Script/btnItem0");
					// With none owned, the item button opens a buy popup whose price button is
					// tapped through its parent's name.
					Assert.True(Player.RunUntil(() => GameObject.Find("btn_price") != null && !Player.Locked));
					lobby.Tap(GameObject.Find("btn_price").transform.parent.name + "/btn_price");
					buy = lobby.Sent(EnumList.eWEBCOMM.ITEM_USEITEMBUY);
					// The buy is done once item 10 is counted as owned and the UI is unlocked.
					Assert.True(Player.RunUntil(() => UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nCount > 0 && !Player.Locked));
					// Leftover popups are closed so they don't catch the next taps.
					Util.PopupBox.GetInstance().DeletePopupAll();
					// Now its box: cancel, then open again, unpick and pick, and yes.
					lobby.Tap("0.Script/btnItem0");
					lobby.Tap("0.Script/m_ItemBox0/btnCancel");
					Assert.False(page.m_ItemBox[0].activeSelf);
					lobby.Tap("0.Script/btnItem0");
					// The first select unpicks the item and the second picks it again, before yes
					// confirms.
					lobby.Tap("0.Script/m_ItemBox0/btnSelect");
					lobby.Tap("0.Script/m_ItemBox0/btnSelect");
					lobby.Tap("0.Script/m_ItemBox0/btnYes");
				});
				Assert.Equal(10, (int)buy["shop_index"]);
				Assert.False(page.m_ItemBox[0].activeSelf);
				// The mix keeps the serial of the owned item 10 in the first item slot.
				Assert.Equal(UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nSerialIdx, Net_Data.GetInstance().m_MixItemSerial1);
				Assert.Equal("Item 10", page.m_Item_Name[0].text);
				// Its no takes it off again.
				Player.NoExceptions(() => {
					lobby.Tap("0.Script/btnItem0");
					lobby.Tap("0.Script/m_ItemBox0/btnNo");
				});
				// No takes the item off: the serial goes back to -1 and the slot's item object is
				// hidden.
				Assert.Equal(-1L, Net_Data.GetInstance().m_MixItemSerial1);
				Assert.False(page.m_Item_OBJ[0].activeSelf);
			}
		}

		[Fact]
		public void TheMixPagesGradeItemBoxPicksAnOwnedGradeItem()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				CardMixPage page = null;
				Player.NoExceptions(() => {
					// The account owns two of the rare grade's item (9).
					UserInfo.GetInstance().DB_Insert_UseItem(3001, 2, 9);
					page = OpenMix(lobby);
					lobby.Tap("0.Script/btnItem1");
					Assert.True(page.m_ItemBox[1].activeSelf);
					// The rare item is picked first; a tap unpicks it, another picks it again.
					Assert.True(page.m_Item_1_Cover[0].activeSelf);
					lobby.Tap("0.Script/m_ItemBox1/0");
					Assert.False(page.m_Item_1_Cover[0].activeSelf);
					lobby.Tap("0.Script/m_ItemBox1/1");
					Assert.False(page.m_Item_1_Cover[1].activeSelf);
					lobby.Tap("0.Script/m_ItemBox1/0");
					Assert.True(page.m_Item_1_Cover[0].activeSelf);
					lobby.Tap("0.Script/m_ItemBox1/btnYes");
				});
				Assert.False(page.m_ItemBox[1].activeSelf);
				// The first grade-item slot saves the owned item's serial 3001.
				Assert.Equal(3001L, Net_Data.GetInstance().m_MixItemSerial2);
				Assert.Equal("Item 9", page.m_Item_Name[1].text);
				Player.NoExceptions(() => {
					lobby.Tap("0.Script/btnItem1");
					lobby.Tap("0.Script/m_ItemBox1/btnCancel");
					Assert.False(page.m_ItemBox[1].activeSelf);
					// Cancel keeps the earlier pick; only no clears it.
					Assert.Equal(3001L, Net_Data.GetInstance().m_MixItemSerial2);
					lobby.Tap("0.Script/btnItem1");
					lobby.Tap("0.Script/m_ItemBox1/btnNo");
				});
				Assert.Equal(-1L, Net_Data.GetInstance().m_MixItemSerial2);
				Assert.False(page.m_Item_OBJ[1].activeSelf);
			}
		}

		[Fact]
		public void AnEventBooksPopupShowsItsCardsAndItsRewardButtonClaimsIt()
		{
			// One event book, its gold claimable, of the owned batter 200001 and pitcher 100001.
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby(json => json["game/eventplayerbooklist"]["event_book_list"] = LitJson.JsonMapper.ToObject(
				"[[7001,\"Event 1\",\"Event 1 desc\",\"Event 1 sub\",1,2,[0,1,0,0,0,0,0,0,0,0],[200001,100001,0,0,0,0,0,0,0,0],0,1000,1]]")))
			{
				LitJson.JsonData body = null;
				BookPage page = null;
				Player.NoExceptions(() => {
					// The event books as the achievement of collecting event cards asks for them.
					Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_EVENTPLAYERBOOKLIST);
					Assert.True(Player.RunUntil(() => Net_Data.GetInstance().m_stEventBookList.Count == 1));
					lobby.Tap("MainLobbyPage(Clone)/btnBook");
					Assert.True(Player.RunUntil(() => BookPage.GetInstance() != null && !Player.Locked));
					page = BookPage.GetInstance();
					lobby.Tap("0.BookPage/m_BookButton2");
					// The book's cell exists only after the event tab has filled its scroll list.
					Assert.True(Player.RunUntil(() => GameObject.Find("0.BookPage/m_ScrollEventBook/Grid/clip_0000") != null && !Player.Locked));
					lobby.Tap("0.BookPage/m_ScrollEventBook/Grid/clip_0000");
					Assert.True(page.m_EventPopup.activeSelf);
					// Its second card (the pitcher) tapped: the card's info popup.
					lobby.Tap("0.BookPage/m_ScrollEventPopup/Grid/clip_sub0001");
					Assert.True(Player.RunUntil(() => Object.FindObjectOfType<PlayerInfoPopup>() != null && !Player.Locked));
					Util.PopupBox.GetInstance().DeletePopupAll();
					// Two frames after the popups are deleted, before the reward button is tapped.
					StartupScene.Frames(2);
					lobby.Tap("0.BookPage/m_EventPopup/Button_Reward");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD);
					Player.RunUntil(() => !Player.Locked, 5f);
					StartupScene.Frames(3);
				});
				// book_type is 1 for the event books, and book_idx is the book's index, 7001.
				Assert.Equal(1, (int)body["book_type"]);
				Assert.Equal(7001, (int)body["book_idx"]);
				// Claimed: its reward buttons covered, the book no longer claimable.
				Assert.NotNull(GameObject.Find("0.BookPage/m_EventPopup/Button_Reward_cover"));
				// After the claim, the book's sort drops to 0, so it is no longer claimable.
				Assert.Equal(0, Net_Data.GetInstance().m_stEventBookList[0].sort);
			}
		}

		[Fact]
		public void TheSetDeckSearchPopupPicksATeamAndItsYearAndTheBackButtonLeavesTheSearch()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				SetdeckInfo info = null;
				SetdeckSearch search = null;
				Player.NoExceptions(() => {
					// The set deck's info popup is opened from the top frame, and its search
					// button opens the search popup.
					lobby.Tap("Frame_Top/m_pSetDeck0");
					info = Object.FindObjectOfType<SetdeckInfo>();
					lobby.Tap(info.name + "/btnSearch");
					search = Object.FindObjectOfType<SetdeckSearch>();
					Assert.NotNull(search);
					// The first team, then the first of its years, then yes.
					lobby.Tap(search.name + "/m_Scroll/Grid/0/0.List");
					lobby.Tap(search.name + "/m_Scroll2/Grid/0/0.List");
					// The picked year's list button takes the green sprite.
					Assert.Equal("common2_btn_green_new", GameObject.Find(search.name + "/m_Scroll2/Grid/0/0.List").GetComponent<UISprite>().spriteName);
					lobby.Tap(search.name + "/Buttons/btnYes");
				});
				Assert.Null(Object.FindObjectOfType<SetdeckSearch>());
				// m_nSerchIdx holds the team row 0, the first book year of the first custom team,
				// a 0 and that team's index, in that order.
				Assert.Equal(0, info.m_nSerchIdx[0]);
				Assert.Equal(PlayerData.GetInstance().GetBookYear(PlayerData.GetInstance().m_CustomData[0].m_nTeamIdx)[0], info.m_nSerchIdx[1]);
				Assert.Equal(0, info.m_nSerchIdx[2]);
				Assert.Equal(PlayerData.GetInstance().m_CustomData[0].m_nTeamIdx, info.m_nSerchIdx[3]);
				// The main search, then its back button: the deck view again.
				Player.NoExceptions(() => {
					lobby.Tap(info.name + "/btnMainSearch");
					// The main search shows the second background; its back button returns to the
					// first, the deck view.
					Assert.True(info.m_MainBG[1].activeSelf);
					lobby.Tap(info.name + "/m_MainBG1/btnBack");
				});
				Assert.True(info.m_MainBG[0].activeSelf);
				Assert.False(info.m_MainBG[1].activeSelf);
			}
		}
	}
}
