using UnityEngine;

/// <summary>
/// 옵션 화면의 켬/끔 스위치. Init_ChangeValue 로 어느 옵션인지와 지금 값을 받고, 누르면 값을 뒤집어
/// 손잡이를 옮기고 onGaugeOptionFinished(옵션, 값)를 부른다.
/// </summary>
public class Gauge_Option : MonoBehaviour
{
	// 인게임 옵션(OPTION_MEMBER)과 같은 번호를 쓴다.
	public enum OPTION_TYPE
	{
		EXPLAIN = 0,
		VIBRATION = 1,
		SHADOW = 2,
		WEATHER = 3,
		PICTURE = 4,
		AUTO_RUNNING = 5,
		PLAYER_VIEW = 6,
		AUTO_DEFENDING = 7,
		DOF = 8,
		EVENT = 9,
		GIFT = 10,
		BATTLE = 11,
		RESET = 12,
		CARDMSG = 13,
		MESSAGE = 14,
		FRIENDEXPLORE = 15,
		SCOUT = 16,
		PVPINVITE = 17,
		INGAMECHAT = 18,
	}

	public delegate void OnGaugeOptionFinished(int _type, bool _isvalue);
	public OnGaugeOptionFinished onGaugeOptionFinished;

	public Transform m_Thumb;			// 손잡이
	public Vector3 m_OnPosition;		// 켬일 때 손잡이 자리
	public Vector3 m_OffPosition;
	public GameObject m_OnObject;		// 켬일 때만 보이는 것 (글, 색)
	public GameObject m_OffObject;

	private int m_nType;
	private bool m_bValue;

	public void Init_ChangeValue(int _type, bool _value)
	{
		m_nType = _type;
		m_bValue = _value;
		Draw();
	}

	private void Draw()
	{
		if (m_Thumb != null)
			m_Thumb.localPosition = m_bValue ? m_OnPosition : m_OffPosition;
		if (m_OnObject != null)
			m_OnObject.SetActive(m_bValue);
		if (m_OffObject != null)
			m_OffObject.SetActive(!m_bValue);
	}

	// NGUI 가 누를 때 보내는 메시지
	void OnClick()
	{
		if (!enabled)
			return;
		m_bValue = !m_bValue;
		Draw();
		if (onGaugeOptionFinished != null)
			onGaugeOptionFinished(m_nType, m_bValue);
	}
}
