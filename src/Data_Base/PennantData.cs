/*
 * Keeps the league season state in a lazily created singleton: schedule tables for each
 * difficulty, per-team game results, and the standings built from them. Schedule_Setting copies
 * one game's block of the active difficulty's schedule table into the pairings in schedule row 0.
 * GetScheduleTeam then maps a pairing entry back to a team index through BeforeSeasonRanking.
 * Result counts result codes per team, and SetSeasonRanking turns those counts into TEAM_DATA
 * rows, sorts them with winning_Sort and writes each team's 1-based place into SeasonRanking.
 * Get_MiddlePurposeCount sums the team record fields for the current mid-season goal and, when
 * saving, adds that sum to the goal's progress.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Network_Web;
using Global;

namespace Data_Base
{
    public class PennantData
    {
        public stSCHEDULE m_stSchedule;
        public stPOSTSEASON m_stPostSeason;

        public int[] m_arrBeforeSeasonRank;
        
        /// <summary>
        /// One standings row built by SetSeasonRanking. winning holds wins per thousand decided
        /// games, with draws left out. mask is true only for the user's team. teamIdx is the team's
        /// index into the league tables, so a row can be traced back to its team after sorting.
        /// </summary>
        public struct TEAM_DATA
        {
            public string teamName;
            public int win;
            public int draw;
            public int lose;
            public float winning;
            public bool mask;
            public int teamIdx;

            public void Clear()
            {
                teamName = string.Empty;
                win = 0;
                draw = 0;
                lose = 0;
                winning = 0;
                mask = false;
                teamIdx = 0;
                
            }

        };
        public int m_nGame;
        /// <summary>
        /// Rebuilt from scratch by each SetSeasonRanking call and left sorted best-first, so its
        /// order is the standings order.
        /// </summary>
        public  List<TEAM_DATA> m_TEAM_Data = new List<TEAM_DATA>();
        static PennantData pInstance = null;
        /// <summary>
        /// Created on the first call and kept afterwards. Methods below mix
        /// GetInstance().m_stSchedule with plain m_stSchedule, and these are the same data only
        /// when the method is called on this instance.
        /// </summary>
        public static PennantData GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new PennantData();
            }
            return pInstance;
        }
        
       
        /// <summary>
        /// Counts, among the first m_nCurrentGameCount games, those whose schedule block contains
        /// this team's pre-season rank. It does this by calling Schedule_Setting in single mode
        /// with the team as the second argument. Each of those calls rewrites schedule row 0, so
        /// afterwards that row holds the pairings of the last game checked.
        /// </summary>
        public int GetGameCount(int teamIdx)
        {
            int nCount = 0;
            int nTeamIdx = 0;
            int ncurrnetCount = Net_Data.GetInstance().m_nCurrentGameCount;
            for (nTeamIdx = 0; nTeamIdx < ncurrnetCount; ++nTeamIdx)
            {
                if (Schedule_Setting(nTeamIdx,teamIdx,true) == true)
                {
                    nCount++;
                }

            }
            return nCount;
        }

        /// <summary>
        /// Counts the weeks in which gameResult[nTeamidx, week] equals the code Indext, scanning
        /// only the first m_nMaxWeeks[difficulty] weeks. SetSeasonRanking passes 1, 2 and 3 for
        /// wins, draws and losses.
        /// </summary>
        public int Result(int nTeamidx,int Indext)
        {
            int count = 0;

            int Index = 0;
        
            for(Index = 0; Index < GetInstance().m_stSchedule.m_nMaxWeeks[GetInstance().m_stSchedule.difficulty]; Index++)
            {
                if(GetInstance().m_stSchedule.gameResult[nTeamidx,Index] == Indext)
                {
                    count++;
                }
            }

            return count;
        }



        /// <summary>
        /// The schedule tables are flat lists with nMax entries per game, read in pairs: entries 2k
        /// and 2k+1 are the two sides of pairing k. The method returns whether the chosen team's
        /// pre-season rank occurs in this game's block. As a side effect it writes that block's
        /// pairs into schedule[0, pair, side]. week is used only as a team index, and only when
        /// bSingleMode is true.
        /// </summary>
        public bool Schedule_Setting(int game, int week, bool bSingleMode = false)
        {
           

            int teams = 0;
            // Rounds the team count down to an even number so the block splits into whole pairs; 7
            // teams give 6 and 8 give 8.
            int nMax = m_stSchedule.m_nMaxTeam / 2 * 2;
            teams = game;
            // Start offset of this game's block; with nMax 6, game 3 starts at entry 18.
            teams *= nMax;

            int i = 0;

            int yourTeam = 0;
            if(bSingleMode == true)
            {
                yourTeam = week;
            }
            else
            {
                // Outside single mode the user's own team is checked.
                yourTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
            }
            int[] scheduleTable = new int[nMax];

            bool bRank = false;

            for (i = 0; i < nMax; i++)
            {
                // Difficulty 2 reads the Easy table, 1 the Normal table and any other value the
                // Hard table. The pairing loops below use the same mapping.
                if (GetInstance().m_stSchedule.difficulty == 2)
                {
                    scheduleTable[i] = m_stSchedule.m_listScheduleTableEasy[i + teams];
                }
                else if ( GetInstance().m_stSchedule.difficulty == 1)
                {
                    scheduleTable[i] = m_stSchedule.m_listScheduleTableNormal[i + teams];
                }
                else
                {
                    scheduleTable[i] = m_stSchedule.m_listScheduleTableHard[i + teams];
                }

                // Table entries are pre-season ranking values rather than team indices, so the
                // team is matched through its BeforeSeasonRanking entry.
                if (scheduleTable[i] == m_stSchedule.BeforeSeasonRanking[yourTeam])
                {
                    bRank = true;
                }
                
            }
           

            if (GetInstance().m_stSchedule.difficulty == 2)
            {
                // Pair i takes entries 2i and 2i+1 of the block; with nMax 6 and game 3 that is
                // entries 18 to 23, paired as (18,19), (20,21), (22,23).
                for (i = 0; i < nMax / 2; i++)
                {
                    m_stSchedule.schedule[0, i, 0] = m_stSchedule.m_listScheduleTableEasy[i * 2 + teams];
                    m_stSchedule.schedule[0, i, 1] = m_stSchedule.m_listScheduleTableEasy[i * 2 + 1 + teams];
                }
            }
            else if (GetInstance().m_stSchedule.difficulty == 1)
            {
                for (i = 0; i < nMax / 2; i++)
                {
                    m_stSchedule.schedule[0, i, 0] = m_stSchedule.m_listScheduleTableNormal[i * 2 + teams];
                    m_stSchedule.schedule[0, i, 1] = m_stSchedule.m_listScheduleTableNormal[i * 2 + 1 + teams];
                }
            }
            else
            {
                for (i = 0; i < nMax / 2; i++)
                {
                    m_stSchedule.schedule[0,i,0] = m_stSchedule.m_listScheduleTableHard[i * 2 + teams];
                    m_stSchedule.schedule[0,i,1] = m_stSchedule.m_listScheduleTableHard[i * 2 + 1 + teams];
                }
            }
            return bRank;
        }
        /// <summary>
        /// Reads side _state (0 or 1) of pairing _today from schedule row 0, as last filled by
        /// Schedule_Setting. It turns that ranking value into a team index by finding the j whose
        /// BeforeSeasonRanking equals it. If no team has that ranking, the raw value is returned
        /// unchanged.
        /// </summary>
        public int GetScheduleTeam(int _today, int _state)
        {
            int team =0;

            team = m_stSchedule.schedule[0,_today, _state];
           

            int j = 0;
           

            for (j = 0; j < m_stSchedule.m_nMaxTeam; ++j)
            {
                if(m_stSchedule.BeforeSeasonRanking[j] ==team )
                {
                    team = j;
                    break;
                }
            }
            return team;
        }

        /// <summary>
        /// Rebuilds the standings from gameResult: one TEAM_DATA per team in index order, sorted
        /// best-first by winning_Sort, then each team's 1-based place stored in SeasonRanking under
        /// its team index. Team names come from PlayerData's league team list, which must hold at
        /// least m_nMaxTeam entries.
        /// </summary>
        public void SetSeasonRanking()
        {
            m_TEAM_Data.Clear();

            int i = 0;
    
            for (i = 0; i < GetInstance().m_stSchedule.m_nMaxTeam; i++)
            {
                TEAM_DATA stTEAM;
               
                stTEAM = new TEAM_DATA();
             
                stTEAM.teamName = PlayerData.GetInstance().m_LeagueTeam[i].teamName;
                stTEAM.win = GetInstance().Result(i, 1);
                stTEAM.draw = GetInstance().Result(i, 2);
                stTEAM.lose = GetInstance().Result(i, 3);
                // A team with no wins gets 0. This also keeps the division below from running when
                // win + lose is zero, since any win makes the divisor positive.
                if (stTEAM.win <= 0)
                {
                    stTEAM.winning = 0;
                }
                else
                {

                    // The arithmetic is integer before the float store, so the rate is truncated
                    // thousandths: 7 wins and 3 losses give 7000 / 10 = 700, and 2 wins with 1
                    // loss give 666. Draws do not count toward the rate.
                    stTEAM.winning = stTEAM.win * 1000 / (stTEAM.win + stTEAM.lose);
                }
               


                if (stTEAM.winning <= 0)
                {
                    stTEAM.winning = 0;
                }
                if (i == UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
                {
                    stTEAM.mask = true;
                }
                else
                {
                    stTEAM.mask = false;
                }

              

                stTEAM.teamIdx = i;

                m_TEAM_Data.Add(stTEAM);
          

                
            }
   
            // List.Sort is not stable, so teams that are equal on all four keys may end up in
            // either order.
            m_TEAM_Data.Sort(winning_Sort);

         
         

            for (i = 0; i < GetInstance().m_stSchedule.m_nMaxTeam; i++)
            {
                // Place 1 goes to the first row after sorting; if team 4 sorts first,
                // SeasonRanking[4] becomes 1.
                m_stSchedule.SeasonRanking[m_TEAM_Data[i].teamIdx] = i+1;
            }
           


        }
        /// <summary>
        /// Totals the given team's record fields that match the current mid-season goal, over every
        /// batter and pitcher slot. With bSave true, the total is also added to the goal's stored
        /// progress on each call, so two saving calls for one game count that game twice.
        /// </summary>
        public int Get_MiddlePurposeCount(TeamInfo team, bool bSave = false)
        {

            TeamInfo m_teamDB = team;

            int nTotal = 0;

            // Goal data is kept per season year. The year index is myYear - 1, capped at the last
            // year present; myYear 5 with 3 years of data uses index 2.
            int nPurposeYear = GetInstance().m_stSchedule.myYear - 1;
            if (nPurposeYear >= PlayerData.GetInstance().m_stMiddlePurposeData.Count)
            {
                nPurposeYear = PlayerData.GetInstance().m_stMiddlePurposeData.Count - 1;
            }

            PlayerData.stMiddlePurposeData data = PlayerData.GetInstance().m_stMiddlePurposeData[nPurposeYear];

            // nIndex numbers goals across all years, so the earlier years' goals are subtracted,
            // counting each earlier year as holding this year's stMiddle.Count goals. With 10
            // goals per year and year index 2, nIndex 23 becomes local goal 3.
            int nDataCount = data.stMiddle.Count * nPurposeYear;
            if (nDataCount < 0)
                nDataCount = 0;

            int MiddlePurposeID = TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex - nDataCount;
            if (MiddlePurposeID < 0)
            {
                MiddlePurposeID = 0;
            }

            int nPos = 0;
            // For batter goals, each group of three eMiddlePurpose levels picks which batter
            // record fields are added; goals of other kinds add nothing here.
            for (nPos = 0; nPos < (int)PlayerData.ePlayer_Batter.Count; ++nPos)
            {
                switch (MiddlePurposeID)
                {
                    case (int)eMiddlePurpose.HomeRun_1:
                    case (int)eMiddlePurpose.HomeRun_2:
                    case (int)eMiddlePurpose.HomeRun_3:
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.OneHomerun];
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.TwoHomerun];
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.ThreeHomerun];
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.ITHomerun];
                        break;
                    case (int)eMiddlePurpose.InTime_1:
                    case (int)eMiddlePurpose.InTime_2:
                    case (int)eMiddlePurpose.InTime_3:
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.TwoHomerun];
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.ThreeHomerun];
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.ITHomerun];
                        break;
                    case (int)eMiddlePurpose.Home_1:
                    case (int)eMiddlePurpose.Home_2:
                    case (int)eMiddlePurpose.Home_3:
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.ITHomerun];
                        break;
                    case (int)eMiddlePurpose.Hold_1:
                    case (int)eMiddlePurpose.Hold_2:
                    case (int)eMiddlePurpose.Hold_3:
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.Holding];
                        break;
                    case (int)eMiddlePurpose.Double_1:
                    case (int)eMiddlePurpose.Double_2:
                    case (int)eMiddlePurpose.Double_3:
                        nTotal += team.m_tblBI[nPos].m_Record[(int)PlayerData.eBatterRecord.DoublePlay];
                        break;

                }
            }

            // Pitcher goals are summed the same way over the pitcher slots. A goal ID that matches
            // neither switch leaves the total at 0.
            for (nPos = 0; nPos < (int)PlayerData.ePlayer_Pitcher.Count; ++nPos)
            {

                switch (MiddlePurposeID)
                {
                    case (int)eMiddlePurpose.Save_1:
                    case (int)eMiddlePurpose.Save_2:
                    case (int)eMiddlePurpose.Save_3:
                        nTotal +=team.m_tblPI[nPos].m_Record[(int)PlayerData.ePitcherRecord.Save];
                        break;

                    case (int)eMiddlePurpose.Straight_1:
                    case (int)eMiddlePurpose.Straight_2:
                    case (int)eMiddlePurpose.Straight_3:
                        nTotal += team.m_tblPI[nPos].m_Record[(int)PlayerData.ePitcherRecord.Firkog];
                        break;

                    case (int)eMiddlePurpose.Three_1:
                    case (int)eMiddlePurpose.Three_2:
                    case (int)eMiddlePurpose.Three_3:
                        nTotal+=team.m_tblPI[nPos].m_Record[(int)PlayerData.ePitcherRecord.window];
                        break;


                }
             


            }

            //저장 타이밍 한번만 체크
            if (bSave)
            {


                switch (MiddlePurposeID)
                {

                    // Progress goals count a game won: the total becomes 1 when the stored team
                    // score exceeds the rival score in Net_Data's send parameters. int.Parse
                    // throws if either value is not a number.
                    case (int)eMiddlePurpose.Progress_1:
                    case (int)eMiddlePurpose.Progress_2:
                    case (int)eMiddlePurpose.Progress_3:
                        if (int.Parse(Net_Data.GetInstance().m_sendparam[(int)Net_Data.eSendParam.Team_Score]) > int.Parse(Net_Data.GetInstance().m_sendparam[(int)Net_Data.eSendParam.Rival_Score]))
                        {
                            nTotal = 1;
                        }
                        break;
                }


                if (nTotal > 0)
                {

                    // A negative stored progress is replaced rather than added to, so it acts as a
                    // not-started value.
                    if (TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress < 0)
                    {
                        TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress = nTotal;
                    }
                    else
                    {
                        TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress += nTotal;
                    }
                }
            }


            // The result is only this call's amount, not the accumulated progress.
            return nTotal;

        }
        /// <summary>
        /// Comparison for List.Sort that orders rows from most wins down, then by more draws, more
        /// losses and higher rate. Returning -1 when the first row is larger is what makes the
        /// order descending.
        /// </summary>
        public int win_Sort(TEAM_DATA pNote1, TEAM_DATA pNote2)
        {
            if (pNote1.win > pNote2.win) return -1;
            if (pNote1.win < pNote2.win) return 1;
            if (pNote1.win == pNote2.win)
            {
                if (pNote1.draw > pNote2.draw) return -1;
                if (pNote1.draw < pNote2.draw) return 1;
                if (pNote1.draw == pNote2.draw)
                {
                    if (pNote1.lose > pNote2.lose) return -1;
                    if (pNote1.lose < pNote2.lose) return 1;
                    if (pNote1.lose == pNote2.lose)
                    {
                        if (pNote1.winning > pNote2.winning) return -1;
                        if (pNote1.winning < pNote2.winning) return 1;
                        if (pNote1.winning == pNote2.winning)
                        {
                            return 0;
                        }
                    }
                }

            }

            return 0;
        }

        /// <summary>
        /// Same descending scheme keyed on draws first, then wins, losses and rate.
        /// </summary>
        public int draw_Sort(TEAM_DATA pNote1, TEAM_DATA pNote2)
        {
            if (pNote1.draw > pNote2.draw) return -1;
            if (pNote1.draw < pNote2.draw) return 1;
            if (pNote1.draw == pNote2.draw)
            {
                if (pNote1.win > pNote2.win) return -1;
                if (pNote1.win < pNote2.win) return 1;
                if (pNote1.win == pNote2.win)
                {
                    if (pNote1.lose > pNote2.lose) return -1;
                    if (pNote1.lose < pNote2.lose) return 1;
                    if (pNote1.lose == pNote2.lose)
                    {
                        if (pNote1.winning > pNote2.winning) return -1;
                        if (pNote1.winning < pNote2.winning) return 1;
                        if (pNote1.winning == pNote2.winning)
                        {
                            return 0;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Descending by losses, so the team with the most losses comes first, then by wins, draws
        /// and rate.
        /// </summary>
        public int lose_Sort(TEAM_DATA pNote1, TEAM_DATA pNote2)
        {
            if (pNote1.lose > pNote2.lose) return -1;
            if (pNote1.lose < pNote2.lose) return 1;
            if (pNote1.lose == pNote2.lose)
            {
                if (pNote1.win > pNote2.win) return -1;
                if (pNote1.win < pNote2.win) return 1;
                if (pNote1.win == pNote2.win)
                {
                    if (pNote1.draw > pNote2.draw) return -1;
                    if (pNote1.draw < pNote2.draw) return 1;
                    if (pNote1.draw == pNote2.draw)
                    {
                        if (pNote1.winning > pNote2.winning) return -1;
                        if (pNote1.winning < pNote2.winning) return 1;
                        if (pNote1.winning == pNote2.winning)
                        {
                            return 0;
                        }
                    }
                }
            }


            return 0;
        }

        /// <summary>
        /// Order used by SetSeasonRanking: highest rate first, then more wins, more draws and more
        /// losses. Because rates are truncated thousandths, teams at 2-1 and 4-2 both get 666 and
        /// are separated by wins.
        /// </summary>
        public int winning_Sort(TEAM_DATA pNote1, TEAM_DATA pNote2)
        {
            if (pNote1.winning > pNote2.winning) return -1;
            if (pNote1.winning < pNote2.winning) return 1;
            if (pNote1.winning == pNote2.winning)
            {
                if (pNote1.win > pNote2.win) return -1;
                if (pNote1.win < pNote2.win) return 1;
                if (pNote1.win == pNote2.win)
                {
                    if (pNote1.draw > pNote2.draw) return -1;
                    if (pNote1.draw < pNote2.draw) return 1;
                    if (pNote1.draw == pNote2.draw)
                    {
                        if (pNote1.lose > pNote2.lose) return -1;
                        if (pNote1.lose < pNote2.lose) return 1;
                        if (pNote1.lose == pNote2.lose)
                        {
                            return 0;
                        }
                    }
                }
            }
            return 0;
        }
        
    }
}
