/*
 * Keeps a weather effect attached to the main camera. Every frame it copies the camera's position
 * and rotation, and keeps the SubTrans child 13.56 units up and 10 units past the near clip plane.
 */
using UnityEngine;
using GameManager;

public class weatherManager : MonoBehaviour 
{
	private Transform mianCamera_Trans;
	private Camera gamecamera;
	private Transform subTransform;

	// Use this for initialization
	void Start () 
	{
		mianCamera_Trans = CameraManager.GetInstance ().GetTransform ();
		gamecamera = CameraManager.GetInstance ().GetCamera ();
		subTransform = ObjectTools.findChild (gameObject, "SubTrans").transform;

	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = mianCamera_Trans.position;
		subTransform.localPosition = new Vector3(0, 13.56f, 10 + gamecamera.nearClipPlane);
		transform.rotation = mianCamera_Trans.rotation;
	}
}
