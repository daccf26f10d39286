/*
 * Shows a side-by-side comparison of two batters or two pitchers. A draw call switches to the
 * batter or pitcher layout, renders both players under their slot transforms, titles the panel
 * from the slot number and turns on one arrow from the two ratings. Drawn cards are cached per
 * layout in arrays that Set_GameObject creates on first use, so later draws hand the existing card
 * back to DrawPlayerCard for reuse. Set_GameObject must run before the draw loop because the cache
 * arrays are null until then.
 */
using UnityEngine;
using Data_Base;
public class ComparisonCardItem : MonoBehaviour {

    public GameObject[] m_CardType;

    public Transform[] m_BITransform;
    public Transform[] m_PITransform;
    public Transform[] m_SITransform;
    private GameObject[] m_BICard;
    private GameObject[] m_PICard;
    private GameObject[] m_SICard;
    public GameObject[] m_ArrowState;
    public UILabel m_title;

    /// <summary>
    /// Activates only the arrow at _index and hides the rest. The active arrow's "arrow_text" label
    /// gets a key built from index+1, so index 2 reads "BattlePage_New_label33". An index outside
    /// the array hides every arrow.
    /// </summary>
    public void Set_Arrow(int _index) {
        for (int i = 0; i < m_ArrowState.Length; ++i) {
            if (i == _index) {
                UILabel label = ObjectTools.findChild<UILabel>( m_ArrowState[i], "arrow_text", true );
                if ( label != null ) {
                    label.text = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("BattlePage_New_label3{0}", i + 1));
                }
                m_ArrowState[i].SetActive(true);
            } else {
                m_ArrowState[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Index 0, 1 and 2 select the batter, pitcher and third layout. The matching cache array is
    /// sized to its transform array only once, so cards already drawn are kept. Afterwards only
    /// m_CardType[_index] stays active.
    /// </summary>
    public void Set_GameObject(int _index) {
        if (_index == 0 && m_BICard == null)
            m_BICard = new GameObject[m_BITransform.Length];

        if (_index == 1 && m_PICard == null)
            m_PICard = new GameObject[m_PITransform.Length];

        if (_index == 2 && m_SICard == null)
            m_SICard = new GameObject[m_SITransform.Length];

        for (int i = 0; i < m_CardType.Length; ++i) {
            if (i == _index) {
                m_CardType[i].SetActive(true);
            } else {
                m_CardType[i].SetActive(false);
            }
        }    
    }

    public void DrawBatterCard(BatterInfo[] pBat,int slot = 0) {
        Set_GameObject(0);
        // Slots 0–8 show a numbered title, and slot 3 passes 4. Any higher slot uses the other
        // text.
        if (slot < 9)
        {
            m_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("ComparisonCardItem_text0", slot + 1);
        }
        else
        {
            m_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("ComparisonCardItem_text1");
        }
        // Both pBat and m_BITransform need at least two entries, and card j is drawn under
        // transform j.
        for (int j = 0; j < 2; ++j) {
            if(m_BICard[j] == null)
                    m_BICard[j] = DrawPlayerCard.GetInstance().DrawBatterCard(pBat[j], m_BITransform[j], null, 0, true, false, -1, false, true);
                else
                    m_BICard[j] = DrawPlayerCard.GetInstance().DrawBatterCard(pBat[j], m_BITransform[j], m_BICard[j], 0, true, false, -1, false, true);
        }
                    
        int firstPoints = Database.GetInstance().DB_Update_LineUp_BatterRating(pBat[0]);
        int secondPoints = Database.GetInstance().DB_Update_LineUp_BatterRating(pBat[1]);
        // Arrow 0 means the first rating is higher, 1 means the second is higher and 2 means a
        // tie, so 70 against 70 picks 2.
        if (firstPoints > secondPoints)
        {
            Set_Arrow(0);
        }
        else if (firstPoints < secondPoints)
        {
            Set_Arrow(1);
        }
        else
        {
            Set_Arrow(2);
        }
    }

    public void DrawPitcherCard(PitcherInfo[] pPit,int slot = 0) {
        Set_GameObject(1);
        // Slots 0–4 get a numbered title and slot 9 its own text. Slots 5–8 and any slot above 9
        // share the last text.
        if (slot < 5)
        {
            m_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("ComparisonCardItem_text2", slot + 1);
        }
        else if (slot == 9)
        {
            m_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("ComparisonCardItem_text3");
        }
        else
        {
            m_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("ComparisonCardItem_text4");
        }

        for (int j = 0; j < 2; ++j)
        {
            if (m_PICard[j] == null)
                m_PICard[j] = DrawPlayerCard.GetInstance().DrawPitcherCard(pPit[j], m_PITransform[j], null, 0, true, false, -1, false, true);
            else
                m_PICard[j] = DrawPlayerCard.GetInstance().DrawPitcherCard(pPit[j], m_PITransform[j], m_PICard[j], 0, true, false, -1, false, true);
        }
        int firstPoints = Database.GetInstance().DB_Update_LineUp_PitcherRating(pPit[0]);
        int secondPoints = Database.GetInstance().DB_Update_LineUp_PitcherRating(pPit[1]);
        if (firstPoints > secondPoints)
        {
            Set_Arrow(0);
        }
        else if (firstPoints < secondPoints)
        {
            Set_Arrow(1);
        }
        else
        {
            Set_Arrow(2);
        }
    }
}
