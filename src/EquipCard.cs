/*
 * Renders one equipment card in an NGUI list: item art, grade frame, name, upgrade level, stars,
 * plus selected, worn and empty states. Each draw method reads one singleton data source.
 * DrawAllEquipCard takes a position in PlayerData's full equip list. DrawWearEquipCard takes a
 * position in the network's owned-equipment list and looks up the full list for frame and name.
 * DrawWearEquipCard_new takes a key into the equip table dictionary. The Init methods set the
 * state toggles, point the card's UIButtonMessage at a target, record m_bEmpty for Select, and
 * then call a draw method. The grade-up and change methods draw placeholder cards with no item
 * art.
 */
using UnityEngine;

public class EquipCard : MonoBehaviour
{
    public GameObject m_WearCheck;
    public GameObject m_Select;
    public GameObject m_Limit;
    public GameObject m_Icon;
    public UILabel m_ItemName;
    public UILabel m_ItemLevel;
    public UISprite m_ItemSprite;
    public UITexture m_ItemTexture;
    /// <summary>
    /// In the shown methods only element 1 is used, as the frame sprite drawn around the item.
    /// </summary>
    public UISprite[] m_ItemSpriteBG;
    /// <summary>
    /// Element 0 is the filled card and element 1 the empty placeholder; the Init methods always
    /// set them as opposites.
    /// </summary>
    public GameObject[] m_EmptyCard;

    /// <summary>
    /// Must have at least as many entries as the largest star count drawn, which is 6 for grade 4
    /// below; otherwise the activation loop runs past the end.
    /// </summary>
    public GameObject[] m_Star;
    public UISprite m_PriceType;
    public UILabel m_Price;

    public Vector3 m_BatScale = new Vector3(0.9f, 0.9f, 0.9f);
    public Vector3 m_LegguardScale = new Vector3(0.8f, 0.8f, 0.8f);

    public UISprite m_BackGround;
    public UITexture m_Team;
    public GameObject m_gradeUp;

    /// <summary>
    /// Set only by the Init methods; while true, Select leaves the highlight untouched.
    /// </summary>
    private bool m_bEmpty;

