/*
 * Plays the one-shot cut-in for a combo skill: the caller passes a team, skill and outcome to
 * Set_CBSkillEffect, which enters INIT. INIT halts the next game read, raises the time scale,
 * fills the icon, texts and uniform textures, then falls through to START. START plays an animator
 * clip whose name is built from slot, side, lineup and outcome. Update then walks START, SOUND1
 * and SOUND2 on timers into END, which restores the time scale, hides the logos, resumes reading
 * and deactivates the object. Finish_SkillEffect can jump to END at any time.
 */
using UnityEngine;
using Data_Base;
using EnumList;

public class CB_UiSkillEffect11 : MonoBehaviour {
	
	public UISprite m_playersprite;
	public UISprite m_titlesprite;
	public UISprite m_itemiconsprite;
	public UISprite m_skillsuccess;
	public UILabel m_itemname;
	public UILabel m_itemsub;

	/// <summary>
	/// Locale roots for the logo objects: index 0 holds the pitcher (_R) logos and index 1 holds
	/// the batter (_L) logos.
	/// </summary>
	public GameObject[] KR;
	public GameObject[] TW;
	
	private GameObject[] m_LogoChangePitcher;
	private GameObject[] m_LogoChangeBatter;
	/// <summary>
	/// Nineteen slots: 0..17 are per-team logos and slot 18 is the shared one that Get_PlayerLogo
	/// uses for any larger team index.
	/// </summary>
	private int m_logoMaxcnt = 19;
	
	private Animator m_skillAnimator;
	private CB_SKILLEFFECT m_comboskill_state;
	
	private TeamInfo m_skillteaminfo;
	private TeamInfo m_otherteaminfo;

	private EnumList.TEAM_DATA m_teamtype;
	private EnumList.TEAM_DATA1 m_slottype;
	private ST_SKILLEFFECT m_useskilleffect;
	
	/// <summary>
	/// Time.timeScale before INIT; END writes it back.
	/// </summary>
	private float m_savetimescale = 1f;
	/// <summary>
	/// Scaled seconds elapsed since the last Set_DelayTime. INIT sets the scale to 1.3, so a 2.2 s
	/// wait lasts about 2.2 / 1.3 ≈ 1.7 real seconds.
	/// </summary>
	private float m_delayTime = 0f;
	private float ui_delay_time = 0f;
	private bool m_isAction;

	private UITexture m_batter_sprite;
	private UITexture m_pichter_sprite;
	
	/// <summary>
	/// Clip names that toggle team logo objects in Check_LogoReverse. Any other clip leaves the
	/// logos alone.
	/// </summary>
	private string[] m_reversname = new string[]{
		"Ani_TE_L_BlueAttack_Fail01",
		"Ani_TE_L_BlueAttack_Succes01",
		"Ani_TE_R_BlueDefense_Fail02",
		"Ani_TE_R_BlueDefense_Succes02",
		"Ani_TE_L_RedAttack_Fail01",
		"Ani_TE_L_RedAttack_Succes01",
		"Ani_TE_R_RedDefense_Fail02",
		"Ani_TE_R_RedDefense_Succes02",
	};

	/// <summary>
	/// Clip chosen by the last Start_Tween; Check_LogoReverse compares against it, so END hides the
	/// same logos START showed.
	/// </summary>
	private string m_aniplayname = "";
	
	/// <summary>
	/// Restarts the timer and sets how long Update waits before it advances the state.
	/// </summary>
	void Set_DelayTime(float _delayTime)
	{
		m_delayTime = 0;
		ui_delay_time = _delayTime;
	}
	
	public CB_SKILLEFFECT Get_ComboSkillState()
	{
		return m_comboskill_state;
	}
	
