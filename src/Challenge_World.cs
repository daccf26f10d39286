/*
 * Runs the challenge-mode world selection map. Show/Hide toggle the world buttons, effects and the
 * info panel's alpha. On its first call, Show also finds the per-world info widgets by name and
 * fills them from Net_Data.m_stChallengeWorld. The first click on a world highlights it, and a
 * second click on the same world stores it in Challenge_Mode and tweens a zoom. The tween's
 * completion handler uses m_InOutType to hide or show the info widgets and switch Challenge_Mode
 * between WORLDINFO and WORLD. World numbers from the buttons are 1-based, while widget arrays are
 * 0-based.
 */
using UnityEngine;

public class Challenge_World : MonoBehaviour
{	
	public UIButton[] m_world_btn;
	public GameObject m_worldindfo_obj;

	/// <summary>
	/// 1-based number of the highlighted world; 0 means none, as set by DisableWorlds.
	/// </summary>
	private int m_ActivIndex;
	/// <summary>
	/// These arrays stay null until the first Init_ChallengeWorld; m_stage_Info being null is the
	/// sign that initialization has not run.
	/// </summary>
	private UISprite[] m_stage_Info;
	private UISprite[] m_stage_mark;
	private UILabel[] m_stage_name;

	private UILabel[]		m_world_mode;
	private UISprite[] 		m_world_complete;
	private GameObject[] 	m_stage_particle;	

	private	GameObject		m_stage3_norparticle;

	public GameObject[]		m_UIfx;
	public GameObject[]		m_BtnFx;

	/// <summary>
	/// The running zoom tween, kept so a new zoom can finish and destroy the old one first.
	/// </summary>
	private GoTween			m_gotween;

	/// <summary>
	/// Set when a zoom tween starts and read by setOnCompleteHandler once it finishes.
	/// </summary>
	private WORLDINOUTTYEP m_InOutType;

	public void Show_ChallengeWorld()
	{
		foreach (UIButton btn in m_world_btn)
			btn.enabled = true;

		foreach (GameObject btn in m_UIfx)
			btn.SetActive( true );

		// Hiding is done by panel alpha rather than deactivation, so Hide only zeroes it and Show
		// restores it.
		this.m_worldindfo_obj.GetComponent<UIPanel>().alpha = 1.0f;

		Init_ChallengeWorld();
	}

	public void Hide_ChallengeWorld()
	{
		foreach (UIButton btn in m_world_btn)
			btn.enabled = false;

		foreach (GameObject btn in m_UIfx)
			btn.SetActive( false );

		foreach (GameObject btn in m_BtnFx)
			btn.SetActive( false );

		this.m_worldindfo_obj.GetComponent<UIPanel>().alpha = 0.0f;
	}
	
	private void Init_ChallengeWorld()
	{
		m_worldindfo_obj.SetActive( true );
		
		// Only the first call builds and fills the widgets; later Show calls reuse them without
		// re-running Init_WorldInfo.
		if (m_stage_Info == null)
		{
			// isIdx is false when the server lists 4 or fewer worlds. Then the first button past
			// the count is hidden and the loop stops; e.g. with 3 worlds, slot 3 is hidden and any
			// later slots are left as they were.
			bool isIdx = true;
			if(Network_Web.Net_Data.GetInstance().m_stChallengeWorld.Count <= 4)
				isIdx = false;

			m_stage_Info 	= new UISprite[m_world_btn.Length];
			m_stage_mark 	= new UISprite[m_world_btn.Length];
			m_stage_name 	= new UILabel[m_world_btn.Length];
			m_stage_particle = new GameObject[m_world_btn.Length];

			m_world_mode	= new UILabel[m_world_btn.Length];
			m_world_complete = new UISprite[m_world_btn.Length];
			// kr explicitly activates the fifth button, while tw hides every button from index 4
			// on and the "05_world_info" object.
			if (Game_Setting.Get_Local().Equals("kr"))
				m_world_btn[4].gameObject.SetActive(true);

			for(int i = 0; i < m_world_btn.Length; ++i) 
			{
				if (Game_Setting.Get_Local().Equals("tw") && i >= 4) {
					m_world_btn[i].gameObject.SetActive(false);
					ObjectTools.findChild(m_worldindfo_obj, "05_world_info").SetActive(false);
					continue;
				}

				if(isIdx == false &&
					i >= Network_Web.Net_Data.GetInstance().m_stChallengeWorld.Count)
				{
					m_world_btn[i].gameObject.SetActive(false);
					ObjectTools.findChild(m_worldindfo_obj, "05_world_info").SetActive(false);
					break;
				}

				// Info objects are found scene-wide by name, e.g. i = 0 gives "01_world_info";
				// skipped slots keep null entries.
				m_stage_Info[i]			= GameObject.Find( string.Format("{0:00}_world_info", i+1) ).GetComponent<UISprite>();
				m_stage_mark[i]			= m_stage_Info[i].gameObject.findChild<UISprite>("world_sprite");
				m_stage_name[i]			= m_stage_Info[i].gameObject.findChild<UILabel>("world_label");
				m_world_mode[i]			= m_stage_Info[i].gameObject.findChild<UILabel>("world_mode");
				m_world_complete[i]		= m_stage_Info[i].gameObject.findChild<UISprite>("world_complete");
				
				// Each button's selection particle is the child "Uifx_MapSelect{nn}" using the
				// 1-based world number.
				m_stage_particle[i]		= ObjectTools.findChild(m_world_btn[i].gameObject, string.Format("Uifx_MapSelect{0:00}", (i+1)), true );
				
				Init_WorldInfo( i );
			}

			
			m_stage3_norparticle	= GameObject.Find("Uifx_MapLight03");
		}
	}
	
