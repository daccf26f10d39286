/*
 * Shows a loading-screen panel for one randomly chosen set-effect entry from CB_DataBase.
 * Show_PopupDeck caches its label and sprite lookups on the first call, refreshes TeamData, and
 * passes a random entry index to Set_ActiveDeckItem. Set_ActiveDeckItem fills the deck name, three
 * player-name labels and the effect text, then draws the three batter cards. It marks each card by
 * whether it sits at its lineup slot in the league team, is owned elsewhere, or is not owned,
 * using Check_HaveCard to search TeamData's first have-list and the league team.
 */
using UnityEngine;
using Global;
using Data_Base;
using Util;

public class Menu_Loading_Decklist : MonoBehaviour
{
    /// <summary>
    /// Assigned outside this class and indexed 0 to 2. Each entry needs children named
    /// "00_player_txt" and "01_have_img".
    /// </summary>
    public GameObject[] m_card_obj;

    UILabel m_deck_name;
    GameObject[] m_subtext_obj;
    UILabel[] m_playername;
    PlayerCard_Piece[] m_card;
    UISprite[] m_have_img;
    UILabel m_skill_sub;

    UILabel[] m_effectMultext;
    UILabel m_effectOnetext;

    void Start()
    {
       
    }


    void OnDestroy()
    {
       
    }



    public void Init_Loading()
    {
        Show_PopupDeck();
    }


    public void Hide_PopupDeck()
    {
        gameObject.SetActive(false);

    }


    public void Show_PopupDeck()
    {
        gameObject.SetActive(true);


        // m_effectMultext is null only before the first call, so the lookups below run once per
        // component and later calls reuse the cached references.
        if (m_effectMultext == null)
        {
            m_subtext_obj = new GameObject[2];

            // GameObject.Find searches the whole scene and returns only active objects. Both
            // skill-list objects must therefore be active on the first call, before
            // Set_ActiveDeckItem toggles one of them off.
            m_subtext_obj[0] = GameObject.Find("00_skillList_text");
            m_subtext_obj[1] = GameObject.Find("01_skillList_text");
            m_effectOnetext = ObjectTools.findChild(m_subtext_obj[0].gameObject, "00_skill_sub",true).GetComponent<UILabel>();

            m_effectMultext = new UILabel[3];
            m_effectMultext[0] = ObjectTools.findChild(m_subtext_obj[1].gameObject, "00_skill_sub", true).GetComponent<UILabel>();
            m_effectMultext[1] = ObjectTools.findChild(m_subtext_obj[1].gameObject, "01_skill_sub", true).GetComponent<UILabel>();
            m_effectMultext[2] = ObjectTools.findChild(m_subtext_obj[1].gameObject, "02_skill_sub", true).GetComponent<UILabel>();

            m_deck_name = GameObject.Find("21_loading_name").GetComponent<UILabel>();

            m_playername = new UILabel[3];
            m_card = new PlayerCard_Piece[3];
            m_playername[0] = ObjectTools.findChild(m_card_obj[0], "00_player_txt").GetComponent<UILabel>();
            m_playername[1] = ObjectTools.findChild(m_card_obj[1], "00_player_txt").GetComponent<UILabel>();
            m_playername[2] = ObjectTools.findChild(m_card_obj[2], "00_player_txt").GetComponent<UILabel>();

            m_have_img = new UISprite[3];
            m_have_img[0] = ObjectTools.findChild(m_card_obj[0], "01_have_img").GetComponent<UISprite>(); ;
            m_have_img[1] = ObjectTools.findChild(m_card_obj[1], "01_have_img").GetComponent<UISprite>(); ;
            m_have_img[2] = ObjectTools.findChild(m_card_obj[2], "01_have_img").GetComponent<UISprite>(); ;


            UILabel subtitle = ObjectTools.findChild(gameObject, "22_sub_label").GetComponent<UILabel>();
            subtitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Decklist_text0");

          
        }


        // TeamData is re-initialised before the cards are checked, because Check_HaveCard reads
        // TeamData's m_HaveList.
        TeamData.GetInstance().Init(false);
        // The int overload of Random.Range excludes the upper bound, so the index is in range only
        // when array_seteffect has at least one entry.
        Set_ActiveDeckItem(Random.Range(0, CB_DataBase.GetInstance().array_seteffect.Length));
    }


