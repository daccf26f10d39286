using UnityEngine;
using Data_Base;

public class MissionPopup : MonoBehaviour
{
    private int m_nKey;

    void Start()
    {
        InitData();
    }

    /// <summary>
    /// Every shown mission popup removes itself after 5 seconds.
    /// </summary>
    private void InitData()
    {
        Invoke("DelayDelete", 5.0f);
    }

    /// <summary>
    /// Dictionary enumeration has no guaranteed order; the loop removes one arbitrary entry and
    /// breaks at once, because removing during iteration would invalidate the enumerator.
    /// </summary>
    private void DelayDelete()
    {
        if (PlayerData.GetInstance().m_MissionPopupDic != null)
        {
            foreach (var nKey in PlayerData.GetInstance().m_MissionPopupDic)
            {
                PlayerData.GetInstance().m_MissionPopupDic.Remove(nKey.Key);
                break;
            }
        }

        // If entries remain, the next notice is queued before this popup is deleted.
        if (PlayerData.GetInstance().m_MissionPopupDic.Count > 0)
        {
            DelayPlay();
        }

        Util.PopupBox.GetInstance().DeletePopup(m_nKey);

    }

    private void DelayPlay()
    {
        // During an online homerun battle in play, or in single PvP, the next notice is not shown,
        // so remaining entries wait for a later popup. (The homerun mode stays on back in the
        // lobby, where the match's managers are gone.)
        if (Director.MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE && baseBallManager.BBMANAGER != null && GameManager.HRBattleManager.GetInstance() != null)
        {
            if (GameManager.HRBattleManager.GetInstance().Get_MainState() == EnumList.HR_STATE.HR_STATE_PLAY && Director.MenuDirector.GetInstance().m_networkGame != EnumList.HR_ONLINEGAME.NONE)
            {
                return;
            }

            if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
            {
                return;
            }
        }
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF27);
        // Shows only one pending mission; the loop breaks after the first entry.
        foreach (var nKey in PlayerData.GetInstance().m_MissionPopupDic)
        {
            ST_ACHIEVE_DATA targetData = MissionData.GetInstance().Get_MissionTargetData(nKey.Value, nKey.Key);
            Util.PopupBox.GetInstance().SetMissionCompleted(nKey.Value, targetData);
            break;
        }

        // Restarts the 5-second timer, so this popup goes on to drain the queue one entry per
        // interval.
        InitData();
    }

    public void SetKeyValue(int _value)
    {
        m_nKey = _value;
    }
}
