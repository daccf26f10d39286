using GameManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The match as a user plays it: the scene runs on its own and the taps go to its buttons.
	/// </summary>
	public class MatchTests3
	{
		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false, false)
			{
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		[Fact]
		public void AnAutoGamesBattersSwingInTheTimingWindowAndPutTheBallInPlay()
		{
			// The auto button (the menu bar's) hands both sides' batting to the AI: its swing, taken
			// as the pitch nears, reaches the swing clip's contact point while the ball is in the
			// timing window, and a hit ball is played by the fielders to a judgement.
			using (new Scene())
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					UnityPlayer.Commands.Run("send menu5 OnClick");
					Assert.True(MM.matchInfo.m_bAutoPlay);
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.HIT, 900f));
					EnumList.TIMING_TYPE timing = baseBallManager.CBATTER().m_nTimingType;
					Assert.True(timing == EnumList.TIMING_TYPE.SLOW || timing == EnumList.TIMING_TYPE.MIDDLE || timing == EnumList.TIMING_TYPE.FAST);
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
					Assert.NotEqual(EnumList.JUDGMENT_TYPE.NONE, MM.matchInfo.judgment);
				});
			}
		}
	}
}
