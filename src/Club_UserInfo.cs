/*
 * Runs the club member page: it sets the fixed labels and the member count, and fills a reusable
 * scrolling list with one Club_UserInfoList row per entry in ClubManager.m_stUserInfo.
 * Init_UserInfoPage sets the labels; Reflashed_UserInfoPage redraws the count and the list. The
 * row components bound by the list callback are cached in seven slots, so memo refreshes,
 * contribution refreshes and the memo toggle can reach the visible rows. Sorting reorders the
 * shared m_stUserInfo list in place and then redraws the page.
 */
using UnityEngine;
using Data_Base;

public class Club_UserInfo : MonoBehaviour
{
	#region ----Club_UserInfoPage(페이지 배경)----
	public UILabel[] m_normal_Label;
	public UILabel m_userTotalCount;
	public UISprite m_memoSprite;
	public UIDraggablePanel2 m_userList;
	public UIPopupList m_UIPopupList;
	/// <summary>
	/// Index of the chosen sort label. If the popup value matches none of the three labels, the
	/// last choice is kept.
	/// </summary>
	int m_nSelectSortType;
	/// <summary>
	/// Memo view toggle; it starts false and flips on each CallBack_MemoAnim.
	/// </summary>
	bool m_bMomo;
	#endregion

	#region ----Club_UserInfoList(유저정보 UIDraggablePanel2 리스트)----
	/// <summary>
	/// Row components bound by the list callback. Entries may be null.
	/// </summary>
	Club_UserInfoList[] m_Club_UserInfoList = new Club_UserInfoList[7];
	#endregion

	PlayerData m_PlayerData;

	void Start()
	{
		m_bMomo = false;
	}

	void Update()
	{
	}

	#region ----Club_UserInfoPage(페이지 배경)----
	public void Init_UserInfoPage()
	{
		m_PlayerData = Data_Base.PlayerData.GetInstance();
		Draw_normal_Label();
	}

	public void Reflashed_UserInfoPage()
	{
		Draw_userTotalCount();
		Draw_UserList();
	}

	/// <summary>
	/// Each cached row checks ClubManager.Select itself before it changes anything.
	/// </summary>
	public void Reflashed_UserInfoMemo()
	{
		for(int i = 0; i < m_Club_UserInfoList.Length; i++)
		{
			if(m_Club_UserInfoList[i] != null)
			{
				m_Club_UserInfoList[i].Reflashed_Memo();
			}
		}
	}

	public void Reflashed_UserInfoContribution()
	{
		for(int i = 0; i < m_Club_UserInfoList.Length; i++)
		{
			if(m_Club_UserInfoList[i] != null)
			{
				m_Club_UserInfoList[i].Reflashed_Contribution();
			}
		}
	}
	
