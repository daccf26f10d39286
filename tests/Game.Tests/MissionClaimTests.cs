using System.Linq;
using Data_Base;
using UIManager;
using UnityEngine;
using Xunit;
using static Game.Tests.LobbyRewardTests;

namespace Game.Tests
{
	/// <summary>
	/// A mission, the achievement and a new user's mission completed by play and claimed, on the
	/// server stand-in's account and its own replies: a card pack bought by taps counts for the
	/// missions of cards got (daily mission 1, achievement 1 and the new user's first mission, one
	/// card each), the progress is saved to the stand-in, and the claim moves each on.
	/// </summary>
	public class MissionClaimTests
	{
		[Fact]
		public void ADailyMissionDoneByBuyingAPackIsClaimedOnTheMissionPageWhichStaysShown()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				ShopPurchaseTests.BuyPack(lobby.Server, "CardBuyButton1", true);
				LitJson.JsonData sent = null;
				Player.NoExceptions(() => {
					Player.Tap("btnMission");
					StartupScene.Frames(3);
					sent = TapFor(lobby.Server, "m_ScrollDay/Grid/clip_0/Anchor/Buttons/Button_Reward", EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
				});
				Assert.Equal(1, (int)sent["mission_idx_list"][0]);
				Assert.Equal(0, (int)sent["achieve"]);
				// The reply lists the account's missions, mission 1 claimed; the page stays on them.
				Assert.Equal(1, MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.DAILY).Single(m => m.nIndex == 1).nCheckReward);
				Assert.Equal(eMANU.MiSSION, ViewManager.GetInstance().m_eViewMode);
				Assert.NotNull(GameObject.Find("0.MissionPage/m_ScrollDay/Grid/clip_0"));
			}
		}

		[Fact]
		public void TheAchievementDoneByBuyingAPackIsClaimedAndThePageShowsTheNext()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				ShopPurchaseTests.BuyPack(lobby.Server, "CardBuyButton1", true);
				LitJson.JsonData sent = null;
				Player.NoExceptions(() => {
					Player.Tap("btnMainMission");
					StartupScene.Frames(10);
					// The achievement tab hides only the missions' remaining time.
					Assert.Null(GameObject.Find("0.MissionPage/RemainTime"));
					sent = TapFor(lobby.Server, "m_Achieves0/m_RewardButton", EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
				});
				Assert.Equal(1, (int)sent["achieve"]);
				Assert.Equal(1, AchieveManager.instance.currentLevel);
				Assert.Equal("Achieve 2", GameObject.Find("0.MissionPage/m_Achieves0/m_Title").GetComponent<UILabel>().text);
				Assert.Equal("(0/20)", GameObject.Find("0.MissionPage/m_Achieves0/m_Progress").GetComponent<UILabel>().text);
				// (the page is left by the top bar's return, which forgets the tab it showed)
				Player.NoExceptions(() => Player.Tap("Frame_Top/btnReturn"));
			}
		}

		[Fact]
		public void AfterAHomerunGameThePacksMissionNoticesCloseOneAfterTheOther()
		{
			// Back in the lobby after a homerun game (its mode stays, no match loaded), the pack's notices of
			// the missions it completes close one after the other.
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				EnumList.GAMEMODE eMode = Director.MenuDirector.GetInstance().m_nGameMode;
				Director.MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.HOMERUNBATTLE;
				try
				{
					ShopPurchaseTests.BuyPack(lobby.Server, "CardBuyButton1", true);
				}
				finally
				{
					Director.MenuDirector.GetInstance().m_nGameMode = eMode;
				}
			}
		}

		[Fact]
		public void ANewUsersFirstMissionDoneByBuyingAPackIsClaimedFromTheTopFramesIconAndTheNextStarts()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				ShopPurchaseTests.BuyPack(lobby.Server, "CardBuyButton1", true);
				LitJson.JsonData sent = null;
				Player.NoExceptions(() => {
					Player.Tap("m_MissionNewUser");
					StartupScene.Frames(2);
					sent = TapFor(lobby.Server, "Slots/Slot0/RewardButton", EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD);
				});
				Assert.Equal(0, (int)sent["mission_idx"]);
				Assert.Equal(1, Mission_NewReturnUserMgr.instance.currentMissionIdx);
				Assert.Equal("Mission 2", Mission_NewReturnUserMgr.instance.GetCurrentMissionInfo().title);
				// The popup, drawn again on the next mission, still shows one card under each reward.
				Mission_NewReturnUser popup = Object.FindObjectOfType<Mission_NewReturnUser>();
				Assert.Equal(1, popup.transform.Find("FirstReward").childCount);
				Assert.Equal(1, popup.transform.Find("SecondReward").childCount);
			}
		}
	}
}
