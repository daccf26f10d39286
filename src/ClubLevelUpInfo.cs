/*
 * Fills a level-up rewards popup with either club-level or clubhouse-level reward rows, chosen by
 * Net_Data.initRewardPopupType. Start clears the grid and raises the scroll panel one depth above
 * this panel so the list draws on top, then dispatches to one init method. Each init method adds
 * one row per table entry, numbering levels from 2, and hides the right arrow on the last row. It
 * then refreshes the grid and fills the header labels from the player's own club in ClubManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Data_Base;
using Network_Web;
using Util;
using NGUIUsage;

public class ClubLevelUpInfo : MonoBehaviour 
{

	public UILabel lb_Title;
	public UILabel lb_LvText;
	public UILabel lb_NextGrade;
	public UILabel lb_NextExpNum;
	public UILabel lb_Desc;
	public UILabel lb_BottomDesc;

	public UIReuseGrid reuseGrid;
	public UIReuseScrollView reuseScroll;
	public UIScrollBar nextScroll;

	private string [] translateText = 
	{
		"클럽 레벨업 혜택", "[deff00]{0}[-]은 현재 [fff600]Lv.{1}[-]입니다.",
		"다음 등급까지", "{0} / {1}",
		"클럽 회원들의 [fff600]게임하기, 실시간 대전[-] 참여를 통해 클럽 경험치를 획득할 수 있으며,[fff600]클럽 경험치[-]를 통해 클럽 레벨 등급을 자동 상승 키실 수 있습니다.",
		"클럽 레벨 등급이 자동 상승될 때 마다클럽 회원 전체에게 [fff600]클럽 레벨업 보상[-]이 [fff600]우편함[-]을 통해 지급됩니다."
	};

	void Start () 
	{
		reuseGrid.ClearItem (false);

		// A UIPanel is required both on this GameObject and on reuseScroll, or GetComponent
		// returns null and the depth lines throw.
		int parentDepth = this.GetComponent<UIPanel> ().depth;

		reuseScroll.GetComponent<UIPanel> ().depth = parentDepth + 1;
	
		// Types 3, 4 and any other value add no rows and leave every label with its prefab text.
		switch (Net_Data.GetInstance ().initRewardPopupType) 
		{
		case 1:
			InitClubLevelUpData ();
			break;
		case 2:
			InitClubHouseLevelUpPopup ();
			break;
		case 3:
			break;
		case 4:
			break;
		}

	}

	void InitClubLevelUpData()
	{
		List<Database.ClubLevelUpData> levelUpData = Database.GetInstance ().clubLevelUpData;

		for (int i = 0; i < levelUpData.Count; i++) 
		{
			ClubRewardListItemData item = new ClubRewardListItemData ();
			// Table entry i describes level i + 2: entry 0 is level 2 and entry 4 is level 6.
			// Level 1 gets no row.
			item.level = i + 2;
			// The title is the entry's grade followed by a localized suffix, with no separator.
			item.lbTitle = levelUpData [i].grade + BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text8");
			item.lbDesc = levelUpData [i].desc;

			// Only the last row hides its right arrow, so a one-entry table shows a single row
			// without an arrow.
			if (i == levelUpData.Count - 1) 
			{
				item.enableRightArrow = false;
			}
			else
			{
				item.enableRightArrow = true;
			}

			reuseGrid.AddItem(item, false);
		}

		reuseGrid.UpdateAllItemData ();

		ClubInfo myClubInfo = PlayerData.GetInstance ().getClubManager ().getMyClub ();

		lb_Title.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text0");
		// The extra arguments are formatted into the localized template, here the club name and
		// its level.
		lb_LvText.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text4", myClubInfo.name, myClubInfo.ClubLevel);
		lb_NextGrade.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text5");
		// SetClubLevelText receives lb_NextExpNum to fill, and its return value is used directly
		// as the progress bar size.
		nextScroll.barSize = Database.GetInstance ().SetClubLevelText (lb_NextExpNum, myClubInfo.ClubLevel, myClubInfo.exp);
		lb_Desc.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text6");
		lb_BottomDesc.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text7");
	}

	void InitClubHouseLevelUpPopup()
	{
		List<Database.ClubHouseLvData> levelUpData = Database.GetInstance ().clubHouseLevelUpData;
		
		for (int i = 0; i < levelUpData.Count; i++) 
		{
			ClubRewardListItemData item = new ClubRewardListItemData ();
			item.level = i + 2;
			// Every clubhouse row shares one title key, unlike club rows, which prefix each title
			// with its grade.
			item.lbTitle = BpTextResourceManager.GetInstance ().GetStringWithKey ("RankingPage_text33");
			item.lbDesc = levelUpData [i].desc;
			
			if (i == levelUpData.Count - 1) 
			{
				item.enableRightArrow = false;
			}
			else
			{
				item.enableRightArrow = true;
			}
			
			reuseGrid.AddItem(item, false);
		}
		
		reuseGrid.UpdateAllItemData ();
		
		ClubInfo myClubInfo = PlayerData.GetInstance ().getClubManager ().getMyClub ();
		
		lb_Title.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text1");
		// The level line reuses the club template but passes a localized facility name instead of
		// the club name, and the clubhouse level instead of the club level. lb_NextGrade and
		// nextScroll are not set on this path and keep their prefab values.
		lb_LvText.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text4", 
		                                                                        BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubFacility_InActive0"), myClubInfo.clubHouseLv);
		lb_Desc.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text9");
		lb_BottomDesc.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("ClubLevelUpInfo_Text10");
	}


	public void ClickClosePopup()
	{
		// The sound plays before the popup is deleted, and the popup id is parsed from the
		// GameObject name.
		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_22);
		PopupBox.GetInstance ().DeletePopup (int.Parse (gameObject.name));
	}
}
