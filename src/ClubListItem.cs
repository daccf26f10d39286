/*
 * Defines the row data for the club list and the scroll item that draws it. The reuse grid passes
 * a ClubListData to UpdateData, which keeps a reference to it. UpdateData fills the emblem, a rank
 * colored by place, the level and name, the boss, the standby time (join-list rows only), the
 * member count and the join status. The two click handlers read the kept data, put its club index
 * into Net_Data and send a web request: other-club info, or sign-up or sign-up cancel depending on
 * bJoinRequest.
 */
using UnityEngine;
using NGUIUsage;
using Util;
using Network_Web;

[System.Serializable]
public class ClubListData : IReuseItemData
{
	/// <summary>
	/// The type decides whether the standby-time label is shown for this row.
	/// </summary>
	public eCLUB_TYPE eType;
	public int nRanking = 0;
	public int nClubLv = 0;
	public string strClubName;
	public string strEmblemTexture;
	public string strClubBoss;
	public string strStandbyTime;
	
	public int nMemberCount = 0;
	public int nMemberMax = 0;
	
	public bool bJoinRequest = false;	// 가입신청여부
	public bool bAutoJoin = false;	// 가입승인여부
	public bool bReject = false;	// 가입거절여부
	
	public int nClubIndex = 0;
	public int nBossIndex = 0;

	/// <summary>
	/// These are the backing fields for the Index and Priority that IReuseItemData requires.
	/// </summary>
	private int m_nIndex;
	private int m_nPriority;
	
	public int Index
	{
		get { return m_nIndex; }
		set { m_nIndex = value; }
	}
	
	public int Priority
	{
		get { return m_nPriority; }
		set { m_nPriority = value; }
	}

}


public class ClubListItem : UIReuseScrollViewItem 
{
	public UITexture m_Emblem;
	public UILabel m_RankLabel;
	public UILabel m_ClubLvName;
	public UILabel m_ClubBoss;
	public UILabel m_StandbyTime;
	public UILabel m_CountText;
	public UILabel m_CountNum;
	public UILabel m_JoinRequest;	// 가입필요 or 가입신청중
	public GameObject m_Mask;		// 가입 거절시 나타낸다
	public UISprite m_SprJoinRequest;

	/// <summary>
	/// UpdateData sets this field and both click handlers read it, so a click before the first
	/// UpdateData throws on null.
	/// </summary>
	private ClubListData clubData;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public override void UpdateData(IReuseItemData itemData)
	{
		// An item of any other data type casts to null, and the very next use of data then throws.
		ClubListData data = itemData as ClubListData;
		clubData = data;
	
		m_Emblem.mainTexture = AssetBundleManager.GetInstance ().LoadAsset_Texture ("m_image/" + data.strEmblemTexture);
		m_RankLabel.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("club_text8", data.nRanking);

		// Rank 1 is yellow, ranks 2 and 3 are yellow-green, and everything else, including 0, is
		// white.
		switch (data.nRanking) 
		{
		case 1:
			m_RankLabel.color = new Color (1, 1, 0);
			break;
		case 2:
		case 3:
			m_RankLabel.color = new Color (0.7f, 1, 0);
			break;
		default:
			m_RankLabel.color = new Color (1, 1, 1);
			break;
		}

		m_ClubLvName.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("club_text9", data.nClubLv,data.strClubName);
		m_ClubBoss.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("club_text10", data.strClubBoss);

		// Other eType values leave the standby label's visibility and text as the previous reuse
		// left them.
		switch (data.eType) 
		{
		case eCLUB_TYPE.CLUBLIST:
			if (m_StandbyTime.gameObject.activeSelf)
				m_StandbyTime.gameObject.SetActive (false);
			break;
		case eCLUB_TYPE.JOINLIST:
			if (!m_StandbyTime.gameObject.activeSelf)
				m_StandbyTime.gameObject.SetActive (true);
			m_StandbyTime.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("club_text11", data.strStandbyTime);
			break;
		}

		m_CountText.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("club_text12");
		// For example, 12 members out of 30 shows "12/30".
		m_CountNum.text = data.nMemberCount.ToString() + "/" + data.nMemberMax.ToString();

		// 가입상태표시
		if (data.bJoinRequest)
		{
			m_JoinRequest.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("club_text14");
		}
		else
		{
			// Only this branch clears grayscale. The requested branch leaves the sprite's
			// grayscale state untouched.
			m_JoinRequest.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("club_text13");
			m_SprJoinRequest.GrayScale (false);
		}
		// 가입거절여부 표시
		m_Mask.SetActive (data.bReject);
	}
	
	public void clickShowClubInfo()
	{
		// The indicator is shown here before the request; nothing in this class hides it.
		Indicator.GetInstance ().setMainVisible (true);
		Net_Data.GetInstance ().reqViewClubindex = clubData.nClubIndex;
		Net_Mgr.GetInstance ().Web_Request (EnumList.eWEBCOMM.CLUB_OTHERINFO);
	}

	public void CallBack_CreateClubPopup()
	{
		// Both branches send the same club index, and only the request type differs.
		if (!clubData.bJoinRequest) 
		{
			Net_Data.GetInstance ().nReqClubIndex = clubData.nClubIndex;
			Net_Mgr.GetInstance ().Web_Request (EnumList.eWEBCOMM.CLUB_SIGNUP);
		} 
		else
		{
			Net_Data.GetInstance ().nReqClubIndex = clubData.nClubIndex;
			Net_Mgr.GetInstance ().Web_Request (EnumList.eWEBCOMM.CLUB_SIGNUPCANCEL);
		}
	}	
}
