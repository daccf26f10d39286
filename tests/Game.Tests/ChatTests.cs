using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Data_Base;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The chat jobs over the chat socket (socket 0): the room, the lines, boasts, notices and kicks,
	/// between the chat manager of Menu_Main and a chat server on loopback.
	/// </summary>
	public class ChatTests
	{
		static byte[] Result(int nResult)
		{
			return BitConverter.GetBytes(nResult);
		}

		static byte[] Text(string strText)
		{
			byte[] text = Encoding.UTF8.GetBytes(strText);
			return new[] { (byte)text.Length }.Concat(text).ToArray();
		}

		// A line of another player: id, nickname, message, user and honour grade.
		static byte[] ChatNotice(long nId, string strNick, string strText)
		{
			return BitConverter.GetBytes(nId).Concat(Text(strNick)).Concat(Text(strText)).Concat(new byte[] { 3, 1 }).ToArray();
		}

		static byte[] AdminNotice(string strText)
		{
			byte[] text = Encoding.UTF8.GetBytes(strText);
			return BitConverter.GetBytes(1).Concat(BitConverter.GetBytes((short)text.Length)).Concat(text).ToArray();
		}

		[Fact]
		public void TheChatEntersThePickedRoomAndSendsTheLineTyped()
		{
			using (ChatRoom room = new ChatRoom(7))
			{
				// Chat_Manager.Start connects and logs in; on the chat socket the picture is the placeholder "1".
				byte[] login = room.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
				Assert.Equal(77L, BitConverter.ToInt64(login, 0));
				Assert.Equal("rookie", Encoding.UTF8.GetString(login, 9, login[8]));
				Assert.Equal("1", Encoding.UTF8.GetString(login, 16, login[15]));
				room.Send(Network.E_TCPPACKET.COMM_SC_LOGIN, Result(0));
				Assert.Equal(7, BitConverter.ToInt16(room.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER), 0));
				room.Send(Network.E_TCPPACKET.COMM_SC_ROOM_ENTER, Result(0));
				Assert.True(room.Until(() => room.Connected));
				Assert.Equal(7, room.Call<int>("Get_RoomNumber"));
				Assert.Equal(7, Database.GetInstance().m_stOption.nChanelIndex);
				Assert.Equal(eCHAT_TYPE.NORMAL_NOTICE, room.Lines.Single().m_eType);

				// The chat input checks the line against repeats and sends it; the server's answer adds
				// it to the list as the player's own line.
				Assert.True(room.Call<bool>("Check_PaperPrevention", "hello"));
				CNetworkManager.GetInstance().m_netsend.Send_Chatting("hello");
				Assert.Equal(Text("hello"), room.Next(Network.E_TCPPACKET.COMM_CS_CHAT));
				room.Send(Network.E_TCPPACKET.COMM_SC_CHAT, Result(0));
				Assert.True(room.Until(() => room.Lines.Count == 2));
				csChatData own = room.Lines[1];
				Assert.Equal(eCHAT_TYPE.NORMAL_CHAT, own.m_eType);
				Assert.Equal("rookie", own.m_strNickName);
				Assert.Equal("hello", own.m_strText);
				Assert.Equal(4, own.m_UserGrade);
			}
		}

		[Fact]
		public void LinesAndCardNoticesOfOthersLandInTheChatList()
		{
			using (ChatRoom room = new ChatRoom(0))
			{
				room.Enter();
				room.Send(Network.E_TCPPACKET.COMM_SC_NOTICE_CHAT, ChatNotice(5, "pal", "hi all"));
				List<byte> card = new List<byte>(BitConverter.GetBytes(6L));
				card.AddRange(Text("lucky"));
				card.AddRange(new byte[] { (byte)eCHAT_GAINPLACE.SHOOP, (byte)eCHAT_GETITEM.PITCHER });
				card.AddRange(BitConverter.GetBytes(112345));
				card.AddRange(new byte[] { 9, 2, 0 });
				room.Send(Network.E_TCPPACKET.COMM_SC_NOTICE_ACQUIRECARD, card.ToArray());
				Assert.True(room.Until(() => room.Lines.Count == 3));

				csChatData line = room.Lines[1];
				Assert.Equal(eCHAT_TYPE.NORMAL_CHAT, line.m_eType);
				Assert.Equal(5L, line.m_KakaoID);
				Assert.Equal("pal", line.m_strNickName);
				Assert.Equal("hi all", line.m_strText);
				Assert.Equal(3, line.m_UserGrade);
				Assert.Equal(1, line.m_HonorGrade);

				csChatData got = room.Lines[2];
				Assert.Equal(eCHAT_TYPE.GET_NOTICE, got.m_eType);
				Assert.Equal("lucky", got.m_strNickName);
				Assert.Equal(eCHAT_GETITEM.PITCHER, got.m_eplayertype);
				Assert.Equal(112345, got.m_cardindex);
				Assert.Equal(9, got.m_ecardLevel);
				Assert.Equal(2, got.m_UserGrade);
			}
		}

		[Fact]
		public void BoastsGoToTheRoomAndTheRoomsBoastsLandInTheList()
		{
			using (ChatRoom room = new ChatRoom(0))
			{
				room.Enter();
				CNetSend send = CNetworkManager.GetInstance().m_netsend;

				// A text boast (a match result, a stadium level): type, message, and the fixed other nickname.
				send.Send_Boast(0, "won 5:1");
				Assert.Equal(new byte[] { 0 }.Concat(Text("won 5:1")).Concat(Text("12")).ToArray(), room.Next(Network.E_TCPPACKET.COMM_CS_ROOMBOAST));
				Assert.Equal(eCHAT_TYPE.BOAST_CHAT, room.Lines.Last().m_eType);
				Assert.Equal("won 5:1", room.Lines.Last().m_strText);
				Assert.Equal(77L, room.Lines.Last().m_KakaoID);

				// A card boast (the level-25 boast of the level-up page): type, card type, card, level.
				send.Send_BoastPlayer(212345, 0, 25, 1);
				byte[] boast = room.Next(Network.E_TCPPACKET.COMM_CS_ROOMBOASTPLAYER);
				Assert.Equal(new byte[] { 1, 0 }.Concat(BitConverter.GetBytes(212345)).Concat(new byte[] { 25, 0, 0 }).ToArray(), boast);
				Assert.Equal(eCHAT_TYPE.BOAST_SCOUT, room.Lines.Last().m_eType);
				Assert.Equal(212345, room.Lines.Last().m_cardindex);

				// Another player's boasts.
				room.Send(Network.E_TCPPACKET.COMM_SC_NOTICE_BOAST, BitConverter.GetBytes(8L).Concat(Text("pal")).Concat(new byte[] { 0 })
					.Concat(Text("homers: 12")).Concat(Text("12")).Concat(new byte[] { 4, 2 }).ToArray());
				List<byte> card = new List<byte>(BitConverter.GetBytes(8L));
				card.AddRange(Text("pal"));
				card.AddRange(new byte[] { 0, (byte)eCHAT_GETITEM.PITCHER });
				card.AddRange(BitConverter.GetBytes(112345));
				card.AddRange(new byte[] { 30, 0, 0, 4, 2 });
				room.Send(Network.E_TCPPACKET.COMM_SC_NOTICE_BOASTPLAYER, card.ToArray());
				Assert.True(room.Until(() => room.Lines.Count == 5));

				csChatData text = room.Lines[3];
				Assert.Equal(eCHAT_TYPE.BOAST_CHAT, text.m_eType);
				Assert.Equal("pal", text.m_strNickName);
				Assert.Equal("homers: 12", text.m_strText);
				Assert.Equal(4, text.m_UserGrade);
				csChatData player = room.Lines[4];
				Assert.Equal(eCHAT_TYPE.BOAST_PLAYER_LINK, player.m_eType);
				Assert.Equal(eCHAT_GETITEM.PITCHER, player.m_eplayertype);
				Assert.Equal(112345, player.m_cardindex);
				Assert.Equal(30, player.m_ecardLevel);
				Assert.Equal(2, player.m_HonorGrade);
			}
		}

		[Fact]
		public void ALegendCardGotIsToldToTheRoomAndAnEliteOneOnlyShownHere()
		{
			using (ChatRoom room = new ChatRoom(0))
			{
				room.Enter();
				Dictionary<int, PitcherInfo> table = (Dictionary<int, PitcherInfo>)typeof(PlayerData).GetField("m_dicPitcherTable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PlayerData.GetInstance());
				table[140] = new PitcherInfo { Index = 140, grade = (int)EnumList.eCARD_GRADE.LEGEND };
				table[141] = new PitcherInfo { Index = 141, grade = (int)EnumList.eCARD_GRADE.ELITE };
				Database.GetInstance().m_stOption.bCardMsg = true;
				try
				{
					// As a card page closes (UpGradeEffectPopup.Close, the lucky roulette): each card
					// worth telling goes in the list, then the list is sent.
					foreach (int nCard in new[] { 140, 141 })
						PlayerData.GetInstance().Send_InsertSpecificPlayer(nCard, (int)eCHAT_GAINPLACE.SHOOP, (int)EnumList.PLAYER_TYPE.PITCHER, 1);
					room.Call<object>("Send_ItemData");

					byte[] card = room.Next(Network.E_TCPPACKET.COMM_CS_ACQUIRECARD);
					Assert.Equal(new byte[] { (byte)eCHAT_GAINPLACE.SHOOP, (byte)eCHAT_GETITEM.PITCHER }.Concat(BitConverter.GetBytes(140)).Concat(new byte[] { 0 }).ToArray(), card);
					Assert.True(room.Until(() => room.Lines.Count == 3));
					Assert.Equal(new[] { 140, 141 }, room.Lines.Skip(1).Select(l => l.m_cardindex).OrderBy(n => n).ToArray());
					Assert.All(room.Lines.Skip(1), l => {
						Assert.Equal(eCHAT_TYPE.GET_NOTICE, l.m_eType);
						Assert.Equal("rookie", l.m_strNickName);
					});
					// The list is sent 0.3 s a card: a second would be out within a second.
					float fEnd = Time.realtimeSinceStartup + 1f;
					Player.RunUntil(() => Time.realtimeSinceStartup >= fEnd);
					Assert.DoesNotContain(Network.E_TCPPACKET.COMM_CS_ACQUIRECARD, room.Received(100));
					Assert.Equal(3, room.Lines.Count);
				}
				finally
				{
					table.Remove(140);
					table.Remove(141);
				}
			}
		}

		[Fact]
		public void AnAdminNoticeLandsAsASystemNotice()
		{
			using (ChatRoom room = new ChatRoom(0))
			{
				room.Enter();
				// Its length takes two bytes: a notice longer than 255 bytes comes whole.
				string strNotice = "maintenance at 4:00. " + new string('x', 300);
				Player.NoExceptions(() => {
					room.Send(Network.E_TCPPACKET.COMM_SC_NOTICE_ADMIN, AdminNotice(strNotice));
					Assert.True(room.Until(() => room.Lines.Count == 2));
				});
				Assert.Equal(eCHAT_TYPE.SYSTEM_NOTICE, room.Lines[1].m_eType);
				Assert.Equal(strNotice, room.Lines[1].m_strText);
			}
		}

		[Fact]
		public void AKickedPlayerIsNotReconnectedAndTheAppWaitsForThePopup()
		{
			using (ChatRoom room = new ChatRoom(0))
			{
				room.Enter();
				CNetworkManager net = CNetworkManager.GetInstance();
				byte[] message = Encoding.UTF8.GetBytes("banned for spam");
				Player.NoExceptions(() => {
					room.Send(Network.E_TCPPACKET.COMM_SC_USER_KICK, BitConverter.GetBytes((short)message.Length).Concat(message).ToArray());
					room.CloseClient();
					Assert.True(room.Until(() => !net.IsConnect(Network.E_SOCKETTYPE.CHAT)));
					// Longer than the chat's reconnect wait: the chat stays closed (auto reconnect is off).
					float fEnd = Time.realtimeSinceStartup + 6f;
					Player.RunUntil(() => Time.realtimeSinceStartup >= fEnd);
				});
				Assert.False(net.IsConnect(Network.E_SOCKETTYPE.CHAT));
				// The app quits from the kick popup's button (its art is not here), not from the packet.
				Assert.True(Runner.running);
			}
		}

		[Fact]
		public void ARefusedRoomFallsBackToRoomZero()
		{
			using (ChatRoom room = new ChatRoom(9))
			{
				room.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
				room.Send(Network.E_TCPPACKET.COMM_SC_LOGIN, Result(0));
				Assert.Equal(9, BitConverter.ToInt16(room.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER), 0));
				room.Send(Network.E_TCPPACKET.COMM_SC_ROOM_ENTER, Result((int)EnumList.CHAT_RESULT.ENTER_FAIL));
				Assert.Equal(0, BitConverter.ToInt16(room.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER), 0));
				Assert.False(room.Connected);
				Assert.Equal(eCHAT_TYPE.NORMAL_NOTICE, room.Lines.Single().m_eType);
				room.Send(Network.E_TCPPACKET.COMM_SC_ROOM_ENTER, Result(0));
				Assert.True(room.Until(() => room.Connected));
				Assert.Equal(0, room.Call<int>("Get_RoomNumber"));
			}
		}

		[Fact]
		public void AClosedChatConnectsAgainWhenTheWindowOpensAndTheWindowShowsTheLines()
		{
			using (ChatRoom room = new ChatRoom(0))
			{
				room.Enter();
				CNetworkManager net = CNetworkManager.GetInstance();
				room.CloseClient();
				Assert.True(room.Until(() => !net.IsConnect(Network.E_SOCKETTYPE.CHAT)));

				// The chat button opens the window: the chat logs in and enters a room again.
				Player.NoExceptions(() => {
					room.Call<object>("SetChatWindowOpen");
					Assert.True(net.IsConnect(Network.E_SOCKETTYPE.CHAT));
					room.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
					room.Send(Network.E_TCPPACKET.COMM_SC_LOGIN, Result(0));
					room.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER);
					room.Send(Network.E_TCPPACKET.COMM_SC_ROOM_ENTER, Result(0));
					Assert.True(room.Until(() => room.Lines.Count == 2));
				});
				// One row a line in the open window.
				Chat_Window window = room.Call<Chat_Window>("Get_ChatWindow");
				Assert.True(window.gameObject.activeSelf);
				Assert.Equal(new[] { "ChatLine_00", "ChatLine_01" }, window.GetComponentsInChildren<Chat_Line>().Select(l => l.name).Where(n => n.StartsWith("ChatLine_")).ToArray());
			}
		}

		[Fact]
		public void PacketsAreCutByTheLengthInTheirHeaderWhateverTheReadsAndUnknownOnesArePassedOver()
		{
			using (ChatRoom room = new ChatRoom(0))
			{
				room.Enter();
				List<string> errors = new List<string>();
				Application.RegisterLogCallback((condition, stackTrace, type) => {
					if (type == LogType.Error)
						errors.Add(condition);
				});
				try
				{
					// One packet in three reads, cut inside the header and inside the body.
					byte[] split = ChatRoom.Frame(Network.E_TCPPACKET.COMM_SC_NOTICE_CHAT, ChatNotice(5, "pal", "one"));
					room.SendRaw(split.Take(3).ToArray());
					room.Until(() => false, 50);
					room.SendRaw(split.Skip(3).Take(12).ToArray());
					room.Until(() => false, 50);
					Assert.Single(room.Lines);
					room.SendRaw(split.Skip(15).ToArray());
					// Three packets in one read, the middle one of an id the client does not know.
					room.SendRaw(ChatRoom.Frame(Network.E_TCPPACKET.COMM_SC_NOTICE_ADMIN, AdminNotice("two"))
						.Concat(ChatRoom.Frame((Network.E_TCPPACKET)7777, new byte[] { 1, 2, 3 }))
						.Concat(ChatRoom.Frame(Network.E_TCPPACKET.COMM_SC_NOTICE_CHAT, ChatNotice(5, "pal", "three"))).ToArray());
					Assert.True(room.Until(() => room.Lines.Count == 4));
					Assert.Equal(new[] { "one", "two", "three" }, room.Lines.Skip(1).Select(l => l.m_strText).ToArray());
					Assert.Contains(errors, e => e.Contains("7777"));

					// A header whose length is shorter than a header ends the connection.
					byte[] bad = new byte[8];
					BitConverter.GetBytes(4).CopyTo(bad, 1);
					BitConverter.GetBytes((short)Network.E_TCPPACKET.COMM_SC_NOTICE_CHAT).CopyTo(bad, 5);
					room.SendRaw(bad);
					Assert.True(room.Until(() => !CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.CHAT)));
				}
				finally
				{
					Application.RegisterLogCallback(null);
				}
			}
		}

		[Fact]
		public void ASilentSocketPingsEveryTenSeconds()
		{
			using (ChatRoom room = new ChatRoom(0))
			{
				room.Enter();
				float fSent = Time.realtimeSinceStartup;
				CNetworkManager.GetInstance().m_netsend.Send_Chatting("anyone?");
				room.Next(Network.E_TCPPACKET.COMM_CS_CHAT);

				Runner.RunUntil(() => Time.realtimeSinceStartup >= fSent + 9.8f, 20f);
				Assert.DoesNotContain(Network.E_TCPPACKET.COMM_PING, room.Received(100));
				Runner.RunUntil(() => Time.realtimeSinceStartup >= fSent + 10.2f, 20f);
				Assert.Equal(Network.E_TCPPACKET.COMM_PING, room.Take());
				// The ping itself restarts the wait.
				Runner.RunUntil(() => Time.realtimeSinceStartup >= fSent + 19.8f, 20f);
				Assert.Empty(room.Received(100));
			}
		}

		/// <summary>
		/// Menu_Main's chat manager (98_Chat_Manager) with its windows, and the chat server on
		/// loopback that the CDN config's battle address points at. The server records the packets
		/// the client sends (body unmasked) and sends the test's in the client's framing. The chat
		/// windows and their rows are art that is not here: plain objects stand for them, with the
		/// notice row's label and icon.
		/// </summary>
		sealed class ChatRoom : IDisposable
		{
			readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
			readonly BlockingCollection<KeyValuePair<Network.E_TCPPACKET, byte[]>> m_Packets = new BlockingCollection<KeyValuePair<Network.E_TCPPACKET, byte[]>>();
			readonly StartupScene m_Scene;
			readonly GameObject m_ChatObject;
			readonly Component m_Chat;
			readonly int m_nLevel = UserInfo.GetInstance().m_stUserInfo.nLevel;
			Socket m_Client;

			public ChatRoom(int nRoom)
			{
				m_Listener.Start();
				int nPort = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
				m_Scene = new StartupScene("Menu_Main", "Panel", "98_Chat_Manager");
				// The CDN gateway's config as the downloader hands it on, its battle/chat address on this listener.
				string strUrl = "http://127.0.0.1:" + nPort + "/";
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData("{\"value\":0,\"cdnInfo\":{\"domain_web\":\"" + strUrl + "\",\"domain_web_port\":\"0\","
					+ "\"domain_update\":\"" + strUrl + "update\",\"domain_battle\":\"127.0.0.1\",\"domain_battle_port\":\"" + nPort
					+ "\",\"domain_cdn\":\"" + strUrl + "cdn/\",\"cdndatarevision\":\"1\",\"recommendpatchversion\":\"0\",\"compulsionpatchversion\":\"0\","
					+ "\"patchpopupmessage\":\"-\",\"couponenable\":\"n\",\"giftitemenable\":\"n\",\"giftsocialpointenable\":\"n\",\"crashreportenable\":\"n\","
					+ "\"guestloginpopupenable\":\"n\",\"reviewenable\":\"n\",\"friendinvite\":\"n\"}}");
				UserInfo.GetInstance().m_stUserInfo.strNickName = "rookie";
				UserInfo.GetInstance().m_stUserInfo.nLevel = 4;
				Net_Data.GetInstance().m_nLoginData.sns_idx = "77";
				new Thread(Accept) { IsBackground = true }.Start();

				m_ChatObject = GameObject.Find("98_Chat_Manager");
				m_Chat = m_ChatObject.GetComponent(typeof(CNetworkManager).Assembly.GetType("Chat_Manager"));
				foreach (string strWindow in new[] { "m_ChatMenu", "m_PvPChat" })
				{
					Chat_Window window = Child(m_ChatObject, strWindow).AddComponent<Chat_Window>();
					window.m_ChatLine = Line(Child(window.gameObject, "Grid"));
					SetField(strWindow, window);
				}
				GameObject mini = Child(m_ChatObject, "m_ChatMini");
				mini.AddComponent<UIPanel>();
				Chat_Mini chatMini = mini.AddComponent<Chat_Mini>();
				chatMini.m_ChatLine = Line(mini);
				SetField("m_ChatMini", chatMini);
				// The room the player picked in the chat window.
				Call<object>("SetRoomNumber", nRoom);
			}

			// A chat row: its four boxes, the notice box with its label and icon.
			static Chat_Line Line(GameObject parent)
			{
				Chat_Line line = Child(parent, "m_ChatLine").AddComponent<Chat_Line>();
				line.notify_box = Child(line.gameObject, "notify_box");
				Child(line.notify_box, "label").AddComponent<UILabel>();
				Child(line.notify_box, "icon").AddComponent<UISprite>();
				line.talk_box = Child(line.gameObject, "talk_box");
				line.item_box = Child(line.gameObject, "item_box");
				line.boast_box = Child(line.gameObject, "boast_box");
				return line;
			}

			static GameObject Child(GameObject parent, string strName)
			{
				GameObject go = new GameObject(strName);
				go.transform.parent = parent.transform;
				return go;
			}

			void SetField(string strName, object value)
			{
				m_Chat.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(m_Chat, value);
			}

			/// <summary>Calls a method of Chat_Manager (internal to the game).</summary>
			public T Call<T>(string strMethod, params object[] args)
			{
				return (T)m_Chat.GetType().GetMethod(strMethod).Invoke(m_Chat, args);
			}

			/// <summary>The chat list the windows read.</summary>
			public List<csChatData> Lines
			{
				get { return Call<List<csChatData>>("GetListData"); }
			}

			public bool Connected
			{
				get { return (bool)m_Chat.GetType().GetProperty("ChatConnect").GetValue(m_Chat); }
			}

			/// <summary>The login and room entry, answered as the server does; the room's welcome notice is the first line.</summary>
			public void Enter()
			{
				Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
				Send(Network.E_TCPPACKET.COMM_SC_LOGIN, Result(0));
				Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER);
				Send(Network.E_TCPPACKET.COMM_SC_ROOM_ENTER, Result(0));
				Assert.True(Until(() => Connected));
				Assert.Single(Lines);
			}

			void Accept()
			{
				try
				{
					while (true)
					{
						Socket socket = m_Listener.AcceptSocket();
						socket.NoDelay = true;
						m_Client = socket;
						new Thread(() => Read(socket)) { IsBackground = true }.Start();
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

			void Read(Socket socket)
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
						m_Packets.Add(new KeyValuePair<Network.E_TCPPACKET, byte[]>((Network.E_TCPPACKET)BitConverter.ToInt16(header, 5), body));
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

			/// <summary>Runs frames until the client sent a packet of that kind (others are passed over); its body.</summary>
			public byte[] Next(Network.E_TCPPACKET eMessage)
			{
				DateTime end = DateTime.UtcNow.AddSeconds(3);
				while (DateTime.UtcNow < end)
				{
					KeyValuePair<Network.E_TCPPACKET, byte[]> packet;
					if (m_Packets.TryTake(out packet, 10))
					{
						if (packet.Key == eMessage)
							return packet.Value;
					}
					else
					{
						Runner.Tick(Runner.DefaultDeltaTime);
					}
				}
				Assert.Fail("the client sent no " + eMessage);
				return null;
			}

			/// <summary>The kind of the next packet the client sends, waiting for it without running frames.</summary>
			public Network.E_TCPPACKET Take()
			{
				KeyValuePair<Network.E_TCPPACKET, byte[]> packet;
				Assert.True(m_Packets.TryTake(out packet, 3000));
				return packet.Key;
			}

			/// <summary>The kinds of packet the client sent, waiting the given milliseconds without running frames.</summary>
			public List<Network.E_TCPPACKET> Received(int nWaitMs)
			{
				Thread.Sleep(nWaitMs);
				List<Network.E_TCPPACKET> list = new List<Network.E_TCPPACKET>();
				KeyValuePair<Network.E_TCPPACKET, byte[]> packet;
				while (m_Packets.TryTake(out packet))
					list.Add(packet.Key);
				return list;
			}

			/// <summary>Runs frames until the condition holds, giving the socket threads wall-clock time.</summary>
			public bool Until(Func<bool> condition, int nWallMs = 3000)
			{
				System.Diagnostics.Stopwatch wall = System.Diagnostics.Stopwatch.StartNew();
				while (!condition())
				{
					if (wall.ElapsedMilliseconds > nWallMs)
						return false;
					Thread.Sleep(1);
					Runner.Tick(Runner.DefaultDeltaTime);
				}
				return true;
			}

			/// <summary>One packet in the client's framing: fixed-length byte, total length, id, mask, the masked body and the mask.</summary>
			public static byte[] Frame(Network.E_TCPPACKET eMessage, byte[] body)
			{
				const byte mask = 0x5A;
				byte[] packet = new byte[8 + body.Length + 1];
				BitConverter.GetBytes(packet.Length).CopyTo(packet, 1);
				BitConverter.GetBytes((short)eMessage).CopyTo(packet, 5);
				packet[7] = mask;
				for (int i = 0; i < body.Length; i++)
					packet[8 + i] = (byte)(body[i] ^ mask);
				packet[packet.Length - 1] = mask;
				return packet;
			}

			public void Send(Network.E_TCPPACKET eMessage, byte[] body)
			{
				SendRaw(Frame(eMessage, body));
			}

			public void SendRaw(byte[] bytes)
			{
				m_Client.Send(bytes);
			}

			/// <summary>The server ends the connection.</summary>
			public void CloseClient()
			{
				m_Client.Shutdown(SocketShutdown.Both);
				m_Client.Close();
			}

			public void Dispose()
			{
				CNetworkManager.GetInstance().DisconnectAll();
				UnityEngine.Object.DestroyImmediate(m_ChatObject);
				m_Listener.Stop();
				if (m_Client != null)
					m_Client.Close();
				m_Scene.Dispose();
				UserInfo.GetInstance().m_stUserInfo.nLevel = m_nLevel;
			}
		}
	}
}
