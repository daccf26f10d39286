/*
 * Drives the join button shown during a running battle and the base-runner icons beside it. The
 * button keeps a join price and a reserve flag, and Init_JoinValue must run before any click
 * because it caches the tween that Set_Nomoney uses. A click toggles the reservation, unless a new
 * reservation costs more than the user's nGuny, in which case it flashes the no-money sprite.
 * JoinGame_PopupData freezes the game and opens either a refusal popup or a confirmation popup;
 * both callbacks clear the reservation, and the cancel paths resume play. CB_UiMound copies
 * baseBallManager runners onto per-slot sprites, and its tweens are cached in Init_Mound.
 */
using UnityEngine;
using System.Text;
using Network_Web;
using Data_Base;
using EnumList;
using Util;

public class CB_UiJoinBtn : MonoBehaviour
{
    public UILabel m_joinvalue_label;
    public UISprite m_joinvalue_sprite;
    public UISprite m_joinreserve_sprite;
    public UISprite m_nomoney_sprite;
    public UILabel m_nomoney_label;
    public GameObject m_VipSprite;
    public UILabel m_imageLabel;
  

    /// <summary>
    /// Fetched from m_nomoney_sprite the first time Init_JoinValue runs, and null until then.
    /// </summary>
    TweenAlpha m_nomoney_tweenalpha;

    /// <summary>
    /// Cleared on every Init_JoinValue call and again in both popup callbacks.
    /// </summary>
    bool m_joinreserve;
    public bool JoinReserve
    {
        get { return m_joinreserve; }
        set { m_joinreserve = value; }
    }
    /// <summary>
    /// Checked against the user's nGuny both when the button is clicked and when the popup opens.
    /// </summary>
    int m_joinprice;

    public void Init_JoinValue(int _value)
    {
        // m_imageLabel is optional, and every use of it checks for null.
        if (m_imageLabel != null)
        {
            m_imageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label40");
        }

        // Starts hidden, so it shows only when the VIP data is present (nVersion not -1), bVip is
        // set and the battle-join buff is on.
        m_VipSprite.SetActive(false);
        if (UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1 && UserInfo.GetInstance().m_stUserInfo.stUseVip.bVip == true)
        {
            if (UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_Battle_Join == true)
            {
                m_VipSprite.SetActive(true);
            }
            else
            {
                m_VipSprite.SetActive(false);
            }
        }

        JoinReserve = false;
        m_joinprice = _value;
        // A price of 0 hides the currency sprite and shows a text-resource placeholder; a price of
        // 1500 shows "1500" with the sprite visible.
        if (_value == 0)
        {
            m_joinvalue_sprite.alpha = 0;
            m_joinvalue_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiJoinBtn_text1");//"?";
        }
        else 
        {
            m_joinvalue_sprite.alpha = 1;
            m_joinvalue_label.text = string.Format("{0}", _value);
        }
        
        Set_ReserveSprite();

        // Runs only on the first call. Later calls skip it, so they neither reset the no-money
        // text nor hide the no-money sprite.
        if(m_nomoney_tweenalpha == null)
        {
            m_nomoney_tweenalpha = m_nomoney_sprite.GetComponent<TweenAlpha>();
            m_nomoney_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_SORT_0");//"돈이 모잘라요";
            Set_Nomoney(false);
        }
    }

    void Set_ReserveSprite()
    {
        if (JoinReserve)
        {
            m_joinreserve_sprite.alpha = 1;
            if (m_imageLabel != null) m_imageLabel.alpha = 1;
        }
        else
        {
            if (m_imageLabel != null) m_imageLabel.alpha = 0;
            m_joinreserve_sprite.alpha = 0;
        }
    }
    /// <summary>
    /// Turning it on resets the fade to its start before playing, so each failed click replays the
    /// whole flash.
    /// </summary>
    void Set_Nomoney(bool _isActive)
    {
        if (_isActive)
        {
            m_nomoney_sprite.alpha = 1;
            m_nomoney_tweenalpha.enabled = true;
            m_nomoney_tweenalpha.ResetToBeginning();
            m_nomoney_tweenalpha.PlayForward();
        }
        else
        {
            m_nomoney_sprite.alpha = 0;
            m_nomoney_tweenalpha.enabled = false;
        }
    }

