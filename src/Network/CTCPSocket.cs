using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace Network
{
	/// <summary>
	/// One TCP connection of CNetworkManager. A background thread cuts the incoming stream into
	/// packets by the length in their header and queues them; the frame loop takes them with
	/// PopPacket, so every packet is handled on the main thread.
	/// </summary>
	public class CTCPSocket
	{
		/// <summary>Fixed-length flag (1), total length (4), message id (2), mask (1).</summary>
		public const int PACKETHEADER_LENGTH = 8;
		private const int CONNECT_TIMEOUT_MS = 5000;

		private Socket m_socket;
		private volatile bool m_bConnected;
		private string m_strIP = string.Empty;
		private int m_nPort;
		private readonly Queue<byte[]> m_recvQueue = new Queue<byte[]>();

		/// <summary>Sets the server to connect to, given as "host:port".</summary>
		public void SetIPnPort(string strIPnPort)
		{
			int colon = strIPnPort.LastIndexOf(':');
			m_strIP = strIPnPort.Substring(0, colon);
			m_nPort = int.Parse(strIPnPort.Substring(colon + 1));
		}

		public string GetIPnPort()
		{
			return string.Format("{0}:{1}", m_strIP, m_nPort);
		}

		/// <summary>Connects to the server set by SetIPnPort, dropping any earlier connection; false when it cannot.</summary>
		public bool Connect()
		{
			Close();

			Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			try
			{
				if (!socket.ConnectAsync(m_strIP, m_nPort).Wait(CONNECT_TIMEOUT_MS))
				{
					socket.Close();
					return false;
				}
			}
			catch (AggregateException)
			{
				socket.Close();
				return false;
			}

			m_socket = socket;
			m_bConnected = true;
			Thread thread = new Thread(ReceiveLoop);
			thread.IsBackground = true;
			thread.Start(socket);
			return true;
		}

		public bool IsConnected()
		{
			return m_bConnected;
		}

		/// <summary>Sends the first nLength bytes of the buffer; throws when not connected.</summary>
		public void SendPacket(byte[] byBuffer, int nLength)
		{
			Socket socket = m_socket;
			if (socket == null || !m_bConnected)
				throw new SocketException((int)SocketError.NotConnected);

			socket.Send(byBuffer, 0, nLength, SocketFlags.None);
		}

		/// <summary>Drops the connection and any packets not yet taken.</summary>
		public void Close()
		{
			Socket socket = m_socket;
			m_socket = null;
			m_bConnected = false;
			if (socket != null)
			{
				try
				{
					socket.Shutdown(SocketShutdown.Both);
				}
				catch (SocketException)
				{
				}
				socket.Close();
			}

			lock (m_recvQueue)
			{
				m_recvQueue.Clear();
			}
		}

		/// <summary>The next whole packet received (header included), or null when there is none.</summary>
		public byte[] PopPacket()
		{
			lock (m_recvQueue)
			{
				return m_recvQueue.Count > 0 ? m_recvQueue.Dequeue() : null;
			}
		}

		/// <summary>The message id in a packet's header.</summary>
		public static short GetPacketMessage(byte[] byPacket)
		{
			return BitConverter.ToInt16(byPacket, 5);
		}

		/// <summary>
		/// Everything after the header: the body, unmasked (each byte XORed with the mask the header
		/// carries), then the mask byte that closes the packet. CNetReceive reads a one-byte field
		/// as a two-byte char, so the last field of a body needs that closing byte after it.
		/// </summary>
		public static byte[] GetBody(byte[] byPacket)
		{
			byte byMask = byPacket[7];
			int nLength = byPacket.Length - PACKETHEADER_LENGTH;
			byte[] body = new byte[nLength];
			for (int i = 0; i < nLength - 1; i++)
				body[i] = (byte)(byPacket[PACKETHEADER_LENGTH + i] ^ byMask);
			body[nLength - 1] = byMask;
			return body;
		}

		private void ReceiveLoop(object state)
		{
			Socket socket = (Socket)state;
			byte[] header = new byte[PACKETHEADER_LENGTH];
			try
			{
				while (true)
				{
					if (!ReadExactly(socket, header, 0, PACKETHEADER_LENGTH))
						break;

					// the length counts the whole packet: header, body and the trailing mask byte
					int nLength = BitConverter.ToInt32(header, 1);
					if (nLength < PACKETHEADER_LENGTH + 1)
						break;

					byte[] packet = new byte[nLength];
					Array.Copy(header, packet, PACKETHEADER_LENGTH);
					if (!ReadExactly(socket, packet, PACKETHEADER_LENGTH, nLength - PACKETHEADER_LENGTH))
						break;

					lock (m_recvQueue)
					{
						if (m_socket == socket)
							m_recvQueue.Enqueue(packet);
					}
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}

			if (m_socket == socket)
				m_bConnected = false;
		}

		private static bool ReadExactly(Socket socket, byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				int read = socket.Receive(buffer, offset, count, SocketFlags.None);
				if (read <= 0)
					return false;
				offset += read;
				count -= read;
			}
			return true;
		}
	}
}
