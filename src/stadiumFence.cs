/*
 * Holds the outfield fence outline as 19 points mirrored across x = 0, running from one foul line
 * around to the other, and hands it out as a path array.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("MAGU2014/stadiumFence")]
public class stadiumFence : MonoBehaviour {
	public Vector3 createpos = Vector3.zero;
	public List<Vector3> nodes = new List<Vector3>{
		new Vector3(-23.5f,0.9f,0),
		new Vector3(-27.2f,0.9f,10.5f),
		new Vector3(-27.4f,6.17f,11f),
		new Vector3(-44.6f,6.17f,33),
		new Vector3(-59.2f,6.2f,52.1f),
		new Vector3(-59.45f,2.3f,52.3f),
		new Vector3(-68.8f,4,68.64f),
		new Vector3(-52.4f,4,94.5f),
		new Vector3(-32.8f,4,109.6f),
		new Vector3(0f,3.9f,116.6f),
		new Vector3(32.8f,4,109.6f),
		new Vector3(52.4f,4,94.5f),
		new Vector3(68.8f,4,68.64f),
		new Vector3(59.45f,2.3f,52.3f),
		new Vector3(59.2f,6.2f,52.1f),
		new Vector3(44.6f,6.17f,33),
		new Vector3(27.4f,6.17f,11f),
		new Vector3(27.2f,0.9f,10.5f),
		new Vector3(23.5f,0.9f,0),
	};

	public int nodeCount = 0;
	
	private int GetFindListItem() {
		return nodes.Count;
	}

	public void Reposition() {
	}

	public Vector3[] Get_Pathpos() {
		// Returns a new array on each call, so callers can change it without altering nodes.
		Vector3[] vecbase1 = nodes.ToArray();
		Vector3[] vecbase = new Vector3[nodes.Count];
		System.Array.Copy(vecbase1,0,vecbase,0,vecbase1.Length);
		return vecbase;
	}
}
