/*
 * Serializable movement options for edge hovering, lock transitions, height source and movement
 * rate; defualtHeight has no initializer, so it starts at 0.
 */
using UnityEngine;

[System.Serializable]
public class Camera_Settings_Movement {
	
	public bool edgeHoverMovement = true;
	public float edgeHoverOffset = 10f;
	public float lockTransitionRate = 0.1f;
	public bool useDefualtHeight = true;
	public bool useLockTargetHeight = true;
	public float defualtHeight;
	public float cameraMovementRate = 1f;
}
