/*
 * Runs a battle popup with three content states. Show_PopoupState opens the popup and records the
 * state. It calls Active_StateValue to choose which mark sprite and sub label are visible, then
 * sets the texts and which buttons show; Active_StateValue stores m_markindex and m_subtextindex,
 * which the state code indexes afterwards, so it must run first. Click_BtnYes acts on the recorded
 * state. Hide_PopupProtect plays a close sound unless m_bYesBtn was set by the Yes path, then
 * clears that flag.
 */
using UnityEngine;
using Global;
using Network_Web;

public class Menu_PopupBattle : MonoBehaviour
{
    public UIButton m_btn_price;
    public UIButton m_btn_ok;
    public UIButton m_btn_yes;
    public UIButton m_btn_no;

    public UILabel m_popup_title;
    public UILabel m_popup_subtitle;
    public UILabel[] m_popup_sub;
    public UISprite[] m_popup_mark;

    /// <summary>
    /// Found lazily under m_btn_price on the first state that shows a price, then reused.
    /// </summary>
    UILabel m_popup_price;

    /// <summary>
    /// Set by Show_PopoupState and read by Click_BtnYes to choose the action.
    /// </summary>
    CBPOPUP_STATE m_popupstate;
    int m_markindex;
    int m_subtextindex;

    /// <summary>
    /// Set true in Click_BtnYes so that its Hide_PopupProtect call skips the close sound, since the
    /// Yes path plays its own sound. Hide_PopupProtect resets it.
    /// </summary>
    bool m_bYesBtn = false;

    void Show_PopupProtect()
    {
        gameObject.SetActive(true);
    }


