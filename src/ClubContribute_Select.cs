/*
 * Club donation picker. Start fills each option's today/max count label from the club's donation
 * list and selects option 0. Update counts remainTime down once per second; remainTime comes from
 * the donation list in setDonationCount. At zero, the counts are reset to 0, the timer restarts at
 * 24 hours and the labels are rebuilt. CallBack_Donate handles five choices: it writes the chosen
 * index and item type into Net_Data and opens the matching item or card donation popup.
 */
using UnityEngine;
using Data_Base;
using Network_Web;

public class ClubContribute_Select : MonoBehaviour {

    /// <summary>
    /// Cast values are compared with CLUB_DONATION_INFO.type: PLAYER_CARD 0, EQUIP_CARD 1, GOODS 2.
    /// </summary>
    public enum Contribute_Type
    {
        PLAYER_CARD,
        EQUIP_CARD,
        GOODS,
    };
    /// <summary>
    /// Cast values are compared with CLUB_DONATION_INFO.itemtype: Gold 0, SocialPoint 4, Bat 5,
    /// with the Temp members taking 1 to 3.
    /// </summary>
    public enum Contrivute_ItemType
    {
        Gold,
        Temp0,
        Temp1,
        Temp2,
        SocialPoint,
        Bat,
    }

    public ClubContribute_SelectItem[] m_SelectItem;

    public UILabel m_TitleLabel;        // "클럽 공헌 선택"
    public UILabel m_InitContributeLabel;// "1,25%"
    public UILabel m_TextBoxLabel;      // "클럽금고에 ( )만큼 기부합니다."
    public UILabel m_ContributeBtnLabel;// "기부하기"
    public UILabel m_TipLabel;          // "TIP"


    public UILabel lbBatDonation;
    public UILabel lbEquipDonation;
    public UILabel lbPlayerDonation;
    public UILabel lbFriendPointDonation;
    public UILabel lbGoldDonation;
    public UILabel lbRemainTime;

    private int remainTime;

    private int m_nSelect = -1;

    // Use this for initialization
    void Start()
    {
        deltaTime = 0;

        InitClubDonationData();

        m_nSelect = 0;
        m_SelectItem[m_nSelect].SetSelectSpriteOnOff(true);
    }

    public void setDonationCount(UILabel setLabel, Contribute_Type eType, Contrivute_ItemType eItemtype = Contrivute_ItemType.Gold)
    {
        System.Collections.Generic.List<ClubManager.CLUB_DONATION_INFO> listDonationInfo = PlayerData.GetInstance().getClubManager().getDonationList();
	
        for (int i = 0; i < listDonationInfo.Count; i++)
        {
            // Card types match on type alone, while GOODS entries (type 2) must also match
            // itemtype; for example, Bat needs type 2 with itemtype 5, so a gold entry with
            // itemtype 0 is skipped.
            if ((listDonationInfo[i].type != 2 && listDonationInfo[i].type == (int)eType) ||
                (listDonationInfo[i].type == (int)eType && listDonationInfo[i].itemtype == (int)eItemtype))
            {
                int donationCount = listDonationInfo[i].todayDonationCount;
                int maxDonationCount = listDonationInfo[i].todatMaxDonationCount;

                switch (eType)
                {
                    case Contribute_Type.PLAYER_CARD:
                        setLabel.text = string.Format("{0} / {1} ", donationCount, maxDonationCount) + BpTextResourceManager.GetInstance().GetStringWithKey("ClubContribute_Text0");
                        break;
                    case Contribute_Type.EQUIP_CARD:
                        setLabel.text = string.Format("{0} / {1} ", donationCount, maxDonationCount) + BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_04");
                        break;
                    case Contribute_Type.GOODS:
                        switch (eItemtype)
                        {
                            case Contrivute_ItemType.Gold:
                                setLabel.text = string.Format("{0} / {1}", donationCount, maxDonationCount);
                                break;
                            case Contrivute_ItemType.SocialPoint:
                                setLabel.text = string.Format("{0} / {1}", donationCount, maxDonationCount);
                                break;
                            case Contrivute_ItemType.Bat:
                                setLabel.text = string.Format("{0} / {1} ", donationCount, maxDonationCount) + BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_04");
                                break;
                        }
                        break;
                }
                
                // Only the first matching entry fills the label; if nothing matches, the label is
                // left as it was.
                break;
            }

            // remainTime is read only from entries before the match, because the break leaves the
            // loop first.
            remainTime = listDonationInfo[i].remainTime;
        }
    }

