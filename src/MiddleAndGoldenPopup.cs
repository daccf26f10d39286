/*
 * Drives a two-tab season popup: tab 0 shows golden glove reward cards and tab 1 shows the current
 * mid-season purpose, its progress bar and its reward cards. Start reads the schedule and team
 * league records into fields, sets panel depths from the popup's numeric object name, selects the
 * tab given by Net_Data.m_nSinglePopup (which fills the tab's texts) and builds the golden glove
 * grid. Depending on where the game count falls, it then opens the purpose-setting component,
 * requests the purpose reward from the server, or shows the clear-check page. The button handlers
 * close the popup by deleting three popup indices starting at that same numeric name, or branch to
 * the golden glove box once the schedule reaches the golden glove game.
 */
using UnityEngine;
using System;


public class MiddleAndGoldenPopup : MonoBehaviour
{    
    /// <summary>
    /// Assigned in Start and found lazily by GetInstance, so it refers to the last started or first
    /// found instance.
    /// </summary>
    public static MiddleAndGoldenPopup pInstance = null;
    public GameObject m_success;
    /// <summary>
    /// Indexed in parallel with m_TabBtn by TabBtn, so m_TabBtn needs at least as many entries as
    /// m_Tab.
    /// </summary>
    public GameObject[] m_Tab;
    public UISprite[] m_TabBtn  = null;
    public UILabel[] m_Need = null;
    public UILabel[] m_Desc = null;
    /// <summary>
    /// Schedule difficulty copied in Start; InitGoldenGlove uses it to choose which block of ten
    /// golden glove rewards to show.
    /// </summary>
    private int m_nDifficulty = 0;
    public UIPanel m_GoldenScroll = null;
    /// <summary>
    /// One mask and one name object per golden glove card; InitGoldenGlove reparents entries 0 to 9
    /// onto the cards, so each array needs at least ten entries.
    /// </summary>
    public GameObject[] m_GoldenMask = null;
    public GameObject[] m_GoldenName = null;
    private int m_nGoldenInning = 0;
    public UISprite[] m_MiddleBG = null;
    public UILabel[] m_MiddleReward = null;
    public UILabel[] m_MiddleTarget = null;    
    public UILabel[] m_MiddleResultCheckText = null;
    public UILabel[] m_MiddleTargetCnt = null;
    public GameObject m_DisableBtn = null;
    public UIScrollBar m_ScrollBar = null;
    public UIProgressBar m_MiddleProgress = null;
    public UIPanel[] m_MiddlePopup = null;
    public UIPanel[] m_MiddleTargetText = null;
    public UISprite[] m_MiddleResultCheck = null;
    public GameObject[] m_MiddlePage = null;    
    public GameObject[] m_RewardType = null;
    public GameObject[] m_CardBG = null;
    public UISpriteAnimation[] m_MiddleRoulette = null;
    public UILabel m_MiddleTitle = null;
    private int m_nMiddleType = 0;
    private int[] m_nRoop = new int[2] { 0, 0};
    private float[] m_fSpeed = new float[2] { 0, 0 };
    private bool[] m_bRoulette = new bool[2] { false, false };
    /// <summary>
    /// Progress, target and purpose index are copied from stMiddlePurpose in Start and copied again
    /// in SetNeedText; SetNeedText and SetClearCheck compare progress with target.
    /// </summary>
    private int m_nMiddleTargetCnt = 0;
    private int m_nMiddleCnt = 0;
    private int m_nIdx = 0;
    /// <summary>
    /// Current schedule game number; the code finds its place inside a six-game block by testing
    /// for multiples of 6.
    /// </summary>
    private int m_nGame = 0;
    int i;
    /// <summary>
    /// Stays false until the first TabBtn call, so the tab selected from Start plays no click sound
    /// and later user clicks do.
    /// </summary>
    private bool m_bPage = false;
    public middlePurposeSetting m_middlePurposeSetting;

    //PopUp 필요 변수
    public GameObject[] m_mRewardBG;
    public UILabel[] m_mYear;
    /// <summary>
    /// Allocated lazily with m_mRewardBG's length and reused, so repeated init_MiddlePurposeTab
    /// calls redraw existing cards instead of making new ones.
    /// </summary>
    RewardCard[] m_mRewardCard;

