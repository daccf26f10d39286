using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The inventory (its tabs, use, sell and its popup, the card items' change, the equipment
	/// link) and the equipment page (wear and unequip, the gear's grade-up, evolution and trade,
	/// the shop link), by taps from the lobby on the server stand-in's account.
	/// </summary>
	public class ItemTests
	{
		const string Items = "HaveItemPage(Clone)/";
		const string Equip = "0.EquipPage/";

		/// <summary>The lobby's team button, then the team page's item button: the inventory.</summary>
		static HaveItemPage OpenItems(CardTapTests.Lobby lobby)
		{
			lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
			lobby.Tap("TeamManagerment(Clone)/btnItem");
			Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
			StartupScene.Frames(3);
			return HaveItemPage.GetInstance();
		}

		[Fact]
		public void TheInventorysTabsShowTheirItemsAndTheSellPopupSellsTheCountItsArrowsSet()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				HaveItemPage page = null;
				string[] prices = new string[5];
				Player.NoExceptions(() => {
					// Three more roulette tickets (item 31) besides the account's items.
					UserInfo.GetInstance().DB_Insert_UseItem(3002, 3, 31);
					page = OpenItems(lobby);
					Assert.Equal("[ff6600]Item 11", page.m_InboxText[0].text);
					lobby.Tap(Items + "m_TabButton2");
					Assert.Equal(2, page.m_nSelectTab);
					Assert.True(page.m_TabPanel[2].activeSelf);
					Assert.Equal("[ff6600]Item 0", page.m_InboxText[0].text);
					// Those three picked in their row, then the sell button.
					int index = System.Array.FindIndex(page.m_stHaveCardData[1][0].stUseItem, item => item.nSerialIdx == 3002);
					lobby.Tap(Items + "m_Scroll2/Grid/" + index / 2 + "/m_SlotBack" + index % 2 + "/" + index);
					Assert.Equal("[ff6600]Item 31", page.m_InboxText[0].text);
					lobby.Tap(Items + "btnSell");
					HaveItemSellPopup popup = Object.FindObjectOfType<HaveItemSellPopup>();
					Assert.NotNull(popup);
					prices[0] = popup.m_Price.text;
					lobby.Tap(popup.name + "/btnUp");
					prices[1] = popup.m_Price.text;
					lobby.Tap(popup.name + "/btnUp");
					lobby.Tap(popup.name + "/btnUp");
					prices[2] = popup.m_Price.text;
					lobby.Tap(popup.name + "/btnDown");
					prices[3] = popup.m_Price.text;
					// Its close, then again with the count at three.
					lobby.Tap(popup.name + "/btnClose");
					Assert.Null(Object.FindObjectOfType<HaveItemSellPopup>());
					lobby.Tap(Items + "btnSell");
					popup = Object.FindObjectOfType<HaveItemSellPopup>();
					lobby.Tap(popup.name + "/btnDown");
					prices[4] = popup.m_Price.text;
					lobby.Tap(popup.name + "/btnYes");
					body = lobby.Sent(EnumList.eWEBCOMM.ITEM_SELL);
					Player.RunUntil(() => !Player.Locked, 5f);
				});
				// One at 100, two, three wraps back to one, down from one wraps to all three.
				Assert.Equal(new[] { "100", "200", "100", "300", "300" }, prices);
				Assert.Null(Object.FindObjectOfType<HaveItemSellPopup>());
				Assert.Equal(3002L, (long)body["inventory_item_idx"]);
				Assert.Equal(3, (int)body["item_count"]);
				// The reply's none left: the item is gone.
				Assert.DoesNotContain(UserInfo.GetInstance().m_stUserInfo.stUseItem.Take(UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot), item => item.nSerialIdx == 3002);
				// Back on the card items' tab.
				Player.NoExceptions(() => lobby.Tap(Items + "m_TabButton0"));
				Assert.Equal(0, page.m_nSelectTab);
				Assert.Equal("[ff6600]Item 11", page.m_InboxText[0].text);
			}
		}

		[Fact]
		public void TheInventorysUseChangeAndEquipmentButtons()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenItems(lobby);
					// The card pack (item 11, the card tab's first) used: its card.
					lobby.Tap(Items + "btnUse");
					lobby.Sent(EnumList.eWEBCOMM.ITEM_USEITEMCARD);
					Player.RunUntil(() => !Player.Locked, 5f);
					Util.PopupBox.GetInstance().DeletePopupAll();
					StartupScene.Frames(3);
					lobby.Tap(Items + "btnChange");
					lobby.Sent(EnumList.eWEBCOMM.ITEM_INVENTORYCOMBINE);
					Player.RunUntil(() => !Player.Locked, 5f);
					Util.PopupBox.GetInstance().DeletePopupAll();
					StartupScene.Frames(3);
					lobby.Tap(Items + "btnEquip");
					Assert.True(Player.RunUntil(() => GameObject.Find("0.EquipPage") != null && !Player.Locked));
				});
				Assert.Equal(eMANU.EQUIT, ViewManager.GetInstance().m_eViewMode);
			}
		}

		/// <summary>The replies' account owning ten of gear 1 (5001, 5011-5019).</summary>
		static CardTapTests.Lobby GearLobby()
		{
			return new CardTapTests.Lobby(json => json["item/accountgearinfo"]["equip_list"] = LitJson.JsonMapper.ToObject(
				"[[5001,1,1],[5011,1,1],[5012,1,1],[5013,1,1],[5014,1,1],[5015,1,1],[5016,1,1],[5017,1,1],[5018,1,1],[5019,1,1]]"));
		}

		/// <summary>The inventory's equipment button, then the line-up's first batter picked twice: the equipment page on him.</summary>
		static EquipPage_new OpenEquip(CardTapTests.Lobby lobby)
		{
			OpenItems(lobby);
			lobby.Tap(Items + "btnEquip");
			Assert.True(Player.RunUntil(() => GameObject.Find("0.EquipPage") != null && !Player.Locked));
			StartupScene.Frames(3);
			lobby.Tap(Equip + "m_pGrid0/0/0");
			lobby.Tap(Equip + "m_pGrid0/0/0");
			return EquipPage_new.GetInstance();
		}

		/// <summary>The gear list's first card picked, then the select button: into the open tab's slots.</summary>
		static void PutFirstGear(CardTapTests.Lobby lobby)
		{
			lobby.Tap(Equip + "m_ItemScroll/Grid/0/Equip_Card0");
			lobby.Tap(Equip + "btnEquipSelect");
		}

		/// <summary>The confirm popup's price button, the request it sends, then the effect's end and its close button.</summary>
		static LitJson.JsonData Confirm(CardTapTests.Lobby lobby, EnumList.eWEBCOMM eType)
		{
			lobby.Tap(Equip + "m_Popup/m_PopBtn1/1");
			LitJson.JsonData body = lobby.Sent(eType);
			Assert.True(Player.RunUntil(() => GameObject.Find(Equip + "m_GradeUpEffect/m_GradeUpEffectEnd") != null, 10f), "no effect end");
			lobby.Tap(Equip + "m_GradeUpEffect/m_GradeUpEffectEnd");
			Assert.Null(GameObject.Find(Equip + "m_GradeUpEffect"));
			return body;
		}

		[Fact]
		public void GearIsWornFromTheListAndTheUnequipButtonTakesItOff()
		{
			using (CardTapTests.Lobby lobby = GearLobby())
			{
				LitJson.JsonData wear = null, unequip = null;
				EquipPage_new page = null;
				Player.NoExceptions(() => {
					page = OpenEquip(lobby);
					lobby.Tap(Equip + "m_ItemScroll/Grid/0/Equip_Card0");
					lobby.Tap(Equip + "m_ItemScroll/Grid/0/Equip_Card0");
					lobby.Tap(Equip + "m_Popup/m_PopBtn0/1");
					wear = lobby.Sent(EnumList.eWEBCOMM.ITEM_ACCOUNTGEAREQUIP);
					Player.RunUntil(() => !Player.Locked, 5f);
					StartupScene.Frames(3);
					Assert.Equal(5001L, PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].m_equipData_new.serial[0]);
					lobby.Tap(Equip + "m_BtnList0/btnUnequip");
					Assert.True(page.m_Popup.activeSelf);
					lobby.Tap(Equip + "m_Popup/m_PopBtn1/1");
					unequip = lobby.Sent(EnumList.eWEBCOMM.ITEM_ACCOUNTGEARUNEQUIP);
					Player.RunUntil(() => !Player.Locked, 5f);
					StartupScene.Frames(3);
				});
				Assert.Equal(1001L, (long)wear["account_player_idx"]);
				Assert.Equal(5001L, (long)wear["account_equipment_idx"]);
				Assert.Equal(5001L, (long)unequip["account_equipment_idx"]);
				Assert.NotEqual(5001L, PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].m_equipData_new.serial[0]);
				Assert.Contains(UserInfo.GetInstance().m_stTotalEquipHaveList_new, gear => gear.nSerial == 5001);
			}
		}

		[Fact]
		public void SixGearGradeUpIntoTheNextGradesGear()
		{
			using (CardTapTests.Lobby lobby = GearLobby())
			{
				LitJson.JsonData body = null;
				EquipPage_new page = null;
				Player.NoExceptions(() => {
					page = OpenEquip(lobby);
					lobby.Tap(Equip + "1.EquipTab");
					// Two placed, the reset gives them back; the slot's tap gives one back.
					PutFirstGear(lobby);
					PutFirstGear(lobby);
					lobby.Tap(Equip + "btnGradeUpReset");
					Assert.All(page.m_GradeUpSerial, slot => Assert.True(slot.nSerial <= 0));
					Assert.Equal(10, UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count);
					PutFirstGear(lobby);
					lobby.Tap(Equip + "GradeUpCard/0");
					Assert.True(page.m_GradeUpSerial[0].nSerial <= 0);
					for (int i = 0; i < 5; i++)
						PutFirstGear(lobby);
					// Five: the grade-up button not shown yet.
					Assert.Null(GameObject.Find(Equip + "m_GradeUpBtn0"));
					PutFirstGear(lobby);
					lobby.Tap(Equip + "m_GradeUpBtn0");
					Assert.True(page.m_Popup.activeSelf);
					body = Confirm(lobby, EnumList.eWEBCOMM.ITEM_GEARGRADEUP);
				});
				Assert.Equal(6, ((string)body["material_list"]).Split('|').Length);
				// The six gone, the grade-2 gear (the reply's) owned.
				Assert.Equal(5, UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count);
				Assert.Contains(UserInfo.GetInstance().m_stTotalEquipHaveList_new, gear => gear.nSerial == 5002 && gear.nIndex == 2);
			}
		}

		[Fact]
		public void ThreeGearEvolveIntoTheNextGear()
		{
			using (CardTapTests.Lobby lobby = GearLobby())
			{
				LitJson.JsonData body = null;
				EquipPage_new page = null;
				Player.NoExceptions(() => {
					page = OpenEquip(lobby);
					lobby.Tap(Equip + "2.EquipTab");
					PutFirstGear(lobby);
					PutFirstGear(lobby);
					lobby.Tap(Equip + "btnEvolutionReset");
					Assert.All(page.m_EvolutionSerial, slot => Assert.True(slot.nSerial <= 0));
					PutFirstGear(lobby);
					lobby.Tap(Equip + "EvolutionCard/0");
					Assert.True(page.m_EvolutionSerial[0].nSerial <= 0);
					for (int i = 0; i < 3; i++)
						PutFirstGear(lobby);
					lobby.Tap(Equip + "m_EvolutionBtn0");
					Assert.True(page.m_Popup.activeSelf);
					body = Confirm(lobby, EnumList.eWEBCOMM.ITEM_GEAREVOLUTION);
				});
				Assert.Equal(3, ((string)body["material_list"]).Split('|').Length);
				Assert.Equal(8, UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count);
				Assert.Contains(UserInfo.GetInstance().m_stTotalEquipHaveList_new, gear => gear.nSerial == 5003 && gear.nIndex == 2);
			}
		}

		[Fact]
		public void AGearIsTradedWithTheOptionsItsListsPickThenTheShopButtonOpensTheGearShop()
		{
			using (CardTapTests.Lobby lobby = GearLobby())
			{
				LitJson.JsonData body = null;
				EquipPage_new page = null;
				Player.NoExceptions(() => {
					page = OpenEquip(lobby);
					lobby.Tap(Equip + "3.EquipTab");
					PutFirstGear(lobby);
					// The first list's second option, then the second list's second (a pick sets the list's value).
					UIPopupList option1 = GameObject.Find(Equip + "m_ChangeBox10").GetComponent<UIPopupList>();
					option1.value = option1.items[1];
					UIPopupList option2 = GameObject.Find(Equip + "m_ChangeBox11").GetComponent<UIPopupList>();
					option2.value = option2.items[1];
					lobby.Tap(Equip + "m_ChangeBtn0");
					Assert.True(page.m_Popup.activeSelf);
					body = Confirm(lobby, EnumList.eWEBCOMM.ITEM_GEARTRADE);
					// The main card's tap puts the player lists back; the shop button opens the shop on its gear tab.
					lobby.Tap(Equip + "m_MainCard");
					lobby.Tap(Equip + "btnGoShop");
					lobby.Sent(EnumList.eWEBCOMM.ITEM_EQUIPMENTLIST);
					Assert.True(Player.RunUntil(() => NewShopPage.GetInstance() != null && !Player.Locked));
				});
				Assert.Equal(1, (int)body["change_type1"]);
				Assert.Equal(1, (int)body["change_type2"]);
				Assert.Contains(UserInfo.GetInstance().m_stTotalEquipHaveList_new, gear => gear.nSerial == (long)body["account_equipment_idx"]);
				Assert.Equal(eMANU.SHOP, ViewManager.GetInstance().m_eViewMode);
			}
		}

		[Fact]
		public void ACustomGearOfAPartIsUsedWithTheTeamAndPartItsPopupPicks()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					// Item 0 bought once in the shop's item tab (two held), then back to the lobby.
					lobby.Tap("MainLobbyPage(Clone)/btnShop");
					LobbyRewardTests.TapFor(lobby.Server, "m_OpenButton1", EnumList.eWEBCOMM.ITEM_ITEMLIST);
					Player.Tap("inbox0/BundleBuyButton0");
					StartupScene.Frames(2);
					LobbyRewardTests.TapFor(lobby.Server, "btn_price", EnumList.eWEBCOMM.ITEM_USEITEMBUY);
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => NewShopPage.GetInstance().m_TopPanel[0].activeSelf, 2f));
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("btnMission") != null && !Player.Locked, 5f));
					// The account's custom gear of a chosen part (item 163).
					HaveItemPage page = OpenItems(lobby);
					int index = System.Array.FindIndex(page.m_stHaveCardData[0][0].stUseItem, item => item.nIdx == 163);
					lobby.Tap(Items + "m_Scroll0/Grid/" + index / 2 + "/m_SlotBack" + index % 2 + "/" + index);
					lobby.Tap(Items + "btnUse");
					EquipCustom popup = Object.FindObjectOfType<EquipCustom>();
					Assert.NotNull(popup);
					Assert.Equal(1, popup.m_nType);
					// Yes does nothing before a team and a part are picked.
					lobby.Tap(popup.name + "/Buttons/m_Button0");
					Assert.NotNull(Object.FindObjectOfType<EquipCustom>());
					lobby.Tap(popup.name + "/m_Scroll/Grid/0/0.List");
					lobby.Tap(popup.name + "/2.Part");
					Assert.Equal("common2_btn_green_new", popup.m_ScrollList_equip[2].spriteName);
					lobby.Tap(popup.name + "/Buttons/m_Button0");
					body = lobby.Sent(EnumList.eWEBCOMM.ITEM_CUSTOMGEARGAMBLEUSE);
					Player.RunUntil(() => !Player.Locked, 5f);
				});
				Assert.Null(Object.FindObjectOfType<EquipCustom>());
				// The draw's popup shows the gear of that team and part (gear 5, the shipped table's), now held; the item is used up, item 0's two stay.
				Assert.Equal("Gear 5", GameObject.Find(Object.FindObjectOfType<EquipBuyPopup>().name + "/m_EquipCardBG0/Equip_Card_new(Clone)/m_ItemName").GetComponent<UILabel>().text);
				Assert.Contains(UserInfo.GetInstance().m_stTotalEquipHaveList_new, gear => gear.nIndex == 5 && gear.nGearPart == 2);
				Assert.DoesNotContain(UserInfo.GetInstance().m_stUserInfo.stUseItem.Take(UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot), item => item.nIdx == 163);
				ST_ITEM item0 = UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 0);
				Assert.Equal((2, 2001L), (item0.nCount, item0.nSerialIdx));
				Assert.Equal(2006L, (long)body["inventory_item_idx"]);
				Assert.Equal(1, (int)body["custom_type"]);
				Assert.Equal(PlayerData.GetInstance().m_CustomEquipData[0].m_nTeamIdx, (int)body["team"]);
				Assert.Equal(2, (int)body["parts"]);
			}
		}
	}
}
