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
			web.PutBundles();
			Battle battle = new Battle();
			battle.Log = Console.WriteLine;
			battle.Nickname = web.Nickname;
			battle.Start();
			web.Online = battle.Has;
			int nBattlePort = battle.Port;

			web.WriteQAConfig(strDataDir, nBattlePort);
			Console.WriteLine("web " + web.Url + ", cdn " + web.CdnUrl + ", battle 127.0.0.1:" + nBattlePort);
			Console.WriteLine("config " + Path.Combine(strDataDir, WebServer.QAConfigFile));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
