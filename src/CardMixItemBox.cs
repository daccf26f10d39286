/*
 * Builds the card-mix panel's two item pickers from the user's usable items. The first list takes
 * item ids 9, 28, 29 and 30, and the second takes ids 10 and 41. Each list has slot 0 as a preview
 * plus item slots from 1 up. SetItemList fills the slots, records in m_nIndex1 and m_nIndex2 which
 * user item entry each slot shows, and restores a choice whose serial matches the one stored in
 * Net_Data. The button callbacks move the cover and copy the chosen slot into the preview, and the
 * getters read the chosen entry back through those index arrays. CallBackSelectCencel hides the
 * box and puts back the choices that were saved at open.
 */
using System.Xml.XPath;
using LitJson;
using UnityEngine;

public class CardMixItemBox : MonoBehaviour
{
	/// <summary>
	/// Slot roots for the first list: index 0 is the preview and indexes 1 to 3 hold items, so the
	/// array needs at least four elements.
	/// </summary>
	public GameObject[] m_List1;

	public UILabel[] m_ListName1;

	public UILabel[] m_ListCount1;

	public UISprite[] m_ListBackGournd1;

	public UISprite[] m_ListCover1;

	/// <summary>
	/// Choice as it stood when SetItemList ran, which CallBackSelectCencel writes back.
	/// </summary>
	public int m_TempIndex1;

	/// <summary>
	/// Maps item slot s to the user item entry at position s-1. Positions past this open's fill
	/// count keep values from an earlier open.
	/// </summary>
	private int[] m_nIndex1;

	/// <summary>
	/// Chosen item slot of the first list, or -1 for none; never 0, as slot 0 is the preview.
	/// </summary>
	private int m_nSelect1;

	/// <summary>
	/// Second list, laid out the same way as the first.
	/// </summary>
	public GameObject[] m_List2;

	public UILabel[] m_ListName2;

	public UILabel[] m_ListCount2;

	public UISprite[] m_ListBackGournd2;

	public UISprite[] m_ListCover2;

	public int m_TempIndex2;

	private int[] m_nIndex2;

	private int m_nSelect2;

	/// <summary>
	/// Set after the first SetItemList so that the arrays are created once.
	/// </summary>
	private bool m_bStart;

