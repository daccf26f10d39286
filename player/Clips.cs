// The Unity player's stand-in: the events the animation clips raise (the clips are art that is not here).
using UnityEngine;

namespace UnityPlayer
{
	/// <summary>
	/// One event of the clip an animator plays while a bool parameter is on, or, with no parameter,
	/// of the clip its object starts when it is shown: the message is sent to the object the given
	/// seconds after the parameter turns on (or the object is shown), as the clip's event calls the
	/// script's method. A prefab names it beside the animator, and the state the parameter's
	/// transition enters when it names one (its clip then runs to its end as the state's time; while
	/// the parameter stays on, the state is entered again once it has played out or was left).
	/// </summary>
	public class ClipEvent : MonoBehaviour
	{
		public string parameter;
		public float time;
		public string message;
		public string state;

		Animator m_Animator;
		float m_fOn = -1f;

		void OnEnable()
		{
			m_fOn = -1f;
		}

		void Update()
		{
			if (!string.IsNullOrEmpty(parameter))
			{
				if (m_Animator == null)
					m_Animator = GetComponent<Animator>();
				if (!m_Animator.GetBool(parameter))
				{
					m_fOn = -1f;
					return;
				}
			}
			if (m_fOn < 0f)
			{
				m_fOn = 0f;
				if (!string.IsNullOrEmpty(state))
					m_Animator.Play(state);
			}
			else if (!string.IsNullOrEmpty(state) && Played(m_Animator.GetCurrentAnimatorStateInfo(0)))
				m_fOn = -1f;
			else if (m_fOn < time && (m_fOn += Time.deltaTime) >= time)
				SendMessage(message);
		}

		// The state's clip has played out, or another state was played over it: the parameter still
		// on takes the transition into it again.
		bool Played(AnimatorStateInfo info)
		{
			return info.nameHash != Animator.StringToHash("Base Layer." + state) || info.normalizedTime >= 1f;
		}
	}

	/// <summary>
	/// The events of the clip an object plays as it is shown (a layout whose animation plays when
	/// it turns on): each message goes up to the script that takes it, its given seconds after the
	/// object turned on, as the clip's events call the script's methods. A prefab names it on the object.
	/// </summary>
	public class ShownClipEvents : MonoBehaviour
	{
		public float[] time;
		public string[] message;

		float m_fOn;

		void OnEnable()
		{
			m_fOn = 0f;
		}

		void Update()
		{
			float fBefore = m_fOn;
			m_fOn += Time.deltaTime;
			for (int i = 0; i < time.Length; i++)
				if (fBefore < time[i] && m_fOn >= time[i])
					SendMessageUpwards(message[i]);
		}
	}

	/// <summary>
	/// The length of the clip an animator state plays: the state's normalized time runs over it, as
	/// the clip's art would make it. A prefab names it beside the animator.
	/// </summary>
	public class ClipLength : MonoBehaviour
	{
		public string state;
		public float length;

		void Awake()
		{
			Animator animator = GetComponent<Animator>();
			AnimatorOverrideController over = animator.runtimeAnimatorController as AnimatorOverrideController;
			if (over == null)
			{
				over = new AnimatorOverrideController();
				over.runtimeAnimatorController = animator.runtimeAnimatorController;
				animator.runtimeAnimatorController = over;
			}
			AnimationClip clip = new AnimationClip();
			clip.name = state;
			clip.length = length;
			over[state] = clip;
		}
	}
}
