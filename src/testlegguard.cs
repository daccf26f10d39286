/*
 * Empty MonoBehaviour whose Start does nothing, so attaching it changes nothing.
 */
using UnityEngine;

public class testlegguard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