	/// <summary>
	/// Must be called to start the effect. The skill team and the other team are swapped when
	/// _teamtype is not MYTEAM, and later steps read both.
	/// </summary>
	public void Set_CBSkillEffect(EnumList.TEAM_DATA _teamtype, ST_SKILLEFFECT _useskill, bool _isAction)
	{
		m_slottype = TEAM_DATA1.AWAY;
		if(GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM((int)_teamtype))
			m_slottype = TEAM_DATA1.HOME;

		m_teamtype = _teamtype;
		if(_teamtype==EnumList.TEAM_DATA.MYTEAM)
		{
			m_skillteaminfo = GameManager.MatchManager.GetInstance().Match_Get_MYTeam();
			m_otherteaminfo = GameManager.MatchManager.GetInstance().Match_Get_AITeam();
		}
		else
		{
			m_skillteaminfo = GameManager.MatchManager.GetInstance().Match_Get_AITeam();
			m_otherteaminfo = GameManager.MatchManager.GetInstance().Match_Get_MYTeam();
		}
			
		m_useskilleffect = _useskill;
		m_isAction = _isAction;
		
		Change_CardSkillState(CB_SKILLEFFECT.INIT);
	}
	
	
	/// <summary>
	/// Caches the animator and keeps it disabled until Start_Tween has chosen a clip.
	/// </summary>
	private void Init_Value()
	{
		if(m_skillAnimator==null)
		{
			m_skillAnimator = GetComponent<Animator>();
			m_skillAnimator.enabled = false;
		}
	}

