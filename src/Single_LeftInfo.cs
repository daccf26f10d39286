/*
 * Rotates batter and pitcher leader displays and shows the current mid-season goal. Init clears
 * four parallel lists, and Set_PlayerKing appends one colour-tagged name plus team number to the
 * batter or pitcher pair. The first Draw_PlayerKing call starts the rotation. Update then redraws
 * about every two seconds and advances the shared index m_nLoop, wrapping it at the pitcher count.
 * Set_MiddlePurpose reads league and player data to show either the active goal with its progress
 * or an all-clear text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Single_LeftInfo : MonoBehaviour {
    
	/// <summary>
	/// The batter and pitcher lists are read with the same m_nLoop. The wrap uses the pitcher
	/// count, so the batter lists need at least as many entries.
	/// </summary>
	List<string>	m_strBatterName	= new List<string>();
	List<string>	m_strPitcherName= new List<string>();
	List<int>		m_nBatterTeam	= new List<int>();
	List<int>		m_nPitcherTeam	= new List<int>();
	private int m_nLoop				= 0;
	private float m_fTime			= 0.0f;
	private bool m_bStart			= false;
	
	public	UILabel[]	m_BatterKing;
	public	UILabel[]	m_PitcherKing;
	public	UITexture[]	m_TeamLogo;
	
	public	UILabel[]	m_MiddlePurpose;
    void Start() {
	}
	
    void Update()
	{
		if(m_bStart)
		{
			// Time is added after the check, so the first rotation comes about two seconds after
			// the first draw. The timer then restarts from zero.
			if(m_fTime > 2.0f)
			{
				m_fTime = 0.0f;
				Draw_PlayerKing();
				
				m_nLoop++;
				
				if(m_nLoop >= m_strPitcherName.Count)
				{
					m_nLoop = 0;
				}
			}
			m_fTime += Time.deltaTime;
		}
	}

	public void Init()
	{
		m_strBatterName.Clear();
		m_strPitcherName.Clear();
		m_nBatterTeam.Clear();
		m_nPitcherTeam.Clear();
		m_nLoop = 0;
	}
	
	public void Set_PlayerKing(int type, int nPlayerTeam, int nGrade, string strPlayerName)
	{
		string strColor = string.Empty;
		
		// Grade 1 and any grade not listed here get no colour tag, so the name shows in the
		// label's default colour.
		switch(nGrade)
		{
		case 1://일반
			break;
		case 2://레어
			strColor = "[ff8400]";
			break;
		case 3://슈퍼레어
			strColor = "[ff3c00]";
			break;
		case 12://슈퍼레어
			strColor = "[00d2c1]";
			break;
		case 4://S급
			strColor = "[fc00ff]";
			break;
		case 11://전설
			strColor = "[ffc600]";
			break;
		}
		
		if(type == 0)
		{
			m_strBatterName.Add(string.Format("{0}{1}", strColor, strPlayerName));
			m_nBatterTeam.Add(nPlayerTeam);
		}
		else
		{
			m_strPitcherName.Add(string.Format("{0}{1}", strColor, strPlayerName));
			m_nPitcherTeam.Add(nPlayerTeam);
		}
		
	}
	
	public void Draw_PlayerKing()
	{
		if(!m_bStart)
		{
			m_fTime = 0.0f;
			m_bStart = true;
		}
		
		// The {0:00} format pads to two digits, so team 7 gives "c_teamlogo/team_logo_07".
		string texName = string.Format("c_teamlogo/team_logo_{0:00}", m_nBatterTeam[m_nLoop]);
		
		m_BatterKing[0].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("MiddleAndGoldenPopup_label14", m_nLoop);
		m_BatterKing[1].text = string.Format("{0}", m_strBatterName[m_nLoop]);	
		// The logo is loaded only when none is set or when the current texture's name differs from
		// the wanted path.
		if(m_TeamLogo[0].mainTexture == null)
		{
			m_TeamLogo[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(texName);
		}
		else if(m_TeamLogo[0].mainTexture.name != texName)
		{
			m_TeamLogo[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(texName);
		}
		
		texName = string.Format("c_teamlogo/team_logo_{0:00}", m_nPitcherTeam[m_nLoop]);
		
		m_PitcherKing[0].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("MiddleAndGoldenPopup_label19", m_nLoop);
		m_PitcherKing[1].text = string.Format("{0}", m_strPitcherName[m_nLoop]);
		if(m_TeamLogo[1].mainTexture == null)
		{
			m_TeamLogo[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(texName);
		}
		else if(m_TeamLogo[1].mainTexture.name != texName)
		{
			m_TeamLogo[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(texName);
		}
	}
	
	public void Set_MiddlePurpose()
	{
		// Converts the one-based schedule year to an index, clamped to the last goal year.
		int tempYear = Data_Base.PennantData.GetInstance().m_stSchedule.myYear - 1;
		if(tempYear >= Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count)
		{
			tempYear = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count-1;
		}
		// Index is global across years. tempCount assumes every earlier year has as many goals as
		// this one. With 10 goals per year and tempYear 2, Index 23 maps to local goal 3.
		int tempCount = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData[tempYear].stMiddle.Count * tempYear;
		int Index	  = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex;
		int Progress  = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress;
		int nCount	  = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nCount;
		
		// Index -1 shows the all-clear text at y -113 with an empty progress label.
		if(Index == -1)
		{
			m_MiddlePurpose[0].gameObject.transform.localPosition = new Vector3(0.0f,-113.0f,0.0f);
			m_MiddlePurpose[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_11");	//모두클리어!
			m_MiddlePurpose[1].text = string.Empty;
		}
		else
		{
			string strName = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData[tempYear].stMiddle[Index - tempCount].strName;
			m_MiddlePurpose[0].gameObject.transform.localPosition = new Vector3(0.0f, -105.0f, 0.0f);
			m_MiddlePurpose[0].text = strName;
			// Negative progress is shown as 0, for example "(0/5)".
			if(Progress < 0)
				Progress = 0;
			m_MiddlePurpose[1].text = string.Format("[00ff00]({0}/{1})", Progress , nCount);
		}
	}
}
