/*
 * Drives the level-up (enchant) popup for one homerun skill icon. InitHomerunUp fills in the
 * before and after icons, levels and texts, stores the price in Net_Data and clears
 * Net_Data.bNetCheck. CallBackLevelUpBtn sends the enchant request. FixedUpdate polls bNetCheck:
 * once it is set, StarProgress starts the gauge, and the gauge climbs each step until it reaches
 * m_MaxValue. Reflashed then shows success or failure, refreshes the owning page and swaps the
 * level-up button for the confirm button. Pressing that confirm button re-runs InitHomerunUp at
 * the new or the same level.
 */
using UnityEngine;
using Network_Web;
using UIManager;
using Util;
using Data_Base;

public class HomerunUpPopup : MonoBehaviour {

	public UILabel 				m_NormalText;				//기본 텍스트
	public UILabel 				m_GetGold;					//필요 골드
	public UIProgressBar		m_ProgressBar;				//스킬 레벨업 게이지바
	public GameObject[]			m_ButtonType;				// 0- 레벨업 버튼, 1- 확인 버튼
	
	public GameObject 			m_Sucess;					//성공 마크
	public GameObject 			m_Fail;						//실패 마크
	
	public CorrectionBar 		correctionBar;
	public UISprite				m_CloseBtnAlpha;
	public GameObject			m_OkBtnAlpha;

	
	public	bool				m_bProgress;				//게이지 프로그레스
	public	bool				m_bProgress2;				//wifi송수신 확인
	public float				m_fNextTime;				//성공실패 다음으로 넘어갈 때 입력 방지용
	
	private float 				m_MaxValue;
	private bool				m_bStart = false;
	
	public UILabel[]			homerunuppopup;
	
	private UISprite			Icon1;						//홈런 아이콘 능력치
	private UISprite			Icon2;						//홈런 아이콘 능력치 2
	private UILabel				Level1;						//홈런 아이콘 레벨
	private UILabel				Level2;						//홈런 아이콘 레벨 2
	private UILabel				Text1;						//홈런 아이콘 텍스트
	private UILabel				Text2;						//홈런 아이콘 텍스트 2
	
	private GameObject			before;
	private GameObject			after;
	
	private int					m_nIcon;
	private int					m_nLevel;
	
	/// <summary>
	/// Read while the component is constructed, and indexed by m_nIcon − 1, so icons are expected
	/// to be 1 to 4.
	/// </summary>
	private string[ ] strLevelExplain = BpTextResourceManager.GetInstance().GetStringArrayWithKey("HomerunUpPopup_text0_1", 4);
	
	/// <summary>
	/// Restored on the close button in Reflashed, after it was dimmed during the gauge.
	/// </summary>
	private Color				color = new Color(255, 255, 255);
					
	/// <summary>
	/// Grey at about 0.49 per channel, set on the close button while the gauge runs.
	/// </summary>
	private Color				colorDimmed = new Color(125f / 255f, 125f / 255f, 125f / 255f);
		
	private float expectedFailValue ;
	
	// Use this for initialization
	void Start () {
		
		CB_Util.GetInstance().LabelManegement(this.gameObject, "HomerunUpPopup_label0", 3);
	}

