using UnityEngine;
using Data_Base;

/// <summary>
/// One row of the mix formula list (ScoutMixEffect's reuse grid): the result cards of up to three
/// formulas (FomulaCardElement), each in its slot m_Slot[i] with the mark of a bought formula
/// (m_HaveMark) and of the formula chosen now (m_SelectMark). A tap on a slot (its
/// UIButtonMessage calls CallbackClickCard with the slot, named by its number) shows that formula.
/// </summary>
public class FomulaCardItem : NGUIUsage.UIReuseScrollViewItem
{
	public GameObject[] m_Slot;
	public GameObject[] m_HaveMark;
	public GameObject[] m_SelectMark;

	private GameObject[] m_BatterCard = new GameObject[FomulaCardElement.SLOT_MAX];
	private GameObject[] m_PitcherCard = new GameObject[FomulaCardElement.SLOT_MAX];

	public override void UpdateData(NGUIUsage.IReuseItemData itemData)
	{
		FomulaCardElement element = itemData as FomulaCardElement;
		int nSelect = ScoutMixEffect.GetInstance().getSelectedFormulaIndex();

		for (int i = 0; i < FomulaCardElement.SLOT_MAX; i++)
		{
			// A slot of -1 is the unused end of the last row.
			bool bUsed = element.playerIndex[i] >= 0;
			m_Slot[i].SetActive(bUsed);
			if (!bUsed)
			{
				continue;
			}

			bool bBatter = element.playerType[i] == (int)CARD_TYPE.BATTER;
			if (bBatter)
			{
				m_BatterCard[i] = DrawPlayerCard.GetInstance().DrawBatterCard(PlayerData.GetInstance().GetBatterByIndex(element.playerIndex[i]), m_Slot[i].transform, m_BatterCard[i], 0, true);
			}
			else
			{
				m_PitcherCard[i] = DrawPlayerCard.GetInstance().DrawPitcherCard(PlayerData.GetInstance().GetPitcherByIndex(element.playerIndex[i]), m_Slot[i].transform, m_PitcherCard[i], 0, true);
			}
			if (m_BatterCard[i] != null)
			{
				m_BatterCard[i].SetActive(bBatter);
			}
			if (m_PitcherCard[i] != null)
			{
				m_PitcherCard[i].SetActive(!bBatter);
			}

			m_HaveMark[i].SetActive(element.haveCount[i]);
			m_SelectMark[i].SetActive(element.formulaIndex[i] == nSelect);
		}
	}

	public void CallbackClickCard(GameObject slot)
	{
		FomulaCardElement element = ItemData as FomulaCardElement;
		int i = int.Parse(slot.name);
		if (element == null || element.playerIndex[i] < 0)
		{
			return;
		}
		ScoutMixEffect.GetInstance().DrawDestinationCard(element.playerType[i], element.playerIndex[i], element.formulaIndex[i], element.haveCount[i]);
	}
}
