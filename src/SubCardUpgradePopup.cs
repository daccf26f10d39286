/*
 * Drives a card-upgrade popup with two boxes: box 3 for potential enable, potential reset or
 * leadership, and box 4 for scout employ or reset. An Init method draws the card, sets labels and
 * the price, and turns on one mode sprite, which later methods read to pick the item, price and
 * web request. The item toggles write the chosen item's serial index into the shared
 * m_Card_Utill.m_stEnchantData, and the Yes buttons send the web request. FixedUpdate waits for
 * m_Net_Data.bNetCheck, fills the progress bar, then ProgreesFinish shows success or failure and
 * swaps the Yes button state. Pressing Yes again then either closes the popup on success or resets
 * the box for another try.
 */
using UnityEngine;

using Data_Base;

using Network;
using Network_Web;
using UIManager;

using Util;

public class SubCardUpgradePopup : MonoBehaviour
{
	/// <summary>
	/// Each field caches a singleton when the component is created, so the flags and enchant data
	/// this popup changes are the same objects other screens read.
	/// </summary>
	Util.Card_Utill m_Card_Utill = Util.Card_Utill.GetInstance();
	Util.Utility m_Utility = Util.Utility.GetInstance();
	Network_Web.Net_Data m_Net_Data = Network_Web.Net_Data.GetInstance();
	BpTextResourceManager m_BpText = BpTextResourceManager.GetInstance();
	Data_Base.DrawPlayerCard m_DrawPlayerCard = Data_Base.DrawPlayerCard.GetInstance();

	Data_Base.UserInfo m_UserInfo = Data_Base.UserInfo.GetInstance ();
	Data_Base.Database m_Database = Data_Base.Database.GetInstance();

	/// <summary>
	/// Null until the first open; later opens pass this object back to the draw call instead of
	/// null.
	/// </summary>
	GameObject m_Poten_Card;
	public GameObject m_Poten_Card_BG;
	/// <summary>
	/// Index 0 is active before a request is sent and index 1 after the result is shown; PotenYes
	/// and PotenItemBtn branch on which one is active.
	/// </summary>
	public GameObject[] m_Poten_YesType;
	/// <summary>
	/// Exactly one is turned on per open and marks the mode: 0 potential enable (item 2), 1
	/// potential reset (item 3), 2 leadership (item 6), 3 leadership set by InitLeadershipBox with
	/// bInit true. PotenYes returns early for 3.
	/// </summary>
	public GameObject[] m_Poten_Sprite;
	public UILabel m_Poten_Item_Cnt;
	public UILabel m_Poten_Price;
	public UISprite m_Poten_Item_OnOff;
	/// <summary>
	/// True while the use-item toggle is on; each Init of box 3 sets it back to false.
	/// </summary>
	bool m_bPoten_Item;
	bool m_bScout_Item;
	GameObject m_Scout_Card;
	public GameObject m_Scout_Card_BG;
	/// <summary>
	/// Same two-state switch as m_Poten_YesType, read by MercenaryYse.
	/// </summary>
	public GameObject[] m_Scout_YesType;
	/// <summary>
	/// Index 0 marks scout employ (item 4), index 1 marks scout reset (item 5, chosen when
	/// InitScoutBox gets nInit 1).
	/// </summary>
	public GameObject[] m_Scout_Sprite;
	public UILabel m_Scout_Item_Cnt;
	public UISprite m_Scout_Item_OnOff;
	public UILabel m_Scout_Price;
	public CorrectionBar m_CorrectionBar;

	public GameObject[] m_Popup_Box;
	public GameObject m_SPRITE;

	public GameObject m_Success;
	public GameObject m_Fail;

	public GameObject[] m_Desc_OBJ;

	public UIProgressBar	m_ProgressBar;
	public UILabel			m_TitleName;
	/// <summary>
	/// True while the bar fills; the Yes, item and close handlers for box 3 return early while it
	/// is set.
	/// </summary>
	public bool				m_bProgress;
	/// <summary>
	/// Set by StartProgress and cleared only by InitBox, so CloseBtn knows whether a request ran
	/// since the box opened.
	/// </summary>
	public bool				m_bStart;

	/// <summary>
	/// Box index passed to InitBox, 3 or 4; ProgreesFinish uses it to pick which Yes button to
	/// swap, and CloseBtn copies it to m_nCardUpgradePopupTab.
	/// </summary>
	public int m_nType;
	public int m_nKey;

    public UILabel m_Desc;
    public UILabel m_Desc2;

	public GameObject m_ProgressBarEffect;
	
