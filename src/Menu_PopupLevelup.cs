/*
 * Drives a popup that upgrades one battle skill through three states kept in m_levelup_state. WAIT
 * fills two slots with the current skill and the skill its levelup field points to, shows the
 * price, and previews a correction gauge from the stored fail count. PROCESS locks the buttons
 * while Update fills the progress bar, and END reads m_NetCB_nLevelupResult from Net_Data to show
 * success or failure. Set_LevelupData enters WAIT, and Click_SendLevelup stores the type and index
 * in Net_Data before sending the web request. Click_LevelEnd either rebuilds the popup for the
 * next level or hides it and opens the max-level popup.
 */
using UnityEngine;
using Data_Base;
using Network_Web;
 
public class Menu_PopupLevelup : MonoBehaviour {
 
	/// <summary>
	/// Each entry is one skill slot whose child widgets Init_Levelup looks up by name; WAIT fills
	/// slot i from a two-entry array, so two slots are expected: the current skill and the level it
	/// upgrades to.
	/// </summary>
	public GameObject[] m_levelup_obj;		// 스킬들 오브젝트
	public UILabel m_levelup_price;			// 스킬업그레이드 가격
	public UILabel m_levelup_subtext;		// 스킬 업그레이드 텍스트
	public UILabel m_ImageLabel;			// 스킬업그레이드 쿠폰 텍스트
	public UIButton m_levelupprice_btn;		// 스킬업그레이드 실행 버튼
	public UIButton m_levelexit_btn;		// 스킬업그레이드 종료 버튼
	public UIButton m_levelupok_btn;		// 저것은 OK버튼
	public UISprite m_levelup_result;		// 스킬업그레이드 성공 or 실패
	public GameObject m_success_result;		// 스킬업그레이드 성공결과인 스프라이트 오브젝트
	public UIProgressBar m_levelup_gauge;	// 스킬업그레이드 게이지
    public CorrectionBar correctionBar;

	// Internal member
	PLEVELUP_STATE m_levelup_state;		// 스킬업그레이드 상태	
	TweenScale	m_tweenscale_result;	// 스킬업그레이드 결과 스프라이트 스케일 트윈	
	/// <summary>
	/// Parallel to m_levelup_obj and filled once by Init_Levelup, so index i always refers to the
	/// same slot.
	/// </summary>
	UILabel[] m_levelupitem_num;		// 스킬업그레이드에 사용되는 스킬 번호
	UILabel[] m_levelupitem_name;		// 스킬업그레이드 스킬 이름
	UILabel[] m_levelupitem_sub;		// 스킬업그레이드 스킬 스크립트
	UISprite[] m_levelupitem_icon1;		// 첫번째 스킬의 아이콘 
	/// <summary>
	/// Passed to PlayerData.getBattleModeFail for the fail count and sent as the first web
	/// parameter in Click_SendLevelup.
	/// </summary>
	int m_levelup_type;					// 스킬업일 경우 어떤것인지 확인
	/// <summary>
	/// Index into CB_DataBase.array_useskilleffect and Database.m_BattleSkillFail for the skill
	/// being upgraded.
	/// </summary>
	int m_levelup_index; 				// 스킬업할 스킬 번호	
    int m_levelup_pricevalue;
    int m_level_expected_value;
    /// <summary>
    /// Fraction handed to the correction bar; 0 when no fails are recorded, and forced to 1 on
    /// success.
    /// </summary>
    float m_level_expected_percent;
	// Processing
	float m_MaxValue;					// 스킬업그레이드 게이지 시간 
	
	/// <summary>
	/// Does its lookups only on the first call, with m_levelupitem_num as the flag; later calls
	/// return at once, so the named children must exist when the popup is first shown.
	/// </summary>
	void Init_Levelup()
	{
		if( m_levelupitem_num == null ){
			m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_label95");
			m_levelupitem_num = new UILabel[m_levelup_obj.Length];
			m_levelupitem_name = new UILabel[m_levelup_obj.Length];
			m_levelupitem_sub = new UILabel[m_levelup_obj.Length];
			m_levelupitem_icon1 = new UISprite[m_levelup_obj.Length];
			for( int i = 0; i< m_levelup_obj.Length; i ++){
				m_levelupitem_num[i] = ObjectTools.findChild<UILabel>(m_levelup_obj[i],"03_skill_levelvalue");
				m_levelupitem_name[i] = ObjectTools.findChild<UILabel>(m_levelup_obj[i],"02_skill_name");
				m_levelupitem_sub[i] = ObjectTools.findChild<UILabel>(m_levelup_obj[i],"02_skill_sub");
				m_levelupitem_icon1[i] = ObjectTools.findChild<UISprite>(m_levelup_obj[i],"01_publicskill_item");
			}
            m_tweenscale_result = m_levelup_result.GetComponent<TweenScale>();
		}
	}

