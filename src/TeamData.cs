/*
 * Builds and sorts the card lists a team screen shows, from the player's owned cards and league
 * lineup, and keeps them in one lazily created shared instance. Each build method reads the global
 * PlayerData store and copies each eligible owned card into a flat stTeamHaveList row. It fills
 * grade, team, position and other fields from the batter, pitcher, staff or cheer table, then
 * remaps grades 11 and 4 to 15 and 13 before sorting. setHaveList fills m_HaveList, setHaveList2
 * mixes lineup slots with owned cards into m_HaveList2, and setHaveList3 splits cards around the
 * current enchant target into m_HaveList3 to m_HaveList5. The static comparers supply orders for
 * List.Sort; CopyBufferList and GetHavePlayerSlotIndex read m_HaveList, so setHaveList must have
 * run before either.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TeamData
{
    /// <summary>
    /// Holds one card picked on screen: its scene object, whichever of the four info records
    /// applies, and its serial, slot, type and item serials. Clear sets the numeric ids to -1. A
    /// default-constructed struct instead has zeros and a null leadership_enable, so Clear is what
    /// gives the array its three entries.
    /// </summary>
    public struct stInfo_Data
    {
        public GameObject card;
        public Data_Base.BatterInfo batter;
        public Data_Base.PitcherInfo pitcher;
        public Data_Base.CheerInfo cheer;
        public Data_Base.StaffInfo staff;
        public Int64 serial_idx;
        public int slot_idx;
        public int type;
        public int grade;
        public int potential_select;
        public bool[] leadership_enable;
        public Int64 item_serial_idx1;
        public Int64 item_serial_idx2;
        public bool bHave;

        public void Clear()
        {
            card = null;
            batter = null;
            pitcher = null;
            staff = null;
            cheer = null;
            // A fresh array on each call, so a copy of the struct taken before Clear keeps its own
            // old array rather than seeing this reset.
            leadership_enable = new bool[3] { false, false, false };
            bHave = false;
            serial_idx = -1;
            slot_idx = -1;
            type = -1;
            potential_select = -1;
            item_serial_idx1 = -1;
            item_serial_idx2 = -1;
        }
    }

    /// <summary>
    /// One row of a card list. nType is the bucket index 0 to 2 into the array lists, and cheer
    /// cards are stored as 2. nGrade holds the remapped grade. Because this is a struct, a row read
    /// from a List is a copy, and edits must be written back to change the list.
    /// </summary>
    [Serializable]
    public struct stTeamHaveList
    {
        public int nType;
        public Int64 serial_idx;
        public int nIndex;
        public int nSlotIndex;
        public int nLevel;
        public int nMaxLevel;
        public int nGrade;
        public int nextGrade;
        public int maxGrade;
        public int nTeam;
        public int nPosition;
        public int nYear;
        public int nRating;
        public int nWeather;
        public int nSID;
        public Int64 nExp;
        public float addPersent;
        /// <summary>
        /// The owned-card record this row came from. Lineup rows built in setHaveList2 get a
        /// default value that has been cleared with Clear instead.
        /// </summary>
        public Data_Base.HavePlayerInfo pHave;
    }

    /// <summary>
    /// Backing field for GetInstance; null until the first call.
    /// </summary>
    private static TeamData pInstance = null;

    /// <summary>
    /// Snapshot of m_HaveList made by CopyBufferList, with the three buckets in the same order.
    /// </summary>
    public List<stTeamHaveList>[] m_BuffHaveList;
    /// <summary>
    /// Three buckets indexed by row nType: 0 batters, 1 pitchers, 2 staff and cheer cards; rebuilt
    /// by setHaveList.
    /// </summary>
    public List<stTeamHaveList>[] m_HaveList;
    /// <summary>
    /// Same three-bucket layout, rebuilt by setHaveList2 and set to null by DestroyList2.
    /// </summary>
    public List<stTeamHaveList>[] m_HaveList2;
    /// <summary>
    /// Flat lists from setHaveList3: list 3 holds each candidate below index 920000, while lists 4
    /// and 5 hold same-grade picks split by index range and level.
    /// </summary>
    public List<stTeamHaveList> m_HaveList3;
    public List<stTeamHaveList> m_HaveList4;
    public List<stTeamHaveList> m_HaveList5;

    public stInfo_Data m_InfoData;

    public static int SLOT_WIDTH = 85;

    /// <summary>
    /// Creates the instance on the first call; every later caller shares the same lists.
    /// </summary>
    public static TeamData GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = new TeamData();
        }
        return pInstance;
    }
    /// <summary>
    /// Each Init entry point rebuilds one list family; _mix passes through to setHaveList, which
    /// then also drops locked cards.
    /// </summary>
    public void Init(bool _mix = false)
    {
        setHaveList(_mix);        
    }

    public void Init2()
    {
        setHaveList2();
    }
    public void Init3()
    {
        setHaveList3();
    }

    /// <summary>
    /// Rebuilds m_HaveList from the owned cards in PlayerData. Entries whose mixIndex is not -1 are
    /// skipped, and with _mix locked cards are skipped too. Cards with nIndex 910000 or above are
    /// added only while the view mode is TEAM. Each bucket is sorted at the end, so positions
    /// returned by GetHavePlayerSlotIndex refer to the sorted order.
    /// </summary>
    public void setHaveList(bool _mix = false)
    {
        if (m_HaveList != null)
        {
            // Nulls the old array's slots before a new array replaces it, so code still holding
            // the old array sees null buckets.
            Array.Clear(m_HaveList, 0, m_HaveList.Length);
        }
        m_HaveList = new List<stTeamHaveList>[3];

        m_HaveList[0] = new List<stTeamHaveList>();
        m_HaveList[1] = new List<stTeamHaveList>();
        m_HaveList[2] = new List<stTeamHaveList>();

        if (_mix)
        {
            // Same build as the branch without _mix below, plus the bLockCard check.
            for (int i = 0; i < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; i++)
            {
                if ((Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].mixIndex == -1) && !Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].bLockCard)
                {
                    // A new row for each card; fields not set below keep their default of 0.
                    stTeamHaveList st = new stTeamHaveList();

                    // Fields copied from the owned record. nMaxLevel is always overwritten below
                    // by GetMaxLevel, and nExp is overwritten for batters and pitchers.
                    st.nType = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].type;
                    st.nIndex = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].idx;
                    st.serial_idx = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx;
                    st.pHave = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i];
                    st.nExp = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].exp;
                    st.addPersent = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].addPersent;
                    st.nMaxLevel = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].maxLevel;
                    st.maxGrade = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].MaxGrade;
                    st.nextGrade = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].nextGrade;
                    st.nLevel = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].level;

                    // The type selects which table is looked up by nIndex; any value other than 0,
                    // 1 or 2 is read as a cheer card.
                    if (st.nType == 0) // batter
                    {
                        Data_Base.BatterInfo batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(st.nIndex);
                        st.nGrade = batter.grade;
                        st.nTeam = batter.team;
                        st.nPosition = batter.position1;
                        st.nYear = batter.year;
                        st.nRating = batter.rating;
                        st.nWeather = batter.weather;
                        // Replaces the owned record's exp with the table's exp.
                        st.nExp = batter.exp;

                        st.nSID = batter.sidx;
                    }
                    else if (st.nType == 1) // pitcher
                    {
                        Data_Base.PitcherInfo pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(st.nIndex);
                        st.nGrade = pitcher.grade;
                        st.nTeam = pitcher.team;
                        st.nPosition = pitcher.position1;
                        st.nYear = pitcher.year;
                        st.nRating = pitcher.rating;
                        st.nWeather = pitcher.weather;
                        st.nExp = pitcher.exp;

                        st.nSID = pitcher.sidx;
                    }
                    else if (st.nType == 2) // staff
                    {
                        Data_Base.StaffInfo staff = Data_Base.PlayerData.GetInstance().GetStaffByIndex(st.nIndex);
                        st.nGrade = staff.grade;
                        st.nTeam = staff.team;
                        st.nPosition = staff.position;
                        st.nYear = staff.year;
                        // Staff have no rating or weather here; zero makes staff rows tie on those
                        // sort keys.
                        st.nRating = 0;
                        st.nWeather = 0;

                        st.nSID = staff.sidx;
                    }
                    else // cheer
                    {
                        // Cheer rows get nType forced to 2, so they land in the staff bucket and
                        // sort alongside staff.
                        Data_Base.CheerInfo cheer = Data_Base.PlayerData.GetInstance().GetCheerByIndex(st.nIndex);
                        st.nGrade = cheer.grade;
                        st.nTeam = cheer.team;
                        st.nPosition = cheer.position;
                        st.nYear = cheer.year;
                        st.nType = 2;
                        st.nRating = 0;
                        st.nWeather = 0;

                        st.nSID = cheer.sidx;
                    }

                    // Must run before the remap below, because GetMaxLevel keys on the table grade
                    // and the remapped values 15 and 13 would fall through to 0. Example: table
                    // grade 4 gives a max level of 20, then nGrade becomes 13.
                    st.nMaxLevel = GetMaxLevel(st.nGrade);

                    // Lifts grade 11 to 15 and grade 4 to 13. In the descending grade sorts, rows
                    // of table grade 11 then rank first, then 4, then 12, 3, 2 and 1.
                    if (st.nGrade == 11)
                    {
                        st.nGrade = 15;
                    }
                    else if (st.nGrade == 4)
                    {
                        st.nGrade = 13;
                    }

                    // Cards at or above 910000 are listed only in the TEAM view mode; cards below
                    // that are always added.
                    if (st.nIndex >= 910000)
                    {
                        if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.TEAM)
                        {
                            m_HaveList[st.nType].Add(st);
                        }
                    }
                    else
                    {
                        m_HaveList[st.nType].Add(st);
                    }
                }
            }
        }
        else
        {
            // Without _mix, locked cards stay in the list; everything else matches the branch
            // above.
            for (int i = 0; i < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; i++)
            {
                if (Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].mixIndex == -1)
                {
                    stTeamHaveList st = new stTeamHaveList();

                    st.nType = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].type;
                    st.nIndex = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].idx;
                    st.serial_idx = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx;
                    st.pHave = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i];
                    st.nExp = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].exp;
                    st.addPersent = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].addPersent;
                    st.nMaxLevel = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].maxLevel;
                    st.maxGrade = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].MaxGrade;
                    st.nextGrade = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].nextGrade;
                    st.nLevel = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].level;

                    if (st.nType == 0) // batter
                    {
                        Data_Base.BatterInfo batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(st.nIndex);
                        st.nGrade = batter.grade;
                        st.nTeam = batter.team;
                        st.nPosition = batter.position1;
                        st.nYear = batter.year;
                        st.nRating = batter.rating;
                        st.nWeather = batter.weather;
                        st.nExp = batter.exp;

                        st.nSID = batter.sidx;
                    }
                    else if (st.nType == 1) // pitcher
                    {
                        Data_Base.PitcherInfo pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(st.nIndex);
                        st.nGrade = pitcher.grade;
                        st.nTeam = pitcher.team;
                        st.nPosition = pitcher.position1;
                        st.nYear = pitcher.year;
                        st.nRating = pitcher.rating;
                        st.nWeather = pitcher.weather;
                        st.nExp = pitcher.exp;

                        st.nSID = pitcher.sidx;
                    }
                    else if (st.nType == 2) // staff
                    {
                        Data_Base.StaffInfo staff = Data_Base.PlayerData.GetInstance().GetStaffByIndex(st.nIndex);
                        st.nGrade = staff.grade;
                        st.nTeam = staff.team;
                        st.nPosition = staff.position;
                        st.nYear = staff.year;
                        st.nRating = 0;
                        st.nWeather = 0;

                        st.nSID = staff.sidx;
                    }
                    else // cheer
                    {
                        Data_Base.CheerInfo cheer = Data_Base.PlayerData.GetInstance().GetCheerByIndex(st.nIndex);
                        st.nGrade = cheer.grade;
                        st.nTeam = cheer.team;
                        st.nPosition = cheer.position;
                        st.nYear = cheer.year;
                        st.nType = 2;
                        st.nRating = 0;
                        st.nWeather = 0;

                        st.nSID = cheer.sidx;
                    }


                    // Same order as in the _mix branch: max level from the table grade first, then
                    // the remap.
                    st.nMaxLevel = GetMaxLevel(st.nGrade);
                    if (st.nGrade == 11)
                    {
                        st.nGrade = 15;
                    }
                    else if (st.nGrade == 4)
                    {
                        st.nGrade = 13;
                    }

                    if (st.nIndex >= 910000)
                    {
                        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.TEAM)
                        {
                            m_HaveList[st.nType].Add(st);
                        }
                    }
                    else
                    {
                        m_HaveList[st.nType].Add(st);
                    }
                }
            }
        }
        
        {
            // Batters and pitchers sort by sortGrade1. Bucket 2 uses sortGrade1_Mat, which puts
            // cards with nIndex 910000 or above first.
            m_HaveList[0].Sort(sortGrade1);
            m_HaveList[1].Sort(sortGrade1);
            m_HaveList[2].Sort(sortGrade1_Mat);
        }
    }

    /// <summary>
    /// Maps a table grade to a level cap: 1 gives 10, 2 gives 12, 3 gives 14, 12 gives 16, 11 gives
    /// 18 and 4 gives 20. Any other grade returns 0, including the remapped 13 and 15.
    /// </summary>
    private int GetMaxLevel(int grade)
    {
        switch (grade)
        {
            case 1: return 10;
            case 2: return 12;
            case 3: return 14;
            case 12: return 16;
            case 11: return 18;
            case 4: return 20;
        }
        return 0;
    }

    /// <summary>
    /// Releases m_HaveList2; a read before setHaveList2 runs again finds null.
    /// </summary>
    public void DestroyList2()
    {
        if (m_HaveList2 != null)
        {
            Array.Clear(m_HaveList2, 0, m_HaveList2.Length);
            m_HaveList2 = null;
        }
    }

    /// <summary>
    /// Builds m_HaveList2 from the league lineup, then the owned cards. Lineup rows come first from
    /// GetMyLeagueTeam: 15 batters, 10 pitchers and up to 6 staff, each tagged with its table
    /// position in nSlotIndex. Owned cards with mixIndex -1 are then appended, with no lock or
    /// 910000 check. All three buckets are sorted at the end, so lineup and owned rows end up
    /// interleaved by grade.
    /// </summary>
    public void setHaveList2()
    {
        if (m_HaveList2 != null)
        {
            Array.Clear(m_HaveList2, 0, m_HaveList2.Length);
            m_HaveList2 = null;
        }

        m_HaveList2 = new List<stTeamHaveList>[3];

        m_HaveList2[0] = new List<stTeamHaveList>();
        m_HaveList2[1] = new List<stTeamHaveList>();
        m_HaveList2[2] = new List<stTeamHaveList>();

        // Reads batter table entries 0 to 14, so the table must hold at least 15 entries.
        for (int i = 0; i < 15; i++)
        {
            Data_Base.BatterInfo info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];
            stTeamHaveList st = new stTeamHaveList();

            st.nType = 0; // batter
            st.nIndex = info.Index;
            st.serial_idx = info.serial_idx;
            // Lineup rows carry a cleared pHave rather than an owned record, and no level, exp or
            // sidx.
            st.pHave = default(Data_Base.HavePlayerInfo);
            st.pHave.Clear();

            st.nGrade = info.grade;
            st.nTeam = info.team;
            st.nPosition = info.position1;
            st.nYear = info.year;
            st.nRating = info.rating;
            st.nWeather = info.weather;
            // Keeps the lineup position, which the later sort leaves unchanged on the row.
            st.nSlotIndex = i;
            st.addPersent = info.addPersent;

            if (st.nGrade == 11)
            {
                st.nGrade = 15;
            }
            else if (st.nGrade == 4)
            {
                st.nGrade = 13;
            }
            m_HaveList2[0].Add(st);
        }

        // Reads pitcher table entries 0 to 9.
        for (int i = 0; i < 10; i++)
        {
            Data_Base.PitcherInfo info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i];
            stTeamHaveList st = new stTeamHaveList();

            st.nType = 1; // pitcher
            st.nIndex = info.Index;
            st.serial_idx = info.serial_idx;
            st.pHave = default(Data_Base.HavePlayerInfo);
            st.pHave.Clear();

            st.nGrade = info.grade;
            st.nTeam = info.team;
            st.nPosition = info.position1;
            st.nYear = info.year;
            st.nRating = info.rating;
            st.nWeather = info.weather;
            st.nSlotIndex = i;
            st.addPersent = info.addPersent;

            if (st.nGrade == 11)
            {
                st.nGrade = 15;
            }
            else if (st.nGrade == 4)
            {
                st.nGrade = 13;
            }
            m_HaveList2[1].Add(st);
        }

        for (int i = 0; i < 6; i++)
        {
            Data_Base.StaffInfo info = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i];
            // Staff entries with Index 0 or below are skipped, so bucket 2 may hold fewer than six
            // lineup rows.
            if (info.Index > 0)
            {
                stTeamHaveList st = new stTeamHaveList();

                st.nType = 2; // staff
                st.pHave = default(Data_Base.HavePlayerInfo);
                st.pHave.Clear();

                st.serial_idx = info.serial_idx;
                st.nIndex = info.Index;
                st.nGrade = info.grade;
                st.nTeam = info.team;
                st.nPosition = info.position;
                st.nYear = info.year;
                st.nRating = 0;
                st.nWeather = 0;
                st.nSlotIndex = i;

                if (st.nGrade == 11)
                {
                    st.nGrade = 15;
                }
                else if (st.nGrade == 4)
                {
                    st.nGrade = 13;
                }
                m_HaveList2[2].Add(st);
            }
        }

        // Unlike setHaveList, this loop does not fill nLevel, nExp, nMaxLevel or nSID, so they
        // stay 0. Every row in m_HaveList2 therefore has nLevel 0, and the level key in sortGrade1
        // never separates two rows here.
        for (int i = 0; i < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; i++)
        {
            if (Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].mixIndex == -1)
            {
                stTeamHaveList st = new stTeamHaveList();

                st.nType = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].type;
                st.nIndex = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].idx;
                st.serial_idx = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx;
                st.pHave = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i];
                st.addPersent = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].addPersent;

                if (st.nType == 0) // batter
                {
                    Data_Base.BatterInfo batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(st.nIndex);
                    st.nGrade = batter.grade;
                    st.nTeam = batter.team;
                    st.nPosition = batter.position1;
                    st.nYear = batter.year;
                    st.nRating = batter.rating;
                    st.nWeather = batter.weather;
                }
                else if (st.nType == 1) // pitcher
                {
                    Data_Base.PitcherInfo pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(st.nIndex);
                    st.nGrade = pitcher.grade;
                    st.nTeam = pitcher.team;
                    st.nPosition = pitcher.position1;
                    st.nYear = pitcher.year;
                    st.nRating = pitcher.rating;
                    st.nWeather = pitcher.weather;
                }
                else if (st.nType == 2) // staff
                {
                    Data_Base.StaffInfo staff = Data_Base.PlayerData.GetInstance().GetStaffByIndex(st.nIndex);
                    st.nGrade = staff.grade;
                    st.nTeam = staff.team;
                    st.nPosition = staff.position;
                    st.nYear = staff.year;
                    st.nRating = 0;
                    st.nWeather = 0;
                }

                if (st.nGrade == 11)
                {
                    st.nGrade = 15;
                }
                else if (st.nGrade == 4)
                {
                    st.nGrade = 13;
                }

                // Type 3 has no branch above and is left out, instead of being folded into bucket
                // 2 as in setHaveList.
                if (st.nType != 3)
                {
                    m_HaveList2[st.nType].Add(st);
                }
            }
        }

        {
            // Bucket 2 here uses sortGrade1, not the _Mat order that setHaveList uses.
            m_HaveList2[0].Sort(sortGrade1);
            m_HaveList2[1].Sort(sortGrade1);
            m_HaveList2[2].Sort(sortGrade1);
        }
    }

    /// <summary>
    /// Sorts the owned cards into material lists for the card held in Card_Utill's enchant data.
    /// The target's level cap, grade, serial and index are read first. Cards that are locked, mixed
    /// (mixIndex not -1) or are the target itself are skipped. m_HaveList3 gets each remaining card
    /// below index 920000, while m_HaveList4 and m_HaveList5 take only cards whose remapped grade
    /// equals the target's.
    /// </summary>
    public void setHaveList3()
    {
        if (m_HaveList3 != null)
        {
            // Only m_HaveList3's old contents are cleared; m_HaveList4 and m_HaveList5 are
            // replaced with new lists.
            m_HaveList3.Clear();
        }
        m_HaveList3 = new List<stTeamHaveList>();
        m_HaveList4 = new List<stTeamHaveList>();
        m_HaveList5 = new List<stTeamHaveList>();

        // These stay 0 when the enchant type is not 0 or 1, or when its record is null. The
        // same-grade lists then match only cards whose remapped grade is 0.
        int max_lv = 0;
        int target_grade = 0;
        int target_idx = 0;
        Int64 target_serial = 0;

        if (Util.Card_Utill.GetInstance().m_stEnchantData.nType == 0)
        {
            if (Util.Card_Utill.GetInstance().m_stEnchantData.batter != null)
            {
                max_lv = Util.Card_Utill.GetInstance().m_stEnchantData.batter.maxLevel;
                target_grade = Util.Card_Utill.GetInstance().m_stEnchantData.batter.grade;
                target_serial = Util.Card_Utill.GetInstance().m_stEnchantData.batter.serial_idx;
                target_idx = Util.Card_Utill.GetInstance().m_stEnchantData.batter.Index;
            }
        }
        else if (Util.Card_Utill.GetInstance().m_stEnchantData.nType == 1)
        {
            if (Util.Card_Utill.GetInstance().m_stEnchantData.pitcher != null)
            {
                max_lv = Util.Card_Utill.GetInstance().m_stEnchantData.pitcher.maxLevel;
                target_grade = Util.Card_Utill.GetInstance().m_stEnchantData.pitcher.grade;
                target_serial = Util.Card_Utill.GetInstance().m_stEnchantData.pitcher.serial_idx;
                target_idx = Util.Card_Utill.GetInstance().m_stEnchantData.pitcher.Index;
            }
        }

        // Remapped the same way as the card grades below, so the equality test compares like with
        // like. For example, a target of grade 4 becomes 13 and matches cards of table grade 4.
        if (target_grade == 11)
        {
            target_grade = 15;
        }
        else if (target_grade == 4)
        {
            target_grade = 13;
        }

        for (int i = 0; i < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; i++)
        {
            if ((Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].mixIndex == -1) && !Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].bLockCard)
            {
                stTeamHaveList st = new stTeamHaveList();

                st.nType = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].type;
                st.nIndex = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].idx;
                st.serial_idx = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx;
                st.pHave = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i];
                // nLevel and nMaxLevel come from the owned record; GetMaxLevel is not applied in
                // this list.
                st.nLevel = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].level;
                st.addPersent = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].addPersent;
                st.nMaxLevel = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].maxLevel;
                st.maxGrade = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].MaxGrade;
                st.nextGrade = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].nextGrade;
                
                if (st.nType == 0) // batter
                {
                    Data_Base.BatterInfo batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(st.nIndex);
                    st.nGrade = batter.grade;
                    st.nTeam = batter.team;
                    st.nPosition = batter.position1;
                    st.nYear = batter.year;
                    st.nRating = batter.rating;
                    st.nWeather = batter.weather;

                    st.nSID = batter.sidx;
                }
                else if (st.nType == 1) // pitcher
                {
                    Data_Base.PitcherInfo pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(st.nIndex);
                    st.nGrade = pitcher.grade;
                    st.nTeam = pitcher.team;
                    st.nPosition = pitcher.position1;
                    st.nYear = pitcher.year;
                    st.nRating = pitcher.rating;
                    st.nWeather = pitcher.weather;

                    st.nSID = pitcher.sidx;
                }
                else if (st.nType == 2) // staff
                {
                    Data_Base.StaffInfo staff = Data_Base.PlayerData.GetInstance().GetStaffByIndex(st.nIndex);
                    st.nGrade = staff.grade;
                    st.nTeam = staff.team;
                    st.nPosition = staff.position;
                    st.nYear = staff.year;
                    st.nRating = 0;
                    st.nWeather = 0;

                    st.nSID = staff.sidx;
                }
                else // cheer
                {
                    Data_Base.CheerInfo cheer = Data_Base.PlayerData.GetInstance().GetCheerByIndex(st.nIndex);
                    st.nGrade = cheer.grade;
                    st.nTeam = cheer.team;
                    st.nPosition = cheer.position;
                    st.nYear = cheer.year;
                    st.nType = 2;
                    st.nRating = 0;
                    st.nWeather = 0;

                    st.nSID = cheer.sidx;
                }

                if (st.nGrade == 11)
                {
                    st.nGrade = 15;
                }
                else if (st.nGrade == 4)
                {
                    st.nGrade = 13;
                }

                // The target card is never offered as its own material.
                if (st.serial_idx != target_serial)
                {
                    // Cards at index 920000 and above are kept out of the general list.
                    if (st.nIndex < 920000)
                    {
                        m_HaveList3.Add(st);
                    }

                    // Same-grade split: nIndex 920000 to 929999 goes to list 4 and 930000 to
                    // 939999 goes to list 5. Any other index is added only once its level has
                    // reached max_lv. Example: with max_lv 20 and target index 1001, a same-grade
                    // card of index 1001 at level 20 goes into both lists 5 and 4; at level 19 it
                    // goes into neither.
                    if (st.nGrade == target_grade)
                    {
                        if ((st.nIndex >= 920000) && (st.nIndex < 930000))
                        {
                            m_HaveList4.Add(st);
                        }
                        else if ((st.nIndex >= 930000) && (st.nIndex < 940000))
                        {
                            m_HaveList5.Add(st);
                        }
                        else if (st.nLevel >= max_lv)
                        {
                            if (st.nIndex == target_idx)
                            {
                                m_HaveList5.Add(st);
                            }
                            m_HaveList4.Add(st);
                        }
                    }
                }
            }
        }

        {
            // All three lists use sortGrade1_Mat, so cards at 910000 or above lead each list.
            m_HaveList3.Sort(sortGrade1_Mat);
            m_HaveList4.Sort(sortGrade1_Mat);
            m_HaveList5.Sort(sortGrade1_Mat);
        }
    }

    /// <summary>
    /// Descending order on grade, then rating, level, weather, index and serial, where the first
    /// differing key decides. It returns 0 only for rows equal on all six keys. With distinct
    /// serials, List.Sort, which is not stable, still yields a fixed order.
    /// </summary>
    public static int sortGrade1(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nGrade > st2.nGrade)
        {
            return -1;
        }
        if (st1.nGrade < st2.nGrade)
        {
            return 1;
        }
        if (st1.nRating > st2.nRating)
        {
            return -1;
        }
        if (st1.nRating < st2.nRating)
        {
            return 1;
        }
        if (st1.nLevel > st2.nLevel)
        {
            return -1;
        }
        if (st1.nLevel < st2.nLevel)
        {
            return 1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return -1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return 1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return -1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return 1;
        }
        if (st1.serial_idx > st2.serial_idx)
        {
            return -1;
        }
        if (st1.serial_idx < st2.serial_idx)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Splits rows into two groups: rows with nIndex 910000 or above always come before rows below
    /// it. Within a group, the keys are those of sortGrade1 without nIndex. Example: a grade 1 row
    /// at 910005 sorts ahead of a grade 15 row at 100.
    /// </summary>
    public static int sortGrade1_Mat(stTeamHaveList st1, stTeamHaveList st2)
    {
        if ((st1.nIndex >= 910000) && (st2.nIndex >= 910000))
        {
            if (st1.nGrade > st2.nGrade)
            {
                return -1;
            }
            if (st1.nGrade < st2.nGrade)
            {
                return 1;
            }
            if (st1.nRating > st2.nRating)
            {
                return -1;
            }
            if (st1.nRating < st2.nRating)
            {
                return 1;
            }
            if (st1.nLevel > st2.nLevel)
            {
                return -1;
            }
            if (st1.nLevel < st2.nLevel)
            {
                return 1;
            }
            if (st1.nWeather > st2.nWeather)
            {
                return -1;
            }
            if (st1.nWeather < st2.nWeather)
            {
                return 1;
            }
            if (st1.serial_idx > st2.serial_idx)
            {
                return -1;
            }
            if (st1.serial_idx < st2.serial_idx)
            {
                return 1;
            }
        }
        else
        {
            // If exactly one row is at 910000 or above, that row goes first; if neither is, the
            // keys below decide.
            if (st1.nIndex >= 910000)
            {
                return -1;
            }
            if (st2.nIndex >= 910000)
            {
                return 1;
            }

            if (st1.nGrade > st2.nGrade)
            {
                return -1;
            }
            if (st1.nGrade < st2.nGrade)
            {
                return 1;
            }
            if (st1.nRating > st2.nRating)
            {
                return -1;
            }
            if (st1.nRating < st2.nRating)
            {
                return 1;
            }
            if (st1.nLevel > st2.nLevel)
            {
                return -1;
            }
            if (st1.nLevel < st2.nLevel)
            {
                return 1;
            }
            if (st1.nWeather > st2.nWeather)
            {
                return -1;
            }
            if (st1.nWeather < st2.nWeather)
            {
                return 1;
            }
            if (st1.serial_idx > st2.serial_idx)
            {
                return -1;
            }
            if (st1.serial_idx < st2.serial_idx)
            {
                return 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// Ascending mirror of sortGrade1: the same six keys, smallest first.
    /// </summary>
    public static int sortGrade2(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nGrade < st2.nGrade)
        {
            return -1;
        }
        if (st1.nGrade > st2.nGrade)
        {
            return 1;
        }
        if (st1.nRating < st2.nRating)
        {
            return -1;
        }
        if (st1.nRating > st2.nRating)
        {
            return 1;
        }
        if (st1.nLevel < st2.nLevel)
        {
            return -1;
        }
        if (st1.nLevel > st2.nLevel)
        {
            return 1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return -1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return 1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return -1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return 1;
        }
        if (st1.serial_idx < st2.serial_idx)
        {
            return -1;
        }
        if (st1.serial_idx > st2.serial_idx)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Keys inside each group are ascending, but the group at 910000 and above still comes first,
    /// as in sortGrade1_Mat; only the order within each group is reversed.
    /// </summary>
    public static int sortGrade2_Mat(stTeamHaveList st1, stTeamHaveList st2)
    {
        if ((st1.nIndex >= 910000) && (st2.nIndex >= 910000))
        {
            if (st1.nGrade < st2.nGrade)
            {
                return -1;
            }
            if (st1.nGrade > st2.nGrade)
            {
                return 1;
            }
            if (st1.nRating < st2.nRating)
            {
                return -1;
            }
            if (st1.nRating > st2.nRating)
            {
                return 1;
            }
            if (st1.nLevel < st2.nLevel)
            {
                return -1;
            }
            if (st1.nLevel > st2.nLevel)
            {
                return 1;
            }
            if (st1.nWeather < st2.nWeather)
            {
                return -1;
            }
            if (st1.nWeather > st2.nWeather)
            {
                return 1;
            }
            if (st1.serial_idx < st2.serial_idx)
            {
                return -1;
            }
            if (st1.serial_idx > st2.serial_idx)
            {
                return 1;
            }
        }
        else
        {
            if (st1.nIndex >= 910000)
            {
                return -1;
            }
            if (st2.nIndex >= 910000)
            {
                return 1;
            }

            if (st1.nGrade < st2.nGrade)
            {
                return -1;
            }
            if (st1.nGrade > st2.nGrade)
            {
                return 1;
            }
            if (st1.nRating < st2.nRating)
            {
                return -1;
            }
            if (st1.nRating > st2.nRating)
            {
                return 1;
            }
            if (st1.nLevel < st2.nLevel)
            {
                return -1;
            }
            if (st1.nLevel > st2.nLevel)
            {
                return 1;
            }
            if (st1.nWeather < st2.nWeather)
            {
                return -1;
            }
            if (st1.nWeather > st2.nWeather)
            {
                return 1;
            }
            if (st1.serial_idx < st2.serial_idx)
            {
                return -1;
            }
            if (st1.serial_idx > st2.serial_idx)
            {
                return 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// Puts cards of the user's team (nTeamIndex from UserInfo) first, then other teams in
    /// ascending team number. Within a team the order is grade descending, rating descending, then
    /// weather and index ascending. Level and serial are not compared, so two rows that differ only
    /// there compare as 0.
    /// </summary>
    public static int sortTeam(stTeamHaveList st1, stTeamHaveList st2)
    {
        if ((st1.nTeam == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex) && (st2.nTeam == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex))
        {
            if (st1.nGrade > st2.nGrade)
            {
                return -1;
            }
            if (st1.nGrade < st2.nGrade)
            {
                return 1;
            }
            if (st1.nRating > st2.nRating)
            {
                return -1;
            }
            if (st1.nRating < st2.nRating)
            {
                return 1;
            }
            if (st1.nWeather < st2.nWeather)
            {
                return -1;
            }
            if (st1.nWeather > st2.nWeather)
            {
                return 1;
            }
            if (st1.nIndex < st2.nIndex)
            {
                return -1;
            }
            if (st1.nIndex > st2.nIndex)
            {
                return 1;
            }
            return 0;
        }
        // Exactly one row is on the user's team, and that row goes first.
        if (st1.nTeam == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex)
        {
            return -1;
        }
        if (st2.nTeam == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex)
        {
            return 1;
        }
        if (st1.nTeam < st2.nTeam)
        {
            return -1;
        }
        if (st1.nTeam > st2.nTeam)
        {
            return 1;
        }
        if (st1.nGrade > st2.nGrade)
        {
            return -1;
        }
        if (st1.nGrade < st2.nGrade)
        {
            return 1;
        }
        if (st1.nRating > st2.nRating)
        {
            return -1;
        }
        if (st1.nRating < st2.nRating)
        {
            return 1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return -1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return 1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return -1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Reverses sortTeam: other teams come first in descending team number and own-team rows come
    /// last. Inside each team, grade and rating are ascending while weather and index are
    /// descending.
    /// </summary>
    public static int sortTeamReverse(stTeamHaveList st1, stTeamHaveList st2)
    {
        // Read once, so every check in this call compares against the same team index.
        int teamValue = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex;

        // Both rows are from other teams: the keys run in the reverse of sortTeam.
        if ((st1.nTeam != teamValue) && (st2.nTeam != teamValue))
        {
            if (st1.nTeam < st2.nTeam)
            {
                return 1;
            }
            if (st1.nTeam > st2.nTeam)
            {
                return -1;
            }
            if (st1.nGrade > st2.nGrade)
            {
                return 1;
            }
            if (st1.nGrade < st2.nGrade)
            {
                return -1;
            }
            if (st1.nRating > st2.nRating)
            {
                return 1;
            }
            if (st1.nRating < st2.nRating)
            {
                return -1;
            }
            if (st1.nWeather < st2.nWeather)
            {
                return 1;
            }
            if (st1.nWeather > st2.nWeather)
            {
                return -1;
            }
            if (st1.nIndex < st2.nIndex)
            {
                return 1;
            }
            if (st1.nIndex > st2.nIndex)
            {
                return -1;
            }
        }
        // This line is reached when at least one card is on the user's team, or when two cards
        // from other teams tie on every key. An own-team card goes after a card from another team.
        // Two own-team cards are ordered by the keys below.
        if ((st1.nTeam == teamValue) && (st2.nTeam != teamValue))
        {
            return 1;
        }
        if ((st2.nTeam == teamValue) && (st1.nTeam != teamValue))
        {
            return -1;
        }
        if (st1.nGrade > st2.nGrade)
        {
            return 1;
        }
        if (st1.nGrade < st2.nGrade)
        {
            return -1;
        }
        if (st1.nRating > st2.nRating)
        {
            return 1;
        }
        if (st1.nRating < st2.nRating)
        {
            return -1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return 1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return -1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return 1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Position ascending, then rating descending, weather ascending and index ascending; grade and
    /// level are not compared.
    /// </summary>
    public static int sortPosition(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nPosition < st2.nPosition)
        {
            return -1;
        }
        if (st1.nPosition > st2.nPosition)
        {
            return 1;
        }
        if (st1.nRating > st2.nRating)
        {
            return -1;
        }
        if (st1.nRating < st2.nRating)
        {
            return 1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return -1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return 1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return -1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Exact reverse of sortPosition on every key.
    /// </summary>
    public static int sortPositionReverse(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nPosition < st2.nPosition)
        {
            return 1;
        }
        if (st1.nPosition > st2.nPosition)
        {
            return -1;
        }
        if (st1.nRating > st2.nRating)
        {
            return 1;
        }
        if (st1.nRating < st2.nRating)
        {
            return -1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return 1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return -1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return 1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Year descending first, then the rating, weather and index keys of sortPosition.
    /// </summary>
    public static int sortYear(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nYear > st2.nYear)
        {
            return -1;
        }
        if (st1.nYear < st2.nYear)
        {
            return 1;
        }
        if (st1.nRating > st2.nRating)
        {
            return -1;
        }
        if (st1.nRating < st2.nRating)
        {
            return 1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return -1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return 1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return -1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Exact reverse of sortYear on every key.
    /// </summary>
    public static int sortYearReverse(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nYear > st2.nYear)
        {
            return 1;
        }
        if (st1.nYear < st2.nYear)
        {
            return -1;
        }
        if (st1.nRating > st2.nRating)
        {
            return 1;
        }
        if (st1.nRating < st2.nRating)
        {
            return -1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return 1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return -1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return 1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Level descending, then grade, rating, weather, index and serial, all descending. Rows in
    /// m_HaveList2 all have nLevel 0, so there this comparer reduces to the grade order.
    /// </summary>
    public static int sortLevel(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nLevel > st2.nLevel)
        {
            return -1;
        }
        if (st1.nLevel < st2.nLevel)
        {
            return 1;
        }
        if (st1.nGrade > st2.nGrade)
        {
            return -1;
        }
        if (st1.nGrade < st2.nGrade)
        {
            return 1;
        }
        if (st1.nRating > st2.nRating)
        {
            return -1;
        }
        if (st1.nRating < st2.nRating)
        {
            return 1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return -1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return 1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return -1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return 1;
        }
        if (st1.serial_idx > st2.serial_idx)
        {
            return -1;
        }
        if (st1.serial_idx < st2.serial_idx)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Exact reverse of sortLevel on every key.
    /// </summary>
    public static int sortLevelReverse(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nLevel > st2.nLevel)
        {
            return 1;
        }
        if (st1.nLevel < st2.nLevel)
        {
            return -1;
        }
        if (st1.nGrade > st2.nGrade)
        {
            return 1;
        }
        if (st1.nGrade < st2.nGrade)
        {
            return -1;
        }
        if (st1.nRating > st2.nRating)
        {
            return 1;
        }
        if (st1.nRating < st2.nRating)
        {
            return -1;
        }
        if (st1.nWeather > st2.nWeather)
        {
            return 1;
        }
        if (st1.nWeather < st2.nWeather)
        {
            return -1;
        }
        if (st1.nIndex > st2.nIndex)
        {
            return 1;
        }
        if (st1.nIndex < st2.nIndex)
        {
            return -1;
        }
        if (st1.serial_idx > st2.serial_idx)
        {
            return 1;
        }
        if (st1.serial_idx < st2.serial_idx)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Level descending, then serial ascending, so rows of equal level are ordered by their
    /// serials.
    /// </summary>
    public static int sortTutorialLevel(stTeamHaveList st1, stTeamHaveList st2)
    {
        if (st1.nLevel > st2.nLevel)
        {
            return -1;
        }
        if (st1.nLevel < st2.nLevel)
        {
            return 1;
        }
        if (st1.serial_idx < st2.serial_idx)
        {
            return -1;
        }
        if (st1.serial_idx > st2.serial_idx)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Orders home run items by nShowValue, largest first. Equal values compare as 0, and since
    /// List.Sort is not stable, their relative order is not fixed.
    /// </summary>
    public static int sortUniform(Network_Web.Net_Data.stHOMERUN_ITEM st1, Network_Web.Net_Data.stHOMERUN_ITEM st2)
    {
        if (st1.nShowValue > st2.nShowValue)
        {
            return -1;
        }
        if (st1.nShowValue < st2.nShowValue)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Returns false on every call.
    /// </summary>
    public bool ShowSavePopup()
    {
        return false;
    }

    /// <summary>
    /// Shows the Indicator before switching to the view held in m_eViewModeNext.
    /// </summary>
    void SaveLineUpEvent(int value)
    {
        Indicator.GetInstance().Active();
        UIManager.ViewManager.GetInstance().ChangeView(UIManager.ViewManager.GetInstance().m_eViewModeNext);
    }

    /// <summary>
    /// Copies the three m_HaveList buckets into new lists in m_BuffHaveList. Rows are structs and
    /// are copied by value, so replacing a row in m_HaveList later leaves the buffer unchanged.
    /// m_HaveList must already be built; if it is null, indexing it throws NullReferenceException.
    /// </summary>
    public void CopyBufferList()
    {
        stTeamHaveList[] bufferList = m_HaveList[0].ToArray();
        stTeamHaveList[] bufferList2 = m_HaveList[1].ToArray();
        stTeamHaveList[] bufferList3 = m_HaveList[2].ToArray();

        stTeamHaveList[] haveBufferList1 = new stTeamHaveList[m_HaveList[0].Count];
        stTeamHaveList[] haveBufferList2 = new stTeamHaveList[m_HaveList[1].Count];
        stTeamHaveList[] haveBufferList3 = new stTeamHaveList[m_HaveList[2].Count];

        Array.Copy(bufferList, 0, haveBufferList1, 0, bufferList.Length);
        Array.Copy(bufferList2, 0, haveBufferList2, 0, bufferList2.Length);
        Array.Copy(bufferList3, 0, haveBufferList3, 0, bufferList3.Length);


        // A new array on each call, so an earlier snapshot held elsewhere is not overwritten.
        m_BuffHaveList = new List<stTeamHaveList>[3];

        m_BuffHaveList[0] = new List<stTeamHaveList>();
        m_BuffHaveList[1] = new List<stTeamHaveList>();
        m_BuffHaveList[2] = new List<stTeamHaveList>();

        int i = 0;
        // Each loop is bounded by its source array's length, which equals the bucket's count when
        // the copy was taken.
        for (i = 0; i < bufferList.Length; i++)
        {
            m_BuffHaveList[0].Add(haveBufferList1[i]);
        }
        for (i = 0; i < bufferList2.Length; i++)
        {
            m_BuffHaveList[1].Add(haveBufferList2[i]);
        }
        for (i = 0; i < bufferList3.Length; i++)
        {
            m_BuffHaveList[2].Add(haveBufferList3[i]);
        }
    }

    /// <summary>
    /// Scans bucket nType for the first row with this serial and returns its position in the sorted
    /// list, or -1 if there is none. nType must be 0 to 2, and cheer cards are found under 2
    /// because setHaveList stores them there. The position holds only until the next setHaveList
    /// rebuilds the list.
    /// </summary>
    public int GetHavePlayerSlotIndex(Int64 nSerialIdx, int nType)
    {
        for (int i = 0; i < m_HaveList[nType].Count; i++)
        {
            if (m_HaveList[nType][i].serial_idx == nSerialIdx)
            {
                return i;
            }
        }
        return -1;
    }
}
