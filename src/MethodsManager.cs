/*
 * Routes the main menu's mode choices by setting fields on the shared MenuDirector and then
 * sending a web request or switching the view. For the single season, SingleSeasonSelect asks for
 * league data while any league team is missing. Otherwise GoSingleSeasonPage reloads the save file
 * and, when a saved match still fits the current user and schedule, shows a resume popup that is
 * answered through SingleBtnEvent. SetCurrentGameCount finds the next playable day in
 * PennantData's schedule, simulating rejected days through SetAutoPlayRecord. SetMyGameRecord
 * records the player's day, and SetPlayerData adds each match's player lines to the league team
 * tables.
 */
using UnityEngine;
using Network_Web;
using Data_Base;
using GameManager;

public class MethodsManager : MonoBehaviour {
	private static MethodsManager m_pInstance = null;
	/// <summary>
	/// Returns the shared instance, creating one with new on the first call; OnDestroy clears the
	/// field, so the next call after destruction creates another.
	/// </summary>
	public static MethodsManager GetInstance()
	{
	
		if(m_pInstance == null)
		{
			m_pInstance = new MethodsManager();
		}
		return m_pInstance;
	}
	void OnDestroy()
	{
		m_pInstance = null;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

		public void InitReturnPvP()
		{
				Director.MenuDirector.GetInstance().m_nResultMode = 0;
				Director.MenuDirector.GetInstance().m_nSingleState = 0;
				
				Frame_Top.GetInstance().CallBackGunyReflash(false);		// 상단의 구니 갱신
				Frame_Top.GetInstance().CallBackCashReflash(false);		// 상단의 캐쉬 갱신 함수 호출 
		}
		public void SingleSeasonSelect()
		{
				Indicator.GetInstance().setMainVisible(true);

				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);			// 홈으로 가기 버튼
				// string.Format with no arguments returns the literal, so slot 0 of the shared
				// send parameters becomes "1" before either branch below runs.
				Net_Data.GetInstance().m_sendparam[0] = string.Format("1");
				Director.MenuDirector.GetInstance().m_eSelectMode = eSELECTMODE_.SINGLE_SEASON;	// 메뉴 타입을 싱글시즌으로 결정 
			
				int i = 0;
				// Set when any league team slot below m_nMaxTeam is still null; one missing team
				// is enough to send the rank and league request, and the scan checks every slot
				// without stopping early. On that branch this method does not call
				// GoSingleSeasonPage.
				bool bNeedRankLeagueInfo = false;
				for (i = 0; i < PennantData.GetInstance().m_stSchedule.m_nMaxTeam; i++)
				{

					if (PlayerData.GetInstance().m_LeagueTeam[i] == null)
					{
							bNeedRankLeagueInfo = true;
					}

				}
				if (bNeedRankLeagueInfo)
				{
						// 리그 순위 요청하고 
						Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.RANK_LEAGUEINFO);
				}
				else
				{
						//	바로 리그 정보 요청으로 넘어감 
						GoSingleSeasonPage();

				}
		}

		public void GoSingleSeasonPage()
		{
				MatchManager.GetInstance();
				File_Mgr.SaveLoad.instance.Load_data();		// 싱글시즌 파일 데이터를 읽고 
				// 저장된 정보가 없을 경우냐, 내가 모드를 바꿨을 경우에는 현재 진행 상황을 보여줄 필요가 없다. 솔로시즌(싱글시즌) 화면으로만 이동한다. (특히 모드를 바꿀 때 mode_class가 0으로 저장되므로)
				if (MatchManager.GetInstance().matchInfo != null && MatchManager.GetInstance().matchInfo.bSaveMode == true)
				{// 이어하기 데이터가 있으면... 
						// The saved match is offered for resuming only when its user, season year,
						// team, game number and season length all equal the current ones. If the
						// schedule has moved on, say from game 12 to game 13 since the save, the
						// else branch clears bSaveMode and writes the file back, so the stale
						// match is not offered again.
						if (MatchManager.GetInstance().matchInfo.nUserSeq == UserInfo.GetInstance().m_stUserInfo.nUserSeq &&
					MatchManager.GetInstance().matchInfo.schedule_myYear == PennantData.GetInstance().m_stSchedule.myYear &&
					MatchManager.GetInstance().matchInfo.schedule_myTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx &&
					MatchManager.GetInstance().matchInfo.schedule_game == Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game) &&
					MatchManager.GetInstance().matchInfo.schedule_gameMax == PennantData.GetInstance().m_stSchedule.gameMax)
						{
								// Sides 0 and 1 of the saved match, named user and enemy here;
								// each index picks that side's team info and its score for the
								// popup.
								int User_idx = MatchManager.GetInstance().Match_Get_AWAYHOME(0);
								int Enemy_idx = MatchManager.GetInstance().Match_Get_AWAYHOME(1);
								TeamInfo User_Teaminfo;
								TeamInfo Enemy_Teaminfo;
	
								User_Teaminfo = MatchManager.GetInstance().Match_Get_Team(User_idx);
								Enemy_Teaminfo = MatchManager.GetInstance().Match_Get_Team(Enemy_idx);

								MatchManager.GetInstance().Match_Get_Score(User_idx, 15);		// 스코어 구하기..

								// The popup reports the player's choice later through
								// SingleBtnEvent, so resuming or discarding the saved match
								// happens there rather than in this method.
								Util.PopupBox.GetInstance().SetSingleLoadBox(User_Teaminfo.client_idx,
				Enemy_Teaminfo.client_idx,
				 MatchManager.GetInstance().Match_Get_Score(User_idx, 15),
				 MatchManager.GetInstance().Match_Get_Score(Enemy_idx, 15),
				Util.Utility.G_GetInt(MatchManager.GetInstance().matchInfo.stInfo.inning),
				MatchManager.GetInstance().matchInfo.stInfo.bhalf,
				Util.Utility.G_GetInt(MatchManager.GetInstance().matchInfo.m_nInningMode),
				MatchManager.GetInstance().matchInfo.bFullCountMode,
				SingleBtnEvent);
						}
						else
						{
								MatchManager.GetInstance().matchInfo.bSaveMode = false;
								File_Mgr.SaveLoad.instance.Save_Data();

								Indicator.GetInstance().setMainVisible(true);
								UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SINGLE);

						}

				}
				else
				{


						Indicator.GetInstance().setMainVisible(true);
						UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SINGLE);
				}
		}
		/// <summary>
		/// Callback from the resume popup: 0 discards the saved match the same way a mismatched
		/// save is discarded and opens the single-season view; any other value resumes through
		/// LoadSingleGame.
		/// </summary>
		public void SingleBtnEvent(int value)
		{
				if (value == 0)//안하기 
				{
						MatchManager.GetInstance().matchInfo.bSaveMode = false;
						File_Mgr.SaveLoad.instance.Save_Data();
						Net_Data.GetInstance().m_bMenu_Btn_Flag = false;        // 확인창 중복호출 안되게 막는다.
						Indicator.GetInstance().setMainVisible(true);
						UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SINGLE);
						return;
				}
				LoadSingleGame();

		}
		public void LoadSingleGame()
		{
				Director.MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEGAME;
				Director.MenuDirector.GetInstance().m_bLeague = true;
				// Must be false before SetCurrentGameCount runs below, since that method takes its
				// post-season branch whenever this flag is set.
				Director.MenuDirector.GetInstance().m_bPostSeason = false;
				// Both team slots start at 0; SetCurrentGameCount overwrites them while
				// auto-playing skipped days and again when it finds the player's pairing.
				Director.MenuDirector.GetInstance().m_myTeam = 0;
				Director.MenuDirector.GetInstance().m_cpuTeam = 0;
		
				// Stadium and weather are read from the saved match before SetCurrentGameCount,
				// because each day it auto-plays replaces matchInfo with a fresh MatchInfo.
				// matchInfo must be set here; the popup path reaches this only after
				// GoSingleSeasonPage found it non-null.
				Director.MenuDirector.GetInstance().m_Stadium = MatchManager.GetInstance().matchInfo.stadium;
				Director.MenuDirector.GetInstance().m_Weather = MatchManager.GetInstance().matchInfo.m_Weather;

				SetCurrentGameCount();// 경기수 설정
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_START);

				Indicator.GetInstance().setMainVisible(true);
		}
		/// <summary>
		/// Walks the schedule columns (days) and finds the first day where more than one team still
		/// has score -1 (unplayed). Days that Schedule_Setting rejects are auto-simulated and the
		/// loop moves on; the first accepted day stops the loop and becomes m_nCurrentGameCount.
		/// In the post season the game is its next one, against the opponent its schedule holds,
		/// the team placed higher at home.
		/// </summary>
		public void SetCurrentGameCount()
		{
				// A season game is a single game, whatever mode the last match was (a card battle leaves its own).
				Director.MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEGAME;
				if (Director.MenuDirector.GetInstance().m_bPostSeason)
				{
						// Post season: the game index is the post-season game number, and the
						// opponent is read from the single schedule data at that index. With the
						// player ranked 2 and the opponent 4, 2 < 4 passes true to setHomeAway; an
						// equal or larger rank number passes false.
						int nGame = PennantData.GetInstance().m_stPostSeason.nGame;
						int nMyTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
						int nEnemy = Net_Data.GetInstance().m_stSingleScheduleData[nGame];
						Net_Data.GetInstance().m_nCurrentGameCount = nGame;
						Director.MenuDirector.GetInstance().m_myTeam = nMyTeam;
						Director.MenuDirector.GetInstance().m_cpuTeam = nEnemy;
						Director.MenuDirector.GetInstance().setHomeAway(PennantData.GetInstance().m_stSchedule.SeasonRanking[nMyTeam] < PennantData.GetInstance().m_stSchedule.SeasonRanking[nEnemy]);
						return;
				}
				// From the second game on, the rest-day counter restarts at 0, so days auto-played
				// during this scan fill the Rest_Today arrays from their first block; at game 0 or
				// 1 the counter is left as it is.
				if (Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game) > 1)
				{
						//휴식일 정리해서 넘겨준다
						PennantData.GetInstance().m_stSchedule.nnRestGame_cnt = 0;
				}
				Net_Data.GetInstance().m_nCurrentGameCount = 0;

				int nMaxWeeks = PennantData.GetInstance().m_stSchedule.m_nMaxWeeks[PennantData.GetInstance().m_stSchedule.difficulty];
				// For each column, how many teams still have score -1; a new int array starts all
				// zero, so each count starts at 0. With 8 teams and nothing played on day 5,
				// nMaxRest[5] reaches 8.
				int[] nMaxRest = new int[nMaxWeeks];
				int i = 0;
				int j = 0;
				for (i = 0; i < nMaxWeeks; i++)
				{
						for (j = 0; j < PennantData.GetInstance().m_stSchedule.m_nMaxTeam; j++)
						{
								if (PennantData.GetInstance().m_stSchedule.scheduleScore[j, i] == -1)
								{
										nMaxRest[i]++;
								}
						}
						if (nMaxRest[i] > 1)
						{						// 현재 하루가 휴식수가 2개 이상이면 경기를 뛰는걸로 판단함 
								// The candidate day is stored before Schedule_Setting is asked,
								// because SetAutoPlayRecord reads m_nCurrentGameCount as the
								// column it fills.
								Net_Data.GetInstance().m_nCurrentGameCount = i;
								if (PennantData.GetInstance().Schedule_Setting(i, 0, false) == false)
								{														//하루 4경기 씩 있는것은 자동 경기만 돈다. 
										SetAutoPlayRecord();
								}
								else
								{
										// The player's day: the match is the player's pairing, side 0 away and side 1 at home as SetAutoPlayRecord plays them.
										for (j = 0; j < PennantData.GetInstance().m_stSchedule.m_nMaxTeam / 2; j++)
										{
												// nSide is the slot that holds the player's team, if
												// the pairing has it. For a pairing (5, 3) with the
												// player on team 3, nSide is 1, the opponent is slot
												// 0, team 5, and setHomeAway gets true; pairings
												// without the player are skipped.
												int nSide = PennantData.GetInstance().GetScheduleTeam(j, 1) == UserInfo.GetInstance().m_stUserInfo.nTeamIdx ? 1 : 0;
												if (PennantData.GetInstance().GetScheduleTeam(j, nSide) != UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
														continue;
												Director.MenuDirector.GetInstance().m_myTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
												Director.MenuDirector.GetInstance().m_cpuTeam = PennantData.GetInstance().GetScheduleTeam(j, nSide ^ 1);
												Director.MenuDirector.GetInstance().setHomeAway(nSide == 1);
										}
										break;
								}
						}


				}
				// A count still at 0 with i past 10 is taken as the end of the season, and the
				// count becomes i; a scan that finishes without break leaves i equal to nMaxWeeks.
				if (Net_Data.GetInstance().m_nCurrentGameCount == 0 && i > 10)
				{				//시즌 종료시에 
						Net_Data.GetInstance().m_nCurrentGameCount = i;
				}
		}

		/// <summary>
		/// Simulates the four pairings of day m_nCurrentGameCount and writes their scores and
		/// results into column gc. When Schedule_Setting accepts the day, the game counter and
		/// m_nCurrentGameCount both advance by one. Otherwise each result is also copied into block
		/// nnRestGame_cnt of the Rest_Today arrays, and that counter advances instead.
		/// </summary>
		void SetAutoPlayRecord()
		{
				int i = 0;
				int gc = Net_Data.GetInstance().m_nCurrentGameCount;
				int nMyTeam = 0;
				int nEnemyTeam = 0;
				int nMyScore = 0;
				int nEnemyScore = 0;
	//이미 기록이 있어서 더이상 경기을 뛰과 화면에 출력만 할수 있도록 한다
				MatchManager.GetInstance().matchInfo = new MatchInfo();

				// 일단 기록을 연산한다 
				Simulator simulator = new Simulator();
				if (PennantData.GetInstance().Schedule_Setting(gc, 0, false) == true)
				{
						for (i = 0; i < 4; i++)
						{
								nMyTeam = PennantData.GetInstance().GetScheduleTeam(i, 0);
								nEnemyTeam = PennantData.GetInstance().GetScheduleTeam(i, 1);
								Director.MenuDirector.GetInstance().m_myTeam = nMyTeam;
								Director.MenuDirector.GetInstance().m_cpuTeam = nEnemyTeam;
								Director.MenuDirector.GetInstance().setHomeAway(false);

								simulator.init(nMyTeam, nEnemyTeam, EnumList.MATCH_TYPE.TEAMLEAGUE, false);

								SetPlayerData(nMyTeam, nEnemyTeam);

								nMyScore = MatchManager.GetInstance().Match_Get_Score(0, 15);
								nEnemyScore = MatchManager.GetInstance().Match_Get_Score(1, 15);
								PennantData.GetInstance().m_stSchedule.scheduleScore[nMyTeam, gc] = nMyScore;
								PennantData.GetInstance().m_stSchedule.scheduleScore[nEnemyTeam, gc] = nEnemyScore;

								// A 5–3 score stores 1 for the higher-scoring team and 3 for the
								// other; a 4–4 tie stores 2 for both. The else branch and
								// SetMyGameRecord use the same codes.
								if (nMyScore > nEnemyScore)
								{				//승패 기록 
										PennantData.GetInstance().m_stSchedule.gameResult[nMyTeam, gc] = 1;
										PennantData.GetInstance().m_stSchedule.gameResult[nEnemyTeam, gc] = 3;
								}
								else if (nMyScore < nEnemyScore)
								{
										PennantData.GetInstance().m_stSchedule.gameResult[nMyTeam, gc] = 3;
										PennantData.GetInstance().m_stSchedule.gameResult[nEnemyTeam, gc] = 1;
								}
								else
								{
										PennantData.GetInstance().m_stSchedule.gameResult[nMyTeam, gc] = 2;
										PennantData.GetInstance().m_stSchedule.gameResult[nEnemyTeam, gc] = 2;
								}
								// scheduleLoseScore has no day index, so each team keeps only the
								// runs scored against it in its latest recorded game.
								PennantData.GetInstance().m_stSchedule.scheduleLoseScore[nMyTeam] = nEnemyScore;
								PennantData.GetInstance().m_stSchedule.scheduleLoseScore[nEnemyTeam] = nMyScore;

								// Slots 4 and 5 of the send parameters end up as the player's team
								// score and its opponent's, whichever side of the pairing the
								// player's team was on; a day without the player's team leaves
								// them unchanged.
								if (nMyTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx || nEnemyTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
								{
										if (nMyTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
										{
												Net_Data.GetInstance().m_sendparam[4] = nMyScore.ToString();
												Net_Data.GetInstance().m_sendparam[5] = nEnemyScore.ToString();
										}
										else
										{
												Net_Data.GetInstance().m_sendparam[5] = nMyScore.ToString();
												Net_Data.GetInstance().m_sendparam[4] = nEnemyScore.ToString();
										}
								}
						}

						// The game counter is read and written back one higher through Utility's
						// getter and setter, the same step SetMyGameRecord takes after the
						// player's own game.
						int nCurrGame = Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game);
						Util.Utility.G_SetInt(PennantData.GetInstance().m_stSchedule.game, nCurrGame + 1);

						Net_Data.GetInstance().m_nCurrentGameCount++;
				}
				else
				{
						for (i = 0; i < 4; i++)
						{
								nMyTeam = PennantData.GetInstance().GetScheduleTeam(i, 0);
								nEnemyTeam = PennantData.GetInstance().GetScheduleTeam(i, 1);
								Director.MenuDirector.GetInstance().m_myTeam = nMyTeam;
								Director.MenuDirector.GetInstance().m_cpuTeam = nEnemyTeam;

								Director.MenuDirector.GetInstance().m_Inning = 9;
								Director.MenuDirector.GetInstance().m_bFullCount = false;
								Director.MenuDirector.GetInstance().setHomeAway(false);
								// Unity's integer Random.Range excludes its upper bound, so
								// weather is one of 1 to 4.
								Director.MenuDirector.GetInstance().m_Weather = Random.Range(1, 5); //날씨는 익명이 좋을거 같다.(서버 부하 문제, 경기당 데이터 또한 서버에 날아갈것임 (그닥 필요 없는 데이터) 

								simulator.init(nMyTeam, nEnemyTeam, EnumList.MATCH_TYPE.TEAMLEAGUE, false);

								SetPlayerData(nMyTeam, nEnemyTeam);

								nMyScore = MatchManager.GetInstance().Match_Get_Score(0, 15);
								nEnemyScore = MatchManager.GetInstance().Match_Get_Score(1, 15);
								PennantData.GetInstance().m_stSchedule.scheduleScore[nMyTeam, gc] = nMyScore;
								PennantData.GetInstance().m_stSchedule.scheduleScore[nEnemyTeam, gc] = nEnemyScore;

								// The Rest_Today arrays hold one block of m_nMaxTeam entries per
								// rest day. With 8 teams, counter 2 and team 5, the index is 5 + 2
								// × 8 = 21.
								PennantData.GetInstance().m_stSchedule.scheduleScore_Rest_Today[nMyTeam + PennantData.GetInstance().m_stSchedule.nnRestGame_cnt * PennantData.GetInstance().m_stSchedule.m_nMaxTeam] = nMyScore;
								PennantData.GetInstance().m_stSchedule.scheduleScore_Rest_Today[nEnemyTeam + PennantData.GetInstance().m_stSchedule.nnRestGame_cnt * PennantData.GetInstance().m_stSchedule.m_nMaxTeam] = nEnemyScore;

								if (nMyScore > nEnemyScore)
								{				//승패 기록 
										PennantData.GetInstance().m_stSchedule.gameResult[nMyTeam, gc] = 1;
										PennantData.GetInstance().m_stSchedule.gameResult[nEnemyTeam, gc] = 3;

										PennantData.GetInstance().m_stSchedule.gameResult_Rest_Today[nMyTeam + PennantData.GetInstance().m_stSchedule.nnRestGame_cnt * PennantData.GetInstance().m_stSchedule.m_nMaxTeam] = 1;
										PennantData.GetInstance().m_stSchedule.gameResult_Rest_Today[nEnemyTeam + PennantData.GetInstance().m_stSchedule.nnRestGame_cnt * PennantData.GetInstance().m_stSchedule.m_nMaxTeam] = 3;
								}
								else if (nMyScore < nEnemyScore)
								{
										PennantData.GetInstance().m_stSchedule.gameResult[nMyTeam, gc] = 3;
										PennantData.GetInstance().m_stSchedule.gameResult[nEnemyTeam, gc] = 1;

										PennantData.GetInstance().m_stSchedule.gameResult_Rest_Today[nMyTeam + PennantData.GetInstance().m_stSchedule.nnRestGame_cnt * PennantData.GetInstance().m_stSchedule.m_nMaxTeam] = 3;
										PennantData.GetInstance().m_stSchedule.gameResult_Rest_Today[nEnemyTeam + PennantData.GetInstance().m_stSchedule.nnRestGame_cnt * PennantData.GetInstance().m_stSchedule.m_nMaxTeam] = 1;
								}
								else
								{
										PennantData.GetInstance().m_stSchedule.gameResult[nMyTeam, gc] = 2;
										PennantData.GetInstance().m_stSchedule.gameResult[nEnemyTeam, gc] = 2;

										PennantData.GetInstance().m_stSchedule.gameResult_Rest_Today[nMyTeam + PennantData.GetInstance().m_stSchedule.nnRestGame_cnt * PennantData.GetInstance().m_stSchedule.m_nMaxTeam] = 2;
										PennantData.GetInstance().m_stSchedule.gameResult_Rest_Today[nEnemyTeam + PennantData.GetInstance().m_stSchedule.nnRestGame_cnt * PennantData.GetInstance().m_stSchedule.m_nMaxTeam] = 2;
								}
								PennantData.GetInstance().m_stSchedule.scheduleLoseScore[nMyTeam] = nEnemyScore;
								PennantData.GetInstance().m_stSchedule.scheduleLoseScore[nEnemyTeam] = nMyScore;
				
						}
			

						// Moves to the next block for the next rest day; m_nCurrentGameCount and
						// the game counter do not advance on this branch.
						PennantData.GetInstance().m_stSchedule.nnRestGame_cnt++;
				}
		}

		/// <summary>
		/// The player's season game was kept: its day is recorded in the schedule as
		/// SetAutoPlayRecord records a day, the player's pairing with the match's score and the
		/// day's other pairings simulated, and the season moves on to its next game. The match
		/// stays the one the result screens read.
		/// </summary>
		public void SetMyGameRecord()
		{
				// The player's match and the menu's team pair are set aside because simulating the
				// other pairings replaces matchInfo and overwrites both team fields; all three are
				// put back after the loop.
				MatchInfo myMatch = MatchManager.GetInstance().matchInfo;
				int nMenuMyTeam = Director.MenuDirector.GetInstance().m_myTeam;
				int nMenuCpuTeam = Director.MenuDirector.GetInstance().m_cpuTeam;
				int nMyScore = MatchManager.GetInstance().Match_Get_Score(0, 15);
				int nEnemyScore = MatchManager.GetInstance().Match_Get_Score(1, 15);
				int gc = Net_Data.GetInstance().m_nCurrentGameCount;
				PennantData.GetInstance().Schedule_Setting(gc, 0, false);
				for (int i = 0; i < PennantData.GetInstance().m_stSchedule.m_nMaxTeam / 2; i++)
				{
						int nTeamA = PennantData.GetInstance().GetScheduleTeam(i, 0);
						int nTeamB = PennantData.GetInstance().GetScheduleTeam(i, 1);
						// Side 0's score goes to the player's team: with the player as team B and
						// a 6–2 match, B records 6 and A records 2. For pairings without the
						// player, both values are replaced by the simulation below.
						int nScoreA = nTeamA == UserInfo.GetInstance().m_stUserInfo.nTeamIdx ? nMyScore : nEnemyScore;
						int nScoreB = nTeamA == UserInfo.GetInstance().m_stUserInfo.nTeamIdx ? nEnemyScore : nMyScore;
						if (nTeamA != UserInfo.GetInstance().m_stUserInfo.nTeamIdx && nTeamB != UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
						{
								Director.MenuDirector.GetInstance().m_myTeam = nTeamA;
								Director.MenuDirector.GetInstance().m_cpuTeam = nTeamB;
								MatchManager.GetInstance().matchInfo = new MatchInfo();
								new Simulator().init(nTeamA, nTeamB, EnumList.MATCH_TYPE.TEAMLEAGUE, false);
								SetPlayerData(nTeamA, nTeamB);
								nScoreA = MatchManager.GetInstance().Match_Get_Score(0, 15);
								nScoreB = MatchManager.GetInstance().Match_Get_Score(1, 15);
						}
						PennantData.GetInstance().m_stSchedule.scheduleScore[nTeamA, gc] = nScoreA;
						PennantData.GetInstance().m_stSchedule.scheduleScore[nTeamB, gc] = nScoreB;
						PennantData.GetInstance().m_stSchedule.gameResult[nTeamA, gc] = nScoreA > nScoreB ? 1 : (nScoreA < nScoreB ? 3 : 2);
						PennantData.GetInstance().m_stSchedule.gameResult[nTeamB, gc] = nScoreA > nScoreB ? 3 : (nScoreA < nScoreB ? 1 : 2);
						PennantData.GetInstance().m_stSchedule.scheduleLoseScore[nTeamA] = nScoreB;
						PennantData.GetInstance().m_stSchedule.scheduleLoseScore[nTeamB] = nScoreA;
				}
				MatchManager.GetInstance().matchInfo = myMatch;
				Director.MenuDirector.GetInstance().m_myTeam = nMenuMyTeam;
				Director.MenuDirector.GetInstance().m_cpuTeam = nMenuCpuTeam;
				for (int i = 0; i < 2; i++)
						myMatch.teamInfo[i].matchInfo = myMatch;
				int nCurrGame = Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game);
				Util.Utility.G_SetInt(PennantData.GetInstance().m_stSchedule.game, nCurrGame + 1);
		}

		/// <summary>
		/// Folds the last match into the season stats. Batter slots 0–14 and pitcher slots 0–9 of
		/// match side 0 update myTeam's tables, and side 1 updates aiTeam's. Each record is passed
		/// by ref, so Database writes into the team's own array element. Both league team entries
		/// must be non-null.
		/// </summary>
		void SetPlayerData(int myTeam, int aiTeam)
		{
				int i = 0;
				TeamInfo mTeamInfo = PlayerData.GetInstance().m_LeagueTeam[myTeam];
				TeamInfo cTeamInfo = PlayerData.GetInstance().m_LeagueTeam[aiTeam];
	
				for (i = 0; i < 15; i++)
				{
						Database.GetInstance().DBBatter_Update_GameData(EnumList.MATCH_TYPE.TEAMLEAGUE, ref mTeamInfo.m_tblBI[i], MatchManager.GetInstance().Match_Get_Batter(0, i));
						Database.GetInstance().DBBatter_Update_GameData(EnumList.MATCH_TYPE.TEAMLEAGUE, ref cTeamInfo.m_tblBI[i], MatchManager.GetInstance().Match_Get_Batter(1, i));
				}
				for (i = 0; i < 10; i++)
				{
						Database.GetInstance().DBPitcher_Updata_GameData(EnumList.MATCH_TYPE.TEAMLEAGUE, ref mTeamInfo.m_tblPI[i], MatchManager.GetInstance().Match_Get_Pitcher(0, i));
						Database.GetInstance().DBPitcher_Updata_GameData(EnumList.MATCH_TYPE.TEAMLEAGUE, ref cTeamInfo.m_tblPI[i], MatchManager.GetInstance().Match_Get_Pitcher(1, i));
				}
		}
		public void SingleHomerunSelect()
		{ // 홈런왕 도전
				Director.MenuDirector.GetInstance().m_nResultMode = 2;
				Director.MenuDirector.GetInstance().m_eSelectMode = eSELECTMODE_.SINGLE_HOMRUN;		// 메뉴 타입을 싱글홈런으로 결정 
				// The homerun info request is the same for single and battle play; m_eSelectMode
				// and m_networkGame, NONE here and ONLINE in BattleHomerunSelect, tell them apart.
				Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.NONE;
				Indicator.GetInstance().setMainVisible(true);
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);			// 홈으로 가기 버튼


				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO);

		}
		public void BattleSeasonSelect()
		{
				Director.MenuDirector.GetInstance().m_nResultMode = 7;
				Director.MenuDirector.GetInstance().m_eSelectMode = eSELECTMODE_.MULTY_SEASON;		// 멀티시즌 타입 
				Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.ONLINE;
				Indicator.GetInstance().setMainVisible(true);




				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);			// 홈으로 가기 버튼
				// Unlike the other selects, the battle season opens its view directly instead of
				// sending a web request first.
				UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.NEW_SEASON_BATTLE);
		}
		public void BattleHomerunSelect()
		{
				Director.MenuDirector.GetInstance().m_nResultMode = 2;
				Director.MenuDirector.GetInstance().m_eSelectMode = eSELECTMODE_.MULTY_HOMRUN;			// 멀티홈런 타입 
				Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.ONLINE;
				Indicator.GetInstance().setMainVisible(true);
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);			// 홈으로 가기 버튼

				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO);

		}


}
