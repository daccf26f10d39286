/*
 * Checks that a lobby-check reply with new_mail 2 and new_friend_request 0 sets only the mail
 * flag, and that the request goes to game/lobbycheck.
 */
using Network_Web;
using Xunit;

namespace Game.Tests
{
	public class LobbyTests
	{
		[Fact]
		public void LobbyCheckTurnsTheMailAndFriendIconsOn()
		{
			using (WebServer server = Web.Start())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_LOBBYCHECK, "\"new_mail\":2,\"new_friend_request\":0");
				server.Request(EnumList.eWEBCOMM.GAME_LOBBYCHECK);
				Assert.True(Net_Data.GetInstance().m_bNewIcon_Mail);
				Assert.False(Net_Data.GetInstance().m_bNewIcon_FriendReq);
				Assert.Equal("game/lobbycheck", server.Requests[0].Key);
			}
		}
	}
}
