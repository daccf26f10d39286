/*
 * Sends the equip, unequip and sell requests for gear chosen in the enchant popup, and applies
 * each result to the local inventory lists, the main batter's or pitcher's equipment slots and
 * stat totals, the owned-player records and the on-screen cards. Each event method clears and
 * fills the shared m_SelectEquipData and then issues its web request. The matching Reflash method
 * reads that same m_SelectEquipData, so it must still hold the values the event wrote. The batter
 * or pitcher side follows m_Card_Utill.m_stEnchantData.nType, except for the stat update in
 * ReflashWearCancle, which follows the gear table's type.
 */
using UnityEngine;

using Data_Base;
using Network_Web;
using UIManager;

using EnumList;

public partial class CardEnchantPopup : MonoBehaviour {

    /// <summary>
    /// Fills all four fields of m_SelectEquipData from the entry at m_nWearSelect in the batter or
    /// pitcher have list, so m_nWearSelect must be a valid index into the list for the current
    /// side.
    /// </summary>
    public void WearEvent()
    {
        // Batter side when the enchant data's type equals CM_TYPE.BAT; any other type is handled
        // as pitcher, and the other methods here use the same test.
        bool bBatter = m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT ? true : false;

        m_SelectEquipData.Clear();

        // nSlotIndex holds the gear's table index, not a slot number; it is the same value stored
        // in equip_idx below and is used only to look up the gear's part.
        int nSlotIndex = bBatter ? m_UserInfo.m_stBatEquipHaveList_new[m_nWearSelect].nIndex : m_UserInfo.m_stPitEquipHaveList_new[m_nWearSelect].nIndex;

        // player_serial identifies the player receiving the gear: the serial of the current
        // m_MainBat or m_MainPit.
        m_SelectEquipData.player_serial = bBatter ? m_MainBat.serial_idx : m_MainPit.serial_idx ;
        m_SelectEquipData.equip_serial = bBatter ? m_UserInfo.m_stBatEquipHaveList_new[m_nWearSelect].nSerial : m_UserInfo.m_stPitEquipHaveList_new[m_nWearSelect].nSerial;
        m_SelectEquipData.equip_idx = bBatter ? m_UserInfo.m_stBatEquipHaveList_new[m_nWearSelect].nIndex : m_UserInfo.m_stPitEquipHaveList_new[m_nWearSelect].nIndex;
        m_SelectEquipData.equip_part = m_PlayerData.m_dicEquipTable[nSlotIndex].parts;

        Net_Mgr.GetInstance().Web_Request(eWEBCOMM.ITEM_ACCOUNTGEAREQUIP);
    }

    /// <summary>
    /// Reads the serial and table index of the gear sitting in slot m_nSortType_equip of the main
    /// player's equipment rather than from a have list, because worn gear is taken out of the have
    /// lists by ReflashWear; player_serial and equip_part stay 0 after Clear.
    /// </summary>
    public void WearCancleEvent()
    {
        bool bBatter = m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT ? true : false;

        m_SelectEquipData.Clear();

        if (bBatter)
        {
            m_SelectEquipData.equip_serial = m_MainBat.m_equipData_new.serial[m_nSortType_equip];
            m_SelectEquipData.equip_idx = m_MainBat.m_equipData_new.nIndex[m_nSortType_equip];
        }
        else
        {
            m_SelectEquipData.equip_serial = m_MainPit.m_equipData_new.serial[m_nSortType_equip];
            m_SelectEquipData.equip_idx = m_MainPit.m_equipData_new.nIndex[m_nSortType_equip];
        }

        Net_Mgr.GetInstance().Web_Request(eWEBCOMM.ITEM_ACCOUNTGEARUNEQUIP);
    }

    /// <summary>
    /// Only equip_serial is set, because ReflashSell matches entries by serial alone; the other
    /// three fields stay 0.
    /// </summary>
    public void SellEvent()
    {
        bool bBatter = m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT ? true : false;
        m_SelectEquipData.Clear();

        m_SelectEquipData.equip_serial = bBatter ? m_UserInfo.m_stBatEquipHaveList_new[m_nWearSelect].nSerial : m_UserInfo.m_stPitEquipHaveList_new[m_nWearSelect].nSerial;

        Net_Mgr.GetInstance().Web_Request(eWEBCOMM.ITEM_GEARGAMBLESELL);
    }

