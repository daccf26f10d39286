using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Does the Unity player's part for the tests: the folders, the assets the game ships
	/// (src/Assets: Resources and the text tables the editor path loads), a scene loader (the scenes themselves are not written, so a scene load only
	/// changes the loaded level's name), the device SDKs' stand-ins and the frame loop.
	/// </summary>
	static class Player
	{
		static bool s_bStarted;

		public static void Start()
		{
			if (s_bStarted)
			{
				return;
			}
			s_bStarted = true;
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
			Directory.CreateDirectory(dir);
			Application.persistentDataPath = dir;
			Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
			Application.SetSceneLoader(name => { });
			DeviceSDK.Devices.Register(dir);
			LoadScene("Menu_Download");
		}

		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
		}

		/// <summary>
		/// The sound player as the scene holds it, with its effect channel wired (its prefab is art
		/// that is not here).
		/// </summary>
		public static void SoundInScene()
		{
			Sound_Control sound = UnityEngine.Object.FindObjectOfType(typeof(Sound_Control)) as Sound_Control;
			if (sound == null)
			{
				GameObject go = new GameObject("Sound_Control");
				go.AddComponent<AudioSource>();
				sound = go.AddComponent<Sound_Control>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			if (sound.audio_effect == null)
			{
				sound.audio_effect = new AudioSource[] { sound.GetComponent<AudioSource>() };
				sound.Init_Sound();
			}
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
			finally
			{
				Application.RegisterLogCallback(null);
			}
			Assert.True(errors.Count == 0, string.Join("\n", errors));
		}

		public static bool RunUntil(Func<bool> condition, float maxSeconds = 10f)
		{
			return Runner.RunUntil(condition, maxSeconds);
		}
	}
}
