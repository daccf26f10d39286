/*
 * Drives the in-shop currency store panel, which has three tabs. Each tab handler turns on one
 * middle and one bottom panel group, turns the other two off, and records the active kind in
 * m_nMaguShop_Type. The premium tab shows either the first smart package, when that list is
 * non-empty, or the monthly pass, whose look depends on whether the month event is running. Buy
 * handlers read the recorded kind and the selection indices held by NewShopPage, copy the product
 * data into Net_Data's exchange fields and send an ITEM_TEMP_CASHSAVE request. A present popup is
 * loaded and parented here, and the page's web view is disabled while it is shown and re-enabled
 * when it is destroyed.
 */
using UnityEngine;

public class MaguballShop : MonoBehaviour
{
	public GameObject m_OldObj_Tab;
	public GameObject m_OldObj_Inbox;

	/// <summary>
	/// Indexed in tab order. Each tab handler touches indices 0 to 2 of this array and of m_Bottom,
	/// so both need at least three elements.
	/// </summary>
	public GameObject[] m_Mid;		//0 : Premium, 1 : Normal, 2 : Discount
	public GameObject[] m_Bottom;		//0 : Premium, 1 : Normal, 2 : Discount

	public UISprite[] m_Tabs;		//0 : Premium, 1 : Normal, 2 : Discount
	/// <summary>
	/// Placed at the selected tab's local position whenever a tab handler runs.
	/// </summary>
	public Transform m_BlinkLight;

	public UITexture m_PremiumItemBanner;

	/// <summary>
	/// The discount view writes m_ItemName at index 1. m_ItemDesc, m_PriceText and m_PriceMark are
	/// written at index 0 by the premium and smart package views and at index 2 by the discount
	/// view.
	/// </summary>
	public UILabel[] m_ItemName;
	public UILabel[] m_ItemDesc;
	public UILabel[] m_PriceText;
	public UISprite[] m_PriceMark;

	public UILabel m_DiscountItem_Quantity;
	public GameObject m_Premium_BuyButton;

	//For New Monthly Payment Module
	public GameObject m_D_DayObj;
	/// <summary>
	/// Two labels. The first gets the first line of a text resource; the second gets the second
	/// line formatted with the month event time.
	/// </summary>
	public UILabel[] m_D_Day;

	/// <summary>
	/// Shown over the discount buy button while the selected bargain item is not enabled.
	/// </summary>
	public GameObject m_DiscountItem_BuyButton_Block;

	public GameObject m_nDiscountItem_HighlightObj;

	/// <summary>
	/// Holds an eMAGUSHOP_TYPE value. BuyEvent_Premium branches on it, and the tab handlers for
	/// premium, normal and discount set it.
	/// </summary>
	public int m_nMaguShop_Type = (int)eMAGUSHOP_TYPE.eMAGUSHOP_TYPE_PREMIUM;

	/// <summary>
	/// Set by showMaguballPresentPopup and destroyed and nulled by hideMaguballPresentPopup.
	/// </summary>
	private GameObject m_objMaguballPresent = null;

	private enum eMAGUSHOP_ITEMNAME
	{
		eMAGUSHOP_ITEMNAME_LIST = 0,
		eMAGUSHOP_ITEMNAME_DISCOUNT,
		eMAGUSHOP_ITEMNAME_MAX
	};

	private enum eMAGUSHOP_TAB
	{
		eMAGUSHOP_TAB_PREMIUM = 0,
		eMAGUSHOP_TAB_NORMAL,
		eMAGUSHOP_TAB_DISCOUNT,
		eMAGUSHOP_TAB_MAX
	};

	/// <summary>
	/// PREMIUM through DISCOUNT use the same order as the tab enum. SMARTPACKAGE has no tab of its
	/// own and is shown inside the premium panels.
	/// </summary>
	public enum eMAGUSHOP_TYPE
	{
		eMAGUSHOP_TYPE_PREMIUM = 0,
		eMAGUSHOP_TYPE_NORMAL,
		eMAGUSHOP_TYPE_DISCOUNT,
		eMAGUSHOP_TYPE_SMARTPACKAGE,
		eMAGUSHOP_TYPE_MAX
	};

