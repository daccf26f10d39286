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
		public bool loop;

		bool m_Playing;

		// Without a clip nothing plays; a looping source plays until stopped, others until their clip's length has passed.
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
			m_EndTime = Time.time + (clip == null ? 0f : clip.length);
		}

		public void Stop()
		{
			m_Playing = false;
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
