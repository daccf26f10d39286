/*
 * Serializable rotation options: a Vector2 default and a Vector2 rate, both zero, a constant-rate
 * flag and per-axis locks, both on.
 */
using UnityEngine;

[System.Serializable]
public class Camera_Settings_Rotation {
	
	public Vector2 defualtRotation = new Vector2(0f, 0f);
	public Vector2 cameraRotationRate = new Vector2(0f, 0f);
	public bool constRotationRate = false;
	
	public bool lockRotationX = true;
	public bool lockRotationY = true;
}
