/*
 * Runs a card enhancement popup whose tabs cover level up, two grade-up lists, potential, normal,
 * record and equipment. Start registers the instance and reads the enchant data shared through
 * Card_Utill. When nType is 2 it masks the other tabs and opens only the potential tab. Otherwise
 * it clears the material slots, picks a tab layout from the user's UI concept flag and opens the
 * tab stored in Net_Data. TabChange hides every panel, shows the chosen one and runs that tab's
 * setup. While the level tab is open, Update blinks the level label and exp bar once per second
 * between the current and the preview state.
 */
using UnityEngine;
using System;
using LitJson;

public partial class CardEnchantPopup : MonoBehaviour {

    /// <summary>
    /// Sub-popup that Start gives this popup's m_nKey, with its panel depth set to m_nKey + 1 so it
    /// draws just above this panel.
    /// </summary>
    public SubCardUpgradePopup m_SubCardUpgradePopup;
    /// <summary>
    /// Tab buttons indexed by tab number. TabChange and PotentialTab give every entry the idle
    /// sprite and the chosen one the selected sprite, and they index m_TabPanel with the same loop,
    /// so both arrays must have the same length and order.
    /// </summary>
    public UISprite[] m_TabButton;
    public GameObject[] m_TabButtonMask;

    /// <summary>
    /// One content panel per tab, in the same order as m_TabButton; after a tab switch only the
    /// chosen panel is active.
    /// </summary>
    public GameObject[] m_TabPanel;
    public GameObject m_PlayerShopBtn;
    /// <summary>
    /// Sort drop-down for the level-up list. Start fills it with six names, InitWarning hides it,
    /// and SetLevelUp shows it again only when the list can be used.
    /// </summary>
    public UIPopupList  m_PopupList;

    /// <summary>
    /// Masks over the level/grade action button. Start greys out the first, and InitWarning hides
    /// both on every tab switch.
    /// </summary>
    public GameObject[] m_LvGradeButtonMask;
    public UILabel m_LvGradeButtonText;

    public UILabel[] m_warningText;
    public GameObject m_warningBox;

    /// <summary>
    /// SetLevelUp writes the count of m_HaveList3 into index 0 in parentheses, e.g. "(12)" for
    /// twelve owned cards.
    /// </summary>
    public UILabel[] m_HavingCnt; // 0번: 메인카드/ 5번: 목록
    /// <summary>
    /// Main card objects drawn on m_MainCard_BG. Slot 0 is the level tab card: it is created on the
    /// first SetLevelUp and then redrawn in place on later calls.
    /// </summary>
    private GameObject[] m_MainCard = new GameObject[6];
    public GameObject[] m_LvGradeButton; // 0: 버튼,1: 마스크
    public UILabel m_LvGradePrice;
    public GameObject[] m_MainCard_BG;
    public UILabel m_LvUpWarningLabel;

    /* 레벨업(목록) */
    public UIDraggablePanel2[] m_ScrollView;
    public UIPanel[] m_LvCardChange;
    /// <summary>
    /// Material cards placed into the m_LvCard_BG slots. LevelUpReflashed destroys each non-null
    /// entry, and TabChange runs clickButton_CheckOut for the slots that hold one.
    /// </summary>
    private GameObject[] m_LvCard = new GameObject[10];
    /// <summary>
    /// Background slots for level materials; a slot whose name is "-1" counts as empty, and
    /// LevelUpReflashed writes that name into all of them.
    /// </summary>
    public GameObject[] m_LvCard_BG;
    /// <summary>
    /// Filled by InitLevelUpScroll as scroll rows are drawn. Its write index wraps so it stays
    /// within 0 to 6.
    /// </summary>
    public PlayerCardItem[] m_LvMainCard = new PlayerCardItem[7];
    // 0 : 가능레벨/ 1: 최대레벨 // 4 : "/"/ 5: 최대레벨값
    public UILabel[] m_LvText;
    /// <summary>
    /// Progress bar that Update switches between Net_Data's m_nLevelUpExp1 and m_nLevelUpExp2, or
    /// fills to 1 at the level cap.
    /// </summary>
    public UIProgressBar m_LvExpBar;
    public UISprite m_LvExpBarSprite;

    /* 그레이드 업(목록) */
    public GameObject[] m_NewGradeCard_BG;
    /// <summary>
    /// Created only on the first GRADE tab visit outside nType 2 mode, with its size taken from
    /// Get_MatCnt for the card's grade. TabChange indexes it by the m_NewGradeCard_BG positions
    /// whose name isn't "-1", so those positions must fall within its length.
    /// </summary>
    private GameObject[] m_NewGradeCard;
    public UILabel[] m_NewGrade_Text; // 성, 이름
    public UILabel[] m_NewGrade_LevelGrage; // 레벨, 그레이드
    public UISprite[] m_NewGradeCover; 
    public UISprite[] m_NewGrade_Icon;
    public PlayerCardItem[] m_NewGradeMainCard = new PlayerCardItem[7]; // 메인카드

