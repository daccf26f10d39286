/*
 * Builds a season statistics screen with five ranked lists: the user's own pitchers and batters,
 * every pitcher and batter in the league, and the team standings. Start reads the user's team
 * index and derives a games figure from the schedule. It then fills the row lists from the
 * PlayerData and PennantData singletons, sorts each with a default comparator, and binds it to a
 * scrolling panel whose row callback draws rank index+1 from the sorted list. Sort buttons re-sort
 * one list in place and rebuild its panel, and tab buttons show one panel at a time. A per-row
 * qualification flag lets the ERA and average orders put qualified players ahead of the rest, and
 * the callbacks at the end start a request or leave the screen.
 */
using System.Collections.Generic;
using Data_Base;
using Util;
using UnityEngine;
using UIManager;
using Director;
using Network_Web;

public class RecordRank : MonoBehaviour {
    /// <summary>
    /// Rows for the user team's pitchers. Sort_Check methods reorder this list in place, so its
    /// order is the order the panel shows.
    /// </summary>
    private List<PI_DATA> m_PI_Data;
    /// <summary>
    /// Rows for every pitcher of every team, filled by Init_TEAM_Data with the user team's rows
    /// masked.
    /// </summary>
    private List<PI_DATA> m_ALLPI_Data;
    public UIDraggablePanel2 m_PI_DraggList;
    public UIDraggablePanel2 m_ALLPI_DraggList;
    /// <summary>
    /// The row callback reassigns this to each widget it fills, so after a redraw it refers only to
    /// the last row drawn.
    /// </summary>
    private RecordRankList m_PI_List;
    private RecordRankList m_ALLPI_List;
    /// <summary>
    /// Sort button sprites, indexed by the integer each button's GameObject name parses to; the
    /// handlers swap two entries of this array on every key change.
    /// </summary>
    public UISprite[] m_PI_SortBtn;
    public UISprite[] m_ALLPI_SortBtn;
    /// <summary>
    /// Active sort key for the own-team pitcher list. It starts at -1, and PI_Sort_Check replaces
    /// that with 0 before any button handler can use it as an array index.
    /// </summary>
    private int m_nPI_Sort;
    private int m_nALLPI_Sort;

    /// <summary>
    /// Rows for the user team's 15 batters, built by Init_BI_Data.
    /// </summary>
    private List<BI_DATA> m_BI_Data;
    /// <summary>
    /// Rows for every batter of every team, filled by Init_TEAM_Data.
    /// </summary>
    private List<BI_DATA> m_ALLBI_Data;
    public UIDraggablePanel2 m_BI_DraggList;
    public UIDraggablePanel2 m_ALLBI_DraggList;
    private RecordRankList m_BI_List;
    private RecordRankList m_ALLBI_List;
    public UISprite[] m_BI_SortBtn;
    public UISprite[] m_ALLBI_SortBtn;
    private int m_nBI_Sort;
    private int m_nALLBI_Sort;

    /// <summary>
    /// The standings panel has no row list here; its rows are read from PennantData.m_TEAM_Data,
    /// which TEAM_Sort_Check sorts in place.
    /// </summary>
    public UIDraggablePanel2 m_TEAM_DraggList;
    private RecordRankList m_TEAM_List;
    public UISprite[] m_TEAM_SortBtn;
    private int m_nTEAM_Sort;

    public UISprite[] m_TabButton;
    public GameObject[] m_TabPanel;
    public GameObject[] m_TabEffect;
    /// <summary>
    /// Read once in Start. It selects the team for the own-team lists and decides which league-wide
    /// rows get the mask flag.
    /// </summary>
    private int m_nTeamIdx;
    /// <summary>
    /// Still false during the first TabButton call from Start, so the tab sound plays only on later
    /// tab presses.
    /// </summary>
    private bool m_bPage;
    /// <summary>
    /// Result of GetReflashCount. Init_TEAM_Data uses it as the games figure for every team except
    /// the user's, where a value of 0 or less marks all of that team's rows as qualified.
    /// </summary>
    private int m_nGame;

	private void Start () 
	{
        Frame_Top.GetInstance().InitFrameTop(1);
        CB_Util.GetInstance().LabelManegement(base.gameObject, "RecordRankPage_label0", 47);

        // Must be set before any Init_ method runs, since they all index m_LeagueTeam with it.
        m_nTeamIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;

        // The -1 sort keys are replaced by each Sort_Check call below, which also builds that
        // list's panel.
        m_nPI_Sort = -1;
        m_nBI_Sort = -1;
        m_nTEAM_Sort = -1;

        m_nALLPI_Sort = -1;
        m_nALLBI_Sort = -1;

        // Must run before Init_TEAM_Data, because that method copies m_nGame into its per-team
        // threshold.
        GetReflashCount();

        // Each list is built before its Sort_Check, since the check sorts the list and then
        // creates the panel that reads it.
        Init_PI_Data();
        PI_Sort_Check(0);

        Init_BI_Data();
        BI_Sort_Check(0);

        Init_TEAM_Data();
        // Standings default to key 3, the winning_Sort order, which is also the key
        // TEAM_Sort_Check stores when the field is still -1.
        TEAM_Sort_Check(3);

        // The league-wide lists only exist after Init_TEAM_Data, so they are sorted last. Key 0
        // makes both panels pass each row's bInning flag instead of a fixed true.
        ALLPI_Sort_Check(0);
        ALLBI_Sort_Check(0);

        // Both branches pass null, and TabButton then picks tab 1 or 2 itself from m_nRecordState.
        if (MenuDirector.GetInstance().m_nRecordState == 0)
        {
            TabButton(null);
        }
        else
        {
            TabButton(null);
        }

        // Hides the busy indicator once every panel has been built; the leaving callbacks turn it
        // back on.
        Indicator.GetInstance().Disabled();
    }

    /// <summary>
    /// Maps a grade to a bracketed hex colour tag for grades 1, 2, 3, 4, 11 and 12 and returns an
    /// empty string for any other grade. Callers put the result in front of the year and name, so
    /// ungraded players get no tag.
    /// </summary>
    private string GetPlayerName(int playerGrade)
    {
        string str = string.Empty;

        switch (playerGrade)
        {
            case 1:
                return string.Format("[2ea1ee]");
            case 2:
                return string.Format("[fe8d27]");
            case 3:
                return string.Format("[fc4520]");
            case 12:
                return string.Format("[05d5b0]");
            case 11:
                return string.Format("[feff23]");
            case 4:
                return string.Format("[fe45f7]");
        }

        return str;
    }

