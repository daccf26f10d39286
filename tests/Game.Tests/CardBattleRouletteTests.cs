using System.Linq;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The card battle's game: its roulette.</summary>
	public class CardBattleRouletteTests
	{
		[Fact]
		public void TheRouletteOfARunnerInScoringPositionSpinsToTheResultHandsOutTheStartsRewardAndTheGameGoesOn()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				CB_DataBase table = CB_DataBase.GetInstance();
				ST_ROULETTEITEM[] rows = table.array_rouletteitem;
				// (the start's reward list, not one an earlier test's game left)
				Network_Web.Net_Data.GetInstance().m_GameRewardList.Clear();
				try
				{
					Player.NoExceptions(() => {
						MatchScreenButtonTests.ToTheCardBattle(server);
						// The battle start's reward, and a certain roulette at each of the bases it is tried at (a runner on
						// second or third), so the game's first such play of the side brings it.
						Assert.Single(Network_Web.Net_Data.GetInstance().m_GameRewardList);
						table.array_rouletteitem = new[] { 2, 3, 4, 5, 6, 7 }.Select(n => new ST_ROULETTEITEM {
							index = n, basestate = new[] { n & 1, (n >> 1) & 1, (n >> 2) & 1 }, per = 1000 }).ToArray();
						CB_Manager cb = CB_Manager.GetInstance();
						CB_UiRoulette roulette = cb.m_uigame.m_roulette;
						Assert.True(Player.RunUntil(() => roulette.Get_RouletteState() == CB_ROULETTE.GETITEM, 1500f));
						// The reel stopped with the play's result (its first label's) in the window; a hit's roulette hands
						// out the start's reward card, another play's none.
						Assert.Contains(roulette.m_sprResult, l => l.transform.localPosition.y == -15f && l.text == roulette.m_sprResult[0].text);
						Assert.Equal(cb.Get_GameCard() == 1, roulette.m_roulette_card.activeSelf);
						// Its fade closes it, and the game goes on to its result.
						Assert.True(Player.RunUntil(() => !roulette.gameObject.activeSelf, 10f));
						Assert.True(Player.RunUntil(() => GameObject.Find("04_cardbattle_result/NextBtn") != null, 1500f));
					});
				}
				finally
				{
					table.array_rouletteitem = rows;
					Time.timeScale = 1f;
				}
			}
		}
	}
}
