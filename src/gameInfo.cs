/*
 * Drives the in-game scoreboard overlay: score, team names, inning, ball, strike and out lamps,
 * wind and weather, all read from MatchManager and its matchInfo. Score and name slots are mapped
 * to teams by XOR with m_Awayindex, so the slot order stays the same whichever side is away. The
 * set methods redraw count lamps from the current count with no animation. The add methods tween
 * only the newest lamp, so they assume the count was just raised. Lamp changes are mirrored on
 * baseBallManager's countInfo objects whenever countInfo[0] exists.
 */
using UnityEngine;
using GameManager;
using Data_Base;
using Network_Web;
using EnumList;
using Util;

public class gameInfo : MonoBehaviour {
	public UILabel[] score;
	public UILabel[] teamName;
	public UILabel inning;
	public UILabel inninginfo;
	public UISprite[] strike;
	public UISprite[] ball;
	public UISprite[] outcnt;
	public UILabel winspd;
	public UISprite weather;
	public UISprite windir;

	/// <summary>
	/// Holds the last value passed to setVisible. In inning-once mode a hide request changes only
	/// this flag, so getVisible can report hidden while the object is still shown.
	/// </summary>
	private bool m_visible = false;

	// Use this for initialization
	void Start () {
		// Every count lamp starts transparent. Later set and add calls raise the alpha of the lit
		// ones.
		strike[0].alpha = 0;
		strike[1].alpha = 0;
		ball[0].alpha = 0;
		ball[1].alpha = 0;
		ball[2].alpha = 0;
		outcnt[0].alpha = 0;
		outcnt[1].alpha = 0;
	}

	public void setVisible(bool visible, bool _inningOnce = false) {
		m_visible = visible;
		// In inning-once mode, showing re-enables the Animator and toggles the object off and on,
		// which restarts the Animator from its default state.
		if( _inningOnce ) {
			if( visible ) {
				gameObject.GetComponent< Animator >().enabled = true;
				gameObject.SetActive(false);
				gameObject.SetActive(visible);
			}
		}
		else {
			// The clip is jumped to its end (normalized time 1) and evaluated with a short Update
			// so the end pose is applied. The Animator is then disabled so it stops driving the
			// transform and the anchor offset below decides placement.
			gameObject.GetComponent< Animator >().Play("Ani_Gameinfo01", 0, 1.0f);
			gameObject.GetComponent< Animator >().Update(0.1f);
			gameObject.GetComponent< Animator >().enabled = false;
			if( m_visible ) {
				// -0.01 is the shown position; 0.2 shifts the panel upward out of it.
				gameObject.GetComponent< UIAnchor >().relativeOffset.y = -0.01f;
			}else {
				gameObject.GetComponent< UIAnchor >().relativeOffset.y = 0.2f;
			}
		}
	}

	public bool getVisible() {
		return m_visible;
	}

	public void setinning(int _inning, bool bhalf) {
		// bhalf picks which of two text keys labels the half.
		inning.text = string.Format("{0}",_inning);
		if(bhalf) {
			inninginfo.text = BpTextResourceManager.GetInstance().GetStringWithKey("gameInfo_text0");
		}else {
			inninginfo.text = BpTextResourceManager.GetInstance().GetStringWithKey("gameInfo_text1");
		}
	}

	public void setScore(int _teamtype, int _score) {
		// XOR with the away index swaps the slots when it is 1. With m_Awayindex 1, team 0 goes to
		// slot 1 and team 1 to slot 0; with 0 they map straight across.
		int teamindex = MatchManager.GetInstance().matchInfo.m_Awayindex ^ _teamtype;
		score[teamindex].text = string.Format("{0}",_score);
	}

	public void setScore() {
		int teamindex = 0;

		// Slot i shows the run total of team (m_Awayindex ^ i), the same mapping as the other
		// overload.
		for( int i = 0; i< 2; ++i ) {
			teamindex = MatchManager.GetInstance().matchInfo.m_Awayindex ^ i;
			score[i].text = MatchManager.GetInstance().Match_Get_Score(teamindex, (int)EnumList.Info.iRUN).ToString();
		}
	}

	public void SetTeamName() {
		int i = 0;
		for( i=0;i<2;++i ) {
			int teamindex = MatchManager.GetInstance().matchInfo.m_Awayindex ^ i;
			TeamInfo teaminfo = MatchManager.GetInstance().Match_Get_Team(teamindex);
			
			// In these two match types the label shows a player nickname instead of a team name.
			// The side whose Match_Get_AWAYHOME is 0 gets the local user's nickname, and the other
			// side gets the opponent's network nickname.
			if(MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE || MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.PVPTEAMLEAGUE) {
				if(MatchManager.GetInstance().Match_Get_AWAYHOME(teamindex) == 0)
					teamName[teamindex].text = UserInfo.GetInstance().m_stUserInfo.strNickName;
				else
					teamName[teamindex].text = Net_Data.GetInstance().m_strSend_OtherNick;
			}else {
				teamName[i].text = teaminfo.teamName;
			}
		}
		// A weather value of 0 leaves the sprite unchanged; value n selects sprite n-1.
		if( MatchManager.GetInstance().matchInfo.m_Weather > 0 )
			weather.spriteName = string.Format("in_game_weather_{0}", MatchManager.GetInstance().matchInfo.m_Weather-1);
	}

