/*
 * Donation popup for bats (type 0), friend points (1) or gold (2). SetDonateType must run before
 * Start, or before a manual InitDonationList call, because the list is built from donateType.
 * InitDonationList adds one row per amount in the matching static table. Rows read the current
 * selection through GetInstance, and a click calls SetItem, which redraws every row and the
 * confirmation text. DonateOk copies the index, type and chosen amount into Net_Data, sends the
 * donate request and closes the popup.
 */
using UnityEngine;
using Data_Base;
using NGUIUsage;
using Util;
using Network_Web;

public class ClubPopupDonateItem : MonoBehaviour 
{
	public UIReuseGrid reuseGrid;
	public UIReuseScrollView scroll;
	public UILabel[] trnalateLables;
	public UILabel lbDonationDesc;
	public UIPanel gridPanel;

	private int selectIndex;
	private int donateType;
	private string[] translateText = 
	{
		"기부",
		"취소",
		"확인",
		"클럽에 {0}를 기부하시겠습니까?\n[8aff00](기부 시 클럽포인트 +{1}, 공헌도 +{2})[-]",
		"{0}배트",
		"{0}우정포인트",
		"{0}골드"
	};

	/// <summary>
	/// Each type uses a pair of entries: [type*2] is the club-point multiplier and [type*2+1] is
	/// the contribution multiplier, so friend points use 2 and 3.
	/// </summary>
	private int[] updateValue = 
	{
		2, 2, 2, 3, 2, 2
	};

	public static int[] batGiveCount = { 5, 10, 15, 20};
	public static int[] friendPointGiveCount = { 25, 50, 75, 100};
	public static int[] goldGiveCount = { 1000, 2000, 5000, 10000 };

	/// <summary>
	/// This is found once by FindObjectOfType and then cached; the search repeats only while it is
	/// null.
	/// </summary>
	private static ClubPopupDonateItem pInstance = null;

	public static ClubPopupDonateItem GetInstance()
	{
		if (pInstance == null) 
		{
			pInstance = FindObjectOfType(typeof(ClubPopupDonateItem)) as ClubPopupDonateItem;
		}

		return pInstance;
	}

	void Start()
	{
		for (int i = 0; i < 3; i++) 
		{
			trnalateLables [i].text = translateText [i];
		}

		int thisDepth = this.transform.GetComponent<UIPanel> ().depth;
		// The grid panel is drawn one depth above this popup.
		gridPanel.depth = thisDepth + 1;
		InitDonationList ();
	}

	public void SetDonateType(int type)
	{
		donateType = type;
	}

	public void InitDonationList()	// 선택타입에 따라서 기부금을 다르게 함
	{
		selectIndex = 0;
		reuseGrid.ClearItem (false);
		int[] donationArray = null;
		int itemType = 0;
		// A donateType outside 0–2 leaves the grid empty, but UpdateDesc still runs.
		switch (donateType) 
		{
		case 0:
			donationArray = batGiveCount;
			// The item codes 5, 4 and 0 are the values that ClubPopupDonateItemList.UpdateData
			// switches on.
			itemType = 5;
			break;
		case 1:
			donationArray = friendPointGiveCount;
			itemType = 4;
			break;
		case 2:
			donationArray = goldGiveCount;
			itemType = 0;
			break;	
		}

		if (donationArray != null) 
		{
			for (int i = 0; i < donationArray.Length; ++i) 
			{
				ClubPopupDonateItemData item = new ClubPopupDonateItemData ();
				item.Index = i;
				item.itemType = itemType;
				item.donationCount = donationArray [i];
				reuseGrid.AddItem (item, false);
			}
		}

		reuseGrid.UpdateAllItemData ();
		UpdateDesc ();
	}

	public void SetItem(int selIndex)
	{
		selectIndex = selIndex;
		reuseGrid.UpdateAllItemData ();
		UpdateDesc ();
	}

	public int getSelectedIndex()
	{
		return selectIndex;
	}

	public void UpdateDesc()
	{
		string itemCount = string.Empty;
		int getClubPoint = 0;
		int getClubHonorPoint = 0;

		switch (donateType) 
		{
		case 0:
			itemCount = string.Format(translateText[4 + donateType], batGiveCount [selectIndex]);
			// Bats count one to one: 10 bats gives 2*10 = 20 points and 20 contribution.
			getClubPoint = updateValue [donateType*2] * batGiveCount [selectIndex];
			getClubHonorPoint = updateValue[donateType*2+1] * batGiveCount [selectIndex];
			break;
		case 1:
			itemCount = string.Format(translateText[4 + donateType], friendPointGiveCount [selectIndex]);
			// Friend points count per 5: 50 gives 10, which becomes 20 points and 30 contribution.
			getClubPoint = updateValue [donateType*2] * (friendPointGiveCount [selectIndex] / 5);
			getClubHonorPoint = updateValue[donateType*2+1] * (friendPointGiveCount [selectIndex] / 5);
			break;
		case 2:
			itemCount = string.Format(translateText[4 + donateType], goldGiveCount [selectIndex]);
			// Gold counts per 1000 with integer division: 5000 gives 5, which becomes 10 and 10.
			getClubPoint = updateValue [donateType*2] * (goldGiveCount [selectIndex] / 1000);
			getClubHonorPoint = updateValue[donateType*2+1] * (goldGiveCount [selectIndex] / 1000);
			break;
		}

		lbDonationDesc.text = string.Format(translateText[3], itemCount, getClubPoint, getClubHonorPoint );
	}

	public void ClosePopup()
	{
		PopupBox.GetInstance ().DeletePopup (int.Parse (gameObject.name));
	}

	public void DonateOk()
	{
		Net_Data netData = Net_Data.GetInstance();
		int[][] giveCount = { batGiveCount, friendPointGiveCount, goldGiveCount };

		// The index and item type come from values already stored in Net_Data, not from this
		// popup's selection.
		netData.clubDonationIndex = netData.nDonateIndex;
		netData.clubDonationType = netData.nDonateItemType;
		// Only the amount comes from this popup, indexed by donateType (0–2) and the selected row.
		netData.clubDonationCount = giveCount [donateType] [selectIndex];

		Net_Mgr.GetInstance ().Web_Request (EnumList.eWEBCOMM.CLUB_DONATE);
		ClosePopup ();
	}

	void Update()
	{

	}

}