    public GameObject[] m_GradeCard_BG;
    /// <summary>
    /// Same sizing and indexing rules as m_NewGradeCard, but for the GRADE2 tab and the
    /// m_GradeCard_BG slots.
    /// </summary>
    private GameObject[] m_GradeCard;
    public UILabel[] m_Grade_Text; // 성, 이름
    public UILabel[] m_Grade_LevelGrade; // 레벨, 그레이드
    public UISprite[] m_GradeCover;
    public UISprite[] m_Grade_Icon;
    public PlayerCardItem[] m_GradeMainCard = new PlayerCardItem[7]; // 메인카드

    private int[] m_nBatPartsCount = new int[5]; // 강화 개수
    private int[] m_nPitPartsCount = new int[5];
    private GameObject[] m_GradeMatCard = new GameObject[4];
    private int m_nGradeMatCnt;

    /* 치어 시스템 팝업 */
    public GameObject[] m_CheerInbox;
    public UILabel m_PotenTitle;
    public UILabel[] m_pState;
    public UILabel[] m_pStateName;
    public UILabel[] m_pStateAdd;
    public UILabel[] m_PotenName;
    public UILabel[] m_PotenState;
    public UILabel[] m_PotenDesc;
    public UILabel[] m_PotenButtonText;
    public UILabel[] m_StaffName;
    public UILabel[] m_StaffRecord;
    public UILabel[] m_StaffInfo;
    public UILabel[] m_CheerState;
    public GameObject[] m_CheerActive;
    public UISprite[] m_pStateGage;
    public UISprite[] m_PotenIcon;
    public GameObject[] m_PotenCheck;
    public GameObject[] m_PotenButton;
    public UISprite[] m_Normal_pStateGage;
    public UILabel[] m_Normal_pState;
    public UILabel[] m_Normal_pStateName;
    public UILabel[] m_Normal_NameAndLevel;
    public UILabel[] m_Normal_Record;
    public UILabel[] m_Normal_RecordName;
    public UILabel m_Normal_MerDesc; // 설명
    public UILabel m_Scout_Price;  // 가격
    public UILabel[] m_Normal_GradeName;
    public UISprite[] m_Normal_PotenIcon;
    public UITexture[] m_Normal_Logo;
    public UISprite[] m_Normal_Grade;

    public GameObject m_Normal_MerBtnMask;
    public GameObject[] m_Normal_GradeCheck;
    public UILabel[] m_Normal_Poten_Name;
    public GameObject[] m_Normal_Poten_Check;
    public GameObject[] m_Normal_DeleteBtn;
    public GameObject[] m_Record_type;
    public UILabel[] m_Record_Value;

    public UILabel m_potenlabel;
    public UILabel m_PotentialText;
    /// <summary>
    /// Current exp and level of the card. Update compares them with the level-up preview values in
    /// Net_Data to decide whether the label blinks.
    /// </summary>
    private float m_nThisExp;
    private int m_nThisLevel;

    /// <summary>
    /// Index of the open tab, compared with CM_TAB values; Update only does work while it equals
    /// CM_TAB.LEVEL.
    /// </summary>
    private int m_nTabSelect;
    /// <summary>
    /// Parsed from this GameObject's name in Start, so the name must be a whole number or int.Parse
    /// throws.
    /// </summary>
    public int m_nKey;
    /// <summary>
    /// When true, a tab switch plays the click sound, and TabChange ignores a request for the tab
    /// already open. While false, every request runs the tab setup.
    /// </summary>
    private bool m_bPage;
    /// <summary>
    /// Handed to SetLevelUp as its Check argument; SetLevelUp sets it to true when it first draws
    /// the main card.
    /// </summary>
    private bool m_bLvPage;
    /// <summary>
    /// PotentialTab calls SetPoten only while this is false.
    /// </summary>
    private bool m_bPotenPage;
    /// <summary>
    /// When true, LevelUpReflashed calls MatChangeBtn after it rebuilds the level tab.
    /// </summary>
    private bool m_bMatChange;

    public GameObject[] m_Character;
    public UILabel m_BatOrPit;
    public GameObject m_MainCard_equip;
    private MenuBatter m_BICharacter;
    private MenuPitcher m_PICharacter;

    private Data_Base.BatterInfo m_MainBat;
    private Data_Base.PitcherInfo m_MainPit;

    private GameObject m_MainPlayerCard; // 최상단 메인 카드

    public GameObject[] m_EquipSelect;
    public GameObject[] m_playerEquipCheck;
    public UISprite[] m_playerEquipBG;
    public GameObject[] m_playerEquipCountBG;
    public UILabel[] m_playerEquipCount;
    /// <summary>
    /// Tab positions for the layout that shows the player shop button. Start gives m_TabButton[i]
    /// entry i, so m_TabButton may have at most seven buttons.
    /// </summary>
    private Vector3[] m_TabPosition = { 
                                    new Vector3(-332.3f, 149f, 0f),
                                    new Vector3(-237.5f, 149f, 0f),
                                    new Vector3(-143.3f, 149f, 0f),
                                    new Vector3(-47.9f, 149f, 0f), 
                                    new Vector3(47f, 149f, 0f),
                                    new Vector3(142.5f, 149f, 0f),
                                    new Vector3(238.3f, 149f, 0f),               
                                };
    private int mSelectSortType = 1;

