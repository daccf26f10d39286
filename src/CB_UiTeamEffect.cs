/*
 * Shows the team-skill banner for the away or home side: Set_TeamEffect enters INIT, which pauses
 * game reading, sets normal speed, places and animates the side's arrow, fills the deck name and
 * stat line, and enables the side's effect box. INIT then starts the scale and alpha tweens.
 * Set_BackEffect reveals the matching 3D effect. Finish_SetSkill ends the banner through END into
 * NULL, which restores speed, resumes reading and hides the object.
 */
using UnityEngine;

public class CB_UiTeamEffect : MonoBehaviour {
	

	
	public UIPanel m_skillpanel;
	public UITexture m_skillitem_texture;
	public UILabel m_sublabel;
	public UISprite m_titlesprite;
	public UISprite m_arrowsprite;
	
	public TweenScale m_tweenscle_back;
	
	/// <summary>
	/// Indexed by the TEAM_DATA1 value cast to int. INIT hides entries 0 and 1.
	/// </summary>
	public GameObject[] m_teameffect3d;

	private UILabel m_skillitem_label;
	
	private UIPanel m_panel;
	private TweenAlpha m_tweenalpha_panel;
	
	private TweenPosition m_tweenpos_arrows;
	
	private CB_TEAMEFFECT m_teameffect_state;
	private EnumList.TEAM_DATA1 m_teamtype;
	private Data_Base.setDeckInfo m_teamskill;
	
	/// <summary>
	/// Time.timeScale before INIT; NULL restores it.
	/// </summary>
	private float m_savetimescale;

	public CB_TEAMEFFECT Get_SetSkillState()
	{	
		return m_teameffect_state;
	}
	
	public void Set_TeamEffect(EnumList.TEAM_DATA1 _teamtype, Data_Base.setDeckInfo _teamskill)
	{
	
		m_teamtype = _teamtype;
		m_teamskill = _teamskill;
		
		Change_TeamEffectState(CB_TEAMEFFECT.INIT);		
	}
	
	/// <summary>
	/// Component lookups happen once, but both tweens are rewound on every run so they replay from
	/// the start.
	/// </summary>
	private void Init_Value()
	{
		if(m_panel==null)
		{
			m_panel = GetComponent<UIPanel>();
		
			m_tweenalpha_panel = GetComponent<TweenAlpha>();

			m_skillitem_label = m_skillitem_texture.GetComponentInChildren<UILabel>();
				
			m_tweenpos_arrows = m_arrowsprite.GetComponent<TweenPosition>();
		}
		
		m_tweenscle_back.ResetToBeginning();
		m_tweenalpha_panel.ResetToBeginning();
		
	}
	
	
	private void Change_TeamEffectState(CB_TEAMEFFECT _state)
	{
		m_teameffect_state = _state;
		
		switch(_state)
		{
			case CB_TEAMEFFECT.INIT:
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
				m_savetimescale = Time.timeScale;
				Time.timeScale = 1;
				gameObject.SetActive(true);
				CB_Manager.GetInstance().Set_nextReadGame(false);
				Init_Value();
				
				// The away arrow sits left and drifts from -240 to -250. The home arrow is flipped
				// 180 degrees and drifts from 240 to 250.
				if(m_teamtype==EnumList.TEAM_DATA1.AWAY)
				{
					m_arrowsprite.transform.localRotation = Quaternion.Euler(Vector3.zero);
					m_arrowsprite.transform.localPosition = new Vector3(-240, 0,0);
					m_tweenpos_arrows.to = new Vector3(-250, 0,0);
				}
				else
				{
					m_arrowsprite.transform.localRotation = Quaternion.Euler(new Vector3(0, 0,180));
					m_arrowsprite.transform.localPosition = new Vector3(240, 0,0);
					m_tweenpos_arrows.to = new Vector3(250, 0,0);
				}
				
				// Uses the position just assigned as the tween's start point.
				m_tweenpos_arrows.SetStartToCurrentValue();
				m_tweenpos_arrows.enabled = true;
				
				m_sublabel.text = m_teamskill.name;
				Set_TeamSkill();
				
				CB_Manager.GetInstance().m_uigame.m_teamuimng[(int)m_teamtype].Set_EffectBox(true);
				
				m_teameffect3d[0].SetActive(false);
				m_teameffect3d[1].SetActive(false);

				Change_TeamEffectState(CB_TEAMEFFECT.START);
				break;
				
			case CB_TEAMEFFECT.START:
				m_panel.alpha = 1;
				m_tweenscle_back.PlayForward();
				m_tweenalpha_panel.PlayForward();	
				break;
				
			// END recurses into NULL first, so the reported state finishes as NULL, and the object
			// is already inactive when the effect box is cleared.
			case CB_TEAMEFFECT.END:
				Change_TeamEffectState(CB_TEAMEFFECT.NULL);
				CB_Manager.GetInstance().m_uigame.m_teamuimng[(int)m_teamtype].Set_EffectBox(false);
				break;
		
			case CB_TEAMEFFECT.NULL:
				Time.timeScale = m_savetimescale;
				m_tweenpos_arrows.enabled = false;
				CB_Manager.GetInstance().Set_nextReadGame(true);
				gameObject.SetActive(false);
				break;
		}
	}
	
	/// <summary>
	/// Reveals only the 3D effect for this side, which INIT hid.
	/// </summary>
	public void Set_BackEffect()
	{
		m_teameffect3d[(int)m_teamtype].SetActive(true);
	}
	
	public void Finish_SetSkill()
	{	
		Change_TeamEffectState(CB_TEAMEFFECT.END);
	}

	
	/// <summary>
	/// Builds three stat totals from the deck: pow+con+spd, thro+def+spd, and cont+fast. They fill
	/// the localized text format. The logo comes from the first team entry, converted from a DB
	/// index to a client index.
	/// </summary>
	private void Set_TeamSkill()
	{
		int _teamCount = 0;
		int[] _skill_run = new int[3];
		_skill_run[0] = m_teamskill.pow + m_teamskill.con + m_teamskill.spd;
		_skill_run[1] = m_teamskill.thro + m_teamskill.def + m_teamskill.spd;
		_skill_run[2] = m_teamskill.cont + + m_teamskill.fast;
			
		_teamCount = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(m_teamskill.team[0]);	

		Texture _texture = CB_Util.GetInstance().Get_UITeamLogoTexture(_teamCount);
		m_skillitem_texture.mainTexture = _texture;
		m_skillitem_texture.MakePixelPerfect();
		m_skillitem_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiTeamEffect_text0", 
			new object[]{_skill_run[0], _skill_run[1], _skill_run[2]});
	}

}
