/*
 * Lists the player's custom team entries in a reuse grid, tracks one selected row and, on Yes,
 * passes that entry's raw team index to HaveItemPage before the item-use web request. Each row is
 * named by its position, and SelectCover reads that name to move the selection cover between rows.
 */
using UnityEngine;
using NGUIUsage;
using Data_Base;

public class CustomSelectPopup : MonoBehaviour
{
	public UILabel[] m_Text;
	public UISprite m_BackGround;
	public GameObject m_CloseButton;
	
	public UIReuseGrid m_UIReuseGrid;
	public UIPanel m_panel;
	
	int m_nSelect;
	void Start ()
	{
		// The object name is the PopupBox key, which also serves as the panel depth.
		m_panel.depth = int.Parse(this.name);
		
		// Starting at 0 means Yes without any tap uses the first entry.
		m_nSelect = 0;
		Set_TeamLogo();
		
		Util.Utility.GetInstance().SetLabel(this.gameObject, "00_Text", "TeamChangePopup_label0");
	}

	void Update ()
	{
	}

	public void Set_TeamLogo()
	{
		PlayerData data = PlayerData.GetInstance();
		Database dbData = Database.GetInstance();
		TeamData teamData = TeamData.GetInstance();
		UserInfo userinfo = UserInfo.GetInstance();
		
		int ncount = data.m_CustomData.Count;
		m_UIReuseGrid.ClearItem(false);
		
		
		for(int i=0; i<ncount; i++)
		{
			CustomSelectPopupData element = new CustomSelectPopupData();
			element.m_Target = this.gameObject;
			element.m_bSelect = false;
			
			// "tw" shows the stored team index as is, "kr" converts it through the database, and
			// any other locale leaves m_nIdex at 0.
			if(Game_Setting.Get_Local() == "tw")
			{
				element.m_nIdex = data.m_CustomData[i].m_nTeamIdx;
			}
			else if(Game_Setting.Get_Local() == "kr")
			{
				element.m_nIdex = dbData.GetTeamIndexDBToClient(data.m_CustomData[i].m_nTeamIdx);
			}
			element.m_strName = string.Format("{0}",i);
					
			m_UIReuseGrid.AddItem(element, false);
		}
		
		m_UIReuseGrid.UpdateAllItemData();
	}

	/// <summary>
	/// The old row is cleared and the new one marked; each is written back through ReplaceItem so
	/// both rows redraw.
	/// </summary>
	public void SelectCover(GameObject _Button)
	{
		int idx = int.Parse(_Button.name);

		if(m_nSelect != -1)
		{
			CustomSelectPopupData element =  (CustomSelectPopupData)m_UIReuseGrid.GetItemData(m_nSelect);
			element.m_bSelect = false;
			m_UIReuseGrid.ReplaceItem(element, m_nSelect, true);
		}

		m_nSelect = int.Parse(_Button.name);

		CustomSelectPopupData newElement =  (CustomSelectPopupData)m_UIReuseGrid.GetItemData(m_nSelect);
		newElement.m_bSelect = true;
		m_UIReuseGrid.ReplaceItem(newElement, m_nSelect, true);

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
	}

	public void CallBack_Yes()
	{
		if(m_nSelect == -1)
		{
			return;
		}

		Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));

		if(HaveItemPage.GetInstance().m_BuyPopupKey == -1)
			HaveItemPage.GetInstance().WebEnableEvent(EnumList.eENABLE_EVENT.EnableOn_Event);
		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);	
		
		// Sends the raw stored index, not the converted value shown in the row.
		HaveItemPage.GetInstance().m_CustomKey = PlayerData.GetInstance().m_CustomData[m_nSelect].m_nTeamIdx;	
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMCARD);
	}
	
	public void CallBack_No()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));

		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
		{
			HaveItemPage.GetInstance().WebEnableEvent(EnumList.eENABLE_EVENT.EnableOn_Event);
		}
		
	}
}
