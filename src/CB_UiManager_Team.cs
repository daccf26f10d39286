/*
 * Builds one team's battle panel: a pitcher item, a row of batter items and a player card.
 * CB_UiManager_Team fills them all from a TeamInfo in Init_TeamData, which must run first because
 * it caches the tweens used by the effect methods. The pitcher item shows name, weather indicator,
 * stamina and pitch count, slides via its TweenPosition as its move state changes, and toggles a
 * change-request flag on click. The manager remembers the last pitcher move state and the last
 * batter index, so that Init_SkillParticle and the tween setters can move a single shared skill
 * particle onto the acting pitcher or batter. The player card shows either the user or the
 * opponent, loading the profile picture asynchronously when PicturePool has no cached texture.
 */
using UnityEngine;
using System.Collections;
using Data_Base;
using EnumList;
using GameManager;
using Network_Web;

public class CB_UiItem_Pitcher : MonoBehaviour
{
	public UILabel m_positionname;
	public UILabel m_playername;
	public UISprite m_weaterh_icon;
	public UISprite m_weaterh_point;
	public UILabel m_record_label;
	public UIProgressBar m_staminagaue;
	public UISprite m_change_sprite;
	public UISprite m_cover_sprite;
	/// <summary>
	/// Holds the last state passed to Set_TweenState.
	/// </summary>
	CBMOVE_STATE m_state;
	TweenPosition m_tweenpos;

	/// <summary>
	/// The button and back sprite are read from this same GameObject on the first Init_Data call.
	/// </summary>
	UIButton m_change_btn;

	//init component
	UISprite m_back_sprite;

	PitcherInfo m_pitcherinfo;
	CBCHANGE_STATE m_changeState;
	TEAM_DATA1 m_teamdata;

	/// <summary>
	/// Must run before any other member, because it caches the components they use. Every call
	/// resets the tween to INIT and refreshes stamina, change flag and pitch count.
	/// </summary>
	public void Init_Data(PitcherInfo _pitcherinfo, TEAM_DATA1 _teamdata)
	{
		m_teamdata = _teamdata;
		m_pitcherinfo = _pitcherinfo;

		if (m_back_sprite == null)
		{
			m_back_sprite = this.GetComponent<UISprite>();
			m_change_btn = this.GetComponent<UIButton>();
		}
		if (m_tweenpos == null)
		{
			m_tweenpos = this.GetComponent<TweenPosition>();
		}
		m_positionname.text = string.Format("{0}", POSITION_STRING.str[_pitcherinfo.position1]);
		m_playername.text = string.Format("{0}", _pitcherinfo.getPlayerName());
		m_playername.color = Util.Utility.GetInstance().GetCardColor(_pitcherinfo.grade);
		m_weaterh_icon.spriteName = string.Format("card_weather_{0}", _pitcherinfo.weather);

		// A weather factor of exactly 1.0 hides the arrow. A factor of 1.2 shows it rotated 180
		// degrees, and 0.8 shows it unrotated.
		if (_pitcherinfo.getCheckWeather() == 1.0f)
		{
			m_weaterh_point.alpha = 0.0f;
		}
		else
		{
			m_weaterh_point.alpha = 1.0f;
			if (_pitcherinfo.getCheckWeather() > 1.0f)
			{
				m_weaterh_point.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 180.0f));
			}
			else
			{
				m_weaterh_point.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
		}

		// The change button is enabled only when Match_Get_AWAYHOME returns 0 for this team.
		if (MatchManager.GetInstance().Match_Get_AWAYHOME((int)_teamdata) == 0)
		{
			m_change_btn.isEnabled = true;
		}
		else
		{
			m_change_btn.isEnabled = false;
		}

