using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single season's new season by taps: its difficulty pick, and its first goal and its re-draw's price.</summary>
	public class NewSeasonTests
	{
		[Fact]
		public void WithNoSeasonTheSeasonPagesDifficultyPickCreatesOneAtTheLevelTappedWhoseGoalEntryClaimsNoReward()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				TeamLeagueData league = TeamLeagueData.GetInstance();
				int nState = league.m_stTeamLeagueData.nState;
				TeamLeagueData.ST_MIDDLEPURPOSE middle = league.m_stTeamLeagueData.stMiddlePurpose;
				stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
				int nGame = Util.Utility.G_GetInt(schedule.game);
				int nLevel = Net_Data.GetInstance().m_nSingleLevel;
				// The last season ended (as the season's end leaves it, GoldenGlovePopup.CallBackSeason), one game into it.
				league.m_stTeamLeagueData.nState = 2;
				Util.Utility.G_SetInt(schedule.game, 1);
				// (the goal state as the last season left it: never set, its goals re-drawn three times)
				league.m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE { nRetryCount = 3 };
				try
				{
					LitJson.JsonData sent = null;
					Player.NoExceptions(() => {
						lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
						lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalSingle");
						Assert.True(Player.RunUntil(() => GameObject.Find("Window/Buttons/2") != null && !Player.Locked, 5f), "no difficulty pick");
						lobby.Tap("Window/Buttons/2");
						sent = lobby.Sent(EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACECREATE);
					});
					// The easy season (2) is made: the page opens on its first game, the pick closed.
					Assert.Equal(2, (int)sent["difficult"]);
					Assert.Equal(1, league.m_stTeamLeagueData.nState);
					Assert.Equal(2, PennantData.GetInstance().m_stSchedule.difficulty);
					Assert.Equal(0, Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game));
					Assert.Equal(eMANU.SINGLE, ViewManager.GetInstance().m_eViewMode);
					Assert.Null(GameObject.Find("Window/Buttons/2"));

					// Its goal entry opens the goal setting: no goal is set yet, so no goal reward is claimed.
					Player.NoExceptions(() => {
						Assert.True(Player.RunUntil(() => GameObject.Find("ScheduleItem/m_MiddleInfo") != null && !Player.Locked, 5f));
						lobby.Tap("ScheduleItem/m_MiddleInfo");
						lobby.Sent(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEINFO);
						Assert.True(Player.RunUntil(() => GameObject.Find("m_middlePurposeSetting") != null && !Player.Locked, 5f), "goal setting");
					});
					Assert.DoesNotContain(lobby.Server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEREWARD));
					// The new season's first re-draw is at the first price.
					Assert.Equal("1000", GameObject.Find("m_middlePurposeSetting/m_PriceText").GetComponent<UILabel>().text);

					// Back to the season being played: no pick.
					Player.NoExceptions(() => {
						lobby.Tap("SingleModePage(Clone)/btnReturn");
						lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
						lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalSingle");
						Assert.True(Player.RunUntil(() => GameObject.Find("SingleModePage(Clone)/btnReturn") != null && !Player.Locked, 5f));
					});
					Assert.Null(GameObject.Find("Window/Buttons/2"));
				}
				finally
				{
					league.m_stTeamLeagueData.nState = nState;
					league.m_stTeamLeagueData.stMiddlePurpose = middle;
					PennantData.GetInstance().m_stSchedule = schedule;
					Util.Utility.G_SetInt(schedule.game, nGame);
					Net_Data.GetInstance().m_nSingleLevel = nLevel;
				}
			}
		}
	}
}
