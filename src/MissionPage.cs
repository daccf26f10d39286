/*
 * Drives a four-tab NGUI mission screen: tab 0 is daily, 1 is weekly, 3 is monthly and 2 is
 * achievements. Start calls InitMissionPage, which fills each scroll list from MissionData and
 * picks the opening tab. Each list row that can be claimed records its mission index in a per-tab
 * table. The reward buttons copy those tables into the shared Net_Data singleton and send one web
 * request. Update ticks the reset countdowns kept in Net_Data once a second; when one runs out, a
 * popup sends the player to the main menu. The static m_TabIdx outlives each page instance, so a
 * rebuilt page can reopen the last tab.
 */
using UnityEngine;
using Network_Web;
using Data_Base;
using Util;

public class MissionPage : MonoBehaviour
{
    /// <summary>
    /// The per-tab arrays below are indexed by tab number: 0 daily, 1 weekly, 2 achievements, 3
    /// monthly. TabBtnSprite and the NEW-icon loop both walk indices 0 to 3, so each array needs at
    /// least four entries.
    /// </summary>
    public GameObject[]  m_MissionPage = null;
    public UISprite[]   m_MissionButton = null;
    public UILabel[]  m_MissionButtonText = null;
    public UILabel[]  m_MissionGuides = null;
    public GameObject[] m_MTabBtnAnim = null;
    public UIGrid     m_DayGrid = null;
    public GameObject   m_ClearReward = null;
    /// <summary>
    /// Instantiated once by InitDay under m_ClearReward and reused on later InitDay calls, so the
    /// reward card is drawn only the first time.
    /// </summary>
    private GameObject  _RewardCard = null;
    public GameObject[] m_AchieveComp = null;
    public UIButtonMessage[] m_AchieveReward_btn = null;
    public GameObject[] m_AchieveReward_btnCover = null;
    public UILabel[] m_AchieveReward_text = null;

    public UILabel[] m_AchieveTitle = null;
    public UILabel[] m_AchieveDesc = null;
    public UILabel[] m_AchieveCnt = null;
    public UISprite[] m_Missiongold = null;
    public GameObject[] m_RewordBtn = null;
    public UIDraggablePanel2 m_ScrollDay = null;
    public UISprite m_DayAllBtn = null;
    public UILabel  m_DayCount = null;
    public UISprite m_DayProgress = null;
    public UILabel[]  m_RewardBtnLabel = null;

    public GameObject[] m_bNewIcon_Mission = null; 

    /// <summary>
    /// False until the first TabBtnSprite call. InitMissionPage sets it back to false after its
    /// first tab switch, so the tab picked on open plays no click sound.
    /// </summary>
    private bool m_bPage = false;

    //Day함수
    private int m_nDayCount = 0;
    /// <summary>
    /// Number of rows in the daily list, taken from the array length in InitDay. It bounds every
    /// loop over m_nIndex and m_nShortcutType.
    /// </summary>
    private int m_nMax = 0;
    /// <summary>
    /// Row 0 holds, for each daily list row, the mission nIndex when that mission can be claimed
    /// and -1 otherwise. The reward handlers send these values to the server. Row 1 is read only by
    /// the achievement branch of CallBackRewardBtn.
    /// </summary>
    private int[,] m_nIndex = null;

    /// <summary>
    /// Shortcut type per daily list row, copied from the mission data in the scroll callback and
    /// cast to byte when a shortcut is used.
    /// </summary>
    private int[] m_nShortcutType = null;

    //Weekly
    private int m_nWeeklyMax = 0;
    /// <summary>
    /// Same layout as m_nIndex, but for the weekly list; only row 0 is filled by InitWeekly.
    /// </summary>
    private int[,] m_nWeeklyIndex = null;
    private int[] m_nWeeklyShortcutType = null;
    public UIDraggablePanel2 m_ScrollWeekly = null;
    public GameObject m_WeeklyClearReward = null;
    private GameObject  _WeeklyRewardCard = null;
    public UILabel m_WeeklyCount = null;
    private int m_nWeeklyCount = 0;
    public UISprite m_WeekProgress = null;
    public UISprite m_WeeklyAllBtn = null;

    public UILabel m_RemainTitle = null;
    public UILabel m_RemainTime = null;
    public UISprite m_EventSprite = null;
    /// <summary>
    /// Time.time value after which Update runs the next one-second countdown tick. It starts at 0,
    /// so the first tick happens on the first frame once Time.time is above zero.
    /// </summary>
    private float m_fNextTime = 0f;

    //Monthly
    private int m_nMonthlyMax = 0;
    /// <summary>
    /// Same layout as m_nIndex, but for the monthly list; only row 0 is filled by InitMonthly.
    /// </summary>
    private int[,] m_nMonthlyIndex = null;
    private int[] m_nMonthlyShortcutType = null;
    public UIDraggablePanel2 m_ScrollMonthly = null;
    public GameObject m_MonthlyClearReward = null;
    private GameObject  _MonthlyRewardCard = null;
    public UILabel m_MonthlyCount = null;
    private int m_nMonthlyCount = 0;
    public UISprite m_MonthProgress = null;
    public UISprite m_MonthlyAllBtn = null;

    public AchieveItem[] m_Achieves = null;
    public UILabel m_AchieveTotalProgress = null;
    public UILabel m_AchieveTip = null;

    /// <summary>
    /// Reassigned on every GetInstance call rather than cached.
    /// </summary>
    private static MissionPage pInstance = null;
    public static MissionPage GetInstance() {
        // Searches the scene on each call. If no active MissionPage is found, it falls back to the
        // object named "0.MissionPage" and returns null when that is missing too.
        pInstance = FindObjectOfType(typeof(MissionPage)) as MissionPage;
        if (pInstance == null) {
            GameObject _os = GameObject.Find("0.MissionPage");
            if (_os != null) pInstance = _os.GetComponent<MissionPage>();
        }
        return pInstance;
    }
    
    void OnDestroy() {
        pInstance = null;    
    }

    /// <summary>
    /// Static so the selected tab survives the page being destroyed and rebuilt. -1 means no tab is
    /// remembered, and InitMissionPage then chooses one from the NEW flags or achieveListSubPage.
    /// ResetBackButton returns it to -1.
    /// </summary>
    static int m_TabIdx = -1;
    public int tabIdx { get { return m_TabIdx; } }

    void OnEnable()
    {
        Frame_Top.GetInstance().InitFrameTop(16);                                //초기화 (미션 uv)
    }
    
    // Use this for initialization
    void Start()
    {
        // Grays the placeholder reward button once; later code only toggles which of the two
        // buttons is active.
        m_RewordBtn[1].GetComponent<UISprite>().GrayScale(true);
        
        InitMissionPage();
    }

