/*
 * Decides what happens when the ball enters the catcher's trigger. In a home run battle the pitch
 * tween stops, the ball is hidden and the catch is reported. Otherwise, for a pitched ball, a wild
 * pitch sends the ball off and moves to the wild-pitch state, and any other pitch is caught.
 */
using UnityEngine;
using Data_Base;
using GameManager;

public class CatcherTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag("Tball"))
		{
			if(MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
			{
				Go.removeTween (baseBallManager.CBALL ().pitchingTween);
				baseBallManager.CBALL ().setVisible (false);
				
				// NONE with -1 records no pitch judgment before the home run battle manager is
				// told the ball was caught.
				MatchManager.GetInstance().Match_judgment_set(EnumList.JUDGMENT_TYPE.NONE, -1);
				HRBattleManager.GetInstance().SetCatchBall();
			}
			else if (baseBallManager.CBALL().get_BallType() == BALL_TYPE.PITCHING)
			{
				if (baseBallManager.CPITCHER().m_Pitching_Type == 3)
				{ //현재 투구가 폭투 일경우
					Go.removeTween(baseBallManager.CBALL().pitchingTween);
					baseBallManager.CBALL().WildPitch_Ball(false, false);
					// Turning the collider off stops the wildly pitched ball from running this
					// catch logic again.
					this.gameObject.GetComponent<BoxCollider>().enabled = false;	//스트라이크 존 체크후 끔.
					MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.WILD_PITCH, 0, false);				//!폭투 , 폭투의 경우는 UI프레임이 없다, 실황 없음.
				}
				else if(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play )
				{
					// When the opponent attacks and the received state is already HIT, that state
					// is passed on and the pitch tween keeps running, so the catcher does not
					// catch.
					if (!MatchManager.GetInstance().Match_isMyAttack() && MatchManager.GetInstance().m_recv_match_state == EnumList.MATCH_STATE.HIT)
					{//pvp랑 싱글 스테이지에서 공격이 아닌 타자는 hit되면 공을 캐치를 하지 않는다.
						MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.HIT, 0, true);
					}
					else
					{
						Go.removeTween(baseBallManager.CBALL().pitchingTween);
						MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.CATCH, 0, true);
						baseBallManager.CDEFENDER(EnumList.DEF_TYPE.C).SetCatcher_Catching();
					}
				}
				else
				{
					Go.removeTween(baseBallManager.CBALL().pitchingTween);
					MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.CATCH, 0, true);
					baseBallManager.CDEFENDER(EnumList.DEF_TYPE.C).SetCatcher_Catching();
				}
			}
		}
	}
}
