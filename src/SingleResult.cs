/*
 * Shows the single-mode pennant result panel for the current game: the header with games played,
 * year, season rank, record and difficulty, plus up to four matchup rows with logos, names, scores
 * and win/loss/draw markers. GetInstance lazily builds the panel from an asset-bundle prefab and
 * caches it until the object is destroyed. Show_ResultReward first packs the per-row inspector
 * arrays into 2D grids, then initInfo fills the header and initSchedule fills the rows, so the
 * grids must exist before initSchedule runs. A firework effect and sound follow, and
 * Click_NextStep hides this panel and opens Single_Result.
 */
using UnityEngine;

public class SingleResult : MonoBehaviour {

	public UISprite m_Difficulty;
	public UILabel m_DifficultyLabel;

	public UILabel m_GameCount;
	public UILabel m_SingleYear;
	public UILabel m_SingleScore;
	public UILabel m_BreakingName;
	public GameObject m_BreakingTeamObj;

	public UISprite[] m_0_logo;
	/// <summary>
	/// Per-row inspector arrays: index 0 is team A on the left and index 1 is team B on the right;
	/// each Result/ResultBasic array holds four markers, where 0 and 1 form the win/loss pair and 2
	/// and 3 the draw pair.
	/// </summary>
	public UILabel  [] m_0_Score;
	public UILabel  [] m_0_TeamName;
	public GameObject [] m_0_Result;
	public GameObject [] m_0_ResultBasic;

	public UISprite[] m_1_logo;
	public UILabel  [] m_1_Score;
	public UILabel  [] m_1_TeamName;
	public GameObject[] m_1_Result;
	public GameObject [] m_1_ResultBasic;

	public UISprite[] m_2_logo;
	public UILabel  [] m_2_Score;
	public UILabel  [] m_2_TeamName;
	public GameObject[] m_2_Result;
	public GameObject [] m_2_ResultBasic;

	public UISprite[] m_3_logo;
	public UILabel  [] m_3_Score;
	public UILabel  [] m_3_TeamName;
	public GameObject[] m_3_Result;
	public GameObject [] m_3_ResultBasic;

	/// <summary>
	/// Grids built in Show_ResultReward, with the first index the matchup row (0..3) and the second
	/// the side or marker index.
	/// </summary>
	private UILabel[ ,] m_Score;
	private UILabel[ ,] m_TeamName;
	private GameObject[ ,] m_Result;
	private GameObject[ ,] m_ResultBasic;
	private UITexture[ ,] m_TeamLogoArray;
	
	/// <summary>
	/// Flattened logo list, where row r uses entries 2r and 2r+1.
	/// </summary>
	public UITexture [] m_TeamLogo;
	public UITexture  m_BreakTeamLogo;

	public GameObject m_thisGame;
	/// <summary>
	/// Left and right x positions; win/loss markers swap between them depending on which side won.
	/// </summary>
	private Vector3[] m_Pos = {new Vector3(-272f, -15f, 0f), new Vector3(272f, -15f, 0f)};
	/// <summary>
	/// Per-row y offset of the "this game" marker, one entry for each of the four rows.
	/// </summary>
	private Vector3[] thisGamePos = {new Vector3(0, 65f, 0f), new Vector3(0, 0, 0f), new Vector3(0, -65f, 0f), new Vector3(0, -130f, 0f)};
	
	public UISprite[] m_List;
	public GameObject m_MyTeamCheck;
	public Animator m_Effect;
	/// <summary>
	/// Left-side check positions per row, used when the user's team is team A; m_MyTeamCheckPos2
	/// mirrors them at x = 365 for team B.
	/// </summary>
	private Vector3[] m_MyTeamCheckPos = { new Vector3(-365f, 75f, 0f), new Vector3(-365f, 10f, 0f),
											new Vector3(-365f, -55f, 0f), new Vector3(-365f, -122f, 0f)};

	private Vector3[] m_MyTeamCheckPos2 = { new Vector3(365f, 75f, 0f), new Vector3(365f, 10f, 0f),
											new Vector3(365f, -55f, 0f), new Vector3(365f, -122f, 0f)};
	public UILabel m_MyRankText;
	
