/*
 * Drives the team management screen: it builds the lineup slots for batters, pitchers and staff,
 * fills the owned-card scroll lists, and shows team rating, set-deck names and counts of scouted
 * and legend cards. Start wires everything up once: it allocates the card grids and selection
 * buffers, selects the first tab, runs any pending tutorial step and then may open the grade-up
 * retry popup. Lineup cards come from DrawPlayerCard and are re-parented under slots made from
 * m_pSlot, while the owned lists are sized here and filled through UIDraggablePanel2 callbacks.
 * GetInstance and OnDestroy share the static pInstance, and OnDestroy resets shared menu flags
 * only when that reference is set.
 */
#region << Using >>
using System;

using UnityEngine;
using Util;
using LitJson;
using Network_Web;
using Data_Base;
using Director;
using EnumList;

#endregion

public partial class TeamManagerment : MonoBehaviour 
{
    #region  << Variable >> 

    /// <summary>
    /// Denominator of the scouted-card counter label built in checkChangePlayerNum.
    /// </summary>
    public const int MAX_CHANGE_TEAM_PLAYER_COUNT = 3;
    /// <summary>
    /// Denominator of the legend-card counter label built in checkChangePlayerNum.
    /// </summary>
    public const int MAX_LEGEND_PLAYER_COUNT = 5;
    private const int CARDLEVELPOINT_START_X = -66;
    private const int CARDLEVELPOINT_START_Y = -50;
    private const int CARDLEVELPOINT_WIDTH = 193;
    private const int CARDLEVELPOINT_HEIGHT = 105;
    /// <summary>
    /// Grade value that checkChangePlayerNum counts as a legend card, for batters and pitchers
    /// alike.
    /// </summary>
    private const int LEGEND_CARD_GRADE = 11;
	
    private static TeamManagerment pInstance = null;
	[HideInInspector]
    public GameObject   	        m_TeamPage;			

    int 					m_nSelectTab;											// 선택한 탭
    public		  UILabel[] 		m_normalText;

	public GameObject[]             m_pTabAnim;	// 각 선택중 (타자:0, 투수:1, 스태프:2, 보관함:3)
	public UISprite[]               m_pTabSprite;	// 붉은 버튼 BG (타자:0, 투수:1, 스태프:2, 보관함:3)
	public GameObject[]             m_pTabPage;	// 타자:0, 투수:1, 스태프:2, 보관함:3

	public UILabel[]                m_pTotalNum;
	public UILabel                  m_pHaveNum = null;

	public Transform                m_BtnBoast = null;
	public Transform                m_BtnSetdeck = null;
    public GameObject[] m_SetDeckEffect;

	public GameObject               m_pSlot;				// 로딩 이전에 빌드에 들어가는 슬롯
	public GameObject[]             m_pGrid;			// 슬롯 생성전 그리드

	// 보유카드 UIScrollView
	public UIPanel[]                m_Panel;
	public UIScrollBar[]            m_PanelBar;
	public UIDraggablePanel2[]      m_Draggable;
	public UIScrollBar[]            m_ScrollBar;
	public GameObject m_pAutoDeckPopup;

	TeamManagerment.stHAVE_SCROLL_DATA[]		m_HaveScrollData;
	TeamManagerment.stSELECT_DATA[]			m_SelectData;

	public GameObject[]             m_RepositionTW;

    public GameObject               m_pInforPrefab = null;
    public GameObject[]             m_pInforPopup;

    public UILabel m_pSetDeckLabel = null;
    public UILabel m_pSetDeckLabel2 = null;

    public GameObject[]             m_pGraphPage;
    public GameObject               m_pPointPrefabs = null;
    public GameObject               m_pLinePrefabs = null;

	public GameObject[]             m_PosChange;
	public GameObject[]				m_CardNewIcon;

    public UILabel[]                m_StaffText;
	public UILabel[]				m_StaffTextName;
    public GameObject               StaffButton;
    public GameObject[]             m_StaffCheerCheck;

	public UIPopupList m_UIPopupList=null;
	public UILabel[]	m_UI_MatCardText;

	public UILabel[] m_TextTeamRating;
	public GameObject m_TeamRating;

