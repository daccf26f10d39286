using System.IO;
using System.Linq;
using Director;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// What the server stand-in keeps of an account's jobs, met again by the screens that show it: a
	/// withdrawal offered to be called back at the next login, a challenge stage's stars toward the
	/// star reward, the card of a mix formula bought, a derby uniform bought and worn.
	/// </summary>
	public class ServerKeptJobTests
	{
		[Fact]
		public void AWithdrawnAccountIsOfferedTheCancelAtTheNextLoginAndPlaysOn()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				// (the account is the platform's user, whose key the title's sign-in takes)
				Net_Data.GetInstance().m_nLoginData.sns_idx = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "DeviceSDK-account.txt"))[0];
				Player.NoExceptions(() => {
					// The option page's withdrawal: the platform unregisters the account, the server is told, the title comes.
					Player.Tap("btnOption");
					StartupScene.Frames(2);
					Player.Tap("OptionPage/Tab/4");
					Player.Tap("btnLeave");
					StartupScene.Frames(1);
					Player.TapFor(server, "btn_yes", "game/leave");
					Assert.True(Player.RunUntil(() => GameObject.Find("btn_yes") != null));
					Player.Tap("btn_yes");
					Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Loading"));

					// The next login's version check tells the withdrawal; its notice's yes calls it back and the login goes on.
					int nSent = server.Requests.Count;
					Player.LoadScene("Menu_Login");
					StartupScene.Frames(5);
					Player.Tap("Agree0/0");
					Player.Tap("Agree1/1");
					Player.Tap("LoginKr");
					Assert.True(Player.RunUntil(() => GameObject.Find("btn_yes") != null && server.Requests.Skip(nSent).Any(r => r.Key == "login/checkver")));
					Assert.Equal((int)EnumList.REQUEST_COMMAND.REQ_LEAVE_CANCEL_POPUP, Net_Data.GetInstance().m_nGameLoginState);
					Player.TapFor(server, "btn_yes", "game/leavecancel");
					Assert.True(Player.RunUntil(() => server.Requests.Skip(nSent).Any(r => r.Key == "login/accountteaminfo") && !Player.Locked));
					StartupScene.Frames(2);
					Assert.Equal(new[] { "login/checkver", "game/leavecancel", "login" }, server.Requests.Skip(nSent).Select(r => r.Key).Take(3));
				});
				Assert.Equal(0, Net_Data.GetInstance().m_nGameLoginState);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void AChallengeStagesStarsCountTowardTheStarRewardWhichIsTaken()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					// World 1's first stage ended with its first star (played by hand), as the match's end sends it.
					ChallengeTests.AtWorld1Stage1();
					Net_Data data = Net_Data.GetInstance();
					data.m_stChallengeStage.Clear();
					data.m_stChallengeStage.Add(new Net_Data.stCHALLENGE_STAGE { nReward = new int[3] });
					data.m_nChallengeFirst = 0;
					data.m_bChallengeComp = new[] { true, false, false };
					data.m_sendparam[0] = ((int)EnumList.eGAME_TYPE.Sim_3_1).ToString();
					server.Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEEND);

					// The lobby's challenge button: the star reward notice counts them, and its reward is taken.
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/lobbycheck") && !Player.Locked));
					StartupScene.Frames(5);
					Player.TapFor(server, "btnInnerChallengeSingle", "game/challenge_challengemodebasicinfo");
					Assert.True(Player.RunUntil(() => GameObject.Find("ChallengeStarRewardNotice/m_RewardBtn") != null, 3f));
					Assert.Equal("1/1", GameObject.Find("ChallengeStarRewardNotice/m_StarAchieveCount").GetComponent<UILabel>().text);
					Player.TapFor(server, "ChallengeStarRewardNotice/m_RewardBtn", "challenge/star_reward");
				});
				// The next reward, and the stars toward it.
				Assert.Equal(2, Net_Data.GetInstance().m_nNextChallangeStarRewardIndexDB);
				Assert.Equal("1/5", GameObject.Find("ChallengeStarRewardNotice/m_StarAchieveCount").GetComponent<UILabel>().text);
			}
			finally
			{
				MenuDirector.GetInstance().m_bChallengeStarEffect = false;
				Net_Data.GetInstance().m_ChallengeFriend.Clear();
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void ThePitcherFormulaIsBoughtAndShowsItsPitchersCard()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					Player.TapFor(server, "objMixFormula", "item/compose_formula_info");
					Assert.True(Player.RunUntil(() => GameObject.Find("Mix_formula(Clone)") != null));
					StartupScene.Frames(3);
					// The list's second formula, whose card is a pitcher, bought.
					Player.Tap("Mix_formula(Clone)/Mix_formula/reuseGrid/FomulaCardItem_0/1");
					StartupScene.Frames(1);
					Player.Tap("obj_buyBtn");
					StartupScene.Frames(2);
					Player.TapFor(server, "btn_yes", "item/compose_formula_buy");
				});
				Assert.Equal(2, (int)LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "item/compose_formula_buy").Value)["formula_idx"]);
				Assert.Equal(100002, Net_Data.GetInstance().myFormulaBuyInfo.Last().playerIndex);
				Assert.Equal("14 Pitcher 2", GameObject.Find("targetRoot/pitcharcard/m_Name").GetComponent<UILabel>().text);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void ADerbyUniformBoughtIsStillWornWhenTheDerbyPageOpensAgain()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				Player.NoExceptions(() => {
					Player.Tap("btnModeVS");
					Player.Tap("btnInnerHomerunVS");
					Assert.True(Player.RunUntil(() => GameObject.Find("HomerunBattleModePage(Clone)/m_ModeShop/m_TepButton1") != null && !Player.Locked, 6f));
					// The uniform tab: the third uniform bought (and so worn).
					Player.Tap("m_ModeShop/m_TepButton1");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_Tep1/m_ScrollUniform/Grid/clip_0002/card") != null, 3f));
					Player.Tap("m_Tep1/m_ScrollUniform/Grid/clip_0002/card");
					Player.Tap("m_Tep1/m_BtnBuy");
					Player.TapFor(server, "btn_price", "game/homerun_equipmentbuy");

					// Back to the lobby, and the derby page again: its info gives the uniform worn.
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("btnInnerHomerunVS") != null && !Player.Locked, 6f));
					Player.TapFor(server, "btnInnerHomerunVS", "game/homerun_gameinfo");
					Player.Tap("m_ModeShop/m_TepButton1");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_Tep1/m_ScrollUniform/Grid/clip_0002/card") != null, 3f));
				});
				Net_Data.stHOMERUN_EQUIPMENT_INFO[] uniforms = Net_Data.GetInstance().m_stHomerunEquipmentinfo;
				Assert.Equal(30003, uniforms[2].iIndex);
				Assert.Equal(new[] { 0, 0, 1, 0, 0 }, uniforms.Select(u => u.iInstall).ToArray());
				Assert.NotNull(GameObject.Find("m_Tep1/m_ScrollUniform/Grid/clip_0002/check"));
				Assert.Equal(3, MenuDirector.GetInstance().m_nHomerunUniform);
			}
		}
	}
}
