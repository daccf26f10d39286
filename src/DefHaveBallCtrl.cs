/*
 * Each frame after updates, moves this object onto the defender who holds or is catching the ball
 * while the defence view is shown, and parks it below the field otherwise.
 */
using UnityEngine;

public class DefHaveBallCtrl : MonoBehaviour 
{
	private float m_curTime = 0f;


	void Update()
	{
		m_curTime += Time.deltaTime;
	}
	
    void LateUpdate()
	{
		if(GameManager.MatchManager.GetInstance().m_GameView == EnumList.FIELD_VIEW.DEFENCE)
		{
			int hp = -1;
			if(baseBallManager.CBALL().m_Ball.haveplayer > -1)
			{
				hp = baseBallManager.CBALL().m_Ball.haveplayer;
			}
			
			// The catching player is checked second, so it wins when both indices are set.
			if((int)baseBallManager.CBALL().m_Ball.m_catchplayer > -1)
			{
				hp = (int)baseBallManager.CBALL().m_Ball.m_catchplayer;
			}
			
			if(hp > -1)
			{
				transform.position = baseBallManager.CDEFENDER(hp).m_transform.position;
			}
			else
			{
				transform.position = new Vector3(0,-20,0);
			}
		}
		else
		{
			transform.position = new Vector3(0,-20,0);
		}
	}
}