	public UILabel m_TextTeamRating_sub;
	public UILabel m_TeamPowInbox = null;
	public GameObject m_TeamPowInbox2 = null;

	public UILabel lbChangeTeamCardCount;
	public UILabel lbLegendCardCount;

	public int changeTeamCardCount = 0;
	public int legendTeamCardCount = 0;
	public GameObject MixFormula = null;
	#endregion

    #region  << Instance >> 
	
    /// <summary>
    /// Calls FindObjectOfType on every call and overwrites pInstance with the result. A cached
    /// instance is not reused. If no component exists in the scene, a new empty GameObject is
    /// created with this component added, so the method does not return null.
    /// </summary>
    public static TeamManagerment GetInstance()
    {
        pInstance = FindObjectOfType(typeof(TeamManagerment)) as TeamManagerment;
		
        if (pInstance == null)
        {
            GameObject container = new GameObject();
            pInstance = container.AddComponent<TeamManagerment>();
        }
		
        return pInstance;
    }
    /// <summary>
    /// Runs its cleanup only while pInstance is set. It clears that reference, removes the team
    /// card list from DrawPlayerCard, and resets the card-change and tutorial flags so later
    /// screens do not see them left on.
    /// </summary>
    void OnDestroy()
    {
        if (pInstance != null)
        {
            pInstance = null;

			DrawPlayerCard.GetInstance().RemoveMyTeamList();

            Net_Data.GetInstance().m_bCard_Change_Flag = false;
            MenuDirector.GetInstance().m_bTutorial = false;
        }
    }
    #endregion

	public GameObject[]             m_SetDeckInbox;

    /// <summary>
    /// Scale applied to each lineup slot that the InitStarting methods create.
    /// </summary>
    Vector3							BASE_SCALE = new Vector3(0.95f, 0.95f, 0.95f);
	Vector3							BASE_SCALE_HAVE = new Vector3(0.85f, 0.85f, 0.85f);
	
    /// <summary>
    /// Sized to match the slot loops: 15 batter slots, 10 pitcher slots and 6 staff slots. The
    /// seventh staff-tab slot holds the cheer card, which is kept in m_Cheer.
    /// </summary>
    GameObject[]					m_Batter = new GameObject[15];
    GameObject[]					m_Pitcher = new GameObject[10];
    GameObject[]					m_Staff = new GameObject[6];

	private BpTextResourceManager		m_BpText = BpTextResourceManager.GetInstance();
	
    Transform[,]					m_pCardBG;
    UISprite[][]					m_LineObj;
    GameObject[][]					m_Point;
    GameObject						m_Cheer;
    UILabel[,]						m_pCardLabel;
    UILabel[]						m_BatState;
    UILabel[]						m_BatAddState;
    UILabel[]						m_PitState;
    UILabel[]						m_PitAddState;
	UILabel[]						m_PitStateName;
    UILabel							m_PitStateAndGrade;
    UILabel							m_StaffStateAndGrade;
    UILabel							m_BatStateAndGrade;


    UISprite[,]						m_Bat_gage;
    UISprite[,]						m_Pit_gage;

    int								m_nSelectSortType;
    int								m_nBeforeSortType = 0;
	int								select_Pos = 0;
    int								select_grade = 0;

	/// <summary>
	/// Read once when the component is built: two default deck names, shown when a saved set deck
	/// has an empty name.
	/// </summary>
	string[]						SETDECK = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamManagerment_text0_1", 2);
    bool							m_bStart = false;

	private bool					m_bPage = false;
	private bool					m_bCoach = false;
	private bool					m_bPosChange = false;
	private bool					m_bTeamPage = false;

	private bool					m_TabSound = false;

	long[,]							m_AutoSlot1 = new long[15, 2];
	long[,]							m_AutoSlot2 = new long[15, 2];
	long[,]							m_AutoSlot3 = new long[15, 2];
	long[,]							m_AutoSlot4 = new long[15, 2];

	private bool					m_bBatterTab = false;
	private bool					m_bPitcherTab = false;
	private bool					m_bStaffTab = false;

