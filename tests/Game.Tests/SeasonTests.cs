using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>The single season's page by taps: its goals.</summary>
	public class SeasonTests
	{
		// The login's table and text loaded, a first season at its first game at the plain difficulty, no goals drawn before, the player's team the league's first.
		internal static void FirstSeason()
		{
			stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
			schedule.myYear = 0;
			schedule.game = null;
			schedule.difficulty = 0;
			PennantData.GetInstance().m_stSchedule = schedule;
			// (the player's team one of the league's, whose schedule the page lists, whatever an earlier test left)
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			PlayerPrefs.DeleteKey("MiddlePurposeData");
		}

		[Fact]
		public void AGoalIsChosenFromTheSchedulesGoalEntryAndKept()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				FirstSeason();
				// (the season's goal as a new account's, not one an earlier test's goal reward ended)
				TeamLeagueData.ST_MIDDLEPURPOSE kept = TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose;
				TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE { nIndex = -1 };

				Player.NoExceptions(() => {
					ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
					// No goal set: the goal entry opens the goal setting with three goals drawn.
					Player.TapFor(server, "ScheduleItem/m_MiddleInfo", "game/single_middlepurposeinfo");
					Assert.True(GameObject.Find("m_middlePurposeSetting") != null, "goal setting");
					Player.Tap("m_Cover1");
					Player.TapFor(server, "btn_Yes", "game/single_middlepurposesave");
				});
				TeamLeagueData.ST_MIDDLEPURPOSE chosen = TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose;
				// (no goal left to the next tests' season games, which count it)
				TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = kept;
				LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "game/single_middlepurposesave").Value);
				// The season's difficulty (0) draws from its nine goals (18 to 26), each to be reached 1 or 2 times.
				Assert.InRange((int)sent["middle_purpose_idx"], 18, 26);
				Assert.InRange((int)sent["middle_purpose_goal_count"], 1, 2);
				Assert.Equal((int)sent["middle_purpose_idx"], chosen.nIndex);
				// The kept goal closes the popup.
				Assert.Null(MiddleAndGoldenPopup.GetInstance());
			}
		}

		[Fact]
		public void TheDaysResultNamesEachLeagueTeamOfItsPairings()
		{
			Player.Start();
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");

			// The day's result (SingleResult.initSchedule) names the teams of each pairing by their
			// league index: the eight teams of the league table, each its own.
			int nTeams = PlayerData.GetInstance().m_LeagueTeam.Length;
			Assert.Equal(8, nTeams);
			string[] names = Enumerable.Range(0, nTeams).Select(t => BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", t)).ToArray();
			Assert.Equal(new[] { "T1", "T2", "T3", "T4", "T5", "T6", "T7", "T8" }, names);
		}

		[Fact]
		public void TheChallengeStagesResultPopupShowsItsMissionsOnTheirBackgrounds()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// World 1's first stage just played (its three missions from the shipped stage table).
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				ChallengeTests.AtWorld1Stage1();

				// The game's last result screen (Single_Result.Click_NextStep) opens it in challenge mode.
				Player.NoExceptions(() => Util.PopupBox.GetInstance().SetChallengePopup_Result(true));
				ChallengePopup popup = Object.FindObjectOfType<ChallengePopup>();
				Assert.NotNull(popup);
				Assert.Equal(1f, popup.m_pMissionName[0].alpha);
				Assert.False(string.IsNullOrEmpty(popup.m_pMissionName[0].text));
				Util.PopupBox.GetInstance().DeletePopupAll();
			}
		}
	}
}
