/*
 * Draws one stage marker on the challenge map from the stage table, the server's star and progress
 * lists, and the friend list for that stage. Init_MarkItem serves regular worlds;
 * Init_EventMarkItem decides playability from the daily play count and has extra branches for
 * world 5. One of them must run before the buttons are used, because they store the indices that
 * CallBack_MarkBtn reads. Both set the marker sprite, stage number, star badge and reward icon,
 * place the marker at the stage's table position, and switch its pulse tween. Friend pictures come
 * from the shared picture pool, and a coroutine downloads them when they are not cached.
 */
using UnityEngine;
using System.Collections;
using Network_Web;
using Data_Base;
using UIManager;
using Util;

public class Challenge_MarkItem : MonoBehaviour 
{
    public UISprite         m_mark_sprite;
    public UISprite         m_star_sprite;
    public UISprite         m_picframe_sprite;
    public UISprite         m_picback_sprite;
    public UITexture        m_picture;
    public UILabel          m_number_label;
    public UISprite         m_reward_sprite;
    public TweenScale       m_tweenscale;

    /// <summary>
    /// Set by both Init methods. It indexes PlayerData's stage table, the server star list and the
    /// friend-stage list, and CallBack_MarkBtn reports it as the chosen stage.
    /// </summary>
    private int m_markindex;
    /// <summary>
    /// Position in Net_Data.m_stChallengeWorld, not the world's own index. It selects the progress
    /// entry and the background variant.
    /// </summary>
    private int m_worldarryindex;

    public void Init_MarkItem(int _markindex, int _worldarrayindex)
    {   
        m_worldarryindex = _worldarrayindex;
        m_markindex = _markindex;

        // The stage table is read before any range check, so _markindex must be valid for
        // m_ChallengeStageList even when the server list is shorter.
        Data_Base.stCHALLENGE data = PlayerData.GetInstance().m_ChallengeStageList[_markindex];
        // A marker with no server star record keeps nStar at 0 and is treated as never cleared,
        // which later shows its reward icon.
        int nStar = 0;
        if (_markindex < Net_Data.GetInstance().m_stChallengeStage.Count) {   
            nStar = Net_Data.GetInstance().m_stChallengeStage[_markindex].nStarCount;
        }

        // A marker counts as reached when the world's current stage is at or beyond its index. For
        // example, nCurrentStage 3 draws markers 0 to 3 unlocked and marker 4 locked.
        if ((Net_Data.GetInstance().m_stChallengeWorld[_worldarrayindex].nCurrentStage == 0 && _markindex == 0) ||
            (Net_Data.GetInstance().m_stChallengeWorld[_worldarrayindex].nCurrentStage >= _markindex)) {
            // When Check_StageFirst returns 1, the star badge stays hidden even on a reached
            // stage. Otherwise the badge shows nStar.
            if (Challenge_Mode.GetInstance().m_challengestage.Check_StageFirst(_markindex) == 1) {
                Set_StarTransform(data.boss_type, 0, false);
            }
            else {
                Set_StarTransform(data.boss_type, nStar, true);
            }
            
            // A normal reached stage shows its 1-based number, for example nIdx 4 shows "5", on a
            // background chosen by world array position: 2 and 3 have their own art and any other
            // position uses the default.
            if (data.boss_type == 0) {
                Set_StageNumber((data.nIdx+1), true);
                if(_worldarrayindex == 2){
                  m_mark_sprite.spriteName = "common3_ms_normal_bg_2";
                }
                else if(_worldarrayindex == 3){
                  m_mark_sprite.spriteName = "common3_ms_normal_bg_3";
                }
                else{
                  m_mark_sprite.spriteName = "common3_ms_normal_bg";
                }
          
                // Forces the stage_num child label fully visible, because Init_EventMarkItem sets
                // that child's alpha to 0.
                ObjectTools.findChild(m_mark_sprite.gameObject,"stage_num",true).GetComponent<UILabel>().alpha = 1;
                
            }
            else if (data.boss_type == 1) {
                Set_StageNumber((data.nIdx+1), false);
                m_mark_sprite.spriteName = "common3_ms_boss_bg";
            }
        }
        else {
            Set_StageNumber((data.nIdx+1), false);
            Set_StarTransform(data.boss_type, 0, false);
            if (data.boss_type == 0) {
                m_mark_sprite.spriteName = "common3_ms_icon_lock";
            }
            else if (data.boss_type == 1) {
                m_mark_sprite.spriteName = "common3_ms_boss_bg_gray";
            }
        }
        
        // The reward preview appears only while the stage has no stars, and it uses reward slot 2.
        if (nStar == 0) {
            m_reward_sprite.alpha = 1.0f;
            m_reward_sprite.spriteName = Get_RewardSprite(data, 2);
            Set_RewardCardSize(data);
        }
        else {
            m_reward_sprite.alpha = 0.0f;
        }

        // Resizes the marker to the sprite just chosen, so it runs after every spriteName change
        // above.
        m_mark_sprite.MakePixelPerfect();
        transform.localPosition = data.pos;
        // The friend frame is set last, after the marker is positioned.
        Set_PicFrameTransform(data.boss_type);

        // Only the marker equal to the world's current stage pulses; every other marker has its
        // tween turned off.
        if (Net_Data.GetInstance().m_stChallengeWorld[_worldarrayindex].nCurrentStage == _markindex) {
            Set_TweenActive(true);
        }
        else {
            Set_TweenActive(false);
        }
    }

