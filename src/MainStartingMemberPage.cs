/*
 * Shows the three starting players of the chosen team during team creation. MemberSettting picks
 * the team from PlayerData.m_BasicTeam. DrawStartingCard then draws two batter cards and one
 * pitcher card into the m_gMember slots and fills in the team description. The three Callback
 * methods move the highlight effect onto a slot and fill the shared detail panel through one of
 * the two PlayerInfoSetting overloads. The cached players are set by MemberSettting, which is why
 * Init calls it before CallbackFirstMember.
 */
using UnityEngine;
using Data_Base;

public class MainStartingMemberPage : MonoBehaviour {
	
	public GameObject[] m_gMember;
	public Transform m_MemberEffect;
	
	//선수능력
	public UILabel[] m_ulMemberAbil;
	public UILabel[] m_ulMemberAbilName;
	
	public UILabel m_ulMemberPos;
	public UISprite m_usMemberWeather;
	public UILabel m_ulMemberName;
	
	public UISprite m_ulMemberInfoBG;
	public UILabel m_ulMemverInfo;

	public UILabel m_ulTeamDesc;
	public UITexture m_mtTeamLogo;

	/// <summary>
	/// Holds two batters and one pitcher, filled by DrawStartingCard and read by the Callback
	/// methods.
	/// </summary>
	private BatterInfo[] m_stBatterMember;
	private PitcherInfo m_stPitcherMember;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init()
	{
		MemberSettting();
		CallbackFirstMember();
		
		//팀설명추가
		int iIndex =UserInfo.GetInstance().m_stUserInfo.nTeamIndex;

		// Turns the team database index into a list position; for example, nTeamIndex 12 found at
		// entry 2 gives iIndex 2. With no match, iIndex keeps the database index and is used as a
		// position as it stands.
		for(int i=0;i<CreateTeamDataManager.instance.CreateTeamData.Count;i++)
		{
			if(iIndex == CreateTeamDataManager.instance.CreateTeamData[i].m_TeamDBIdx)
			{
				iIndex = i;
				break;
			}
		}

		m_mtTeamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format("c_teamlogo/" + CreateTeamDataManager.instance.CreateTeamData[iIndex].m_TeamLogo)); 
		
