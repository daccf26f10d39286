// The engine's stand-in: particle systems, lines and trails that keep their settings; nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float time;

		// Nothing is drawn, so playing emits no particle, and there is none to remove.
		public void Play()
		{
		}

		public void Clear()
		{
		}
	}

	public class LineRenderer : Renderer
	{
		readonly Vector3[] m_Positions = new Vector3[2];

		public float startWidth = 1f;
		public float endWidth = 1f;

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			m_Positions[index] = position;
		}
	}

	public class TrailRenderer : Renderer
	{
	}
}
