/*
 * Runs the club lobby page, which has two tabs: a club list that can show recommended, popular or
 * searched clubs, and the list of clubs the player has asked to join. List state lives in the
 * shared Net_Data. There, nClubListType picks the source (1 recommended, 2 popular, 3 search),
 * per-list page counters pick the slice and the received arrays hold the data. Tab switches, list
 * buttons and local refreshes end in SetGridItem, which rebuilds the active tab's grid from those
 * arrays. A search sends a CLUB_LIST request, and a refresh may do the same, depending on
 * IsCheck_ClubListRequest.
 */
using UnityEngine;

public class CreateClubPage : MonoBehaviour {

	public GameObject	m_ObjCreateClub;
	public GameObject	m_objJoinCount;
	
	/// <summary>
	/// Indexed by the eCLUB_TYPE value of each tab, as are m_TabObject and m_uiReuseGrid, so their
	/// order must follow that enum.
	/// </summary>
	public GameObject[]	m_TabToggle;
	public GameObject[]	m_TabObject;

	public UISprite		m_SprCoin;
	public UILabel		m_CoinLabel;
	
	public GameObject	m_ObjRecommend;
	public GameObject	m_ObjPopularity;
	public GameObject	m_ObjReflash;
	public GameObject	m_ObjSearch;
	public GameObject	m_ObjSearchInput;
	public UILabel		m_ObjListText;
	private eCLUB_TYPE	m_eCurrentTab;

	public NGUIUsage.UIReuseGrid[] m_uiReuseGrid;

	public GameObject	m_JoinListEmpty;

	/// <summary>
	/// Index 1 marks the selected tab or list button, and index 0 the unselected one.
	/// </summary>
	private string[] strTab = new string[] { "common_tab_btn_1", "common_tab_btn_2" };
	private string[] strBtn = new string[] { "common_jam_btn6", "common_jam_btn7" };

	private int		m_nRequestCount;
	private int		m_nRequestMaxCount;

	private int		m_nCreateGoodsType;
	private	int		m_nCreateGoodsValue;
	
	#region Comment
	/// <summary>
	/// Cached on the first lookup and cleared in OnDestroy, so a rebuilt page is found again.
	/// </summary>
	static CreateClubPage m_pInstance = null;
	public static CreateClubPage GetInstance()
	{
		if( null == m_pInstance )
		{
			m_pInstance = (CreateClubPage)FindObjectOfType(typeof(CreateClubPage));
		}
		return m_pInstance;
	}
	void OnDestroy()
	{
		m_pInstance = null;
	}
	#endregion
	// Use this for initialization
	void Start ()
	{
		//기본 리스트는 리코멘드다.
		Network_Web.Net_Data.GetInstance().nClubListType = 1;


		Initialize();
		InitText();

		
		// Opening on the club list tab builds the grid for list type 1, set above. Type 1 maps to
		// button 0, which highlights the recommend button.
		CallBack_ClubJoinTab();
		SetButtonOnOff(Network_Web.Net_Data.GetInstance().nClubListType - 1);
	}
	
	// Update is called once per frame
	void Update () {}


	private	void InitText()
	{
		Util.Utility.GetInstance().SetLabel(m_ObjCreateClub, "Create", "club_text0");

		Util.Utility.GetInstance().SetLabel(m_TabToggle[0], "Title", "club_text2");
		Util.Utility.GetInstance().SetLabel(m_TabToggle[1], "Title", "club_text3");

		Util.Utility.GetInstance().SetLabel(m_ObjSearchInput, "SearchInputText", "club_text4");
		// The creation cost comes from club static data and is shown with comma grouping.
		m_CoinLabel.text = Util.Utility.ChangeStringCommaFormat(Data_Base.PlayerData.GetInstance().getClubManager().StaticData.makeClubMoneyAmount.ToString());

	}

	private void InitText_ClubJoin()
	{
		Util.Utility.GetInstance().SetLabel(m_ObjRecommend, "RecommText", "TeamManagerment_text47_7");
		Util.Utility.GetInstance().SetLabel(m_ObjPopularity, "PopularText", "club_text5");
		Util.Utility.GetInstance().SetLabel(m_ObjReflash, "ReflashText", "club_text6");
		Util.Utility.GetInstance().SetLabel(m_ObjSearch, "SearchText", "NewFriendManagePage_label28");
	}

	private void InitText_JoinList()
	{
		m_ObjListText.text = BpTextResourceManager.GetInstance().GetStringWithKey("club_text7");

		// The empty-list text is only filled while its placeholder is showing.
		if(true == m_JoinListEmpty.activeSelf)
		{
			m_JoinListEmpty.GetComponentInChildren<UILabel>().text = BpTextResourceManager.GetInstance().GetStringWithKey("club_text15");
		}
	}

