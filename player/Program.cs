// The Unity player's stand-in: starts the build's first scene and runs frames on the wall clock, taking typed input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

namespace UnityPlayer
{
	public static class Program
	{
		static readonly ConcurrentQueue<string> s_Lines = new ConcurrentQueue<string>();

		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.WriteLine("usage: dotnet run --project player -- DATA_DIR");
				return 1;
			}
			string dataFolder = Path.GetFullPath(args[0]);
			// Without the QA config the download would ask the fixed gateway the code names.
			if (!File.Exists(Path.Combine(dataFolder, "BpQACDNConfig.dat")))
			{
				Console.WriteLine("No BpQACDNConfig.dat in " + dataFolder + ": start the server stand-in on it first.");
				return 1;
			}
			// Every line and exception the game logs goes to standard output.
			Console.SetError(Console.Out);
			Start(dataFolder);

			Thread input = new Thread(ReadInput) { IsBackground = true };
			input.Start();
			Application.LoadLevel("Menu_Download");

			Stopwatch clock = Stopwatch.StartNew();
			double last = 0;
			while (Runner.running)
			{
				string line;
				while (s_Lines.TryDequeue(out line))
					if (!Commands.Run(line)) return 0;
				double now = clock.Elapsed.TotalSeconds;
				Runner.Tick((float)(now - last));
				last = now;
				double frame = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
				int left = (int)((last + frame - clock.Elapsed.TotalSeconds) * 1000);
				if (left > 0) Thread.Sleep(left);
			}
			return 0;
		}

		/// <summary>
		/// The player's folders (persistent data in dataFolder, the shipped src/Assets copied beside
		/// the program), the device SDKs' stand-ins and the scene loader of the table, printing each
		/// load.
		/// </summary>
		public static void Start(string dataFolder)
		{
			Directory.CreateDirectory(dataFolder);
			Application.persistentDataPath = dataFolder;
			Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
			DeviceSDK.Devices.Register(dataFolder);
			Application.SetSceneLoader(name => {
				Console.WriteLine("[scene] " + name);
				Scenes.Load(name);
			});
		}

		static void ReadInput()
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				s_Lines.Enqueue(line);
		}
	}
}
