/*
 * Shows total and friend rankings in two UIDraggablePanel2 lists fed from FenreToData. A label
 * button flips every four seconds between the player's rank and the time left in the ranking
 * period. Show_BattleRank subscribes to the total panel's drag-finished event and Hide_BattleRank
 * removes it, so the two must be called in pairs to avoid a double subscription. The friend tab
 * goes through GET_FRIENDRANK, which has FenreToData compute friend ranks and then falls into
 * FRIEND. Tab visuals change only while m_isNetBlock is false, and each tab state clears it at the
 * end.
 */
using UnityEngine;

public class Menu_BattleRank : MonoBehaviour {

	private RADERRANK_STATE m_rank_state;
	public UIButton[] m_rankbottom_btn;

	public GameObject m_RankPrefab;
	public UIDraggablePanel2 m_TotalRankDraggablePanel2;
	public UIDraggablePanel2 m_FriendRankDraggablePanel2;

	public UIButton[] m_rankNtime_btn;
	private float m_rankNtime_time;

	Menu_BattleRankItem m_RankItem;
	RANKNTIME_STATE m_ranktime_state;
	private string strName;
	private bool m_isNetBlock;
	
	public void Show_BattleRank()
	{
		gameObject.SetActive (true);
		m_TotalRankDraggablePanel2.onDragFinished += onDragFinished;
		Init_TotalRankList ();
		Change_RankState (RADERRANK_STATE.TOTAL);
		
	}
	
	public void Hide_BattleRank()
	{
		m_TotalRankDraggablePanel2.onDragFinished -= onDragFinished;
		gameObject.SetActive (false);
	}

	public void Change_RankState( RADERRANK_STATE _state )
	{
		m_rank_state = _state;

		switch(_state)
		{
		case RADERRANK_STATE.TOTAL:
			// Entering the total tab always resets the flipping label to the rank view and
			// restarts its timer.
			Change_RankNTime(RANKNTIME_STATE.RANK);

			if(!m_isNetBlock)
			{
				m_TotalRankDraggablePanel2.gameObject.SetActive(true);
				m_TotalRankDraggablePanel2.verticalScrollBar.alpha = 1;	
				m_FriendRankDraggablePanel2.gameObject.SetActive(false);
				m_FriendRankDraggablePanel2.verticalScrollBar.alpha = 0;
				m_rankbottom_btn[0].normalSprite = "common2_drag_btn";
				m_rankbottom_btn[1].normalSprite = "common2_drag_bg";
				m_rankbottom_btn[0].GetComponentInChildren<UILabel>().color = new Color(0, 255/255.0f, 255/255.0f);
				m_rankbottom_btn[1].GetComponentInChildren<UILabel>().color = Color.white;
			}

			if(Network_Web.FenreToData.GetInstance ().m_stTotalUserList.stScorelist != null)
			{
				// The panel calls the delegate for each visible row index. Entries with rankindex
				// 0 are skipped, so those rows keep whatever they showed before.
				m_TotalRankDraggablePanel2.Init (
					Network_Web.FenreToData.GetInstance ().m_stTotalUserList.stScorelist.Count, 
					delegate(UIListItem item, int index) {
						if(Network_Web.FenreToData.GetInstance ().m_stTotalUserList.stScorelist[index].rankindex != 0)
						{
							// m_RankItem is a shared field overwritten on every row callback; it
							// holds only the last row filled.
							m_RankItem = item.Target.GetComponent<Menu_BattleRankItem> ();
							
							m_RankItem.transform.name = index.ToString ();
							m_RankItem.transform.localScale = Vector3.one;
							
							m_RankItem.Set_RankListData (
								Network_Web.FenreToData.GetInstance ().m_stTotalUserList.stScorelist [index], false);
						}
					}, 
				1);	
				
				// With fewer than 5 entries, drag is turned off when the list fits; 5 or more
				// always leave drag on.
				if(Network_Web.FenreToData.GetInstance ().m_stTotalUserList.stScorelist.Count < 5)
				{
					m_TotalRankDraggablePanel2.disableDragIfFits = true;
				}
				else
				{
					m_TotalRankDraggablePanel2.disableDragIfFits = false;
				}
			}
			// The scrollbar goes back to the top even when the list is null and Init was skipped.
			m_TotalRankDraggablePanel2.verticalScrollBar.value = 0;
			m_isNetBlock = false;
			break;

		case RADERRANK_STATE.FRIEND:
			if(!m_isNetBlock)
			{
				m_TotalRankDraggablePanel2.gameObject.SetActive(false);
				m_TotalRankDraggablePanel2.verticalScrollBar.alpha = 0;
				m_FriendRankDraggablePanel2.gameObject.SetActive(true);
				m_FriendRankDraggablePanel2.verticalScrollBar.alpha = 1;	
				m_rankbottom_btn[0].normalSprite = "common2_drag_bg";
				m_rankbottom_btn[1].normalSprite = "common2_drag_btn";
				m_rankbottom_btn[0].GetComponentInChildren<UILabel>().color = Color.white;
				m_rankbottom_btn[1].GetComponentInChildren<UILabel>().color = new Color(0, 255/255.0f, 255/255.0f);
			}

			if(Network_Web.FenreToData.GetInstance ().m_stFriendUserList.stScorelist != null)
			{
				m_FriendRankDraggablePanel2.Init (
					Network_Web.FenreToData.GetInstance ().m_stFriendUserList.stScorelist.Count, 
					delegate(UIListItem item, int index) {
						if(Network_Web.FenreToData.GetInstance ().m_stFriendUserList.stScorelist[index].rankindex != 0)
						{
							m_RankItem = item.Target.GetComponent<Menu_BattleRankItem> ();
							
							m_RankItem.transform.name = index.ToString ();
							m_RankItem.transform.localScale = Vector3.one;
							
							m_RankItem.Set_RankListData (
								Network_Web.FenreToData.GetInstance ().m_stFriendUserList.stScorelist [index], true);
						}
					}, 
					1);	
				
				if(Network_Web.FenreToData.GetInstance ().m_stFriendUserList.stScorelist.Count < 5)
				{
					m_FriendRankDraggablePanel2.disableDragIfFits = true;
				}
				else
				{
					m_FriendRankDraggablePanel2.disableDragIfFits = false;
				}
			}
			m_FriendRankDraggablePanel2.verticalScrollBar.value = 0;
			m_isNetBlock = false;
			break;

		// Friend ranks are computed before the recursive call, so the FRIEND list is built from
		// fresh data and m_rank_state ends as FRIEND.
		case RADERRANK_STATE.GET_FRIENDRANK:
			Network_Web.FenreToData.GetInstance ().Set_FriendDataRank();
			Change_RankState(RADERRANK_STATE.FRIEND);
			break;
		}
	}

