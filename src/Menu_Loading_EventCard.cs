/*
 * Fills the event-card loading panel from PlayerData. It sets the description from the first event
 * entry and draws up to five cards from the event table into the m_CardBG slots. Entries whose
 * targetIndex is 200000 or more are drawn as batters and the rest as pitchers, each with
 * addPersent set to 10 before drawing.
 */
using UnityEngine;
using Data_Base;
using Network_Web;
using Global;

public class Menu_Loading_EventCard : MonoBehaviour
{
    public UILabel m_Desc;
    public GameObject[] m_CardBG;
    private BatterInfo[] m_batter = new BatterInfo[5];
    private PitcherInfo[] m_pithcer = new PitcherInfo[5];
	
	void Start () {
	
	}
	
    public void Init_Loading()
    {
        gameObject.SetActive(true);

        if (PlayerData.GetInstance().m_stEventCardDataTable != null)
        {
            int nCount = 0;
            int nIndex = 0;

            // Both checks must pass; when the event list is null or empty, m_Desc keeps its
            // previous text.
            if (PlayerData.GetInstance().m_stEventCardData != null)
            if (PlayerData.GetInstance().m_stEventCardData.Count > 0)
            {
                m_Desc.text = PlayerData.GetInstance().m_stEventCardData[0].eventDesc;
            }

            for (nIndex = 0; nIndex < PlayerData.GetInstance().m_stEventCardDataTable.Count; nIndex++)
            {
                if (PlayerData.GetInstance().m_stEventCardDataTable[nIndex].targetIndex >= 200000)
                {
                    int nPlayer = PlayerData.GetInstance().m_stEventCardDataTable[nIndex].targetIndex;
                    m_batter[nCount] = PlayerData.GetInstance().GetBatterByIndex(nPlayer);
                    m_batter[nCount].addPersent = 10.0f;
                    DrawPlayerCard.GetInstance().DrawBatterCard(m_batter[nCount], m_CardBG[nCount].transform, null, 0, true);
                }
                else
                {
                    int nPlayer = PlayerData.GetInstance().m_stEventCardDataTable[nIndex].targetIndex;
                    m_pithcer[nCount] = PlayerData.GetInstance().GetPitcherByIndex(nPlayer);
                    m_pithcer[nCount].addPersent = 10.0f;
                    DrawPlayerCard.GetInstance().DrawPitcherCard(m_pithcer[nCount], m_CardBG[nCount].transform, null, 0, true);
                }

                // nCount indexes the slot and the batter or pitcher array together, so m_CardBG
                // needs as many entries as cards drawn, up to five.
                nCount++;

                if (nCount >= 5)
                {
                    break;
                }
            }   
        }        
    }

}
