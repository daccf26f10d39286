/*
 * Serializable zoom options: range -50 to 50, zoomValue starting at 0, rate 30, and flags.
 */
using UnityEngine;

[System.Serializable]
public class Camera_Settings_Zoom {
	
	public float minZoom = -50f;
	public float maxZoom = 50f;
	public float zoomValue;
	public float zoomRate = 30f;
	public bool constZoomRate = false;
	public bool invertZoom = false;
}
