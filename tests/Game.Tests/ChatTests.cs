using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Data_Base;
using Network_Web;
using Server;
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
				Assert.Equal(7, BitConverter.ToInt16(room.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER), 0));
				Assert.True(room.Until(() => room.Connected));
				Assert.Equal(7, room.Call<int>("Get_RoomNumber"));
				Assert.Equal(7, Database.GetInstance().m_stOption.nChanelIndex);
				Assert.Equal(eCHAT_TYPE.NORMAL_NOTICE, room.Lines.Single().m_eType);

				// The chat input checks the line against repeats and sends it; the server's answer adds
				// it to the list as the player's own line.
				Assert.True(room.Call<bool>("Check_PaperPrevention", "hello"));
				CNetworkManager.GetInstance().m_netsend.Send_Chatting("hello");
				Assert.Equal(Text("hello"), room.Next(Network.E_TCPPACKET.COMM_CS_CHAT));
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
				// Another player in the room says a line and gets a card; the server tells the room.
				List<byte> card = new List<byte> { (byte)eCHAT_GAINPLACE.SHOOP, (byte)eCHAT_GETITEM.PITCHER };
				card.AddRange(BitConverter.GetBytes(112345));
				card.Add(9);
				using (room.Other(5, "pal", 3, 1, ChatRoom.Frame(Network.E_TCPPACKET.COMM_CS_CHAT, Text("hi all")),
					ChatRoom.Frame(Network.E_TCPPACKET.COMM_CS_ACQUIRECARD, card.ToArray())))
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
				Assert.Equal("pal", got.m_strNickName);
				Assert.Equal(eCHAT_GAINPLACE.SHOOP, got.m_eGainGet);
				Assert.Equal(eCHAT_GETITEM.PITCHER, got.m_eplayertype);
				Assert.Equal(112345, got.m_cardindex);
				Assert.Equal(9, got.m_ecardLevel);
				Assert.Equal(3, got.m_UserGrade);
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

				// Another player's boasts, told to the room by the server.
				List<byte> card = new List<byte> { 0, (byte)eCHAT_GETITEM.PITCHER };
				card.AddRange(BitConverter.GetBytes(112345));
				card.AddRange(new byte[] { 30, 0, 0 });
				using (room.Other(8, "pal", 4, 2, ChatRoom.Frame(Network.E_TCPPACKET.COMM_CS_ROOMBOAST, new byte[] { 0 }.Concat(Text("homers: 12")).Concat(Text("12")).ToArray()),
					ChatRoom.Frame(Network.E_TCPPACKET.COMM_CS_ROOMBOASTPLAYER, card.ToArray())))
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
				room.Battle.TestAnswers.Add(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER);
				room.Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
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
					room.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER);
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
		/// loopback that the CDN config's battle address points at (stubs/Server's Battle), which
		/// records the packets the client sends (body unmasked) and sends the test's. The manager's
		/// start makes its windows from their prefabs.
		/// </summary>
		internal sealed class ChatRoom : IDisposable
		{
			public readonly Battle Battle;
			readonly StartupScene m_Scene;
			readonly GameObject m_ChatObject;
			readonly Component m_Chat;
			readonly int m_nLevel = UserInfo.GetInstance().m_stUserInfo.nLevel;
			int m_nClient;

			public ChatRoom(int nRoom)
			{
				// The chat managers an earlier test left (kept across loads) go first, with their socket, so the
				// one found below is the room's own and no other logs in to the room's server.
				Player.RemoveChat();
				m_Scene = new StartupScene("Menu_Main", "Panel", "98_Chat_Manager");
				Battle = Tcp.Start();
				UserInfo.GetInstance().m_stUserInfo.strNickName = "rookie";
				UserInfo.GetInstance().m_stUserInfo.nLevel = 4;
				Net_Data.GetInstance().m_nLoginData.sns_idx = "77";
				// (the battle login's id: the account's index)
				UserInfo.GetInstance().m_stUserInfo.nUserSeq = 77;

				m_ChatObject = GameObject.Find("98_Chat_Manager");
				m_Chat = m_ChatObject.GetComponent(typeof(CNetworkManager).Assembly.GetType("Chat_Manager"));
				// The room the player picked in the chat window.
				Call<object>("SetRoomNumber", nRoom);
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

			/// <summary>The login and room entry, answered by the server; the room's welcome notice is the first line.</summary>
			public void Enter()
			{
				Next(Network.E_TCPPACKET.COMM_CS_LOGIN);
				Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER);
				Assert.True(Until(() => Connected));
				Assert.Single(Lines);
			}

			/// <summary>Another player in room 0 (id, nickname, grades), on a socket of the test's own, sending the packets given.</summary>
			public Socket Other(long lId, string strNick, byte byGrade, byte byHonor, params byte[][] packets)
			{
				return Tcp.Other(Battle, new[] { Tcp.Login(lId, strNick, byGrade, byHonor), Frame(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER, new byte[2]) }.Concat(packets).ToArray());
			}

			/// <summary>Runs frames until the client sent a packet of that kind (others are passed over); its body.</summary>
			public byte[] Next(Network.E_TCPPACKET eMessage)
			{
				DateTime end = DateTime.UtcNow.AddSeconds(3);
				while (DateTime.UtcNow < end)
				{
					Battle.Packet packet;
					if (Battle.Take(out packet, 10))
					{
						m_nClient = packet.Connection;
						if (packet.Message == eMessage)
							return packet.Body;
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
				Battle.Packet packet;
				Assert.True(Battle.Take(out packet, 3000));
				return packet.Message;
			}

			/// <summary>The kinds of packet the client sent, waiting the given milliseconds without running frames.</summary>
			public List<Network.E_TCPPACKET> Received(int nWaitMs)
			{
				Thread.Sleep(nWaitMs);
				List<Network.E_TCPPACKET> list = new List<Network.E_TCPPACKET>();
				Battle.Packet packet;
				while (Battle.Take(out packet, 0))
					list.Add(packet.Message);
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

			public static byte[] Frame(Network.E_TCPPACKET eMessage, byte[] body)
			{
				return Battle.Frame(eMessage, body);
			}

			public void Send(Network.E_TCPPACKET eMessage, byte[] body)
			{
				SendRaw(Frame(eMessage, body));
			}

			public void SendRaw(byte[] bytes)
			{
				Battle.SendRaw(m_nClient, bytes);
			}

			/// <summary>The server ends the connection.</summary>
			public void CloseClient()
			{
				Battle.Close(m_nClient);
			}

			public void Dispose()
			{
				CNetworkManager.GetInstance().DisconnectAll();
				UnityEngine.Object.DestroyImmediate(m_ChatObject);
				Battle.Dispose();
				m_Scene.Dispose();
				UserInfo.GetInstance().m_stUserInfo.nLevel = m_nLevel;
			}
		}
	}
}
