/*
 * Draws one club member row and handles its buttons. Draw fills the nickname, the position sprite,
 * the grade, the button set for the viewer's role, the memo and the last-login text. It also
 * stores m_nKey, the member's position in ClubManager.m_stUserInfo. Each button callback sets
 * ClubManager.Select to m_nKey before it opens a popup or sends a web request. If a confirm popup
 * returns 0, Select is reset to -1. Update animates the y scale of the normal and memo views.
 */
using UnityEngine;
using Data_Base;

public class Club_UserInfoList : MonoBehaviour
{
	//일반뷰
	public UISprite m_clubPosition;
	public UITexture m_userPhoto;
	public UILabel[] m_userInfo;		//0:유저닉네임 1: 관리등급 2: 관전팀 
	//메모 변경 뷰
	public UILabel[] m_normalLabel;
	//메모
	public UILabel m_momo;
	//버튼 타입
	public GameObject[] m_buttonType;   //0 : 클럽장 타입 , 1 : 부장 타입 , 2 : 일반 타입
	//일반 메모
	public GameObject m_MemoType;  //메모 타입
	/// <summary>
	/// Earliest time at which the next animation step may run.
	/// </summary>
	float m_fTime;
	bool m_bAnim;
	/// <summary>
	/// True when the normal view is shown, or is the target of the current animation.
	/// </summary>
	bool m_bNoraml;

	/// <summary>
	/// Position in m_stUserInfo; it stays -1 until Draw is called.
	/// </summary>
	public int m_nKey = -1;
	public GameObject[] m_normalAndMemo;
	/// <summary>
	/// Y scales of the normal view [0] and the memo view [1]; they start at 1 and 0.
	/// </summary>
	float[] m_fPos = new float[2];
	BpTextResourceManager _BpText = BpTextResourceManager.GetInstance();

	void Start()
	{
		m_fPos[0] = 1;
		m_fPos[1] = 0;
		m_bAnim = false;
		m_bNoraml = true;
		m_fTime = 0;
	}
	
