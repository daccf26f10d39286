using UnityEngine;
using System.Collections.Generic;
using Network_Web;
using Data_Base;

namespace Util
{
	/// <summary>
	/// The rest of the popups: the message popups laid out for purchases, skills and match
	/// events, the card and item information popups, the set-deck popup and the acquire box.
	/// Like the others, each is a prefab named after the popup, created under "Panel" and named
	/// with its key; the buttons go to PopupCtrl, which finds the delegate by that key.
	/// </summary>
	public partial class PopupBox
	{
		//---------------------------------------------------------------
		// Helpers

		private static void SetActive(GameObject popup, string strChild, bool bActive)
		{
			GameObject child = ObjectTools.findChild(popup, strChild);
			if (child != null)
			{
				child.SetActive(bActive);
			}
		}

		/// <summary>Shows the child strPrefix + i for i == nShown and hides the other numbered ones.</summary>
		private static void ShowNumbered(GameObject popup, string strPrefix, int nShown)
		{
			for (int i = 0; ; i++)
			{
				GameObject child = ObjectTools.findChild(popup, strPrefix + i);
				if (child == null)
				{
					break;
				}
				child.SetActive(i == nShown);
			}
		}

		private static void SetTexture(GameObject popup, string strChild, string strTexture)
		{
			UITexture texture = ObjectTools.findChild<UITexture>(popup, strChild);
			if (texture != null)
			{
				texture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(strTexture);
			}
		}

		/// <summary>Sets the icon object's size when nTexSize is not -1, as SetPopupBox_TypeFree does.</summary>
		private static void SetIconSize(GameObject popup, int nTexSize)
		{
			UIWidget widget = ObjectTools.findChild<UIWidget>(popup, "Icon");
			if (nTexSize != -1 && widget != null)
			{
				widget.width = nTexSize;
				widget.height = nTexSize;
			}
		}

		/// <summary>Puts the popup's panel at nDepth (when above 0) and the popup at z nPosZ (when not 0).</summary>
		private static void SetDepth(GameObject popup, int nDepth, int nPosZ)
		{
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

		/// <summary>The shown price with the icon of its currency, for popups that only show a price.</summary>
		private static void SetPriceInfo(GameObject popup, int nPrice, int nPriceType)
		{
			SetText(popup, "Price", Utility.GetPriceString(nPrice));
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

		/// <summary>A copy of objCard under the popup's child "Card", or nothing when objCard is null.</summary>
		private static void CopyCard(GameObject popup, GameObject objCard)
		{
			GameObject slot = ObjectTools.findChild(popup, "Card");
			if (objCard == null || slot == null)
			{
				return;
			}
			GameObject card = Object.Instantiate(objCard);
			card.name = objCard.name;
			card.transform.SetParent(slot.transform, false);
			card.transform.localPosition = Vector3.zero;
		}

		/// <summary>The card with index nCardIndex drawn under the popup's child strChild.</summary>
		private static void DrawCard(GameObject popup, string strChild, int nCardIndex)
		{
			GameObject slot = ObjectTools.findChild(popup, strChild);
			if (slot == null || nCardIndex <= 0)
			{
				return;
			}
			GameObject card = CB_Util.GetInstance().Draw_PlayerCardWithIndex(nCardIndex, slot.transform, null);
			if (card != null)
			{
				card.transform.localPosition = new Vector3(1.0f, 1.5f, 0.0f);
			}
		}

		private static string SkillIcon(ST_SKILLEFFECT stSkill)
		{
			return string.Format("battle_skill_icon_{0:00}", stSkill.icon);
		}

		private void QuitEvent(int value)
		{
			Utility.GetInstance().AppQuit();
		}

		//---------------------------------------------------------------
		// Message popups

		/// <summary>
		/// A notice with one button. strDesc replaces the prefab's own text when given (the social
		/// login failures show that text alone). With bQuit the button closes the game once pEvent
		/// has run, as those failures leave nothing else to do.
		/// </summary>
		public void SetPopupBox_TypeC(PopupCtrl.SelectIconDelegate pEvent, bool bQuit = true, string strDesc = null)
		{
			if (bQuit)
			{
				pEvent += QuitEvent;
			}
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "PopupBox_TypeC", pEvent);
			if (popup == null)
			{
				return;
			}
			if (strDesc != null)
			{
				SetText(popup, "Desc", strDesc);
			}
			ShowButtons(popup, "btn_ok");
		}

		/// <summary>
		/// A question with an icon and yes/no, such as the advised app update: pEvent gets 1 for
		/// yes and 0 for no.
		/// </summary>
		public void SetPopupBox_TypeComB(string strTitle, string strDesc, string strIcon, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "PopupBox_TypeComB", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetSprite(popup, "Icon", strIcon);
			ShowButtons(popup, "btn_yes", "btn_no");
		}

		/// <summary>
		/// The item layout shared by TypeD and TypeF: the item's description (strDesc), the
		/// question or notice (strMessage), its icon sprite (empty hides it), its name, a count
		/// text (the bundle, empty for none) and a copy of objCard in place of the icon.
		/// </summary>
		private GameObject SetItemPopup(string strPrefab, string strTitle, string strDesc, string strMessage, string strIcon, string strName, string strCount, PopupCtrl.SelectIconDelegate pEvent, GameObject objCard)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, strPrefab, pEvent);
			if (popup == null)
			{
				return null;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetText(popup, "Message", strMessage);
			SetText(popup, "Name", strName);
			SetText(popup, "Count", strCount);
			SetSprite(popup, "Icon", strIcon);
			CopyCard(popup, objCard);
			return popup;
		}

