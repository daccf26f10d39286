/*
 * Shows one mix-recipe row: its name, how many of its required cards the player owns, the stored
 * count for this recipe, and the batter or pitcher card it produces. UpdateList fills the row and
 * keeps its index. MixWearBtn later passes that index to the mix-item popup, so UpdateList must
 * run before the button is used.
 */
using UnityEngine;

public class ScoutMixList : MonoBehaviour
{
	GameObject m_Card;
	public GameObject m_Card_BG;
	public UILabel m_Count;
	public UILabel m_ItemName;
	public UILabel m_HaveCount;

	int idx;
	public GameObject[] m_PlayerTypeSlot;

	Data_Base.BatterInfo bat;
	Data_Base.PitcherInfo pit;

	public void UpdateList(Data_Base.Database.ST_MIXITEM_INFO _struct, int _index)
	{
		idx = _index;

		m_ItemName.text = string.Format("{0}", _struct.strName);
		// The first number comes from GetMixItemCheckPlayer and the second from nNumber. For
		// example, owning three of the listed cards with nNumber 5 reads "(3/5)".
		m_Count.text = 	string.Format("({0}/{1})",	GetMixItemCheckPlayer(_struct), _struct.nNumber);		

		// Result types other than 0 (batter) and 1 (pitcher) leave the slots and the have-count
		// label as they were.
		if(_struct.nResultType == 0)
		{
			m_PlayerTypeSlot[0].SetActive(true);
			m_PlayerTypeSlot[1].SetActive(false);
			m_PlayerTypeSlot[2].SetActive(false);
			m_PlayerTypeSlot[3].SetActive(false);
			
			bat = Data_Base.PlayerData.GetInstance().GetBatterByIndex(_struct.nResultCardIndex);
			m_HaveCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoutMixList_text0",Data_Base.UserInfo.GetInstance().m_stUserInfo.stMixItem[_index].nCount);
			// The returned card object replaces slot 0, so the next UpdateList hands the draw
			// routine that object as the slot.
			m_PlayerTypeSlot[0] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard( bat, m_Card_BG.transform, m_PlayerTypeSlot[0], 0, true , false, -1, false, true);
		}else if(_struct.nResultType == 1)
		{
			m_PlayerTypeSlot[0].SetActive(false);
			m_PlayerTypeSlot[1].SetActive(true);
			m_PlayerTypeSlot[2].SetActive(false);
			m_PlayerTypeSlot[3].SetActive(false);	

			pit = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(_struct.nResultCardIndex);
			m_HaveCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoutMixList_text0", Data_Base.UserInfo.GetInstance().m_stUserInfo.stMixItem[_index].nCount);
			m_PlayerTypeSlot[1] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard( pit, m_Card_BG.transform, m_PlayerTypeSlot[1], 0, true , false, -1, false, true);
		}
	}


	/// <summary>
	/// Checks exactly five entries of nCardIndex against the owned-player list and adds one for
	/// each entry that is found. The break stops one entry from counting twice, but an index listed
	/// twice in nCardIndex counts twice.
	/// </summary>
	int GetMixItemCheckPlayer(Data_Base.Database.ST_MIXITEM_INFO stData)
	{
		int nCount = 0;
		int nLenI = 0;
		int nLenJ = 0;


		for(nLenI = 0 ; nLenI < 5; ++nLenI)
		{
			for(nLenJ = 0; nLenJ < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; ++nLenJ)
			{
				if(Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nLenJ].idx == stData.nCardIndex[nLenI])
				{
					++nCount;
					break;
				}
			}
			
		}
		return nCount;
	}


	public void MixWearBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

		// Uses the index stored by the last UpdateList call.
		Util.PopupBox.GetInstance().SetMixItemPopup(idx);
	}	

}
