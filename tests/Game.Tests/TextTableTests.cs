using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The jobs that read the game's text table (c_dbfile/magutext_kr.xml, shipped in
	/// src/Assets/Resources Bundles_kr), which the title screen loads as it starts.
	/// </summary>
	public class TextTableTests
	{
		[Fact]
		public void TheTitleLoadsTheTextTableAndTheFriendSearchThenSendsTheNameTyped()
		{
			using (WebServer server = Web.Start())
			{
				using (new StartupScene("Menu_Login"))
				{
					// The title screen as the login scene starts it.
					Database.GetInstance().m_isXmlTextRoad = false;
					MenuDirector.GetInstance().m_bAutoLogin = false;
					StartupScene.Frames(1);
					Assert.True(Database.GetInstance().m_isXmlTextRoad);
				}

				// The search box of the friend page (the page's own start lays out its art, so it stays off).
				Net_FriendManagement.GetInstance().m_listGameFriendData.Clear();
				Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend.Clear();
				ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
				GameObject go = new GameObject("0.FriendManagePage");
				go.SetActive(false);
				FriendManagementDriven page = go.AddComponent<FriendManagementDriven>();
				page.m_SearchFriend = new GameObject("SearchFriend").AddComponent<UIInput>();
				page.m_SearchFriend.value = "yoon";

				server.Answer(EnumList.eWEBCOMM.FRIEND_GAMESEARCH, "\"account_idx\":404,\"nickname\":\"Yoon\"");
				page.SearchFriendBtn();
				Assert.True(Player.RunUntil(() => server.Requests.Count == 1 && Net_Data.GetInstance().m_RecvMsg != string.Empty));
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.FRIEND_GAMESEARCH), server.Requests[0].Key);
				Assert.Equal("yoon", (string)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["nickname"]);
				Object.DestroyImmediate(go);
			}
		}

		/// <summary>
		/// Every key the scripts ask the text table for is in it (the texts hold their own keys, the flags their values): the
		/// literal keys and the numbered ones the scripts build (each over the range its code runs).
		/// </summary>
		[Fact]
		public void EveryKeyTheScriptsReadIsInTheTextTable()
		{
			Player.Start();
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			string src = System.AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(src, "Game.slnx")))
				src = Path.GetDirectoryName(src.TrimEnd(Path.DirectorySeparatorChar));
			src = Path.Combine(src, "src");
			List<string> keys = new List<string>();
			foreach (string file in Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories).Where(f => !f.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar) && !f.Contains(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar)))
				foreach (Match m in Regex.Matches(File.ReadAllText(file), @"GetStringWithKey\s*\(\s*""([^""]+)""\s*[,)]"))
					keys.Add(m.Groups[1].Value);
			Assert.Contains("Utility_text14", keys);
			// The numbered keys: the set deck's labels and sort columns, the club donation's choices,
			// the team management labels, the loading tips, the seven-day event's texts (two modes of
			// nine), PvP notices by kind, the home-run matching text's turns, the comparison arrows,
			// the club facilities, the shop's labels, the match result's tips.
			keys.AddRange(Enumerable.Range(1, 14).Select(i => "SetDeck_text" + i));
			keys.AddRange(Enumerable.Range(2, 5).Select(i => "ClubContribute_Text" + i));
			keys.AddRange(Enumerable.Range(1, 9).Select(i => string.Format("Team_Management_text{0:00}", i)));
			keys.AddRange(Enumerable.Range(1, 7).Select(i => "loading_tip_" + i));
			keys.AddRange(Enumerable.Range(0, 21).Select(i => "sevenPopup_text" + i));
			keys.AddRange(Enumerable.Range(1, 6).Select(i => "sevengiveup_text" + i));
			keys.AddRange(Enumerable.Range(1, (int)EnumList.PVPNOTIFYCATION_TYPE.MAX).Select(i => "realtime_text" + i));
			keys.AddRange(Enumerable.Range(1, 3).Select(i => "HRBattleOnline_Menu_text" + i));
			keys.AddRange(Enumerable.Range(1, 3).Select(i => "BattlePage_New_label3" + i));
			keys.AddRange(Enumerable.Range(0, 3).Select(i => "ClubFacility_title" + i));
			keys.AddRange(Enumerable.Range(0, 3).Select(i => "ClubFacility_InActive" + i));
			keys.AddRange(Enumerable.Range(0, 22).Select(i => "NewShopPage_label" + i));
			keys.AddRange(Enumerable.Range(19, 3).Concat(Enumerable.Range(25, 3)).Select(i => "single_RewardOk_text_" + i));
			keys.AddRange(Enumerable.Range(36, 3).Select(i => "SingleModePage_text" + i));
			keys.AddRange(Enumerable.Range(1, 3).Select(i => "SingleModePage_text6_" + i));
			string[] missing = keys.Distinct().Where(k => BpTextResourceManager.GetInstance().GetStringWithKey(k) == null).ToArray();
			Assert.True(missing.Length == 0, string.Join(", ", missing));
		}
	}
}
