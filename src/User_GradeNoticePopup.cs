/*
 * Shows a two-tab popup for the player's user level and honor level. Each tab has a progress
 * gauge, a percentage label, a grade icon and name, and a scrolling list of 19 level-up reward
 * rows. Start does nothing, so the first call to either tab callback fetches the text and asset
 * managers and runs Init. Init fills the fixed labels, computes both gauge widths into endUser and
 * endHonor, builds both reward lists through Init_Grade and schedules a delayed scroll. Later tab
 * calls reuse the stored widths and only swap which tab is shown.
 */
using UnityEngine;
using Data_Base;
using Util;

public class User_GradeNoticePopup : MonoBehaviour {
	public UIScrollBar[] m_ScrollBar;
	public UIPanel[] m_TabPanel;
	public GameObject[] m_Grid;
	public GameObject[] m_TabOBJ;
	public UISprite[] m_TabButton;
	public UISprite m_ExpIcon, m_exp_gage;
	public UISprite m_GradeIcon;
	public UILabel[] m_GradeText;
	
	private BpTextResourceManager m_BpText;
	private AssetBundleManager m_AB_Mgr;
	/// <summary>
	/// Gauge widths in pixels out of a 176-pixel bar. They are computed once in Init and read by
	/// the tab callbacks to set the gauge and the percentage label.
	/// </summary>
	private float endHonor, endUser;
	
	/// <summary>
	/// Set by Init, so the tab callbacks can tell whether the lazy first-time setup has already
	/// run.
	/// </summary>
	private bool bStart;
	/// <summary>
	/// One flag per tab (0 user, 1 honor), so the scroll bar jumps to the player's level only the
	/// first time that tab is shown.
	/// </summary>
	private bool[] m_bTab = new bool[2];
	
