/*
 * Runs the card-combine screen. Owned batter, pitcher and staff/cheer cards appear in three
 * recycling scroll lists. Tapping a card copies it into one of ten combine slots held in the
 * Net_Data singleton's m_stMixCardInfo, and every change reruns CheckGetCardGrade to light the
 * result grades the current mix can reach. Two optional items can be bound: the index-10 item in
 * Net_Data.m_MixItemSerial1 and one grade item in m_MixItemSerial2. Pressing combine runs a fixed
 * chain of confirmation popups whose callbacks continue the chain, and GAME_PLAYERCOMPOSE is
 * requested only when a path reaches its last step.
 */
using UnityEngine;
using UIManager;
using Network_Web;
using Data_Base;
using Util;

/// <summary>
/// Most of the state this page works on lives in singletons (Net_Data, TeamData, UserInfo), not in
/// its own fields. Values written there, such as the slot array and the two item serials, stay
/// after this component is disabled.
/// </summary>
public class CardMixPage : MonoBehaviour
{
    /// <summary>
    /// Root that CallBackMixVisible places at the origin or at an x offset of 1000, depending on
    /// m_bVisibleEnable.
    /// </summary>
    public GameObject m_parOBJ;
    public UIDraggablePanel2 m_BatterDraggable;
    public UIDraggablePanel2 m_PitcherDraggable = null;
    public UIDraggablePanel2 m_StaffDraggable = null;
    /// <summary>
    /// Two panels, one for each half of the ten combine slots. CallBackChangeBtn swaps their depth
    /// and position.
    /// </summary>
    public UIPanel[] m_MixCardPanel;
    /// <summary>
    /// Anchors for the cards drawn into combine slots. The index matches the slot index in
    /// m_stMixCardInfo.
    /// </summary>
    public GameObject[] m_CardList_0;
    public UILabel m_HaveCntText;
    public GameObject m_AutoText;
    /// <summary>
    /// Shown while fewer than three slots are filled and hidden at three or more. Three is also the
    /// minimum CallBackCardMix needs before it will combine.
    /// </summary>
    public GameObject m_RewardText;
    /// <summary>
    /// Indexed by mSelectTab. Each tab handler turns the old entry off before it changes mSelectTab
    /// and turns the new one on.
    /// </summary>
    public GameObject[] m_TabBtnAnim;
    /// <summary>
    /// Effects paired with m_GetGrade by index. CheckGetCardGrade switches both on or off together.
    /// </summary>
    public GameObject[] m_UIfx_BaseButton;

    /// <summary>
    /// Position 0–3 of the grade item that Checking_UseItem last offered, or -1 for none.
    /// CardMixEvnet copies it into m_nItemSelect before binding.
    /// </summary>
    int m_nChecking_Item_serial = -1;

    /// <summary>
    /// Ring of the last ten batter rows handed to the list callback, indexed by m_nIndex.
    /// m_BatterList holds the matching drawn row objects. clickButton_Card2 searches this ring to
    /// clear a row highlight.
    /// </summary>
    private BatterInfo[] m_BatterInfo = new BatterInfo[10];
    private GameObject[] m_BatterList = new GameObject[10];
    /// <summary>
    /// Shared loop counter used by several methods and by the list callbacks. Its value carries no
    /// meaning from one call to the next.
    /// </summary>
    private int i;

    private PitcherInfo[] m_PitcherInfo = new PitcherInfo[10];
    private GameObject[] m_PitcherList = new GameObject[10];

    /// <summary>
    /// Staff and cheer rows share m_StaffList. A row's data is written to m_StaffInfo or to
    /// m_CheerInfo at the same ring index, depending on the row's kind.
    /// </summary>
    private StaffInfo[] m_StaffInfo = new StaffInfo[10];
    private CheerInfo[] m_CheerInfo = new CheerInfo[10];
    private GameObject[] m_StaffList = new GameObject[10];

    public GameObject pSlotPrefabs;

	public UISprite m_BatterButton;
    public UILabel m_BatterNum;
	public GameObject m_BatterSlot;
	public GameObject m_BatterGrid;
    /// <summary>
    /// Owned batter count taken at the last list build. It sizes the list and feeds the count
    /// label.
    /// </summary>
    private int m_nBHavingNum;

	public UISprite m_PitcherButton;
    public UILabel m_PitcherNum;
	public GameObject m_PitcherSlot;
	public GameObject m_PitcherGrid;
    private int m_nPHavingNum;

	public UISprite m_StaffButton;
    public UILabel m_StaffNum;
	public GameObject m_StaffSlot;
	public GameObject m_StaffGrid;
    private int m_nSHavingNum;

    /// <summary>
    /// Six result-grade markers, indexed like CheckGetCardGrade's grade buckets (0 BRONZE up to 5
    /// ELITE).
    /// </summary>
    public GameObject[] m_GetGrade;



    /// <summary>
    /// Sort menu that Set_MixPage fills with six labels and SelectSortType reads back.
    /// </summary>
    public UIPopupList m_UIPopupList = null;

    /// <summary>
    /// 0 is batter, 1 pitcher, 2 staff and cheer. It chooses the list used for taps, auto add, and
    /// which slot root stays visible.
    /// </summary>
    public int mSelectTab = 0;
    /// <summary>
    /// Index 0–5 into the sort labels and into setSortPlayer's cases.
    /// </summary>
    private int mSelectSortType = 0;

    /// <summary>
    /// False while slots 0–4 are in view, true for slots 5–9. Every CallBackChangeBtn call flips
    /// it, and the tap handlers call it whenever the changed slot lies in the other half.
    /// </summary>
    bool m_bMixPanel = false;

    /// <summary>
    /// Grade flags that CallBackCardMix sets from the cards in the slots. Checking_UseItem and
    /// Checking_Not_UseItem read them later, including from popup callbacks, so they hold the
    /// result of the most recent press.
    /// </summary>
    bool m_bRare = false;
    bool m_bElite = false;
    bool m_bLegend = false;
    bool m_bPlatinum = false;
    /// <summary>
    /// True when item index 10 is owned with a positive count; set by CallBackCardMix.
    /// </summary>
    bool m_bLucky = false;

    /// <summary>
    /// Ring index for the batter list callback. It wraps from 9 back to 0.
    /// </summary>
    int m_nIndex = 0;
    /// <summary>
    /// False while a list's Init runs, so its callbacks draw fresh rows, and true afterwards so
    /// later callbacks reuse row objects. OnEnable also reads it as the sign that the page has been
    /// built.
    /// </summary>
    public bool m_bStart = false;
    /// <summary>
    /// False until the first cardScrollReflash. It gates the batter-tab and sort sounds and the
    /// batter rebuild inside cardScrollReflash.
    /// </summary>
    bool m_bPage = false;
    UISprite m_prevCover;

    /// <summary>
    /// Scale applied to every list row, blank or real.
    /// </summary>
    Vector3 srcScale = new Vector3(0.95f, 0.95f, 0.95f);

    public UIScrollBar m_BatterScrollBar = null;

    public UIScrollBar m_PitcherScrollBar = null;
    /// <summary>
    /// Ring index for the pitcher list callback, wrapping like m_nIndex.
    /// </summary>
    private int m_nIndex_PI = 0;
    /// <summary>
    /// Scroll bar of the grade-item box. ItemBox_Info moves it to 0 or 1.
    /// </summary>
    public UIScrollBar m_ItemBox1_Bar = null;

    public UIScrollBar m_StaffScrollBar = null;
    /// <summary>
    /// Ring index for the staff list callback, wrapping like m_nIndex.
    /// </summary>
    private int m_nIndex_SI = 0;

    /// <summary>
    /// [0] is the item-10 box and [1] the grade-item box.
    /// </summary>
    public GameObject[] m_ItemBox;
    public UILabel[] m_Item_0_Count;
    public UILabel[] m_Item_1_Count;
    public GameObject m_Item_0_Cover;
    /// <summary>
    /// One cover per grade item position 0–3, which map to items 9, 30, 29 and 28. The active cover
    /// marks the current choice.
    /// </summary>
    public GameObject[] m_Item_1_Cover;
    /// <summary>
    /// Displays of the bound items: [0] for item 10, [1] for the grade item.
    /// </summary>
    public GameObject[] m_Item_OBJ;
    public UITexture[] m_ItemTexture;
    public UISprite[] m_Item_BG;
    public UILabel[] m_Item_Name;
    public UILabel[] m_Item_TotalCnt;
    public UILabel[] m_Item_Box_1_Info;
    /// <summary>
    /// Item-10 stock as last read by SetItemBox or ItemBuyReflashed. ItemBox_0_Select ignores taps
    /// when it is zero.
    /// </summary>
    private int m_Item_0_nCnt;
    /// <summary>
    /// Grade item position being chosen, 0–3, or -1 for none. It only becomes a binding once
    /// ItemBox_1_Yes runs.
    /// </summary>
    private int m_nItemSelect;
    /// <summary>
    /// Position confirmed by the last ItemBox_1_Yes. ItemBox_1_No rolls m_nItemSelect back to it.
    /// </summary>
    private int m_nItemCheck;
    /// <summary>
    /// Pending serial in the item-10 box, or -1. ItemBox_0_Select toggles it and ItemBox_0_Yes
    /// turns it into a binding.
    /// </summary>
    private long m_item_0_selete = -1;
    /// <summary>
    /// Grade item stock. [1] to [4] hold items 9, 30, 29 and 28, which selection positions 0–3
    /// reach as position + 1, and [0] holds their sum. [5] is not written.
    /// </summary>
    private int[] m_Item_1_nCnt = new int[6];

    /// <summary>
    /// Each flag is set once its tab's list has been built. Only built tabs are rebuilt on
    /// cardScrollReflash's normal path, and m_bBatterTab also gates setSortPlayer's refresh.
    /// </summary>
    private bool m_bBatterTab = false;
    private bool m_bPitcherTab = false;
    private bool m_bStaffTab = false;

    /// <summary>
    /// Picker whose Save and Lucky selections CallBackSelectOK copies into the two item serials.
    /// </summary>
    public CardMixItemBox m_SelectItemBox;
    public GameObject[] m_ItemCard;
    public UISprite[] m_ItemBackGround;
    public UILabel[] m_ItemName;
    public UILabel[] m_ItemCount;
    /// <summary>
    /// Chooses where CallBackMixVisible places m_parOBJ.
    /// </summary>
    public bool m_bVisibleEnable;


