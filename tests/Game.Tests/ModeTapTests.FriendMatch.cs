using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The versus pages' friend match: a friend on the battle server invited by the page's buttons, or inviting the player.
	public partial class ModeTapTests
	{
		// The rival's (the account's friend's) register fields: team, wins, score, card (the derby's batter, the season's pitcher) and level, grade, power, contact, uniform.
		static byte[] FriendRegister(int nCard)
		{
			List<byte> register = new List<byte> { 2 };
			foreach (int n in new[] { 0, 1200, nCard, 1 })
				register.AddRange(BitConverter.GetBytes(n));
			register.AddRange(new byte[] { 1, 30, 40 });
			register.AddRange(BitConverter.GetBytes(0));
			return register.ToArray();
		}

		// The rival on the battle server's chat, where invites reach it.
		static Socket FriendOnChat(Battle battle)
		{
			Socket chat = Tcp.Other(battle, Tcp.Login(WebServer.RivalAccount, "Rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER, new byte[2]));
			Tcp.Read(chat, Network.E_TCPPACKET.COMM_SC_ROOM_ENTER);
			return chat;
		}

		// The friends page lists the account's friends (the rival); on the derby versus page (or the one the lobby's button
		// opens, by its friend match button) the friend match lists them, a tap on the rival's card (the row's left half)
		// picks him and the invite button asks.
		static void InviteTheRival(WebServer server, string strButton = "btnInnerHomerunVS", string strFriendMatch = "HomerunBattleModePage(Clone)/m_FriendMatchButton")
		{
			Player.TapFor(server, "m_QuickMenuPopup/btnQuickMenu0", "friend/maguuserlist");
			Player.Tap("Frame_Top/btnReturn");
			Player.Tap(strButton);
			Assert.True(Player.RunUntil(() => GameObject.Find(strFriendMatch) != null && !Player.Locked, 6f));
			Player.Answered();
			Player.TapFor(server, strFriendMatch, "friend/maguuserlist");
			Input.SetTouch(new Vector2(Screen.width / 4, Screen.height / 2));
			try { Player.Tap("m_FriendInvitePop/m_ScrollFriend/Grid/clip_0000"); }
			finally { Input.SetTouch(null); }
			Player.Tap("m_FriendInvitePop/m_btnInvite");
		}

		/// <summary>
		/// The friends page lists the rival, who is on the battle server: the derby versus page's friend match lists him
		/// connected, a tap picks him and the invite button asks, its yes opens a friend room and invites him; he accepts
		/// (with his batter) and comes in, and the page shows him.
		/// </summary>
		[Fact]
		public void TheDerbyPagesFriendMatchInvitesAConnectedFriendWhoAcceptsAndComesIn()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				server.Online = battle.Has;
				List<Socket> rival = new List<Socket> { FriendOnChat(battle) };
				try
				{
					Player.NoExceptions(() => {
						InviteTheRival(server);
						Assert.Equal("Rival", GameObject.Find("clip_0000/m_pFriendBox0/m_pNickName0").GetComponent<UILabel>().text);
						Assert.Equal("[ff00ff]HB_Mode_text3", GameObject.Find("clip_0000/m_pFriendBox0/m_pLastTime0").GetComponent<UILabel>().text);
						Player.Tap("btn_InviteCheck/Invite_ok");

						byte[] invite = Tcp.Read(rival[0], Network.E_TCPPACKET.COMM_SC_NOTINOTICEINVITE);
						byte[] key = invite.Take(4).ToArray();
						rival[0].Send(Battle.Frame(Network.E_TCPPACKET.COMM_BATTLE_INVITE_RESULT, key.Concat(new byte[] { 1, 0 }).Concat(FriendRegister(200001)).ToArray()));
						// (the yes taken, the page showing him coming in, before he joins on a connection of his own: taken first,
						// his join would make that connection, with no register fields, the room's other player)
						Assert.True(Tcp.RunUntil(() => HomerunBattleModePage.GetInstance().m_VSControll.m_ProgressLabel.text == "HRBattleManager__text2"));
						rival.Add(Tcp.Other(battle, Tcp.Login(WebServer.RivalAccount, "Rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLEJOIN, key)));
						Assert.True(Tcp.RunUntil(() => CNetworkManager.GetInstance().m_BattleJoin.bJoined && CNetworkManager.GetInstance().m_BattleJoin.ncardindex == 200001));
						StartupScene.Frames(2);
					});
					Assert.Equal("Rival", CNetworkManager.GetInstance().m_BattleJoin.strNickName);
					Assert.True(GameObject.Find("HomerunBattleModePage(Clone)/m_BtnReady") != null);
				}
				finally
				{
					LeaveBattle(rival);
				}
			}
		}

		/// <summary>
		/// A season friend match after an earlier match, whose rival the player's join still holds (a match's end forgets
		/// him not): the player opens the room by the season versus page's friend match, the rival accepts and comes in,
		/// both ready; the player, in the room first, is at home and the rival away.
		/// </summary>
		[Fact]
		public void ASeasonFriendMatchAfterAnEarlierMatchPutsThePlayerWhoInvitedAtHome()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				server.Online = battle.Has;
				List<Socket> rival = new List<Socket> { FriendOnChat(battle) };
				Data_Base.Database.GetInstance().DB_Load_DBInfoParameter();
				CNetworkManager.GetInstance().m_BattleJoin.nOtherid = 99L;
				try
				{
					Player.NoExceptions(() => {
						InviteTheRival(server, "btnInnerNormalVS", "SeasonBattleModePage(Clone)/FriendButton");
						Player.Tap("btn_InviteCheck/Invite_ok");
						byte[] key = Tcp.Read(rival[0], Network.E_TCPPACKET.COMM_SC_NOTINOTICEINVITE).Take(4).ToArray();
						rival[0].Send(Battle.Frame(Network.E_TCPPACKET.COMM_BATTLE_INVITE_RESULT, key.Concat(new byte[] { 1, 0 }).Concat(FriendRegister(100001)).ToArray()));
						Assert.True(Tcp.RunUntil(() => SeasonBattleModePage.GetInstance().m_VSControll.m_ProgressLabel.text == "HRBattleManager__text2"));
						rival.Add(Tcp.Other(battle, Tcp.Login(WebServer.RivalAccount, "Rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLEJOIN, key)));
						Assert.True(Tcp.RunUntil(() => CNetworkManager.GetInstance().m_BattleJoin.nOtherid == WebServer.RivalAccount));
						ReadyAndStart(server, rival[1], "SeasonBattleModePage(Clone)", "baseballGame");
					});
					Assert.True(Director.MenuDirector.GetInstance().getHomeAway());
					Assert.Equal(1, GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex);
				}
				finally
				{
					LeaveBattle(rival);
				}
			}
		}

		/// <summary>
		/// The rival, a friend, opens a season friend room for the player, who is on the battle server's chat: the invite
		/// popup's accept opens the season versus page, which answers yes with the player's register fields and joins
		/// the room, and the page shows the rival.
		/// </summary>
		[Fact]
		public void ASeasonFriendInviteAcceptedByThePopupJoinsTheFriendsRoom()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				List<Socket> rival = new List<Socket>();
				try
				{
					Player.NoExceptions(() => {
						// The player on this battle server's chat (a chat manager an earlier test kept is on that test's server), busy
						// with nothing an earlier test left open (a match, the shop).
						CNetworkManager.GetInstance().ReconnectToChatServer();
						Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Init();
						Assert.True(Tcp.RunUntil(() => battle.Has(WebServer.FirstAccount)));
						rival.Add(Tcp.Other(battle, Tcp.Login(WebServer.RivalAccount, "Rival", 3, 1), Battle.Frame(Network.E_TCPPACKET.COMM_BATTLE_CREATE_ROOM,
							BitConverter.GetBytes((int)Network.E_PVPGAME_TYPE.PVPGAME_LEAGUE).Concat(BitConverter.GetBytes(WebServer.FirstAccount)).Concat(FriendRegister(100001)).ToArray())));
						Assert.True(Tcp.RunUntil(() => GameObject.Find("BtnFriendInvite/FriendInvite_ok") != null));
						Player.Tap("BtnFriendInvite/FriendInvite_ok");
						Assert.True(Tcp.RunUntil(() => CNetworkManager.GetInstance().m_BattleJoin.bJoined && SeasonBattleModePage.GetInstance() != null));
						Assert.Equal(1, Tcp.Read(rival[0], Network.E_TCPPACKET.COMM_BATTLE_INVITE_RESULT)[4]);
						Player.Answered();
						StartupScene.Frames(2);
					});
					Assert.Equal("Rival", CNetworkManager.GetInstance().m_BattleJoin.strNickName);
					// The rival is told of the player with the pitcher the page registers (id, nickname, picture, then the register fields).
					byte[] joined = Tcp.Read(rival[0], Network.E_TCPPACKET.COMM_SC_NOTIBATTLEREALJOIN);
					Assert.Equal(Director.MenuDirector.GetInstance().m_nSeasonPlayer.Index, BitConverter.ToInt32(joined, 10 + joined[8] + joined[9 + joined[8]] + 9));
				}
				finally
				{
					LeaveBattle(rival);
				}
			}
		}

		/// <summary>
		/// A friend not on the battle server is listed by his last visit; the invite asks to send it by push, and its
		/// yes sends the push request naming him (no room is opened).
		/// </summary>
		[Fact]
		public void AnInviteToAFriendWhoIsNotConnectedGoesByPush()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				server.Online = battle.Has;
				Player.NoExceptions(() => {
					InviteTheRival(server);
					Assert.Equal("HomerunFriend_text1", GameObject.Find("clip_0000/m_pFriendBox0/m_pLastTime0").GetComponent<UILabel>().text);
					Player.TapFor(server, "btn_InviteCheck/Invite_ok", "game/pvprequestpush");
				});
				Assert.Equal("Rival", (string)Sent(server, "game/pvprequestpush")["friend_nickname"]);
				Assert.Null(Network.CPacketProcessFunction.GetInstance().PvPRoomInfoCreate);
			}
		}
	}
}
