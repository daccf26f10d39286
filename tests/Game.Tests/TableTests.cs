/*
 * Runs the game's own start-up table load, card mix and grade-up exchange against the shipped card
 * tables, then checks the lookups, owned-card lists and team lists they leave behind. Every test
 * first calls LoadTables, so the card lookups hold the table rows before anything reads them. The
 * mix and exchange tests then start a new account with the statically imported NewAccount and seed
 * its owned cards. They answer one web command from a local WebServer and read back the request
 * body the game sent, through the statically imported Send. Shared singleton state (the Net_Data
 * mix slots, the retry popup's static instance) is cleared or reset at the end, so later tests
 * start empty.
 */
using Data_Base;
using Network_Web;
using UnityEngine;
using Util;
using Xunit;
using static Game.Tests.CardTests;

namespace Game.Tests
{
	/// <summary>
	/// The jobs that read the card tables the game ships (src/Assets/Resources Bundles_kr/c_dbfile):
	/// the login's table load, the card mix and the grade-up exchange.
	/// </summary>
	public class TableTests
	{
		/// <summary>The start-up table load (PlayerData.InitLoad) that the title screen runs before it logs in (Login_Title.FinishDownloadContents).</summary>
		static void LoadTables()
		{
			Player.Start();
			// The flag is cleared so InitLoad starts from the not-loaded state, whatever an
			// earlier test left in the shared PlayerData instance.
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
		}

		[Fact]
		public void TheLoginsTableLoadFillsTheCardLookUpsAndBuildsTheLeagueTeamsFromThem()
		{
			LoadTables();
			PlayerData data = PlayerData.GetInstance();

			// Lookups go by table index, and the asserted name, grade and average are the shipped
			// row's values.
			BatterInfo bat = data.GetBatterByIndex(200002);
			Assert.Equal("Batter 2", bat.player.name);
			Assert.Equal(2, bat.grade);
			Assert.Equal(0.28f, bat.avg);

			PitcherInfo pit = data.GetPitcherByIndex(100001);
			Assert.Equal("Pitcher 1", pit.player.name);
			Assert.Equal(2, pit.balltype_count);
			Assert.Equal("Ball 2", pit.ball[1].eng_name);
			Assert.Equal(145, pit.ball[0].max_spd);

			Assert.Equal("Coach 1", data.GetStaffByIndex(700001).player.name);
			Assert.Equal("Cheer 1", data.GetCheerByIndex(800001).player.name);

			// The rosters are tied to the card rows by index: team 1 holds batters 200001 and
			// 200002 and team 2 starts at 200003, which is why the mix test's new 200003 card
			// later reports nTeam 2.
			Assert.Equal(8, data.m_LeagueTeam.Length);
			TeamInfo team = data.m_LeagueTeam[0];
			Assert.Equal("Team 1", team.teamName);
			Assert.Equal(200001, team.m_tblBI[0].Index);
			Assert.Equal(200002, team.m_tblBI[1].Index);
			Assert.Equal(100001, team.m_tblPI[0].Index);
			Assert.Equal(700001, team.m_tblSI[0].Index);
			Assert.Equal(800001, team.m_tblCI[0].Index);
			Assert.Equal(200003, data.m_LeagueTeam[1].m_tblBI[0].Index);
			// The same team name is reached a second way, through SingleTeamData's team strings,
			// keyed by a team code and a number.
			Assert.Equal("Team 2", SingleTeamData.GetInstance().m_stTeamInfo.GetTeamString("TEAM_SAMSUNG", 2));
		}

		[Fact]
		public void CardMixUsesUpTheMaterialsAndPutsTheNewCardInTheOwnedLists()
		{
			// The mix page (CardMixPage) needs its art; the request starts with the material slots it fills.
			LoadTables();
			NewAccount();
			// The account owns two batters (third argument 0) and one pitcher (third argument 1),
			// three cards in all.
			PlayerData.GetInstance().DB_Insert_HavePlayer(7001, 200001, 0, 0, 1);
			PlayerData.GetInstance().DB_Insert_HavePlayer(7002, 200002, 0, 0, 1);
			PlayerData.GetInstance().DB_Insert_HavePlayer(7101, 100001, 1, 0, 1);
			Net_Data data = Net_Data.GetInstance();
			// Net_Data is a shared singleton, so every mix slot is cleared before use in case an
			// earlier test left cards in it.
			for (int i = 0; i < data.m_stMixCardInfo.Length; i++)
				data.m_stMixCardInfo[i].Clear();
			// Only the card object and serial are filled. The request builds material_list from
			// the filled slots, one "number/serial" entry each, joined by '|', as asserted below.
			data.m_stMixCardInfo[0].card = new GameObject("7001");
			data.m_stMixCardInfo[0].serial_idx = 7001;
			data.m_stMixCardInfo[1].card = new GameObject("7002");
			data.m_stMixCardInfo[1].serial_idx = 7002;
			// -1 means no item is picked in either item slot; the mix page tests see the same -1
			// after an item is taken off.
			data.m_MixItemSerial1 = -1;
			data.m_MixItemSerial2 = -1;
			using (WebServer server = Web.Start())
			{
				// The reply hands back one new card (serial 7003, table row 200003) and sets the
				// account's guny to 900.
				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE, "\"player_list\":[[7003,200003,0,1]],\"item_list\":[],\"guny\":900");
				LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
				Assert.Equal("0/7001|0/7002", (string)body["material_list"]);
				// Three owned minus the two materials plus the one new card gives 2, and the
				// pitcher 7101 is kept.
				Assert.Equal(2, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.Equal(-1, PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(7001, 0));
				// The slot search returns -1 for a serial no longer owned, as the assert on 7001
				// above shows; here it finds the new card's slot.
				int nSlot = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(7003, 0);
				Assert.Equal(200003, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].idx);
				Assert.Equal(3, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].grade);
				Assert.Equal(1, data.m_stRecv_cardBuy.nCntRecvCard);
				Assert.Equal(900, UserInfo.GetInstance().m_stUserInfo.nGuny);