	public void Draw(ClubManager.ST_USER_INFO userInfo, ClubManager cMgr, int index = 0)
	{
		m_nKey = index;
		// The sprite and the grade text are assigned only when they change.
		string club_positionSprite = Get_ClubPosition(userInfo.nContribution);
		if(club_positionSprite != m_clubPosition.spriteName)
		{
			m_clubPosition.spriteName = club_positionSprite;
		}
		
		m_userInfo[0].text = userInfo.strNickName;
		string clubGradeText = Get_ClubGrade(userInfo.nGrade);
		if(clubGradeText != m_userInfo[1].text)
		{
			m_userInfo[1].text = clubGradeText;
		}
		
		// A club boss viewer gets set 0 on their own row and set 1 elsewhere. In the final branch
		// both values show button set 2.
		if(cMgr.ClubBoss == true)		// 클럽장
		{
			if(userInfo.bMyTeam == true)	// 클럽장 본인
			{
				Set_ButtonType(0);
			}
			else
			{
				Set_ButtonType(1);	// 클럽장 => 일반회원
			}
		}
		else if(cMgr.MyContribution == 1)			// 부장
		{
			// A position 1 viewer gets set 3 on a contribution 2 row; Set_ButtonType treats any value
			// other than 0 and 1 as set 2.
			if(userInfo.nContribution == 2)
			{
				Set_ButtonType(3);			// 부장 => 클럽장
			}
			else
			{
				Set_ButtonType(1);			// 부장 => 일반회원
			}
		}
		else
		{
			if(userInfo.bMyTeam == true)
			{
				Set_ButtonType(2);			// 일반회원 본인
			}
			else
			{
				Set_ButtonType(3);			// 다른 일반회원
			}
		}
		
		// The memo edit control is shown only on the viewer's own row.
		m_MemoType.SetActive(userInfo.bMyTeam);
		if(userInfo.bMyTeam == true)
		{
			m_momo.text = userInfo.strMemoe;
		}
		else
		{
			// Another member's memo is shown only if the viewer's MyContribution is at least that
			// member's nMemoActiveGrade. Otherwise a notice names the required position: text29
			// for grade 2 and text30 for other grades. A viewer at 0 looking at memo grade 1 gets
			// text30 with Get_PosLabel(1).
			if(cMgr.MyContribution >= userInfo.nMemoActiveGrade)
			{
				m_momo.text = userInfo.strMemoe;
			}
			else
			{
				if(userInfo.nMemoActiveGrade == 2)
				{
					m_momo.text = string.Format(_BpText.GetStringWithKey("ClubFacility_text29"), Get_PosLabel(userInfo.nMemoActiveGrade));
				}
				else
				{
					m_momo.text = string.Format(_BpText.GetStringWithKey("ClubFacility_text30"), Get_PosLabel(userInfo.nMemoActiveGrade));
				}
			}
		}
		
		m_userInfo[2].gameObject.SetActive(userInfo.bMyTeam);
		// These fixed labels are filled only while they are still empty, so later redraws of a
		// reused row keep them.
		if(m_userInfo[2].text == string.Empty)
		{
			m_userInfo[2].text = _BpText.GetStringWithKey("ClubFacility_text31");
		}
		
		// For 200000 seconds, lastDay is 2 and the remainder 27200 gives lastHour 7, so the day
		// text is used. Under 3600 seconds, the third text is used.
		int lastDay = userInfo.fLastTime / 86400;   //하루 기준
		int lastHour = (userInfo.fLastTime % 86400) / 3600;
		string lastTime;
		// The heading goes on the first line and the day or hour count on the second.
		if(lastDay > 0)
			lastTime = string.Format("{0}\n{1}", _BpText.GetStringWithKey("NewFriendManagePage_text33"), _BpText.GetStringWithKey("NewFriendManagePage_text34", lastDay));
		else if(lastHour > 0)
			lastTime = string.Format("{0}\n{1}", _BpText.GetStringWithKey("NewFriendManagePage_text33"), _BpText.GetStringWithKey("NewFriendManagePage_text35", lastHour));
		else
			lastTime = string.Format("{0}\n{1}", _BpText.GetStringWithKey("NewFriendManagePage_text33"), _BpText.GetStringWithKey("NewFriendManagePage_text36"));
		m_normalLabel[0].text = lastTime;
		
		// Labels 1 to 4 are filled together, but only label 1 is checked.
		if(m_normalLabel[1].text == string.Empty)
		{
			m_normalLabel[1].text = m_normalLabel[2].text = m_normalLabel[3].text = m_normalLabel[4].text = _BpText.GetStringWithKey("imagelabel_text18");
		}
		if(m_normalLabel[5].text == string.Empty)
		{
			m_normalLabel[5].text = _BpText.GetStringWithKey("ClubFacility_text23");	//각
		}
		if(m_normalLabel[6].text == string.Empty)
		{
			m_normalLabel[6].text = _BpText.GetStringWithKey("ClubFacility_text24");	//작
		}
		if(m_normalLabel[7].text == string.Empty)
		{
			m_normalLabel[7].text = _BpText.GetStringWithKey("ClubFacility_text25");	//공
		}
		if(m_normalLabel[8].text == string.Empty)
		{
			m_normalLabel[8].text = _BpText.GetStringWithKey("ClubFacility_text26");	//수
		}
	}

	/// <summary>
	/// Does nothing until Select is set and the row is drawn. The viewer's own row copies the
	/// selected member's memo and clears Select, so any row checked after that returns early.
	/// </summary>
	public void Reflashed_Memo()
	{
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		if(cMgr.Select == -1)
		{
			return;
		}
		if(m_nKey == -1)
		{
			return;
		}
		if(cMgr.m_stUserInfo[m_nKey].bMyTeam == true)
		{
			m_momo.text = cMgr.m_stUserInfo[cMgr.Select].strMemoe;
			cMgr.Select = -1;
		}
	}

	/// <summary>
	/// m_nKey must already be set by Draw. This clears Select whether or not the sprite changed.
	/// </summary>
	public void Reflashed_Contribution()
	{	
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		string club_positionSprite = Get_ClubPosition(cMgr.m_stUserInfo[m_nKey].nContribution);
		if(club_positionSprite != m_clubPosition.spriteName)
		{
			m_clubPosition.spriteName = club_positionSprite;
		}

		cMgr.Select = -1;
	}

	/// <summary>
	/// A call in the middle of an animation reverses its direction from the current scales.
	/// </summary>
	public void Set_NormalAndMemo_Change()
	{
		m_bAnim = true;
		m_bNoraml = !m_bNoraml;
	}