	private void onDragFinished()
	{
	}
	
	private void Init_TotalRankList()
	{
		m_isNetBlock = false;
	}
	
	/// <summary>
	/// Resetting the timer here gives each label a full four seconds, including after the switch
	/// made from Update.
	/// </summary>
	private void Change_RankNTime( RANKNTIME_STATE _state )
	{
		m_ranktime_state = _state;
		m_rankNtime_time = 0;
		
		switch (_state)
		{
		case RANKNTIME_STATE.RANK:
			m_rankNtime_btn[0].gameObject.SetActive(true);
			m_rankNtime_btn[0].isEnabled = true;
			m_rankNtime_btn[1].isEnabled = false;
			m_rankNtime_btn[1].gameObject.SetActive(false);
			// Shows only one of the two buttons and enables only that one. The score is cast to
			// int for Set_MyRankText.
			Set_MyRankText(Network_Web.FenreToData.GetInstance ().m_stGlobalInfo[2].rank, 
			               (int)Network_Web.FenreToData.GetInstance ().m_stGlobalInfo[2].score);
			
			break;
			
		case RANKNTIME_STATE.TIME:
			m_rankNtime_btn[0].isEnabled = false;
			m_rankNtime_btn[0].gameObject.SetActive(false);
			m_rankNtime_btn[1].gameObject.SetActive(true);
			m_rankNtime_btn[1].isEnabled = true;
			
			Set_RankTime();
			break;
		}
	}
	
	public void Set_MyRankText(long _rank, int _score)
	{
		UILabel rankLabel = m_rankNtime_btn[0].gameObject.GetComponentInChildren<UILabel>();
		
		// Both values at zero show dashes; a zero rank with a non-zero score still shows the
		// numbers.
		if(_rank == 0 && _score == 0)
		{
			rankLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleRank_text0","-","-");
		}
		else
		{
			rankLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleRank_text0", _rank, _score);
		}
	}
	
	public void Set_RankTime()
	{
		UILabel rankTime = m_rankNtime_btn[1].gameObject.GetComponentInChildren<UILabel>();
		
		// The timestamp difference is divided by 1000, and the checks below treat the result as
		// seconds. For example, a difference of 9,000,000 gives 9000 s, which is 150 min and 2 h,
		// so the label reads text3 with 2 and 30.
		long lRestTime = (Network_Web.FenreToData.GetInstance ().m_stTotalUserList.rankEndUtcTimeStamp -
		                  Network_Web.FenreToData.GetInstance ().m_stTotalUserList.serverUtcTimeStamp)/1000;
		int nRestMinute = (int)lRestTime/60;
		int nRestHour = nRestMinute/60;
		
		if(lRestTime < 60)
		{
			rankTime.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleRank_text1");
		}
		else if(nRestMinute < 60)
		{
			rankTime.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleRank_text2", nRestMinute);
		}
		else if(nRestHour < 24)
		{
			rankTime.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleRank_text3", 
			                                                                     nRestHour, (nRestMinute%60));
		}
		else
		{
			rankTime.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleRank_text4", 
			                                                                     nRestHour/24, (nRestHour%24));
		}
	}
	
	public void Set_NextLabel()
	{
		if(m_ranktime_state == RANKNTIME_STATE.RANK)
		{
			Change_RankNTime(RANKNTIME_STATE.TIME);
		}
		else
		{
			Change_RankNTime(RANKNTIME_STATE.RANK);
		}
	}
	
	/// <summary>
	/// Update runs only while the panel is active. Once the timer passes four seconds it switches
	/// the label, and that resets the timer.
	/// </summary>
	void Update () 
	{
		m_rankNtime_time += Time.deltaTime;
		
		if(m_rankNtime_time > 4.0f)
		{
			Set_NextLabel();
		}
	}

	public void Click_RaderRankFrinedList()
	{
		// Repeated clicks during the friend tab or its rank computation are ignored.
		if(m_rank_state != RADERRANK_STATE.FRIEND && m_rank_state != RADERRANK_STATE.GET_FRIENDRANK)
		{
			Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
				Change_RankState(RADERRANK_STATE.GET_FRIENDRANK);
		}
	}

	public void Click_RaderRankTotalList()
	{
		if(m_rank_state != RADERRANK_STATE.TOTAL)
		{
			Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
			Change_RankState(RADERRANK_STATE.TOTAL);
		}
	}
}