	//초기화
	public void InitHomerunUp( int _icon, int _level )
	{
		m_nIcon = _icon;
		m_nLevel = _level;
		
		// At level 30 or above, nothing else is set up, because MAX_LEVEL shows a notice and
		// deletes this popup.
		if(m_nLevel >= 30)
		{
			MAX_LEVEL();
			return;
		}
				
		// The child lookups are cached, so calling Init again reuses the found objects.
		if(before == null)
			before = ObjectTools.findChild(this.gameObject, "0.LevelIcon");;
			

		if(after == null)
			after = ObjectTools.findChild(this.gameObject, "1.LevelIcon");;				
			
			
		if(Icon1 == null)		Icon1 = ObjectTools.findChild<UISprite>( before, "Sprite" );
		if(Icon2 == null)		Icon2 = ObjectTools.findChild<UISprite>( after, "Sprite" );
		
		Icon1.spriteName = string.Format( "common2_basic_skill_icon_{0}", _icon);
		Icon2.spriteName = string.Format( "common2_basic_skill_icon_{0}", _icon);
		
		Icon1.MakePixelPerfect();
		Icon2.MakePixelPerfect();
		
		if (Level1 == null)		Level1 = ObjectTools.findChild<UILabel>( before, "Level" );
		if (Level2 == null)		Level2 = ObjectTools.findChild<UILabel>( after, "Level" );

		//최대레벨은 30레벨 MAX로 출력
		Level1.text = string.Format( "Lv.{0}", _level);
		// For example, level 29 shows "Lv.MAX" on the after side.
		if(_level + 1 >= 30)
		{
			Level2.text = string.Format( "Lv.MAX");
		}
		else
		{
			Level2.text = string.Format( "Lv.{0}", _level+1);
		}
		
		
		if (Text1 == null)	Text1 = ObjectTools.findChild<UILabel>( before, "Text" );
		if (Text2 == null)	Text2 = ObjectTools.findChild<UILabel>( after, "Text" );
		
		// Both texts use the same template one value apart: at level 5 the before text is
		// formatted with 4 and the after text with 5.
		Text1.text = string.Format(strLevelExplain[m_nIcon-1], m_nLevel-1);
		Text2.text = string.Format(strLevelExplain[m_nIcon-1], m_nLevel);

		// The price comes from the batterLevel in Net_Data, not from _level: batterLevel 3 gives
		// 500 + 3 × 500 = 2000.
		Net_Data.GetInstance( ).m_nHomerunLevelPrice = 500 + Net_Data.GetInstance( ).m_stHomerunGameInfo.batterLevel[m_nIcon-1] * 500;
		m_GetGold.text = Utility.ChangeStringCommaFormat(Net_Data.GetInstance().m_nHomerunLevelPrice.ToString());
		
		// Clearing the flag keeps FixedUpdate idle until bNetCheck is set again.
		Net_Data.GetInstance().bNetCheck = false;
		
		m_bProgress = false;
		m_bProgress2 = false;
		
		m_fNextTime = 0;
		
		SetLevelUpGuage( false );
		
		this.CheckExpectedValue(_level);
		correctionBar.Init_Correction(EnumList.eCORRECTION.HR_ENCHANT_UP,this.expectedFailValue);
	}
	private void CheckExpectedValue(int level){
		// The base rate comes from the table at level − 1 divided by 10000, and then grows with
		// the square root of the failures. Table value 2000 with 4 failures gives 0.2 + 0.2 × 2 =
		// 0.6, and 0 failures gives 0.
		int fail = PlayerData.GetInstance().getHomerunModeFail(Network_Web.Net_Data.GetInstance().m_nHomerunLevelType-1);
		this.expectedFailValue = Database.GetInstance().m_HomerunUpgradeFail[level-1]/10000f;
		if(fail>0){
			this.expectedFailValue = this.expectedFailValue + this.expectedFailValue * Mathf.Sqrt(fail);
		}else{
			this.expectedFailValue = 0;
		}
	}
	//게이지바 보여주기
	void SetLevelUpGuage(bool bShow, bool alloff=false)
	{
		// With alloff, the bar and the text are shown or hidden together; otherwise exactly one of
		// them is visible.
		if(!alloff){
			m_ProgressBar.gameObject.SetActive(bShow);
			m_NormalText.gameObject.SetActive(!bShow);
		} else {
			m_ProgressBar.gameObject.SetActive(bShow);
			m_NormalText.gameObject.SetActive(bShow);
		}
	}

	void FixedUpdate ()
	{
		// Two-step state: bNetCheck without progress starts the gauge, and bNetCheck with progress
		// advances it until it is full.
		if( Net_Data.GetInstance().bNetCheck && m_bProgress == false && m_bProgress2 == false)
		{
			StarProgress();
		}
		else if( Net_Data.GetInstance().bNetCheck && m_bProgress == true && m_bProgress2 == false)
		{
			if ( m_ProgressBar.value >= m_MaxValue )
			{
				Reflashed();
				return;
			}
	
			// The step size comes from the shared gauge mover, which StarProgress reset with a
			// random value from 0 to 4.
			m_ProgressBar.value += Time.deltaTime * Utility.GetInstance().m_stGage_Move.Move(  );
		}
	}
	