		Util.TutorialMgr.GetInstance().ShowTutorialPop (EnumList.eTUTORIAL.CREATE_8);
	}
	
	void MemberSettting()
	{
		// nTeamIdx selects the team in m_BasicTeam, while nTeamIndex is the value matched against
		// m_TeamDBIdx for the description.
		int iCountry = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		int iMyTeamIndex = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex;
		
	    m_stBatterMember = new BatterInfo[2];
		
		

		
		//idx는 국가별로 다르다. DB에 마지막 Idx 로 더블체크 합니다.
		if(false == Game_Setting.Get_Local().Equals("kr"))
		{
			// Outside kr, the stored value is matched against client_idx and replaced by its array
			// position; in kr it is used as the position directly. If no client_idx matches, the
			// raw value stays.
			for(int i = 0;i< PlayerData.GetInstance().m_BasicTeam.Length;i++)
			{
				if(iCountry == PlayerData.GetInstance().m_BasicTeam[i].client_idx)
				{
					iCountry = i;
					break;
				}
			}
		}

		
		
		DrawStartingCard(PlayerData.GetInstance().m_BasicTeam[iCountry], iMyTeamIndex);
	}
	
	void DrawStartingCard(TeamInfo _stMyTeamInfo, int _myTemaIdx)
	{
		GameObject renderer = null;
		
		// Slot mapping: batter 0 goes to m_gMember[0], the pitcher to m_gMember[1] and batter 1 to
		// m_gMember[2], matching the First, Second and Third callbacks. Each card is placed at its
		// slot's local origin.
		m_stBatterMember[0] = _stMyTeamInfo.m_tblBI[0];
		renderer = DrawPlayerCard.GetInstance().DrawBatterCard(_stMyTeamInfo.m_tblBI[0],m_gMember[0].transform,null,0,true,false,-1,false);
		renderer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		renderer = null;
		
		m_stBatterMember[1] = _stMyTeamInfo.m_tblBI[1];
		renderer = DrawPlayerCard.GetInstance().DrawBatterCard(_stMyTeamInfo.m_tblBI[1],m_gMember[2].transform,null,0,true,false,-1,false);
		renderer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		renderer = null;
		
		m_stPitcherMember = _stMyTeamInfo.m_tblPI[0];
		renderer = DrawPlayerCard.GetInstance().DrawPitcherCard(_stMyTeamInfo.m_tblPI[0],m_gMember[1].transform,null,0,true,false,-1,false);
		renderer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		renderer = null;
		
		//팀설명추가
		for(int i =0;i<CreateTeamDataManager.instance.CreateTeamData.Count;i++)
		{
			// With no matching team, the description label keeps its previous text.
			if(_myTemaIdx == CreateTeamDataManager.instance.CreateTeamData[i].m_TeamDBIdx)
			{
				
				m_ulTeamDesc.text = string.Format("{0}\n{1}",CreateTeamDataManager.instance.CreateTeamData[i].m_TeamDesc,CreateTeamDataManager.instance.CreateTeamData[i].m_TeamDesc2);
				break;
			}
		}
	}
	
	void PlayerInfoSetting(BatterInfo _stBatterInfo)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);

		
		// year keeps only its last two digits and is printed zero-padded; for example, 2007 shows
		// as 07.
		int year = _stBatterInfo.year % 100;
		int weather = _stBatterInfo.weather;
		int layout = _stBatterInfo.grade;
		// position1, hand1 and weather are 1-based. Subtracting 1 gives the 0-based string index
		// or sprite suffix; for example, weather 3 picks in_game_weather_2.
		int pos = _stBatterInfo.position1 -1;
		string strPos = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_POSITION_0",pos);
		int hand = _stBatterInfo.hand1-1;
		string strHand = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", hand);
		string strname = _stBatterInfo.player.name;
		
		m_ulMemberName.text = string.Format("{0:D2} {1}",year,strname);
		m_ulMemberPos.text = string.Format("{0} | {1}",strPos,strHand);
		m_usMemberWeather.spriteName = string.Format("in_game_weather_{0}", weather -1);
		
		m_ulMemberAbil[0].text = _stBatterInfo.pow.ToString();
		m_ulMemberAbil[1].text = _stBatterInfo.con.ToString();
		m_ulMemberAbil[2].text = _stBatterInfo.spd.ToString();
		m_ulMemberAbil[3].text = _stBatterInfo.def.ToString();
		m_ulMemberAbil[4].text = _stBatterInfo.thro.ToString();
		
		// A batter has five stats, so slots 5 to 7 are blanked; both label arrays need at least
		// eight entries.
		m_ulMemberAbil[5].text= m_ulMemberAbil[6].text =m_ulMemberAbil[7].text = string.Empty;
		
		m_ulMemberAbilName[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_0");
		m_ulMemberAbilName[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_1");
		m_ulMemberAbilName[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_2");
		m_ulMemberAbilName[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_3");
		m_ulMemberAbilName[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_4");
		m_ulMemberAbilName[5].text= m_ulMemberAbilName[6].text =m_ulMemberAbilName[7].text = string.Empty;
		
		
		// grade selects the background sprite of the info panel.
		m_ulMemberInfoBG.spriteName = string.Format("team_create_player_info_{0}",layout);
		m_ulMemverInfo.text = _stBatterInfo.playerDesc;
		
	}

	
	void PlayerInfoSetting(PitcherInfo _stPitcherInfo)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
		
		int year = _stPitcherInfo.year % 100;
		int weather = _stPitcherInfo.weather;
		int layout = _stPitcherInfo.grade;
		int pos = _stPitcherInfo.position1 -1;
		int hand = _stPitcherInfo.hand1-1;
		string strname = _stPitcherInfo.player.name;
		string strPosition = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_POSITION_0",pos);
		string strHand = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", hand);
		
		m_ulMemberName.text = string.Format("{0:D2}{1}",year,strname);
		m_ulMemberPos.text = string.Format("{0} | {1}",strPosition,strHand);
		m_usMemberWeather.spriteName = string.Format("in_game_weather_{0}", weather -1);
		
		m_ulMemberAbil[0].text = "" + _stPitcherInfo.sta;
		m_ulMemberAbil[1].text = "" + _stPitcherInfo.cont;
		
		
		m_ulMemberAbilName[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHER_STATE_NAME_0");
		m_ulMemberAbilName[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHER_STATE_NAME_1");
		
		
	
		// Labels 2 to 7 hold the six pitch slots. A ball idx of 0 marks an empty slot and blanks
		// its pair; for example, an empty ball[3] clears label 5.
		for(int i=0;i<6;i++)
		{
			int idx = _stPitcherInfo.ball[i].idx;
			if(idx != 0)
			{
				m_ulMemberAbil[i+2].text = "" + _stPitcherInfo.ball[i].stat;
				m_ulMemberAbilName[i+2].text = "" + _stPitcherInfo.ball[i].kor_name;
			}
			else
			{
				m_ulMemberAbil[i+2].text = string.Empty;
				m_ulMemberAbilName[i+2].text = string.Empty;
			}
		}
		
		
		
		m_ulMemberInfoBG.spriteName = string.Format("team_create_player_info_{0}",layout);
		m_ulMemverInfo.text = _stPitcherInfo.playerDesc;
	}
	
	public void CallbackFirstMember()
	{
		// Each callback moves the highlight to its slot's position and then shows that slot's
		// player.
		m_MemberEffect.transform.localPosition = m_gMember[0].transform.localPosition;
		PlayerInfoSetting(m_stBatterMember[0]);
	}
	
	public void CallbackSecondMember()
	{
		m_MemberEffect.transform.localPosition = m_gMember[1].transform.localPosition;
		PlayerInfoSetting(m_stPitcherMember);
	}
	
	public void CallbackThirdMember()
	{
		m_MemberEffect.transform.localPosition = m_gMember[2].transform.localPosition;
		PlayerInfoSetting(m_stBatterMember[1]);
	}
	
}