    /// <summary>
    /// _index is a position in m_stAllEquipList, not an item id. The parts slot picks the sprite
    /// prefix, so a BAT_3P entry with resource 7 gets "legguard_7". A slot outside the six cases
    /// keeps whatever sprite the card showed before.
    /// </summary>
    public void DrawAllEquipCard(int _index, int _level = 1)
    {
        switch (Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nParts)
        {
            case (int)EnumList.ITEM_INVENTORY_TYPE.BAT_1P:
                m_ItemSprite.spriteName = string.Format("bat_{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.BAT_2P:
                m_ItemSprite.spriteName = string.Format("batglove_{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.BAT_3P:
                m_ItemSprite.spriteName = string.Format("legguard_{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.BAT_WINDOW:
                m_ItemSprite.spriteName = string.Format("gogle_{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.GLOVE_1P:
                m_ItemSprite.spriteName = string.Format("glove_{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.GLOVE_2P:
                m_ItemSprite.spriteName = string.Format("body_H_{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nResource);
                break;
        }

        m_ItemSprite.gameObject.SetActive(true);
        m_ItemSpriteBG[1].gameObject.SetActive(true);
        // A literal 0 is prepended, not padded: nAddGrade 3 gives "card_03", but 12 would give
        // "card_012".
        m_ItemSpriteBG[1].spriteName = string.Format("card_0{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nAddGrade);
        m_ItemName.text = string.Format("{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].strName);
        
        // A level of 0 or less hides the label, 1 to 5 shows "+n" (4 gives "+4"), and 6 or more
        // shows MAX.
        if(_level > 0)
        {
            m_ItemLevel.gameObject.SetActive(true);

            if (_level >= 6)
            {
                // MAX
                m_ItemLevel.text = string.Format("MAX");
            }
            else
            {
                m_ItemLevel.text = string.Format("+{0}", _level);
            }

        }
        else
        {
            m_ItemLevel.gameObject.SetActive(false);
        }

        int i = 0;

       int _Grade = 0;
           _Grade = Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nGrade;

        // Grades 1 to 3 give the same number of stars, 11 gives 4, 12 gives 5 and 4 gives 6; any
        // other grade leaves all stars off.
        int _Star_Count = 0;
        switch (_Grade)
        {
            case 1:
                _Star_Count = 1;
                break;
            case 2:
                _Star_Count = 2;
                break;
            case 3:
                _Star_Count = 3;
                break;
            case 4:
                _Star_Count = 6;
                break;
            case 11:
                _Star_Count = 4;
                break;
            case 12:
                _Star_Count = 5;
                break;
        }

        // Every star is switched off first, so a reused card drops the stars from its previous
        // draw before the new count is lit.
        for (i = 0; i < m_Star.Length; ++i)
            m_Star[i].SetActive(false);
        for (i = 0; i < _Star_Count; ++i)
        {
            m_Star[i].SetActive(true);
        }
    }

    /// <summary>
    /// _index is a position in m_stEquipHaveList. The sprite and stars come from that owned entry,
    /// while frame and name come from the full list entry with the same nIndex.
    /// </summary>
    public void DrawWearEquipCard(int _index,  int _level)
    {
        switch (Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nParts)
        {
            case (int)EnumList.ITEM_INVENTORY_TYPE.BAT_1P:
                m_ItemSprite.spriteName = string.Format("bat_{0}", Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.BAT_2P:
                m_ItemSprite.spriteName = string.Format("batglove_{0}", Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.BAT_3P:
                m_ItemSprite.spriteName = string.Format("legguard_{0}", Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.BAT_WINDOW:
                m_ItemSprite.spriteName = string.Format("gogle_{0}", Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.GLOVE_1P:
                m_ItemSprite.spriteName = string.Format("glove_{0}", Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nResource);
                break;
            case (int)EnumList.ITEM_INVENTORY_TYPE.GLOVE_2P:
                m_ItemSprite.spriteName = string.Format("body_H_{0}", Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nResource);
                break;
        }

        m_ItemSprite.gameObject.SetActive(true);
        m_ItemSpriteBG[1].gameObject.SetActive(true);

        // Linear search that stops at the first full-list entry whose nIndex matches. If none
        // matches, the frame and name keep their previous values.
        for (int i = 0; i < Data_Base.PlayerData.GetInstance().m_stAllEquipList.Count; ++i)
        {
            if (Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nIndex == Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nIndex)
            {
                m_ItemSpriteBG[1].spriteName = string.Format("card_0{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nAddGrade);
                m_ItemName.text = string.Format("{0}", Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].strName);

                break;
            }
        }

        
        if(_level > 0)
        {
            m_ItemLevel.gameObject.SetActive(true);

            if (_level >= 6)
            {
                // MAX
                m_ItemLevel.text = string.Format("MAX");
            }
            else
            {
                m_ItemLevel.text = string.Format("+{0}", _level);
            }
        }
        else
        {
            m_ItemLevel.gameObject.SetActive(false);
        }


        // Stars follow the grade stored on the owned entry, not the grade in the full list.
        int nGrade = 0;

        nGrade = Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_index].nGrade;

        int _Grade = 0;
            _Grade = nGrade;

        int _Star_Count = 0;
        switch (_Grade)
        {
            case 1:
                _Star_Count = 1;
                break;
            case 2:
                _Star_Count = 2;
                break;
            case 3:
                _Star_Count = 3;
                break;
            case 4:
                _Star_Count = 6;
                break;
            case 11:
                _Star_Count = 4;
                break;
            case 12:
                _Star_Count = 5;
                break;
        }

        for (int i = 0; i < m_Star.Length; ++i)
            m_Star[i].SetActive(false);
        for (int i = 0; i < _Star_Count; ++i)
        {
            m_Star[i].SetActive(true);
        }

    }

    #region
    /// <summary>
    /// Returns an NGUI colour tag to prefix a name, chosen by grade. Type 0 reads the grade from
    /// the shop list and any other type from the full equip list. NORMAL, RARE and UNIQUE share one
    /// tag. A grade outside the listed cases returns an empty string, so no tag is added.
    /// </summary>
    private string GetNameAlpha(int _index, int type)
    {
        string szRevalue = string.Empty;

        int nGrade = 0;

        if (type == 0)
            nGrade = Network_Web.Net_Data.GetInstance().m_stEquipShopList[_index].nGrade;
        else
            nGrade = Data_Base.PlayerData.GetInstance().m_stAllEquipList[_index].nGrade;

        switch (nGrade)
        {
            case (int)EnumList.ITEM_GRADE.NORMAL:
            case (int)EnumList.ITEM_GRADE.RARE:
            case (int)EnumList.ITEM_GRADE.UNIQUE:
                szRevalue = string.Format("[FFFFFF]");
                break;
            case (int)EnumList.ITEM_GRADE.LEGEND:
                szRevalue = string.Format("[FFFF00]");
                break;
            case (int)EnumList.ITEM_GRADE.EPIC:
                szRevalue = string.Format("[00FF33]");
                break;
            case (int)EnumList.ITEM_GRADE.TEAM:
                szRevalue = string.Format("[00FFFF]");
                break;
        }

        return szRevalue;
    }
    #endregion

    #region ShopInfo
    /// <summary>
    /// _nindex is a position in m_stShopEquipData. The price shown is the grade level 0 entry of
    /// nPrice, and the price icon name comes from CB_Util for nPriceType. The card is highlighted
    /// only when _select equals _nindex. m_bEmpty is left unchanged.
    /// </summary>
    public void InitShopData(GameObject _target, int _nindex, int _select)
    {
        m_PriceType.spriteName = CB_Util.GetInstance().Get_PriceType(Network_Web.Net_Data.GetInstance().m_stShopEquipData[_nindex].nPriceType);
        m_Price.text = string.Format("{0}", Network_Web.Net_Data.GetInstance().m_stShopEquipData[_nindex].nPrice[(int)EnumList.ITEM_GRADE_LEVEL.ITEM_GRADE_LEVEL_0]);
        if (_select == _nindex)
        {
            m_Select.SetActive(true);
        }
        else
        {
            m_Select.SetActive(false);
        }

        // Clicks on this card are sent through its UIButtonMessage to _target, so the component
        // must be on the same object.
        this.GetComponent<UIButtonMessage>().target = _target;

        // Shop cards hide the item sprite, so a reused card does not keep art from an earlier
        // draw.
        m_ItemSprite.gameObject.SetActive(false);
    }
    /// <summary>
    /// An empty card shows the placeholder, clears its click target so clicks go nowhere, and sets
    /// m_bEmpty so Select ignores it. A filled card shows the worn mark unless nWear is NO and
    /// highlights when _select equals _nindex.
    /// </summary>
    public void InitWearCard(GameObject _target, int _nindex, int _select, bool bEmpty = false)
    {
        if (true == bEmpty)
        {
            m_EmptyCard[0].SetActive(false);
            m_EmptyCard[1].SetActive(true);

            m_Select.SetActive(false);
            m_WearCheck.SetActive(false);

            this.GetComponent<UIButtonMessage>().target = null;
            m_bEmpty = true;
        }
        else
        {
            m_EmptyCard[0].SetActive(true);
            m_EmptyCard[1].SetActive(false);

            if (Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_nindex].nWear == (int)EnumList.ITEM_WEAR.NO)
            {
                m_WearCheck.SetActive(false);
            }
            else
            {
                m_WearCheck.SetActive(true);
            }

            if (_select == _nindex)
            {
                m_Select.SetActive(true);
            }
            else
            {
                m_Select.SetActive(false);
            }

            // The stored level is shifted by one for display: stored 0 shows "+1", stored 4 shows
            // "+5", and stored 5 or more shows MAX.
            DrawWearEquipCard(_nindex, Network_Web.Net_Data.GetInstance().m_stEquipHaveList[_nindex].nLevel+1);

            this.GetComponent<UIButtonMessage>().target = _target;
            m_bEmpty = false;
        }
    }
    #endregion

    #region Select
    /// <summary>
    /// Expects each card to receive the clicked button: the card that is that button turns its
    /// highlight on and every other card turns it off. Empty cards return before touching the
    /// highlight.
    /// </summary>
    public void Select(GameObject _Button)
    {
        if (m_bEmpty == true)
            return;

        if (_Button == this.gameObject)
        {
            m_Select.SetActive(true);
        }
        else
        {
            m_Select.SetActive(false);
        }
    }
    #endregion 

    /// <summary>
    /// Three outcomes. If bEmpty is set and _equip_idx is above 0, the item is drawn already
    /// highlighted and counted as not empty, but it has no click target. If bEmpty is set and
    /// _equip_idx is 0 or less, the empty placeholder is shown. If bEmpty is false, the item is
    /// drawn clickable and highlighted when _select equals _nindex.
    /// </summary>
    public void InitWearCard_new(GameObject _target, int _nindex, int _select, bool bEmpty = false, int _equip_idx = 0)
    {
        if (true == bEmpty)
        {
            if (_equip_idx > 0)
            {
                m_EmptyCard[0].SetActive(true);
                m_EmptyCard[1].SetActive(false);

                m_WearCheck.SetActive(false);
                m_Select.SetActive(true);

                DrawWearEquipCard_new(_equip_idx);

                this.GetComponent<UIButtonMessage>().target = null;
                m_bEmpty = false;
            }
            else
            {
                m_EmptyCard[0].SetActive(false);
                m_EmptyCard[1].SetActive(true);

                m_Select.SetActive(false);
                m_WearCheck.SetActive(false);

                this.GetComponent<UIButtonMessage>().target = null;
                m_bEmpty = true;
            }
        }
        else
        {
            m_EmptyCard[0].SetActive(true);
            m_EmptyCard[1].SetActive(false);

            // The worn mark is always hidden on this path, unlike InitWearCard, which reads nWear.
            m_WearCheck.SetActive(false);

            if (_select == _nindex)
            {
                m_Select.SetActive(true);
            }
            else
            {
                m_Select.SetActive(false);
            }

            // _equip_idx is used as a key into m_dicEquipTable, so it must exist there, including
            // when it is left at its default of 0.
            DrawWearEquipCard_new(_equip_idx);

            this.GetComponent<UIButtonMessage>().target = _target;
            m_bEmpty = false;
        }
    }


    /// <summary>
    /// Looks up the table entry by key. The texture loads from "c_equip_image2d/" plus image_2d.
    /// The frame is card_13 for type 1 and card_14 otherwise. The background pads grade to two
    /// digits (grade 3 gives "card_bg_03"), and the number of stars equals the grade.
    /// </summary>
    public void DrawWearEquipCard_new(int _index)
    {
         Data_Base.PlayerData.stEquip_table _equip_info = Data_Base.PlayerData.GetInstance().m_dicEquipTable[_index];

        m_ItemTexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image2d/{0}", _equip_info.image_2d));
        
        m_ItemSpriteBG[1].gameObject.SetActive(true);

         m_ItemSpriteBG[1].spriteName = string.Format("card_{0}", _equip_info.type == 1 ? 13 :14);

         m_BackGround.spriteName = string.Format("card_bg_{0:D2}", _equip_info.grade);

         // Only the first team entry is used. Under the "kr" locale, team 22 maps to logo 36, 23
         // to 37, and every other id above 17 shares logo 38; remaining ids, and every id under
         // other locales, go through InGameLogo.
         if (Game_Setting.Get_Local().Equals("kr"))
         {
         
            if ( _equip_info.team[0] > 17 &&  _equip_info.team[0] != 22 &&  _equip_info.team[0] != 23)
            {
                    m_Team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(  "c_teamlogo/in_game_logo_s_38");
            }
            else if ( _equip_info.team[0] == 22)
            {
                m_Team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(  "c_teamlogo/in_game_logo_s_36");
            }
            else if ( _equip_info.team[0] == 23)
            {
                m_Team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( "c_teamlogo/in_game_logo_s_37");
            }
            else
            {
                    m_Team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.InGameLogo( _equip_info.team[0], true));
            }
         }
         else
         {
                m_Team.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.InGameLogo(_equip_info.team[0], true));
         }

        m_ItemName.text = _equip_info.name;

        // This layout never shows the level label.
        m_ItemLevel.gameObject.SetActive(false);

         for (int i = 0; i < m_Star.Length; ++i)
            m_Star[i].SetActive(false);
        for (int i = 0; i < _equip_info.grade; ++i)
        {
            m_Star[i].SetActive(true);
        }

    }

    /// <summary>
    /// _index is a zero-based grade: 2 gives background "card_bg_03" and 3 stars. Texture, team,
    /// name and level are hidden and the m_gradeUp overlay is shown.
    /// </summary>
    public void DrawGradeUpEquipCard_new(int _index)
    {
        m_gradeUp.SetActive(true);
        m_ItemTexture.gameObject.SetActive(false);

        m_ItemSpriteBG[1].gameObject.SetActive(true);
        m_ItemSpriteBG[1].spriteName = "card_15";
        m_BackGround.spriteName = string.Format("card_bg_{0:D2}", _index + 1);

        m_Team.gameObject.SetActive(false);
        m_ItemName.gameObject.SetActive(false);
        m_ItemLevel.gameObject.SetActive(false);

        for (int i = 0; i < m_Star.Length; ++i)
            m_Star[i].SetActive(false);
        // Lights _index+1 stars, matching the background number above.
        for (int i = 0; i < _index+1; ++i)
        {
            m_Star[i].SetActive(true);
        }

    }

    /// <summary>
    /// The frame number is 15 minus _batter, so 1 gives "card_14" and 2 gives "card_13". Background
    /// and star count use _grade directly; _type is not read.
    /// </summary>
    public void DrawChangeEquipCard_new(int _grade, int _batter, int _type)
    {
        m_gradeUp.SetActive(true);
        m_ItemTexture.gameObject.SetActive(false);

        m_ItemSpriteBG[1].gameObject.SetActive(true);

        m_ItemSpriteBG[1].spriteName = string.Format("card_{0}", 15 - _batter);

        m_BackGround.spriteName = string.Format("card_bg_{0:D2}", _grade);

        m_Team.gameObject.SetActive(false);
        m_ItemName.gameObject.SetActive(false);
        m_ItemLevel.gameObject.SetActive(false);

        for (int i = 0; i < m_Star.Length; ++i)
            m_Star[i].SetActive(false);
        for (int i = 0; i < _grade; ++i)
        {
            m_Star[i].SetActive(true);
        }
    }
}
