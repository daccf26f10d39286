using System;
using System.Collections.Generic;
using Data_Base;
using Director;
using GameManager;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// The match scene's part for the match tests: the two line-ups from the shipped cards, the
	/// camera rig the views move, the runner, batter, pitcher and ball controllers MatchManager reads
	/// (their frame behaviour needs the art, so they are not run) and the runner board. Dispose puts
	/// back what it changed and returns to Menu_Download.
	/// </summary>
	class MatchScene : IDisposable
	{
		readonly List<GameObject> m_Objects = new List<GameObject>();
		readonly int m_nTeamIdx;
		readonly int m_nMyTeam;
		readonly int m_nCpuTeam;

		protected readonly baseBallManager m_Manager;
		protected readonly ui_ScBaseInfo m_Board;

		protected MatchScene(int nInning, bool bMyTeamHome)
		{
			Player.Start();
			Player.LoadScene("baseballGame");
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

			CameraRig();

			// The controllers, as their prefabs carry them.
			m_Manager = Make("BaseBallManager", false).AddComponent<baseBallManager>();
			baseBallManager.BBMANAGER = m_Manager;
			GameObject runners = Make("Runners", true);
			for (int i = 0; i < 4; i++)
			{
				GameObject go = Make("Runner" + i, true);
				go.transform.parent = runners.transform;
				go.AddComponent<Animator>();
				RunnerCtrl runner = go.AddComponent<RunnerCtrl>();
				runner.m_Smog = go.AddComponent<ParticleSystem>();
				runner.m_HelmetUse = new GameObject[] { Make("Helmet", true), Make("Helmet", true) };
				runner.skinrenderer = new SkinnedMeshRenderer[4];
				for (int s = 0; s < 4; s++)
					runner.skinrenderer[s] = go.AddComponent<SkinnedMeshRenderer>();
				runner.Setting(i);
				m_Manager.m_ScRunner[i] = runner;
			}
			runners.SetActive(false);
			GameObject batter = Make("Batter", false);
			batter.AddComponent<Animator>();
			m_Manager.m_ScBatter = batter.AddComponent<BatterCtrl>();
			m_Manager.m_ScBatter.m_BatUse = new GameObject[] { Make("Bat", true), Make("Bat", true) };
			m_Manager.m_ScBatter.m_HelmetUse = new GameObject[] { Make("Helmet", true), Make("Helmet", true) };
			GameObject pitcher = Make("Pitcher", false);
			pitcher.AddComponent<Animator>();
			m_Manager.m_ScPitcher = pitcher.AddComponent<PitcherCtrl>();
			m_Manager.m_ScPitcher.m_Glove = new GameObject[] { Make("Glove", true), Make("Glove", true) };
			m_Manager.m_ScPitcher.Init();
			m_Manager.m_ScBall = new BallCtrl[] { Make("Ball", false).AddComponent<BallCtrl>() };

			// The runner board (GUIManager's ui_ScBaseInfo).
			m_Board = Make("ui_ScBaseInfo", false).AddComponent<ui_ScBaseInfo>();
			m_Board.m_Runner_con = new UISprite[4];
			m_Board.m_Runner_mak = new UISprite[4];
			for (int i = 0; i < 4; i++)
			{
				m_Board.m_Runner_con[i] = Make("con", false).AddComponent<UISprite>();
				m_Board.m_Runner_mak[i] = Make("mak", false).AddComponent<UISprite>();
			}
		}

		// The camera rig the views move (no art on it).
		void CameraRig()
		{
			GameObject pivot = Make("Camera_pivot", true);
			Type cameraType = typeof(MatchManager).Assembly.GetType("GameManager.CameraManager");
			Component camera = pivot.AddComponent(cameraType);
			Camera_Requirements requirements = (Camera_Requirements)cameraType.GetField("requirements").GetValue(camera);
			GameObject lens = Make("Camera", true);
			lens.transform.parent = pivot.transform;
			requirements.pivot = pivot.transform;
			requirements.camera = lens.AddComponent<Camera>();
			requirements.offset = lens.transform;
			requirements.shake = lens.transform;
			requirements.offset2 = lens.transform;
			GameObject sub = Make("Camera_Sub", true);
			sub.AddComponent<Animator>();
			sub.AddComponent<SubCameraManager>();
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
			MatchManager.GetInstance().matchInfo = new MatchInfo();
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = m_nTeamIdx;
			MenuDirector.GetInstance().m_myTeam = m_nMyTeam;
			MenuDirector.GetInstance().m_cpuTeam = m_nCpuTeam;
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
			Player.LoadScene("Menu_Download");
		}
	}
}
