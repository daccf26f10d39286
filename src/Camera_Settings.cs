/*
 * Serializable camera settings: a boundary toggle, movement, rotation and zoom groups created with
 * the object so none start null, and lock options.
 */
using UnityEngine;

[System.Serializable]
public class Camera_Settings {
	
	public bool useBoundaries = true;
	
	public Camera_Settings_Movement movement = new Camera_Settings_Movement();
	public Camera_Settings_Rotation rotation = new Camera_Settings_Rotation();
	public Camera_Settings_Zoom zoom = new Camera_Settings_Zoom();
	
	
	public bool cameraLocked = false;
	public Transform lockTargetTransform;
}
