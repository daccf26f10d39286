/*
 * Runs the after-game ranking check as a state machine held in a plain singleton.
 * Init_RankingCheck records the game mode. INIT then either jumps to FINISH (challenge mode for
 * battle and HR single) or sets a request parameter and moves to GET_CB_LEAGUEINFO, which sends
 * the league-info web request. CallBack_ReciveRank and CallBack_GetFriendRank move between the
 * rank states. FINISH compares m_LeagueInSave with m_LeagueOutSave to choose between
 * Menu_RankingChange and the page or popup for the current view. Check_ChangeRank separately
 * decides when the per-mode saved rank is overwritten.
 */
using UnityEngine;
using Network_Web;
using Data_Base;

/// <summary>
/// Only INIT, GET_CB_LEAGUEINFO and FINISH do work in Change_RankingCheck; the other values are
/// just stored and steer the two callbacks.
/// </summary>
public enum RANKINGCHECK_STATE {
	INIT=0,
	// GetRank
	GET_CB_TOTAL,
	GET_HR_SINGLE,
	GET_HR_ONLINE,
	GET_CB_FRIEND,
	// 
	GET_CB_MYRANK,
	GET_HR_SINGLEMYRANK,
	GET_HR_ONLINEMYRANK,
	// GetNormal
	GET_CB_LEAGUEINFO,
	
	FINISH,
};

/// <summary>
/// A plain class rather than a component, so GetInstance creates it with new and holds the single
/// instance in a static field.
/// </summary>
public class Menu_RankingCheck {
	
	long m_mysaverank;
	/// <summary>
	/// Set before each switch so the rank callbacks know which step the chain is at.
	/// </summary>
	RANKINGCHECK_STATE m_rankingcheckstate;
	EnumList.GAMEMODE_TYPE m_gamemode;
	 
	private static Menu_RankingCheck pInstance = null;	
	public static Menu_RankingCheck GetInstance ()
    {
		if( pInstance == null)
		{			
			pInstance = new Menu_RankingCheck();			
		}
		return pInstance;
	}
	
	void OnDestroy()	
	{
		if( pInstance != null)
			pInstance = null;
	}
	
 	/// <summary>
 	/// Records the mode that INIT and FINISH branch on, then starts the chain.
 	/// </summary>
 	public void Init_RankingCheck( EnumList.GAMEMODE_TYPE _mode)
	{ 				
		m_gamemode = _mode;
		Change_RankingCheck( RANKINGCHECK_STATE.INIT); 
	}
	