	public void SetItemList()
	{
		// The arrays are created and the choices cleared only on the first call. Later opens take
		// the choice from the stored serial, as the slots may have moved.
		if (!this.m_bStart)
		{
			this.m_nIndex1 = new int[4];
			this.m_nIndex2 = new int[4];
			this.m_nSelect1 = (this.m_TempIndex1 = -1);
			this.m_nSelect2 = (this.m_TempIndex2 = -1);
			this.m_bStart = true;
		}
		// Saves the current choice before the serial check below recomputes it. For example, if
		// slot 2 was chosen, m_TempIndex1 becomes 2.
		this.m_TempIndex1 = this.m_nSelect1;
		this.m_TempIndex2 = this.m_nSelect2;
		// Fill counters start at 1 because slot 0 is the preview. Only three items per list fit; a
		// fourth protection item with a count is left out.
		int nSaveSlot = 1;
		int nLuckySlot = 1;
		string text = string.Empty;
		// Walks every used item slot of the user and sorts each entry into a list by its item id;
		// ids not in either case are ignored.
		for (int i = 0; i < Data_Base.UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot; i++)
		{
			int nIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
			switch (nIdx)
			{
			case 9:
			case 28:
			case 29:
			case 30:
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0 && nSaveSlot < 4)
				{
					this.m_List1[nSaveSlot].SetActive(true);
					// D2 pads the icon number to two digits, so icon 7 gives "card_icon_07", while
					// 123 stays "card_icon_123".
					text = string.Format("card_icon_{0:D2}", Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx].nIcon);
					this.m_ListBackGournd1[nSaveSlot].spriteName = text;
					text = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx].strName;
					this.m_ListName1[nSaveSlot].text = text;
					text = string.Format("{0}", Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount);
					this.m_ListCount1[nSaveSlot].text = text;
					this.m_ListCount1[nSaveSlot].gameObject.SetActive(true);
					this.m_ListCover1[nSaveSlot].gameObject.SetActive(false);
					// Slot nSaveSlot shows user entry i, and the getters later read it back
					// through this array.
					this.m_nIndex1[nSaveSlot - 1] = i;
					nSaveSlot++;
				}
				break;
			case 10:
			case 41:
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount > 0)
				{
					// Fills the second list the same way for ids 10 and 41.
					this.m_List2[nLuckySlot].SetActive(true);
					text = string.Format("card_icon_{0:D2}", Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx].nIcon);
					this.m_ListBackGournd2[nLuckySlot].spriteName = text;
					text = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx].strName;
					this.m_ListName2[nLuckySlot].text = text;
					text = string.Format("{0}", Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount);
					this.m_ListCount2[nLuckySlot].text = text;
					this.m_ListCount2[nLuckySlot].gameObject.SetActive(true);
					this.m_ListCover2[nLuckySlot].gameObject.SetActive(false);
					this.m_nIndex2[nLuckySlot - 1] = i;
					nLuckySlot++;
				}
				break;
			}
		}
		// Hides the slots left empty. With two items filled, nSaveSlot ends at 3, so only slot 3
		// is hidden.
		for (int j = nSaveSlot; j < 4; j++)
		{
			this.m_List1[j].SetActive(false);
		}
		for (int k = nLuckySlot; k < 4; k++)
		{
			this.m_List2[k].SetActive(false);
		}
		// The preview starts hidden with no choice and is shown again only if the stored serial
		// matches a filled entry.
		this.m_List1[0].SetActive(false);
		this.m_nSelect1 = -1;
		if (Network_Web.Net_Data.GetInstance().m_MixItemSerial1 != -1L)
		{
			// Scans only the entries filled this time.
			for (int l = 0; l < nSaveSlot - 1; l++)
			{
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex1[l]].nSerialIdx == Network_Web.Net_Data.GetInstance().m_MixItemSerial1)
				{
					this.m_List1[0].SetActive(true);
					text = string.Format("card_icon_{0:D2}", Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex1[l]].nIdx].nIcon);
					this.m_ListBackGournd1[0].spriteName = text;
					text = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex1[l]].nIdx].strName;
					this.m_ListName1[0].text = text;
					text = string.Format("{0}", Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex1[l]].nCount);
					this.m_ListCount1[0].text = text;
					// Entry l sits in slot l+1, so that slot gets the cover and becomes the
					// choice.
					this.m_ListCover1[l + 1].gameObject.SetActive(true);
					this.m_nSelect1 = l + 1;
					break;
				}
			}
		}
		// Repeats the same serial restore for the second list against m_MixItemSerial2.
		this.m_List2[0].SetActive(false);
		this.m_nSelect2 = -1;
		if (Network_Web.Net_Data.GetInstance().m_MixItemSerial2 != -1L)
		{
			for (int m = 0; m < nLuckySlot - 1; m++)
			{
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex2[m]].nSerialIdx == Network_Web.Net_Data.GetInstance().m_MixItemSerial2)
				{
					this.m_List2[0].SetActive(true);
					text = string.Format("card_icon_{0:D2}", Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex2[m]].nIdx].nIcon);
					this.m_ListBackGournd2[0].spriteName = text;
					text = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex2[m]].nIdx].strName;
					this.m_ListName2[0].text = text;
					text = string.Format("{0}", Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex2[m]].nCount);
					this.m_ListCount2[0].text = text;
					this.m_ListCover2[m + 1].gameObject.SetActive(true);
					this.m_nSelect2 = m + 1;
					break;
				}
			}
		}
		// Runs after the serial check, which set the choice to the stored serial's slot. If there is
		// no choice, these calls return without change.
		this.DrawSaveCard();
		this.DrawLuckyCard();
	}

	/// <summary>
	/// The button's name is parsed as its slot number. Tapping 0, the preview, clears the choice;
	/// tapping the chosen slot again deselects it; any other slot moves the cover. For example,
	/// with slot 2 chosen, tapping 3 removes the cover from 2, puts it on 3 and copies slot 3 into
	/// the preview.
	/// </summary>
	public void CalLBackSelectSave(GameObject _Button)
	{
		int nSlot = int.Parse(_Button.name);
		if (nSlot == 0)
		{
			this.m_List1[0].SetActive(false);
			if (this.m_nSelect1 != -1)
			{
				this.m_ListCover1[this.m_nSelect1].gameObject.SetActive(false);
				this.m_nSelect1 = -1;
			}
		}
		else
		{
			if (this.m_nSelect1 != -1)
			{
				this.m_ListCover1[this.m_nSelect1].gameObject.SetActive(false);
			}
			// The old cover is already off at this point, so a repeat tap ends with nothing
			// chosen.
			if (this.m_nSelect1 == nSlot)
			{
				this.m_List1[0].SetActive(false);
				this.m_nSelect1 = -1;
				return;
			}
			this.m_nSelect1 = nSlot;
			this.m_ListCover1[this.m_nSelect1].gameObject.SetActive(true);
			this.DrawSaveCard();
		}
	}

	/// <summary>
	/// Copies the sprite, name and count from the chosen slot's widgets rather than from the item
	/// data, so that slot must already be filled.
	/// </summary>
	public void DrawSaveCard()
	{
		if (this.m_nSelect1 == -1)
		{
			return;
		}
		this.m_List1[0].SetActive(true);
		this.m_ListBackGournd1[0].spriteName = this.m_ListBackGournd1[this.m_nSelect1].spriteName;
		this.m_ListName1[0].text = this.m_ListName1[this.m_nSelect1].text;
		this.m_ListCount1[0].text = this.m_ListCount1[this.m_nSelect1].text;
	}

	/// <summary>
	/// Returns the chosen entry's serial or -1 for none. For example, slot 1 reads m_nIndex1[0].
	/// </summary>
	public long GetSelectSave()
	{
		if (this.m_nSelect1 == -1)
		{
			return -1L;
		}
		return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex1[this.m_nSelect1 - 1]].nSerialIdx;
	}

	/// <summary>
	/// This getter and the two below do not check for -1, so call them only when GetSelectSave is
	/// not -1.
	/// </summary>
	public string GetSaveStrBG()
	{
		return string.Format("card_icon_{0:D2}", Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex1[this.m_nSelect1 - 1]].nIdx].nIcon);
	}

	public string GetSaveStrName()
	{
		return Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex1[this.m_nSelect1 - 1]].nIdx].strName;
	}

	public int GetSaveCount()
	{
		return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex1[this.m_nSelect1 - 1]].nCount;
	}

	/// <summary>
	/// Same toggle rules as CalLBackSelectSave, applied to the second list.
	/// </summary>
	public void CallBackSelectLucky(GameObject _Button)
	{
		int nSlot = int.Parse(_Button.name);
		if (nSlot == 0)
		{
			this.m_List2[0].SetActive(false);
			if (this.m_nSelect2 != -1)
			{
				this.m_ListCover2[this.m_nSelect2].gameObject.SetActive(false);
				this.m_nSelect2 = -1;
			}
		}
		else
		{
			if (this.m_nSelect2 != -1)
			{
				this.m_ListCover2[this.m_nSelect2].gameObject.SetActive(false);
			}
			if (this.m_nSelect2 == nSlot)
			{
				this.m_List2[0].SetActive(false);
				this.m_nSelect2 = -1;
				return;
			}
			this.m_nSelect2 = nSlot;
			this.m_ListCover2[this.m_nSelect2].gameObject.SetActive(true);
			this.DrawLuckyCard();
		}
	}

	/// <summary>
	/// Same copy into preview slot 0 as DrawSaveCard, for the second list.
	/// </summary>
	public void DrawLuckyCard()
	{
		if (this.m_nSelect2 == -1)
		{
			return;
		}
		this.m_List2[0].SetActive(true);
		this.m_ListBackGournd2[0].spriteName = this.m_ListBackGournd2[this.m_nSelect2].spriteName;
		this.m_ListName2[0].text = this.m_ListName2[this.m_nSelect2].text;
		this.m_ListCount2[0].text = this.m_ListCount2[this.m_nSelect2].text;
	}

	/// <summary>
	/// Returns the serial of the second list's chosen entry or -1; the three getters below also
	/// need a choice made.
	/// </summary>
	public long GetSelectLucky()
	{
		if (this.m_nSelect2 == -1)
		{
			return -1L;
		}
		return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex2[this.m_nSelect2 - 1]].nSerialIdx;
	}

	public string GetLuckyStrBG()
	{
		return string.Format("card_icon_{0:D2}", Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex2[this.m_nSelect2 - 1]].nIdx].nIcon);
	}

	public string GetLuckyStrName()
	{
		return Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex2[this.m_nSelect2 - 1]].nIdx].strName;
	}

	public int GetLuckyCount()
	{
		return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[this.m_nIndex2[this.m_nSelect2 - 1]].nCount;
	}

	public void InitValue()
	{
	}

	/// <summary>
	/// Plays a sound, hides the box and restores the choice indexes saved at open. Covers and
	/// previews are not redrawn here, and the next SetItemList recomputes the choice from the
	/// stored serials.
	/// </summary>
	public void CallBackSelectCencel()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		base.gameObject.SetActive(false);
		this.m_nSelect1 = this.m_TempIndex1;
		this.m_nSelect2 = this.m_TempIndex2;
	}
}
