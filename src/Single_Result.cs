/*
 * Shows the end-of-match result panel: team names and logos, run totals, a win, draw or lose
 * marker with its sound, and the current single mission's progress. GetInstance builds the panel
 * from an asset bundle prefab on first use and caches it until OnDestroy clears the cache.
 * Show_SingleResult activates the panel and runs Init_SingleResult, which reads everything from
 * MatchManager. Each Click_ handler first calls Hide_SingleResult, which destroys the spawned
 * logos and drops LogoObject, and then opens the next screen.
 */
using UnityEngine;
using Util;
using GameManager;

public class Single_Result : MonoBehaviour {
	/// <summary>
	/// Indexed by the slot Match_Get_AWAYHOME returns for a team, not by the team enum itself.
	/// </summary>
	public UILabel [] m_teamname;
	/// <summary>
	/// Slot 0 gets the away team's runs and slot 1 the home team's, each looked up through
	/// Match_Get_AWAYHOME.
	/// </summary>
	public UILabel [] m_gamescore;
	/// <summary>
	/// One marker of this pair is set to alpha 1 and the other to alpha 0.
	/// </summary>
	public UISprite[] m_myteamsprite;

	public GameObject m_winparticle;
	/// <summary>
	/// Entry 0 is shown when slot 0 outscores slot 1, entry 2 on a tie, and entry 1 otherwise; all
	/// entries are hidden first.
	/// </summary>
	public GameObject [] m_winlose_obj;

	/// <summary>
	/// Parents for the spawned logos, indexed like LogoObject; its length also bounds the cleanup
	/// loop in Hide_SingleResult.
	/// </summary>
	public GameObject [] rootObject;

	public GameObject m_missionObj;
	public UILabel m_missionLabel;
	public UILabel m_missionLabel2;

	public GameObject [] m_resultBtn;

	/// <summary>
	/// Entry 0 is shown when the mission count reached its target, entry 1 otherwise.
	/// </summary>
	public GameObject[] m_pMissionResult;

	public UISprite calledGameSprite;

	/// <summary>
	/// Allocated in Init_SingleResult, filled by Set_TeamInfo and nulled in Hide_SingleResult, so
	/// every showing allocates a fresh array.
	/// </summary>
	GameObject [] LogoObject;
	public UILabel[] m_Label;



