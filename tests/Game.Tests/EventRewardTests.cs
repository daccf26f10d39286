using System.Linq;
using Data_Base;
using LitJson;
using Network_Web;
using UnityEngine;
using Xunit;
using static Game.Tests.ShopTests;

namespace Game.Tests
{
	public class EventRewardTests
	{
		[Fact]
		public void TheSevenDayCardEventIsReadAndItsCardTaken()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// The lobby's entry queue (MainLobbyPage.OpenSevenDayMiracle) sends this request.
				server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO, "\"day\":3,\"flag\":0,\"seven_days_list\":[[1,200012],[2,100040],[3,200012]]");
				Send(server, EnumList.eWEBCOMM.LOGIN_EVENTATDINFO);
				Net_Data data = Net_Data.GetInstance();
				Assert.Equal(3, data.m_nSevenDays_day);
				Assert.Equal(0, data.m_nSevenDays_flag);
				Assert.Equal(100040, data.m_stSevenDaysList[1].nIndex);

				// The popup is up; the day's card is turned first (SevenDays.CallBackPlayerOpen, reqAcceptReward 3).
				server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD, "\"flag\":3");
				Tap(server, () => SevenDays.GetInstance().CallBackPlayerOpen(null));
				Assert.Equal(3, data.m_nSevenDays_flag);

				// SevenDays.CallBackPopupYes2 takes the card of the day chosen (reqAcceptReward 2).
				data.m_nSevenDays_reward = 2;
				data.m_sevendaySelectReward = 3;
				server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD, "\"card_list\":[[9301,12,0,0,1]]");
				JsonData sent = Send(server, EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD);

				Assert.Equal(2, (int)sent["reward_type"]);
				Assert.Equal(3, (int)sent["select_day"]);
				Assert.Equal(2, data.m_nSevenDays_flag);
				Assert.Equal(1, PlayerData.GetInstance().m_stHavePlayer.count);
			}
		}

		[Fact]
		public void AttendanceListsTheMonthsRewardsAndTheRetryReelsDealAndPayTheChoice()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// The month's 28 days, as the box lays them out.
				server.Answer(EnumList.eWEBCOMM.ATTENDREWARDLISTREQUEST, "\"attendance_count\":4,\"attendance_list\":[[1,1,0,500],[2,2,0,10],[3,5,200012,1]"
					+ string.Concat(Enumerable.Range(4, 25).Select(d => ",[" + d + ",0,100,1]")) + "]");
				Send(server, EnumList.eWEBCOMM.ATTENDREWARDLISTREQUEST);
				Net_Data data = Net_Data.GetInstance();
				Assert.Equal(4, data.m_stAttendance.nCnt);
				Assert.Equal(28, data.m_stAttendanceReward.Count);
				Assert.Equal(200012, data.m_stAttendanceReward[2].nValue);

				// AttendRetryPopup's paid spin sets nRetryCount 1 and its popup keys; the retry box is art.
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.Clear();
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.nRetryCount = 1;
				// The reels' other strips draw from the shipped attend table.
				PlayerData.GetInstance().SetAttendData();
				server.Answer(EnumList.eWEBCOMM.LOGIN_ATDSEVENTDAYSRETRY, "\"retry_list\":[[[0,1,0,100,\"a\"],[0,1,0,200,\"b\"]],[[1,2,0,5,\"c\"],[1,2,0,9,\"d\"]],[[2,5,200012,1,\"e\"],[2,5,100040,1,\"f\"]]],"
					+ "\"retry_price\":30,\"retry_price_type\":1,\"cash\":70");
				JsonData sent = Send(server, EnumList.eWEBCOMM.LOGIN_ATDSEVENTDAYSRETRY);

				Assert.Equal(1, (int)sent["retry_count"]);
				UserInfo.ST_ATTEND_DATA att = UserInfo.GetInstance().m_stUserInfo.stUseAttendData;
				Assert.Equal(new[] { 0, 1, 2 }, att.nChoice_idx);
				Assert.Equal(200, att.nRetry_count[0, 1]);
				Assert.Equal(100040, att.nRetry_idx[2, 1]);
				Assert.Equal(2, att.nRetry_type[1, 0]);
				Assert.Equal("d", att.strRetryName[1, 1]);
				Assert.Equal(30, att.nRetry_price);
				Assert.True(att.bNoneSelect);
				Assert.Equal(0, att.nRetryCount);
				Assert.Equal(70, UserInfo.GetInstance().m_stUserInfo.nCash);

				// The reels stopped on the second: the others are sent as -1, and the reward is paid.
				att.nChoice_idx[0] = -1;
				att.nChoice_idx[2] = -1;
				server.Answer(EnumList.eWEBCOMM.LOGIN_ATDSEVENDAYSCHOICE, "\"card_list\":[[9501,12,0,0,1]],\"reward_list\":[[5,12,1,9501]]");
				sent = Send(server, EnumList.eWEBCOMM.LOGIN_ATDSEVENDAYSCHOICE);

				Assert.Equal(-1, (int)sent["choice_idx_list"][0]);
				Assert.Equal(1, (int)sent["choice_idx_list"][1]);
				Assert.Equal(-1, (int)sent["choice_idx_list"][2]);
				Assert.False(UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect);
				Assert.Equal(1, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.Equal(9501, data.m_RecvGiftList[0].nGiftSerialIndex);
				// The box and the reels close before the next test's lobby.
				Util.PopupBox.GetInstance().DeletePopupAll();
				StartupScene.Frames(1);
			}
		}

		[Fact]
		public void AClaimedWeeklyMissionPaysItsRewardAndATabRewardIsKeptForTheMissionPage()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// MissionPage.CallBackRewardBtn on the weekly tab: only the tapped row carries its index.
				Net_Data data = Net_Data.GetInstance();
				data.m_nMissionType = 2;
				data.m_bIsAchieveSave = false;
				data.m_nWeeklyMissionIndex.Clear();
				data.m_nWeeklyMissionIndex.AddRange(new int[] { -1, 14, -1, -1, -1, -1, -1, -1, -1 });
				data.m_RecvRewardList.Clear();
				server.Answer(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD, "\"guny\":1500,\"reward_list\":[[0,0,500,0]]");

				JsonData sent = Send(server, EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);

				Assert.Equal(2, (int)sent["mission_type"]);
				Assert.Equal(0, (int)sent["achieve"]);
				Assert.Equal(14, (int)sent["weekly_idx_list"][1]);
				Assert.Equal(-1, (int)sent["weekly_idx_list"][0]);
				Assert.Single(data.m_RecvRewardList);
				Assert.Equal(500, data.m_RecvRewardList[0].nCount);
				Assert.Equal(1500, UserInfo.GetInstance().m_stUserInfo.nGuny);
				Assert.Equal(2, data.m_nMissionType);

				// The reward for a whole tab, claimed away from the mission page, is remembered for it.
				data.nTodayRewardCheck = 0;
				server.Answer(EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD, "\"cash\":130");
				Send(server, EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD);
				Assert.Equal(1, data.nTodayRewardCheck);
				Assert.Equal(130, UserInfo.GetInstance().m_stUserInfo.nCash);
			}
		}

		[Fact]
		public void AnAchievementSaveCarriesTheLevelAndTheReplyEndsTheSave()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// AchieveManager.UpdateProgress sends the save, but its achievement table is in a
				// data bundle; the save starts with the state it sets.
				AchieveManager.instance.isAchieveSave = true;
				server.Answer(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE, "");

				JsonData sent = Send(server, EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE);

				Assert.Equal(0, (int)sent["force"]);
				Assert.Equal(AchieveManager.instance.currentLevel, (int)sent["achieve_level"]);
				Assert.True(sent["mission_list"].IsArray);
				Assert.False(AchieveManager.instance.isAchieveSave);
			}
		}

		[Fact]
		public void TheLuckyRouletteReadsItsWheelAndPrizeAndCashesTheLuckyBalls()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// MainLobbyPage.CallBack_LuckyRoulette_Btn also turns the lobby's stadium, and the popup
				// needs its label and sprite art: the requests start as the button and the popup's
				// start and stop buttons send them.
				Net_Data data = Net_Data.GetInstance();
				data.m_LuckyBallGoCheck = 0;
				data.m_RouletteInit = true;
				server.Answer(EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO, "\"slot_list\":[[5,100040,1],[2,0,100],[1,0,3000],[3,0,10],[2,0,50],[1,0,1000],[4,0,1],[2,0,20]],"
					+ "\"guny_reward_list\":[1000,3000,10000],\"lucky_ball_count\":1,\"start_state\":0,\"start_cash\":0,\"reset_cash\":10,\"reset_cash_type\":1");
				JsonData sent = Send(server, EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO);

				Assert.Equal(0, (int)sent["go_check"]);
				Assert.False(data.m_RouletteInit);
				Assert.Equal(8, data.m_LuckyRoulette.type.Length);
				Assert.Equal(3000, data.m_LuckyRoulette.count[2]);
				Assert.Equal(10000, data.m_LuckyRoulette.gunyReward[2]);
				Assert.Equal(1, data.m_LuckyRoulette.luckyBallCount);

				server.Answer(EnumList.eWEBCOMM.GAME_LUCKYROULETTEUSE, "\"type\":5,\"index\":0,\"count\":1,\"serial\":0,\"max_count\":1,\"lucky_ball_count\":2,\"cash\":90");
				Send(server, EnumList.eWEBCOMM.GAME_LUCKYROULETTEUSE);
				Assert.Equal(5, data.m_LuckyRouletteUse.type);
				Assert.Equal(2, data.m_LuckyRoulette.luckyBallCount);
				Assert.Equal(90, UserInfo.GetInstance().m_stUserInfo.nCash);

				// The lucky-ball popup's stop button cashes the balls in.
				server.Answer(EnumList.eWEBCOMM.GAME_LUCKYROULETTEJACKPOTUSE, "\"guny\":4000");
				Send(server, EnumList.eWEBCOMM.GAME_LUCKYROULETTEJACKPOTUSE);
				Assert.Equal(0, data.m_LuckyRoulette.luckyBallCount);
				Assert.Equal(0, data.m_LuckyRouletteUse.luckyBallCount);
				Assert.Equal(4000, UserInfo.GetInstance().m_stUserInfo.nGuny);
			}
		}

		[Fact]
		public void TheWeeklyRankRewardIsAskedForOncePerServerWeek()
		{
			// The login's server week (12) is past the account's last (11); the ranking server places the player 7th.
			WebServer server = Player.EnterLobby(json => {
				json["login"]["socialAccountInfo"][1] = 12;
				json["login"]["socialAccountInfo"][9] = 11;
				json["marble/globalinfo"]["rank"] = 7;
			});
			try
			{
				// The lobby's entry asked for the home-run single, home-run online and battle places, then the
				// reward check, whose answer shows the places (no battle score: no friends' place).
				Transform popup = null;
				Player.NoExceptions(() => Assert.True(Player.RunUntil(() => (popup = Object.FindObjectsOfType<PopupCtrl>().Select(p => p.transform).FirstOrDefault(p => p.Find("Desc2") != null)) != null)));
				string[] week = server.Requests.Select(r => r.Key).Where(k => k.StartsWith("marble/") || k == WebServer.PathOf(EnumList.eWEBCOMM.RAVEN_VERIFYRM)).ToArray();
				Assert.Equal(new[] { "marble/globalinfo", "marble/globalinfo", "marble/globalinfo", WebServer.PathOf(EnumList.eWEBCOMM.RAVEN_VERIFYRM) }, week);
				Assert.Equal(new[] { 3, 4, 2 }, server.Requests.Where(r => r.Key == "marble/globalinfo").Select(r => (int)JsonMapper.ToObject(r.Value)["mode"]).ToArray());
				Assert.Equal("Menu_WeekReward_text1 7 7", popup.Find("Desc").GetComponent<UILabel>().text);
				Assert.Equal("Menu_WeekReward_text2 7 -", popup.Find("Desc2").GetComponent<UILabel>().text);
				Assert.Equal(12, UserInfo.GetInstance().m_stUserInfo.nLastServerWeek);
				Player.NoExceptions(() => Player.Tap(popup.name + "/btn_ok"));
				StartupScene.Frames(2);
				Assert.True(popup == null);

				// Another entry in the same week asks nothing again.
				int nBefore = server.Requests.Count;
				Player.NoExceptions(() => {
					UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
					Player.Answered();
				});
				Assert.Contains(server.Requests.Skip(nBefore), r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_LOBBYCHECK));
				Assert.DoesNotContain(server.Requests.Skip(nBefore), r => r.Key.StartsWith("marble/"));
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void PickingTheRewardAgainDealsTheNewRewards()
		{
			using (WebServer server = Web.Start())
			{
				NewAccount();
				// SelectReward.CallBackReSelect sends this once it took the page's covers away; the
				// page's cards and tweens are scene art, so the request starts as it sends it.
				Net_Data data = Net_Data.GetInstance();
				data.m_bResultRewardCheck = true;
				server.Answer(EnumList.eWEBCOMM.GAME_REWARDAGAIN, "\"reward_type_list\":[5,1,2,8],\"reward_index_list\":[12,0,0,3],\"reward_value\":9401,\"reward_item_count\":1,"
					+ "\"card_list\":[[9401,12,0,0,1]],\"cash\":80");

				Send(server, EnumList.eWEBCOMM.GAME_REWARDAGAIN);

				Assert.Equal(new[] { 5, 1, 2, 8 }, data.m_nGameRewardType);
				Assert.Equal(new[] { 12, 0, 0, 3 }, data.m_nGameRewardIndex);
				Assert.Equal(9401, data.m_nGameRewardValue);
				Assert.Equal(1, data.m_nGameRewardItemCount);
				Assert.Equal(9401, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[0].serial_idx);
				Assert.Equal(80, UserInfo.GetInstance().m_stUserInfo.nCash);
			}
		}
	}
}