	private void Init_WorldInfo( int _index ) {
		// Maps the 1-based world number to a position in m_stChallengeWorld. Position 4 is
		// special-cased (icon 5, the StageInfo13 label in pink); game modes 1 to 3 use their own
		// icon and all other modes use icon 4.
		int Index = Challenge_Mode.GetInstance().Get_NetWorldArrayIndex( _index + 1 );
		int nWorldGameMode = Network_Web.Net_Data.GetInstance().m_stChallengeWorld[Index].nGameMode;
		
		string Spritename;
		if(Index == 4)
			Spritename = string.Format( "common_team_info_icon{0}", 5 );
		else if(nWorldGameMode == 1 || nWorldGameMode == 2 || nWorldGameMode == 3)
			Spritename = string.Format( "common_team_info_icon{0}", nWorldGameMode );
		else
			Spritename = string.Format( "common_team_info_icon{0}", 4 );
		
		string[] GameModeName = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Challenge_WorldInfo1", 4);

		if(Index == 4) {
			m_world_mode[_index].text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo13");
			m_world_mode[_index].color = new Color32(254, 107, 232, 255);
		}
		else {
			// The mode label is picked by indexing nGameMode into the 4-entry string array loaded
			// above.
			m_world_mode[_index].text = GameModeName[Network_Web.Net_Data.GetInstance().m_stChallengeWorld[Index].nGameMode];
			m_world_mode[_index].color = new Color32(25, 164, 253, 255);
		}
		m_stage_mark[_index].spriteName		= Spritename;
		
		// complete sprite
		if(Network_Web.Net_Data.GetInstance().m_stChallengeWorld[Index].nWorldCount <= Network_Web.Net_Data.GetInstance().m_stChallengeWorld[Index].nCurrentStage)
		{
			m_world_complete[_index].alpha = 1f;
			m_world_complete[_index].spriteName = "common_mission_complete";
			m_world_complete[_index].MakePixelPerfect();
			m_world_complete[_index].transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
		}
		else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel < Network_Web.Net_Data.GetInstance().m_stChallengeWorld[Index].nOpenGrade)
		{
			m_world_complete[_index].alpha = 1f;
			m_world_complete[_index].spriteName = "common3_lock_icon";
			m_world_complete[_index].MakePixelPerfect();
			m_world_complete[_index].transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		}
		else
		{
			m_world_complete[_index].alpha = 0f;
		}
		m_stage_name[_index].text			= Network_Web.Net_Data.GetInstance().m_stChallengeWorld[Index].nWorldName;

