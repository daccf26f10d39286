/*
 * Builds a loading-screen panel that shows three player cards for one of two CARD3_TYPE cases,
 * along with title, subtitle and level text. Init_Loading activates the panel and finds the three
 * card slots. It picks one random row from a hard-coded table of card indices for the chosen type
 * and sets the labels from text keys. It then hands the three indices to SetMixItemPopup, which
 * reads the type saved in m_card_type to decide each card's level before drawing it.
 */
using UnityEngine;
using Data_Base;
using Util;
using Global;


public class Menu_Loading_Card3 : MonoBehaviour
{
    /// <summary>
    /// Set by Init_Loading before SetMixItemPopup runs, because SetMixItemPopup chooses card levels
    /// from this value and not from a parameter.
    /// </summary>
    private CARD3_TYPE m_card_type;
    /// <summary>
    /// Holds the three slot parents, in order; slot i receives the card for cardlist[i].
    /// </summary>
    private GameObject[] m_loading_obj;


    void OnDestroy()
    {
       
    }



    public void Init_Loading(CARD3_TYPE _type)
    {
        gameObject.SetActive(true);
        m_card_type = _type;

        // The slots are found by the child names "0_Card", "1_Card" and "2_Card", so the prefab
        // must contain all three.
        m_loading_obj = new GameObject[3];
        for (int i = 0; i < m_loading_obj.Length; i++)
        {
            m_loading_obj[i] = ObjectTools.findChild(gameObject, string.Format("{0}_Card", i));
        }

        UILabel title = ObjectTools.findChild(gameObject, "21_loading_name").GetComponent<UILabel>();
        UILabel subtitle = ObjectTools.findChild(gameObject, "22_sub_label").GetComponent<UILabel>();
        UILabel level = ObjectTools.findChild(gameObject, "02_level_label").GetComponent<UILabel>();

        // Only the LEVEL_UP and GREAD_UP cases fill this array and set the labels; for any other
        // type it keeps its default zeros.
        int[] cardlist = new int[3];
        int RandomIndex;
        switch (_type)
        {
            case CARD3_TYPE.LEVEL_UP:
                // Each row is one three-card set with only two columns: column 0 fills slots 0 and
                // 2 and column 1 fills slot 1, so the first and last cards share an index.
                int[,] levelup_card = new int[,]{
                    {206819,106289},
                    {206768,106225},
                    {290000,106249},
                    {206840,106235},
                    {205528,106256}
                };
                // Random.Range with int arguments excludes the upper bound, so with five rows
                // RandomIndex is 0 to 4.
                RandomIndex = Random.Range(0, levelup_card.GetLength(0));
                cardlist[0] = levelup_card[RandomIndex, 0];
                cardlist[1] = levelup_card[RandomIndex, 1];
                cardlist[2] = levelup_card[RandomIndex, 0];


                title.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text7");
                subtitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Card3_text1");
                level.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text7");
                break;
            case CARD3_TYPE.GREAD_UP:
                // Each row holds one index per slot in slot order; with nine rows RandomIndex is 0
                // to 8.
                int[,] greadup_card = new int[,]{
                    {106227,105879,106147},
                    {106724,106284,106627},
                    {106704,106204,106633},
                    {102250,106719,102198}, 
                    {205583,207255,205502},
                    {206271,206685,206102},
                    {206818,205468,206625},
                    {206229,205487,280332},
                    {207349,205530,207250}
                };
                RandomIndex = Random.Range(0, greadup_card.GetLength(0));
                cardlist[0] = greadup_card[RandomIndex, 0];
                cardlist[1] = greadup_card[RandomIndex, 1];
                cardlist[2] = greadup_card[RandomIndex, 2];


                title.text = BpTextResourceManager.GetInstance().GetStringWithKey("EQUIP_BUY_text2");
                subtitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Card3_text3");
                level.text = BpTextResourceManager.GetInstance().GetStringWithKey("EQUIP_BUY_text2");
                break;
        }

        SetMixItemPopup(cardlist);
    }


   
    /// <summary>
    /// For each slot whose index is not -1, this asks Utility for the player type: 0 draws a batter
    /// and 1 draws a pitcher. Any other type leaves the slot empty.
    /// </summary>
    private void SetMixItemPopup(int[] _idx)
    {
        for (int i = 0; i < _idx.Length; i++)
        {
            if (_idx[i] != -1)
            {
                int playertype = Utility.GetInstance().Get_PlayerType(_idx[i]);
                if (playertype == 0)
                {
                    BatterInfo batter = PlayerData.GetInstance().GetBatterByIndex(_idx[i]);

                    // GREAD_UP gives slots 0 and 1 level 5 and slot 2 level 1. LEVEL_UP gives
                    // slots 0 and 1 level 1 and slot 2 level 2. For example, i = 2 under LEVEL_UP
                    // takes the i > 1 branch and gets 2.
                    if (m_card_type == CARD3_TYPE.GREAD_UP)
                    {
                        if(i>1)
                            Utility.G_SetInt(batter.g_level, 1);
                        else
                            Utility.G_SetInt(batter.g_level, 5);
                    }
                    else if (m_card_type == CARD3_TYPE.LEVEL_UP)
                    {
                        if (i > 1)
                            Utility.G_SetInt(batter.g_level, 2);
                        else
                            Utility.G_SetInt(batter.g_level, 1);
                    }

                    // The card is created under the slot's transform. Its effect and both card-set
                    // animation objects are then hidden, so only the plain card shows on the
                    // loading screen.
                    GameObject cardobj = DrawPlayerCard.GetInstance().DrawBatterCard(batter, m_loading_obj[i].transform, null, 0, true);
                    PlayerCard_Piece cardpiece = cardobj.GetComponent<PlayerCard_Piece>();
                    cardpiece.SetEffectVisible(false);
                    cardpiece.m_CardsetAni.gameObject.SetActive(false);
                    cardpiece.m_AddCardsetAni.gameObject.SetActive(false);
                }
                else if (playertype == 1)
                {
                    // Same as the batter branch: the pitcher gets the same per-slot level rule and
                    // the same hidden effects and animations.
                    PitcherInfo pitcher = PlayerData.GetInstance().GetPitcherByIndex(_idx[i]);

                    if (m_card_type == CARD3_TYPE.GREAD_UP)
                    {
                        if (i > 1)
                            Utility.G_SetInt(pitcher.g_level, 1);
                        else
                            Utility.G_SetInt(pitcher.g_level, 5);
                    }
                    else if (m_card_type == CARD3_TYPE.LEVEL_UP)
                    {
                        if (i > 1)
                            Utility.G_SetInt(pitcher.g_level, 2);
                        else
                            Utility.G_SetInt(pitcher.g_level, 1);
                    }

                    GameObject cardobj = DrawPlayerCard.GetInstance().DrawPitcherCard(pitcher, m_loading_obj[i].transform, null, 0, true);
                    PlayerCard_Piece cardpiece = cardobj.GetComponent<PlayerCard_Piece>();
                    cardpiece.SetEffectVisible(false);
                    cardpiece.m_CardsetAni.gameObject.SetActive(false);
                    cardpiece.m_AddCardsetAni.gameObject.SetActive(false);
                }

            }
        }
    }
}
