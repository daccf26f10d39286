using UnityEngine;

/// <summary>
/// Sits on the GUI camera and shakes it: Set_GuiShakeCamera swings the camera around its place
/// for a time, fading out, then puts it back.
/// </summary>
public class GuiCameraManager : MonoBehaviour
{
	private static GuiCameraManager pInstance = null;

	public static GuiCameraManager GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = FindObjectOfType(typeof(GuiCameraManager)) as GuiCameraManager;
		}
		return pInstance;
	}

	private bool m_bShake = false;
	/// <summary>
	/// 0 shakes both axes, 1 horizontally, 2 vertically.
	/// </summary>
	private int m_nShakeType = 0;
	private float m_fSpeed = 1.0f;
	private float m_fAmount = 0.0f;
	private float m_fTimeMax = 0.0f;
	private float m_fTime = 0.0f;
	private Vector3 m_vBasicPos = Vector3.zero;

	void OnDestroy()
	{
		if (pInstance == this)
			pInstance = null;
	}

	/// <summary>
	/// _fSpeed is swings per second, _fAmount the largest offset and _fTime the length in seconds.
	/// Turning it off puts the camera back at once.
	/// </summary>
	public void Set_GuiShakeCamera(bool _isActive, int _nType, float _fSpeed, float _fAmount, float _fTime)
	{
		if (m_bShake)
			transform.localPosition = m_vBasicPos;

		m_bShake = _isActive;
		m_nShakeType = _nType;
		m_fSpeed = _fSpeed;
		m_fAmount = _fAmount;
		m_fTimeMax = _fTime;
		m_fTime = 0.0f;

		if (m_bShake)
			m_vBasicPos = transform.localPosition;
	}

	void Update()
	{
		if (!m_bShake)
			return;

		m_fTime += Time.deltaTime;
		if (m_fTime >= m_fTimeMax)
		{
			Set_GuiShakeCamera(false, m_nShakeType, m_fSpeed, m_fAmount, m_fTimeMax);
			return;
		}

		float fPower = m_fAmount * (1.0f - m_fTime / m_fTimeMax);
		float fWave = Mathf.Sin(m_fTime * m_fSpeed * Mathf.PI * 2.0f) * fPower;
		Vector3 offset;
		switch (m_nShakeType)
		{
		case 1:
			offset = new Vector3(fWave, 0.0f, 0.0f);
			break;
		case 2:
			offset = new Vector3(0.0f, fWave, 0.0f);
			break;
		default:
			offset = new Vector3(fWave, Mathf.Cos(m_fTime * m_fSpeed * Mathf.PI * 2.0f) * fPower, 0.0f);
			break;
		}
		transform.localPosition = m_vBasicPos + offset;
	}
}