	private static SingleResult pInstance = null;
	/// <summary>
	/// The first call instantiates the prefab and caches its component, and later calls reuse that
	/// cached instance.
	/// </summary>
	public static SingleResult GetInstance()
	{
		if(pInstance == null)
		{
			GameObject resultObject = ObjectTools.CreatePrefabs_AssetBundle ("Panel", "g_game/", "ui_single_anotherResult");
			pInstance = resultObject.GetComponent <SingleResult>();
		}
		
		return pInstance;
	}
	
	void OnDestroy()
	{
		// Clearing the cache makes the next GetInstance build a fresh panel instead of returning a
		// destroyed one.
		if (pInstance != null)
			pInstance = null;
	}

	public void Show_ResultReward()
	{
		gameObject.SetActive(true);
		m_Effect.gameObject.SetActive(false);

		// The grids are rebuilt on every show from the inspector arrays.
		m_TeamLogoArray = new UITexture[4,2];
		m_Score = new UILabel [4, 2];
		m_TeamName = new UILabel [4, 2];
		m_Result = new GameObject[4, 4];
		m_ResultBasic = new GameObject[4, 4];
		
		for(int i = 0; i < 2; i++)
		{
			m_TeamLogoArray[0,i] = m_TeamLogo[i];
			// For example, row 2 takes m_TeamLogo[4] and m_TeamLogo[5].
			m_TeamLogoArray[1,i] = m_TeamLogo[i+2];
			m_TeamLogoArray[2,i] = m_TeamLogo[i+4];
			m_TeamLogoArray[3,i] = m_TeamLogo[i+6];
			
			m_Score[0,i] = m_0_Score[i];
			m_Score[1,i] = m_1_Score[i];
			m_Score[2,i] = m_2_Score[i];
			m_Score[3,i] = m_3_Score[i];
			
			m_TeamName[0,i] = m_0_TeamName[i];
			m_TeamName[1,i] = m_1_TeamName[i];
			m_TeamName[2,i] = m_2_TeamName[i];
			m_TeamName[3,i] = m_3_TeamName[i];
		}
		
		for(int i = 0; i < 4; i++)
		{
			m_Result[0,i] = m_0_Result[i];
			m_Result[1,i] = m_1_Result[i];
			m_Result[2,i] = m_2_Result[i];
			m_Result[3,i] = m_3_Result[i];
			// Every marker starts hidden so that only the ones initSchedule enables are visible.
			m_Result[0,i].SetActive(false);
			m_Result[1,i].SetActive(false);
			m_Result[2,i].SetActive(false);
			m_Result[3,i].SetActive(false);
			
			m_ResultBasic[0,i] = m_0_ResultBasic[i];
			m_ResultBasic[1,i] = m_1_ResultBasic[i];
			m_ResultBasic[2,i] = m_2_ResultBasic[i];
			m_ResultBasic[3,i] = m_3_ResultBasic[i];
			m_ResultBasic[0,i].SetActive(false);
			m_ResultBasic[1,i].SetActive(false);
			m_ResultBasic[2,i].SetActive(false);
			m_ResultBasic[3,i].SetActive(false);
		}
		// initInfo and initSchedule read the grids filled above, so they must come after the
		// packing loops.
		initInfo();
		initSchedule();


		Director.MenuDirector.GetInstance ().m_nSingleState = 0;
		m_Effect.gameObject.SetActive(true);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF14);

