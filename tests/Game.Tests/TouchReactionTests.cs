using Director;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The menus' animated players: the lobby character's and the cheerleader's touch.</summary>
	public class TouchReactionTests
	{
		[Fact]
		public void ATapOnTheLobbysCharacterPlaysItsTouchReactionAndTheTwentiethTurnsTheStadiumToTheOtherCharacter()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				MenuDirector director = MenuDirector.GetInstance();
				int nPage = director.m_nLobbyPage;
				try
				{
					Player.NoExceptions(() => {
						string strShown = nPage == 0 ? "MainMenu/objbatter" : "MainMenu/objPitcher";
						Animator anim = GameObject.Find(strShown).GetComponent<Animator>();
						anim.SetInteger("Touch", -1);
						Player.Tap(strShown);
						Assert.NotEqual(-1, anim.GetInteger("Touch"));
						Assert.Equal(nPage, director.m_nLobbyPage);
						for (int i = 1; i < MainLobbyPage.OPEN_SEVEN_DAY; i++)
							Player.Tap(strShown);
						Assert.Equal(1 - nPage, director.m_nLobbyPage);
						Assert.Equal(1 - nPage, PlayerPrefs.GetInt("VIEW"));
					});
				}
				finally
				{
					director.m_nLobbyPage = nPage;
					PlayerPrefs.SetInt("VIEW", nPage);
				}
			}
		}

		[Fact]
		public void ATapOnATutorialsCheerleaderPlaysHerTouchReaction()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				try
				{
					Player.NoExceptions(() => {
						// The challenge tutorial's first step, as the lobby shows it, with the cheerleader beside its text.
						Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[(int)EnumList.eTUTORIAL.MENU_CAHLLENGE_1] = false;
						Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_1, 0);
						StartupScene.Frames(2);
						Animator anim = GameObject.Find("cheer_new(Clone)").GetComponent<Animator>();
						anim.SetInteger("Touch", -1);
						Player.Tap("cheer_new(Clone)");
						Assert.NotEqual(-1, anim.GetInteger("Touch"));
					});
				}
				finally
				{
					Util.TutorialMgr.GetInstance().ClosePop();
					// (and no challenge tutorial is left running: a later challenge page would confirm world 1 at once)
					Util.TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
				}
			}
		}
	}
}
