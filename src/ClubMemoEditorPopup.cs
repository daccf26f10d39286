/*
 * Popup for editing a club member's memo and choosing one of three visibility options. Start fills
 * the labels from text keys. The onCheck1 to onCheck3 buttons call onCheck, which ignores a repeat
 * selection, shows only the chosen checkbox and records its index. onOK closes the popup, writes
 * the memo text and the chosen index into the selected ClubManager member entry, and then sends
 * the comment-change request.
 */
using UnityEngine;
using Util;
using Data_Base;
using Network_Web;

public class ClubMemoEditorPopup : MonoBehaviour 
{
	/// <summary>
	/// Start never calls setCheck, so index 0 is recorded while the checkbox visuals stay as the
	/// prefab set them.
	/// </summary>
	private int m_nSelectIndex = 0;
	
	public UILabel m_lblTitle;
	public UILabel m_lblMemo;
	public UILabel m_lblMemoEditor;
	public UILabel m_lblMemoOpenRange;
	public UILabel m_lblDoUWant;
	public GameObject [] m_btCheckBox;
	public UILabel [] m_btCheckBoxLabel;

	/// <summary>
	/// This is fetched once, when the component is constructed.
	/// </summary>
	BpTextResourceManager _BpText = BpTextResourceManager.GetInstance ();

	void Start() 
	{
		m_lblTitle.text = _BpText.GetStringWithKey("ClubFacility_text54");
		m_lblMemo.text = _BpText.GetStringWithKey("ClubFacility_text55");
		m_lblMemoEditor.text = _BpText.GetStringWithKey("ClubFacility_text56");
		m_lblMemoOpenRange.text = _BpText.GetStringWithKey("ClubFacility_text57");
		m_btCheckBoxLabel [0].text = _BpText.GetStringWithKey("ClubFacility_text50");
		m_btCheckBoxLabel [1].text = _BpText.GetStringWithKey("ClubFacility_text51");
		m_btCheckBoxLabel [2].text = _BpText.GetStringWithKey("club_text23");
		m_lblDoUWant.text = _BpText.GetStringWithKey("ClubFacility_text58");
	}

	private void setCheck(int index)
	{
		for (int i=0; i<m_btCheckBox.Length; i++) 
		{
			m_btCheckBox[i].SetActive (false);
		}
		m_btCheckBox [index].SetActive (true);
		m_nSelectIndex = index;
	}
	
	private void onCheck(int nIndex)
	{
		// Clicking the option that is already selected does nothing and plays no sound.
		if( m_nSelectIndex == nIndex )			return;
		setCheck(nIndex);
		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
	}
	
	public void onCheck1()
	{
		onCheck(0);
	}
	
	public void onCheck2()
	{
		onCheck(1);
	}

	public void onCheck3()
	{
		onCheck(2);
	}

	public void onClose()
	{
		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
		PopupBox.GetInstance ().DeletePopup (int.Parse (name));
	}

	public void onOK()
	{
		PopupBox.GetInstance ().DeletePopup (int.Parse (name));
		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
		ClubManager clubMgr = PlayerData.GetInstance ().getClubManager ();
		int memberIndex = clubMgr.Select;
		// Select must be a valid index into m_stUserInfo. This is a struct copy, so the write-back
		// two lines below is what stores the edit.
		ClubManager.ST_USER_INFO userInfo = clubMgr.m_stUserInfo[clubMgr.Select];
		userInfo.strMemoe = m_lblMemoEditor.text;
		userInfo.nMemoActiveGrade = getSelectIndex();
		clubMgr.m_stUserInfo[clubMgr.Select] = userInfo;
		Net_Mgr.GetInstance ().Web_Request (EnumList.eWEBCOMM.CLUB_COMMENTCHANGE);
	}
	
	public int getSelectIndex()
	{
		return m_nSelectIndex;
	}
	
	public string getInputString()
	{
		return m_lblMemoEditor.text;
	}
}
