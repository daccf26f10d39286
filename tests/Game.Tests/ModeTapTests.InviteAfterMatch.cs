using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The season battle's match left by its result's lobby button, and a friend's invite after it.
	public partial class ModeTapTests
	{
		/// <summary>
		/// The season page's match (the practice opponent, no rival on the battle server) played to its result, whose lobby
		/// button leaves for the lobby: the page's busy state of the match is over there, so a friend's season invite that
		/// comes then is asked by its popup, not declined.
		/// </summary>
		[Fact]
		public void AFriendsInviteAfterASeasonMatchLeftByItsResultsLobbyButtonIsAsked()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				Data_Base.Database.GetInstance().DB_Load_DBInfoParameter();
				CNetworkManager net = CNetworkManager.GetInstance();
				List<Socket> rival = new List<Socket>();
				// (busy with nothing, no invite nor room an earlier test left open)
				Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Init();
				Network.CPacketProcessFunction.GetInstance().m_RoomInfoInvite = null;
				Network.CPacketProcessFunction.GetInstance().InitPvPRoomInfoCreate();
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnModeVS");
						Player.Tap("btnInnerNormalVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_MatchButton") != null && !Player.Locked, 6f));
						Player.Answered();
						StartupScene.Frames(2);
						Player.Tap("SeasonBattleModePage(Clone)/m_MatchButton");
						battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER);
						Assert.True(Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 60f));
						// (the match plays itself: each side's time to pitch or swing runs out) to its result screens
						Assert.True(Player.RunUntil(() => GameObject.Find("ui_single_resultreward/NextBtn") != null, 1500f));
						Player.Tap("ui_single_resultreward/NextBtn");
						Player.Tap("ui_single_result/NextBtn");
						Assert.True(Player.RunUntil(() => GameObject.Find("ui_single_rewardOK/m_BottomBtn3/btn0") != null, 30f));
						Player.Tap("ui_single_rewardOK/m_BottomBtn3/btn0");
						Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Main" && UnityEngine.Object.FindObjectOfType<MainLobbyPage>() != null && !Player.Locked, 20f));
						Player.Answered();

						// The rival, a friend on the chat, opens a season friend room for the player.
						net.ReconnectToChatServer();
						Assert.True(Tcp.RunUntil(() => battle.Has(WebServer.FirstAccount)));
						rival.Add(Tcp.Other(battle, Tcp.Login(WebServer.RivalAccount, "Rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_BATTLE_CREATE_ROOM,
							BitConverter.GetBytes((int)Network.E_PVPGAME_TYPE.PVPGAME_LEAGUE).Concat(BitConverter.GetBytes(WebServer.FirstAccount)).Concat(FriendRegister(100001)).ToArray())));
						Assert.True(Tcp.RunUntil(() => GameObject.Find("BtnFriendInvite/FriendInvite_ok") != null));
					});
				}
				finally
				{
					LeaveBattle(rival);
					Util.PopupBox.GetInstance().DeletePopupAll();
					Network.CPacketProcessFunction.GetInstance().m_RoomInfoInvite = null;
					Network.CPacketProcessFunction.GetInstance().m_bDemyData = false;
				}
			}
		}
	}
}
