/*
 * Shows a notice popup whose text and confirm action depend on an integer type, and sends the
 * player to the matching screen or action. Typeindex must run first: it stores the type, fills
 * both labels and updates shared player and network data. CallBackGo later reads that stored type
 * to pick where to go, then hides the popup. Start attaches a cheer model once and plays a sound,
 * and OnDisable clears the shared tutorial-box flag on every hide. Mission, Mail and Event are
 * separate button handlers that switch views directly.
 */
using UnityEngine;
using Network_Web;
using Data_Base;
using UIManager;
using GameManager;
using Util;

public class TutorialNoticePopup : MonoBehaviour {
	public UILabel m_Noticelabel;
    public UILabel m_NextText;
    /// <summary>
    /// Written by Typeindex and read by CallBackGo; if Typeindex never ran it stays 0, so confirm
    /// takes the mission branch.
    /// </summary>
    int m_nType;


    void Start () 
	{
		// Looks for an already attached model by its instance name, so a repeated Start does not
		// add a second copy.
		GameObject cheerModel = ObjectTools.findChild(gameObject, "menu_cheer(Clone)", true);
		if(cheerModel == null)	{
			// Unity names instances with a "(Clone)" suffix, which is what the lookup above
			// matches on later calls.
			cheerModel = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_cheer/cheer_new"));
			cheerModel.transform.parent = gameObject.transform;
			cheerModel.transform.localPosition = new Vector3(-220, -367, -100);	
			cheerModel.transform.localScale = new Vector3(130, 130, 130);	
			cheerModel.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));	
		}

	    gameObject.SetActive(true);

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
    }

    void OnDisable()
    {
        // Runs on every hide, including the SetActive(false) at the end of CallBackGo and Mission.
        Net_Data.GetInstance().m_bTutorialBox = false;
    }

    public void Typeindex(int Type){
        m_nType = Type; 
        // Default button text, which types 3 to 6 overwrite below.
        m_NextText.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text0");//확인
        if (Type == 0)
        {
            // The notice label is filled only when the manager allows the notice and has a current
            // achievement; otherwise it keeps whatever text it had.
            bool bAch = AchieveManager.instance.View_AchieveNotice();
            if (bAch)
            {
                AchieveInfo stAchieve = AchieveManager.instance.GetCurrentAchieve();
                if (stAchieve != null)
                {
                    m_Noticelabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TutorialNoticePopup_text0", stAchieve.title);
                }
            }

            // Reset for type 0 even when no achievement text was shown.
            Net_Data.GetInstance().m_nAchieveListNextSequence = 0;
        }
        else if (Type == 1) 
        {
           
        }
        else if (Type == 2) 
        {
            
        }
        else if (Type == 3)///도감 모으기 이벤트_진행결과 있을때-------------------------------------
        {
            // Records the shown event book before display; the same value indexes
            // m_stEventBookList, so it must be a valid key there. CallBackGo later sets it to -1.
            PlayerData.GetInstance().m_nPopupEventBookList.Add(PlayerData.GetInstance().m_nPopupEventBook);

            m_Noticelabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TutorialNoticePopup_text3", Net_Data.GetInstance().m_stEventBookList[PlayerData.GetInstance().m_nPopupEventBook].desc);

            m_NextText.text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_label120");//다 시
        }
        else if (Type == 4)
        {
            m_Noticelabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TutorialNoticePopup_text4");
            m_NextText.text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_label120");//다 시
        }

        else if (Type == 5)//덱셋팅 1번
        {
            // Marks deck slot 0's popup as seen both in memory and in PlayerPrefs so it persists;
            // type 6 does the same for slot 1.
            PlayerData.GetInstance().m_nPopupSetDeckList[0] = true;
            PlayerPrefs.SetInt("SatDeckPopup_00", 1);

            m_Noticelabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TutorialNoticePopup_text5", PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name);
            m_NextText.text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_label120");//다 시
        }
        else if (Type == 6)//덱셋팅 2번
        {
            PlayerData.GetInstance().m_nPopupSetDeckList[1] = true;
            PlayerPrefs.SetInt("SatDeckPopup_01", 1);

            m_Noticelabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TutorialNoticePopup_text6", PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name);
            m_NextText.text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_label120");//다 시
        }
    }

	//-------------------------------------------------------------------------------------------------------
    //공통
    public void CallBackGo() {
        // Reset on every confirm, whatever the type.
        Net_Data.GetInstance().nGuerrillaCheck = -1;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);

        if(m_nType == 0)
        {
			// Removes the ranking page's parent object, if one exists, before the switch to the
			// mission view.
			if(RankingPage.GetInstance()!=null)	
				Destroy(RankingPage.GetInstance().transform.parent.gameObject);
			
            //미션으로 
            Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
            Indicator.GetInstance().setMainVisible(true);
            Net_Data.GetInstance().m_nAchieveListNextSequence = 0;
            Net_Data.GetInstance().achieveListSubPage = 0;
            Net_Data.GetInstance().missionForceChallenge = true;
            ViewManager.GetInstance().ChangeView(eMANU.MiSSION);
        }
        else if (m_nType == 3)
        {
            Indicator.GetInstance().setMainVisible(true);
            // Same sequence and subpage values that Event() sets, followed by a web request for
            // the book reward list.
            Net_Data.GetInstance().m_nAchieveListNextSequence = 1;
            Net_Data.GetInstance().achieveListSubPage = 3;
            PlayerData.GetInstance().m_nPopupEventBook = -1;
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST);
        }
        else if (m_nType == 4)
        {
            Menu_Battle.GetInstance().m_vs_panel.Show_TrioPopup();
        }
        else if (m_nType == 5)//덱셋팅 1번
        {
            // Types 5 and 6 open the same deck popup and differ only in the bool argument.
            PopupBox.GetInstance().SetSetDeckPopupBox(PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck(), false, null);
        }
        else if (m_nType == 6)//덱셋팅 2번
        {
            PopupBox.GetInstance().SetSetDeckPopupBox(PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck(), true, null);
        }
        
        // Every type ends here, which also fires OnDisable.
        gameObject.SetActive(false);
        
    }
    public void Mission()
    {
        // Unlike Mail and Event, Mission also hides the popup after switching views.
        Net_Data.GetInstance().achieveListSubPage = 1;
        ViewManager.GetInstance().ChangeView(eMANU.MiSSION);
        gameObject.SetActive(false);
    }

    public void Mail()
    {
        ViewManager.GetInstance().ChangeView(eMANU.MAIL);
    }

    public void Event()
    {
        Net_Data.GetInstance().m_nAchieveListNextSequence = 1;
        Net_Data.GetInstance().achieveListSubPage = 3;
        ViewManager.GetInstance().ChangeView(eMANU.MiSSION);
    }
}