	/// <summary>
	/// Adds num modulo 0.1^a to num. With a = 1 and num = 50, the remainder is below 0.1, so the
	/// result stays just above 50; callers treat the results as approximate floats.
	/// </summary>
	public double roun(double num,int a){
		return num+(num%System.Math.Pow(0.1,a));
	}
	void Start() {			
		
	}
	void Init() {
		bStart        = true;
		m_bTab [0] = false;
		m_bTab [1] = false;
		
		m_GradeText [0].text = m_BpText.GetStringWithKey("ChallengePopup_label5");
		m_GradeText [1].text = m_BpText.GetStringWithKey("honorgrade_text3");
		m_GradeText [5].text = m_BpText.GetStringWithKey("grade_rewardtext2");
		m_GradeText [6].text = m_BpText.GetStringWithKey("newusergrade_text7");
		// Both tab panels draw one depth above the popup key taken from the GameObject name;
		// int.Parse throws if that name is not numeric.
		m_TabPanel [0].depth = m_TabPanel [1].depth = int.Parse (name) + 1;
		
		int level = UserInfo.GetInstance().m_stUserInfo.nLevel;
		int nCurExp = UserInfo.GetInstance().m_stUserInfo.nExp;
		int nCurExpMax = UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
		int nNextExp = UserInfo.GetInstance().m_stUserInfo.nNextExp;
		// Width of the current level band in exp. When the next threshold equals the current one,
		// the exp gained past the threshold is used as the band instead.
		int expRange = nNextExp-nCurExpMax;
		if( expRange == 0 ) expRange = nCurExp-nCurExpMax;
		
		// Scaled by 100 so gageExp is the percentage through the band. Example: curMax 100, next
		// 200 and cur 150 give 5000 / 100, about 50.
		float nowExp = (float)(nCurExp-nCurExpMax) * 100;
		float gageExp;
		
		gageExp = (float)roun(nowExp/expRange,1);
		
		// A player exactly at the next threshold gets an empty gauge. Otherwise the percentage
		// maps onto 176 pixels, so 50% gives a width of about 88.
		if( (nCurExp-nNextExp) == 0 ) endUser = 0;
		else endUser = (float)roun(176*gageExp*0.01f,1);

		
		int honorLevel = UserInfo.GetInstance().m_stUserInfo.nHonorLevel;
		int nHonorCurExp = UserInfo.GetInstance().m_stUserInfo.nHonorExp;
		int nHonorCurExpMax = UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;
		int nHonorNextExp = UserInfo.GetInstance().m_stUserInfo.nHonorNextExp;
		// The honor gauge follows the same steps as the user gauge above, using the honor exp
		// fields.
		int honorExpRange = nHonorNextExp-nHonorCurExpMax;
		if( honorExpRange == 0 ) honorExpRange = nHonorCurExp-nHonorCurExpMax;
		
		
		float nowHonorExp = (float)(nHonorCurExp-nHonorCurExpMax) * 100;
		float gageHonorExp;
		
		gageHonorExp = (float)roun(nowHonorExp/honorExpRange,1);
		
		if( (nHonorCurExp-nHonorNextExp) == 0 ) endHonor = 0;
		else endHonor = (float)roun(176*gageHonorExp*0.01f,1);

		Init_Grade ();
		// Delayed so that it runs after Init_Grade has reset both scroll bars to 0, leaving them
		// at the player's positions.
		Invoke ("Set_ScrollBar_00", 0.03f);
	}
	void Set_ScrollBar_00() {
		// The position is level / 15.6, so level 0 sits at the top and level 8 lands at about
		// 0.51.
		m_ScrollBar[0].value = UserInfo.GetInstance().m_stUserInfo.nLevel / 15.6f;
		m_ScrollBar[1].value = UserInfo.GetInstance().m_stUserInfo.nHonorLevel / 15.6f;
	}
	public void Init_Grade() {
		int loop;
		// Both lists show rewards for levels 1 to 19, and index 18 is the last row.
		int nMaxRewardGrade = 19;
		int nMaxRewardGradeIndex = nMaxRewardGrade - 1;
		
		bool bLine = false;
		EnumList.eREWARD_LIST_TYPE _type;
		
		GameObject basicObject;
		basicObject = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/User_GradeRewardItem"));
		GameObject instListObject = null;
		
		_type = EnumList.eREWARD_LIST_TYPE.USER_LEVEL;
		// Row loop shows level loop+1 and is compared with nLevel. Rows below nLevel are unmasked
		// with the effect, the row equal to nLevel is unmasked without it, and later rows are
		// masked. Example: at nLevel 3, levels 1–3 glow, level 4 is plain and levels 5–19 are
		// locked.
		for(loop=0; loop<nMaxRewardGrade; loop++ ) {
			PlayerData.stLEVEL_UP_PRESENT _cLevelUp = PlayerData.GetInstance().GetLevelUpPresent( loop + 1 );
			
			instListObject = Instantiate(basicObject, Vector3.zero, m_Grid[0].transform.rotation);
			instListObject.transform.parent = m_Grid[0].transform;
			instListObject.transform.localScale = Vector3.one;
			instListObject.transform.localPosition = Vector3.zero;
			
			bLine = true;
			// bLine is passed as bLast, which turns on the item's plus marker, so the final row
			// has no marker.
			if( loop == nMaxRewardGradeIndex ) bLine = false;
			
			if( loop == UserInfo.GetInstance().m_stUserInfo.nLevel ) {
				instListObject.GetComponent<User_GradeRewardItem>().Set_Item( false, false, bLine, _cLevelUp._type, _cLevelUp._index, _cLevelUp._count, loop + 1, _type );
			}
			else if( loop < UserInfo.GetInstance().m_stUserInfo.nLevel ) {
				instListObject.GetComponent<User_GradeRewardItem>().Set_Item( false, true, bLine, _cLevelUp._type, _cLevelUp._index, _cLevelUp._count, loop + 1, _type );
			}
			else {
				instListObject.GetComponent<User_GradeRewardItem>().Set_Item( true, false, bLine, _cLevelUp._type, _cLevelUp._index, _cLevelUp._count, loop + 1, _type );
			}
		}

		nMaxRewardGrade = 19;
		nMaxRewardGradeIndex = nMaxRewardGrade - 1;
		// The honor list is built the same way under m_Grid[1]. It compares rows against
		// nHonorLevel and fills them through Set_HonorItem.
		for(loop=0; loop<nMaxRewardGrade; loop++ ) {
			PlayerData.stLEVEL_UP_PRESENT _cLevelUp = PlayerData.GetInstance().GetHonorLevelUpPresent( loop + 1 );
			
			instListObject = Instantiate(basicObject, Vector3.zero, m_Grid[1].transform.rotation);
			instListObject.transform.parent = m_Grid[1].transform;
			instListObject.transform.localScale = Vector3.one;
			instListObject.transform.localPosition = Vector3.zero;
			
			bLine = true; if( loop == nMaxRewardGradeIndex ) bLine = false;
			
			if( loop == UserInfo.GetInstance().m_stUserInfo.nHonorLevel ) {
				instListObject.GetComponent<User_GradeRewardItem>().Set_HonorItem( false, false, bLine, _cLevelUp._type, _cLevelUp._index, _cLevelUp._count, loop + 1 );
			}
			else if( loop < UserInfo.GetInstance().m_stUserInfo.nHonorLevel ) {
				instListObject.GetComponent<User_GradeRewardItem>().Set_HonorItem( false, true, bLine, _cLevelUp._type, _cLevelUp._index, _cLevelUp._count, loop + 1 );
			}
			else {
				instListObject.GetComponent<User_GradeRewardItem>().Set_HonorItem( true, false, bLine, _cLevelUp._type, _cLevelUp._index, _cLevelUp._count, loop + 1 );
			}						
		}

		// Resets both bars to the top. The delayed Set_ScrollBar_00 scheduled in Init moves them
		// afterwards.
		m_ScrollBar [0].value = m_ScrollBar[1].value = 0f;
	}
	public void CallBack_UserTab() {
		// The first call to either tab runs Init without a sound; later calls only play the click
		// sound before updating the tab.
		if(!bStart) {
			m_BpText		= BpTextResourceManager.GetInstance();
			m_AB_Mgr		= AssetBundleManager.GetInstance();
			Init();

		} else Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);		

