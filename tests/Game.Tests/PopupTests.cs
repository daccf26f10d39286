using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The message popups PopupBox opens, closed by their own buttons (PopupCtrl's handlers).</summary>
	public class PopupTests
	{
		/// <summary>
		/// Team creation with no nickname typed: the nickname's yes opens the error popup, and its OK
		/// closes it, leaving the nickname entry to be filled.
		/// </summary>
		[Fact]
		public void TheEmptyNicknamesErrorClosesByItsOkButton()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Download", "Panel"))
			using (new FirstStart())
			{
				Player.NoExceptions(() => {
					FirstStart.ToTheNickname();
					// The nickname's yes with nothing typed (error popups an earlier test left go first).
					Util.PopupBox.GetInstance().DeleteErrorPopupAll();
					GameObject.Find("NickName").transform.parent.Find("Yes").SendMessage("OnClick");
					Assert.Single(Util.PopupBox.GetInstance().m_ErrorPopupList);
					GameObject error = Util.PopupBox.GetInstance().m_ErrorPopupList[0].pObject;
					Assert.Equal("CreateTeamPage_text0-1", error.transform.Find("Desc").GetComponent<UILabel>().text);
					error.transform.Find("btn_ok").SendMessage("OnClick");
					StartupScene.Frames(1);
					Assert.Empty(Util.PopupBox.GetInstance().m_ErrorPopupList);
					Assert.True(error == null);
					Assert.NotNull(GameObject.Find("NickName"));
					Assert.DoesNotContain(server.Requests, r => r.Key == "login/nicknamecheck");
				});
			}
		}

		/// <summary>Team creation with a nickname holding a forbidden word: its error popup, and no lock box left holding taps off.</summary>
		[Fact]
		public void AForbiddenNicknamesErrorLeavesTheScreenFree()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Download", "Panel"))
			using (new FirstStart())
			{
				try
				{
					Player.NoExceptions(() => {
						FirstStart.ToTheNickname();
						Database.GetInstance().m_listworngward.Add(new Database.ST_WRONGWARD { message = "Bad", usestate = 0 });
						Util.PopupBox.GetInstance().DeleteErrorPopupAll();
						GameObject.Find("NickName").GetComponent<UIInput>().value = "BadBoy";
						GameObject.Find("NickName").transform.parent.Find("Yes").SendMessage("OnClick");
						StartupScene.Frames(1);
					});
					Assert.Equal("CreateTeamPage_text1", Util.PopupBox.GetInstance().m_ErrorPopupList[0].pObject.transform.Find("Desc").GetComponent<UILabel>().text);
					Assert.False(Player.Locked);
				}
				finally
				{
					Database.GetInstance().m_listworngward.RemoveAll(w => w.message == "Bad");
				}
			}
		}

		/// <summary>
		/// A cash purchase the store leaves unpaid (billing never pays), tapped from the top bar's cash
		/// button on the goods picked in its list: its notice's OK closes it and frees the buy buttons, the
		/// price list closes by its close button, and the shop's cash goods start the next purchase.
		/// </summary>
		[Fact]
		public void TheUnpaidPurchasesNoticeClosesByItsOkAndFreesTheBuyButtons()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				Net_Data data = Net_Data.GetInstance();
				Player.NoExceptions(() => {
					GameObject prices = OpenTheCashTab(server, "[1,100,10,1200,\"cash_100\",0],[2,500,50,5500,\"cash_500\",0]");
					data.m_strExchangeKey = string.Empty;
					prices.transform.Find("m_TabOBJ0/m_ScrollView0/Grid/1").SendMessage("OnClick");
					prices.transform.Find("BuyBtn").SendMessage("OnClick");
					GameObject notice = Notice();
					Assert.Equal("cash_500", data.m_strExchangeKey);
					notice.transform.Find("btn_ok").SendMessage("OnClick");
					StartupScene.Frames(1);
					Assert.True(notice == null);
					prices.transform.Find("CloseBtn").SendMessage("OnClick");
					StartupScene.Frames(1);
					Assert.True(prices == null);
					// The shop's cash goods: the next purchase's button press goes through.
					GameObject.Find("btnShop").SendMessage("OnClick");
					StartupScene.Frames(3);
					int nBefore = server.Requests.Count;
					GameObject.Find("m_OpenButton4").SendMessage("OnClick");
					Assert.True(Player.RunUntil(() => server.Requests.Skip(nBefore).Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST)) && !Player.Locked, 10f));
					StartupScene.Frames(2);
					data.m_strExchangeKey = string.Empty;
					GameObject.Find("MaguballShop/Bottom1/BuyButton").SendMessage("OnClick");
					notice = Notice();
					Assert.Equal("cash_100", data.m_strExchangeKey);
					notice.transform.Find("btn_ok").SendMessage("OnClick");
					StartupScene.Frames(1);
					Assert.True(notice == null);
					Assert.DoesNotContain(Util.PopupBox.GetInstance().m_PopupList, p => p.pObject.transform.Find("Desc") != null);
				});
				data.SetButtonUnlock();
			}
		}

		/// <summary>A free entry ahead in the cash list: the cash tab's first row shows the price of the goods its buy button buys.</summary>
		[Fact]
		public void TheCashTabShowsThePriceOfTheGoodsItsBuyButtonBuys()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				Net_Data data = Net_Data.GetInstance();
				Player.NoExceptions(() => {
					GameObject prices = OpenTheCashTab(server, "[1,0,0,0,\"free\",0],[2,500,50,5500,\"cash_500\",0]");
					Assert.Equal("5,500", prices.transform.Find("m_Price").GetComponent<UILabel>().text);
					data.m_strExchangeKey = string.Empty;
					prices.transform.Find("BuyBtn").SendMessage("OnClick");
					Notice().transform.Find("btn_ok").SendMessage("OnClick");
					Assert.Equal("cash_500", data.m_strExchangeKey);
					prices.transform.Find("CloseBtn").SendMessage("OnClick");
					StartupScene.Frames(1);
				});
				data.SetButtonUnlock();
			}
		}

		/// <summary>
		/// The store answering the title's listener, as the download scene set it, and the top bar's cash
		/// button asking for the goods (the server's cash list as given): the price list on its cash tab.
		/// </summary>
		static GameObject OpenTheCashTab(WebServer server, string cashList)
		{
			SeldeTraInApp.SeldeTraInAppManager.GetInstance().SetInAppCallbackDelegate(Util.Utility.GetInstance().InAppCallbackDelegate);
			server.Answer(EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST, "\"cash_list\":[" + cashList + "],\"guny_list\":[[1,10,5000,1,0]],\"bat_list\":[[1,10,5,1,0]],\"event_buy\":0");
			Net_Data.GetInstance().m_bCash_Btn_Flag = false;
			Util.PopupBox.GetInstance().DeletePopupAll();
			GameObject.Find("btnCashBuy").SendMessage("OnClick");
			Assert.True(Player.RunUntil(() => PriceBuyPopup.GetInstance() != null, 10f));
			StartupScene.Frames(1);
			return PriceBuyPopup.GetInstance().gameObject;
		}

		/// <summary>The unpaid notice the store's answer opens, with the buy buttons locked meanwhile.</summary>
		static GameObject Notice()
		{
			Assert.True(Player.RunUntil(() => Util.PopupBox.GetInstance().m_PopupList.Any(p => p.pObject.transform.Find("Desc") != null), 5f));
			GameObject notice = Util.PopupBox.GetInstance().m_PopupList.Last().pObject;
			Assert.Equal("Utility_text14", notice.transform.Find("Desc").GetComponent<UILabel>().text);
			return notice;
		}

		/// <summary>
		/// What a purchase's reply grants shows in the acquire box; its OK closes it with the key it
		/// holds after its own.
		/// </summary>
		[Fact]
		public void ThePurchasesAcquireBoxClosesByItsOkButton()
		{
			using (WebServer server = Web.Start())
			{
				ShopTests.NewAccount();
				Util.PopupBox.GetInstance().DeletePopupAll();
				GunyCashData.GetInstance().m_stGunyExchangeList[0].nIndex = 7;
				NewShopPage shop = ShopTests.Screen<NewShopPage>("NewShopPage");
				shop.m_nTopTab = (int)NewShopPage.T_TAB.PRICE;
				shop.m_nMiddleTab = (int)NewShopPage.M_TAB.GOLD;
				shop.m_nSelect = new int[(int)NewShopPage.M_TAB.SPONSOR + 2];
				server.Answer(EnumList.eWEBCOMM.ITEM_EXCHANGECASH, "\"guny\":6000,\"cash\":80,\"reward_list\":[[8,20,1,0]]");
				ShopTests.Tap(server, () => shop.BUY_Event(1));
				Player.NoExceptions(() => {
					GameObject box = Assert.Single(Util.PopupBox.GetInstance().m_PopupList).pObject;
					Assert.StartsWith("Utility_text6", box.transform.Find("Item0").GetComponent<UILabel>().text);
					box.transform.Find("Buttons/btn_ok").SendMessage("OnClick");
					StartupScene.Frames(1);
					Assert.Empty(Util.PopupBox.GetInstance().m_PopupList);
					Assert.True(box == null);
				});
				ShopTests.Destroy(shop);
			}
		}
	}
}
