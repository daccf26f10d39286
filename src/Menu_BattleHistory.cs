/*
 * Shows past battles on a fixed set of row objects, filled from Net_Data's received attack or
 * defence history list. Show_BattleHistory opens on the attack tab. The two click handlers switch
 * tabs, with a sound, only when the other tab is chosen, and each switch refills every row and
 * restyles both tab buttons.
 */
using UnityEngine;

public class Menu_BattleHistory : MonoBehaviour {

	private BATTLEHISTORY_STATE m_history_state;

	public Menu_BattleHistoryItem[] m_historyitemeobj;
	public UIButton[] m_historybottom_btn;

	public void Show_BattleHistory()
	{
		gameObject.SetActive (true);

		Change_BattleHistory(BATTLEHISTORY_STATE.ATTACK);
	}
	
	public void Hide_BattleHistory()
	{
		gameObject.SetActive (false);
	}

	public void Change_BattleHistory( BATTLEHISTORY_STATE _state )
	{
		m_history_state = _state;

		if(_state == BATTLEHISTORY_STATE.ATTACK)
		{
			// Rows beyond the list's count are hidden, and entries beyond the row count are not
			// shown. With 8 rows and 3 entries, rows 0 to 2 are filled and rows 3 to 7 hidden.
			for(int i=0; i<m_historyitemeobj.Length; ++i)
			{
				if(i < Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory.Count)
				{
					m_historyitemeobj[i].Set_Active(true);
					m_historyitemeobj[i].Set_BattleListData(Network_Web.Net_Data.GetInstance().m_stRecv_atkhistory[i], false);
				}
				else
				{
					m_historyitemeobj[i].Set_Active(false);
				}
			}

			// The selected tab gets the drag_btn sprite and a cyan label (0, 1, 1); the other gets
			// the background sprite and white.
			m_historybottom_btn[0].normalSprite = "common2_drag_btn";
			m_historybottom_btn[1].normalSprite = "common2_drag_bg";
			m_historybottom_btn[0].GetComponentInChildren<UILabel>().color = new Color(0, 255/255.0f, 255/255.0f);
			m_historybottom_btn[1].GetComponentInChildren<UILabel>().color = Color.white;

		}
		else
		{
			for(int i=0; i<m_historyitemeobj.Length; ++i)
			{
				if(i < Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory.Count)
				{
					m_historyitemeobj[i].Set_Active(true);
					// Passing true marks these as defence rows, which show 0 points and enable the
					// VS button.
					m_historyitemeobj[i].Set_BattleListData(Network_Web.Net_Data.GetInstance().m_stRecv_dfshistory[i], true);
				}
				else
				{
					m_historyitemeobj[i].Set_Active(false);
				}
			}
			
			m_historybottom_btn[1].normalSprite = "common2_drag_btn";
			m_historybottom_btn[0].normalSprite = "common2_drag_bg";
			m_historybottom_btn[0].GetComponentInChildren<UILabel>().color = Color.white;
			m_historybottom_btn[1].GetComponentInChildren<UILabel>().color = new Color(0, 255/255.0f, 255/255.0f);
		}
		// Resets the scroll so a newly filled list starts at its top; m_scorellview must be
		// assigned in the scene.
		m_scorellview.ResetPosition();
	}

	public UIScrollView m_scorellview;
	public void Click_BattleActList()
	{
		if(m_history_state != BATTLEHISTORY_STATE.ATTACK)
		{
			Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
			Change_BattleHistory(BATTLEHISTORY_STATE.ATTACK);
		}
	}

	public void Click_BattleDfsList()
	{
		if(m_history_state != BATTLEHISTORY_STATE.DEFENCE)
		{
			Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
			Change_BattleHistory(BATTLEHISTORY_STATE.DEFENCE);
		}
	}
}
