/*
 * Toggles a tapped owned card into or out of the material slots of the popup's active tab. The
 * button name is a position in m_HaveList3, m_HaveList4 or m_HaveList5, picked by m_nTabSelect.
 * The card's data is fetched from m_PlayerData by type and index, drawn into the first free slot,
 * and recorded in matching arrays on m_Card_Utill.m_stEnchantData, so the drawn slots and the
 * enchant data change together. Whether a card is already selected is read back from its "select"
 * sprite name, and the WarningBox checks both block a selection and set the button masks.
 */
using UnityEngine;
using System;
using Data_Base;
using Util;

public partial class CardEnchantPopup : MonoBehaviour {

	//카드를 선택했을 경우.
	public void clickButton_Card(GameObject _Button)
	{
		// Button names hold the card's position in the active tab's owned list. A non-numeric name
		// makes int.Parse throw, and each tab returns early when the index is past the end of its
		// list.
		int nIndex = int.Parse(_Button.name);
		int maxLevel = 0;

		int i = 0;

		// Counts empty slots after a selection. It starts at zero, and only the select path of the
		// active tab adds to it.
		int cnt = 0;
		// The three tabs share one shape: read the list entry, then either remove the card from
		// its slot or check warnings and place it, then refresh the masks and buttons.
		if( m_nTabSelect == (int)CM_TAB.LEVEL )
		{
			if(nIndex >= m_TeamData.m_HaveList3.Count)
				return;

			// playerType picks the data kind: 0 is a batter, 1 a pitcher, and 2 is a staff or
			// cheer card, told apart by playerIndex below.
			int playerType = m_TeamData.m_HaveList3[nIndex].nType;
			int playerIndex = m_TeamData.m_HaveList3[nIndex].nIndex;

			// The child sprite "select" carries the toggle state. "common_card_select_2" means the
			// card already sits in a slot, so this tap takes it out.
			UISprite selectImg = ObjectTools.findChild<UISprite>(_Button, "select");

			// 선택된 카드를 배제한다.
			if (selectImg.spriteName == "common_card_select_2")
			{
				// Removal finds the card among the slots by serial_idx, not by list position, so
				// the slot it occupies does not have to match the tapped button.
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

				if(playerType == 0)
				{
					Data_Base.BatterInfo Checkbat = m_PlayerData.GetBatterByIndex(playerIndex, m_TeamData.m_HaveList3[nIndex].pHave);

					for(i=0; i<m_LvCard_BG.Length; i++)
					{
						// A slot matches only while it still holds a drawn card and its recorded
						// serial equals this card's. The loop stops at the first match, so only
						// one slot is freed per tap.
						if(m_LvCard[i] != null && m_Card_Utill.m_stEnchantData.slot[i] == Checkbat.serial_idx )
						{
							// DestroyImmediate removes the drawn card at once, so null checks on
							// m_LvCard later in this same call already treat the slot as free.
							DestroyImmediate( m_LvCard[i] );
							// "-1" on the slot background marks it as empty. Filled slots carry
							// the tapped list position instead.
							m_LvCard_BG[i].name = "-1";
							m_Card_Utill.m_stEnchantData.matBat[i] = null;
							m_Card_Utill.m_stEnchantData.slot[i] = -1;
							break;
						} 
					}
				}
				else if(playerType == 1)
				{
					Data_Base.PitcherInfo Checkpit = m_PlayerData.GetPitcherByIndex(playerIndex, m_TeamData.m_HaveList3[nIndex].pHave);
					
					for(i=0; i<m_LvCard_BG.Length; i++)
					{
						if(m_LvCard[i] != null && m_Card_Utill.m_stEnchantData.slot[i] == Checkpit.serial_idx)
						{
							DestroyImmediate( m_LvCard[i] );
							m_LvCard_BG[i].name = "-1";
							m_Card_Utill.m_stEnchantData.matPit[i] = null;
							m_Card_Utill.m_stEnchantData.slot[i] = -1;
							break;
						} 
					}
				}
				else if(playerType == 2)
				{
					// Type 2 cards with playerIndex below 800000 are read as staff; the rest are
					// read as cheer cards.
					if( playerIndex < 800000 )
					{
						Data_Base.StaffInfo CheckSftf = m_PlayerData.GetStaffByIndex(playerIndex, m_TeamData.m_HaveList3[nIndex].pHave);

						for(i=0; i<m_LvCard_BG.Length; i++)
						{
							if(m_LvCard[i] != null && m_Card_Utill.m_stEnchantData.slot[i] == CheckSftf.serial_idx)
							{
								DestroyImmediate( m_LvCard[i] );
								m_LvCard_BG[i].name = "-1";
								m_Card_Utill.m_stEnchantData.matSttaf[i] = null;
								m_Card_Utill.m_stEnchantData.slot[i] = -1;
								break;
							} 
						}
					}
					else
					{
						Data_Base.CheerInfo CheckCheer = m_PlayerData.GetCheerByIndex(playerIndex, m_TeamData.m_HaveList3[nIndex].pHave);

						for(i=0; i<m_LvCard_BG.Length; i++)
						{
							if(m_LvCard[i] != null && m_Card_Utill.m_stEnchantData.slot[i] == CheckCheer.serial_idx)
							{
								DestroyImmediate( m_LvCard[i] );
								m_LvCard_BG[i].name = "-1";
								m_Card_Utill.m_stEnchantData.matCheer[i] = null;
								m_Card_Utill.m_stEnchantData.slot[i] = -1;
								break;
							} 
						}
					}
				}

				// Resetting the sprite name and hiding it turns the toggle off, so the next tap
				// selects the card again.
				selectImg.spriteName = string.Format("common_card_select_1");
				selectImg.alpha = 0f;
				// Mask 1 is lowered after any removal. In this tab it is raised again below only
				// when WarningBox_TypeB reports true.
				m_LvGradeButtonMask[1].SetActive(false);
			}

			else
			{
				// Select path. Every check below runs against the materials already placed, before
				// this card is added.
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

				int grade = 0;
				long nextExp = 0;
				long matTotalExp = 0;

				// Only BAT and PIT targets fill these values. For any other nType they all stay 0,
				// so the check below finds 0 >= 0 and always shows the popup.
				if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
				{
					Data_Base.BatterInfo EnchBat = m_Card_Utill.m_stEnchantData.batter;
					maxLevel = EnchBat.maxLevel;
					grade = EnchBat.grade;
					// The threshold is GetNextExp for the target's grade at maxLevel-1. Once the
					// target's exp plus its materials reaches it, no more materials are accepted.
					nextExp = m_Card_Utill.GetNextExp( grade, EnchBat.maxLevel-1 );
					// This is the current exp plus the summed exp of the placed materials.
					// Example: exp 400 with materials worth 600 gives 1000; if nextExp is 1000,
					// the tap is refused and no card is added.
					matTotalExp = EnchBat.exp + m_Card_Utill.Get_Sum_MatExp();
				}
				else if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
				{
					Data_Base.PitcherInfo EnchPit = m_Card_Utill.m_stEnchantData.pitcher;
					maxLevel = EnchPit.maxLevel;
					grade = EnchPit.grade;
					nextExp = m_Card_Utill.GetNextExp( grade, EnchPit.maxLevel-1 );
					matTotalExp = EnchPit.exp + m_Card_Utill.Get_Sum_MatExp();
				}

				if(matTotalExp >= nextExp)
				{
					//강화된 선수가 경험치 100%를 채우면 팝업 출력 후 return.
					string rt_text = m_BpText.GetStringWithKey("CardEnchantPopup_text54", new object[] {});
					// The return leaves the slots and the toggle unchanged and also skips SetExp
					// at the end of this tab.
					PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION, string.Empty, rt_text, null, -1, 3300, -500);
					return;
				}

				//왼쪽박스에 등록된 카드 등급의 합보다 경험치를 높게 잡을 경우 팝업 출력 후 return.
				if(WarningBox_TypeA(maxLevel) == true)
					return;

				// 계약해지 불가 안내.
				if( WarningBox_TypeB() == true )
					return;

				//-----------------------------------------------------------------------
				//2. 강화.

				//강화할 카드를 강화카드창에 출력한다.

				// 받은 데이터에 따라 카드 생성후 슬롯에 붙인다.

				if(playerType == 0)
				{
					// The card goes into the first slot that has no drawn card and no material of
					// its own type recorded.
					Data_Base.BatterInfo batter = m_PlayerData.GetBatterByIndex(playerIndex, m_TeamData.m_HaveList3[nIndex].pHave);
					
					for(i=0; i<m_LvCard_BG.Length; i++)
					{
						// Both conditions must hold. A slot whose drawn card is gone but whose
						// matBat entry is still set is skipped.
						if(m_LvCard[i] == null && m_Card_Utill.m_stEnchantData.matBat[i] == null )
						{
							m_LvCard[i]	= m_DrawPlayerCard.DrawBatterCard(batter, m_LvCard_BG[i].transform, null, 0, true);
							// The slot background takes the tapped list position as its name; the
							// removal path resets it to "-1".
							m_LvCard_BG[i].name = nIndex.ToString();
							m_Card_Utill.m_stEnchantData.matBat[i] = batter;
							// slot[i] keeps the serial that the removal path searches for, so it
							// has to be set together with the material entry.
							m_Card_Utill.m_stEnchantData.slot[i] = batter.serial_idx;
							break;
						}
					}
				}

				else if(playerType == 1)
				{
					Data_Base.PitcherInfo pitcher = m_PlayerData.GetPitcherByIndex(playerIndex, m_TeamData.m_HaveList3[nIndex].pHave);
					
					for(i=0; i<m_LvCard_BG.Length; i++)
					{
						if(m_LvCard[i] == null && m_Card_Utill.m_stEnchantData.matPit[i] == null)
						{
							m_LvCard[i] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_LvCard_BG[i].transform, null, 0, true);
							m_LvCard_BG[i].name = nIndex.ToString();
							m_Card_Utill.m_stEnchantData.matPit[i] = pitcher;
							m_Card_Utill.m_stEnchantData.slot[i] = pitcher.serial_idx;
							break;
						}
					}
				}

				else if(playerType == 2)
				{
					if( playerIndex < 800000 )
					{
						Data_Base.StaffInfo CheckSftf = m_PlayerData.GetStaffByIndex(playerIndex, m_TeamData.m_HaveList3[nIndex].pHave);

						for(i=0; i<m_LvCard_BG.Length; i++)
						{
							if(m_LvCard[i] == null && m_Card_Utill.m_stEnchantData.matSttaf[i] == null)
							{
								m_LvCard[i] = m_DrawPlayerCard.DrawCoachCard(CheckSftf, m_LvCard_BG[i].transform, null, 0, true);
								m_LvCard_BG[i].name = nIndex.ToString();
								m_Card_Utill.m_stEnchantData.matSttaf[i] = CheckSftf;
								m_Card_Utill.m_stEnchantData.slot[i] = CheckSftf.serial_idx;
								break;
							} 
						}
					}
					else
					{
						Data_Base.CheerInfo CheckCheer = m_PlayerData.GetCheerByIndex(playerIndex, m_TeamData.m_HaveList3[nIndex].pHave);

						for(i=0; i<m_LvCard_BG.Length; i++)
						{
							if(m_LvCard[i] == null && m_Card_Utill.m_stEnchantData.matCheer[i] == null)
							{
								m_LvCard[i] = m_DrawPlayerCard.DrawCheerCard(CheckCheer, m_LvCard_BG[i].transform, null, 0, true);
								m_LvCard_BG[i].name = nIndex.ToString();
								m_Card_Utill.m_stEnchantData.matCheer[i] = CheckCheer;
								m_Card_Utill.m_stEnchantData.slot[i] = CheckCheer.serial_idx;
								break;
							} 
						}
					}
				}
				
				// Counts the slots that still have no drawn card after the placement.
				for (i = 0; i < m_LvCard.Length; ++i)
				{
					if (m_LvCard[i] == null)
					{
						cnt++;
					}
				}
				
				// The toggle turns on when fewer than 10 slots are empty. Example: with 10 slots
				// and one filled, cnt is 9 and the card shows as selected.
				if (cnt < 10)
				{
					selectImg.spriteName = string.Format("common_card_select_2");
					selectImg.alpha = 1;
				}
		     } 

