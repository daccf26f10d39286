/*
 * Popup for changing a selected club member's role through three checkboxes, where only one can be
 * on at a time. init can run before Start and stores its index so that Start can apply it after
 * setting the labels. Start grays the third box when the player is not the club boss, and onCheck3
 * refuses a gray box. onOK closes the popup, copies the club's current name, emblem and notice
 * into Net_Data along with the chosen level and the member's serial, updates the member's stored
 * values, and sends CLUB_CHANGEINFO.
 */
using UnityEngine;
using Data_Base;

public class ClubChangeMemberModePopup : MonoBehaviour {

    private int m_nSelectIndex = 0;
    private int m_nBeforeSelectIndex = 0;

    public UILabel m_lblTitle;
    public UILabel m_lblDescript;

    public UILabel[] m_checkLabel;
    public UISprite[] m_checkSprite;
    public GameObject[] m_btCheckBox;

    void Start()
    {
        string strGuest = BpTextResourceManager.GetInstance().GetStringWithKey("club_text23");

        m_lblTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text49");
        m_checkLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text50");
        m_checkLabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text51");
        m_checkLabel[2].text = strGuest;

        ClubManager pClubManager = PlayerData.GetInstance().getClubManager();
        if (!pClubManager.ClubBoss)
        {
            // For non-boss players the third sprite is shown and grayed; onCheck3 checks the gray
            // state, not whether the sprite is visible.
            m_checkSprite[2].gameObject.SetActive(true);
            m_checkSprite[2].GrayScale(true);
        }

        // Select is the position in m_stUserInfo of the member being edited.
        setUserName(pClubManager.m_stUserInfo[pClubManager.Select].strNickName);
        // Restores the selection given to any earlier init() call.
        setCheck(m_nBeforeSelectIndex);
    }

    public void init(int index)
    {
        m_nBeforeSelectIndex = index;

        setCheck(index);
    }

    public void setUserName(string userName)
    {
        m_lblDescript.text = "[fff600]" + userName + BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text53");
    }

    // 0: 매니저, 1:부매니저, 2:회원
    private void setCheck(int index)
    {
        // Exactly one sprite stays active, the one matching index; an index outside 0 to 2 turns
        // all three off.
        m_checkSprite[0].gameObject.SetActive(index == 0);
        m_checkSprite[1].gameObject.SetActive(index == 1);
        m_checkSprite[2].gameObject.SetActive(index == 2);

        m_nSelectIndex = index;
    }

    public void onCheck1()
    {
        // Choosing the option already selected does nothing, so no sound plays.
        if (m_nSelectIndex == 0)
        { return; }

        setCheck(0);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
    }

    public void onCheck2()
    {
        if (m_nSelectIndex == 1)
        { return; }

        setCheck(1);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
    }

    public void onCheck3()
    {
        if (m_nSelectIndex == 2)
        { return; }

        if (m_checkSprite[2].IsGray())
        { return; }

        setCheck(2);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
    }

    public void onClose()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
    }

    public void onOK()
    {
        Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        Network_Web.Net_Data pNetData = Network_Web.Net_Data.GetInstance();
        ClubManager pClubManager = PlayerData.GetInstance().getClubManager();

        // 멤버 정보
        ClubManager.ST_USER_INFO pUserInfo = pClubManager.m_stUserInfo[pClubManager.Select];

        ClubInfo pClubInfo = PlayerData.GetInstance().getClubManager().getMyClub();

        // 일반 회원 <-> 부매니저 변경
        if (m_nSelectIndex == 0 || m_nSelectIndex == 1)
        {
            // Indexes 0 and 1 send change type 7 and index 2 sends type 8; any other index leaves
            // the earlier type in Net_Data.
            pNetData.changeClubInfoType = 7;
        }
        // 일반 회원 타입으로 변경
        else if (m_nSelectIndex == 2)
        {
            pNetData.changeClubInfoType = 8;
        }

        pNetData.changeClubName = pClubInfo.name;
        pNetData.changeEmblemIndex = pClubInfo.emblemIndex;
        pNetData.changeClubNotice = pClubInfo.notice;
        pNetData.comment_level = m_nSelectIndex;
        pNetData.memeberaccountIdx = pUserInfo.serial_Index;
        
        // The old nContribution is kept in nTempContribution, nContribution takes the selected
        // index, and the entry is written back into m_stUserInfo.
        pUserInfo.nTempContribution = pUserInfo.nContribution;
        pUserInfo.nContribution = m_nSelectIndex;
        pClubManager.m_stUserInfo[pClubManager.Select] = pUserInfo;

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_CHANGEINFO);
    }

    public int getSelectIndex()
    {
        return m_nSelectIndex;
    }
}
