/*
 * Runs the club notice editor. processBtnEnd copies the typed text, unfiltered, into lbClubNotice,
 * and ClickChangeClubNoticeOK sends that label text through Net_Data as change type 3 with
 * CLUB_CHANGEINFO. The popup stays open until EndChangeNotice shows a notice. That notice's
 * callback, on value 1, updates ClubHouseClubInfo and deletes the popup by the integer id in its
 * GameObject name.
 */
using UnityEngine;

public class ClubPopupEditClubNotice : MonoBehaviour
{
	public UILabel lbTitle;
	public UILabel lbSubTitle;
	public UILabel lbClubNotice;
	public UILabel lbReqText;

	public UILabel lbBtnOKText;
	public UILabel lbBtnCancleText;

	public GameObject inputKeyBoard;

	private string[] translateStr =
	{
		"알림", 
		"클럽 공지사항을 변경하였습니다.", 
	};
	public static ClubPopupEditClubNotice pInstance = null;
	
	public static ClubPopupEditClubNotice GetInstance() {
		if (pInstance == null)
		{
			pInstance = FindObjectOfType(typeof(ClubPopupEditClubNotice)) as ClubPopupEditClubNotice;
		}
		return pInstance;
	}
	// Use this for initialization
	void Start () {
	
	}

	public void InitPopup(string notice)
	{
		lbClubNotice.text = notice;
	}

	public void processBtnEnd()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF21 );

		UIInput cInput = inputKeyBoard.GetComponent<UIInput>();

		lbClubNotice.text = cInput.value;
	}

	public void	closePopup()
	{
		// int.Parse throws FormatException if the GameObject name is not an integer.
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(gameObject.name));
	}

	public void	ClickChangeClubNoticeOK()
	{
		Network_Web.Net_Data netData = Network_Web.Net_Data.GetInstance();
		netData.changeClubInfoType = 3;
		netData.changeClubNotice = lbClubNotice.text;

		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_CHANGEINFO);
	}

	public void	EndChangeNotice()
	{
		Util.PopupBox.GetInstance().SetPopupBox_TypeA(translateStr[0], translateStr[1],	"common2_ok_icon",	string.Empty, DelegateEndPopup );
	}

	public void	DelegateEndPopup(int value)
	{
		if (value == 1)
		{
			ClubHouseClubInfo.GetInstance().changeNotice(lbClubNotice.text);
			closePopup();
		}
	}
}
