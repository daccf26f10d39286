// The engine's stand-in: Application, the running player: its levels, folders, platform and logs.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static readonly string s_Home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-stand-in");
		static string s_PersistentDataPath = Path.Combine(s_Home, "persistent");
		static string s_TemporaryCachePath = Path.Combine(s_Home, "cache");
		static bool s_QuitRequested;

		internal static Action<string> s_SceneLoader;
		internal static LogCallback s_LogCallback;

		// The start registers what builds each level by name.
		public static void SetSceneLoader(Action<string> loader)
		{
			s_SceneLoader = loader;
		}

		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { Scene.RequestLoad(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Scene.RequestLoad(name, operation);
			return operation;
		}

		// A desktop player on the machine it runs on.
		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		// Folders: under ~/.unity-stand-in unless the start sets them.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
			set { s_PersistentDataPath = value; PlayerPrefs.Forget(); }
		}

		public static string temporaryCachePath
		{
			get { Directory.CreateDirectory(s_TemporaryCachePath); return s_TemporaryCachePath; }
			set { s_TemporaryCachePath = value; }
		}

		public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");

		public static int targetFrameRate { get; set; } = -1;

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		// Unhandled and logged messages go to this one handler (null clears it).
		public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }

		// The desktop player hands the address to the system; here it is written to the console.
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }

		// Nothing is drawn, so the captured screen is a black image of the screen's size, written
		// as PNG under persistentDataPath.
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Texture2D screen = new Texture2D(Screen.width, Screen.height);
			Color[] black = new Color[Screen.width * Screen.height];
			for (int i = 0; i < black.Length; i++) black[i] = Color.black;
			screen.SetPixels(black);
			File.WriteAllBytes(path, screen.EncodeToPNG());
		}

		// Quits at the end of the frame: scripts get OnApplicationQuit, PlayerPrefs are saved and
		// the Runner stops ticking.
		public static void Quit()
		{
			s_QuitRequested = true;
			if (!Runner.inFrame) ProcessQuit();
		}

		internal static void ProcessQuit()
		{
			if (!s_QuitRequested || !Runner.running) return;
			foreach (GameObject go in Scene.All())
				if (!go.m_Destroyed) Messages.Send(go, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			Runner.Stop();
		}
	}

	// What LoadLevelAsync returns: done once the level has loaded.
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }

		internal void Complete() { isDone = true; }
	}
}
