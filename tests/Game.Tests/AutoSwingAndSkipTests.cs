using GameManager;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The match as a user plays it: the scene runs on its own and the taps go to its buttons.
	/// </summary>
	public class AutoSwingAndSkipTests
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

		[Fact]
		public void TheSkipButtonAsksItsPriceFromTheSkipTableAndOnYesTheGamePlaysOnByItself()
		{
			// The menu bar's skip button: its price (the shipped single_skip table, by inning) in a
			// popup; yes asks the server and hands the rest of the game to auto play.
			using (WebServer server = Web.Start())
			using (new Scene())
			{
				// The account's cash (the server stand-in's) pays the price.
				long cash = Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash;
				Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash = 300;
				// (the match entered from the lobby, not from a shop page an earlier test left, which the popup's yes would refresh)
				UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					UnityPlayer.Commands.Run("send menu6 OnClick");
					Assert.Equal(0f, Time.timeScale);
					UnityPlayer.Commands.Run("send btn_yes OnClick");
					Assert.True(Player.RunUntil(() => server.Requests.Exists(r => r.Key == "game/skipcheck") && MM.matchInfo.m_bAutoPlay, 10f));
					Assert.True(baseBallManager.BBMANAGER.m_debug_skip_Ingame);
					Assert.Equal(1f, Time.timeScale);
				});
				Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash = cash;
			}
		}
	}
}
