/*
 * Shows the club's donation totals per category. Start looks up each total in ClubManager's
 * donation list and formats it into one of six labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Data_Base;
using Util;

public class ClubPopupContributeInfo : MonoBehaviour 
{
	public UILabel[] labels;

	private string[] translateText = 
	{
		"선수카드 : [fff600]{0}[-] 장",
		"배트 : [fff600]{0}[-] 개",
		"우정포인트 : [fff600]{0}",
		"장비 : [fff600]{0}[-] 개 ",
		"골드 : [fff600]{0}",
		"확인"
	};

	/// <summary>
	/// Returns totalDonationItemCount from the first matching entry. Types 0 and 1 match on type
	/// alone, while type 2 and above also need a matching itemtype. For example, (2, 5) matches
	/// only type 2 with itemtype 5. It returns 0 when nothing matches.
	/// </summary>
	public int getDonationCount(int type, int itemtype)
	{
		List<ClubManager.CLUB_DONATION_INFO> donationList = PlayerData.GetInstance().getClubManager().getDonationList();
		int getCount = 0;
		
		for( int i=0; i < donationList.Count; i++ )
		{		
			if( donationList[i].type == type )
			{
				if( donationList[i].type < 2 )
				{
					getCount = donationList[i].totalDonationItemCount;
					break;
				}
				else
				{
					if( donationList[i].itemtype == itemtype )
					{
						getCount = donationList[i].totalDonationItemCount;
						break;
					}
				}
			}
		}

		return getCount;
	}

	void Start()
	{
		// labels must have at least six entries.
		labels [0].text = string.Format (translateText [0], getDonationCount (0, 0));
		labels[1].text = string.Format(translateText[1], getDonationCount(2, 5));
		labels[2].text = string.Format(translateText[2], getDonationCount(2, 4));
		labels[3].text = string.Format(translateText[3], getDonationCount(1, 0));
		labels[4].text = string.Format(translateText[4], getDonationCount(2, 0));
		labels[5].text = translateText[5];
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	public void closePopup()
	{
		PopupBox.GetInstance ().DeletePopup (int.Parse (gameObject.name));
	}
}
