/*
 * Plays a short cut scene for an at-bat result: either a batter swing or a pitcher throw, with the
 * player's card, name and result sprite. Set_CutAni stores the team, result and player type and
 * enters INIT. Update then advances INIT, START, ANIMATION, ANIMATION_CHECK and END in turn, each
 * state waiting out the delay it set for itself. During ANIMATION_CHECK, Update watches the
 * controller's event flag to fire sound and particles, plus a delayed camera shake for batting.
 * INIT calls Set_nextReadGame(false) and END calls Set_nextReadGame(true), and END also restores
 * the time scale saved in START.
 */
using UnityEngine;

public class CB_UiCutAnimation : MonoBehaviour {
		
	/// <summary>
	/// Low-detail batter and pitcher models, instantiated in the first INIT and reused by every
	/// later cut.
	/// </summary>
	BatterCtrl		m_batterctrl;
	PitcherCtrl 	m_pitcherctrl;

	public UISprite m_back_sprite;
	/// <summary>
	/// Indexed by team type, 0 or 1, like the result sprites.
	/// </summary>
	public UISprite[]	m_result_sprite;
	public UILabel[]	m_playername;

	/// <summary>
	/// START indexes this array with m_teamtype and m_teamtype^1, so the team type must be 0 or 1
	/// and the array needs two entries.
	/// </summary>
	public GameObject[]		m_cuteffect_obj;

	/// <summary>
	/// Active_Particle shows only the entry whose index equals the team type.
	/// </summary>
	public GameObject[]	m_batter_particle;
	public GameObject[]	m_picther_particle;
	
	public GameObject		m_batterhit_paricle;
	public GameObject		m_pitcherball_paricle;
	
	/// <summary>
	/// Cards drawn inside the cut-effect roots, one per team type. Each is created on first use and
	/// redrawn in place after that.
	/// </summary>
	GameObject[]	m_cutbattercard;
	GameObject[]	m_cutpitchercard;
	
	//애니메이션
	Animator 	m_cutAnimator;

	EnumList.AB_RESULT	m_result;
	CUTANI_STATE			m_state;
	EnumList.PLAYER_TYPE	m_playertype;
	
	/// <summary>
	/// Team type 1 mirrors the models and plays Ani_Cuteffect02; team type 0 plays Ani_Cuteffect01.
	/// </summary>
	int						m_teamtype;
	
	/// <summary>
	/// Counts up each frame while a state is active and resets on every state change. The state
	/// advances once it exceeds ui_delay_time.
	/// </summary>
	float					m_delayTime;
	float					ui_delay_time;
	/// <summary>
	/// Time.timeScale captured in START and restored in END.
	/// </summary>
	float					m_savetimescale;
	
	float					m_aniplaytime;




	public CB_UiCutAnimation()
	{		
	}
		
