/*
 * Drives a menu cheer character's animations and lets the player spin it by dragging.
 * setAnimTutoIndex queues tutorial indexes, and Update feeds them one at a time into the
 * animator's "Touch" integer when the idle state comes up next. The two touch callbacks start and
 * end a drag that Update turns into rotation. A short drag counts as a tap and plays a voice and a
 * random animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuCheer : MonoBehaviour
{
	Transform[] m_Bip;
	Animator m_Anim;
	bool m_bTouch;
	float m_fTouchPos;
	float m_fTouchBeforPos;

	bool m_bFlag = false;	// 현재 애니메이션 변경중인가?
	int m_nBasicHash;
	List<int> m_nTutoIndex = new List<int>();
	public MenuCheer()
	{
	}

	void Awake () {
		m_Anim = gameObject.GetComponent<Animator>();
		m_nBasicHash = Animator.StringToHash("Base Layer.UI_Cheer1");
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_Anim != null)
		{
			// 기본 Idle 애니메이션일 경우 튜토리얼 애니메이션으로 변경
			if (m_Anim.GetNextAnimatorStateInfo(0).nameHash == m_nBasicHash && m_bFlag == false)
			{
				if (m_Anim.GetInteger("Touch") != -1)
				{
					m_Anim.SetInteger("Touch", -1);
				} else {
					if (m_nTutoIndex.Count > 0)
					{
						m_Anim.SetInteger("Touch", m_nTutoIndex[0]);
						m_nTutoIndex.RemoveAt(0);
						m_bFlag = true;
					}
				}
			}

			// The flag is released once the current state is between 10% and 50% through, so a
			// later idle transition can take another entry.
			if (m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1f && m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f )
			{
				m_bFlag = false;
			}
		}

		if (m_bTouch)
		{
			// The sign is flipped, so a 5 pixel drag to the right turns the y angle by -5 degrees.
			float fPos = Input.mousePosition.x - m_fTouchPos;
			setRotation(fPos*-1);

			m_fTouchPos = Input.mousePosition.x;
		}
	}

	public void setAnimTutoIndex(int[] _value)
	{
		if (m_Anim != null)
		{
			m_nTutoIndex.Clear();
			// Only values 0 to 20 are kept; the first is applied at once and the rest wait for
			// Update.
			for (int i = 0; i < _value.Length; ++i)
			{
				if (_value[i] > -1 && _value[i] < 21)
				{
					m_nTutoIndex.Add(_value[i]);
				}
			}

			if (m_nTutoIndex.Count > 0)
			{
				m_Anim.SetInteger("Touch", m_nTutoIndex[0]);
				m_nTutoIndex.RemoveAt(0);
			}
		}
	}

	public void setRotation(float pos)
	{
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y+pos, 0);
	}

	public void CallBackTouchBatter1()
	{
		m_fTouchPos = Input.mousePosition.x;
		m_fTouchBeforPos = m_fTouchPos;
		m_bTouch = true;
	}

	public void CallBackTouchBatter2()
	{
		m_bTouch = false;

		// A start of 100 and an end of 112 give 12, which is under 20, so the touch counts as a
		// tap.
		float fRange = m_fTouchBeforPos - m_fTouchPos;
		// 마이너스 처리
		if (fRange < 0)
		{
			fRange *= -1;
		}

		// 20이내일 경우 터치로 인식.
		if (fRange < 20)
		{
			if (m_Anim != null)
			{
				int nRand = UnityEngine.Random.Range(0, 6);

				// The voice plays only when "Touch" is -1, but the animation index is set either
				// way.
				if (m_Anim.GetInteger("Touch") == -1)
				{
					// 음성 출력
					switch(nRand)
					{
					case 0: Sound_Control.GetInstance().Play_Cheer(4105); break;	// "일어나라"
					case 1: Sound_Control.GetInstance().Play_Cheer(4106); break; // yeah!
					case 2: Sound_Control.GetInstance().Play_Cheer(2101); break;	// - 작게, 짧게 아싸!
					case 3: Sound_Control.GetInstance().Play_Cheer(2102); break;	// - 중간, 긴 So good!
					case 4: Sound_Control.GetInstance().Play_Cheer(2102); break;	// - 중간, 긴 So good!
					case 5: Sound_Control.GetInstance().Play_Cheer(4102); break;	// 진짜 잘 친다!
					case 6: Sound_Control.GetInstance().Play_Cheer(4104); break;	// 이기고 있어요!
					case 7: Sound_Control.GetInstance().Play_Cheer(4105); break;	// 일어나라!
					case 8: Sound_Control.GetInstance().Play_Cheer(4106); break;	// yeah!
					}
				}
				m_Anim.SetInteger("Touch", nRand);
			}
		}
	}

	public void Change_TeamImage(int _nTeam)
	{
	}
}