	/// <summary>
	/// Runs at most one step per frame and no more than one every 0.005 s. Each step moves 0.1, so
	/// a full swap takes about ten steps. The clamp sets the scales to exactly 0 and 1 when the
	/// swap ends.
	/// </summary>
	void Update()
	{
		if(m_bAnim == true)
		{
			if(Time.time > m_fTime)
			{
				m_fTime = Time.time + 0.005f;
				if(m_bNoraml == true)
				{
					m_fPos[0] += 0.1f;
					m_fPos[1] -= 0.1f;
				}
				else
				{
					m_fPos[0] -= 0.1f;
					m_fPos[1] += 0.1f;
				}
				if(m_bNoraml == true)
				{
					if(m_fPos[0] >= 1 || m_fPos[1] <= 0)
					{
						m_fPos[0] = 1;
						m_fPos[1] = 0;
						m_bAnim = false;
					}
				}
				else
				{
					if(m_fPos[0] <= 0 || m_fPos[1] >= 1)
					{
						m_fPos[0] = 0;
						m_fPos[1] = 1;
						m_bAnim = false;
					}
				}
				m_normalAndMemo[0].transform.localScale = new Vector3(1, m_fPos[0], 1);
				m_normalAndMemo[1].transform.localScale = new Vector3(1, m_fPos[1], 1);
			}
		}
	}
	
	/// <summary>
	/// Maps contribution 2, 1 and 0 to sprites; any other value gives an empty name.
	/// </summary>
	string Get_ClubPosition(int grade)
	{
		switch(grade)
		{
			case 2:		return string.Format("common_club_list_master");
			case 1: 	return string.Format("common_club_list_elite");
			case 0:		return string.Format("common_club_list_normal");
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Grades 1 to 6 map to E through S and any other value to F; the letter goes into the text22
	/// format.
	/// </summary>
	string Get_ClubGrade(int grade) 
	{
		string returnString = string.Empty;
		
		switch(grade)
		{
			case 1:		returnString = string.Format("E");	break;
			case 2:		returnString = string.Format("D");	break;
			case 3:		returnString = string.Format("C");	break;
			case 4:		returnString = string.Format("B");	break;
			case 5:		returnString = string.Format("A");	break;
			case 6:		returnString = string.Format("S");	break;
			default:	returnString = string.Format("F");	break;
		}
		
		return string.Format(_BpText.GetStringWithKey("ClubFacility_text22") ,returnString);
	}
	
	/// <summary>
	/// Makes exactly one of the three button groups active: 0, 1, or group 2 for any other value.
	/// </summary>
	void Set_ButtonType(int type)
	{
		if(type == 0)
		{
			m_buttonType[0].SetActive(true);
			m_buttonType[1].SetActive(false);
			m_buttonType[2].SetActive(false);
		}
		else if(type == 1)
		{
			m_buttonType[0].SetActive(false);
			m_buttonType[1].SetActive(true);
			m_buttonType[2].SetActive(false);
		}
		else
		{
			m_buttonType[0].SetActive(false);
			m_buttonType[1].SetActive(false);
			m_buttonType[2].SetActive(true);
		}
	}
	
	/// <summary>
	/// Stores the nickname and page 7 in the network data and sets Select before requesting the
	/// other account's info.
	/// </summary>
	public void CallBack_UserInfo()
	{
		Indicator.GetInstance().setMainVisible(true);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		Network_Web.Net_Data netData = Network_Web.Net_Data.GetInstance();
		Network_Web.Net_Recv netRecv = Network_Web.Net_Recv.GetInstance();
		Network_Web.Net_Mgr mgr = Network_Web.Net_Mgr.GetInstance();
		netData.m_strSend_OtherSnsIdx = null;
		netData.m_strSend_OtherNick = null;
		netData.m_strSend_OtherNick = cMgr.m_stUserInfo[m_nKey].strNickName;
		netRecv.m_nOtherPage = 7;
		cMgr.Select = m_nKey;
		mgr.Web_Request(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO);
	}
	
	/// <summary>
	/// Select and memeberaccountIdx are set before the confirm popup opens, and the popup result
	/// goes to CallBack_KickEvnet.
	/// </summary>
	public void CallBack_Kick()
	{
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		Network_Web.Net_Data netData = Network_Web.Net_Data.GetInstance();
		cMgr.Select = m_nKey;
		netData.memeberaccountIdx = cMgr.m_stUserInfo[cMgr.Select].serial_Index;
		string strMsg = string.Format(_BpText.GetStringWithKey("ClubFacility_text20"), cMgr.m_stUserInfo[m_nKey].strNickName);
		Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMsg, CallBack_KickEvnet);
	}
	
	/// <summary>
	/// Any nonzero result sends CLUB_CHANGEINFO with type 5 and the club's current name, emblem and
	/// notice.
	/// </summary>
	public void CallBack_KickEvnet(int value)
	{
		if(value == 0)
		{
			ClubManager cMgr = PlayerData.GetInstance().getClubManager();
			cMgr.Select = -1;
			return;
		}
		
		Network_Web.Net_Data netData = Network_Web.Net_Data.GetInstance();
		ClubInfo clubInfo = Data_Base.PlayerData.GetInstance().getClubManager().getMyClub();
		netData.changeClubInfoType = 5;
		netData.changeClubName = clubInfo.name;
		netData.changeEmblemIndex = clubInfo.emblemIndex;
		netData.changeClubNotice = clubInfo.notice;
		Network_Web.Net_Mgr mgr = Network_Web.Net_Mgr.GetInstance();
		mgr.Web_Request(EnumList.eWEBCOMM.CLUB_CHANGEINFO);
	}
	
	/// <summary>
	/// Select stays at m_nKey until the popup result comes back; a nonzero result sends
	/// CLUB_SIGNOUT.
	/// </summary>
	public void CallBack_Out()
	{
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		cMgr.Select = m_nKey;
		string strMsg = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text19"), cMgr.getMyClub().name);
		Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMsg, CallBack_OutEvnet);
	}
	