		Set_TweenState(CBMOVE_STATE.INIT);
		Set_StaminaGauge();
		Set_Playerchange(CBCHANGE_STATE.INIT);
		Set_PitcherBallCnt();
	}

	public void Set_StaminaGauge()
	{
		// Fills the gauge with current stamina divided by total stamina, both taken for today's
		// weather.
		m_staminagaue.value = m_pitcherinfo.Get_CurrentStamina(Net_Data.GetInstance().m_nTodayWeather) / m_pitcherinfo.Get_TotalStamina(Net_Data.GetInstance().m_nTodayWeather);
	}

	public void Set_PitcherBallCnt()
	{
		m_record_label.alpha = 1;
		m_record_label.text = string.Format("{0}", m_pitcherinfo.Get_Record(PIT_RECORD.P, 1));
	}

	public CBMOVE_STATE Get_TweenState()
	{
		return m_state;
	}

	/// <summary>
	/// INIT sets the tween to run from x 0 to x +15 for AWAY or x -15 for HOME, keeps the current
	/// y, rewinds and shows the cover. FORWARD plays toward that target. CHANGE only replaces the
	/// start with x -260 or 260 and keeps the last target, so it slides in from further out.
	/// </summary>
	public void Set_TweenState(CBMOVE_STATE _state)
	{
		m_state = _state;
		switch (m_state)
		{
			case CBMOVE_STATE.INIT:
				m_back_sprite.spriteName = "battle_picher_bg";
				m_tweenpos.from = new Vector3(0.0f, m_tweenpos.transform.localPosition.y);
				if (m_teamdata == TEAM_DATA1.AWAY)
				{
					m_tweenpos.to = new Vector3(15.0f, m_tweenpos.transform.localPosition.y);
				}
				else
				{
					m_tweenpos.to = new Vector3(-15.0f, m_tweenpos.transform.localPosition.y);
				}
				m_tweenpos.ResetToBeginning();
				Set_ViewCover(true);
				break;
			case CBMOVE_STATE.FORWARD:
				m_back_sprite.spriteName = "battle_picher_bg_on";
				m_tweenpos.PlayForward();
				Set_ViewCover(false);
				break;
			case CBMOVE_STATE.CHANGE:
				m_back_sprite.spriteName = "battle_picher_bg_on";

				if (m_teamdata == TEAM_DATA1.AWAY)
				{
					m_tweenpos.from = new Vector3(-260.0f, m_tweenpos.transform.localPosition.y);
				}
				else
				{
					m_tweenpos.from = new Vector3(260.0f, m_tweenpos.transform.localPosition.y);
				}
				m_tweenpos.ResetToBeginning();
				m_tweenpos.PlayForward();
				Set_ViewCover(false);
				break;
		}
	}

	public void Set_ViewCover(bool _isActive)
	{
		m_cover_sprite.alpha = _isActive == true ? 1 : 0;
	}

	public CBCHANGE_STATE Get_PlayerChange()
	{
		return m_changeState;
	}

	public void Set_Playerchange(CBCHANGE_STATE _state)
	{
		m_changeState = _state;
		Show_ChangeCheck(m_changeState);
	}

	public void Click_PlayerChange()
	{
		// Clicks are ignored while the flag is NOPLAYER, which is fading out in Update.
		if (m_changeState == CBCHANGE_STATE.INIT || m_changeState == CBCHANGE_STATE.CHANGE)
		{
			// Toggles between INIT and CHANGE.
			int Sel = Get_PlayerChange() != CBCHANGE_STATE.CHANGE ? (int)(CBCHANGE_STATE.CHANGE) : (int)(CBCHANGE_STATE.INIT);
			Set_Playerchange((CBCHANGE_STATE)Sel);
			CB_UiGame ui = CB_Manager.GetInstance().m_uigame;
			// Requesting a change switches off the game UI's auto-change if it is on.
			if (m_changeState == CBCHANGE_STATE.CHANGE)
			{
				if (ui.Get_AutoChange())
					ui.Set_AutoChangeButton(false);
			}
		}
	}

	void Show_ChangeCheck(CBCHANGE_STATE _state)
	{
		if (_state == CBCHANGE_STATE.INIT)
		{
			m_change_sprite.alpha = 0;
		}
		else if (_state == CBCHANGE_STATE.CHANGE)
		{			
			m_change_sprite.spriteName = "battle_icon_change";
			m_change_sprite.alpha = 1;
		}
		else if (_state == CBCHANGE_STATE.NOPLAYER)
		{
			m_change_sprite.spriteName = "battle_icon_change_null";
			m_change_sprite.alpha = 1;
		}
	}

	void Update()
	{
		// Fades the NOPLAYER icon by 0.01 alpha per frame, which takes 100 frames from full alpha,
		// then returns to INIT, which hides it.
		if (m_changeState == CBCHANGE_STATE.NOPLAYER)
		{
			m_change_sprite.alpha -= 0.01f;
			if (m_change_sprite.alpha <= 0)
			{
				Set_Playerchange(CBCHANGE_STATE.INIT);
			}
		}
	}
}

