/*
 * Shows the team league's current mid-season goal as a title, the goal's name and a progress
 * count. The panel hides itself outside team league matches, or once the season's games are done
 * and the golden glove state is 2. A static instance is set in Start and otherwise found in the
 * scene on demand.
 */
using UIManager;
using UnityEngine;
using Data_Base;
using Util;
using GameManager;

public class UI_MiddlePurpose : MonoBehaviour
{
    public UILabel[] m_Text = null;

    private static UI_MiddlePurpose pInstance = null;
    /// <summary>
    /// Before Start has run this looks up the component that is attached to an object in the
    /// scene.
    /// </summary>
    public static UI_MiddlePurpose GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = FindObjectOfType<UI_MiddlePurpose>();
        }
        return pInstance;
    }

    private void Start()
    {
        pInstance = this;
    }

    private void Update()
    {

    }

    public void Reflashed_MiddlePurpose()
    {
        if (MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE)
        {
            PennantData pPennantData = PennantData.GetInstance();
            PlayerData pPlayerData = PlayerData.GetInstance();
            TeamLeagueData pTLData = TeamLeagueData.GetInstance();

            int nTotalGame = pPennantData.m_stSchedule.m_nMaxGoldendGloveWeeks[pPennantData.m_stSchedule.difficulty];
            int nRemainGame = Utility.G_GetInt(pPennantData.m_stSchedule.game);
            // Hides the panel once the game value reaches the total for the schedule's difficulty
            // and the golden glove state is 2.
            if(nRemainGame >= nTotalGame && pTLData.m_stTeamLeagueData.nGoldenGloveState == 2) 
            {
                if(this.gameObject != null)
                    this.gameObject.SetActive(false);
                return;
            }

            //--- Get Current Middle Purpose
            int nYear = pPennantData.m_stSchedule.myYear-1;
            // The year index is clamped only from above, so the last year's goals are reused past
            // the end of the data.
            if( nYear >= pPlayerData.m_stMiddlePurposeData.Count )
                nYear = pPlayerData.m_stMiddlePurposeData.Count-1;
            // nIndex counts goals across years, and the offset is the current year's goal count
            // times the year index. With 5 goals a year in year 3, the offset is 10 and nIndex 12
            // selects entry 2.
            int nOffset = pPlayerData.m_stMiddlePurposeData[nYear].stMiddle.Count * nYear;
            int nIndex = pTLData.m_stTeamLeagueData.stMiddlePurpose.nIndex;
            if(nIndex < 0)
            {
                this.gameObject.SetActive(false);
                return;
            }

            int nProgress = pTLData.m_stTeamLeagueData.stMiddlePurpose.nProgress;
            if(nProgress < 0) nProgress = 0;

            // Progress is the pennant count for the player's team plus the stored progress, shown
            // as "(current/goal)" with negatives raised to 0.
            int nCurrent = pPennantData.Get_MiddlePurposeCount(MatchManager.GetInstance().Match_Get_MYTeam(), false);
            nCurrent += nProgress;

            int nGoal = pTLData.m_stTeamLeagueData.stMiddlePurpose.nCount;

            string strPurpose = pPlayerData.m_stMiddlePurposeData[nYear].stMiddle[nIndex - nOffset].strName;

            m_Text[0].text = BpTextResourceManager.GetInstance().GetStringWithKey( "MIDDLEPURPOSE_TITLE");
            m_Text[1].text = strPurpose;

            if(nCurrent<0) nCurrent=0;
            m_Text[2].text = string.Format( "({0}/{1})", nCurrent, nGoal);
        }
        else
        {
            if(this.gameObject != null)
                this.gameObject.SetActive(false);
        }
    }
}
