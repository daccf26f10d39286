using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Clubs between two accounts of one server, as their club pages' buttons reach them.</summary>
	public class ClubJoinTests
	{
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

		// The lobby's club button on the replies' own club, which the account closes (its row's button, the box's yes), then the club list it opens.
		static void ClubList()
		{
			Tap("ClubButton");
			Tap("1.User");
			Tap("m_userList/Grid/0/m_buttonType0/btn_ClubOut");
			Tap("btn_yes");
			Tap("ClubButton");
		}

		static string[] Members()
		{
			return PlayerData.GetInstance().getClubManager().m_stUserInfo.Select(u => u.strNickName).ToArray();
		}

		[Fact]
		public void AClubOneAccountMadeIsFoundByAnotherWhoseSignUpItsMasterAcceptsAndBothListBoth()
		{
			WebServer server = Web.Start(true);
			ClubManager clubs = PlayerData.GetInstance().getClubManager();
			try
			{
				Player.NoExceptions(() => {
					// The title's start on the first key: the local tables (the club house reads its grades), then its login.
					Director.MenuDirector.GetInstance().m_bAutoLogin = false;
					Player.LoadScene("Menu_Login");
					StartupScene.Frames(1);
					Player.SignIn();
					Database.GetInstance().m_bDataLoad = false;
					Net_Data.GetInstance().m_nLoginData.sns_idx = "601";
					Login_Title.GetInstance().FinishDownloadContents();
					Player.Answered();

					// Slugger makes Night Owls: its name typed, the first emblem.
					FriendTests.Lobby(server, "601", "Slugger");
					ClubList();
					Tap("m_ObjCreateClub");
					Tap("btn_ClubName");
					GameObject.Find("m_objSelectInput").GetComponent<UIInput>().value = "Night Owls";
					Tap("btn_Select");
					Tap("btn_Emblem");
					Tap("ClubEmblemListItem_0");
					Tap("btn_Change");
					Tap("popup/btn_OK");
					Tap("btn_Create");

					// Batter finds it, Slugger its master, in his club list and signs up.
					FriendTests.Lobby(server, "602", "Batter");
					ClubList();
					ClubInfo found = Net_Data.GetInstance().recvClubList.Single();
					Assert.Equal(new[] { "Night Owls", "Slugger" }, new[] { found.name, found.bossName });
					Tap("m_ClubListGrid/ClubListItem_0/btn_Join");
					Assert.Equal("Night Owls", Net_Data.GetInstance().recvJoinList.Single().name);

					// Slugger's acceptance tab lists Batter, who is accepted; the member tab lists both.
					FriendTests.Lobby(server, "601");
					Tap("ClubButton");
					Tap("4.Join");
					Assert.Equal("Batter", clubs.getSignUpList().Single().nickName);
					Tap("ClubAcceptJoinListItem_0/btn_Accept");
					Tap("btn_yes");
					Tap("1.User");
					Assert.Equal(new[] { "Slugger", "Batter" }, Members());

					// Batter's club is Night Owls, a member of it; its member tab lists both.
					FriendTests.Lobby(server, "602");
					Tap("ClubButton");
					Assert.Equal("Night Owls", clubs.getMyClub().name);
					Assert.False(clubs.ClubBoss);
					Tap("1.User");
					Assert.Equal(new[] { "Slugger", "Batter" }, Members());
				});
			}
			finally
			{
				ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
				Util.PopupBox.GetInstance().DeletePopupAll();
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				Net_Recv.GetInstance().m_bCreateTeam = false;
				Player.RemoveChat();
				server.Dispose();
			}
		}
	}
}
