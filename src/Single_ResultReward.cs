/*
 * Shows the second result page: win and lose pitcher cards, or team logos when no decision is
 * recorded, each side's record counts, and lists of players with saves, holds and home runs.
 * GetInstance creates the panel from an asset bundle prefab, and both OnDisable and OnDestroy
 * clear the cached instance, so after a hide the next GetInstance creates another panel.
 * Show_ResultReward activates the panel and runs Init_ResultReward, which moves MatchManager's
 * scoreboard under this panel. Click_NextStep hides the panel and scoreboard, then goes to
 * CB_UiResult for card battles or back to Single_Result.
 */
using UnityEngine;
using Util;
using File_Mgr;
using GameManager;

public class Single_ResultReward : MonoBehaviour {

	/// <summary>
	/// Parents for the team logos, indexed by the slot from Match_Get_AWAYHOME, and for the two
	/// pitcher cards at entries 0 and 1.
	/// </summary>
	public GameObject [] m_HomeAway;
	/// <summary>
	/// In each of these record label pairs, entry 0 shows team awayindex and entry 1 shows the
	/// other team.
	/// </summary>
	public UILabel [] m_anta_label;
	public UILabel [] m_homerun_label;
	public UILabel [] m_steal_label;
	public UILabel [] m_outcnt_label;
	public UILabel m_save_player;
	public UILabel m_hold_player;
	public UILabel m_homerun_player;
	public UISprite[] m_MyTeamSprite;

	/// <summary>
	/// The two pitcher cards; they are created on the first decided game and redrawn in place on
	/// later calls.
	/// </summary>
	GameObject[] m_Pit = new GameObject[2];
	
	/// <summary>
	/// Two labels placed over the pitcher cards; they are hidden when there is no decision, and
	/// their x positions swap with the score.
	/// </summary>
	public UILabel[] m_ImageLabel;
	
	
	
	// pInstance
	private static Single_ResultReward pInstance = null;

