using System.IO;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// The roots of Menu_Main that the lobby's pages and popups reach for: the "Panel" they open
	/// under, the top frame (from its prefab) and the stadium's rig (MainMenu with the batter,
	/// pitcher and defender, 3D art without meshes; its own start, the intro, does not run).
	/// Each is made only when the scene has none. The text table is the title's.
	/// </summary>
	static class LobbyScene
	{
		public static void Build()
		{
			// A level load asked for before (a test's leave) happens first.
			Runner.RunFrames(1);
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			if (GameObject.Find("Panel") == null)
				new GameObject("Panel").AddComponent<UIPanel>();
			if (Object.FindObjectOfType(typeof(Frame_Top)) == null && File.Exists(Path.Combine(Application.dataPath, "Prefabs", "Frame_Top.prefab")))
			{
				GameObject top = (GameObject)Object.Instantiate(Resources.LoadAssetAtPath("Assets/Prefabs/Frame_Top.prefab", typeof(GameObject)));
				top.name = "Frame_Top";
				top.SetActive(true);
			}
			if (Object.FindObjectOfType(typeof(MainMenu)) != null)
				return;
			GameObject go = new GameObject("MainMenu");
			go.SetActive(false);
			MainMenu menu = go.AddComponent<MainMenu>();
			menu.enabled = false;
			menu.mainCamera = new GameObject[] { new GameObject("Camera0"), new GameObject("Camera1") };
			foreach (GameObject camera in menu.mainCamera)
				camera.AddComponent<DepthOfField34>();
			menu.objbatter.AddComponent<Animator>();
			MenuBatter batter = menu.objbatter.AddComponent<MenuBatter>();
			batter.m_playerBody = new GameObject[0];
			batter.skinrenderer = Skins();
			menu.objPitcher.AddComponent<Animator>();
			MenuPitcher pitcher = menu.objPitcher.AddComponent<MenuPitcher>();
			pitcher.m_playerBody = new GameObject[0];
			pitcher.skinrenderer = Skins();
			menu.objDefender.AddComponent<Animator>();
			menu.objDefender.AddComponent<DefenderCtrl>().skinrenderer = Skins();
			go.SetActive(true);
		}

		static SkinnedMeshRenderer[] Skins()
		{
			SkinnedMeshRenderer[] skins = new SkinnedMeshRenderer[7];
			for (int i = 0; i < skins.Length; i++)
				skins[i] = new GameObject("skin" + i).AddComponent<SkinnedMeshRenderer>();
			return skins;
		}
	}
}
