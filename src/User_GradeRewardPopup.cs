/*
 * Builds a two-tab reward list popup for user level and honor level, using GradeRewardList rows.
 * OnEnable sets the title and tab labels and instantiates 19 rows into each m_Grid entry, flagging
 * the row for the level after the current one. It runs on every enable. Start sets the panel depth
 * from the numeric GameObject name and, after a short delay, scrolls the user list toward the
 * player's level. The tab callbacks swap the button sprites and which tab panel is active.
 */
using UnityEngine;
using Data_Base;
using Util;

public class User_GradeRewardPopup : MonoBehaviour {
	public 	UIScrollView 	m_Scroll;
	public 	UIScrollBar 	m_ScrollBar;
	public 	UIScrollView 	m_HonorScroll;
	public 	UIScrollBar 	m_HonorScrollBar;
	public 	UIGrid[] 		m_Grid;
	public 	UILabel 		m_TitleName;
	public 	UISprite[] 		m_TabButton;
	public 	UILabel[] 		m_TabName;
	public 	GameObject[] 	m_TabPanel;
	
	void OnEnable() {
		int loop;
		int nMaxRewardGrade = 19;
				
		m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text7");
		m_TabName[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("ChallengePopup_label5");
		m_TabName[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("honorgrade_text3");
		
		GameObject basicObject = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/GradeRewardList"));
		GameObject instListObject = null;
		
		for(loop=0; loop<nMaxRewardGrade; loop++ ) {
			PlayerData.stLEVEL_UP_PRESENT	cLevelUp = PlayerData.GetInstance ().GetLevelUpPresent( loop + 1 );
			
			instListObject			= Instantiate( basicObject, Vector3.zero, m_Grid[0].transform.rotation );
			instListObject.transform.parent = m_Grid[0].transform;
			instListObject.transform.localScale		= Vector3.one;
			instListObject.transform.localPosition	= Vector3.zero;
			
			// True only for the row showing level nLevel+1, the next level to reach. For example,
			// nLevel 3 flags the fourth row.
			if( loop + 1 == (UserInfo.GetInstance().m_stUserInfo.nLevel + 1) ) {
				instListObject.GetComponent<GradeRewardList>().Set_Item( true, cLevelUp._type, cLevelUp._index, cLevelUp._count, loop + 1 );
			}
			else {
				instListObject.GetComponent<GradeRewardList>().Set_Item( false, cLevelUp._type, cLevelUp._index, cLevelUp._count, loop + 1 );
			}
		}	
	
		// Both resets in OnEnable act on m_ScrollBar; m_HonorScrollBar is not set here.
		m_ScrollBar.value = 0;

		nMaxRewardGrade = 19;
		for(loop=0; loop<nMaxRewardGrade; loop++ ) {
			PlayerData.stLEVEL_UP_PRESENT cLevelUp = PlayerData.GetInstance ().GetHonorLevelUpPresent( loop + 1 );

			instListObject			= Instantiate( basicObject, Vector3.zero, m_Grid[1].transform.rotation );
			instListObject.transform.parent = m_Grid[1].transform;
			instListObject.transform.localScale		= Vector3.one;
			instListObject.transform.localPosition	= Vector3.zero;
			
			// Same rule for the honor list: the flagged row is the one for honor level
			// nHonorLevel+1.
			if(loop + 1 == ( UserInfo.GetInstance().m_stUserInfo.nHonorLevel + 1) ) {
				instListObject.GetComponent<GradeRewardList>().Set_HonorItem( true, cLevelUp._type, cLevelUp._index, cLevelUp._count, loop + 1 );
			}
			else {
				instListObject.GetComponent<GradeRewardList>().Set_HonorItem( false, cLevelUp._type, cLevelUp._index, cLevelUp._count, loop + 1  );
			}						
		}		
		m_ScrollBar.value = 0;		
	}
	void Start() {
		// Set_ScrollBar_00 runs 0.03 s later. int.Parse throws if the GameObject name is not
		// numeric.
		Invoke ("Set_ScrollBar_00", 0.03f);
		m_Scroll.panel.depth = int.Parse( name ) + 1;
	}
	void Set_ScrollBar_00() {
		// Uses a scale of level / 12, so level 6 gives 0.5 and level 12 gives 1.
		m_ScrollBar.value 		= UserInfo.GetInstance().m_stUserInfo.nLevel / 12.0f;
	}
	void Set_ScrollBar_01() {
		// Honor counterpart on the same scale, applied to m_ScrollBar.
		m_ScrollBar.value = UserInfo.GetInstance().m_stUserInfo.nHonorLevel / 12.0f;
	}
	public void CallBack_UserTab() {
		// When m_TabPanel is unassigned nothing happens, not even the sound.
		if( m_TabPanel != null ) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);	
			
			// The selected tab gets common_tab_btn_1 and the other gets common_tab_btn_2; the
			// panels toggle through SetActive instead of being moved.
			m_TabButton[0].spriteName = string.Format("common_tab_btn_1");
			m_TabButton[1].spriteName = string.Format("common_tab_btn_2");
			m_TabPanel[0].SetActive( true );
			m_TabPanel[1].SetActive( false );
		}
	}
	public void CallBack_HonorTab() {
		if( m_TabPanel != null ) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);	
			
			m_TabButton[0].spriteName = string.Format("common_tab_btn_2");
			m_TabButton[1].spriteName = string.Format("common_tab_btn_1");
			
			m_TabPanel[0].SetActive( false );
			m_TabPanel[1].SetActive( true );
		}
	}
}