	public static Single_ResultReward GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/","ui_single_resultreward", null).GetComponent<Single_ResultReward>();
		}
		
		return pInstance;
	}
	
	/// <summary>
	/// Because this also runs on deactivation, hiding the panel releases the cache as well.
	/// </summary>
	void OnDisable()
	{
		if(pInstance != null)
		{
			pInstance = null;
		}
		
	}
	
	void OnDestroy()
	{
		if(pInstance != null)
		{
			pInstance = null;
		}
		
	}
	
	void Start () {

		CB_Util.GetInstance().LabelManegement(base.gameObject, "ui_single_resultreward_label0", 9);

		
		// When the flag is set, each of the two named child labels that exists gets its text and
		// is shown.
		if(Director.MenuDirector.GetInstance().m_ImageLabel)
		{
			UILabel label = null;
			label = ObjectTools.findChild<UILabel>(gameObject, "123_myteam_spriteLabel7", true);
			if(label != null)
			{
				label.text = BpTextResourceManager.GetInstance ().GetStringWithKey("CB_UiItem_Player_text0");
				label.gameObject.SetActive(true);
				label = null;
			}
			label = ObjectTools.findChild<UILabel>(gameObject, "124_myteam_spriteLabel8", true);
			if(label != null)
			{
				label.text = BpTextResourceManager.GetInstance ().GetStringWithKey("CB_UiItem_Player_text0");
				label.gameObject.SetActive(true);
			}
			
		}
	}
	
	
	
	public void Show_ResultReward()
	{
		gameObject.SetActive(true);
		Init_ResultReward();
	}
	
	public void Hide_ResultReward()
	{
		// The scoreboard is hidden before the panel, because Init_ResultReward reparented it under
		// this panel.
		MatchManager.GetInstance().ui_scorebaordInfo.setVisible(false, false);
		gameObject.SetActive(false);
	}
	
	void Init_ResultReward()
	{
		m_ImageLabel[0].text = BpTextResourceManager.GetInstance ().GetStringWithKey("imagelabel_text14");
		m_ImageLabel[1].text = BpTextResourceManager.GetInstance ().GetStringWithKey("imagelabel_text15");
		
		Sound_Control.GetInstance().Clear();
		Data_Base.TeamInfo[] _teaminfo = MatchManager.GetInstance().matchInfo.teamInfo;
		
		// The shared scoreboard is reparented here, activated and shown, with its next-batter part
		// hidden.
		MatchManager.GetInstance().ui_scorebaordInfo.transform.parent = transform;
		MatchManager.GetInstance().ui_scorebaordInfo.gameObject.SetActive(true);
		MatchManager.GetInstance().ui_scorebaordInfo.setVisible(true, true);
		MatchManager.GetInstance().ui_scorebaordInfo.setVisible_NextBatter(false);
		
		
		// awayindex^1 flips 0 and 1 to reach the other team; for example, awayindex 1 gives 0.
		int awayindex = MatchManager.GetInstance().matchInfo.m_Awayindex;
		
		Data_Base.PitcherInfo winPitcher;
		Data_Base.PitcherInfo losePitcher;

		
		int run_awayhome = MatchManager.GetInstance().Match_Get_Score(awayindex, (int)EnumList.Info.iRUN);
		int run_awayhome2 = MatchManager.GetInstance().Match_Get_Score((awayindex^1), (int)EnumList.Info.iRUN);
		
		if(MatchManager.GetInstance().Match_isAWAYHOME_TEAM((int)EnumList.Teams.AWAY))
		{
			m_MyTeamSprite[0].alpha = 0.0f;
			m_MyTeamSprite[1].alpha = 1.0f;
		}
		else
		{
			m_MyTeamSprite[0].alpha = 1.0f;
			m_MyTeamSprite[1].alpha = 0.0f;
		}
		
		// When either pitcher id is -1, any existing cards and both labels are hidden and team
		// logos are drawn instead.
		if(MatchManager.GetInstance().matchInfo.winPitcher == -1 || MatchManager.GetInstance().matchInfo.losePitcher == -1)
		{
			if(m_Pit[0] != null)
			{
				m_Pit[0].SetActive(false);
				m_Pit[1].SetActive(false);
			}
			m_ImageLabel[0].alpha = 0;
			m_ImageLabel[1].alpha = 0;
			
			Set_TeamInfo(_teaminfo, (int)EnumList.Teams.AWAY);
			Set_TeamInfo(_teaminfo, (int)EnumList.Teams.HOME);
		}
		else
		{
			// Card 0 always shows a pitcher of team awayindex and card 1 one of the other team.
			// The score only decides which id is used for each and which side each label sits on.
			// For example, with away 4 and home 2, card 0 uses the win id and label 0 moves to x
			// 230; a tie takes the else branch.
			if(run_awayhome > run_awayhome2)
			{
				winPitcher = MatchManager.GetInstance().Match_Get_Pitcher(awayindex, MatchManager.GetInstance().matchInfo.winPitcher);
				losePitcher = MatchManager.GetInstance().Match_Get_Pitcher((awayindex^1), MatchManager.GetInstance().matchInfo.losePitcher);
				
				m_ImageLabel[0].transform.localPosition = new Vector3(230,99,0);
				m_ImageLabel[1].transform.localPosition = new Vector3(-230,99,0);
			}
			else
			{
				winPitcher = MatchManager.GetInstance().Match_Get_Pitcher(awayindex, MatchManager.GetInstance().matchInfo.losePitcher);
				losePitcher = MatchManager.GetInstance().Match_Get_Pitcher((awayindex^1), MatchManager.GetInstance().matchInfo.winPitcher);
				
				m_ImageLabel[0].transform.localPosition = new Vector3(-230,99,0);
				m_ImageLabel[1].transform.localPosition = new Vector3(230,99,0);
			}
			
			m_ImageLabel[0].alpha = 1.0f;
			m_ImageLabel[1].alpha = 1.0f;
			// The first draw passes null to create the cards; later draws pass the existing card
			// back in. Either way, each card ends at unit scale and y 23.
			if(m_Pit[0] == null)
			{
				m_Pit[0] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(winPitcher, m_HomeAway[0].transform, null, 0, true, false, -1, false, true);
				m_Pit[1] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(losePitcher, m_HomeAway[1].transform, null, 0, true, false, -1, false, true);
				m_Pit[0].transform.localScale = new Vector3(1,1,1);
				m_Pit[1].transform.localScale = new Vector3(1,1,1);
				m_Pit[0].transform.localPosition = new Vector3(0,23,0);
				m_Pit[1].transform.localPosition = new Vector3(0,23,0);
			}
			else
			{
				m_Pit[0].SetActive(true);
				m_Pit[1].SetActive(true);
				m_Pit[0] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(winPitcher, m_HomeAway[0].transform, m_Pit[0], 0, true, false, -1, false, true);
				m_Pit[1] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(losePitcher, m_HomeAway[1].transform, m_Pit[1], 0, true, false, -1, false, true);
				
				m_Pit[0].transform.localScale = new Vector3(1,1,1);
				m_Pit[1].transform.localScale = new Vector3(1,1,1);
				m_Pit[0].transform.localPosition = new Vector3(0,23,0);
				m_Pit[1].transform.localPosition = new Vector3(0,23,0);
			}
		}
		
		
		//기록보드
		m_anta_label[0].text = string.Format("{0}", _teaminfo[awayindex].Get_RecordHIT(1));
		// All four record rows read team awayindex for column 0, and each record getter is called
		// with 1.
		m_homerun_label[0].text = string.Format("{0}", _teaminfo[awayindex].Get_RecordHR(1));
		m_steal_label[0].text = string.Format("{0}", _teaminfo[awayindex].Get_RecordSB(1));
		m_outcnt_label[0].text = string.Format("{0}", _teaminfo[awayindex].Get_RecordPK(1));
		
		m_anta_label[1].text = string.Format("{0}", _teaminfo[(awayindex^1)].Get_RecordHIT(1));
		m_homerun_label[1].text = string.Format("{0}", _teaminfo[(awayindex^1)].Get_RecordHR(1));
		m_steal_label[1].text = string.Format("{0}", _teaminfo[(awayindex^1)].Get_RecordSB(1));
		m_outcnt_label[1].text = string.Format("{0}", _teaminfo[(awayindex^1)].Get_RecordPK(1));
	
		
		
		// A single builder serves all three lists and is emptied before each one is built.
		System.Text.StringBuilder playerNames = new System.Text.StringBuilder();
		
		if(playerNames.Length > 0)
		{
			playerNames.Remove(0, playerNames.Length);
		}
		// Team 0's pitchers are scanned before team 1's, by raw index rather than awayindex. Each
		// pitcher with a save record above zero adds its grade-coloured name, the team's short
		// name in parentheses and a comma.
		for(int i =0;i<_teaminfo[0].PitcherCount;i++)
		{
			if(_teaminfo[0].m_tblPI[i].Get_Record(EnumList.PIT_RECORD.SV, 1) > 0)
			{
				playerNames.Append(string.Format("{0}({1})", Util.Card_Utill.GetInstance().GetConverTextColor(_teaminfo[0].m_tblPI[i].getPlayerName(), _teaminfo[0].m_tblPI[i].grade), BpTextResourceManager.GetInstance ().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", _teaminfo[0].client_idx)));
				playerNames.Append(",");
			}
		}
		for(int j =0;j<_teaminfo[1].PitcherCount;j++)
		{
			if(_teaminfo[1].m_tblPI[j].Get_Record(EnumList.PIT_RECORD.SV, 1) > 0)
			{
				playerNames.Append(string.Format("{0}({1})", Util.Card_Utill.GetInstance().GetConverTextColor(_teaminfo[1].m_tblPI[j].getPlayerName(), _teaminfo[1].m_tblPI[j].grade), BpTextResourceManager.GetInstance ().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", _teaminfo[1].client_idx)));
				playerNames.Append(",");
			}
		}
		// The final comma is dropped, so "A(X),B(Y)," becomes "A(X),B(Y)"; with no entries, the
		// label gets an empty string.
		if(playerNames.Length > 1)
		{
			playerNames.Replace(",", string.Empty, playerNames.Length-1, 1);
		}
		m_save_player.text = playerNames.ToString();
		
		
		if(playerNames.Length>0)
		{
			playerNames.Remove(0,playerNames.Length);
		}
		// Builds the same kind of list for holds.
		for(int i =0;i<_teaminfo[0].PitcherCount;i++)
		{
			if(_teaminfo[0].m_tblPI[i].Get_Record(EnumList.PIT_RECORD.HLD, 1) > 0)
			{
				playerNames.Append(string.Format("{0}({1})", Util.Card_Utill.GetInstance().GetConverTextColor(_teaminfo[0].m_tblPI[i].getPlayerName(), _teaminfo[0].m_tblPI[i].grade), BpTextResourceManager.GetInstance ().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", _teaminfo[0].client_idx)));
				playerNames.Append(",");
			}
		}
		for(int i =0;i<_teaminfo[1].PitcherCount;i++)
		{
			if(_teaminfo[1].m_tblPI[i].Get_Record(EnumList.PIT_RECORD.HLD, 1) > 0)
			{
				playerNames.Append(string.Format("{0}({1})", Util.Card_Utill.GetInstance().GetConverTextColor(_teaminfo[1].m_tblPI[i].getPlayerName(), _teaminfo[1].m_tblPI[i].grade), BpTextResourceManager.GetInstance ().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", _teaminfo[1].client_idx)));
				playerNames.Append(",");
			}
		}
		if(playerNames.Length > 1)
		{
			playerNames.Replace(",", string.Empty, playerNames.Length-1, 1);
		}
		m_hold_player.text = playerNames.ToString();
		
		
		if(playerNames.Length>0)
		{
			playerNames.Remove(0,playerNames.Length);
		}
		// Builds the same list from batters with a home run record above zero.
		for(int i=0;i<_teaminfo[0].BatterCount;i++)
		{
			if(_teaminfo[0].m_tblBI[i].Get_Record(EnumList.BAT_RECORD.HR, 1) > 0)
			{
				playerNames.Append(string.Format("{0}({1})", Util.Card_Utill.GetInstance().GetConverTextColor(_teaminfo[0].m_tblBI[i].getPlayerName(), _teaminfo[0].m_tblBI[i].grade), BpTextResourceManager.GetInstance ().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", _teaminfo[0].client_idx)));
				playerNames.Append(",");
			}
		}
		for(int i =0;i<_teaminfo[1].BatterCount;i++)
		{
			if(_teaminfo[1].m_tblBI[i].Get_Record(EnumList.BAT_RECORD.HR, 1) > 0)
			{
				playerNames.Append(string.Format("{0}({1})", Util.Card_Utill.GetInstance().GetConverTextColor(_teaminfo[1].m_tblBI[i].getPlayerName(), _teaminfo[1].m_tblBI[i].grade),BpTextResourceManager.GetInstance ().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", _teaminfo[1].client_idx)));
				playerNames.Append(",");
			}
		}
		if(playerNames.Length > 1)
		{
			playerNames.Replace(",", string.Empty, playerNames.Length-1, 1);
		}
		
		m_homerun_player.text = playerNames.ToString();
	}


	/// <summary>
	/// In challenge or tutorial mode, both teams' logos use teamLogo; otherwise client_idx is used.
	/// Each logo is parented under m_HomeAway at the mapped slot, at (0,30,-70) with scale 60. The
	/// spawned logo is not stored in any field.
	/// </summary>
	void Set_TeamInfo(Data_Base.TeamInfo [] _teaminfo, int _type)
	{
		int iway = MatchManager.GetInstance().Match_Get_AWAYHOME(_type);
		GameObject teamlogo;
		if(Director.MenuDirector.GetInstance().m_bChallengeMode || Director.MenuDirector.GetInstance().m_bTutorial)
		{
			teamlogo = Instantiate ( AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_teamlogo/{0}", CB_Util.GetInstance().Get_TeamLogoName(_teaminfo[_type].teamLogo))));
		}
		else
		{
			teamlogo = Instantiate ( AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_teamlogo/{0}", CB_Util.GetInstance().Get_TeamLogoName(_teaminfo[_type].client_idx))));
		}
		
		teamlogo.transform.parent = m_HomeAway[iway].transform;
		teamlogo.transform.localPosition = new Vector3(0,30,-70);
		teamlogo.transform.localScale = new Vector3(60,60,60);
	}

	//다음단계
	public void Click_NextStep()
	{
		// Hiding also hides the scoreboard and, through OnDisable, clears the cached instance
		// before the next screen opens.
		Hide_ResultReward();
		if(MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
		{
           CB_UiResult.GetInstance().Show_GameResult();
		}
		else
		{
			Single_Result.GetInstance().Show_SingleResult();
		}
	}
	
}