	public void	Change_RankingCheck( RANKINGCHECK_STATE _state)
	{		
		m_rankingcheckstate = _state;

		switch( m_rankingcheckstate)
	 	{
	 		case RANKINGCHECK_STATE.INIT :				
				if( m_gamemode == EnumList.GAMEMODE_TYPE.BATTLE_MODE)
				{
					// 친구들 갱신 ( 네트워크 NO, 기존 통신으로 )
					FenreToData.GetInstance().Init_FriendRankList();

					// In challenge mode, battle and HR single skip the request and finish at once;
					// HR online below has no such check.
					if(Director.MenuDirector.GetInstance().m_bChallengeMode)
					{
						Change_RankingCheck( RANKINGCHECK_STATE.FINISH);
					}
					else
					{
						// Parameter for the RANK_LEAGUEINFO request sent in the next state: 2 for
						// battle, 3 for HR single, 4 for HR online.
						Net_Data.GetInstance().m_sendparam[0] = string.Format( "2");
						Change_RankingCheck( RANKINGCHECK_STATE.GET_CB_LEAGUEINFO);
					}
				}
				else if( m_gamemode == EnumList.GAMEMODE_TYPE.HR_SINGLE_MODE)
				{
					if(Director.MenuDirector.GetInstance().m_bChallengeMode)
					{
						Change_RankingCheck( RANKINGCHECK_STATE.FINISH);
					}
					else
					{
						Net_Data.GetInstance().m_sendparam[0] = string.Format( "3");
						Change_RankingCheck( RANKINGCHECK_STATE.GET_CB_LEAGUEINFO);
					}
				}
				else if( m_gamemode == EnumList.GAMEMODE_TYPE.HR_ONLINE_MODE)				
				{			
					Net_Data.GetInstance().m_sendparam[0] = string.Format( "4");
					Change_RankingCheck( RANKINGCHECK_STATE.GET_CB_LEAGUEINFO);
				}
			break;
			case RANKINGCHECK_STATE.GET_CB_LEAGUEINFO :			
				// Sends the request; the state stays GET_CB_LEAGUEINFO afterwards.
				Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.RANK_LEAGUEINFO);
				break;
			case RANKINGCHECK_STATE.FINISH :
			
				// In the mission view nothing below runs, including the indicator hide at the end.
				if( UIManager.ViewManager.GetInstance().m_eViewMode != UIManager.eMANU.MiSSION)
				{
					// ViewManager 보기모드를 세팅해 주고 실행을 시켜준다				
					if(Director.MenuDirector.GetInstance().m_bChallengeMode)
					{
						// In challenge mode only battle acts, showing the indicator and switching
						// to the battle view; the indicator hide below is skipped.
						if( m_gamemode == EnumList.GAMEMODE_TYPE.BATTLE_MODE)
						{
							Indicator.GetInstance().Active();
							UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.BATTLE);
						}
					}
			  		else
					{
						
						// CB 와 HR 싱글만 처리해 준다	
						long mynewrank = Net_Data.GetInstance().m_LeagueInSave;
						long mysaverank = Net_Data.GetInstance().m_LeagueOutSave;
						long leagueMax = Net_Data.GetInstance().m_stLeagueInfo.stLeagueList.Count;
						// A rank change is shown only when InSave is above 1, greater than
						// OutSave, and OutSave is below the list size. InSave 5, OutSave 3 with 20
						// entries passes. OutSave 20 with 20 entries fails, which keeps the
						// popup's read of stLeagueList[OutSave] in range.
						if(  mynewrank > 1 && mynewrank > mysaverank && mysaverank < leagueMax)
						{
							FenreToData.MARBLERANK_MODE _mode = FenreToData.MARBLERANK_MODE.NONE;				
							// Result modes 1 and 7 map to single, 2 to HR single or online by
							// network type, and 3 to battle; any other value leaves NONE.
							if( Director.MenuDirector.GetInstance().m_nResultMode ==1)				
							{
								_mode = FenreToData.MARBLERANK_MODE.SINGLE_MODE;				
							}
							else if( Director.MenuDirector.GetInstance().m_nResultMode ==7)				
							{
								_mode = FenreToData.MARBLERANK_MODE.SINGLE_MODE;				
							}
							else if( Director.MenuDirector.GetInstance().m_nResultMode ==2)
							{
								if( Director.MenuDirector.GetInstance().m_networkGame == EnumList.NETWORK_TYPE.SINGLE_PLAY )
									_mode = FenreToData.MARBLERANK_MODE.HR_SINGLE_MODE;				
								else
									_mode = FenreToData.MARBLERANK_MODE.HR_ONLINE_MODE;				
							}
							else if( Director.MenuDirector.GetInstance().m_nResultMode ==3)				
							{
								_mode = FenreToData.MARBLERANK_MODE.BATTLE_MODE;		
							}							

							// A BACK result skips both the popup and the page refresh, and leaves
							// m_bRankingChange as it was.
							if( Director.MenuDirector.GetInstance().m_nResultMode != (int)EnumList.RESULTSTATS.BACK) {
										
								// The popup needs no tutorial box and m_bRankingChange set; the
								// flag is set true afterwards either way, so a false flag blocks
								// only one pass.
								if( Net_Data.GetInstance().m_bTutorialBox == false && Net_Data.GetInstance().m_bRankingChange)
								{
									Menu_RankingChange.GetInstance().Init_RankingChange( _mode);
								}else 
								{
									if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.HOMERUN)
									{
										HomerunPage.GetInstance().HR_Page2Active();
									}									
									else if( Director.MenuDirector.GetInstance().m_nModeSelectPage >0 && HomerunBattleModePage.GetInstance())
									{
										// Reached when the page-select count is positive and a
										// battle-mode page instance exists.
										HomerunBattleModePage.GetInstance().SetActive(true);
										HomerunBattleModePage.GetInstance().ReFlashRankInfo();
									}
									else if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.NEW_SEASON_BATTLE)
									{
										SeasonBattleModePage.GetInstance().SetActive(true);
										SeasonBattleModePage.GetInstance().ReFlashRankInfo();
									}									
									else if( UIManager.ViewManager.GetInstance().m_eViewMode != UIManager.eMANU.MiSSION) 
									{
										Util.PopupBox.GetInstance().SetRankingPopup();
									}													
								}
								Net_Data.GetInstance().m_bRankingChange =true;
							}
						}else{
							// Covers no gain, already first, and a new rank at the end of the
							// list.
							UIManager.eMANU vm = UIManager.ViewManager.GetInstance().m_eViewMode;
							// 연맹랭킹에 밀려 났을 경우 
							Net_Data.GetInstance().m_LeagueInSave = Net_Data.GetInstance().m_LeagueOutSave;
							// Homerun and battle-mode views go through the page-reset logic below;
							// every other view just opens the ranking popup.
							if( vm == UIManager.eMANU.HOMERUN || vm == UIManager.eMANU.NEW_HOMERUN_BATTLE || vm == UIManager.eMANU.NEW_SEASON_BATTLE || vm == UIManager.eMANU.HOMERUN_BATTLE)
							{							
								// 미션이 완료 되었을경우 && 랭킹 순위 업데이트가 되어 있지 않을 경우 미션 완료 팝업을 보여준다.
								if( Director.MenuDirector.GetInstance().m_bRankingPageReset == false)
								{		          
									// A reward rank other than -1 opens the ranking popup and
									// resets whichever battle-mode page exists; otherwise the
									// first available page is refreshed.
									if( Net_Data.GetInstance().m_stLeagueReward.nRank != -1)
									{
										Director.MenuDirector.GetInstance().m_bRankingPageReset = false;
										Util.PopupBox.GetInstance().SetRankingPopup();
										
										if( HomerunBattleModePage.GetInstance())
										{
											HomerunBattleModePage.GetInstance().m_bPageIniti = true;
											HomerunBattleModePage.GetInstance().AllPopup_Disable();
										}
										else if( SeasonBattleModePage.GetInstance())
										{
											SeasonBattleModePage.GetInstance().m_bPageIniti = true;
											SeasonBattleModePage.GetInstance().AllPopup_Disable();
										}
									}
									else if( Director.MenuDirector.GetInstance().m_nModeSelectPage >0 && HomerunBattleModePage.GetInstance())
									{
										HomerunBattleModePage.GetInstance().SetActive(true);
										HomerunBattleModePage.GetInstance().ReFlashRankInfo();
									}
									else if( Director.MenuDirector.GetInstance().m_nModeSelectPage >0 && SeasonBattleModePage.GetInstance())
									{
										SeasonBattleModePage.GetInstance().SetActive(true);
										SeasonBattleModePage.GetInstance().ReFlashRankInfo();
									}
									else if( HomerunPage.GetInstance() != null)
									{
										HomerunPage.GetInstance().HR_Page2Active();
									}
									
								}
								else // 미션 완료 팝업을 이미 보여준 상황일 경우 팝업만 시작되는 화면을 연다.
								{
									Director.MenuDirector.GetInstance().m_bRankingPageReset = false;
									Util.PopupBox.GetInstance().SetRankingPopup();
								}							
			
							}else
							{
								Director.MenuDirector.GetInstance().m_bRankingPageReset = false;
		 						Util.PopupBox.GetInstance().SetRankingPopup();
							}				
						}
						// 전처리기를 끝낸 후 Load 종료 변수 초기화						
						Indicator.GetInstance().setMainVisible(false);
					} 
				}
			break;
	 	}	
	}
	
	// 새로운 랭킹 저장 
	public void Check_ChangeRank( EnumList.GAMEMODE_TYPE _mode)
	{
		// The saved rank is overwritten when there is no record (score and rank both 0) or the
		// player is last (rank equals totalMember). Otherwise it is overwritten only when nothing
		// is saved yet or the saved rank is at most the new one. Saved 10 and new 12 stores 12,
		// while saved 10 and new 8 keeps 10.
		if(( FenreToData.GetInstance().m_stGlobalInfo[(int)_mode].score == 0 && FenreToData.GetInstance().m_stGlobalInfo[(int)_mode].rank == 0) ||
			( FenreToData.GetInstance().m_stGlobalInfo[(int)_mode].rank == FenreToData.GetInstance().m_stGlobalInfo[(int)_mode].totalMember))
		{	// 순위를 갱신해 줌
			FenreToData.GetInstance().m_SaveRank[(int)_mode] = FenreToData.GetInstance().m_stGlobalInfo[(int)_mode].rank;
		}else
		{
			if( FenreToData.GetInstance().m_SaveRank[(int)_mode] == 0 ||
				FenreToData.GetInstance().m_SaveRank[(int)_mode] <= FenreToData.GetInstance().m_stGlobalInfo[(int)_mode].rank)
			{	// 순위를 갱신해 줌
				FenreToData.GetInstance().m_SaveRank[(int)_mode] = FenreToData.GetInstance().m_stGlobalInfo[(int)_mode].rank;
			}
		}
	}
	
	/// <summary>
	/// Advances two chains whatever _result holds: CB_TOTAL to CB_MYRANK to FINISH, and HR_SINGLE
	/// to HR_SINGLEMYRANK to HR_ONLINE to HR_ONLINEMYRANK to FINISH. Any other state ignores the
	/// callback.
	/// </summary>
	public void CallBack_ReciveRank(int _result)
	{		
		switch( m_rankingcheckstate)
		{
			case RANKINGCHECK_STATE.GET_CB_TOTAL :  
					Change_RankingCheck( RANKINGCHECK_STATE.GET_CB_MYRANK);
			break;
			case RANKINGCHECK_STATE.GET_HR_SINGLE : 
					Change_RankingCheck( RANKINGCHECK_STATE.GET_HR_SINGLEMYRANK);
			break;
			
			case RANKINGCHECK_STATE.GET_HR_SINGLEMYRANK : 
					Change_RankingCheck( RANKINGCHECK_STATE.GET_HR_ONLINE);
			break;
			
			case RANKINGCHECK_STATE.GET_HR_ONLINE :
				Change_RankingCheck( RANKINGCHECK_STATE.GET_HR_ONLINEMYRANK);
			break;
			
			case RANKINGCHECK_STATE.GET_CB_MYRANK : 
				Change_RankingCheck( RANKINGCHECK_STATE.FINISH);
			break;
			case RANKINGCHECK_STATE.GET_HR_ONLINEMYRANK : 
				Change_RankingCheck( RANKINGCHECK_STATE.FINISH);
			break;
		}
	}
	
	public  void CallBack_GetFriendRank( int _result)
	{
		// While friends remain to be sent, the state becomes GET_CB_FRIEND, which
		// Change_RankingCheck only records; once done, the friend ranks are set and the chain
		// moves to GET_CB_TOTAL.
		if( FenreToData.GetInstance().Check_SendFriendList())
		{
			Change_RankingCheck( RANKINGCHECK_STATE.GET_CB_FRIEND);
		}else
		{
			FenreToData.GetInstance().Set_FriendDataRank();
			Change_RankingCheck( RANKINGCHECK_STATE.GET_CB_TOTAL);
		}
	}
}
