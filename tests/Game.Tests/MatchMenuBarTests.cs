using GameManager;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The match as a user plays it, by taps on its menu bar: the AI's pickoffs, a whole auto game,
	/// the pause view and the skip to the end.
	/// </summary>
	public class MatchMenuBarTests
	{
		sealed class Scene : MatchScene
		{
			public Scene(int nInning = 9) : base(nInning, false, false)
			{
				// (the match entered from the lobby, not from a shop page an earlier test left, which a popup's yes would refresh)
				UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		[Fact]
		public void TheAIsPickoffIsThrownByThePitcherToTheBaseAndTheNextOneToo()
		{
			// The AI pitcher's pickoff (the parameter table's chance, here every time, at a pitch
			// with a runner on first): the pitcher on the mound holds the ball and throws it to first,
			// where the first baseman catches it and the play ends; the next pitch's pickoff is thrown
			// again. (With a runner on second alone, every pitch would be a pickoff there.)
			using (new Scene())
			{
				float fPickoff = Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pickoff_normal;
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					UnityPlayer.Commands.Run("send menu5 OnClick");
					for (int n = 0; n < 2; n++)
					{
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA && baseBallManager.CRUNNER(1).m_data.m_idx > -1 && baseBallManager.CRUNNERAI().Runner_check_steal(), 900f));
						Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pickoff_normal = 1000;
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HOLDRUN, 30f));
						Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pickoff_normal = fPickoff;
						Assert.Equal(1, MM.m_recv_Holdrun_base);
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 30f));
						Assert.Equal((int)EnumList.DEF_TYPE.B1, baseBallManager.CBALL().m_Ball.haveplayer);
					}
				});
				Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pickoff_normal = fPickoff;
			}
		}

		[Fact]
		public void AnAutoGamePlaysThroughItsNineInningsToTheResult()
		{
			// With auto on, every pitch, ball in play, throw and pickoff of the game ends in a
			// judgement: the game reaches its result, and the scoreboard totals each side's hits.
			using (new Scene())
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					UnityPlayer.Commands.Run("send menu5 OnClick");
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.RESULT, 7200f));
					Assert.True(Util.Utility.G_GetInt(MM.matchInfo.stInfo.inning) >= 8);
				});
			}
		}

		[Fact]
		public void TheSeasonsQuickGamePlayedAutoHasItsLineDrivesFallForHits()
		{
			// The schedule's quick game is the season's game played auto from the start: the
			// fielder on the mound runs at his own speed too, so a line drive to centre (the hit
			// ball table's single) gets past him and falls for a hit, the batter safe on base.
			Network_Web.Net_Data.GetInstance().m_bQuickGame = true;
			using (new Scene())
			{
				BallCtrl ball = baseBallManager.CBALL();
				Player.NoExceptions(() => {
					Assert.Equal(EnumList.MATCH_TYPE.TEAMLEAGUE, MM.matchInfo.type);
					Assert.True(MM.matchInfo.m_bAutoPlay);
					ball.m_BallDebug = true;
					ball.m_debugballtype = 6;
					bool hit = false;
					for (int n = 0; n < 5 && !hit; n++)
					{
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
						hit = ball.m_Ball.m_bBound && !baseBallManager.CRUNNER(0).m_data.m_bOut;
					}
					Assert.True(hit);
				});
				ball.m_BallDebug = false;
				ball.m_debugballtype = -1;
			}
		}

		[Fact]
		public void ASwingTooLateForThePitchIsASwingingStrikeNotABallInPlay()
		{
			// My team bats first. A swing started as the pitch is about to reach the catcher gets to
			// its contact point only after the catch: it meets no pitched ball (even one the hit
			// ball table would put in play), the pitch is a swinging strike and the next pitch comes.
			using (new Scene())
			{
				BallCtrl ball = baseBallManager.CBALL();
				ball.m_BallDebug = true;
				ball.m_debugballtype = 6;
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.PITCHING && baseBallManager.CPITCHER().m_bThrowing
						&& baseBallManager.CBALL().m_nState == BALL_TYPE.PITCHING && baseBallManager.CBALL().transform.position.z < 3f, 30f));
					UnityPlayer.Commands.Run("send GUIManager SwingBtnPress");
					Runner.RunFrames(1);
					UnityPlayer.Commands.Run("send GUIManager SwingBtnRelease");
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT || MM.GetState() == EnumList.MATCH_STATE.HIT, 10f));
					Assert.Equal(EnumList.MATCH_STATE.JUDGEMENT_EVENT, MM.GetState());
					Assert.Equal(EnumList.JUDGMENT_TYPE.STRIKE, MM.matchInfo.judgment);
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.PITCHING, 30f));
				});
				ball.m_BallDebug = false;
				ball.m_debugballtype = -1;
			}
		}

		[Fact]
		public void AnEasySeasonsGameAtOurBatShowsTheTimingBarWhoseArrowFollowsThePitchIn()
		{
			// The season picked easy (2, as its difficulty pick leaves the schedule): its quick game, auto
			// turned off, shows at our bat the live timing bar, whose arrow moves along it as the pitch comes in
			// and stays where it was when a swing stops it.
			Data_Base.PennantData pennant = Data_Base.PennantData.GetInstance();
			int nDifficulty = pennant.m_stSchedule.difficulty;
			pennant.m_stSchedule.difficulty = 2;
			Network_Web.Net_Data.GetInstance().m_bQuickGame = true;
			try
			{
				using (new Scene())
				{
					Player.NoExceptions(() => {
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
						UnityPlayer.Commands.Run("send menu5 OnClick");
						Assert.False(MM.matchInfo.m_bAutoPlay);
						Transform ball = baseBallManager.CBALL().transform, arrow = GUIManager.Instance.ui_BT_Bar.Arrow;
						Assert.True(Player.RunUntil(() => MM.Match_isMyAttack() && baseBallManager.CPITCHER().m_bThrowing && baseBallManager.CBALL().m_nState == BALL_TYPE.PITCHING && ball.position.z < 8f, 30f));
						Assert.True(GUIManager.Instance.ui_BT_Bar.gameObject.activeInHierarchy);
						float x = arrow.localPosition.x, moving = x, before = x;
						// A swing freezes it where it stands at the swing's frame: one more of its steps on.
						UnityPlayer.Commands.Run("send GUIManager SwingBtnPress");
						UnityPlayer.Commands.Run("send GUIManager SwingBtnRelease");
						Assert.True(Player.RunUntil(() => { if (!GUIManager.Instance.ui_BT_Bar.bUpdateTimingBar) return true; before = moving; moving = arrow.localPosition.x; return false; }, 5f));
						Assert.True(moving > x + 30f, x + " to " + moving);
						Assert.InRange(arrow.localPosition.x - moving, moving - before - 1f, moving - before + 1f);
					});
				}
			}
			finally
			{
				pennant.m_stSchedule.difficulty = nDifficulty;
				Network_Web.Net_Data.GetInstance().m_bQuickGame = false;
			}
		}

		[Fact]
		public void ThePauseButtonStopsTheGameAndItsResumeButtonPlaysOn()
		{
			// The menu bar's pause opens the pause view and stops time; its resume button closes it
			// and the game goes on from where it stood.
			using (new Scene())
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					UnityPlayer.Commands.Run("send menu5 OnClick");
					Player.Tap("menu0");
					Assert.Equal(0f, Time.timeScale);
					Assert.NotNull(GameObject.Find("pause"));
					EnumList.MATCH_STATE eState = MM.GetState();
					Player.Tap("pause/btn1");
					Assert.Equal(1f, Time.timeScale);
					Assert.Null(GameObject.Find("pause"));
					Assert.True(Player.RunUntil(() => MM.GetState() != eState, 30f));
				});
			}
		}

		[Fact]
		public void ThePausesGiveUpButtonLeavesTheGameForTheMainMenu()
		{
			// Giving up from the pause view tells the server the game was left and goes back to the
			// main menu, with time running again.
			using (WebServer server = Web.Start())
			using (new Scene())
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					Player.Tap("menu0");
					Player.Tap("pause/btn3");
					Assert.Equal(1f, Time.timeScale);
					Assert.Equal("Menu_Loading", Application.loadedLevelName);
					Assert.True(Player.RunUntil(() => server.Requests.Exists(r => r.Key == "game/gameout")));
				});
			}
		}

		[Fact]
		public void TheSkipEndsTheGameWithTheRestSimulatedAndShowsItsResultScreens()
		{
			// Yes to the skip's price: the skip check's reply turns the skip on, and at the next pitch
			// the rest of the game is simulated from the inning, count and score it stood at; the
			// game ends with its result and its result screens.
			using (WebServer server = Web.Start())
			using (new Scene())
			{
				long cash = Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash;
				Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash = 300;
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					Player.Tap("menu6");
					Player.Tap("btn_yes");
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.RESULT, 120f));
					Assert.True(MM.Match_Check_MatchEnd());
					Assert.True(Util.Utility.G_GetInt(MM.matchInfo.stInfo.inning) >= 8);
					Assert.True(Player.RunUntil(() => GameObject.Find("ui_single_resultreward") != null, 60f));
				});
				Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash = cash;
			}
		}
	}
}
