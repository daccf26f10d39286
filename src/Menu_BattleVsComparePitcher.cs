//
//@file				Menu_BattleVsComparePitcher.cs
//@brief 			인게임 준비 관련
//@date				2013_08_20
//@version			1.0	
//
using UnityEngine;
/// <summary>
/// Builds a row of ten comparison cards under m_Grid, one per pitcher slot, and hands each card
/// both teams' pitchers for that slot.
/// </summary>
public class Menu_BattleVsComparePitcher : MonoBehaviour {
	public GameObject m_Grid;
	
	/// <summary>
	/// Created on the first call and reused, so repeated Show calls redraw the same ten cards.
	/// </summary>
	GameObject[] m_carditem;
	
	public void Show_BattleVsComparePitcher()
	{
		Indicator.GetInstance().Disabled();
		
		this.gameObject.SetActive(true);
		Init_BattleVsComparePitcher();
	}
	public void Hide_BattleVsComparePitcher()
	{
		this.gameObject.SetActive(false);
	}
	private void Init_BattleVsComparePitcher()
	{
		UILabel myteamsub = ObjectTools.findChild<UILabel> (this.gameObject, "my_team_sub",true);
		// Each subtitle label is optional; a missing one is skipped.
		if(myteamsub != null)
			myteamsub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text23");
		
		UILabel otherteamsub = ObjectTools.findChild<UILabel> (this.gameObject, "other_team_sub",true);
		if(otherteamsub != null)
			otherteamsub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text24");
		
		ComparisonCardItem comparisoncard;
		Data_Base.TeamInfo[] team = new Data_Base.TeamInfo[2];
		team[0] = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam();
		team[1] = Data_Base.PlayerData.GetInstance().m_RivalTeam;
		
		Data_Base.PitcherInfo[] pitcher = new Data_Base.PitcherInfo[2];
		
		if(m_carditem  == null)
		{
			m_carditem = new GameObject[10];
		}
		
		for(int i=0; i<10; i++)
		{
			// Only missing cards are instantiated. They are named "0" to "9" and spaced 76 units
			// apart along x.
			if(m_carditem[i] == null)
			{
				m_carditem[i] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/ComparisonCardItem"));
				m_carditem[i].transform.name = string.Format("{0}", i);
				m_carditem[i].transform.parent = m_Grid.transform;
				m_carditem[i].transform.localPosition = new Vector3(i*76,0,0);
				m_carditem[i].transform.localScale = Vector3.one;
			}
			comparisoncard = m_carditem[i].GetComponent<ComparisonCardItem>();
			// The same two-element array is refilled on each pass, so every DrawPitcherCard call
			// receives one shared array with new contents.
			pitcher[0] = team[0].Get_Pitcher(i);
			pitcher[1] = team[1].Get_Pitcher(i);
			comparisoncard.DrawPitcherCard(pitcher,i);
			
		}
		
	}
}
