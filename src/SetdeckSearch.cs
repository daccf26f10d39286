/*
 * Lets the player pick a team and then a year as a deck search filter, using two scroll lists.
 * Start copies the stored search indices into temporary selections, fills the team list in rows of
 * five and fills the year list. Picking a team reloads that team's years and clears the year
 * choice; picking a year records it. Nothing reaches SetdeckInfo until CallBack_Yes writes the
 * temporary selections back and updates the search text; CallBack_No instead resets all four
 * stored indices to -1.
 */
using System;
using System.Collections.Generic;
using Data_Base;
using EnumList;
using Network_Web;
using Util;
using UnityEngine;

public class SetdeckSearch : MonoBehaviour
{
	const int IdxTypeByBtnList = 0;
	const int IdxTypeByDataTable = 1;
	
	public UILabel			m_Title;
	public UILabel			m_Desc;
	
	public UIDraggablePanel2 m_Scroll;
	public UIDraggablePanel2 m_Scroll2;
	
	public int m_nType;
	
	/// <summary>
	/// Each array is a pair: element 0 is the list position used for highlighting, element 1 is the
	/// year or the team index as stored in m_CustomData. -1 in both means no choice.
	/// </summary>
	private int[] m_nSelect_tempYear = new int[2];
	private int[] m_nSelect_tempTeam = new int[2];
	/// <summary>
	/// Team sprites indexed by overall position, row * 5 + column; 30 slots cover six rows of five.
	/// Positions past the data stay null, and the reset loop in CallBackSelectCard skips them.
	/// </summary>
	private UISprite[] m_ScrollList = new UISprite[30];
	private List<int> m_YearList;
	/// <summary>
	/// Year sprites are stored at index % 7, so rows 0 and 7 share a slot and the row bound last
	/// wins.
	/// </summary>
	private UISprite[] m_ScrollList2 = new UISprite[7];
	
	
	#region Singleton_unity_component
    public static SetdeckSearch pInstance = null;
    /// <summary>
    /// Looks the component up in the scene on the first call and caches it; OnDestroy clears the
    /// cache so the next call searches again.
    /// </summary>
    public static SetdeckSearch GetInstance()
    {
        if(pInstance == null)
        {
            pInstance = GameObject.FindObjectOfType(typeof(SetdeckSearch)) as SetdeckSearch;       
        }            

        return pInstance;
    }

    void OnDestroy()
    {
        if(pInstance != null)
        {
            pInstance = null;
        }
    }
	#endregion
	
	// Use this for initialization
	void Start ()
	{
		// Indices 0 and 1 of m_nSerchIdx hold the year position and the year, 2 and 3 the team
		// position and the team index; CallBack_Yes writes back in the same layout.
		m_nSelect_tempYear[0] = SetdeckInfo.GetInstance().m_nSerchIdx[0];
		m_nSelect_tempYear[1] = SetdeckInfo.GetInstance().m_nSerchIdx[1];
		m_nSelect_tempTeam[0] = SetdeckInfo.GetInstance().m_nSerchIdx[2];
		m_nSelect_tempTeam[1] = SetdeckInfo.GetInstance().m_nSerchIdx[3];

        m_Title.text = BpTextResourceManager.GetInstance().GetStringWithKey("SetDeck_text14");
        m_Desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("SetDeck_text15");

        InitScrollData();
		
		// The first year list comes from GetBookYear with the stored sort type, not the stored
		// team; CallBackSelectCard later reloads it by team.
		m_YearList = PlayerData.GetInstance().GetBookYear(SetdeckInfo.GetInstance().m_nSortType[0]);
		InitScrollYearData();
		
	}

	// Update is called once per frame
	void Update ()
	{

		
	}

	#region Scroll_init
	
