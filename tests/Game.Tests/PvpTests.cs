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
		sealed class LiveMatch : IDisposable
		{
			readonly List<GameObject> m_Objects = new List<GameObject>();
			readonly int m_nTeamIdx;
			readonly int m_nMyTeam;
			readonly int m_nCpuTeam;
			readonly string m_strSnsIdx;

			public LiveMatch()
			{
				Player.Start();
				Player.LoadScene("baseballGame");
				PlayerData data = PlayerData.GetInstance();
				data.m_bLoad = false;
				data.InitLoad();

				// The two line-ups from the shipped cards; this player (team 0) is at home and defends first.
				m_nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
				data.m_LeagueTeam = new TeamInfo[] { Team(data, "Team 1") };
				data.m_SingleTeam = new TeamInfo[] { Team(data, "Team 2") };
				MenuDirector menu = MenuDirector.GetInstance();
				m_nMyTeam = menu.m_myTeam;
				m_nCpuTeam = menu.m_cpuTeam;
				menu.m_myTeam = 0;
				menu.m_cpuTeam = 0;
				menu.m_Inning = 9;
				menu.setHomeAway(true);
				menu.m_bFullCount = false;
				menu.m_bChallengeMode = false;
				m_strSnsIdx = Net_Data.GetInstance().m_nLoginData.sns_idx;
				Net_Data.GetInstance().m_nLoginData.sns_idx = "7";

				// The camera rig the views move (no art on it).
				GameObject pivot = Make("Camera_pivot", true);
				Type cameraType = typeof(MatchManager).Assembly.GetType("GameManager.CameraManager");
				Component camera = pivot.AddComponent(cameraType);
				Camera_Requirements requirements = (Camera_Requirements)cameraType.GetField("requirements").GetValue(camera);
				GameObject lens = Make("Camera", true);
				lens.transform.parent = pivot.transform;
				requirements.pivot = pivot.transform;
				requirements.camera = lens.AddComponent<Camera>();
				requirements.offset = lens.transform;
				requirements.shake = lens.transform;
				requirements.offset2 = lens.transform;
				GameObject sub = Make("Camera_Sub", true);
				sub.AddComponent<Animator>();
				sub.AddComponent<SubCameraManager>();

				baseBallManager bb = Make("BaseBallManager", false).AddComponent<baseBallManager>();
				baseBallManager.BBMANAGER = bb;
				GameObject runners = Make("Runners", true);
				for (int i = 0; i < 4; i++)
				{
					GameObject go = Make("Runner" + i, true);
					go.transform.parent = runners.transform;
					go.AddComponent<Animator>();
					RunnerCtrl runner = go.AddComponent<RunnerCtrl>();
					runner.m_Smog = go.AddComponent<ParticleSystem>();
					runner.m_HelmetUse = new GameObject[] { Make("Helmet", true), Make("Helmet", true) };
					runner.skinrenderer = new SkinnedMeshRenderer[4];
					for (int s = 0; s < 4; s++)
						runner.skinrenderer[s] = go.AddComponent<SkinnedMeshRenderer>();
					runner.Setting(i);
					bb.m_ScRunner[i] = runner;
				}
				runners.SetActive(false);
				GameObject batter = Make("Batter", false);
				batter.AddComponent<Animator>();
				bb.m_ScBatter = batter.AddComponent<BatterCtrl>();
				bb.m_ScBatter.m_BatUse = new GameObject[] { Make("Bat", true), Make("Bat", true) };
				bb.m_ScBatter.m_HelmetUse = new GameObject[] { Make("Helmet", true), Make("Helmet", true) };
				GameObject pitcher = Make("Pitcher", false);
				pitcher.AddComponent<Animator>();
				bb.m_ScPitcher = pitcher.AddComponent<PitcherCtrl>();
				bb.m_ScPitcher.m_Glove = new GameObject[] { Make("Glove", true), Make("Glove", true) };
				bb.m_ScPitcher.Init();
				bb.m_ScBall = new BallCtrl[] { Make("Ball", false).AddComponent<BallCtrl>() };
				ui_ScBaseInfo board = Make("ui_ScBaseInfo", false).AddComponent<ui_ScBaseInfo>();
				board.m_Runner_con = new UISprite[4];
				board.m_Runner_mak = new UISprite[4];
				for (int i = 0; i < 4; i++)
				{
					board.m_Runner_con[i] = Make("con", false).AddComponent<UISprite>();
					board.m_Runner_mak[i] = Make("mak", false).AddComponent<UISprite>();
				}

				// loadGameSet for SINGLEBATTLE, the live flag as Awake sets it, the scene's start.
				MatchManager mm = MatchManager.GetInstance();
				mm.Init();
				bb.m_Single_Pvp_Mode = true;
				mm.GameSet(EnumList.MATCH_TYPE.PVPTEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
				mm.m_bPvp_Live_Play = true;
				mm.BasicInit();
				mm.ui_ScBaseInfo = board;
				mm.StartState();
				Make("Frame", true).AddComponent<SceneFrame>();
			}

			static TeamInfo Team(PlayerData data, string name)
			{
				TeamInfo team = new TeamInfo();
				team.teamName = name;
				for (int i = 0; i < 9; i++)
				{
					BatterInfo bat = data.GetBatterByIndex(200001 + i % 3);
					bat.currentPosition = i + 1;
					team.SetBatter(i, bat);
				}
				team.SetPitcher(0, data.GetPitcherByIndex(100001));
				team.PitcherStartingSlot = 0;
				return team;
			}

			GameObject Make(string name, bool active)
			{
				GameObject go = new GameObject(name);
				go.SetActive(active);
				m_Objects.Add(go);
				return go;
			}

			public void Dispose()
			{
				foreach (GameObject go in m_Objects)
					UnityEngine.Object.DestroyImmediate(go);
				MatchManager.GetInstance().m_bPvp_Live_Play = false;
				MatchManager.GetInstance().BasicInit();
				MatchManager.GetInstance().matchInfo = new MatchInfo();
				baseBallManager.BBMANAGER = null;
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = m_nTeamIdx;
				Net_Data.GetInstance().m_nLoginData.sns_idx = m_strSnsIdx;
				MenuDirector.GetInstance().m_myTeam = m_nMyTeam;
				MenuDirector.GetInstance().m_cpuTeam = m_nCpuTeam;
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				Player.LoadScene("Menu_Download");
			}
		}

		/// <summary>The scene's baseBallManager's frame, as its object runs it.</summary>
		sealed class SceneFrame : MonoBehaviour
		{
			const BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;

			void Update()
			{
				typeof(baseBallManager).GetMethod("Update", PRIVATE).Invoke(baseBallManager.BBMANAGER, null);
			}

			void LateUpdate()
			{
				typeof(baseBallManager).GetMethod("LateUpdate", PRIVATE).Invoke(baseBallManager.BBMANAGER, null);
			}
		}

		// An opponent's relay as the server hands it to the room: sender id, length, the relay.
		static byte[] RunnerArrive(long lSender, int nRunner, int nBase, bool bOut)
		{
			List<byte> relay = new List<byte>();
			relay.AddRange(BitConverter.GetBytes((short)Network.E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_RUNNER_ARRIVE));
			relay.AddRange(BitConverter.GetBytes(nRunner));
			relay.AddRange(BitConverter.GetBytes(nBase));
			relay.Add((byte)(bOut ? 1 : 0));
			relay.Add(0);
			List<byte> body = new List<byte>();
			body.AddRange(BitConverter.GetBytes(lSender));
			body.AddRange(BitConverter.GetBytes((ushort)relay.Count));
			body.AddRange(relay);
			return body.ToArray();
		}

		[Fact]
		public void TheOpponentsRunnerArrivalsReachTheDefendingSidesMatchOneAfterAnother()
		{
			using (BattleServer battle = new BattleServer())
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
				BattleServer.Packet login = battle.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);

				Player.NoExceptions(() => {
					// The runner from first is thrown out at second, then the one from second at third.
					battle.Send(login.Connection, Network.E_TCPPACKET.COMM_SC_NOTIBATTLEDATARELAY, RunnerArrive(99L, 1, 2, true));
					battle.Send(login.Connection, Network.E_TCPPACKET.COMM_SC_NOTIBATTLEDATARELAY, RunnerArrive(99L, 2, 3, true));
					Assert.True(Player.RunUntil(() => mm.GetOutCount() == 2, 2f));
				});
				Assert.True(baseBallManager.CRUNNER(1).m_data.m_bOut);
				Assert.True(baseBallManager.CRUNNER(2).m_data.m_bOut);
				Assert.Equal(EnumList.JUDGMENT_TYPE.DOUBLEPLAY, mm.matchInfo.judgment);
				Assert.Empty(mm.m_Queue_recv_jugment_set);
				Assert.False(mm.m_recv_jugment_set.m_recv_jugment_set_flag);
				net.DisconnectAll();
			}
		}

		/// <summary>
		/// The battle server's part on loopback: records the packets each connection sends (body
		/// unmasked) and sends the test's packets in the client's framing. The client finds it
		/// through the CDN config's battle address, as the downloader hands it on.
		/// </summary>
		sealed class BattleServer : IDisposable
		{
			public struct Packet
			{
				public int Connection;
				public Network.E_TCPPACKET Message;
				public byte[] Body;
			}

			readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
			readonly List<Socket> m_Sockets = new List<Socket>();
			readonly BlockingCollection<Packet> m_Packets = new BlockingCollection<Packet>();

			public BattleServer()
			{
				m_Listener.Start();
				int port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
				Player.Start();
				StartupScene.SetCdnConfig("http://127.0.0.1:" + port + "/", port, false);
				System.Threading.Thread thread = new System.Threading.Thread(Accept) { IsBackground = true };
				thread.Start();
			}

			void Accept()
			{
				try
				{
					while (true)
					{
						Socket socket = m_Listener.AcceptSocket();
						int index;
						lock (m_Sockets)
						{
							index = m_Sockets.Count;
							m_Sockets.Add(socket);
						}
						System.Threading.Thread thread = new System.Threading.Thread(() => Read(socket, index)) { IsBackground = true };
						thread.Start();
					}
				}
				catch (SocketException)
				{
				}
				catch (InvalidOperationException)
				{
				}
			}

			void Read(Socket socket, int index)
			{
				try
				{
					byte[] header = new byte[8];
					while (Fill(socket, header))
					{
						byte[] rest = new byte[BitConverter.ToInt32(header, 1) - 8];
						if (!Fill(socket, rest))
							return;
						byte[] body = new byte[rest.Length - 1];
						for (int i = 0; i < body.Length; i++)
							body[i] = (byte)(rest[i] ^ header[7]);
						m_Packets.Add(new Packet { Connection = index, Message = (Network.E_TCPPACKET)BitConverter.ToInt16(header, 5), Body = body });
					}
				}
				catch (SocketException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}

			static bool Fill(Socket socket, byte[] buffer)
			{
				int got = 0;
				while (got < buffer.Length)
				{
					int n = socket.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
					if (n <= 0)
						return false;
					got += n;
				}
				return true;
			}

			/// <summary>Runs frames until the client sent a packet of that kind (pings and others are passed over).</summary>
			public Packet Next(Network.E_TCPPACKET message)
			{
				Packet found = new Packet { Connection = -1 };
				DateTime end = DateTime.UtcNow.AddSeconds(3);
				while (found.Connection < 0 && DateTime.UtcNow < end)
				{
					Packet p;
					if (m_Packets.TryTake(out p, 10) && p.Message == message)
						found = p;
					else
						Player.RunUntil(() => false, Runner.DefaultDeltaTime);
				}
				Assert.Equal(message, found.Message);
				return found;
			}

			public void Send(int connection, Network.E_TCPPACKET message, byte[] body)
			{
				const byte mask = 0x5A;
				byte[] packet = new byte[8 + body.Length + 1];
				BitConverter.GetBytes(packet.Length).CopyTo(packet, 1);
				BitConverter.GetBytes((short)message).CopyTo(packet, 5);
				packet[7] = mask;
				for (int i = 0; i < body.Length; i++)
					packet[8 + i] = (byte)(body[i] ^ mask);
				packet[packet.Length - 1] = mask;
				Socket socket;
				lock (m_Sockets)
				{
					socket = m_Sockets[connection];
				}
				socket.Send(packet);
			}

			public void Dispose()
			{
				m_Listener.Stop();
				lock (m_Sockets)
				{
					foreach (Socket socket in m_Sockets)
						socket.Close();
				}
			}
		}
	}
}
