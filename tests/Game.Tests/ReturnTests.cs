/*
 * Each test opens a page from the lobby by taps, then leaves it by the top frame's return or by
 * the page's own return or close button. Back is the shared way out: it taps the button, lets
 * replies be handled and three frames pass, then asserts the lobby view mode and the lobby page.
 * Tests check the view mode or page the open step gives before calling Back, and after it that the
 * page is gone.
 */
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The pages the lobby's buttons open, left by taps: the top frame's return or the page's own
	/// return button brings the player back to the lobby.
	/// </summary>
	public class ReturnTests
	{
		/// <summary>
		/// Taps the exit button, processes replies, waits three frames, then checks that the view
		/// mode is LOBBY and the lobby page exists.
		/// </summary>
		static void Back(CardTapTests.Lobby lobby, string button)
		{
			Player.NoExceptions(() => {
				lobby.Tap(button);
				Player.Answered();
				StartupScene.Frames(3);
			});
			Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);
			Assert.NotNull(GameObject.Find("MainLobbyPage(Clone)"));
		}

		[Fact]
		public void TheClubHouseReturnsToTheLobbyByTheTopFramesReturn()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/ClubButton");
					lobby.Sent(EnumList.eWEBCOMM.CLUB_INFO);
					Assert.True(Player.RunUntil(() => GameObject.Find("ClubHouse(Clone)") != null && !Player.Locked, 5f));
				});
				// The club house sets its own view mode, so the later return to LOBBY is a real
				// change.
				Assert.Equal(eMANU.CLUBHOUSE, ViewManager.GetInstance().m_eViewMode);
				Back(lobby, "Frame_Top/btnReturn");
				Assert.Null(GameObject.Find("ClubHouse(Clone)"));
			}
		}

		[Fact]
		public void TheClubListClosesToTheLobby()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// (a player in no club: the club button opens the club list)
				lobby.Server.Answer(EnumList.eWEBCOMM.CLUB_INFO, "\"make_user_grade\":0,\"make_money_type\":0,\"make_money\":100,\"is_join\":0,\"club_list\":[],\"join_list\":[]");
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/ClubButton");
					Assert.True(Player.RunUntil(() => GameObject.Find("CreateClubPage(Clone)/btnClose") != null && !Player.Locked, 5f));
				});
				Back(lobby, "CreateClubPage(Clone)/btnClose");
				Assert.Null(GameObject.Find("CreateClubPage(Clone)"));
			}
		}

		[Fact]
		public void TheRecordRanksReturnButtonLeavesThem()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
				BoastAndRankTests.ToTheRecordRanks(lobby, () => {
					Back(lobby, "RecordRank(Clone)/btnReturn");
					Assert.Null(GameObject.Find("RecordRank(Clone)"));
				});
		}

		[Fact]
		public void TheSingleSeasonsReturnButtonLeavesIt()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalSingle");
					Assert.True(Player.RunUntil(() => GameObject.Find("SingleModePage(Clone)/btnReturn") != null && !Player.Locked, 5f));
				});
				Back(lobby, "SingleModePage(Clone)/btnReturn");
				Assert.Null(GameObject.Find("SingleModePage(Clone)"));
			}
		}

		[Fact]
		public void TheRankingPageReturnsByTheTopFramesReturn()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerBattleSingle");
					Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage(Clone)") != null && !Player.Locked, 5f));
				});
				Back(lobby, "Frame_Top/btnReturn");
				// The ranking page can outlast Back's three frames, so its removal is waited for
				// up to 2 s.
				Assert.True(Player.RunUntil(() => GameObject.Find("RankingPage(Clone)") == null, 2f));
			}
		}

		[Fact]
		public void TheBattleSeasonReturnsByTheTopFramesReturn()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeVS");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalVS");
					Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)") != null && !Player.Locked, 5f));
				});
				Assert.Equal(eMANU.NEW_SEASON_BATTLE, ViewManager.GetInstance().m_eViewMode);
				Back(lobby, "Frame_Top/btnReturn");
				Assert.Null(GameObject.Find("SeasonBattleModePage(Clone)"));
			}
		}

		[Fact]
		public void TheModeSelectPageOpensFromTheLobbyAndReturnsByTheTopFramesReturn()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// The right mode button sets MODESELECT2 and the left one MODESELECT1; both open
				// the same mode select page, which must be gone after the second return.
				Player.NoExceptions(() => lobby.Tap("MainLobbyPage(Clone)/btnRightMode"));
				Assert.Equal(eMANU.MODESELECT2, ViewManager.GetInstance().m_eViewMode);
				Assert.NotNull(GameObject.Find("ModeSelectPage(Clone)"));
				Back(lobby, "Frame_Top/btnReturn");
				Player.NoExceptions(() => lobby.Tap("MainLobbyPage(Clone)/btnLeftMode"));
				Assert.Equal(eMANU.MODESELECT1, ViewManager.GetInstance().m_eViewMode);
				Back(lobby, "Frame_Top/btnReturn");
				Assert.Null(GameObject.Find("ModeSelectPage(Clone)"));
			}
		}
	}
}
