using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>A made club's facilities, levelled up by its master through the facility tab's buttons.</summary>
	public class ClubTests5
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

		[Fact]
		public void TheClubHouseLevelledUpTwiceIsAtLevelThreeWhenItsMasterSignsInAgain()
		{
			WebServer server = Web.Start(true);
			ClubManager clubs = PlayerData.GetInstance().getClubManager();
			try
			{
				Player.NoExceptions(() => {
					Director.MenuDirector.GetInstance().m_bAutoLogin = false;
					Player.LoadScene("Menu_Login");
					StartupScene.Frames(1);
					Player.SignIn();
					Database.GetInstance().m_bDataLoad = false;
					Net_Data.GetInstance().m_nLoginData.sns_idx = "701";
					Login_Title.GetInstance().FinishDownloadContents();
					Player.Answered();
					// Slugger closes the replies' own club and makes Night Owls.
					FriendTests.Lobby(server, "701", "Slugger");
					Tap("ClubButton");
					Tap("1.User");
					Tap("m_userList/Grid/0/m_buttonType0/btn_ClubOut");
					Tap("btn_yes");
					Tap("ClubButton");
					Tap("m_ObjCreateClub");
					Tap("btn_ClubName");
					GameObject.Find("m_objSelectInput").GetComponent<UIInput>().value = "Night Owls";
					Tap("btn_Select");
					Tap("btn_Emblem");
					Tap("ClubEmblemListItem_0");
					Tap("btn_Change");
					Tap("popup/btn_OK");
					Tap("btn_Create");
					// The club house levelled up twice from the facility tab.
					Tap("2.Facility");
					for (int i = 0; i < 2; i++)
					{
						Tap("Facility0/m_objActive/m_objMasterBtn");
						Tap("m_objExPopup/btn_ExCall");
					}
					Assert.Equal(3, clubs.getMyClub().clubHouseLv);
					FriendTests.Lobby(server, "701");
					Tap("ClubButton");
					Assert.Equal(new[] { 3, 1, 1 }, new[] { clubs.getMyClub().clubHouseLv, clubs.getMyClub().stadiumLv, clubs.getMyClub().shopLv });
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
