// The Unity player's stand-in: the build's scenes, as the table of the root objects and scripts each holds.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityPlayer
{
	/// <summary>
	/// The scenes the code loads by name, each with the fewest root objects its scripts find
	/// (GameObject.Find names, FindObjectOfType, the singletons' GetInstance) and the prefabs it
	/// wires into serialized fields. Fields left unset get the engine's blank wiring.
	/// </summary>
	public static class Scenes
	{
		public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
		{
			{ "Menu_Download", MenuDownload },
			{ "Menu_Login", MenuLogin },
			{ "Menu_Main", MenuMain },
			{ "Menu_Loading", MenuLoading },
			{ "baseballGame", BaseballGame },
			{ "Game_CardBattle", CardBattle },
			{ "Game_HomerunBattle", HomerunBattle },
		};

		static List<GameObject> s_Roots;

		/// <summary>
		/// Builds the scene's roots inactive, then wakes them together, as a level load does
		/// (Awake and OnEnable now, Start in the next frame).
		/// </summary>
		public static void Load(string name)
		{
			Action build;
			if (!Table.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' is not in the scene table.");
				return;
			}
			List<GameObject> roots = s_Roots = new List<GameObject>();
			try
			{
				build();
			}
			finally
			{
				s_Roots = null;
				foreach (GameObject go in roots)
					go.SetActive(true);
			}
		}

		// A root object of the scene, active once the scene is built.
		static GameObject Root(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			s_Roots.Add(go);
			return go;
		}

		static T Root<T>(string name) where T : Component
		{
			return Root(name).AddComponent<T>();
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		static T Child<T>(GameObject parent, string name) where T : Component
		{
			return Child(parent, name).AddComponent<T>();
		}

		// The UI root the screens open under (found by name "Panel").
		static GameObject Panel()
		{
			GameObject panel = Root("Panel");
			panel.AddComponent<UIPanel>();
			return panel;
		}

		/// <summary>A prefab the scene wires into a field (null until its file is there).</summary>
		public static GameObject Prefab(string name)
		{
			return Resources.LoadAssetAtPath("Assets/Prefabs/" + name + ".prefab", typeof(GameObject)) as GameObject;
		}

		// The logo, then the resource download's labels and gauges.
		static void MenuDownload()
		{
			GameObject panel = Panel();
			foreach (string name in new[] { "00_lading_sub", "01_lading_sub", "03_first_text", "20_lading_sub", "21_lading_sub" })
				Child<UILabel>(panel, name);
			foreach (string name in new[] { "10_gauge_per", "11_gauge_per" })
				Child<UIProgressBar>(panel, name);
			Menu_Download menu = Root<Menu_Download>("Menu_Download");
			menu.m_BGFenreto.m_sound = menu.m_BGFenreto.gameObject.AddComponent<AudioSource>();
			Child<UISpriteAnimation>(Child(menu.m_BGFenreto.gameObject, "GameObject"), "logo");
		}

		// The title: the agree page, then the login view wired in (Login_Kakao).
		static void MenuLogin()
		{
			GameObject panel = Panel();
			Login_Title title = Root("Login_Title").AddComponent<AudioSource>().gameObject.AddComponent<Login_Title>();
			title.m_panel = panel.transform;
			title.m_KakaoScript = Prefab("Login_Kakao") ?? title.m_KakaoScript;
			Child<LoginPalge_TitleSetting>(panel, "TitleSetting");
		}

		static void MenuMain()
		{
			Panel();
		}

		static void MenuLoading()
		{
			Panel();
		}

		static void BaseballGame()
		{
			Panel();
		}

		static void CardBattle()
		{
			Panel();
		}

		static void HomerunBattle()
		{
			Panel();
		}
	}
}
