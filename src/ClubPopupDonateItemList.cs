/*
 * Draws one donation option row. UpdateData picks the amount table, icon names and label template
 * for the row's item type code, then sets the icon and the amount text. It shows the selection
 * marker when the row's index matches the popup's selection. Clicking the row sends its index to
 * the popup, which redraws every row.
 */
using UnityEngine;
using NGUIUsage;
using Util;

public class ClubPopupDonateItemList : UIReuseScrollViewItem 
{
	private int itemIndex;
	private int donateType;
	private int donateCount;

	public UITexture texItemCard;
	public UILabel lbItemLabel;
	public GameObject selectObj;
	

	private string[] translateText = 
	{
		"배트 {0} 개",
		"우정포인트 {0}",
		"골드{0}",
	};

	private string[] batItemName = 
	{
		"bat_4", "bat_0", "bat_1", "bat_2"
	};
	
	private string[] goldItemName = 
	{
		"gold_0", "gold_1", "gold_2", "gold_3"
	};

	private string[] friendShipItemName =
	{
		"card_icon_31", "card_icon_31", "card_icon_31", "card_icon_31"
	};

	private void SetDonationValue(int[] targetArray, string[] targetText, int itemType, int donationCount, int targetTextInt)
	{
		string resourcePath = string.Empty;
		// Picks the icon of the first table amount that is at least the donation: gold 2000 picks
		// index 1, "gold_1". An amount above every entry leaves the path empty.
		for (int i = 0; i < targetArray.Length; i++)
		{
			if (donationCount <= targetArray [i])
			{
				resourcePath = targetText [i];
				break;
			}
		}

		lbItemLabel.text = string.Format (translateText [targetTextInt], donationCount);

		Utility.GetInstance ().Set_Texture (texItemCard, string.Format ("c_cardpack/{0}", resourcePath));
		texItemCard.Invalidate (false);
	}

	public override void UpdateData(IReuseItemData itemData)
	{
		ClubPopupDonateItemData data = itemData as ClubPopupDonateItemData;
		itemIndex = data.Index;
		donateType = data.itemType;
		donateCount = data.donationCount;

		// Codes other than 0, 4 and 5 leave the icon and label unchanged, and only the selection
		// marker updates.
		switch (data.itemType) 
		{
		case 0:
			SetDonationValue(ClubPopupDonateItem.goldGiveCount, goldItemName, data.itemType, data.donationCount, 2);
			break;
		case 4:
			SetDonationValue(ClubPopupDonateItem.friendPointGiveCount, friendShipItemName, data.itemType, data.donationCount, 1);
			break;
		case 5:
			SetDonationValue(ClubPopupDonateItem.batGiveCount, batItemName, data.itemType, data.donationCount, 0);
			break;
		}

		// This requires a ClubPopupDonateItem in the scene, or GetInstance returns null and this
		// line throws.
		if( ClubPopupDonateItem.GetInstance().getSelectedIndex() == itemIndex )
		{
			selectObj.SetActive(true);
		}
		
		else
		{
			selectObj.SetActive(false);
		}
	}

	public void ClickItemSelect()
	{
		ClubPopupDonateItem.GetInstance ().SetItem (itemIndex);
	}
}