		/// <summary>
		/// A purchase or use of an item (see SetItemPopup for the texts): a purchase at nPrice of
		/// currency nPriceType (0 team money, 1 cash, ...) with the price button, or with a price
		/// below 0 the question whether to use the item, with yes and no (see SetPriceButtons).
		/// nType picks the sub frame "Sub" + nType (-1 none). pEvent gets 1 for yes/buy and 0 for
		/// no.
		/// </summary>
		public void SetPopupBox_TypeD(string strTitle, string strDesc, string strMessage, string strIcon, string strName, int nPriceType, int nPrice, string strCount, PopupCtrl.SelectIconDelegate pEvent, GameObject objCard = null, int nType = 0)
		{
			GameObject popup = SetItemPopup("PopupBox_TypeD", strTitle, strDesc, strMessage, strIcon, strName, strCount, pEvent, objCard);
			if (popup == null)
			{
				return;
			}
			ShowNumbered(popup, "Sub", nType);
			SetPriceButtons(popup, nPrice, nPriceType);
		}

		/// <summary>
		/// The TypeD layout for goods that cannot be bought yet: the price and currency are shown
		/// for information, with one OK button (pEvent, may be null, gets 1). nType as in TypeD.
		/// </summary>
		public void SetPopupBox_TypeF(string strTitle, string strDesc, string strMessage, string strIcon, string strName, int nPriceType, int nPrice, string strCount, PopupCtrl.SelectIconDelegate pEvent, GameObject objCard = null, int nType = 0)
		{
			GameObject popup = SetItemPopup("PopupBox_TypeF", strTitle, strDesc, strMessage, strIcon, strName, strCount, pEvent, objCard);
			if (popup == null)
			{
				return;
			}
			ShowNumbered(popup, "Sub", nType);
			SetPriceInfo(popup, nPrice, nPriceType);
			ShowButtons(popup, "btn_ok");
		}

		/// <summary>
		/// The message layout of TypeFree with an icon sprite: strType names the buttons ("YesNo"
		/// yes and no, else "Yes" yes and close), nTexSize (when not -1) sizes the icon, nDepth and nPosZ place it
		/// over the other popups.
		/// </summary>
		private GameObject SetFreePopup(string strPrefab, string strType, int nTexSize, int nDepth, int nPosZ, string strTitle, string strDesc, string strIcon, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, strPrefab, pEvent);
			if (popup == null)
			{
				return null;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetSprite(popup, "Icon", strIcon);
			SetIconSize(popup, nTexSize);
			switch (strType)
			{
			case "YesNo":		ShowButtons(popup, "btn_yes", "btn_no"); break;
			default:			ShowButtons(popup, "btn_yes", "btn_close"); break;
			}
			SetDepth(popup, nDepth, nPosZ);
			return popup;
		}

		/// <summary>
		/// The question whether to retry a failed grade-up at a price (strDesc tells it); pEvent
		/// gets 1 for yes and 0 for no. The other arguments as in SetFreePopup.
		/// </summary>
		public void SetPopupBox_TypeGradeUpRetry(string strType, int nTexSize, int nDepth, string strTitle, string strDesc, string strIcon, PopupCtrl.SelectIconDelegate pEvent)
		{
			SetFreePopup("PopupBox_TypeGradeUpRetry", strType, nTexSize, nDepth, 0, strTitle, strDesc, strIcon, pEvent);
		}

