using UnityEngine;

/// <summary>
/// 카메라 경로 하나: 카메라가 지나갈 점들(MOVE)과 바라볼 점들(LOOK), 각 경로의 시간, 이징, 반복.
/// g_camerapath 프리팹에 붙어 있고 CameraManager 가 PATH_MOVE 때 읽는다. LOOK 경로가 점 하나이고 그 x 나 y 가
/// -1000 이면 그 점은 쓰지 않고 룩 오브젝트를 바라보며 움직인다.
/// </summary>
public class LookPosPath : MonoBehaviour
{
	public Vector3[] lookPath = new Vector3[0];
	public Vector3[] movePath = new Vector3[0];
	public float lookSpeed = 2f;			// 경로를 지나는 시간 (초)
	public float moveSpeed = 2f;
	public GoEaseType lookEase = GoEaseType.Linear;
	public GoEaseType moveEase = GoEaseType.Linear;
	public GoLoopType lookLoop = GoLoopType.PingPong;
	public GoLoopType moveLoop = GoLoopType.PingPong;
	public int lookLoopCount = -1;			// -1 은 끝없이
	public int moveLoopCount = -1;

	public Vector3[] Get_Pathpos(LOOKPATH_TYPE _type)
	{
		return _type == LOOKPATH_TYPE.LOOK ? lookPath : movePath;
	}

	public float Get_CameraSpeed(LOOKPATH_TYPE _type)
	{
		return _type == LOOKPATH_TYPE.LOOK ? lookSpeed : moveSpeed;
	}

	public GoEaseType Get_Goeasetype(LOOKPATH_TYPE _type)
	{
		return _type == LOOKPATH_TYPE.LOOK ? lookEase : moveEase;
	}

	public GoLoopType Get_Golooptypep(LOOKPATH_TYPE _type)
	{
		return _type == LOOKPATH_TYPE.LOOK ? lookLoop : moveLoop;
	}

	public int Get_Goloopcount(LOOKPATH_TYPE _type)
	{
		return _type == LOOKPATH_TYPE.LOOK ? lookLoopCount : moveLoopCount;
	}
}
