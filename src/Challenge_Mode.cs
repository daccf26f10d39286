/*
 * Runs the challenge screen as a state machine over CHALLENGETYPE: world map, world info popup,
 * stage map and stage info popup. Change_ChallengeType shows the view for a state, and
 * CallBack_ReturnBtn steps back one state, with the world state leaving for the lobby. GetInstance
 * finds one shared instance on first use; marker items set stageindex on it before asking for
 * STAGEINFO. The info popups are created from asset-bundle prefabs, with daily variants for world
 * 5. Daily helpers map the server's day number to three consecutive stage indices and look up
 * texts for reward type and weekday.
 */
using UnityEngine;
using Network_Web;
using Data_Base;
using Util;
using UIManager;
using System.Collections.Generic;
using System;
using EnumList;

/// <summary>
/// Holds the stage, reward type, value and count of one day's reward. Challenge_Mode stores these
/// in its dayRewards list.
/// </summary>
public class ChallengeDayReward
{
    private byte m_Stage;
    private byte m_Type;
    private int m_Value;
    private byte m_Count;

    public ChallengeDayReward() 
    {
        
    }

    public byte stage
    {
        get { return m_Stage; }
        set { m_Stage = value; }
    }

    public byte type
    {
        get { return m_Type; }
        set { m_Type = value; }
    }

    public int value
    {
        get { return m_Value; }
        set { m_Value = value; }
    }

    public byte count
    {
        get { return m_Count; }
        set { m_Count = value; }
    }
}

public class Challenge_Mode : MonoBehaviour 
{
    public Challenge_World          m_challengeworld;
    public Challenge_Stage          m_challengestage;
    

    private int m_worldindex;
    private int m_stageindex;
    private CHALLENGETYPE m_challengetype;

    private Challenge_WorldInfo m_WorldInfo;
    private Challenge_StageInfo m_StageInfo;

    private List<ChallengeDayReward> m_DayRewards;

    /// <summary>
    /// Same world index that Challenge_MarkItem compares against the literal 5.
    /// </summary>
    private readonly int DAILY_CHALLENGE_INDEX = 5;

    /// <summary>
    /// Cleared by OnDestroy and Hide_ChallengeMode, so the next GetInstance searches the scene
    /// again.
    /// </summary>
    private static Challenge_Mode pInstance = null;
    public int worldindex { get { return m_worldindex; } set { m_worldindex = value; } }
    public int stageindex { get { return m_stageindex; } set { m_stageindex = value; } }
    /// <summary>
    /// Write-only. It records the state without showing anything, unlike Change_ChallengeType.
    /// </summary>
    public CHALLENGETYPE challengetype { set { m_challengetype = value; } } 

    public bool isDailyMode
    {
        get {
            return Net_Data.GetInstance().m_nChallengeWorldIdx == DAILY_CHALLENGE_INDEX;
        }
    }

    public Challenge_StageInfo stageInfo
    {   
        get { return m_StageInfo; }
    }

    public List<ChallengeDayReward> dayRewards
    {
        get { return m_DayRewards; }
        set { m_DayRewards = value; }
    }

    /// <summary>
    /// The scene is scanned with FindObjectOfType only while the cache is empty. The result is null
    /// when no Challenge_Mode exists in the scene.
    /// </summary>
    public static Challenge_Mode GetInstance()
    {
        if (pInstance == null) {
            pInstance = FindObjectOfType(typeof(Challenge_Mode)) as Challenge_Mode;
        }    

        return pInstance;
    }

    void OnDestroy()
    {
        if (pInstance != null) {
            pInstance = null;
        }
    }

    /// <summary>
    /// dayRewards stays null until Start creates the empty list.
    /// </summary>
    void Start()
    {
        Indicator.GetInstance().Disabled();
        Director.MenuDirector.GetInstance().m_bChallengeMode = true;
        m_DayRewards = new List<ChallengeDayReward>();
    }

    void Init_ChallengeMode()
    {   
        Frame_Top.GetInstance().InitFrameTop(8);
    }