    /// <summary>
    /// Applies a completed equip: drops the gear from the total and side have lists, writes it into
    /// slot m_nSortType_equip of the main player, adds its stat bonuses, mirrors the slot into the
    /// owned-player records, then redraws.
    /// </summary>
    public void ReflashWear() {
        int         i = 0;
        int         nEquipIndex = 0;
        // nEquipSerial and nSerialIndex stay 0 when no entry in the side list matches the selected
        // serial, and in that case the slot and stats are left unchanged.
        long nEquipSerial = 0;
        long nSerialIndex = 0;

        bool bBatter = m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT ? true : false;
        
        // Only the first entry with the matching serial is removed; the break also keeps the index
        // loop from skipping the element that RemoveAt shifts into position i.
        for( i = 0; i < m_UserInfo.m_stTotalEquipHaveList_new.Count; i++ ) {
            if( m_SelectEquipData.equip_serial == m_UserInfo.m_stTotalEquipHaveList_new[i].nSerial) {
                m_UserInfo.m_stTotalEquipHaveList_new.RemoveAt(i);
                break;
            }
        }

        if( bBatter )
        {
            for( i = 0; i < m_UserInfo.m_stBatEquipHaveList_new.Count; i++ ) {
                if( m_SelectEquipData.equip_serial == m_UserInfo.m_stBatEquipHaveList_new[i].nSerial) {

                    nEquipIndex = m_UserInfo.m_stBatEquipHaveList_new[i].nIndex;
                    nEquipSerial = m_UserInfo.m_stBatEquipHaveList_new[i].nSerial;
                    nSerialIndex = m_MainBat.serial_idx;

                    // nParts records the slot number itself, so an occupied slot has nParts equal
                    // to its own index.
                    m_MainBat.m_equipData_new.nParts[m_nSortType_equip] = m_nSortType_equip;
                    m_MainBat.m_equipData_new.nIndex[m_nSortType_equip] = nEquipIndex;
                    m_MainBat.m_equipData_new.serial[m_nSortType_equip] = nEquipSerial;

                    // CheckTeam decides whether the debuf penalty applies: when it returns false,
                    // each matching stat gets ability_value minus debuf, so a value of 10 with a
                    // debuf of 3 adds 7; when it returns true, the full 10 is added.
                    bool bTeamCheck = CheckTeam( nEquipIndex );

                    // Each of the three ability entries adds to at most one stat; types other than
                    // the five batter stats are ignored, and two entries of the same type both add
                    // to that stat.
                    for( int j = 0; j < 3; j++ ) {
                        switch( m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_type[j] ) {
                            case (int)eYE.POW: m_MainBat.m_equipData_new.pow += m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ nEquipIndex ].debuf ); break;
                            case (int)eYE.CON: m_MainBat.m_equipData_new.con += m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ nEquipIndex ].debuf ); break;
                            case (int)eYE.SPD: m_MainBat.m_equipData_new.spd += m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ nEquipIndex ].debuf ); break;
                            case (int)eYE.THR: m_MainBat.m_equipData_new.thro += m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ nEquipIndex ].debuf ); break;
                            case (int)eYE.DEF: m_MainBat.m_equipData_new.def += m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ nEquipIndex ].debuf ); break;
                        }
                    }

                    // Removal comes after all reads of entry i, since RemoveAt shifts later
                    // entries into that position.
                    m_UserInfo.m_stBatEquipHaveList_new.RemoveAt(i);
                    break;
                }
            }

            // 장비 착용 강화 로그
            FenreToLogo.GetInstance().SendLogData_0106_0100( m_MainBat.Index, m_SelectEquipData.equip_idx  );
        }
        else
        {
            for( i = 0; i < m_UserInfo.m_stPitEquipHaveList_new.Count; i++ ) {
                if( m_SelectEquipData.equip_serial == m_UserInfo.m_stPitEquipHaveList_new[i].nSerial) {

                    nEquipIndex = m_UserInfo.m_stPitEquipHaveList_new[i].nIndex;
                    nEquipSerial =  m_UserInfo.m_stPitEquipHaveList_new[i].nSerial;
                    nSerialIndex = m_MainPit.serial_idx;

                    m_MainPit.m_equipData_new.nParts[m_nSortType_equip] = m_nSortType_equip;
                    m_MainPit.m_equipData_new.nIndex[m_nSortType_equip] = nEquipIndex;
                    m_MainPit.m_equipData_new.serial[m_nSortType_equip] = nEquipSerial;

                    bool bTeamCheck = CheckTeam( nEquipIndex );

                    // Pitcher gear adds only to cont, fast and changeup, using the same
                    // value-minus-debuf rule as the batter branch.
                    for( int j = 0; j < 3; j++ ) {
                        switch( m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_type[j] ) {
                            case (int)eYE.CNT: m_MainPit.m_equipData_new.cont += m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ nEquipIndex ].debuf ); break;
                            case (int)eYE.FST: m_MainPit.m_equipData_new.fast += m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ nEquipIndex ].debuf ); break;
                            case (int)eYE.BRK: m_MainPit.m_equipData_new.changeup += m_PlayerData.m_dicEquipTable[ nEquipIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ nEquipIndex ].debuf ); break;
                        }
                    }

                    m_UserInfo.m_stPitEquipHaveList_new.RemoveAt(i);
                    break;
                }
            }

            // 장비 착용 강화 로그
            FenreToLogo.GetInstance().SendLogData_0106_0100( m_MainPit.Index, m_SelectEquipData.equip_idx  );
        }

        // Every owned-player record whose serial_idx matches the main player gets the serial and
        // index in slot m_nSortType_equip; the loop does not stop at the first hit.
        for( i = 0; i < m_PlayerData.m_stHavePlayer.count; i++ ) {
            if( m_PlayerData.m_stHavePlayer.m_HPInfo[i].serial_idx == nSerialIndex) {
                m_PlayerData.m_stHavePlayer.m_HPInfo[i].equip_serial[m_nSortType_equip] = nEquipSerial;
                m_PlayerData.m_stHavePlayer.m_HPInfo[i].equip_Index[m_nSortType_equip] = nEquipIndex;
            }
        }

        InitHaveItem();
        SetModel();
        SetPlayerEquipList();
        SetPlayerState();
        SetFilter(m_nSortType_equip);

        GameObject pTeamCard = null;

        if( bBatter )
        {
            // When GetMyTeamObject returns a card object for this player, that card is redrawn in
            // place; otherwise, only while the view is eMANU.TEAM, the team's batter list is
            // rebuilt instead.
            pTeamCard = m_DrawPlayerCard.GetMyTeamObject( m_MainBat.serial_idx );

            if( pTeamCard == null )
            {
                if (m_ViewManager.m_eViewMode == UIManager.eMANU.TEAM)
                {
                    TeamManagerment.GetInstance().InitHaveBatter();
                }
            }
            else
            {
                m_DrawPlayerCard.DrawBatterCard( m_MainBat, pTeamCard.transform.parent, pTeamCard, 0, true, false, -1, false, true);
            }

            // The popup's own main card is redrawn whether or not a team card was found.
            m_DrawPlayerCard.DrawBatterCard( m_MainBat, m_MainPlayerCard.transform.parent, m_MainPlayerCard, 0, true, false, -1, false, true);
        }
        else
        {
            pTeamCard = m_DrawPlayerCard.GetMyTeamObject( m_MainPit.serial_idx );

            if( pTeamCard == null )
            {
                if (m_ViewManager.m_eViewMode == UIManager.eMANU.TEAM)
                {
                    TeamManagerment.GetInstance().InitHavePitcher();
                }
            }
            else
            {
                m_DrawPlayerCard.DrawPitcherCard( m_MainPit, pTeamCard.transform.parent, pTeamCard, 0, true, false, -1, false, true);
            }

            m_DrawPlayerCard.DrawPitcherCard( m_MainPit, m_MainPlayerCard.transform.parent, m_MainPlayerCard, 0, true, false, -1, false, true);
        }
    }

    /// <summary>
    /// Reverses ReflashWear for an unequip: builds a have-list entry from m_SelectEquipData and the
    /// gear table, clears the slot, subtracts the stat bonuses, and puts the entry back into the
    /// side list and the total list.
    /// </summary>
    public void ReflashWearCancle()
    {
        bool bBatter = m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT ? true : false;

        UserInfo.ST_EQUIP_HAVE_LIST stWear = new UserInfo.ST_EQUIP_HAVE_LIST();
        stWear.Clear();
        stWear.nIndex = m_SelectEquipData.equip_idx;
        stWear.nSerial = m_SelectEquipData.equip_serial;
        // The level is set to 0 rather than carried over, because m_SelectEquipData holds no
        // level.
        stWear.nLevel = 0;
        stWear.nGearType = m_PlayerData.m_dicEquipTable[ stWear.nIndex ].type;
        stWear.nGearPart = m_PlayerData.m_dicEquipTable[ stWear.nIndex ].parts;
        stWear.nGearGrade = m_PlayerData.m_dicEquipTable[ stWear.nIndex ].grade;
        // Only the first team listed for the gear in the table is kept on the entry.
        stWear.nGearTeam = m_PlayerData.m_dicEquipTable[ stWear.nIndex ].team[0];

        int     i = 0;
        long    nSerialIndex = 0;

        // The side for the slot and stat update is chosen by the table's gear type here, with 0
        // taken as batter, not by the enchant data type that picks which card is redrawn below.
        if( stWear.nGearType == 0 ) // 타자
        {
            nSerialIndex = m_MainBat.serial_idx;

            // 수치 재계산
            m_MainBat.m_equipData_new.nIndex[stWear.nGearPart] = 0;
            m_MainBat.m_equipData_new.serial[stWear.nGearPart] = 0;
            m_MainBat.m_equipData_new.nParts[stWear.nGearPart] = 0;

            // The subtraction matches the earlier add only if CheckTeam gives the same answer now
            // as when the gear was worn: with a value of 10 and a debuf of 3, it removes 7 when
            // CheckTeam is false and 10 when it is true.
            bool bTeamCheck = CheckTeam( stWear.nIndex );
            for( int j = 0; j < 3; j++ ) {
                switch( m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_type[j] ) {
                    case (int)eYE.POW: m_MainBat.m_equipData_new.pow -= m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ stWear.nIndex ].debuf ); break;
                    case (int)eYE.CON: m_MainBat.m_equipData_new.con -= m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ stWear.nIndex ].debuf ); break;
                    case (int)eYE.SPD: m_MainBat.m_equipData_new.spd -= m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ stWear.nIndex ].debuf ); break;
                    case (int)eYE.THR: m_MainBat.m_equipData_new.thro -= m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ stWear.nIndex ].debuf ); break;
                    case (int)eYE.DEF: m_MainBat.m_equipData_new.def -= m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ stWear.nIndex ].debuf ); break;
                }
            }

            // The entry is appended at the end of the list, so it does not return to its former
            // position.
            m_UserInfo.m_stBatEquipHaveList_new.Add( stWear );
        }
        else  // 투수
        {
            nSerialIndex = m_MainPit.serial_idx;

            // 수치 재계산
            m_MainPit.m_equipData_new.nIndex[stWear.nGearPart] = 0;
            m_MainPit.m_equipData_new.serial[stWear.nGearPart] = 0;
            m_MainPit.m_equipData_new.nParts[stWear.nGearPart] = 0;

            bool bTeamCheck = CheckTeam( stWear.nIndex );
            for( int j = 0; j < 3; j++ ) {
                switch( m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_type[j] ) {
                    case (int)eYE.CNT: m_MainPit.m_equipData_new.cont -= m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ stWear.nIndex ].debuf ); break;
                    case (int)eYE.FST: m_MainPit.m_equipData_new.fast -= m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ stWear.nIndex ].debuf ); break;
                    case (int)eYE.BRK: m_MainPit.m_equipData_new.changeup -= m_PlayerData.m_dicEquipTable[ stWear.nIndex ].ability_value[j] - ( bTeamCheck ? 0 : m_PlayerData.m_dicEquipTable[ stWear.nIndex ].debuf ); break;
                }
            }

            m_UserInfo.m_stPitEquipHaveList_new.Add( stWear );
        }

        m_UserInfo.m_stTotalEquipHaveList_new.Add( stWear );

        // The owned-player slot is chosen by m_nSortType_equip, unlike the main player's slot
        // above, which follows the gear's part from the table.
        for( i = 0; i < m_PlayerData.m_stHavePlayer.count; i++ ) {
            if( m_PlayerData.m_stHavePlayer.m_HPInfo[i].serial_idx == nSerialIndex) {
                m_PlayerData.m_stHavePlayer.m_HPInfo[i].equip_serial[ m_nSortType_equip ] = 0;
                m_PlayerData.m_stHavePlayer.m_HPInfo[i].equip_Index[ m_nSortType_equip ] = 0;
            }
        }

        InitHaveItem();
        SetModel();
        SetPlayerEquipList();
        SetPlayerState();
        SetFilter(m_nSortType_equip);

        GameObject pTeamCard = null;

        if( bBatter )
        {
            pTeamCard = m_DrawPlayerCard.GetMyTeamObject( m_MainBat.serial_idx );

            if(pTeamCard == null )
            {
                // Unlike ReflashWear, the team list rebuild here depends on m_nTeamPage being 5
                // rather than on the view mode.
                if (m_Card_Utill.m_nTeamPage == 5)
                {
                    TeamManagerment.GetInstance().InitHaveBatter();
                }
            }
            else
            {
                m_DrawPlayerCard.DrawBatterCard( m_MainBat, pTeamCard.transform.parent, pTeamCard, 0, true, false, -1, false, true);
            }

            m_DrawPlayerCard.DrawBatterCard( m_MainBat, m_MainPlayerCard.transform.parent, m_MainPlayerCard, 0, true, false, -1, false, true);
        }
        else
        {
            pTeamCard = m_DrawPlayerCard.GetMyTeamObject( m_MainPit.serial_idx );

            if( pTeamCard == null )
            {
                if (m_Card_Utill.m_nTeamPage == 5)
                {
                    TeamManagerment.GetInstance().InitHavePitcher();
                }
            }
            else
            {
                m_DrawPlayerCard.DrawPitcherCard( m_MainPit, pTeamCard.transform.parent, pTeamCard, 0, true, false, -1, false, true);
            }

            m_DrawPlayerCard.DrawPitcherCard( m_MainPit, m_MainPlayerCard.transform.parent, m_MainPlayerCard, 0, true, false, -1, false, true);
        }
    }

    /// <summary>
    /// Removes the first entry matching the sold serial from each of the total, batter and pitcher
    /// lists; since every list is searched, no side test is needed.
    /// </summary>
    public void ReflashSell() {
        int i = 0;

        for ( i = 0; i < m_UserInfo.m_stTotalEquipHaveList_new.Count; i++ )
        {
            if ( m_SelectEquipData.equip_serial == m_UserInfo.m_stTotalEquipHaveList_new[i].nSerial )
            {
                m_UserInfo.m_stTotalEquipHaveList_new.RemoveAt(i);
                break;
            }
        }

        for( i = 0; i < m_UserInfo.m_stBatEquipHaveList_new.Count; i++ ) {
            if( m_SelectEquipData.equip_serial == m_UserInfo.m_stBatEquipHaveList_new[i].nSerial) {

                m_UserInfo.m_stBatEquipHaveList_new.RemoveAt(i);
                break;
            }
        }

        for( i = 0; i < m_UserInfo.m_stPitEquipHaveList_new.Count; i++ ) {
            if( m_SelectEquipData.equip_serial == m_UserInfo.m_stPitEquipHaveList_new[i].nSerial) {

                m_UserInfo.m_stPitEquipHaveList_new.RemoveAt(i);
                break;
            }
        }

        // Only the item list and the filter are refreshed: no slot, stat or player card changes.
        InitHaveItem();
        SetFilter(m_nSortType_equip);
    }

    /// <summary>
    /// Holds the selection that an event method fills before its request and the matching Reflash
    /// method reads afterwards; serials are long, while the table index and part are int.
    /// </summary>
    public struct stEquipWearData
    {
        public long player_serial;
        public long equip_serial;
        public int equip_idx;
        public int equip_part;

        /// <summary>
        /// Zeroes all four fields so that a request setting only some of them leaves the rest at 0
        /// instead of a previous selection's values.
        /// </summary>
        public void Clear()
        {
            player_serial =     0;
            equip_serial =      0;
            equip_idx =         0;
            equip_part =        0;
        }
    }

    private enum ePOTEN_LIMIT 
    {
        ONE = 19,
        TWO = 24,
        THREE = 25,
        MAX = 26,
    }


}
