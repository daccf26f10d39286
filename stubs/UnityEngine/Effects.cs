// The engine's stand-in: particle systems, lines and trails that keep their settings and playing state; nothing is drawn.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float time;

		bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { Play(true); }

		// withChildren also plays the particle systems below this one.
		public void Play(bool withChildren)
		{
			m_Playing = true;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Play(false);
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			m_Playing = false;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Stop(false);
		}

		// No particle is ever emitted, so there is none to remove.
		public void Clear()
		{
		}

		ParticleSystem[] Children()
		{
			if (gameObject == null)
				return new ParticleSystem[0];
			return Array.FindAll(gameObject.GetComponentsInChildren<ParticleSystem>(true), p => p != this);
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public float startWidth = 1f;
		public float endWidth = 1f;

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetVertexCount(int count)
		{
			Vector3[] positions = new Vector3[Math.Max(0, count)];
			Array.Copy(m_Positions, positions, Math.Min(m_Positions.Length, positions.Length));
			m_Positions = positions;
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

		public Vector3 GetPosition(int index) { return m_Positions[index]; }
	}

	public class TrailRenderer : Renderer
	{
	}
}
