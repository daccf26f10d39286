/*
 * Runs the equipment card reveal shown after buying from the shop (bShop true) or opening an
 * equipment box from the item page. Start hides the top frame and main camera, and captures the
 * item serial and count from Net_Data. Init fills the price or remaining-item label, creates one
 * card per valid index under the background slots, and sets the animator blend. It then schedules
 * SkipDisable and Music1, and records high-grade cards for chat and achievements. SkipDisable
 * sends the queued card data once, guarded by m_bSend, and schedules SetFinish. CardReBuy restores
 * the captured serial and count to offer the same purchase again, and Close restores whichever
 * page opened the popup.
 */
using UnityEngine;
using Data_Base;
using Network_Web;

public class EquipBuyPopup : MonoBehaviour
{
    public EquipCard[] m_Card;

    public Animator m_Anim;
    public Animation m_Animation;

    /// <summary>
    /// Static, so Init's assignment from m_HaveCnt makes the have-count label reachable without a
    /// reference to this instance.
    /// </summary>
    public static UILabel m_nHaveCnt;
    public UILabel m_HaveCnt;

    public GameObject[] m_EquipCardBG;
    GameObject[] m_EquipCard;

    public GameObject m_EffectOBJ;
    public GameObject m_CardActive;
    public GameObject m_SkipBtn;
    public GameObject m_Finished;
    public GameObject m_rePurchasePur;


    public UILabel[] m_Text;

    public UILabel[] m_GoldCnt;
    public UISprite m_GoldIcon;

    /// <summary>
    /// Captured in Start and again at the end of Init. CardReBuy writes them back into Net_Data,
    /// because SlotBuy overwrites m_nItemSerialIdx and m_nItemCnt.
    /// </summary>
    long serial;
    int tempCnt;
    /// <summary>
    /// Index into m_stShopEquipData in shop mode, or the selected item slot in item mode.
    /// </summary>
    int select;
    int goldType;
    int gold;

    bool m_bShop;

