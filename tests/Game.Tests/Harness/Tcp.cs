using System;
using System.Net;
using System.Net.Sockets;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The battle and chat server (stubs/Server's Battle) for the tests: started on loopback with the
	/// CDN config's battle address on it, as the downloader hands it on, and waits that run the
	/// client's frames meanwhile.
	/// </summary>
	static class Tcp
	{
		public static Battle Start()
		{
			Player.Start();
			Battle battle = new Battle();
			battle.Start();
			// The server stand-in's config with its battle server on this port (its web part, which
			// these tests do not ask, stopped again).
			using (WebServer web = new WebServer())
			{
				web.Start();
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(web.Config(battle.Port));
			}
			return battle;
		}

		/// <summary>
		/// Runs frames until the condition holds, for up to three seconds of wall time: the packets
		/// come in on the sockets' own threads, however fast the frames run.
		/// </summary>
		public static bool RunUntil(Func<bool> condition)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(3);
			while (!condition() && DateTime.UtcNow < end)
				Player.RunUntil(condition, Runner.DefaultDeltaTime);
			return condition();
		}

		/// <summary>Runs frames until the server got a packet of that kind (pings and others are passed over).</summary>
		public static Battle.Packet Next(this Battle battle, Network.E_TCPPACKET message)
		{
			Battle.Packet found = new Battle.Packet { Connection = -1 };
			DateTime end = DateTime.UtcNow.AddSeconds(3);
			while (found.Connection < 0 && DateTime.UtcNow < end)
			{
				Battle.Packet p;
				if (battle.Take(out p, 10) && p.Message == message)
					found = p;
				else
					Player.RunUntil(() => false, Runner.DefaultDeltaTime);
			}
			Assert.Equal(message, found.Message);
			return found;
		}

		/// <summary>A client's login packet: id, nickname, picture (none), user and honour grade.</summary>
		public static byte[] Login(long lId, string strNick, byte byGrade, byte byHonor)
		{
			byte[] nick = System.Text.Encoding.UTF8.GetBytes(strNick);
			byte[] body = new byte[8 + 1 + nick.Length + 1 + 2];
			BitConverter.GetBytes(lId).CopyTo(body, 0);
			body[8] = (byte)nick.Length;
			nick.CopyTo(body, 9);
			body[body.Length - 2] = byGrade;
			body[body.Length - 1] = byHonor;
			return Battle.Frame(Network.E_TCPPACKET.COMM_CS_LOGIN, body);
		}

		/// <summary>Packets of other kinds read past on a socket, kept for a later read (a chat socket's and a battle socket's replies come in either order).</summary>
		static readonly System.Collections.Generic.List<System.Tuple<Socket, byte[]>> s_Passed = new System.Collections.Generic.List<System.Tuple<Socket, byte[]>>();

		/// <summary>The body of the first packet of that kind the server sends to a socket of the test's own, within three seconds.</summary>
		public static byte[] Read(Socket socket, Network.E_TCPPACKET message)
		{
			System.Tuple<Socket, byte[]> passed = s_Passed.Find(p => p.Item1 == socket && Network.CTCPSocket.GetPacketMessage(p.Item2) == (short)message);
			if (passed != null)
			{
				s_Passed.Remove(passed);
				return Network.CTCPSocket.GetBody(passed.Item2);
			}
			socket.ReceiveTimeout = 3000;
			byte[] header = new byte[Network.CTCPSocket.PACKETHEADER_LENGTH];
			while (true)
			{
				Fill(socket, header, 0);
				byte[] packet = new byte[BitConverter.ToInt32(header, 1)];
				header.CopyTo(packet, 0);
				Fill(socket, packet, header.Length);
				if (Network.CTCPSocket.GetPacketMessage(packet) == (short)message)
					return Network.CTCPSocket.GetBody(packet);
				s_Passed.Add(System.Tuple.Create(socket, packet));
			}
		}

		static void Fill(Socket socket, byte[] buffer, int got)
		{
			while (got < buffer.Length)
				got += socket.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
		}

		/// <summary>Another player's client, on a socket of the test's own: it sends the packets given, in the client's framing.</summary>
		public static Socket Other(Battle battle, params byte[][] packets)
		{
			Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
			socket.Connect(IPAddress.Loopback, battle.Port);
			foreach (byte[] packet in packets)
				socket.Send(packet);
			return socket;
		}
	}
}
