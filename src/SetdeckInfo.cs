/*
 * Runs a set-deck popup with two pages: a main page and a search page. The main page shows the
 * equipped set deck, a batter and pitcher model in team uniform, and two tabs of deck entries. The
 * search page lists the player's set decks with their stats in a scroll list that can be sorted
 * and filtered. Button callbacks switch pages by toggling the two m_MainBG roots. The search page
 * works on m_SetDeckCopyList, a copy that value_Sort1 or value_Sort2 re-sorts in place using the
 * shared fields m_nSortType_value and m_nSortType, so InitScroll must run after every sort because
 * its row count and rows assume that order.
 */
using UnityEngine;
using System.Collections.Generic;
using Data_Base;

public class SetdeckInfo : MonoBehaviour
{
    /// <summary>
    /// Page roots: index 0 is the main page and index 1 the search page. Start and every page
    /// switch leave exactly one of them active, and CallBackClose uses that to decide between
    /// closing the popup and going back.
    /// </summary>
    public GameObject[] m_MainBG;

    /// <summary>
    /// Contents of the two deck tabs. Whichever is active tells CallBackSetDeckItem which deck
    /// count and which equipped idx from PopupBox to use.
    /// </summary>
    public GameObject[] m_SetDeck;
    /// <summary>
    /// Tab button sprites. The selected tab gets "common_tab_btn_2" and the other gets
    /// "common_tab_btn_1".
    /// </summary>
    public UISprite[] m_SetDeckSprite;
    public UILabel[] m_SetDeckDesc;
    public UITexture m_SetDeckTex;
    public GameObject m_SetDeckCover;
    public UILabel m_SetDeckCoverDesc;
    /// <summary>
    /// The two slots of the detail overlay. Slot 0 shows the clicked entry and slot 1 a
    /// neighbouring entry, each found through children named 0.Team, 1.Name and 2.Check.
    /// </summary>
    public Transform[] m_SetDeckCoverItem;

    /// <summary>
    /// Index 0 is shown when no set deck is equipped, and index 1 when the equipped deck's logo,
    /// name, check and description are shown.
    /// </summary>
    public GameObject[] m_WearBG;
    public UITexture m_SelectTeam;
    public UILabel m_SelectName;
    public UISprite m_SelectCheck;
    public UILabel m_SelectDesc;

    /// <summary>
    /// Labels filled from the keys SetDeck_text1 upward in Start. Index 2 is rewritten again by
    /// CallBackSelectCard and CallBackResetShow.
    /// </summary>
    public UILabel[] m_TextList;
    /// <summary>
    /// Anchors for the menu models: index 0 parents the pitcher and index 1 the batter, both
    /// created by SetModel.
    /// </summary>
    public GameObject[] m_Character;
    private MenuBatter m_BICharacter;
    private MenuPitcher m_PICharacter;

    public UITexture m_SearchTeam;
    public UILabel m_SearchName;
    /// <summary>
    /// Stat cells for the equipped deck on the search page, kept in step with m_SearchTitle. The
    /// first five are tinted cyan, the last is plain and the rest are green.
    /// </summary>
    public UILabel[] m_SearchValue;
    public UILabel[] m_SearchTitle;

    public UIDraggablePanel2 m_Scroll;
    /// <summary>
    /// Column headers of the search list, one per sort column. Header i shows the key
    /// SetDeck_text(i+6) plus a direction arrow.
    /// </summary>
    public UILabel[] m_SearchTitle2;
    /// <summary>
    /// Filter readouts: index 0 shows the team filter and index 1 the year filter.
    /// </summary>
    public UILabel[] m_SearchText;

    /// <summary>
    /// Working copy of PlayerData's set deck list. As a separate List it can be sorted without
    /// reordering PlayerData's list, so positions in it must be mapped back through GetSetDeckIdx
    /// before indexing m_SetDeckList.
    /// </summary>
    private List<Data_Base.stSETDECKDATA> m_SetDeckCopyList;

    public int[] m_nSerchIdx;
    /// <summary>
    /// Search filter: [0] is a team index in DB numbering and [1] is a year. -1 in a slot turns
    /// that filter off, both in InitScroll's count and in the comparers.
    /// </summary>
    public int[] m_nSortType = new int[2];

    /// <summary>
    /// One direction flag per sort column 0 to 8. When a column's flag is false, its next click
    /// sorts descending and the header shows ▲; when true, the next click sorts ascending and the
    /// header shows ▼.
    /// </summary>
    private bool[] m_bCheckSort = new bool[9];
    /// <summary>
    /// Column the comparers sort by: 0 to 7 pick a stat and 8 picks the sort field.
    /// </summary>
    private int m_nSortType_value = 8;

    private static SetdeckInfo pInstance = null;
    /// <summary>
    /// Finds the scene instance on first use and caches it. OnDestroy clears the cache, so a later
    /// popup is searched for again.
    /// </summary>
    public static SetdeckInfo GetInstance()
    {
        if (pInstance == null)
            pInstance = FindObjectOfType(typeof(SetdeckInfo)) as SetdeckInfo;
        return pInstance;
    }

    void OnDestroy()
    {
        if (pInstance != null) pInstance = null;
    }

