/*
 * Drives the nickname popup shown during team creation. Init fills the labels, loads the
 * banned-word list and shows a tutorial step. The input callbacks trim the typed name and copy it
 * to the shared Net_Data nickname buffer. CallBackOk then validates that name before sending the
 * nickname-check request. Validation runs in a fixed order: length trim, removal of characters
 * matched by a resource-defined pattern, banned-word scan, a per-character check in the kr locale,
 * and a two-character minimum. Each rejection shows an error popup, hides the loading indicator
 * and returns with the popup still open.
 */
using UnityEngine;
using System.Text.RegularExpressions;
public class CreateNickNamePopup : MonoBehaviour {
    
    public UIInput m_NicName;
    
	public UILabel m_ulTitle;
	public UILabel[] m_ulDesc;

	/// <summary>
	/// Loaded when the component is constructed. In the kr locale, CallBackOk compares each
	/// nickname character against the first character of every entry.
	/// </summary>
	string[] strCheck = BpTextResourceManager.GetInstance().GetStringArrayWithKey("CreateTeamPage_text10_1",43);

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Init()
	{
		m_ulTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_label4");
		m_ulDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NicNamePopup_label6");
		m_ulDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_label29");
		m_ulDesc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text15");

		
		Util.Utility.GetInstance().SetLabel(this.gameObject, "YesLabel", "CardMixEffect_label5");
		Util.Utility.GetInstance().SetLabel(this.gameObject, "NoLabel", "Popup_CardInfo_label4");

		
		
		// Fills the m_listworngward list that Check_Filtering scans, so the banned-word check in
		// CallBackOk depends on Init having run first.
		Data_Base.Database.GetInstance().DB_Load_Wrongward();
		this.transform.localPosition = new Vector3(0,110,-550);
		
		Util.TutorialMgr.GetInstance().ShowTutorialPop (EnumList.eTUTORIAL.CREATE_4);
	}

	//금칙어 체크
	public bool Check_Filtering(string strText)
	{
		
		if(strText == null) 
			return false;
		
		// Uses a substring match, so a listed word anywhere in the text fails it. Only entries
		// whose usestate is not 1 count; entries with usestate 1 are skipped. An empty list passes
		// every non-null text.
		for(int i = 0; i < Data_Base.Database.GetInstance().m_listworngward.Count; i ++) 
		{
			if(strText.IndexOf(Data_Base.Database.GetInstance().m_listworngward[i].message) != -1) 
			{
				if (Data_Base.Database.GetInstance().m_listworngward[i].usestate != 1 )
				{
					return false;
				}
			}
		}
		return true;
	}
	
	
	
	public void CallBackClose()
	{
		Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[3] = false;
		Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[4] = false;
		Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[5] = false;
		
		Util.TutorialMgr.GetInstance().ShowTutorialPop (EnumList.eTUTORIAL.CREATE_3);		
		// The popup's GameObject name holds its integer index in PopupBox; int.Parse throws if the
		// name is not numeric.
		int index =  int.Parse(this.name);
		Util.PopupBox.GetInstance().DeletePopup(index);
	}
	
    public void CallBackInputNickName()
	{
		//  10글자 제한
		int _maxstr = 10;
		int nLen = m_NicName.value.Length;
		// Drops one trailing character per pass until at most 10 remain; for example, 13
		// characters lose the last 3.
		while( nLen > _maxstr ) 
		{
			m_NicName.value = m_NicName.value.Substring(0, m_NicName.value.Length - 1);
			nLen = m_NicName.value.Length;
		}	
        Network_Web.Net_Data.GetInstance().m_strBufNickName = m_NicName.value;		
	}
	
	
	public void CallBackSubmitNickName()
	{
		//  10글자 제한
		int _maxstr = 10;
		
		// Any character outside ASCII letters and digits lowers the limit to 6. For example, a
		// 9-character name containing one hyphen is cut to its first 6 characters.
		if (Regex.IsMatch(m_NicName.value, "([^0-9a-zA-Z])"))
		{
			_maxstr = 6;
			
		}	
		
		
		
		int nLen = m_NicName.value.Length;
		while( nLen > _maxstr ) 
		{
			m_NicName.value = m_NicName.value.Substring(0, m_NicName.value.Length - 1);
			nLen = m_NicName.value.Length;
		}
        Network_Web.Net_Data.GetInstance().m_strBufNickName = m_NicName.value; 


	}
	
	public void CallBackOk()
	{
		Indicator.GetInstance().setMainVisible(true);

		CallBackSubmitNickName();
		
		// Runs after truncation, so removing characters here can bring the name under the
		// two-character minimum checked further down.
		m_NicName.value = System.Text.RegularExpressions.Regex.Replace(m_NicName.value, BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text2"),string.Empty,RegexOptions.Singleline);
		string strBanEntry = string.Empty;


		
		//넥네임 금칙어 체크
		if(!Check_Filtering(m_NicName.value))
		{
			// This early return hides the indicator, like the other error paths.
			Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text1"));
			Indicator.GetInstance().setMainVisible(false);
			return;
		}
		

		
		
		if (Game_Setting.Get_Local().Equals("kr")) 
		{
			
			int j = 0;
			for(int i = 0; i < m_NicName.value.Length; i++)
			{
				j = 0;
				
				for(;j<strCheck.Length;j++)
				{
					strBanEntry = strCheck[j];
					
					// Only the first character of each entry is compared, so a name fails if any
					// one of its characters equals one of those characters.
					if(m_NicName.value[i]==strBanEntry[0])
					{
						Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text1"));
						Indicator.GetInstance().setMainVisible(false);
						return;
						
					}
					
				}
				
			}
			
		}
		
		
		
						
		if (m_NicName.value.Length < 2)
		{
			Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text0-1"));
			Indicator.GetInstance().setMainVisible(false);
			return;		
		}
		
		// The popup closes right after the request is sent, without waiting for the reply.
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK);
		CallBackClose();
		
	}
	
	
}