    public void Change_ChallengeType(CHALLENGETYPE _type)
    {
        // The state is stored before the views change, so CallBack_ReturnBtn always reacts to the
        // latest requested state.
        m_challengetype = _type;

        switch (_type)
        {
            case CHALLENGETYPE.WORLD:     
                m_challengeworld.Show_ChallengeWorld();
                break;
            
            case CHALLENGETYPE.WORLDINFO: 
                m_challengeworld.Show_ChallengeWorld();
                ShowWorldInfo();
                break;
            
            case CHALLENGETYPE.STAGE:     
                m_challengeworld.Hide_ChallengeWorld();
                HideWorldInfo();

                m_challengestage.Show_ChallengeStage();

                // When returning from a game to stage info, stageindex is restored from
                // m_nChallengeCur. The flag is cleared before the recursive call, so this happens
                // once and the state ends as STAGEINFO.
                if (Director.MenuDirector.GetInstance().m_bChallengeReturnStageInfo == true)
                {
                    GetInstance().stageindex = Net_Data.GetInstance().m_nChallengeCur;
                    Director.MenuDirector.GetInstance().m_bChallengeReturnStageInfo = false;
                    Change_ChallengeType(CHALLENGETYPE.STAGEINFO);
                }
                break;
            
            case CHALLENGETYPE.STAGEINFO: 
                ShowStageInfo();
                break;
            
            case CHALLENGETYPE.START:     
                break;
        }
    }

    public void Show_ChallengeMode()
    {
        Init_ChallengeMode();

        // Returning from a game restores the world and stage, then asks the server for detail info
        // instead of showing the world map.
        if (Director.MenuDirector.GetInstance().m_bChallengeReturnStage == true)
        {
            GetInstance().worldindex = Net_Data.GetInstance().m_nChallengeWorldIdx;
            GetInstance().m_stageindex = Net_Data.GetInstance().m_stChallengeModeDetailInfo.nCurStage;
            WorldInfoGoToStageMap();
        }
        else
        {
            Change_ChallengeType(CHALLENGETYPE.WORLD);
        }

        // In the challenge tutorial, world 1 is chosen and its world info is confirmed at once,
        // running after the branch above.
        if (Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_1)
        {
            GetInstance().worldindex = 1;
            WorldInfoCallbackOk();
        }
    }

    public void Hide_ChallengeMode()
    {
        pInstance = null;
    }

    public void CallBack_ReturnBtn()
    {   
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        switch (m_challengetype)
        {
            // Leaving from the world map resets the director's challenge flags, switches to the
            // lobby and drops the cached instance.
            case CHALLENGETYPE.WORLD:     
                Director.MenuDirector i_DirectorInstance = Director.MenuDirector.GetInstance();
                i_DirectorInstance.m_bChallengeMode = false;
                i_DirectorInstance.m_nResultMode = 0;
                i_DirectorInstance.m_bChallengeReturnStage = false;
                Net_Data.GetInstance().m_strSend_OtherNick = null;
                ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
                MainLobbyPage.GetInstance().CallBackPlayGameMode();
                
                Net_Data.GetInstance().backToMainFromOtherMenu = true;
            
                Hide_ChallengeMode();
                Indicator.GetInstance().Active();
                break;
            
            case CHALLENGETYPE.WORLDINFO: 
                HideWorldInfo();
                m_challengeworld.Set_WorldZoom( 0, true );
                break;
            
            case CHALLENGETYPE.STAGE:     
                m_challengestage.Hide_ChallengeStage();
                m_challengeworld.Set_WorldZoom( 0, true );
                Change_ChallengeType(CHALLENGETYPE.WORLD);
                break;
            
            case CHALLENGETYPE.STAGEINFO: 
                StageReturnBtn();
                break;
            
            case CHALLENGETYPE.START:     
                break;
        }
    }

