/*
 * Shows donation card rows and tracks which batter and pitcher cards are picked for donation. Each
 * row object in m_parent holds five slot backgrounds named "00_card" to "04_card". Draw_Card hides
 * all five slots in a row, then shows the one that matches the player type and draws the card into
 * it. The select callbacks add or remove a card in the shared Card_Utill donation data and refresh
 * the popup's card count. Get_SelectBatter and Get_SelectPitcher read that same data, so a card
 * that is already picked is drawn with the selected state.
 */
using UnityEngine;
using Data_Base;

public class ClubCardDonationList : MonoBehaviour
{
	/// <summary>
	/// One object per row; each must have the five "NN_card" children, and there can be at most 8
	/// rows, the first dimension of the arrays below.
	/// </summary>
	public GameObject[] m_parent;
	public GameObject[] m_cardParent;
	/// <summary>
	/// Slot backgrounds, indexed by row and then slot. Slot 0 is batter, 1 is pitcher, 2 is coach,
	/// 3 is cheer and 4 is the empty placeholder.
	/// </summary>
	GameObject[,] m_cardBG = new GameObject[8, 5];
	/// <summary>
	/// Keeps the drawn card object for each slot, which is passed back into the next draw call for
	/// that slot.
	/// </summary>
	GameObject[,] m_card = new GameObject[8, 5];
	/// <summary>
	/// Only column 0 of these info arrays is written; it holds the card drawn most recently in each
	/// row.
	/// </summary>
	BatterInfo[,] m_batterCard = new BatterInfo[8, 5];
	PitcherInfo[,] m_pitcherCard = new PitcherInfo[8, 5];
	StaffInfo[,] m_staffCard = new StaffInfo[8, 5];
	CheerInfo[,] m_cheerCard = new CheerInfo[8, 5];
	PlayerData m_playerData = PlayerData.GetInstance();
	DrawPlayerCard m_drawPlayerCard = DrawPlayerCard.GetInstance();

	/// <summary>
	/// Finds every row's slots in one pass; the name for j = 3 is "03_card".
	/// </summary>
	void Init_CardBG(int type)
	{
		for(int i = 0; i < m_parent.Length; i++)
		{
			for(int j = 0; j < 5; j++)
			{
				m_cardBG[i,j] = ObjectTools.findChild(m_parent[i], string.Format("{0:00}_card", j));
			}
		}
	}

	public void Draw_Card(int Line, int type, int index, int select, int nName, HavePlayerInfo have)
	{
		// If any slot in this row is missing, all rows are looked up again. Hiding every slot
		// first means only the slot chosen below stays visible.
		for(int i = 0; i < 5; i++)
		{
			if(m_cardBG[Line, i] == null)
				Init_CardBG(type);
			
			m_cardBG[Line, i].SetActive(false);
		}
		
		// A type that matches none of the three cases leaves all five slots hidden.
		switch((EnumList.PLAYER_TYPE)type)
		{
		case EnumList.PLAYER_TYPE.BATTER :
			m_cardBG[Line, 0].name = string.Format("{0}", nName);
			m_cardBG[Line, 0].SetActive(true);
			m_batterCard[Line, 0] = m_playerData.GetBatterByIndex(index, have);
			// For batters and pitchers the select state comes from the donation data; coach and
			// cheer cards use the caller's select value.
			m_card[Line, 0] = m_drawPlayerCard.DrawBatterCard(m_batterCard[Line, 0], m_cardBG[Line, 0].transform, m_card[Line, 0], Get_SelectBatter(m_batterCard[Line, 0].serial_idx));
			break;			
		case EnumList.PLAYER_TYPE.PITCHER : 
			m_cardBG[Line, 1].name = string.Format("{0}", nName);
			m_cardBG[Line, 1].SetActive(true);
			m_pitcherCard[Line, 0] = m_playerData.GetPitcherByIndex(index, have);
			m_card[Line, 1] = m_drawPlayerCard.DrawPitcherCard(m_pitcherCard[Line, 0], m_cardBG[Line, 1].transform, m_card[Line, 1], Get_SelectPitcher(m_pitcherCard[Line, 0].serial_idx));
			break;
		case EnumList.PLAYER_TYPE.COACH :
			// An index below 800000 draws into the coach slot 2; 812345 would go to the cheer slot
			// 3.
			if(index < 800000)
			{
				m_cardBG[Line, 2].name = string.Format("{0}", nName);
				m_cardBG[Line, 2].SetActive(true);
				m_staffCard[Line, 0] = m_playerData.GetStaffByIndex(index, have);
				m_card[Line, 2] = m_drawPlayerCard.DrawCoachCard(m_staffCard[Line, 0], m_cardBG[Line, 2].transform, m_card[Line, 2], select);
			}
			else
			{
				m_cardBG[Line, 3].name = string.Format("{0}", nName);
				m_cardBG[Line, 3].SetActive(true);
				m_cheerCard[Line, 0] = m_playerData.GetCheerByIndex(index, have);
				m_card[Line, 3] = m_drawPlayerCard.DrawCheerCard(m_cheerCard[Line, 0], m_cardBG[Line, 3].transform, m_card[Line, 3], select);
			}
			break;
		}
	}

	/// <summary>
	/// This does no slot lookup, so an earlier Draw_Card must already have filled this row's slots.
	/// </summary>
	public void Draw_EmptyCard(int Line)
	{
		for(int i = 0; i < 5; i++)
			m_cardBG[Line, i].SetActive(false);

		m_cardBG[Line, 4].SetActive(true);
	}

