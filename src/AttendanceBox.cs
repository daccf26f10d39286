/*
 * Shows the monthly attendance board and today's reward, using the attendance data held in
 * Network_Web.Net_Data. Start runs InitBox and then SetRecvItem, and both read m_nCnt, so InitBox
 * must run first. InitBox marks the past days and lays 28 reward cards onto the day slots.
 * SetRecvItem draws the single card for the current day and writes its caption. The GameObject's
 * name is parsed as an int and used both as the panel depth and as the key passed to
 * PopupBox.DeletePopup; the buttons close the popup and, depending on nTodayCheck, bLast and the
 * attend type, open a follow-up popup or request the mail list.
 */
using UnityEngine;
using Data_Base;

public class AttendanceBox : MonoBehaviour
{
    /// <summary>
    /// Check marks per day slot, indexed by day minus one, so day 5 is m_Check[4].
    /// </summary>
    public GameObject[]		m_Check;
    /// <summary>
    /// Day slots; InitBox parents a reward card under each of the first 28, and the today effect
    /// under the current day's slot.
    /// </summary>
    public GameObject[]		m_Item;
    public UILabel[]		m_TitleDesc;
    /// <summary>
    /// Current attendance day, copied from m_stAttendance.nCnt after it is raised to at least 1;
    /// both init steps treat it as a 1-based day.
    /// </summary>
    int						m_nCnt;
    public GameObject[]		m_TodayCardBG;
    
    /// <summary>
    /// Reward card prefab, loaded from the asset bundle on first use and cloned 28 times.
    /// </summary>
    GameObject				m_ItemCard;
    public UILabel			m_TodayName;
    public UILabel			m_TodayCnt;
    /// 오늘의 보상을 받기 전인지 후인지 확인
    public GameObject[]		m_ButtonType;
    public GameObject		m_TodayEffect;
    public GameObject		m_RewardBox;
    public GameObject		m_ItemPrefab;
    public GameObject		m_Grid;
    /// <summary>
    /// Both panels take the parsed depth, and m_Panel[1] also clips the today-reward grid.
    /// </summary>
    public UIPanel[]		m_Panel;
    public UIScrollBar		m_Bar;
    public UILabel			m_GetDesc;

    #region MonoBehaviour
    void Start()
	{
		CB_Util.GetInstance().LabelManegement(gameObject, "AttendancePopup_lebel0", 3);
        InitBox();
        SetRecvItem();

		// 뎁스처리 (다른팝업 열리는 경우)
		m_Panel[1].depth = m_Panel[0].depth = int.Parse(name);

		// 초기화 (오늘 출석 체크 할거라면 Btn1
		m_ButtonType[0].SetActive(true);
		m_ButtonType[1].SetActive(false);
		m_ButtonType[2].SetActive(false);

        Indicator.GetInstance().setMainVisible(false);
		Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}

    void Update()
	{
	}
    #endregion

