/*
 * Handles the buttons and results of modal popups run by Util.PopupBox, and drives the set-deck
 * tabs and cover panel of one popup. A typical button handler works in four steps. It parses the
 * popup key from the name of an ancestor of the clicked button. It reads the SelectIconDelegate
 * registered for that key. It calls that delegate with 1 for accept or 0 for close, then deletes
 * the popup. Many handlers then re-enable the shop web view or the item page, depending on the
 * current view mode. The int-argument methods are passed as SelectIconDelegate callbacks to other
 * popups and usually do nothing for 0. Shared state lives in singletons such as Net_Data, whose
 * m_bMenu_Btn_Flag several handlers clear, and which CallBackOk uses as a busy guard.
 */
using System;
using UnityEngine;
using Util;
using Network_Web;
using Network;
using Data_Base;
using EnumList;
using Director;
using UIManager;

public class PopupCtrl : MonoBehaviour
{
	// SetDeck
	public GameObject[] m_SetDeck;
	/// <summary>
	/// Overlay opened by CallBackSetDeckItem and hidden by CallBackSetDeckItemClose, which both tab
	/// handlers also call.
	/// </summary>
	public GameObject m_SetDeckCover;
	public UILabel m_SetDeckCoverDesc;
	/// <summary>
	/// Two entry slots inside the cover: index 0 shows the tapped deck entry and index 1 shows its
	/// neighbour. CallBackSetDeckItem moves both slots to fixed positions.
	/// </summary>
	public Transform[] m_SetDeckCoverItem;
	/// <summary>
	/// Tab button sprites: index 0 for the first tab and index 1 for the second. The selected tab
	/// uses "common_tab_btn_2" and the other uses "common_tab_btn_1".
	/// </summary>
	public UISprite[] m_SetDeckSprite;
	public UISprite[] m_PotenBtnSprite;
	public UISprite[] m_LuckyPointOnOff;

	/// <summary>
	/// Start fills these only when the array has exactly two elements, but the tab handlers index
	/// them directly.
	/// </summary>
	public UILabel[] m_SetDeckDesc;
	public UITexture[] m_SetDeckTex;
	public int m_nFriendRequestUserIndex = 0;
	
	//---------------------------------------------------------------
	//--------------------- Delegate --------------------------------
	public delegate void SelectIconDelegate(int value);
	
	//-------------------	Instance ---------------------------------
	
	private static PopupCtrl pInstance = null;
	
	//인스턴스 반환 
	public static PopupCtrl GetInstance(){
		// pInstance is set to this component in Start and cleared in OnDestroy, so between those
		// calls this returns the scene component.
		if(pInstance == null) {
			pInstance = new PopupCtrl();	
		}
		return pInstance;	
	}
	//----------------------LifeCycle ------------------------------
	void OnDestroy(){if(pInstance != null){ pInstance = null;}}
	// Use this for initialization
	void Start () {
		// Each call passes a child name under this object and a text-resource key for the shared
		// popup button labels.
		Utility.GetInstance().SetLabel( gameObject, "Ok_Label", "TutorialNoticePopup_label0");
		Utility.GetInstance().SetLabel( gameObject, "Yes_Label_00", "TutorialNoticePopup_label0");
		Utility.GetInstance().SetLabel( gameObject, "Direct_Label", "ui_single_rewardOK_label8");
		Utility.GetInstance().SetLabel( gameObject, "No_Label", "Popup_CardInfo_label4");
		Utility.GetInstance().SetLabel( gameObject, "Yse_Label_01", "TutorialNoticePopup_label0");
		// From here on GetInstance returns this component. The callbacks built with
		// GetInstance().PriceBuyEvent in PriceCheck and CallBackStardiumLevelUp depend on that.
		pInstance = this;
		
		// Both description and texture arrays are filled here for both tabs, so either tab looks
		// right before its tab button is first pressed.
		if(m_SetDeckDesc != null && m_SetDeckDesc.Length == 2) {
			m_SetDeckDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_SetDeck_label2"); // 3개의 라인업
			m_SetDeckDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_SetDeck_label3"); // 선고 공격
		}
		
		if(m_SetDeckTex != null && m_SetDeckTex.Length == 2) {
			m_SetDeckTex[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/T_SetDeck01"));
			m_SetDeckTex[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/T_SetDeck02"));
		}
		
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	/// <summary>
	/// Ignores its argument and deletes the popup whose key was stored in Net_Data.m_nEventBoxKey,
	/// so that field must still hold the event popup's key.
	/// </summary>
	public void EventPopup_CashClose(int value)
	{
		Util.PopupBox.GetInstance().DeletePopup(Net_Data.GetInstance().m_nEventBoxKey);
	}
	
	/// <summary>
	/// The clicked button's parent GameObject must be named with the integer popup key; int.Parse
	/// throws a FormatException otherwise. Here the delegate runs with 0 before the popup is
	/// deleted.
	/// </summary>
	public void CallBackClose(GameObject _Button)
	{		
		//닫기
		Net_Data.GetInstance().nGuerrillaCheck = -1;
		
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21);
		int nKey = int.Parse(_Button.transform.parent.name);		
	
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		if (clickDelegate != null)
			clickDelegate(0);
		// In SHOP view the web view is re-enabled only when m_nMiddleTab is nonzero; in ITEM view
		// the item page's web event is re-enabled. Other views get nothing.
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {			
			if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
				NewShopPage.GetInstance().WebViewEnable(0);
			}			
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
		
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		
		// Every close also clears the team-manager selection: player -1 and tab 0.
		MenuDirector.GetInstance().m_nTeamManagerPlayer = -1;
		MenuDirector.GetInstance().m_nTeamManagerTab = 0;
		
	}
	
	/// <summary>
	/// Net_Data.m_bMenu_Btn_Flag works as a busy flag. A click that arrives while it is true is
	/// ignored, and it is set for the duration of this handler and cleared at the end.
	/// </summary>
	public void CallBackOk(GameObject _Button)
	{
		//확인
		if(Net_Data.GetInstance().m_bMenu_Btn_Flag)	return;
		Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
		int nKey = int.Parse(_Button.transform.parent.name);	
		
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		
		// The delegate is read before DeletePopup, so it is fetched while the key is still
		// registered, and it runs after the popup is gone.
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);	
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		if (clickDelegate != null)
			clickDelegate(1);
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}
	
	/// <summary>
	/// Same flow as CallBackOk but without the busy check. The shop web view is re-enabled only
	/// when both m_nTopTab and m_nMiddleTab are nonzero.
	/// </summary>
	public void CallBackYes(GameObject _Button)
	{
		//승인
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		int nKey = int.Parse(_Button.transform.parent.name);		
	
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		if (clickDelegate != null)
			clickDelegate(1);
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {			
			if(NewShopPage.GetInstance().m_nTopTab != 0) {
				if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
					NewShopPage.GetInstance().WebViewEnable(0);
				}
			}						
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}

		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}
	