	public bool						m_bAutoFlag = false;
	public bool						m_bLockFlag = false;
	public GameObject m_TeamPow;

	public int m_AutoLineUpTeam = -1;
	public int m_AutoLineUpYear = -1;

	/// <summary>
	/// Rebuilds the selection and rating display after a grade change. It empties both selection
	/// buffers, redraws the graph for the current tab, and shows the rating in whichever inbox the
	/// UI concept selects, the same way Start does.
	/// </summary>
	public void GradeUpReflashed()
	{
		int i = 0;
		for(i = 0 ; i < 2 ; i++){
			m_SelectData[i].Clear();
		}
		Set_GraphActive(m_nSelectTab);
        m_TeamRating.SetActive(true);

        // When show_team is 0, the sub label moves to x 49 and the first inbox shows "caption :
        // value" taken from the two rating labels, for example "Team Rating : 812". Any other
        // value shows the second inbox instead.
        if (Data_Base.UserInfo.GetInstance().m_stUiConcept.show_team == 0)
        {
            m_TextTeamRating_sub.transform.localPosition = new Vector3(49, 0, 0);
            m_TeamPowInbox.gameObject.SetActive(true);
            m_TeamPowInbox.text = string.Format("{0} : {1}", m_TextTeamRating[0].text, m_TextTeamRating[1].text);
        }
        else
        {
            m_TeamPowInbox2.SetActive(true);
        }
    }
	
	/// <summary>
	/// Counts scouted cards (scout above zero) and legend-grade cards over every batter and pitcher
	/// in the user's league team. It then writes both totals into the two counter labels. Staff and
	/// cheer cards are not counted.
	/// </summary>
	public void checkChangePlayerNum(){
		TeamInfo myteam = PlayerData.GetInstance().GetMyLeagueTeam();

		BatterInfo[] bi_ = myteam.m_tblBI;
		PitcherInfo[] pi_ = myteam.m_tblPI;

		int temp_changeTeamCardCount = 0;
		int temp_legendTeamCardCount = 0;


		// The public counters are reset here and assigned only after both loops finish, so they
		// never hold a partial count.
		changeTeamCardCount = 0;
		legendTeamCardCount = 0;

		for(int i=0; i<bi_.Length; i++){
			
			BatterInfo func = bi_[i];
			
			if(func.scout>0){
				temp_changeTeamCardCount++;
			}
			
			if(func.grade==LEGEND_CARD_GRADE){
				temp_legendTeamCardCount++;
			}
		}
		
		for(int i=0; i<pi_.Length; i++){
			
			PitcherInfo func = pi_[i];
			
			if(func.scout>0){
				temp_changeTeamCardCount++;
			}
			
			if(func.grade==LEGEND_CARD_GRADE){
				temp_legendTeamCardCount++;
			}
		}


		changeTeamCardCount = temp_changeTeamCardCount;
		legendTeamCardCount = temp_legendTeamCardCount;

		// Index 0 is the markup tag for counts within the limit and index 1 for counts above it.
		string[] color = {"[75E510]","[DC1D3C]"};

		// The second tag applies only when the count goes past the limit. With 3 scouted cards the
		// label uses the first tag and reads 3/3. With 4 it switches to the second tag and reads
		// 4/3.
		lbChangeTeamCardCount.text = string.Format("{0}{1}/{2}", changeTeamCardCount > 3 ? color[1]:color[0], changeTeamCardCount, MAX_CHANGE_TEAM_PLAYER_COUNT);
		lbLegendCardCount.text = string.Format("{0}{1}/{2}", legendTeamCardCount > 5 ? color[1]:color[0], legendTeamCardCount, MAX_LEGEND_PLAYER_COUNT);
	}



