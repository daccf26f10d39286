/*
 * Handles the server's login response by copying its JSON arrays into the client's singleton
 * stores: account, notices, missions, achievements, equipment, attendance, clear rewards, events,
 * chat tips, card-upgrade retry and VIP data. Web_Parsing_LOGIN runs in a fixed order. Helper
 * parsers run first, then accounts without a team leave early for the main menu, then each section
 * reads its array by key and fixed positions. Some sections depend on earlier ones: equipment
 * enrichment reads the master equipment list, and event cards look up the ability table parsed
 * just before them. Cached data in PlayerPrefs is reused when its stored version matches the
 * server's, otherwise a follow-up request is sent. The method ends by calling
 * Goto_ITEM_VIPREWARDLIST or requesting team info.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

using BpJsonUnity;
using Util;
using Data_Base;
using BpSystem;
using Network;

namespace Network_Web
{
public partial class Net_Recv
{
	/// <summary>
	/// Parses one login response. Values are read by position, so each int.Parse expects the server
	/// to send that field at its fixed index. A non-numeric field makes int.Parse throw, and the
	/// sections after it never run.
	/// </summary>
	void Web_Parsing_LOGIN(JSonUnity jsonUnity)
	{
		int i, j;
		UserInfo P = UserInfo.GetInstance();
		Net_Data data = Net_Data.GetInstance();
		BpTextResourceManager tm = BpTextResourceManager.GetInstance();
		// The login flag is set before anything else, so it stays set even when the method returns
		// early for team creation.
		data.m_bEventLogin = true;
		// These helper parsers run before the team check, and the check reads nTeamIndex right
		// after them, so any value they write decides the branch.
		parseAccountInfo(jsonUnity);
		parseNoticeInfo(jsonUnity);
		parseGameAccountInfo(jsonUnity);
		parseDailyMissionInfo(jsonUnity);
		// A team index of -1 sends the player to team creation: the creation data is cleared and
		// reloaded, a sound plays and Menu_Main loads. The return then skips every later section,
		// including game data, equipment, attendance and the closing follow-up requests.
		if(UserInfo.GetInstance().m_stUserInfo.nTeamIndex == -1)
		{
			m_bCreateTeam = true;
			CreateTeamDataManager.instance.CreateTeamData.Clear();
			CreateTeamDataManager.instance.LoadData();
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
			Application.LoadLevel("Menu_Main");
			
			return;
		}
		
		parseGameData(jsonUnity);
		parseGameItem(jsonUnity);
		parseAchievInfo(jsonUnity);
		
		// Picks one of four push text variants, 0 to 3, because Random.Range with int arguments
		// excludes the upper bound.
		int tmIndex = Random.Range(0, 4);
		BpSystemManager.GetInstance().ClearBadgeCount();
		// Calls push id 9 with zero delay and empty text, then schedules push 8 for 72*60*60 =
		// 259200 seconds, three days after login, with the chosen text variant.
		AchieveData.GetInstance().LocalPush(9, 0, string.Empty);
		AchieveData.GetInstance().LocalPush(8, 72*60*60, tm.GetStringIndexWithKey("push_text1", tmIndex));	//72시간
		
		//팝업
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("ddrPopupInfo");
		// The popup array is reallocated to exactly the number of entries received, so a response
		// with none leaves an empty array rather than old popups.
		Net_Data.GetInstance().m_stPopupInfo = new Net_Data.stPOPUP_INFO[ja.Count];
		for(i=0;i<ja.Count;i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			Net_Data.GetInstance().m_stPopupInfo[i].Clear();
			// Each popup entry is a positional triple: index, title, description.
			Net_Data.GetInstance().m_stPopupInfo[i].nIndex = int.Parse(jaForm.GetValueWithIndex(0));
			Net_Data.GetInstance().m_stPopupInfo[i].strTitle = jaForm.GetValueWithIndex(1);
			Net_Data.GetInstance().m_stPopupInfo[i].strDesc = jaForm.GetValueWithIndex(2);
		}
		
		//게임정보
		JSonUnityArray ja2 = jsonUnity.GetArrayWithKey("gameInfo");
		// gameInfo is positional: single count, battle count, two home-run counts, challenge
		// count, single wins.
		P.m_stUserInfo.nSingleCount = int.Parse(ja2.GetValueWithIndex(0));
		P.m_stUserInfo.nBattleCount = int.Parse(ja2.GetValueWithIndex(1));
		//---세미홈런, 챌린지홈런 별도!! 서버패킷에도 별도로 들어옴
		//---우선은 로컬 클라에서만 묶어줌
		Database.GetInstance ().m_stGamePlayCount.nPlayCardBattle = P.m_stUserInfo.nBattleCount;

		// The two home-run counts at positions 2 and 3 are added into one counter; for example 4
		// and 6 give nHomerunCount 10.
		P.m_stUserInfo.nHomerunCount = int.Parse(ja2.GetValueWithIndex(2)) + int.Parse(ja2.GetValueWithIndex(3));
		P.m_stUserInfo.nChallengeCount = int.Parse(ja2.GetValueWithIndex(4));

		P.m_stUserInfo.nSingleWin = int.Parse(ja2.GetValueWithIndex(5));
		
		JSonUnityArray ja3 = jsonUnity.GetArrayWithKey("socialAccountInfo");
		// Positions 2 and 3 of socialAccountInfo are not read; every other position from 0 to 13
		// is parsed unconditionally.
		int nFriendPhoto		= int.Parse(ja3.GetValueWithIndex(0));
		int nServerWeek	= int.Parse(ja3.GetValueWithIndex(1));
		int nReqKakaoTotalCnt	= int.Parse(ja3.GetValueWithIndex(4));
		int nReqKakaoDayCnt	= int.Parse(ja3.GetValueWithIndex(5));
		int nOpOption1		= int.Parse(ja3.GetValueWithIndex(6));
		int nOpOption2		= int.Parse(ja3.GetValueWithIndex(7));
		int nOpOption3		= int.Parse(ja3.GetValueWithIndex(8));
		int nLastServerWeek	= int.Parse(ja3.GetValueWithIndex(9));
		int nReqKakaoNewIcon= int.Parse(ja3.GetValueWithIndex(10));
		int nOpOption4		= int.Parse(ja3.GetValueWithIndex(11));
		int nOpOption5		= int.Parse(ja3.GetValueWithIndex(12));
		int nOpOption6		= int.Parse(ja3.GetValueWithIndex(13));
		
		// The seventh option defaults to on (1). It is read from position 14 only when PvP is
		// active and the array has more than 14 entries, so shorter responses keep it enabled.
		int nOpOption7		= 1;
		
		if(CPacketProcessFunction.GetInstance().GetPvPActive()==true && ja3.Count>14)
		{			
			nOpOption7 = int.Parse(ja3.GetValueWithIndex(14));
		}
		
		// Every option flag here follows the same rule: zero means off, any other value means on.
		Database.GetInstance().m_stOption.bPhotoPublic		= (nFriendPhoto == 0) ? false : true; 
		P.m_stUserInfo.nServerWeek				= nServerWeek;
		Net_Data.GetInstance().m_nReqKakaoTotalCnt = nReqKakaoTotalCnt;
		Net_Data.GetInstance().m_nReqKakaoDayCnt = nReqKakaoDayCnt;
		// Turns the total request count into a tier from 0 to 5 using thresholds 5, 10, 20, 30 and
		// 40; for example 25 first matches the >= 20 branch and gives tier 3, and 4 gives 0.
		if(Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 40)			Net_Data.GetInstance().m_nReqKakaoTotalCheck = 5;
		else if(Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 30)	Net_Data.GetInstance().m_nReqKakaoTotalCheck = 4;
		else if(Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 20) Net_Data.GetInstance().m_nReqKakaoTotalCheck = 3;
		else if(Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 10) Net_Data.GetInstance().m_nReqKakaoTotalCheck = 2;
		else if(Net_Data.GetInstance().m_nReqKakaoTotalCnt >= 5)	Net_Data.GetInstance().m_nReqKakaoTotalCheck = 1;
		else														Net_Data.GetInstance().m_nReqKakaoTotalCheck = 0;
		
		Database.GetInstance().m_stOption.bEvent		= (nOpOption1 == 0) ? false : true; 
		Database.GetInstance().m_stOption.bGift			= (nOpOption2 == 0) ? false : true; 
		Database.GetInstance().m_stOption.bReset		= (nOpOption3 == 0) ? false : true; 
		P.m_stUserInfo.nLastServerWeek				= nLastServerWeek;
		// The friend-request new icon uses the same zero-is-off rule as the options.
		Net_Data.GetInstance().m_bNewIcon_FriendReq = (nReqKakaoNewIcon == 0) ? false : true;
		Database.GetInstance().m_stOption.bBattle			= (nOpOption4 == 0) ? false : true; 
		Database.GetInstance().m_stOption.bfriendExplore	= (nOpOption5 == 0) ? false : true;
		Database.GetInstance().m_stOption.bScout			= (nOpOption6 == 0) ? false : true;
		Database.GetInstance().m_stOption.bPvPInvite		= (nOpOption7 == 0) ? false : true;
		
		
		parseAcheivBookInfo(jsonUnity);
		
		// Slot counts are refreshed before the mission data is rebuilt.
		P.DB_Update_CardShop_CountEquipItemSlot();
		P.DB_Update_CardShop_CountUseItemSlot();		
		// All mission types are reset first. Each edited mission record then re-initialises one
		// entry from its type, index, progress, id and state.
		Data_Base.MissionData.GetInstance().Init_MissionData(Data_Base.MISSIONTYPE.ALL);		
		JSonUnityArray ja4 = jsonUnity.GetArrayWithKey("editedGameMissionInfo");
		if(ja4 != null)
		{
			if(ja4.Count > 0)
			{
				for( int k=0 ; k < ja4.Count; k++ )
				{
					JSonUnityArray jaForm = ja4.GetArrayWithIndex(k);
					int index = int.Parse(jaForm.GetValueWithIndex(0));
					int id = int.Parse(jaForm.GetValueWithIndex(1));
					int progress = int.Parse(jaForm.GetValueWithIndex(2));
					int type = int.Parse(jaForm.GetValueWithIndex(3));
					int state_type = int.Parse(jaForm.GetValueWithIndex(4));
					
					Data_Base.MissionData.GetInstance().Init_MissionData((MISSIONTYPE)type, index, progress, id, state_type);
				}
				
				// Daily missions are sorted before conversion, while week and month are converted
				// and then sorted; guerilla is converted only. The info list is cleared last, once
				// every type has been converted.
				Data_Base.MissionData.GetInstance().Sort_MissionList(Data_Base.MISSIONTYPE.DAILY);
				Data_Base.MissionData.GetInstance().Convert_MissionListArry(Data_Base.MISSIONTYPE.DAILY);
				Data_Base.MissionData.GetInstance().Convert_MissionListArry(Data_Base.MISSIONTYPE.GUERILLA);
				Data_Base.MissionData.GetInstance().Convert_MissionListArry(Data_Base.MISSIONTYPE.WEEK);
				Data_Base.MissionData.GetInstance().Convert_MissionListArry(Data_Base.MISSIONTYPE.MONTH);				
				Data_Base.MissionData.GetInstance().Sort_MissionList(Data_Base.MISSIONTYPE.WEEK);
				Data_Base.MissionData.GetInstance().Sort_MissionList(Data_Base.MISSIONTYPE.MONTH);				
				Data_Base.MissionData.GetInstance().Clear_MissionInfoList();
			}
		}
		
		// Currency and friend point totals are reported as current achievement progress; the casts
		// narrow nGuny and nCash to int.
		AchieveManager.instance.UpdateProgress( EnumList.eACHIEVE.GET_CURRENT_GUNNY, 0, (int)Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny );
		AchieveManager.instance.UpdateProgress( EnumList.eACHIEVE.GET_CURRENT_MAGUBALL, 0, (int)Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash );
		AchieveManager.instance.UpdateProgress( EnumList.eACHIEVE.GET_CURRENT_FRIENDPOINT, 0, P.m_stUserInfo.nSocialPoint );
		
		//초기화
		int nNoticeCount = 0;
		int nReadCount = 0;
		Data_Base.Database.GetInstance().m_stNoticeMessageList.Clear();
		

		// When flag 15 is open, a built-in notice is stored at slot 0 with flag URL 5 plus the
		// login sns_idx as its URL. The notice list is cleared first and the count moves to 1, so
		// server notices below are stored after it.
		if(InitFlag.GetInstance().IsOpenFlag(15) == true)
		{
			Database.ST_NOTICE st = new Database.ST_NOTICE();
			st.Clear();
			st.nIndex = 1;
			st.nCarrierID = Net_Data.GetInstance().m_nLoginData.carrier_id;
			st.strURL = InitFlag.GetInstance().GetFlagUrl(5) + Net_Data.GetInstance().m_nLoginData.sns_idx;
			st.nMode = 0;
			Database.GetInstance().m_stNoticeList.Clear();
			Database.GetInstance().DB_Set_Notice(nNoticeCount, st);
			nNoticeCount++;
			Database.GetInstance().DB_Set_NoticeListMax(nNoticeCount);
		}
		
		
		// The list max and message count are only rewritten when the server sent notices. With
		// none, the max set for the flag-15 notice, if any, remains.
		if(Net_Data.GetInstance().m_stRecv_NoticeList.nMax > 0)
		{
			for(i=0;i< Net_Data.GetInstance().m_stRecv_NoticeList.nMax;i++)
			{
				// Message modes skip the read checks and go into the message list whenever the
				// carrier matches the login carrier or is 0, which matches any carrier.
				if(Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nMode == (int)_NOTICE_MODE_TYPE.NT_EVENT_NOTICE_MESSAGE ||
					Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nMode == (int)_NOTICE_MODE_TYPE.NT_MESSAGE_ONLY)
				{
					if(Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nCarrierID == Net_Data.GetInstance().m_nLoginData.carrier_id ||
						Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nCarrierID == 0)
					{
						// The message text is taken from the notice's strURL field.
						Database.GetInstance().m_stNoticeMessageList.stNoticeMessage[nReadCount].nMode = Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nMode;
						Database.GetInstance().m_stNoticeMessageList.stNoticeMessage[nReadCount].strMessage = Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].strURL;
						nReadCount++;
					}
				}						
				else
				{
					// Other notices are kept only if they are not already read, not read today,
					// and aimed at this carrier or carrier 0.
					if(Database.GetInstance().DB_Is_ReadNoticeList(Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nIndex) == false)
					{
						if(Database.GetInstance().DB_Is_ReadTodayNotice(Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nIndex) == false)
						{
							if(Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nCarrierID == Net_Data.GetInstance().m_nLoginData.carrier_id ||
								Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nCarrierID == 0)
							{
								// An in-app event page notice is rewritten in place as an event
								// link with ?userId= and sns_idx appended, so it passes the mode
								// filter below and is stored; for example page with sns_idx 77
								// becomes page?userId=77.
								if(Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nMode == (int)_NOTICE_MODE_TYPE.NT_GO_APP_EVENTPAGE)
								{
									string strtemp	= Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].strURL+"?userId="+Net_Data.GetInstance().m_nLoginData.sns_idx;
									
									Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nMode = (int)_NOTICE_MODE_TYPE.NT_EVENT_NOTICE_LINK;
									Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].strURL = strtemp;
								}
								
								// Notices that open a web page directly are never stored in the
								// notice list.
								if(Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nMode != (int)_NOTICE_MODE_TYPE.NT_OPEN_WEBPAGE_DIRECTLY &&
									Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i].nMode != (int)_NOTICE_MODE_TYPE.NT_GO_APP_EVENTPAGE)
								{
									Database.GetInstance().DB_Set_Notice(nNoticeCount, Net_Data.GetInstance().m_stRecv_NoticeList.stNotice[i]);
									nNoticeCount++;	
								}
							}
						}
					}
				}
			}
			
			Database.GetInstance().DB_Set_NoticeListMax(nNoticeCount);
			Database.GetInstance().m_stNoticeMessageList.nCount = nReadCount;
		}
		
		
		// Owned equipment and the deck uniform are rebuilt from this response; m_nHaveEquipCnt
		// counts only non-uniform items.
		Net_Data.GetInstance().m_stEquipHaveList.Clear();
		Data_Base.PlayerData.GetInstance().m_stSetDeckUniform.Clear();
		// One working struct is reused for every item; SecureVer_init and Clear run on it each
		// pass before the five positional fields are assigned.
		Net_Data.ST_EQUIP_HAVE_LIST tt_EquipHave = new Net_Data.ST_EQUIP_HAVE_LIST();
		JSonUnityArray jsUserEquip = jsonUnity.GetArrayWithKey("accountEquipmentInfo");
		bool Check_Uniform = false;
		Net_Data.GetInstance().m_nHaveEquipCnt = 0;
		
		for(i=0;i<jsUserEquip.Count;i++)
		{
			JSonUnityArray UserEquip = jsUserEquip.GetArrayWithIndex(i);
			tt_EquipHave.SecureVer_init();
			tt_EquipHave.Clear();
			tt_EquipHave.nSerial	= int.Parse(UserEquip.GetValueWithIndex(0));	//일련번호 - !!
			tt_EquipHave.nIndex		= int.Parse(UserEquip.GetValueWithIndex(1));	//아이템 일련번호
			tt_EquipHave.nParts		= int.Parse(UserEquip.GetValueWithIndex(2));	//착용부위
			tt_EquipHave.nLevel		= int.Parse(UserEquip.GetValueWithIndex(3));	//강화치 (0~2) (0:미강화, 1:강화, 2강화+)
			tt_EquipHave.nWear		= int.Parse(UserEquip.GetValueWithIndex(4));	//0:미착용 1:착용		
			Net_Data.GetInstance().m_stEquipHaveList.Add(tt_EquipHave);
			
			//단장 데이터 설정 (단장부분 패킷 없으면 기본단장 셋팅
			if(tt_EquipHave.nParts == (int)EnumList.ITEM_PARTS.UNIFORM)
			{
				Check_Uniform = true;
				
				Data_Base.PlayerData.GetInstance().m_stSetDeckUniform.bExists = true;
				Data_Base.PlayerData.GetInstance().m_stSetDeckUniform.info = tt_EquipHave;
			}
			else
			{
				Net_Data.GetInstance().m_nHaveEquipCnt++;
				
				// Until a uniform has been seen, non-uniform items keep bExists false.
				if(Check_Uniform == false)	Data_Base.PlayerData.GetInstance().m_stSetDeckUniform.bExists = false;
			}
		}
		
		//단장 데이터 설정 (단장부분 패킷 없으면 기본단장 셋팅
		if(Check_Uniform == false)
		{
			tt_EquipHave.SecureVer_init();
			
			//기본 단장 셋팅..
			tt_EquipHave.nSerial = -919191;
			tt_EquipHave.nIndex = -1;
			tt_EquipHave.nParts = (int)EnumList.ITEM_PARTS.UNIFORM;
			tt_EquipHave.nLevel = 1;
			tt_EquipHave.nWear = 0;
			
			Net_Data.GetInstance().m_stEquipHaveList.Add(tt_EquipHave);
		}
		
		// When new_equip is 0, each owned item is matched by nIndex against the master equipment
		// list. Resource, grade, name and added-ability data are copied from the match, and
		// nDataIndex records its master position.
		if (P.m_stUiConcept.new_equip == 0)
		{
			for(i=0; i<Data_Base.PlayerData.GetInstance().m_stAllEquipList.Count; i++)
			{
				for(int k=0; k<Net_Data.GetInstance().m_stEquipHaveList.Count; k++)
				{					
					if (Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nIndex == Net_Data.GetInstance().m_stEquipHaveList[k].nIndex)
					{
						// The list entry is read into the working struct, enriched, and stored
						// back at the same position once the wear check is done.
						tt_EquipHave = Net_Data.GetInstance().m_stEquipHaveList[k];
						tt_EquipHave.nResource = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nResource;
						tt_EquipHave.nGrade = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nGrade;
						tt_EquipHave.nDataIndex = i;
						tt_EquipHave.strName = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].strName;
						tt_EquipHave.nAddAbility = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nAddAbility;
						tt_EquipHave.nAddAbilityType = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nAddAbilityType;
						tt_EquipHave.nAddGrade = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nAddGrade;
						if (tt_EquipHave.nWear == 1)
						{
							// Worn items fill the team's slot nParts-1, because parts count from
							// 1. The resource id has nParts*1000000 subtracted, so part 3 with
							// resource 3000012 stores 12.
							Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nParts[tt_EquipHave.nParts-1] = tt_EquipHave.nResource - (tt_EquipHave.nParts*1000000);	//숫자키값이므로..
							Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[tt_EquipHave.nParts-1] = tt_EquipHave.nIndex;
							Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nAddAbility[tt_EquipHave.nParts-1] = tt_EquipHave.nAddAbility;
							Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nAddAbilityType[tt_EquipHave.nParts-1] = tt_EquipHave.nAddAbilityType;							
							Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nAddGrade[tt_EquipHave.nParts-1] =   tt_EquipHave.nAddGrade;														
						}
						
						Net_Data.GetInstance().m_stEquipHaveList[k] = tt_EquipHave;
					}
				}
			}
			
			// Abilities are cleared and then reapplied once for each worn item whose nDataIndex
			// still points to a master entry with the same nIndex; level comes from the owned item
			// and ability type, value and enchant from the master entry.
			Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().AbilityClear();
			for(int k=0; k<Net_Data.GetInstance().m_stEquipHaveList.Count; k++)
			{			
				tt_EquipHave = Net_Data.GetInstance().m_stEquipHaveList[k];
				
				if (Data_Base.PlayerData.GetInstance().m_stAllEquipList[tt_EquipHave.nDataIndex].nIndex == tt_EquipHave.nIndex && tt_EquipHave.nWear == 1)
				{
					EquipmentUse(tt_EquipHave.nLevel,	Data_Base.PlayerData.GetInstance().m_stAllEquipList[tt_EquipHave.nDataIndex].nAbilityType,
													Data_Base.PlayerData.GetInstance().m_stAllEquipList[tt_EquipHave.nDataIndex].nAbilityValue,
													Data_Base.PlayerData.GetInstance().m_stAllEquipList[tt_EquipHave.nDataIndex].nEnchant, true);
				}
			}
		}

		//강화카드 정보 초기화
		Util.Card_Utill.GetInstance().m_stSelectPlayerData.Clear();
			
		//출석
		UserInfo.GetInstance().m_stUserInfo.stUseAttendData.Clear();
		// Attendance state is reset before parsing. nAttendType ends as 0, 1 or 2 depending on the
		// branch taken below.
		UserInfo.GetInstance().m_stUserInfo.nAttendType = 0;
		Net_Data.GetInstance().m_stAttendance.Clear();
		Net_Data.GetInstance().m_stAttendanceReward.Clear();
		
		JSonUnityArray attendDate = jsonUnity.GetArrayWithKey("attendanceDate");
		// attendanceDate is positional: count, special day count, then selection, total and
		// consecutive-day counts at 2 to 4 for the special paths.
		Net_Data.GetInstance().m_stAttendance.nCnt = int.Parse(attendDate.GetValueWithIndex(0));		
		P.m_stUserInfo.stUseAttendData.nSDayCount = int.Parse(attendDate.GetValueWithIndex(1));
		
		// bCheck becomes true when nTodayCheck is 0.
		if(Net_Data.GetInstance().nTodayCheck == 0)			P.m_stUserInfo.stUseAttendData.bCheck = true;
		
		// A count of -1 selects type 1 attendance, which reads positions 2 to 4 and both reward
		// tables. Any other count takes the monthly path, which may also set type 2 below.
		if(Net_Data.GetInstance().m_stAttendance.nCnt == -1)
		{
			P.m_stUserInfo.nAttendType = 1;
			P.m_stUserInfo.stUseAttendData.nSelect	= int.Parse(attendDate.GetValueWithIndex(2));
			P.m_stUserInfo.stUseAttendData.nTotalCount	= int.Parse(attendDate.GetValueWithIndex(3));
			P.m_stUserInfo.stUseAttendData.nCDayCount	= int.Parse(attendDate.GetValueWithIndex(4));
			
			//1주출석
			JSonUnityArray attendDate1 = jsonUnity.GetArrayWithKey("sevenDaysAttendanceInfo");
			if(attendDate1 != null)
			{
				for(i=0;i<attendDate1.Count;i++)
				{
					JSonUnityArray ja_jj = attendDate1.GetArrayWithIndex(i);
					// Row position 0 is not read; positions 1 to 3 give reward type, index and
					// count, stored at the row's number in the fixed arrays.
					P.m_stUserInfo.stUseAttendData.nSDayReward_type[i]		= int.Parse(ja_jj.GetValueWithIndex(1));
					P.m_stUserInfo.stUseAttendData.nSDayReward_idx[i]			= int.Parse(ja_jj.GetValueWithIndex(2));
					P.m_stUserInfo.stUseAttendData.nSDayReward_count[i]		= int.Parse(ja_jj.GetValueWithIndex(3));
				}
			}
			
			JSonUnityArray attendDate2 = jsonUnity.GetArrayWithKey("newAttendanceInfo");
			if(attendDate2 != null)
			{
				for(i=0;i<attendDate2.Count;i++)
				{
					JSonUnityArray ja_nn = attendDate2.GetArrayWithIndex(i);
					P.m_stUserInfo.stUseAttendData.nCDayReward_type[i]		= int.Parse(ja_nn.GetValueWithIndex(1));
					P.m_stUserInfo.stUseAttendData.nCDayReward_idx[i]			= int.Parse(ja_nn.GetValueWithIndex(2));
					P.m_stUserInfo.stUseAttendData.nCDayReward_count[i]		= int.Parse(ja_nn.GetValueWithIndex(3));
				}
			}
		}
		else
		{
			//후보정에서 쓰는 변수
			if(Net_Data.GetInstance().nTodayCheck != 1)	Net_Data.GetInstance().m_stAttendance.bReset = true;
			
			// The monthly count is saved in PlayerPrefs under attendInfo; bReset is raised just
			// before whenever nTodayCheck is not 1.
			PlayerPrefs.SetInt("attendInfo", Net_Data.GetInstance().m_stAttendance.nCnt);
			
			JSonUnityArray attendDate1 = jsonUnity.GetArrayWithKey("attendanceInfo");
			if(attendDate1 != null)
			{
				if(attendDate1.Count > 0)
				{
					// Each monthly reward row is day, type, value and count, appended to
					// m_stAttendanceReward in received order.
					P.m_stUserInfo.nAttendType = 0;
					
					for(i=0;i<attendDate1.Count;i++)
					{
						JSonUnityArray ja_jj = attendDate1.GetArrayWithIndex(i);
						Net_Data.stATTENDANCEREWARDLIST st = new Net_Data.stATTENDANCEREWARDLIST();
						
						st.nDay		= int.Parse(ja_jj.GetValueWithIndex(0));
						st.nType	= int.Parse(ja_jj.GetValueWithIndex(1));
						st.nValue	= int.Parse(ja_jj.GetValueWithIndex(2));
						st.nCnt	= int.Parse(ja_jj.GetValueWithIndex(3));
						
						Net_Data.GetInstance().m_stAttendanceReward.Add(st);
					}
				}
			}
			
			JSonUnityArray attendDate2 = jsonUnity.GetArrayWithKey("dateInfo");
			if(attendDate2 != null)
			{
				if(attendDate2.Count > 0)
				{
					// With dateInfo entries present, both months take its first value; if it is
					// empty, both use the device's current month. If the key is absent, the months
					// are not set here.
					Net_Data.GetInstance().m_stAttendance.nPrevMonth	= int.Parse(attendDate2.GetValueWithIndex(0));
					Net_Data.GetInstance().m_stAttendance.nNextMonth	= Net_Data.GetInstance().m_stAttendance.nPrevMonth;
				}
				else
				{
					Net_Data.GetInstance().m_stAttendance.nPrevMonth	= System.DateTime.Now.Month;
					Net_Data.GetInstance().m_stAttendance.nNextMonth	= System.DateTime.Now.Month;
				}
			}
			
			// 다음날 특별 출석정보가 있을때 2번째 시작
			if(P.m_stUserInfo.stUseAttendData.nSDayCount != -1)
			{
				// A special day count other than -1 switches to type 2 and reads the same fields
				// and reward tables as type 1, then the choice lists.
				P.m_stUserInfo.nAttendType = 2;
				P.m_stUserInfo.stUseAttendData.nSelect		= int.Parse(attendDate.GetValueWithIndex(2));
				P.m_stUserInfo.stUseAttendData.nTotalCount	= int.Parse(attendDate.GetValueWithIndex(3));
				P.m_stUserInfo.stUseAttendData.nCDayCount	= int.Parse(attendDate.GetValueWithIndex(4));
				
				//1주출석
				JSonUnityArray attendDate2_0 = jsonUnity.GetArrayWithKey("sevenDaysAttendanceInfo");
				if(attendDate2_0 != null)
				{
					for(i=0;i<attendDate2_0.Count;i++)
					{
						JSonUnityArray ja_jj = attendDate2_0.GetArrayWithIndex(i);
						P.m_stUserInfo.stUseAttendData.nSDayReward_type[i]		= int.Parse(ja_jj.GetValueWithIndex(1));
						P.m_stUserInfo.stUseAttendData.nSDayReward_idx[i]		= int.Parse(ja_jj.GetValueWithIndex(2));
						P.m_stUserInfo.stUseAttendData.nSDayReward_count[i]	= int.Parse(ja_jj.GetValueWithIndex(3));
					}
				}
				
				JSonUnityArray attendDate2_1 = jsonUnity.GetArrayWithKey("newAttendanceInfo");
				if(attendDate2_1 != null)
				{
					for(i=0;i<attendDate2_1.Count;i++)
					{
						JSonUnityArray ja_nn = attendDate2_1.GetArrayWithIndex(i);
						P.m_stUserInfo.stUseAttendData.nCDayReward_type[i]		= int.Parse(ja_nn.GetValueWithIndex(1));
						P.m_stUserInfo.stUseAttendData.nCDayReward_idx[i]		= int.Parse(ja_nn.GetValueWithIndex(2));
						P.m_stUserInfo.stUseAttendData.nCDayReward_count[i]	= int.Parse(ja_nn.GetValueWithIndex(3));
					}
				}
				
				//선택출석 리스트
				JSonUnityArray attendDate2_3 = jsonUnity.GetArrayWithKey("sevenDaysRemainAttendance1Info");
				
				// The three remain lists are read in parallel by row j, with the first list's
				// length setting the row count. List k writes nChoice_idx[k], so the last row's
				// value wins, and the row's retry type, index, count and colour-formatted name at
				// [k, j].
				if(attendDate2_3 != null && attendDate2_3.Count > 0)
				{
					P.m_stUserInfo.stUseAttendData.bNoneSelect = true;
					JSonUnityArray attendDate2_4 = jsonUnity.GetArrayWithKey("sevenDaysRemainAttendance2Info");
					JSonUnityArray attendDate2_5 = jsonUnity.GetArrayWithKey("sevenDaysRemainAttendance3Info");
					JSonUnityArray attendDate2_6 = jsonUnity.GetArrayWithKey("sevenDaysAttendanceRetryCostInfo");
					for(j=0;j<attendDate2_3.Count;j++)
					{						
						JSonUnityArray ja_rr0	= attendDate2_3.GetArrayWithIndex(j);
						P.m_stUserInfo.stUseAttendData.nChoice_idx[0]			= ja_rr0.GetValueWithIndexInt(0);
						P.m_stUserInfo.stUseAttendData.nRetry_type[0,j]		= ja_rr0.GetValueWithIndexInt(2);
						P.m_stUserInfo.stUseAttendData.nRetry_idx[0,j]		= ja_rr0.GetValueWithIndexInt(3);
						P.m_stUserInfo.stUseAttendData.nRetry_count[0,j]		= ja_rr0.GetValueWithIndexInt(4);
						P.m_stUserInfo.stUseAttendData.strRetryName[0,j]		= Utility.GetInstance().ChangeStringColorFormat( ja_rr0.GetValueWithIndex(5) );
						
						JSonUnityArray ja_rr1	= attendDate2_4.GetArrayWithIndex(j);
						P.m_stUserInfo.stUseAttendData.nChoice_idx[1]			= ja_rr1.GetValueWithIndexInt(0);
						P.m_stUserInfo.stUseAttendData.nRetry_type[1,j]		= ja_rr1.GetValueWithIndexInt(2);
						P.m_stUserInfo.stUseAttendData.nRetry_idx[1,j]		= ja_rr1.GetValueWithIndexInt(3);
						P.m_stUserInfo.stUseAttendData.nRetry_count[1,j]		= ja_rr1.GetValueWithIndexInt(4);
						P.m_stUserInfo.stUseAttendData.strRetryName[1,j]		= Utility.GetInstance().ChangeStringColorFormat( ja_rr1.GetValueWithIndex(5) );
						
						JSonUnityArray ja_rr2	= attendDate2_5.GetArrayWithIndex(j);
						P.m_stUserInfo.stUseAttendData.nChoice_idx[2]			= ja_rr2.GetValueWithIndexInt(0);
						P.m_stUserInfo.stUseAttendData.nRetry_type[2,j]		= ja_rr2.GetValueWithIndexInt(2);
						P.m_stUserInfo.stUseAttendData.nRetry_idx[2,j]		= ja_rr2.GetValueWithIndexInt(3);
						P.m_stUserInfo.stUseAttendData.nRetry_count[2,j]		= ja_rr2.GetValueWithIndexInt(4);
						P.m_stUserInfo.stUseAttendData.strRetryName[2,j]		= Utility.GetInstance().ChangeStringColorFormat( ja_rr2.GetValueWithIndex(5) );
					}

					// Retry price type and price come from positions 0 and 1 of the retry cost
					// array.
					P.m_stUserInfo.stUseAttendData.nRetry_priceType			= attendDate2_6.GetValueWithIndexInt(0);
					P.m_stUserInfo.stUseAttendData.nRetry_price				= attendDate2_6.GetValueWithIndexInt(1);
				}
			}
		}
		
		//클리어 보상
		JSonUnityArray clearReward = jsonUnity.GetArrayWithKey("clearRewardList");
		// Reward type 0 goes to attendance, 2 to the clear data, 3 to weekly and 8 to monthly.
		// Other types are ignored, and a later row of the same type overwrites an earlier one.
		for(i=0;i<clearReward.Count;i++)
		{
			JSonUnityArray jaReward = clearReward.GetArrayWithIndex(i);
			int rewardType = int.Parse(jaReward.GetValueWithIndex(0));
			if(rewardType == 0)
			{
				Net_Data.GetInstance().m_stAttendance.nClearReward_type	= int.Parse(jaReward.GetValueWithIndex(1));
				Net_Data.GetInstance().m_stAttendance.nClearReward_Idx	= int.Parse(jaReward.GetValueWithIndex(2));
				Net_Data.GetInstance().m_stAttendance.nClearRewrad_Cnt	= int.Parse(jaReward.GetValueWithIndex(3));
			}
			else if(rewardType == 2)
			{
				Net_Data.GetInstance().m_stClearMI_Data.nType				= int.Parse(jaReward.GetValueWithIndex(1));
				Net_Data.GetInstance().m_stClearMI_Data.nIdx				= int.Parse(jaReward.GetValueWithIndex(2));
				Net_Data.GetInstance().m_stClearMI_Data.nCnt				= int.Parse(jaReward.GetValueWithIndex(3));
			}
			else if(rewardType == 3)
			{
				Net_Data.GetInstance().m_stWeeklyClearMI_Data.nType		= int.Parse(jaReward.GetValueWithIndex(1));
				Net_Data.GetInstance().m_stWeeklyClearMI_Data.nIdx			= int.Parse(jaReward.GetValueWithIndex(2));
				Net_Data.GetInstance().m_stWeeklyClearMI_Data.nCnt		= int.Parse(jaReward.GetValueWithIndex(3));
			}
			else if(rewardType == 8)
			{
				Net_Data.GetInstance().m_stMonthlyClearMI_Data.nType		= int.Parse(jaReward.GetValueWithIndex(1));
				Net_Data.GetInstance().m_stMonthlyClearMI_Data.nIdx		= int.Parse(jaReward.GetValueWithIndex(2));
				Net_Data.GetInstance().m_stMonthlyClearMI_Data.nCnt		= int.Parse(jaReward.GetValueWithIndex(3));
			}
		}
		
		Net_Data.GetInstance().m_stSingleScheduleData.Clear();
		
		//프렌드(친구요청리스트)정보
		Net_Data.GetInstance().m_strFriendReqList = PlayerPrefs.GetString("FriendList");
		
		// The list is created on first use or emptied on later logins, so it only holds ids from
		// the stored string.
		if (Net_Data.GetInstance().m_stClientFriendReqList == null)
		{
			Net_Data.GetInstance().m_stClientFriendReqList = new List<Net_Data.ST_GAME_REQ_FRIEND>();
		}
		else
		{
			Net_Data.GetInstance().m_stClientFriendReqList.Clear();
		}
		
		if(Net_Data.GetInstance().m_strFriendReqList != string.Empty && Net_Data.GetInstance().m_strFriendReqList.Length > 0)
		{
			string[] temp = Net_Data.GetInstance().m_strFriendReqList.Split('/');
			Net_Data.ST_GAME_REQ_FRIEND st = new Net_Data.ST_GAME_REQ_FRIEND();
			for(i=0;i<temp.Length;i++)
			{
				// A leading slash skips the first piece; empty pieces anywhere else are skipped by
				// the check below.
				if(i == 0 && Net_Data.GetInstance().m_strFriendReqList[0] == '/')	continue;
				
				else if(temp[i] != null && temp[i] != string.Empty)
				{
					st.idx = int.Parse(temp[i]);
					Net_Data.GetInstance().m_stClientFriendReqList.Add(st);
				}
			}
		}
		
		//크로스 프로모션
		Net_Data.GetInstance().m_stCrossPromotion.Clear();
		// Cross promotion entries are appended only when the key exists; the list is cleared
		// either way.
		JSonUnityArray jsCrossPromotion = jsonUnity.GetArrayWithKey("crossPromotionInfo");
		if(jsCrossPromotion != null)
		{
			for(i=0;i<jsCrossPromotion.Count;i++)
			{
				JSonUnityArray CrossPromotion = jsCrossPromotion.GetArrayWithIndex(i);
				Net_Data.ST_CROSS_PROMOTION temp = new Net_Data.ST_CROSS_PROMOTION();
				temp.Clear();
				
				temp.nIndex		= int.Parse(CrossPromotion.GetValueWithIndex(0));
				temp.nType	= int.Parse(CrossPromotion.GetValueWithIndex(1));
				temp.nTarget	= int.Parse(CrossPromotion.GetValueWithIndex(2));
				// The fourth field is parsed as long, unlike the int fields before it.
				temp.nTime		= long.Parse(CrossPromotion.GetValueWithIndex(3));
				
				Net_Data.GetInstance().m_stCrossPromotion.Add(temp);
			}
		}
		
		JSonUnityArray ja15 = jsonUnity.GetArrayWithKey("periodItemInfo");
		if(ja15 != null)
		{
			if(ja15.Count > 0)
			{
				// State and ball values are stored whenever the array has entries; the time at
				// position 2 is read only when the state is 1 or more.
				P.m_nMonthEventState	= int.Parse(ja15.GetValueWithIndex(0));
				P.m_nMonthEventMaguball	= int.Parse(ja15.GetValueWithIndex(1));
				
				if(int.Parse(ja15.GetValueWithIndex(0)) >= 1)
				{
					P.m_nMonthEventTime		= int.Parse(ja15.GetValueWithIndex(2));
				}
			}
		}
		
		//로딩 완료 로그
		FenreToLogo.GetInstance().SendLogData_0001_0002();
		
		// Login count, slot counts and friend point slots are reported to achievements once the
		// account data is in place.
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_LOGIN, 1, 0);
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.BUY_SLOT_PLAYER, 0, P.m_stUserInfo.nSlot);
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.BUY_SLOT_BAT, 0, P.m_stUserInfo.nBatSlot);
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.BUY_SLOT_FRIENDPOINT, 0, P.m_stUserInfo.nSocialSlot);
		
		JSonUnityArray event_popup_info = jsonUnity.GetArrayWithKey("eventPopupInfo");
		// Event popups are cleared and rebuilt. Each row has thirteen positional fields, with
		// position 11 as the initial flag and 12 as the time.
		Net_Data.GetInstance().m_stEventPopup.Clear();
		
		for(j=0;j<event_popup_info.Count;j++)
		{
			JSonUnityArray ja1 = event_popup_info.GetArrayWithIndex(j);
			Net_Data.stEVENT_DATA temp = new Net_Data.stEVENT_DATA();
			temp.Clear();
			
			temp.index			= int.Parse(ja1.GetValueWithIndex(0));
			temp.eType			= int.Parse(ja1.GetValueWithIndex(1));
			temp.resources		= int.Parse(ja1.GetValueWithIndex(2));
			temp.aType			= int.Parse(ja1.GetValueWithIndex(3));
			temp.buttonType		= int.Parse(ja1.GetValueWithIndex(4));
			temp.directType		= int.Parse(ja1.GetValueWithIndex(5));
			temp.ActiveType		= int.Parse(ja1.GetValueWithIndex(6));
			temp.buyActiveType	= int.Parse(ja1.GetValueWithIndex(7));
			
			temp.buyType		= int.Parse(ja1.GetValueWithIndex(8));
			temp.buyTab			= int.Parse(ja1.GetValueWithIndex(9));
			temp.buyIndex		= int.Parse(ja1.GetValueWithIndex(10));
			
			bool bFlag = false;
			if(int.Parse(ja1.GetValueWithIndex(11)) == 1)		bFlag = true;
			
			temp.time = int.Parse(ja1.GetValueWithIndex(12));
			
			// On a day with nTodayCheck 0, a stored view mark or buy mark of 1 also sets the flag.
			if(Net_Data.GetInstance().nTodayCheck == 0)
			{
				if(PlayerPrefs.HasKey(string.Format("EventPopup_Index_{0}", temp.index)) == true)
				{
					if(PlayerPrefs.GetInt(string.Format("EventPopup_Index_{0}", temp.index)) == 1)
					{
						bFlag = true;
					}
				}
				
				if(PlayerPrefs.HasKey(string.Format("EventPopup_Buy_{0}", temp.index)) == true)
				{
					if(PlayerPrefs.GetInt(string.Format("EventPopup_Buy_{0}", temp.index)) == 1)
					{
						bFlag = true;
					}
				}
			}
			else
			{
				// On other days the view mark is deleted, so it lasts only until such a login, and
				// only the buy mark can still set the flag.
				if(PlayerPrefs.HasKey(string.Format("EventPopup_Index_{0}", temp.index)) == true)
				{
					PlayerPrefs.DeleteKey(string.Format("EventPopup_Index_{0}", temp.index));
				}
				
				if(PlayerPrefs.HasKey(string.Format("EventPopup_Buy_{0}", temp.index)) == true)
				{
					if(PlayerPrefs.GetInt(string.Format("EventPopup_Buy_{0}", temp.index)) == 1)
					{
						bFlag = true;
					}
				}
			}
			
			temp.bFlag = bFlag;
			Net_Data.GetInstance().m_stEventPopup.Add(temp);
		}
		
		// This table maps groups to a target index and sort order. It is filled before
		// playerAbilityEventInfo so type 9 events below can look up their group, and it is
		// appended to without being cleared here.
		JSonUnityArray ja_player_ability_info = jsonUnity.GetArrayWithKey("playerAbilityInfo");
		if(ja_player_ability_info != null && ja_player_ability_info.Count > 0)
		{
			for(i=0;i<ja_player_ability_info.Count;i++)
			{
				JSonUnityArray ja_ability = ja_player_ability_info.GetArrayWithIndex(i);
				Data_Base.PlayerData.stEVENT_CARD_DATA temp = new Data_Base.PlayerData.stEVENT_CARD_DATA();
				temp.Clear();
				
				temp.group			= int.Parse(ja_ability.GetValueWithIndex(0));
				temp.targetIndex	= int.Parse(ja_ability.GetValueWithIndex(1));
				temp.sort			= int.Parse(ja_ability.GetValueWithIndex(2));
				
				Data_Base.PlayerData.GetInstance().m_stEventCardDataTable.Add(temp);
			}
		}
		
		JSonUnityArray ja_ddr_button_flag = jsonUnity.GetArrayWithKey("ddrButtonFlag");
		// The four new-icon values for single, home run, battle and challenge are read from fixed
		// positions 0 to 3.
		Net_Data.GetInstance().m_nNewIcon_Single		= int.Parse(ja_ddr_button_flag.GetValueWithIndex(0));
		Net_Data.GetInstance().m_nNewIcon_Homerun	= int.Parse(ja_ddr_button_flag.GetValueWithIndex(1));
		Net_Data.GetInstance().m_nNewIcon_Battle		= int.Parse(ja_ddr_button_flag.GetValueWithIndex(2));
		Net_Data.GetInstance().m_nNewIcon_Challenge	= int.Parse(ja_ddr_button_flag.GetValueWithIndex(3));
		
		JSonUnityArray ja_player_ability_event_info = jsonUnity.GetArrayWithKey("playerAbilityEventInfo");
		Data_Base.PlayerData.GetInstance().m_stEventCardData.Clear();
		
		if(ja_player_ability_event_info != null)
		{
			for(int k=0;k<ja_player_ability_event_info.Count;k++)
			{
				JSonUnityArray ja_player_ability_event = ja_player_ability_event_info.GetArrayWithIndex(k);
				Data_Base.PlayerData.stEVENT_CARD_DATA temp = new Data_Base.PlayerData.stEVENT_CARD_DATA();
				temp.Clear();
				
				temp.eventType		= int.Parse(ja_player_ability_event.GetValueWithIndex(1));
				temp.eventGroup		= int.Parse(ja_player_ability_event.GetValueWithIndex(4));
				temp.eventDesc		= ja_player_ability_event.GetValueWithIndex(3);
				
				// Values above zero are scaled by one millionth, so 250000 becomes 0.25; zero or
				// negative values are parsed without scaling.
				int nValueTemp = int.Parse(ja_player_ability_event.GetValueWithIndex(5));
				if(nValueTemp > 0)
				{
					temp.eventPersent	= float.Parse(ja_player_ability_event.GetValueWithIndex(5)) * 0.000001f;
				}
				else
				{
					temp.eventPersent	= float.Parse(ja_player_ability_event.GetValueWithIndex(5));
				}
				
				temp.time			= int.Parse(ja_player_ability_event.GetValueWithIndex(9));
				
				// Only type 9 events are kept, one entry per table row with the same group,
				// copying that row's target and sort. An event whose group has no row adds
				// nothing.
				if(temp.eventType == 9)
				{
					for(int n=0;n<Data_Base.PlayerData.GetInstance().m_stEventCardDataTable.Count;n++)
					{
						if(Data_Base.PlayerData.GetInstance().m_stEventCardDataTable[n].group == temp.eventGroup)
						{
							temp.group				= temp.eventGroup;
							temp.targetIndex		= Data_Base.PlayerData.GetInstance().m_stEventCardDataTable[n].targetIndex;
							temp.sort				= Data_Base.PlayerData.GetInstance().m_stEventCardDataTable[n].sort;
							
							Data_Base.PlayerData.GetInstance().m_stEventCardData.Add(temp);
						}
					}
				}
			}
		}
		
		// The event card list is sorted with EventCardData_Sort once all entries are added.
		Data_Base.PlayerData.GetInstance().m_stEventCardData.Sort(EventCardData_Sort);
		
		//이벤트 패킷 StatusNotice
		JSonUnityArray ja_status_notice = jsonUnity.GetArrayWithKey("ddrChattingMsgInfo");
		if(ja_status_notice != null && ja_status_notice.Count > 0)
		{
			for(i=0;i<ja_status_notice.Count;i++)
			{
				JSonUnityArray ja0 = ja_status_notice.GetArrayWithIndex(i);
				
				int type = int.Parse(ja0.GetValueWithIndex(0));
				int server_ver = int.Parse(ja0.GetValueWithIndex(1));
				
				// Cached chat tips are keyed by server type (TEST, QA, or REAL for anything else)
				// and by Game_Setting.Get_Local, so each server and locale keeps its own version,
				// count and text.
				int local_ver = 0;
				if(Game_Setting.Get_Server() == SERVER_TYPE.TEST)
				{
					local_ver = PlayerPrefs.GetInt(string.Format("ChatTip_Ver_TEST_{0}",Game_Setting.Get_Local()), 0);
				}
				else if(Game_Setting.Get_Server() == SERVER_TYPE.QA)
				{
					local_ver = PlayerPrefs.GetInt(string.Format("ChatTip_Ver_QA_{0}",Game_Setting.Get_Local()), 0);
				}
				else
				{
					local_ver = PlayerPrefs.GetInt(string.Format("ChatTip_Ver_REAL_{0}",Game_Setting.Get_Local()), 0);
				}
				
				//채팅팁
				if(type == 1)
				{
					bool bSuccess = false;
					Net_Data.GetInstance().m_stChatMsgInfo.Clear();
					Net_Data.GetInstance().m_stChatMsgInfo.nType			= type;
					Net_Data.GetInstance().m_stChatMsgInfo.nLocalVer		= local_ver;
					Net_Data.GetInstance().m_stChatMsgInfo.nServerVer	= server_ver;
					
					
					// When the server and local versions match and a positive tip count is stored,
					// the cached Base64 text is decoded as UTF-8 and split on '|'. Each piece is
					// added with its position as id.
					if(Net_Data.GetInstance().m_stChatMsgInfo.nServerVer == Net_Data.GetInstance().m_stChatMsgInfo.nLocalVer)
					{
						//로컬 데이터 사용
						int cnt = 0;
						
						if(Game_Setting.Get_Server() == SERVER_TYPE.TEST)
						{
							cnt = PlayerPrefs.GetInt(string.Format("ChatTip_MAX_TEST_{0}",Game_Setting.Get_Local()), 0);
						}
						else if(Game_Setting.Get_Server() == SERVER_TYPE.QA)
						{
							cnt = PlayerPrefs.GetInt(string.Format("ChatTip_MAX_QA_{0}",Game_Setting.Get_Local()), 0);
						}
						else
						{
							cnt = PlayerPrefs.GetInt(string.Format("ChatTip_MAX_REAL_{0}",Game_Setting.Get_Local()), 0);
						}
						
						if(cnt > 0)
						{
							string get_text = string.Empty;
							if(Game_Setting.Get_Server() == SERVER_TYPE.TEST)
							{
								get_text = Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString(string.Format("ChatTip_Text_TEST_{0}", Game_Setting.Get_Local()))));
							}
							else if(Game_Setting.Get_Server() == SERVER_TYPE.QA)
							{
								get_text = Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString(string.Format("ChatTip_Text_QA_{0}", Game_Setting.Get_Local()))));
							}
							else
							{
								get_text = Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString(string.Format("ChatTip_Text_REAL_{0}", Game_Setting.Get_Local()))));
							}
							
							string[] arr_text = get_text.Split('|');
							for(int n=0;n<arr_text.Length;n++)
							{
								// Tips are appended to m_stChatMsgData, which this method does not
								// clear first.
								Net_Data.GetInstance().m_stChatMsgData.Add(new Net_Data.ST_CHAT_MSG_DATA(n, arr_text[n]));
							}
							
							bSuccess = true;
						}
					}
					
					// When the versions differ or no tips are stored, the local version is reset
					// to 0 and GAME_CHATTINGMSGINFO is requested.
					if(bSuccess == false)
					{
						Net_Data.GetInstance().m_stChatMsgInfo.nLocalVer = 0;
						Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHATTINGMSGINFO);
					}
				}
			}
		}
		
		JSonUnityArray ja_mission_info = jsonUnity.GetArrayWithKey("missionInfo");
		if(ja_mission_info != null && ja_mission_info.Count > 0)
		{
			// Mission info is positional: two reward checks, three event flags, then daily, weekly
			// and monthly remain times.
			Net_Data.GetInstance().nTodayWeeklyRewardCheck	= int.Parse(ja_mission_info.GetValueWithIndex(0));
			Net_Data.GetInstance().nTodayMonthlyRewardCheck	= int.Parse(ja_mission_info.GetValueWithIndex(1));
			
			Net_Data.GetInstance().isInDailyEvent			= int.Parse(ja_mission_info.GetValueWithIndex(2));
			Net_Data.GetInstance().isInWeeklyEvent			= int.Parse(ja_mission_info.GetValueWithIndex(3));
			Net_Data.GetInstance().isInMonthlyEvent			= int.Parse(ja_mission_info.GetValueWithIndex(4));
			
			Net_Data.GetInstance().dailyMissionRemainTime					= int.Parse(ja_mission_info.GetValueWithIndex(5));
			Net_Data.GetInstance().weeklyMissionRemainTime				= int.Parse(ja_mission_info.GetValueWithIndex(6));
			Net_Data.GetInstance().monthlyMissionRemainTime			= int.Parse(ja_mission_info.GetValueWithIndex(7));
		}
		
		//카드 강화 재시도 정보
		JSonUnityArray ja_retry_info = jsonUnity.GetArrayWithKey("cardGradeUpRetryInfo");
		if(ja_retry_info != null && ja_retry_info.Count > 0)
		{
			long logIndex				= ja_retry_info.GetValueWithIndexLong(0);
			int mainPlayerIndex			= ja_retry_info.GetValueWithIndexInt(1);
			int subPlayerIndex0			= ja_retry_info.GetValueWithIndexInt(2);
			int subPlayerIndex1			= ja_retry_info.GetValueWithIndexInt(3);
			
			// The enchant data is read from Card_Utill, cleared, edited locally and assigned back
			// at the end; the cost and discount blocks below do the same.
			Card_Utill.ST_ENCHANT_DATA temp = Card_Utill.GetInstance().m_stEnchantData;
			temp.Clear();
			
			// Indices above 200000 are looked up as batters and all others as pitchers. Each card
			// looked up gets level 1 through G_SetInt.
			if(mainPlayerIndex > 200000)
			{
				temp.m_gradeRetryBat[0] = PlayerData.GetInstance().GetBatterByIndex(mainPlayerIndex);
				Utility.G_SetInt(temp.m_gradeRetryBat[0].g_level, 1);
				// Only the main card receives the log index as serial_idx.
				temp.m_gradeRetryBat[0].serial_idx = logIndex;
			}
			else
			{
				temp.m_gradeRetryPit[0] = PlayerData.GetInstance().GetPitcherByIndex(mainPlayerIndex);
				Utility.G_SetInt(temp.m_gradeRetryPit[0].g_level, 1);
				temp.m_gradeRetryPit[0].serial_idx = logIndex;
			}
			
			// Each sub card present adds one to nRetryCnt, so the count ends between 0 and 2. The
			// first sub card is skipped at 0 or below; the second is used only when positive.
			if(subPlayerIndex0 > 200000)
			{
				temp.m_gradeRetryBat[1] = PlayerData.GetInstance().GetBatterByIndex(subPlayerIndex0);
				Utility.G_SetInt(temp.m_gradeRetryBat[1].g_level, 1);
				
				++temp.nRetryCnt;
			}
			else if(subPlayerIndex0 > 0)
			{
				temp.m_gradeRetryPit[1] = PlayerData.GetInstance().GetPitcherByIndex(subPlayerIndex0);
				Utility.G_SetInt(temp.m_gradeRetryPit[1].g_level, 1);
				
				++temp.nRetryCnt;
				
			}
			
			if(subPlayerIndex1 > 0)
			{
				if(subPlayerIndex1 > 200000)
				{
					temp.m_gradeRetryBat[2] = PlayerData.GetInstance().GetBatterByIndex(subPlayerIndex1);
					Utility.G_SetInt(temp.m_gradeRetryBat[2].g_level, 1);
					
					++temp.nRetryCnt;
				}
				else
				{
					temp.m_gradeRetryPit[2] = PlayerData.GetInstance().GetPitcherByIndex(subPlayerIndex1);
					Utility.G_SetInt(temp.m_gradeRetryPit[2].g_level, 1);
					
					++temp.nRetryCnt;
				}
			}
			
			Card_Utill.GetInstance().m_stEnchantData = temp;
		}
		
		//카드 강화 재시도 비용
		JSonUnityArray ja_retry_cost = jsonUnity.GetArrayWithKey("cardGradeUpRetryCostInfo");
		if(ja_retry_cost != null && ja_retry_cost.Count > 0)
		{
			Card_Utill.ST_ENCHANT_DATA temp = Card_Utill.GetInstance().m_stEnchantData;
			// Position 0 of the cost array is not read; price type and the two prices come from
			// positions 1 to 3.
			int priceType = ja_retry_cost.GetValueWithIndexInt(1);
			int price0 = ja_retry_cost.GetValueWithIndexInt(2);
			int price1 = ja_retry_cost.GetValueWithIndexInt(3);
			
			temp.nRetryPriceType = priceType;
			temp.nRetryPrice[0] = price0;
			temp.nRetryPrice[1] = price1;
			
			Card_Utill.GetInstance().m_stEnchantData = temp;
		}
		
		//카드 강화 재시도 할인 정보
		JSonUnityArray ja_retry_sale = jsonUnity.GetArrayWithKey("cardGradeUpRetryDiscountInfo");
		if(ja_retry_sale != null && ja_retry_sale.Count > 0)
		{
			Card_Utill.ST_ENCHANT_DATA temp = Card_Utill.GetInstance().m_stEnchantData;
			// Position 0 of the discount array is not read; the two discounts come from positions
			// 1 and 2.
			int sale0 = ja_retry_sale.GetValueWithIndexInt(1);
			int sale1 = ja_retry_sale.GetValueWithIndexInt(2);
			
			temp.nRetrySailPur[0] = sale0;
			temp.nRetrySailPur[1] = sale1;
			
			Card_Utill.GetInstance().m_stEnchantData = temp;
		}
		
		//지속적인 유저 관리 - 복귀미션.
		JSonUnityArray ja_comeback_mission = jsonUnity.GetArrayWithKey("newComebackMissionInfo");
		if(ja_comeback_mission != null && ja_comeback_mission.Count > 0)
		{
			// The first value is stored as the userType byte. Mission data is loaded, and the next
			// two values are passed as server info, only when IsNewReturnMissionUser accepts it.
			AchieveManager.instance.userType = (byte)(int.Parse(ja_comeback_mission.GetValueWithIndex(0)));
			
			if(AchieveManager.instance.IsNewReturnMissionUser())
			{
				Mission_NewReturnUserMgr.instance.LoadData();
				
				//신규 복귀유저 셋팅..
				Mission_NewReturnUserMgr.instance.SetServerInfo(	(byte)(int.Parse(ja_comeback_mission.GetValueWithIndex(1))),
																	(int.Parse(ja_comeback_mission.GetValueWithIndex(2)))			);
			}
		}
		
		Data_Base.PlayerData.GetInstance().initUpgradeFailValue();
		
		//VIP 오픈
		JSonUnityArray ja_vip_grade_info = jsonUnity.GetArrayWithKey("vipGrade");
		
		// VIP state is cleared and rebuilt. Each path below ends by calling
		// Goto_ITEM_VIPREWARDLIST or by requesting LOGIN_ACCOUNTTEAMINFO.
		P.m_stUserInfo.stUseVip.Clear();
		
		if(ja_vip_grade_info != null)
		{
			if(ja_vip_grade_info.Count > 0)
			{
				// An empty or null grade at position 0 skips parsing and calls
				// Goto_ITEM_VIPREWARDLIST.
				if(ja_vip_grade_info.GetValueWithIndex(0) != null && ja_vip_grade_info.GetValueWithIndex(0) != string.Empty)
				{
					P.m_stUserInfo.stUseVip.nMyGrade		= int.Parse(ja_vip_grade_info.GetValueWithIndex(0));
					P.m_stUserInfo.stUseVip.nMyExp			= int.Parse(ja_vip_grade_info.GetValueWithIndex(1));
					P.m_stUserInfo.stUseVip.nVersion		= int.Parse(ja_vip_grade_info.GetValueWithIndex(2));
					
					// nMax is both stored and kept locally as the number of cached rows to read.
					int nMax = P.m_stUserInfo.stUseVip.nMax = int.Parse(ja_vip_grade_info.GetValueWithIndex(3));
					
					// The previous grade and exp start out equal to the current values.
					P.m_stUserInfo.stUseVip.nMyPrevGrade	= P.m_stUserInfo.stUseVip.nMyGrade;
					P.m_stUserInfo.stUseVip.nMyPrevExp		= P.m_stUserInfo.stUseVip.nMyExp;
					if(P.m_stUserInfo.stUseVip.nMyGrade > 0)
					{
						P.m_stUserInfo.stUseVip.bVip = true;
					}
					
					// Cached VIP tables in PlayerPrefs are used only when a stored version exists
					// and equals the server's; otherwise Goto_ITEM_VIPREWARDLIST is called.
					if(PlayerPrefs.HasKey("VIP_Data_Version") == true)
					{
						int nLocalVip = PlayerPrefs.GetInt("VIP_Data_Version");
						if(P.m_stUserInfo.stUseVip.nVersion == nLocalVip)
						{
							// Each cached table is a comma-separated string, and the two
							// description tables are Base64-encoded UTF-8 text; row i of every
							// table forms one grade entry.
							string[] strGrade		= PlayerPrefs.GetString("VIP_Data_Grade").Split(',');
							string[] strNextExp		= PlayerPrefs.GetString("VIP_Data_NextExp").Split(',');
							string[] strRType		= PlayerPrefs.GetString("VIP_Data_RType").Split(',');
							string[] strType		= PlayerPrefs.GetString("VIP_Data_Tpye").Split(',');
							string[] strValue		= PlayerPrefs.GetString("VIP_Data_Value").Split(',');
							string[] strDesc		= Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString("VIP_Data_Desc"))).Split(',');
							string[] strDesc2		= Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString("VIP_Data_Desc2"))).Split(',');
							
							for(i=0;i<nMax;i++)
							{
								// An empty field in any numeric table calls
								// Goto_ITEM_VIPREWARDLIST and returns, leaving the lists with the
								// rows added so far.
								if(strGrade[i] == "," || strGrade[i]  == string.Empty)		{ Goto_ITEM_VIPREWARDLIST(); return; }
								if(strNextExp[i] == "," || strNextExp[i]  == string.Empty)	{ Goto_ITEM_VIPREWARDLIST(); return; }
								if(strRType[i] == "," || strRType[i]  == string.Empty)		{ Goto_ITEM_VIPREWARDLIST(); return; }
								if(strType[i] == "," || strType[i]  == string.Empty)		{ Goto_ITEM_VIPREWARDLIST(); return; }
								if(strValue[i] == "," || strValue[i]  == string.Empty)		{ Goto_ITEM_VIPREWARDLIST(); return; }
								
								int nGrade		= int.Parse(strGrade[i]);
								int nNextExp	= int.Parse(strNextExp[i]);
								int nRType		= int.Parse(strRType[i]);
								int nType		= int.Parse(strType[i]);
								int nValue		= int.Parse(strValue[i]);
								string strD		= strDesc[i];
								string strD2	= strDesc2[i];
								
								P.m_stUserInfo.stUseVip.nGrade.Add(nGrade);
								P.m_stUserInfo.stUseVip.nNextExp.Add(nNextExp);
								P.m_stUserInfo.stUseVip.nRType.Add(nRType);
								P.m_stUserInfo.stUseVip.nType.Add(nType);
								P.m_stUserInfo.stUseVip.nValue.Add(nValue);
								P.m_stUserInfo.stUseVip.strDesc.Add(strD);
								P.m_stUserInfo.stUseVip.strDesc2.Add(strD2);
							}
							
							// A grade at or above nMax is capped to nMax, with exp set to the last
							// grade's next-exp; for example nMax 10 and grade 12 give grade 10 and
							// nNextExp[9].
							if(P.m_stUserInfo.stUseVip.nMyGrade >= nMax)
							{
								P.m_stUserInfo.stUseVip.nMyGrade		= nMax;
								P.m_stUserInfo.stUseVip.nMyExp			= P.m_stUserInfo.stUseVip.nNextExp[nMax-1];
							}
							
							// With the tables loaded, buffs are checked and then the team info
							// request is sent.
							VipMgr.GetInstance().Checking_Buff();
							
							Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO);
						}
						else
						{
							Goto_ITEM_VIPREWARDLIST();
						}
					}
					else
					{
						Goto_ITEM_VIPREWARDLIST();
					}
				}
				else
				{
					Goto_ITEM_VIPREWARDLIST();
				}
			}
			else
			{
				Goto_ITEM_VIPREWARDLIST();
			}
		}
		else
		{
			// With no vipGrade key at all, VIP stays cleared and the team info request is sent
			// directly.
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO);
		}
		
	}
}
}
