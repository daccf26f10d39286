using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// The program's start (player/) for the tests: its folders (a temporary data folder), the
	/// device SDKs' stand-ins and its scene table, from which a test builds the roots it runs (all of a scene unless it names
	/// them), and the frame loop.
	/// </summary>
	static partial class Player
	{
		static bool s_bStarted;
		static string[] s_Roots;

		public static void Start()
		{
			if (s_bStarted)
			{
				return;
			}
			s_bStarted = true;
			// (on an empty folder, as a first install: not the prefs and sign-in an earlier run of the same process id left)
			string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
			UnityPlayer.Program.Start(folder);
			Application.SetSceneLoader(name => UnityPlayer.Scenes.Load(name, s_Roots));
			Leave();
		}

		/// <summary>Loads the scene from the table: the named roots, or all of them.</summary>
		public static void LoadScene(string name, params string[] roots)
		{
			s_Roots = roots.Length > 0 ? roots : null;
			Application.LoadLevel(name);
			s_Roots = null;
		}

		/// <summary>Between tests: the first scene loaded with none of its roots (none of its scripts runs), the web requests still out dropped.</summary>
		public static void Leave()
		{
			// (and no reply to a request of the last test lands in the next one)
			WWWNetworkManager.GetInstance().StopAllCoroutines();
			s_Roots = new string[0];
			Application.LoadLevel("Menu_Download");
			s_Roots = null;
		}

		/// <summary>The player signed in on the platform before the login (the top frame reads the user, the friends page its friends).</summary>
		public static void SignIn()
		{
			if (SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo == null)
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetUserInfo(new SeldeTraAccount.SeldeTraAccountUserInfo("slugger", "77", "none", false, "77", "77"));
			// (with its friends, none, as the sign-in hands them over)
			if (SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList == null)
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList(0, 0));
		}

		/// <summary>True while the busy indicator's lock box holds taps off: a web request is out.</summary>
		public static bool Locked
		{
			get { return GameObject.Find("IndcatorLock(Clone)") != null; }
		}

		/// <summary>
		/// Runs frames until no web request is out (its reply in, and handled a frame later), for a few frames on end,
		/// and no lock box holds taps off: a slow reply lands in the step that asked for it, not in the next.
		/// </summary>
		public static bool Answered(float maxSeconds = 10f)
		{
			System.Reflection.FieldInfo inFlight = typeof(WWW).GetField("s_InFlight", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			int nQuiet = 0;
			return RunUntil(() => (nQuiet = (int)inFlight.GetValue(null) == 0 && !Locked ? nQuiet + 1 : 0) > 2, maxSeconds);
		}

		/// <summary>A tap on the object (found by name or path), as its button passes it on.</summary>
		public static void Tap(string path)
		{
			GameObject button = GameObject.Find(path);
			Assert.True(button != null, path + " is not on screen");
			button.SendMessage("OnClick");
		}

		/// <summary>Taps, then runs frames until the request of that path was sent and its reply handled.</summary>
		public static void TapFor(WebServer server, string path, string request)
		{
			int nBefore = server.Requests.Count;
			Tap(path);
			Assert.True(RunUntil(() => System.Linq.Enumerable.Any(System.Linq.Enumerable.Skip(server.Requests, nBefore), r => r.Key == request) && !Locked), request);
			Answered();
			StartupScene.Frames(2);
		}

		/// <summary>Runs the step; an exception the game logged meanwhile (a handler's, a frame's) fails the test.</summary>
		public static void NoExceptions(Action step)
		{
			List<string> errors = new List<string>();
			Application.RegisterLogCallback((condition, stackTrace, type) => {
				if (type == LogType.Exception)
					errors.Add(condition + "\n" + stackTrace);
			});
			try
			{
				step();
			}
			catch (Exception e) when (errors.Count > 0)
			{
				// (a step that stopped short: the exceptions logged before it tell why)
				throw new Exception(e.Message + "\n" + string.Join("\n", errors), e);
			}
			finally
			{
				Application.RegisterLogCallback(null);
			}
			Assert.True(errors.Count == 0, string.Join("\n", errors));
		}

		public static bool RunUntil(Func<bool> condition, float maxSeconds = 10f)
		{
			// (the frames' clock is the game's own, a reply of the server stand-in comes in real time, which a busy
			// machine stretches: while a request is still out when the frames' time is up, its reply is waited for
			// up to as many seconds of real time, then handled)
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			bool bDone = Runner.RunUntil(condition, maxSeconds);
			bool bWaited = false;
			while (!bDone && InFlight > 0 && watch.Elapsed.TotalSeconds < maxSeconds)
			{
				bWaited = true;
				bDone = Runner.RunUntil(condition, 1f);
			}
			if (!bDone && bWaited)
				bDone = Runner.RunUntil(condition, 1f);
			return bDone;
		}

		/// <summary>The web requests still out (their replies not in yet).</summary>
		static int InFlight
		{
			get { return (int)typeof(WWW).GetField("s_InFlight", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null); }
		}
	}
}