    /// <summary>
    /// Set by the first SkipDisable call so that card data is sent only once per popup.
    /// </summary>
    bool m_bSend = false;
    // Use this for initialization
    void Start ()
    {
        // The top frame is hidden for the whole reveal. Close and CallBackTeamManagement turn it
        // back on.
        Frame_Top.GetInstance().gameObject.SetActive(false);
        serial = Network_Web.Net_Data.GetInstance().m_nItemSerialIdx;
        tempCnt = Network_Web.Net_Data.GetInstance().m_nItemCnt;

        m_Text[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("new_interim_text5");
        m_Text[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("EquipPage_label28");
        // The main camera is hidden while the popup exists, and OnDestroy shows it again.
        MainMenu.GetInstance().SetCameraVisible( false );
    }


    void OnDestroy()
    {
        MainMenu.GetInstance().SetCameraVisible( true );
    }

    public void SkipBtn()
    {
        // The button is hidden before SkipDisable, so SkipDisable takes its immediate branch and
        // sends at once instead of after 1.2 seconds.
        m_SkipBtn.SetActive(false);
        SkipDisable();

        m_Anim.SetBool("Skip", true);
        Sound_Control.GetInstance().Stop_ALLPlay();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF25);
    }

    void SetFinish()
    {
        m_Finished.SetActive(true);
        // Reparented under the popup with unit scale so it renders in the popup's space.
        m_Finished.transform.parent = gameObject.transform;
        m_Finished.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// index must hold at least ten entries, because the counting loop reads index[0] to index[9].
    /// Negative entries mean no card. The popup's GameObject name must parse as an int, because it
    /// is stored as the popup key and int.Parse throws otherwise.
    /// </summary>
    public void Init( int[] index , int[] Chat_Index, bool bShop = true )
    {
        //? 로비카메라 10개 구석 중 1개 무작위 선택
        MainMenu.GetInstance().SetMainLobbyCameraFlag(false);

        // The reveal music is started with the bool false. Close and CallBackTeamManagement later
        // switch back to BGM_MAIN with true.
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM12,false);
        m_bShop = bShop;

        if ( bShop )
        {
            // The shop web view is disabled while the popup is open, and Close re-enables it.
            NewShopPage.GetInstance().WebViewDisable( (int)EnumList.eWEBVIEWTYPE.SHOP );

            select = NewShopPage.GetInstance().m_nSelect[(int)NewShopPage.eSELECT.EQUIP];
            int gold = 0;
            // Each price table is indexed by m_nItemCnt - 1, so m_nItemCnt must be at least 1.
            int nPriceType = Net_Data.GetInstance().m_stShopEquipData[select].nPriceType;
            int salePur = Net_Data.GetInstance().m_stShopEquipData[select].nSalePur;
            int eventCost = Net_Data.GetInstance().m_stShopEquipData[select].nEvent;
            float spikeSale = 0.0f;

            // The event price is used only when a sale percentage is set and the event type is 1
            // or 3. Otherwise a positive repurchase rate shows the sale marker, and otherwise the
            // plain price is used.
            if ( salePur > 0 && ( eventCost == 1 || eventCost == 3 ) )
            {
                gold = Net_Data.GetInstance().m_stShopEquipData[select].nEventPrice[Net_Data.GetInstance().m_nItemCnt - 1];
            }
            else if ( Network_Web.Net_Data.GetInstance().m_nRepurchasePur > 0 )
            {
                m_rePurchasePur.SetActive(true);
                gold = Net_Data.GetInstance().m_stShopEquipData[select].nPrice[Net_Data.GetInstance().m_nItemCnt - 1];
                gold = ( int )( gold - ( gold * ( spikeSale * 0.01f ) ) );

                // The rate is scaled by 0.0001 for display. For example, a rate of 1500 shows
                // "0.15% Sale".
                spikeSale = Net_Data.GetInstance().m_nRepurchasePur * 0.0001f;
                m_GoldCnt[1].text = string.Format( "{0}", gold );
                m_GoldCnt[2].text = string.Format( "{0}% Sale", spikeSale );
            }
            else
            {
                gold = Net_Data.GetInstance().m_stShopEquipData[select].nPrice[Net_Data.GetInstance().m_nItemCnt - 1];
            }

            m_GoldCnt[0].text = string.Format( "{0}", gold );
            m_GoldIcon.spriteName = CB_Util.GetInstance().Get_PriceType(nPriceType);

            int nCount = 0;

            // Counts the non-negative card indices among the first ten entries.
            for ( int j = 0; j < 10; j++)
            {
                if( index[j] >= 0 )
                {
                    nCount++;
                }
            }

            // Nine valid cards are treated as ten, so the card array and the animator use the
            // ten-card layout. One slot then stays empty.
            if(nCount == 9)
            {
                nCount = 10;
            }

            m_EquipCard = new GameObject[nCount];
            // Card j goes into background slot j, so m_EquipCardBG needs at least nCount entries.
            // Slots whose index is negative are left null.
            for ( int j = 0; j < nCount; j++ )
            {
                if ( index[j] >= 0 )
                {
                    // The new_equip concept flag chooses the card prefab and its draw method, and
                    // later also the data table used for chat and achievements.
                    if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1 )
                    {
                        m_EquipCard[j] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject( string.Format( "c_popup/Equip_Card_new" ) ) );
                        m_EquipCard[j].GetComponent<EquipCard>().DrawWearEquipCard_new( index[j] );
                    }
                    else
                    {
                        m_EquipCard[j] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject( string.Format( "c_popup/Equip_Card" ) ) );
                        m_EquipCard[j].GetComponent<EquipCard>().DrawWearEquipCard( index[j], 1 );
                    }

                    m_EquipCard[j].transform.parent = m_EquipCardBG[j].transform;
                    m_EquipCard[j].transform.transform.localPosition = Vector3.zero;
                    m_EquipCard[j].transform.localScale = new Vector3(1.2f,1.2f,1.2f);
                    // Colliders are disabled so the revealed cards don't react to touches.
                    m_EquipCard[j].GetComponent<BoxCollider>().enabled = false;
                }
            }