    /// <summary>
    /// Builds the main page: creates or re-dresses the models, fills the texts, takes the list
    /// copy, clears the filters and shows the equipped deck if there is one.
    /// </summary>
    void Start()
    {
        // Marks the popup as open on the menu director. CallBackClose clears this flag again.
        Director.MenuDirector.GetInstance().m_bSetDeck = true;

        SetModel();
        // Label i gets the key SetDeck_text(i+1), so m_TextList[0] reads SetDeck_text1.
        for (int i = 0; i < m_TextList.Length; i++)
            m_TextList[i].text = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 1));

        // The copy is taken at most once per instance, and CallBackMainSearch reuses it.
        if (m_SetDeckCopyList == null)
            m_SetDeckCopyList = new List<stSETDECKDATA>(PlayerData.GetInstance().m_SetDeckList);

        m_nSerchIdx = new int[4];
        m_nSerchIdx[0] = -1;
        m_nSerchIdx[1] = -1;
        m_nSerchIdx[2] = -1;
        m_nSerchIdx[3] = -1;

        // Both filters start off, so the first InitScroll counts every entry whose idx is below
        // 400.
        m_nSortType[0] = -1;
        m_nSortType[1] = -1;

        m_MainBG[0].SetActive(true);
        m_MainBG[1].SetActive(false);

        // A positive equipped idx means a deck is worn. GetSetDeckIdx turns that idx into a
        // position in m_SetDeckList, which SetDeckItem expects.
        if (Util.PopupBox.GetInstance().m_nCheckIdx2[0] > 0)
        {
            SetDeckItem(PlayerData.GetInstance().GetSetDeckIdx(Util.PopupBox.GetInstance().m_nCheckIdx2[0]));
            m_WearBG[0].SetActive(false);
            m_WearBG[1].SetActive(true);
        }
        else
        {
            m_WearBG[0].SetActive(true);
            m_WearBG[1].SetActive(false);
        }
        m_SetDeckDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_SetDeck_label2");

        // Binds child labels named Setdeck_00 to Setdeck_06 to their text keys.
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Setdeck_00", "Setdeck_text18");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Setdeck_01", "setdeck_search_text1");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Setdeck_02", "Setdeck_text19");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Setdeck_03", "CardMixEffect_label2");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Setdeck_04", "CardMixEffect_label0");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Setdeck_05", "Setdeck_text20");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Setdeck_06", "SetDeck_text4");
    }

    void Update()
    {

    }

    /// <summary>
    /// Shows tab 1, hides tab 2 and the detail overlay, and swaps the tab sprites.
    /// </summary>
    public void CallBackSetDeckTab1(GameObject _btn)
    {
        m_SetDeck[0].SetActive(true);
        m_SetDeck[1].SetActive(false);
        m_SetDeckCover.SetActive(false);

        m_SetDeckSprite[0].spriteName = "common_tab_btn_2";
        m_SetDeckSprite[1].spriteName = "common_tab_btn_1";

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        if (!Director.MenuDirector.GetInstance().m_bTutorial)
        {
            // Random.Range with int arguments excludes the upper bound, so nRand is 0 or 1 and
            // each cheer has an even chance. No cheer plays during the tutorial.
            int nRand = Random.Range(0, 2);
            switch (nRand)
            {
                case 0: Sound_Control.GetInstance().Play_Cheer(2510); break;
                case 1: Sound_Control.GetInstance().Play_Cheer(2511); break;
            }
        }
    }

    /// <summary>
    /// Shows tab 2 and loads its description text and texture from the asset bundle.
    /// </summary>
    public void CallBackSetDeckTab2(GameObject _btn)
    {
        m_SetDeck[0].SetActive(false);
        m_SetDeck[1].SetActive(true);

        m_SetDeckSprite[0].spriteName = "common_tab_btn_1";
        m_SetDeckSprite[1].spriteName = "common_tab_btn_2";

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        // Resets ScrollBar2, found under the button's parent, to 0 so the list shows from its
        // start.
        ObjectTools.findChild<UIScrollBar>(_btn.transform.parent.gameObject, "ScrollBar2").value = 0f;

        m_SetDeckDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_SetDeck_label3");
        m_SetDeckTex.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/T_SetDeck02"));
    }

    /// <summary>
    /// On the main page this closes the whole popup and restores the menu state. On the search page
    /// it only goes back to the main page.
    /// </summary>
    public void CallBackClose(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

        if (m_MainBG[0].activeSelf == true)
        {
            // Resets network menu flags before the popup is removed.
            Network_Web.Net_Data.GetInstance().nGuerrillaCheck = -1;
            Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;

            // The popup's index is read from the parent object's name; int.Parse throws if that
            // name is not a number.
            int nIndex = int.Parse(_Button.transform.parent.name);

            // Re-enables the web view of the page underneath. On the shop page this happens only
            // when its middle tab is not 0.
            if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
            {
                if (NewShopPage.GetInstance().m_nMiddleTab != 0)
                    NewShopPage.GetInstance().WebViewEnable(0);
            }
            else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
            {
                HaveItemPage.GetInstance().WebEnableEvent(0);
            }

            // Clears the team-manager selection (-1) and tab (0) on the menu director before the
            // popup is deleted.
            Director.MenuDirector.GetInstance().m_nTeamManagerPlayer = -1;
            Director.MenuDirector.GetInstance().m_nTeamManagerTab = 0;

            Director.MenuDirector.GetInstance().m_bSetDeck = false;
            Util.PopupBox.GetInstance().DeletePopup(nIndex);
        }
        else
        {
            // On the search page, Close returns to the main page and keeps the popup open.
            m_MainBG[0].SetActive(true);
            m_MainBG[1].SetActive(false);
        }
    }

    /// <summary>
    /// Instantiates the batter and pitcher models only once, then re-dresses both in the player's
    /// league team on every call. CallBackResetShow uses this to undo a preview.
    /// </summary>
    public void SetModel()
    {
        if (m_BICharacter == null)
        {
            // The batter is parented under m_Character[1] with a fixed local pose and a scale of
            // 80. The pitcher below is parented under m_Character[0] with a mirrored offset.
            GameObject batterModel = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Batterlow"));
            batterModel.transform.parent = m_Character[1].transform;
            batterModel.transform.localPosition = new Vector3(20f, -110f, 0f);
            batterModel.transform.localRotation = Quaternion.Euler(new Vector3(0f, 144f - 0.2f, 0f));
            batterModel.transform.localScale = new Vector3(80f, 80f, 80f);
            m_BICharacter = batterModel.GetComponent<MenuBatter>();

            GameObject pitcherModel = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Pitcherlow"));
            pitcherModel.transform.parent = m_Character[0].transform;
            pitcherModel.transform.localPosition = new Vector3(-20f, -110f, 0f);
            pitcherModel.transform.localRotation = Quaternion.Euler(new Vector3(0f, 200f, 0f));
            pitcherModel.transform.localScale = new Vector3(80f, 80f, 80f);
            m_PICharacter = pitcherModel.GetComponent<MenuPitcher>();
        }

        // Both models take the league team's db_idx, so any uniform previewed by
        // CallBackSelectCard is replaced.
        m_BICharacter.Change_TeamImageCreate(PlayerData.GetInstance().GetMyLeagueTeam().db_idx, false, true);
        m_PICharacter.Change_TeamImageCreate(PlayerData.GetInstance().GetMyLeagueTeam().db_idx, false, true);
    }

    public void SetModelVisible(bool _bShow)
    {
        m_Character[0].SetActive(_bShow);
        m_Character[1].SetActive(_bShow);
    }

    /// <summary>
    /// Opens the detail overlay for the clicked entry, whose list position is the button name, and
    /// pairs it with a neighbour. The neighbour is the next entry, or the previous one when the
    /// clicked entry is the last of the active tab.
    /// </summary>
    public void CallBackSetDeckItem(GameObject _btn)
    {
        int nNVal = 0;
        int nId = int.Parse(_btn.name);
        int nType = 0;
        m_SetDeckCover.SetActive(true);

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        // Row 0 puts the clicked entry at y 135 and the next entry below it at y -135. Row 1, used
        // for the last entry, puts the clicked entry at y 76 and the previous entry above it at y
        // 135.
        Vector3[,] v3_ItemPos = new Vector3[,]
        {
            { new Vector3(1f, 135f, 0f), new Vector3(1f, -135f, 0f)  },
            { new Vector3(1f, 76f, 0f), new Vector3(1f, 135f, 0f)  }
        };

        if (m_SetDeck[0].activeSelf == true)
        {
            // Example: with m_nSetDeckCount1 = 5 and nId = 4, row 1 is used and nNVal = 3. With
            // nId = 2, row 0 is used and nNVal = 3.
            if (nId == Util.PopupBox.GetInstance().m_nSetDeckCount1 - 1)
            {
                m_SetDeckCoverItem[0].localPosition = v3_ItemPos[1, 0];
                m_SetDeckCoverItem[1].localPosition = v3_ItemPos[1, 1];
                nNVal = nId - 1;
            }
            else
            {
                m_SetDeckCoverItem[0].localPosition = v3_ItemPos[0, 0];
                m_SetDeckCoverItem[1].localPosition = v3_ItemPos[0, 1];
                nNVal = nId + 1;
            }

            // The equipped idx for the active tab: m_nCheckIdx2[0] for tab 1 and m_nCheckIdx2[1]
            // for tab 2.
            nType = Util.PopupBox.GetInstance().m_nCheckIdx2[0];
        }
        else
        {
            if (nId == Util.PopupBox.GetInstance().m_nSetDeckCount2 - 1)
            {
                m_SetDeckCoverItem[0].localPosition = v3_ItemPos[1, 0];
                m_SetDeckCoverItem[1].localPosition = v3_ItemPos[1, 1];
                nNVal = nId - 1;
            }
            else
            {
                m_SetDeckCoverItem[0].localPosition = v3_ItemPos[0, 0];
                m_SetDeckCoverItem[1].localPosition = v3_ItemPos[0, 1];
                nNVal = nId + 1;
            }

            nType = Util.PopupBox.GetInstance().m_nCheckIdx2[1];
        }

        int nTeam = Database.GetInstance().GetTeamIndexDBToClient(PlayerData.GetInstance().m_SetDeckList[nId].team[0]);
        if (Game_Setting.Get_Local().Equals("kr")) //한국버전일 경우
        {
            // Client team indexes outside 0 to 17 collapse to 18, except 22 and 23. For example,
            // -1 and 20 both become 18, while 22 stays 22.
            if (nTeam > 17 || nTeam < 0)
            {
                if (nTeam != 22 && nTeam != 23)
                    nTeam = 18;
            }
        }

        ObjectTools.findChild<UITexture>(m_SetDeckCoverItem[0].gameObject, "0.Team").mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nTeam, true));
        ObjectTools.findChild<UILabel>(m_SetDeckCoverItem[0].gameObject, "1.Name").text = PlayerData.GetInstance().m_SetDeckList[nId].name;

        // The check icon is lit only when the entry's idx equals the equipped idx of the active
        // tab.
        if (nType == PlayerData.GetInstance().m_SetDeckList[nId].idx)
            ObjectTools.findChild<UISprite>(m_SetDeckCoverItem[0].gameObject, "2.Check").spriteName = "common_check_icon";
        else
            ObjectTools.findChild<UISprite>(m_SetDeckCoverItem[0].gameObject, "2.Check").spriteName = "common_check_icon_off";

        // The description goes through ChangeStringColorFormat before display.
        m_SetDeckCoverDesc.text = Util.Utility.GetInstance().ChangeStringColorFormat(PlayerData.GetInstance().m_SetDeckList[nId].desc);


        // The neighbour entry gets the same logo clamp, name and check logic in slot 1.
        nTeam = Database.GetInstance().GetTeamIndexDBToClient(PlayerData.GetInstance().m_SetDeckList[nNVal].team[0]);
        if (nTeam > 17 || nTeam < 0)
        {
            if (nTeam != 22 && nTeam != 23)
                nTeam = 18;
        }
        ObjectTools.findChild<UITexture>(m_SetDeckCoverItem[1].gameObject, "0.Team").mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nTeam, true));
        ObjectTools.findChild<UILabel>(m_SetDeckCoverItem[1].gameObject, "1.Name").text = PlayerData.GetInstance().m_SetDeckList[nNVal].name;

        if (nType == PlayerData.GetInstance().m_SetDeckList[nNVal].idx)
            ObjectTools.findChild<UISprite>(m_SetDeckCoverItem[1].gameObject, "2.Check").spriteName = "common_check_icon";
        else
            ObjectTools.findChild<UISprite>(m_SetDeckCoverItem[1].gameObject, "2.Check").spriteName = "common_check_icon_off";
    }

    public void CallBackSetDeckItemClose()
    {
        m_SetDeckCover.SetActive(false);

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
    }

    /// <summary>
    /// Fills the equipped panel from the entry at position nSel in m_SetDeckList; nSel is a
    /// position, not an idx. The check compares against the tab-1 equipped idx only.
    /// </summary>
    public void SetDeckItem(int nSel)
    {
        int nCheck = Util.PopupBox.GetInstance().m_nCheckIdx2[0];

        int nTeam = 0;
        nTeam = Database.GetInstance().GetTeamIndexDBToClient(PlayerData.GetInstance().m_SetDeckList[nSel].team[0]);
        if (Game_Setting.Get_Local().Equals("kr")) //한국버전일 경우
        {
            // Same clamp rule as in CallBackSetDeckItem: values outside 0 to 17 become 18 unless
            // they are 22 or 23.
            if (nTeam > 17 || nTeam < 0)
            {
                if (nTeam != 22 && nTeam != 23) //드림스 이스턴이랑 웨스턴이 아니면
                    nTeam = 18;
            }
        }

        m_SelectTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nTeam, true));
        m_SelectName.text = PlayerData.GetInstance().m_SetDeckList[nSel].name;

        if (nCheck == PlayerData.GetInstance().m_SetDeckList[nSel].idx)
            m_SelectCheck.spriteName = "common_check_icon";
        else
            m_SelectCheck.spriteName = "common_check_icon_off";

        m_SelectDesc.text = Util.Utility.GetInstance().ChangeStringColorFormat(PlayerData.GetInstance().m_SetDeckList[nSel].desc);
    }

    /// <summary>
    /// Opens the search page. It takes the list copy if Start did not, sorts it ascending by the
    /// sort field, then refreshes the equipped summary, rows and headers in that order.
    /// </summary>
    public void CallBackMainSearch()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

        m_MainBG[0].SetActive(false);
        m_MainBG[1].SetActive(true);

        if (m_SetDeckCopyList == null)
            m_SetDeckCopyList = new List<stSETDECKDATA>(PlayerData.GetInstance().m_SetDeckList);

        int i = 0;
        // Every column's direction is reset, so each header starts at ▲ and each column's first
        // click sorts descending.
        for (i = 0; i < 9; ++i)
        {
            m_bCheckSort[i] = false;
        }

        // Setting flag 8 true forces the branch below to choose value_Sort1, so the page always
        // opens ascending by the sort field. The flip then leaves flag 8 false, so header 8 shows
        // ▲.
        m_bCheckSort[8] = true;

        m_nSortType_value = 8;

        if (m_bCheckSort[m_nSortType_value])
        {
            m_SetDeckCopyList.Sort(value_Sort1);
        }
        else
        {
            m_SetDeckCopyList.Sort(value_Sort2);
        }

        m_bCheckSort[m_nSortType_value] = !m_bCheckSort[m_nSortType_value];

        SetSearchMySetdeck();
        InitScroll();
        SetScrollTitle();
    }

    /// <summary>
    /// Previews a deck picked from the search list. It shows the deck on the main page and dresses
    /// both models in its uniform without equipping it.
    /// </summary>
    public void CallBackSelectCard(GameObject _obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

        // The row index comes from the parent's name, which InitScroll sets to the row index. That
        // index is a position in the sorted copy.
        int nNum = int.Parse(_obj.transform.parent.name);

        m_MainBG[0].SetActive(true);
        m_MainBG[1].SetActive(false);

        // The copy's idx is mapped back to a position in PlayerData's list, because the two lists
        // are ordered differently.
        SetDeckItem(PlayerData.GetInstance().GetSetDeckIdx(m_SetDeckCopyList[nNum].idx));
        m_WearBG[0].SetActive(false);
        m_WearBG[1].SetActive(true);

        // The models take the deck's uniform value minus 6000000. Passing false as the last
        // argument differs from SetModel's call.
        m_BICharacter.Change_TeamImageCreate(m_SetDeckCopyList[nNum].uniform - 6000000, false, false);
        m_PICharacter.Change_TeamImageCreate(m_SetDeckCopyList[nNum].uniform - 6000000, false, false);

        m_TextList[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("SetDeck_text16");
        // The preview texts use SetDeck_text16 and SetDeck_text17, with the deck's name inserted
        // into the latter.
        m_SetDeckDesc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("SetDeck_text17", m_SetDeckCopyList[nNum].name);
    }

    /// <summary>
    /// Returns to the main page and restores what Start showed: the equipped deck or the empty
    /// panel, league uniforms and the default heading.
    /// </summary>
    public void CallBackResetShow()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

        m_MainBG[0].SetActive(true);
        m_MainBG[1].SetActive(false);

        if (Util.PopupBox.GetInstance().m_nCheckIdx2[0] > 0)
        {
            SetDeckItem(PlayerData.GetInstance().GetSetDeckIdx(Util.PopupBox.GetInstance().m_nCheckIdx2[0]));
            m_WearBG[0].SetActive(false);
            m_WearBG[1].SetActive(true);


            // The equipped deck's name is inserted into the Jp_text91 message. Jp_text92 is used
            // when nothing is equipped.
            m_SetDeckDesc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text91", PlayerData.GetInstance().m_SetDeckList[PlayerData.GetInstance().GetSetDeckIdx(Util.PopupBox.GetInstance().m_nCheckIdx2[0])].name);
        }
        else
        {
            m_WearBG[0].SetActive(true);
            m_WearBG[1].SetActive(false);

            m_SetDeckDesc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text92");
        }

        // Re-dresses both models in the league team, undoing any preview from CallBackSelectCard.
        SetModel();

        m_TextList[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("SetDeck_text3");
    }

    /// <summary>
    /// Fills the search page's top row with the equipped deck's logo, name and stats. When nothing
    /// is equipped, it shows placeholder text with a dash in every stat cell.
    /// </summary>
    private void SetSearchMySetdeck()
    {
        int nIndex = PlayerData.GetInstance().GetSetDeckIdx(Util.PopupBox.GetInstance().m_nCheckIdx2[0]);
        // GetSetDeckIdx gives a negative result when the equipped idx has no matching deck. This
        // also covers the case where nothing is equipped.
        if (0 <= nIndex)
        {
            int nTeam = 0;
            int i = 0;

            nTeam = Database.GetInstance().GetTeamIndexDBToClient(PlayerData.GetInstance().m_SetDeckList[nIndex].team[0]);
            if (Game_Setting.Get_Local().Equals("kr")) //한국버전일 경우
            {
                if (nTeam > 17 || nTeam < 0)
                {
                    if (nTeam != 22 && nTeam != 23) //드림스 이스턴이랑 웨스턴이 아니면
                        nTeam = 18;
                }
            }

            m_SearchTeam.gameObject.SetActive(true);
            // The name sits at x -264 next to the logo and moves to x -275 when the logo is
            // hidden.
            m_SearchName.transform.localPosition = new Vector3(-264f, 0f, 0f);
            m_SearchTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nTeam, true));
            m_SearchName.text = PlayerData.GetInstance().m_SetDeckList[nIndex].name;
            // Stat order pow, con, spd, thro, def, cont, fast, total matches the header keys
            // SetDeck_text6 to SetDeck_text13 and the comparers' cases 0 to 7.
            int[] tempValue = new int[]{ 
                PlayerData.GetInstance().m_SetDeckList[nIndex].pow,
                PlayerData.GetInstance().m_SetDeckList[nIndex].con,
                PlayerData.GetInstance().m_SetDeckList[nIndex].spd,
                PlayerData.GetInstance().m_SetDeckList[nIndex].thro,
                PlayerData.GetInstance().m_SetDeckList[nIndex].def,
                PlayerData.GetInstance().m_SetDeckList[nIndex].cont,
                PlayerData.GetInstance().m_SetDeckList[nIndex].fast,
                PlayerData.GetInstance().m_SetDeckList[nIndex].total
            };

            // Each cell is wrapped in NGUI color markup, [RRGGBB] to start and [-] to end. For
            // example, i = 0 gives a cyan value and the title SetDeck_text6, the last index is
            // plain, and indexes 5 up to the last are green.
            for (i = 0; i < m_SearchValue.Length; ++i)
            {
                if (i < 5)
                {
                    m_SearchValue[i].text = string.Format("[96EEFE]{0}[-]", tempValue[i]);
                    m_SearchTitle[i].text = string.Format("[96EEFE]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
                }
                else if (i == m_SearchValue.Length - 1)
                {
                    m_SearchValue[i].text = string.Format("{0}", tempValue[i]);
                    m_SearchTitle[i].text = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6));
                }
                else
                {
                    m_SearchValue[i].text = string.Format("[C8FB9E]{0}[-]", tempValue[i]);
                    m_SearchTitle[i].text = string.Format("[C8FB9E]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
                }
            }
        }
        else
        {
            // Without an equipped deck, the logo object is hidden and the name is built from two
            // text keys joined with no separator.
            m_SearchTeam.gameObject.SetActive(false);
            m_SearchName.transform.localPosition = new Vector3(-275f, 0f, 0f);

            m_SearchTeam.mainTexture = null;
            m_SearchTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(19, true));
            m_SearchName.text = string.Format("{0}{1}", BpTextResourceManager.GetInstance().GetStringWithKey("Popup_Help_text7"), BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0"));

            for (int i = 0; i < m_SearchValue.Length; ++i)
            {
                if (i < 5)
                {
                    m_SearchTitle[i].text = string.Format("[96EEFE]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
                    m_SearchValue[i].text = string.Format("[96EEFE]-[-]");
                }
                else if (i == m_SearchValue.Length - 1)
                {
                    m_SearchTitle[i].text = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6));
                    m_SearchValue[i].text = string.Format("-");
                }
                else
                {
                    m_SearchTitle[i].text = string.Format("[C8FB9E]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
                    m_SearchValue[i].text = string.Format("-");
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the search scroll list. It counts the entries that pass the filters, then lets the
    /// list create that many rows, filling row k from position k of the sorted copy.
    /// </summary>
    private void InitScroll()
    {
        int nTeam = 0;
        int i = 0;
        GameObject scr = null;
        UISprite list = null;
        UILabel value = null;
        int[] tempValue = new int[8];
        int nCnt = 0;

        // The count only works because the comparers have already placed idx-over-400 entries last
        // and team and year matches first. That makes the first nCnt positions exactly the
        // filtered entries.
        for (i = 0; i < m_SetDeckCopyList.Count; ++i)
        {
            // Entries with idx 400 or more are never counted.
            if (m_SetDeckCopyList[i].idx < 400)
            {
                // With both filters on, an entry must match team and year. With one filter on,
                // only that field is checked.
                if (m_nSortType[0] == -1 && m_nSortType[1] == -1)
                {
                    ++nCnt;
                }
                else if (m_nSortType[0] != -1 && m_nSortType[1] != -1)
                {
                    if (m_SetDeckCopyList[i].team[0] == m_nSortType[0])
                    {
                        if (m_SetDeckCopyList[i].year == m_nSortType[1])
                        {
                            ++nCnt;
                        }
                    }
                }
                else if (m_nSortType[0] != -1)
                {
                    if (m_SetDeckCopyList[i].team[0] == m_nSortType[0])
                    {
                        ++nCnt;
                    }
                }
                else
                {
                    if (m_SetDeckCopyList[i].year == m_nSortType[1])
                    {
                        ++nCnt;
                    }
                }
            }
        }

        // Puts the list panel one depth above the popup's own panel so the rows draw on top.
        m_Scroll.GetComponent<UIPanel>().depth = m_MainBG[0].transform.parent.GetComponent<UIPanel>().depth + 1;
        // Each row callback receives the row index and reads m_SetDeckCopyList at that same index.
        m_Scroll.Init(nCnt, delegate(UIListItem item, int index)
        {
            scr = item.Target;
            // The row is named with its index so CallBackSelectCard can parse it back from the
            // button's parent.
            scr.transform.name = index.ToString();
            scr.transform.localScale = Vector3.one;

            list = ObjectTools.findChild<UISprite>(scr, "0.List");
            // The row's button sends its message to this popup, which handles it in
            // CallBackSelectCard.
            list.GetComponent<UIButtonMessage>().target = this.gameObject;

            // Rows alternate shades: even rows use 0.35 grey and odd rows 0.7 grey.
            if (index % 2 == 0)
                list.color = new Color(0.35f, 0.35f, 0.35f);
            else
                list.color = new Color(0.7f, 0.7f, 0.7f);

            nTeam = 0;
            nTeam = Database.GetInstance().GetTeamIndexDBToClient(m_SetDeckCopyList[index].team[0]);
            // Same team clamp as SetDeckItem: outside 0 to 17 becomes 18 unless the value is 22 or
            // 23.
            if (nTeam > 17 || nTeam < 0)
            {
                if (nTeam != 22 && nTeam != 23) //드림스 이스턴이랑 웨스턴이 아니면
                    nTeam = 18;
            }

            ObjectTools.findChild<UITexture>(scr, "team").mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(nTeam, true));
            ObjectTools.findChild<UILabel>(scr, "name").text = m_SetDeckCopyList[index].name;

            tempValue[0] = m_SetDeckCopyList[index].pow;
            tempValue[1] = m_SetDeckCopyList[index].con;
            tempValue[2] = m_SetDeckCopyList[index].spd;
            tempValue[3] = m_SetDeckCopyList[index].thro;
            tempValue[4] = m_SetDeckCopyList[index].def;
            tempValue[5] = m_SetDeckCopyList[index].cont;
            tempValue[6] = m_SetDeckCopyList[index].fast;
            tempValue[7] = m_SetDeckCopyList[index].total;

            // Fills cells Label0 upward, one fewer than the header count, using the same cyan,
            // plain and green tint scheme as the equipped summary.
            for (i = 0; i < m_SearchTitle2.Length - 1; ++i)
            {
                value = ObjectTools.findChild<UILabel>(scr, string.Format("Label{0}", i));
                if (i < 5)
                {
                    value.text = string.Format("[96EEFE]{0}[-]", tempValue[i]);
                }
                else if (i == m_SearchValue.Length - 1)
                {
                    value.text = string.Format("{0}", tempValue[i]);
                }
                else
                {
                    value.text = string.Format("[C8FB9E]{0}[-]", tempValue[i]);
                }
            }

        }, 1f);
    }

    /// <summary>
    /// Redraws every column header with its tint and a direction arrow. The current sort column
    /// gets an extra [FFFF00] yellow tag.
    /// </summary>
    private void SetScrollTitle()
    {
        int i = 0;
        string tempSt = string.Empty;
        for (i = 0; i < m_SearchTitle2.Length; ++i)
        {
            if (m_nSortType_value == i)
                tempSt = "[FFFF00]";
            else
                tempSt = string.Empty;

            if (i < 5)
            {
                // The arrow reflects the flag after the last click: ▼ for true, meaning the column
                // was just sorted descending, and ▲ for false.
                if (m_bCheckSort[i])
                    m_SearchTitle2[i].text = string.Format("[96EEFE]{0}{1} ▼[-]", tempSt, BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
                else
                    m_SearchTitle2[i].text = string.Format("[96EEFE]{0}{1} ▲[-]", tempSt, BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
            }
            else if (i == m_SearchTitle2.Length - 1 ||
                     i == m_SearchTitle2.Length - 2)
            {
                if (m_bCheckSort[i])
                    m_SearchTitle2[i].text = string.Format("{0}{1} ▼", tempSt, BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
                else
                    m_SearchTitle2[i].text = string.Format("{0}{1} ▲", tempSt, BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
            }
            else
            {
                if (m_bCheckSort[i])
                    m_SearchTitle2[i].text = string.Format("[C8FB9E]{0}{1} ▼[-]", tempSt, BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
                else
                    m_SearchTitle2[i].text = string.Format("[C8FB9E]{0}{1} ▲[-]", tempSt, BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("SetDeck_text{0}", i + 6)));
            }
        }
    }

    /// <summary>
    /// Sorts by the column whose index is the button's name. The sort direction depends on that
    /// column's flag, which is then flipped, and the rows and headers are rebuilt.
    /// </summary>
    public void CallBackSort(GameObject _obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        int nIndex = int.Parse(_obj.name);

        m_nSortType_value = nIndex;

        // Example: a column that has not been clicked yet has flag false, so value_Sort2 sorts it
        // descending and the flag becomes true (▼). The next click sorts ascending with
        // value_Sort1 and sets the flag back to false (▲).
        if (m_bCheckSort[nIndex])
        {
            m_SetDeckCopyList.Sort(value_Sort1);
        }
        else
        {
            m_SetDeckCopyList.Sort(value_Sort2);
        }

        m_bCheckSort[nIndex] = !m_bCheckSort[nIndex];
        InitScroll();
        SetScrollTitle();
    }

    public void CallBackPopupBtn()
    {
        // Asks PopupBox to open its set-deck search popup.
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

        Util.PopupBox.GetInstance().SetSetDeckSearch();
    }

    /// <summary>
    /// Applies a team and year filter. _team uses client numbering and is turned into DB numbering
    /// so it can be compared with team[0]; -1 in either argument leaves that filter off.
    /// </summary>
    public void SetSearchText(int _team, int _year)
    {
        m_nSortType[0] = Database.GetInstance().GetTeamIndexClientToDB(_team);
        m_nSortType[1] = _year;

        // The team label uses the all-teams key for -1, dedicated keys for 22 and 23, and
        // otherwise an indexed key looked up with _team.
        if (_team == -1)
        {
            m_SearchText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixEffect_label2");
        }
        else if (_team == 22)
        {
            m_SearchText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_SHORT_EAST");
        }
        else if (_team == 23)
        {
            m_SearchText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_SHORT_WEST");
        }
        else
        {
            m_SearchText[0].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", _team);
        }

        if (_year == -1)
        {
            m_SearchText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixEffect_label0");
        }
        else
        {
            m_SearchText[1].text = _year.ToString();
        }

        // The inverted test repeats the current column's last direction without flipping its flag.
        // A false flag, meaning last sorted ascending, sorts with value_Sort1 again, so the
        // headers stay valid and are not redrawn.
        if (!m_bCheckSort[m_nSortType_value])
        {
            m_SetDeckCopyList.Sort(value_Sort1);
        }
        else
        {
            m_SetDeckCopyList.Sort(value_Sort2);
        }

        // The rows are rebuilt so the count reflects the new filter and the new order.
        InitScroll();
    }

    /// <summary>
    /// Ascending comparer for m_SetDeckCopyList. Entries with idx over 400 go last, ordered by idx.
    /// The others come team-filter matches first, then year-filter matches, then by the chosen stat
    /// ascending, then by idx ascending.
    /// </summary>
    int value_Sort1(stSETDECKDATA pNote1, stSETDECKDATA pNote2)
    {
        int nValue1 = 0;
        int nValue2 = 0;

        // m_nSortType_value picks the compared field. A value outside 0 to 8 leaves both values 0,
        // so idx alone decides.
        switch (m_nSortType_value)
        {
            case 0:
                nValue1 = pNote1.pow;
                nValue2 = pNote2.pow;
                break;
            case 1:
                nValue1 = pNote1.con;
                nValue2 = pNote2.con;
                break;
            case 2:
                nValue1 = pNote1.spd;
                nValue2 = pNote2.spd;
                break;
            case 3:
                nValue1 = pNote1.thro;
                nValue2 = pNote2.thro;
                break;
            case 4:
                nValue1 = pNote1.def;
                nValue2 = pNote2.def;
                break;
            case 5:
                nValue1 = pNote1.cont;
                nValue2 = pNote2.cont;
                break;
            case 6:
                nValue1 = pNote1.fast;
                nValue2 = pNote2.fast;
                break;
            case 7:
                nValue1 = pNote1.total;
                nValue2 = pNote2.total;
                break;
            case 8:
                nValue1 = pNote1.sort;
                nValue2 = pNote2.sort;
                break;
        }

        // The idx-over-400 block is checked before any filter or stat, so those entries stay at
        // the end of both sort directions.
        if (pNote1.idx > 400 && pNote2.idx > 400)
            return pNote1.idx.CompareTo(pNote2.idx);
        else if (pNote1.idx > 400)
            return 1;
        else if (pNote2.idx > 400)
            return -1;

        // When both entries match the team filter, the year filter splits them next. Then the stat
        // decides.
        if (pNote1.team[0] == m_nSortType[0] && pNote2.team[0] == m_nSortType[0])
        {
            if (pNote1.year == m_nSortType[1] && pNote2.year == m_nSortType[1])
            {
                // Example with column 0 (pow): pow 50 sorts before pow 70. With equal pow, the
                // lower idx comes first.
                if (nValue1 < nValue2)
                {
                    return -1;
                }
                else if (nValue1 > nValue2)
                {
                    return 1;
                }

                if (pNote1.idx < pNote2.idx)
                {
                    return -1;
                }
                else if (pNote1.idx > pNote2.idx)
                {
                    return 1;
                }
                return 0;
            }
            else
            {
                // Only one entry matches the year filter, so that entry goes first.
                if (pNote1.year == m_nSortType[1])
                    return -1;
                else if (pNote2.year == m_nSortType[1])
                    return 1;

                if (nValue1 < nValue2)
                {
                    return -1;
                }
                else if (nValue1 > nValue2)
                {
                    return 1;
                }

                if (pNote1.idx < pNote2.idx)
                {
                    return -1;
                }
                else if (pNote1.idx > pNote2.idx)
                {
                    return 1;
                }
                return 0;
            }
        }
        else
        {
            // Only one entry matches the team filter, so that entry goes first regardless of year
            // or stat.
            if (pNote1.team[0] == m_nSortType[0])
                return -1;
            else if (pNote2.team[0] == m_nSortType[0])
                return 1;

            if (pNote1.year == m_nSortType[1] && pNote2.year == m_nSortType[1])
            {
                if (nValue1 < nValue2)
                {
                    return -1;
                }
                else if (nValue1 > nValue2)
                {
                    return 1;
                }

                if (pNote1.idx < pNote2.idx)
                {
                    return -1;
                }
                else if (pNote1.idx > pNote2.idx)
                {
                    return 1;
                }
                return 0;
            }
            else
            {
                if (pNote1.year == m_nSortType[1])
                    return -1;
                else if (pNote2.year == m_nSortType[1])
                    return 1;

                if (nValue1 < nValue2)
                {
                    return -1;
                }
                else if (nValue1 > nValue2)
                {
                    return 1;
                }

                if (pNote1.idx < pNote2.idx)
                {
                    return -1;
                }
                else if (pNote1.idx > pNote2.idx)
                {
                    return 1;
                }
                return 0;
            }
        }
    }

    /// <summary>
    /// Descending counterpart of value_Sort1. The partitioning is the same, but the stat and the
    /// idx tie-break are reversed, so pow 70 sorts before pow 50.
    /// </summary>
    int value_Sort2(stSETDECKDATA pNote1, stSETDECKDATA pNote2)
    {
        int nValue1 = 0;
        int nValue2 = 0;

        switch (m_nSortType_value)
        {
            case 0:
                nValue1 = pNote1.pow;
                nValue2 = pNote2.pow;
                break;
            case 1:
                nValue1 = pNote1.con;
                nValue2 = pNote2.con;
                break;
            case 2:
                nValue1 = pNote1.spd;
                nValue2 = pNote2.spd;
                break;
            case 3:
                nValue1 = pNote1.thro;
                nValue2 = pNote2.thro;
                break;
            case 4:
                nValue1 = pNote1.def;
                nValue2 = pNote2.def;
                break;
            case 5:
                nValue1 = pNote1.cont;
                nValue2 = pNote2.cont;
                break;
            case 6:
                nValue1 = pNote1.fast;
                nValue2 = pNote2.fast;
                break;
            case 7:
                nValue1 = pNote1.total;
                nValue2 = pNote2.total;
                break;
            case 8:
                nValue1 = pNote1.sort;
                nValue2 = pNote2.sort;
                break;
        }

        // The idx-over-400 block keeps ascending idx order even in this descending comparer.
        if (pNote1.idx > 400 && pNote2.idx > 400)
            return pNote1.idx.CompareTo(pNote2.idx);
        else if (pNote1.idx > 400)
            return 1;
        else if (pNote2.idx > 400)
            return -1;

        if (pNote1.team[0] == m_nSortType[0] && pNote2.team[0] == m_nSortType[0])
        {
            if (pNote1.year == m_nSortType[1] && pNote2.year == m_nSortType[1])
            {
                // A higher stat comes first. Ties go to the higher idx.
                if (nValue1 > nValue2)
                {
                    return -1;
                }
                else if (nValue1 < nValue2)
                {
                    return 1;
                }

                if (pNote1.idx > pNote2.idx)
                {
                    return -1;
                }
                else if (pNote1.idx < pNote2.idx)
                {
                    return 1;
                }
                return 0;
            }
            else
            {
                if (pNote1.year == m_nSortType[1])
                    return -1;
                else if (pNote2.year == m_nSortType[1])
                    return 1;

                if (nValue1 > nValue2)
                {
                    return -1;
                }
                else if (nValue1 < nValue2)
                {
                    return 1;
                }

                if (pNote1.idx > pNote2.idx)
                {
                    return -1;
                }
                else if (pNote1.idx < pNote2.idx)
                {
                    return 1;
                }

                return 0;
            }
        }
        else
        {
            if (pNote1.team[0] == m_nSortType[0])
                return -1;
            else if (pNote2.team[0] == m_nSortType[0])
                return 1;

            if (pNote1.year == m_nSortType[1] && pNote2.year == m_nSortType[1])
            {
                if (nValue1 > nValue2)
                {
                    return -1;
                }
                else if (nValue1 < nValue2)
                {
                    return 1;
                }

                if (pNote1.idx > pNote2.idx)
                {
                    return -1;
                }
                else if (pNote1.idx < pNote2.idx)
                {
                    return 1;
                }
                return 0;
            }
            else
            {
                if (pNote1.year == m_nSortType[1])
                    return -1;
                else if (pNote2.year == m_nSortType[1])
                    return 1;

                if (nValue1 > nValue2)
                {
                    return -1;
                }
                else if (nValue1 < nValue2)
                {
                    return 1;
                }

                if (pNote1.idx > pNote2.idx)
                {
                    return -1;
                }
                else if (pNote1.idx < pNote2.idx)
                {
                    return 1;
                }

                return 0;
            }
        }
    }
}
