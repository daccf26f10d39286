/*
 * Drives the stadium upgrade popup, which shows rewards, price and visit time for the current and
 * next level, sends the level-up request, animates the result and updates the stored stadium
 * level. OnEnable fills the panel, and CallBackLevelUpBtn checks gold before sending the web
 * request. FixedUpdate then acts as a state machine on Net_Data.bNetCheck and the two progress
 * flags. StarProgress starts the bar and schedules Sucess or Fail, the bar fills to 1 on success
 * or to m_fFailPer on failure, and Reflashed ends that phase and raises the level on success.
 * Pressing the button again in its end state resets the panel through OnEnable.
 */
using UnityEngine;
using Data_Base;
using EnumList;
using Util;
using Network_Web;

public class StadiumUpPopup : MonoBehaviour
{	
	public UILabel[]		m_NormalText;
	public UISprite			m_CloseBtnAlpha;
	public GameObject		m_OkBtnAlpha;
	public CorrectionBar	m_CorrectionBar;
	public GameObject[]		m_ThisGetItem;
	public GameObject[]		m_NextGetItem;
	public UILabel[] 		m_ThisGetItemCnt;
	public UILabel[] 		m_NextGetItemCnt;
	public UILabel[] 		m_Level;
	public UILabel 			m_GetGold;
	public UIProgressBar	m_ProgressBar;
	public GameObject[]		m_ButtonType;
	public GameObject[]		m_Sucess;
	public UILabel[]		m_stadiumTime;
	public GameObject		m_CloseBtn;
	public GameObject[]		m_Effect;

	/// <summary>
	/// m_bProgress is set while the bar fills and m_bProgress2 once it has finished; both false
	/// means idle or waiting for the response.
	/// </summary>
	public bool				m_bProgress;
	public bool				m_bProgress2;
	public float			m_fNextTime;

	/// <summary>
	/// Set when a request is sent and cleared only by the end-state button, so each cycle sends at
	/// most one request.
	/// </summary>
	bool					m_bStart;

	/// <summary>
	/// Passed to the correction bar as its starting value and, after a failure, as its maximum.
	/// </summary>
	float					m_level_expected_percent;

	Color color = new Color(255,255,255);
	Color color2 = new Color(125,125,125);

	void Start () {
	
	}
	
