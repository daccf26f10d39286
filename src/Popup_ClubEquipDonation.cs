/*
 * Sets up the club equipment-donation popup: batter and pitcher tabs, fixed labels that show the
 * owned equipment counts from UserInfo, and a reusable grid with one data entry for each owned
 * batter equipment item. Start records the instance and fills the labels. Set_equipList rebuilds
 * the whole grid, and CallBack_SelectEquip replaces a single entry, using the index held in the
 * pressed button's name. The shown selection count comes from Util.Card_Utill's equipment donation
 * data.
 */
using UnityEngine;


public class Popup_ClubEquipDonation : MonoBehaviour {

	public GameObject[]		m_Tab;
	public UILabel[]		m_normalLabel;
	public UILabel[]		m_tabLabel;
	public UISprite[]		m_tabSprite;
	public UIPopupList		m_popupList;
	public UIDraggablePanel2 m_batterEquipList;
	public UIDraggablePanel2 m_pitcherEquipList;
	public	UIPanel[]		m_panel;

	/// <summary>
	/// Stays -1 until a tab callback runs, so the first tab press is never skipped.
	/// </summary>
	int						m_nTabSelect = -1;

	public NGUIUsage.UIReuseGrid	m_UIReuseGrid;
	public NGUIUsage.UIReuseScrollView	m_UIReuseScrollView;

	ClubCardDonationList[,] m_cardList = new ClubCardDonationList[2,4]; 

	BpTextResourceManager		m_BpText = BpTextResourceManager.GetInstance();


	private static Popup_ClubEquipDonation pInstance	= null;
	public static Popup_ClubEquipDonation GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = new Popup_ClubEquipDonation();
		}
		
		return pInstance;
	}

	// Use this for initialization
	void Start () {
		pInstance	= this;
		// The labels are filled only at Start, so the tab counts do not follow later changes to
		// the equipment lists.
		Set_NormalLabel();
	}

	/// <summary>
	/// Swaps the sprite names and shows only the chosen tab; pressing the active tab does nothing.
	/// </summary>
	public void CallBack_BatterTab(){
		if(m_nTabSelect == 0){
			return;
		}

		m_nTabSelect = 0;

		m_tabSprite[0].spriteName	= string.Format("common_tab_btn_2");
		m_tabSprite[1].spriteName	= string.Format("common_tab_btn_1");
		m_Tab[0].SetActive(true);
		m_Tab[1].SetActive(false);
	}
	public void CallBack_PitcherTab(){
		if(m_nTabSelect == 1){
			return;
		}

		m_nTabSelect = 1;

		m_tabSprite[0].spriteName	= string.Format("common_tab_btn_1");
		m_tabSprite[1].spriteName	= string.Format("common_tab_btn_2");
		m_Tab[0].SetActive(false);
		m_Tab[1].SetActive(true);
	}
	
	
	void Set_NormalLabel(){
		ClubManager pClubManager = Data_Base.PlayerData.GetInstance().getClubManager();

		m_normalLabel[0].text 		= string.Format("기부");
		m_normalLabel[1].text 		= string.Format("자동선택");
		m_normalLabel[2].text 		= string.Format("장비카드선택");
		m_normalLabel[3].text 		= string.Format("{0}/{1}", 0 ,10);
		m_normalLabel[4].text 		= string.Format("클럽 경험치 +{0}, 공헌도 +{1}" ,0 ,0);
		m_normalLabel[5].text 		= string.Format("선택한 장비카드를 기부하시겠습니까?");
		m_normalLabel[6].text 		= string.Format("확인");
		m_tabLabel[0].text			= string.Format("타자({0})",  Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count);
		m_tabLabel[1].text			= string.Format("투수({0})",  Data_Base.UserInfo.GetInstance().m_stPitEquipHaveList_new.Count);
	}



	public void Set_equipCountReflashed(){
		// The shown cap is a fixed 10.
		m_normalLabel[3].text 		= string.Format("{0}/{1}", 			Util.Card_Utill.GetInstance().m_stDonationEquipData.m_cardCount ,  	10);
	}

	public void Set_equipList(){
		// The grid is cleared first, so every call rebuilds it. Only batter equipment is listed,
		// one entry per owned item in list order, and UpdateAllItemData then refreshes the shown
		// rows.
		m_UIReuseGrid.ClearItem(false);

		
		for(int i=0; i<Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count; ++i){
			ClubEquipDonationListData _listData = new ClubEquipDonationListData();
			_listData.m_nEquipIndex = Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[i].nIndex;
			m_UIReuseGrid.AddItem(_listData, false);
		}

		m_UIReuseGrid.UpdateAllItemData();
	}

	public void CallBack_SelectEquip(GameObject _Button){
		// The button's name must be an integer index into the owned batter equipment list; the
		// grid entry at that position is replaced with new data for the same item.
		int idx = int.Parse(_Button.name);
		
		ClubEquipDonationListData _listData = new ClubEquipDonationListData();
		_listData.m_nEquipIndex = Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new[idx].nIndex;

		m_UIReuseGrid.ReplaceItem(_listData, idx, true);
	}
	

}
