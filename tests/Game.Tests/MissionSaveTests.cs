using System.Linq;
using Data_Base;
using Xunit;
using static Game.Tests.LobbyRewardTests;

namespace Game.Tests
{
	/// <summary>The missions a pack's cards move, as the stand-in keeps them from the saves the pack sends.</summary>
	public class MissionSaveTests
	{
		[Fact]
		public void AWeeklyMissionDoneByAThreeCardPackStaysDoneAfterTheDailyIsClaimed()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// (three cards: three saves sent in one frame, weekly mission 11 at 1, 2 and 3 of 3)
				ShopPurchaseTests.BuyPack(lobby.Server, "CardBuyButton1", true);
				Player.NoExceptions(() => {
					Player.Tap("btnMission");
					StartupScene.Frames(3);
					TapFor(lobby.Server, "m_ScrollDay/Grid/clip_0/Anchor/Buttons/Button_Reward", EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
				});
				// The claim's reply lists the account's missions as last saved: the weekly one still done.
				ST_ACHIEVE_DATA weekly = MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.WEEK).Single(m => m.nIndex == 11);
				Assert.Equal(3, weekly.nProgress);
				Assert.Equal(1, weekly.nComplete);
			}
		}
	}
}
