/*
 * Fills a card-detail popup for exactly one of four card kinds: batter, pitcher, staff or cheer.
 * InitPlayerInfo first disables the web view of the shop or item page underneath. It then takes
 * the first non-null argument in batter, pitcher, staff order, and falls through to cheer when all
 * three are null. Each branch activates a layout root, draws the card under m_CardBG, fills labels
 * and calls SetNextGrade to paint the grade slots, which share the m_Normal_Grade,
 * m_Normal_GradeName and m_Normal_GradeCheck arrays by slot index. PlayerinfoExit undoes the
 * web-view change and deletes the popup.
 */
using UnityEngine;

public class PlayerInfoPopup : MonoBehaviour {
	/// <summary>
	/// Root layouts: index 0 is shown for batters and pitchers, index 1 for staff and cheer cards.
	/// </summary>
	public GameObject[]	m_Type;
	public UILabel		m_TitleName;

	/// <summary>
	/// Four value labels; the batter and pitcher branches fill indices 0 to 3.
	/// </summary>
	public UILabel[]	m_Normal_Record;       
	public UILabel[]	m_Normal_RecordName;        
	/// <summary>
	/// Gauge sprites whose width encodes a stat. Batters use 0 to 4; pitchers use 0 and 1 plus 2 to
	/// 7 for up to six ball types, so this needs at least eight entries for pitchers.
	/// </summary>
	public UISprite[]	m_Normal_pStateGage;  
	public UILabel[]	m_Normal_NameAndLevel;
	public UILabel[]	m_Normal_GradeName;
	/// <summary>
	/// Grade slots: slot 0 shows the current or next grade, slot 1 the maximum grade (or the staff
	/// or cheer grade).
	/// </summary>
	public UISprite[]	m_Normal_Grade;
	public UILabel[]	m_Normal_pState;           // 하단, 능력표시
	public GameObject[] m_Normal_GradeCheck;
	 
	public UILabel[]	m_Normal_pStateName;      // 능력명
	                      
	public UILabel		m_GetPath;
    public GameObject   m_CardBG;
    /// <summary>
    /// Receives the card object drawn by each InitPlayerInfo branch.
    /// </summary>
    private GameObject  m_Card;               // 카드

	public GameObject	m_EventCard;