    /*----------------------------------------------*//*
     *  설명: 미션페이지 초기화
     *----------------------------------------------*/
    public void InitMissionPage()
    {
        // Both labels get the same text, and only when the array has at least two entries.
        if(m_RewardBtnLabel != null && m_RewardBtnLabel.Length>1) {
            m_RewardBtnLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("image_label04");
            m_RewardBtnLabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("image_label04");
        }

        for(int i=0; i<4; i++){
            // Each of MissionPage_label1 to MissionPage_label4 under the parent object gets the
            // same text when found; a label that is missing is skipped.
            var _wasureru = ObjectTools.findChild<UILabel>(transform.parent.gameObject, string.Format("MissionPage_label{0}", (i+1)), true);
            if(_wasureru != null)
                _wasureru.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text02");
        }

        InitTabTexts();
        // Init* and reflashAchieveBtn decide the button state later; the final TabBtnSprite call
        // inside the tab callbacks sets the value that stays on screen.
        m_RewordBtn[0].SetActive(false);                                        // 보상받기 버튼 비활성화
        
        InitDay();                                                              // 1일 미션 초기화

        // A tab counts as used only when MissionData returns a non-null array for it. A null array
        // hides that tab's button and skips its Init call, so the weekly or monthly fields stay
        // empty.
        bool _bUseWeekly = false;
        bool _bUseMonthly = false;
        var list = MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.WEEK);
        if (list == null) {
            m_MissionButton[1].gameObject.SetActive(false);
        } else {
            _bUseWeekly = true;
        }
        if (_bUseWeekly) {
            InitWeekly();                                                       // 주간 미션 초기화
        }
        
