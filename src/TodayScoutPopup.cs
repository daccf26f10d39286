/*
 * Fills and runs the popup for today's scout offer from Net_Data.m_stTodayPlayerInfo. Start draws
 * a batter, pitcher or staff card from nType and nIdx, then sets the price, the yes button and the
 * remaining time. Update refreshes the time text once per second, shows a closing notice when the
 * time reaches zero, and closes the popup when bNetCheck is set. Each close or buy path deletes
 * the popup from PopupBox by parsing this GameObject's name as its id.
 */
using UnityEngine;
using Network_Web;
using Data_Base;
using Util;

public class TodayScoutPopup : MonoBehaviour
{
    public GameObject m_Card_BG;
    public UISprite m_Card_Wear;
    public UISprite m_Card_Inbox;
    public UILabel[] m_Card_Info;
    public UILabel[] m_Card_StateName;
    public UILabel[] m_Card_State;
    public UILabel  m_Card_Desc;
    public UILabel  m_PopupDesc;

    public UILabel  m_TimeLimit;
    public UILabel  m_Gold;
    public UISprite m_GoldIcon;

    public UILabel m_PlayerEnchant;

    public GameObject[] m_YesBtnType;
    public GameObject   m_TodayScout;
    /// <summary>
    /// Real-time seconds since the last countdown refresh in Update.
    /// </summary>
    float m_fNextTime;
    int m_Hour;
    int m_Minutes;
    int m_Seconds;