	//0~100퍼 까지 차기 시작
	void StarProgress()
	{
		m_ProgressBar.value = 0;
		m_bProgress = true;
		SetLevelUpGuage( true );
		
		Utility.GetInstance().m_stGage_Move.Clear( Random.Range( 0, 5 ));

		m_CloseBtnAlpha.color = colorDimmed;
		// m_bStart blocks further level-up presses until the confirm branch clears it.
		m_bStart = true;
		m_OkBtnAlpha.SetActive(true);
		m_MaxValue = 1.0f;
	
	}
	
	//리플레쉬(스킬팝업, 홈런 홈페이지 데이타 갱신)
	void Reflashed()
	{
		
		m_NormalText.gameObject.SetActive( false );
		// The battle-mode page is refreshed when the mode select page is above 0 and that page
		// exists; otherwise HomerunPage is refreshed.
		if( Director.MenuDirector.GetInstance( ).m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance())
		{
			HomerunBattleModePage.GetInstance().BatteUpReflash(Net_Data.GetInstance().m_nHomerunLevel);
		}else{
			HomerunPage.GetInstance( ).LevelUpReflash(Net_Data.GetInstance().m_nHomerunLevel);
		}
		m_bProgress = false;
		m_bProgress2 = false;
				
		bool isSucceed = false;
		float guageOffset = 0.0f;
		// Success fills the correction bar to 1.0; failure recomputes the expected fail value at
		// the current level and uses it as the maximum.
		if( Net_Data.GetInstance().m_bSuccess )
		{
			Sound_Control.GetInstance().SetVibration();
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
			m_Sucess.SetActive( true );
			guageOffset = 1.0f;
			isSucceed = true;
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_19);
			m_Fail.SetActive( true );
			this.CheckExpectedValue(m_nLevel);
			guageOffset = this.expectedFailValue;
		}
		this.correctionBar.SetGuageMax(EnumList.eCORRECTION.HR_ENCHANT_UP,guageOffset);
		this.correctionBar.Play_Correction(EnumList.eCORRECTION.HR_ENCHANT_UP,isSucceed);
		
		SetLevelUpGuage( false ,true);

		m_ButtonType[0].SetActive( false );
		m_ButtonType[1].SetActive( true );
		
		m_CloseBtnAlpha.color = color;
		m_OkBtnAlpha.SetActive(false);
		
		// Clearing bNetCheck keeps FixedUpdate from starting a new gauge.
		Net_Data.GetInstance().bNetCheck = false;
	}

	//강화 버튼
	public void CallBackLevelUpBtn()
	{
		// The confirm button is showing, so this press resets the result view. On success it
		// re-initialises at level + 1, and reaching 30 that way closes the popup through
		// MAX_LEVEL.
		if(m_ButtonType[1].activeSelf )
		{
			m_bProgress = false;
			m_bProgress2 = false;

			m_ProgressBar.gameObject.SetActive(false);
			
			m_Sucess.SetActive( false );
			m_Fail.SetActive( false );

			m_ButtonType[0].SetActive( true );
			m_ButtonType[1].SetActive( false );
			m_NormalText.gameObject.SetActive(true);

			m_bStart = false;
			
			if(Net_Data.GetInstance().m_bSuccess)
					InitHomerunUp(m_nIcon, m_nLevel+1);
				else
					InitHomerunUp(m_nIcon, m_nLevel);	
					
					
			return;
		}
		
		// No new request is sent while a gauge or a result is pending.
		if(m_bProgress || m_bProgress2  )
		{
			return;
		}
		
		if(m_bStart)
		{
			return;
		}
		
		if( Net_Data.GetInstance().bNetCheck && m_bProgress == true && m_bProgress2 == false)
		{
			return;
		}

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22 );
		Net_Mgr.GetInstance( ).Web_Request( EnumList.eWEBCOMM.GAME_HOMERUN_LEVELENCHANT );
		
	}
	
	//닫기
	public void CloseBtn()
	{
		// Closing is refused while the gauge is running.
		if(m_bProgress || m_bProgress2 )
		{
			return;
		}
		
		if( Net_Data.GetInstance().bNetCheck && m_bProgress == true && m_bProgress2 == false)
		{
			return;
		}
		// Clears the menu button flag before the popup is deleted.
		Net_Data.GetInstance( ).m_bMenu_Btn_Flag = false;
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
	}
	
	public void MAX_LEVEL()
	{
		PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text10"), string.Empty, "common2_max_level");
		
		PopupBox.GetInstance().DeletePopup(int.Parse (this.name));
	}
}
