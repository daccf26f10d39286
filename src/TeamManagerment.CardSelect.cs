/*
 * Handles card selection on a three-tab team screen (batters, pitchers, staff). It builds the
 * staff tab's owned-card scroll list, switches tabs, and turns card clicks into a two-step
 * selection held in m_SelectData[0] and m_SelectData[1]. Each card object carries its index in its
 * name: owned-list items are named 100 plus a pooled slot 0–7, and lower numbers are taken as
 * lineup slots. clickButton_Card parses that name and passes it to the select method for the
 * current tab. Clicking a card twice makes it a double selection; clicking a second card twice can
 * then send a lineup swap through setLineupToServer1 or setLineupToServer2. m_bStart tells list
 * callbacks whether they are drawing cards for the first time or redrawing reused ones with
 * selection overlays.
 */
using System;
using Network_Web;
using Data_Base;
using UnityEngine;

public partial class TeamManagerment : MonoBehaviour
{
	/// <summary>
	/// Fills the staff tab's owned scroll list (index 2) from TeamData.m_HaveList[2], padding it to
	/// at least 8 rows so the pooled items are all covered. For example, 5 owned entries give 5 + 3
	/// = 8 rows, while 12 entries give 12 rows with no padding. Each row is drawn by the callback
	/// into one of 8 pooled slots.
	/// </summary>
	public void InitHaveStaff()
	{
		m_HaveScrollData[2].Clear();
		bool bFeel = false;

		int StaffSlot = TeamData.GetInstance().m_HaveList[2].Count;

		int nSlot = 0;
		if (StaffSlot < 8) nSlot = 8 - StaffSlot;

		// nIndex is captured by the callback and outlives this call. It keeps cycling 0–7 across
		// later scroll callbacks and gives the pooled slot that the current row lands in.
		int nIndex = 0;
		// While m_bStart is false, the callback draws fresh cards with no overlay and points each
		// button at this object. It is set true after Init, so later callbacks redraw existing
		// cards with selection overlays.
		m_bStart = false;

		m_Draggable[2].Init(StaffSlot + nSlot, delegate (UIListItem item, int index)
		{
			GameObject scr;

			scr = item.Target;
			// clickButton_Card parses this name, and 100 or more marks an owned-list card. Pooled
			// slot 3 becomes "103", which indexes pCoaList, pCheList and pSelectList at 3.
			scr.transform.name = (nIndex + 100).ToString();
			scr.transform.localScale = BASE_SCALE_HAVE;

			// Rows past the owned count are padding. Their buttons get a null target, so clicking
			// them sends nothing.
			if (StaffSlot > index)
			{
				// 지원스태프 이거나 치어리더 이거나.!
				TeamData.stTeamHaveList kData = TeamData.GetInstance().m_HaveList[2][index];				

				// Entries whose nIndex is below 800000 are drawn as staff (coach) cards and all
				// others as cheer cards. bCheckStaff records which list holds this slot's data.
				if (kData.nIndex < 800000)	// 스태프
				{
					m_HaveScrollData[2].bCheckStaff[nIndex] = true;

					m_HaveScrollData[2].pCoaList[nIndex] = Data_Base.PlayerData.GetInstance().GetStaffByIndex(TeamData.GetInstance().m_HaveList[2][index].nIndex, TeamData.GetInstance().m_HaveList[2][index].pHave);

					scr = item.Target;

					// bFeel marks a card that matches the position chosen from the lineup
					// (select_Pos) and has a higher grade than the chosen card. It is passed to
					// the draw and reset after every row.
					if (m_HaveScrollData[2].pCoaList[nIndex].position == select_Pos)
					{
						if (select_grade < m_HaveScrollData[2].pCoaList[nIndex].grade)
						{
							bFeel = true;
						}
					}

					if (m_bStart == true)
					{
						// Overlay level: the card's serial is compared with selection 0 first, and
						// with selection 1 only if selection 0 does not match. A matching double
						// selection gives 2 and a matching single selection gives 1, but a single
						// selection with nSlot -1 gives 0.
						int nOverlay = 0;

						// 0 : 아무것도 없음. 초기상태
						// 1 : 싱글 오버레이.
						// 2 : 더블 오버레이

						if (m_SelectData[0].nType != -1)
						{
							if (m_SelectData[0].pCoa.serial_idx == m_HaveScrollData[2].pCoaList[nIndex].serial_idx)
							{
								if (m_SelectData[0].bDouble == true)
								{
									nOverlay = 2;
								}
								else
								{
									nOverlay = 1;

									// 포지션 체인지 일 경우는 싱글 오버레이 하지 않는다.
									if (m_SelectData[0].nSlot == -1)
									{
										nOverlay = 0;
									}
								}
							}
							else if (m_SelectData[1].nType != -1)
							{
								if (m_SelectData[1].pCoa.serial_idx == m_HaveScrollData[2].pCoaList[nIndex].serial_idx)
								{
									if (m_SelectData[1].bDouble == true)
									{
										nOverlay = 2;
									}
									else
									{
										nOverlay = 1;

										// 포지션 체인지 일 경우는 싱글 오버레이 하지 않는다.
										if (m_SelectData[1].nSlot == -1)
										{
											nOverlay = 0;
										}
									}
								}
							}
						}
						else if (m_SelectData[1].nType != -1)
						{
							if (m_SelectData[1].pCoa.serial_idx == m_HaveScrollData[2].pCoaList[nIndex].serial_idx)
							{
								if (m_SelectData[1].bDouble == true)
								{
									nOverlay = 2;
								}
								else
								{
									nOverlay = 1;

									// 포지션 체인지 일 경우는 싱글 오버레이 하지 않는다.
									if (m_SelectData[1].nSlot == -1)
									{
										nOverlay = 0;
									}
								}
							}
						}

						// The redraw reuses the card already stored in pCardList for this pooled
						// slot and replaces it with the result.
						scr = m_HaveScrollData[2].pCardList[nIndex] =
							Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(
							m_HaveScrollData[2].pCoaList[nIndex],
							scr.transform,
							m_HaveScrollData[2].pCardList[nIndex],
							nOverlay,
							true, bFeel);
					}
					else
					{
						scr.GetComponent<UIButtonMessage>().target = gameObject;

						// On a first draw there is no previous card, and the overlay is 0.
						m_HaveScrollData[2].pCardList[nIndex] =
							Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(
							m_HaveScrollData[2].pCoaList[nIndex],
							scr.transform,
							null,
							0,
							true, bFeel);
					}
				}
				else
				{
					// 지원스태프 이거나 치어리더 이거나.!
					if (StaffSlot > index)
					{
						m_HaveScrollData[2].bCheckStaff[nIndex] = false;

						m_HaveScrollData[2].pCheList[nIndex] = Data_Base.PlayerData.GetInstance().GetCheerByIndex(TeamData.GetInstance().m_HaveList[2][index].nIndex, TeamData.GetInstance().m_HaveList[2][index].pHave);
					
						if (m_HaveScrollData[2].pCheList[nIndex].position == select_Pos)
						{
							if (select_grade < m_HaveScrollData[2].pCheList[nIndex].grade)
							{
								bFeel = true;
							}
						}
					}

					// Uses the same overlay rules as the staff branch, but compares pChe serials
					// against the cheer list.
					if (m_bStart == true)
					{
						int nOverlay = 0;

						// 0 : 아무것도 없음. 초기상태
						// 1 : 싱글 오버레이.
						// 2 : 더블 오버레이

						if (m_SelectData[0].nType != -1)
						{
							if (m_SelectData[0].pChe.serial_idx == m_HaveScrollData[2].pCheList[nIndex].serial_idx)
							{
								if (m_SelectData[0].bDouble == true)
								{
									nOverlay = 2;
								}
								else
								{
									nOverlay = 1;

									// 포지션 체인지 일 경우는 싱글 오버레이 하지 않는다.
									if (m_SelectData[0].nSlot == -1)
									{
										nOverlay = 0;
									}
								}
							}
							else if (m_SelectData[1].nType != -1)
							{
								if (m_SelectData[1].pChe.serial_idx == m_HaveScrollData[2].pCheList[nIndex].serial_idx)
								{
									if (m_SelectData[1].bDouble == true)
									{
										nOverlay = 2;
									}
									else
									{
										nOverlay = 1;

										// 포지션 체인지 일 경우는 싱글 오버레이 하지 않는다.
										if (m_SelectData[1].nSlot == -1)
										{
											nOverlay = 0;
										}
									}
								}
							}
						}
						else if (m_SelectData[1].nType != -1)
						{
							if (m_SelectData[1].pChe.serial_idx == m_HaveScrollData[2].pCheList[nIndex].serial_idx)
							{
								if (m_SelectData[1].bDouble == true)
								{
									nOverlay = 2;
								}
								else
								{
									nOverlay = 1;

									// 포지션 체인지 일 경우는 싱글 오버레이 하지 않는다.
									if (m_SelectData[1].nSlot == -1)
									{
										nOverlay = 0;
									}
								}
							}
						}

						scr = m_HaveScrollData[2].pCardList[nIndex] =
							Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(
							m_HaveScrollData[2].pCheList[nIndex],
							scr.transform,
							m_HaveScrollData[2].pCardList[nIndex],
							nOverlay,
							true, bFeel);
					}
					else
					{
						scr.GetComponent<UIButtonMessage>().target = gameObject;

						m_HaveScrollData[2].pCardList[nIndex] =
							Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(
							m_HaveScrollData[2].pCheList[nIndex],
							scr.transform,
							null,
							0,
							true, bFeel);
					}
				}

				// Keeps the card's "select" sprite so that clearSelectCard and the select methods
				// can show or hide its highlight.
				m_HaveScrollData[2].pSelectList[nIndex] = ObjectTools.findChild<UISprite>(scr, "select", true);
			}
			else
			{
				scr.GetComponent<UIButtonMessage>().target = null;
			}

			// Maps the pooled slot back to the data row it currently shows.
			m_HaveScrollData[2].m_nSelect[nIndex] = index;

			nIndex++;
			if (nIndex > 7) nIndex = 0;

			bFeel = false;
		}, 1.0f);

		m_bStart = true;

	}

