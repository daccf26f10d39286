using UnityEngine;
using GameManager;

public class MoveTest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        //! << : 로그인 뷰에서 카메라 움직임 테스트 >>
        LookPosPath cameraMove = FindObjectOfType(typeof(LookPosPath)) as LookPosPath;
        // Expects a LookPosPath in the scene; without one the cast gives null and reading its name
        // throws.
        CameraManager.GetInstance().SetViewCameraPathName(VIEW_TYPE.FIND_PATH, cameraMove.name);
	}
}
