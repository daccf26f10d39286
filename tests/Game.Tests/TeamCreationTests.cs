using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TeamCreationTests
	{
		/// <summary>
		/// Team creation as Menu_Main opens it for a teamless account: a team picked on the logo list,
		/// a nickname typed and checked by the server, the confirm popup's yes creating the team.
		/// </summary>
		[Fact]
		public void ANewAccountPicksATeamAndANicknameAndTheCreatedTeamShowsItsStartingMembers()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Login", "Panel"))
			{
				int nTutorialSkip = MenuDirector.GetInstance().m_nTutorialSkip;
				bool[] bTutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();
				server.Answer(EnumList.eWEBCOMM.LOGIN, "\"account_info\":[77,1,\"\",-1,1,0,100,100,\"F\"],\"notice_info\":[],"
					+ "\"game_account_info\":[500,20,3,30,5,10,40,1,1,0,0],\"bat_info\":[5,5,600,0,0],\"ui_concept\":[0,0,0,0,0,0,0,0,0,0],"
					+ "\"daily_mission_info\":[],\"weekly_mission_info\":[],\"monthly_mission_info\":[]");
				server.Answer(EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK, "");
				server.Answer(EnumList.eWEBCOMM.GAME_TEAMCREATE, "\"team_idx\":1,\"have_player_info\":[[1001,200001,0,0,1,0],[1101,100001,1,0,1,0]],"
					+ "\"lineup_info\":[[0,0,1001,2],[1,0,1101]]");
				// The player signed in on the platform before the login.
				if (SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo == null)
					SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetUserInfo(new SeldeTraAccount.SeldeTraAccountUserInfo("rookie", "77", "none", false, "77", "77"));
				// The text table, as the download loads it, and the card and team tables, as the title does.
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				PlayerData.GetInstance().InitLoad();
				// A build without the tutorial (the lobby marks every step done), started afresh (no challenge left open).
				MenuDirector.GetInstance().m_nTutorialSkip = 0;
				MenuDirector.GetInstance().m_bChallengeMode = false;
				try
				{
					Player.NoExceptions(() => {
						// A teamless account's login opens the lobby's stadium on team creation.
						server.Request(EnumList.eWEBCOMM.LOGIN);
						Assert.True(Player.RunUntil(() => GameObject.Find("CreateTeamPage_New/SelectTeamPage") != null));
						// The logo list centres the one in the middle when it starts; a tap on the first picks that.
						StartupScene.Frames(1);
						GameObject.Find("SelectTeamPage/Scroll/0").SendMessage("OnClick");
						GameObject.Find("CreateTeamPage_New/Next").SendMessage("OnClick");
						UIInput input = GameObject.Find("NickName").GetComponent<UIInput>();
						input.value = "Slugger";
						input.Submit();
						GameObject.Find("NickName").transform.parent.Find("Yes").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<CreateTeamInfoCheck>() != null));
						Object.FindObjectOfType<CreateTeamInfoCheck>().transform.Find("Yes").SendMessage("OnClick");
						Assert.True(Player.RunUntil(() => GameObject.Find("CreateTeamPage_New/MainStartingMemberPage") != null));
					});
					string[] paths = server.Requests.Select(r => r.Key).ToArray();
					Assert.Equal(new[] { "login", "login/nicknamecheck", "game/teamcreate" }, paths);
					LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests[2].Value);
					Assert.Equal("Slugger", (string)body["nickname"]);
					Assert.Equal(CreateTeamDataManager.instance.CreateTeamData[0].m_TeamDBIdx, (int)body["team_idx"]);
					Assert.Equal("Slugger", UserInfo.GetInstance().m_stUserInfo.strNickName);
					Assert.Equal(1, UserInfo.GetInstance().m_stUserInfo.nTeamIndex);
					// The page shows the picked team's first starting batter.
					BatterInfo first = PlayerData.GetInstance().m_BasicTeam[UserInfo.GetInstance().m_stUserInfo.nTeamIdx].m_tblBI[0];
					Assert.EndsWith(" " + first.player.name, Object.FindObjectOfType<MainStartingMemberPage>().m_ulMemberName.text);
				}
				finally
				{
					MenuDirector.GetInstance().m_nTutorialSkip = nTutorialSkip;
					bTutorial.CopyTo(Database.GetInstance().m_stTutorial.bTutorialData, 0);
					Util.TutorialMgr.GetInstance().ClosePop();
					Net_Recv.GetInstance().m_bCreateTeam = false;
				}
			}
		}
	}
}
