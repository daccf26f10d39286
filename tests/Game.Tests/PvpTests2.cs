using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Director;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The lobby's battle modes against a live rival on the battle server: paired, joined, ready and into the match.
	public partial class ModeTests3
	{
		// The battle server and the web server with the account, the client pointed at both.
		static Battle BattleServer(WebServer server)
		{
			Battle battle = Tcp.Start();
			BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(server.Config(battle.Port));
			return battle;
		}

		// The rival registers as the client did (the same line-up), then joins the match on a new connection,
		// as a client does once paired; the rival's register connection stays open.
		static Socket[] Rival(Battle battle, byte[] register)
		{
			Socket first = Tcp.Other(battle, Tcp.Login(99L, "rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER, register));
			int nKey = BitConverter.ToInt32(Tcp.Read(first, Network.E_TCPPACKET.COMM_SC_NOTIBATTLEREGISTER), 0);
			// The client joins first.
			battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEJOIN);
			Socket second = Tcp.Other(battle, Tcp.Login(99L, "rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLEJOIN, BitConverter.GetBytes(nKey)));
			Tcp.Read(second, Network.E_TCPPACKET.COMM_SC_BATTLEJOIN);
			return new[] { first, second };
		}

		// Both ready: the server starts the match, the page asks the web server and loads the scene.
		static void ReadyAndStart(WebServer server, Socket rival, string strPage, string strScene)
		{
			Assert.True(Player.RunUntil(() => GameObject.Find(strPage + "/m_BtnReady") != null, 6f));
			Player.Tap(strPage + "/m_BtnReady");
			rival.Send(Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLEREADY, new byte[0]));
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == strScene, 10f), string.Join(" ", server.Requests.Select(r => r.Key)));
			StartupScene.Frames(30);
		}

		[Fact]
		public void TheLobbysSeasonVsButtonPairsTwoPlayersAndLoadsTheirMatch()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				Socket[] rival = null;
				// The title's parameter table the page's innings reward reads; the account's derby score, not its league's.
				Data_Base.Database.GetInstance().DB_Load_DBInfoParameter();
				Net_Data.GetInstance().m_stHomerunGameInfo.battleScore = 1800;
				try
				{
					Player.NoExceptions(() => {
						// Straight from the lobby, without the VS tab first.
						Player.Tap("btnInnerNormalVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_MatchButton") != null && !Player.Locked, 6f));
						Player.Tap("SeasonBattleModePage(Clone)/m_MatchButton");
						// The season's own register: the league score, the line-up's card, the innings and full count picked on the page.
						Battle.Packet register = battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER);
						SeasonBattleModePage page = SeasonBattleModePage.GetInstance();
						Assert.Equal(page.GetMyLeagueScore(), BitConverter.ToInt32(register.Body, 5));
						Assert.Equal(MenuDirector.GetInstance().m_nSeasonPlayer.Index, BitConverter.ToInt32(register.Body, 9));
						Assert.Equal(page.m_InningCount.GetSeverInning(), register.Body[18]);
						Assert.Equal(page.m_InningCount.GetSeverFullCount(), register.Body[19]);
						rival = Rival(battle, register.Body);
						Assert.True(Tcp.RunUntil(() => CNetworkManager.GetInstance().m_BattleJoin.bJoined));
						ReadyAndStart(server, rival[1], "SeasonBattleModePage(Clone)", "baseballGame");
					});
					Assert.Equal(3, (int)Sent(server, "game/pvpstart")["game_mode"]);
					Assert.Equal("rival", CNetworkManager.GetInstance().m_BattleJoin.strNickName);
				}
				finally
				{
					foreach (Socket s in rival ?? new Socket[0])
						s.Close();
					CNetworkManager.GetInstance().DisconnectAll();
					CNetworkManager.GetInstance().m_BattleJoin.Initialize();
					CNetworkManager.GetInstance().Init_GameKey();
				}
			}
		}

		[Fact]
		public void TheLobbysHomerunVsButtonPairsTwoPlayersShowsTheRivalToTheFirstJoinerAndLoadsTheDerby()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				Socket[] rival = null;
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnInnerHomerunVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("HomerunBattleModePage(Clone)/m_MatchButton") != null && !Player.Locked, 6f));
						Player.Tap("HomerunBattleModePage(Clone)/m_MatchButton");
						Battle.Packet register = battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER);
						// The rival's battle score differs from the client's: the notice must carry the rival's register.
						BitConverter.GetBytes(1500).CopyTo(register.Body, 5);
						rival = Rival(battle, register.Body);
						Assert.True(Tcp.RunUntil(() => CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint == 1500));
						ReadyAndStart(server, rival[1], "HomerunBattleModePage(Clone)", "Game_HomerunBattle");
					});
					Assert.Equal(2, (int)Sent(server, "game/pvpstart")["game_mode"]);
					Assert.Equal("rival", CNetworkManager.GetInstance().m_BattleJoin.strNickName);
				}
				finally
				{
					foreach (Socket s in rival ?? new Socket[0])
						s.Close();
					CNetworkManager.GetInstance().DisconnectAll();
					CNetworkManager.GetInstance().m_BattleJoin.Initialize();
					CNetworkManager.GetInstance().Init_GameKey();
					Time.timeScale = 1f;
				}
			}
		}
	}
}
