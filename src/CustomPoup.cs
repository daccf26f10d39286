/*
 * Shows a scrolling team picker built from the teams recorded in PlayerData's year/team check
 * table, plus a leading "no team" entry. Start parks the popup off screen at x 1000, builds the
 * list and logos, fills the scroll after 0.1 s, then after 0.5 s resets the scroll bar and brings
 * the popup into view. Centering an entry updates the selected team, and OK sends it to
 * HaveItemPage before the item-use web request.
 */
using UnityEngine;
using NGUIUsage;
using Data_Base;
using Util;
using System.Collections.Generic;

public class CustomPoup : MonoBehaviour 
{
	public UIDraggablePanel2 m_Scroll_team;
	public UIDraggablePanel2 m_Scroll_year;
	public UICenterOnChild m_Grid_team;
	public UICenterOnChild m_Grid_year;
	public UIScrollBar m_ScrollBar_team;
	public UIScrollBar m_ScrollBar_year;
		
	public UILabel[] m_SelectText;
	public UILabel m_DescText;
	
	public GameObject m_tempTeam;
	public GameObject m_tempYear;
	
	private bool m_bAutoBtn = false;
	
	private Texture[] m_TeamLogo;

	/// <summary>
	/// Client team index of the centered entry, or -1 when the "no team" entry is centered.
	/// </summary>
	private int m_Teamidx = -1;
	private int m_Yearidx = -1;
	
	private List<int> m_nTeamList = new List<int>();
	
	/// <summary>
	/// Replaced in InitTeamYearData by the real entry count.
	/// </summary>
	private int m_nTeamMax = 19;
	private int m_nYearMax = 33;

	void Start ()
	{		
		this.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
		
		m_Grid_team.onCenter = callbackTeam;
		m_Scroll_team.onDragStarted = callbackScrollTeam;
		
		m_DescText.text = BpTextResourceManager.GetInstance().GetStringWithKey("AutoLineUp_text1");
		m_Teamidx = -1;

		m_bAutoBtn = false;

		m_tempTeam.SetActive(false);
		
		InitTeamYearData();
		
		Invoke("InitTeamScroll", 0.1f);
		Invoke("SetScrollBar", 0.5f);

	}

	void Update ()
	{
		
	}

	/// <summary>
	/// Entries are client team index plus one, so 0 stays free for the "no team" entry added first.
	/// Only indices below 18 are kept, without duplicates. For example, checked client indices 3
	/// and 0 give [0, 4, 1], which sorts to [0, 1, 4] with a count of 3. A year counts once if it
	/// has any nonzero team.
	/// </summary>
	public void InitTeamYearData()
	{
		int i, j;

		int nYear = 0;
		bool bisHaveTeam = false;
		
		bool[] bcheck = new bool[50];
		PlayerData data = PlayerData.GetInstance();
		
		m_nTeamList.Add(0);

		for(i=0; i<data.bookYearCount; i++)
		{
			bisHaveTeam = false;
			for(j=0; j<data.bookTeamCount; j++)
			{
				if(PlayerData.GetInstance().m_nCheckYear[i,j] != 0)
				{
					int idx = Database.GetInstance().GetTeamIndexDBToClient(data.m_nCheckYear[i,j]);
					if(idx < 18)
						if(m_nTeamList.Contains(idx+1) == false)
							m_nTeamList.Add(Database.GetInstance().GetTeamIndexDBToClient(data.m_nCheckYear[i,j])+1);
					
					bisHaveTeam = true;
				}
			}
			
			if(bisHaveTeam == true)
				nYear++;
		}
			
		m_nTeamList.Sort(Sort_TeamIndex);
		
		m_nTeamMax = m_nTeamList.Count;
		m_nYearMax = nYear + 1;
		
		m_TeamLogo = new Texture[m_nTeamMax];

		for(i=0; i<m_nTeamMax; i++)
		{
			// Entry values are shifted back by one for the logo lookup, so the leading 0 passes
			// -1.
			m_TeamLogo[i] = AssetBundleManager.GetInstance().LoadAsset_Texture(
				SingleTeamData.GetInstance().m_stTeamInfo.TeamLogo(m_nTeamList[i]-1, true));
		}
	}

	/// <summary>
	/// Plain ascending order, keeping the 0 entry first.
	/// </summary>
	private int Sort_TeamIndex(int st1, int st2)
	{
		if(st1 > st2)
		{
			return 1;
		}
		else if(st1 < st2)
		{
			return -1;
		}
		return 0;
	}

	public void InitTeamScroll()
	{
		GameObject scr = null;
		
		m_Scroll_team.Init(m_nTeamMax, delegate(UIListItem item, int index) {
			
			scr = item.Target;
			// Names each item by its list index, which callbackTeam parses to find the team.
			scr.name = index.ToString();
			
			scr.transform.localScale = Vector3.one;
			
			scr.GetComponent<AutoLineUpData>().SetTeam(m_nTeamList[index], m_TeamLogo[index], m_nTeamMax, false);
			
		}, 1.0f);
		
		m_Grid_team.Recenter();
		
		m_ScrollBar_team.value = 0.0f;
	}

	public void SetScrollBar()
	{	
		m_ScrollBar_team.value = 0.0f;
		m_Grid_team.Recenter();
		
		this.transform.localPosition = new Vector3(0.0f, 0.0f, -600.0f);
		
		Indicator.GetInstance().Disabled();
	}

	public void callbackTeam(GameObject obj)
	{		
		int idx = int.Parse(obj.name);
		int teamidx = m_nTeamList[idx]-1;

		// The sound plays only when the selection actually changes, in either branch.
		if(m_nTeamList[idx] == 0)
		{
			if(m_Teamidx != -1)
				Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF_2_24);
			
			m_SelectText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text19");
			m_Teamidx = -1;
		}
		else
		{
			if(m_Teamidx != teamidx)
				Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF_2_24);
			
			m_SelectText[0].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_name_text1", teamidx);
			m_Teamidx = teamidx;
		}
		
		// The temporary marker shows only for index 0 or a multiple of the count, which is the "no
		// team" slot.
		if(int.Parse(obj.name)%m_nTeamMax == 0)
		{
			m_tempTeam.SetActive(true);
		}
		else
		{
			m_tempTeam.SetActive(false);
		}
	}

	public void callbackScrollTeam()
	{
		m_tempTeam.SetActive(false);

	}

	/// <summary>
	/// The popup's object name is its PopupBox key. Events are re-enabled only when no buy popup is
	/// open, and -1 is sent when no team is chosen.
	/// </summary>
	public void Button_OK_00()
	{
		PopupBox.GetInstance().DeletePopup(int.Parse(this.name));

		if(HaveItemPage.GetInstance().m_BuyPopupKey == -1)
			HaveItemPage.GetInstance().WebEnableEvent(EnumList.eENABLE_EVENT.EnableOn_Event);
				
		HaveItemPage.GetInstance().m_CustomKey = m_Teamidx;	
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMCARD);
		
		
	}
	
	public void Button_Cancel_00()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

		PopupBox.GetInstance().DeletePopup(int.Parse(this.name));

		// Events are re-enabled only when the item view is active.
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
		{
			HaveItemPage.GetInstance().WebEnableEvent(EnumList.eENABLE_EVENT.EnableOn_Event);
		}
	}
}