    #region << Unity Function >>
    /// <summary>
    /// Order matters here. The card grids and selection buffers are allocated before
    /// pointCardLevelDrawInit and SelectTab(0) run. The tutorial step that rebuilds the batter list
    /// comes after SetHaveCnt. The rating and counter labels are written last.
    /// </summary>
    void Start()
    {
		// The mix formula object is hidden only for this exact locale and game version pair.
		if (Game_Setting.Get_Local().Equals("tw") && GameVersion.version.Equals("2.0.3")) {
			MixFormula.SetActive(false);
		}

        Frame_Top.GetInstance().InitFrameTop(10);

        MenuDirector.GetInstance().m_nShopStart[2] = -1;

        if (!MenuDirector.GetInstance().m_bTutorial)
            Sound_Control.GetInstance().Play_Cheer((int)EnumList.eCheerType.TEAM, -1);

		CB_Util.GetInstance().LabelManegement(this.gameObject, "TeamPage_label0", (int)LabelWindow.MENU_TEAM);

		for (int i = 0; i < m_RepositionTW.Length; i ++) {

			Util.Utility.setOffsetForTw(m_RepositionTW[i].transform, 0f, -2f);
		}

		Net_Data.GetInstance().m_bStaffPage = 0;

		// Start overwrites pInstance with this component, in place of any object GetInstance may
		// have set.
		pInstance = this;

		m_normalText[0].text = m_BpText.GetStringWithKey("TeamPage_label19");
		m_normalText[1].text = m_BpText.GetStringWithKey("TeamPage_label20");
		m_normalText[2].text = m_BpText.GetStringWithKey("CardEnchantPopup_label117");

		if (UIManager.ViewManager.GetInstance().m_nMainPrevView != UIManager.VIEW_TYPE.MAIN_VIEW)
		{
			Card_Utill.GetInstance().m_nTeamPage = (int)EnumList.ePOPUP.TEAM_POPUP;
		}

		// Falls back to the parent object when m_TeamPage is not assigned in the scene. This
		// assumes the component has a parent.
		if (m_TeamPage == null)
		{
			m_TeamPage = this.gameObject.transform.parent.gameObject;
		}
		
		TeamData.GetInstance().Init();

		m_pSetDeckLabel.text = PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name == string.Empty ? SETDECK[0] : PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name;
		m_pSetDeckLabel2.text = PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name == string.Empty ? SETDECK[1] : PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name;

		// An empty saved deck name shows the default text from SETDECK and hides that deck's
		// effect. A named deck shows its name behind a colour tag and turns the effect on. Deck 1
		// follows the same rule with the second default and effect.
		if (PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name == string.Empty)
        {
			m_pSetDeckLabel.text = SETDECK[0];
            m_SetDeckEffect[0].SetActive(false);
        }
        else
        {
			m_pSetDeckLabel.text = string.Format("[ffde00]{0}", PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name);
            m_SetDeckEffect[0].SetActive(true);
        }

        if (PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name == string.Empty)
        {
			m_pSetDeckLabel2.text = SETDECK[1];
            m_SetDeckEffect[1].SetActive(false);
        }
        else
        {
			m_pSetDeckLabel2.text = string.Format("[ffde00]{0}", PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name);
            m_SetDeckEffect[1].SetActive(true);
        }


		// The first set-deck inbox starts visible and the second hidden. The auto-deck popup
		// starts closed.
		m_SetDeckInbox[0].SetActive(true);
		m_SetDeckInbox[1].SetActive(false);
		m_pAutoDeckPopup.SetActive(false);


		
		// -1 means that no tab is selected yet when SelectTab(0) runs below.
		m_nSelectTab = -1;

		// Row 0 of both arrays holds batter slots, row 1 pitcher slots and row 2 staff slots. The
		// label array has room for 20 per row, which covers the 15, 10 and 7 slots built below.
		m_pCardBG     = new Transform[7,200];
		m_pCardLabel  = new UILabel[3, 20];

		
		m_HaveScrollData   = new TeamManagerment.stHAVE_SCROLL_DATA[3];
		// Two selection buffers, cleared before use here and again in GradeUpReflashed.
		m_SelectData		= new stSELECT_DATA[2];

		int y;
		for(y = 0; y < 2; y++){
			m_SelectData[y].Clear();
		}

		m_bStart	= true;
		pointCardLevelDrawInit();
		SelectTab(0);
		StaffInfo st_staff;
		CheerInfo st_cheer;
		


		int staffCount = 0;
		for(int i = 0 ; i < 7 ; i++){
			if(i<6){
				st_staff = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i];
				
				if(st_staff.Index>0){
					staffCount++;
				}
			}else{
				st_cheer = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
				
				if(st_cheer.Index>0){
					staffCount++;
				}
			}
		}
		