    /// <summary>
    /// Fills the purpose reward slots under m_mRewardBG: up to four active rewards for the chosen
    /// purpose type, then one base reward card in the next free slot.
    /// </summary>
    public void init_MiddlePurposeTab() {

        Data_Base.PlayerData Data = Data_Base.PlayerData.GetInstance();

        // Schedule years count from 1, so myYear 1 maps to list index 0.
        int nyear  = Data_Base.PennantData.GetInstance().m_stSchedule.myYear - 1;
        m_mYear[0].text = string.Format("{0}", Data_Base.PennantData.GetInstance().m_stSchedule.myYear);
        m_mYear[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("middleAndGoldenPopup_text_00");
        
        int nType = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRewardType;
   
        // A reward type of -1 leaves the slots as they are; only the two year labels above have
        // been written.
        if (nType == -1){
            return;
        }

        int nMaxCount = Data.m_stMiddlePurpose.Count;
        int nCount = 0;
        
        // Clamps the year into the list range: with 3 entries, myYear 5 gives nyear 4, which
        // becomes 2.
        if (nyear < 0) {
            nyear = 0;
        }
        else if (nyear >= nMaxCount) {
            nyear = nMaxCount - 1;
        }

        GameObject _BaseCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
        // The slot array follows m_mRewardBG's length; slots are filled by position nCount rather
        // than by loop index.
        if (m_mRewardCard == null) {
            m_mRewardCard = new RewardCard[m_mRewardBG.Length];
        }

        for (int i = 0; i < Data.m_stMiddlePurposeReward[nyear].stMiddle.Count; i++ )
        {
            Data_Base.PlayerData.stMiddlePurpose stMiddlePurpose = Data.m_stMiddlePurposeReward[nyear];

            // Entries are read from a two-dimensional table at [reward type, entry], and only
            // those with active equal to 1 take a slot.
            Data_Base.PlayerData.stMiddlePurpose.stMiddleData stmiddleData = stMiddlePurpose.middleData[nType, i];
            if (stmiddleData.active == 1) {            
                if (m_mRewardCard[nCount] == null) {
                    // The card is created at the slot's position, then reparented and reset to
                    // local zero with unit scale, so it ends up centred in its background.
                    GameObject _obj = GameObject.Instantiate(_BaseCard, m_mRewardBG[nCount].transform.localPosition, m_mRewardBG[nCount].transform.rotation);
                    m_mRewardCard[nCount] = _obj.GetComponent<RewardCard>();
                }
                m_mRewardCard[nCount].DrawRewardCard(stmiddleData.rewardType, stmiddleData.rewardIdex, stmiddleData.rewardCount, 0, null, null, false, false);                
                
                m_mRewardCard[nCount].transform.parent = m_mRewardBG[nCount].transform;
                // Turning off the box collider keeps these preview cards from reacting to taps.
                m_mRewardCard[nCount].GetComponent<BoxCollider>().enabled = false;
                m_mRewardCard[nCount].transform.localScale = Vector3.one;
                m_mRewardCard[nCount].transform.localPosition = Vector3.zero;

                int nRewardType = stmiddleData.rewardType;
                // Every branch moves the slot background to y = -55; for type 2 rewards that pass
                // either item check, the serial count shows "-" and the card name is cleared.
                switch(nRewardType){
                    case 2:{
                        if (Util.Utility.GetInstance().DB_Use_CardItemCheck(stmiddleData.rewardIdex) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(stmiddleData.rewardIdex)) {
                            m_mRewardBG[nCount].transform.localPosition = new Vector3(m_mRewardBG[nCount].transform.localPosition.x,-55,0);
                            m_mRewardCard[nCount].m_CardSerialCount.text = string.Format("-");
                            m_mRewardCard[nCount].m_CardName.text = string.Empty;
                        }else{
                             m_mRewardBG[nCount].transform.localPosition = new Vector3(m_mRewardBG[nCount].transform.localPosition.x, -55, 0);
                        }
                    }break;                    
                    default:
                        m_mRewardBG[nCount].transform.localPosition = new Vector3(m_mRewardBG[nCount].transform.localPosition.x, -55, 0);
                    break;                
                }
                nCount++;
                // Stops after the fourth card; the base card then goes in slot 4, so m_mRewardBG
                // needs at least five entries in that case. With two active rewards, they use
                // slots 0 and 1 and the base card uses slot 2.
                if (nCount > 3) {
                    break;
                }
            }
        }

        // The base reward comes from m_stMiddlePurpose, a separate list from
        // m_stMiddlePurposeReward used above, indexed by the same year and by the reward type.
        Data_Base.PlayerData.stMiddlePurpose.stMiddleData stBasemiddleData = Data.m_stMiddlePurpose[nyear].stMiddle[nType];

        if (m_mRewardCard[nCount] == null) {
            GameObject _obj = GameObject.Instantiate(_BaseCard, m_mRewardBG[nCount].transform.localPosition, m_mRewardBG[nCount].transform.rotation);
            m_mRewardCard[nCount] = _obj.GetComponent<RewardCard>();
        }
        m_mRewardCard[nCount].DrawRewardCard(stBasemiddleData.rewardType, stBasemiddleData.rewardIdex, stBasemiddleData.rewardCount, 0, null, null, false, false);         
        
        m_mRewardCard[nCount].transform.parent = m_mRewardBG[nCount].transform;
        m_mRewardCard[nCount].GetComponent<BoxCollider>().enabled = false;
        m_mRewardCard[nCount].transform.localScale = Vector3.one;
        m_mRewardCard[nCount].transform.localPosition = Vector3.zero;

        int rewardType = stBasemiddleData.rewardType;
        // For type 2 rewards that pass an item check, only the serial count changes to "-"; the
        // name and background position stay unchanged, unlike in the loop above.
        switch (rewardType) {
            case 2: {
                  
                    if (Util.Utility.GetInstance().DB_Use_CardItemCheck(stBasemiddleData.rewardIdex)  || Util.Utility.GetInstance().DB_Use_EquipItemCheck(stBasemiddleData.rewardIdex)) {
                        m_mRewardCard[nCount].m_CardSerialCount.text = string.Format("-");
                    }                    
                }break;            
            default: break;
        }
    }

    /// <summary>
    /// Returns the stored instance, or searches the scene for one on first use; it can still return
    /// null when none exists.
    /// </summary>
    public static MiddleAndGoldenPopup GetInstance()
    {
        if (pInstance == null)
            pInstance = FindObjectOfType(typeof(MiddleAndGoldenPopup)) as MiddleAndGoldenPopup;

        return pInstance;
    }

    // Use this for initialization
    void Start()
    {
        pInstance = this;
        // When image labels are on, fills two named child labels with localized text and shows
        // them.
        if (Director.MenuDirector.GetInstance().m_ImageLabel) {
            UILabel label;
            label = ObjectTools.findChild<UILabel>(this.gameObject, "SpriteLabel27", true);
            if (label != null) {
                label.text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_label2");
                label.gameObject.SetActive(true);
                label = null;
            }
            
            label = ObjectTools.findChild<UILabel>(this.gameObject, "SpriteLabel28", true);
            if (label != null) {
                label.text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text18");
                label.gameObject.SetActive(true);
            }
        }

        // The object's name must be a number, or int.Parse throws; the two purpose panels draw one
        // and two levels above it, matching the popup indices deleted on close.
        m_MiddlePopup[0].depth = int.Parse(this.name) +1;
        m_MiddlePopup[1].depth = int.Parse(this.name) +2;

        // The Progress1 label is searched under the parent object, not under this popup.
        UILabel _label = ObjectTools.findChild<UILabel>(this.transform.parent.gameObject, "Progress1", true);
        if (_label != null)
        {
            _label.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text01");
        }
        CB_Util.GetInstance().LabelManegement(gameObject, "MiddleAndGoldenPopup_label0", 21);

        m_nDifficulty = Data_Base.PennantData.GetInstance().m_stSchedule.difficulty;
        m_nGoldenInning = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.nGoldenGloveInning;
        m_nMiddleType = Director.MenuDirector.GetInstance().m_nMiddlePurpose;
          m_nIdx = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex;
          m_nMiddleCnt = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress;
          m_nMiddleTargetCnt = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nCount;

          // A negative progress value is stored as 0.
          if (m_nMiddleCnt <= 0)
              m_nMiddleCnt = 0;

        m_GoldenScroll.depth = int.Parse(this.name) + 1;
        // Both roulette slots start at speed 25 with zero loops and their flags set.
        m_fSpeed[0] = 25.0f;
        m_fSpeed[1] = 25.0f;
        m_nRoop[0] = 0;
        m_nRoop[1] = 0;
        m_bRoulette[0] = true;
        m_bRoulette[1] = true;
        m_nGame = Util.Utility.G_GetInt(Data_Base.PennantData.GetInstance().m_stSchedule.game);
        // Selecting the tab also runs SetNeedText; with tab 1 that already calls
        // init_MiddlePurposeTab, and with tab 0 the branch below calls it.
        TabBtn(Network_Web.Net_Data.GetInstance().m_nSinglePopup);

        InitGoldenGlove();
       
        // Tab 0 only fills the reward slots; any other value checks whether a purpose result must
        // be handled now.
        if (Network_Web.Net_Data.GetInstance().m_nSinglePopup == 0)
        {
            init_MiddlePurposeTab();
        }
        else
        {
            int nGame = Util.Utility.G_GetInt(Data_Base.PennantData.GetInstance().m_stSchedule.game);
            int nGoldenGame = Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxGoldendGloveWeeks[Data_Base.PennantData.GetInstance().m_stSchedule.difficulty];

            // A multiple of 6 marks the end of a six-game block. For example, game 12 enters here,
            // while game 13 below the golden glove game does nothing more.
            if (nGame % 6 == 0) 
            {
                // Index -1 means no purpose is chosen yet, so the setting component opens to
                // choose one.
                if (Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex == -1)
                {
                    m_middlePurposeSetting.gameObject.SetActive(true);
                    m_middlePurposeSetting.Set_MiddlePurpose();
                }
                else
                {
                    // With progress -1, nothing further runs at the block end.
                    if (Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress != -1)
                    {
                        // Reaching the target asks the server for the reward; falling short shows
                        // the clear-check page.
                        if (Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress >= Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nCount)
                        {
                            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEREWARD);
                        }
                        else
                        {
                            SetClearCheck();
                        }
                    }
                }
            }
            else if(nGame >= nGoldenGame)
            {
                if (Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress >= Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nCount)
                {
                    Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEREWARD);
                }
                else
                {
                    SetClearCheck();
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Builds one reward card per golden glove entry in the difficulty's block, attaches a mask and
    /// name object to each, and unmasks the entries whose rank record lists the user's team first.
    /// </summary>
    public void InitGoldenGlove()
    {
        int i = 0;
        int nValue = 0;
        int nType = 0;
        int nCount = 0;
        int Start = 0;
        int End = 0;
        int nIdx = 0;

        // Difficulty 0 shows entries 20 to 29, 1 shows 10 to 19 and 2 shows 0 to 9; any other
        // value leaves Start and End at 0, so no cards are built.
        switch (m_nDifficulty)
        {
            case 0:
                {
                    Start = 20;
                    End = 30;
                }
                break;
            case 1:
                {
                    Start = 10;
                    End = 20;
                }
                break;
            case 2:
                {
                    Start = 0;
                    End = 10;
                }
                break;
        }

        GameObject _GridTab = ObjectTools.findChild(m_GoldenScroll.gameObject, "Grid", true);
        GameObject _BaseCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
        GameObject _Card = null;
        // Local offset for each name label, 70 units above its card's centre.
        Vector3 _Ori = new Vector3(0, 70, 0);
        for (i = Start; i < End; i++)
        {
            nValue = Data_Base.PlayerData.GetInstance().m_GoldenGloveList[0].stGoldenGloveReward[i].nValue;
            nType = Data_Base.PlayerData.GetInstance().m_GoldenGloveList[0].stGoldenGloveReward[i].nType;
            nCount = Data_Base.PlayerData.GetInstance().m_GoldenGloveList[0].stGoldenGloveReward[i].nCount;

            _Card = Instantiate(_BaseCard, _GridTab.transform.localPosition, _GridTab.transform.rotation);
            _Card.GetComponent<RewardCard>().DrawRewardCard(nType, nValue, nCount, 0, _GridTab, null, false, false);
            // nIdx runs 0 to 9 while i runs over the chosen block, so mask and name entries line
            // up with card order, not with the reward index.
            m_GoldenMask[nIdx].transform.parent = _Card.transform;
            m_GoldenMask[nIdx].transform.localPosition = Vector3.zero;
            m_GoldenName[nIdx].transform.parent = _Card.transform;
            m_GoldenName[nIdx].transform.localPosition = _Ori;

            nIdx++;
        }

        // Rank entry j is matched to mask j, so the rank array must not be longer than
        // m_GoldenMask.
        for (int j = 0; j < Network_Web.Net_Data.GetInstance().m_stGoldenGloveRank.Length; j++)
        {
            if (Network_Web.Net_Data.GetInstance().m_stGoldenGloveRank[j].rank[0].nTeam == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
            {
                m_GoldenMask[j].SetActive(false);
            }
        }
        // Setting 1 before 0 means the final assignment is a change even when the bar already read
        // 0, and the bar ends at 0.
        m_ScrollBar.value = 1;
        m_ScrollBar.value = 0;
    }    

    /// <summary>
    /// Fills the need and description labels for the selected tab; for tab 1 it also refreshes
    /// progress fields, the progress bar and the reward slots.
    /// </summary>
    public void SetNeedText(int index)
    {
        //0 = goldenglove 1 = middle 
        int nGoldenGame = Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxGoldendGloveWeeks[Data_Base.PennantData.GetInstance().m_stSchedule.difficulty];
        

        if (index == 0)
        {
                    m_Need[0].GetComponent<UILabel>().fontSize = 16;
                    m_Need[0].GetComponent<Transform>().localPosition = new Vector3(-203, 60, 0);
                    m_Need[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text0");
                    // Passes the games left before the golden glove game, e.g. a golden game of 60
                    // at game 45 gives 15.
                    m_Need[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text1", nGoldenGame - m_nGame);
                    m_Desc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text3");
                    m_Desc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text4");
                    m_Desc[2].text = string.Empty;
        }
        else
        {
                    int nGameMonth = 6;
                    // Counts down from 6 for each game until a multiple of 6 is met, giving 6
                    // minus the game's remainder: game 14 gives 4, and game 12 keeps 6.
                    for (int i = m_nGame; i > m_nGame - 6; i--) {
                        if ((i) % 6 == 0) {
                            break;
                        }
                        nGameMonth--;
                    }


                    m_Need[0].GetComponent<UILabel>().fontSize = 18;
                    m_Need[0].GetComponent<Transform>().localPosition = new Vector3(-203, 66, 0);
                    m_Need[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text5", nGameMonth);

                    int myyear = Data_Base.PennantData.GetInstance().m_stSchedule.myYear - 1;
                    // The year index is capped at the last entry of m_stMiddlePurposeData.
                    if (myyear >= Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count) {
                        myyear = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count - 1;
                    }
                    // nIndex runs across all years, so subtracting entries-per-year times the year
                    // gives the position in this year's list: 5 per year, year 2 and nIndex 12
                    // give entry 2.
                    int nCount = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData[myyear].stMiddle.Count * myyear;

                    m_nIdx = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex;
                    m_nMiddleCnt = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress;
                    m_nMiddleTargetCnt = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nCount;

                    // A negative index means no purpose is set, so the need line is left empty.
                    if (m_nIdx < 0) {
                        m_Need[0].text = string.Empty;                        
                    }
                    else {
                        int nVar = m_nMiddleCnt;
                        if (nVar < 0) nVar = 0;

                        string strVar = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData[myyear].stMiddle[m_nIdx - nCount].strName;
                        
                            m_Need[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text6", strVar, nVar, m_nMiddleTargetCnt);
                    }

                    int nMonth = 0;
                    for (int i = m_nGame; i > m_nGame - 6; i--) {
                        if ((i) % 6 == 0) {
                            break;
                        }
                        nMonth++;
                    }
                    

                    // Reaching the target shows the success marker and fills the bar.
                    if (m_nMiddleCnt >= m_nMiddleTargetCnt) {
                        m_success.SetActive(true);
                    }
                    if (m_nMiddleCnt >= m_nMiddleTargetCnt) {
                        m_MiddleProgress.value = 1;
                    }else{
                        // 100 / target is integer division before scaling: target 3 with 2 done
                        // gives 33 * 2 = 66, then 0.66.
                        m_MiddleProgress.value = ((100 / m_nMiddleTargetCnt * m_nMiddleCnt) * 0.01f);
                    }
                    init_MiddlePurposeTab();
                    m_Desc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text10");
                    m_Desc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text11");
                    m_Desc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("New_middle_text1");
        }
    }

    /// <summary>
    /// Opens the clear-check page and marks a result icon with common_pop_no for each condition not
    /// met: six-game block not completed, progress below target, or a recorded inning below 3.
    /// </summary>
    public void SetClearCheck()
    {
        m_MiddlePage[1].SetActive(true);
        m_MiddleTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text17");

        int nGame = 0;
        // nGame rises by one per game counted back and is set to 6 once a multiple of 6 is
        // reached.
        for (int i = m_nGame; i > m_nGame - 6; i--)
        {
            if ((i) % 6 == 0)
            {
                nGame = 6;
                break;
            }
            else
                nGame++;
        }

        if (nGame < 6)
        {
            m_MiddleResultCheck[0].spriteName = string.Format("common_pop_no");
            m_MiddleResultCheck[0].MakePixelPerfect();
        }
        if (m_nMiddleCnt < m_nMiddleTargetCnt)
        {
            m_MiddleResultCheck[1].spriteName = string.Format("common_pop_no");
            m_MiddleResultCheck[1].MakePixelPerfect();
        }
        if (Network_Web.Net_Data.GetInstance().m_stMiddlePurposeInfo.nInning < 3)
        {
            m_MiddleResultCheck[2].spriteName = string.Format("common_pop_no");
            m_MiddleResultCheck[2].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Opens the reward page and draws the two server-sent rewards; card background 0 shows reward
    /// entry 1 and background 1 shows entry 0.
    /// </summary>
    public void SetMiddleReward()
    {
        m_MiddlePage[2].SetActive(true);
        m_RewardType[0].SetActive(true);
        m_RewardType[1].SetActive(true);
        m_MiddleTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("MiddleAndGoldenPopup_text17");

        GameObject _CardObj = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard"));
        _CardObj.transform.parent = m_CardBG[0].transform;
        _CardObj.transform.localScale = Vector3.one;
        _CardObj.transform.localPosition = Vector3.zero;
        // The button message target is cleared on both cards before they are drawn.
        _CardObj.GetComponent<UIButtonMessage>().target = null;
        _CardObj.GetComponent<RewardCard>().DrawRewardCard(Network_Web.Net_Data.GetInstance().m_stMiddlePurposeReward.nRewardType[1], Network_Web.Net_Data.GetInstance().m_stMiddlePurposeReward.nRewardIndex[1], Network_Web.Net_Data.GetInstance().m_stMiddlePurposeReward.nRewardCnt[1], Network_Web.Net_Data.GetInstance().m_stMiddlePurposeReward.nRewardSeridx[1], null, null, true, false);
        

        GameObject _CardObj2 = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard"));
        _CardObj2.transform.parent = m_CardBG[1].transform;
        _CardObj2.transform.localScale = Vector3.one;
        _CardObj2.transform.localPosition = Vector3.zero;
        _CardObj2.GetComponent<UIButtonMessage>().target = null;
        _CardObj2.GetComponent<RewardCard>().DrawRewardCard(Network_Web.Net_Data.GetInstance().m_stMiddlePurposeReward.nRewardType[0], Network_Web.Net_Data.GetInstance().m_stMiddlePurposeReward.nRewardIndex[0], Network_Web.Net_Data.GetInstance().m_stMiddlePurposeReward.nRewardCnt[0], Network_Web.Net_Data.GetInstance().m_stMiddlePurposeReward.nRewardSeridx[0], null, null, true, false);
    }

    /// <summary>
    /// The button's object name is parsed as the tab index, so tab buttons must be named with
    /// numbers.
    /// </summary>
    public void CallBackTabBtn(GameObject _Button)
    {
        int index = int.Parse(_Button.name);
        TabBtn(index);
    }

    /// <summary>
    /// Deactivates every tab and resets every tab button sprite before enabling the chosen one, so
    /// exactly one tab and highlight stay on.
    /// </summary>
    public void TabBtn(int index)
    {
        if (m_bPage == true) {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        }
        m_bPage = true;

        for (int i = 0; i < m_Tab.Length; i++)
        {
            m_Tab[i].SetActive(false);
            m_TabBtn[i].spriteName = "common_tab_btn_1";
        }
        m_Tab[index].SetActive(true);
        m_TabBtn[index].spriteName = "common_tab_btn_2";
        SetNeedText(index);
    }

    /// <summary>
    /// Deletes the popup and the two indices above it, resets the record state to 0 and switches to
    /// the record rank view.
    /// </summary>
    public void CallBackRecordBtn()
    {
        int popupIndex = int.Parse(this.name);
        Util.PopupBox.GetInstance().DeletePopup(popupIndex);
        Util.PopupBox.GetInstance().DeletePopup(popupIndex+1);
        Util.PopupBox.GetInstance().DeletePopup(popupIndex+2);
        Director.MenuDirector.GetInstance().m_nRecordState = 0;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.RECORDRANK);
    }

    /// <summary>
    /// Deletes the same three popup indices set up in Start, without changing any view.
    /// </summary>
    public void CallBackClose()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        int popupIndex = int.Parse(this.name);
        Util.PopupBox.GetInstance().DeletePopup(popupIndex);
        Util.PopupBox.GetInstance().DeletePopup(popupIndex + 1);
        Util.PopupBox.GetInstance().DeletePopup(popupIndex + 2);

    }

    /// <summary>
    /// Hides the first purpose panel and sets the menu director's purpose state to 1, the value
    /// Start reads into m_nMiddleType.
    /// </summary>
    public void SetTargetBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        m_MiddlePopup[0].gameObject.SetActive(false);
        Director.MenuDirector.GetInstance().m_nMiddlePurpose = 1;
    }

    /// <summary>
    /// At or past the golden glove game (e.g. threshold 60 and game 60), closes the popup, sets
    /// purpose state 4, hides the ready page and opens the golden glove box; earlier games hide the
    /// three purpose pages and reopen purpose setting.
    /// </summary>
    public void SetClearCheckBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        int popupIndex = int.Parse(this.name);

        int nDifficulty = Data_Base.PennantData.GetInstance().m_stSchedule.difficulty;
        int nGoldenGame = Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxGoldendGloveWeeks[nDifficulty];

        int nGame = Util.Utility.G_GetInt(Data_Base.PennantData.GetInstance().m_stSchedule.game);
        //골든글러브면 골든글러브
        if (nGame >= nGoldenGame)
        {
            Util.PopupBox.GetInstance().DeletePopup(popupIndex);
            Util.PopupBox.GetInstance().DeletePopup(popupIndex + 1);
            Util.PopupBox.GetInstance().DeletePopup(popupIndex + 2);
            Director.MenuDirector.GetInstance().m_nMiddlePurpose = 4;
            SingleModePage.GetInstance().m_ReadyPage.SetActive(false);
            Util.PopupBox.GetInstance().SetGoldenGloveBox();
        }
        else
        {
            m_MiddlePage[0].SetActive(false);
            m_MiddlePage[1].SetActive(false);
            m_MiddlePage[2].SetActive(false);
            m_middlePurposeSetting.gameObject.SetActive(true);
            m_middlePurposeSetting.Set_MiddlePurpose();
        }
    }

    /// <summary>
    /// Runs the same branch as SetClearCheckBtn, for the reward page's button.
    /// </summary>
    public void SetRewardBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        int popupIndex = int.Parse(this.name);

        int nDifficulty = Data_Base.PennantData.GetInstance().m_stSchedule.difficulty;
        int nGoldenGame = Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxGoldendGloveWeeks[nDifficulty];

        int nGame = Util.Utility.G_GetInt(Data_Base.PennantData.GetInstance().m_stSchedule.game);
        //골든글러브면 골든글러브
        if (nGame >= nGoldenGame)
        {
            Util.PopupBox.GetInstance().DeletePopup(popupIndex);
            Util.PopupBox.GetInstance().DeletePopup(popupIndex + 1);
            Util.PopupBox.GetInstance().DeletePopup(popupIndex + 2);
            Director.MenuDirector.GetInstance().m_nMiddlePurpose = 4;
            SingleModePage.GetInstance().m_ReadyPage.SetActive(false);
            Util.PopupBox.GetInstance().SetGoldenGloveBox();
        }
        else
        {
            m_MiddlePage[0].SetActive(false);
            m_MiddlePage[1].SetActive(false);
            m_MiddlePage[2].SetActive(false);
            m_middlePurposeSetting.gameObject.SetActive(true);
            m_middlePurposeSetting.Set_MiddlePurpose();
        }
    }

    /// <summary>
    /// Reruns the setting component's purpose setup without hiding any page of this popup.
    /// </summary>
    public void CallBack_Resset_MiddlePurpose()
    {
        m_middlePurposeSetting.Set_MiddlePurpose();
    }
}
