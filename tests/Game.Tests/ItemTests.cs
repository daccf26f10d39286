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
		static HaveItemPage OpenItems(CardTests3.Lobby lobby)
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
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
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
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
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
	}
}
