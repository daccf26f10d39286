/*
 * Runs the card-pack purchase and item-use reveal popup. A pack image fills in, a clip panel
 * shrinks away, card slots drop in and each drawn card is revealed behind a finish effect. After
 * that, a close button, a repurchase price and a stress-reward gauge appear. Set_CardBuyWear is
 * the entry point: it picks the shop path (SetBuy) or the item-use path (SetWaer) from the current
 * view mode, and both paths call SetCardBG to bind drawn cards into slots and SetDownCard to start
 * the timed sequence. FixedUpdate advances the step held in m_nState and the gauge flags, while
 * Invoke calls later steps by method name, so renaming an invoked method breaks the chain.
 * Purchase inputs and results pass through shared singletons (Net_Data, CardShopData, NewShopPage,
 * HaveItemPage), and the popup's GameObject name must parse as an integer because it is the
 * PopupBox key.
 */
using UnityEngine;
using System;
using Network;
using Network_Web;
using Util;
using Data_Base;
using Director;

/// <summary>
/// Every method below reads and writes those singletons directly, so the order in which
/// Set_CardBuyWear, the Invoke timers and the button callbacks run decides what state the next step
/// sees.
/// </summary>
public class CardBuyEffectPopup : MonoBehaviour
{
    public UITexture m_DownCard;
    /// <summary>
    /// Fly-in cards; a single card uses element 1, and a pack of n cards uses elements 0 to n-1.
    /// </summary>
    public GameObject[] m_FlyCard;
    public UIPanel m_SM_Card;
    public UITexture[] m_SM_SubCard;
    public UISprite m_GoldIcon;
    public UISprite m_Mask;
    public UILabel[] m_GoldCnt;
    public UILabel m_HaveCnt;
    public UILabel m_BuyWearText;
    public GameObject m_CloseButton;
    /// <summary>
    /// Result layouts for 1, 3, 5 and 10 cards in that order; SetCardBG looks up slot children by
    /// name inside the chosen one.
    /// </summary>
    public GameObject[] m_GetCard;
    /// <summary>
    /// One finish effect per card index; SetCardBG reparents each one under its card's slot.
    /// </summary>
    public GameObject[] m_FinishedEffect;
    public GameObject m_rePurchasePur;
    public GameObject[] m_TutorialSkip;
    public GameObject m_EffectOBJ;
    public GameObject m_SellPriceType;
    public GameObject m_PlusEffect;
    /// <summary>
    /// Reward card shown in the stress gauge; it is instantiated once from the RewardCard prefab in
    /// Set_StressSystem and redrawn on later calls.
    /// </summary>
    private RewardCard m_RewardCard;
 
    public GameObject m_StressSystem;  
    public GameObject[] m_StressParent;
    public GameObject[] m_StressGetCardPos;  
    public UIProgressBar m_StressBar;
    public UILabel m_StressText;
    /// <summary>
    /// Gauge units added so far by Action_StressBar; 1000 units per tick equal one percent, since
    /// 100000 is a full bar.
    /// </summary>
    int m_nProgressValue = 0;
    /// <summary>
    /// While true, FixedUpdate advances the stress gauge each tick; ActiveCloseBtn sets it and
    /// Action_StressBar clears it on reaching the target.
    /// </summary>
    public bool m_bProgressBar = false;
    /// <summary>
    /// While true and the gauge is idle, FixedUpdate moves the stress reward card through its
    /// up-then-down animation.
    /// </summary>
    public bool m_bUpAnim = false;
    public UILabel[] m_StressPopupText;

    /// <summary>
    /// Slot objects inside the active m_GetCard group that each drawn card is parented under;
    /// element i is the slot for card i.
    /// </summary>
    private GameObject[] m_SubGetCard;
    /// <summary>
    /// Drawn card objects aligned with m_SubGetCard; each stays hidden until the matching
    /// ActiveShopGetCard_N runs.
    /// </summary>
    private GameObject[] m_ShopGetCard;
    public UILabel[] m_CardCnt;

    /// <summary>
    /// Number of cards shown (1, 3, 5 or 10 after SetCardBG maps the tier); it selects the
    /// m_GetCard group and the number of fly and get sounds.
    /// </summary>
    private int m_nBuyCount = 0;
    /// <summary>
    /// Index of the goods entry on whichever shop panel was active at setup; later price reads use
    /// it even if the selection has since changed.
    /// </summary>
    private int m_nCBSelect = 0;
    /// <summary>
    /// Bundle index into nPrice and nBundle, equal to the sent tier minus one, so tier 2 (the
    /// three-card pack) gives 1.
    /// </summary>
    private int m_nCBBundle = 0;
    /// <summary>
    /// Shared loop counter reused by several loops in this class.
    /// </summary>
    private int i;
    /// <summary>
    /// Reveal step read by FixedUpdate: -1 idle, 0 filling the pack image, 1 shrinking the clip
    /// panel.
    /// </summary>
    private int m_nState;
    /// <summary>
    /// Item serial saved at setup so CardReBuy can write it back into Net_Data before a repeat
    /// purchase.
    /// </summary>
    private long select;

    /// <summary>
    /// Item count passed to Set_CardBuyWear on the item-use path; CardReBuy offers another use only
    /// while it is above zero.
    /// </summary>
    private int nWearCount = 0;
    private long nWearSerial = 0;

    public GameObject m_SkipOBJ;
    /// <summary>
    /// Set by SkipBtn; the delayed sound methods and SetSM_Card check it so that no reveal sounds
    /// play after a skip.
    /// </summary>
    private bool bSkip = false;

    /// <summary>
    /// Direction of the stress reward card animation; it starts upward, is cleared once the card
    /// passes y 1000, and nothing here sets it back.
    /// </summary>
    public bool m_bUp = true;
    private float m_fStressTime = 0.0f;

    /// <summary>
    /// True on the shop-purchase path and false on the item-use path; the repurchase discount is
    /// shown and applied only when true.
    /// </summary>
    private bool bBuy = true;
    /// <summary>
    /// Set by the first SetGetCard call so that a second call, such as the scheduled one still
    /// pending after a skip, plays no sounds.
    /// </summary>
    private bool bSkip2 = false;

    public GameObject m_PreeBuyEffect;
    public GameObject m_BonusCardEffect;



    private float[] m_MoveTime = new float[3];
    /// <summary>
    /// Rate used by FixedUpdate in both steps: fill amount added per tick in step 0, starting at
    /// 0.027 and accelerating, and clip height removed per tick in step 1 after AmountSM_Card sets
    /// it to 5.
    /// </summary>
    private float m_fSpeed = 0.027f; 



