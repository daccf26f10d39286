using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Data_Base;
using Director;
using GameManager;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The game-mode jobs that go through the battle server (TCP).
	public partial class ModeTests
	{
		[Fact]
		public void OnlineDerbyMatchMovesToTheMatchAndJoinsItWithTheGameKey()
		{
			using (BattleServer battle = new BattleServer())
			{
				CNetworkManager net = CNetworkManager.GetInstance();
				net.Init_GameKey();
				UserInfo.GetInstance().m_stUserInfo.strNickName = "me";
				Net_Data.GetInstance().m_nPvPLeagueFlag = NetworkDefine.ePVP_INIT_DATA.NONE;
				// The derby page's batter and the player's derby battle score.
				MenuDirector.GetInstance().m_nHomerunPlayer = new BatterInfo();
				Net_Data.GetInstance().m_stHomerunGameInfo.battleScore = 1800;

				// HomerunBattleModePage (needs its art) starts the random match so.
				Assert.True(net.MatchNetworking(Network.E_SOCKETTYPE.GAME, Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN, Network.E_PVPMATCH_TYPE.PVPMATCH_RANDOM));
				BattleServer.Packet login = battle.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
				Assert.Equal(0, login.Connection);
				battle.Send(0, Network.E_TCPPACKET.COMM_SC_LOGIN, BitConverter.GetBytes(0));
				BattleServer.Packet register = battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER);
				Assert.Equal(1800, BitConverter.ToInt32(register.Body, 5));

				// Matched on the server already connected (ip 0): the client logs in there again
				// and joins with the key.
				List<byte> noti = new List<byte>();
				noti.AddRange(BitConverter.GetBytes(5));
				noti.AddRange(BitConverter.GetBytes(0));
				noti.AddRange(BitConverter.GetBytes((short)0));
				battle.Send(0, Network.E_TCPPACKET.COMM_SC_NOTIBATTLEREGISTER, noti.ToArray());
				login = battle.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
				Assert.Equal(1, login.Connection);
				Assert.Equal(5, net.m_gamekey);
				Assert.Equal(EnumList.HR_ONLINEGAME.ONLINE, MenuDirector.GetInstance().m_networkGame);
				battle.Send(1, Network.E_TCPPACKET.COMM_SC_LOGIN, BitConverter.GetBytes(0));
				BattleServer.Packet join = battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEJOIN);
				Assert.Equal(5, BitConverter.ToInt32(join.Body, 0));

				List<byte> rival = new List<byte>();
				rival.AddRange(BitConverter.GetBytes(0));
				rival.AddRange(BitConverter.GetBytes(99L));
				rival.Add(5);
				rival.AddRange(Encoding.UTF8.GetBytes("rival"));
				rival.Add(0);
				rival.Add(3);
				rival.AddRange(BitConverter.GetBytes(2));
				rival.AddRange(BitConverter.GetBytes(1500));
				rival.AddRange(BitConverter.GetBytes(101));
				rival.AddRange(BitConverter.GetBytes(7));
				rival.Add(4);
				rival.Add(30);
				rival.Add(40);
				rival.AddRange(BitConverter.GetBytes(6));
				battle.Send(1, Network.E_TCPPACKET.COMM_SC_BATTLEJOIN, rival.ToArray());
				Assert.True(BattleServer.RunUntil(() => net.m_BattleJoin.bJoined));
				Assert.Equal(99L, net.m_BattleJoin.nOtherid);
				Assert.Equal("rival", net.m_BattleJoin.strNickName);
				Assert.Equal(1500, net.m_BattleJoin.hr_battlepoint);
				Assert.Equal(6, net.m_BattleJoin.nwearindex);
				net.DisconnectAll();
				net.m_BattleJoin.Initialize();
				net.Init_GameKey();
			}
		}

		// The result page as the match scene holds it (a new one for each tap: a tap leaves the scene).
		static Single_RewardOk RewardOk()
		{
			Application.LoadLevel("baseballGame");
			return new GameObject("RewardOk").AddComponent<Single_RewardOk>();
		}

		// A button tap on a page whose outcome is read afterwards: the state it decides is cleared first.
		static void Tap(Action tap)
		{
			MenuDirector.GetInstance().m_nResultMode = -1;
			ViewManager.GetInstance().m_eViewMode = eMANU.TEAM;
			tap();
		}

		[Fact]
		public void MatchResultGoesBackToTheModesPageAndLeavesTheBattleServer()
		{
			using (BattleServer battle = new BattleServer())
			using (new StartupScene("baseballGame", "Camera_pivot", "Camera_Sub"))
			{
				Player.SoundInScene();
				MatchManager.GetInstance().matchInfo = new MatchInfo();
				MatchManager.GetInstance().matchInfo.type = EnumList.MATCH_TYPE.TEAMLEAGUE;
				stSCHEDULE s = PennantData.GetInstance().m_stSchedule;
				s.game = new stDATAINT();
				PennantData.GetInstance().m_stSchedule = s;

				// A season game that is not a league's last goes back to the lobby.
				Util.Utility.G_SetInt(s.game, 5);
				Tap(() => RewardOk().CallBackWinBtn0());
				Assert.Equal(0, MenuDirector.GetInstance().m_nResultMode);
				Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);
				Assert.Equal("Menu_Loading", Application.loadedLevelName);
				Assert.Equal("Menu_Main", MenuDirector.GetInstance().m_strloadScene);

				// The sixth game ends a league: back to the single season page.
				Util.Utility.G_SetInt(s.game, 6);
				Tap(() => RewardOk().CallBackWinBtn0());
				Assert.Equal(1, MenuDirector.GetInstance().m_nResultMode);
				Assert.Equal(eMANU.SINGLE, ViewManager.GetInstance().m_eViewMode);

				// After a PvP game the battle server is told the player leaves, and the PvP page reopens.
				UserInfo.GetInstance().m_stUserInfo.strNickName = "me";
				CNetworkManager net = CNetworkManager.GetInstance();
				Assert.True(net.DoNetworking(Network.E_SOCKETTYPE.GAME));
				battle.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
				MatchManager.GetInstance().matchInfo.type = EnumList.MATCH_TYPE.PVPTEAMLEAGUE;
				Tap(() => RewardOk().CallBackWinBtn1());
				battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLELEAVE);
				Assert.False(net.IsConnect(Network.E_SOCKETTYPE.GAME));
				Assert.Equal(7, MenuDirector.GetInstance().m_nResultMode);
			}
		}
	}
}