	/// <summary>
	/// Returns 2 if the serial is in the donation batter array and 0 otherwise, including when the
	/// array is null. Null entries are skipped because deselecting leaves gaps.
	/// </summary>
	int Get_SelectBatter(long serial)
	{
		Util.Card_Utill util = Util.Card_Utill.GetInstance();

		if(util.m_stDonationPlayerData.m_batter != null)
		{
			for(int i = 0; i < util.m_stDonationPlayerData.m_batter.Length; i++)
			{
				if(util.m_stDonationPlayerData.m_batter[i] != null)
				{
					if(serial == util.m_stDonationPlayerData.m_batter[i].serial_idx )
					{
						return 2;
					}
				}
			}
		}

		return 0;
	}

	int Get_SelectPitcher(long serial)
	{
		Util.Card_Utill util = Util.Card_Utill.GetInstance();
		
		if(util.m_stDonationPlayerData.m_pitcher != null)
		{
			for(int i = 0; i < util.m_stDonationPlayerData.m_pitcher.Length; i++)
			{
				if(util.m_stDonationPlayerData.m_pitcher[i] != null)
				{
					if(serial == util.m_stDonationPlayerData.m_pitcher[i].serial_idx )
					{
						return 2;
					}
				}
			}
		}
		
		return 0;
	}

	/// <summary>
	/// The button name must parse as an int index into m_HaveList[0]. The sprite name of the
	/// "select" child holds the state: "common_card_select_2" means picked, so a click on a picked
	/// card removes it and any other click tries to add it.
	/// </summary>
	public void CallBack_SelectBatter(GameObject _Button)
	{
		int index = int.Parse(_Button.name);
		TeamData teamData = TeamData.GetInstance();
		UISprite select = ObjectTools.findChild<UISprite>(_Button, "select", true);
		Util.Card_Utill util = Util.Card_Utill.GetInstance();

		if(select.spriteName == "common_card_select_2")
		{
			for(int i = 0; i < util.m_stDonationPlayerData.m_batter.Length; i++)
			{
				if(util.m_stDonationPlayerData.m_batter[i] != null)
				{
					if(util.m_stDonationPlayerData.m_batter[i].serial_idx == teamData.m_HaveList[0][index].serial_idx)
					{
						// Clearing the entry leaves a gap that the next add fills first.
						util.m_stDonationPlayerData.m_batter[i] = null;
						util.m_stDonationPlayerData.m_cardCount--;
						select.spriteName = string.Format("common_card_select_1");
						select.alpha = 0.0f;
						Popup_ClubCardDonation.GetInstance().Set_cardCountReflashed();
						break;
					}
				}
			}
		}
		else
		{
			// m_cardCount is shared by batters and pitchers, so m_max caps both together. With
			// m_max 5 and m_cardCount 5, a click does nothing. A click also does nothing when no
			// array entry is null.
			if(util.m_stDonationPlayerData.m_cardCount < util.m_stDonationPlayerData.m_max)
			{
				for(int i = 0; i < util.m_stDonationPlayerData.m_batter.Length; i++)
				{
					if(util.m_stDonationPlayerData.m_batter[i] == null)
					{
						util.m_stDonationPlayerData.m_batter[i] = m_playerData.GetBatterByIndex(teamData.m_HaveList[0][index].nIndex, teamData.m_HaveList[0][index].pHave);
						util.m_stDonationPlayerData.m_cardCount++;;
						select.spriteName = string.Format("common_card_select_2");
						select.alpha = 1.0f;
						Popup_ClubCardDonation.GetInstance().Set_cardCountReflashed();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Pitcher version of CallBack_SelectBatter, using m_HaveList[1] and the m_pitcher array.
	/// </summary>
	public void CallBack_SelectPitcher(GameObject _Button)
	{
		int index = int.Parse(_Button.name);
		TeamData teamData = TeamData.GetInstance();
		UISprite select = ObjectTools.findChild<UISprite>(_Button, "select", true);
		Util.Card_Utill util = Util.Card_Utill.GetInstance();
		
		if(select.spriteName == "common_card_select_2")
		{
			for(int i = 0; i < util.m_stDonationPlayerData.m_pitcher.Length; i++)
			{
				if(util.m_stDonationPlayerData.m_pitcher[i] != null)
				{
					if(util.m_stDonationPlayerData.m_pitcher[i].serial_idx == teamData.m_HaveList[1][index].serial_idx)
					{
						util.m_stDonationPlayerData.m_pitcher[i] = null;
						util.m_stDonationPlayerData.m_cardCount--;
						select.spriteName = string.Format("common_card_select_1");
						select.alpha = 0.0f;
						Popup_ClubCardDonation.GetInstance().Set_cardCountReflashed();
						break;
					}
				}
			}
		}
		else
		{
			if(util.m_stDonationPlayerData.m_cardCount < util.m_stDonationPlayerData.m_max)
			{
				for(int i = 0; i < util.m_stDonationPlayerData.m_pitcher.Length; i++)
				{
					if(util.m_stDonationPlayerData.m_pitcher[i] == null)
					{
						util.m_stDonationPlayerData.m_pitcher[i] = m_playerData.GetPitcherByIndex(teamData.m_HaveList[1][index].nIndex, teamData.m_HaveList[1][index].pHave);
						util.m_stDonationPlayerData.m_cardCount++;;
						select.spriteName = string.Format("common_card_select_2");
						select.alpha = 1.0f;
						Popup_ClubCardDonation.GetInstance().Set_cardCountReflashed();
						break;
					}
				}
			}
		}
	}
}
