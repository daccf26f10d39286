/*
 * Shows a random mix recipe on the loading screen. Init_Loading finds the scene object
 * "Mix_formula", sets the subtitle, and picks a random mix index. SetMixItemPopup then draws the
 * result card and five ingredient cards into the formula's slots and shows the recipe name.
 */
using UnityEngine;
using Data_Base;
using Util;

public class Menu_Loading_Mix : MonoBehaviour
{
    private GameObject m_loading_obj;


    void OnDestroy()
    {
       
    }



    public void Init_Loading()
    {
        gameObject.SetActive(true);

        m_loading_obj = GameObject.Find("Mix_formula");

        UILabel subtitle = ObjectTools.findChild(gameObject, "22_sub_label").GetComponent<UILabel>();
        subtitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Mix_text0");

        SetMixItemPopup(Random.Range(0, Database.GetInstance().m_stMixItemInfo.Count));
    }



    private void SetMixItemPopup(int _idx)
    {
        Database.ST_MIXITEM_INFO MixInfo = Database.GetInstance().GetMixItemInfo(_idx);
        
        // An nIndex of -1 from GetMixItemInfo means no entry, so nothing is drawn and the name
        // label is left as it was.
        if (MixInfo.nIndex == -1)
            return;

        GameObject card = null;
        Transform t_SetCardObj = null;
       
        t_SetCardObj = ObjectTools.findChild(m_loading_obj, "result_card").transform;
        card = CB_Util.GetInstance().Draw_PlayerCardWithIndex(MixInfo.nResultCardIndex, t_SetCardObj, null);
        card.transform.localPosition = new Vector3(1.0f, 1.5f, 0.0f);

        UILabel name = ObjectTools.findChild<UILabel>(gameObject, "21_loading_name");
        name.text = string.Format("{0}", MixInfo.strName);

        // Fills slots "0_Card" to "4_Card", so nCardIndex needs at least five entries. Each card
        // gets the same local offset as the result card.
        for (int i = 0; i < 5; i++)
        {
            t_SetCardObj = ObjectTools.findChild(m_loading_obj, string.Format("{0}_Card", i)).transform;
            card = CB_Util.GetInstance().Draw_PlayerCardWithIndex(MixInfo.nCardIndex[i], t_SetCardObj, null);
            card.transform.localPosition = new Vector3(1.0f, 1.5f, 0.0f);
        }
    }
}
