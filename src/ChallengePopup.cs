/*
 * Drives a challenge-stage popup: it shows the stage title, up to three mission texts, completion
 * checks and star animations, the stage rewards, and an experience gauge that animates toward the
 * player's new level. InitPopupData fills the pre-result view. InitPopupResultData fills the
 * result view and, through Show_RewardOK and Init_RewardOK, starts the gauge and schedules the
 * timed star and sound effects by method name with Invoke. Stage data comes from PlayerData's
 * challenge list, indexed by Net_Data's current challenge, while completion flags, reward lists
 * and end-of-game experience values come from Net_Data. World index 5, which the code's own
 * comments call the one-day challenge, takes separate paths for titles, rewards and stars. The
 * gauge runs as a small state machine in blevelUp that GageCallback advances, and the buttons set
 * navigation flags on Net_Data and MenuDirector before leaving for the lobby.
 */
using UnityEngine;
using System.Collections.Generic;
using GameManager;
using Util;
using Data_Base;
using Network_Web;

public class ChallengePopup : MonoBehaviour {
    /// <summary>
    /// Stage numbers are split into pages of this size when InitPopupData formats the stage name.
    /// </summary>
    private int m_nPageCount = 10;
    /// <summary>
    /// Result button captions are looked up by the field initializer when the component instance is
    /// created, not when the popup is shown, so the text resource manager must already be loaded by
    /// then. Index 0 captions the first button, and indexes 1 and 2 are the two possible captions
    /// for the second button.
    /// </summary>
    private string[] m_strResultBtn = {BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text150"),
                                       BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text151"),
                                       BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110")};

    public UILabel  m_pStageName;
    public UILabel  m_pTitleName;
    public UISprite	m_pTitleBG;
    public UILabel[]  m_pMissionName;
    public UILabel  m_pBasicReward;
    public UILabel  m_pAddReward;

    public UISprite m_pAddItemIcon;
    public UILabel  m_pAddItemText;

    public GameObject[] m_pStar;
    /// <summary>
    /// Stars earned in earlier plays; in the result view they are shown instead of m_pStar for
    /// those slots.
    /// </summary>
    public GameObject[] m_pBeforStar;
	public GameObject[] m_pCheck;
    /// <summary>
    /// Result effects come in pairs by slot: m_pResultEffect1 is shown for a full star and
    /// m_pResultEffect2 otherwise.
    /// </summary>
    public GameObject[] m_pResultEffect1;
    public GameObject[] m_pResultEffect2;
    public Animator     m_Anim;
    public GameObject[] m_pResultView;
    public UILabel[] m_pResultBtnText;

    /// <summary>
    /// Number of stars counted for the current display. InitPopupResultData sets it, and the
    /// delayed SetEffect1 and SetEffect3 read it; on the one-day path SetEffect1 may raise it
    /// first.
    /// </summary>
    private int m_nEffectCount;
    /// <summary>
    /// Set only by InitPopupData; it gates the sounds in SetEffect2 and SetEffect3.
    /// </summary>
    private bool m_bSound;

    public UILabel m_exp_percent;
    public Transform m_gage_effect;
    public UISprite m_exp_gage;

    public UILabel m_gold_text;
    public UILabel m_exp_grade;
    public GameObject m_levelUpEff;
    public GameObject m_goldEff;
    public GameObject m_boss;

    /// <summary>
    /// Gauge state. 0 means no level-up. 1 means the first fill to the full bar is running. 2 means
    /// the second fill inside the new level is running. GageCallback moves 1 to 2 and commits the
    /// results in state 0 or 2.
    /// </summary>
    private int blevelUp;

	public UILabel challengepopup0;
	public UILabel challengepopup1;
	public UILabel challengepopup2;
	public UILabel challengepopup3;
	public UILabel challengepopup4;
	public UILabel challengepopup5;

    public UILabel[] m_reward_sub;
    public GameObject[] m_reward_effect;

    public UILabel m_MissionCondition;
    public UILabel m_MissionReward;
    public UILabel m_GoHomeBtn;

    /// <summary>
    /// Full width of the experience gauge in pixels; gauge percentages are converted against it.
    /// </summary>
    private int gageWidth = 176;

    public GameObject[] m_VipSprite;

    public UIDraggablePanel2 m_Rewards;
    public UIScrollBar m_RewardScrollBar;
    /// <summary>
    /// Single card created lazily by InitRewardCard and used only on the default reward path.
    /// </summary>
    private RewardCard m_RewardCard;

    //=====================================================
    // 시작
    //=====================================================
    void Start(){
		CB_Util.GetInstance().LabelManegement(this.gameObject, "ChallengePopup_label0", 6);
		CB_Util.GetInstance().LabelManegement(this.gameObject, "ChallengePopup1_label0", 4);
        // The result-label set is applied for every world except index 5, whose result texts are
        // set in InitPopupResultData instead.
        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != 5){
			CB_Util.GetInstance().LabelManegement(this.gameObject, "ChallengeResultPopup_label0", 6);
		}

        //VIP 이벤트
        m_VipSprite[0].SetActive(false);
        m_VipSprite[1].SetActive(false);
        // Both markers were just hidden. Index 0 reappears for a positive gold buff and index 1
        // for a positive experience buff, but only when the VIP record's version is not -1 and
        // bVip is set.
        if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1 && 
           Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bVip){
            int buff_gold = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Gold;
            int buff_exp = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Exp;

            if(buff_gold > 0){
                m_VipSprite[0].SetActive(true);
            }

            if(buff_exp > 0){
                m_VipSprite[1].SetActive(true);
            }
        }
    }

    void Update(){
        if(m_exp_gage != null){
            if(m_exp_percent != null){
                // Mirrors the gauge's current width as a percentage each frame, so the label
                // follows the TweenWidth animation. A width of 88 out of 176 gives 50; roun adds a
                // remainder under 0.1, and the int cast truncates it, so the label shows 50%.
                double percent = roun(m_exp_gage.width  * 100.0d / gageWidth, 1);
                m_exp_percent.text = string.Format("{0}%", (int)percent);  
            }

            if(m_gage_effect != null){
                // The gauge tip effect sits at an x equal to the gauge width, so it rides the end
                // of the bar.
                m_gage_effect.localPosition = new Vector3(m_exp_gage.width, 0, 0);
            }           
        }
    }
	/// <summary>
	/// Fills the pre-result view for the current challenge; bSound is stored for the later effect
	/// methods.
	/// </summary>
	public void InitPopupData( bool bSound = true )
    {
        m_bSound = bSound;

        int i;
        int nEffectCount = 0;
        string[] strTypeList = BpTextResourceManager.GetInstance().GetStringArrayWithKey("ChallengePopup_text0_1",7);		// 도전1

        Data_Base.stCHALLENGE stChallenge = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[Net_Data.GetInstance().m_nChallengeCur];

        // The first argument is the page, cur/10+1. The second is the position on the page, cur -
        // ((cur-1)/10)*10. The third is the type label chosen by nType from seven strings. For cur
        // 12 this gives page 2 and position 2.
        m_pStageName.text = BpTextResourceManager.GetInstance().GetStringWithKey("ChallengePopup_text1",(Net_Data.GetInstance().m_nChallengeCur/m_nPageCount)+1,
                                                                                                        (Net_Data.GetInstance().m_nChallengeCur - (((Net_Data.GetInstance().m_nChallengeCur-1)/m_nPageCount)*m_nPageCount)),
                                                                                                        strTypeList[stChallenge.nType]);
        m_pTitleName.text = stChallenge.name;
        // mission_target is 1-based into the mission format table; a target of 0 marks an unused
        // slot and is skipped, as in the guarded loop in InitPopupResultData.
        if(stChallenge.mission_target[0] > 0) m_pMissionName[0].text = string.Format(EnumList.CHALLENGE_STRING.m_strMission[stChallenge.mission_target[0]-1], stChallenge.mission_value[0]);
        if(stChallenge.mission_target[1] > 0) m_pMissionName[1].text = string.Format(EnumList.CHALLENGE_STRING.m_strMission[stChallenge.mission_target[1]-1], stChallenge.mission_value[1]);
        if(stChallenge.mission_target[2] > 0) m_pMissionName[2].text = string.Format(EnumList.CHALLENGE_STRING.m_strMission[stChallenge.mission_target[2]-1], stChallenge.mission_value[2]);

        // Checks follow each mission's completion flag, but stars are counted and then lit from
        // slot 0 upward. Flags true, false, true therefore light checks 0 and 2 but stars 0 and 1.
        for(i=0; i<3; i++)
        {
            m_pStar[i].SetActive( false );
			m_pCheck[i].SetActive( false );
            if(Net_Data.GetInstance().m_bChallengeComp[i] == true)
            {
				m_pCheck[i].SetActive( true );
                nEffectCount++;
            }
        }
        m_nEffectCount = nEffectCount;

        for(i=0; i<nEffectCount; i++)
            m_pStar[i].SetActive( true );
        
        // The star animation is chosen by count only when the first mission is complete; a count
        // of 2 plays the state Ani_TodayMissionStar02. Otherwise the zero-star state plays.
        if(Net_Data.GetInstance().m_bChallengeComp[0] == true) {
            m_Anim.Play(string.Format("Base Layer.Ani_TodayMissionStar{0:D2}", nEffectCount));
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF18);
        } else {
            m_Anim.Play("Base Layer.Ani_TodayMissionStar00");
        }
    }

	/// <summary>
	/// Fills the result view: title and difficulty, boss marker, missions, rewards, checks and
	/// stars. It then starts the gauge through Show_RewardOK and schedules the star effects.
	/// m_nChallengeCur must point into the stage list before the call.
	/// </summary>
	public void InitPopupResultData()
    {
        int i;

        int nCount = 0;
        string[] strDifficult = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Challenge_WorldInfo1",4);		// 이지/노말/하드
        Data_Base.stCHALLENGE stChallenge = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[Net_Data.GetInstance().m_nChallengeCur];
       
        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == 5){
            string difficultString = string.Empty;
            string titleBGName = string.Empty;
            // Difficulty 0, 1 and 2 each pick a text and a title background. Any other value
            // leaves both strings empty, so the title shows an empty difficulty and the parent
            // sprite gets an empty sprite name.
            switch(Data_Base.PlayerData.GetInstance().m_ChallengeStageList[Network_Web.Net_Data.GetInstance().m_nChallengeCur].difficulty){
            case 0:
                difficultString = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo14");
                titleBGName = "common3_mission_txt_bg_h_01";
                break;
            case 1:
                difficultString = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo15");
                titleBGName = "common3_mission_txt_bg_h_02";
                break;
            case 2:
                difficultString = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo16");
                titleBGName = "common3_mission_txt_bg_h";
                break;
            }
            m_pStageName.text = string.Format("{0} / {1}",BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo13"),difficultString);
            m_pStageName.parent.gameObject.GetComponent<UISprite>().spriteName = titleBGName;

            m_MissionCondition.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo11");

            m_MissionReward.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo12");

            m_GoHomeBtn.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108");
        }else{
            // Normal worlds show "number.difficulty": the number is cur+1, and the difficulty is
            // indexed by the world's nGameMode. m_nChallengeWorldIdx must therefore be at least 1
            // here.
            m_pStageName.text = string.Format("{0}.{1}",(Network_Web.Net_Data.GetInstance().m_nChallengeCur+1), 
                                                              strDifficult[Network_Web.Net_Data.GetInstance().m_stChallengeWorld[Net_Data.GetInstance().m_nChallengeWorldIdx-1].nGameMode]);
            // Title background by mission type: types 3 and 5 have their own sprites, and every
            // other type uses the default.
            if(stChallenge.nType == 3){
                m_pTitleBG.spriteName = "common3_mission_txt_bg_h";
            }else if(stChallenge.nType == 5){
                m_pTitleBG.spriteName = "common3_mission_txt_bg_h_03";
            }else {
                m_pTitleBG.spriteName = "common3_mission_txt_bg_h_01";
            }

                              
        }

        m_pTitleName.text = stChallenge.name;

        // boss_type values other than 0 and 1 leave the boss marker as it was.
        if(0 == stChallenge.boss_type){
            m_boss.SetActive(false);
        }else if(1 == stChallenge.boss_type){
            //보스 뽑기
            m_boss.SetActive(true);
        }

        for(i=0; i<3; i++)
        {
            // A target of 0 or less hides the mission row by fading both the label and its parent
            // sprite to zero alpha, not by disabling them. Otherwise the target selects a 1-based
            // format string, which is filled with the mission value.
            if( stChallenge.mission_target[i]-1 < 0 )
			{
				m_pMissionName[i].alpha = 0.0f;
                m_pMissionName[i].parent.gameObject.GetComponent<UISprite>().alpha = 0.0f;
			}
			else
			{
				m_pMissionName[i].alpha = 1.0f;
                m_pMissionName[i].parent.gameObject.GetComponent<UISprite>().alpha = 1.0f;
				m_pMissionName[i].text = string.Format(EnumList.CHALLENGE_STRING.m_strMission[stChallenge.mission_target[i]-1], stChallenge.mission_value[i]);
			}
        }
       


        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == 5){
            //원데이 챌린지 보상 드로우
            bool isRewardCheck = true;
            // Server rewards replace the stage's default rewards unless every entry is -1. An
            // empty array also counts as all -1 and falls back to the defaults.
            for(i=0; i< Net_Data.GetInstance().OneDayChallenge_RewardType.Length; i++){
                if(Net_Data.GetInstance().OneDayChallenge_RewardType[i] != -1){
                    isRewardCheck = false;           
                    break;
                }               
            }

            if(isRewardCheck){
                Draw_DefaultRewards(stChallenge);
            }else{
                Draw_OneDayChallengeRewards();
            }

            // Checks are rebuilt from the completion flags. nCount becomes the number of completed
            // missions, which the star timing below depends on.
            for(i=0; i<3; i++){
                if(m_pCheck[i] != null){
                    m_pCheck[i].SetActive( false );
                }
                if(Net_Data.GetInstance().m_bChallengeComp[i] == true){
                    m_pCheck[i].SetActive( true );
                    nCount++;
                } 
            }
        }else{
            for(i=0; i<3; i++)
            {
                // Normal worlds name each of the three stage rewards and reset stars, earlier
                // stars, reward effects and checks before relighting the checks.
                m_reward_sub[i].text = Util.Utility.GetItemBasicName(stChallenge.reward_type[i], stChallenge.reward_value[i], stChallenge.reward_count[i], 0, false);

                m_pStar[i].SetActive( false );
                m_pBeforStar[i].SetActive( false );
                m_reward_effect[i].SetActive( false );
                m_pCheck[i].SetActive( false );
                if(Net_Data.GetInstance().m_bChallengeComp[i] == true)
                {
                    m_pCheck[i].SetActive( true );
                    nCount++;
                } 
            }
        }

        int nEffectCount = 0;
        // The earlier star count comes from the server's stage list only when that list has an
        // entry for the current index. Otherwise it stays 0, as if no star had been earned before.
        if(Network_Web.Net_Data.GetInstance().m_stChallengeStage.Count>Network_Web.Net_Data.GetInstance().m_nChallengeCur)
        {
            nEffectCount = Network_Web.Net_Data.GetInstance().m_stChallengeStage[Network_Web.Net_Data.GetInstance().m_nChallengeCur].nStarCount;
        }

        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != 5){
            //원데이 챌린지가 아닌 일반 챌린지의 경우 아래와 같이 처리
            m_nEffectCount = nCount;
            // Stars earned before show the earlier-star object. Newly earned ones show the new
            // star and, when mission 0 is complete, fire their reward effect by method name after
            // i*0.5 s. For 3 completions with 1 earlier star, slot 0 shows an earlier star and
            // slots 1 and 2 fire at 0.5 s and 1.0 s.
            for(i=0; i<nCount; i++)
            {
                if(i<nEffectCount)
                {
                    m_pBeforStar[i].SetActive( true );
                }
                else
                {
                    m_pStar[i].SetActive( true );
                    if(Net_Data.GetInstance().m_bChallengeComp[0] == true)
                    {
                        Invoke(string.Format("SetRewardEffect{0}",i),i*0.5f);
                    }
                }
            }           
        }
        
        m_pResultBtnText[0].text = m_strResultBtn[0];
        // 원데이 챌린지 결과 처리
        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == 5){
            m_goldEff.SetActive(false);
            Show_RewardOK();

            // The delay before the star effects is 0.5 s per completed mission, except that 2
            // completions use 0.8 s: 1 gives 0.5, 3 gives 1.5, and a failed mission 0 gives 0.
            float starSpeed = 0;
            if(Network_Web.Net_Data.GetInstance().m_bChallengeComp[0] == true){
                starSpeed = nCount * 0.5f;
                
                if (nCount == 2)
                {
                    starSpeed = 0.8f;
                }
            }

            // When the third mission slot is unused, m_nEffectCount is lowered unless missions 0
            // and 1 are both complete, and SetEffect1 raises it again before SetEffect3 reads it.
            // With flags true, true, false the count stays 2 and becomes 3, so the full star
            // shows. With true, false, false it drops to 0 and returns to 1.
            m_nEffectCount = nCount;
            //세번째 별이 0인경우 아안나옴
            if(stChallenge.mission_target[2].Equals(0)){
                if(!(Network_Web.Net_Data.GetInstance().m_bChallengeComp[0] && Network_Web.Net_Data.GetInstance().m_bChallengeComp[1])){
                    m_nEffectCount--;                        
                }
            }
            
            // SetEffect1 must run before SetEffect3 because it may change the m_nEffectCount that
            // SetEffect3 compares with 3; the 0.2 s offset keeps that order.
            Invoke("SetEffect1",starSpeed);
            Invoke("SetEffect3",starSpeed+0.2f);
            Invoke("SetEffect5",starSpeed+0.4f);                                    
        }else{
            float starSpeed = 0;
            if(Network_Web.Net_Data.GetInstance().m_bChallengeComp[0] == true)
            {                  
                m_Anim.Play(string.Format("Base Layer.Ani_TodayMissionStar{0:D2}",nCount));

                starSpeed = nCount * 0.5f;
                switch(nCount){//별 3개로 일때 너무 느리다 하여 수정
                    case 2:
                        starSpeed = 0.8f;
                        break;
                    default:
                        break;
                }
                // Clearing the last stage in the list, or failing mission 0, sets result mode 2
                // with the third caption. Any other clear sets mode 1 with the second caption.
                // CallBackBtn2 advances to the next stage only in mode 1.
                if(Net_Data.GetInstance().m_nChallengeCur == Data_Base.PlayerData.GetInstance().m_ChallengeStageList.Count - 1)
                {
                    Director.MenuDirector.GetInstance().m_nResultChallenge = 2;
                    m_pResultBtnText[1].text = m_strResultBtn[2];
                }
                else
                {
                    Director.MenuDirector.GetInstance().m_nResultChallenge = 1;
                    m_pResultBtnText[1].text = m_strResultBtn[1];
                }

                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF18);
            }
            else
            {
                Director.MenuDirector.GetInstance().m_nResultChallenge = 2;
                m_pResultBtnText[1].text = m_strResultBtn[2];
                m_Anim.Play("Base Layer.Ani_TodayMissionStar00");
            }

            // Both result panels start hidden; ResultView shows one of them later.
            m_pResultView[0].SetActive(false);
            m_pResultView[1].SetActive(false);

            m_goldEff.SetActive(false);
            Show_RewardOK();

            Invoke("SetEffect1",starSpeed);
            Invoke("SetEffect5",starSpeed+0.2f); 
        }
    }

    /// <summary>
    /// Draws each of the three stage rewards whose type or value is nonzero, all onto the one
    /// lazily created m_RewardCard. For type 2, the card's own name label is hidden when the value
    /// is found as a card item or as an equipment item.
    /// </summary>
    void Draw_DefaultRewards(Data_Base.stCHALLENGE stChallenge){
        //보상 처리
        for(int i=0;i<3;i++){
            if(!stChallenge.reward_type[i].Equals(0) || !stChallenge.reward_value[i].Equals(0)){
                if(m_RewardCard == null){
                    InitRewardCard();
                }
                m_RewardCard.DrawRewardCard(stChallenge.reward_type[i], stChallenge.reward_value[i], stChallenge.reward_count[i], 0, null );
                //카드와 아이템 이름이 같아 이중으로 보여지는 문제를 처리
                if(stChallenge.reward_type[i] == 2){
                    //item of card
                    if( Util.Utility.GetInstance().DB_Use_CardItemCheck(stChallenge.reward_value[i], false)){
                        m_RewardCard.m_CardName.gameObject.SetActive(false);
                    }else if( Util.Utility.GetInstance().DB_Use_EquipItemCheck( stChallenge.reward_value[i]) ){
                        m_RewardCard.m_CardName.gameObject.SetActive(false);
                    }
                }
            }            
        }
    }

    /// <summary>
    /// Gathers the server rewards with a positive type into parallel lists, keeping type, value and
    /// count at the same index, so entries of 0 or -1 are skipped.
    /// </summary>
    void Draw_OneDayChallengeRewards(){
        List<int> types = new List<int>();
        List<int> values = new List<int>();
        List<int> counts = new List<int>();

        for(int i=0;i< Network_Web.Net_Data.GetInstance().OneDayChallenge_RewardType.Length; i++){
            if(Network_Web.Net_Data.GetInstance().OneDayChallenge_RewardType[i] > 0){
                types.Add(Network_Web.Net_Data.GetInstance().OneDayChallenge_RewardType[i]);
                values.Add(Network_Web.Net_Data.GetInstance().OneDayChallenge_RewardValue[i]);
                counts.Add(Network_Web.Net_Data.GetInstance().OneDayChallenge_RewardCount[i]);
            }
        }

        // With two or fewer rewards, the panel may turn off dragging when its content fits.
        bool isDrag = false;
        if(types.Count <= 2){
            isDrag = true;
        }

        int listIndex = 0;
        RewardCard[] cards = new RewardCard[types.Count];

        // Init receives the reward count and a callback that draws the card for each list index.
        // listIndex is overwritten with the index on every call and read only within that call.
        // Cards are shrunk to 0.8 to match the default reward card.
        m_Rewards.Init(types.Count,(item, index) => {
            listIndex = index;
            GameObject rewardObj = item.Target;
            rewardObj.name = "Reward_" + index;
            cards[listIndex] = rewardObj.GetComponent<RewardCard>();
            cards[listIndex].DrawRewardCard(types[listIndex], values[listIndex], counts[listIndex],0,null);         
            if(types[listIndex] == 2){
                //item of card
                if( Util.Utility.GetInstance().DB_Use_CardItemCheck(values[listIndex], false) ){
                    cards[listIndex].m_CardName.gameObject.SetActive(false);
                }else if( Util.Utility.GetInstance().DB_Use_EquipItemCheck( values[listIndex]) ){
                    cards[listIndex].m_CardName.gameObject.SetActive(false);
                }
            }
            cards[listIndex].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        },1f);
        
        if(isDrag){
            m_Rewards.disableDragIfFits = true;
        }

        if(types.Count == 1){
            //보상이 하나 일때 가운데에 맞춤
            m_RewardScrollBar.value = 0.5f;
        }
        
    }

	/// <summary>
	/// The three SetRewardEffect methods are reached only through Invoke, by a name built from the
	/// slot index, so a renamed method or an extra slot needs a matching name.
	/// </summary>
	void SetRewardEffect0()
	{
		m_reward_effect[0].SetActive( true );
	}

	void SetRewardEffect1()
	{
		m_reward_effect[1].SetActive( true );
	}

	void SetRewardEffect2()
	{
		m_reward_effect[2].SetActive( true );
	}


    /// <summary>
    /// On the one-day path, the first result effect shows the full star only when the count reaches
    /// 3, after the slot of an unused third mission has been added back. On other worlds it depends
    /// only on mission 0.
    /// </summary>
    void SetEffect1()
    {
        bool b_star = false;

        if(Net_Data.GetInstance().m_nChallengeWorldIdx == 5){
            if(Data_Base.PlayerData.GetInstance().m_ChallengeStageList[Net_Data.GetInstance().m_nChallengeCur].mission_target[2].Equals(0)){
                m_nEffectCount++;
            }

            if( m_nEffectCount >= 3){
                b_star = true;
            }
        }else{
            if(Network_Web.Net_Data.GetInstance().m_bChallengeComp[0] == true){
                b_star = true;
            }
            else{
                b_star = false;
            }
        }

		if( b_star == true )
		{
			m_pResultEffect1[0].SetActive( true );
			m_pResultEffect2[0].SetActive( false );
		}
		else
		{
			m_pResultEffect1[0].SetActive( false );
			m_pResultEffect2[0].SetActive( true );
		}
	}

    /// <summary>
    /// Shows the second result effect. When sound is enabled, it plays EFF102 if mission 0 is
    /// complete and EFF12 otherwise.
    /// </summary>
    void SetEffect2()
    {
        if(m_bSound == true)
        {
            if(Network_Web.Net_Data.GetInstance().m_bChallengeComp[0] == true)
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
            else
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
        }
        m_pResultEffect1[1].SetActive( true );
        m_pResultEffect2[1].SetActive( false );
    }

    /// <summary>
    /// Plays EFF102 whenever sound is enabled, but shows the full third effect only when at least
    /// three stars count.
    /// </summary>
    void SetEffect3()
    {
        if( m_bSound == true )
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
        }
		if( m_nEffectCount >= 3 )
		{
			m_pResultEffect1[2].SetActive( true );
			m_pResultEffect2[2].SetActive( false );
		}
		else
		{
			m_pResultEffect1[2].SetActive( false );
			m_pResultEffect2[2].SetActive( true );
		}
    }

	/// <summary>
	/// Picks EFF102 when exactly three stars count and EFF12 otherwise.
	/// </summary>
	void SetEffect4()
	{
		if(m_nEffectCount == 3)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
		else
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
	}

	/// <summary>
	/// Plays EFF102 when mission 0 is complete and EFF12 otherwise; it is scheduled last on both
	/// result paths.
	/// </summary>
	void SetEffect5()
	{
		if(Network_Web.Net_Data.GetInstance().m_bChallengeComp[0] == true)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
		else
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
	}

    /// <summary>
    /// Tutorial runs show result panel 0, and all other runs show panel 1. It is invoked 5 s after
    /// Init_RewardOK and also called directly by GageCallback.
    /// </summary>
    void ResultView()
    {
		if(Director.MenuDirector.GetInstance().m_bTutorial == true)
		{
			m_pResultView[0].SetActive(true);
			m_pResultView[1].SetActive(false);
		}else
		{
			m_pResultView[0].SetActive(false);
			m_pResultView[1].SetActive(true);
		}
    }

    //=====================================================
    // 창 닫기
    //=====================================================
    public void CallBackClose( GameObject _Button )
    {
        // The popup index is read from the button parent's name, so that object must be named with
        // an integer or int.Parse throws.
        int nPopupIndex = int.Parse(_Button.transform.parent.name);
        PopupBox.GetInstance().DeletePopup(nPopupIndex);
    }

    //=====================================================
    // 로비 이동
    //=====================================================
    public void CallBackGoMainLobby()
    {
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11 );

        // Match types other than these three only play the sound and stay on the popup.
        if(GameManager.MatchManager.GetInstance().matchInfo.type ==  EnumList.MATCH_TYPE.EXERCISE_GAME)
        {
            Util.Utility.GetInstance().Next_MenuMain();
        }
        else if(GameManager.MatchManager.GetInstance().matchInfo.type ==  EnumList.MATCH_TYPE.CARDBATTLE)
        {
            CB_Manager.GetInstance().Goto_MainMenu();
        }
        else if(GameManager.MatchManager.GetInstance().matchInfo.type ==  EnumList.MATCH_TYPE.HOMERUN_BATTLE)
        {
            HRBattleManager.GetInstance().Goto_MainMenu();
        }
    }

    /// <summary>
    /// Plays the two popup sounds, activates the popup object, then fills the gold text and the
    /// gauge.
    /// </summary>
    public void Show_RewardOK()
    {
        Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF23 );
        Sound_Control.GetInstance().Play_MultySound( CM_SOUND.EFF109 );
        this.gameObject.SetActive(true);
        Init_RewardOK();
    }

	void Init_RewardOK()
	{
        // Amounts above 900 get a thousands separator, so 1500 shows as 1,500 and 900 shows as
        // 900.
        string gold_string = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[0] > 900 ?  string.Format("{0:0,0}",Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[0]) : string.Format("{0}",Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[0]);
        m_gold_text.text = string.Format("{0}", gold_string);

        //다음 레벨업 칸 750이 되어서 예외처리
        if(Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] == 0){
            // A threshold of 0 in slot 5 is replaced with 300 in the shared Net_Data array, so
            // later readers, including GageCallback, see 300.
            Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] = 300;
        }

        //원데이 챌린지는 gold 획득 없음
        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == 5){
            m_goldEff.SetActive(false);
        }else{
            m_goldEff.SetActive(true);
        }

        // Reset on every fill; GageCallback reads it to decide whether a second fill or the final
        // commit follows.
        blevelUp = 0;

        //레벨 업 없을때
        if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
        {
            m_exp_grade.text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade;

	        // d_Max is the level span, slot 5 minus nCurExpMax, falling back to slot 3 minus
	        // nCurExpMax when that span is 0. nxt is slot 3 minus nCurExpMax. The start width is
	        // (nxt - slot 1) as a percentage of d_Max, and the end width is nxt's percentage of
	        // d_Max scaled to the 176-pixel gauge.
	        float d_Max = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
	        if(d_Max == 0.0f){
                //레벨 업 했을 경우 계산식
				d_Max = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3]- Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
			}
	        float nxt = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3]- Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
	        float tg = (float)roun(nxt*100.0d/d_Max,1);
            //0점으로 시작
			float pg0 = (nxt - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1])*100.0f/(float)d_Max;
	        float g = (float)roun(gageWidth*tg*0.01f,1);

            // With nCurExpMax 100, slot 5 at 300, slot 3 at 200 and slot 1 at 50: d_Max is 200 and
            // nxt is 100, so the start is (100-50)*100/200 = 25, tg is about 50, and the end is
            // about 88. The tween therefore runs from width 25 to 88.
            m_exp_gage.width = (int)pg0;
            m_exp_gage.gameObject.GetComponent<TweenWidth>().from = (int)pg0;
            m_exp_gage.gameObject.GetComponent<TweenWidth>().to = (int)g;
        }
        else //레벨업 이벤트 있을때
        {
            // Level-up path. The first fill starts at (nxt - slot 1) as a percentage of count and
            // runs to the full 176 pixels in one second. count is nBufNextExp minus nCurExpMax, or
            // slot 3 minus nCurExpMax minus slot 1 when that difference is 0.
            blevelUp = 1;

            m_exp_grade.text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade;

			int count = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
			if(count == 0)
				count = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1];
	        float nxt = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3]- Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;		    
			float pg = (nxt - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1])*100.0f/count;
	        float g = gageWidth;

            m_exp_gage.width = (int)pg;
            m_exp_gage.gameObject.GetComponent<TweenWidth>().from = (int)pg;
            m_exp_gage.gameObject.GetComponent<TweenWidth>().to = (int)g;
            m_exp_gage.gameObject.GetComponent<TweenWidth>().duration = 1;
        }
        // The result panel is scheduled 5 s after this call, independent of the gauge tween.
        Invoke("ResultView",5.0f);
     }

    /// <summary>
    /// Adds to num its own remainder modulo 10^-a. For a positive num this adds less than 10^-a, so
    /// roun(50, 1) is just above 50, and callers that cast to int get the truncated value.
    /// </summary>
    public double roun(double num, int a){
		return num + num % System.Math.Pow(0.1, a); 
	}

    /// <summary>
    /// Each call advances the gauge state. In state 1 it restarts the tween from 0 to the progress
    /// within the new level and moves to state 2. In states 0 and 2 it writes the new experience,
    /// level and grade from slots 3 and 4 into UserInfo and shows the result panel.
    /// </summary>
    public void GageCallback(){
        if( blevelUp == 1 ){
            m_exp_grade.text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade;
            //600->700으로 갈때 백분율을 100으로 나눔
            float d_Max = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp;

            //다음 레벨업 칸 750이 되어서 예외처리
            if(d_Max == 0.0f){
				d_Max = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3]- Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp;
			}
			
            // xnt is the experience above the old next threshold, and its percentage of d_Max sets
            // the target width. For example, slot 3 at 350, nBufNextExp 300 and slot 5 at 500 give
            // 50 out of 200, which is 25 percent, or about 44 pixels.
            float xnt = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3]- Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp;
            float tg = xnt*100.0f/d_Max;
            float pg0 = 0.0f;
            float g = (float)roun(gageWidth*tg*0.01f,1);
            
            m_exp_gage.width = (int)pg0;
            m_exp_gage.gameObject.GetComponent<TweenWidth>().delay = 0.0f;
            m_exp_gage.gameObject.GetComponent<TweenWidth>().from = (int)pg0;
            m_exp_gage.gameObject.GetComponent<TweenWidth>().to = (int)g;
            
            // ResetToBeginning before PlayForward makes the finished tween play again from the new
            // from value, with no delay.
            m_exp_gage.gameObject.GetComponent<TweenWidth>().ResetToBeginning();
            m_exp_gage.gameObject.GetComponent<TweenWidth>().PlayForward();
			blevelUp =2 ;

			m_levelUpEff.SetActive(true);
        }
        else {
            if(blevelUp == 2){
                m_exp_grade.text =  BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0",Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4]);
                // nCurExpMax must take nBufNextExp before nBufNextExp is overwritten with slot 5;
                // in the other order the old threshold would be lost.
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp;
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
            }
            Data_Base.UserInfo.GetInstance().m_stUserInfo.nExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3];
            Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4];
            Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade =  BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4]) ;
            
            ResultView();
            // The gauge tip effect is hidden once the final values are committed.
            m_gage_effect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Both exit buttons clear the daily go-home flag before leaving.
    /// </summary>
    public void CallBackBtn1(){
        Network_Web.Net_Data.GetInstance().m_DailyChallengeGoHome = false;
        
        CallBackGoMainLobby();
    }

    public void CallBackBtn2(){

        Network_Web.Net_Data.GetInstance().m_DailyChallengeGoHome = false;
        
        // World index 0 would give -1, so the index is clamped to the first world.
        int Index = Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx-1;
        if(Index < 0)
            Index = 0;
        int nWorldCount = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[Index].nWorldCount;
       
        // After mission 0 is cleared on the world's last stage, a message popup opens, and its
        // callback LastEvent goes to the lobby with the return-to-stage flag cleared. Otherwise
        // the flag is set and, in result mode 1, the current stage advances before leaving.
        if(Network_Web.Net_Data.GetInstance().m_bChallengeComp[0] == true && Network_Web.Net_Data.GetInstance().m_nChallengeCur >= nWorldCount-1)
        {
            Director.MenuDirector.GetInstance().m_bChallengeReturnStageInfo = false;
   			PopupBox.GetInstance().SetPopupBox_TypeC( LastEvent, false, BpTextResourceManager.GetInstance().GetStringWithKey("challengepopup_00") );
        }
        else
        {
            Director.MenuDirector.GetInstance().m_bChallengeReturnStageInfo = true;
            if(Director.MenuDirector.GetInstance().m_nResultChallenge == 1)
                Network_Web.Net_Data.GetInstance().m_nChallengeCur++;
            CallBackGoMainLobby();
        }
    }

    public void DailyChallengeGoChallenge(){
        Network_Web.Net_Data.GetInstance().m_DailyChallengeGoHome = false;
        CallBackGoMainLobby();
    }

    /// <summary>
    /// Unlike CallBackGoMainLobby, this always leaves through Next_MenuMain. First it sets the
    /// lobby view, result mode 0, and the in-game-battle flag according to whether the match is a
    /// card battle.
    /// </summary>
    public void DailyChallengeGoHome(){
        Network_Web.Net_Data.GetInstance().m_DailyChallengeGoHome = true;
        Director.MenuDirector.GetInstance().m_bChallengeReturnStageInfo = false;
        if(GameManager.MatchManager.GetInstance().matchInfo.type ==  EnumList.MATCH_TYPE.CARDBATTLE)
        {
            Director.MenuDirector.GetInstance().m_bInGameBattle = true;
        }
        else
        {
            Director.MenuDirector.GetInstance().m_bInGameBattle = false;
        }
        UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
        Director.MenuDirector.GetInstance().m_nResultMode = 0;

        Util.Utility.GetInstance().Next_MenuMain();
    }

    void LastEvent( int value )
    {
        CallBackGoMainLobby();
    }

    //보상 그림 카드 데이터 처리
    void InitRewardCard(){
        // Loads the reward card prefab from the asset bundle and clones it under the Add child of
        // 1.Inbox inside this object's parent. It is scaled to 0.8, like the one-day reward cards.
        GameObject Obj = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
        GameObject gbRewardCard = Instantiate(Obj,Vector3.zero,Quaternion.identity);
        GameObject inbox = ObjectTools.findChild(this.transform.parent.gameObject,"1.Inbox");	
        GameObject Add = ObjectTools.findChild(inbox,"Add");
        gbRewardCard.transform.parent = Add.transform;
        gbRewardCard.transform.localPosition = Vector3.zero;
        gbRewardCard.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        m_RewardCard = gbRewardCard.GetComponent<RewardCard>();

    }
}
