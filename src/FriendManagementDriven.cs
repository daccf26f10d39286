/*
 * Drives the friend-management page: a row of up to six tabs (stadium, game friends, invitations,
 * friend requests, social friends, Facebook rewards), each with its own panel, reusable grid and
 * empty-list marker. Start fills static labels, then CheckSocialEnable picks which tabs are
 * visible from the CDN flags and the "tw" locale and opens the first one. Each tab button routes
 * through TabBtnSpriteChange, which swaps the highlight and panel, and then runs that tab's
 * one-time initialiser, guarded by m_bInitTap. Most initialisers only send a request, with a
 * callback that fills the grid and labels once data arrives. Button handlers keep the chosen row
 * index in m_nSelectNum and the shared Network_Web.Net_Data fields before firing web requests or
 * social-message sends.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using NGUIUsage;

/// <summary>
/// A single instance is expected on the page object named "0.FriendManagePage"; GetInstance finds
/// it lazily and OnDestroy drops the cached reference.
/// </summary>
public class FriendManagementDriven : MonoBehaviour
{
	/// <summary>
	/// Values double as indexes into m_TabBtn, m_TabPanel, m_bInitTap and, in the full layout,
	/// m_TabEffectPos; MAX equals the six tabs.
	/// </summary>
	public enum FRIENDMANAGE_TAB
	{
		eFRIENDMANAGE_TAB_STADIUM			= 0,
		eFRIENDMANAGE_TAB_GAME_FRIEND		= 1,
		eFRIENDMANAGE_TAB_INVITATION		= 2, 
		eFRIENDMANAGE_TAB_REQUEST			= 3,
		eFRIENDMANAGE_TAB_SOCIAL_FRIEND		= 4,
		eFRIENDMANAGE_TAB_FACEBOOK_REWARDS	= 5,
		eFRIENDMANAGE_TAB_MAX				= 6,
	};

	/// <summary>
	/// Values index m_EmptyOBJ; the request tab has two markers, one for received requests and one
	/// for recommendations.
	/// </summary>
	public enum FRIENDMANAGE_EMPTY_LABEL
	{
		eFRIENDMANAGE_EMPTY_LABEL_STADIUM = 0,
		eFRIENDMANAGE_EMPTY_LABEL_GAME_FRIEND = 1,
		eFRIENDMANAGE_EMPTY_LABEL_INVITATION = 2,
		eFRIENDMANAGE_EMPTY_LABEL_REQUEST_RECV = 3,
		eFRIENDMANAGE_EMPTY_LABEL_REQUEST_RECOMM = 4,
		eFRIENDMANAGE_EMPTY_LABEL_SOCIAL_FRIEND = 5,
		eFRIENDMANAGE_EMPTY_LABEL_MAX = 6,
	};

	/// <summary>
	/// One button sprite per FRIENDMANAGE_TAB value; the selected tab gets "common_tab_btn_2" and
	/// every other "common_tab_btn_1".
	/// </summary>
	public UISprite[] 				m_TabBtn;
	/// <summary>
	/// Single highlight object moved under the selected tab; each tab initialiser switches it on
	/// after its data is laid out.
	/// </summary>
	public GameObject 				m_TabEffect;
	/// <summary>
	/// Panels share the tab indexes; TabBtnSpriteChange loops over m_TabBtn.Length and indexes this
	/// array too, so it needs at least as many entries.
	/// </summary>
	public GameObject[] 			m_TabPanel;
	public GameObject[] 			m_NewIcon;					// 0 : 친구요청, 1 : 스타디움 탐사

	/// <summary>
	/// Effect objects are hidden in InitEffectEnable and not switched back on anywhere in this
	/// class.
	/// </summary>
	public GameObject[] 			m_RewardEffect;				// 이벤트 달성시 이펙트
	/// <summary>
	/// Check marks for the five invitation reward tiers; InitEffectEnable lights the first
	/// m_nRewardCheck of them.
	/// </summary>
	public GameObject[] 			m_RewardCheck;				// 달성 체크 표시

	/// <summary>
	/// Ten labels: slots 0 to 4 take reward titles and slots 5 to 9 take descriptions, filled in
	/// reverse data order.
	/// </summary>
	public UILabel[]				m_InviteRewardLabel;		// 교육용 요산곡 소개
	/// <summary>
	/// Five anchors, one per invitation reward card; a card for data entry i goes under slot 4 - i.
	/// </summary>
	public GameObject[]				m_RewardParent;				// 요산곡 생성 객체

	/// <summary>
	/// Four invitation counters: total invites, today's invites, the current selection count and a
	/// fixed description.
	/// </summary>
	public UILabel[] 				m_InvitationCntText;

	public UILabel[] 				m_StadiumText;
	/// <summary>
	/// Shown once the stadium level reaches 10, covering the level-up button.
	/// </summary>
	public GameObject 				m_MaxLevelMaskBtn;
	/// <summary>
	/// Found lazily under the stadium panel the first time InitStadiumPrefabText runs, then reused.
	/// </summary>
	UITexture m_Stadium_Lv_Map;

	/// <summary>
	/// Five reward slots per stadium level, hidden wherever that level's reward value is 0.
	/// </summary>
	public UILabel[]				m_ExploreRewardText;
	public GameObject[] 			m_ExploreRewardIcon;
	public UILabel 					m_LevelUpGoldText;
	public GameObject 				m_LevelUpGoldMark;
	public UILabel 					m_ExploreTime;
	public UILabel 					m_VIP_Label;
	public GameObject 				m_VIP_Icon;

	public UILabel[] 				m_GameFriendLabel;
	public UILabel[] 				m_SocialFriendLabel;
	public UIInput 					m_SearchFriend;

	public UILabel[] 				m_RecommFriendLabel;

	// Grid
	public UIReuseGrid 										m_gridFriendStadiumList;
	public MaguScrollViewItemDataDriven.FriendStadiumDataDriven m_scrFriendStadium;

	// Grid
	public UIReuseGrid 										m_gridInviteKakao;
	public MaguScrollViewItemDataDriven.InviteKakaoDriven 	m_scrInviteKakao;

	// Grid
	public UIReuseGrid 									m_gridGameFriend;
	public MaguScrollViewItemDataDriven.GameFriendDriven 	m_scrGameFriend;

	// Grid
	public UIReuseGrid 									m_gridSocialFriend;	
	public MaguScrollViewItemDataDriven.GameFriendDriven 	m_scrSocialFriend;

	// Grid
	public UIReuseGrid 									m_gridRequestFriend;
	public MaguScrollViewItemDataDriven.FriendReqDriven 	m_scrRequestFriend;

	// Grid
	public UIReuseGrid 									m_gridRecommendFriend;
	public MaguScrollViewItemDataDriven.FriendReqDriven 	m_scrRecommandFriend;

	// FacebookReward Tab
	public UIReuseGrid					m_gridFacebookReward;
	public MaguScrollViewItemDataDriven.FacebookRewardDriven m_scrFacebookReward;

	//	TextLabel
	public UILabel		        m_SearchLabel;

	public GameObject[]	        m_EmptyOBJ;
	/// <summary>
	/// Row index of the last button pressed in any list; the web requests sent afterwards carry no
	/// index, so the chosen row is left here.
	/// </summary>
	public int	        	    m_nSelectNum;
	public string	        	    m_strSelectText;

	// 전체 보상 버튼
	public UISprite	        	m_AllPointBtn;

	// Facebook Reward Tab Text
	public UILabel			m_FacebookRewardTextLabel;
	public UILabel[]		m_FacebookRewardPointsLabel;
	public UILabel			m_FacebookLeftButtonLabel;
	public UILabel			m_FacebookRewardsLabel;

	
	/// <summary>
	/// Highlight positions. In the full layout entry n belongs to tab n, so invitation and Facebook
	/// rewards share the leftmost x of 2.5, as only one of them is visible. The reduced layouts in
	/// TabBtnSpriteChange pick entries by visible slot instead.
	/// </summary>
	Vector3[]					m_TabEffectPos = new Vector3[]{new Vector3(128.5f, -10f, 0f), new Vector3(254.5f, -10f, 0f), new Vector3(2.5f, -10f, 0f), new Vector3(505.8f, -10f, 0f), new Vector3(379.5f, -10f, 0f), new Vector3(2.5f, -10f, 0f)};
	/// <summary>
	/// The currently selected tab; Start sets it to -1 so that the first selection is never
	/// skipped.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	int                  m_nTap;
	/// <summary>
	/// Number of reached invitation reward tiers (0 to 5), written by InitEffectEnable.
	/// </summary>
	int                  m_nRewardCheck;
	/// <summary>
	/// One flag per tab, set on a tab's first initialisation; the friend tabs clear theirs again
	/// when their grid count no longer matches the data.
	/// </summary>
	bool[]               m_bInitTap = new bool[6]; 

	/// <summary>
	/// Set on the first OnEnable and never cleared, so the top frame is set up only once per
	/// component lifetime.
	/// </summary>
	bool                 bEnable;

	private static FriendManagementDriven pInstance = null;
	/// <summary>
	/// Lazy lookup by scene object name; if the object is missing or lacks the component,
	/// GameObject.Find or GetComponent yields null and the call throws.
	/// </summary>
	public static FriendManagementDriven GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = GameObject.Find("0.FriendManagePage").GetComponent<FriendManagementDriven>();
		}
		return pInstance;
	}

	/// <summary>
	/// Clearing the static reference lets a page opened later be found afresh instead of pointing
	/// at a destroyed component.
	/// </summary>
	void OnDestroy()
	{
		pInstance = null;
	}

	void OnEnable()
	{
		if(bEnable)
			return;
		bEnable = true;

		// Sets up the shared top frame with mode 15 on the first enable only; later re-enables
		// skip this.
		Frame_Top.GetInstance().InitFrameTop(15);
	}

	/// <summary>
	/// Order matters: labels first, then m_nTap reset, then CheckSocialEnable, which opens the
	/// first tab through TabBtnSpriteChange.
	/// </summary>
	void Start ()
	{
		initTextLabel();

		if (!Director.MenuDirector.GetInstance().m_bTutorial)
			Sound_Control.GetInstance().Play_Cheer((int)CM_SOUND.MCHEER07, -1f);

		// m_nTap is serialized and would default to 0, the stadium index; without -1, opening the
		// stadium tab first would hit the early return and leave panels unset.
		m_nTap = -1;
		CheckSocialEnable();
		Indicator.GetInstance().setMainVisible(false);

		// Index 0 is the friend-request badge and index 1 the stadium-explore badge, copied from
		// flags kept in Net_Data.
		m_NewIcon[0].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_FriendReq);
		m_NewIcon[1].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_StadiumExplore);
	}
	/// <summary>
	/// Fills fixed text by looking up child labels by prefab name and, for VIP users, reworks the
	/// explore-count label and VIP label layout.
	/// </summary>
	void initTextLabel()
	{
		// 친구요청 관련 텍스트
		setTextLabelByPrefabName("TodayCntDescText", "Jp_text03");
		setTextLabelByPrefabName("SelectText", "Jp_text20");
		setTextLabelByPrefabName("_NewFriendManagePage_label4", "Jp_text07");				// 친구요청 수락목록(%d명) 텍스트에서 %d는 int 
		setTextLabelByPrefabName("_NewFriendManagePage_label26", "Jp_text05");
		setTextLabelByPrefabName("FriendReqEmpty0", "Jp_text132");
		// "facebook 연동하기"
		setTextLabelByPrefabName("_Facebook_AddFriends_label", "facebook_08");
		// The "tw" locale uses its own social-empty text and also fills the Facebook reward tab
		// labels, since only that locale shows that tab.
		if(Game_Setting.Get_Local() == "tw")
		{
			setTextLabelByPrefabName("SocialFriendEmptyLabel", "facebook_20");
			// [“이벤트 소개(facebook_07)”, “필요 포인트(facebook_06)”, “facebook 연동하기(facebook_08)”, “지급 목록(facebook_29)”]
			initFacebookLabel();
		}
		else
		{
			setTextLabelByPrefabName("SocialFriendEmptyLabel", "NewFriendManagePage_label25"); // 현재 SNS연동 친구가 없습니다. SNS인원초대는 설정에서 연동이 가능합니다.
		}

		m_SearchLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_label28");
		// Applies text key NewFriendManagePage_label0 with value 33 to the parent object through
		// the shared label helper.
		CB_Util.GetInstance().LabelManegement(transform.parent.gameObject, "NewFriendManagePage_label0", 33);

		// VIP 획득 추가 스타디움 이용 가능 횟수
		if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1)
		{
			UILabel l_explore_count_label = ObjectTools.findChild<UILabel>(transform.parent.gameObject, "NewFriendManagePage_label4");
			if (l_explore_count_label != null && Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bVip)
			{
	
				// Base explore count is 3 plus the VIP buff; for example a buff of 2 gives 5,
				// which later shows the VIP icon.
				int l_explore_total_cnt = 3 + Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_ExploreCnt;
		
 				l_explore_count_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("vipPopup_text9");
				m_VIP_Label.gameObject.SetActive(true);
		
 				// upper_level stays -1 if no higher grade grants an explore bonus; upper_cnt
 				// starts at the base 3, without the current buff.
 				int upper_level = -1;
 				int upper_cnt = 3;
				int my_grade = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
 				// Finds the first grade above the user's whose type is 4. With nMyGrade 2 and type
 				// 4 at indexes 0 to 4, i = 2 passes (grade 3 > 2), so upper_level = 3 and
 				// upper_cnt = 3 + nValue[2].
 				for(int i = 0, l_max=Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nValue.Count; i < l_max; ++i)
 				{
 					if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == 4 && my_grade < i+1)
					{
 						upper_cnt += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nValue[i];
 						upper_level = i+1;
 						break;
 					}
 				}
		
				m_VIP_Label.text = BpTextResourceManager.GetInstance().GetStringWithKey("vipPopup_text8", l_explore_total_cnt);
				m_VIP_Icon.SetActive(false);
 				// When a better grade exists, both labels shrink to size 14 and move up so that a
 				// second line about that grade fits under the VIP text.
 				if (upper_level != -1)
 				{
 					l_explore_count_label.fontSize = 14;
 					m_VIP_Label.fontSize = 14;
		
 					l_explore_count_label.transform.localPosition = new Vector3(-211f, -76f, 0f);
 					m_VIP_Label.transform.localPosition = new Vector3(-211f, -108f, 0f);
					m_VIP_Label.text = string.Format ("{0}\n{1}", m_VIP_Label.text, BpTextResourceManager.GetInstance().GetStringWithKey("vipPopup_text20", upper_level, upper_cnt));
 				}
 				else
 				{
 					l_explore_count_label.transform.localPosition = new Vector3(-211f, -78f, 0f);
 					m_VIP_Label.transform.localPosition = new Vector3(-195f, -112f, 0f);
		
					// The VIP icon appears only in the single-line layout and only at 5 or more
					// total explores.
					if (l_explore_total_cnt >= 5)
						m_VIP_Icon.SetActive(true);
 				}
 			}
 		}
	}

	/// <summary>
	/// Looks the label up by name under the parent object and sets its text from the resource key;
	/// a missing label is skipped silently.
	/// </summary>
	private void setTextLabelByPrefabName(string prefab_name, string text_key)
	{
		UILabel target_label = ObjectTools.findChild<UILabel>(transform.parent.gameObject, prefab_name);
		if(target_label != null)
			target_label.text = BpTextResourceManager.GetInstance().GetStringWithKey(text_key);
	}

	/// <summary>
	/// Chooses the tab set from two CDN flags and the locale, places the visible buttons in
	/// consecutive slots and opens the first tab.
	/// </summary>
	void CheckSocialEnable()
	{
		// With social points off, only stadium and requests show, in the first two slots; the
		// stadium tab opens first.
		if(BpCDNConfig.GetInstance().GiftSocialPointEnable == false)
		{
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND].gameObject.SetActive(false);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_INVITATION].gameObject.SetActive(false);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND].gameObject.SetActive(false);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_FACEBOOK_REWARDS].gameObject.SetActive(false);

			//Position Setting
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM].transform.localPosition = new Vector3(-317, 143f, 0f);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST].transform.localPosition = new Vector3(-191, 143f, 0f);
			StadiumTabBtn();
		}
		else if(BpCDNConfig.GetInstance().FriendInviteEnable == false)
		{
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_INVITATION].gameObject.SetActive(false);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_FACEBOOK_REWARDS].gameObject.SetActive(false);

			//Position Setting
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM].transform.localPosition = new Vector3(-317, 143f, 0f);	
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND].transform.localPosition = new Vector3(-191, 143f, 0f);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND].transform.localPosition = new Vector3(-66, 143f, 0f);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST].transform.localPosition = new Vector3(60, 143f, 0f);
			StadiumTabBtn();
		}
		else
		{
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST].gameObject.SetActive(true);
			m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND].gameObject.SetActive(true);

			if(Game_Setting.Get_Local() == "tw")
			{
				m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_INVITATION].gameObject.SetActive(false);
				m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_FACEBOOK_REWARDS].gameObject.SetActive(true);
				FacebookRewardTabBtn();
			}
			else
			{
				m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_INVITATION].gameObject.SetActive(true);
				m_TabBtn[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_FACEBOOK_REWARDS].gameObject.SetActive(false);
				InvitationTabBtn();
			}
		}
	}

	/// <summary>
	/// Selecting the current tab again does nothing. Otherwise every button is reset, every panel
	/// hidden, then the chosen ones are marked, and the highlight is moved to match the layout
	/// built by CheckSocialEnable.
	/// </summary>
	private void TabBtnSpriteChange(int _nIndex)
	{
		if(m_nTap == _nIndex)		return;
	
		for(int i = 0; i < m_TabBtn.Length; ++i)
		{
			m_TabBtn[i].spriteName = "common_tab_btn_1";
			m_TabPanel[i].SetActive(false);
		}
		m_TabBtn[_nIndex].spriteName = "common_tab_btn_2";

		m_TabPanel[_nIndex].SetActive(true);
		
		m_nTap = _nIndex;

		// In the two-tab layout the request tab sits in slot 2, so it takes entry 0 (x 128.5) and
		// stadium takes entry 2 (x 2.5).
		if(BpCDNConfig.GetInstance().GiftSocialPointEnable == false)
		{
			if(_nIndex == (int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST)
			{
				m_TabEffect.transform.localPosition = m_TabEffectPos[0];				
			}
			else
			{
				m_TabEffect.transform.localPosition = m_TabEffectPos[2];				
			}
		}
		else if(BpCDNConfig.GetInstance().FriendInviteEnable == false)
		{
			if(_nIndex == (int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM)
			{
				m_TabEffect.transform.localPosition = m_TabEffectPos[2];				
			}
			else if(_nIndex == (int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND)
			{
				m_TabEffect.transform.localPosition = m_TabEffectPos[0];				
			}
			else if(_nIndex == (int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND)
			{
				m_TabEffect.transform.localPosition = m_TabEffectPos[1];
			}
			else if(_nIndex == (int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST)
			{
				m_TabEffect.transform.localPosition = m_TabEffectPos[4];				
			}
		}
		else
		{
			// Full layout indexes positions directly by tab value.
			m_TabEffect.transform.localPosition = m_TabEffectPos[_nIndex];
		}
	}
	/// <summary>
	/// Public so it can be wired to the tab button; the stadium data is requested only on the first
	/// visit.
	/// </summary>
	public void StadiumTabBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		TabBtnSpriteChange((int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM);
		if( !m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM] )
		{
			m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_STADIUM] = true;
			InitStadiumTab();
		}
	}
	
	public void GameFriendTabBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		TabBtnSpriteChange((int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND);
		// A grid size that differs from the friend list count means the list changed since the
		// last build, so the tab is rebuilt.
		if( m_gridGameFriend.MaxItemData != Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData.Count )
		{
			m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND] = false;
		}

		if( !m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND] )
		{
			m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_GAME_FRIEND] = true;
			InitFriendTab();
		}
	}
	
	public void SocialFriendTabBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		TabBtnSpriteChange((int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND);
		// Same rebuild check as the game friend tab, against the social friend list.
		if( m_gridSocialFriend.MaxItemData != Network_Web.Net_FriendManagement.GetInstance().m_listKakaoFriendData.Count )
		{
			m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND] = false;
		}

		if( !m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND] )
		{
			m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_SOCIAL_FRIEND] = true;
			InitSocialFriendTab();
		}
	}
	
	public void InvitationTabBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

		// The cheer plays only outside the tutorial, as in Start.
		if (!Director.MenuDirector.GetInstance().m_bTutorial)
			Sound_Control.GetInstance().Play_Cheer((int)CM_SOUND.MCHEER02, -1f);

		TabBtnSpriteChange((int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_INVITATION);
		if( !m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_INVITATION] )
		{
			m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_INVITATION] = true;
			InitInvitationTab();
		}
	}
	
	public void FriendReqTabBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

		if (!Director.MenuDirector.GetInstance().m_bTutorial)
			Sound_Control.GetInstance().Play_Cheer((int)CM_SOUND.MCHEER01, -1f);

		TabBtnSpriteChange((int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST);
		if( !m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST] )
		{
			m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_REQUEST] = true;
			InitRequestFriendTab();
		}
	}
	
	public void FacebookRewardTabBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		TabBtnSpriteChange((int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_FACEBOOK_REWARDS);
		if( !m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_FACEBOOK_REWARDS] )
		{
			m_bInitTap[(int)FRIENDMANAGE_TAB.eFRIENDMANAGE_TAB_FACEBOOK_REWARDS] = true;
			InitFacebookRewardTab();
		}
	}
	
	//==========================================================
	//
	// 초대하기 탭
	//
	//==========================================================
	
	public void InitInvitationTab()
    {
		InitKakaoInvitationRewards();

		Network_Web.Net_FriendManagement.GetInstance().m_stKakaoInviteReq.RequestStart();
	}

	/// <summary>
	/// Text keys take the total invites, today's invites and the current selection count in that
	/// order; the fourth label has no value.
	/// </summary>
	public void InitInvitationCountText()
	{
		m_InvitationCntText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey
			("friendinvitation_text1", 
			 Network_Web.Net_Data.GetInstance().m_nReqKakaoTotalCnt);
		m_InvitationCntText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey
			("friendinvitation_text2", 
			 Network_Web.Net_Data.GetInstance().m_nReqKakaoDayCnt);
		m_InvitationCntText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey
			("friendinvitation_text3", 
			 Network_Web.Net_Data.GetInstance().m_nKakaoSendMax);
		m_InvitationCntText[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("friendinvitation_text4");
	}

	/// <summary>
	/// Passing false only refreshes the empty marker and highlight, keeping the list already built.
	/// </summary>
	public void InitKakaoInvitation(bool bMakeData = true)
	{
		if( bMakeData )
		{
			m_scrInviteKakao.MakeInviteKakao();
		}

		// The empty marker follows the number of candidate users in m_listNonMG2UserData.
		if( Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData.Count <= 0 )
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_INVITATION].SetActive(true);
		}
		else
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_INVITATION].SetActive(false);
		}

		m_TabEffect.SetActive(true);
	}

	/// <summary>
	/// Order: cards and texts, then tier checks, then counters.
	/// </summary>
	public void InitKakaoInvitationRewards()
	{
		InitKakaoInvitationRewardText();
		InitEffectEnable();
		InitInvitationCountText();
	}

	/// <summary>
	/// Builds five reward cards from the prefab. Data entry 4 goes to slot 0 and entry 0 to slot 4;
	/// for i = 4 the title goes to label 0 and the description to label 5.
	/// </summary>
	void InitKakaoInvitationRewardText()
	{
		GameObject l_prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
		for(int i=4; i>=0; --i)
		{
			// Spawns at the anchor's local position; the type cases then parent the card and set
			// its final local offset and scale.
			GameObject l_object = Object.Instantiate(l_prefab,
												m_RewardParent[(4 -i)].transform.localPosition,
												m_RewardParent[(4 -i)].transform.rotation);
			RewardCard l_cardItem = l_object.GetComponent<RewardCard>();

			// 1. 보상 종류에 따른 카드 기본 세팅
			l_cardItem.DrawAttendCard(Data_Base.PlayerData.GetInstance().m_stKakao_Invite_data[i].type,
									Data_Base.PlayerData.GetInstance().m_stKakao_Invite_data[i].index,
									Data_Base.PlayerData.GetInstance().m_stKakao_Invite_data[i].count);
			switch(Data_Base.PlayerData.GetInstance().m_stKakao_Invite_data[i].type)
			{
				// Types 0, 8 and 11 use scale 0.7 with a 3-unit drop, and type 10 uses 0.7 with no
				// drop; all of them hide the card name.
				case 0:
				case 8:
				case 11:
					l_cardItem.transform.parent = m_RewardParent[(4 -i)].transform;
					l_cardItem.transform.localPosition = new Vector3(-121.0f, -3.0f, 0.0f);
					l_cardItem.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
					l_cardItem.m_CardName.gameObject.SetActive(false);
					break;
				case 10:
					l_cardItem.transform.parent = m_RewardParent[(4 -i)].transform;
					l_cardItem.transform.localPosition = new Vector3(-121.0f, 0.0f, 0.0f);
					l_cardItem.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
					l_cardItem.m_CardName.gameObject.SetActive(false);
					break;
				// Type 2 also centres the icon background before scaling to 0.41.
				case 2:
					l_cardItem.transform.parent = m_RewardParent[(4 -i)].transform;
					l_cardItem.m_CardIcon_BG.transform.localPosition = Vector3.zero;
					l_cardItem.transform.localPosition = new Vector3(-121.0f, 0.0f, 0.0f);
					l_cardItem.transform.localScale = new Vector3(0.41f, 0.41f, 1.0f);
					l_cardItem.m_CardName.gameObject.SetActive(false);
					break;
				// Type 1 is the only listed type that keeps its card name visible.
				case 1:
					l_cardItem.transform.parent = m_RewardParent[(4 -i)].transform;
					l_cardItem.transform.localPosition = new Vector3(-121.0f, -3.0f, 0.0f);
					l_cardItem.transform.localScale = new Vector3(0.41f, 0.41f, 1.0f);
					break;
				case 5:
				case 6:
				case 7:
					l_cardItem.transform.parent = m_RewardParent[(4 -i)].transform;
					l_cardItem.transform.localPosition = new Vector3(-121.0f, 0.0f, 0.0f);
					l_cardItem.transform.localScale = new Vector3(0.41f, 0.41f, 1.0f);
					l_cardItem.m_CardName.gameObject.SetActive(false);
					break;
			}
			// 2. 보상 이름 세팅 (서버 데이터 받아서)
			m_InviteRewardLabel[(4 - i)].text = Data_Base.PlayerData.GetInstance().m_stKakao_Invite_data[i].title;
			// 3. 보상 설명 (서버 데이터 받아서)
			m_InviteRewardLabel[9 - i].text= Data_Base.PlayerData.GetInstance().m_stKakao_Invite_data[i].desc;
		}
	}

	/// <summary>
	/// Maps the total invite count to reward tiers at 5, 10, 20, 30 and 40. For example, 23 invites
	/// pass the 20 threshold, giving 3, so check marks 0 to 2 light up.
	/// </summary>
	void InitEffectEnable()
	{
		int nCheck = 0;
		// Every check and effect is hidden first, so a lower count after a refresh clears old
		// marks; both arrays must have the same length.
		for(int i =0; i < m_RewardCheck.Length; i++ )
		{
			m_RewardCheck[i].SetActive(false);
			m_RewardEffect[i].SetActive(false);
		}
		if(Network_Web.Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 40)
		{
			nCheck = 5;
		}
		else if(Network_Web.Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 30)
		{
			nCheck = 4;
		}
		else if(Network_Web.Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 20)
		{
			nCheck = 3;
		}
		else if(Network_Web.Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 10)
		{
			nCheck = 2;
		}
		else if(Network_Web.Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 5)
		{
			nCheck = 1;
		}
		// Kept in the field so that later checks can read the reached tier count.
		m_nRewardCheck = nCheck;
		
		for(int i = 0; i < nCheck; i++)
		{
			m_RewardCheck[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// Toggles one candidate's selection for invitation. The default of -1 and any index past the
	/// list end return at once; already-invited rows are left as they are, but the counter and
	/// sound still update.
	/// </summary>
	public void KakaoInvitationSelectBtn(int select = -1)
	{
		if(select < 0 || select >= Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData.Count)		return;

		// Entries are read, changed and written back to the list rather than changed in place.
		if(Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select].bInvited == false)
		{
			if(Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select].bSelected == true)
			{
				Network_Web.Net_FriendManagement.ST_FRIEND_DATA l_Tdata = 
					Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select];
				l_Tdata.bSelected = false;
				Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select] = l_Tdata;
				
				// While selecting, m_nKakaoSendMax works as the count of selected rows, going down
				// on unselect and up on select.
				Network_Web.Net_Data.GetInstance().m_nKakaoSendMax--;
				
				MaguScrollViewItemData.InviteKakaoData l_data = 
					m_gridInviteKakao.GetItemData(select) as MaguScrollViewItemData.InviteKakaoData;
				l_data.changeType(MaguScrollViewItemData.InviteKakaoData.eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_NONE);
				m_gridInviteKakao.UpdateAllItemData();
			}
			else
			{
				// Today's sends plus the current selection may not reach 30; with 28 sent today
				// and 2 selected, a third pick is refused with a popup.
				if((Network_Web.Net_Data.GetInstance().m_nReqKakaoDayCnt +
				    Network_Web.Net_Data.GetInstance().m_nKakaoSendMax) >= 30)
				{
					string l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text54");
					Util.PopupBox.GetInstance().SetPopupBox_TypeA(
						BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
						l_strContent, 
						"common2_icon_nono");
				}
				else
				{
					Network_Web.Net_FriendManagement.ST_FRIEND_DATA l_Tdata = 
						Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select];
					l_Tdata.bSelected = true;
					Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select] = l_Tdata;
					
					Network_Web.Net_Data.GetInstance().m_nKakaoSendMax++;
					
					MaguScrollViewItemData.InviteKakaoData l_data = 
						m_gridInviteKakao.GetItemData(select) as MaguScrollViewItemData.InviteKakaoData;
					l_data.changeType(MaguScrollViewItemData.InviteKakaoData.eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_CHECK);
					m_gridInviteKakao.UpdateAllItemData();
				}
			}
		}
		// Label 2 is rewritten with a different key from InitInvitationCountText, showing the
		// updated selection count.
		m_InvitationCntText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey
			("Jp_text56", 
			 Network_Web.Net_Data.GetInstance().m_nKakaoSendMax);

		// Sound Control
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
	}

	/// <summary>
	/// Starts the invite flow. Tier checks are refreshed first; the "tw" locale sends straight
	/// away, while others need at least one selection and a confirmation popup.
	/// </summary>
	public void KakaoInvitationStartBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		InitEffectEnable();
		if(Game_Setting.Get_Local() == "tw")
		{
			StartKakaoInvite();
		}
		else
		{
			if(Network_Web.Net_Data.GetInstance().m_nKakaoSendMax <= 0)
			{
				string l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text16");
				Util.PopupBox.GetInstance().SetPopupBox_TypeA(
					BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
					l_strContent, 
					"common2_icon_nono");
				return;
			}
			else
			{
				string l_strContent = string.Empty;
				// Only the first selected row is named in the popup; with 3 selected the text gets
				// that name and 2 for the rest.
				int select = Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData.FindIndex
					(x=>x.bSelected == true);
				if(Network_Web.Net_Data.GetInstance().m_nKakaoSendMax > 1)
				{
					l_strContent = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text20"), 
					                             Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select].strKakaoName, 
					                             Network_Web.Net_Data.GetInstance().m_nKakaoSendMax-1);
				}
				else
				{
					l_strContent = 
						BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text21",
							Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select].strKakaoName);
				}
				// The popup answer goes to KakaoInvitationEvent; 0 means decline.
				Util.PopupBox.GetInstance().SetPopupBox_TypeA(
					BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
					l_strContent, 
					"common2_ok_icon", string.Empty, KakaoInvitationEvent, -1000);
			}
		}
	}

	/// <summary>
	/// Confirmation callback: resets the shared success and failure counters, clears the gift list,
	/// tags the send as kind 3 and sends to the first selected row only.
	/// </summary>
	public void KakaoInvitationEvent(int value)
	{
		if(value == 0)		return;

		Indicator.GetInstance().Active();

		Network_Web.Net_Data.GetInstance().m_nInvitationCheck = 0;
		Network_Web.Net_Data.GetInstance().m_nInvitationFail = 0;
		Network_Web.Net_Data.GetInstance().m_nKakaoDeviceFail = 0;
		Network_Web.Net_Data.GetInstance().m_nKakaoTodayFail = 0;
		Network_Web.Net_Data.GetInstance().m_nKakaoBlockFail = 0;
		Network_Web.Net_Data.GetInstance().m_nKakaoDelayFail = 0;
		Network_Web.Net_Data.GetInstance().m_KakaoGiftList.Clear();
		// Kind 3 marks an invitation; the social point flows set 2 instead.
		Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = 3;

		int select = Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData.FindIndex
			(x=>x.bSelected == true);
		// The "tw" locale addresses the message by the Facebook message ID, and other locales by
		// the Kakao ID, both kept in m_nKakaoSendID.
		if(Game_Setting.Get_Local() == "tw")
		{
			Network_Web.Net_Data.GetInstance().m_nKakaoSendID = Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select].strFBMessageID;
		}
		else
		{
			Network_Web.Net_Data.GetInstance().m_nKakaoSendID = Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[select].strKakaoID;
		}
		StartKakaoInvite();
	}

	/// <summary>
	/// Sends one message through the account manager to whatever ID is in m_nKakaoSendID; callers
	/// must set that ID first.
	/// </summary>
	public void StartKakaoInvite()
	{
		if(Game_Setting.Get_Local() == "tw")
		{
			string strKakaoID = Network_Web.Net_Data.GetInstance().m_nKakaoSendID;
			string strUserName = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text30");
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forFB(-1, strKakaoID, "NoString", strUserName);
		}
		else
		{
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forKakao(-1, Network_Web.Net_Data.GetInstance().m_nKakaoSendID, BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text30"), "2496", string.Empty, null); 	// 2496 - Promotion Text
		}
	}

	/// <summary>
	/// Calls the shared send callback directly with a success event, as if a message had gone
	/// through.
	/// </summary>
	void ForceCallbackKakaoInvite()
	{
		Util.Utility.GetInstance().KakaoCallbackDelegate(SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Success, 0, "success_msg");
	}  
	
	//==========================================================
	//
	// 스타디움 탭
	//
	//==========================================================
	public void InitStadiumTab()
	{
		Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.RequestData(InitStadiumInfo);
	}

	/// <summary>
	/// Shows the stadium tutorial popup only when there is at least one friend stadium, then fills
	/// the tab.
	/// </summary>
	public void InitStadiumInfo()
	{
		// 스타디움 정보 튜토리얼
		if (Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.listFriendStadiumData.Count > 0)
		{
			Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.POPUP_FRIEND_1, 0, null, null);
		}

		// Text 삽입
		InitStadiumPrefabText();
	}

	/// <summary>
	/// Lays out the stadium tab from the level. Level 10 and above shows MAX and the mask;
	/// otherwise the level number. The map texture name pads the level to two digits, so level 3
	/// loads "m_image/Stadium_Lv_03".
	/// </summary>
	public void InitStadiumPrefabText()
	{
		int i;
		int nLevel = Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel;
		if(nLevel >= 10)
		{
			m_MaxLevelMaskBtn.SetActive(true);
		}
		m_StadiumText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text0");
		if(nLevel >= 10)
		{
			m_StadiumText[1].text = string.Format("LV.MAX");
		}
		else
		{
			m_StadiumText[1].text = string.Format("LV.{0}", nLevel);
		}
		if(m_Stadium_Lv_Map == null)
		{
			m_Stadium_Lv_Map = ObjectTools.findChild<UITexture>(m_TabPanel[0], "StadiumMap");
		}
		m_Stadium_Lv_Map.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/Stadium_Lv_{0:00}", nLevel));
		m_Stadium_Lv_Map.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		int l_Type;
		int l_Value;
		int l_Count;
		// Five reward slots come from m_stSocialItem for this level; a slot whose value is 0 hides
		// both text and icon.
		for(i=0; i<5; ++i)
		{
			l_Type = Data_Base.PlayerData.GetInstance().m_stSocialItem[nLevel].nType[i];
			l_Value = Data_Base.PlayerData.GetInstance().m_stSocialItem[nLevel].nValue[i];
			l_Count = Data_Base.PlayerData.GetInstance().m_stSocialItem[nLevel].nCount[i];
			if(l_Value != 0)
			{
				m_ExploreRewardText[i].gameObject.SetActive(true);
				m_ExploreRewardText[i].text = 
					string.Format("{0}",
					              Util.Utility.GetItemBasicName(l_Type, l_Value, l_Count, 0, false));
				m_ExploreRewardIcon[i].SetActive(true);
			}
			else
			{
				m_ExploreRewardText[i].gameObject.SetActive(false);
				m_ExploreRewardIcon[i].SetActive(false);
			}
		}
		// Visit time is kept in minutes and split for display; 135 minutes shows as 2 hours 15
		// minutes.
		int nMinute =  Data_Base.PlayerData.GetInstance().m_stSocial_VisitTimeList[nLevel-1].fTime;
		int nHour = nMinute/60;
		int nKeepMinute = nMinute - (nHour*60);
		m_ExploreTime.text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("StadiumUpPopup_text1",
			                      nHour, nKeepMinute);
		// Exactly level 10 shows MAX for the level-up cost; below it the price of entry nLevel - 1
		// is shown with comma grouping.
		if(nLevel == 10)
		{
			m_LevelUpGoldText.text = string.Format("MAX");
		}
		else
		{
			m_LevelUpGoldText.text = 
				Util.Utility.ChangeStringCommaFormat(Data_Base.PlayerData.GetInstance().m_stStadiumLevelUpList[nLevel-1].price.ToString());
		}
		m_LevelUpGoldText.gameObject.SetActive(true);
		m_LevelUpGoldMark.SetActive(true);
		
		// set Empty GameObject
		if(Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.listFriendStadiumData.Count <= 0)
		{
			Network_Web.Net_Data.GetInstance().m_bNewIcon_StadiumExplore = false;
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_STADIUM].SetActive(true);
		}
		else
		{
			if(Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.listExploreData.Count <= 0)
			{
				Network_Web.Net_Data.GetInstance().m_bNewIcon_StadiumExplore = false;
			}
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_STADIUM].SetActive(false);
		}
		// The grid is built after the labels, whether or not the list is empty.
		m_scrFriendStadium.MakeFriendStadiumData();

		m_TabEffect.SetActive(true);

		m_NewIcon[1].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_StadiumExplore);
	}

	/// <summary>
	/// Popup callback: 0 means the user declined; anything else sends the visit request.
	/// </summary>
	public void StadiumExploreStart(int value)
	{
		if(value == 0)
			return;
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_STADIUMVISIT);
	}
	
	/// <summary>
	/// Shows the loading indicator and the explore window for the chosen friend stadium, with
	/// StadiumExploreStart as its answer handler.
	/// </summary>
	public void StadiumExploreBtn(int index)
	{
		// Sound Control
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		
		Indicator.GetInstance().Active();
		m_nSelectNum = index;
		// Stadium 팝업 호출
		Util.PopupBox.GetInstance().SetStadiumExploreWindow(
			Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.listFriendStadiumData[m_nSelectNum],
			StadiumExploreStart);
	}

	/// <summary>
	/// Clears the received gift list before the reward request so that only this reward's gifts
	/// collect there.
	/// </summary>
	public void StadiumRewardBtn(int index)
	{
		m_nSelectNum = index;
		Network_Web.Net_Data.GetInstance().m_RecvGiftList.Clear();
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD);
	}
	
	/// <summary>
	/// A fail marker of -1 sends the failure-count level-up request with skill type 3 and stops;
	/// otherwise levels below 10 open the level-up popup and level 10 shows a notice.
	/// </summary>
	public void StadiumUpBtn()
	{
		if(Data_Base.PlayerData.GetInstance().StadiumUpgradeFail == -1)
		{
			Indicator.GetInstance().setMainVisible(true);			
			Network_Web.Net_Data.GetInstance().reqFailSkilltype = 3;
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_FAILCOUNTLEVELUP);
			return;
		}

		// Sound Control
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

		if(Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel < 10)
		{
			Indicator.GetInstance().Active();
			Util.PopupBox.GetInstance().SetStadiumUpBox(StadiumLevelUp);
		}
		else
		{
			string l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text3");
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(
				BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
				l_strContent, 
				"common2_icon_nono");
		}
	}

	/// <summary>
	/// Checks gold against level times 10000 before requesting; at level 4 the user needs at least
	/// 40000, else a lack-of-money popup offers the purchase handler.
	/// </summary>
	public void StadiumLevelUp(int value)
	{
		if(value == 0)
			return;
		if(Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.nStadiumLevel*10000 > Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny)
		{
			string l_strLackMoney =		
				BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0");
			
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(
				BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
				l_strLackMoney, 
				"common2_icon_nono", string.Empty, PopupCtrl.GetInstance().PriceBuyEvent, -1000);
		}
		else
		{
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_STADIUMLEVELUP);
		}
	}

	//==========================================================
	//
	// 친구 탭
	//
	//==========================================================
	public void InitFriendTab()
	{
		m_scrGameFriend.MakeList();
		
		if( Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData.Count <= 0 )
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_GAME_FRIEND].SetActive(true);
			// An NGUI colour tag is put in front of the template, which is then filled with the
			// count and maximum; for example 12 friends of 50 shows both numbers in that colour.
			m_GameFriendLabel[0].text = string.Format("[0fafff]"+BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text04"),
			                                          Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData.Count,
			                                          Network_Web.Net_Data.GetInstance().m_nGameFrinedMax);
		}
		else
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_GAME_FRIEND].SetActive(false);
			// At or above the maximum, the label shows the maximum twice and has no colour tag.
			if(Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData.Count >= Network_Web.Net_Data.GetInstance().m_nGameFrinedMax)
			{
				m_GameFriendLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text04", 
				                                                                                 Network_Web.Net_Data.GetInstance().m_nGameFrinedMax,
				                                                                                 Network_Web.Net_Data.GetInstance().m_nGameFrinedMax);
			}
			else
			{
				m_GameFriendLabel[0].text = string.Format("[0fafff]"+BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text04"),
				                                          Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData.Count,
				                                          Network_Web.Net_Data.GetInstance().m_nGameFrinedMax);
			}
		}

		m_TabEffect.SetActive(true);

		m_GameFriendLabel[1].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text29");
		m_GameFriendLabel[2].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text45");
		
		// 전체 보상 버튼은 친구 리스트가 0일 때, Grayscale 처리하도록 수정
		if( Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData.Count <= 0 )
		{
			m_AllPointBtn.GrayScale(true);
		}
		else
		{
			m_AllPointBtn.GrayScale(false);
		}
	}

	/// <summary>
	/// Passing false keeps the current list and only refreshes the count and labels.
	/// </summary>
	public void InitSocialFriendTab(bool bMakeData = true)
	{
		if( bMakeData )
		{
			m_scrSocialFriend.MakeList();
		}

		int l_FriendMax = 0;
		// In the "tw" locale the shown count is the lower of the Facebook friend list size and the
		// app friend count; with 8 and 5 it shows 5.
		if(Game_Setting.Get_Local() == "tw")
		{
			l_FriendMax = Network_Web.Net_FriendManagement.GetInstance().m_stFacebookInfo.m_listFBFriend.Count;
			if(l_FriendMax > SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.NumAppFriends)
			{
				l_FriendMax = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.NumAppFriends;
			}
		}
		else
		{
			l_FriendMax = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.NumAppFriends;
		}

		if(l_FriendMax <= 0)
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_SOCIAL_FRIEND].SetActive(true);
		}
		else
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_SOCIAL_FRIEND].SetActive(false);
		}

		m_TabEffect.SetActive(true);
		m_SocialFriendLabel[0].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text06", l_FriendMax);
		m_SocialFriendLabel[1].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text05");
	}
	
	//==========================================================
	//
	// 친구 추가
	//
	//==========================================================
	public void InitRequestFriendTab()
	{  
		m_RecommFriendLabel[0].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_label27");
		m_RecommFriendLabel[1].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text30");
		m_RecommFriendLabel[2].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text31");
		//친구 요청 보내기
		m_RecommFriendLabel[3].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text14");
		m_RecommFriendLabel[4].text = string.Empty;
		
		Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.RequestData(InitReqFriendInfo);
	}
	
	/// <summary>
	/// Builds both lists before writing the received-request count, so the label matches the data
	/// that was just loaded.
	/// </summary>
	public void InitReqFriendInfo()
	{
		InitAcceptList();
		InitRecommList();

		m_TabEffect.SetActive(true);
		m_RecommFriendLabel[4].text = 
			BpTextResourceManager.GetInstance().GetStringWithKey(
				"NewFriendManagePage_text2",
				Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend.Count);
	}

	/// <summary>
	/// The empty check reads the grid's item count after MakeList; an empty list also clears the
	/// friend-request badge flag.
	/// </summary>
	public void InitAcceptList()
	{
		m_scrRequestFriend.MakeList();
		
		if(m_gridRequestFriend.MaxItemData <= 0)
		{
			Network_Web.Net_Data.GetInstance().m_bNewIcon_FriendReq = false;
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_REQUEST_RECV].SetActive(true);
		}
		else
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_REQUEST_RECV].SetActive(false);
		}
		m_NewIcon[0].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_FriendReq);
	}

	public void InitRecommList()
	{
		//Once more refresh, frequent mistakes after the update
		Network_Web.Net_FriendManagement.GetInstance().LoadRequestFriendSendList();
		m_scrRecommandFriend.MakeList();
		
		if(m_gridRecommendFriend.MaxItemData <= 0)
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_REQUEST_RECOMM].SetActive(true);
		}
		else
		{
			m_EmptyOBJ[(int)FRIENDMANAGE_EMPTY_LABEL.eFRIENDMANAGE_EMPTY_LABEL_REQUEST_RECOMM].SetActive(false);
		}
	}

	/// <summary>
	/// Refuses to accept a request from someone who is already in the app friends list, showing a
	/// notice instead. Otherwise it records the row, sets result 1 and asks for confirmation.
	/// </summary>
	public void ReqYesBtn(int index)
	{
		string user_kakao_id = Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend[index].strKakaoID;
		bool bKakaoFriend = false;
		int nCheckFind = -1;
		// A null app friends list counts as not found.
		if(SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList != null)
		{
			nCheckFind = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList.FindIndex
				(x=>x.ID == user_kakao_id);
			if(nCheckFind != -1)
			{
				bKakaoFriend = true;
			}
		}
		if(bKakaoFriend)
		{
			string l_strKakaoMessage =
				BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text73");
			
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(
				EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, 
				string.Empty, l_strKakaoMessage, null, -1, 
				3300, -500, null);
			return;
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
			m_nSelectNum = index;
			string l_strContent = 
				Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend[index].strGameName;
			l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey(
				"NewFriendManagePage_text13",l_strContent);
			// The request result sent later is carried in Net_Data: 1 accepts and 0, set by
			// ReqNoBtn, rejects.
			Network_Web.Net_Data.GetInstance().m_nFriend_Result = 1;
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(
				BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
				l_strContent, 
				"common2_ok_icon", string.Empty, RequestCallEvent, -1000);
		}
	}
	
	/// <summary>
	/// Same flow as accepting but with result 0 and a rejection prompt; both go through
	/// RequestCallEvent.
	/// </summary>
	public void ReqNoBtn(int index)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_nSelectNum = index;
		string l_strContent = 
			Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend[index].strGameName;
		l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey(
			"NewFriendManagePage_text14",l_strContent);
		Network_Web.Net_Data.GetInstance().m_nFriend_Result = 0;
		Util.PopupBox.GetInstance().SetPopupBox_TypeA(
			BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
			l_strContent, 
			"common2_icon_nono", string.Empty, RequestCallEvent, -1000);
	}
	
	/// <summary>
	/// Sends the request result on confirm; the row and the accept or reject choice were stored
	/// before the popup opened.
	/// </summary>
	public void RequestCallEvent(int value)
	{
		if(value == 0)		return;
		
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_REQUESTRESULT);
	}

	/// <summary>
	/// Clear-all for received requests: an empty list only shows a notice, otherwise a yes/no
	/// prompt leads to BuddyDeleteEvent.
	/// </summary>
	public void BuddyDelete()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF19);
		if( Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend.Count <= 0)
		{
			string l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text143");

			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO,
				string.Empty, l_strContent, null, -1, 
				3300, -500, null);
		}
		else
		{
			string l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text147");

			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO,
				string.Empty, l_strContent, BuddyDeleteEvent,-1,3300,-500, null);
		}
	}

	private void BuddyDeleteEvent(int value)
	{
		if(value == 0)		return;

		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYREQUESTCLEAR);
	}
	
	/// <summary>
	/// Sends a friend request to the recommended user in the given row, passing its user index
	/// through Net_Data.
	/// </summary>
	public void FriendRequestBtn(int index)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_nSelectNum = index;
		Network_Web.Net_Data.GetInstance().m_nFriendRequestUserIndex = Network_Web.Net_FriendManagement.GetInstance()
			.m_stRequestFriendRecommands.m_listRecommFriend[index].nUserIndex;
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_REQUEST);
	}

	/// <summary>
	/// Strips matches of a pattern from text resource NewFriendManagePage_text18 out of the input,
	/// then rejects the user's own nickname, empty input, existing friends and pending requesters
	/// before sending a search.
	/// </summary>
	public void SearchFriendBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
		
		// The pattern text comes from the resource table, so whatever it matches is removed from
		// the entered name before any of the checks below.
		m_SearchFriend.value = Regex.Replace(m_SearchFriend.value, 
		                                     BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text18")
		                                     , string.Empty, RegexOptions.Singleline);
		
		if(m_SearchFriend.value == Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName)
		{
			string l_strContent = 
				BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text19");
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(
				BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
				l_strContent, 
				"common2_icon_nono");
		}
		else if(m_SearchFriend.value == string.Empty)
		{
			string l_strContent = 
				BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text142");
			
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO,
				string.Empty, l_strContent, null, -1, 
				3300, -500, null);
		}
		else
		{
			int nCheckFind = -1;
			nCheckFind = Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData.FindIndex
				(x=>x.strUserName == m_SearchFriend.value);
			if(nCheckFind != -1)
			{
				Util.PopupBox.GetInstance().SetPopupBox_TypeA(
					BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
					BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text22"),
					"common2_icon_nono");
			}
			else
			{
				nCheckFind = -1;
				nCheckFind = Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend.FindIndex
					(x=>x.strGameName == m_SearchFriend.value);
				if(nCheckFind != -1)
				{
					Util.PopupBox.GetInstance().SetPopupBox_TypeA(
						BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
						BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text22"),
						"common2_icon_nono");
				}
				else
				{
					// The search request reads the name from Net_Data, not from the input field.
					Network_Web.Net_Data.GetInstance().m_strSearchFriend_ID = m_SearchFriend.value;
					Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_GAMESEARCH);
				}
			}
		}
	}
	
	/// <summary>
	/// Search confirm callback: if the found name is in the recommendation list that row's user
	/// index is used, else the index kept in m_nSearchFriend_ID.
	/// </summary>
	public void SearchFriendEvent(int value)
	{
		if(value == 0)		return;
		
		m_nSelectNum = Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecommFriend.FindIndex
			(x=>x.strGameName == Network_Web.Net_Data.GetInstance().m_strSearchFriend_ID);
		if(m_nSelectNum == -1)
		{
			Network_Web.Net_Data.GetInstance().m_nFriendRequestUserIndex = Network_Web.Net_Data.GetInstance().m_nSearchFriend_ID;
		}
		else
		{
			Network_Web.Net_Data.GetInstance().m_nFriendRequestUserIndex = Network_Web.Net_FriendManagement.GetInstance()
				.m_stRequestFriendRecommands.m_listRecommFriend[m_nSelectNum].nUserIndex;
		}
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_REQUEST);
	}

	/// <summary>
	/// Refuses when no social point sends remain; otherwise starts the send and then sets the send
	/// loop marker to 1.
	/// </summary>
	public void SocialPointBtn(
		bool isSocialFriendTab)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		if(Network_Web.Net_Data.GetInstance().m_nSocialSendMax <= 0)
		{
			string l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text7");
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(
				BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
				l_strContent, 
				"common2_icon_nono");
			return;
		}
		else
		{
			sendSocialPoint(isSocialFriendTab);
			
			Network_Web.Net_Data.GetInstance().m_nKakaoSendLoop = 1;
		}
	}
	
	/// <summary>
	/// Resets the shared failure counters and tags the send as kind 2. The game friend tab sends a
	/// server request for one friend; the social tab messages the friend at m_nSocialSelect through
	/// the SDK.
	/// </summary>
	void sendSocialPoint(bool isSocialFriendTab)
	{
		Indicator.GetInstance().Active();
		Network_Web.Net_Data.GetInstance().m_nInvitationCheck = 0;
		Network_Web.Net_Data.GetInstance().m_nInvitationFail = 0;
		Network_Web.Net_Data.GetInstance().m_nKakaoDeviceFail = 0;
		Network_Web.Net_Data.GetInstance().m_nKakaoTodayFail = 0;
		Network_Web.Net_Data.GetInstance().m_nKakaoBlockFail = 0;
		Network_Web.Net_Data.GetInstance().m_nKakaoDelayFail = 0;
		
		
		// m_nSocialSelect is set elsewhere before this runs and indexes m_listKakaoFriendData on
		// the social tab.
		int select = Network_Web.Net_Data.GetInstance().m_nSocialSelect;
		Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = 2;
		
		if(isSocialFriendTab == false)
		{
			Network_Web.Net_Data.GetInstance().m_bFriendAllSend = false;
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
		}
		else
		{
			if(Game_Setting.Get_Local() == "tw")
			{
				Network_Web.Net_Data.GetInstance().m_nKakaoSendID = Network_Web.Net_FriendManagement.GetInstance().m_listKakaoFriendData[select].strFBMessageID;
			}
			else
			{
				Network_Web.Net_Data.GetInstance().m_nKakaoSendID = Network_Web.Net_FriendManagement.GetInstance().m_listKakaoFriendData[select].strKakaoID;
			}
			StartSocialPointSend();
		}
	}
	
	/// <summary>
	/// Sends the point message to m_nKakaoSendID with the user's own nickname; "tw" goes through
	/// Facebook and other locales through Kakao.
	/// </summary>
	public void StartSocialPointSend()
	{
		if(Game_Setting.Get_Local() == "tw"){
			string l_strID = Network_Web.Net_Data.GetInstance().m_nKakaoSendID;
			string l_strSocialNick = SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.NickName;
			string l_strMessage=BpTextResourceManager.GetInstance().GetStringWithKey("friendpointPopup_text1");
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forFB(-1, l_strID, l_strSocialNick,l_strMessage);
		}
		else
		{
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forKakao(-1, 
			                                                                            Network_Web.Net_Data.GetInstance().m_nKakaoSendID,
			                                                                            SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.NickName,
			                                                                            BpTextResourceManager.GetInstance().GetStringWithKey("friendpointPopup_text1") , 
			                                                                            string.Empty, null);
		}
	}

	/// <summary>
	/// Calls the shared callback directly with a success event, as ForceCallbackKakaoInvite does
	/// for invites.
	/// </summary>
	void ForceCallbackSocialPointSend()
	{
		Util.Utility.GetInstance().KakaoCallbackDelegate(SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Success, 0, "success msg");
	}
	
	//==========================================================
	//
	// 친구 리스트 조회하기
	//
	//==========================================================
	public void LineUpBtn(int index,
	                      bool isSocialFriendTab, 
	                      bool isRequestFriendTab = false)
	{
		Indicator.GetInstance().setMainVisible(true);
		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		m_nSelectNum = index;
		
		Network_Web.Net_Data.GetInstance().m_strSend_OtherSnsIdx = null;
		Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = null;
		
		if(isRequestFriendTab)
		{
			Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = Network_Web.Net_FriendManagement.GetInstance()
				.m_stRequestFriendRecommands.m_listRecommFriend[index].strGameName;
			Network_Web.Net_Recv.GetInstance().m_nOtherPage = 5;
		}
		else if(isSocialFriendTab == false)
		{
			if(Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData[index].bKakaoFriend == true)
			{
				Network_Web.Net_Data.GetInstance().m_strSend_OtherSnsIdx = Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData[index].strKakaoID;
			}
			else
			{
				Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData[index].strUserName;
			}
			Network_Web.Net_Recv.GetInstance().m_nOtherPage = 0;
		}
		else
		{
			if(Network_Web.Net_FriendManagement.GetInstance().m_listKakaoFriendData[index].bKakaoFriend == true)
			{
				Network_Web.Net_Data.GetInstance().m_strSend_OtherSnsIdx = Network_Web.Net_FriendManagement.GetInstance().m_listKakaoFriendData[index].strKakaoID;
			}
			else
			{
				Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = Network_Web.Net_FriendManagement.GetInstance().m_listKakaoFriendData[index].strUserName;
			}
			Network_Web.Net_Recv.GetInstance().m_nOtherPage = 0;
		}
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO);
	}

	/// <summary>
	/// Builds a two-line confirmation from the friend's name and a caution text; FriendDeleteStart
	/// sends the delete for the row kept in m_nSelectNum.
	/// </summary>
	public void FriendDeleteBtn(int index)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_nSelectNum = index;
		string l_strContent = string.Empty;
		
		string l_strName = string.Empty;
		string l_strCheckText = string.Empty;
		
		l_strName =
			Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData[index].strUserName;
		l_strName =
			BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text11",
			                                                     l_strName);
		
		l_strCheckText =
			BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text12");
		l_strContent = 
			string.Format("{0}\n{1}", l_strName, l_strCheckText);
		
		Util.PopupBox.GetInstance().SetPopupBox_TypeA(
			BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
			l_strContent, 
			"common2_icon_caution", string.Empty, FriendDeleteStart);		
	}
	
	private void FriendDeleteStart(int value)
	{
		if(value == 0)		return;  	 
		
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_GAMEDELETE);
	}

	// Popup VipInfo 정보 부르기
	public void CallBack_VIP_Info()
	{
		VipMgr.GetInstance().CallBack_VIP_Info(EnumList.eVIP_REWARD_TYPE.STADIUM_CNT);
	}

	// 친구게이지 -> 전체보상 누름
	public void CallBack_GameFriend_All_Send()
	{
		if( m_AllPointBtn.IsGray() )
		{
			return;
		}

		int i = 0;
		int nSendCnt = 0;
		
		Network_Web.Net_FriendManagement.GetInstance().m_sendGameFriend.Clear();
		
		// Collects row indexes, not data; flags [true, false, true] give m_sendGameFriend = [0, 2]
		// and a count of 2.
		for(i=0; i < Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData.Count; i++)
		{
			if( Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData[i].bSocialPoint )
			{
				Network_Web.Net_FriendManagement.GetInstance().m_sendGameFriend.Add(i);
				nSendCnt += 1;
			}
		}

		
		// 보낼사람이 없으면 팝업
		if(nSendCnt == 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(
				BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
				BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text41"), 
				"common2_icon_nono");
			return;
		}
		// 유저 있으면
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
			Indicator.GetInstance().Active();
			Network_Web.Net_Data.GetInstance().m_nInvitationCheck = 0;
			Network_Web.Net_Data.GetInstance().m_nInvitationFail = 0;
			Network_Web.Net_Data.GetInstance().m_nKakaoDeviceFail = 0;
			Network_Web.Net_Data.GetInstance().m_nKakaoTodayFail = 0;
			Network_Web.Net_Data.GetInstance().m_nKakaoBlockFail = 0;
			Network_Web.Net_Data.GetInstance().m_nKakaoDelayFail = 0;
			
			// m_nSocialAllSend is the position in m_sendGameFriend and starts at 0, so the first
			// send goes to row m_sendGameFriend[0].
			Network_Web.Net_Data.GetInstance().m_nSocialAllSend = 0;
			Network_Web.Net_Data.GetInstance().m_nSocialSelect = Network_Web.Net_FriendManagement.GetInstance().m_sendGameFriend[
				Network_Web.Net_Data.GetInstance().m_nSocialAllSend];
			Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = 2;
			
			// The all-send flag and the progress box are set before the first request goes out.
			Network_Web.Net_Data.GetInstance().m_bFriendAllSend = true;
			Util.PopupBox.GetInstance().SetSendPointRewardBox();
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
		}
	}
	
	//=========================================================================
	//
	// Facebook Reward Tab
	//
	//=========================================================================
	public void InitFacebookRewardTab()
	{
		Network_Web.Net_FriendManagement.GetInstance().m_stFacebookInfo.RequestStart();
	}
	
	/// <summary>
	/// Shows current points against the maximum as "has / max", for example "30 / 100".
	/// </summary>
	public void InitFacebookRewardInfo(bool bMakeData = true)
	{
		if( bMakeData )
		{
			m_scrFacebookReward.MakeList();
		}
		
		m_FacebookRewardPointsLabel[1].text = 
			string.Format("{0} / {1}", Data_Base.PlayerData.GetInstance().m_stFacebookUserData.nHasPoint,
			              Data_Base.PlayerData.GetInstance().m_stFacebookUserData.nMaxPoint);

		m_TabEffect.SetActive(true);
	}
	
	/// <summary>
	/// The left button reads facebook_09 for guests and facebook_08 for linked accounts, matching
	/// what CallbackFacebookButton does.
	/// </summary>
	private void initFacebookLabel()
	{
		m_FacebookRewardTextLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("facebook_07");
		m_FacebookRewardPointsLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("facebook_06");
		m_FacebookLeftButtonLabel.text = Director.MenuDirector.GetInstance().m_bGuest ? BpTextResourceManager.GetInstance().GetStringWithKey("facebook_09") : BpTextResourceManager.GetInstance().GetStringWithKey("facebook_08");
		m_FacebookRewardsLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("facebook_29");
	}
	
	/// <summary>
	/// Guests are sent to account sign-in; signed-in users get the Facebook friend invite dialog
	/// with title and body from the text table.
	/// </summary>
	public void CallbackFacebookButton()
	{
		if(Director.MenuDirector.GetInstance().m_bGuest == true)
		{
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_AccountSignIn();
		}
		else
		{
			string l_strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("facebook_Platform_01");
			string l_strContent = BpTextResourceManager.GetInstance().GetStringWithKey("facebook_Platform_02");
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_InviteFriend_forFB(l_strTitle,l_strContent);
		}
	}
}
