using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The team page's buttons (lock, card info, mix formula, order and position change, auto
	/// line-up, set deck and legend info, mix and item) and the card mix page's tabs, auto add and
	/// item boxes, by taps from the lobby on the server stand-in's account.
	/// </summary>
	public class CardTests5
	{
		const string Team = "TeamManagerment(Clone)/";

		static string Label(string path)
		{
			GameObject go = GameObject.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		/// <summary>The lobby's team button: the team page.</summary>
		static void OpenTeam(CardTests3.Lobby lobby)
		{
			lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
			Assert.NotNull(GameObject.Find("TeamManagerment(Clone)"));
		}

		[Fact]
		public void TheLockButtonLocksTheSelectedCardAndASecondTapUnlocksIt()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				LitJson.JsonData locked = null, unlocked = null;
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "btnLock");
					locked = lobby.Sent(EnumList.eWEBCOMM.GAME_LOCKCARD);
					Assert.True(Player.RunUntil(() => GameObject.Find(Team + "m_pInforPopup0/lock_on") != null));
					Assert.True(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].bLockCard);
					lobby.Tap(Team + "btnLock");
					unlocked = lobby.Sent(EnumList.eWEBCOMM.GAME_LOCKCARD);
					Assert.True(Player.RunUntil(() => GameObject.Find(Team + "m_pInforPopup0/lock_on") == null));
				});
				Assert.Equal(1001L, (long)locked["account_player_idx"]);
				Assert.Equal(1, (int)locked["lock"]);
				Assert.Equal(0, (int)unlocked["lock"]);
				Assert.False(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].bLockCard);
			}
		}

		[Fact]
		public void TheOrderButtonSwapsTwoBattersSlotsAndThePositionButtonTheirFieldPositions()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				LitJson.JsonData order = null, position = null;
				Player.NoExceptions(() => {
					OpenTeam(lobby);
					// The first batter picked twice (held), the second once, then the order button.
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "m_pGrid0/1/1");
					lobby.Tap(Team + "btnPosChange");
					order = lobby.Sent(EnumList.eWEBCOMM.GAME_LINEUPCHANGE);
					Player.RunUntil(() => !Player.Locked && !Net_Data.GetInstance().m_bCard_Change_Flag, 5f);
					StartupScene.Frames(3);
					int sent = lobby.Server.Requests.Count;
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "m_pGrid0/0/0");
					lobby.Tap(Team + "m_pGrid0/1/1");
					lobby.Tap(Team + "btnSPosChange");
					Assert.True(Player.RunUntil(() => lobby.Server.Requests.Skip(sent).Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_LINEUPCHANGE))));
					position = lobby.Sent(EnumList.eWEBCOMM.GAME_LINEUPCHANGE);
					Player.RunUntil(() => !Player.Locked && !Net_Data.GetInstance().m_bCard_Change_Flag, 5f);
				});
				// The catcher (1001) and the second batter (1002) trade slots, each keeping its position.
				Assert.Equal(1001L, (long)order["account_player_idx1"]);
				Assert.Equal(1, (int)order["line_up_slot1"]);
				Assert.Equal(1002L, (long)order["account_player_idx2"]);
				Assert.Equal(0, (int)order["line_up_slot2"]);
				// Then the two keep their slots and trade field positions.
				Assert.Equal(1002L, (long)position["account_player_idx1"]);
				Assert.Equal(0, (int)position["line_up_slot1"]);
				Assert.Equal((int)order["position1"], (int)position["position1"]);
				Assert.Equal(1001L, (long)position["account_player_idx2"]);
				Assert.Equal(1, (int)position["line_up_slot2"]);
				Assert.Equal((int)order["position2"], (int)position["position2"]);
				Assert.Equal((int)order["position1"], PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].currentPosition);
			}
		}
	}
}
