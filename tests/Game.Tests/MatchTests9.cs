using Data_Base;
using GameManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Runners in a played match: a fly ball caught with a runner on first and fewer than two outs.
	/// </summary>
	public class MatchTests9
	{
		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false, false)
			{
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		[Fact]
		public void AFlyCaughtLeavesTheRunnerOnFirst()
		{
			// With auto on and a runner on first before two outs, the hit ball table's fly to centre, caught: the
			// runner holds at first (he is not forced while the ball is in the air), so he is not doubled off
			// and is still on first for the next batter. (Three such catches in a row.)
			using (new Scene())
			{
				BallCtrl ball = baseBallManager.CBALL();
				try
				{
					Player.NoExceptions(() => {
						UnityPlayer.Commands.Run("send menu5 OnClick");
						// (the auto button toggles: a match that began in auto is turned back on)
						if (!MM.matchInfo.m_bAutoPlay)
							UnityPlayer.Commands.Run("send menu5 OnClick");
						Assert.True(MM.matchInfo.m_bAutoPlay);
						ball.m_BallDebug = true;
						ball.m_debugballtype = 38;
						for (int n = 0; n < 3; )
						{
							Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA && MM.GetOutCount() < 2, 900f));
							// (only him on base)
							baseBallManager.CRUNNER(2).Runner_delete();
							baseBallManager.CRUNNER(3).Runner_delete();
							RunnerCtrl first = baseBallManager.CRUNNER(1);
							if (first.m_data.m_idx == -1)
							{
								first.Runner_Set(8, EnumList.RUNNER_STATE.WAIT_LEAD, -1, 0, 0, 0);
								first.Set_Obj(1, -1, false);
							}
							Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
							// (the pitches before the ball in play may have changed the outs or the bases)
							int outs = MM.GetOutCount();
							int idx = first.m_data.m_idx;
							Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
							if (!MM.m_bFlyOut || outs >= 2 || idx == -1)
								continue;
							Assert.Equal(outs + 1, MM.GetOutCount());
							Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 60f));
							Assert.Equal(idx, baseBallManager.CRUNNER(1).m_data.m_idx);
							n++;
						}
					});
				}
				finally
				{
					ball.m_BallDebug = false;
					ball.m_debugballtype = -1;
				}
			}
		}
	}
}
