/*
 * Runs a card-collection screen with three tabs. Tab 0 lists all cards, filtered by a year/team
 * popup. Tab 1 lists one year-and-team set and offers a reward once every card in it is owned. Tab
 * 2 lists server-supplied event books, and each one opens a popup showing its cards. Start
 * localizes labels, builds all three scrolling lists and then chooses the opening tab. Every list
 * draws its rows in a callback given to UIDraggablePanel2.Init and reads the shared PlayerData
 * collection, which SetCollectionSort reorders before each build. Each reward handler writes
 * Net_Data.m_nBookType and m_nBookIndex and then sends GAME_PLAYERBOOKREWARD.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Network_Web;
using UIManager;

public class BookPage : MonoBehaviour
{
	private static BookPage pInstance = null;
    public static BookPage GetInstance()
    {
        // The search runs on every call, even when pInstance is already set. The name lookup below
        // is used only when FindObjectOfType returns nothing.
        pInstance = FindObjectOfType(typeof(BookPage)) as BookPage;
        if (pInstance == null)
        {
            pInstance = GameObject.Find("0.BookPage").GetComponent<BookPage>();
        }
        return pInstance;
    }

    void OnDestroy()
    {
        // Clears the static reference so GetInstance does not keep returning a destroyed
        // component.
        pInstance = null;
    }

	void OnEnable()
	{
		// Runs each time the object becomes active, not just once, so the top frame is switched to
		// mode 16 whenever this screen is shown again.
		Frame_Top.GetInstance().InitFrameTop(16);
	}
	
    /// <summary>
    /// These three arrays are indexed by tab number 0 to 2. setTabBtn updates entry i of all three
    /// together, so each array needs at least three entries in the same order.
    /// </summary>
    public GameObject[] m_BookPage;
    public UISprite[] m_BookButton;
    public GameObject[] m_BTabBtnAnim;

    public UIDraggablePanel2 m_ScrollAllBook;
    public UIDraggablePanel2 m_ScrollBook;
    public UIDraggablePanel2 m_ScrollEventBook;
    public UIDraggablePanel2 m_ScrollEventPopup;

    public UILabel m_BookCount;
    public UILabel m_BookCount2;
    public UILabel m_BookSelect1;
    public UILabel m_BookSelect2;
    public UILabel m_BookSelect3;
    public UITexture m_BookSelectTeam;
    public UISprite m_BookSelectCheck;
    public UIButtonMessage m_BookRewardMessage;
    public UILabel m_BookRewardText;
    public GameObject m_BookRewardCover;

    public GameObject m_EventPopup;

    public GameObject m_SortPopup;
    public UILabel m_AllSortTitle;
    public GameObject m_AllSortYear;
    public GameObject m_AllSortTeam;
    public UILabel[] m_AllSortTitle2;
    public UILabel[] m_AllSortYearText;
    public UILabel[] m_AllSortTeamText;
    public UISprite[] m_AllSortYearSprite;
    public UISprite[] m_AllSortTeamSprite;

    public UILabel m_SortTitle;

    public GameObject m_bNewIcon_EvnetBook;
	public UISprite m_icon;

	// 합성
	public GameObject Mixbutton;

    /// <summary>
    /// m_bReword is recalculated by each InitBookList call. m_bPage becomes true after the first
    /// TabBtnSprite call, so the tab sound is skipped only for that first call.
    /// </summary>
    private bool m_bReword = true, m_bPage = false;
    /// <summary>
    /// Field initializers run when the component is constructed, before Start. UserInfo must
    /// already hold the user's team by then, or every selection starts from whatever team index it
    /// has at that moment.
    /// </summary>
    private int m_nSelAllYear = 2013, m_nSelAllTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex;
	/// <summary>
	/// m_nBeforeAll* holds the filter that was last applied with CallBackSearch, while m_nSelAll*
	/// holds the choice being edited in the popup. CallBackShowPopup restores the highlight from
	/// the committed pair.
	/// </summary>
	private int m_nBeforeAllYear = 2013, m_nBeforeAllTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex;
	/// <summary>
	/// Year and team for the single-set tab. These fields are private, and nothing in this class
	/// changes them after initialization, so that tab always shows this one set.
	/// </summary>
	private int m_nSelYear = 2013, m_nSelTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex;
	
	/// <summary>
	/// Number of entries the most recently built card list counted. CallBackSelectCard uses it as
	/// the upper bound for a clicked position, so whichever list was built last decides which
	/// clicks get through.
	/// </summary>
	private int m_nSortMax = 0;
	private int m_nEventListIndex = 0;

    private int m_nDayCount = 0, m_nMax = 0;
    private int[,] m_nIndex = null;
    private GameObject m_pEventBookSubBox = null, m_pEventBookListSubBox = null;

    private int[] revSpritePos = { 167, -8, 0, -325, -56, 0, -243, -56, 0 };

    /// <summary>
    /// Sprite name that marks a disabled filter button. The click handlers compare a button's
    /// sprite to this name and ignore the click on a match.
    /// </summary>
    private string m_strDisName = "common_inbox_50";

	private void Start()
	{
		// For one locale and version string combination, the mix button is hidden before anything
		// else is set up.
		if( Game_Setting.Get_Local().Equals("tw") && GameVersion.version.Equals("2.0.3") ){
			Mixbutton.SetActive(false);
		}

		// StartYear must be set before InitSortPopup runs, because it is the year stored in row 0
		// of PlayerData.m_nCheckYear. For example, with "kr" the year 2015 maps to row 2015 − 1982
		// = 33. Any other locale leaves StartYear at 0.
		switch(Game_Setting.Get_Local())
		{
		case "kr":
			StartYear = 1982;
			break;
		case "tw":
			StartYear = 1984;
			break;
		}

		UILabel hengeLabel = ObjectTools.findChild< UILabel > (m_BookButton[0].gameObject,"MissionPage_label10",true);
		UILabel mixtureLabel = ObjectTools.findChild< UILabel > (m_BookButton[2].gameObject,"MissionPage_label12",true);
		UILabel missionLabel = ObjectTools.findChild< UILabel > (m_BookPage[0],"MissionPage_label7",true);

		// Sets two labels under the parent object by key. The three label lookups above can return
		// null, so each of them is checked before its text is set.
		Util.Utility.GetInstance().SetLabel(transform.parent.gameObject,"TeamPage_label5","HaveItemPage_label1");
		Util.Utility.GetInstance().SetLabel(transform.parent.gameObject,"TeamPage_label6","NewFriendManagePage_label28");

		if(hengeLabel != null){
			hengeLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_label10");
		}
		if(mixtureLabel != null){
			mixtureLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_label12");
		}
		if(missionLabel != null){
			missionLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_label7");
		}

        // The event popup starts hidden. The lists are built in this order: sort popup, all-cards
        // list, set list, event list. InitAllBookList and InitBookList both call SetCollectionSort
        // on the same shared collection, so the set-list sort is the one left in place afterwards.
        m_EventPopup.SetActive(false);

        InitSortPopup();
        InitAllBookList(m_nSelAllYear, m_nSelAllTeam);
        InitBookList(m_nSelYear, m_nSelTeam);
        InitEventBookList();

        // CallBackBook selects tab 0 and sets the title. The value Net_Data.achieveListSubPage can
        // then move the view: 2 reselects tab 0 and 3 opens the event tab. Any other value stays
        // on tab 0.
        CallBackBook();

        if (Net_Data.GetInstance().achieveListSubPage == 2)
        {
            CallBackAllBookBtn();
        }
        else if (Net_Data.GetInstance().achieveListSubPage == 3)
        {
            CallBackEventBtn();
        }

        // Hides the loading indicator once all lists have been set up.
        Indicator.GetInstance().setMainVisible(false);
	}

    /// <summary>
    /// Allocates a 2 × m_nMax table on the first call only, so a later change to m_nMax does not
    /// resize it. An argument of -1 resets both rows to -1. An argument of 0 or 1 resets only that
    /// row.
    /// </summary>
    public void InitIndex(int _index = -1)
    {
        if (m_nIndex == null)
        {
            m_nIndex = new int[2, m_nMax];
        }

        if (_index == -1)
        {
            for (int i = 0; i < m_nMax; i++)
            {
                m_nIndex[0, i] = -1;
                m_nIndex[1, i] = -1;
            }
        }
        else
        {
            for (int i = 0; i < m_nMax; i++)
            {
                m_nIndex[_index, i] = -1;
            }
        }
    }

    /// <summary>
    /// Year of row 0 in m_nCheckYear. Start sets it from the locale.
    /// </summary>
    private int StartYear;

    /// <summary>
    /// Fills the year and team filter grids. Slot 0 in each grid means "all". Year slot i (i ≥ 1)
    /// shows NOW_YEAR − (i − 1), so slot 1 is the current year and slot 2 the year before. Team
    /// slot i shows client team index i − 1. Every label gets an eight-character NGUI color prefix
    /// such as "[b8bdc9]" or "[ffff00]". SetYearSelect and SetTeamSelect remove that prefix with
    /// Substring(8) before recoloring.
    /// </summary>
    public void InitSortPopup()
    {
        int i = 0;
        int j = 0;
        int k = 0;

        Data_Base.PlayerData pData = Data_Base.PlayerData.GetInstance();
	
		BpTextResourceManager _BpText = BpTextResourceManager.GetInstance();

        // The popup headers show the current filter. The team name comes from a string table,
        // indexed by converting the stored database team index to a client index.
        m_AllSortTitle2[0].text = _BpText.GetStringWithKey("MissionPage_text4", m_nSelAllYear);
        m_AllSortTitle2[1].text = _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelAllTeam));

        for (i = 0; i < m_AllSortYearText.Length; i++)
        {
            m_AllSortYearSprite[i].spriteName = "common_list_bg_S";
            m_AllSortTeamSprite[i].spriteName = "common_list_bg_S";

            if (i == 0)
            {             
                m_AllSortYearText[i].text = _BpText.GetStringWithKey("MissionPage_text5");
                m_AllSortTeamText[i].text = _BpText.GetStringWithKey("MissionPage_text6");

                // A value of -1 means "all" for both year and team, and it highlights slot 0 with
                // the alternate text.
                if (m_nSelAllYear == -1)
                {
                    m_AllSortYearSprite[i].spriteName = "common_list_bg_S_me";
                    m_AllSortYearText[i].text = _BpText.GetStringWithKey("MissionPage_text7");
                }
                if (m_nSelAllTeam == -1)
                {
                    m_AllSortTeamSprite[i].spriteName = "common_list_bg_S_me";
                    m_AllSortTeamText[i].text = _BpText.GetStringWithKey("MissionPage_text8");
                }
            }
            else
            {
                // Slots for years earlier than START_YEAR are left blank. For example, if NOW_YEAR
                // is 2015 and START_YEAR is 2013, slots 1 to 3 hold 2015 to 2013 and later slots
                // are empty.
                if (Data_Base.PlayerData.NOW_YEAR - (i - 1) >= Data_Base.PlayerData.START_YEAR)
                {
                    m_AllSortYearText[i].text = string.Format("[b8bdc9]{0}", (Data_Base.PlayerData.NOW_YEAR - (i - 1)));

                    if (m_nSelAllYear == Data_Base.PlayerData.NOW_YEAR - (i - 1))
                    {
                        m_AllSortYearSprite[i].spriteName = "common_list_bg_S_me";
                        m_AllSortYearText[i].text = string.Format("[ffff00]{0}", (Data_Base.PlayerData.NOW_YEAR - (i - 1)));
                    }
                }
                else
                {
                    m_AllSortYearText[i].text = string.Empty;
                }

                // The "kr" locale fills team slots while 85 + (i − 1) ≤ 108, which means slots 1
                // to 24. Other locales fill slots 1 to 5 only.
                if (Game_Setting.Get_Local().Equals("kr"))
                {
                    if (85 + (i - 1) <= 108)
                    {
                        m_AllSortTeamText[i].text = string.Format("[b8bdc9]{0}", _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", i - 1));

                        if (m_nSelAllTeam == Data_Base.Database.GetInstance().GetTeamIndexClientToDB(i - 1))
                        {
                            m_AllSortTeamSprite[i].spriteName = "common_list_bg_S_me";
                            m_AllSortTeamText[i].text = string.Format("[ffff00]{0}", _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", i - 1));
                        }
                    }
                    else
                    {
                        m_AllSortTeamText[i].text = string.Empty;
                    }
                }
                else
                {
                    if (i <= 5)
                    {
                        m_AllSortTeamText[i].text = string.Format("[b8bdc9]{0}", _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", i - 1));

                        if (m_nSelAllTeam == Data_Base.Database.GetInstance().GetTeamIndexClientToDB(i - 1))
                        {
                            m_AllSortTeamSprite[i].spriteName = "common_list_bg_S_me";
                            m_AllSortTeamText[i].text = string.Format("[ffff00]{0}", _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", i - 1));
                        }
                    }
                    else
                    {
                        m_AllSortTeamText[i].text = string.Empty;
                    }
                }

                // If a team is selected, year slot i is disabled and then the full scan re-enables
                // every year row that lists that team. Because the scan runs again on each
                // iteration, a slot disabled here is re-enabled if the team appears in its year.
                // Row k maps to slot NOW_YEAR + 1 − START_YEAR − (k − index). For example,
                // NOW_YEAR 2015, START_YEAR 2013 and StartYear 1982 give index 31, and row 31 maps
                // to slot 3.
                if (m_nSelAllTeam > 0)
                {
                    m_AllSortYearSprite[i].spriteName = m_strDisName;
                    //초기화
                    int index = Data_Base.PlayerData.START_YEAR - StartYear;
                    for (k = index; k < pData.bookYearCount; k++)
                    {
                        for (j = 0; j < pData.bookTeamCount; j++)
                        {
                            if (pData.m_nCheckYear[k, j] != 0 && pData.m_nCheckYear[k, j] == m_nSelAllTeam)
                            {
                                m_AllSortYearSprite[Data_Base.PlayerData.NOW_YEAR + 1 - Data_Base.PlayerData.START_YEAR - (k - index)].spriteName = "common_list_bg_S";
                                break;
                            }
                        }
                    }
                }

                // If a year is selected, team slot i stays enabled only when that year's row of
                // m_nCheckYear holds a non-zero database team index whose client index equals i −
                // 1.
                if (m_nSelAllYear > 0)
                {
                    m_AllSortTeamSprite[i].spriteName = m_strDisName;

                    for (j = 0; j < pData.bookTeamCount; j++)
                    {
                        if (pData.m_nCheckYear[m_nSelAllYear - StartYear, j] != 0 &&
                            Data_Base.Database.GetInstance().GetTeamIndexDBToClient(pData.m_nCheckYear[m_nSelAllYear - StartYear, j]) == i - 1)
                        {
                            m_AllSortTeamSprite[i].spriteName = "common_list_bg_S";
                            break;
                        }
                    }
                }
            }
        }

        // The popup is left closed, with the year page showing.
        m_AllSortYear.SetActive(true);
        m_AllSortTeam.SetActive(false);
        m_SortPopup.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the all-cards panel. An entry counts when its team matches (or nTeam is -1) and its
    /// year matches, is 0, or nYear is -1. Rows hold seven cards, so 15 matches give 15 / 7 = 2
    /// plus 1 for the remainder, which is 3 rows.
    /// </summary>
    public void InitAllBookList(int nYear, int nTeam)
    {
        int i = 0, nCur = 0;

        int ListMax = 0;
	
		BpTextResourceManager _BpText = BpTextResourceManager.GetInstance();

		Data_Base.BatterInfo pBat = null;
		Data_Base.PitcherInfo pPit = null;
		
        GameObject card = null, disCard = null;

        // Reorders the shared collection. Both the counting loop below and the row callback read
        // positions in this sorted order.
        Data_Base.PlayerData.GetInstance().SetCollectionSort(nYear, nTeam);

        // The title key is chosen by which of year and team are -1: key 10 for both, 11 for team
        // only, 12 for year only, and 13 when both are set.
        if (m_nSelAllYear == -1 && m_nSelAllTeam == -1)
        {
            m_AllSortTitle.text = _BpText.GetStringWithKey("MissionPage_text10");
        }
        else if (m_nSelAllYear == -1 && m_nSelAllTeam != -1)
        {
            m_AllSortTitle.text = _BpText.GetStringWithKey("MissionPage_text11",
                _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelAllTeam)));
        }
        else if (m_nSelAllTeam == -1 && m_nSelAllYear != -1)
        {
            m_AllSortTitle.text = _BpText.GetStringWithKey("MissionPage_text12", m_nSelAllYear, _BpText.GetStringWithKey("MissionPage_text19"));
        }
        else
        {
            m_AllSortTitle.text = _BpText.GetStringWithKey("MissionPage_text13", m_nSelAllYear,
                _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelAllTeam)));
        }

        // The counter shows the owned count against the size of the whole collection, not the
        // number of filtered matches.
        m_BookCount.text = string.Format("{0}/{1}", Data_Base.PlayerData.GetInstance().m_nCollectionHaveCount, Data_Base.PlayerData.GetInstance().GetCollection().Count);

        for (i = 0; i < Data_Base.PlayerData.GetInstance().GetCollection().Count; i++)
        {
            if (Data_Base.PlayerData.GetInstance().GetCollection()[i].nTeam == nTeam || nTeam == -1)
            {
                if (Data_Base.PlayerData.GetInstance().GetCollection()[i].nYear != nYear && Data_Base.PlayerData.GetInstance().GetCollection()[i].nYear != 0 && nYear != -1)
                {
                }
                else
                {
                    ListMax++;
                }
            }
        }

        m_nSortMax = ListMax;

        int nMax = ListMax / 7;

        if (ListMax % 7 > 0)
        {
            nMax++;
        }

        if (m_ScrollAllBook.TemplatePrefab == null)
        {
            m_ScrollAllBook.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/BookList");
        }

        // The callback reads GetCollection() whenever UIDraggablePanel2 invokes it, so it sees the
        // order left by the latest SetCollectionSort. It reads by absolute position from index ×
        // 7, so only the first nMax × 7 entries are ever drawn, and the team test hides
        // non-matching entries among them. It also shares i, nCur, card and the player variables
        // with the enclosing method.
        m_ScrollAllBook.Init(nMax, (item, index) =>
        {
            BookList _BookList = item.Target.GetComponent<BookList>();

            // The row name "clip_NNNN" works as a contract. CallBackSelectCard reads the four
            // digits at offset 5 to recover the row number.
            _BookList.transform.name = string.Format("clip_{0:D4}", index);
            _BookList.transform.localScale = Vector3.one;

            _BookList.Init(this.gameObject);

            nCur = index * 7;

            List<Data_Base.stCOLLECTION> pCollection = Data_Base.PlayerData.GetInstance().GetCollection();

            for (i = 0; i < 7; i++)
            {
                if (nCur + i < pCollection.Count)
                {
                    // nType 0 shows the batter slot and hides the pitcher slot. Any other value
                    // does the reverse. Each of the seven positions has both slots, and exactly
                    // one of them is shown.
                    if (pCollection[nCur + i].nType == 0)
                    {
                        card = _BookList.Get_Bat(i);
                        disCard = _BookList.Get_Pit(i);

                        disCard.SetActive(false);

                        if (nCur + i < pCollection.Count)
                        {
                            if (pCollection[nCur + i].nTeam == nTeam || nTeam == -1)
                            {
                                card.SetActive(true);

                                pBat = pCollection[nCur + i].pBat;

								DrawBookCard pCard = card.GetComponent<DrawBookCard> ();
								// The card's max level comes from the collection entry first. It
								// is replaced with the GetMarkingMaxPlayer result only when the
								// player owns the card, and that ownership also controls the
								// second argument to SetCardData.
								pCard.setMaxLv(pCollection[nCur + i].maxLevel);

                                if (Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer(pCollection[nCur + i].nType, pCollection[nCur + i].nIndex))
                                {
									pCard.setMaxLv(Data_Base.PlayerData.GetInstance().GetMarkingMaxPlayer(pCollection[nCur + i].nType, pCollection[nCur + i].nIndex));
									pCard.SetCardData(pBat,true);
                                }
                                else
                                {
									pCard.SetCardData(pBat,false);
                                }
                            }
                            else
                            {
                                card.SetActive(false);
                            }
                        }
                        else
                        {
                            card.SetActive(false);
                        }
                    }
                    else
                    {
                        card = _BookList.Get_Pit(i);
                        disCard = _BookList.Get_Bat(i);

                        disCard.SetActive(false);

                        if (nCur + i < pCollection.Count)
                        {
                            if (pCollection[nCur + i].nTeam == nTeam || nTeam == -1)
                            {
                                card.SetActive(true);
                                
                                pPit = pCollection[nCur + i].pPit;

								DrawBookCard pCard = card.GetComponent<DrawBookCard> ();
								pCard.setMaxLv(pCollection[nCur + i].maxLevel);

                                if (Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer(pCollection[nCur + i].nType, pCollection[nCur + i].nIndex))
                                {
									pCard.setMaxLv(Data_Base.PlayerData.GetInstance().GetMarkingMaxPlayer(pCollection[nCur + i].nType, pCollection[nCur + i].nIndex));
									pCard.SetCardData(pPit,true);
                                }
                                else
                                {
									pCard.SetCardData(pPit,false);
                                }
                            }
                            else
                            {
                                card.SetActive(false);
                            }
                        }
                        else
                        {
                            card.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Positions past the end of the collection hide both slots. They are looked up
                    // by name ("bat" or "pit" plus the position), and each lookup is checked for
                    // null.
                    card = ObjectTools.findChild(_BookList.Get_List(i), string.Format("bat{0}", i), true);
                    disCard = ObjectTools.findChild(_BookList.Get_List(i), string.Format("pit{0}", i), true);

                    if (card != null)
                    {
                        card.SetActive(false);
                    }
                    if (disCard != null)
                    {
                        disCard.SetActive(false);
                    }
                }

            }
        }, 1f);

        // With fewer than five rows, dragging is turned off.
        if (nMax < 5)
        {
            m_ScrollAllBook.enabled = false;
        }
        else
        {
            m_ScrollAllBook.enabled = true;
        }

    }

    /// <summary>
    /// Rebuilds the single-set tab for one year and team. Unlike the all-cards list, the team must
    /// match exactly, while entries with year 0 count for any year. The loop counts owned entries
    /// (nHaveCount) and all matches (nSubCount). One unowned match clears m_bReword.
    /// </summary>
    public void InitBookList(int nYear, int nTeam)
    {
        m_bReword = true;

        int i = 0, nCur = 0, nHaveCount = 0, nSubCount = 0;
		
		BpTextResourceManager _BpText = BpTextResourceManager.GetInstance();
		
		Data_Base.BatterInfo pBat = null;
		Data_Base.PitcherInfo pPit = null;
		
        GameObject card = null, disCard = null, cover = null;

        Data_Base.PlayerData.GetInstance().SetCollectionSort(nYear, nTeam);

        // The short label uses a two-digit year, so 2013 % 100 gives 13.
        m_BookSelect1.text = _BpText.GetStringWithKey("MissionPage_text13", m_nSelYear % 100,
                _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelTeam)));
        m_BookSelect2.text = _BpText.GetStringWithKey("MissionPage_text14", m_nSelYear,
                _BpText.GetStringIndexWithKey("TEAM_SAMSUNG", Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelTeam)));
        m_SortTitle.text = _BpText.GetStringWithKey("MissionPage_text15", m_nSelYear,
            _BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelTeam)));
        m_BookCount2.text = string.Format("{0}/{1}", Data_Base.PlayerData.GetInstance().m_nCollectionHaveCount, Data_Base.PlayerData.GetInstance().GetCollection().Count);

        for (i = 0; i < Data_Base.PlayerData.GetInstance().GetCollection().Count; i++)
        {
            if (Data_Base.PlayerData.GetInstance().GetCollection()[i].nTeam == nTeam)
            {
                if (Data_Base.PlayerData.GetInstance().GetCollection()[i].nYear != nYear &&	Data_Base.PlayerData.GetInstance().GetCollection()[i].nYear != 0)
                {
                }
                else
                {
                    if (!Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer(Data_Base.PlayerData.GetInstance().GetCollection()[i].nType, Data_Base.PlayerData.GetInstance().GetCollection()[i].nIndex))
                    {
                        m_bReword = false;
                    }
                    else
                    {
                        nHaveCount++;
                    }

                    nSubCount++;
                }
            }
        }

        // The reward button starts with no target. It gets a target only when every card is owned
        // and GetCollectionReward(nYear, nTeam) returns false. In every other case the cover stays
        // on.
        m_BookRewardMessage.target = null;

        if (m_bReword)
        {
            if (Data_Base.PlayerData.GetInstance().GetCollectionReward(nYear, nTeam))
            {
                m_BookRewardCover.SetActive(true);
            }
            else
            {
                m_BookRewardMessage.target = this.gameObject;
                m_BookRewardCover.SetActive(false);
            }
        }
        else
        {
            m_BookRewardCover.SetActive(true);
        }

        m_BookSelect3.text = string.Format("({0}/{1})", nHaveCount, nSubCount);
        m_BookSelectTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelTeam), true));
        m_BookRewardText.text = _BpText.GetStringWithKey("MissionPage_text16");

        // The check mark is shown when nHaveCount ≥ nSubCount, which includes an empty set counted
        // as 0/0.
        if (nHaveCount >= nSubCount)
        {
            m_BookSelectCheck.spriteName = "common_check_icon";
        }
        else
        {
            m_BookSelectCheck.spriteName = "common_check_icon_off";
        }

        m_nSortMax = nSubCount;

        int nMax = nSubCount / 7;

        if (nSubCount % 7 > 0)
        {
            nMax++;
        }

        if (m_ScrollBook.TemplatePrefab == null)
        {
            m_ScrollBook.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/BookList");
        }

        // Same row layout as the all-cards panel. Here each card is drawn with DrawPlayerCard, and
        // ownership switches the "MI_HaveMask(Clone)" cover and the PlayerCard_Piece effects. Like
        // the other callback, it reads the shared collection when it is invoked.
        m_ScrollBook.Init(nMax, (item, index) =>
        {
            BookList _BookList = item.Target.GetComponent<BookList>();

            _BookList.transform.name = string.Format("clip_{0:D4}", index);
            _BookList.transform.localScale = Vector3.one;

            _BookList.Init(this.gameObject);

            nCur = index * 7;

            for (i = 0; i < 7; i++)
            {
                if (nCur + i < Data_Base.PlayerData.GetInstance().GetCollection().Count)
                {
                    if (Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].nType == 0)
                    {
                        card = _BookList.Get_Bat(i);
                        disCard = _BookList.Get_Pit(i);

                        disCard.SetActive(false);

                        if (nCur + i < Data_Base.PlayerData.GetInstance().GetCollection().Count)
                        {
                            if (Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].nTeam == nTeam ||
                                nTeam == -1)
                            {
                                card.SetActive(true);

                                pBat = Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].pBat;

                                Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(pBat, card.transform.parent, card, 0, true, false, i);
                                cover = ObjectTools.findChild(card, "MI_HaveMask(Clone)", true);

                                // The card piece is first looked up as a child named like the
                                // card. If that fails, the first PlayerCard_Piece found in the
                                // card's children is used.
                                PlayerCard_Piece pCard = ObjectTools.findChild<PlayerCard_Piece>(card, card.name, true);

                                if (pCard == null)
                                {
                                    pCard = card.GetComponentInChildren<PlayerCard_Piece>();
                                }

                                if (Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer(Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].nType, Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].nIndex))
                                {
                                    cover.SetActive(false);

                                    pCard.SetEffectVisible(true);
                                    pCard.SetCardsetAniActive(true);
                                }
                                else
                                {
                                    cover.SetActive(true);

                                    pCard.SetEffectVisible(false);
                                    pCard.SetCardsetAniActive(false);
                                }
                            }
                            else
                            {
                                card.SetActive(false);
                            }
                        }
                        else
                        {
                            card.SetActive(false);
                        }
                    }
                    else
                    {
                        card = _BookList.Get_Pit(i);
                        disCard = _BookList.Get_Bat(i);

                        disCard.SetActive(false);

                        if (nCur + i < Data_Base.PlayerData.GetInstance().GetCollection().Count)
                        {
                            if (Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].nTeam == nTeam ||
                                nTeam == -1)
                            {
                                card.SetActive(true);

                                pPit = Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].pPit;

                                Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pPit, card.transform.parent, card, 0, true, false, i);
                                cover = ObjectTools.findChild(card, "MI_HaveMask(Clone)", true);

                                PlayerCard_Piece pCard = ObjectTools.findChild<PlayerCard_Piece>(card, card.name, true);

                                if (pCard == null)
                                {
                                    pCard = card.GetComponentInChildren<PlayerCard_Piece>();
                                }

                                if (Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer( Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].nType, Data_Base.PlayerData.GetInstance().GetCollection()[nCur + i].nIndex))
                                {
                                    cover.SetActive(false);
                                    pCard.SetEffectVisible(true);
                                    pCard.SetCardsetAniActive(true);
                                }
                                else
                                {
                                    cover.SetActive(true);

                                    pCard.SetEffectVisible(false);
                                    pCard.SetCardsetAniActive(false);
                                }
                            }
                            else
                            {
                                card.SetActive(false);
                            }
                        }
                        else
                        {
                            card.SetActive(false);
                        }
                    }
                }
                else
                {
                    card = ObjectTools.findChild(_BookList.Get_List(i), string.Format("bat{0}", i), true);
                    disCard = ObjectTools.findChild(_BookList.Get_List(i), string.Format("pit{0}", i), true);

                    if (card != null)
                    {
                        card.SetActive(false);
                    }
                    if (disCard != null)
                    {
                        disCard.SetActive(false);
                    }
                }

            }
        }, 1f);

        if (nMax < 5)
        {
            m_ScrollBook.enabled = false;
        }
        else
        {
            m_ScrollBook.enabled = true;
        }
    }
    

    /// <summary>
    /// Builds one row per event in Net_Data.m_stEventBookList. For each row it counts up to ten
    /// card slots where card_num &gt; 0 and type &lt; 2, shows owned/total and the reward, and then
    /// sets the row's state from the event's sort value.
    /// </summary>
    public void InitEventBookList()
    {
		BpTextResourceManager _BpText = BpTextResourceManager.GetInstance();

        if (m_ScrollEventBook.TemplatePrefab == null)
        {
            m_ScrollEventBook.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/DayList2");
        }

        bool bCheck = false;
        GameObject scr = null, cover;
        UISprite pCheck = null;
        UILabel pButton = null;

        int i = 0, j = 0, nSubCount1 = 0, nSubCount2 = 0;

        UISprite _GoldIcon;

        m_ScrollEventBook.Init(Net_Data.GetInstance().m_stEventBookList.Count, (item, index) =>
        {
            scr = item.Target;

            scr.transform.name = string.Format("clip_{0:D4}", index);
            scr.transform.localScale = Vector3.one;
            
            // The row forwards its click to this object. The row's "clip_NNNN" name is what
            // CallBackEventList and CallBackRewardBtn parse to find the event index.
            scr.GetComponent<UIButtonMessage>().target = this.gameObject;

            i = index;

            ObjectTools.findChild<UILabel>(scr, "NoticeName", true).text = Net_Data.GetInstance().m_stEventBookList[i].name;
            ObjectTools.findChild<UILabel>(scr, "UserLineUp", true).text = Net_Data.GetInstance().m_stEventBookList[i].desc;

            cover = ObjectTools.findChild<UISprite>(scr, "Cover", true).gameObject;

            cover.SetActive(false);

            nSubCount1 = 0;
            nSubCount2 = 0;

            for (j = 0; j < 10; j++)
            {
                if (Net_Data.GetInstance().m_stEventBookList[i].card_num[j] > 0)
                {
                    if (Net_Data.GetInstance().m_stEventBookList[i].type[j] < 2)
                    {
                        if (Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer(Net_Data.GetInstance().m_stEventBookList[i].type[j], Net_Data.GetInstance().m_stEventBookList[i].card_num[j]))
                        {
                            nSubCount1++;
                        }

                        nSubCount2++;
                    }
                }
            }

            _GoldIcon = ObjectTools.findChild<UISprite>(scr, "gold", true);

            ObjectTools.findChild<UILabel>(scr, "KBO_AllCount", true).text = Util.Utility.GetItemBasicName(Net_Data.GetInstance().m_stEventBookList[i].reward_type, Net_Data.GetInstance().m_stEventBookList[i].reward_value, Net_Data.GetInstance().m_stEventBookList[i].reward_count);
            ObjectTools.findChild<UITexture>(scr, "Photo_bg", true).mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(Data_Base.Database.GetInstance().GetTeamIndexDBToClient(Net_Data.GetInstance().m_stEventBookList[i].team), true));
            ObjectTools.findChild<UILabel>(scr, "KBO_Count", true).text = string.Format("({0}/{1})", nSubCount1, nSubCount2);

            pButton = ObjectTools.findChild<UILabel>(scr, "Reward_text", true);
            pButton.text = _BpText.GetStringWithKey("MissionPage_text17");

            // The reward button is locked before the sort switch, so a row that is drawn again
            // starts locked. Only sort value 2 unlocks it.
            ObjectTools.findChild(scr, "Button_Reward_cover", true).SetActive(true);
            ObjectTools.findChild<UIButtonMessage>(scr, "Button_Reward", true).target = null;

			// Each reward type places its icon at a fixed x offset. T_DiamondParam2 keeps whatever
			// position the icon already had, and any other type hides the icon.
			switch(Net_Data.GetInstance().m_stEventBookList[i].reward_type){
				case (int)Data_Base.LCNET_EVENT_CATEGORY_TYPE.T_GOLD : 
					_GoldIcon.gameObject.SetActive(true);
					_GoldIcon.transform.localPosition = new Vector3(23, 10, 0);
					_GoldIcon.spriteName = string.Format("common_gold_2");
					break;
				case (int)Data_Base.LCNET_EVENT_CATEGORY_TYPE.T_ITEM_MONEY : 
					_GoldIcon.gameObject.SetActive(true);
					_GoldIcon.transform.localPosition = new Vector3(43, 10, 0);
					_GoldIcon.spriteName = string.Format("common_gold_1");
					break;
				case (int)Data_Base.LCNET_EVENT_CATEGORY_TYPE.T_Ticket : 
					_GoldIcon.gameObject.SetActive(true);
					_GoldIcon.transform.localPosition = new Vector3(31, 10, 0);
					_GoldIcon.spriteName = string.Format("common_gold_3");
					break;
				case (int)Data_Base.LCNET_EVENT_CATEGORY_TYPE.T_DiamondParam2 : 
					_GoldIcon.gameObject.SetActive(true);
					_GoldIcon.spriteName = string.Format("common_gold_4");
					break;
				default : 
					_GoldIcon.gameObject.SetActive(false);
					break;
			}

            // Sort 0 shows the cover with the check on, sort 1 shows the check off, and sort 2
            // unlocks the reward button and sets bCheck. Other values leave the row as it was
            // drawn above.
            switch (Net_Data.GetInstance().m_stEventBookList[i].sort)
            {
                case 0:
                    pCheck = ObjectTools.findChild<UISprite>(scr, "Check", true);
                    cover.SetActive(true);
                    pCheck.spriteName = "common_check_icon";
                    pCheck.MakePixelPerfect();
                    break;
                case 1:
                    pCheck = ObjectTools.findChild<UISprite>(scr, "Check", true);
                    pCheck.spriteName = "common_check_icon_off";
                    pCheck.MakePixelPerfect();
                    break;
                case 2:
                    ObjectTools.findChild<UIButtonMessage>(scr, "Button_Reward", true).target = this.gameObject;
                    pCheck = ObjectTools.findChild<UISprite>(scr, "Check", true);
                    pCheck.spriteName = "common_check_icon";
                    pCheck.MakePixelPerfect();
                    ObjectTools.findChild(scr, "Button_Reward_cover", true).SetActive(false);
                    bCheck = true;
                    break;
                default:
                    break;
            }
        }, 1f);

        // bCheck is set only inside the row callback, so the new-icon flag reflects only the rows
        // whose callback has run by the time Init returns.
        if (bCheck)
        {
            Net_Data.GetInstance().m_bNewIcon_EvnetBook = true;
        }
        else
        {
            Net_Data.GetInstance().m_bNewIcon_EvnetBook = false;
        }

        // With fewer than six events, dragging is turned off.
        if (Net_Data.GetInstance().m_stEventBookList.Count < 6)
        {
            m_ScrollEventBook.enabled = false;
        }
        else
        {
            m_ScrollEventBook.enabled = true;
        }

        m_bNewIcon_EvnetBook.SetActive(Net_Data.GetInstance().m_bNewIcon_EvnetBook);
    }

    /// <summary>
    /// Fills the event popup for the event at _index. It repeats the row's counting and reward-icon
    /// logic, then builds a card list with nSubCount2 entries.
    /// </summary>
    private void InitEventPopup(int _index)
    {
        int nSel = _index;

        ObjectTools.findChild<UILabel>(m_EventPopup, "NoticeName", true).text = Net_Data.GetInstance().m_stEventBookList[nSel].name;
        ObjectTools.findChild<UILabel>(m_EventPopup, "UserLineUp", true).text = Net_Data.GetInstance().m_stEventBookList[nSel].desc;
        ObjectTools.findChild<UILabel>(m_EventPopup, "desc_main", true).text = Net_Data.GetInstance().m_stEventBookList[nSel].name;
        ObjectTools.findChild<UILabel>(m_EventPopup, "desc_sub", true).text = Net_Data.GetInstance().m_stEventBookList[nSel].desc_sub;
        ObjectTools.findChild<UITexture>(m_EventPopup, "Photo_bg", true).mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(Data_Base.Database.GetInstance().GetTeamIndexDBToClient(Net_Data.GetInstance().m_stEventBookList[nSel].team), true));

        int i = 0, j = 0, nSubCount1 = 0, nSubCount2 = 0;

        for (i = 0; i < 10; i++)
        {
            if (Net_Data.GetInstance().m_stEventBookList[nSel].card_num[i] > 0)
            {
                if (Net_Data.GetInstance().m_stEventBookList[nSel].type[i] < 2)
                {
                    if (Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer(Net_Data.GetInstance().m_stEventBookList[nSel].type[i], Net_Data.GetInstance().m_stEventBookList[nSel].card_num[i]))
                    {
                        nSubCount1++;
                    }

                    nSubCount2++;
                }
            }
        }

        ObjectTools.findChild<UILabel>(m_EventPopup, "KBO_AllCount", true).text = Util.Utility.GetItemBasicName(Net_Data.GetInstance().m_stEventBookList[nSel].reward_type, Net_Data.GetInstance().m_stEventBookList[nSel].reward_value, Net_Data.GetInstance().m_stEventBookList[nSel].reward_count);
        ObjectTools.findChild<UILabel>(m_EventPopup, "KBO_Count", true).text = string.Format("({0}/{1})", nSubCount1, nSubCount2);

        GameObject card = null, disCard = null, cover = null;

        Data_Base.BatterInfo pBat = null;
        Data_Base.PitcherInfo pPit = null;

        UISprite pCheck = null;
        UILabel pButton = null;

        pButton = ObjectTools.findChild<UILabel>(m_EventPopup, "MissionPage_label16", true);
        pButton.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text18");

        // The popup's reward button is locked first. Only sort value 2 gives it a target and hides
        // its cover.
        ObjectTools.findChild<UIButtonMessage>(m_EventPopup, "Button_Reward", true).target = null;
        ObjectTools.findChild(m_EventPopup, "Button_Reward_cover", true).SetActive(true);

			switch(Net_Data.GetInstance().m_stEventBookList[nSel].reward_type){
				case (int)Data_Base.LCNET_EVENT_CATEGORY_TYPE.T_GOLD : 
					m_icon.gameObject.SetActive(true);
					m_icon.transform.localPosition = new Vector3(23, 10, 0);
					m_icon.spriteName = string.Format("common_gold_2");
					break;
				case (int)Data_Base.LCNET_EVENT_CATEGORY_TYPE.T_ITEM_MONEY : 
					m_icon.gameObject.SetActive(true);
					m_icon.transform.localPosition = new Vector3(43, 10, 0);
					m_icon.spriteName = string.Format("common_gold_1");
					break;
				case (int)Data_Base.LCNET_EVENT_CATEGORY_TYPE.T_Ticket : 
					m_icon.gameObject.SetActive(true);
					m_icon.transform.localPosition = new Vector3(31, 10, 0);
					m_icon.spriteName = string.Format("common_gold_3");
					break;
				case (int)Data_Base.LCNET_EVENT_CATEGORY_TYPE.T_DiamondParam2 : 
					m_icon.gameObject.SetActive(true);
					m_icon.spriteName = string.Format("common_gold_4");
					break;
				default : 
					m_icon.gameObject.SetActive(false);
					break;
			}

        switch (Net_Data.GetInstance().m_stEventBookList[nSel].sort)
        {
            case 0:
                pCheck = ObjectTools.findChild<UISprite>(m_EventPopup, "Check", true);
                pCheck.spriteName = "common_check_icon";
                pCheck.MakePixelPerfect();
                break;
            case 1:
                pCheck = ObjectTools.findChild<UISprite>(m_EventPopup, "Check", true);
                pCheck.spriteName = "common_check_icon_off";
                pCheck.MakePixelPerfect();
                break;
            case 2:
                ObjectTools.findChild<UIButtonMessage>(m_EventPopup, "Button_Reward", true).target = this.gameObject;
                pCheck = ObjectTools.findChild<UISprite>(m_EventPopup, "Check", true);
                pCheck.spriteName = "common_check_icon";
                pCheck.MakePixelPerfect();
                ObjectTools.findChild(m_EventPopup, "Button_Reward_cover", true).SetActive(false);
                break;
            default:
                break;
        }

        if (m_ScrollEventPopup.TemplatePrefab == null)
        {
            m_ScrollEventPopup.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/EventBookList");
        }

        // The item index is used directly as the slot index into card_num and type, so the popup
        // shows slots 0 to nSubCount2 − 1. Type 0 draws a batter and type 1 a pitcher. When a slot
        // fails the tests, the code falls through below and hides both cards. The name
        // "clip_subNNNN" is parsed by CallBackSelectCard2.
        m_ScrollEventPopup.Init(nSubCount2, (item, index) =>
        {
            EventBookList _EventBookList = item.Target.GetComponent<EventBookList>();

            _EventBookList.transform.name = string.Format("clip_sub{0:D4}", index);
            _EventBookList.transform.localScale = Vector3.one;

            _EventBookList.Init(this.gameObject);
            
            if (index < nSubCount2)
            {
                if (Net_Data.GetInstance().m_stEventBookList[nSel].card_num[index] > 0)
                {
                    if (Net_Data.GetInstance().m_stEventBookList[nSel].type[index] < 2)
                    {
                        if (Net_Data.GetInstance().m_stEventBookList[nSel].type[index] == 0)
                        {
                            card = _EventBookList.Get_Bat();
                            disCard = _EventBookList.Get_Pit();

                            disCard.SetActive(false);

                            card.SetActive(true);

                            pBat = Data_Base.PlayerData.GetInstance().GetBatterByIndex(Net_Data.GetInstance().m_stEventBookList[nSel].card_num[index]);

                            Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(pBat, card.transform.parent, card, 0, true, false, index);
                            cover = ObjectTools.findChild(card, "MI_HaveMask(Clone)", true);

                            PlayerCard_Piece pCard = ObjectTools.findChild<PlayerCard_Piece>(card, card.name, true);

                            if (pCard == null)
                            {
                                pCard = card.GetComponentInChildren<PlayerCard_Piece>();
                            }

                            if (Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer(Net_Data.GetInstance().m_stEventBookList[nSel].type[index], Net_Data.GetInstance().m_stEventBookList[nSel].card_num[index]))
                            {
                                cover.SetActive(false);

                                pCard.SetEffectVisible(true);
                                pCard.SetCardsetAniActive(true);
                            }
                            else
                            {
                                cover.SetActive(true);

                                pCard.SetEffectVisible(false);
                                pCard.SetCardsetAniActive(false);
                            }
                        }
                        else
                        {
                            card = _EventBookList.Get_Pit();
                            disCard = _EventBookList.Get_Bat();

                            disCard.SetActive(false);

                            card.SetActive(true);

                            pPit = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(Net_Data.GetInstance().m_stEventBookList[nSel].card_num[index]);

                            Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pPit, card.transform.parent, card, 0, true, false, index);

                            cover = ObjectTools.findChild(card, "MI_HaveMask(Clone)", true);

                            PlayerCard_Piece pCard = ObjectTools.findChild<PlayerCard_Piece>(card, card.name, true);

                            if (pCard == null)
                            {
                                pCard = card.GetComponentInChildren<PlayerCard_Piece>();
                            }

                            if (Data_Base.PlayerData.GetInstance().GetMarkingHavePlayer(Net_Data.GetInstance().m_stEventBookList[nSel].type[index], Net_Data.GetInstance().m_stEventBookList[nSel].card_num[index]))
                            {
                                cover.SetActive(false);

                                pCard.SetEffectVisible(true);
                                pCard.SetCardsetAniActive(true);
                            }
                            else
                            {
                                cover.SetActive(true);

                                pCard.SetEffectVisible(false);
                                pCard.SetCardsetAniActive(false);
                            }
                        }

                        return;
                    }
                }
            }

            card = _EventBookList.Get_Pit();
            disCard = _EventBookList.Get_Bat();

            if (disCard != null)
            {
                disCard.SetActive(false);
            }

            if (card != null)
            {
                card.SetActive(false);
            }
        }, 1f);

        // With fewer than eight cards, dragging is turned off.
        if (nSubCount2 < 8)
        {
            m_ScrollEventPopup.enabled = false;
        }
        else
        {
            m_ScrollEventPopup.enabled = true;
        }

        // The scrollbar is reset to the top each time the popup is filled.
        ObjectTools.findChild<UIScrollBar>(m_EventPopup, "EventScrollBar", true).value = 0.0f;
    }

    public void CallBackListInfo(GameObject obj)
    {
    }

    /// <summary>
    /// Tab 0 is the all-cards page, tab 1 the single set and tab 2 the event books.
    /// </summary>
    public void CallBackAllBookBtn()
    {
        TabBtnSprite(1, 0);
    }

    public void CallBackBookBtn()
    {
        TabBtnSprite(1, 1);
    }

    public void CallBackEventBtn()
    {
        TabBtnSprite(1, 2);
    }

    /// <summary>
    /// On opening, the highlight is restored from the committed filter. Year slot = NOW_YEAR − year
    /// + 1, so the current year is slot 1. Team slot = client index + 1. A value of -1 selects slot
    /// 0. The last line toggles the popup open or closed.
    /// </summary>
    public void CallBackShowPopup()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

        if (!m_SortPopup.activeSelf)
        {
            int nSel = 0;
            //Year
            nSel = Data_Base.PlayerData.NOW_YEAR - m_nBeforeAllYear + 1;

            if (m_nBeforeAllYear == -1)
            {
                SetYearSelect(0);
            }
            else
            {
                 SetYearSelect(nSel);
            }

            //Team
            nSel = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nBeforeAllTeam) + 1;

            if (m_nBeforeAllTeam == -1)
            {
                SetTeamSelect(0);
            }
            else
            {
                SetTeamSelect(nSel);
            }
        }

        m_SortPopup.SetActive(!m_SortPopup.activeSelf);
    }

    public void CallBackYearBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        m_AllSortYear.SetActive(true);
        m_AllSortTeam.SetActive(false);
    }

	/// <summary>
	/// Moves the year highlight to slot nSel. Slot 0 means all years. Slot n ≥ 1 means NOW_YEAR −
	/// (n − 1) and is refused when isBookYear(bookYearCount − n) is false. It then re-enables the
	/// teams that exist in that year and re-packs the team grid.
	/// </summary>
	private void SetYearSelect(int nSel)
	{
		Data_Base.PlayerData pdata = Data_Base.PlayerData.GetInstance();
		
		if( nSel > 0 ){
			if( !pdata.isBookYear(pdata.bookYearCount - nSel) )
				return;
		}

		// The click sound plays only while the popup is open, so the silent restore from
		// CallBackShowPopup before opening makes no sound.
		if( m_SortPopup.activeSelf )
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);

		// Year
		if (m_nSelAllYear == -1)
		{
			m_AllSortYearSprite[0].spriteName = "common_list_bg_S";
			m_AllSortYearText[0].text = string.Format("[b8bdc9]{0}", m_AllSortYearText[0].text.Substring(8));
		}
		else
		{
			m_AllSortYearSprite[Data_Base.PlayerData.NOW_YEAR - m_nSelAllYear + 1].spriteName = "common_list_bg_S";
			m_AllSortYearText[Data_Base.PlayerData.NOW_YEAR - m_nSelAllYear + 1].text = string.Format("[b8bdc9]{0}", m_AllSortYearText[Data_Base.PlayerData.NOW_YEAR - m_nSelAllYear + 1].text.Substring(8));
		}
		
		// Choosing all years enables team slots 1 to 24, whatever teams the years contain.
		if (nSel == 0)
		{
			m_nSelAllYear = -1;
			m_AllSortTitle2[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text19");
			
			// Year에서 팀이 없다면 show하지 않게 하는 처리
			for (int i = 1; i < m_AllSortTeamSprite.Length; i++)
			{
				if (i <= 24)
				{
					m_AllSortTeamSprite[i].spriteName = "common_list_bg_S";
				}
			}
		}
		else
        {
            m_nSelAllYear = Data_Base.PlayerData.NOW_YEAR - (nSel - 1);
            m_AllSortTitle2[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text20", m_nSelAllYear);
			
			// Teams are enabled from the selected year's row. If the chosen team never appears in
			// that row, the team filter is reset to "all". SetTeamSelect(0) never calls back into
			// SetYearSelect, so this recursion stops after one step.
			if(m_nSelAllYear > -1){
				// Year에서 팀이 없다면 show하지 않게 하는 처리
				bool nTeamFlag = false;
				for (int i = 1; i < m_AllSortTeamSprite.Length; i++)
				{
					m_AllSortTeamSprite[i].spriteName = m_strDisName;
						
					for (int j = 0; j < pdata.bookTeamCount; j++)
					{
						if (pdata.m_nCheckYear[m_nSelAllYear - StartYear, j] != 0 &&
						    Data_Base.Database.GetInstance().GetTeamIndexDBToClient(pdata.m_nCheckYear[m_nSelAllYear - StartYear, j]) == i - 1)
						{
							m_AllSortTeamSprite[i].spriteName = "common_list_bg_S";
						}
						if (pdata.m_nCheckYear[m_nSelAllYear - StartYear, j] == m_nSelAllTeam)
						{
							nTeamFlag = true;
						}
					}
				}
				if (m_nSelAllTeam > -1 && !nTeamFlag)
				{
					SetTeamSelect(0);
				}
			}
        }

		// 리스트 재배치 처리
		foreach(int i in new int[]{20,21,22}){
			m_AllSortTeamSprite[i].gameObject.SetActive(false);
		}

		// Until the first hidden slot is reached, the loop only advances col and row. At the first
		// hidden slot it records that grid cell. For example, slot 20 falls at column 6, row 2, so
		// slot 23 is placed at (167, −8) and slot 24 wraps to (−325, −56).
		int col = 0, row = 0, index = -1, screen_col = 0, screen_row = 0;
		for(int i = 0; i < m_AllSortTeamSprite.Length; i++){
			GameObject sp_node = m_AllSortTeamSprite[i].gameObject;

			if( sp_node.gameObject.activeSelf == false ){
				if( index < 0 ){
					index = i;
					screen_col = col;
					screen_row = row;
				}
				continue;
			}
			
			if( index < 0 ){
				col++;
				if( col > 6 ){
					row++;
					col = 0;
				}
				continue;
			}

			sp_node.transform.localPosition = new Vector3(-325 + (screen_col * (float)82), 88 - (screen_row * (float)48), 0);
			screen_col++;
			if( screen_col > 6 ){
				screen_col = 0;
				screen_row++;
			}
		}
		
		// The chosen slot is shown in yellow with the selected background.
		m_AllSortYearText[nSel].text = string.Format("[ffff00]{0}", m_AllSortYearText[nSel].text.Substring(8));
		m_AllSortYearSprite[nSel].spriteName = "common_list_bg_S_me";
	}

    public void CallBackTeamBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        m_AllSortYear.SetActive(false);
        m_AllSortTeam.SetActive(true);
    }

    /// <summary>
    /// The button name holds the slot number as two digits at offset 4. Disabled buttons and slots
    /// beyond NOW_YEAR − START_YEAR + 1 are ignored. For example, with years 2015 and 2013 the
    /// highest slot accepted is 3.
    /// </summary>
    public void CallBackYearSelectBtn(GameObject obj)
    {
        if (obj.GetComponent<UISprite>().spriteName.Equals (m_strDisName))
        {
            return;
        }

        int nSel = int.Parse(obj.name.Substring(4, 2));

        if (nSel > Data_Base.PlayerData.NOW_YEAR - Data_Base.PlayerData.START_YEAR + 1)
        {
            return;
        }

		SetYearSelect(nSel);
    }

    /// <summary>
    /// Parses the slot the same way as the year button. The click sound plays before the range
    /// check, so slots above 24 still make a sound even though they are then ignored.
    /// </summary>
    public void CallBackTeamSelectBtn(GameObject obj)
    {
        if (obj.GetComponent<UISprite>().spriteName.Equals(m_strDisName))
        {
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        int nSel = int.Parse(obj.name.Substring(4, 2));
        
        if (nSel > 24)
        {
            return;
        }

        if (m_AllSortTeamSprite[nSel].spriteName == m_strDisName)
        {
            return;
        }

        SetTeamSelect(nSel);
    }

    /// <summary>
    /// Moves the team highlight to slot nSel. Slot 0 means all teams, and slot n means client team
    /// n − 1 converted to its database index. Year slots are then re-enabled to match.
    /// </summary>
    private void SetTeamSelect(int nSel)
    {
		Data_Base.PlayerData pdata = Data_Base.PlayerData.GetInstance();
		
        if (m_nSelAllTeam == -1)
        {
            m_AllSortTeamSprite[0].spriteName = "common_list_bg_S";
            m_AllSortTeamText[0].text = string.Format("[b8bdc9]{0}", m_AllSortTeamText[0].text.Substring(8));
        }
        else
        {
            m_AllSortTeamSprite[Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelAllTeam) + 1].spriteName = "common_list_bg_S";
            m_AllSortTeamText[Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelAllTeam) + 1].text = string.Format("[b8bdc9]{0}", m_AllSortTeamText[Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelAllTeam) + 1].text.Substring(8));
        }

        // For all teams, a year slot is enabled when m_BookYearTeamCount for its row is positive.
        // Only slots up to the number of years from START_YEAR to NOW_YEAR are touched.
        if (nSel == 0)
        {
            m_nSelAllTeam = -1;
            m_AllSortTitle2[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text22");
			
			for (int i = 1; i < m_AllSortYearSprite.Length; i++)
			{
				if (i <= Data_Base.PlayerData.NOW_YEAR - Data_Base.PlayerData.START_YEAR + 1)
				{
					if (pdata.m_BookYearTeamCount[pdata.bookYearCount - i] > 0)
					{
						m_AllSortYearSprite[i].spriteName = "common_list_bg_S";
					}
					else
					{
						m_AllSortYearSprite[i].spriteName = m_strDisName;
					}
				}
            }
        }
        else
        {
            m_nSelAllTeam = Data_Base.Database.GetInstance().GetTeamIndexClientToDB(nSel - 1);
            m_AllSortTitle2[1].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_nSelAllTeam));
            
			bool nYearFlag = false;
			
			// Each slot i is disabled, and then the full scan re-enables every year row that
			// contains the team, using the same row-to-slot mapping as InitSortPopup. nYearFlag
			// becomes true if the team appears in any scanned row, not only in the selected year.
			for (int i = 1; i < m_AllSortYearSprite.Length; i++)
			{
 				m_AllSortYearSprite[i].spriteName = m_strDisName;
				int startIdx = Data_Base.PlayerData.START_YEAR - StartYear;
				for (int k = startIdx; k < pdata.bookYearCount; k++)
				{
					for (int j = 0; j < pdata.bookTeamCount; j++)
					{
						if (pdata.m_nCheckYear[k, j] != 0 && pdata.m_nCheckYear[k, j] == m_nSelAllTeam)
						{
							int setIdx = Data_Base.PlayerData.NOW_YEAR + 1 - Data_Base.PlayerData.START_YEAR - (k - startIdx);
							m_AllSortYearSprite[setIdx].spriteName = "common_list_bg_S";
						}
						if( pdata.m_nCheckYear[k, j] == m_nSelAllTeam )
						{
							nYearFlag = true;
						}
					}
				}
			}
			// If the team appears in none of the scanned year rows, the year filter is reset to
			// "all". SetYearSelect(0) does not call SetTeamSelect, so the mutual calls stop there.
			if (m_nSelAllYear > -1 && !nYearFlag)
			{
				SetYearSelect(0);
			}
        }

        m_AllSortTeamText[nSel].text = string.Format("[ffff00]{0}", m_AllSortTeamText[nSel].text.Substring(8));
        m_AllSortTeamSprite[nSel].spriteName = "common_list_bg_S_me";
    }

	/// <summary>
	/// Commits the edited filter, rebuilds the all-cards list with it and closes the popup.
	/// </summary>
	public void CallBackSearch()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		m_nBeforeAllYear = m_nSelAllYear;
		m_nBeforeAllTeam = m_nSelAllTeam;
		InitAllBookList(m_nSelAllYear, m_nSelAllTeam);
		m_SortPopup.SetActive(false);
	}

    /// <summary>
    /// Works out the clicked card's position from the names. "clip_0003" has the row 3 at offset 5,
    /// and the card name's first character is the column, so column 2 gives 3 × 7 + 2 = 23. That
    /// position indexes the shared collection in its current sorted order.
    /// </summary>
    public void CallBackSelectCard(GameObject obj)
    {
        Data_Base.PlayerData pData = Data_Base.PlayerData.GetInstance();
        int nRow = int.Parse(obj.transform.parent.name.Substring(5, 4));
        int nCur = nRow * 7 + int.Parse(obj.name.Substring(0, 1));
		
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);

        if (m_nSortMax > nCur)
        {
            string strCardKey = String.Format("{0},{1}", pData.GetCollection()[nCur].nType, pData.GetCollection()[nCur].nIndex);
            bool bEventCard = false;
            if( pData.m_stEventCardData != null ){
                for(int i=0; i<pData.m_stEventCardData.Count; i++){
                    // An event card counts only while its time value is greater than the whole
                    // seconds elapsed since startup, and its targetIndex matches the card's
                    // nIndex. A match opens the popup at level 1 with the player's league team.
                    if( pData.m_stEventCardData[i].time - (int)Time.realtimeSinceStartup > 0 ){
                        if( pData.m_stEventCardData[i].targetIndex == pData.GetCollection()[nCur].nIndex ){
                            bEventCard = true;
                            break;
                        }
                    }
                }
            }
            if (bEventCard)
            {
                Util.PopupBox.GetInstance().SetPopupCardBox(EnumList.ePOPUP.PLAYERINFO, 100, 100, strCardKey, 1, Data_Base.PlayerData.GetInstance().GetMyLeagueTeam());
            }
            else
            {
                bool isBookMaxPitcher = Data_Base.PlayerData.GetInstance().GetMarkingMaxPlayer(pData.GetCollection()[nCur].nType,pData.GetCollection()[nCur].nIndex);
                int tmpPlayerLv = 0;

                // When GetMarkingMaxPlayer is true, the popup level comes from the grade: 1 or 2
                // give 25, 3 gives 20, 4 gives 15, 5 gives 10 and 6 gives 5. Any other grade, or a
                // card that is not maxed, uses level 0.
                if (isBookMaxPitcher)
                {
                    switch (pData.GetCollection()[nCur].nGrade)
                    {
                        case 1:
                            tmpPlayerLv = 25;
                            break;
                        case 2:
                            tmpPlayerLv = 25;
                            break;
                        case 3:
                            tmpPlayerLv = 20;
                            break;
                        case 4:
                            tmpPlayerLv = 15;
                            break;
                        case 5:
                            tmpPlayerLv = 10;
                            break;
                        case 6:
                            tmpPlayerLv = 5;
                            break;
                        default: break;
                    }
                }

                Util.PopupBox.GetInstance().SetPopupCardBox(EnumList.ePOPUP.PLAYERINFO, 100, 100, strCardKey, tmpPlayerLv);
            }
        }
    }

    /// <summary>
    /// Remembers the clicked row and toggles the popup. Only when the toggle opens the popup is the
    /// event index read from "clip_NNNN" and the contents rebuilt.
    /// </summary>
    public void CallBackEventList(GameObject obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        m_pEventBookSubBox = obj;
        m_EventPopup.SetActive(!m_EventPopup.activeSelf);

        if (m_EventPopup.activeSelf)
        {
            m_nEventListIndex = int.Parse(obj.name.Substring(5, 4));
            InitEventPopup(m_nEventListIndex);
        }
    }

    public void CallBackSelectCard2(GameObject obj)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        // "clip_sub0003" has "clip_sub" as its first eight characters, so Substring(8, 4) gives
        // slot 3 of the event that is currently open.
        int nSlot = int.Parse(obj.name.Substring(8, 4));

        if (Network_Web.Net_Data.GetInstance().m_stEventBookList[m_nEventListIndex].card_num[nSlot] > 0)
        {
            string strCardKey = String.Format("{0},{1}", Network_Web.Net_Data.GetInstance().m_stEventBookList[m_nEventListIndex].type[nSlot], Network_Web.Net_Data.GetInstance().m_stEventBookList[m_nEventListIndex].card_num[nSlot]);

            Util.PopupBox.GetInstance().SetPopupCardBox(EnumList.ePOPUP.PLAYERINFO, 100, 100, strCardKey, 1);
        }
    }

    /// <summary>
    /// Updates the tab button sprite, its highlight animation and its page together.
    /// </summary>
    private void setTabBtn(int index, bool bSelected)
    {
        m_BookButton[index].spriteName = bSelected ? "common_tab_btn_2" : "common_tab_btn_1";
        m_BTabBtnAnim[index].SetActive(bSelected);
        m_BookPage[index].SetActive(bSelected);
    }

    /// <summary>
    /// Closes the event popup, deselects all three tabs and then selects Index. After the first
    /// call, every switch plays the tab sound.
    /// </summary>
    public void TabBtnSprite(int Page, int Index)
    {
        if (m_bPage)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        }
        m_bPage = true;

        m_EventPopup.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            setTabBtn(i, false);
        }
        setTabBtn(Index, true);
    }

    /// <summary>
    /// Always returns to tab 0 and sets the top frame title sprite.
    /// </summary>
    public void CallBackBook()
    {
        m_EventPopup.SetActive(false);
        TabBtnSprite(1, 0);
        Frame_Top.GetInstance().m_TitleName.spriteName = "top_txt_15";
        Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();
    }

    /// <summary>
    /// Shows the loading indicator before switching back to the lobby view.
    /// </summary>
    public void CallBackReturnBtn()
    {
		Indicator.GetInstance().Active();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
    }

    /// <summary>
    /// The pressed button's parent is kept so ReflashRewardBtn can lock it later. On the set tab,
    /// the request index is year × 1000 + team, so 2013 and team 5 give 2013005.
    /// </summary>
    public void CallBackRewardBtn(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        m_pEventBookSubBox = _Button.transform.parent.gameObject;

        if (m_BookPage[1].activeSelf)
        {
            int nIdx = m_nSelYear * 1000;
            nIdx += m_nSelTeam;
			Net_Data.GetInstance().m_nBookType = 0; 
			Net_Data.GetInstance().m_nBookIndex = nIdx;
        }
        else if (m_BookPage[2].activeSelf)
        {
			// On the event tab, the row number comes from the grandparent's "clip_NNNN" name. The
			// event is read, its sort set to 0 and written back into the list, so a redraw shows
			// it with the cover and the check on. The request then uses its server index.
			int nIndex_ = int.Parse(_Button.transform.parent.parent.name.Substring(5, 4));

			Net_Data.GetInstance().m_nBookType = 1;
			Net_Data.ST_EVENTBOOKLIST pInfo = Net_Data.GetInstance().m_stEventBookList[nIndex_];
			pInfo.sort = 0;
			Net_Data.GetInstance().m_stEventBookList[nIndex_] = pInfo;
			Net_Data.GetInstance().m_nBookIndex = Net_Data.GetInstance().m_stEventBookList[nIndex_].severIdx;
        }

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD);
    }

    /// <summary>
    /// The popup's reward button. It uses the event that the popup was opened for and keeps the
    /// button's parent so ReflashRewardBtn can lock the popup copy as well.
    /// </summary>
    public void CallBackEventRewardBtn(GameObject _Button)
    {
        m_pEventBookListSubBox = _Button.transform.parent.gameObject;


		Net_Data.GetInstance().m_nBookType = 1;
		Net_Data.ST_EVENTBOOKLIST pInfo = Net_Data.GetInstance().m_stEventBookList[m_nEventListIndex];
		pInfo.sort = 0;
		Net_Data.GetInstance().m_stEventBookList[m_nEventListIndex] = pInfo;
		Net_Data.GetInstance().m_nBookIndex = Net_Data.GetInstance().m_stEventBookList[m_nEventListIndex].severIdx;

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD);
    }

    /// <summary>
    /// Sends the request for the open event without changing its sort value or storing a button to
    /// lock later.
    /// </summary>
    public void CallBackEventRewardBtn2(GameObject _Button)
    {
        Net_Data.GetInstance().m_nBookType = 1;
        Net_Data.GetInstance().m_nBookIndex = Net_Data.GetInstance().m_stEventBookList[m_nEventListIndex].severIdx;
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD);
    }

    /// <summary>
    /// Chooses the request by the active tab. The event case uses the last event opened in the
    /// popup, not a clicked row.
    /// </summary>
    public void CallBackAllRewardBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        if (m_BookPage[1].activeSelf)
        {
            int nIdx = m_nSelYear * 1000;
            nIdx += m_nSelTeam;
            Net_Data.GetInstance().m_nBookType = 0; Net_Data.GetInstance().m_nBookIndex = nIdx;
        }
        else if (m_BookPage[2].activeSelf)
        {
            Net_Data.GetInstance().m_nBookType = 1; Net_Data.GetInstance().m_nBookIndex = Net_Data.GetInstance().m_stEventBookList[m_nEventListIndex].severIdx;
        }
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD);
    }

    /// <summary>
    /// Locks the reward button that was just used. On the event tab it locks the stored row, and it
    /// also locks the popup's button if the popup is open and one was stored.
    /// </summary>
    public void ReflashRewardBtn()
    {
        if (m_BookPage[1].activeSelf)
        {
            m_BookRewardCover.SetActive(true);
            m_BookRewardMessage.target = null;
        }
        else if (m_BookPage[2].activeSelf)
        {
            ObjectTools.findChild(m_pEventBookSubBox, "Button_Reward_cover", true).SetActive(true);
            ObjectTools.findChild<UIButtonMessage>(m_pEventBookSubBox, "Button_Reward", true).target = null;

            if (m_EventPopup.activeSelf && m_pEventBookListSubBox != null)
            {
                ObjectTools.findChild(m_pEventBookListSubBox, "Button_Reward_cover", true).SetActive(true);
                ObjectTools.findChild<UIButtonMessage>(m_pEventBookListSubBox, "Button_Reward", true).target = null;
            }
        }
    }

    public void CallBackMissionAllComplete()
    {
        // The mission-clear reward is requested only when m_nDayCount equals m_nMax and
        // Net_Data.nTodayRewardCheck is not 1.
        if (m_nDayCount == m_nMax && Net_Data.GetInstance().nTodayRewardCheck != 1)
        {
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD);
        }
    }


	// 합성
	public void CallbackMixFormula() {
		// Plays the sound, shows the loading indicator, switches the top frame to mode 26 and
		// requests the compose formula info.
		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
		Indicator.GetInstance ().setMainVisible (true);
		Frame_Top.GetInstance ().InitFrameTop (26);
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO);
		
	}
}
