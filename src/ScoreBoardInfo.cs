/*
 * Fills a two-row baseball line score from the match manager: per-inning runs, three totals per
 * team, an arrow for the batting half, a highlight on the current cell, upcoming-batter cards and
 * the single-mission text. Row i uses team index m_Awayindex ^ i, inning cell j is soredboard[i *
 * 12 + j], and totals are resultScore[i * 3 + k]. setVisible and setCarBattleVisible refill the
 * whole board, while SetInningScore updates only the current cell. setVisible_NextBatter draws the
 * batter cards and then the mission text.
 */
using UnityEngine;
using Data_Base;
using Util;

public class ScoreBoardInfo : MonoBehaviour {
	//-----------------------------------------------------
	public UIAnchor scoreboardBg;

	//-----------------------------------------------------
	public UILabel[] temaname;
	/// <summary>
	/// Holds the inning cells in two rows at a stride of 12. Start and ReSetScoreBoard hide cells
	/// with alpha 0, and the fill methods show them with alpha 1.
	/// </summary>
	public UILabel[] soredboard;
	public UILabel[] resultScore;
	
	public UISprite m_arrow;
	
	public GameObject m_highlight;
	public GameObject m_scorepaticle;

	//-----------------------------------------------------
	public UIAnchor nextBatBg;
	public UILabel[] nextbatNum;
	public Transform[] NextBatTransform;
	/// <summary>
	/// These card objects are created on the first setNextBatter call and reused afterwards, one
	/// per NextBatTransform.
	/// </summary>
	GameObject[] NextBatCard;

	//-----------------------------------------------------
	// 스코어보드 하단에 이닝별 미션 출력
	public UILabel m_missionLabel;
	public UILabel m_missionLabel2;
	//-----------------------------------------------------
	
	bool m_visible;
	bool m_visible_nextbatter;

	//-----------------------------------------------------
	// tween
	TweenRelativeOffset nextbatterTween;

	//-----------------------------------------------------
	// Use this for initialization
	void Start ()
	{
		nextbatterTween = nextBatBg.gameObject.GetComponent<TweenRelativeOffset>();

		CB_Util.GetInstance().LabelManegement( this.gameObject , "ui_scoreboard_label0", 1 );
		
		//----------------------------------------------------

		for( int i = 0 ; i < soredboard.Length ; ++i )
		{
			// Inning cells start hidden and totals start at "0" until a fill method runs.
			soredboard[i].alpha = 0;
		}
		
		for( int i = 0 ; i < resultScore.Length ; ++i )
		{
			resultScore[i].text = "0";
		}
	}
	

	public void setCarBattleVisible( bool bVisible, Transform _root = null )
	{
		m_visible = bVisible;
		if( _root != null )
		{
			this.transform.parent = _root;
		}
		if( m_visible == true )
		{
			scoreboardBg.relativeOffset.y = -0.11f;
			
			setScoreBoard();
		}

		// Scale is reset after a possible reparent under _root, whether the board is shown or not;
		// this method never changes the active state.
		this.transform.localScale = Vector3.one;
	}

	public void setVisible( bool bVisible, bool _result = false )
	{
		m_visible = bVisible;
						
		if( m_visible == true )
		{
			this.gameObject.SetActive( true );
			scoreboardBg.relativeOffset.y = -0.11f;
			
			setScoreBoard( _result );
		}
		else
		{
			scoreboardBg.relativeOffset.y = 0.2f;
			this.gameObject.SetActive( false );
		}
	}
	
	//-------------------------------------------------------
	public void setVisible_NextBatter( bool bVisible )
	{
		m_visible_nextbatter = bVisible;

		nextbatterTween.gameObject.SetActive( bVisible );
		if( m_visible_nextbatter == true )
		{
			setNextBatter();
			
			nextbatterTween.PlayForward();
		}
		else
		{
			// The tween is rewound only when the panel sits above -0.8. Toggle then
			// ResetToBeginning returns it to its start, so the next PlayForward runs from the
			// beginning.
			if( nextBatBg.relativeOffset.y > -0.8f )
			{
				nextbatterTween.Toggle();
				nextbatterTween.ResetToBeginning();
			}
		}
	}
	
