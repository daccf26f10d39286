/*
 * While visible, moves a target marker along with the pitched ball, projected onto the plane z =
 * 0.45, and shrinks the marker as the ball nears. At all other times the marker is parked at y =
 * -20.
 */
using UnityEngine;

public class HRStrikeZone : MonoBehaviour {

	public GameObject ScalePoint;
	
	private bool bScalepoint;
	private Vector3 m_ball_pos;

	public bool m_bVisible;

	void Start () {
		bScalepoint				= false;
		ScalePoint.transform.position = new Vector3 (0,-20f,0.45f);
		m_bVisible			= false;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_bVisible == false){	return;	}

		m_ball_pos = baseBallManager.CBALL().m_transform.position;	

		// The marker is switched on only while a pitch is between z = 13 and z = 0.45.
		if(!bScalepoint && !ScalePoint.activeSelf && baseBallManager.CBALL().get_BallType() == BALL_TYPE.PITCHING && m_ball_pos.z < 13f && m_ball_pos.z > 0.45f)
			ScalePoint.SetActive(true);
		
		if(ScalePoint.activeSelf && baseBallManager.CBALL().get_BallType() == BALL_TYPE.PITCHING && m_ball_pos.z < 13f && m_ball_pos.z > 0.45f ){
			ScalePoint.transform.position = new Vector3(m_ball_pos.x , m_ball_pos.y ,0.45f);
			// Size = 0.1 - (12 - z) * 0.0065. For example, z = 12 gives 0.1 and z = 1 gives
			// 0.0285.
			float size = (0.1f - (12f - m_ball_pos.z) * 0.0065f);
			ScalePoint.transform.localScale = new Vector3(size,size,size);
		}else{
			// Any other case parks the marker below view.
			ScalePoint.transform.position = new Vector3(0, -20f ,0.45f);//볼이 끝까지 도달하지 않았는데 타겟원이 이상위치에서 안사라지는 버그가있어서 방어처리만..
		}
	}
		
}
