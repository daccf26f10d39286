using System;
using System.IO;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	static partial class Player
	{
		static bool[] s_SavedTutorial;

		/// <summary>
		/// A server answering from the replies file, its account named Slugger with its team (1) made, and the
		/// client pointed at it. With replies, the test's changes to the file, every path then answered from them.
		/// </summary>
		public static WebServer RepliesServer(Action<LitJson.JsonData> replies = null)
		{
			Start();
			WebServer server = new WebServer(Path.Combine(AppContext.BaseDirectory, "replies.json"));
			server.Start();
			LitJson.JsonData json = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json")));
			json["login"]["account_info"][2] = "Slugger";
			json["login"]["account_info"][3] = 1;
			json["login/accountteaminfo"]["team_idx"] = 1;
			string[] paths = { "login", "login/accountteaminfo" };
			if (replies != null)
			{
				replies(json);
				paths = json.Keys.ToArray();
			}
			foreach (string path in paths)
				server.AnswerPath(path, json[path].ToJson().Substring(1, json[path].ToJson().Length - 2));
			BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(server.Config(server.Port));
			return server;
		}

		/// <summary>
		/// The replies' account (every tutorial done) logged in through the title, as the login scene runs its table
		/// load and login, and Menu_Main entered on the lobby, as the title's tap enters it, the lobby's own checks
		/// answered; no exception may be logged on the way in. What an earlier test left goes first: its popups, a
		/// guest or challenge mode, a menu button's or card change's request still out, the account's gear.
		/// LeaveLobby puts the tutorial back.
		/// </summary>
		public static WebServer EnterLobby(Action<LitJson.JsonData> replies = null)
		{
			WebServer server = RepliesServer(replies);
			s_SavedTutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();
			Util.PopupBox.GetInstance().DeletePopupAll();
			MenuDirector director = MenuDirector.GetInstance();
			director.m_bAutoLogin = false;
			// (the replies' account signs in on the platform, as no guest)
			director.m_bGuest = false;
			director.m_bChallengeMode = false;
			director.m_bChallengeReturnStage = false;
			SignIn();
			// (and its friends, none, as the sign-in's user info asks for them; the challenge's friends' places are asked for with them)
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList(0, 0));
			LoadScene("Menu_Login");
			StartupScene.Frames(1);
			Database.GetInstance().m_bDataLoad = false;
			PlayerData.GetInstance().m_bLoad = false;
			// A first start's league rank (none) with no ranking page open, no menu button's or card change's request
			// left out, no today's player held (the shop's scout tab draws the one held), and the account owns no gear
			// (the replies' gear info).
			Net_Data.GetInstance().m_LeagueInSave = 0;
			Net_Data.GetInstance().m_stTodayPlayerInfo.nTime = 0;
			Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
			Net_Data.GetInstance().m_bCard_Change_Flag = false;
			director.m_bRankPage = false;
			UserInfo.GetInstance().m_stTotalEquipHaveList_new.Clear();
			UserInfo.GetInstance().m_stBatEquipHaveList_new.Clear();
			UserInfo.GetInstance().m_stPitEquipHaveList_new.Clear();
			Login_Title.GetInstance().FinishDownloadContents();
			for (int i = 0; i < Database.GetInstance().m_stTutorial.bTutorialData.Length; i++)
				Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
			// (and no step an earlier test's new account was shown left current: challenge mode takes its first as running)
			Util.TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
			Assert.True(RunUntil(() => server.Requests.Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO)) && Net_Data.GetInstance().m_RecvMsg != string.Empty));
			StartupScene.Frames(2);
			// The title's tap: Menu_Main, its stadium without its own start (the intro), then the lobby page (with the start page
			// the challenge's versus page stands on).
			LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu", "3.StartPage");
			MainMenu.GetInstance().enabled = false;
			// (what that start does first: no rival team of an earlier battle kept, no tutorial running)
			PlayerData.GetInstance().m_RivalTeam.Clear();
			director.m_bTutorial = false;
			NoExceptions(() => {
				ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
				// (the lobby's own checks answered: its check, the energy's)
				RunUntil(() => server.Requests.Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_LOBBYCHECK)) && server.Requests.Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_ENERGYCHECK)) && !Locked && !Net_Data.GetInstance().m_bMenu_Btn_Flag, 5f);
				Answered();
				StartupScene.Frames(5);
			});
			Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
			return server;
		}

		/// <summary>
		/// The chat managers Menu_Main made (kept across scenes) go and the chat socket closes, with no reconnect
		/// wanted, as the program's end takes them: no chat of an earlier test logs in to a later test's server.
		/// </summary>
		public static void RemoveChat()
		{
			foreach (GameObject chat in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => go.name == "98_Chat_Manager"))
				UnityEngine.Object.DestroyImmediate(chat);
			CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.CHAT);
		}

		/// <summary>Leaves the lobby EnterLobby entered: its popups and page, the tutorial as it was, the server, the scene.</summary>
		public static void LeaveLobby(WebServer server)
		{
			Util.PopupBox.GetInstance().DeletePopupAll();
			ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
			if (s_SavedTutorial != null)
				s_SavedTutorial.CopyTo(Database.GetInstance().m_stTutorial.bTutorialData, 0);
			s_SavedTutorial = null;
			Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
			// (a challenge page the test opened leaves no challenge mode to the next test's menu)
			MenuDirector.GetInstance().m_bChallengeMode = false;
			MenuDirector.GetInstance().m_bChallengeReturnStage = false;
			server.Dispose();
			Leave();
		}
	}
}
