/*
 * Drives the challenge-mode stage list screen. Show_ChallengeStage activates it and runs
 * Init_ChallengeStage, which groups friend progress per stage, caps the number of stage items,
 * loads one background per item, binds the items to the scroll panel, fills the world header and
 * places the scrollbar near the current stage. Init_ChallengeEvent then sets m_CheckTime, which
 * decides whether Update runs the daily challenge countdown. When the countdown ends, the player
 * is sent back to the lobby. All data is read from the Net_Data and PlayerData singletons, and
 * Hide_ChallengeStage drops the friend lists and scroll items.
 */
using UnityEngine;
using System.Collections.Generic;
using Data_Base;
using Network_Web;
using EnumList;
using Util;
using GameManager;
using UIManager;

public class Challenge_Stage : MonoBehaviour
{
    public enum REWARD_COMP { GET = 1 }     // a stage mission's reward flag once cleared (0 before)
    public UIDraggablePanel2    m_scroll;
    public UIScrollBar          m_scrollbar;
    public UISprite             m_wolrdsprite;
    public UILabel              m_wolrdlabel;
    public UILabel              m_wolrdmode;
    /// <summary>
    /// Holds one list per stage of the current world, indexed by the friend's nStage.
    /// Init_FriendChallengeStage fills it, and Hide_ChallengeStage sets it back to null.
    /// </summary>
    public List<Net_Data.stCHALLENGE_FRIEND_LIST>[] m_friendstage_list;

    private Challenge_StageItem m_stageitem;
    [HideInInspector]
    List<Texture>               m_backTexture = new List<Texture>();
    /// <summary>
    /// Computed in Init_ChallengeStage and applied to the scrollbar later by Set_ScrollBar.
    /// </summary>
    private float               m_scrollvalue = 0.0f;

    // 일일 챌린지
    private bool                m_CheckTime = false;
    /// <summary>
    /// Shows either the remaining-entries or weekday text, or the running countdown. Update hides
    /// its parent once the daily time is used up.
    /// </summary>
    public UILabel              m_RemainTimeLabel;
    public UILabel              m_RemainChanceGuide;

    public void Show_ChallengeStage()
    {
        gameObject.SetActive(true);
        Init_ChallengeStage();

        Indicator.GetInstance().setMainVisible(false);
        Challenge_Mode.GetInstance().m_challengeworld.DisableWorlds();

        // The click and the popup happen only when IsTutorial reports false for this step. The
        // click is simulated on mark 0 before the popup is shown.
        if (!TutorialMgr.GetInstance().IsTutorial(eTUTORIAL.MENU_CAHLLENGE_5))
        {
            SetTutorialStageItem_Click(0);
            TutorialMgr.GetInstance().ShowTutorialPop(eTUTORIAL.MENU_CAHLLENGE_5, 0, null, null);
        }
    }

    public void Hide_ChallengeStage()
    {
        gameObject.SetActive(false);
        // Nulling the array makes the next Init_FriendChallengeStage allocate it again, sized to
        // the world shown at that time.
        if (m_friendstage_list != null)
        {
            for (int i = 0; i < m_friendstage_list.Length; ++i)
            {
                if (m_friendstage_list[i] != null)
                {
                    m_friendstage_list[i] = null;
                }
            }
            m_friendstage_list = null;
        }
        m_scroll.RemoveAll();
    }

    public void Init_ChallengeStage()
    {
        CNetworkManager.GetInstance().isChallengeHomerunBattle = false;
        m_scroll.enabled = true;
        // The template prefab is loaded only the first time, and it stays on the panel afterwards.
        m_scroll.ItemCount = 1;
        if (m_scroll.TemplatePrefab == null)
        {
            m_scroll.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("m_popup/ChallengeStageItem"));
        }

        Init_FriendChallengeStage();

        // 데이터 재설정(빠져나갔다가 들어올경우 대비)
        if (PlayerData.GetInstance().m_ChallengeStageList.Count <= 0)
        {
            PlayerData.GetInstance().Set_ChallengeModeWorldData(Net_Data.GetInstance().m_nChallengeWorldIdx);
        }

        // 게임을 진행한 스테이지 갯수보다 전체 스테이지 수가 적을수도 있기 때문에 체크
        int stageMax = 0;
        int nWorldIndex = Challenge_Mode.GetInstance().Get_NetWorldArrayIndex(Net_Data.GetInstance().m_nChallengeWorldIdx);

