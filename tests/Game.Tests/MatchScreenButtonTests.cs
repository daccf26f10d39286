using System.Linq;
using Director;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The match screens' buttons, tapped as a player taps them.</summary>
	public class MatchScreenButtonTests
	{
		/// <summary>
		/// From the lobby's card battle room with the auto-skill item bought and the owned skill worn, its start, until
		/// the battle scene's game runs.
		/// </summary>
		internal static void ToTheCardBattle(WebServer server)
		{
			// (the parameter table the login loads, the simulation's)
			Data_Base.Database.GetInstance().DB_Load_DBInfoParameter();
			Data_Base.Database.GetInstance().DB_Load_DBInfoParameter2();
			CardBattleTests.OpenRoom(server);
			Player.Tap("battle_vsitem/m_useitem1");
			Player.Tap("battle_vsitem/m_skill_btn1");
			Player.Tap("12_skillitem_grid/0/m_skillitem0/04_item_box");
			Player.Tap("m_StartButton1");
			Assert.True(Player.RunUntil(() => CB_Manager.GetInstance() != null && GameObject.Find("m_gamespeed_btn0") != null
				&& CB_Manager.GetInstance().Get_CurrentSimulState() > SIMUL_SCENE_TYPE.START, 60f));
		}

		[Fact]
		public void TheCardBattlesSpeedAutoAndChatButtonsChangeTheGameAndItsSkillButtonReservesTheSkill()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				try
				{
					Player.NoExceptions(() => {
						ToTheCardBattle(server);
						UISprite speed = GameObject.Find("m_uigameinfo/m_gamespeed1").GetComponent<UISprite>();

						// The speed buttons: up, then down twice to the slowest.
						Player.Tap("m_gamespeed_btn0");
						Assert.Equal("battle_speed_fast", speed.spriteName);
						Assert.Equal(2.5f, Time.timeScale);
						Player.Tap("m_gamespeed_btn1");
						Player.Tap("m_gamespeed_btn1");
						Assert.Equal("battle_speed_slow", speed.spriteName);
						Assert.Equal(1f, Time.timeScale);

						// Auto change starts on, and auto skill with its item bought: each tap turns its switch off.
						CB_UiGame game = CB_Manager.GetInstance().m_uigame;
						Assert.True(game.Get_AutoChange() && game.Get_AutoSkill());
						Player.Tap("72_autochange");
						Assert.False(game.Get_AutoChange());
						Player.Tap("71_autoskill");
						Assert.False(game.Get_AutoSkill());

						// The chat button opens the chat window, and again closes it.
						Player.Tap("00_chat_btn");
						Assert.NotNull(GameObject.Find("01_chat_window"));
						Player.Tap("00_chat_btn");
						Assert.Null(GameObject.Find("01_chat_window"));

						// The worn skill's button (its side's), once its cool time has run, reserves the skill.
						int nMine = System.Array.FindIndex(game.m_uiskill.m_skillbtn, b => b.gameObject.activeSelf && b.normalSprite == "battle_skill_bg");
						Assert.True(nMine >= 0);
						Assert.True(Player.RunUntil(() => game.m_uiskill.m_skillbtn[nMine].isEnabled, 60f));
						Player.Tap("m_uiskill/m_skillbtn" + nMine);
						Assert.Equal("BattlePage_New_label40", GameObject.Find(string.Format("m_skillbtn{0}/10{0}_skill_txt", nMine)).GetComponent<UILabel>().text);
					});
				}
				finally
				{
					Time.timeScale = 1f;
				}
			}
		}

		[Fact]
		public void TheCardBattlesRewardShowsItsResultsButtonsAndItsLobbyButtonLeavesForTheLobby()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				try
				{
					Player.NoExceptions(() => {
						ToTheCardBattle(server);
						// The game played to its result, whose next button brings the reward screen.
						Assert.True(Player.RunUntil(() => GameObject.Find("04_cardbattle_result/NextBtn") != null, 1500f));
						Player.Tap("04_cardbattle_result/NextBtn");
						Assert.True(Player.RunUntil(() => GameObject.Find("ui_single_rewardOK") != null, 10f));
						// The reward's reveal ends with the result's buttons.
						Assert.True(Player.RunUntil(() => Enumerable.Range(0, 4).Count(i => GameObject.Find("ui_single_rewardOK/m_BottomBtn" + i) != null) == 1, 30f));
						int nGroup = Enumerable.Range(0, 4).First(i => GameObject.Find("ui_single_rewardOK/m_BottomBtn" + i) != null);
						// Its lobby button (a loss's second, a win's first) leaves the result for the lobby.
						Player.Tap(nGroup == 0 ? "m_BottomBtn0/btn1" : "m_BottomBtn" + nGroup + "/btn0");
						Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Main", 10f));
						Assert.Equal(UIManager.eMANU.LOBBY, UIManager.ViewManager.GetInstance().m_eViewMode);
					});
				}
				finally
				{
					Time.timeScale = 1f;
				}
			}
		}

		/// <summary>My team away with five batters on its bench (slots 9-13), whom the player change lists.</summary>
		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false)
			{
				Data_Base.TeamInfo team = Data_Base.PlayerData.GetInstance().m_LeagueTeam[0];
				for (int i = 9; i < 14; i++)
					team.SetBatter(i, Data_Base.PlayerData.GetInstance().GetBatterByIndex(200001 + i % 3));
				GameManager.MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.EXERCISE_GAME, EnumList.MATCH_SUBTYPE.NONE);
				GameManager.MatchManager.GetInstance().BasicInit();
				m_Manager.gameObject.SetActive(true);
			}
		}

		[Fact]
		public void TheMenuBarsPlayerChangeButtonOpensTheBatterChangeWithItsBatterButtonAndItsCloseResumesTheGame()
		{
			using (WebServer server = Web.Start())
			using (new Scene())
			{
				Player.NoExceptions(() => {
					// The player's side bats first: the change is of a batter or runner, the game held while it is open.
					Assert.True(Player.RunUntil(() => GameManager.MatchManager.GetInstance().GetState() == EnumList.MATCH_STATE.TOOTA
						&& GameManager.MatchManager.GetInstance().Match_isMyAttack(), 30f));
					float fSpeed = Time.timeScale;
					Player.Tap("menu1");
					GameObject popup = GameObject.Find("PlayerChangePop(Clone)");
					Assert.NotNull(popup);
					Assert.Equal(0f, Time.timeScale);
					// The batter's button is the one chosen; the bases' buttons show for runners only.
					Assert.False(popup.transform.Find("m_RunnerBtn0").GetComponent<UIButton>().isEnabled);
					Assert.Null(GameObject.Find("PlayerChangePop(Clone)/m_RunnerBtn1"));
					Player.Tap("PlayerChangePop(Clone)/closeBtn");
					StartupScene.Frames(1);
					Assert.Null(GameObject.Find("PlayerChangePop(Clone)"));
					Assert.Equal(fSpeed, Time.timeScale);
				});
			}
		}

		[Fact]
		public void ThePlayerChangeIsOffWhileAPitchIsJudgedAndABatterChangedAtTwoStrikesBatsAtOnceOnTheCount()
		{
			using (WebServer server = Web.Start())
			using (new Scene())
			{
				GameManager.MatchManager MM = GameManager.MatchManager.GetInstance();
				Player.NoExceptions(() => {
					// The player's side bats and never swings: the pitch caught is being judged, and the menu bar's
					// player change takes no tap.
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.CATCH && MM.Match_isMyAttack(), 60f));
					Player.Tap("menu1");
					Assert.Null(GameObject.Find("PlayerChangePop(Clone)"));
					// At two strikes, before the next pitch, it opens the bench; the popup stays open a while.
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA && MM.Match_isMyAttack() && MM.GetStrike() == 2, 300f));
					Data_Base.OrderInfo order = MM.Match_Get_Order(0);
					int nBench = order.BatterBenchSlot[1];
					Player.Tap("menu1");
					StartupScene.Frames(300);
					Player.Tap("PlayerChangePop(Clone)/m_CardSlot1/1");
					Player.Tap("PlayerChangePop(Clone)/change_btn");
					// The bench batter comes up at once with the count, and the next pitch is judged.
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.PLAYER_CHANGE, 1f));
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 10f));
					Assert.Equal(nBench, order.BatterCurrentIdx);
					Assert.Equal(2, MM.GetStrike());
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 30f));
				});
			}
		}
	}
}
