/*
 * Confirmation popup at the end of team creation. Init shows the buffered nickname and the chosen
 * team's name and logo; CallBackOk sends the team-create request and then closes the popup. Init
 * indexes CreateTeamData with m_iTeamIdx, so that field has to hold a valid list position by then.
 */
using UnityEngine;
using Util;


public class CreateTeamInfoCheck : MonoBehaviour 
{
	
	public UILabel m_ulMyName;
	public UILabel m_ulMyTeamName;
	public UITexture m_utMyTeamLogo;
	
	public UILabel m_ulTitle;
	public UILabel m_ulDesc;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init()
	{
		this.transform.localPosition = new Vector3(0,40,-550);
		
		Util.TutorialMgr.GetInstance().ShowTutorialPop (EnumList.eTUTORIAL.CREATE_6, 0, Network_Web.Net_Data.GetInstance().m_strBufNickName);
		
		
		
		//팀네임,유저넥네임추가
		int iIndex = CreateTeamDataManager.instance.m_iTeamIdx;
		// [ffff00] is an NGUI color tag that draws the text in yellow.
		m_ulMyName.text = string.Format("[ffff00]{0}", Network_Web.Net_Data.GetInstance().m_strBufNickName);
		m_ulMyTeamName.text = string.Format("[ffff00]{0}", CreateTeamDataManager.instance.CreateTeamData[iIndex].m_TeamName);
		m_utMyTeamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/" + CreateTeamDataManager.instance.CreateTeamData[iIndex].m_TeamLogo));
		
		m_ulTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_label2");
		m_ulDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_label1");
		
		Indicator.GetInstance().setMainVisible(false);
	}
	
	public void CallBackClose()
	{
		// Clears tutorial flags 3 through 7, two more than the nickname popup clears, before
		// returning to the CREATE_3 step.
		Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[3] = false;
		Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[4] = false;
		Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[5] = false;
		Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[6] = false;
		Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[7] = false;
		
		Util.TutorialMgr.GetInstance().ShowTutorialPop (EnumList.eTUTORIAL.CREATE_3);
		// Same numeric-name convention as the nickname popup: the GameObject name is the PopupBox
		// index.
		int index =  int.Parse(this.name);
		Util.PopupBox.GetInstance().DeletePopup(index);
	}
	
	public void CallBackOk()
	{		
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TEAMCREATE);
		CallBackClose();
	}
	
}
