using System;
using System.Collections.Generic;
using System.Linq;
using Data_Base;
using Network_Web;
using UnityEngine;

namespace Game.Tests
{
	static partial class Popups
	{
		/// <summary>The Club group's popups, each opened as the game's own button or reply opens it.</summary>
		public static List<Action> Club()
		{
			// (a member row, once the member list's reply has drawn it)
			Func<int, Club_UserInfoList> row = key => {
				Club_UserInfoList found = null;
				Player.RunUntil(() => (found = UnityEngine.Object.FindObjectsOfType<Club_UserInfoList>().FirstOrDefault(r => r.m_nKey == key)) != null);
				return found;
			};
			Func<FriendManagementDriven> friends = () => FriendManagementDriven.GetInstance();
			return new List<Action>
			{
				// The lobby's club button: the account is in a club, the club house opens on its info tab.
				() => { Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_INFO); Player.RunUntil(() => ClubHouseClubInfo.GetInstance() != null); },
				() => ClubHouseClubInfo.GetInstance().clickChangeEmblem(),
				() => ClubHouseClubInfo.GetInstance().clickChangeClubName(),
				() => ClubHouseClubInfo.GetInstance().clickChangeClubNotice(),
				() => ClubHouseClubInfo.GetInstance().clickEditNoticeBtn(),
				() => ClubHouseClubInfo.GetInstance().clickAttendanceBtn(),
				() => ClubHouseClubInfo.GetInstance().clickShowClubLevelUpBtn(),
				() => ClubHouseClubInfo.GetInstance().clickShowClubContributeInfo(),
				() => ClubHouseClubInfo.GetInstance().clickShowDonationStatusInfo(),
				// The donation choice's five picks, each then its donate button.
				() => {
					ClubHouseClubInfo.GetInstance().CallBack_ClubDonatePopup();
					StartupScene.Frames(2);
					ClubContribute_Select select = UnityEngine.Object.FindObjectOfType<ClubContribute_Select>();
					foreach (ClubContribute_SelectItem item in select.m_SelectItem)
					{
						select.CallBack_SelectItem(item.gameObject);
						select.CallBack_Donate();
					}
				},
				// The facility tab's help, then the member tab's rows (the memo, Rival's rank and
				// sending off, closing the club).
				() => { ClubHouse.GetInstance().clickTab("2.Facility"); UnityEngine.Object.FindObjectOfType<ClubHouseFacility>().CallBack_HelpPopup(); },
				() => { ClubHouse.GetInstance().clickTab("1.User"); Player.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Club_UserInfoList>().Length == 2); },
				() => row(0).Callback_MemoChange(),
				() => row(1).CallBack_PositionChange(),
				() => row(1).CallBack_Kick(),
				() => row(0).CallBack_ClubOut(),
				// The closing box's yes: the account is out of the club, the club button opens the
				// club list, its create button and the emblems, a listed club's information.
				() => { row(0).CallBack_ClubOutEvnet(1); Player.RunUntil(() => !PlayerData.GetInstance().getClubManager().getMyClub().bJoin); },
				() => { Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_INFO); Player.RunUntil(() => CreateClubPage.GetInstance() != null); },
				() => { CreateClubPage.GetInstance().CallBack_CreateClub(); UnityEngine.Object.FindObjectOfType<CreateClubPopup>().CallBack_EmblemSelect(); },
				() => { CreateClubPage.GetInstance().CallBack_Reflash(); Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<ClubListItem>() != null); UnityEngine.Object.FindObjectOfType<ClubListItem>().clickShowClubInfo(); },
				// The friends page as the friend list's reply opens it (on the invitation tab), then the
				// stadium's explore (the stadium tab's button asks for the stadiums) and upgrade.
				() => { UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.FRIENDMANAGE); StartupScene.Frames(2); GameObject.Find("0.FriendManagePage/m_TabBtn0").SendMessage("OnClick"); Player.RunUntil(() => Net_FriendManagement.GetInstance().m_stStadiumInfo.listFriendStadiumData.Count > 0); },
				() => friends().StadiumExploreBtn(0),
				() => { friends().StadiumUpBtn(); Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<StadiumUpPopup>() != null); },
			};
		}
	}
}