	public UILabel[] m_imageLabel;
	public UILabel[] m_ptnBtnLabel;
	public UILabel[] m_sctBtnLabel;
	public UILabel m_ptnBtnOkLabel;
	public UILabel m_sctBtnOkLabel;

	/// <summary>
	/// Filled by CheckExpectedValue and fed to the correction bar as its start value or gauge
	/// maximum.
	/// </summary>
	private float			expectedFailValue = 0.0f;

	/// <summary>
	/// Runs in two phases: idle until m_Net_Data.bNetCheck turns true, then filling the bar each
	/// step until it reaches 1. ProgreesFinish clears both m_bProgress and bNetCheck, so the popup
	/// goes back to idle without starting again.
	/// </summary>
	void  FixedUpdate()
	{
		if (m_bProgress)
		{
			if (m_ProgressBar.value >= 1.0f)
				ProgreesFinish();

			// The step size comes from m_stGage_Move.Move(), which StartProgress reseeds with a
			// random value each run. The increment is still added on the step that calls
			// ProgreesFinish.
			m_ProgressBar.value += Time.deltaTime * m_Utility.m_stGage_Move.Move();
		}
		else if (m_Net_Data.bNetCheck)
			StartProgress();
	}

	/// <summary>
	/// Shows only the box at index, which must be a valid index into m_Popup_Box. It then clears
	/// the previous result through SetProgress and starts the correction bar from the current
	/// expected fail value.
	/// </summary>
	void InitBox(int index)
	{
		// Clearing this flag lets the next MercenaryYse press through its guard.
		m_Net_Data.m_bMenu_Btn_Flag = false;

		for (int i = 0; i < m_Popup_Box.Length; ++i)
			m_Popup_Box[i].SetActive(false);
		m_Popup_Box[index].SetActive(true);
		m_SPRITE.SetActive(true);

		SetProgress();
		m_nType = index;
		m_bStart = false;
		m_ProgressBar.value = 0.0f;
		m_ProgressBar.gameObject.SetActive(false);
		m_CorrectionBar.gameObject.SetActive(true);

		CheckExpectedValue();

		m_CorrectionBar.Init_Correction( EnumList.eCORRECTION.MERCENARY_EMPLOY, expectedFailValue );
	}

	/// <summary>
	/// Computes 0.3 + 0.3·√n / 3 from the ChangeTeamFail count n, or 0 when n is zero or negative.
	/// For example, n = 1 gives 0.4, n = 4 gives 0.3 + 0.3·2/3 = 0.5, and n = 9 gives 0.6. There is
	/// no cap, so n = 100 gives 1.3.
	/// </summary>
	private void CheckExpectedValue()
	{
		int reportNum = Data_Base.PlayerData.GetInstance().ChangeTeamFail;
		expectedFailValue = 0.3f;

		if ( reportNum > 0 )
			expectedFailValue = (expectedFailValue + expectedFailValue*Mathf.Sqrt( reportNum ) / 3.0f);
		else
			expectedFailValue = 0.0f;
	}

