using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The inventory's use and sale as the server stand-in keeps them, met again at the next login.</summary>
	public class ItemNextLoginTests
	{
		const string Items = "HaveItemPage(Clone)/";

		static void Login(WebServer server)
		{
			Net_Data.GetInstance().m_nLoginData.sns_idx = "111";
			Net_Data.GetInstance().m_nServerVersion = 0;
			server.Request(EnumList.eWEBCOMM.LOGIN);
		}

		static void Tap(string path)
		{
			Player.Tap(path);
			Player.Answered();
			StartupScene.Frames(3);
		}

		[Fact]
		public void AUsedItemAndASoldItemAreGoneAtTheNextLogin()
		{
			using (WebServer server = Web.Start(true))
			{
				bool[] tutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();
				try
				{
					Player.NoExceptions(() => {
						// A new account with its team made (every tutorial done), in the lobby its login ends on.
						for (int i = 0; i < tutorial.Length; i++)
							Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
						Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
						Player.SignIn();
						UserInfo.GetInstance().m_stUserInfo.Clear();
						BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
						PlayerData.GetInstance().m_bLoad = false;
						PlayerData.GetInstance().InitLoad();
						Login(server);
						Net_Data.GetInstance().m_strBufNickName = "Slugger";
						CreateTeamDataManager.instance.m_iTeamIdx = 0;
						server.Request(EnumList.eWEBCOMM.GAME_TEAMCREATE);
						Net_Recv.GetInstance().m_bCreateTeam = false;
						Login(server);
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<MainLobbyPage>() != null && server.Requests.Any(r => r.Key == "game/energycheck") && !Player.Locked));
						Player.Answered();
						// The inventory: item 11 (the card tab's first) used, its cards' popup closed.
						Tap("MainLobbyPage(Clone)/btnChangePlayer");
						Tap("TeamManagerment(Clone)/btnItem");
						Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
						Tap(Items + "btnUse");
						Assert.True(Player.RunUntil(() => GameObject.Find("m_CloseButton/btn_close") != null, 10f));
						Tap("m_CloseButton/btn_close");
						// Item 31 (the item tab's second) sold.
						Tap(Items + "m_TabButton2");
						Tap(Items + "m_Scroll2/Grid/0/m_SlotBack1/1");
						Tap(Items + "btnSell");
						Tap(Object.FindObjectOfType<HaveItemSellPopup>().name + "/btnYes");
						// The next login lists what the server kept: both gone, item 0's one still held.
						Login(server);
					});
					ST_ITEM[] held = UserInfo.GetInstance().m_stUserInfo.stUseItem.Take(UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot).ToArray();
					Assert.DoesNotContain(held, item => item.nIdx == 11 || item.nIdx == 31);
					Assert.Contains(held, item => item.nIdx == 0 && item.nCount == 1);
				}
				finally
				{
					tutorial.CopyTo(Database.GetInstance().m_stTutorial.bTutorialData, 0);
					ViewManager.GetInstance().ChangeView(eMANU.LOGIN);
					Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
					Net_Recv.GetInstance().m_bCreateTeam = false;
					Player.RemoveChat();
				}
			}
		}
	}
}
