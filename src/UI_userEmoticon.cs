/*
 * Plays a chat emoticon: each call picks one of ten sprite pairs and a sound, flips between the
 * pair on a timer, settles on one default frame, then hides. SwitchEmoticon does the scheduling
 * with Invoke. NextSprite, DefaultSprite and HideEmoticon run later and share the name array and
 * indices, so a new call first cancels any pending callbacks to restart cleanly.
 */
using UnityEngine;
using Util;

public class UI_userEmoticon : MonoBehaviour
{
    public GameObject m_SelectedEmoticon;
    public float m_TimeToSwitchSelected;
    private UISprite m_SpriteSelected;
    private int m_CountSelectedSprite;
    private string[] m_SelectedSpriteName;
    private int m_IdxSelectedSprite;
    private int m_IdxDefaultSprite;
    private bool m_IsInited;

    /// <summary>
    /// Runs once, on the first SwitchEmoticon call, because the sprite reference and name array are
    /// needed before any callback fires.
    /// </summary>
    private void Init()
    {
        m_SelectedSpriteName = new string[]
        {
            string.Empty,
            string.Empty,
            string.Empty
        };
        m_IdxDefaultSprite = 0;
        m_IdxSelectedSprite = 0;
        m_CountSelectedSprite = 0;
        m_SpriteSelected = m_SelectedEmoticon.GetComponent<UISprite>();
    }

    public void SwitchEmoticon(int _index)
    {
        if (!m_IsInited)
        {
            Init();
            m_IsInited = true;
        }
        CancelInvoke("NextSprite");
        CancelInvoke("DefaultSprite");
        CancelInvoke("HideEmoticon");
        gameObject.SetActive(true);
        m_IdxSelectedSprite = 0;
        // Only two frames cycle for every emoticon, so the third name set by case 4 is used only
        // as that case's default frame.
        m_CountSelectedSprite = 2;
        // The index is zero-based, so 0 selects case 1. A value outside 0 to 9 matches no case: it
        // keeps the previous names and default frame and plays no sound.
        switch (_index + 1)
        {
            case 1:
                m_IdxDefaultSprite = 0;
                m_SelectedSpriteName[0] = "ingame_emo_ok_1";
                m_SelectedSpriteName[1] = "ingame_emo_ok_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon06);
                break;
            case 2:
                m_IdxDefaultSprite = 1;
                m_SelectedSpriteName[0] = "ingame_emo_thx_1";
                m_SelectedSpriteName[1] = "ingame_emo_thx_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon09);
                break;
            case 3:
                m_IdxDefaultSprite = 0;
                m_SelectedSpriteName[0] = "ingame_emo_sorry_1";
                m_SelectedSpriteName[1] = "ingame_emo_sorry_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon08);
                break;
            case 4:
                m_IdxDefaultSprite = 2;
                m_SelectedSpriteName[0] = "ingame_emo_no_2";
                m_SelectedSpriteName[1] = "ingame_emo_no_1";
                m_SelectedSpriteName[2] = "ingame_emo_no_3";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon05);
                break;
            case 5:
                m_IdxDefaultSprite = 1;
                m_SelectedSpriteName[0] = "ingame_emo_hurry_1";
                m_SelectedSpriteName[1] = "ingame_emo_hurry_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon02);
                break;
            case 6:
                m_IdxDefaultSprite = 0;
                m_SelectedSpriteName[0] = "ingame_emo_love_1";
                m_SelectedSpriteName[1] = "ingame_emo_love_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon04);
                break;
            case 7:
                m_IdxDefaultSprite = 0;
                m_SelectedSpriteName[0] = "ingame_emo_sad_1";
                m_SelectedSpriteName[1] = "ingame_emo_sad_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon07);
                break;
            case 8:
                m_IdxDefaultSprite = 0;
                m_SelectedSpriteName[0] = "ingame_emo_angry_1";
                m_SelectedSpriteName[1] = "ingame_emo_angry_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon01);
                break;
            case 9:
                m_IdxDefaultSprite = 0;
                m_SelectedSpriteName[0] = "ingame_emo_um_1";
                m_SelectedSpriteName[1] = "ingame_emo_um_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon10);
                break;
            case 10:
                m_IdxDefaultSprite = 0;
                m_SelectedSpriteName[0] = "ingame_emo_hoot_1";
                m_SelectedSpriteName[1] = "ingame_emo_hoot_2";
                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.emoticon03);
                break;
        }
        // Schedules three rounds of two frame swaps, then the default frame, then the hide 0.8
        // seconds later. With m_TimeToSwitchSelected at 0.2, swaps run from 0 to 1.0 seconds, the
        // default frame appears at 1.2 and the hide happens at 2.0.
        float time = 0f;
        for (int i = 3; i > 0; i--)
        {
            for (int j = 0; j < m_CountSelectedSprite; j++)
            {
                Invoke("NextSprite", time);
                time += m_TimeToSwitchSelected;
            }
        }
        Invoke("DefaultSprite", time);
        time += 0.8f;
        Invoke("HideEmoticon", time);
        m_SelectedEmoticon.SetActive(true);
    }

    private void NextSprite()
    {
        // Wraps to the first frame after the last one, so successive calls alternate between the
        // two names.
        if (m_IdxSelectedSprite >= m_CountSelectedSprite)
        {
            m_IdxSelectedSprite = 0;
        }
        m_SpriteSelected.spriteName = m_SelectedSpriteName[m_IdxSelectedSprite++];
    }

    private void DefaultSprite()
    {
        // Shows the frame chosen by the case; for the second emoticon this is its second name.
        m_SpriteSelected.spriteName = m_SelectedSpriteName[m_IdxDefaultSprite];
    }

    private void HideEmoticon()
    {
        gameObject.SetActive(false);
    }
}
