/*
 * Tracks the team pick in the change popup. Awake grays the OK button. Each pick stores the team
 * index in UserInfo.nBuffTeamIdx, enables the OK button's collider on the first pick, and moves
 * the green highlight from the previously picked logo to the new one. LogoBg is shared with
 * TeamChangePopupLogo, which may reassign it when grid cells are recycled.
 */
using UnityEngine;

public class TeamChangePopupCallBack : MonoBehaviour {

	public GameObject		OkButton;
	public UISprite			OkButtonSpirte;

	internal UISprite LogoBg;

	#region Singleton
	public static TeamChangePopupCallBack pInstance = null;
	//----------------------------------------------------------------------
	public static TeamChangePopupCallBack GetInstance(){
		// Unity's object bool test is false for a destroyed component, so a destroyed instance is
		// looked up again.
		if(!pInstance){
			pInstance = FindObjectOfType(typeof(TeamChangePopupCallBack)) as TeamChangePopupCallBack;
		}
		return pInstance;
	}
	//----------------------------------------------------------------------
	void OnDestroy()
	{
		if(pInstance != null)
		{
			pInstance = null;
		}
	}
	#endregion
	void	Awake()
	{		
		OkButtonSpirte.GrayScale(true);
	}

	void Start () {

	}

	void Update () {
	}

	public void CallBackSelecting(GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
		// Idx is -1 until the cell has received data, so a pick on an unfilled cell stores -1.
		Data_Base.UserInfo.GetInstance().m_stUserInfo.nBuffTeamIdx = _Button.GetComponent<TeamChangePopupLogo>().Idx;

		// The collider and the colour are switched on only once. Later picks leave the button as
		// it is.
		if(!OkButton.GetComponent<BoxCollider>().enabled)
		{
			OkButton.GetComponent<BoxCollider>().enabled = true;
			OkButtonSpirte.GrayScale(false);
		}

		// LogoBg is null until the first pick. After that, the old highlight is reset before it
		// moves.
		if(LogoBg != null)
		{
			LogoBg.spriteName = "common2_btn_green";	
		}
		
		LogoBg = _Button.transform.FindChild("bg").GetComponent<UISprite>();
		LogoBg.spriteName = "common2_btn_green_new";
		return;
	}
}