		int level = UserInfo.GetInstance ().m_stUserInfo.nLevel;
		string sName = m_BpText.GetStringIndexWithKey("EQUIP_BUY_LIMIT_0",level);

		// The icon index is one above the level and formatted with two digits, so level 4 shows
		// "PlayerGrade_05".
		m_GradeIcon.spriteName = string.Format("PlayerGrade_{0:00}", level+1);
		m_GradeText [2].text = m_BpText.GetStringWithKey("ChallengePopup_label5");
		m_GradeText [4].text = sName;
		
		// The shown tab sits at local y -25, and the other is moved down to y -1000.
		m_TabOBJ[0].transform.localPosition = new Vector3(0,-25,0);
		m_TabOBJ[1].transform.localPosition = new Vector3(0,-1000,0);
		
		m_TabButton [0].spriteName = string.Format("common_tab_btn_2");
		m_TabButton [1].spriteName = string.Format("common_tab_btn_1");
		// Turns the stored width back into a whole percentage, so a width of 88 shows "50%".
		m_GradeText[3].text = string.Format("{0}%", (int)(endUser*100/176));		
		m_exp_gage.width = (int)endUser;
		
		// Only the first visit to this tab moves the scroll bar, so later visits keep wherever the
		// user scrolled.
		if (!m_bTab[0]) {
			m_bTab[0] = true;
			m_ScrollBar[0].value = UserInfo.GetInstance().m_stUserInfo.nLevel/15.6f;
		}
	}
	/// <summary>
	/// Mirror of CallBack_UserTab for the honor level. It uses the honor icon, the honor text keys
	/// and endHonor, with the tab positions and button sprites swapped.
	/// </summary>
	public void CallBack_HonorTab() {
		if(!bStart) {
			m_BpText		= BpTextResourceManager.GetInstance();
			m_AB_Mgr		= AssetBundleManager.GetInstance();
			Init();

		} else Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);		

		int level = UserInfo.GetInstance ().m_stUserInfo.nHonorLevel;
		string sName = m_BpText.GetStringIndexWithKey("usergrade_text1",level);
		
		m_GradeIcon.spriteName = string.Format("HonorGrade_{0:00}", level+1);
		m_GradeText [2].text = m_BpText.GetStringWithKey("honorgrade_text3");
		m_GradeText [4].text = sName;
		
		m_TabOBJ[0].transform.localPosition = new Vector3(0,-1000,0);
		m_TabOBJ[1].transform.localPosition = new Vector3(0,-25,0);
		
		m_TabButton [0].spriteName = string.Format("common_tab_btn_1");
		m_TabButton [1].spriteName = string.Format("common_tab_btn_2");
		m_GradeText[3].text = string.Format("{0}%", (int)(endHonor*100/176));		
		m_exp_gage.width =  (int)endHonor;

		if (!m_bTab[1]) {
			m_bTab[1] = true;
			m_ScrollBar[1].value = UserInfo.GetInstance().m_stUserInfo.nHonorLevel/15.6f;
		}
	}
	void CallBack_Close() {
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
		
		// Removes the popup registered under this key and the entry one above it; the name must
		// parse as an integer.
		int popupKey = int.Parse(name);
		
		PopupBox.GetInstance().DeletePopup(popupKey);
		PopupBox.GetInstance().DeletePopup(popupKey + 1);
	}
}
