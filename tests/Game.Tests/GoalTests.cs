using System.Linq;
using Data_Base;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single season's goals by taps: a new season's first goal.</summary>
	public class GoalTests
	{
		[Fact]
		public void ANewSeasonsGoalEntryOpensTheGoalSettingAndClaimsNoReward()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				TeamLeagueData league = TeamLeagueData.GetInstance();
				TeamLeagueData.ST_TEAMLEAGUEDATA saved = league.m_stTeamLeagueData;
				stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
				int nGame = Util.Utility.G_GetInt(schedule.game);
				int nLevel = Net_Data.GetInstance().m_nSingleLevel;
				// No season yet, and the goal state as a new account's (never set).
				league.m_stTeamLeagueData.nState = 2;
				league.m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE();
				try
				{
					Player.NoExceptions(() => {
						lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
						lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalSingle");
						Assert.True(Player.RunUntil(() => GameObject.Find("Window/Buttons/1") != null && !Player.Locked, 5f), "no difficulty pick");
						lobby.Tap("Window/Buttons/1");
						lobby.Sent(EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACECREATE);
						Assert.True(Player.RunUntil(() => GameObject.Find("ScheduleItem/m_MiddleInfo") != null && !Player.Locked, 5f));
						lobby.Tap("ScheduleItem/m_MiddleInfo");
						lobby.Sent(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEINFO);
						Assert.True(Player.RunUntil(() => GameObject.Find("m_middlePurposeSetting") != null && !Player.Locked, 5f), "goal setting");
					});
					// No goal was set, so none is done: no goal reward is claimed.
					Assert.DoesNotContain(lobby.Server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEREWARD));
				}
				finally
				{
					league.m_stTeamLeagueData = saved;
					PennantData.GetInstance().m_stSchedule = schedule;
					Util.Utility.G_SetInt(schedule.game, nGame);
					Net_Data.GetInstance().m_nSingleLevel = nLevel;
				}
			}
		}
	}
}
