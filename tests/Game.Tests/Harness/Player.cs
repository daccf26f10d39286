using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Does the Unity player's part for the tests: the folders, the assets the game ships
	/// (src/Assets: Resources and the text tables the editor path loads), a scene loader (the scenes themselves are not written, so a scene load only
	/// changes the loaded level's name) and the frame loop.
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
			LoadScene("Menu_Download");
		}

		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
		}

		public static bool RunUntil(Func<bool> condition, float maxSeconds = 10f)
		{
			return Runner.RunUntil(condition, maxSeconds);
		}
	}
}
