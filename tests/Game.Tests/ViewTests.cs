using System;
using System.Collections.Generic;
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
	/// <summary>The pages and popups of Menu_Main, opened from their prefabs on the server stand-in's account.</summary>
	public class ViewTests
	{
		[Fact]
		public void ThePagesOpenOnTheRepliesAccountWithoutAnException()
		{
			OpenInTheLobby(() => {
				// (the other pages wait on account data the replies do not hold yet)
				List<Action> opens = new[] { eMANU.LOBBY, eMANU.MAIL, eMANU.MiSSION, eMANU.MODESELECT1, eMANU.SINGLE, eMANU.CHALLENGE, eMANU.CARDMIX, eMANU.TEAM, eMANU.HOMERUN, eMANU.ITEM, eMANU.EQUIT, eMANU.FRIENDMANAGE, eMANU.SHOP, eMANU.BOOKPAGE, eMANU.LOBBY }
					.Select(view => (Action)(() => ViewManager.GetInstance().ChangeView(view))).ToList();
				// Pages that the replies to a pick's request open: the home-run battle (the mode
				// select's pick), the club house (the lobby's club button; the account is in a
				// club), then the club list on the same data.
				opens.Add(MethodsManager.GetInstance().BattleHomerunSelect);
				// The battle modes' select (the lobby's right mode button), its left pick the battle
				// season, first of the battle pages: no opponent known yet.
				opens.Add(() => ViewManager.GetInstance().ChangeView(eMANU.MODESELECT2));
				opens.Add(() => { ModeSelectPage.GetInstance().LeftModeSelect(); Assert.Equal(eMANU.NEW_SEASON_BATTLE, ViewManager.GetInstance().m_eViewMode); });
				opens.Add(() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_INFO));
				opens.Add(() => ViewManager.GetInstance().ChangeView(eMANU.CLUBSYSTEM_));
				// The card battle from the lobby: the items its league check asks for, then the
				// ranking page's ready button (the ranking page is a popup, not opened here).
				opens.Add(() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY));
				opens.Add(() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_BASICINFO));
				opens.Add(() => CB_Util.GetInstance().Set_BattleMenu(false));
				// The mix formulas as the team page's button asks for them.
				opens.Add(() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO));
				// The single season's level pick (normal) creates the season, whose reply opens the
				// single page; then the season's record ranks.
				opens.Add(() => PopupCtrl.GetInstance().CallBackSingleLevelSetting(new GameObject("1")));
				opens.Add(() => ViewManager.GetInstance().ChangeView(eMANU.RECORDRANK));
				return opens;
			});
		}

		[Fact]
		public void ThePopupsOpenOnTheRepliesAccountWithoutAnException()
		{
			OpenInTheLobby(() => Popups.Lobby().Concat(Popups.Shop()).Concat(Popups.Team()).Concat(Popups.Club()).Concat(Popups.Modes()).ToList());
		}

		/// <summary>Logs the server's account in, enters Menu_Main and runs each open, ten frames each, closing the popups after it; no exception may be logged.</summary>
		static void OpenInTheLobby(Func<List<Action>> opens)
		{
			Player.Start();
			bool[] savedTutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();
			using (WebServer server = new WebServer(Path.Combine(AppContext.BaseDirectory, "replies.json")))
			{
				server.Start();
				// The account of the replies, its team (1) made.
				LitJson.JsonData replies = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json")));
				replies["login"]["account_info"][2] = "Slugger";
				replies["login"]["account_info"][3] = 1;
				replies["login/accountteaminfo"]["team_idx"] = 1;
				foreach (string path in new[] { "login", "login/accountteaminfo" })
					server.AnswerPath(path, replies[path].ToJson().Substring(1, replies[path].ToJson().Length - 2));
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(server.Config(server.Port));
				// The title as the login scene runs it, past the tutorial: its table load (a first
				// start's) and the login, whose reply chain ends on the title.
				MenuDirector.GetInstance().m_bAutoLogin = false;
				Player.SignIn();
				// (and its friends, none, as the sign-in's user info asks for them)
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList(0, 0));
				Player.LoadScene("Menu_Login");
				StartupScene.Frames(1);
				Database.GetInstance().m_bDataLoad = false;
				PlayerData.GetInstance().m_bLoad = false;
				// A first start's league rank (none) with no ranking page open, and the account owns no gear (the replies' gear info).
				Net_Data.GetInstance().m_LeagueInSave = 0;
				MenuDirector.GetInstance().m_bRankPage = false;
				UserInfo.GetInstance().m_stTotalEquipHaveList_new.Clear();
				UserInfo.GetInstance().m_stBatEquipHaveList_new.Clear();
				UserInfo.GetInstance().m_stPitEquipHaveList_new.Clear();
				Login_Title.GetInstance().FinishDownloadContents();
				for (int i = 0; i < Database.GetInstance().m_stTutorial.bTutorialData.Length; i++)
					Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
				Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO)) && Net_Data.GetInstance().m_RecvMsg != string.Empty));
				StartupScene.Frames(2);
				// A tap on the title enters Menu_Main: its stadium without its own start (the intro).
				Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
				MainMenu.GetInstance().enabled = false;
				// (what that start does first: no tutorial running)
				MenuDirector.GetInstance().m_bTutorial = false;
				List<string> errors = new List<string>();
				Application.RegisterLogCallback((condition, stackTrace, type) => {
					if (type == LogType.Exception)
						errors.Add(ViewManager.GetInstance().m_eViewMode + ": " + condition + "\n" + stackTrace);
				});
				try
				{
					foreach (Action open in opens())
					{
						open();
						// The reply it asked for, as the lock box its request put up waits for it (a
						// slow reply would land in the next open).
						Player.RunUntil(() => !Player.Locked, 5f);
						StartupScene.Frames(10);
						Util.PopupBox.GetInstance().DeletePopupAll();
					}
				}
				finally
				{
					Application.RegisterLogCallback(null);
					ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
					savedTutorial.CopyTo(Database.GetInstance().m_stTutorial.bTutorialData, 0);
				}
				Assert.True(errors.Count == 0, string.Join("\n", errors.Select(e => string.Join("\n", e.Split('\n').Take(3)))));
			}
		}
	}
}