	#region Init
	void InitBox()
	{
        // A zero or negative day count is treated as day 1, so m_nCnt - 1 below indexes slot 0
        // rather than -1.
        if(Network_Web.Net_Data.GetInstance().m_stAttendance.nCnt <=0)
            Network_Web.Net_Data.GetInstance().m_stAttendance.nCnt = 1;
        m_nCnt = Network_Web.Net_Data.GetInstance().m_stAttendance.nCnt;
        // All marks are cleared first, because the branches below only switch marks on.
        for(int i = 0; i < m_Check.Length; ++i)
            m_Check[i].SetActive(false);

		// Only when today's check is pending (nTodayCheck 1) and this is not the last day does
		// today's slot get the effect instead of a mark; every other case marks days 1 to m_nCnt.
		if(Network_Web.Net_Data.GetInstance().nTodayCheck == 1)
		{
            if (Network_Web.Net_Data.GetInstance().m_stAttendance.bLast)
            {
                if (m_nCnt > 0)
                {
                    for (int j = 0; j < m_nCnt; j++)
                    {
                        m_Check[j].SetActive(true);
                    }
                }
            }
            else
            {
                // Example: m_nCnt 5 moves the effect under m_Item[4], leaves m_Check[4] off and
                // marks m_Check[0] to m_Check[3].
                m_TodayEffect.transform.parent = m_Item[m_nCnt - 1].transform;
                m_TodayEffect.transform.localPosition = new Vector3(1f, -6f, 0f);
                m_TodayEffect.SetActive(true);

                m_Check[m_nCnt - 1].SetActive(false);
                if (m_nCnt > 0)
                {
                    for (int j = 0; j < m_nCnt - 1; j++)
                    {
                        if (!m_TodayEffect) continue;
                        m_Check[j].SetActive(true);
                    }
                }
                else
                {
                    m_Check[m_nCnt].SetActive(true);
                }
            }
		}
        else if(m_nCnt > 0)
        {
			for(int j = 0; j < m_nCnt; j++)
				m_Check[j].SetActive(true);
        }

		m_TitleDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text0", Network_Web.Net_Data.GetInstance().m_stAttendance.nPrevMonth);
		m_TitleDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text14");

		// Board cards are shrunk to 0.6 and shifted 7 units left inside each slot.
		Vector3 _Scale = new Vector3(0.6f, 0.6f, 0.6f);
        if (m_ItemCard == null)
            m_ItemCard = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");

        int nType = 0, nValue = 0, nCnt = 0;
        // Fixed at 28 slots, so m_Item and m_stAttendanceReward must each hold at least 28
        // entries, or the indexing throws.
        for (int i = 0; i < 28; ++i)
        {
            GameObject _Object = Instantiate(m_ItemCard, transform.position, transform.rotation);
            // The collider is switched off so the board cards take no taps.
            _Object.GetComponent<BoxCollider>().enabled = false;
            _Object.transform.parent = m_Item[i].transform;
            _Object.transform.localScale = _Scale;
            _Object.transform.localPosition = new Vector3(-7f, 0f, 0f);

            nType = Network_Web.Net_Data.GetInstance().m_stAttendanceReward[i].nType;
            nValue = Network_Web.Net_Data.GetInstance().m_stAttendanceReward[i].nValue;
            nCnt = Network_Web.Net_Data.GetInstance().m_stAttendanceReward[i].nCnt;

            _Object.GetComponent<RewardCard>().DrawAttendCard(nType, nValue, nCnt);
        }
    }

    void SetRecvItem()
	{
        // Stays empty if no reward entry matches the current day; the card is then left undrawn
        // and the caption is formatted with an empty value.
        string strGoods = string.Empty;
		int   _nCount = 1;

		// A single card; _nCount also drives the grid offset and the clip width at the end.
		GameObject[] _Object = new GameObject[_nCount];
        if (m_ItemPrefab == null)
            m_ItemPrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		for(int i = 0; i < _nCount; ++i)
		{
			_Object[i]					= Instantiate(m_ItemPrefab, transform.localPosition, transform.localRotation);
            _Object[i].transform.parent = m_Grid.transform;
			_Object[i].transform.localPosition = Vector3.zero;
            _Object[i].transform.localScale = Vector3.one;
        }

        int nValue = 0, nCnt = 0, nType = 0;
        for (int j = 0; j < Network_Web.Net_Data.GetInstance().m_stAttendanceReward.Count; ++j)
        {
            // Matches the 1-based day against the list index: day 5 selects entry 4, the same
            // entry InitBox drew in slot 4.
            if (j + 1 == m_nCnt)
            {
                nValue = Network_Web.Net_Data.GetInstance().m_stAttendanceReward[j].nValue;
                nCnt = Network_Web.Net_Data.GetInstance().m_stAttendanceReward[j].nCnt;
                nType = Network_Web.Net_Data.GetInstance().m_stAttendanceReward[j].nType;

                _Object[0].GetComponent<RewardCard>().DrawRewardCard(nType, nValue, nCnt);

                // Types 0, 11, 10 and 8 each use their own text key formatted with nValue. Any
                // other type treats nValue as an index into the use-item table to get the item's
                // name.
                if (nType == 0)
                    strGoods = BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text5", nValue);
                else if (nType == 11)
                    strGoods = BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text10", nValue);
                else if (nType == 10)
                    strGoods = BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text11", nValue);
                else if (nType == 8)
                    strGoods = BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text2", nValue);
                else
                {
                    strGoods = Data_Base.Database.GetInstance().m_stUseItemInfo[nValue].strName;
                    // For card or equip items, the card's own name label is hidden and the caption
                    // below names the item.
                    if (Util.Utility.GetInstance().DB_Use_CardItemCheck(nValue) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(nValue))
                    {
                        _Object[0].GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
                    }
                }

                break;
            }
        }
		// With the function name cleared, the card's button message has nothing to call.
		_Object[0].GetComponent<UIButtonMessage>().functionName = null;
		_Object[0].GetComponent<UIButtonMessage>().functionName = null;

		m_GetDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text13", strGoods);
		// With one card the grid sits at x 0 and the clip region is 100 wide; each extra card
		// would shift the grid 50 to the left and widen the clip by 100.
		m_Grid.transform.localPosition = new Vector3((_nCount - 1) * (-50), 0f, 0f);
		m_Panel[1].baseClipRegion      = new Vector4(0f, 0f, 100f * _nCount, 150f);
	}
    #endregion