    private int m_nWearSelect; // 어느 인덱스에다가 끼우는지

    public UILabel m_ItemSlotMax;

    public UIDraggablePanel2 m_ItemScroll;

    public UILabel m_ItemTitle;
    public UILabel m_ItemDesc;
    public UILabel m_ItemDesc2;

    public UIPopupList m_UIPopupList_equip;
    private int m_nSelectSort_equip;
    private int m_nBeforeSort_equip;
    private int m_nSortType_equip = -1;  // 정렬
    private int m_nBeforeSortType_equip = -1; // 이전 정렬
    private EquipCard[] m_HaveCard_item = new EquipCard[12]; // 장비

    /// <summary>
    /// Positions for the equipment layout. Index 6 takes x -47.9 and indexes 3 to 5 each move one
    /// slot right, so on screen tab 6 sits between tab 2 (x -143.3) and tab 3 (now x 47).
    /// </summary>
    private Vector3[] m_TabPosition_equip = { 
                                    new Vector3(-332.3f, 149f, 0f),
                                    new Vector3(-237.5f, 149f, 0f),
                                    new Vector3(-143.3f, 149f, 0f),
                                    new Vector3(47f, 149f, 0f),
                                    new Vector3(142.5f, 149f, 0f),
                                    new Vector3(238.3f, 149f, 0f),               
                                    new Vector3(-47.9f, 149f, 0f), 
                                };

