using UnityEngine;

public class CameraFacing : MonoBehaviour
{
	public bool		bBillboard = true;				// is billboard
	public bool		uvAniPlay = true;				// uv animation play
	public bool		looping =true;					// is looping
	public int		Utiling = 1;					// uv texture's utiling value
	public int		Vtiling = 1;					// uv texture's vtiling value
	public bool		verticalOnly;					// verticalOnly billboard
	public float	startDelayTime; 				// show start delay time
	public bool		selfDestroy;					// once play end. self destroy
	public float	framePerSecond;
	float			fStartTime;
	bool			bShow;
	Renderer[]		arRenderer;

	// Use this for initialization
	void Start ()
	{
		fStartTime = Time.time + startDelayTime;

		arRenderer = gameObject.GetComponentsInChildren<Renderer>();
		// Renderers stay hidden until the start delay passes; LateUpdate shows them once.
		foreach(Renderer r in arRenderer) r.enabled = false;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// billboard rotation calc
		if(bBillboard)
		{
			Camera cam = Camera.main;
			
			if(cam != null)
			{
				// Copying the camera rotation keeps the sprite parallel to the view; verticalOnly
				// keeps only yaw so it stays upright.
				Vector3 camEuler = cam.transform.eulerAngles;
				if(verticalOnly)
				{
					camEuler.x = 0f;
					camEuler.z = 0f;
				}
				
				transform.eulerAngles = camEuler;
			}
		}

		if(Time.time < fStartTime) return;

		// uv texture animation control
		if(!bShow)
		{
			foreach(Renderer r in arRenderer) r.enabled = true;
			bShow = true;
		}

		if(uvAniPlay)
		{
			int frame = (int)((Time.time-fStartTime) * framePerSecond);

			// Without looping, playback stops after the last frame and may destroy the object.
			if(!looping && frame >= Utiling*Vtiling)
			{
				uvAniPlay = false;
				if(selfDestroy)
				{
					Destroy(gameObject);
				}
				return;
			}
			else
			{
				frame %= (Utiling*Vtiling);
			}

			Vector2 size = new Vector2(1f/Utiling,1f/Vtiling);
			int u = frame%Utiling;
			int v = frame/Utiling;

			// Frames run left to right, top row first: Utiling 4, Vtiling 2, frame 5 gives u 1, v
			// 1, offset (0.25, 0).
			Vector2 offset = new Vector2(u*size.x, 1.0f-size.y-v*size.y);
			
			foreach(Renderer r in arRenderer)
			{
				foreach(Material m in r.materials)
				{
					if(m != null)
					{
						m.SetTextureOffset("_MainTex", offset);
						m.SetTextureScale("_MainTex", size);
					}
				}
			}
		}
	}
}
