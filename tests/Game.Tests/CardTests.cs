using System.Collections.Generic;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Util;
using Xunit;

namespace Game.Tests
{
	/// <summary>Team management, set-deck order, card enchant, grade-up, potential and leadership.</summary>
	public class CardTests
	{
		/// <summary>
		/// An account with a team of its own (league team 0, empty line-up), no owned cards, no items
		/// and 1000 gold, on the lobby; the enchant popup's data cleared.
		/// </summary>
		internal static TeamInfo NewAccount()
		{
			// (the program started, its tables readable: this may run first)
			Player.Start();
			UserInfo.GetInstance().m_stUserInfo.Clear();
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
			UserInfo.GetInstance().m_stUserInfo.nSlot = 100;
			UserInfo.GetInstance().m_stUserInfo.nGuny = 1000;
			TeamInfo team = new TeamInfo();
			PlayerData.GetInstance().m_LeagueTeam = new TeamInfo[] { team };
			PlayerData.GetInstance().m_stHavePlayer.Clear();
			Card_Utill.GetInstance().m_stEnchantData.Clear();
			ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
			return team;
		}

		/// <summary>Sends as the screens do, without exceptions, and returns the request's body.</summary>
		internal static LitJson.JsonData Send(WebServer server, EnumList.eWEBCOMM eType)
		{
			LitJson.JsonData body = null;
			Player.NoExceptions(() => body = server.Request(eType));
			return body;
		}

		internal static BatterInfo NewBatter(long serial)
		{
			BatterInfo bat = new BatterInfo();
			bat.Clear();
			bat.serial_idx = serial;
			return bat;
		}

