using System;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The home-run derby of an account with league friends: the friend ahead shown and passed.</summary>
	public partial class ModeTests3
	{
		[Fact]
		public void TheDerbyWithLeagueFriendsAheadShowsTheNextFriendAndEndsWithItsResult()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				MenuDirector.GetInstance().m_bTutorial = false;
				Database.GetInstance().DB_Load_DBInfoParameter();
				Database.GetInstance().DB_Load_DBInfoParameter2();
				// The league's friends as a league page leaves them, highest score first, both ahead of the best score.
				var friends = Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList;
				friends.Clear();
				foreach (var row in new[] { Tuple.Create("First", 900), Tuple.Create("Second", 300) })
				{
					Net_Data.stLEAGUE_FRIEND_LIST friend = new Net_Data.stLEAGUE_FRIEND_LIST();
					friend.strName = row.Item1;
					friend.nScore = row.Item2;
					friend.strURL = string.Empty;
					friends.Add(friend);
				}
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnInnerHomerunSingle");
						Assert.True(Player.RunUntil(() => GameObject.Find("HomerunPage(Clone)/btnNext") != null && !Player.Locked, 6f));
						StartupScene.Frames(2);
						Player.Tap("HomerunPage(Clone)/btnNext");
						Player.Tap("HomerunPage(Clone)/btnNext");
						Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Game_HomerunBattle", 6f));
						GameManager.HRBattleManager hr = GameManager.HRBattleManager.GetInstance();
						// The lowest friend still ahead of the best score is the first target.
						Assert.True(Player.RunUntil(() => hr.iJudgment.Sum() > 0, 30f));
						Assert.True(hr.hrNextPlan.goNextPlan.activeSelf);
						Assert.Equal("Second", hr.hrNextPlan.UILabel_NextPlan_Name.text);
						Assert.Equal("300", hr.hrNextPlan.UILabel_NextPlan_Score.text);
						// Home runs tapped as the pitch comes in pass that friend: the panel slides out and in with the next one ahead.
						for (int swing = 0; hr.hrScore.GetNowScore() < 300; swing++)
						{
							Assert.True(swing < 12);
							int judged = hr.iJudgment.Sum();
							Assert.True(Player.RunUntil(() => baseBallManager.CPITCHER().m_bThrowing && baseBallManager.CBALL().m_nState == BALL_TYPE.PITCHING
								&& baseBallManager.CBALL().transform.position.z > 2.5f && baseBallManager.CBALL().transform.position.z < 9f, 30f));
							UnityPlayer.Commands.Run("send GUIManager SwingBtnPress");
							Runner.RunFrames(1);
							UnityPlayer.Commands.Run("send GUIManager SwingBtnRelease");
							Assert.True(Player.RunUntil(() => hr.iJudgment.Sum() > judged, 10f));
						}
						Assert.True(hr.hrScore.GetNowScore() < 900);
						Assert.True(Player.RunUntil(() => hr.hrNextPlan.UILabel_NextPlan_Name.text == "First", 5f));
						Assert.Equal("900", hr.hrNextPlan.UILabel_NextPlan_Score.text);
						Assert.True(hr.hrNextPlan.goNextPlan.activeSelf);
						Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/homerun_end") && Net_Data.GetInstance().m_RecvMsg != string.Empty, 120f));
						StartupScene.Frames(2);
						Assert.NotNull(GameObject.Find("HR_Single_Result/ULgameScore"));
						Player.Tap("HR_Single_Result/btnOk");
						Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu_Main", 6f));
					});
				}
				finally
				{
					Time.timeScale = 1f;
					friends.Clear();
				}
			}
		}
	}
}
