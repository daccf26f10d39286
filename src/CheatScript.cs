/*
 * Provides a debug menu with three sub-panels: batter, pitcher and info. The toggle handlers copy
 * the ball's or pitcher's current debug values into input labels and set its debug flag. The input
 * handlers parse the edited label text back into those fields. int.Parse throws FormatException on
 * empty or non-numeric text, and the field then keeps its old value.
 */
using UnityEngine;

public class CheatScript : MonoBehaviour {

	public GameObject subMenu;
	/// <summary>
	/// Index 0 is the batter panel, 1 the pitcher panel and 2 the info panel.
	/// </summary>
	public GameObject[] subinfo;
	
	/// <summary>
	/// [0] ball type, [1] power max, [2] angle X max, [3] angle Y max.
	/// </summary>
	public UILabel[] ballInfo;
	public UIToggle ballInfoTo;

	/// <summary>
	/// [0] power random, [1] angle X random, [2] angle Y random.
	/// </summary>
	public UILabel[] ballInfo2;
	public UIToggle ballInfoTo2;

	/// <summary>
	/// [0] pickoff, [1] pitch error, [2] ball index.
	/// </summary>
	public UILabel[] PitInfo;
	public UIToggle PitInfoTo;

	void Start () {
		subMenu.SetActive(false);
		for(int i=0; i< subinfo.Length; i++){
			subinfo[i].SetActive(false);
		}
	
	}
	public void CallbackCheat()
	{
		if(subMenu.activeSelf)
			subMenu.SetActive(false);
		else {
			subMenu.SetActive(true);
		}
	}


	public void cheat_batter()
	{
		if(subinfo[0].activeSelf)
			subinfo[0].SetActive(false);
		else {
			subinfo[0].SetActive(true);
		}
	}
	public void cheat_pitcher()
	{
		if(subinfo[1].activeSelf)
			subinfo[1].SetActive(false);
		else {
			subinfo[1].SetActive(true);
		}
	}
	/// <summary>
	/// The three random values are refreshed into the labels on every call, whether the panel opens
	/// or closes.
	/// </summary>
	public void cheat_info()
	{
		if(subinfo[2].activeSelf)
			subinfo[2].SetActive(false);
		else {
			subinfo[2].SetActive(true);
		}

		ballInfo2[0].text = "" + baseBallManager.CBALL().balldebugData.power_rand; 
		ballInfo2[1].text = "" + baseBallManager.CBALL().balldebugData.angleX_rand; 
		ballInfo2[2].text = "" + baseBallManager.CBALL().balldebugData.angleY_rand; 
	}

	/// <summary>
	/// Copies the toggle into the ball's debug flag. Labels are loaded only when the toggle is
	/// enabled; disabling leaves their text as it is.
	/// </summary>
	public void ballinfoToggle()
	{
		if(baseBallManager.CBALL() != null)
		{
			baseBallManager.CBALL().m_BallDebug = ballInfoTo.value;

			if(ballInfoTo.value)
			{	//디버그 값으로 바꿔줌
				ballInfo[0].text = ""+baseBallManager.CBALL().m_debugballtype;
				ballInfo[1].text = ""+baseBallManager.CBALL().power_max; 
				ballInfo[2].text = ""+baseBallManager.CBALL().angleX_max; 
				ballInfo[3].text = ""+baseBallManager.CBALL().angleY_max; 	
			}
		}
	}
	public void callback_ballNum_Input()
	{
		baseBallManager.CBALL().m_debugballtype = int.Parse(ballInfo[0].text);
	}
	public void callback_ballPow_Input()
	{
		baseBallManager.CBALL().power_max = int.Parse(ballInfo[1].text);
		baseBallManager.CBALL().power_min = baseBallManager.CBALL().power_min;
	}
	public void callback_ballXX_Input()
	{
		baseBallManager.CBALL().angleX_max = int.Parse(ballInfo[2].text);
		baseBallManager.CBALL().angleX_min = baseBallManager.CBALL().angleX_min;
	}
	public void callback_ballYY_Input()
	{
		baseBallManager.CBALL().angleY_max = int.Parse(ballInfo[3].text);
		baseBallManager.CBALL().angleY_min = baseBallManager.CBALL().angleY_min;
	}

	/// <summary>
	/// Same pattern as ballinfoToggle, but it writes the flag into balldebugData.
	/// </summary>
	public void ballinfoToggle2()
	{
		if(baseBallManager.CBALL() != null)
		{
			baseBallManager.CBALL().balldebugData.bDebug = ballInfoTo2.value;

			if(ballInfoTo2.value)
			{	//디버그 값으로 바꿔줌
				ballInfo2[0].text = ""+baseBallManager.CBALL().balldebugData.power_rand;
				ballInfo2[1].text = ""+baseBallManager.CBALL().balldebugData.angleX_rand; 
				ballInfo2[2].text = ""+baseBallManager.CBALL().balldebugData.angleY_rand; 
			}
		}
	}
	public void callback_ballPow_Input2()
	{
		baseBallManager.CBALL().balldebugData.power_rand = int.Parse(ballInfo2[0].text);
	}
	public void callback_ballXX_Input2()
	{
		baseBallManager.CBALL().balldebugData.angleX_rand = int.Parse(ballInfo2[1].text);
	}
	public void callback_ballYY_Input2()
	{
		baseBallManager.CBALL().balldebugData.angleY_rand = int.Parse(ballInfo2[2].text);
	}

	/// <summary>
	/// Same pattern, for the pitcher's debug flag and its three cheat values.
	/// </summary>
	public void PitinfoToggle()
	{
		if(baseBallManager.CPITCHER() != null)
		{
			baseBallManager.CPITCHER().m_bPit_debug = PitInfoTo.value;

			if(PitInfoTo.value)
			{
				PitInfo[0].text = ""+baseBallManager.CPITCHER().m_Cheat_Pit_pickoff;
				PitInfo[1].text = ""+baseBallManager.CPITCHER().m_Cheat_Pit_pitError; 
				PitInfo[2].text = ""+baseBallManager.CPITCHER().m_Cheat_Pit_ballindex; 
			}

		}
	}
	public void callback_PickOff_Input()
	{
		baseBallManager.CPITCHER().m_Cheat_Pit_pickoff = int.Parse(PitInfo[0].text);
	}
	public void callback_PitError_Input()
	{
		baseBallManager.CPITCHER().m_Cheat_Pit_pitError = int.Parse(PitInfo[1].text);
	}
	public void callback_ballIndex_Input()
	{
		baseBallManager.CPITCHER().m_Cheat_Pit_ballindex = int.Parse(PitInfo[2].text);
	}
}
