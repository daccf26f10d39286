/*
 * Runner command panel with an advance button and a return button. Showing it clears the runner
 * AI's control flag and per-runner command counts. Each button scans the runners, sends a command
 * for those running or arrived, and sets the control flag on any success. Both buttons do nothing
 * on a ground rule double.
 */
using UnityEngine;

public class ui_runnerBtn : MonoBehaviour 
{
	//===================
	//Data List
	//===================
	public UILabel[] m_ImageLebel;

	//===================
	//Member method
	//===================
	// Use this for initialization
	void Start () 
	{
		m_ImageLebel [0].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("imagelabel_text23");
		m_ImageLebel [1].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("imagelabel_text22");

		setVisible (false);
	}

	public void setVisible(bool _visible)
	{
		if (Director.MenuDirector.GetInstance().m_bTutorial == true)
			_visible = false;

		if (_visible == true) 
		{
			gameObject.GetComponent<UIAnchor> ().relativeOffset.y = 0.14f;	
			// The counts are reset so each runner can take a new command while the panel is shown;
			// returnBase lets a runner act only while its count is below 1.
			baseBallManager.CRUNNERAI().m_runner_control = false;
			//설정값 초기화
			baseBallManager.CRUNNERAI().m_AttackCmdCnt[0] = 0;
			baseBallManager.CRUNNERAI().m_AttackCmdCnt[1] = 0;
			baseBallManager.CRUNNERAI().m_AttackCmdCnt[2] = 0;
			baseBallManager.CRUNNERAI().m_AttackCmdCnt[3] = 0;
		}
		else
		{
			gameObject.GetComponent<UIAnchor>().relativeOffset.y = -1f;
		}
		gameObject.SetActive(_visible);
	}

	/// <summary>
	/// 진루명령 버튼 이벤트
	/// </summary>
	public void nextBase()
	{
		if (GameManager.MatchManager.GetInstance().matchInfo.judgment_hitball == EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE)
			return;

		// Runners are checked from index 3 down, and only those whose m_base differs from
		// m_basenext are sent on.
		for(int i=3; i>=0; --i)
		{
			if(baseBallManager.CRUNNER(i).m_data.m_base != baseBallManager.CRUNNER(i).m_data.m_basenext)
			{
				if(baseBallManager.CRUNNER(i).m_data.m_nState == EnumList.RUNNER_STATE.RUNNING
				   || baseBallManager.CRUNNER(i).m_data.m_bArrive)
				{
					if(baseBallManager.CRUNNERAI().m_AttackCmdCnt[i] < 1 && baseBallManager.CRUNNERAI().Runner_basenext_event(i))
					{
						//출루 명령 성공적으로 나감
						baseBallManager.CRUNNERAI().m_runner_control = true;
					}				
				}
			}	
		}
	}

	//아웃됐으니 들어가라
	public void returnBase()
	{
		if (GameManager.MatchManager.GetInstance().matchInfo.judgment_hitball == EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE)
			return;

		// Only indices 0 to 2 are checked, and any runner with m_base 0 is skipped.
		for(int i=0;i<3;i++)
		{
			if(baseBallManager.CRUNNER(i).m_data.m_base != 0)
			{
					if(baseBallManager.CRUNNER(i).m_data.m_nState == EnumList.RUNNER_STATE.RUNNING
					   || baseBallManager.CRUNNER(i).m_data.m_bArrive)
					{
						if(baseBallManager.CRUNNERAI().m_AttackCmdCnt[i] < 1 && baseBallManager.CRUNNERAI().Runner_baseback_event(i))
						{
							//복귀 명령 성공적으로 나감..
							baseBallManager.CRUNNERAI().m_runner_control = true;
							// After one successful return, this runner's count reaches 1 and
							// blocks further commands until the panel is shown again.
							baseBallManager.CRUNNERAI().m_AttackCmdCnt[i] += 1;
						}
					}
			}
		}
	}

}
