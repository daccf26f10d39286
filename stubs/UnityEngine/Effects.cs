// The engine's stand-in: particle systems, lines and trails that keep their settings and playing state; nothing is drawn.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool loop = true;
		public bool playOnAwake = true;
		public float duration = 5f;
		public float playbackSpeed = 1f;
		public float time;

		bool m_Playing;
		bool m_Paused;
		int m_ParticleCount;

		public bool isPlaying { get { return m_Playing; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing && !m_Paused; } }
		public int particleCount { get { return m_ParticleCount; } }

		public void Play() { Play(true); }

		// withChildren also plays the particle systems below this one.
		public void Play(bool withChildren)
		{
			m_Playing = true;
			m_Paused = false;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Play(false);
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			m_Playing = false;
			m_Paused = false;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Stop(false);
		}

		public void Pause() { Pause(true); }

		public void Pause(bool withChildren)
		{
			if (m_Playing)
			{
				m_Playing = false;
				m_Paused = true;
			}
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Pause(false);
		}

		public void Clear() { Clear(true); }

		public void Clear(bool withChildren)
		{
			m_ParticleCount = 0;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Clear(false);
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

		public bool useWorldSpace = true;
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
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
	}
}
