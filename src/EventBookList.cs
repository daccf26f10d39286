/*
 * On the first Init, sets the attached button's message target and spawns one batter card and one
 * pitcher card from asset bundles as children of this object. Later Init calls return at once,
 * because m_Bat is already set. The getters expose the two cards, and they are null until Init
 * runs.
 */
using UnityEngine;

public class EventBookList : MonoBehaviour {
	private GameObject m_Bat;
	private GameObject m_Pit;

	public void Init(GameObject _Target)
	{
		if(m_Bat != null)
			return;

		GetComponent<UIButtonMessage>().target = _Target;

		m_Bat = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playercard/Batter_Card"));
		m_Bat.transform.parent = this.transform;

		m_Pit = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playercard/Pitcher_Card"));
		m_Pit.transform.parent = this.transform;

		m_Bat.name = string.Format("bat{0}", 0);
		m_Pit.name = string.Format("pit{0}", 0);
	}

	public GameObject Get_Bat()
	{
		return m_Bat;
	}

	public GameObject Get_Pit()
	{
		return m_Pit;
	}
}
