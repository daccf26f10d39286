/*
 * Runs the club card-donation popup. It shows the player's owned batter and pitcher cards in two
 * paged, draggable lists of eight-card rows, lets the player fill a shared donation selection up
 * to its maximum, and sends the donation request. Init sets the panel depths from the object's
 * name and schedules Init_Page, which clears the selection, reloads team data, fills the labels
 * and both lists, and opens the batter tab. Auto-select and the sort dropdown reorder TeamData's
 * owned lists in place and then rebuild both lists through setSortPlayer. The popup's name, parsed
 * as an integer, also serves as its id when it is closed through PopupBox.
 */
using UnityEngine;


public class Popup_ClubCardDonation : MonoBehaviour {
	public GameObject[]		m_Tab;
	public UILabel[]		m_normalLabel;
	public UILabel[]		m_tabLabel;
	public UISprite[]		m_tabSprite;
	public UIPopupList		m_popupList;
	public UIDraggablePanel2 m_batterCardList;
	public UIDraggablePanel2 m_pitcherCardList;
	public	UIPanel[]		m_panel;

	/// <summary>
	/// -1 means no tab has been chosen, so the first CallBack_BatterTab after Init_Page is not
	/// stopped by its early return; 0 is batter and 1 is pitcher.
	/// </summary>
	int						m_nTabSelect = -1;

	/// <summary>
	/// Row components indexed by [0 batter / 1 pitcher, slot]; slots are reused in turn from 0 to 3
	/// as rows are built, so only the last four rows built for each list are referenced.
	/// </summary>
	ClubCardDonationList[,] m_cardList = new ClubCardDonationList[2,4]; 

	BpTextResourceManager		m_BpText = BpTextResourceManager.GetInstance();