    /// <summary>
    /// Makes one row for each of the first 10 entries of the user team's pitcher table, so that
    /// table needs at least 10 entries. Every stat is read through Get_Record or Get_RecordERA with
    /// the argument 2, and rows are added in table order; sorting happens later in PI_Sort_Check.
    /// </summary>
    private void Init_PI_Data()
    {
        m_PI_Data = new List<PI_DATA>();

        int i;
        int hold42 = 0;
        PitcherInfo pitcher = null;

        for (i = 0; i < 10; i++)
        {
            PI_DATA pi_info = new PI_DATA();
            pitcher = PlayerData.GetInstance().m_LeagueTeam[m_nTeamIdx].m_tblPI[i];
            
            // Name text is the colour tag, then the year modulo 100 padded to two digits, then the
            // name. For example, year 2015 gives "15" and year 2005 gives "05" through the D2
            // format.
            pi_info.playerName = string.Format("{0}{1:D2}{2}", GetPlayerName(pitcher.grade), (pitcher.year % 100), pitcher.player.name);
            pi_info.pos = string.Format("{0}", EnumList.POSITION_STRING.str[pitcher.position1]);
            pi_info.teamName = string.Format("{0}", PlayerData.GetInstance().m_LeagueTeam[m_nTeamIdx].teamName);
            pi_info.index = pitcher.Index;
            pi_info.hold = pitcher.Get_Record(EnumList.PIT_RECORD.HLD, 2);
            pi_info.ear = pitcher.Get_RecordERA(2);
            pi_info.k = pitcher.Get_Record(EnumList.PIT_RECORD.K, 2);
            pi_info.w = pitcher.Get_Record(EnumList.PIT_RECORD.W, 2);
            pi_info.sv = pitcher.Get_Record(EnumList.PIT_RECORD.SV, 2);
            pi_info.inning = pitcher.Get_Record(EnumList.PIT_RECORD.O, 2);
            // One games figure per team, so every row of this list carries the same value.
            pi_info.game = PennantData.GetInstance().GetGameCount(m_nTeamIdx);
            
            // A pitcher qualifies only with a positive O record that is at least the team's game
            // count. With game 20, a record of 20 qualifies, 19 does not, and 0 never does.
            if (pi_info.inning > 0)
            {
                if (pi_info.inning >= (pi_info.game))
                {
                    hold42++;
                    pi_info.bInning = true;
                }
                else
                {
                    pi_info.bInning = false;
                }
            }
            else
            {
                pi_info.bInning = false;
            }

            m_PI_Data.Add(pi_info);
        }        
    }

    /// <summary>
    /// Loads the shared row prefab the first time only, then sizes the panel to a fixed 10 rows to
    /// match Init_PI_Data. The callback copies row index of the sorted list into the widget, so the
    /// panel must be rebuilt after every sort.
    /// </summary>
    private void Init_PI_DraggList()
    {
        if (m_PI_DraggList.TemplatePrefab == null)
        {
            m_PI_DraggList.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/RecordRankList");
        }

        m_PI_DraggList.Init(10, delegate(UIListItem item, int index)
        {
            m_PI_List = item.Target.GetComponent<RecordRankList>();
            m_PI_List.transform.name = index.ToString();
            m_PI_List.transform.localScale = Vector3.one;
            // The rank shown is index+1, so it follows the current sort. This list passes mask
            // false and a fixed true for the last flag, while the league-wide lists pass their own
            // values.
            m_PI_List.SetType_0_List(index + 1, m_PI_Data[index].playerName, m_PI_Data[index].pos, m_PI_Data[index].teamName, m_PI_Data[index].ear, m_PI_Data[index].hold, m_PI_Data[index].k, m_PI_Data[index].w, m_PI_Data[index].sv, m_nPI_Sort, false, true);

        }, 1f);
    }

    /// <summary>
    /// Same pattern as Init_PI_Data but over the first 15 entries of the user team's batter table,
    /// so that table needs at least 15 entries.
    /// </summary>
    private void Init_BI_Data()
    {
        m_BI_Data = new List<BI_DATA>();

        int i;
        BatterInfo batter = null;

        for (i = 0; i < 15; i++)
        {
            BI_DATA bi_info = new BI_DATA();
            batter = PlayerData.GetInstance().m_LeagueTeam[m_nTeamIdx].m_tblBI[i];

            bi_info.playerName = string.Format("{0}{1:D2}{2}", GetPlayerName(batter.grade), (batter.year % 100), batter.player.name);
            bi_info.pos = string.Format("{0}", EnumList.POSITION_STRING.str[batter.position1]);
            bi_info.teamName = string.Format("{0}", PlayerData.GetInstance().m_LeagueTeam[m_nTeamIdx].teamName);
            bi_info.index = batter.Index;
            // The pa field is filled from the AB record, and that value is what the qualification
            // test below compares.
            bi_info.pa = batter.Get_Record(EnumList.BAT_RECORD.AB, 2);
            bi_info.hab = batter.Get_RecordHAB(2);
            bi_info.avg = batter.Get_RecordAVG(2);
            bi_info.hr = batter.Get_Record(EnumList.BAT_RECORD.HR, 2);
            bi_info.hit = batter.Get_RecordHIT(2);
            bi_info.rbi = batter.Get_Record(EnumList.BAT_RECORD.RBI, 2);
            bi_info.sb = batter.Get_Record(EnumList.BAT_RECORD.SB, 2);
            bi_info.game = PennantData.GetInstance().GetGameCount(m_nTeamIdx);

            // A batter qualifies with positive pa of at least 1.1 times the team's game count,
            // compared as float. With game 20 the bar is 22.0, so 21 fails and 22 passes.
            if (bi_info.pa > 0)
            {
                if (bi_info.pa >= (bi_info.game * 1.1f))
                {
                    bi_info.bInning = true;
                }
                else
                {
                    bi_info.bInning = false;
                }
            }
            else
            {
                bi_info.bInning = false;
            }

            m_BI_Data.Add(bi_info);
        }
    }

    /// <summary>
    /// Mirrors Init_PI_DraggList with a fixed count of 15 and the batter row layout.
    /// </summary>
    private void Init_BI_DraggList()
    {
        if (m_BI_DraggList.TemplatePrefab == null)
        {
            m_BI_DraggList.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/RecordRankList");
        }

        m_BI_DraggList.Init(15, delegate(UIListItem item, int index)
        {
            m_BI_List = item.Target.GetComponent<RecordRankList>();
            m_BI_List.transform.name = index.ToString();
            m_BI_List.transform.localScale = Vector3.one;
            m_BI_List.SetType_1_List(index + 1, m_BI_Data[index].playerName, m_BI_Data[index].pos, m_BI_Data[index].teamName, m_BI_Data[index].avg, m_BI_Data[index].hit, m_BI_Data[index].hr, m_BI_Data[index].rbi, m_BI_Data[index].sb, m_nBI_Sort, false, true);        

        }, 1f);
    }
    