public class CB_UiItem_Player : MonoBehaviour
{
	public UILabel m_playername;
	public UILabel m_levellabel;
	public UITexture m_playerpiture;
	public UITexture m_teammark;

	public GameObject m_teamparitcle;

	public void Init_PlayerData(TeamInfo _info, TEAM_DATA1 _teamdata)
	{
		// A result of 0 marks this panel as the user's own side; anything else shows the opponent.
		if (MatchManager.GetInstance().Match_Get_AWAYHOME((int)_teamdata) == 0)
		{
			m_levellabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");// "User";
			m_playername.text = UserInfo.GetInstance().m_stUserInfo.strNickName;
			this.GetComponent<UISprite>().spriteName = "battle_home_bg";
            
			string url = Net_Data.GetInstance().m_nLoginData.profile_url;

			m_playerpiture.mainTexture = PicturePool.GetInstance().GetRoadTexture(url);
			// On a cache miss, shows the empty texture at once and swaps in the real picture when
			// the coroutine ends.
			if(m_playerpiture.mainTexture == null)
			{
				m_playerpiture.mainTexture = PicturePool.GetInstance().GetEmptyTexture();
				StartCoroutine(DownloadKakaoImage(url, m_playerpiture));		
			}

			m_teamparitcle.SetActive(true);
			m_teammark.mainTexture = CB_Util.GetInstance().Get_UITeamLogoTexture(_info.teamLogo);
		}
		else
		{
			m_levellabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text1");//"Opponent";
			m_playername.text = Net_Data.GetInstance().m_strSend_OtherNick;
			this.GetComponent<UISprite>().spriteName = "battle_away_bg";

			string url = Net_Data.GetInstance().m_strRecv_ProfileURL;

			m_playerpiture.mainTexture = PicturePool.GetInstance().GetRoadTexture(url);
			if(m_playerpiture.mainTexture == null)
			{
				m_playerpiture.mainTexture = PicturePool.GetInstance().GetEmptyTexture();
				StartCoroutine(DownloadKakaoImage(url, m_playerpiture));		
			}

			m_teamparitcle.SetActive(false);
			m_teammark.mainTexture = CB_Util.GetInstance().Get_UITeamLogoTexture(_info.teamLogo);
		}
	}

	/// <summary>
	/// Waits for PicturePool to finish loading _url, then sets whichever texture
	/// GetRoadNEmptyTexture returns.
	/// </summary>
	IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		yield return StartCoroutine(PicturePool.GetInstance().load(_url));
		_target.mainTexture = PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
	}
}

public class CB_UiManager_Team : MonoBehaviour
{
	public CB_UiItem_Player m_playerscript;
	public CB_UiItem_Pitcher m_pitcherscript;
	public CB_UiItem_Batter[] m_batterscript;
	public UISprite m_teameffectbox;
	public UISprite m_myteameffect;
	public GameObject m_skillparitcle;

	bool m_teameffect_active = false;
	TweenAlpha m_teameffect_tweenalpha;
	TweenAlpha m_myteameffect_tweenalpha;
	//해당스킬이 발동 되었을때 활성화
	bool m_isSkillParticle = false;
	ST_ACTIVESKILL m_useskill;
	/// <summary>
	/// The last pitcher state and batter index passed to the tween setters, read again by
	/// Init_SkillParticle.
	/// </summary>
	CBMOVE_STATE m_pictureState;
	int m_batterindex;

