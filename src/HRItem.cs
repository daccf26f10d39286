/*
 * Tracks which homerun-mode items the player owns, shows each item's owned or dimmed icon, and
 * applies the item effects. HRItem_Initialize copies four ownership flags from MenuDirector, hides
 * every effect object and chooses the icon sprites. HRItem_StartItemUse then applies each owned
 * item once to the battle manager's stats, combo counter or hrPiver time, and consumes it through
 * HRItem_useItem. HRItem_useItem replays the item's effect object, dims its icon where that
 * applies and clears its flag. bItemHave and hrranItemKind are the shared state that the query
 * methods read.
 */
using UnityEngine;
using Network;

public class HRItem : MonoBehaviour {

	/// <summary>
	/// Icon sprites indexed by the HR_ITEM value; HRItem_Initialize writes entries 0 to 3, so at
	/// least four are needed.
	/// </summary>
	public UISprite[]	ULgameItemHave;
	
	/// <summary>
	/// Ownership flags indexed by the HR_ITEM value cast to int; entry 4 is always cleared by
	/// HRItem_Initialize.
	/// </summary>
	private bool[] bItemHave = new bool[5];
	/// <summary>
	/// Rolled random item kind, reset to HR_ITEM_RANDOM_RELEASE on initialize; its int value plus
	/// one picks the random icon, e.g. a value of 3 gives homerun_item_ran_04.
	/// </summary>
	private EnumList.HR_ITEM_RANDOM hrranItemKind;

	
	/// <summary>
	/// Effect objects; HRItem_Initialize deactivates entries 0 to 8, so at least nine are needed.
	/// Random kinds use entries 4 to 8 and fixed items use their own HR_ITEM index.
	/// </summary>
	public GameObject[] ULgameOBItemEffect;
	
	public HRItem()
	{
		
	}
	
	/// <summary>
	/// Hides effect objects 0 and 1 only; all other effect objects keep their current state.
	/// </summary>
	public void HRItem_Release()
	{
		ULgameOBItemEffect[0].SetActive(false);
		ULgameOBItemEffect[1].SetActive(false);
	}
	
	public void HRItem_Initialize()
	{
		// Only the first four flags come from MenuDirector.m_nHomerunItem, so that array must hold
		// at least four entries.
		bItemHave[0] = Director.MenuDirector.GetInstance().m_nHomerunItem[0];
		bItemHave[1] = Director.MenuDirector.GetInstance().m_nHomerunItem[1];
		
		bItemHave[2] = Director.MenuDirector.GetInstance().m_nHomerunItem[2];
		bItemHave[3] = Director.MenuDirector.GetInstance().m_nHomerunItem[3];
	
		bItemHave[4] = false;
		
		hrranItemKind = EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_RELEASE;
		
		// Every effect starts hidden, so a later use always switches it on from an off state.
		for (int i=0; i<9; ++i)
			ULgameOBItemEffect[i].SetActive(false);
			
		// Owned items get the plain sprite and missing items the _1 variant; e.g. an index of 2
		// reaching the MISS_DEFENSE/CRITICAL_UP case gives homerun_item_03 or homerun_item_03_1.
		for (int i=0; i<4; ++i)
		{
			switch ((EnumList.HR_ITEM)i)
			{
			case EnumList.HR_ITEM.HR_ITEM_COMBO_PLUS5:
				if (bItemHave[i])
					ULgameItemHave[i].spriteName = "homerun_item_ran_04";
				else
					ULgameItemHave[i].spriteName = "homerun_item_ran_04_1";
				break;
			case EnumList.HR_ITEM.HR_ITEM_POWER_UP:
				if (bItemHave[i])
					ULgameItemHave[i].spriteName = "homerun_item_ran_01";
				else
					ULgameItemHave[i].spriteName = "homerun_item_ran_01_1";
				break;
			case EnumList.HR_ITEM.HR_ITEM_MISS_DEFENSE:
			case EnumList.HR_ITEM.HR_ITEM_CRITICAL_UP: 
			{
				if (bItemHave[i])
					ULgameItemHave[i].spriteName = "homerun_item_0" + (i+1).ToString();	
				else 
					ULgameItemHave[i].spriteName = "homerun_item_0" + (i+1).ToString() + "_1";
				break;
			}
			case EnumList.HR_ITEM.HR_ITEM_RANDOM:
				if (bItemHave[i])
					ULgameItemHave[i].spriteName = "homerun_item_ran_0" + ((int)hrranItemKind+1).ToString();
				else 
				{
					// A missing random item whose kind is still RELEASE shows homerun_item_mulum
					// instead of a dimmed random icon.
					if (hrranItemKind == EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_RELEASE)
						ULgameItemHave[i].spriteName = "homerun_item_mulum";
					else
						ULgameItemHave[i].spriteName = "homerun_item_ran_0" + ((int)hrranItemKind+1).ToString() + "_1";
				}
				break;
			}
			
			if (i != 4)
			{
				ULgameItemHave[i].gameObject.SetActive(true);
				// The sprite names just changed, so MakePixelPerfect resizes each widget to its
				// new image.
				ULgameItemHave[i].MakePixelPerfect();
			}
		}
	}
	
