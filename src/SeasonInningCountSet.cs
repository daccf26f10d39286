/*
 * Lets the player pick an inning count and a full-count option from two popup lists for season
 * play, restores and saves that pair through PlayerPrefs, and shows the point reward range it
 * earns. Start fills both lists and calls Initialize, which loads the saved pair, applies the
 * inning lock, pushes the values into the lists through Set_InningAndFullCount and then runs
 * SetReward. The popup callbacks map the chosen text back to m_nInning and m_nFullCount. The
 * GetSever methods turn those values into bytes, using 255 for any value they do not cover.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Data_Base;
using Network_Web;

public class SeasonInningCountSet : MonoBehaviour
{
    public UIPopupList m_InningList;
    public UIPopupList m_CountList;

	public UILabel m_RewardTextLabel;
	public UILabel m_Reward;

	public UILabel m_InningLock;
	public UILabel m_CountLock;

	/// <summary>
	/// Compared against m_InningList.value in SelectInningType, where the position of the matching
	/// entry becomes an inning count through GetInning(int), so order matters: entries 0, 1 and 2
	/// give 1, 3 and 12 innings.
	/// </summary>
	private string[] m_strPopupTemp = BpTextResourceManager.GetInstance().GetStringArrayWithKey("SingleModePage_text36", 3);
	/// <summary>
	/// The matching entry's index is stored directly as m_nFullCount, so entries 0, 1 and 2 stand
	/// for full-count values 0, 1 and 2.
	/// </summary>
	private string[] m_strPopupTemp2 = BpTextResourceManager.GetInstance().GetStringArrayWithKey("SingleModePage_text6_1", 3);

	public GameObject m_InningBox;
	public GameObject m_FullCountBox;

	public GameObject m_ActiveOn;
	public GameObject m_ActiveOff;

	private bool m_bInningSound = false;
	private bool m_bFullCountSound = false;
	private bool bInningType = false;
	private bool bFullType = false;

    public bool m_bInningLock = false;

	private int m_nInning;
	private int m_nFullCount = 1;


    void Start()
	{
		m_RewardTextLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text54");

		Util.Utility.GetInstance().SetLabel(m_ActiveOn, "SingleModePage_label17", "SingleModePage_label17", null);
		Util.Utility.GetInstance().SetLabel(m_ActiveOn, "SingleModePage_label18", "SingleModePage_label18", null);

		Util.Utility.GetInstance().SetLabel(m_ActiveOff, "SingleModePage_label17", "SingleModePage_label17", null);
		Util.Utility.GetInstance().SetLabel(m_ActiveOff, "SingleModePage_label18", "SingleModePage_label18", null);

			// Adds three entries to each list in key order, which is the order the index lookups
			// in the Select methods and Set_InningAndFullCount assume.
			for (var i = 0; i < 3; i++)
			{
				string strText = string.Format("SingleModePage_text{0}", (36 + i));
				m_InningList.AddItem(BpTextResourceManager.GetInstance().GetStringWithKey(strText));
				strText = string.Format("SingleModePage_text6_{0}", (1 + i));
				m_CountList.AddItem(BpTextResourceManager.GetInstance().GetStringWithKey(strText));
			}
        
        Initialize();
    }

    void Update()
    {

    }

    // 초기화.
    public void Initialize()
    {
		// Both branches read the keys SaveInningFullCount writes; only the default for a missing
		// full-count differs, 0 for the tw locale and 1 elsewhere.
		if(Game_Setting.Get_Local() == "tw")
        {
            m_nInning = PlayerPrefs.GetInt("pvpinning", 1);
            m_nFullCount = PlayerPrefs.GetInt("pvpfullcount", 0);
		}
		else
        {
            m_nInning = PlayerPrefs.GetInt("pvpinning", 1);
            m_nFullCount = PlayerPrefs.GetInt("pvpfullcount", 1);
        }

        // With the lock on, the saved inning is overridden to 1 and the inning list stops taking
        // input.
        if (m_bInningLock == true)
        {
            m_nInning = 1;

            m_InningList.GetComponent<UIButton>().enabled = false;
            m_InningList.GetComponent<BoxCollider>().enabled = false;

            ObjectTools.findChild(m_ActiveOn, "Inning").GetComponent<UISprite>().GrayScale(true);
            ObjectTools.findChild(m_ActiveOn, "InningTri").GetComponent<UISprite>().GrayScale(true);
        }

        Set_InningAndFullCount();
        SetReward();

        m_ActiveOff.SetActive(true);

		ObjectTools.findChild(m_ActiveOff, "Inning").GetComponent<UISprite>().GrayScale(true);
		ObjectTools.findChild(m_ActiveOff, "InningTri").GetComponent<UISprite>().GrayScale(true);
		ObjectTools.findChild(m_ActiveOff, "FullCount").GetComponent<UISprite>().GrayScale(true);
		ObjectTools.findChild(m_ActiveOff, "FullCountTri").GetComponent<UISprite>().GrayScale(true);

        // Locked layout: the inning triangle is hidden and the count label is shifted, in both the
        // active and inactive groups.
        if (m_bInningLock == true)
        {
			ObjectTools.findChild(m_ActiveOn, "3_InningCnt").transform.localPosition = new Vector3(1.5f, 11.0f, 0.0f);
			ObjectTools.findChild(m_ActiveOff, "3_InningCnt").transform.localPosition = new Vector3(1.5f, 11.0f, 0.0f);

			ObjectTools.findChild(m_ActiveOn, "InningTri").SetActive(false);
			ObjectTools.findChild(m_ActiveOff, "InningTri").SetActive(false);
        }
    }

    // 이닝 조건 종류 설정.
    public void SelectInningType()
    {
		if (m_bInningSound == true)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

		m_bInningSound = true;

        // The first call only arms the sound and type flags and returns, so the first selection
        // event is neither heard nor applied; every later call plays the click and maps the list
        // text back to an inning.
        if (bInningType == false)
        {
            bInningType = true;
            return;
        }

        // Matching is by displayed text; if no entry matches, m_nInning and the reward stay
        // unchanged.
        for (var i = 0; i < m_strPopupTemp.Length; i++)
        {
            if (m_strPopupTemp[i] == m_InningList.value)
            {
                m_nInning = GetInning(i);
                
                SetReward();

				m_InningLock.text = m_InningList.value;

                break;
            }
        }

    }

    // 벤치클리어 조건 설정,
    public void SelectFullCountType()
    {
		if (m_bFullCountSound == true)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

		m_bFullCountSound = true;

        // Same first-call skip as SelectInningType.
        if (bFullType == false)
        {
            bFullType = true;
            return;
        }

        for (var i = 0; i < m_strPopupTemp2.Length; i++)
        {
            if (m_strPopupTemp2[i] == m_CountList.value)
            {
                // Stores the entry index itself, 0 to 2.
                m_nFullCount = i;

                SetReward();
				m_CountLock.text = m_CountList.value;

                break;
            }
        }

    }

	public void SortSound()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
	}

    public void InitTransform_Inning()
    {
        GameObject goParent = ObjectTools.findChild(m_InningBox, "Drop-down List");
        if (goParent != null)
        {
            goParent.GetComponent<Transform>().localPosition = new Vector3(6.0f, 73.6f);
        }
    }

    public void InitTransform_FullCount()
    {
        GameObject goParent = ObjectTools.findChild(m_FullCountBox, "Drop-down List");
        if (goParent != null)
        {
			goParent.GetComponent<Transform>().localPosition = new Vector3(0.1f, 130.5f);
        }
    }

	// 보상체크.
	public void SetReward()
	{
		// There is no reward range for 12 innings or full-count 2, so the label is cleared
		// instead.
		if (m_nInning > 3 || m_nFullCount > 1)
		{
			m_Reward.text = string.Empty;
			return ;
		}
		float nMinPoint = 0;
		float nMaxPoint = 0;

		int nCoderIndex = 0;
		int nSecCnt = 4;

		// Base slots: four per full-count option and two per inning, min then max. For example,
		// full-count 0 with 3 innings gives (1-0)*4 + 1*2 = 6, so min is param 6 and max is param
		// 7, while full-count 1 with 1 inning gives slot 0.
		nCoderIndex += (1 - m_nFullCount) * nSecCnt;
		nCoderIndex += GetDBInning() * 2;

		nMinPoint += Database.GetInstance().m_stParameter.nSeasonModeParam[nCoderIndex];
		nMaxPoint += Database.GetInstance().m_stParameter.nSeasonModeParam[nCoderIndex + 1];

		// The grade bonus starts at slot 8, so grade 1 reads slot 8 and grade 2 reads slot 9; the
		// same value is added to both ends of the range.
		nCoderIndex = 8 + (Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1);

		nMinPoint += Database.GetInstance().m_stParameter.nSeasonModeParam[nCoderIndex];
		nMaxPoint += Database.GetInstance().m_stParameter.nSeasonModeParam[nCoderIndex];

		m_Reward.text = string.Format("{0}~{1}", nMinPoint, nMaxPoint);
	}

    private void Set_InningAndFullCount()
	{
		// Accepts 1 to 12, but GetDBInning only knows 1, 3 and 12, so any other value in range
		// shows entry 0 while m_nInning keeps its value.
		if (m_nInning < 1 || m_nInning > 12)
			m_nInning = 1;				// 1이닝 기본값.
		
		m_InningList.value = m_strPopupTemp[GetDBInning()];
		m_InningLock.text = m_strPopupTemp[GetDBInning()];

		// A value outside 0 to 2 resets to 1, which keeps the index inside the three-entry text
		// array.
		if (m_nFullCount < 0 || m_nFullCount > 2)
			m_nFullCount = 1;			// 0볼넷 기본값.
		
		m_CountList.value = m_strPopupTemp2[m_nFullCount];
		m_CountLock.text = m_strPopupTemp2[m_nFullCount];
	}

	public void SetInningAndFullCount(int nInning, int nFullCount)
	{
		m_nInning = nInning;
		m_nFullCount = nFullCount;

		Set_InningAndFullCount();
		SetReward();
	}

	public int GetInning()
	{
		return m_nInning;
	}

	public int GetFullCount()
	{
		return m_nFullCount;
	}

	public void InitWholeSetting()
	{
		// Narrower than Set_InningAndFullCount: innings above 3 drop back to 1 and full-count 2
		// becomes 0, so SetReward then fills the range instead of clearing it.
		if (m_nInning < 1 || m_nInning > 3)
			m_nInning = 1;				// 1이닝 기본값.

		if (m_nFullCount > 1)
			m_nFullCount = 0;

		Set_InningAndFullCount();
		SetReward();
	}

	public byte GetSeverInning()
	{
		// Only 1 and 3 pass through; 12 or anything else becomes 255.
		switch (m_nInning)
		{
			case 1: return 1;
			case 3: return 3;
		}

		return 255;
	}

	public byte GetSeverFullCount()
	{
		// Only 0 and 1 pass through; 2 or anything else becomes 255.
		switch (m_nFullCount)
		{
			case 0: return 0;
			case 1: return 1;
		}

		return 255;
	}

	public void SaveInningFullCount()
	{
		// These keys match the ones Initialize reads.
		PlayerPrefs.SetInt("pvpinning", m_nInning);
		PlayerPrefs.SetInt("pvpfullcount", m_nFullCount);
	}

	/// <summary>
	/// Maps a popup index to an inning count; an unknown index gives 0.
	/// </summary>
	private int GetInning(int nIndex)
	{
		switch (nIndex)
		{
			case 0: return 1;
			case 1: return 3;
			case 2: return 12;
		}

		return 0;
	}

	/// <summary>
	/// Inverse of GetInning(int), giving the popup entry and reward row; unknown counts fall to 0,
	/// the 1-inning row.
	/// </summary>
	private int GetDBInning()
	{
		switch (m_nInning)
		{
			case 1: return 0;
			case 3: return 1;
			case 12: return 2;
		}

		return 0;
	}
}
