using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Data_Base;
using Director;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The home-run battle online played to its end: both scores synced, the server's clock ends it, the result and back.
	public partial class ModeTapTests
	{
		// Frames near the wall clock until the condition holds (the battle server's answers and clock run on it).
		static bool Paced(Func<bool> condition, int nSeconds)
		{
			DateTime until = DateTime.UtcNow.AddSeconds(nSeconds);
			while (!condition() && DateTime.UtcNow < until)
			{
				System.Threading.Thread.Sleep(33);
				Runner.RunFrames(1);
			}
			return condition();
		}

		[Fact]
		public void AnOnlineHomerunBattleSyncsBothScoresEndsByTheServersClockShowsTheResultAndGoesBack()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				// The server's play time, short of the scene's minute: its time-up ends the play.
				battle.PlayMs = 8000;
				battle.FinalMs = 1000;
				MenuDirector.GetInstance().m_bTutorial = false;
				Database.GetInstance().DB_Load_DBInfoParameter();
				Database.GetInstance().DB_Load_DBInfoParameter2();
				List<Socket> rival = new List<Socket>();
				int mine = 0;
				try
				{
					Player.NoExceptions(() => {
						PairAndStart(server, battle, "btnInnerHomerunVS", "HomerunBattleModePage(Clone)", "Game_HomerunBattle", rival, body => { }, () => CNetworkManager.GetInstance().m_BattleJoin.bJoined);
						GameManager.HRBattleManager hr = GameManager.HRBattleManager.GetInstance();
						// The scene tells it is loaded; play starts once the rival's is too.
						battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLELOADING);
						Assert.Equal(EnumList.HR_STATE.HR_STATE_START, hr.Get_MainState());
						rival[1].Send(Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLELOADING, new byte[0]));
						Assert.True(Paced(() => hr.Get_MainState() == EnumList.HR_STATE.HR_STATE_PLAY, 3));
						// The rival's hit reaches the client's board.
						rival[1].Send(Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLEOBTAINSCORE, new byte[] { 0, 0, 0xBC, 0x02, 0, 0, 0 }));
						Assert.True(Paced(() => hr.Get_BattleScore(1) == 700, 3));
						// A timed swing's home run goes to the server; its answer is the client's total, which the rival is told.
						for (int swing = 0; hr.Get_BattleScore(0) == 0; swing++)
						{
							Assert.True(swing < 4);
							Assert.True(Player.RunUntil(() => baseBallManager.CPITCHER().m_bThrowing && baseBallManager.CBALL().m_nState == BALL_TYPE.PITCHING
								&& baseBallManager.CBALL().transform.position.z > 2.5f && baseBallManager.CBALL().transform.position.z < 9f, 15f));
							UnityPlayer.Commands.Run("send GUIManager SwingBtnPress");
							Runner.RunFrames(1);
							UnityPlayer.Commands.Run("send GUIManager SwingBtnRelease");
							Paced(() => hr.Get_BattleScore(0) > 0 || !baseBallManager.CPITCHER().m_bThrowing, 1);
						}
						// The server's time-up ends the play before the scene's clock runs out; its end names the winner, the
						// result shows both scores (the frames run near the wall clock meanwhile).
						Paced(() => hr.Get_MainState() != EnumList.HR_STATE.HR_STATE_PLAY, 20);
						Assert.True(hr.hrTime.GetPlayTime() > 0f);
						Assert.True(Paced(() => GameObject.Find("HRBattleOnline_Result/0_main_btn/0_press_btn") != null, 10));
						Assert.True(Player.RunUntil(() => GameObject.Find("HRBattleOnline_Result").GetComponent<HRBattleOnline_Result>().m_state == 2, 10f));
						// Every hit's total the server counted is the board's, and the rival was told each.
						mine = hr.Get_BattleScore(0);
						HRBattleOnline_Game online = HRBattleOnline_Game.GetInstance();
						Assert.Equal(online.Get_BattleScoreListCnt(), online.Get_SendBattleCnt());
						int told = 0;
						for (int hit = 0; hit < online.Get_BattleScoreListCnt(); hit++)
							told = BitConverter.ToInt32(Tcp.Read(rival[1], Network.E_TCPPACKET.COMM_SC_NOTIBATTLENOWSCORE), 0);
						Assert.Equal(mine, told);
						Assert.Equal(mine > 700, hr.m_isbattlewinlose);
						Assert.Equal(mine.ToString(), GameObject.Find("HRBattleOnline_Result/0_my_score").GetComponent<UILabel>().text);
						Assert.Equal("700", GameObject.Find("HRBattleOnline_Result/1_other_score").GetComponent<UILabel>().text);
						Assert.Equal("rival", GameObject.Find("HRBattleOnline_Result/1_other_nickname").GetComponent<UILabel>().text);
						Player.Tap("HRBattleOnline_Result/0_main_btn/0_press_btn");
						Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Main", 6f));
					});
					byte[] end = Tcp.Read(rival[1], Network.E_TCPPACKET.COMM_SC_NOTIBATTLEEND);
					Assert.Equal(mine > 700 ? CNetworkManager.GetInstance().Get_GameID() : 99L, BitConverter.ToInt64(end, 0));
					battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLELEAVE);
				}
				finally
				{
					LeaveBattle(rival);
					Time.timeScale = 1f;
				}
			}
		}
	}
}
