using System.Linq;
using Network_Web;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;
using static Game.Tests.LobbyRewardTests;

namespace Game.Tests
{
	/// <summary>
	/// What the server stand-in's own replies give for what is bought or paid by taps: each card
	/// pack holds the cards the shop's list says it gives; a card battle skill and a derby stat
	/// level up to the level asked for.
	/// </summary>
	public class ShopPurchaseTests
	{
		/// <summary>
		/// From the lobby: the shop, its scout tab, the pack's button and its price; the pack's cards
		/// revealed and its popup closed, then back to the lobby by the top frame's return (the tab,
		/// then the shop). Returns the purchase sent.
		/// </summary>
		internal static LitJson.JsonData BuyPack(WebServer server, string button, bool bToLobby)
		{
			LitJson.JsonData sent = null;
			Player.NoExceptions(() => {
				Player.Tap("btnShop");
				StartupScene.Frames(3);
				TapFor(server, "m_OpenButton0", EnumList.eWEBCOMM.GAME_PLAYERLIST);
				Player.Tap(button);
				StartupScene.Frames(2);
				sent = TapFor(server, "btn_price", EnumList.eWEBCOMM.ITEM_CARDBUY);
				Assert.True(Player.RunUntil(() => GameObject.Find("m_CloseButton") != null, 20f));
				Player.Tap("m_CloseButton/btn_close");
				StartupScene.Frames(2);
				if (bToLobby)
				{
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => NewShopPage.GetInstance().m_TopPanel[0].activeSelf, 2f));
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("btnMission") != null && !Player.Locked, 5f));
				}
			});
			return sent;
		}

		[Theory]
		[InlineData("CardBuyButton1", 3)]
		[InlineData("CardBuyButton2", 5)]
		public void APackOfThreeOrFiveRevealsEachOfItsCardsAndClosesOnTheOwnedCountUpByThem(string button, int nCards)
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData sent = BuyPack(lobby.Server, button, false);
				Assert.Equal(nCards == 3 ? 2 : 3, (int)sent["bundle"]);
				Assert.Null(Object.FindObjectOfType<CardBuyEffectPopup>());
				// (the account's 33 cards, and the pack's)
				Assert.Equal(33 + nCards + "/50", NewShopPage.GetInstance().m_HaveCardCnt.text);
			}
		}

		[Fact]
		public void TheCardBattleRoomsSkillLevelsUpAndItsRowShowsTheNewLevel()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				// (the skills as the room's first opening reads them, put back for the tests after: it reads them once)
				var skills = new System.Collections.Generic.List<ST_SKILLEFFECT>();
				int nWorn = 0;
				try
				{
					Player.NoExceptions(() => {
						CardBattleTests.OpenRoom(server);
						skills.AddRange(CB_DataBase.GetInstance().list_typeskilleffect);
						nWorn = Net_Data.GetInstance().m_NetCB_nMySkill;
						// The skill tab, the owned skill (row 0, worn) and its button: the level-up popup, its price button.
						Player.Tap("battle_vsitem/m_skill_btn1");
						Player.Tap("12_skillitem_grid/0/m_skillitem0/04_item_box");
						Player.Tap("m_page_obj1/03_skillbuy_btn");
						Player.Tap("m_popuplevelup/m_levelupprice_btn");
						Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/battle_skilllevelup") && Net_Data.GetInstance().m_RecvMsg != string.Empty, 3f));
						// The gauge runs, the result shows.
						Assert.True(Player.RunUntil(() => GameObject.Find("m_popuplevelup/m_levelupok_btn") != null, 5f));
					});
					Assert.Equal(0, (int)LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "game/battle_skilllevelup").Value)["skill_type"]);
					Assert.Equal(1, Net_Data.GetInstance().m_NetCB_nLevelupResult);
					Assert.NotNull(GameObject.Find("m_popuplevelup/m_success_result"));
					// The skill's row shows its new level, the top one (skill 1).
					Assert.Equal("Lv.Max", GameObject.Find("12_skillitem_grid/0/m_skillitem0").GetComponent<Menu_BattleSkillItem>().m_skill_level.text);
					Assert.Equal(1, Net_Data.GetInstance().m_NetCB_nMySkill);
				}
				finally
				{
					CB_DataBase.GetInstance().list_typeskilleffect.Clear();
					CB_DataBase.GetInstance().list_typeskilleffect.AddRange(skills);
					Net_Data.GetInstance().m_NetCB_nMySkill = nWorn;
				}
			}
		}

		[Fact]
		public void TheItemTabListsItsSlotRowsAndTheGearSlotDraggedIntoViewIsBought()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData sent = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnShop");
					TapFor(lobby.Server, "m_OpenButton1", EnumList.eWEBCOMM.ITEM_ITEMLIST);
					// Six rows of the seven goods (four in the list's clip, and two), the card and social slots last.
					Assert.Equal(new[] { "Item 0", "Item 10", "Item 26", "Item 27", "Item 19", "Item 99" },
						NewShopPage.GetInstance().m_ScrollView[2].List.Select(item => item.Target.GetComponent<RewardCard>().m_CardName.text));
					// A drag to the list's end brings in the gear slot's row; its price inbox buys it.
					GameObject row = GameObject.Find("m_ScrollView2/Grid/3");
					row.SendMessage("OnPress", true);
					row.SendMessage("OnDrag", new Vector2(-900f, 0f));
					row.SendMessage("OnPress", false);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_ScrollView2/Grid/6") != null, 3f));
					Player.Tap("m_ScrollView2/Grid/6");
					Player.Tap("inbox1/ItemBuyButton");
					StartupScene.Frames(2);
					sent = TapFor(lobby.Server, "btn_price", EnumList.eWEBCOMM.ITEM_EXPANDSLOT);
				});
				Assert.Equal(100, (int)sent["item_idx"]);
				Assert.Equal(100, Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
			}
		}

		[Fact]
		public void TheItemTabsFirstGoodIsBoughtByItsBundleButton()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData sent = null;
				Data_Base.UserInfo user = Data_Base.UserInfo.GetInstance();
				int[] counts = new int[2];
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnShop");
					TapFor(lobby.Server, "m_OpenButton1", EnumList.eWEBCOMM.ITEM_ITEMLIST);
					// Item 0 (the account holds one), selected on opening, in the bundles' inbox: bought twice.
					Assert.True(NewShopPage.GetInstance().inbox[0].activeSelf);
					for (int i = 0; i < 2; i++)
					{
						Player.Tap("inbox0/BundleBuyButton0");
						StartupScene.Frames(2);
						sent = TapFor(lobby.Server, "btn_price", EnumList.eWEBCOMM.ITEM_USEITEMBUY);
						counts[i] = user.DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 0).nCount;
					}
					// Then item 10, none held.
					Player.Tap("m_ScrollView2/Grid/1");
					Player.Tap("inbox0/BundleBuyButton0");
					StartupScene.Frames(2);
					TapFor(lobby.Server, "btn_price", EnumList.eWEBCOMM.ITEM_USEITEMBUY);
				});
				Assert.Equal(0, (int)sent["shop_index"]);
				Assert.Equal(1, (int)sent["bundle"]);
				// Each buy adds its bundle's one to the count the server keeps; item 10 gets a row of its own.
				Assert.Equal(new[] { 2, 3 }, counts);
				Data_Base.ST_ITEM item0 = user.DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 0), item10 = user.DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10);
				Assert.Equal((3, 2001L), (item0.nCount, item0.nSerialIdx));
				Assert.Equal(1, item10.nCount);
				Assert.NotEqual(item0.nSerialIdx, item10.nSerialIdx);
			}
		}

		[Fact]
		public void ADerbyStatTrainedOnTheShopsTrainingTabShowsItsNewLevel()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				HomerunUpPopup popup = null;
				Player.NoExceptions(() => {
					Player.Tap("btnModeVS");
					Player.Tap("btnInnerHomerunVS");
					Assert.True(Player.RunUntil(() => GameObject.Find("HomerunBattleModePage(Clone)/m_ModeShop/m_TepButton2") != null && !Player.Locked, 6f));
					// The training tab, the power's box, its popup's level-up button.
					Player.Tap("m_ModeShop/m_TepButton2");
					Player.Tap("m_Tep2/m_BatItemBox0");
					Player.Tap("m_Tep2/m_BtnBuy");
					StartupScene.Frames(2);
					popup = Object.FindObjectOfType<HomerunUpPopup>();
					popup.m_ButtonType[0].SendMessage("OnClick");
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/homerun_levelenchant") && Net_Data.GetInstance().m_RecvMsg != string.Empty, 3f));
					Assert.True(Player.RunUntil(() => popup.m_ButtonType[1].activeSelf, 5f));
				});
				Assert.True(Net_Data.GetInstance().m_bSuccess);
				Assert.Equal("Lv.2", Object.FindObjectOfType<HomerunShop_BatteUp>().m_BatteUpLevel[0].text);
				Assert.Equal(2, Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0]);
			}
		}
	}
}
