/*
 * Drives the club rename popup. InitPopup shows the cost. processInputEnd strips text that matches
 * a resource pattern from the input and warns when nothing is left. ClickChangeClubNameOK opens a
 * confirmation panel, and confirming copies lbClubName's text into the shared Net_Data with change
 * type 1, sends CLUB_CHANGEINFO and hides the panel. EndChangeName then shows a notice whose
 * callback, on value 1, pushes the new name to ClubHouseClubInfo and deletes this popup by the
 * integer id held in its GameObject name.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class ClubPopupEditClubName : MonoBehaviour
{
	public UILabel lbTitle;
	public UILabel lbModifyText;
	public UILabel lbClubName;
	public UILabel lbBtnText;

	public UILabel	lbMoney;
	public UISprite	sprMoney;

	public GameObject inputKeyBoard;
	public GameObject popup;

	/// <summary>
	/// Only entries 2 and 3 are read, as the title and message of the notice in EndChangeName.
	/// </summary>
	private string[] translateStr =
	{
		"알림", 
		"클럽 이름을 변경하였습니다.", 
		"알림", 
		"작성한 클럽 이름으로 변경합니다.", 

		"클럽 이름을 변경하시겠습니까?",
	};
	public static ClubPopupEditClubName pInstance = null;
	
	/// <summary>
	/// Finds the first active instance on the first call and caches it; nothing in this class
	/// resets the cache.
	/// </summary>
	public static ClubPopupEditClubName GetInstance() {
		if (pInstance == null)
		{
			pInstance = FindObjectOfType(typeof(ClubPopupEditClubName)) as ClubPopupEditClubName;
		}
		return pInstance;
	}
	// Use this for initialization
	void Start () {
	
	}

	public void	InitPopup(int moneytype, int moneyValue)
	{
		// Only type 1 swaps the sprite; any other type keeps the sprite set in the scene.
		if (moneytype == 1)
			sprMoney.spriteName = "commmon_gold_3";

		lbMoney.text = moneyValue.ToString();
	}

	public void	processInputEnd()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF21 );

		UIInput cInput = inputKeyBoard.GetComponent<UIInput>();

		// Every match of the resource pattern is removed, ignoring case, and the result is written
		// back to the input.
		cInput.value = Regex.Replace(cInput.value,BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text18"),string.Empty, RegexOptions.IgnoreCase);
		if(cInput.value == string.Empty)
		{
			string msgValue_ID = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text142");
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE,EnumList.eP_F_SUB.NONE,EnumList.eP_F_ICON.NONO,string.Empty,msgValue_ID,null,-1,3300,-500);

		}
	}

	public void	closeConfirmPopup()
	{
		popup.SetActive(false);
	}

	public void processConfirmPopup()
	{
		Network_Web.Net_Data netData = Network_Web.Net_Data.GetInstance();
		netData.changeClubInfoType = 1;
		netData.changeClubName = lbClubName.text;
		
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_CHANGEINFO);
		closeConfirmPopup();
	}	

	public void	ClickChangeClubNameOK()
	{
		popup.SetActive( true );
	}

	public void	DestoryPopup()
	{
		// int.Parse throws FormatException if the GameObject name is not an integer.
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(gameObject.name));
	}

	public void	EndChangeName()
	{
		Util.PopupBox.GetInstance().SetPopupBox_TypeA(translateStr[2], translateStr[3],	"common2_ok_icon",	string.Empty, DelegateEndPopup );
	}

	public void	DelegateEndPopup(int value)
	{
		if (value == 1)
		{
			ClubHouseClubInfo.GetInstance().changeClubName(lbClubName.text);
			DestoryPopup();
		}
	}
}