	/// <summary>
	/// Popup callback: 0 does nothing, and any other value unlocks buttons through
	/// Net_Data.SetButtonUnlock.
	/// </summary>
	public void SetButtonRelease( int value)
	{
		if(value == 0) return;
		
		Net_Data.GetInstance().SetButtonUnlock();
	}
	
	/// <summary>
	/// Callback of the shortage popups built in PriceCheck and CallBackStardiumLevelUp. On accept
	/// it refreshes the market type. If the market is NotDefined it shows the billing-market popup;
	/// otherwise it sets m_bPriceCheck and requests the goods purchase list.
	/// </summary>
	public void PriceBuyEvent(int value)
	{
		if(value == 0) return;
		
		Net_Data.GetInstance().InitMarketType();
		if(Net_Data.GetInstance().m_eInappMarketID == BpSystem_CarrierID.NotDefined)
		{
			// 구매 불가 마켓
			Util.PopupBox.GetInstance().SetBillingMarket(true);
		}
		else
		{
			Net_Data.GetInstance().m_bPriceCheck = true;
			Net_Mgr.GetInstance().Web_Request(eWEBCOMM.ITEM_GOODSPURCHASELIST);
		}
	}
	/// <summary>
	/// Mirrors CallBackYes with 0 passed to the delegate, and also unlocks buttons afterwards.
	/// </summary>
	public void CallBackNo(GameObject _Button)
	{
		//닫기
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21);
		int nKey = int.Parse(_Button.transform.parent.name);		
	
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);	   
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		if (clickDelegate != null)
			clickDelegate(0);
		
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {			
			if(NewShopPage.GetInstance().m_nTopTab != 0) {
				if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
					NewShopPage.GetInstance().WebViewEnable(0);
				}
			}						
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
		
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
		
		Net_Data.GetInstance().SetButtonUnlock();		
	}
	
	/// <summary>
	/// Closes the popup without calling its registered delegate.
	/// </summary>
	public void CallBackNo2(GameObject _Button)
	{
		//닫기
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21);
		int nKey = int.Parse(_Button.transform.parent.name);		
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}
		
	/// <summary>
	/// This button sits four levels below the popup root, which carries the key. The delegate runs
	/// before deletion, and the handler then always switches to the TEAM view with the indicator
	/// shown.
	/// </summary>
	public void CallBackPlayerYes(GameObject _Button)
	{
		//선수 팝업 승인 버튼
		int nKey = int.Parse(_Button.transform.parent.parent.parent.parent.name);
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		if (clickDelegate != null)
			clickDelegate(1);
		
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		
		Indicator.GetInstance().Active();
		ViewManager.GetInstance().ChangeView(eMANU.TEAM);
	}
	
	public void CallBackStaffPotenClose(GameObject _Button)
	{
		//닫기
		int nKey = int.Parse(_Button.transform.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(nKey);		
	}
	
	/// <summary>
	/// Counts, among the first three slots, those that are enabled and have leadership above zero.
	/// It then checks the slot at index nCount, which is the next slot when the counted ones fill
	/// the front. Example: enable {true,false,false} with leadership {5,3,0} gives nCount 1;
	/// leadership[1] is 3, so the request is sent. With leadership {5,0,0}, slot 1 is 0, so the
	/// "not available" popup is shown instead. A m_bStaffPage other than 0 or 1 goes straight to
	/// that popup.
	/// </summary>
	public void CallBackStaffPotenOk(GameObject _Button)
	{
		//기합가능 여부 체크
		int i, nCount = 0;
		if(Net_Data.GetInstance().m_bStaffPage == 0) {
			//팀정보
			for(i = 0; i<3 ; i++) {
				if(TeamData.GetInstance().m_InfoData.staff.leadership_enable[i] == true && TeamData.GetInstance().m_InfoData.staff.leadership[i] > 0) {
					nCount = nCount + 1;
				}					
			}
			if(nCount < 3 && TeamData.GetInstance().m_InfoData.staff.leadership[nCount] > 0) {
				Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_LEADERSHIPENABLE);
				return;
			}
		} else if(Net_Data.GetInstance().m_bStaffPage == 1) {
			//인챈트
			for(i = 0; i<3 ; i++) {
				if(Util.Card_Utill.GetInstance().m_stEnchantData.staff.leadership_enable[i] == true && Util.Card_Utill.GetInstance().m_stEnchantData.staff.leadership[i] > 0) {
					nCount = nCount + 1;
				}					
			}
			if(nCount < 3 && Util.Card_Utill.GetInstance().m_stEnchantData.staff.leadership[nCount] > 0) {
				Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_LEADERSHIPENABLE);
				return;
			}			
		}
		// 기합 가능 유저가 없다고 하니 처리....
		Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8") , BpTextResourceManager.GetInstance().GetStringWithKey("PopupCtrl_text0") , "common2_icon_nono", string.Empty, null, 0, 0, false, false, 0, 0);
	}
	
	/// <summary>
	/// Key comes from the grandparent here, not the parent, because this button is nested one level
	/// deeper.
	/// </summary>
	public void CallBackBattleInfoClose(GameObject _Button)
	{
		//닫기
		int nKey = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(nKey);		
	}
	
	/// <summary>
	/// Sibling buttons are looked up under the button's parent and panels under its grandparent by
	/// exact name; a renamed child makes FindChild return null and the next access throws.
	/// </summary>
	public void CallBackBattleInfoSkilTab(GameObject _Button)
	{
		//skill Tab
		_Button.GetComponent<UISprite>().spriteName = "common_tab_btn_2";
		_Button.transform.parent.FindChild("Button_SetDeck").GetComponent<UISprite>().spriteName = "common_tab_btn_1";
		_Button.transform.parent.parent.FindChild("1.BattleSkil").gameObject.SetActive(true);
		_Button.transform.parent.parent.FindChild("2.SetDeck").gameObject.SetActive(false);
	}
	
	public void CallBackBattleInfoSetDeckTab(GameObject _Button)
	{
		//SetDeck Tab
		_Button.GetComponent<UISprite>().spriteName = "common_tab_btn_2";
		_Button.transform.parent.FindChild("Button_BattleSkil").GetComponent<UISprite>().spriteName = "common_tab_btn_1";
		_Button.transform.parent.parent.FindChild("1.BattleSkil").gameObject.SetActive(false);
		_Button.transform.parent.parent.FindChild("2.SetDeck").gameObject.SetActive(true);
	}
	
	public void CallBackSelectItemClose(GameObject _Button)
	{
		//닫기
		int nKey = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(nKey);		
	}
	
	public void CallBackItemSelect(GameObject _Button)
	{
		//클릭한표식
	}
	
	public void CallBackItemPurchase(GameObject _Button)
	{
		//구매하기
	}

	/// <summary>
	/// Deletes the popup at nKey and at nKey + 1, so this lineup popup is expected to come with a
	/// second popup at the next key. Chat is unpaused only when the view is neither SHOP nor ITEM.
	/// </summary>
	public void CallBackLineUpClose(GameObject _Button)
	{
		//닫기
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);		
		int nKey = int.Parse(_Button.transform.parent.parent.name);
		
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		Util.PopupBox.GetInstance().DeletePopup((nKey + 1));

		Data_Base.DrawPlayerCard.GetInstance().RemoveOtherTeamList();
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {			
			if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
				NewShopPage.GetInstance().WebViewEnable(0);
			}
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		} else if ( Chat_Manager.GetInstance().Get_ChatPause() )
			Chat_Manager.GetInstance().Set_ChatPause( false, true );
	}
	
	/// <summary>
	/// Returning early when the button already shows the selected sprite keeps the sound from
	/// replaying and leaves the panels as they are.
	/// </summary>
	public void CallBackLineUpPlayer(GameObject _Button)
	{
		//2.선수 선택중이면 리턴
		if(_Button.GetComponent<UISprite>().spriteName == "common_tab_btn_2")	return;
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11);
		
		//선수버튼클릭
		_Button.GetComponent<UISprite>().spriteName = "common_tab_btn_2";
		_Button.transform.parent.FindChild("Button_Staff").GetComponent<UISprite>().spriteName = "common_tab_btn_1";
		_Button.transform.parent.parent.FindChild("2.Player").gameObject.SetActive(true);
		_Button.transform.parent.parent.FindChild("3.Staff").gameObject.SetActive(false);
		
	}
	
	public void CallBackLineUpStaff(GameObject _Button)
	{
		//3.스태프 선택중이면 리턴
		if(_Button.GetComponent<UISprite>().spriteName == "common_tab_btn_2")	return;
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11);
		
		//스태프버튼클릭
		_Button.GetComponent<UISprite>().spriteName = "common_tab_btn_2";
		_Button.transform.parent.FindChild("Button_Player").GetComponent<UISprite>().spriteName = "common_tab_btn_1";
		_Button.transform.parent.parent.FindChild("2.Player").gameObject.SetActive(false);
		_Button.transform.parent.parent.FindChild("3.Staff").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The button is greyed and its collider disabled first, so a second tap cannot send another
	/// request.
	/// </summary>
	public void CallBackLineUp_InvitationPlayer(GameObject _Button)
	{
		//초대하기
		ObjectTools.findChild<UILabel>(_Button, "FriendText", true).color = Color.gray;
		
		_Button.GetComponent<UISprite>().GrayScale(true);
		_Button.collider.enabled = false;
		
		// 친구 신청 넘버 매핑
		switch (ViewManager.GetInstance().m_eViewMode) {
			case eMANU.FRIENDMANAGE:
			{
				Net_Data.GetInstance().m_nFriendRequestUserIndex = Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecommFriend[FriendManagementDriven.GetInstance().m_nSelectNum].nUserIndex;
			}
			break;
		default:
			{
				Net_Data.GetInstance().m_nFriendRequestUserIndex = Net_Data.GetInstance().m_nRecv_OtherSeq;
				Net_Data.GetInstance().m_strSend_OtherNick = Net_Data.GetInstance().m_strRecv_KakaoNick;
			}
			break;
		}
		
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		// The request is sent after the Net_Data target fields are set above.
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.FRIEND_REQUEST);
	}
	
	public void CallBackLineUpAuthoritySetting(GameObject _Button)
	{
		//권한설정
		Util.PopupBox.GetInstance().setPopupClubChangeMemberMode();
	}
	
	public void CallBackBattleExChangeClose(GameObject _Button)
	{
		//닫기
		int nKey = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(nKey);			
	}
	
	/// <summary>
	/// Builds a number from the button name's characters at index 15 onward; for example, a name
	/// whose tail after 15 characters is "1200" yields 1200. A name of 15 characters or fewer
	/// leaves the string empty, and int.Parse then throws.
	/// </summary>
	public void CallBackPurchaseBtn(GameObject _Button)
	{
		//구매하기버튼
		int i;
		string strPriceComma = string.Empty;
		for(i = 15; i < _Button.name.Length; i++) {
			strPriceComma +=_Button.name[i].ToString() ;
		}
		int nPrice = int.Parse(strPriceComma);
	}
	
	// Set Deck Tab1
	public void CallBackSetDeckTab1(GameObject _btn)
	{
		// Shows the first deck panel and hides the second, and swaps the tab sprites to match.
		m_SetDeck[0].SetActive(true);
		m_SetDeck[1].SetActive(false);
		m_SetDeckSprite[0].spriteName = "common_tab_btn_2";
		m_SetDeckSprite[1].spriteName = "common_tab_btn_1";
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11);
		
		//일반 탭을 열면 응원가를 튼다.
		if(MenuDirector.GetInstance().m_bTutorial == false)
		{
			// Random.Range with int bounds excludes the upper bound, so rand_num is 0 or 1 and
			// picks one of the two cheer clips. No cheer plays during the tutorial.
			int rand_num = UnityEngine.Random.Range(0, 2);
		
			switch (rand_num)
			{
			case 0: Sound_Control.GetInstance().Play_Cheer(2510, -1.0f); break;
			case 1: Sound_Control.GetInstance().Play_Cheer(2511, -1.0f); break;
			}
		}
		
		// Restores the scroll position of the checked entry. For example, m_nCheckIdx[0] = 3 and
		// m_nSetDeckCount1 = 10 give 3 / 4.62 ≈ 0.649. A negative index resets the bar to 0.
		if(Util.PopupBox.GetInstance().m_nCheckIdx[0] >= 0) {
			UIScrollBar ScrollBar = ObjectTools.findChild<UIScrollBar>(_btn.transform.parent.gameObject, "ScrollBar1");
			ScrollBar.value = Util.PopupBox.GetInstance().m_nCheckIdx[0] / (Util.PopupBox.GetInstance().m_nSetDeckCount1 - 5.38f);
		} else { // -1인 경우
			ObjectTools.findChild<UIScrollBar>(_btn.transform.parent.gameObject, "ScrollBar1").value = 0 ;
		}
		
		m_SetDeckDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_SetDeck_label2"); // 3개의 라인업
		
		m_SetDeckTex[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/T_SetDeck01"));
		
		// Switching tabs always hides the item cover, which also plays its click sound.
		CallBackSetDeckItemClose();
	}
	
	// Deck Tab2
	public void CallBackSetDeckTab2(GameObject _btn)
	{
		// Second-tab counterpart of CallBackSetDeckTab1. It uses m_nCheckIdx[1], m_nSetDeckCount3
		// and "ScrollBar2", and plays no cheer.
		m_SetDeck[0].SetActive(false);
		m_SetDeck[1].SetActive(true);
		m_SetDeckSprite[0].spriteName = "common_tab_btn_1";
		m_SetDeckSprite[1].spriteName = "common_tab_btn_2";
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11);
		
		if(Util.PopupBox.GetInstance().m_nCheckIdx[1] >= 0) {
			UIScrollBar ScrollBar = ObjectTools.findChild<UIScrollBar>(_btn.transform.parent.gameObject, "ScrollBar2");
			ScrollBar.value = Util.PopupBox.GetInstance().m_nCheckIdx[1] / (Util.PopupBox.GetInstance().m_nSetDeckCount3 - 5.38f);
		} else { // -1인 경우
			ObjectTools.findChild<UIScrollBar>(_btn.transform.parent.gameObject, "ScrollBar2").value = 0 ;
		}
		
		m_SetDeckDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_SetDeck_label3");
		
		m_SetDeckTex[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/T_SetDeck02"));
		
		CallBackSetDeckItemClose();
	}
	
	public void CallBackSetDeckItem(GameObject _btn)
	{
		int nTemp = 0;
		// The button's name must be the entry's index in PlayerData.m_SetDeckList.
		int nItem = int.Parse(_btn.name);
		int nCheck = 0;
		
		m_SetDeckCover.SetActive(true);
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11);
		
		// Row 0 holds the slot positions used when the neighbour is the next entry; row 1 is used
		// when the tapped entry is last and the neighbour is the previous one.
		Vector3[,] CoverItemPos = new Vector3[2,2]
		{{new Vector3(1f,135f,0f),new Vector3(1f,-135f,0f)},{new Vector3(1f,76f,0f),new Vector3(1f,135f,0f)}};
		
		// The active panel decides which list length and which checked-id slot apply. Example with
		// a length of 6: tapping 5 gives nTemp 4 and row 1 positions, while tapping 2 gives nTemp
		// 3 and row 0 positions.
		if(m_SetDeck[0].activeSelf)
		{
			if(nItem == (Util.PopupBox.GetInstance().m_nSetDeckCount1 - 1))	
			{
				m_SetDeckCoverItem[0].localPosition = CoverItemPos[1,0];
				m_SetDeckCoverItem[1].localPosition = CoverItemPos[1,1];
				
				nTemp = nItem - 1;
			}
			else 
			{
				m_SetDeckCoverItem[0].localPosition = CoverItemPos[0,0];
				m_SetDeckCoverItem[1].localPosition = CoverItemPos[0,1];
				
				nTemp = nItem + 1;
			}
			
			nCheck = Util.PopupBox.GetInstance().m_nCheckIdx2[0];
		}
		else 
		{
			if(nItem == (Util.PopupBox.GetInstance().m_nSetDeckCount2 - 1))	
			{
				m_SetDeckCoverItem[0].localPosition = CoverItemPos[1,0];
				m_SetDeckCoverItem[1].localPosition = CoverItemPos[1,1];
				
				nTemp = nItem - 1;
			}
			else 
			{
				m_SetDeckCoverItem[0].localPosition = CoverItemPos[0,0];
				m_SetDeckCoverItem[1].localPosition = CoverItemPos[0,1];
				
				nTemp = nItem + 1;
			}
			
			nCheck = Util.PopupBox.GetInstance().m_nCheckIdx2[1];
		}
		
		int Team = 0;
		// Team index is converted from the database value of the entry's first team.
		Team = Database.GetInstance().GetTeamIndexDBToClient(PlayerData.GetInstance().m_SetDeckList[nItem].team[0]);
		
		// Only for the "kr" locale, indices outside 0..17 are forced to 18; for example, -1 or 20
		// both become 18. Other locales use the index unchanged.
		if(Game_Setting.Get_Local().Equals("kr"))
		{
			if(Team > 17 || Team < 0)
				Team = 18;
		}
		
		ObjectTools.findChild<UITexture>(m_SetDeckCoverItem[0].gameObject, "0.Team").mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(Team, true));
		ObjectTools.findChild<UILabel>(m_SetDeckCoverItem[0].gameObject, "1.Name").text = PlayerData.GetInstance().m_SetDeckList[nItem].name;
		
		// The check sprite is on only when the entry's idx equals the checked id stored for the
		// active panel.
		if(nCheck == PlayerData.GetInstance().m_SetDeckList[nItem].idx) {
			ObjectTools.findChild<UISprite>(m_SetDeckCoverItem[0].gameObject, "2.Check").spriteName = "common_check_icon";	
		} else {
			ObjectTools.findChild<UISprite>(m_SetDeckCoverItem[0].gameObject, "2.Check").spriteName = "common_check_icon_off";	
		}
		
		// Only the tapped entry's description is shown; the neighbour slot gets its logo, name and
		// check state but no description.
		m_SetDeckCoverDesc.text = Utility.GetInstance().ChangeStringColorFormat(PlayerData.GetInstance().m_SetDeckList[nItem].desc);
		
		Team = Database.GetInstance().GetTeamIndexDBToClient(PlayerData.GetInstance().m_SetDeckList[nTemp].team[0]);
		
		if(Game_Setting.Get_Local().Equals("kr"))
		{
			if(Team > 17 || Team < 0)
				Team = 18;
		}
		
		ObjectTools.findChild<UITexture>(m_SetDeckCoverItem[1].gameObject, "0.Team").mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(Team, true));
		ObjectTools.findChild<UILabel>(m_SetDeckCoverItem[1].gameObject, "1.Name").text = PlayerData.GetInstance().m_SetDeckList[nTemp].name;
		
		if(nCheck == PlayerData.GetInstance().m_SetDeckList[nTemp].idx) {
			ObjectTools.findChild<UISprite>(m_SetDeckCoverItem[1].gameObject, "2.Check").spriteName = "common_check_icon";	
		} else {
			ObjectTools.findChild<UISprite>(m_SetDeckCoverItem[1].gameObject, "2.Check").spriteName = "common_check_icon_off";	
		}
	}
	
	/// <summary>
	/// Called by both tab handlers as well as by the close button.
	/// </summary>
	public void CallBackSetDeckItemClose()
	{
		m_SetDeckCover.SetActive(false);
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11);
	}
	
	public void CallBackSortCutBtn(GameObject _Button)
	{
		//바로가기 버튼
		int nKey = int.Parse(_Button.transform.parent.parent.name);	
		// The button's name must parse as the mode number.
		int nMode = int.Parse(_Button.name);	 //부족 : 1, 교체: 2

		//출석부가 있는 경우, 바로가기 버튼을 누르고 구입 창을 나가면 출석부 창이 다시 뜨지 않는 현상 수정
		#region
		if (AchieveManager.instance.IsNewReturnMissionUser() == true && nMode == 1) {
            Mission_NewReturnUser newReturnUserInfo = GameObject.FindObjectOfType<Mission_NewReturnUser>();
            if (newReturnUserInfo != null && newReturnUserInfo.gameObject.activeSelf == true) {
                newReturnUserInfo.gameObject.SetActive(false);
            }
        }
        #endregion
		
		//확인 및 테스트 버튼 
	
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		// The delegate runs with 1 before the popup at nKey and its companion at nKey + 1 are
		// deleted.
		if (clickDelegate != null)
			clickDelegate(1);
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		Util.PopupBox.GetInstance().DeletePopup((nKey + 1));
		
		Sound_Control.GetInstance().Stop_Sound();
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		// In SHOP with a nonzero middle tab, mode 2 clears all popups, switches to ITEM and ends
		// here. Otherwise the web view is re-enabled and handling continues below.
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {
			if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
				if(nMode == 2) {
					Util.PopupBox.GetInstance().DeletePopupAll();
					ViewManager.GetInstance().ChangeView(eMANU.ITEM);
					return;
				}
				NewShopPage.GetInstance().WebViewEnable(0);
			}
			
		} else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		} 
		
		// Outside ITEM view, mode 1 closes the top frame's popup if its key is not -1. When
		// m_nMainType is 7 it also hides the ranking page, then clears all popups and opens ITEM.
		// Mode 2 clears m_bShopPage and all popups and requests the player list. With a zero
		// middle tab in SHOP, mode 2 lands here. Any other mode does nothing more.
		if(UIManager.ViewManager.GetInstance().m_eViewMode != UIManager.eMANU.ITEM) {
			if(nMode == 1) { //바로가기이고 인벤페이지가 아니면 
				Indicator.GetInstance().Active();	
				if(Frame_Top.GetInstance().m_nPopupKey != -1) {
					Util.PopupBox.GetInstance().DeletePopup(Frame_Top.GetInstance().m_nPopupKey);
					Frame_Top.GetInstance().m_nPopupKey = -1;
				} 
				if(Frame_Top.GetInstance().m_nMainType == 7) {
					RankingPage.GetInstance().Hide_RankignPage();	
				}

				Util.PopupBox.GetInstance().DeletePopupAll();
				ViewManager.GetInstance().ChangeView(eMANU.ITEM);
				return;
			} else if(nMode == 2) {
				Director.MenuDirector.GetInstance().m_bShopPage = false;
				Indicator.GetInstance().Active();
				Util.PopupBox.GetInstance().DeletePopupAll();
				Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_PLAYERLIST);	
				return;
			}
		} 
	}
	
	/// <summary>
	/// Same as CallBackOk but with no busy check, and the delegate runs before deletion.
	/// </summary>
	public void CallBackGoChallengeBtn(GameObject _Button)
	{
		//붙기 버튼
		int nKey = int.Parse(_Button.transform.parent.name);	
	
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		if (clickDelegate != null)
			clickDelegate(1);
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}
	
	/// <summary>
	/// Closes a pair of popups (nKey and nKey + 1) after the delegate runs with 0, and stops any
	/// playing sound before the close effect.
	/// </summary>
	public void CallBackAcquireClose(GameObject _Button)
	{
		int nKey = int.Parse(_Button.transform.parent.parent.name);	
		
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		if (clickDelegate != null)
			clickDelegate(0);
		
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		Util.PopupBox.GetInstance().DeletePopup((nKey + 1));
		
		Sound_Control.GetInstance().Stop_Sound();
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21);
		
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {
			if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
				NewShopPage.GetInstance().WebViewEnable(0);
			}
		} else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		} 
	}
	
	public void CallBackTeamSelectBtn(GameObject _Button)
	{
		//팀선택
		int nTeamIdx = int.Parse(_Button.name);
		
		// Clears the "Select" marker on the siblings named "0" through "8", then marks the clicked
		// one, so only one team appears selected.
		for(int i = 0 ; i < 9 ; i++) {
			GameObject Element = ObjectTools.findChild(_Button.transform.parent.gameObject, i.ToString(), true);
			ObjectTools.findChild(Element, "Select", true).SetActive(false);
		}
		ObjectTools.findChild(_Button, "Select", true).SetActive(true);
	    
		Net_Data.GetInstance().m_nShop_ChangeTeam =	nTeamIdx;
	}
	
	/// <summary>
	/// Ignores its argument and quits the application.
	/// </summary>
	public void CallBackTeamChangeEvent(int i)
	{
		Util.Utility.GetInstance().AppQuit();
	}
	
	/// <summary>
	/// Returns false for null, or when any word-list entry occurs as a substring and that entry's
	/// usestate is not 1. Entries with usestate 1 never block. An empty list or no match returns
	/// true.
	/// </summary>
	public bool Check_Filtering(string strText)
	{
		if(strText == null) return false;
		
		for(int i = 0 ; i < Database.GetInstance().m_listworngward.Count ; i++) {
			int nCheck = strText.IndexOf(Database.GetInstance().m_listworngward[i].message);
			if(nCheck != -1) {
				if(Database.GetInstance().m_listworngward[i].usestate != 1) {
					return false;
				}
			}
		}
		
		return true;
	}
	
	public void CallBackSingleLevelSetting(GameObject _Button)
	{
		// The button's name must be the level number; it is stored before the creation request is
		// sent.
		int nLevel = int.Parse(_Button.name);
		Net_Data.GetInstance().m_nSingleLevel = nLevel;
		
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_SINGLE_PENNANTRACECREATE);		
	}
	
	public void CallBackSingleLevelPrevBtn(GameObject _Button)
	{
		// The key is read from three levels above the button.
		int nKey = int.Parse(_Button.transform.parent.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(nKey);	
		// No season is made: back to the mode select the season page was chosen from.
		MenuDirector.GetInstance().m_nModeSelectPage = 1;
		UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.MODESELECT1);
	}
	
	public void CallBackTeamInfo(GameObject _Button)
	{
		//팀 정보
		Util.PopupBox.GetInstance().SetTeamInfoBox();
		
	}
	
	/// <summary>
	/// Ignores its argument. It resets director and network state, clears each league team slot up
	/// to the schedule's m_nMaxTeam, and turns auto-login off before loading the "Menu_Download"
	/// scene.
	/// </summary>
	public void CallBackKakaoLogout(int value)
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		
		MenuDirector.GetInstance().m_nResultMode = 0;
		MenuDirector.GetInstance().m_bChallengeMode = false;
		
		Net_Data.GetInstance().m_strSend_OtherNick = null;
		
		for(int i = 0 ; i<PennantData.GetInstance().m_stSchedule.m_nMaxTeam ; i++) {
			PlayerData.GetInstance().m_LeagueTeam[i] = null;
		}
		PlayerData.GetInstance().m_bLoad = false;
		MenuDirector.GetInstance().m_bAutoLogin = false;
		
		Net_Data.GetInstance().nDoNotShowIntro = 0;
		Util.Utility.GetInstance().Next_Scenes("Menu_Download");
	}
	
	/// <summary>
	/// Only 1 acts. The equip request is sent only if an owned item has index m_nBuyWearEquipIndex,
	/// and the break keeps it to one request even if several items match.
	/// </summary>
	public void CallBackWearOK(int value)
	{
		if(value ==1) //ok
		{
			Net_Data.GetInstance().m_nEquipBuyWear = value;
			
			//장착할 아이템 인덱스 설정
			for(int i = 0 ; i < Net_Data.GetInstance().m_stEquipHaveList.Count ; i++ )
			{
				if(Net_Data.GetInstance().m_stEquipHaveList[i].nIndex == Net_Data.GetInstance().m_nBuyWearEquipIndex)
				{
					Net_Mgr.GetInstance().Web_Request(eWEBCOMM.ITEM_EQUIPMENTUSE);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The scout request is sent before the popup is removed.
	/// </summary>
	public void CallBackScoutYes(GameObject _Button)
	{
		//스카우트 팝업 YES 버튼
		int nKey = int.Parse(_Button.transform.parent.name);
	
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20);
		
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_SCOUTREPORTGETPLAYER);

		Util.PopupBox.GetInstance().DeletePopup(nKey);	
	}

	public void CallBackScoutCencel(GameObject _Button)
	{
		//스카우트 팝업 Cencel 버튼
		int nKey = int.Parse(_Button.transform.parent.name);
	
		Util.PopupBox.GetInstance().DeletePopup(nKey);	
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21);
	}

	/// <summary>
	/// Returns true when it has shown a shortage popup, and false when the price is affordable or
	/// nPriceType is not 0, 1 or 4. The comparison is strict: price 500 against a balance of 300
	/// shows the popup, and a price equal to the balance returns false. TypeFree popups are used
	/// while an upgrade-effect or retry popup instance exists; TypeA popups are used otherwise.
	/// </summary>
	public bool PriceCheck(int nPriceType, int nPrice)
	{
		switch(nPriceType) {
		case 0: //구단
			if(UpGradeEffectPopup.pInstance != null) {
				// Type 0 checks nGuny and sets m_nPricebuyTab to 1 before offering PriceBuyEvent.
				if( nPrice > UserInfo.GetInstance().m_stUserInfo.nGuny ){
					
					Net_Data.GetInstance().m_nPricebuyTab = 1;
					string strCash = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0");
		        	Util.PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.NONO, string.Empty, strCash, new PopupCtrl.SelectIconDelegate(PriceBuyEvent), -1, 3330, -720, null);	
					return true;
				}
			} else if(GradeUpRetryPopup.pInstance != null) {
				if( nPrice > UserInfo.GetInstance().m_stUserInfo.nGuny ){
					
					Net_Data.GetInstance().m_nPricebuyTab = 1;
					string strCash = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0");
		        	Util.PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.NONO, string.Empty, strCash, new PopupCtrl.SelectIconDelegate(PriceBuyEvent), -1, 3330, -720, null);	
					return true;
				}
			} else {
				if( nPrice > UserInfo.GetInstance().m_stUserInfo.nGuny ){
					
					Net_Data.GetInstance().m_nPricebuyTab = 1;
					string strCash = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0");
					Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), strCash, "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(GetInstance().PriceBuyEvent), -1000, 0, false, false, 0, 0);
					return true;
				}
			}
			break;
		case 1: //캐쉬
			if(UpGradeEffectPopup.pInstance != null) {
				// Type 1 checks nCash and sets m_nPricebuyTab to 0.
				if( nPrice > UserInfo.GetInstance().m_stUserInfo.nCash ){
					
					Net_Data.GetInstance().m_nPricebuyTab = 0;
					string strGold = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_1");
		       		Util.PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.NONO, string.Empty, strGold, new PopupCtrl.SelectIconDelegate(PriceBuyEvent), -1, 3330, -720, null);	
					return true;
				}
			} else if(GradeUpRetryPopup.pInstance != null) {
				if( nPrice > UserInfo.GetInstance().m_stUserInfo.nCash ){
					
					Net_Data.GetInstance().m_nPricebuyTab = 0;
					string strGold = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_1");
		       		Util.PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.NONO, string.Empty, strGold, new PopupCtrl.SelectIconDelegate(PriceBuyEvent), -1, 3330, -720, null);	
					return true;
				}
			} else {
				if( nPrice > UserInfo.GetInstance().m_stUserInfo.nCash ) {				
					Net_Data.GetInstance().m_nPricebuyTab = 0;
					string strGold = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_1");
					Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), strGold, "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(PriceBuyEvent), -1000, 0, false, false, 0, 0);
					return true;
				}
			}
			break;
		case 4: //소셜
			// For type 4, while either upgrade popup exists, the method returns true without
			// comparing the price. Guests get a message with no callback; other users get a popup
			// that routes to CallBackFriend.
			if(UpGradeEffectPopup.pInstance != null) {
				if( MenuDirector.GetInstance().m_bGuest == true) {
					string strGuest = BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7");
		        	Util.PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.NONO, string.Empty, strGuest, null, -1, 3330, -720, null);		
				}else {
					string strSocial = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_4");
		        	Util.PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.NONO, string.Empty, strSocial, new PopupCtrl.SelectIconDelegate(CallBackFriend), -1, 3330, -720, null);	
				}
				return true;
			} else if(GradeUpRetryPopup.pInstance != null) {
				if( MenuDirector.GetInstance().m_bGuest == true) {
					string strGuest = BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7");
		        	Util.PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.NONO, string.Empty, strGuest, null, -1, 3330, -720, null);		
				}else {
					string strSocial = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_4");
		        	Util.PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.NONO, string.Empty, strSocial, new PopupCtrl.SelectIconDelegate(CallBackFriend), -1, 3330, -720, null);	
				}
				return true;
			} else {

				// Without those popups, type 4 compares the price with nSocialPoint, and the guest
				// and CallBackFriend split applies only when the balance is short.
				if(nPrice > UserInfo.GetInstance().m_stUserInfo.nSocialPoint) {	
					if( MenuDirector.GetInstance().m_bGuest == true) {
						Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7"), "common2_icon_nono", string.Empty, null, 0, 0, false, false, 0, 0);
					} else {
						Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_4"), "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(CallBackFriend), -1000, 0, false, false, 0, 0);
					}
					return true;
				}
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// 0 does nothing. Guests get a fixed literal message; other users see the indicator and go to
	/// friend management.
	/// </summary>
	public void CallBackFriend(int value)
	{
		if(value == 0) return;
		//교체할 친구 선택
		if(Director.MenuDirector.GetInstance().m_bGuest == true) {
			Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "게스트 유저는\n친구관리를 이용하실 수 없습니다.", "common2_icon_nono", string.Empty, null, 0, 0, false, false, 0, 0);
		} else {
			Indicator.GetInstance().setMainVisible(true);
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_18);
			Net_FriendManagement.GetInstance().GoToFriendManagementMenu();
		}
	}
	
	public void CallBackStardiumLevelUp(int value)
	{
		//경기장 구단 연습실 강화
		if(value == 0) return;
		
		// Cost is the stadium level times 10000; for example, level 3 costs 30000. A cost above
		// nGuny shows the shortage popup and returns without sending the level-up request.
		if(Net_Data.GetInstance().m_stRecv_StadiumMar.nlevel * 10000 > UserInfo.GetInstance().m_stUserInfo.nGuny) {
			Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0"), "common2_icon_nono", string.Empty, new PopupCtrl.SelectIconDelegate(GetInstance().PriceBuyEvent), -1000, 0, false, false, 0, 0);
			return;
		}
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_STADIUMLEVELUP);
	}
	
	public void CallBackFriendStadium(int value)
	{
		//친구 경기장 이동
		if(value == 0) return;
		
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_STADIUMVISIT);	
	}
	
	/// <summary>
	/// Deletes the popup and its companion at nKey + 1, with the key taken from the parent.
	/// </summary>
	public void CallBackGoldenClose(GameObject _Button)
	{
		//닫기
		int nKey = int.Parse(_Button.transform.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(nKey);		
		Util.PopupBox.GetInstance().DeletePopup((nKey + 1));		
	}
	
	/// <summary>
	/// Deletes both popups first, then runs the delegate with 1, so the callback runs after the
	/// popups are gone. It then clears the busy flag and unlocks buttons.
	/// </summary>
	public void CallBackWearBtn(GameObject _Button)
	{
		//아이템 착용
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		int nKey = int.Parse(_Button.transform.parent.parent.name);	
	
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		Util.PopupBox.GetInstance().DeletePopup((nKey + 1));
		if (clickDelegate != null)
			clickDelegate(1);
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
		
		Net_Data.GetInstance().SetButtonUnlock();
	}
	
	/// <summary>
	/// Same flow as the plain accept handlers, with the delegate run after deletion.
	/// </summary>
	public void CallBackRandomFriendYes(GameObject _Button)
	{
		//대결하기
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		int nKey = int.Parse(_Button.transform.parent.name);	
	
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		
		if (clickDelegate != null)	clickDelegate(1);
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {
			if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
				NewShopPage.GetInstance().WebViewEnable(0);
			}
			
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}	
			
	}
	
	/// <summary>
	/// Reads the delegate from the error-popup registry. DeleteErrorPopupAll then removes every
	/// error popup, not only the one at nKey.
	/// </summary>
	public void CallBackErrorYes(GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		int nKey = int.Parse(_Button.transform.parent.name);
		
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetErrorPopupEvent(nKey);
		if (clickDelegate != null)
			clickDelegate(1);
		Util.PopupBox.GetInstance().DeleteErrorPopupAll();
		
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {
			if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
				NewShopPage.GetInstance().WebViewEnable(0);
			}
			
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
		
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {
			if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
				NewShopPage.GetInstance().WebViewEnable(0);
			}
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;	
	}
	
	/// <summary>
	/// Error counterpart of a close: the delegate runs with 0 and every error popup is removed.
	/// </summary>
	public void CallBackErrorClose(GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21);
		int nKey = int.Parse(_Button.transform.parent.name);
		
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetErrorPopupEvent(nKey);
		if (clickDelegate != null)
			clickDelegate(0);
		Util.PopupBox.GetInstance().DeleteErrorPopupAll();
		
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {
			if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
				NewShopPage.GetInstance().WebViewEnable(0);
			}
			
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
	}
	
	/// <summary>
	/// Ignores its argument and quits the application.
	/// </summary>
	public void CallBack_KakaoLogOutSuccessEvnet(int value)
	{
		Util.Utility.GetInstance().AppQuit();
	}
	
	/// <summary>
	/// Loads "Menu_Download" directly through Application.LoadLevel, without the state resets done
	/// in CallBackKakaoLogout.
	/// </summary>
	public void CallBack_GameLeaveCancel(int value)
	{
		Application.LoadLevel("Menu_Download");
    }
	
	public void CallBack_RePlayOk(GameObject _Button)
	{
		//리플레이 확인
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		int nKey = int.Parse(_Button.transform.parent.name);		
	
		Util.PopupBox.GetInstance().DeletePopup(nKey);
	    Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
    }
	
	public void CallBack_VIP_Info()
	{
		// Shows the VIP info for the stadium-time reward type.
		VipMgr.GetInstance().CallBack_VIP_Info(EnumList.eVIP_REWARD_TYPE.STADIUM_TIME);
	}

	public void CallBack_TeamPowInfoBox()
	{
		// Does nothing unless the user's UI concept has show_team equal to 1.
		if(Data_Base.UserInfo.GetInstance().m_stUiConcept.show_team == 1)
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
			PopupBox.GetInstance().SetTeamPowInfoBox();
		}
	}
	
	/// <summary>
	/// Same as CallBackYes, except the key is read from the grandparent.
	/// </summary>
	public void CallBack_Yes(GameObject _Button)
	{
		//재경기 승인
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
		int nKey = int.Parse(_Button.transform.parent.parent.name);		
	
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		if (clickDelegate != null)
			clickDelegate(1);
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {			
			if(NewShopPage.GetInstance().m_nTopTab != 0) {
				if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
					NewShopPage.GetInstance().WebViewEnable(0);
				}
			}						
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}

		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}
	
	/// <summary>
	/// Same as CallBackNo, except the key is read from the grandparent.
	/// </summary>
	public void CallBack_No(GameObject _Button)
	{
		//닫기
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21);
		int nKey = int.Parse(_Button.transform.parent.parent.name);		
	
		SelectIconDelegate clickDelegate = Util.PopupBox.GetInstance().GetPopupEvent(nKey);	   
		Util.PopupBox.GetInstance().DeletePopup(nKey);
		if (clickDelegate != null)
			clickDelegate(0);
		
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) {			
			if(NewShopPage.GetInstance().m_nTopTab != 0) {
				if(NewShopPage.GetInstance().m_nMiddleTab != 0) {
					NewShopPage.GetInstance().WebViewEnable(0);
				}
			}						
		} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM) {
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
		
		Net_Data.GetInstance().SetButtonUnlock();		
	}
}
