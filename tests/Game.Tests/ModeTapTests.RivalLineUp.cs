using System.Collections.Generic;
using System.Net.Sockets;
using GameManager;
using Server;
using Xunit;

namespace Game.Tests
{
	// The live season PvP match's rival team: his own line-up, each player at the position he gave him.
	public partial class ModeTapTests
	{
		[Fact]
		public void TheSeasonMatchsRivalFieldsHisLineUpAtItsPositions()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				// His account's line-up: card 200004 catches from the first slot, 200005 pitches.
				server.Answer(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO, "\"account_idx\": 99, \"sns_idx\": \"99\", \"nickname\": \"rival\", \"profile_url\": \"\", \"team_idx\": 2, \"battle_point\": 0, \"battle_win\": 0, \"lineup_info\": [[0, 0, 200004, 1, 2], [0, 1, 200005, 1, 1], [0, 2, 200002, 1, 3], [0, 3, 200003, 1, 4], [0, 4, 200001, 1, 5], [0, 5, 200006, 1, 6], [0, 6, 200007, 1, 7], [0, 7, 200008, 1, 8], [0, 8, 200009, 1, 9], [1, 0, 100002, 1]]");
				List<Socket> rival = new List<Socket>();
				try
				{
					Player.NoExceptions(() => SeasonMatch(server, battle, rival));
					MatchManager mm = MatchManager.GetInstance();
					// The client pitches first: the rival's team is the batting one (offset 1).
					Assert.Equal(200004, mm.Match_Get_Batter(1, mm.Match_Get_DefenseCurPosition((int)EnumList.DEF_TYPE.C, 1)).Index);
					Assert.Equal(200009, mm.Match_Get_Batter(1, mm.Match_Get_DefenseCurPosition((int)EnumList.DEF_TYPE.RF, 1)).Index);
				}
				finally
				{
					LeaveBattle(rival);
				}
			}
		}
	}
}
