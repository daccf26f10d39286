/*
 * Draws a sphere gizmo in the set color and radius at this object's position.
 */
using UnityEngine;

public class MyGizmo : MonoBehaviour {

	public Color _color = Color.yellow;
	public float _raduis = 0.2f;


	void OnDrawGizmos()
	{
		Gizmos.color = _color;
		Gizmos.DrawSphere(transform.position,_raduis);
	}

}
