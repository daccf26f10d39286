/*
 * Holds a list of slots and, for each of the first seven, a pair of player-frame cards named
 * bat{i} and pit{i} stacked at the slot's origin. Init builds the pairs once and routes every
 * slot's button message to a target. The getters return entries by index.
 */
using UnityEngine;


public class BookList : MonoBehaviour
{
    public GameObject[]     m_List;
    GameObject[]            m_Bat = new GameObject[7];
    GameObject[]            m_Pit = new GameObject[7];

    public void Init(GameObject _Target)
    {
        // Returns on every call after the first, so a later target is not applied either.
        if (m_Bat[0] != null) return;
        // m_List needs at least seven entries, one per bat/pit pair.
        for (int i = 0; i < m_Bat.Length; ++i)
        {
            if (m_Bat[i] == null)
            {
                m_Bat[i] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playercard/T_Playerflame"));
                m_Bat[i].transform.parent = m_List[i].transform;
                m_Bat[i].transform.localScale = Vector3.one;
                m_Bat[i].transform.localPosition = Vector3.zero;
                m_Bat[i].name = string.Format("bat{0}", i);
            }
            if (m_Pit[i] == null)
            {
                m_Pit[i] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playercard/T_Playerflame"));
                m_Pit[i].transform.parent = m_List[i].transform;
                m_Pit[i].transform.localScale = Vector3.one;
                m_Pit[i].transform.localPosition = Vector3.zero;
                m_Pit[i].name = string.Format("pit{0}", i);
            }
        }
        for (int i = 0; i < m_List.Length; ++i)
            m_List[i].GetComponent<UIButtonMessage>().target = _Target;
    }

    public GameObject Get_List(int index)
    {
        return m_List[index];
    }

    public GameObject Get_Bat(int index)
    {
        return m_Bat[index];
    }

    public GameObject Get_Pit(int index)
    {
        return m_Pit[index];
    }
}