        int nProgressStage = PlayerData.GetInstance().m_ChallengeStageList.Count;
        int nWorlGameCount = Net_Data.GetInstance().m_stChallengeWorld[nWorldIndex].nWorldCount;
        // stageMax is the smaller of the progressed stage count and the world's stage count. For
        // example, with 7 progressed and 5 in the world it is 5, so the stage is read from index
        // 4.
        if (nProgressStage <= nWorlGameCount)
        {
            stageMax = nProgressStage;
        }
        else
        {
            stageMax = nWorlGameCount;
        }
        // currentstage becomes both the number of scroll items and the number of background
        // textures.
        int currentstage = PlayerData.GetInstance().m_ChallengeStageList[stageMax - 1].stage;

        Init_WorldInfo(Net_Data.GetInstance().m_nChallengeWorldIdx);

        // 이미지리스트 정리
        m_backTexture.Clear();

        string bgStr = string.Format("T_Map{0:00}_", Net_Data.GetInstance().m_nChallengeWorldIdx);
        for (int i = 0; i < currentstage; ++i)
        {
            // Texture names run from index 0. For example, world 3 with i = 0 gives "T_Map03_00",
            // matching scroll item index 0.
            bgStr = string.Format("T_Map{0:00}_{1:00}", Net_Data.GetInstance().m_nChallengeWorldIdx, i);
            m_backTexture.Add(AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_challenge_image/{0}", bgStr)));
        }

        // Runs once per bound item. It names the item after its index, passes stageMax and the
        // world array index, and sets a background only when a texture was loaded for that index.
        // m_stageitem is left pointing at the last item bound.
        m_scroll.Init(currentstage,
            (item, index) =>
            {
                m_stageitem = item.Target.GetComponent<Challenge_StageItem>();
                m_stageitem.name = index.ToString();
                m_stageitem.transform.localScale = Vector3.one;
                m_stageitem.Init_StageItem(index, stageMax, nWorldIndex);
                if (m_backTexture.Count > index)
                {
                    m_stageitem.Get_BackGround().mainTexture = m_backTexture[index];
                }
            },
            1f);

        int _nowstage = 0;
        int _viewstage = 0;

        // The scroll position is calculated only when there is more than one item.
        if (currentstage > 1)
        {
            // m_nChallengeCur is used as an index into the player's stage list. When it is out of
            // range, the view jumps to the end.
            _nowstage = Net_Data.GetInstance().m_nChallengeCur;
            if (PlayerData.GetInstance().m_ChallengeStageList.Count > _nowstage)
            {
                _viewstage = PlayerData.GetInstance().m_ChallengeStageList[_nowstage].stage;
                float _nowPosX = 0f;
                stCHALLENGE _nowChallengeData = PlayerData.GetInstance().m_ChallengeStageList[_nowstage];
                _nowPosX = _nowChallengeData.pos.x;

                // The first stage with a negative x pins the scroll to the start. The last stage
                // with a positive x pins it to the end.
                if (_viewstage == 1 && _nowPosX < 0)
                {
                    m_scrollvalue = 0;
                }
                else if (_viewstage == currentstage && _nowPosX > 0)
                {
                    m_scrollvalue = 1;
                }
                else
                {
                    // Each earlier stage counts as 800 plus 130, divided by 800 per stage. For
                    // example, x = 100 on stage 3 of 5 gives (100 + 260 + 1600) / 4000 = 0.49.
                    m_scrollvalue = ((_nowPosX) + (_viewstage - 1) * 130 + ((_viewstage - 1) * 800)) / (((currentstage) * 800));
                }
            }
            else
            {
                m_scrollvalue = 1;
            }
            // The value is applied 0.1 seconds later through Set_ScrollBar rather than here.
            Invoke("Set_ScrollBar", 0.1f);
        }
        else if (currentstage.Equals(1))
        {
            // A single item fills the whole bar.
            m_scrollbar.value = 1.0f;
            m_scrollbar.barSize = 1.0f;
        }

        // 특별 챌린지 구간 설정
        if (Net_Data.GetInstance().m_nChallengeWorldIdx.Equals(5))
        {
            // World 5 is the only one whose event guide is shown.
            Init_ChallengeEvent(true);
        }
        else
        {
            Init_ChallengeEvent(false);
        }
    }

