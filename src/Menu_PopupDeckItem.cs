/*
 * Shows one row of the set-effect deck list and holds the lineup change that the row can start.
 * Set_ItemListData draws the row from a set effect and its per-card states, and keeps the score
 * and the data for later. A click sends the row's GameObject by SendMessage to the popup object
 * named "30_popup_decklist". When the score is 30 to 32, Click_SetLineUp asks for confirmation.
 * LineUpChange then moves the three cards into their lineup slots in PlayerData's copied tables,
 * builds the slot strings, rejects duplicate players and sends a recommend-lineup-change request.
 */
using UnityEngine;
using System.Collections.Generic;
using Data_Base;
using Network_Web;
using Util;
using EnumList;


public class Menu_PopupDeckItem : MonoBehaviour
{
	public UISprite m_slect_back;
	public UISprite[] m_star;
	public UILabel m_deck_name;
	public UILabel m_deck_sub;
	public UISprite m_enabled_sprite;
	public UITexture m_teamlogo_sprite;
	public UILabel m_imageLabel;
	/// <summary>
	/// sort_point from the last Set_ItemListData call; Click_SetLineUp checks it.
	/// </summary>
	private int m_deck_HavePoint;
	/// <summary>
	/// The set effect last drawn; LineUpChange reads its card indexes and lineup slots.
	/// </summary>
	private ST_SETEFFECT m_deck_data;
	private UIButton m_deck_btn;
	
	public void Set_SelectBack(bool _isSelect)
	{
		if(_isSelect)
		{
			m_slect_back.alpha = 1.0f;
		}
		else
		{
			m_slect_back.alpha = 0.0f;
		}
	}
	
	public void Set_ItemListData(ST_SETEFFECT _seteffect, CARDHAVE_STATE[] _active)
	{
		// The row starts without highlight; the popup highlights the selected row again after this
		// call.
		Set_SelectBack(false);
		
		if(m_deck_btn == null) m_deck_btn = GetComponent<UIButton>();
		// Puts the button back into its normal color state at once.
		m_deck_btn.SetState(UIButtonColor.State.Normal, true);

		m_deck_HavePoint = _seteffect.sort_point;
		m_deck_data = _seteffect;
		m_deck_name.text = _seteffect.name;
		
		//효과 체크
		if(_seteffect.effect[0] == _seteffect.effect[1] &&
			_seteffect.effect[0] == _seteffect.effect[2])
		{
			m_deck_sub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeckItem_text0", new object[]{CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)_seteffect.effect[0])});
		}
		else
		{
			m_deck_sub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeckItem_text1", new object[]{CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)_seteffect.effect[0]), CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)_seteffect.effect[1]), CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)_seteffect.effect[2])});
		}
		
		
		// For the "tw" locale, the team logo is hidden and the name is moved to x = -120; other
		// locales load the logo texture for the set effect's team.
		if(Game_Setting.Get_Local().Equals("tw"))
		{
			Vector3 v2 = m_deck_name.transform.localPosition;
			v2.x = -120; 
			m_deck_name.transform.localPosition = v2;
			
			m_teamlogo_sprite.gameObject.SetActive(false);
		}
		else
		{
			// 팀 로고 체크
			m_teamlogo_sprite.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(_seteffect.team, true));
		}
		
		// 별투성이 체크
		for(int i=0 ; i<_active.Length ; i++)
		{
			// One star per card: USE shows on, HAVE shows owned, and NONE shows off.
			if(_active[i] == CARDHAVE_STATE.USE)
			{
				m_star[i].spriteName = "battle_room_star_on";	
			}
			else if(_active[i] == CARDHAVE_STATE.HAVE)
			{
				m_star[i].spriteName = "battle_room_star_have";
			}
			else
			{
				m_star[i].spriteName = "battle_room_star_off";
			}
		}
		
