using System.Collections.Generic;
using System.Net.Sockets;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The live season PvP rival's panel: the team power of his line-up, his cheer card's with it, which comes after he came in.
	public partial class ModeTapTests
	{
		[Fact]
		public void TheSeasonPagesLiveRivalShowsTheTeamPowerOfHisLineUp()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				// His line-up at level 1: nine batters of 250 to 300 (2500) and a pitcher of 111, 261 a card, and his cheer
				// card (5 a batter, 2 the pitcher): 265.
				server.Answer(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO, "\"account_idx\": 99, \"sns_idx\": \"99\", \"nickname\": \"rival\", \"profile_url\": \"\", \"team_idx\": 2, \"battle_point\": 0, \"battle_win\": 0, \"lineup_info\": [[0, 0, 200004, 1, 2], [0, 1, 200005, 1, 1], [0, 2, 200002, 1, 3], [0, 3, 200003, 1, 4], [0, 4, 200001, 1, 5], [0, 5, 200006, 1, 6], [0, 6, 200007, 1, 7], [0, 7, 200008, 1, 8], [0, 8, 200009, 1, 9], [1, 0, 100002, 1], [3, 0, 800001, 1]]");
				Data_Base.Database.GetInstance().DB_Load_DBInfoParameter();
				List<Socket> rival = new List<Socket>();
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnInnerNormalVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_MatchButton") != null && !Player.Locked, 6f));
						Player.Answered();
						Player.Tap("SeasonBattleModePage(Clone)/m_MatchButton");
						rival.AddRange(Rival(battle, battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLEREGISTER).Body));
						Assert.True(Tcp.RunUntil(() => CNetworkManager.GetInstance().m_BattleJoin.bJoined));
						// (his account info and equipment answered)
						Assert.True(Player.RunUntil(() => server.Requests.Exists(r => r.Key == "game/otheraccountequipmentlist")));
						Player.Answered();
					});
					Assert.Equal("Popup_TeamInfo_label3 : 265", GameObject.Find("SeasonBattleModePage(Clone)/m_Player1/m_TeamPower").GetComponent<UILabel>().text);
				}
				finally
				{
					LeaveBattle(rival);
				}
			}
		}
	}
}