		/// <summary>
		/// A free message (see SetFreePopup); bNoClose hides the close button, leaving only the
		/// named ones.
		/// </summary>
		public void SetPopupBox_TypePree(string strType, int nTexSize, int nDepth, string strTitle, string strDesc, string strIcon, PopupCtrl.SelectIconDelegate pEvent, int nPosZ = 0, bool bNoClose = false)
		{
			GameObject popup = SetFreePopup("PopupBox_TypePree", strType, nTexSize, nDepth, nPosZ, strTitle, strDesc, strIcon, pEvent);
			if (popup != null && bNoClose)
			{
				SetActive(popup, "btn_close", false);
			}
		}

		/// <summary>
		/// A free message that costs nPrice of currency nPriceType to confirm: the price button
		/// and no (see SetPriceButtons); pEvent gets 1 for the purchase and 0 for no.
		/// </summary>
		public void SetPopupBox_TypePree(int nPriceType, int nPrice, int nTexSize, int nDepth, string strTitle, string strDesc, string strIcon, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = SetFreePopup("PopupBox_TypePree", "YesNo", nTexSize, nDepth, 0, strTitle, strDesc, strIcon, pEvent);
			if (popup != null)
			{
				SetPriceButtons(popup, nPrice, nPriceType);
			}
		}

		/// <summary>
		/// The purchase of goods from the price tabs: nShopType is the tab (EnumList.eCARDSHOP_TYPE:
		/// PACKAGE_ITEM, GOLD, BAT), whose mark "Type" + nShopType is shown, and nIndex the goods in
		/// it (a package shows its item's icon). strButton is the text of the buy button, strDesc
		/// what is bought. The shop turns the indicator on before asking; the popup turns it off.
		/// </summary>
		public void SetPopupBox_TypeShop(int nShopType, int nIndex, int nPrice, int nPriceType, string strButton, string strDesc, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "PopupBox_TypeShop", pEvent);
			Indicator.GetInstance().Disabled();
			if (popup == null)
			{
				return;
			}
			SetText(popup, "Desc", strDesc);
			SetText(popup, "BuyText", strButton);
			ShowNumbered(popup, "Type", nShopType);
			if (nShopType == (int)EnumList.eCARDSHOP_TYPE.PACKAGE_ITEM)
			{
				int nItem = CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[nIndex].nIdx;
				SetTexture(popup, "Goods", string.Format("c_cardpack/card_icon_{0:D2}", Database.GetInstance().m_stUseItemInfo[nItem].nIcon));
			}
			SetPriceButtons(popup, nPrice, nPriceType);
		}

		/// <summary>
		/// A question paid in currency, such as resetting the mix formula timer: strYes is the
		/// text of the buy button, nPrice of currency nPriceType its price. pEvent gets 1 for the
		/// purchase and 0 for no.
		/// </summary>
		public void SetPopupBox_Magu(string strTitle, string strDesc, string strYes, int nPrice, int nPriceType, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "PopupBox_Magu", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetText(popup, "BuyText", strYes);
			SetPriceButtons(popup, nPrice, nPriceType);
		}