	private void Initialize()
	{
		InitRequestCount();

		 // The placeholder starts hidden; SetGridItem shows it again when the join list is null.
		 if(m_JoinListEmpty.activeSelf)
			m_JoinListEmpty.SetActive(false);
	}

	public void InitRequestCount()
	{
		m_nRequestCount = 0;
		if(null != Network_Web.Net_Data.GetInstance().recvJoinList)
		{
			// A null join list counts as zero requests, and the maximum shown is fixed at 5.
			m_nRequestCount = Network_Web.Net_Data.GetInstance().recvJoinList.Length;
		}
		m_nRequestMaxCount = 5;
		
		ObjectTools.findChild<UILabel>(m_objJoinCount, "JoinText").text = BpTextResourceManager.GetInstance().GetStringWithKey("club_text1",m_nRequestCount,m_nRequestMaxCount);
	}

	//---------------------- CALL BACK ---------------------
	public void CallBack_Close()
	{
		// Returns to the lobby, refreshes both currency displays and then shows a notice popup.
		Indicator.GetInstance().Active();
		UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);																			
		Frame_Top.GetInstance().CallBackGunyReflash(true);
		Frame_Top.GetInstance().CallBackCashReflash(true);
		Util.PopupBox.GetInstance().SetPopupBox_TypeA(	BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),	BpTextResourceManager.GetInstance().GetStringWithKey("clubPopup_09"),	"common2_ok_icon");
	}

	public void CallBack_CreateClub()
	{					
		Util.PopupBox.GetInstance().SetClubCreatePopup();
	}

	public void CallBack_ClubJoinTab()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );
		m_eCurrentTab = eCLUB_TYPE.CLUBLIST;
		SetTabOnOff();
		InitText_ClubJoin();
		SetGridItem();
	}
	public void CallBack_JoinListTab()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );
		m_eCurrentTab = eCLUB_TYPE.JOINLIST;
		SetTabOnOff();
		InitText_JoinList();
		
		SetGridItem();
	}
	
	public void CallBack_Recommend()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );
		Network_Web.Net_Data.GetInstance().nClubListType = 1;
		SetGridItem();
		SetButtonOnOff(Network_Web.Net_Data.GetInstance().nClubListType - 1);
	}
	
	public void CallBack_Popularity()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );

		Network_Web.Net_Data.GetInstance().nClubListType = 2;
		SetGridItem();
		SetButtonOnOff(Network_Web.Net_Data.GetInstance().nClubListType - 1);
	}

	public void CallBack_Reflash()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_24 );

		// Only the recommended and popular lists advance a page counter; search (type 3) changes
		// no counter.
		switch(Network_Web.Net_Data.GetInstance().nClubListType)
		{
		case 1:
			Network_Web.Net_Data.GetInstance().nShowClubPage++;
			break;
		case 2:
			Network_Web.Net_Data.GetInstance().nShowRequestPage++;
			break;
		}
		// IsCheck_ClubListRequest decides, for the current list type, whether to fetch from the
		// server or only redraw from the arrays already held.
		if(	Network_Web.Net_Data.GetInstance().IsCheck_ClubListRequest(Network_Web.Net_Data.GetInstance().nClubListType))
		{
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_LIST);
		}
		else
		{
			SetGridItem();
		}
	}
	
	public void CallBack_SearchBtn()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF21 );

		UIInput cInput = m_ObjSearchInput.GetComponent<UIInput>();

		// Every match of the resource pattern is removed, ignoring case, and the cleaned text is
		// written back. An empty result raises a warning popup instead of a search.
		cInput.value = System.Text.RegularExpressions.Regex.Replace(cInput.value,BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text18"),string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		if(cInput.value == string.Empty)
		{
			string msgValue_ID = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text142");
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE,EnumList.eP_F_SUB.NONE,EnumList.eP_F_ICON.NONO,string.Empty,msgValue_ID,null,-1,3300,-500);

		}
		else
		{
			// Type 3 makes SetGridItem read recvSearchList, always from page 0.
			Network_Web.Net_Data.GetInstance().nClubListType = 3;
			Network_Web.Net_Data.GetInstance().strSearchNick = cInput.value;
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_LIST);
		}
	}
	
	//----------------------------------------------------
	//----------------------------------------------------
	private void	SetTabOnOff()
	{
		for (int i = 0; i < m_TabToggle.Length; ++i)
		{
			// The selected tab gets the highlighted sprite and its content object; every other tab
			// is dimmed and hidden.
			if (i == (int)m_eCurrentTab)
			{
				m_TabToggle[i].GetComponentInChildren<UISprite>().spriteName = strTab[1];

				if(!m_TabObject[i].activeSelf)
					m_TabObject[i].SetActive(true);
			}
			else
			{
				m_TabToggle[i].GetComponentInChildren<UISprite>().spriteName = strTab[0];
				
				if(m_TabObject[i].activeSelf)
					m_TabObject[i].SetActive(false);
			}
		}
	}

	private void SetButtonOnOff(int nBtn)
	{
		// Only list types 1 and 2 map to a button; search (index 2) leaves both sprites unchanged.
		switch(nBtn)
		{
		case 0:			
			m_ObjRecommend.GetComponent<UISprite>().spriteName = strBtn[1];
			m_ObjPopularity.GetComponent<UISprite>().spriteName = strBtn[0];
			break;
		case 1:			
			m_ObjRecommend.GetComponent<UISprite>().spriteName = strBtn[0];
			m_ObjPopularity.GetComponent<UISprite>().spriteName = strBtn[1];
			break;
		}
	}


	public void SetGridItem()
	{
		Network_Web.Net_Data netData = Network_Web.Net_Data.GetInstance();
		int nShowPage = 0;
		bool isRequestData = false;
		ClubInfo[] recvClubInfo;
		
		// Picks the source array and page. Recommended and popular use their own page counters,
		// while search and the join list always read from index 0.
		switch(m_eCurrentTab)
		{
		case eCLUB_TYPE.CLUBLIST:
			switch(netData.nClubListType)
			{
			case 1:
				recvClubInfo = netData.recvClubList;
				nShowPage = netData.nShowClubPage;
				break;
			case 2:
				recvClubInfo = netData.recvRequestList;
				nShowPage = netData.nShowRequestPage;
				break;
				
			default:
			case 3:
				recvClubInfo = netData.recvSearchList;
				break;
			}
			break;
		default:
		case eCLUB_TYPE.JOINLIST:
			isRequestData = true;
			recvClubInfo = netData.recvJoinList;
			break;
		}

		// The grid is cleared even when no data exists, so a null array leaves the tab empty.
		m_uiReuseGrid[(int)m_eCurrentTab].ClearItem();
		if( null != recvClubInfo)
		{
			for (int i = 0; i < 20; i++)
			{
				// Pages hold 20 clubs, so page 1 reads indices 20 to 39. Ranking restarts at 1 on
				// each page because it uses i rather than the absolute index.
				int nClubInfoIndex = nShowPage * 20 + i; 
				if(recvClubInfo.Length > nClubInfoIndex)
				{
					ClubListData data = new ClubListData();
	
					data.eType = m_eCurrentTab;
					data.nRanking = i + 1;
					data.nClubIndex = recvClubInfo[nClubInfoIndex].index;
					data.nBossIndex = recvClubInfo[nClubInfoIndex].bossUserIndex;
					data.strClubBoss = recvClubInfo[nClubInfoIndex].bossName;
					data.strClubName = recvClubInfo[nClubInfoIndex].name;
					data.strEmblemTexture = "Emblem"+recvClubInfo[nClubInfoIndex].emblemIndex.ToString();
					data.nMemberCount = recvClubInfo[nClubInfoIndex].joinCount;
					data.nMemberMax = recvClubInfo[nClubInfoIndex].maxJoinCount;
					data.bAutoJoin = recvClubInfo[nClubInfoIndex].bAutoJoin;
					data.bReject = recvClubInfo[nClubInfoIndex].bReject;
					data.bJoinRequest = isRequestData;
					data.strStandbyTime = GetTimeString(recvClubInfo[nClubInfoIndex].JoinSecond);
	
					m_uiReuseGrid[(int)m_eCurrentTab].AddItem(data);
			
				}
				else
				{
					// Stops at the end of the array, so the last page may hold fewer than 20 rows.
					break;
				}
			}
	
			// A zero-length join list still counts as present here: it hides the placeholder while
			// adding no rows.
			if(eCLUB_TYPE.JOINLIST == m_eCurrentTab)
			{
				if(m_JoinListEmpty.activeSelf)
					m_JoinListEmpty.SetActive(false);			
			}			
		}
		else 		
		{
			if(eCLUB_TYPE.JOINLIST == m_eCurrentTab)
			{
				if(!m_JoinListEmpty.activeSelf)
					m_JoinListEmpty.SetActive(true);			
				InitText_JoinList();
			}
		}

		// Refreshes every row after the rebuild.
		m_uiReuseGrid[(int)m_eCurrentTab].UpdateAllItemData();
	}

	public eCLUB_TYPE GetCurrentClubTab()
	{
		return m_eCurrentTab;
	}

	private string GetTimeString(int nTime)
	{
		// 93600 seconds gives 1 day and 2 hours; any leftover minutes are dropped.
		int nDay = nTime / (3600*24);
		int nHour = (nTime % (3600*24)) / 3600;

		return BpTextResourceManager.GetInstance().GetStringWithKey("club_text25", nDay, nHour);
	}
	
	private	enum eTABSTATE
	{
		OFF = 0,
		ON = 1,
		MAX = 2,
	}
}
