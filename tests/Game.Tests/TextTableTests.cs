using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The jobs that read the game's text table (c_dbfile/magutext_kr.xml, shipped in
	/// src/Assets/Resources Bundles_kr), which the title screen loads as it starts.
	/// </summary>
	public class TextTableTests
	{
		[Fact]
		public void TheTitleLoadsTheTextTableAndTheFriendSearchThenSendsTheNameTyped()
		{
			using (WebServer server = Web.Start())
			{
				using (new StartupScene("Menu_Login"))
				{
					// The title screen as the login scene starts it.
					Database.GetInstance().m_isXmlTextRoad = false;
					MenuDirector.GetInstance().m_bAutoLogin = false;
					StartupScene.Frames(1);
					Assert.True(Database.GetInstance().m_isXmlTextRoad);
				}

				// The search box of the friend page (the page's own start lays out its art, so it stays off).
				Net_FriendManagement.GetInstance().m_listGameFriendData.Clear();
				Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend.Clear();
				ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
				GameObject go = new GameObject("0.FriendManagePage");
				go.SetActive(false);
				FriendManagementDriven page = go.AddComponent<FriendManagementDriven>();
				page.m_SearchFriend = new GameObject("SearchFriend").AddComponent<UIInput>();
				page.m_SearchFriend.value = "yoon";

				server.Answer(EnumList.eWEBCOMM.FRIEND_GAMESEARCH, "\"account_idx\":404,\"nickname\":\"Yoon\"");
				page.SearchFriendBtn();
				Assert.True(Player.RunUntil(() => server.Requests.Count == 1 && Net_Data.GetInstance().m_RecvMsg != string.Empty));
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.FRIEND_GAMESEARCH), server.Requests[0].Key);
				Assert.Equal("yoon", (string)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["nickname"]);
				Object.DestroyImmediate(go);
			}
		}
	}
}