    /// <summary>
    /// When bat is null the pitcher is drawn instead, so pit must then be non-null. With bInit true
    /// the box is in reset mode: item 3 count, a fixed price text and sprite 1. With bInit false it
    /// is in enable mode: item 2 count, a grade-based price and sprite 0. The card's grade is
    /// stored in m_nGrade for PotenItemBtn.
    /// </summary>
    public void InitPotenBox( BatterInfo bat, PitcherInfo pit, bool bInit )
    {
		m_Net_Data.m_fFailPer = 1f;
		m_ptnBtnLabel[0].text = m_BpText.GetStringWithKey( "imagelabel_text8" );
		m_ptnBtnLabel[1].text = m_BpText.GetStringWithKey( "imagelabel_text5" );
		m_ptnBtnOkLabel.text = m_BpText.GetStringWithKey( "User_UpGrade_label1" );
		InitBox(3);
		m_Desc.gameObject.SetActive(true);

		if (bat != null)
		{
			if (m_Poten_Card == null) {
				m_Poten_Card = m_DrawPlayerCard.DrawBatterCard( bat, m_Poten_Card_BG.transform,  null, 0, true, false, -1, false, true);
			} else {
				m_Poten_Card = m_DrawPlayerCard.DrawBatterCard( bat, m_Poten_Card_BG.transform, m_Poten_Card, 0, true, false, -1, false, true);
			}
			m_nGrade = bat.grade;
		} else {
			
			if (m_Poten_Card == null) {
				m_Poten_Card = m_DrawPlayerCard.DrawPitcherCard( pit, m_Poten_Card_BG.transform, null, 0, true, false, -1, false, true);
			} else {
				m_Poten_Card = m_DrawPlayerCard.DrawPitcherCard( pit, m_Poten_Card_BG.transform, m_Poten_Card, 0, true, false, -1, false, true);
			}
			m_nGrade = pit.grade;
		}

		if ( bInit )
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 3L ).nCount;
			m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text8", nCnt );
			m_TitleName.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text9" );
			m_Poten_Price.text = string.Format( "15,000" );
			m_Poten_Sprite[0].SetActive(false);
			m_Poten_Sprite[1].SetActive(true);
			m_Poten_Sprite[2].SetActive(false);
			m_Poten_Sprite[3].SetActive(false);
			m_Desc.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text37" );			
		}
		else
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 2L ).nCount;
			m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text10", nCnt );
			m_TitleName.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text11" );
			

			// GetPotenPrice can return the CB_UiJoinBtn_text1 text instead of a number. That text
			// is shown as it is, and only other values go through comma formatting.
			if (m_Card_Utill.GetPotenPrice( m_nGrade, false ) == m_BpText.GetStringWithKey("CB_UiJoinBtn_text1") )
				m_Poten_Price.text = m_Card_Utill.GetPotenPrice( m_nGrade, false );
			else
				m_Poten_Price.text = Util.Utility.ChangeStringCommaFormat( m_Card_Utill.GetPotenPrice( m_nGrade, false ));

			m_Poten_Sprite[0].SetActive(true);
			m_Poten_Sprite[1].SetActive(false);
			m_Poten_Sprite[2].SetActive(false);
			m_Poten_Sprite[3].SetActive(false);
			m_Desc.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text38" );		
		}
		
		// Each open starts with the item toggle off, matching the label and m_bPoten_Item.
		m_Poten_Item_OnOff.spriteName = string.Format("common_btn_ok2");
		m_imageLabel[0].text = m_BpText.GetStringWithKey( "imagelabel_text2" );
		m_Poten_YesType[0].SetActive(true);
		m_Poten_YesType[1].SetActive(false);
		m_bPoten_Item = false;
    }

    /// <summary>
    /// Refreshes only the count label: item 3 for reset mode (bInit true), otherwise item 2.
    /// </summary>
    public void InitPotenItem( bool bInit = false )
    {
		if ( bInit )
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 3L ).nCount;
			m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text8", nCnt );	
		}
		else
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 2L ).nCount;
			m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text10", nCnt );		
		}
    }

	/// <summary>
	/// Uses the same box 3 and card slot as the potential modes. With bInit true it shows a fixed
	/// count of 17 and sprite 3, and leaves m_Desc and the price label holding whatever text they
	/// last had. With bInit false it shows the item 6 count, the price_leadership_rare price and
	/// sprite 2. It does not update m_nGrade.
	/// </summary>
	public void InitLeadershipBox( StaffInfo staff, bool bInit )
	{
		InitBox(3);
		m_Desc.gameObject.SetActive(true);
		m_ptnBtnLabel[2].text = m_BpText.GetStringWithKey("imagelabel_text9");

		int	grade		= 0;

		if (m_Poten_Card == null) {
			m_Poten_Card = m_DrawPlayerCard.DrawCoachCard( staff, m_Poten_Card_BG.transform,  null, 0, true, false);
		} else {
			m_Poten_Card = m_DrawPlayerCard.DrawCoachCard( staff, m_Poten_Card_BG.transform,  m_Poten_Card , 0, true, false);
		}
		grade = staff.grade;

		if (bInit)
		{
			m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text12", 17 );
			m_TitleName.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text13" );
			m_Poten_Sprite[0].SetActive(false);
			m_Poten_Sprite[1].SetActive(false);
			m_Poten_Sprite[2].SetActive(false);
			m_Poten_Sprite[3].SetActive(true);
		}
		else
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 6L ).nCount;
			m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text14", nCnt );
			m_TitleName.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text15" );
			m_Desc.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text39" );

			m_Poten_Price.text = Util.Utility.ChangeStringCommaFormat( m_Database.m_stParameter.stPriceParam.price_leadership_rare.ToString() );
			m_Poten_Sprite[0].SetActive(false);
			m_Poten_Sprite[1].SetActive(false);
			m_Poten_Sprite[2].SetActive(true);
			m_Poten_Sprite[3].SetActive(false);
		}
		
		m_Poten_Item_OnOff.spriteName = string.Format("common_btn_ok2");
		m_imageLabel[0].text = m_BpText.GetStringWithKey( "imagelabel_text2" );
		m_Poten_YesType[0].SetActive(true);
		m_Poten_YesType[1].SetActive(false);
		m_bPoten_Item = false;
	}

	/// <summary>
	/// nInit 1 selects reset mode: item 5, the fixed price and sprite 1. Any other value selects
	/// employ mode: item 4, the price by card grade and sprite 0. m_bScout_Item is cleared before
	/// InitBox so the toggle starts off. When bat is null, pit is drawn and must be non-null.
	/// </summary>
	public void InitScoutBox( BatterInfo bat, PitcherInfo pit, int nInit )
	{
		m_Desc.gameObject.SetActive(true);
		m_sctBtnLabel[0].text = m_BpText.GetStringWithKey("imagelabel_text7");
        m_sctBtnLabel[1].text = m_BpText.GetStringWithKey("imagelabel_text6");
		m_sctBtnOkLabel.text = m_BpText.GetStringWithKey("User_UpGrade_label1");
		m_bScout_Item = false;
		InitBox(4);

		int grade = 0;

		if (bat != null)
		{
			if (m_Scout_Card == null) {
				m_Scout_Card = m_DrawPlayerCard.DrawBatterCard( bat, m_Scout_Card_BG.transform,  null, 0, true, false, -1, false, true);
			} else {
				m_Scout_Card = m_DrawPlayerCard.DrawBatterCard( bat, m_Scout_Card_BG.transform, m_Scout_Card, 0, true, false, -1, false, true);
			}
		    grade = bat.grade;
		}
		else
		{
			if (m_Scout_Card == null) {
				m_Scout_Card = m_DrawPlayerCard.DrawPitcherCard( pit, m_Scout_Card_BG.transform,  null, 0, true, false, -1, false, true);
			} else {
				m_Scout_Card = m_DrawPlayerCard.DrawPitcherCard( pit, m_Scout_Card_BG.transform, m_Scout_Card, 0, true, false, -1, false, true);
			}
		    grade = pit.grade;
		}

		if (nInit == 1)			// 파견
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 5L ).nCount;
			// A zero or negative count is shown as 0.
			if (0 >= nCnt)
				nCnt = 0;
			
			m_Scout_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text16", nCnt );
			m_TitleName.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text17" );
			m_Desc.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text40" );
			Get_Mercenary_Price(-1);
			m_Scout_Sprite[0].SetActive(false);
			m_Scout_Sprite[1].SetActive(true);
		}
		else
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 4L ).nCount;
			if (0 >= nCnt)
				nCnt = 0;
			
			m_Scout_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text18", nCnt );
			m_TitleName.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text19" );
			m_Desc.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text41" );
			Get_Mercenary_Price(grade);
			m_Scout_Sprite[0].SetActive(true);
			m_Scout_Sprite[1].SetActive(false);
			
		}
		
		m_Scout_Item_OnOff.spriteName = string.Format("common_btn_ok2");
		m_imageLabel[1].text = m_BpText.GetStringWithKey( "imagelabel_text2" );
		m_Scout_YesType[0].SetActive(true);
		m_Scout_YesType[1].SetActive(false);
	}
	
	/// <summary>
	/// Set only by InitPotenBox and read for potential prices in PotenItemBtn.
	/// </summary>
	private int m_nGrade = 0;

	/// <summary>
	/// 가격 얻음
	/// </summary>
	public void Get_Mercenary_Price(int grade)
	{
		// Maps card grade codes to positions in price_Scout: 1→0, 2→1, 3→2, 12→3, 11→4, 4→5. Any
		// other value, including -1, passes through unchanged. For example, grade 12 reads
		// price_Scout[3], and -1 falls to the fixed text below.
		switch (grade)
		{
		case 1:		grade = 0;		break;	// BS
		case 2:		grade = 1;		break;	// BA
		case 3:		grade = 2;		break;	// BB
		case 12:	grade = 3;		break;	// BSS	
		case 11:	grade = 4;		break;	// BSSS
		case 4:		grade = 5;		break;	// BDR
		}

		if (grade == -1)
			m_Scout_Price.text = "15,000";
		else
			m_Scout_Price.text = Util.Utility.ChangeStringCommaFormat( m_Database.m_stParameter.stPriceParam.price_Scout[grade].ToString() );
	}

	/// <summary>
	/// Returns the popup to the state before a request. bNetCheck and m_bSuccess are cleared here
	/// so FixedUpdate cannot start from an earlier reply and the result branches cannot see an
	/// earlier success.
	/// </summary>
	public void SetProgress()
	{
		m_bProgress = false;
		m_ProgressBarEffect.SetActive(false);

		m_Net_Data.bNetCheck = false;
		m_Success.SetActive(false);
		m_Fail.SetActive(false);
		m_ProgressBar.gameObject.SetActive(false);

		m_Net_Data.m_bSuccess = false;
		for (int i=0; i<m_Desc_OBJ.Length; i++)
		{
			if (m_Desc_OBJ[i] != null)
				m_Desc_OBJ[i].SetActive(true);
		}
	}

	/// <summary>
	/// The guard stops a second start while a run is active. Random.Range with int arguments picks
	/// 0 to 4, so each run seeds the gauge motion differently.
	/// </summary>
	void StartProgress()
	{
		if (m_bProgress)
			return;
		m_ProgressBar.value = 0.0f;
		m_bProgress = true;
		m_ProgressBarEffect.SetActive(true);
		
		m_Success.SetActive(false);
		m_Fail.SetActive(false);

		m_Utility.m_stGage_Move.Clear(UnityEngine.Random.Range(0, 5));
		m_bStart = true;
		for (int i=0; i<m_Desc_OBJ.Length; i++)
		{
			if (m_Desc_OBJ[i] != null)
				m_Desc_OBJ[i].SetActive(false);
		}
			
	}

	/// <summary>
	/// Reads m_Net_Data.m_bSuccess to choose the success or fail display and sound. It then
	/// switches the active box's Yes button to its result state, so the next Yes press takes the
	/// close-or-retry branch.
	/// </summary>
	void ProgreesFinish()
	{
		// Clearing the flag here reopens MercenaryYse, which set it when the request was sent.
		m_Net_Data.m_bMenu_Btn_Flag = false;

		bool bSuccess = false;
		if (m_Net_Data.m_bSuccess) {
			m_Success.SetActive(true);
			m_Desc.gameObject.SetActive(false);
			m_ProgressBar.gameObject.SetActive(false);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
			if(ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.TEAM)
			{
				TeamManagerment.GetInstance().checkChangePlayerNum();
			}
			bSuccess = true;

			// On success the correction gauge maximum is set to 1.0.
			m_CorrectionBar.SetGuageMax(  EnumList.eCORRECTION.MERCENARY_EMPLOY  , 1.0f );
		}
		else {
			m_Fail.gameObject.SetActive(true);
			m_Desc.gameObject.SetActive(false);
			m_ProgressBar.gameObject.SetActive(false);
			
			// For the scout box a failure plays the correction with true here and again with false
			// below, in that order.
			if ( m_nType == 4 )
				m_CorrectionBar.Play_Correction(  EnumList.eCORRECTION.MERCENARY_EMPLOY , true );

			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_19);

			// Re-reads ChangeTeamFail so the gauge maximum uses the count as it stands when the
			// result is shown.
			CheckExpectedValue();

			m_CorrectionBar.SetGuageMax(  EnumList.eCORRECTION.MERCENARY_EMPLOY  , expectedFailValue );

		}
		// Runs for both outcomes, with bSuccess choosing how the correction plays.
		m_CorrectionBar.Play_Correction( EnumList.eCORRECTION.MERCENARY_EMPLOY  , bSuccess );
		
		if (m_nType == 3)
		{
			m_Poten_YesType[0].SetActive(false);
			m_Poten_YesType[1].SetActive(true);
		}
		else if (m_nType == 4)
		{
			m_Scout_YesType[0].SetActive(false);
			m_Scout_YesType[1].SetActive(true);
		}
		m_bProgress = false;
		m_ProgressBarEffect.SetActive(false);
		m_Net_Data.bNetCheck = false;
	}

	/// <summary>
	/// 잠재력 창 - 아이템 On/Off
	/// </summary>
	public void PotenItemBtn()
	{
		// Ignored while the bar fills or once the result is shown. The active mode sprite selects
		// the item, and the method returns when none is held. If none of sprites 0 to 2 is active,
		// nIndex stays 0 and i stays 0.
		if (m_bProgress)
			return;

		if (m_Poten_YesType[1].activeSelf == true)
			return;

		long nIndex = 0;
		int i = 0;
		if (m_Poten_Sprite[0].activeSelf)	// 잠재력 활성화 아이템
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 2L ).nCount;
			if (0 >= nCnt)
				return;

			nIndex = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 2L ).nSerialIdx;
			i = 0;
		}
		else if (m_Poten_Sprite[1].activeSelf) // 잠재력 초기화 아이템
		{		
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 3L ).nCount;
			if (0 >= nCnt)
				return;

			nIndex = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 3L ).nSerialIdx;
			i = 1;
		}
		else if (m_Poten_Sprite[2].activeSelf)
		{		
			// 리더십 적용
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 6L ).nCount;
			if (0 >= nCnt)
				return;

			nIndex = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 6L ).nSerialIdx;
			i = 2;
		}
		
		// Turning the toggle off writes -1 as the item index and restores the mode's price.
		// Turning it on stores the item's serial index and shows GetPotenPrice with the item flag
		// true, whatever the mode.
		if (m_bPoten_Item) {		
			m_Card_Utill.m_stEnchantData.item_poten_index = -1;
			m_Poten_Item_OnOff.spriteName = string.Format("common_btn_ok2");
			m_imageLabel[0].text		=	m_BpText.GetStringWithKey( "imagelabel_text2" );
			m_bPoten_Item = false;

			switch (i)
			{
				case 0:
					if (m_Card_Utill.GetPotenPrice( m_nGrade, false ) == m_BpText.GetStringWithKey("CB_UiJoinBtn_text1") )
						m_Poten_Price.text = m_Card_Utill.GetPotenPrice( m_nGrade, false );
					else
						m_Poten_Price.text = Util.Utility.ChangeStringCommaFormat( m_Card_Utill.GetPotenPrice( m_nGrade, false ));
				break;
				case 1:
					m_Poten_Price.text = string.Format( "15,000" );;
				break;
				case 2:
					m_Poten_Price.text = Util.Utility.ChangeStringCommaFormat( m_Database.m_stParameter.stPriceParam.price_leadership_rare.ToString() );;
				break;
			}
		} else {
			m_Card_Utill.m_stEnchantData.item_poten_index = nIndex;
			m_Poten_Item_OnOff.spriteName = string.Format("common_btn_ok1");
			m_imageLabel[0].text		=	m_BpText.GetStringWithKey( "imagelabel_text1" );
			m_bPoten_Item = true;
			if (m_Card_Utill.GetPotenPrice( m_nGrade, true ) == m_BpText.GetStringWithKey("CB_UiJoinBtn_text1") )
				m_Poten_Price.text = m_Card_Utill.GetPotenPrice( m_nGrade, true );
			else
				m_Poten_Price.text = Util.Utility.ChangeStringCommaFormat( m_Card_Utill.GetPotenPrice( m_nGrade, true ));
		}
	}

	/// <summary>
	/// The first press, with YesType[0] active, sends the request for the mode and marks the player
	/// as unable to take PvP invites. The second press, after ProgreesFinish, lifts that mark. On
	/// success it closes the popup and refreshes the enchant popup on tab 3. On failure it resets
	/// for another try and turns the item off if none is left.
	/// </summary>
	public void PotenYes() {

		if (m_bProgress)
			return;

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
	    if (m_Poten_YesType[0].activeSelf) {
	        if (m_Poten_Sprite[0].activeSelf)
	        {
		        m_Desc.gameObject.SetActive(false);
		        m_ProgressBar.gameObject.SetActive(true);
		        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_POTENTIALENABLE);
	        }
	        else if (m_Poten_Sprite[1].activeSelf)
	        {
		        m_Desc.gameObject.SetActive(false);
		        m_ProgressBar.gameObject.SetActive(true);
		        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_POTENTIALINIT);
	        }
	        else if (m_Poten_Sprite[2].activeSelf)
	        {
		        m_Desc.gameObject.SetActive(false);
		        m_ProgressBar.gameObject.SetActive(true);
		        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LEADERSHIPENABLE);
	        }
	        else
		        return;
			// Reached only after one of the three requests above has been sent, since the final
			// else returns first.
			CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.STRENGTH );
		} else {
			CPacketProcessFunction.GetInstance().PvPInviteImpossable_End( PVPINVITE_IMPOSSABLE.STRENGTH );

			if (m_Net_Data.m_bSuccess)
			{
				for (int i=0; i<m_Popup_Box.Length; i++)
					m_Popup_Box[i].SetActive(false);
				m_SPRITE.SetActive(false);
				CardEnchantPopup.GetInstance().Reflashed();
				m_Net_Data.m_nCardUpgradePopupTab = 3;
				m_Card_Utill.m_stEnchantData.item_poten_index = -1;
				m_ProgressBar.gameObject.SetActive(false);
			    // A staff card (nType 2) also refreshes staff levels, but only when the team view
			    // is open.
			    if( m_Card_Utill.m_stEnchantData.nType == 2 )
			    {
			        if( ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.TEAM )
			        {
			            TeamManagerment.GetInstance().SetStaffLevel();
			        }
			    }
			}
			else
			{
				// SetProgress runs here so a failed attempt leaves no stale success flag or
				// pending network check.
				m_ProgressBar.value = 0.0f;
				m_Poten_YesType[0].SetActive(true);
				m_Poten_YesType[1].SetActive(false);
				SetProgress();
				if (m_Poten_Sprite[0].activeSelf) {
					int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 2L ).nCount;
					m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text10", nCnt );		
					if (0 >= nCnt) {
						m_Poten_Item_OnOff.spriteName = string.Format("common_btn_ok2");
						m_imageLabel[0].text = m_BpText.GetStringWithKey( "imagelabel_text2" );
						m_Card_Utill.m_stEnchantData.item_poten_index = -1;
						return;
					}
				}
				else if (m_Poten_Sprite[1].activeSelf)
				{
					int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 3L ).nCount;
					m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text8", nCnt );
					if (0 >= nCnt) {
						m_Poten_Item_OnOff.spriteName = string.Format("common_btn_ok2");
						m_imageLabel[0].text = m_BpText.GetStringWithKey( "imagelabel_text2" );
						m_Card_Utill.m_stEnchantData.item_poten_index = -1;
						return;
					}
				}
				else if (m_Poten_Sprite[2].activeSelf)
				{
					// 리더쉽
					int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 6L ).nCount;
					m_Poten_Item_Cnt.text = m_BpText.GetStringWithKey( "SubCardUpgradePopup_text14", nCnt );		
					if (0 >= nCnt) {
						m_Poten_Item_OnOff.spriteName = string.Format("common_btn_ok2");
						m_imageLabel[0].text = m_BpText.GetStringWithKey( "imagelabel_text2" );
						m_Card_Utill.m_stEnchantData.item_poten_index = -1;
						m_Poten_Price.text = Util.Utility.ChangeStringCommaFormat( m_Database.m_stParameter.stPriceParam.price_leadership_rare.ToString() );
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// The scout item toggle. It returns early when the mode has no item. Turning it off restores
	/// the price for the mode; turning it on shows the CB_UiJoinBtn_text1 text in place of a
	/// price.
	/// </summary>
	public void MercenaryItemBtn()
	{
		// The active scout sprite picks item 4 (employ) or item 5 (reset), and the method returns
		// when that item count is zero or less.
		long nIndex = 0;

		if (m_Scout_Sprite[0].activeSelf)
		{
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 4L ).nCount;
			if (0 >= nCnt)
				return;
			
			nIndex = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 4L ).nSerialIdx;
		}
		else
		{		
			int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 5L ).nCount;
			if (0 >= nCnt)
				return;
			
			nIndex = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 5L ).nSerialIdx;
		}
		
		if (m_bScout_Item) {		
			m_Card_Utill.m_stEnchantData.item_mercenary_index = -1;
			m_Scout_Item_OnOff.spriteName = string.Format("common_btn_ok2");
			m_imageLabel[1].text = m_BpText.GetStringWithKey("imagelabel_text2");
			m_bScout_Item = false;
			int nType = m_Card_Utill.m_stEnchantData.nType;
			// The grade is read from m_stEnchantData by its nType, 0 for batter and anything else
			// for pitcher, not from the card InitScoutBox drew, so both must describe the same
			// card.
			if (m_Scout_Sprite[1].activeSelf)
				Get_Mercenary_Price(-1);
			else if (0 == nType) // batter
				Get_Mercenary_Price( m_Card_Utill.m_stEnchantData.batter.grade );
			else
				Get_Mercenary_Price( m_Card_Utill.m_stEnchantData.pitcher.grade );
		} else {
			m_Card_Utill.m_stEnchantData.item_mercenary_index = nIndex;
			m_Scout_Item_OnOff.spriteName = string.Format("common_btn_ok1");
			m_imageLabel[1].text = m_BpText.GetStringWithKey( "imagelabel_text1" );
			m_bScout_Item = true;
			m_Scout_Price.text = m_BpText.GetStringWithKey( "CB_UiJoinBtn_text1" );
		}
	}

	/// <summary>
	/// The menu flag blocks repeated presses. It is set before the m_bProgress check, so a press
	/// while the bar fills stays blocked until ProgreesFinish, InitBox or CloseBtn clears it. The
	/// first phase sends the employ or reset request. The second phase closes the popup on success
	/// with tab 4, or resets the box on failure.
	/// </summary>
	public void MercenaryYse() {

		if (m_Net_Data.m_bMenu_Btn_Flag)
			return;

		m_Net_Data.m_bMenu_Btn_Flag = true;

		if (m_bProgress)
			return;

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
	    if (m_Scout_YesType[0].activeSelf) {
			m_Desc.gameObject.SetActive(false);
			m_ProgressBar.gameObject.SetActive(true);
	        if (m_Scout_Sprite[0].activeSelf) {
                Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MERCENARYEMPLOY);
	        } else {
                Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MERCENARYINIT);
	        }
			CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.STRENGTH );
		} else {
			m_ProgressBar.value = 0.0f;
			m_Net_Data.m_bMenu_Btn_Flag = false;
			CPacketProcessFunction.GetInstance().PvPInviteImpossable_End( PVPINVITE_IMPOSSABLE.STRENGTH );

			if (m_Net_Data.m_bSuccess)
			{
				for (int i=0; i<m_Popup_Box.Length; i++)
					m_Popup_Box[i].SetActive(false);
				m_SPRITE.SetActive(false);
				CardEnchantPopup.GetInstance().Reflashed();
				m_Net_Data.m_nCardUpgradePopupTab = 4;
				m_ProgressBar.gameObject.SetActive(false);
			}
			else
			{
				m_Desc.gameObject.SetActive(true);
				m_Scout_YesType[0].SetActive(true);
				m_Scout_YesType[1].SetActive(false);
				SetProgress();

				// After a failure the correction bar restarts from the recomputed expected value,
				// as InitBox does on open.
				CheckExpectedValue();
			    m_CorrectionBar.Init_Correction( EnumList.eCORRECTION.MERCENARY_EMPLOY, expectedFailValue );
	
				if (m_Scout_Sprite[0].activeSelf) {
					int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 4L ).nCount;
					// With no item left the toggle is forced off and the grade price is restored,
					// since the item can no longer lower the cost.
					if (0 >= nCnt) {
						m_Scout_Item_OnOff.spriteName = string.Format("common_btn_ok2");
						m_imageLabel[1].text = m_BpText.GetStringWithKey( "imagelabel_text2" );
						m_Card_Utill.m_stEnchantData.item_mercenary_index = -1;
						int nType = m_Card_Utill.m_stEnchantData.nType;
						if (0 == nType) // batter
							Get_Mercenary_Price( m_Card_Utill.m_stEnchantData.batter.grade );
						else
							Get_Mercenary_Price( m_Card_Utill.m_stEnchantData.pitcher.grade );
						return;
					}
					else
					{
						// While items remain, the stored index follows the toggle sprite: -1 when
						// it shows off, otherwise the current serial index of item 4.
						if (m_Scout_Item_OnOff.spriteName == "common_btn_ok2")
							m_Card_Utill.m_stEnchantData.item_mercenary_index = -1;
						else
							m_Card_Utill.m_stEnchantData.item_mercenary_index = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 4L ).nSerialIdx;
					}
				}
				else
				{
					int nCnt = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 5L ).nCount;
					if (0 >= nCnt) {
						m_Scout_Item_OnOff.spriteName = string.Format("common_btn_ok2");
						m_imageLabel[1].text = m_BpText.GetStringWithKey( "imagelabel_text2" );
						m_Card_Utill.m_stEnchantData.item_mercenary_index = -1;
						Get_Mercenary_Price(-1);
						return;
					}
					else
					{
						// Same rule for item 5 in reset mode.
						if (m_Scout_Item_OnOff.spriteName == "common_btn_ok2")
							m_Card_Utill.m_stEnchantData.item_mercenary_index = -1;
						else
							m_Card_Utill.m_stEnchantData.item_mercenary_index = m_UserInfo.DB_Get_UserInfo_UseItem( EnumList.eSEARCH_TYPE.INDEX, 5L ).nSerialIdx;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ignored while the bar fills. It hides every part of the popup and clears the menu flag. If a
	/// request ran since the box opened, it copies m_nType into m_nCardUpgradePopupTab. On success
	/// it also refreshes the enchant popup, and for a staff card (nType 2) it updates staff levels
	/// only when m_nTeamPage is 5.
	/// </summary>
	public void CloseBtn() {
		if (m_bProgress)
			return;

		m_Net_Data.m_bMenu_Btn_Flag = false;

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		for (int i=0; i<m_Popup_Box.Length; i++)
			m_Popup_Box[i].SetActive(false);
		m_SPRITE.SetActive(false);
		m_ProgressBar.gameObject.SetActive(false);
		m_Desc.gameObject.SetActive(false);
		m_CorrectionBar.gameObject.SetActive(false);

		if (m_bStart) {
			m_Net_Data.m_nCardUpgradePopupTab = m_nType;
			
			if (m_Net_Data.m_bSuccess) {
				CardEnchantPopup.GetInstance().Reflashed();
			    if( m_Card_Utill.m_stEnchantData.nType == 2 )
			    {
			        if( m_Card_Utill.m_nTeamPage == 5 )
			        {
			            TeamManagerment.GetInstance().SetStaffLevel();
			        }
			    }
			}
		}
	}

    public void CallbackCheckPlayer()
    {
    }

}
