/*
 * Averages frame rate over windows of updateInterval seconds and writes it to the attached
 * GUIText, colored red below 10, yellow below 20 and green otherwise, then resets the window.
 */
using UnityEngine;

[RequireComponent (typeof(GUIText))]
public class FPSHUD : MonoBehaviour
{
	float accum = 0.0f;
	int frames = 0;
	float timeleft;
	
	public float updateInterval = 0.5f;
	
	void Awake()
	{
		Application.targetFrameRate = 60;
		useGUILayout = false;
	}
	
	// Use this for initialization
	void Start()
	{
		if ( ! GetComponent<GUIText>())
		{
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds timeScale divided by this frame's deltaTime, so frames of 1/60 s at timeScale 1
		// each add 60 and the window mean reads 60.00.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		if (timeleft <= 0.0)
		{
			float fps = accum / frames;
			string format = System.String.Format("{0:F2} FPS", fps);
			
			GetComponent<GUIText>().text = format;
			
			if(fps<10)
				GetComponent<GUIText>().material.color = Color.red;
			else if(fps<20)
				GetComponent<GUIText>().material.color = Color.yellow;
			else
				GetComponent<GUIText>().material.color = Color.green;
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
