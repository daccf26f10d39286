/*
 * Merges every mesh under this object into this object's own mesh. It takes the first filter's
 * material, hides the source objects and hands the merged mesh to the MeshCollider.
 */
using UnityEngine;

public class CombineMesh : MonoBehaviour
{
	void Merge()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		filter.mesh.Clear();
		
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>(true);
		transform.GetComponent<MeshRenderer>().material = filters[0].renderer.sharedMaterial;
		
		// GetComponentsInChildren includes this object's own filter, which the loop skips, so 5
		// filters give 4 combine entries.
		CombineInstance[] combine = new CombineInstance[filters.Length - 1];
		int j = 0; 
		for(int i = 0 ; i < filters.Length ; ++i)
		{ 
			if(filter != filters[i])    //filter는 목표 메시라는 의미.
			{
				combine[j].mesh = filters[i].sharedMesh; 
				combine[j].transform = filters[i].transform.localToWorldMatrix;  
				j++;
			}

			// This also deactivates this object, because its own filter is in the array, and it is
			// switched back on after combining.
			filters[i].gameObject.SetActive(false);
		} 

		filter.mesh.CombineMeshes(combine);
		transform.gameObject.SetActive(true);
		transform.gameObject.GetComponent<MeshCollider>().sharedMesh = transform.gameObject.GetComponent<MeshFilter>().mesh;
	}
}
