/*
 * Simulates a whole baseball match, one at-bat per pass, and records statistics through
 * MatchManager. In init's loop, MatchSimul yields an at-bat result, BaseCheck applies it to the
 * four runner slots and records outs, steals, runs and RBIs, and Add_GameScore adds each run to
 * the inning score table in pInfo. The loop ends only when MatchManager reports the match over,
 * and pitcher decisions are then recorded.
 */
using UnityEngine;
using EnumList;
using Data_Base;
using GameManager;
using Util;

public class Simulator{
	public int AWAY_TEAM;
	public int HOME_TEAM;
	private int _nState;
	private MatchSimul _pSimul;
	/// <summary>
	/// The slot index is the base a runner holds: BaseCheck moves a runner into the slot numbered
	/// by its m_base.
	/// </summary>
	private Runner_Data[] m_ScRunner = new Runner_Data[4];
	private int result_score;
	private Data_Base.stINFO pInfo;
	
	public Simulator()
	{
		_pSimul = new MatchSimul();
		for(int i=0; i<4; i++){
			m_ScRunner[i] = new Runner_Data();
		}
		_pSimul.InitRunner(m_ScRunner);
		
	}
	
	~Simulator()
	{
		_pSimul = null;
	}
	
	/// <summary>
	/// With _bcontinue false, a fresh AUTO game is started and all runner slots are cleared; with
	/// true, only the match type is set and the existing state carries on.
	/// </summary>
	public void init(int awayIndex, int homeIndex, MATCH_TYPE _type=MATCH_TYPE.TEAMLEAGUE, bool _bcontinue=false){
		AWAY_TEAM = awayIndex;
		HOME_TEAM = homeIndex;
		Data_Base.Database.GetInstance().m_stParameter2.Clear();
		GameManager.MatchManager.GetInstance().matchInfo.type = MATCH_TYPE.NONE;
		if(!_bcontinue){
			GameManager.MatchManager.GetInstance().GameSet(_type, MATCH_SUBTYPE.AUTO);
		}
		else{
			GameManager.MatchManager.GetInstance().matchInfo.type = _type;
		}
		pInfo = GameManager.MatchManager.GetInstance().Match_Get_InfoData();
		bool isChange = false;
		if(!_bcontinue){
			for(int i=0; i<4; i++)
				_pSimul.CRUNNER(i).Runner_delete();
		}
		while(true){
			Data_Base.OrderInfo pOrder = GameManager.MatchManager.GetInstance().Match_Get_AttOrder();
			int nTeamType = GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
			// -100 changes nothing and -200 only updates bases; results 0 to OUT_SAC_FLY also
			// count an at-bat and advance the order.
			int result = _pSimul.get_ABResult(GameManager.MatchManager.GetInstance().Match_Get_NowPitcher(), GameManager.MatchManager.GetInstance().Match_Get_NowBatter(), true);
			if(result==-100){
			}
			else if(result==-200){
				BaseCheck(result);
			}
			else{
				// Runs before the order advances, so RBIs credited in BaseCheck go to the batter
				// who produced this result.
				BaseCheck(result);
				if(result>=0 && result <=(int)SIMUL_RESULT.OUT_SAC_FLY){		// AB
					GameManager.MatchManager.GetInstance().BaseBall_recording(PLAYER_TYPE.BATTER, pOrder.BatterCurrentIdx, RECORDING.BATTER_AB, nTeamType, 0);
					// Wraps through nine starting slots: rotation 8 becomes (8+1)%9 = 0.
					pOrder.BatterStartingRotation = (pOrder.BatterStartingRotation+1)%9;
					pOrder.BatterCurrentIdx = pOrder.BatterStartingSlot[pOrder.BatterStartingRotation];
					isChange = true;
				}
			}
			
			if(GameManager.MatchManager.GetInstance().Match_Check_PitcherChange(true, false, _pSimul)){
			}
			else if(GameManager.MatchManager.GetInstance().Match_Check_BatterChange(true, false, _pSimul)){
			}
			
			if(GameManager.MatchManager.GetInstance().Match_Check_MatchEnd()){
				break;
			}
			
			_pSimul.steal_result = -1;
			_pSimul.steal_startingNum = -1;
			
			// On three outs, runners are cleared, the inning rises only when bhalf was true, and
			// then bhalf flips; inning 3 with bhalf true becomes 4.
			if(_pSimul.getOutCount()>=3){
				isChange = true;
				for(int i=0; i<4; i++)
					_pSimul.CRUNNER(i).Runner_delete();
				if(pInfo.bhalf){
					int inning=Util.Utility.G_GetInt(pInfo.inning);
					Util.Utility.G_SetInt(pInfo.inning, inning+1);
				}
				pInfo.bhalf = !pInfo.bhalf;
				_pSimul.setOutConut(0);
			}
			// isChange is never reset inside the loop, so after the first at-bat or side change
			// the counts are cleared on every pass.
			if(isChange){
				_pSimul.setBall(0);
				_pSimul.setStrike(0);
			}
		}
		
		GameManager.MatchManager.GetInstance().Match_check_savePitcher(GameManager.MatchManager.GetInstance().matchInfo.winTeam, true);
		GameManager.MatchManager.GetInstance().Match_check_PitcherRecord();
	}
	
