using System;
using System.Collections.Generic;
using System.Reflection;
using Data_Base;
using LitJson;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ShopTests
	{
		/// <summary>
		/// Calls what the player's tap calls and runs frames until the request it sent was answered
		/// and handled; an exception the game logged meanwhile fails the test. Returns the request's body.
		/// </summary>
		internal static JsonData Tap(WebServer server, Action tap)
		{
			int nBefore = server.Requests.Count;
			Player.NoExceptions(() => {
				tap();
				Assert.True(Player.RunUntil(() => server.Requests.Count > nBefore && Net_Data.GetInstance().m_RecvMsg != string.Empty, 2f));
			});
			return JsonMapper.ToObject(server.Requests[nBefore].Value);
		}

		internal static JsonData Send(WebServer server, EnumList.eWEBCOMM eType)
		{
			return Tap(server, () => Net_Mgr.GetInstance().Web_Request(eType));
		}

		/// <summary>
		/// Creates a screen as the scene would (one left by a failed test goes first) and runs its
		/// first frame; its art is missing, so its own set-up may fail.
		/// </summary>
		internal static T Screen<T>(string name) where T : Component
		{
			foreach (T old in UnityEngine.Object.FindObjectsOfType<T>())
				Destroy(old);
			// The scene's object as its prefab wires it, where the game ships one.
			T screen = System.IO.File.Exists(System.IO.Path.Combine(Application.dataPath, "Prefabs", name + ".prefab"))
				? ((GameObject)UnityEngine.Object.Instantiate(Resources.LoadAssetAtPath("Assets/Prefabs/" + name + ".prefab", typeof(GameObject)))).GetComponent<T>()
				: new GameObject(name).AddComponent<T>();
			screen.name = name;
			screen.gameObject.SetActive(true);
			Runner.RunFrames(1);
			return screen;
		}

		/// <summary>
		/// An account on the lobby with no owned cards, items or gifts, 1000 gold and 100 cash; the
		/// batter card 12 and the pitcher card 40 are in the card table (the data bundles are empty).
		/// </summary>
		internal static void NewAccount()
		{
			// (the program started, its tables readable: this may run first)
			Player.Start();
			UserInfo.GetInstance().m_stUserInfo.Clear();
			UserInfo.GetInstance().m_stUserInfo.nSlot = 100;
			UserInfo.GetInstance().m_stUserInfo.nGuny = 1000;
			UserInfo.GetInstance().m_stUserInfo.nCash = 100;
			UserInfo.GetInstance().m_stGiftInfoList.Clear();
			PlayerData.GetInstance().m_stHavePlayer.Clear();
			ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
			Net_Data.GetInstance().SetButtonUnlock();
			// The text table, as the download loads it.
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
			MainMenu.GetInstance().enabled = false;
			BatterInfo bat = new BatterInfo();
			bat.Clear();
			bat.Index = 12;
			PitcherInfo pit = new PitcherInfo();
			pit.Index = 40;
			CardTable<BatterInfo>("m_dicBatterTable")[12] = bat;
			CardTable<PitcherInfo>("m_dicPitcherTable")[40] = pit;
			// The same two at ids in the ranges the card kind is told by (batters above 200000).
			BatterInfo batInRange = new BatterInfo();
			batInRange.Clear();
			batInRange.Index = 200012;
			PitcherInfo pitInRange = new PitcherInfo();
			pitInRange.Index = 100040;
			CardTable<BatterInfo>("m_dicBatterTable")[200012] = batInRange;
			CardTable<PitcherInfo>("m_dicPitcherTable")[100040] = pitInRange;
		}

		static Dictionary<int, T> CardTable<T>(string field)
		{
			return (Dictionary<int, T>)typeof(PlayerData).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PlayerData.GetInstance());
		}

		internal static void Destroy(Component screen)
		{
			UnityEngine.Object.DestroyImmediate(screen.gameObject);
		}

		[Fact]
		public void BuyingACardPackInTheShopAddsItsCardsAndTheNewTotalsUnlessCancelledOrFull()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// The view stays on the lobby: in the shop view the purchase's event-offer check reads
				// the page's panels, which are scene art.
				NewShopPage shop = Screen<NewShopPage>("NewShopPage");
				Net_Data data = Net_Data.GetInstance();
				data.m_nSend_Index = 3;
				data.m_nSend_ValueIdx = 1;
				data.m_nCardRepurchase = 1;
				shop.m_nTopTab = (int)NewShopPage.T_TAB.CARD;
				shop.m_nMiddleTab = (int)NewShopPage.M_TAB.SCOUT;

				// The buy box's cancel, and a full roster of 200, send nothing.
				shop.BUY_Event(0);
				UserInfo.GetInstance().m_stUserInfo.nSlot = 200;
				for (int i = 0; i < 201; i++)
					PlayerData.GetInstance().DB_Insert_HavePlayer(100 + i, 12, 0, 0, 1);
				shop.BUY_Event(1);
				Assert.Empty(server.Requests);

				PlayerData.GetInstance().m_stHavePlayer.Clear();
				UserInfo.GetInstance().m_stUserInfo.nSlot = 100;

				server.Answer(EnumList.eWEBCOMM.ITEM_CARDBUY, "\"card_list\":[[9001,12,0,0,1],[9002,40,1,0,1]],\"guny\":500,\"cash\":70,\"stress_value\":30,\"stress_reward\":1");
				data.m_bMenu_Btn_Flag = true;
				JsonData sent = Tap(server, () => shop.BUY_Event(1));

				Assert.Equal("item/cardbuy", server.Requests[server.Requests.Count - 1].Key);
				Assert.Equal(3, (int)sent["shop_index"]);
				Assert.Equal(1, (int)sent["bundle"]);
				Assert.Equal(0, (int)sent["repurchase"]);
				Assert.Equal(2, data.m_stRecv_cardBuy.nCntRecvCard);
				Assert.Equal(2, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.Equal(9002, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[1].serial_idx);
				Assert.Equal(1, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[1].type);
				Assert.Equal(500, UserInfo.GetInstance().m_stUserInfo.nGuny);
				Assert.Equal(70, UserInfo.GetInstance().m_stUserInfo.nCash);
				Assert.Equal(30, CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nTargetValue);
				Assert.True(CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.n_bCheck);
				Assert.False(data.m_bMenu_Btn_Flag);
				Destroy(shop);
			}
		}

		[Fact]
		public void AnItemBoughtInTheShopUpdatesTheUseMixAndEquipmentItemsAndSlotGoodsEnlargeTheInventory()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				ST_ITEM[] mix = UserInfo.GetInstance().m_stUserInfo.stMixItem;
				mix[0].nIdx = 7; mix[0].nSerialIdx = 501; mix[0].nCount = 2;
				mix[1].nIdx = 8; mix[1].nSerialIdx = 502; mix[1].nCount = 1;
				UserInfo.GetInstance().DB_Insert_EquipItem(601, 1, 30);
				CardShopData.GetInstance().m_stCardShop.Clear();
				ST_GOODS_USEITEM goods = new ST_GOODS_USEITEM();
				goods.Clear();
				goods.nIdx = 5;
				CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Add(goods);
				NewShopPage shop = Screen<NewShopPage>("NewShopPage");
				shop.m_nTopTab = (int)NewShopPage.T_TAB.CARD;
				shop.m_nMiddleTab = (int)NewShopPage.M_TAB.ITEM;
				shop.m_nSelect = new int[(int)NewShopPage.M_TAB.SPONSOR + 2];
				Net_Data.GetInstance().m_nSend_Index = 5;
				// The use item 5 arrives, mix item 501 is used up, a new mix item takes the freed slot,
				// the gear 601 is gone.
				server.Answer(EnumList.eWEBCOMM.ITEM_USEITEMBUY, "\"inventory_list\":[[1,701,5,3],[2,501,7,0],[2,503,9,4],[0,601,30,0]],\"cash\":40");

				JsonData sent = Tap(server, () => shop.BUY_Event(1));

				Assert.Equal(2, (int)sent["buy_type"]);
				Assert.Equal(5, (int)sent["shop_index"]);
				UserInfo.ST_USERINFO user = UserInfo.GetInstance().m_stUserInfo;
				Assert.Equal(701, user.stUseItem[0].nSerialIdx);
				Assert.Equal(3, user.stUseItem[0].nCount);
				Assert.Equal(503, mix[0].nSerialIdx);
				Assert.Equal(4, mix[0].nCount);
				Assert.Equal(502, mix[1].nSerialIdx);
				Assert.Equal(1, mix[1].nCount);
				Assert.Equal(0, user.nCnt_EquipItemSlot);
				Assert.Equal(40, user.nCash);

				// The card-slot goods (item 100) make the inventory bigger instead.
				goods.nIdx = 100;
				CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Add(goods);
				shop.m_nSelect[(int)NewShopPage.M_TAB.ITEM + 1] = 1;
				OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.pSlot;
				server.Answer(EnumList.eWEBCOMM.ITEM_EXPANDSLOT, "\"slot\":150,\"cash\":20");
				sent = Tap(server, () => shop.BUY_Event(1));

				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.ITEM_EXPANDSLOT), server.Requests[1].Key);
				Assert.Equal(100, (int)sent["item_idx"]);
				Assert.Equal(150, UserInfo.GetInstance().m_stUserInfo.nSlot);
				Assert.Equal(20, UserInfo.GetInstance().m_stUserInfo.nCash);
				Assert.Equal(OutsidItemBuy_Util.eType.None, OutsidItemBuy_Util.GetInstance().m_ItemBuyType);
				Destroy(shop);
			}
		}

		[Fact]
		public void GoldAndBatsBoughtWithCashSendTheChosenExchange()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				GunyCashData.GetInstance().m_stGunyExchangeList[1].nIndex = 7;
				GunyCashData.GetInstance().m_stBatExchangeList[0].nIndex = 4;
				NewShopPage shop = Screen<NewShopPage>("NewShopPage");
				shop.m_nTopTab = (int)NewShopPage.T_TAB.PRICE;
				shop.m_nMiddleTab = (int)NewShopPage.M_TAB.GOLD;
				shop.m_nSelect = new int[(int)NewShopPage.M_TAB.SPONSOR + 2];
				shop.m_nSelect[(int)NewShopPage.M_TAB.GOLD + 1] = 1;
				server.Answer(EnumList.eWEBCOMM.ITEM_EXCHANGECASH, "\"guny\":6000,\"cash\":80");

				JsonData sent = Tap(server, () => shop.BUY_Event(1));

				Assert.Equal(7, (int)sent["product_idx"]);
				Assert.Equal(6000, UserInfo.GetInstance().m_stUserInfo.nGuny);
				Assert.Equal(80, UserInfo.GetInstance().m_stUserInfo.nCash);

				shop.m_nMiddleTab = (int)NewShopPage.M_TAB.BAT;
				server.Answer(EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE, "\"bat\":25,\"cash\":60");
				sent = Tap(server, () => shop.BUY_Event(1));

				Assert.Equal(4, (int)sent["product_idx"]);
				Assert.Equal(25, MaguBallData.GetInstance().m_stMaguBat.nCount);
				Assert.Equal(60, UserInfo.GetInstance().m_stUserInfo.nCash);
				Destroy(shop);
			}
		}

		[Fact]
		public void TheShopListsReadTheGoodsAndTheirPrices()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// The shop's tabs (NewShopPage.MiddlePanel_*) ask for these lists; their panels are art.
				CardShopData.GetInstance().m_stCardShop.Clear();
				server.Answer(EnumList.eWEBCOMM.ITEM_ITEMLIST, "\"use_item_list\":[[5,1,0,0,10,2,[100,200,0,0,0],[1,3,0,0,0],[90,180,0,0,0]],[19,1,1,0,0,0,[30,0,0,0,0],[1,0,0,0,0],[0,0,0,0,0]]],"
					+ "\"package_item_list\":[[61,1,1,1,0,0,[500,0,0,0,0],[1,0,0,0,0],[0,0,0,0,0]]]");
				Send(server, EnumList.eWEBCOMM.ITEM_ITEMLIST);

				ST_CARDSHOP shop = CardShopData.GetInstance().m_stCardShop;
				Assert.Equal(2, shop.nGoodsUseItemCnt);
				Assert.Equal(19, shop.stGoodsUseItem[1].nIdx);
				Assert.Equal(200, shop.stGoodsUseItem[0].nPrice[1]);
				Assert.Equal(3, shop.stGoodsUseItem[0].nBundle[1]);
				Assert.Equal(180, shop.stGoodsUseItem[0].nEventPrice[1]);
				Assert.Equal(1, shop.nGoodsPackageItemCnt);
				Assert.Equal(500, shop.stGoodsPackageItem[0].nPrice[0]);

				// An open price popup asked for the cash goods: the flag is spent on this reply.
				Net_Data.GetInstance().m_bPriceCheck = true;
				server.Answer(EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST, "\"cash_list\":[[1,100,10,1200,\"cash_100\",1]],\"guny_list\":[[1,10,5000,1,500]],\"bat_list\":[[2,5,10,1,0]],\"event_buy\":1");
				Send(server, EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST);

				GunyCashData cash = GunyCashData.GetInstance();
				Assert.Equal("cash_100", cash.m_stCashPurchaseList[0].strPriceCode);
				Assert.True(cash.m_stCashPurchaseList[0].bGiftEnable);
				Assert.Equal(0, cash.m_stCashPurchaseList[1].nCash);
				Assert.Equal(5000, cash.m_stGunyExchangeList[0].nGuny);
				Assert.Equal(500, cash.m_stGunyExchangeList[0].nBounus);
				Assert.Equal(2, cash.m_stBatExchangeList[0].nIndex);
				Assert.Equal(1, Net_Data.GetInstance().m_nEventBuyCheck);
				Assert.False(Net_Data.GetInstance().m_bPriceCheck);
			}
		}

		[Fact]
		public void TheScoutReportListsItsPlayersAndSigningCoversTheChosenSlot()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// The team table the title loads (PlayerData.InitLoad): the popup names the card's team.
				SingleTeamData.GetInstance().m_stTeamInfo.Init();
				NewShopPage shop = Screen<NewShopPage>("NewShopPage");
				server.Answer(EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO, "\"scout_list\":[[0,12,0,300,1],[1,40,0,500,1]],\"scout_time\":3600,\"reflash_price\":20,\"reflash_price_type\":1");
				Net_Data.GetInstance().m_nScoutReportType = 1;

				JsonData sent = Tap(server, () => shop.Other_SCOUT());

				Assert.Equal(0, (int)sent["type"]);
				Net_Data data = Net_Data.GetInstance();
				Assert.Equal(2, data.m_stScoutReportInfo.Count);
				Assert.Equal(40, data.m_stScoutReportInfo[1].nPlayerIdx);
				Assert.Equal(500, data.m_stScoutReportInfo[1].nPrice);
				Assert.Equal(3600, data.m_nScoutTime);

				// The scout popup's yes button (PopupCtrl.CallBackScoutYes) sends the request for the
				// offer the shop marked; a reply without scout_list covers that slot.
				shop.m_nScoutSelect = 1;
				server.Answer(EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER, "\"card_list\":[[9101,40,1,0,1]],\"cash\":60");
				sent = Send(server, EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER);

				Assert.Equal(2, (int)sent["slot_number"]);
				Assert.Equal(0, data.m_stScoutReportInfo[0].nScoutCheck);
				Assert.Equal(1, data.m_stScoutReportInfo[1].nScoutCheck);
				Assert.Equal(1, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.Equal(60, UserInfo.GetInstance().m_stUserInfo.nCash);
				Destroy(shop);
			}
		}

		[Fact]
		public void TodaysPlayerIsOfferedAndSigned()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// The lobby's button (MainLobbyPage.CallBackTodayPlayer) sends only this request.
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":12,\"price\":50,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				Send(server, EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO);
				Net_Data data = Net_Data.GetInstance();
				Assert.Equal(12, data.m_stTodayPlayerInfo.nIdx);
				Assert.Equal(50, data.m_stTodayPlayerInfo.nPrice);
				Assert.Equal(0, data.m_nTodayScout);

				TodayScoutPopup popup = Screen<TodayScoutPopup>("3");
				server.Answer(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER, "\"card_list\":[[9201,12,0,0,1]],\"cash\":50");
				JsonData sent = Tap(server, () => popup.PlayerScoutBtn());

				Assert.Equal(0, (int)sent["player_type"]);
				Assert.Equal(12, (int)sent["player_idx"]);
				Assert.Equal(1, data.m_nTodayScout);
				Assert.True(data.bNetCheck);
				Assert.Equal(9201, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].serial_idx);
				Assert.Equal(50, UserInfo.GetInstance().m_stUserInfo.nCash);
				Destroy(popup);
			}
		}

		[Fact]
		public void TheMailButtonListsTheGiftsAndClaimedGiftsLeaveTheBox()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				Net_Data data = Net_Data.GetInstance();
				data.m_bMail_Btn_Flag = false;
				Net_Recv.GetInstance().m_nGiftPage = 3;
				// A gift of the last time the box was open goes when the box opens again.
				ST_GIFT_INFO stale = new ST_GIFT_INFO();
				stale.Clear();
				stale.nGiftSerialIndex = 799;
				UserInfo.GetInstance().m_stGiftInfoList.stGiftInfo.Add(stale);
				UserInfo.GetInstance().m_stGiftInfoList.nCount = 1;
				Frame_Top top = Screen<Frame_Top>("Frame_Top");
				// Their time left runs for days (the mail page drops the expired ones).
				server.Answer(EnumList.eWEBCOMM.MESSAGE_LIST, "\"gift_list\":[[801,2,0,100,\"GM\",\"a\",\"\",864000],[802,2,0,200,\"GM\",\"b\",\"\",864000],[803,1,0,5,\"GM\",\"c\",\"\",864000]]");

				JsonData sent = Tap(server, () => top.CallBackMail());

				Assert.Equal(1, (int)sent["page"]);
				ST_GIFT_INFO_LIST gifts = UserInfo.GetInstance().m_stGiftInfoList;
				Assert.Equal(3, gifts.nCount);
				Assert.Equal(801, gifts.stGiftInfo[0].nGiftSerialIndex);
				Assert.Equal(802, gifts.stGiftInfo[1].nGiftSerialIndex);
				Assert.True(data.m_bNewIcon_Mail);
				// The mail opens as a popup over the page, which stays the view.
				Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);

				// Page 2 adds to the list.
				Net_Recv.GetInstance().m_nGiftPage = 2;
				server.Answer(EnumList.eWEBCOMM.MESSAGE_LIST, "\"gift_list\":[[804,2,0,50,\"GM\",\"d\",\"\",864000]]");
				Send(server, EnumList.eWEBCOMM.MESSAGE_LIST);
				Assert.Equal(4, UserInfo.GetInstance().m_stGiftInfoList.nCount);

				// The page's "receive all" lists the tab's positions, last first.
				data.m_nGiftIdx.Clear();
				data.m_nGiftIdx.AddRange(new int[] { 3, 0 });
				server.Answer(EnumList.eWEBCOMM.MESSAGE_RECEIVE, "\"guny\":1150");
				sent = Send(server, EnumList.eWEBCOMM.MESSAGE_RECEIVE);

				Assert.Equal(804, (long)sent["gift_idx_list"][0]);
				Assert.Equal(801, (long)sent["gift_idx_list"][1]);
				gifts = UserInfo.GetInstance().m_stGiftInfoList;
				Assert.Equal(2, gifts.nCount);
				Assert.Equal(802, gifts.stGiftInfo[0].nGiftSerialIndex);
				Assert.Equal(803, gifts.stGiftInfo[1].nGiftSerialIndex);
				Assert.Empty(data.m_nGiftIdx);
				Assert.True(data.m_bNewIcon_Mail);
				Assert.Equal(1150, UserInfo.GetInstance().m_stUserInfo.nGuny);

				// Its return closes it, keyed by the popup it sits in.
				Player.NoExceptions(() => { UnityEngine.Object.FindObjectOfType<MailPage>().CallBackReturnBtn(); Runner.RunFrames(1); });
				Assert.Null(UnityEngine.Object.FindObjectOfType<MailPage>());
				Destroy(top);
			}
		}
	}
}