    /// <summary>
    /// Returns three flags in the order HP, auto and continue buttons, each 1 when that button is
    /// on. For example, only auto on gives {0, 1, 0}.
    /// </summary>
    private int[] Get_UseItemCheck()
    {
        int[] usedItem = new int[3];
        for (int i = 0; i < 3; i++)
        {
            if (i == 0 && Director.MenuDirector.GetInstance().m_bHpBtn == true) { usedItem[i] = 1; }
            else if (i == 1 && Director.MenuDirector.GetInstance().m_bAutoBtn == true) { usedItem[i] = 1; }
            else if (i == 2 && Director.MenuDirector.GetInstance().m_bContBtn == true) { usedItem[i] = 1; }
        }
        return usedItem;
    }

    /// <summary>
    /// Linear search for the array slot whose nWorldIndex matches. A missing world also returns 0,
    /// the same value as a match in slot 0.
    /// </summary>
    public int Get_NetWorldArrayIndex(int _worldindex)
    {
        int index = 0;
        for (int i = 0; i < Net_Data.GetInstance().m_stChallengeWorld.Count; i++)
        {
            if (_worldindex == Net_Data.GetInstance().m_stChallengeWorld[i].nWorldIndex) { index = i; break; }
        }
        return index;
    }

    private void InitWorldInfo()
    {
        GameObject prefab = null;
        // The prefab is picked by m_worldindex, unlike ShowStageInfo, which uses isDailyMode from
        // Net_Data.
        if (m_worldindex == DAILY_CHALLENGE_INDEX)
        {
            prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/DailyChallengeWorldInfo"));
        } else {
            prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/ChallengeWorldInfo"));
        }

        GameObject worldInfo = Instantiate(prefab, Vector3.zero, Quaternion.identity);
        worldInfo.transform.parent = transform;
        worldInfo.transform.localPosition = new Vector3(-248.0f, 0.0f, 0.0f);
        worldInfo.transform.localScale = Vector3.one;

        m_WorldInfo = worldInfo.GetComponent<Challenge_WorldInfo>();

        // 도전모드 튜토리얼 중일 때, WorldInfo화면 을 막음
        if (Util.TutorialMgr.GetInstance().m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_1)
        {
            m_WorldInfo.gameObject.SetActive(false);
        }
        
    }
    void ShowWorldInfo()
    {   
        // Any previous popup is destroyed first, so only one world info exists at a time.
        if (m_WorldInfo != null) {
            DestroyImmediate(m_WorldInfo.gameObject);
        }
        InitWorldInfo();
        m_WorldInfo.Show_WorldInfo();
    }

    void HideWorldInfo()
    {
        if (m_WorldInfo == null) {
            return;
        }
        m_WorldInfo.Hide_WorldInfo();
        // After DestroyImmediate, Unity's overloaded == makes m_WorldInfo compare equal to null,
        // so later null checks treat it as gone.
        DestroyImmediate(m_WorldInfo.gameObject);
    }

