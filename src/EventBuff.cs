/*
 * Drives one entry in a buff list: a timed server event buff, a monthly premium pack, or ad
 * removal. InitData, InitMonthly or InitMonthlyAD sets the type, labels and icon, spawns an effect
 * under the entry and stores the owning BuffAnchor. For positive types that are not on a
 * game-result screen, Update recomputes the countdown every frame. When the time has passed, it
 * reports the entry to the anchor through Timeover. CallBackPopTextToggle either toggles a detail
 * text through the anchor or opens an event popup for the ad-removal entry.
 */
using UnityEngine;
using System;
using Network_Web;
using Util;

public class EventBuff : MonoBehaviour
{
	/// <summary>
	/// Premium entries use negative values, so Update's m_nType &gt; 0 test never counts them down.
	/// Positive values come from the server, and value - 1 indexes m_stEventBuffTextDataList.
	/// </summary>
	enum eEventBuffType
    {
		PREMIUM_BUFF_MONTHLY	= -100,
        PREMIUM_BUFF_AD			= -99,
        EVENT_BUFF_UNKNOWN		= -1,
        EVENT_BUFF_GOLD_SINGLE	= 1,
		EVENT_BUFF_GOLD_HRSINGLE = 2,
		EVENT_BUFF_GOLD_HRBATTLE = 3,
		EVENT_BUFF_GOLD_BATTLE	= 4,
		EVENT_BUFF_EXP_SINGLE	= 5,
		EVENT_BUFF_EXP_HRSINGLE	= 6,
		EVENT_BUFF_EXP_HRBATTLE	= 7,
		EVENT_BUFF_EXP_BATTLE	= 8,
		EVENT_BUFF_CARDPACK_NORMAL = 9,
		EVENT_BUFF_CARDPACK_SPECIAL = 10,
		EVENT_BUFF_CARDPACK_PREMIUM = 11,
		EVENT_BUFF_GOLD_PVP_SINGLE  = 12,
		EVENT_BUFF_EXP_PVP_SINGLE   = 13,
		EVENT_BUFF_BAT				= 14,
	};
	
    public GameObject m_Uifx_Premium;
    public GameObject m_Uifx_Normal;
    public GameObject m_objPopText;
    public GameObject m_objSmallText;

    public UILabel m_NameLabel;
    public UILabel m_DescLabel;
    public UILabel m_TimeLabel;
    public UITexture m_IconTexture;
	public UILabel m_SmallTextLabel;

	private eEventBuffType m_nType = eEventBuffType.EVENT_BUFF_UNKNOWN;
    /// <summary>
    /// Remaining seconds at m_fTime for event buffs; InitMonthly stores remaining days here
    /// instead.
    /// </summary>
    private int m_nRemainedTime = 0;
    /// <summary>
    /// Time.time value at which m_nRemainedTime was measured; setTimeLabel counts down from it.
    /// </summary>
    private float m_fTime = 0.0f;
    private BuffAnchor m_Anchor = null;
	/// <summary>
	/// Set for game-result displays to freeze the label and stop expiry reports.
	/// </summary>
	private bool m_bGameResultBuff = false;

