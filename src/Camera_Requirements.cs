/*
 * Serializable group of four Transform references and a Camera.
 */
using UnityEngine;

[System.Serializable]
public class Camera_Requirements {
	
	public Transform pivot;
	public Transform offset;
	public Transform shake;
	public Transform offset2;
	public Camera camera;
}