    void Set_ActiveDeckItem(int _index)
    {
        ST_SETEFFECT SetInfo = CB_DataBase.GetInstance().array_seteffect[_index];

        for (int i = 0; i < m_playername.Length; i++)
        {           
            // Each player-name label formats its text key with that card's lineup number.
            m_playername[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Decklist_text1", SetInfo.lineup[i]);
        }

        m_deck_name.text = SetInfo.name;
       
        // When all three effect values match, one label shows that effect once. Otherwise the
        // three-label object shows each effect separately; for example, effects 4, 4, 7 take the
        // else branch.
        if (SetInfo.effect[0] == SetInfo.effect[1] && SetInfo.effect[0] == SetInfo.effect[2])
        {
            m_subtext_obj[0].SetActive(true);
            m_subtext_obj[1].SetActive(false);
            m_effectOnetext.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Decklist_text2", CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)SetInfo.effect[0]));
        }
        else
        {
            m_subtext_obj[0].SetActive(false);
            m_subtext_obj[1].SetActive(true);
            m_effectMultext[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Decklist_text3", CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)SetInfo.effect[0]));
            m_effectMultext[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Decklist_text3", CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)SetInfo.effect[1]));
            m_effectMultext[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Decklist_text3", CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)SetInfo.effect[2]));
        }


        // havecount rises only for cards already at their lineup slot.
        BatterInfo batter;
        int havecount = 0;
        for (int i = 0; i < m_card.Length; i++)
        {
            batter = PlayerData.GetInstance().GetBatterByIndex(SetInfo.card_sidx[i]);
            // Each card is drawn under m_card_obj[i] and stored in m_card[i]. Its effects and set
            // animations are turned off, so only the card art and the have icon carry state.
            m_card[i] = DrawPlayerCard.GetInstance().DrawBatterCard(batter, m_card_obj[i].transform, null, 0, true).GetComponent<PlayerCard_Piece>();
            m_card[i].SetEffectVisible(false);
            m_card[i].SetAddEffectvisible(false);
            m_card[i].m_AddCardsetAni.gameObject.SetActive(false);
            m_card[i].m_CardsetAni.gameObject.SetActive(false);

            // lineup is 1-based: lineup 3 reads m_tblBI[2]. A match means the card already sits at
            // that slot and gets the "have2" icon; a card owned elsewhere gets the "have" icon;
            // otherwise the icon is hidden by zero alpha.
            if (PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[SetInfo.lineup[i] - 1].Index == SetInfo.card_sidx[i])
            {
                m_card[i].GraySpriteVisible(false);
                havecount++;
                m_have_img[i].alpha = 1.0f;
                m_have_img[i].spriteName = "battle_room_sf_icon_have2";
            }
            else if (Check_HaveCard(SetInfo.card_sidx[i]))
            {
                m_card[i].GraySpriteVisible(false);
                m_card[i].SetEffectVisible(false);
                m_have_img[i].alpha = 1.0f;
                m_have_img[i].spriteName = "battle_room_sf_icon_have";
            }
            else
            {
                m_card[i].GraySpriteVisible(false);
                m_card[i].SetEffectVisible(false);
                m_have_img[i].alpha = 0.0f;
            }

          
        }
    }


    /// <summary>
    /// Returns true once the card index is found, first in TeamData's first have-list and then
    /// anywhere in the league team's m_tblBI. It returns false when neither contains it.
    /// </summary>
    bool Check_HaveCard(int _carindex)
    {
        for (int i = 0; i < TeamData.GetInstance().m_HaveList[0].Count; i++)
        {
            if (TeamData.GetInstance().m_HaveList[0][i].nIndex == _carindex)
            {
                return true;
            }
        }

        for (int i = 0; i < PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI.Length; i++)
        {
            if (PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].Index == _carindex)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Uses the same rule as Set_ActiveDeckItem, but returns USE, HAVE or NULL per card instead of
    /// drawing. The result array has three entries, so card_sidx may hold at most three indices.
    /// </summary>
    CARDHAVE_STATE[] Check_HaveCard(ST_SETEFFECT _seteffect)
    {
        CARDHAVE_STATE[] state = new CARDHAVE_STATE[3];
        for (int i = 0; i < _seteffect.card_sidx.Length; i++)
        {
            if (PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_seteffect.lineup[i] - 1].Index == _seteffect.card_sidx[i])
            {
                state[i] = CARDHAVE_STATE.USE;
            }
            else
            {
                state[i] = Check_HaveCard(_seteffect.card_sidx[i]) == true ? CARDHAVE_STATE.HAVE : CARDHAVE_STATE.NULL;
            }
        }

        return state;
    }



}