    /// <summary>
    /// Scales the table value by 1/100000 and adds that value times the square root of the fail
    /// count. A table value of 5000 gives 0.05, and 4 fails then give 0.05 + 0.05 × 2 = 0.15, while
    /// 0 fails give 0. It also empties the progress gauge.
    /// </summary>
    public void SetExpectionGuage()
    {
        int failCount = PlayerData.GetInstance().getBattleModeFail(m_levelup_type);

        m_level_expected_value = Database.GetInstance().m_BattleSkillFail[m_levelup_index];
        m_level_expected_percent = m_level_expected_value / 100000f;
        if (failCount > 0)
        {
            m_level_expected_percent += m_level_expected_percent * Mathf.Sqrt(failCount);
        }
        else
        {
            m_level_expected_percent = 0f;
        }

        m_levelup_gauge.value = 0f;
    }

	public void Set_LevelupData( int _type, int _index1)
	{ 		 		
		m_levelup_type = _type;
		m_levelup_index = _index1;
		Change_LevelupState( PLEVELUP_STATE.WAIT );
	}	
	
	/// <summary>
	/// With alloff false, exactly one of gauge and subtext is visible; with alloff true, both are
	/// hidden whatever bShowGauge says, since each receives !alloff.
	/// </summary>
	void ToggleLevelupGauge( bool bShowGauge, bool alloff = false)
	{
        if (!alloff) {
            m_levelup_gauge.gameObject.SetActive(bShowGauge);
            m_levelup_subtext.gameObject.SetActive(!bShowGauge);
        } else {
            m_levelup_gauge.gameObject.SetActive(!alloff);
            m_levelup_subtext.gameObject.SetActive(!alloff);
        }
	}
	
	public void Change_LevelupState( PLEVELUP_STATE _state)
	{
		// Stored before the switch so that Update sees PROCESS on the next frame, and so that END
		// stops the gauge from advancing again.
		m_levelup_state = _state;
		switch( m_levelup_state)
		{
			case PLEVELUP_STATE.WAIT :
				Show_PopupLevelup();
				// Must run before the slot loop below, because it creates the label arrays on
				// first use.
				Init_Levelup();
				ST_SKILLEFFECT[] st_data = new ST_SKILLEFFECT[2];
				st_data[0] = CB_DataBase.GetInstance().array_useskilleffect[m_levelup_index];
				// Slot 1 shows the skill that the current entry's levelup field points to, that
				// is, the result of this upgrade.
				st_data[1] = CB_DataBase.GetInstance().array_useskilleffect[st_data[0].levelup];
                
                // Computes m_level_expected_percent, which the next branch hands to the correction
                // bar.
                SetExpectionGuage();

                if (m_level_expected_percent > 0f) {
                    correctionBar.Init_Correction(EnumList.eCORRECTION.BATTLE_SKIL_UP, m_level_expected_percent);
                } else {
                    correctionBar.Init_Correction(EnumList.eCORRECTION.BATTLE_SKIL_UP, 0f);
                }

			    ToggleLevelupGauge( false );
				for(int i =0; i<m_levelup_obj.Length; i ++)
				{
                    m_levelupitem_num[i].text = st_data[i].level.ToString();
					m_levelupitem_name[i].text = st_data[i].name.ToString();
					// The description's comma-space separators become line breaks, so each listed
					// effect sits on its own line.
					m_levelupitem_sub[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupLevelup_text0", 
                                                st_data[i].description.Replace(", ", "\n"),
                                                st_data[i].skillcooltime/10);
					m_levelupitem_icon1[i].alpha = 1;
					// Two-digit format: icon 7 gives battle_skill_icon_07.
					m_levelupitem_icon1[i].spriteName = string.Format("battle_skill_icon_{0:00}", st_data[i].icon);
				}
				// The price comes from the current skill in slot 0, not the target.
				m_levelup_pricevalue = st_data[0].levelup_price;
				m_levelup_price.text = m_levelup_pricevalue.ToString();
				m_levelup_subtext.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupLevelup_text1", st_data[0].name.ToString());
				m_levelexit_btn.isEnabled  = true;
				m_levelupprice_btn.gameObject.SetActive(true);
				m_levelupprice_btn.isEnabled = true; 
				m_levelupok_btn.gameObject.SetActive( false);  
				// Clears the result sprite and the success object left from an earlier END, since
				// Click_LevelEnd can reopen the popup for the next level.
				m_levelup_result.alpha = 0;
				m_success_result.SetActive(false);
				break;
			case PLEVELUP_STATE.PROCESS :
				// Both buttons are locked so the popup can't be closed, or a second request sent,
				// while the gauge fills.
				m_levelexit_btn.isEnabled = false;
				m_levelupprice_btn.isEnabled = false;
				
				m_levelup_gauge.value = 0.0f;
				ToggleLevelupGauge(true);
				// Update adds 0.6 per second, so the gauge reaches 1 after about 1.67 seconds and
				// the state moves to END.
				m_MaxValue = 1.0f;	
				if( Net_Data.GetInstance().m_NetCB_nLevelupResult == 1)
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF04);
				else
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF04);
			break;
			case PLEVELUP_STATE.END :
                // Hides both gauge and subtext so only the result and the OK button remain.
                ToggleLevelupGauge(false, true);
				m_levelexit_btn.isEnabled = true;
				m_levelupprice_btn.gameObject.SetActive(false);
				m_levelupok_btn.gameObject.SetActive( true);   

