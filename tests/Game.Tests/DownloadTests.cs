using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The start-up jobs around the login: the resource download that Menu_Download runs before it,
	// and the lobby scene's entry after it.
	public class DownloadTests
	{
		const int Revision = 7;

		// The bundles of the patch list: one of each bundle type the scene loads after the download.
		static readonly string[] Bundles = { "c_dbfile.asset", "m_popup.asset", "g_game.asset" };

		static string QAConfigPath { get { return Application.persistentDataPath + "/BpQACDNConfig.dat"; } }

		static string LocalPatchListPath { get { return Application.persistentDataPath + "/BpPatchList.json"; } }

		/// <summary>The server, its CDN data at the revision.</summary>
		static WebServer StartServer()
		{
			WebServer server = new WebServer();
			server.Revision = Revision;
			server.Start();
			return server;
		}

		/// <summary>
		/// The QA config file that points the client at the server (the CDN, and every other server,
		/// on its loopback listener), with the given compulsory patch version.
		/// </summary>
		static void WriteQAConfig(WebServer cdn, string strCompulsionVersion)
		{
			cdn.CompulsionPatchVersion = strCompulsionVersion;
			cdn.WriteQAConfig(Application.persistentDataPath, 0);
		}

		/// <summary>The CDN's patch list for the revision, and its bundles.</summary>
		static void PutPatch(WebServer cdn)
		{
			string folder = Revision + "/";
			cdn.Put(folder + "PatchList.json", "{\"Datas\":[" + string.Join(",", Bundles.Select(b => "{\"AssetFileName\":\"" + b
				+ "\",\"Version\":1,\"CRC\":0,\"FileSize\":4,\"ListDataNames\":[\"" + b.Replace(".asset", "") + "\"]}")) + "]}");
			foreach (string bundle in Bundles)
				cdn.Put(folder + bundle, "data");
		}

		/// <summary>
		/// The first scene as the program loads it, with the sound player (art, not here), on a fresh
		/// start (no earlier test's sign-in logs the title in at once, no earlier lobby's chat posts its tips
		/// into the download's bundles).
		/// </summary>
		static Menu_Download StartScene()
		{
			Player.RemoveChat();
			Director.MenuDirector.GetInstance().m_bAutoLogin = false;
			return Menu_Download.GetInstance();
		}

		// What the scene leaves behind for later starts: the QA file, the kept patch list and the
		// bundle manager that outlives the scene (a fresh start finds none).
		static void CleanUp()
		{
			File.Delete(QAConfigPath);
			File.Delete(LocalPatchListPath);
			UnityEngine.Object.DestroyImmediate(AssetBundleManager.GetInstance().gameObject);
		}

		[Fact]
		public void TheFirstSceneDownloadsThePatchFromTheConfiguredCdnThenLoadsTheBundlesAndOpensTheLogin()
		{
			using (WebServer cdn = StartServer())
			using (new StartupScene("Menu_Download"))
			{
				try
				{
					WriteQAConfig(cdn, "0");
					PutPatch(cdn);
					File.Delete(LocalPatchListPath);
					StartScene();

					Player.NoExceptions(() => Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Login", 20f)));

					// The config came from the QA file.
					Assert.Equal(cdn.Url, BpCDNConfig.GetInstance().GameServerURL);
					Assert.Equal(cdn.Url + "cdn/", BpCDNConfig.GetInstance().CDNURL);
					Assert.Equal(Revision, BpCDNConfig.GetInstance().CDNDataRevision);
					// The patch list and each of its files; the COMMON, MENU and GAME bundles then load from the cache.
					string folder = Revision + "/";
					Assert.Equal(new[] { "PatchList.json" }.Concat(Bundles).Select(f => folder + f).ToArray(), cdn.CdnRequests.ToArray());
					// The list is kept for the next start.
					Assert.Equal(Bundles, new BpAssetBundlePatchList(File.ReadAllText(LocalPatchListPath)).GeneratePatchDataFileNames());
					// The title scene starts on the loaded text table and opens the terms to agree to.
					Player.NoExceptions(() => StartupScene.Frames(1));
					Assert.NotNull(GameObject.Find("Panel/AgreePage(Clone)"));
				}
				finally
				{
					CleanUp();
				}
			}
		}

		[Fact]
		public void ACompulsoryPatchStopsBeforeThePatchListAndAFailedFileIsRetriedFromWhereItFailed()
		{
			using (WebServer cdn = StartServer())
			{
				try
				{
					PutPatch(cdn);
					File.Delete(LocalPatchListPath);
					string folder = Revision + "/";

					// An app older than the compulsory version (compared part by part as numbers) goes no
					// further than the config: the store popup (art, not here) is all that is left.
					using (new StartupScene("Menu_Download"))
					{
						WriteQAConfig(cdn, "2.0.10");
						StartScene();
						Player.NoExceptions(() => Player.RunUntil(() => false, 5f));
						Assert.Equal("2.0.10", BpCDNConfig.GetInstance().CompulsionPatchVersion);
						Assert.Empty(cdn.CdnRequests);
						Assert.Equal(eBpCDNProcessStep.Step2_ConnectConfigServer, GameObject.Find("BpResourceDownloader").GetComponent<BpCDNResourceDownloader>().CurrentCDNStep);
						Assert.Equal("Menu_Download", Application.loadedLevelName);
					}

					// A file the CDN fails stops the download there; the error popup's button (the popup
					// is art, its button reaches PopupClick_PopupConnect) goes on from that file.
					using (new StartupScene("Menu_Download"))
					{
						WriteQAConfig(cdn, "0");
						cdn.Failing = folder + Bundles[1];
						Menu_Download menu = StartScene();
						Player.NoExceptions(() => Player.RunUntil(() => false, 5f));
						Assert.Equal(new[] { "PatchList.json", Bundles[0], Bundles[1] }.Select(f => folder + f).ToArray(), cdn.CdnRequests.ToArray());
						Assert.Equal("Menu_Download", Application.loadedLevelName);
						Assert.False(File.Exists(LocalPatchListPath));

						cdn.Failing = null;
						Player.NoExceptions(() => {
							menu.PopupClick_PopupConnect(1);
							Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Login", 20f));
						});
						Assert.Equal(new[] { "PatchList.json", Bundles[0], Bundles[1], Bundles[1], Bundles[2] }.Select(f => folder + f).ToArray(), cdn.CdnRequests.ToArray());
						Assert.True(File.Exists(LocalPatchListPath));
					}
				}
				finally
				{
					CleanUp();
				}
			}
		}

		/// <summary>
		/// The lobby scene as the program loads it (its Panel and MainMenu with the stadium's rig: no
		/// meshes or animations, the 3D art is not here), for an account whose league team 0 has a
		/// batter in the fourth slot.
		/// </summary>
		static StartupScene EnterLobby()
		{
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
			TeamInfo team = new TeamInfo();
			team.m_tblBI[3] = new BatterInfo();
			team.m_tblBI[3].player = new Data_Base.PlayerInfo();
			PlayerData.GetInstance().m_LeagueTeam = new TeamInfo[] { team };
			return new StartupScene("Menu_Main", "Panel", "MainMenu", "Frame_Top");
		}

		[Fact]
		public void TheLobbyEntryChecksTheEnergyAndOpensTheViewTheResultModeAsksFor()
		{
			// (the program started, its tables readable, before the account's state is saved: this may run first)
			Player.Start();
			List<SingleTeamData.stTeam> saved = SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo;
			TeamInfo[] savedTeams = PlayerData.GetInstance().m_LeagueTeam;
			int nSavedTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
			bool bSavedSetDeck = MenuDirector.GetInstance().m_bSetDeck;
			// The team table (asset bundle data): the account's team, whose uniform the batter wears.
			SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo = new List<SingleTeamData.stTeam> { new SingleTeamData.stTeam() };
			try
			{
				using (WebServer server = Web.Start())
				{
					server.Answer(EnumList.eWEBCOMM.GAME_ENERGYCHECK, "\"bat_count\":7,\"bat_max\":9,\"remain_time\":30,\"remain_time_max\":600,\"invite_reward\":0");
					Net_Data.GetInstance().m_nServerVersion = 0;
					Net_Recv.GetInstance().m_bCreateTeam = false;
					MenuDirector.GetInstance().m_bChallengeMode = false;
					// The deck was just set: the team images on the stadium's players (3D art) are not redrawn.
					MenuDirector.GetInstance().m_bSetDeck = true;

					// The first entry after the login plays the intro, then opens the lobby.
					Net_Data.GetInstance().nDoNotShowIntro = 0;
					MenuDirector.GetInstance().m_nResultMode = 0;
					ViewManager.GetInstance().m_eViewMode = eMANU.TITLE;
					MaguBallData.GetInstance().m_stMaguBat.nCount = 1;
					using (EnterLobby())
					{
						Player.NoExceptions(() => {
							StartupScene.Frames(1);
							Assert.Equal(eMANU.TITLE, ViewManager.GetInstance().m_eViewMode);
							Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.LOBBY
								&& MaguBallData.GetInstance().m_stMaguBat.nCount == 7, 5f));
						});
						// (the lobby page then sends its own check)
						Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.GAME_ENERGYCHECK), server.Requests[0].Key);
						Assert.Equal(1, server.Requests.Count(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_ENERGYCHECK)));
					}

					// Back from a match that asks for the shop: no intro, the shop at once.
					MenuDirector.GetInstance().m_nResultMode = 6;
					int nBefore = server.Requests.Count;
					using (EnterLobby())
					{
						Player.NoExceptions(() => StartupScene.Frames(1));
						Assert.Equal(eMANU.SHOP, ViewManager.GetInstance().m_eViewMode);
						Assert.True(Player.RunUntil(() => server.Requests.Skip(nBefore).Any(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_ENERGYCHECK))));
					}
				}
			}
			finally
			{
				SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo = saved;
				PlayerData.GetInstance().m_LeagueTeam = savedTeams;
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nSavedTeamIdx;
				MenuDirector.GetInstance().m_bSetDeck = bSavedSetDeck;
				// (no match's result mode or its shop page left to a later test, which a popup's yes would refresh)
				MenuDirector.GetInstance().m_nResultMode = 0;
				ViewManager.GetInstance().m_eViewMode = eMANU.LOGIN;
			}
		}
	}
}
