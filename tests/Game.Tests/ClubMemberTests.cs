/*
 * Plays the club screens end to end by tapping their objects, with two accounts taking turns
 * against one local server. Tap waits for an active object at a path and sends it OnClick, letting
 * the request it causes be answered, and Type writes an input's value directly. InClub builds a
 * club with a master and one member, hands the server to each test's step, and in its finally puts
 * the shared singletons back and disposes the server, because state left in them would carry into
 * the next test.
 */
using System;
using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>A plain member's buttons, and the master's changes to its club (its facilities levelled up among them) seen by its members, through their club pages' buttons.</summary>
	public class ClubMemberTests
	{
		// A tap on the active object the path finds, then the reply its request asked for.
		static void Tap(string path)
		{
			GameObject go = null;
			// go is assigned inside the condition, so once RunUntil succeeds it holds the object
			// found; if nothing active turns up before the 3f limit, the assert fails and names
			// the path.
			Assert.True(Player.RunUntil(() => (go = GameObject.Find(path)) != null && go.activeInHierarchy, 3f), "no active " + path);
			go.SendMessage("OnClick");
			StartupScene.Frames(1);
			Player.Answered();
			StartupScene.Frames(2);
		}

		static void Type(string path, string text)
		{
			// No frames run here; the Tap on the confirm button that follows runs them.
			GameObject.Find(path).GetComponent<UIInput>().value = text;
		}

		// The title's start, then Slugger (the first key) makes Night Owls, Batter (the second) signs up to it and Slugger accepts him; then the step, on the club house Slugger is left in.
		static void InClub(string key, Action<WebServer> step)
		{
			// The key picks the accounts: key plus 1 is the master and key plus 2 the member, so
			// each test (64, 65, 70) signs in with accounts of its own.
			WebServer server = Web.Start(true);
			try
			{
				Player.NoExceptions(() => {
					Director.MenuDirector.GetInstance().m_bAutoLogin = false;
					Player.LoadScene("Menu_Login");
					StartupScene.Frames(1);
					Player.SignIn();
					Database.GetInstance().m_bDataLoad = false;
					Net_Data.GetInstance().m_nLoginData.sns_idx = key + "1";
					Login_Title.GetInstance().FinishDownloadContents();
					Player.Answered();
					// Slugger goes first, so Night Owls already exists when Batter, the last to
					// sign in, reaches the club list.
					foreach (string nick in new[] { "Slugger", "Batter" })
					{
						// the replies' own club closed by its row's button, then the club list
						FriendTests.Lobby(server, key + (nick == "Slugger" ? "1" : "2"), nick);
						Tap("ClubButton");
						Tap("1.User");
						Tap("m_userList/Grid/0/m_buttonType0/btn_ClubOut");
						Tap("btn_yes");
						Tap("ClubButton");
						if (nick == "Slugger")
						{
							Tap("m_ObjCreateClub");
							Tap("btn_ClubName");
							Type("m_objSelectInput", "Night Owls");
							Tap("btn_Select");
							Tap("btn_Emblem");
							Tap("ClubEmblemListItem_0");
							Tap("btn_Change");
							Tap("popup/btn_OK");
							Tap("btn_Create");
						}
					}
					// Batter, still signed in, asks to join the first club listed; the master then
					// signs in again and accepts from the join tab.
					Tap("m_ClubListGrid/ClubListItem_0/btn_Join");
					FriendTests.Lobby(server, key + "1");
					Tap("ClubButton");
					Tap("4.Join");
					Tap("ClubAcceptJoinListItem_0/btn_Accept");
					Tap("btn_yes");
					step(server);
				});
			}
			finally
			{
				// Runs even when the step throws, so the next test starts in the login view with
				// no popups, menu lock, club-creation flag or chat left over.
				ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
				Util.PopupBox.GetInstance().DeletePopupAll();
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				Net_Recv.GetInstance().m_bCreateTeam = false;
				Player.RemoveChat();
				server.Dispose();
			}
		}

		[Fact]
		public void APlainMemberHasTheLeaveButtonOnItsOwnRowAndTheMastersAndLeavesByIt()
		{
			InClub("64", server => {
				FriendTests.Lobby(server, "642");
				Tap("ClubButton");
				Tap("1.User");
				// Both rows must show only button set 2, with sets 0 and 1 hidden.
				foreach (string row in new[] { "0", "1" })
				{
					Transform shown = GameObject.Find("m_userList/Grid/" + row).transform;
					Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => shown.Find("m_buttonType" + i).gameObject.activeSelf));
				}
				// Leaving through row 1's out button must send club/signout and clear JoinClub.
				Tap("m_userList/Grid/1/m_buttonType2/btn_Out");
				Tap("btn_yes");
				Assert.Contains(server.Requests, r => r.Key == "club/signout");
				Assert.False(PlayerData.GetInstance().getClubManager().JoinClub);
			});
		}

		[Fact]
		public void TheMastersNameNoticeMemoAndPositionGivenAreSeenByTheMemberAndByTheMasterSignedInAgain()
		{
			InClub("65", server => {
				Tap("0.Cinfo");
				Tap("btn_Name");
				Type("inputKeyBoard", "Owls Two");
				Tap("btn_Ok");
				Tap("popup/btn_Yes");
				Tap("btn_ok");
				Tap("btn_Notice");
				Type("inputKeyBoard", "Practice at nine");
				Tap("btn_Ok");
				Tap("btn_ok");
				Tap("1.User");
				// Checkbox 1 in the position popup is what the later assert reads back as the
				// elite sprite on row 1.
				Tap("m_userList/Grid/1/m_buttonType1/btn_Position");
				Tap("m_btCheckBox1");
				Tap("btnOK");
				Tap("m_userList/Grid/0/m_buttonType0/btn_Memo");
				Type("inputMemo", "Hello owls");
				Tap("btnOK");
				// This one reference is read again after each later sign-in, so the checks see
				// what that sign-in's lobby reply left in it.
				ClubManager clubs = PlayerData.GetInstance().getClubManager();
				// Member first, then the master signed in again, so both must get the changes back
				// from the server rather than from the master's own session.
				foreach (string key in new[] { "652", "651" })
				{
					FriendTests.Lobby(server, key);
					Tap("ClubButton");
					Assert.Equal(new[] { "Owls Two", "Practice at nine" }, new[] { clubs.getMyClub().name, clubs.getMyClub().notice });
					Tap("1.User");
					Assert.Equal("Hello owls", GameObject.Find("m_userList/Grid/0").GetComponent<Club_UserInfoList>().m_momo.text);
					Assert.Equal("common_club_list_elite", GameObject.Find("m_userList/Grid/1").GetComponent<Club_UserInfoList>().m_clubPosition.spriteName);
				}
			});
		}

		[Fact]
		public void TheClubHouseLevelledUpTwiceIsAtLevelThreeForTheMemberAndTheMasterSignedInAgain()
		{
			InClub("70", server => {
				ClubManager clubs = PlayerData.GetInstance().getClubManager();
				Tap("2.Facility");
				// Two level-ups from the starting level 1 give clubHouseLv 3.
				for (int i = 0; i < 2; i++)
				{
					Tap("Facility0/m_objActive/m_objMasterBtn");
					Tap("m_objExPopup/btn_ExCall");
				}
				Assert.Equal(3, clubs.getMyClub().clubHouseLv);
				foreach (string key in new[] { "702", "701" })
				{
					FriendTests.Lobby(server, key);
					Tap("ClubButton");
					// Stadium and shop still at 1 show that only the club house moved.
					Assert.Equal(new[] { 3, 1, 1 }, new[] { clubs.getMyClub().clubHouseLv, clubs.getMyClub().stadiumLv, clubs.getMyClub().shopLv });
				}
			});
		}
	}
}
