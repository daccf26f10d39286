using System;
using GameManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A ball in play in the match, as the scene plays it on its own: its flight, the fielders who
	/// chase it and the judgement of the play.
	/// </summary>
	public class BallInPlayTests
	{
		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false, false)
			{
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		/// <summary>
		/// The auto button hands the batting to the AI, the ball's own pick of a kind of hit set to the given one of the hit
		/// ball table; each ball put in play (up to five) goes to the play's check until it holds.
		/// </summary>
		static void AutoGame(int nBallType, Func<BallCtrl, bool> play)
		{
			using (new Scene())
			{
				BallCtrl ball = baseBallManager.CBALL();
				try
				{
					Player.NoExceptions(() => {
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
						UnityPlayer.Commands.Run("send menu5 OnClick");
						ball.m_BallDebug = true;
						ball.m_debugballtype = nBallType;
						bool held = false;
						for (int n = 0; n < 5 && !held; n++)
						{
							Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
							held = play(ball);
						}
						Assert.True(held);
					});
				}
				finally
				{
					ball.m_BallDebug = false;
					ball.m_debugballtype = -1;
				}
			}
		}

		[Fact]
		public void AnAutoGamesLineDriveToCentreFallsForAHit()
		{
			// The hit ball table's single to centre flies a line drive the fielders reach only after
			// it bounces, so the batter-runner is judged safe on base, not out.
			AutoGame(6, ball => {
				Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
				EnumList.JUDGMENT_TYPE judgment = MM.matchInfo.judgment;
				return (judgment == EnumList.JUDGMENT_TYPE.BOUND || judgment == EnumList.JUDGMENT_TYPE.SAFE)
					&& ball.m_Ball.m_bBound && !baseBallManager.CRUNNER(0).m_data.m_bOut;
			});
		}

		[Fact]
		public void AnAutoGamesHomeRunScoresTheBatterAfterHisTrotAroundTheBases()
		{
			// A home run is a dead ball, but the play lasts until the batter (and any runner) has
			// run round to home: each scores, and the batter is recorded as having come home.
			AutoGame(2, ball => {
				int team = MM.Match_Get_AttTeamType();
				int runs = MM.Match_Get_Score(team, MatchManager.INNING_SLOT);
				Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
				if (MM.matchInfo.judgment != EnumList.JUDGMENT_TYPE.HOMERUN)
					return false;
				Assert.True(MM.Match_Get_Score(team, MatchManager.INNING_SLOT) > runs);
				return true;
			});
		}
	}
}
