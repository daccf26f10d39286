/*
 * Holds one row of skill slots and gets or shows/hides a slot by its index into m_skillitem.
 */
using UnityEngine;
using Data_Base;

public class Menu_BattleSkillItemTwo : MonoBehaviour 
{
	public Menu_BattleSkillItem[]		m_skillitem;
	
	public Menu_BattleSkillItem Get_Item( int _index ){ return m_skillitem[ _index ]; }
	public void Set_Active( int _index, bool _isActive )
	{
		m_skillitem[_index].gameObject.SetActive( _isActive );
	}
}