	/// <summary>
	/// Converts a client slot to a DB team index. Several DB indices share another team's logo
	/// object (95 or 53), so the TW slots can point at the same child.
	/// </summary>
	private int ConvertLogoIdx(int LogoIdx){
		LogoIdx = Database.GetInstance().GetTeamIndexClientToDB(LogoIdx);
		
		if(LogoIdx == 58 || LogoIdx == 75 || LogoIdx == 76 || LogoIdx == 81 || LogoIdx ==105 || LogoIdx == 106 )
			return 95;
		else if(LogoIdx == 103)
			return 53;
		
		return LogoIdx;
	}	

	
	/// <summary>
	/// INIT ends by calling this again with START, and END calls it with NULL. So after
	/// Set_CBSkillEffect the state reads START, and after END it reads NULL.
	/// </summary>
	private void Change_CardSkillState(CB_SKILLEFFECT _state)
	{
		m_comboskill_state = _state;
		
		switch(_state)
		{
			case CB_SKILLEFFECT.NULL:
				gameObject.SetActive(false);
				break;
				
			case CB_SKILLEFFECT.INIT:
			
				CB_Manager.GetInstance().Set_nextReadGame(false);
				
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
				
				// Saved before the override so that END can restore the caller's speed.
				m_savetimescale = Time.timeScale;
				Time.timeScale = 1.3f;
				gameObject.SetActive(true);
				
				Init_Value();
			
				if(Game_Setting.Get_Local().Equals("kr"))
				{
					// The logo arrays are built only on the first run. Later runs reuse them
					// whatever the locale is then.
					if(m_LogoChangePitcher == null)
					{
						m_LogoChangePitcher = new GameObject[m_logoMaxcnt];
						m_LogoChangeBatter = new GameObject[m_logoMaxcnt];

						for(int i=0;i<m_LogoChangePitcher.Length;i++)
						{	
							// Slots 0..17 map to the children of the same number. Slot 18 maps to
							// child 38.
							if(i<=17)
							{
								m_LogoChangePitcher[i] = ObjectTools.findChild(KR[0], string.Format("SM_DF_CH_Logo{0:00}_R", i), true);
								m_LogoChangeBatter[i] = ObjectTools.findChild(KR[1], string.Format("SM_DF_CH_Logo{0:00}_L", i), true);
							}
							else
							{
								m_LogoChangePitcher[i] = ObjectTools.findChild(KR[0], string.Format("SM_DF_CH_Logo{0:00}_R", 38), true);
								m_LogoChangeBatter[i] = ObjectTools.findChild(KR[1], string.Format("SM_DF_CH_Logo{0:00}_L", 38), true);
							}
						}
					}
				}
				else 
				{
					if(m_LogoChangePitcher == null)
					{
						m_logoMaxcnt = 19;
						
						m_LogoChangePitcher = new GameObject[m_logoMaxcnt];
						m_LogoChangeBatter = new GameObject[m_logoMaxcnt];
		
						for(int i=0;i<m_LogoChangePitcher.Length;i++)
						{	

							// ConvertLogoIdx runs once per lookup. For example, if slot i gives DB
							// index 75, the child "SM_DF_CH_Logo95_R" is used.
							m_LogoChangePitcher[i] = ObjectTools.findChild(TW[0], string.Format("SM_DF_CH_Logo{0:00}_R",ConvertLogoIdx(i)), true);
							m_LogoChangeBatter[i] = ObjectTools.findChild(TW[1], string.Format("SM_DF_CH_Logo{0:00}_L",ConvertLogoIdx(i) ),true);
						}				
					}
				}
				
				m_itemiconsprite.spriteName = string.Format("battle_skill_icon_{0:00}", m_useskilleffect.icon);
				m_itemname.text = string.Format("{0}", m_useskilleffect.name);
				m_itemsub.text = string.Format("{0}", m_useskilleffect.description);	

				// skillusestate 0 selects the defense art and any other value the attack art.
				// Success (m_isAction) uses suffix _1 and failure uses _2.
				if(m_useskilleffect.skillusestate==0)
				{
					if(m_isAction)
						m_skillsuccess.spriteName = "battte_cut_def_1";
					else
						m_skillsuccess.spriteName = "battte_cut_def_2";
				}
				else
				{
					if(m_isAction)
						m_skillsuccess.spriteName = "battte_cut_att_1";
					else
						m_skillsuccess.spriteName = "battte_cut_att_2";
				}

				// Resizes the sprite to its new art and resets it to fully visible for this run.
				m_skillsuccess.MakePixelPerfect();
				m_skillsuccess.alpha = 1;
				
				
				if(m_batter_sprite==null)
				{
					m_pichter_sprite = ObjectTools.findChild<UITexture>(gameObject, "SM_Df_CH01_1", true);
					m_batter_sprite = ObjectTools.findChild<UITexture>(gameObject, "SM_AT_CH01_1", true);
				}
				
				// Lineup 0 puts the skill team at bat and the other team pitching. Any other
				// lineup swaps the roles. Only "kr" and "tw" set textures; other locales keep
				// whatever textures were already there.
				if(m_useskilleffect.skilllineup==0)
				{
					switch(Game_Setting.Get_Local())
					{
					case "kr":
						m_batter_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_image/T_Bat_uniform{0:00}", m_skillteaminfo.teamLogo));
						m_pichter_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_image/T_Pit_uniform{0:00}", m_otherteaminfo.teamLogo));						
						break;
					case "tw":
						// TW texture names use the DB team index, while KR uses teamLogo directly.
						m_batter_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_image/T_Bat_uniform{0:00}", Database.GetInstance().GetTeamIndexClientToDB(m_skillteaminfo.teamLogo)));
						m_pichter_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_image/T_Pit_uniform{0:00}", Database.GetInstance().GetTeamIndexClientToDB(m_otherteaminfo.teamLogo)));						
						break;
					}
				}
				else
				{
					switch(Game_Setting.Get_Local())
					{
					case "kr":
						m_pichter_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_image/T_Pit_uniform{0:00}", m_skillteaminfo.teamLogo));
						m_batter_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_image/T_Bat_uniform{0:00}", m_otherteaminfo.teamLogo));						
						break;
					case "tw":
						m_pichter_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_image/T_Pit_uniform{0:00}", Database.GetInstance().GetTeamIndexClientToDB(m_skillteaminfo.teamLogo)));
						m_batter_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_image/T_Bat_uniform{0:00}", Database.GetInstance().GetTeamIndexClientToDB(m_otherteaminfo.teamLogo)));						
						break;
					}
				}
				
				// INIT continues straight into START in the same call.
				Change_CardSkillState(CB_SKILLEFFECT.START);
				break;
				
			case CB_SKILLEFFECT.START:
				Start_Tween();
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF101);
				Set_DelayTime(2.2f);
				break;
				
			case CB_SKILLEFFECT.SOUND1:
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF01A);
				Set_DelayTime(2.6f);
				break;
				
			case CB_SKILLEFFECT.SOUND2:
				