	public bool HRItem_haveItem(EnumList.HR_ITEM _index)
	{
		return bItemHave[(int)_index];
	}
	
	public EnumList.HR_ITEM_RANDOM HRItem_haveRandomItemKind()
	{
		// The rolled kind is reported only while the random item is still owned; otherwise RELEASE
		// is returned.
		if (bItemHave[(int)EnumList.HR_ITEM.HR_ITEM_RANDOM])
			return hrranItemKind;
			
		return EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_RELEASE;
	}
	
	/// <summary>
	/// Called by name through Invoke two seconds after a combo item is used, so renaming it breaks
	/// that call. It feeds five GREAT judgments into the combo counter.
	/// </summary>
	private void HRItem_EffectItem_RANDOM_COMBO_PLUS5()
	{
		for (int i=0; i<5; ++i)
			GameManager.HRBattleManager.GetInstance().hrCombo.ComboPlusCheck(EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT);
				
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_05);
	}
	
	/// <summary>
	/// Adds ten to hrTime's play time and plays the same sound as the combo bonus.
	/// </summary>
	private void HRItem_EffectItem_RANDOM_TIME_UP()
	{
		GameManager.HRBattleManager.GetInstance().hrTime.SetPlayTime(GameManager.HRBattleManager.GetInstance().hrTime.GetPlayTime()+10);	
				
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_05);
	}
	
	/// <summary>
	/// Applies every owned start item in a fixed order and returns true if any was used. Power
	/// items add 5 to player power and contact adds 10, each followed by PlyerInfo_Refash; e.g. a
	/// power of 40 becomes 45.
	/// </summary>
	public bool HRItem_StartItemUse()
	{
		bool bResult = false;
		bool bComboCheck = false;
		
		if (HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_COMBO_PLUS5))
		{
			bResult = true;
			bComboCheck = true;
			
			HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_COMBO_PLUS5);
			// The five-GREAT bonus arrives two seconds later; the single immediate GREAT comes
			// from bComboCheck below.
			Invoke("HRItem_EffectItem_RANDOM_COMBO_PLUS5", 2.0f);
		}
		
		if (HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_POWER_UP))
		{
			bResult = true;
			HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_POWER_UP);
			
			int bat_power = Util.Utility.G_GetInt(GameManager.HRBattleManager.GetInstance().iBalence_PlayerPower);			
			bat_power +=5;
			Util.Utility.G_SetInt(GameManager.HRBattleManager.GetInstance().iBalence_PlayerPower, bat_power);
			
			GameManager.HRBattleManager.GetInstance().PlyerInfo_Refash();
		}
		
		if (HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_CRITICAL_UP))
		{
			bResult = true;
			HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_CRITICAL_UP);
		}
		
		// A MISS_DEFENSE kind has no case here, so it applies nothing, stays owned and leaves
		// bResult unchanged.
		if (HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_RANDOM))
		{
			switch (hrranItemKind)
			{
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_POWER_UP:
				bResult = true;
				
				int bat_power = Util.Utility.G_GetInt(GameManager.HRBattleManager.GetInstance().iBalence_PlayerPower);			
				bat_power +=5;
				Util.Utility.G_SetInt(GameManager.HRBattleManager.GetInstance().iBalence_PlayerPower, bat_power);
			
				GameManager.HRBattleManager.GetInstance().PlyerInfo_Refash();
				
				HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_RANDOM);
				break;
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_CONTACT_UP:
				bResult = true;
				
				int bat_contact = Util.Utility.G_GetInt(GameManager.HRBattleManager.GetInstance().iBalence_PlayerContact);			
				bat_contact +=10;
				Util.Utility.G_SetInt(GameManager.HRBattleManager.GetInstance().iBalence_PlayerContact, bat_contact);
			
				GameManager.HRBattleManager.GetInstance().PlyerInfo_Refash();
				
				HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_RANDOM);
				break;
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_PIVERTIME_UP:
				bResult = true;
				HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_RANDOM);
				GameManager.HRBattleManager.GetInstance().hrPiver.PiverStartTimePlus(2.0f);
				break;	
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_COMBO_PLUS5:
				bResult = true;
				bComboCheck = true;
				HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_RANDOM);
				Invoke("HRItem_EffectItem_RANDOM_COMBO_PLUS5", 2.0f);
				break;
			// SCORE1000 only plays its effect here, and HRItem_useItem leaves it owned, so
			// HRItem_haveItem keeps reporting it.
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_SCORE1000:
				bResult = true;
				HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_RANDOM);
				break;			
			}
		}
		
		// Runs at most once, even when both combo items fired and each scheduled its own delayed
		// bonus.
		if (bComboCheck)
			GameManager.HRBattleManager.GetInstance().hrCombo.ComboPlusCheck(EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT);	
		
		return bResult;
	}
	
	/// <summary>
	/// Consumes an item by switching its effect object off and then on so the animation restarts,
	/// dimming its icon where that applies and clearing its flag.
	/// </summary>
	public void HRItem_useItem(EnumList.HR_ITEM _index)
	{
		if (_index == EnumList.HR_ITEM.HR_ITEM_RANDOM)
		{
			switch(hrranItemKind)
			{
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_POWER_UP:
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_CONTACT_UP:
			{
				this.ULgameOBItemEffect[4].SetActive(false);	// 파워업 초기화
				this.ULgameOBItemEffect[4].SetActive(true);
				break;
			}
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_PIVERTIME_UP:
			{						
				this.ULgameOBItemEffect[8].SetActive(false);
				this.ULgameOBItemEffect[8].SetActive(true);
				
				// The icon in the HR_ITEM_RANDOM slot becomes the dimmed variant, e.g. a kind
				// value of 2 gives homerun_item_ran_03_1.
				this.ULgameItemHave[(int)_index].spriteName = "homerun_item_ran_0" + ((int)hrranItemKind+1).ToString() + "_1";
				break;
			}
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_COMBO_PLUS5:
			{
				this.ULgameOBItemEffect[5].SetActive(false);
				this.ULgameOBItemEffect[5].SetActive(true);
				
				this.ULgameItemHave[(int)_index].spriteName = "homerun_item_ran_04_1";
			}
				break;
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_SCORE1000:
			{						
				this.ULgameOBItemEffect[7].SetActive(false);
				this.ULgameOBItemEffect[7].SetActive(true);
				break;
			}
			case EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_MISS_DEFENSE:
			{						
				this.ULgameOBItemEffect[6].SetActive(false);
				this.ULgameOBItemEffect[6].SetActive(true);
				
				this.ULgameItemHave[(int)_index].spriteName = "homerun_item_ran_0" + ((int)hrranItemKind+1).ToString() + "_1";
				break;
			}
			}
			
			// SCORE1000 keeps the random item owned after use, unlike every other random kind.
			if (hrranItemKind != EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_SCORE1000)
			{
				bItemHave[(int)_index] = false;
			}
		}
		else
		{
			// Power and critical items keep their icon; only the other fixed items switch to a
			// dimmed sprite.
			if (_index == EnumList.HR_ITEM.HR_ITEM_CRITICAL_UP ||
				_index == EnumList.HR_ITEM.HR_ITEM_POWER_UP)
			{
				
			}
			else
			{			
				// Index 0 uses the combo sprite homerun_item_ran_04_1; other indexes build the
				// name from index plus one, e.g. 3 gives homerun_item_04_1.
				if (_index == 0)
					this.ULgameItemHave[(int)_index].spriteName = "homerun_item_ran_04_1";
				else
					this.ULgameItemHave[(int)_index].spriteName = "homerun_item_0" + ((int)_index+1).ToString() + "_1";
				this.ULgameItemHave[(int)_index].MakePixelPerfect();
			}
			this.ULgameOBItemEffect[(int)_index].SetActive(false);
			this.ULgameOBItemEffect[(int)_index].SetActive(true);
			
			bItemHave[(int)_index] = false;
		}
	}
}