    /// <summary>
    /// Shows the busy indicator, loads the world's stage data into PlayerData, then sends the
    /// detail-info web request.
    /// </summary>
    void WorldInfoGoToStageMap()
    {   
        Indicator.GetInstance().Active();
        Data_Base.PlayerData.GetInstance().Set_ChallengeModeWorldData(Net_Data.GetInstance().m_nChallengeWorldIdx);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEDETAILINFO);
    }

    void WorldInfoCallbackOk()
    {
        if (m_WorldInfo == null) {
            InitWorldInfo();
        }
        m_WorldInfo.CallBack_Ok();
    }
    
    /// <summary>
    /// Each call creates a new popup under this object and overwrites m_StageInfo.
    /// </summary>
    void ShowStageInfo()
    {   
        
        GameObject prefab = null;
        if (isDailyMode) {
            prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/DailyCallengeStageInfo"));    
        }
        else {
            prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/ChallengeStageInfo"));
        }
        
        GameObject worldInfo = Instantiate(prefab, Vector3.zero, Quaternion.identity);
        worldInfo.transform.parent = transform;
        worldInfo.transform.localPosition = Vector3.zero;
        worldInfo.transform.localScale = Vector3.one;

        m_StageInfo = worldInfo.GetComponent<Challenge_StageInfo>();
        m_StageInfo.Show_StageInfo();
    }

    void HideStageInfo()
    {   
        m_StageInfo.Hide_WorldInfo();
        DestroyImmediate(m_StageInfo.gameObject);
    }

    void StageReturnBtn()
    {   
        // While the single-game page is open, back closes it and returns to stage info, saving the
        // current item-button flags for single game. Otherwise the popup is destroyed and the
        // stage map is shown.
        if (m_StageInfo.IsSinglePop() == true)
        {
            m_StageInfo.CloseSingle();
            m_StageInfo.Show_StageInfo();
            PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.SINGLEGAME, Get_UseItemCheck());
            if (gameObject.activeSelf.Equals(false))
            {
                gameObject.SetActive(true);
            }
            
        }
        else
        {
            if (m_StageInfo != null)
            {
                m_StageInfo.Destroy_WorldInfo();
            }
            Change_ChallengeType(CHALLENGETYPE.STAGE);    
        }
    }

    public void ShowStageSinglePage()
    {   
        m_StageInfo.ShowSinglePage();
    }

    /// <summary>
    /// Uses the boss_type of today's first daily stage. Values 0 to 10 map to oneday_text1 to
    /// oneday_text11 (value n gives text n+1), and other values give an empty string.
    /// </summary>
    public string GetChallengeRewardTypeString()
    {
        int[] stageIndex = GetDayStages();

        byte boss_type = (byte)PlayerData.GetInstance().m_ChallengeStageList[stageIndex[0]].boss_type;
        string text = string.Empty;
        switch (boss_type)
        {
            case 0:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text1");
                break;

            case 1:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text2");
                break;

            case 2:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text3");
                break;

            case 3:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text4");
                break;

            case 4:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text5");
                break;

            case 5:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text6");
                break;

            case 6:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text7");
                break;

            case 7:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text8");
                break;

            case 8:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text9");
                break;

            case 9:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text10");
                break;

            case 10:
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text11");
                break;
        }

        return text;
    }

    /// <summary>
    /// nDay from world array entry 4 times 3 is today's first stage; for example, nDay 2 gives {6,
    /// 7, 8}. The product is cast to byte, so it must stay below 256.
    /// </summary>
    public int[] GetDayStages()
    {
        int[] stageIndex = new int[3];

        byte today = (byte)(Net_Data.GetInstance().m_stChallengeWorld[4].nDay * 3);

        for (byte i = 0; i < 3; i++)
        {
            stageIndex[i] = today + i;
        }

        return stageIndex;
    }

    /// <summary>
    /// Same layout as GetDayStages, for example day 1 with difficulty 2 gives stage 5. Both the
    /// index and nType are truncated to byte.
    /// </summary>
    public byte GetDayGameMode(byte day, byte difficulty)
    {
        byte stageIndex = (byte)(day * 3 + difficulty);
        return (byte)PlayerData.GetInstance().m_ChallengeStageList[stageIndex].nType;
    }

    /// <summary>
    /// Monday to Saturday map to oneday_text13 to oneday_text18, and Sunday maps to oneday_text19.
    /// </summary>
    public string GetDayText(DayOfWeek day)
    {
        string text = string.Empty;

        switch (day)
        {
            case DayOfWeek.Monday:   // 1
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text13");
                break;

            case DayOfWeek.Tuesday:  // 2
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text14");
                break;

            case DayOfWeek.Wednesday:// 3
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text15");
                break;

            case DayOfWeek.Thursday: // 4
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text16");
                break;

            case DayOfWeek.Friday:   // 5
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text17");
                break;

            case DayOfWeek.Saturday: // 6
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text18");
                break;

            case DayOfWeek.Sunday:   // 0
                text = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text19");
                break;
        }

        return text;
    }

}
