// The game server's battle and chat TCP, a plain stand-in on loopback: chat rooms, home-run battle pairing, PvP rooms and relays.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Network;

namespace Server
{
	/// <summary>
	/// One TCP listener on 127.0.0.1 in the client's framing (CTCPSocket): answers each request
	/// with the packet the client's receiver reads for it, tells chat lines, boasts and card notices
	/// to the others in the chat room, pairs two players that register for a match (the game key
	/// and this server, as Receive_NotiBattleRegister reads it), opens friend rooms with their
	/// invites, and hands relays to the players of the match; a home-run battle's play starts once both
	/// are loaded, each hit's score is counted and told, and its clock ends the match with the winner.
	/// Records every packet received for
	/// the tests (Take) and sends a test's own (Send).
	/// </summary>
	public sealed class Battle : IDisposable
	{
		public struct Packet
		{
			public int Connection;
			public E_TCPPACKET Message;
			/// <summary>The body, unmasked.</summary>
			public byte[] Body;
		}

		/// <summary>One client connection and what it told of its player.</summary>
		sealed class Client
		{
			public int Index;
			public Socket Socket;
			public bool Closed;
			public long Id;
			public string Nick = "";
			public string Picture = "";
			public byte Grade, Honor;
			/// <summary>The chat room it entered; -1 none.</summary>
			public int Room = -1;
			/// <summary>The register fields (team, wins, score, card, level, grade, power, contact, uniform) as sent.</summary>
			public byte[] Register = new byte[REGISTER_LENGTH];
			/// <summary>The match kind it waits a partner for (0 the older register, else the PvP game type); -1 not waiting.</summary>
			public int Waiting = -1;
		}

		/// <summary>A match of two: each side's player (as registered) and the connection it joined on.</summary>
		sealed class Game
		{
			public int Key;
			public readonly Client[] Player = new Client[2];
			public readonly Client[] Joined = new Client[2];
			public readonly int[] Score = new int[2];
			public readonly byte[][] Items = { new byte[2], new byte[2] };
			public readonly bool[] Ready = new bool[2];
			/// <summary>Each side's scene loaded; the hits of its counted so far; the match over (its end told).</summary>
			public readonly bool[] Loaded = new bool[2];
			public readonly int[] Hits = new int[2];
			public bool Over;
			/// <summary>The match's clock: time up, then the end.</summary>
			public Timer Clock;
			/// <summary>The chat connections a friend room's invite went to.</summary>
			public readonly List<Client> Invited = new List<Client>();
		}

		const int REGISTER_LENGTH = 24;
		const byte MASK = 0x5A;
		/// <summary>The score that wins a home-run battle (CNetworkManager.m_gameMaxscore).</summary>
		const int MAX_SCORE = 30000;
		/// <summary>The state notices of the match (Receive_NotiBattleChangeState): play starts, time is up.</summary>
		const byte STATE_TIMEUP = 1, STATE_PLAYREADY = 4;

		readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
		readonly List<Client> m_Clients = new List<Client>();
		readonly Dictionary<int, Game> m_Games = new Dictionary<int, Game>();
		readonly BlockingCollection<Packet> m_Packets = new BlockingCollection<Packet>();
		readonly object m_Lock = new object();
		int m_nNextKey = 1;

		public int Port;
		/// <summary>Gets a line for each packet received.</summary>
		public Action<string> Log;
		/// <summary>The nickname of a player's account (by its id, the account index) as the web server keeps it; null when it knows none.</summary>
		public Func<long, string> Nickname;
		/// <summary>Request kinds the server records but leaves for the test to answer.</summary>
		public readonly HashSet<E_TCPPACKET> TestAnswers = new HashSet<E_TCPPACKET>();
		/// <summary>A home-run battle's length from the start told to its end of play (the players' readying and a minute's play), and the time after it for the last balls before the end.</summary>
		public int PlayMs = 63000, FinalMs = 30000;

		public void Start()
		{
			m_Listener.Start();
			Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true }.Start();
		}