	/// <summary>
	/// Walks slots 3 down to 0, so a runner moved to a higher slot lands in one already handled and
	/// is not processed twice.
	/// </summary>
	private void BaseCheck(int result){
		_pSimul.set_Base(result);
		int i;
		int nTeamType = GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
		Data_Base.OrderInfo pOrder = GameManager.MatchManager.GetInstance().Match_Get_AttOrder();
		Data_Base.OrderInfo pDefOrder = GameManager.MatchManager.GetInstance().Match_Get_DefOrder();
		int inning = Util.Utility.G_GetInt(pInfo.inning);
		result_score = 0;
		for(i=3; i>=0; i--){
			if(_pSimul.CRUNNER(i).m_idx>=0){
				if(_pSimul.CRUNNER(i).m_bOut){
					GameManager.MatchManager.GetInstance().BaseBall_recording(PLAYER_TYPE.PITCHER, pDefOrder.PitcherCurrentIdx, RECORDING.PITCHER_OUT, (nTeamType==0)?1:0, 0);
					_pSimul.addOutCount(1);
					_pSimul.CRUNNER(i).Runner_delete();
				}
				else{
					if(_pSimul.CRUNNER(i).m_bSteal){
						GameManager.MatchManager.GetInstance().BaseBall_recording(PLAYER_TYPE.BATTER, _pSimul.CRUNNER(i).m_idx, RECORDING.BATTER_SB, nTeamType, 0);
					}
					if(_pSimul.CRUNNER(i).m_bScore){
						GameManager.MatchManager.GetInstance().BaseBall_recording(PLAYER_TYPE.PITCHER, _pSimul.CRUNNER(i).m_idx_pitcher, RECORDING.PITCHER_LOSE, (nTeamType==0)?1:0, 0);
						GameManager.MatchManager.GetInstance().BaseBall_recording(PLAYER_TYPE.BATTER, _pSimul.CRUNNER(i).m_idx, RECORDING.BATTER_RC, nTeamType, 0);
						// A run scored on a steal counts toward result_score and the batter's RBI
						// only when an error is flagged.
						if(!_pSimul.CRUNNER(i).m_bSteal || _pSimul.error){
							result_score++;
							GameManager.MatchManager.GetInstance().BaseBall_recording(PLAYER_TYPE.BATTER, pOrder.BatterCurrentIdx, RECORDING.BATTER_RBI, nTeamType, 0);
						}
						if(GameManager.MatchManager.GetInstance().Match_isMyAttack())
							Add_GameScore(inning, 0, _pSimul.CRUNNER(i).m_idx_pitcher);
						else
							Add_GameScore(inning, 1, _pSimul.CRUNNER(i).m_idx_pitcher);
						_pSimul.CRUNNER(i).Runner_delete();
						// Stops early once the match is over, except on a home run, so the
						// remaining runners' runs are still recorded.
						if(result!=(int)SIMUL_RESULT.HIT_HR && GameManager.MatchManager.GetInstance().Match_Check_MatchEnd())
							break;
					}
					else if(_pSimul.CRUNNER(i).m_idx>=0 && _pSimul.CRUNNER(i).m_base!=i){
						_pSimul.CRUNNER(_pSimul.CRUNNER(i).m_base).Runner_Set(_pSimul.CRUNNER(i).m_idx, RUNNER_STATE.WAIT_LEAD, -1, _pSimul.CRUNNER(i).m_idx_pitcher, _pSimul.CRUNNER(i).m_startingNum);
						_pSimul.CRUNNER(_pSimul.CRUNNER(i).m_base).m_base = _pSimul.CRUNNER(i).m_base;
						_pSimul.CRUNNER(i).Runner_delete();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Adds one run to pInfo.g_score at attTeamType*INNING_SLOT+inning (team 1 in inning 3 uses
	/// index INNING_SLOT+3), then rechecks the winning and losing pitchers.
	/// </summary>
	private void Add_GameScore(int inning, int attTeamType, int idx_pitcher){
		int inningScore = Util.Utility.G_GetInt(pInfo.g_score[attTeamType*MatchManager.INNING_SLOT+inning])+1;
		Util.Utility.G_SetInt(pInfo.g_score[attTeamType*MatchManager.INNING_SLOT+inning], inningScore);
		GameManager.MatchManager.GetInstance().Match_check_winPitcher(attTeamType);
		GameManager.MatchManager.GetInstance().Match_check_losePitcher( (attTeamType==0)?1:0, idx_pitcher);
	}
}
