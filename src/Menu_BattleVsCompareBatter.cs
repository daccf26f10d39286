/*
 * Batter tab of the comparison panel. Each show localizes two headers and redraws 15 cards, one
 * per batter index. Each card pairs the player's league-team batter with the rival batter at the
 * same index. Cards are instantiated from the asset bundle under m_Grid only on first need and are
 * reused afterwards.
 */
using UnityEngine;
using Data_Base;

public class Menu_BattleVsCompareBatter : MonoBehaviour
{
	public GameObject						m_Grid;

	private GameObject[]					m_carditem;
	
	public void Show_BattleVsCompareBatter()
	{
		Indicator.GetInstance().Disabled();
		gameObject.SetActive( true );
		Init_BattleVsCompareBatter();
	}
	
	public void Hide_BattleVsCompareBatter()
	{
		gameObject.SetActive( false );
	}
	
	private void Init_BattleVsCompareBatter()
	{
		UILabel baseLabel = null;
		
		baseLabel = ObjectTools.findChild<UILabel>(gameObject, "my_team_sub", true);
		if(baseLabel != null)
			baseLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text21");
		
		baseLabel = ObjectTools.findChild<UILabel>(gameObject, "other_team_sub", true);
		if(baseLabel != null)
			baseLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text22");
		

		
		ComparisonCardItem comparisonitem;
		
		TeamInfo[] teaminfo = new TeamInfo[2];
		
		teaminfo[0] 	= PlayerData.GetInstance().GetMyLeagueTeam();
		teaminfo[1]  	= PlayerData.GetInstance().m_RivalTeam;
		BatterInfo[] batinfo = new BatterInfo[2];
		
		// Created on first show; later shows keep the array and its existing cards.
		if(m_carditem == null)
		   m_carditem = new GameObject[15];
		
		for(int i=0; i<15; ++i)
		{
			if(m_carditem[i] == null)
			{
			   m_carditem[i] = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/ComparisonCardItem") );
			   m_carditem[i].transform.name 		= string.Format("{0}", i);
			   m_carditem[i].transform.parent 		= m_Grid.transform;
			   // Cards are laid out 76 units apart: card 0 at x 0 and card 14 at x 1064.
			   m_carditem[i].transform.localPosition= new Vector3(i * 76, 0, 0);
			   m_carditem[i].transform.localScale 	= Vector3.one;
			}
			
			
			comparisonitem = m_carditem[i].GetComponent<ComparisonCardItem>();
			// Index 0 is the player's batter and index 1 the rival's. The same array is refilled
			// for each slot before DrawBatterCard reads it.
			batinfo[0] = teaminfo[0].Get_Batter(i);
			batinfo[1] = teaminfo[1].Get_Batter(i);
			comparisonitem.DrawBatterCard(batinfo, i);
		}
	}
}
