using System.Linq;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The stadium tab's level as the server stand-in keeps it.</summary>
	public class SocialTests7
	{
		static void Tap(GameObject go, string path)
		{
			Assert.True(go != null && go.activeInHierarchy, "no active " + path);
			go.SendMessage("OnClick");
			StartupScene.Frames(1);
			Player.Answered();
			StartupScene.Frames(2);
		}

		static void Tap(string path)
		{
			GameObject go = null;
			Player.RunUntil(() => (go = GameObject.Find(path)) != null, 3f);
			Tap(go, path);
		}

		// The stadium tab's upgrade button, the popup's upgrade and, once its gauge ends, its buttons to close it.
		static void LevelUp()
		{
			Tap("m_TabPanel0/btn_StadiumUp");
			Assert.True(Player.RunUntil(() => Object.FindObjectOfType<StadiumUpPopup>() != null, 3f));
			Transform popup = Object.FindObjectOfType<StadiumUpPopup>().transform;
			Tap(popup.Find("m_ButtonType0").gameObject, "m_ButtonType0");
			Assert.True(Player.RunUntil(() => popup.Find("m_ButtonType1").gameObject.activeSelf, 8f));
			Tap(popup.Find("m_ButtonType1").gameObject, "m_ButtonType1");
			Tap(popup.Find("btn_Close").gameObject, "btn_Close");
		}

		// The top frame's friends button: the friends page, then its stadium tab.
		static void OpenStadium()
		{
			Tap("Frame_Top/btnSocial");
			Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") != null && !Player.Locked, 5f));
			StartupScene.Frames(2);
			Tap("0.FriendManagePage/m_TabBtn0");
			Assert.True(Player.RunUntil(() => !Player.Locked, 5f));
		}

		static string Level()
		{
			return GameObject.Find("0.FriendManagePage/m_StadiumText1").GetComponent<UILabel>().text;
		}

		[Fact]
		public void TheStadiumsLevelUpsStayWhenItsTabIsOpenedAgain()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					OpenStadium();
					Assert.Equal("LV.1", Level());
					LevelUp();
					LevelUp();
					Assert.Equal("LV.3", Level());
					// Back to the lobby and the stadium tab again: its info gives the level the two level-ups made.
					Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") == null, 5f));
					string path = WebServer.PathOf(EnumList.eWEBCOMM.GAME_STADIUMBASICINFO);
					int nAsked = server.Requests.Count(r => r.Key == path);
					OpenStadium();
					Assert.Equal(nAsked + 1, server.Requests.Count(r => r.Key == path));
					Assert.Equal("LV.3", Level());
				});
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}
	}
}