	public void Set_CutAni(int _teamtype, EnumList.AB_RESULT _result, EnumList.PLAYER_TYPE _playertype)
	{
		m_teamtype = _teamtype;
		m_result = _result;
		m_playertype = _playertype;
		Change_CutAni(CUTANI_STATE.INIT);
	}
	

	
	void Update()
	{		
		if(m_state != CUTANI_STATE.NULL)
		{
			// Time.deltaTime is scaled, so under the 1.2 time scale set in START a 0.5 s wait
			// takes about 0.42 s of real time.
			m_delayTime += Time.deltaTime;	
			if(m_delayTime > ui_delay_time)
				Update_UiCutAnimation();
		}
		
		//플레이어의 이벤트 처리를 위한 체크.
		if(m_state == CUTANI_STATE.ANIMATION_CHECK)
		{
			// ANIMATION sets this flag itself. Clearing it at once makes the swing sound,
			// particles and shake fire a single time per cut.
			if(m_batterctrl.m_bBattingEvent)
			{
				m_batterctrl.m_bBattingEvent=false;				
				m_batterctrl.am.SetBool("isSwing", false);
												
				CB_Util.GetInstance().Set_GameSound((int)m_result);	
								
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF03_A);
				Active_Particle(m_playertype, m_teamtype, true);

				// The shake starts 0.34 s after the swing effects.
				Invoke("Set_ShakeCamera",0.34f);
			}
			else if(m_pitcherctrl.m_bPitching_Event)
			{
				m_pitcherctrl.m_bPitching_Event=false;
				m_pitcherctrl.am.SetBool("isPitching", false);				

				// Takes the throwing hand's ball point in world space, scales x by 1.2 and uses z
				// as the vertical offset. It then multiplies by 130 and subtracts the result from
				// the pitcher's local position.
				Vector3 getParSysPos = m_pitcherctrl.m_tPitchingBall[m_pitcherctrl.m_nHand].TransformPoint(-0.1f, (0f), (0f));
				 Vector3 setPos = m_pitcherctrl.transform.localPosition-new Vector3(getParSysPos.x * 1.2f,getParSysPos.z,0f)*130f;								 
				m_pitcherball_paricle.transform.localPosition =  setPos;				
				
				// The ball particle then travels a full screen width over 0.3 s: leftward for team
				// 1, rightward otherwise.
				float tem = m_teamtype == 1 ? -Screen.width : Screen.width;					
				TweenPosition.Begin(m_pitcherball_paricle,0.3f,new Vector3(setPos.x + tem, setPos.y, 0.0f)); 
				CB_Util.GetInstance().Set_GameSound((int)m_result);	

				Active_Particle(m_playertype, m_teamtype, true);
			}
			
		}
	}
	
	void Set_ShakeCamera()
	{
		// Pairs the GUI camera shake with a device vibration.
		GuiCameraManager.GetInstance().Set_GuiShakeCamera(true, 1, 3.0f, 0.015f, 0.45f);
		Sound_Control.GetInstance().SetVibration();
	}

	 void Update_UiCutAnimation()
	{
		// Each case only calls Change_CutAni, which also resets the delay timer for the next
		// state.
		switch(m_state)
		{
		case CUTANI_STATE.INIT:			
			if(m_state != CUTANI_STATE.START)
				Change_CutAni(CUTANI_STATE.START);			
			break;
		case CUTANI_STATE.START:			
			Change_CutAni(CUTANI_STATE.ANIMATION);			
			break;	
		case CUTANI_STATE.ANIMATION:
			Change_CutAni(CUTANI_STATE.ANIMATION_CHECK);							
			break;
		case CUTANI_STATE.ANIMATION_CHECK:
			Change_CutAni(CUTANI_STATE.END);				
			break;
		case CUTANI_STATE.END:
			Change_CutAni(CUTANI_STATE.NULL);
			break;									
		}
		
	}

	void Active_Particle(EnumList.PLAYER_TYPE _batter, int _index, bool _isactive)
	{
		// With _isactive false, every particle in the chosen array is hidden. With true, only the
		// one at _index is shown and the others are left as they were. The single hit or ball
		// particle follows _isactive either way.
		if(_batter == EnumList.PLAYER_TYPE.BATTER)
		{
			for(int i=0 ; i<m_batter_particle.Length; i++)
			{
				if(_isactive == false)
					m_batter_particle[i].SetActive(_isactive);
				else
				{
					if(_index == i)
						m_batter_particle[i].SetActive(_isactive);
				}
			}
			m_batterhit_paricle.SetActive(_isactive);
		}
		else
		{
			for(int i=0 ; i<m_picther_particle.Length; i++)
			{
				if(_isactive == false)
					m_picther_particle[i].SetActive(_isactive);
				else
				{
					if(_index == i)
						m_picther_particle[i].SetActive(_isactive);
				}
			}
			m_pitcherball_paricle.SetActive(_isactive);
		}
	}

	public void Change_CutAni(CUTANI_STATE _state)
	{
		// Resetting the timer on entry makes each state wait its full delay.
		m_delayTime = 0;
		m_state = _state;
		switch(m_state)
		{
		case CUTANI_STATE.INIT:	
		
			CB_Manager.GetInstance().Set_nextReadGame(false);
			
			this.gameObject.SetActive(true);
			
			if(m_cutAnimator == null)			
				m_cutAnimator = GetComponent<Animator>();
			m_back_sprite.alpha = 0f;
					
			// Models are loaded from the asset bundle and parented only when missing, so later
			// cuts reuse them.
			if(m_batterctrl == null)
			{
				GameObject batterObj = GameObject.Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("g_prefabs/Batter_low"));
				batterObj.transform.parent = transform;
				batterObj.transform.localPosition = new Vector3(150.0f, -88.0f, -110.0f);
				batterObj.transform.localRotation = Quaternion.Euler ( new Vector3(0.0f, -150.0f, 0.0f));
				batterObj.transform.localScale = new Vector3(130.0f, 130.0f, 130.0f);
				m_batterctrl = batterObj.GetComponent<BatterCtrl>();
			}
											
			if(m_pitcherctrl == null)
			{
				GameObject pitcherObj = GameObject.Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("g_prefabs/Pitcher_low"));						
				pitcherObj.transform.parent = transform;
				pitcherObj.transform.localPosition = new Vector3(150.0f, -88.0f, -110.0f);
				pitcherObj.transform.localRotation = Quaternion.Euler ( new Vector3(0.0f, -150.0f, 0.0f));
				pitcherObj.transform.localScale = new Vector3(130.0f, 130.0f, 130.0f);
				m_pitcherctrl = pitcherObj.GetComponent<PitcherCtrl>();
			}

			// Both models start hidden; START shows only the one for the current player type.
			m_batterctrl.gameObject.SetActive(false);
			m_pitcherctrl.gameObject.SetActive(false);		

			// INIT waits 0.5 s before START.
			Set_DelayTime(0.5f);
					
			Active_Particle(m_playertype, m_teamtype, false);

			if(m_cutbattercard == null)
			{				
				// Card arrays are sized to match the cut-effect roots and are filled lazily in
				// START.
				m_cutbattercard = new GameObject[m_cuteffect_obj.Length];
				m_cutpitchercard = new GameObject[m_cuteffect_obj.Length];
				for(int i=0;i<m_cutbattercard.Length;i++)
				{					
					m_cutbattercard[i] = null;
					m_cutpitchercard[i] = null;
				}
			}			
				
			break;

		case CUTANI_STATE.START:
			m_savetimescale = Time.timeScale;
			// Saved first so that END can put the original scale back.
			Time.timeScale = 1.2f;
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF106);		
			
			m_cuteffect_obj[m_teamtype].SetActive(true);
			m_cuteffect_obj[m_teamtype^1].SetActive(false);
			
			//애니캐릭터 x, z 위치 확인			
			if(m_teamtype == 1)
			{
				// Team 1 places the models at x 150 facing 210 degrees; team 0 places them at x
				// -150 facing 150 degrees.
				m_batterctrl.transform.localRotation = Quaternion.Euler ( new Vector3(0.0f, 210.0f, 0.0f));
				m_pitcherctrl.transform.localRotation = Quaternion.Euler ( new Vector3(0.0f, 210.0f, 0.0f));
				m_batterctrl.transform.localPosition = new Vector3(150.0f, -88.0f, -70.0f);
				m_pitcherctrl.transform.localPosition = new Vector3(150.0f, -88.0f, -70.0f);
					
				m_cutAnimator.Play("Ani_Cuteffect02");
			}
			else
			{
				m_batterctrl.transform.localRotation = Quaternion.Euler ( new Vector3(0.0f, 150.0f, 0.0f));
				m_pitcherctrl.transform.localRotation = Quaternion.Euler ( new Vector3(0.0f, 150.0f, 0.0f));
				m_batterctrl.transform.localPosition = new Vector3(-150.0f, -88.0f, -70.0f);
				m_pitcherctrl.transform.localPosition = new Vector3(-150.0f, -88.0f, -70.0f);
				
				m_cutAnimator.Play("Ani_Cuteffect01");
			}
			
			if(m_playertype == EnumList.PLAYER_TYPE.BATTER)
			{
				Data_Base.BatterInfo batterinfo = GameManager.MatchManager.GetInstance().Match_Get_NowBatter();							
				// The first cut for a team creates the card under its effect root, at x 270 for
				// team 0 or -273.2 for team 1. Later cuts redraw into the existing card with no
				// new parent.
				if(m_cutbattercard[m_teamtype] == null)
				{					
					m_cutbattercard[m_teamtype] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(batterinfo, m_cuteffect_obj[m_teamtype].transform, null, 0, true, false, -1, false, true );
					if(m_teamtype == 0)
						m_cutbattercard[m_teamtype].transform.localPosition = new Vector3(270f, 0f, 0f);
					else
						m_cutbattercard[m_teamtype].transform.localPosition = new Vector3(-273.2f, 0f, 0f);
					m_cutbattercard[m_teamtype].transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					m_cutbattercard[m_teamtype].SetActive(true);
					m_cutbattercard[m_teamtype] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(batterinfo, null, m_cutbattercard[m_teamtype], 0, true, false, -1, false, true );
				}							

				// Hides this team's pitcher card so that only the batter card shows.
				if(m_cutpitchercard[m_teamtype] != null)
					m_cutpitchercard[m_teamtype].SetActive(false);				
								
				m_playername[m_teamtype].text = batterinfo.getPlayerName();
				m_playername[m_teamtype].color = Util.Utility.GetInstance().GetCardColor(batterinfo.grade);
				

				m_batterctrl.gameObject.SetActive(true);

				baseBallManager.CHITEFFECT().SetLevelEffect(0,  Util.Utility.G_GetInt(batterinfo.g_level), batterinfo.grade , m_batterctrl.m_transform);
				m_batterctrl.Init();
				m_batterctrl.Change_TeamImage();				
				m_batterctrl.batting_Ready();
				m_batterctrl.m_bBattingEvent = false;
			}
			else
			{
				Data_Base.PitcherInfo pitcherinfo = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
				if(m_cutpitchercard[m_teamtype] == null)
				{					
					m_cutpitchercard[m_teamtype] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pitcherinfo, m_cuteffect_obj[m_teamtype].transform, null, 0, true, false, -1, false, true );
					if(m_teamtype == 0)
						m_cutpitchercard[m_teamtype].transform.localPosition = new Vector3(270f, 0f, 0f);
					else
						m_cutpitchercard[m_teamtype].transform.localPosition = new Vector3(-273.2f, 0f, 0f);
					m_cutpitchercard[m_teamtype].transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					m_cutpitchercard[m_teamtype].SetActive(true);
					m_cutpitchercard[m_teamtype] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pitcherinfo, null, m_cutpitchercard[m_teamtype], 0, true, false, -1, false, true );
				}

				// Hides this team's batter card so that only the pitcher card shows.
				if(m_cutbattercard[m_teamtype] != null)
					m_cutbattercard[m_teamtype].SetActive(false);

				m_playername[m_teamtype].text = pitcherinfo.getPlayerName();
				m_playername[m_teamtype].color = Util.Utility.GetInstance().GetCardColor(pitcherinfo.grade);
				

				m_pitcherctrl.gameObject.SetActive(true);
				
				baseBallManager.CHITEFFECT().SetLevelEffect(1,  Util.Utility.G_GetInt(pitcherinfo.g_level), pitcherinfo.grade , m_pitcherctrl.m_transform);
				m_pitcherctrl.Init();
				m_pitcherctrl.Change_TeamImage();
				m_pitcherctrl.pitching_Ready();
				m_pitcherctrl.m_bPitching_Event =false;
				
			}								
			
			
			
			m_result_sprite[m_teamtype].spriteName =  CB_Util.GetInstance().Get_ResultSpriteName(m_result);
			m_result_sprite[m_teamtype].MakePixelPerfect();
			m_back_sprite.alpha = 1;			
			// START waits 0.5 s before ANIMATION.
			Set_DelayTime(0.5f);
										
			break;			
			
		case CUTANI_STATE.ANIMATION:
			if(m_playertype == EnumList.PLAYER_TYPE.BATTER)
			{									
				m_batterctrl.am.SetBool("isSwing", true);
				m_batterctrl.m_bBattingEvent=true;
				// The batter moves on to the check state after 0.15 s.
				Set_DelayTime(0.15f);
			}
			else
			{
				m_pitcherctrl.am.SetBool("isPitching",true);				
				// The pitcher waits 0.4 s before the check state.
				Set_DelayTime(0.4f);
			}
			
			//애니캐릭터 x, z 위치 확인			
			if(m_teamtype == 1)
			{
				m_batterctrl.transform.localPosition = new Vector3(150.0f, -88.0f, -70.0f);
				m_pitcherctrl.transform.localPosition = new Vector3(150.0f, -88.0f, -70.0f);
			}
			else
			{
				m_batterctrl.transform.localPosition = new Vector3(-150.0f, -88.0f, -70.0f);
				m_pitcherctrl.transform.localPosition = new Vector3(-150.0f, -88.0f, -70.0f);
			}
			
			break;
			
		case CUTANI_STATE.ANIMATION_CHECK:
			if(m_playertype == EnumList.PLAYER_TYPE.BATTER)
				Set_DelayTime(1.5f);
			else
			{
				// The pitcher check lasts the current animation length, but any length under 1 s
				// becomes 1.5 s. For example, 0.8 gives 1.5 while 2.0 stays 2.0.
				m_aniplaytime = m_pitcherctrl.getAnimation_CurrentLength();
				if(m_aniplaytime<1f)
					m_aniplaytime = 1.5f;
				Set_DelayTime(m_aniplaytime);
			}
			break;
			
		case CUTANI_STATE.END:
			Time.timeScale = m_savetimescale;
			if(m_playertype == EnumList.PLAYER_TYPE.BATTER)				
				m_batterctrl.gameObject.SetActive(false);
			else
				m_pitcherctrl.gameObject.SetActive(false);
			
			// Deactivating this object stops its Update, so the state normally stays END until
			// Set_CutAni starts the next cut.
			this.gameObject.SetActive(false);
			CB_Manager.GetInstance().Set_nextReadGame(true);
			Set_DelayTime(0.5f);
			Active_Particle(m_playertype, m_teamtype, false);						
			break;
		}
	}
	

	
	
			
	void Set_DelayTime(float _delayTime)
	{
		ui_delay_time = _delayTime;
	}


	/// <summary>
	/// Lets callers poll which stage the cut has reached.
	/// </summary>
	public CUTANI_STATE Get_CutAniState()
	{
		return m_state;
	}
	
}
