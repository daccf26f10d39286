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
	/// <summary>The pages of Menu_Main, opened from their prefabs on the server stand-in's account.</summary>
	public class ViewTests
	{
		[Fact]
		public void ThePagesOpenOnTheRepliesAccountWithoutAnException()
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
				// The title's table load and login, past the tutorial; the reply chain ends on the lobby.
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				UserInfo.GetInstance().m_stUserInfo.Clear();
				for (int i = 0; i < Database.GetInstance().m_stTutorial.bTutorialData.Length; i++)
					Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
				// The login as the title sends it; its chain ends on the lobby, which opens below in
				// Menu_Main as it stands after the login.
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN);
				Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO)) && Net_Data.GetInstance().m_RecvMsg != string.Empty));
				StartupScene.Frames(2);
				Player.LoadScene("Menu_Main", "Panel", "Frame_Top");
				Player.SoundInScene();
				LobbyScene.Build();
				List<string> errors = new List<string>();
				Application.RegisterLogCallback((condition, stackTrace, type) => {
					if (type == LogType.Exception)
						errors.Add(ViewManager.GetInstance().m_eViewMode + ": " + condition + "\n" + stackTrace);
				});
				try
				{
					// (the other pages wait on account data the replies do not hold yet)
					foreach (eMANU view in new[] { eMANU.LOBBY, eMANU.MAIL, eMANU.MiSSION, eMANU.MODESELECT1, eMANU.SINGLE, eMANU.CHALLENGE, eMANU.CARDMIX, eMANU.FRIENDMANAGE })
					{
						ViewManager.GetInstance().ChangeView(view);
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
