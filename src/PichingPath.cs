using UnityEngine;

/// <summary>
/// 구질 하나의 투구 궤적: 베지어 점들과 공의 회전 속도, 회전축. g_ballquality 프리팹에 붙어 있고
/// baseBallManager 가 PichingPathData 로 옮겨 담는다. 훈련 모드는 장면의 것을 바로 읽는다.
/// </summary>
public class PichingPath : MonoBehaviour
{
	public Vector3[] path = new Vector3[0];	// 투수 손에서 포수 미트까지 (30 점 이하)
	public float speed;						// 공의 최대 각속도
	public Vector3 rotation;				// 공에 주는 회전 (토크)

	public Vector3[] Get_Pathpos()
	{
		return path;
	}

	public float Get_BallSpeed()
	{
		return speed;
	}

	public Vector3 Get_BallRotation()
	{
		return rotation;
	}
}