    /// <summary>
    /// Sizes the reward icon from slot 2 of the reward arrays, whichever method called it. Emblems
    /// and items 16, 18, 20 and 21 get 42x35, and everything else gets 36x30.
    /// </summary>
    private void Set_RewardCardSize(Data_Base.stCHALLENGE _data)
    {
        switch (_data.reward_type[2])   // 클리어 한 적이 없으니 무조건 세번째 리워드.
        {
            case (byte)e_MIGRATION_REWARD_TYPE.GACHAPONEMBLEM:
                m_reward_sprite.width = 42;
                m_reward_sprite.height = 35;
                break;
            case (byte)e_MIGRATION_REWARD_TYPE.ITEM:
                switch (_data.reward_value[2])
                {
                    case 16:
                    case 18:
                    case 20:
                    case 21:
                        m_reward_sprite.width = 42;
                        m_reward_sprite.height = 35;
                        break;
                    default:
                        m_reward_sprite.width = 36;
                        m_reward_sprite.height = 30;
                        break;
                }
                break;
            default:
                m_reward_sprite.width = 36;
                m_reward_sprite.height = 30;
                break;
        }
    }

    /// <summary>
    /// Playability here depends only on whether the daily play count is below the daily maximum,
    /// not on per-stage progress or stars.
    /// </summary>
    public void Init_EventMarkItem(int _markindex, int _worldarrayindex)
    {   
        m_worldarryindex = _worldarrayindex;
        m_markindex = _markindex;
        Data_Base.stCHALLENGE data = PlayerData.GetInstance().m_ChallengeStageList[_markindex];
        
        // Each call loads the atlas from Resources and swaps it in before any sprite name is set,
        // so the names below resolve against that atlas.
        m_mark_sprite.atlas = (Resources.Load("Menu_ImageText/Menu_ImageText") as GameObject).GetComponent<UIAtlas>();
        
        if (Net_Data.GetInstance().m_DailyChallengePlayCount < Net_Data.GetInstance().m_DailyChallengeMaxCount)
        {
            if (Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
            {
                // In world 5 the marker art follows difficulty: 0 is easy, 1 is normal, and any
                // other value gets the hard art.
                Set_StageNumber(data.nIdx + 1, true);
				if (data.difficulty == 0)
				{
					m_mark_sprite.spriteName = "common3_ms_chall_easy";
				}
                else if (data.difficulty == 1)
                {
                    m_mark_sprite.spriteName = "common3_ms_chall_normal";
                }
                else
                {
                    m_mark_sprite.spriteName = "common3_ms_chall_hard";
                }
                    // Hides the stage_num child label of the marker, while Set_StageNumber above
                    // has made m_number_label visible.
                    ObjectTools.findChild(m_mark_sprite.gameObject, "stage_num").GetComponent<UILabel>().alpha = 0;
            }
            else if (data.boss_type == 1)
            {
                Set_StageNumber(data.nIdx + 1, false);
                m_mark_sprite.spriteName = "common3_ms_boss_bg";
            }
        }
        else
        {
            Set_StageNumber(data.nIdx + 1, false);
            if (Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
            {
                m_mark_sprite.spriteName = "common3_ms_chall_lock";
            }
            else if (data.boss_type == 1)
            {
                m_mark_sprite.spriteName = "common3_ms_boss_bg_gray";
            }
        }

        // The reward icon follows the same play-count test. In world 5, difficulties 0, 1 and 2
        // map to q_2, q_1 and q_3; any other difficulty leaves the previous sprite name in place.
        if (Net_Data.GetInstance().m_DailyChallengePlayCount < Net_Data.GetInstance().m_DailyChallengeMaxCount)
        {   
            m_reward_sprite.alpha = 1.0f;
            if (Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
            {
                switch (data.difficulty)
                {
                    case 0:m_reward_sprite.spriteName = "common3_bosang_q_2"; break;
                    case 1:m_reward_sprite.spriteName = "common3_bosang_q_1"; break;
                    case 2:m_reward_sprite.spriteName = "common3_bosang_q_3"; break;
                }
            }
            else
            {
                // Outside world 5 the icon comes from reward slot 0, not slot 2.
                m_reward_sprite.spriteName = Get_RewardSprite(data, 0);
            }
            Set_RewardCardSize(data);
        }
        else
        {
            m_reward_sprite.alpha = 0.0f;
        }

        // Event markers use a fixed reward offset and 0.9 scale. Their stars are always hidden,
        // the friend frame is off, and the tween is always running.
        m_reward_sprite.transform.localPosition = new Vector3(70.0f, 3.0f, 0.0f);
        m_mark_sprite.MakePixelPerfect();
        transform.localPosition = data.pos;
        transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        Set_StarTransform(data.boss_type, 0, false);
        Disable_PicFrameTransform();
        Set_TweenActive(true);
    }

    /// <summary>
    /// Hiding works through alpha only, so the label keeps its old text while invisible.
    /// </summary>
    private void Set_StageNumber(int _index, bool _isActive)
    {
        if (_isActive == true)
        {
            m_number_label.alpha = 1.0f;
            m_number_label.text = _index.ToString();
        }
        else
        {
            m_number_label.alpha = 0;
        }
    }

    /// <summary>
    /// When active, _type indexes a two-entry offset array, so only boss_type 0 or 1 may be passed
    /// with _isActive true. A star count below 1 shows the empty base; for example, 2 gives
    /// "common3_ms_star_2".
    /// </summary>
    private void Set_StarTransform(int _type, int _star, bool _isActive)
    {
        m_star_sprite.gameObject.SetActive(_isActive);
        if (_isActive == true)
        {
            Vector3[] localposition = new Vector3[2] { new Vector3(0.0f, -26.0f, 0.0f), new Vector3(0.0f, -36.0f, 0.0f) };
            m_star_sprite.transform.localPosition = localposition[_type];

            if (_star < 1) { m_star_sprite.spriteName = string.Format("common3_ms_starbase"); }
            else { m_star_sprite.spriteName = string.Format("common3_ms_star_{0}", _star); }
            
            m_star_sprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// The frame shows only when m_markindex lies inside the friend-stage list and that entry has
    /// at least one friend. The first friend's URL supplies the picture, and the back sprite
    /// appears only for two or more friends.
    /// </summary>
    private void Set_PicFrameTransform(int _type)
    {        
        int nCount = 0;
        bool bActive = false;
        if (m_markindex < Challenge_Mode.GetInstance().m_challengestage.m_friendstage_list.Length)
        {   
            nCount = Challenge_Mode.GetInstance().m_challengestage.m_friendstage_list[m_markindex].Count;
            if (nCount > 0) { bActive = true; }
            else {  bActive = false; }
        }

        m_picframe_sprite.gameObject.SetActive(bActive);
        if (bActive == true)
        {
            string url = string.Empty; 
            if (nCount > 0) { url = Challenge_Mode.GetInstance().m_challengestage.m_friendstage_list[m_markindex][0].strURL; }
            if (nCount > 1) { m_picback_sprite.alpha = 1.0f; }
            else { m_picback_sprite.alpha = 0.0f; }

            // A cached texture is used directly. Otherwise the empty placeholder is shown at once,
            // and the coroutine replaces it after the download.
            Get_Picture().mainTexture = PicturePool.GetInstance().GetRoadTexture(url);
            if (Get_Picture().mainTexture == null) {
                Get_Picture().mainTexture = PicturePool.GetInstance().GetEmptyTexture();
                StartCoroutine( DownloadKakaoImage(url, Get_Picture()) );
            }
        }
    }

    private void Disable_PicFrameTransform()
    {
        m_picframe_sprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// In world 5 the tween target becomes 1.02 whether the tween is enabled or not. Other worlds
    /// keep the target set on the component.
    /// </summary>
    private void Set_TweenActive(bool _isActive)
    {
        m_tweenscale.enabled = _isActive;
        
        if(Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
        {
            m_tweenscale.to = new Vector3(1.02f, 1.02f, 1.02f);
        }
    }

    public void Set_Active(bool _isActive)
    {
        gameObject.SetActive(_isActive);
    }

    /// <summary>
    /// Maps the reward at refIndex to an icon name, and returns an empty string for reward types
    /// not listed. Item values 15, 16, 18, 20, 21 and 10 share icons in both branches; world 5
    /// groups 113 to 124 in fours, while other worlds group 11 to 14.
    /// </summary>
    private string Get_RewardSprite(Data_Base.stCHALLENGE _reward, int refIndex = 2)
    {
        string strSprite = "";

        switch ((e_MIGRATION_REWARD_TYPE)_reward.reward_type[refIndex])
        {
            case e_MIGRATION_REWARD_TYPE.HEART:
                strSprite = "common3_bosang_s_0";
                break;
            case e_MIGRATION_REWARD_TYPE.DIC:
                strSprite = "common3_bosang_s_1";
                break;
            case e_MIGRATION_REWARD_TYPE.ITEM:
                if (Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
                {
                    switch (_reward.reward_value[refIndex])
                    {
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                            strSprite = "common3_bosang_s_5_1"; break;
                        case 117:
                        case 118:
                        case 119:
                        case 120:
                            strSprite = "common3_bosang_s_5_2"; break;
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                            strSprite = "common3_bosang_s_5_3"; break;
                        case 15:
                            strSprite = "common3_bosang_s_5_2"; break;
                        case 16:
                            strSprite = "common3_bosang_s_5_3"; break;
                        case 18:
                            strSprite = "common3_bosang_s_5_4"; break;
                        case 21:
                            strSprite = "common3_bosang_s_5_5"; break;
                        case 20:
                            strSprite = "common3_bosang_s_5_6"; break;
                        case 10:
                            strSprite = "common3_bosang_s_6"; break;
                        default:
                            strSprite = "common3_bosang_s_2"; break;
                    }
                }
                else
                {
                    switch (_reward.reward_value[refIndex])
                    {
                        case 11:
				        case 12:
				        case 13:
				        case 14:
		                    strSprite = "common3_bosang_s_5_1";  break;
                        case 15:
                            strSprite = "common3_bosang_s_5_2";  break;
                        case 16:
                            strSprite = "common3_bosang_s_5_3";  break;
                        case 18:
                            strSprite = "common3_bosang_s_5_4";  break;
                        case 21:
                            strSprite = "common3_bosang_s_5_5";  break;
                        case 20:
                            strSprite = "common3_bosang_s_5_6";  break;
                        case 10:
                            strSprite = "common3_bosang_s_6";  break;
                        default:
                            strSprite = "common3_bosang_s_2";  break;
                    }
                }
                break;
            case e_MIGRATION_REWARD_TYPE.CARD_PLAYER_1:
            case e_MIGRATION_REWARD_TYPE.CARD_PLAYER_2:
            case e_MIGRATION_REWARD_TYPE.CARD_PLAYER_3:
                // In world 5 the card's grade is looked up in the table picked by index range:
                // from 800000 cheer, from 700000 staff, from 200000 batter, below that pitcher.
                // For example, 750000 goes to GetStaffByIndex. A grade not listed falls back to
                // the plain card icon.
                if (Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
                {
                    int grade = 0;
                    if (_reward.reward_value[refIndex] >= 800000)
                    {
                        CheerInfo info = PlayerData.GetInstance().GetCheerByIndex(_reward.reward_value[refIndex]);
                        grade = info.grade;
                    }
                    else if (_reward.reward_value[refIndex] >= 700000)
                    {
                        StaffInfo manager = PlayerData.GetInstance().GetStaffByIndex(_reward.reward_value[refIndex]);
                        grade = manager.grade;
                    }
                    else if (_reward.reward_value[refIndex] >= 200000)
                    {
                        BatterInfo batter = PlayerData.GetInstance().GetBatterByIndex(_reward.reward_value[refIndex]);
                        grade = batter.grade;
                    }
                    else
                    {
                        PitcherInfo pitcher = PlayerData.GetInstance().GetPitcherByIndex(_reward.reward_value[refIndex]);
                        grade = pitcher.grade;
                    }
	
                    switch (grade)
                    {
                        case 1:
                            strSprite = "common3_bosang_s_5_1"; break;
                        case 2:
                            strSprite = "common3_bosang_s_5_2"; break;
                        case 3:
                            strSprite = "common3_bosang_s_5_3"; break;
                        case 4:
                            strSprite = "common3_bosang_s_5_6"; break;
                        case 11:
                            strSprite = "common3_bosang_s_5_5"; break;
                        case 12:
                            strSprite = "common3_bosang_s_5_4"; break;
                        default:
                            strSprite = "common3_bosang_s_5"; break;
                    }
                }
                else
                {
                    strSprite = "common3_bosang_s_5";
                }
                break;
            case e_MIGRATION_REWARD_TYPE.GACHAPONEMBLEM:
                strSprite = string.Format("common3_bosang_s_8");
                break;
            case e_MIGRATION_REWARD_TYPE.ENERGY:
                strSprite = string.Format("common3_bosang_s_10");
                break;
            case e_MIGRATION_REWARD_TYPE.MEDAL:
                strSprite = string.Format("common3_bosang_s_11");
                break;
        }

        return strSprite;
    }

    public UITexture Get_Picture()
    {
        return m_picture;
    }

    public Vector3 Get_Position()
    {
        return transform.localPosition;
    }

    /// <summary>
    /// Daily stages are laid out three per day. For example, nDay 2 on world array entry 4 with
    /// marker 1 gives stageindex 7, the same layout GetDayStages uses. m_nChallengeCur keeps the
    /// plain marker index.
    /// </summary>
    public void CallBack_MarkBtn()
    {   
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);

        if (Net_Data.GetInstance().m_nChallengeWorldIdx == 5) {
            Challenge_Mode.GetInstance().stageindex = Net_Data.GetInstance().m_stChallengeWorld[4].nDay * 3 + m_markindex;
        }
        else {
            Challenge_Mode.GetInstance().stageindex = m_markindex;    
        }
        Net_Data.GetInstance().m_nChallengeCur = m_markindex;
        if (m_worldarryindex != 4) {
            Challenge_Mode.GetInstance().Change_ChallengeType(CHALLENGETYPE.STAGEINFO);
        }
        else {
            Challenge_Mode.GetInstance().Change_ChallengeType(CHALLENGETYPE.STAGEINFO);
        }
    }

    /// <summary>
    /// Acts only in world 5. The popup is initialized and opened only while it is inactive, so
    /// repeated taps do not reinitialize it.
    /// </summary>
    public void CallBack_RewardBtn(GameObject obj)
    {
        if (Net_Data.GetInstance().m_nChallengeWorldIdx != 5) {
            return;
        }

        GameObject popup = ObjectTools.findChild(Challenge_Mode.GetInstance().m_challengestage.gameObject, "OneDayChallengeRewards", true);
        if (popup.activeSelf == false)
        {
            popup.GetComponent<OnedayChallengeReward>().InitOnedayChallengeRewards(obj);
            popup.SetActive(true);
        }
    }

    /// <summary>
    /// Waits for the pool to finish loading the URL, then takes the texture from the pool for the
    /// UITexture captured when the coroutine started.
    /// </summary>
    IEnumerator DownloadKakaoImage(string _url, UITexture _target)
    {
        yield return StartCoroutine( PicturePool.GetInstance().load(_url) );        
        _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }
}
