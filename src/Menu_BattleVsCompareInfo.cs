//
//@file				Menu_BattleVsCompareInfo.cs
//@brief 			인게임 준비 관련
//@date				2013_08_20
//@version			1.0	
//
using UnityEngine;
/// <summary>
/// Fills a two-sided comparison screen, with index 0 for the player's league team and 1 for the
/// rival. Each side shows a name, logo, skill, set deck and six ability values. A three-axis
/// diagram per team eases its vertices toward their targets every frame, while the connecting line
/// sprites are rebuilt every second frame.
/// </summary>
public class Menu_BattleVsCompareInfo : MonoBehaviour {
	/// <summary>
	/// Two panel roots, player first and rival second. Every label, logo and set deck sprite below
	/// is found as a named child of one of them.
	/// </summary>
	public GameObject[] m_vs_object;
	
	/// <summary>
	/// Refilled by Init_GameInfo on every Show call.
	/// </summary>
	Data_Base.TeamInfo[] m_team = new Data_Base.TeamInfo[2];
	
	/// <summary>
	/// Diagram anchor transforms, three of each kind, found once by scene-wide name lookup in
	/// Init_BattleVsCompareInfo. The min and max anchors mark where each axis starts and ends.
	/// </summary>
	private Transform[] m_maxablity;
	private Transform[] m_minablity;
	private Transform[] m_myablity;
	private Transform[] m_otherablity;
	private UISprite[] m_myline_sprite;
	private UISprite[] m_otherline_sprite;
	
	/// <summary>
	/// Local positions of the min and max anchors, copied in Init_Diagram and shared by both teams.
	/// </summary>
	private Vector3[] max_ablityPos = new Vector3[3];
	private Vector3[] min_ablityPos = new Vector3[3];
	/// <summary>
	/// In each [team, axis] array the first index is 0 for the player and 1 for the rival. current
	/// holds the animated vertex and target is the point it eases toward.
	/// </summary>
	private Vector3[,] current_ablityPos = new Vector3[2,3];
	private Vector3[,] target_ablityPos = new Vector3[2,3];
	/// <summary>
	/// Line data per team and edge: edge x joins vertex x to x+1, and edge 2 closes the triangle
	/// back to vertex 0.
	/// </summary>
	private float[,] line_Distance = new float[2,3];
	private float[,] line_Angle = new float[2,3];
	private Vector3[,] line_Pos = new Vector3[2,3];
	
	/// <summary>
	/// Frame counter that throttles line rebuilding in Update.
	/// </summary>
	private int delay_time;
	
	
	private UITexture[] m_info_teamlogo =new UITexture[2];
	private UILabel[] m_info_name;
	private UILabel[] m_info_teamvalue = new UILabel[2];
	private UISprite[] m_info_skill = new UISprite[2];
	private UILabel[] m_info_skillname = new UILabel[2];
	private UISprite[] setdeck = new UISprite[4];
	/// <summary>
	/// Only columns 0 to 5 are looked up and written, in the order pow, con, def, spd, sta, cont.
	/// </summary>
	private UILabel[,] m_info_value = new UILabel[2,8];
	
