/*
 * Row data for the donation grid: an item type code, an amount, and the Index and Priority that
 * IReuseItemData requires.
 */
using UnityEngine;
using NGUIUsage;

public class ClubPopupDonateItemData : IReuseItemData 
{
	public int itemType;
	public int donationCount;
	private int m_nIndex;
	private int m_nPriority;
	
	public int Index 
	{
		get { return m_nIndex; }
		set { m_nIndex = value; }
	}
	
	public int Priority 
	{
		get { return m_nPriority; }
		set { m_nPriority = value; }
	}
}
