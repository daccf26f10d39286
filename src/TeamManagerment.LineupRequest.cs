/*
 * Drives the lineup screen of TeamManagerment: it lays out the current lineup cards for the
 * selected tab and builds lineup-change requests for the server. cardScrollReflash reads the
 * current lineup tables (m_tblBI batters, m_tblPI pitchers, m_tblSI/m_tblCI staff and cheer),
 * moves each card object under its slot and writes the slot labels. setLineupToServer1 swaps two
 * lineup slots, while setLineupToServer2 swaps a lineup slot with a card chosen from the owned
 * list or removes one. Both fill the shared Net_Data fields m_stLineUpChange1/2, m_nLineUpType and
 * the slot numbers, then send GAME_LINEUPCHANGE. m_bCard_Change_Flag gates every send, and
 * set-deck confirmations go through CallBack_LineUpCheck first.
 */
using UnityEngine;
using Data_Base;
using EnumList;
using Network_Web;
using Util;

public partial class TeamManagerment : MonoBehaviour
{
	// ------------------------------------------------------------------------
	// 선수카드 외곽 타입별 컬러 설정
	private void SetNameBG ( GameObject _gameObject, int grade )
	{
		// Remaps three grade values before building the sprite name, so grade 12 uses bg_6, 11
		// uses bg_4 and 4 uses bg_5. Because the tests are else-if, 11 becomes 4 and is not
		// remapped again to 5; every other grade is used unchanged.
		if(grade == 12) grade = 6;
		else if(grade == 11) grade = 4;
		else if(grade == 4) grade = 5;

		// The sprite lives on the card's child named "0.nameBG", so the card prefab must have that
		// child for the lookup to succeed.
		Util.Utility.GetInstance().GetChiledObject("0.nameBG",_gameObject).GetComponent<UISprite>().spriteName = 
			string.Format("common_level_bg_{0}",grade);


	}

	// 현재 라인업 선수카드 생성
	private void cardScrollReflash ()
	{
		// Counts the staff and cheer cards placed on the staff tab; the other tabs leave it at 0.
		int _nCardCount = 0;
		bool[] bSetDeck = new bool[2];

		// The deck labels are compared before SetDeckTextReflashed runs, so bSetDeck holds the
		// label state from before this refresh; the final check below uses it.
		if(m_pSetDeckLabel.text == SETDECK[0])
			bSetDeck[0] = true;
		if(m_pSetDeckLabel2.text == SETDECK[1])
			bSetDeck[1] = true;

		SetDeckTextReflashed();

		// Tab 0 shows the 15 batter slots, tab 1 the 10 pitcher slots, and any other value the 6
		// staff slots plus one cheer slot.
		if(m_nSelectTab == 0)
		{
			for ( int i = 0; i < 15;i++ )
			{
				BatterInfo info = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];
				
				// Each card is hidden, reparented under its slot background with unit scale and
				// zero offset, then shown again. This keeps it from appearing at its old place
				// while it moves.
				GameObject _object = DrawPlayerCard.GetInstance().GetMyTeamObject( info.serial_idx );
				_object.SetActive(false);
				Transform _transform = _object.transform;
				_transform.parent = m_pCardBG[0,i];
				_transform.localScale = Vector3.one;
				_transform.localPosition = Vector3.zero;
				_object.SetActive(true);
				
				// Slots 0 to 8 are the batting order and get "order + position" text; slots 9 to
				// 14 all get the same TeamManagerment_text12 label.
				if ( i < 9 )
				{
					// A batter whose current position is neither 1 nor its own position1 is drawn
					// in red. currentPosition is 1-based, hence the -1 when it indexes the
					// new_player_position1 string list.
					if( info.currentPosition != 1 &&
						info.currentPosition != info.position1)
					{
						string name = string.Format("\n{0}", m_BpText.GetStringIndexWithKey("new_player_position1", info.currentPosition - 1));
						string positionfull = m_BpText.GetStringWithKey("new_player_position13",new object[]{i+1,name});
						m_pCardLabel[0,i].text = string.Format("[ff0000]{0}",positionfull);
					}
					else
					{
						m_pCardLabel[0,i].text = 
							m_BpText.GetStringWithKey("new_player_position13",new object[]{i+1,string.Format("\n{0}", 
							m_BpText.GetStringIndexWithKey("new_player_position1", info.currentPosition - 1))});
					}
				}
				else
					m_pCardLabel[0,i].text = m_BpText.GetStringWithKey("TeamManagerment_text12");
			}
			
			// Shows the number of owned cards of this kind in brackets, e.g. "(23)".
			m_pTotalNum[0].text = string.Format("({0})",TeamData.GetInstance().m_HaveList[0].Count);
		}
		else if(m_nSelectTab == 1)
		{
			for (  int i = 0; i < 10;i++ )
			{	
				PitcherInfo info = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i];
				
				GameObject _object = DrawPlayerCard.GetInstance().GetMyTeamObject( info.serial_idx );
				_object.SetActive(false);
				Transform _transform = _object.transform;
				_transform.parent = m_pCardBG[1,i];
				_transform.localScale = Vector3.one;
				_transform.localPosition = Vector3.zero;

				_object.SetActive(true);

				// Pitcher slots follow getPitPosition: 0 to 4 are SP, 5 to 8 are RP and 9 is CP.
				// Each label uses one text key when the pitcher's position1 matches that role and
				// another key when it does not.
				if ( i < 5 )
				{
					if(info.position1 == 10)			// 선발투수
						m_pCardLabel[1,i].text = 
						string.Format("{0}\nSP",m_BpText.GetStringWithKey("TeamManagerment_text13",new object[]{i+1}));
					else
						m_pCardLabel[1,i].text = 
						string.Format("{0}\nSP",m_BpText.GetStringWithKey("TeamManagerment_text14",new object[]{i+1}));
				}
				else if(i == 9)
				{
					if(info.position1 == 12)			// 마무리투수
						m_pCardLabel[1,i].text = 
						string.Format("{0}\nCP",m_BpText.GetStringWithKey("TeamManagerment_text15"));
					else
						m_pCardLabel[1,i].text = 
						string.Format("{0}\nCP",m_BpText.GetStringWithKey("TeamManagerment_text16"));
				}
				else
				{
					if(info.position1 == 11)			// 비선발투수
						m_pCardLabel[1,i].text = 
						string.Format("{0}\nRP",m_BpText.GetStringWithKey("TeamManagerment_text17"));
					else
						m_pCardLabel[1,i].text = 
						string.Format("{0}\nRP",m_BpText.GetStringWithKey("TeamManagerment_text18"));
				}
			}

