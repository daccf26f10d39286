using System.Linq;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The lobby's season battle when no rival is on the battle server: the practice opponent.
	public partial class ModeTests3
	{
		[Fact]
		public void WithNoOneToPairTheSeasonPagePlaysThePracticeOpponentAndStartsTheMatch()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				// The title's parameter table the page's innings reward reads.
				Data_Base.Database.GetInstance().DB_Load_DBInfoParameter();
				CNetworkManager net = CNetworkManager.GetInstance();
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnModeVS");
						Player.Tap("btnInnerNormalVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_MatchButton") != null && !Player.Locked, 6f));
						// (the page's own requests answered: the league's info lands on the page, not in the match)
						Player.Answered();
						StartupScene.Frames(2);
						Player.Tap("SeasonBattleModePage(Clone)/m_MatchButton");
						battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER);
						// The page's wait runs out: the practice opponent is made and readied, the player readies too.
						Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/pvpstart"), 30f));
					});
					Assert.Equal(3, (int)Sent(server, "game/pvpstart")["game_mode"]);
				}
				finally
				{
					net.DisconnectAll();
					net.m_BattleJoin.Initialize();
					net.Init_GameKey();
					Network.CPacketProcessFunction.GetInstance().m_bDemyData = false;
				}
			}
		}
	}
}
