/*
 * Base-runner minimap with one button per runner slot: 0 is the batter and 1-3 are the bases.
 * Update places each button by mapping world x/z to panel x/y, or blinks the three base markers
 * while the match is in JUDGMENT_SYNC. On attack the base buttons set a steal for that base. On
 * defence they request a pickoff by switching the match to HOLDRUN. Other methods set condition
 * and team logo sprites, the out-count sprite, the steal markers and the panel's anchor position.
 */
using UnityEngine;
using GameManager;
using EnumList;
using Data_Base;
using Util;
using Network;

public class ui_ScBaseInfo : MonoBehaviour {
	public UIButton[] m_Runner;
	public GameObject[] m_RunnerSteal;
	public UISprite m_OutCnt;
	public UISprite[] m_Runner_con;
	public UISprite[] m_Runner_mak;
	public UIAnchor m_Anchor;
	
	private bool m_Visible;
	void Start() {
		// Slot 0 is the batter's marker, so its button takes no input.
		m_Runner[0].isEnabled = false;
		SetStealInfo(false);
	}
	
	void OnEnable() {
		// In single PVP mode the panel sits at a fixed offset. This runs on each activation,
		// including the one triggered by setVisible(true).
		if(baseBallManager.BBMANAGER != null && baseBallManager.BBMANAGER.m_Single_Pvp_Mode == true) {
			m_Anchor.relativeOffset.x = 0.2f;
			m_Anchor.relativeOffset.y = -0.37f;
		}
	}
	
