using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Views' set-up their code has for them, by taps from the lobby.</summary>
	public class WiringTests2
	{
		[Fact]
		public void TheEquipmentDonationShowsItsLabels()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => ClubHouseClubInfo.GetInstance() != null && !Player.Locked, 3f));
					lobby.Tap("btn_Donate");
					lobby.Tap("ClubContribute_Select/Item1");
					lobby.Tap("ClubContribute_Select/btnDonate");
					Popup_ClubEquipDonation donation = Object.FindObjectOfType<Popup_ClubEquipDonation>();
					Assert.NotNull(donation);
					Assert.Equal("기부", donation.m_normalLabel[0].text);
					Assert.Equal("0/10", donation.m_normalLabel[3].text);
					Assert.Equal(string.Format("타자({0})", Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count), donation.m_tabLabel[0].text);
					lobby.Tap(donation.name + "/btnClose");
				});
			}
		}
	}
}
