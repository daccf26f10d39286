/*
 * Score banner that shows both teams' logos, names and runs and pops up for a fixed time when a
 * team scores. setTeam fills both sides and places the team mark. setVisible(true, type) resets
 * the timer, restarts the effects and animates the scoring side's score. Update then counts time
 * and hides the banner once the 2.5 second limit passes, and isEndTime lets callers poll for that
 * end.
 */
using UnityEngine;
using Data_Base;
using GameManager;
using UIManager;
using Util;
using Network_Web;

public class UI_ScorePlus : MonoBehaviour
{
    public UITexture[] Team_logo;
    public UILabel[] Team_Name;
    public UILabel[] Team_Score;
	public UISprite MyTeamMark;
	public GameObject[] m_effect;


    float m_time = 0;
    /// <summary>
    /// Stays 0 until setVisible(true) sets it to 2.5 seconds.
    /// </summary>
    float m_endTime = 0;
    public bool m_bVisible;

    // Use this for initialization
    void Start()
    {
        m_time = 0;
        m_endTime = 0;
        
    }

    // Update is called once per frame
    void Update()
    {
        // Time is counted only while visible, and the banner hides itself once the count passes
        // m_endTime.
        if (m_bVisible == true)
        {
            m_time += Time.deltaTime;
            if (m_time > m_endTime)
                setVisible(false);
        }
    }

    public void setTeam()
    {
        for (int i = 0; i < 2; i++)
        {
            // XOR with the away index picks the team. If the away index is 1, slot 0 shows team 1
            // and slot 1 shows team 0; if it is 0, slots and teams match.
            int nIndex = GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex ^ i;
            TeamInfo stTeamInfo = GameManager.MatchManager.GetInstance().Match_Get_Team(nIndex);
            Team_logo[i].mainTexture = CB_Util.GetInstance().Get_UITeamLogoTexture(stTeamInfo.teamLogo);
            Team_Name[i].text = stTeamInfo.teamName;
            Team_Score[i].text = string.Format("{0}", GameManager.MatchManager.GetInstance().Match_Get_Score(nIndex, (int)EnumList.Info.iRUN));
        }

		// The mark goes to the left slot (x -240) when the away index is 0 and to the right slot
		// (x 240) otherwise.
		if( GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex == 0 )
			MyTeamMark.transform.localPosition = new Vector3(-240,-66,0);
		else
			MyTeamMark.transform.localPosition = new Vector3(240,-66,0);
    }

    public void setScore(int _type)
    {
        int AWAYHOME = GameManager.MatchManager.GetInstance().Match_Get_AWAYHOME(_type);
        Team_Score[AWAYHOME].text = string.Format("{0}", GameManager.MatchManager.GetInstance().Match_Get_Score(_type, (int)EnumList.Info.iRUN));
    }

    public void setVisible(bool _flag, int _type = 0)
    {
        // Computed even when hiding; only the show path uses it, to choose which score label and
        // effect side to use.
        int AWAYHOME = GameManager.MatchManager.GetInstance().Match_Get_AWAYHOME(_type);
        
        m_bVisible = _flag;
        if (_flag)
        {
            gameObject.SetActive(true);
            m_time = 0;
            transform.localPosition = new Vector3(0, 0, 0);
            m_endTime = 2.5f;


			// Turning each effect off and then on restarts it even if it was already active.
			m_effect[0].SetActive(false);
			m_effect[0].SetActive(true);
			m_effect[1].SetActive(false);
			m_effect[1].SetActive(true);

			if(AWAYHOME == 0) {
				m_effect[1].transform.localPosition = new Vector3(-98,0,0);
			} else {
				m_effect[1].transform.localPosition = new Vector3(98,0,0);
			}

            Team_Score[AWAYHOME].GetComponent<TweenScale>().PlayForward();
            Team_Score[AWAYHOME].text = string.Format("{0}", GameManager.MatchManager.GetInstance().Match_Get_Score(_type, (int)EnumList.Info.iRUN));
        }
        else
        {
            gameObject.SetActive(false);
            // Hiding also moves the banner to y 500.
            transform.localPosition = new Vector3(0, 500, 0);

			m_effect[0].SetActive(false);
			m_effect[1].SetActive(false);
        }
    }

    public bool getVisible()
    {
        return m_bVisible;
    }

    public bool isEndTime()
    {
        // A hidden banner reports its time as over, so a caller waiting on it does not wait.
        if (m_bVisible)
            return m_time > m_endTime;
        else
            return true;
    }
}
