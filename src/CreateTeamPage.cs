/*
 * Drives a multi-page team-creation screen. The player browses nine teams, enters and validates a
 * nickname, and requests team creation. The player then steps through starting-player, batter and
 * pitcher card pages. Show_CreateTeamPage must run first, because it allocates the arrays that
 * TeamState, TargetSetting and the card methods write into. Update polls the logo drag component
 * and calls TeamState whenever its team index changes, while NextButton and PrevButton move
 * m_nPage and toggle the m_Page objects. Most methods read the selected team from m_nTeam and loop
 * with the shared field i.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using Data_Base;
using Util;

/// <summary>
/// Reached through GetInstance; public references are set in the scene, and the private arrays are
/// allocated in Show_CreateTeamPage.
/// </summary>
public class CreateTeamPage : MonoBehaviour
{
	public UILabel m_TeamName;
	public UILabel m_TeamInfo;
	/// <summary>
	/// Seven ability markers whose local y is set in TeamState; indices 0 to 6 take cont, con, pow,
	/// sta, spd, def and thro in that order.
	/// </summary>
	public GameObject[] m_TeamState;
	/// <summary>
	/// Nine logo panels moved by TeamLogoMove; index i here and in m_LogoAlpha refers to the same
	/// team.
	/// </summary>
	public UIPanel[] m_TeamLogo;
	public TweenAlpha[] m_LogoAlpha;
	
	private UITexture m_Stadium;
	/// <summary>
	/// Per-logo target depth, y and scale recorded by TargetSetting before a rotation; TeamLogoMove
	/// snaps each logo to these once it reaches its target.
	/// </summary>
	private int[] m_Target_dapth;
	private float[] m_Target_pos;
	private float[] m_Target_scale;
	/// <summary>
	/// Drag state for MouseEvent: m_First_y is the pointer y when the press began, and m_bUpMove or
	/// m_bDownMove stays set until all nine logos have arrived.
	/// </summary>
	private float m_First_y;
	private bool m_bMouseDown;
	private bool m_bDownMove;
	private bool m_bUpMove;

	public UISprite m_PlayerGradeBG;
	/// <summary>
	/// StartingState turns on exactly one of these, at the remapped grade minus one.
	/// </summary>
	public GameObject[] m_GradeCover;

	public GameObject[] m_ButtonStarting;
	public GameObject m_InputBG;
	public GameObject m_myInfoCheck;
	public UILabel[] m_StartingStateName;
	public UILabel[] m_StartingState;
	public UILabel m_PlayerInfo;
	public UILabel m_StartingName;
	public UILabel m_myName;
	public UILabel m_myTeamName;
	public UITexture[] m_myTeamLogo;
	
	public UIInput m_NicName;
	public GameObject m_SelectCover;
	public GameObject[] m_ButtonBatter;
	public GameObject[] m_ButtonPitcher;

	public CreateTeamDragg m_LogoDragg;	// 팀 로고 영역
	/// <summary>
	/// Sized 3, 15 and 10 in Show_CreateTeamPage to match the button arrays the cards are parented
	/// to.
	/// </summary>
	private GameObject[] m_StartingCard;
	private GameObject[] m_BatterCard;
	private GameObject[] m_PitcherCard;

	public UIButton m_NextButton;
	/// <summary>
	/// The second sprite of each pair copies the colour of the first every frame in Update.
	/// </summary>
	public UISprite[] m_NextButtonSprite;
	public UIButton m_PrevButton;
	public UISprite[] m_PrevButtonSprite;
	public GameObject[] m_Page;
	
	/// <summary>
	/// Prefab for the line sprites that TeamState creates beside the ability markers.
	/// </summary>
	public GameObject m_LinePrefabs;
	/// <summary>
	/// Selected team index, 0 to 8; it indexes m_nTeamState, Stadium_Pos, m_Anim and the team data
	/// tables.
	/// </summary>
	public int m_nTeam;

	/// <summary>
	/// Index into m_Page; 0 holds team choice and nickname, and StatingInfo, LineUpPage and
	/// NextButton raise it up to 3.
	/// </summary>
	private int m_nPage;
	/// <summary>
	/// Shared loop counter; each method that loops with it overwrites it, and TeamState does so too
	/// when called from inside another loop.
	/// </summary>
	private int i;
	/// <summary>
	/// Set by the first TeamState call, so only later calls play the change sound.
	/// </summary>
	private bool m_bPage;
	/// <summary>
	/// Jagged arrays with a single row of ten, allocated in Show_CreateTeamPage and filled by
	/// TeamState before being passed to View_PointLine.
	/// </summary>
	private UISprite[][] m_LineObj;
	private GameObject[][] m_TeamState2;
	
	public UILabel[] m_Imagelabel;
	public UILabel m_HavePlayer;

	/// <summary>
	/// Loaded at field initialisation; NextButton rejects a nickname if any of its characters
	/// equals the first character of any entry here.
	/// </summary>
	string[] strCheck = BpTextResourceManager.GetInstance().GetStringArrayWithKey("CreateTeamPage_text10_1",43);

	// 구단 이미지를 감싸는 상위 
	public GameObject m_Stadium_Pos = null;
	/// <summary>
	/// TeamState resets all three arrays using m_Team_ATT.Length, so m_Team_DEF and m_Team_PIT need
	/// at least that many entries, and each needs as many as the largest count in its column of
	/// m_nTeamState.
	/// </summary>
	public GameObject[] m_Team_ATT = null;
	public GameObject[] m_Team_DEF = null;
	public GameObject[] m_Team_PIT = null;

	/// <summary>
	/// One Animator per team index; TeamState leaves only the selected team's object active.
	/// </summary>
	public Animator[] m_Anim;
	public UISprite m_PlayerWeather;
	public UILabel m_PlayerPosition;

	/// <summary>
	/// Returns the scene instance, creating the screen from its asset-bundle prefab when none
	/// exists.
	/// </summary>
	public static CreateTeamPage GetInstance() {
		// 싱글톤
		if ( pInstance == null ) {
			pInstance = FindObjectOfType( typeof(CreateTeamPage) ) as CreateTeamPage;
			if ( pInstance == null ) {
				// prefabs 어셋을 가져와서 만듦
				ObjectTools.CreatePrefabs_AssetBundle( "Panel", "m_popup/", "CreateTeamPage");
				// Searches again to pick up the object the prefab load created; null is returned
				// if there is still none.
				pInstance = FindObjectOfType( typeof(CreateTeamPage) ) as CreateTeamPage;
			}
		}
		return pInstance;
	}
	static CreateTeamPage pInstance = null;

	/// <summary>
	/// One row per team index 0 to 8; the columns give how many m_Team_ATT, m_Team_DEF and
	/// m_Team_PIT markers TeamState turns on. Team 1's row {5,2,3} lights five attack, two defence
	/// and three pitching markers.
	/// </summary>
	private int[,] m_nTeamState = new int[,] {
		{4,3,4},
		{5,2,3},
		{4,3,3},
		{3,3,4},
		{2,4,4},
		{4,3,3},
		{3,3,4},
		{5,2,3},
		{3,2,5}
	};
	
	/// <summary>
	/// Local position of m_Stadium_Pos for each team index, applied in TeamState.
	/// </summary>
	Vector3[] Stadium_Pos = new Vector3[] {
			new Vector3( 110.0f,	25.0f,	0.0f ),	// 빅스
			new Vector3( 11.0f	,	136.0f,	0.0f ),	// 호크스
			new Vector3( -54.0f	,	-45.0f,	0.0f ),	// 라이온즈
			new Vector3( -16.0f	,	126.0f,	0.0f ),	// 타이거즈
			new Vector3( 11.0f	,	136.0f, 0.0f ),	// 히어로즈
			new Vector3( 36.0f	,	51.0f,	0.0f ),	// 트윈스
			new Vector3( 154.0f	,	-22.0f,	0.0f ),	// 이글스
			new Vector3( -15.0f	,	136.0f, 0.0f ),	// 라쿠텐
			new Vector3( 104.0f	,	-39.0f,	0.0f )	// SK
	};

	/// <summary>
	/// Clearing the static reference lets GetInstance find or create a fresh screen later.
	/// </summary>
	void OnDestroy() { // 제거될 때 싱글톤 날림
		pInstance = null;
	}
	
	// Use this for initialization
	void Start ()
    {
        // Fills two image labels from text resources.
        m_Imagelabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text134");
        m_Imagelabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text135");

        // Removes four saved keys so they hold no value while this screen runs.
        PlayerPrefs.DeleteKey("SevenDays_day");
        PlayerPrefs.DeleteKey("SevenDays_day_Platinum");
        PlayerPrefs.DeleteKey("SevenDay_Giveup");
        PlayerPrefs.DeleteKey("SevenDay_GetCardNum");
	}
	
	/// <summary>
	/// Entry point for the screen. It resets the drag flags, allocates the target and line arrays,
	/// and draws the team panel before allocating the card arrays.
	/// </summary>
	public void Show_CreateTeamPage()
	{
		UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOGIN;
		
		// Gives each Animator its own index as LogoSelect before any team is chosen.
		for(i = 0; i < m_Anim.Length; i++)
		{
			m_Anim[i].SetFloat("LogoSelect", i);
		}

		m_bMouseDown = false;
		m_bDownMove = false;
		m_bUpMove = false;
		m_First_y = 0;
		
		m_Target_scale = new float[9];
		m_Target_pos = new float[9];
		m_Target_dapth = new int[9];
		m_TeamState2 = new GameObject[1][];
		m_TeamState2[0] = new GameObject[10];
		m_LineObj = new UISprite[1][];
		m_LineObj[0] = new UISprite[10];
		
		// m_bPage is still false on this call, so no sound plays; TeamState uses the value m_nTeam
		// holds now, because m_nTeam is set to 0 only afterwards.
		TeamState();
		
		m_nPage = 0;
		m_nTeam = 0;
		
		// Loads the word list that Check_Filtering scans.
		Database.GetInstance().DB_Load_Wrongward();
		
		m_StartingCard = new GameObject[3];
		m_BatterCard = new GameObject[15];
		m_PitcherCard = new GameObject[10];

		// Cleared so that NextButton can send the team-creation request once.
		Network_Web.Net_Data.GetInstance().m_bCreateTeamCheck = false;
		Login_Title.GetInstance().setSound( false );
		Sound_Control.GetInstance().Play_Music( CM_SOUND.BGM_MAIN );

		Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.CREATE_START,0);

		CB_Util.GetInstance().LabelManegement(transform.parent.gameObject, "CreateTeamPage_label0", 10);
		Indicator.GetInstance().setMainVisible(false);
	}

	// Update is called once per frame
	void Update ()
    {
		// Copying the colour keeps both sprites of each button showing the same tint.
		if( m_NextButtonSprite[0].color != m_NextButtonSprite[1].color ) {
			m_NextButtonSprite[1].color = m_NextButtonSprite[0].color;
		}
		if( m_PrevButtonSprite[0].color != m_PrevButtonSprite[1].color ) {
			m_PrevButtonSprite[1].color = m_PrevButtonSprite[0].color;
		}
		
		// Polls the drag component; a changed index becomes m_nTeam and redraws the team panel.
		if( m_LogoDragg.m_nTeam != m_nTeam ) {
			m_nTeam = m_LogoDragg.m_nTeam;
			TeamState();
		}
	}
	/// <summary>
	/// Maps a team index to the number of a stadium image under m_image/. Only the "kr" locale has
	/// a table; for example, team 2 gives 5, so TeamState loads "m_image/m5". Any other locale, or
	/// an index outside 0 to 8, gives 0.
	/// </summary>
	int SetMound( int index=0 )
	{
		switch ( Game_Setting.Get_Local() ) {
			case "kr":
				switch ( index ) {
					case 0: return 3;
					case 1: return 0;
					case 2: return 5;
					case 3: return 4;
					case 4: return 0;
					case 5: return 2;
					case 6: return 1;
					case 7: return 6;
					case 8: return 8;
				}
				break;
			case "tw":
				break;
		}
		return 0;
	}

	
	/// <summary>
	/// Redraws the team panel for m_nTeam: name, description, stadium image, ability markers, logo
	/// animation, attack, defence and pitching counts, and the line through the markers.
	/// </summary>
	private void TeamState()
	{
		if(m_bPage == true)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		}
		else
		{
			m_bPage = true;
		}
		
		m_TeamName.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SAMSUNG",m_nTeam);
		// The Stadium texture is found once under page 0 and then cached.
		if( m_Stadium == null )
			m_Stadium = ObjectTools.findChild<UITexture>( m_Page[0],"Stadium",true);
		m_Stadium.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("m_image/m"+SetMound(m_nTeam));
		
		// Marker height is ability*4-320: an ability of 80 sits at y 0, 50 at -120 and 100 at 80,
		// while x stays as placed in the scene.
		m_TeamState[0].transform.localPosition = new Vector3( m_TeamState[0].transform.localPosition.x, Data_Base.PlayerData.GetInstance().m_TeamAbility[m_nTeam].cont*4-320,0.0f);
		m_TeamState[1].transform.localPosition = new Vector3( m_TeamState[1].transform.localPosition.x, Data_Base.PlayerData.GetInstance().m_TeamAbility[m_nTeam].con*4-320,0.0f);
		m_TeamState[2].transform.localPosition = new Vector3( m_TeamState[2].transform.localPosition.x, Data_Base.PlayerData.GetInstance().m_TeamAbility[m_nTeam].pow*4-320,0.0f);
		m_TeamState[3].transform.localPosition = new Vector3( m_TeamState[3].transform.localPosition.x, Data_Base.PlayerData.GetInstance().m_TeamAbility[m_nTeam].sta*4-320,0.0f);
		m_TeamState[4].transform.localPosition = new Vector3( m_TeamState[4].transform.localPosition.x, Data_Base.PlayerData.GetInstance().m_TeamAbility[m_nTeam].spd*4-320,0.0f);
		m_TeamState[5].transform.localPosition = new Vector3( m_TeamState[5].transform.localPosition.x, Data_Base.PlayerData.GetInstance().m_TeamAbility[m_nTeam].def*4-320,0.0f);
		m_TeamState[6].transform.localPosition = new Vector3( m_TeamState[6].transform.localPosition.x, Data_Base.PlayerData.GetInstance().m_TeamAbility[m_nTeam].thro*4-320,0.0f);

		m_TeamInfo.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_DESC_SAMSUNG",m_nTeam);
		
		// Hides every logo animator and then shows only the selected one, so m_Anim needs an entry
		// for every team index.
		for( i=0; i<m_Anim.Length; i++ ) 
		{
			m_Anim[i].gameObject.SetActive( false );
		}
		m_Anim[ m_nTeam ].gameObject.SetActive( true );
		m_Anim[ m_nTeam ].SetFloat( "LogoSelect", m_nTeam );
		
		// The loop runs i from 0 to 6. It copies the seven markers into m_TeamState2 and creates a
		// line sprite for each slot that is still empty, beside the markers. Later calls reuse
		// those sprites.
		int nMaxNum = 8;
		for(i=0; i<nMaxNum-1; ++i)
		{
			m_TeamState2[0][i] = m_TeamState[i];
			
			if(m_LineObj[0][i] == null) 
			{
				m_LineObj[0][i] = Instantiate(m_LinePrefabs, transform.position, transform.rotation).GetComponent<UISprite>();
				m_LineObj[0][i].transform.parent = m_TeamState[0].transform.parent;
				m_LineObj[0][i].transform.localScale = Vector3.one;
			}
		}
		
		// 야수능력
		for( i=0; i < m_Team_ATT.Length; ++i ) {
			m_Team_ATT[i].SetActive( false );
			m_Team_DEF[i].SetActive( false );
			m_Team_PIT[i].SetActive( false );
		}
		for( i=0; i < m_nTeamState[m_nTeam,0]; ++i ) {
			m_Team_ATT[i].SetActive( true );
		}
		for( i=0; i < m_nTeamState[m_nTeam,1]; ++i ) {
			m_Team_DEF[i].SetActive( true );
		}
		for( i=0; i < m_nTeamState[m_nTeam,2]; ++i ) {
			m_Team_PIT[i].SetActive( true );
		}
		
		m_Stadium_Pos.transform.localPosition = Stadium_Pos[m_nTeam];
		// Passes the markers and line sprites to View_PointLine with a count of 8.
		CB_Util.GetInstance().View_PointLine(m_TeamState2[0], m_LineObj[0], nMaxNum);
	}

	//마우스의 위치에 따라 머신의 돌아가는 방향이 정해진다
	private void MouseEvent()
	{
		// Only while no rotation runs: pressing records the start y, moving more than 30 pixels up
		// or down starts a rotation that way, and releasing clears the flags.
		if(m_bUpMove==false && m_bDownMove==false) 
		{
			if(Input.GetMouseButton(0))
			{
				if(m_bMouseDown == false) {
					m_First_y = Input.mousePosition.y;
					m_bMouseDown = true;
				}
				
				if(Input.mousePosition.y > m_First_y + 30)
				{
					m_bMouseDown = false;
					m_bDownMove = false;
					m_bUpMove = true;
					
					// Upward: logo i takes the slot of logo i-1, and logo 0 wraps to logo 8's
					// slot.
					TargetSetting(0, 8, -1);
				}
				if(Input.mousePosition.y < m_First_y - 30)
				{
					m_bMouseDown = false;
					m_bDownMove = true;
					m_bUpMove = false;
					
					// Downward: logo i takes the slot of logo i+1, and logo 8 wraps to logo 0's
					// slot.
					TargetSetting(8, 0, 1);
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				m_bMouseDown = false;
				m_bDownMove = false;
				m_bUpMove = false;
			}
		}

		// Once a direction is set, each call advances the rotation one step until TeamLogoMove
		// clears the flags.
		if(m_bUpMove == true) {
			TeamLogoMove( 1, true );
		}
		if(m_bDownMove == true) {
			TeamLogoMove( -1, false );
		}
	}
	
	//타겟 info를 세팅한다
	void TargetSetting(int m_i, int m_Index, int m_Index2)
	{
		// Takes a snapshot for each index up to m_nMaxTeam: index m_i reads logo m_Index, and
		// every other index reads logo i + m_Index2. All targets are read before anything moves,
		// so each logo ends where its neighbour started.
		for(i = 0; i < Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxTeam; ++i)
		{
			if(i == m_i)
			{
				m_Target_pos[i] = m_TeamLogo[m_Index].transform.localPosition.y;
				m_Target_dapth[i] = m_TeamLogo[m_Index].depth;
				m_Target_scale[i] = m_TeamLogo[m_Index].transform.localScale.y;
			}
			else
			{
				m_Target_pos[i] = m_TeamLogo[i + m_Index2].transform.localPosition.y;
				m_Target_dapth[i] = m_TeamLogo[i + m_Index2].depth;
				m_Target_scale[i] = m_TeamLogo[i + m_Index2].transform.localScale.y;
			}
		}
	}
	
	//팀 로고가 회전한다 상하좌우 (상하)
	public void TeamLogoMove(int m_i, bool m_UpMove)
	{
		// Moves each logo 4 units in direction m_i. Logos above y 0 shrink by 0.012 and have their
		// alpha range shifted down, and logos below grow and have it shifted up. The alpha step
		// triples once the tween's from value is at or below 0.3.
		int m_MoveNum = 0;
		
		for(i = 0; i < 9; ++i)
		{			
			m_TeamLogo[i].transform.localPosition = new Vector3(0, m_TeamLogo[i].transform.localPosition.y + (4 * m_i), 0);
			
			if(m_TeamLogo[i].transform.localPosition.y > 0)
			{
				m_TeamLogo[i].transform.localScale = new Vector3(m_TeamLogo[i].transform.localScale.x - (0.012f * m_i), m_TeamLogo[i].transform.localScale.y - (0.012f * m_i), 1);
				
				m_LogoAlpha[i].from	-= m_Target_scale[i] * 0.01f * m_i;
				m_LogoAlpha[i].to	-= m_Target_scale[i] * 0.01f * m_i;
				
				if(m_LogoAlpha[i].from <= 0.3f) {
					m_LogoAlpha[i].from	-= m_Target_scale[i] * 0.02f * m_i;
					m_LogoAlpha[i].to	-= m_Target_scale[i] * 0.02f * m_i;
				}
			}
			else if(m_TeamLogo[i].transform.localPosition.y < 0)
			{
				m_TeamLogo[i].transform.localScale = new Vector3(m_TeamLogo[i].transform.localScale.x + (0.012f * m_i), m_TeamLogo[i].transform.localScale.y + (0.012f * m_i), 1);
				
				m_LogoAlpha[i].from	+= m_Target_scale[i] * 0.01f * m_i;
				m_LogoAlpha[i].to	+= m_Target_scale[i] * 0.01f * m_i;
				if(m_LogoAlpha[i].from <= 0.3f) {
					m_LogoAlpha[i].from	+= m_Target_scale[i] * 0.02f * m_i;
					m_LogoAlpha[i].to	+= m_Target_scale[i] * 0.02f * m_i;
				}
			}
		}
		
		// Snaps each logo that has reached or passed its target to the stored y, scale and depth.
		// Alpha becomes the target scale, or 0 when that is 0.3 or less. The break stops at the
		// first logo still moving, so m_MoveNum counts only a leading run of finished logos.
		for(i = 0; i < 9; i++)
		{
			if((m_UpMove == true && m_TeamLogo[i].transform.localPosition.y >= m_Target_pos[i]) || 
			(m_UpMove == false && m_TeamLogo[i].transform.localPosition.y <= m_Target_pos[i]))
			{
				m_MoveNum++;
				
				m_TeamLogo[i].transform.localPosition = new Vector3(0,m_Target_pos[i],0);
				m_TeamLogo[i].transform.localScale = new Vector3(m_Target_scale[i], m_Target_scale[i], 1);
				m_TeamLogo[i].depth = m_Target_dapth[i];
				
				m_LogoAlpha[i].from = m_Target_scale[i];
				m_LogoAlpha[i].to = m_Target_scale[i];
				
				if(m_LogoAlpha[i].from <= 0.3f) {
					m_LogoAlpha[i].from = 0.0f;
					m_LogoAlpha[i].to = 0.0f;
				}
				
				// The logo that lands at y 0 becomes the selected team, and the panel is redrawn.
				if(m_TeamLogo[i].transform.localPosition.y == 0) 
				{
					m_nTeam = i;
					TeamState();//변경될 때마다 옆에 표시해준다
				}
			}
			else
			{
				break;
			}
		}
		
		// The rotation ends, and drag input is read again, only when all nine logos have arrived.
		if(m_MoveNum >= 9) {
			m_bUpMove = false;
			m_bDownMove = false;
			m_bMouseDown = false;
		}
	}
	
	/// <summary>
	/// Fills three starting slots from the basic team. Slot 0 gets the first of the first nine
	/// batters with currentPosition 1, slot 1 gets pitcher 0, and slot 2 gets a batter with
	/// currentPosition 3. The existing card object is passed in when a slot already holds one.
	/// </summary>
	private void DrawStartingCard(int nCnt) {
		
		// A stored team index other than -1 replaces the on-screen choice.
		if( UserInfo.GetInstance().m_stUserInfo.nTeamIdx != -1 ) {
			m_nTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		}
		for( i=0; i < 9; ++i ) {
			if( m_StartingCard[0] == null ) {
				if( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[i].currentPosition == 1 ) {
					m_StartingCard[0] = DrawPlayerCard.GetInstance().DrawBatterCard( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[i], m_ButtonStarting[0].transform, null, 0, true, false, -1, false, true );
					m_StartingCard[0].transform.localPosition = new Vector3(0,0,0);	
					break;
				}
			}
			else {
				if( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[i].currentPosition == 1 ) {
					m_StartingCard[0] = DrawPlayerCard.GetInstance().DrawBatterCard( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[i], m_ButtonStarting[0].transform, m_StartingCard[0], 0, true, false, -1, false, true );
					m_StartingCard[0].transform.localPosition = new Vector3(0,0,0);	
					break;	
				}
			}
		}
		
		m_StartingCard[1] = DrawPlayerCard.GetInstance().DrawPitcherCard( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[0], m_ButtonStarting[1].transform, null, 0, true, false, -1, false, true );
		m_StartingCard[1].transform.localPosition = new Vector3(0,0,0);

		// This loop has no break, so each matching batter is drawn in turn and the last match
		// among the first nine stays in slot 2.
		for( i=0; i < 9; ++i ) {
			if( m_StartingCard[2] == null ) {
				if( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[i].currentPosition == 3 ) {
					m_StartingCard[2] = DrawPlayerCard.GetInstance().DrawBatterCard( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[i], m_ButtonStarting[2].transform, null, 0, true, false, -1, false, true );
					m_StartingCard[2].transform.localPosition = new Vector3(0,0,0);	
				}	
			}
			else {
				if( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[i].currentPosition == 3 ) {
					m_StartingCard[2] = DrawPlayerCard.GetInstance().DrawBatterCard( PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[i], m_ButtonStarting[2].transform, m_StartingCard[2], 0, true, false, -1, false, true );
					m_StartingCard[2].transform.localPosition = new Vector3(0,0,0);	
				}
			}
		}
		
		// Selects slot 0 so the info panel opens filled.
		CallBackStarting_0();
		
		m_HavePlayer.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_DESC_SAMSUNG",m_nTeam);
	}
	
	/// <summary>
	/// Destroys whichever of the three starting cards exist; the array entries are not reset here.
	/// </summary>
	private void DestroyStartingCard() {
		for( i=0; i < 3; ++i ){
			if( m_StartingCard[i] != null ) {
				Destroy( m_StartingCard[i] );
			}
		}
	}
	
	/// <summary>
	/// Hides the current page, shows the next one and draws the batter cards into it. The page
	/// after that is active only while DrawBatterCard runs, so m_Page needs an entry at m_nPage+1.
	/// Prev is hidden on arrival.
	/// </summary>
	public void LineUpPage() {
		
		//선발투수 이전에 차후 머신으로 쓸 팀 결정
		if( UserInfo.GetInstance().m_stUserInfo.nTeamIdx != -1 ) {
			m_nTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		}
		
		m_nPage++;
		m_Page[m_nPage-1].SetActive(false);
		m_Page[m_nPage].SetActive(true);
		m_Page[m_nPage+1].SetActive(true);
		
		m_PrevButton.transform.gameObject.SetActive(false);

		DrawBatterCard();
		m_Page[m_nPage+1].SetActive(false);
	}
	
	/// <summary>
	/// Advances one page, draws the starting cards and sets the team logo for m_nTeam.
	/// </summary>
	public void StatingInfo() {
		
		//선발투수 이전에 차후 머신으로 쓸 팀 결정
		if( UserInfo.GetInstance().m_stUserInfo.nTeamIdx != -1 ) {
			m_nTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		}
		
		m_nPage++;
		m_Page[m_nPage-1].SetActive(false);
		m_Page[m_nPage].SetActive(true);
		
		DrawStartingCard( Director.MenuDirector.GetInstance().m_nCreateIndex );
		
		m_myTeamLogo[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(m_nTeam) );

		Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.CREATE_8, 0 );
		Indicator.GetInstance().setMainVisible(false);
	}

	public void DrawBatterCard() {
		// Draws a card for each of the 15 league-team batters under its button and skips slots
		// that already hold a card, so calling it again only fills gaps; a sound plays for each
		// card made.
		for( i=0; i < 15; ++i ) {
			if( m_BatterCard[i] == null ) {
				m_BatterCard[i] = DrawPlayerCard.GetInstance().DrawBatterCard( PlayerData.GetInstance().m_LeagueTeam[m_nTeam].m_tblBI[i], m_ButtonBatter[i].transform, null, 0, true, false, -1, false, true );
				m_BatterCard[i].transform.localPosition = new Vector3(0,0,0);	
				Sound_Control.GetInstance().Play_MultySound( CM_SOUND.EFF21 );
			}	
		}
	}
	
	public void DrawPitcherCard() {
		// Same as DrawBatterCard, but for the 10 league-team pitchers.
		for( i=0; i < 10; ++i ) {
			if( m_PitcherCard[i] == null ) {
				m_PitcherCard[i] = DrawPlayerCard.GetInstance().DrawPitcherCard( PlayerData.GetInstance().m_LeagueTeam[m_nTeam].m_tblPI[i], m_ButtonPitcher[i].transform, null, 0, true, false, -1, false, true );
				m_PitcherCard[i].transform.localPosition = new Vector3(0,0,0);
				Sound_Control.GetInstance().Play_MultySound( CM_SOUND.EFF21 );
			}	
		}
	}
	
	/// <summary>
	/// Switches from the nickname input to the confirmation panel, which shows the name, team name
	/// and team logo.
	/// </summary>
	public void NicNamePass() {
		m_InputBG.SetActive(false);
		m_myInfoCheck.SetActive(true);
		
		// [ffff00] is an NGUI label colour tag, yellow.
		m_myName.text = string.Format("[ffff00]{0}",m_NicName.value);
		m_myTeamName.text = string.Format("[ffff00]{0}",BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SAMSUNG",m_nTeam));
		m_myTeamLogo[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(m_nTeam) );
		
		Indicator.GetInstance().setMainVisible(false);
		Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.CREATE_6, 0, m_NicName.value );
	}
	
	public void PrevButton() {
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_21 );
		
		// Page 1 has no case here, so Prev does nothing there; on page 0 it steps back inside the
		// nickname flow and reopens the CREATE_3 pop-up.
		switch( m_nPage ) {
			case 0 :
				m_NicName.value = string.Empty;
				if( m_InputBG.activeSelf ) {
					m_InputBG.SetActive(false);
					// Resets tutorial flags 3 to 5 before the CREATE_3 pop-up is shown again.
					Database.GetInstance().m_stTutorial.bTutorialData[3] = false;
					Database.GetInstance().m_stTutorial.bTutorialData[4] = false;
					Database.GetInstance().m_stTutorial.bTutorialData[5] = false;
					Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.CREATE_3, 0 );
				}
				else if( m_myInfoCheck.activeSelf ) {
					m_myInfoCheck.SetActive(false);
					Database.GetInstance().m_stTutorial.bTutorialData[3] = false;
					Database.GetInstance().m_stTutorial.bTutorialData[4] = false;
					Database.GetInstance().m_stTutorial.bTutorialData[5] = false;
					Database.GetInstance().m_stTutorial.bTutorialData[6] = false;
					Database.GetInstance().m_stTutorial.bTutorialData[7] = false;
					Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.CREATE_3, 0 );
				}
				break;
			case 2:
				m_PrevButton.transform.gameObject.SetActive(false);
				m_nPage--;
				m_Page[m_nPage+1].SetActive(false);
				m_Page[m_nPage].SetActive(true);
				break;
			case 3:
				m_nPage--;
				m_Page[m_nPage+1].SetActive(false);
				m_Page[m_nPage].SetActive(true);
				break;
		}
	}
	
	public void NextButton() {
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22 );
		
		switch( m_nPage ) {
			case 0 :
				// Page 0 has three stages, chosen by which panel is open: with the input open the
				// name is validated, with the confirmation open team creation is sent, and with
				// neither open the input opens.
				if( m_InputBG.activeSelf ) {
					Indicator.GetInstance().setMainVisible(true);
					// Removes every match of a pattern taken from text resources before any check
					// runs.
					m_NicName.value = Regex.Replace( m_NicName.value, BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text2"), string.Empty, RegexOptions.Singleline);
					
					string strtmp = string.Empty;
					
					if( Check_Filtering(m_NicName.value) == false ) {
						PopupBox.GetInstance().SetPopupBox_Error( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text1"));
						Indicator.GetInstance().setMainVisible(false);
						return;
					}
					else {				
						// Compares each nickname character with the first character of every
						// strCheck entry; one match rejects the name.
						int na = 0;
						for( int nb=0; nb < m_NicName.value.Length; ++nb ) {
							for( na = 0; na < strCheck.Length; na++ ) {
								strtmp = strCheck[na];
								if( m_NicName.value[nb] == strtmp[0] )
								{
									PopupBox.GetInstance().SetPopupBox_Error( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text1"));
									Indicator.GetInstance().setMainVisible(false);
									return;
								}
							}
						}
					}
					// 글자수 체크
					if( m_NicName.value.Length < 2 ) {
						// Names shorter than 2 characters after the stripping are rejected;
						// otherwise the nickname check request is sent.
						PopupBox.GetInstance().SetPopupBox_Error( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("CreateTeamPage_text0-1"));
						Indicator.GetInstance().setMainVisible(false);
					}
					// 닉네임 만들기
					else {
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK );
					}
				}
				else if( m_myInfoCheck.activeSelf ) {
					// The flag is set before the request, so further taps send nothing until it is
					// cleared again, as in Show_CreateTeamPage.
					if(Network_Web.Net_Data.GetInstance().m_bCreateTeamCheck == false) {
						Indicator.GetInstance().setMainVisible(true);
						Network_Web.Net_Data.GetInstance().m_bCreateTeamCheck = true;
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_TEAMCREATE );
					}
				}
				else if( !m_InputBG.activeSelf ) {
					
					Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.CREATE_4, 0 );

					m_InputBG.SetActive(true);
				}
			break;
			case 1:
				// Both branches call LineUpPage; only when m_nTutorialSkip is -1 are the CREATE_10
				// pop-up shown and m_nCreateIndex advanced.
				if( Director.MenuDirector.GetInstance().m_nTutorialSkip != -1 ) {
					Indicator.GetInstance().setMainVisible(true);
					LineUpPage();
					Indicator.GetInstance().setMainVisible(false);
				}
				else {
					Indicator.GetInstance().setMainVisible(true);
					LineUpPage();

					Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.CREATE_10, 0 );
					Director.MenuDirector.GetInstance().m_nCreateIndex++;
					Indicator.GetInstance().setMainVisible(false);
				}
			break;
			case 2:
				// Page 2 moves to page 3 and draws the pitcher cards.
				m_nPage++;
				m_Page[m_nPage-1].SetActive(false);
				m_Page[m_nPage].SetActive(true);
				
				DrawPitcherCard();
			break;
			case 3:
				
				// With the tutorial skipped, the main menu scene loads; otherwise the final
				// tutorial pop-up is shown.
				if( Director.MenuDirector.GetInstance().m_nTutorialSkip != -1 ) {
					Application.LoadLevel("Menu_Main");
				}
				else {
					Util.TutorialMgr.GetInstance().ShowTutorialPop( EnumList.eTUTORIAL.CREATE_END, 0 );
				}
			break;
		}
	}
	
	public bool Check_Filtering( string strText ) {
		
		// Returns false for null text, or when any word-list entry occurs in the text and its
		// usestate is not 1. Entries with usestate 1 are ignored even when found, while a found
		// entry with usestate 0 rejects the text.
		if( strText == null ) { return false; }
		
		for( int i=0; i < Data_Base.Database.GetInstance().m_listworngward.Count; ++i ) {
			
			if( strText.IndexOf( Data_Base.Database.GetInstance().m_listworngward[i].message ) != -1 ) {
				if( Data_Base.Database.GetInstance().m_listworngward[i].usestate != 1 ) {
					return false;
				}
			}
		}
		
		return true;
	}
	
	public void CallBackOnChange() {
		
		// Allows 10 characters for purely ASCII letters and digits, but 6 once any other character
		// appears. For example, "ab_cdefgh" (9 characters, with an underscore) is cut from the end
		// to "ab_cde".
		int nLength = 10;
		if( Regex.IsMatch(m_NicName.value, "([^0-9a-zA-Z])") ) {
			nLength = 6;
		}
		
		int nLen = m_NicName.value.Length;
		
		while( nLen > nLength ) {
			m_NicName.value = m_NicName.value.Substring(0, m_NicName.value.Length-1);
			nLen = m_NicName.value.Length;
		}
		
		// Stores the trimmed value where the network data keeps the pending nickname.
		Network_Web.Net_Data.GetInstance().m_strBufNickName = m_NicName.value;
	}
	
	public void CallBackOnInputActive() {
		// Removes any tutorial pop-up when the input gains focus.
		Util.TutorialMgr.GetInstance().DeletePop();
	}
	
	/// <summary>
	/// Slot buttons move the cover to the tapped slot and pass an info index: slot 0 gives 0
	/// (batter 0), slot 1 gives 2 (pitcher 0) and slot 2 gives 1 (batter 1).
	/// </summary>
	public void CallBackStarting_0() {
		m_SelectCover.SetActive(true);
		m_SelectCover.transform.localPosition = m_ButtonStarting[0].transform.localPosition;
		StartingState( 0 );
	}
	public void CallBackStarting_1() {
		m_SelectCover.SetActive(true);
		m_SelectCover.transform.localPosition = m_ButtonStarting[1].transform.localPosition;
		StartingState( 2 );
	}
	public void CallBackStarting_2() {
		m_SelectCover.SetActive(true);
		m_SelectCover.transform.localPosition = m_ButtonStarting[2].transform.localPosition;
		StartingState( 1 );
	}
	public void CallBackStarting_3() {
		// Shows pitcher 1's info without moving the cover.
		StartingState(3);
	}
	
	public void StartingState(int m_i) {
		
		// Fills the info panel for one basic-team player: 0 and 1 read batters tblBI[0] and
		// tblBI[1], and 2 or above reads pitcher tblPI[m_i-2].
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
		
		if(m_i < 2) 
		{
			// Keeps the year's last two digits: 1995 gives 95 and 2005 gives 5, printed as 05 by
			// {0:D2} before the name.
			int nYear		= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].year % 100;
			int nWeather	= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].weather;
			int nGrade		= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].grade;
			// position1 and hand1 are 1-based; subtracting one gives the index into the text
			// entries.
			int nPosition	= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].position1 - 1;
			int nHand		= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].hand1 - 1;
			string strName	= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].player.name;
			string strPosition = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_POSITION_0",nPosition);
			string strHand = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER",nHand);
			
			m_StartingName.text = string.Format("{0:D2}{1}",nYear,strName);
			m_PlayerPosition.text = string.Format("{0} | {1}",strPosition,strHand);
			
			// The sprite suffix is weather minus one.
			m_PlayerWeather.spriteName = string.Format("in_game_weather_{0}",nWeather-1);
			m_StartingState[0].text = (string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].pow);
			m_StartingState[1].text = (string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].con);
			m_StartingState[2].text = (string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].spd);
			m_StartingState[3].text = (string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].def);
			m_StartingState[4].text = (string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].thro);
			// Batters fill five stat rows; rows 5 to 7 are blanked.
			m_StartingState[6].text = m_StartingState[7].text = m_StartingState[5].text = string.Empty;
			
			m_StartingStateName[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_0");
			m_StartingStateName[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_1");
			m_StartingStateName[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_2");
			m_StartingStateName[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_3");
			m_StartingStateName[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_4");
			m_StartingStateName[6].text = m_StartingStateName[7].text = m_StartingStateName[5].text = string.Empty;
			// The background sprite uses the raw grade, before the remap below.
			m_PlayerGradeBG.spriteName = string.Format("team_create_player_info_{0}",nGrade);
			
			// Grades 4, 11 and 12 become 5, 4 and 3 for the cover, and others keep their value; so
			// grade 11 turns on m_GradeCover[3].
			switch(nGrade) {
				case 4  : nGrade = 5; break;
				case 11 : nGrade = 4; break;
				case 12 : nGrade = 3; break;
			}

			for( i=0; i < m_GradeCover.Length; ++i ) {
				m_GradeCover[i].SetActive(false);
			}
			m_GradeCover[ nGrade-1 ].SetActive( true );
			
			m_PlayerInfo.text = PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblBI[m_i].playerDesc;
		}
		else 
		{
			int nYear		= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].year % 100;
			int nWeather	= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].weather;
			int nGrade		= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].grade;
			int nPosition	= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].position1 - 1;
			int nHand		= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].hand1 - 1;
			string strName	= PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].player.name;
			string strPosition = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_POSITION_0",nPosition);
			string strHand = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER",nHand);
			
			m_StartingName.text = string.Format("{0:D2}{1}",nYear,strName);
			m_PlayerPosition.text = string.Format("{0} | {1}",strPosition,strHand);
			
			m_PlayerWeather.spriteName = string.Format("in_game_weather_{0}",nWeather-1);
			// Pitchers fill rows 0 and 1 with sta and cont, and the ball list fills the rest.
			m_StartingState[0].text = (string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].sta);
			m_StartingState[1].text = (string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].cont);
			
			m_StartingStateName[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHER_STATE_NAME_0");
			m_StartingStateName[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHER_STATE_NAME_1");
			
			int	nbix = 0;
			int nmaxidx = 0;
			// Six ball slots fill rows 2 to 7; an idx of 0 marks an empty slot, and its row is
			// blanked.
			for( nbix=0; nbix < 6; ++nbix ) {
				nmaxidx = PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].ball[nbix].idx;
				if( nmaxidx != 0 ) {
					m_StartingState[nbix+2].text = string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].ball[nbix].stat;
					m_StartingStateName[nbix+2].text = string.Empty + PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].ball[nbix].kor_name;
				}
				else {
					m_StartingState[nbix+2].text = string.Empty;
					m_StartingStateName[nbix+2].text = string.Empty;
				}
			}

			// As for batters, the background uses the raw grade and the cover uses the remapped
			// one.
			m_PlayerGradeBG.spriteName = string.Format("team_create_player_info_{0}",nGrade);
			
			switch(nGrade) {
				case 4  : nGrade = 5; break;
				case 11 : nGrade = 4; break;
				case 12 : nGrade = 3; break;
			}
			
			for( i=0; i < m_GradeCover.Length; ++i ) {
				m_GradeCover[i].SetActive(false);
			}
			m_GradeCover[ nGrade-1 ].SetActive( true );
			
			m_PlayerInfo.text = PlayerData.GetInstance().m_BasicTeam[m_nTeam].m_tblPI[m_i-2].playerDesc;
		}
		
	}
}
