using System;
using System.Collections.Generic;
using Network_Web;
using UIManager;

namespace Game.Tests
{
	static partial class Popups
	{
		/// <summary>The Modes group's popups, each opened as the game's own button or reply opens it.</summary>
		public static List<Action> Modes()
		{
			return new List<Action> {
				// The lobby's VS pick opens the season battle: its friend match button opens the
				// invite popup, its league button the ranking page of the season league.
				MethodsManager.GetInstance().BattleSeasonSelect,
				After(() => SeasonBattleModePage.GetInstance() != null, () => SeasonBattleModePage.GetInstance().CallBackFriendMatchBtn()),
				() => SeasonBattleModePage.GetInstance().CallBackLeagueRankBtn(),
				// The ranking page's return, then the home-run battle's league button.
				() => RankingPage.GetInstance().CallBackReturn(),
				MethodsManager.GetInstance().BattleHomerunSelect,
				After(() => HomerunBattleModePage.GetInstance() != null, () => HomerunBattleModePage.GetInstance().CallBackLeagueRankBtn()),
				// The ranking page's return; the card battle's items (as its league check
				// asks for them) and the ranking page's ready button open the battle menu; the skill
				// tab's button, a tap on a skill not bought yet and the skill button open the skill's
				// buy popup.
				() => RankingPage.GetInstance().CallBackReturn(),
				() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_BASICINFO),
				After(() => Net_Data.GetInstance().m_CBRandomItemList.Count > 0, () => CB_Util.GetInstance().Set_BattleMenu(false)),
				After(() => Menu_Battle.GetInstance() != null && Menu_Battle.GetInstance().m_vs_panel.m_vsroom.m_vsitem.GetComponentsInChildren<Menu_BattleSkillItem>(true).Length > 1, () => {
					Menu_BattleVsItem items = Menu_Battle.GetInstance().m_vs_panel.m_vsroom.m_vsitem;
					items.Click_SkillBuy();
					items.GetComponentsInChildren<Menu_BattleSkillItem>()[1].Click_SkillSelect_Btn();
					items.Click_SkillItem();
				}),
				// The challenge's basic info (as the lobby's challenge button asks for it) and its page:
				// the star reward notice opens the star reward list.
				() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO),
				() => ViewManager.GetInstance().ChangeView(eMANU.CHALLENGE),
				After(() => Challenge_Mode.GetInstance() != null, () => ChallengeStarRewardNotice.GetInstance().CallBackRewardList()),
			};
		}

		/// <summary>The open, once the frames have run until the replies before it have brought up what it taps.</summary>
		static Action After(Func<bool> ready, Action open)
		{
			return () => { Player.RunUntil(ready); open(); };
		}
	}
}