		void Accept()
		{
			try
			{
				while (true)
				{
					Client client = new Client { Socket = m_Listener.AcceptSocket() };
					client.Socket.NoDelay = true;
					lock (m_Lock)
					{
						client.Index = m_Clients.Count;
						lock (m_Clients)
							m_Clients.Add(client);
					}
					new Thread(() => Read(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
			}
		}

		void Read(Client client)
		{
			try
			{
				byte[] header = new byte[CTCPSocket.PACKETHEADER_LENGTH];
				while (Fill(client.Socket, header))
				{
					byte[] packet = new byte[BitConverter.ToInt32(header, 1)];
					Array.Copy(header, packet, header.Length);
					if (packet.Length <= header.Length || !Fill(client.Socket, packet, header.Length))
						break;
					byte[] body = CTCPSocket.GetBody(packet);
					Array.Resize(ref body, body.Length - 1);
					E_TCPPACKET eMessage = (E_TCPPACKET)CTCPSocket.GetPacketMessage(packet);
					if (Log != null)
						Log("battle #" + client.Index + " " + eMessage.ToString().Replace("_SC_", "_CS_") + " (" + body.Length + " bytes)");
					m_Packets.Add(new Packet { Connection = client.Index, Message = eMessage, Body = body });
					lock (m_Lock)
					{
						if (!TestAnswers.Contains(eMessage))
							Handle(client, eMessage, new CPacketProcessRecvData(body));
					}
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			lock (m_Lock)
			{
				client.Closed = true;
				client.Waiting = -1;
			}
		}

		static bool Fill(Socket socket, byte[] buffer, int got = 0)
		{
			while (got < buffer.Length)
			{
				int n = socket.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
				if (n <= 0)
					return false;
				got += n;
			}
			return true;
		}

		void Handle(Client c, E_TCPPACKET eMessage, CPacketProcessRecvData recv)
		{
			Game game;
			switch (eMessage)
			{
				case E_TCPPACKET.COMM_CS_LOGIN:
					c.Id = recv.GetInt64();
					c.Nick = recv.GetString(recv.GetUInt8());
					c.Picture = recv.GetString(recv.GetUInt8());
					c.Grade = recv.GetUInt8();
					c.Honor = recv.GetUInt8();
					Send(c, eMessage, Result(0));
					break;
				case E_TCPPACKET.COMM_CS_MODIFY_USERINFO:
					c.Nick = recv.GetString(recv.GetUInt8());
					c.Grade = recv.GetUInt8();
					c.Honor = recv.GetUInt8();
					Send(c, eMessage, Result(0));
					break;

				// Chat: the room entered (-1: the server picks one, its number after the result).
				case E_TCPPACKET.COMM_CS_ROOM_ENTER:
					c.Room = Math.Max((int)recv.GetInt16(), 0);
					Send(c, eMessage, Body(w => { w.Write(0); w.Write(c.Room); }));
					break;
				case E_TCPPACKET.COMM_CS_CHAT:
					Send(c, eMessage, Result(0));
					string strChat = recv.GetString(recv.GetUInt8());
					ToRoom(c, E_TCPPACKET.COMM_SC_NOTICE_CHAT, Body(w => { Who(w, c); Text(w, strChat); w.Write(c.Grade); w.Write(c.Honor); }));
					break;
				case E_TCPPACKET.COMM_CS_ACQUIRECARD:
				case E_TCPPACKET.COMM_CS_ROOMBOASTPLAYER:
					// get place (or boast type), card type, card, level [, potential, scout]: told on as sent.
					Send(c, eMessage, Result(0));
					byte[] card = recv.GetBinary(eMessage == E_TCPPACKET.COMM_CS_ACQUIRECARD ? 7 : 9);
					ToRoom(c, eMessage + 100, Body(w => { Who(w, c); w.Write(card); w.Write(c.Grade); w.Write(c.Honor); }));
					break;
				case E_TCPPACKET.COMM_CS_ROOMBOAST:
					Send(c, eMessage, Result(0));
					byte byType = recv.GetUInt8();
					string strBoast = recv.GetString(recv.GetUInt8());
					string strOther = recv.GetString(recv.GetUInt8());
					ToRoom(c, E_TCPPACKET.COMM_SC_NOTICE_BOAST, Body(w => { Who(w, c); w.Write(byType); Text(w, strBoast); Text(w, strOther); w.Write(c.Grade); w.Write(c.Honor); }));
					break;

				// Home-run battle (and PvP random match): register, paired with the next who registers for the same game.
				case E_TCPPACKET.COMM_CS_BATTLEREGISTER:
					Send(c, eMessage, Result(0));
					Register(c, 0, recv);
					break;
				case E_TCPPACKET.COMM_BATTLE_RANDOM_MATCH_REGISTER:
					Send(c, eMessage, Result(0));
					int nGameType = recv.GetInt32();
					recv.GetInt32();
					Register(c, nGameType, recv);
					break;
				case E_TCPPACKET.COMM_CS_BATTLEJOIN:
					Join(c, recv.GetInt32());
					break;
				case E_TCPPACKET.COMM_CS_BATTLELEAVE:
					Send(c, eMessage, Result(0));
					Leave(c);
					break;
				case E_TCPPACKET.COMM_CS_BATTLEREADY:
					Send(c, eMessage, Body(w => { w.Write(0); w.Write((byte)1); }));
					game = GameOf(c);
					if (game != null)
					{
						game.Ready[Side(game, c)] = true;
						if (game.Ready[0] && game.Ready[1])
						{
							game.Ready[0] = game.Ready[1] = false;
							game.Score[0] = game.Score[1] = 0;
							game.Hits[0] = game.Hits[1] = 0;
							game.Loaded[0] = game.Loaded[1] = false;
							game.Over = false;
							ToGame(game, null, E_TCPPACKET.COMM_SC_NOTIBATTLESTART, BitConverter.GetBytes(MAX_SCORE));
						}
					}
					break;
				// The scene is loaded: once both sides are, play starts on both and the match's clock runs.
				case E_TCPPACKET.COMM_CS_BATTLELOADING:
					Send(c, eMessage, Result(0));
					game = GameOf(c);
					if (game != null && !game.Over)
					{
						game.Loaded[Side(game, c)] = true;
						if (game.Loaded[0] && game.Loaded[1] && game.Clock == null)
						{
							ToGame(game, null, E_TCPPACKET.COMM_SC_NOTIBATTLECHANGESTATE, new[] { STATE_PLAYREADY });
							game.Clock = new Timer(o => TimeUp(game), null, PlayMs, Timeout.Infinite);
						}
					}
					break;
				// A hit's score (its number, the score, the item used): counted once, in order, while the match
				// runs; the answer is the hit counted (-1 none) and the side's total, the other side is told the total.
				case E_TCPPACKET.COMM_CS_BATTLEOBTAINSCORE:
					short nHit = recv.GetInt16();
					int nScore = recv.GetInt32();
					game = GameOf(c);
					int nMine = game != null ? Side(game, c) : 0;
					bool bCounted = game != null && !game.Over && nHit == game.Hits[nMine];
					if (bCounted)
					{
						game.Hits[nMine]++;
						game.Score[nMine] = Math.Max(game.Score[nMine] + nScore, 0);
					}
					int nTotal = game != null ? game.Score[nMine] : 0;
					Send(c, eMessage, Body(w => { w.Write((short)(bCounted ? nHit : -1)); w.Write(nTotal); }));
					if (bCounted)
					{
						ToGame(game, c, E_TCPPACKET.COMM_SC_NOTIBATTLENOWSCORE, BitConverter.GetBytes(nTotal));
						if (nTotal >= MAX_SCORE)
							End(game);
					}
					break;
				case E_TCPPACKET.COMMON_CS_BATTLEUSEITEM:
					byte byAttack = recv.GetUInt8();
					Send(c, eMessage, Body(w => { w.Write((int)EnumList.CB_AttackType.VAL_ATTACK); w.Write(0); }));
					ToGame(GameOf(c), c, E_TCPPACKET.COMM_SC_NOTIBATTLEATTACK, Body(w => { w.Write(byAttack); w.Write(0); }));
					break;
				case E_TCPPACKET.COMMON_CS_BATTLEGETITEM:
					byte byItem = recv.GetUInt8();
					game = GameOf(c);
					byte[] slots = game != null ? game.Items[Side(game, c)] : new byte[2];
					slots[slots[0] == 0 ? 0 : 1] = byItem;
					Send(c, eMessage, (byte[])slots.Clone());
					ToGame(game, c, E_TCPPACKET.COMM_SC_NOTIBATTLEGETITEM, new[] { byItem });
					break;
				case E_TCPPACKET.COMM_CS_BATTLEREMATCH:
					Send(c, eMessage, Result(0));
					ToGame(GameOf(c), c, E_TCPPACKET.COMM_SC_NOTIBATTLEREMATCH, new byte[0]);
					break;
				case E_TCPPACKET.COMM_CS_BATTLEREMATCHANSWER:
					// The answer to both: the one who answered joins through the invite (0), the asker is told (1).
					byte byAnswer = recv.GetUInt8();
					Send(c, eMessage, Result(0));
					Send(c, E_TCPPACKET.COMM_SC_NOTIBATTLEREMATCHANSWER, new byte[] { byAnswer, 0 });
					ToGame(GameOf(c), c, E_TCPPACKET.COMM_SC_NOTIBATTLEREMATCHANSWER, new byte[] { byAnswer, 1 });
					break;

				// PvP friend rooms: the room opened, the friend invited on the chat socket, the answer handed back.
				case E_TCPPACKET.COMM_BATTLE_CREATE_ROOM:
					int nType = recv.GetInt32();
					long lFriend = recv.GetInt32();
					game = NewGame(c, c);
					game.Player[0].Register = recv.GetBinary(REGISTER_LENGTH) ?? new byte[REGISTER_LENGTH];
					Send(c, eMessage, Body(w => { w.Write(0); w.Write(game.Key); w.Write(0); w.Write((short)0); }));
					foreach (Client friend in m_Clients)
					{
						if (friend.Room >= 0 && !friend.Closed && (friend.Id == lFriend || (friend.Id != c.Id && !Has(lFriend))))
						{
							game.Invited.Add(friend);
							Send(friend, E_TCPPACKET.COMM_SC_NOTINOTICEINVITE, Body(w => { w.Write(game.Key); w.Write(nType); w.Write(0); w.Write((short)0); Text(w, Nick(c)); }));
						}
					}
					break;
				case E_TCPPACKET.COMM_BATTLE_INVITE_RESULT:
					int nKey = recv.GetInt32();
					byte byAccept = recv.GetUInt8();
					byte byAuto = recv.GetUInt8();
					if (m_Games.TryGetValue(nKey, out game))
					{
						// A yes holds the friend's register fields: the friend is the room's other player.
						if (byAccept == 1)
						{
							c.Register = recv.GetBinary(REGISTER_LENGTH) ?? new byte[REGISTER_LENGTH];
							game.Player[1] = c;
						}
						Send(game.Joined[0], eMessage, Body(w => { w.Write(nKey); w.Write(byAccept); w.Write(byAuto); }));
					}
					break;

				// The match's relays and syncs go to both players (the sender acts on its own when it comes back).
				case E_TCPPACKET.COMM_BATTLE_DATA_RELAY_INROOM:
					recv.GetInt32();
					long lTarget = recv.GetInt64();
					byte[] relay = recv.GetBinary(recv.GetUInt16()) ?? new byte[0];
					byte[] noti = Body(w => { w.Write(c.Id); w.Write((ushort)relay.Length); w.Write(relay); });
					game = GameOf(c);
					for (int i = 0; game != null && i < 2; i++)
					{
						if (lTarget == -1 || (game.Joined[i] != null && game.Joined[i].Id == lTarget))
							Send(game.Joined[i], E_TCPPACKET.COMM_SC_NOTIBATTLEDATARELAY, noti);
					}
					break;
				case E_TCPPACKET.COMM_CS_REQBATTLESYNCDATA:
					recv.GetInt32();
					int nSync = recv.GetInt32();
					ToGame(GameOf(c), null, E_TCPPACKET.COMM_SC_NOTIBATTLESYNCDATA, Body(w => { w.Write(c.Id); w.Write(nSync); }));
					break;
				case E_TCPPACKET.COMM_BATTLESYNCEXPIRE:
					Leave(c);
					break;
				// A player no one was paired with plays the practice opponent: its match (the opponent
				// side on no connection) is made, and the opponent's ready counts as that side's ready.
				case E_TCPPACKET.COMM_BATTLE_WITH_DUMMY:
					int nStep = recv.GetInt32();
					if (nStep == (int)E_WITHDEMY_TYPE.DEMY_CREATE && GameOf(c) == null)
					{
						c.Waiting = -1;
						NewGame(c, c);
					}
					else if (nStep == (int)E_WITHDEMY_TYPE.DEMY_READY && GameOf(c) != null)
						GameOf(c).Ready[1] = true;
					break;
			}
		}

		// The match's play time is up: both are told, and after the last balls the match ends.
		void TimeUp(Game game)
		{
			lock (m_Lock)
			{
				if (game.Over)
					return;
				ToGame(game, null, E_TCPPACKET.COMM_SC_NOTIBATTLECHANGESTATE, new[] { STATE_TIMEUP });
				game.Clock = new Timer(o => { lock (m_Lock) End(game); }, null, FinalMs, Timeout.Infinite);
			}
		}

		// The end of the match to both: the winner is the side of the higher score (0 on a tie).
		void End(Game game)
		{
			if (game.Over)
				return;
			game.Over = true;
			int nWinner = game.Score[0] == game.Score[1] ? -1 : game.Score[0] > game.Score[1] ? 0 : 1;
			long lWinner = nWinner < 0 || game.Player[nWinner] == null ? 0 : game.Player[nWinner].Id;
			ToGame(game, null, E_TCPPACKET.COMM_SC_NOTIBATTLEEND, BitConverter.GetBytes(lWinner));
		}

		/// <summary>
		/// Whether the player of the id is connected and in a chat room (where a friend's invite reaches it). On the list's
		/// own lock: the web server asks holding its requests' lock, which the handlers here take under theirs (a nickname).
		/// </summary>
		public bool Has(long lId)
		{
			lock (m_Clients)
				return m_Clients.Exists(o => o.Id == lId && o.Room >= 0 && !o.Closed);
		}

		void Register(Client c, int nKind, CPacketProcessRecvData recv)
		{
			c.Register = recv.GetBinary(REGISTER_LENGTH) ?? new byte[REGISTER_LENGTH];
			// A player in a room already (a friend room it opened) is not matched at random.
			if (GameOf(c) != null)
				return;
			Client other = m_Clients.Find(o => o != c && o.Waiting == nKind && !o.Closed);
			if (other == null)
			{
				c.Waiting = nKind;
				return;
			}
			other.Waiting = -1;
			Game game = NewGame(other, null);
			game.Player[1] = c;
			// The match is on this server (ip 0, port 0): each logs in again there and joins with the key.
			byte[] noti = Body(w => { w.Write(game.Key); w.Write(0); w.Write((short)0); });
			Send(other, E_TCPPACKET.COMM_SC_NOTIBATTLEREGISTER, noti);
			Send(c, E_TCPPACKET.COMM_SC_NOTIBATTLEREGISTER, noti);
		}

		Game NewGame(Client player, Client joined)
		{
			Game game = new Game { Key = m_nNextKey++ };
			game.Player[0] = player;
			game.Joined[0] = joined;
			m_Games[game.Key] = game;
			return game;
		}

		/// <summary>
		/// A player joins the match of the key on this connection: its side is the one registered by
		/// the same player (else the side not on a connection yet). The answer holds the other side once
		/// it is in (else no one: the first in learns of the other by the notice); once both are in, each
		/// is told of the other (the pages wait for that to show them).
		/// </summary>
		void Join(Client c, int nKey)
		{
			Game game;
			int nSide = -1;
			if (m_Games.TryGetValue(nKey, out game))
			{
				for (int i = 0; i < 2 && nSide < 0; i++)
				{
					if (Free(game, i) && game.Player[i] != null && game.Player[i].Id == c.Id && game.Player[i].Nick == c.Nick)
						nSide = i;
				}
				for (int i = 0; i < 2 && nSide < 0; i++)
				{
					if (Free(game, i))
						nSide = i;
				}
			}
			if (nSide < 0 || game.Player[1 - nSide] == null)
			{
				Send(c, E_TCPPACKET.COMM_SC_BATTLEJOIN, Result(1));
				return;
			}
			if (game.Player[nSide] == null)
				game.Player[nSide] = c;
			game.Joined[nSide] = c;
			Client other = game.Player[1 - nSide];
			Send(c, E_TCPPACKET.COMM_SC_BATTLEJOIN, Body(w => { w.Write(0); Player(w, Free(game, 1 - nSide) ? new Client() : other); }));
			if (!Free(game, 1 - nSide))
			{
				Send(game.Joined[1 - nSide], E_TCPPACKET.COMM_SC_NOTIBATTLEREALJOIN, Body(w => Player(w, game.Player[nSide])));
				Send(c, E_TCPPACKET.COMM_SC_NOTIBATTLEREALJOIN, Body(w => Player(w, other)));
			}
		}

		static bool Free(Game game, int nSide)
		{
			return game.Joined[nSide] == null || game.Joined[nSide].Closed;
		}

		void Leave(Client c)
		{
			c.Waiting = -1;
			Game game = GameOf(c);
			if (game == null)
				return;
			game.Joined[Side(game, c)] = null;
			if (game.Joined[0] == null && game.Joined[1] == null || game.Player[1] == null)
			{
				m_Games.Remove(game.Key);
				foreach (Client friend in game.Invited)
					Send(friend, E_TCPPACKET.COMM_SC_NOTINOTICEINVITECANCEL, BitConverter.GetBytes(game.Key));
			}
		}

		Game GameOf(Client c)
		{
			foreach (Game game in m_Games.Values)
			{
				if (game.Joined[0] == c || game.Joined[1] == c)
					return game;
			}
			return null;
		}

		static int Side(Game game, Client c)
		{
			return game.Joined[0] == c ? 0 : 1;
		}

		/// <summary>To the players of the match on their connections, but the one given.</summary>
		void ToGame(Game game, Client except, E_TCPPACKET eMessage, byte[] body)
		{
			for (int i = 0; game != null && i < 2; i++)
			{
				if (game.Joined[i] != except)
					Send(game.Joined[i], eMessage, body);
			}
		}

		/// <summary>To the others in the chat room of the connection.</summary>
		void ToRoom(Client c, E_TCPPACKET eMessage, byte[] body)
		{
			foreach (Client other in m_Clients)
			{
				if (other != c && other.Room == c.Room)
					Send(other, eMessage, body);
			}
		}

		// A player as the join answer and the real-join notice read it: id, nickname, picture, register fields.
		void Player(BinaryWriter w, Client c)
		{
			w.Write(c.Id);
			Text(w, Nick(c));
			Text(w, c.Picture);
			w.Write(c.Register);
		}

		// The sender of a chat notice: id, nickname.
		void Who(BinaryWriter w, Client c)
		{
			w.Write(c.Id);
			Text(w, Nick(c));
		}

		// A player's nickname: its account's (the login may come before the team is made), else the one it told.
		string Nick(Client c)
		{
			return Nickname?.Invoke(c.Id) ?? c.Nick;
		}

		// A string with its one-byte length.
		static void Text(BinaryWriter w, string strText)
		{
			byte[] text = Encoding.UTF8.GetBytes(strText);
			w.Write((byte)text.Length);
			w.Write(text);
		}

		static byte[] Result(int nResult)
		{
			return BitConverter.GetBytes(nResult);
		}

		static byte[] Body(Action<BinaryWriter> write)
		{
			MemoryStream stream = new MemoryStream();
			using (BinaryWriter w = new BinaryWriter(stream))
				write(w);
			return stream.ToArray();
		}

		/// <summary>One packet in the client's framing: fixed-length byte, total length, id, mask, the masked body and the mask.</summary>
		public static byte[] Frame(E_TCPPACKET eMessage, byte[] body)
		{
			byte[] packet = new byte[CTCPSocket.PACKETHEADER_LENGTH + body.Length + 1];
			BitConverter.GetBytes(packet.Length).CopyTo(packet, 1);
			BitConverter.GetBytes((short)eMessage).CopyTo(packet, 5);
			packet[7] = MASK;
			for (int i = 0; i < body.Length; i++)
				packet[CTCPSocket.PACKETHEADER_LENGTH + i] = (byte)(body[i] ^ MASK);
			packet[packet.Length - 1] = MASK;
			return packet;
		}

		void Send(Client c, E_TCPPACKET eMessage, byte[] body)
		{
			if (c == null || c.Closed)
				return;
			try
			{
				c.Socket.Send(Frame(eMessage, body));
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		/// <summary>The next packet received (on any connection), waiting up to the given milliseconds; false when none came.</summary>
		public bool Take(out Packet packet, int nWaitMs)
		{
			return m_Packets.TryTake(out packet, nWaitMs);
		}

		/// <summary>Sends a packet of the test's own on the connection of that index.</summary>
		public void Send(int nConnection, E_TCPPACKET eMessage, byte[] body)
		{
			SendRaw(nConnection, Frame(eMessage, body));
		}

		public void SendRaw(int nConnection, byte[] bytes)
		{
			Socket socket;
			lock (m_Lock)
			{
				socket = m_Clients[nConnection].Socket;
			}
			socket.Send(bytes);
		}

		/// <summary>The server ends the connection of that index.</summary>
		public void Close(int nConnection)
		{
			Socket socket;
			lock (m_Lock)
			{
				socket = m_Clients[nConnection].Socket;
			}
			socket.Shutdown(SocketShutdown.Both);
			socket.Close();
		}

		public void Dispose()
		{
			m_Listener.Stop();
			lock (m_Lock)
			{
				foreach (Client c in m_Clients)
					c.Socket.Close();
			}
		}
	}
}