			// This runs after both paths. It raises mask 1 when TypeB reports true but never
			// lowers it here.
			if(WarningBox_TypeB() == true)
		    	m_LvGradeButtonMask[1].SetActive(true);

		    // Refreshes the exp display after every add or remove that got this far.
		    SetExp();
	    }

	    else if( m_nTabSelect == (int)CM_TAB.GRADE )
		{
			// The grade tab uses the same toggle scheme on m_HaveList4, with drawn cards in
			// m_NewGradeCard and data in the grade arrays. Type 2 cards are drawn or cleared here
			// only when playerIndex is above 800000.
			if(nIndex >= m_TeamData.m_HaveList4.Count)
				return;

			int playerType = m_TeamData.m_HaveList4[nIndex].nType;
			int playerIndex = m_TeamData.m_HaveList4[nIndex].nIndex;

			UISprite selectImg = ObjectTools.findChild<UISprite>(_Button, "select");

			// 선택된 카드를 배제한다.
			if (selectImg.spriteName == "common_card_select_2")
			{
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

				if(playerType == 0)
				{
					Data_Base.BatterInfo Checkbat = m_PlayerData.GetBatterByIndex(playerIndex, m_TeamData.m_HaveList4[nIndex].pHave);

					// Matching here uses the serial stored in the gradeBat entry itself rather
					// than a separate slot array.
					for( i=0; i<m_Card_Utill.m_stEnchantData.gradeBat.Length; i++ )
					{
						if( m_Card_Utill.m_stEnchantData.gradeBat[i] != null && Checkbat.serial_idx == m_Card_Utill.m_stEnchantData.gradeBat[i].serial_idx )
						{
							DestroyImmediate( m_NewGradeCard[i] );
							m_NewGradeCard_BG[i].name = "-1";
							m_Card_Utill.m_stEnchantData.gradeBat[i] = null;
							break;
						}
					}
				}
				else if(playerType == 1)
				{
					Data_Base.PitcherInfo Checkpit = m_PlayerData.GetPitcherByIndex(playerIndex, m_TeamData.m_HaveList4[nIndex].pHave);
					
					for( i=0; i<m_Card_Utill.m_stEnchantData.gradePit.Length; i++ )
					{
						if( m_Card_Utill.m_stEnchantData.gradePit[i] != null && Checkpit.serial_idx == m_Card_Utill.m_stEnchantData.gradePit[i].serial_idx )
						{
							DestroyImmediate( m_NewGradeCard[i] );
							m_NewGradeCard_BG[i].name = "-1";
							m_Card_Utill.m_stEnchantData.gradePit[i] = null;
							break;
						}
					}
				}
				else if(playerType == 2)
				{
					if( playerIndex > 800000 )
					{
						Data_Base.CheerInfo CheckCheer = m_PlayerData.GetCheerByIndex(playerIndex, m_TeamData.m_HaveList4[nIndex].pHave);

						for( i=0; i<m_Card_Utill.m_stEnchantData.gradeCheer.Length; i++ )
						{
							if( m_Card_Utill.m_stEnchantData.gradeCheer[i] != null && CheckCheer.serial_idx == m_Card_Utill.m_stEnchantData.gradeCheer[i].serial_idx )
							{
								DestroyImmediate( m_NewGradeCard[i] );
								m_NewGradeCard_BG[i].name = "-1";
								m_Card_Utill.m_stEnchantData.gradeCheer[i] = null;
								break;
							} 
						}
					}
				}

				selectImg.spriteName = string.Format("common_card_select_1");
				selectImg.alpha = 0f;
				m_LvGradeButtonMask[1].SetActive(false);

				// A destroyed card compares equal to null under Unity's equality, so empty is at
				// least one after a successful removal. The label changes only when no slot was
				// freed.
				int empty = 0;
				for(i=0; i<m_NewGradeCard.Length; i++)
				{
					if(m_NewGradeCard[i] == null)
					{
						empty++;
					}
				}
				
				if(empty <= 0)
				{
					m_LvUpWarningLabel.text = m_BpText.GetStringWithKey("Jp_text70");
				}
			}

			else
			{
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

				if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
				{
					maxLevel = m_Card_Utill.m_stEnchantData.batter.maxLevel;
				}
				else if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
				{
					maxLevel = m_Card_Utill.m_stEnchantData.pitcher.maxLevel;
				}

				//왼쪽박스에 등록된 카드 등급의 합보다 경험치를 높게 잡을 경우 팝업 출력 후 return.
				if(WarningBox_TypeC() == true)
					return;


				//-----------------------------------------------------------------------
				//2. 강화.
				
				//강화할 카드를 강화카드창에 출력한다.
				
				// 받은 데이터에 따라 카드 생성후 슬롯에 붙인다.
				
				if(playerType == 0)
				{
					Data_Base.BatterInfo batter = m_PlayerData.GetBatterByIndex(playerIndex, m_TeamData.m_HaveList4[nIndex].pHave);
					
					// Only m_NewGradeCard is checked for a free slot, whereas the level tab also
					// requires the material entry to be empty.
					for(i=0; i<m_NewGradeCard.Length; i++)
					{
						if(m_NewGradeCard[i] == null)
						{
							m_NewGradeCard[i]	= m_DrawPlayerCard.DrawBatterCard(batter, m_NewGradeCard_BG[i].transform, null, 0, true);
							m_NewGradeCard_BG[i].name = nIndex.ToString();
							m_Card_Utill.m_stEnchantData.gradeBat[i] = batter;
							break;
						}
					}
				}
				
				else if(playerType == 1)
				{
					Data_Base.PitcherInfo pitcher = m_PlayerData.GetPitcherByIndex(playerIndex, m_TeamData.m_HaveList4[nIndex].pHave);
					
					for(i=0; i<m_NewGradeCard.Length; i++)
					{
						if(m_NewGradeCard[i] == null)
						{
							m_NewGradeCard[i] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_NewGradeCard_BG[i].transform, null, 0, true);
							m_NewGradeCard_BG[i].name = nIndex.ToString();
							m_Card_Utill.m_stEnchantData.gradePit[i] = pitcher;
							break;
						}
					}
				}

				else if(playerType == 2)
				{
					if( playerIndex > 800000 )
					{
						Data_Base.CheerInfo CheckCheer = m_PlayerData.GetCheerByIndex(playerIndex, m_TeamData.m_HaveList4[nIndex].pHave);

						for(i=0; i<m_NewGradeCard.Length; i++)
						{
							if(m_NewGradeCard[i] == null)
							{
								m_NewGradeCard[i] = m_DrawPlayerCard.DrawCheerCard(CheckCheer, m_NewGradeCard_BG[i].transform, null, 0, true);
								m_NewGradeCard_BG[i].name = nIndex.ToString();
								m_Card_Utill.m_stEnchantData.gradeCheer[i] = CheckCheer;
								break;
							}
						}
					}
				}
				
				for (i = 0; i < m_NewGradeCard.Length; ++i)
				{
					if (m_NewGradeCard[i] == null)
					{
						cnt++;
					}
				}
				
				// The toggle turns on as long as at least one grade slot holds a card.
				if (cnt < m_NewGradeCard.Length)
				{
					selectImg.spriteName = string.Format("common_card_select_2");
					selectImg.alpha = 1;
				}
		    }

			// 계약해지 불가 버튼 마스크.
		    if (WarningBox_TypeC() == true)
			{
				// In this tab, mask 1 follows TypeC both ways, whereas the level tab only raises
				// it.
				m_LvGradeButtonMask[1].SetActive(true);
			}
			else
			{
				m_LvGradeButtonMask[1].SetActive(false);
			}

			// 각성 불가 버튼 마스크.
			if( WarningBox_TypeD() == true )
			{
				m_LvGradeButtonMask[0].SetActive(true);
			}
			else
			{
				m_LvGradeButtonMask[0].SetActive(false);
			}

			// Both grade buttons are shown after every tap that passes the early returns, and
			// their masks are set just above.
			m_LvGradeButton[0].SetActive(true);
			m_LvGradeButton[1].SetActive(true);
	    }

		else if( m_nTabSelect == (int)CM_TAB.GRADE2 )
		{
			// The second grade tab uses the same scheme on m_HaveList5, with drawn cards in
			// m_GradeCard and data in the evolution arrays.
			if(nIndex >= m_TeamData.m_HaveList5.Count)
				return;

			int playerType = m_TeamData.m_HaveList5[nIndex].nType;
			int playerIndex = m_TeamData.m_HaveList5[nIndex].nIndex;

			UISprite selectImg = ObjectTools.findChild<UISprite>(_Button, "select");

			// 선택된 카드를 배제한다.
			if (selectImg.spriteName == "common_card_select_2")
			{
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

				if(playerType == 0)
				{
					Data_Base.BatterInfo Checkbat = m_PlayerData.GetBatterByIndex(playerIndex, m_TeamData.m_HaveList5[nIndex].pHave);

					for( i=0; i<m_Card_Utill.m_stEnchantData.evolutionBat.Length; i++ )
					{
						if( m_Card_Utill.m_stEnchantData.evolutionBat[i] != null && Checkbat.serial_idx == m_Card_Utill.m_stEnchantData.evolutionBat[i].serial_idx )
						{
							DestroyImmediate( m_GradeCard[i] );
							m_GradeCard_BG[i].name = "-1";
							m_Card_Utill.m_stEnchantData.evolutionBat[i] = null;
							// Clearing a slot shows its m_GradeMatCard placeholder again, when one
							// exists, along with its m_Grade_Text. Placing a card hides both.
							if( m_GradeMatCard[i] != null )
							{
								m_GradeMatCard[i].SetActive(true);
							}
							m_Grade_Text[i].gameObject.SetActive(true);
							break;
						}
					}
				}
				else if(playerType == 1)
				{
					Data_Base.PitcherInfo Checkpit = m_PlayerData.GetPitcherByIndex(playerIndex, m_TeamData.m_HaveList5[nIndex].pHave);
					
					for( i=0; i<m_Card_Utill.m_stEnchantData.evolutionPit.Length; i++ )
					{
						if( m_Card_Utill.m_stEnchantData.evolutionPit[i] != null && Checkpit.serial_idx == m_Card_Utill.m_stEnchantData.evolutionPit[i].serial_idx )
						{
							DestroyImmediate( m_GradeCard[i] );
							m_GradeCard_BG[i].name = "-1";
							m_Card_Utill.m_stEnchantData.evolutionPit[i] = null;
							if( m_GradeMatCard[i] != null )
							{
								m_GradeMatCard[i].SetActive(true);
							}
							m_Grade_Text[i].gameObject.SetActive(true);
							break;
						}
					}
				}
				else if(playerType == 2)
				{
					if( playerIndex > 800000 )
					{
						Data_Base.CheerInfo CheckCheer = m_PlayerData.GetCheerByIndex(playerIndex, m_TeamData.m_HaveList5[nIndex].pHave);

						for( i=0; i<m_Card_Utill.m_stEnchantData.evolutionCheer.Length; i++ )
						{
							if( m_Card_Utill.m_stEnchantData.evolutionCheer[i] != null && CheckCheer.serial_idx == m_Card_Utill.m_stEnchantData.evolutionCheer[i].serial_idx )
							{
								DestroyImmediate( m_GradeCard[i] );
								m_GradeCard_BG[i].name = "-1";
								m_Card_Utill.m_stEnchantData.evolutionCheer[i] = null;
								if( m_GradeMatCard[i] != null )
								{
									m_GradeMatCard[i].SetActive(true);
								}
								m_Grade_Text[i].gameObject.SetActive(true);
								break;
							} 
						}
					}
				}

				selectImg.spriteName = string.Format("common_card_select_1");
				selectImg.alpha = 0f;
				m_LvGradeButtonMask[1].SetActive(false);

				// As in the grade tab, a card destroyed above already counts as empty here.
				int empty = 0;
				for(i=0; i<m_GradeCard.Length; i++)
				{
					if(m_GradeCard[i] == null)
					{
						empty++;
					}
				}
				
				if(empty <= 0)
				{
					m_LvUpWarningLabel.text = m_BpText.GetStringWithKey("Jp_text75");
				}
			}

			else
			{
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

				if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
				{
					maxLevel = m_Card_Utill.m_stEnchantData.batter.maxLevel;
				}
				else if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
				{
					maxLevel = m_Card_Utill.m_stEnchantData.pitcher.maxLevel;
				}

				//왼쪽박스에 등록된 카드 등급의 합보다 경험치를 높게 잡을 경우 팝업 출력 후 return.
				if(WarningBox_TypeE() == true)
					return;


				//-----------------------------------------------------------------------
				//2. 강화.
				
				//강화할 카드를 강화카드창에 출력한다.
				
				// 받은 데이터에 따라 카드 생성후 슬롯에 붙인다.
				
				if(playerType == 0)
				{
					Data_Base.BatterInfo batter = m_PlayerData.GetBatterByIndex(playerIndex, m_TeamData.m_HaveList5[nIndex].pHave);
					
					for(i=0; i<m_GradeCard.Length; i++)
					{
						if(m_GradeCard[i] == null)
						{
							m_GradeCard[i]	= m_DrawPlayerCard.DrawBatterCard(batter, m_GradeCard_BG[i].transform, null, 0, true);
							m_GradeCard_BG[i].name = nIndex.ToString();
							m_Card_Utill.m_stEnchantData.evolutionBat[i] = batter;

							// m_GradeMatCard entries may be null, so only those present are
							// hidden. m_Grade_Text is dereferenced without a check and must be set
							// for every slot.
							if( m_GradeMatCard[i] != null )
							{
								m_GradeMatCard[i].SetActive(false);
							}
							m_Grade_Text[i].gameObject.SetActive(false);
							break;
						}
					}
				}
				
				else if(playerType == 1)
				{
					Data_Base.PitcherInfo pitcher = m_PlayerData.GetPitcherByIndex(playerIndex, m_TeamData.m_HaveList5[nIndex].pHave);
					
					for(i=0; i<m_GradeCard.Length; i++)
					{
						if(m_GradeCard[i] == null)
						{
							m_GradeCard[i] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_GradeCard_BG[i].transform, null, 0, true);
							m_GradeCard_BG[i].name = nIndex.ToString();
							m_Card_Utill.m_stEnchantData.evolutionPit[i] = pitcher;

							if( m_GradeMatCard[i] != null )
							{
								m_GradeMatCard[i].SetActive(false);
							}
							m_Grade_Text[i].gameObject.SetActive(false);
							break;
						}
					}
				}

				else if(playerType == 2)
				{
					if( playerIndex > 800000 )
					{
						Data_Base.CheerInfo CheckCheer = m_PlayerData.GetCheerByIndex(playerIndex, m_TeamData.m_HaveList5[nIndex].pHave);

						for(i=0; i<m_GradeCard.Length; i++)
						{
							if(m_GradeCard[i] == null)
							{
								m_GradeCard[i] = m_DrawPlayerCard.DrawCheerCard(CheckCheer, m_GradeCard_BG[i].transform, null, 0, true);
								m_GradeCard_BG[i].name = nIndex.ToString();
								m_Card_Utill.m_stEnchantData.evolutionCheer[i] = CheckCheer;

								if( m_GradeMatCard[i] != null )
								{
									m_GradeMatCard[i].SetActive(false);
								}
								m_Grade_Text[i].gameObject.SetActive(false);
								break;
							}
						}
					}
				}
				
				for (i = 0; i < m_GradeCard.Length; ++i)
				{
					if (m_GradeCard[i] == null)
					{
						cnt++;
					}
				}
				
				// The toggle turns on when any evolution slot holds a card.
				if (cnt < m_GradeCard.Length)
				{
					selectImg.spriteName = string.Format("common_card_select_2");
					selectImg.alpha = 1;
				}
		    }
			
			// Mask 1 follows TypeE both ways, and mask 0 follows TypeF just below.
			if (WarningBox_TypeE() == true)
			{
				m_LvGradeButtonMask[1].SetActive(true);
			}
			else
			{
				m_LvGradeButtonMask[1].SetActive(false);
			}

			// 진화 불가 버튼 마스크.
			if( WarningBox_TypeF() == true )
			{
				m_LvGradeButtonMask[0].SetActive(true);
			}
			else
			{
				m_LvGradeButtonMask[0].SetActive(false);
			}

			// As in the grade tab, both buttons are shown after their masks are set.
			m_LvGradeButton[0].SetActive(true);
			m_LvGradeButton[1].SetActive(true);
	    }
	}
}