	/// <summary>
	/// Disables the indicator and activates this object, so Update starts running, then reloads all
	/// content.
	/// </summary>
	public void Show_BattleVsCompareInfo()
	{
		Indicator.GetInstance().Disabled();
		
		this.gameObject.SetActive(true);
		Init_BattleVsCompareInfo();
	}
	public void Hide_BattleVsCompareInfo()
	{
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// The child lookups run once, guarded by the null checks, and later calls reuse them. The
	/// diagram then restarts from the origin on every call.
	/// </summary>
	public void Init_BattleVsCompareInfo()
	{
		//정보들 다불러서  적용.
		
		if(m_info_name == null)
		{
			m_info_name		= new UILabel[2];
			
			m_info_name[0] = ObjectTools.findChild<UILabel> (m_vs_object[0], "team_name");
			m_info_name[1] = ObjectTools.findChild<UILabel> (m_vs_object[1], "team_name");
			
			m_info_teamlogo[0] = ObjectTools.findChild<UITexture> (m_vs_object[0], "team_logo");
			m_info_teamlogo[1] = ObjectTools.findChild<UITexture> (m_vs_object[1], "team_logo");
			
			m_info_teamvalue[0] = ObjectTools.findChild<UILabel> (m_vs_object[0], "team_point_value");
			m_info_teamvalue[1] = ObjectTools.findChild<UILabel> (m_vs_object[1], "team_point_value");
			
			m_info_skill[0] = ObjectTools.findChild<UISprite> (m_vs_object[0], "team_skill_img");
			m_info_skill[1] = ObjectTools.findChild<UISprite> (m_vs_object[1], "team_skill_img");
			
			m_info_skillname[0] = ObjectTools.findChild<UILabel> (m_vs_object[0], "team_skill_label");
			m_info_skillname[1] = ObjectTools.findChild<UILabel> (m_vs_object[1], "team_skill_label");
			
			for(int i =0; i<2; i++)
			{
				// Sprites 0 and 1 hold the player's children setdeck_1 and setdeck_2; sprites 2
				// and 3 hold the rival's.
				setdeck[i] = ObjectTools.findChild<UISprite>(m_vs_object[0],string.Format( "setdeck_{0}", i+1));
				setdeck[i+2] = ObjectTools.findChild<UISprite>(m_vs_object[1],string.Format( "setdeck_{0}", i+1));
			}
				
			for(int i =0; i<6; i++)
			{
				m_info_value[0,i] = ObjectTools.findChild<UILabel> (m_vs_object[0], string.Format( "{0}_value",i+1));
				m_info_value[1,i] = ObjectTools.findChild<UILabel> (m_vs_object[1], string.Format( "{0}_value",i+1));
			}
		}
		if(m_maxablity == null)
		{
			m_minablity = new Transform[3];
			m_maxablity = new Transform[3];
			m_myablity = new Transform[3];
			m_otherablity = new Transform[3];
			m_myline_sprite = new UISprite[3];
			m_otherline_sprite = new UISprite[3];
			for (int i=0; i<m_maxablity.Length; i++)
			{
				// With i = 1 the names are 01_min_ablity, 01_max_ablity, 11_my_ablity,
				// 51_other_ablity, 61_other_sprite and 21_my_sprite. GameObject.Find returns null
				// for a missing or inactive object, and .transform or GetComponent would then
				// throw.
				m_minablity[i] = GameObject.Find(string.Format("0{0}_min_ablity",i)).transform;
				m_maxablity[i] = GameObject.Find(string.Format("0{0}_max_ablity",i)).transform;
				m_myablity[i] = GameObject.Find(string.Format("1{0}_my_ablity",i)).transform;
				m_otherablity[i] = GameObject.Find(string.Format("5{0}_other_ablity",i)).transform;
				m_otherline_sprite[i] = GameObject.Find(string.Format("6{0}_other_sprite",i)).GetComponent<UISprite>();
				m_myline_sprite[i] = GameObject.Find(string.Format("2{0}_my_sprite",i)).GetComponent<UISprite>();
			}
		}
		// The order matters: targets and anchors first, then line geometry from the reset
		// positions, then sprites, because Draw_Diagram only reads the line arrays that
		// Set_Diagram fills. The text panels come last.
		Init_Diagram();
		Set_Diagram();
		Draw_Diagram();
		Init_GameInfo();
	}
	
	void OnEnable()
	{
		
	}
	/// <summary>
	/// Vertices ease every frame, but lines are rebuilt only when the counter passes 1. It reads 1
	/// on one frame and 2 on the next, where it resets, so lines update every second frame. Before
	/// the first Init the arrays are all zero and Draw_Diagram returns early.
	/// </summary>
	void Update()
	{
		//어빌리티 업데이트
		delay_time++;
		Updata_DiagramData();
		if(delay_time >1)
		{
			delay_time = 0;
			Set_Diagram();
			Draw_Diagram();
		}
	}
	//게임정보 초기화
	private void Init_GameInfo()
	{
		// Both teams are read from the shared player data. Init_TeamInfo and Init_Setdeck then use
		// them without a null check.
		m_team[0] = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam();
		m_team[1] = Data_Base.PlayerData.GetInstance().m_RivalTeam;
		
		m_info_name[0].text = string.Format("{0}", Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName);
		m_info_name[1].text = string.Format("{0}", Network_Web.Net_Data.GetInstance().m_strSend_OtherNick);
		// A skill index of -1 or less means no skill, so the icon is hidden and a text label is
		// shown instead. Otherwise the icon number is zero-padded to two digits, so icon 7 selects
		// sprite battle_skill_icon_07, and the label is hidden.
		if(Network_Web.Net_Data.GetInstance().m_NetCB_nMySkill > -1)
		{
			ST_SKILLEFFECT myskill = CB_DataBase.GetInstance().array_useskilleffect[Network_Web.Net_Data.GetInstance().m_NetCB_nMySkill];
			m_info_skill[0].alpha = 1.0f;
			m_info_skill[0].spriteName = string.Format("battle_skill_icon_{0:00}",myskill.icon);
			m_info_skillname[0].alpha = 0.0f;
		}
		else
		{
			m_info_skill[0].alpha = 0.0f;
			m_info_skillname[0].alpha = 1.0f;
			m_info_skillname[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0");
		}
		
	
		if(Network_Web.Net_Data.GetInstance().m_NetCB_nOtherSkill > -1)
		{
			ST_SKILLEFFECT otherskill = CB_DataBase.GetInstance().array_useskilleffect[Network_Web.Net_Data.GetInstance().m_NetCB_nOtherSkill];
			m_info_skill[1].alpha = 1.0f;
			m_info_skill[1].spriteName = string.Format("battle_skill_icon_{0:00}",otherskill.icon);
			m_info_skillname[1].alpha = 0.0f;
		}
		else
		{
			m_info_skill[1].alpha = 0.0f;
			m_info_skillname[1].alpha = 1.0f;
			m_info_skillname[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0");
		}
		
		
		Init_TeamInfo(0,m_team[0]);
		Init_TeamInfo(1,m_team[1]);
	}
	
	/// <summary>
	/// _type selects the column in every per-team array: 0 for the player, 1 for the rival.
	/// </summary>
	private void  Init_TeamInfo(int _type, Data_Base.TeamInfo pTeam)
	{
		Data_Base.stTEAM_ABILITY ability = pTeam.Get_Ability();
		int total = Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(pTeam);
		
		// For the "kr" locale the logo path is built directly, so logo 3 gives
		// c_teamlogo/ui_team_logo_03. Other locales ask the team data for the path.
		if(Game_Setting.Get_Local().Equals("kr"))
		{
			m_info_teamlogo[_type].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_team_logo_{0:00}",pTeam.teamLogo));
		}
		else
		{
			m_info_teamlogo[_type].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(pTeam.teamLogo, true));
		}
		
		// The ".#" format prints at most one decimal digit and no leading zero, so 0.5 shows as
		// ".5" and a value of 0 prints as an empty string.
		m_info_teamvalue[_type].text = string.Format("{0:.#}",total);
		
		m_info_value[_type,0].text = string.Format("{0:.#}",ability.pow);
		m_info_value[_type,1].text =	 string.Format("{0:.#}",ability.con);
		m_info_value[_type,2].text =	 string.Format("{0:.#}",ability.def);
		m_info_value[_type,3].text =	 string.Format("{0:.#}",ability.spd);
		m_info_value[_type,4].text =	 string.Format("{0:.#}",ability.sta);
		m_info_value[_type,5].text =	 string.Format("{0:.#}",ability.cont);
		Init_Setdeck(_type, pTeam);
	}
	/// <summary>
	/// Check_SetDeck runs before slots 0 and 1 of m_setDeck are read. The team's pair of sprites
	/// starts at _type*2, and the final argument passes the slot number.
	/// </summary>
	private void Init_Setdeck(int _type, Data_Base.TeamInfo _teaminfo)
	{
		_teaminfo.Check_SetDeck();
		Data_Base.PlayerData.GetInstance().CreateSetDeckBox(setdeck[0+(_type*2)],_teaminfo.m_setDeck[0].idx,_teaminfo.m_setDeck[0].team[0],_teaminfo.m_setDeck[0].year,0);
		Data_Base.PlayerData.GetInstance().CreateSetDeckBox(setdeck[1+(_type*2)],_teaminfo.m_setDeck[1].idx,_teaminfo.m_setDeck[1].team[0],_teaminfo.m_setDeck[1].year,1);
		
	}
	//뉴다이어그램
	private void Init_Diagram()
	{
		float x = 0;
		float[] max = new float[3];
		float[] min = new float[3];
		float[,] cylinder = new float[2,3];
		if(Data_Base.PlayerData.GetInstance().m_RivalTeam != null && Data_Base.PlayerData.GetInstance().GetMyLeagueTeam()!=null)
		{
			Data_Base.stTEAM_ABILITY ability_other = Data_Base.PlayerData.GetInstance().m_RivalTeam.Get_Ability();
			Data_Base.stTEAM_ABILITY ability_my = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Ability();
			// 타격
			cylinder[0,0] = ability_my.pow+ability_my.con+ability_my.spd;
			cylinder[1,0] = ability_other.pow+ability_other.con+ability_other.spd;
			// 투구
			cylinder[0,1] = ability_my.thro+ability_my.def+ability_my.spd;
			cylinder[1,1] = ability_other.thro+ability_other.def+ability_other.spd;
			// 기타
			cylinder[0,2] = ability_my.cont+ability_my.sta;
			cylinder[1,2] = ability_other.cont+ability_other.sta;
			
			// Example for the first group: a sum of 225 minus the floor 3*60 = 180 gives 45. The
			// span is 255 - 180 = 75, so x = 0.6 and the target sits 60% of the way from the min
			// anchor to the max anchor.
			int _minvalue = 60;
			int _maxvalue = 85;
			min[0] = _minvalue* 3;
			min[1] = _minvalue* 3;
			min[2] = _minvalue* 2;
			cylinder[0,0] = cylinder[0,0]-min[0];
			cylinder[0,1] = cylinder[0,1]-min[1];
			cylinder[0,2] = cylinder[0,2]-min[2];
			cylinder[1,0] = cylinder[1,0]-min[0];
			cylinder[1,1] = cylinder[1,1]-min[1];
			cylinder[1,2] = cylinder[1,2]-min[2];
			// The spans are 75, 75 and 50. Vector3.Lerp clamps x to 0..1, so a sum at or below its
			// floor stays on the min anchor and one at or above its ceiling stays on the max
			// anchor.
			max[0] = _maxvalue* 3- min[0];
			max[1] = _maxvalue* 3- min[1];
			max[2] = _maxvalue* 2- min[2];
			
			
		}
		for(int y = 0; y<cylinder.GetLength(0); y++)
		{
			for(int x2=0; x2<cylinder.GetLength(1); x2++)
			{
				// The anchors are shared by both teams, so they are copied on the first row only,
				// before the rival row needs them.
				if(y ==0)
				{
					max_ablityPos[x2] = m_maxablity[x2].localPosition;
					min_ablityPos[x2] = m_minablity[x2].localPosition;
				}
				
				// Every vertex restarts at the local origin so the diagram grows outward toward
				// its targets. The vertex markers are placed there; afterwards only the line
				// sprites follow the moving positions.
				current_ablityPos[y,x2] = Vector3.zero;
				x = cylinder[y,x2] / max[x2] ;
				
				target_ablityPos[y,x2] = Vector3.Lerp(min_ablityPos[x2], max_ablityPos[x2], x);
				if(y ==0)
				{
					m_myablity[x2].localPosition = current_ablityPos[y,x2];
				}
				else
				{
					m_otherablity[x2].localPosition =current_ablityPos[y,x2];	
				}
			}
		}
	}
	
	/// <summary>
	/// Each frame moves a vertex by 1.5 * deltaTime of its remaining gap. At 60 frames per second
	/// that is 2.5% per frame, so motion slows as the vertex nears its target. A frame of 1/1.5
	/// second or longer makes Lerp clamp and snap to the target.
	/// </summary>
	private void Updata_DiagramData()
	{
		float speed = 1.5f;
		for(int y = 0; y<line_Distance.GetLength(0); y++)
		{
			for(int x=0; x<line_Distance.GetLength(1); x++)
			{
				current_ablityPos[y,x] = Vector3.Lerp(current_ablityPos[y,x], target_ablityPos[y,x], speed*Time.deltaTime);
			}
		}
		
	}
	
	/// <summary>
	/// Computes the length, midpoint and angle of each edge from the current vertices. The loop
	/// covers edges 0→1 and 1→2, and the closing edge 2→0 is computed separately per team with i =
	/// 2. Lengths are padded by 4 for the player and 2 for the rival.
	/// </summary>
	private void Set_Diagram()
	{
		int i = max_ablityPos.Length-1;
		for(int y = 0; y<line_Distance.GetLength(0); y++)
		{
			for(int x=0; x<line_Distance.GetLength(1)-1; x++)
			{
				line_Distance[y,x] = Vector3.Distance(current_ablityPos[y,x], current_ablityPos[y,x+1])+ (y==0? 4:2);
				line_Pos[y,x]= Vector3.Lerp(current_ablityPos[y,x], current_ablityPos[y,x+1],0.5f);
				line_Angle[y,x] = Util.Utility.GetInstance().Angle(current_ablityPos[y,x], current_ablityPos[y,x+1]);
			}
		}
			line_Distance[0,i] = Vector3.Distance(current_ablityPos[0,i], current_ablityPos[0,0])+4;
			line_Pos[0,i]= Vector3.Lerp(current_ablityPos[0,i], current_ablityPos[0,0],0.5f);
			line_Angle[0,i] = Util.Utility.GetInstance().Angle(current_ablityPos[0,i], current_ablityPos[0,0]);
			
			line_Distance[1,i] = Vector3.Distance(current_ablityPos[1,i], current_ablityPos[1,0])+2;
			line_Pos[1,i]= Vector3.Lerp(current_ablityPos[1,i], current_ablityPos[1,0],0.5f);
			line_Angle[1,i] = Util.Utility.GetInstance().Angle(current_ablityPos[1,i], current_ablityPos[1,0]);
	}
	
	/// <summary>
	/// Returns until the anchor lookups have run. A sprite is moved only when its truncated width
	/// changes, so a sub-unit change in length leaves its position and angle as they were. A moved
	/// sprite sits at the edge midpoint, rotated about z by the edge angle.
	/// </summary>
	private void Draw_Diagram()
	{
		if(m_maxablity == null)
			return;
		for(int x=0; x<line_Distance.GetLength(1); x++)
		{
			if(m_myline_sprite[x].width != (int)line_Distance[0,x])
			{
				m_myline_sprite[x].width = (int)line_Distance[0,x];
				m_myline_sprite[x].transform.localPosition = line_Pos[0,x];
				m_myline_sprite[x].transform.localRotation = Quaternion.Euler(new Vector3(0,0,line_Angle[0,x]));
			}
			if(m_otherline_sprite[x].width != (int)line_Distance[1,x])
			{
				m_otherline_sprite[x].width = (int)line_Distance[1,x];
				m_otherline_sprite[x].transform.localPosition = line_Pos[1,x];
				m_otherline_sprite[x].transform.localRotation = Quaternion.Euler(new Vector3(0,0,line_Angle[1,x]));
			}
		}
	}
}
