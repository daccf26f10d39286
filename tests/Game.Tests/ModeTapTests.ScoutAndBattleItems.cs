using System.Collections.Generic;
using System.Net.Sockets;
using Director;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop's scout tab on its first visit, and the home-run battle page's shop: its items sent with the match's start.</summary>
	public partial class ModeTapTests
	{
		[Fact]
		public void TheShopsScoutTabShowsItsReportButtonOnTheFirstVisit()
		{
			// (no scout list read yet this session)
			Net_Data.GetInstance().m_nScoutActive = 0;
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnShop");
					Player.TapFor(lobby.Server, "m_OpenButton0", "game/playerlist");
				});
				// The reply's scout on (scout_active 1): the report button next to today's scout.
				Assert.NotNull(GameObject.Find("NewShopPage(Clone)/m_ScoutOpen0/ScoutReportBtn"));
				Assert.Null(GameObject.Find("NewShopPage(Clone)/m_ScoutOpen1"));
			}
		}

		[Fact]
		public void TheItemsPickedOnTheHomerunBattlePageAreSentWithItsStart()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				List<Socket> rival = new List<Socket>();
				try
				{
					Player.NoExceptions(() => {
						// The page's first two items, then the match.
						PairAndStart(server, battle, "btnInnerHomerunVS", "HomerunBattleModePage(Clone)", "Game_HomerunBattle", rival, body => { },
							() => CNetworkManager.GetInstance().m_BattleJoin.bJoined, () => {
								Player.Tap("m_ModeShop/m_Tep0/m_ItemObj0");
								Player.Tap("m_ModeShop/m_Tep0/m_ItemObj1");
							});
					});
					Assert.Equal("1,1,0,0,0", (string)Sent(server, "game/pvpstart")["use_item"]);
				}
				finally
				{
					LeaveBattle(rival);
					Time.timeScale = 1f;
					// (no items kept picked for the next tests' battle pages)
					Util.PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.HOMERUNBATTLE, new int[5]);
					MenuDirector.GetInstance().m_nHomerunItem = new bool[5];
					Data_Base.UserInfo.GetInstance().ResetVirtualUseGuny();
				}
			}
		}
	}
}
