global using WebServer = Server.WebServer;
using Network_Web;

namespace Game.Tests
{
	/// <summary>The server stand-in's web part for the tests: started on loopback with no replies but those each test sets.</summary>
	static class Web
	{
		/// <summary>Starts a server (with the replies file's account when asked) and points the client at it, as the downloader hands on the gateway's config.</summary>
		public static WebServer Start(bool bReplies = false)
		{
			Player.Start();
			// The page and popups a test before left open go, as a new scene would take them.
			UIManager.ViewManager views = UIManager.ViewManager.GetInstance();
			UIManager.eMANU eView = views.m_eViewMode;
			views.ChangeView(UIManager.eMANU.LOGIN);
			views.m_eViewMode = eView;
			Util.PopupBox.GetInstance().DeletePopupAll();
			// A new or returning user's missions an earlier test's login loaded end with that test.
			AchieveManager.instance.userType = 0;
			// (and the achievement it loaded: past the last level, which no progress moves)
			AchieveManager.instance.LoadAchieves();
			AchieveManager.instance.currentLevel = AchieveManager.instance.totalLevel;
			AchieveManager.instance.LoadAchieves();
			typeof(Mission_NewReturnUserMgr).GetField("m_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			// (and the mission page's tab kept for a return to it, which its page's back button forgets)
			typeof(MissionPage).GetField("m_TabIdx", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, -1);
			// (and the weekly rank reward an earlier test's login left due, which a lobby entry would start)
			Data_Base.UserInfo.GetInstance().m_stUserInfo.nLastServerWeek = Data_Base.UserInfo.GetInstance().m_stUserInfo.nServerWeek;
			// (and today's player an earlier test's server offered, which the shop's scout tab draws while its time runs)
			Net_Data.GetInstance().m_stTodayPlayerInfo.nTime = 0;
			WebServer server = new WebServer(bReplies ? System.IO.Path.Combine(System.AppContext.BaseDirectory, "replies.json") : null);
			server.Start();
			BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(server.Config(server.Port));
			return server;
		}

		/// <summary>Sends a request the way the screens do and runs frames until its reply was handled.</summary>
		public static LitJson.JsonData Request(this WebServer server, EnumList.eWEBCOMM eType)
		{
			int nBefore = server.Requests.Count;
			Net_Mgr.GetInstance().Web_Request(eType);
			Player.RunUntil(() => server.Requests.Count > nBefore && Net_Data.GetInstance().m_RecvMsg != string.Empty);
			// (a reply an earlier step left unhandled meets that wait too: this request's reply, and those of the requests it
			// brings, are handled here, not in the next step or test)
			Player.Answered();
			return LitJson.JsonMapper.ToObject(server.Requests[nBefore].Value);
		}
	}
}