    public void Click_JoinBtn()
    {
        // Cancelling a reservation never checks funds. With price 500 and nGuny 300, an unreserved
        // click flashes no-money, while a reserved click turns the reservation off.
        if (!JoinReserve && m_joinprice > UserInfo.GetInstance().m_stUserInfo.nGuny)
        {
            Set_Nomoney(true);
        }
        else
        {
            JoinReserve = !JoinReserve;
            Set_ReserveSprite();
        }
    }

    public void JoinGame_PopupData()
    {
        // Stops reading the next game step and sets scaled time to zero. Only the cancel callbacks
        // call Set_nextReadGame(true) and Init_GameSpeed again.
        CB_Manager.GetInstance().Set_nextReadGame(false);
        Time.timeScale = 0.0f;
        // Funds are checked again here because nGuny may have changed since the reservation was
        // made.
        if (m_joinprice > UserInfo.GetInstance().m_stUserInfo.nGuny)
        {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiJoinBtn_text0"), "common2_icon_nono", string.Empty, PopupClick_NoJoinEvent);//"잠시만요!""일단 조인할 수가 없음." "확인"
        }
        else
        {
            string atkStr = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text0");//"공격팀";

            if (GameManager.MatchManager.GetInstance().Match_Get_AttTeamType() == 0)
            {
                atkStr = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text1");//"수비팀";
            }
			StringBuilder pb = new StringBuilder();
            bool firststrbool = false;
            // Checks bases 1 to 3, and a runner index of 0 or more means the base is occupied.
            // Runners on 1 and 3 build "1,3,"; the trailing comma is then cut and the suffix text
            // appended.
            for (int i = 1; i < 4; i++)
            {
                if (baseBallManager.CRUNNER(i).m_data.m_idx >= 0)
                {
                    pb.Append(i);
                    pb.Append(",");
                    firststrbool = true;
                }
            }
            if (firststrbool == true)
            {
                pb = pb.Remove(pb.Length - 1,1);
                pb.Append(BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text2"));//루에 주자가 있음
            }
            else
            {
                pb.Append(BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text0_1"));//"없음".
            }

            string title = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_BattleJoin_label0");//"조인 확인!";

            string inning = CB_Manager.GetInstance().pInfo.bhalf == true ? BpTextResourceManager.GetInstance().GetStringWithKey("gameInfo_text0") : BpTextResourceManager.GetInstance().GetStringWithKey("gameInfo_text1");//"초""회 말"
            // Zero outs uses a text key instead of the digit.
            string outcnt = CB_Manager.GetInstance().Get_OutCount() == 0 ? BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text7") : CB_Manager.GetInstance().Get_OutCount().ToString();//"NO""아웃카운트:"
            // The inning shown is G_GetInt(pInfo.inning) plus 1, so a stored 0 displays as 1.
            string contens = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiJoinBtn_text3", Util.Utility.G_GetInt(CB_Manager.GetInstance().pInfo.inning) + 1, inning, atkStr, outcnt, pb.ToString());

            // 채팅창을 끈다.
            Chat_Manager.GetInstance().HideChatWindow();

            PopupBox.GetInstance().SetPopup_BattleJoin(title, contens, m_joinprice, PopupClick_JoinEvent);
        }
    }

    void PopupClick_NoJoinEvent(int value)
    {
        JoinReserve = false;
        Set_ReserveSprite();
        CB_Manager.GetInstance().Init_GameSpeed(false);
		CB_Manager.GetInstance().Set_nextReadGame(true);
    }

    /// <summary>
    /// A value of 0 cancels and 1 accepts; any other value only clears the reservation.
    /// </summary>
    public void PopupClick_JoinEvent(int value)
    {
        JoinReserve = false;
        Set_ReserveSprite();
        if (value == 0)
        {
            CB_Manager.GetInstance().Init_GameSpeed(false);
            CB_Manager.GetInstance().Set_nextReadGame(true);
        }
        else if (value == 1)
        {
            // A null nickname skips the network and calls CallBack_JoinGame(200) directly.
            // Otherwise it shows the indicator and sends the GAME_BATTLE_JOIN request.
            if (UserInfo.GetInstance().m_stUserInfo.strNickName == null)
            {
                CB_Manager.GetInstance().CallBack_JoinGame(200);
            }
            else
            {
                Indicator.GetInstance().Active();
                Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_BATTLE_JOIN);
            }
        }
    }
}
public class CB_UiMound : MonoBehaviour
{
    /// <summary>
    /// These three arrays are parallel, with one entry per runner slot, and the tween array is
    /// sized from m_runner_sprite.
    /// </summary>
    public UISprite[] m_runner_sprite;
    public UILabel[] m_runner_name;
    public UISprite[] m_team_sprite;
    TweenPosition[] m_tween;

