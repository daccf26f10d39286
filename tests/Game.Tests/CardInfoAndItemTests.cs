/*
 * Each test drives one web command of the game client against a local server. NewAccount resets
 * the account, and the test then seeds the singletons (Net_Data, UserInfo, PlayerData) that the
 * request is built from. It registers a scripted reply with Answer and calls Send, which gives
 * back the JSON body the client posted, so a test checks both what was sent and how the reply
 * changed the shared state. Seeding must come before Send, since the body echoes the seeded
 * fields, and the using block disposes the server even when an assertion fails.
 */
using System.Collections.Generic;
using Data_Base;
using Network_Web;
using UIManager;
using Xunit;
using static Game.Tests.CardTests;

namespace Game.Tests
{
	/// <summary>Card info, mix formulas, the item inventory and the book.</summary>
	public class CardInfoAndItemTests
	{
		[Fact]
		public void OtherPlayerInfoNamesThePlayerAndAsksForHisGear()
		{
			// The card info popups (PlayerInfoPopup, TeamInfoPopup) need their art; the request starts
			// with the nickname a chat line or ranking row sets.
			NewAccount();
			Net_Data.GetInstance().m_strSend_OtherNick = "slugger";
			Net_Data.GetInstance().m_strSend_OtherSnsIdx = "sns-9";
			Net_Recv.GetInstance().m_nOtherPage = 0;
			// Seeded as 99 so that the later assert for 3 shows the reply's team_idx overwrote it.
			PlayerData.GetInstance().m_RivalTeam.db_idx = 99;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO, "\"account_idx\":4242,\"nickname\":\"slugger\",\"sns_idx\":\"sns-9\",\"battle_point\":1500,\"battle_win\":12,\"team_idx\":3,\"lineup_info\":[]");
				server.Answer(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST, "\"equip_list\":[]");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO);
				Assert.Equal("slugger", (string)body["nickname"]);
				Assert.Equal(0, (int)body["friend_account_idx"]);
				Assert.Equal(4242, Net_Data.GetInstance().m_receive_account_idx);
				Assert.Equal(1500, Net_Data.GetInstance().m_strSend_OtherBattlePoint);
				Assert.Equal(3, PlayerData.GetInstance().m_RivalTeam.db_idx);
				// The client sends the equipment-list request by itself after handling the first
				// reply; the test waits until the server has logged both requests and m_RecvMsg is
				// no longer empty, and Assert.True fails if RunUntil gives up first.
				Player.NoExceptions(() => Assert.True(Player.RunUntil(() => server.Requests.Count == 2 && Net_Data.GetInstance().m_RecvMsg != string.Empty)));
				// With exactly two requests logged, entry 1 is the follow-up, and its Key must be
				// the equipment-list path.
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST), server.Requests[1].Key);
			}
		}

		[Fact]
		public void OtherPlayersGearGoesOnTheirCardsBySerialAndPart()
		{
			NewAccount();
			TeamInfo rival = new TeamInfo();
			rival.m_tblBI[0] = NewBatter(501);
			rival.m_tblBI[0].m_equipData_new = new EquipmenetData();
			// Emptied first, so any gear index found after the reply can only have come from it.
			rival.m_tblBI[0].m_equipData_new.Clear();
			PlayerData.GetInstance().m_RivalTeam = rival;
			Net_Recv.GetInstance().m_nOtherPage = 0;
			using (WebServer server = Web.Start())
			{
				// The asserts read each entry as card serial, part, item: 501 with part 2 must
				// land at nIndex[2] of the batter made by NewBatter(501), while the part-6 entry
				// and the one for serial 777, which no card has, must leave nothing in nIndex.
				server.Answer(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST, "\"equip_list\":[[501,2,3100],[501,6,3200],[777,0,3300]]");
				Send(server, EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST);
				Assert.Equal(3100, rival.m_tblBI[0].m_equipData_new.nIndex[2]);
				Assert.DoesNotContain(3200, rival.m_tblBI[0].m_equipData_new.nIndex);
				Assert.DoesNotContain(3300, rival.m_tblBI[0].m_equipData_new.nIndex);
			}
		}

		[Fact]
		public void FormulaInfoFillsTheFormulaShopAndOpensIt()
		{
			// The quick menu's formula button (QuickMenuPopup.cbMixFormula) needs the top bar's art;
			// the request starts as it sends it.
			NewAccount();
			using (WebServer server = Web.Start())
			{
				// formula_info is stored as is; each sale triple fills playerIndex,
				// discountPercent and discountCharge in that order; remain_count and the two
				// reset-cost fields map to their own members, while remain_time and
				// reset_full_time are sent but not checked.
				server.Answer(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO, "\"formula_info\":[4,0,3000],\"formula_buy_info\":[[200010,41]],\"formula_sale_info\":[[200020,30,2100]],"
					+ "\"remain_count\":5,\"remain_time\":7200,\"reset_full_time\":86400,\"reset_cost\":50,\"reset_cost_type\":1");
				Send(server, EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO);
				Net_Data data = Net_Data.GetInstance();
				Assert.Equal(new int[] { 4, 0, 3000 }, data.formulaInfo);
				Assert.Equal(200010, Assert.Single(data.myFormulaBuyInfo).playerIndex);
				Net_Data.FormulaSaleInfo sale = Assert.Single(data.saleFormulaInfo);
				Assert.Equal(200020, sale.playerIndex);
				Assert.Equal(30, sale.discountPercent);
				Assert.Equal(2100, sale.discountCharge);
				Assert.Equal(5, data.formulaRemainCount);
				Assert.Equal(50, data.formulaResetCost);
				Assert.Equal(1, data.formulaResetCostType);
				// Handling the reply also switches the view to the formula screen, so no button
				// press is needed here.
				Assert.Equal(eMANU.MIXFOMULA, ViewManager.GetInstance().m_eViewMode);
			}
		}

		[Fact]
		public void FormulaBuyAddsTheFormulaToTheHeldOnes()
		{
			// The formula screen (ScoutMixEffect) needs its art; the request starts with the formula it picks.
			NewAccount();
			// One formula is already held, so the reply's formula has to be appended after it
			// rather than replace it.
			Net_Data.GetInstance().myFormulaBuyInfo = new Net_Data.FormulaBuyInfo[1];
			Net_Data.GetInstance().myFormulaBuyInfo[0].playerIndex = 200010;
			Net_Data.GetInstance().myFormulaBuyInfo[0].inventoryIndex = 41;
			// Goes out in the request body as formula_idx, as the first assert checks.
			Net_Data.GetInstance().formulaBuyIndex = 3;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_BUY, "\"player_idx\":200020,\"inventory_item_idx\":42,\"remain_count\":2,\"remain_time\":3600,\"guny\":400");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_BUY);
				Assert.Equal(3, (int)body["formula_idx"]);
				// The array grows from 1 to 2: index 0 keeps 200010, and index 1 gets player_idx
				// 200020 and inventory_item_idx 42; remain_time lands in formulaBuyRemainTime and
				// guny in nGuny.
				Net_Data.FormulaBuyInfo[] held = Net_Data.GetInstance().myFormulaBuyInfo;
				Assert.Equal(2, held.Length);
				Assert.Equal(200010, held[0].playerIndex);
				Assert.Equal(200020, held[1].playerIndex);
				Assert.Equal(42, held[1].inventoryIndex);
				Assert.Equal(2, Net_Data.GetInstance().formulaRemainCount);
				Assert.Equal(3600, Net_Data.GetInstance().formulaBuyRemainTime);
				Assert.Equal(400, UserInfo.GetInstance().m_stUserInfo.nGuny);
			}
		}

		[Fact]
		public void SellingItemsKeepsTheRestAndSellingTheLastRemovesTheItem()
		{
			// The sell popup (HaveItemSellPopup) needs its art; the request starts with the item and count it sets.
			NewAccount();
			// Serial 62 is inserted before 61, yet the asserts below expect 61 at slot 0.
			UserInfo.GetInstance().DB_Insert_UseItem(62, 1, 11);
			UserInfo.GetInstance().DB_Insert_UseItem(61, 5, 10);
			// The sell request sends these two as inventory_item_idx and item_count.
			Net_Data.GetInstance().m_nItemSerialIdx = 61;
			Net_Data.GetInstance().m_nItemCnt = 2;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.ITEM_SELL, "\"item_count\":3,\"guny\":1200");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.ITEM_SELL);
				Assert.Equal(61L, (long)body["inventory_item_idx"]);
				Assert.Equal(2, (int)body["item_count"]);
				// Slot 0 now holds the reply's item_count of 3, and nGuny takes the reply's 1200.
				Assert.Equal(3, UserInfo.GetInstance().m_stUserInfo.stUseItem[0].nCount);
				Assert.Equal(1200, UserInfo.GetInstance().m_stUserInfo.nGuny);

				// Selling the remaining 3 brings item_count 0 back, which must drop the item: the
				// slot count falls from 2 to 1 and 62 moves up to slot 0.
				Net_Data.GetInstance().m_nItemCnt = 3;
				server.Answer(EnumList.eWEBCOMM.ITEM_SELL, "\"item_count\":0,\"guny\":1500");
				Send(server, EnumList.eWEBCOMM.ITEM_SELL);
				Assert.Equal(1, UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot);
				Assert.Equal(62L, UserInfo.GetInstance().m_stUserInfo.stUseItem[0].nSerialIdx);
			}
		}

		[Fact]
		public void OpeningABoxUsesItUpAndAddsTheItemsItGave()
		{
			// The item page (HaveItemPage) needs its art; the request starts with the box it selects.
			NewAccount();
			UserInfo.GetInstance().DB_Insert_UseItem(70, 1, 40);
			Net_Data.GetInstance().m_nItemSerialIdx = 70;
			using (WebServer server = Web.Start())
			{
				// As the asserts read them, entries are list kind, serial, index and count: box 70
				// comes back with count 0 and must vanish, 71 with count 3 becomes the only use
				// item, and 72, marked 2, must land in stMixItem rather than stUseItem.
				server.Answer(EnumList.eWEBCOMM.ITEM_USEITEMBOX, "\"inventory_list\":[[1,70,40,0],[1,71,41,3],[2,72,900,1]],\"guny\":1100");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.ITEM_USEITEMBOX);
				Assert.Equal(70L, (long)body["inventory_item_idx"]);
				UserInfo user = UserInfo.GetInstance();
				Assert.Equal(1, user.m_stUserInfo.nCnt_UseItemSlot);
				Assert.Equal(71L, user.m_stUserInfo.stUseItem[0].nSerialIdx);
				Assert.Equal(3, user.m_stUserInfo.stUseItem[0].nCount);
				Assert.Contains(user.m_stUserInfo.stMixItem, item => item.nSerialIdx == 72 && item.nIdx == 900 && item.nCount == 1);
				Assert.Equal(1100, user.m_stUserInfo.nGuny);
			}
		}

		[Fact]
		public void GearBoxPutsBatterAndPitcherGearInTheirOwnLists()
		{
			// The box opens on the item page (HaveItemPage), whose gear effect shows what it gave.
			NewAccount();
			// All three gear lists start empty, so the counts below come only from this reply.
			UserInfo.GetInstance().m_stTotalEquipHaveList_new.Clear();
			UserInfo.GetInstance().m_stBatEquipHaveList_new.Clear();
			UserInfo.GetInstance().m_stPitEquipHaveList_new.Clear();
			UserInfo.GetInstance().DB_Insert_UseItem(63, 2, 12);
			Net_Data.GetInstance().m_nItemSerialIdx = 63;
			Net_Data.GetInstance().m_nSend_Index = 12;
			using (WebServer server = Web.Start())
			{
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
				MainMenu.GetInstance().enabled = false;
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				// These two rows overwrite whatever InitLoad read for 5001 and 5002. The asserts
				// expect type 0 to put gear in the batter list and type 1 in the pitcher list,
				// with part and grade copied from the row and the first team value becoming
				// nGearTeam (4 for 5001, -1 for 5002).
				PlayerData.GetInstance().m_dicEquipTable[5001] = new PlayerData.stEquip_table { index = 5001, type = 0, parts = 2, grade = 3, team = new int[] { 4 } };
				PlayerData.GetInstance().m_dicEquipTable[5002] = new PlayerData.stEquip_table { index = 5002, type = 1, parts = 1, grade = 2, team = new int[] { -1, -1, -1, -1 } };
				ViewManager.GetInstance().ChangeView(eMANU.ITEM);
				// Each entry is serial, table index and a third value that the pitcher assert
				// reads back as nLevel (1 for serial 82); item_count 1 is what the box's slot
				// keeps afterwards.
				server.Answer(EnumList.eWEBCOMM.ITEM_GEARGAMBLEUSE, "\"equip_list\":[[81,5001,0],[82,5002,1]],\"item_serial\":63,\"item_count\":1");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.ITEM_GEARGAMBLEUSE);
				Assert.Equal(63L, (long)body["inventory_item_idx"]);
				Assert.Equal(2, UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count);
				UserInfo.ST_EQUIP_HAVE_LIST bat = Assert.Single(UserInfo.GetInstance().m_stBatEquipHaveList_new);
				Assert.Equal(81L, bat.nSerial);
				Assert.Equal(2, bat.nGearPart);
				Assert.Equal(3, bat.nGearGrade);
				Assert.Equal(4, bat.nGearTeam);
				UserInfo.ST_EQUIP_HAVE_LIST pit = Assert.Single(UserInfo.GetInstance().m_stPitEquipHaveList_new);
				Assert.Equal(82L, pit.nSerial);
				Assert.Equal(1, pit.nLevel);
				Assert.Equal(-1, pit.nGearTeam);
				Assert.Equal(1, UserInfo.GetInstance().m_stUserInfo.stUseItem[0].nCount);
			}
			// PlayerData's equip table is shared with later tests, so the two rows written above
			// are taken out again.
			PlayerData.GetInstance().m_dicEquipTable.Remove(5001);
			PlayerData.GetInstance().m_dicEquipTable.Remove(5002);
		}

		[Fact]
		public void BookListOpensTheBookWithTheTakenRewardsAndFreesTheMenu()
		{
			// The quick menu's book button (QuickMenuPopup.cbBookPage) needs the sound prefab; the
			// request starts with the menu lock and sequence it sets.
			NewAccount();
			// Seeded with 1 so that the exact-list assert shows the reply replaces the list
			// instead of adding to it.
			PlayerData.GetInstance().m_listBookReward.Clear();
			PlayerData.GetInstance().m_listBookReward.Add(1);
			// The menu lock starts on, and handling the reply must release it.
			Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
			Net_Data.GetInstance().m_nAchieveListNextSequence = 1;
			// The book page opens in Menu_Main, on the title's tables.
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
			MainMenu.GetInstance().enabled = false;
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST, "\"book_reward_list\":[2009001,2010003]");
				Send(server, EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST);
				Assert.Equal(new List<int> { 2009001, 2010003 }, PlayerData.GetInstance().m_listBookReward);
				// The reply alone opens the book page; no view change is requested by the test.
				Assert.Equal(eMANU.BOOKPAGE, ViewManager.GetInstance().m_eViewMode);
				Assert.False(Net_Data.GetInstance().m_bMenu_Btn_Flag);
			}
		}
	}
}