	private static Popup_ClubCardDonation pInstance	= null;
	public static Popup_ClubCardDonation GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = FindObjectOfType<Popup_ClubCardDonation>();
		}
		
		return pInstance;
	}

	// Use this for initialization
	void Start () {
		// Until Start has run, GetInstance looks up the scene object by searching the active
		// objects.
		pInstance	= this;
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void Init(){
		// The object's name must parse as an integer, or int.Parse throws; that same number
		// becomes the depth of all three panels.
		m_panel[0].depth = int.Parse(name);
		m_panel[1].depth = int.Parse(name);
		m_panel[2].depth = int.Parse(name);
		// Page setup is deferred by one second through Invoke, so the lists stay empty until then.
		Invoke("Init_Page",1.0f);
	}
	void Init_Page(){
		// Reset so that the CallBack_BatterTab call below always applies the tab state.
		m_nTabSelect = -1;
		
		// Clears the shared donation selection before the lists are rebuilt.
		Util.Card_Utill.GetInstance().m_stDonationPlayerData.Clear();
		TeamData.GetInstance().Init(false);
		
		Set_NormalLabel();
		
		Set_HaveBatterList();		
		Set_HavePitcherList();
		
		CallBack_BatterTab();
	}

	/// <summary>
	/// Swaps the active and inactive sprite names and shows only the chosen list; pressing the tab
	/// that is already selected does nothing.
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
	
	void Set_HaveBatterList(){
		Data_Base.PlayerData		playerData			= Data_Base.PlayerData.GetInstance();
		TeamData _teamData = TeamData.GetInstance();

		// Each row holds eight cards, so total is the card count divided by eight and rounded up.
		// Example: 17 cards give 3 rows, 16 give 2, and 0 give none.
		int 	nCardCount	= TeamData.GetInstance().m_HaveList[0].Count;
		int 	total		= 0;
		int		listIndex	= 0;
		int		nIdx		= 0;

		if( (nCardCount % 8) == 0 ){
			total = nCardCount / 8;
		}else{
			total = (nCardCount / 8) + 1;
		}

		if(m_batterCardList.TemplatePrefab == null){
			// The row template is loaded only when none is set yet; later rebuilds reuse it.
			m_batterCardList.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/ClubCardDonationList");
		}
		
		// Called for each row with its index; the row is named after that index, and slot i shows
		// card _index*8+i, or an empty card once that passes the end. Example: with 17 cards, row
		// 2 shows card 16 in slot 0 and empty cards in slots 1 to 7.
		m_batterCardList.Init( total, delegate(UIListItem item, int _index){
			m_cardList[0,listIndex] = item.Target.GetComponent<ClubCardDonationList>();
			
			m_cardList[0,listIndex].transform.localScale = Vector3.one;
			m_cardList[0,listIndex].transform.localPosition = Vector3.zero;


			m_cardList[0,listIndex].name = string.Format("{0}",_index);
			for(int i=0; i<8; ++i){
				nIdx = _index*8+i;

				if(nIdx >= nCardCount){
					m_cardList[0,listIndex].Draw_EmptyCard(i);
				}else{
					m_cardList[0,listIndex].Draw_Card(i, 0,  _teamData.m_HaveList[0][nIdx].nIndex , 0 , nIdx, _teamData.m_HaveList[0][nIdx].pHave);
				}
			}

			// listIndex is captured by the callback, so it keeps counting across rows and wraps at
			// the array's second dimension of 4.
			++listIndex;
			if(listIndex >= m_cardList.GetLength(1))
				listIndex = 0;
		}, 1.0f);	
	}
	void Set_HavePitcherList(){
		Data_Base.PlayerData		playerData			= Data_Base.PlayerData.GetInstance();
		TeamData _teamData = TeamData.GetInstance();

		// Built the same way as the batter list, but from owned list 1 and with type 1.
		int 	nCardCount	= TeamData.GetInstance().m_HaveList[1].Count;
		int 	total		= 0;
		int		listIndex	= 0;
		int		nIdx		= 0;

		if( (nCardCount % 8) == 0 ){
			total = nCardCount / 8;
		}else{
			total = (nCardCount / 8) + 1;
		}

		if(m_pitcherCardList.TemplatePrefab == null){
			m_pitcherCardList.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/ClubCardDonationList");
		}
		m_pitcherCardList.Init( total, delegate(UIListItem item, int _index){
			m_cardList[1,listIndex] = item.Target.GetComponent<ClubCardDonationList>();
			
			m_cardList[1,listIndex].transform.localScale = Vector3.one;
			m_cardList[1,listIndex].transform.localPosition = Vector3.zero;

			m_cardList[1,listIndex].name = string.Format("{0}",_index);

			for(int i=0; i<8; ++i){
				nIdx = _index*8+i;

				if(nIdx >= nCardCount){
					m_cardList[1,listIndex].Draw_EmptyCard(i);
				}else{
					m_cardList[1,listIndex].Draw_Card(i, 1, _teamData.m_HaveList[1][nIdx].nIndex ,0 ,nIdx, _teamData.m_HaveList[1][nIdx].pHave);
				}
			}

			++listIndex;
			if(listIndex >= m_cardList.GetLength(1))
				listIndex = 0;
		}, 1.0f);	

		// Only the pitcher list switches off dragging when it has fewer than four rows, and
		// nothing here sets that flag back to false.
		if(total < 4){
			m_pitcherCardList.disableDragIfFits = true;
		}
	}
	void Set_NormalLabel(){
		ClubManager pClubManager = Data_Base.PlayerData.GetInstance().getClubManager();
		TeamData _teamData = TeamData.GetInstance();

		m_normalLabel[0].text 		= string.Format("기부");
		m_normalLabel[1].text 		= string.Format("자동선택");
		m_normalLabel[2].text 		= string.Format("선수카드선택");
		// The selection counter starts at 0 out of a fixed 10; Set_cardCountReflashed updates the
		// first number later.
		m_normalLabel[3].text 		= string.Format("{0}/{1}", 0 ,10);
		m_normalLabel[4].text 		= string.Format("클럽 경험치 +{0}, 공헌도 +{1}" ,0 ,0);
		m_normalLabel[5].text 		= string.Format("선택한 선수카드를 기부하시겠습니까?");
		m_normalLabel[6].text 		= string.Format("확인");
		// The tab labels show the number of owned batter and pitcher cards.
		m_tabLabel[0].text			= string.Format("타자({0})",  _teamData.m_HaveList[0].Count);
		m_tabLabel[1].text			= string.Format("투수({0})",  _teamData.m_HaveList[1].Count);
	}

	public void Set_cardCountReflashed(){
			// The shown cap is a fixed 10, separate from the m_max that auto-select stops at.
			m_normalLabel[3].text 		= string.Format("{0}/{1}", 			Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount ,  	10);
	}
	
	/// <summary>
	/// Stops at once when the selection has already reached its maximum.
	/// </summary>
	public void CallBacK_AutoSelect(){
		if(Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount >= Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_max){
			return;
		}

		// Both lists are sorted with sortGrade2 so that picks follow that order; setSortPlayer
		// re-sorts them by the dropdown choice before redrawing.
		TeamData.GetInstance().m_HaveList[0].Sort(TeamData.sortGrade2);
		TeamData.GetInstance().m_HaveList[1].Sort(TeamData.sortGrade2);

		TeamData                _teamData           = TeamData.GetInstance();
		Data_Base.PlayerData 	playerData 			= Data_Base.PlayerData.GetInstance();

		bool	alreadyAdded 	= false;
		int 	nIdx			= 0;

		// Any tab value other than 0, including -1, takes the pitcher branch.
		if(m_nTabSelect == 0){ // 타입이 타자 일때
			for(int i=0; i < _teamData.m_HaveList[0].Count; ++i){
				alreadyAdded 	= false;
				nIdx 			= _teamData.m_HaveList[0][i].nIndex;

				Data_Base.BatterInfo batterInfo = playerData.GetBatterByIndex( nIdx, _teamData.m_HaveList[0][i].pHave);

				// A card counts as already added when its serial_idx matches a filled slot; a
				// locked card is marked on the first slot checked, so it is never picked.
				for(int j=0; j < Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_batter.Length; ++j){
					if(Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_batter[j] != null){
						if(	Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_batter[j].serial_idx == batterInfo.serial_idx || batterInfo.bLockCard){
							alreadyAdded = true;
							break;
						}
					}else{
						if(	batterInfo.bLockCard){
							alreadyAdded = true;
							break;
						}
					}
					
				}

				if(!alreadyAdded){
					// The card goes into the first empty slot and the count rises by one; reaching
					// m_max re-sorts, redraws and ends the whole selection at once.
					for(int j=0; j < Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_batter.Length; ++j){
						if(Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_batter[j] == null){
							Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_batter[j] = batterInfo;
							Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount++;
							
							if(Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount >= Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_max){
								setSortPlayer();
								return;
							}
							
							break;
						}
					}
				} 
			}

			setSortPlayer();
		}else{	// 타입이 투수 일때
			// Same steps as the batter branch, using m_pitcher and GetPitcherByIndex.
			for(int i=0; i<_teamData.m_HaveList[1].Count;++i){
				alreadyAdded 	= false;
				nIdx 			= _teamData.m_HaveList[1][i].nIndex;

				Data_Base.PitcherInfo pitcherInfo = playerData.GetPitcherByIndex( nIdx, _teamData.m_HaveList[1][i].pHave);

				for(int j=0; j < Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_pitcher.Length; ++j){
					if(Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_pitcher[j] != null){
						if(	Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_pitcher[j].serial_idx == pitcherInfo.serial_idx || pitcherInfo.bLockCard){
							alreadyAdded = true;
							break;
						}
					}else{
						if(	pitcherInfo.bLockCard){
							alreadyAdded = true;
							break;
						}
					}
					
				}

				if(!alreadyAdded){
					for(int j=0; j < Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_pitcher.Length; ++j){
						if(Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_pitcher[j] == null){
							Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_pitcher[j] = pitcherInfo;
							Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount++;
							
							if(Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount >= Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_max){
								setSortPlayer();
								return;
							}
							
							break;
						}
					}
				} 
			}

			setSortPlayer();
		}
	}

	public void CallBack_OK(){

		// Only a non-empty selection is sent: the popup closes and the web request carries the
		// selected count with donation index 3 and type 0. Otherwise a caution popup asks the
		// player to choose items.
		if(Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount > 0){

			Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));

			Network_Web.Net_Data netData = Network_Web.Net_Data.GetInstance();
			
			netData.clubDonationIndex = 3;
			netData.clubDonationType = 0;
			netData.clubDonationCount = Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount;
			
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_DONATE);
		}else{
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,string.Empty, string.Format("기부할 아이템을 선택해주세요."));
		}
		
	}
	/// <summary>
	/// Closes by the popup id parsed from the name and does not clear the selection.
	/// </summary>
	public void CallBack_Close(){
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
	}

	/// <summary>
	/// Set to true by the first SelectSortType call, which returns without sorting; only later
	/// dropdown changes play the sound and sort.
	/// </summary>
	bool m_bPage = false;

	/// <summary>
	/// -1 means no sort has been chosen; 0 to 5 follow the order of the six dropdown strings.
	/// </summary>
	int			m_nSelectSortType = -1;
	/// <summary>
	/// Lets setSortFunc detect the same option being chosen twice in a row.
	/// </summary>
	int			m_nBeforeSortType = -1;

	public void SortSound(){
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
	}
	public void SelectSortType(){
		if(m_bPage == true){
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		}else{
			m_bPage = true;
			return;
		}

		// Matches the dropdown's current text against six localized labels to find the sort index;
		// when nothing matches, both sort fields keep their values.
		string[] strLabel = m_BpText.GetStringArrayWithKey("TeamManagerment_text47_1", 6);

		for(int i=0; i<6; ++i){
			if(strLabel[i] == m_popupList.value){
				m_nBeforeSortType	= m_nSelectSortType;
				m_nSelectSortType	= i;
				break;
			}
		}
		
		// Both lists are sorted by sortGrade1 before setSortPlayer applies the chosen sort.
		TeamData.GetInstance().m_HaveList[0].Sort(TeamData.sortGrade1);
		TeamData.GetInstance().m_HaveList[1].Sort(TeamData.sortGrade1);

		setSortPlayer();
	}
	private void setSortPlayer(){

		// Options 0 and 1 always sort one way; options 2 to 5 go through setSortFunc, which can
		// reverse the order. A value of -1 sorts nothing.
		switch(m_nSelectSortType){
		case 0:	
			TeamData.GetInstance().m_HaveList[0].Sort(TeamData.sortGrade1);
			TeamData.GetInstance().m_HaveList[1].Sort(TeamData.sortGrade1);
			break;
		case 1:
			TeamData.GetInstance().m_HaveList[0].Sort(TeamData.sortGrade2);
			TeamData.GetInstance().m_HaveList[1].Sort(TeamData.sortGrade2);
			break;
		case 2:
			setSortFunc(TeamData.sortTeam , TeamData.sortTeamReverse);
			break;
		case 3:
			setSortFunc(TeamData.sortPosition , TeamData.sortPositionReverse);
			break;
		case 4 :
			setSortFunc(TeamData.sortYear , TeamData.sortYearReverse);
			break;
		case 5 :
			setSortFunc(TeamData.sortLevel , TeamData.sortLevelReverse);
			break;
		}

		// Both tabs are switched on while the lists are rebuilt, then only the selected tab stays
		// active.
		m_Tab[0].SetActive(true);
		m_Tab[1].SetActive(true);

		Set_HaveBatterList();
		Set_HavePitcherList();
		Set_cardCountReflashed();
		if(m_nTabSelect == 0){	
			m_Tab[0].SetActive(true);
			m_Tab[1].SetActive(false);
		}else{
			m_Tab[0].SetActive(false);
			m_Tab[1].SetActive(true);
		}
	}
	private void setSortFunc(System.Comparison<TeamData.stTeamHaveList> comparer, System.Comparison<TeamData.stTeamHaveList> reverse){
		// Choosing the same option twice in a row sorts in reverse and resets the choice to -1, so
		// choosing it a third time sorts forward again. Example: team, team, team gives forward,
		// reverse, forward. Owned list 2 is sorted along with the two lists shown.
		if(m_nBeforeSortType == m_nSelectSortType){
			TeamData.GetInstance().m_HaveList[0].Sort(reverse);
			TeamData.GetInstance().m_HaveList[1].Sort(reverse);
			TeamData.GetInstance().m_HaveList[2].Sort(reverse);
			m_nSelectSortType = -1;
		}else{
			TeamData.GetInstance().m_HaveList[0].Sort(comparer);
			TeamData.GetInstance().m_HaveList[1].Sort(comparer);
			TeamData.GetInstance().m_HaveList[2].Sort(comparer);
		}
	}
}