	void OnEnable () {

		for (int i = 0; i < m_NormalText.Length; i++) {
			m_NormalText[i].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("STADIUMUPBOX_DESC_0", i);
		}

		int type;
		int value;
		int count;
		
		// Level 10 and above counts as the maximum: the popup closes and a max-level notice opens
		// instead.
		int level = Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel;

		if(level >= 10){
			MAX_LEVEL();
			return;
		}

		// Each level has five reward slots, and a slot with value 0 is empty and hidden. Rows
		// level and level+1 give this level's and the next level's rewards.
		for (int i = 0; i < 5; i++) {

			type = PlayerData.GetInstance().m_stSocialItem[level].nType[i];
			value = PlayerData.GetInstance().m_stSocialItem[level].nValue[i];

			if(value != 0){
				m_ThisGetItem[i].SetActive(true);
				count = PlayerData.GetInstance().m_stSocialItem[level].nCount[i];
				m_ThisGetItemCnt[i].text = string.Format("{0}",  Utility.GetItemBasicName(type, value, count));
			}else{
				m_ThisGetItem[i].SetActive(false);
			}
		}

		for (int i = 0; i < 5; i++) {
			
			type = PlayerData.GetInstance().m_stSocialItem[level+1].nType[i];
			value = PlayerData.GetInstance().m_stSocialItem[level+1].nValue[i];
			
			if(value != 0){
				m_NextGetItem[i].SetActive(true);
				count = PlayerData.GetInstance().m_stSocialItem[level+1].nCount[i];
				m_NextGetItemCnt[i].text = string.Format("{0}",  Utility.GetItemBasicName(type, value, count));
			}else{
				m_NextGetItem[i].SetActive(false);
			}
		}

		m_Level[0].text = string.Format("{0}", level);
		
		// At level 9 the next level is the last, so it is shown as MAX. The price always comes
		// from entry level-1, so levels here start at 1.
		if(level >= 9){
			m_Level[1].text = string.Format("MAX");
			m_GetGold.text = Utility.ChangeStringCommaFormat(PlayerData.GetInstance().m_stStadiumLevelUpList[level-1].price.ToString());
		}else{
			m_Level[1].text = string.Format("{0}", level+1);
			m_GetGold.text = Utility.ChangeStringCommaFormat(PlayerData.GetInstance().m_stStadiumLevelUpList[level-1].price.ToString());
		}
		
		// Clearing bNetCheck and both flags makes FixedUpdate wait until bNetCheck becomes true
		// again.
		Net_Data.GetInstance().bNetCheck = false;
		m_bProgress = false;
		m_bProgress2 = false;
		m_fNextTime = 0.0f;

		int nHour;
		int nMin;
		int nTime;
		
		// Visit time is in minutes and is split into hours and minutes: 135 gives 2 h 15 min.
		// Entry level-1 is the current level, entry level the next.
		nTime = PlayerData.GetInstance().m_stSocial_VisitTimeList[level-1].fTime;
		nHour = nTime / 60;
		nMin = nTime - nHour * 60;
		m_stadiumTime[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("StadiumUpPopup_text2",nHour, nMin);
		
		nTime = PlayerData.GetInstance().m_stSocial_VisitTimeList[level].fTime;
		nHour = nTime / 60;
		nMin = nTime - nHour * 60;
		m_stadiumTime[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("StadiumUpPopup_text2",nHour, nMin);

		SetExpectedValue (level);
		m_CorrectionBar.Init_Correction (eCORRECTION.STADIUM_UP, m_level_expected_percent);
	}

	void SetExpectedValue(int nLevel){

		// The base rate is the table value over 100000, raised by itself times sqrt(failures):
		// rate 5000 with 4 failures gives 0.05 + 0.05 × 2 = 0.15. With no recorded failures the
		// value is 0.
		int nFail = PlayerData.GetInstance().StadiumUpgradeFail;
		int nSurpassRate = Database.GetInstance().m_StadiumLevelFail[nLevel-1];
		
		m_level_expected_percent = nSurpassRate / 100000.0f;

		if(nFail > 0){
			m_level_expected_percent = m_level_expected_percent + m_level_expected_percent * Mathf.Sqrt(nFail);
		}else{
			m_level_expected_percent = 0;
		}
	}
	
	void Update () {
	
	}
	
	void FixedUpdate()
	{
		// The first branch starts the result phase once; later frames take the second branch until
		// Reflashed sets m_bProgress2.
		if(Net_Data.GetInstance().bNetCheck && !m_bProgress && !m_bProgress2)
		{
			StarProgress();
		}
		else if(Net_Data.GetInstance().bNetCheck && m_bProgress && !m_bProgress2)
		{
			
			// The bar stops at 1.0 on success, or at the server-given m_fFailPer on failure.
			if(Net_Data.GetInstance().m_bSuccess)
			{
				if(m_ProgressBar.value >= 1.0f)
				{
					Reflashed();
					return;
				}
				
			}
			else
			{
				if(m_ProgressBar.value >= Net_Data.GetInstance().m_fFailPer)
				{
					Reflashed();
					return;
				}
			}
			
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the fill speed depends
			// on the gauge mover reset in StarProgress.
			m_ProgressBar.value += Time.deltaTime * Utility.GetInstance().m_stGage_Move.Move();
		}
	}

	public void CallBackLevelUpBtn()
	{
		// Sucess and Fail show m_ButtonType[1], so this branch acknowledges a result. It resets
		// the panel and reruns OnEnable for the new level, which closes into the max-level notice
		// at 10.
		if(m_ButtonType[1].activeSelf)
		{// end

			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

			m_bProgress = false;
			m_bProgress2 = false;
			m_ProgressBar.gameObject.SetActive(false);

			m_Sucess[0].SetActive(false);
			m_Sucess[1].SetActive(false);
			m_ButtonType[0].SetActive(true);
			m_ButtonType[1].SetActive(false);
			m_NormalText[1].gameObject.SetActive(true);	

			m_bStart = false;

			m_CloseBtn.SetActive(true);

			m_CorrectionBar.Stop_Correction();

			OnEnable();
		}
		else
		{
			if(m_bProgress || m_bProgress2)
			{
				return;
			}

			if(Net_Data.GetInstance().bNetCheck && m_bProgress && !m_bProgress2)
			{
				return;
			}

			// Blocks a second request while the first is pending.
			if(m_bStart)
			{
				return;
			}

			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

			int Level = Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel;

			// Level is reused to hold the price; at level 10 it stays 10 and is compared with gold
			// as it is.
			if(Level == 10){
				m_CorrectionBar.Init_Correction (eCORRECTION.NONE, 0);
			}else{
				Level = PlayerData.GetInstance().m_stStadiumLevelUpList[Level - 1].price;
			}

			// With too little gold, sets the buy tab to 1, opens the shortage popup whose button
			// runs PriceBuyEvent, and sends nothing.
			if(Level > UserInfo.GetInstance().m_stUserInfo.nGuny)
			{
				Net_Data.GetInstance().m_nPricebuyTab = 1;
				PopupBox.GetInstance().SetPopupBox_TypeA ( BpTextResourceManager.GetInstance ().GetStringWithKey("ui_itemTab_text8"),
				                                          BpTextResourceManager.GetInstance ().GetStringWithKey("LACK_MONEY_0"),
				                                          "common2_icon_nono", string.Empty, PopupCtrl.GetInstance().PriceBuyEvent);

				return;
			}

			// Hides the close button so the popup stays open until the result arrives.
			m_CloseBtn.SetActive(false);
			m_bStart = true;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_STADIUMLEVELUP);
		}
	}
	
	void StarProgress()
	{
		m_ProgressBar.value = 0.0f;
		m_bProgress = true;
		m_ProgressBar.gameObject.SetActive(true);
		m_NormalText[1].gameObject.SetActive(false);
		
		m_CloseBtnAlpha.color = color2;
		m_OkBtnAlpha.SetActive(true);

		// Random.Range with ints excludes the upper bound, so the gauge mover is reset with a
		// value from 0 to 4.
		Utility.GetInstance().m_stGage_Move.Clear(Random.Range(0,5));

		m_Effect[0].SetActive(false);
		m_Effect[1].SetActive(false);

		if(Net_Data.GetInstance().m_bSuccess){
			m_Effect[0].SetActive(true);
			// The result panel appears after a fixed 2.4 s, whether or not the bar has reached its
			// end.
			Invoke("Sucess", 2.4f);
		}else{
			m_Effect[1].SetActive(true);
			Invoke("Fail", 2.4f);
		}
	}

	void Reflashed()
	{
		// Moves from the filling phase to the finished phase, so FixedUpdate stops driving the
		// bar; on success, this is where the stored level goes up.
		m_bProgress = false;
		m_bProgress2 = true;

		if(Net_Data.GetInstance().m_bSuccess)
		{
			Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel ++;
		}
	}

	void Sucess()
	{
		m_Sucess[0].SetActive(true);
		m_Sucess[1].SetActive(false);
		
		m_NormalText[1].gameObject.SetActive(false);
		m_ButtonType[0].SetActive(false);
		m_ButtonType[1].SetActive(true);

		m_CloseBtnAlpha.color = color;
		m_OkBtnAlpha.SetActive(false);
		m_ProgressBar.gameObject.SetActive(false);
		
		FriendManagementDriven.GetInstance().InitStadiumPrefabText();
		
		Sound_Control.GetInstance().SetVibration();

		// The level read here includes the increment only if Reflashed has already run.
		int nLevel = Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel;

		if(nLevel < 10){
			m_CorrectionBar.SetGuageMax(eCORRECTION.STADIUM_UP, 1.0f);
			m_CorrectionBar.Play_Correction(eCORRECTION.STADIUM_UP, true);
		}

		// At level 9 and above after a success, a chat boast with the level is sent.
		if(nLevel >= 9){

			string sMessage = BpTextResourceManager.GetInstance().GetStringWithKey("chat_stadium_maxlevel_text1", nLevel);
		
			CNetworkManager.GetInstance().m_netsend.Send_Boast(0, sMessage);

		}	
	}
	
	void Fail()
	{
		m_Sucess[0].SetActive(false);
		m_Sucess[1].SetActive(true);
		
		m_NormalText[1].gameObject.SetActive(false);
		m_ButtonType[0].SetActive(false);
		m_ButtonType[1].SetActive(true);
		
		m_CloseBtnAlpha.color = color;
		m_OkBtnAlpha.SetActive(false);
		m_ProgressBar.gameObject.SetActive(false);

		int level = Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel;		
		// Recomputes the expected value so the gauge maximum reflects the failure count PlayerData
		// now holds.
		SetExpectedValue (level);
	
		m_CorrectionBar.SetGuageMax(eCORRECTION.STADIUM_UP, m_level_expected_percent);
		m_CorrectionBar.Play_Correction(eCORRECTION.STADIUM_UP, false);

		FriendManagementDriven.GetInstance().InitStadiumPrefabText();	
	}

	public void CloseBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		// The popup index is this object's name.
		PopupBox.GetInstance().DeletePopup(int.Parse(base.name));

		if(m_bProgress || m_bProgress2)
		{
			// If the popup is closed on success while the bar is still filling, Reflashed has not
			// run, so the level is raised here. Once m_bProgress2 is set, it has already been
			// raised.
			if(m_bProgress && Net_Data.GetInstance().m_bSuccess)
			{
				Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel += 1;
			}		
			
			FriendManagementDriven.GetInstance().InitStadiumPrefabText();

			return;
		}

		if(Net_Data.GetInstance().bNetCheck && m_bProgress && !m_bProgress2)
		{
			if(Net_Data.GetInstance().m_bSuccess)
			{
				Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel += 1;
			}
			
			FriendManagementDriven.GetInstance().InitStadiumPrefabText();
			
			return;
		}
	}
	
	public void MAX_LEVEL()
	{		
		// Closes this popup and opens a notice with the max-level icon.
		PopupBox.GetInstance().DeletePopup(int.Parse(base.name));
		PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
		                                         BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text10"), string.Empty, "common2_max_level", null);
	}
	
	
	
	
	
}
