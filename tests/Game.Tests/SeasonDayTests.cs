using Data_Base;
using Director;
using GameManager;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single season's game by taps: the day's opponent, home or away, and the day's record.</summary>
	public class SeasonDayTests
	{
		// The shipped first season, the account's team (1) with bats for a quick game.
		static void Season()
		{
			SeasonTests.FirstSeason();
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 1;
			MaguBallData.GetInstance().m_stMaguBat.nCount = 3;
		}

		[Fact]
		public void TheSchedulesQuickGameIsPlayedAgainstTheDaysOpponentAtTheDaysGround()
		{
			// The shipped schedule: day 1 pairs teams 0 (away) and 1 (home), day 2 teams 1 (away) and 2 (home).
			int nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
			stSCHEDULE season = PennantData.GetInstance().m_stSchedule;
			using (WebServer server = Web.Start(true))
			{
				try
				{
					for (int nDay = 0; nDay < 2; nDay++)
					{
						using (new StartupScene("Menu_Main", "Panel"))
						{
							if (nDay == 0)
							{
								Season();
							}
							else
							{
								// The first day played, as its result save leaves the schedule.
								for (int t = 0; t < 8; t++)
									season.scheduleScore[t, 0] = 0;
								Util.Utility.G_SetInt(season.game, 1);
								PennantData.GetInstance().m_stSchedule = season;
								UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 1;
								MaguBallData.GetInstance().m_stMaguBat.nCount = 3;
							}
							season = PennantData.GetInstance().m_stSchedule;
							try
							{
								Player.NoExceptions(() => {
									ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
									// (a card battle played before in the session leaves its game mode)
									Director.MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.CARDBATTLE;
									UnityPlayer.Commands.Run("send btn_QuickGame OnClick");
									Assert.True(Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 5f));
									Assert.Equal(EnumList.GAMEMODE.SINGLEGAME, Director.MenuDirector.GetInstance().m_nGameMode);
									// The match scene's manager sets the season game up (baseBallManager's GameSet).
									MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
								});
							}
							finally
							{
								// (the quick game's flag is for the match scene this test does not play)
								Net_Data.GetInstance().m_bQuickGame = false;
							}
							Assert.Equal(nDay, (int)LitJson.JsonMapper.ToObject(server.Requests.FindLast(r => r.Key == "game/single_start").Value)["game_count"]);
							MatchInfo match = MatchManager.GetInstance().matchInfo;
							Assert.Equal(1, match.teamInfo[0].client_idx);
							Assert.Equal(nDay == 0 ? 0 : 2, match.teamInfo[1].client_idx);
							// The away side: the opponent on the first day, the player's team on the second.
							Assert.Equal(nDay == 0 ? 1 : 0, match.m_Awayindex);
						}
					}
				}
				finally
				{
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nTeamIdx;
					MatchManager.GetInstance().matchInfo = new MatchInfo();
					PlayerData.GetInstance().m_bLoad = false;
					PlayerData.GetInstance().InitLoad();
				}
			}
		}

		[Fact]
		public void TheDaysOtherPairingsArePlayedByTheirOwnTeamsAndThePlayersMatchRecordStays()
		{
			// The result save's reply records the day: the other pairings are played out then, each
			// by its two teams, and the player's team keeps the records of its own match, which the
			// result screens show next.
			int nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				try
				{
					Season();
					// (the parameter tables the login loads, which the simulated games play by)
					Database.GetInstance().DB_Load_DBInfoParameter();
					Database.GetInstance().DB_Load_DBInfoParameter2();
					MethodsManager.GetInstance().SetCurrentGameCount();
					MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
					Net_Data.GetInstance().m_sendparam[(int)Net_Data.eSendParam.Team_Score] = "1";
					Net_Data.GetInstance().m_sendparam[(int)Net_Data.eSendParam.Rival_Score] = "0";
					Player.NoExceptions(() => {
						Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACERESULTSAVE);
						Assert.True(Player.RunUntil(() => Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game) == 1, 10f));
					});
					Assert.Same(PlayerData.GetInstance().m_LeagueTeam[1], MatchManager.GetInstance().matchInfo.teamInfo[0]);
					// The player's match (no at-bat played here) is what the result screens read.
					int nAtBats = 0;
					for (int i = 0; i < 9; i++)
						nAtBats += MatchManager.GetInstance().Match_Get_Batter(0, i).Get_Record(EnumList.BAT_RECORD.AB, 1);
					Assert.Equal(0, nAtBats);
				}
				finally
				{
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nTeamIdx;
					MatchManager.GetInstance().matchInfo = new MatchInfo();
					stSCHEDULE s = PennantData.GetInstance().m_stSchedule;
					s.game = null;
					PennantData.GetInstance().m_stSchedule = s;
					PlayerData.GetInstance().m_bLoad = false;
					PlayerData.GetInstance().InitLoad();
				}
			}
		}
	}
}
