/*
 * Handles staff and cheer card selection on the team management screen, along with small helpers
 * for stat text, bar widths and labels. A selection arrives as an index that is either a lineup
 * slot or an owned card (100 and up). It is recorded in the two-entry m_SelectData pair and the
 * shared enchant data, and the matching card covers are updated. Tapping the same card a second
 * time is a double selection, which calls setLineupToServer2 to swap or place the card. The
 * helpers format signed bonuses as colored text, resize bar sprites by a delta, and write label
 * text.
 */
using UnityEngine;

public partial class TeamManagerment : MonoBehaviour
{

    /// <summary>
    /// Returns false when the lineup slot is empty, when a 910000+ cheer is double-tapped, or when
    /// a setLineupToServer2 call returns true; otherwise returns true. Example: _index 103 reads
    /// entry 3 of the owned list, while _index 3 reads lineup staff slot 3.
    /// </summary>
    bool SetPlayerSelect_staff(int _index)
    {
        int i = 0;
        bool ret = true;

        // Indices from 100 up address owned cards in m_HaveScrollData[2]; lower indices address
        // the lineup.
        bool bStaff = 100 <= _index ? true : false;
        GameObject pCard = null;
        UISprite select = null;

        Data_Base.StaffInfo pStaff = null;
        Data_Base.CheerInfo pCheer = null;

        // The enchant data is reset on every call, so it never keeps a slot from an earlier
        // selection.
        Util.Card_Utill.GetInstance().m_stEnchantData.Clear();
        if (bStaff)
        {
            // bCheckStaff decides which parallel list the owned entry is read from, so exactly one
            // of pStaff or pCheer is set here.
            if (m_HaveScrollData[2].bCheckStaff[_index - 100])
                pStaff = m_HaveScrollData[2].pCoaList[_index - 100 ];
            else
                pCheer = m_HaveScrollData[2].pCheList[_index - 100];

            Util.Card_Utill.GetInstance().m_stEnchantData.bHave = true;
            Util.Card_Utill.GetInstance().m_stEnchantData.nSlot_idx = _index - 100;
        }
        else
        {
            Util.Card_Utill.GetInstance().m_stEnchantData.bHave = false;
            Util.Card_Utill.GetInstance().m_stEnchantData.nSlot_idx = _index;

            // Lineup slots 0 to 5 are staff; any index from 6 to 99 maps to the single cheer slot,
            // m_tblCI[0].
            if (_index < 6)
            {
                pStaff = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_index];
                // An empty lineup slot (Index 0 or less) selects nothing and leaves the earlier
                // selection in place.
                if (pStaff.Index <= 0)
                    return false;

                select_Pos = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_index].position;
                select_grade = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_index].grade;
                setSortStartingPos(2);
            }
            else
            {
                pCheer = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
                if (pCheer.Index <= 0)
                    return false;

                select_Pos = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].position;
                select_grade = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].grade;
                setSortStartingPos(2);
            }
            
        }

        // A null pCheer means a staff card was chosen, since every branch above sets one of the
        // two.
        if (pCheer == null)
        {
            Util.Card_Utill.GetInstance().m_stEnchantData.staff = pStaff;
            m_bCoach = true;

            // Switching from a cheer selection to a staff one drops the cheer selection, so the
            // pair never mixes both kinds.
            if (0 < m_SelectData[0].pChe.serial_idx)
                m_SelectData[0].Clear();

            clearSelectCard(m_nSelectTab);

            m_SelectData[0].nType = m_nSelectTab;
            m_SelectData[0].nSlot = _index;
            m_SelectData[0].bHave = bStaff;
            // The serial is compared before pCoa is overwritten below, so this test spots a second
            // tap on the same card.
            if (m_SelectData[0].pCoa.serial_idx == pStaff.serial_idx)
            {
                m_SelectData[0].bDouble = true;

                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
            }
            else
            {
                m_SelectData[0].bDouble = false;
                // A first tap drops any partner entry left over from an earlier selection.
                m_SelectData[1].Clear();

                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
            }

            m_SelectData[0].pCoa = pStaff;

            if (bStaff)
            {
                // For an owned card, the first lineup slot with the same position becomes the
                // partner in m_SelectData[1], and its card is highlighted.
                for (i = 0; i < 6; i++)
                {
                    if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].position == pStaff.position)
                    {
                        m_SelectData[1].nType = m_nSelectTab;
                        m_SelectData[1].nSlot = i;
                        m_SelectData[1].bHave = false;
                        m_SelectData[1].bDouble = true;
                        m_SelectData[1].pCoa = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i];

                        pCard = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].serial_idx);
                        select = ObjectTools.findChild<UISprite>(pCard, "select", true);

                        setVisibleCover(select, 1f, true, true);
                        break;
                    }
                }
                // The owned card's own sprite replaces select only after the loop, so the cover
                // call below targets the tapped card.
                select = m_HaveScrollData[2].pSelectList[_index - 100];
            }
            else
            {
                m_SelectData[1].Clear();

                pCard = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[0].pCoa.serial_idx);
                select = ObjectTools.findChild<UISprite>(pCard, "select", true);
            }


            // The cover is shown in one state on a double tap and the other on a single tap.
            setVisibleCover(select, 1f, m_SelectData[0].bDouble, !m_SelectData[0].bDouble);

            if (m_SelectData[0].bDouble)
            {
                if (m_SelectData[0].bHave)
                {
                    // The swap uses the matched lineup slot when the loop found one; otherwise it
                    // uses the card's position minus 13 as the lineup slot.
                    if (m_SelectData[1].nType != -1)
                    {
                        if (setLineupToServer2(m_nSelectTab, m_SelectData[1].nSlot, m_SelectData[0].nSlot))
                            return false;
                    }
                    else
                    {
                        if (setLineupToServer2(m_nSelectTab, m_SelectData[0].pCoa.position - 13, m_SelectData[0].nSlot))
                            return false;
                    }
                    
                }
                else
                {
                    // A double tap on a lineup card passes -1 as the owned slot.
                    if (setLineupToServer2(m_nSelectTab, m_SelectData[0].nSlot, -1))
                        return false;
                }
            }

        }
        else
        {
            m_bCoach = false;

            if (0 < m_SelectData[0].pCoa.serial_idx)
                m_SelectData[0].Clear();

            clearSelectCard(m_nSelectTab);

            // Cheer selections use m_nSelectTab + 1 as their type, so they can be told apart from
            // staff selections on the same tab.
            m_SelectData[0].nType = m_nSelectTab + 1;
            m_SelectData[0].nSlot = _index;
            m_SelectData[0].bHave = bStaff;

            if (m_SelectData[0].pChe.serial_idx == pCheer.serial_idx)
            {
                m_SelectData[0].bDouble = true;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
            }
            else
            {
                m_SelectData[0].bDouble = false;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
            }

			// Double-tapping a cheer with Index 910000 or above cancels the selection instead of
			// changing the lineup.
			if(pCheer.Index >= 910000 && m_SelectData[0].bDouble)
			{
				m_SelectData[0].Clear();
				return false;
			}
			
			
            m_SelectData[0].pChe = pCheer;

            if (bStaff)
            {
                m_SelectData[1].Clear();

                // Only cheers below 910000 get a partner entry, and only when the lineup cheer
                // slot holds a card.
                if ( (pCheer.Index < 910000) && 0 < Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].serial_idx)
                {
                    m_SelectData[1].nType = m_nSelectTab + 1;
                    m_SelectData[1].nSlot = 0;
                    m_SelectData[1].bHave = false;
                    m_SelectData[1].bDouble = true;
                    m_SelectData[1].pChe = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];

                    pCard = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].serial_idx);
                    select = ObjectTools.findChild<UISprite>(pCard, "select", true);

                    setVisibleCover(select, 1f, true, true);
                }
                select = m_HaveScrollData[2].pSelectList[_index - 100];
            }
            else
            {
                m_SelectData[1].Clear();

                pCard = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[0].pChe.serial_idx);
                select = ObjectTools.findChild<UISprite>(pCard, "select", true);
            }

            setVisibleCover(select, 1f, m_SelectData[0].bDouble, !m_SelectData[0].bDouble);

            if (m_SelectData[0].bDouble)
            {

				if (m_SelectData[0].bHave)
                {
                    if (m_SelectData[1].nType != -1)
                    {
                        // In the cheer path, the result of setLineupToServer2 is returned
                        // inverted, the same outcome as the staff path's early return.
                        ret = setLineupToServer2(m_nSelectTab, m_SelectData[1].nSlot, m_SelectData[0].nSlot);
						return !ret;
                    }
                    else
                    {
                       // With no partner entry, lineup cheer slot 0 is used as the target.
                       ret = setLineupToServer2(m_nSelectTab, 0, m_SelectData[0].nSlot);
					   return !ret;
                    }
                }
                else
                {
                    ret = setLineupToServer2(m_nSelectTab, m_SelectData[0].nSlot, -1);
					return !ret;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Formats a signed bonus as colored markup: -5 gives red "(-5)", 7 gives green "(+7)", and 0
    /// gives an empty string.
    /// </summary>
    string getAddString(int nValue)
    {

        string strAdd;
        if (nValue < 0)
            strAdd = "[FF0000](" + nValue.ToString() + ")";
        else if (0 < nValue)
            strAdd = "[00FF00](+" + nValue.ToString() + ")";
        else
            strAdd = "";

        return strAdd;
    }

    /// <summary>
    /// Each row of strName holds three sprites: a base bar, a gain bar and a loss bar. A value of 0
    /// leaves every width unchanged.
    /// </summary>
    void setProgressAdd(UISprite[,] strName, int index, int nValue, int max = 0)
    {
        UISprite id1 = strName[index, 0];
        UISprite id2 = strName[index, 1];
        UISprite id3 = strName[index, 2];

        if (nValue > 0)
        {
            // Example: base width 100 and nValue 20 set the gain bar to 120, and the base bar
            // stays at 100.
            id2.width = id1.width + nValue;
        }
        else if (nValue < 0)
        {
            // The loss bar takes the base's old width before the base shrinks: 100 and -30 give a
            // loss bar of 100 and a base of 70.
            id3.width = id1.width;
            id1.width = id3.width + nValue;
        }

        // Only the loss bar is clamped, and only when max is positive; with the default of 0 no
        // clamp happens.
        if (0 < max && max <= id3.width)
        {
            id3.width = max;
        }
    }

    void SetLabelText(string prefebName, string text)
    {
        // Finds the named child under m_pInforPrefab and sets the text of its UILabel component.
        Util.Utility.GetInstance().GetChiledObject(prefebName, m_pInforPrefab).GetComponent<UILabel>().text = text;
    }

    string GetResourceText(string text, int resIndex)
    {
        // Looks up the localized string for this key and resource index through m_BpText.
        return m_BpText.GetStringIndexWithKey(text, resIndex);
    }

}