    private static CardMixPage pInstance = null;
    /// <summary>
    /// Finds the component on the scene object named 0.Script the first time it is asked for.
    /// Set_MixPage also assigns the reference and OnDestroy clears it, so after a destroy the next
    /// call looks the component up again.
    /// </summary>
    public static CardMixPage GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = GameObject.Find("0.Script").GetComponent<CardMixPage>();
        }
        return pInstance;
    }

    /// <summary>
    /// On the first enable the lists are not built yet, so nothing is refreshed. Once m_bStart is
    /// set, each re-enable re-reads item stock through SetItemBox.
    /// </summary>
    private void OnEnable()
    {
        if ( m_bStart )
            SetItemBox();
    }

    /// <summary>
    /// Drops the static reference so GetInstance does not hand out a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        if (pInstance != null)
        {
            pInstance = null;
        }
    }

    /// <summary>
    /// Builds the page through Set_MixPage, then checks whether a grade-up retry is pending.
    /// </summary>
    void Start()
    {

        Set_MixPage();

        // A pending retry in Card_Utill's enchant data takes over the screen. When the batter or
        // pitcher retry array exists and a first entry is set, the indicator is hidden and the
        // retry popup opens.
        if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat != null)
        {
            Indicator.GetInstance().setMainVisible(false);
            if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[0] != null)
            {
                Util.PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
            }
            else if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[0] != null)
            {
                Util.PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
            }
        }

        else if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit != null)
        {
            Indicator.GetInstance().setMainVisible(false);
            if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[0] != null)
            {
                Util.PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
            }
            else if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[0] != null)
            {
                Util.PopupBox.GetInstance().SetGradeUpRetryBox();
                return;
            }
        }

    }

    /// <summary>
    /// Resets the page to its entry state. It clears the combine slots and both item bindings,
    /// recounts owned cards, builds the batter list through CallBackBatterBtn and fills the sort
    /// menu. Start calls it once.
    /// </summary>
    public void Set_MixPage()
    {
        // The label is looked up under the parent object, not under this one. If it is missing,
        // the text is skipped.
        UILabel _UIForceText = ObjectTools.findChild<UILabel>(this.gameObject.transform.parent.gameObject, "Usetextlabel");
        if (_UIForceText != null)
            _UIForceText.text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text6_2");

        // No grade-item suggestion is pending on entry.
        m_nChecking_Item_serial = -1;

        Network_Web.Net_Data.GetInstance().m_bCard_Change_Flag = false; // 카드 탈착 판단.

        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
        // The top frame is initialised before any list is drawn.
        Frame_Top.GetInstance().InitFrameTop(12);

        CB_Util.GetInstance().LabelManegement(this.gameObject, "CardMixPage_label0", 34);

        // pInstance is assigned here as well, so GetInstance returns this component without the
        // scene lookup.
        pInstance = this;

        mSelectTab = 0;
        mSelectSortType = 0;
        m_nIndex = 0;

        m_bMixPanel = false;

        // Array.Clear runs whenever the array exists, so the null test below only allocates on
        // first use; otherwise each entry also gets its own Clear(). Later loops index entries 0–9
        // directly, so the array needs at least ten entries.
        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo != null)
        {
            System.Array.Clear(Network_Web.Net_Data.GetInstance().m_stMixCardInfo, 0, Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length);
        }

        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo == null)
        {
            Network_Web.Net_Data.GetInstance().m_stMixCardInfo = new Network_Web.Net_Data.stMIX_DATA[10]; // 믹스 최대 개수는 10개.
        }
        else
        {
            for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++i)
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].Clear(); // 초기화.
        }

        // Grade markers start hidden, and CheckGetCardGrade shows them again once slots are
        // filled. m_GetGrade needs six entries here.
        for (int i = 0; i < 6; ++i)
            m_GetGrade[i].SetActive(false);

        // TeamData is re-initialised before m_HaveList is read. The three counts are for batters,
        // pitchers, and staff plus cheer.
        TeamData.GetInstance().Init(true);

        m_BatterNum.text = string.Format("({0})", TeamData.GetInstance().m_HaveList[0].Count);
        m_PitcherNum.text = string.Format("({0})", TeamData.GetInstance().m_HaveList[1].Count);
        m_StaffNum.text = string.Format("({0})", TeamData.GetInstance().m_HaveList[2].Count);

        // Both item bindings start empty. m_nItemSelect is set to -1 before SetItemBox, so its
        // lookup m_Item_1_nCnt[m_nItemSelect + 1] reads slot 0, the grade-item total.
        Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = -1;
        Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = -1;
        m_nItemSelect = -1;
        this.SetItemBox();

        // The reward text starts greyed.
        m_RewardText.GetComponent<UISprite>().GrayScale(true);

        if (TeamData.GetInstance().m_HaveList[0].Count <= 0)
            m_RewardText.SetActive(true);
        else
            m_RewardText.SetActive(true);

        // Builds the batter list on first entry. m_bPage is still false here, so the tab sound
        // does not play.
        CallBackBatterBtn();

        Indicator.GetInstance().setMainVisible(false);

        // Three batters is the same minimum CallBackCardMix needs before it will combine.
        if (TeamData.GetInstance().m_HaveList[0].Count >= 3)
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.POPUP_MIX);

        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;



        // The sort menu gets the six localized labels in the order that SelectSortType maps back
        // to indexes 0–5 for setSortPlayer.
        if (m_UIPopupList != null)
        {
            m_UIPopupList.Clear();
            string[] sortText = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 6);
            for (int i = 0; i < 6; ++i)
                m_UIPopupList.AddItem(sortText[i]);
            m_UIPopupList.value = BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text47_1");
        }


    }

    void OnDisable()
    {

    }

    void Update()
    {

    }

    void InitBatterPage()
    {
    }


    /// <summary>
    /// Rebuilds the batter list from TeamData.m_HaveList[0]. Row data goes into the ten-entry rings
    /// m_BatterInfo/m_BatterList through m_nIndex, which wraps from 9 to 0. The rings follow the
    /// order of callback calls, not list indexes.
    /// </summary>
    public void InitBatterScroll()
    {
        m_nBHavingNum = TeamData.GetInstance().m_HaveList[0].Count;
        m_bStart = false;
        m_nIndex = 0;
        int nDrawHaveNum = 0;

        // The list shows at least nine rows. With 4 batters, nDrawHaveNum is 5 and Init gets 9
        // rows, 5 of them blank; with 12 batters it gets 12 rows and no blanks.
        if (m_nBHavingNum < 9)
            nDrawHaveNum = 9 - m_nBHavingNum;


        // The rings are nulled so that rows from the previous build cannot match a serial in
        // clickButton_Card2.
        for (int i = 0; i < m_BatterList.Length; ++i)
        {
            m_BatterList[i] = null;
            m_BatterInfo[i] = null;
        }

        // The callback receives a row and its index into m_HaveList[0]. The row is renamed to that
        // index, which clickButton_Card later parses back with int.Parse.
        m_BatterDraggable.Init(m_nBHavingNum + nDrawHaveNum, (item, index) =>
        {
            var scr = item.Target;
            scr.transform.name = index.ToString();
            // Only real rows, whose index is below the owned count, load card data. Blank padding
            // rows leave the ring entry untouched but still advance the ring.
            if (m_nBHavingNum > index)
            {
				m_BatterInfo[m_nIndex] = PlayerData.GetInstance().GetBatterByIndex(TeamData.GetInstance().m_HaveList[0][index].nIndex, TeamData.GetInstance().m_HaveList[0][index].pHave);
                m_BatterInfo[m_nIndex].setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
            }

            // While m_bStart is false (during this method's Init), each row gets a freshly drawn
            // card and its click target. Once m_bStart is true, the card is redrawn onto the
            // existing row object scr, and the returned object replaces scr.
            if (m_bStart)
            {
                if (m_nBHavingNum > index)
                {
                    int nChecking = 0;
                    // nChecking becomes 2 when this card's serial is already in a filled combine
                    // slot. It is passed to the draw call so the row is drawn in that state. The
                    // loop uses the shared field i.
                    for (i = 0; i < 10; ++i)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                        {
                            if (m_BatterInfo[m_nIndex].serial_idx == Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx)
                                nChecking = 2;
                        }
                    }

                    m_BatterList[m_nIndex] = scr = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_BatterInfo[m_nIndex], scr.transform, scr, nChecking);
                }
                else
                {
                    // Blank rows get their target cleared. Only real rows are pointed at this
                    // component.
                    scr.GetComponent<UIButtonMessage>().target = null;
                }
            }
            else
            {
                if (m_nBHavingNum > index)
                {
                    int nChecking = 0;
                    for (i = 0; i < 10; ++i)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                        {
                            // Same slot check as the reuse branch, with a null guard on the ring
                            // entry and an early break on the first match.
                            if (m_BatterInfo[m_nIndex] != null && m_BatterInfo[m_nIndex].serial_idx == Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx)
                            {
                                nChecking = 2;
                                break;
                            }
                        }
                    }

                    // Real rows send their taps to this component.
                    scr.GetComponent<UIButtonMessage>().target = this.gameObject;
                    m_BatterList[m_nIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_BatterInfo[m_nIndex], scr.transform, null, nChecking);
                }
                else
                {
                    scr.GetComponent<UIButtonMessage>().target = null;
                }
            }
            scr.transform.localScale = srcScale;

            // One ring step per callback. After entry 9, the next callback overwrites entry 0.
            m_nIndex++;
            if (m_nIndex > 9)
                m_nIndex = 0;
        }, 1f);

        // Callbacks made after this point take the reuse branch.
        m_bStart = true;
    }

    void InitPitcherPage()
    {
    }

    /// <summary>
    /// Same scheme as InitBatterScroll for TeamData.m_HaveList[1], using
    /// m_PitcherInfo/m_PitcherList and the ring index m_nIndex_PI.
    /// </summary>
    public void InitPitcherScroll()
    {
        m_nPHavingNum = TeamData.GetInstance().m_HaveList[1].Count;
        m_bStart = false;
        m_nIndex_PI = 0;
        int nDrawHaveNum = 0;

        if (m_nPHavingNum < 9)
            nDrawHaveNum = 9 - m_nPHavingNum;


        for (int i = 0; i < m_PitcherList.Length; ++i)
        {
            m_PitcherList[i] = null;
            m_PitcherInfo[i] = null;
        }

        m_PitcherDraggable.Init(m_nPHavingNum + nDrawHaveNum, (item, index) =>
        {
            var scr = item.Target;
            scr.transform.name = index.ToString();
            if (m_nPHavingNum > index)
            {
				m_PitcherInfo[m_nIndex_PI] = PlayerData.GetInstance().GetPitcherByIndex(TeamData.GetInstance().m_HaveList[1][index].nIndex, TeamData.GetInstance().m_HaveList[1][index].pHave);
                m_PitcherInfo[m_nIndex_PI].setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
            }
            scr.transform.localScale = srcScale;

            if (m_bStart)
            {
                if (m_nPHavingNum > index)
                {
                    int nChecking = 0;
                    for (i = 0; i < 10; ++i)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                        {
                            if (m_PitcherInfo[m_nIndex_PI].serial_idx == Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx)
                                nChecking = 2;
                        }
                    }

                    m_PitcherList[m_nIndex_PI] = scr = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(m_PitcherInfo[m_nIndex_PI], scr.transform, scr, nChecking);
                }
                else
                {
                    scr.GetComponent<UIButtonMessage>().target = null;
                }
            }
            else
            {
                if (m_nPHavingNum > index)
                {
                    int nChecking = 0;
                    for (i = 0; i < 10; ++i)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                        {
                            if (m_PitcherInfo[m_nIndex_PI] != null && m_PitcherInfo[m_nIndex_PI].serial_idx == Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx)
                                nChecking = 2;
                        }
                    }

                    scr.GetComponent<UIButtonMessage>().target = this.gameObject;
                    m_PitcherList[m_nIndex_PI] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(m_PitcherInfo[m_nIndex_PI], scr.transform, null, nChecking);
                }
                else
                {
                    scr.GetComponent<UIButtonMessage>().target = null;
                }
            }
            scr.transform.localScale = srcScale;

            m_nIndex_PI++;
            if (m_nIndex_PI > 9)
                m_nIndex_PI = 0;
        },
        1f);

        m_bStart = true;

        // With fewer than five pitchers, the panel is told to disable dragging when all rows fit.
        // From five on, dragging stays enabled.
        if (TeamData.GetInstance().m_HaveList[1].Count < 5)
            m_PitcherDraggable.disableDragIfFits = true;
        else
            m_PitcherDraggable.disableDragIfFits = false;
    }
    void InitStaffPage()
    {
    }



    /// <summary>
    /// Same scheme for TeamData.m_HaveList[2], which mixes staff and cheer cards. Each row writes
    /// either m_StaffInfo or m_CheerInfo at the shared ring index m_nIndex_SI, and m_StaffList
    /// holds the drawn row for both kinds.
    /// </summary>
    public void InitStaffScroll()
    {
        m_nIndex_SI = 0;
        m_nSHavingNum = TeamData.GetInstance().m_HaveList[2].Count;
        m_bStart = false;
        int nDrawHaveNum = 0;

        if (m_nSHavingNum < 9)
            nDrawHaveNum = 9 - m_nSHavingNum;


        for (int i = 0; i < m_StaffList.Length; ++i)
        {
            m_StaffList[i] = null;
            m_StaffInfo[i] = null;
            m_CheerInfo[i] = null;
        }

        m_StaffDraggable.Init(m_nSHavingNum + nDrawHaveNum, (item, index) =>
        {
            var scr = item.Target;
            scr.transform.name = index.ToString();
            if (m_nSHavingNum > index)
            {
                // Entries whose nIndex is below 800000 are loaded as staff through
                // GetStaffByIndex, and all others as cheer cards through GetCheerByIndex.
                // clickButton_Card, clickButton_Card2 and autoAddCard use the same split.
                if (TeamData.GetInstance().m_HaveList[2][index].nIndex < 800000)
                {
                    m_StaffInfo[m_nIndex_SI] = PlayerData.GetInstance().GetStaffByIndex(TeamData.GetInstance().m_HaveList[2][index].nIndex, TeamData.GetInstance().m_HaveList[2][index].pHave);
                    if (m_bStart)
                    {
                        int nChecking = 0;
                        for (i = 0; i < 10; ++i)
                        {
                            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                            {
                                if (m_StaffInfo[m_nIndex_SI].serial_idx == Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx)
                                    nChecking = 2;
                            }
                        }
                        m_StaffList[m_nIndex_SI] = scr = Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(m_StaffInfo[m_nIndex_SI], scr.transform, scr, nChecking);
                    }
                    else
                    {
                        int nChecking = 0;
                        for (i = 0; i < 10; ++i)
                        {
                            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                            {
                                if (m_StaffInfo[m_nIndex_SI] != null && m_StaffInfo[m_nIndex_SI].serial_idx == Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx)
                                    nChecking = 2;
                            }
                        }

                        scr.GetComponent<UIButtonMessage>().target = this.gameObject;
                        m_StaffList[m_nIndex_SI] = Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(m_StaffInfo[m_nIndex_SI], scr.transform, null, nChecking);
                    }
                }
                else
                {
                    m_CheerInfo[m_nIndex_SI] = PlayerData.GetInstance().GetCheerByIndex(TeamData.GetInstance().m_HaveList[2][index].nIndex, TeamData.GetInstance().m_HaveList[2][index].pHave);
                    if (m_bStart)
                    {
                        int nChecking = 0;
                        for (i = 0; i < 10; ++i)
                        {
                            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                            {
                                if (m_CheerInfo[m_nIndex_SI].serial_idx == Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx)
                                    nChecking = 2;
                            }
                        }
                        m_StaffList[m_nIndex_SI] = scr = Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(m_CheerInfo[m_nIndex_SI], scr.transform, scr, nChecking);
                    }
                    else
                    {
                        int nChecking = 0;
                        for (i = 0; i < 10; ++i)
                        {
                            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                            {
                                if (m_CheerInfo[m_nIndex_SI] != null && m_CheerInfo[m_nIndex_SI].serial_idx == Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx)
                                    nChecking = 2;
                            }
                        }

                        scr.GetComponent<UIButtonMessage>().target = this.gameObject;
                        m_StaffList[m_nIndex_SI] = Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(m_CheerInfo[m_nIndex_SI], scr.transform, null, nChecking);
                    }
                }
            }
            else
            {
                // Padding rows of this list lose their click target, as in the other lists.
                scr.GetComponent<UIButtonMessage>().target = null;
            }
            scr.transform.localScale = srcScale;

            m_nIndex_SI++;
            if (m_nIndex_SI > 9)
                m_nIndex_SI = 0;
        }, 1f);

        m_bStart = true;

        // Same drag rule as the pitcher list, counted over staff and cheer cards together.
        if (TeamData.GetInstance().m_HaveList[2].Count < 5)
            m_StaffDraggable.disableDragIfFits = true;
        else
            m_StaffDraggable.disableDragIfFits = false;
    }

    /// <summary>
    /// Shows the batter tab. It swaps the tab sprites, activates only the batter slot root, moves
    /// the tab animation, and builds the list on the first visit only. Later visits keep the list
    /// as built; cardScrollReflash is what rebuilds it.
    /// </summary>
    public void CallBackBatterBtn()
    {
        // m_bPage stays false until the first cardScrollReflash, so the call from Set_MixPage is
        // silent.
        if (m_bPage)
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

		m_BatterButton.spriteName = "common_tab_btn_2";
		m_PitcherButton.spriteName = "common_tab_btn_1";
		m_StaffButton.spriteName = "common_tab_btn_1";
		
		m_BatterSlot.SetActive (true);
		m_PitcherSlot.SetActive (false);
		m_StaffSlot.SetActive (false);

		// The old tab's animation is switched off through the previous mSelectTab before
		// mSelectTab changes.
		m_TabBtnAnim[mSelectTab].SetActive(false);
      	mSelectTab = 0;
        m_TabBtnAnim[mSelectTab].SetActive(true);

		// m_bBatterTab makes the build happen once. m_bStart is forced to false for the build, so
		// its callbacks draw fresh rows.
		if (!m_bBatterTab) {
				m_bStart = false;
				m_bBatterTab = true;
				InitBatterScroll ();
				m_bStart = true;
		}
        // The count shown is m_nBHavingNum as recorded at the last list build.
        m_HaveCntText.text = string.Format("({0})", m_nBHavingNum);
    }

    /// <summary>
    /// Pitcher counterpart of CallBackBatterBtn. Unlike it, the tab sound always plays.
    /// </summary>
    public void CallBackPitcherBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        m_BatterButton.spriteName = "common_tab_btn_1";
        m_PitcherButton.spriteName = "common_tab_btn_2";
        m_StaffButton.spriteName = "common_tab_btn_1";
        
        m_BatterSlot.SetActive (false);
        m_PitcherSlot.SetActive (true);
        m_StaffSlot.SetActive (false);

        m_TabBtnAnim[mSelectTab].SetActive(false);
        mSelectTab = 1;
        m_TabBtnAnim[mSelectTab].SetActive(true);
        if (!m_bPitcherTab)
        {
            m_bStart = false;
            m_bPitcherTab = true;
            InitPitcherScroll();
            m_bStart = true;
        }
        m_HaveCntText.text = string.Format("({0})", m_nPHavingNum);
    }

    /// <summary>
    /// Staff counterpart of CallBackBatterBtn. The count shown covers both staff and cheer cards.
    /// </summary>
    public void CallBackStaffBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        m_BatterButton.spriteName = "common_tab_btn_1";
        m_PitcherButton.spriteName = "common_tab_btn_1";
        m_StaffButton.spriteName = "common_tab_btn_2";
        
        m_BatterSlot.SetActive (false);
        m_PitcherSlot.SetActive (false);
        m_StaffSlot.SetActive (true);

        m_TabBtnAnim[mSelectTab].SetActive(false);
        mSelectTab = 2;
        m_TabBtnAnim[mSelectTab].SetActive(true);

        if (!m_bStaffTab)
        {
            m_bStart = false;
            m_bStaffTab = true;
            InitStaffScroll();
            m_bStart = true;
        }
        m_HaveCntText.text = string.Format("({0})", m_nSHavingNum);
    }

    /// <summary>
    /// Fills the combine slots from the current tab, then refreshes the reachable-grade markers.
    /// </summary>
    public void AutoAddButton()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
        autoAddCard();
        CheckGetCardGrade();


    }

    /// <summary>
    /// Starts a combine. It needs at least three filled slots, then runs its checks in a fixed
    /// order: high-grade cards, cards of level 2 or more, grade-item fit, the index-10 item, and
    /// equipped cards. Each check that opens a popup returns, and that popup's callback resumes the
    /// chain. The request goes out only when a path reaches its end.
    /// </summary>
    public void CallBackCardMix()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

        if (GetMixSlotCount() < 3)
            return;

        {
            // m_bMenu_Btn_Flag guards against double submits. It is set where the combine is sent
            // (here or in a warning's callback), so a warning's OK still answers, and reset in
            // Set_MixPage or when the equip warning is declined.
            if (Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag)
                return;

            int i = 0;

            // All grade flags are recomputed from scratch on each press.
            m_bRare = false;
            m_bPlatinum = false;

            m_bLegend = false;
            m_bElite = false;

            m_bLucky = false;

            // Each filled slot sets at most one flag, by its grade. Flags add up across slots, so
            // one SP card plus one RARE card set both m_bPlatinum and m_bRare.
            for (i = 0; i < 10; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade == (int)EnumList.eCARD_GRADE.SP)
                        m_bPlatinum = true;
                    else if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade == (int)EnumList.eCARD_GRADE.LEGEND)
                        m_bLegend = true;

                    else if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade == (int)EnumList.eCARD_GRADE.ELITE)
                        m_bElite = true;
                    else if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade == (int)EnumList.eCARD_GRADE.RARE)
                        m_bRare = true;
                }
            }



            // m_bLucky is true when the user's item slots hold item index 10 with a positive
            // count. It decides whether the index-10 prompt can appear later.
            for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot; ++i)
            {
                int itemIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
                if (itemIdx == 10)
                {
                    if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                        m_bLucky = true;
                }
            }

            // Any SP, LEGEND or ELITE card raises a caution popup. On confirm,
            // Checking_CardMixEvent resumes from the item checks, so the level check below is not
            // run on that path.
            if ((m_bPlatinum || m_bLegend) || m_bElite)
            {
                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text7"), "common2_icon_caution", string.Empty, Checking_CardMixEvent);
                return;
            }

            // A card of level 2 or more raises a different caution with the same continuation.
            for (i = 0; i < 10; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].level >= 2)
                    {
                        Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text73"), "common2_icon_caution", string.Empty, Checking_CardMixEvent);
                        return;
                    }
                }
            }

            // With a grade item bound, Checking_Not_UseItem warns when no card in the mix fits it.
            // With none bound, Checking_UseItem offers an owned item that does fit. A true result
            // means a popup is open and its callback carries on.
            if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 != -1)
            {
                if (Checking_Not_UseItem())
                {

                    return;
                }
            }
            else
            {
                if (Checking_UseItem())
                {

                    return;
                }
            }

            // If item index 10 is owned but not bound, a prompt offers it. CardMixEvnet2 then
            // sends the combine with or without it.
            if (m_bLucky)
            {
                if (Network_Web.Net_Data.GetInstance().m_MixItemSerial1 == -1)
                {
                    Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text80", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text74")), "common2_icon_caution", string.Empty, CardMixEvnet2, -1000, 0, false, true);
                    return;
                }
            }

            // The busy flag and indicator are set before the equip check. A declined equip warning
            // must clear the flag again, as WarningBox_Event does.
            Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
            Indicator.GetInstance().Active();
            Network_Web.Net_Data.GetInstance().m_bRoulette = false; // 메달 지급용!

            bool bEquip = false; // 장착된 카드가 있는지 확인.
            // m_bRoulette ends true when any filled slot holds a card whose grade value is greater
            // than SILVER's. The equip test reads all ten entries, filled or not.
            for (i = 0; i < 10; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade > (int)EnumList.eCARD_GRADE.SILVER)
                    {
                        Network_Web.Net_Data.GetInstance().m_bRoulette = true;
                    }
                }

                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].bEquip == true)
                    bEquip = true;
            }

            // Equipped cards bring up a final warning, and WarningBox_Event sends the request on
            // confirm.
            if (bEquip == true)
            {
                Util.PopupBox.GetInstance().SetPopupBox_TypeWarning(BpTextResourceManager.GetInstance().GetStringWithKey("WarningText"), BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Caution"), WarningBox_Event);
                return;
            }


            // PvPInviteImpossable_Start is called with STRENGTH just before the request goes out.
            Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.STRENGTH);
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
        }
    }

    /// <summary>
    /// Looks for an owned grade item that fits the cards in the slots. If one is found, it opens a
    /// popup offering that item with CardMixEvnet as the callback and returns true. Item 9 fits
    /// RARE, SP, LEGEND or ELITE cards; item 30 fits SP, LEGEND or ELITE; item 29 fits LEGEND or
    /// ELITE; item 28 fits ELITE only. It reads the flags set by CallBackCardMix, so it must run
    /// after them.
    /// </summary>
    bool Checking_UseItem()
    {
        int i;
        int checking = -1;

        // Reset first so that a suggestion from an earlier call cannot survive a call that finds
        // nothing.
        m_nChecking_Item_serial = -1;
        for (i = 0; i < UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot; ++i)
        {
            int itemIdx = UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
            // Among qualifying items, the one with the larger EIiteType value wins, and its
            // position goes to m_nChecking_Item_serial. Example: a LEGEND card with items 9 and 29
            // owned makes both qualify, and the position ends as 0 or 2, following whichever of
            // RareChance and LegendChance is larger.
            switch (itemIdx)
            {
                case 9:
                    // 희귀 확률 구슬만 보유한 경우.
                    if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                    {
                        if (m_bRare || m_bPlatinum || m_bLegend || m_bElite)
                        {
                            if (checking < (int)EIiteType.RareChance)
                            {
                                m_nChecking_Item_serial = 0;
                                checking = (int)EIiteType.RareChance;
                            }
                        }

                    }
                    break;
                case 30:
                    // 프라티늄 확률 구슬만 보유한 경우.
                    if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                    {
                        if (m_bPlatinum || m_bLegend || m_bElite)
                        {
                            if (checking < (int)EIiteType.PlatinumChance)
                            {
                                m_nChecking_Item_serial = 1;
                                checking = (int)EIiteType.PlatinumChance;
                            }
                        }
                    }
                    break;
                case 29:
                    // 전설 확률구슬만 보유한 경우.
                    if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                    {
                        if (m_bLegend || m_bElite)
                        {
                            if (checking < (int)EIiteType.LegendChance)
                            {
                                m_nChecking_Item_serial = 2;
                                checking = (int)EIiteType.LegendChance;
                            }
                        }
                    }
                    break;
                case 28:
                    if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                    {
                        if (m_bElite)
                        {
                            if (checking < (int)EIiteType.EliteChance)
                            {
                                m_nChecking_Item_serial = 3;
                                checking = (int)EIiteType.EliteChance;
                            }
                        }
                    }
                    break;
            }
        }

        // Only one branch can match, because checking holds a single value. The popup text key
        // differs per item, and CardMixEvnet binds or skips the offered item.
        if (checking == (int)EIiteType.EliteChance)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text80", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text78")), "common2_icon_caution", string.Empty, CardMixEvnet, -1000, 0, false, true);
            return true;
        }

        else if (checking == (int)EIiteType.LegendChance)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text80", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text77")), "common2_icon_caution", string.Empty, CardMixEvnet, -1000, 0, false, true);
            return true;
        }

        else if (checking == (int)EIiteType.PlatinumChance)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text80", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text76")), "common2_icon_caution", string.Empty, CardMixEvnet, -1000, 0, false, true);
            return true;
        }

        else if (checking == (int)EIiteType.RareChance)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text80", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text75")), "common2_icon_caution", string.Empty, CardMixEvnet, -1000, 0, false, true);
            return true;
        }

        // Returning false lets the caller go on to the index-10 check.
        m_nChecking_Item_serial = -1;
        return false;
    }


    /// <summary>
    /// Checks the bound grade item (Net_Data.m_MixItemSerial2) against the cards, using the reverse
    /// of Checking_UseItem's conditions. The item is flagged when the slots hold no card of a grade
    /// it fits, and a flagged item opens a popup with CardMixEvnet3 and returns true. Example: item
    /// 28 bound with only RARE and SP cards leaves m_bElite false, so checking becomes EliteChance.
    /// </summary>
    bool Checking_Not_UseItem()
    {
        int i;
        int checking = -1;

        for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot; ++i)
        {
            // Only the first item slot whose serial equals the bound one is examined; the break
            // after the switch ends the search. A bound serial that matches no slot leaves
            // checking at -1, and the method returns false.
            if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nSerialIdx == Network_Web.Net_Data.GetInstance().m_MixItemSerial2)
            {
                int itemIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
                switch (itemIdx)
                {
                    case 9:
                        // 희귀 확률 구슬만 보유한 경우.
                        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                        {

                            if (!m_bRare && !m_bPlatinum && !m_bLegend && !m_bElite)
                            {
                                if (checking < (int)EIiteType.RareChance)
                                {
                                    checking = (int)EIiteType.RareChance;
                                }
                            }

                        }
                        break;
                    case 30:
                        // 프라티늄 확률 구슬만 보유한 경우.
                        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                        {
                            if (!m_bPlatinum && !m_bLegend && !m_bElite)
                            {
                                if (checking < (int)EIiteType.PlatinumChance)
                                {
                                    checking = (int)EIiteType.PlatinumChance;
                                }
                            }
                        }
                        break;
                    case 29:
                        // 전설 확률구슬만 보유한 경우.
                        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                        {
                            if (!m_bLegend && !m_bElite)
                            {
                                if (checking < (int)EIiteType.LegendChance)
                                {
                                    checking = (int)EIiteType.LegendChance;
                                }
                            }
                        }
                        break;
                    case 28:
                        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
                        {
                            if (!m_bElite)
                            {
                                if (checking < (int)EIiteType.EliteChance)
                                {
                                    checking = (int)EIiteType.EliteChance;
                                }
                            }
                        }
                        break;
                }
                break;
            }
        }

        if (checking == (int)EIiteType.EliteChance)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text81", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text78")), "common2_icon_caution", string.Empty, CardMixEvnet3);
            return true;
        }

        else if (checking == (int)EIiteType.LegendChance)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text81", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text77")), "common2_icon_caution", string.Empty, CardMixEvnet3);
            return true;
        }

        else if (checking == (int)EIiteType.PlatinumChance)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text81", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text76")), "common2_icon_caution", string.Empty, CardMixEvnet3);
            return true;
        }

        else if (checking == (int)EIiteType.RareChance)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text81", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text75")), "common2_icon_caution", string.Empty, CardMixEvnet3);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Continues after the high-grade or high-level caution. A value of 0 (declined) ends the chain
    /// with nothing sent and the busy flag untouched. Otherwise it repeats the item, index-10 and
    /// equip steps of CallBackCardMix and then sends the request.
    /// </summary>
    void Checking_CardMixEvent(int value)
    {
        if (value == 0)
            return;

        if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 != -1)
        {
            if (Checking_Not_UseItem())
            {
                return;
            }
        }
        else
        {
            if (Checking_UseItem())
            {
                return;
            }
        }

        if (m_bLucky)
        {
            if (Network_Web.Net_Data.GetInstance().m_MixItemSerial1 == -1)
            {
                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text80", BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text74")), "common2_icon_caution", string.Empty, CardMixEvnet2, -1000, 0, false, true);
                return;
            }
        }


        // The flag and indicator are set before the equip check, as in CallBackCardMix.
        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
        Indicator.GetInstance().Active();
        Network_Web.Net_Data.GetInstance().m_bRoulette = false; // 메달 지급용!


        int i;
        bool bEquip = false; // 장착된 카드가 있는지 확인.
        for (i = 0; i < 10; ++i)
        {
            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade > (int)EnumList.eCARD_GRADE.SILVER)
                {
                    Network_Web.Net_Data.GetInstance().m_bRoulette = true;
                }
            }

            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].bEquip == true)
                bEquip = true;
        }

        if (bEquip == true)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeWarning(BpTextResourceManager.GetInstance().GetStringWithKey("WarningText"), BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Caution"), WarningBox_Event);
            return;
        }


        // Reached only when no popup was opened above.
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
    }

    /// <summary>
    /// Answer to the grade-item offer from Checking_UseItem. Both answers send the combine. 0
    /// clears m_MixItemSerial2 and goes on without an item; any other value selects position
    /// m_nChecking_Item_serial and binds it through ItemBox_1_Yes. The index-10 prompt is not
    /// reached from here.
    /// </summary>
    public void CardMixEvnet(int value)
    {
        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
        Indicator.GetInstance().Active();
        Network_Web.Net_Data.GetInstance().m_bRoulette = false; // 메달 지급용!


        int i;
        bool bEquip = false; // 장착된 카드가 있는지 확인.
        for (i = 0; i < 10; ++i)
        {
            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade > (int)EnumList.eCARD_GRADE.SILVER)
                {
                    Network_Web.Net_Data.GetInstance().m_bRoulette = true;
                }
            }

            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].bEquip == true)
                bEquip = true;
        }

        if (value == 0)
            Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = -1;
        else
        {
            // ItemBox_1_Yes binds whatever m_nItemSelect holds, so it must be set first.
            m_nItemSelect = m_nChecking_Item_serial;
            ItemBox_1_Yes();
        }

        if (bEquip == true)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeWarning(BpTextResourceManager.GetInstance().GetStringWithKey("WarningText"), BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Caution"), WarningBox_Event);
            return;
        }

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
    }

    /// <summary>
    /// Answer to the index-10 prompt. 0 sends the combine without the item. Any other value binds
    /// the first owned item with index 10 into m_MixItemSerial1, closes its box and shows its icon
    /// and name before sending.
    /// </summary>
    public void CardMixEvnet2(int value)
    {
        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
        Indicator.GetInstance().Active();
        Network_Web.Net_Data.GetInstance().m_bRoulette = false; // 메달 지급용!


        int i;
        bool bEquip = false; // 장착된 카드가 있는지 확인.
        for (i = 0; i < 10; ++i)
        {
            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade > (int)EnumList.eCARD_GRADE.SILVER)
                {
                    Network_Web.Net_Data.GetInstance().m_bRoulette = true;
                }
            }

            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].bEquip == true)
                bEquip = true;
        }

        if (value == 0)
            Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = -1;
        else
        {
            m_ItemBox[0].SetActive(false);
            Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nSerialIdx;

            int item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nIdx;

            m_Item_OBJ[0].SetActive(true);
            // The icon path takes the item's icon number padded to two digits. Example: icon 7
            // gives c_cardpack/card_icon_07.
            m_ItemTexture[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_icon_" + Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].nIcon.ToString("00"));
            m_Item_Name[0].text = Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].strName;
        }

        if (bEquip == true)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeWarning(BpTextResourceManager.GetInstance().GetStringWithKey("WarningText"), BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Caution"), WarningBox_Event);
            return;
        }

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
    }


    /// <summary>
    /// Answer to the mismatch warning from Checking_Not_UseItem. 0 returns with nothing sent and
    /// the busy flag untouched, so the user can change the binding. Otherwise the combine goes
    /// ahead with the item still bound.
    /// </summary>
    public void CardMixEvnet3(int value)
    {
        if (value == 0)
            return;

        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
        Indicator.GetInstance().Active();
        Network_Web.Net_Data.GetInstance().m_bRoulette = false; // 메달 지급용!


        int i;
        bool bEquip = false; // 장착된 카드가 있는지 확인.
        for (i = 0; i < 10; ++i)
        {
            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade > (int)EnumList.eCARD_GRADE.SILVER)
                {
                    Network_Web.Net_Data.GetInstance().m_bRoulette = true;
                }
            }

            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].bEquip == true)
                bEquip = true;
        }

        if (bEquip == true)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeWarning(BpTextResourceManager.GetInstance().GetStringWithKey("WarningText"), BpTextResourceManager.GetInstance().GetStringWithKey("Equip_Caution"), WarningBox_Event);
            return;
        }

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
    }

    /// <summary>
    /// Answer to the equipped-card warning. Declining clears m_bMenu_Btn_Flag, which was set before
    /// the warning, so the combine button works again. Confirming sends the request.
    /// </summary>
    void WarningBox_Event(int value)
    {
        if (value == 0)
        {
            Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
            return;
        }

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
    }
    /// <summary>
    /// Copies both picker choices into the two Net_Data serials and redraws their item cards. Each
    /// DrawItemCard call unbinds its serial again if the picker reports a count of zero.
    /// </summary>
    public void CallBackSelectOK()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        m_SelectItemBox.gameObject.SetActive(false);
        Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = m_SelectItemBox.GetSelectSave();
        Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = m_SelectItemBox.GetSelectLucky();

        DrawItemCard1();
        DrawItemCard2();
    }

    /// <summary>
    /// Shows the first item card when a serial is bound and the picker reports a positive count. A
    /// bound serial with count 0 is reset to -1 and the card is hidden.
    /// </summary>
    void DrawItemCard1()
    {
        if (Network_Web.Net_Data.GetInstance().m_MixItemSerial1 != -1)
        {
            if (m_SelectItemBox.GetSaveCount() > 0)
            {
                m_ItemCard[0].SetActive(true);

                m_ItemBackGround[0].spriteName = m_SelectItemBox.GetSaveStrBG();

                m_ItemName[0].text = m_SelectItemBox.GetSaveStrName();
                m_ItemCount[0].text = string.Format("x{0}", m_SelectItemBox.GetSaveCount());

            }
            else
            {
                m_ItemCard[0].SetActive(false);
                Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = -1;
            }
        }
        else
        {
            m_ItemCard[0].SetActive(false);
        }
    }

    /// <summary>
    /// Same as DrawItemCard1, for the second serial and the picker's lucky entries.
    /// </summary>
    void DrawItemCard2()
    {

        if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 != -1)
        {
            if (m_SelectItemBox.GetLuckyCount() > 0)
            {
                m_ItemCard[1].SetActive(true);
                m_ItemBackGround[1].spriteName = m_SelectItemBox.GetLuckyStrBG();

                m_ItemName[1].text = m_SelectItemBox.GetLuckyStrName();
                m_ItemCount[1].text = string.Format("x{0}", m_SelectItemBox.GetLuckyCount());
            }
            else
            {
                m_ItemCard[1].SetActive(false);
                Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = -1;
            }
        }
        else
        {
            m_ItemCard[1].SetActive(false);
        }
    }

    /// <summary>
    /// Opens the item picker and fills its list before the user chooses. Nothing is bound until
    /// CallBackSelectOK.
    /// </summary>
    public void CallBackSelectItem()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        m_SelectItemBox.gameObject.SetActive(true);
        m_SelectItemBox.SetItemList();


    }

    /// <summary>
    /// Restores the page. It shows the top frame, refreshes the counts, places m_parOBJ, hides the
    /// grade markers, returns the slot panels to the 0–4 half and re-reads item stock. An item
    /// whose stock is gone is unbound so a later combine does not carry its serial.
    /// </summary>
    public void CallBackMixVisible()
    {
        Frame_Top.GetInstance().gameObject.SetActive(true);
        // These labels get bare numbers here, without the parentheses Set_MixPage uses.
        m_BatterNum.text = TeamData.GetInstance().m_HaveList[0].Count.ToString();
        m_PitcherNum.text = TeamData.GetInstance().m_HaveList[1].Count.ToString();
        m_StaffNum.text = TeamData.GetInstance().m_HaveList[2].Count.ToString();

        if (mSelectTab == 0)
            m_HaveCntText.text = string.Format("({0})", m_nBHavingNum);
        else if (mSelectTab == 1)
            m_HaveCntText.text = string.Format("({0})", m_nPHavingNum);
        else
            m_HaveCntText.text = string.Format("({0})", m_nSHavingNum);

        // m_bVisibleEnable chooses between the origin and an x offset of 1000 for m_parOBJ.
        if (m_bVisibleEnable)
            m_parOBJ.transform.localPosition = new Vector3(0, 0, 0);
        else
            m_parOBJ.transform.localPosition = new Vector3(1000, 0, 0);

        for (int i = 0; i < m_GetGrade.Length; ++i)
            m_GetGrade[i].SetActive(false);

        m_RewardText.SetActive(true);
        // With m_bMixPanel true, one swap brings back the 0–4 half and sets the flag to false.
        if (m_bMixPanel)
            CallBackChangeBtn();

        // Stock of item index 10 decides below whether m_MixItemSerial1 stays bound.
        int nItem10Count = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nCount;
        int nGradeItemCount = 0;
        // nGradeItemCount is the owned count of whichever grade item is bound. A serial with no match
        // leaves it at 0, which unbinds the item below.
        for (i = 0; i < Data_Base.UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot; ++i)
        {
            if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nSerialIdx == Network_Web.Net_Data.GetInstance().m_MixItemSerial2)
            {
                switch (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx)
                {
                    case 9:
                        nGradeItemCount = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nCount;
                        break;
                    case 28:
                        nGradeItemCount = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nCount;
                        break;
                    case 29:
                        nGradeItemCount = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nCount;
                        break;
                    case 30:
                        nGradeItemCount = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nCount;
                        break;
                }
                break;
            }
        }

        m_Item_1_nCnt[1] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nCount;    // 희귀
        m_Item_1_nCnt[2] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nCount;    // 플레
        m_Item_1_nCnt[3] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nCount;    // 전설
        m_Item_1_nCnt[4] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nCount;      // 리미티드
        m_Item_1_nCnt[0] = m_Item_1_nCnt[1] + m_Item_1_nCnt[2] + m_Item_1_nCnt[3] + m_Item_1_nCnt[4];


        m_Item_TotalCnt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_text1", nItem10Count);
        m_Item_TotalCnt[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_text2", m_Item_1_nCnt[0]);


        // With no stock of item index 10, m_MixItemSerial1 is unbound and its display hidden.
        if (nItem10Count > 0)
        {
            m_Item_0_Count[0].text = string.Format("x{0}", nItem10Count);
            m_Item_0_Count[1].text = string.Format("x{0}", nItem10Count);
        }

        else
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = -1;
            m_Item_OBJ[0].SetActive(false);
        }


        // A bound grade item with zero stock, or a serial that matched no item slot, is unbound
        // here.
        if (nGradeItemCount > 0)
        {
            m_Item_1_Count[1].text = string.Format("x{0}", nGradeItemCount);
        }

        else
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = -1;
            m_Item_OBJ[1].SetActive(false);
        }

        Indicator.GetInstance().Disabled();
    }

    /// <summary>
    /// Swaps depth and local position between the two slot panels and flips m_bMixPanel, so calling
    /// it twice restores the layout. Example: panel 0 at depth 5 and panel 1 at depth 3 end at
    /// depths 3 and 5, and their positions trade the same way.
    /// </summary>
    public void CallBackChangeBtn()
    {
        int nDepth = m_MixCardPanel[0].depth;
        Vector3 nPos = m_MixCardPanel[0].transform.localPosition;

        m_MixCardPanel[0].depth = m_MixCardPanel[1].depth;
        m_MixCardPanel[0].transform.localPosition = m_MixCardPanel[1].transform.localPosition;

        m_MixCardPanel[1].depth = nDepth;
        m_MixCardPanel[1].transform.localPosition = nPos;

        m_bMixPanel = !m_bMixPanel;

    }

    public void CallBackCommandActiveBtn()
    {

    }

    /// <summary>
    /// Leaving for the team view resets every combine slot, looping over the array's full Length
    /// with the shared field i.
    /// </summary>
    public void CallBackReturnBtn()
    {
        Indicator.GetInstance().Active();

        for (i = 0; i < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++i)
            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].Clear(); // 초기화.

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.TEAM);
    }

    /// <summary>
    /// Goes through DirectEvent with 1, so the shop jump always proceeds.
    /// </summary>
    public void CallBackShop()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        DirectEvent(1);
    }

    /// <summary>
    /// Shop jump; 0 does nothing. It marks the shop entry in MenuDirector, resets m_nShopStart[1]
    /// to 0, clears the combine slots and changes the view.
    /// </summary>
    void DirectEvent(int value)
    {
        if (value == 0)
            return;

        Director.MenuDirector.GetInstance().m_bShopPage = true;
        Indicator.GetInstance().Active();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        for (i = 0; i < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++i)
            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].Clear(); // 초기화.

        Director.MenuDirector.GetInstance().m_nShopStart[1] = 0;
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SHOP);
    }


    /// <summary>
    /// Rebuilds the card lists so their rows match the current sort and slot contents. With
    /// Net_Data.bNetCheck set, it rebuilds all three lists and clears the flag. Otherwise it
    /// rebuilds the batter list only once m_bPage is set, and the other two only if their tabs were
    /// opened, keeping each scroll position.
    /// </summary>
    public void cardScrollReflash()
    {
        // All three slot roots are switched on while the lists are rebuilt. Afterwards only the
        // root for mSelectTab stays on.
        if (Network_Web.Net_Data.GetInstance().bNetCheck == true)
        {
            m_BatterSlot.SetActive(true);
            m_PitcherSlot.SetActive(true);
            m_StaffSlot.SetActive(true);
            InitBatterScroll();
            InitPitcherScroll();
            InitStaffScroll();

            m_BatterSlot.SetActive(mSelectTab == 0 ? true : false);
            m_PitcherSlot.SetActive(mSelectTab == 1 ? true : false);
            m_StaffSlot.SetActive(mSelectTab == 2 ? true : false);
            Network_Web.Net_Data.GetInstance().bNetCheck = false;
            return;
        }

        float fScrollValue = 0;
        m_BatterSlot.SetActive(true);
        m_PitcherSlot.SetActive(true);
        m_StaffSlot.SetActive(true);

        if (m_bPage)
        {
            InitBatterScroll();
            // The bar value after the rebuild is read, set to 1 and set back. This makes the
            // second assignment a change even when it equals the value already there.
            fScrollValue = m_BatterScrollBar.value;
            m_BatterScrollBar.value = 1f;
            m_BatterScrollBar.value = fScrollValue;
            // The count label follows the batter count just recorded.
            m_HaveCntText.text = string.Format("({0})", m_nBHavingNum);
        }

        if (m_bPitcherTab)
        {
            InitPitcherScroll();
            fScrollValue = m_PitcherScrollBar.value;
            m_PitcherScrollBar.value = 1f;
            m_PitcherScrollBar.value = fScrollValue;
        }
        if (m_bStaffTab)
        {
            InitStaffScroll();
            fScrollValue = m_StaffScrollBar.value;
            m_StaffScrollBar.value = 1f;
            m_StaffScrollBar.value = fScrollValue;
        }

        // Only the current tab's slot root stays visible.
        m_BatterSlot.SetActive(mSelectTab == 0 ? true : false);
        m_PitcherSlot.SetActive(mSelectTab == 1 ? true : false);
        m_StaffSlot.SetActive(mSelectTab == 2 ? true : false);

        // From here on, tab and sort sounds play and later calls rebuild the batter list as well.
        m_bPage = true;
    }


    /// <summary>
    /// Handles a tap on a list row. A row already in a slot is taken out and its drawn card
    /// destroyed. Any other row goes into the first empty slot with its serial, type, grade, index,
    /// level and equip state. Either way, the panel view moves to the half holding the changed
    /// slot, and the reward text follows the three-card rule.
    /// </summary>
    public void clickButton_Card(GameObject _GameObject)
    {
        int i;
        // The row name is the list index written by the scroll callbacks.
        int nIndex = int.Parse(_GameObject.name);
        if (mSelectTab == 0)
        {
            // 선수카드 배치.
            BatterInfo tempInfo = PlayerData.GetInstance().GetBatterByIndex(TeamData.GetInstance().m_HaveList[0][nIndex].nIndex, TeamData.GetInstance().m_HaveList[0][nIndex].pHave);
			tempInfo.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
            // Each row has a child sprite named select. common_card_select_2 marks the row as
            // placed in a slot, and common_card_select_1 with alpha 0 marks it as free.
            UISprite uiTemp = ObjectTools.findChild(_GameObject, "select").GetComponent<UISprite>();
            if (uiTemp.spriteName.CompareTo("common_card_select_2") == 0)
            {
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
                uiTemp.spriteName = "common_card_select_1";
                uiTemp.alpha = 0;

                uiTemp.GetComponent<TweenAlpha>().enabled = false;
                uiTemp.GetComponent<TweenScale>().enabled = false;
                // Slots are matched by serial, so removal finds the card wherever it was placed.
                for (i = 0; i < 10; ++i)
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx == tempInfo.serial_idx)
                    {
                        DestroyImmediate(Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card);
                        Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].Clear();
                        // The reward text is hidden while three or more cards remain and shown
                        // again below three.
                        if (GetMixSlotCount() >= 3)
                            m_RewardText.SetActive(false);
                        // If the removed slot lies in the half not in view (0–4 against 5–9), the
                        // panels are swapped so it is shown.
                        if (i < 5 && m_bMixPanel)
                            CallBackChangeBtn();
                        else if (i >= 5 && !m_bMixPanel)
                            CallBackChangeBtn();
                        break;
                    }
                }
                if (GetMixSlotCount() < 3)
                    m_RewardText.SetActive(true);
            }
            else
            {
                // -1 means all ten slots are full. The tap is then ignored, and the row stays
                // unselected.
                int nEmpty = GetEmptySlot();
                if (nEmpty == -1)
                    return;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
                uiTemp.spriteName = "common_card_select_2";
                uiTemp.alpha = 1;
                uiTemp.GetComponent<TweenAlpha>().enabled = false;
                uiTemp.GetComponent<TweenScale>().enabled = false;
                GameObject objTemp = null;
                // nOBJIndex equals nEmpty, because nothing fills a slot between the two calls. The
                // card is drawn under that slot's anchor in m_CardList_0.
                int nOBJIndex = GetEmptySlot();
                objTemp = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(tempInfo, m_CardList_0[nOBJIndex].transform, null);
                if (nOBJIndex < 5 && m_bMixPanel)
                    CallBackChangeBtn();
                else if (nOBJIndex >= 5 && !m_bMixPanel)
                    CallBackChangeBtn();
                // type records the list the card came from: 0 batter, 1 pitcher, 2 staff, 3 cheer.
                // clickButton_Card2 uses it to find the row again.
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].card = objTemp;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].serial_idx = tempInfo.serial_idx;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].type = 0;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].grade = tempInfo.grade;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].index = tempInfo.Index;
                // Batter and pitcher levels come from g_level through Utility.G_GetInt. Staff
                // cards store level directly, and cheer cards store 1.
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].level = Util.Utility.G_GetInt(tempInfo.g_level);
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].bEquip = tempInfo.isEquip();
                if (GetMixSlotCount() >= 3)
                    m_RewardText.SetActive(false);
            }
        }
        else if (mSelectTab == 1)
        {
            // 선수카드 배치.
			PitcherInfo tempInfo = PlayerData.GetInstance().GetPitcherByIndex(TeamData.GetInstance().m_HaveList[1][nIndex].nIndex, TeamData.GetInstance().m_HaveList[1][nIndex].pHave);
			tempInfo.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
            UISprite uiTemp = ObjectTools.findChild(_GameObject, "select").GetComponent<UISprite>();
            if (uiTemp.spriteName.CompareTo("common_card_select_2") == 0)
            {
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
                uiTemp.spriteName = "common_card_select_1";
                uiTemp.alpha = 0;
                for (i = 0; i < 10; ++i)
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx == tempInfo.serial_idx)
                    {
                        DestroyImmediate(Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card);
                        Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].Clear();
                        if (GetMixSlotCount() >= 3)
                            m_RewardText.SetActive(false);
                        if (i < 5 && m_bMixPanel)
                            CallBackChangeBtn();
                        else if (i >= 5 && !m_bMixPanel)
                            CallBackChangeBtn();
                        break;
                    }
                }
                if (GetMixSlotCount() < 3)
                    m_RewardText.SetActive(true);
            }
            else
            {
                int nEmpty = GetEmptySlot();
                if (nEmpty == -1)
                    return;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
                uiTemp.spriteName = "common_card_select_2";
                uiTemp.alpha = 1;

                uiTemp.GetComponent<TweenAlpha>().enabled = false;
                uiTemp.GetComponent<TweenScale>().enabled = false;

                GameObject objTemp = null;
                int nOBJIndex = GetEmptySlot();
                objTemp = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(tempInfo, m_CardList_0[nOBJIndex].transform, null);
                if (nOBJIndex < 5 && m_bMixPanel)
                    CallBackChangeBtn();
                else if (nOBJIndex >= 5 && !m_bMixPanel)
                    CallBackChangeBtn();
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].card = objTemp;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].serial_idx = tempInfo.serial_idx;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].type = 1;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].grade = tempInfo.grade;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].index = tempInfo.Index;
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].level = Util.Utility.G_GetInt(tempInfo.g_level);
                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].bEquip = tempInfo.isEquip();
                if (GetMixSlotCount() >= 3)
                    m_RewardText.SetActive(false);
            }
        }
        else
        {
            StaffInfo tempInfo = null;
            CheerInfo tempInfo2 = null;
            UISprite uiTemp;
            bool bStaffCheck = true;

            // Staff and cheer are told apart by nIndex below 800000, and bStaffCheck keeps the
            // result for the add branch.
            if (TeamData.GetInstance().m_HaveList[2][nIndex].nIndex < 800000)
            {
                tempInfo = PlayerData.GetInstance().GetStaffByIndex(TeamData.GetInstance().m_HaveList[2][nIndex].nIndex, TeamData.GetInstance().m_HaveList[2][nIndex].pHave);
                bStaffCheck = true;
            }
            else
            {
                tempInfo2 = PlayerData.GetInstance().GetCheerByIndex(TeamData.GetInstance().m_HaveList[2][nIndex].nIndex, TeamData.GetInstance().m_HaveList[2][nIndex].pHave);
                bStaffCheck = false;
            }
            uiTemp = ObjectTools.findChild(_GameObject, "select").GetComponent<UISprite>();
            if (uiTemp.spriteName.CompareTo("common_card_select_2") == 0)
            {
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
                uiTemp.spriteName = "common_card_select_1";
                uiTemp.alpha = 0;

                uiTemp.GetComponent<TweenAlpha>().enabled = false;
                uiTemp.GetComponent<TweenScale>().enabled = false;

                for (i = 0; i < 10; ++i)
                {
                    // Each pass of the removal loop compares against tempInfo's serial for staff
                    // rows and tempInfo2's serial for cheer rows.
                    if (TeamData.GetInstance().m_HaveList[2][nIndex].nIndex < 800000)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx == tempInfo.serial_idx)
                        {
                            DestroyImmediate(Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card);
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].Clear();
                            if (GetMixSlotCount() >= 3)
                                m_RewardText.SetActive(false);
                            if (i < 5 && m_bMixPanel)
                                CallBackChangeBtn();
                            else if (i >= 5 && !m_bMixPanel)
                                CallBackChangeBtn();
                            break;
                        }
                    }
                    else if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].serial_idx == tempInfo2.serial_idx)
                    {
                        DestroyImmediate(Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card);
                        Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].Clear();
                        if (GetMixSlotCount() >= 3)
                            m_RewardText.SetActive(false);
                        if (i < 5 && m_bMixPanel)
                            CallBackChangeBtn();
                        else if (i >= 5 && !m_bMixPanel)
                            CallBackChangeBtn();
                        break;
                    }
                }
                if (GetMixSlotCount() < 3)
                    m_RewardText.SetActive(true);
            }
            else
            {
                int nEmpty = GetEmptySlot();
                if (nEmpty == -1)
                    return;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
                GameObject objTemp = null;
                int nOBJIndex = GetEmptySlot();


                uiTemp.spriteName = "common_card_select_2";
                uiTemp.alpha = 1;

                uiTemp.GetComponent<TweenAlpha>().enabled = false;
                uiTemp.GetComponent<TweenScale>().enabled = false;
                if (bStaffCheck)
                {
                    objTemp = Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(tempInfo, m_CardList_0[nOBJIndex].transform, null);
                    if (nOBJIndex < 5 && m_bMixPanel)
                        CallBackChangeBtn();
                    else if (nOBJIndex >= 5 && !m_bMixPanel)
                        CallBackChangeBtn();
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].card = objTemp;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].serial_idx = tempInfo.serial_idx;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].type = 2;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].grade = tempInfo.grade;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].index = tempInfo.Index;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].level = tempInfo.level;
                    // Staff and cheer entries are stored with bEquip false, so they never raise
                    // the equipped-card warning.
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].bEquip = false;
                }
                else
                {
                    objTemp = Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(tempInfo2, m_CardList_0[nOBJIndex].transform, null);
                    if (nOBJIndex < 5 && m_bMixPanel)
                        CallBackChangeBtn();
                    else if (nOBJIndex >= 5 && !m_bMixPanel)
                        CallBackChangeBtn();
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].card = objTemp;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].serial_idx = tempInfo2.serial_idx;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].type = 3;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].grade = tempInfo2.grade;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].index = tempInfo2.Index;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].level = 1;
                    Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nEmpty].bEquip = false;
                }
                if (GetMixSlotCount() >= 3)
                    m_RewardText.SetActive(false);
                else if (GetMixSlotCount() < 3)
                    m_RewardText.SetActive(true);
            }
        }
        // Reached after every add or removal. A tap made when all slots are full returns earlier
        // and skips it.
        CheckGetCardGrade();
    }


    /// <summary>
    /// Handles a tap on a filled combine slot. The card is looked up in the owned list by serial;
    /// if it is among the rows held in the rings, that row's highlight is reset. Then the drawn
    /// card is destroyed and the slot cleared.
    /// </summary>
    public void clickButton_Card2(GameObject _GameObject)
    {
        int i;

        // Only the first character of the name is read, which covers slots 0–9.
        int nIndex = int.Parse(_GameObject.name.Substring(0, 1));

        // Empty slots ignore taps.
        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].card == null)
            return;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].type == 0)
        {
            for (i = 0; i < TeamData.GetInstance().m_HaveList[0].Count; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].serial_idx == TeamData.GetInstance().m_HaveList[0][i].serial_idx)
                {
                    // 선수카드 배치.
					BatterInfo tempInfo = PlayerData.GetInstance().GetBatterByIndex(TeamData.GetInstance().m_HaveList[0][i].nIndex, TeamData.GetInstance().m_HaveList[0][i].pHave);
					tempInfo.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
                    for (int j = 0; j < 10; ++j)
                    {
                        if (m_BatterInfo[j] != null && m_BatterInfo[j].serial_idx == tempInfo.serial_idx)
                        {
                            UISprite uiTemp = ObjectTools.findChild(m_BatterList[j], "select").GetComponent<UISprite>();
                            uiTemp.spriteName = "common_card_select_1";
                            uiTemp.alpha = 0;

                            uiTemp.GetComponent<TweenAlpha>().enabled = false;
                            break;
                        }
                    }
                    break;
                }
            }
            // The slot is cleared whether or not the card was found among the owned or tracked
            // rows.
            DestroyImmediate(Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].card);
            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].Clear();
            if (GetMixSlotCount() >= 3)
                m_RewardText.SetActive(false);
            // Unlike clickButton_Card, the view here depends on the count left: five or more shows
            // the 5–9 half, and fewer than five shows the 0–4 half. Example: removing one of six
            // cards leaves five and swaps to the 5–9 half if it was not showing.
            if (GetMixSlotCount() < 5 && m_bMixPanel)
                CallBackChangeBtn();
            else if (GetMixSlotCount() >= 5 && !m_bMixPanel)
                CallBackChangeBtn();
        }
        else if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].type == 1)
        {
            for (i = 0; i < TeamData.GetInstance().m_HaveList[1].Count; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].serial_idx == TeamData.GetInstance().m_HaveList[1][i].serial_idx)
                {
                    // 선수카드 배치.
					PitcherInfo tempInfo = PlayerData.GetInstance().GetPitcherByIndex(TeamData.GetInstance().m_HaveList[1][i].nIndex, TeamData.GetInstance().m_HaveList[1][i].pHave);
					tempInfo.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
                    for (int j = 0; j < 10; ++j)
                    {
                        if (m_PitcherInfo[j] != null && m_PitcherInfo[j].serial_idx == tempInfo.serial_idx)
                        {
                            UISprite uiTemp = ObjectTools.findChild(m_PitcherList[j], "select").GetComponent<UISprite>();
                            uiTemp.spriteName = "common_card_select_1";
                            uiTemp.alpha = 0;
                            uiTemp.GetComponent<TweenAlpha>().enabled = false;
                            break;
                        }
                    }
                    break;
                }
            }
            DestroyImmediate(Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].card);
            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].Clear();
            if (GetMixSlotCount() >= 3)
                m_RewardText.SetActive(false);
            if (GetMixSlotCount() < 5 && m_bMixPanel)
                CallBackChangeBtn();
            else if (GetMixSlotCount() >= 5 && !m_bMixPanel)
                CallBackChangeBtn();
        }
        else
        {
            StaffInfo tempInfo = null;
            CheerInfo tempInfo2 = null;
            for (i = 0; i < TeamData.GetInstance().m_HaveList[2].Count; ++i)
            {
                UISprite uiTemp;
                if (TeamData.GetInstance().m_HaveList[2][i].nIndex < 800000)
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].serial_idx == TeamData.GetInstance().m_HaveList[2][i].serial_idx)
                    {
                        tempInfo = PlayerData.GetInstance().GetStaffByIndex(TeamData.GetInstance().m_HaveList[2][i].nIndex, TeamData.GetInstance().m_HaveList[2][i].pHave);
                        tempInfo.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
                        for (int j = 0; j < 10; ++j)
                        {
                            if (m_StaffInfo[j] != null && m_StaffInfo[j].serial_idx == tempInfo.serial_idx)
                            {
                                uiTemp = ObjectTools.findChild(m_StaffList[j], "select").GetComponent<UISprite>();
                                uiTemp.spriteName = "common_card_select_1";
                                uiTemp.alpha = 0;
                                uiTemp.GetComponent<TweenScale>().enabled = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].serial_idx == TeamData.GetInstance().m_HaveList[2][i].serial_idx)
                    {
                        tempInfo2 = PlayerData.GetInstance().GetCheerByIndex(TeamData.GetInstance().m_HaveList[2][i].nIndex, TeamData.GetInstance().m_HaveList[2][i].pHave);
                        tempInfo2.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
                        for (int j = 0; j < 10; ++j)
                        {
                            if (m_CheerInfo[j] != null && m_CheerInfo[j].serial_idx == tempInfo2.serial_idx)
                            {
                                uiTemp = ObjectTools.findChild(m_StaffList[j], "select").GetComponent<UISprite>();
                                uiTemp.spriteName = "common_card_select_1";
                                uiTemp.alpha = 0;
                                uiTemp.GetComponent<TweenScale>().enabled = false;
                                // The cheer ring entry is nulled after its highlight is reset. The
                                // batter, pitcher and staff branches leave their ring entries in
                                // place.
                                m_CheerInfo[j] = null;
                                break;
                            }
                        }
                    }
                }
            }
            DestroyImmediate(Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].card);
            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[nIndex].Clear();
            if (GetMixSlotCount() >= 3)
                m_RewardText.SetActive(false);
            if (GetMixSlotCount() < 5 && m_bMixPanel)
                CallBackChangeBtn();
            else if (GetMixSlotCount() >= 5 && !m_bMixPanel)
                CallBackChangeBtn();
        }
        // Applies the three-card rule after any removal branch.
        if (GetMixSlotCount() < 3)
            m_RewardText.SetActive(true);
        CheckGetCardGrade();
    }

    /// <summary>
    /// Fills free combine slots from the current tab's list. The list is first sorted with
    /// TeamData.sortGrade2 and walked in that order. Locked cards and cards already in a slot are
    /// skipped, and every other card goes into the first empty slot. Afterwards setSortPlayer
    /// restores the chosen order and rebuilds the lists.
    /// </summary>
    void autoAddCard()
    {
        int i = 0;
        int j = 0;
        bool check = false;
        GameObject objTemp = null;
        int nCount = 0;
        if (mSelectTab == 0)
        {
            TeamData.GetInstance().m_HaveList[0].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2));
            for (i = 0; i < TeamData.GetInstance().m_HaveList[0].Count; ++i)
            {
                // 선수카드 배치.
				BatterInfo batterINFO = PlayerData.GetInstance().GetBatterByIndex(TeamData.GetInstance().m_HaveList[0][i].nIndex, TeamData.GetInstance().m_HaveList[0][i].pHave);
                check = false;
                // The lock test sits inside the slot loop but fires on its first pass, because
                // both branches test bLockCard. The serial test only runs for filled slots.
                for (j = 0; j < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++j)
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card != null)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].serial_idx == batterINFO.serial_idx || batterINFO.bLockCard == true)
                        {
                            check = true;
                            break;
                        }
                    }
                    else
                    {
                        if (batterINFO.bLockCard == true)
                        {
                            check = true;
                            break;
                        }
                    }
                }
                if (!check)
                {
                    for (j = 0; j < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++j)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card == null)
                        {
                            objTemp = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(batterINFO, m_CardList_0[j].transform, null);
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card = objTemp;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].serial_idx = batterINFO.serial_idx;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].type = 0;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].grade = batterINFO.grade;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].index = batterINFO.Index;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].level = Util.Utility.G_GetInt(batterINFO.g_level);
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].bEquip = batterINFO.isEquip();
                            break;
                        }
                    }
                    // nCount rises for every eligible card, even when no empty slot was left for
                    // it, and the walk stops once it passes 9. Example: with 7 slots filled, three
                    // cards take slots 7, 8 and 9, and the walk ends after ten eligible cards have
                    // been counted.
                    nCount++;
                }
                if (nCount > 9)
                    break;
            }

        }
        else if (mSelectTab == 1)
        {
            TeamData.GetInstance().m_HaveList[1].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2));
            for (i = 0; i < TeamData.GetInstance().m_HaveList[1].Count; ++i)
            {
                // 선수카드 배치.
				PitcherInfo pitcherINFO = PlayerData.GetInstance().GetPitcherByIndex(TeamData.GetInstance().m_HaveList[1][i].nIndex, TeamData.GetInstance().m_HaveList[1][i].pHave);
                check = false;
                for (j = 0; j < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++j)
                {
                    if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card != null)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].serial_idx == pitcherINFO.serial_idx || pitcherINFO.bLockCard == true)
                        {
                            check = true;
                            break;
                        }
                    }
                    else
                    {
                        if (pitcherINFO.bLockCard == true)
                        {
                            check = true;
                            break;
                        }
                    }
                }
                if (!check)
                {
                    for (j = 0; j < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++j)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card == null)
                        {
                            objTemp = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pitcherINFO, m_CardList_0[j].transform, null);
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card = objTemp;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].serial_idx = pitcherINFO.serial_idx;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].type = 1;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].grade = pitcherINFO.grade;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].index = pitcherINFO.Index;
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].level = Util.Utility.G_GetInt(pitcherINFO.g_level);
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].bEquip = pitcherINFO.isEquip();
                            break;
                        }
                    }
                    nCount++;
                }
                if (nCount > 9)
                    break;
            }
        }
        else
        {
            TeamData.GetInstance().m_HaveList[2].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2));
            for (i = 0; i < TeamData.GetInstance().m_HaveList[2].Count; ++i)
            {
                // 선수카드 배치.
                if (TeamData.GetInstance().m_HaveList[2][i].nIndex < 800000)
                {
					StaffInfo staffINFO = PlayerData.GetInstance().GetStaffByIndex(TeamData.GetInstance().m_HaveList[2][i].nIndex, TeamData.GetInstance().m_HaveList[2][i].pHave);
                    check = false;
                    for (j = 0; j < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++j)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card != null)
                        {
                            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].serial_idx == staffINFO.serial_idx || staffINFO.bLockCard == true)
                            {
                                check = true;
                                break;
                            }
                        }
                        else
                        {
                            if (staffINFO.bLockCard == true)
                            {
                                check = true;
                                break;
                            }
                        }
                    }
                    if (!check)
                    {
                        for (j = 0; j < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++j)
                        {
                            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card == null)
                            {
                                objTemp = Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(staffINFO, m_CardList_0[j].transform, null);
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card = objTemp;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].serial_idx = staffINFO.serial_idx;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].type = 2;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].grade = staffINFO.grade;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].index = staffINFO.Index;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].level = staffINFO.level;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].bEquip = false;
                                break;
                            }
                        }
                        nCount++;
                    }
                }
                else
                {
					CheerInfo cheerINFO = PlayerData.GetInstance().GetCheerByIndex(TeamData.GetInstance().m_HaveList[2][i].nIndex, TeamData.GetInstance().m_HaveList[2][i].pHave);
                    check = false;
                    for (j = 0; j < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++j)
                    {
                        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card != null)
                        {
                            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].serial_idx == cheerINFO.serial_idx || cheerINFO.bLockCard == true)
                            {
                                check = true;
                                break;
                            }
                        }
                        else
                        {
                            if (cheerINFO.bLockCard == true)
                            {
                                check = true;
                                break;
                            }
                        }
                    }
                    if (!check)
                    {
                        for (j = 0; j < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++j)
                        {
                            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card == null)
                            {
                                objTemp = Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(cheerINFO, m_CardList_0[j].transform, null);
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].card = objTemp;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].serial_idx = cheerINFO.serial_idx;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].type = 3;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].grade = cheerINFO.grade;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].index = cheerINFO.Index;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].level = 1;
                                Network_Web.Net_Data.GetInstance().m_stMixCardInfo[j].bEquip = false;
                                break;
                            }
                        }
                        nCount++;
                    }
                }
                if (nCount > 9)
                    break;
            }
        }

        // Same three-card rule as manual picks. AutoAddButton refreshes the grade markers
        // afterwards.
        if (GetMixSlotCount() >= 3)
            m_RewardText.SetActive(false);
        else
            m_RewardText.SetActive(true);
        // The rebuild draws the added cards' rows in their placed state, with nChecking 2.
        setSortPlayer();
    }

    /// <summary>
    /// Counts the entries 0–9 whose card is not null. It also stores the count in
    /// Net_Data.m_nMixCardCount, so every call refreshes that shared value.
    /// </summary>
    int GetMixSlotCount()
    {
        int i;
        int nCount = 0;
        for (i = 0; i < 10; ++i)
        {
            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
            {
                nCount++;
            }
        }
        Network_Web.Net_Data.GetInstance().m_nMixCardCount = nCount;
        return nCount;
    }

    /// <summary>
    /// Returns the lowest slot index with no card, or -1 when all ten are filled, so slots fill
    /// front to back.
    /// </summary>
    int GetEmptySlot()
    {
        int i;
        for (i = 0; i < 10; ++i)
        {
            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card == null)
            {
                return i;
            }
        }
        return -1;
    }

    public void SortSound()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
    }

    /// <summary>
    /// Maps the popup's current text back to a sort index by comparing it with the same six
    /// localized labels; no match keeps the previous mSelectSortType. All three lists are first
    /// ordered by sortGrade1, then setSortPlayer applies the chosen comparison.
    /// </summary>
    public void SelectSortType()
    {
        if (m_bPage)
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

        string[] sortText = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text47_1", 6);
        int i;

        for (i = 0; i < 6; ++i)
        {
            if (sortText[i] == m_UIPopupList.value)
            {
                mSelectSortType = i;
                break;
            }
        }

        TeamData.GetInstance().m_HaveList[0].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
        TeamData.GetInstance().m_HaveList[1].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
        TeamData.GetInstance().m_HaveList[2].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
        setSortPlayer();
    }

    /// <summary>
    /// Sorts all three owned lists with the comparison for mSelectSortType: 0 sortGrade1, 1
    /// sortGrade2, 2 sortTeam, 3 sortPosition, 4 sortYear, 5 sortLevel. Other values leave the
    /// lists as they are. Because rows are tied to list indexes by name, the lists must be rebuilt
    /// after any sort.
    /// </summary>
    public void setSortPlayer()
    {
        switch (mSelectSortType)
        {
            case 0:
                TeamData.GetInstance().m_HaveList[0].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
                TeamData.GetInstance().m_HaveList[1].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
                TeamData.GetInstance().m_HaveList[2].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
                break;
            case 1:
                TeamData.GetInstance().m_HaveList[0].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2));
                TeamData.GetInstance().m_HaveList[1].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2));
                TeamData.GetInstance().m_HaveList[2].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2));
                break;
            case 2:
                TeamData.GetInstance().m_HaveList[0].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortTeam));
                TeamData.GetInstance().m_HaveList[1].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortTeam));
                TeamData.GetInstance().m_HaveList[2].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortTeam));
                break;
            case 3:
                TeamData.GetInstance().m_HaveList[0].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortPosition));
                TeamData.GetInstance().m_HaveList[1].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortPosition));
                TeamData.GetInstance().m_HaveList[2].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortPosition));
                break;
            case 4:
                TeamData.GetInstance().m_HaveList[0].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortYear));
                TeamData.GetInstance().m_HaveList[1].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortYear));
                TeamData.GetInstance().m_HaveList[2].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortYear));
                break;
            case 5:
                TeamData.GetInstance().m_HaveList[0].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortLevel));
                TeamData.GetInstance().m_HaveList[1].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortLevel));
                TeamData.GetInstance().m_HaveList[2].Sort(new System.Comparison<TeamData.stTeamHaveList>(TeamData.sortLevel));
                break;
        }
        // The rebuild is skipped until the batter list has been built once.
        if (!m_bBatterTab)
            return;
        cardScrollReflash();
    }

    /// <summary>
    /// Shows which result grades the current mix can reach. Each filled slot adds
    /// PlayerData.GetMixBaseScore for its grade to a total and counts in a bucket (0 BRONZE, 1
    /// SILVER, 2 RARE, 3 SP, 4 LEGEND, 5 ELITE). GetMixScoreLevel turns the total into six
    /// reachable flags. A bound grade item then hides lower markers, and each remaining reachable
    /// grade gets its marker and effect.
    /// </summary>
    void CheckGetCardGrade()
    {
        int i = 0;
        bool[] MixCardGrade = new bool[6];
        bool[] ItemCardGrade = new bool[6];
        int[] nMixGrade = new int[6];
        bool checking = false;
        int nGrade = 0;
        int nTotalScore = 0;
        // All markers and working arrays start cleared on each call.
        for (i = 0; i < 6; ++i)
        {
            m_GetGrade[i].SetActive(false);
            MixCardGrade[i] = false;
            ItemCardGrade[i] = false;
            nMixGrade[i] = 0;
        }
        for (i = 0; i < 10; ++i)
        {
            if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
            {
                checking = true;
                nGrade = Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade;
                // The score is summed for every filled slot, including grades outside the six
                // buckets.
                nTotalScore += Data_Base.PlayerData.GetInstance().GetMixBaseScore(nGrade);
                switch (nGrade)
                {
                    case (int)EnumList.eCARD_GRADE.BRONZE:
                        nMixGrade[0]++;
                        break;
                    case (int)EnumList.eCARD_GRADE.SILVER:
                        nMixGrade[1]++;

                        break;
                    case (int)EnumList.eCARD_GRADE.RARE:
                        nMixGrade[2]++;

                        break;
                    case (int)EnumList.eCARD_GRADE.SP:
                        nMixGrade[3]++;

                        break;
                    case (int)EnumList.eCARD_GRADE.LEGEND:
                        nMixGrade[4]++;

                        break;
                    case (int)EnumList.eCARD_GRADE.ELITE:
                        nMixGrade[5]++;

                        break;
                }
            }
        }
        // With no cards, MixCardGrade stays all false and every marker stays off. Otherwise the
        // returned array replaces it and needs at least six entries.
        if (checking == true)
        {
            MixCardGrade = Data_Base.PlayerData.GetInstance().GetMixScoreLevel(nTotalScore);
        }
        // A grade item hides the markers below its own grade only when that grade is reachable and
        // the mix holds at least one card of it. Example: item 30 bound, one SP card, flags 1–3
        // reachable; markers 0–2 are hidden and only marker 3 shows.
        if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 != -1)
        {
            if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 == Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nSerialIdx)
            {
				if( MixCardGrade[2] && nMixGrade[2] > 0 )
				{
						ItemCardGrade[0] = true;
						ItemCardGrade[1] = true;
				}
            }
            if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 == Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nSerialIdx)
            {
				if( MixCardGrade[3] && nMixGrade[3] > 0 )
				{
						ItemCardGrade[0] = true;
						ItemCardGrade[1] = true;
						ItemCardGrade[2] = true;
				}
            }
            if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 == Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nSerialIdx)
            {
				if( MixCardGrade[4] && nMixGrade[4] > 0 )
				{
						ItemCardGrade[0] = true;
						ItemCardGrade[1] = true;
						ItemCardGrade[2] = true;
						ItemCardGrade[3] = true;
				}
            }
            if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 == Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nSerialIdx)
            {
				if( MixCardGrade[5] && nMixGrade[5] > 0 )
				{
						ItemCardGrade[0] = true;
						ItemCardGrade[1] = true;
						ItemCardGrade[2] = true;
						ItemCardGrade[3] = true;
						ItemCardGrade[4] = true;
				}
            }
        }
        // Markers suppressed by the item are forced off along with their effect. The rest mirror
        // MixCardGrade.
        for (i = 0; i < 6; ++i)
        {
            if (ItemCardGrade[i] == true)
            {
                m_GetGrade[i].SetActive(false);
                m_UIfx_BaseButton[i].SetActive(false);
            }
            else
            {
                m_GetGrade[i].SetActive(MixCardGrade[i]);
                m_UIfx_BaseButton[i].SetActive(MixCardGrade[i]);
            }

        }
    }

    /// <summary>
    /// Refreshes item stock and labels without changing the bindings. Item index 10's count goes to
    /// m_Item_0_nCnt and both of its labels, grade item stock goes to m_Item_1_nCnt, and a
    /// bound-item display is hidden when its stock is gone.
    /// </summary>
    public void SetItemBox()
    {
        int count = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nCount;
        m_Item_0_nCnt = count;

        // This only hides; a positive count does not show the object again here.
        if (m_Item_0_nCnt <= 0)
            m_Item_OBJ[0].SetActive(false);

        m_Item_0_Count[0].text =
        m_Item_0_Count[1].text = "x" + m_Item_0_nCnt.ToString();

        m_Item_1_nCnt[1] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nCount;    // 희귀
        m_Item_1_nCnt[2] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nCount;    // 플레
        m_Item_1_nCnt[3] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nCount;    // 전설
        m_Item_1_nCnt[4] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nCount;      // 리미티드
        m_Item_1_nCnt[0] = m_Item_1_nCnt[1] + m_Item_1_nCnt[2] + m_Item_1_nCnt[3] + m_Item_1_nCnt[4];


        // Checks stock of the selected grade item at position + 1. With nothing selected (-1), it
        // reads [0], the total of all four.
        if (m_Item_1_nCnt[m_nItemSelect + 1] <= 0)
            m_Item_OBJ[1].SetActive(false);



        // Label i shows m_Item_1_nCnt[i - 1]: label 2 shows item 9's stock, up to label 5 for item
        // 28. A count of zero hides the label.
        for (int i = 2; i < m_Item_1_Count.Length; ++i)
            Set_ItemCount(i, i - 1);

        // Set_ItemCount ignores index 0, so this call leaves label 0 unchanged.
        Set_ItemCount(0, m_nItemSelect + 2);

        m_Item_TotalCnt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_text1", m_Item_0_nCnt);
        m_Item_TotalCnt[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_text2", m_Item_1_nCnt[0]);
    }

    /// <summary>
    /// Opens the box for item index 10 with that item preselected when any is owned. Otherwise it
    /// starts the outside purchase flow for the MixFortune type. In both cases invites are blocked
    /// through PvPInviteImpossable_Start, which the box's Yes, No and Cancel handlers end.
    /// </summary>
    public void ItemBoxOpen_0()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        if (Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nCount > 0)
        {
            m_ItemBox[0].SetActive(true);
            m_item_0_selete = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nSerialIdx;
        }

        else
        {
            OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.MixFortune;
            OutsidItemBuy_Util.GetInstance().Set_MixFortuneBox();
        }

        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// Purchase answer for item index 10. 0 cancels. Otherwise m_nSend_Type is set to 2 and the
    /// purchase post data is built before ITEM_USEITEMBUY is requested.
    /// </summary>
    public void ItemBuyEvent(int value)
    {
        if (value == 0)
            return;

        Network_Web.Net_Data.GetInstance().m_nSend_Type = 2;
        Network_Web.Net_Data.GetInstance().Web_SetPostData_CardBuy(10, 0);
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMBUY);
    }

    /// <summary>
    /// Same purchase path as ItemBuyEvent, for item index 9.
    /// </summary>
    public void ItemBuyEvent2(int value)
    {
        if (value == 0)
            return;

        Network_Web.Net_Data.GetInstance().m_nSend_Type = 2;
        Network_Web.Net_Data.GetInstance().Web_SetPostData_CardBuy(9, 0);
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMBUY);
    }
    /// <summary>
    /// Toggles the pending choice in the item-10 box between that item's serial and -1. It only
    /// takes effect when ItemBox_0_Yes confirms, and it is ignored when none is owned.
    /// </summary>
    public void ItemBox_0_Select()
    {
        if (m_Item_0_nCnt <= 0)
            return;

        if (m_item_0_selete == -1)
            m_item_0_selete = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nSerialIdx;
        else
            m_item_0_selete = -1;
    }

    /// <summary>
    /// Confirms the item-10 box. With stock and the toggle on, the serial is bound to
    /// m_MixItemSerial1 and its icon and name are shown; otherwise the binding is cleared and its
    /// display hidden.
    /// </summary>
    public void ItemBox_0_Yes()
    {

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        m_ItemBox[0].SetActive(false);

        // Stock is re-read here instead of taken from m_Item_0_nCnt.
        int count = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nCount;

        if (count <= 0)
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = -1;
            return;
        }

        if (m_item_0_selete != -1)
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nSerialIdx;

            int item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nIdx;

            m_Item_OBJ[0].SetActive(true);
            m_ItemTexture[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_icon_" + Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].nIcon.ToString("00"));
            m_Item_Name[0].text = Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].strName;
        }
        else
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = -1;
            m_Item_OBJ[0].SetActive(false);
        }

        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// Declining unbinds item 10, resets the toggle and hides its display.
    /// </summary>
    public void ItemBox_0_No()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        m_ItemBox[0].SetActive(false);
        m_item_0_selete = -1;
        Network_Web.Net_Data.GetInstance().m_MixItemSerial1 = -1;
        m_Item_OBJ[0].SetActive(false);

        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// Cancel closes the box and resets the toggle but keeps any binding already in place.
    /// </summary>
    public void ItemBox_0_Cancel()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        m_ItemBox[0].SetActive(false);
        m_item_0_selete = -1;
        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// Re-reads stock after a purchase and refreshes the item-10 labels, the totals and the
    /// grade-item labels.
    /// </summary>
    public void ItemBuyReflashed()
    {
        m_Item_0_nCnt = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nCount;

        m_Item_1_nCnt[1] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nCount;    // 희귀
        m_Item_1_nCnt[2] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nCount;    // 플레
        m_Item_1_nCnt[3] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nCount;    // 전설
        m_Item_1_nCnt[4] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nCount;      // 리미티드
        m_Item_1_nCnt[0] = m_Item_1_nCnt[1] + m_Item_1_nCnt[2] + m_Item_1_nCnt[3] + m_Item_1_nCnt[4];

        m_Item_0_Count[0].text = "x" + m_Item_0_nCnt.ToString();
        m_Item_0_Count[1].text = "x" + m_Item_0_nCnt.ToString();
        m_Item_TotalCnt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_text1", m_Item_0_nCnt);
        m_Item_TotalCnt[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_text2", m_Item_1_nCnt[0]);


        // This loop starts at 0, so label 1 also gets a value: Set_ItemCount(1, 0) writes the
        // total from m_Item_1_nCnt[0].
        for (int i = 0; i < m_Item_1_Count.Length; ++i)
            Set_ItemCount(i, i - 1);

        // Set_ItemCount ignores index 0, so label 0 is left as it was.
        Set_ItemCount(0, m_nItemSelect + 2);
    }

    /// <summary>
    /// Writes m_Item_1_nCnt[count] into label index and shows it, or hides the label when that
    /// count is zero or less. Example: Set_ItemCount(3, 2) shows item 30's stock on label 3.
    /// </summary>
    void Set_ItemCount(int index, int count)
    {
        if (index == 0)
            return;

        if (m_Item_1_nCnt[count] > 0)
        {
            m_Item_1_Count[index].gameObject.SetActive(true);
            m_Item_1_Count[index].text = "x" + m_Item_1_nCnt[count].ToString();
        }
        else
        {
            m_Item_1_Count[index].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the grade-item box with one position covered. The position comes from Get_Item_Grade
    /// when an owned item fits the cards. Otherwise a bound item keeps m_nItemSelect, and with
    /// nothing bound the first owned item in the order 9, 30, 29, 28 is chosen. With no grade items
    /// at all, a message popup opens instead.
    /// </summary>
    public void ItemBoxOpen_1()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        if (m_Item_1_nCnt[0] > 0)
        {
            // All covers are cleared before the chosen one is switched on, so exactly one shows.
            if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 != -1)
            {
                for (int i = 0; i < m_Item_1_Cover.Length; ++i)
                    m_Item_1_Cover[i].SetActive(false);

                int count = Get_Item_Grade();
                if (count >= 0)
                {
                    m_Item_1_Cover[count].SetActive(true);
                    m_nItemSelect = count;
                }
                else
                {
                    m_Item_1_Cover[m_nItemSelect].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < m_Item_1_Cover.Length; ++i)
                    m_Item_1_Cover[i].SetActive(false);

                int count = Get_Item_Grade();
                if (count >= 0)
                {
                    m_Item_1_Cover[count].SetActive(true);
                    m_nItemSelect = count;
                }
                else if (m_Item_1_nCnt[1] > 0)
                {
                    m_Item_1_Cover[0].SetActive(true);
                    m_nItemSelect = 0;
                }
                else if (m_Item_1_nCnt[2] > 0)
                {
                    m_Item_1_Cover[1].SetActive(true);
                    m_nItemSelect = 1;
                }
                else if (m_Item_1_nCnt[3] > 0)
                {
                    m_Item_1_Cover[2].SetActive(true);
                    m_nItemSelect = 2;
                }
                else if (m_Item_1_nCnt[4] > 0)
                {
                    m_Item_1_Cover[3].SetActive(true);
                    m_nItemSelect = 3;
                }
            }

            // ItemBox_Info fills the description for the position just chosen. Invites stay
            // blocked until Yes, No or Cancel.
            m_ItemBox[1].SetActive(true);
            ItemBox_Info();

            Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.STRENGTH);
       }

        else
        {
            string Message = BpTextResourceManager.GetInstance().GetStringWithKey("combinePopup_text1");
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, Message);
        }

    }

    /// <summary>
    /// Returns the highest position 0–3 whose grade item is owned and whose card grade appears in
    /// the slots: RARE gives 0 with item 9, SP gives 1 with item 30, LEGEND 2 with item 29, ELITE 3
    /// with item 28. count only rises, so slot order does not matter. Example: RARE and LEGEND
    /// cards with items 9 and 29 owned give 2; with only item 9 owned, 0; no match gives -1.
    /// </summary>
    int Get_Item_Grade()
        {
        int count = -1;
        if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo != null && Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length > 0)
        {
            for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                {
                    switch (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].grade)
                    {
                        case (int)EnumList.eCARD_GRADE.RARE:
                            if (m_Item_1_nCnt[1] > 0 && count < 0)
                                count = 0;
                            break;
                        case (int)EnumList.eCARD_GRADE.SP:
                            if (m_Item_1_nCnt[2] > 0 && count < 1)
                                count = 1;
                            break;
                        case (int)EnumList.eCARD_GRADE.LEGEND:
                            if (m_Item_1_nCnt[3] > 0 && count < 2)
                                count = 2;
                            break;
                        case (int)EnumList.eCARD_GRADE.ELITE:
                            if (m_Item_1_nCnt[4] > 0 && count < 3)
                                count = 3;
                            break;
                    }
                }
            }
        }
        return count;
    }
    
    /// <summary>
    /// Confirms the grade-item box. The item at m_nItemSelect is bound into m_MixItemSerial2 and
    /// shown, and -1 clears the binding. CardMixEvnet also calls it to bind a suggested item.
    /// </summary>
    public void ItemBox_1_Yes()
    {
        m_ItemBox[1].SetActive(false);

        int item_index = 0;

        if (m_nItemSelect == 0)
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nSerialIdx;
            item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nIdx;
            m_Item_OBJ[1].SetActive(true);
        }

        else if (m_nItemSelect == 1)
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nSerialIdx;
            item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nIdx;
            m_Item_OBJ[1].SetActive(true);
        }

        else if (m_nItemSelect == 2)
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nSerialIdx;
            item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nIdx;
            m_Item_OBJ[1].SetActive(true);
        }
        else if (m_nItemSelect == 3)
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nSerialIdx;
            item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nIdx;
            m_Item_OBJ[1].SetActive(true);
        }
        else if (m_nItemSelect == -1)
        {
            Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = -1;
            m_Item_OBJ[1].SetActive(false);
        }

        // The icon and name are set only for a real selection.
        if (m_nItemSelect != -1)
        {
            m_Item_OBJ[1].SetActive(true);

            m_ItemTexture[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_icon_" + Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].nIcon.ToString("00"));
            m_Item_Name[1].text = Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].strName;
        }
        m_Item_Box_1_Info[0].text = Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].strName;
        m_Item_Box_1_Info[1].text = Util.Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].strDesc);


        // m_nItemCheck records this confirmed choice for ItemBox_1_No. The markers are recomputed
        // because a bound item can hide lower grades.
        m_nItemCheck = m_nItemSelect;
        Init_ItemCount();
        CheckGetCardGrade();


        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// Declining always unbinds the grade item. m_nItemSelect ends equal to m_nItemCheck, the last
    /// confirmed position, whatever the two tests below find.
    /// </summary>
    public void ItemBox_1_No()
    {
        m_ItemBox[1].SetActive(false);
        if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 == -1)
            m_nItemSelect = -1;

        if (m_nItemCheck != m_nItemSelect)
            m_nItemSelect = m_nItemCheck;

        Network_Web.Net_Data.GetInstance().m_MixItemSerial2 = -1;
        m_Item_OBJ[1].SetActive(false);
        // Markers are recomputed because no item now hides lower grades.
        CheckGetCardGrade();

        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// Cancel closes the box and leaves both the binding and m_nItemSelect as they were.
    /// </summary>
    public void ItemBox_1_Cancel()
    {
        m_ItemBox[1].SetActive(false);

        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// Handles a tap on a grade item position. The button name is the position 0–3, and positions
    /// without stock are ignored. Tapping the covered position uncovers it and sets m_nItemSelect
    /// to -1; tapping another moves the cover there and refreshes the description and counts.
    /// Nothing is bound until Yes.
    /// </summary>
    public void ItemBox_1_Select(GameObject _Button)
    {
        int index = int.Parse(_Button.name);

        if (m_Item_1_nCnt[index + 1] <= 0)
            return;

        if (m_Item_1_Cover[index].activeSelf)
        {
            m_Item_1_Cover[index].SetActive(false);
            m_nItemSelect = -1;

        }
        else
        {
            m_nItemSelect = index;

            for (i = 0; i < m_Item_1_Cover.Length; ++i)
                m_Item_1_Cover[i].SetActive(false);

            m_Item_1_Cover[m_nItemSelect].SetActive(true);
            ItemBox_Info();
            Init_ItemCount();

        }
    }

    /// <summary>
    /// Rewrites all item count labels from current stock. Labels 2–5 show items 9, 30, 29 and 28
    /// even at zero, label 0 copies the selected item's label, and the item-10 and total labels
    /// follow. Label 0 keeps its previous text when nothing is selected.
    /// </summary>
    public void Init_ItemCount()
    {
        m_Item_1_Count[2].text = "x" + Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nCount;    // 희귀
        m_Item_1_Count[3].text = "x" + Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nCount;    // 플레
        m_Item_1_Count[4].text = "x" + Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nCount;    // 전설
        m_Item_1_Count[5].text = "x" + Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nCount;      // 리미티드

        m_Item_1_nCnt[1] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nCount;    // 희귀
        m_Item_1_nCnt[2] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nCount;    // 플레
        m_Item_1_nCnt[3] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nCount;    // 전설
        m_Item_1_nCnt[4] = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nCount;      // 리미티드


        if (m_nItemSelect == 0)
        {
            m_Item_1_Count[0].gameObject.SetActive(true);
            m_Item_1_Count[0].text = m_Item_1_Count[2].text;
        }

        else if (m_nItemSelect == 1)
        {
            m_Item_1_Count[0].gameObject.SetActive(true);
            m_Item_1_Count[0].text = m_Item_1_Count[3].text;
        }

        else if (m_nItemSelect == 2)
        {
            m_Item_1_Count[0].gameObject.SetActive(true);
            m_Item_1_Count[0].text = m_Item_1_Count[4].text;
        }
        else if (m_nItemSelect == 3)
        {
            m_Item_1_Count[0].gameObject.SetActive(true);
            m_Item_1_Count[0].text = m_Item_1_Count[5].text;
        }

        // The total is rebuilt after the four counts, so the CardMixPage_text2 label matches them.
        m_Item_1_nCnt[0] = m_Item_1_nCnt[1] + m_Item_1_nCnt[2] + m_Item_1_nCnt[3] + m_Item_1_nCnt[4];



        int count = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 10).nCount;
        m_Item_0_Count[0].text = "x" + count;
        m_Item_0_Count[1].text = "x" + count;
        m_Item_TotalCnt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_text1", count);
        m_Item_TotalCnt[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_text2", m_Item_1_nCnt[0]);
    }

    /// <summary>
    /// Fills the grade-item box's name and coloured description for m_nItemSelect. With no
    /// selection, item_index stays 0.
    /// </summary>
    public void ItemBox_Info()
    {
        int item_index = 0;
        // The scroll bar goes to 0, except for position 3, which moves it to 1.
        m_ItemBox1_Bar.value = 0;
        if (m_nItemSelect == 0)
        {
            item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 9).nIdx;
        }

        else if (m_nItemSelect == 1)
        {
            item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 30).nIdx;
        }
        else if (m_nItemSelect == 2)
        {
            item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 29).nIdx;
        }

        else if (m_nItemSelect == 3)
        {
            item_index = Data_Base.UserInfo.GetInstance().DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, 28).nIdx;
            m_ItemBox1_Bar.value = 1;
        }

            m_Item_Box_1_Info[0].text = Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].strName;
            m_Item_Box_1_Info[1].text = Util.Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[item_index].strDesc);
        
    }
}
