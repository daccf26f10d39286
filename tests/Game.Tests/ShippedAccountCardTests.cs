using System.Linq;
using Data_Base;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The card jobs on the server stand-in's account as it ships (fifteen different players in the
	/// line-up, the card battle's trio owned but not in its slots), from the lobby by taps.
	/// </summary>
	public class ShippedAccountCardTests
	{
		static string Label(string path)
		{
			GameObject go = GameObject.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		/// <summary>The lobby's card battle button, the ranking's ready button and the room's set-effect mark: the trio popup.</summary>
		static void OpenTrioPopup(CardTapTests.Lobby lobby)
		{
			lobby.Tap("MainLobbyPage(Clone)/btnInnerBattleSingle");
			Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage/m_ReadyBtn") != null && !Player.Locked, 10f), "no ranking page");
			lobby.Tap("RankingPage/m_ReadyBtn");
			Assert.True(Player.RunUntil(() => GameObject.Find("m_vs_panel") != null && !Player.Locked, 10f), "no card battle room");
			StartupScene.Frames(3);
			Assert.Null(GameObject.Find("m_vs_panel/m_trio_popup"));
			lobby.Tap("m_vs_panel/" + new[] { "m_vs_panel/m_trioeff0", "m_vs_panel/m_trioeff1" }.Select(GameObject.Find).First(go => go != null).name);
		}

		/// <summary>The trio row's move and its confirm's yes; the body of the request it sends, once answered.</summary>
		static LitJson.JsonData MoveTrio(CardTapTests.Lobby lobby)
		{
			lobby.Tap("m_trio_popup/m_ItemDraggablePanel2/Grid/0/m_enabled_sprite");
			UILabel desc = Object.FindObjectsOfType<UILabel>().FirstOrDefault(label => label.text == "Menu_PopupDeckItem_text3");
			Assert.NotNull(desc);
			lobby.Tap(desc.transform.parent.name + "/btn_yes");
			LitJson.JsonData body = lobby.Sent(EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE);
			Player.RunUntil(() => !Player.Locked, 5f);
			StartupScene.Frames(3);
			return body;
		}

		[Fact]
		public void TheShippedTrioMovesIntoItsSlotsAndTheLineUpIsRedrawn()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Menu_PopupDeckItem row = null;
				Player.NoExceptions(() => {
					OpenTrioPopup(lobby);
					row = GameObject.Find("m_trio_popup/m_ItemDraggablePanel2/Grid/0").GetComponent<Menu_PopupDeckItem>();
					// Owned, its first card already in place: it can be moved in.
					Assert.Equal("Set 1", row.m_deck_name.text);
					Assert.Equal("battle_room_sf_btn4", row.m_enabled_sprite.spriteName);
					body = MoveTrio(lobby);
				});
				// The first card stays, the second and third come up from the fourth and third slots.
				Assert.StartsWith("1001/0=1|1003/1=3|1004/2=4|1002/3=2|", (string)body["batter_line_up"]);
				Assert.Equal(1, (int)body["line_up_scene"]);
				TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();
				Assert.Equal(new[] { 200001, 200002, 200003 }, team.m_tblBI.Take(3).Select(b => b.Index).ToArray());
				row = GameObject.Find("m_trio_popup/m_ItemDraggablePanel2/Grid/0").GetComponent<Menu_PopupDeckItem>();
				Assert.Equal("battle_room_sf_btn1", row.m_enabled_sprite.spriteName);
				// The popup's close button.
				Player.NoExceptions(() => lobby.Tap("m_trio_popup/btn_close"));
				Assert.Null(GameObject.Find("m_vs_panel/m_trio_popup"));
			}
		}

		[Fact]
		public void ATrioCardBroughtUpFromTheOwnedCardsPlaysTheFieldPositionOfTheStarterItReplaces()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					// The line-up's first baseman (1003, the trio's second card) swapped for the owned one (1019).
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/m_pGrid0/2/2");
					lobby.Tap("TeamManagerment(Clone)/m_pGrid0/2/2");
					lobby.Tap("TeamManagerment(Clone)/m_Draggable0/Grid/100");
					lobby.Tap("TeamManagerment(Clone)/m_Draggable0/Grid/100");
					lobby.Sent(EnumList.eWEBCOMM.GAME_LINEUPCHANGE);
					Player.RunUntil(() => !Player.Locked, 5f);
					StartupScene.Frames(3);
					lobby.Tap("Frame_Top/btnReturn");
					OpenTrioPopup(lobby);
					body = MoveTrio(lobby);
				});
				// 1003 comes back for the first baseman (1019, out) and plays first base in its slot.
				Assert.Equal("1019/-1=3", (string)body["batter_out"]);
				Assert.Contains("|1003/1=3|", (string)body["batter_line_up"]);
			}
		}

		[Fact]
		public void TheSelectPopupsCloseButtonClosesItWithTheUpgradeItOpened()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					CardTapTests.OpenUpgrade(lobby, "btnLevelUp");
					Assert.NotNull(Object.FindObjectOfType<CardEnchantPopup>());
					lobby.Tap(Object.FindObjectOfType<SelectPlayerPopup>().name + "/btnClose");
					StartupScene.Frames(2);
				});
				Assert.Null(Object.FindObjectOfType<SelectPlayerPopup>());
				Assert.Null(Object.FindObjectOfType<CardEnchantPopup>());
			}
		}

		[Fact]
		public void ACoachsLeadershipShowsItsResultAndTheCardsTabLightsIt()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/2.tab");
					lobby.Tap("TeamManagerment(Clone)/m_pGrid4/0/0");
					lobby.Tap("TeamManagerment(Clone)/btnCardPoten");
					lobby.Tap("m_PotenButton0");
					lobby.Tap("m_Poten_YesType0");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_LEADERSHIPENABLE);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_Poten_YesType1") != null));
					Assert.NotNull(GameObject.Find("m_SubCardUpgradePopup/m_Success"));
					lobby.Tap("m_Poten_YesType1");
				});
				// The coach's leadership request, not a player's potential one.
				Assert.Equal(1201L, (long)body["account_player_idx"]);
				Assert.DoesNotContain(lobby.Server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_POTENTIALENABLE));
				// The coach's first leadership (the reply's [1, 0, 0]) now on.
				Assert.Equal("Control", Label("m_PotenName0"));
				Assert.Equal("[00FF00](+3)", Label("m_PotenState0"));
				Assert.Equal("(+3)", Label("m_PotenState1"));
				Assert.True(PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[0].leadership_enable[0]);
			}
		}
	}
}