			m_pTotalNum[1].text = string.Format("({0})",TeamData.GetInstance().m_HaveList[1].Count);
		}
		else
		{
			// Staff and cheer slots may be empty; only entries with Index > 0 get a card object.
			for ( int i = 0; i < 6;i++ )
			{
				StaffInfo tempStaffData = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i];
				if( tempStaffData.Index > 0 )
				{
					GameObject _object = DrawPlayerCard.GetInstance().GetMyTeamObject(tempStaffData.serial_idx);
					_object.SetActive(false);
					Transform _transform = _object.transform;
					_transform.parent = m_pCardBG[2,i];
					_transform.localScale = Vector3.one;
					_transform.localPosition = Vector3.zero;
					_object.SetActive(true);
					++_nCardCount;
				}
			}
			
			// The single cheer card sits in column 6 of the staff row, right after the six staff
			// slots.
			CheerInfo tempStaffData1 = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
			if( tempStaffData1.Index > 0 )
			{
				GameObject _object = DrawPlayerCard.GetInstance().GetMyTeamObject(tempStaffData1.serial_idx);
				_object.SetActive(false);
				Transform _transform = _object.transform;
				_transform.parent = m_pCardBG[2,6];
				_transform.localScale = Vector3.one;
				_transform.localPosition = Vector3.zero;
				_object.SetActive(true);
				++_nCardCount;
			}
			
			m_pTotalNum[2].text = string.Format("({0})",TeamData.GetInstance().m_HaveList[2].Count);
		}
		
		// A tutorial notice and an achievement step fire only when the deck label matched before
		// the refresh, the popup flag for that deck is still false, and the team's set deck now
		// has idx > 0. The first deck is checked before the second, and at most one of them fires
		// per call.
		if(bSetDeck[0] && Data_Base.PlayerData.GetInstance().m_nPopupSetDeckList[0] == false
		  && Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].idx > 0)
		{
			PopupBox.GetInstance().SetTutorialNoticeBox (5);
			AchieveManager.instance.UpdateProgress (eACHIEVE.COLLECT_TEAM_DECK, 1);
		}
		else if(bSetDeck[1] && Data_Base.PlayerData.GetInstance().m_nPopupSetDeckList[1] == false
		   && Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].idx > 0)
		{
			PopupBox.GetInstance().SetTutorialNoticeBox (6);
			AchieveManager.instance.UpdateProgress (eACHIEVE.COLLECT_STAFF_DECK, 1);
		}
	}

	// 라인업 변경
	private void setLineupToServer1 ( int _type,int _Lslot1, int _Lslot2 ,bool _pos = false)
	{
		// While m_bCard_Change_Flag is set, the call does nothing. The flag is set just before
		// each request below.
		if(Net_Data.GetInstance().m_bCard_Change_Flag) return;
		// Slot-to-slot swaps do not change which cards are owned, so the count check is reset to
		// 0.
		Net_Data.GetInstance().m_Checking_HaveCount = 0;
		Net_Data.GetInstance().m_nLineUpType = _type; 
		Net_Data.GetInstance().m_nLineUpChangeSlot1 = _Lslot1;
		Net_Data.GetInstance().m_nLineUpChangeSlot2 = _Lslot2;
		Net_Data.GetInstance().m_nLineUpPos = false;
		
		// Both change records are cleared so that no field from an earlier request leaks into this
		// one.
		Net_Data.GetInstance().m_stLineUpChange1.Clear();
		Net_Data.GetInstance().m_stLineUpChange2.Clear();
		
		// Type 0 swaps two batter slots; any other type is handled as a pitcher swap.
		if(_type == 0)
		{	
			BatterInfo tempSend1 =  
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1];					// 1번째 선수
			BatterInfo tempSend2 =  
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot2];					// 2번째 선수

			// In position-swap mode both batters stay in their own slots and exchange only their
			// current positions.
			if(_pos )
			{
				Net_Data.GetInstance().m_nLineUpPos = true;
				
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempSend1.serial_idx;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = _Lslot1;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = tempSend2.currentPosition;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 1;
				
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial = tempSend2.serial_idx;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot = _Lslot2;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = tempSend1.currentPosition;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting = 1;
				
			}
			else
			{
				// In a slot swap, a batter arriving from a bench slot (index above 8) takes over
				// the other batter's position, and a starter keeps its own. For example, with
				// slot1 = 11 and slot2 = 3, the bench batter moves to slot 3 with the starter's
				// position, and the starter moves to slot 11 keeping its position.
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempSend1.serial_idx;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = _Lslot2;
				if(_Lslot1 > 8)
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = tempSend2.currentPosition;
				else
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = tempSend1.currentPosition;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 1;
				
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial = tempSend2.serial_idx;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot = _Lslot1;
				if(_Lslot2 > 8)
					Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = tempSend1.currentPosition;
				else
					Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = tempSend2.currentPosition;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting = 1;
			}
		}
		else
		{
			PitcherInfo tempPit1 =  
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1];					// 1번째 선수
			PitcherInfo tempPit2 =  
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot2];					// 2번째 선수
			
			
			// Each pitcher takes the role of the slot it moves into, e.g. a pitcher moving to slot
			// 9 is sent with position 12.
			Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempPit1.serial_idx;
			Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = _Lslot2;
			Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = getPitPosition(_Lslot2);
			Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 1;

			Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial = tempPit2.serial_idx;
			Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot = _Lslot1;
			Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = getPitPosition(_Lslot1);
			Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting = 1;
			
		}
		// The flag is raised before the request so that a second tap cannot send another change in
		// the meantime.
		Net_Data.GetInstance().m_bCard_Change_Flag = true;
		Net_Mgr.GetInstance().Web_Request ( eWEBCOMM.GAME_LINEUPCHANGE );
	}
	
	/// <summary>
	/// Replaces lineup slot _Lslot1 with the selected owned card, or removes a staff or cheer card
	/// when _Hslot2 is -1. It returns true only when the slot-limit popup closes the selection;
	/// every other path returns false, whether it sent a request, asked for confirmation or
	/// rejected the card.
	/// </summary>
	private bool setLineupToServer2 ( int _type,int _Lslot1, int _Hslot2 )
	{
		if(Net_Data.GetInstance().m_bCard_Change_Flag) return false;
		
		int i = 0;
		int nSelData = 0;
		Net_Data.GetInstance().m_nLineUpType = _type;
		Net_Data.GetInstance().m_nLineUpChangeSlot1 = _Lslot1;
		Net_Data.GetInstance().m_nLineUpChangeSlot2 = _Hslot2;
		Net_Data.GetInstance().m_stLineUpChange1.Clear();
		Net_Data.GetInstance().m_stLineUpChange2.Clear();
		
		// The selected owned card is the last of the two selection entries with bHave set; if
		// neither has it, entry 0 is used.
		for ( i = 0; i < 2;i++ )
		{
			if(m_SelectData[i].bHave == true)
				nSelData = i;
		}
		
		// m_Checking_HaveCount stays 0 for plain swaps. Removing a card sets it to 1 and filling
		// an empty staff or cheer slot sets it to -1.
		Net_Data.GetInstance().m_Checking_HaveCount = 0;
		int _nCheckStaff = 0;
		if(_type == 0)
		{
			for(i=0; i<15; i++)
			{
				// A card whose sidx is already in the lineup is rejected with a sound and popup.
				// The check is skipped when both selection entries carry the same sidx.
				if(m_SelectData[nSelData].pBat.sidx == PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].sidx && m_SelectData[0].pBat.sidx != m_SelectData[1].pBat.sidx)
				{
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
					PopupBox.GetInstance().SetPopupBox_TypeA( m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("TeamManagerment_text43"),"common2_icon_nono");
					return false;
				}
			}

			BatterInfo tempSend1 =  
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1];					// 1번째 선수
			BatterInfo tempSend2 =  
				m_SelectData[nSelData].pBat;												// 2번째 선수
			
			// When a first set deck exists, the incoming batter is placed in the slot for a
			// moment, the set deck is read again, and the old batter is put back. If the deck name
			// is empty after the trial, _nCheckStaff = 1 and the user is asked before anything is
			// sent.
			if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name != string.Empty ) 
			{
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1] = tempSend2;
				if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name == string.Empty ) 
					_nCheckStaff = 1;
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1] = tempSend1;
			}
	
			// The outgoing batter always goes to slot -1 with starting flag 0, and the incoming
			// one takes _Lslot1 with flag 1. For order slots 0 to 8 the two exchange positions;
			// for bench slots each keeps its own.
			if(_Lslot1 < 9)
			{
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempSend1.serial_idx;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = -1;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = tempSend2.currentPosition;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 0;
				
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial = tempSend2.serial_idx;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot = _Lslot1;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = tempSend1.currentPosition;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting = 1;
			}
			else
			{
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempSend1.serial_idx;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = -1;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = tempSend1.currentPosition;
				Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 0;
				
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial = tempSend2.serial_idx;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot = _Lslot1;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = 
					tempSend2.currentPosition;
				Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting = 1;
			}
		}
		else if(_type == 1)
		{	
			for(i=0; i<10; i++)
			{
				if(m_SelectData[nSelData].pPit.sidx == PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].sidx 
				   && m_SelectData[0].pPit.sidx != m_SelectData[1].pPit.sidx)
				{
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
					PopupBox.GetInstance().SetPopupBox_TypeA( m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("TeamManagerment_text43"), "common2_icon_nono");
					return false;
				}
			}
			PitcherInfo tempPit1 =  
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1];					// 1번째 선수
			PitcherInfo tempPit2 =  
				m_SelectData[nSelData].pPit;					// 2번째 선수
		
			if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name != string.Empty ) 
			{
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1] = tempPit2;
				if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name == string.Empty ) 
					_nCheckStaff = 1;
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1] = tempPit1;
			}
			
			// The outgoing pitcher leaves with its own position1, and the incoming one gets the
			// role of the slot it enters.
			Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempPit1.serial_idx;
			Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = -1;
			Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = tempPit1.position1;
			Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 0;
			
			Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial = tempPit2.serial_idx;
			Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot = _Lslot1;
			Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = getPitPosition(_Lslot1);
			Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting = 1;

			
		}
		else
		{
			// _Hslot2 of -1 means the staff or cheer card in _Lslot1 is taken out without a
			// replacement.
			if(_Hslot2 == -1 )
			{
				// Taking a card out adds it to the owned list, so the request is refused when the
				// owned count has reached the user's slot limit. In that case the selection cover
				// is hidden, the info panel and graph are reset, and both selections are cleared.
				if(PlayerData.GetInstance().m_stHavePlayer.count >= UserInfo.GetInstance().m_stUserInfo.nSlot)
				{
					PopupBox.GetInstance().SetPopupBox_TypeA( m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("TeamManagerment_text44"), "common2_icon_nono");
					
					GameObject _gameObject = null;
					UISprite _sprite = null;
					
					if(_Lslot1 < 6)
					{
						_gameObject = DrawPlayerCard.GetInstance().GetMyTeamObject(PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1].serial_idx);
					}
					else
					{
						_gameObject = DrawPlayerCard.GetInstance().GetMyTeamObject(PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].serial_idx);
					}
					_sprite = ObjectTools.findChild<UISprite>(_gameObject,"select", true);
					setVisibleCover(_sprite, 0.0f, false, false);
					SetPlayerInfo(false);
					Set_GraphActive(m_nSelectTab);
					
					m_SelectData[0].Clear();
					m_SelectData[1].Clear();
					
					return true;
				}

				// Slots 0 to 5 are staff (request type 2); slot 6 and above is the cheer slot
				// (type 3).
				if(_Lslot1 < 6)
				{
					Net_Data.GetInstance().m_nLineUpType = 2;
					StaffInfo tempStaff = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1];

					Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempStaff.serial_idx;
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = -1;
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = _Lslot1;
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 0;
				}
				else
				{
					Net_Data.GetInstance().m_nLineUpType = 3;
					CheerInfo tempChe = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
					
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempChe.serial_idx;
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = -1;
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = _Lslot1;
					Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 0;
				}
				// Removing a card while a second set deck is named always asks for confirmation
				// through _nCheckStaff = 2.
				if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name != string.Empty ) _nCheckStaff = 2;
				
				// 1 marks a request that adds one card to the owned list.
				Net_Data.GetInstance().m_Checking_HaveCount = 1;
			}
			else
			{
				int _checkidx = 0;
				// _Hslot2 is offset by 100. Values below 107 are positions in the staff scroll:
				// they are matched by serial in m_HaveList[2] to get nIndex, taking the coach list
				// when bCheckStaff is set and the cheer list otherwise. Larger values index
				// m_HaveList[2] directly. If no serial matches, _checkidx stays 0 and the staff
				// path is taken.
				if(_Hslot2-100 < 7)
				{
					if(m_HaveScrollData[2].bCheckStaff[_Hslot2-100] == true)
					{
						for(int j=0; j<TeamData.GetInstance().m_HaveList[2].Count; j++)
						{
							if(TeamData.GetInstance().m_HaveList[2][j].serial_idx == 
							   m_HaveScrollData[2].pCoaList[_Hslot2-100].serial_idx)
								_checkidx = TeamData.GetInstance().m_HaveList[2][j].nIndex;
						}
					}
					else
					{
						for(int j=0; j<TeamData.GetInstance().m_HaveList[2].Count; j++)
						{
							if(TeamData.GetInstance().m_HaveList[2][j].serial_idx == 
							   m_HaveScrollData[2].pCheList[_Hslot2-100].serial_idx)
								_checkidx = TeamData.GetInstance().m_HaveList[2][j].nIndex;
						}
					}
				}
				else
				{
					_checkidx = TeamData.GetInstance().m_HaveList[2][_Hslot2-100].nIndex;
				}
				
				// nIndex below 800000 takes the staff path against m_tblSI; any other value takes
				// the cheer path against m_tblCI.
				if(_checkidx < 800000)
				{
					for(i=0; i<6; i++)
					{
						if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].Index > 0 && m_SelectData[nSelData].pCoa.sidx == 
						   PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].sidx && m_SelectData[0].pCoa.sidx != m_SelectData[1].pCoa.sidx)
						{	
							Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
							PopupBox.GetInstance().SetPopupBox_TypeA( m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("TeamManagerment_text43"),"common2_icon_nono");
							return false;
						}
					}
					
					Net_Data.GetInstance().m_nLineUpType = 2;
					
					// A staff slot with serial_idx 0 is empty, so only one record is sent, placing
					// the new card in _Lslot1 with the scroll index as its position. -1 marks that
					// one card leaves the owned list.
					if( PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1].serial_idx == 0)
					{
						StaffInfo tempStaff2 = m_SelectData[nSelData].pCoa;					// 2번째 선수
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempStaff2.serial_idx;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = _Lslot1;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = _Hslot2-100;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 1;
						Net_Data.GetInstance().m_Checking_HaveCount = -1;
					}
					else
					{
						StaffInfo tempStaff1 =  
							PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1];				// 1번째 선수
						StaffInfo tempStaff2 =  
							m_SelectData[nSelData].pCoa;											// 2번째 선수
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempStaff1.serial_idx;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = -1;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = _Lslot1;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 0;
						
						Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial = tempStaff2.serial_idx;
						Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot = _Lslot1;
						Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = 
							_Hslot2-100;
						Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting = 1;
						
						// The same trial placement as the batter case, applied to the second set
						// deck; if the deck name becomes empty, _nCheckStaff = 2.
						if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name != string.Empty ) 
						{
							PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1] = tempStaff2;
							if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name == string.Empty ) 
								_nCheckStaff = 2;
							PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1] = tempStaff1;
						}
					}
				}
				else
				{
					// There is only one cheer slot, so this duplicate check looks at m_tblCI[0]
					// alone.
					for(i=0; i<1; i++)
					{
						if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[i].Index > 0 && m_SelectData[nSelData].pChe.sidx == 
						   PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[i].sidx && m_SelectData[0].pChe.sidx != 
						   m_SelectData[1].pChe.sidx)
						{	
							Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
							PopupBox.GetInstance().SetPopupBox_TypeA( m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("TeamManagerment_text43"), "common2_icon_nono");
							return false;
						}
					}
					
					Net_Data.GetInstance().m_nLineUpType = 3;
					CheerInfo tempChe2 = m_SelectData[nSelData].pChe;				// 2번째 선수

					// An empty cheer slot is filled at slot 0 with a single record, and
					// m_Checking_HaveCount becomes -1.
					if( PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].serial_idx == 0)
					{
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = tempChe2.serial_idx;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = 0;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = _Hslot2-100;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 1;
						Net_Data.GetInstance().m_Checking_HaveCount = -1;
					}
					else
					{
						CheerInfo _tempChe =  
							PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial = _tempChe.serial_idx;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot = -1;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition = _Lslot1;
						Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting = 0;
						
						Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial = tempChe2.serial_idx;
						Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot = _Lslot1;
						Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition = 
							_Hslot2-100;
						Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting = 1;
						if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name != string.Empty ) 
						{
							PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0] = tempChe2;
							if( PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name == string.Empty ) 
								_nCheckStaff = 2;
							PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0] = _tempChe;
						}
					}
				}
			}
		}
		
		// When a set deck would break, the request is not sent here. The YES/NO/CLOSE popup hands
		// the choice to CallBack_LineUpCheck, and the Net_Data records filled above wait for it;
		// _nCheckStaff picks the popup text.
		if(_nCheckStaff > 0 )
		{
			if( _nCheckStaff == 1 )
			{
				string _strTemp = m_BpText.GetStringWithKey("setdeckcancelPopup_text01");

				PopupBox.GetInstance().SetPopupBox_TypeFree (eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.CAUTION,string.Empty, _strTemp
				                                                 ,CallBack_LineUpCheck );
			}
			else
			{
				string _strTemp = m_BpText.GetStringWithKey("CallBack_LineUpCheck");

				PopupBox.GetInstance().SetPopupBox_TypeFree (eP_F.YES_NO_CLOSE, eP_F_SUB.NONE, eP_F_ICON.CAUTION,string.Empty, _strTemp
				                                                  ,CallBack_LineUpCheck );
			}
		}
		else
		{
			Net_Data.GetInstance().m_bCard_Change_Flag = true;
			Net_Mgr.GetInstance().Web_Request ( eWEBCOMM.GAME_LINEUPCHANGE );
		}
		// Both the sent path and the confirmation path return false.
		return false;
	}

	private void CallBack_LineUpCheck(int value)
	{
		// A value of 0 drops the prepared change without sending it; any other value sends the
		// records already stored in Net_Data.
		if(value == 0)
			return;

		Net_Data.GetInstance().m_bCard_Change_Flag = true;
		Net_Mgr.GetInstance().Web_Request ( eWEBCOMM.GAME_LINEUPCHANGE );
	}

	// 투수 라인업에 맞는 포지션 값 리턴
	private int getPitPosition ( int nSlot )
	{
		// Maps a pitcher slot to its role code: slots 0 to 4 give 10, 5 to 8 give 11, and anything
		// from 9 up gives 12. For example, slot 7 gives 11.
		if(nSlot < 5)
			return 10;
		else if(nSlot < 9)
			return 11;
		return 12;
	}
}