    #region Callback
    void Finished() 
	{
	}

    /// <summary>
    /// Closes outright when today's check is not pending or when this is the last day. Otherwise
    /// the popup stays open and m_RewardBox is moved to local zero.
    /// </summary>
    void CloseButton()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        if(Network_Web.Net_Data.GetInstance().nTodayCheck == 0)
        {
            Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
            CallBack_Attend();
            return;
        }
        if(Network_Web.Net_Data.GetInstance().m_stAttendance.bLast)
        {
            Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
            CallBack_Attend();
            return;
        }
        m_RewardBox.transform.localPosition = Vector3.zero;
	}

    /// <summary>
    /// Follow-up after closing. Attend type 0 only clears nTodayCheck. Type 2 opens the retry box
    /// once, clearing bNoneSelect so the next call opens the seven-day box instead; other types do
    /// nothing. Returns false on every path.
    /// </summary>
    bool CallBack_Attend()
    {
        switch (Data_Base.UserInfo.GetInstance().m_stUserInfo.nAttendType)
        {
            case 0:
                Network_Web.Net_Data.GetInstance().nTodayCheck = 0;
                return false;
            case 2: // 7일
                if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect)
                {
                    Util.PopupBox.GetInstance().SetAttendanceRetryBox();
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = false;
                }
                else
                {
                    Util.PopupBox.GetInstance().SetSevenDayAttendBox();
                }
                break;
            default:
                break;
        }
        return false;
    }

	/// <summary>
	/// Closes first, then runs the same attend-type follow-up as CallBack_Attend, but only while
	/// today's check is pending; here type 0 also calls Check_GuerrillaLobby.
	/// </summary>
	void YseButton()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

		Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));

		if(Network_Web.Net_Data.GetInstance().nTodayCheck == 1)
		{
			switch(Data_Base.UserInfo.GetInstance().m_stUserInfo.nAttendType)
			{
			case 0:
				Network_Web.Net_Data.GetInstance().nTodayCheck = 0;
				MissionGuerrilla.GetInstance().Check_GuerrillaLobby();
				break;
            case 2: // 7일
                if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect)
                {
                    Util.PopupBox.GetInstance().SetAttendanceRetryBox();
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = false;
                }
                else
                {
                    Util.PopupBox.GetInstance().SetSevenDayAttendBox();
                }
                break;
            default:
				break;
			}
		}
	}

	/// <summary>
	/// Closes this popup and every other one, then requests the mail list unless the mail view is
	/// already showing.
	/// </summary>
	void DriectButton()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

		Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
		Util.PopupBox.GetInstance().DeletePopupAll();
		
		// 우편함에서 출첵보상 수령하러옴. // 출첵팝업 제거
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.MAIL)
			return;

		// Reached only outside the mail view; when coming from the mail view, nTodayCheck is left
		// as it was.
		Network_Web.Net_Data.GetInstance().nTodayCheck = 0;

		// Resets to the first gift page, shows the indicator and requests the message list.
		Network_Web.Net_Recv.GetInstance().m_nGiftPage = 1;
		Indicator.GetInstance().Active();
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.MESSAGE_LIST);
	}
	#endregion
}
