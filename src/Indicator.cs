/*
 * Lazily created singleton that pairs the platform loading indicator from BpIndicatorManager with
 * a "lock box" object placed under the scene object named "Panel". The box is shown and hidden
 * together with the indicator. setMainVisible(true) sets a flag that makes Disabled do nothing
 * until setMainVisible(false) clears it.
 */
using UnityEngine;

public class Indicator
{
	private bool m_bMainVisible;

	private GameObject m_pLockBox = null;

	private Indicator()
	{
		CreateLockBox();
	}

	private static Indicator pInstance = null;
	public static Indicator GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = new Indicator();
		}

		return pInstance;
	}

	void CreateLockBox()
	{
		// No box is built in the "Menu_Download" scene; Active and Disabled retry the creation
		// later.
		if(Application.loadedLevelName != "Menu_Download" && m_pLockBox == null) {
			m_pLockBox = Object.Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/IndcatorLock"));
			m_pLockBox.transform.parent = (GameObject.Find("Panel")).transform;
			m_pLockBox.SetActive(false);
		}
	}

	public void SetScale(float _scale)
	{
		BpIndicatorManager.GetInstance().SetIndicatorScaleFactor(_scale);
	}

	public void Active()
	{
		BpIndicatorManager.GetInstance().ActiveIndicator();

		// Unity's bool test is also false for a destroyed object, so a box lost with its scene is
		// rebuilt; a newly built box starts hidden.
		if(m_pLockBox)
			m_pLockBox.SetActive(true);
		else
			CreateLockBox();
	}

	public void Disabled()
	{
		if(!m_bMainVisible)
		{
			BpIndicatorManager.GetInstance().DisableIndicator();

			if(m_pLockBox)
				m_pLockBox.SetActive(false);
			else
				CreateLockBox();
		}
	}

	public bool ActiveSelf()
	{
		return m_bMainVisible;
	}

	public void setMainVisible(bool _show)
	{
		m_bMainVisible = _show;

		if(_show)
		{
			Active();
		}
		else
		{
			Disabled();
		}
	}

	public void setOnApplicationPause(bool _ret)
	{
		BpIndicatorManager.GetInstance().OnApplicationPause(_ret);
	}
}
