using GameManager;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Runs in a played match from the hit ball table's extra-base hits.
	/// </summary>
	public class ExtraBaseHitTests
	{
		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		[Fact]
		public void ADoubleDownTheLineScoresTheRunnerFromSecond()
		{
			// With auto on and a runner on second, the hit ball table's two-base hit down the right-field line: the
			// ball lands past the right fielder by the line, the runner comes home and the batter takes second.
			// (The fielders' play has its dice: of up to ten such doubles, one brings him home with the batter on
			// second.)
			BaseRunnerTests.PlayInAutoWithBall(11, () => {
				bool scored = false;
				for (int n = 0; n < 10 && !scored; n++)
				{
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 900f));
					// (only him on base: a run is his)
					BaseRunnerTests.OnlyRunnerOn(2);
					int team = MM.Match_Get_AttTeamType();
					int runs = MM.Match_Get_Score(team, MatchManager.INNING_SLOT);
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
					int batter = baseBallManager.CRUNNER(0).m_data.m_idx;
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
					scored = MM.Match_Get_Score(team, MatchManager.INNING_SLOT) > runs && baseBallManager.CRUNNER(2).m_data.m_idx == batter;
				}
				Assert.True(scored);
			});
		}

		[Fact]
		public void ADeepFlyCaughtInCentreScoresTheRunnerFromThirdOnTheTagUp()
		{
			// With auto on and a runner on third before two outs, the hit ball table's deep fly out to centre: the
			// centre fielder catches it by the fence, the runner tags up and comes home before the throw. (Of up to
			// ten such flies, one brings him home.)
			BaseRunnerTests.PlayInAutoWithBall(38, () => {
				bool scored = false;
				for (int n = 0; n < 10 && !scored; n++)
				{
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA && MM.GetOutCount() < 2, 900f));
					BaseRunnerTests.OnlyRunnerOn(3);
					int team = MM.Match_Get_AttTeamType();
					int runs = MM.Match_Get_Score(team, MatchManager.INNING_SLOT);
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
					// (the pitches before the ball in play may have changed the outs)
					int outs = MM.GetOutCount();
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
					scored = outs < 2 && MM.m_bFlyOut && MM.Match_Get_Score(team, MatchManager.INNING_SLOT) > runs;
				}
				Assert.True(scored);
			});
		}
	}
}