    /// <summary>
    /// Called directly by the Ok and No buttons, which play the close sound, and by the Yes path,
    /// which does not.
    /// </summary>
    public void Hide_PopupProtect()
    {
        if (!m_bYesBtn)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        }
        gameObject.SetActive(false);
        m_bYesBtn = false;
    }


    public void Show_PopoupState(CBPOPUP_STATE _state)
    {
        Show_PopupProtect(); 
        m_popupstate = _state;

        switch (_state)
        {
            case CBPOPUP_STATE.NULL: break;
            case CBPOPUP_STATE.CHANGE_PLAY:
                // Layout 2 selects mark 2 and sub label 1, so the refresh icon and its text go
                // into those.
                Active_StateValue(2);
                m_popup_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_popup0");
                m_popup_mark[m_markindex].spriteName = "battle_room_refresh_btn";
                m_popup_mark[m_markindex].width = 90;
                m_popup_mark[m_markindex].height = 90;
                m_popup_sub[m_subtextindex].text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_popup1");
                m_btn_price.gameObject.SetActive(true);
                m_btn_ok.gameObject.SetActive(false);
                m_btn_yes.gameObject.SetActive(false);
                m_btn_no.gameObject.SetActive(false);
                if (m_popup_price == null)
                {
                    m_popup_price = ObjectTools.findChild<UILabel>(m_btn_price.gameObject, "Price");
                }
                // The price shown is the refresh gold value held in Net_Data.
                m_popup_price.text = Network_Web.Net_Data.GetInstance().m_NetCB_nRefleshGold.ToString();
                break;
            case CBPOPUP_STATE.MAXLEVEL:
                // Layout 0 selects mark 0 and sub label 0; only the Ok button is shown.
                Active_StateValue(0);
                m_popup_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupBattle_text0");
                m_popup_mark[m_markindex].spriteName = "common2_max_level";
                m_popup_mark[m_markindex].MakePixelPerfect();
                m_popup_sub[m_subtextindex].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupBattle_text1");
                m_btn_price.gameObject.SetActive(false);
                m_btn_ok.gameObject.SetActive(true);
                m_btn_yes.gameObject.SetActive(false);
                m_btn_no.gameObject.SetActive(false);
            break;
            case CBPOPUP_STATE.RANDOMITEM: 

                // Layout 1 shows marks 0 and 1. Mark 0 is set directly here while m_markindex (1)
                // gets the second sprite, so both icons appear together.
                Active_StateValue(1);
                m_popup_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupBattle_text2");
                m_popup_mark[0].spriteName = "common2_item_random";
                m_popup_mark[0].width = 90;
                m_popup_mark[0].height = 90;
                m_popup_mark[m_markindex].spriteName = "common2_item_random_mulum";
                m_popup_mark[m_markindex].MakePixelPerfect();
                m_popup_sub[m_subtextindex].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupBattle_text3");
                m_btn_ok.gameObject.SetActive(false);
                m_btn_price.gameObject.SetActive(true);
                m_btn_yes.gameObject.SetActive(false);
                m_btn_no.gameObject.SetActive(false);
                if (m_popup_price == null)
                {
                    m_popup_price = ObjectTools.findChild<UILabel>(m_btn_price.gameObject, "Price");
                }
                // Reads the price of the first entry in Net_Data's random-item list, so that list
                // must be non-empty.
                m_popup_price.text = Net_Data.GetInstance().m_CBRandomItemList[0].itemprice.ToString();
                break;
        }

    }


    /// <summary>
    /// 0 and 1 also reposition mark 0 and sub label 0. Layout 2 does not move anything and keeps
    /// the last positions set. Any other value changes only m_markindex and leaves the subtext
    /// index and visibility unchanged.
    /// </summary>
    void Active_StateValue(int _markindex)
    {
        m_markindex = _markindex;

        if (_markindex == 0)
        {
            m_subtextindex = 0;
            m_popup_mark[0].gameObject.SetActive(true);
            m_popup_mark[1].gameObject.SetActive(false);
            m_popup_mark[2].gameObject.SetActive(false);
            m_popup_sub[0].gameObject.SetActive(true);
            m_popup_sub[1].gameObject.SetActive(false);
            m_popup_subtitle.gameObject.SetActive(false);
            m_popup_mark[0].transform.localPosition = new Vector3(0.0f,34.65f,0.0f);
            m_popup_sub[0].transform.localPosition = new Vector3(0.0f,-61.6f,0.0f);
        }
        else if (_markindex == 1)
        {
            m_subtextindex = 0;
            m_popup_mark[0].gameObject.SetActive(true);
            m_popup_mark[1].gameObject.SetActive(true);
            m_popup_mark[2].gameObject.SetActive(false);
            m_popup_sub[0].gameObject.SetActive(true);
            m_popup_sub[1].gameObject.SetActive(false);
            m_popup_subtitle.gameObject.SetActive(false);
            m_popup_mark[0].transform.localPosition = new Vector3(0.0f,47.91f,0.0f);
            m_popup_sub[0].transform.localPosition = new Vector3(0.0f,-32.6f,0.0f);
        }
        else if (_markindex == 2)
        {
            m_subtextindex = 1;
            m_popup_mark[0].gameObject.SetActive(false);
            m_popup_mark[1].gameObject.SetActive(false);
            m_popup_mark[2].gameObject.SetActive(true);
            m_popup_sub[0].gameObject.SetActive(false);
            m_popup_sub[1].gameObject.SetActive(true);
            m_popup_subtitle.gameObject.SetActive(false);
        }

    }




    public void Click_BtnOk()
    {
        Hide_PopupProtect();
    }

    /// <summary>
    /// The flag is set before any hide, so the close sound from Hide_PopupProtect is suppressed.
    /// CHANGE_PLAY then refreshes the opponent through Menu_Battle and records achievement
    /// progress, and RANDOMITEM sends the random-item save request after hiding.
    /// </summary>
    public void Click_BtnYes()
    {
        m_bYesBtn = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        switch (m_popupstate)
        {
            case CBPOPUP_STATE.NULL: break;
            case CBPOPUP_STATE.CHANGE_PLAY:
                Hide_PopupProtect();
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
                Menu_Battle.GetInstance().CallBack_RefreshGetPlayer(true);
                AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_SWITCH_BATTLE_OPPONENT, 1, 0);
                break;
            case CBPOPUP_STATE.MAXLEVEL:
                Hide_PopupProtect();
                break;
            case CBPOPUP_STATE.RANDOMITEM:
                Hide_PopupProtect();
                Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_RANDOMITEMSAVE);
                break;
        }

    }


    public void Click_BtnNo()
    {
        Hide_PopupProtect();
    }


}
