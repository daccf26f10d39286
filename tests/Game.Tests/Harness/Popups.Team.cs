using System;
using System.Collections.Generic;
using UIManager;
using UnityEngine;

namespace Game.Tests
{
	static partial class Popups
	{
		/// <summary>The Team group's popups, each opened as the game's own button or reply opens it.</summary>
		public static List<Action> Team()
		{
			return new List<Action> {
				// The team power box (PopupCtrl's button); the mix formulas from the lobby's quick
				// menu, a tap on the list's first card, then on the formula's result card (the card
				// info popup). The team page's own buttons are driven from the player: its models
				// take the match's away team, which other tests leave out of the shipped league.
				() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY),
				() => PopupCtrl.GetInstance().CallBack_TeamPowInfoBox(),
				() => {
					MainLobbyPage.GetInstance().m_QuickMenuPopup.GetComponent<QuickMenuPopup>().cbMixFormula();
					Player.RunUntil(() => GameObject.Find("Mix_formula(Clone)") != null);
				},
				() => {
					GameObject.Find("Mix_formula(Clone)/Mix_formula/reuseGrid/FomulaCardItem_0/0").SendMessage("OnClick");
					ScoutMixEffect.GetInstance().callbackShowPlayerInfo("result_card");
				},
				// The book: its sort button, the year 2014 button, the search, a tap on the list's second card.
				() => ViewManager.GetInstance().ChangeView(eMANU.BOOKPAGE),
				() => {
					GameObject.Find("BookPage(Clone)/0.BookPage/m_BookPage0/btnSort").SendMessage("OnClick");
					GameObject.Find("m_SortPopup/m_AllSortYear/Year01").SendMessage("OnClick");
					GameObject.Find("m_SortPopup/btnSearch").SendMessage("OnClick");
					GameObject.Find("BookPage(Clone)/0.BookPage/m_ScrollAllBook/Grid/clip_0000/1").SendMessage("OnClick");
				},
				// The lobby's set deck button (the team page's information button opens the same
				// popup, whose model there takes the match's away team, left by other tests).
				() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY),
				() => MainLobbyPage.GetInstance().CallBackSetDeck(),
				// The lobby's level-up pick; its first line-up card, then its select button: the enchant popup.
				() => {
					MainLobbyPage.GetInstance().cbInnerPlayerLevelUp();
					StartupScene.Frames(2);
					GameObject.Find("m_StartingPanel0/Grid/StartingSlot(Clone)/0").SendMessage("OnClick");
					((Component)UnityEngine.Object.FindObjectOfType(typeof(SelectPlayerPopup))).SendMessage("CallBack_SelectButton");
				},
			};
		}
	}
}