				// TeamData keeps batters in m_HaveList[0] and pitchers in m_HaveList[1]. After the
				// mix, each holds exactly one card: the new batter and the untouched pitcher.
				TeamData.stTeamHaveList have = Assert.Single(TeamData.GetInstance().m_HaveList[0]);
				Assert.Equal(7003L, have.serial_idx);
				Assert.Equal(3, have.nGrade);
				Assert.Equal(2, have.nTeam);
				Assert.Equal(100001, Assert.Single(TeamData.GetInstance().m_HaveList[1]).nIndex);
			}
			// The test created these two GameObjects itself. DestroyImmediate removes them at
			// once, since no frame runs before the next test.
			for (int i = 0; i < 2; i++)
				Object.DestroyImmediate(data.m_stMixCardInfo[i].card);
			for (int i = 0; i < data.m_stMixCardInfo.Length; i++)
				data.m_stMixCardInfo[i].Clear();
		}

		[Fact]
		public void GradeUpExchangeSwapsTheResultCardForTheChosenRetryCard()
		{
			// The retry popup has picked the third card. Its Start draws the cards, whose art is
			// missing, so it stays inactive and the instance Start would set is set here.
			LoadTables();
			NewAccount();
			PlayerData.GetInstance().DB_Insert_HavePlayer(8001, 200001, 0, 0, 1);
			// The owned serial 8001 is written into the returned batter, so the exchange sends it
			// as account_player_idx (asserted below).
			BatterInfo result = PlayerData.GetInstance().GetBatterByIndex(200001);
			result.serial_idx = 8001;
			// Three retry candidates; m_nSelect = 2 picks the third, row 200003, which the request
			// sends as player_idx.
			Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat = new BatterInfo[] { result, PlayerData.GetInstance().GetBatterByIndex(200002), PlayerData.GetInstance().GetBatterByIndex(200003) };
			// No pitcher candidates, since the picked result is a batter.
			Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit = new PitcherInfo[3];
			GameObject go = new GameObject("3400");
			go.SetActive(false);
			// The component is made inactive and the static instance is set by hand, because the
			// exchange code reaches the popup through pInstance.
			GradeUpRetryPopup.pInstance = go.AddComponent<GradeUpRetryPopup>();
			GradeUpRetryPopup.pInstance.m_nSelect = 2;
			try
			{
				using (WebServer server = Web.Start())
				{
					// The reply swaps the owned 8001 for a new serial 8002 of row 200003.
					server.Answer(EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE, "\"account_player_idx\":8002,\"player_idx\":200003,\"delete_account_player_idx\":8001");
					LitJson.JsonData body = Send(server, EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE);
					Assert.Equal(8001L, (long)body["account_player_idx"]);
					Assert.Equal(2, (int)body["select_idx"]);
					Assert.Equal(200003, (int)body["player_idx"]);
					// The count stays at 1: 8001 is deleted and 8002 takes slot 0, with grade 3.
					Assert.Equal(1, PlayerData.GetInstance().m_stHavePlayer.count);
					Assert.Equal(-1, PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(8001, 0));
					Assert.Equal(200003, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].idx);
					Assert.Equal(8002L, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].serial_idx);
					Assert.Equal(3, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].grade);
					TeamData.stTeamHaveList have = Assert.Single(TeamData.GetInstance().m_HaveList[0]);
					Assert.Equal(8002L, have.serial_idx);
					Assert.Equal(3, have.nGrade);
					// After the exchange, every retry candidate is cleared to null.
					Assert.All(Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat, b => Assert.Null(b));
				}
			}
			finally
			{
				// The static is reset in finally so a failed assert doesn't leave later tests
				// pointing at a destroyed component.
				GradeUpRetryPopup.pInstance = null;
				Object.DestroyImmediate(go);
			}
		}

		[Fact]
		public void TheLoadingSceneShowsOneOfItsPagesThenLoadsTheNextSceneAfterItsWait()
		{
			// The options page's logout (PopupCtrl) goes back to the first scene through Menu_Loading,
			// whose card pages draw cards of the shipped tables.
			LoadTables();
			// (a menu's mode: after a card battle the loading may show the deck list, which reads the account's team)
			Director.MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEGAME;
			using (new StartupScene("Menu_Main", "Panel"))
			{
				Player.NoExceptions(() => {
					Utility.GetInstance().Next_Scenes("Menu_Download");
					// Two frames let the loading scene come up before FindObjectOfType looks for
					// it.
					StartupScene.Frames(2);
					Menu_Loading loading = Object.FindObjectOfType(typeof(Menu_Loading)) as Menu_Loading;
					// Exactly one of the loading scene's pages is active.
					Assert.Single(loading.m_page_obj, page => page.activeSelf);
					// The scene's wait is measured from when the page was seen: at least 1.4
					// seconds must pass before Menu_Download is the loaded level.
					float shown = Time.time;
					// RunUntil returns false if the level never changes, which fails the test
					// instead of hanging it.
					Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Download"));
					Assert.True(Time.time - shown >= 1.4f);
				});
			}
		}
	}
}
