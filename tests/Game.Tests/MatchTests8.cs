using GameManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Runs in a played match: a hit with runners on brings them home.
	/// </summary>
	public class MatchTests8
	{
		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false, false)
			{
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		[Fact]
		public void ASingleToCentreScoresTheRunnerFromSecond()
		{
			// With auto on and a runner on second, the hit ball table's single to centre: the runner takes
			// third and goes on home, and the centre fielder, whose throw home can't beat him, throws where
			// it can, so the runner isn't turned back at third and the run counts.
			using (new Scene())
			{
				BallCtrl ball = baseBallManager.CBALL();
				try
				{
					Player.NoExceptions(() => {
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
						UnityPlayer.Commands.Run("send menu5 OnClick");
						RunnerCtrl second = baseBallManager.CRUNNER(2);
						second.Runner_Set(8, EnumList.RUNNER_STATE.WAIT_LEAD, -1, 0, 0, 0);
						second.Set_Obj(2, -1, false);
						ball.m_BallDebug = true;
						ball.m_debugballtype = 6;
						int team = MM.Match_Get_AttTeamType();
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
						Assert.Equal(EnumList.JUDGMENT_TYPE.BOUND, MM.matchInfo.judgment);
						Assert.Equal(1, MM.Match_Get_Score(team, MatchManager.INNING_SLOT));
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