	void Start ()
    {
        CB_Util.GetInstance().LabelManegement(gameObject, "TodayPlayerPopup_label0", 5);

        int nType = Net_Data.GetInstance().m_stTodayPlayerInfo.nType;
        int nIdx = Net_Data.GetInstance().m_stTodayPlayerInfo.nIdx;
        int nPrice = Net_Data.GetInstance().m_stTodayPlayerInfo.nPrice;
        int nPriceType = Net_Data.GetInstance().m_stTodayPlayerInfo.nPriceType;

        // Cleared on open, so only a value set later closes the popup in Update.
        Net_Data.GetInstance().bNetCheck = false;

        BpTextResourceManager textResource = BpTextResourceManager.GetInstance();

        // nType 0 is a batter, 1 is a pitcher, and any other value is treated as a staff member.
        if (nType == 0)
        {
            BatterInfo Batter = PlayerData.GetInstance().GetBatterByIndex(nIdx);

            DrawPlayerCard.GetInstance().DrawBatterCard(Batter, m_Card_BG.transform);

            // year % 100 with D2 keeps two digits: 1995 gives "95" and 2005 gives "05".
            m_Card_Info[0].text = string.Format("{0:D2} {1}", (Batter.year % 100), Batter.player.name);
            // position1 and hand1 are 1-based, so 1 is subtracted to index the 0-based text lists.
            m_Card_Info[1].text = textResource.GetStringIndexWithKey("PLAYER_POSITION_0", Batter.position1 - 1);
            m_Card_Info[2].text = textResource.GetStringIndexWithKey("POSITION_RIGHT_BATTER", Batter.hand1 - 1);

            m_Card_Wear.spriteName = string.Format("in_game_weather_{0}", Batter.weather - 1);

            Card_Utill.GetInstance().Get_Stete_Color(m_Card_State, m_Card_StateName, Batter);

            m_Card_Inbox.spriteName = string.Format("team_create_player_info_{0}", Batter.grade);

            string strHand = string.Format("{0}{1}", 
                textResource.GetStringIndexWithKey("POSITION_RIGHT_BATTER", Batter.hand1 - 1),
                textResource.GetStringIndexWithKey("POSITION_RIGHT_BATTER", Batter.hand2 - 1));

            m_Card_Desc.text = string.Format(textResource.GetStringWithKey("DAILY_SCOUT_DESC_BATTER_1"),
               Batter.year % 100,
               textResource.GetStringIndexWithKey("TEAM_SAMSUNG", Database.GetInstance().GetTeamIndexDBToClient(Batter.team)),
               strHand,
               textResource.GetStringIndexWithKey("PLAYER_POSITION_0", Batter.position1 - 1));

            m_PlayerEnchant.text = string.Format(textResource.GetStringWithKey("TeamManagerment_text45"), textResource.GetStringIndexWithKey("PLAYER_ENCHANT_0",(int)Batter.enchant),
                Card_Utill.GetInstance().SetNextGrade(Batter.maxGrade, Batter.grade));
        }
        else if (nType == 1)
        {
            PitcherInfo Pitcher = PlayerData.GetInstance().GetPitcherByIndex(nIdx);

            DrawPlayerCard.GetInstance().DrawPitcherCard(Pitcher, m_Card_BG.transform);

            m_Card_Info[0].text = string.Format("{0:D2} {1}", (Pitcher.year % 100), Pitcher.player.name);
            m_Card_Info[1].text = textResource.GetStringIndexWithKey("PLAYER_POSITION_0", Pitcher.position1 - 1);
            m_Card_Info[2].text = textResource.GetStringIndexWithKey("POSITION_RIGHT_BATTER", Pitcher.hand1 - 1);

            m_Card_Wear.spriteName = string.Format("in_game_weather_{0}", Pitcher.weather - 1);
            Card_Utill.GetInstance().Get_Stete_Color(m_Card_State, m_Card_StateName, null, Pitcher);
            m_Card_Inbox.spriteName = string.Format("team_create_player_info_{0}", Pitcher.grade);

            string strHand = string.Format("{0}{1}",
                textResource.GetStringIndexWithKey("POSITION_RIGHT_BATTER", Pitcher.hand1 - 1),
                textResource.GetStringIndexWithKey("POSITION_RIGHT_BATTER", Pitcher.hand2 - 1));

            m_Card_Desc.text = string.Format(textResource.GetStringWithKey("DAILY_SCOUT_DESC_PITCHER_1"),
               Pitcher.year % 100,
               textResource.GetStringIndexWithKey("TEAM_SAMSUNG", Database.GetInstance().GetTeamIndexDBToClient(Pitcher.team)),
               strHand,
               textResource.GetStringIndexWithKey("PLAYER_POSITION_0", Pitcher.position1 - 1));

            m_PlayerEnchant.text = string.Format(textResource.GetStringWithKey("TeamManagerment_text45"), textResource.GetStringIndexWithKey("PLAYER_ENCHANT_0", (int)Pitcher.enchant),
                Card_Utill.GetInstance().SetNextGrade(Pitcher.maxGrade, Pitcher.grade));
        }
        else
        {
            StaffInfo Staff = PlayerData.GetInstance().GetStaffByIndex(nIdx);

            DrawPlayerCard.GetInstance().DrawCoachCard(Staff, m_Card_BG.transform);

            m_Card_Info[0].text = string.Format("{0:D2} {1}", (Staff.year % 100), Staff.player.name);
            // Staff position is shifted down by 13 to index the staff position strings. Staff have
            // no hand, weather or enchant, so those fields are cleared.
            m_Card_Info[1].text = textResource.GetStringIndexWithKey("STAFF_POS_M", Staff.position - 13);
            m_Card_Info[2].text = string.Empty;

            m_Card_Wear.spriteName = string.Empty;
            m_Card_Inbox.spriteName = string.Format("team_create_player_info_{0}", Staff.grade);

            m_PlayerEnchant.text = string.Empty;

            m_Card_StateName[0].text = textResource.GetStringWithKey("TeamManagerment_text51");
            m_Card_StateName[1].text = textResource.GetStringWithKey("TeamManagerment_text52");
            m_Card_StateName[2].text = textResource.GetStringWithKey("TeamManagerment_text53");
            // The first three state rows get fixed staff labels and values. Rows from index 3 up
            // to m_Card_State.Length are blanked, so m_Card_StateName must be at least that long.
            m_Card_State[0].text = m_Card_State[1].text = m_Card_State[2].text = textResource.GetStringWithKey("PLAYER_ENCHANT_0");
            for (int ii = 3; ii < m_Card_State.Length; ii++)
            {
                m_Card_StateName[ii].text = string.Empty;
                m_Card_State[ii].text = string.Empty;
            }
        }

        m_Gold.text = string.Format("{0}", nPrice);
        m_GoldIcon.spriteName = CB_Util.GetInstance().Get_PriceType(nPriceType);

        // When m_nTodayScout is 0 the first yes button shows. Otherwise the second button and the
        // m_TodayScout object show.
        if (Net_Data.GetInstance().m_nTodayScout == 0)
        {
            m_YesBtnType[0].SetActive(true);
            m_YesBtnType[1].SetActive(false);
        }
        else
        {
            m_YesBtnType[0].SetActive(false);
            m_YesBtnType[1].SetActive(true);

            m_TodayScout.SetActive(true);
        }

        // nTime is in seconds. For example 3725 gives 1 hour, 62 % 60 = 2 minutes and 5 seconds,
        // shown as "01 : 02 : 05".
        m_Hour = (int)Net_Data.GetInstance().m_stTodayPlayerInfo.nTime / 3600;
        m_Minutes = (int)(Net_Data.GetInstance().m_stTodayPlayerInfo.nTime / 60.0f) % 60;
        m_Seconds = (int)Net_Data.GetInstance().m_stTodayPlayerInfo.nTime % 60;

        m_TimeLimit.text = string.Format("{0:00} : {1:00} : {2:00}", m_Hour, m_Minutes, m_Seconds);

        Indicator.GetInstance().setMainVisible(false);
	}

