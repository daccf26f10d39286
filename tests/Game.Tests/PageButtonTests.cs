/*
 * Taps through lobby pages in a CardTapTests.Lobby and checks what each button leaves behind:
 * scroll values, popup positions, sprite names, card order, sent requests and the view mode. The
 * Lobby's optional callback edits the canned replies' JSON by path before the lobby starts. Taps
 * name GameObjects by scene path, lobby.Sent returns the JSON body of a request the game sent, and
 * Player.RunUntil waits on a condition, usually together with Player.Locked turning false. Several
 * tests share helpers: ChooseSort checks a list's opening sound before picking; Unsorted scrambles
 * the owned cards and ByPosition checks their order; GearLobby with OpenEquip reaches the
 * equipment page holding ten gear rows.
 */
using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby pages' buttons their views offer: the ranking's list buttons and reward list, the record ranks' sorts.</summary>
	public class PageButtonTests
	{
		/// <summary>Two rivals ranked above the player, the player, five below: a list long enough to scroll to his row.</summary>
		static LitJson.JsonData EightRows()
		{
			// Rival i gets 20001 + i as its index (also used in its name after R and in its fourth
			// field) and 200 - i as its score; rival(1), for example, is 20002, "R20002", 199.
			System.Func<int, string> rival = i => string.Format("[{0}, \"R{0}\", \"\", \"{0}\", 0, 2, 1, 0, 0, 0, {1}]", 20001 + i, 200 - i);
			string me = "[\"{{account_idx|10001}}\", \"Me\", \"\", \"{{login:sns_idx|10001}}\", 0, 1, 1, 0, 0, 0, 150]";
			// The order is rivals 0 and 1, then the player, then rivals 2 to 6 from Range(2, 5),
			// so the player's row is index 2 of eight.
			return LitJson.JsonMapper.ToObject("[" + rival(0) + "," + rival(1) + "," + me + "," + string.Join(",", Enumerable.Range(2, 5).Select(rival)) + "]");
		}

		[Fact]
		public void TheRankingsTopAndMyRankButtonsScrollTheLeagueAndFriendListsToTheTopAndToThePlayersRow()
		{
			// The callback replaces both the league list and the friend list of the
			// rank/leagueinfo reply with the eight rows.
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby(json => {
				json["rank/leagueinfo"]["league_list"] = EightRows();
				json["rank/leagueinfo"]["league_friend_list"] = EightRows();
			}))
			{
				RankingPage page = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerBattleSingle");
					// The message names the failure if the ranking page's ready button hasn't
					// appeared, with the lock lifted, within ten seconds.
					Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage/m_ReadyBtn") != null && !Player.Locked, 10f), "no ranking page");
					page = Object.FindObjectOfType<RankingPage>();
					// sortBtn0 scrolls the league list to the top, bar value 0. sortBtn1 scrolls
					// to the player's row at index 2, a bar value of 2 / 3.1 (about 0.645),
					// compared to three decimals.
					lobby.Tap("RankingPage/m_TabPanel0/m_sortBtn0");
					Assert.Equal(0f, page.m_pScroll_League_bar.value);
					lobby.Tap("RankingPage/m_TabPanel0/m_sortBtn1");
					Assert.Equal(2 / 3.1f, page.m_pScroll_League_bar.value, 3);
					// Tab 1 switches to the friend list, where sortBtn2 and sortBtn3 do the same
					// with the friend bar.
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
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				GameObject popup = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerBattleSingle");
					Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage/m_ReadyBtn") != null && !Player.Locked, 10f), "no ranking page");
					popup = GameObject.Find("RankingPage/m_pPopup_Reward");
					// The closed reward popup sits at x 1000; the button moves it to 0, and its
					// Close moves it back to 1000.
					Assert.Equal(1000f, popup.transform.localPosition.x);
					lobby.Tap("RankingPage/btnRewardList");
					// The position is read only after the lock lifts following the tap.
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
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
				BoastAndRankTests.ToTheRecordRanks(lobby, () => {
					RecordRank page = Object.FindObjectOfType<RecordRank>();
					Player.NoExceptions(() => {
						// Button 1 of each of the five sort lists is tapped; each list's button 1
						// should then show the select sprite.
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
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				BoastAndRankTests.ToTheRecordRanks(lobby, () => Player.NoExceptions(() => {
					lobby.Tap("RecordRank(Clone)/btnScout");
					// The scout tap must send GAME_PLAYERLIST before the shop page shows.
					lobby.Sent(EnumList.eWEBCOMM.GAME_PLAYERLIST);
					Assert.True(Player.RunUntil(() => GameObject.Find("NewShopPage(Clone)") != null && !Player.Locked, 5f), "no shop");
				}));
			}
			// A second lobby, since the scout tap has already left the record ranks page.
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				BoastAndRankTests.ToTheRecordRanks(lobby, () => Player.NoExceptions(() => {
					lobby.Tap("RecordRank(Clone)/btnShop");
					Assert.True(Player.RunUntil(() => GameObject.Find("TeamManagerment(Clone)") != null && !Player.Locked, 5f), "no team page");
				}));
				Assert.Equal(eMANU.TEAM, ViewManager.GetInstance().m_eViewMode);
			}
		}

		[Fact]
		public void TheTeamPagesPowerBadgeOpensTheTeamPowerBoxThatClosesAndItsGraphButtonTogglesTheGraph()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/m_TeamPowInbox2");
					Assert.NotNull(Object.FindObjectOfType<TeamPowInfoBox>());
					// Every state label's text must contain TeamPowInfoBox_Text_0.
					Assert.All(Object.FindObjectOfType<TeamPowInfoBox>().m_StateName, l => Assert.Contains("TeamPowInfoBox_Text_0", l.text));
					lobby.Tap(Object.FindObjectOfType<TeamPowInfoBox>().name + "/btnClose");
					Assert.Null(Object.FindObjectOfType<TeamPowInfoBox>());
					// The graph's starting state is read first, so the two taps are checked as
					// toggles whichever way it starts.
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
			// Each button gets a fresh lobby; the team page's two buttons need the team page
			// opened first.
			foreach (string button in new[] { "MainLobbyPage(Clone)/btnScout", "TeamManagerment(Clone)/btnScout", "TeamManagerment(Clone)/btnShop" })
				using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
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
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnMix");
					Assert.True(Player.RunUntil(() => CardMixPage.GetInstance() != null && !Player.Locked));
					// Auto add fills the mix slots. Tapping slot 1's card list takes its card
					// back, while slot 0 keeps its own.
					lobby.Tap("0.Script/btnAutoAdd");
					Assert.NotNull(Net_Data.GetInstance().m_stMixCardInfo[1].card);
					lobby.Tap("0.Script/1_CardList");
					Assert.Null(Net_Data.GetInstance().m_stMixCardInfo[1].card);
					Assert.NotNull(Net_Data.GetInstance().m_stMixCardInfo[0].card);
					lobby.Tap("0.Script/btnShop");
					Assert.True(Player.RunUntil(() => GameObject.Find("NewShopPage(Clone)") != null && !Player.Locked, 5f), "no shop");
				});
				Assert.Equal(eMANU.SHOP, ViewManager.GetInstance().m_eViewMode);
				// Leaving for the shop empties every mix slot.
				Assert.All(Net_Data.GetInstance().m_stMixCardInfo, info => Assert.Null(info.card));
			}
		}

		[Fact]
		public void TheItemPagesShopButtonOpensTheShopWhoseReturnComesBackToTheItems()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnItem");
					Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
					lobby.Tap("HaveItemPage(Clone)/btnShop");
					Assert.True(Player.RunUntil(() => GameObject.Find("NewShopPage(Clone)") != null && !Player.Locked, 5f), "no shop");
					// The shop's return button goes back to the item page it came from, leaving
					// the view mode at ITEM.
					lobby.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked, 5f), "no item page");
				});
				Assert.Equal(eMANU.ITEM, ViewManager.GetInstance().m_eViewMode);
			}
		}

		[Fact]
		public void TheSetDeckSearchsColumnButtonsSortByTheirColumnEachWayInTurn()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				SetdeckInfo info = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/btnSetDeckInfo");
					info = Object.FindObjectOfType<SetdeckInfo>();
					lobby.Tap(info.name + "/btnMainSearch");
					// The first tap on column 0's sort marks its title with the [FFFF00] colour
					// tag and a down arrow, while column 8 stays unmarked. A second tap turns the
					// arrow up.
					lobby.Tap(info.name + "/m_MainBG1/m_SearchSort/0");
				});
				Assert.StartsWith("[96EEFE][FFFF00]", info.m_SearchTitle2[0].text);
				Assert.EndsWith("▼[-]", info.m_SearchTitle2[0].text);
				Assert.DoesNotContain("[FFFF00]", info.m_SearchTitle2[8].text);
				Player.NoExceptions(() => lobby.Tap(info.name + "/m_MainBG1/m_SearchSort/0"));
				Assert.EndsWith("▲[-]", info.m_SearchTitle2[0].text);
			}
		}

		/// <summary>A tap on a page's sort list (its sound, as the list opens), then on its choice.</summary>
		static void ChooseSort(CardTapTests.Lobby lobby, string list, string choice)
		{
			Sound_Control sound = Sound_Control.GetInstance();
			// Every effect source's clip is cleared first, so a clip found after the tap can only
			// have been set by that tap.
			foreach (AudioSource source in sound.audio_effect)
				source.clip = null;
			lobby.Tap(list);
			// The clip MEFF09 maps to through GetAudioClip must be among the effect sources.
			Assert.Contains(sound.audio_effect, source => source.clip != null && source.clip == sound.GetAudioClip((int)CM_SOUND.MEFF09));
			lobby.Tap(choice);
		}

		/// <summary>The owned cards put in reverse position order, so a sort by position has to turn them round.</summary>
		static System.Collections.Generic.List<TeamData.stTeamHaveList> Unsorted(System.Collections.Generic.List<TeamData.stTeamHaveList> cards)
		{
			// Sorts in place and returns the same list, so the caller's list itself is scrambled.
			cards.Sort(TeamData.sortPositionReverse);
			return cards;
		}

		static void ByPosition(System.Collections.Generic.List<TeamData.stTeamHaveList> cards)
		{
			// More than one card is required; with one or none the pair loop would run zero times
			// and prove nothing.
			Assert.True(cards.Count > 1);
			// Each neighbour pair must compare 0 or less under sortPosition, so ties pass.
			for (int i = 1; i < cards.Count; i++)
				Assert.True(TeamData.sortPosition(cards[i - 1], cards[i]) <= 0, "out of position order at " + i);
		}

		// (the fourth of the sort lists' choices, TeamManagerment_text47_4, is the position)
		[Fact]
		public void TheTeamPagesSortListSortsTheOwnedCardsByTheChoice()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					// The cards are scrambled after the team page opens and before the sort list
					// is used, so only the choice can put them back in order.
					Unsorted(TeamData.GetInstance().m_HaveList[0]);
					ChooseSort(lobby, "TeamManagerment(Clone)/m_UIPopupList", "TeamManagerment_text47_4");
				});
				ByPosition(TeamData.GetInstance().m_HaveList[0]);
			}
		}

		[Fact]
		public void TheMixPagesSortListSortsTheOwnedCardsByTheChoice()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnMix");
					Assert.True(Player.RunUntil(() => CardMixPage.GetInstance() != null && !Player.Locked));
					Unsorted(TeamData.GetInstance().m_HaveList[0]);
					ChooseSort(lobby, "0.Script/m_UIPopupList", "TeamManagerment_text47_4");
				});
				ByPosition(TeamData.GetInstance().m_HaveList[0]);
			}
		}

		[Fact]
		public void TheUpgradesPlayerPickAndItsEnchantPopupSortTheirCardsByTheChoice()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnLevelUp");
					lobby.Tap("StartingSlot(Clone)/0");
					SelectPlayerPopup pick = Object.FindObjectOfType<SelectPlayerPopup>();
					Unsorted(TeamData.GetInstance().m_HaveList[0]);
					ChooseSort(lobby, pick.name + "/m_UIPopupList", "TeamManagerment_text47_4");
					ByPosition(TeamData.GetInstance().m_HaveList[0]);
					// The pick sorts m_HaveList[0]; the enchant popup that m_SelectButton opens
					// sorts m_HaveList3 instead.
					lobby.Tap("m_SelectButton");
					CardEnchantPopup enchant = Object.FindObjectOfType<CardEnchantPopup>();
					Unsorted(TeamData.GetInstance().m_HaveList3);
					ChooseSort(lobby, enchant.name + "/m_PopupList", "TeamManagerment_text47_4");
				});
				ByPosition(TeamData.GetInstance().m_HaveList3);
			}
		}

		[Fact]
		public void TheVersusSeasonsInningAndFullCountListsSoundAsTheyOpen()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeVS");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalVS");
					Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_BtnRanking") != null && !Player.Locked, 5f), "no versus season");
					// Here ChooseSort's sound check is the whole test: each list must play MEFF09
					// as it opens.
					ChooseSort(lobby, "m_InningCount/m_InningList", "SingleModePage_text37");
					ChooseSort(lobby, "m_InningCount/m_CountList", "SingleModePage_text6_1");
				});
		}

		[Fact]
		public void TheClubCardDonationsSortListSortsTheCardsOnOfferByTheChoice()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => ClubHouseClubInfo.GetInstance() != null && !Player.Locked, 3f), "no club");
					// Item2 of the donation select leads to the card donation popup, whose first
					// batter cell is awaited.
					lobby.Tap("btn_Donate");
					lobby.Tap("ClubContribute_Select/Item2");
					lobby.Tap("ClubContribute_Select/btnDonate");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_batterCardList/Grid/0/m_parent0/0") != null && !Player.Locked, 3f), "no card donation");
					Popup_ClubCardDonation donation = Object.FindObjectOfType<Popup_ClubCardDonation>();
					Unsorted(TeamData.GetInstance().m_HaveList[0]);
					ChooseSort(lobby, donation.name + "/m_popupList", "TeamManagerment_text47_4");
				});
				ByPosition(TeamData.GetInstance().m_HaveList[0]);
			}
		}

		const string Equip = "0.EquipPage/";

		/// <summary>The replies' account owning ten of gear 1; the equipment page from the inventory on the line-up's first batter.</summary>
		static CardTapTests.Lobby GearLobby()
		{
			return new CardTapTests.Lobby(json => json["item/accountgearinfo"]["equip_list"] = LitJson.JsonMapper.ToObject(
				"[[5001,1,1],[5011,1,1],[5012,1,1],[5013,1,1],[5014,1,1],[5015,1,1],[5016,1,1],[5017,1,1],[5018,1,1],[5019,1,1]]"));
		}

		static EquipPage_new OpenEquip(CardTapTests.Lobby lobby)
		{
			lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
			lobby.Tap("TeamManagerment(Clone)/btnItem");
			Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
			lobby.Tap("HaveItemPage(Clone)/btnEquip");
			Assert.True(Player.RunUntil(() => GameObject.Find("0.EquipPage") != null && !Player.Locked));
			StartupScene.Frames(3);
			lobby.Tap(Equip + "m_pGrid0/0/0");
			lobby.Tap(Equip + "m_pGrid0/0/0");
			return EquipPage_new.GetInstance();
		}

		[Fact]
		public void TheEquipmentPagesPartFilterSortListAndSellButtonWorkOnTheGearList()
		{
			using (CardTapTests.Lobby lobby = GearLobby())
			{
				EquipPage_new page = null;
				LitJson.JsonData sell = null;
				Player.NoExceptions(() => {
					page = OpenEquip(lobby);
					// The second gear of the list picked, then sold; then the part filter.
					lobby.Tap(Equip + "m_ItemScroll/Grid/0/Equip_Card1");
					lobby.Tap(Equip + "btnSell");
					Assert.True(page.m_Popup.activeSelf);
					lobby.Tap(Equip + "m_Popup/m_PopBtn1/1");
					sell = lobby.Sent(EnumList.eWEBCOMM.ITEM_GEARGAMBLESELL);
					Player.RunUntil(() => !Player.Locked, 5f);
					// Part filter 3's box takes the active sprite, while box 0 returns to the
					// inactive one.
					lobby.Tap(Equip + "m_playerEquipBG3/3");
					Assert.Equal("common2_item_box_active", page.m_playerEquipBG[3].spriteName);
					Assert.Equal("common2_item_box", page.m_playerEquipBG[0].spriteName);
					// The list's last choice, the sort by part (the replies' gear all of one part, so only the choice is seen).
					lobby.Tap(Equip + "m_UIPopupList_equip");
					lobby.Tap("Equip_Sort");
				});
				// The sort choice is read by reflection from the private m_nSelectSort_equip; 3 is
				// the list's last choice.
				Assert.Equal(3, typeof(EquipPage_new).GetField("m_nSelectSort_equip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page));
				System.Collections.Generic.List<UserInfo.ST_EQUIP_HAVE_LIST> gear = UserInfo.GetInstance().m_stTotalEquipHaveList_new;
				// Ten gear rows less the one sold leave nine, and the sold serial, the request's
				// account_equipment_idx, is gone.
				Assert.Equal(9, gear.Count);
				Assert.DoesNotContain(gear, g => g.nSerial == (long)sell["account_equipment_idx"]);
			}
		}

		[Fact]
		public void TheGearGradeUpsEffectIsSkippedToItsEndByItsSkipButton()
		{
			using (CardTapTests.Lobby lobby = GearLobby())
			{
				EquipPage_new page = null;
				Player.NoExceptions(() => {
					page = OpenEquip(lobby);
					lobby.Tap(Equip + "1.EquipTab");
					for (int i = 0; i < 6; i++)
					{
						lobby.Tap(Equip + "m_ItemScroll/Grid/0/Equip_Card0");
						lobby.Tap(Equip + "btnEquipSelect");
					}
					lobby.Tap(Equip + "m_GradeUpBtn0");
					lobby.Tap(Equip + "m_Popup/m_PopBtn1/1");
					lobby.Sent(EnumList.eWEBCOMM.ITEM_GEARGRADEUP);
					Assert.True(Player.RunUntil(() => GameObject.Find(Equip + "m_EffectSkip") != null, 5f), "no skip button");
					// Before the skip, the effect's end object does not exist yet.
					Assert.Null(GameObject.Find(Equip + "m_GradeUpEffect/m_GradeUpEffectEnd"));
					lobby.Tap(Equip + "m_EffectSkip");
				});
				// At once, not after the effect's six seconds.
				Assert.NotNull(GameObject.Find(Equip + "m_GradeUpEffect/m_GradeUpEffectEnd"));
				// The skip button hides itself, and tapping the end object then removes the whole
				// effect.
				Assert.False(page.m_EffectSkip.activeSelf);
				Player.NoExceptions(() => lobby.Tap(Equip + "m_GradeUpEffect/m_GradeUpEffectEnd"));
				Assert.Null(GameObject.Find(Equip + "m_GradeUpEffect"));
			}
		}

		[Fact]
		public void TheEnchantPopupsEquipmentTabFiltersSortsAndSellsTheGear()
		{
			// (the equipment tab shown by the server's UI setting new_equip2)
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby(json => {
				// Three gear rows, so one sale leaves two.
				json["item/accountgearinfo"]["equip_list"] = LitJson.JsonMapper.ToObject("[[5001,1,1],[5011,1,1],[5012,1,1]]");
				json["login"]["ui_concept"][8] = 1;
			}))
			{
				CardEnchantPopup enchant = null;
				LitJson.JsonData sell = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnLevelUp");
					lobby.Tap("StartingSlot(Clone)/0");
					lobby.Tap("m_SelectButton");
					enchant = Object.FindObjectOfType<CardEnchantPopup>();
					// Tab 6 is the equipment tab, with its own part filter, sort list and sell
					// button.
					lobby.Tap(enchant.name + "/m_TabButton6/6");
					lobby.Tap(enchant.name + "/m_playerEquipBG3/3");
					Assert.Equal("common2_item_box_active", enchant.m_playerEquipBG[3].spriteName);
					// Filter box 0 is tapped again after box 3 was checked active, before the sort
					// list is used.
					lobby.Tap(enchant.name + "/m_playerEquipBG0/0");
					ChooseSort(lobby, enchant.name + "/m_TabPanel6/m_UIPopupList_equip", "Equip_Sort");
					lobby.Tap(enchant.name + "/m_ItemScroll/Grid/0/Equip_Card1");
					lobby.Tap(enchant.name + "/m_TabPanel6/btnSell");
					lobby.Tap(enchant.name + "/m_Popup/m_PopBtn1/1");
					sell = lobby.Sent(EnumList.eWEBCOMM.ITEM_GEARGAMBLESELL);
					Player.RunUntil(() => !Player.Locked, 5f);
				});
				// The same reflection check as on the equipment page: sort choice 3 in the private
				// m_nSelectSort_equip.
				Assert.Equal(3, typeof(CardEnchantPopup).GetField("m_nSelectSort_equip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(enchant));
				Assert.Equal(2, UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count);
				Assert.DoesNotContain(UserInfo.GetInstance().m_stTotalEquipHaveList_new, g => g.nSerial == (long)sell["account_equipment_idx"]);
				// The sell popup is closed once the sale is done.
				Assert.False(enchant.m_Popup.activeSelf);
			}
		}

		[Fact]
		public void TheUpgradesPlayerPicksShopButtonClosesThePickAndOpensTheShop()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnLevelUp");
					lobby.Tap("StartingSlot(Clone)/0");
					lobby.Tap(Object.FindObjectOfType<SelectPlayerPopup>().name + "/btnShop");
					Assert.True(Player.RunUntil(() => GameObject.Find("NewShopPage(Clone)") != null && !Player.Locked, 5f), "no shop");
				});
				// The pick popup is gone by the time the shop shows.
				Assert.Null(Object.FindObjectOfType<SelectPlayerPopup>());
				Assert.Equal(eMANU.SHOP, ViewManager.GetInstance().m_eViewMode);
			}
		}
	}
}
