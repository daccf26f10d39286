/*
 * Drives the shop confirmation boxes for expanding player, social and equipment slots, changing
 * the team name or nickname, resetting a solo season and buying one mixed item. Each kind has a
 * Set_ method that plays a sound and requests the item list. Its Active_ method reads the use-item
 * table and the shop goods list and opens a price box. A callback then, unless the box returned 0,
 * copies values into Net_Data and sends the web request or opens an entry box. The shared
 * singleton carries m_nIteamCount from the box to its callback. The Fail_ handlers mark
 * m_ItemBuyType and restart the item list request.
 */
using UnityEngine;
using System;
using Util;
using Network_Web;
using Data_Base;

public class OutsidItemBuy_Util
{
	/// <summary>
	/// These are the purchase kinds recorded in m_ItemBuyType. In this class only pSlot, sSlot and
	/// eSlot are ever assigned, by the Fail_ handlers, and every Active_ method resets the value to
	/// None.
	/// </summary>
	public enum eType
	{
		None = 0,
		pSlot,			//선수슬롯
		sSlot,			//스킬슬롯
		eSlot,			//장비슬롯
		TeamChange,		//팀명 변경
		nickNameChange,	//닉네임 변경
        SeasonReset,    //시즌 리셋
        MixFortune,     //혼합 신통방통
		MAX
	}
	
	private static OutsidItemBuy_Util pInstance = null;

	/// <summary>
	/// Creates the instance lazily on the first call. Every caller then shares m_nIteamCount and
	/// m_ItemBuyType through this one object.
	/// </summary>
	public static OutsidItemBuy_Util GetInstance()
	{
		if( pInstance == null)
		{
			pInstance = new OutsidItemBuy_Util();
		}
		return pInstance;
	}

    /// <summary>
    /// Holds the tier count chosen by the last Active_ method, which the matching confirm callback
    /// copies into Net_Data.m_nItemCnt. The box must therefore be built before its callback fires.
    /// The team name box sets it to 0.
    /// </summary>
    int m_nIteamCount = 0;
	/// <summary>
	/// Cleared by each Active_ method when a box opens. Fail_pSlot, Fail_sSlot and Fail_eSlot set
	/// it just before they request the item list again.
	/// </summary>
	public OutsidItemBuy_Util.eType m_ItemBuyType = OutsidItemBuy_Util.eType.None;

	void Start () {
		pInstance = this;
	}

