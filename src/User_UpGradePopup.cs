/*
 * Fills and handles a popup that announces a level or honor grade increase and its reward.
 * InitUpGradeBox covers a level reward and InitHonorUpGradeBox an honor reward. Each sets the
 * title and explanation text, spawns a RewardCard with m_parent and draws the reward on it. Start
 * sets the fixed labels, and YesButton closes the popup by its key. UpInforButton opens the grade
 * reward box in a form chosen by the current view.
 */
using UnityEngine;

public class User_UpGradePopup : MonoBehaviour
{
    public UITexture[] m_CardIconBG;
    public UILabel[] m_CardIconPrice;
    public UISprite[] m_CardIconPriceIcon;
    public UILabel m_TitleName;
    public UILabel m_Gradeexplain;
    public UILabel m_UpLabel;
    public GameObject m_parent;

    private int nKey;
    private int nType;

    void Start()
    {
        CB_Util.GetInstance().LabelManegement(gameObject, ("User_UpGrade_label1"), 1);
        if (m_UpLabel != null)
        {
            m_UpLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("honorgrade_text4");
        }
    }

    public void InitUpGradeBox(int nLevel = 1)
    {
        string nHONOR_TYPE = string.Empty;
        Data_Base.PlayerData.stLEVEL_UP_PRESENT nLevelupInfo = Data_Base.PlayerData.GetInstance().GetLevelUpPresent(nLevel);

        // The grade name is the text at index nLevel under EQUIP_BUY_LIMIT_0, and it is inserted
        // into the explanation.
        nHONOR_TYPE = BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", nLevel);

        m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("User_UpGradePopup_text0");
        m_Gradeexplain.text = BpTextResourceManager.GetInstance().GetStringWithKey("User_UpGradePopup_text1", nHONOR_TYPE);

        GameObject nGradeCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
        // The spawn position is replaced below by local (0, 21, 0), and DrawRewardCard receives
        // m_parent, so the card's final place depends on that call.
        GameObject nCardObj = Instantiate(nGradeCard, m_parent.transform.localPosition, m_parent.transform.rotation);
        nCardObj.GetComponent<RewardCard>().DrawRewardCard(nLevelupInfo._type, nLevelupInfo._index, nLevelupInfo._count, 0, m_parent.gameObject);
        nCardObj.transform.localPosition = new Vector3(0, 21, 0);

        // For type 2 rewards whose index passes either the card or the equipment item check, the
        // card's name label is hidden.
        if (nLevelupInfo._type == 2)
        {
            if (Util.Utility.GetInstance().DB_Use_CardItemCheck(nLevelupInfo._index, false) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(nLevelupInfo._index, false))
            {
                nCardObj.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same steps as InitUpGradeBox, but reads the honor reward table and the honor grade and title
    /// texts.
    /// </summary>
    public void InitHonorUpGradeBox(int nLevel = 1)
    {
        string nHONOR_TYPE = string.Empty;
        Data_Base.PlayerData.stLEVEL_UP_PRESENT nLevelupInfo = Data_Base.PlayerData.GetInstance().GetHonorLevelUpPresent(nLevel);

        nHONOR_TYPE = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1", nLevel);

        m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text5");
        m_Gradeexplain.text = BpTextResourceManager.GetInstance().GetStringWithKey("User_UpGradePopup_text1", nHONOR_TYPE);

        GameObject nGradeCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));

        GameObject nCardObj = Instantiate(nGradeCard, m_parent.transform.localPosition, m_parent.transform.rotation);
        nCardObj.GetComponent<RewardCard>().DrawRewardCard(nLevelupInfo._type, nLevelupInfo._index, nLevelupInfo._count, 0, m_parent.gameObject);
        nCardObj.transform.localPosition = new Vector3(0, 21, 0);
        if (nLevelupInfo._type == 2)
        {
            if (Util.Utility.GetInstance().DB_Use_CardItemCheck(nLevelupInfo._index, false) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(nLevelupInfo._index, false))
            {
                nCardObj.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
            }
        }
    }

    public void YesButton()
    {
        // The popup key is read from this object's name, so the popup must be named with its
        // integer key or int.Parse throws.
        Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
    }

    public void UpInforButton()
    {
        // Lobby, single, home-run and battle views pass true, and the three battle-match views
        // pass false. Any other view opens nothing.
        switch (UIManager.ViewManager.GetInstance().m_eViewMode)
        {
            case UIManager.eMANU.LOBBY:
            case UIManager.eMANU.SINGLE:
            case UIManager.eMANU.HOMERUN:
            case UIManager.eMANU.BATTLE:
                Util.PopupBox.GetInstance().SetUserGradeRewardBox(true);
                break;
            case UIManager.eMANU.HOMERUN_BATTLE:
            case UIManager.eMANU.NEW_HOMERUN_BATTLE:
            case UIManager.eMANU.NEW_SEASON_BATTLE:
                Util.PopupBox.GetInstance().SetUserGradeRewardBox(false);
                break;
        }
    }
}