		// Invoked by name; after 2.5 seconds FireworkEnd stops the sound started on the line
		// above.
		Invoke("FireworkEnd",2.5f);
	}
	void FireworkEnd()
	{
		Sound_Control.GetInstance ().Stop_Sound ();
	}

	void initInfo()
	{
		// When the director's m_ImageLabel flag is set, the child label is given its localized
		// text and shown.
		if(Director.MenuDirector.GetInstance().m_ImageLabel){
			UILabel tmpUiLabel = null;
			tmpUiLabel = ObjectTools.findChild<UILabel>(gameObject,"MyTeamCheckLabel4",true);
			if(tmpUiLabel != null){
				tmpUiLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
				tmpUiLabel.gameObject.SetActive(true);
			}
			
		}

		// Starts at 1 and adds one per week whose score for the user's team is not -1, so the
		// display subtracts 1. For example, 3 scored weeks give m_Ccount 4, shown as "3/N". N is
		// the golden glove week count for the difficulty, not m_nMaxWeeks.
		int m_Ccount = 1;
		
		for(int i = 0; i < Data_Base.PennantData.GetInstance ().m_stSchedule.m_nMaxWeeks[Data_Base.PennantData.GetInstance().m_stSchedule.difficulty]; i++)
		{
			if(Data_Base.PennantData.GetInstance ().m_stSchedule.scheduleScore[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx,i] != -1)
				m_Ccount++;
		}

		int stage = Data_Base.PennantData.GetInstance().m_stSchedule.difficulty;
		int goldenGloveWeeks = Data_Base.PennantData.GetInstance ().m_stSchedule.m_nMaxGoldendGloveWeeks [stage];
		m_GameCount.text = string.Format("{0}/{1}",(m_Ccount-1) ,goldenGloveWeeks);


		m_SingleYear.text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleResult_text0", Data_Base.PennantData.GetInstance().m_stSchedule.myYear);
		// The ranking is recomputed before SeasonRanking is read for the user's team.
		Data_Base.PennantData.GetInstance ().SetSeasonRanking ();
		m_MyRankText.text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleResult_text2",
		    Data_Base.PennantData.GetInstance().m_stSchedule.SeasonRanking [Data_Base.UserInfo.GetInstance ().m_stUserInfo.nTeamIdx]);
		
		// Result is queried with 1, 2 and 3 for the user's team, and the three values fill the
		// format string.
		m_SingleScore.text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleResult_text1",
		    Data_Base.PennantData.GetInstance().Result(Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx, 1),
		    Data_Base.PennantData.GetInstance().Result(Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx, 2),
		    Data_Base.PennantData.GetInstance().Result(Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx, 3));
		
		// Difficulty maps inversely onto icons: 0 uses icon 3 and 2 uses icon 1. Any other value
		// leaves the sprite and label unchanged.
		switch(Data_Base.PennantData.GetInstance().m_stSchedule.difficulty)
		{
		case 0: 
			m_Difficulty.spriteName = "common2_lv_icon_3";
			m_DifficultyLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo16");
			break;
		case 1: 
			m_Difficulty.spriteName = "common2_lv_icon_2";
			m_DifficultyLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo15");
			break;
		case 2: 
			m_Difficulty.spriteName = "common2_lv_icon_1";
			m_DifficultyLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo14");
			break;
		}
	}
	
	void initSchedule()
	{
		int j;	
		int m_CoachCnt = 0;
		int m_PlayerCnt = 0;
		
		// Calls Schedule_Setting for each game index below m_Max and tallies how many return true
		// versus false.
		int m_Max = Util.Utility.G_GetInt(Data_Base.PennantData.GetInstance().m_stSchedule.game);
		for(int i = 0; i < m_Max; i++)
		{
			if(Data_Base.PennantData.GetInstance().Schedule_Setting(i, 0, false))
				m_CoachCnt++;
			else
				m_PlayerCnt++;
		}
		
		int m_GameCnt = Network_Web.Net_Data.GetInstance().m_nCurrentGameCount;
		// A negative game count is clamped to 0 so it can index scheduleScore.
		if(m_GameCnt < 0) m_GameCnt = 0;
		int k = 0;
		int teamB = 0;
		int teamA = 0;
		int scoreB = 0;
		bool m_isSee = false;
		bool isBreak = false;
		// The first team for which Schedule_Setting(m_GameCnt, i, true) returns false is shown as
		// the breaking team, and the loop stops there; if none does, the breaking panel is hidden.
		for(int i = 0; i < Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxTeam; i++){
			if (!Data_Base.PennantData.GetInstance().Schedule_Setting(m_GameCnt, i, true)) {
				m_BreakTeamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(i,true));
				m_BreakingName.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SAMSUNG", i);
				isBreak = true;
				break;
			}
		}
		
		if(isBreak)
		{
			m_BreakingTeamObj.SetActive(true);
		}
		else
		{
			m_BreakingTeamObj.SetActive(false);
		}
		
		// GetScheduleTeam is read right after this call, for the same game index.
		Data_Base.PennantData.GetInstance().Schedule_Setting(m_GameCnt, 0, false);	
		
		// Each pairing fills grid row i, and the grids hold four rows.
		for(int i = 0; i < Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxTeam / 2; i++)
		{
			teamA = Data_Base.PennantData.GetInstance().GetScheduleTeam(i,0);
			teamB = Data_Base.PennantData.GetInstance().GetScheduleTeam(i,1);
			k = Data_Base.PennantData.GetInstance().m_stSchedule.scheduleScore[teamA, m_GameCnt];
			scoreB = Data_Base.PennantData.GetInstance().m_stSchedule.scheduleScore[teamB, m_GameCnt];
			
			m_TeamLogoArray[i,0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance ().m_stTeamInfo.UiTeamLogo(teamA,true));
			m_TeamLogoArray[i,1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance ().m_stTeamInfo.UiTeamLogo(teamB,true));
			m_TeamName [i,0].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", teamA);
			m_TeamName [i,1].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", teamB);
			
			m_Score [i,0].text = string.Format( "{0}",k);
			m_Score [i,1].text = string.Format( "{0}",scoreB);
			
			// Rows that include the user's team use the m_Result markers, and the other rows use
			// m_ResultBasic.
			if (teamA == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx || teamB == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
				m_isSee = true;
			else
				m_isSee = false;
			
			// Clears this row's markers again before the outcome enables a pair.
			for (j = 0; j < 4; j++)
			{
				m_Result[i,j].SetActive(false);
				m_ResultBasic[i,j].SetActive(false);
			}
			
			// On a team A win, marker 0 goes left and marker 1 right. For example, 5 to 3 puts
			// marker 0 at x = -272. On a loss the two positions swap.
			if (k > scoreB)
			{
				if (m_isSee)
				{
					m_Result[i,0].SetActive(true);
					m_Result[i,1].SetActive(true);
					m_Result[i,0].transform.localPosition = m_Pos[0];
					m_Result[i,1].transform.localPosition = m_Pos[1];
				}
				else
				{
					m_ResultBasic[i,0].SetActive(true);
					m_ResultBasic[i,1].SetActive(true);
					m_ResultBasic[i,0].transform.localPosition = m_Pos[0];
					m_ResultBasic[i,1].transform.localPosition = m_Pos[1];
				}
			}
			else if (k < scoreB)
			{
				if (m_isSee)
				{
					m_Result[i,0].SetActive(true);
					m_Result[i,1].SetActive(true);
					m_Result[i,0].transform.localPosition = m_Pos[1];
					m_Result[i,1].transform.localPosition = m_Pos[0];
				}
				else
				{
					m_ResultBasic[i,0].SetActive(true);
					m_ResultBasic[i,1].SetActive(true);
					m_ResultBasic[i,0].transform.localPosition = m_Pos[1];
					m_ResultBasic[i,1].transform.localPosition = m_Pos[0];
				}
			}
			else
			{
				// Equal scores show the draw pair, markers 2 and 3, in fixed left/right order.
				if (m_isSee)
				{
					m_Result[i,2].SetActive(true);
					m_Result[i,3].SetActive(true);
					m_Result[i,2].transform.localPosition = m_Pos[0];
					m_Result[i,3].transform.localPosition = m_Pos[1];
				}
				else
				{
					m_ResultBasic[i,2].SetActive(true);
					m_ResultBasic[i,3].SetActive(true);
					m_ResultBasic[i,2].transform.localPosition = m_Pos[0];
					m_ResultBasic[i,3].transform.localPosition = m_Pos[1];
				}
			}
			
			// The user's row gets the highlighted background and the "this game" marker, and the
			// check sits on the side of the user's team.
			if (teamA == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
			{
				m_thisGame.transform.localPosition = thisGamePos[i];
				m_List[i].spriteName = "common_list_bg_L_me";
				m_MyTeamCheck.transform.localPosition = m_MyTeamCheckPos[i];
			}
			else if (teamB == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
			{
				m_thisGame.transform.localPosition = thisGamePos[i];
				m_List[i].spriteName = "common_list_bg_L_me";
				m_MyTeamCheck.transform.localPosition = m_MyTeamCheckPos2[i];
			}
			else
			{
				// Other rows get the plain background; if no row has the user's team, m_thisGame
				// keeps its previous position.
				m_List[i].spriteName = "common_list_bg_L";
			}
		}
		
	}
	
	public void Hide_ResultReward()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Closes this panel and then shows the Single_Result panel.
	/// </summary>
	public void Click_NextStep()
	{
		Hide_ResultReward();
		Single_Result.GetInstance().Show_SingleResult();
	}
}
