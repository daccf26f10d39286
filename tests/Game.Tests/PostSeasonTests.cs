using System.Linq;
using Data_Base;
using Director;
using GameManager;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single season's end by taps: the post season of a team placed 1 to 4, and the difficulty pick's back.</summary>
	public class PostSeasonTests
	{
		// The body of the last request to the path.
		static LitJson.JsonData Sent(WebServer server, string path)
		{
			return LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == path).Value);
		}

		[Fact]
		public void ATeamPlacedFirstPlaysItsPostSeasonFromTheReadyPageAndItsEndOpensANewSeasonsPick()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// The season played to its golden glove, the player's team (1) first with the one win.
				SeasonTests.FirstSeason();
				stSCHEDULE s = PennantData.GetInstance().m_stSchedule;
				s.game = new stDATAINT();
				Util.Utility.G_SetInt(s.game, s.m_nMaxGoldendGloveWeeks[0]);
				s.gameResult[1, 0] = 1;
				PennantData.GetInstance().m_stSchedule = s;
				TeamLeagueData.ST_TEAMLEAGUEDATA league = TeamLeagueData.GetInstance().m_stTeamLeagueData;
				TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 1;
				TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE();
				int nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 1;
				MaguBallData.GetInstance().m_stMaguBat.nCount = 3;
				// A season game's mode (an earlier test's card battle leaves its own, which the match scene's load plays).
				MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEGAME;
				Net_Data.stMIDDLE_PURPOSE_INFO middle = Net_Data.GetInstance().m_stMiddlePurposeInfo;
				try
				{
					Player.NoExceptions(() => {
						ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
						Player.Answered();
						Player.TapFor(server, "ScheduleItem/m_MiddleInfo", "game/single_middlepurposeinfo");
						Player.TapFor(server, "m_MiddlePage2/btnNext", "game/single_goldenglovereward");
						for (int i = 0; i < 10; i++)
							Player.Tap("m_Type0/AwardButton");
						Player.Tap("m_Type1/ListButton");
						Player.Tap("m_Type2/ResultButton");
						StartupScene.Frames(2);
						// The place popup's OK: the post season's schedule is saved and the ready page shows its start.
						Player.TapFor(server, "btn_ok", "game/single_postseasonschedulesave");
					});
					int[] schedule = ((string)Sent(server, "game/single_postseasonschedulesave")["schedule"]).Split(',').Select(int.Parse).ToArray();
					// Two playoff games and the series, against the fourth, third and second placed.
					Assert.Equal(new[] { 4, 3, 2 }, schedule.Select(t => PennantData.GetInstance().m_stSchedule.SeasonRanking[t]).ToArray());
					Assert.Equal(1, TeamLeagueData.GetInstance().m_stTeamLeagueData.nState);

					Player.NoExceptions(() => {
						Player.TapFor(server, "m_ReadyPage/m_PostSeason/btnPostSeasonStart", "game/single_start");
						Assert.True(Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 5f));
						// The match scene's manager sets the game up (baseBallManager's GameSet).
						MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
					});
					Assert.Equal(0, (int)Sent(server, "game/single_start")["game_count"]);
					MatchInfo match = MatchManager.GetInstance().matchInfo;
					Assert.Equal(EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON, match.type);
					Assert.Equal(1, match.teamInfo[0].client_idx);
					Assert.Equal(schedule[0], match.teamInfo[1].client_idx);
					// The player's team, placed higher, at home: the opponent is away.
					Assert.Equal(1, match.m_Awayindex);

					// The match's result saved (MatchManager, at its end): a win goes on to the next game, a loss ends the post season.
					Player.NoExceptions(() => {
						foreach (string score in new[] { "1", "0" })
						{
							Net_Data.GetInstance().m_sendparam[(int)Net_Data.eSendParam.Team_Score] = score;
							Net_Data.GetInstance().m_sendparam[(int)Net_Data.eSendParam.Rival_Score] = "0";
							int nBefore = server.Requests.Count;
							Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONRESULTSAVE);
							Assert.True(Player.RunUntil(() => server.Requests.Skip(nBefore).Any(r => r.Key == "game/single_postseasonresultsave")));
							Player.Answered();
							if (score == "1")
								Assert.True(MenuDirector.GetInstance().m_bPostSeason, "ended by a win");
						}
					});
					Assert.Equal(1, (int)Sent(server, "game/single_postseasonresultsave")["game_count"]);
					Assert.False(MenuDirector.GetInstance().m_bPostSeason);

					// Back on the season page (as the result screens return): a new season's pick.
					Player.NoExceptions(() => {
						Player.LoadScene("Menu_Main", "Panel");
						ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
						Assert.True(Player.RunUntil(() => GameObject.Find("Window/Buttons/2") != null, 5f), "no difficulty pick");
					});
				}
				finally
				{
					MenuDirector.GetInstance().m_bPostSeason = false;
					Util.PopupBox.GetInstance().DeletePopupAll();
					TeamLeagueData.GetInstance().m_stTeamLeagueData = league;
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nTeamIdx;
					Net_Data.GetInstance().m_stMiddlePurposeInfo = middle;
					MatchManager.GetInstance().matchInfo = new MatchInfo();
					s = PennantData.GetInstance().m_stSchedule;
					s.game = null;
					PennantData.GetInstance().m_stSchedule = s;
					PlayerData.GetInstance().m_bLoad = false;
					PlayerData.GetInstance().InitLoad();
				}
			}
		}

		[Fact]
		public void TheDifficultyPicksBackLeavesTheSeasonPageForTheModeSelect()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				TeamLeagueData league = TeamLeagueData.GetInstance();
				int nState = league.m_stTeamLeagueData.nState;
				// No season being played: the season page opens the pick.
				league.m_stTeamLeagueData.nState = 2;
				try
				{
					Player.NoExceptions(() => {
						lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
						lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalSingle");
						Assert.True(Player.RunUntil(() => GameObject.Find("Window/Buttons/btn_prev") != null && !Player.Locked, 5f), "no difficulty pick");
						lobby.Tap("Window/Buttons/btn_prev");
					});
					Assert.Equal(eMANU.MODESELECT1, ViewManager.GetInstance().m_eViewMode);
					Assert.Null(GameObject.Find("SingleModePage(Clone)"));
					Assert.Null(GameObject.Find("Window/Buttons/btn_prev"));
					Assert.NotNull(GameObject.Find("ModeSelectPage(Clone)"));
					Assert.DoesNotContain(lobby.Server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACECREATE));
					// Its season mode leads to the season page again, and so to the pick.
					Player.NoExceptions(() => {
						lobby.Tap("ModeSelectPage(Clone)/m_ModeSelect0");
						Assert.True(Player.RunUntil(() => GameObject.Find("Window/Buttons/btn_prev") != null && !Player.Locked, 5f), "no difficulty pick");
					});
					Assert.Equal(eMANU.SINGLE, ViewManager.GetInstance().m_eViewMode);
				}
				finally
				{
					Util.PopupBox.GetInstance().DeletePopupAll();
					league.m_stTeamLeagueData.nState = nState;
				}
			}
		}
	}
}