		SetHaveCnt();

		// A pending level-up request from the menu is consumed: the flag is reset to 0 before
		// LevelUpSelect runs, so it fires only once.
		if(MenuDirector.GetInstance().m_nLevelUpPage==1)
		{
			MenuDirector.GetInstance().m_nLevelUpPage=0;
			LevelUpSelect();
		}
		Indicator.GetInstance().setMainVisible(false);

		// Only one tutorial step runs per visit. If MENU_TEAM_1 has not been seen, its popup is
		// shown. Otherwise, if MENU_TEAM_10 has not been seen, two tutorial players are inserted,
		// TeamData is re-initialised, and the batter list is sorted and rebuilt before that popup
		// opens.
		if(MenuDirector.GetInstance().m_bTutorial)
		{
			if(!TutorialMgr.GetInstance().IsTutorial(eTUTORIAL.MENU_TEAM_1))
			{
				TutorialMgr.GetInstance().ShowTutorialPop(eTUTORIAL.MENU_TEAM_1, 0);
			}
			else if(!TutorialMgr.GetInstance().IsTutorial(eTUTORIAL.MENU_TEAM_10))
			{
				PlayerData.GetInstance().DB_Insert_HavePlayer(20140812001, Card_Utill.GetInstance().Get_TutorialPlayer1(), 0, 0,5);
				PlayerData.GetInstance().DB_Insert_HavePlayer(20140812002, Card_Utill.GetInstance().Get_TutorialPlayer2(), 0, 0,5);
				
				TeamData.GetInstance().Init();
				setTutorialSort();
				InitHaveBatter();
				
				InfoPopupClose();
				
				SetPlayerInfo(SetPlayerSelect_bat(100));

				TutorialMgr.GetInstance().ShowTutorialPop(eTUTORIAL.MENU_TEAM_10, 0);
			}
		}

		// Opening this screen marks the team and first card "new" markers as seen, both in memory
		// and in PlayerPrefs. The other two card markers keep their current state.
		Net_Data.GetInstance().m_bTeamNewIcon = false;
		PlayerPrefs.SetInt("TeamNewIcon", 1);

		Net_Data.GetInstance().m_bCardNewIcon[0] = false;
		PlayerPrefs.SetInt("CardNewIcon_00", 1);

		m_CardNewIcon[0].SetActive(Net_Data.GetInstance().m_bCardNewIcon[0]);
		m_CardNewIcon[1].SetActive(Net_Data.GetInstance().m_bCardNewIcon[1]);
		m_CardNewIcon[2].SetActive(Net_Data.GetInstance().m_bCardNewIcon[2]);

		m_TextTeamRating [0].text = string.Format("{0}", m_BpText.GetStringWithKey("Popup_TeamInfo_label3"));
		// The displayed rating is the value returned by DB_Update_LineUp_TotalRating for the
		// current league team.
		m_TextTeamRating [1].text = string.Format("{0}", Database.GetInstance ().DB_Update_LineUp_TotalRating (PlayerData.GetInstance ().GetMyLeagueTeam ()));
		m_TextTeamRating_sub.text = m_BpText.GetStringWithKey("team_strength_text1");

        if(Data_Base.UserInfo.GetInstance().m_stUiConcept.show_team == 0)
        {
            m_TextTeamRating_sub.transform.localPosition = new Vector3(49, 0, 0);
            m_TeamPowInbox.gameObject.SetActive(true);
            m_TeamPowInbox.text = string.Format("{0} : {1}", m_TextTeamRating[0].text, m_TextTeamRating[1].text);
        }
        else
        {
            m_TeamPowInbox2.SetActive(true);
        }

        // The boast button sits at x 409 only when gifting social points is enabled and the user
        // is not a guest. In every other case it is placed at x 1000.
        if (!BpCDNConfig.GetInstance().GiftSocialPointEnable) {
            m_BtnBoast.localPosition = new Vector3 (1000, 273, 0);
        } else {
            if (MenuDirector.GetInstance ().m_bGuest) {
                m_BtnBoast.localPosition = new Vector3 (1000, 273, 0);
            } else {
                m_BtnBoast.localPosition = new Vector3 (409, 273, 0);
            }
        }

        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;

