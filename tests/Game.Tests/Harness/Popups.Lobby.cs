using System;
using System.Collections.Generic;
using Network_Web;
using UIManager;
using UnityEngine;

namespace Game.Tests
{
	static partial class Popups
	{
		/// <summary>The Lobby group's popups, each opened as the game's own button or reply opens it.</summary>
		public static List<Action> Lobby()
		{
			QuickMenuPopup quick = null;
			// The quick menu's check-in, then (a frame on, the box up) its yes: the account's day-7
			// attendance has a reward left to choose (the retry box) the first time, the seven-day
			// box after.
			Action attendYes = () => {
				quick.cbAttend();
				StartupScene.Frames(1);
				UnityEngine.Object.FindObjectOfType<AttendanceBox>().SendMessage("YseButton");
			};
			return new List<Action> {
				() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY),
				() => { quick = MainLobbyPage.GetInstance().m_QuickMenuPopup.GetComponent<QuickMenuPopup>(); quick.cbAttend(); },
				attendYes,
				attendYes,
				// The seven-day box's close shows today's reward; the retry as its yes asks for it.
				() => { attendYes(); StartupScene.Frames(1); UnityEngine.Object.FindObjectOfType<SevenDayAttendPopup>().SendMessage("CallBack_Close"); },
				() => Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_ATDSEVENTDAYSRETRY),
				() => Frame_Top.GetInstance().CallBackTeamInfo(),
				() => Frame_Top.GetInstance().SendMessage("CallBack_VIPButton"),
				() => Frame_Top.GetInstance().GradeRewardPopup(),
				() => MainLobbyPage.GetInstance().GradeRewardPopup(),
				() => { Frame_Top.GetInstance().CallBackSetDeck(); UnityEngine.Object.FindObjectOfType<SetdeckInfo>().CallBackPopupBtn(); },
				() => MainLobbyPage.GetInstance().cbInnerPlayerLevelUp(),
				() => MainLobbyPage.GetInstance().CallBack_EventCard_Btn(),
				() => Frame_Top.GetInstance().CallBackMail(),
				// The shop shows the account's shop event; then the quick menu's missions.
				() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY),
				() => MainLobbyPage.GetInstance().CallBackShopBtn(),
				() => ViewManager.GetInstance().ChangeView(eMANU.LOBBY),
				() => MainLobbyPage.GetInstance().m_QuickMenuPopup.GetComponent<QuickMenuPopup>().cbMission(),
			};
		}
	}
}
