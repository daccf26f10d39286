using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The versus pages' friend match: a friend on the battle server invited by the page's buttons, or inviting the player.
	public partial class ModeTests3
	{
		// The rival's (the account's friend's) register fields: team, wins, score, batter card and level, grade, power, contact, uniform.
		static byte[] FriendRegister()
		{
			List<byte> register = new List<byte> { 2 };
			foreach (int n in new[] { 0, 1200, 200001, 1 })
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
						Player.TapFor(server, "m_QuickMenuPopup/btnQuickMenu0", "friend/maguuserlist");
						Player.Tap("Frame_Top/btnReturn");
						Player.Tap("btnInnerHomerunVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("HomerunBattleModePage(Clone)/m_FriendMatchButton") != null && !Player.Locked, 6f));
						Player.Answered();
						Player.Tap("HomerunBattleModePage(Clone)/m_FriendMatchButton");
						Assert.Equal("Rival", GameObject.Find("clip_0000/m_pFriendBox0/m_pNickName0").GetComponent<UILabel>().text);
						Assert.Equal("[ff00ff]HB_Mode_text3", GameObject.Find("clip_0000/m_pFriendBox0/m_pLastTime0").GetComponent<UILabel>().text);
						Input.SetTouch(new Vector2(Screen.width / 4, Screen.height / 2));
						try { Player.Tap("m_FriendInvitePop/m_ScrollFriend/Grid/clip_0000"); }
						finally { Input.SetTouch(null); }
						Player.Tap("m_FriendInvitePop/m_btnInvite");
						Player.Tap("btn_InviteCheck/Invite_ok");

						byte[] invite = Tcp.Read(rival[0], Network.E_TCPPACKET.COMM_SC_NOTINOTICEINVITE);
						byte[] key = invite.Take(4).ToArray();
						rival[0].Send(Battle.Frame(Network.E_TCPPACKET.COMM_BATTLE_INVITE_RESULT, key.Concat(new byte[] { 1, 0 }).Concat(FriendRegister()).ToArray()));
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
	}
}
