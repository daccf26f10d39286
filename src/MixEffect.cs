/*
 * Plays the card combination animation. When enabled in CARDMIX view mode, it moves the card
 * objects held in Net_Data.m_stMixCardInfo under the m_Card holders, and Start then activates that
 * many holders. Each MoveFinished_ method places its card at local (1,1,1), turns on m_CardLight
 * and plays EFF12, and Update hides the light shortly after. MoveFinished_09 instead shows
 * m_CardCombination and, 0.95 seconds later, m_ComBatter.
 */
using UnityEngine;

public class MixEffect : MonoBehaviour {
    public GameObject[] m_Card;
    public GameObject m_CardLight;
    public GameObject m_CardCombination;
    public GameObject m_ComBatter;
    /// <summary>
    /// Number of cards placed; holders are filled in order, and Start activates this many.
    /// </summary>
    public int m_nCount;
    public float m_nNextTiem;
    /// <summary>
    /// Timer ticks counted since the light was turned on.
    /// </summary>
    public float m_nDelay;
    public bool m_bAnim;
	// Use this for initialization
    void OnEnable()
    {
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.CARDMIX)
        {
            // Empty entries are skipped, so cards are packed into consecutive holders; for
            // example, cards at entries 2 and 7 go to holders 0 and 1.
            for (int i = 0; i < 10; i++)
            {
                if (Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card != null)
                {
                    GameObject temp = Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].card;
                    temp.transform.parent = m_Card[m_nCount].transform;
                    temp.transform.localScale = Vector3.one;
                    temp.transform.localPosition = Vector3.zero;
                    m_nCount++;
                }
            }
        }
        else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SCOUT)
        {

        }
    }
    /// <summary>
    /// Unity calls Start after the first OnEnable, so m_nCount is already set here.
    /// </summary>
    void Start () {
	    for(int i=0;i<m_nCount;i++)
        {
            m_Card[i].SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(m_bAnim)
        {
            if(Time.time>m_nNextTiem)
            {
                m_nNextTiem = Time.time + 0.03f;
                // The light stays on for two 0.03-second ticks: the first raises m_nDelay to 1,
                // the second hides the light and resets the counter.
                if(m_nDelay == 1)
                {
                    m_CardLight.SetActive(false);
                    m_bAnim = false;
                    m_nDelay = 0;
                }
                else
                {
                    m_nDelay++;
                }
                
            }
        }
	}

    public void MoveFinished_00()
    {
        m_Card[0].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_01()
    {
        m_Card[1].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_02()
    {
        m_Card[2].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_03()
    {
        m_Card[3].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_04()
    {
        m_Card[4].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_05()
    {
        m_Card[5].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_06()
    {
        m_Card[6].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_07()
    {
        m_Card[7].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_08()
    {
        m_Card[8].transform.localPosition = Vector3.one;
        m_CardLight.SetActive(true);
        m_bAnim = true;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }

    public void MoveFinished_09()
    {
        m_Card[9].transform.localPosition = Vector3.one;
        m_CardCombination.SetActive(true);
        // Stops the light timer, leaving m_CardLight as it is, while the combination object plays.
        m_bAnim = false;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
        Invoke("CombinationBatter",0.95f);
    }

    public void CombinationBatter()
    {
        m_ComBatter.SetActive(true);
    }
}
