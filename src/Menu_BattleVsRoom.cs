/*
 * Shows and hides the battle room. Each show hides the busy indicator, activates the object and
 * reruns the info and item/skill panel setup.
 */
using UnityEngine;

public class Menu_BattleVsRoom : MonoBehaviour {
	
	/*=======================================================*/
	// public
	/*=======================================================*/
	public Menu_BattleVsInfo 	m_vsinfo;			// Menu_BattleVsInfo
	public Menu_BattleVsItem	m_vsitem;			// Menu_BattleVsItem

	
	public void Show_BattleVsRoom( )
	{
		Indicator.GetInstance().Disabled();
		gameObject.SetActive(true);
		// initialize
		Init_BaseData();
	}
	
	public void Hide_BattleVsRoom( )
	{
		gameObject.SetActive(false);
	}
	
	public void Init_BaseData()
	{
		m_vsinfo.Init_BattleVs();
		m_vsitem.Init_BattleItemSkill();	// 페이지가 닫기고 열릴 때마다 초기화 해야하는 항목
	}
}
