using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public partial class ModeTapTests
	{
		/// <summary>
		/// With the friends page never opened, the derby and season versus pages' friend match ask for the account's game
		/// friends and list the rival; a tap picks him and the invite goes by push; the player stays on the page.
		/// </summary>
		[Fact]
		public void TheFriendMatchListsTheGameFriendsWithoutTheFriendsPageOpened()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				Net_FriendManagement.GetInstance().m_listGameFriendData.Clear();
				Net_FriendManagement.GetInstance().m_listKakaoFriendData.Clear();
				Player.NoExceptions(() => {
					Player.Tap("btnModeVS");
					foreach (string[] page in new[] { new[] { "btnInnerHomerunVS", "HomerunBattleModePage(Clone)/m_FriendMatchButton" }, new[] { "btnInnerNormalVS", "SeasonBattleModePage(Clone)/FriendButton" } })
					{
						Player.Tap(page[0]);
						Assert.True(Player.RunUntil(() => GameObject.Find(page[1]) != null && !Player.Locked, 6f));
						Player.Answered();
						Player.TapFor(server, page[1], "friend/maguuserlist");
						Assert.Equal("Rival", GameObject.Find("clip_0000/m_pFriendBox0/m_pNickName0").GetComponent<UILabel>().text);
						Input.SetTouch(new Vector2(Screen.width / 4, Screen.height / 2));
						try { Player.Tap("m_FriendInvitePop/m_ScrollFriend/Grid/clip_0000"); }
						finally { Input.SetTouch(null); }
						Player.Tap("m_FriendInvitePop/m_btnInvite");
						Player.TapFor(server, "btn_InviteCheck/Invite_ok", "game/pvprequestpush");
						Assert.Equal("Rival", (string)Sent(server, "game/pvprequestpush")["friend_nickname"]);
						Assert.NotNull(GameObject.Find(page[1]));
						Player.Tap("Frame_Top/btnReturn");
						StartupScene.Frames(2);
					}
				});
			}
		}
	}
}
