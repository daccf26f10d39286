using System.Linq;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The card battle's game: its roulette and its result's box score.</summary>
	public class CardBattleTests3
	{
		[Fact]
		public void TheRouletteOfARunOnSecondSpinsToTheResultHandsOutTheStartsRewardAndTheGameGoesOn()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTests3.Lobby(server))
			{
				CB_DataBase table = CB_DataBase.GetInstance();
				int nPer = table.array_rouletteitem[0].per;
				// (the start's reward list, not one an earlier test's game left)
				Network_Web.Net_Data.GetInstance().m_GameRewardList.Clear();
				try
				{
					Player.NoExceptions(() => {
						MatchTests7.ToTheCardBattle(server);
						// The battle start's reward, and a certain roulette at the table's bases (a runner on second alone).
						Assert.Single(Network_Web.Net_Data.GetInstance().m_GameRewardList);
						table.array_rouletteitem[0].per = 1000;
						CB_Manager cb = CB_Manager.GetInstance();
						CB_UiRoulette roulette = cb.m_uigame.m_roulette;
						Assert.True(Player.RunUntil(() => roulette.Get_RouletteState() == CB_ROULETTE.GETITEM, 1500f));
						// The reel stopped with the play's result (its first label) in the window; a hit's roulette hands
						// out the start's reward card, another play's none.
						Assert.Equal(-15f, roulette.m_sprResult[0].transform.localPosition.y);
						Assert.Equal(cb.Get_GameCard() == 1, roulette.m_roulette_card.activeSelf);
						// Its fade closes it, and the game goes on to its result.
						Assert.True(Player.RunUntil(() => !roulette.gameObject.activeSelf, 10f));
						Assert.True(Player.RunUntil(() => GameObject.Find("04_cardbattle_result/NextBtn") != null, 1500f));
					});
				}
				finally
				{
					table.array_rouletteitem[0].per = nPer;
					Time.timeScale = 1f;
				}
			}
		}

		[Fact]
		public void TheResultsBoxScoreButtonShowsTheGamesScoreboardAndItsNextButtonGoesBackToTheResult()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTests3.Lobby(server))
			{
				try
				{
					Player.NoExceptions(() => {
						MatchTests7.ToTheCardBattle(server);
						Assert.True(Player.RunUntil(() => GameObject.Find("04_cardbattle_result/ResultBtn") != null, 1500f));
						Player.Tap("04_cardbattle_result/ResultBtn");
						// The box score: the game's scoreboard under it, the result hidden.
						Assert.Null(GameObject.Find("04_cardbattle_result"));
						ScoreBoardInfo board = GameManager.MatchManager.GetInstance().ui_scorebaordInfo;
						Assert.True(board.gameObject.activeInHierarchy);
						Assert.Equal("ui_single_resultreward", board.transform.parent.name);
						// Its next button hides it and shows the result again, whose next button goes on to the reward.
						Player.Tap("ui_single_resultreward/NextBtn");
						Assert.False(board.gameObject.activeInHierarchy);
						Assert.NotNull(GameObject.Find("04_cardbattle_result/NextBtn"));
						Player.Tap("04_cardbattle_result/NextBtn");
						Assert.True(Player.RunUntil(() => GameObject.Find("ui_single_rewardOK") != null, 10f));
					});
				}
				finally
				{
					Time.timeScale = 1f;
				}
			}
		}
	}
}
