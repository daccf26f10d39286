using System;
using System.Collections.Generic;
using Network_Web;
using UIManager;
using UnityEngine;

namespace Game.Tests
{
	static partial class Popups
	{
		/// <summary>The Shop group's popups, each opened as the game's own button or reply opens it.</summary>
		public static List<Action> Shop()
		{
			NewShopPage shop = null;
			HaveItemPage items = null;
			HomerunModeShop runShop = null;
			// A tab's first buy button, after the no of the box before (which frees the buy buttons).
			Action buy = () => { shop.BUY_Event(0); shop.CARD_BUY_Button_0(); };
			// An item of the item page's tab (0 the card items, 1 the others) picked by its index, then its use button.
			Action<int, int> use = (tab, index) => {
				items.SelectCard(Array.FindIndex(items.m_stHaveCardData[tab][0].stUseItem, item => item.nIdx == index));
				items.Button_0_Send();
			};
			return new List<Action> {
				// The shop's scout tab: a pack's buy box, its yes (the cards), the scout report.
				() => ViewManager.GetInstance().ChangeView(eMANU.SHOP),
				() => { shop = NewShopPage.GetInstance(); shop.MiddlePanel_Scout(); },
				() => shop.CARD_BUY_Button_0(),
				() => shop.BUY_Event(1),
				() => shop.Other_SCOUT(),
				// The gear tab: the box's buy box, its yes (the gear effect, closed as its button does).
				() => shop.MiddlePanel_Equip(),
				buy,
				() => { shop.BUY_Event(1); Player.Answered(); StartupScene.Frames(2); UnityEngine.Object.FindObjectOfType<EquipBuyPopup>().SendMessage("Close"); },
				// The package, gold and bat tabs' buy boxes.
				() => shop.MiddlePanel_Package(),
				buy,
				() => shop.MiddlePanel_Gold(),
				buy,
				() => shop.MiddlePanel_Bat(),
				buy,
				// The item page: a card pack opened, the custom card and custom gear items, the gold
				// roulette ticket, an item's sell box, the mix item's box.
				() => { shop.BUY_Event(0); ViewManager.GetInstance().ChangeView(eMANU.ITEM); },
				() => { items = HaveItemPage.GetInstance(); use(0, 161); },
				() => use(0, 162),
				() => use(0, 11),
				() => { items.ChangeHaveItem(); use(1, 31); },
				() => { items.SelectCard(0); items.Button_1_Send(); },
				() => { items.ChangeHaveMix(); items.SelectCard(0); items.Button_0_Send(); },
				// The top frame's cash button: the price list; the lobby's today's player (its reply),
				// seven-day and lucky roulette buttons.
				() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY),
				() => MainLobbyPage.GetInstance().CallBackTodayPlayer(),
				() => Frame_Top.GetInstance().CallBackCashBuy(),
				() => MainLobbyPage.GetInstance().CallBack_SevenDay_Btn(),
				() => MainLobbyPage.GetInstance().CallBack_LuckyRoulette_Btn(),
				// The team info's nickname and team change (its box, then its yes).
				() => { Frame_Top.GetInstance().CallBackTeamInfo(); StartupScene.Frames(2); UnityEngine.Object.FindObjectOfType<TeamInfoPopup>().NickNameChangeBtn(); },
				() => { Frame_Top.GetInstance().CallBackTeamInfo(); StartupScene.Frames(2); UnityEngine.Object.FindObjectOfType<TeamInfoPopup>().TeamChangeBtn(); },
				() => OutsidItemBuy_Util.GetInstance().TeamChangeEvnet(1),
				// The home-run battle's shop: a batting level-up, the owned uniform's buy box, the
				// second uniform (locked by battles) picked on its slot.
				MethodsManager.GetInstance().BattleHomerunSelect,
				() => {
					runShop = HomerunBattleModePage.GetInstance().m_ModeShop;
					runShop.CallBackBatterUpTepBtn();
					runShop.m_Tep[2].GetComponent<HomerunShop_BatteUp>().CallBackBatterUpBtn();
				},
				() => { runShop.CallBackDressTepBtn(); StartupScene.Frames(1); runShop.m_Tep[1].GetComponent<HomerunShop_Uniform>().CallBackWearAndBuy1(null); },
				() => {
					GameObject slot = GameObject.Find("clip_0001/card");
					slot.SendMessage("OnClick");
					runShop.m_Tep[1].GetComponent<HomerunShop_Uniform>().CallBackWearAndBuy1(slot);
				},
				() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY),
			};
		}
	}
}
