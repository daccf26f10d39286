using System;
using System.Collections.Generic;
using Network_Web;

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
				() => SeasonBattleModePage.GetInstance().CallBackFriendMatchBtn(),
				() => SeasonBattleModePage.GetInstance().CallBackLeagueRankBtn(),
				// The ranking page's return, then the home-run battle's league button.
				() => RankingPage.GetInstance().CallBackReturn(),
				MethodsManager.GetInstance().BattleHomerunSelect,
				() => HomerunBattleModePage.GetInstance().CallBackLeagueRankBtn(),
				// The ranking page's return, the lobby, then its card battle button: its league check
				// opens the card battle league's ranking page.
				() => RankingPage.GetInstance().CallBackReturn(),
				() => UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY),
				() => Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.BATTLE_MODE),
				// Its ready button opens the battle menu; the skill tab's button, a tap on a skill not
				// bought yet and the skill button open the skill's buy popup.
				() => RankingPage.GetInstance().CallBackGameReady(),
				() => {
					Menu_BattleVsItem items = Menu_Battle.GetInstance().m_vs_panel.m_vsroom.m_vsitem;
					items.Click_SkillBuy();
					items.GetComponentsInChildren<Menu_BattleSkillItem>()[1].Click_SkillSelect_Btn();
					items.Click_SkillItem();
				},
				// The lobby's challenge button: the reply opens the challenge page, whose star
				// reward notice opens the star reward list.
				() => { Net_Data.GetInstance().m_bMenu_Btn_Flag = true; Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO); },
				() => ChallengeStarRewardNotice.GetInstance().CallBackRewardList(),
			};
		}
	}
}