		/// <summary>
		/// Before a card battle, the offer to protect the winning streak at the price the server
		/// set (Net_Data.m_NetCB_nLoseCWinPrice of m_NetCB_nLoseCWinPriceType). pEvent gets 1 to
		/// buy the protection and 0 to play without it.
		/// </summary>
		public void SetPopupBox_ProtectWinningStreak(PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, COMMON_POPUP, "PopupBox_ProtectWinningStreak", pEvent);
			if (popup == null)
			{
				return;
			}
			Net_Data pNet = Net_Data.GetInstance();
			SetPriceButtons(popup, (int)pNet.m_NetCB_nLoseCWinPrice, pNet.m_NetCB_nLoseCWinPriceType);
		}

		/// <summary>
		/// The purchase of a scout pack: nShopType 0 the normal scouts, 1 the special ones (mark
		/// "Type" + nShopType), nSelect the pack in that list (its name is the title), nIcon its
		/// pack image, nCount the
		/// cards in the bundle, gradeFlag the grades it can give (1 shows "Grade" + i). A price of
		/// 0 is the free offer, with one OK button. The shop turns the indicator on before asking;
		/// the popup turns it off.
		/// </summary>
		public void SetCardBuyBox(int nShopType, int nSelect, int nIcon, int nPrice, int nPriceType, string strDesc, string strMessage, int[] gradeFlag, int nCount, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "CardBuyBox", pEvent);
			Indicator.GetInstance().Disabled();
			if (popup == null)
			{
				return;
			}
			ST_CARDSHOP stShop = CardShopData.GetInstance().m_stCardShop;
			SetText(popup, "TitleName", (nShopType == 0) ? stShop.stGoodsPlayer[nSelect].strName : stShop.stGoodsEventPlayer[nSelect].strName);
			SetText(popup, "Desc", strDesc);
			SetText(popup, "Message", strMessage);
			SetText(popup, "Count", string.Format("x{0}", nCount));
			SetTexture(popup, "Pack", string.Format("c_cardpack/card_icon_{0:D2}", nIcon));
			ShowNumbered(popup, "Type", nShopType);
			for (int i = 0; i < gradeFlag.Length; i++)
			{
				SetActive(popup, "Grade" + i, gradeFlag[i] == 1);
			}
			SetPriceButtons(popup, nPrice, nPriceType);
		}

		/// <summary>
		/// A warning to join a card battle already under way, for nPrice team money: pEvent gets
		/// 1 to join and 0 to watch on.
		/// </summary>
		public void SetPopup_BattleJoin(string strTitle, string strDesc, int nPrice, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "Popup_BattleJoin", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetPriceButtons(popup, nPrice, 0);
		}

		/// <summary>
		/// The week's ranking result: two lines of text in a frame ("BG") of nWidth x nHeight,
		/// with an OK button (pEvent may be null).
		/// </summary>
		public void SetPopup_Ranking(string strTitle, string strDesc, string strDesc2, int nWidth, int nHeight, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "Popup_Ranking", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetText(popup, "Desc2", strDesc2);
			UIWidget bg = ObjectTools.findChild<UIWidget>(popup, "BG");
			if (bg != null)
			{
				bg.width = nWidth;
				bg.height = nHeight;
			}
			ShowButtons(popup, "btn_ok");
		}

		/// <summary>
		/// A battle skill to buy: its icon, name and description with two lines of text. bBuy
		/// offers the purchase at the skill's price (cash when it has one, else team money) and
		/// pEvent gets 1 to buy and 0 for no; without it (the level is too low) there is only OK.
		/// </summary>
		public void SetPopup_Skill(string strTitle, string strDesc, string strDesc2, ST_SKILLEFFECT stSkill, bool bBuy, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "Popup_Skill", bBuy ? pEvent : null);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetText(popup, "Desc2", strDesc2);
			SetText(popup, "Name", stSkill.name);
			SetText(popup, "SkillDesc", stSkill.description);
			SetSprite(popup, "Icon", SkillIcon(stSkill));
			if (!bBuy)
			{
				ShowButtons(popup, "btn_ok");
			}
			else if (stSkill.buy_magu > 0)
			{
				SetPriceButtons(popup, stSkill.buy_magu, 1);
			}
			else
			{
				SetPriceButtons(popup, stSkill.buy_gold, 0);
			}
		}

		/// <summary>
		/// During a card battle, whether to use the skill stSkill now (strDesc tells the game's
		/// state); bAttack shows the attack mark, else the defence mark. pEvent gets 1 to use it
		/// and 0 for no.
		/// </summary>
		public void SetPopup_UseSkill(string strTitle, string strDesc, ST_SKILLEFFECT stSkill, bool bAttack, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "Popup_UseSkill", pEvent);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "TitleName", strTitle);
			SetText(popup, "Desc", strDesc);
			SetText(popup, "Name", stSkill.name);
			SetSprite(popup, "Icon", SkillIcon(stSkill));
			SetActive(popup, "Attack", bAttack);
			SetActive(popup, "Defense", !bAttack);
			ShowButtons(popup, "btn_yes", "btn_no");
		}

		/// <summary>
		/// The offer to go on with a saved season game: both teams' logos and scores, the inning
		/// (nInning counts from 0; bHalf the top half), the game's length in innings and the full
		/// count mark. pEvent gets 1 to go on and 0 to drop the saved game.
		/// </summary>
		public void SetSingleLoadBox(int nMyTeam, int nEnemyTeam, int nMyScore, int nEnemyScore, int nInning, bool bHalf, int nInningMode, bool bFullCount, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "SingleLoadBox", pEvent);
			if (popup == null)
			{
				return;
			}
			SetTexture(popup, "Team0", SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nMyTeam, true));
			SetTexture(popup, "Team1", SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nEnemyTeam, true));
			SetText(popup, "Score0", nMyScore.ToString());
			SetText(popup, "Score1", nEnemyScore.ToString());
			SetText(popup, "Inning", (nInning + 1).ToString());
			SetText(popup, "InningInfo", BpTextResourceManager.GetInstance().GetStringWithKey(bHalf ? "gameInfo_text0" : "gameInfo_text1"));
			SetText(popup, "InningMode", nInningMode.ToString());
			SetActive(popup, "FullCount", bFullCount);
			ShowButtons(popup, "btn_yes", "btn_no");
		}

		/// <summary>
		/// The new season's difficulty pick: its level buttons, named by their level (2 easy, 1
		/// normal, 0 hard), create the season at that level (PopupCtrl.CallBackSingleLevelSetting);
		/// its prev button closes it.
		/// </summary>
		public void SetSingleLevelBox()
		{
			CreatePopup(m_PopupList, MENU_POPUP, "SingleLevelBox", null);
		}

		/// <summary>
		/// The visit to a friend's stadium: the friend's name, stadium level and team logo, from
		/// the game friends or else the social ones. pEvent gets 1 to visit. The friend list
		/// turns the indicator on before asking; the popup turns it off.
		/// </summary>
		public void SetStadiumExploreWindow(Net_FriendManagement.ST_FRIEND_STADIUM_DATA stData, PopupCtrl.SelectIconDelegate pEvent)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "StadiumExploreWindow", pEvent);
			Indicator.GetInstance().Disabled();
			if (popup == null)
			{
				return;
			}
			Net_FriendManagement pFriend = Net_FriendManagement.GetInstance();
			List<Net_FriendManagement.ST_FRIEND_DATA> list = pFriend.m_listGameFriendData;
			int nFind = list.FindIndex(x => x.nUserIndex == stData.UserIndex);
			bool bSocial = false;
			if (nFind < 0)
			{
				list = pFriend.m_listKakaoFriendData;
				nFind = list.FindIndex(x => x.nUserIndex == stData.UserIndex);
				bSocial = true;
			}
			if (nFind >= 0)
			{
				// Named as the friend stadium list names them (FriendStadiumDataDriven).
				Net_FriendManagement.ST_FRIEND_DATA stFriend = list[nFind];
				SetText(popup, "Name", bSocial ? string.Format("{0} ({1})", stFriend.strKakaoName, stFriend.strUserName) : stFriend.strUserName);
				SetText(popup, "Level", stFriend.nStadiumLevel.ToString());
				SetTexture(popup, "Team", SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(stFriend.nTeamIndex < 0 ? 0 : stFriend.nTeamIndex, true));
			}
			ShowButtons(popup, "btn_yes", "btn_no");
		}

		/// <summary>The two legend counts against what each needs: nCount0 of nMax0 and nCount1 of nMax1.</summary>
		public void SetPopupBoxLegendInfo(int nCount0, int nMax0, int nCount1, int nMax1)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "PopupBox_LegendInfo", null);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "Count0", string.Format("{0}/{1}", nCount0, nMax0));
			SetText(popup, "Count1", string.Format("{0}/{1}", nCount1, nMax1));
			ShowButtons(popup, "btn_ok");
		}

		/// <summary>
		/// The club's attendance: whether the player came today ("Check"), the club's visits, the
		/// present they earn and how many members came ("Attend", of all members).
		/// </summary>
		public void SetClubAttendancePopup()
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "ClubAttendancePopup", null);
			if (popup == null)
			{
				return;
			}
			ClubManager pClub = PlayerData.GetInstance().getClubManager();
			int nAttend = 0;
			foreach (ClubManager.ST_USER_INFO stUser in pClub.m_stUserInfo)
			{
				if (stUser.bAttend)
				{
					nAttend++;
				}
			}
			SetActive(popup, "Check", pClub.VisitToday);
			SetText(popup, "VisitCount", pClub.VisitCount.ToString());
			SetText(popup, "VisitPresent", pClub.VisitPresent.ToString());
			SetText(popup, "Attend", string.Format("{0}/{1}", nAttend, pClub.m_stUserInfo.Count));
			ShowButtons(popup, "btn_ok");
		}

		/// <summary>
		/// The gifts just received, one line each ("Item" + i; the unused lines are hidden).
		/// eType picks the kind (mark "Type" + eType): NORMAL_YESNO and CARD_CHANGE ask yes/no,
		/// the others have OK; pEvent gets 1 for yes/OK and 0 for no. strTitle (when not empty)
		/// replaces the prefab's title, nPosY moves the box up and nDepth (when above 0) sets its
		/// panel's depth. The gifts are read at once, so the caller may clear its list after.
		/// </summary>
		public void Set_ItemAcquireBox(List<ST_GIFT_INFO> listGift, EnumList.eITEM_ACQUIRE eType, int nPosY = 0, int nDepth = 0, string strTitle = "", PopupCtrl.SelectIconDelegate pEvent = null)
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "ItemAcquireBox", pEvent);
			if (popup == null)
			{
				return;
			}
			// Its close (PopupCtrl.CallBackAcquireClose) deletes key + 1 with it, so that key is
			// kept from the next popup.
			m_nNextKey++;
			if (!string.IsNullOrEmpty(strTitle))
			{
				SetText(popup, "TitleName", strTitle);
			}
			ShowNumbered(popup, "Type", (int)eType);
			for (int i = 0; ; i++)
			{
				UILabel label = ObjectTools.findChild<UILabel>(popup, "Item" + i);
				if (label == null)
				{
					break;
				}
				label.gameObject.SetActive(i < listGift.Count);
				if (i < listGift.Count)
				{
					label.text = Utility.GetItemBasicName(listGift[i].nType, listGift[i].nIndex, listGift[i].nCount);
				}
			}
			if (eType == EnumList.eITEM_ACQUIRE.NORMAL_YESNO || eType == EnumList.eITEM_ACQUIRE.CARD_CHANGE)
			{
				ShowButtons(popup, "btn_yes", "btn_no");
			}
			else
			{
				ShowButtons(popup, "btn_ok");
			}
			SetDepth(popup, nDepth, 0);
			popup.transform.localPosition += new Vector3(0, nPosY, 0);
		}

		//---------------------------------------------------------------
		// Card and item information

		/// <summary>
		/// The information of one card (PlayerInfoPopup). eType is the popup kind (PLAYERINFO).
		/// nScaleX and nScaleY are its size in percent. strCard is "type,index" or
		/// "type,index,level" (type 0 batter, 1 pitcher, 2 staff, 3 cheer); the level in it wins
		/// over nLevel. With pTeam the stats are shown as in the player's own team. bBook shows
		/// where the card is found ("GetPath"), as the collection book does. pEvent goes with the
		/// popup's close button.
		/// </summary>
		public void SetPopupCardBox(EnumList.ePOPUP eType, int nScaleX, int nScaleY, string strCard, int nLevel, TeamInfo pTeam = null, PopupCtrl.SelectIconDelegate pEvent = null, bool bBook = true)
		{
			string[] strPart = strCard.Split(',');
			int nCardType = int.Parse(strPart[0]);
			int nIndex = int.Parse(strPart[1]);
			if (strPart.Length > 2)
			{
				nLevel = int.Parse(strPart[2]);
			}

			PlayerInfoPopup popup = CreatePopup<PlayerInfoPopup>(MENU_POPUP, "PlayerInfoPopup", pEvent);
			if (popup == null)
			{
				return;
			}
			popup.transform.localScale = new Vector3(nScaleX / 100f, nScaleY / 100f, 1f);
			if (!InitCardInfo(popup, nCardType, nIndex, nLevel, pTeam != null))
			{
				DeletePopup(KeyOf(popup.gameObject));
				return;
			}
			if (popup.m_GetPath != null)
			{
				popup.m_GetPath.gameObject.SetActive(bBook);
			}
		}

		/// <summary>The information of a staff or cheer card nIndex, which the mix shows as items.</summary>
		public void SetPopupBox_ItemCard(int nIndex)
		{
			PlayerInfoPopup popup = CreatePopup<PlayerInfoPopup>(MENU_POPUP, "PlayerInfoPopup", null);
			if (popup == null)
			{
				return;
			}
			// The card kinds by index range, as CB_Util.Draw_PlayerCardWithIndex tells them.
			if (!InitCardInfo(popup, (nIndex > 800000) ? 3 : 2, nIndex, 0, false))
			{
				DeletePopup(KeyOf(popup.gameObject));
			}
		}

		/// <summary>
		/// Fills the card popup with the table card nIndex of kind nCardType at nLevel; false when
		/// the tables hold no such card.
		/// </summary>
		private static bool InitCardInfo(PlayerInfoPopup popup, int nCardType, int nIndex, int nLevel, bool bMyTeam)
		{
			PlayerData pData = PlayerData.GetInstance();
			switch (nCardType)
			{
			case 0:
				BatterInfo bat = pData.GetBatterByIndex(nIndex);
				if (bat == null)
				{
					return false;
				}
				Utility.G_SetInt(bat.g_level, nLevel);
				popup.InitPlayerInfo(bat, null, null, null, bMyTeam);
				return true;
			case 1:
				PitcherInfo pit = pData.GetPitcherByIndex(nIndex);
				if (pit == null)
				{
					return false;
				}
				Utility.G_SetInt(pit.g_level, nLevel);
				popup.InitPlayerInfo(null, pit, null, null, bMyTeam);
				return true;
			case 2:
				StaffInfo staff = pData.GetStaffByIndex(nIndex);
				if (staff == null)
				{
					return false;
				}
				staff.level = nLevel;
				popup.InitPlayerInfo(null, null, staff, null, bMyTeam);
				return true;
			default:
				CheerInfo cheer = pData.GetCheerByIndex(nIndex);
				if (cheer == null)
				{
					return false;
				}
				popup.InitPlayerInfo(null, null, null, cheer, bMyTeam);
				return true;
			}
		}

		/// <summary>
		/// The information of equipment nIndex (EquipinfoPopup): its icon, name and description;
		/// bHave shows the "owned" mark.
		/// </summary>
		public void SetEquipmentBox(int nIndex, bool bHave)
		{
			Database.ST_EQUIPITEM_INFO stEquip;
			if (!Database.GetInstance().m_stEquipItemInfo.TryGetValue(nIndex, out stEquip))
			{
				return;
			}
			EquipinfoPopup popup = CreatePopup<EquipinfoPopup>(MENU_POPUP, "EquipinfoPopup", null);
			if (popup == null)
			{
				return;
			}
			SetTexture(popup.gameObject, "Icon", string.Format("c_cardpack/card_icon_{0:D2}", stEquip.nIcon));
			SetText(popup.gameObject, "Name", stEquip.strName);
			SetText(popup.gameObject, "Desc", Utility.GetInstance().ChangeStringColorFormat(stEquip.strDesc));
			SetActive(popup.gameObject, "Have", bHave);
		}

		/// <summary>
		/// The mix formula in the player's mix slot nSlot: its name, description and how many the
		/// player holds, the card it makes ("result_card") and the cards it takes ("0_Card" to
		/// "4_Card"). Nothing opens for an empty slot.
		/// </summary>
		public void SetMixItemPopup(int nSlot)
		{
			ST_ITEM stItem = UserInfo.GetInstance().m_stUserInfo.stMixItem[nSlot];
			Database.ST_MIXITEM_INFO stMix = Database.GetInstance().GetMixItemInfo(stItem.nIdx);
			if (stMix.nIndex == -1)
			{
				return;
			}
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "MixItemPopup", null);
			if (popup == null)
			{
				return;
			}
			SetText(popup, "Name", stMix.strName);
			SetText(popup, "Desc", Utility.GetInstance().ChangeStringColorFormat(stMix.strDesc));
			SetText(popup, "Count", BpTextResourceManager.GetInstance().GetStringWithKey("ScoutMixList_text0", stItem.nCount));
			DrawCard(popup, "result_card", stMix.nResultCardIndex);
			for (int i = 0; i < stMix.nCardIndex.Length && i < 5; i++)
			{
				DrawCard(popup, string.Format("{0}_Card", i), stMix.nCardIndex[i]);
			}
			ShowButtons(popup, "btn_ok");
		}

		/// <summary>
		/// The event cards on offer now (those with time left): the event's description and up to
		/// five cards ("Card0" to "Card4").
		/// </summary>
		public void SetEventCardPopup()
		{
			GameObject popup = CreatePopup(m_PopupList, MENU_POPUP, "EventCardPopup", null);
			if (popup == null)
			{
				return;
			}
			List<PlayerData.stEVENT_CARD_DATA> list = PlayerData.GetInstance().m_stEventCardData;
			int nSlot = 0;
			for (int i = 0; i < list.Count && nSlot < 5; i++)
			{
				if (list[i].time - (int)Time.realtimeSinceStartup <= 0)
				{
					continue;
				}
				if (nSlot == 0)
				{
					SetText(popup, "Desc", list[i].eventDesc);
				}
				DrawCard(popup, "Card" + nSlot, list[i].targetIndex);
				nSlot++;
			}
			ShowButtons(popup, "btn_ok");
		}

		//---------------------------------------------------------------
		// Set deck

		/// <summary>
		/// The set-deck popup (SetdeckInfo) on the team's two worn set decks stSetDeck[0] and [1].
		/// PlayerData.m_SetDeckList holds the set decks below idx 400 (the first tab) before the
		/// others (the second tab); this counts them (m_nSetDeckCount1 the first tab's,
		/// m_nSetDeckCount2 the end of the second tab in the list, m_nSetDeckCount3 the second
		/// tab's), keeps the worn idx of each tab in m_nCheckIdx2 and its place in the tab in
		/// m_nCheckIdx (-1 when not in the list), fills both tabs' lists and opens on the second
		/// tab when bSecondTab. pEvent goes with the popup's close.
		/// </summary>
		public void SetSetDeckPopupBox(setDeckInfo[] stSetDeck, bool bSecondTab = false, PopupCtrl.SelectIconDelegate pEvent = null)
		{
			List<stSETDECKDATA> list = PlayerData.GetInstance().m_SetDeckList;
			m_nSetDeckCount1 = 0;
			while (m_nSetDeckCount1 < list.Count && list[m_nSetDeckCount1].idx < 400)
			{
				m_nSetDeckCount1++;
			}
			m_nSetDeckCount2 = list.Count;
			m_nSetDeckCount3 = m_nSetDeckCount2 - m_nSetDeckCount1;

			int[] nStart = { 0, m_nSetDeckCount1 };
			int[] nEnd = { m_nSetDeckCount1, m_nSetDeckCount2 };
			for (int t = 0; t < 2; t++)
			{
				m_nCheckIdx2[t] = (stSetDeck != null && stSetDeck.Length > t) ? stSetDeck[t].idx : 0;
				m_nCheckIdx[t] = -1;
				for (int i = nStart[t]; i < nEnd[t]; i++)
				{
					if (list[i].idx == m_nCheckIdx2[t])
					{
						m_nCheckIdx[t] = i - nStart[t];
						break;
					}
				}
			}

			SetdeckInfo popup = CreatePopup<SetdeckInfo>(MENU_POPUP, "SetdeckInfo", pEvent);
			if (popup == null)
			{
				return;
			}
			float[] fCount = { m_nSetDeckCount1, m_nSetDeckCount3 };
			for (int t = 0; t < 2 && t < popup.m_SetDeck.Length; t++)
			{
				FillSetDeckList(popup, popup.m_SetDeck[t], nStart[t], nEnd[t], m_nCheckIdx2[t]);
				UIScrollBar scrollBar = ObjectTools.findChild<UIScrollBar>(popup.gameObject, "ScrollBar" + (t + 1));
				if (scrollBar != null)
				{
					scrollBar.value = (m_nCheckIdx[t] >= 0) ? Mathf.Clamp01(m_nCheckIdx[t] / (fCount[t] - 5.38f)) : 0f;
				}
			}

			int nTab = bSecondTab ? 1 : 0;
			for (int t = 0; t < popup.m_SetDeck.Length; t++)
			{
				popup.m_SetDeck[t].SetActive(t == nTab);
			}
			for (int t = 0; t < popup.m_SetDeckSprite.Length; t++)
			{
				popup.m_SetDeckSprite[t].spriteName = (t == nTab) ? "common_tab_btn_2" : "common_tab_btn_1";
			}
		}

		/// <summary>
		/// One item per set deck list[nStart..nEnd) in the tab's grid, named with its place in
		/// PlayerData.m_SetDeckList: the team logo ("0.Team"), the name ("1.Name") and the check
		/// ("2.Check", lit on the worn nCheck); a click goes to SetdeckInfo.CallBackSetDeckItem.
		/// </summary>
		private static void FillSetDeckList(SetdeckInfo popup, GameObject tab, int nStart, int nEnd, int nCheck)
		{
			UIGrid grid = tab.GetComponentInChildren<UIGrid>();
			if (grid == null)
			{
				return;
			}
			List<stSETDECKDATA> list = PlayerData.GetInstance().m_SetDeckList;
			for (int i = nStart; i < nEnd; i++)
			{
				GameObject item = ObjectTools.CreatePrefabs_AssetBundle(grid.gameObject, MENU_POPUP, "SetDeckItem", i.ToString());
				if (item == null)
				{
					return;
				}
				int nTeam = Database.GetInstance().GetTeamIndexDBToClient(list[i].team[0]);
				if (nTeam > 17 || nTeam < 0)
				{
					if (nTeam != 22 && nTeam != 23)
					{
						nTeam = 18;
					}
				}
				SetTexture(item, "0.Team", SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nTeam, true));
				SetText(item, "1.Name", list[i].name);
				UISprite check = ObjectTools.findChild<UISprite>(item, "2.Check");
				if (check != null)
				{
					check.spriteName = (list[i].idx == nCheck) ? "common_check_icon" : "common_check_icon_off";
				}
				UIButtonMessage message = item.GetComponent<UIButtonMessage>();
				if (message != null)
				{
					message.target = popup.gameObject;
					message.functionName = "CallBackSetDeckItem";
				}
			}
			grid.repositionNow = true;
		}

		//---------------------------------------------------------------
		// Billing

		/// <summary>
		/// The choice of app store for payment (MarketTypePopup): bPriceBuy when it comes from a
		/// purchase, which then goes on once a store is chosen; else it opens the cash shop.
		/// </summary>
		public void SetBillingMarket(bool bPriceBuy)
		{
			MarketTypePopup popup = CreatePopup<MarketTypePopup>(MENU_POPUP, "MarketTypePopup", null);
			if (popup != null)
			{
				popup.m_bPriceBuyPopup = bPriceBuy;
			}
		}
	}
}
