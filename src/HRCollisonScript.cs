/*
 * Handles triggers on stadium colliders and fence poles. A hit ball that enters is marked as
 * spent, dropped with gravity and a random push, and then scores in one of two ways. When this
 * object is the airship it scores through the airship effect, and otherwise it counts as a
 * 1000-point hit in homerun battle mode. A ColPole-tagged object turns a homerun or ground ball
 * into the matching judgment outside homerun-battle matches.
 */
using UnityEngine;
using Network;
public class HRCollisonScript : MonoBehaviour {

	private bool bAirShip;
	private bool bHomerunMode;
	private HRAirshipFx _airship;
	
	void Awake()
	{
		// Both flags are read once on wake, so a later change of game mode is not seen by this
		// collider.
		if (gameObject.name.Equals("SM_Homerun_Airship01") ) 
		{
			bAirShip = true;
			_airship = this.transform.GetComponent<HRAirshipFx>();
		} else 
		{
			bAirShip = false;
		}
		if (Director.MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE)
			bHomerunMode = true;
		else
			bHomerunMode = false;
	}
	void OnTriggerEnter(Collider coll) {
		// TBall Tag가 check
		if(coll.CompareTag("Tball"))
		{
			BallCtrl _ball = coll.GetComponent<BallCtrl>();
			if (_ball.get_BallType () == BALL_TYPE.HIT || _ball.get_BallType () == BALL_TYPE.HOMERUN_HIT) {
				// Setting the type to NONE makes any later trigger by the same ball fail the check
				// above, so each ball scores once.
				_ball.set_BallType (BALL_TYPE.NONE);
				_ball.rigidbody.useGravity = true;
				Vector3 gravity = new Vector3(Random.Range(-100,100),Random.Range(-50,50),Random.Range(-250,-300));
				_ball.rigidbody.AddForce(gravity);
				baseBallManager.CHITEFFECT().HomeRunCollisionEffectPlay(5, coll.transform.position);
				Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.HOMERUN_SCOREBOARD);
				if(bAirShip)
				{
					if(_airship != null)
						_airship.ShowHitFx();
				}else
				{
					if(bHomerunMode)
					{
						// ONLINE adds straight to hrScore, while OFFLINE and any other value go
						// through HRBattleOnline_Game.
						if(Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.ONLINE)
							GameManager.HRBattleManager.GetInstance().hrScore.Plus_NowScore(1000);
						else
						{
							if(Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.OFFLINE)
								HRBattleOnline_Game.GetInstance().Plus_NowItemNScoreOffLine(0, 1000, 0);
							else
								HRBattleOnline_Game.GetInstance().Plus_NowItemNScoreOnline(0, 1000, 0);
						}
						AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.HIT_JUMBOTRON);
					}
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF101);
				}

				baseBallManager.BBMANAGER.SetSpectator(2f);
			}
		}
		//	펜스 기둥인 경우
		if(gameObject.CompareTag("ColPole"))
		{
			// This branch runs for any collider entering a ColPole-tagged object, ball or not,
			// since it does not look at the entering collider's tag.
			if(GameManager.MatchManager.GetInstance().matchInfo.type != EnumList.MATCH_TYPE.HOMERUN_BATTLE)
			{
				if(GameManager.MatchManager.GetInstance().m_nHitball_type == EnumList.HITBALL_TYPE.HOMERUN)
				{
					GameManager.MatchManager.GetInstance().Match_judgment_set(EnumList.JUDGMENT_TYPE.HOMERUN, -1);
					baseBallManager.CBALL().m_bStop = true;
				}
				else if(GameManager.MatchManager.GetInstance().m_nHitball_type == EnumList.HITBALL_TYPE.GROUND)
				{
					GameManager.MatchManager.GetInstance().Match_judgment_set(EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE, -1);
					baseBallManager.CBALL().m_bStop = true;
				}
			}
		}
	}
	
	void DestroyAirship() 
	{
		gameObject.transform.parent.gameObject.SetActive(false);
	}
}