 public static MaguballShop pInstance = null;
 /// <summary>
 /// Caches the first scene object found by FindObjectOfType on first use, and returns null if none
 /// exists.
 /// </summary>
 public static MaguballShop GetInstance()
 {
  if( pInstance == null )
  {
   pInstance = (MaguballShop)FindObjectOfType( typeof(MaguballShop) );
  }
  
  return pInstance;
 }
 
 /// <summary>
 /// Clears the static cache so that a later GetInstance searches the scene again.
 /// </summary>
 void OnDestroy()
 {
  if( pInstance )
  {
   pInstance = null;
  }
 }

	public void OnClickMaguballShopTab_Premium()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_PREMIUM].spriteName = "common_tab_btn_2";
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_NORMAL].spriteName = "common_tab_btn_1";
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_DISCOUNT].spriteName = "common_tab_btn_1";
		m_BlinkLight.localPosition = m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_PREMIUM].transform.localPosition;

		m_Mid[0].SetActive(true);
		m_Mid[1].SetActive(false);
		m_Mid[2].SetActive(false);

		m_Bottom[0].SetActive(true);
		m_Bottom[1].SetActive(false);
		m_Bottom[2].SetActive(false);

		// A non-empty smart package list takes priority over the monthly pass. For example, with
		// one package pending, the premium panel shows that package and a buy goes through the
		// smart package branch.
		if(Data_Base.GunyCashData.GetInstance().m_stSmartPackageList.Count > 0) {
			m_nMaguShop_Type = (int)eMAGUSHOP_TYPE.eMAGUSHOP_TYPE_SMARTPACKAGE;
			SetSmartPackageShop();
		}
		else {
			m_nMaguShop_Type = (int)eMAGUSHOP_TYPE.eMAGUSHOP_TYPE_PREMIUM;
			SetPremiumShop();
		}
	}

	/// <summary>
	/// While the month event is active, the buy button is hidden and a remaining-time display
	/// replaces the price. Otherwise the monthly item selected in NewShopPage sets the banner, the
	/// description and the price.
	/// </summary>
	public void SetPremiumShop()
	{
		if(Data_Base.UserInfo.GetInstance().IsMonthEvent())
		{
			m_Premium_BuyButton.SetActive(false);

			m_D_DayObj.SetActive(true);

			char splitChar = (char)10;	// '\n'
			// The resource text needs at least two lines, and its second line is a format string
			// that receives the event time.
			string[] strSplit = BpTextResourceManager.GetInstance().GetStringWithKey("month_event_text5").Split(splitChar);

			m_D_Day[0].text = strSplit[0];
			m_D_Day[1].text = string.Format(strSplit[1], Data_Base.UserInfo.GetInstance().GetMonthEventTime());
			m_ItemDesc[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_LIST].text = BpTextResourceManager.GetInstance().GetStringWithKey("maguball_month_text2");
			m_PremiumItemBanner.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("m_market/s_premiumpackage");
		}
		else
		{
			// A first-time purchaser gets a different description key and a different banner
			// texture.
			if(Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[NewShopPage.GetInstance().m_nPremiumItem_Select].bFirstPurchase == true)
			{
				m_ItemDesc[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_LIST].text = BpTextResourceManager.GetInstance().GetStringWithKey("maguball_month_text1");
				m_PremiumItemBanner.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("m_market/s_premiumpackage_0");
			}
			else
			{
				m_ItemDesc[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_LIST].text = BpTextResourceManager.GetInstance().GetStringWithKey("maguball_month_text2");
				m_PremiumItemBanner.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("m_market/s_premiumpackage");
			}

			int nPrice = Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[NewShopPage.GetInstance().m_nPremiumItem_Select].nPrice;

			m_PriceText[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_LIST].text = Util.Utility.GetPriceString(nPrice);
			m_PriceMark[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_LIST].spriteName = CB_Util.GetInstance().Get_PriceType(3);
			m_Premium_BuyButton.SetActive(true);

			m_D_DayObj.SetActive(false);
		}
	}

	/// <summary>
	/// Marks the selected monthly item as no longer a first purchase, sets the month event state to
	/// 1 and stores remained_days as the event time. It then redraws the premium panel from this
	/// updated state.
	/// </summary>
	public void SetPremiumPurchased(int remained_days)
	{
		Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[NewShopPage.GetInstance().m_nPremiumItem_Select].bFirstPurchase = false;
		Data_Base.UserInfo.GetInstance().m_nMonthEventState = 1;
		
		Data_Base.UserInfo.GetInstance().m_nMonthEventTime = remained_days;

		SetPremiumShop();
	}


	public void OnClickMaguballShopTab_Normal()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_PREMIUM].spriteName = "common_tab_btn_1";
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_NORMAL].spriteName = "common_tab_btn_2";
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_DISCOUNT].spriteName = "common_tab_btn_1";
		m_BlinkLight.localPosition = m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_NORMAL].transform.localPosition;

		m_Mid[0].SetActive(false);
		m_Mid[1].SetActive(true);
		m_Mid[2].SetActive(false);

		m_Bottom[0].SetActive(false);
		m_Bottom[1].SetActive(true);
		m_Bottom[2].SetActive(false);

		// Only the panels and the type change; no normal-tab data is refreshed here.
		m_nMaguShop_Type = (int)eMAGUSHOP_TYPE.eMAGUSHOP_TYPE_NORMAL;
	}

	public void OnClickMaguballShopTab_Discount()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_PREMIUM].spriteName = "common_tab_btn_1";
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_NORMAL].spriteName = "common_tab_btn_1";
		m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_DISCOUNT].spriteName = "common_tab_btn_2";
		m_BlinkLight.localPosition = m_Tabs[(int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_DISCOUNT].transform.localPosition;

		m_Mid[0].SetActive(false);
		m_Mid[1].SetActive(false);
		m_Mid[2].SetActive(true);

		m_Bottom[0].SetActive(false);
		m_Bottom[1].SetActive(false);
		m_Bottom[2].SetActive(true);

		m_nMaguShop_Type = (int)eMAGUSHOP_TYPE.eMAGUSHOP_TYPE_DISCOUNT;
 
		// The discount list is rebuilt on NewShopPage before its current selection is read, so the
		// slot shows an item from the fresh list.
		NewShopPage.GetInstance().setDiscountItemList();

		SetDiscountItemSlotInfo(NewShopPage.GetInstance().m_nDiscountItem_Select);
	}

	/// <summary>
	/// nKey indexes m_stBargainSaleList and must be in range. It is also written back as
	/// NewShopPage's discount selection, which BuyEvent_DiscountItem reads.
	/// </summary>
	public void SetDiscountItemSlotInfo(int nKey)
	{
		m_ItemName[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_DISCOUNT].text = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].strGoodsName_Long;
		m_ItemDesc[2].text = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].strGoodsDesc;
		int nPrice = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].nPrice;
		m_PriceText[2].text = Util.Utility.GetPriceString(nPrice);
		m_PriceMark[2].spriteName = CB_Util.GetInstance().Get_PriceType(3);
		NewShopPage.GetInstance().m_nDiscountItem_Select = nKey;
		
		// Quantities outside the range 1 to 9999 hide the label.
		SetQuantityLabel(Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity);
		
		if(Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].bEnable == false)
		{
			m_DiscountItem_BuyButton_Block.SetActive(true);
		}
		else
		{
			m_DiscountItem_BuyButton_Block.SetActive(false);
		}
	}

	/// <summary>
	/// Returns early while Net_Data reports buttons locked. The smart package path always buys
	/// entry 0 of its list. The premium path requires entry 0 of the monthly list to be
	/// purchase-enabled, then buys the selected entry and sends zero as the exchange cash. Other
	/// types send nothing.
	/// </summary>
	public void BuyEvent_Premium()
	{
		if(Network_Web.Net_Data.GetInstance().CheckButtonLocking() == true) return;

		if(m_nMaguShop_Type == (int)eMAGUSHOP_TYPE.eMAGUSHOP_TYPE_SMARTPACKAGE) {
			if(Data_Base.GunyCashData.GetInstance().m_stSmartPackageList.Count > 0) {
				Network_Web.Net_Data.GetInstance().m_strExchangeKey = Data_Base.GunyCashData.GetInstance().m_stSmartPackageList[0].strProductID;
				Network_Web.Net_Data.GetInstance().m_nExchangeKey = Data_Base.GunyCashData.GetInstance().m_stSmartPackageList[0].nGoodsIndex;
				Network_Web.Net_Data.GetInstance().m_nExchangeCash = Data_Base.GunyCashData.GetInstance().m_stSmartPackageList[0].nMaguball;
				Network_Web.Net_Data.GetInstance().m_nExchangePrice = Data_Base.GunyCashData.GetInstance().m_stSmartPackageList[0].nGoodsPrice;
				// The exchange fields on Net_Data are filled first, then the request is sent.
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE);
			}
		}
		else if(m_nMaguShop_Type == (int)eMAGUSHOP_TYPE.eMAGUSHOP_TYPE_PREMIUM && Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[0].bPurchaseEnable == true)
		{
			Network_Web.Net_Data.GetInstance().m_strExchangeKey = Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[NewShopPage.GetInstance().m_nPremiumItem_Select].strProductID;
			Network_Web.Net_Data.GetInstance().m_nExchangeKey = Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[NewShopPage.GetInstance().m_nPremiumItem_Select].nIndex;
			Network_Web.Net_Data.GetInstance().m_nExchangeCash = 0;
			Network_Web.Net_Data.GetInstance().m_nExchangePrice = Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[NewShopPage.GetInstance().m_nPremiumItem_Select].nPrice;
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE);
		}
	}
	
	/// <summary>
	/// Guards twice: first the shared button lock, then m_bCash_Btn_Flag. That flag is set here
	/// before sending, so a repeat tap while it stays set returns without a second request.
	/// </summary>
	public void BuyEvent_DiscountItem()
	{
		if(Network_Web.Net_Data.GetInstance().CheckButtonLocking() == true) return;

		if(Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[NewShopPage.GetInstance().m_nDiscountItem_Select].bEnable)
		{
			if(Network_Web.Net_Data.GetInstance().m_bCash_Btn_Flag == true)
				return;
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			Network_Web.Net_Data.GetInstance().m_bCash_Btn_Flag = true;
			Network_Web.Net_Data.GetInstance().m_strExchangeKey = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[NewShopPage.GetInstance().m_nDiscountItem_Select].strProductID;
			Network_Web.Net_Data.GetInstance().m_nExchangeKey = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[NewShopPage.GetInstance().m_nDiscountItem_Select].nIndex;
			Network_Web.Net_Data.GetInstance().m_nExchangeCash = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[NewShopPage.GetInstance().m_nDiscountItem_Select].nCash;
			Network_Web.Net_Data.GetInstance().m_nExchangePrice = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[NewShopPage.GetInstance().m_nDiscountItem_Select].nPrice;
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE);
		}
	}

	/// <summary>
	/// For example, 5 shows the label formatted with 5, while 0, negative numbers and 10000 or more
	/// hide it.
	/// </summary>
	public void SetQuantityLabel(int number)
	{
		if(number > 0 && number < 10000)
		{
			m_DiscountItem_Quantity.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text67", number);
			m_DiscountItem_Quantity.gameObject.SetActive(true);
		}
		else
		{
			m_DiscountItem_Quantity.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Instantiates the loaded prefab as a child of this object at local z -200 with unit scale,
	/// then disables the page's web view with argument 0.
	/// </summary>
	public void showMaguballPresentPopup()
	{
GameObject _obj;
		_obj = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_market/MaguballPresentPopup");

		m_objMaguballPresent = Instantiate(_obj);
		m_objMaguballPresent.transform.parent 			= gameObject.transform;
		m_objMaguballPresent.transform.localPosition 	= new Vector3(0.0f, 0.0f, -200.0f);
   		m_objMaguballPresent.transform.localScale 		= Vector3.one;
		m_objMaguballPresent.SetActive (true);

		NewShopPage.GetInstance().WebViewDisable(0);
	}

	/// <summary>
	/// Reverses showMaguballPresentPopup and also releases Net_Data's button lock.
	/// </summary>
	public void hideMaguballPresentPopup()
	{
		Destroy(m_objMaguballPresent);
		m_objMaguballPresent = null;

		NewShopPage.GetInstance().WebViewEnable(0);

		Network_Web.Net_Data.GetInstance().SetButtonUnlock();
	}

	public void haveNoKakaoFriend()
	{
		Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
					BpTextResourceManager.GetInstance().GetStringWithKey("PresentPopup_text03") , "common2_icon_nono");

		// Invoke finds the method by its name string, so renaming hideMaguballPresentPopup would
		// silently stop this delayed hide.
		Invoke("hideMaguballPresentPopup", 0.33f);
	}

	/// <summary>
	/// Does nothing when the list is empty, which leaves the panel as it was. Otherwise it shows
	/// entry 0; for example, icon 2 loads the texture m_market/s_smartpackage_2.
	/// </summary>
	public void SetSmartPackageShop()
	{
        if(Data_Base.GunyCashData.GetInstance().m_stSmartPackageList.Count > 0) {
			m_ItemDesc[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_LIST].text = BpTextResourceManager.GetInstance().GetStringWithKey("maguball_month_text3");
			m_PremiumItemBanner.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_market/s_smartpackage_{0}", Data_Base.GunyCashData.GetInstance().m_stSmartPackageList[0].nIcon));

			int nPrice = Data_Base.GunyCashData.GetInstance().m_stSmartPackageList[0].nGoodsPrice;
			m_PriceText[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_LIST].text = Util.Utility.GetPriceString(nPrice);
			m_PriceMark[(int)eMAGUSHOP_ITEMNAME.eMAGUSHOP_ITEMNAME_LIST].spriteName = CB_Util.GetInstance().Get_PriceType(3);
			m_Premium_BuyButton.SetActive(true);
			m_D_DayObj.SetActive(false);
        }
	}

	/// <summary>
	/// Only redraws the smart package content. Unlike the other tab handlers, it does not switch
	/// panels, play a sound or change m_nMaguShop_Type.
	/// </summary>
	public void OnClickMaguballShopTab_SmartPackage()
	{
		SetSmartPackageShop();
	}

	/// <summary>
	/// Removes the front package, the one that the panel and BuyEvent_Premium use. The list must be
	/// non-empty, because RemoveAt(0) throws otherwise. The next view is another package if one
	/// remains, else the monthly pass if the event is active, else NewShopPage's currency panel.
	/// </summary>
	public void DeleteSmartPackage()
	{
		Data_Base.GunyCashData.GetInstance().m_stSmartPackageList.RemoveAt(0);

		if(Data_Base.GunyCashData.GetInstance().m_stSmartPackageList.Count > 0) {
        	OnClickMaguballShopTab_SmartPackage();
		}
		else if(Data_Base.UserInfo.GetInstance().IsMonthEvent()) {
			OnClickMaguballShopTab_Premium();
		}
		else {
			NewShopPage.GetInstance().MiddlePanel_MaguBall();
		}
	}
}