            // Counts 1, 3, 5 and 10 select blend values 0 to 3. Any other count leaves EquipEffect
            // unchanged.
            switch(nCount)
            {
                case 1:
                m_Anim.SetFloat("EquipEffect", 0);
                break;
                case 3:
                m_Anim.SetFloat("EquipEffect", 1);
                break;
                case 5:
                m_Anim.SetFloat("EquipEffect", 2);
                break;
                case 10:
                m_Anim.SetFloat("EquipEffect", 3);
                break;
            }
            m_nHaveCnt = m_HaveCnt;
            if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1 )
            {
                int cnt = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count;
                m_nHaveCnt.text = string.Format( "{0}/{1}", cnt, Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot );
            }
            else
            {
                m_nHaveCnt.text = string.Format( "{0}/{1}", Network_Web.Net_Data.GetInstance().m_nHaveEquipCnt , Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
            }
            // If the player hasn't skipped within three seconds, SkipDisable hides the button and
            // starts the send.
            Invoke("SkipDisable", 3f);

            Invoke("Music1", 0.2f);
            m_SkipBtn.SetActive(true);
            // The parsed popup name is stored so the shop page can find this popup. Close resets
            // the key to -1.
            NewShopPage.GetInstance().m_BuyPopupKey = int.Parse(name);
        }
        else
        {
            HaveItemPage.GetInstance().WepView_Disable();

            select = HaveItemPage.GetInstance().m_nSelect[0];
            // No currency applies when opening a box, so the price icon is hidden and the label
            // shows the remaining item count instead.
            m_GoldIcon.gameObject.SetActive(false);
            int nChk = HaveItemPage.GetInstance().m_nSelect[0];

            // m_nCover[0] of -1 means no box is selected, so the no-items text is shown.
            if ( HaveItemPage.GetInstance().m_nCover[0] != -1)
            {
                if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[nChk].nCount > 0)
                {
                    m_GoldCnt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardBuyEffectPopup_text8", Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[nChk].nCount);
                }
                else
                {
                    m_GoldCnt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardBuyEffectPopup_text7");
                }
            }
            else
            {
                m_GoldCnt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardBuyEffectPopup_text7");
            }

            // The labels are shifted because the gold icon is hidden.
            m_GoldCnt[0].transform.localPosition = new Vector3(83,0,0);
            m_Text[0].transform.localPosition = new Vector3(-45,0,0);

            int nCount = 0;

            for (int j = 0; j < 10; j++)
            {
                if (index[j] >= 0)
                {
                    nCount++;
                }
            }

            if (nCount == 9)
            {
                nCount = 10;
            }

            m_EquipCard = new GameObject[nCount];
            for (int j = 0; j < nCount; j++)
            {
                if (index[j] >= 0)
                {
                    if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1 )
                    {
                        m_EquipCard[j] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject( string.Format( "c_popup/Equip_Card_new" ) ) );
                        m_EquipCard[j].GetComponent<EquipCard>().DrawWearEquipCard_new( index[j] );
                    }
                    else
                    {
                        m_EquipCard[j] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject( string.Format( "c_popup/Equip_Card" ) ) );
                        m_EquipCard[j].GetComponent<EquipCard>().DrawWearEquipCard( index[j], 1 );
                    }

                    m_EquipCard[j].transform.parent = m_EquipCardBG[j].transform;
                    m_EquipCard[j].transform.transform.localPosition = Vector3.zero;
                    m_EquipCard[j].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    m_EquipCard[j].GetComponent<BoxCollider>().enabled = false;
                }
            }

            switch (nCount)
            {
                case 1:
                    m_Anim.SetFloat("EquipEffect", 0);
                    break;
                case 3:
                    m_Anim.SetFloat("EquipEffect", 1);
                    break;
                case 5:
                    m_Anim.SetFloat("EquipEffect", 2);
                    break;
                case 10:
                    m_Anim.SetFloat("EquipEffect", 3);
                    break;
            }
            m_nHaveCnt = m_HaveCnt;
            if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1 )
            {
                int cnt = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count;
                m_nHaveCnt.text = string.Format( "{0}/{1}", cnt, Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot );
            }
            else
            {
                m_nHaveCnt.text = string.Format("{0}/{1}", Network_Web.Net_Data.GetInstance().m_nHaveEquipCnt, Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
            }
            Invoke("SkipDisable", 3f);

            Invoke("Music1", 0.2f);
            m_SkipBtn.SetActive(true);
            HaveItemPage.GetInstance().m_BuyPopupKey = int.Parse(name);
        }

        // Re-captured after Init so CardReBuy restores the values for this purchase.
        serial = Network_Web.Net_Data.GetInstance().m_nItemSerialIdx;
        tempCnt = Network_Web.Net_Data.GetInstance().m_nItemCnt;

        if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1 )
        {
            SetEquipHaveData_new( Chat_Index, bShop );
        }
        else
        {
            SetEquipHaveData( Chat_Index, bShop );
        }
    }

    /// <summary>
    /// Runs 0.2 seconds after Init. It clears the menu button flag and plays the reveal sound.
    /// </summary>
    void Music1()
    {
        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF20);
    }

    /// <summary>
    /// Reached from the skip button (button already hidden) or from the three-second Invoke (button
    /// still visible). The first call sends immediately or after 1.2 seconds. Any later call
    /// returns early, so GetCardSend and SetFinish are scheduled only once.
    /// </summary>
    public void SkipDisable()
    {
        if (!m_SkipBtn.activeSelf)
        {
            if (m_bSend)
            {
                return;
            }
            m_bSend = true;
            GetCardSend();
        }
        else
        {
            if(m_bSend)
            {
                return;
            }
            m_bSend = true;
            m_SkipBtn.SetActive(false);
            Invoke("GetCardSend", 1.2f);
        }

        // Finish appears 1.4 seconds after the first call, just after the delayed send.
        Invoke("SetFinish", (1.0f + 0.4f));
    }

    /// <summary>
    /// For every valid index, counts one GET_EQUIPMENT achievement step. Cards of grade above 3
    /// also add a chat entry tagged as a shop purchase or a box opening, and grades 4, 5 and 6 add
    /// the matching tiered achievement.
    /// </summary>
    void SetEquipHaveData( int[] index, bool bShop = true )
    {// 카드를 획득하거나 구매하게 될경우 해당 카드가 N등급 이상일 경우 월드챗 업데이트
        ST_CHAT_HAVECARD Chat_Data = new ST_CHAT_HAVECARD();

        for (int j = 0; j < index.Length; j++)
        {
            if( index[j] >= 0 )
            {
                if (Data_Base.PlayerData.GetInstance().m_stAllEquipList[index[j]].nGrade > 3)
                {
                    if (bShop)
                    {
                        Chat_Data.gettype = (int)EnumList.eCHATGETTYPE.SHOP_USE;
                    }
                    else
                    {
                        Chat_Data.gettype = (int)EnumList.eCHATGETTYPE.BOX_OPEN;
                    }
                    Chat_Data.cardtype = (int)EnumList.eCHATTYPE.EQUIP;
                    Chat_Data.cardindex = index[j];
                    Chat_Data.level = Data_Base.PlayerData.GetInstance().m_stAllEquipList[index[j]].nLevel;
                    Chat_Data.grade = Data_Base.PlayerData.GetInstance().m_stAllEquipList[index[j]].nGrade;

                    Chat_Manager.GetInstance().Add_SendChatData(Chat_Data);

                    if(Chat_Data.grade == 4)
                    {
                        AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_EQUIPMENT_PLATINUM, 1);
                    }
                    else if(Chat_Data.grade == 5)
                    {
                        AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_EQUIPMENT_LEGEND, 1);
                    }
                    else if(Chat_Data.grade == 6)
                    {
                        AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_EQUIPMENT_ELITE, 1);
                    }
                }
                AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_EQUIPMENT, 1);
            }
        }
    }

    /// <summary>
    /// Same flow as SetEquipHaveData, but grades come from the m_dicEquipTable dictionary and the
    /// chat level is fixed at 1.
    /// </summary>
    void SetEquipHaveData_new( int[] index, bool bShop = true )
    {// 카드를 획득하거나 구매하게 될경우 해당 카드가 N등급 이상일 경우 월드챗 업데이트
        ST_CHAT_HAVECARD Chat_Data = new ST_CHAT_HAVECARD();

        for( int j = 0; j < index.Length; j++ )
        {
            if( index[j] >= 0 )
            {
                if( Data_Base.PlayerData.GetInstance().m_dicEquipTable[index[j]].grade > 3 )
                {
                    if( bShop )
                    {
                        Chat_Data.gettype = (int)EnumList.eCHATGETTYPE.SHOP_USE;
                    }
                    else
                    {
                        Chat_Data.gettype = (int)EnumList.eCHATGETTYPE.BOX_OPEN;
                    }
                    Chat_Data.cardtype = (int)EnumList.eCHATTYPE.EQUIP;
                    Chat_Data.cardindex = index[j];
                    Chat_Data.level = 1;
                    Chat_Data.grade = Data_Base.PlayerData.GetInstance().m_dicEquipTable[index[j]].grade;

                    Chat_Manager.GetInstance().Add_SendChatData( Chat_Data );

                    if( Chat_Data.grade == 4 )
                    {
                        AchieveManager.instance.UpdateProgress( EnumList.eACHIEVE.GET_EQUIPMENT_PLATINUM, 1 );
                    }
                    else if( Chat_Data.grade == 5 )
                    {
                        AchieveManager.instance.UpdateProgress( EnumList.eACHIEVE.GET_EQUIPMENT_LEGEND, 1 );
                    }
                    else if( Chat_Data.grade == 6 )
                    {
                        AchieveManager.instance.UpdateProgress( EnumList.eACHIEVE.GET_EQUIPMENT_ELITE, 1 );
                    }
                }
                AchieveManager.instance.UpdateProgress( EnumList.eACHIEVE.GET_EQUIPMENT, 1 );
            }
        }
    }

    /// <summary>
    /// Called through SkipDisable, whose m_bSend guard keeps it to one call per popup.
    /// </summary>
    public void GetCardSend()
    {
        Chat_Manager.GetInstance().Send_ItemData();
    }

    /// <summary>
    /// Leaves the reveal for the equipment view: removes this popup by its numeric name, restores
    /// the main music and re-shows the top frame.
    /// </summary>
    public void CallBackTeamManagement()
    {
        Indicator.GetInstance().Active();
        Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.EQUIT);
        Frame_Top.GetInstance().gameObject.SetActive(true);
    }

    /// <summary>
    /// The current slot capacity chooses the expansion tier. 50, 100 and 150 map to item counts 1,
    /// 2 and 3, costing 20, 50 and 80. At 200, a notice is shown and nothing is bought. Any other
    /// capacity leaves the cost at 0 and m_nItemCnt unchanged.
    /// </summary>
    public void SlotBuy()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);

        string title = Data_Base.Database.GetInstance().m_stUseItemInfo[100].strName; 
        string msg = BpTextResourceManager.GetInstance().GetStringWithKey("EquipBuyPopup_text1", Data_Base.Database.GetInstance().m_stUseItemInfo[100].strName);
        string tempdesc = string.Format( Util.Utility.GetInstance().ChangeStringColorFormat( Data_Base.Database.GetInstance().m_stUseItemInfo[100].strDesc ), Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
        int nGoldCnt = 0;
    
        if ( Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 50)
        {
            Net_Data.GetInstance().m_nItemCnt = 1;
            nGoldCnt = 20;
        }
        else if ( Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 100)
        {
            Net_Data.GetInstance().m_nItemCnt = 2;
            nGoldCnt = 50;
        }
        else if ( Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 150)
        {
            Net_Data.GetInstance().m_nItemCnt = 3;
            nGoldCnt = 80;
        }
        else if ( Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 200 )
        {

            Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey( "ui_itemTab_text8" ), BpTextResourceManager.GetInstance().GetStringWithKey("EquipBuyPopup_text2"), "common2_icon_nono", string.Empty );

            return;
        }

        string strOwn = string.Empty;
        // Serial 100 matches the m_stUseItemInfo[100] entry used for the title and text above.
        // This overwrite is why CardReBuy restores the saved serial.
        Net_Data.GetInstance().m_nItemSerialIdx = 100;

        // SlotBuyEvent receives the confirmation result.
        Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("EquipBuyPopup_text3"), tempdesc, msg, "card_icon_32", title, 1, nGoldCnt, strOwn, SlotBuyEvent, null, 0);

    }

    public void SlotBuyEvent(int value)
    {
        // 0 means the player declined, so no request is sent.
        if (value == 0)
        {
            return;
        }

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_EXPANDSLOT);
    }

    /// <summary>
    /// Undoes Init's setup for whichever page opened the popup: the shop mask, web view, key and
    /// position, or the item page, lobby camera flag, key and refresh. Then it re-shows the top
    /// frame.
    /// </summary>
    void Close()
    {
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        Util.PopupBox.GetInstance().DeletePopup( int.Parse( name ) );

        if( m_bShop )
        {
            NewShopPage.GetInstance().m_Mask.SetActive( false );

            Frame_Top.GetInstance().CallBackAllReflash(false);

            NewShopPage.GetInstance().m_BuyPopupKey = -1;
            NewShopPage.GetInstance().WebViewEnable( (int)EnumList.eWEBVIEWTYPE.SHOP );
            NewShopPage.GetInstance().m_NewShopPage.transform.localPosition = new Vector3( 0, 0, 0 );
        }
        else
        {
            MainMenu.GetInstance().off_BackGround();

            //? 로비카메라 10개 구석 중 1개 무작위 선택 활성
            MainMenu.GetInstance().SetMainLobbyCameraFlag(true);
            MainMenu.GetInstance().SetStadiumAni((int)MainMenu.eBG_TYPE.CARD);
            HaveItemPage.GetInstance().m_HaveItemPage.SetActive(true);
            HaveItemPage.GetInstance().m_BuyPopupKey = -1;
            HaveItemPage.GetInstance().Reflashed();
        }

        Frame_Top.GetInstance().gameObject.SetActive(true);         
    }

    void CardReBuy() //구매하기
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        // Restores the serial and count saved for this reveal, since other purchases such as
        // SlotBuy may have replaced them.
        Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = serial;
        Network_Web.Net_Data.GetInstance().m_nItemCnt = tempCnt;

        if (m_bShop)
        {

            string title = string.Empty;
            string msg = string.Empty;
            string strOwn = string.Empty;

            string count = string.Empty;
            string desc = string.Empty;
            string icon_Name = string.Empty;
            int nPrice = 0;

            // Both the bundle size and the price are read at m_nItemCnt - 1.
            count = Network_Web.Net_Data.GetInstance().m_stShopEquipData[select].nCount[Network_Web.Net_Data.GetInstance().m_nItemCnt - 1].ToString();
            msg = BpTextResourceManager.GetInstance().GetStringWithKey("EquipBuyPopup_text5", title, count);

            #region 구매 가격 및 세일 표시
            float spikeSale = 0.0f;
            spikeSale = Net_Data.GetInstance().m_nRepurchasePur * 0.0001f;

            int salePur = Net_Data.GetInstance().m_stShopEquipData[select].nSalePur;
            int eventCost = Net_Data.GetInstance().m_stShopEquipData[select].nEvent;

            if( salePur > 0 && ( eventCost == 1 || eventCost == 3 ) )
            {
                nPrice = Net_Data.GetInstance().m_stShopEquipData[select].nEventPrice[Net_Data.GetInstance().m_nItemCnt - 1];
            }
            else if ( Network_Web.Net_Data.GetInstance().m_nRepurchasePur > 0 )
            {
                nPrice = Net_Data.GetInstance().m_stShopEquipData[select].nPrice[Net_Data.GetInstance().m_nItemCnt - 1];
                // Applies the repurchase discount. For example, a rate of 1000 gives spikeSale
                // 0.1, so a price of 500 becomes 500 - 500 × 0.001 = 499.5, truncated to 499.
                nPrice = ( int )( nPrice - ( nPrice * ( spikeSale * 0.01f ) ) );
            }
            else
            {
                nPrice = Net_Data.GetInstance().m_stShopEquipData[select].nPrice[Net_Data.GetInstance().m_nItemCnt - 1];
            }

            string info = string.Empty;
            // Item counts 1 to 4 map to bundle labels "1", "3", "5" and "10". Any other count
            // leaves the label empty.
            switch( Net_Data.GetInstance().m_nItemCnt )
            {
                case 1:
                info = string.Format( "1");
                break;
                case 2:
                info = string.Format( "3" );
                break;
                case 3:
                info = string.Format( "5" );
                break;
                case 4:
                info = string.Format( "10" );
                break;
            }
            #endregion

            desc = Util.Utility.GetInstance().ChangeStringColorFormat(Network_Web.Net_Data.GetInstance().m_stShopEquipData[select].strDesc);
            icon_Name = string.Format("card_icon_{0}", Net_Data.GetInstance().m_stShopEquipData[select].nIcon);

            int nPriceType = Network_Web.Net_Data.GetInstance().m_stShopEquipData[select].nPriceType;

            // BuyEvent receives the confirmation result.
            Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("EquipBuyPopup_text3"), desc, msg, icon_Name, strOwn, nPriceType, nPrice, info, BuyEvent, null, 0);
        }
        else
        {
            int nCoverNum = HaveItemPage.GetInstance().m_nCover[0];

            // No box is selected, so a notice is shown and nothing is requested.
            if (nCoverNum == -1)
            {
                if( Network_Web.Net_Data.GetInstance().m_nPackageActive == 0 )
                {
                    Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey( "ui_itemTab_text8" ), BpTextResourceManager.GetInstance().GetStringWithKey( "HaveItemPage_text7" ), "common2_icon_nono", string.Empty );
                }
                else
                {
                    Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey( "ui_itemTab_text8" ), BpTextResourceManager.GetInstance().GetStringWithKey( "HaveItemPage_text7" ), "common2_icon_nono", string.Empty );
                }
                return;
            }

            if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[nCoverNum].nCount > 0)
            {
                // The popup key is stored so the item page can find this popup after the request.
                HaveItemPage.GetInstance().m_nCardWearBoxKey = int.Parse(name);
                if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1 )  //? 몬스터 반다나 스킬 테스트
                {
                    // Item indices 162 and 163 open the custom equip flow with choice 0 or 1. Any
                    // other item sends the gear gamble request.
                    switch( Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[HaveItemPage.GetInstance().m_nSelect[0]].nIdx )
                    {
                        case 162: //? 몬스터 반다나 A 
                        Util.PopupBox.GetInstance().SetCustomEquip( 0 );
                        break;

                        case 163: //? 몬스터 반다나 B
                        Util.PopupBox.GetInstance().SetCustomEquip( 1 );
                        break;

                        default:
                        Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_GEARGAMBLEUSE );
                        break;
                    }
                }
                else
                {
                    Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_USEEQUIPITEMCARD );
                }
            }
            else
            {
                Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey( "ui_itemTab_text8" ), BpTextResourceManager.GetInstance().GetStringWithKey( "HaveItemPage_text7" ), "common2_icon_nono", string.Empty );
            }
        }
    }    

    /// <summary>
    /// 0 means declined. Otherwise it sets the shop start entry, removes this popup and switches to
    /// the shop view.
    /// </summary>
    void CardShopDirect(int value)
    {
        if (value == 0)
        {
            return;
        }

        Director.MenuDirector.GetInstance().m_nShopStart[1] = 3;
        Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SHOP);
    }

    #region 구매 팝업창 Yes Call Back 함수
    /// <summary>
    /// 0 means declined. Otherwise it flags the request as a rebuy, then sends the buy request that
    /// matches the new_equip concept.
    /// </summary>
    public void BuyEvent(int value)
    {
        if (value == 0)
        {
            return;
        }

        Network_Web.Net_Data.GetInstance().m_EquipReBuy = 1;

        if( Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1 )
        {
            Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_GEARGAMBLEBUY );
        }
        else
        {
            Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EQUIPMENTBUY );
        }
    }
    #endregion 구매 팝업창 Yes Call Back 함수
}
