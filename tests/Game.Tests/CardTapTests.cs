using System;
using System.IO;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The card jobs from the lobby, by taps: line-ups, set decks, level-up, grade-up, evolution,
	/// potential and leadership, the mix, the inventory and the book, on the server stand-in's
	/// account (the replies file's).
	/// </summary>
	public class CardTapTests
	{
		/// <summary>
		/// The replies' account logged in (its team 1 made, every tutorial done) and its lobby open
		/// in Menu_Main. Disposing leaves the scene and puts the tutorial back.
		/// </summary>
		internal sealed class Lobby : IDisposable
		{
			public readonly WebServer Server;

			public Lobby()
			{
				Server = Player.EnterLobby();
			}

			/// <summary>The same with the test's changes to the replies (Player.EnterLobby's).</summary>
			public Lobby(Action<LitJson.JsonData> replies)
			{
				Server = Player.EnterLobby(replies);
			}

			/// <summary>A tap on the active object at the path, then a few frames (and the reply of a request it sent).</summary>
			public void Tap(string path)
			{
				GameObject go = GameObject.Find(path);
				Assert.True(go != null, "no active " + path);
				go.SendMessage("OnClick");
				Player.Answered();
				StartupScene.Frames(3);
			}

			/// <summary>The body of the request to the path, once it was sent.</summary>
			public LitJson.JsonData Sent(EnumList.eWEBCOMM eType)
			{
				string path = WebServer.PathOf(eType);
				Assert.True(Player.RunUntil(() => Server.Requests.Any(r => r.Key == path)), "no " + path);
				return LitJson.JsonMapper.ToObject(Server.Requests.Last(r => r.Key == path).Value);
			}

			public void Dispose()
			{
				Player.LeaveLobby(Server);
			}
		}

		static string Label(string path)
		{
			GameObject go = GameObject.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		[Fact]
		public void ALineUpSlotThenABenchCardSwapsThem()
		{
			using (Lobby lobby = new Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					// The third batter (the first baseman) picked twice, then the first owned first baseman (a grade-3 player not in the line-up) twice.
					lobby.Tap("TeamManagerment(Clone)/m_pGrid0/2/2");
					lobby.Tap("TeamManagerment(Clone)/m_pGrid0/2/2");
					lobby.Tap("TeamManagerment(Clone)/m_Draggable0/Grid/100");
					lobby.Tap("TeamManagerment(Clone)/m_Draggable0/Grid/100");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_LINEUPCHANGE);
				});
				Assert.Equal(1003L, (long)body["account_player_idx1"]);
				Assert.Equal(2, (int)body["line_up_slot2"]);
				Assert.Equal(1019L, (long)body["account_player_idx2"]);
			}
		}

		[Fact]
		public void TheSetDeckPopupListsTheDecksOfBothTabsAndItsSearch()
		{
			using (Lobby lobby = new Lobby())
			{
				SetdeckInfo popup = null;
				Player.NoExceptions(() => {
					lobby.Tap("Frame_Top/m_pSetDeck0");
					popup = UnityEngine.Object.FindObjectOfType<SetdeckInfo>();
					Assert.NotNull(popup);
					lobby.Tap(popup.name + "/btnMainSearch");
					// The search's row, tapped, shows its deck on the main view.
					lobby.Tap(popup.name + "/m_Scroll/Grid/0/0.List");
				});
				Assert.Equal("Team 1 2014", popup.m_SelectName.text);
				Assert.Equal("Team 1 2014", popup.m_SetDeck[0].transform.Find("Grid/0/1.Name").GetComponent<UILabel>().text);
				Assert.Equal("Team 2 2014", popup.m_SetDeck[1].transform.Find("Grid/2/1.Name").GetComponent<UILabel>().text);
				// The search lists the first tab's deck with its bonuses.
				Transform row = popup.m_Scroll.transform.Find("Grid/0");
				Assert.Equal("Team 1 2014", row.Find("name").GetComponent<UILabel>().text);
				Assert.Equal("[96EEFE]2[-]", row.Find("Label0").GetComponent<UILabel>().text);
			}
		}

		[Fact]
		public void ASetDecksTotalAboveTwoHundredFiftyFiveIsListedWhole()
		{
			PlayerData pd = PlayerData.GetInstance();
			using (Lobby lobby = new Lobby())
			{
				byte[] shipped = pd.m_pSetDeckData;
				try
				{
					// Each deck's seven stats (after its 349 bytes of index, teams, year, name and text) at 40: 280 in all.
					pd.m_pSetDeckData = (byte[])shipped.Clone();
					for (int row = 0; row < Util.Utility.GetInstance().ByteToShort(shipped, 0); row++)
						for (int s = 0; s < 7; s++)
							pd.m_pSetDeckData[2 + row * 365 + 349 + s] = 40;
					pd.m_SetDeckList.Clear();
					pd.SetSetDeckList();
					SetdeckInfo popup = null;
					Player.NoExceptions(() => {
						lobby.Tap("Frame_Top/m_pSetDeck0");
						popup = UnityEngine.Object.FindObjectOfType<SetdeckInfo>();
						lobby.Tap(popup.name + "/btnMainSearch");
						lobby.Tap(popup.name + "/m_Scroll/Grid/0/0.List");
					});
					Assert.Equal("[C8FB9E]280[-]", popup.m_Scroll.transform.Find("Grid/0/Label7").GetComponent<UILabel>().text);
				}
				finally
				{
					pd.m_pSetDeckData = shipped;
					pd.m_SetDeckList.Clear();
					pd.SetSetDeckList();
				}
			}
		}

		/// <summary>Lobby button, the select popup's first batter and its button: the upgrade popup on that tab.</summary>
		internal static void OpenUpgrade(Lobby lobby, string strButton)
		{
			lobby.Tap("MainLobbyPage(Clone)/" + strButton);
			lobby.Tap("StartingSlot(Clone)/0");
			lobby.Tap("m_SelectButton");
		}

		[Fact]
		public void TwoMaterialsLevelACardUpAndThePopupShowsItsNewLevel()
		{
			using (Lobby lobby = new Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					OpenUpgrade(lobby, "btnLevelUp");
					Assert.Equal("Lv.1", Label("m_LvText0"));
					lobby.Tap("m_ScrollView0/Grid/0");
					lobby.Tap("m_ScrollView0/Grid/1");
					lobby.Tap("m_LvGradeButton0");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_CARDENCHANT);
					Player.RunUntil(() => !Player.Locked, 5f);
					StartupScene.Frames(3);
				});
				Assert.Equal(1001L, (long)body["account_player_idx"]);
				string[] used = ((string)body["material_list"]).Split('|');
				Assert.Equal(2, used.Length);
				// The level the two grade-3 materials' exp makes (600: Lv.5, as the tab's preview) on the popup, as on the team,
				// with the used materials gone (no preview of a further level blinks in).
				Assert.Equal(0, Util.Card_Utill.GetInstance().Get_Sum_MatExp());
				Player.RunUntil(() => false, 2.5f);
				Assert.Equal("Lv.5", Label("m_LvText0"));
				Assert.Equal(5, Util.Utility.G_GetInt(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].g_level));
				// Two more from the list made again: other cards, whose exp the server adds to the card's.
				Player.NoExceptions(() => {
					lobby.Tap("m_ScrollView0/Grid/0");
					lobby.Tap("m_ScrollView0/Grid/1");
					lobby.Tap("m_LvGradeButton0");
					Assert.True(Player.RunUntil(() => lobby.Server.Requests.Count(r => r.Key == "game/cardenchant") == 2 && !Player.Locked, 5f));
					Player.RunUntil(() => false, 2.5f);
				});
				used = used.Concat(((string)lobby.Sent(EnumList.eWEBCOMM.GAME_CARDENCHANT)["material_list"]).Split('|')).ToArray();
				Assert.Equal(4, used.Distinct().Count());
				Assert.Equal("Lv.9", Label("m_LvText0"));
				// (but for the line-up's, which the server keeps and its reply leaves out of the used ones)
				string[] lineUp = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI.Where(b => b != null).Select(b => b.serial_idx.ToString()).ToArray();
				Assert.Equal(used.Where(serial => lineUp.Contains(serial)), PlayerData.GetInstance().m_stHavePlayer.m_HPInfo.Take(PlayerData.GetInstance().m_stHavePlayer.count).Select(card => card.serial_idx.ToString()).Where(used.Contains));
			}
		}

		[Fact]
		public void AMaterialDraggedInFromTheLevelListsLastRowsIsPicked()
		{
			using (Lobby lobby = new Lobby())
			{
				LitJson.JsonData body = null;
				PlayerCardItem picked = null;
				Player.NoExceptions(() => {
					OpenUpgrade(lobby, "btnLevelUp");
					// A drag along the list while its opening spring still runs: at rest it still shows the later rows
					// it brought in (the touch stopped that spring; the bounds span every row, from the hidden first
					// and last templates' widgets), and one of them is picked.
					GameObject row = GameObject.Find("m_ScrollView0/Grid/3");
					row.SendMessage("OnPress", true);
					row.SendMessage("OnDrag", new Vector2(-600f, 0f));
					row.SendMessage("OnPress", false);
					Player.RunUntil(() => false, 2.5f);
					int nHead = UnityEngine.Object.FindObjectOfType<CardEnchantPopup>().m_ScrollView[0].Head.Index;
					Assert.True(nHead >= 7, "the list sprang back to row " + nHead);
					picked = GameObject.Find("m_ScrollView0/Grid/" + (nHead + 2)).GetComponent<PlayerCardItem>();
					lobby.Tap("m_ScrollView0/Grid/" + (nHead + 2));
					lobby.Tap("m_LvGradeButton0");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_CARDENCHANT);
					Player.RunUntil(() => !Player.Locked, 5f);
				});
				Assert.Equal(picked.Get_serial(0).ToString(), (string)body["material_list"]);
			}
		}

		[Fact]
		public void AGradeUpSendsTheMaterialsPickedOnItsTab()
		{
			using (Lobby lobby = new Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					OpenUpgrade(lobby, "btnGradeUp");
					// The bench's grade-1 cards at their top level are the materials.
					lobby.Tap("m_ScrollView1/Grid/0");
					lobby.Tap("m_LvGradeButton0");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_CARDGRADEUP);
				});
				Assert.Equal(1001L, (long)body["account_player_idx"]);
				Assert.Contains((string)body["material_list"], new[] { "1017", "1018" });
			}
		}

		[Fact]
		public void AnEvolutionShowsItsTargetAndSendsItsMaterial()
		{
			using (Lobby lobby = new Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					OpenUpgrade(lobby, "btnEvolution");
					lobby.Tap("m_ScrollView2/Grid/0");
					lobby.Tap("m_LvGradeButton0");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_CARDGRADEUP);
				});
				Assert.Equal(0, Net_Data.GetInstance().m_nGradeAndEvolutionType);
				Assert.Contains((string)body["material_list"], new[] { "1017", "1018" });
			}
		}

		[Fact]
		public void APotentialIsEnabledOnAGradeThreeBatter()
		{
			using (Lobby lobby = new Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/m_pGrid0/3/3");
					lobby.Tap("TeamManagerment(Clone)/btnCardPoten");
					lobby.Tap("m_PotenButton0");
					lobby.Tap("m_Poten_YesType0");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_POTENTIALENABLE);
					// The gauge runs to the result; its button then closes the box on the card's tab.
					Assert.True(Player.RunUntil(() => GameObject.Find("m_Poten_YesType1") != null));
					Assert.NotNull(GameObject.Find("m_SubCardUpgradePopup/m_Success"));
					lobby.Tap("m_Poten_YesType1");
				});
				Assert.Equal(1004L, (long)body["account_player_idx"]);
				// The card's potentials by the potential table, the first one now on.
				Assert.Equal("Power", Label("m_PotenName0"));
				Assert.Equal("[00FF00](+3)", Label("m_PotenState0"));
				Assert.Equal(1, PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[3].potential_select);
			}
		}

		[Fact]
		public void ThreeCardsTappedIntoTheMixComposeAndLeaveTheirSlots()
		{
			using (Lobby lobby = new Lobby())
			{
				LitJson.JsonData body = null;
				int nBefore = 0;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnCompose");
					nBefore = PlayerData.GetInstance().m_stHavePlayer.count;
					lobby.Tap("m_BatterDraggable/Grid/0");
					lobby.Tap("m_BatterDraggable/Grid/1");
					lobby.Tap("m_BatterDraggable/Grid/2");
					lobby.Tap("btnCardMix");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
					Player.RunUntil(() => !Player.Locked, 5f);
					StartupScene.Frames(3);
				});
				Assert.Equal(3, ((string)body["material_list"]).Split('|').Length);
				// Three used, one made (the reply's new card).
				Assert.Equal(nBefore - 2, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.Equal(200002, PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex(1030, 0).idx);
				Assert.All(Net_Data.GetInstance().m_stMixCardInfo, slot => Assert.Null(slot.card));
				Assert.Equal(TeamData.GetInstance().m_HaveList[0].Count.ToString(), Label("m_BatterNum"));
			}
		}

		[Fact]
		public void AnItemCellOpensItsItem()
		{
			using (Lobby lobby = new Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnItem");
					lobby.Tap("m_Scroll0/Grid/0/m_SlotBack1/1");
				});
				// The second item of the account (use item 161), under its slot.
				Assert.Equal("[ff6600]Item 161", Label("m_InboxText0"));
			}
		}

		[Fact]
		public void TheBookCountsTheOwnedCardsOfATeamsSeason()
		{
			using (Lobby lobby = new Lobby())
			{
				Player.NoExceptions(() => lobby.Tap("MainLobbyPage(Clone)/btnBook"));
				Assert.Equal(eMANU.BOOKPAGE, ViewManager.GetInstance().m_eViewMode);
				// The team tab is drawn on its season and team: 2013's card of team 1 (200018), not owned, in the tab's first row.
				Assert.Equal("(0/1)", Label("m_BookSelect3"));
				Assert.NotNull(GameObject.Find("clip_0000"));
				// Team 2 of 2014: the account owns its five batters (200003 and four more) and its pitcher (100002).
				PlayerData.GetInstance().SetCollectionSort(2014, 2);
				Assert.Equal(6, PlayerData.GetInstance().GetCollection().Count);
				Assert.Equal(6, PlayerData.GetInstance().m_nCollectionHaveCount);
			}
		}
	}
}