    void Init_ChallengeEvent(bool active)
    {
        ObjectTools.findChild(this.gameObject, "EventChallengeGuide", true).SetActive(active);

        m_RemainChanceGuide.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("dailymission_text2"), Net_Data.GetInstance().m_DailyChallengeMaxCount, 0);
        // Remaining entries are the daily maximum minus the plays already used.
        int remain = Net_Data.GetInstance().m_DailyChallengeMaxCount - Net_Data.GetInstance().m_DailyChallengePlayCount;

        // 일일 챌린지 입장 제한
        if (remain > 0)
        {
            // 주간 챌린지
            if (Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
            {
                // 요일별
                m_RemainTimeLabel.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text12"), Challenge_Mode.GetInstance().GetDayText((System.DayOfWeek)Net_Data.GetInstance().m_stChallengeWorld[4].nDay), Challenge_Mode.GetInstance().GetChallengeRewardTypeString());
            }
            else
            {
                // --회 남음
                m_RemainTimeLabel.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("dailymission_text8"), remain);
            }

            // With entries left the label keeps static text, so the countdown is disabled.
            m_CheckTime = false;
        }
        else
        {
            // With no entries left, Update starts overwriting the label with the countdown.
            m_CheckTime = true;
        }
    }
    
	/// <summary>
	/// While the remaining daily time is zero or less, the label's parent is hidden again on every
	/// frame and no countdown runs.
	/// </summary>
	void Update () 
    {
        if (Net_Data.GetInstance().m_fRemainDailyChallengeTime <= 0)
        {
            m_RemainTimeLabel.transform.parent.gameObject.SetActive(false);
            return;
        }

        RemainEventChallengeTime();
	}

    /// <summary>
    /// Does nothing unless Init_ChallengeEvent found no entries left.
    /// </summary>
    void RemainEventChallengeTime()
    {
        if (!m_CheckTime)
            return;

        // 현재 시간
        float checkTime = Time.time - Net_Data.GetInstance().m_fRemainCheckTime;
        // 남은 시간
        float remainTime = Net_Data.GetInstance().m_fRemainDailyChallengeTime - checkTime;

        // 시간이 다된다면 Retry Popup
        if (remainTime <= 0)
        {
            // Clearing the flag first means the popup is raised once, not on every frame.
            m_CheckTime = false;

            string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("dailymission_text9");
            // Choosing the popup's button calls TimeEndCallBack.
            PopupBox.GetInstance().SetPopupBox_TypeFree(eP_F.YES, eP_F_SUB.NONE, eP_F_ICON.RE_MATCH, string.Empty, strContents, new PopupCtrl.SelectIconDelegate(TimeEndCallBack), -1, 3300, -500, null);
        }
        else
        {
            // For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds.
            int iH = (int)(remainTime / 3600);
            int iM = (int)((remainTime / 60) % 60);
            int iS = (int)(remainTime % 60);

            m_RemainTimeLabel.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("dailymission_text1"), iH, iM, iS);
        }
    }

    /// <summary>
    /// The value argument is ignored. This sets the go-home flag and marks a battle only when the
    /// current match type is CARDBATTLE. It then sets the view mode to lobby and the result mode to
    /// 0 before moving to the main menu.
    /// </summary>
    void TimeEndCallBack(int value)
    {
        Net_Data.GetInstance().m_DailyChallengeGoHome = true;

        if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
        {
            Director.MenuDirector.GetInstance().m_bInGameBattle = true;
        }
        else
        {
            Director.MenuDirector.GetInstance().m_bInGameBattle = false;
        }

        ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
        Director.MenuDirector.GetInstance().m_nResultMode = 0;
        Util.Utility.GetInstance().Next_MenuMain();
    }

    /// <summary>
    /// 스크롤바 계산 
    /// </summary>
    public void Set_ScrollBar()
    {
        m_scrollbar.value = m_scrollvalue;
    }

    /// <summary>
    /// Returns 0 when any entry in m_stChallengeStage has this stage number, and 1 otherwise,
    /// including when the list is empty.
    /// </summary>
    public int Check_StageFirst(int _stage)
    {
        int _ckref = 1;
        for (int i = 0; i < Net_Data.GetInstance().m_stChallengeStage.Count; ++i)
        {
            if (Net_Data.GetInstance().m_stChallengeStage[i].nStage == _stage)
            {
                _ckref = 0;
                break;
            }
        }
        return _ckref;
    }

    /// <summary>
    /// Takes the world id and converts it to the array index before reading the world data.
    /// </summary>
    private void Init_WorldInfo(int _index)
    {
        int nWorldIndex = Challenge_Mode.GetInstance().Get_NetWorldArrayIndex(_index);
        int nGameType = Net_Data.GetInstance().m_stChallengeWorld[nWorldIndex].nGameMode;
        string spriteName;
        if (_index == 5)
            spriteName = string.Format("common_team_info_icon{0}", 5);
        else
        {
            // Game modes 1 to 3 use their own icon number; any other mode uses icon 4, and world 5
            // always uses icon 5.
            if (nGameType == 1 || nGameType == 2 || nGameType == 3)
                spriteName = string.Format("common_team_info_icon{0}", nGameType);
            else
                spriteName = string.Format("common_team_info_icon{0}", 4);
        }
        m_wolrdsprite.spriteName = spriteName;
        m_wolrdlabel.text = Net_Data.GetInstance().m_stChallengeWorld[nWorldIndex].nWorldName;
        string[] modestring = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Challenge_WorldInfo1", 4);
        if (_index == 5)
        {
            m_wolrdmode.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo13");
            m_wolrdmode.color = new Color32(254, 107, 232, 255);
        }
        else
        {
            // Indexes the four loaded strings directly by nGameMode, so this depends on the mode
            // being 0 to 3.
            m_wolrdmode.text = modestring[Net_Data.GetInstance().m_stChallengeWorld[nWorldIndex].nGameMode];
            m_wolrdmode.color = new Color32(254, 107, 232, 255);
        }
    }

    private void Init_FriendChallengeStage()
    {
        int nWorldIndex = Challenge_Mode.GetInstance().Get_NetWorldArrayIndex(Net_Data.GetInstance().m_nChallengeWorldIdx);
        // 배열 초기화 
        int iStageCount = Net_Data.GetInstance().m_stChallengeWorld[nWorldIndex].nWorldCount;
        // The array is allocated only when null, so its size stays fixed until Hide_ChallengeStage
        // releases it.
        if (m_friendstage_list == null)
        {
            m_friendstage_list = new List<Net_Data.stCHALLENGE_FRIEND_LIST>[iStageCount];
            for (int i = 0; i < m_friendstage_list.Length; ++i)
            {
                if (m_friendstage_list[i] == null)
                {
                    m_friendstage_list[i] = new List<Net_Data.stCHALLENGE_FRIEND_LIST>();
                }
            }
        }

        for (int i = 0; i < m_friendstage_list.Length; ++i)
        {
            // Each list is emptied before refilling, so calling this repeatedly does not create
            // duplicates.
            m_friendstage_list[i].Clear();
        }

        int _tempstage = 0;
        for (int i = 0; i < Net_Data.GetInstance().m_ChallengeFriend.Count; ++i)
        {
            _tempstage = Net_Data.GetInstance().m_ChallengeFriend[i].nStage;
            if (_tempstage < m_friendstage_list.Length)
            {
                m_friendstage_list[_tempstage].Add(Net_Data.GetInstance().m_ChallengeFriend[i]);
            }
            else
            {
                // A friend whose stage is past the last slot is grouped with the last stage. For
                // example, with 5 slots, stage 7 goes to slot 4.
                m_friendstage_list[m_friendstage_list.Length - 1].Add(Net_Data.GetInstance().m_ChallengeFriend[i]);
            }
        }
    }

    /// <summary>
    /// 튜토리얼용 클릭
    /// </summary>
    /// <param name="_idx"></param>
    public void SetTutorialStageItem_Click(int _idx)
    {
        // The tutorial's stages are the first page's marks (stage 1 to 4), on the scroll's first
        // item; the most recently bound item is the last page.
        m_scroll.Head.Target.GetComponent<Challenge_StageItem>().m_markArray[_idx].CallBack_MarkBtn();
    }

    /// <summary>
    /// Only toggles the active state, without the setup of Show_ChallengeStage or the cleanup of
    /// Hide_ChallengeStage.
    /// </summary>
    public void SetStageListVisible(bool _show)
    {
        gameObject.SetActive(_show);
    }
}
