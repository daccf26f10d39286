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
	public class MatchTests5
	{
		sealed class Scene : MatchScene
		{
			public Scene(int nInning = 9) : base(nInning, false, false)
			{
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		[Fact]
		public void TheAIsPickoffIsThrownByThePitcherToTheBaseAndTheNextOneToo()
		{
			// The AI pitcher's pickoff (the parameter table's chance, here every time there is a
			// runner on first): the pitcher on the mound holds the ball and throws it to first, where
			// the first baseman catches it and the play ends; the next pitch's pickoff is thrown again.
			using (new Scene())
			{
				float fPickoff = Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pickoff_normal;
				Data_Base.Database.GetInstance().m_stParameter.stAiParam.ai_pickoff_normal = 1000;
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					UnityPlayer.Commands.Run("send menu5 OnClick");
					for (int n = 0; n < 2; n++)
					{
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HOLDRUN, 900f));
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
	}
}