    /// <summary>
    /// Scans the schedule week by week to choose a week index for m_nGame. A week counts when more
    /// than one team has a -1 score in it. Each such week overwrites the result and calls
    /// Schedule_Setting, and the scan stops only when that call returns true.
    /// </summary>
    private void GetReflashCount()
    {
        int nGame = 0;
        // One counter per week, sized by the week count of the current difficulty, which is the
        // same bound the outer loop uses.
        int[] nCheckGame = new int[PennantData.GetInstance().m_stSchedule.m_nMaxWeeks[PennantData.GetInstance().m_stSchedule.difficulty]];

        int i = 0;
        int j = 0;

        for (i = 0; i < PennantData.GetInstance().m_stSchedule.m_nMaxWeeks[PennantData.GetInstance().m_stSchedule.difficulty]; i++)
        {
            for(j=0;j<PennantData.GetInstance().m_stSchedule.m_nMaxTeam;j++)
            {
                // scheduleScore is indexed [team, week]; each team whose score is -1 for week i
                // adds one to that week's counter.
                if(PennantData.GetInstance().m_stSchedule.scheduleScore[j,i] == -1)
                {
                    nCheckGame[i]++;
                }
            }

            // A week with two or more -1 entries becomes the candidate. If Schedule_Setting
            // returns false, the loop goes on and a later qualifying week replaces it.
            if(nCheckGame[i] > 1)
            {
                nGame = i;
                if(PennantData.GetInstance().Schedule_Setting(i, 0, false) == true)
                {
                    break;
                }
            }
        }

        // Fallback when no candidate was kept, or the kept candidate was week 0. After a full scan
        // without a break, i equals the week count, so 30 weeks gives m_nGame 30. A break at week
        // 0 leaves i at 0, which is not above 10, so the result stays 0.
        if(nGame == 0)
        {
            if(i > 10)
            {
                nGame = i;
            }
        }

        m_nGame = nGame;
    }

    /// <summary>
    /// Builds both league-wide lists in one pass over m_nMaxTeam teams, adding 15 batter rows and
    /// then 10 pitcher rows per team. PennantData's season ranking is refreshed first, before
    /// TEAM_Sort_Check later sorts PennantData.m_TEAM_Data.
    /// </summary>
    private void Init_TEAM_Data()
    {
        PennantData.GetInstance().SetSeasonRanking();

        m_ALLBI_Data = new List<BI_DATA>();
        m_ALLPI_Data = new List<PI_DATA>();

        int i, j;
        BatterInfo batter = null;
        PitcherInfo pitcher = null;
        // Reassigned in the batter loop for each team and then reused unchanged by that team's
        // pitcher loop.
        int game = m_nGame;

        for (i = 0; i < PennantData.GetInstance().m_stSchedule.m_nMaxTeam; i++)
        {
            for (j = 0; j < 15; j++)
            {
                BI_DATA bi_info = new BI_DATA();
                batter = PlayerData.GetInstance().m_LeagueTeam[i].m_tblBI[j];

                bi_info.playerName = string.Format("{0}{1:D2}{2}", GetPlayerName(batter.grade), (batter.year % 100), batter.player.name);
                bi_info.teamName = PlayerData.GetInstance().m_LeagueTeam[i].teamName;
                bi_info.pos = EnumList.POSITION_STRING.str[batter.position1];
                bi_info.index = batter.Index;
                bi_info.pa = batter.Get_Record(EnumList.BAT_RECORD.AB, 2);
                bi_info.hab = batter.Get_RecordHAB(2);
                bi_info.avg = batter.Get_RecordAVG(2);
                bi_info.hit = batter.Get_RecordHIT(2);
                bi_info.hr = batter.Get_Record(EnumList.BAT_RECORD.HR, 2);
                bi_info.rbi = batter.Get_Record(EnumList.BAT_RECORD.RBI, 2);
                bi_info.sb = batter.Get_Record(EnumList.BAT_RECORD.SB, 2);
                bi_info.game = PennantData.GetInstance().GetGameCount(i);

                bi_info.HAB = false;
                // The user's team takes its games figure from schedule.game through
                // Utility.G_GetInt, and every other team uses m_nGame. The team is matched against
                // UserInfo directly, which is the same source Start used for m_nTeamIdx.
                if (i == UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
                    game = Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game);
                else
                    game = m_nGame;
                // With no games figure, every row of that team is qualified regardless of its
                // stats. For example, m_nGame 0 makes every other team's players qualify.
                if (game <= 0)
                {
                    bi_info.bInning = true;
                }
                else
                {
                    // Unlike Init_BI_Data, zero at-bats passes this check, so a row with pa 0
                    // qualifies when its team's game count is also 0, since 0 >= 0 * 1.1.
                    if (bi_info.pa >= 0)
                    {
                        if (bi_info.pa >= (bi_info.game * 1.1f))
                        {
                            bi_info.bInning = true;
                        }
                        else
                        {
                            bi_info.bInning = false;
                        }
                    }
                    else
                    {
                        bi_info.bInning = false;
                    }
                }

                // The mask marks the user team's rows so the league-wide panels can set them
                // apart.
                if (i == m_nTeamIdx)
                {
                    bi_info.mask = true;
                }
                else
                {
                    bi_info.mask = false;
                }

                m_ALLBI_Data.Add(bi_info);
            }

            // Pitchers of the same team follow that team's batters, so m_ALLPI_Data holds 10 rows
            // per team in team order until it is sorted.
            for (j = 0; j < 10; j++)
            {
                PI_DATA pi_info = new PI_DATA();
                pitcher = PlayerData.GetInstance().m_LeagueTeam[i].m_tblPI[j];

                pi_info.playerName = string.Format("{0}{1:D2}{2}", GetPlayerName(pitcher.grade), (pitcher.year % 100), pitcher.player.name);
                pi_info.teamName = PlayerData.GetInstance().m_LeagueTeam[i].teamName;
                pi_info.pos = EnumList.POSITION_STRING.str[pitcher.position1];
                pi_info.index = pitcher.Index;
                pi_info.ear = pitcher.Get_RecordERA(2);
                pi_info.hold = pitcher.Get_Record(EnumList.PIT_RECORD.HLD, 2);
                pi_info.k = pitcher.Get_Record(EnumList.PIT_RECORD.K, 2);
                pi_info.w = pitcher.Get_Record(EnumList.PIT_RECORD.W, 2);
                pi_info.sv = pitcher.Get_Record(EnumList.PIT_RECORD.SV, 2);
                pi_info.inning = pitcher.Get_Record(EnumList.PIT_RECORD.O, 2);
                pi_info.game = PennantData.GetInstance().GetGameCount(i);


                // Uses the games figure chosen in the batter loop above for this same team.
                if (game <= 0)
                {
                    pi_info.bInning = true;
                }
                else
                {
                    // Pitchers still need a positive O record of at least the team's game count,
                    // as in Init_PI_Data.
                    if (pi_info.inning > 0)
                    {
                        if (pi_info.inning >= pi_info.game)
                        {
                            pi_info.bInning = true;
                        }
                        else
                        {
                            pi_info.bInning = false;
                        }
                    }
                    else
                    {
                        pi_info.bInning = false;
                    }
                }

                if (i == m_nTeamIdx)
                {
                    pi_info.mask = true;
                }
                else
                {
                    pi_info.mask = false;
                }

                m_ALLPI_Data.Add(pi_info);
            }
        }	
    }

