// The engine's stand-in: cameras, renderers, materials, shaders, meshes and lights that keep their settings; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1
	}

	public enum LightShadows
	{
		None = 0,
		Hard = 1
	}

	public enum MeshTopology
	{
		Triangles = 0,
		LineStrip = 4
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		public DepthTextureMode depthTextureMode;

		float m_Aspect = -1f;

		// The enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
					if (c.Active() && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
					if (c.Active())
						found.Add(c);
				return found.ToArray();
			}
		}

		bool Active() { return enabled && gameObject != null && gameObject.activeInHierarchy; }

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		// Width over height of the viewport, unless set.
		public float aspect
		{
			get
			{
				if (m_Aspect > 0f)
					return m_Aspect;
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
			set { m_Aspect = value; }
		}

		// Half the viewport's height and width at the given distance in front of the camera.
		Vector2 HalfExtents(float distance)
		{
			float halfHeight = orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(halfHeight * aspect, halfHeight);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			Vector2 half = HalfExtents(local.z);
			if (half.x == 0f || half.y == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (2f * half.x), 0.5f + local.y / (2f * half.y), local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfExtents(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
			Transform t = transform;
			return t.position + t.rotation * local;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		Material[] m_SharedMaterials = new Material[0];
		bool m_Instanced;

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set
			{
				Material[] all = m_SharedMaterials.Length == 0 ? new Material[1] : (Material[])m_SharedMaterials.Clone();
				all[0] = value;
				m_SharedMaterials = all;
				m_Instanced = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_SharedMaterials.Clone(); }
			set
			{
				m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone();
				m_Instanced = false;
			}
		}

		// The renderer's own copies of its shared materials, made on first use; a renderer with none gets a blank one.
		public Material material
		{
			get
			{
				if (m_SharedMaterials.Length == 0)
					m_SharedMaterials = new Material[] { new Material((Shader)null) };
				Instance();
				return m_SharedMaterials[0];
			}
			set
			{
				sharedMaterial = value;
				m_Instanced = true;
			}
		}

		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])m_SharedMaterials.Clone();
			}
			set
			{
				sharedMaterials = value;
				m_Instanced = true;
			}
		}

		void Instance()
		{
			if (m_Instanced)
				return;
			Material[] own = new Material[m_SharedMaterials.Length];
			for (int i = 0; i < own.Length; i++)
			{
				Material m = m_SharedMaterials[i];
				own[i] = m == null ? new Material((Shader)null) : new Material(m);
				if (m != null)
					own[i].name = m.name + " (Instance)";
			}
			m_SharedMaterials = own;
			m_Instanced = true;
		}

		// The world box of the object's mesh, or a point at its position.
		public virtual Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 p = t == null ? Vector3.zero : t.position;
				MeshFilter filter = gameObject == null ? null : gameObject.GetComponent<MeshFilter>();
				if (filter == null || filter.sharedMesh == null)
					return new Bounds(p, Vector3.zero);
				return WorldBounds(filter.sharedMesh.bounds, t);
			}
		}

		internal static Bounds WorldBounds(Bounds local, Transform t)
		{
			Matrix4x4 m = t.localToWorldMatrix;
			Vector3 lo = local.min;
			Vector3 hi = local.max;
			Bounds b = new Bounds(m.MultiplyPoint3x4(lo), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
			return b;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public Transform rootBone;

		public override Bounds bounds
		{
			get
			{
				if (sharedMesh == null || transform == null)
					return base.bounds;
				return WorldBounds(sharedMesh.bounds, transform);
			}
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader == null ? "Default-Material" : shader.name;
		}

		// A copy of the source's shader and properties.
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			foreach (KeyValuePair<string, Color> p in source.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, Texture> p in source.m_Textures) m_Textures[p.Key] = p.Value;
			foreach (KeyValuePair<string, Vector2> p in source.m_Offsets) m_Offsets[p.Key] = p.Value;
			foreach (KeyValuePair<string, Vector2> p in source.m_Scales) m_Scales[p.Key] = p.Value;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public void SetTextureScale(string propertyName, Vector2 scale) { m_Scales[propertyName] = scale; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		Shader(string name)
		{
			this.name = name;
		}

		// One shader object per name.
		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			Shader s;
			// Any non-empty name gets a shader, made on its first request. Unity returns null for
			// a name it has no shader for.
			if (!s_Shaders.TryGetValue(name, out s))
			{
				s = new Shader(name);
				s_Shaders[name] = s;
			}
			return s;
		}
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		Color[] m_Colors = new Color[0];
		List<int[]> m_Indices = new List<int[]>();
		List<MeshTopology> m_Topology = new List<MeshTopology>();

		public Bounds bounds;

		public Mesh()
		{
		}

		internal Mesh(Mesh source)
		{
			name = source.name;
			m_Vertices = (Vector3[])source.m_Vertices.Clone();
			m_Normals = (Vector3[])source.m_Normals.Clone();
			m_UV = (Vector2[])source.m_UV.Clone();
			m_Colors = (Color[])source.m_Colors.Clone();
			foreach (int[] i in source.m_Indices)
				m_Indices.Add((int[])i.Clone());
			m_Topology.AddRange(source.m_Topology);
			bounds = source.bounds;
		}

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_Normals.Clone(); }
			set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_UV.Clone(); }
			set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}

		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				for (int i = 0; i < m_Indices.Count; i++)
					if (m_Topology[i] == MeshTopology.Triangles)
						all.AddRange(m_Indices[i]);
				return all.ToArray();
			}
			// Assigning replaces only submesh 0 and keeps any other submeshes. Unity sets the
			// submesh count to one when triangles are assigned.
			set { SetIndices(value, MeshTopology.Triangles, 0); }
		}

		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			while (m_Indices.Count <= submesh)
			{
				m_Indices.Add(new int[0]);
				m_Topology.Add(MeshTopology.Triangles);
			}
			m_Indices[submesh] = indices == null ? new int[0] : (int[])indices.Clone();
			m_Topology[submesh] = topology;
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_UV = new Vector2[0];
			m_Colors = new Color[0];
			m_Indices.Clear();
			m_Topology.Clear();
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices)
				b.Encapsulate(v);
			bounds = b;
		}

		// Reordering for the GPU changes nothing a reader sees.
		public void Optimize()
		{
		}

		// Appends every instance's mesh, its vertices moved by its matrix, into one submesh per topology.
		public void CombineMeshes(CombineInstance[] combine)
		{
			// The lists start from this mesh's current data, so combining appends to what it held.
			// Unity's CombineMeshes overwrites the mesh's earlier contents.
			List<Vector3> verts = new List<Vector3>(m_Vertices);
			List<Vector3> norms = new List<Vector3>(m_Normals);
			List<Vector2> uvs = new List<Vector2>(m_UV);
			List<Color> cols = new List<Color>(m_Colors);
			List<int> tris = new List<int>(triangles);
			foreach (CombineInstance ci in combine)
			{
				if (ci.mesh == null)
					continue;
				int offset = verts.Count;
				foreach (Vector3 v in ci.mesh.m_Vertices)
					verts.Add(ci.transform.MultiplyPoint3x4(v));
				foreach (Vector3 n in ci.mesh.m_Normals)
					norms.Add(ci.transform.MultiplyVector(n).normalized);
				uvs.AddRange(ci.mesh.m_UV);
				cols.AddRange(ci.mesh.m_Colors);
				foreach (int i in ci.mesh.triangles)
					tris.Add(i + offset);
			}
			m_Vertices = verts.ToArray();
			m_Normals = norms.Count == verts.Count ? norms.ToArray() : new Vector3[0];
			m_UV = uvs.Count == verts.Count ? uvs.ToArray() : new Vector2[0];
			m_Colors = cols.Count == verts.Count ? cols.ToArray() : new Color[0];
			m_Indices.Clear();
			m_Topology.Clear();
			SetIndices(tris.ToArray(), MeshTopology.Triangles, 0);
			RecalculateBounds();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_Own;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set
			{
				m_Mesh = value;
				m_Own = false;
			}
		}

		// The filter's own copy of its shared mesh, made on first use; an empty mesh when there is none.
		public Mesh mesh
		{
			get
			{
				if (!m_Own)
				{
					// The copy keeps the source's name. Unity names the copy it makes with "
					// Instance" appended.
					m_Mesh = m_Mesh == null ? new Mesh() : new Mesh(m_Mesh);
					m_Own = true;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				m_Own = true;
			}
		}
	}

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	// Immediate drawing: nothing is drawn.
	public static class Graphics
	{
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer)
		{
		}
	}

	// Editor gizmos: the colour is kept, nothing is drawn.
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}
}