		[Fact]
		public void CardDeleteTakesTheCardOutOfTheOwnedListAndSetsTheGold()
		{
			// The team page's delete button (TeamManagerment.CardDelete) needs its card art; the
			// request starts with the enchant data it sets.
			NewAccount();
			PlayerData.GetInstance().DB_Insert_HavePlayer(7001, 100001, 1, 0, 1);
			Card_Utill.GetInstance().m_stEnchantData.nType = 1;
			Card_Utill.GetInstance().m_stEnchantData.serial_idx = 7001;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.ITEM_CARDDELETE, "\"card_type\":1,\"account_player_idx\":7001,\"guny\":1300");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.ITEM_CARDDELETE);
				Assert.Equal(1, (int)body["card_type"]);
				Assert.Equal(7001L, (long)body["card_idx"]);
				Assert.Equal(0, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.Equal(-1, PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(7001, 1));
				Assert.Equal(1300, UserInfo.GetInstance().m_stUserInfo.nGuny);
			}
		}

		[Fact]
		public void LockCardLocksOnlyTheOwnedCardWithThatSerial()
		{
			NewAccount();
			PlayerData.GetInstance().DB_Insert_HavePlayer(7001, 200001, 0, 0, 1);
			PlayerData.GetInstance().DB_Insert_HavePlayer(7002, 200002, 0, 0, 1);
			Net_Data.GetInstance().m_LockSerial = 7002;
			Net_Data.GetInstance().m_LockState = true;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_LOCKCARD, "\"account_player_idx\":7002,\"lock\":1");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_LOCKCARD);
				Assert.Equal(7002L, (long)body["account_player_idx"]);
				Assert.Equal(1, (int)body["lock"]);
				Assert.False(PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].bLockCard);
				Assert.True(PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[1].bLockCard);
			}
		}

		[Fact]
		public void WearingTeamEquipmentAddsItsAbilityAndTakingItOffRemovesIt()
		{
			// The team page's equipment slot (TeamManagerment.Refresh) needs its art; the request starts
			// with the owned item it selects.
			TeamInfo team = NewAccount();
			team.Get_Equip().Clear();
			ST_EQUIP_LIST stEquip = new ST_EQUIP_LIST();
			stEquip.nIndex = 3001;
			stEquip.nAbilityType = new int[] { (int)EnumList.eEQUIP_WEAR.POW };
			stEquip.nAbilityValue = new int[] { 5 };
			stEquip.nEnchant = 2;
			PlayerData.GetInstance().m_stAllEquipList.Clear();
			PlayerData.GetInstance().m_stAllEquipList.Add(stEquip);
			Net_Data.ST_EQUIP_HAVE_LIST stHave = new Net_Data.ST_EQUIP_HAVE_LIST();
			stHave.Clear();
			stHave.nSerial = 91;
			stHave.nIndex = 3001;
			stHave.nParts = 2;
			stHave.nLevel = 3;
			stHave.nResource = 2 * 1000000 + 15;
			stHave.nDataIndex = 0;
			Net_Data.GetInstance().m_stEquipHaveList.Clear();
			Net_Data.GetInstance().m_stEquipHaveList.Add(stHave);
			Net_Data.GetInstance().m_nBuyWearEquipIndex = 0;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE, "");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE);
				Assert.Equal(91, (int)body["account_equipment_idx"]);
				Assert.Equal(1, (int)body["is_equip"]);
				Assert.Equal(5 + 2 * 3, team.Get_Equip().pow);
				Assert.Equal(15, team.Get_Equip().nParts[1]);
				Assert.Equal(3001, team.Get_Equip().nIndex[1]);

				body = Send(server, EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE);
				Assert.Equal(0, (int)body["is_equip"]);
				Assert.Equal(0, team.Get_Equip().pow);
				Assert.Equal(0, team.Get_Equip().nParts[1]);
				Assert.Equal(0, team.Get_Equip().nIndex[1]);
			}
		}

		[Fact]
		public void ServerLineUpOrderMovesTheBattersToTheirSlotsAndPositions()
		{
			// Outside the deck popup (scene 0, the team tutorial) the server chooses the batting order.
			TeamInfo team = NewAccount();
			team.m_tblBI[0] = NewBatter(501);
			team.m_tblBI[1] = NewBatter(502);
			Net_Data.GetInstance().m_nLineUpScene = 0;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE, "\"batter_line_up\":[[502,0,3],[501,1,7],[999,40,1]]");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE);
				Assert.Equal(0, (int)body["line_up_scene"]);
				Assert.Equal(string.Empty, (string)body["batter_line_up"]);
				Assert.Equal(502L, team.m_tblBI[0].serial_idx);
				Assert.Equal(3, team.m_tblBI[0].currentPosition);
				Assert.Equal(501L, team.m_tblBI[1].serial_idx);
				Assert.Equal(7, team.m_tblBI[1].currentPosition);
				Assert.False(Net_Data.GetInstance().m_bCard_Change_Flag);
			}
		}

		[Fact]
		public void CardEnchantRaisesTheLineUpCardAndUsesUpTheMaterials()
		{
			// The enchant popup (CardEnchantPopup) needs its art; the request starts with the card and
			// the material slots it fills.
			TeamInfo team = NewAccount();
			BatterInfo bat = NewBatter(9001);
			team.m_tblBI[0] = bat;
			PlayerData.GetInstance().DB_Insert_HavePlayer(7001, 200001, 0, 0, 1);
			PlayerData.GetInstance().DB_Insert_HavePlayer(7002, 200002, 0, 0, 1);
			Card_Utill.GetInstance().m_stEnchantData.nType = 0;
			Card_Utill.GetInstance().m_stEnchantData.batter = bat;
			Card_Utill.GetInstance().m_stEnchantData.slot[0] = 7001;
			Card_Utill.GetInstance().m_stEnchantData.slot[2] = 7002;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_CARDENCHANT, "\"account_player_idx\":9001,\"level\":5,\"exp\":120,\"grade\":2,\"delete_list\":[7001,7002],\"guny\":800");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_CARDENCHANT);
				Assert.Equal(9001L, (long)body["account_player_idx"]);
				Assert.Equal("7001|7002", (string)body["material_list"]);
				Assert.Equal(5, bat.getLevel());
				Assert.Equal(120L, bat.exp);
				Assert.Equal(2, bat.grade);
				Assert.Equal(0, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.All(Card_Utill.GetInstance().m_stEnchantData.slot, s => Assert.Equal(-1L, s));
				Assert.Equal(800, UserInfo.GetInstance().m_stUserInfo.nGuny);
			}
		}

		[Fact]
		public void GradeUpRetrySendsTheResultCardAndMovesToTheNextRetrySlot()
		{
			// The retry popup (GradeUpRetryPopup) needs its art; the request starts with the grade-up
			// result it keeps in slot 0.
			NewAccount();
			Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat = new BatterInfo[] { NewBatter(8001), null, null };
			Card_Utill.GetInstance().m_stEnchantData.nRetryCnt = 0;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_CARDGRADEUPRETRY, "\"player_idx\":200077,\"guny\":500");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_CARDGRADEUPRETRY);
				Assert.Equal(8001L, (long)body["account_player_idx"]);
				Assert.Equal(0, (int)body["retry_count"]);
				Assert.Equal(1, Card_Utill.GetInstance().m_stEnchantData.nRetryCnt);
				Assert.Equal(500, UserInfo.GetInstance().m_stUserInfo.nGuny);
			}
			// (no retry left pending, which a later lobby's team button would open)
			Card_Utill.GetInstance().m_stEnchantData.Clear();
		}

		[Fact]
		public void PotentialSetsTheMaskOnSuccessAndLeavesTheCardOnFailure()
		{
			// The potential tab of the enchant popup needs its art; the request starts with its card.
			NewAccount();
			PlayerData.GetInstance().DB_Insert_HavePlayer(7001, 100001, 1, 0, 1);
			Card_Utill.GetInstance().m_stEnchantData.nType = 1;
			Card_Utill.GetInstance().m_stEnchantData.serial_idx = 7001;
			Card_Utill.GetInstance().m_stEnchantData.item_poten_index = 55;
			using (WebServer server = Web.Start())
			{
				int nBefore = PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].potential_select;
				server.Answer(EnumList.eWEBCOMM.GAME_POTENTIALENABLE, "\"success\":0,\"potential_select\":5,\"guny\":900");
				Send(server, EnumList.eWEBCOMM.GAME_POTENTIALENABLE);
				Assert.False(Net_Data.GetInstance().m_bSuccess);
				Assert.Equal(nBefore, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].potential_select);
				Assert.Equal(900, UserInfo.GetInstance().m_stUserInfo.nGuny);

				server.Answer(EnumList.eWEBCOMM.GAME_POTENTIALENABLE, "\"success\":1,\"potential_select\":5,\"guny\":800");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_POTENTIALENABLE);
				Assert.Equal(1, (int)body["card_type"]);
				Assert.Equal(7001L, (long)body["account_player_idx"]);
				Assert.Equal(55L, (long)body["inventory_item_idx"]);
				Assert.True(Net_Data.GetInstance().m_bSuccess);
				Assert.Equal(5, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].potential_select);
			}
		}

		[Fact]
		public void LeadershipOfTheTeamInfoStaffGoesOnTheOwnedStaffCard()
		{
			// Staff page 0 is the team info popup (TeamInfoPopup), whose art is missing; it works on
			// its own staff card rather than the enchant popup's.
			NewAccount();
			PlayerData.GetInstance().DB_Insert_HavePlayer(7101, 700001, 2, 0, 1);
			StaffInfo enchantStaff = new StaffInfo();
			enchantStaff.serial_idx = 7100;
			StaffInfo infoStaff = new StaffInfo();
			infoStaff.serial_idx = 7101;
			Card_Utill.GetInstance().m_stEnchantData.staff = enchantStaff;
			TeamData.GetInstance().m_InfoData.staff = infoStaff;
			Net_Data.GetInstance().m_bStaffPage = 0;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_LEADERSHIPENABLE, "\"success\":1,\"account_player_idx\":7101,\"leadership_enable\":[1,0,1]");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_LEADERSHIPENABLE);
				Assert.Equal(7101L, (long)body["account_player_idx"]);
				Assert.Equal(new bool[] { true, false, true }, infoStaff.leadership_enable);
				Assert.Equal(new bool[] { true, false, true }, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].leadership_enable);
				Assert.Equal(new bool[] { false, false, false }, enchantStaff.leadership_enable);
			}
			TeamData.GetInstance().m_InfoData.staff = null;
		}

		[Fact]
		public void FailCountOfTheEnchantCardSetsTheTeamChangeGauge()
		{
			// The enchant popup asks for it when it shows a card (CardEnchantPopup.InfoTab); its art is missing.
			NewAccount();
			PlayerData.GetInstance().ChangeTeamFail = 0;
			Net_Data.GetInstance().reqFailSkilltype = 1;
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_FAILCOUNTLEVELUP, "\"fail_count\":4");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_FAILCOUNTLEVELUP);
				Assert.Equal(1, (int)body["type"]);
				Assert.Equal(4, PlayerData.GetInstance().ChangeTeamFail);
			}
		}
	}
}