    void Update()
    {
        // RealTime.deltaTime keeps the countdown refreshing even when the game's time scale
        // changes. The counter is reset to 0 rather than reduced by 1, so any fraction past one
        // second is dropped.
        m_fNextTime += RealTime.deltaTime;
        if(m_fNextTime >= 1.0f)
        {
            m_fNextTime = 0.0f;

            // Update only reads nTime and never decreases it. At zero or below it is clamped to 0
            // and the expiry notice is shown, and its close callback deletes this popup.
            if (Net_Data.GetInstance().m_stTodayPlayerInfo.nTime <= 0.0f)
            {
                Net_Data.GetInstance().m_stTodayPlayerInfo.nTime = 0.0f;

                PopupBox.GetInstance().SetPopupBox_TypeA(
                    BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                    BpTextResourceManager.GetInstance().GetStringWithKey("TodayScoutPopup_text0-1"),
                    "common2_icon_nono",
                    string.Empty, TimeLimitCloseEvent);
            }

            m_Hour = (int)Net_Data.GetInstance().m_stTodayPlayerInfo.nTime / 3600;
            m_Minutes = (int)(Net_Data.GetInstance().m_stTodayPlayerInfo.nTime / 60.0f) % 60;
            m_Seconds = (int)Net_Data.GetInstance().m_stTodayPlayerInfo.nTime % 60;

            m_TimeLimit.text = string.Format("{0:00} : {1:00} : {2:00}", m_Hour, m_Minutes, m_Seconds);
        }

        // Closes the popup once a network result sets bNetCheck, and clears the flag so it fires
        // only once.
        if (Net_Data.GetInstance().bNetCheck)
        {
            Net_Data.GetInstance().bNetCheck = false;
            CloseBtn();
        }
    }

    public void PlayerScoutBtn()
    {
        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER);
        // The popup's GameObject name must be a number, which is the id PopupBox deletes.
        PopupBox.GetInstance().DeletePopup(int.Parse(name));
    }

    public void PlayerScoutEvent(int value)
    {
        // Popup callback: 0 means the user declined, so nothing is sent and the popup stays open.
        if (value == 0)
            return;

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER);
        PopupBox.GetInstance().DeletePopup(int.Parse(name));
    }

    public void CloseBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        PopupBox.GetInstance().DeletePopup(int.Parse(name));
        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
    }

    /// <summary>
    /// The answer value is ignored, and the popup is always deleted.
    /// </summary>
    public void TimeLimitCloseEvent(int value)
    {
        PopupBox.GetInstance().DeletePopup(int.Parse(name));
    }
}