	/// <summary>
	/// Index 0 is the staff sub-layout, index 1 the cheer sub-layout.
	/// </summary>
	public GameObject[]	m_Sub_Staff_Type;
	public UILabel[]	m_StaffRecord;       
	public UILabel[]	m_StaffRecordValue;     
	/// <summary>
	/// Three trait rows for staff cards, matching the three leadership entries read in the staff
	/// loop.
	/// </summary>
	public UILabel[]	m_StaffStateName;         
	public UILabel[]	m_StaffStateValue;
	public UISprite[]	m_StaffStateIcon;
	public GameObject[]	m_StaffStateActive;
	/// <summary>
	/// Four stat rows for cheer cards, each reset to a placeholder before positive stats are packed
	/// in.
	/// </summary>
	public UILabel[]	m_CheerStateName;         
	public UILabel[]	m_CheerStateValue;
	public UISprite[]	m_CheerStateSprite;
	public GameObject	m_CheerLevel;

    
    // 설명
	public void InitPlayerInfo(Data_Base.BatterInfo bat=null,Data_Base.PitcherInfo pit=null,Data_Base.StaffInfo staff=null,Data_Base.CheerInfo cheer=null, bool bMyTeam=false)
    {
		// This pairs with PlayerinfoExit: the page that matches the current view mode gets its web
		// view disabled with argument 1 here and re-enabled with 0 on exit.
		if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
		{
			HaveItemPage.GetInstance().WebDisableEvent(1);
		}
		else if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
		{
			NewShopPage.GetInstance ().WebViewDisable(1);
		}
		// 타자
		if(bat != null)
		{
			// 타이틀 네임
			m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text25");
			m_Type[0].SetActive(true);

			// 라벨들
			if( bat.addPersent > 0 )
				m_EventCard.SetActive(true);
			
			// The card is parented under m_CardBG and then nudged one unit up in local space.
			m_Card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard( bat, m_CardBG.transform, null, 0, true, false, -1, false, true);
			m_Card.transform.localPosition = new Vector3(0f,1f,0f);

			// 업적 게이지 표시
			int nTemp1 = (int)bat.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.POWER);
			int nTemp2 = (int)bat.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.CONTACT);
			int nTemp3 = (int)bat.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.SPEED);
			int nTemp4 = (int)bat.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.FIELDING);
			int nTemp5 = (int)bat.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.THROWING);
			
			m_Normal_pStateGage[0].width = Util.Card_Utill.GetInstance().GetCardState2(60, nTemp1, true);
			m_Normal_pStateGage[1].width = Util.Card_Utill.GetInstance().GetCardState2(60, nTemp2, true);
			m_Normal_pStateGage[2].width = Util.Card_Utill.GetInstance().GetCardState2(60, nTemp3, true);
			m_Normal_pStateGage[3].width = Util.Card_Utill.GetInstance().GetCardState2(60, nTemp4, true);
			m_Normal_pStateGage[4].width = Util.Card_Utill.GetInstance().GetCardState2(60, nTemp5, true);
			
			// The own-team flag picks Get_myState_Color over Get_Stete_Color; both fill the
			// ability labels and their names.
			if( bMyTeam )
			{
				Util.Card_Utill.GetInstance().Get_myState_Color(m_Normal_pState,m_Normal_pStateName,bat,null, true);
			}
			else
			{
				Util.Card_Utill.GetInstance().Get_Stete_Color(m_Normal_pState,m_Normal_pStateName,bat,null, true);
			}
			
			// TXT
			float fAverage 	= bat.avg;
			// 포지션
			int nPosition1 	= bat.hand1 - 1;
			int nPosition2 	= bat.hand2 - 1;
			// 도루
			int nSteal		= bat.stl;
			// 홈런
			int nHome	 	= bat.hr;
			string sTemp1 	= string.Format("{0}{1}", BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", nPosition1), BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", nPosition2));
			
			string sName				= bat.getPlayerName();
			
			// N3 gives three decimals, so an average of 0.2867 shows as 0.287, with the culture's
			// decimal separator.
			m_Normal_Record[0].text		= string.Format("{0:N3}", fAverage);
			m_Normal_Record[1].text		= string.Format("{0}", sTemp1);
			m_Normal_Record[2].text		= string.Format("{0}", nHome);
			m_Normal_Record[3].text		= string.Format("{0}", nSteal);

			// LEGEND grade cards get new_album_text2; every other grade gets new_album_text1.
			m_GetPath.text			= bat.grade != (int)EnumList.CARDGRADE.LEGEND? BpTextResourceManager.GetInstance().GetStringWithKey("new_album_text1") : BpTextResourceManager.GetInstance().GetStringWithKey("new_album_text2");
			// 레벨, 업적차트명칭
			m_Normal_RecordName[0].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text41");
			m_Normal_RecordName[1].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text42");
			m_Normal_RecordName[2].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text43");
			m_Normal_RecordName[3].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text44");
			
			// 등급 처리
			int nGrade					= bat.grade;
			int nNextGrade				= bat.nextGrade;
			int nMaxGrade				= bat.maxGrade;

			// 이름 및 보정치
			m_Normal_NameAndLevel[0].text	= string.Format("{0}{1}",SetNextGrade( nGrade, 0),sName);
			// Grade 11 is matched literally and gets the legend enchant text instead of an indexed
			// enchant entry.
			if( nGrade == 11 )
				m_Normal_NameAndLevel[2].text	= BpTextResourceManager.GetInstance().GetStringWithKey("legend_enchant1");
			else
				m_Normal_NameAndLevel[2].text	= BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_ENCHANT_0",(int)bat.enchant);
			
			// This repaints slot 0 after the call on the name line, so slot 0's final sprite and
			// label come from nNextGrade. Slot 1 then shows the maximum grade.
			SetNextGrade( nGrade, nNextGrade);
			SetNextGrade( nGrade, nMaxGrade, 1);
			
		}
		// 투수
		else if(pit != null)
		{
			// 타이틀 네임
			m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text25");
			m_Type[0].SetActive(true);
			
			// 라벨들
			// 이벤트 카드 출력
			if( pit.addPersent > 0 )
				m_EventCard.SetActive(true);
			
			m_Card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard( pit, m_CardBG.transform, null, 0, true, false, -1, false, true);
			m_Card.transform.localPosition = new Vector3(0f,1f,0f);
			
			// 업적 게이지 표시
			m_Normal_pStateGage[0].width = Util.Card_Utill.GetInstance().GetCardState2(60, pit.sta, true);
			m_Normal_pStateGage[1].width = Util.Card_Utill.GetInstance().GetCardState2(60, pit.cont, true);
			
			// A ball index of 0 marks an empty ball slot, and its gauge at i + 2 keeps whatever
			// width it already had.
			for(int i=0; i<6; i++)
			{
				int nTempBallIdx = pit.ball[i].idx;
				if (nTempBallIdx != 0) 
					m_Normal_pStateGage[i+2].width = Util.Card_Utill.GetInstance().GetCardState2(60, pit.ball[i].stat, true);
			}
			
			if( bMyTeam )
			{
				Util.Card_Utill.GetInstance().Get_myState_Color(m_Normal_pState,m_Normal_pStateName,null,pit, true);
			}
			else
			{
				Util.Card_Utill.GetInstance().Get_Stete_Color(m_Normal_pState,m_Normal_pStateName,null,pit, true);
			}
			
			// TXT
			float fEra				= pit.era;
			int nPosition1			= pit.hand1 - 1;
			int nPosition2			= pit.hand2 - 1; 
			int nSave				= pit.save;
			int nWin				= pit.win;
			string sTemp			= string.Format("{0}{1}", BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", nPosition1), BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", nPosition2));

			// ERA uses two decimals, unlike the three used for batting average.
			m_Normal_Record[0].text		= string.Format("{0:N2}", fEra);
			m_Normal_Record[1].text		= string.Format("{0}", sTemp);
			m_Normal_Record[2].text		= string.Format("{0}", nWin);
			m_Normal_Record[3].text		= string.Format("{0}", nSave);
			
			// 레벨, 업적차트명칭
			m_Normal_RecordName[0].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text47");
			m_Normal_RecordName[1].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text48");
			m_Normal_RecordName[2].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text49");
			m_Normal_RecordName[3].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text50");
			
			// 등급 처리
			int nGrade				= pit.grade;
			int nNextGrade			= pit.nextGrade;
			int nMaxGrade			= pit.maxGrade;
			string sPlayerName1		= pit.getPlayerName();
	        
			// 이름 및 보정치
			m_Normal_NameAndLevel[0].text	= string.Format("{0}{1}",SetNextGrade( nGrade, 0),sPlayerName1);
			if( nGrade == 11 )
				m_Normal_NameAndLevel[2].text	= BpTextResourceManager.GetInstance().GetStringWithKey("legend_enchant1");
			else
				m_Normal_NameAndLevel[2].text	= BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_ENCHANT_0",(int)pit.enchant-14);

			SetNextGrade( nGrade, nNextGrade);
			SetNextGrade( nGrade, nMaxGrade, 1);
			
			m_GetPath.text			= pit.grade != (int)EnumList.CARDGRADE.LEGEND? BpTextResourceManager.GetInstance().GetStringWithKey("new_album_text1") : BpTextResourceManager.GetInstance().GetStringWithKey("new_album_text2");
			
		}
		// 스탭
		else if(staff != null)
		{
			// 타이틀 네임
			m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text26");
			m_Type[1].SetActive(true);
			m_Sub_Staff_Type[0].SetActive(true);
			
			m_Card = Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard( staff, m_CardBG.transform, null, 0, true, false);
			m_Card.transform.localPosition = new Vector3(0f,1f,0f);
			
			// 이름 및 보정치
			m_Normal_NameAndLevel[0].text	= string.Format("{0}{1} {2}",SetNextGrade( staff.grade, 0),staff.year%100,staff.player.name);
			// The staff position, taken relative to COACH_POS.COACH, indexes the STAFF_POS_M
			// string list.
			m_Normal_NameAndLevel[2].text	= BpTextResourceManager.GetInstance().GetStringIndexWithKey("STAFF_POS_M",staff.position - (int)EnumList.COACH_POS.COACH);
			
			// Relative offsets below 2, or equal to 6, use the unindexed TEAM_STATE_0 text. Any
			// other offset uses index offset minus 1; for example, offset 3 reads entry 2.
			if( staff.position - (int)EnumList.COACH_POS.COACH < 2 || staff.position - (int)EnumList.COACH_POS.COACH == 6)
				m_StaffRecord[0].text	= BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_STATE_0");
			else
				m_StaffRecord[0].text	= BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_STATE_0",staff.position - (int)EnumList.COACH_POS.COACH - 1);
			
			// 레벨, 업적차트명칭
			m_StaffRecord[1].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text33");
			m_StaffRecord[2].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text34");
			
			// TXT
			m_StaffRecordValue[0].text	= staff.winpercentage.ToString("N3");
			// Games played is the sum of wins, draws and losses, e.g. 10 + 2 + 8 = 20.
			m_StaffRecordValue[1].text	= string.Format("{0}",(staff.win + staff.draw + staff.lose));
			m_StaffRecordValue[2].text	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text35", new object[]{staff.win, staff.draw, staff.lose});
			
			// 특성
			int i = 0;
			int grey = 0;
			int index = 0;
			for(i=0; i<3; i++)
			{
				// 이름 및 수치
				m_StaffStateName[i].text		= string.Format("{0}",Data_Base.PlayerData.GetInstance().m_stPotenial[staff.leadership[i]].name);
				m_StaffStateValue[i].text		= string.Format("[cccccc]{0}",Data_Base.PlayerData.GetInstance().m_stPotenial[staff.leadership[i]].desc);
				
				
				// For a real trait, the description is cut to start at its first "(", which also
				// drops the grey tag. The text must contain "(" here, because IndexOf returns -1
				// otherwise and Substring(-1) throws ArgumentOutOfRangeException.
				if(m_StaffStateName[i].text != BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0"))
				{
					index = m_StaffStateValue[i].text.IndexOf("(");
					m_StaffStateValue[i].text	= m_StaffStateValue[i].text.Substring(index);
					grey++;
				}
				else
				{
					// A placeholder trait keeps its full grey description and gets a grey name and
					// icon.
					m_StaffStateName[i].text		= string.Format("[cccccc]{0}",m_StaffStateName[i].text);
					m_StaffStateIcon[i].color	= Color.gray;
				}
				
				// Enabled traits show their active marker and green text. Disabled ones hide the
				// marker and grey the icon even when the trait is real.
				if( staff.leadership_enable[i] )
				{
					m_StaffStateActive[i].SetActive(true);
					m_StaffStateValue[i].text		= string.Format("[00FF00]{0}",m_StaffStateValue[i].text);
				}
				else
				{
					m_StaffStateActive[i].SetActive(false);
					
					m_StaffStateIcon[i].color	= Color.gray;
				}
			}
			
			// 등급 처리
			SetNextGrade ( 0, 0);
			SetNextGrade ( 0, staff.grade, 1);
		}
		// 응원단
		else
		{
			// 타이틀 네임
			m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text26");
			m_CheerLevel.SetActive(false);
			m_Type[1].SetActive(true);
			m_Sub_Staff_Type[1].SetActive(true);
			
			m_Card = Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard( cheer, m_CardBG.transform, null, 0, true, false);
			m_Card.transform.localPosition = new Vector3(0f,1f,0f);
			
			// 이름 및 보정치
			m_Normal_NameAndLevel[0].text	= string.Format("{0}{1} {2}",SetNextGrade( cheer.grade, 0),cheer.year%100,cheer.player.name);
			// Cheer cards always show level 1 through the CardUpgradePopup_text38 format.
			m_Normal_NameAndLevel[1].text	= BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text38", new object[]{1});
			m_Normal_NameAndLevel[2].text	= BpTextResourceManager.GetInstance().GetStringIndexWithKey("STAFF_POS_M",cheer.position - (int)EnumList.COACH_POS.COACH);
			
			if( cheer.position - (int)EnumList.COACH_POS.COACH < 2 || cheer.position - (int)EnumList.COACH_POS.COACH == 6)
				m_StaffRecord[0].text	= BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_STATE_0");
			else
				m_StaffRecord[0].text	= BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_STATE_0",cheer.position - (int)EnumList.COACH_POS.COACH - 1);
			
			m_StaffRecord[1].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text33");
			m_StaffRecord[2].text 	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text34");
			
			// TXT
			m_StaffRecordValue[0].text	= cheer.winpercentage.ToString("N3");
			m_StaffRecordValue[1].text	= string.Format("{0}",(cheer.win + cheer.draw + cheer.lose));
			m_StaffRecordValue[2].text	= BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text35", new object[]{cheer.win, cheer.draw, cheer.lose});
			
			// 특성
			int i = 0;
			m_CheerStateName[3].text = m_CheerStateName[2].text = m_CheerStateName[1].text = m_CheerStateName[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0");
			// Every slot starts as placeholder name and "-", so slots that no positive stat
			// reaches still read as empty.
			for(i=0; i<4; i++)
			{
				m_CheerStateName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0");
				m_CheerStateValue[i].text = string.Format("-");
			}
			
			// nCount packs positive stats into consecutive slots in the fixed order con, spd,
			// thro, def, sta, cont, then ball stats. For example, con 3 and def 2 fill slot 0 with
			// +3 and slot 1 with +2.
			int nCount = 0;
			if(cheer.con > 0)
			{
				m_CheerStateName[nCount].text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHER_STATE_NAME_1");
				
				m_CheerStateValue[nCount].text		= string.Format("[00ff00]+{0}",cheer.con);
				nCount++;
			}
			if(cheer.spd > 0)
			{
				m_CheerStateName[nCount].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_2");
				
				m_CheerStateValue[nCount].text		= string.Format("[00ff00]+{0}",cheer.spd);
				nCount++;
			}
			if(cheer.thro > 0)
			{
				m_CheerStateName[nCount].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_4");
				
				m_CheerStateValue[nCount].text		= string.Format("[00ff00]+{0}",cheer.thro);
				nCount++;
			}
			if(cheer.def > 0)
			{
				m_CheerStateName[nCount].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_3");
				
				m_CheerStateValue[nCount].text		= string.Format("[00ff00]+{0}",cheer.def);
				nCount++;
			}
			if(cheer.sta > 0)
			{
				m_CheerStateName[nCount].text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHER_STATE_NAME_0");
				
				m_CheerStateValue[nCount].text		= string.Format("[00ff00]+{0}",cheer.sta);
				nCount++;
			}
			if(cheer.cont > 0)
			{
				m_CheerStateName[nCount].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_1");
				
				m_CheerStateValue[nCount].text		= string.Format("[00ff00]+{0}",cheer.cont);
				nCount++;
			}
			for(i=0; i<4; i++)
			{
				if(cheer.ballstat[i] > 0)
				{
					// Ball stats take their name from GetBallTypeByIndex, which is called with
					// index and stat cast to short. Only these slots also switch to the
					// common_list_bg_L_me background.
					m_CheerStateName[nCount].text	= Data_Base.PlayerData.GetInstance().GetBallTypeByIndex( (short)cheer.ballidx[i], (short)cheer.ballstat[i]).kor_name;
					
					m_CheerStateValue[nCount].text		= string.Format("[00ff00]+{0}",cheer.ballstat[i]);
					m_CheerStateSprite[nCount].spriteName = string.Format("common_list_bg_L_me");
					nCount++;
				}
			}
			
			// 등급 처리
			SetNextGrade ( 0, 0);
			SetNextGrade ( 0, cheer.grade, 1);
		}
	}

	#region 프로필 스완 등급 셋팅
	/// <summary>
	/// With nNextGrade 0, it paints slot i with nGrade's sprite, shows the check mark and a
	/// placeholder name, and returns GetTextColor(nGrade). Otherwise it paints nNextGrade's sprite
	/// and name and returns a fixed colour tag (empty for bronze and silver). A value matching no
	/// case only hides the check mark and returns empty. Because case 0 shares the outer switch
	/// with the grade constants, C# requires BRONZE through RANKING to be nonzero.
	/// </summary>
	string SetNextGrade( int nGrade, int nNextGrade, int i = 0)
	{ 
		string sColor = string.Empty;
		// The check mark is hidden first, so it stays visible only when the case 0 path turns it
		// back on.
		m_Normal_GradeCheck[i].SetActive(false);
		switch(nNextGrade)
		{
		case 0:
		{
			switch(nGrade)
			{
			// NORMAL leaves the slot's existing sprite untouched.
			case (int)EnumList.CARDGRADE.NORMAL :
			
				break;
			case (int)EnumList.CARDGRADE.BRONZE :
				m_Normal_Grade[i].spriteName = string.Format("common2_card_0");
				break;
			case (int)EnumList.CARDGRADE.SILVER :
				m_Normal_Grade[i].spriteName = string.Format("common2_card_1");
				break;
			case (int)EnumList.CARDGRADE.GOLD :
				m_Normal_Grade[i].spriteName = string.Format("common2_card_2");
				break;
			case (int)EnumList.CARDGRADE.SPECIAL :
				m_Normal_Grade[i].spriteName = string.Format("common2_card_3");
				break;
			case (int)EnumList.CARDGRADE.LEGEND :
				m_Normal_Grade[i].spriteName = string.Format("common2_card_4");
				break;
			case (int)EnumList.CARDGRADE.RANKING :
				m_Normal_Grade[i].spriteName = string.Format("common2_card_5");
				break;
			}
			sColor = Util.Card_Utill.GetInstance().GetTextColor(nGrade);
			// This always targets slot 0, not slot i; when i is 0, it replaces the grade sprite
			// set just above with the select sprite.
			m_Normal_Grade[0].spriteName = string.Format("common2_card_select");
			m_Normal_GradeCheck[i].SetActive(true);
			m_Normal_GradeName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0");
			break;
		}
		case (int)EnumList.CARDGRADE.BRONZE :
			m_Normal_Grade[i].spriteName = string.Format("common2_card_0");
			m_Normal_GradeName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text15");
			sColor = string.Empty;
			break;
		case (int)EnumList.CARDGRADE.SILVER :
			m_Normal_Grade[i].spriteName = string.Format("common2_card_1");
			m_Normal_GradeName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text16");
			sColor = string.Empty;
			break;
		case (int)EnumList.CARDGRADE.GOLD :
			m_Normal_Grade[i].spriteName = string.Format("common2_card_2");
			m_Normal_GradeName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text17");
			sColor = "[ff3c00]";
			break;
		case (int)EnumList.CARDGRADE.SPECIAL :
			m_Normal_Grade[i].spriteName = string.Format("common2_card_3");
			m_Normal_GradeName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text18");
			sColor = "[00d2c1]";
			break;
		case (int)EnumList.CARDGRADE.LEGEND :
			m_Normal_Grade[i].spriteName = string.Format("common2_card_4");
			m_Normal_GradeName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text19");
			sColor = "[ffc600]";
			break;
		case (int)EnumList.CARDGRADE.RANKING :
			m_Normal_Grade[i].spriteName = string.Format("common2_card_5");
			m_Normal_GradeName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text20");
			sColor = "[fc00ff]";
			break;
		}
		return sColor;
	}
	#endregion
	
	void PlayerinfoExit()
	{
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        // The popup id is parsed from this GameObject's name, so int.Parse throws FormatException
        // unless the name is an integer.
        Util.PopupBox.GetInstance().DeletePopup( int.Parse(name) );
		if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
		{
            // In the shop, the web view comes back only when the top tab is not AMATEUR and the
            // middle tab is not SPECIAL; otherwise it stays disabled.
            if (NewShopPage.GetInstance().m_nTopTab != (int)EnumList.SHOP_TAB_TOP.AMATEUR && NewShopPage.GetInstance().m_nMiddleTab != (int)EnumList.SHOP_TAB_MIDDLE.SPECIAL)
            {
                NewShopPage.GetInstance().WebViewEnable(0);
            }
		}
		else if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
		{
			// In the item view, the event web view is always re-enabled with argument 0.
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
	}
}
