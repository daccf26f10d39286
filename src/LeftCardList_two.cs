/*
 * Draws a top and a bottom card slot, each with four background objects indexed batter, pitcher,
 * coach, cheer. Drawing a card hides that slot's backgrounds, shows the one for the type, fetches
 * the card info from the player data singleton and hands it to the card drawer, keeping the
 * returned object in m_card. The empty-card methods hide a slot's backgrounds and show that slot's
 * entry in m_cardBG_02 instead.
 */
using UnityEngine;

public class LeftCardList_two : MonoBehaviour {
	
	public GameObject[] m_cardBG_00;
	public GameObject[] m_cardBG_01;
	public GameObject[] m_cardBG_02;

	/// <summary>
	/// Row 0 is the top slot and row 1 the bottom; columns follow the background indexes 0 to 3.
	/// </summary>
	GameObject[,] m_card = new GameObject[2, 4];

	Data_Base.BatterInfo[] m_batterCard = new Data_Base.BatterInfo[2];
	Data_Base.PitcherInfo[] m_pitcherCard = new Data_Base.PitcherInfo[2];
	Data_Base.StaffInfo[] m_staffCard = new Data_Base.StaffInfo[2];
	Data_Base.CheerInfo[] m_cheerCard = new Data_Base.CheerInfo[2];

	Data_Base.PlayerData m_playerData = Data_Base.PlayerData.GetInstance();
	Data_Base.DrawPlayerCard m_drawPlayerCard = Data_Base.DrawPlayerCard.GetInstance();

	/// <summary>
	/// Needs m_cardBG_00 to hold at least four entries; a type outside the three cases leaves every
	/// top background hidden and draws nothing.
	/// </summary>
	public void Draw_TopCard(int type, int index, int select, Data_Base.HavePlayerInfo have)
	{
		for (int n = 0; n < m_cardBG_00.Length; n++ )
		{
			m_cardBG_00[n].SetActive(false);
		}

		switch ((EnumList.PLAYER_TYPE)type)
		{
			case EnumList.PLAYER_TYPE.BATTER:
				m_cardBG_00[0].SetActive(true);
				m_batterCard[0] = m_playerData.GetBatterByIndex(index, have);
				// Passes the object drawn last time in this cell to the drawer and stores whatever
				// it returns back in the cell.
				m_card[0, 0] = m_drawPlayerCard.DrawBatterCard(m_batterCard[0], m_cardBG_00[0].transform, m_card[0,0] , select, true, false, -1, false, true);
				break;
			case EnumList.PLAYER_TYPE.PITCHER:
				m_cardBG_00[1].SetActive(true);
				m_pitcherCard[0] = m_playerData.GetPitcherByIndex(index, have);
				m_card[0, 1] = m_drawPlayerCard.DrawPitcherCard(m_pitcherCard[0], m_cardBG_00[1].transform, m_card[0, 1], select, true, false, -1, false, true);
				break;
			case EnumList.PLAYER_TYPE.COACH:
				// Coach-type indexes below 800000 are staff cards; 800000 and above, such as
				// 800123, are drawn as cheer cards on background 3.
				if( index < 800000 )
				{
					m_cardBG_00[2].SetActive(true);
					m_staffCard[0] = m_playerData.GetStaffByIndex(index, have);
					m_card[0, 2] = m_drawPlayerCard.DrawCoachCard(m_staffCard[0], m_cardBG_00[2].transform, m_card[0, 2], select, true, false);
				}
				else
				{
					m_cardBG_00[3].SetActive(true);
					m_cheerCard[0] = m_playerData.GetCheerByIndex(index, have);
					m_card[0, 3] = m_drawPlayerCard.DrawCheerCard(m_cheerCard[0], m_cardBG_00[3].transform, m_card[0, 3], select, true, false);
				}
				break;
		}
	}

	/// <summary>
	/// Same steps as Draw_TopCard, on m_cardBG_01 and row 1 of the card arrays.
	/// </summary>
	public void Draw_BottomCard(int type, int index, int select, Data_Base.HavePlayerInfo have)
	{
		for (int n = 0; n < m_cardBG_01.Length; n++)
		{
			m_cardBG_01[n].SetActive(false);
		}

		switch ((EnumList.PLAYER_TYPE)type)
		{
			case EnumList.PLAYER_TYPE.BATTER:
				m_cardBG_01[0].SetActive(true);
				m_batterCard[1] = m_playerData.GetBatterByIndex(index, have);
				m_card[1, 0] = m_drawPlayerCard.DrawBatterCard(m_batterCard[1], m_cardBG_01[0].transform, m_card[1, 0], select, true, false, -1, false, true);
				break;
			case EnumList.PLAYER_TYPE.PITCHER:
				m_cardBG_01[1].SetActive(true);
				m_pitcherCard[1] = m_playerData.GetPitcherByIndex(index, have);
				m_card[1, 1] = m_drawPlayerCard.DrawPitcherCard(m_pitcherCard[1], m_cardBG_01[1].transform, m_card[1, 1], select, true, false, -1, false, true);
				break;
			case EnumList.PLAYER_TYPE.COACH:
				if (index < 800000)
				{
					m_cardBG_01[2].SetActive(true);
					m_staffCard[1] = m_playerData.GetStaffByIndex(index, have);
					m_card[1, 2] = m_drawPlayerCard.DrawCoachCard(m_staffCard[1], m_cardBG_01[2].transform, m_card[1, 2], select, true, false);
				}
				else
				{
					m_cardBG_01[3].SetActive(true);
					m_cheerCard[1] = m_playerData.GetCheerByIndex(index, have);
					m_card[1, 3] = m_drawPlayerCard.DrawCheerCard(m_cheerCard[1], m_cardBG_01[3].transform, m_card[1, 3], select, true, false);
				}
				break;
		}
	}

	public void Draw_TopEmptyCard()
	{
		for (int n = 0; n < m_cardBG_00.Length; n++)
		{
			m_cardBG_00[n].SetActive(false);
		}

		m_cardBG_02[0].SetActive(true);
	}

	/// <summary>
	/// Uses m_cardBG_02[1] for the bottom slot, while Draw_TopEmptyCard uses index 0.
	/// </summary>
	public void Draw_BottomEmptyCard()
	{
		for (int n = 0; n < m_cardBG_01.Length; n++)
		{
			m_cardBG_01[n].SetActive(false);
		}

		m_cardBG_02[1].SetActive(true);
	}
}
