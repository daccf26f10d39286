/*
 * Runs the equipment screen, where the user picks a batter or pitcher and then wears, removes or
 * sells gear, or puts gear into the grade-up (six slots), evolution (three slots) and trade (one
 * slot) tabs. A player is chosen from the 15/10-card starting lineup or from the recycled
 * owned-card scroll lists. clickButton_Card or CallBackPlayerSelectBtn then stores the player in
 * m_MainBat or m_MainPit and draws m_MainPlayerCard, which the rest of the class treats as the "a
 * player is chosen" flag. Gear lists live in Data_Base.UserInfo and are changed in place: putting
 * an item in a slot removes its entry from the total list, and the Reset and CardBack methods
 * append it again. Actions go through one confirm popup tagged by m_nPopupType; EventBtn sends the
 * matching web request, and the public Reflash methods apply a result to the local lists and
 * redraw. After any list or filter change, InitHaveItemList must run again, because row counts and
 * scroll contents are recomputed only there.
 */
using UnityEngine;
using System;

public class EquipPage_new : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned once per starting-lineup slot; each clone must contain a "card_bg"
    /// UIButtonMessage and a "posLabel" UILabel child, because InitStartingBatter and
    /// InitStartingPitcher look both up by name.
    /// </summary>
    public GameObject m_pSlot;
    /// <summary>
    /// Parents for the lineup slot clones: index 0 receives the 15 batter slots and index 2 the 10
    /// pitcher slots; index 1 is not touched here.
    /// </summary>
    public GameObject[] m_pGrid;
    /// <summary>
    /// Recycling scroll panels for owned player cards: index 0 is filled by InitHaveBatter and
    /// index 1 by InitHavePitcher.
    /// </summary>
    public UIDraggablePanel2[] m_Draggable;
    public UILabel m_BatCount;
    public UILabel m_PitCount;
    /// <summary>
    /// Shows the owned count for whichever player tab is selected; SelectTab rewrites it, while the
    /// batter and pitcher labels above keep fixed totals set once in InitPlayerCard.
    /// </summary>
    public UILabel m_HaveCount;
    /// <summary>
    /// Parallel per-tab arrays for the two player tabs (0 batters, 1 pitchers); SelectTab switches
    /// all three together.
    /// </summary>
    public GameObject[] m_pTabAnim;
    public UISprite[] m_pTabSprite;
    public GameObject[] m_pTabPage;
    /// <summary>
    /// Parallel per-tab arrays for the four equipment tabs: 0 wear, 1 grade-up, 2 evolution, 3
    /// trade, matching the branches on m_nSelectEquipTab.
    /// </summary>
    public GameObject[] m_pTabAnim_Equip;
    public UISprite[] m_pTabSprite_Equip;
    public GameObject[] m_pTabPage_Equip;
    /// <summary>
    /// Index 0 tweens the player list panel and index 1 the equipment panel; PlayReverse brings the
    /// equipment side forward and PlayForward returns to the player list, and the panel that slides
    /// away is hidden 0.5 s later by SetOutBgVisible1 or SetOutBgVisible2.
    /// </summary>
    public TweenPosition[] m_PlayerListTP;
    public GameObject m_pMainBg;
    /// <summary>
    /// Parents for the batter model (0) and pitcher model (1); SetModel keeps exactly one of them
    /// active according to m_bBatterMode.
    /// </summary>
    public GameObject[] m_Character;
    public UILabel m_BatOrPit;
    /// <summary>
    /// Both models are created only once, the first time SetModel runs, and are reused afterwards.
    /// </summary>
    private MenuBatter m_BICharacter;
    private MenuPitcher m_PICharacter;
    /// <summary>
    /// The chosen player. Choosing a batter sets m_MainPit to null and the reverse, so at most one
    /// is non-null; SetPlayerState picks its batter or pitcher branch by testing m_MainBat != null.
    /// </summary>
    private Data_Base.BatterInfo m_MainBat;
    private Data_Base.PitcherInfo m_MainPit;
    /// <summary>
    /// Card object drawn under m_MainCard for the chosen player. Non-null means a player is chosen;
    /// CallBackReset destroys it and sets it to null, and SetModel, SetPlayerState, CallBackFilter
    /// and SelectEquipTab all branch on it.
    /// </summary>
    private GameObject m_MainPlayerCard;
    public GameObject m_MainCard;
    public UITexture m_MainTeam;
    public UILabel m_MainTeamName;
    public UISprite m_SetDeck;
    public UILabel m_SetDeckName;
    /// <summary>
    /// Placeholder shown instead of a player model while m_MainPlayerCard is null.
    /// </summary>
    public GameObject m_NonePlayer;
    /// <summary>
    /// Eight parallel stat rows. A batter fills 5 of them, a pitcher fills 2 plus one per pitch
    /// type, and unused rows are deactivated.
    /// </summary>
    public UILabel[] m_StateName;
    public UILabel[] m_StateValue;
    public UILabel[] m_StateAdd;
    public GameObject[] m_StatePro;
    /// <summary>
    /// Three bars per stat row. All start at the base width; a positive bonus widens the U bar to
    /// base plus bonus, and a negative bonus narrows the B bar to base plus bonus.
    /// </summary>
    public UISprite[] m_StatePro_B;
    public UISprite[] m_StatePro_U;
    public UISprite[] m_StatePro_D;
    /// <summary>
    /// Button groups: index 0 is shown on the wear tab and index 1 on the grade-up, evolution and
    /// trade tabs.
    /// </summary>
    public GameObject[] m_BtnList;
    public GameObject[] m_PlayerSelect;
    /// <summary>
    /// Six gear buttons toggled in fixed groups: 0, 4 and 5 when the filtered part is already worn;
    /// 1, 2 and 3 after an owned item is highlighted; 3, 4 and 5 otherwise. Set_EquipPage grays 3,
    /// 4 and 5.
    /// </summary>
    public GameObject[] m_EquipSelect;
    /// <summary>
    /// On the upgrade tabs, 0 and 1 are shown while an item is highlighted, and the grayed 2 and 3
    /// take their place once that item has been put into a slot.
    /// </summary>
    public GameObject[] m_EquipSelect2;
    /// <summary>
    /// Index 0 is the live button and index 1 the grayed one; the live grade-up button appears only
    /// when all six slots are filled.
    /// </summary>
    public GameObject[] m_GradeUpBtn;
    /// <summary>
    /// Same pattern as the grade-up buttons, but live only when all three evolution slots are
    /// filled.
    /// </summary>
    public GameObject[] m_EvolutionBtn;
    /// <summary>
    /// Same pattern; SetChangeCard makes the live button appear as soon as the single trade slot is
    /// filled.
    /// </summary>
    public GameObject[] m_ChangeBtn;
    public UILabel m_ItemSlotMax;
    public UIDraggablePanel2 m_ItemScroll;
    public UILabel m_ItemTitle;
    public UILabel m_ItemDesc;
    public UILabel m_ItemDesc2;
    /// <summary>
    /// Per-part arrays indexed 0–4, the same part index used by nGearPart, m_bWearEquip and the
    /// part counts.
    /// </summary>
    public GameObject[] m_playerEquipCheck;
    public UISprite[] m_playerEquipBG;
    public GameObject[] m_playerEquipCountBG;
    public UILabel[] m_playerEquipCount;
    /// <summary>
    /// Grade-up price and currency icon; the _dis pair below is always copied from these right
    /// after they are set.
    /// </summary>
    public UILabel m_GradePrice;
    public UISprite m_GradePriceType;
    public UILabel m_GradePrice_dis;
    public UISprite m_GradePriceType_dis;
    /// <summary>
    /// Backgrounds under which the six grade-up material cards are parented.
    /// </summary>
    public GameObject[] m_GradeUpCardBG;
    public GameObject m_GradeUpEffect;
    /// <summary>
    /// Seven anchors in the shared result effect: grade-up uses 0–5 for materials, evolution uses
    /// 3–5, trade uses 4, and every effect puts the result card on 6.
    /// </summary>
    public Transform[] m_GradeUpEffectCard;
    public Animator m_GradeUpEffectAnim;
    public GameObject m_GradeUpEffectEnd;
    /// <summary>
    /// Skip button, visible only while an effect animation plays; the effect-end methods hide it
    /// again.
    /// </summary>
    public GameObject m_EffectSkip;
    public UILabel m_EvolutionPrice;
    public UISprite m_EvolutionPriceType;
    public UILabel m_EvolutionPrice_dis;
    public UISprite m_EvolutionPriceType_dis;
    /// <summary>
    /// Backgrounds for the three evolution material cards and, at index 3, the preview of the next
    /// item.
    /// </summary>
    public GameObject[] m_EvolutionCardBG;
    /// <summary>
    /// Option lists on the trade tab; SelectChangeOption1 rebuilds the second list to match the
    /// choice made on the first.
    /// </summary>
    public UIPopupList m_UIPopupList_change1;
    public UIPopupList m_UIPopupList_change2;
    /// <summary>
    /// Colliders that make the two option lists clickable. Both are off until an item is placed in
    /// the trade slot, and the second turns on only after a first option other than 0 is chosen.
    /// </summary>
    public BoxCollider[] m_ChangeBox1;
    public UILabel m_ChangePrice;
    public UISprite m_ChangePriceType;
    public UILabel m_ChangePrice_dis;
    public UISprite m_ChangePriceType_dis;
    /// <summary>
    /// Backgrounds for the trade source card (0) and the preview or result card (1).
    /// </summary>
    public GameObject[] m_ChangeCardBG;
    /// <summary>
    /// Chosen entry on each trade option list. 0 is the first entry, which always shows the
    /// "Equip_Trade12" text, and SetOptionPrice adds a surcharge only when the value is above 0.
    /// </summary>
    public int m_nChangeType1;
    public int m_nChangeType2;
    /// <summary>
    /// Surcharge badges for the two trade options, shown only when the matching option is above 0.
    /// </summary>
    public GameObject[] m_ChangeAddCash;
    public UILabel[] m_ChangeAddText;
    public UILabel[] m_TextList;
    /// <summary>
    /// The single confirm popup shared by wear, remove, sell, grade-up, evolution and trade.
    /// m_nPopupType records which of these opened it, so EventBtn knows what to send.
    /// </summary>
    public GameObject m_Popup;
    public UILabel m_PopTitle;
    public UILabel m_PopDesc1;
    public UILabel m_PopDesc2;
    public GameObject m_PopCard;
    public UILabel m_PopMainDesc;
    /// <summary>
    /// Index 0 is the single button used by the wear confirm; index 1 is the priced button, whose
    /// texts and currency icon are filled by the caller.
    /// </summary>
    public GameObject[] m_PopBtn;
    public UILabel[] m_PopBtnText;
    public UISprite m_PopBtntype;
    /// <summary>
    /// Preview card inside the confirm popup. Each opener destroys the previous one before making a
    /// new one, so only one exists at a time.
    /// </summary>
    private GameObject m_PopEquipCard;
    /// <summary>
    /// Two-tap selection state for player cards; see stSelect.
    /// </summary>
    private stSelect m_stSelectData;
    /// <summary>
    /// Row index of the highlighted owned item, or -1 for none. On tab 0 it indexes the batter or
    /// pitcher gear list, and on tabs 1–3 the total list, matching how InitHaveItemList draws each
    /// tab.
    /// </summary>
    private int m_nWearSelect;
    /// <summary>
    /// Slot number of the highlighted player. Below 100 it is a lineup slot; 100 and above is the
    /// owned-list position plus 100, because the scroll rows are named index + 100.
    /// </summary>
    private int m_nPlayer;
    /// <summary>
    /// False while m_Draggable[0].Init runs and true afterwards, so the item callback passes null
    /// (draw a new card) during the first build and the recycled item when the list scrolls later.
    /// </summary>
    private bool m_bBatScroll;
    private bool m_bPitScroll;
    /// <summary>
    /// Button of batter lineup slot 0, kept so the tutorial in Start can simulate a click on it.
    /// </summary>
    private GameObject m_TutoBtn;
    public UIPopupList m_UIPopupList;
    /// <summary>
    /// Used together to mute the sort sound on the first SelectSortType calls: m_bPage skips the
    /// first call and m_TabSound the second.
    /// </summary>
    private bool m_bPage;
    private bool m_TabSound;
    /// <summary>
    /// Current and previous player sort choice; equal values make setSortFunc sort in reverse and
    /// reset the current choice to -1.
    /// </summary>
    private int m_nSelectSortType;
    private int m_nBeforeSortType;
    public UIPopupList m_UIPopupList_equip;
    /// <summary>
    /// Equipment sort choice 0–3 from m_UIPopupList_equip, or -1 after a reversed sort, so that
    /// choosing the same entry a third time sorts forward again.
    /// </summary>
    private int m_nSelectSort_equip;
    private int m_nBeforeSort_equip;
    /// <summary>
    /// The pitcher lineup is built lazily the first time the pitcher tab opens; this flag keeps it
    /// from being built twice.
    /// </summary>
    private bool m_bPitcherStart;
    /// <summary>
    /// InitHaveScroll ignores its first call and only sets this flag.
    /// </summary>
    private bool m_bHaveStart;
    /// <summary>
    /// Parent transform of the page; Set_EquipPage moves it off-screen and StartPage moves it back
    /// to the origin.
    /// </summary>
    private Transform m_pCurrentPage;
    /// <summary>
    /// Worn state of each part 0–4 for the chosen player, written by SetPlayerState and read by
    /// SetFilter to pick the part icons.
    /// </summary>
    private bool[] m_bWearEquip = new bool[5];
    /// <summary>
    /// Lineup card objects by slot, so SetPlayerState can redraw the matching lineup card after
    /// gear changes.
    /// </summary>
    private GameObject[] m_Batter = new GameObject[15];
    private GameObject[] m_Pitcher = new GameObject[10];
    /// <summary>
    /// Six-entry rings of owned card objects, filled in turn by the scroll callbacks and walked by
    /// ClearSelectSprite to clear highlights.
    /// </summary>
    private GameObject[] m_HaveCard_bat = new GameObject[6];
    private GameObject[] m_HaveCard_pit = new GameObject[6];
    /// <summary>
    /// Count of owned, unworn items per part 0–4 for each side, rebuilt from scratch by
    /// SetPlayerEquipCount.
    /// </summary>
    private int[] m_nBatPartsCount = new int[5];
    private int[] m_nPitPartsCount = new int[5];
    /// <summary>
    /// Copies of the items placed in the six grade-up slots; nSerial above 0 marks a filled slot.
    /// </summary>
    public Data_Base.UserInfo.ST_EQUIP_HAVE_LIST[] m_GradeUpSerial = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST[6];
    /// <summary>
    /// Cards for the six grade-up slots, plus index 6 for the result card created in
    /// ReflashGradeUp.
    /// </summary>
    private GameObject[] m_GradeUpCard = new GameObject[7];
    /// <summary>
    /// Copies of the items placed in the three evolution slots; nSerial above 0 marks a filled
    /// slot.
    /// </summary>
    public Data_Base.UserInfo.ST_EQUIP_HAVE_LIST[] m_EvolutionSerial = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST[3];
    /// <summary>
    /// Cards for the three evolution slots, plus index 3 for the preview of the next item, which
    /// becomes the result card in the effect.
    /// </summary>
    private GameObject[] m_EvolutionCard = new GameObject[4];
    /// <summary>
    /// Copy of the item in the single trade slot; nSerial above 0 marks it filled.
    /// </summary>
    public Data_Base.UserInfo.ST_EQUIP_HAVE_LIST m_ChangeSerial = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST();
    /// <summary>
    /// Trade source card (0) and preview or result card (1).
    /// </summary>
    private GameObject[] m_ChangeCard = new GameObject[2];
    /// <summary>
    /// Request payload. WearEvent, WearCancleEvent and SellEvent clear and fill it just before
    /// calling Web_Request, and the Reflash methods read equip_serial and equip_idx back from it.
    /// </summary>
    public stEquipWearData m_SelectEquipData = new stEquipWearData();
    /// <summary>
    /// Which confirm popup is open: 0 wear, 1 remove, 2 sell, 3 grade-up, 4 evolution, 5 trade. It
    /// stays set afterwards, and CallBackSkipAnimator reads it to choose the animation to skip.
    /// </summary>
    private int m_nPopupType = -1;
    /// <summary>
    /// Both start at -1 so the first SelectTab(0) and SelectEquipTab(0) calls get past their
    /// "already selected" guard.
    /// </summary>
    private int m_nSelectTab = -1;
    private int m_nSelectEquipTab = -1;
    /// <summary>
    /// True while the batter side is active. It selects the gear list, part icons, model and
    /// CheckTeam branch, and is changed only by CharacterChange and InitPlayerCard.
    /// </summary>
    private bool m_bBatterMode = true;
    /// <summary>
    /// Scale applied to lineup slots, owned card rows and gear rows.
    /// </summary>
    private Vector3 BASE_SCALE = new Vector3(0.8f, 0.8f, 0.8f);
    private Vector3 OUT_POS = new Vector3(708f, -30f, 0f);
    private Vector3 IN_POS = new Vector3(10f, -30f, 0f);
    /// <summary>
    /// Part whose owned items are listed on the wear tab, or -1 for no filter. It is also the
    /// player slot that wear and remove write to.
    /// </summary>
    private int m_nSortType_equip = -1;
    /// <summary>
    /// Last part chosen in SetFilter, restored when the user comes back to tab 0 with a player
    /// still chosen.
    /// </summary>
    private int m_nBeforeSortType_equip = -1;
    /// <summary>
    /// Filter shared by the upgrade tabs, -1 for none. On grade-up and trade it holds a grade; on
    /// evolution it holds an equipment table index, set by SetEvolutionCard.
    /// </summary>
    private int m_nGradeType = -1;
    /// <summary>
    /// Ring of twelve gear card components (six rows of two) reused by the m_ItemScroll callbacks.
    /// </summary>
    private EquipCard[] m_HaveCard_item = new EquipCard[12];

    /// <summary>
    /// Request payload for gear actions; Clear sets every field to 0 so that nothing from an
    /// earlier request carries over.
    /// </summary>
    public struct stEquipWearData
    {
        public long player_serial;
        public long equip_serial;
        public int equip_idx;
        public int equip_part;

        public void Clear()
        {
            player_serial = 0;
            equip_serial = 0;
            equip_idx = 0;
            equip_part = 0;
        }
    }

    /// <summary>
    /// Two-tap selection: serial is the highlighted player, and state is 0 for none, 1 after the
    /// first tap and 2 once confirmed.
    /// </summary>
    private struct stSelect
    {
        public long serial;
        public int state;

        public void Clear()
        {
            serial = 0;
            state = 0;
        }
    }

    private static EquipPage_new pInstance = null;
    /// <summary>
    /// Finds the component on the object named "0.EquipPage" the first time it is asked for and
    /// caches it. GameObject.Find only finds active objects, so that object must be active at the
    /// first call.
    /// </summary>
    public static EquipPage_new GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = GameObject.Find("0.EquipPage").GetComponent<EquipPage_new>();
        }

        return pInstance;
    }

    /// <summary>
    /// Clears the cached instance so the next GetInstance finds a new page, and releases the team
    /// card objects created by InitMyTeamList. Both happen only when an instance was cached.
    /// </summary>
    void OnDestroy()
    {
        if (pInstance != null)
        {
            pInstance = null;
            Data_Base.DrawPlayerCard.GetInstance().RemoveMyTeamList();
        }
    }

    /// <summary>
    /// Caches the parent transform on the first enable; Set_EquipPage needs it and runs from Start,
    /// which comes after OnEnable.
    /// </summary>
    void OnEnable()
    {
        if (m_pCurrentPage == null)
        {
            m_pCurrentPage = gameObject.transform.parent;
        }
    }

    /// <summary>
    /// Called by Invoke 0.5 s after Set_EquipPage to move the page back to its place after it was
    /// parked off-screen.
    /// </summary>
    void StartPage()
    {        
        m_pCurrentPage.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    }
    
    /// <summary>
    /// Builds the page, then checks for a pending grade-up retry, then runs the wear tutorial, and
    /// localizes labels last.
    /// </summary>
    void Start()
    {
        m_PopBtnText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text1_1");
        m_TabSound = true;

        // Set_EquipPage must run before InitHaveItem and the tutorial, because it builds the
        // lineup cards, including m_TutoBtn.
        Set_EquipPage();
        InitHaveItem();


        // If either retry list has an entry at [0], the retry box is shown and Start returns
        // early, so neither the tutorial nor LabelSetting runs on that path.
        if (Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat != null)
        {
            Indicator.GetInstance().setMainVisible(false);
            if (Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[0] != null)
            {
                Util.PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
            } else if (Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[0] != null) {
				Util.PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
			}
        }
        else if (Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit != null)
        {
            Indicator.GetInstance().setMainVisible(false);
            if (Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat != null && Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[0] != null)
            {
                Util.PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
            }
            else if (Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[0] != null)
            {
                Util.PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
            }
        }

        // When IsTutorial reports false for DUMY_1, the first lineup batter is clicked once in
        // code, which highlights it (state 1) before the tutorial popup opens.
        if (!Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.DUMY_1))
        {
            clickButton_Card(m_TutoBtn);
            Director.MenuDirector.GetInstance().m_bTutorial = true;
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.DUMY_1, 0, null, null);            
        }

        LabelSetting();
    }

    /// <summary>
    /// Localizes fixed labels under the parent object: each call looks up the child by the first
    /// name and sets its text from the second key.
    /// </summary>
    void LabelSetting()
    {
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label0", "Equip_Trade5");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label1", "Equip_Trade6");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label9", "EquipPage_label9");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label6", "CardEnchantPopup_label96");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label7", "CardEnchantPopup_label97");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label8", "EquipPage_label25");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "NewShopPage_label13", "EquipPage_label26");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "ChangeLabel", "Equip_Trade5");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "SelectLabel", "EquipPage_label27");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "EquipPage_label22", "EquipPage_label22");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "EquipPage_label21", "EquipPage_label21");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "EquipPage_label19", "EquipPage_label23");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "EquipPage_label25", "PriceBuyPopup_label2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "EquipPage_label20", "EquipPage_label20");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label10", "newusergrade_text6");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label11", "Equip_Reset");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "SingleYear", "EquipPage_label28");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label13", "ui_itemTab_text1_2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label14", "EquipPage_label2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label15", "ui_itemTab_text1_1");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label16", "ui_itemTab_text1_2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label17", "EquipPage_label2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label18", "ui_itemTab_text1_1");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label19", "EquipPage_label2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label20", "newusergrade_text6");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label21", "EquipPage_label2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label22", "newusergrade_text6");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "EquipPage_label11", "NewShopPage_label12");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label23", "EquipPage_label29");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label24", "EquipPage_label30");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label25", "Equip_Trade1");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label26", "Equip_Revolution1");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label27", "Equip_Grade_Up1");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label30", "newusergrade_text6");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label31", "Equip_Player_reset");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label32", "Equip_Grade_Up2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label33", "Equip_Reset");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label34", "Equip_Grade_Up2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label35", "Equip_Revolution2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label36", "Equip_Revolution2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label37", "Equip_Trade2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label5", "Equip_Trade2");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label3", "EquipPage_label32");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "TeamPage_label4", "EquipPage_label31");
        Util.Utility.GetInstance().SetLabel(this.transform.parent.gameObject, "EquipPage_new_00", "6_Equip_Label_11");
    }

    // Subpage Init    
    public void Set_EquipPage()
    {
        // Parks the page at x = 1000 while it is built; StartPage moves it back 0.5 s later.
        m_pCurrentPage.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);

        Frame_Top.GetInstance().InitFrameTop(14);

        m_Popup.SetActive(false);
        m_GradeUpEffect.SetActive(false);

        // Buttons that need a selection start grayed; later code swaps in their active twins by
        // toggling SetActive rather than changing the grayscale.
        m_PlayerSelect[1].GetComponent<UISprite>().GrayScale(true);

        m_EquipSelect[3].GetComponent<UISprite>().GrayScale(true);
        m_EquipSelect[4].GetComponent<UISprite>().GrayScale(true);
        m_EquipSelect[5].GetComponent<UISprite>().GrayScale(true);

        m_EquipSelect2[2].GetComponent<UISprite>().GrayScale(true);
        m_EquipSelect2[3].GetComponent<UISprite>().GrayScale(true);

        m_GradeUpBtn[1].GetComponent<UISprite>().GrayScale(true);

        m_EvolutionBtn[1].GetComponent<UISprite>().GrayScale(true);

        m_ChangeBtn[1].GetComponent<UISprite>().GrayScale(true);

        // InitPlayerCard must come before SelectTab, because SelectTab ends in ClearSelectSprite,
        // which reads the lineup card objects that InitPlayerCard creates.
        InitPlayerCard();

        SelectTab(0);
        // SelectEquipTab(0) runs with no player chosen, so it plays the panel tweens forward to
        // show the player list.
        SelectEquipTab(0);
        SetPlayerEquipList();
        
        Invoke("StartPage", 0.5f);
        // Hides the main indicator while the page is on screen; CallBackReturn and CallBackGoShop
        // activate it again when leaving.
        Indicator.GetInstance().setMainVisible(false);        
    }

    void Update()
    {        
    }

    /// <summary>
    /// Resets selection to a batter with nothing chosen, rebuilds TeamData's owned lists, builds
    /// the batter lineup and blank stats, and fills both sort popups.
    /// </summary>
    private void InitPlayerCard()
    {
        m_bBatterMode = true;
        // TeamData.Init must run first, because the count labels and the owned scrolls read
        // m_HaveList[0] and m_HaveList[1].
        TeamData.GetInstance().Init(false);

        m_stSelectData = new stSelect();
        m_stSelectData.Clear();
        m_BatCount.text = string.Format("({0})", TeamData.GetInstance().m_HaveList[0].Count);
        m_PitCount.text = string.Format("({0})", TeamData.GetInstance().m_HaveList[1].Count);
        m_HaveCount.text = string.Format("({0})", TeamData.GetInstance().m_HaveList[0].Count);

        m_TextList[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("EquipSet_player1");

        InitStartingBatter();
        // With m_MainPlayerCard still null, SetModel shows the placeholder and SetPlayerState
        // shows zeroed batter rows.
        SetModel();
        SetPlayerState();

        m_PlayerSelect[0].SetActive(false);
        m_PlayerSelect[1].SetActive(true);

        // Fills the player sort popup with six entries; SelectSortType later matches the chosen
        // text against the same string array to recover the index.
        if (m_UIPopupList != null)
        {
            m_UIPopupList.Clear();
            string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 6);
            for (int i = 0; i < 6; i++)
            {
                m_UIPopupList.AddItem(strSort[i]);
            }
            m_UIPopupList.value = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text47_1");
        }

        if (m_UIPopupList_equip != null)
        {
            m_UIPopupList_equip.Clear();
            // Only the first three player sort names are reused for gear; entry 3 is replaced with
            // the "Equip_Sort" text, and SelectSortType_equip rebuilds the same array to map text
            // back to 0–3.
            string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 4);
            strSort[3] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Sort");
            for (int i = 0; i < 4; i++)
            {
                m_UIPopupList_equip.AddItem(strSort[i]);
            }
            m_UIPopupList_equip.value = strSort[1];
        }
    }
    
    /// <summary>
    /// The first call only sets m_bHaveStart and returns; from the second call on, both owned
    /// scroll lists are rebuilt with the current TeamData order.
    /// </summary>
    public void InitHaveScroll()
    {        
        if (!m_bHaveStart)
        {
			m_bHaveStart = true;
            return;
        }

        InitHaveBatter();
        InitHavePitcher();
    }

    /// <summary>
    /// Shows owned gear against capacity, for example "37/50" for 37 items and a capacity of 50.
    /// </summary>
    public void InitHaveItem()
    {
        int nItemCount = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count;

        m_ItemSlotMax.text = string.Format("{0}/{1}",
        nItemCount, Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
    }
    
    /// <summary>
    /// Builds one slot per batter in the league team's 15-entry table. Each slot is named with its
    /// index so that clickButton_Card can parse it back.
    /// </summary>
    public void InitStartingBatter()
    {
        int i = 0;
        GameObject pSrc = null;
        UIButtonMessage pMsg = null;
        Transform pTr = null;
        UILabel pLabel = null;

        Data_Base.BatterInfo info = null;

        // Creates or refreshes the shared card objects for the batters (last argument 0);
        // GetMyTeamObject below depends on this step.
        Data_Base.DrawPlayerCard.GetInstance().InitMyTeamList(
            Data_Base.PlayerData.GetInstance().GetMyLeagueTeam(), Data_Base.PlayerData.GetInstance().m_stHavePlayer, 0);

        for (i = 0; i < 15; ++i)
        {
            // Slots are laid out left to right at i * SLOT_WIDTH, so slot 3 sits at three widths
            // from the grid origin.
            pSrc = Instantiate(m_pSlot, transform.position, transform.rotation);
            pTr = pSrc.transform;
            pTr.parent = m_pGrid[0].transform;
            pTr.localScale = BASE_SCALE;
            pTr.localPosition = new Vector3(i * TeamData.SLOT_WIDTH, 0, 0);
            
            pMsg = ObjectTools.findChild<UIButtonMessage>(pSrc, "card_bg");

            // The button sends its message to this object, and its name equal to the slot index is
            // what clickButton_Card parses; values below 100 mark a lineup slot.
            pMsg.target = gameObject;
            pMsg.name = i.ToString();

            pSrc.name = i.ToString();
            
            info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];
                        
            // The shared card object is moved under the slot's button, so the "select" sprite that
            // clickButton_Card and ClearSelectSprite look up lives inside this slot.
            m_Batter[i] = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(info.serial_idx);

            pTr = m_Batter[i].transform;

            pTr.parent = pMsg.transform;
            pTr.localScale = Vector3.one;
            pTr.localPosition = Vector3.zero;

            if (i == 0)
            {
                m_TutoBtn = pMsg.gameObject;
            }

            pLabel = ObjectTools.findChild(pSrc, "posLabel").GetComponent<UILabel>();
            pLabel.transform.localPosition = new Vector3(0, 70, 0);

            // The first nine slots show their order number with the current position: key text10
            // when currentPosition is neither 1 nor position1, and key text11 otherwise. Slots
            // 9–14 all use text12.
            if (i < 9)
            {
                if (info.currentPosition != 1 && info.currentPosition != info.position1)
                {
                    pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text10", i + 1, EnumList.POSITION_STRING.str[info.currentPosition]);
                }
                else
                {
                    pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text11", i + 1, EnumList.POSITION_STRING.str[info.currentPosition]);
                }
            }
            else
            {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text12");
            }
        }        
    }

    /// <summary>
    /// Same layout as InitStartingBatter for the 10 pitcher slots on m_pGrid[2]. It runs only once,
    /// the first time the pitcher tab opens.
    /// </summary>
    public void InitStartingPitcher()
    {
        int i = 0;
        GameObject pSrc = null;
        UIButtonMessage pMsg = null;
        Transform pTr = null;
        UILabel pLabel = null;

        Data_Base.PitcherInfo info = null;

        Data_Base.DrawPlayerCard.GetInstance().InitMyTeamList(
            Data_Base.PlayerData.GetInstance().GetMyLeagueTeam(), Data_Base.PlayerData.GetInstance().m_stHavePlayer, 1);

        for (i = 0; i < 10; ++i)
        {
            pSrc = Instantiate(m_pSlot, transform.position, transform.rotation);
            pTr = pSrc.transform;
            pTr.parent = m_pGrid[2].transform;
            pTr.localScale = BASE_SCALE;
            pTr.localPosition = new Vector3(i * TeamData.SLOT_WIDTH, 0, 0);
            
            pMsg = ObjectTools.findChild<UIButtonMessage>(pSrc, "card_bg");

            pMsg.target = gameObject;
            pMsg.name = i.ToString();

            pSrc.name = i.ToString();

            info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i];

            m_Pitcher[i] = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(info.serial_idx);
            pTr = m_Pitcher[i].transform;

            pTr.parent = pMsg.transform;
            pTr.localScale = Vector3.one;
            pTr.localPosition = Vector3.zero;

            pLabel = ObjectTools.findChild(pSrc, "posLabel").GetComponent<UILabel>();
            pLabel.transform.localPosition = new Vector3(0, 70, 0);

            // Label rules: slots 0–4 use text13 when position1 is 10 and text14 otherwise; slot 9
            // uses text15 when position1 is 12 and text16 otherwise; slots 5–8 use text17 when
            // position1 is 11 and text18 otherwise.
            if (i < 5)
            {
                if (info.position1 == 10)
                {
                    pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text13", i + 1);
                }
                else
                {
                    pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text14", i + 1);
                }
            }
            else if (i == 9)
            {
                if (info.position1 == 12)
                {
                    pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text15");
                }
                else
                {
                    pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text16");
                }
            }
            else if (info.position1 == 11)
            {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text17");
            }
            else
            {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text18");
            }
        }
    }
    
    /// <summary>
    /// Sets up the recycled batter scroll. The row count is the owned count padded up to 5, so 3
    /// owned batters give 5 rows, of which the last 2 are blank and not clickable.
    /// </summary>
    public void InitHaveBatter()
    {
        int BatSlot = TeamData.GetInstance().m_HaveList[0].Count;
        int nAdd = 0;

        if (BatSlot < 5)
        {
            nAdd = 5 - BatSlot;
        }

        int idx = 0;
        int nKey = 0;
        Data_Base.BatterInfo bat = null;
     
        m_bBatScroll = false;
        // The callback runs for each row the panel lays out. idx is advanced on every call,
        // independent of index, and writes the drawn card into the six-entry m_HaveCard_bat ring.
        m_Draggable[0].Init(BatSlot + nAdd, (item, index) =>
        {
            var scr = item.Target;
            // Rows are named index + 100; clickButton_Card reads names of 100 and above as owned
            // positions, so row 7 becomes 107.
            scr.transform.name = (index + 100).ToString();

            if (m_bBatScroll)
            {
				if (BatSlot > index)
				{
					bat = Data_Base.PlayerData.GetInstance().GetBatterByIndex(
						TeamData.GetInstance().m_HaveList[0][index].nIndex, TeamData.GetInstance().m_HaveList[0][index].pHave);

					scr.SetActive(true);

					// A card whose serial matches the current selection is redrawn with the
					// selection state as its key, so the highlight survives recycling; every other
					// card is drawn with key 0.
					if (m_stSelectData.serial == bat.serial_idx)
					{   
						nKey = m_stSelectData.state;
					}
					else
					{   
						nKey = 0;
					}

					// Passing scr as the existing object lets the draw call reuse it; the branch
					// below passes null, and is the one taken while Init is still running.
					m_HaveCard_bat[idx] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(bat, scr.transform, scr, nKey, true);
					scr.GetComponent<UIButtonMessage>().target = gameObject;
				}
				else
				{
					// Padding rows get no card and no message target, so clicks on them do
					// nothing.
					m_HaveCard_bat[idx] = null;
					scr.GetComponent<UIButtonMessage>().target = null;
				}
			} else
            {
				if (BatSlot > index)
				{
					bat = Data_Base.PlayerData.GetInstance().GetBatterByIndex(
						TeamData.GetInstance().m_HaveList[0][index].nIndex, TeamData.GetInstance().m_HaveList[0][index].pHave);

					scr.SetActive(true);

					if (m_stSelectData.serial == bat.serial_idx)
					{   
						nKey = m_stSelectData.state;
					}
					else
					{   
						nKey = 0;
					}
						
					m_HaveCard_bat[idx] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(bat, scr.transform, null, nKey, true);
					scr.GetComponent<UIButtonMessage>().target = gameObject;
				}
				else
				{
					m_HaveCard_bat[idx] = null;
					scr.GetComponent<UIButtonMessage>().target = null;
				}
			}

			scr.transform.localScale = BASE_SCALE;

			idx++;

			// Wraps the ring index after entry 5, matching the six entries of m_HaveCard_bat.
			if (idx > 5)
			{
				idx = 0;
			}
        });

        m_bBatScroll = true;
    }

    /// <summary>
    /// Pitcher twin of InitHaveBatter, using m_HaveList[1], m_Draggable[1] and the m_HaveCard_pit
    /// ring.
    /// </summary>
    public void InitHavePitcher()
    {
        int PitSlot = TeamData.GetInstance().m_HaveList[1].Count;
        int nAdd = 0;

        if (PitSlot < 5)
        {
            nAdd = 5 - PitSlot;
        }

        int idx = 0;
        int nKey = 0;
        Data_Base.PitcherInfo pit = null;

        m_bPitScroll = false;
        m_Draggable[1].Init(PitSlot + nAdd, (item, index) =>
        {
            var scr = item.Target;
            scr.transform.name = (index + 100).ToString();

            if (m_bPitScroll)
            {
				if (PitSlot > index)
				{
					pit = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(
						TeamData.GetInstance().m_HaveList[1][index].nIndex, TeamData.GetInstance().m_HaveList[1][index].pHave);

					scr.SetActive(true);

					if (m_stSelectData.serial == pit.serial_idx)
					{   
						nKey = m_stSelectData.state;
					}
					else
					{   
						nKey = 0;
					}

					m_HaveCard_pit[idx] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pit, scr.transform, scr, nKey, true);
					scr.GetComponent<UIButtonMessage>().target = gameObject;
				}
				else
				{
					m_HaveCard_pit[idx] = null;
					scr.GetComponent<UIButtonMessage>().target = null;
				}
			} else
            {
				if (PitSlot > index)
				{
					pit = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(
						TeamData.GetInstance().m_HaveList[1][index].nIndex, TeamData.GetInstance().m_HaveList[1][index].pHave);

					scr.SetActive(true);

					if (m_stSelectData.serial == pit.serial_idx)
					{   
						nKey = m_stSelectData.state;
					}
					else
					{   
						nKey = 0;
					}

					m_HaveCard_pit[idx] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pit, scr.transform, null, nKey, true);
					scr.GetComponent<UIButtonMessage>().target = gameObject;
				}
				else
				{
					m_HaveCard_pit[idx] = null;
					scr.GetComponent<UIButtonMessage>().target = null;
				}
			}

			scr.transform.localScale = BASE_SCALE;

			idx++;

			if (idx > 5)
			{
				idx = 0;
			}
        });

        m_bPitScroll = true;
    }

    /// <summary>
    /// Rebuilds the gear scroll for the current tab, part filter and sort. Two cards share each
    /// row, so the row count is ceil(items / 2): 7 items give 3 + 1 = 4 rows, and the count is
    /// padded up to 5 rows.
    /// </summary>
    public void InitHaveItemList()
    {
        // The equipment panel is switched on during the rebuild, presumably so the scroll can lay
        // out its rows, and its earlier active state is restored at the end.
        bool bActive = m_PlayerListTP[1].gameObject.activeSelf;
        m_PlayerListTP[1].gameObject.SetActive(true);

        int i = 0;

        // Part counts must be fresh before they are used below for the row count of a part filter.
        SetPlayerEquipCount();

		int ItemSlot = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count / 2 + Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count % 2;        
        bool bEquipUse = false;

        // Wear-tab part filter: rows come from the count of that part, and the side's gear list is
        // sorted with Sort so that items of this part come first; the drawing loop indexes that
        // list directly.
        if (m_nSortType_equip >= 0)
        {
            if (m_bBatterMode) {
                if (m_MainBat.m_equipData_new.nIndex[m_nSortType_equip] > 0)
                {
                    bEquipUse = true;
                }

                ItemSlot = m_nBatPartsCount[m_nSortType_equip] / 2 + m_nBatPartsCount[m_nSortType_equip] % 2;

                Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Sort(Sort);
            }
            else {
                if (m_MainPit.m_equipData_new.nIndex[m_nSortType_equip] > 0)
                {
                    bEquipUse = true;
                }

                ItemSlot = m_nPitPartsCount[m_nSortType_equip] / 2 + m_nPitPartsCount[m_nSortType_equip] % 2;

                Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Sort(Sort);
            }

            // When the chosen player already wears this part, no owned rows are listed; only slot
            // 0 of the padding shows the worn item.
            if (bEquipUse)
            {
                ItemSlot = 0;
            }
        }
        int nGradeCount = 0;

        // Upgrade tabs count which total-list entries can be shown. The loop below draws only the
        // first nGradeCount entries, so the sort that follows must move those entries to the
        // front.
        if (m_nSelectEquipTab == 1 || m_nSelectEquipTab == 2 || m_nSelectEquipTab == 3)
        {
            if (m_nSelectEquipTab == 1 || m_nSelectEquipTab == 3)
            {
                // With a grade-up or trade target, only items of grade m_nGradeType count; for
                // example three grade-2 items give 2 rows.
                if (m_nGradeType != -1)
                {
                    ItemSlot = 0;
                    for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count; i++)
                    {
                        if (Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[i].nGearGrade == m_nGradeType)
                        {
                            nGradeCount++;
                        }
                    }

                    ItemSlot = nGradeCount / 2 + nGradeCount % 2;
                }
                else
                {
                    // With no target, grade-up counts items below grade 6, while trade (tab 3)
                    // counts every item.
                    ItemSlot = 0;
                    for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count; i++)
                    {
                        if (Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[i].nGearGrade < 6)
                        {
                            nGradeCount++;
                        }
                        else if (m_nSelectEquipTab == 3)
                        {
                            nGradeCount++;
                        }
                    }

                    ItemSlot = nGradeCount / 2 + nGradeCount % 2;
                }
            }
            else
            {
                // On evolution, m_nGradeType holds an equipment table index, so only copies of
                // that same item count.
                if (m_nGradeType != -1)
                {
                    ItemSlot = 0;
                    for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count; i++)
                    {
                        if (Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[i].nIndex == m_nGradeType)
                        {
                            nGradeCount++;
                        }
                    }

                    ItemSlot = nGradeCount / 2 + nGradeCount % 2;
                }
                else
                {
                    ItemSlot = 0;
                    for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count; i++)
                    {
					    if (Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[i].nGearGrade < 6)
                        {
                            nGradeCount++;
                        }
                    }

                    ItemSlot = nGradeCount / 2 + nGradeCount % 2;
                }
            }

            // Chooses the total-list comparer from the sort popup. A second choice of team (2) or
            // part (3) in a row sorts in reverse and resets the choice to -1, so the next choice
            // of it sorts forward again.
            if (m_nSelectSort_equip == 0)
            {
                Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Sort(Sort_grade_r);
            }
            else if (m_nSelectSort_equip == 1)
            {
                Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Sort(Sort_grade);
            }
            else if (m_nSelectSort_equip == 2)
            {
                if (m_nBeforeSort_equip == m_nSelectSort_equip)
                {
                    Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Sort(Sort_team_r);

                    m_nSelectSort_equip = -1;
                }
                else
                {
                    Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Sort(Sort_team);
                }
            }
            else if (m_nSelectSort_equip == 3)
            {
                if (m_nBeforeSort_equip == m_nSelectSort_equip)
                {
                    Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Sort(Sort_parts_r);

                    m_nSelectSort_equip = -1;
                }
                else
                {
                    Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Sort(Sort_parts);
                }
            }
            else
            {
                Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Sort(Sort_grade);
            }
        }

        // Pads up to 5 rows so the panel never shows fewer rows; the padding cards are drawn
        // empty.
        int nAdd = 0;
        if (ItemSlot < 5)
        {
            nAdd = 5 - ItemSlot;
        }

        // Any earlier highlight is dropped, because row indexes may have changed after the
        // re-sort.
        m_nWearSelect = -1;

        m_ItemTitle.gameObject.SetActive(false);
        m_ItemDesc.gameObject.SetActive(false);
        m_ItemDesc2.gameObject.SetActive(true);

        // The help text depends on the tab and on whether the first slot of that tab is filled; on
        // trade with an item slotted, the item title and description stay visible instead.
        if (ItemSlot > 0)
        {
            if (m_nSelectEquipTab == 0)
            {
                m_ItemDesc2.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Description1");
            }
            else if (m_nSelectEquipTab == 1)
            {
                if (m_GradeUpSerial[0].nSerial > 0)
                {
                    m_ItemDesc2.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Gradeup2");
                }
                else
                {
                    m_ItemDesc2.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Gradeup1");
                }
            }
            else if (m_nSelectEquipTab == 2)
            {
                if (m_EvolutionSerial[0].nSerial > 0)
                {
                    m_ItemDesc2.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Evolution2");
                }
                else
                {
                    m_ItemDesc2.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Evolution1");
                }
            }
            else if (m_nSelectEquipTab == 3)
            {
                if (m_ChangeSerial.nIndex > 0)
                {
                    m_ItemTitle.gameObject.SetActive(true);
                    m_ItemDesc.gameObject.SetActive(true);
                    m_ItemDesc2.gameObject.SetActive(false);
                }
                else
                {
                    m_ItemDesc2.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_exchange");
                }
            }
        }
        else
        {
            // No rows: the "Equip_Description2" help text appears unless m_EquipSelect[0] is
            // active, meaning SetFilter found a worn item for the part, whose title and
            // description are shown instead.
            if (!m_EquipSelect[0].activeSelf)
            {
                m_ItemDesc2.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Description2");
            }
            else
            {
                m_ItemTitle.gameObject.SetActive(true);
                m_ItemDesc.gameObject.SetActive(true);
                m_ItemDesc2.gameObject.SetActive(false);
            }
        }

        int nSlot = 0;
        int idx = 0;
        int equip_Idx = 0;

        GameObject scr = null;

        // The row prefab is loaded once from the asset bundle and then kept on the panel.
        if (m_ItemScroll.TemplatePrefab == null)
        {
            m_ItemScroll.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/EquipItemList");
        }

        m_ItemScroll.Init(ItemSlot + nAdd, (item, index) =>
        {
            scr = item.Target;
            scr.transform.name = index.ToString();
            scr.transform.localScale = BASE_SCALE;
            for (i = 0; i < 2; i++)
            {
                // Row index times 2 plus the column gives the list position; row 3, column 1 maps
                // to item 7.
                idx = index * 2 + i;
                // Both cards of a row are looked up by the names "Equip_Card0" and "Equip_Card1";
                // Select reads the column back from character 10 of that name.
                m_HaveCard_item[nSlot] = ObjectTools.findChild<EquipCard>(scr, string.Format("Equip_Card{0}", i));
                m_HaveCard_item[nSlot].transform.localScale = Vector3.one;

                if (m_nSortType_equip >= 0)
                {                    
                    // On a part filter, positions below that part's count draw real items from the
                    // side's list, and the rest are drawn empty (true flag).
                    if (idx < (m_bBatterMode ? m_nBatPartsCount[m_nSortType_equip] : m_nPitPartsCount[m_nSortType_equip]) && ItemSlot > 0)
                    {
                        equip_Idx = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[idx].nIndex : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[idx].nIndex;
                        m_HaveCard_item[nSlot].InitWearCard_new(gameObject, idx, m_nWearSelect, false, equip_Idx);
                    }
                    else
                    {
                        // When the part is worn, slot 0 shows the worn item's index instead of an
                        // empty card.
                        if (bEquipUse && idx == 0)
                        {
                            m_HaveCard_item[nSlot].InitWearCard_new(gameObject, idx, m_nWearSelect, true, 
                                m_bBatterMode ? m_MainBat.m_equipData_new.nIndex[m_nSortType_equip] : m_MainPit.m_equipData_new.nIndex[m_nSortType_equip]);
                        }
                        else
                        {
                            m_HaveCard_item[nSlot].InitWearCard_new(gameObject, idx, m_nWearSelect, true, 0);
                        }
                    }
                }
                else if (m_nSelectEquipTab == 1 || m_nSelectEquipTab == 2 || m_nSelectEquipTab == 3)
                {
                    // The same front-of-list rule applies: only positions below nGradeCount are
                    // drawn as real items.
                    if (idx < nGradeCount)
                    {   
                        equip_Idx = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[idx].nIndex;
                        m_HaveCard_item[nSlot].InitWearCard_new(gameObject, idx, m_nWearSelect, false, equip_Idx);
                    }
                    else
                    {
                        m_HaveCard_item[nSlot].InitWearCard_new(gameObject, idx, m_nWearSelect, true, 0);
                    }
                }
                else
                {
                    // Without any filter, every total-list entry is drawn.
                    if (idx < Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count)
                    {                        
                        equip_Idx = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[idx].nIndex;
                        m_HaveCard_item[nSlot].InitWearCard_new(gameObject, idx, m_nWearSelect, false, equip_Idx);
                    }
                    else
                    {
                        m_HaveCard_item[nSlot].InitWearCard_new(gameObject, idx, m_nWearSelect, true, 0);
                    }
                }

                idx = index * 2 + 1;

                nSlot++;

                // Wraps the twelve-entry card ring.
                if (nSlot > 11)
                {
                    nSlot = 0;
                }
            }
        });
        m_PlayerListTP[1].gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Comparer for a side's gear list under a part filter. Items of the same part are ordered by
    /// the chosen key in descending order; between different parts, the one matching
    /// m_nSortType_equip goes first and the rest compare equal.
    /// </summary>
    private int Sort(Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote1, Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote2)
    {
        int lhs = 0;
        int rhs = 0;
        // Choice 0 puts higher grades first, and choice 1 swaps the operands so that lower grades
        // come first.
        if (m_nSelectSort_equip == 0)
        {
            lhs = pNote1.nGearGrade;
            rhs = pNote2.nGearGrade;
        }
        else if (m_nSelectSort_equip == 1)
        {
            lhs = pNote2.nGearGrade;
            rhs = pNote1.nGearGrade;
        }
        else if (m_nSelectSort_equip == 2)
        {
            lhs = pNote1.nGearTeam;
            rhs = pNote2.nGearTeam;

            // A repeated team or part choice resets m_nSelectSort_equip to -1 on the first
            // comparison, so the remaining comparisons of that sort use key 0 for both items.
            if (m_nBeforeSort_equip == m_nSelectSort_equip) {
                m_nSelectSort_equip = -1;
            }
        }
        else if (m_nSelectSort_equip == 3)
        {
            lhs = pNote1.nGearPart;
            rhs = pNote2.nGearPart;

            if (m_nBeforeSort_equip == m_nSelectSort_equip) {
                m_nSelectSort_equip = -1;
            }
        }

        // Returning 1 when rhs is larger places pNote1 after pNote2, which gives descending order
        // on lhs.
        if (pNote1.nGearPart == pNote2.nGearPart)
        {
            if (rhs > lhs)
            {
                return 1;
            }
            else if (rhs < lhs)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            if (pNote2.nGearPart == m_nSortType_equip)
            {
                return 1;
            }
            else if (pNote1.nGearPart == m_nSortType_equip)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Total-list comparer that puts target-matching items first. The key is the equipment index on
    /// evolution when a target is set, and the grade otherwise. Items matching m_nGradeType lead,
    /// items of grade above 5 go last outside trade, and the rest rise by key, then by index.
    /// </summary>
    private int Sort_grade(Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote1, Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote2)
    {
        int lhs = 0;
        int rhs = 0;
        if (m_nSelectEquipTab == 2 && m_nGradeType != -1)
        {
            lhs = pNote1.nIndex;
            rhs = pNote2.nIndex;
        }
        else
        {
            lhs = pNote1.nGearGrade;
            rhs = pNote2.nGearGrade;
        }

        // On equal keys, grade above 5 outside trade pushes pNote1 back; otherwise a lower index
        // goes first.
        if (lhs == rhs)
        {
            if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
            {
                return 1;
            }
            else
            {
                if (pNote1.nIndex < pNote2.nIndex)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            // rhs matching the target moves pNote2 ahead of pNote1; lhs matching moves pNote1
            // ahead. Example with target 3 and grades 3, 1, 6: the 3 comes first, then the 1, then
            // the 6.
            if (rhs == m_nGradeType)
            {
                if (pNote2.nIndex > pNote1.nIndex)
                {
                    return 1;
                }
                else if (pNote2.nIndex < pNote1.nIndex)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (lhs == m_nGradeType)
            {
                return -1;
            }
            else
            {
                if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return 1;
                }
                else if (pNote2.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return -1;
                }
                else
                {
                    // Neither item matches the target: ascending key, ties broken by ascending
                    // index.
                    if (lhs < rhs)
                    {
                        return -1;
                    }
                    else if (lhs > rhs)
                    {
                        return 1;
                    }
                    else
                    {
                        if (pNote1.nIndex < pNote2.nIndex)
                        {
                            return -1;
                        }
                        else if (pNote1.nIndex > pNote2.nIndex)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Descending version of Sort_grade with the same target-first and grade-above-5-last rules. On
    /// evolution the ties are broken by grade rather than by index.
    /// </summary>
    private int Sort_grade_r(Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote1, Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote2)
    {
        int lhs = 0;
        int rhs = 0;
        if (m_nSelectEquipTab == 2 && m_nGradeType != -1)
        {
            lhs = pNote1.nIndex;
            rhs = pNote2.nIndex;
        }
        else
        {
            lhs = pNote1.nGearGrade;
            rhs = pNote2.nGearGrade;
        }

        if (lhs == rhs)
        {
            if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
            {
                return 1;
            }
            else
            {
                // Tie-break key: grade on the evolution tab, equipment index on the other tabs.
                if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) < (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            if (rhs == m_nGradeType)
            {
                if ((m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex) > (m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex))
                {
                    return 1;
                }
                else if ((m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex) < (m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex))
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (lhs == m_nGradeType)
            {
                return -1;
            }
            else
            {
                if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return 1;
                }
                else if (pNote2.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return -1;
                }
                else
                {
                    // Reversed order: a larger key returns -1 and so comes first.
                    if (lhs > rhs)
                    {
                        return -1;
                    }
                    else if (lhs < rhs)
                    {
                        return 1;
                    }
                    else
                    {
                        if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) < (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return -1;
                        }
                        else if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) > (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Team comparer. On evolution the target test compares equipment indexes and elsewhere grades;
    /// items matching m_nGradeType lead, grade above 5 goes last outside trade, and the rest rise
    /// by nGearTeam, then by grade on evolution or by index elsewhere.
    /// </summary>
    private int Sort_team(Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote1, Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote2)
    {
        int lhs = 0;
        int rhs = 0;
        if (m_nSelectEquipTab == 2)
        {
            lhs = pNote1.nIndex;
            rhs = pNote2.nIndex;
        }
        else
        {
            lhs = pNote1.nGearGrade;
            rhs = pNote2.nGearGrade;
        }

        if (lhs == rhs)
        {
            if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
            {
                return 1;
            }
            else
            {
                if (pNote1.nGearTeam < pNote2.nGearTeam)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {   
            // Same target-first rule as Sort_grade, but with team instead of index as the
            // tie-break inside it.
            if (rhs == m_nGradeType)
            {
                if (pNote2.nGearTeam > pNote1.nGearTeam)
                {
                    return 1;
                }
                else if (pNote2.nGearTeam < pNote1.nGearTeam)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (lhs == m_nGradeType)
            {
                return -1;
            }
            else
            {
                if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return 1;
                }
                else if (pNote2.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return -1;
                }
                else
                {
                    // Main order among the remaining items: ascending team.
                    if (pNote1.nGearTeam < pNote2.nGearTeam)
                    {
                        return -1;
                    }
                    else if (pNote1.nGearTeam > pNote2.nGearTeam)
                    {
                        return 1;
                    }
                    else
                    {
                        if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) < (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return -1;
                        }
                        else if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) > (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Team comparer with descending team order; the target-first and grade-above-5-last rules are
    /// the same as in Sort_team.
    /// </summary>
    private int Sort_team_r(Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote1, Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote2)
    {
        int lhs = 0;
        int rhs = 0;
        if (m_nSelectEquipTab == 2)
        {
            lhs = pNote1.nIndex;
            rhs = pNote2.nIndex;
        }
        else
        {
            lhs = pNote1.nGearGrade;
            rhs = pNote2.nGearGrade;
        }

        if (lhs == rhs)
        {
            if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
            {
                return 1;
            }
            else
            {
                if (pNote1.nGearTeam > pNote2.nGearTeam)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            if (rhs == m_nGradeType)
            {
                if (pNote2.nGearTeam < pNote1.nGearTeam)
                {
                    return 1;
                }
                else if (pNote2.nGearTeam > pNote1.nGearTeam)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (lhs == m_nGradeType)
            {
                return -1;
            }
            else
            {
                if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return 1;
                }
                else if (pNote2.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return -1;
                }
                else
                {
                    // A higher team value comes first here.
                    if (pNote1.nGearTeam > pNote2.nGearTeam)
                    {
                        return -1;
                    }
                    else if (pNote1.nGearTeam < pNote2.nGearTeam)
                    {
                        return 1;
                    }
                    else
                    {
                        if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) < (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return -1;
                        }
                        else if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) > (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Part comparer built like Sort_team, ordering the remaining items by ascending nGearPart.
    /// </summary>
    private int Sort_parts(Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote1, Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote2)
    {
        int lhs = 0;
        int rhs = 0;
        if (m_nSelectEquipTab == 2)
        {
            lhs = pNote1.nIndex;
            rhs = pNote2.nIndex;
        }
        else
        {
            lhs = pNote1.nGearGrade;
            rhs = pNote2.nGearGrade;
        }

        if (lhs == rhs)
        {
            if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
            {
                return 1;
            }
            else
            {
                if (pNote1.nGearPart < pNote2.nGearPart)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            if (rhs == m_nGradeType)
            {
                if (pNote2.nGearPart > pNote1.nGearPart)
                {
                    return 1;
                }
                else if (pNote2.nGearPart < pNote1.nGearPart)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (lhs == m_nGradeType)
            {
                return -1;
            }
            else
            {
                if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return 1;
                }
                else if (pNote2.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return -1;
                }
                else
                {
                    // Main order: ascending part, then grade on evolution or index elsewhere.
                    if (pNote1.nGearPart < pNote2.nGearPart)
                    {
                        return -1;
                    }
                    else if (pNote1.nGearPart > pNote2.nGearPart)
                    {
                        return 1;
                    }
                    else
                    {
                        if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) < (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return -1;
                        }
                        else if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) > (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Part comparer with descending part order; the other rules match Sort_parts.
    /// </summary>
    private int Sort_parts_r(Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote1, Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote2)
    {
        int lhs = 0;
        int rhs = 0;
        if (m_nSelectEquipTab == 2)
        {
            lhs = pNote1.nIndex;
            rhs = pNote2.nIndex;
        }
        else
        {
            lhs = pNote1.nGearGrade;
            rhs = pNote2.nGearGrade;
        }

        if (lhs == rhs)
        {
            if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
            {
                return 1;
            }
            else
            {
                if (pNote1.nGearPart > pNote2.nGearPart)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            if (rhs == m_nGradeType)
            {
                if (pNote2.nGearPart < pNote1.nGearPart)
                {
                    return 1;
                }
                else if (pNote2.nGearPart > pNote1.nGearPart)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (lhs == m_nGradeType)
            {
                return -1;
            }
            else
            {
                if (pNote1.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return 1;
                }
                else if (pNote2.nGearGrade > 5 && m_nSelectEquipTab != 3)
                {
                    return -1;
                }
                else
                {
                    // A higher part value comes first here.
                    if (pNote1.nGearPart > pNote2.nGearPart)
                    {
                        return -1;
                    }
                    else if (pNote1.nGearPart < pNote2.nGearPart)
                    {
                        return 1;
                    }
                    else
                    {
                        if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) < (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return -1;
                        }
                        else if ((m_nSelectEquipTab == 2 ? pNote1.nGearGrade : pNote1.nIndex) > (m_nSelectEquipTab == 2 ? pNote2.nGearGrade : pNote2.nIndex))
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the part icons for the active side: a batter shows parts 0, 1, 3 and 4, a pitcher
    /// shows parts 0–2. Each icon has an "xN" count badge when unworn items of that part exist.
    /// </summary>
    public void SetPlayerEquipList()
    {
        int i = 0;

        SetPlayerEquipCount();

        // Every badge and icon is hidden first, so a side switch leaves nothing from the other
        // side visible.
        for (i = 0; i < 5; i++)
        {
            m_playerEquipBG[i].gameObject.SetActive(false);
            m_playerEquipCountBG[i].SetActive(false);
        }

        if (m_bBatterMode) {
            m_playerEquipBG[0].gameObject.SetActive(true);
            m_playerEquipBG[1].gameObject.SetActive(true);
            m_playerEquipBG[3].gameObject.SetActive(true);
            m_playerEquipBG[4].gameObject.SetActive(true);

            for (i = 0; i < 5; i++)
            {
                if (m_nBatPartsCount[i] > 0)
                {
                    m_playerEquipCount[i].text = string.Format("x{0}", m_nBatPartsCount[i]);                    
                    // The batter count for part 2 is written to its label, but its badge stays
                    // hidden, like its icon.
                    if(i != 2)
                        m_playerEquipCountBG[i].SetActive(true);
                }
            }
        }
        else {
            m_playerEquipBG[0].gameObject.SetActive(true);
            m_playerEquipBG[1].gameObject.SetActive(true);
            m_playerEquipBG[2].gameObject.SetActive(true);

            for (i = 0; i < 3; i++)
            {
                if (m_nPitPartsCount[i] > 0)
                {
                    m_playerEquipCount[i].text = string.Format("x{0}", m_nPitPartsCount[i]);
                    m_playerEquipCountBG[i].SetActive(true);
                }
            }
        }        
    }

    /// <summary>
    /// Rebuilds the per-part tallies from the batter and pitcher gear lists. nGearPart must be in
    /// 0–4, since it indexes the five-entry arrays.
    /// </summary>
    public void SetPlayerEquipCount() {
        int i = 0;
        for (i = 0; i < 5; i++)
        {
            m_nBatPartsCount[i] = 0;
            m_nPitPartsCount[i] = 0;
        }

        for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count; i++)
        {
            m_nBatPartsCount[Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[i].nGearPart]++;
        }

        for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Count; i++)
        {
            m_nPitPartsCount[Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[i].nGearPart]++;
        }
    }
    
    /// <summary>
    /// Creates both 3D models once, shows the one for the active side, and dresses it from the
    /// chosen player, or bare when no player is chosen.
    /// </summary>
    public void SetModel()
    {
        // Both models are built together, so checking only the batter model is enough to know both
        // exist.
        if (m_BICharacter == null)
        {
            GameObject batterModel = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Batterlow2"));
            batterModel.transform.parent = m_Character[0].transform;
            batterModel.transform.localPosition = new Vector3(-70,-60, 0);
            batterModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 143.8f, 0));
            batterModel.transform.localScale = new Vector3(90.0f, 90.0f, 90.0f);
            
            m_BICharacter = batterModel.GetComponent<MenuBatter>();
            m_BICharacter.Change_Equip(true, false, false, EnumList.ITEM_TYPE.BAT, 0);
                        
            GameObject pitcherModel = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Pitcherlow2"));
            pitcherModel.transform.parent = m_Character[1].transform;
            pitcherModel.transform.localPosition = new Vector3(-70, -60, 0);
            pitcherModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 165f, 0));
            pitcherModel.transform.localScale = new Vector3(90.0f, 90.0f, 90.0f);

            m_PICharacter = pitcherModel.GetComponent<MenuPitcher>();
            m_PICharacter.Change_Equip(true, false, false,  EnumList.ITEM_TYPE.BAT, 0);
            m_PICharacter.setFace(0, 0);
            m_PICharacter.setHand(0);
        }

        m_Character[0].SetActive(m_bBatterMode);
        m_Character[1].SetActive(!m_bBatterMode);

        // The placeholder is shown first and hidden only when a chosen player's model is dressed.
        m_NonePlayer.SetActive(true);
        if (m_bBatterMode)
        {
            if (m_MainPlayerCard != null)
            {
                m_BICharacter.SetEquipModel(m_MainBat);
                m_NonePlayer.SetActive(false);
            }
            else
            {
                m_BICharacter.SetEquipModel(null);
            }
        }
        else
        {
            if (m_MainPlayerCard != null)
            {
                m_PICharacter.SetEquipModel(m_MainPit);
                m_NonePlayer.SetActive(false);
            }
            else
            {
                m_PICharacter.SetEquipModel(null);
            }
        }
        
    }

    /// <summary>
    /// Player tab button; the first character of the button's name must be the tab digit, so a name
    /// starting with "1" selects pitchers.
    /// </summary>
    public void clickButton_Tab(GameObject _obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        int i = int.Parse(_obj.name.Substring(0, 1));

        SelectTab(i);
    }

    /// <summary>
    /// Switches the player tab; re-selecting the current tab does nothing. The pitcher lineup is
    /// built the first time tab 1 opens, and highlights are cleared because the selection belongs
    /// to the old tab's cards.
    /// </summary>
    public void SelectTab(int nSel)
    {
        if (m_nSelectTab == nSel)
        {
            return;
        }

        m_nSelectTab = nSel;

        for (int i = 0; i < 2; i++)
        {
            m_pTabSprite[i].spriteName = "common_tab_btn_1";
            m_pTabPage[i].SetActive(false);
            m_pTabAnim[i].SetActive(false);
        }

        m_pTabSprite[nSel].spriteName = "common_tab_btn_2";
        m_pTabPage[nSel].SetActive(true);
        m_pTabAnim[nSel].SetActive(true);

        // Here nSel indexes m_HaveList directly: 0 for batters, 1 for pitchers.
        m_HaveCount.text = string.Format("({0})", TeamData.GetInstance().m_HaveList[nSel].Count);

        if (nSel == 1 && !m_bPitcherStart)
        {   
            InitStartingPitcher();

            m_bPitcherStart = true;
        }

        ClearSelectSprite();
    }

    /// <summary>
    /// Equipment tab button, parsed the same way as clickButton_Tab. Tabs 1–3 call
    /// PvPInviteImpossable_Start with STRENGTH and tab 0 calls _End; CallBackReturn also calls _End
    /// when the page is left.
    /// </summary>
    public void clickButton_EquipTab(GameObject _obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        int i = int.Parse(_obj.name.Substring(0, 1));

        SelectEquipTab(i);

        if (i == 0)
        {
            Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
        }
        else
        {
            Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.STRENGTH);
        }
    }

    /// <summary>
    /// Switches the equipment tab; re-selecting the current tab does nothing. Every upgrade
    /// workspace is emptied first, so slotted items return to the total list before the new tab
    /// draws.
    /// </summary>
    public void SelectEquipTab(int nSel)
    {
        if (m_nSelectEquipTab == nSel)
        {
            return;
        }

        m_nSelectEquipTab = nSel;

        for (int i = 0; i < 4; i++)
        {
            m_pTabSprite_Equip[i].spriteName = "common_tab_btn_1";
            m_pTabPage_Equip[i].SetActive(false);
            m_pTabAnim_Equip[i].SetActive(false);
        }

        m_pTabSprite_Equip[nSel].spriteName = "common_tab_btn_2";
        m_pTabPage_Equip[nSel].SetActive(true);
        m_pTabAnim_Equip[nSel].SetActive(true);

        // Order matters: the Reset calls append slotted items back to the total list and rebuild
        // it, and InitChange then restores the trade options and help text.
        GradeUpReset();
        EvolutionReset();
        InitChange();
        ChangeReset();

        if (nSel == 0)
        {
            m_BtnList[0].SetActive(true);
            m_BtnList[1].SetActive(false);
            
            // With a player chosen, the card is destroyed and redrawn for the current player tab,
            // and the last part filter is restored. With none chosen, the tweens play forward to
            // show the player list.
            if (m_MainPlayerCard != null)
            {
                DestroyImmediate(m_MainPlayerCard);

                if (m_nSelectTab == 0)
                {
                    m_MainPlayerCard = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_MainBat, m_MainCard.transform, null, 0);
                    CharacterChange(true);
                }
                else
                {
                    m_MainPlayerCard = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(m_MainPit, m_MainCard.transform, null, 0);
                    CharacterChange(false);
                }

                // Restores the part filter the user last picked (m_nBeforeSortType_equip), not
                // part 0 as SetSelectCard does.
                SetFilter(m_nBeforeSortType_equip);

                m_PlayerListTP[1].gameObject.SetActive(true);

                m_PlayerListTP[0].PlayReverse();
                m_PlayerListTP[1].PlayReverse();

                Invoke("SetOutBgVisible1", 0.5f);
            }
            else
            {
                m_PlayerListTP[0].gameObject.SetActive(true);

                m_PlayerListTP[0].PlayForward();
                m_PlayerListTP[1].PlayForward();

                Invoke("SetOutBgVisible2", 0.5f);
            }

            // Back on tab 0, the gear sort is reset to choice 0, which SelectEquipTab mirrors in
            // the popup text.
            if (m_UIPopupList_equip != null)
            {
                m_UIPopupList_equip.Clear();
                string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 4);
                strSort[3] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Sort");
                for (int i = 0; i < 4; i++)
                {
                    m_UIPopupList_equip.AddItem(strSort[i]);
                }
                m_UIPopupList_equip.value = strSort[0];

                m_nSelectSort_equip = 0;
            }
        }
        else
        {
            // The upgrade tabs start with no part filter and the grayed gear buttons;
            // SetFilter(-1) also rebuilds the list without a part filter.
            m_BtnList[0].SetActive(false);
            m_BtnList[1].SetActive(true);
            m_GradeUpBtn[0].SetActive(false);
            m_GradeUpBtn[1].SetActive(true);
            m_EquipSelect[0].SetActive(false);
            m_EquipSelect[1].SetActive(false);
            m_EquipSelect[2].SetActive(false);
            m_EquipSelect[3].SetActive(true);
            m_EquipSelect[4].SetActive(true);
            m_EquipSelect[5].SetActive(true);

            SetFilter(-1);

            m_PlayerListTP[1].gameObject.SetActive(true);

            m_PlayerListTP[0].PlayReverse();
            m_PlayerListTP[1].PlayReverse();

            Invoke("SetOutBgVisible1", 0.5f);

            if (m_UIPopupList_equip != null)
            {
                m_UIPopupList_equip.Clear();
                string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 4);
                strSort[3] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Sort");
                for (int i = 0; i < 4; i++)
                {
                    m_UIPopupList_equip.AddItem(strSort[i]);
                }
                // Evolution defaults to the fourth sort entry (choice 3) and the other upgrade
                // tabs to choice 1.
                if (nSel == 2) {
                    m_UIPopupList_equip.value = strSort[3];

                    m_nSelectSort_equip = 3;
                } else {
                    m_UIPopupList_equip.value = strSort[1];

                    m_nSelectSort_equip = 1;
                }
            }
        }
    }
    
    /// <summary>
    /// Back button. The workspaces are emptied before the view changes, so slotted items are back
    /// in the total list; the previous view then decides where to go.
    /// </summary>
    public void CallBackReturn()
    {
        Indicator.GetInstance().Active();

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        GradeUpReset();
        EvolutionReset();
        ChangeReset();

        UIManager.eMANU pNext = UIManager.ViewManager.GetInstance().m_nMainPrevView;

        // When the page was opened from the shop, the ITEM view is restored if it was the shop's
        // sub-view; otherwise the previous view is restored as usual.
        if (pNext == UIManager.eMANU.SHOP)
        {
            if (UIManager.ViewManager.GetInstance().m_nSubPrevView == UIManager.eMANU.ITEM)
            {
                UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.ITEM);
            }
            else
            {
                UIManager.ViewManager.GetInstance().SetPrevView();
            }
        }
        else
        {
            if (pNext == UIManager.eMANU.MENU)
            {
                Frame_Top.GetInstance().SetMainMenuDirectType(1);
            }
            UIManager.ViewManager.GetInstance().SetPrevView();
        }
        
        Director.MenuDirector.GetInstance().m_bTutorial = false;
        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
    }
    
    /// <summary>
    /// Card click. The button name is the slot: below 100 a lineup slot, 100 and above the owned
    /// position plus 100. The first tap on a player highlights it (state 1); a second tap on the
    /// same serial confirms it (state 2) and opens its gear.
    /// </summary>
    public void clickButton_Card(GameObject _obj)
    {   
        int nSlot = int.Parse(_obj.name);

        bool bHave = nSlot < 100 ? false : true;

        GameObject pMain = null;
        UISprite pCheck = null;

        if (m_nSelectTab == 0)
        {   
            Data_Base.BatterInfo info = null;
            // Clearing the other side's player keeps at most one of m_MainBat and m_MainPit set,
            // which SetPlayerState relies on.
            m_MainPit = null;

            if (bHave)
            {
                // Owned cards: the name minus 100 gives the list position, so "104" reads
                // m_HaveList[0][4], and the highlight sprite is searched inside the clicked
                // object.
                info = Data_Base.PlayerData.GetInstance().GetBatterByIndex(
                    TeamData.GetInstance().m_HaveList[0][nSlot - 100].nIndex, TeamData.GetInstance().m_HaveList[0][nSlot - 100].pHave);

                info.setTeamInfo(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam());
                pCheck = ObjectTools.findChild<UISprite>(_obj, "select" , true);
            }
            else
            {   
                // Lineup slot: the player comes from the team table, and the highlight sprite is
                // found on the shared card object.
                info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[nSlot];
                pMain = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(info.serial_idx);
                pCheck = ObjectTools.findChild<UISprite>(pMain, "select" , true);
            }

            if (info != null)
            {
                // The same serial tapped again confirms and stores the player; a different serial
                // restarts at state 1 after the other highlights are cleared.
                if (m_stSelectData.serial == info.serial_idx)
                {   
                    m_stSelectData.state = 2;
                    m_MainBat = info;
                }
                else
                {   
                    m_stSelectData.serial = info.serial_idx;

                    m_stSelectData.state = 1;

                    ClearSelectSprite();
                }
            }
        }
        else
        {
            Data_Base.PitcherInfo info = null;
            m_MainBat = null;

            if (bHave)
            {
                info = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(
                    TeamData.GetInstance().m_HaveList[1][nSlot - 100].nIndex, TeamData.GetInstance().m_HaveList[1][nSlot - 100].pHave);
                
                info.setTeamInfo(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam());
                pCheck = ObjectTools.findChild<UISprite>(_obj, "select" , true);
            }
            else
            {                   
                info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[nSlot];
                pMain = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(info.serial_idx);
                pCheck = ObjectTools.findChild<UISprite>(pMain, "select" , true);
            }
            
            if (info != null)
            {
                if (m_stSelectData.serial == info.serial_idx)
                {   
                    m_stSelectData.state = 2;
                    m_MainPit = info;
                }
                else
                {   
                    m_stSelectData.serial = info.serial_idx;

                    m_stSelectData.state = 1;

                    ClearSelectSprite();
                }
            }
        }

        // Any state other than 0 shows the highlight, using the darker select sprite for a
        // confirmed player, and enables the confirm button.
        if (m_stSelectData.state != 0)
        {   
            pCheck.alpha = 1.0f;
            pCheck.spriteName = m_stSelectData.state == 2 ? "common_card_select_2" : "common_card_select_1";
            pCheck.GetComponent<TweenAlpha>().enabled = true;
            pCheck.GetComponent<TweenScale>().enabled = true;

            m_nPlayer = nSlot;

            m_PlayerSelect[0].SetActive(true);
            m_PlayerSelect[1].SetActive(false);
        }        

        // A confirmed player (state 2) opens the gear view; a first tap only plays the softer
        // sound.
        if (m_stSelectData.state == 2)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

            SetSelectCard(nSlot);
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
        }
    }

    /// <summary>
    /// Switches the side and refreshes the part icons, the side label and the model; this class
    /// calls it only after a player card has been drawn.
    /// </summary>
    public void CharacterChange(bool _bat)
    {
        m_bBatterMode = _bat;

        SetPlayerEquipList();

        m_BatOrPit.text = m_bBatterMode ? BpTextResourceManager.GetInstance().GetStringWithKey("EquipPage_text9") : BpTextResourceManager.GetInstance().GetStringWithKey("EquipPage_text8");

        SetModel();
    }

    /// <summary>
    /// Slides to the gear view, draws the chosen player's card, then fills stats and opens the part
    /// 0 filter. SetPlayerState must run before SetFilter, because SetFilter reads the m_bWearEquip
    /// flags it sets.
    /// </summary>
    public void SetSelectCard(int _index)
    {
        m_PlayerListTP[1].gameObject.SetActive(true);

        m_PlayerListTP[0].PlayReverse();
        m_PlayerListTP[1].PlayReverse();

        Invoke("SetOutBgVisible1", 0.5f);

        // m_nSelectTab decides which side gets drawn; the caller must already have set m_MainBat
        // or m_MainPit for that tab.
        if (m_nSelectTab == 0)
        {
           m_MainPlayerCard = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_MainBat, m_MainCard.transform, null, 0);    
           CharacterChange(true);
        }
        else
        {
            m_MainPlayerCard = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(m_MainPit, m_MainCard.transform, null, 0);
            CharacterChange(false);
        }

        SetPlayerState();
        SetFilter(0);
    }

    /// <summary>
    /// Confirms the highlighted player from the button instead of a second tap, then opens its gear
    /// view the same way a second tap does.
    /// </summary>
    public void CallBackPlayerSelectBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

        bool bHave = m_nPlayer < 100 ? false : true;

        if (m_nSelectTab == 0)
        {   
            Data_Base.BatterInfo info = null;
            m_MainPit = null;

            if (bHave)
            {  
                // For owned cards it first checks the ring entry at (m_nPlayer - 100) % 6, so 107
                // checks entry 1, and does nothing when that entry is null.
                if (m_HaveCard_bat[(m_nPlayer - 100) % 6] == null)
                {   
                    return;
                }

                info = Data_Base.PlayerData.GetInstance().GetBatterByIndex(
                    TeamData.GetInstance().m_HaveList[0][m_nPlayer - 100].nIndex, TeamData.GetInstance().m_HaveList[0][m_nPlayer - 100].pHave);

                info.setTeamInfo(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam());
            }
            else
            {   
                info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[m_nPlayer];
            }

            if (info != null)
            {
                m_stSelectData.state = 2;
                m_MainBat = info;
            }       
        }
        else
        {
            Data_Base.PitcherInfo info = null;
            m_MainBat = null;

            if (bHave)
            {   
                if (m_HaveCard_pit[(m_nPlayer - 100) % 6] == null)
                {   
                    return;
                }

                info = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(
                TeamData.GetInstance().m_HaveList[1][m_nPlayer - 100].nIndex, TeamData.GetInstance().m_HaveList[1][m_nPlayer - 100].pHave);

                info.setTeamInfo(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam());
            }
            else
            {   
                info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[m_nPlayer];              
            }
            
            if (info != null)
            {
                m_stSelectData.state = 2;
                m_MainPit = info;
            }
        }

        SetSelectCard(m_nPlayer);
    }

	/// <summary>
	/// Runs CallBackReset after 0.6 s.
	/// </summary>
	public void TutorialReSet()
	{
		Invoke("CallBackReset", 0.6f);
	}

    /// <summary>
    /// Leaves the gear view. It does nothing unless a player is chosen; otherwise it destroys the
    /// main card, rebuilds the owned scroll without highlights, blanks the stats and model, and
    /// slides back to the player list.
    /// </summary>
    public void CallBackReset()
    {   
        // Setting the card to null right after destroying it is what marks "no player" to
        // SetModel, SetPlayerState and CallBackFilter.
        if (m_MainPlayerCard != null)
        {
            DestroyImmediate(m_MainPlayerCard);
            m_MainPlayerCard = null;
        }
        else
        {
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        // Only the current tab's owned scroll is rebuilt, which redraws its cards with highlight
        // key 0 once m_stSelectData is cleared.
        if (m_nSelectTab == 0)
        {
            InitHaveBatter();            
        }
        else
        {
            InitHavePitcher();
        }

        m_PlayerSelect[0].SetActive(false);
        m_PlayerSelect[1].SetActive(true);

        m_stSelectData.Clear();
        ClearSelectSprite();
        SetPlayerState();
        SetModel();
        // -1 clears the part highlight and the part filter, and rebuilds the gear list without
        // one.
        SetFilter(-1);

        m_PlayerListTP[0].gameObject.SetActive(true);

        m_PlayerListTP[0].PlayForward();
        m_PlayerListTP[1].PlayForward();

        Invoke("SetOutBgVisible2", 0.5f);
    }

    /// <summary>
    /// Resets the "select" sprite on every lineup card and on each non-null ring card of the
    /// current player tab: alpha 0, the default sprite, and tweens disabled.
    /// </summary>
    public void ClearSelectSprite()
    {
        int i = 0;

        GameObject pMain = null;
        UISprite pCheck = null;

        if (m_nSelectTab == 0)
        {
            Data_Base.BatterInfo info = null;

            for (i = 0; i < 15; ++i)
            {
                info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];
                pMain = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(info.serial_idx);
                pCheck = ObjectTools.findChild<UISprite>(pMain, "select" , true);
                pCheck.alpha = 0f;
                pCheck.spriteName =  "common_card_select_1";
                pCheck.GetComponent<TweenAlpha>().enabled = false;
                pCheck.GetComponent<TweenScale>().enabled = false;
            }

            for (i = 0; i < 6; i++)
            {
                if (m_HaveCard_bat[i] != null)
                {
                    pCheck = ObjectTools.findChild<UISprite>(m_HaveCard_bat[i], "select" , true);
                    pCheck.alpha = 0f;
                    pCheck.spriteName =  "common_card_select_1";
                    pCheck.GetComponent<TweenAlpha>().enabled = false;
                    pCheck.GetComponent<TweenScale>().enabled = false;
                }
            }
        }
        else
        {
            Data_Base.PitcherInfo info = null;

            for (i = 0; i < 10; ++i)
            {
                info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i];
                pMain = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(info.serial_idx);
                pCheck = ObjectTools.findChild<UISprite>(pMain, "select" , true);
                pCheck.alpha = 0f;
                pCheck.spriteName =  "common_card_select_1";
                pCheck.GetComponent<TweenAlpha>().enabled = false;
                pCheck.GetComponent<TweenScale>().enabled = false;
            }

            for (i = 0; i < 6; i++)
            {
                if (m_HaveCard_pit[i] != null)
                {
                    pCheck = ObjectTools.findChild<UISprite>(m_HaveCard_pit[i], "select" , true);
                    pCheck.alpha = 0f;
                    pCheck.spriteName =  "common_card_select_1";
                    pCheck.GetComponent<TweenAlpha>().enabled = false;
                    pCheck.GetComponent<TweenScale>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Clicking the big card drops the chosen player, but only when one is shown.
    /// </summary>
    public void CallBackMainCardClick()
    {
        if (m_MainPlayerCard != null)
        {
            CallBackReset();
        }
    }

    /// <summary>
    /// Fills the stat rows, the set-bonus label, the team logo and the per-part worn flags. With no
    /// player it shows zeroed batter rows; otherwise it redraws the player's cards and adds gear
    /// bonuses, plus a set bonus when every worn part matches the player's team.
    /// </summary>
    public void SetPlayerState()
    {
        int i = 0;

        // No player: five batter rows with zero values and empty bars, the other three rows
        // hidden, and no part flagged as worn.
        if (m_MainPlayerCard == null)
        {
            for (i = 0; i < 8; i++)
            {
                if (i < 5)
                {
                    m_StateName[i].gameObject.SetActive(true);
                    m_StateValue[i].gameObject.SetActive(true);
                    m_StateAdd[i].gameObject.SetActive(true);
                    m_StatePro[i].gameObject.SetActive(true);

                    m_StateName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("BATTER_STATE_NAME_{0}", i));

                    m_StateValue[i].text = "0";
                    m_StateAdd[i].text = "0";

                    m_StatePro_B[i].width = 0;
                    m_StatePro_U[i].width = 0;
                    m_StatePro_D[i].width = 0;
                }
                else
                {
                    m_StateName[i].gameObject.SetActive(false);
                    m_StateValue[i].gameObject.SetActive(false);
                    m_StateAdd[i].gameObject.SetActive(false);
                    m_StatePro[i].gameObject.SetActive(false);
                }
            }
            

            for (i = 0; i < 5; i++)
            {
                m_bWearEquip[i] = false;
            }

            // The league logo and name depend on Game_Setting.Get_Local(); locales other than "kr"
            // and "tw" leave them unchanged.
            switch (Game_Setting.Get_Local())
            {
                case "kr":
                    {
                        m_MainTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_teamlogo/ui_small_team_18");
                        m_MainTeamName.text = "KBO";
                    }
                    break;
                case "tw":
                    {
                        m_MainTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_teamlogo/ui_small_team_110");
                        m_MainTeamName.text = "CPBL";
                    }
                    break;
            }

            m_SetDeck.spriteName = "check_box_darkblue";
            m_SetDeckName.text = string.Format("[00EFFE]{0}[-]\n{1}", BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text4"), BpTextResourceManager.GetInstance().GetStringWithKey("EquipSet_Off"));
        }
        else
        {
            // nTeamList collects team values of the worn items and nTeamSameCount counts the worn
            // items that match the player's team; nGradeMax starts at 10 and drops to the lowest
            // grade among worn items.
            int nTeam = 0;
            int nTeamSameCount = 0;

            int[] nTeamList = new int[4];
            int nGradeMax = 10;

            bool bSetAdd = false;

            m_SetDeck.spriteName = "check_box_darkblue";
            m_SetDeckName.text = string.Format("[00EFFE]{0}[-]\n{1}", BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text4"), BpTextResourceManager.GetInstance().GetStringWithKey("EquipSet_Off"));

            if (m_nSelectTab == 0)
            {
                // The existing card object is passed back in so the draw call can reuse it; the
                // matching lineup card is redrawn too, so gear changes show there as well.
                m_MainPlayerCard = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_MainBat, m_MainCard.transform, m_MainPlayerCard, 0);

                for (i = 0; i < 15; ++i)
                {
                    if (m_MainBat.serial_idx == Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].serial_idx)
                    {
                        m_Batter[i] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_MainBat, m_Batter[i].transform, m_Batter[i], 0);
                    }
                }
            }
            else
            {
                m_MainPlayerCard = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(m_MainPit, m_MainCard.transform, m_MainPlayerCard, 0);

                for (i = 0; i < 10; ++i)
                {
                    if (m_MainPit.serial_idx == Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].serial_idx)
                    {
                        m_Pitcher[i] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(m_MainPit, m_Pitcher[i].transform, m_Pitcher[i], 0);
                    }
                }
            }

            if (m_MainBat != null)
            {
                // Base batter stats in row order: power, contact, speed, fielding, throwing.
                int[] nStateValue = new int[]
                {
				    (int)m_MainBat.get_TotalPower(),
				    (int)m_MainBat.get_TotalContact(),
				    (int)m_MainBat.get_TotalSpeed(),
				    (int)m_MainBat.get_TotalFielding(),
				    (int)m_MainBat.get_TotalThrowing()
                };

                // Gear bonuses in the same row order; the set bonus below may add to one entry.
                int[] nAddValue = new int[]
                {
					m_MainBat.m_equipData_new.pow,
					m_MainBat.m_equipData_new.con,
					m_MainBat.m_equipData_new.spd,
					m_MainBat.m_equipData_new.def,
					m_MainBat.m_equipData_new.thro
                };

                nTeam = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_MainBat.team);

                int nWornIdx = 0;

                // Batter set check over parts 0, 1, 3 and 4; part 2 is skipped.
                for (i = 0; i < 5; i++)
                {
                    bSetAdd = false;
                    if (i != 2)
                    {
						nWornIdx = m_MainBat.m_equipData_new.nIndex[i];

						if (nWornIdx > 0)
						{
							if (nGradeMax > Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].grade)
							{
								nGradeMax = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].grade;
							}

							// The slot at nTeamSameCount is written before the match test and
							// moves on only when the item matches, so a non-matching item's value
							// is overwritten by the next item.
							nTeamList[nTeamSameCount] = Data_Base.Database.GetInstance().GetTeamIndexClientToDB(Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].team[0]);

							// An item matches when any of its four team entries that is 0 or more
							// converts to the player's team.
							for (int j = 0; j < 4; j++)
							{
								if (Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].team[j] >= 0)
								{
									if (m_MainBat.team == Data_Base.Database.GetInstance().GetTeamIndexClientToDB(Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].team[j]))
                                {
										bSetAdd = true;
									}
								}
							}

							if (bSetAdd)
							{
								nTeamSameCount++;
							}
						}
                    }
                }

                // All four checked batter parts must match before CheckEquipSet is asked, with the
                // lowest worn grade and the collected teams.
                if (nTeamSameCount == 4)
                {
					Data_Base.PlayerData.stEquip_Set pSet = Data_Base.PlayerData.GetInstance().CheckEquipSet(0, nGradeMax, nTeamList);

					if (pSet.index > 0)
					{
						m_SetDeck.spriteName = "check_box_lightblue";
						m_SetDeckName.text = string.Format("[8AFF00]{0}[-]\n{1}", BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text4"), pSet.name);

						// Set ability types 1–5 map to rows 0–4, with rows 3 and 4 swapped. For
						// example type 4 gives 3, which is swapped to 4, so the value goes to
						// nAddValue[4], the thro entry.
						if (pSet.ab_type[1] < 6 && pSet.ab_type[1] > 0)
						{
							int nTempValue = pSet.ab_type[1] - 1;

							if (nTempValue == 3)
							{
								nTempValue = 4;
							}
							else if (nTempValue == 4)
							{
								nTempValue = 3;
							}

							nAddValue[nTempValue] += pSet.ab_value[1];
						}
					}
				}

                for (i = 0; i < 8; i++)
                {
                    if (i < 5)
                    {
                        m_StateName[i].gameObject.SetActive(true);
                        m_StateValue[i].gameObject.SetActive(true);
                        m_StateAdd[i].gameObject.SetActive(true);
                        m_StatePro[i].gameObject.SetActive(true);

                        m_StateName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("BATTER_STATE_NAME_{0}", i));
                        m_StateValue[i].text = nStateValue[i].ToString();

                        if (nAddValue[i] > 0)
                        {
                            m_StateAdd[i].text = string.Format("[00ff00]+{0}[-]", nAddValue[i]);
                        }
                        else if (nAddValue[i] == 0)
                        {
                            m_StateAdd[i].text = string.Format("{0}", nAddValue[i]);
                        }
                        else
                        {
                            m_StateAdd[i].text = string.Format("[ff0000]{0}[-]", nAddValue[i]);
                        }

                        // Every bar first gets the base width, then U grows to base plus bonus or
                        // B shrinks to base plus bonus, depending on the bonus sign.
                        m_StatePro_B[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i], 100);
                        m_StatePro_U[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i], 100);
                        m_StatePro_D[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i], 100);

                        if (nAddValue[i] >= 0)
                        {
                            m_StatePro_U[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i] + nAddValue[i], 100);
                        }
                        else
                        {
                            m_StatePro_B[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i] + nAddValue[i], 100);
                        }
                    }
                    else
                    {
                        m_StateName[i].gameObject.SetActive(false);
                        m_StateValue[i].gameObject.SetActive(false);
                        m_StateAdd[i].gameObject.SetActive(false);
                        m_StatePro[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // A pitcher shows 2 + balltype_count rows: stamina, control, then one row per
                // pitch type. For example 4 pitch types give 6 rows.
                int nBallCount = 2 + m_MainPit.balltype_count;

                int[] nStateValue = new int[nBallCount];
                nStateValue[0] = m_MainPit.sta;
                nStateValue[1] = (int)m_MainPit.Get_TotalControl(5, false);

                for (i = 0; i < m_MainPit.balltype_count; i++)
                {
                    nStateValue[i + 2] = (int)m_MainPit.get_BallPow(i, 0);
                }

                // Bonus for stamina stays 0, control gets cont, and each pitch row gets fast for
                // type 0 pitches and changeup for every other type.
                int[] nAddValue = new int[nBallCount];
                nAddValue[1] = m_MainPit.m_equipData_new.cont;

                for (i = 0; i < m_MainPit.balltype_count; i++)
                {
                    if (m_MainPit.ball[i].type == 0)
                    {
                        nAddValue[2 + i] = m_MainPit.m_equipData_new.fast;
                    }
                    else
                    {
                        nAddValue[2 + i] = m_MainPit.m_equipData_new.changeup;
                    }
                }

                nTeam = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_MainPit.team);

                int nWornIdx = 0;
                // Pitcher set check over parts 0–2, using the same matching and lowest-grade rules
                // as the batter check.
                for (i = 0; i < 3; i++)
                {
                    bSetAdd = false;

                    nWornIdx = m_MainPit.m_equipData_new.nIndex[i];

                    if (nWornIdx > 0)
                    {
                        if (nGradeMax > Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].grade)
                        {
                            nGradeMax = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].grade;
                        }

                        nTeamList[nTeamSameCount] = Data_Base.Database.GetInstance().GetTeamIndexClientToDB(Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].team[0]);

                        for (int j = 0; j < 4; j++)
                        {
                            if (Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].team[j] >= 0)
                            {
                                if (m_MainPit.team == Data_Base.Database.GetInstance().GetTeamIndexClientToDB(Data_Base.PlayerData.GetInstance().m_dicEquipTable[nWornIdx].team[j]))
                                {
                                    bSetAdd = true;
                                }
                            }
                        }

                        if (bSetAdd)
                        {
                            nTeamSameCount++;
                        }
                    }
                }

                // All three pitcher parts must match. Set ability type 6 adds to control, 7 to
                // type-0 pitches, and 8 to all other pitch types.
                if (nTeamSameCount == 3)
                {
                    Data_Base.PlayerData.stEquip_Set pSet = Data_Base.PlayerData.GetInstance().CheckEquipSet(1, nGradeMax, nTeamList);

                    if (pSet.index > 0)
                    {
                        m_SetDeck.spriteName = "check_box_lightblue";
                        m_SetDeckName.text = string.Format("[8AFF00]{0}[-]\n{1}", BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text4"), pSet.name);

                        if (pSet.ab_type[1] == 6)
                        {
                            nAddValue[1] += pSet.ab_value[1];
                        }
                        else if (pSet.ab_type[1] == 7)
                        {
                            for (i = 0; i < m_MainPit.balltype_count; i++)
                            {
                                if (m_MainPit.ball[i].type == 0)
                                {
                                    nAddValue[2 + i] += pSet.ab_value[1];
                                }
                            }
                        }
                        else if (pSet.ab_type[1] == 8)
                        {
                            for (i = 0; i < m_MainPit.balltype_count; i++)
                            {
                                if (m_MainPit.ball[i].type != 0)
                                {
                                    nAddValue[2 + i] += pSet.ab_value[1];
                                }
                            }
                        }
                    }
                }

                for (i = 0; i < 8; i++)
                {
                    if (i < nBallCount)
                    {
                        m_StateName[i].gameObject.SetActive(true);
                        m_StateValue[i].gameObject.SetActive(true);
                        m_StateAdd[i].gameObject.SetActive(true);
                        m_StatePro[i].gameObject.SetActive(true);

                        if (i < 2)
                        {
                            m_StateName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("PITCHER_STATE_NAME_{0}", i));
                        }
                        else
                        {
                            // Pitch rows are named from the pitch's kor_name; rows 0 and 1 use the
                            // text keys.
                            m_StateName[i].text = m_MainPit.ball[i - 2].kor_name;
                        }

                        m_StateValue[i].text = nStateValue[i].ToString();

                        if (nAddValue[i] > 0)
                        {
                            m_StateAdd[i].text = string.Format("[00ff00]+{0}[-]", nAddValue[i]);
                        }
                        else if (nAddValue[i] == 0)
                        {
                            m_StateAdd[i].text = string.Format("{0}", nAddValue[i]);
                        }
                        else
                        {
                            m_StateAdd[i].text = string.Format("[ff0000]{0}[-]", nAddValue[i]);
                        }

                        m_StatePro_B[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i], 100);
                        m_StatePro_U[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i], 100);
                        m_StatePro_D[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i], 100);

                        if (nAddValue[i] >= 0)
                        {
                            m_StatePro_U[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i] + nAddValue[i], 100);
                        }
                        else
                        {
                            m_StatePro_B[i].width = Util.Card_Utill.GetInstance().GetCardState(nStateValue[i] + nAddValue[i], 100);
                        }
                    }
                    else
                    {
                        m_StateName[i].gameObject.SetActive(false);
                        m_StateValue[i].gameObject.SetActive(false);
                        m_StateAdd[i].gameObject.SetActive(false);
                        m_StatePro[i].gameObject.SetActive(false);
                    }
                }
            }

            // The team short name comes from an indexed text array keyed "TEAM_SHORT_SAMSUNG",
            // using the client-side team index nTeam.
            m_MainTeamName.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", nTeam);
            m_MainTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nTeam, true));

            // Refreshes the worn flags that SetFilter reads; the tab decides which player's nIndex
            // is checked.
            for (i = 0; i < 5; i++)
            {
                m_bWearEquip[i] = false;

                if (m_nSelectTab == 0)
                {
                    if (m_MainBat.m_equipData_new.nIndex[i] > 0)
                    {
                        m_bWearEquip[i] = true;
                    }
                }
                else
                {
                    if (m_MainPit.m_equipData_new.nIndex[i] > 0)
                    {
                        m_bWearEquip[i] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gear card click. Character 10 of the card name is the column (from "Equip_Card0" or
    /// "Equip_Card1") and the parent row's name is the row, so row 3, column 1 gives item 7. The
    /// first click highlights and describes the item; a second click on it runs the tab's action.
    /// </summary>
    public void Select(GameObject _Button)
    {
        int sub = int.Parse(_Button.name.Substring(10, 1));
        int nSlot = int.Parse(_Button.transform.parent.name) * 2 + sub;

        m_nWearSelect = nSlot;

        if (_Button.GetComponent<EquipCard>().m_Select.activeSelf) // 선택 장비 선택된걸 또 누르면 진행
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

            // A second click on an upgrade tab puts the item into the next free slot and, on
            // success, swaps in the grayed buttons; on the wear tab it opens the wear confirm.
            if (m_nSelectEquipTab == 1)
            {   
                if (SetGradeUpCard())
                {
                    m_EquipSelect2[0].SetActive(false);
                    m_EquipSelect2[1].SetActive(false);
                    m_EquipSelect2[2].SetActive(true);
                    m_EquipSelect2[3].SetActive(true);
                }
            }
            else if (m_nSelectEquipTab == 2)
            {
                if (SetEvolutionCard())
                {
                    m_EquipSelect2[0].SetActive(false);
                    m_EquipSelect2[1].SetActive(false);
                    m_EquipSelect2[2].SetActive(true);
                    m_EquipSelect2[3].SetActive(true);
                }
            }
            else if (m_nSelectEquipTab == 3)
            {
                if (SetChangeCard())
                {
                    m_EquipSelect2[0].SetActive(false);
                    m_EquipSelect2[1].SetActive(false);
                    m_EquipSelect2[2].SetActive(true);
                    m_EquipSelect2[3].SetActive(true);
                }
            }
            else
            {
                CallBackWear();
            }
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

            int i = 0;

            // Only one gear card keeps a highlight: all twelve ring cards are cleared before the
            // clicked one is marked.
            for (i = 0; i < m_HaveCard_item.Length; i++)
            {
                if (m_HaveCard_item[i] != null)
                {
                    m_HaveCard_item[i].m_Select.SetActive(false);
                }
            }            

            _Button.GetComponent<EquipCard>().m_Select.SetActive(true);

            m_ItemTitle.gameObject.SetActive(true);
            m_ItemDesc.gameObject.SetActive(true);
            m_ItemDesc2.gameObject.SetActive(false);

            int nIdx = 0;
            // The list that is indexed must match the one InitHaveItemList drew for this tab: the
            // total list on tabs 1–3, the side's list on tab 0.
            if (m_nSelectEquipTab == 1 || m_nSelectEquipTab == 2 || m_nSelectEquipTab == 3)
            {
                nIdx = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;
            }
            else
            {
                nIdx = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[m_nWearSelect].nIndex : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[m_nWearSelect].nIndex;
            }

            m_ItemTitle.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].name2;
            m_ItemDesc.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].desc;

            // Highlight state shows buttons 1–3 and hides 0, 4 and 5.
            m_EquipSelect[0].SetActive(false);
            m_EquipSelect[1].SetActive(true);
            m_EquipSelect[2].SetActive(true);
            m_EquipSelect[3].SetActive(true);
            m_EquipSelect[4].SetActive(false);
            m_EquipSelect[5].SetActive(false);

            if (m_nSelectEquipTab == 1 || m_nSelectEquipTab == 2 || m_nSelectEquipTab == 3)
            {
                m_EquipSelect2[0].SetActive(true);
                m_EquipSelect2[1].SetActive(true);
                m_EquipSelect2[2].SetActive(false);
                m_EquipSelect2[3].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Part icon click; ignored while no player is chosen. The icon's name is the part number.
    /// </summary>
    public void CallBackFilter(GameObject _obj)
    {
        if (m_MainPlayerCard == null)
        {
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

        int nSel = int.Parse(_obj.gameObject.name);
        SetFilter(nSel);
    }

    /// <summary>
    /// Applies a part filter: refreshes the part icons from m_bWearEquip, marks the chosen part,
    /// shows the worn item's info when there is one, then rebuilds the gear list. -1 clears the
    /// filter.
    /// </summary>
    void SetFilter(int nSel)
    {
        int i = 0;

        for (i = 0; i < 5; i++)
        {
            if (m_bWearEquip[i])
            {
                m_playerEquipCheck[i].SetActive(true);
                m_playerEquipBG[i].spriteName = "common2_item_random";
            }
            else
            {
                m_playerEquipCheck[i].SetActive(false);
                m_playerEquipBG[i].spriteName = "common2_item_box";
            }
        }

        if (nSel != -1)
        {
            m_playerEquipBG[nSel].spriteName = "common2_item_box_active";

            // Remembered so that SelectEquipTab can restore this filter when tab 0 is reopened.
            m_nBeforeSortType_equip = nSel;

            bool bHaveItem = false;

            if (m_bBatterMode)
            {
                if (m_MainBat.m_equipData_new.nIndex[nSel] > 0)
                {
                    bHaveItem = true;
                    m_ItemTitle.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[nSel]].name2;
                    m_ItemDesc.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[nSel]].desc;
                }
            }
            else
            {
                if (m_MainPit.m_equipData_new.nIndex[nSel] > 0)
                {
                    bHaveItem = true;
                    m_ItemTitle.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[nSel]].name2;
                    m_ItemDesc.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[nSel]].desc;
                }
            }

            // A worn part shows its item and buttons 0, 4 and 5; an empty part shows buttons 3, 4
            // and 5.
            if (bHaveItem)
            {
                m_ItemTitle.gameObject.SetActive(true);
                m_ItemDesc.gameObject.SetActive(true);
                m_ItemDesc2.gameObject.SetActive(false);
                m_EquipSelect[0].SetActive(true);
                m_EquipSelect[1].SetActive(false);
                m_EquipSelect[2].SetActive(false);
                m_EquipSelect[3].SetActive(false);
                m_EquipSelect[4].SetActive(true);
                m_EquipSelect[5].SetActive(true);
            }
            else
            {
                m_EquipSelect[0].SetActive(false);
                m_EquipSelect[1].SetActive(false);
                m_EquipSelect[2].SetActive(false);
                m_EquipSelect[3].SetActive(true);
                m_EquipSelect[4].SetActive(true);
                m_EquipSelect[5].SetActive(true);
            }
        }

        // Must be set before InitHaveItemList, which reads it to pick rows and the sort.
        m_nSortType_equip = nSel;

        InitHaveItemList();
    }

    /// <summary>
    /// Opens the capacity purchase for use-item 100. Capacity 50, 100 or 150 sets item count 1, 2
    /// or 3 and a cost of 20, 50 or 80; at 200 a "cannot buy" box is shown instead.
    /// </summary>
    public void SlotBuy()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);

        string strTitle = Data_Base.Database.GetInstance().m_stUseItemInfo[100].strName;
        string strMainText = BpTextResourceManager.GetInstance().GetStringWithKey("EquipBuyPopup_text1", Data_Base.Database.GetInstance().m_stUseItemInfo[100].strName);
        string strBuyText = string.Format(Util.Utility.GetInstance().ChangeStringColorFormat(
            Data_Base.Database.GetInstance().m_stUseItemInfo[100].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);

        int nMoveCash = 0;
        string strDiamondType = string.Empty;

        // Any other capacity value matches none of these branches, so the popup opens with a cost
        // of 0 and m_nItemCnt left as it was.
        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 50)
        {
            Network_Web.Net_Data.GetInstance().m_nItemCnt = 1;

            nMoveCash = 20;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 100)
        {
            Network_Web.Net_Data.GetInstance().m_nItemCnt = 2;

            nMoveCash = 50;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 150)
        {
            Network_Web.Net_Data.GetInstance().m_nItemCnt = 3;
            
            nMoveCash = 80;
        }
        else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 200)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                BpTextResourceManager.GetInstance().GetStringWithKey("EquipBuyPopup_text2"),
                "common2_icon_nono");

            return;
        }

        Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = 100;

        Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("EquipBuyPopup_text3"), strBuyText, strMainText,
            "card_icon_32", strTitle, 1, nMoveCash, strDiamondType, SlotBuyEvent);
    }

    /// <summary>
    /// Popup result; 0 means the user declined, and anything else sends the slot expansion request.
    /// </summary>
    public void SlotBuyEvent(int value)
    {
        if (value == 0)
        {
            return;
        }

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_EXPANDSLOT);
    }

    /// <summary>
    /// Opens the wear confirm for the highlighted item. When the item's team list does not include
    /// the player's team, a caution with the item's debuf value is appended to the description.
    /// </summary>
    public void CallBackWear()
    {
        int nIdx = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[m_nWearSelect].nIndex : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[m_nWearSelect].nIndex;
        bool bTeam = CheckTeam(nIdx);

        m_Popup.SetActive(true);

        m_PopTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text1_1");
        m_PopDesc1.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].name2;
        if (bTeam)
        {
            m_PopDesc2.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].desc;
        }
        else
        {
            string strCaution = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Set_caution"), Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].debuf);
            m_PopDesc2.text = string.Format("{0}\n\n{1}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].desc, strCaution);
        }
        m_PopMainDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Set_Popup");
        m_PopBtn[0].SetActive(true);
        m_PopBtn[1].SetActive(false);

        // The previous preview card is destroyed first, so only one exists under m_PopCard.
        if(m_PopEquipCard != null)
        {
            DestroyImmediate(m_PopEquipCard);
        }

        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_PopEquipCard.GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        // Tag read by EventBtn to send the wear request.
        m_nPopupType = 0;
    }

    /// <summary>
    /// Opens the remove confirm for the item worn in the filtered part, priced from the equipment
    /// price table row for that item's grade.
    /// </summary>
    public void CallBackWearCancle()
    {
        int nIdx = m_bBatterMode ? m_MainBat.m_equipData_new.nIndex[m_nSortType_equip] : m_MainPit.m_equipData_new.nIndex[m_nSortType_equip];

        m_Popup.SetActive(true);

        m_PopTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text1_2");
        m_PopDesc1.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].name2;
        m_PopDesc2.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].desc;
        m_PopMainDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text64");
        m_PopBtn[0].SetActive(false);
        m_PopBtn[1].SetActive(true);
        m_PopBtnText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text61");
        // The price is comma-formatted; the currency icon comes from unequip_type of the same row.
        m_PopBtnText[1].text = Util.Utility.ChangeStringCommaFormat(Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade].unequip_value.ToString());
        m_PopBtntype.spriteName = CB_Util.GetInstance().Get_PriceType(
            Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade].unequip_type);

        if (m_PopEquipCard != null)
        {
            DestroyImmediate(m_PopEquipCard);
        }

        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_PopEquipCard.GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        m_nPopupType = 1;
    }

    /// <summary>
    /// Opens the sell confirm for the highlighted item; it does nothing unless m_nWearSelect points
    /// at a row.
    /// </summary>
    public void CallBackSell()
    {
        if (m_nWearSelect == -1)
        {
            return;
        }

        int nIdx = 0;

        // The tab decides which list m_nWearSelect indexes, in the same way as in Select.
        if (m_nSelectEquipTab == 0)
        {
            nIdx = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[m_nWearSelect].nIndex : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[m_nWearSelect].nIndex;
        }
        else
        {
            nIdx = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;
        }

        m_Popup.SetActive(true);

        m_PopTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("EquipPage_label2");
        m_PopDesc1.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].name2;
        m_PopDesc2.text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].desc;
        m_PopMainDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text63");
        m_PopBtn[0].SetActive(false);
        m_PopBtn[1].SetActive(true);
        m_PopBtnText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text62");
        m_PopBtnText[1].text = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].sell_value.ToString();
        m_PopBtntype.spriteName = CB_Util.GetInstance().Get_PriceType(
            Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].sell_type);

        if (m_PopEquipCard != null)
        {
            DestroyImmediate(m_PopEquipCard);
        }

        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_PopEquipCard.GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        m_nPopupType = 2;
    }

    /// <summary>
    /// Popup button: the name "0" is cancel, which closes the popup and only plays a sound; any
    /// other button runs the action recorded in m_nPopupType.
    /// </summary>
    public void EventBtn(GameObject _obj)
    {
        int nButton = int.Parse(_obj.name);

        m_Popup.SetActive(false);

        if (nButton == 0)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        if (m_nPopupType == 0)
        {
            WearEvent();
        }
        else if (m_nPopupType == 1)
        {
            WearCancleEvent();
        }
        else if (m_nPopupType == 2)
        {
            SellEvent();
        }
        else if (m_nPopupType == 3)
        {
            GradeUpEvent();
        }
        else if (m_nPopupType == 4)
        {
            EvolutionEvent();
        }
        else if (m_nPopupType == 5)
        {
            ChangeEvent();
        }
    }

    /// <summary>
    /// Fills the wear payload (player serial, item serial and index, and part from the equipment
    /// table) and sends the equip request.
    /// </summary>
    public void WearEvent()
    {
        m_SelectEquipData.Clear();

        int nIdx = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[m_nWearSelect].nIndex : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[m_nWearSelect].nIndex;

        m_SelectEquipData.player_serial = m_bBatterMode ? m_MainBat.serial_idx : m_MainPit.serial_idx;
        m_SelectEquipData.equip_serial = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[m_nWearSelect].nSerial : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[m_nWearSelect].nSerial;
        m_SelectEquipData.equip_idx = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[m_nWearSelect].nIndex : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[m_nWearSelect].nIndex;

        m_SelectEquipData.equip_part = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].parts;

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ACCOUNTGEAREQUIP);
    }

    /// <summary>
    /// Fills the remove payload from the player's slot at m_nSortType_equip and sends the unequip
    /// request; the player serial and part stay 0 after Clear.
    /// </summary>
    public void WearCancleEvent()
    {
        m_SelectEquipData.Clear();

        if (m_bBatterMode)
        {
            m_SelectEquipData.equip_serial = m_MainBat.m_equipData_new.serial[m_nSortType_equip];
            m_SelectEquipData.equip_idx = m_MainBat.m_equipData_new.nIndex[m_nSortType_equip];
        }
        else
        {
            m_SelectEquipData.equip_serial = m_MainPit.m_equipData_new.serial[m_nSortType_equip];
            m_SelectEquipData.equip_idx = m_MainPit.m_equipData_new.nIndex[m_nSortType_equip];
        }

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ACCOUNTGEARUNEQUIP);
    }

    /// <summary>
    /// Fills the sell payload from the list that matches the current tab and sends the sell
    /// request.
    /// </summary>
    public void SellEvent()
    {
        m_SelectEquipData.Clear();

        if (m_nSelectEquipTab == 0)
        {
            m_SelectEquipData.equip_serial = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[m_nWearSelect].nSerial : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[m_nWearSelect].nSerial;
            m_SelectEquipData.equip_idx = m_bBatterMode ? Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[m_nWearSelect].nIndex : Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[m_nWearSelect].nIndex;
        }
        else
        {
            m_SelectEquipData.equip_serial = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nSerial;
            m_SelectEquipData.equip_idx = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;
        }        

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GEARGAMBLESELL);
    }

    /// <summary>
    /// Applies a successful wear. The item leaves the total list and the side's list, is written
    /// into the player's slot m_nSortType_equip, and its stats are added; the owned-player record
    /// is then synced and the screen redrawn.
    /// </summary>
    public void ReflashWear()
    {
        int i = 0;
        int nEquipIdx = 0;
        long nEquipSerial = 0;
        long nPlayerSerial = 0;

        // Matching by serial; only the first match is removed, and the achievement counter is told
        // the item's grade.
        for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count; i++)
        {
            if (m_SelectEquipData.equip_serial == Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[i].nSerial)
            {
                AchieveManager.instance.EquipItem((EnumList.eCARD_GRADE)Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[i].nGearGrade);
                Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.RemoveAt(i);
                break;
            }
        }
        
        if (m_bBatterMode)
        {
            for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count; i++)
            {
                if (m_SelectEquipData.equip_serial == Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[i].nSerial)
                {
                    nEquipIdx = Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[i].nIndex;
                    nEquipSerial = Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[i].nSerial;
                    nPlayerSerial = m_MainBat.serial_idx;
                    
                    // The worn item goes into slot m_nSortType_equip, the part filter that was
                    // active when the wear was confirmed.
                    m_MainBat.m_equipData_new.nParts[m_nSortType_equip] = m_nSortType_equip;
                    m_MainBat.m_equipData_new.nIndex[m_nSortType_equip] = nEquipIdx;
                    m_MainBat.m_equipData_new.serial[m_nSortType_equip] = nEquipSerial;

                    // Each of the item's three ability entries adds its value to the matching
                    // stat, minus debuf when the item's team list does not include the player's
                    // team; a value of 5 with debuf 2 on another team adds 3.
                    bool bTeam = CheckTeam(nEquipIdx);

                    for (int j = 0; j < 3; j++)
                    {
                        switch (Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_type[j])
                        {
                            case (int)EnumList.eEQUIP_WEAR_NEW.POW: m_MainBat.m_equipData_new.pow += Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].debuf); break;
                            case (int)EnumList.eEQUIP_WEAR_NEW.CON: m_MainBat.m_equipData_new.con += Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].debuf); break;
                            case (int)EnumList.eEQUIP_WEAR_NEW.SPD: m_MainBat.m_equipData_new.spd += Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].debuf); break;
                            case (int)EnumList.eEQUIP_WEAR_NEW.THRO: m_MainBat.m_equipData_new.thro += Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].debuf); break;
                            case (int)EnumList.eEQUIP_WEAR_NEW.DEF: m_MainBat.m_equipData_new.def += Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].debuf); break;
                        }
                    }
                    // The item is removed from the side list only after its fields have been read.
                    Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.RemoveAt(i);
                    break;
                }
            }
            Network_Web.FenreToLogo.GetInstance().SendLogData_0106_0100(m_MainBat.Index, m_SelectEquipData.equip_idx);
        }
        else
        {
            for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Count; i++)
            {
                if (m_SelectEquipData.equip_serial == Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[i].nSerial)
                {
                    nEquipIdx = Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[i].nIndex;
                    nEquipSerial = Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[i].nSerial;
                    nPlayerSerial = m_MainPit.serial_idx;
                    
                    m_MainPit.m_equipData_new.nParts[m_nSortType_equip] = m_nSortType_equip;
                    m_MainPit.m_equipData_new.nIndex[m_nSortType_equip] = nEquipIdx;
                    m_MainPit.m_equipData_new.serial[m_nSortType_equip] = nEquipSerial;

                    bool bTeam = CheckTeam(nEquipIdx);

                    for (int j = 0; j < 3; j++)
                    {
                        switch (Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_type[j])
                        {
                            case (int)EnumList.eEQUIP_WEAR_NEW.CONT: m_MainPit.m_equipData_new.cont += Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].debuf); break;
                            case (int)EnumList.eEQUIP_WEAR_NEW.FAST: m_MainPit.m_equipData_new.fast += Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].debuf); break;
                            case (int)EnumList.eEQUIP_WEAR_NEW.CHANGEUP: m_MainPit.m_equipData_new.changeup += Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[nEquipIdx].debuf); break;
                        }
                    }

                    Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.RemoveAt(i);
                    break;
                }
            }
            Network_Web.FenreToLogo.GetInstance().SendLogData_0106_0100(m_MainPit.Index, m_SelectEquipData.equip_idx);
        }

        // The owned-player record gets the same slot data, so later TeamData rebuilds see the worn
        // item.
        for (i = 0; i < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; i++)
        {
            if (Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx == nPlayerSerial)
            {
                Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].equip_serial[m_nSortType_equip] = nEquipSerial;
                Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].equip_Index[m_nSortType_equip] = nEquipIdx;
            }
        }

        // Redraw order: capacity label, part icons, stats (which also refresh m_bWearEquip), the
        // filter with the rebuilt gear list, then the model.
        InitHaveItem();
        SetPlayerEquipList();  
        SetPlayerState();
        SetFilter(m_nSortType_equip);
        SetModel();        
    }

    /// <summary>
    /// Applies a successful remove. It rebuilds the item's list entry from the equipment table,
    /// clears the player's slot for that part, subtracts the same stat amounts that wearing added,
    /// and puts the item back into the lists.
    /// </summary>
    public void ReflashWearCancle()
    {
        Data_Base.UserInfo.ST_EQUIP_HAVE_LIST equip_Item;
        equip_Item = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST();

        // The rebuilt entry has level 0 and takes type, part, grade and first team from the table
        // row of equip_idx.
        equip_Item.Clear();
        equip_Item.nIndex = m_SelectEquipData.equip_idx;
        equip_Item.nSerial = m_SelectEquipData.equip_serial;
        equip_Item.nLevel = 0;

        equip_Item.nGearType = Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].type;
        equip_Item.nGearPart = Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].parts;
        equip_Item.nGearGrade = Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].grade;
        equip_Item.nGearTeam = Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].team[0];

        int i = 0;
        long nPlayerSerial = 0;

        // Gear type 0 is handled against the batter, and any other type against the pitcher.
        if (equip_Item.nGearType == 0)
        {
            nPlayerSerial = m_MainBat.serial_idx;           

            m_MainBat.m_equipData_new.nIndex[equip_Item.nGearPart] = 0;
            m_MainBat.m_equipData_new.serial[equip_Item.nGearPart] = 0;
            m_MainBat.m_equipData_new.nParts[equip_Item.nGearPart] = 0;

            bool bTeam = CheckTeam(equip_Item.nIndex);

            // The subtraction mirrors ReflashWear, debuf included, so wearing and then removing
            // the same item leaves the totals unchanged.
            for (int j = 0; j < 3; j++)
            {
                switch (Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_type[j])
                {
                    case (int)EnumList.eEQUIP_WEAR_NEW.POW: m_MainBat.m_equipData_new.pow -= Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].debuf); break;
                    case (int)EnumList.eEQUIP_WEAR_NEW.CON: m_MainBat.m_equipData_new.con -= Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].debuf); break;
                    case (int)EnumList.eEQUIP_WEAR_NEW.SPD: m_MainBat.m_equipData_new.spd -= Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].debuf); break;
                    case (int)EnumList.eEQUIP_WEAR_NEW.THRO: m_MainBat.m_equipData_new.thro -= Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].debuf); break;
                    case (int)EnumList.eEQUIP_WEAR_NEW.DEF: m_MainBat.m_equipData_new.def -= Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].debuf); break;
                }
            }

            Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Add(equip_Item);
        }
        else
        {
            nPlayerSerial = m_MainPit.serial_idx;

            m_MainPit.m_equipData_new.nIndex[equip_Item.nGearPart] = 0;
            m_MainPit.m_equipData_new.serial[equip_Item.nGearPart] = 0;
            m_MainPit.m_equipData_new.nParts[equip_Item.nGearPart] = 0;

            bool bTeam = CheckTeam(equip_Item.nIndex);

            for (int j = 0; j < 3; j++)
            {
                switch (Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_type[j])
                {
                    case (int)EnumList.eEQUIP_WEAR_NEW.CONT: m_MainPit.m_equipData_new.cont -= Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].debuf); break;
                    case (int)EnumList.eEQUIP_WEAR_NEW.FAST: m_MainPit.m_equipData_new.fast -= Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].debuf); break;
                    case (int)EnumList.eEQUIP_WEAR_NEW.CHANGEUP: m_MainPit.m_equipData_new.changeup -= Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].ability_value[j] - (bTeam ? 0 : Data_Base.PlayerData.GetInstance().m_dicEquipTable[equip_Item.nIndex].debuf); break;
                }
            }

            Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Add(equip_Item);
        }

        // The entry is added to the total list as well as the side's list.
        Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Add(equip_Item);

        // The owned-player record is cleared at m_nSortType_equip, while the player's own slot
        // above is cleared at the item's part.
        for (i = 0; i < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; i++)
        {
            if (Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx == nPlayerSerial)
            {
                Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].equip_serial[m_nSortType_equip] = 0;
                Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].equip_Index[m_nSortType_equip] = 0;
            }
        }

        InitHaveItem();
        SetPlayerEquipList();
        SetPlayerState();
        SetFilter(m_nSortType_equip);
        SetModel();
    }

    /// <summary>
    /// Applies a successful sale: the first entry with the sold serial is removed from each of the
    /// three lists, then the list is redrawn.
    /// </summary>
    public void ReflashSell()
    {
        int i = 0;
        for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count; i++)
        {
            if (m_SelectEquipData.equip_serial == Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[i].nSerial)
            {
                Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.RemoveAt(i);
                break;
            }
        }

        for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count; i++)
        {
            if (m_SelectEquipData.equip_serial == Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[i].nSerial)
            {
                Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.RemoveAt(i);
                break;
            }
        }

        for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Count; i++)
        {
            if (m_SelectEquipData.equip_serial == Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[i].nSerial)
            {
                Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.RemoveAt(i);
                break;
            }
        }

        InitHaveItem();
        SetFilter(m_nSortType_equip);
        
        // On grade-up and evolution the grayed selection buttons come back, because no item is
        // highlighted any more.
        if (m_nSelectEquipTab == 1 || m_nSelectEquipTab == 2)
        {
            m_EquipSelect2[0].SetActive(false);
            m_EquipSelect2[1].SetActive(false);
            m_EquipSelect2[2].SetActive(true);
            m_EquipSelect2[3].SetActive(true);
        }
    }

    /// <summary>
    /// True when any of the item's four team entries equals the chosen player's team converted to
    /// the client index. The active side decides which player is checked.
    /// </summary>
    bool CheckTeam(int idx)
    {
        int i = 0;
        int nTeamIdx = 0;
        bool bTeam = false;

        if (m_bBatterMode)
        {
            nTeamIdx = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_MainBat.team);
        }
        else
        {
            nTeamIdx = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_MainPit.team);
        }

        for (i = 0; i < 4; i++)
        {
            if (Data_Base.PlayerData.GetInstance().m_dicEquipTable[idx].team[i] == nTeamIdx)
            {
                bTeam = true;
                break;
            }
        }
        return bTeam;
    }

    /// <summary>
    /// Puts the highlighted total-list item into the first empty grade-up slot. Returns false when
    /// all six are full.
    /// </summary>
    public bool SetGradeUpCard()
    {
        int i = 0;
        int nIdx = 0;
        bool bSuccess = false;
        int nCount = 0;

        // The first slot with nSerial of 0 or less takes a copy of the entry and a card under its
        // background.
        for (i = 0; i < 6; i++)
        {
			if (m_GradeUpSerial[i].nSerial <= 0)
			{
				nIdx = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;

                m_GradeUpCard[i] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
                m_GradeUpCard[i].GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
                m_GradeUpCard[i].transform.parent = m_GradeUpCardBG[i].transform;
                m_GradeUpCard[i].transform.localPosition = Vector3.zero;
                m_GradeUpCard[i].transform.localScale = Vector3.one;
                m_GradeUpCard[i].GetComponent<BoxCollider>().enabled = false;

				m_GradeUpSerial[i].nSerial = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nSerial;
				m_GradeUpSerial[i].nIndex = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;
				m_GradeUpSerial[i].nLevel = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nLevel;
				m_GradeUpSerial[i].nGearType = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearType;
				m_GradeUpSerial[i].nGearPart = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearPart;
				m_GradeUpSerial[i].nGearGrade = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearGrade;
				m_GradeUpSerial[i].nGearTeam = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearTeam;

				bSuccess = true;
				break;
			}
        }

        if (bSuccess)
        {
            m_GradePrice.text = Util.Utility.ChangeStringCommaFormat(Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade].gradeup_value.ToString());
            m_GradePriceType.spriteName = CB_Util.GetInstance().Get_PriceType(Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade].gradeup_type);
            m_GradePrice_dis.text = m_GradePrice.text;
            m_GradePriceType_dis.spriteName = m_GradePriceType.spriteName;

            // The entry leaves the total list so it cannot be picked twice. Setting the grade
            // filter then limits the list to items of the same grade as the first slotted one.
            Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.RemoveAt(m_nWearSelect);
            m_nWearSelect = -1;
            m_nGradeType = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade;
            InitHaveItemList();
        }

		// The live grade-up button appears only when all six slots are filled.
		for (i = 0; i < 6; i++)
		{
			if (m_GradeUpSerial[i].nSerial > 0)
			{
                nCount++;
			}
		}

        if (nCount == 6)
        {
            m_GradeUpBtn[0].SetActive(true);
            m_GradeUpBtn[1].SetActive(false);
        }
        else
        {
            m_GradeUpBtn[0].SetActive(false);
            m_GradeUpBtn[1].SetActive(true);
        }

        return bSuccess;
    }

    /// <summary>
    /// Slot button on the upgrade tabs; does the same as a second click on a highlighted card in
    /// Select.
    /// </summary>
    public void CallBackGradeUpSelectBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

        if (m_nSelectEquipTab == 1)
        {
            if (SetGradeUpCard())
            {
                m_EquipSelect2[0].SetActive(false);
                m_EquipSelect2[1].SetActive(false);
                m_EquipSelect2[2].SetActive(true);
                m_EquipSelect2[3].SetActive(true);
            }
        }
        else if (m_nSelectEquipTab == 2)
        {
            if (SetEvolutionCard())
            {
                m_EquipSelect2[0].SetActive(false);
                m_EquipSelect2[1].SetActive(false);
                m_EquipSelect2[2].SetActive(true);
                m_EquipSelect2[3].SetActive(true);
            }
        }
        else if (m_nSelectEquipTab == 3)
        {
            if (SetChangeCard())
            {
                m_EquipSelect2[0].SetActive(false);
                m_EquipSelect2[1].SetActive(false);
                m_EquipSelect2[2].SetActive(true);
                m_EquipSelect2[3].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Opens the grade-up confirm. It does nothing unless all six slots are filled.
    /// </summary>
    public void CallBackGradeUp()
    {
        int i = 0;
        for (i = 0; i < 6; i++)
        {
            if (m_GradeUpSerial[i].nSerial <= 0)
            {
                return;
            }
        }

        // The popup text is split at nLine, computed from its first two line breaks. The part
        // before nLine fills the upper description, and the text from nLine + 4 onward fills the
        // main description.
        string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Gradeup_Popup");
        int nLine = strText.IndexOf('\n');
        string strRest = strText.Substring(nLine + 1);
        nLine = nLine + strRest.IndexOf('\n');

        m_Popup.SetActive(true);
        m_PopTitle.text = string.Format("{0} {1}", BpTextResourceManager.GetInstance().GetStringWithKey("Frame_Top_text01"),
            BpTextResourceManager.GetInstance().GetStringWithKey("EQUIP_BUY_text2"));
        m_PopDesc1.text = string.Empty;
        m_PopDesc2.text = strText.Substring(0, nLine);
        m_PopMainDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Gradeup_Popup").Substring(nLine + 4);
        m_PopBtn[0].SetActive(false);
        m_PopBtn[1].SetActive(true);
        m_PopBtnText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("EQUIP_BUY_text2");
        m_PopBtnText[1].text = m_GradePrice.text;
        m_PopBtntype.spriteName = m_GradePriceType.spriteName;

        if (m_PopEquipCard != null)
        {
            DestroyImmediate(m_PopEquipCard);
        }

        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        // The preview is drawn from the grade filter m_nGradeType, the shared grade of the slotted
        // items, not from a single item.
        m_PopEquipCard.GetComponent<EquipCard>().DrawGradeUpEquipCard_new(m_nGradeType);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        m_nPopupType = 3;
    }

    /// <summary>
    /// Sends the grade-up request; this method fills no payload, so anything the request needs is
    /// outside this class.
    /// </summary>
    public void GradeUpEvent()
    {
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GEARGRADEUP);
    }

    /// <summary>
    /// Plays the grade-up result: the six material cards move onto effect anchors 0–5, the result
    /// card is created on anchor 6, the main background and camera are hidden, and the end state
    /// shows after 6 s.
    /// </summary>
    public void ReflashGradeUp(int equip_idx)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_08);

        int i = 0;

        for (i = 0; i < 6; i++)
        {
            m_GradeUpCard[i].transform.parent = m_GradeUpEffectCard[i];
            m_GradeUpCard[i].transform.localPosition = Vector3.zero;
            m_GradeUpCard[i].transform.localScale = Vector3.one;
        }        

        m_GradeUpCard[6] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_GradeUpCard[6].GetComponent<EquipCard>().DrawWearEquipCard_new(equip_idx);
        m_GradeUpCard[6].transform.parent = m_GradeUpEffectCard[6].transform;
        m_GradeUpCard[6].transform.localPosition = Vector3.zero;
        m_GradeUpCard[6].transform.localScale = Vector3.one;
        m_GradeUpCard[6].GetComponent<BoxCollider>().enabled = false;

        m_pMainBg.SetActive(false);
        m_GradeUpEffectEnd.SetActive(false);
        m_GradeUpEffect.SetActive(true);
        m_EffectSkip.SetActive(true);
        MainMenu.GetInstance().SetCameraVisible(false);

        m_GradeUpEffectAnim.Play("Base Layer.Ani_Equip_Upgrade01");

        // If the effect is skipped earlier, CallBackSkipAnimator calls SetGradeUpEffectEnd
        // directly; this Invoke still fires afterwards.
        Invoke("SetGradeUpEffectEnd", 6f);
    }

    /// <summary>
    /// Shows the close state of the effect and turns the camera back on; the evolution and trade
    /// end methods do the same.
    /// </summary>
    public void SetGradeUpEffectEnd()
    {
        m_GradeUpEffectEnd.SetActive(true);
        m_EffectSkip.SetActive(false);
        MainMenu.GetInstance().SetCameraVisible(true);
    }

    /// <summary>
    /// Closes an effect and discards what it consumed. The slotted items already left the total
    /// list when they were slotted, so they are removed here from the batter and pitcher lists too,
    /// and the slots are emptied.
    /// </summary>
    public void CallBackGradeUpClose()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

        m_GradeUpEffect.SetActive(false);
        m_pMainBg.SetActive(true);

        int i = 0;
        int j = 0;

        if (m_nSelectEquipTab == 1)
        {
            for (i = 0; i < 6; i++)
            {
                for (j = 0; j < Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count; j++)
                {
                    if (m_GradeUpSerial[i].nSerial == Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[j].nSerial)
                    {
                        Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.RemoveAt(j);
                        break;
                    }
                }

                for (j = 0; j < Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Count; j++)
                {
                    if (m_GradeUpSerial[i].nSerial == Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[j].nSerial)
                    {
                        Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.RemoveAt(j);
                        break;
                    }
                }
            }

            // Slot copies are cleared before GradeUpReset runs, so Reset finds nothing to return
            // and the consumed items are not added back to the total list.
            for (i = 0; i < 7; i++)
            {
                DestroyImmediate(m_GradeUpCard[i]);
                if (i < 6)
                {
                    m_GradeUpSerial[i].Clear();
                }
            }

            InitHaveItem();
            GradeUpReset();
        }
        else if (m_nSelectEquipTab == 2)
        {
            // Evolution uses the same order: remove the consumed items from the side lists,
            // destroy the four cards, clear the three slots, then reset.
            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count; j++)
                {
                    if (m_EvolutionSerial[i].nSerial == Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[j].nSerial)
                    {
                        Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.RemoveAt(j);
                        break;
                    }
                }

                for (j = 0; j < Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Count; j++)
                {
                    if (m_EvolutionSerial[i].nSerial == Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[j].nSerial)
                    {
                        Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.RemoveAt(j);
                        break;
                    }
                }
            }

            for (i = 0; i < 4; i++)
            {
                DestroyImmediate(m_EvolutionCard[i]);
                if (i < 3)
                {
                    m_EvolutionSerial[i].Clear();
                }
            }

            InitHaveItem();
            EvolutionReset();
        }
        else if (m_nSelectEquipTab == 3)
        {
            // Trade has one slot; its item is removed from the side lists and the slot, cards,
            // price and filters are reset here directly, because ChangeCardBack would return the
            // item.
            for (j = 0; j < Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count; j++)
            {
                if (m_ChangeSerial.nSerial == Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[j].nSerial)
                {
                    Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.RemoveAt(j);
                    break;
                }
            }

            for (j = 0; j < Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Count; j++)
            {
                if (m_ChangeSerial.nSerial == Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new[j].nSerial)
                {
                    Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.RemoveAt(j);
                    break;
                }
            }

            m_ChangeSerial.Clear();
            DestroyImmediate(m_ChangeCard[0]);
            DestroyImmediate(m_ChangeCard[1]);
            m_ChangePrice.text = "-";
            m_ChangePrice_dis.text = m_ChangePrice.text;
            m_nGradeType = -1;
            m_nWearSelect = -1;
            InitHaveItemList();
            InitChange();
        }
    }

    /// <summary>
    /// Reset button for grade-up; it has an effect only when at least one slot is filled.
    /// </summary>
    public void CallBackGradeUpReset()
    {
        int i = 0;
        bool bSetGrade = false;

        for (i = 0; i < 6; i++)
        {
            if (m_GradeUpSerial[i].nSerial > 0)
            {
                bSetGrade = true;
            }
        }

        if (bSetGrade)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

            GradeUpReset();
        }
    }

    // 장비 승급 슬롯 초기화
    public void GradeUpReset()
    {
        // Returns every filled slot's copy to the end of the total list, destroys its card, and
        // clears the price, grade filter and selection. The next InitHaveItemList sorts the
        // returned items back into place.
        int i = 0;

        for (i = 0; i < 6; i++)
        {
            if (m_GradeUpSerial[i].nSerial > 0)
            {
                Data_Base.UserInfo.ST_EQUIP_HAVE_LIST equip_Item;
                equip_Item = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST();

                    equip_Item.nSerial = m_GradeUpSerial[i].nSerial;
                    equip_Item.nIndex = m_GradeUpSerial[i].nIndex;
                    equip_Item.nLevel = m_GradeUpSerial[i].nLevel;
                    equip_Item.nGearType = m_GradeUpSerial[i].nGearType;
                    equip_Item.nGearPart = m_GradeUpSerial[i].nGearPart;
                    equip_Item.nGearGrade = m_GradeUpSerial[i].nGearGrade;
                    equip_Item.nGearTeam = m_GradeUpSerial[i].nGearTeam;

                Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Add(equip_Item);
                m_GradeUpSerial[i].Clear();

                DestroyImmediate(m_GradeUpCard[i]);
            }
        }

        m_GradeUpBtn[0].SetActive(false);
        m_GradeUpBtn[1].SetActive(true);
        m_GradePrice.text = "-";
        m_GradePrice_dis.text = m_GradePrice.text;
        m_nGradeType = -1;
        m_nWearSelect = -1;

        InitHaveItemList();
    }

    // 승급슬롯에 올라간 장비 돌려놓기
    public void GradeUpCardBack(GameObject _obj)
    {
        // The clicked slot's name is its index 0–5; an empty slot is ignored.
        int i = int.Parse(_obj.name);

        if (m_GradeUpSerial[i].nSerial <= 0)
        {
            return;
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

            Data_Base.UserInfo.ST_EQUIP_HAVE_LIST equip_Item;
            equip_Item = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST();

            equip_Item.nSerial  = m_GradeUpSerial[i].nSerial;
            equip_Item.nIndex = m_GradeUpSerial[i].nIndex;
            equip_Item.nLevel = m_GradeUpSerial[i].nLevel;
            equip_Item.nGearType = m_GradeUpSerial[i].nGearType;
            equip_Item.nGearPart = m_GradeUpSerial[i].nGearPart;
            equip_Item.nGearGrade = m_GradeUpSerial[i].nGearGrade;
            equip_Item.nGearTeam = m_GradeUpSerial[i].nGearTeam;

            Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Add(equip_Item);
            m_GradeUpSerial[i].Clear();
            DestroyImmediate(m_GradeUpCard[i]);

            int j = 0;
            int nCount = 0;

            for (j = 0; j < 6; j++)
            {
                if (m_GradeUpSerial[j].nSerial > 0)
                {
                    nCount++;
                }
            }

            m_GradeUpBtn[0].SetActive(false);
            m_GradeUpBtn[1].SetActive(true);

            // While other slots stay filled, the grade filter and price remain; emptying the last
            // slot clears them.
            if (nCount > 0)
            {
                InitHaveItemList();
            }
            else
            {
                m_GradePrice.text = "-";
                m_GradePrice_dis.text = m_GradePrice.text;
                m_nGradeType = -1;
                m_nWearSelect = -1;
                InitHaveItemList();
            }
        }
    }

    /// <summary>
    /// Puts the highlighted item into the first empty evolution slot and filters the list to copies
    /// of that same item. Returns false when all three slots are full.
    /// </summary>
    public bool SetEvolutionCard()
    {
        int i = 0;
        int nIdx = 0;
        bool bSuccess = false;
        int nCount = 0;

        for (i = 0; i < 3; i++)
        {
			if (m_EvolutionSerial[i].nSerial <= 0)
			{
				nIdx = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;

                m_EvolutionCard[i] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
                m_EvolutionCard[i].GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
                m_EvolutionCard[i].transform.parent = m_EvolutionCardBG[i].transform;
                m_EvolutionCard[i].transform.localPosition = Vector3.zero;
                m_EvolutionCard[i].transform.localScale = Vector3.one;
                m_EvolutionCard[i].GetComponent<BoxCollider>().enabled = false;

				m_EvolutionSerial[i].nSerial = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nSerial;
				m_EvolutionSerial[i].nIndex = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;
				m_EvolutionSerial[i].nLevel = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nLevel;
				m_EvolutionSerial[i].nGearType = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearType;
				m_EvolutionSerial[i].nGearPart = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearPart;
				m_EvolutionSerial[i].nGearGrade = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearGrade;
				m_EvolutionSerial[i].nGearTeam = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearTeam;

				bSuccess = true;
				break;
			}
        }

        if (bSuccess)
        {
            m_EvolutionPrice.text = Util.Utility.ChangeStringCommaFormat(Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade].evolution_value.ToString());
            m_EvolutionPriceType.spriteName = CB_Util.GetInstance().Get_PriceType(Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade].evolution_type);
            m_EvolutionPrice_dis.text = m_EvolutionPrice.text;
            m_EvolutionPriceType_dis.spriteName = m_EvolutionPriceType.spriteName;

            Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.RemoveAt(m_nWearSelect);
            m_nWearSelect = -1;
            // The evolution filter holds the equipment table index, not the grade, which is why
            // InitHaveItemList and the comparers treat tab 2 separately.
            m_nGradeType = Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].index;
            InitHaveItemList();
        }

		for (i = 0; i < 3; i++)
		{
			if (m_EvolutionSerial[i].nSerial > 0)
			{
                nCount++;
			}
		}

        if (nCount == 3)
        {
            m_EvolutionBtn[0].SetActive(true);
            m_EvolutionBtn[1].SetActive(false);
        }
        else
        {
            m_EvolutionBtn[0].SetActive(false);
            m_EvolutionBtn[1].SetActive(true);

            // When exactly one slot is filled, a preview card for the item that
            // m_dicEquipEvolution says comes next is drawn at background 3; it is created at the
            // first fill.
            if (nCount == 1)
            {
                nIdx = m_EvolutionSerial[0].nIndex;

                m_EvolutionCard[3] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
                m_EvolutionCard[3].GetComponent<EquipCard>().DrawWearEquipCard_new(Data_Base.PlayerData.GetInstance().m_dicEquipEvolution[nIdx].next);
                m_EvolutionCard[3].transform.parent = m_EvolutionCardBG[3].transform;
                m_EvolutionCard[3].transform.localPosition = Vector3.zero;
                m_EvolutionCard[3].transform.localScale = Vector3.one;
                m_EvolutionCard[3].GetComponent<BoxCollider>().enabled = false;
            }
        }

        return bSuccess;
    }

    /// <summary>
    /// Opens the evolution confirm; it does nothing unless all three slots are filled. The text is
    /// split the same way as in CallBackGradeUp.
    /// </summary>
    public void CallBackEvolution()
    {
        int i = 0;
        for (i = 0; i < 3; i++)
        {
            if (m_EvolutionSerial[i].nSerial <= 0)
            {
                return;
            }
        }

        string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Evolution_Popup");
        int nLine = strText.IndexOf('\n');
        string strRest = strText.Substring(nLine + 1);
        nLine = nLine + strRest.IndexOf('\n');

        m_Popup.SetActive(true);
        m_PopTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Revolution2");
        m_PopDesc1.text = string.Empty;
        m_PopDesc2.text = strText.Substring(0, nLine);
        m_PopMainDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Evolution_Popup").Substring(nLine + 4);
        m_PopBtn[0].SetActive(false);
        m_PopBtn[1].SetActive(true);
        m_PopBtnText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Revolution2");
        m_PopBtnText[1].text = m_EvolutionPrice.text;
        m_PopBtntype.spriteName = m_EvolutionPriceType.spriteName;

        if (m_PopEquipCard != null)
        {
            DestroyImmediate(m_PopEquipCard);
        }

        // The preview shows the next item of the first slotted item.
        int nIdx = m_EvolutionSerial[0].nIndex;
        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_PopEquipCard.GetComponent<EquipCard>().DrawWearEquipCard_new(Data_Base.PlayerData.GetInstance().m_dicEquipEvolution[nIdx].next);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        m_nPopupType = 4;
    }

    /// <summary>
    /// Sends the evolution request; no payload is filled here.
    /// </summary>
    public void EvolutionEvent()
    {
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GEAREVOLUTION);
    }

    /// <summary>
    /// Plays the evolution result: the materials move onto effect anchors 3–5, and the existing
    /// preview card moves to anchor 6 as the result; the end state shows after 6 s.
    /// </summary>
    public void ReflashEvolution(int equip_idx)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_08);

        int i = 0;

        for (i = 0; i < 3; i++)
        {
            m_EvolutionCard[i].transform.parent = m_GradeUpEffectCard[i + 3];
            m_EvolutionCard[i].transform.localPosition = Vector3.zero;
            m_EvolutionCard[i].transform.localScale = Vector3.one;
        }

        m_EvolutionCard[3].transform.parent = m_GradeUpEffectCard[6].transform;
        m_EvolutionCard[3].transform.localPosition = Vector3.zero;
        m_EvolutionCard[3].transform.localScale = Vector3.one;

        m_pMainBg.SetActive(false);
        m_GradeUpEffectEnd.SetActive(false);
        m_GradeUpEffect.SetActive(true);
        m_EffectSkip.SetActive(true);
        MainMenu.GetInstance().SetCameraVisible(false);

        m_GradeUpEffectAnim.Play("Base Layer.Ani_Equip_Upgrade02");

        Invoke("SetEvolutionEffectEnd", 6f);
    }

    public void SetEvolutionEffectEnd()
    {
        m_GradeUpEffectEnd.SetActive(true);
        m_EffectSkip.SetActive(false);
        MainMenu.GetInstance().SetCameraVisible(true);
    }

    /// <summary>
    /// Reset button for evolution; it has an effect only when a slot is filled.
    /// </summary>
    public void CallBackEvolutionReset()
    {
        int i = 0;
        bool bSetGrade = false;

        for (i = 0; i < 3; i++)
        {
            if (m_EvolutionSerial[i].nSerial > 0)
            {
                bSetGrade = true;
            }
        }

        if (bSetGrade)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

            EvolutionReset();
        }
    }

    /// <summary>
    /// Returns every slotted evolution item to the total list, destroys the slot cards and the
    /// preview, and clears the price, filter and selection.
    /// </summary>
    public void EvolutionReset()
    {
        int i = 0;

        for (i = 0; i < 3; i++)
        {
            if (m_EvolutionSerial[i].nSerial > 0)
            {
                Data_Base.UserInfo.ST_EQUIP_HAVE_LIST equip_Item;
                equip_Item = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST();

                equip_Item.nSerial = m_EvolutionSerial[i].nSerial;
                equip_Item.nIndex = m_EvolutionSerial[i].nIndex;
                equip_Item.nLevel = m_EvolutionSerial[i].nLevel;
                equip_Item.nGearType = m_EvolutionSerial[i].nGearType;
                equip_Item.nGearPart = m_EvolutionSerial[i].nGearPart;
                equip_Item.nGearGrade = m_EvolutionSerial[i].nGearGrade;
                equip_Item.nGearTeam = m_EvolutionSerial[i].nGearTeam;

                Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Add(equip_Item);
                m_EvolutionSerial[i].Clear();
                DestroyImmediate(m_EvolutionCard[i]);
            }
        }

        DestroyImmediate(m_EvolutionCard[3]);
        m_EvolutionBtn[0].SetActive(false);
        m_EvolutionBtn[1].SetActive(true);
        m_EvolutionPrice.text = "-";
        m_EvolutionPrice_dis.text = m_EvolutionPrice.text;
        m_nGradeType = -1;
        m_nWearSelect = -1;

        InitHaveItemList();
    }

    /// <summary>
    /// Returns one evolution slot. The preview card and the item filter stay while other slots
    /// remain, and are cleared when none do.
    /// </summary>
    public void EvolutionCardBack(GameObject _obj)
    {
        int i = int.Parse(_obj.name);

        if (m_EvolutionSerial[i].nSerial <= 0)
        {
            return;
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

            Data_Base.UserInfo.ST_EQUIP_HAVE_LIST equip_Item;
            equip_Item = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST();

            equip_Item.nSerial = m_EvolutionSerial[i].nSerial;
            equip_Item.nIndex = m_EvolutionSerial[i].nIndex;
            equip_Item.nLevel = m_EvolutionSerial[i].nLevel;
            equip_Item.nGearType = m_EvolutionSerial[i].nGearType;
            equip_Item.nGearPart = m_EvolutionSerial[i].nGearPart;
            equip_Item.nGearGrade = m_EvolutionSerial[i].nGearGrade;
            equip_Item.nGearTeam = m_EvolutionSerial[i].nGearTeam;

            Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Add(equip_Item);
            m_EvolutionSerial[i].Clear();
            DestroyImmediate(m_EvolutionCard[i]);

            int j = 0;
            int nCount = 0;
            for (j = 0; j < 3; j++)
            {
                if (m_EvolutionSerial[j].nSerial > 0)
                {
                    nCount++;
                }
            }

            m_EvolutionBtn[0].SetActive(false);
            m_EvolutionBtn[1].SetActive(true);

            if (nCount > 0)
            {
                InitHaveItemList();
            }
            else
            {
                DestroyImmediate(m_EvolutionCard[3]);
                m_EvolutionPrice.text = "-";
                m_EvolutionPrice_dis.text = m_EvolutionPrice.text;
                m_nGradeType = -1;
                m_nWearSelect = -1;
                InitHaveItemList();
            }
        }
    }

    /// <summary>
    /// Restores the trade option lists to their first entry, disables both option colliders, grays
    /// the trade button and shows the help text.
    /// </summary>
    public void InitChange()
    {
        if (m_UIPopupList_change1 != null)
        {
			m_UIPopupList_change1.Clear();
			// The first list reuses a three-entry text array whose first entry is replaced with
			// the "Equip_Trade12" text; SelectChangeOption1 rebuilds the same array to map the
			// chosen text back to an index.
			string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Equip_Trade4", 3);
            strSort[0] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");
			for (int i = 0; i < 3; i++)
			{
				m_UIPopupList_change1.AddItem(strSort[i]);
			}
            m_UIPopupList_change1.value = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");
        }

        if (m_UIPopupList_change2 != null)
        {
			m_UIPopupList_change2.Clear();
			string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Equip_Trade6", 6);
            strSort[0] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");
			for (int i = 0; i < 6; i++)
			{
				m_UIPopupList_change2.AddItem(strSort[i]);
			}
            m_UIPopupList_change2.value = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");
        }

        m_ChangeBox1[0].enabled = false;
        m_ChangeBox1[1].enabled = false;

        m_ChangeBtn[0].SetActive(false);
        m_ChangeBtn[1].SetActive(true);

        m_nChangeType1 = 0;
        m_nChangeType2 = 0;

        m_ItemTitle.gameObject.SetActive(false);
        m_ItemDesc.gameObject.SetActive(false);
        m_ItemDesc2.gameObject.SetActive(true);
    }

    /// <summary>
    /// Puts the highlighted item into the empty trade slot, prices it, enables the first option
    /// list and draws a preview with both options at 0. Returns false when the slot is already
    /// filled.
    /// </summary>
    public bool SetChangeCard()
    {
        int nIdx = 0;
        bool bSuccess = false;
            
        if (m_ChangeSerial.nSerial <= 0)
        {
            nIdx = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;

            m_ChangeCard[0] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
            m_ChangeCard[0].GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
            m_ChangeCard[0].transform.parent = m_ChangeCardBG[0].transform;
            m_ChangeCard[0].transform.localPosition = Vector3.zero;
            m_ChangeCard[0].transform.localScale = Vector3.one;
            m_ChangeCard[0].GetComponent<BoxCollider>().enabled = false;

            m_ChangeSerial.nSerial = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nSerial;
            m_ChangeSerial.nIndex = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nIndex;
            m_ChangeSerial.nLevel = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nLevel;
            m_ChangeSerial.nGearType = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearType;
            m_ChangeSerial.nGearPart = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearPart;
            m_ChangeSerial.nGearGrade = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearGrade;
            m_ChangeSerial.nGearTeam = Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new[m_nWearSelect].nGearTeam;

            bSuccess = true;
        }

        if (bSuccess)
        {
            m_ChangePrice.text = Util.Utility.ChangeStringCommaFormat(Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade].trade_value.ToString());
            m_ChangePriceType.spriteName = CB_Util.GetInstance().Get_PriceType(Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade].trade_type);
            m_ChangePrice_dis.text = m_ChangePrice.text;
            m_ChangePriceType_dis.spriteName = m_ChangePriceType.spriteName;

            // The item leaves the total list, as on the other upgrade tabs; ChangeCardBack adds it
            // back.
            Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.RemoveAt(m_nWearSelect);
            m_nWearSelect = -1;
            InitHaveItemList();

            m_ChangeBtn[0].SetActive(true);
            m_ChangeBtn[1].SetActive(false);
            m_ChangeBox1[0].enabled = true;
            m_ChangeBox1[1].enabled = false;

            nIdx = m_ChangeSerial.nIndex;

            m_ChangeCard[1] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
            // The preview depends only on the grade and the two option choices, and is redrawn
            // when they change.
            m_ChangeCard[1].GetComponent<EquipCard>().DrawChangeEquipCard_new(Data_Base.PlayerData.GetInstance().m_dicEquipTable[nIdx].grade, 0, 0);
            m_ChangeCard[1].transform.parent = m_ChangeCardBG[1].transform;
            m_ChangeCard[1].transform.localPosition = Vector3.zero;
            m_ChangeCard[1].transform.localScale = Vector3.one;
            m_ChangeCard[1].GetComponent<BoxCollider>().enabled = false;
        }

        return bSuccess;
    }

    /// <summary>
    /// Opens the trade confirm when the slot is filled. The preview card reflects the current
    /// option choices and the popup text is split as in CallBackGradeUp.
    /// </summary>
    public void CallBackChange()
    {
        if (m_ChangeSerial.nSerial <= 0)
        {
            return;
        }

        string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_exchange_Popup");
        int nLine = strText.IndexOf('\n');
        string strRest = strText.Substring(nLine + 1);
        nLine = nLine + strRest.IndexOf('\n');

        m_Popup.SetActive(true);
        m_PopTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade2");
        m_PopDesc1.text = string.Empty;
        m_PopDesc2.text = string.Format("{0}\n{1}", strText.Substring(0, nLine), BpTextResourceManager.GetInstance().GetStringWithKey("Equip_exchange_Popup2"));
        m_PopMainDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_exchange_Popup").Substring(nLine + 4);
        m_PopBtn[0].SetActive(false);
        m_PopBtn[1].SetActive(true);
        m_PopBtnText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade2");
        m_PopBtnText[1].text = m_ChangePrice.text;
        m_PopBtntype.spriteName = m_ChangePriceType.spriteName;

        if (m_PopEquipCard != null)
        {
            DestroyImmediate(m_PopEquipCard);
        }
        
        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_PopEquipCard.GetComponent<EquipCard>().DrawChangeEquipCard_new(Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_ChangeSerial.nIndex].grade, m_nChangeType1, m_nChangeType2);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        m_nPopupType = 5;
    }

    /// <summary>
    /// Sends the trade request; no payload is filled here.
    /// </summary>
    public void ChangeEvent()
    {
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GEARTRADE);
    }

    /// <summary>
    /// Plays the trade result: the source card moves to anchor 4, and the preview is replaced by
    /// the result card on anchor 6. This effect ends after 3.5 s instead of 6.
    /// </summary>
    public void ReflashChange(int equip_idx)
    {
        m_ChangeCard[0].transform.parent = m_GradeUpEffectCard[4];
        m_ChangeCard[0].transform.localPosition = Vector3.zero;
        m_ChangeCard[0].transform.localScale = Vector3.one;

        DestroyImmediate(m_ChangeCard[1]);
        m_ChangeCard[1] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_ChangeCard[1].GetComponent<EquipCard>().DrawWearEquipCard_new(equip_idx);
        m_ChangeCard[1].transform.parent = m_GradeUpEffectCard[6].transform;
        m_ChangeCard[1].transform.localPosition = Vector3.zero;
        m_ChangeCard[1].transform.localScale = Vector3.one;
        m_ChangeCard[1].GetComponent<BoxCollider>().enabled = false;


        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF24);

        m_pMainBg.SetActive(false);
        m_GradeUpEffectEnd.SetActive(false);
        m_GradeUpEffect.SetActive(true);
        m_EffectSkip.SetActive(true);
        MainMenu.GetInstance().SetCameraVisible(false);

        m_GradeUpEffectAnim.Play("Base Layer.Ani_Equip_Upgrade03");

        Invoke("SetChangeEffectEnd", 3.5f);
    }

    public void SetChangeEffectEnd()
    {
        m_GradeUpEffectEnd.SetActive(true);
        m_EffectSkip.SetActive(false);
        MainMenu.GetInstance().SetCameraVisible(true);
    }

    /// <summary>
    /// Trade has one slot, so resetting it is the same as taking its card back.
    /// </summary>
    public void ChangeReset()
    {
        ChangeCardBack();
    }

    /// <summary>
    /// Returns the traded-in item to the total list, destroys both trade cards, clears the price
    /// and filter, and restores the option lists.
    /// </summary>
    public void ChangeCardBack()
    {
        if (m_ChangeSerial.nSerial <= 0)
        {
            return;
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

            Data_Base.UserInfo.ST_EQUIP_HAVE_LIST equip_Item;
            equip_Item = new Data_Base.UserInfo.ST_EQUIP_HAVE_LIST();

            equip_Item.nSerial = m_ChangeSerial.nSerial;
            equip_Item.nIndex = m_ChangeSerial.nIndex;
            equip_Item.nLevel = m_ChangeSerial.nLevel;
            equip_Item.nGearType = m_ChangeSerial.nGearType;
            equip_Item.nGearPart = m_ChangeSerial.nGearPart;
            equip_Item.nGearGrade = m_ChangeSerial.nGearGrade;
            equip_Item.nGearTeam = m_ChangeSerial.nGearTeam;

            Data_Base.UserInfo.GetInstance().m_stTotalEquipHaveList_new.Add(equip_Item);
            m_ChangeSerial.Clear();
            DestroyImmediate(m_ChangeCard[0]);
            DestroyImmediate(m_ChangeCard[1]);

            m_ChangePrice.text = "-";
            m_ChangePrice_dis.text = m_ChangePrice.text;
            m_nGradeType = -1;
            m_nWearSelect = -1;

            InitHaveItemList();
            InitChange();
        }
    }

    /// <summary>
    /// Reads the first option from the popup by matching its text against the same array InitChange
    /// used, then rebuilds the second list to fit that choice.
    /// </summary>
    public void SelectChangeOption1()
    {
        int emp = 0;

        if (m_UIPopupList_change1 != null)
        {
            string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Equip_Trade4", 3);
            strSort[0] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");

            for (int i = 0; i < 3; i++)
            {
                if (strSort[i] == m_UIPopupList_change1.value)
                {
                    emp = i;
                }
            }
        }

        m_nChangeType1 = emp;

        if (m_UIPopupList_change2 != null)
        {
            m_UIPopupList_change2.Clear();
            string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Equip_Trade6", 6);
            strSort[0] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");

            // Choice 1 leaves out entry 3 of the second list, choice 2 keeps only its first four
            // entries, and in both cases the second option is reset to 0 and made clickable.
            if (emp == 1)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (i != 3)
                    {
                        m_UIPopupList_change2.AddItem(strSort[i]);
                    }
                }
                m_UIPopupList_change2.value = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");
                m_nChangeType2 = 0;
                m_ChangeBox1[1].enabled = true;
            }
            else if (emp == 2)
            {
                for (int i = 0; i < 4; i++)
                {
                    m_UIPopupList_change2.AddItem(strSort[i]);
                }
                m_UIPopupList_change2.value = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");
                m_nChangeType2 = 0;
                m_ChangeBox1[1].enabled = true;
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    m_UIPopupList_change2.AddItem(strSort[i]);
                }
                m_UIPopupList_change2.value = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");
                m_ChangeBox1[1].enabled = false;
            }
        }

        // The preview is redrawn only when an item is slotted.
        if (m_ChangeSerial.nIndex > 0)
        {
            m_ChangeCard[1].GetComponent<EquipCard>().DrawChangeEquipCard_new(Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_ChangeSerial.nIndex].grade, m_nChangeType1, m_nChangeType2);
        }

        SetOptionPrice();
    }

    /// <summary>
    /// Reads the second option back by matching its text against the six-entry array; a text not
    /// found there leaves the index at 0.
    /// </summary>
    public void SelectChangeOption2()
    {
        int emp = 0;

        if (m_UIPopupList_change2 != null)
        {
            string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Equip_Trade6", 6);
            strSort[0] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Trade12");

            for (int i = 0; i < 6; i++)
            {
                if (strSort[i] == m_UIPopupList_change2.value)
                {
                    emp = i;
                }
            }

            m_nChangeType2 = emp;
        }

        SetOptionPrice();
    }

    /// <summary>
    /// Trade price from the slotted item's grade row: trade_value, plus option_value when the first
    /// option is above 0, plus part_value when the second is. For example 100 + 30 + 50 = 180 with
    /// both set.
    /// </summary>
    public void SetOptionPrice()
    {
        if (m_ChangeSerial.nIndex > 0)
        {
            int nPrice = Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[m_ChangeSerial.nGearGrade].trade_value;

            if (m_nChangeType1 > 0)
            {
                nPrice += Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[m_ChangeSerial.nGearGrade].option_value;
                m_ChangeAddCash[0].SetActive(true);
                m_ChangeAddText[0].text = string.Format("+{0}", Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[m_ChangeSerial.nGearGrade].option_value);
            }
            else
            {
                m_ChangeAddCash[0].SetActive(false);
            }

            if (m_nChangeType2 > 0)
            {
                nPrice += Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[m_ChangeSerial.nGearGrade].part_value;
                m_ChangeAddCash[1].SetActive(true);
                m_ChangeAddText[1].text = string.Format("+{0}", Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[m_ChangeSerial.nGearGrade].part_value);
            }
            else
            {
                m_ChangeAddCash[1].SetActive(false);
            }

            m_ChangePrice.text = Util.Utility.ChangeStringCommaFormat(nPrice.ToString());

            m_ChangePriceType.spriteName = CB_Util.GetInstance().Get_PriceType(
                Data_Base.PlayerData.GetInstance().m_dicEquipPriceTable[m_ChangeSerial.nGearGrade].trade_type);
            m_ChangePrice_dis.text = m_ChangePrice.text;
            m_ChangePriceType_dis.spriteName = m_ChangePriceType.spriteName;
        }
        else
        {
            m_ChangeAddCash[0].SetActive(false);
            m_ChangeAddCash[1].SetActive(false);
        }
    }

    /// <summary>
    /// Player sort popup handler. The sound is muted on the first two calls; the chosen text is
    /// mapped to an index by matching it against the six names.
    /// </summary>
    public void SelectSortType()
    {
		if (m_bPage)
		{
			if (!m_TabSound)
			{
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			}
			else
			{
				m_TabSound = false;
			}
		}

		m_bPage = true;

		// A text that matches no entry leaves the sort choices unchanged.
		string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 6);

        for (int i = 0; i < 6; i++)
        {
            if (strSort[i] == m_UIPopupList.value)
            {
                m_nBeforeSortType = m_nSelectSortType;
                m_nSelectSortType = i;
                break;
            }
        }

        // A grade sort runs first on all three owned lists as a base order, then setSortPlayer
        // applies the chosen sort over it.
        TeamData.GetInstance().m_HaveList[0].Sort(TeamData.sortGrade1);
        TeamData.GetInstance().m_HaveList[1].Sort(TeamData.sortGrade1);
        TeamData.GetInstance().m_HaveList[2].Sort(TeamData.sortGrade1_Mat);

        setSortPlayer();
    }

    /// <summary>
    /// Picking the same sort twice in a row applies the reverse comparer and resets the choice to
    /// -1. Example: team, then team again sorts in reverse; a third team choice compares -1 with 2
    /// and sorts forward.
    /// </summary>
    private void setSortFunc(System.Comparison<TeamData.stTeamHaveList> comparer, System.Comparison<TeamData.stTeamHaveList> reverse)
    {   
        if (m_nBeforeSortType == m_nSelectSortType)
        {
            TeamData.GetInstance().m_HaveList[0].Sort(reverse);
            TeamData.GetInstance().m_HaveList[1].Sort(reverse);
            TeamData.GetInstance().m_HaveList[2].Sort(reverse);

            m_nSelectSortType = -1;
        }
        else
        {
            TeamData.GetInstance().m_HaveList[0].Sort(comparer);
            TeamData.GetInstance().m_HaveList[1].Sort(comparer);
            TeamData.GetInstance().m_HaveList[2].Sort(comparer);
        }
    }

    /// <summary>
    /// Grade choices 0 and 1 always sort the same way; choices 2–5 toggle through setSortFunc. The
    /// owned scrolls are then rebuilt, except on the very first call (see InitHaveScroll).
    /// </summary>
    private void setSortPlayer()
    {
        switch (m_nSelectSortType)
        {
            case 0:
                TeamData.GetInstance().m_HaveList[0].Sort(TeamData.sortGrade1);
                TeamData.GetInstance().m_HaveList[1].Sort(TeamData.sortGrade1);
                TeamData.GetInstance().m_HaveList[2].Sort(TeamData.sortGrade1_Mat);
                break;
            case 1:
                TeamData.GetInstance().m_HaveList[0].Sort(TeamData.sortGrade2);
                TeamData.GetInstance().m_HaveList[1].Sort(TeamData.sortGrade2);
                TeamData.GetInstance().m_HaveList[2].Sort(TeamData.sortGrade2_Mat);
                break;
            case 2:
                setSortFunc(TeamData.sortTeam, TeamData.sortTeamReverse);
                break;
            case 3:
                setSortFunc(TeamData.sortPosition, TeamData.sortPositionReverse);
                break;
            case 4:
                setSortFunc(TeamData.sortYear, TeamData.sortYearReverse);
                break;
            case 5:
                setSortFunc(TeamData.sortLevel, TeamData.sortLevelReverse);
                break;
        }

        InitHaveScroll();
    }

    /// <summary>
    /// Maps the gear sort popup's text to 0–3, records the previous choice for the reverse toggle,
    /// and rebuilds the list, which applies the sort.
    /// </summary>
    public void SelectSortType_equip()
    {
        string[] strSort = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 4);
        strSort[3] = BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Sort");
        for (int i = 0; i < 4; i++)
        {
            if (strSort[i] == m_UIPopupList_equip.value)
            {
                m_nBeforeSort_equip = m_nSelectSort_equip;
                m_nSelectSort_equip = i;
                break;
            }
        }

        InitHaveItemList();
    }

    /// <summary>
    /// Opens the shop view with its start entry set to 3 and the indicator switched back on.
    /// </summary>
    public void CallBackGoShop()
    {
        Network_Web.Net_Data.GetInstance().m_bCard_Change_Flag = false;
        Director.MenuDirector.GetInstance().m_bShopPage = true;

        Indicator.GetInstance().Active();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        Director.MenuDirector.GetInstance().m_nShopStart[1] = 3;
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SHOP);
    }

    /// <summary>
    /// Hides the player list panel after its tween has slid it out.
    /// </summary>
    void SetOutBgVisible1()
    {
        m_PlayerListTP[0].gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the equipment panel after its tween has slid it out.
    /// </summary>
    void SetOutBgVisible2()
    {
        m_PlayerListTP[1].gameObject.SetActive(false);
    }

    /// <summary>
    /// Skip button. m_nPopupType still holds the last confirm (3, 4 or 5), which selects the
    /// animation to jump and the end method to call at once.
    /// </summary>
    void CallBackSkipAnimator()
    {
        if (m_nPopupType == 3)
        {
            // Layer -1 plays the first state with this name, and normalized time 5 starts far past
            // the end of the clip, so it shows its final pose.
            m_GradeUpEffectAnim.Play("Base Layer.Ani_Equip_Upgrade01",-1,5);
            SetGradeUpEffectEnd();
        }
        else if (m_nPopupType == 4)
        {
            m_GradeUpEffectAnim.Play("Base Layer.Ani_Equip_Upgrade02", -1, 5);
            SetEvolutionEffectEnd();
        }
        else if (m_nPopupType == 5)
        {
            m_GradeUpEffectAnim.Play("Base Layer.Ani_Equip_Upgrade03", -1, 5);
            SetChangeEffectEnd();
        }
    }
}