        var monthlyList = MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.MONTH);
        if (monthlyList == null) {
            m_MissionButton[3].gameObject.SetActive(false);
        } else {
            _bUseMonthly = true;
        }

        if (_bUseMonthly) {
            InitMonthly();                                                      // 월간 미션 초기화
        }
        
        InitAchieve(); // (Day, Weekly, Monthly 미션을 다 사용한 이후에 설정을 해야 함.) 업적 초기화

        // Builds the tab visuals once before the real choice below. m_bPage is then cleared so the
        // chosen tab callback plays no sound.
        TabBtnSprite(0);
        m_bPage = false;
        
        bool _bChalengeNewIcon = false;

        //  강제로 도전과제 팝업을 띄워 주어야 한다면
        if (Network_Web.Net_Data.GetInstance().missionForceChallenge) {
            //  도전과제 탭을 선택해 준다
            CallBackChallengeBtn();

            // NEW 아이콘에 출력되는게 하나라도 있었으면 패스
            if(Net_Data.GetInstance().m_bNewIcon_Mission[2]) _bChalengeNewIcon = true;
        }
        else
        if(m_TabIdx == -1) {
            // NEW 아이콘에 출력되는게 관련 탭과 몇시에 팝업이 출력되었으면 해당 탭으로 가준다
            if (Net_Data.GetInstance().m_bNewIcon_Mission[0]) {
                //최우선 처리 
                CallBackOneDayBtn();
                _bChalengeNewIcon = true;

            } else if (Net_Data.GetInstance().m_bNewIcon_Mission[1]) {
                // A weekly NEW flag with no weekly list leaves _bChalengeNewIcon false, so the
                // achieveListSubPage fallback below still picks a tab.
                if (_bUseWeekly) {
                    CallBackWeeklyBtn();
                    _bChalengeNewIcon = true;
                }

            } else if (Net_Data.GetInstance().m_bNewIcon_Mission[3] && _bUseMonthly) {
                CallBackMonthlyBtn();
                _bChalengeNewIcon = true;
            }
            
            if(!_bChalengeNewIcon) {
              
                // The numbering here differs from the tab indices: subpage 0 is achievements and 1
                // is daily, while tab 2 is achievements and tab 0 is daily.
                if(Net_Data.GetInstance().achieveListSubPage == 0) { //도전과제 
                    CallBackChallengeBtn();
                    
                } else if(Net_Data.GetInstance().achieveListSubPage == 1) { //1일미션 
                    CallBackOneDayBtn();

                } else if(Net_Data.GetInstance().achieveListSubPage == 2) { //주간미션 
                    CallBackWeeklyBtn();
                    
                } else if(Net_Data.GetInstance().achieveListSubPage == 3) { //월간미션           
                    CallBackMonthlyBtn();
                    
                } else {
                    //최우선 처리
                    CallBackOneDayBtn();
                }
            }

        } else {
            //리턴 되었을때 전에 보던 탭으로
            if(m_TabIdx == 0) {
                CallBackOneDayBtn();
                
            } else if(m_TabIdx == 1) {
                CallBackWeeklyBtn();
                
            } else if(m_TabIdx == 3) {
                CallBackMonthlyBtn();
                
            } else if(m_TabIdx == 2) {
                CallBackChallengeBtn();
                
            } else {
                //최우선 처리
                CallBackOneDayBtn();
            }
        }
        

        //  도전과제로 움직였다는 체크 처리
        Net_Data.GetInstance().missionForceChallenge = false;

        //  탭에 붙는 NEW 아이콘 출력
        for(int i=0; i<4; i++) {
            // Run after all Init calls so each tab icon shows the flag as it stands after the
            // lists were scanned.
            m_bNewIcon_Mission[i].SetActive(Net_Data.GetInstance().m_bNewIcon_Mission[i]);
        }
        
        Indicator.GetInstance().setMainVisible(false);

        // The cheer sound is skipped while the menu tutorial runs.
        if(!Director.MenuDirector.GetInstance().m_bTutorial) {
            Sound_Control.GetInstance().Play_Cheer(2401, -1f);
        }
    }

    /*----------------------------------------------*//*
     *  설명: 버튼 인덱스값 초기화
     *----------------------------------------------*/
    public void InitIndex(int _index = -1)
    {
        // The array grows with the list: a reply may bring more missions than the page was built
        // with. The same holds for the shortcut arrays and for the weekly and monthly versions.
        if(m_nIndex == null || m_nIndex.GetLength(1) < m_nMax) m_nIndex = new int[2, m_nMax];

        // With -1 both rows are reset. Any other value resets only that row, which is how InitDay
        // clears the claimable entries while leaving row 1 alone. Entries past m_nMax from an
        // earlier, longer list are not touched, and no loop reads them.
        if(_index == -1){
            for(int i=0; i<m_nMax; i++)
            {
                m_nIndex[0, i] = -1;
                m_nIndex[1, i] = -1;
            }
        } else {
            for(int i=0; i<m_nMax; i++) {
                m_nIndex[_index, i] = -1;
            }
        }
    }
    private void InitWeeklyIndex(int _index = -1)
    {
        // Grows the weekly table the same way as m_nIndex. -1 clears both rows; any other value
        // clears only that row.
        if(m_nWeeklyIndex == null || m_nWeeklyIndex.GetLength(1) < m_nWeeklyMax) m_nWeeklyIndex = new int[2, m_nWeeklyMax];

        if(_index.Equals(-1)){
            for(int i=0; i<m_nWeeklyMax; i++){
                m_nWeeklyIndex[0, i] = -1;
                m_nWeeklyIndex[1, i] = -1;
            }
        } else {
            for(int i=0; i<m_nWeeklyMax; i++)
                m_nWeeklyIndex[_index, i] = -1;
        }
    }
    private void InitMonthlyIndex(int _index = -1)
    {
        // Grows the monthly table the same way as m_nIndex. -1 clears both rows; any other value
        // clears only that row.
        if(m_nMonthlyIndex == null || m_nMonthlyIndex.GetLength(1) < m_nMonthlyMax) m_nMonthlyIndex = new int[2, m_nMonthlyMax];

        if(_index.Equals(-1)){
            for(int i=0; i<m_nMonthlyMax; i++){
                m_nMonthlyIndex[0, i] = -1;
                m_nMonthlyIndex[1, i] = -1;
            }
        } else {
            for(int i=0; i<m_nMonthlyMax; i++)
                m_nMonthlyIndex[_index, i] = -1;
        }
    }

    /*----------------------------------------------*//*
     *  설명: 탭의 버튼들에  텍스트 변경
     *----------------------------------------------*/
    private void InitTabTexts()
    {
        // Looping to the array length means a shorter array simply sets fewer labels; indices
        // above 3 match no case and are left alone.
        for(int i=0; i<m_MissionButtonText.Length; i++) {
            switch(i) {
                case 0:  m_MissionButtonText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_label6");      break;
                case 1:  m_MissionButtonText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text6");         break;
                case 2:  m_MissionButtonText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text25");       break;
                case 3:  m_MissionButtonText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_labelMonthly"); break;
            }
        }
        // Guide index 2, the achievement tab, has no case, so its label keeps whatever text it
        // already had.
        for(int i=0; i<m_MissionGuides.Length; i++) {
            switch(i) {
                case 0:  m_MissionGuides[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_label0");       break;
                case 1:  m_MissionGuides[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text7");          break;
                case 3:  m_MissionGuides[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_labelMonthlyAll"); break;
            }
        }
    }

    /*----------------------------------------------*//*
     *  설명: 1일 미션 정보를 설정한다.
     *----------------------------------------------*/
    public void InitDay()
    {
        Indicator.GetInstance().setMainVisible(false);
        // The list is sorted before it is read, so the row indices used by the scroll items,
        // m_nIndex and m_nShortcutType all refer to the same sorted order.
        MissionData.GetInstance().Sort_Missions(MISSIONTYPE.DAILY);
        
        var _dailyList = MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.DAILY);
        m_nDayCount = 0;
        bool _MI_CHheck = false;
        
        m_RewordBtn[0].SetActive(false);
        m_RewordBtn[1].SetActive(true);
        
        // The completed-and-rewarded count drives the progress bar and the counter text. It is
        // also compared with m_nMax before the all-clear reward request is sent.
        m_nDayCount = MissionData.GetInstance().Check_MissionCompleteRewardCount(MISSIONTYPE.DAILY);
        m_nMax = _dailyList.Length;

        // Shortcut types are kept in an array that only grows, like m_nIndex. Shrinking lists keep
        // their old trailing entries, and those are never read.
        if(m_nShortcutType == null || m_nShortcutType.Length < m_nMax) m_nShortcutType = new int[m_nMax];
        
        InitIndex(0);
        DrawDayProgress();
        
        //NOTE: 1일미션 모두 달성했는지
        m_DayAllBtn.GrayScale(false);
        
        // When every mission is done, the counter shows one text while nTodayRewardCheck is 0 or
        // below. Any positive value shows the other text and grays the all-clear button. Otherwise
        // it shows done/total, for example 3/7.
        if(m_nDayCount == m_nMax) {
            if(Net_Data.GetInstance().nTodayRewardCheck <= 0) {
                m_DayCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text0");
            } else {
                m_DayCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text1");
                m_DayAllBtn.GrayScale(true);
            }
        } else {
            m_DayCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text2", m_nDayCount, m_nMax);
        }
        
        // The row template is loaded from the asset bundle only once and then reused by later
        // refreshes.
        if(m_ScrollDay.TemplatePrefab == null)
            m_ScrollDay.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/DayList");
        
        // The callback builds a single row. The reward and shortcut buttons send their messages to
        // this page, and the row is named "clip_" plus its index so the handlers can recover that
        // index from the name later.
        m_ScrollDay.Init(m_nMax, (item, index) => {
            GameObject newCard = item.Target;
            
            newCard.transform.name = "clip_" + index;
            newCard.transform.localScale = Vector3.one;
            
            newCard.GetComponent<MissionDay>().InItData(newCard, index, MISSIONTYPE.DAILY);
            
            ObjectTools.findChild<UIButtonMessage>(newCard, "Button_Reward", true).target = gameObject;
            ObjectTools.findChild<UIButtonMessage>(newCard, "Button_Shortcut", true).target = gameObject;
            
            // A row can be claimed when its reward has not been taken (nCheckReward 0) and its
            // progress has reached the target. Only then is its nIndex stored and the active
            // reward button shown.
            if(_dailyList[index].nCheckReward == 0 && _dailyList[index].nProgress >= _dailyList[index].nTargetCnt) {
                m_nIndex[0, index] = _dailyList[index].nIndex;

                m_RewordBtn[0].SetActive(true);
                m_RewordBtn[1].SetActive(false);
                _MI_CHheck = true;
            }
            m_nShortcutType[index] = _dailyList[index].nShortcutType;
            
        }, 1f);

        // The lambda captures _MI_CHheck, so its value here reflects the callback runs made before
        // Init returned. The result is written back to the shared Net_Data daily NEW flag and to
        // the tab icon.
        if(_MI_CHheck) {
            Net_Data.GetInstance().m_bNewIcon_Mission[0] = true;
            m_bNewIcon_Mission[0].SetActive(Net_Data.GetInstance().m_bNewIcon_Mission[0]);
        } else {
            Net_Data.GetInstance().m_bNewIcon_Mission[0] = false;
            m_bNewIcon_Mission[0].SetActive(Net_Data.GetInstance().m_bNewIcon_Mission[0]);
        }

        // The all-clear reward card is built from m_stClearMI_Data. It is parented with a zero
        // local offset and unit scale so it sits exactly on the m_ClearReward anchor.
        if(_RewardCard == null) {
            _RewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
            _RewardCard = Instantiate(_RewardCard, m_ClearReward.transform.localPosition, m_ClearReward.transform.rotation);
            _RewardCard.transform.parent = m_ClearReward.transform;
            _RewardCard.transform.localPosition = Vector3.zero;
            _RewardCard.transform.localScale = Vector3.one;
            
            _RewardCard.GetComponent<RewardCard>().DrawRewardCard(
            Net_Data.GetInstance().m_stClearMI_Data.nType,
            Net_Data.GetInstance().m_stClearMI_Data.nIdx, 
            Net_Data.GetInstance().m_stClearMI_Data.nCnt, 
                0L, null, null, false, false);
            
            // For reward type 2, the card's name label is hidden when the id passes either the
            // card-item check or the equip-item check.
            if(Net_Data.GetInstance().m_stClearMI_Data.nType == 2) {
                if(Utility.GetInstance().DB_Use_CardItemCheck(Net_Data.GetInstance().m_stClearMI_Data.nIdx, false)
                || Utility.GetInstance().DB_Use_EquipItemCheck(Net_Data.GetInstance().m_stClearMI_Data.nIdx, false)) {
                    _RewardCard.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
                }
            }
        }

        m_RemainTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text2"); // '미션현황 리셋까지:' 으로 텍스트 변경
        // Shows a zero countdown until the next UpdateDailyRemainTime tick fills in the real time.
        m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text5"), 0, 0, 0);
    }

    private void DrawDayProgress()
    {
        // A count of 0 or less hides the bar. A count that reaches m_nMax gets the full 120 width,
        // so m_nMax of 0 never reaches the division. Otherwise integer division applies first:
        // with 7 missions and 3 done, 120 / 7 = 17, and 17 * 3 = 51.
        if(m_nDayCount <= 0)
            m_DayProgress.gameObject.SetActive(false);
        else {
            if(m_nDayCount >= m_nMax) {
                m_DayProgress.width = 120;
            } else {
                m_DayProgress.width = 120 / m_nMax * m_nDayCount;
            }
            m_DayProgress.gameObject.SetActive(true);
        }
    }

    /*----------------------------------------------*//*
     *  설명: 주간 미션 정보를 설정한다.
     *----------------------------------------------*/
    public void InitWeekly()
    {   
        Indicator.GetInstance().setMainVisible(false);
        // Follows the same steps as InitDay, but uses the weekly list, index table, counters, NEW
        // flag 1 and the weekly clear-reward data.
        MissionData.GetInstance().Sort_Missions(MISSIONTYPE.WEEK);

        var _weeklyList = MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.WEEK);
        m_nWeeklyCount = 0;
        bool _MI_CHheck = false;
        
        m_RewordBtn[0].SetActive(false);
        m_RewordBtn[1].SetActive(true);
        
        m_nWeeklyCount = MissionData.GetInstance().Check_MissionCompleteRewardCount(MISSIONTYPE.WEEK);
        m_nWeeklyMax = _weeklyList.Length;
        
        if(m_nWeeklyShortcutType == null || m_nWeeklyShortcutType.Length < m_nWeeklyMax)
            m_nWeeklyShortcutType = new int[m_nWeeklyMax];

        InitWeeklyIndex(0);
        DrawWeekProgress();

        //NOTE: 주간미션 모두 달성했는지
        m_WeeklyAllBtn.GrayScale(false);
        
        // Same three-way counter text as the daily tab, keyed on nTodayWeeklyRewardCheck.
        if(m_nWeeklyCount == m_nWeeklyMax) {
            if(Net_Data.GetInstance().nTodayWeeklyRewardCheck <= 0) {
                m_WeeklyCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text0");
            } else {
                m_WeeklyCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text1");
                m_WeeklyAllBtn.GrayScale(true);
            }
        } else {
            m_WeeklyCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text2", m_nWeeklyCount, m_nWeeklyMax);
        }
        
        if(m_ScrollWeekly.TemplatePrefab == null)
            m_ScrollWeekly.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/DayList");

        // Row names use the same "clip_" + index pattern as the daily rows, so CallBackRewardBtn
        // can parse them the same way.
        m_ScrollWeekly.Init(m_nWeeklyMax, (item, index) => {
            GameObject newCard = item.Target;

            newCard.transform.name = "clip_" + index;
            newCard.transform.localScale = Vector3.one;
        
            newCard.GetComponent<MissionDay>().InItData(newCard, index, MISSIONTYPE.WEEK);
        
            ObjectTools.findChild<UIButtonMessage>(newCard, "Button_Reward", true).target = gameObject;
            ObjectTools.findChild<UIButtonMessage>(newCard, "Button_Shortcut", true).target = gameObject;
        
            // A weekly row is marked claimable under the same rule as a daily row; its nIndex goes
            // into row 0 of m_nWeeklyIndex.
            if(_weeklyList[index].nCheckReward == 0 && _weeklyList[index].nProgress >= _weeklyList[index].nTargetCnt) {
                m_nWeeklyIndex[0, index] = _weeklyList[index].nIndex;
                
                m_RewordBtn[0].SetActive(true);
                m_RewordBtn[1].SetActive(false);
                _MI_CHheck = true;
            }
            m_nWeeklyShortcutType[index] = _weeklyList[index].nShortcutType;
            
        }, 1f);
        
        if(_MI_CHheck) {
            Net_Data.GetInstance().m_bNewIcon_Mission[1] = true;
            m_bNewIcon_Mission[1].SetActive(Net_Data.GetInstance().m_bNewIcon_Mission[1]);
        } else {
            Net_Data.GetInstance().m_bNewIcon_Mission[1] = false;
            m_bNewIcon_Mission[1].SetActive(Net_Data.GetInstance().m_bNewIcon_Mission[1]);
        }

        // The weekly clear-reward card is built once from m_stWeeklyClearMI_Data and anchored
        // under m_WeeklyClearReward.
        if(_WeeklyRewardCard == null) {
            _WeeklyRewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
            _WeeklyRewardCard = Instantiate(_WeeklyRewardCard, m_WeeklyClearReward.transform.localPosition, m_WeeklyClearReward.transform.rotation);
            _WeeklyRewardCard.transform.parent = m_WeeklyClearReward.transform;
            _WeeklyRewardCard.transform.localPosition = Vector3.zero;
            _WeeklyRewardCard.transform.localScale = Vector3.one;

            _WeeklyRewardCard.GetComponent<RewardCard>().DrawRewardCard(
                Net_Data.GetInstance().m_stWeeklyClearMI_Data.nType, 
                Net_Data.GetInstance().m_stWeeklyClearMI_Data.nIdx, 
                Net_Data.GetInstance().m_stWeeklyClearMI_Data.nCnt, 
                0L, null, null, false, false);

            if(Net_Data.GetInstance().m_stWeeklyClearMI_Data.nType == 2) {
                if(Utility.GetInstance().DB_Use_CardItemCheck(Net_Data.GetInstance().m_stWeeklyClearMI_Data.nIdx, false)
                || Utility.GetInstance().DB_Use_EquipItemCheck(Net_Data.GetInstance().m_stWeeklyClearMI_Data.nIdx, false)) {
                    _WeeklyRewardCard.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
                }
            }
        }
        
        m_RemainTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text3"); // '주간 현황 리셋까지:' 으로 텍스트 변경
        m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text5"), 0, 0, 0);
    }
    
    
    /*----------------------------------------------*//*
     *  설명: 월간 미션 정보를 설정한다.
     *----------------------------------------------*/
    public void InitMonthly()
    {   
        Indicator.GetInstance().setMainVisible(false);
        // Follows the same steps as InitDay, but uses the monthly list, index table, counters, NEW
        // flag 3 and the monthly clear-reward data.
        MissionData.GetInstance().Sort_Missions(MISSIONTYPE.MONTH);

        var _monthlyList = MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.MONTH);
        m_nMonthlyCount = 0;
        bool _MI_CHheck = false;
        
        m_RewordBtn[0].SetActive(false);
        m_RewordBtn[1].SetActive(true);
        
        m_nMonthlyCount = MissionData.GetInstance().Check_MissionCompleteRewardCount(MISSIONTYPE.MONTH);
        m_nMonthlyMax = _monthlyList.Length;
        
        if(m_nMonthlyShortcutType == null || m_nMonthlyShortcutType.Length < m_nMonthlyMax)
            m_nMonthlyShortcutType = new int[m_nMonthlyMax];

        InitMonthlyIndex(0);
        DrawMonthProgress();

        //NOTE: 월간미션 모두 달성했는지
        m_MonthlyAllBtn.GrayScale(false);
        
        // Same three-way counter text as the daily tab, keyed on nTodayMonthlyRewardCheck.
        if(m_nMonthlyCount == m_nMonthlyMax) {
            if(Net_Data.GetInstance().nTodayMonthlyRewardCheck <= 0) {
                m_MonthlyCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text0");
            } else {
                m_MonthlyCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text1");
                m_MonthlyAllBtn.GrayScale(true);
            }
        } else {
            m_MonthlyCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text2", m_nMonthlyCount, m_nMonthlyMax);
        }
        
        if(m_ScrollMonthly.TemplatePrefab == null)
            m_ScrollMonthly.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/DayList");

        m_ScrollMonthly.Init(m_nMonthlyMax, (item, index) => {
            GameObject newCard = item.Target;

            newCard.transform.name = "clip_" + index;
            newCard.transform.localScale = Vector3.one;
        
            newCard.GetComponent<MissionDay>().InItData(newCard, index, MISSIONTYPE.MONTH);
        
            ObjectTools.findChild<UIButtonMessage>(newCard, "Button_Reward", true).target = gameObject;
            ObjectTools.findChild<UIButtonMessage>(newCard, "Button_Shortcut", true).target = gameObject;
        
            // A monthly row is marked claimable under the same rule as a daily row; its nIndex
            // goes into row 0 of m_nMonthlyIndex.
            if(_monthlyList[index].nCheckReward == 0 && _monthlyList[index].nProgress >= _monthlyList[index].nTargetCnt) {
                m_nMonthlyIndex[0, index] = _monthlyList[index].nIndex;
                
                m_RewordBtn[0].SetActive(true);
                m_RewordBtn[1].SetActive(false);
                _MI_CHheck = true;
            }
            m_nMonthlyShortcutType[index] = _monthlyList[index].nShortcutType;
            
        }, 1f);
        
        if(_MI_CHheck) {
            Net_Data.GetInstance().m_bNewIcon_Mission[3] = true;
            m_bNewIcon_Mission[3].SetActive(Net_Data.GetInstance().m_bNewIcon_Mission[3]);
        } else {
            Net_Data.GetInstance().m_bNewIcon_Mission[3] = false;
            m_bNewIcon_Mission[3].SetActive(Net_Data.GetInstance().m_bNewIcon_Mission[3]);
        }

        // The monthly clear-reward card is built once from m_stMonthlyClearMI_Data and anchored
        // under m_MonthlyClearReward.
        if(_MonthlyRewardCard == null) {
             _MonthlyRewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
            _MonthlyRewardCard = Instantiate(_MonthlyRewardCard, m_MonthlyClearReward.transform.localPosition, m_MonthlyClearReward.transform.rotation);
            _MonthlyRewardCard.transform.parent = m_MonthlyClearReward.transform;
            _MonthlyRewardCard.transform.localPosition = Vector3.zero;
            _MonthlyRewardCard.transform.localScale = Vector3.one;

            _MonthlyRewardCard.GetComponent<RewardCard>().DrawRewardCard(
                Net_Data.GetInstance().m_stMonthlyClearMI_Data.nType, 
                Net_Data.GetInstance().m_stMonthlyClearMI_Data.nIdx, 
                Net_Data.GetInstance().m_stMonthlyClearMI_Data.nCnt, 
                0L, null, null, false, false);

            if(Net_Data.GetInstance().m_stMonthlyClearMI_Data.nType == 2) {
                if(Utility.GetInstance().DB_Use_CardItemCheck(Net_Data.GetInstance().m_stMonthlyClearMI_Data.nIdx, false)
                || Utility.GetInstance().DB_Use_EquipItemCheck(Net_Data.GetInstance().m_stMonthlyClearMI_Data.nIdx, false)) {
                    _MonthlyRewardCard.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
                }
            }
        }
        
        m_RemainTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text4"); // '월간 현황 리셋까지:' 으로 텍스트 변경
        m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text5"), 0, 0, 0);
    }

    private void DrawWeekProgress()
    {
        // Same width rule as DrawDayProgress, using the weekly count and max: 4 of 10 done gives
        // 120 / 10 * 4 = 48.
        if(m_nWeeklyCount <= 0)
            m_WeekProgress.gameObject.SetActive(false);
        else {
            if(m_nWeeklyCount >= m_nWeeklyMax) {
                m_WeekProgress.width = 120;
            } else {
                m_WeekProgress.width = 120 / m_nWeeklyMax * m_nWeeklyCount;
            }
            m_WeekProgress.gameObject.SetActive(true);
        }
    }
    
    private void DrawMonthProgress()
    {
        // Same width rule as DrawDayProgress, using the monthly count and max.
        if(m_nMonthlyCount <= 0)
            m_MonthProgress.gameObject.SetActive(false);
        else {
            if(m_nMonthlyCount >= m_nMonthlyMax) {
                m_MonthProgress.width = 120;
            } else {
                m_MonthProgress.width = 120 / m_nMonthlyMax * m_nMonthlyCount;
            }
            m_MonthProgress.gameObject.SetActive(true);
        }
    }

    /*----------------------------------------------*//*
     *  설명: 업적 병화에 대한 목록 갱신
     *----------------------------------------------*/
    public void InitAchieve() {
        int i = 0;
        // Item i of the achievement list goes to slot i of m_Achieves, so the slot array must be
        // at least as long as the list.
        foreach (var item in AchieveManager.instance.achieves) {
            m_Achieves[i].InitAchieveItem(item);
            ++i;
        }

        // The level is shown one-based: currentLevel 0 of totalLevel 5 appears as 1 and 5.
        m_AchieveTotalProgress.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey( "MissionPage_text29"), AchieveManager.instance.currentLevel + 1, AchieveManager.instance.totalLevel);
        m_AchieveTip.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text32");

        //  NEW 심볼 출력 처리
        m_bNewIcon_Mission[2].SetActive(Net_Data.GetInstance().m_bNewIcon_Mission[2]);
        //  보상 받기 버튼의 처리
        reflashAchieveBtn(2);
    }
    
    /// <summary>
    /// Picks the active or the gray reward button for a tab. Mission tabs check whether MissionData
    /// reports any completed mission of that type, and tab 2 asks AchieveManager. An index with no
    /// case leaves the flag false and shows the gray button.
    /// </summary>
    public void reflashAchieveBtn(int _index) {
        bool _bCompletedAchi = false;
        
        switch (_index) {
            case 0: {
                if(MissionData.GetInstance().Check_MissionCompleteCount(MISSIONTYPE.DAILY) > 0) 
                    _bCompletedAchi = true;
            }   break;
            
            case 1: {
                if(MissionData.GetInstance().Check_MissionCompleteCount(MISSIONTYPE.WEEK) > 0) 
                    _bCompletedAchi = true;
            }   break;

            case 3: {
                if(MissionData.GetInstance().Check_MissionCompleteCount(MISSIONTYPE.MONTH) > 0) 
                    _bCompletedAchi = true;
            }   break;
            
            case 2: {
                if (AchieveManager.instance.IsComplete())
                    _bCompletedAchi = true;
            }   break;
        }

        if(_bCompletedAchi) {
            m_RewordBtn[0].SetActive(true);
            m_RewordBtn[1].SetActive(false);
        } else {
            m_RewordBtn[0].SetActive(false);
            m_RewordBtn[1].SetActive(true);
        }
    }

    /// <summary>
    /// Switches to the achievement tab before rebuilding the list, so InitAchieve's button update
    /// runs with tab 2 showing.
    /// </summary>
    public void RefreshAchieve() {
        TabBtnSprite(2);
        InitAchieve();
    }

    /*----------------------------------------------*//*
     *  설명: 콜백 함수들
     *----------------------------------------------*/
    public void CallBackListInfo(GameObject obj) {
    }

    /// <summary>
    /// Each tab callback selects the tab, shows or hides the countdown block and stores the tab in
    /// the static m_TabIdx. It then refreshes the countdown text for that tab, which also spends
    /// one tick of that countdown, and updates the event sprite.
    /// </summary>
    public void CallBackOneDayBtn()
    {
        TabBtnSprite(0);
        m_RemainTime.transform.parent.gameObject.SetActive(true);
        m_TabIdx = 0;

        //  남은 시간 출력
        UpdateDailyRemainTime();
        //  이벤트 스프라이트 설정
        SetEventSprite();
    }

    public void CallBackChallengeBtn()
    {
        TabBtnSprite(2);
        // Achievements have no reset countdown, so the whole countdown block is hidden.
        m_RemainTime.transform.parent.gameObject.SetActive(false);
        m_TabIdx = 2;

        //  남은 시간 표시 숨김
        //  이벤트 스프라이트 설정
        SetEventSprite();
    }

    public void CallBackWeeklyBtn()
    {
        TabBtnSprite(1);
        m_RemainTime.transform.parent.gameObject.SetActive(true);
        m_TabIdx = 1;

        //  남은 시간 출력
        UpdateWeeklyRemainTime();
        //  이벤트 스프라이트 설정
        SetEventSprite();
    }

    public void CallBackMonthlyBtn()
    {
        TabBtnSprite(3);
        m_RemainTime.transform.parent.gameObject.SetActive(true);
        m_TabIdx = 3;

        //  남은 시간 출력
        UpdateMonthlyRemainTime();
        //  이벤트 스프라이트 설정
        SetEventSprite();
    }
    
    //  이벤트 스프라이트
    //  미션이 이벤트 미션 모드에서 오픈 했는지에 대한 체크를 한다.
    private void SetEventSprite() {
        // The event sprite shows only when the current tab's event flag in Net_Data equals 1; the
        // achievement tab and any other index leave it hidden.
        bool _bEvent = false;
        //  탭 확인
        switch (m_TabIdx) {
            case 2: {
                // 업적/도전과제엔 적용 없음
            }   break;

            case 0: {
                if (Net_Data.GetInstance().isInDailyEvent.Equals(1))
                    _bEvent = true;
            }   break;
                
            case 1: {
                if (Net_Data.GetInstance().isInWeeklyEvent.Equals(1))
                    _bEvent = true;
            }   break;
            
            case 3: {
                if (Net_Data.GetInstance().isInMonthlyEvent.Equals(1))
                    _bEvent = true;
            }   break;
        }
        
        m_EventSprite.gameObject.SetActive(_bEvent);
    }

    /*----------------------------------------------*//*
     *  설명: 탭을 하나 선택해 주고 그외에 것들은 밝게 보이는 것으로 바꾼다.
     *----------------------------------------------*/
    public void TabBtnSprite(int Index)
    {
        // No sound on the first switch after InitMissionPage clears m_bPage; each later switch
        // plays the tab click.
        if(m_bPage)
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        
        m_bPage = true;
        
        for(byte i=0; i<4; i++){
            m_MissionButton[i].spriteName = "common_tab_btn_1";
            m_MissionPage[i].SetActive(false);
            m_MTabBtnAnim[i].SetActive(false);
        }
        
        // On the achievement tab every tab button is hidden; only button 2 is shown again below.
        // The title sprite also changes.
        if(Index == 2) { // index 2 == achieve
            for(byte i=0; i<4; i++) {
                m_MissionButton[i].gameObject.SetActive(false);
            }
            
            Frame_Top.GetInstance().m_TitleName.spriteName = "top_txt_30";
            Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();

        } else {
            // On mission tabs, the weekly and monthly buttons come back only when their lists
            // exist, and the achievement button is hidden.
            if(MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.WEEK) != null) {
                m_MissionButton[1].gameObject.SetActive(true);
            }
            
            if(MissionData.GetInstance().Get_MissionTargetArray(MISSIONTYPE.MONTH) != null) {
                m_MissionButton[3].gameObject.SetActive(true);
            }
            
            for(byte i=0; i<4; i++){
                m_MissionButton[i].spriteName = "common_tab_btn_1";
                m_MissionPage[i].SetActive(false);
                m_MTabBtnAnim[i].SetActive(false);
            }
            
            m_MissionButton[2].gameObject.SetActive(false);

            Frame_Top.GetInstance().m_TitleName.spriteName = "top_txt_08";
            Frame_Top.GetInstance().m_TitleName.MakePixelPerfect();
        }
        
        // Whatever branch ran, the chosen tab gets the selected sprite, its animation, a visible
        // button and its page.
        m_MTabBtnAnim[Index].SetActive(true);
        m_MissionButton[Index].spriteName = "common_tab_btn_2";
        m_MissionButton[Index].gameObject.SetActive(true);
        m_MissionPage[Index].SetActive(true);

        //  보상 받기 버튼의 처리
        reflashAchieveBtn(Index);
    }
    
    public void ResetBackButton()
    {
        // Clearing the remembered tab makes the next InitMissionPage choose a tab from the NEW
        // flags and achieveListSubPage instead.
        m_TabIdx = -1;
    }
    
    public void CallBackReturnBtn()
    {
        Indicator.GetInstance().Active();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        // The indicator is turned back on before leaving, since the Init methods hide it.
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
    }

    public void CallBackShortcutToGoCompleteMission(GameObject _Button)
    {
        // The button's great-grandparent is the row named "clip_" + index by the scroll callbacks.
        // Substring(5, 1) takes the single character after that five-letter prefix, so "clip_3"
        // gives row 3.
        int _val = int.Parse(_Button.transform.parent.parent.parent.name.Substring(5, 1));

        //  1일미션 단축
        if(m_MissionPage[0].activeSelf)
            MissionShortCutMgr.instance.CallShortCut((byte)m_nShortcutType[_val]);
        //  주간미션 단축
        else if(m_MissionPage[1].activeSelf)
            MissionShortCutMgr.instance.CallShortCut((byte)m_nWeeklyShortcutType[_val]);
        //  월간미션 단축
        else if(m_MissionPage[3].activeSelf)
            MissionShortCutMgr.instance.CallShortCut((byte)m_nMonthlyShortcutType[_val]);
    }

    /// <summary>
    /// Each branch resets the shared index storage to -1, puts the one chosen mission index at the
    /// row's position, clears m_RecvRewardList and sends the same request. Only m_nMissionType and
    /// m_bIsAchieveSave tell the mission types apart; the first active mission page decides the
    /// branch.
    /// </summary>
    public void CallBackRewardBtn(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        
        Net_Data.GetInstance().m_bIsAchieveSave = false;
        int i = 0;
        
        //  1일미션 보상
        if(m_MissionPage[0].activeSelf) {
            int _val = int.Parse(_Button.transform.parent.parent.parent.name.Substring(5, 1));
            
            Net_Data.GetInstance().m_nMissionType = 0;
            
            // The daily request uses the fixed m_nMissionIndex array, and all ten slots are
            // cleared first. The row number from the button name is used directly as the slot.
            for(i=0; i<10; i++)
                Net_Data.GetInstance().m_nMissionIndex[i] = -1;

            Net_Data.GetInstance().m_nMissionIndex[_val] = m_nIndex[0, _val];
            Net_Data.GetInstance().m_RecvRewardList.Clear();
            
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
        }
        //  주간미션 보상
        else if(m_MissionPage[1].activeSelf) {
            int _val = int.Parse(_Button.transform.parent.parent.parent.name.Substring(5, 1));
            
            // Weekly and monthly requests rebuild their lists with nine -1 entries, then overwrite
            // the row's slot with its stored index.
            Net_Data.GetInstance().m_nMissionType = 2;
            Net_Data.GetInstance().m_nWeeklyMissionIndex.Clear();

            for(i=0; i<9; i++) 
                Net_Data.GetInstance().m_nWeeklyMissionIndex.Add(-1);
            
            Net_Data.GetInstance().m_nWeeklyMissionIndex[_val] = m_nWeeklyIndex[0, _val];
            Net_Data.GetInstance().m_RecvRewardList.Clear();
            
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
        }
        //  월간미션 보상
        else if(m_MissionPage[3].activeSelf) {
            
            int _val = int.Parse(_Button.transform.parent.parent.parent.name.Substring(5, 1));

            Net_Data.GetInstance().m_nMissionType = 3;
            Net_Data.GetInstance().m_nMonthlyMissionIndex.Clear();
            
            for(i=0; i<9; i++) 
                Net_Data.GetInstance().m_nMonthlyMissionIndex.Add(-1);

            Net_Data.GetInstance().m_nMonthlyMissionIndex[_val] = m_nMonthlyIndex[0, _val];
            Net_Data.GetInstance().m_RecvRewardList.Clear();

            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
        }

        //  업적 보상
        else {
            // Achievement rows are named by their bare number, one level closer than the mission
            // rows, so the whole name is parsed.
            int _val = int.Parse(_Button.transform.parent.parent.name);

            Net_Data.GetInstance().m_bIsAchieveSave = true;
            for(i=0; i<10; i++)
                Net_Data.GetInstance().m_nMissionIndex[i] = -1;
            Net_Data.GetInstance().m_nMissionIndex[_val] = m_nIndex[1, _val];
            Net_Data.GetInstance().m_RecvRewardList.Clear();
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
        }
    }

    /// <summary>
    /// Sends every stored index for the active tab in one request. Rows that cannot be claimed
    /// still hold the -1 written by the Init methods' InitIndex call, so only rows marked claimable
    /// carry a real mission index.
    /// </summary>
    public void CallBackAllRewardBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        Net_Data.GetInstance().m_bIsAchieveSave = false;
        int i = 0;

        for(i=0; i<10; i++)
            Net_Data.GetInstance().m_nMissionIndex[i] = -1;

        if(m_MissionPage[0].activeSelf){
            Net_Data.GetInstance().m_nMissionType = 0;
            for(i=0; i<m_nMax; i++)
                Net_Data.GetInstance().m_nMissionIndex[i] = m_nIndex[0, i];

        } else if(m_MissionPage[1].activeSelf) {
            Net_Data.GetInstance().m_nMissionType = 2;
            Net_Data.GetInstance().m_nWeeklyMissionIndex.Clear();

            for(i=0; i<m_nWeeklyMax; i++)
                Net_Data.GetInstance().m_nWeeklyMissionIndex.Add(m_nWeeklyIndex[0, i]);

        } else if(m_MissionPage[3].activeSelf) {
            Net_Data.GetInstance().m_nMissionType = 3;
            Net_Data.GetInstance().m_nMonthlyMissionIndex.Clear();

            for(i=0; i<m_nMonthlyMax; i++)
                Net_Data.GetInstance().m_nMonthlyMissionIndex.Add(m_nMonthlyIndex[0, i]);

        } else {
            Net_Data.GetInstance().m_bIsAchieveSave = true;

            // On the achievement tab, at most one entry is sent: the current achievement's index,
            // placed in slot 0, and only when its current value has reached its target.
            for(i=0; i<4; i++)
                Net_Data.GetInstance().m_nMissionIndex[i] = -1;
                
            AchieveInfo _UserAchie = AchieveManager.instance.GetCurrentAchieve();
            if (_UserAchie != null) {
                if (_UserAchie.currentValue >= _UserAchie.targetValue) {
                    Net_Data.GetInstance().m_nMissionIndex[0] = _UserAchie.index;
                }
            }
        }

        Net_Data.GetInstance().m_RecvRewardList.Clear();
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
    }

    public void CallBackCheckOn(int Index)
    {
        // Looks up the grid child named by the number, then its "Check" child, and shows it.
        ObjectTools.findChild(ObjectTools.findChild(m_DayGrid.gameObject, Index.ToString(), true), "Check", true).SetActive(true);
    }

    public void CallBackAttendance()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        PopupBox.GetInstance().SetAttendanceBox();
    }

    /// <summary>
    /// The all-clear reward request goes out only when every daily mission is counted and the check
    /// value is not 1; ReflashMissionClear sets it to 1.
    /// </summary>
    public void CallBackMissionAllComplete()
    {
        // NOTE: 1일미션 완료한 경우 버튼 처리
        if(m_nDayCount == m_nMax && Net_Data.GetInstance().nTodayRewardCheck != 1)
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD);
    }

    public void CallBackMissionWeeklyAllComplete()
    {
        // NOTE: 주간미션 완료한 경우 버튼 처리
        if(m_nWeeklyCount == m_nWeeklyMax && Net_Data.GetInstance().nTodayWeeklyRewardCheck != 1)
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD);
    }

    public void CallBackMissionMonthlyAllComplete()
    {
        // NOTE: 월간미션 완료한 경우 버튼 처리
        if(m_nMonthlyCount == m_nMonthlyMax && Net_Data.GetInstance().nTodayMonthlyRewardCheck != 1)
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD);
    }

    /// <summary>
    /// Marks the all-clear reward as taken for the open tab: it sets the Net_Data check to 1, shows
    /// the taken text and grays the button. The achievement tab and -1 do nothing.
    /// </summary>
    public void ReflashMissionClear()
    {
        switch(m_TabIdx) {
            // NOTE: 1일미션 완료한 경우 버튼 처리
            case 0:
                Net_Data.GetInstance().nTodayRewardCheck = 1;
                m_DayCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text1");
                m_DayAllBtn.GrayScale(true);
            break;
            
            // NOTE: 주간미션 완료한 경우 버튼 처리
            case 1:
                Net_Data.GetInstance().nTodayWeeklyRewardCheck = 1;
                m_WeeklyCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text1");
                m_WeeklyAllBtn.GrayScale(true);
            break;
            
            // NOTE: 월간미션 완료한 경우 버튼 처리
            case 3:
                Net_Data.GetInstance().nTodayMonthlyRewardCheck = 1;
                m_MonthlyCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text1");
                m_MonthlyAllBtn.GrayScale(true);
            break;
        }
    }

    /// <summary>
    /// Each call removes one second from the shared counter, as long as it is not negative. The
    /// text is drawn only while the daily tab is open. Hours come from the remainder of a day:
    /// 90061 s gives 90061 % 86400 = 3661, which is 1 h 1 min 1 s.
    /// </summary>
    private void UpdateDailyRemainTime()
    {
        if(Net_Data.GetInstance().dailyMissionRemainTime >= 0) {
            Net_Data.GetInstance().dailyMissionRemainTime -= 1;

            // 1일미션 탭인 경우만 카운트 보여줌
            if(m_TabIdx.Equals(0)) {
                int hour = (Net_Data.GetInstance().dailyMissionRemainTime % 86400) / 3600;
                int min = ((Net_Data.GetInstance().dailyMissionRemainTime % 86400) % 3600) / 60; // min
                int sec = (Net_Data.GetInstance().dailyMissionRemainTime % 86400) % 60;          // sec
                
                m_RemainTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text2"); // '미션현황 리셋까지:' 으로 텍스트 변경
                m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text5"), hour, min, sec);

                // When the counter steps from 0 to -1, the C# remainder keeps the sign: sec
                // becomes -1 while hour and min are 0. This branch then redraws with 0 seconds,
                // and the reset popup is scheduled three seconds later.
                if(hour <= 0 && min <= 0 && sec <= 0) {
                    m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text5"), hour, min, 0);
                    Invoke("ShowResetPopup", 3);
                }
            } 
        }
    }

    /// <summary>
    /// Same tick as the daily countdown, but the weekly value also shows whole days: 90061 s gives
    /// 1 day, 1 h, 1 min, 1 s. The four values go to the text key's lookup.
    /// </summary>
    private void UpdateWeeklyRemainTime()
    {
        if(Net_Data.GetInstance().weeklyMissionRemainTime >= 0) {
            Net_Data.GetInstance().weeklyMissionRemainTime -= 1;

            // 주간미션 탭인 경우만 카운트 보여줌
            if(m_TabIdx.Equals(1)) {
                int day = (Net_Data.GetInstance().weeklyMissionRemainTime / 86400);
                int hour = (Net_Data.GetInstance().weeklyMissionRemainTime % 86400) / 3600;
                int min = ((Net_Data.GetInstance().weeklyMissionRemainTime % 86400) % 3600) / 60; // min
                int sec = (Net_Data.GetInstance().weeklyMissionRemainTime % 86400) % 60;          // sec
                
                m_RemainTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text3"); // '주간 현황 리셋까지:' 으로 텍스트 변경
                m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text1", day, hour, min, sec));
                
                if(day <= 0 && hour <= 0 && min <= 0 && sec <= 0) {
                    m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text1", day, hour, min, 0));
                    Invoke("ShowResetPopup", 3);
                }
            }
        }
    }

    /// <summary>
    /// Same tick and day split as the weekly countdown, applied to monthlyMissionRemainTime and
    /// shown only on tab 3.
    /// </summary>
    private void UpdateMonthlyRemainTime()
    {
        if(Net_Data.GetInstance().monthlyMissionRemainTime >= 0) {
            Net_Data.GetInstance().monthlyMissionRemainTime -= 1;

            // 월간미션 탭인 경우만 카운트 보여줌
            if(m_TabIdx.Equals(3)) {
                int day = (Net_Data.GetInstance().monthlyMissionRemainTime / 86400);
                int hour = (Net_Data.GetInstance().monthlyMissionRemainTime % 86400) / 3600;
                int min = ((Net_Data.GetInstance().monthlyMissionRemainTime % 86400) % 3600) / 60; // min
                int sec = (Net_Data.GetInstance().monthlyMissionRemainTime % 86400) % 60;          // sec
                
                m_RemainTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_text4"); // '월간 현황 리셋까지:' 으로 텍스트 변경
                m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text1", day, hour, min, sec));
                
                if(day <= 0 && hour <= 0 && min <= 0 && sec <= 0) {
                    m_RemainTime.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text1", day, hour, min, 0));
                    Invoke("ShowResetPopup", 3);
                }
            }
        }
    }
    
    /// <summary>
    /// Runs three seconds after a countdown hits zero and uses the tab open at that moment. On the
    /// achievement tab or with no tab it returns without a popup. _ReturnTxt is fetched but not
    /// passed on.
    /// </summary>
    private void ShowResetPopup()
    {
        string _txt = string.Empty;
        switch(m_TabIdx){
            case 0:
                _txt = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_pop_text1");
                break;
            case 1:
                _txt = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_pop_text2");
                break;
            case 3:
                _txt = BpTextResourceManager.GetInstance().GetStringWithKey("resetcount_pop_text3");
                break;
            default:
                return;
        }

        string _ReturnTxt = BpTextResourceManager.GetInstance().GetStringWithKey("Tutorial_Skip_Popup_Text4");
        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.RE_MATCH,
            string.Empty, _txt,
            TimeEndCallBack,
            -1,
            3300, -500, null);
    }

    //미션의 초기화 시간이 되었을때
    private void TimeEndCallBack(int value) {  //시간 끝나면 메인화면으로 이동하게 한다   
        // Before jumping to the main menu, it flags the return home, sets m_bInGameBattle from
        // whether the current match is a card battle, and puts the view mode back to the lobby
        // with result mode 0.
        Net_Data.GetInstance().m_DailyChallengeGoHome = true;
        if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE){            
            Director.MenuDirector.GetInstance().m_bInGameBattle = true;// 바로 다이렉터가 다시 실행될수 있게한다.   
        } else { 
            Director.MenuDirector.GetInstance().m_bInGameBattle = false;// 바로 다이렉터가 다시 실행될수 있게한다.   
        }

        UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
        Director.MenuDirector.GetInstance().m_nResultMode = 0;
        Utility.GetInstance().Next_MenuMain();//어느 상황이건  메인화면으로 바로 이동시킨나.
    }

    void Update()
    {
        // 1초 지나갔는지 체크
        if(Time.time > m_fNextTime) {
            m_fNextTime = Time.time + 1;
            UpdateDailyRemainTime();
            UpdateWeeklyRemainTime();
            UpdateMonthlyRemainTime();
        }
    }
}
