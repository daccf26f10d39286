using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The set-deck popup's deck cover, by taps from the team page.</summary>
	public class SetDeckCoverTests
	{
		/// <summary>A deck tapped shows its cover (the deck, the next one, its description); the cover's close hides it.</summary>
		[Fact]
		public void ASetDecksTapShowsItsCoverWhoseCloseHidesIt()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				SetdeckInfo popup = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/btnSetDeckInfo");
					popup = Object.FindObjectOfType<SetdeckInfo>();
					lobby.Tap(popup.name + "/m_SetDeck0/Grid/0");
					Assert.True(popup.m_SetDeckCover.activeSelf);
					Assert.Equal("Team 1 2014", popup.m_SetDeckCoverItem[0].Find("1.Name").GetComponent<UILabel>().text);
					Assert.Equal("Team 1 2013", popup.m_SetDeckCoverItem[1].Find("1.Name").GetComponent<UILabel>().text);
					Assert.Equal("Team 1 batters of 2014 (+2 power, +2 contact)", popup.m_SetDeckCoverDesc.text);
					lobby.Tap(popup.name + "/m_SetDeckCover/btnCoverClose");
				});
				Assert.False(popup.m_SetDeckCover.activeSelf);
			}
		}
	}
}
