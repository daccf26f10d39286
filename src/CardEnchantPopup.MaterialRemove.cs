/*
 * Removes a material card from an enchant popup slot when its slot button is clicked. The button's
 * name holds an index into one of three team have-lists, and the selected tab decides which list
 * is used. The handler looks up that card and destroys the card visual under the button. It then
 * marks the button empty with "-1" and nulls the matching entry in the shared enchant data by
 * serial_idx. Finally it hides the "select" mark on the matching main card and refreshes that
 * tab's button masks or experience. Everything is keyed from the button name, so slot names and
 * list indices must stay in step.
 */
using UnityEngine;
using Data_Base;
using Util;

public partial class CardEnchantPopup : MonoBehaviour
{
	/// <summary>
	/// Runs when a filled material slot is clicked. A null button, or one already marked "-1",
	/// changes nothing.
	/// </summary>
	public void clickButton_CheckOut(GameObject _Button)
	{
		if( _Button == null ) return;
		// int.Parse throws on a name that is not an integer, so every slot button must carry a
		// numeric name.
		int sind = int.Parse(_Button.name);
		if( sind == -1 ) return;
		
		// Each tab uses its own data. LEVEL uses m_HaveList3 and the mat* arrays, GRADE uses
		// m_HaveList4 and the grade* arrays, and any other tab uses m_HaveList5 and the evolution*
		// arrays.
		if(m_nTabSelect == (int)CM_TAB.LEVEL)
		{
			TeamData.stTeamHaveList checkOutCard = m_TeamData.m_HaveList3[sind];
			int nCheckOutCardType = checkOutCard.nType;
			int nCheckOutCardIndex = m_TeamData.m_HaveList3[sind].nIndex;
			
			// On this tab the card visual is the button's first child. DestroyImmediate removes it
			// at once so the slot shows empty this frame, and the "-1" name makes a second click
			// return early.
			DestroyImmediate(_Button.transform.GetChild(0).gameObject);
			_Button.name = "-1";
			
			if (nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.BATTER)
			{
				// The index lookup resolves the list entry to its info object. Matching on
				// serial_idx, not on the list index, finds the slot holding this exact copy, and
				// only the first match is cleared.
				BatterInfo _BatterInfo = m_PlayerData.GetBatterByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList3[sind].pHave);
				for( int i = 0; i < m_Card_Utill.m_stEnchantData.matBat.Length; i++ )
				{
					if( m_Card_Utill.m_stEnchantData.matBat[i] != null &&
						_BatterInfo.serial_idx == m_Card_Utill.m_stEnchantData.matBat[i].serial_idx )
					{
						m_Card_Utill.m_stEnchantData.matBat[i] = null;
						break;
					}
				}
			}
			else if (nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.PITCHER)
			{
				// Same removal as for batters, applied to the matPit slots.
				PitcherInfo _PitcherInfo = m_PlayerData.GetPitcherByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList3[sind].pHave);
				for( int i = 0; i < m_Card_Utill.m_stEnchantData.matPit.Length; i++ )
				{
					if( m_Card_Utill.m_stEnchantData.matPit[i] != null &&
						_PitcherInfo.serial_idx == m_Card_Utill.m_stEnchantData.matPit[i].serial_idx )
					{
						m_Card_Utill.m_stEnchantData.matPit[i] = null;
						break;
					}
				}
			}
			else if( nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.STAFF )
			{
				// Staff entries are split by index: below 800000 they are treated as staff, and
				// anything else, 800000 included, as cheer. For example, index 800123 goes to
				// GetCheerByIndex and is cleared from matCheer.
				if( nCheckOutCardIndex < 800000 )
				{
					StaffInfo _StaffInfo = m_PlayerData.GetStaffByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList3[sind].pHave);
					for( int i = 0; i < m_Card_Utill.m_stEnchantData.matSttaf.Length; i++ )
					{
						if( m_Card_Utill.m_stEnchantData.matSttaf[i] != null &&
							_StaffInfo.serial_idx == m_Card_Utill.m_stEnchantData.matSttaf[i].serial_idx )
						{
							m_Card_Utill.m_stEnchantData.matSttaf[i] = null;
							break;
						}
					}
				}
				else
				{
					CheerInfo _CheerInfo = m_PlayerData.GetCheerByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList3[sind].pHave);
					for( int i = 0; i < m_Card_Utill.m_stEnchantData.matCheer.Length; i++ )
					{
						if( m_Card_Utill.m_stEnchantData.matCheer[i] != null &&
							_CheerInfo.serial_idx == m_Card_Utill.m_stEnchantData.matCheer[i].serial_idx )
						{
							m_Card_Utill.m_stEnchantData.matCheer[i] = null;
							break;
						}
					}
				}
			}
			
			// Looks for the main-card widget whose index equals the slot index and resets its
			// "select" sprite to alpha 0, which hides the selected mark in the card list. At most
			// one widget changes.
			for (int i = 0; i < this.m_LvMainCard.Length; i++)
			{
				if( this.m_LvMainCard[i] != null )
				{
					if (this.m_LvMainCard[i].Get_Index() == sind)
					{
						UISprite compoent = ObjectTools.findChild<UISprite>(m_LvMainCard[i].gameObject, "select");
						compoent.spriteName = string.Format("common_card_select_1", new object[0]);
						compoent.alpha = 0;
						break;
					}
				}
			}
			// On the LEVEL tab mask 1 is always switched off. SetExp then recomputes the
			// experience display from the reduced material set.
			m_LvGradeButtonMask[1].SetActive(false);
			SetExp();
		}
		else if(m_nTabSelect == (int)CM_TAB.GRADE)
		{
			TeamData.stTeamHaveList checkOutCard = m_TeamData.m_HaveList4[sind];
			int nCheckOutCardType = checkOutCard.nType;
			int nCheckOutCardIndex = m_TeamData.m_HaveList4[sind].nIndex;
			
			// GRADE slot buttons keep their card visual at child index 1 rather than 0, so their
			// child layout differs from the other tabs.
			DestroyImmediate(_Button.transform.GetChild(1).gameObject);
			_Button.name = "-1";
			
			if (nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.BATTER)
			{
				BatterInfo _BatterInfo = m_PlayerData.GetBatterByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList4[sind].pHave);
				for( int i = 0; i < m_Card_Utill.m_stEnchantData.gradeBat.Length; i++ )
				{
					if( m_Card_Utill.m_stEnchantData.gradeBat[i] != null && 
						_BatterInfo.serial_idx == m_Card_Utill.m_stEnchantData.gradeBat[i].serial_idx )
					{
						m_Card_Utill.m_stEnchantData.gradeBat[i] = null;
						break;
					}
				}
			}
			else if (nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.PITCHER)
			{
				PitcherInfo _PitcherInfo = m_PlayerData.GetPitcherByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList4[sind].pHave);
				for( int i = 0; i < m_Card_Utill.m_stEnchantData.gradePit.Length; i++ )
				{
					if( m_Card_Utill.m_stEnchantData.gradePit[i] != null && 
						_PitcherInfo.serial_idx == m_Card_Utill.m_stEnchantData.gradePit[i].serial_idx )
					{
						m_Card_Utill.m_stEnchantData.gradePit[i] = null;
						break;
					}
				}
			}			
			else if( nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.STAFF )
			{
				// On this tab only staff entries with an index above 800000 are handled, as cheer.
				// Staff at or below 800000 leaves the grade data unchanged, though the button is
				// still emptied.
				if( nCheckOutCardIndex > 800000 )
				{
					CheerInfo _CheerInfo = m_PlayerData.GetCheerByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList4[sind].pHave);
					for( int i = 0; i < m_Card_Utill.m_stEnchantData.gradeCheer.Length; i++ )
					{
						if( m_Card_Utill.m_stEnchantData.gradeCheer[i] != null && 
							_CheerInfo.serial_idx == m_Card_Utill.m_stEnchantData.gradeCheer[i].serial_idx )
						{
							m_Card_Utill.m_stEnchantData.gradeCheer[i] = null;
							break;
						}
					}
				}
			}
			
			for (int i = 0; i < this.m_NewGradeMainCard.Length; i++)
			{
				if( this.m_NewGradeMainCard[i] != null )
				{
					if (this.m_NewGradeMainCard[i].Get_Index() == sind)
					{
						UISprite compoent = ObjectTools.findChild<UISprite>(m_NewGradeMainCard[i].gameObject, "select");
						compoent.spriteName = string.Format("common_card_select_1", new object[0]);
						compoent.alpha = 0;
						break;
					}
				}
			}
			// After the removal, WarningBox_TypeC decides whether mask 1 is shown.
			// WarningBox_TypeD decides whether mask 0 is shown along with the "Jp_text75" warning
			// text. Both buttons are then activated either way.
			if( WarningBox_TypeC() )
			{
				m_LvGradeButtonMask[1].SetActive(true);
			}
			else
			{
				m_LvGradeButtonMask[1].SetActive(false);
			}

			if( WarningBox_TypeD() )
			{
				m_LvGradeButtonMask[0].SetActive(true);
				m_LvUpWarningLabel.text = m_BpText.GetStringWithKey("Jp_text75");
			}
			else
			{
				m_LvGradeButtonMask[0].SetActive(false);
			}

			m_LvGradeButton[0].SetActive(true);
			m_LvGradeButton[1].SetActive(true);

		}
		else
		{
			// This branch is reached for every tab value other than LEVEL and GRADE.
			TeamData.stTeamHaveList checkOutCard = m_TeamData.m_HaveList5[sind];
			int nCheckOutCardType = checkOutCard.nType;
			int nCheckOutCardIndex = m_TeamData.m_HaveList5[sind].nIndex;
			
			DestroyImmediate(_Button.transform.GetChild(0).gameObject);
			_Button.name = "-1";
			
			if (nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.BATTER)
			{
				BatterInfo _BatterInfo = m_PlayerData.GetBatterByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList5[sind].pHave);
				for( int i = 0; i < m_Card_Utill.m_stEnchantData.evolutionBat.Length; i++ )
				{
					if( m_Card_Utill.m_stEnchantData.evolutionBat[i] != null && 
						_BatterInfo.serial_idx == m_Card_Utill.m_stEnchantData.evolutionBat[i].serial_idx )
					{
						// Evolution slot i shares its position with m_GradeMatCard and
						// m_Grade_Text, so clearing slot i shows that placeholder card and text
						// again. m_Grade_Text must therefore be at least as long as each evolution
						// array.
						m_Card_Utill.m_stEnchantData.evolutionBat[i] = null;
						if( m_GradeMatCard[i] != null )
						{
							m_GradeMatCard[i].SetActive(true);
						}
						m_Grade_Text[i].gameObject.SetActive(true);
						break;
					}
				}
			}
			else if (nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.PITCHER)
			{
				PitcherInfo _PitcherInfo = m_PlayerData.GetPitcherByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList5[sind].pHave);
				for( int i = 0; i < m_Card_Utill.m_stEnchantData.evolutionPit.Length; i++ )
				{
					if( m_Card_Utill.m_stEnchantData.evolutionPit[i] != null && 
						_PitcherInfo.serial_idx == m_Card_Utill.m_stEnchantData.evolutionPit[i].serial_idx )
					{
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
			else if( nCheckOutCardType == (int)Data_Loader.OBJ_TYPE.STAFF )
			{
				// As on the GRADE tab, only staff entries with an index above 800000 are cleared,
				// from evolutionCheer.
				if( nCheckOutCardIndex > 800000 )
				{
					CheerInfo _CheerInfo = m_PlayerData.GetCheerByIndex(nCheckOutCardIndex, m_TeamData.m_HaveList5[sind].pHave);
					for( int i = 0; i < m_Card_Utill.m_stEnchantData.evolutionCheer.Length; i++ )
					{
						if( m_Card_Utill.m_stEnchantData.evolutionCheer[i] != null && 
							_CheerInfo.serial_idx == m_Card_Utill.m_stEnchantData.evolutionCheer[i].serial_idx )
						{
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
			
			for (int i = 0; i < this.m_GradeMainCard.Length; i++)
			{
				if( this.m_GradeMainCard[i] != null )
				{
					if (this.m_GradeMainCard[i].Get_Index() == sind)
					{
						UISprite compoent = ObjectTools.findChild<UISprite>(m_GradeMainCard[i].gameObject, "select");
						compoent.spriteName = string.Format("common_card_select_1", new object[0]);
						compoent.alpha = 0;
						break;
					}
				}
			}
			// Same mask refresh as the GRADE tab, but driven by WarningBox_TypeE and
			// WarningBox_TypeF, with "Jp_text70" as the warning text.
			if( WarningBox_TypeE() )
			{
				m_LvGradeButtonMask[1].SetActive(true);
			}
			else
			{
				m_LvGradeButtonMask[1].SetActive(false);
			}

			if( WarningBox_TypeF() )
			{
				m_LvGradeButtonMask[0].SetActive(true);
				m_LvUpWarningLabel.text = m_LvUpWarningLabel.text = m_BpText.GetStringWithKey("Jp_text70");
			}
			else
			{
				m_LvGradeButtonMask[0].SetActive(false);
			}

			m_LvGradeButton[0].SetActive(true);
			m_LvGradeButton[1].SetActive(true);

		}

	}


}