	// pInstance
	private static Single_Result pInstance = null;
	public static Single_Result GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/","ui_single_result", null).GetComponent<Single_Result>();
		}
		
		return pInstance;
	}

	/// <summary>
	/// Clearing the cache makes the next GetInstance call build a new panel from the prefab.
	/// </summary>
	void OnDestroy()
	{
		if(pInstance != null)
		{
			pInstance = null;
		}

	}

	public void Show_SingleResult()
	{
		if(MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE || MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON)
		{
			// For both team league match types, the saved data is deleted and save mode is turned
			// off before the panel opens.
			File_Mgr.SaveLoad.instance.Del_Data();
			MatchManager.GetInstance().matchInfo.bSaveMode = false;
		}

		gameObject.SetActive(true);
		Init_SingleResult();
	}

	public void Hide_SingleResult()
	{
		for(int i=0;i<rootObject.Length;i++)
		{
			// Destroys and clears the logos by rootObject's length; LogoObject must hold at least
			// that many slots or this throws.
			if(LogoObject[i] != null)
			{
				Destroy(LogoObject[i]);
			}
			LogoObject[i] = null;
		}
		// With the array gone, the next Init_SingleResult allocates a new one sized by teamInfo.
		LogoObject = null;
		gameObject.SetActive(false);
	}

	void Init_SingleResult()
	{
		Data_Base.TeamInfo[] m_tblTI = MatchManager.GetInstance().matchInfo.teamInfo;
		
		if(m_Label != null && m_Label.Length >= 2)
		{
			m_Label[0].text = BpTextResourceManager.GetInstance ().GetStringWithKey("single_menu_text_06");
			m_Label[1].text = BpTextResourceManager.GetInstance ().GetStringWithKey("single_menu_text_07");
			
		}
		// When the flag is set, each of the two named child labels that exists gets its text and
		// is shown; a missing child is skipped.
		if(Director.MenuDirector.GetInstance().m_ImageLabel)
		{
			UILabel label = null;
			label = ObjectTools.findChild<UILabel>(gameObject, "07_myteam_spriteLabel5", true);
			if(label != null)
			{
				label.text = BpTextResourceManager.GetInstance ().GetStringWithKey("CB_UiItem_Player_text0");
				label.gameObject.SetActive(true);
				label = null;
			}
			label = ObjectTools.findChild<UILabel>(gameObject, "07_myteam_spriteLabel6", true);
			if(label != null)
			{
				label.text = BpTextResourceManager.GetInstance ().GetStringWithKey("CB_UiItem_Player_text0");
				label.gameObject.SetActive(true);
			}
			
		}
		if(LogoObject == null)
		{
			// Sized by teamInfo.Length, while Set_TeamInfo writes at the slot from
			// Match_Get_AWAYHOME, so that slot must fall below this length.
			LogoObject = new GameObject[m_tblTI.Length];
		}

		MatchManager.GetInstance().Get_ScreenAllTouch().SetActive(false);

		
		
		
		// Away is filled before home; each call writes the name and logo into the slot that
		// Match_Get_AWAYHOME maps for that team.
		Set_TeamInfo(m_tblTI, (int)EnumList.Teams.AWAY);
		Set_TeamInfo(m_tblTI, (int)EnumList.Teams.HOME);
		
		// When Match_isAWAYHOME_TEAM reports true for AWAY, marker 1 is shown and marker 0 hidden;
		// otherwise the reverse.
		if(MatchManager.GetInstance().Match_isAWAYHOME_TEAM((int)EnumList.Teams.AWAY))
		{
			m_myteamsprite[0].alpha = 0.0f;
			m_myteamsprite[1].alpha = 1.0f;
		}
		else
		{
			m_myteamsprite[0].alpha = 1.0f;
			m_myteamsprite[1].alpha = 0.0f;
		}
		
		int awayScore = MatchManager.GetInstance().Match_Get_Score(MatchManager.GetInstance().Match_Get_AWAYHOME((int)EnumList.Teams.AWAY), (int)EnumList.Info.iRUN);
		int homeScore = MatchManager.GetInstance().Match_Get_Score(MatchManager.GetInstance().Match_Get_AWAYHOME((int)EnumList.Teams.HOME), (int)EnumList.Info.iRUN);
		
		m_gamescore[0].text = string.Format ("{0}", awayScore);
		m_gamescore[1].text = string.Format ("{0}", homeScore);
		
		// These read raw slots 0 and 1 with no mapping, and the win, draw or lose choice below
		// compares them directly. For example, with 5 runs in slot 0 and 3 in slot 1, entry 0
		// shows, EFF24 plays, the particle turns on and a called game uses called_win.
		int run_awayhome = MatchManager.GetInstance().Match_Get_Score(0, (int)EnumList.Info.iRUN);
		int run_awayhome2 = MatchManager.GetInstance().Match_Get_Score(1, (int)EnumList.Info.iRUN);

		// Everything is reset first, so only one of the three results stays visible.
		m_winparticle.SetActive(false);
		for(int k=0;k<m_winlose_obj.Length;k++)
		{
			m_winlose_obj[k].SetActive(false);
		}
		
		if(run_awayhome > run_awayhome2)
		{
			m_winlose_obj[0].SetActive(true);
			Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF24, false);
		}
		else if(run_awayhome == run_awayhome2)
		{			
			m_winlose_obj[2].SetActive(true);
			Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF25, false);
		}
		else
		{	
			Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF26, false);
			m_winlose_obj[1].SetActive(true);
		}
		
		
		
		// The particle is shown only when slot 0 leads strictly; a tie or a loss leaves it off.
		if(run_awayhome > run_awayhome2)
		{
			m_winparticle.SetActive(true);
		}
		
		ViewMission();


		// Only a team league match outside tutorial and challenge mode shows the second button,
		// with the first moved to x -60. Otherwise the first button is centred at x 0 and the
		// second is hidden.
		if(MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE && 
		   Director.MenuDirector.GetInstance().m_bTutorial == false && Director.MenuDirector.GetInstance().m_bChallengeMode == false)
		{
			m_resultBtn[0].transform.localPosition = new Vector3(-60, -48, 0);
			m_resultBtn[1].SetActive(true);
		}
		else
		{
			m_resultBtn[0].transform.localPosition = new Vector3(0, -48, 0);
			m_resultBtn[1].SetActive(false);
		}

		//PVP 일경우 강제 종료 기능추가
		if(MatchManager.GetInstance().m_bPvp_CalledGameEnd == true)
		{
			// A tie lands on called_lose, because only a strict lead by slot 0 selects called_win.
			calledGameSprite.gameObject.SetActive(true);
			if(run_awayhome > run_awayhome2)
			{
				calledGameSprite.spriteName = "called_win";
			}
			else
			{
				calledGameSprite.spriteName = "called_lose";
			}
		}

	}

	/// <summary>
	/// When _type equals 1 in challenge mode, the logo is looked up by teamLogo; every other case
	/// uses client_idx. The logo is then parented under rootObject at the same slot, with zero
	/// position and unit scale.
	/// </summary>
	void Set_TeamInfo(Data_Base.TeamInfo [] _teaminfo, int _type)
	{
		int iway = MatchManager.GetInstance().Match_Get_AWAYHOME(_type);
		m_teamname[iway].text = _teaminfo[_type].teamName;
		
		if(_type == 1 && Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			LogoObject[iway] = Instantiate ( AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_teamlogo/{0}", CB_Util.GetInstance().Get_TeamLogoName(_teaminfo[_type].teamLogo))));
		}
		else
		{
			LogoObject[iway] = Instantiate ( AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_teamlogo/{0}", CB_Util.GetInstance().Get_TeamLogoName(_teaminfo[_type].client_idx))));
		}

		LogoObject[iway].transform.parent = rootObject[iway].transform;
		LogoObject[iway].transform.localPosition = Vector3.zero;
		LogoObject[iway].transform.localScale = Vector3.one;
	}

	//다음 보상
	public void Click_NextStep()
	{
		// Hiding first destroys the logos. Challenge mode then opens the challenge result popup;
		// otherwise the reward-OK prefab is created.
		Hide_SingleResult();
		Indicator.GetInstance().Disabled();
		if(Director.MenuDirector.GetInstance().m_bChallengeMode == true)
		{
			Util.PopupBox.GetInstance().SetChallengePopup_Result(true);
		}
		else
		{
			ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/","ui_single_rewardOK", null);
		}
	}
	
	
	public void ViewMission()
	{
		// An index of -1 means there is no mission, so the mission block is hidden and nothing
		// else runs.
		int missionIndex = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_singleMission_Index);
		if((missionIndex == -1))
		{
			m_missionObj.SetActive(false);
			return;
		}
		m_missionObj.SetActive(true);

		int target = Data_Base.PlayerData.GetInstance().m_SingleMi[missionIndex].nTarget;
		int count = Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_singleMission_cnt);

		m_missionLabel.text = BpTextResourceManager.GetInstance ().GetStringWithKey("Single_Result_text2", Data_Base.PlayerData.GetInstance().m_SingleMi[missionIndex].name,target,count);

		// A reward of 0 shows the mission's nValue; any other reward shows its desc and nCount.
		if(Data_Base.PlayerData.GetInstance().m_SingleMi[missionIndex].nReward==0)
		{
			m_missionLabel2.text = BpTextResourceManager.GetInstance ().GetStringWithKey("Single_Result_text0", Data_Base.PlayerData.GetInstance().m_SingleMi[missionIndex].nValue);
		}
		else
		{
			m_missionLabel2.text = BpTextResourceManager.GetInstance ().GetStringWithKey("Single_Result_text1", Data_Base.PlayerData.GetInstance().m_SingleMi[missionIndex].desc,Data_Base.PlayerData.GetInstance().m_SingleMi[missionIndex].nCount);
		}
		// A count equal to the target already counts as success: with target 3 and count 3, entry
		// 0 is shown.
		if(count >= target)
		{
			m_pMissionResult[0].SetActive(true);
			m_pMissionResult[1].SetActive(false);
		}
		else
		{
			m_pMissionResult[0].SetActive(false);
			m_pMissionResult[1].SetActive(true);
		}
	}

	public void Click_ShowResultData()
	{
		// The logos are destroyed before the reward panel opens.
		Hide_SingleResult();
		Single_ResultReward.GetInstance().Show_ResultReward();
	}
	public void Click_ShowAnotherData()
	{
		Hide_SingleResult();
		MaguScrollViewItemDataDriven.SingleAnotherResultDriven.GetInstance().Init();
	}
}
