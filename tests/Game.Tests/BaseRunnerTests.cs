using Data_Base;
using GameManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Runs in a played match: a hit with runners on brings them home, a caught fly leaves the runner on his base and
	/// a throw home after it ends the play; the pitchers the match holds on its bench.
	/// </summary>
	public class BaseRunnerTests
	{
		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false, false)
			{
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		/// <summary>My team at home with a league team's ten pitchers: five starters (slots 0-4) and the bullpen (5-9).</summary>
		sealed class LeagueScene : MatchScene
		{
			public LeagueScene() : base(9, true)
			{
				TeamInfo team = PlayerData.GetInstance().m_LeagueTeam[0];
				for (int i = 2; i < TeamInfo.PITCHER_MAX; i++)
					team.SetPitcher(i, PlayerData.GetInstance().GetPitcherByIndex(100001 + i % 2));
				MM.GameSet(EnumList.MATCH_TYPE.EXERCISE_GAME, EnumList.MATCH_SUBTYPE.NONE);
				MM.BasicInit();
				m_Manager.gameObject.SetActive(true);
			}
		}

		[Fact]
		public void TheMenuBarsPlayerChangeOnDefenceListsTheBullpen()
		{
			// On defence the menu bar's player change is the pitcher change: its cards are the bullpen's five
			// relievers (the other starters of the rotation rest), as many as the popup holds.
			using (new LeagueScene())
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA && !MM.Match_isMyAttack(), 30f));
					Assert.Equal(new[] { 5, 6, 7, 8, 9 }, MM.Match_Get_Order(0).PitcherBenchSlot[0..MM.Match_Get_Order(0).PitcherBenchCount]);
					Player.Tap("menu1");
					Assert.NotNull(GameObject.Find("PitcherChangePop(Clone)"));
					Player.Tap("PitcherChangePop(Clone)/closeBtn");
				});
			}
		}

		/// <summary>
		/// The live match with auto on and the hit ball table's row nBallType for every ball in play; the play runs,
		/// and the ball is put back after it.
		/// </summary>
		internal static void PlayInAutoWithBall(int nBallType, System.Action play)
		{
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
						ball.m_debugballtype = nBallType;
						play();
					});
				}
				finally
				{
					ball.m_BallDebug = false;
					ball.m_debugballtype = -1;
				}
			}
		}

		/// <summary>At the next pitch, only a runner on the base (one put there if none).</summary>
		internal static RunnerCtrl OnlyRunnerOn(int nBase)
		{
			for (int b = 1; b <= 3; b++)
				if (b != nBase)
					baseBallManager.CRUNNER(b).Runner_delete();
			return RunnerOn(nBase, 8);
		}

		/// <summary>A runner on the base: the one there, or the batter of the lineup's slot nIdx put there.</summary>
		static RunnerCtrl RunnerOn(int nBase, int nIdx)
		{
			RunnerCtrl runner = baseBallManager.CRUNNER(nBase);
			if (runner.m_data.m_idx == -1)
			{
				runner.Runner_Set(nIdx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, 0, 0, 0);
				runner.Set_Obj(nBase, -1, false);
			}
			return runner;
		}

		[Fact]
		public void ASingleToCentreScoresTheRunnerFromSecond()
		{
			// With auto on and a runner on second, the hit ball table's single to centre: the runner takes
			// third and goes on home, and the centre fielder, whose throw home can't beat him, throws where
			// it can, so the runner isn't turned back at third and the run counts. (The fielders' play has
			// its dice: of up to ten such singles, one brings him home.)
			PlayInAutoWithBall(6, () => {
				bool scored = false;
				for (int n = 0; n < 10 && !scored; n++)
				{
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 900f));
					// (only him on base: a run is his)
					OnlyRunnerOn(2);
					int team = MM.Match_Get_AttTeamType();
					int runs = MM.Match_Get_Score(team, MatchManager.INNING_SLOT);
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
					scored = MM.Match_Get_Score(team, MatchManager.INNING_SLOT) > runs;
				}
				Assert.True(scored);
			});
		}

		[Fact]
		public void AFlyCaughtLeavesTheRunnerOnFirst()
		{
			// With auto on and a runner on first before two outs, the hit ball table's fly to centre, caught: the
			// runner holds at first (he is not forced while the ball is in the air), so he is not doubled off
			// and is still on first for the next batter. (Three such catches in a row.)
			PlayInAutoWithBall(38, () => {
				for (int n = 0; n < 3; )
				{
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA && MM.GetOutCount() < 2, 900f));
					// (only him on base)
					RunnerCtrl first = OnlyRunnerOn(1);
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

		[Fact]
		public void AThrowHomeAfterACaughtFlyEndsThePlay()
		{
			// The liner to centre, caught, with the bases loaded before two outs: the runners go back to their
			// bases, the centre fielder throws home, the catcher (not the thrower) takes the throw and the play ends
			// (three such catches).
			PlayInAutoWithBall(6, () => {
				for (int n = 0; n < 3; )
				{
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA && MM.GetOutCount() < 2, 900f));
					for (int b = 1; b <= 3; b++)
						RunnerOn(b, 5 + b);
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
					if (MM.m_bFlyOut)
						n++;
				}
			});
		}
	}
}
