/*
 * Base buttons used during play. Each handler passes its base number, from 0 for home to 3 for
 * third base, to the runner AI when the player is attacking and to the defender AI otherwise.
 * Start fills the four image labels from text keys and then hides the panel.
 */
using UnityEngine;

public class ui_defenderBtn : MonoBehaviour 
{
	//===================
	//Data List
	//===================
	public UILabel[] m_ImageLabel;

	//===================
	//Member method
	//===================
	// Use this for initialization
	void Start () 
	{
		m_ImageLabel [0].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("imagelabel_text28");
		m_ImageLabel [1].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("imagelabel_text29");
		m_ImageLabel [2].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("imagelabel_text30");
		m_ImageLabel [3].text = BpTextResourceManager.GetInstance ().GetStringWithKey ("imagelabel_text31");

		setVisible (false);
	}

	public void setVisible(bool _visible)
	{
		// During the tutorial the panel is always hidden, whatever the caller asked for.
		if (Director.MenuDirector.GetInstance().m_bTutorial == true)
			_visible = false;

		if (_visible == true) 
		{
			// The anchor offset moves the panel on screen at 0.23, or off screen at -1, before its
			// active state changes.
			gameObject.GetComponent<UIAnchor> ().relativeOffset.y = 0.23f;			
		}
		else
		{
			gameObject.GetComponent<UIAnchor>().relativeOffset.y = -1f;
		}
		gameObject.SetActive(_visible);
	}

	public void BtnEvent_Home()
	{
		if(GameManager.MatchManager.GetInstance().Match_isMyAttack() == true)
			baseBallManager.CRUNNERAI().RunnerCmdCallback(0);
		else
		{
			baseBallManager.CDEFENDAI().DefenderCmdCallback(0);
		}
	}

	public void BtnEvent_1Base()
	{
		if(GameManager.MatchManager.GetInstance().Match_isMyAttack() == true)
			baseBallManager.CRUNNERAI().RunnerCmdCallback(1);
		else
		{
			baseBallManager.CDEFENDAI().DefenderCmdCallback(1);
		}
	}

	public void BtnEvent_2Base()
	{
		if(GameManager.MatchManager.GetInstance().Match_isMyAttack() == true)
			baseBallManager.CRUNNERAI().RunnerCmdCallback(2);
		else
		{
			baseBallManager.CDEFENDAI().DefenderCmdCallback(2);
		}
	}

	public void BtnEvent_3Base()
	{
		if(GameManager.MatchManager.GetInstance().Match_isMyAttack() == true)
			baseBallManager.CRUNNERAI().RunnerCmdCallback(3);
		else
		{
			baseBallManager.CDEFENDAI().DefenderCmdCallback(3);
		}
	}
}