	/// <summary>
	/// The tab number is the first character of the button's name; for example, "1…" selects tab 1.
	/// Highlights and both selections on the tab being left are cleared before SelectTab runs.
	/// </summary>
	public void clickButton_Tab(GameObject _obj)
	{
		int nTabType = System.Int32.Parse(_obj.name.Substring(0, 1));

		m_TabSound = true;

		clearSelectCard(m_nSelectTab);
		m_SelectData[0].Clear();
		m_SelectData[1].Clear();
		SelectTab(nTabType);

		m_TabSound = false;

		// Tab 2 (staff) shows the second deck inbox object, and tabs 0 and 1 show the first.
		if(m_nSelectTab >= 2)
		{
			m_SetDeckInbox[0].SetActive(false);
			m_SetDeckInbox[1].SetActive(true);
		}
		else
		{
			m_SetDeckInbox[0].SetActive(true);
			m_SetDeckInbox[1].SetActive(false);
		}
	}

	public void InfoPopupClose()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
	}

	/// <summary>
	/// Returns the slot of the first selection: either a lineup slot, or 100 plus a pooled
	/// owned-list slot.
	/// </summary>
	public int selectSlot()
	{
		return m_SelectData[0].nSlot;
	}
	
	/// <summary>
	/// Toggles the current tab's graph page. The point-card level display is refreshed only when
	/// the page is being shown.
	/// </summary>
	void GraphButton()
	{
		if (m_pGraphPage[m_nSelectTab].activeSelf == true)
		{
			m_pGraphPage[m_nSelectTab].SetActive(false);
		}
		else
		{
			m_pGraphPage[m_nSelectTab].SetActive(true);
			pointCardLevelDrawUpdate();
		}

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF16);
	}

	/// <summary>
	/// Switches to tab nSel, and does nothing if that tab is already selected. Every tab's sprite,
	/// page, animation and graph page is reset before the chosen one is turned on, and both
	/// selections are cleared.
	/// </summary>
	void SelectTab(int nSel)
	{
		int i;

		if (m_nSelectTab == nSel) return;

		// The tab sound plays only when m_bPage is set.
		if (m_bPage == true)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		}

		for (i = 0; i < 3; i++)
		{
			m_pTabSprite[i].spriteName = "common_tab_btn_1";
			m_pTabPage[i].SetActive(false);
			m_pTabAnim[i].SetActive(false);
			m_pGraphPage[i].SetActive(false);
		}

		m_pTabSprite[nSel].spriteName = "common_tab_btn_2";
		m_pTabPage[nSel].SetActive(true);
		m_pTabAnim[nSel].SetActive(true);
		m_TeamRating.SetActive(true);

		m_SelectData[0].Clear();
		m_SelectData[1].Clear();

		m_nSelectTab = nSel;

		Set_GraphActive(m_nSelectTab);

		SetHaveCnt();

		switch (m_nSelectTab)
		{
			case 0:
				// Card lists are built once per tab, on its first visit. The batter visit also
				// builds the staff tab's lists; it turns tab page 2 on for InitStartingStaff and
				// InitHaveStaff and hides it again afterwards.
				if (m_bBatterTab == false)
				{
					m_bBatterTab = true;

					// Setting m_bStart to false makes the Init callbacks draw fresh cards rather
					// than redraw existing ones.
					m_bStart = false;

					Data_Base.DrawPlayerCard.GetInstance().InitMyTeamList(
						Data_Base.PlayerData.GetInstance().GetMyLeagueTeam(),
						Data_Base.PlayerData.GetInstance().m_stHavePlayer,
						0);

					InitStartingBatter();
					InitHaveBatter();

					m_pTabPage[2].SetActive(true);
					Data_Base.DrawPlayerCard.GetInstance().InitMyTeamList(
						Data_Base.PlayerData.GetInstance().GetMyLeagueTeam(),
						Data_Base.PlayerData.GetInstance().m_stHavePlayer, 2);

					InitStartingStaff();
					InitHaveStaff();
					m_pTabPage[2].SetActive(false);

					m_bStart = true;
				}
				break;

			case 1:
				if (m_bPitcherTab == false)
				{
					m_bPitcherTab = true;
					m_bStart = false;
					Data_Base.DrawPlayerCard.GetInstance().InitMyTeamList(
						Data_Base.PlayerData.GetInstance().GetMyLeagueTeam(),
						Data_Base.PlayerData.GetInstance().m_stHavePlayer,
						1);

					InitStartingPitcher();
					InitHavePitcher();

					m_bStart = true;
				}

				// Visiting this tab clears its new-card flag and stores 1 under CardNewIcon_01 in
				// PlayerPrefs. The icon is then set from the cleared flag, which hides it.
				Net_Data.GetInstance().m_bCardNewIcon[1] = false;
				PlayerPrefs.SetInt("CardNewIcon_01", 1);
				m_CardNewIcon[1].SetActive(Network_Web.Net_Data.GetInstance().m_bCardNewIcon[1]);
				break;

			case 2:
				// Tab 2's lists were already built during the batter visit, so only the flag is
				// set here.
				if (m_bStaffTab == false)
				{
					m_bStaffTab = true;
				}
				Net_Data.GetInstance().m_bCardNewIcon[2] = false;
				PlayerPrefs.SetInt("CardNewIcon_02", 1);
				m_CardNewIcon[2].SetActive(Network_Web.Net_Data.GetInstance().m_bCardNewIcon[2]);
				break;
		}

		// A chosen position stays in place across tab changes. When one is set, the lists are
		// re-sorted for the new tab.
		if (select_Pos != 0)
		{
			SelectSortType();
		}
	}

	/// <summary>
	/// Hides every info popup and graph page, then shows graph page index and the team power
	/// object. Graph pages are hidden only up to their own count, because m_pInforPopup can be the
	/// longer array.
	/// </summary>
	public void Set_GraphActive(int index)
	{
		for (int i = 0; i < m_pInforPopup.Length; i++)
		{
			m_pInforPopup[i].SetActive(false);

			if (m_pGraphPage.Length > i)
			{
				m_pGraphPage[i].SetActive(false);
			}
		}

		m_pGraphPage[index].SetActive(true);
		m_TeamPow.SetActive(true);
	}

	/// <summary>
	/// Hides the same objects as Set_GraphActive, then shows info popup index instead of a graph
	/// page.
	/// </summary>
	public void Set_InforActive(int index)
	{
		for (int i = 0; i < m_pInforPopup.Length; i++)
		{
			m_pInforPopup[i].SetActive(false);

			if (m_pGraphPage.Length > i)
			{
				m_pGraphPage[i].SetActive(false);
			}
		}

		m_pInforPopup[index].SetActive(true);
	}

	/// <summary>
	/// Runs the batter selection for lineup slot 0 and passes its result to SetPlayerInfo.
	/// </summary>
	public void LevelUpSelect()
	{
		bool ret = true;
		ret = SetPlayerSelect_bat(0);

		SetPlayerInfo(ret);
	}

	/// <summary>
	/// The clicked object's name is the card index. The result is false when the click removed the
	/// last remaining selection.
	/// </summary>
	public void clickButton_Card(GameObject _GameObject)
	{
		int _index = int.Parse(_GameObject.name);
		bool ret = true;

		if (m_nSelectTab == 0)
		{
			ret = SetPlayerSelect_bat(_index);
		}
		else if (m_nSelectTab == 1)
		{
			ret = SetPlayerSelect_pit(_index);
		}
		else
		{
			ret = SetPlayerSelect_staff(_index);
		}

		SetPlayerInfo(ret);
	}

	/// <summary>
	/// Hides the selection covers on a page's lineup cards: 15 batters, 10 pitchers, or 6 staff
	/// plus 1 cheer. It then resets all 8 pooled owned-list select sprites to common_card_select_1,
	/// sets their alpha to 0 and turns their tweens off.
	/// </summary>
	void clearSelectCard(int _page)
	{
		int i;
		GameObject itObject;
		UISprite itData;

		if (_page == 0)
		{
			for (i = 0; i < 15; i++)
			{
				itObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].serial_idx);

				itData = ObjectTools.findChild<UISprite>(itObject, "select", true);

				setVisibleCover(itData, 0.0f, false, false);
			}
		}
		else if (_page == 1)
		{
			for (i = 0; i < 10; i++)
			{
				itObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].serial_idx);
				itData = ObjectTools.findChild<UISprite>(itObject, "select", true);

				setVisibleCover(itData, 0.0f, false, false);
			}
		}
		else
		{
			for (i = 0; i < 6; i++)
			{
				itObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].serial_idx);

				// 지원스태프가 없을경우 null이다. 고로 null체크를 해준다.
				if (itObject != null)
				{
					itData = ObjectTools.findChild<UISprite>(itObject, "select", true);
					setVisibleCover(itData, 0.0f, false, false);
				}
			}

			for (i = 0; i < 1; i++)
			{
				itObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[i].serial_idx);

				// 치어리더가 없을경우 null이다. 고로 null체크를 해준다.
				if (itObject != null)
				{
					itData = ObjectTools.findChild<UISprite>(itObject, "select", true);
					setVisibleCover(itData, 0.0f, false, false);
				}
			}
		}

		// A null entry is a pooled slot that has never been drawn with a card.
		for (i = 0; i < 8; i++)
		{
			if (m_HaveScrollData[_page].pSelectList[i] != null)
			{
				m_HaveScrollData[_page].pSelectList[i].spriteName = "common_card_select_1";
				m_HaveScrollData[_page].pSelectList[i].alpha = 0.0f;
				m_HaveScrollData[_page].pSelectList[i].GetComponent<TweenAlpha>().enabled = false;
				m_HaveScrollData[_page].pSelectList[i].GetComponent<TweenScale>().enabled = false;
			}
		}

	}
	/// <summary>
	/// Two-stage batter selection. While selection 0 is not double, each click replaces it, and a
	/// click on the card it already holds makes it double. Once it is double, clicking the same
	/// card deselects it, and clicking another card sets selection 1. Clicking that card again
	/// sends a swap. Example: clicks on lineup 3, 3, 5, 5 call setLineupToServer1(tab, 3, 5,
	/// false). If selection 1 is double, a click changes nothing.
	/// </summary>
	public bool SetPlayerSelect_bat(int _index)
	{
		bool ret = true;
		// An index of 100 or more is an owned-list card at pooled slot index - 100. Anything below
		// 100 is a lineup slot in m_tblBI.
		bool bHave = (_index >= 100 ? true : false);
		bool bEnablePosChange = false;
		GameObject tGameObject;
		UISprite itData;

		BatterInfo kData = bHave ? m_HaveScrollData[0].pBatList[_index - 100] : Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_index];

		// 타자.
		if (m_SelectData[0].bDouble == false)
		{
			clearSelectCard(m_nSelectTab);

			m_SelectData[0].nType = m_nSelectTab;
			m_SelectData[0].nSlot = _index;
			m_SelectData[0].bHave = bHave;

			// The selection becomes double only when the clicked card has the same serial as the
			// card already held in selection 0.
			if (m_SelectData[0].pBat.serial_idx == kData.serial_idx)
			{
				m_SelectData[0].bDouble = true;

				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
			}
			else
			{
				m_SelectData[0].bDouble = false;

				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
			}

			m_SelectData[0].pBat = kData;

			if (bHave)
			{
				itData = m_HaveScrollData[0].pSelectList[_index - 100];			
			}
			else
			{
				// Choosing a lineup card records its position and grade, which drive bFeel and the
				// owned-list sort.
				tGameObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[0].pBat.serial_idx);

				itData = ObjectTools.findChild<UISprite>(tGameObject, "select", true);

				select_Pos = m_SelectData[0].pBat.currentPosition;
				select_grade = m_SelectData[0].pBat.grade;

				setSortStartingPos(0);			
			}

			// bOver is true for a single selection. The two flags passed to setVisibleCover are
			// swapped between single and double selections.
			bool bOver = (!m_SelectData[0].bDouble);

			setVisibleCover(itData, 1.0f, !bOver, bOver);

			m_PosChange[0].SetActive(true);
			m_PosChange[1].SetActive(true);
		}
		else
		{
			// 더블 셀렉트 상황에서 이것은 다시 클릭으로 보고 클리어 시켜준다.
			if (m_SelectData[0].pBat.serial_idx == kData.serial_idx)
			{
				// Clicking the double-selected card again deselects it. Any selection 1 moves up
				// into selection 0; if there is none, ret becomes false so SetPlayerInfo sees that
				// nothing is selected.
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

				if (bHave)
				{
					itData = m_HaveScrollData[0].pSelectList[_index - 100];
				}
				else
				{
					tGameObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[0].pBat.serial_idx);

					itData = ObjectTools.findChild<UISprite>(tGameObject, "select", true);
				}

				setVisibleCover(itData, 0.0f, false, false);

				m_SelectData[0].Clear();

				if (m_SelectData[1].nType != -1)
				{
					m_SelectData[0] = m_SelectData[1];
					m_SelectData[1].Clear();
				}
				else
				{
					ret = false;
				}

				m_PosChange[0].SetActive(true);
				m_PosChange[1].SetActive(true);
			}
			else if (m_SelectData[1].bDouble == false)
			{
				// 셀렉트에 추가.! 더블 셀렉트가 풀릴경우 클리어 시키고 지정한다.

				// 더블셀렉트가 풀리는 놈들은 여기서 클리어 시킨다.
				if (m_SelectData[1].nType != -1)
				{
					// The previous selection 1's highlight is cleared before it is replaced.
					// Owned-list sprites are reset unless they are named common_card_select_2, and
					// a lineup card's cover is hidden.
					if (m_SelectData[1].bHave == true)
					{
						for (int i = 0; i < 8; i++)
						{
							if (m_HaveScrollData[0].pSelectList[i] != null)
							{
								if (m_HaveScrollData[0].pSelectList[i].spriteName.CompareTo("common_card_select_2") != 0)
								{
									m_HaveScrollData[0].pSelectList[i].spriteName = "common_card_select_1";
									m_HaveScrollData[0].pSelectList[i].alpha = 0;
									m_HaveScrollData[0].pSelectList[i].GetComponent<TweenAlpha>().enabled = false;
									m_HaveScrollData[0].pSelectList[i].GetComponent<TweenScale>().enabled = false;
								}
							}
						}

						m_PosChange[0].SetActive(false);
						m_PosChange[1].SetActive(true);
					}
					else
					{
						tGameObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[1].pBat.serial_idx);
						itData = ObjectTools.findChild<UISprite>(tGameObject, "select", true);

						setVisibleCover(itData, 0.0f, false, false);

						m_PosChange[0].SetActive(false);
						m_PosChange[1].SetActive(false);
					}
				}

				// Clicking the card already held in selection 1 confirms the swap. Two lineup
				// cards swap slots via setLineupToServer1, while a lineup card and an owned card
				// go to setLineupToServer2 with the lineup slot first. Two owned cards send
				// nothing.
				if (m_SelectData[1].pBat.serial_idx == kData.serial_idx)
				{
					bEnablePosChange = true;
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

					// 스왑 해준다.
					if (!m_SelectData[0].bHave && !m_SelectData[1].bHave)
					{
						// 타자 vs 타자. 순서 바꿀경우.
						setLineupToServer1(m_nSelectTab, m_SelectData[0].nSlot, m_SelectData[1].nSlot, false);
					}
					else if (m_SelectData[0].bHave != m_SelectData[1].bHave)
					{
						if (m_SelectData[0].bHave)
						{
							setLineupToServer2(m_nSelectTab, m_SelectData[1].nSlot, m_SelectData[0].nSlot);
						}
						else
						{
							setLineupToServer2(m_nSelectTab, m_SelectData[0].nSlot, m_SelectData[1].nSlot);
						}
					}
				}
				else
				{
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
				}

				// Selection 1 is always stored as single here, so clicking the same card once more
				// confirms another swap.
				m_SelectData[1].nType = m_nSelectTab;
				m_SelectData[1].nSlot = _index;
				m_SelectData[1].bHave = bHave;
				m_SelectData[1].bDouble = false;
				m_SelectData[1].pBat = kData;

				if (bHave)
				{
					m_PosChange[0].SetActive(false);
					m_PosChange[1].SetActive(true);
					itData = m_HaveScrollData[0].pSelectList[_index - 100];					
				}
				else
				{
					m_PosChange[0].SetActive(false);
					m_PosChange[1].SetActive(false);
		        
					// For a pair of lineup cards, position change button 1 appears only when
					// either slot is 9 or higher.
					if (m_SelectData[0].nSlot >= 9 || m_SelectData[1].nSlot >= 9)
						m_PosChange[1].SetActive(true);
		          
					tGameObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[1].pBat.serial_idx);
		        
					itData = ObjectTools.findChild<UISprite>(tGameObject, "select", true);       
				}

				setVisibleCover(itData, 1.0f, false, true);
			}
		}

		return ret;
	}

	/// <summary>
	/// Follows the same selection flow as SetPlayerSelect_bat, but uses pitcher data, pPit and
	/// position change buttons 2 and 3.
	/// </summary>
	bool SetPlayerSelect_pit(int _index)
	{
		bool ret = true;
		bool bHave = (_index >= 100 ? true : false);
		bool bEnablePosChange = false;
		GameObject tGameObject;
		UISprite itData;

		PitcherInfo kData = bHave ? m_HaveScrollData[1].pPitList[_index - 100] : Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_index];

		if (m_SelectData[0].bDouble == false)
		{
			clearSelectCard(m_nSelectTab);

			m_SelectData[0].nType = m_nSelectTab;
			m_SelectData[0].nSlot = _index;
			m_SelectData[0].bHave = bHave;

			if (m_SelectData[0].pPit.serial_idx == kData.serial_idx)
			{
				m_SelectData[0].bDouble = true;

				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
			}
			else
			{
				m_SelectData[0].bDouble = false;

				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
			}

			m_SelectData[0].pPit = kData;

			if (bHave)
			{
				itData = m_HaveScrollData[1].pSelectList[_index - 100];
			}
			else
			{
				tGameObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[0].pPit.serial_idx);

				itData = ObjectTools.findChild<UISprite>(tGameObject, "select", true);

				// The lineup slot sets the position: slots 0–4 give 10, slots 5–8 give 11, and any
				// other slot gives 12. For example, slot 6 sets select_Pos to 11.
				if (m_SelectData[0].nSlot >= 0 && m_SelectData[0].nSlot < 5)
				{
					select_Pos = 10;
				}
				else if (m_SelectData[0].nSlot >= 5 && m_SelectData[0].nSlot < 9)
				{
					select_Pos = 11;
				}
				else
				{
					select_Pos = 12;
				}

				select_grade = m_SelectData[0].pPit.grade;

				setSortStartingPos(1);
			}

			bool bOver = (!m_SelectData[0].bDouble);

			setVisibleCover(itData, 1.0f, !bOver, bOver);

			m_PosChange[2].SetActive(true);
			m_PosChange[3].SetActive(true);
		}
		else
		{
			if (m_SelectData[0].pPit.serial_idx == kData.serial_idx)
			{
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

				if (bHave)
				{
					itData = m_HaveScrollData[1].pSelectList[_index - 100];
				}
				else
				{
					tGameObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[0].pPit.serial_idx);

					itData = ObjectTools.findChild<UISprite>(tGameObject, "select", true);
				}

				setVisibleCover(itData, 0.0f, false, false);

				m_SelectData[0].Clear();

				if (m_SelectData[1].nType != -1)
				{
					m_SelectData[0] = m_SelectData[1];
					m_SelectData[1].Clear();
				}
				else
				{
					ret = false;
				}

				m_PosChange[2].SetActive(true);
				m_PosChange[3].SetActive(true);
			}
			else if (m_SelectData[1].bDouble == false)
			{
				// 더블셀렉트가 풀리는 놈들은 여기서 클리어 시킨다.
				if (m_SelectData[1].nType != -1)
				{
					if (m_SelectData[1].bHave == true)
					{
						for (int i = 0; i < 8; i++)
						{
							if (m_HaveScrollData[1].pSelectList[i] != null)
							{
								if (m_HaveScrollData[1].pSelectList[i].spriteName.CompareTo("common_card_select_2") != 0)
								{
									m_HaveScrollData[1].pSelectList[i].spriteName = "common_card_select_1";
									m_HaveScrollData[1].pSelectList[i].alpha = 0;
									m_HaveScrollData[1].pSelectList[i].GetComponent<TweenAlpha>().enabled = false;
									m_HaveScrollData[1].pSelectList[i].GetComponent<TweenScale>().enabled = false;
								}
							}
						}
					}
					else
					{
						tGameObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[1].pPit.serial_idx);
						itData = ObjectTools.findChild<UISprite>(tGameObject, "select", true);

						setVisibleCover(itData, 0.0f, false, false);
					}
				}

				if (m_SelectData[1].pPit.serial_idx == kData.serial_idx)
				{
					bEnablePosChange = true;
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);

					// 스왑 해준다.
					if (!m_SelectData[0].bHave && !m_SelectData[1].bHave)
					{
						// 투수 vs 투수. 순서 바꿀경우.
						setLineupToServer1(m_nSelectTab, m_SelectData[0].nSlot, m_SelectData[1].nSlot, false);
					}
					else if (m_SelectData[0].bHave != m_SelectData[1].bHave)
					{
						if (m_SelectData[0].bHave)
						{
							setLineupToServer2(m_nSelectTab, m_SelectData[1].nSlot, m_SelectData[0].nSlot);
						}
						else
						{
							setLineupToServer2(m_nSelectTab, m_SelectData[0].nSlot, m_SelectData[1].nSlot);
						}
					}
				}
				else
				{
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
				}

				m_SelectData[1].nType = m_nSelectTab;
				m_SelectData[1].nSlot = _index;
				m_SelectData[1].bHave = bHave;
				m_SelectData[1].bDouble = false;
				m_SelectData[1].pPit = kData;

				if (bHave)
				{
					itData = m_HaveScrollData[1].pSelectList[_index - 100];
					m_PosChange[2].SetActive(false);
					m_PosChange[3].SetActive(true);
				}
				else
				{
					tGameObject = Data_Base.DrawPlayerCard.GetInstance().GetMyTeamObject(m_SelectData[1].pPit.serial_idx);
					itData = ObjectTools.findChild<UISprite>(tGameObject, "select", true);

					// Both branches give the same result: button 2 is hidden and button 3 is
					// shown.
					if (m_SelectData[0].nSlot < 100)
					{
						m_PosChange[2].SetActive(false);
						m_PosChange[3].SetActive(true);
					}
					else
					{
						m_PosChange[2].SetActive(false);
						m_PosChange[3].SetActive(true);
					}
				}

				setVisibleCover(itData, 1.0f, false, true);
			}
		}

		return ret;
	}
}
