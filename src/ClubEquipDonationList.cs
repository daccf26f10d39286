using UnityEngine;
using System;
using NGUIUsage;
using Data_Base;

/// <summary>
/// Item data for the reusable scroll view; m_nEquipIndex is the equipment index shown and also
/// becomes the item's object name.
/// </summary>
public class ClubEquipDonationListData : IReuseItemData
{
	public int m_nEquipIndex;
	int m_nIndex;
	public int Index { get { return m_nIndex; } set { m_nIndex = value; } }
	
	int m_nPriority;
	public int Priority { get { return m_nPriority; } set { m_nPriority = value; } }
}

public class ClubEquipDonationList : UIReuseScrollViewItem
{
	GameObject m_EquipOBJ = new GameObject();
	EquipCard m_EquipCard = new EquipCard();

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public override void UpdateData(IReuseItemData itemData) 
	{
		// The item is renamed to the equipment index so a click can read back which item it is.
		ClubEquipDonationListData cuData = itemData as ClubEquipDonationListData;

		name = string.Format("{0}", cuData.m_nEquipIndex);

		// When m_EquipCard is null the card is loaded first and then drawn for this item.
		if(m_EquipCard == null)
		{
			m_EquipOBJ = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/EquipItemList");
			m_EquipCard = m_EquipOBJ.GetComponent<EquipCard>();
		}
		m_EquipCard.InitWearCard_new(gameObject, 0, 0, false, cuData.m_nEquipIndex);
	}

	public void CallBack_select()
	{
		
	}
}
