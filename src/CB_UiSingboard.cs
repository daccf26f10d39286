/*
 * Drives a scoreboard panel that shows strike, ball and out lights, a weather icon, and two
 * running totals, game point and game card, read from the manager. Init_SingboardData caches the
 * tween components once and resets every counter, so it has to run before Set_GamePoint or
 * CallBack_ViewPoint. Set_GamePoint compares the manager's totals with the saved ones, shows a
 * plus popup for each change and stores the new total. CallBack_ViewPoint then starts a count-up
 * in which Update raises the shown numbers by one per frame until they match the saved totals.
 */
#region

using Data_Base;
using UnityEngine;

#endregion

public class CB_UiSingboard : MonoBehaviour {

    public UISprite[] m_strike;
    public UISprite[] m_ball;
    public UISprite[] m_outcnt;
    public UISprite m_weather;
    public UILabel m_battlepoint;
    public UILabel m_getpoint;
    public UILabel[] m_getplus_label;
    public GameObject[] m_getgold_particle;
    TweenScale m_battlepoint_tweenscale;
    TweenScale m_getpoint_tweenscale;
    TweenAlpha[] m_getplus_tweenalpha;
    TweenScale[] m_getplus_tweenscale;
    TweenPosition[] m_getplus_tweenpos;

    /// <summary>
    /// Set by CallBack_ViewPoint and cleared once both shown values have caught up with the saved
    /// ones.
    /// </summary>
    bool isView_point = false;

    /// <summary>
    /// Frame counter for the count-up, reset only in Init_SingboardData, so once it has passed 1,
    /// later count-ups start at once.
    /// </summary>
    int delay_time = 0;

    /// <summary>
    /// The save_ fields hold the last totals taken from the manager, and the view_ fields hold what
    /// the labels show during the count-up.
    /// </summary>
    int save_gamepoint = 0;
    int view_gamepoint = 0;
    int save_gamecard = 0;
    int view_gamecard = 0;

    public void Init_SingboardData()
    {
        // Filled only on the first call; each m_getplus_label needs TweenAlpha, TweenScale and
        // TweenPosition, and index 0 is game point while index 1 is game card.
        if (m_getplus_tweenalpha == null)
        {
            m_getplus_tweenalpha = new TweenAlpha[m_getplus_label.Length];
            m_getplus_tweenscale = new TweenScale[m_getplus_label.Length];
            m_getplus_tweenpos = new TweenPosition[m_getplus_label.Length];
            for (int index = 0; index < m_getplus_label.Length; index++)
            {
                m_getplus_tweenalpha[index] = m_getplus_label[index].GetComponent<TweenAlpha>();
                m_getplus_tweenscale[index] = m_getplus_label[index].GetComponent<TweenScale>();
                m_getplus_tweenpos[index] = m_getplus_label[index].GetComponent<TweenPosition>();
            }
            m_battlepoint_tweenscale = m_battlepoint.GetComponentInChildren<TweenScale>();
            m_getpoint_tweenscale = m_getpoint.GetComponentInChildren<TweenScale>();
        }
        isView_point = false;
        delay_time = 0;
        // With the saved totals at zero, the Set_GamePoint below treats any nonzero manager total
        // as a gain and shows its popup.
        save_gamepoint = 0;
        save_gamecard = 0;
        view_gamepoint = 0;
        view_gamecard = 0;
        Init_Particle();
        Set_Weather();
        Set_Strike();
        Set_Ball();
        Set_Outcnt();
        Set_GamePoint();
        // Writes the full totals at once, so the labels are right even though the view_ values are
        // 0.
        Set_PointText();
    }

    void Init_Particle()
    {
        for (int index = 0; index < m_getgold_particle.Length; index++)
        {
            if (m_getgold_particle[index].activeSelf)
                m_getgold_particle[index].SetActive(false);
        }
    }

    public void Set_Weather()
    {
        m_weather.spriteName = string.Format("card_weather_{0}", GameManager.MatchManager.GetInstance().matchInfo.m_Weather);
    }