    /// <summary>
    /// Sizes the standings panel to m_nMaxTeam rows read from PennantData.m_TEAM_Data, which needs
    /// at least that many entries. It then moves the scroll bar toward the first row whose mask is
    /// set.
    /// </summary>
    private void Init_TEAM_DraggList()
    {
        if (m_TEAM_DraggList.TemplatePrefab == null)
        {
            m_TEAM_DraggList.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/RecordRankList");
        }

        m_TEAM_DraggList.Init(PennantData.GetInstance().m_stSchedule.m_nMaxTeam, delegate(UIListItem item, int index)
        {
            m_TEAM_List = item.Target.GetComponent<RecordRankList>();
            m_TEAM_List.transform.name = index.ToString();
            m_TEAM_List.transform.localScale = Vector3.one;
            // Team name, win, draw, lose and winning come from the shared singleton list in its
            // current sorted order, and its mask flag is passed through to the widget.
            m_TEAM_List.SetType_2_List(index + 1, PennantData.GetInstance().m_TEAM_Data[index].teamName, PennantData.GetInstance().m_TEAM_Data[index].win, PennantData.GetInstance().m_TEAM_Data[index].draw, PennantData.GetInstance().m_TEAM_Data[index].lose, PennantData.GetInstance().m_TEAM_Data[index].winning, m_nTEAM_Sort, PennantData.GetInstance().m_TEAM_Data[index].mask);

        }, 1f);

        // Scrolls toward the first masked row. Rows before the last two use (i - 2) / 4, and the
        // last two use i / 4. With 10 teams, i = 5 gives 0.75, i = 9 gives 2.25, and i = 0 gives
        // -0.5, each passed to the scroll bar as computed.
        for(int i=0;i<PennantData.GetInstance().m_TEAM_Data.Count;i++)
        {
            if(PennantData.GetInstance().m_TEAM_Data[i].mask)
            {
                if (i < (PennantData.GetInstance().m_TEAM_Data.Count - 2))
                {
                    m_TEAM_DraggList.verticalScrollBar.value = 1;
                    m_TEAM_DraggList.verticalScrollBar.value = ((float)i - 2) / 4.0f;
                }
                else
                {
                    m_TEAM_DraggList.verticalScrollBar.value = 1;
                    m_TEAM_DraggList.verticalScrollBar.value = i / 4.0f;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Row count comes from the list itself, so it follows however many teams Init_TEAM_Data
    /// covered. _sortIndex decides the last flag of each row and defaults to 1.
    /// </summary>
    private void Init_ALLPI_DraggList(int _sortIndex = 1)
    {
        int nNum = m_ALLPI_Data.Count;

        if (m_ALLPI_DraggList.TemplatePrefab == null)
        {
            m_ALLPI_DraggList.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/RecordRankList");
        }

        m_ALLPI_DraggList.Init(nNum, delegate(UIListItem item, int index)
        {
            m_ALLPI_List = item.Target.GetComponent<RecordRankList>();
            m_ALLPI_List.transform.name = index.ToString();
            m_ALLPI_List.transform.localScale = Vector3.one;
            // Passes the row's bInning only when the list is in key 0, the ERA order that groups
            // by that flag, and true otherwise. Mask comes from each row, unlike the own-team
            // list.
            m_ALLPI_List.SetType_0_List(index + 1, m_ALLPI_Data[index].playerName, m_ALLPI_Data[index].pos, m_ALLPI_Data[index].teamName, m_ALLPI_Data[index].ear, m_ALLPI_Data[index].hold, m_ALLPI_Data[index].k, m_ALLPI_Data[index].w, m_ALLPI_Data[index].sv, m_nALLPI_Sort, m_ALLPI_Data[index].mask, _sortIndex == 0 ? m_ALLPI_Data[index].bInning : true);

        }, 1f);
    }

    /// <summary>
    /// Batter counterpart of Init_ALLPI_DraggList. Its key 0 is avg_Sort, which is the batter
    /// comparator that groups by bInning.
    /// </summary>
    private void Init_ALLBI_DraggList(int _sortIndex = 1)
    {
        int nNum = 0;
        nNum = m_ALLBI_Data.Count;

        if (m_ALLBI_DraggList.TemplatePrefab == null)
        {
            m_ALLBI_DraggList.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/RecordRankList");
        }

        m_ALLBI_DraggList.Init(nNum, delegate(UIListItem item, int index)
        {
            m_ALLBI_List = item.Target.GetComponent<RecordRankList>();
            m_ALLBI_List.transform.name = index.ToString();
            m_ALLBI_List.transform.localScale = Vector3.one;
            m_ALLBI_List.SetType_1_List(index + 1, m_ALLBI_Data[index].playerName, m_ALLBI_Data[index].pos, m_ALLBI_Data[index].teamName, m_ALLBI_Data[index].avg, m_ALLBI_Data[index].hit, m_ALLBI_Data[index].hr, m_ALLBI_Data[index].rbi, m_ALLBI_Data[index].sb, m_nALLBI_Sort, m_ALLBI_Data[index].mask, _sortIndex == 0 ? m_ALLBI_Data[index].bInning : true);

        }, 1f);
    }

    /// <summary>
    /// Shows one tab and hides the others. A button press uses the number in the button's name,
    /// while a null button picks tab 1 when m_nRecordState is 0 and tab 2 otherwise.
    /// </summary>
    private void TabButton(GameObject _Button)
    {
        int m_nIndex = 1;

        if (m_bPage)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        }
        // Set after the check, so only the first call, the one from Start, plays no sound.
        m_bPage = true;

        if (_Button != null)
        {
            // The button's GameObject name must parse as an integer within the tab arrays;
            // int.Parse throws FormatException on any other name.
            m_nIndex = int.Parse(_Button.name);
        }
        else if (MenuDirector.GetInstance().m_nRecordState == 0)
        {
            m_nIndex = 1;
        }
        else
        {
            m_nIndex = 2;
        }

        // m_TabPanel and m_TabEffect are indexed with the button index, so they must be at least
        // as long as m_TabButton.
        for (int i = 0; i < m_TabButton.Length; i++)
        {
            m_TabButton[i].spriteName = string.Format("common_tab_btn_{0}", 1);

            m_TabPanel[i].SetActive(false);
            m_TabEffect[i].SetActive(false);
        }

        m_TabButton[m_nIndex].spriteName = string.Format("common_tab_btn_{0}", 2);

        m_TabPanel[m_nIndex].SetActive(true);
        m_TabEffect[m_nIndex].SetActive(true);
    }

    private void Update()
    {
    }

    /// <summary>
    /// The sound plays before the repeat check, so pressing the active key plays the sound without
    /// re-sorting.
    /// </summary>
    private void Button_PI_Sort(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        if (int.Parse(_Button.name) == m_nPI_Sort)
            return;

        // Puts the previous key's button back to the unselected sprite and the new one to the
        // selected sprite. This relies on PI_Sort_Check having already replaced the initial -1.
        m_PI_SortBtn[m_nPI_Sort].spriteName = "common_select_2";
        m_nPI_Sort = int.Parse(_Button.name);
        m_PI_SortBtn[m_nPI_Sort].spriteName = "common_select_1";

        PI_Sort_Check(m_nPI_Sort);
    }

    /// <summary>
    /// Same flow for the league-wide pitcher list. ALLPI_Sort_Check also passes the new key to the
    /// panel, which switches the qualification flag display.
    /// </summary>
    private void Button_ALLPI_Sort(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        if (int.Parse(_Button.name) == m_nALLPI_Sort)
            return;

        m_ALLPI_SortBtn[m_nALLPI_Sort].spriteName = "common_select_2";
        m_nALLPI_Sort = int.Parse(_Button.name);
        m_ALLPI_SortBtn[m_nALLPI_Sort].spriteName = "common_select_1";

        ALLPI_Sort_Check(m_nALLPI_Sort);
    }


    /// <summary>
    /// Same flow for the own-team batter list, with keys 0 to 4 mapping to the batter comparators.
    /// </summary>
    private void Button_BI_Sort(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        if (int.Parse(_Button.name) == m_nBI_Sort)
            return;

        m_BI_SortBtn[m_nBI_Sort].spriteName = "common_select_2";
        m_nBI_Sort = int.Parse(_Button.name);
        m_BI_SortBtn[m_nBI_Sort].spriteName = "common_select_1";

        BI_Sort_Check(m_nBI_Sort);
    }

    /// <summary>
    /// Same flow for the league-wide batter list.
    /// </summary>
    private void Button_ALLBI_Sort(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        if (int.Parse(_Button.name) == m_nALLBI_Sort)
            return;

        m_ALLBI_SortBtn[m_nALLBI_Sort].spriteName = "common_select_2";
        m_nALLBI_Sort = int.Parse(_Button.name);
        m_ALLBI_SortBtn[m_nALLBI_Sort].spriteName = "common_select_1";

        ALLBI_Sort_Check(m_nALLBI_Sort);
    }

    /// <summary>
    /// Same flow for the standings. Its key was set to 3 in Start, so the first press un-highlights
    /// button 3.
    /// </summary>
    private void Button_TEAM_Sort(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        if (int.Parse(_Button.name) == m_nTEAM_Sort)
            return;

        m_TEAM_SortBtn[m_nTEAM_Sort].spriteName = "common_select_2";
        m_nTEAM_Sort = int.Parse(_Button.name);
        m_TEAM_SortBtn[m_nTEAM_Sort].spriteName = "common_select_1";

        TEAM_Sort_Check(m_nTEAM_Sort);
    }

    /// <summary>
    /// Replaces a -1 key with 0, sorts m_PI_Data in place by the requested key, and rebuilds the
    /// panel so the row callback reads the new order. A key outside 0 to 4 leaves the order
    /// unchanged but still rebuilds.
    /// </summary>
    private void PI_Sort_Check(int index)
    {
        if (m_nPI_Sort == -1)
            m_nPI_Sort = 0;

        switch (index)
        {
            case 0:
                // List.Sort is not stable, but every comparator ends on index, so rows with
                // distinct indices always land in a repeatable order.
                m_PI_Data.Sort(ear_Sort);
                break;
            case 1:
                m_PI_Data.Sort(w_Sort);
                break;
            case 2:
                m_PI_Data.Sort(k_Sort);
                break;
            case 3:
                m_PI_Data.Sort(hold_Sort);
                break;
            case 4:
                m_PI_Data.Sort(sv_Sort);
                break;
        }

        Init_PI_DraggList();
    }

    /// <summary>
    /// Same as PI_Sort_Check for the league-wide list, and it forwards the key so the panel knows
    /// whether to show each row's bInning.
    /// </summary>
    private void ALLPI_Sort_Check(int index)
    {
        if (m_nALLPI_Sort == -1)
            m_nALLPI_Sort = 0;

        switch (index)
        {
            case 0:
                m_ALLPI_Data.Sort(ear_Sort);
                break;
            case 1:
                m_ALLPI_Data.Sort(w_Sort);
                break;
            case 2:
                m_ALLPI_Data.Sort(k_Sort);
                break;
            case 3:
                m_ALLPI_Data.Sort(hold_Sort);
                break;
            case 4:
                m_ALLPI_Data.Sort(sv_Sort);
                break;
        }

        Init_ALLPI_DraggList(index);
    }

    /// <summary>
    /// Batter version: keys 0 to 4 select average, home runs, hits, RBI and steals.
    /// </summary>
    private void BI_Sort_Check(int index)
    {
        if (m_nBI_Sort == -1)
            m_nBI_Sort = 0;

        switch (index)
        {
            case 0:
                m_BI_Data.Sort(avg_Sort);
                break;
            case 1:
                m_BI_Data.Sort(hr_Sort);
                break;
            case 2:
                m_BI_Data.Sort(hit_Sort);
                break;
            case 3:
                m_BI_Data.Sort(rbi_Sort);
                break;
            case 4:
                m_BI_Data.Sort(sb_Sort);
                break;
        }

        Init_BI_DraggList();
    }

    /// <summary>
    /// League-wide batter version, also forwarding the key to its panel.
    /// </summary>
    private void ALLBI_Sort_Check(int index)
    {
        if (m_nALLBI_Sort == -1)
            m_nALLBI_Sort = 0;

        switch (index)
        {
            case 0:
                m_ALLBI_Data.Sort(avg_Sort);
                break;
            case 1:
                m_ALLBI_Data.Sort(hr_Sort);
                break;
            case 2:
                m_ALLBI_Data.Sort(hit_Sort);
                break;
            case 3:
                m_ALLBI_Data.Sort(rbi_Sort);
                break;
            case 4:
                m_ALLBI_Data.Sort(sb_Sort);
                break;
        }

        Init_ALLBI_DraggList(index);
    }

    /// <summary>
    /// Sorts the shared PennantData.m_TEAM_Data in place with PennantData's own comparators, so the
    /// new order stays on the singleton for anything else that reads it. A -1 key becomes 3.
    /// </summary>
    private void TEAM_Sort_Check(int index)
    {
        if (m_nTEAM_Sort == -1)
            m_nTEAM_Sort = 3;

        switch (index)
        {
            case 0:
                PennantData.GetInstance().m_TEAM_Data.Sort(PennantData.GetInstance().win_Sort);
                break;

            case 1:
                PennantData.GetInstance().m_TEAM_Data.Sort(PennantData.GetInstance().draw_Sort);
                break;

            case 2:
                PennantData.GetInstance().m_TEAM_Data.Sort(PennantData.GetInstance().lose_Sort);
                break;

            case 3:
                PennantData.GetInstance().m_TEAM_Data.Sort(PennantData.GetInstance().winning_Sort);
                break;
        }

        Init_TEAM_DraggList();
    }

    /// <summary>
    /// One pitcher row. It is a struct held in a List, so indexing the list returns a copy and rows
    /// are only changed before they are added.
    /// </summary>
    public struct PI_DATA
    {
        public string playerName;
        public string pos;
        public string teamName;
        public float ear;
        public int index;
        public int hold;
        public int k;
        public int w;
        public int sv;
        public int inning;
        public bool bInning;
        public bool mask;
        public int game;
        public int nTest;
        /// <summary>
        /// Blanks the strings, zeroes index, ear, hold, w, sv and inning, clears both flags, and
        /// sets game and nTest to -1.
        /// </summary>
        public void Clear()
        {
            playerName = string.Empty;
            pos = string.Empty;
            teamName = string.Empty;
            index = 0;
            ear = 0.0f;
            hold = 0;
            w = 0;
            sv = 0;
            inning = 0;
            bInning = false;
            mask = false;
            game = -1;
            nTest = -1;
        }
    }

    /// <summary>
    /// ERA order. Qualified rows come first; then ear ascending; then w, k, hold, sv and index,
    /// each descending. It returns 0 only when every compared field matches. For example, a
    /// qualified 4.50 ranks above an unqualified 2.00, and among qualified rows 3.10 ranks above
    /// 3.40.
    /// </summary>
    private int ear_Sort(PI_DATA pNote1, PI_DATA pNote2)
    {
        if (pNote1.bInning && !pNote2.bInning)
            return -1;

        if (!pNote1.bInning && pNote2.bInning)
            return 1;

        // Reached only when both flags match, since unequal flags have already returned.
        if ((pNote1.bInning && pNote2.bInning) || (!pNote1.bInning && !pNote2.bInning))
        {
            // If either ear is NaN, every float comparison here is false and the pair compares as
            // 0.
            if (pNote1.ear < pNote2.ear)
            {
                return -1;
            }
            else if (pNote1.ear > pNote2.ear)
            {
                return 1;
            }
            else if (pNote1.ear == pNote2.ear)
            {
                if (pNote1.w > pNote2.w)
                {
                    return -1;
                }
                else if (pNote1.w < pNote2.w)
                {
                    return 1;
                }
                else if (pNote1.w == pNote2.w)
                {
                    if (pNote1.k > pNote2.k)
                    {
                        return -1;
                    }
                    else if (pNote1.k < pNote2.k)
                    {
                        return 1;
                    }
                    else if (pNote1.k == pNote2.k)
                    {
                        if (pNote1.hold > pNote2.hold)
                        {
                            return -1;
                        }
                        else if (pNote1.hold < pNote2.hold)
                        {
                            return 1;
                        }
                        else if (pNote1.hold == pNote2.hold)
                        {
                            if (pNote1.sv > pNote2.sv)
                            {
                                return -1;
                            }
                            else if (pNote1.sv < pNote2.sv)
                            {
                                return 1;
                            }
                            else if (pNote1.sv == pNote2.sv)
                            {
                                if (pNote1.index > pNote2.index)
                                {
                                    return -1;
                                }
                                else if (pNote1.index < pNote2.index)
                                {
                                    return 1;
                                }
                            }
                        }
                    }
                }
            }
        }



        return 0;
    }

    /// <summary>
    /// Strikeout order. It has no qualification grouping, so bInning does not affect it. The keys
    /// are k descending, ear ascending, then w, hold, sv and index descending.
    /// </summary>
    private int k_Sort(PI_DATA pNote1, PI_DATA pNote2)
    {
        if (pNote1.k > pNote2.k)
        {
            return -1;
        }
        else if (pNote1.k < pNote2.k)
        {
            return 1;
        }
        else if (pNote1.k == pNote2.k)
        {
            if (pNote1.ear < pNote2.ear)
            {
                return -1;
            }
            else if (pNote1.ear > pNote2.ear)
            {
                return 1;
            }
            else if (pNote1.ear == pNote2.ear)
            {
                if (pNote1.w > pNote2.w)
                {
                    return -1;
                }
                else if (pNote1.w < pNote2.w)
                {
                    return 1;
                }
                else if (pNote1.w == pNote2.w)
                {
                    if (pNote1.hold > pNote2.hold)
                    {
                        return -1;
                    }
                    else if (pNote1.hold < pNote2.hold)
                    {
                        return 1;
                    }
                    else if (pNote1.hold == pNote2.hold)
                    {
                        if (pNote1.sv > pNote2.sv)
                        {
                            return -1;
                        }
                        else if (pNote1.sv < pNote2.sv)
                        {
                            return 1;
                        }
                        else if (pNote1.sv == pNote2.sv)
                        {
                            if (pNote1.index > pNote2.index)
                            {
                                return -1;
                            }
                            else if (pNote1.index < pNote2.index)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Win order: w descending, ear ascending, then k, hold, sv and index descending, with no
    /// qualification grouping.
    /// </summary>
    private int w_Sort(PI_DATA pNote1, PI_DATA pNote2)
    {
        if (pNote1.w > pNote2.w)
        {
            return -1;
        }
        else if (pNote1.w < pNote2.w)
        {
            return 1;
        }
        else if (pNote1.w == pNote2.w)
        {
            if (pNote1.ear < pNote2.ear)
            {
                return -1;
            }
            else if (pNote1.ear > pNote2.ear)
            {
                return 1;
            }
            else if (pNote1.ear == pNote2.ear)
            {
                if (pNote1.k > pNote2.k)
                {
                    return -1;
                }
                else if (pNote1.k < pNote2.k)
                {
                    return 1;
                }
                else if (pNote1.k == pNote2.k)
                {
                    if (pNote1.hold > pNote2.hold)
                    {
                        return -1;
                    }
                    else if (pNote1.hold < pNote2.hold)
                    {
                        return 1;
                    }
                    else if (pNote1.hold == pNote2.hold)
                    {
                        if (pNote1.sv > pNote2.sv)
                        {
                            return -1;
                        }
                        else if (pNote1.sv < pNote2.sv)
                        {
                            return 1;
                        }
                        else if (pNote1.sv == pNote2.sv)
                        {
                            if (pNote1.index > pNote2.index)
                            {
                                return -1;
                            }
                            else if (pNote1.index < pNote2.index)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Save order: sv descending, ear ascending, then w, k, hold and index descending.
    /// </summary>
    private int sv_Sort(PI_DATA pNote1, PI_DATA pNote2)
    {
        if (pNote1.sv > pNote2.sv)
        {
            return -1;
        }
        else if (pNote1.sv < pNote2.sv)
        {
            return 1;
        }
        else if (pNote1.sv == pNote2.sv)
        {
            if (pNote1.ear < pNote2.ear)
            {
                return -1;
            }
            else if (pNote1.ear > pNote2.ear)
            {
                return 1;
            }
            else if (pNote1.ear == pNote2.ear)
            {
                if (pNote1.w > pNote2.w)
                {
                    return -1;
                }
                else if (pNote1.w < pNote2.w)
                {
                    return 1;
                }
                else if (pNote1.w == pNote2.w)
                {
                    if (pNote1.k > pNote2.k)
                    {
                        return -1;
                    }
                    else if (pNote1.k < pNote2.k)
                    {
                        return 1;
                    }
                    else if (pNote1.k == pNote2.k)
                    {
                        if (pNote1.hold > pNote2.hold)
                        {
                            return -1;
                        }
                        else if (pNote1.hold < pNote2.hold)
                        {
                            return 1;
                        }
                        else if (pNote1.hold == pNote2.hold)
                        {
                            if (pNote1.index > pNote2.index)
                            {
                                return -1;
                            }
                            else if (pNote1.index < pNote2.index)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Hold order: hold descending, ear ascending, then w, k, sv and index descending.
    /// </summary>
    private int hold_Sort(PI_DATA pNote1, PI_DATA pNote2)
    {
        if (pNote1.hold > pNote2.hold)
        {
            return -1;
        }
        else if (pNote1.hold < pNote2.hold)
        {
            return 1;
        }
        else if (pNote1.hold == pNote2.hold)
        {
            if (pNote1.ear < pNote2.ear)
            {
                return -1;
            }
            else if (pNote1.ear > pNote2.ear)
            {
                return 1;
            }
            else if (pNote1.ear == pNote2.ear)
            {
                if (pNote1.w > pNote2.w)
                {
                    return -1;
                }
                else if (pNote1.w < pNote2.w)
                {
                    return 1;
                }
                else if (pNote1.w == pNote2.w)
                {
                    if (pNote1.k > pNote2.k)
                    {
                        return -1;
                    }
                    else if (pNote1.k < pNote2.k)
                    {
                        return 1;
                    }
                    else if (pNote1.k == pNote2.k)
                    {
                        if (pNote1.sv > pNote2.sv)
                        {
                            return -1;
                        }
                        else if (pNote1.sv < pNote2.sv)
                        {
                            return 1;
                        }
                        else if (pNote1.sv == pNote2.sv)
                        {
                            if (pNote1.index > pNote2.index)
                            {
                                return -1;
                            }
                            else if (pNote1.index < pNote2.index)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// One batter row. It is also a struct, so the same copy-on-read rule applies when it is taken
    /// from the lists.
    /// </summary>
    public struct BI_DATA
    {
        public string playerName;
        public string pos;
        public string teamName;
        /// <summary>
        /// Filled from the AB record, and it is the value compared with game * 1.1 for
        /// qualification.
        /// </summary>
        public int pa;
        public int hab;
        public float avg;
        public float hit;
        public int index;
        public int hr;
        public int rbi;
        public int sb;
        public int game;
        public int inning;
        /// <summary>
        /// Set to false for every league-wide row in Init_TEAM_Data; it is separate from the hab
        /// count above.
        /// </summary>
        public bool HAB;
        public bool bInning;
        public bool mask;
        public void Clear()
        {
            playerName = string.Empty;
            pos = string.Empty;
            teamName = string.Empty;
            index = 0;
            hab = 0;
            avg = 0.0f;
            hit = 0.0f;
            hr = 0;
            rbi = 0;
            sb = 0;
            inning = 0;
            game = 0;
            HAB = false;
            bInning = false;
            mask = false;
        }
    }

    /// <summary>
    /// Average order. Qualified rows come first, then avg, hr, hit, rbi, sb and index, all
    /// descending. For example, a qualified .280 ranks above an unqualified .350.
    /// </summary>
    private int avg_Sort(BI_DATA pNote1, BI_DATA pNote2)
    {
        if (pNote1.bInning && !pNote2.bInning)
            return -1;

        if (!pNote1.bInning && pNote2.bInning)
            return 1;

        // Only pairs with matching flags reach this point, because unequal flags have already
        // returned.
        if ((pNote1.bInning && pNote2.bInning) || (!pNote1.bInning && !pNote2.bInning))
        {
            if (pNote1.avg > pNote2.avg)
            {
                return -1;
            }
            else if (pNote1.avg < pNote2.avg)
            {
                return 1;
            }
            else if (pNote1.avg == pNote2.avg)
            {
                if (pNote1.hr > pNote2.hr)
                {
                    return -1;
                }
                else if (pNote1.hr < pNote2.hr)
                {
                    return 1;
                }
                else if (pNote1.hr == pNote2.hr)
                {
                    if (pNote1.hit > pNote2.hit)
                    {
                        return -1;
                    }
                    else if (pNote1.hit < pNote2.hit)
                    {
                        return 1;
                    }
                    else if (pNote1.hit == pNote2.hit)
                    {
                        if (pNote1.rbi > pNote2.rbi)
                        {
                            return -1;
                        }
                        else if (pNote1.rbi < pNote2.rbi)
                        {
                            return 1;
                        }
                        else if (pNote1.rbi == pNote2.rbi)
                        {
                            if (pNote1.sb > pNote2.sb)
                            {
                                return -1;
                            }
                            else if (pNote1.sb < pNote2.sb)
                            {
                                return 1;
                            }
                            else if (pNote1.sb == pNote2.sb)
                            {
                                if (pNote1.index > pNote2.index)
                                {
                                    return -1;
                                }
                                else if (pNote1.index < pNote2.index)
                                {
                                    return 1;
                                }
                            }
                        }
                    }
                }
            }
        }



        return 0;
    }

    /// <summary>
    /// Home run order: hr, avg, hit, rbi, sb, then index, all descending, with no qualification
    /// grouping.
    /// </summary>
    private int hr_Sort(BI_DATA pNote1, BI_DATA pNote2)
    {
        if (pNote1.hr > pNote2.hr)
        {
            return -1;
        }
        else if (pNote1.hr < pNote2.hr)
        {
            return 1;
        }
        else if (pNote1.hr == pNote2.hr)
        {
            if (pNote1.avg > pNote2.avg)
            {
                return -1;
            }
            else if (pNote1.avg < pNote2.avg)
            {
                return 1;
            }
            else if (pNote1.avg == pNote2.avg)
            {
                if (pNote1.hit > pNote2.hit)
                {
                    return -1;
                }
                else if (pNote1.hit < pNote2.hit)
                {
                    return 1;
                }
                else if (pNote1.hit == pNote2.hit)
                {
                    if (pNote1.rbi > pNote2.rbi)
                    {
                        return -1;
                    }
                    else if (pNote1.rbi < pNote2.rbi)
                    {
                        return 1;
                    }
                    else if (pNote1.rbi == pNote2.rbi)
                    {
                        if (pNote1.sb > pNote2.sb)
                        {
                            return -1;
                        }
                        else if (pNote1.sb < pNote2.sb)
                        {
                            return 1;
                        }
                        else if (pNote1.sb == pNote2.sb)
                        {
                            if (pNote1.index > pNote2.index)
                            {
                                return -1;
                            }
                            else if (pNote1.index < pNote2.index)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// RBI order: rbi, avg, hr, hit, sb, then index, all descending.
    /// </summary>
    private int rbi_Sort(BI_DATA pNote1, BI_DATA pNote2)
    {
        if (pNote1.rbi > pNote2.rbi)
        {
            return -1;
        }
        else if (pNote1.rbi < pNote2.rbi)
        {
            return 1;
        }
        else if (pNote1.rbi == pNote2.rbi)
        {
            if (pNote1.avg > pNote2.avg)
            {
                return -1;
            }
            else if (pNote1.avg < pNote2.avg)
            {
                return 1;
            }
            else if (pNote1.avg == pNote2.avg)
            {
                if (pNote1.hr > pNote2.hr)
                {
                    return -1;
                }
                else if (pNote1.hr < pNote2.hr)
                {
                    return 1;
                }
                else if (pNote1.hr == pNote2.hr)
                {
                    if (pNote1.hit > pNote2.hit)
                    {
                        return -1;
                    }
                    else if (pNote1.hit < pNote2.hit)
                    {
                        return 1;
                    }
                    else if (pNote1.hit == pNote2.hit)
                    {
                        if (pNote1.sb > pNote2.sb)
                        {
                            return -1;
                        }
                        else if (pNote1.sb < pNote2.sb)
                        {
                            return 1;
                        }
                        else if (pNote1.sb == pNote2.sb)
                        {
                            if (pNote1.index > pNote2.index)
                            {
                                return -1;
                            }
                            else if (pNote1.index < pNote2.index)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Stolen base order: sb, avg, hr, hit, rbi, then index, all descending.
    /// </summary>
    private int sb_Sort(BI_DATA pNote1, BI_DATA pNote2)
    {
        if (pNote1.sb > pNote2.sb)
        {
            return -1;
        }
        else if (pNote1.sb < pNote2.sb)
        {
            return 1;
        }
        else if (pNote1.sb == pNote2.sb)
        {
            if (pNote1.avg > pNote2.avg)
            {
                return -1;
            }
            else if (pNote1.avg < pNote2.avg)
            {
                return 1;
            }
            else if (pNote1.avg == pNote2.avg)
            {
                if (pNote1.hr > pNote2.hr)
                {
                    return -1;
                }
                else if (pNote1.hr < pNote2.hr)
                {
                    return 1;
                }
                else if (pNote1.hr == pNote2.hr)
                {
                    if (pNote1.hit > pNote2.hit)
                    {
                        return -1;
                    }
                    else if (pNote1.hit < pNote2.hit)
                    {
                        return 1;
                    }
                    else if (pNote1.hit == pNote2.hit)
                    {
                        if (pNote1.rbi > pNote2.rbi)
                        {
                            return -1;
                        }
                        else if (pNote1.rbi < pNote2.rbi)
                        {
                            return 1;
                        }
                        else if (pNote1.rbi == pNote2.rbi)
                        {
                            if (pNote1.index > pNote2.index)
                            {
                                return -1;
                            }
                            else if (pNote1.index < pNote2.index)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Hit order: hit, then sb before avg, then hr, rbi and index, all descending. Equal hits are
    /// decided by steals before average.
    /// </summary>
    private int hit_Sort(BI_DATA pNote1, BI_DATA pNote2)
    {
        if (pNote1.hit > pNote2.hit)
        {
            return -1;
        }
        else if (pNote1.hit < pNote2.hit)
        {
            return 1;
        }
        else if (pNote1.hit == pNote2.hit)
        {
            if (pNote1.sb > pNote2.sb)
            {
                return -1;
            }
            else if (pNote1.sb < pNote2.sb)
            {
                return 1;
            }
            else if (pNote1.sb == pNote2.sb)
            {
                if (pNote1.avg > pNote2.avg)
                {
                    return -1;
                }
                else if (pNote1.avg < pNote2.avg)
                {
                    return 1;
                }
                else if (pNote1.avg == pNote2.avg)
                {
                    if (pNote1.hr > pNote2.hr)
                    {
                        return -1;
                    }
                    else if (pNote1.hr < pNote2.hr)
                    {
                        return 1;
                    }
                    else if (pNote1.hr == pNote2.hr)
                    {
                        if (pNote1.rbi > pNote2.rbi)
                        {
                            return -1;
                        }
                        else if (pNote1.rbi < pNote2.rbi)
                        {
                            return 1;
                        }
                        else if (pNote1.rbi == pNote2.rbi)
                        {
                            if (pNote1.index > pNote2.index)
                            {
                                return -1;
                            }
                            else if (pNote1.index < pNote2.index)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Plays the sound, clears the shop flag, shows the busy indicator and starts the player-list
    /// web request. It does not change the view itself.
    /// </summary>
    private void CallBackScout()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        MenuDirector.GetInstance().m_bShopPage = false;

        Indicator.GetInstance().Active();

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERLIST);

    }

    /// <summary>
    /// Shows the busy indicator and switches to the TEAM view through ViewManager.
    /// </summary>
    private void CallBackShop()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        Indicator.GetInstance().Active();

        ViewManager.GetInstance().ChangeView(eMANU.TEAM);
    }

    /// <summary>
    /// Shows the busy indicator before the sound and returns to the previous view through
    /// ViewManager.
    /// </summary>
    private void CallBackReturnBtn()
    {
        Indicator.GetInstance().Active();

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        ViewManager.GetInstance().SetPrevView();
    }

}
