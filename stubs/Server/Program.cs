// The game server's plain stand-in: starts its servers on loopback and points the client at them.
using System;
using System.IO;
using System.Threading;

namespace Server
{
	/// <summary>
	/// Started with the data folder the player uses: starts the web/CDN server and the battle/chat
	/// server on loopback, writes the QA config (BpQACDNConfig.dat) that points the client at them,
	/// prints the addresses and each request, and serves until the process is stopped.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			string strDataDir = args.Length > 0 ? args[0] : ".";
			Directory.CreateDirectory(strDataDir);

			WebServer web = new WebServer(Path.Combine(AppContext.BaseDirectory, "replies.json"));
			web.Log = Console.WriteLine;
			web.Start();
			// The patch list names every bundle the client loads after the download (Data_Asset's
			// enums), each a file "<name>.asset" the engine stand-in reads as its src/Assets folder.
			System.Collections.Generic.List<string> bundles = new System.Collections.Generic.List<string>();
			foreach (Type type in new[] { typeof(ASSETCOMMON), typeof(ASSETMENU), typeof(ASSETGAME) })
				foreach (string name in Enum.GetNames(type))
					if (name != "MAX")
					{
						bundles.Add("{\"AssetFileName\":\"" + name + ".asset\",\"Version\":1,\"CRC\":0,\"FileSize\":6,\"ListDataNames\":[\"" + name + "\"]}");
						web.Put(web.Revision + "/" + name + ".asset", "bundle");
					}
			web.Put(web.Revision + "/PatchList.json", "{\"Datas\":[" + string.Join(",", bundles) + "]}");
			Battle battle = new Battle();
			battle.Log = Console.WriteLine;
			battle.Start();
			int nBattlePort = battle.Port;

			web.WriteQAConfig(strDataDir, nBattlePort);
			Console.WriteLine("web " + web.Url + ", cdn " + web.CdnUrl + ", battle 127.0.0.1:" + nBattlePort);
			Console.WriteLine("config " + Path.Combine(strDataDir, WebServer.QAConfigFile));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
