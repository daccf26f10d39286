using UnityEngine;

public class StateLineRenderer : MonoBehaviour {
	 public LineRenderer LineRndr;
	 public GameObject[] Target;
	 public int i;
	// Use this for initialization
	void Start () {
		LineRndr.SetWidth(0.02f,0.02f);
	}
	
	// Update is called once per frame
	void Update () {
		// The line must have at least 7 positions and Target at least 7 entries; the public field
		// i is overwritten every frame.
		for(i = 0; i < 7; i++)
		{
			LineRndr.SetPosition(i,Target[i].transform.localPosition);
		}
	
	}
}
