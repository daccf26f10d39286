/*
 * Shows a popup with two centered scroll lists, one of teams and one of book years, and reports
 * the chosen pair for an automatic line-up. Each list starts with an entry that means no filter.
 * Start builds the team and year data from PlayerData, then fills the lists and restores the last
 * saved choice on short delays while the popup sits off screen. Centering an item fires
 * callbackTeam or callbackYear, which keep m_Teamidx, m_Yearidx and the labels in step. The OK
 * button saves both choices to PlayerPrefs and hands them to TeamManagerment.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;
using Data_Base;
using System;

public class AutoLineUpPopup : MonoBehaviour 
{
	public UIDraggablePanel2	m_Scroll_team;
	public UIDraggablePanel2	m_Scroll_year;
	public UICenterOnChild		m_Grid_team;
	public UICenterOnChild		m_Grid_year;
	public UIScrollBar			m_ScrollBar_team;
	public UIScrollBar			m_ScrollBar_year;
	public UILabel[]			m_SelectText;
	public UILabel				m_DescText;
	public GameObject			m_tempTeam;
	public GameObject			m_tempYear;

	private bool				m_bAutoBtn;
	private int					m_nTeamCountMax;
	private int					m_nYearCountMax;
	private int[]				m_nBookYear;
	/// <summary>
	/// Holds client team index + 1 for each team that has cards, so 0 is reserved for the no-filter
	/// entry and stays first after the ascending sort.
	/// </summary>
	private List<int>			m_nTeamList = new List<int>();
	private Texture[] 			m_TeamLogo;


	/// <summary>
	/// Client team index of the centered team, or -1 for the no-filter entry.
	/// </summary>
	private int					m_Teamidx = -1;
	/// <summary>
	/// The book year value itself, not its slot, or -1 for the no-filter entry.
	/// </summary>
	private int					m_Yearidx = -1;
	// Use this for initialization
	void Start () 
	{
		// Parks the popup off screen until SetScrollBar has restored the saved positions and moves
		// it back to the origin.
		transform.localPosition = new Vector3(1000f, 0f, 0f);

		m_Grid_team.onCenter = callbackTeam;
		m_Grid_year.onCenter = callbackYear;
		
		m_Scroll_team.onDragStarted = callbackScrollTeam;
		m_Scroll_year.onDragStarted = callbackScrollYear;
		
		m_DescText.text = BpTextResourceManager.GetInstance().GetStringWithKey("AutoLineUp_text1");

		m_Teamidx = -1;
		m_Yearidx = -1;

		m_bAutoBtn = false;

		m_tempTeam.SetActive(false);
		m_tempYear.SetActive(false);
		InitTeamYearData();

		// SetScrollBar runs later than the list builders, so both lists exist when their scroll
		// values are set.
		Invoke("InitTeamScroll", 0.1f);
		Invoke("InitYearScroll", 0.1f);
		Invoke("SetScrollBar", 0.5f);
	}
	public void InitTeamYearData()
	{
		int i, j;
		int counts = 0;
		bool bFlag = false;

		m_nTeamList.Add(0);

		PlayerData stPlayerdata = PlayerData.GetInstance();
		
		for( i = 0; i < stPlayerdata.bookYearCount; i++ )
		{
			bFlag = false;
			for(j = 0; j < stPlayerdata.bookTeamCount; j++)
			{
				// A nonzero cell is a database team id that is converted to a client index and
				// added once. A year counts toward m_nYearCountMax when any team has a card in it.
				if(PlayerData.GetInstance().m_nCheckYear[i, j] != 0)
				{
	
					int nTeamIndex = Database.GetInstance().GetTeamIndexDBToClient(stPlayerdata.m_nCheckYear[i, j]);
					if(m_nTeamList.Contains(nTeamIndex+1) == false)
					{
						m_nTeamList.Add(Database.GetInstance().GetTeamIndexDBToClient(stPlayerdata.m_nCheckYear[i, j]) + 1);
					}
					bFlag = true;
				}
			}
			if( bFlag )
			{
				counts++;
			}		
		}
		m_nTeamList.Sort(Sort_TeamIndex);
		m_nTeamCountMax = m_nTeamList.Count;
		// Adds one slot for the no-filter entry, so three years with cards give four year slots.
		m_nYearCountMax = counts + 1;

		m_TeamLogo = new UnityEngine.Texture[m_nTeamCountMax];
		for( i = 0; i < m_nTeamCountMax ; i++ )
		{
			m_TeamLogo[i] = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.TeamLogo(m_nTeamList[i] -1, true ));
		}

		// The book years with cards, oldest first, so slot n shows m_nBookYear[Length - n]: with book
		// years 1982, 2013 and 2014, slot 1 shows 2014 and slot 3 shows 1982.
		m_nBookYear = stPlayerdata.m_BookYear;
	}
	/// <summary>
	/// Gives ascending integer order for List.Sort.
	/// </summary>
	int Sort_TeamIndex(int st1, int st2)
	{
		if(st1 > st2)
		{
			return 1;
		}
		else if(st1 < st2)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}
	public void InitTeamScroll()
	{
		GameObject scr = null;

		m_Scroll_team.Init(m_nTeamCountMax, delegate(UIListItem item, int index) 
		{	
			scr = item.Target;
			
			// The item name carries its slot so the center callbacks can parse it back.
			scr.name = index.ToString();
			
			scr.transform.localScale = Vector3.one;
			
			scr.GetComponent<AutoLineUpData>().SetTeam(m_nTeamList[index], m_TeamLogo[index], m_nTeamCountMax, true );

		}, 1f );
		
		m_Grid_team.Recenter();
	}
	
	public void InitYearScroll()
	{
		GameObject scr = null;
		
		m_Scroll_year.Init(m_nYearCountMax, delegate(UIListItem item, int index) 
		{	
			scr = item.Target;
			
			scr.name = index.ToString();
			
			scr.transform.localScale = Vector3.one;

			// Index 0 is the "all" entry; every other index counts back from the newest book year.
			if(index%m_nYearCountMax == 0)
			{
				scr.GetComponent<AutoLineUpData>().SetYear(BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text19") , index );
			}
			else
			{
				scr.GetComponent<AutoLineUpData>().SetYear( string.Format("{0}", m_nBookYear[m_nBookYear.Length - index%m_nYearCountMax] ), index  );
			}
			
		}, 1f );
		
		m_Grid_year.Recenter();
	}

	/// <summary>
	/// Restores the choice Button_OK_00 stored: the team as client index + 1 and the year as its
	/// slot, with 0 meaning no filter for both.
	/// </summary>
	public void SetScrollBar()
	{
		int nTeamPos = 0, nYearPos = 0;

		if(PlayerPrefs.HasKey("AutoLineUp_Team"))
		{
			nTeamPos = PlayerPrefs.GetInt("AutoLineUp_Team");
		}
		if(PlayerPrefs.HasKey("AutoLineUp_Year"))
		{
			nYearPos = PlayerPrefs.GetInt("AutoLineUp_Year");
		}
		
		// Maps the saved team's slot to a 0..1 scroll value: slot 2 of 5 teams gives 2 / 4 = 0.5.
		m_ScrollBar_team.value = Mathf.Max(0, m_nTeamList.IndexOf(nTeamPos)) / (m_nTeamCountMax - 1.0f);
		
		// Year slot 1 of four slots gives 1 / 3.
		m_ScrollBar_year.value = nYearPos / (m_nYearCountMax - 1.0f);
		
		// A saved team of 0 becomes -1, the no-filter index.
		m_Teamidx = nTeamPos - 1;
		m_Yearidx = (nYearPos == 0)? -1 : m_nBookYear[m_nBookYear.Length - nYearPos];
		
		if( nTeamPos == 0 )
		{
			m_tempTeam.SetActive(true);
		}
		else
		{
			m_tempTeam.SetActive(false);
		}
		
		if( nYearPos % m_nYearCountMax == 0 )
		{
			m_tempYear.SetActive(true);
		}
		else
		{
			m_tempYear.SetActive(false);	
		}

		// Turning both lists off and on again makes Unity run their disable and enable handling
		// after the values change.
		m_Scroll_team.gameObject.SetActive(false);
		m_Scroll_year.gameObject.SetActive(false);

		m_Scroll_team.gameObject.SetActive(true);		
		m_Scroll_year.gameObject.SetActive(true);	

		// Brings the popup on screen now that the lists show the saved choice.
		transform.localPosition = Vector3.zero;
		
		Indicator.GetInstance().Disabled();

		TeamManagerment.GetInstance().m_bAutoFlag = false;
	}

	public void callbackTeam(GameObject obj)
	{
		// Reads the slot from the item name set in InitTeamScroll.
		int idx = int.Parse( obj.name );
		int nTeamIndex = m_nTeamList[idx] - 1;
				
		if( m_nTeamList[idx] == 0 )
		{
			if( m_Teamidx != -1 )
			{
				Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF_2_24);
			}
			m_SelectText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text19");
			m_Teamidx = -1;
		}
		else
		{
			// The click sound plays only when the centered team differs from the current
			// selection.
			if( m_Teamidx != nTeamIndex )
			{
				Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF_2_24);
			}

			m_SelectText[0].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_name_text1", nTeamIndex );
			m_Teamidx = nTeamIndex;
		}

		// m_tempTeam is shown only while the no-filter slot is centered; callbackScrollTeam hides
		// it when a drag starts.
		if( int.Parse(obj.name) % m_nTeamCountMax == 0)
		{
			m_tempTeam.SetActive(true);
		}
		else
		{
			m_tempTeam.SetActive(false);
		}
	}

	public void callbackYear(GameObject obj)
	{
		int idx = int.Parse( obj.name);
	
		if( idx % m_nYearCountMax == 0 )
		{
			if( m_Yearidx != -1 )
			{
				Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF_2_24);
			}

			m_SelectText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text19");
			m_Yearidx = -1;
		}
		else
		{
			if( m_Yearidx != m_nBookYear[m_nBookYear.Length - idx%m_nYearCountMax])
			{
				Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF_2_24);
			}

			m_SelectText[1].text = string.Format("{0}", m_nBookYear[m_nBookYear.Length - idx%m_nYearCountMax]);
			// Stores the year itself: slot 1 with years 1982, 2013, 2014 gives 2014.
			m_Yearidx = m_nBookYear[m_nBookYear.Length - idx%m_nYearCountMax];
		}
		
		if( int.Parse(obj.name) % m_nYearCountMax == 0 )
		{
			m_tempYear.SetActive(true);
		}
		else
		{
			m_tempYear.SetActive(false);	
		}
	}
	public void callbackScrollTeam()
	{
		m_tempTeam.SetActive(false);	
	}
	
	public void callbackScrollYear()
	{
		m_tempYear.SetActive(false);	
	}

	public void Button_OK_00()
	{
		// m_bAutoBtn is set on the first press and only Start clears it, so later presses are
		// ignored.
		if(!m_bAutoBtn)
		{
			m_bAutoBtn = true;
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
			
			// The team is saved as client index + 1 and the year as its slot, as SetScrollBar reads them.
			PlayerPrefs.SetInt("AutoLineUp_Team", m_Teamidx + 1);
			
			if(m_Yearidx == -1)
			{
				PlayerPrefs.SetInt("AutoLineUp_Year", 0);
			}
			else
			{
				// Turns the year back into its slot: 2013 sits at index 1 of 1982, 2013, 2014,
				// giving slot 3 - 1 = 2.
				PlayerPrefs.SetInt("AutoLineUp_Year", m_nBookYear.Length - Array.IndexOf(m_nBookYear, m_Yearidx));
			}
			
			// The popup object's name is parsed as the number DeletePopup takes.
			PopupBox.GetInstance().DeletePopup( int.Parse(name) );
			
			// The team goes out as a database index and the year as its value, each -1 for no
			// filter.
			TeamManagerment.GetInstance().SetAutoLineUpData((m_Teamidx == -1)? -1 : Database.GetInstance().GetTeamIndexClientToDB(m_Teamidx), m_Yearidx);
			TeamManagerment.GetInstance().CallBackAutoOk();
		}
	}
	
	public void Button_Cancel_00()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		PopupBox.GetInstance().DeletePopup( int.Parse(name) );
	}
}