				if(m_teamtype==EnumList.TEAM_DATA.MYTEAM)
				{
					if(m_isAction)
						ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.BATTLE_SKILL, 0);
				}
				
				if(m_isAction)
				{
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF116);
				}
				else
				{
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF19);
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF117);
				}
				
				Set_DelayTime(3);
				break;
				
			case CB_SKILLEFFECT.END:
			
				CB_Manager.GetInstance().Set_nextReadGame(true);
				// NULL deactivates the object, which stops Update. Logo hiding and time-scale
				// restore still run afterward in this call.
				Change_CardSkillState(CB_SKILLEFFECT.NULL);
				Check_LogoReverse(false);
				Time.timeScale = m_savetimescale;
				break;
		}
	}
	
	
	/// <summary>
	/// _playertype 0 returns the batter logo and any other value the pitcher logo. For example,
	/// teamLogo 25 exceeds 17, so slot 18 is returned.
	/// </summary>
	private GameObject Get_PlayerLogo(int _playertype, int _logindex)
	{
		if(_logindex<=17)
		{
			if(_playertype==0)
				return m_LogoChangeBatter[_logindex];
			else
				return m_LogoChangePitcher[_logindex];
		}
		else
		{
			if(_playertype==0)
				return m_LogoChangeBatter[18];
			else
				return m_LogoChangePitcher[18];			
		}
	}
	
	private void Check_LogoReverse(bool _isActive)
	{
		for(int i=0;i<m_reversname.Length;i++)
		{
			if(m_aniplayname.Equals(m_reversname[i]))
			{
				// Roles follow the same lineup rule used for the uniform textures.
				if(m_useskilleffect.skilllineup==0)
				{
					Get_PlayerLogo(0, m_skillteaminfo.teamLogo).SetActive(_isActive);
					Get_PlayerLogo(1, m_otherteaminfo.teamLogo).SetActive(_isActive);
				}
				else
				{
					Get_PlayerLogo(1, m_skillteaminfo.teamLogo).SetActive(_isActive);
					Get_PlayerLogo(0, m_otherteaminfo.teamLogo).SetActive(_isActive);
				}
				break;
			}
		}
	}
	
	private void Start_Tween()
	{
		// Example: AWAY, MYTEAM, lineup 0, success gives "Ani_TE_L_BlueAttack_Succes01", which is
		// in m_reversname. A HOME player attack gives "Ani_TE_R_BlueAttack_Succes02", which is
		// not, so no logos change.
		string _aniplay = string.Format("Ani_TE_{0}_{1}{2}_{3}{4}", 
			m_slottype==EnumList.TEAM_DATA1.AWAY ? "L":"R",
			m_teamtype==EnumList.TEAM_DATA.MYTEAM ? "Blue":"Red",
			m_useskilleffect.skilllineup==0 ? "Attack":"Defense",
			m_isAction ? "Succes":"Fail",
			m_slottype==EnumList.TEAM_DATA1.AWAY ? "01":"02");
		
		m_aniplayname = _aniplay;
		Check_LogoReverse(true);
		
		// The clip is chosen before the animator is enabled, so the first evaluated frame belongs
		// to this clip.
		m_skillAnimator.Play(_aniplay);
		m_skillAnimator.enabled = true;
	}
	
	
	public void Finish_SkillEffect()
	{
		Change_CardSkillState(CB_SKILLEFFECT.END);
	}
	
	private void Update()
	{
		m_delayTime += Time.deltaTime;
		
		// Compared against ui_delay_time in scaled time. When it passes, the counter resets and
		// the state advances by one.
		if(m_delayTime>ui_delay_time)
		{
			m_delayTime = 0;
			switch(m_comboskill_state)
			{
				case CB_SKILLEFFECT.START:
				case CB_SKILLEFFECT.SOUND1:
				case CB_SKILLEFFECT.SOUND2:
					// Advances to the next CB_SKILLEFFECT value, so the order of the steps follows
					// the enum's declaration order. Other states, such as INIT, END or NULL, are
					// never advanced here.
					Change_CardSkillState(m_comboskill_state+1);
					break;
			}
		}
	}

	public void CallBack_TextMoveEnd()
	{
		
	}
	
	public void CallBack_ItemTweenEnd()
	{

	}	
	
}
