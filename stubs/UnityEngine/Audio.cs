// The engine's stand-in: audio sources and clips that keep their settings and playing state; nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float time;

		bool m_Playing;

		// A looping or clip-less source plays until stopped; others until their clip's length has passed at this pitch.
		float m_EndTime;

		public bool isPlaying
		{
			get
			{
				if (m_Playing && !loop && clip != null && Time.time >= m_EndTime)
					m_Playing = false;
				return m_Playing;
			}
		}

		public void Play()
		{
			m_Playing = clip != null;
			time = 0f;
			m_EndTime = Time.time + (clip == null || pitch == 0f ? 0f : clip.length / System.Math.Abs(pitch));
		}

		public void Stop()
		{
			m_Playing = false;
			time = 0f;
		}

		public void Pause()
		{
			m_Playing = false;
		}

		// A one-shot overlays the current sound without changing clip or playing state.
		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
