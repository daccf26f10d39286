/*
 * Controls the team-creation screen as a sequence of steps. Each call to CallBackNextButton shows
 * the page for the current PageState, initializes it and advances the state. The End step restores
 * the top frame background and clears the create-team flag. GetInstance finds the scene object or
 * loads it from the asset bundle, and OnDestroy drops the cached reference.
 */
using UnityEngine;

using Data_Base;


public class CreateTeamPageNew : MonoBehaviour {

    /// <summary>
    /// The first four values double as indexes into m_gPage: CreateTeam is 0, MainStartingMember 1,
    /// BatterLinupPage 2 and PitcherLinupPage 3.
    /// </summary>
    public enum PageState
    {
		CreateTeam,
		MainStartingMember,
		BatterLinupPage,
		PitcherLinupPage,
		End,
		CreateNickName,
		
    }
	
	
	public SelectTeamPage m_SelectTeamPage;
	
	public UILabel m_ulNext;
	public UILabel m_ulBottomLabel;
	public GameObject[] m_gPage;
	public PageState m_iPageNum;
	
	private static CreateTeamPageNew pInstance = null;
	public static CreateTeamPageNew GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = FindObjectOfType(typeof (CreateTeamPageNew)) as CreateTeamPageNew;
			
			if (pInstance == null)
				 {
					ObjectTools.CreatePrefabs_AssetBundle("Panel","m_popup/","CreateTeamPage_New");
					pInstance = FindObjectOfType(typeof (CreateTeamPageNew)) as CreateTeamPageNew;
				 }
		}
		
		return pInstance;
	}
	
	
	
	
	void OnDestroy()
	{
		if (pInstance != null)
		{
			pInstance = null;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void Init()
	{
		
		
		m_ulNext.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text135");

		
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN,true);
		Indicator.GetInstance().setMainVisible(false);
		
		Frame_Top.GetInstance().m_gBg.SetActive(false);
		
		// With m_iPageNum at CreateTeam (0, the enum's default value), this call shows page 0.
		CallBackNextButton();
        
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void CallBackNextButton()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		switch(m_iPageNum)
		{
		case PageState.CreateTeam : 
			PageActive((int)m_iPageNum);
			m_ulBottomLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_label0");
			m_gPage[0].GetComponent<SelectTeamPage>().Init();
				
			// Skips past MainStartingMember to the nickname step.
			m_iPageNum = PageState.CreateNickName;
			
			break;
		case PageState.CreateNickName:
			// Nothing here moves the state out of CreateNickName, so each press reopens the
			// nickname popup until m_iPageNum is changed.
			Util.PopupBox.GetInstance().SetCreateNickNamePopup();
			break;		
		case PageState.MainStartingMember :
			PageActive((int)m_iPageNum);
			m_ulBottomLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("teamCreate_text4");
			m_gPage[1].GetComponent<MainStartingMemberPage>().Init();
			
			m_iPageNum = PageState.BatterLinupPage;
			break;

		case PageState.BatterLinupPage :
			PageActive((int)m_iPageNum);
			m_ulBottomLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_label8");
			m_gPage[2].GetComponent<BatterLinupPage>().Init();
		
			m_iPageNum = PageState.PitcherLinupPage;
			break;
			
		case PageState.PitcherLinupPage :
			PageActive((int)m_iPageNum);
			m_ulBottomLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_label9");
			m_gPage[3].GetComponent<PitcherLinupPage>().Init();
			
			m_iPageNum = PageState.End;
			break;

		case PageState.End :
			Util.TutorialMgr.GetInstance().ShowTutorialPop (EnumList.eTUTORIAL.CREATE_END);
			Network_Web.Net_Recv.GetInstance().m_bCreateTeam = false;
			Frame_Top.GetInstance().m_gBg.SetActive(true);

			break;
		}
	}
	
	private void PageActive(int _iNum)
	{
		for(int i=0;i<m_gPage.Length;i++)
		{
			m_gPage[i].SetActive(false);
		}
		
		// Every page is hidden first. An index at or past the array length, such as End or
		// CreateNickName when m_gPage has four entries, leaves all pages hidden.
		if(m_gPage.Length > _iNum)
		{
			m_gPage[_iNum].SetActive(true);
		}
	}
	
	
}