        // A score of 33 means all three cards are in their slots. A score of 30 to 32 means all
        // three are owned but at least one is not in its slot, which is the only case
        // Click_SetLineUp acts on.
        if(_seteffect.sort_point == 33)
        {
            m_enabled_sprite.spriteName = "battle_room_sf_btn1";
            m_imageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label36", new object[0]);
        }
        else if(_seteffect.sort_point >= 30 && _seteffect.sort_point < 33)
        {
            m_enabled_sprite.spriteName = "battle_room_sf_btn4";
            m_imageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label38", new object[0]);
        }
        else
        {
            m_enabled_sprite.spriteName = "battle_room_sf_btn3";
            m_imageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label35", new object[0]);
        }
	}
	
	public void Click_DeckItem()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		// The popup reads this object's name as the list index.
		GameObject.Find("30_popup_decklist").SendMessage("Click_DeckItemName", this.gameObject);
	}
	
	public void Click_SetLineUp()
	{
		if(m_deck_HavePoint >= 30 && m_deck_HavePoint < 33)
		{
			// The confirmation popup passes the user's answer to LineUpChange.
			PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeckItem_text3", new object[0]), "common2_ok_icon", string.Empty, LineUpChange, -1000, 0, false, false, 0, 0);
		}
	}
	
	void LineUpChange(int _value)
	{
		// Only a value of 1 applies the change; any other value does nothing.
		if (_value == 1)
		{
			PlayerData.GetInstance().CopyBufferList();
			
			int cnt = PlayerData.GetInstance().m_stHavePlayer.count;
			int i = 0;
			int j = 0;
			int k = 0;
			bool isCheck = false;
			string line1 = string.Empty;
			string line2 = string.Empty;
			int find_slot = 0;
			
			// The three deck cards are handled in order; find_slot turns the 1-based lineup value
			// into a 0-based table slot.
			for(i=0 ; i<3 ; i++)
			{
				find_slot = m_deck_data.lineup[i] - 1;
				
				isCheck = false;
				// Searches the 15 table slots for the card; the first nine are the batting order.
				for (j=0 ; j<15 ; j++)
				{
					//선수의 tbl idx값이 같은가?
					if (PlayerData.GetInstance().m_tblBI_copy[j].Index == m_deck_data.card_sidx[i])
					{
						//9타선까지는 원하는 위치에 놓여 있는가?
						if(j < 9)
						{
							// A card already in the batting order is swapped into find_slot unless
							// it is already there.
							if(j == find_slot) { isCheck = true; break; }
							else
							{
								changeBatSlot(j, find_slot);
								isCheck = true;
								break;
							}
						}
						else 
						{
							// 9타선의 자리 현재 포지션 체크
							for(k=0 ; k<9 ; k++)
							{
								// A card outside the first nine first takes the batting slot whose
								// current position matches its position1, then moves to find_slot
								// if that slot is different. If no slot matches, isCheck stays
								// false.
								if(PlayerData.GetInstance().m_tblBI_copy[k].currentPosition == PlayerData.GetInstance().m_tblBI_copy[j].position1)
								{
									changeBatSlot(j, k);
									if(k != find_slot)
									{
										changeBatSlot(k, find_slot);
									}
									isCheck = true;
									break;
								}
							}							
						}
						// Stops at the first matching slot, whether or not the card was placed.
						break;
					}
				}
				
				// 그외 Case -> 선수를 9타선으로 올려줘야 한다
				if(!isCheck)
				{
					// The card is not placed yet, so it is looked up in the copied owned list.
					for (j=0 ; j<cnt ; j++)
					{
						if (PlayerData.GetInstance().m_haveBI_copy[j].idx == m_deck_data.card_sidx[i])
						{
							Data_Base.BatterInfo loadData = PlayerData.GetInstance().GetBatterByIndex(m_deck_data.card_sidx[i]);
							
							//똑같은 이름이 있는경우
							if(GetNameCheck(loadData.sidx, find_slot))
							{
								// GetNameCheck found the same sidx in another table slot, so an
								// error popup is shown and nothing is sent.
								PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeckItem_text4", new object[0]), "common2_icon_nono", string.Empty, null, 0, 0, false, false, 0, 0);
								return;
							}
							
							//자리가 차있는지 확인한다.
							for (k=0 ; k<9 ; k++)
							{
								//9타선의 자리와 비교
								if(PlayerData.GetInstance().m_tblBI_copy[k].currentPosition == loadData.position1)
								{
									// line1 생성(교체될 선수)
									if(line1 == string.Empty)
									{
										// Each replaced batter is recorded as serial/-1=position1,
										// and entries are joined by '|', for example
										// "a/-1=p|b/-1=q". This string becomes the second lineup
										// string.
										line1 = string.Format("{0}/{1}={2}", PlayerData.GetInstance().m_tblBI_copy[k].serial_idx, -1, PlayerData.GetInstance().m_tblBI_copy[k].position1);
									}
									else
									{
										line1 = string.Format("{0}|{1}/{2}={3}", line1, PlayerData.GetInstance().m_tblBI_copy[k].serial_idx, -1, PlayerData.GetInstance().m_tblBI_copy[k].position1);
									}
									// The owned card takes table slot k, and the batter it
									// replaces goes into that owned entry.
									changeBatSlot2(k, j);
									break;
								}
							}
							break;
						}
					}
					
					// Repeats the placement pass, now that the card may be in the table, to move
					// it into find_slot.
					for (j=0 ; j<15 ; j++)
					{
						//선수의 tbl idx값이 같은가?
						if (PlayerData.GetInstance().m_tblBI_copy[j].Index == m_deck_data.card_sidx[i])
						{
							//9타선까지는 원하는 위치에 놓여 있는가?
							if(j < 9)
							{
								if(j == find_slot) break;
								else
								{
									changeBatSlot(j, find_slot);
									break;
								}
							}
							else 
							{
								// 9타선의 자리 현재 포지션 체크
								for(k=0 ; k<9 ; k++)
								{
									if(PlayerData.GetInstance().m_tblBI_copy[k].currentPosition == PlayerData.GetInstance().m_tblBI_copy[j].position1)
									{
										changeBatSlot(j, k);
										if(k != find_slot)
										{
											changeBatSlot(k, find_slot);
										}
										break;
									}
								}							
							}
							break;
						}
					}					
				}
			}
			
			// line2 lists all 15 table slots as serial/slot=currentPosition, for example
			// "s/0=p|t/1=q".
			for (j=0 ; j<15 ; j++)
			{
				if(line2 == string.Empty)
				{
					line2 = string.Format("{0}/{1}={2}", PlayerData.GetInstance().m_tblBI_copy[j].serial_idx, j, 
					                     PlayerData.GetInstance().m_tblBI_copy[j].currentPosition);
				}
				else
				{
					line2 = string.Format("{0}|{1}/{2}={3}", line2, PlayerData.GetInstance().m_tblBI_copy[j].serial_idx, j,
					                     PlayerData.GetInstance().m_tblBI_copy[j].currentPosition);
				}
			}
			
            List<int> emptyList = new List<int>();
            int findCountSame = 0;
            int getValue = -1;
            int needRemoveIndex = 0;
            // Collects every occupied sidx, meaning any value other than -1.
            for (j = 0; j < PlayerData.GetInstance().m_tblBI_copy.Length; j++)
            {
                if(PlayerData.GetInstance().m_tblBI_copy[j].sidx != -1)
                {
                    emptyList.Add(PlayerData.GetInstance().m_tblBI_copy[j].sidx);
                }
            }
            
            // Counts each slot's sidx among the values not yet matched, then removes one match. A
            // count above 1 means a duplicate player: sidx 5, 7, 5 gives a count of 2 at slot 0,
            // so an error popup is shown and no request is sent.
            for (j = 0; j < PlayerData.GetInstance().m_tblBI_copy.Length; j++)
            {
	            getValue = PlayerData.GetInstance().m_tblBI_copy[j].sidx;
                findCountSame = 0;
                needRemoveIndex = -1;

                if(getValue != -1)
                {
                    for(i=0 ; i<emptyList.Count ; i++)
                    {
                        if(getValue == emptyList[i])
                        {
                            findCountSame++;
                            needRemoveIndex = i;
                        }    
                    }
                }

                if (findCountSame > 1)
                {
                    PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeckItem_text4", new object[0]), "common2_icon_nono", string.Empty, null, 0, 0, false, false, 0, 0);
                    return;
                }
                
                if(needRemoveIndex != -1)
                {
                    emptyList.RemoveAt(needRemoveIndex);
                }
            }
			
			// The two lineup strings and empty coach and cheer strings are stored in Net_Data for
			// the request below.
			Net_Data.GetInstance().m_nLineUpScene = 1;
			Net_Data.GetInstance().m_strLineUpPlayer[0] = line2;
			Net_Data.GetInstance().m_strLineUpPlayer[1] = line1;
			Net_Data.GetInstance().m_strLineUpCoach[0] = string.Empty;
			Net_Data.GetInstance().m_strLineUpCheer[0] = string.Empty;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE);

            // Achievement progress is added once the request has been issued.
            AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.COLLECT_CB_TRIO, 0, 1);
		}
	}
	
	/// <summary>
	/// Returns true when any of the 15 table slots other than _slot holds a batter with sidx _sid.
	/// </summary>
	bool GetNameCheck(int _sid, int _slot)
	{
		int i = 0;
		for(i=0 ; i<15 ; i++)
		{
			if(_sid == PlayerData.GetInstance().m_tblBI_copy[i].sidx && _slot != i)
			{
				return true;
			}
		}
		return false;
	}
    
	/// <summary>
	/// Swaps two entries of the copied batter table.
	/// </summary>
	void changeBatSlot(int _slot1, int _slot2)
	{
		Data_Base.BatterInfo tempBatter = PlayerData.GetInstance().m_tblBI_copy[_slot1];
		PlayerData.GetInstance().m_tblBI_copy[_slot1] = PlayerData.GetInstance().m_tblBI_copy[_slot2];
		PlayerData.GetInstance().m_tblBI_copy[_slot2] = tempBatter;
	}
	
	/// <summary>
	/// Puts owned batter _slot2 into table slot _slot1, at the replaced batter's field position,
	/// and writes the replaced batter back into that owned-list entry, keeping its equipment where
	/// the index is above 0.
	/// </summary>
	void changeBatSlot2(int _slot1, int _slot2)
	{
		Data_Base.BatterInfo tempBatter = PlayerData.GetInstance().m_tblBI_copy[_slot1];
		Data_Base.HavePlayerInfo tempHaveBatter = PlayerData.GetInstance().m_haveBI_copy[_slot2];
		
		PlayerData.GetInstance().m_tblBI_copy[_slot1] = PlayerData.GetInstance().GetBatterByIndex(tempHaveBatter.idx, tempHaveBatter);
		PlayerData.GetInstance().m_tblBI_copy[_slot1].setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
		PlayerData.GetInstance().m_tblBI_copy[_slot1].currentPosition = tempBatter.currentPosition;
		// The replaced batter's serial, card index, state, level and other fields are copied into
		// the owned entry, so that entry stands for that batter.
		tempHaveBatter.serial_idx = tempBatter.serial_idx;
		tempHaveBatter.type = 0;
		tempHaveBatter.idx = tempBatter.Index;
		tempHaveBatter.state = tempBatter.state;
		tempHaveBatter.level = Utility.G_GetInt(tempBatter.g_level);
		tempHaveBatter.potential_select = tempBatter.potential_select;
		tempHaveBatter.scout = tempBatter.scout;
		tempHaveBatter.position2_enable = tempBatter.position2_enable;
		tempHaveBatter.maxLevel = tempBatter.maxLevel;
		
		int i =0;
		// Only equipment slots with an index above 0 are copied; the other slots keep the owned
		// entry's earlier values.
		for (i=0 ; i<6 ; i++)
		{
			if(tempBatter.m_equipData_new.nIndex[i]>0)
			{
				tempHaveBatter.equip_Index[i] = tempBatter.m_equipData_new.nIndex[i];
				tempHaveBatter.equip_serial[i] = tempBatter.m_equipData_new.serial[i];
			}
		}
		
		PlayerData.GetInstance().m_haveBI_copy[_slot2] = tempHaveBatter;
	}
}
