/*
 * Draws one facility card on the facility page. Start picks the mode from which child group is
 * active: an active card shows a master view for the club boss and a member view for others, and
 * an inactive card shows only its inactive title. The owning ClubHouseFacility calls Start again
 * after a level change, and the expand button opens that page's popup for this card's index.
 */
using UnityEngine;
using Data_Base;
using Util;

public class ClubHouseFacility_Item : MonoBehaviour
{
    public int m_nItemIndex;

    public GameObject m_objActive;
    public GameObject m_objInActive;

    public UILabel m_LabelTitle;
    public UILabel m_LabelEffTitle;
    public UILabel m_LabelEffDesc;
    public UILabel m_LabelExtend;
    public UILabel m_LabelInActTitle;

    public UITexture m_ItemTexture;

    public GameObject m_objMaxSprite;

    public GameObject m_objMasterBtn;
    public UILabel m_LabelCoinValue;

    public GameObject m_objMemberBtn;
    public UILabel m_LabelUserRequest;

    public ClubHouseFacility m_Facility;

    ClubInfo m_MyClubInfo;

    /// <summary>
    /// Public so the facility page can rerun it; the club is read again each time so the card
    /// reflects the current level.
    /// </summary>
    public void Start()
    {
        m_MyClubInfo = PlayerData.GetInstance().getClubManager().getMyClub();

        if (m_objActive.activeSelf == true)
        {
            if (m_MyClubInfo.bBoss != false)
            {
                Init_Master();
            }
            else
            {
                Init_Member();
            }
        }
        else if (m_objInActive.activeSelf == true)
        {
            Init_InActive();
        }
    }

    void Update()
    {
    }

    void Init_Master()
    {
        int level = 0;
        int max = 0;
        int price = 0;
        string desc = string.Empty;

        // Only index 0 has level data; for 1 and 2 level and max stay 0, so the card takes the max
        // branch.
        switch (m_nItemIndex)
        {
            case 0:
                level = m_MyClubInfo.clubHouseLv;
                // The number of level rows is the level cap: level 3 of 5 keeps the upgrade button
                // shown, level 5 of 5 shows the max sprite.
                max = Database.GetInstance().clubHouseLevelUpData.Count;
                desc = Database.GetInstance().clubHouseLevelUpData[level - 1].desc;
                price = Database.GetInstance().clubHouseLevelUpTable[level].price;
                break;
            case 1:
                break;
            case 2:
                break;
        }

        if (level < max)
        {
            SafeGameObject_OnOff(m_objMasterBtn, true);
            SafeGameObject_OnOff(m_objMemberBtn, false);
            SafeGameObject_OnOff(m_objMaxSprite, false);
        }
        else
        {
            SafeGameObject_OnOff(m_objMasterBtn, false);
            SafeGameObject_OnOff(m_objMemberBtn, false);
            SafeGameObject_OnOff(m_objMaxSprite, true);
        }
        // Title keys append the item index, so item 0 reads "ClubFacility_title0" with the level
        // as argument.
        m_LabelTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_title" + m_nItemIndex, level);
        m_LabelEffTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text0", level);
        m_LabelCoinValue.text = Utility.ChangeStringCommaFormat(price.ToString());
        m_LabelEffDesc.text = desc;
    }

    void Init_Member()
    {
        int level = 0;
        int max = 0;
        string desc = string.Empty;

        switch (m_nItemIndex)
        {
            case 0:
                level = m_MyClubInfo.clubHouseLv;
                max = Database.GetInstance().clubHouseLevelUpData.Count;
                desc = Database.GetInstance().clubHouseLevelUpData[level - 1].desc;
                break;
            case 1:
                break;
            case 2:
                break;
        }

        if (level < max)
        {
            // Members get no action button at any level; only the max sprite differs.
            SafeGameObject_OnOff(m_objMasterBtn, false);
            SafeGameObject_OnOff(m_objMemberBtn, false);
            SafeGameObject_OnOff(m_objMaxSprite, false);
        }
        else
        {
            SafeGameObject_OnOff(m_objMasterBtn, false);
            SafeGameObject_OnOff(m_objMemberBtn, false);
            SafeGameObject_OnOff(m_objMaxSprite, true);
        }
        m_LabelTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_title" + m_nItemIndex, level);
        m_LabelEffTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text0", level);
        m_LabelEffDesc.text = desc;
    }

    void Init_InActive()
    {
        m_LabelInActTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_InActive" + m_nItemIndex);
    }

    /// <summary>
    /// Expects a non-null object, unlike the null-tolerant helper in ClubHouse.
    /// </summary>
    void SafeGameObject_OnOff(GameObject obj, bool bOn)
    {
        if (obj.activeSelf != bOn)
        {
            obj.SetActive(bOn);
        }
    }

    public void CallBack_ExpandIntensify()
    {
        // m_Facility must be assigned; this card's index becomes the popup's index.
        m_Facility.SetExPopupOnOff(true, m_nItemIndex);
    }
}