	void Draw_normal_Label()
	{
		m_normal_Label[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text17");
		m_normal_Label[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text18");
	}
	
	void Draw_userTotalCount()
	{
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		// The member count and the constant 50 are the format's two arguments.
		m_userTotalCount.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text10"), cMgr.m_stUserInfo.Count, 50);
	}
	
	/// <summary>
	/// The template prefab loads only once. Clearing the cache keeps rows from an earlier list from
	/// being updated. The local index is captured by the callback, so its value carries over from
	/// one row callback to the next.
	/// </summary>
	public void Draw_UserList()
	{
		int index = 0;

		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		if(m_userList.TemplatePrefab == null)
		{
			m_userList.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Club_UserInfoList");		
		}
		for(int i = 0; i < m_Club_UserInfoList.Length; i++)
		{
			if(m_Club_UserInfoList[i] != null)
			{
				m_Club_UserInfoList[i] = null;
			}
		}
		// The callback keeps each row component in one cache slot, reusing its slot when the row
		// is reused. _index is the member's position in m_stUserInfo.
		m_userList.Init(cMgr.m_stUserInfo.Count, delegate(UIListItem item, int _index)
		{
			// index counts through 0 to 6 and is used as the fallback slot when the row is new and
			// no slot is free. With all seven slots holding other rows and index 3, the new row
			// replaces slot 3 and index moves to 4.
			index = Get_CacheSlot(item.Target.GetComponent<Club_UserInfoList>(), index);
			m_Club_UserInfoList[index] = item.Target.GetComponent<Club_UserInfoList>();
			m_Club_UserInfoList[index].transform.localScale = Vector3.one;
			m_Club_UserInfoList[index].transform.localPosition = Vector3.zero;
			// The row stores _index as its m_nKey, and its callbacks use that to look up the
			// member in m_stUserInfo.
			m_Club_UserInfoList[index].name = string.Format("{0}", _index);
			m_Club_UserInfoList[index].Draw(cMgr.m_stUserInfo[_index], cMgr, _index);
			index++;
			if(index >= m_Club_UserInfoList.Length)
				index = 0;
		},
		1.0f);
		// With fewer than four members, dragging is turned off when the rows fit.
		if(cMgr.m_stUserInfo.Count < 4)
		{
			m_userList.disableDragIfFits = true;
		}
	}
	
	/// <summary>
	/// Returns the row's cached slot if it is already cached, or else the first null slot, or else
	/// the fallback. With a cache of [A, null, B, ...], row B gets 2 and a new row C gets 1.
	/// </summary>
	int Get_CacheSlot(Club_UserInfoList row, int fallback)
	{
		int empty = -1;
		for(int i = 0; i < m_Club_UserInfoList.Length; i++)
		{
			if(m_Club_UserInfoList[i] == row)
				return i;
			if(empty < 0 && m_Club_UserInfoList[i] == null)
				empty = i;
		}
		return empty >= 0 ? empty : fallback;
	}
	
	/// <summary>
	/// The displayed popup text is compared with the three localized labels to find the sort type.
	/// </summary>
	public void CallBack_ListSortPopup()
	{	
		string[] list = new string[3];
		list[0] = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text59");
		list[1] = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text60");
		list[2] = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text61");
		
		for(int i =0; i < list.Length; i++)
		{
			if(list[i] == m_UIPopupList.value)
			{
				m_nSelectSortType = i;
				break;
			}
		}
		
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		cMgr.m_stUserInfo.Sort(Sort_ListPosition);
		
		switch(m_nSelectSortType)
		{
			case 0:
				cMgr.m_stUserInfo.Sort(Sort_ListPosition);
			break;
			
			case 1:
				cMgr.m_stUserInfo.Sort(Sort_ListGrade);
			break;
			
			case 2:
				cMgr.m_stUserInfo.Sort(Sort_ListLastTime);
			break;
		}
		Reflashed_UserInfoPage();
	}
	
	/// <summary>
	/// Sort order: higher nContribution first, then higher nGrade, then smaller fLastTime, then
	/// higher serial_Index. Comparing contribution 2 with 1 returns -1, so the first entry goes
	/// ahead.
	/// </summary>
	int Sort_ListPosition(ClubManager.ST_USER_INFO st1, ClubManager.ST_USER_INFO st2)
	{
		if(st1.nContribution > st2.nContribution)
			return -1;
		
		if(st1.nContribution < st2.nContribution)
			return 1;
		
		
		if(st1.nGrade > st2.nGrade)
			return -1;
		
		if(st1.nGrade < st2.nGrade)
			return 1;
		
		
		if(st1.fLastTime < st2.fLastTime)
			return -1;
		
		if(st1.fLastTime > st2.fLastTime)
			return 1;
		
		
		if(st1.serial_Index > st2.serial_Index)
			return -1;
		
		if(st1.serial_Index < st2.serial_Index)
			return 1;
		
		return 0;
	}
	
	/// <summary>
	/// Sort order: grade first, then contribution, last time and serial, in the same directions as
	/// Sort_ListPosition.
	/// </summary>
	int Sort_ListGrade(ClubManager.ST_USER_INFO st1, ClubManager.ST_USER_INFO st2)
	{
		if(st1.nGrade > st2.nGrade)
			return -1;
		
		if(st1.nGrade < st2.nGrade)
			return 1;
		
		
		if(st1.nContribution > st2.nContribution)
			return -1;
		
		if(st1.nContribution < st2.nContribution)
			return 1;
		
		
		if(st1.fLastTime < st2.fLastTime)
			return -1;
		
		if(st1.fLastTime > st2.fLastTime)
			return 1;
		
		
		if(st1.serial_Index > st2.serial_Index)
			return -1;
		
		if(st1.serial_Index < st2.serial_Index)
			return 1;
		
		return 0;
	}
	
	/// <summary>
	/// Sort order: smallest fLastTime first, then contribution, grade and serial.
	/// </summary>
	int Sort_ListLastTime(ClubManager.ST_USER_INFO st1, ClubManager.ST_USER_INFO st2)
	{
		if(st1.fLastTime < st2.fLastTime)
			return -1;
		
		if(st1.fLastTime > st2.fLastTime)
			return 1;
		
		
		if(st1.nContribution > st2.nContribution)
			return -1;
		
		if(st1.nContribution < st2.nContribution)
			return 1;
		
		
		if(st1.nGrade > st2.nGrade)
			return -1;
		
		if(st1.nGrade < st2.nGrade)
			return 1;
		
		
		if(st1.serial_Index > st2.serial_Index)
			return -1;
		
		if(st1.serial_Index < st2.serial_Index)
			return 1;
		
		return 0;
	}
	
	/// <summary>
	/// Swaps the memo button sprite and tells every cached row to animate between its normal view
	/// and its memo view.
	/// </summary>
	public void CallBack_MemoAnim()
	{
		m_bMomo = !m_bMomo;
		
		if(m_bMomo == true)
		{
			m_normal_Label[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text18");
			m_memoSprite.spriteName = string.Format("common2_btn_W_pressed");
		}
		else
		{
			m_normal_Label[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text18");
			m_memoSprite.spriteName = string.Format("common2_btn_W");
		}
		for(int i = 0; i < m_Club_UserInfoList.Length; i++)
		{
			if(m_Club_UserInfoList[i] != null)
			{
				m_Club_UserInfoList[i].Set_NormalAndMemo_Change();
			}
		}
	}
	#endregion
}
