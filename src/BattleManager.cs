/*
 * Drives the battle screen's page flow by switching GameObjects on and off. Three flags record
 * which page is open: the info page, the rank-check page with its friend, all and record tabs, or
 * the option page. Next moves from the info page to the option page, and the rank button opens the
 * rank-check page. Prev leaves for the lobby from the info page, or else closes whichever other
 * page is open and restores the info page. Tab handlers swap sprite names so the chosen tab uses
 * "common_tab_btn_2" and the others "common_tab_btn_1".
 */
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;

public class BattleManager : MonoBehaviour
{
    public GameObject m_BattleOption;
    private bool m_bBattleOption;
    public GameObject m_NextButton;
    public GameObject m_PrevButton;
    public GameObject m_BattleInfoPage;
    public UILabel m_MyBattleGoldPoint;
    public UILabel m_MyLeatherPoint;
    public UILabel m_MyAllRank;
    public UILabel m_MyFriendRank;
    private bool m_bBattleInfoPage;
    public GameObject m_AllRankCheckPage;
    public GameObject m_FriendRankPage;
    public GameObject m_AllRankPage;
    public GameObject m_BattleRecordPage;
    public UISprite m_FriendButton;
    public UISprite m_AllButton;
    public UISprite m_BattleButton;
    public UIScrollBar[] m_RankScrollBar;
    private bool m_bAllRankCheckPage;

    /// <summary>
    /// Starts on the info page, so the first Prev press goes to the lobby until another page has
    /// been opened.
    /// </summary>
    private void Start()
    {
        m_bBattleInfoPage = true;
        m_bAllRankCheckPage = false;
        m_bBattleOption = false;
    }

    /// <summary>
    /// Checks the flags in a fixed order. Each branch clears its own flag before restoring the info
    /// page, because restoring sets only the info flag.
    /// </summary>
    public void CallBackPrevBtn()
    {
        if (m_bBattleInfoPage)
        {
            ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
        }
        else if (m_bAllRankCheckPage)
        {
            m_bAllRankCheckPage = false;
            m_AllRankCheckPage.SetActive(m_bAllRankCheckPage);
            this.InitBattleInfoPage();
        }
        else if (m_bBattleOption)
        {
            m_bBattleOption = false;
            m_BattleOption.SetActive(m_bBattleOption);
            this.InitBattleInfoPage();
        }
    }

    /// <summary>
    /// Acts only from the info page; from any other page the press does nothing.
    /// </summary>
    public void CallBackNextBtn()
    {
        if (m_bBattleInfoPage)
        {
            m_bBattleInfoPage = false;
            m_BattleInfoPage.SetActive(m_bBattleInfoPage);
            this.InitBattleOptionPage();
        }
    }

    /// <summary>
    /// Shows the info page again together with its Next button, which the rank-check page hides.
    /// </summary>
    public void InitBattleInfoPage()
    {
        m_bBattleInfoPage = true;
        m_BattleInfoPage.SetActive(m_BattleInfoPage);
        m_NextButton.SetActive(true);
    }

    public void CallBackExChange()
    {
    }

    /// <summary>
    /// Leaves the info page for the rank-check page, which opens on the friend tab.
    /// </summary>
    public void CallBackAllRankPage()
    {
        m_bBattleInfoPage = false;
        m_BattleInfoPage.SetActive(m_bBattleInfoPage);
        this.InitAllRankPage();
    }

    private void InitAllRankPage()
    {
        m_bAllRankCheckPage = true;
        m_AllRankCheckPage.SetActive(m_bAllRankCheckPage);
        m_FriendButton.spriteName = "common_tab_btn_2";
        m_AllButton.spriteName = "common_tab_btn_1";
        m_BattleButton.spriteName = "common_tab_btn_1";
        m_FriendRankPage.SetActive(m_bAllRankCheckPage);
        m_AllRankPage.SetActive(false);
        m_BattleRecordPage.SetActive(false);
        m_NextButton.SetActive(false);
        // Resets the first three rank scroll bars to a bar size of 0.3, scrolled to the start, so
        // m_RankScrollBar must hold at least three entries.
        for (int i = 0; i < 3; i++)
        {
            m_RankScrollBar[i].barSize = 0.3f;
            m_RankScrollBar[i].value = 0f;
        }
    }

    public void CallBackFriendRank()
    {
        m_FriendButton.spriteName = "common_tab_btn_2";
        m_AllButton.spriteName = "common_tab_btn_1";
        m_BattleButton.spriteName = "common_tab_btn_1";
        m_FriendRankPage.SetActive(true);
        m_AllRankPage.SetActive(false);
        m_BattleRecordPage.SetActive(false);
    }

    public void CallBackAllRank()
    {
        m_FriendButton.spriteName = "common_tab_btn_1";
        m_AllButton.spriteName = "common_tab_btn_2";
        m_BattleButton.spriteName = "common_tab_btn_1";
        m_FriendRankPage.SetActive(false);
        m_AllRankPage.SetActive(true);
        m_BattleRecordPage.SetActive(false);
    }

    public void CallBackBattleRecord()
    {
        m_FriendButton.spriteName = "common_tab_btn_1";
        m_AllButton.spriteName = "common_tab_btn_1";
        m_BattleButton.spriteName = "common_tab_btn_2";
        m_FriendRankPage.SetActive(false);
        m_AllRankPage.SetActive(false);
        m_BattleRecordPage.SetActive(true);
    }

    public void CallBackMail()
    {
    }

    public void CallBackMyRank()
    {
    }

    public void CallBackTopRank()
    {
    }

    public void InitBattleOptionPage()
    {
        m_bBattleOption = true;
        m_BattleOption.SetActive(m_bBattleOption);
    }

    public void CallBackStatingChangeBtn()
    {
    }

    public void CallBackHillingBtn()
    {
    }

    public void CallBackBoosterBtn()
    {
    }

    public void CallBackItemWearBtn()
    {
    }

    public void CallBackLevelUpBtn()
    {
    }

    public void CallBackRefresh()
    {
    }
}
