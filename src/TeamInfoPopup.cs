/*
 * Drives a team-information popup. Start fills localized labels and the next-grade reward cards.
 * The public Init_Diagram has to run before the ability diagram can be drawn. It computes
 * three-axis ability targets for two teams and draws the top two batters and pitchers. It then
 * fills user, season and league details through SetUseInfo and opens the first tab. Each frame,
 * Update eases the diagram vertices toward their targets and, every second frame, re-lays the line
 * sprites between them; the remaining public methods are button handlers that play a sound or hand
 * off to the shared popup and purchase singletons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Util;
using Data_Base;
using Network_Web;
using UserInfo = Data_Base.UserInfo;
using Loading = Data_Base.Loading;
using Bank = Data_Base.Bank;
using Database = Data_Base.Database;
using PlayerData = Data_Base.PlayerData;
using SingleTeamData = Data_Base.SingleTeamData;
using SingleLineUpData = Data_Base.SingleLineUpData;
using PennantData = Data_Base.PennantData;

/// <summary>
/// MonoBehaviour attached to the popup object; its serialized arrays and labels are indexed by
/// fixed positions, so the prefab must supply at least as many entries as each method reads.
/// </summary>
public class TeamInfoPopup : MonoBehaviour {
	
	string[] m_GradeName2 = BpTextResourceManager.GetInstance().GetStringArrayWithKey("TeamInfoPopup_text0_1", 13);
    /// <summary>
    /// Local positions of the three diagram corners at full value, copied from m_maxablity in
    /// Init_Diagram and used as the far end of each axis.
    /// </summary>
    private Vector3[] max_ablityPos = new Vector3[3];
    /// <summary>
    /// The [2, 3] arrays hold one row per team and one column per axis; row 0 is computed from
    /// GetMyLeagueTeam's ability and drawn with the m_myline_sprite set, row 1 from
    /// m_SingleTeam[m_nteamIdx] and drawn with m_otherline_sprite.
    /// </summary>
    private Vector3[,] current_ablityPos = new Vector3[2, 3];
    private Vector3[,] target_ablityPos = new Vector3[2, 3];
    private float[,] line_Distance = new float[2, 3];
    private float[,] line_Angle = new float[2, 3];
    private Vector3[,] line_Pos = new Vector3[2, 3];

    // 구단 Logo
    public UILabel[] m_PopupText;
    public UITexture m_Logo;

    /// <summary>
    /// Stays null until Init_Diagram looks the scene objects up; Draw_Diagram tests it to skip
    /// drawing before then.
    /// </summary>
    private Transform[] m_maxablity = null;
    private Transform[] m_minablity = null;
    private Transform[] m_myablity = null;
    private Transform[] m_otherablity = null;
    private UISprite[] m_myline_sprite = null;
    private UISprite[] m_otherline_sprite = null;

    /// <summary>
    /// Frame counter that lets Update re-lay the line sprites only every second frame.
    /// </summary>
    private int delay_time = 0;

    // 1~4군 중에 선택된 팀
    private int m_nteamIdx = 0;

    public GameObject[] m_CardBG;

    // 소유중인 선수(슬롯)

    public UILabel m_HavePlayerCnt;
    /// <summary>
    /// Static copy of m_HavePlayerCnt, assigned in Init_Diagram, so other code can reach the
    /// owned-count label without a reference to this popup.
    /// </summary>
    public static UILabel m_HaveCnt;

    public GameObject m_VIP;

    // 개인리그 레이팅 정보

    string[] m_battleName = new string[] {
		"Battle_1",
		"Battle_1",
		"Battle_1",
		"Battle_1",
		"Battle_2",
		"Battle_2",
		"Battle_2",
		"Battle_3",
		"Battle_3",
		"Battle_3",
		"Battle_4",
		"Battle_4",
		"Battle_4",
	};

    /// <summary>
    /// Each of these 13-entry tables is indexed by a grade from the server: indices 0 to 3 map to
    /// tier 1, 4 to 6 to tier 2, 7 to 9 to tier 3 and 10 to 12 to tier 4, and SetUseInfo reads the
    /// tier from the name's last character.
    /// </summary>
    string[] m_hr_single_Name = new string[] {
		"HomerunS_1",
		"HomerunS_1",
		"HomerunS_1",
		"HomerunS_1",
		"HomerunS_2",
		"HomerunS_2",
		"HomerunS_2",
		"HomerunS_3",
		"HomerunS_3",
		"HomerunS_3",
		"HomerunS_4",
		"HomerunS_4",
		"HomerunS_4",
	};

    string[] m_hr_pvp_Name = new string[] {
		"HomerunB_1",
		"HomerunB_1",
		"HomerunB_1",
		"HomerunB_1",
		"HomerunB_2",
		"HomerunB_2",
		"HomerunB_2",
		"HomerunB_3",
		"HomerunB_3",
		"HomerunB_3",
		"HomerunB_4",
		"HomerunB_4",
		"HomerunB_4",
	};

    string[] m_textColor = new string[] {
        "[cc7700]",
		"[cc7700]",
		"[cc7700]",
		"[cc7700]",
		"[cccccc]",
		"[cccccc]",
		"[cccccc]",
		"[ffbb00]",
		"[ffbb00]",
		"[ffbb00]",
		"[9664C8]",
		"[9664C8]",
		"[9664C8]",
	};

	// 이미지 설명 하기.

	public UILabel[] m_imageLabel;
	public UILabel m_HonorName;

	// 유저정보
	public UILabel[] m_UserInfo;

	// 병영정보
	public UILabel[] m_HonorInfo;

	// 아이콘 [0] = 생활, [1] = 명예
	public UISprite[] m_GradeIcon;

	// 레벨업 보상 [0] = 생활, [1] = 병영
	public GameObject[] m_GradeRewardBG;

	// 탭 변경
	public GameObject[] m_TabPanel;
	public UISprite   [] m_TabSprite;

	// ProgressBar
	public UIProgressBar m_ProgressBar;
	public UIProgressBar m_ProgressHonorBar;

	// 구단주
	public UILabel m_PlayerName;
	public static UILabel m_myPlayerName;

	// 등급[8명, 자동구성, 소유중인 선수, 슬롯, 경기승률] , 레벨
	public UILabel[] m_Grade;
	public UILabel[] m_InfoCount;

	// 시즌수수료[시즌 넘버, 연승, 연패, 잔여금액., 승리한 총 경기 수]
	public UILabel[] m_GameInfo1;

	// 매칭수수료[솔로랭크 승수, 홈런매치 승수, 배틀매치 승수, VIP]
	public UILabel[] m_GameInfo2;

	public UILabel[] m_League;

	public UITexture[] m_LeagueIcon;
	public UITexture[] m_LeagueIconNum;

	//---------------------------------------------------------
	// 세트덱[현재 적용중 ,0번 세트, 1번 세트 ]
	private Data_Base.setDeckInfo[] m_setdeckData;
	public UISprite[] m_pSetDeck;

    //--------------------------------------------------------
    public UILabel m_exp_percent;

    public UISprite m_exp_gage;
    

    public UILabel m_exp_percentHonor;

    public UISprite m_exp_gageHonor;

    public UILabel[] m_purText;
    
	/// <summary>
	/// Fills the two reward boxes, index 0 for the user grade and index 1 for the honor grade, each
	/// with the current title, a preview card for the next grade and an icon named after that next
	/// grade.
	/// </summary>
	void Set_HonorInfo()
	{
		BpTextResourceManager textData = BpTextResourceManager.GetInstance();
		int userGrade = Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel;
		int honorGrade = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel;

		// 배팅금액 정보 [0]
		string betMoney = textData.GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", userGrade);
		string honorName = textData.GetStringIndexWithKey("usergrade_text1", honorGrade);


		//ui프리팹
		GameObject baseObject = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
		GameObject rewardObject = null;
		
		// Both next-grade rewards are fetched up front; they are only drawn when the matching
		// grade is below the cap checked in each block.
		Data_Base.PlayerData.stLEVEL_UP_PRESENT userGradeReward = PlayerData.GetInstance().GetLevelUpPresent(userGrade+1);
		Data_Base.PlayerData.stLEVEL_UP_PRESENT honorGradeReward = PlayerData.GetInstance().GetHonorLevelUpPresent(honorGrade + 1);
		
		RewardCard scRewardCard = null;
		
		// 일반모드 정보.
		{
			// Below grade 19 a non-clickable RewardCard is spawned under the box and the hint
			// texts are shown; at grade 19 or above no card is made and only the max-grade text
			// remains.
			Vector3 boxPos = m_GradeRewardBG[0].transform.localPosition;
			Quaternion boxRot = m_GradeRewardBG[0].transform.rotation;
			
			// 병영정보
			m_UserInfo[0].text = betMoney;

			// Max 값보다 작다면
			if (userGrade < 19)
			{
				// 레벨업 보상 카드
				rewardObject = GameObject.Instantiate(baseObject, boxPos, boxRot);
				// Parenting to the box keeps the card with the popup; DrawRewardCard also receives
				// the box as its parent argument.
				rewardObject.transform.parent = m_GradeRewardBG[0].transform;
				
				// 이건 보상 카드는 선택하기 어렵다.
				rewardObject.GetComponent<BoxCollider>().enabled = false;

				scRewardCard = rewardObject.GetComponent<RewardCard>();
				scRewardCard.DrawRewardCard(
					userGradeReward._type,	// 등급
					userGradeReward._index,	// id
					userGradeReward._count,	// 갯수
					0, 
					m_GradeRewardBG[0],		// 부모 
					null,
					false, false);
				
				//조건문 체크 사용중인 선수, 훈련도 스킵
				if (Util.Utility.GetInstance().DB_Use_CardItemCheck(userGradeReward._index) ||
					Util.Utility.GetInstance().DB_Use_EquipItemCheck(userGradeReward._index))
				{
					// The card's name label is hidden whenever either utility check matches the
					// reward index.
					scRewardCard.m_CardName.gameObject.SetActive(false);
				}

				// 아이템 갯수
				m_UserInfo[1].text = string.Format("{0} {1}", textData.GetStringWithKey("Jp_text135"), textData.GetStringWithKey("Jp_text17"));
				m_UserInfo[2].text = string.Empty;
			}
			else
			{
				m_UserInfo[1].text = string.Empty;
				m_UserInfo[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text3");
			}

			// The icon shows the next grade with two digits, so user grade 4 gives
			// "PlayerGrade_05".
			m_GradeIcon[0].spriteName = string.Format("PlayerGrade_{0:00}", userGrade + 1);
		}


		// 명예도 정보
		{
			Vector3 boxPos = m_GradeRewardBG[1].transform.localPosition;
			Quaternion boxRot = m_GradeRewardBG[1].transform.rotation;

			// 병영의 명예
			m_HonorInfo[0].text = honorName;

			// Max 값보다 작다면
			if (honorGrade < 19)
			{
				// 레벨업 보상 카드
				rewardObject = GameObject.Instantiate(baseObject, boxPos, boxRot);
				rewardObject.transform.parent = m_GradeRewardBG[1].transform;

				// 이건 보상 카드는 선택하기 어렵다.
				rewardObject.GetComponent<BoxCollider>().enabled = false;

				scRewardCard = rewardObject.GetComponent<RewardCard>();
				scRewardCard.DrawRewardCard(
					honorGradeReward._type,	// 등급
					honorGradeReward._index,	// id
					honorGradeReward._count,	// 갯수
					0, 
					m_GradeRewardBG[1],		// 부모 
					null,
					false, false);

				//조건문 체크 사용중인 선수, 훈련도 스킵
				if (Util.Utility.GetInstance().DB_Use_CardItemCheck(honorGradeReward._index) ||
					Util.Utility.GetInstance().DB_Use_EquipItemCheck(honorGradeReward._index))
				{
					scRewardCard.m_CardName.gameObject.SetActive(false);
				}

				// 아이템 갯수
				m_HonorInfo[1].text = string.Format("{0} {1}", textData.GetStringWithKey("Jp_text135"), textData.GetStringWithKey("Jp_text17"));
				m_HonorInfo[2].text = string.Empty;
			}
			else
			{
				m_HonorInfo[1].text = string.Empty;
				m_HonorInfo[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text3");
			}

			m_GradeIcon[1].spriteName = string.Format("HonorGrade_{0:00}", honorGrade + 1);
		}
	}

	#region 일반 함수
	// Use this for initialization
	void Start () 
	{
		// Start only prepares labels and the reward boxes; the diagram, cards and user details
		// stay empty until Init_Diagram is called from outside.
		Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
		
		CB_Util.GetInstance().LabelManegement(this.gameObject, "Popup_TeamInfo_label0", 14);
		
		// KOR : 보유중인 선수
		// ENG : players owned
		Util.Utility.GetInstance().SetLabel(this.gameObject, "HavePlayerCnt111", "EquipPage_label11");

		// BlockerInput [T]
		Indicator.GetInstance().Disabled();

		// The image captions are set only when the array has at least two labels, so a prefab
		// without them is skipped instead of throwing.
		if(m_imageLabel != null && m_imageLabel.Length >= 2)
		{
			m_imageLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text3");
			m_imageLabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text4");
		}

		m_HonorName.text = BpTextResourceManager.GetInstance().GetStringWithKey("honorgrade_text3");

		// 이미지설명 여부 
		if (Director.MenuDirector.GetInstance().m_ImageLabel)
		{
			UILabel label = null;

			// 공격력
			label = ObjectTools.findChild<UILabel>(this.gameObject, "00_ability_diagramLabel_atk", true);
			if (label != null)
			{
				// 타력
				label.text = BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_label31");
				label.gameObject.SetActive(true);
				label = null;
			}

			label = ObjectTools.findChild<UILabel>(this.gameObject, "00_ability_diagramLabel_def", true);
			if(label != null)
			{
				// 수비력
				label.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text0");
				label.gameObject.SetActive(true);
				label = null;
			}

			label = ObjectTools.findChild<UILabel>(this.gameObject, "00_ability_diagramLabel_ball", true);
			if(label != null)
			{
				// 체력
				label.text = BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label1");
				label.gameObject.SetActive(true);
				label = null;
			}
		}

		Set_HonorInfo();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Vertex easing runs every frame, while the line sprites are recomputed and applied on
		// every second frame, when the counter reaches 2 and is reset to 0.
		delay_time += 1;
		

		// 게이지 변하게 하는 부분
		Updata_DiagramData();

		// 그래프 그리기
		if(delay_time > 1)
		{
			delay_time = 0;

			Set_Diagram();

			// 그래프 그리기
			Draw_Diagram();
		}
	}

	/// <summary>
	/// Derives each diagram edge from the current vertex positions: its length, which becomes the
	/// sprite width, its midpoint and its angle.
	/// </summary>
	void Set_Diagram()
	{
		// With three vertices this is 2, the index of both the last vertex and the closing edge.
		int drawLine_cnt = max_ablityPos.Length -1;

		// The inner loop builds edges 0 and 1 (vertex 0 to 1 and 1 to 2); the closing edge from
		// vertex 2 back to 0 is added after the loop, separately for each row.
		for(int i=0; i<line_Distance.GetLength(0); ++i)
		{
			for(int j=0;j<line_Distance.GetLength(1)-1; ++j)
			{
				// 그래프 사이의 거리를 산출한다.
				line_Distance[i, j] = Vector3.Distance(current_ablityPos[i, j], current_ablityPos[i,j+1]) + ((i == 0) ? 4:2);
				// A sprite is placed at the midpoint, so it spans both vertices once its width
				// equals their distance; the extra 4 for row 0 and 2 for row 1 lengthen it
				// slightly past each end.
				line_Pos[i, j] = Vector3.Lerp(current_ablityPos[i, j], current_ablityPos[i,j+1], 0.5f);
				line_Angle[i, j] = Utility.GetInstance().Angle(current_ablityPos[i, j], current_ablityPos[i,j+1]);
			}
		}

		// Closing edge for row 0, with the same +4 padding that the loop uses for that row.
		line_Distance[0, drawLine_cnt] = Vector3.Distance(current_ablityPos[0, drawLine_cnt], current_ablityPos[0,0]) + 4;
		line_Pos[0, drawLine_cnt] = Vector3.Lerp(current_ablityPos[0, drawLine_cnt], current_ablityPos[0,0],0.5f);
		line_Angle[0, drawLine_cnt] = Utility.GetInstance().Angle(current_ablityPos[0, drawLine_cnt], current_ablityPos[0, 0]);
		

		// Closing edge for row 1, with the +2 padding of that row.
		line_Distance[1, drawLine_cnt] = Vector3.Distance(current_ablityPos[1, drawLine_cnt], current_ablityPos[1,0]) + 2;
		line_Pos[1, drawLine_cnt] = Vector3.Lerp(current_ablityPos[1, drawLine_cnt], current_ablityPos[1,0],0.5f);
		line_Angle[1, drawLine_cnt] = Utility.GetInstance().Angle(current_ablityPos[1, drawLine_cnt], current_ablityPos[1, 0]);
	}

	/// <summary>
	/// Applies the edge data from Set_Diagram to the six line sprites; a sprite's position and
	/// rotation are only rewritten when its truncated width changes.
	/// </summary>
	void Draw_Diagram()
	{
		// Before Init_Diagram runs the sprite arrays are null, so drawing is skipped.
		if(m_maxablity == null)
			return;

		// line_Distance.GetLength(1) is 3, one pass per edge, updating the matching sprite of both
		// rows.
		for(int lineIdx=0; lineIdx<line_Distance.GetLength(1); ++lineIdx)
		{
			// 자신의 그래프
			if(m_myline_sprite[lineIdx].width != (int)line_Distance[0, lineIdx])
			{
				// 그래프 넓이를 변경하고
				m_myline_sprite[lineIdx].width = (int)line_Distance[0, lineIdx];

				// 그 위치로 옮기면서
				m_myline_sprite[lineIdx].transform.localPosition = line_Pos[0, lineIdx];

				// 그래프 방향을 변경해준다.
				m_myline_sprite[lineIdx].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, line_Angle[0, lineIdx]));
			}

			// 타인 그래프
			if(m_otherline_sprite[lineIdx].width != (int)line_Distance[1, lineIdx])
			{
				// 그래프 넓이를 변경하고
				m_otherline_sprite[lineIdx].width = (int)line_Distance[1, lineIdx];

				// 그 위치로 옮기면서
				m_otherline_sprite[lineIdx].transform.localPosition = line_Pos[1, lineIdx];

				// 그래프 방향을 변경해준다.
				m_otherline_sprite[lineIdx].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, line_Angle[1, lineIdx]));
			}
		}
	}

	/// <summary>
	/// Moves each vertex a fraction of its remaining distance toward the target, giving an ease-out
	/// that slows as it approaches.
	/// </summary>
	void Updata_DiagramData()
	{
		// At 60 frames per second the factor is 1.5 × 0.0167 ≈ 0.025, so about 2.5 percent of the
		// remaining gap is closed per frame and the target is approached but not reached exactly.
		float speed = 1.5f;

		// 매 프레임 마다 설정할 경우 오차가 발생해버림 꾸준히 움직여주기 위해 설정
		for(int i=0; i<line_Distance.GetLength(0); ++i)
		{
			for(int j=0; j<line_Distance.GetLength(1); ++j)
			{
				current_ablityPos[i, j] = Vector3.Lerp(current_ablityPos[i, j], target_ablityPos[i, j], speed * Time.deltaTime);
			}
		}
	}
	#endregion

	#region Init_Diagram
	/// <summary>
	/// Reads the selected team index, caches the diagram scene objects on first call, resets both
	/// ability shapes to the origin with new targets, draws four player cards and fills the user
	/// panels; calling it again re-animates the diagram from zero.
	/// </summary>
	public void Init_Diagram()
	{
		// KOR : LOBBY > 팀선택 >팀정보 그래프 설정
		// ENG : team selection > team information graph settings
		m_nteamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		
		// 값이 들어있지 않다면
		if(m_maxablity == null)
		{
			// The lookups use fixed scene object names such as "00_min_ablity" and "10_my_ablity";
			// GameObject.Find returns null for a missing name, which would fail on the .transform
			// access.
			m_minablity =	new Transform[3];
			m_maxablity =	new Transform[3];
			m_myablity =	new Transform[3];
			m_otherablity = new Transform[3];
			
			m_myline_sprite = new UISprite[3];
			m_otherline_sprite = new UISprite[3];
		
			// 최대 Max값의 위치
			// 이 값보다 움직이지 못한다.
			for(int i=0; i<m_maxablity.Length; ++i)
			{
				// 최소값의 위치
				// -값
				m_minablity[i] = GameObject.Find(string.Format("0{0}_min_ablity", i)).transform;
				
				// 최대값의 위치
				// +값
				m_maxablity[i] = GameObject.Find(string.Format("0{0}_max_ablity", i)).transform;
				
				// 내 능력 평가
				m_myablity[i] = GameObject.Find(string.Format("1{0}_my_ablity", i)).transform;
				
				// 다른사람 능력 평가
				m_otherablity[i] = GameObject.Find(string.Format("5{0}_other_ablity", i)).transform;
				
				// Only line sprites are cached here; the vertex transforms are positioned below,
				// and the sprites are moved each frame by Draw_Diagram.
				m_otherline_sprite[i] = GameObject.Find(string.Format("6{0}_other_sprite", i)).GetComponent<UISprite>();
				m_myline_sprite[i] = GameObject.Find(string.Format("2{0}_my_sprite", i)).GetComponent<UISprite>();
			}
		}
		
		// 상대값
		float		showvalue =0;
		
		// Per axis, d_DialoagLen is the sum treated as zero and d_ministat the span above it that
		// maps to a full axis.
		float [] d_DialoagLen = new float[3];
		float [] d_ministat = new float[3];
		float [,] d_abilitysum = new float[2, 3];
		
		// 자기자신
		Data_Base.stTEAM_ABILITY _mystart = Data_Base.PlayerData.GetInstance().m_SingleTeam[m_nteamIdx].Get_Ability();
		// 경쟁대상
		Data_Base.stTEAM_ABILITY _competitorstart = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Ability();
		
		
		// Axis 0 sums pow, con and spd, axis 1 sums thro, def and spd, and axis 2 sums cont and
		// sta; spd counts toward both of the first two axes.
		d_abilitysum[0, 0] = _competitorstart.pow + _competitorstart.con + _competitorstart.spd;
		d_abilitysum[1, 0] = _mystart.pow + _mystart.con + _mystart.spd;
		
		d_abilitysum[0, 1] = _competitorstart.thro + _competitorstart.def + _competitorstart.spd;
		d_abilitysum[1, 1] = _mystart.thro + _mystart.def + _mystart.spd;
		
		d_abilitysum[0, 2] = _competitorstart.cont + _competitorstart.sta;
		d_abilitysum[1, 2] = _mystart.cont + _mystart.sta;
		
		// The bounds are per-stat values multiplied by the number of stats on each axis; the "tw"
		// locale lowers only the zero point.
		int maxStat = 60;
		int addStat = 85;
		if (Game_Setting.Get_Local().Equals("tw"))
		{
			maxStat = 35;
			addStat = 85;
		}
		
		// With the default 60 the zero points are 180, 180 and 120; with "tw" they are 105, 105
		// and 70.
		d_DialoagLen[0] = maxStat * 3;
		d_DialoagLen[1] = maxStat * 3;
		d_DialoagLen[2] = maxStat * 2;
		
		// After this subtraction each sum is measured from the axis zero point and is negative
		// when the team falls below it.
		d_abilitysum[0, 0] -= d_DialoagLen[0];
		d_abilitysum[0, 1] -= d_DialoagLen[1];
		d_abilitysum[0, 2] -= d_DialoagLen[2];
		
		d_abilitysum[1, 0] -= d_DialoagLen[0];
		d_abilitysum[1, 1] -= d_DialoagLen[1];
		d_abilitysum[1, 2] -= d_DialoagLen[2];
		
		// Default spans are 85 × 3 − 180 = 75, 75 and 85 × 2 − 120 = 50; with "tw" they become
		// 150, 150 and 100.
		d_ministat[0] = addStat * 3 - d_DialoagLen[0];
		d_ministat[1] = addStat * 3 - d_DialoagLen[1];
		d_ministat[2] = addStat * 2 - d_DialoagLen[2];
		
		// Worked case with default values: a pow+con+spd sum of 240 becomes 60 after the offset,
		// 60 / 75 = 0.8, so that vertex aims 80 percent of the way to the max corner.
		for(int i=0; i<d_abilitysum.GetLength(0); ++i)
		{
			for(int j=0; j<d_abilitysum.GetLength(1); ++j)
			{
				if(i == 0)
				{
					// The max corners are read once, on the row 0 pass, and reused for row 1.
					max_ablityPos[j] = m_maxablity[j].localPosition;
				}
			
				// Both shapes restart at the origin, and the Update easing grows them toward their
				// targets.
				current_ablityPos[i, j] = Vector3.zero;
				showvalue = d_abilitysum[i, j] / d_ministat[j];
				// Vector3.Lerp clamps t to 0..1, so sums below the zero point stay at the origin
				// and sums above zero point plus span stop at the max corner.
				target_ablityPos[i, j] = Vector3.Lerp(Vector3.zero, max_ablityPos[j], showvalue);
				
				if(i == 0)
				{
					// Row 0 places the m_myablity markers and row 1 the m_otherablity markers,
					// both at the origin.
					m_myablity[j].localPosition = current_ablityPos[i, j];
				}
				else
				{
					m_otherablity[j].localPosition = current_ablityPos[i, j];
				}
			}	
		}
		
		/////////////////////
		
		
		// 팀이름 KR
		m_PopupText[0].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SAMSUNG", m_nteamIdx);

		// 팀이름 ENG
		m_PopupText[1].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SAMSUNG_ENG", m_nteamIdx);

		// 팀소개 설명
		m_PopupText[2].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_DESC_SAMSUNG", m_nteamIdx);


		////////////////
		GameObject[] cardList = new GameObject[4];

		// 타자는 2명만.
		List<BatterInfo> BI = new List<BatterInfo>();
		// Both lists are filled from the selected league team, and teamPower and teamGradeExp
		// accumulate rating and g_level along the way.
		List<PitcherInfo> PI = new List<PitcherInfo>();

		float teamPower = 0;
		int teamGradeExp = 0;

		{
			for (int i = 0; i < PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblBI.Length; i++)
			{
				teamPower += PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblBI[i].rating;
				teamGradeExp += Utility.G_GetInt(PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblBI[i].g_level);
				BI.Add(PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblBI[i]);

				// HAEDAI and RAID grades are temporarily set to 13 and 14 so the grade-descending
				// sort places them there, and the loops after the sort set them back.
				if (BI[i].grade == (int)Database.PLAYER_GRADE.HAEDAI)
				{
					BI[i].grade = 13;
				}
				else if (BI[i].grade == (int)Database.PLAYER_GRADE.RAID)
				{
					BI[i].grade = 14;
				}
			}

			// Same accumulation and grade remapping for pitchers.
			for (int i = 0; i < PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblPI.Length; i++)
			{
				teamPower += PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblPI[i].rating;
				teamGradeExp += Utility.G_GetInt(PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblPI[i].g_level);
				PI.Add(PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblPI[i]);

				if (PI[i].grade == (int)Database.PLAYER_GRADE.HAEDAI)
				{
					PI[i].grade = 13;
				}
				else if (PI[i].grade == (int)Database.PLAYER_GRADE.RAID)
				{
					PI[i].grade = 14;
				}
			}
		}

		// Rating 순으로 정렬
		BI.Sort(BI_sort);
		// After sorting, index 0 and 1 of each list are the two entries drawn as cards, so the
		// team needs at least two batters and two pitchers.
		PI.Sort(PI_sort);

		// 정렬 끝났으면 다시 돌려준다.
		for (int i = 0; i < PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblBI.Length; i++)
		{
			// Values 13 and 14 are turned back into the enum grades by value, whatever position
			// the sort gave each entry.
			if (BI[i].grade == 13)
			{
				BI[i].grade = (int)Database.PLAYER_GRADE.HAEDAI;
			}
			else if (BI[i].grade == 14)
			{
				BI[i].grade = (int)Database.PLAYER_GRADE.RAID;
			}
		}

		for (int i = 0; i < PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx].m_tblPI.Length; i++)
		{
			if (PI[i].grade == 13)
			{
				PI[i].grade = (int)Database.PLAYER_GRADE.HAEDAI;
			}
			else if (PI[i].grade == 14)
			{
				PI[i].grade = (int)Database.PLAYER_GRADE.RAID;
			}
		}

		// 단장 선수 카드 그리는 부분
		#region 카드그리기
		cardList[0] = DrawPlayerCard.GetInstance().DrawBatterCard(BI[0], m_CardBG[0].transform, null, 0, true, false, -1, false, true);
		// Slots 0 and 1 of m_CardBG get the top two batters and slots 2 and 3 the top two
		// pitchers.
		cardList[1] = DrawPlayerCard.GetInstance().DrawBatterCard(BI[1], m_CardBG[1].transform, null, 0, true, false, -1, false, true);
		cardList[2] = DrawPlayerCard.GetInstance().DrawPitcherCard(PI[0], m_CardBG[2].transform, null, 0, true, false, -1, false, true);
		cardList[3] = DrawPlayerCard.GetInstance().DrawPitcherCard(PI[1], m_CardBG[3].transform, null, 0, true, false, -1, false, true);
		#endregion

		// 소유중인 슬롯
		TeamInfoPopup.m_HaveCnt = m_HavePlayerCnt;
		// Shows owned player count over slot count, for example "45/60".
		m_HaveCnt.text = string.Format("{0}/{1}", PlayerData.GetInstance().m_stHavePlayer.count, UserInfo.GetInstance().m_stUserInfo.nSlot);

		//////////////////////////////////////////
		// 구단 정보 수정

		// 전체 팀파워
		teamPower = teamPower + (teamGradeExp * 0.1f);
		m_PopupText[3].text = m_PopupText[0].text;
		// The second team line repeats the team name, and the rating label is filled from
		// DB_Update_LineUp_TotalRating.
		m_PopupText[4].text = string.Format("{0}", Database.GetInstance().DB_Update_LineUp_TotalRating(PlayerData.GetInstance().m_LeagueTeam[m_nteamIdx]));
		///////////////////////////////////////////
		SetUseInfo();
		// 기본 탭 변경
		TabChange(0);
	}

	/// <summary>
	/// Orders batters by grade descending, then rating descending, then Index descending. When the
	/// grades differ and st1 is lower, the method returns 1.
	/// </summary>
	int BI_sort(BatterInfo st1, BatterInfo st2)
	{
		// 등급
		if (st1.grade > st2.grade)
		{
			// A greater grade sorts first, then a greater rating, then a greater Index.
			return -1;
		}

		// 등급 같으면 Rating
		else if (st1.grade == st2.grade)
		{
			if (st1.rating > st2.rating)
			{
				return -1;
			}

			else if (st1.rating < st2.rating)
			{
				return 1;
			}

			else
			{
				// 소유중인 선수정보 index
				if (st1.Index > st2.Index)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}
		}

		return 1;
	}

	/// <summary>
	/// Same ordering as BI_sort, applied to pitchers.
	/// </summary>
	int PI_sort(PitcherInfo st1, PitcherInfo st2)
	{
		// 등급
		if (st1.grade > st2.grade)
		{
			return -1;
		}

		// 등급 같으면 Rating
		else if (st1.grade == st2.grade)
		{
			if (st1.rating > st2.rating)
			{
				return -1;
			}

			else if (st1.rating < st2.rating)
			{
				return 1;
			}

			else
			{
				// 소유중인 선수정보 index
				if (st1.Index > st2.Index)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}
		}

		return 1;
	}

	// 탭 버튼 누르면
	public void TabButton(GameObject _Button)
	{
		// The tab is chosen by parsing the button's GameObject name, so tab buttons have to be
		// named "0" or "1".
		TabChange(int.Parse(_Button.name));

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
	}

	// 탭 바꾸기
	public void TabChange(int index)
	{
		// Both panels and tab sprites are reset first so exactly one tab is active afterward;
		// index must be 0 or 1.
		m_TabPanel[0].SetActive(false);
		m_TabPanel[1].SetActive(false);

		m_TabSprite[0].spriteName = string.Format("common_tab_btn_1");
		m_TabSprite[1].spriteName = string.Format("common_tab_btn_1");
		
		m_TabPanel[index].SetActive(true);
		m_TabSprite[index].spriteName = string.Format("common_tab_btn_2");
	}

	#endregion

	/// <summary>
	/// Returns num plus the remainder of num divided by 0.1 to the power a; for a positive num and
	/// a of 1 the added amount is under 0.1, so 50.0 stays near 50.
	/// </summary>
	public double roun(double num, int a)
	{
		return num + (num % System.Math.Pow(0.1, a));
	}


	// 사용자 정보 갱신
	void SetUseInfo()
	{
		// Fills the logo, nickname, both experience gauges, grade titles, VIP grade, set decks,
		// season and match info and the three league icons from the user, network and pennant
		// singletons.
		m_Logo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(m_nteamIdx, true));

		// 구단주
		m_myPlayerName = m_PlayerName;
		m_PlayerName.text = UserInfo.GetInstance().m_stUserInfo.strNickName;

		// Exp 비율
		int Level = UserInfo.GetInstance().m_stUserInfo.nLevel;
		int myExp = UserInfo.GetInstance().m_stUserInfo.nExp;
		int expMAX = UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
		int needExp = UserInfo.GetInstance().m_stUserInfo.nNextExp;

		// Experience span of the current level; at max level it is 0, so the experience earned
		// past the level start is used as the span instead.
		int changeNeedExp = needExp - expMAX;

		// 만렙일 경우
		if (changeNeedExp == 0)
		{
			changeNeedExp = myExp - expMAX;
		}

		// Experience above the level start, times 100, so dividing by the span gives a percent.
		float FinalExpNum = (myExp - (float)expMAX) * 100;

		float NowPercent = 0;

		float nFinalNum2;

		// When experience equals the next threshold, the gauge shows 0% and NowPercent keeps 0, so
		// the progress bar below also shows 0.
		if ((myExp - needExp) == 0)
		{
			m_purText[0].text = string.Format("0%");
			nFinalNum2 = (float)roun((176 * 0) * 0.01, 1);
			m_exp_gage.width = (int)nFinalNum2;
		}
		else
		{
			// Worked case: level start 1000, next 2000, current 1500 gives a span of 1000, 50000 /
			// 1000 = 50 percent.
			NowPercent = (float)roun(FinalExpNum / changeNeedExp, 1);
			// The gauge width is 176 times the percent over 100, so 50 percent gives about 88 and
			// 100 percent gives 176.
			nFinalNum2 = (float)roun((176 * NowPercent) * 0.01, 1);
			// The label is derived back from the width, (int)(88 × 100 / 176) = 50, so it agrees
			// with the truncated gauge.
			m_purText[0].text = string.Format("{0}%", (int)(nFinalNum2 * 100 / 176));
			m_exp_gage.width = (int)nFinalNum2;
		}

		// 명예등급 Exp 비율
		int HonorLevel = UserInfo.GetInstance().m_stUserInfo.nHonorLevel;
		int HonormyExp = UserInfo.GetInstance().m_stUserInfo.nHonorExp;
		int HonorexpMAX = UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;
		int HonorneedExp = UserInfo.GetInstance().m_stUserInfo.nHonorNextExp;

		// Honor experience uses the same span, max-level fallback and width arithmetic as the user
		// experience above.
		int changeNeedHonorExp = HonorneedExp - HonorexpMAX;

		// 만렙일 경우
		if (changeNeedHonorExp == 0)
		{
			changeNeedHonorExp = HonormyExp - HonorexpMAX;
		}

		float HonorFinalExpNum = (HonormyExp - (float)HonorexpMAX) * 100;

		float HonorNowPercent = 0;

		float HonorFinalNum2;

		if ((HonormyExp - HonorneedExp) == 0)
		{
			m_purText[1].text = string.Format("0%");
			HonorFinalNum2 = (float)roun((176 * 0) * 0.01, 1);
			m_exp_gageHonor.width = (int)HonorFinalNum2;
		}
		else
		{
			HonorNowPercent = (float)roun(HonorFinalExpNum / changeNeedHonorExp, 1);
			HonorFinalNum2 = (float)roun((176 * HonorNowPercent) * 0.01, 1);
			m_purText[1].text = string.Format("{0}%", (int)(HonorFinalNum2 * 100 / 176));
			m_exp_gageHonor.width = (int)HonorFinalNum2;
		}

		// 배팅금액 정보 [0]
		string betMoney = BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", Level);
		string honorName = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1", HonorLevel);

		// 생팔의 병영 Title
		m_exp_percent.text = string.Format("{0}", betMoney);

		// 명예의 병영 Title
		m_exp_percentHonor.text = string.Format("{0}", honorName);

		// 생활의 병영 Exp Bar
		m_ProgressBar.value = NowPercent * 0.01f;

		// 명예의 병영 Exp Bar
		m_ProgressHonorBar.value = HonorNowPercent * 0.01f;

		// A VIP grade of −1 shows "-" instead of a grade.
		if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade != -1)
		{
			m_InfoCount[2].text = string.Format("{0}{1}", Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade, BpTextResourceManager.GetInstance().GetStringWithKey("mode_reward_text5"));
		}
		else
		{
			m_InfoCount[2].text = string.Format("-");
		}

		// The set-deck data comes from the user's team index, and entries 0 and 1 fill the two
		// set-deck boxes, so the array needs at least two entries.
		m_setdeckData = Data_Base.PlayerData.GetInstance().m_LeagueTeam[UserInfo.GetInstance().m_stUserInfo.nTeamIdx].Get_SetDeck();
		Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_pSetDeck[0], m_setdeckData[0].idx, m_setdeckData[0].team[0], m_setdeckData[0].year, 0);
		Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_pSetDeck[1], m_setdeckData[1].idx, m_setdeckData[1].team[0], m_setdeckData[1].year, 1);

		///////////////////////////////////////////
		// 시즌 수수료
		if (Data_Base.PennantData.GetInstance().m_stSchedule.myYear > 0)
		{
			// A season year of zero or below is shown as 0.
			m_GameInfo1[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text2", Data_Base.PennantData.GetInstance().m_stSchedule.myYear);
		}
		else
		{
			m_GameInfo1[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text2", 0);
		}
		m_GameInfo1[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text4");
		m_GameInfo1[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text5");

		m_GameInfo1[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text6");
		m_GameInfo1[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text7");

		// 매칭 수수료
		m_GameInfo2[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text8", Data_Base.UserInfo.GetInstance().m_stUserInfo.nSingleWin);

		// 서버에서 가져온 값
		if (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_score >= 0)
		{
			// Each score from the server is shown as 0 when negative.
			m_GameInfo2[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text9", Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_score);
		}
		else
		{
			m_GameInfo2[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text9", 0);
		}

		// 서버에서 가져온 값
		if (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_score >= 0)
		{
			m_GameInfo2[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text11", Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_score);
		}
		else
		{
			m_GameInfo2[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text11", 0);
		}

		// 서버에서 가져온 값
		if (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_score >= 0)
		{
			m_GameInfo2[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text11", Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_score);
		}
		else
		{
			m_GameInfo2[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text11", 0);
		}

		if (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.chall_star >= 0)
		{
			m_GameInfo2[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text12", Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.chall_star);
		}
		else
		{
			m_GameInfo2[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text12", 0);
		}

		// League results show wins, draws and losses; homerun results show wins and losses.
		int nLeageWin1	= Network_Web.Net_Data.GetInstance().stPvPGameInfo.nLeague_Win;
		int nLeagueDraw	= Network_Web.Net_Data.GetInstance().stPvPGameInfo.nLeague_Draw;
		int nLeageLose1	= Network_Web.Net_Data.GetInstance().stPvPGameInfo.nLeague_Lose;
		int nHomeWin	= Network_Web.Net_Data.GetInstance().stPvPGameInfo.nHomerun_Win;
		int nHomeLose	= Network_Web.Net_Data.GetInstance().stPvPGameInfo.nHomerun_Lose;

		m_League[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text36", nLeageWin1, nLeagueDraw, nLeageLose1);
		m_League[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text37", nHomeWin, nHomeLose);

		///////////////////////////////////////////
		// 아이콘 갱신하기
		string iconName;
		char type;

		// The grade values index the 13-entry name tables directly, so they have to lie between 0
		// and 12.
		m_LeagueIcon[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_hr_single_Name[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade]));
		m_LeagueIcon[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_hr_pvp_Name[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_grade]));
		m_LeagueIcon[2].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_battleName[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade]));

		// The last character of the icon name ('1' to '4') is the tier, and the number badge is 1
		// + (grade − 1) % 3; grade 5 gives "HomerunS_2" and "c_image/ui_s_2", and grade 0 gives 1
		// + (−1) = 0 because C# remainder keeps the dividend's sign.
		iconName = m_hr_single_Name[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade];
		type = iconName[iconName.Length - 1];

		switch (type)
		{
			case '1':
				m_LeagueIconNum[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade - 1) % 3)));
				break;
			case '2':
				m_LeagueIconNum[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_s_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade - 1) % 3)));
				break;
			case '3':
				m_LeagueIconNum[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_g_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade - 1) % 3)));
				break;
			case '4':
				m_LeagueIconNum[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_w_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade - 1) % 3)));
				break;
		}

		// For the homerun PvP grade every tier loads a "ui_b_" badge with the same 1 + (grade − 1)
		// % 3 number.
		iconName = m_hr_pvp_Name[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_grade];
		type = iconName[iconName.Length - 1];

		switch (type)
		{
			case '1':
				m_LeagueIconNum[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_grade - 1) % 3)));
				break;
			case '2':
				m_LeagueIconNum[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_grade - 1) % 3)));
				break;
			case '3':
				m_LeagueIconNum[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_grade - 1) % 3)));
				break;
			case '4':
				m_LeagueIconNum[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_grade - 1) % 3)));
				break;
		}

		// The battle grade also loads a "ui_b_" badge for every tier.
		iconName = m_battleName[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade];
		type = iconName[iconName.Length - 1];

		switch (type)
		{
			case '1':
				m_LeagueIconNum[2].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3)));
				break;
			case '2':
				m_LeagueIconNum[2].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3)));
				break;
			case '3':
				m_LeagueIconNum[2].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3)));
				break;
			case '4':
				m_LeagueIconNum[2].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", (1 + (Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3)));
				break;
		}
	}

	// 사용자 정보 바꾸는 etc
	// 병영 버튼 누르면 팝업창
	public void SetGrade()
	{
		// Exp 비율
		int Level = UserInfo.GetInstance().m_stUserInfo.nLevel;

		// 배팅금액 정보 [0]
		string betMoney = BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", Level);

		//  병영 타이틀
		m_Grade[0].text = string.Format("{0} ({1})", betMoney, m_Grade[1].text);

		// 명예등급
		int honorLevel = UserInfo.GetInstance().m_stUserInfo.nHonorLevel;

		// Both titles append the current text of m_Grade[1] and m_Grade[3] in parentheses, for
		// example "Title (Lv 5)", so those labels have to be filled before this runs.
		string hnorName = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1", honorLevel);

		// 병영의 명예 타이틀
		m_Grade[2].text = string.Format("{0} ({1})", hnorName, m_Grade[3].text);
	}

	public void NickNameChangeBtn()
	{
		// Each purchase button sets the buy type on the shared helper first and then opens the
		// matching box.
		OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.nickNameChange;
		OutsidItemBuy_Util.GetInstance().Set_NickNameChangeBox();
	}

	public void CallBackSetDeck()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		// Passes the set-deck array loaded in SetUseInfo, so that has to have run first.
		Util.PopupBox.GetInstance().SetSetDeckPopupBox(m_setdeckData);
	}

	public void SlotBuy()
	{
		OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.pSlot;
		OutsidItemBuy_Util.GetInstance().Set_pSlotBuyBox();
	}

	public void TeamChangeBtn()
	{
		OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.TeamChange;
		OutsidItemBuy_Util.GetInstance().Set_TeamChangeBox();
	}

	// Close 버튼
	public void CloseButton()
	{
		// The popup's GameObject name is parsed as its popup id, so the object has to be named
		// with an integer.
		PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
	}


	// 레벨에 따른 보상
	// 생활 레벨업 보상
	public void GradeRewardPopup()
	{

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

		// true opens the user-grade reward box and false, in HonorRewardPopup, the honor-grade
		// box.
		PopupBox.GetInstance().SetUserGradeRewardBox(true);

	}

	// 병영 레벨업 보상
	public void HonorRewardPopup()
	{

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

		PopupBox.GetInstance().SetUserGradeRewardBox(false);
	}
}
