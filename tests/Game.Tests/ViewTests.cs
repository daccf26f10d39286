using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The pages and popups of Menu_Main, opened from their prefabs on the server stand-in's account.</summary>
	public class ViewTests
	{
		[Fact]
		public void ThePagesOpenOnTheRepliesAccountWithoutAnException()
		{
			OpenInTheLobby(() => {
				// (the other pages wait on account data the replies do not hold yet)
				List<Action> opens = new[] { eMANU.LOBBY, eMANU.MAIL, eMANU.MiSSION, eMANU.MODESELECT1, eMANU.SINGLE, eMANU.CHALLENGE, eMANU.CARDMIX, eMANU.TEAM, eMANU.HOMERUN, eMANU.ITEM, eMANU.EQUIT, eMANU.FRIENDMANAGE, eMANU.SHOP, eMANU.BOOKPAGE, eMANU.LOBBY }
					.Select(view => (Action)(() => ViewManager.GetInstance().ChangeView(view))).ToList();
				// Pages that the replies to a pick's request open: the home-run battle (the mode
				// select's pick), the club house (the lobby's club button; the account is in a
				// club), then the club list on the same data.
				opens.Add(MethodsManager.GetInstance().BattleHomerunSelect);
				// The battle modes' select (the lobby's right mode button), its left pick the battle
				// season, first of the battle pages: no opponent known yet.
				opens.Add(() => ViewManager.GetInstance().ChangeView(eMANU.MODESELECT2));
				opens.Add(() => { ModeSelectPage.GetInstance().LeftModeSelect(); Assert.Equal(eMANU.NEW_SEASON_BATTLE, ViewManager.GetInstance().m_eViewMode); });
				opens.Add(() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_INFO));
				opens.Add(() => ViewManager.GetInstance().ChangeView(eMANU.CLUBSYSTEM_));
				// The card battle from the lobby: the items its league check asks for, then the
				// ranking page's ready button (the ranking page is a popup, not opened here).
				opens.Add(() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY));
				opens.Add(() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_BASICINFO));
				opens.Add(() => CB_Util.GetInstance().Set_BattleMenu(false));
				// The mix formulas as the team page's button asks for them.
				opens.Add(() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO));
				// The single season's level pick (normal) creates the season, whose reply opens the
				// single page; then the season's record ranks.
				opens.Add(() => PopupCtrl.GetInstance().CallBackSingleLevelSetting(new GameObject("1")));
				opens.Add(() => ViewManager.GetInstance().ChangeView(eMANU.RECORDRANK));
				return opens;
			});
		}

		[Fact]
		public void ThePopupsOpenOnTheRepliesAccountWithoutAnException()
		{
			OpenInTheLobby(() => Popups.Lobby().Concat(Popups.Shop()).Concat(Popups.Team()).Concat(Popups.Club()).Concat(Popups.Modes()).ToList());
		}

		/// <summary>Logs the server's account in, enters Menu_Main and runs each open, ten frames each, closing the popups after it; no exception may be logged.</summary>
		static void OpenInTheLobby(Func<List<Action>> opens)
		{
			WebServer server = Player.EnterLobby();
			List<string> errors = new List<string>();
			Application.RegisterLogCallback((condition, stackTrace, type) => {
				if (type == LogType.Exception)
					errors.Add(ViewManager.GetInstance().m_eViewMode + ": " + condition + "\n" + stackTrace);
			});
			try
			{
				foreach (Action open in opens())
				{
					open();
					// The reply it asked for (a slow reply would land in the next open).
					Player.Answered();
					StartupScene.Frames(10);
					Util.PopupBox.GetInstance().DeletePopupAll();
				}
			}
			finally
			{
				Application.RegisterLogCallback(null);
				Player.LeaveLobby(server);
			}
			Assert.True(errors.Count == 0, string.Join("\n", errors.Select(e => string.Join("\n", e.Split('\n').Take(3)))));
		}
	}
}