		// For entry 4, badge visibility is then overridden by the remaining daily plays: max 3 and
		// played 3 leaves 0, so the badge chosen above is shown.
		if(Index == 4)
		{
			// 일일 도전 씨앗이랑 겹침.
			int nRemainCount = Network_Web.Net_Data.GetInstance().m_DailyChallengeMaxCount - Network_Web.Net_Data.GetInstance().m_DailyChallengePlayCount;
			if(nRemainCount <= 0)
			{
				m_world_complete[_index].alpha = 1f;
			}
			else
			{
				m_world_complete[_index].alpha = 0f;
			}
		}
	}
	
	private void All_ActiveWorldInfo( bool _isActive )
	{
		for(int i = 0; i < m_world_btn.Length; ++i) 
		{
			Set_ActiveWorldInfo( i, _isActive );
		}
	}
	
	/// <summary>
	/// Null checks are needed because hidden or skipped slots never got an info widget.
	/// </summary>
	private void Set_ActiveWorldInfo( int _index, bool _isActive ) {
		if (this.m_stage_Info != null && this.m_stage_Info[_index] != null)
		{
			this.m_stage_Info[_index].gameObject.SetActive( _isActive );
		}
	}
	
	public void Set_ActiveWorld(int _index) {
		m_ActivIndex = _index;
		
		for(int i = 0; i < m_world_btn.Length; ++i) 
		{
			// Button i matches world number i+1; the highlighted world gets its particle and the
			// "_1" sprite variant, and all others get the plain sprite.
			if(m_ActivIndex == (i+1))
			{
				if(null != m_stage_particle[i])
					m_stage_particle[i].SetActive( true );
				if(null != m_world_btn[i])
					m_world_btn[i].normalSprite = string.Format("T_MapZone{0:00}_1", (i+1));
			}
			else
			{
				if(null != m_stage_particle[i])
					m_stage_particle[i].SetActive( false );
				if(null != m_world_btn[i])
					m_world_btn[i].normalSprite = string.Format("T_MapZone{0:00}", (i+1));
			}
		}

		// The separate Uifx_MapLight03 effect is hidden only while world 3 is highlighted.
		if(m_ActivIndex == 3)
			m_stage3_norparticle.SetActive(false);
		else
			m_stage3_norparticle.SetActive(true);
	}

	public void DisableWorlds() {
		m_ActivIndex = 0;

		for(int i = 0; i < m_world_btn.Length; ++i) 
		{
			if(null != m_world_btn[i])
				m_world_btn[i].normalSprite = string.Format("T_MapZone{0:00}", (i+1));
		}
	}
	
	private void Set_InOutType( WORLDINOUTTYEP _type )
	{
		m_InOutType = _type;
	}
	
	public void Set_WorldZoom( int _index, bool _isInOut )
	{
		// Both tables are indexed by world number: entry 0 is the whole map (unit scale at the
		// origin) and entries 1 to 5 zoom onto each world, e.g. world 1 scales by 3 and moves to
		// (800, -226).
		Vector3[] scale = {Vector3.one,
							new Vector3(3, 3, 1),
							new Vector3(1.5f, 1.5f, 1),
							new Vector3(1.5f, 1.5f, 1),
							new Vector3(1.5f, 1.5f, 1),
							new Vector3(1.5f, 1.5f, 1)};
		Vector3[] position = {Vector3.zero, 
							new Vector3(800f, -226, 0),
							new Vector3(113f, 68, 0),
							new Vector3(-9.47f, -118.29f, 0),
							new Vector3(-110, -124, 0),
							new Vector3(160, 113, 0)};
		if(_isInOut)
		{
			// Finishes and destroys any previous tween before starting a 0.2 s one. The in/out
			// type is set right after the tween starts: index 0 means zooming out, anything else
			// zooms in.
			Stop_RunningTween();
			m_gotween = Go.to( this.transform, 0.2f, new GoTweenConfig()
			          .localPosition( position[_index], false )
			          .scale( scale[_index], false )
			          .onComplete(setOnCompleteHandler)
			          .setEaseType(GoEaseType.SineIn) );
			
			if(_index == 0)
				Set_InOutType( WORLDINOUTTYEP.OUT );
			else
				Set_InOutType( WORLDINOUTTYEP.IN );
		}
		else
		{
			// The immediate path only sets the transform; it neither changes m_InOutType nor
			// triggers the completion handler.
			this.transform.localScale = scale[_index];
			this.transform.localPosition = position[_index];
		}
		// The zoom sound plays on both the animated and the immediate path.
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
	}
	
	void Stop_RunningTween()
	{
		if( this.m_gotween != null )
		{
			this.m_gotween.complete();
			this.m_gotween.destroy();
			this.m_gotween = null;
		}
		
	}
	
	public void setOnCompleteHandler( AbstractGoTween onComplete ) {
		
		// Zooming in hides every world info widget and switches to WORLDINFO; zooming out shows
		// them again and switches to WORLD.
		if( m_InOutType == WORLDINOUTTYEP.IN )
		{
			All_ActiveWorldInfo( false );
			Challenge_Mode.GetInstance().Change_ChallengeType( CHALLENGETYPE.WORLDINFO );
		}
		else
		{
			All_ActiveWorldInfo( true );
			Challenge_Mode.GetInstance().Change_ChallengeType( CHALLENGETYPE.WORLD );
		}
	}
	
	public void View_ChallengeStage(int _index)
	{
		Challenge_Mode.GetInstance().worldindex= _index;
		Set_WorldZoom(_index, true);
	}
	
	public void Click_ChallengeWorld( int _index )
	{
		// A click on the world that is already highlighted zooms into it; any other click only
		// highlights it and plays a sound.
		if( this.m_ActivIndex == _index )
		{
			View_ChallengeStage( _index );
		}
		else
		{
			Set_ActiveWorld( _index );
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF19);
		}
	}

	/// <summary>
	/// Parameterless entry points, one per world button, each passing its 1-based world number.
	/// </summary>
	public void Click_World01() { Click_ChallengeWorld(1); }
	public void Click_World02() { Click_ChallengeWorld(2); }
	public void Click_World03() { Click_ChallengeWorld(3); }
	public void Click_World04() { Click_ChallengeWorld(4); }
	public void Click_World05() { Click_ChallengeWorld(5); }
}
