using UnityEngine;

/// <summary>
/// Inspector-set fields only; this component has no behaviour of its own.
/// </summary>
public class NewIconDelay : MonoBehaviour {
	public GameObject m_Icon;
	public float nextTime;
	public int delay;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	}
}
