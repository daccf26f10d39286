using System;
using System.Linq;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The social jobs the views' buttons reach, from the lobby by taps: a card boasted from the team
	/// page, another's boast in the chat window with his name, the friend search, and the season's goal
	/// entry on to the record ranks.
	/// </summary>
	public class BoastAndRankTests
	{
		/// <summary>The lobby with its chat manager on a chat server of the test's own, logged in to its room.</summary>
		sealed class ChatLobby : IDisposable
		{
			public readonly CardTapTests.Lobby Lobby = new CardTapTests.Lobby();
			public readonly Battle Battle = new Battle();
			readonly GameObject m_Chat;

			public ChatLobby()
			{
				GameObject kept = GameObject.Find("98_Chat_Manager");
				if (kept != null)
					UnityEngine.Object.DestroyImmediate(kept);
				Battle.Start();
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(Lobby.Server.Config(Battle.Port));
				m_Chat = new GameObject("98_Chat_Manager");
				m_Chat.AddComponent(typeof(MainMenu).Assembly.GetType("Chat_Manager"));
				Battle.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER);
				Assert.True(Tcp.RunUntil(() => CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.CHAT)));
			}

			public void Dispose()
			{
				CNetworkManager.GetInstance().DisconnectAll();
				UnityEngine.Object.DestroyImmediate(m_Chat);
				Battle.Dispose();
				Lobby.Dispose();
			}
		}

		[Fact]
		public void TheTeamPagesBoastButtonTellsTheRoomTheSelectedCard()
		{
			using (ChatLobby chat = new ChatLobby())
			{
				byte[] body = null;
				Player.NoExceptions(() => {
					chat.Lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					chat.Lobby.Tap("TeamManagerment(Clone)/m_pGrid0/2/2");
					chat.Lobby.Tap("TeamManagerment(Clone)/btnCardBoast");
					body = chat.Battle.Next(Network.E_TCPPACKET.COMM_CS_ROOMBOASTPLAYER).Body;
				});
				// A player's boast (type 0), a batter (card type 0), the card and its level.
				Data_Base.BatterInfo card = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[2];
				Assert.Equal(0, body[0]);
				Assert.Equal(0, body[1]);
				Assert.Equal(card.Index, BitConverter.ToInt32(body, 2));
				Assert.Equal(Util.Utility.G_GetInt(card.g_level), body[6]);
				// A second tap within the minute only warns.
				Player.NoExceptions(() => chat.Lobby.Tap("TeamManagerment(Clone)/btnCardBoast"));
				Battle.Packet packet;
				while (chat.Battle.Take(out packet, 300))
					Assert.NotEqual(Network.E_TCPPACKET.COMM_CS_ROOMBOASTPLAYER, packet.Message);
				Net_Data.GetInstance().m_nBoast_Player_DelayTime = 0;
			}
		}

		[Fact]
		public void TheChatButtonShowsAnothersBoastUnderHisName()
		{
			using (ChatLobby chat = new ChatLobby())
			{
				// His batter card (one of the table's) at level 7.
				byte[] card = new byte[] { 0, 0 }.Concat(BitConverter.GetBytes(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].Index)).Concat(new byte[] { 7, 0, 0 }).ToArray();
				using (Tcp.Other(chat.Battle, Tcp.Login(8, "Pitcher", 2, 1), Battle.Frame(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER, new byte[2]),
					Battle.Frame(Network.E_TCPPACKET.COMM_CS_ROOMBOASTPLAYER, card)))
				{
					Assert.True(Tcp.RunUntil(() => GameObject.Find("02_chat_mini/m_ChatLine/item_box") != null));
					Player.NoExceptions(() => chat.Lobby.Tap("Frame_Top/btnChat"));
				}
				// The open window's row of the boast.
				Transform line = null;
				Assert.True(Tcp.RunUntil(() => GameObject.Find("01_chat_window") != null
					&& (line = GameObject.Find("01_chat_window").GetComponentsInChildren<Transform>().LastOrDefault(t => t.name == "item_box")) != null));
				Assert.Equal("[FFFFFF]Pitcher[-]", line.Find("00_nick_label").GetComponent<UILabel>().text);
			}
		}

		[Fact]
		public void ARankedPlayersLineUpButtonShowsHisLineUpBesideMine()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Transform compare = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerBattleSingle");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_pScroll_League/Grid/clip_001/LineUp_Btn") != null && !Player.Locked, 5f));
					lobby.Tap("m_pScroll_League/Grid/clip_001/LineUp_Btn");
					lobby.Sent(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_vs_panel/11_lineup_btn") != null && !Player.Locked, 5f));
					// The versus panel's line-up button: the two teams side by side, then their batters.
					lobby.Tap("m_vs_panel/11_lineup_btn");
					compare = GameObject.Find("m_vs_panel/m_vscompare").transform;
					Assert.Equal("Rival", compare.Find("m_compare_info/m_vs_object1/team_name").GetComponent<UILabel>().text);
					lobby.Tap("m_vscompare/m_compare_btn1");
					StartupScene.Frames(2);
				});
				Transform grid = compare.Find("m_compare_batter/Grid");
				Assert.Equal(15, grid.childCount);
				Assert.True(compare.Find("m_compare_batter").gameObject.activeSelf);
				Assert.False(compare.Find("m_compare_info").gameObject.activeSelf);
			}
		}

		[Fact]
		public void TheFriendSearchFindsAPlayerByNicknameAndAsksHim()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				lobby.Server.Answer(EnumList.eWEBCOMM.FRIEND_GAMESEARCH, "\"account_idx\":404,\"nickname\":\"Yoon\"");
				LitJson.JsonData search = null;
				LitJson.JsonData request = null;
				Player.NoExceptions(() => {
					lobby.Tap("m_QuickMenuPopup/btnQuickMenu0");
					Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") != null && !Player.Locked, 5f));
					lobby.Tap("0.FriendManagePage/m_TabBtn3");
					// An empty field only warns.
					lobby.Tap("m_TabPanel3/btn_Search");
					Assert.DoesNotContain(lobby.Server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.FRIEND_GAMESEARCH));
					Util.PopupBox.GetInstance().DeletePopupAll();
					GameObject.Find("m_TabPanel3/m_SearchFriend").GetComponent<UIInput>().value = "Yoon";
					lobby.Tap("m_TabPanel3/btn_Search");
					search = lobby.Sent(EnumList.eWEBCOMM.FRIEND_GAMESEARCH);
					lobby.Tap("btn_yes");
					request = lobby.Sent(EnumList.eWEBCOMM.FRIEND_REQUEST);
				});
				Assert.Equal("Yoon", (string)search["nickname"]);
				Assert.Equal(404, (int)request["friend_account_idx"]);
			}
		}

		/// <summary>
		/// The single season's schedule from the lobby, its goal entry (the goals asked for) and their record button: the
		/// record ranks, on a new account's goal whatever an earlier test left; then the step, and the goal put back.
		/// </summary>
		internal static void ToTheRecordRanks(CardTapTests.Lobby lobby, System.Action then)
		{
			Data_Base.TeamLeagueData league = Data_Base.TeamLeagueData.GetInstance();
			Data_Base.TeamLeagueData.ST_MIDDLEPURPOSE goal = league.m_stTeamLeagueData.stMiddlePurpose;
			int nSinglePopup = Net_Data.GetInstance().m_nSinglePopup;
			int nMiddlePurpose = Director.MenuDirector.GetInstance().m_nMiddlePurpose;
			league.m_stTeamLeagueData.stMiddlePurpose = new Data_Base.TeamLeagueData.ST_MIDDLEPURPOSE();
			try
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnModeSingle");
					lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalSingle");
					Assert.True(Player.RunUntil(() => GameObject.Find("ScheduleItem/m_MiddleInfo") != null && !Player.Locked, 5f));
					lobby.Tap("ScheduleItem/m_MiddleInfo");
					lobby.Sent(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEINFO);
					Assert.True(Player.RunUntil(() => GameObject.Find("btn_Record") != null, 3f));
					lobby.Tap("btn_Record");
					Assert.True(Player.RunUntil(() => GameObject.Find("RecordRank(Clone)/m_TabButton/3") != null && GameObject.Find("RecordRank(Clone)/btnReturn") != null, 3f));
				});
				then();
			}
			finally
			{
				// (the goal and the popup's tab the entry chose left to no later test)
				league.m_stTeamLeagueData.stMiddlePurpose = goal;
				Net_Data.GetInstance().m_nSinglePopup = nSinglePopup;
				Director.MenuDirector.GetInstance().m_nMiddlePurpose = nMiddlePurpose;
			}
		}

		[Fact]
		public void TheSchedulesGoalEntryOpensTheGoalsAndTheirRecordButtonTheRecordRanks()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
				ToTheRecordRanks(lobby, () => Assert.Equal(UIManager.eMANU.RECORDRANK, UIManager.ViewManager.GetInstance().m_eViewMode));
		}
	}
}
