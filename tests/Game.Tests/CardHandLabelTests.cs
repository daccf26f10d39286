using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A card's position and hand label on the team page and in its card info, by taps.
	/// </summary>
	public class CardHandLabelTests
	{
		const string Team = "TeamManagerment(Clone)/";

		[Fact]
		public void ABattersAndAPitchersCardLabelShowTheirHandsText()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				string batter = null, pitcher = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					batter = GameObject.Find(Team + "m_pGrid0/0/0/Batter_Card(Clone)/m_Position").GetComponent<UILabel>().text;
					// The pitchers' tab, its first card, then the card info.
					lobby.Tap(Team + "1.tab");
					lobby.Tap(Team + "m_pGrid2/0/0");
					lobby.Tap(Team + "btnCardInfo");
					Assert.True(Player.RunUntil(() => Object.FindObjectOfType<CardEnchantPopup>() != null && !Player.Locked));
					pitcher = Object.FindObjectOfType<CardEnchantPopup>().transform.Find("m_MainCard_BG4/Pitcher_Card(Clone)/m_Position").GetComponent<UILabel>().text;
				});
				// The catcher 200001 bats right (hand 1); the pitcher 100001 throws left (hand 4).
				Assert.Equal("C  POSITION_RIGHT_BATTER", batter);
				Assert.EndsWith("  POSITION_LEFT_PITCHER_TYPE0", pitcher);
			}
		}
	}
}
