using UnityEngine;
using System.Collections.Generic;
using Network_Web;

namespace Util
{
	/// <summary>
	/// Opens, keeps and deletes the popups. Each popup is a prefab from the asset bundles created
	/// under the scene's "Panel"; its root object is named with the popup's key (a number counted
	/// up from 0), which the popups and PopupCtrl read back with int.Parse(name) to close it or to
	/// find the delegate given when it opened. A popup that opens others right after itself can
	/// reach them as key + 1, key + 2.
	/// </summary>
	public partial class PopupBox
	{
		private static PopupBox pInstance = null;

		public static PopupBox GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new PopupBox();
			}
			return pInstance;
		}

		/// <summary>The open popups, oldest first.</summary>
		public List<stPOPUPLIST> m_PopupList = new List<stPOPUPLIST>();
		/// <summary>The open error popups; they are kept apart and closed all together.</summary>
		public List<stPOPUPLIST> m_ErrorPopupList = new List<stPOPUPLIST>();
		/// <summary>The short notices of SetNoticeBox, which close themselves when their tween ends.</summary>
		private List<stPOPUPLIST> m_NoticePopupList = new List<stPOPUPLIST>();

		private int m_nNextKey = 0;

		/// <summary>The key of the PvP rematch popup CNetReceive opened, or -1.</summary>
		public int PvPInvitePopupKey = -1;
		/// <summary>1 once the server accepted a PvP invite, -1 when cleared.</summary>
		public int m_nPvPInviteIndicator = -1;
		/// <summary>The price type (0 team money, 1 cash, ...) the shop passes to its buy popup.</summary>
		public int m_nShopPriceType = 0;

		/// <summary>The set-deck popup: the item each list scrolls to (-1 none) and the items chosen.</summary>
		public int[] m_nCheckIdx = new int[] { -1, -1 };
		public int[] m_nCheckIdx2 = new int[] { 0, 0 };
		/// <summary>The item counts of the set-deck popup's lists.</summary>
		public int m_nSetDeckCount1 = 0;
		public int m_nSetDeckCount2 = 0;
		public int m_nSetDeckCount3 = 0;

		private const string MENU_POPUP = "m_popup/";
		private const string COMMON_POPUP = "c_popup/";

		//---------------------------------------------------------------
		// Keys and lists

		/// <summary>
		/// Creates strPath + strPrefab under "Panel", named with a new key, and records it in list
		/// with pEvent. Returns null (and records nothing) when the bundles hold no such prefab.
		/// </summary>
		private GameObject CreatePopup(List<stPOPUPLIST> list, string strPath, string strPrefab, PopupCtrl.SelectIconDelegate pEvent)
		{
			int nKey = m_nNextKey;
			GameObject popupObject = ObjectTools.CreatePrefabs_AssetBundle("Panel", strPath, strPrefab, nKey.ToString());
			if (popupObject == null)
			{
				return null;
			}
			m_nNextKey++;

			stPOPUPLIST stPopup = new stPOPUPLIST();
			stPopup.nKey = nKey;
			stPopup.pObject = popupObject;
			stPopup.pEvent = pEvent;
			list.Add(stPopup);
			return popupObject;
		}

		/// <summary>Creates the popup and returns its script T, or null when the prefab is missing.</summary>
		private T CreatePopup<T>(string strPath, string strPrefab, PopupCtrl.SelectIconDelegate pEvent) where T : Component
		{
			GameObject popupObject = CreatePopup(m_PopupList, strPath, strPrefab, pEvent);
			if (popupObject == null)
			{
				return null;
			}
			return popupObject.GetComponent<T>();
		}

		private static int KeyOf(GameObject popupObject)
		{
			return (popupObject == null) ? -1 : int.Parse(popupObject.name);
		}

		private static PopupCtrl.SelectIconDelegate FindEvent(List<stPOPUPLIST> list, int nKey)
		{
			foreach (stPOPUPLIST stPopup in list)
			{
				if (stPopup.nKey == nKey)
				{
					return stPopup.pEvent;
				}
			}
			return null;
		}

		private static void DeleteAll(List<stPOPUPLIST> list)
		{
			foreach (stPOPUPLIST stPopup in list)
			{
				if (stPopup.pObject != null)
				{
					Object.Destroy(stPopup.pObject);
				}
			}
			list.Clear();
		}

		/// <summary>The delegate the popup nKey was opened with, or null.</summary>
		public PopupCtrl.SelectIconDelegate GetPopupEvent(int nKey)
		{
			return FindEvent(m_PopupList, nKey);
		}

		/// <summary>The delegate the error popup nKey was opened with, or null.</summary>
		public PopupCtrl.SelectIconDelegate GetErrorPopupEvent(int nKey)
		{
			return FindEvent(m_ErrorPopupList, nKey);
		}

		/// <summary>Closes the popup nKey; a key that is not open is ignored.</summary>
		public void DeletePopup(int nKey)
		{
			for (int i = 0; i < m_PopupList.Count; i++)
			{
				if (m_PopupList[i].nKey == nKey)
				{
					if (m_PopupList[i].pObject != null)
					{
						Object.Destroy(m_PopupList[i].pObject);
					}
					m_PopupList.RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>Closes every popup (not the error popups or the notices).</summary>
		public void DeletePopupAll()
		{
			DeleteAll(m_PopupList);
		}

		public void DeleteErrorPopupAll()
		{
			DeleteAll(m_ErrorPopupList);
		}

		public void DeleteSetNoticePopupAll()
		{
			DeleteAll(m_NoticePopupList);
		}

		/// <summary>True while any popup is open.</summary>
		public bool IsPopupVisible()
		{
			return m_PopupList.Count > 0;
		}

		/// <summary>Closes the PvP rematch popup if it is still open and forgets its key.</summary>
		public void InitPvPInvitePopupKey()
		{
			if (PvPInvitePopupKey >= 0)
			{
				DeletePopup(PvPInvitePopupKey);
			}
			PvPInvitePopupKey = -1;
		}

		//---------------------------------------------------------------
		// The message popups, filled here: title "TitleName", text "Desc", one icon object per
		// icon kind, the buttons "btn_ok", "btn_yes", "btn_no", "btn_direct", "btn_close" (their
		// clicks go to PopupCtrl, which finds the delegate by the popup's key) and the price
		// button "btn_price" with its label "Price".

		private static void SetText(GameObject popup, string strChild, string strText)
		{
			UILabel label = ObjectTools.findChild<UILabel>(popup, strChild);
			if (label != null)
			{
				label.text = strText;
			}
		}

		private static void SetSprite(GameObject popup, string strChild, string strSprite)
		{
			GameObject child = ObjectTools.findChild(popup, strChild);
			if (child == null)
			{
				return;
			}
			child.SetActive(!string.IsNullOrEmpty(strSprite));
			UISprite sprite = child.GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(strSprite))
			{
				sprite.spriteName = strSprite;
			}
		}

		/// <summary>Shows exactly the named buttons of the popup and hides the others.</summary>
		private static void ShowButtons(GameObject popup, params string[] strButtons)
		{
			string[] strAll = { "btn_ok", "btn_yes", "btn_no", "btn_direct", "btn_close", "btn_price" };
			foreach (string strName in strAll)
			{
				GameObject button = ObjectTools.findChild(popup, strName);
				if (button != null)
				{
					button.SetActive(System.Array.IndexOf(strButtons, strName) >= 0);
				}
			}
		}

		/// <summary>
		/// The buttons of a price: below 0 a yes/no question, 0 a plain OK, above 0 a buy button
		/// showing the price, with the currency icon of nPriceType ("Price_Icon0", "Price_Icon1",
		/// ...) and a no button.
		/// </summary>
		private static void SetPriceButtons(GameObject popup, int nPrice, int nPriceType)
		{
			if (nPrice < 0)
			{
				ShowButtons(popup, "btn_yes", "btn_no");
			}
			else if (nPrice == 0)
			{
				ShowButtons(popup, "btn_ok");
			}
			else
			{
				ShowButtons(popup, "btn_price", "btn_no");
				SetText(popup, "Price", nPrice.ToString());
				for (int i = 0; ; i++)
				{
					GameObject icon = ObjectTools.findChild(popup, "Price_Icon" + i);
					if (icon == null)
					{
						break;
					}
					icon.SetActive(i == nPriceType);
				}
			}
		}

		/// <summary>
		/// The common message popup: title, text, icon sprite, an optional mark sprite (such as
		/// "common2_max_level"; empty for none) and the buttons that nPrice asks for (see
		/// SetPriceButtons; -1000 is the usual yes/no question). pEvent gets 1 for yes/ok and 0
		/// for no/close. bNoClose hides the close button; bCaution shows the caution frame
		/// ("Caution"). nPosX and nPosY move the popup from where its prefab puts it.
		/// </summary>
		public void SetPopupBox_TypeA(string strTitle, string strDesc, string strIcon, string strMark = "", PopupCtrl.SelectIconDelegate pEvent = null, int nPrice = 0, int nPriceType = 0, bool bNoClose = false, bool bCaution = false, int nPosX = 0, int nPosY = 0)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "PopupBox_TypeA", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetSprite(popup, "Icon", strIcon);
			SetSprite(popup, "Mark", strMark);
			SetPriceButtons(popup, nPrice, nPriceType);

			GameObject close = ObjectTools.findChild(popup, "btn_close");
			if (close != null)
			{
				close.SetActive(!bNoClose);
			}
			GameObject caution = ObjectTools.findChild(popup, "Caution");
			if (caution != null)
			{
				caution.SetActive(bCaution);
			}
			popup.transform.localPosition += new Vector3(nPosX, nPosY, 0);
		}

		/// <summary>
		/// The message popup laid out by kind: eType picks the buttons, eIcon the icon object
		/// ("Icon_" + the kind's name), eSub the sub frame ("Sub_" + its name). nTexSize, when not
		/// -1, sizes the icon; nDepth (when above 0) is the popup panel's depth and nPosZ its z, so
		/// it can sit over the other popups. strButtons holds text keys for the shown buttons, in
		/// order.
		/// </summary>
		public void SetPopupBox_TypeFree(EnumList.eP_F eType, EnumList.eP_F_SUB eSub, EnumList.eP_F_ICON eIcon, string strTitle, string strDesc, PopupCtrl.SelectIconDelegate pEvent = null, int nTexSize = -1, int nDepth = 0, int nPosZ = 0, string[] strButtons = null)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "PopupBox_TypeFree", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);

			foreach (EnumList.eP_F_ICON eKind in System.Enum.GetValues(typeof(EnumList.eP_F_ICON)))
			{
				GameObject icon = ObjectTools.findChild(popup, "Icon_" + eKind);
				if (icon == null)
				{
					continue;
				}
				icon.SetActive(eKind == eIcon);
				UIWidget widget = icon.GetComponent<UIWidget>();
				if (eKind == eIcon && nTexSize != -1 && widget != null)
				{
					widget.width = nTexSize;
					widget.height = nTexSize;
				}
			}
			foreach (EnumList.eP_F_SUB eKind in System.Enum.GetValues(typeof(EnumList.eP_F_SUB)))
			{
				GameObject sub = ObjectTools.findChild(popup, "Sub_" + eKind);
				if (sub != null)
				{
					sub.SetActive(eKind == eSub);
				}
			}

			string[] strShown;
			switch (eType)
			{
			case EnumList.eP_F.YES_NO:				strShown = new string[] { "btn_yes", "btn_no" }; break;
			case EnumList.eP_F.YES_DIRECT:			strShown = new string[] { "btn_yes", "btn_direct" }; break;
			case EnumList.eP_F.YES_CLOSE:			strShown = new string[] { "btn_yes", "btn_close" }; break;
			case EnumList.eP_F.YES_NO_CLOSE:		strShown = new string[] { "btn_yes", "btn_no", "btn_close" }; break;
			case EnumList.eP_F.YSE_DIRECT_CLOSE:	strShown = new string[] { "btn_yes", "btn_direct", "btn_close" }; break;
			default:								strShown = new string[] { "btn_yes" }; break;
			}
			ShowButtons(popup, strShown);

			if (strButtons != null)
			{
				for (int i = 0; i < strButtons.Length && i < strShown.Length; i++)
				{
					GameObject button = ObjectTools.findChild(popup, strShown[i]);
					UILabel label = (button != null) ? button.GetComponentInChildren<UILabel>() : null;
					if (label != null)
					{
						label.text = BpTextResourceManager.GetInstance().GetStringWithKey(strButtons[i]);
					}
				}
			}

			if (nDepth > 0)
			{
				UIPanel panel = popup.GetComponent<UIPanel>();
				if (panel != null)
				{
					panel.depth = nDepth;
				}
			}
			if (nPosZ != 0)
			{
				Vector3 vPos = popup.transform.localPosition;
				popup.transform.localPosition = new Vector3(vPos.x, vPos.y, nPosZ);
			}
		}

		/// <summary>
		/// An error message with one button; it goes in the error list, and either button closes
		/// every error popup (PopupCtrl.CallBackErrorYes / CallBackErrorClose).
		/// </summary>
		public void SetPopupBox_Error(string strTitle, string strDesc, PopupCtrl.SelectIconDelegate pEvent = null)
		{
			GameObject popup = CreatePopup(m_ErrorPopupList, COMMON_POPUP, "PopupBox_Error", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
		}

		/// <summary>A warning with yes and no; pEvent gets 1 for yes and 0 for no.</summary>
		public void SetPopupBox_TypeWarning(string strTitle, string strDesc, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "PopupBox_TypeWarning", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			ShowButtons(popup, "btn_yes", "btn_no");
		}

		/// <summary>The popup that slides up over a match or the menu (PopupBox_TextUp); returns its key.</summary>
		public int SetPopupBox_TextUp(ePopup_TextUp eState, string strTitle, string strDesc)
		{
			PopupBox_TextUp popup = CreatePopup<PopupBox_TextUp>(COMMON_POPUP, "PopupBox_TextUp", null);
			if (popup == null)
			{
				return -1;
			}
			popup.TextUpPopup_Setting(eState, strTitle, strDesc);
			return KeyOf(popup.gameObject);
		}

		/// <summary>A short notice over the screen; it closes itself when its tween ends.</summary>
		public void SetNoticeBox(string strDesc)
		{
			GameObject popupObject = CreatePopup(m_NoticePopupList, COMMON_POPUP, "NoticePopup", null);
			if (popupObject == null)
			{
				return;
			}
			NoticePopup popup = popupObject.GetComponent<NoticePopup>();
			if (popup != null)
			{
				popup.Init(strDesc);
			}
		}

		//---------------------------------------------------------------
		// The popups with a class of their own: each is the prefab named after its class, and the
		// class sets itself up (its Start reads the key from its name) or takes the caller's
		// arguments through its own Init.

		public void SetPopupBox_VIP(EnumList.eVIP_POPUPBOX_TYPE eType, bool bSuccess = true)
		{
			PopupBox_VIP popup = CreatePopup<PopupBox_VIP>(MENU_POPUP, "PopupBox_VIP", null);
			if (popup != null)
			{
				popup.Init_VipData(eType, bSuccess);
			}
		}

		public void SetAttendanceBox()
		{
			CreatePopup<AttendanceBox>(MENU_POPUP, "AttendanceBox", null);
		}

		public void SetSevenDayAttendBox()
		{
			CreatePopup<SevenDayAttendPopup>(MENU_POPUP, "SevenDayAttendPopup", null);
		}

		public void SetAttendanceRetryBox()
		{
			CreatePopup<AttendRetryPopup>(MENU_POPUP, "AttendRetryPopup", null);
		}

		public void SetBoastPopup()
		{
			BoastPopup popup = CreatePopup<BoastPopup>(MENU_POPUP, "BoastPopup", null);
			if (popup != null)
			{
				popup.Init();
			}
		}

		public void SetCreateNickNamePopup()
		{
			CreateNickNamePopup popup = CreatePopup<CreateNickNamePopup>(MENU_POPUP, "CreateNickNamePopup", null);
			if (popup != null)
			{
				popup.Init();
			}
		}

		public void SetChallengeStarRewardListBox()
		{
			ChallengeStarRewardList popup = CreatePopup<ChallengeStarRewardList>(MENU_POPUP, "ChallengeStarRewardList", null);
			if (popup != null)
			{
				popup.Init();
			}
		}

		/// <summary>The sell popup for the inventory item shown by objItem.</summary>
		public void SetHaveItemSellBox(GameObject objItem)
		{
			HaveItemSellPopup popup = CreatePopup<HaveItemSellPopup>(MENU_POPUP, "HaveItemSellPopup", null);
			if (popup != null)
			{
				popup.Init(objItem);
			}
		}

		/// <summary>The training popup of home-run batter stat nIcon (1-4) at level nLevel.</summary>
		public void SetHomerunUpBox(int nIcon, int nLevel)
		{
			HomerunUpPopup popup = CreatePopup<HomerunUpPopup>(MENU_POPUP, "HomerunUpPopup", null);
			if (popup != null)
			{
				popup.InitHomerunUp(nIcon, nLevel);
			}
		}

		/// <summary>The level-up reward popup for nLevel: the user grade when bUser, else the honour grade.</summary>
		public void SetUserUpgradeBox(int nLevel, bool bUser)
		{
			User_UpGradePopup popup = CreatePopup<User_UpGradePopup>(MENU_POPUP, "User_UpGradePopup", null);
			if (popup == null)
			{
				return;
			}
			if (bUser)
			{
				popup.InitUpGradeBox(nLevel);
			}
			else
			{
				popup.InitHonorUpGradeBox(nLevel);
			}
		}

		/// <summary>The grade reward lists, opened on the user tab when bUserTab, else on the honour tab.</summary>
		public void SetUserGradeRewardBox(bool bUserTab)
		{
			User_GradeRewardPopup popup = CreatePopup<User_GradeRewardPopup>(MENU_POPUP, "User_GradeRewardPopup", null);
			if (popup == null)
			{
				return;
			}
			if (bUserTab)
			{
				popup.CallBack_UserTab();
			}
			else
			{
				popup.CallBack_HonorTab();
			}
		}

		/// <summary>
		/// An event notice; its key is kept in Net_Data.m_nEventBoxKey so the cash link can close
		/// it, and m_OpenEventPopup tells the lobby's popup chain to wait for it. bShowTodayStop
		/// shows the "not again today" check.
		/// </summary>
		public void SetEventBox(Net_Data.stEVENT_DATA stEvent, bool bShowTodayStop)
		{
			EventPopup popup = CreatePopup<EventPopup>(MENU_POPUP, "EventPopup", null);
			if (popup == null)
			{
				return;
			}
			Net_Data.GetInstance().m_OpenEventPopup = true;
			Net_Data.GetInstance().m_nEventBoxKey = KeyOf(popup.gameObject);
			popup.Init_EventType(stEvent, bShowTodayStop);
		}

		/// <summary>The invitation results (INVITATION_REWARD.SEND) or the social send summary (SOCIAL).</summary>
		public void SetInvitationRewardBox(int nType)
		{
			InvitationRewadPopup popup = CreatePopup<InvitationRewadPopup>(MENU_POPUP, "InvitationRewardpopup", null);
			if (popup == null)
			{
				return;
			}
			if (nType == (int)EnumList.INVITATION_REWARD.SOCIAL)
			{
				popup.InitSocialSend();
			}
			else
			{
				popup.InitInvitation();
			}
		}

		/// <summary>The notice of tutorial step nType (see TutorialNoticePopup.Typeindex).</summary>
		public void SetTutorialNoticeBox(int nType)
		{
			TutorialNoticePopup popup = CreatePopup<TutorialNoticePopup>(MENU_POPUP, "TutorialNoticePopup", null);
			if (popup != null)
			{
				popup.Typeindex(nType);
			}
		}

		public void SetTeamInfoBox()
		{
			TeamInfoPopup popup = CreatePopup<TeamInfoPopup>(MENU_POPUP, "TeamInfoPopup", null);
			if (popup != null)
			{
				popup.Init_Diagram();
			}
		}

		public void SetTeamPowInfoBox()
		{
			CreatePopup<TeamPowInfoBox>(MENU_POPUP, "TeamPowInfoBox", null);
		}

		public void SetTodayPlayerBox()
		{
			CreatePopup<TodayScoutPopup>(MENU_POPUP, "TodayScoutPopup", null);
		}

		public void SetSelectPlayerBox()
		{
			CreatePopup<SelectPlayerPopup>(MENU_POPUP, "SelectPlayerPopup", null);
		}

		public void SetGradeUpRetryBox()
		{
			CreatePopup<GradeUpRetryPopup>(MENU_POPUP, "GradeUpRetryPopup", null);
		}

		public void SetGoldenGloveBox()
		{
			CreatePopup<GoldenGlovePopup>(MENU_POPUP, "GoldenGlovePopup", null);
		}

		/// <summary>The stadium upgrade; pEvent gets 1 when the player confirms.</summary>
		public void SetStadiumUpBox(PopupCtrl.SelectIconDelegate pEvent)
		{
			CreatePopup<StadiumUpPopup>(MENU_POPUP, "StadiumUpPopup", pEvent);
		}

		public void SetSetDeckSearch()
		{
			CreatePopup<SetdeckSearch>(MENU_POPUP, "SetdeckSearch", null);
		}

		public void SetOptionBox()
		{
			CreatePopup<OptionPage_New>(MENU_POPUP, "OptionPage_New", null);
		}

		/// <summary>The mail box; its script is on the child "0.MailPage", which reads the key from this root's name.</summary>
		public void SetMailBox()
		{
			CreatePopup(m_PopupList, MENU_POPUP, "MailPage", null);
		}

		public void SetCustomPopup()
		{
			CreatePopup<CustomPoup>(MENU_POPUP, "CustomPoup", null);
		}

		public void SetAutoLineUp()
		{
			CreatePopup<AutoLineUpPopup>(MENU_POPUP, "AutoLineUpPopup", null);
		}

		/// <summary>The nickname entry; pEvent (may be null) gets the answer.</summary>
		public void SetNicNameChangeBox(PopupCtrl.SelectIconDelegate pEvent)
		{
			CreatePopup<NicNameChange>(MENU_POPUP, "NicNameChange", pEvent);
		}

		/// <summary>The real-team change; pEvent (may be null) gets the answer.</summary>
		public void SetTeamChangeBox(PopupCtrl.SelectIconDelegate pEvent)
		{
			CreatePopup<TeamChangePopup>(MENU_POPUP, "TeamChangePopup", pEvent);
		}

		/// <summary>The card enchant popup, on the data the caller put in Card_Utill.m_stEnchantData.</summary>
		public void SetUpgradeBox()
		{
			CreatePopup<CardEnchantPopup>(MENU_POPUP, "CardEnchantPopup", null);
		}

		//---------------------------------------------------------------
		// Clubs

		public void SetClubCreatePopup()
		{
			CreatePopup<CreateClubPopup>(MENU_POPUP, "CreateClubPopup", null);
		}

		/// <summary>The emblem list, for creating a club (the choice goes to pSelect) or for the club house.</summary>
		public void SetClubSelectEmblemPopup(ClubEmblemSelect.CLUB_TYPE eType, ClubEmblemSelect.CreateSelect pSelect)
		{
			ClubEmblemSelect popup = CreatePopup<ClubEmblemSelect>(MENU_POPUP, "ClubEmblemSelect", null);
			if (popup == null)
			{
				return;
			}
			popup.InitSetType(eType);
			if (pSelect != null)
			{
				popup.InitSetCreateDelegate(pSelect);
			}
		}

		/// <summary>The memo editor for the member ClubManager.Select points at.</summary>
		public void SetClubEditMemoWindow()
		{
			CreatePopup<ClubMemoEditorPopup>(MENU_POPUP, "ClubMemoEditorPopup", null);
		}

		/// <summary>The notice editor, filled with the club's notice as it is now.</summary>
		public void SetClubEditNoticeWindow()
		{
			OpenEditClubNotice(Data_Base.PlayerData.GetInstance().getClubManager().getMyClub().notice);
		}

		public void OpenEditClubNotice(string strNotice)
		{
			ClubPopupEditClubNotice popup = CreatePopup<ClubPopupEditClubNotice>(MENU_POPUP, "ClubPopupEditClubNotice", null);
			if (popup != null)
			{
				popup.InitPopup(strNotice);
			}
		}

		/// <summary>The club rename, costing nMoneyValue of currency nMoneyType.</summary>
		public void OpenEditClubName(int nMoneyType, int nMoneyValue)
		{
			ClubPopupEditClubName popup = CreatePopup<ClubPopupEditClubName>(MENU_POPUP, "ClubPopupEditClubName", null);
			if (popup != null)
			{
				popup.InitPopup(nMoneyType, nMoneyValue);
			}
		}

		/// <summary>The level-up tables: 1 the club levels, 2 the club-house facilities (read by ClubLevelUpInfo.Start).</summary>
		public void OpenClubLevelUpInfo(int nType)
		{
			Net_Data.GetInstance().initRewardPopupType = nType;
			CreatePopup<ClubLevelUpInfo>(MENU_POPUP, "ClubLevelUpInfo", null);
		}

		public void OpenClubContributeInfo()
		{
			CreatePopup<ClubPopupContributeInfo>(MENU_POPUP, "ClubPopupContributeInfo", null);
		}

		public void OpenDonationInfoWindow()
		{
			CreatePopup<ClubContributeInfo>(MENU_POPUP, "ClubContributeInfo", null);
		}

		/// <summary>The member-rank setting for the member ClubManager.Select points at.</summary>
		public void setPopupClubChangeMemberMode()
		{
			CreatePopup<ClubChangeMemberModePopup>(MENU_POPUP, "ClubChangeMemberModePopup", null);
		}

		/// <summary>The choice of what to donate.</summary>
		public void SetPopupClubDonate()
		{
			CreatePopup<ClubContribute_Select>(MENU_POPUP, "ClubContribute_Select", null);
		}

		/// <summary>Donating cards: 0 equipment, 1 players.</summary>
		public void SetPopupClubDonate_Card(int nType)
		{
			if (nType == 0)
			{
				Popup_ClubEquipDonation popup = CreatePopup<Popup_ClubEquipDonation>(MENU_POPUP, "Popup_ClubEquipDonation", null);
				if (popup != null)
				{
					popup.CallBack_BatterTab();
				}
			}
			else
			{
				Popup_ClubCardDonation popup = CreatePopup<Popup_ClubCardDonation>(MENU_POPUP, "Popup_ClubCardDonation", null);
				if (popup != null)
				{
					popup.Init();
				}
			}
		}

		/// <summary>Donating an amount: 0 batting items, 1 social points, 2 gold.</summary>
		public void SetPopupClubDonate_Item(int nType)
		{
			ClubPopupDonateItem popup = CreatePopup<ClubPopupDonateItem>(MENU_POPUP, "ClubPopupDonateItem", null);
			if (popup != null)
			{
				popup.SetDonateType(nType);
			}
		}

		//---------------------------------------------------------------
		// More popups with a class of their own

		private int m_nChallengePopupKey = -1;

		/// <summary>
		/// The challenge mission board over a paused match: bShow opens it (bSound plays its
		/// opening sound), false closes the one opened before.
		/// </summary>
		public void SetChallengePopup1(bool bShow, bool bSound)
		{
			DeletePopup(m_nChallengePopupKey);
			m_nChallengePopupKey = -1;
			if (!bShow)
			{
				return;
			}
			ChallengePopup popup = CreatePopup<ChallengePopup>(MENU_POPUP, "ChallengePopup", null);
			if (popup != null)
			{
				m_nChallengePopupKey = KeyOf(popup.gameObject);
				popup.InitPopupData(bSound);
			}
		}

		/// <summary>The challenge result after a match (bShow), or closes it.</summary>
		public void SetChallengePopup_Result(bool bShow)
		{
			DeletePopup(m_nChallengePopupKey);
			m_nChallengePopupKey = -1;
			if (!bShow)
			{
				return;
			}
			ChallengePopup popup = CreatePopup<ChallengePopup>(MENU_POPUP, "ChallengePopup", null);
			if (popup != null)
			{
				m_nChallengePopupKey = KeyOf(popup.gameObject);
				popup.InitPopupResultData();
			}
		}

		/// <summary>The boast to friends after a match.</summary>
		public void SetBoastFriendPopup()
		{
			BoastFriendPopup popup = CreatePopup<BoastFriendPopup>(MENU_POPUP, "BoastFriendPopup", null);
			if (popup != null)
			{
				popup.InitBoast();
			}
		}

		/// <summary>The custom gear choice: 0 without, 1 with a choice of part.</summary>
		public void SetCustomEquip(int nType)
		{
			EquipCustom popup = CreatePopup<EquipCustom>(MENU_POPUP, "EquipCustom", null);
			if (popup != null && nType == 1)
			{
				popup.SetPartType();
			}
		}

		/// <summary>The summary of a social-point send to all friends.</summary>
		public void SetSendPointRewardBox()
		{
			InvitationRewadPopup popup = CreatePopup<InvitationRewadPopup>(MENU_POPUP, "InvitationRewardpopup", null);
			if (popup != null)
			{
				popup.InitAllPoint();
			}
		}

		/// <summary>
		/// The league ranking and reward page. It is not a keyed popup: it keeps the name Unity
		/// gives a copy ("RankingPage(Clone)"), by which the replies and MainMenu find and remove
		/// it, and one is made only when none is open.
		/// </summary>
		public void SetRankingPopup()
		{
			if (GameObject.Find("RankingPage(Clone)") != null)
			{
				return;
			}
			GameObject prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(MENU_POPUP + "RankingPage");
			if (prefab == null)
			{
				return;
			}
			GameObject rankingPage = Object.Instantiate(prefab);
			GameObject panel = GameObject.Find("Panel");
			if (panel != null)
			{
				rankingPage.transform.SetParent(panel.transform, false);
			}
		}

		/// <summary>
		/// The notice of a finished mission of kind nMissionType (its mark "Type" + the kind is
		/// shown): the mission's name and description. MissionPopup removes it after 5 seconds and
		/// then shows the next finished mission waiting in PlayerData.m_MissionPopupDic.
		/// </summary>
		public void SetMissionCompleted(int nMissionType, Data_Base.ST_ACHIEVE_DATA stData)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "MissionPopup", null);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", stData.strName);
			SetText(popup, "Desc", stData.strDesc);
			for (int i = 0; ; i++)
			{
				GameObject mark = ObjectTools.findChild(popup, "Type" + i);
				if (mark == null)
				{
					break;
				}
				mark.SetActive(i == nMissionType);
			}

			MissionPopup script = popup.GetComponent<MissionPopup>();
			if (script != null)
			{
				script.SetKeyValue(KeyOf(popup));
			}
		}
	}
}
