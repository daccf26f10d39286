using System;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// A scene of the program's table for the start-up tests (the roots named, or all of it).
	/// Disposing leaves the scene.
	/// </summary>
	sealed class StartupScene : IDisposable
	{
		public StartupScene(string name, params string[] roots)
		{
			Player.Start();
			Player.LoadScene(name, roots);
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void Frames(int count)
		{
			int n = 0;
			Player.RunUntil(() => n++ >= count);
		}

		public void Dispose()
		{
			Player.Leave();
		}
	}
}