	/// <summary>
	/// Batter slot i is filled from Get_Batter(i), and the pitcher from the starting slot. The
	/// panel starts with the effect box and the particle both off.
	/// </summary>
	public void Init_TeamData(TeamInfo _teaminfo, TEAM_DATA1 _teamdata)
	{
		m_pitcherscript.Init_Data(_teaminfo.Get_Pitcher(_teaminfo.PitcherStartingSlot), _teamdata);
		for (int i = 0; i < m_batterscript.Length; i++)
		{
			m_batterscript[i].Init_BatterData(_teaminfo.Get_Batter(i), _teamdata);
		}
		m_playerscript.Init_PlayerData(_teaminfo, _teamdata);

		if (m_teameffect_tweenalpha == null)
		{
			m_teameffect_tweenalpha = m_teameffectbox.GetComponent<TweenAlpha>();
			m_myteameffect_tweenalpha = m_myteameffect.GetComponent<TweenAlpha>();
		}
		
		Set_EffectBox(false);
		Set_SkillParticle(false);
	}
	//이팩트 박스 시작위치 , 사이즈 사이즈 조정
	public void Init_EffectBox(float _startposy, int _height)
	{
		m_teameffectbox.transform.localPosition = new Vector3(0.0f, _startposy, 0.0f);
		m_teameffectbox.height = _height;
	}

	public void Set_EffectBox(bool _isActive)
	{
		m_teameffect_active = _isActive;
		m_teameffectbox.enabled = m_teameffect_active;
		// Alpha is reset to 0.2 on every call, and the tween plays from there when active.
		m_teameffectbox.alpha = 0.2f;
		m_teameffect_tweenalpha.enabled = _isActive;
		if(_isActive)
		{
			m_teameffect_tweenalpha.PlayForward();
		}
	}

	public void Set_MyteamEffect(bool _isActive)
	{
		m_myteameffect.enabled = _isActive;
		m_myteameffect.alpha = _isActive?0.5f : 0 ;
		m_myteameffect_tweenalpha.enabled = _isActive;
		if(_isActive)
		{
			m_myteameffect_tweenalpha.PlayForward();
		}
	}
	//교체시 초기화
	public void Init_BatterData(TeamInfo _teaminfo, int _index, int _slot, TEAM_DATA1 _teamdata)
	{
		// _index selects the team's batter, while _slot selects the UI item it is shown in.
		m_batterscript[_slot].Init_BatterData(_teaminfo.Get_Batter(_index), _teamdata);
	}

	public void Init_PitcherData(TeamInfo _teaminfo, int _index, TEAM_DATA1 _teamdata)
	{
		m_pitcherscript.Init_Data(_teaminfo.Get_Pitcher(_index), _teamdata);
	}
	//타자 교체 아이콘 초기화
	public void Init_ChangeState()
	{
		m_pitcherscript.Set_Playerchange(CBCHANGE_STATE.INIT);

		for (int i = 0; i < m_batterscript.Length; i++)
		{
			m_batterscript[i].Set_Playerchange(CBCHANGE_STATE.INIT);
		}
	}

