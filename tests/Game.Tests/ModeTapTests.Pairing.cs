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
	public partial class ModeTapTests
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

		/// <summary>
		/// The lobby's button opens the battle page (where onPage, if given, taps what the match takes); its match button
		/// registers on the battle server (the check reads the register's body and may change it into the rival's), the
		/// rival pairs and joins, both ready: the match's scene. The rival's sockets go in the list as they open, for the
		/// caller to close.
		/// </summary>
		static void PairAndStart(WebServer server, Battle battle, string strButton, string strPage, string strScene, List<Socket> rival, Action<byte[]> register, Func<bool> joined, Action onPage = null)
		{
			Player.Tap(strButton);
			Assert.True(Player.RunUntil(() => GameObject.Find(strPage + "/m_MatchButton") != null && !Player.Locked, 6f));
			// (the page's own requests answered: the league's info the register reads lands before it, not after)
			Player.Answered();
			onPage?.Invoke();
			Player.Tap(strPage + "/m_MatchButton");
			byte[] body = battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER).Body;
			register(body);
			rival.AddRange(Rival(battle, body));
			Assert.True(Tcp.RunUntil(joined));
			ReadyAndStart(server, rival[1], strPage, strScene);
		}

		// The rival's sockets closed and the client off the battle server, its pairing forgotten.
		static void LeaveBattle(List<Socket> rival)
		{
			foreach (Socket s in rival)
				s.Close();
			CNetworkManager.GetInstance().DisconnectAll();
			CNetworkManager.GetInstance().m_BattleJoin.Initialize();
			CNetworkManager.GetInstance().Init_GameKey();
		}

		[Fact]
		public void TheLobbysSeasonVsButtonPairsTwoPlayersAndLoadsTheirMatch()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				List<Socket> rival = new List<Socket>();
				// The title's parameter table the page's innings reward reads; the account's derby score, not its league's.
				Data_Base.Database.GetInstance().DB_Load_DBInfoParameter();
				Net_Data.GetInstance().m_stHomerunGameInfo.battleScore = 1800;
				try
				{
					// Straight from the lobby, without the VS tab first.
					Player.NoExceptions(() => PairAndStart(server, battle, "btnInnerNormalVS", "SeasonBattleModePage(Clone)", "baseballGame", rival, body => {
						// The season's own register: the league score, the line-up's card, the innings and full count picked on the page.
						SeasonBattleModePage page = SeasonBattleModePage.GetInstance();
						Assert.Equal(page.GetMyLeagueScore(), BitConverter.ToInt32(body, 5));
						Assert.Equal(MenuDirector.GetInstance().m_nSeasonPlayer.Index, BitConverter.ToInt32(body, 9));
						Assert.Equal(page.m_InningCount.GetSeverInning(), body[18]);
						Assert.Equal(page.m_InningCount.GetSeverFullCount(), body[19]);
					}, () => CNetworkManager.GetInstance().m_BattleJoin.bJoined));
					Assert.Equal(3, (int)Sent(server, "game/pvpstart")["game_mode"]);
					Assert.Equal("rival", CNetworkManager.GetInstance().m_BattleJoin.strNickName);
				}
				finally
				{
					LeaveBattle(rival);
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
				List<Socket> rival = new List<Socket>();
				try
				{
					// The rival's battle score differs from the client's: the notice must carry the rival's register.
					Player.NoExceptions(() => PairAndStart(server, battle, "btnInnerHomerunVS", "HomerunBattleModePage(Clone)", "Game_HomerunBattle", rival,
						body => BitConverter.GetBytes(1500).CopyTo(body, 5), () => CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint == 1500));
					Assert.Equal(2, (int)Sent(server, "game/pvpstart")["game_mode"]);
					Assert.Equal("rival", CNetworkManager.GetInstance().m_BattleJoin.strNickName);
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
