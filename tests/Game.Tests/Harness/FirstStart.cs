using System;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// A first start on the server's new account: the title loads the local tables, every tutorial step is to come,
	/// the sign-in answers the title through the delegate the download scene gave it, and no chat manager of an
	/// earlier test is kept. Disposing puts the tutorial back and ends team creation and the chat Menu_Main made.
	/// </summary>
	sealed class FirstStart : IDisposable
	{
		readonly int m_nTutorialSkip = MenuDirector.GetInstance().m_nTutorialSkip;
		readonly bool[] m_Tutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();

		public FirstStart()
		{
			Player.RemoveChat();
			MenuDirector.GetInstance().m_bAutoLogin = false;
			MenuDirector.GetInstance().m_bChallengeMode = false;
			MenuDirector.GetInstance().m_nTutorialSkip = -1;
			Database.GetInstance().m_bDataLoad = false;
			PlayerData.GetInstance().m_bLoad = false;
			Net_Data.GetInstance().m_nServerVersion = 0;
			SeldeTraAccount.SeldeTraAccountListener.GetInstance().SetEventDelegate(Util.Utility.GetInstance().KakaoCallbackDelegate);
			// The text table, as the download loads it, and the tutorial's table read anew on it (an earlier test may
			// have read it before any text was loaded, leaving its popups without their texts).
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			typeof(Util.TutorialMgr).GetField("m_bLoad", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Util.TutorialMgr.GetInstance(), false);
			for (int i = 0; i < Database.GetInstance().m_stTutorial.bTutorialData.Length; i++)
				Database.GetInstance().m_stTutorial.bTutorialData[i] = false;
		}

		/// <summary>
		/// The title: both terms ticked, then the login button; a teamless account's login opens the lobby's stadium
		/// on team creation, where a tap on the first logo picks it (the list centres the middle one when it starts)
		/// and next opens the nickname entry.
		/// </summary>
		public static void ToTheNickname()
		{
			ToTheTitle();
			Xunit.Assert.True(Player.RunUntil(() => GameObject.Find("CreateTeamPage_New/SelectTeamPage") != null));
			StartupScene.Frames(1);
			Player.Tap("SelectTeamPage/Scroll/0");
			Player.Tap("CreateTeamPage_New/Next");
		}

		/// <summary>The title: both terms ticked, then the login button.</summary>
		public static void ToTheTitle()
		{
			Player.LoadScene("Menu_Login");
			StartupScene.Frames(2);
			Player.Tap("Agree0/0");
			Player.Tap("Agree1/1");
			Player.Tap("LoginKr");
		}

		public void Dispose()
		{
			MenuDirector.GetInstance().m_nTutorialSkip = m_nTutorialSkip;
			m_Tutorial.CopyTo(Database.GetInstance().m_stTutorial.bTutorialData, 0);
			Util.TutorialMgr.GetInstance().ClosePop();
			// (and the step the new account's lobby started, the challenge's first, runs no more)
			Util.TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
			MenuDirector.GetInstance().m_bTutorial = false;
			Net_Recv.GetInstance().m_bCreateTeam = false;
			Player.RemoveChat();
		}
	}
}
