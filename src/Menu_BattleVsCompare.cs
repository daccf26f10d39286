/*
 * Comparison panel between the player's team and the rival team. Showing it resets to the INFO tab
 * without a sound and fills localized headers, plus ability labels when m_ImageLabel is set.
 * Change_VscompareState shows one of three sub-panels and hides the other two. It plays the tab
 * sound only for clicks, then Set_TapBtn restyles the tabs to match. The three tab clicks route
 * through Change_VscompareState, and exit hides only this panel.
 */
using Data_Base;
using UnityEngine;

public class Menu_BattleVsCompare : MonoBehaviour
{
	public Menu_BattleVsCompareInfo			m_compare_info;
	public Menu_BattleVsCompareBatter		m_compare_batter;
	public Menu_BattleVsComparePitcher		m_compare_pitcher;
	
	/// <summary>
	/// Set_TapBtn pairs entry i with the state whose integer value is i. This array and
	/// m_compare_btn therefore need at least three entries in that order.
	/// </summary>
	public GameObject[]						m_Uifx_BaseButton;
	public UIButton[]						m_compare_btn;
	
	public void Show_BattleVsCompare()
	{
		Indicator.GetInstance().Disabled();
		gameObject.SetActive( true );
		Init_BattleVsCompare();
	}
	
	public void Hide_BattleVsCompare()
	{
		gameObject.SetActive( false );
	}
	
	void OnEnable()
	{
	}

	private void Init_BattleVsCompare()
	{
		// Passes true so opening the panel does not play the tab sound.
		Change_VscompareState( VSCOMPARE_STATE.INFO, true );

		// This label is set only when a SeasonBattleModePage instance exists.
		if(SeasonBattleModePage.GetInstance() != null)
		{	
			CB_Util.GetInstance ().LabelManegement(gameObject, "BattlePage_New_label10", 19);
		}
		
		
		UILabel baseLabel = null;
		baseLabel = ObjectTools.findChild<UILabel>(gameObject, "myteamlabel000", true);
		if(baseLabel != null)
			baseLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_TeamInfo_label2");

		baseLabel = ObjectTools.findChild<UILabel>(gameObject, "otherteamlabel000", true);
		if(baseLabel != null)
			baseLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_label5");


		// When m_ImageLabel is false these three diagram labels are neither filled nor activated.
		if(Director.MenuDirector.GetInstance().m_ImageLabel)
		{
			// A one-element array serves as a holder reused for each of the three lookups.
			UILabel[] label = { null };
			label[0] = ObjectTools.findChild<UILabel>(gameObject, "00_ability_diagramLabel_atk", true);
			if(label[0] != null)
			{
				label[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_label31");
				label[0].gameObject.SetActive(true);
			}
			label[0] = null;
			label[0] = ObjectTools.findChild<UILabel>(gameObject, "00_ability_diagramLabel_def", true);
			if(label[0] != null)
			{
				label[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text0");
				label[0].gameObject.SetActive(true);
			}
			label[0] = null;
			label[0] = ObjectTools.findChild<UILabel>(gameObject, "00_ability_diagramLabel_ball", true);
			if(label[0] != null)
			{
				label[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label1");
				label[0].gameObject.SetActive(true);
			}
		}
	}
	
	private void Set_TapBtn( VSCOMPARE_STATE _state )
	{
		int i = 0;
		
		// For a state whose value is 1, tab 1 gets its effect and common_tab_btn_2, while tabs 0
		// and 2 get common_tab_btn_1 with effects off.
		for( i=0; i<3; i++ )
		{
			if( (int)_state == i )
			{
				m_Uifx_BaseButton[i].SetActive( true );
				m_compare_btn[i].normalSprite = "common_tab_btn_2";
				m_compare_btn[i].hoverSprite  = "common_tab_btn_2";
			}
			else
			{
				m_Uifx_BaseButton[i].SetActive( false );
				m_compare_btn[i].normalSprite = "common_tab_btn_1";
				m_compare_btn[i].hoverSprite  = "common_tab_btn_1";
			}
		}
	}
	
	private void Change_VscompareState( VSCOMPARE_STATE _state, bool _isInit = false )
	{
		switch( _state )
		{
		case VSCOMPARE_STATE.INFO:
			m_compare_info.Show_BattleVsCompareInfo();
			m_compare_batter.Hide_BattleVsCompareBatter();
			m_compare_pitcher.Hide_BattleVsComparePitcher();
			if( _isInit == false )
				Sound_Control.GetInstance().Play_MultySound(  CM_SOUND.MEFF11 );
			break;
			
		case VSCOMPARE_STATE.BATTER:
			m_compare_info.Hide_BattleVsCompareInfo();
			m_compare_batter.Show_BattleVsCompareBatter();
			m_compare_pitcher.Hide_BattleVsComparePitcher();
			if( _isInit == false )
				Sound_Control.GetInstance().Play_MultySound(  CM_SOUND.MEFF11 );
			break;
			
		case VSCOMPARE_STATE.PITCHER:
			m_compare_info.Hide_BattleVsCompareInfo();
			m_compare_batter.Hide_BattleVsCompareBatter();
			m_compare_pitcher.Show_BattleVsComparePitcher();
			if( _isInit == false )
				Sound_Control.GetInstance().Play_MultySound(  CM_SOUND.MEFF11 );
			break;
		}
		
		// Runs after every switch. A state outside the three cases changes no panel and leaves
		// every tab unselected.
		Set_TapBtn( _state );
	}
	
#region Line Script
	
	public void Click_CompareTap1()
	{
		Change_VscompareState( VSCOMPARE_STATE.INFO, false );
	}
	
	public void Click_CompareTap2()
	{
		Change_VscompareState( VSCOMPARE_STATE.BATTER, false );
	}
	
	public void Click_CompareTap3()
	{
		Change_VscompareState( VSCOMPARE_STATE.PITCHER, false );
	}
	
	/// <summary>
	/// Hides only this panel and plays the exit sound; the parent screen's state is not touched
	/// here.
	/// </summary>
	public void Click_ExitCompare()
	{
		Hide_BattleVsCompare();
		Sound_Control.GetInstance().Play_MultySound(  CM_SOUND.MEFF_2_21 );
	}
#endregion
}