    private void Set_PointText()
    {
        m_battlepoint.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSingboard_text0",
                                                                                  CB_Manager.GetInstance().
                                                                                      Get_GamePoint());
        m_getpoint.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSingboard_text1",
                                                                               CB_Manager.GetInstance().Get_GameCard());
    }

    private void Updtate_ViewPointText()
    {
        // Each call adds at most one to each shown value, e.g. going from 0 to 3 points takes
        // three frames after the delay.
        if (save_gamepoint > view_gamepoint)
        {
            ++view_gamepoint;
            m_battlepoint.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSingboard_text0",
                                                                                      view_gamepoint);
        }

        if (save_gamecard > view_gamecard)
        {
            ++view_gamecard;
            m_getpoint.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSingboard_text1", view_gamecard);
        }

        // The count-up stops only when both values match.
        if (((save_gamepoint == view_gamepoint) && (save_gamecard == view_gamecard)))
            isView_point = false;
    }

    void Update()
    {
        if (isView_point)
        {
            ++delay_time;
            // With the counter starting at 0, the first frame of counting is skipped.
            if (delay_time > 1)
            {
                Updtate_ViewPointText();
            }
        }
    }

    public void CallBack_ViewPoint()
    {
        // Only a total with a pending gain gets the scale pop and sound; if neither has one, the
        // count-up never starts.
        if (save_gamepoint > view_gamepoint)
        {
            m_battlepoint_tweenscale.ResetToBeginning();
            m_battlepoint_tweenscale.PlayForward();
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF120);
            isView_point = true;
        }


        if (save_gamecard > view_gamecard)
        {
            m_getpoint_tweenscale.ResetToBeginning();
            m_getpoint_tweenscale.PlayForward();
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF120);
            isView_point = true;
        }
    }

    public void Set_GamePoint()
    {
        // The delta is signed, so a fall from 5 to 3 gives -2 and the label reads +-2.
        if (save_gamepoint != CB_Manager.GetInstance().Get_GamePoint())
        {
            Show_GameValuePlus(0, (CB_Manager.GetInstance().Get_GamePoint() - save_gamepoint));
            save_gamepoint = CB_Manager.GetInstance().Get_GamePoint();
        }

        if (save_gamecard != CB_Manager.GetInstance().Get_GameCard())
        {
            Show_GameValuePlus(1, (CB_Manager.GetInstance().Get_GameCard() - save_gamecard));
            save_gamecard = CB_Manager.GetInstance().Get_GameCard();
        }
    }

    private void Show_GameValuePlus(int _index, int _plusvalue)
    {
        m_getplus_label[_index].text = string.Format("+{0}", _plusvalue);
        // Restarting all three tweens from the beginning lets a repeated gain replay the popup.
        m_getplus_tweenalpha[_index].ResetToBeginning();
        m_getplus_tweenscale[_index].ResetToBeginning();
        m_getplus_tweenpos[_index].ResetToBeginning();

        m_getplus_tweenalpha[_index].PlayForward();
        m_getplus_tweenscale[_index].PlayForward();
        m_getplus_tweenpos[_index].PlayForward();
        // Clears the particles first so that only the one chosen below is visible.
        Init_Particle();
        // Gold particles appear only for game point gains, using element 0 when
        // Match_isAWAYHOME_TEAM(0) is true and element 1 otherwise.
        if (_index == 0)
        {
            if (GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(0))
            {
                m_getgold_particle[0].SetActive(true);
            }
            else
            {
                m_getgold_particle[1].SetActive(true);
            }
        }
    }

    public void Set_Strike()
    {
        // Clamping to the light count keeps a larger count from indexing past the array, e.g. 3
        // strikes with two lights lights both.
        int strikeCount = Mathf.Min(GameManager.MatchManager.GetInstance().GetStrike(), m_strike.Length);

        //안보이게 알파 다 바꿈
        m_strike[0].alpha = 0;
        m_strike[1].alpha = 0;

        for (int index = 0; index < strikeCount; index++)
        {
            m_strike[index].alpha = 1;
        }
    }

    public void Set_Ball()
    {
        int ballCount = Mathf.Min(GameManager.MatchManager.GetInstance().GetBall(), m_ball.Length);

        //안보이게 알파 다 바꿈
        m_ball[0].alpha = 0;
        m_ball[1].alpha = 0;
        m_ball[2].alpha = 0;

        for (int index = 0; index < ballCount; index++)
        {
            m_ball[index].alpha = 1;
        }
    }

    public void Set_Outcnt()
    {
        int outCount = Mathf.Min(GameManager.MatchManager.GetInstance().GetOutCount(), m_outcnt.Length);
        //안보이게 알파 다 바꿈
        m_outcnt[0].alpha = 0;
        m_outcnt[1].alpha = 0;

        for (int index = 0; index < outCount; index++)
        {
            m_outcnt[index].alpha = 1;
        }

    }

    /// <summary>
    /// Hides any gold particles that Show_GameValuePlus left on.
    /// </summary>
    public void CallBack_TweenEnd()
    {
        Init_Particle();
    }
}
