using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Data_Base;
using Director;
using GameManager;
using Network_Web;
using Server;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The game-mode jobs that go through the battle server (TCP).
	public partial class ModeTests
	{
		[Fact]
		public void TwoDerbyPlayersArePairedAndTheClientJoinsTheMatchWithTheGameKey()
		{
			using (Battle battle = Tcp.Start())
			{
				CNetworkManager net = CNetworkManager.GetInstance();
				net.Init_GameKey();
				UserInfo.GetInstance().m_stUserInfo.strNickName = "me";
				Net_Data.GetInstance().m_nPvPLeagueFlag = NetworkDefine.ePVP_INIT_DATA.NONE;
				// The derby page's batter and the player's derby battle score.
				MenuDirector.GetInstance().m_nHomerunPlayer = new BatterInfo();
				Net_Data.GetInstance().m_stHomerunGameInfo.battleScore = 1800;

				// HomerunBattleModePage (needs its art) starts the random match so: the server answers
				// the login and the client registers.
				Assert.True(net.MatchNetworking(Network.E_SOCKETTYPE.GAME, Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN, Network.E_PVPMATCH_TYPE.PVPMATCH_RANDOM));
				Battle.Packet register = battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER);
				Assert.Equal(0, register.Connection);
				Assert.Equal(1800, BitConverter.ToInt32(register.Body, 5));

				// A rival registers too (team, wins, score, card, level, grade, power, contact, uniform):
				// the server pairs the two on itself (ip 0), and the client logs in there again and
				// joins with the key.
				List<byte> rival = new List<byte> { 3 };
				foreach (int n in new[] { 2, 1500, 101, 7 })
					rival.AddRange(BitConverter.GetBytes(n));
				rival.AddRange(new byte[] { 4, 30, 40 });
				rival.AddRange(BitConverter.GetBytes(6));
				using (Tcp.Other(battle, Tcp.Login(99L, "rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER, rival.ToArray())))
				{
					Battle.Packet join = battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEJOIN);
					Assert.Equal(2, join.Connection);
					Assert.True(net.m_gamekey > -1);
					Assert.Equal(net.m_gamekey, BitConverter.ToInt32(join.Body, 0));
					Assert.Equal(EnumList.HR_ONLINEGAME.ONLINE, MenuDirector.GetInstance().m_networkGame);
					Assert.True(Tcp.RunUntil(() => net.m_BattleJoin.bJoined));
					// The client is in first: the rival's joining (on its own connection, with the key) tells it who came in.
					using (Tcp.Other(battle, Tcp.Login(99L, "rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLEJOIN, BitConverter.GetBytes(net.m_gamekey))))
						Assert.True(Tcp.RunUntil(() => net.m_BattleJoin.nOtherid == 99L));
				}
				Assert.Equal("rival", net.m_BattleJoin.strNickName);
				Assert.Equal(1500, net.m_BattleJoin.hr_battlepoint);
				Assert.Equal(6, net.m_BattleJoin.nwearindex);
				net.DisconnectAll();
				net.m_BattleJoin.Initialize();
				net.Init_GameKey();
			}
		}

		[Fact]
		public void AFriendMatchRoomInvitesTheFriendInTheChatAndGivesUpTheRoomWhenTheFriendSaysNo()
		{
			using (Battle battle = Tcp.Start())
			using (Socket friend = Tcp.Other(battle, Tcp.Login(88L, "pal", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER, new byte[2])))
			{
				CNetworkManager net = CNetworkManager.GetInstance();
				Network.CPacketProcessFunction pvp = Network.CPacketProcessFunction.GetInstance();
				UserInfo.GetInstance().m_stUserInfo.strNickName = "me";
				Tcp.Read(friend, Network.E_TCPPACKET.COMM_SC_ROOM_ENTER);

				// The invite popup's button (Mode_InvitePopup, needs its art) opens the room so.
				Assert.True(net.MatchNetworking(Network.E_SOCKETTYPE.GAME, Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN, Network.E_PVPMATCH_TYPE.PVPMATCH_FRIENDS));
				pvp.sendBattleCreateRoom(Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN);
				Assert.True(Tcp.RunUntil(() => pvp.PvPRoomInfoCreate != null));
				int nKey = pvp.PvPRoomInfoCreate.m_nBattleKey;
				Assert.Equal(nKey, net.m_gamekey);

				// The friend is invited on the chat socket (key, game, this server, the inviter) and says no.
				byte[] invite = Tcp.Read(friend, Network.E_TCPPACKET.COMM_SC_NOTINOTICEINVITE);
				Assert.Equal(nKey, BitConverter.ToInt32(invite, 0));
				Assert.Equal((int)Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN, BitConverter.ToInt32(invite, 4));
				Assert.Equal("me", Encoding.UTF8.GetString(invite, 15, invite[14]));
				friend.Send(Battle.Frame(Network.E_TCPPACKET.COMM_BATTLE_INVITE_RESULT, BitConverter.GetBytes(nKey).Concat(new byte[] { 0, 0 }).ToArray()));
				Assert.True(Tcp.RunUntil(() => pvp.PvPRoomInfoCreate == null));
				net.DisconnectAll();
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
			using (Battle battle = Tcp.Start())
			using (new StartupScene("baseballGame", "Camera_pivot", "Camera_Sub"))
			{
				MatchManager.GetInstance().matchInfo = new MatchInfo();
				MatchManager.GetInstance().matchInfo.type = EnumList.MATCH_TYPE.TEAMLEAGUE;
				stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
				schedule.game = new stDATAINT();
				PennantData.GetInstance().m_stSchedule = schedule;

				// A season game that is not a league's last goes back to the lobby.
				Util.Utility.G_SetInt(schedule.game, 5);
				Tap(() => RewardOk().CallBackWinBtn0());
				Assert.Equal(0, MenuDirector.GetInstance().m_nResultMode);
				Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);
				Assert.Equal("Menu_Loading", Application.loadedLevelName);
				Assert.Equal("Menu_Main", MenuDirector.GetInstance().m_strloadScene);

				// The sixth game ends a league: back to the single season page.
				Util.Utility.G_SetInt(schedule.game, 6);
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
