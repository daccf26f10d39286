/*
 * Get_Point and Get_Card make the identical call, CallBack_ViewPoint on the singboard reached
 * through CB_Manager's game UI info.
 */
using UnityEngine;

public class CB_UiAniScripte : MonoBehaviour {

	public CB_UiAniScripte()
	{
	}	

	public void Get_Point()
	{
		CB_Manager.GetInstance().m_uigame.m_uigameinfo.m_singboard.CallBack_ViewPoint();
	}

	public void Get_Card()
	{
		CB_Manager.GetInstance().m_uigame.m_uigameinfo.m_singboard.CallBack_ViewPoint();
	}

}
