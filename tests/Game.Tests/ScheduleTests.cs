using Data_Base;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single season page's schedule by taps.</summary>
	public class ScheduleTests
	{
		[Fact]
		public void TheSeasonPageListsTheTeamsGamesWithThePlayedOnesScoreAndResult()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// The shipped season (six days, difficulty 0) with its first game played: the team (2) won
				// 5:3 away at team 3 (the first day's pairing 2-3: side 0 away), as a game's save records it.
				int nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
				stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
				int nDifficulty = schedule.difficulty;
				int nGame = Util.Utility.G_GetInt(schedule.game);
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 2;
				schedule.difficulty = 0;
				schedule.scheduleScore[2, 0] = 5;
				schedule.scheduleScore[3, 0] = 3;
				schedule.gameResult[2, 0] = 1;
				schedule.gameResult[3, 0] = 3;
				Util.Utility.G_SetInt(schedule.game, 1);
				PennantData.GetInstance().m_stSchedule = schedule;
				try
				{
					Player.NoExceptions(() => {
						lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
						lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalSingle");
						Assert.True(Player.RunUntil(() => GameObject.Find("ScheduleGrid/ScheduleItem") != null && !Player.Locked, 5f));
					});
					ScheduleItem[] rows = GameObject.Find("ScheduleGrid").GetComponentsInChildren<ScheduleItem>();
					Assert.Equal(6, rows.Length);
					// The game played: its number, both scores, away, won.
					Assert.Equal("ScheduleItem_text0 1", rows[0].m_GameCount.text);
					Assert.Equal("3", rows[0].m_HomeScore.text);
					Assert.Equal("5", rows[0].m_AwayScore.text);
					Assert.Equal("single_icon_away", rows[0].m_HomeAwayLogo.spriteName);
					Assert.Equal("single_icon_win", rows[0].m_Result.spriteName);
					Assert.False(rows[0].m_ThisGame.activeSelf);
					// The next game (day 2, team 1 at team 2) is this game, with its quick game; no score yet.
					Assert.Equal("ScheduleItem_text0 2", rows[1].m_GameCount.text);
					Assert.Equal(string.Empty, rows[1].m_HomeScore.text);
					Assert.Equal("single_icon_home", rows[1].m_HomeAwayLogo.spriteName);
					Assert.Equal(string.Empty, rows[1].m_Result.spriteName);
					Assert.True(rows[1].m_btn_QuickGame.activeInHierarchy);
					// The sixth game holds the mid-season goal entry in place of its number.
					Assert.True(rows[5].m_MiddleInfo.activeSelf);
					Assert.False(rows[5].m_GameCount.gameObject.activeSelf);
				}
				finally
				{
					schedule = PennantData.GetInstance().m_stSchedule;
					schedule.scheduleScore[2, 0] = -1;
					schedule.scheduleScore[3, 0] = -1;
					schedule.gameResult[2, 0] = 0;
					schedule.gameResult[3, 0] = 0;
					schedule.difficulty = nDifficulty;
					Util.Utility.G_SetInt(schedule.game, nGame);
					PennantData.GetInstance().m_stSchedule = schedule;
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nTeamIdx;
				}
			}
		}
	}
}
