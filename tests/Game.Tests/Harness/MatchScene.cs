using System;
using System.Collections.Generic;
using Data_Base;
using Director;
using GameManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The match scene of the program's table for the match tests, with the two line-ups from the
	/// shipped cards. Once its manager has loaded the players it runs on, or is held inactive (the
	/// tests tick the match). Dispose puts back what it changed and leaves the scene.
	/// </summary>
	class MatchScene : IDisposable
	{
		readonly List<GameObject> m_Objects = new List<GameObject>();
		readonly int m_nTeamIdx;
		readonly int m_nMyTeam;
		readonly int m_nCpuTeam;

		protected readonly baseBallManager m_Manager;
		protected readonly ui_ScBaseInfo m_Board;

		protected MatchScene(int nInning, bool bMyTeamHome, bool bHold = true, string strScene = "baseballGame")
		{
			Player.Start();
			PlayerData data = PlayerData.GetInstance();
			data.m_bLoad = false;
			data.InitLoad();

			// The two line-ups (nine batters, two pitchers) from the shipped cards.
			m_nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
			data.m_LeagueTeam = new TeamInfo[] { Team(data, "Team 1") };
			data.m_SingleTeam = new TeamInfo[] { Team(data, "Team 2") };
			MenuDirector menu = MenuDirector.GetInstance();
			m_nMyTeam = menu.m_myTeam;
			m_nCpuTeam = menu.m_cpuTeam;
			menu.m_myTeam = 0;
			menu.m_cpuTeam = 0;
			menu.m_Inning = nInning;
			menu.setHomeAway(bMyTeamHome);
			menu.m_bFullCount = false;
			menu.m_bChallengeMode = false;
			// An account past the tutorial (in it the card battle waits for the tutorial's popups).
			menu.m_bTutorial = false;
			menu.m_nGameMode = strScene == "baseballGame" ? EnumList.GAMEMODE.SINGLEGAME : EnumList.GAMEMODE.CARDBATTLE;
			menu.m_bLeague = false;
			// The text and parameter tables the login loads (the match screen's labels and the batting
			// rules read them).
			Database.GetInstance().m_isXmlTextRoad = BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			Database.GetInstance().DB_Load_DBInfoParameter();
			Database.GetInstance().DB_Load_DBInfoParameter2();

			// The scene as the program holds it: its manager loads the players from their prefabs, then
			// it runs on, or is held still (its frames and its players') and the test ticks the match.
			Player.LoadScene(strScene);
			EnumList.MATCH_STATE eStart = strScene == "baseballGame" ? EnumList.MATCH_STATE.TEAM_INFO : EnumList.MATCH_STATE.CARDBATTLE;
			Assert.True(Player.RunUntil(() => baseBallManager.BBMANAGER != null && baseBallManager.CRUNNER(0) != null
				&& MatchManager.GetInstance().GetState() == eStart));
			m_Manager = baseBallManager.BBMANAGER;
			m_Manager.gameObject.SetActive(!bHold);
			m_Board = GUIManager.Instance.ui_ScBaseInfo;
		}

		static TeamInfo Team(PlayerData data, string name)
		{
			TeamInfo team = new TeamInfo();
			team.teamName = name;
			for (int i = 0; i < 9; i++)
			{
				BatterInfo bat = data.GetBatterByIndex(200001 + i % 3);
				bat.currentPosition = i + 1;
				team.SetBatter(i, bat);
			}
			team.SetPitcher(0, data.GetPitcherByIndex(100001));
			team.SetPitcher(1, data.GetPitcherByIndex(100002));
			team.PitcherStartingSlot = 0;
			return team;
		}

		protected GameObject Make(string name, bool active)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
			m_Objects.Add(go);
			return go;
		}

		public virtual void Dispose()
		{
			foreach (GameObject go in m_Objects)
				UnityEngine.Object.DestroyImmediate(go);
			baseBallManager.BBMANAGER = null;
			Time.timeScale = 1f;
			MatchManager.GetInstance().matchInfo = new MatchInfo();
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = m_nTeamIdx;
			MenuDirector.GetInstance().m_myTeam = m_nMyTeam;
			MenuDirector.GetInstance().m_cpuTeam = m_nCpuTeam;
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
			Player.Leave();
		}
	}
}