	private RunnerCtrl tempRunner;
	private Vector3 _pos = Vector3.zero;
	void Update() {
		if(!m_Visible)
			return;
		if(MatchManager.GetInstance().m_nState == MATCH_STATE.JUDGMENT_SYNC) {
			// The blink phase flips every 0.25 s of m_time: 0.6 s gives 2 (shown) and 0.8 s gives
			// 3 (hidden).
			int blink_cnt = (int)(MatchManager.GetInstance().m_time / 0.25);
			for(int i = 1;i < 4;i++) {
				m_Runner[i].gameObject.SetActive(blink_cnt % 2 == 0 ? true : false);
				// World to panel: scale by 3.179, take x and z as x and y, and shift y down by 62.
				// World (10, 0, 20) lands at (31.79, 1.58).
				_pos = Database.Base_Position[i] * 3.179f;
				_pos = new Vector3(_pos.x,_pos.z - 62, 0);
				m_Runner[i].transform.localPosition = _pos;
			}
			m_Runner[0].gameObject.SetActive(false);
		}else {
			for(int i=0;i<4;i++) {
				tempRunner = baseBallManager.CRUNNER(i);
				// A slot is drawn only if it holds a runner (index not -1) who is neither out nor
				// has scored.
				if(tempRunner.m_data.m_idx != -1 && tempRunner.m_data.m_bOut == false && tempRunner.m_data.m_bScore == false) {
					m_Runner[i].gameObject.SetActive(true);
					_pos = tempRunner.transform.position * 3.179f;
					_pos = new Vector3(_pos.x,_pos.z - 62, 0);
					m_Runner[i].transform.localPosition = _pos;
				}else {
					m_Runner[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void SetCondition() {
		TeamInfo teaminfo = MatchManager.GetInstance().Match_Get_AttTeam();
		for(int i = 0;i < 4;i++) {
			tempRunner = baseBallManager.CRUNNER(i);
			
			// Condition sprites change only for occupied slots, while the attacking team's logo is
			// set on all four.
			if(tempRunner.m_data.m_idx != -1) {
				m_Runner_con[i].spriteName = string.Format("in_game_condition_{0}",tempRunner.Get_Runner_ConditionIndex());
			}
			m_Runner_mak[i].spriteName = CB_Util.GetInstance().Get_TeamsLogo(0,teaminfo);
		}
	}
	
	public void SetCondition(int _base) {
		TeamInfo teaminfo = MatchManager.GetInstance().Match_Get_AttTeam();
		tempRunner = baseBallManager.CRUNNER(_base);
		// Unlike the looping overload, this does not check that the slot is occupied.
		m_Runner_con[_base].spriteName = string.Format("in_game_condition_{0}",tempRunner.Get_Runner_ConditionIndex());
		m_Runner_mak[_base].spriteName = CB_Util.GetInstance().Get_TeamsLogo(0,teaminfo);
	}
	
	public void homeBatterCon() {
		m_Runner_con[0].spriteName = string.Format("in_game_condition_{0}",baseBallManager.CRUNNER(0).Get_Runner_ConditionIndex());
	}
	
	public void SetOutCount() {
		int outcnt = MatchManager.GetInstance().GetOutCount();
		m_OutCnt.alpha = 1;
		m_OutCnt.spriteName = string.Format("in_game_outnum_{0}",outcnt);
		// Resizes the sprite to the native size of the newly chosen image.
		m_OutCnt.MakePixelPerfect();
	}
	
	public void setVisible(bool _flag) {
		m_Visible = _flag;
		if(m_Visible) {
			gameObject.SetActive(true);
			// The panel is shown at -0.37, and hiding parks it at 0.5 before deactivating. Showing
			// also clears the steal marks and refreshes the out count.
			gameObject.GetComponent< UIAnchor >().relativeOffset.y = -0.37f;
			SetStealInfo(false);
			SetOutCount();
		}else {
			gameObject.GetComponent< UIAnchor >().relativeOffset.y = 0.5f;
			gameObject.SetActive(false);
		}
	}
	
	public void setMovePos(int _index) {
		// Index 1 raises the panel to -0.22; any other value restores the standard -0.37.
		if(_index == 1)
			gameObject.GetComponent< UIAnchor >().relativeOffset.y = -0.22f;
		else
			gameObject.GetComponent< UIAnchor >().relativeOffset.y = -0.37f;
	}
	
	public void SetStealInfo(bool _falg) {
		m_RunnerSteal[0].SetActive(_falg);
		m_RunnerSteal[1].SetActive(_falg);
		m_RunnerSteal[2].SetActive(_falg);
		// The icons return to the non-steal look whatever the flag is.
		m_Runner[1].normalSprite = "in_game_run_icon_1";
		m_Runner[2].normalSprite = "in_game_run_icon_1";
		m_Runner[3].normalSprite = "in_game_run_icon_1";
	}
	
	public void SetBtnEnable(bool _flag) {
		m_Runner[1].isEnabled = _flag;
		m_Runner[2].isEnabled = _flag;
		m_Runner[3].isEnabled = _flag;
	}
	
	public void SetSprite() {
		for(int i=1;i<4;i++) {
			// Steal marker i-1 belongs to base i. The icon switches to the steal look for runners
			// with m_bSteal set.
			m_RunnerSteal[i-1].SetActive(baseBallManager.CRUNNER(i).m_data.m_bSteal);
			if(baseBallManager.CRUNNER(i).m_data.m_bSteal == false)
				m_Runner[i].normalSprite = "in_game_run_icon_1";
			else
				m_Runner[i].normalSprite = "in_game_run_icon_2";
		}
	}
	
	public void BasebtnEvent1B() {
		
		
		if(MatchManager.GetInstance().Match_isMyAttack()) {
			// Clears the received steal flag before setting a steal on base 1 and refreshing the
			// icons.
			MatchManager.GetInstance().m_recv_StealFlag = false;
			baseBallManager.CRUNNERAI().Steal_Setting(1);
			SetSprite();
		}else {
			// In single PVP mode a pickoff proceeds only when check_Pitcher_sta returns false; a
			// true result ends the tap with nothing further done.
			if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && check_Pitcher_sta() == true) {
				
			}else {
				// Under auto play no HOLDRUN change is made. Outside single PVP mode the attempt
				// still counts toward the in-game mission.
				if(!MatchManager.GetInstance().matchInfo.m_bAutoPlay) {
					MatchManager.GetInstance().m_recv_HoldrunFlag = false;
					MatchManager.GetInstance().Change_State(MATCH_STATE.HOLDRUN,1);
				}
				if(!baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
					AchieveManager.instance.AddInGameSingle_Mission (eSINGLE_INGAME_MISSION_BYTE.TRY_PICKOFF_THROW);
			}
		}
	}
	
	public void BasebtnEvent2B() {
		// Same flow as BasebtnEvent1B, with base 2 as the target.
		if(MatchManager.GetInstance().Match_isMyAttack()) {
			MatchManager.GetInstance().m_recv_StealFlag = false;
			baseBallManager.CRUNNERAI().Steal_Setting(2);
			SetSprite();
		}else {
			if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && check_Pitcher_sta() == true) {
				
			}else {
				if(!MatchManager.GetInstance().matchInfo.m_bAutoPlay) {
					MatchManager.GetInstance().m_recv_HoldrunFlag = false;
					MatchManager.GetInstance().Change_State(MATCH_STATE.HOLDRUN,2);
				}
				if(!baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
					AchieveManager.instance.AddInGameSingle_Mission (eSINGLE_INGAME_MISSION_BYTE.TRY_PICKOFF_THROW);
			}
		}
	}
	
	public void BasebtnEvent3B() {
		// Same flow as BasebtnEvent1B, with base 3 as the target.
		if(MatchManager.GetInstance().Match_isMyAttack()) {
			MatchManager.GetInstance().m_recv_StealFlag = false;
			baseBallManager.CRUNNERAI().Steal_Setting(3);
			SetSprite();
		}else {
			if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && check_Pitcher_sta() == true) {
				
			}else {
				if(!MatchManager.GetInstance().matchInfo.m_bAutoPlay) {
					MatchManager.GetInstance().m_recv_HoldrunFlag = false;
					MatchManager.GetInstance().Change_State(MATCH_STATE.HOLDRUN,3);
				}
				if(!baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
					AchieveManager.instance.AddInGameSingle_Mission (eSINGLE_INGAME_MISSION_BYTE.TRY_PICKOFF_THROW);
			}
		}
	}
	
	public bool check_Pitcher_sta() {
		// The notice box opens on every call, before the stamina test.
		Util.PopupBox.GetInstance( ).SetNoticeBox(BpTextResourceManager.GetInstance().GetStringWithKey("PITCHERpickoff_text1"));
		PitcherInfo pitcher = MatchManager.GetInstance().Match_Get_NowPitcher();
		// Stamina below 30 percent of the total returns true. Otherwise a PICKOFF_STA_DOWN
		// judgment is set and false is returned, which lets the pickoff go ahead.
		if(pitcher.Get_CurrentStamina(-1)/pitcher.Get_TotalStamina(-1) * 100 < 30) {
			return true;
		}else {
			MatchManager.GetInstance().Match_judgment_set(JUDGMENT_TYPE.PICKOFF_STA_DOWN,-1);
			return false;
		}
	}
}
