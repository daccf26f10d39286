using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Data_Base;
using Director;
using GameManager;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The live season PvP match (GAMEMODE.SINGLEBATTLE with a live opponent): the opponent's relays
	/// reach the match through the battle server, and the match scene's frame applies them.
	/// </summary>
	public class PvpTests
	{
		/// <summary>
		/// The match scene of a live PvP match on the defending side: the match set as the scene's
		/// loadGameSet sets it, the controllers MatchManager reads (their frame behaviour needs the art,
		/// so they are not run), and baseBallManager's frame (Update, LateUpdate) ticked as the scene
		/// ticks it; its Awake and Start load the stadium's art and are not run.
		/// </summary>
		sealed class LiveMatch : MatchScene
		{
			readonly string m_strSnsIdx;

			// This player (team 0) is at home and defends first.
			public LiveMatch() : base(9, true)
			{
				m_strSnsIdx = Net_Data.GetInstance().m_nLoginData.sns_idx;
				Net_Data.GetInstance().m_nLoginData.sns_idx = "7";

				// loadGameSet for SINGLEBATTLE, the live flag as Awake sets it, the scene's start.
				MatchManager mm = MatchManager.GetInstance();
				mm.Init();
				m_Manager.m_Single_Pvp_Mode = true;
				mm.GameSet(EnumList.MATCH_TYPE.PVPTEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
				mm.m_bPvp_Live_Play = true;
				mm.BasicInit();
				mm.ui_ScBaseInfo = m_Board;
				mm.StartState();
				Make("Frame", true).AddComponent<SceneFrame>();
			}

			public override void Dispose()
			{
				MatchManager.GetInstance().m_bPvp_Live_Play = false;
				MatchManager.GetInstance().BasicInit();
				Net_Data.GetInstance().m_nLoginData.sns_idx = m_strSnsIdx;
				base.Dispose();
			}
		}

		/// <summary>The scene's baseBallManager's frame, as its object runs it.</summary>
		sealed class SceneFrame : MonoBehaviour
		{
			const BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;

			void Update()
			{
				Call("Update");
			}

			void LateUpdate()
			{
				Call("LateUpdate");
			}

			// An exception of the scene's frame is the frame's own, not the reflection call's.
			static void Call(string name)
			{
				try
				{
					typeof(baseBallManager).GetMethod(name, PRIVATE).Invoke(baseBallManager.BBMANAGER, null);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		// An opponent's relay as the server hands it to the room: sender id, length, the relay (his runner's out at a base).
		static byte[] RunnerOut(long lSender, int nRunner, int nBase)
		{
			List<byte> relay = new List<byte>();
			relay.AddRange(BitConverter.GetBytes((short)Network.E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_JUGMENTSET));
			relay.AddRange(BitConverter.GetBytes((int)EnumList.NET_JUDGMENT_TYPE.OUT));
			relay.AddRange(BitConverter.GetBytes(nRunner));
			relay.AddRange(BitConverter.GetBytes((int)EnumList.COUNT_TYPE.OUT_RUNNER));
			relay.AddRange(BitConverter.GetBytes(nBase));
			List<byte> body = new List<byte>();
			body.AddRange(BitConverter.GetBytes(lSender));
			body.AddRange(BitConverter.GetBytes((ushort)relay.Count));
			body.AddRange(relay);
			return body.ToArray();
		}

		[Fact]
		public void TheOpponentsRunnerOutsReachTheDefendingSidesMatchOneAfterAnother()
		{
			using (Battle battle = Tcp.Start())
			using (LiveMatch match = new LiveMatch())
			{
				MatchManager mm = MatchManager.GetInstance();
				Assert.False(mm.Match_isMyAttack());
				// The opponent's runners on first and second run on the pitch.
				for (int i = 1; i < 3; i++)
				{
					baseBallManager.CRUNNER(i).Runner_Set(i, EnumList.RUNNER_STATE.WAIT_LEAD, -1, 0, i, -1);
					baseBallManager.CRUNNER(i).m_data.m_base = i;
				}

				UserInfo.GetInstance().m_stUserInfo.strNickName = "me";
				CNetworkManager net = CNetworkManager.GetInstance();
				Assert.True(net.DoNetworking(Network.E_SOCKETTYPE.GAME));
				Battle.Packet login = battle.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);

				Player.NoExceptions(() => {
					// The runner from first is thrown out at second, then the one from second at third.
					battle.Send(login.Connection, Network.E_TCPPACKET.COMM_SC_NOTIBATTLEDATARELAY, RunnerOut(99L, 1, 2));
					battle.Send(login.Connection, Network.E_TCPPACKET.COMM_SC_NOTIBATTLEDATARELAY, RunnerOut(99L, 2, 3));
					// The match stays in its start state meanwhile: a frame every 20 ms of wall time, at
					// most 50 (under two seconds of the match's time), while the relays come in on the
					// socket's thread.
					for (int n = 0; n < 50 && mm.GetOutCount() < 2; n++)
					{
						System.Threading.Thread.Sleep(20);
						Runner.Tick(Runner.DefaultDeltaTime);
					}
					Assert.Equal(2, mm.GetOutCount());
				});
				Assert.True(baseBallManager.CRUNNER(1).m_data.m_bOut);
				Assert.True(baseBallManager.CRUNNER(2).m_data.m_bOut);
				Assert.Equal(EnumList.JUDGMENT_TYPE.DOUBLEPLAY, mm.matchInfo.judgment);
				Assert.Empty(mm.m_Queue_recv_jugment_set);
				Assert.False(mm.m_recv_jugment_set.m_recv_jugment_set_flag);
				net.DisconnectAll();
			}
		}
	}
}
