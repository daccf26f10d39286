using System;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>The home-run derby of an account still in its tutorial (the lobby of ModeTapTests).</summary>
	public partial class ModeTapTests
	{
		/// <summary>
		/// The account's derby steps (from MENU_CAHLLENGE_16 on) and the single game's strike-zone
		/// step not seen yet, the tutorial running, as a new account has them; put back after.
		/// </summary>
		sealed class NewAccountsTutorial : IDisposable
		{
			public NewAccountsTutorial()
			{
				bool[] data = Database.GetInstance().m_stTutorial.bTutorialData;
				for (int i = (int)EnumList.eTUTORIAL.MENU_CAHLLENGE_16; i <= (int)EnumList.eTUTORIAL.GAME_HOMERUN_7; i++)
					data[i] = false;
				data[(int)EnumList.eTUTORIAL.GAME_SINGLE_2] = false;
				MenuDirector.GetInstance().m_bTutorial = true;
				// (the tutorial's table read anew on the lobby's text table: an earlier test may have read it with no texts loaded)
				typeof(Util.TutorialMgr).GetField("m_bLoad", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Util.TutorialMgr.GetInstance(), false);
				// The parameter table the login loads (the pitch's speed and the batter's timing window read it).
				Database.GetInstance().DB_Load_DBInfoParameter();
				Database.GetInstance().DB_Load_DBInfoParameter2();
			}

			public void Dispose()
			{
				Time.timeScale = 1f;
				MenuDirector.GetInstance().m_bTutorial = false;
			}
		}

		// The lobby's derby button, the tutorial's question answered, the page's next buttons: the derby scene.
		static void EnterTheDerby(bool bTutorial)
		{
			Player.Tap("btnInnerHomerunSingle");
			PopupCtrl ask = Object.FindObjectsOfType<PopupCtrl>().Single(p => p.transform.Find("Desc").GetComponent<UILabel>().text == "Tutorial_Skip_Popup_Text5");
			Player.Tap(ask.name + (bTutorial ? "/btn_yes" : "/btn_no"));
			Assert.True(Player.RunUntil(() => GameObject.Find("HomerunPage(Clone)/btnNext") != null && !Player.Locked, 6f));
			StartupScene.Frames(2);
			Player.Tap("HomerunPage(Clone)/btnNext");
			Player.Tap("HomerunPage(Clone)/btnNext");
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Game_HomerunBattle", 6f));
		}

		[Fact]
		public void ANewAccountsDerbyGoesThroughItsTutorialStepsByTapsThenPitchesAndEndsByItsClock()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			using (new NewAccountsTutorial())
			{
				Player.NoExceptions(() => {
					EnterTheDerby(true);
					GameManager.HRBattleManager hr = GameManager.HRBattleManager.GetInstance();
					// The first step opens as play starts; the clock (the tutorial's 18 seconds) and the pitches wait for it.
					Assert.True(Player.RunUntil(() => GameObject.Find("TutorialPopUp/m_PageList0/Next") != null, 10f));
					Assert.Equal("Tutorial_GAME_HOMERUN_1", GameObject.Find("TutorialPopUp/m_PageList0/Label").GetComponent<UILabel>().text);
					StartupScene.Frames(60);
					Assert.Equal(18f, hr.hrTime.GetPlayTime());
					Assert.Equal(0, hr.iJudgment.Sum());
					// (the scene started as this account's game: the rest of its tutorial is kept)
					Assert.False(Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.GAME_SINGLE_2));

					Player.Tap("TutorialPopUp/m_PageList0/Next");
					Assert.Equal("Tutorial_GAME_HOMERUN_2", GameObject.Find("TutorialPopUp/m_PageList0/Label").GetComponent<UILabel>().text);
					Player.Tap("TutorialPopUp/m_PageList0/Next");
					Assert.Equal("Tutorial_GAME_HOMERUN_3", GameObject.Find("TutorialPopUp/m_PageList0/Label").GetComponent<UILabel>().text);
					Player.Tap("TutorialPopUp/m_PageList0/Next");
					Assert.True(Player.RunUntil(() => hr.iJudgment.Sum() > 0, 30f));
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/homerun_end") && Net_Data.GetInstance().m_RecvMsg != string.Empty, 120f));
					StartupScene.Frames(2);
					Assert.NotNull(GameObject.Find("HR_Single_Result/ULgameScore"));
					Player.Tap("HR_Single_Result/btnOk");
					Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Main", 6f));
				});
			}
		}

		[Fact]
		public void TheDerbyTutorialsSkipButtonLeavesTheDerbyWithTheTutorialSkipped()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			using (new NewAccountsTutorial())
			{
				Player.NoExceptions(() => {
					EnterTheDerby(true);
					Assert.True(Player.RunUntil(() => GameObject.Find("TutorialPopUp/m_Skip") != null, 10f));
					Player.Tap("TutorialPopUp/m_Skip");
					Player.Tap("TutorialPopUp/m_skipPopup/btnYes");
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/tutorialskip") && Application.loadedLevelName == "Menu_Main" && Net_Data.GetInstance().m_RecvMsg != string.Empty, 10f));
					Assert.Contains(server.Requests, r => r.Key == "game/gameout");
					Assert.True(Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.GAME_HOMERUN_1));
				});
			}
		}

		[Fact]
		public void ADerbyTutorialDeclinedInTheLobbyPitchesAtOnceOnTheFullClock()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			using (new NewAccountsTutorial())
			{
				Player.NoExceptions(() => {
					EnterTheDerby(false);
					GameManager.HRBattleManager hr = GameManager.HRBattleManager.GetInstance();
					Assert.True(Player.RunUntil(() => hr.iJudgment.Sum() > 0, 30f));
					Assert.False(hr.bHrTutorialMgr);
					Assert.Null(GameObject.Find("TutorialPopUp"));
					Assert.True(hr.hrTime.GetPlayTime() > 18f);
				});
			}
		}

		[Fact]
		public void ADerbysBestComboStaysWhenALaterComboEndsOneShortOfIt()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			using (new NewAccountsTutorial())
			{
				Player.NoExceptions(() => {
					EnterTheDerby(false);
					GameManager.HRBattleManager hr = GameManager.HRBattleManager.GetInstance();
					Assert.True(Player.RunUntil(() => hr.Get_MainState() == EnumList.HR_STATE.HR_STATE_PLAY, 30f));
					// Five greats (a combo of 4), a miss, then four greats (a combo of 3).
					foreach (int n in new[] { 5, 4 })
					{
						hr.hrCombo.ComboPlusCheck(EnumList.HR_JUDGMENT.HR_JUDGMENT_MISS);
						for (int i = 0; i < n; i++)
							hr.hrCombo.ComboPlusCheck(EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT);
					}
					Assert.Equal(4, hr.hrCombo.GetMaxCombo());
				});
			}
		}
	}
}
