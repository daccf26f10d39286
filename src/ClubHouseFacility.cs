/*
 * Runs the facility page and its expansion popup. Start caches the player's club, registers
 * Delegate_Reflash as the club's refresh callback and fills the point label; an item opens the
 * popup through SetExPopupOnOff, CallBack_ExCall sends the level-up request for the stored item,
 * and Delegate_Reflash redraws the popup text, closes it, refreshes points and restarts every
 * child item.
 */
using UnityEngine;
using Data_Base;
using Network_Web;
using Util;

public class ClubHouseFacility : MonoBehaviour
{
    public UILabel m_FacilityInfo;
    public UILabel m_PointLabel;

    ClubInfo m_MyClubInfo;

    public GameObject m_objExPopup;

    public UILabel m_ExTitleLabel;
    public UILabel m_ExLeftTitle;
    public UILabel m_ExLeftDesc;
    public UILabel m_ExRightTitle;
    public UILabel m_ExRightDesc;
    public UILabel m_ExDanger;
    public UILabel m_ExBtnLabel;
    public UILabel m_ExBtnCoinLabel;

    int m_nExIndex = -1;

	void Start()
    {
        m_MyClubInfo = PlayerData.GetInstance().getClubManager().getMyClub();
        m_MyClubInfo.SetDelegate_Reflash(Delegate_Reflash);

        Init_Text();
        SetExPopupOnOff(false);
	}
	
	void Update()
	{
	}

    void Init_Text()
    {        
        m_FacilityInfo.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text3");

        Reflash_ClubPoint();
    }

    void Init_ExText(int nIndex)
    {
        switch (nIndex)
        {
            // Only item 0, the club house, has popup text; other indices leave the labels
            // unchanged.
            case 0:
                Init_ExClubHouseText();
                break;
        }
    }

    void Init_ExClubHouseText()
    {
        int level = m_MyClubInfo.clubHouseLv;

        m_ExTitleLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text4");
        m_ExLeftTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text0", level);
        // With level L the popup compares data row L - 1 (current) with row L (next) and takes the
        // price from row L of the level-up table; level 2 reads rows 1 and 2. L must be at least 1
        // and below the data count.
        m_ExLeftDesc.text = Database.GetInstance().clubHouseLevelUpData[level - 1].desc;
        m_ExRightTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text0", level + 1);
        m_ExRightDesc.text = Database.GetInstance().clubHouseLevelUpData[level].desc;
        m_ExDanger.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text8");
        m_ExBtnLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text9");
        m_ExBtnCoinLabel.text = Database.GetInstance().clubHouseLevelUpTable[level].price.ToString();
    }

    public void Reflash_ClubPoint()
    {
        string strClubPoint = Utility.ChangeStringCommaFormat(m_MyClubInfo.money.ToString());
        m_PointLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text2") + " : " + strClubPoint;
    }

    public void SetExPopupOnOff(bool bOn, int nIndex = -1)
    {
        // Acts only on a real state change; opening stores the item index and fills the texts,
        // closing keeps the last index for the refresh callback.
        if (m_objExPopup.activeSelf != bOn)
        {
            m_objExPopup.SetActive(bOn);

            if (bOn == true)
            {
                m_nExIndex = nIndex;
                Init_ExText(nIndex);
            }
        }
    }

    public void CallBack_ExCall()
    {
        // Facility types in the request are 1-based, so item 0 is sent as 1.
        Net_Data.GetInstance().nReqFacilityType = m_nExIndex + 1;

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_FACILITYLEVELUP);
    }

    public void CallBack_Cancel()
    {
        if (m_objExPopup.activeSelf != false)
        {
            m_objExPopup.SetActive(false);
        }
    }

    public void CallBack_HelpPopup()
    {
        PopupBox.GetInstance().OpenClubLevelUpInfo(2);
    }

    public void Delegate_Reflash()
    {
        Init_ExText(m_nExIndex);
        SetExPopupOnOff(false);
        Reflash_ClubPoint();
        foreach (ClubHouseFacility_Item item in GetComponentsInChildren<ClubHouseFacility_Item>())
            item.Start();
    }
}
