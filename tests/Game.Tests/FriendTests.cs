using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Friends between two accounts of one server, as their friends pages' buttons reach them.</summary>
	public class FriendTests
	{
		/// <summary>Signs the key's account in (its team made first, when a nickname is given) and waits for the lobby its login ends on.</summary>
		internal static void Lobby(WebServer server, string strKey, string strNickName = null)
		{
			ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
			Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList(0, 0));
			Player.SignIn();
			UserInfo.GetInstance().m_stUserInfo.Clear();
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
			Net_Data.GetInstance().m_nLoginData.sns_idx = strKey;
			Net_Data.GetInstance().m_nServerVersion = 0;
			if (strNickName != null)
			{
				server.Request(EnumList.eWEBCOMM.LOGIN);
				Net_Data.GetInstance().m_strBufNickName = strNickName;
				CreateTeamDataManager.instance.m_iTeamIdx = 0;
				server.Request(EnumList.eWEBCOMM.GAME_TEAMCREATE);
				Net_Recv.GetInstance().m_bCreateTeam = false;
			}
			int nBefore = server.Requests.Count;
			server.Request(EnumList.eWEBCOMM.LOGIN);
			Assert.True(Player.RunUntil(() => Object.FindObjectOfType<MainLobbyPage>() != null && server.Requests.Skip(nBefore).Any(r => r.Key == "game/energycheck") && !Player.Locked));
			Player.Answered();
			StartupScene.Frames(2);
		}

		// A tap on the active object the path finds, then the reply its request asked for.
		static void Tap(string path)
		{
			GameObject go = null;
			Assert.True(Player.RunUntil(() => (go = GameObject.Find(path)) != null && go.activeInHierarchy, 3f), "no active " + path);
			go.SendMessage("OnClick");
			StartupScene.Frames(1);
			Player.Answered();
			StartupScene.Frames(2);
		}

		// The lobby's quick menu opens the friends page on the server's friend list; its request tab asks for the requests.
		static void OpenRequests(WebServer server)
		{
			int nBefore = server.Requests.Count;
			Tap("btnQuickMenu0");
			Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.FRIENDMANAGE && server.Requests.Skip(nBefore).Any(r => r.Key == "friend/maguuserlist") && !Player.Locked));
			Player.Answered();
			StartupScene.Frames(2);
			Tap("0.FriendManagePage/m_TabBtn3");
			Assert.True(Player.RunUntil(() => server.Requests.Skip(nBefore).Any(r => r.Key == "friend/requestandrecommendlist") && !Player.Locked));
			Player.Answered();
			StartupScene.Frames(2);
		}

		static string[] Friends()
		{
			return Net_FriendManagement.GetInstance().m_listGameFriendData.Select(f => f.strUserName).ToArray();
		}

		[Fact]
		public void OneAccountsRequestReachesTheOtherWhoAcceptsItAndBothListEachOther()
		{
			using (WebServer server = Web.Start(true))
			{
				Net_FriendManagement.ST_REQUEST_FRIEND_RECOMMANDS req = Net_FriendManagement.GetInstance().m_stRequestFriendRecommands;
				PlayerPrefs.SetString("FriendList", "");
				Net_Data.GetInstance().m_strFriendReqList = string.Empty;
				Net_Data.GetInstance().m_stClientFriendReqList = null;
				MenuDirector.GetInstance().m_bGuest = false;
				try
				{
					Player.NoExceptions(() => {
						Lobby(server, "501", "Slugger");
						Lobby(server, "502", "Batter");
						// Batter asks Slugger, recommended to him, by the row's request button.
						OpenRequests(server);
						Assert.Equal("Slugger", req.m_listRecommFriend[0].strGameName);
						Tap("m_gridRecommendFriend/FriendReq_0/btn_Request");
						Assert.Contains(server.Requests, r => r.Key == "friend/request" && r.Value.Contains("\"friend_account_idx\":" + WebServer.FirstAccount));

						// Slugger finds Batter's request among his own and accepts it.
						Lobby(server, "501");
						OpenRequests(server);
						int nBatter = req.m_listRecvReqFriend.FindIndex(r => r.strGameName == "Batter");
						Assert.True(nBatter >= 0);
						Assert.DoesNotContain("Batter", Friends());
						Tap("m_gridRequestFriend/FriendReq_" + nBatter + "/btn_Yes");
						Tap("btn_yes");
						Assert.Contains(server.Requests, r => r.Key == "friend/requestresult" && r.Value.Contains("\"is_accept\":1"));

						// Each lists the other as a friend from the server; the request is gone.
						Lobby(server, "501");
						OpenRequests(server);
						Assert.Contains("Batter", Friends());
						Assert.DoesNotContain(req.m_listRecvReqFriend, r => r.strGameName == "Batter");
						Lobby(server, "502");
						OpenRequests(server);
						Assert.Contains("Slugger", Friends());
					});
				}
				finally
				{
					ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
					Util.PopupBox.GetInstance().DeletePopupAll();
					Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
					Net_Recv.GetInstance().m_bCreateTeam = false;
					Player.RemoveChat();
				}
			}
		}
	}
}