    /// <summary>
    /// Allocates the tween array only once, but each call hides every runner and fetches each
    /// slot's tween again. It must run before Update_Mound or Tween_Mound.
    /// </summary>
    public void Init_Mound()
    {
        if (m_tween == null)
        {
            m_tween = new TweenPosition[m_runner_sprite.Length];
        }
        for (int i = 0; i < m_runner_sprite.Length; i++)
        {
            m_runner_sprite[i].alpha = 0;
            m_tween[i] = m_runner_sprite[i].GetComponent<TweenPosition>();
        }
    }

    public void Set_MoundSprites()
    {
        Data_Base.TeamInfo _info = GameManager.MatchManager.GetInstance().Match_Get_AttTeam();
        int _attackTeamType = GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
        // The sprite is chosen by whether the attacking team type equals HOME.
        string clonemound = _attackTeamType == (int)EnumList.TEAM_DATA1.HOME ? "battle_juja_icon_red" : "battle_juja_icon";

        for (int i = 0; i < m_runner_sprite.Length; i++)
        {
            // Every slot gets the same attacking-team logo.
            m_team_sprite[i].spriteName = CB_Util.GetInstance().Get_TeamsLogo(_attackTeamType, _info);
            m_runner_sprite[i].spriteName = clonemound;
        }
    }

    public void Update_Mound()
    {
        int curindex = 0;
        for (int i = 0; i < m_runner_sprite.Length; i++)
        {
            // Slot i reads CRUNNER(i) starting from 0, while JoinGame_PopupData reads CRUNNER(1)
            // to CRUNNER(3).
            curindex = baseBallManager.CRUNNER(i).m_data.m_idx;
            if (curindex >= 0)
            {
                string strname = baseBallManager.CRUNNER(i).m_data.m_colorName;
                m_runner_name[i].text = strname;
                m_runner_sprite[i].alpha = 1;
                // Moves an occupied runner back to the tween's start position without playing the
                // tween.
                m_tween[i].ResetToBeginning();
            }
            else
            {
                m_runner_sprite[i].alpha = 0;
            }
        }
    }

    /// <summary>
    /// The loop runs over _base, so _name and the sprite arrays must be at least as long. A
    /// positive entry replays the slide from its start; 0 or a negative entry resets the tween and
    /// hides the slot.
    /// </summary>
    public void Tween_Mound(int[] _base, string[] _name)
    {
        for (int i = 0; i < _base.Length; i++)
        {
            if (_base[i] > 0)
            {
                m_runner_name[i].text = _name[i];
                m_runner_sprite[i].alpha = 1;
                m_tween[i].ResetToBeginning();
                m_tween[i].PlayForward();
            }
            else
            {
                m_tween[i].ResetToBeginning();
                m_runner_sprite[i].alpha = 0;
            }
        }
    }
}
