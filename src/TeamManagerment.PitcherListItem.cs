/*
 * Fills one pooled row of the owned-pitcher scroll list. Rows below PitSlot get the owned pitcher
 * at that index drawn as a card, and rows past it lose their click target. Each call writes the
 * pitcher, the card and the row's "select" sprite into the page's scroll data at pooled slot
 * nIndex, then advances nIndex. The slot therefore depends on how many calls came before, not on
 * the row index.
 */
using UnityEngine;
using Network_Web;
using Util;

using Director;
using UIManager;
using EnumList;
using Data_Base;

public partial class TeamManagerment : MonoBehaviour
{
	private sealed partial class HavePitcherFiller
	{
		internal TeamManagerment page;	// the page the list belongs to
		internal int PitSlot;			// owned pitchers; items past it are empty
		/// <summary>
		/// Wraps from 7 back to 0, so the ninth call reuses slot 0, and the page's pooled arrays
		/// need at least eight entries.
		/// </summary>
		internal int nIndex;			// pooled item slot, 0..7
		internal GameObject scr;		// item being filled
		internal bool bFeel;			// highlight of the item being filled

		internal void FillItem(UIListItem item, int index)
		{
			// Rows at or past PitSlot leave pPitList[nIndex] holding whatever an earlier call
			// stored there, and they never set bFeel.
			if (this.PitSlot > index)
			{
				this.page.m_HaveScrollData[1].pPitList[this.nIndex] = PlayerData.GetInstance().GetPitcherByIndex(TeamData.GetInstance().m_HaveList[1][index].nIndex, TeamData.GetInstance().m_HaveList[1][index].pHave);
				this.page.m_HaveScrollData[1].pPitList[this.nIndex].setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
				if (this.page.m_HaveScrollData[1].pPitList[this.nIndex].position1 == this.page.select_Pos && this.page.select_grade < this.page.m_HaveScrollData[1].pPitList[this.nIndex].grade)
				{
					this.bFeel = true;
				}
			}
			this.scr = item.Target;
			// The name is the slot plus 100, so slot 3 becomes "103".
			this.scr.transform.name = (this.nIndex + 100).ToString();
			// With m_bStart set, the row object itself is passed to DrawPitcherCard and scr
			// becomes the returned object. Otherwise the card is drawn under scr with null and the
			// button is pointed at the page.
			if (this.page.m_bStart)
			{
				if (this.PitSlot > index)
				{
					// Gives 2 for a matching selection marked bDouble, 1 for a matching one with a
					// slot, and 0 when nothing matches or that selection's nSlot is -1. Selection
					// 1 is checked only when selection 0 doesn't match.
					int nSelectType = 0;
					if (this.page.m_SelectData[0].nType != -1 && this.page.m_SelectData[0].pPit.serial_idx == this.page.m_HaveScrollData[1].pPitList[this.nIndex].serial_idx)
					{
						if (this.page.m_SelectData[0].bDouble)
						{
							nSelectType = 2;
						}
						else
						{
							nSelectType = 1;
							if (this.page.m_SelectData[0].nSlot == -1)
							{
								nSelectType = 0;
							}
						}
					}
					else
					{
						if (this.page.m_SelectData[1].nType != -1 && this.page.m_SelectData[1].pPit.serial_idx == this.page.m_HaveScrollData[1].pPitList[this.nIndex].serial_idx)
						{
							if (this.page.m_SelectData[1].bDouble)
							{
								nSelectType = 2;
							}
							else
							{
								nSelectType = 1;
								if (this.page.m_SelectData[1].nSlot == -1)
								{
									nSelectType = 0;
								}
							}
						}
					}
					this.page.m_HaveScrollData[1].pCardList[this.nIndex] = this.scr = DrawPlayerCard.GetInstance().DrawPitcherCard(this.page.m_HaveScrollData[1].pPitList[this.nIndex], this.scr.transform, this.scr, nSelectType, true, this.bFeel, -1, false, true);
				}
				else
				{
					this.scr.GetComponent<UIButtonMessage>().target = null;
				}
			}
			else
			{
				if (this.PitSlot > index)
				{
					int nSelectType = 0;
					if (this.page.m_SelectData[0].nType != -1 && this.page.m_SelectData[0].pPit.serial_idx == this.page.m_HaveScrollData[1].pPitList[this.nIndex].serial_idx)
					{
						if (this.page.m_SelectData[0].bDouble)
						{
							nSelectType = 2;
						}
						else
						{
							nSelectType = 1;
							if (this.page.m_SelectData[0].nSlot == -1)
							{
								nSelectType = 0;
							}
						}
					}
					else
					{
						if (this.page.m_SelectData[1].nType != -1 && this.page.m_SelectData[1].pPit.serial_idx == this.page.m_HaveScrollData[1].pPitList[this.nIndex].serial_idx)
						{
							if (this.page.m_SelectData[1].bDouble)
							{
								nSelectType = 2;
							}
							else
							{
								nSelectType = 1;
								if (this.page.m_SelectData[1].nSlot == -1)
								{
									nSelectType = 0;
								}
							}
						}
					}
					this.scr.GetComponent<UIButtonMessage>().target = this.page.gameObject;
					this.page.m_HaveScrollData[1].pCardList[this.nIndex] = DrawPlayerCard.GetInstance().DrawPitcherCard(this.page.m_HaveScrollData[1].pPitList[this.nIndex], this.scr.transform, null, nSelectType, true, this.bFeel, -1, false, true);
				}
				else
				{
					this.scr.GetComponent<UIButtonMessage>().target = null;
				}
			}
			// Looked up after drawing because, in the m_bStart path, scr may now be the returned
			// card object.
			this.page.m_HaveScrollData[1].pSelectList[this.nIndex] = ObjectTools.findChild<UISprite>(this.scr, "select", true);
			this.scr.transform.localScale = this.page.BASE_SCALE_HAVE;
			this.nIndex++;
			if (this.nIndex > 7)
			{
				this.nIndex = 0;
			}
			this.bFeel = false;
		}
	}
}
