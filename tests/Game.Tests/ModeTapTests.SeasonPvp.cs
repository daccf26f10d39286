using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Director;
using GameManager;
using Network;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The live season PvP match from the lobby's season VS button: the sides of the pairing, a pitch relayed and played.
	public partial class ModeTapTests
	{
		// The season pairing from the lobby to the match (the client joins the room first), its rival's sockets in the list.
		static void SeasonMatch(WebServer server, Battle battle, List<Socket> rival)
		{
			Data_Base.Database.GetInstance().DB_Load_DBInfoParameter();
			PairAndStart(server, battle, "btnInnerNormalVS", "SeasonBattleModePage(Clone)", "baseballGame", rival, body => { }, () => CNetworkManager.GetInstance().m_BattleJoin.bJoined);
		}

		// The next relay of that kind the rival's match socket gets: the sender's id, then the relay's body after its kind.
		static CPacketProcessRecvData RelayTo(Socket socket, E_TCP_RELAY eRelay, out long lSender)
		{
			while (true)
			{
				CPacketProcessRecvData noti = new CPacketProcessRecvData(Tcp.Read(socket, E_TCPPACKET.COMM_SC_NOTIBATTLEDATARELAY));
				lSender = noti.GetInt64();
				CPacketProcessRecvData relay = new CPacketProcessRecvData(noti.GetBinary(noti.GetUInt16()));
				if ((E_TCP_RELAY)relay.GetInt16() == eRelay)
					return relay;
			}
		}

		// A relay the rival sends to the room, as the client sends one: game key, target (all), length, the relay.
		static byte[] RelayFrom(RelayData relay)
		{
			List<byte> body = new List<byte>();
			body.AddRange(BitConverter.GetBytes(CNetworkManager.GetInstance().m_gamekey));
			body.AddRange(BitConverter.GetBytes(-1L));
			body.AddRange(BitConverter.GetBytes((short)relay.GetDataSize()));
			for (int i = 0; i < relay.GetDataSize(); i++)
				body.Add(relay.GetDataBuffer()[i]);
			return Battle.Frame(E_TCPPACKET.COMM_BATTLE_DATA_RELAY_INROOM, body.ToArray());
		}

		[Fact]
		public void TheSeasonPairingPutsThePlayerFirstInTheRoomAtHomeSoHePitchesFirst()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				List<Socket> rival = new List<Socket>();
				try
				{
					Player.NoExceptions(() => SeasonMatch(server, battle, rival));
					// The client was in the room first: at home, the visitors (the rival) bat first, the client pitches.
					Assert.True(MenuDirector.GetInstance().getHomeAway());
					Assert.Equal(1, MatchManager.GetInstance().matchInfo.m_Awayindex);
					Assert.False(MatchManager.GetInstance().Match_isMyAttack());
					Assert.True(Player.RunUntil(() => GameObject.Find("ui_selPitchingPoint") != null, 15f));
				}
				finally
				{
					LeaveBattle(rival);
				}
			}
		}

		[Fact]
		public void APitchOfTheHomeSideReachesTheRivalWhosePlayOfItComesBackAndIsJudged()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				List<Socket> rival = new List<Socket>();
				try
				{
					Player.NoExceptions(() => {
						SeasonMatch(server, battle, rival);
						MatchManager mm = MatchManager.GetInstance();
						Assert.True(Player.RunUntil(() => GameObject.Find("ui_selPitchingPoint") != null, 15f));
						// The spot (dragged wide of the zone), then the pitch's button pressed and let go.
						GameObject.Find("ui_selPitchingPoint").GetComponent<LocationPointInfo>().zone_point.localPosition = new Vector3(150f, 0f, 0f);
						UnityPlayer.Commands.Run("send ui_selPitchingPoint SelPointOnRelease");
						UnityPlayer.Commands.Run("send GUIManager ArsenalOnPress1");
						StartupScene.Frames(3);
						UnityPlayer.Commands.Run("send GUIManager ArsenalOnRelease1");
						// The client's pitch (as it came back from the room) is thrown and held short of the plate until the rival's play of it comes.
						Assert.True(Player.RunUntil(() => baseBallManager.CBALL().pitchingTween != null && baseBallManager.CBALL().pitchingTween.state == GoTweenState.Paused, 10f));
						// (the season's match starts each at-bat at full count)
						Assert.Equal(5, mm.GetStrike() + mm.GetBall());
						// It reached the rival too, from the client's account (its index, as the web server knows it).
						long lSender;
						CPacketProcessRecvData pitch = RelayTo(rival[1], E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_PITCHER_PITCHING, out lSender);
						Assert.Equal(Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq, lSender);
						Assert.Equal(baseBallManager.CPITCHER().m_Pitching_ballIndex, pitch.GetInt32());
						// A swing tapped on the pitching side plays on its copy of the rival's batter only; the rival
						// lets the pitch go by (no swing), then judges it: a ball, on both sides.
						UnityPlayer.Commands.Run("send GUIManager SwingBtnPress");
						StartupScene.Frames(1);
						UnityPlayer.Commands.Run("send GUIManager SwingBtnRelease");
						Assert.True(Player.RunUntil(() => baseBallManager.CBATTER().m_bSwing));
						RelayData batting = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_BATTER_BATTING);
						batting.SetInt32(-1);
						batting.SetFloat(0f);
						batting.SetInt32((int)EnumList.TIMING_TYPE.MISS);
						batting.SetInt32(0);
						batting.SetUInt8(0);
						batting.SetUInt8(0);
						batting.SetFloat(0f);
						batting.SetFloat(0f);
						batting.SetFloat(0f);
						batting.SetInt32(0);
						rival[1].Send(RelayFrom(batting));
						Assert.True(Tcp.RunUntil(() => mm.GetStrike() + mm.GetBall() == 6));
						Assert.Equal(EnumList.MATCH_STATE.CATCH, mm.GetState());
						Assert.False(baseBallManager.CBALL().Ball_isStrike());
						RelayData judged = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_JUGMENTEVENT);
						judged.SetInt32((int)EnumList.JUDGMENT_TYPE.BASE_ON_BALL);
						rival[1].Send(RelayFrom(judged));
						// Judged on the client too (the at-bat's end), the next batter's first pitch is the client's to throw.
						Assert.True(Tcp.RunUntil(() => mm.GetState() != EnumList.MATCH_STATE.CATCH));
						Assert.Equal(EnumList.JUDGMENT_TYPE.BASE_ON_BALL, mm.matchInfo.judgment);
						Assert.Equal(0, mm.GetOutCount());
						Assert.True(Player.RunUntil(() => GameObject.Find("ui_selPitchingPoint") != null, 15f));
					});
				}
				finally
				{
					LeaveBattle(rival);
				}
			}
		}
	}
}
