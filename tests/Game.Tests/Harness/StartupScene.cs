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

		/// <summary>
		/// The CDN gateway's config as the downloader hands it on (WebServer's, with the battle/chat
		/// server on the given loopback port and the guest notice switch as given).
		/// </summary>
		public static void SetCdnConfig(string strWebUrl, int nBattlePort, bool bGuestPopup)
		{
			BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData("{\"value\":0,\"cdnInfo\":{\"domain_web\":\"" + strWebUrl + "\",\"domain_web_port\":\"0\","
				+ "\"domain_update\":\"" + strWebUrl + "update\",\"domain_battle\":\"127.0.0.1\",\"domain_battle_port\":\"" + nBattlePort
				+ "\",\"domain_cdn\":\"" + strWebUrl + "cdn/\",\"cdndatarevision\":\"1\",\"recommendpatchversion\":\"0\",\"compulsionpatchversion\":\"0\","
				+ "\"patchpopupmessage\":\"-\",\"couponenable\":\"n\",\"giftitemenable\":\"n\",\"giftsocialpointenable\":\"n\",\"crashreportenable\":\"n\","
				+ "\"guestloginpopupenable\":\"" + (bGuestPopup ? "y" : "n") + "\",\"reviewenable\":\"n\",\"friendinvite\":\"n\"}}");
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
