using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using GameManager;
using Network;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The season PvP match's pitch that the rival hit: on the pitching side it reaches the catcher's trigger as a hit.
	public partial class ModeTapTests
	{
		[Fact]
		public void APitchTheRivalHitReachesTheCatchersTriggerAsAHitNotACatch()
		{
			RivalHitsOurPitch(new RelayData[0], mm => {
				Assert.True(Tcp.RunUntil(() => mm.GetState() == EnumList.MATCH_STATE.HIT || mm.GetState() == EnumList.MATCH_STATE.CATCH));
				// At the catcher it is the rival's hit, as on his side: no strike is counted. Its fielders catch by his roll,
				// and the ball flies from where his batter met it.
				Assert.Equal(EnumList.MATCH_STATE.HIT, mm.GetState());
				Assert.Equal(5, mm.GetStrike() + mm.GetBall());
				Assert.Equal(37, baseBallManager.CDEFENDAI().m_DivingJump_rand);
				BatterCtrl batter = baseBallManager.CBATTER();
				Assert.Equal(batter.m_hittingStart[batter.m_nHand].position + new Vector3(0, 0, 0.21f), baseBallManager.CBALL().m_Ball.vStartPos);
			});
		}

		[Fact]
		public void TheRivalsRunnerArrivingSafeJudgesNothingOnThePitchingSide()
		{
			// His batter ran to first and reached it safe, which judges nothing on his side.
			RivalHitsOurPitch(new[] { BatterArrival(0) }, mm => {
				Assert.True(Tcp.RunUntil(() => mm.GetState() == EnumList.MATCH_STATE.HIT));
				StartupScene.Frames(3);
				Assert.NotEqual(EnumList.JUDGMENT_TYPE.SAFE, mm.matchInfo.judgment);
			});
		}

		/// <summary>
		/// A season PvP match in which the client pitches: the pitch is held short of the plate, and the rival's
		/// swing that hit it as it ended (the hit's power and angles, his roll 37) comes with the relays after it, then the check runs.
		/// </summary>
		static void RivalHitsOurPitch(RelayData[] after, System.Action<MatchManager> check, float fPower = 60f, float fAngleX = 20f, float fAngleY = 10f)
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				List<Socket> rival = new List<Socket>();
				try
				{
					Player.NoExceptions(() => {
						SeasonMatch(server, battle, rival);
						Assert.True(Player.RunUntil(() => GameObject.Find("ui_selPitchingPoint") != null, 15f));
						UnityPlayer.Commands.Run("send ui_selPitchingPoint SelPointOnRelease");
						UnityPlayer.Commands.Run("send GUIManager ArsenalOnPress1");
						StartupScene.Frames(3);
						UnityPlayer.Commands.Run("send GUIManager ArsenalOnRelease1");
						BallCtrl ball = baseBallManager.CBALL();
						Assert.True(Player.RunUntil(() => ball.pitchingTween != null && ball.pitchingTween.state == GoTweenState.Paused, 10f));
						RelayData batting = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_BATTER_BATTING);
						batting.SetInt32(0);
						batting.SetFloat(ball.pitchingTween.duration);
						batting.SetInt32((int)EnumList.TIMING_TYPE.MIDDLE);
						batting.SetInt32(9);
						batting.SetUInt8(0);
						batting.SetUInt8(1);
						batting.SetFloat(fPower);
						batting.SetFloat(fAngleX);
						batting.SetFloat(fAngleY);
						batting.SetInt32(37);
						rival[1].Send(after.Aggregate(RelayFrom(batting), (bytes, relay) => bytes.Concat(RelayFrom(relay)).ToArray()));
						check(MatchManager.GetInstance());
					});
				}
				finally
				{
					LeaveBattle(rival);
				}
			}
		}
	}
}
