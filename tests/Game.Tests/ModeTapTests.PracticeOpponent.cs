using System.Linq;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The lobby's season battle when no rival is on the battle server: the practice opponent.
	public partial class ModeTapTests
	{
		[Fact]
		public void WithNoOneToPairTheSeasonPagePlaysThePracticeOpponentWhosePitchASwingAtTheMiddleTimingMeets()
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
						Assert.Equal(3, (int)Sent(server, "game/pvpstart")["game_mode"]);

						// The PvP match, the player away and batting first against the opponent's pitches: his hit zone on
						// the pitch, a swing pressed as many frames short of the PvP window's middle timing as the swing takes
						// to reach its contact (a swing judged tells how many) meets the ball.
						Assert.True(Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 30f));
						GameManager.MatchManager mm = GameManager.MatchManager.GetInstance();
						float frames = 9f;
						for (int swing = 0; mm.GetState() != EnumList.MATCH_STATE.HIT; swing++)
						{
							Assert.True(swing < 3);
							Assert.True(Player.RunUntil(() => mm.GetState() == EnumList.MATCH_STATE.PITCHING && baseBallManager.CPITCHER().m_bThrowing && baseBallManager.CBALL().m_nState == BALL_TYPE.PITCHING, 30f));
							BatterCtrl batter = baseBallManager.CBATTER();
							Transform zone = mm.s_strikezone.m_BallZone.transform;
							zone.localPosition = new Vector3(baseBallManager.CBALL().distance.x, baseBallManager.CBALL().distance.y, zone.localPosition.z);
							float z = baseBallManager.CBALL().transform.position.z, step = 0f;
							Assert.True(Player.RunUntil(() => {
								float now = baseBallManager.CBALL().transform.position.z, at = now - frames * (z - now);
								step = z - now;
								z = now;
								return at >= batter.batting_timing_slow && at <= batter.batting_timing_middle;
							}));
							float pressed = z, judged = z;
							bool swung = false;
							UnityPlayer.Commands.Run("send GUIManager SwingBtnPress");
							Assert.True(Player.RunUntil(() => {
								swung |= batter.m_bBattingEvent;
								judged = baseBallManager.CBALL().transform.position.z;
								return swung && !batter.m_bBattingEvent;
							}));
							frames = (pressed - judged) / step;
							Assert.True(Player.RunUntil(() => mm.GetState() != EnumList.MATCH_STATE.PITCHING));
						}
						Assert.Equal(EnumList.TIMING_TYPE.MIDDLE, baseBallManager.CBATTER().m_nTimingType);
					});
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
