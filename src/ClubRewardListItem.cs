/*
 * Shows one club reward row: the level as two digit sprites, the description and an optional
 * arrow. The row is locked and grayed out while its level is above the player's current club
 * level.
 */
using UnityEngine;

public class ClubRewardListItem : NGUIUsage.UIReuseScrollViewItem
{
	public	UILabel		lbMainTitle;
	public	UILabel		lbDesc;

	public	GameObject	sprRightArrow;

	public	UISprite	sprBG;
	public	UISprite	sprLock;

	public	UISprite[]		m_Num;

	void OnEnable()
	{
	
	}

	public override void UpdateData( NGUIUsage.IReuseItemData itemData )
	{
		ClubRewardListItemData data = itemData as ClubRewardListItemData;
		DrawLevel( data.level );
		lbDesc.text			= data.lbDesc;
		sprRightArrow.SetActive( data.enableRightArrow );

		if(data.level > Data_Base.PlayerData.GetInstance().getClubManager().getMyClub().ClubLevel )
		{
	  	  	sprLock.gameObject.SetActive(true);
			sprBG.GrayScale( true );
		}
		else
		{
			sprLock.gameObject.SetActive(false);
			sprBG.GrayScale( false );
		}
	}

	private void DrawLevel(int level)
	{
		// Level 27 yields vip_num_2 for the tens and vip_num_7 for the ones; each is resized to
		// its sprite and then scaled to 0.4.
		m_Num[0].spriteName = string.Format("vip_num_{0}",(level / 10) );
		m_Num[0].MakePixelPerfect();
		m_Num[0].transform.localScale = m_Num[0].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		
		
		m_Num[1].MakePixelPerfect();
		
		m_Num[1].spriteName = string.Format("vip_num_{0}",(level % 10) );

		m_Num[1].transform.localScale = m_Num[1].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
	}
}