		// Rebuilds the sort list from a six-entry string array. The shown value is then set from
		// the single-string lookup of the same key.
		if(m_UIPopupList != null){

			m_UIPopupList.Clear();
			
			string[] listValue = m_BpText.GetStringArrayWithKey("TeamManagerment_text47_1",6);
			
			for(int i=0; i<6; i++){
				m_UIPopupList.AddItem(listValue[i]);
			}
			m_UIPopupList.value = m_BpText.GetStringWithKey("TeamManagerment_text47_1");
		}

		UILabel label = ObjectTools.findChild<UILabel>(transform.parent.gameObject,"Teamlabel0");

			if(label!=null){
				label.text = m_BpText.GetStringWithKey("Popup_TeamInfo_label3");
			}

		checkChangePlayerNum();

        // The retry popup opens when either the batter or the pitcher retry array exists and has a
        // non-null first entry. For example, a null batter array with a filled pitcher entry opens
        // it. A batter array with a null first entry and a null pitcher array does not.
        bool showPopup = false;
        if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat != null)
        {
            if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[0] != null)
            {
                showPopup = true;
            }
            else
            {
                if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit != null && Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[0] != null)
                {
                    showPopup = true;
                }
            }
        }
		else
        {
            if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit != null)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[0] != null)
                {
                    showPopup = true;
                }
            }
        }

        if (showPopup)
        {
            PopupBox.GetInstance().SetGradeUpRetryBox();
        }

    }

    void Update()
    {
    }


    #endregion

    #region << Function >>

    /// <summary>
    /// Builds 15 batter slots side by side under grid 0, each shifted right by one SLOT_WIDTH (slot
    /// 3 sits at 3 * SLOT_WIDTH). Each slot's button sends messages to this object and is named
    /// after its index. The matching card from DrawPlayerCard is re-parented under the slot's card
    /// background.
    /// </summary>
    public void InitStartingBatter()
    {
        int i;
        GameObject SetCardObj = null;

        for (i = 0; i < 15; i++)
        {
            SetCardObj = Instantiate(m_pSlot, transform.position, transform.rotation);

            UIButtonMessage btnMsg;

            Transform form = SetCardObj.transform;
            form.parent = m_pGrid[0].transform;
            form.localScale = BASE_SCALE;
            form.localPosition = new Vector3(i * TeamData.SLOT_WIDTH, 0, 0);
            
            btnMsg = ObjectTools.findChild<UIButtonMessage>(SetCardObj, "card_bg");
            btnMsg.target = gameObject;
            btnMsg.name = i.ToString();

            SetCardObj.name = i.ToString();

            BatterInfo func = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];

            m_Batter[i] = DrawPlayerCard.GetInstance().GetMyTeamObject(func.serial_idx);
            m_pCardBG[0, i] = btnMsg.transform;

            Transform batter = m_Batter[i].transform;
            batter.parent = m_pCardBG[0, i];
            batter.localScale = Vector3.one;
            batter.localPosition = Vector3.zero;

            m_pCardLabel[0, i] = ObjectTools.findChild(SetCardObj, "posLabel").GetComponent<UILabel>();

            string posText = string.Empty;
            string orderText = string.Empty;

            // Slots 0 to 8 are the batting order and get an order-and-position label. Slots 9 to
            // 14 get the text12 label.
            if (i < 9)
            {
                // A batter whose current position is neither 1 nor his primary position gets a
                // highlighted label. For example, position1 5 with currentPosition 7 shows order
                // i+1 with position name index 6 behind the highlight tag.
                if (func.currentPosition != 1 && func.currentPosition != func.position1)
                {
                    posText = string.Format("\n{0}", m_BpText.GetStringIndexWithKey("new_player_position1", func.currentPosition - 1));
                    orderText = m_BpText.GetStringWithKey("new_player_position13", i + 1, posText);
                    m_pCardLabel[0, i].text = string.Format("[ff0000]{0}", orderText);
                }
                else
                {
                    m_pCardLabel[0, i].text = m_BpText.GetStringWithKey("new_player_position13", i + 1, string.Format("\n{0}", m_BpText.GetStringIndexWithKey("new_player_position1", func.currentPosition - 1)));
                }
            }
            else
            {
                m_pCardLabel[0, i].text = m_BpText.GetStringWithKey("TeamManagerment_text12");
            }
        }
    }

    /// <summary>
    /// Builds 10 pitcher slots under grid 2 the same way as the batter slots. Each label is picked
    /// by slot index and the pitcher's position1.
    /// </summary>
    public void InitStartingPitcher()
    {
        int i;
        GameObject SetCardObj = null;

        for (i = 0; i < 10; i++)
        {
            SetCardObj = Instantiate(m_pSlot, transform.position, transform.rotation);

            UIButtonMessage btnMsg;

			Transform form = SetCardObj.transform;
			form.parent = m_pGrid[2].transform;
			form.localScale = BASE_SCALE;
			form.localPosition = new Vector3(i * TeamData.SLOT_WIDTH, 0, 0);
			
			btnMsg = ObjectTools.findChild<UIButtonMessage>(SetCardObj, "card_bg");
			btnMsg.target = gameObject;
			btnMsg.name = i.ToString();

			SetCardObj.name = i.ToString();

            m_pCardLabel[1, i] = ObjectTools.findChild(SetCardObj, "posLabel").GetComponent<UILabel>();

            PitcherInfo func = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i];

            m_Pitcher[i] = DrawPlayerCard.GetInstance().GetMyTeamObject(func.serial_idx);
            m_pCardBG[1, i] = btnMsg.transform;

            // Slots 0 to 4 get an SP label numbered i+1. position1 10 picks text13 and anything
            // else text14, so slot 2 with position1 11 shows text14 with 3.
            if (i < 5)
            {
                if (func.position1 == 10)
                    m_pCardLabel[1, i].text = string.Format("{0}\nSP", m_BpText.GetStringWithKey("TeamManagerment_text13", i + 1));
                else
                    m_pCardLabel[1, i].text = string.Format("{0}\nSP", m_BpText.GetStringWithKey("TeamManagerment_text14", i + 1));
            }
            else if (i == 9)
            {
                if (func.position1 == 12)
                    m_pCardLabel[1, i].text = string.Format("{0}\nCP", m_BpText.GetStringWithKey("TeamManagerment_text15"));
                else
                    m_pCardLabel[1, i].text = string.Format("{0}\nCP", m_BpText.GetStringWithKey("TeamManagerment_text16"));
            }
            else if (func.position1 == 11)
            {
                m_pCardLabel[1, i].text = string.Format("{0}\nRP", m_BpText.GetStringWithKey("TeamManagerment_text17"));
            }
            else
            {
                m_pCardLabel[1, i].text = string.Format("{0}\nRP", m_BpText.GetStringWithKey("TeamManagerment_text18"));
            }

            Transform pitcher = m_Pitcher[i].transform;
            pitcher.parent = m_pCardBG[1, i];
            pitcher.localScale = Vector3.one;
            pitcher.localPosition = Vector3.zero;           
        }
    }

    /// <summary>
    /// Builds 7 slots under grid 4. Slots 0 to 5 take staff from m_tblSI and slot 6 takes the first
    /// cheer entry from m_tblCI.
    /// </summary>
    public void InitStartingStaff()
    {
        int j;
		int checkStaff = 0;
        GameObject SetCardObj = null;

        for (j = 0; j < 7; j++)
        {
            SetCardObj = Instantiate(m_pSlot, transform.position, transform.rotation);

            UIButtonMessage btnMsg;

            Transform form = SetCardObj.transform;
            form.parent = m_pGrid[4].transform;
            form.localScale = BASE_SCALE;
            form.localPosition = new Vector3(j * TeamData.SLOT_WIDTH, 0, 0);
            
            btnMsg = ObjectTools.findChild<UIButtonMessage>(SetCardObj, "card_bg");
            btnMsg.target = gameObject;
            btnMsg.name = j.ToString();

            SetCardObj.name = j.ToString();

            m_pCardLabel[2, j] = ObjectTools.findChild(SetCardObj, "posLabel").GetComponent<UILabel>();
            m_pCardLabel[2, j].text = StaffPosLabel(j);
            m_pCardLabel[2, j].spacingX = -1;

            m_pCardBG[2, j] = btnMsg.transform;


            if (j < 6)
            {
                StaffInfo func = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[j];

                // An entry with Index 0 or below gets no card: the slot shows only its label, and
                // m_Staff[j] or m_Cheer is left unchanged.
                if (func.Index > 0)
                {
                    m_Staff[j] = DrawPlayerCard.GetInstance().GetMyTeamObject(func.serial_idx);

                    Transform staff = m_Staff[j].transform;
                    staff.parent = m_pCardBG[2, j];
                    staff.localScale = Vector3.one;
                    staff.localPosition = Vector3.zero;
                    checkStaff++;
                }
            }
            else
            {
                CheerInfo func = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];

                if (func.Index > 0)
                {
                    m_Cheer = DrawPlayerCard.GetInstance().GetMyTeamObject(func.serial_idx);

                    Transform cheer = m_Cheer.transform;
                    cheer.parent = m_pCardBG[2, j];
                    cheer.localScale = Vector3.one;
                    cheer.localPosition = Vector3.zero;
                    checkStaff++;
                }
            }
			

        }
    }

    /// <summary>
    /// Maps slot indexes 0 to 6 to the staff label keys text19 to text25. Any other index returns
    /// an empty string.
    /// </summary>
    string StaffPosLabel(int index)
    {
        string ret = string.Empty;

        switch (index)
        {
            case 0:
                ret = m_BpText.GetStringWithKey("TeamManagerment_text19");
                break;
            case 1:
                ret = m_BpText.GetStringWithKey("TeamManagerment_text20");
                break;
            case 2:
                ret = m_BpText.GetStringWithKey("TeamManagerment_text21");
                break;
            case 3:
                ret = m_BpText.GetStringWithKey("TeamManagerment_text22");
                break;
            case 4:
                ret = m_BpText.GetStringWithKey("TeamManagerment_text23");
                break;
            case 5:
                ret = m_BpText.GetStringWithKey("TeamManagerment_text24");
                break;
            case 6:
                ret = m_BpText.GetStringWithKey("TeamManagerment_text25");
                break;
        }

        return ret;
    }


    
    /// <summary>
    /// Fills the owned lists in order: batters, then pitchers, then staff.
    /// </summary>
    public void InitHaveScroll()
    {
        InitHaveBatter();
        InitHavePitcher();
        InitHaveStaff();
    }

    /// <summary>
    /// Sizes the owned-batter scroll to at least 8 rows, padding with empty slots. For example, 3
    /// cards give 5 empty slots and Init(8), and 12 cards give Init(12).
    /// </summary>
    public void InitHaveBatter()
    {
        int emptySlot = 0;

        m_HaveScrollData[0].Clear();

        int batSlot = TeamData.GetInstance().m_HaveList[0].Count;

        if (batSlot < 8)
            emptySlot = 8 - batSlot;

        // m_bStart is false only while Init runs. Anything that reads it during the
        // InitHaveBatter2 fill callbacks sees false.
        m_bStart = false;
        m_Draggable[0].Init(batSlot + emptySlot, InitHaveBatter2, 1f);
        m_bStart = true;
    }

    /// <summary>
    /// Same as InitHaveBatter for pitchers: m_HaveList[1], scroll 1, at least 8 rows, and
    /// InitHavePitcher2 as the fill callback.
    /// </summary>
    public void InitHavePitcher()
    {
        int emptySlot = 0;

        m_HaveScrollData[1].Clear();

        int pitSlot = TeamData.GetInstance().m_HaveList[1].Count;

        if (pitSlot < 8)
            emptySlot = 8 - pitSlot;

        m_bStart = false;
        m_Draggable[1].Init(pitSlot + emptySlot, InitHavePitcher2, 1f);
        m_bStart = true;
    }

    #endregion

}