    public UILabel[] m_StateName;
    public UILabel[] m_StateValue;
    public UILabel[] m_StateAdd;
    public GameObject[] m_StatePro;
    public UISprite[] m_StatePro_B;
    public UISprite[] m_StatePro_U;
    public UISprite[] m_StatePro_D;
    private bool[] m_bWearEquip = new bool[5]; // 해당 번호에 착용중인지 유무 (현재 선택한 선수)
    /// <summary>
    /// Filled with six strings as each instance is created, before Start runs.
    /// </summary>
    private string[] tempStr = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 6);

    private int m_nPopupType = -1; // -1: 못 끼는 용병 0:착용 1:교체 3:해제폼
    public UITexture m_MainTeam;
    public UILabel m_MainTeamName;
    public UISprite m_SetDeck;
    public UILabel m_SetDeckName;
    public GameObject m_Popup;
    public UILabel m_PopTitle;
    public UILabel m_PopDesc1;
    public UILabel m_PopDesc2;
    public GameObject m_PopCard;
    public UILabel m_PopMainDesc;
    public GameObject[] m_PopBtn;
    public UILabel[] m_PopBtnText;
    public UISprite m_PopBtntype;
    private GameObject m_PopEquipCard; // 뽑은 장비

    public int m_nAddSlot = 9;

    public CardEnchantPopup.stEquipWearData m_SelectEquipData = default(CardEnchantPopup.stEquipWearData);

    /// <summary>
    /// Singleton handles taken once at creation; each field keeps the instance that GetInstance
    /// returned at that moment.
    /// </summary>
    private Network_Web.Net_Data m_Net_Data = Network_Web.Net_Data.GetInstance();
    private CB_Util m_CB_Util = CB_Util.GetInstance();
    private TeamData m_TeamData = TeamData.GetInstance();
    private Util.Card_Utill m_Card_Utill = Util.Card_Utill.GetInstance();
    private Indicator m_Indicator = Indicator.GetInstance();
    private BpTextResourceManager m_BpText = BpTextResourceManager.GetInstance();
    private Data_Base.DrawPlayerCard m_DrawPlayerCard = Data_Base.DrawPlayerCard.GetInstance();
    private Data_Base.Database m_Database = Data_Base.Database.GetInstance();
    private Data_Base.PlayerData m_PlayerData = Data_Base.PlayerData.GetInstance();
    private Data_Base.SingleTeamData m_SingleTeamData = Data_Base.SingleTeamData.GetInstance();
    private Data_Base.UserInfo m_UserInfo = Data_Base.UserInfo.GetInstance();
    private Director.MenuDirector m_MenuDirector = Director.MenuDirector.GetInstance();
    private Util.Utility m_Utility = Util.Utility.GetInstance();
    private UIManager.ViewManager m_ViewManager = UIManager.ViewManager.GetInstance();

    /// <summary>
    /// Clears the static handle so that GetInstance goes back to searching the scene instead of
    /// returning a destroyed popup; it clears whatever object the handle holds.
    /// </summary>
    void OnDestroy(){
        if(pInstance != null){
            pInstance = null;
        }
    }

    public static CardEnchantPopup pInstance = null;
    /// <summary>
    /// Returns the cached popup or, when that is null, the first CardEnchantPopup that
    /// FindObjectOfType finds in the scene; the result is null if the scene has none.
    /// </summary>
    static public CardEnchantPopup GetInstance()
    {
        if(pInstance == null)
        {
            pInstance = GameObject.FindObjectOfType(typeof(CardEnchantPopup)) as CardEnchantPopup;
        }
        return pInstance;
    }

    /// <summary>
    /// The order matters here. The instance and the frame top are set up first. Then Init3 runs
    /// before the level tab reads m_HaveList3. m_nKey is parsed before it sets the sub-popup depth,
    /// and the tab layout is chosen before TabChange highlights a button.
    /// </summary>
    void Start(){
        pInstance = this;

        m_Net_Data.m_bMenu_Btn_Flag = false;

        Frame_Top.GetInstance().InitFrameTop(11);   // FrameTop Init

        m_CB_Util.LabelManegement(this.gameObject, "CardEnchantPopup_label0", 123);
        m_TeamData.Init3();
        // Throws on a non-numeric GameObject name, which stops the rest of Start.
        m_nKey = int.Parse(this.name);
        SetLabel();

        // Equip-select buttons 3 to 5 and potential buttons 2 and 3 start greyed.
        m_EquipSelect[3].GetComponent<UISprite>().GrayScale(true);
        m_EquipSelect[4].GetComponent<UISprite>().GrayScale(true);
        m_EquipSelect[5].GetComponent<UISprite>().GrayScale(true);

        m_PotenButton[2].GetComponent<UISprite>().GrayScale(true);
        m_PotenButton[3].GetComponent<UISprite>().GrayScale(true);

        m_Normal_MerBtnMask.GetComponent<UISprite>().GrayScale(true);
        m_LvGradeButtonMask[0].GetComponent<UISprite>().GrayScale(true);

        // nType 2 is the card detail mode, as the branch's own comment marks; the level tab also
        // checks it against CM_TYPE.BAT and CM_TYPE.PIT.
        int nType = m_Card_Utill.m_stEnchantData.nType;
        /* Card Upgrade Popup Tab*/
        m_nTabSelect = m_Net_Data.m_nCardUpgradePopupTab;

        if (nType == 2)
        {   // 카드 상세 팝업
            m_PotentialText.text = m_BpText.GetStringWithKey("CardUpgradePopup_text43", new object[0]);
            // The loop masks every tab button except the last. The five calls below then mask tabs
            // 0 to 4 again, so with seven masks, masks 0 to 5 end up on.
            for (int i = 0; i < m_TabButtonMask.Length - 1; i++)
            {
                m_TabButtonMask[i].SetActive(true);
            }
            m_nTabSelect = (int)CM_TAB.POTENTIAL;
            m_TabButtonMask[0].SetActive(true);
            m_TabButtonMask[1].SetActive(true);
            m_TabButtonMask[2].SetActive(true);
            m_TabButtonMask[3].SetActive(true);
            m_TabButtonMask[4].SetActive(true);

            m_nTabSelect = (int)CM_TAB.POTENTIAL;
            // Goes through PotentialTab instead of TabChange, so no cheer sound plays and
            // m_nSelectPlayerTab keeps its value.
            PotentialTab();

            m_SubCardUpgradePopup.m_nKey = m_nKey;
            m_SubCardUpgradePopup.GetComponent<UIPanel>().depth = m_nKey + 1;
            m_Indicator.Disabled();
        }
        else 
        {
            // Clears every material slot in the shared enchant data. matPit, matSttaf and matCheer
            // are indexed by matBat's length, so each of them must be at least that long.
            for (int i = 0; i < m_Card_Utill.m_stEnchantData.matBat.Length; i++)
            {
                m_Card_Utill.m_stEnchantData.matBat[i] = null;
                m_Card_Utill.m_stEnchantData.matPit[i] = null;

                m_Card_Utill.m_stEnchantData.matSttaf[i] = null;
                m_Card_Utill.m_stEnchantData.matCheer[i] = null;
            }
            // With new_equip2 equal to 1, the shop button is hidden, all tabs use the equipment
            // positions and tab 6 gets the equipment label. Otherwise tab 6 is hidden after the
            // shop layout is placed.
            if (m_UserInfo.m_stUiConcept.new_equip2 == 1)
            {
                m_PlayerShopBtn.SetActive(false);
                for (int i = 0; i < m_TabButton.Length; i++)
                {
                    m_TabButton[i].gameObject.SetActive(true);
                    m_TabButton[i].transform.localPosition = m_TabPosition_equip[i];
                }
                ObjectTools.findChild<UILabel>(m_TabButton[6].gameObject, "CardEnchantPopup_label100").text = m_BpText.GetStringWithKey("EquipinfoPopup_label0", new object[0]);
            }
            else
            {
                m_PlayerShopBtn.SetActive(true);
                for (int i = 0; i < m_TabButton.Length; i++)
                {
                    m_TabButton[i].gameObject.SetActive(true);
                    m_TabButton[i].transform.localPosition = m_TabPosition[i];
                }
                m_TabButton[6].gameObject.SetActive(false);
            }

            // m_bPage is false at this point unless something else has set it, so the first call
            // plays no sound and skips the same-tab check; the stored tab is always set up.
            TabChange(m_nTabSelect);

            m_SubCardUpgradePopup.m_nKey = m_nKey;
            m_SubCardUpgradePopup.GetComponent<UIPanel>().depth = m_nKey + 1;

            if (m_PopupList != null)
            {
                m_PopupList.Clear();
                // The tempStr field is not used here; it is read when the instance is created.
                // GetStringArrayWithKey must return at least 6 entries for the loop.
                string[] sortNames = m_BpText.GetStringArrayWithKey("TeamManagerment_text47_1", 6);
                for (int i = 0; i < 6; i++)
                {
                    m_PopupList.AddItem(sortNames[i]);
                }
                // The shown value is the single string stored under the same key that the six sort
                // names come from.
                m_PopupList.value = m_BpText.GetStringWithKey("TeamManagerment_text47_1", new object[0]);
            }
            m_Indicator.Disabled();
        }
    }

    private void SetLabel()
    {
        // Each call binds a named child label to a text key. Labels 12 to 14 reuse keys 09 to 11,
        // and 6_Equip_00 reuses key 11.
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_00", "6_Equip_Label_00");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_01", "6_Equip_Label_01");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_02", "6_Equip_Label_02");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_05", "6_Equip_Label_05");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_03", "6_Equip_Label_03");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_04", "6_Equip_Label_04");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_06", "6_Equip_Label_06");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_07", "6_Equip_Label_07");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_08", "6_Equip_Label_08");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_09", "6_Equip_Label_09");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_10", "6_Equip_Label_10");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_11", "6_Equip_Label_11");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_12", "6_Equip_Label_09");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_13", "6_Equip_Label_10");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_Label_14", "6_Equip_Label_11");
        /* 장비 효과 */
        Util.Utility.GetInstance().SetLabel(this.gameObject, "6_Equip_00", "6_Equip_Label_11");
    }

    public int Get_SelectTab(){
        return m_nTabSelect;
    }

    /// <summary>
    /// nextTime is the Time.time after which Update takes its next step, and delay counts the steps
    /// of the blink cycle. m_nMaxLevel is the cap that Update compares the current level with.
    /// </summary>
    private float nextTime;
    private int delay = 0;
    private int m_nMaxLevel;
    /// <summary>
    /// Runs once per second, and only on the level tab.
    /// </summary>
    void Update(){
        if(m_nTabSelect == (int)CM_TAB.LEVEL){
            if(Time.time > nextTime){
                nextTime = Time.time + 1;
                // At or above the cap the bar stays full and nothing blinks.
                if (m_nThisLevel >= m_nMaxLevel)
                {
                    m_LvText[0].text = string.Format("Lv.{0}", m_nThisLevel);
                    m_LvExpBar.value = 1f;
                    m_LvExpBarSprite.spriteName = string.Format("common_gage_2");
                    m_LvText[4].color = new Color(255f, 255f, 255f);
                }
                else if (m_nThisLevel == m_Net_Data.m_nLevelUpCheck && m_nThisExp == m_Net_Data.m_nLevelUpExp2)
                {
                    m_LvText[0].text = string.Format("Lv.{0}", m_nThisLevel);
                    m_LvExpBar.value = m_Net_Data.m_nLevelUpExp1;
                    m_LvExpBarSprite.spriteName = string.Format("common_gage_2");
                    m_LvText[4].color = new Color(255f, 255f, 255f);
                }
                else
                {
                    // Blink cycle: delay 1 and 2 show the preview level in yellow with exp2 on a
                    // red gauge. Delay 3 shows the current level with exp1, and delay 4 does the
                    // same and resets delay to 0. That gives two seconds of preview, then two
                    // seconds of current.
                    ++delay;

                    if (delay <= 2)
                    {
                        m_LvText[0].text = string.Format("[ffff00]Lv.{0}", m_Net_Data.m_nLevelUpCheck);
                        m_LvExpBar.value = m_Net_Data.m_nLevelUpExp2;
                        m_LvText[4].color = new Color(255f, 255f, 0f);
                        m_LvExpBarSprite.spriteName = string.Format("common_gage_red");
                    }
                    else
                    {
                        if (delay >= 4)
                            delay = 0;

                        m_LvText[0].text = string.Format("Lv.{0}", m_nThisLevel);
                        m_LvExpBar.value = m_Net_Data.m_nLevelUpExp1;
                        m_LvText[4].color = new Color(255f, 255f, 255f);
                        m_LvExpBarSprite.spriteName = string.Format("common_gage_2");
                    }
                }
            }
        }

    }


    /* 포텐셜 탭 */
    public void PotentialTab()
    {
        // Opens the potential tab whatever tab is open now. It highlights the tab, hides the
        // warning widgets and then runs SetPoten only while m_bPotenPage is false.
        if (m_bPage)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        }

        int i = (int)CM_TAB.POTENTIAL;

        // Every tab is reset to idle before one is highlighted, so exactly one panel remains
        // active.
        for (int n = 0; n < m_TabButton.Length; n++)
        {
            m_TabButton[n].spriteName = string.Format("common_tab_btn_1");
            m_TabPanel[n].SetActive(false);
        }

        m_TabButton[i].spriteName = string.Format("common_tab_btn_2");
        m_TabPanel[i].SetActive(true);
        m_nTabSelect = i;

        InitWarning();

        if (m_bPotenPage == false)
            SetPoten();
    }

    /* 탭 바꾸기 */
    public void TabChange(int index)
    {
        // Highlights tab index, clears the warning widgets and runs that tab's setup. An index
        // outside m_TabButton throws before any setup runs.
        if (m_bPage)
        {
            if (m_nTabSelect == index)
                return;

            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        }

        // Only tabs 0 to 2 are stored in Card_Utill.m_nSelectPlayerTab; other tabs leave the
        // earlier value in place.
        if (index >= 0 && index < 3)
            m_Card_Utill.m_nSelectPlayerTab = index;

        int i = index;
        for (int n = 0; n < m_TabButton.Length; n++)
        {
            m_TabButton[n].spriteName = string.Format("common_tab_btn_1");
            m_TabPanel[n].SetActive(false);
        }

        m_TabButton[i].spriteName = string.Format("common_tab_btn_2");
        m_TabPanel[i].SetActive(true);
        m_nTabSelect = i;


        InitWarning();

        switch (m_nTabSelect)
        {
            case (int)CM_TAB.LEVEL: // 레벨업
                m_LvGradeButtonText.text = m_BpText.GetStringWithKey("CardEnchantPopup_label95", new object[0]);
                // Rebuilds the level view, then calls clickButton_CheckOut again for every
                // material slot that holds a card.
                SetLevelUp(m_bLvPage);

                for (int i2 = 0; i2 < m_LvCard_BG.Length; i2++)
                {
                    if (!m_LvCard_BG[i2].name.Equals("-1"))
                    {
                        if (m_LvCard[i2] != null)
                        {
                            clickButton_CheckOut(m_LvCard_BG[i2]);
                        }
                    }
                }
                /* 선수 강화*/
                if (m_MenuDirector.m_bTutorial == false)
                {
                    // Random.Range with int arguments leaves out the upper bound, so 0, 1 and 2
                    // each pick one of the three cheer clips.
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 0:
                            Sound_Control.GetInstance().Play_Cheer(2503);
                            break;
                        case 1:
                            Sound_Control.GetInstance().Play_Cheer(2504);
                            break;
                        case 2:
                            Sound_Control.GetInstance().Play_Cheer(2505);
                            break;
                    }
                }
                break;
            case (int)CM_TAB.GRADE: // 그레이드 업
                m_LvGradeButtonText.text = m_BpText.GetStringWithKey("CardEnchantPopup_label96", new object[0]);

                /* 선수 진화*/
                if (m_MenuDirector.m_bTutorial == false)
                {
                    Sound_Control.GetInstance().Play_Cheer(2506);
                }

                // The list is sized only on the first visit, from the batter's grade for
                // CM_TYPE.BAT and from the pitcher's grade otherwise; later visits keep the array
                // and the cards in it.
                if (m_NewGradeCard == null && m_Card_Utill.m_stEnchantData.nType != 2)
                {
                    // 해당 선수 그레이드 장수만큼 목록를 만듬
                    if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
                        m_NewGradeCard = new GameObject[m_Card_Utill.Get_MatCnt(m_Card_Utill.m_stEnchantData.batter.grade)];
                    else
                        m_NewGradeCard = new GameObject[m_Card_Utill.Get_MatCnt(m_Card_Utill.m_stEnchantData.pitcher.grade)];
                }

                SetNewGrade();

                for (int i2 = 0; i2 < m_NewGradeCard_BG.Length; i2++)
                {
                    if (!m_NewGradeCard_BG[i2].name.Equals("-1"))
                    {
                        if (m_NewGradeCard[i2] != null)
                        {
                            clickButton_CheckOut(m_NewGradeCard_BG[i2]);
                        }
                    }
                }
                break;
            case (int)CM_TAB.GRADE2: // 그레이드 n업
                m_LvGradeButtonText.text = m_BpText.GetStringWithKey("CardEnchantPopup_label97", new object[0]);
                // Same one-time sizing as the GRADE tab, kept in m_GradeCard.
                if (m_GradeCard == null && m_Card_Utill.m_stEnchantData.nType != 2)
                {
                    // 해당 선수 그레이드 장수만큼 목록를 만듬
                    if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
                        m_GradeCard = new GameObject[m_Card_Utill.Get_MatCnt(m_Card_Utill.m_stEnchantData.batter.grade)];
                    else
                        m_GradeCard = new GameObject[m_Card_Utill.Get_MatCnt(m_Card_Utill.m_stEnchantData.pitcher.grade)];

                }

                SetGrade();

                for (int i2 = 0; i2 < m_GradeCard_BG.Length; i2++)
                {
                    if (!m_GradeCard_BG[i2].name.Equals("-1"))
                    {
                        if (m_GradeCard[i2] != null)
                        {
                            clickButton_CheckOut(m_GradeCard_BG[i2]);
                        }
                    }
                }
                break;
            case (int)CM_TAB.POTENTIAL:
                /* 치어시스템 */
                if (m_MenuDirector.m_bTutorial == false)
                {
                    Sound_Control.GetInstance().Play_Cheer(2507);
                }
                SetPoten();
                break;
            // The normal, record and equipment tabs each hand their setup to their own
            // initializer.
            case (int)CM_TAB.NORMAL:
                SetNormal(false);
                break;
            case (int)CM_TAB.RECORD:
                InitRecordTab();
                break;
            case (int)CM_TAB.EQUIP:
                InitEquipData();
                break;
        }
    }

    public void TabChange(GameObject _Button)
    {
        // The button's name must parse as a tab index; for example, a button named "3" opens tab
        // 3.
        TabChange(int.Parse(_Button.name));
    }

    #region 레벨업 : 값 세팅

    public void InitLevelUpScroll(bool bStart = false)
    {
        // The row template loads only once, on the first call.
        if (m_ScrollView[0].TemplatePrefab == null)
            m_ScrollView[0].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/PlayerCardItem");

        // Rows are padded with empty cards up to seven, e.g. 4 owned cards give 3 empty rows and 7
        // rows in all; 9 owned cards give 9 rows and no padding.
        int nCount = m_TeamData.m_HaveList3.Count;
        int nEmpty = 0;

        if (nCount < 7)
            nEmpty = 7 - nCount;

        int nSlot = 0;
        int nIndex = 0;
        int nType = 0;

        // The scroll panel sits one depth above this popup's panel.
        m_ScrollView[0].panel.depth = GetComponent<UIPanel>().depth + 1;

        // The callback runs for each row as it is filled. nSlot, nIndex and nType are shared
        // across calls, so the slot index carries on from one row to the next.
        m_ScrollView[0].Init(nCount + nEmpty, (UIListItem item, int index) =>
        {
            PlayerCardItem scr = item.Target.GetComponent<PlayerCardItem>();
            scr.transform.localScale = Vector3.one;
            scr.name = index.ToString();
            scr.GetComponent<UIButtonMessage>().target = this.gameObject;

            // Rows past the owned count draw an empty card but still advance nSlot.
            if (index >= nCount)
            {
                scr.DrawEmptyCard();
                nSlot++;
                // With fewer than six owned cards, nSlot wraps to 0 on reaching nCount; e.g. with
                // 3 cards it goes 0, 1, 2, 0. With six or more it wraps after 6, which keeps it
                // inside m_LvMainCard's seven entries.
                if (nCount < 6)
                {
                    if (nSlot >= nCount)
                        nSlot = 0;
                }
                else
                {
                    if (nSlot > 6)
                        nSlot = 0;
                }

                return;
            }

            nIndex = m_TeamData.m_HaveList3[index].nIndex;
            nType = m_TeamData.m_HaveList3[index].nType;


            // With bStart true the existing row is redrawn through UpdateDrawCard; SetLevelUp
            // calls this with the default false, which uses InitDrawCard.
            if (bStart == true)
            {
                scr.UpdateDrawCard(nType, index, nIndex, 0, m_TeamData.m_HaveList3[index].pHave, this.gameObject);
                m_LvMainCard[nSlot] = scr;
            }
            else
            {
                scr.InitDrawCard(nType, index, nIndex, 0, m_TeamData.m_HaveList3[index].pHave, this.gameObject);
                m_LvMainCard[nSlot] = scr;
            }

            nSlot++;

            if (nCount < 6)
            {
                if (nSlot >= nCount)
                    nSlot = 0;
            }
            else
            {
                if (nSlot > 6)
                    nSlot = 0;
            }
        }, 1f);

        bStart = true;
    }

    private void SetLevelUp(bool Check = true)
    {
        int level = 0;
        // If nType is neither BAT nor PIT, level stays 0 and the cap stays 10.
        int maxLevel = 10;
        int count = 0;
        m_HavingCnt[0].text = string.Format("({0})", m_TeamData.m_HaveList3.Count);

        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            Data_Base.BatterInfo batter = m_Card_Utill.m_stEnchantData.batter;

            if (m_MainCard[0] == null)
            {
                m_MainCard[0] = m_DrawPlayerCard.DrawBatterCard(batter, m_MainCard_BG[0].transform, null, 0, true, false, -1, false, true);
                // For a batter the scroll panel sits one above this panel, and m_LvCardChange[0]
                // sits one above the scroll.
                m_ScrollView[0].panel.depth = GetComponent<UIPanel>().depth + 1;
                m_LvCardChange[0].depth = m_ScrollView[0].panel .depth + 1;
                m_LvCardChange[1].depth = m_ScrollView[0].panel.depth;
                m_LvCardChange[2].depth = m_ScrollView[0].panel.depth;

                Check = m_bLvPage = true;
            }
            else
                m_MainCard[0] = m_DrawPlayerCard.DrawBatterCard(batter, m_MainCard_BG[0].transform, m_MainCard[0], 0, true, false, -1, false, true);

            level = Util.Utility.G_GetInt(batter.g_level);
            maxLevel = batter.maxLevel;

            m_LvText[5].text = m_BpText.GetStringWithKey("palyerlevelup_text1", new object[] { batter.maxLevel });
        }
        else if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
        {
            Data_Base.PitcherInfo pitcher = m_Card_Utill.m_stEnchantData.pitcher;

            if (m_MainCard[0] == null)
            {
                m_MainCard[0] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_MainCard_BG[0].transform, null, 0, true, false, -1, false, true);
                // For a pitcher the scroll panel takes this panel's own depth, and the
                // m_LvCardChange panels follow the same rule as for a batter.
                m_ScrollView[0].panel.depth = GetComponent<UIPanel>().depth;
                m_LvCardChange[0].depth = m_ScrollView[0].panel.depth + 1;
                m_LvCardChange[1].depth = m_ScrollView[0].panel.depth;
                m_LvCardChange[2].depth = m_ScrollView[0].panel.depth;

                Check = m_bLvPage = true;
            }
            else
                m_MainCard[0] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_MainCard_BG[0].transform, m_MainCard[0], 0, true, false, -1, false, true);

            level = Util.Utility.G_GetInt(pitcher.g_level);
            maxLevel = pitcher.maxLevel;

            m_LvText[5].text = m_BpText.GetStringWithKey("palyerlevelup_text1", new object[] { pitcher.maxLevel });
        }

        count = m_TeamData.m_HaveList3.Count;
        m_LvGradePrice.text = "0";
        InitWarning();

        // The price reset, the warning reset and SetExp run before the branch below decides what
        // is shown.
        SetExp();

        m_warningText[0].gameObject.SetActive(false);
        m_warningText[1].gameObject.SetActive(false);

        // No owned cards is checked before the level cap, so a maxed card with no cards shows the
        // no-material text (index 1), not the max-level text.
        if (count <= 0)
        {/* 강화 할 수가 없으면 */
            m_warningBox.SetActive(true);
            m_PopupList.gameObject.SetActive(false);
            m_ScrollView[0].gameObject.SetActive(false);
            m_warningText[1].gameObject.SetActive(true);
            m_LvGradeButton[1].SetActive(false);
        }
        else if (level >= maxLevel)
        {/* 이미 레벨이 만렙일때 */
            m_ScrollView[0].gameObject.SetActive(false);
            m_PopupList.gameObject.SetActive(false);
            m_warningBox.SetActive(true);
            m_warningText[0].gameObject.SetActive(true);
            m_LvGradeButton[1].SetActive(false);
            m_warningText[0].text = m_BpText.GetStringWithKey("Jp_text71", new object[0]);
        }
        else
        {/* 배경색이 없는 하단 스크롤바 세팅(레벨업 리스트) */
            m_PopupList.gameObject.SetActive(true);

            // The scroll is rebuilt only when Check is true; otherwise the rows already drawn stay
            // as they are.
            if (Check == true)
            {
                InitLevelUpScroll();
            }
        }
    }

    /* 경고창 초기화 */
    private void InitWarning()
    {
        // Hides the warning box, the sort list, both action buttons and both masks; each tab setup
        // then shows only what it needs.
        m_warningBox.SetActive(false);
        m_PopupList.gameObject.SetActive(false);
        m_LvGradeButton[0].SetActive(false);
        m_LvGradeButton[1].SetActive(false);
        m_LvGradeButtonMask[0].SetActive(false);
        m_LvGradeButtonMask[1].SetActive(false);
    }
    #endregion

    public void LevelUpReflashed()
    {
        // Destroys the chosen material cards at once, so that the scroll rebuild below does not
        // find them later in the same frame.
        for (int i = 0; i < m_LvCard.Length; i++)
        {
            if (m_LvCard[i] != null)
                DestroyImmediate(m_LvCard[i]);
        }

        for (int i = 0; i < m_LvCard_BG.Length; i++)
        {
            // A name of "-1" marks each slot as empty for the check-out loops in TabChange.
            m_LvCard_BG[i].name = (-1).ToString();
        }

        // The material list is made again from the owned cards, the used materials gone.
        m_TeamData.Init3();
        // Check is true here, so the scroll is always rebuilt from the new list.
        SetLevelUp(true);

        if (m_bMatChange == true)
            MatChangeBtn();

        // Sets the popup back to the parent's origin after the rebuild.
        gameObject.transform.localPosition = Vector3.zero;
    }
}