    public void InitClubDonationData()
    {
        setDonationCount(lbBatDonation, Contribute_Type.GOODS, Contrivute_ItemType.Bat);
        setDonationCount(lbEquipDonation, Contribute_Type.EQUIP_CARD);
        setDonationCount(lbPlayerDonation, Contribute_Type.PLAYER_CARD);
        setDonationCount(lbFriendPointDonation, Contribute_Type.GOODS, Contrivute_ItemType.SocialPoint);
        // The default item type Gold is used for the gold label.
        setDonationCount(lbGoldDonation, Contribute_Type.GOODS);

        UpdateTime();

        m_TipLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubContribute_Text8");
    }

    private void UpdateTime()
    {
        // Example: 90061 seconds → 90061 % 86400 = 3661, which shows as 1 hour, 1 minute and 1
        // second; whole days are not shown.
        int nHour = (remainTime % (60 * 60 * 24)) / 3600;
        int nMinute = ((remainTime % (60 * 60 * 24)) % 3600) / 60;
        int nSecond = (remainTime % 60);

        lbRemainTime.text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubContribute_Text1", nHour, nMinute, nSecond);
    }

    // 리셋 카운트를 초기화 하는 함수
    private void resetDonationCount()
    {
        System.Collections.Generic.List<ClubManager.CLUB_DONATION_INFO> listDonationInfo = PlayerData.GetInstance().getClubManager().getDonationList();

        for (int i = 0; i < listDonationInfo.Count; i++)
        {
            // The counts are set on the entries themselves, so later reads of the donation list
            // also see 0.
            listDonationInfo[i].todayDonationCount = 0;
        }

        remainTime = 24 * 3600;
        InitClubDonationData();
    }

    private float deltaTime = 0;

    void Update()
    {
        if (remainTime > 0)
        {
            // Time builds up and one second is counted per whole second; fractions carry over, so
            // a 2.5 s frame ticks once now and again on the next frame.
            deltaTime += Time.deltaTime;
            if (deltaTime >= 1)
            {
                // The label is redrawn before the decrement, so it shows the value from the start
                // of this second.
                UpdateTime();

                deltaTime -= 1;
                remainTime -= 1;
            }
        }
        else
        {
            // The reset runs once per cycle, because it sets remainTime back to 24 hours.
            resetDonationCount();
        }
    }

    public void CallBack_SelectItem(GameObject obj)
    {
        // The clicked item's m_nIndex chooses the option; indexes 0 to 4 map to the text keys
        // ClubContribute_Text2 to Text6.
        m_nSelect = obj.GetComponent<ClubContribute_SelectItem>().m_nIndex;

        for (int i = 0; i < m_SelectItem.Length; i++)
        {
            if (i != m_nSelect)
                m_SelectItem[i].SetSelectSpriteOnOff(false);
            else
                m_SelectItem[i].SetSelectSpriteOnOff(true);
        }

        string strContribute = BpTextResourceManager.GetInstance().GetStringWithKey("ClubContribute_Text" + (2 + m_nSelect).ToString());
        m_TextBoxLabel.text = strContribute + BpTextResourceManager.GetInstance().GetStringWithKey("ClubContribute_Text7");
    }

    public void CallBack_Donate()
    {
        Net_Data pNetData = Net_Data.GetInstance();
	
        // The index sent to the server starts at 1, so option 0 sends 1.
        pNetData.nDonateIndex = m_nSelect + 1;

        switch (m_nSelect)
        {
            case 0: // 배팅
                pNetData.nDonateItemType = 0;      // COMMON_CODES.CSV 헤더 ITEM_TYPE
                Util.PopupBox.GetInstance().SetPopupClubDonate_Item(0);
                break;
            // The card options set no item type, so nDonateItemType keeps whatever value it had
            // before.
            case 1: // 장비
                Util.PopupBox.GetInstance().SetPopupClubDonate_Card(0);
                break;
            case 2: // 선수
                Util.PopupBox.GetInstance().SetPopupClubDonate_Card(1);
                break;
            case 3: // 소셜포인트
                pNetData.nDonateItemType = 4;      // COMMON_CODES.CSV 헤더 ITEM_TYPE
                Util.PopupBox.GetInstance().SetPopupClubDonate_Item(1);
                break;
            case 4: // 금화
                pNetData.nDonateItemType = 5;      // COMMON_CODES.CSV 헤더 ITEM_TYPE
                Util.PopupBox.GetInstance().SetPopupClubDonate_Item(2);
                break;
        }
    }

	public void CloseContributePopup()
	{
		// Unlike the other popups here, this index is read from the parent object's name.
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(transform.parent.name));
	}
}