    /// <summary>
    /// Latest instance found or started; Start overwrites it, so with several popups alive it
    /// points at the last one to run Start.
    /// </summary>
    public static CardBuyEffectPopup pInstance = null;
    /// <summary>
    /// Returns the cached instance and falls back to a scene search when none is cached; the search
    /// yields null when no active popup exists.
    /// </summary>
    public static CardBuyEffectPopup GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = UnityEngine.Object.FindObjectOfType(typeof(CardBuyEffectPopup)) as CardBuyEffectPopup;
        }
        return pInstance;
    }

    /// <summary>
    /// Builds the stress gauge by moving the two get-card position holders, drawing the stress
    /// reward into the first stress parent, and setting the bar and label from nStartValue. Values
    /// use a 100000 scale, so nStartValue 45000 gives a bar value of 0.45 and the label
    /// "&lt;name&gt; 45%".
    /// </summary>
    public void Set_StressSystem()
    {
        m_StressGetCardPos[0].transform.localPosition = new Vector3(0, 20, 0);
        m_StressGetCardPos[1].transform.localPosition = new Vector3(0, 39, 0);
        m_StressSystem.SetActive(true);
        int nType = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nType;
        int nIndex = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nIndex;
        int nCount = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nCount;
        int nStartValue = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nStartValue;
        int nTargetValue = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nTargetValue;
        string strStressBarName = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.strName;

        // The prefab instance is created only once per popup, and its collider is disabled so the
        // card takes no clicks.
        if (m_RewardCard == null)
        {
            GameObject m_Prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
            GameObject m_obj = null;
            m_obj = Instantiate(m_Prefab, m_StressParent[0].transform.localPosition, m_StressParent[0].transform.rotation);
            m_obj.GetComponent<BoxCollider>().enabled = false;
            m_RewardCard = m_obj.GetComponent<RewardCard>();
        }

        m_RewardCard.DrawRewardCard(nType, nIndex, nCount, 0, m_StressParent[0]);
        // The panel depth takes the popup's numeric name so the reward card sorts with this popup;
        // a non-numeric name makes int.Parse throw.
        m_StressParent[0].GetComponent<UIPanel>().depth = int.Parse(this.name);
        // Card or equipment item indices hide the name label, but its text is still copied below.
        if (Utility.GetInstance().DB_Use_CardItemCheck(nIndex) || Utility.GetInstance().DB_Use_EquipItemCheck(nIndex))
            m_RewardCard.m_CardName.gameObject.SetActive(false);

        // The drawn name is stored back so Action_StressRewardCard can format it into the reward
        // popup message.
        CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.strItemName = m_RewardCard.m_CardName.text;



        // The bar wants 0 to 1 and the label wants a whole percent; the cast truncates, so 45990
        // shows 45%.
        m_StressBar.value = nStartValue * 0.00001f;
        m_StressText.text = string.Format("{0} {1}%", strStressBarName, (int)(nStartValue * 0.001f)); 
    }

    /// <summary>
    /// Called once per FixedUpdate while m_bProgressBar is set, adding one percent each tick. With
    /// nStartValue 45000 and nTargetValue 60000, the fifteenth tick reaches 60000, stops the gauge
    /// and pins the bar at the target.
    /// </summary>
    public void Action_StressBar()
    {
        m_nProgressValue += 1000;
        int nTargetValue = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nTargetValue;
        int nStartValue = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nStartValue;
        int nValue = nStartValue + m_nProgressValue;
        string strStressBarName = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.strName;

        m_StressBar.value = nValue * 0.00001f;   
        m_StressText.text = string.Format("{0} {1}%", strStressBarName, (int)(nValue * 0.001f)); 

        // Reaching the target commits it as the new start value, so the shop sees the filled
        // amount afterwards.
        if (nValue >= nTargetValue)
        {
            m_bProgressBar = false;
            Sound_Control.GetInstance().Stop_Sound();
            
            CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nStartValue = nTargetValue;
            m_StressText.text = string.Format("{0} {1}%", strStressBarName, (int)(nTargetValue * 0.001f));
            m_StressBar.value = nTargetValue * 0.00001f;

            // n_bCheck marks a gauge that pays a reward: the gauge wraps to zero, the flag is
            // cleared, the shop page rebuilds its own gauge, and the reward card animation starts.
            if (CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.n_bCheck)
            {
                CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nStartValue = 0;
                m_StressBar.value = 0;
                m_StressText.text = string.Format("{0} {1}%", strStressBarName, 0);
                CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.n_bCheck = false;

                NewShopPage.GetInstance().Set_StressSystem();
                m_bUpAnim = true;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF16);
            }
        }
    }

    /// <summary>
    /// Called per FixedUpdate while m_bUpAnim is set. The card rises 60 units per tick at x -265
    /// until y reaches 1000, which takes 17 ticks from y 0. The reward popup then opens and the
    /// card drops 60 per tick at x 0 until it is snapped to y 47.
    /// </summary>
    public void Action_StressRewardCard()
    {
        if (m_bUpAnim)
        {
            if (m_bUp)
            {
                m_StressParent[0].transform.localPosition = new Vector3(-265, m_StressParent[0].transform.localPosition.y + 60.0f, 0);
                if (m_StressParent[0].transform.localPosition.y >= 1000)
                {
                    m_bUp = false;

                    // Full scale is restored at the top so the card comes back down at full size.
                    m_StressParent[0].transform.localScale = new Vector3(1, 1, 1);

                   

                    m_StressParent[1].SetActive(true);

                    // strItemName was filled by Set_StressSystem from the drawn card's label.
                    string strItemName = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.strItemName;
                    string Text1 = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("rewardPopup_00"), strItemName);
                    m_StressPopupText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
                    m_StressPopupText[1].text = Text1;
                    m_StressPopupText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardBuyEffectPopup_label1");

                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);
                }
            }
            else
            {
                m_StressParent[0].transform.localPosition = new Vector3(0, m_StressParent[0].transform.localPosition.y - 60.0f, 0);
                if (m_StressParent[0].transform.localPosition.y <= 47)
                {
                    m_bUpAnim = false;
                    m_StressParent[0].transform.localPosition = new Vector3(0, 47, 0);
                }
            }
        }
    }

    /// <summary>
    /// Reward popup confirm: closes the popup and parks the card, shrunk to 0.4, at (-265, -124).
    /// </summary>
    public void CallBack_StressYes()
    {
        m_StressParent[1].SetActive(false);

        m_StressParent[0].transform.localScale = new Vector3(0.4f, 0.4f, 1);   
        m_StressParent[0].transform.localPosition = new Vector3(-265, -124, 0);
    }

    /// <summary>
    /// Puts the stress card back at full scale on the parent's origin; the value argument is
    /// ignored.
    /// </summary>
    public void CallBack_StressEvent(int value)
    {
        m_StressParent[0].transform.localScale = Vector3.one;
        m_StressParent[0].transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// Cancels pending Invoke timers so none fire during shutdown.
    /// </summary>
    void OnApplicationQuit()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Drops the card arrays and has DrawPlayerCard remove the shop buy list that SetCardBG built
    /// through InitShopBuyList.
    /// </summary>
    void OnDestroy()
    {
        m_ShopGetCard = null;
        m_SubGetCard = null;

        DrawPlayerCard.GetInstance().RemoveShopBuyList();
    }


    /// <summary>
    /// Registers this popup as the singleton, replacing any earlier one.
    /// </summary>
    void Start()
    {
        pInstance = this;
    }

    /// <summary>
    /// Leaves the reveal music by pausing the main track and restarting BGM_MAIN; every close path
    /// calls it.
    /// </summary>
    void SoundStop()
    {
        Sound_Control.GetInstance().Pause_Music_Main();
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);
    }

    /// <summary>
    /// Skip button: jumps straight to the result layout. It hides the effect layer, shows the group
    /// for m_nBuyCount, sets bSkip so delayed reveal sounds stay silent, shows the repurchase price
    /// and calls SetGetCard at once; a SetGetCard call that FixedUpdate scheduled may still fire
    /// later, and bSkip2 keeps it quiet.
    /// </summary>
    public void SkipBtn()
    {
        m_EffectOBJ.SetActive(false);

        // The shop tutorial popup is raised here because ActiveCloseBtn stops raising it once
        // bSkip is set.
        if (MenuDirector.GetInstance().m_bTutorial)
        {
            if (!TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_SHOP_2))
            {
                TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_SHOP_2, 0);
            }
        }
        
        CB_Util.GetInstance().LabelManegement(gameObject, "CardBuyEffectPopup_label0", 4);

        // Groups 0 to 3 hold the 1, 3, 5 and 10 card layouts; any other count shows no group.
        switch (m_nBuyCount)
        {
            case 1: m_GetCard[0].SetActive(true); break;
            case 3: m_GetCard[1].SetActive(true); break;
            case 5: m_GetCard[2].SetActive(true); break;
            case 10: m_GetCard[3].SetActive(true); break;
        }
        SkipGet_Card();

        bSkip = true;

        // The discount rate is stored in ten-thousandths of a percent: m_nRepurchasePur 150000
        // gives 15, so a price of 1000 becomes 1000 - 1000 * 0.15 = 850 and the label reads "15%
        // Sale".
        if (bBuy)
        {
            if (Net_Data.GetInstance().m_nRepurchasePur > 0)
            {
                m_rePurchasePur.SetActive(true);

                int nPriceType = 0;
                int nPrice = 0;

                // The price comes from whichever panel is active now, indexed by the selection and
                // bundle captured at setup; with neither panel active it stays 0.
                if (NewShopPage.GetInstance().m_LowPanel[0].activeSelf)
                {
                    nPrice = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].nPrice[m_nCBBundle];
                    nPriceType = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].priceType;
                }
                else if (NewShopPage.GetInstance().m_LowPanel[1].activeSelf)
                {
                    nPrice = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nPrice[m_nCBBundle];
                    nPriceType = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].priceType;
                }

                float m_nTemp = Net_Data.GetInstance().m_nRepurchasePur;
                m_nTemp = m_nTemp / 10000;
                nPrice = (int)(nPrice - (nPrice * (m_nTemp * 0.01f)));
                m_GoldCnt[1].text = nPrice.ToString();
                m_GoldCnt[2].text = string.Format("{0}% Sale", m_nTemp);

                // Price type 0 also shows the m_SellPriceType marker.
                if (nPriceType == 0)
                {
                    m_SellPriceType.SetActive(true);
                }
            }
        }
        
        Sound_Control.GetInstance().Pause_Music_Main();

        SetGetCard();
    }

    /// <summary>
    /// Sends the item data to chat; it runs each time the result layout is shown, so a skip and the
    /// scheduled SetGetCard both send it.
    /// </summary>
    void SkipGet_Card()
    {
        Chat_Manager.GetInstance().Send_ItemData();
    }

    /// <summary>
    /// Entry point after a purchase or item use; the caller fills Net_Data (send value, received
    /// cards, icon) first. It clears the fly and result groups and the gauge flag, then takes the
    /// item-use path in the ITEM view, or the shop path in the SHOP view or the card-buy tutorial.
    /// Finally it plays EFF110, sets m_bTeamNewIcon and stores 0 under the TeamNewIcon preference.
    /// </summary>
    public void Set_CardBuyWear(long serial, int count)
    {
        // Every fly and result object is hidden first, so only the ones chosen below appear.
        for (i = 0; i < m_FlyCard.Length; i++)
            m_FlyCard[i].SetActive(false);

        for (i = 0; i < m_GetCard.Length; i++)
            m_GetCard[i].SetActive(false);

        m_bProgressBar = false;

        // Item path: calls WepView_Disable and turns the web view off while the popup is up;
        // m_BuyPopupKey records this popup's key so Close can reset it.
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
        {
            HaveItemPage.GetInstance().WepView_Disable();
            HaveItemPage.GetInstance().m_BuyPopupKey = int.Parse(this.name);
            bBuy = false;

            nWearSerial = serial;
            nWearCount = count;
            SetWaer();

            m_BuyWearText.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text64");

            if (Net_Data.GetInstance().web != null)
                Net_Data.GetInstance().web.SetEnableWebView(false);
            HaveItemPage.GetInstance().bWebCheck = false;
        }
        else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP || Net_Data.GetInstance().m_nCardBuyTutorial == 1)
        {
            // Shop path: the stress gauge is built before SetBuy, so the reward card exists by the
            // time the reveal finishes.
            bBuy = true;

            Set_StressSystem();
            
            SetBuy();

            // Buy type values above 1 are reset to 0 after the shop setup.
            if (Net_Data.GetInstance().m_nCardBuyType > 1)
                Net_Data.GetInstance().m_nCardBuyType = 0;

            m_BuyWearText.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text65");
        }

        Sound_Control.GetInstance().Pause_Music_Main();

        Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF110, false);

        Net_Data.GetInstance().m_bTeamNewIcon = true;
        PlayerPrefs.SetInt("TeamNewIcon", 0);
    }

    /// <summary>
    /// Shop-path setup, in which m_nSend_ValueIdx holds the pack tier (1 to 4) that SetCardBG turns
    /// into a card count while binding slots. The fly cards are shown and the pack fill is
    /// scheduled. Price, currency icon and pack texture come from the active shop panel, and the
    /// tutorial uses a fixed pack icon instead.
    /// </summary>
    void SetBuy()
    {
        string File = string.Empty;

        m_nBuyCount = Net_Data.GetInstance().m_nSend_ValueIdx;
        SetCardBG(m_nBuyCount);
        // A single card uses fly card 1 rather than 0; larger packs light fly cards 0 to count
        // minus 1.
        if (m_nBuyCount == 1)
        {
            m_FlyCard[1].SetActive(true);
        }
        else
        {
            for (i = 0; i < m_nBuyCount; i++)
            {
                m_FlyCard[i].SetActive(true);
            }
        }
        // The step stays idle until Move_DownCard, scheduled by SetDownCard, switches it to 0.
        m_nState = -1;


        SetDownCard();

        m_HaveCnt.text = string.Format("{0}/{1}", PlayerData.GetInstance().m_stHavePlayer.count, UserInfo.GetInstance().m_stUserInfo.nSlot);

        // Tier 1 to 4 becomes bundle 0 to 3 for the nPrice and nBundle arrays.
        m_nCBBundle = Net_Data.GetInstance().m_nSend_ValueIdx - 1;

        m_TutorialSkip[1].SetActive(true);
        m_TutorialSkip[2].SetActive(true);

        if (Net_Data.GetInstance().m_nCardBuyTutorial != 1)
        {
            NewShopPage.GetInstance().InitMiddle_SCOUT();

            if (NewShopPage.GetInstance().m_LowPanel[0].activeSelf)
            {
                NewShopPage.GetInstance().WebViewDisable(0);
                m_nCBSelect = NewShopPage.GetInstance().m_nSelect[0];
                
                m_GoldCnt[0].text = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].nPrice[m_nCBBundle].ToString();

                int priceType = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].priceType;

                // Price type 0 sets m_nPricebuyTab to 1 and type 1 sets it to 0; other types leave
                // it unchanged.
                switch (priceType)
                {
                    case 0:
                        Net_Data.GetInstance().m_nPricebuyTab = 1;
                        break;
                    case 1:
                        Net_Data.GetInstance().m_nPricebuyTab = 0;
                        break;
                }

                m_GoldIcon.spriteName = CB_Util.GetInstance().Get_PriceType(priceType);
                File = string.Format("card_icon_{0:00}", CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].icon);
            }
            else if (NewShopPage.GetInstance().m_LowPanel[1].activeSelf)
            {
                NewShopPage.GetInstance().WebViewDisable(0);
                m_nCBSelect = NewShopPage.GetInstance().m_nSelect[1];
                m_GoldCnt[0].text = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nPrice[m_nCBBundle].ToString();
                m_GoldIcon.spriteName = CB_Util.GetInstance().Get_PriceType(CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].priceType);
                File = string.Format("card_icon_{0:00}", CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].icon);
            }

            // MainVisible hides the main indicator half a second later.
            Invoke("MainVisible", 0.5f);
        }
        else
        {
            // The tutorial skips the shop lookups and hides both skip objects.
            File = "card_icon_01";
            m_TutorialSkip[1].SetActive(false);
            m_TutorialSkip[2].SetActive(false);
        }

        // Saved for CardReBuy, which writes it back into Net_Data.
        select = Net_Data.GetInstance().m_nItemSerialIdx;
        m_DownCard.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/{0}", File));

        // All three sub cards in the clip panel show the same pack texture as the fill image.
        m_SM_SubCard[0].mainTexture = m_SM_SubCard[2].mainTexture = m_SM_SubCard[1].mainTexture = m_DownCard.mainTexture;
    }

    /// <summary>
    /// Hides the main indicator; SetBuy schedules it outside the tutorial.
    /// </summary>
    void MainVisible()
    {
        Indicator.GetInstance().setMainVisible(false);
    }

    /// <summary>
    /// Item-use setup. Unlike SetBuy, m_nSend_ValueIdx holds the card count itself here, which
    /// matches SetCardBG's count branch. It records the used item through DB_Set_UserInfo_UseItem,
    /// hides the currency icon, sets the count label and loads the pack texture from m_nSend_icon.
    /// </summary>
    void SetWaer()
    {
        string File = string.Empty;

        // Clearing the tutorial flag keeps SetCardBG on its count-based branch in the ITEM view.
        Net_Data.GetInstance().m_nCardBuyTutorial = 0;
        m_nBuyCount = Net_Data.GetInstance().m_nSend_ValueIdx;
        SetCardBG(m_nBuyCount);

        if (m_nBuyCount == 1)
        {
            m_FlyCard[1].SetActive(true);
        }
        else
        {
            for (i = 0; i < m_nBuyCount; i++)
            {
                m_FlyCard[i].SetActive(true);
            }
        }
        m_nState = -1;
        

        SetDownCard();

        m_HaveCnt.text = string.Format("{0}/{1}", PlayerData.GetInstance().m_stHavePlayer.count, UserInfo.GetInstance().m_stUserInfo.nSlot);

        m_GoldIcon.gameObject.SetActive(false);

        int nWearType = 0;
        int nWearGuids = 0;

        nWearType = HaveItemPage.GetInstance().m_nCover[0];
        if (nWearType <= -1)
            nWearType = 0;

        nWearGuids = Net_Data.GetInstance().m_nSend_icon;

        UserInfo.GetInstance().DB_Set_UserInfo_UseItem(nWearSerial, nWearCount);

        // With m_nCover[0] at -1 or no items left, text7 is shown; otherwise text8 is formatted
        // with nWearCount.
        if (HaveItemPage.GetInstance().m_nCover[0] != -1)
        {
            if (nWearCount > 0)
            {
                m_GoldCnt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardBuyEffectPopup_text8", nWearCount);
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
        m_GoldCnt[0].transform.localPosition = new Vector3(90, 0, 0);
        m_BuyWearText.transform.localPosition = new Vector3(-40, 0, 0);

        // m_nSend_icon picks the pack art, with two-digit padding, so 3 gives "card_icon_03".
        File = string.Format("card_icon_{0:00}", nWearGuids);

        m_DownCard.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/{0}", File));
        m_SM_SubCard[0].mainTexture = m_SM_SubCard[2].mainTexture = m_SM_SubCard[1].mainTexture = m_DownCard.mainTexture;

        select = Net_Data.GetInstance().m_nItemSerialIdx;
    }

    /// <summary>
    /// Maps between pack tier and card count and binds drawn cards into slot objects. In the shop
    /// or tutorial, index arrives as a tier (2 becomes 3 cards); otherwise it arrives as a count
    /// and is turned back into a tier (10 becomes 4). Either way index ends as the tier, so
    /// m_GetCard[index - 1] is the layout group for that count; values outside the switch pass
    /// through unchanged.
    /// </summary>
    void SetCardBG(int index)
    {
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP || Net_Data.GetInstance().m_nCardBuyTutorial == 1)
        {
            switch (index)
            {
                case 1: m_nBuyCount = 1; break;
                case 2: m_nBuyCount = 3; break;
                case 3: m_nBuyCount = 5; break;
                case 4: m_nBuyCount = 10; break;
            }
        }
        else
        {
            m_nBuyCount = index;
            switch (index)
            {
                case 1: index = 1; break;
                case 3: index = 2; break;
                case 5: index = 3; break;
                case 10: index = 4; break;
            }
        }

        // Both count labels show the card count, not the tier.
        m_CardCnt[0].text = m_nBuyCount.ToString();
        m_CardCnt[1].text = m_nBuyCount.ToString();

        m_ShopGetCard = null;
        m_SubGetCard = null;

        int nIndex = 0;
        bool bPlusCard = false;
        GameObject m_PlusSubGetCard = null;

        // More than ten received cards: the first ten go in two rows of five, and the rest use the
        // GetCard_Pree slot.
        if (Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard > 10)
        {
            m_ShopGetCard = new GameObject[Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard];
            m_SubGetCard = new GameObject[Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard];
            for (nIndex = 0; nIndex < m_SubGetCard.Length; nIndex++)
            {
                if (nIndex >= 10)
                {
                    // Every index from 10 upward finds the same GetCard_Pree child, which tweens
                    // from y 500 down to 0 at x 290.
                    m_SubGetCard[nIndex] = ObjectTools.findChild(m_GetCard[index - 1], string.Format("GetCard_Pree"));
                    m_SubGetCard[nIndex].GetComponent<TweenPosition>().from = new Vector3(290.0f, 500.0f, 0.0f);
                    m_SubGetCard[nIndex].GetComponent<TweenPosition>().to = new Vector3(290.0f, 0.0f, 0.0f);
                    m_SubGetCard[nIndex].SetActive(true);
                }
                else
                {
                    // The column is nIndex mod 5, spaced 108 apart from x -300, so nIndex 7 gets
                    // -300 + 2 * 108 = -84 in the lower row at y -75; each slot tweens down from y
                    // 500.
                    m_SubGetCard[nIndex] = ObjectTools.findChild(m_GetCard[index - 1], string.Format("GetCard_{0}", nIndex));
                    if (nIndex < 5)
                    {
                        m_SubGetCard[nIndex].GetComponent<TweenPosition>().from = new Vector3((-300 + nIndex * 108), 500.0f, 0.0f);
                        m_SubGetCard[nIndex].GetComponent<TweenPosition>().to = new Vector3((-300 + nIndex * 108), 75.0f, 0.0f);
                    }
                    else if (nIndex < 10)
                    {
                        m_SubGetCard[nIndex].GetComponent<TweenPosition>().from = new Vector3((-300 + (nIndex - 5) * 108), 500.0f, 0.0f);
                        m_SubGetCard[nIndex].GetComponent<TweenPosition>().to = new Vector3((-300 + (nIndex - 5) * 108), -75.0f, 0.0f);
                    }
                }
            }
        }
        else
        {
            // Ten or fewer cards with a pending gift: the arrays get one extra slot so the gift
            // card can sit in GetCard_Pree.
            if (Net_Data.GetInstance().m_RecvGiftList != null)
            {
                if (Net_Data.GetInstance().m_RecvGiftList.Count > 0)
                {
                    m_ShopGetCard = new GameObject[Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard + 1];
                    m_SubGetCard = new GameObject[Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard + 1];
                    for (nIndex = 0; nIndex < m_SubGetCard.Length; nIndex++)
                    {
                        if (nIndex < 5)
                        {
                            m_SubGetCard[nIndex] = ObjectTools.findChild(m_GetCard[index - 1], string.Format("GetCard_{0}", nIndex));
                            m_SubGetCard[nIndex].GetComponent<TweenPosition>().from = new Vector3((-300 + nIndex * 108), 500.0f, 0.0f);
                            m_SubGetCard[nIndex].GetComponent<TweenPosition>().to = new Vector3((-300 + nIndex * 108), 75.0f, 0.0f);
                        }
                        else if (nIndex < 10)
                        {
                            m_SubGetCard[nIndex] = ObjectTools.findChild(m_GetCard[index - 1], string.Format("GetCard_{0}", nIndex));
                            m_SubGetCard[nIndex].GetComponent<TweenPosition>().from = new Vector3((-300 + (nIndex - 5) * 108), 500.0f, 0.0f);
                            m_SubGetCard[nIndex].GetComponent<TweenPosition>().to = new Vector3((-300 + (nIndex - 5) * 108), -75.0f, 0.0f);
                        }
                        else if (nIndex >= 10)
                        {
                            m_SubGetCard[nIndex] = ObjectTools.findChild(m_GetCard[index - 1], string.Format("GetCard_Pree"));
                            m_SubGetCard[nIndex].GetComponent<TweenPosition>().from = new Vector3(290.0f, 500.0f, 0.0f);
                            m_SubGetCard[nIndex].GetComponent<TweenPosition>().to = new Vector3(290.0f, 0.0f, 0.0f);
                            m_SubGetCard[nIndex].SetActive(true);
                            // The loop stops at the first index from 10, so only one GetCard_Pree
                            // slot is filled.
                            break;
                        }
                    }

                    // m_PlusSubGetCard is a local that starts null, so each run of this branch
                    // instantiates a new RewardCard. Slot 10 is read here; it exists only when
                    // nCntRecvCard is 10 and the arrays hold 11 entries.
                    if (m_PlusSubGetCard == null)
                    {
                        m_PlusSubGetCard = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
                        m_PlusSubGetCard = Instantiate(m_PlusSubGetCard, m_SubGetCard[10].transform.localPosition, m_SubGetCard[10].transform.rotation);
                    }
                    // Only the first gift in m_RecvGiftList is drawn, into the GetCard_Pree slot.
                    m_PlusSubGetCard.GetComponent<RewardCard>().DrawRewardCard(Net_Data.GetInstance().m_RecvGiftList[0].nMaillType, Net_Data.GetInstance().m_RecvGiftList[0].nIndex, Net_Data.GetInstance().m_RecvGiftList[0].nCount,
                        Net_Data.GetInstance().m_RecvGiftList[0].nGiftSerialIndex, m_SubGetCard[10], null, false, false);
                    bPlusCard = true;
                }
            }
            // Normal case: one slot per received card, GetCard_0 upward, keeping the layout's own
            // positions.
            if (!bPlusCard)
            {
                m_ShopGetCard = new GameObject[Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard];
                m_SubGetCard = new GameObject[Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard];
                for (nIndex = 0; nIndex < m_SubGetCard.Length; nIndex++)
                {
                    m_SubGetCard[nIndex] = ObjectTools.findChild(m_GetCard[index - 1], string.Format("GetCard_{0}", nIndex));
                }
            }
        }


        //임시 카드 리스트 해제하고 새로 만드는 함수
        DrawPlayerCard.GetInstance().InitShopBuyList();

        // Net_Data's received count is raised by one for the gift card, so the loop below covers
        // it and ActiveShopGetCard_9 later sees more than ten and starts the bonus effects.
        if (bPlusCard)
        {
            Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard++;
        }

        // Each drawn card is parented under its slot at unit scale and zero offset, receives its
        // finish effect at scale (255, 265, 255) just below centre, and is hidden until its
        // reveal. The gift card is not reparented here; only its finish effect moves under its
        // slot.
        for (nIndex = 0; nIndex < Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard; nIndex++)
        {
            if (bPlusCard && nIndex >= 10)
            {
                m_ShopGetCard[nIndex] = m_PlusSubGetCard;
                m_ShopGetCard[nIndex].SetActive(false);
                m_FinishedEffect[nIndex].transform.parent = m_SubGetCard[nIndex].transform;
                m_FinishedEffect[nIndex].transform.localScale = new Vector3(255, 265, 255);
                m_FinishedEffect[nIndex].transform.localPosition = new Vector3(0, -5, 0);
            }
            else
            {
                // m_ShopBuyCard must hold at least nCntRecvCard entries after InitShopBuyList, and
                // m_FinishedEffect needs one entry per card index.
                m_ShopGetCard[nIndex] = Data_Base.DrawPlayerCard.GetInstance().m_ShopBuyCard[nIndex];
                m_ShopGetCard[nIndex].transform.parent = m_SubGetCard[nIndex].transform;
                m_ShopGetCard[nIndex].transform.localScale = Vector3.one;
                m_ShopGetCard[nIndex].transform.localPosition = Vector3.zero;
                m_FinishedEffect[nIndex].transform.parent = m_SubGetCard[nIndex].transform;
                m_FinishedEffect[nIndex].transform.localScale = new Vector3(255, 265, 255);
                m_FinishedEffect[nIndex].transform.localPosition = new Vector3(0, -5, 0);
                m_ShopGetCard[nIndex].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Count-based variant of SetCardBG: the tutorial passes a tier, and anything else passes a
    /// count. Arrays are sized by the card count and slots are GetCard_0 upward, but cards are
    /// bound for nCntRecvCard entries, so that count must not exceed the card count.
    /// </summary>
    void SetWearCardBG(int index)
    {
        if (Net_Data.GetInstance().m_nCardBuyTutorial == 1)
        {
            switch (index)
            {
                case 1: m_nBuyCount = 1; break;
                case 2: m_nBuyCount = 3; break;
                case 3: m_nBuyCount = 5; break;
                case 4: m_nBuyCount = 10; break;
            }
        }
        else
        {
            m_nBuyCount = index;
            switch (index)
            {
                case 1: index = 1; break;
                case 3: index = 2; break;
                case 5: index = 3; break;
                case 10: index = 4; break;
            }
        }

        m_ShopGetCard = null;
        m_SubGetCard = null;

        m_ShopGetCard = new GameObject[m_nBuyCount];
        m_SubGetCard = new GameObject[m_nBuyCount];
        for (i = 0; i < m_SubGetCard.Length; i++)
        {
            m_SubGetCard[i] = ObjectTools.findChild(m_GetCard[index - 1], string.Format("GetCard_{0}", i));
        }

        //임시 카드 리스트 해제하고 새로 만드는 함수
        DrawPlayerCard.GetInstance().InitShopBuyList();

        for (i = 0; i < Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard; i++)
        {
            m_ShopGetCard[i] = Data_Base.DrawPlayerCard.GetInstance().m_ShopBuyCard[i];
            m_ShopGetCard[i].transform.parent = m_SubGetCard[i].transform;
            m_ShopGetCard[i].transform.localScale = Vector3.one;
            m_ShopGetCard[i].transform.localPosition = Vector3.zero;
            m_FinishedEffect[i].transform.parent = m_SubGetCard[i].transform;
            m_FinishedEffect[i].transform.localScale = new Vector3(255, 265, 255);
            m_FinishedEffect[i].transform.localPosition = new Vector3(0, -5, 0);
            m_ShopGetCard[i].SetActive(false);
        }
    }

    /// <summary>
    /// Per physics tick, first the stress gauge or its reward card animation, then the pack reveal.
    /// Step 0 adds m_fSpeed to the fill, growing the speed by 0.0002 per tick below 0.55 and by 0.1
    /// per tick after. Starting at 0.027, the fill passes 0.55 on the 20th tick and reaches 1 on
    /// the 23rd, when SetSM_Card takes over.
    /// </summary>
    void FixedUpdate()
    {
        if (m_bProgressBar)
        {
            Action_StressBar();
        }
        else if(m_bUpAnim)
        {
            Action_StressRewardCard();
        }

        if (m_nState == 0)
        {
            m_DownCard.fillAmount += m_fSpeed;

            if (m_DownCard.fillAmount < 0.55f)
            {
                m_fSpeed += 0.0002f;
            }
            else if (m_DownCard.fillAmount >= 0.55f)
            {
                m_fSpeed += 0.1f;
            }

            // SetSM_Card resets the step to -1, so this fires once per reveal.
            if (m_DownCard.fillAmount >= 1.0f)
            {
                SetSM_Card();
            }
        }
        else if (m_nState == 1)
        {
            
            // Step 1 shrinks the clip height by m_fSpeed (5 after AmountSM_Card) each tick at a
            // fixed width of 166, so a panel 200 high closes in 40 ticks.
            m_SM_Card.baseClipRegion = new Vector4(0, 0, 166, m_SM_Card.finalClipRegion.w - m_fSpeed);
            if (m_SM_Card.baseClipRegion.w <= 0.0f)
            {
                // When the panel is closed, one FlySound is scheduled per card: ten cards are
                // staggered from 1.0 s to 1.63 s, 0.07 s apart.
                m_SM_Card.gameObject.SetActive(false);
                m_nState = -1;
                if (m_nBuyCount == 1)
                {
                    Invoke("FlySound", 1.4f);
                }
                else if (m_nBuyCount == 3)
                {
                    Invoke("FlySound", 1.3f);
                    Invoke("FlySound", 1.4f);
                    Invoke("FlySound", 1.5f);
                }
                else if (m_nBuyCount == 5)
                {
                    Invoke("FlySound", 1.2f);
                    Invoke("FlySound", 1.3f);
                    Invoke("FlySound", 1.4f);
                    Invoke("FlySound", 1.5f);
                    Invoke("FlySound", 1.6f);
                }
                else if (m_nBuyCount == 10)
                {
                    Invoke("FlySound", 1.0f);
                    Invoke("FlySound", 1.07f);
                    Invoke("FlySound", 1.14f);
                    Invoke("FlySound", 1.21f);
                    Invoke("FlySound", 1.28f);
                    Invoke("FlySound", 1.35f);
                    Invoke("FlySound", 1.42f);
                    Invoke("FlySound", 1.49f);
                    Invoke("FlySound", 1.56f);
                    Invoke("FlySound", 1.63f);
                }

                // SetGetCard at 2 s comes after the last fly sound for every pack size.
                Invoke("SetGetCard", 2.0f);
            }
        }
    }

    /// <summary>
    /// Silent once bSkip is set, because the results may already be on screen.
    /// </summary>
    void FlySound()
    {
        if (bSkip)
        {
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF16);
    }

    /// <summary>
    /// Starts the reveal: the pack image is emptied and step 0 begins 1.3 seconds later through
    /// Move_DownCard.
    /// </summary>
    private void SetDownCard()
    {

        m_MoveTime[0] = 1.3f;
        m_DownCard.fillAmount = 0.0f;
        Invoke("Move_DownCard", m_MoveTime[0]);
    }
    /// <summary>
    /// Setting m_nState to 0 hands the fill to FixedUpdate, and the count labels appear with it.
    /// </summary>
    private void Move_DownCard()
    {
        m_nState = 0;
        m_CardCnt[0].gameObject.SetActive(true);
        m_CardCnt[1].gameObject.SetActive(true);
    }

    /// <summary>
    /// Fill complete: stops step 0, plays BGM08 unless skipped, and schedules SMCardSound at 1 s
    /// and AmountSM_Card at 2.3 s.
    /// </summary>
    private void SetSM_Card()
    {
        if (!bSkip)
        {
            Sound_Control.GetInstance().Pause_Music_Main();
            Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM08, false);
        }
        Invoke("SMCardSound", 1.0f);
        
        m_nState = -1;
        m_MoveTime[1] = 2.3f;
        Invoke("AmountSM_Card", m_MoveTime[1]);
    }

    /// <summary>
    /// Runs one second after the fill completes; silent after a skip.
    /// </summary>
    void SMCardSound()
    {
        if (bSkip)
        {
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF07);
    }

    /// <summary>
    /// Begins step 1 with a speed of 5, which FixedUpdate uses as clip pixels removed per tick.
    /// </summary>
    private void AmountSM_Card()
    {
        if (!bSkip)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF08);
        }
        m_nState = 1;
        m_fSpeed = 5.0f;
    }

    /// <summary>
    /// SetGetCard staggers these calls; they have no skip check of their own, because SetGetCard
    /// stops scheduling them once bSkip2 is set.
    /// </summary>
    void GetCardSound()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);
    }

    /// <summary>
    /// Shows the result layout for m_nBuyCount, sends the item data to chat, clears the menu button
    /// flag and hides the skip object. The first call plays one sound at once plus staggered ones
    /// 0.1 s apart; bSkip2 is then set so that later calls are silent.
    /// </summary>
    private void SetGetCard()
    {
        if (!bSkip2)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);
        }

        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;

        if (m_nBuyCount == 3)
        {
            if (!bSkip2)
            {
                Invoke("GetCardSound", 0.1f);
                Invoke("GetCardSound", 0.2f);
            }
        }
        else if (m_nBuyCount == 5)
        {
            if (!bSkip2)
            {
                Invoke("GetCardSound", 0.1f);
                Invoke("GetCardSound", 0.2f);
                Invoke("GetCardSound", 0.3f);
                Invoke("GetCardSound", 0.4f);
                Invoke("GetCardSound", 0.5f);
            }
        }
        else if (m_nBuyCount == 10)
        {
            if (!bSkip2)
            {
                Invoke("GetCardSound", 0.1f);
                Invoke("GetCardSound", 0.2f);
                Invoke("GetCardSound", 0.3f);
                Invoke("GetCardSound", 0.4f);
                Invoke("GetCardSound", 0.5f);
                Invoke("GetCardSound", 0.6f);
                Invoke("GetCardSound", 0.7f);
                Invoke("GetCardSound", 0.8f);
                Invoke("GetCardSound", 0.9f);
                Invoke("GetCardSound", 1.0f);
            }
        }
        bSkip2 = true;

        switch (m_nBuyCount)
        {
            case 1: m_GetCard[0].SetActive(true); break;
            case 3: m_GetCard[1].SetActive(true); break;
            case 5: m_GetCard[2].SetActive(true); break;
            case 10: m_GetCard[3].SetActive(true); break;
        }
        SkipGet_Card();

        m_SkipOBJ.SetActive(false);
    }

    /// <summary>
    /// Opens the slot purchase box through OutsidItemBuy_Util in slot mode.
    /// </summary>
    public void SlotBuy()
    {
        OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.pSlot;
        OutsidItemBuy_Util.GetInstance().Set_pSlotBuyBox();
    }

    /// <summary>
    /// Closes the popup. The item path refreshes the item page, deletes the popup, resets the popup
    /// key, re-enables the web view and ends the item-use PvP invite block. The shop path refuses
    /// to close while the gauge still climbs towards a reward or while the reward popup or card
    /// animation runs; otherwise it commits the gauge target, clears n_bCheck and deletes the
    /// popup.
    /// </summary>
    void Close()
    {
        Frame_Top.GetInstance().gameObject.SetActive(true);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);

        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
        {
            HaveItemPage.GetInstance().Reflashed(false);
            PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
            HaveItemPage.GetInstance().m_BuyPopupKey = -1;
            HaveItemPage.GetInstance().WebEnableEvent(0);

            CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.USE_ITEM);
        }
        else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP || Net_Data.GetInstance().m_nCardBuyTutorial == 1)
        {
            // With n_bCheck set, only a running gauge blocks. Once the reward fires, n_bCheck is
            // false, so the reward popup and the card animation block instead. Each refusal clears
            // m_bMenu_Btn_Flag so the button works again.
            if (CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.n_bCheck)
            {
                if (m_bProgressBar)
                {
                    Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                    return;
                }
            }
            else
            {
                if (m_StressParent[1].activeSelf || m_bUpAnim)
                {
                    Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                    return;
                }
            }

            // Committing the target means a climb still running without a reward ends at its
            // target value.
            int nTargetValue = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nTargetValue;
            CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nStartValue = nTargetValue;
            CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.n_bCheck = false;
                               
            PopupBox.GetInstance().DeletePopup(int.Parse(this.name));

            // NewShopPage is reset only outside the tutorial.
            if (Net_Data.GetInstance().m_nCardBuyTutorial != 1)
            {
                NewShopPage.GetInstance().InitPage();
            }
        }
        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
        SoundStop();
    }

    /// <summary>
    /// Top-frame button: deletes the popup directly, without the stress guards or the gauge commit
    /// that Close performs.
    /// </summary>
    public void Frame_TopBtn()
    {
        PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
        SoundStop();
    }

    /// <summary>
    /// Repeat purchase in the shop, or repeat item use in the item view. m_bMenu_Btn_Flag blocks
    /// re-entry, and the same stress guards as in Close apply. The shop branch opens a confirmation
    /// box with the discounted price that answers through CardReBuyEvnet. The item branch sends the
    /// next use request directly, and only while nWearCount is above zero.
    /// </summary>
    void CardReBuy()
    {
        if (Net_Data.GetInstance().m_bMenu_Btn_Flag)
            return;

        Net_Data.GetInstance().m_bMenu_Btn_Flag = true;

        if (CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.n_bCheck)
        {
            if (m_bProgressBar)
            {
                Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                return;
            }
        }
        else
        {
            if (m_StressParent[1].activeSelf || m_bUpAnim)
            {
                Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                return;
            }
        }

        string Text = string.Empty;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

        // Net_Data ends up holding the serial saved in select at setup.
        Net_Data.GetInstance().m_nItemSerialIdx = Net_Data.GetInstance().m_nTempSerialIdx;

        Net_Data.GetInstance().m_nItemSerialIdx = select;
        select = Net_Data.GetInstance().m_nItemSerialIdx;

        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
        {
            int[] nCardGrade = new int[6];
            int nGuids = 0;
            int nIndex = 0;
            int nValue = 0;
            int nMonth = 0;
            int nShopType = 0;
            string nNumber = string.Empty;
            string Text2 = string.Empty;

            // Player panel entries pass icon as nGuids and colour-format their description; event
            // entries pass nIdx and the raw description.
            if (NewShopPage.GetInstance().m_LowPanel[0].activeSelf)
            {
                nCardGrade = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].gradeFlag;
                nGuids = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].icon;
                nIndex = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].nPrice[m_nCBBundle];
                nMonth = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].priceType;
                nNumber = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].strName;
                Text2 = BpTextResourceManager.GetInstance().GetStringWithKey("CardBuyEffectPopup_text5", nNumber);
                Text = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].strDesc;
                Text = Utility.GetInstance().ChangeStringColorFormat(Text);
                nValue = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].nBundle[m_nCBBundle];
                nShopType = 0;

            }
            else if (NewShopPage.GetInstance().m_LowPanel[1].activeSelf)
            {
                nCardGrade = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].gradeFlag;
                nGuids = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nIdx;
                nIndex = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nPrice[m_nCBBundle];
                nMonth = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].priceType;
                nNumber = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].strName;
                Text2 = BpTextResourceManager.GetInstance().GetStringWithKey("CardBuyEffectPopup_text5", nNumber);
                Text = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].strDesc;
                nValue = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nBundle[m_nCBBundle];
                nShopType = 1;
            }

            // Uses the same ten-thousandths-of-a-percent rate as SkipBtn: 150000 gives 15 percent,
            // so a price of 2000 becomes 1700.
            if (bBuy)
            {
                if (Net_Data.GetInstance().m_nRepurchasePur > 0)
                {
                    float m_nTemp = Net_Data.GetInstance().m_nRepurchasePur;
                    m_nTemp *= 0.0001f;
                    nIndex = (int)(nIndex - (nIndex * (m_nTemp * 0.01f)));
                }
            }
            // nIndex carries the price and nMonth the price type into SetCardBuyBox.
            PopupBox.GetInstance().SetCardBuyBox(nShopType, m_nCBSelect, nGuids, nIndex, nMonth, Text, Text2, nCardGrade, nValue, CardReBuyEvnet);
        }
        else
        {
            int nIdx = HaveItemPage.GetInstance().m_nCover[0];

            // No cover item selected: the popup's answer goes to CardShopDirect, which moves to
            // the shop on a non-zero value.
            if (nIdx == -1)
            {
                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                    BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text139"), "common2_ok_icon", string.Empty, CardShopDirect, -1000, 0);
                Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                return;
            }

            nIdx = HaveItemPage.GetInstance().m_nSelect[0];
            if (nWearCount > 0)
            {
                int nPlayerCount = 0;

                // m_nSend_Index decides how many players the item adds: 1 for the listed single
                // indices, 3 for 12, 5 for 13, 10 for 14, and 0 otherwise.
                switch (Net_Data.GetInstance().m_nSend_Index)
                {
                    case 11:
                    case 15:
                    case 16:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                    case 35:
                    case 36:
                        nPlayerCount = 1;

                        break;
                    case 12:
                        nPlayerCount = 3; break;

                    case 13:
                        nPlayerCount = 5;

                        break;
                    case 14:
                        nPlayerCount = 10; break;
                }
                // 선수구입권은 300으로 제한 합니다
                if (UserInfo.GetInstance().m_stUserInfo.nSlot == 300 && PlayerData.GetInstance().m_stHavePlayer.count + nPlayerCount > UserInfo.GetInstance().m_stUserInfo.nSlot)
                {
                    // Reached only when the slot count is exactly 300 and the added players would
                    // exceed it: with 298 held, an item adding 3 gives 301 > 300, so the use is
                    // refused.
                    PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("TeamPage_label34"), "common2_icon_nono", string.Empty, null, 0, 0);
                }
                else
                {
                    // 구입하는 슬롯이랑 무관하게 선택한 슬롯의 인덱스를 가져와서 보냅니다. 
                    Net_Data.GetInstance().m_nSend_Index = HaveItemPage.GetInstance().m_stHaveCardData[0][0].stUseItem[HaveItemPage.GetInstance().m_nCover[0]].nIdx;
                    // Indices 113 to 148 send the material-card request, 161 opens a custom popup,
                    // and any other index sends the general item-card request.
                    switch (Net_Data.GetInstance().m_nSend_Index)
                    {
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                        case 120:
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                        case 125:
                        case 126:
                        case 127:
                        case 128:
                        case 129:
                        case 130:
                        case 131:
                        case 132:
                        case 133:
                        case 134:
                        case 135:
                        case 136:
                        case 137:
                        case 138:
                        case 139:
                        case 140:
                        case 141:
                        case 142:
                        case 143:
                        case 144:
                        case 145:
                        case 146:
                        case 147:
                        case 148:
                            // 강화소재 카드를 사용
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEMATERIALCARD);
                            break;
                        case 161:
                            PopupBox.GetInstance().SetCustomPopup();
                            break;
                        default:
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMCARD);
                            break;
                    }
                }
            }
        }

        // The flag is cleared once this method's synchronous work ends, so the next press is
        // accepted as soon as it returns.
        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
    }

    /// <summary>
    /// Confirmation callback in which 0 cancels; otherwise it resets m_nShopStart[1], deletes this
    /// popup and switches to the shop view.
    /// </summary>
    private void CardShopDirect(int value)
    {
        if (value == 0)
            return;

        MenuDirector.GetInstance().m_nShopStart[1] = 0;

        PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SHOP);
        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
    }

    /// <summary>
    /// Confirmation callback for the repeat purchase; 0 cancels. It rereads the price, applies the
    /// discount whenever the rate is above zero, and checks the balance for the price type before
    /// sending ITEM_CARDBUY with the goods nIdx and bundle. Price types 0, 1, 4 and 2 are checked
    /// against nGuny, nCash, nSocialPoint and nVipPoint; any other type passes unchecked.
    /// </summary>
    private void CardReBuyEvnet(int value)
    {
        if (value == 0)
            return;

        int nType = 0;
        int nIndex = 0;
        int nIdx = 0;

        if (NewShopPage.GetInstance().m_LowPanel[0].activeSelf)
        {
            nType = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].priceType;
            nIndex = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].nPrice[m_nCBBundle];
            nIdx = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].nIdx;
        }
        else if (NewShopPage.GetInstance().m_LowPanel[1].activeSelf)
        {
            nType = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].priceType;
            nIndex = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nPrice[m_nCBBundle];
            nIdx = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nIdx;
        }
        float m_nTemp = Net_Data.GetInstance().m_nRepurchasePur;

        if (m_nTemp > 0)
        {
            // 150000 gives 15 percent, so a price of 1000 becomes 850.
            m_nTemp = m_nTemp / 10000;
            nIndex = (int)(nIndex - (nIndex * (m_nTemp * 0.01f)));
        }

        switch (nType)
        {
            case 0:
                if (nIndex > UserInfo.GetInstance().m_stUserInfo.nGuny)
                {
                    Utility.GetInstance().PriceChecking(0);
                    return;
                }
                break;
            case 1:
                if (nIndex > UserInfo.GetInstance().m_stUserInfo.nCash)
                {
                    Utility.GetInstance().PriceChecking(1);
                    return;
                }
                break;
            case 4:
                if (nIndex > UserInfo.GetInstance().m_stUserInfo.nSocialPoint)
                {
                    // Guests short of social points get a fixed message instead of the
                    // PriceChecking prompt.
                    if (MenuDirector.GetInstance().m_bGuest)
                    {
                        PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                           BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7"), "common2_icon_nono", string.Empty, null, 0, 0);
                    }
                    else
                    {
                        Utility.GetInstance().PriceChecking(4);
                    }
                    return;
                }
                break;
            case 2:
                if (nIndex > UserInfo.GetInstance().m_stUserInfo.nVipPoint)
                {
                    PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                        BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_2"), "common2_icon_nono", string.Empty, PopupCtrl.GetInstance().PriceBuyEvent, -1000, 0);
                    return;
                }
                break;
        }

        Indicator.GetInstance().Active();

        // Marks the request as a repurchase in Net_Data before it is sent.
        Net_Data.GetInstance().m_nCardRepurchase = 1;

        Net_Data.GetInstance().Web_SetPostData_CardBuy(nIdx, m_nCBBundle);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_CARDBUY);
    }

    /// <summary>
    /// Team management button: applies the same stress guards as Close, then deletes the popup,
    /// switches to the TEAM view and ends the item-use PvP invite block. Unlike Close, it does not
    /// commit the gauge target.
    /// </summary>
    public void CallBackTeamManagement()
    {
        if (CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.n_bCheck)
        {
            if (m_bProgressBar)
            {
                Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                return;
            }
        }
        else
        {
            if (m_StressParent[1].activeSelf || m_bUpAnim)
            {
                Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                return;
            }
        }

        Indicator.GetInstance().Active();

        Frame_Top.GetInstance().gameObject.SetActive(true);
        PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.TEAM);
        SoundStop();

        CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.USE_ITEM);
    }

    /// <summary>
    /// Friend button callback; 0 cancels, and guests get a refusal popup with a fixed string before
    /// anything else happens.
    /// </summary>
    public void CallBackFriend(int value)
    {
        if (value == 0)
            return;

        if (MenuDirector.GetInstance().m_bGuest)
        {
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                             "게스트 유저는\n친구관리를 이용하실 수 없습니다.", "common2_icon_nono", string.Empty, null, 0, 0);
            return;
        }

        Indicator.GetInstance().setMainVisible(true);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
        Net_FriendManagement.GetInstance().GoToFriendManagementMenu();
    }


    #region EffectFinishedNalltin
    /// <summary>
    /// Each FnishedEffect_N shows finish effect N and reveals drawn card N 0.7 s later through
    /// ActiveShopGetCard_N; index 9 is handled by EffectFinished.
    /// </summary>
    public void FnishedEffect_0()
    {
        m_FinishedEffect[0].SetActive(true);
        Invoke("ActiveShopGetCard_0", 0.7f);
    }

    public void FnishedEffect_1()
    {
        m_FinishedEffect[1].SetActive(true);
        Invoke("ActiveShopGetCard_1", 0.7f);
    }

    public void FnishedEffect_2()
    {
        m_FinishedEffect[2].SetActive(true);
        Invoke("ActiveShopGetCard_2", 0.7f);
    }

    public void FnishedEffect_3()
    {
        m_FinishedEffect[3].SetActive(true);
        Invoke("ActiveShopGetCard_3", 0.7f);
    }

    public void FnishedEffect_4()
    {
        m_FinishedEffect[4].SetActive(true);
        Invoke("ActiveShopGetCard_4", 0.7f);
    }

    public void FnishedEffect_5()
    {
        m_FinishedEffect[5].SetActive(true);
        Invoke("ActiveShopGetCard_5", 0.7f);
    }

    public void FnishedEffect_6()
    {
        m_FinishedEffect[6].SetActive(true);
        Invoke("ActiveShopGetCard_6", 0.7f);
    }

    public void FnishedEffect_7()
    {
        m_FinishedEffect[7].SetActive(true);
        Invoke("ActiveShopGetCard_7", 0.7f);
    }

    public void FnishedEffect_8()
    {
        m_FinishedEffect[8].SetActive(true);
        Invoke("ActiveShopGetCard_8", 0.7f);
    }

    /// <summary>
    /// Index 10 is the extra card in the GetCard_Pree slot, which also gets its own sound.
    /// </summary>
    public void FnishedEffect_10()
    {
        m_FinishedEffect[10].SetActive(true);
        Invoke("ActiveShopGetCard_10", 0.7f);

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02A);
    }
    #endregion

    /// <summary>
    /// Reveals the last card of the visible layout: index 0, 2, 4 or 9 for 1, 3, 5 or 10 cards.
    /// </summary>
    public void EffectFinished()
    {
        if (m_GetCard[0].activeSelf)
        {
            m_FinishedEffect[0].SetActive(true);
            Invoke("ActiveShopGetCard_0", 0.7f);
        }
        else if (m_GetCard[1].activeSelf)
        {
            m_FinishedEffect[2].SetActive(true);
            Invoke("ActiveShopGetCard_2", 0.7f);
        }
        else if (m_GetCard[2].activeSelf)
        {
            m_FinishedEffect[4].SetActive(true);
            Invoke("ActiveShopGetCard_4", 0.7f);
        }
        else if (m_GetCard[3].activeSelf)
        {
            m_FinishedEffect[9].SetActive(true);
            Invoke("ActiveShopGetCard_9", 0.7f);
        }
        // The 1.5 s delay counts from the effect start, so the close button appears 0.8 s after
        // that last card is revealed.
        Invoke("ActiveCloseBtn", 1.5f);
    }

    #region ActiveNalltin
    void ActiveShopGetCard_0()
    {
        m_ShopGetCard[0].SetActive(true);
    }

    void ActiveShopGetCard_1()
    {
        m_ShopGetCard[1].SetActive(true);
    }
    
    void ActiveShopGetCard_2()
    {
        m_ShopGetCard[2].SetActive(true);
    }

    void ActiveShopGetCard_3()
    {
        m_ShopGetCard[3].SetActive(true);
    }

    void ActiveShopGetCard_4()
    {
        m_ShopGetCard[4].SetActive(true);
    }

    void ActiveShopGetCard_5()
    {
        m_ShopGetCard[5].SetActive(true);
    }

    void ActiveShopGetCard_6()
    {
        m_ShopGetCard[6].SetActive(true);
    }

    void ActiveShopGetCard_7()
    {
        m_ShopGetCard[7].SetActive(true);
    }

    void ActiveShopGetCard_8()
    {
        m_ShopGetCard[8].SetActive(true);
    }

    /// <summary>
    /// Card 9 is the last of a ten-card layout; with more than ten received, including an added
    /// gift card, the bonus effects start here.
    /// </summary>
    void ActiveShopGetCard_9()
    {
        m_ShopGetCard[9].SetActive(true);

        if (Net_Data.GetInstance().m_stRecv_cardBuy.nCntRecvCard > 10)
        {
            m_BonusCardEffect.SetActive(true);
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF18);
            m_PlusEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the extra card in the GetCard_Pree slot together with its effect.
    /// </summary>
    void ActiveShopGetCard_10()
    {
        m_ShopGetCard[10].SetActive(true);
        m_PreeBuyEffect.SetActive(true);

    }
    #endregion

    /// <summary>
    /// Drops the mask to depth 0.
    /// </summary>
    void Invoke_MaskActive()
    {
        m_Mask.depth = 0;
    }

    /// <summary>
    /// Final reveal step: shows the close button, starts the stress gauge and shows the repurchase
    /// price. A zero target with n_bCheck set becomes 100000, a full bar; a zero target without
    /// n_bCheck leaves the gauge still. The tutorial popup is raised here unless SkipBtn already
    /// raised it.
    /// </summary>
    void ActiveCloseBtn()
    {
        if (!bSkip)
        {
            if (MenuDirector.GetInstance().m_bTutorial)
            {
                if (!TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_SHOP_2))
                {
                    TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_SHOP_2, 0);
                }
            }
        }

        m_CloseButton.SetActive(true);
        m_EffectOBJ.SetActive(false);
        int nTargetValue = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nTargetValue;
        int nStartValue = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nStartValue;

        if (nTargetValue == 0)
        {
            if (CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.n_bCheck)
            {
                CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nTargetValue = 100000;
                m_bProgressBar = true;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF04);
            }
        }
        else
        {
            m_bProgressBar = true;
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF04);
        }

        CB_Util.GetInstance().LabelManegement(gameObject, "CardBuyEffectPopup_label0", 4);

        // With no discount yet, a shop entry whose eventFlag is 1 supplies its sale value as the
        // rate, stored in Net_Data, so CardReBuy and CardReBuyEvnet apply it too.
        if (bBuy)
        {
            if (Net_Data.GetInstance().m_nRepurchasePur > 0)
            {
                m_rePurchasePur.SetActive(true);

                int nPriceType = 0;
                int nPrice = 0;

                if (NewShopPage.GetInstance().m_LowPanel[0].activeSelf)
                {
                    nPrice = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].nPrice[m_nCBBundle];
                    nPriceType = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].priceType;
                }
                else if (NewShopPage.GetInstance().m_LowPanel[1].activeSelf)
                {
                    nPrice = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nPrice[m_nCBBundle];
                    nPriceType = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].priceType;
                }

                float m_nTemp = Net_Data.GetInstance().m_nRepurchasePur;
                m_nTemp = m_nTemp / 10000;
                nPrice = (int)(nPrice - (nPrice * (m_nTemp * 0.01f)));
                m_GoldCnt[1].text = nPrice.ToString();
                m_GoldCnt[2].text = string.Format("{0}% Sale", m_nTemp);

                if (nPriceType == 0)
                {
                    m_SellPriceType.SetActive(true);
                }
            }
            else
            {
                if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
                {
                    if (NewShopPage.GetInstance().m_LowPanel[0].activeSelf)
                    {
                        int nIndex = NewShopPage.GetInstance().m_nSelect[0];

                        // This check reads NewShopPage's current m_nSelect, while the price below
                        // uses the m_nCBSelect captured at setup.
                        if (CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[nIndex].eventFlag == 1)
                        {
                            Net_Data.GetInstance().m_nRepurchasePur = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[nIndex].sale;
                        }
                    }
                    else if (NewShopPage.GetInstance().m_LowPanel[1].activeSelf)
                    {
                        int nIndex = NewShopPage.GetInstance().m_nSelect[1];

                        if(CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[nIndex].eventFlag == 1)
                        {
                            Net_Data.GetInstance().m_nRepurchasePur = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[nIndex].sale;
                        }
                    }

                    if (Net_Data.GetInstance().m_nRepurchasePur > 0)
                    {
                        m_rePurchasePur.SetActive(true);

                        int nPriceType = 0;
                        int nPrice = 0;

                        if (NewShopPage.GetInstance().m_LowPanel[0].activeSelf)
                        {
                            nPrice = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].nPrice[m_nCBBundle];
                            nPriceType = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nCBSelect].priceType;
                        }
                        else if (NewShopPage.GetInstance().m_LowPanel[1].activeSelf)
                        {
                            nPrice = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].nPrice[m_nCBBundle];
                            nPriceType = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nCBSelect].priceType;
                        }

                        float m_nTemp = Net_Data.GetInstance().m_nRepurchasePur;
                        m_nTemp = m_nTemp / 10000;
                        nPrice = (int)(nPrice - (nPrice * (m_nTemp * 0.01f)));
                        m_GoldCnt[1].text = nPrice.ToString();
                        m_GoldCnt[2].text = string.Format("{0}% Sale", m_nTemp);

                        if (nPriceType == 0)
                        {
                            m_SellPriceType.SetActive(true);
                        }
                    }
                }
            }
        }
    }
}
