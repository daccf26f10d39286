/*
 * Moves the object forward and back along the vertical input axis at speed units per second.
 */
using UnityEngine;

public class testBat : MonoBehaviour {
	public float speed;

	void Update () {

		float t = Input.GetAxis("Vertical");

		transform.Translate (Vector3.forward * t * Time.deltaTime * speed);
	}
}
