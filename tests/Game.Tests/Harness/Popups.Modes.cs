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
				// The ranking page's return, then the lobby's card battle button: its league check
				// opens the card battle league's ranking page.
				() => RankingPage.GetInstance().CallBackReturn(),
				() => Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.BATTLE_MODE),
			};
		}
	}
}
