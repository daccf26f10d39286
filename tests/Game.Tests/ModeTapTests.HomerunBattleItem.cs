using System.Collections.Generic;
using System.Net.Sockets;
using Data_Base;
using Director;
using EnumList;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The home-run battle online: an item gained is used from its slot, the rival's view shows and closes.
	public partial class ModeTapTests
	{
		[Fact]
		public void AnItemGainedInAnOnlineHomerunBattleIsUsedFromItsSlotAndTheRivalsViewShowsThenCloses()
		{
			using (WebServer server = Web.Start(true))
			using (Battle battle = BattleServer(server))
			using (new Lobby(server))
			{
				battle.PlayMs = 30000;
				MenuDirector.GetInstance().m_bTutorial = false;
				Database.GetInstance().DB_Load_DBInfoParameter();
				Database.GetInstance().DB_Load_DBInfoParameter2();
				List<Socket> rival = new List<Socket>();
				try
				{
					Player.NoExceptions(() => {
						PairAndStart(server, battle, "btnInnerHomerunVS", "HomerunBattleModePage(Clone)", "Game_HomerunBattle", rival, body => { }, () => CNetworkManager.GetInstance().m_BattleJoin.bJoined);
						GameManager.HRBattleManager hr = GameManager.HRBattleManager.GetInstance();
						battle.Next(Network.E_TCPPACKET.COMM_CS_BATTLELOADING);
						rival[1].Send(Battle.Frame(Network.E_TCPPACKET.COMM_CS_BATTLELOADING, new byte[0]));
						Assert.True(Paced(() => hr.Get_MainState() == HR_STATE.HR_STATE_PLAY, 3));
						// The round's item (3, the camera shake) gained by home runs to the three directions: the server's answer puts it in the first slot.
						hr.hrHitDirection.HitDirection_Init(3);
						for (int direction = 0; direction < 3; direction++)
							hr.hrHitDirection.HitDirection_InPut((HR_HITDIRECTION)direction);
						Assert.True(Paced(() => hr.hrItemSlot.items[0].index == 3, 3));
						Player.Tap(hr.hrItemSlot.name + "/0");
						Assert.Equal(3, Tcp.Read(rival[1], Network.E_TCPPACKET.COMM_SC_NOTIBATTLEATTACK)[0]);
						// The rival's view slides in, its stage filmed into the view's texture; after the item's effect it slides out and closes.
						HRBattleOnline_OtherView view = HRBattleOnline_Game.GetInstance().m_otehrview;
						Assert.True(Paced(() => view.gameObject.activeSelf, 3));
						Assert.Same(GameObject.Find("Other Camera").GetComponent<Camera>().targetTexture, view.m_othertexture.mainTexture);
						Assert.True(baseBallManager2.GetInstance().m_otherStage.activeSelf);
						Assert.True(Paced(() => !view.gameObject.activeSelf, 8));
						Assert.False(baseBallManager2.GetInstance().m_otherStage.activeSelf);
						Assert.Equal(-1, hr.hrItemSlot.items[0].index);
					});
				}
				finally
				{
					LeaveBattle(rival);
					Time.timeScale = 1f;
				}
			}
		}
	}
}