	public void CallBack_OutEvnet(int value)
	{
		if(value == 0)
		{
			ClubManager cMgr = PlayerData.GetInstance().getClubManager();
			cMgr.Select = -1;
			return;
		}
		
		Network_Web.Net_Mgr mgr = Network_Web.Net_Mgr.GetInstance();
		mgr.Web_Request(EnumList.eWEBCOMM.CLUB_SIGNOUT);
	}
	
	public void CallBack_PositionChange()
	{
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		cMgr.Select = m_nKey;
		Util.PopupBox.GetInstance().setPopupClubChangeMemberMode();
	}

	/// <summary>
	/// Uses the same confirm flow as CallBack_Kick, but a nonzero result sends CLUB_CHANGEINFO with
	/// type 6.
	/// </summary>
	public void CallBack_ClubOut()
	{
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		cMgr.Select = m_nKey;
		string strMsg = string.Format(_BpText.GetStringWithKey("ClubFacility_text21"), cMgr.getMyClub().name);
		Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMsg, CallBack_ClubOutEvnet);
	}
	
	public void CallBack_ClubOutEvnet(int value)
	{
		if(value == 0)
		{
			ClubManager cMgr = PlayerData.GetInstance().getClubManager();
			cMgr.Select = -1;
			return;
		}
		
		Network_Web.Net_Data netData = Network_Web.Net_Data.GetInstance();
		ClubInfo clubInfo = Data_Base.PlayerData.GetInstance().getClubManager().getMyClub();
		netData.changeClubInfoType = 6;
		netData.changeClubName = clubInfo.name;
		netData.changeEmblemIndex = clubInfo.emblemIndex;
		netData.changeClubNotice = clubInfo.notice;
		Network_Web.Net_Mgr mgr = Network_Web.Net_Mgr.GetInstance();
		mgr.Web_Request(EnumList.eWEBCOMM.CLUB_CHANGEINFO);
	}
	
	/// <summary>
	/// Setting Select tells the memo edit window which member it edits.
	/// </summary>
	public void Callback_MemoChange()
	{
		ClubManager cMgr = PlayerData.GetInstance().getClubManager();
		cMgr.Select = m_nKey;
		Util.PopupBox.GetInstance().SetClubEditMemoWindow();
	}

	/// <summary>
	/// Maps 2, 1 and 0 to text keys; any other value returns an empty string.
	/// </summary>
	public string Get_PosLabel(int index)
	{
		string strLabel = string.Empty;
		switch(index)
		{
		case 2:
			return strLabel = _BpText.GetStringWithKey("club_text23");
		case 1:
			return strLabel = _BpText.GetStringWithKey("ClubFacility_text43");
		case 0:
			return strLabel = _BpText.GetStringWithKey("imagelabel_text27");
		default:
			return strLabel;
		}
	}
}