    void Update() {
        if (m_nType > 0 && !m_bGameResultBuff) {
            if (setTimeLabel() == true) { // Time over
                m_Anchor.Timeover(this);
            }
        }
    }
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	bool setTimeLabel()
    {
        // Remaining time is the stored seconds minus whole seconds elapsed since m_fTime. For
        // example, 3273 s gives h 0, m 54, s 33, shown as minutes and seconds.
        int elapsed = (int)(Time.time - m_fTime);
        int remain = m_nRemainedTime - elapsed;

        int h = remain / 3600;
        int m = (remain % 3600) / 60;
        int s = remain % 60;

        // Zero still counts as running; expiry is reported only after remain goes negative. For
        // 388800 s, h is 108, over 24, so the label shows 4 days 12 hours. Exactly 24 hours falls
        // through to the hours-and-minutes form.
        if (remain >= 0) {
            if (h > 24) {
                m_TimeLabel.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("BuffuEvent_TimeCount_Text2"), h / 24, h % 24); // 4일 12시간 남음
            } else if (h > 0) {
                m_TimeLabel.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("BuffuEvent_TimeCount_Text3"), h, m); // 12시간 54분 남음
            } else {
                m_TimeLabel.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("BuffuEvent_TimeCount_Text4"), m, s); // 54분 34초 남음
            }

			return false;
        }

      
		// Negative remainders show zero minutes and seconds, and the method returns true so Update
		// fires Timeover.
		m_TimeLabel.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("BuffuEvent_TimeCount_Text4"), 0, 0); // 0분 0초 남음
        return true;
    }
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public bool InitData(int type, int remained_time, float fTime, int value1, int value2, BuffAnchor parentAnchor, bool bToLobby = true, bool bGameResult = false)
	{
		bool bSmallTextVisible = false;

		// 서버 이벤트 버프
		if(type > 0){

			m_bGameResultBuff = bGameResult;
			m_nType = (eEventBuffType)type;
			m_nRemainedTime = remained_time;
			m_fTime = fTime;

			// 버프 리스트 세팅
			if (type - 1 < Net_Data.GetInstance().m_stEventBuffTextDataList.Count) 
			{
				GameObject uifx = Instantiate(m_Uifx_Normal);
				uifx.transform.parent = transform;
				uifx.transform.localScale = Vector3.one;
				uifx.transform.localPosition = Vector3.zero;

				// In the lobby the full name, icon and description are shown. Otherwise only a
				// game-result small text appears, and only when the buff matches the current view
				// mode.
				if (bToLobby == true) {
					m_NameLabel.text = Net_Data.GetInstance().m_stEventBuffTextDataList[type - 1].strName;
					m_IconTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_buff/" + Net_Data.GetInstance().m_stEventBuffTextDataList[type - 1].strIconName));

					// Negative values mean "not used". value2 is in hundredths, and integer
					// division drops the fraction, so 250 is shown as 2.
					if (value1 < 0) {
						if (value2 < 0) {
							m_DescLabel.text = Net_Data.GetInstance().m_stEventBuffTextDataList[type - 1].strDesc;
						} else {
							m_DescLabel.text = string.Format(Net_Data.GetInstance().m_stEventBuffTextDataList[type - 1].strDesc, value2 / 100);
						}
					} else {
						switch (type) {
						case (int)eEventBuffType.EVENT_BUFF_CARDPACK_NORMAL:		//임시
						case (int)eEventBuffType.EVENT_BUFF_CARDPACK_SPECIAL:	//스페셜
						case (int)eEventBuffType.EVENT_BUFF_CARDPACK_PREMIUM:	//임시
							{
								// value1 selects the card grade label, with anything unlisted
								// falling back to "all". value2 is shown in hundredths with one
								// decimal: 150 gives "1.5", 125 gives "1.2", 200 gives "2".
								string targetType;
								if(value1 == 2)
									targetType = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text16");	// 플래티늄
								else if(value1 == 3)
									targetType = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text17");	// 다이아
								else if(value1 == 4)
									targetType = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text18");	// 트로피
								else if(value1 == 5)
									targetType = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text20");	// 큰 트로피
								else if(value1 == 6)
									targetType = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text19");	// 큰 다이아
								else 
									targetType = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text15");	// 전체

								string targetValue;
								if(value2 % 100 != 0) 
									targetValue = string.Format("{0}.{1}", value2/100, (value2%100)/10);
								else 
									targetValue = string.Format("{0}", value2/100);

								m_DescLabel.text = string.Format(Net_Data.GetInstance().m_stEventBuffTextDataList[type - 1].strDesc, targetType, targetValue);
							}
							break;
						default:
							// Other buff types pass both raw values straight into the description
							// format.
							m_DescLabel.text = string.Format(Net_Data.GetInstance().m_stEventBuffTextDataList[type - 1].strDesc, value1, value2);
							break;
						}
					}

					bSmallTextVisible = true;
				} else {
					// 단일, 업적, 배틀 모드 입장할 때
					if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SINGLE || UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.NEW_SEASON_BATTLE) {
						if (m_nType == eEventBuffType.EVENT_BUFF_GOLD_SINGLE || m_nType == eEventBuffType.EVENT_BUFF_GOLD_PVP_SINGLE) {
							initGameResultBuff(type, "single_RewardEvent_text_01", value2); // 영웅 클로버 횟득량 %d배 적용 중
							gameObject.transform.localPosition = new Vector3(0.0f, 0.0f);

							bSmallTextVisible = true;
						} else if (m_nType == eEventBuffType.EVENT_BUFF_EXP_SINGLE || m_nType == eEventBuffType.EVENT_BUFF_EXP_PVP_SINGLE) {
							initGameResultBuff(type, "single_RewardEvent_text_02", value2); // 영웅 경험치 횟득량 %d배 적용 중
							gameObject.transform.localPosition = new Vector3(0.0f, -45.0f);

							bSmallTextVisible = true;
						}
					} else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.HOMERUN) {
						if (m_nType == eEventBuffType.EVENT_BUFF_GOLD_HRSINGLE) {
							initGameResultBuff(type, "single_RewardEvent_text_01", value2); // 영웅 클로버 횟득량 %d배 적용 중
							gameObject.transform.localPosition = new Vector3(0.0f, 0.0f);

							bSmallTextVisible = true;
						} else if (m_nType == eEventBuffType.EVENT_BUFF_EXP_HRSINGLE) {
							initGameResultBuff(type, "single_RewardEvent_text_02", value2); // 영웅 경험치 횟득량 %d배 적용 중
							gameObject.transform.localPosition = new Vector3(0.0f, -45.0f);

							bSmallTextVisible = true;
						}
					} else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.NEW_HOMERUN_BATTLE) {
						if (m_nType == eEventBuffType.EVENT_BUFF_GOLD_HRBATTLE) {
							initGameResultBuff(type, "single_RewardEvent_text_01", value2); // 영웅 클로버 횟득량 %d배 적용 중
							gameObject.transform.localPosition = new Vector3(0.0f, 0.0f);

							bSmallTextVisible = true;
						} else if (m_nType == eEventBuffType.EVENT_BUFF_EXP_HRBATTLE) {
							initGameResultBuff(type, "single_RewardEvent_text_02", value2); // 영웅 경험치 횟득량 %d배 적용 중
							gameObject.transform.localPosition = new Vector3(0.0f, -45.0f);

							bSmallTextVisible = true;
						}
					} else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.BATTLE) {
						if (m_nType == eEventBuffType.EVENT_BUFF_GOLD_BATTLE) {
							initGameResultBuff(type, "single_RewardEvent_text_01", value2); // 영웅 클로버 횟득량 %d배 적용 중
							gameObject.transform.localPosition = new Vector3(0.0f, 0.0f);

							bSmallTextVisible = true;
						} else if (m_nType == eEventBuffType.EVENT_BUFF_EXP_BATTLE) {
							initGameResultBuff(type, "single_RewardEvent_text_02", value2); // 영웅 경험치 횟득량 %d배 적용 중
							gameObject.transform.localPosition = new Vector3(0.0f, -45.0f);

							bSmallTextVisible = true;
						}
					}
				}
			} else {
				// Reached when type - 1 is past the end of the server text list.
				m_NameLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text69");	//이벤트 모두 종료	
				m_DescLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text70");	//진행중인 이벤트가 종료됩니다.
				m_IconTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("m_buff/ui_icon_null");
				bSmallTextVisible = true;
			}

			// Runs for both branches: size the icon, show the countdown at once instead of waiting
			// for Update, and keep the anchor for expiry and toggling.
			m_IconTexture.MakePixelPerfect();
			setTimeLabel();
			m_Anchor = parentAnchor;
		}

		// The small text object stays hidden whenever no branch above turned it on.
		if (!bSmallTextVisible)
			m_objSmallText.SetActive(false);

		return bSmallTextVisible;
	}
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	void initGameResultBuff(int type, string text_key, int value2)
	{
		m_IconTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_buff/" + Net_Data.GetInstance().m_stEventBuffTextDataList[type - 1].strIconName));
		if(value2 % 100 == 0) {
			m_SmallTextLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey(text_key, value2/100);
		} else {
			m_SmallTextLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey(text_key, string.Format("{0}.{1}", value2/100, (value2%100)/10));
		}

		m_objSmallText.SetActive(true);
	}
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public void InitMonthly(int maguball, int remained_day, BuffAnchor parentAnchor)
    {
        m_nType = eEventBuffType.PREMIUM_BUFF_MONTHLY;
        m_nRemainedTime = remained_day;

        GameObject uifx = Instantiate(m_Uifx_Premium);
        uifx.transform.parent = transform;
        uifx.transform.localScale = Vector3.one;
        uifx.transform.localPosition = Vector3.zero;

        m_NameLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BuffuEvent_Premium_Text1"); //프리미엄 팩 정기구매
        m_DescLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BuffuEvent_Premium_Text2", maguball); //진행중
        m_TimeLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BuffuEvent_Premium_Text3", remained_day); //남음
        m_IconTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("m_buff/ui_buff_icon_premium");
        m_IconTexture.MakePixelPerfect();

        m_Anchor = parentAnchor;		
	}
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public void InitMonthlyAD(BuffAnchor parentAnchor)
    {
        m_nType = eEventBuffType.PREMIUM_BUFF_AD;

        GameObject uifx = Instantiate(m_Uifx_Premium);
        uifx.transform.parent = transform;
        uifx.transform.localScale = Vector3.one;
        uifx.transform.localPosition = Vector3.zero;

        m_NameLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text68");	//광고 제거 이벤트
        m_DescLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text67");	//광고가 나오지 않습니다
        m_TimeLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text66");	//무기한 타임
        m_IconTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("m_buff/ui_buff_icon_chance");
        m_IconTexture.MakePixelPerfect();

        m_Anchor = parentAnchor;
	}
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public void CallBackPopTextToggle()
    {
		// 이 버튼은 팝업이 아니라 아이콘이다.
		if (m_objSmallText.activeSelf == true)
			return;

        if (m_objPopText.activeSelf == true) {

            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF23);
            m_objPopText.SetActive(false);

        } else {
			if (m_Anchor != null) {

				if(m_nType == eEventBuffType.PREMIUM_BUFF_AD) {

					// A fixed event record is built here and handed to PopupBox.SetEventBox; its
					// field values are constants in this method.
					Net_Data.stEVENT_DATA stEvent = new Net_Data.stEVENT_DATA();

					stEvent.index = 8001;
					stEvent.eType = 1;
					stEvent.resources = 15;
					stEvent.aType = 0;
					stEvent.buttonType = 2;
					stEvent.directType = 4;
					stEvent.ActiveType = 0;
					stEvent.buyActiveType = 0;
					stEvent.buyType = 8;
					stEvent.buyTab = 0;
					stEvent.buyIndex = -1;
					stEvent.bFlag = true;
					stEvent.time = 0;

					PopupBox.GetInstance().SetEventBox(stEvent, false);

				} else {

					m_Anchor.SetLastTextBox(m_objPopText);

				}
			}
        }
    }
}