	//-------------------------------------------------------
	public void SetTeamName()
	{
		//------------------------------------------------
		for( int i = 0 ; i < 2 ; ++i )
		{
			// Row 0 uses m_Awayindex and row 1 flips its lowest bit. For example, away index 1
			// gives rows 1 and 0.
			int _teamIndex = GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex ^ i;

			if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE 
			   || GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.PVPTEAMLEAGUE )
			{
				// In these two match types the rows show nicknames: the row whose
				// Match_Get_AWAYHOME value is 0 gets the local user's nickname, and the other row
				// gets the opponent's.
				if( GameManager.MatchManager.GetInstance().Match_Get_AWAYHOME(i) == 0 )
				{
					temaname[i].text = UserInfo.GetInstance().m_stUserInfo.strNickName;
				}
				else
				{
					temaname[i].text = Network_Web.Net_Data.GetInstance().m_strSend_OtherNick;
				}
			}
			else
			{
				Data_Base.TeamInfo info = GameManager.MatchManager.GetInstance().Match_Get_Team(_teamIndex);
				temaname[i].text =  info.teamName;
			}
		}
	}
	
	//-------------------------------------------------------
	private void setScoreBoard(bool _result = false)
	{
		//-------------------------------------------------
		// 스코어보드 점수 셋팅
		int i = 0;
		int j = 0;
		int activeScore = 0;

		bool bCheckBool = true;

		for( i = 0 ; i < 2 ; ++i )
		{
			int _teamIndex = GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex ^ i;

			//----------------------------------------------------
			// 팀정보
			TeamInfo info = GameManager.MatchManager.GetInstance().Match_Get_Team( _teamIndex );

			int interval = 0;
			if( GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf == true && i == 0 )
			{
				interval = 1;
			}
			
			// 연장 막강.. 투수는 초공격
			if (bCheckBool)
			{
				// bCheckBool is true, so this block decides interval: 1 for both rows when bhalf
				// is set, otherwise 1 for row 0 and 0 for row 1.
				if (GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf)
				{
					interval = 1;
				}
				else
				{
					if (i == 0) interval = 1; else interval = 0;
				}
			}

			activeScore = Utility.G_GetInt (GameManager.MatchManager.GetInstance().matchInfo.stInfo.inning);
			
			// Shows inning + interval cells. For example, inning 3 with bhalf false fills cells 0
			// to 3 of row 0 and cells 0 to 2 of row 1.
			for (j = 0; j < (activeScore + interval); ++j)
			{
				soredboard[i * 12 + j].text = string.Empty + GameManager.MatchManager.GetInstance().getGameScore(_teamIndex, j);
				soredboard[i * 12 + j].alpha = 1;
			}

			// 결과창
			if( _result == true )
			{
				// On the result view, a row with interval 0 gets "-" in its next cell; in the
				// example above that is row 1, cell 3.
				if( interval == 0 )
				{
					soredboard[i * 12 + activeScore + interval].text = "-";
					soredboard[i * 12 + activeScore + interval].alpha = 1;
				}
			}

			// Slot 0 takes Match_Get_Score with argument 15, slot 1 takes hits, and slot 2 takes
			// the sum of the BB and HBP records. SetHitError later writes errors into slot 2
			// instead.
			resultScore[i * 3].text = GameManager.MatchManager.GetInstance().Match_Get_Score( _teamIndex, 15 ).ToString();
			resultScore[i * 3 + 1].text = info.Get_RecordHIT( 1 ).ToString();
			resultScore[i * 3 + 2].text = ( info.Get_RecordBB( 1 ) + info.Get_RecordHBP( 1 ) ).ToString();
		}
		//-------------------------------------------------
		// 어느 팀어택이지?
		// 결과창
		if( _result == true )
		{
			m_arrow.gameObject.SetActive( false );
		}
		else
		{
			m_arrow.gameObject.SetActive( true );
			if (GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf == true) {
				// The lower arrow position marks row 1 when bhalf is set; AttackArrow uses the
				// same two positions.
				m_arrow.gameObject.transform.localPosition = new Vector3 (-288, -27.5f,0);
			}
			else
			{
				m_arrow.gameObject.transform.localPosition = new Vector3 (-288, 2.5f,0);
			}
		}

		j = Utility.G_GetInt(GameManager.MatchManager.GetInstance().matchInfo.stInfo.inning);
		i = GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf ? 1 : 0;

		// 하이라이트
		bool bHighlight = true;
		if( _result == true )
		{
			bHighlight = false;
		}
		if (m_highlight != null)
        {
            m_highlight.SetActive( bHighlight );
			if( bHighlight == true )
			{
				// The highlight sits on the cell for the current half and inning, the same cell
				// that SetInningScore updates.
				m_highlight.transform.localPosition = soredboard[i * 12 + j].transform.localPosition;
			}
		}
	}

	public void ReSetScoreBoard()
	{
		int i = 0;
		int j = 0;
		
		SetTeamName();
		for( i = 0 ; i < 2 ; ++i )
		{
			for( j = 0 ; j < 15 ; ++j )
			{
				// Team names are refreshed first, and then every cell for j up to 14 in each row
				// is set back to "0" and hidden.
				soredboard[i * 12 + j].text = "0";
				soredboard[i * 12 + j].alpha = 0;
			}
		}
	}

	public void AttackArrow()
	{
		if (GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf == true) {
			m_arrow.gameObject.transform.localPosition = new Vector3 (-288, -27.5f,0);
		} else {
			m_arrow.gameObject.transform.localPosition = new Vector3 (-288, 2.5f,0);
		}
	}

	public void SetInningScore( bool _isHighlight = false )
	{
		int j = Utility.G_GetInt(GameManager.MatchManager.GetInstance().matchInfo.stInfo.inning);
		int i = GameManager.MatchManager.GetInstance().matchInfo.stInfo.bhalf ? 1 : 0;

		int _teamIndex = GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex ^ i;

		// Only the current half's row and current inning cell are rewritten.
		soredboard[i * 12 + j].text = string.Empty + string.Format( "{0}", GameManager.MatchManager.GetInstance().getGameScore( _teamIndex, j ) );
		soredboard[i * 12 + j].alpha = 1;

		int _totalScore = GameManager.MatchManager.GetInstance().Match_Get_Score( _teamIndex, 15 );
		// Comparing the label text detects a change in the run total. The particle object is
		// deactivated first, so activating it again reruns its enable logic even if it was still
		// on.
		if( resultScore[i*3].text != _totalScore.ToString() )
		{
			resultScore[i*3].text = _totalScore.ToString();
			if( m_scorepaticle != null )
			{
				if( m_scorepaticle.activeSelf == true )
				{
					m_scorepaticle.SetActive( false );
				}
				m_scorepaticle.SetActive( true );
			}
		}

		// 하이라이트
		if (m_highlight != null)
        {
            m_highlight.SetActive( _isHighlight );
			if( _isHighlight == true )
			{
				m_highlight.transform.localPosition = soredboard[i * 12 + j].transform.localPosition;
			}
        }

		// Refreshes hits and errors for both rows after every inning update.
		SetHitError();
	}
	
	public void SetHitError()
	{
		for( int i = 0 ; i < 2 ; ++i )
		{
			int _teamIndex = GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex ^ i;
			
			//----------------------------------------------------
			// 팀정보
			TeamInfo info = GameManager.MatchManager.GetInstance().Match_Get_Team( _teamIndex );

			resultScore[i * 3 + 1].text = info.Get_RecordHIT( 1 ).ToString();
			resultScore[i * 3 + 2].text = info.Get_RecordE( 1 ).ToString();
		}
	}

	//---------------------------
	public void setNextBatter()
	{
		int j = 0;
		BatterInfo player = null;

		if( NextBatCard == null )
		{
			NextBatCard = new GameObject[NextBatTransform.Length];	
		}

		for ( int i = 0 ; i < NextBatTransform.Length ; ++i )
		{
			// Wraps around a nine-man order. For example, rotation 7 with three slots gives
			// batters 7, 8 and 0, labeled 8, 9 and 1.
			j = (GameManager.MatchManager.GetInstance().Match_Get_AttOrder().BatterStartingRotation + i) % 9;

			nextbatNum[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoreBoardInfo_text0", j + 1);

			player = GameManager.MatchManager.GetInstance().Match_Get_AttBatter( j );

			// The first call parents a new card under the slot's transform; later calls pass the
			// existing card back to be redrawn.
			if( NextBatCard[i] == null )
			{
				NextBatCard[i] = DrawPlayerCard.GetInstance().DrawBatterCard( player, NextBatTransform[i], null, 0, true, false, -1, false, true );
			}
			else
			{
				NextBatCard[i] = DrawPlayerCard.GetInstance().DrawBatterCard( player, null, NextBatCard[i], 0, true, false, -1, false, true );
			}
		}

		// 스코어보드하단에 미션표시
		ViewMission();
	}

	public void ViewMission()
	{
		int misIndex = Utility.G_GetInt( GameManager.MatchManager.GetInstance().matchInfo.m_singleMission_Index );
		
		// Index -1 hides the mission panel, which is the parent of the label.
		if( misIndex == -1 )
		{
			m_missionLabel.gameObject.transform.parent.gameObject.SetActive( false );
		}
		// 1개의 미션만 진행된다.
		else
		{
			int tar = PlayerData.GetInstance().m_SingleMi[misIndex].nTarget;
			int cnt = Utility.G_GetInt( GameManager.MatchManager.GetInstance().matchInfo.m_singleMission_cnt );

			// 決定したミッション名描画
			m_missionLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoreBoardInfo_text1", PlayerData.GetInstance().m_SingleMi[misIndex].name, tar, cnt);
			
			// nReward 0 selects text built from nValue; any other value selects text built from
			// desc and nCount.
			if( PlayerData.GetInstance().m_SingleMi[misIndex].nReward == 0 )
			{
				m_missionLabel2.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoreBoardInfo_text2", PlayerData.GetInstance().m_SingleMi[misIndex].nValue);
			}
			else
			{
				m_missionLabel2.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoreBoardInfo_text3", PlayerData.GetInstance().m_SingleMi[misIndex].desc, PlayerData.GetInstance().m_SingleMi[misIndex].nCount);
			}
		}
	}
}
