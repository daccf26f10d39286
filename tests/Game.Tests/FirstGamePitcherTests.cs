using Data_Base;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single season's first manual game: the team's own pitchers.</summary>
	public class FirstGamePitcherTests
	{
		[Fact]
		public void ANewAccountsLineUpPitchersStartTheirFirstGameRested()
		{
			// The owned cards the login lists carry no stamina of their own: the line-up's pitchers
			// start at their card's full stamina, so a manual game's pitch gauge is not overrun at once.
			WebServer server = Player.EnterLobby();
			try
			{
				TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();
				PitcherInfo starter = team.m_tblPI[team.PitcherStartingSlot];
				Assert.NotNull(starter);
				// (PitcherCtrl.pitching_Ready: the loss, in percent of the total, lowers the gauge's overrun limit)
				float fLoss = 100 - starter.Get_CurrentStamina(-1) * 100 / starter.Get_TotalStamina(-1);
				Assert.True(fLoss < 5, "stamina lost " + fLoss);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}
	}
}