	void InitScrollData()
	{
		// Row count is the ceiling of entries / 5: 12 entries give 2 + 1 = 3 rows.
		int nIndex = PlayerData.GetInstance().m_CustomData.Count/5 + (PlayerData.GetInstance().m_CustomData.Count%5 > 0 ? 1:0);
		
		for(int cnt=0; cnt<30; cnt++)
		{
			m_ScrollList[cnt] = null;
		}
		
		GameObject obj_scr = null;
		GameObject obj_List = null;
		
		UITexture teamLogo = null;
		UILabel teamName = null;
		
		int nOrderIdx = 0;
		int nTeamIdx = 0;
		
		// The local callback binds one row per call and reuses obj_scr, obj_List and the other
		// locals declared above.
		m_Scroll.Init(nIndex, InitScrollCB, 1f);
		
		void InitScrollCB(UIListItem item, int index)
		{
			obj_scr = item.Target;
			// The row name is the row index; CallBackSelectCard parses it back to compute the
			// overall position.
			obj_scr.transform.name = index.ToString();
			obj_scr.transform.localScale = Vector3.one;
			
			for(int cnt=0; cnt<5; cnt++)
			{
				// Example: row 2, column 3 gives position 13, and the child is found as "3.List".
				nOrderIdx = (index * 5) + cnt;
				
				obj_List = ObjectTools.findChild(obj_scr, string.Format("{0}.List", cnt));
				
				if(nOrderIdx < PlayerData.GetInstance().m_CustomData.Count)
				{
					m_ScrollList[nOrderIdx] = obj_List.GetComponent<UISprite>();
					
					// Highlights the row matching the temporary team position, so a reopened popup
					// shows the saved choice.
					if(m_nSelect_tempTeam[0] == nOrderIdx)
					{
						m_ScrollList[nOrderIdx].spriteName = "common2_btn_green_new";
					}
					else
					{
						m_ScrollList[nOrderIdx].spriteName = "common_list_bg_L";
					}
					
					obj_List.GetComponent<UIButtonMessage>().target = gameObject;
					obj_List.SetActive(true);
					
					teamLogo = ObjectTools.findChild<UITexture>(obj_List, "team");
					teamName = ObjectTools.findChild<UILabel>(obj_List, "name");
					// Converts the stored team index to the client index used for logos and names.
					nTeamIdx = Database.GetInstance().GetTeamIndexDBToClient(PlayerData.GetInstance().m_CustomData[nOrderIdx].m_nTeamIdx);
					
					// Client indices 22 and 23 get fixed logos 36 and 37 with their own name keys.
					// Indices 18 to 21 share logo 38. Every other index takes its logo from the
					// team info.
					if(nTeamIdx == 22)
					{
						teamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", 36));
						teamName.text = BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_SHORT_EAST");
					}
					else if(nTeamIdx == 23)
					{
						teamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", 37));
						teamName.text = BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_SHORT_WEST");
					}
					else if(nTeamIdx == 18 ||
							nTeamIdx == 19 ||
							nTeamIdx == 20 ||
							nTeamIdx == 21)
						{
							teamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:D2}", 38));
							teamName.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", nTeamIdx);
					}
					else
					{
						teamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(nTeamIdx, true));
						teamName.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", nTeamIdx);
					}
				}
				else
				{
					// Slots past the end of the data in the last row are hidden and detached from
					// the click target.
					obj_List.GetComponent<UIButtonMessage>().target = null;
					obj_List.SetActive(false);
				}
			}
		}
	}
	
	public void InitScrollYearData()
	{
		GameObject list = null;
		UILabel lb_name = null;
		
		// Year rows are named by their index; CallBackSelectYear reads that name back to look up
		// m_YearList.
		m_Scroll2.Init(m_YearList.Count, InitScrollCB, 1f);
		
		void InitScrollCB(UIListItem item, int index)
		{
			GameObject row = item.Target;
			
			row.transform.name = index.ToString();
			row.transform.localScale = Vector3.one;
			
			list = ObjectTools.findChild(row, "0.List");
			
			list.GetComponent<UIButtonMessage>().target = gameObject;
			
			m_ScrollList2[index%7] = list.GetComponent<UISprite>();
			if(m_ScrollList2[index%7] != null)
			{
				// After a team change, m_nSelect_tempYear[0] is -1, so no row is highlighted.
				if(m_nSelect_tempYear[0] == index)
				{
					m_ScrollList2[index%7].spriteName = "common2_btn_green_new";
				}
				else
				{
					m_ScrollList2[index%7].spriteName = "common_list_bg_L";
				}
			}
			
			lb_name = ObjectTools.findChild<UILabel>(list, "name");
			lb_name.text = string.Format("{0}", m_YearList[index]);
		}
	}
	
	#endregion
	
	#region CallBackEvent
	
	public void CallBackSelectCard(GameObject _obj)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		
		for(int cnt=0; cnt<30; cnt++)
		{
			if(m_ScrollList[cnt] != null)
			{
				m_ScrollList[cnt].spriteName = "common_list_bg_L";
			}
		}
	
		_obj.GetComponent<UISprite>().spriteName = "common2_btn_green_new";

		// The position is the first character of the clicked item's name plus five times its
		// parent row's name: item "3.List" in row "2" gives 3 + 10 = 13. Only one character is
		// read, which matches column names 0 to 4.
		int scrollPos = int.Parse(_obj.transform.name.Substring(0,1)) + (int.Parse(_obj.transform.parent.name)*5);
		
		m_nSelect_tempTeam[0] = scrollPos;
		m_nSelect_tempTeam[1] = PlayerData.GetInstance().m_CustomData[scrollPos].m_nTeamIdx;
		
		// Years depend on the team, so the list is reloaded and the year choice reset to -1 before
		// the year scroll is rebuilt.
		m_YearList = PlayerData.GetInstance().GetBookYear(m_nSelect_tempTeam[1]);
		
		m_nSelect_tempYear[0] = -1;
		m_nSelect_tempYear[1] = -1;
		
		InitScrollYearData();
	}

	public void CallBackSelectYear(GameObject _obj)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		
		for(int cnt=0; cnt<m_ScrollList2.Length; cnt++)
		{
			// Uses Unity's object truth test, which also skips destroyed sprites.
			if(m_ScrollList2[cnt])
			{
				m_ScrollList2[cnt].spriteName = "common_list_bg_L";
			}
		}
		_obj.GetComponent<UISprite>().spriteName = "common2_btn_green_new";

		// The clicked sprite's parent is the row that InitScrollYearData named by its index.
		int scrollPos = int.Parse(_obj.transform.parent.name);
		
		m_nSelect_tempYear[0] = scrollPos;
		m_nSelect_tempYear[1] = m_YearList[scrollPos];
	}
	
	// select Box delete
	public void CallBack_Yes(GameObject _obj)
	{		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		
		// The popup index is taken from the name of the object two levels above the button.
		int nDelIndex = int.Parse(_obj.transform.parent.parent.name);
		
		PopupBox.GetInstance().DeletePopup(nDelIndex);
		
		// Commits the temporary selections. If a team was chosen without a year, the year fields
		// written here are -1.
		SetdeckInfo.GetInstance().m_nSerchIdx[0] = m_nSelect_tempYear[0];
		SetdeckInfo.GetInstance().m_nSerchIdx[1] = m_nSelect_tempYear[1];
		
		SetdeckInfo.GetInstance().m_nSerchIdx[2] = m_nSelect_tempTeam[0];
		SetdeckInfo.GetInstance().m_nSerchIdx[3] = m_nSelect_tempTeam[1];
	
		// The search text receives the client team index and the year value.
		SetdeckInfo.GetInstance().SetSearchText(Database.GetInstance().GetTeamIndexDBToClient(m_nSelect_tempTeam[1]), m_nSelect_tempYear[1]);
	}

	public void CallBack_No(GameObject _obj)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
		
		int nDelIndex = int.Parse(_obj.transform.parent.parent.name);
		
		PopupBox.GetInstance().DeletePopup(nDelIndex);
		
		// No does not restore the previous filter: all four indices become -1 and the search text
		// is cleared with (-1, -1).
		for(int cnt=0; cnt<4; cnt++)
		{
			SetdeckInfo.GetInstance().m_nSerchIdx[cnt] = -1;
		}
		
		SetdeckInfo.GetInstance().SetSearchText(-1, -1);
	}
	
	#endregion
}