                bool isSuccess = false;
				if( Net_Data.GetInstance().m_NetCB_nLevelupResult == 1)
				{	// 성공
                    // On success the correction bar is filled to full.
                    m_level_expected_percent = 1f;
					isSuccess = true;
					
					m_success_result.SetActive(true);
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
				}else{ // 실패
                    // On failure the fail-based percentage is recomputed from what PlayerData now
                    // reports.
                    SetExpectionGuage();

					m_levelup_result.spriteName = "common2_txt_fail";
					m_levelup_result.MakePixelPerfect();
					// Rewinding first makes the scale tween replay from its start on every
					// failure.
					m_tweenscale_result.ResetToBeginning();
				 	m_tweenscale_result.PlayForward();
				 	m_levelup_result.alpha = 1;		
				 	Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_19);
				}

                // The maximum is set before playback, so Play_Correction animates toward the value
                // chosen in this state.
                correctionBar.SetGuageMax(EnumList.eCORRECTION.BATTLE_SKIL_UP, m_level_expected_percent);
                correctionBar.Play_Correction(EnumList.eCORRECTION.BATTLE_SKIL_UP, isSuccess);
				Menu_Battle.GetInstance().m_vs_panel.m_vsroom.m_vsitem.CompletePopoup_LevelupSkill();//	레벨업 완료
			break;
		}
	}
	
	void Show_PopupLevelup()
	{
		gameObject.SetActive( true);
	}
	
	public void Hide_PopupLevelup()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		gameObject.SetActive( false);
	}
		
	public void Click_LevelEnd()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
		// A levelup value of zero or below marks the top level; otherwise the popup is rebuilt for
		// the skill at the index stored in Net_Data.
		if( CB_DataBase.GetInstance().array_useskilleffect[ Net_Data.GetInstance().m_NetCB_nLevelupSkillindex].levelup > 0)
		{
			Set_LevelupData( m_levelup_type, Net_Data.GetInstance().m_NetCB_nLevelupSkillindex);
		}else{	// 최고레벨 도달
			Hide_PopupLevelup();
			Menu_Battle.GetInstance().m_popupbattle.Show_PopoupState( CBPOPUP_STATE.MAXLEVEL);
		}
	}
	
	public void Click_SendLevelup()
	{	
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		// 선택한 스킬 번호
		Net_Data.GetInstance().m_sendparam[0] = System.Convert.ToString( m_levelup_type);
		Net_Data.GetInstance().m_NetCB_nLevelupSkillindex = m_levelup_index;
		Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_BATTLE_SKILLLEVELUP);
	}

	void Update()
	{
		if( m_levelup_state == PLEVELUP_STATE.PROCESS)
		{
            // Scaled by frame time, so the fill speed does not depend on frame rate.
            m_levelup_gauge.value += Time.deltaTime * 0.6f;			
			if( m_levelup_gauge.value >= m_MaxValue)
			{
				Change_LevelupState(PLEVELUP_STATE.END);
			}
		}
	}
}
