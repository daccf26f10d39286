/*
 * Turns on the attached camera's depth texture at Start, leaving any mode already set untouched.
 */
using UnityEngine;

[RequireComponent ( typeof(Camera) )]
public class EnableCameraDepthInForward : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Set();
	}
	
	private void Set() {
		if( camera.depthTextureMode == DepthTextureMode.None )
		{
			camera.depthTextureMode = DepthTextureMode.Depth;
		}
	}	
}
