/*
 * Drives the club creation popup, which switches between a main panel and a name entry panel. The
 * name panel strips resource-pattern matches from the input and, if text remains, stores it and
 * returns to the main panel. Emblem choice goes through a separate popup whose callback records
 * the index and shows the emblem and its price. CallBack_CreateClub checks both values, then puts
 * them in the shared Net_Data and sends CLUB_CREATE.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class CreateClubPopup : MonoBehaviour
{

	public GameObject	m_objCreateClub;
	public GameObject	m_objCreateClubName;

	public UILabel		m_Title;

	public UILabel		m_ClubNameTitle;
	public UILabel		m_ClubInputText;
	public UILabel		m_EmblemTitle;
	public UILabel		m_EmblemSelectText;
	public UILabel		m_SelectBtnText;
	public UILabel		m_CreateBtnText;
	public UILabel		m_CreateGoldValue;
	public UILabel		m_CreateBallValue;

	public UILabel		m_CCN_Title;
	public UILabel		m_CCN_InputText;
	public UILabel		m_CCN_SelectText;

	public GameObject	m_objSelectInput;
	public GameObject	m_objNon_Select;
	public GameObject	m_objSelect;


	public UITexture	m_texEmblem;

	private	string		m_strClubName;
	/// <summary>
	/// Starts at -1, meaning no emblem is chosen; CallBack_CreateClub also rejects 0.
	/// </summary>
	private	int			m_nEmblemIndex = -1;

	// Use this for initialization
	void Start ()
	{
		// Both panels are switched on while their labels are filled. The name panel is then hidden
		// and the emblem area set to its unselected look, leaving the main panel showing.
		CreateClub_OnOff(true);
		CreateClubName_OnOff(true);
		InitText_Club();
		InitText_ClubName();

		CreateClubName_OnOff(false);
		SetObjSelectOnOff(false);	
	}
	
	// Update is called once per frame
	void Update () {}

	
	private	void InitText_Club()
	{
		m_Title.text			= BpTextResourceManager.GetInstance().GetStringWithKey("club_text16");
		
		
		m_ClubNameTitle.text 	= BpTextResourceManager.GetInstance().GetStringWithKey("club_text17");		
		m_ClubInputText.text 	= BpTextResourceManager.GetInstance().GetStringWithKey("club_text4");		
		
		m_EmblemTitle.text	 	= BpTextResourceManager.GetInstance().GetStringWithKey("club_text18");		
		m_EmblemSelectText.text	= BpTextResourceManager.GetInstance().GetStringWithKey("club_text19");		
		m_SelectBtnText.text 	= BpTextResourceManager.GetInstance().GetStringWithKey("club_text20");		
		m_CreateBtnText.text 	= BpTextResourceManager.GetInstance().GetStringWithKey("club_text16");

		m_CreateGoldValue.text 	= Util.Utility.ChangeStringCommaFormat(Data_Base.PlayerData.GetInstance().getClubManager().StaticData.makeClubMoneyAmount.ToString());		
		// Stays 0 until an emblem is chosen; Delegate_CreateSelect then shows that emblem's price.
		m_CreateBallValue.text	= "0";
	}
	
	private void InitText_ClubName()
	{
		m_CCN_Title.text		= BpTextResourceManager.GetInstance().GetStringWithKey("club_text21");
		m_CCN_InputText.text	= BpTextResourceManager.GetInstance().GetStringWithKey("club_text4");
		m_CCN_SelectText.text	= BpTextResourceManager.GetInstance().GetStringWithKey("club_text20");
	}
	//---------------------- CALL BACK ---------------------
	public void CallBack_ClubName()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		CreateClub_OnOff(false);
		CreateClubName_OnOff(true);		
	}
	
	public void CallBack_EmblemSelect()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );

		// Delegate_CreateSelect receives the chosen emblem index from the selection popup.
		Util.PopupBox.GetInstance().SetClubSelectEmblemPopup(ClubEmblemSelect.CLUB_TYPE.CREATE,Delegate_CreateSelect);
	}

	public void CallBack_ClubNameCancel()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22 );
		CreateClub_OnOff(true);
		CreateClubName_OnOff(false);		
	}
	
	public void CallBack_SelectButton()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF21 );

		UIInput cInput = m_objSelectInput.GetComponent<UIInput>();

		// Matches of the resource pattern are removed, ignoring case. Any text left over becomes
		// the club name, while an empty result only shows a warning.
		cInput.value = Regex.Replace(cInput.value,BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text18"),string.Empty, RegexOptions.IgnoreCase);
		if(cInput.value == string.Empty)
		{
			string msgValue_ID = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text142");
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE,EnumList.eP_F_SUB.NONE,EnumList.eP_F_ICON.NONO,string.Empty,msgValue_ID,null,-1,3300,-500);

		}
		else
		{
			m_strClubName = cInput.value;
			// Reuses the cancel handler to switch back to the main panel, which also plays the
			// cancel sound.
			CallBack_ClubNameCancel();
			m_ClubInputText.text = m_strClubName;
		}	
	}
	
	public void CallBack_CreateClub()
	{
		// The name is checked first, so with neither value set only the name warning appears.
		if( null == m_strClubName || 0 >= m_strClubName.Length )
		{
			string title = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
			string text = BpTextResourceManager.GetInstance().GetStringWithKey("club_text4");

			Util.PopupBox.GetInstance().SetPopupBox_TypeA(title, text,	"common2_icon_nono");

			return;
		}

		// Any index of 0 or below, including the initial -1, counts as no emblem.
		if( 0 >= m_nEmblemIndex )
		{
			string title = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
			string text = BpTextResourceManager.GetInstance().GetStringWithKey("club_text19");

			Util.PopupBox.GetInstance().SetPopupBox_TypeA(title, text,	"common2_icon_nono");

			return;
		}	
		
		// Both values are handed over through the shared Net_Data before the request is sent.
		Network_Web.Net_Data.GetInstance().reqMakeClubName = m_strClubName;
		Network_Web.Net_Data.GetInstance().selectClubEmblemIndex = m_nEmblemIndex;
		
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_CREATE);	
	}
	
	//----------------------------------------------------
	//----------------------------------------------------
	private	void CreateClub_OnOff(bool bOn)
	{
		// SetActive is only called when the state actually changes.
		if(m_objCreateClub.activeSelf != bOn)
		{
			m_objCreateClub.SetActive(bOn);
		}
	}
	private void CreateClubName_OnOff(bool bOn)
	{
		if(m_objCreateClubName.activeSelf != bOn)
		{
			m_objCreateClubName.SetActive(bOn);
		}
	}
	
	private void Delegate_CreateSelect(int nIndex)
	{
		m_nEmblemIndex = nIndex;
		SetObjSelectOnOff(true);
		Data_Base.Database.GetInstance().SetEmblemTexture(m_texEmblem, nIndex);
		m_CreateBallValue.text = Data_Base.Database.GetInstance().getEmblemData(nIndex).price.ToString();		
	}
	
	private void SetObjSelectOnOff(bool bOn)
	{
		// The unselected object always ends up opposite to bOn: it is switched off when bOn is
		// true and on when bOn is false.
		if(m_objNon_Select.activeSelf == bOn)
		{
			m_objNon_Select.SetActive(!bOn);
		}
		
		if(m_objSelect.activeSelf != bOn)
		{
			m_objSelect.SetActive(bOn);
		}
	}
}
