using System.Linq;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The friends page's jobs from the lobby's quick menu, by taps on their views' buttons.</summary>
	public class SocialTests5
	{
		// The lobby's quick menu button opens the friends page.
		static void OpenFriends(CardTests3.Lobby lobby)
		{
			lobby.Tap("m_QuickMenuPopup/btnQuickMenu0");
			Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") != null && !Player.Locked, 5f));
		}

		static int Count(CardTests3.Lobby lobby, EnumList.eWEBCOMM eType)
		{
			return lobby.Server.Requests.Count(r => r.Key == WebServer.PathOf(eType));
		}

		[Fact]
		public void AFriendsStadiumVisitRewardIsTakenOnceAndItsButtonGoes()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				Player.NoExceptions(() => {
					OpenFriends(lobby);
					lobby.Tap("0.FriendManagePage/m_TabBtn0");
					Assert.True(Player.RunUntil(() => GameObject.Find("FriendStadium_0/btn_Explore") != null && !Player.Locked, 3f));
					// The explore button, the visit's yes, then the reward button the row shows after.
					lobby.Tap("FriendStadium_0/btn_Explore");
					lobby.Tap("btn_yes");
					lobby.Sent(EnumList.eWEBCOMM.GAME_STADIUMVISIT);
					Assert.True(Player.RunUntil(() => GameObject.Find("FriendStadium_0/btn_Reward") != null, 3f));
					lobby.Tap("FriendStadium_0/btn_Reward");
					lobby.Sent(EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD);
					StartupScene.Frames(3);
				});
				Assert.Null(GameObject.Find("FriendStadium_0/btn_Reward"));
				Assert.Equal(1, Count(lobby, EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD));
			}
		}
	}
}
