/*
 * Shows one server event popup and handles its buttons. Init_EventType keeps the event record,
 * turns on the button set and layout picked by its buttonType, loads the background named by its
 * resources number and fills the localized labels. Each button handler closes the popup, updates
 * the shop start slots on MenuDirector and calls Set_Checking. Set_Checking saves the 'don't show
 * today' choice toggled by TodayOpenCheck_Button into Net_Data's event list and PlayerPrefs.
 * Type_01_YesButton also sends the player to the shop tab named by the event.
 */
using UnityEngine;

using Network_Web;
using UIManager;

public class EventPopup : MonoBehaviour {
    public UITexture[] m_BackGround;
    public GameObject[] m_Type;
    public GameObject[] m_ButtonType;
    public GameObject[] m_CheckButton;

    Net_Data.stEVENT_DATA m_struct;
    /// <summary>
    /// 1 while the 'don't show today' check is on, else 0; it starts at 0 and is the value
    /// Set_Checking saves.
    /// </summary>
    int callEventWindowType;
    int nIndex;
    int nResources;
    int nButtonType;
    public void Init_EventType(Net_Data.stEVENT_DATA _struct, bool show_today_stop = true)
    {
        Sound_Control.GetInstance().Play_Cheer(2608);

        m_struct = _struct;
        nIndex = _struct.index;
        nResources = m_struct.resources;
        nButtonType = m_struct.buttonType;
        // buttonType indexes m_ButtonType and later m_CheckButton, so it must be below both array
        // lengths.
        m_ButtonType[nButtonType].SetActive(true);

        string[] string_array = { "Mix_formula_label0", "GiftEffectPopup_label2", "GiftEffectPopup_label2", "GiftEffectPopup_label2" };
        UILabel pText;
        for (int i = 0; i < 4; ++i)
        {
            // The labels NoButtonLabel0 to NoButtonLabel3 are optional; missing ones are skipped.
            pText = ObjectTools.findChild<UILabel>(gameObject, "NoButtonLabel" + i);
            if (pText != null)
            {
                pText.text = BpTextResourceManager.GetInstance().GetStringWithKey(string_array[i]);
            }
        }
        // buttonType 0 or 1 uses layout and background 0, and 2 or more use layout 1; both load
        // the same path, e.g. resources 3 gives m_image/T_Eventpopup01_3.
        if (nButtonType < 2)
        {
            m_Type[0].SetActive(true);
            m_BackGround[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/T_Eventpopup01_{0}", nResources));

        }
        else
        {
            m_Type[1].SetActive(true);
            m_BackGround[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/T_Eventpopup01_{0}", nResources));
        }
        // Hides the parent of every check button, removing the 'don't show today' option.
        if (!show_today_stop)
        {
            for (int i = 0; i < m_CheckButton.Length; ++i)
            {
                m_CheckButton[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }
    void Type_00_YesButton()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);


        //해당 팝업윈도우 파괴
        int nValue = int.Parse(gameObject.name);
        Util.PopupBox.GetInstance().DeletePopup(nValue);
        Director.MenuDirector.GetInstance().m_nShopStart[2] = -1;

        //오늘 하루 열지 않기 체크
        Set_Checking();

    }
    void Type_01_YesButton()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        //해당 팝업윈도우 파괴
        Util.PopupBox.GetInstance().DeletePopupAll();
        GameObject _guerrilla = GameObject.Find("GuerrillaPopup");
        if (_guerrilla != null)
        {
            DestroyImmediate(_guerrilla);
        }
        
        //오늘 하루 열지 않기 체크
        Set_Checking();
        Direct();

    }
    void Direct()
    {
        Director.MenuDirector.GetInstance().m_nShopStart[2] = -1;
        // Inside the shop the page is redirected in place; elsewhere the view switches to the
        // shop. Both paths first store directType in slot 1 and buyTab in slot 2.
        if (ViewManager.GetInstance().m_eViewMode == eMANU.SHOP)
        {
            Director.MenuDirector.GetInstance().m_nShopStart[1] = m_struct.directType;
            Director.MenuDirector.GetInstance().m_nShopStart[2] = m_struct.buyTab;
            NewShopPage.GetInstance().DirectPage();
        }
        else
        {

            Director.MenuDirector.GetInstance().m_nShopStart[1] = m_struct.directType;
            Director.MenuDirector.GetInstance().m_nShopStart[2] = m_struct.buyTab;
            ViewManager.GetInstance().ChangeView(eMANU.SHOP);
        }
    }
    void Type_01_NoButton()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

        //해당 팝업윈도우 파괴
        int nValue = int.Parse(gameObject.name);
        Util.PopupBox.GetInstance().DeletePopup(nValue);
        Director.MenuDirector.GetInstance().m_nShopStart[2] = -1;
        MainLobbyPage pPage = MainLobbyPage.GetInstance();
        if (pPage != null)
        {
            pPage.SetPopupStatus(60);
        }
        
        //오늘 하루 열지 않기 체크
        Set_Checking();

    }

    void TodayOpenCheck_Button()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF23);

        // Flips the check mark of the current button set and records the new state in
        // callEventWindowType.
        if (m_CheckButton[nButtonType].activeSelf)
        {
            callEventWindowType = 0;
            m_CheckButton[nButtonType].SetActive(false);
        }
        else
        {

            callEventWindowType = 1;
            m_CheckButton[nButtonType].SetActive(true);
        }

    }
    void Set_Checking()
    {
        for(int j=0;j<Network_Web.Net_Data.GetInstance().m_stEventPopup.Count;j++)
        {
            if(Network_Web.Net_Data.GetInstance().m_stEventPopup[j].index==nIndex)
            {
                // Saves only while the event time still exceeds the whole seconds since startup,
                // e.g. time 600 after 450 s gives 150 and saves; after 600 s nothing is stored.
                if (Network_Web.Net_Data.GetInstance().m_stEventPopup[j].time - (int)Time.realtimeSinceStartup > 0)
                {
                    
                    Network_Web.Net_Data.stEVENT_DATA _struct = new Network_Web.Net_Data.stEVENT_DATA();
                    _struct.Clear();
                    _struct = Network_Web.Net_Data.GetInstance().m_stEventPopup[j];


                    _struct.bClose = callEventWindowType == 1 ? true : false;
                    // The edited record is written back at index j so the list holds the new
                    // bClose.
                    Network_Web.Net_Data.GetInstance().m_stEventPopup[j] = _struct;
                    
                    // Per-event key, e.g. EventPopup_Index_7, holding 1 for 'don't show today' or
                    // 0.
                    PlayerPrefs.SetInt(string.Format("EventPopup_Index_{0}", nIndex), callEventWindowType);
                }
            }
        }
    }
}