	public void setStrike() {
		strike[0].alpha = 0;
		strike[1].alpha = 0;
		// countInfo slots are fixed: 0-1 are strikes, 2-4 balls and 5-6 outs. A null first entry
		// means the mirror objects are absent, and all of them are skipped.
		if(baseBallManager.BBMANAGER.countInfo[0] != null) {
			baseBallManager.BBMANAGER.countInfo[0].SetActive(false);
			baseBallManager.BBMANAGER.countInfo[1].SetActive(false);
		}
		// Clears both lamps, then lights the first GetStrike() of them, so the result does not
		// depend on earlier state.
		for( int i = 0; i < MatchManager.GetInstance().GetStrike(); ++i ) {
			strike[i].alpha = 1;
			if(baseBallManager.BBMANAGER.countInfo[0] != null) {
				baseBallManager.BBMANAGER.countInfo[i].SetActive(true);
			}
		}
	}

	public void setBall() {
		ball[0].alpha = 0;
		ball[1].alpha = 0;
		ball[2].alpha = 0;
		if(baseBallManager.BBMANAGER.countInfo[0] != null) {
			baseBallManager.BBMANAGER.countInfo[2].SetActive(false);
			baseBallManager.BBMANAGER.countInfo[3].SetActive(false);
			baseBallManager.BBMANAGER.countInfo[4].SetActive(false);
		}
		for( int i = 0; i < MatchManager.GetInstance().GetBall(); ++i ) {
			ball[i].alpha = 1;
			if(baseBallManager.BBMANAGER.countInfo[0] != null) {
				baseBallManager.BBMANAGER.countInfo[i+2].SetActive(true);
			}
		}
	}

	public void setOutcnt() {
		outcnt[0].alpha = 0;
		outcnt[1].alpha = 0;
		if(baseBallManager.BBMANAGER.countInfo[0] != null) {
			baseBallManager.BBMANAGER.countInfo[5].SetActive(false);
			baseBallManager.BBMANAGER.countInfo[6].SetActive(false);
		}
		int outcount = MatchManager.GetInstance().GetOutCount();
		// Only two out lamps exist, so a count of 3 lights both.
		if( outcount > 2 ) outcount = 2;
		for( int i = 0; i < outcount; ++i ) {
			outcnt[i].alpha = 1;
			if(baseBallManager.BBMANAGER.countInfo[0] != null) {
				baseBallManager.BBMANAGER.countInfo[i+5].SetActive(true);
			}
		}
	}

	public void addStrike() {
		// Index count-1 is the newest lamp: after the second strike, count is 2 and lamp 1 tweens
		// in. This must run after the count has been raised to at least 1.
		int count = MatchManager.GetInstance().GetStrike();
		strike[count-1].GetComponent< TweenAlpha >().PlayForward();
		strike[count-1].GetComponent< TweenScale >().PlayForward();
		if(baseBallManager.BBMANAGER.countInfo[0] != null) {
			baseBallManager.BBMANAGER.countInfo[count-1].SetActive(true);
		}
	}

	public void addBall() {
		int count = MatchManager.GetInstance().GetBall();
		ball[count-1].GetComponent< TweenAlpha >().PlayForward();
		ball[count-1].GetComponent< TweenScale >().PlayForward();
		if(baseBallManager.BBMANAGER.countInfo[0] != null) {
			// Balls start at countInfo slot 2, so the third ball lights slot 4.
			baseBallManager.BBMANAGER.countInfo[2+count-1].SetActive(true);
		}
	}

	public void addOutcnt() {
		int count = MatchManager.GetInstance().GetOutCount();
		outcnt[count-1].GetComponent< TweenAlpha >().PlayForward();
		outcnt[count-1].GetComponent< TweenScale >().PlayForward();
		if(baseBallManager.BBMANAGER.countInfo[0] != null) {
			// Outs start at countInfo slot 5, so the second out lights slot 6.
			baseBallManager.BBMANAGER.countInfo[5+count-1].SetActive(true);
		}
	}

	public void setWind() {
		winspd.text = string.Format("{0}m",MatchManager.GetInstance().matchInfo.m_WindPower);
		// The arrow turns about the z axis by 180 - 45 × m_WindType degrees: type 0 gives 180,
		// type 2 gives 90 and type 4 gives 0.
		windir.transform.localRotation = Quaternion.Euler(Vector3.forward * (180-(MatchManager.GetInstance().matchInfo.m_WindType * 45)));
		if( MatchManager.GetInstance().matchInfo.m_Weather > 0 )
			weather.spriteName = string.Format("in_game_weather_{0}", MatchManager.GetInstance().matchInfo.m_Weather-1);
	}
}