    /// <summary>
    /// Only plays a sound and asks for the item list; it opens no box itself.
    /// </summary>
    public void Set_pSlotBuyBox()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ITEMLIST);
    }
    /// <summary>
    /// Builds the purchase box for use item 19 and prices it by the player's current nSlot.
    /// </summary>
    public void Active_pSlotBuyBox()
    {
        m_ItemBuyType = OutsidItemBuy_Util.eType.None;
        int a_index = 1;
        int a_skil_icon = 0;
        string a_string_title = string.Empty;
        string a_string_mid = string.Empty;
        string a_string_bot = string.Empty;
        int a_iPrice  = 0;
        // a_nIndex starts as the use-item id, so it can read the name, icon and description. The
        // loop below then reuses it as a position in stGoodsUseItem.
        Int64 a_nIndex = 19;
        a_skil_icon = Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].nIcon;

        // Stages the buy data for item 19 before the box opens. The confirm callback only adds the
        // count and serial.
        Net_Data.GetInstance().Web_SetPostData_CardBuy((int)(a_nIndex), a_index);

        a_string_title = Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strName;

        a_string_mid = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text23", Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strName);
        // The description is colour-formatted first, then the current nSlot is substituted into
        // its {0} placeholder.
        a_string_bot = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot);

        // Linear search for the shop entry whose nIdx equals 19. If none matches, a_nIndex keeps
        // 19 and that value is used as the list position.
        for (int i = 0; i < Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Count; ++i)
        {
            if (Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[i].nIdx == a_nIndex)
            {
                a_nIndex = i;
                break;
            }
        }


        // Each exact slot count picks a price column and a tier count; for example, nSlot 150
        // reads nPrice[2] and sets m_nIteamCount to 3. At 300 and above a notice box is shown
        // instead and no purchase box opens. Any other value, such as 120, skips every branch, so
        // a_iPrice stays 0 and m_nIteamCount keeps its previous value.
        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 50)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[0];
            m_nIteamCount = 1;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 100)
        {
			a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[1];
            m_nIteamCount = 2;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 150)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[2];
            m_nIteamCount = 3;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 200)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[3];
            m_nIteamCount = 4;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 250)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[4];
            m_nIteamCount = 5;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot >= 300)
        {
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text24"), "common2_icon_nono");
            return;
        }

        string a_string = string.Empty;

        // The icon name pads the int icon to two digits, so icon 7 gives card_icon_07. pSlotEvnet
        // receives the box's result value.
        PopupBox.GetInstance().SetPopupBox_TypeD(
            BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text17"),
            a_string_bot,
            a_string_mid,
            string.Format( "card_icon_{0:00}", a_skil_icon)
            , a_string_title,
            a_index,
            a_iPrice,
            a_string, new PopupCtrl.SelectIconDelegate(pSlotEvnet), null );

    }

	/// <summary>
	/// Returns early on 0. Any other value copies the tier count and item id 19 into Net_Data and
	/// requests the slot expansion.
	/// </summary>
	public void pSlotEvnet(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }
        Net_Data.GetInstance().m_nItemCnt = m_nIteamCount;
        Net_Data.GetInstance().m_nItemSerialIdx = 19;
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_EXPANDSLOT);
    }

    /// <summary>
    /// Retry path that marks the purchase as pSlot, asks for the item list again and unlocks button
    /// input through Net_Data.
    /// </summary>
    public void Fail_pSlot(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }
		m_ItemBuyType = OutsidItemBuy_Util.eType.pSlot;
        Set_pSlotBuyBox();
        Net_Data.GetInstance().SetButtonUnlock();
    }


    /// <summary>
    /// Follows the same flow as the player slot box, but for use item 99 and tiered by nSocialSlot.
    /// </summary>
    public void Active_sSlotBuyBox()
    {
		m_ItemBuyType = OutsidItemBuy_Util.eType.None;
        int a_index = 1;
        int a_skil_icon = 0;
        string a_string_title = string.Empty;
        string a_string_mid = string.Empty;
        string a_string_bot = string.Empty;
        int a_iPrice = 0;
        Int64 a_nIndex = 99;
        a_skil_icon = Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].nIcon;

        Net_Data.GetInstance().Web_SetPostData_CardBuy((int)(a_nIndex), a_index);
        
        a_string_title = Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strName;

        a_string_mid = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text23", Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strName);
        a_string_bot = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot);

        for (int i = 0; i < Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Count; ++i)
        {
            if (Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[i].nIdx == a_nIndex)
            {
                a_nIndex = i;
                break;
            }
        }


        // 500 reads nPrice[0] with count 1, and 750 reads nPrice[1] with count 2. Exactly 1000
        // shows the limit notice and returns. Any other value opens the box with price 0 and the
        // previous tier count.
        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot == 500)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[0];
            m_nIteamCount = 1;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot == 750)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[1];
            m_nIteamCount = 2;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot == 1000)
        {
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text24"), "common2_icon_nono");
            return;
        }

        string a_string = string.Empty;

        PopupBox.GetInstance().SetPopupBox_TypeD(
            BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text17"),
            a_string_bot,
            a_string_mid,
            string.Format("card_icon_{0:00}", a_skil_icon)
            , a_string_title,
            a_index,
            a_iPrice,
            a_string, new PopupCtrl.SelectIconDelegate(sSlotEvnet), null );

    }

    /// <summary>
    /// Sends the same expansion request as pSlotEvnet, but with item id 99.
    /// </summary>
    public void sSlotEvnet(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }
        Net_Data.GetInstance().m_nItemCnt = m_nIteamCount;
        Net_Data.GetInstance().m_nItemSerialIdx = 99;
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_EXPANDSLOT);
    }



    /// <summary>
    /// Marks the purchase as sSlot and reuses Set_pSlotBuyBox, which only plays the sound and
    /// requests the item list. m_ItemBuyType is therefore the only thing that differs from the
    /// pSlot retry.
    /// </summary>
    public void Fail_sSlot(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }
		m_ItemBuyType = OutsidItemBuy_Util.eType.sSlot;
        Set_pSlotBuyBox();
        Net_Data.GetInstance().SetButtonUnlock();
    }

    public void Set_eSlotBuyBox()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ITEMLIST);
    }
    /// <summary>
    /// Follows the same flow for use item 100, tiered by nEquipSlot.
    /// </summary>
    public void Active_eSlotBuyBox()
    {
		m_ItemBuyType = OutsidItemBuy_Util.eType.None;
        int a_index = 1;
        int a_skil_icon = 0;
        string a_string_title = string.Empty;
        string a_string_mid = string.Empty;
        string a_string_bot = string.Empty;
        int a_iPrice = 0;
        Int64 a_nIndex = 100;
        a_skil_icon = Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].nIcon;

        Net_Data.GetInstance().Web_SetPostData_CardBuy((int)(a_nIndex), a_index);

        a_string_title = Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strName;

        a_string_mid = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text23", Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strName);
        a_string_bot = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[(int)(a_nIndex)].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);

        for (int i = 0; i < Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Count; ++i)
        {
            if (Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[i].nIdx == a_nIndex)
            {
                a_nIndex = i;
                break;
            }
        }


        // 50, 100 and 150 map to nPrice[0] through nPrice[2] with counts 1 to 3. 200 and above
        // show the limit notice. Other values fall through with price 0.
        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 50)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[0];
            m_nIteamCount = 1;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 100)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[1];
            m_nIteamCount = 2;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 150)
        {
            a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[(int)a_nIndex].nPrice[2];
            m_nIteamCount = 3;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot >= 200)
        {
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text24"), "common2_icon_nono");
            return;
        }

        string a_string = string.Empty;

        PopupBox.GetInstance().SetPopupBox_TypeD(
            BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text17"),
            a_string_bot,
            a_string_mid,
            string.Format("card_icon_{0:00}", a_skil_icon)
            , a_string_title,
            a_index,
            a_iPrice,
            a_string, new PopupCtrl.SelectIconDelegate(eSlotEvnet), null );

    }

    /// <summary>
    /// Returns early on 0; otherwise it sets item id 100 with the stored tier count and requests
    /// the expansion.
    /// </summary>
    public void eSlotEvnet(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }
        Net_Data.GetInstance().m_nItemCnt = m_nIteamCount;
        Net_Data.GetInstance().m_nItemSerialIdx = 100;
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_EXPANDSLOT);
    }



    /// <summary>
    /// Marks the purchase as eSlot, requests the item list again and unlocks button input.
    /// </summary>
    public void Fail_eSlot(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }
		m_ItemBuyType = OutsidItemBuy_Util.eType.eSlot;
        Set_eSlotBuyBox();
        Net_Data.GetInstance().SetButtonUnlock();
    }

    /// <summary>
    /// Works like the slot Set_ methods but plays sound MEFF02.
    /// </summary>
    public void Set_TeamChangeBox()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ITEMLIST);
    }

    /// <summary>
    /// Builds the team name box for use item 27 at a single price taken from nPrice[0].
    /// </summary>
    public void Active_TeamChangeBox()
    {
		m_ItemBuyType = OutsidItemBuy_Util.eType.None;
        string a_string_title = string.Empty;
        string a_string_mid = string.Empty;
        string a_string_bot = string.Empty;
        string a_string_icon = string.Empty;
        int a_iPrice = 0;
        int a_nCurIndex = 27;

        // The buy data is staged here and again after m_nSend_Type is set to 2 below; both calls
        // pass the same arguments.
        Net_Data.GetInstance().Web_SetPostData_CardBuy(a_nCurIndex, 1);

        a_string_title = Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].strName;
        a_string_mid = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text23", Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].strName);
        a_string_bot = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot);

		// nIcon is turned into a string before formatting, so the 00 format is not applied and
		// icon 7 yields card_icon_7. The slot boxes pass the int and yield card_icon_07.
		a_string_icon = string.Format("card_icon_{0:00}", Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].nIcon.ToString());

        Net_Data.GetInstance().m_nSend_Type = 2;
        Net_Data.GetInstance().Web_SetPostData_CardBuy(a_nCurIndex, 1);

        for (int i = 0; i < Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Count; ++i)
        {
            if (Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[i].nIdx == a_nCurIndex)
            {
                a_nCurIndex = i;
                break;
            }
        }

        a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[a_nCurIndex].nPrice[0];
        // This 0 is what TeamChangeEvnet copies into m_nItemCnt.
        m_nIteamCount = 0;

        string a_string = string.Empty;

        PopupBox.GetInstance().SetPopupBox_TypeD(
            BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text15")
            , a_string_bot
            , a_string_mid
            , a_string_icon
            , a_string_title
            , 1
            , a_iPrice
            , a_string
            , new PopupCtrl.SelectIconDelegate(TeamChangeEvnet), null );
    }

    /// <summary>
    /// On confirm it stores count 0 and item id 27 in Net_Data, then opens the team name entry box
    /// instead of sending a request.
    /// </summary>
    public void TeamChangeEvnet(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }
        Net_Data.GetInstance().m_nItemCnt = m_nIteamCount;
        Net_Data.GetInstance().m_nItemSerialIdx = 27;
        PopupBox.GetInstance().SetTeamChangeBox(null);
    }

    //////////////////////////////////////////////////////
    //닉네임 변경
    public void Set_NickNameChangeBox()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ITEMLIST);
    }
    /// <summary>
    /// Skips the price box and opens the nickname entry box directly.
    /// </summary>
    public void Active_NickNameChangeBox()
    {
		m_ItemBuyType = OutsidItemBuy_Util.eType.None;
        PopupBox.GetInstance().SetNicNameChangeBox(null);
     
    }

    //////////////////////////////////////////////////////
    //시즌 솔로 리셋
    public void Set_SeasonResetBox()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ITEMLIST);
    }
    /// <summary>
    /// Builds the season reset box for use item 97. Unlike the slot boxes, it stages no buy data,
    /// and its confirm sends a season reset request rather than an item purchase.
    /// </summary>
    public void Active_SeasonResetBox()
    {
        m_ItemBuyType = OutsidItemBuy_Util.eType.None;
        string a_string_title = string.Empty;
        string a_string_mid = string.Empty;
        string a_string_bot = string.Empty;
        string a_string_icon = string.Empty;
        int a_iPrice = 0;
        int a_nCurIndex = 97;


        a_string_title = Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].strName;
        a_string_bot = Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].strDesc);

        a_string_icon = string.Format("card_icon_{0:00}", Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].nIcon.ToString());

        // The middle text passes the item name and the number 1 to the text key.
        a_string_mid = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text29", a_string_title, 1);

        Net_Data.GetInstance().m_nSend_Type = 2;
        // Price type 1 is stored on PopupBox and passed back as the TypeD price-type argument
        // below.
        PopupBox.GetInstance().m_nShopPriceType = 1;

        for (int i = 0; i < Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Count; ++i)
        {
            if (Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[i].nIdx == a_nCurIndex)
            {
                a_nCurIndex = i;
                break;
            }
        }

        a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[a_nCurIndex].nPrice[0];

        string a_string = string.Empty;

        PopupBox.GetInstance().SetPopupBox_TypeD(
            BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text30")
            , a_string_bot
            , a_string_mid
            , a_string_icon
            , a_string_title
            , PopupBox.GetInstance().m_nShopPriceType
            , a_iPrice
            , a_string
            , new PopupCtrl.SelectIconDelegate(SeasonResetEvent), null, 1);
    }

    /// <summary>
    /// Returns early on 0; otherwise it requests GAME_SINGLE_SEASONRESET with whatever Net_Data
    /// already holds.
    /// </summary>
    public void SeasonResetEvent(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET);
    }

    //////////////////////////////////////////////////////
    //혼합 신통방통
    public void Set_MixFortuneBox()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ITEMLIST);
    }
    /// <summary>
    /// Builds the box for use item 10. Its buy data is staged from the matching shop entry instead
    /// of the raw id.
    /// </summary>
    public void Active_MixFortuneBox()
    {
        m_ItemBuyType = OutsidItemBuy_Util.eType.None;
        string a_string_title = string.Empty;
        string a_string_mid = string.Empty;
        string a_string_bot = string.Empty;
        string a_string_icon = string.Empty;
        int a_iPrice = 0;
        int a_nCurIndex = 10;


        // Here a_string_bot holds the name and a_string_title the description. They are passed to
        // TypeD in swapped order below, so the box gets the description second and the name fifth,
        // as the other boxes do.
        a_string_bot = Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].strName;
        a_string_title = Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].strDesc);

        a_string_icon = string.Format("card_icon_{0:00}", Data_Base.Database.GetInstance().m_stUseItemInfo[a_nCurIndex].nIcon.ToString());

        a_string_mid = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text29", a_string_bot, 1);

        Net_Data.GetInstance().m_nSend_Type = 2;
        PopupBox.GetInstance().m_nShopPriceType = 1;

        for (int i = 0; i < Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem.Count; ++i)
        {
            if (Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[i].nIdx == a_nCurIndex)
            {
                a_nCurIndex = i;
                break;
            }
        }

        // Stages the shop entry's nIdx with its first bundle size minus one; for example,
        // nBundle[0] of 1 sends 0.
        Net_Data.GetInstance().Web_SetPostData_CardBuy(Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[a_nCurIndex].nIdx, Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[a_nCurIndex].nBundle[0] - 1);
        // Overwrites the price type 1 set above with the shop entry's own priceType.
        PopupBox.GetInstance().m_nShopPriceType = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[a_nCurIndex].priceType;

        a_iPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[a_nCurIndex].nPrice[0];

        string a_string = string.Empty;

        PopupBox.GetInstance().SetPopupBox_TypeD(
            BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text30")
            , a_string_title
            , a_string_mid
            , a_string_icon
            , a_string_bot
            , PopupBox.GetInstance().m_nShopPriceType
            , a_iPrice
            , a_string
            , new PopupCtrl.SelectIconDelegate(MixFortuneEvnet), null, 1);
    }

    /// <summary>
    /// Returns early on 0; otherwise it requests ITEM_USEITEMBUY using the data staged in
    /// Active_MixFortuneBox.
    /// </summary>
    public void MixFortuneEvnet(int value)
    {
        if (value == 0)      // cancel
        {
            return;
        }
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMBUY);
    }
}