	public Vector3 Get_BatterItemPos(int _index)
	{
		return m_batterscript[_index].transform.position;
	}
	//모든 타자의 타격결과를 갱신
	public void Update_AllBatterHitText(bool _isNext)
	{
		for (int i = 0; i < m_batterscript.Length; i++)
		{
			m_batterscript[i].Set_BatterHitText();
		}
        // After every slot is refreshed, the slot at the attacking order's BatterStartingRotation
        // is overwritten with the substitute text.
        if (_isNext)
        {
            OrderInfo _cur = MatchManager.GetInstance().Match_Get_AttOrder();
            m_batterscript[_cur.BatterStartingRotation].Set_BatterHitText(BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiManager_Team_text0"));       // 대타
        }
	}
	//타자트윈 초기화
	public void Init_BatterTween()
	{
		for (int i = 0; i < m_batterscript.Length; i++)
		{
			// Only slots not already at INIT are rewound, but every slot gets its cover shown.
			if(m_batterscript[i].Get_TweenState() != CBMOVE_STATE.INIT)
				Set_BatterTween(i, CBMOVE_STATE.INIT);
			m_batterscript[i].Set_ViewCover(true);
		}
	}
	//타자 트윈을 설정한다.
	public void Set_BatterTween(int _index, CBMOVE_STATE _state)
	{
		// Remembered so a later Init_SkillParticle can find the current batter.
		m_batterindex = _index;
		m_batterscript[_index].Set_AnimationEffect(_state);

		// The particle attaches to a batter only when skilllineup is 0; an INIT state hides it
		// regardless.
		if (m_isSkillParticle)
		{
			if (_state == CBMOVE_STATE.FORWARD || _state == CBMOVE_STATE.CHANGE)
			{
				if (m_useskill.skilllineup == 0)
				{
					Set_SkillParticle(true, m_batterscript[_index].gameObject.transform);
				}
			}
			else
			{
				Set_SkillParticle(false);
			}
		}
	}
	//해당타자의 결과를 의미하는 문자열로 갱신을 해준다
	public void Update_BatterData(AB_RESULT _result, int _index)
	{
		m_batterscript[_index].Set_BatterHitText(CB_Util.GetInstance().Get_BatterResultColorText(_result));
	}
	//투수 트윈을 초기화 한다.
	public void Init_PitcherTween()
	{
		if (m_pitcherscript.Get_TweenState() != CBMOVE_STATE.INIT)
			Set_PitcherTween(CBMOVE_STATE.INIT);
	}
	//투수 트윈을 설정한다.
	public void Set_PitcherTween(CBMOVE_STATE _state)
	{
		m_pictureState = _state;
		m_pitcherscript.Set_TweenState(_state);
		// The particle attaches to the pitcher only when skilllineup is 1.
		if (m_isSkillParticle)
		{
			if (_state == CBMOVE_STATE.FORWARD || _state == CBMOVE_STATE.CHANGE)
			{
				if (m_useskill.skilllineup == 1)
				{
					Set_SkillParticle(true, m_pitcherscript.gameObject.transform);
				}
			}
			else
			{
				Set_SkillParticle(false);
			}
		}
	}
	//투수에게 투구를 의미하는 숫자를 갱신
	public void Update_PitcherData(int _index)
	{
		m_pitcherscript.Set_StaminaGauge();
		m_pitcherscript.Set_PitcherBallCnt();
	}
	//해당 타자나 투수에게 스킬파티클 시전
	public void Init_SkillParticle( bool _isActive, ST_ACTIVESKILL _useskill = new ST_ACTIVESKILL())
	{
		m_isSkillParticle = _isActive;
		m_useskill = _useskill;

		if (_isActive == false)
		{
			Set_SkillParticle(false);
		}
		else
		{
			if (m_pictureState == CBMOVE_STATE.FORWARD || m_pictureState == CBMOVE_STATE.CHANGE)
            {
				if (m_useskill.skilllineup == 1)
				{
					Set_SkillParticle(true, m_pitcherscript.gameObject.transform);
				}
			}
			else
			{
				if (m_useskill.skilllineup == 0)
				{
					Set_SkillParticle(true, m_batterscript[m_batterindex].gameObject.transform);
				}
			}
		}
	}

	/// <summary>
	/// Activating reparents the particle under _root at local zero, and a null root moves it to the
	/// scene root. Deactivating leaves its parent unchanged.
	/// </summary>
	public void Set_SkillParticle(bool _isActive, Transform _root = null)
	{
		if (_isActive)
		{
			m_skillparitcle.transform.parent = _root;
			m_skillparitcle.transform.localPosition = Vector3.zero;
		}
		m_skillparitcle.SetActive(_isActive);
	}
}
