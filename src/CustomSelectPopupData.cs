/*
 * Row data for the custom team list: team index, selected flag, row name and the popup that
 * receives clicks, plus the Index and Priority the reuse grid needs.
 */
using UnityEngine;

using NGUIUsage;

public class CustomSelectPopupData : IReuseItemData 
{
	public int m_nIdex;
	public bool m_bSelect;
	public string m_strName;
	
	public GameObject m_Target;
	
	private int m_nIndex;
	private int m_nPriority;
	
	public int Index 
	{
		get 
		{ 
			return m_nIndex;
		}
		set 
		{
			m_nIndex = value;
		}
	}
	
	public int Priority 
	{
		get 
		{
			return m_nPriority;
		}
		set 
		{ 
			m_nPriority = value;
		}	 
	}
}
