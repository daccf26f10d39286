/*
 * Draws a red square outline with Graphics.DrawMesh every frame and lets a caller resize it and
 * move it to one cell of a 3-by-3 grid. Init builds the material and the four-corner line-strip
 * mesh, and it must run before Update draws through this transform's matrix. PowerZone_Scale
 * rewrites the same vertex array and moves the transform so the square sits over the chosen zone.
 */
using UnityEngine;

public class PowerZone : MonoBehaviour {
/////////////////////////////////////////////////////////////////////

	private Mesh mesh;
	private Material mat;
	private Vector3[] newVertices;

/////////////////////////////////////////////////////////////////////
// function	: Start
// param	: none
// return	: none
/////////////////////////////////////////////////////////////////////
	void Start () {
		
	}

	public void Init () {
		transform.position = new Vector3( -0.4f, 0.27f, 0.45f );

		mat = new Material(Shader.Find("Self-Illumin/VertexLit"));
		mat.color = new Color(1, 1, 1);

		//Vertices
		newVertices = new Vector3[4];
		newVertices[0] = new Vector3(0,0,0);
		newVertices[1] = new Vector3(0,0.8f,0);
		newVertices[2] = new Vector3(0.8f,0.8f,0);
		newVertices[3] = new Vector3(0.8f,0,0);

		//indices	
		int[] newIndices = {
			0,1,2,3,0
		};
		mesh = new Mesh();
		mesh.vertices = newVertices;
		mesh.normals = newVertices;
		mesh.uv = new Vector2[] {   new Vector2(0,0),
									new Vector2(0,1),
									new Vector2(1,1),
									new Vector2(1,0)
		};
		mesh.colors = new Color[] {
			Color.red,
			Color.red,
			Color.red,
			Color.red
		};
		// The index list 0,1,2,3,0 drawn as a line strip returns to the first corner, so four
		// segments close the square's outline.
		mesh.SetIndices(newIndices, MeshTopology.LineStrip, 0);
		mesh.Optimize();
		mesh.RecalculateBounds();
	}
	
/////////////////////////////////////////////////////////////////////
// function	: Update
// param	: none
// return	: none
/////////////////////////////////////////////////////////////////////
	void Update () {
		//Draw 
		Graphics.DrawMesh(mesh, transform.localToWorldMatrix, mat, 0);
	}

/////////////////////////////////////////////////////////////////////
// function	: PowerZone_Scale
// return	: none
/////////////////////////////////////////////////////////////////////
	public void PowerZone_Scale( float index, int hittZone )
	{
		float offSetX = -0.12f;
		if( baseBallManager.CBATTER().m_bPower == true )
			offSetX = -0.06f;
		// This derives the cell spacing. With index 1 and no power, offSetX is -0.12, divide
		// becomes -0.12 + 0.4 = 0.28, and then 0.4 - 0.28 = 0.12.
		float divide = offSetX + 0.8f * index * 0.5f;
		divide = 0.4f - divide;

		// The column is hittZone % 3 and the row is hittZone / 3, with row 0 placed highest. At
		// spacing 0.12, hittZone 4 gives (0, 0) and hittZone 0 gives (-0.12, 0.12).
		transform.localPosition = new Vector3( offSetX + divide * (hittZone % 3), offSetX + divide * (2 - hittZone / 3), 0 );

		//indices	
		int[] newIndices = {
			0,1,2,3,0
		};
		
		//Vertices HOMERUN존을 변경시킨다.
		newVertices[0] = new Vector3((0),(0),0);
		// The side length scales with index and is 0.8 at index 1, the same size Init builds.
		newVertices[1] = new Vector3((0),(0.8f*index),0);
		newVertices[2] = new Vector3((0.8f*index),(0.8f*index),0);
		newVertices[3] = new Vector3((0.8f*index),(0),0);

		mesh.vertices = newVertices;
		mesh.normals = newVertices;
		mesh.uv = new Vector2[] {   
									new Vector2(0,0),
									new Vector2(0,1),
									new Vector2(1,1),
									new Vector2(1,0)
		};
		
		mesh.colors = new Color[] {
			Color.red,
			Color.red,
			Color.red,
			Color.red
		};
		mesh.SetIndices(newIndices, MeshTopology.LineStrip, 0);
		mesh.Optimize();
		mesh.RecalculateBounds();
	}
}
