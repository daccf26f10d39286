// The Unity player's stand-in: the build's scenes, as the table of the root objects and scripts each holds.
using System;
using System.Collections.Generic;
using System.Reflection;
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
			Load(name, null);
		}

		/// <summary>Builds the scene with only the named roots (all when null).</summary>
		public static void Load(string name, string[] roots)
		{
			Action build;
			if (!Table.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' is not in the scene table.");
				return;
			}
			List<GameObject> built = s_Roots = new List<GameObject>();
			try
			{
				build();
			}
			finally
			{
				s_Roots = null;
				foreach (GameObject go in built)
					if (roots == null || Array.IndexOf(roots, go.name) >= 0)
						go.SetActive(true);
					else
						UnityEngine.Object.DestroyImmediate(go);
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

		// A scene button: its tap sends the handler to the target, as the scene's UIButtonMessage does.
		static void Tap(GameObject button, GameObject target, string functionName)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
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

		// The lobby: the top frame, the stadium behind the pages (its 3D rig without meshes), the
		// chat manager and the Panel the pages open under.
		static void MenuMain()
		{
			Panel();
			// The top frame as its prefab wires it (built inactive, it wakes with the scene).
			GameObject top = UnityEngine.Object.Instantiate(Prefab("Frame_Top"));
			top.name = "Frame_Top";
			s_Roots.Add(top);

			GameObject stadium = Root("MainMenu");
			MainMenu menu = stadium.AddComponent<MainMenu>();
			menu.mainCamera = new GameObject[] { Child(stadium, "Camera0"), Child(stadium, "Camera1") };
			foreach (GameObject camera in menu.mainCamera)
				camera.AddComponent<DepthOfField34>();
			Batter(menu.objbatter);
			Pitcher(menu.objPitcher);
			// The versus screens' two batters and two pitchers (the player's, the rival's).
			menu.m_MiddleBatter = new MenuBatter[2];
			menu.m_MiddlePitcher = new MenuPitcher[2];
			for (int i = 0; i < 2; i++)
			{
				menu.m_MiddleBatter[i] = Batter(Child(stadium, "MiddleBatter" + i));
				menu.m_MiddlePitcher[i] = Pitcher(Child(stadium, "MiddlePitcher" + i));
			}
			menu.objDefender.AddComponent<Animator>();
			menu.objDefender.AddComponent<DefenderCtrl>().skinrenderer = Skins(menu.objDefender);
			// The start page the challenge's versus page puts its batter and pitcher under.
			Root("3.StartPage");

			// The chat manager keeps itself across loads (DontDestroyOnLoad): Menu_Main loaded again
			// (after team creation, after a match) finds the one it made first and makes no second.
			if (GameObject.Find("98_Chat_Manager") == null)
				Root("98_Chat_Manager").AddComponent(typeof(MainMenu).Assembly.GetType("Chat_Manager"));
		}

		// The loading page between menus, with its eight pages (m_page_obj by index), each holding
		// the objects and widgets its script finds and its lists (five a list: the card's stats,
		// the event cards).
		static void MenuLoading()
		{
			Panel();
			Menu_Loading loading = Root<Menu_Loading>("Menu_Loading");
			Type[] pages = { typeof(Menu_Loading_Mix), typeof(Menu_Loading_Decklist), typeof(Menu_Loading_Card3), typeof(Menu_Loading_Card),
				typeof(Menu_Loading_Bonus), typeof(Menu_Loading_Imgage), typeof(Menu_Loading_EventCard), typeof(Menu_loading_texture) };
			loading.m_page_obj = new GameObject[pages.Length];
			for (int i = 0; i < pages.Length; i++)
			{
				GameObject page = loading.m_page_obj[i] = Child(loading.gameObject, pages[i].Name);
				foreach (string name in new[] { "21_loading_name", "22_sub_label", "02_level_label" })
					Child<UILabel>(page, name);
				Lists(page.AddComponent(pages[i]), 5);
				page.SetActive(false);
			}
			// The mix's recipe: the result and five material slots.
			GameObject mix = Child(loading.m_page_obj[0], "Mix_formula");
			foreach (string name in new[] { "result_card", "0_Card", "1_Card", "2_Card", "3_Card", "4_Card" })
				Child(mix, name);
			// The set's cards (name, owned mark) and its effects, one line or three.
			foreach (GameObject card in loading.m_page_obj[1].GetComponent<Menu_Loading_Decklist>().m_card_obj)
			{
				Child<UILabel>(card, "00_player_txt");
				Child<UISprite>(card, "01_have_img");
			}
			for (int i = 0; i < 2; i++)
			{
				GameObject list = Child(loading.m_page_obj[1], "0" + i + "_skillList_text");
				for (int s = 0; s < 3; s++)
					Child<UILabel>(list, "0" + s + "_skill_sub");
			}
			for (int i = 0; i < 3; i++)
				Child(loading.m_page_obj[2], i + "_Card");
		}

		// The match: the manager and its screen (GUIManager with the touch UI and the runner
		// board), the camera rig, and the controllers MatchManager reads.
		static void BaseballGame()
		{
			Match();
		}

		// The card battle: the match scene with the simulation's manager; its screen is a prefab
		// it opens under the Panel.
		static void CardBattle()
		{
			Match();
			Root<CB_Manager>("BattleGameManager");
			// The GUI camera the cut-in shakes.
			Root<GuiCameraManager>("GUICamera");
		}

		// The home-run battle: the match scene with the home-run manager and its helpers, and the
		// panel HRBattleOnline_Game's prefab opens under.
		static void HomerunBattle()
		{
			Match();
			GameManager.HRBattleManager hr = Root<GameManager.HRBattleManager>("HRBattleManager");
			// The balance the manager takes from the scene (EnumList.eHR_BALANCE order): a minute's play,
			// the scores by judgment, the critical chance, the fever's fill, the pitch speeds, the straight ball.
			float[] b = hr.HR_Balance;
			b[0] = 60f; b[1] = 100f; b[2] = 70f; b[3] = 50f; b[4] = 100f; b[5] = 1f;
			b[11] = 5f; b[12] = 50f; b[13] = 0.1f;
			b[16] = 10f; b[17] = 7f; b[18] = 5f; b[21] = 1f; b[22] = 1f; b[23] = 1f; b[24] = 1f;
			b[33] = 120f; b[34] = 100f; b[35] = 150f; b[36] = 0.5f; b[41] = 100f;
			List<Component> panels = new List<Component>();
			Panels(hr, panels);
			foreach (Component panel in panels)
				Lists(panel, 10);
			Lists(hr.hrItemSlot.m_Buff, 10);
			ItemSlots(hr.hrItemSlot);
			Child(hr.UIPanel_hrui, "Fever_Hit");
			Child(Child(hr.UIPanel_hrui, "FX_Fever_Start"), "Fx_Fever_Body");
			// The tweens the helpers pop their numbers (the score's plus, the combo's gold) and texts with; the final ball's mark.
			hr.hrEffect.UPText.gameObject.AddComponent<TweenScale>();
			hr.hrEffect.UPText.gameObject.AddComponent<TweenAlpha>();
			hr.hrFinalBall.UILabel_finalBallNum.gameObject.AddComponent<TweenScale>();
			hr.hrScore.Go_GetGold.AddComponent<TweenAlpha>();
			hr.hrScore.UILabel_ScoreView.gameObject.AddComponent<TweenAlpha>();
			Child<UISprite>(hr.hrFinalBall.gameObject, "finalBall");
			// The fever gauge's bonus ball, which network games hide.
			Child(hr.hrPiver.gameObject, "bonus_ball");
			hr.hrCombo.UILabel_ComboNum.gameObject.AddComponent<TweenScale>();
			hr.hrCombo.UISprite_Combo.gameObject.AddComponent<TweenScale>();
			// The next friend's panel, slid in and out by its tween.
			hr.hrNextPlan.goNextPlan.AddComponent<TweenRelativeOffset>();
			Root("Panel_Homerun").AddComponent<UIPanel>();
			// The single derby's result screen (hidden until the end's reply), its button back to the menus.
			GameObject result = UnityEngine.Object.Instantiate(Prefab("HR_Single_Result"));
			result.name = "HR_Single_Result";
			result.transform.parent = hr.UIPanel_hrui.transform;
			result.transform.Find("btnOk").GetComponent<UIButtonMessage>().target = hr.gameObject;
			result.SetActive(false);
			// The rival's stage that an item's view shows (baseBallManager2): the camera filming it into the view's
			// texture (found by name), and the rival's batter on a stage shown only while the view is.
			baseBallManager2 other = Root<baseBallManager2>("baseBallManager2");
			Child<Camera>(other.gameObject, "Other Camera").targetTexture = new RenderTexture();
			other.m_otherStage.SetActive(false);
			UnityEngine.Object.DestroyImmediate(other.m_ScBatter.gameObject);
			GameObject batter = UnityEngine.Object.Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("g_prefabs/Batter_low_ingame01"));
			batter.transform.parent = other.m_otherStage.transform;
			other.m_ScBatter = batter.GetComponent<BatterCtrl>();
		}

		// The battle's item bar: its two slots (a button holding the item's sprite, its name, the get and use
		// effects and the pop tween) and the rival's two.
		static void ItemSlots(HRItemSlot bar)
		{
			const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
			List<HRItemSlot.HRItem>[] items = { new List<HRItemSlot.HRItem>(), new List<HRItemSlot.HRItem>() };
			for (int i = 0; i < 2; i++)
			{
				GameObject slot = Child(bar.gameObject, i.ToString());
				slot.AddComponent<BoxCollider>();
				Tap(slot, bar.gameObject, "ClickItem");
				HRItemSlot.HRItem item = new HRItemSlot.HRItem();
				typeof(HRItemSlot.HRItem).GetField("m_SlotSprite", Private).SetValue(item, slot.AddComponent<UISprite>());
				typeof(HRItemSlot.HRItem).GetField("m_ItemSprite", Private).SetValue(item, Child<UISprite>(slot, "item"));
				items[0].Add(item);
				items[1].Add(new HRItemSlot.HRItem());
			}
			typeof(HRItemSlot).GetField("m_Items", Private).SetValue(bar, items[0]);
			typeof(HRItemSlot).GetField("m_OtherItems", Private).SetValue(bar, items[1]);
			typeof(HRItemSlot).GetField("m_FxGetItems", Private).SetValue(bar, new[] { Child(bar.gameObject, "fx_get0"), Child(bar.gameObject, "fx_get1") });
			typeof(HRItemSlot).GetField("m_FxUseItem", Private).SetValue(bar, new[] { Child(bar.gameObject, "fx_use0"), Child(bar.gameObject, "fx_use1") });
			typeof(HRItemSlot).GetField("m_ItemNames", Private).SetValue(bar, Widgets<UILabel>(bar.gameObject, "name", 2));
			typeof(HRItemSlot).GetField("m_Scales", Private).SetValue(bar, Widgets<TweenScale>(bar.gameObject, "scale", 2));
		}

		static void Match()
		{
			// The screen: GUIManager's panels (its fields, wired blank) with their lists of widgets, and
			// the touch UI the controllers find by name.
			GameObject panel = Panel();
			GUIManager gui = Child<GUIManager>(panel, "GUIManager");
			Child(gui.gameObject, "ScreenAllTouch");
			Child(gui.gameObject, "StrikeZonePoint");
			Child<CB_UiCard>(gui.gameObject, "ui_Cards");
			List<Component> screens = new List<Component> {
				Child<ArsenalInfo>(gui.gameObject, "ui_pitchingArsenal"),
				Child<LocationPointInfo>(gui.gameObject, "ui_selPitchingPoint"),
				Child<UIpitgtageInfo>(gui.gameObject, "ui_pitchingGage"),
				Child<BattingUIInfo>(gui.gameObject, "ui_batting"),
				Child<PowerSwingInfo>(gui.gameObject, "ui_powerSwing") };
			Panels(gui, screens);
			Board(gui.ui_ScBaseInfo);
			// The scoreboard: twelve innings' cells a half, the totals (runs, hits, errors) of each.
			gui.ui_scorebaordInfo.soredboard = Widgets<UILabel>(gui.ui_scorebaordInfo.gameObject, "soredboard", 27);
			gui.ui_scorebaordInfo.resultScore = Widgets<UILabel>(gui.ui_scorebaordInfo.gameObject, "resultScore", 6);
			foreach (Component screen in screens)
			{
				Lists(screen, 10);
				screen.gameObject.AddComponent<UIAnchor>();
			}
			MatchScreen(gui, screens);

			// The camera rig the views move.
			GameObject pivot = Root("Camera_pivot");
			Type cameraType = typeof(GameManager.MatchManager).Assembly.GetType("GameManager.CameraManager");
			Component camera = pivot.AddComponent(cameraType);
			Camera_Requirements requirements = (Camera_Requirements)cameraType.GetField("requirements").GetValue(camera);
			GameObject lens = Child(pivot, "Camera");
			lens.tag = "MainCamera";
			requirements.pivot = pivot.transform;
			requirements.camera = lens.AddComponent<Camera>();
			requirements.offset = lens.transform;
			requirements.shake = lens.transform;
			requirements.offset2 = lens.transform;
			GameObject sub = Root("Camera_Sub");
			sub.AddComponent<Animator>();
			sub.AddComponent<SubCameraManager>();

			// The manager, which loads the players, the stadium and the sky from their prefabs; the
			// catcher's trigger the pitch reaches: a box at the plate that a pitch comes into at its end
			// (z 0.45, as high as aimed) when it is as near as a batter's hit zone reaches (0.46 wide),
			// short of where a hit ball starts (z 0.55) and clear of the ball's place before its first
			// pitch (the origin); the wide ones (a ball or wild pitch 0.6 to 0.7 wide, a dead ball) end
			// as caught balls at their tween's end.
			baseBallManager manager = Root<baseBallManager>("BaseBallManager");
			manager.m_gameObject = new List<GameObject>();
			BoxCollider catcherBox = manager.m_catcherColl.AddComponent<BoxCollider>();
			catcherBox.isTrigger = true;
			catcherBox.center = new Vector3(0f, 0.8f, 0.26f);
			catcherBox.size = new Vector3(1.1f, 2.4f, 0.42f);
			manager.m_catcherColl.AddComponent<CatcherTrigger>();
		}

		// Each panel a manager holds (its script fields), with the panel's own widgets wired (blank).
		static void Panels(Component owner, List<Component> panels)
		{
			foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType))
				{
					if (f.GetValue(owner) != null)
						UnityEngine.Object.DestroyImmediate(((Component)f.GetValue(owner)).gameObject);
					f.SetValue(owner, Child(owner.gameObject, f.Name).AddComponent(f.FieldType));
					panels.Add((Component)f.GetValue(owner));
				}
		}

		// The NGUI parts the match screen's scripts take from their own objects and widgets: anchors
		// and tweens they slide and fade, the animators they play, the buttons they restyle.
		static void MatchScreen(GUIManager gui, List<Component> screens)
		{
			BattingUIInfo batting = (BattingUIInfo)screens[3];
			batting.buntui.gameObject.AddComponent<UIAnchor>();
			Child<UIButton>(batting.gameObject, "levelswing");
			GameObject speed = Child(gui.ui_InMenuinfo.menu[5].gameObject, "speed");
			Child<UISprite>(speed, "Background");
			Child<UILabel>(speed, "Label");
			Child<UISprite>(gui.ui_InMenuinfo.menu[5].gameObject, "Background");
			gui.ui_InMenuinfo.menu[5].gameObject.AddComponent<BoxCollider>();
			// The menu bar's buttons: pause, player change, view, auto, skip to the end, paid auto play.
			Tap(gui.ui_InMenuinfo.menu[0].gameObject, gui.gameObject, "testBtnClick");
			Tap(gui.ui_InMenuinfo.menu[1].gameObject, gui.gameObject, "PlayChnageEvent");
			Tap(gui.ui_InMenuinfo.menu[2].gameObject, gui.gameObject, "CallbackViewChange");
			Tap(gui.ui_InMenuinfo.menu[5].gameObject, gui.ui_InMenuinfo.gameObject, "CallBack_AutoPlayBtn");
			Tap(gui.ui_InMenuinfo.menu[6].gameObject, gui.gameObject, "CallBackDirectEnd");
			Tap(gui.ui_InMenuinfo.menu[7].gameObject, gui.gameObject, "CallBackAutoPlay_Dir");
			gui.ui_InMenuinfo.AutoInfo.AddComponent<TweenAlpha>();
			// The skip's and the paid auto play's notices, their text faded in.
			foreach (GameObject notice in new[] { gui.ui_InMenuinfo.EndDesc, gui.ui_InMenuinfo.EndDesc1, gui.ui_InMenuinfo.AutoPlayDesc1 })
			{
				notice.AddComponent<UILabel>();
				notice.AddComponent<TweenAlpha>();
			}
			gui.ui_matchinfo.lineUpTitle.gameObject.AddComponent<UIAnchor>();
			gui.ui_matchinfo.lineUpTitle.gameObject.AddComponent<TweenRelativeOffset>();
			gui.ui_matchinfo.lineupInfo.gameObject.AddComponent<TweenRelativeOffset>();
			gui.ui_playinfo.batObject.AddComponent<TweenRelativeOffset>();
			gui.ui_playinfo.batObject.AddComponent<UISprite>();
			gui.ui_playinfo.pitObject.AddComponent<TweenRelativeOffset>();
			gui.ui_playinfo.pitObject.AddComponent<UISprite>();
			gui.ui_scorebaordInfo.nextBatBg.gameObject.AddComponent<TweenRelativeOffset>();
			gui.ui_gameinfo.gameObject.AddComponent<Animator>();
			gui.ui_BT_Bar.gameObject.AddComponent<TweenAlpha>();
			gui.ui_WeatherScript2.gameObject.AddComponent<TweenAlpha>();
			foreach (UISprite dot in Concat(gui.ui_gameinfo.strike, gui.ui_gameinfo.ball, gui.ui_gameinfo.outcnt, gui.ui_judgment_script.sprite))
			{
				dot.gameObject.AddComponent<TweenAlpha>();
				dot.gameObject.AddComponent<TweenScale>();
				dot.gameObject.AddComponent<TweenPosition>();
			}
			foreach (GameObject effect in gui.ui_judgment_script.aniEffect)
				effect.AddComponent<TweenPosition>();
			foreach (UILabel score in gui.ui_scorePlus.Team_Score)
				score.gameObject.AddComponent<TweenScale>();
			foreach (GameObject button in ((ArsenalInfo)screens[0]).arsenalBtn)
			{
				button.AddComponent<UISprite>();
				button.AddComponent<TweenPosition>();
			}
			((UIpitgtageInfo)screens[2]).eff.AddComponent<Animator>();
			((PowerSwingInfo)screens[4]).m_focusHit_TouchZone.AddComponent<BoxCollider>();
			// The hit zone's four guide marks and their material, placed and tinted at each batter's ready.
			BallZoneInfo ballZone = gui.s_strikezone.m_BallZone;
			ballZone.guide = new Transform[4];
			for (int i = 0; i < ballZone.guide.Length; i++)
				ballZone.guide[i] = Child(ballZone.gameObject, "guide" + i).transform;
			ballZone.guideMat = new Material((Shader)null);
			gui.m_PvpUserProfile.m_OpponentLiveMark.AddComponent<TweenPosition>();
			gui.ui_MyProfileEmoticon.m_SelectedEmoticon.AddComponent<UISprite>();
			gui.ui_OpponentProfileEmoticon.m_SelectedEmoticon.AddComponent<UISprite>();
		}

		static T[] Widgets<T>(GameObject parent, string name, int count) where T : Component
		{
			T[] list = new T[count];
			for (int i = 0; i < count; i++)
				list[i] = Child<T>(parent, name + i);
			return list;
		}

		static IEnumerable<T> Concat<T>(params T[][] lists)
		{
			foreach (T[] list in lists)
				foreach (T item in list)
					yield return item;
		}

		/// <summary>The runner board's four bases (a runner's mark and its condition).</summary>
		public static ui_ScBaseInfo Board(ui_ScBaseInfo board)
		{
			board.m_Runner_con = new UISprite[4];
			board.m_Runner_mak = new UISprite[4];
			for (int i = 0; i < 4; i++)
			{
				board.m_Runner_con[i] = Child<UISprite>(board.gameObject, "con" + i);
				board.m_Runner_mak[i] = Child<UISprite>(board.gameObject, "mak" + i);
			}
			return board;
		}

		// A lobby character: its animator, its script and its skins, and its collider a tap on
		// the character reaches (its touch's release plays a touch reaction).
		static MenuBatter Batter(GameObject body)
		{
			body.AddComponent<Animator>();
			MenuBatter batter = body.AddComponent<MenuBatter>();
			Touch(body);
			batter.m_playerBody = new GameObject[0];
			batter.skinrenderer = Skins(body);
			// The helmet and bat worn in either hand.
			batter.m_HelmetUse = new GameObject[] { Child(body, "Helmet0"), Child(body, "Helmet1") };
			batter.m_BatUse = new GameObject[] { Child(body, "Bat0"), Child(body, "Bat1") };
			return batter;
		}

		static MenuPitcher Pitcher(GameObject body)
		{
			body.AddComponent<Animator>();
			MenuPitcher pitcher = body.AddComponent<MenuPitcher>();
			Touch(body);
			pitcher.m_playerBody = new GameObject[0];
			pitcher.skinrenderer = Skins(body);
			return pitcher;
		}

		static void Touch(GameObject body)
		{
			body.AddComponent<BoxCollider>();
			body.AddComponent<UIButtonMessage>().functionName = "CallBackTouchBatter2";
		}

		static SkinnedMeshRenderer[] Skins(GameObject body)
		{
			SkinnedMeshRenderer[] skins = new SkinnedMeshRenderer[7];
			for (int i = 0; i < skins.Length; i++)
				skins[i] = Child<SkinnedMeshRenderer>(body, "skin" + i);
			return skins;
		}

		// The scene's lists of objects or widgets (arrays of GameObject or a component), each of
		// the given length, where the object has them unset.
		public static void Lists(Component owner, int count)
		{
			for (Type t = owner.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					Type element = f.FieldType.GetElementType();
					if (!f.FieldType.IsArray || f.GetValue(owner) != null || (element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element)))
						continue;
					Array list = Array.CreateInstance(element, count);
					for (int i = 0; i < count; i++)
					{
						GameObject go = Child(owner.gameObject, f.Name + i);
						list.SetValue(element == typeof(GameObject) ? go : go.AddComponent(element), i);
					}
					f.SetValue(owner, list);
				}
		}
	}
}
