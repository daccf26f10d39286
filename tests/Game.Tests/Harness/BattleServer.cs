using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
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
