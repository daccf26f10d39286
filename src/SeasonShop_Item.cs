/*
 * Runs the item slots of a season battle shop panel. A slot click goes to
 * SendNetWorkItemPacketCheck, which either relays the proposed selection to the match after a
 * price check or toggles the slot locally through ItemBtnSprite. Selection state lives in two
 * MenuDirector flags. Set_ItemCheck writes them, and Get_UseItemCheck and Get_UseItemCheckInt read
 * them back, so m_bItem and the saved prefs both come from those flags. Turning a slot on or off
 * charges or refunds its price in the user's virtual spend and then refreshes the top frame
 * currency displays.
 */
using System;
using Director;
using UnityEngine;
using Util;

public class SeasonShop_Item : MonoBehaviour
{
	/// <summary>
	/// Signature of the callback that ItemBtnSprite calls last, with the slot index, the slot's new
	/// state and SB_MODE_PLAYER_.ME.
	/// </summary>
	public delegate void SetItemBoolen(int nIndex, bool bBool, SB_MODE_PLAYER_ ePlayer);

	public GameObject[] m_ItemObj;

	public GameObject[] m_ItemCheck;

	public Transform m_ItemCover;

	public UILabel[] m_ItemName;

	public UILabel[] m_ItemPrice;

	public UILabel[] m_ItemExplain;

	public GameObject m_LockCover;

	/// <summary>
	/// Assigned through SetItemBoolen_Delegate and called with no null check, so it must be set
	/// before any slot is toggled.
	/// </summary>
	private SetItemBoolen m_ItemBoolen;

	/// <summary>
	/// Filled lazily in InitItem_Reflash by looking up each slot's gold_mark child.
	/// </summary>
	private UISprite[] m_ItemPriceType = new UISprite[4];

	/// <summary>
	/// Local copy of the selection, overwritten from the MenuDirector flags whenever ItemBtnSprite
	/// runs.
	/// </summary>
	private bool[] m_bItem = new bool[4];

	public void SetItemBoolen_Delegate(SetItemBoolen _delegate)
	{
		m_ItemBoolen = _delegate;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Init_Reflash()
	{
		InitItem_Reflash();
	}

	public void ResetSaveAndInit()
	{
		// Saves the current flags before InitItem clears them, so the stored selection survives
		// the refund.
		PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.SINGLEBATTLE, Get_UseItemCheckInt());
		InitItem();
	}

	public void ItemSave()
	{
		PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.SINGLEBATTLE, Get_UseItemCheckInt());
	}

	private void InitItem_Reflash()
	{
		for (int i = 0; i < m_ItemCheck.Length; i++)
		{
			int nTableIndex = i;
			if (i == 0)
			{
				// Slot 0 reads item table entry 6 and every other slot reads its own index, so
				// slot 2 uses entry 2. The same mapping repeats in every method.
				nTableIndex = 6;
			}
			int nPrice = VipMgr.GetInstance().DB_VIP_Sale(Network_Web.Net_Data.GetInstance().m_staSingleItemPrice[nTableIndex]);
			m_ItemCheck[i].SetActive(false);
			m_ItemObj[i].GetComponent<UISprite>().spriteName = $"common2_item_box";
			if (m_ItemPriceType[i] == null)
			{
				m_ItemPriceType[i] = ObjectTools.findChild<UISprite>(m_ItemObj[i], $"gold_mark");
			}
			if ((bool)m_ItemPriceType[i])
			{
				m_ItemPriceType[i].spriteName = CB_Util.GetInstance().Get_PriceType(Network_Web.Net_Data.GetInstance().m_staSingleItemPriceType[nTableIndex]);
			}
			m_ItemName[i].text = Network_Web.Net_Data.GetInstance().m_staSingleItemName[nTableIndex];
			m_ItemPrice[i].text = nPrice.ToString();
		}
		m_ItemCover.gameObject.SetActive(false);
		MenuDirector.GetInstance().m_bRndBtn = false;
		// Sets the virtual spend back to zero before the saved items are charged again below.
		Data_Base.UserInfo.GetInstance().DB_Set_UserInfo_VirtualUseGuny(0);
		Frame_Top.GetInstance().CallBackGunyReflash(false);
		Frame_Top.GetInstance().CallBackCashReflash(false);
		m_ItemExplain[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text2");
		m_ItemExplain[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text3");
		// Stops one short of the end, so the last entry of m_nSingleItem keeps its value.
		for (int j = 0; j < MenuDirector.GetInstance().m_nSingleItem.Length - 1; j++)
		{
			MenuDirector.GetInstance().m_nSingleItem[j] = -1;
		}
		int[] nSavedItems = PlayerPrefabsDada.GetInstance().Get_GameItem(EnumList.GAMEMODE.SINGLEBATTLE);
		for (int k = 0; k < nSavedItems.Length; k++)
		{
			// Slot 1 is skipped. Each other slot first has its flag cleared, and a saved value
			// above 0 is charged again through ItemBtnSprite in init mode, which neither moves the
			// cover nor shows a shortage prompt.
			if (k != 1)
			{
				Set_ItemCheck(k, false);
				if (nSavedItems[k] > 0)
				{
					ItemBtnSprite(k, true);
					m_bItem[k] = true;
				}
			}
		}
	}

	private void InitItem()
	{
		// Only slots 0 and 2 are reset. Each slot whose checkmark is showing gets its price
		// refunded and its flag cleared.
		for (int i = 0; i < 3; i++)
		{
			if (i != 1)
			{
				int nTableIndex = i;
				if (i == 0)
				{
					nTableIndex = 6;
				}
				int nPrice = VipMgr.GetInstance().DB_VIP_Sale(Network_Web.Net_Data.GetInstance().m_staSingleItemPrice[nTableIndex]);
				if (m_ItemCheck[i].activeSelf)
				{
					m_ItemCheck[i].SetActive(false);
					Set_ItemCheck(i, false);
					m_ItemObj[i].GetComponent<UISprite>().spriteName = $"common2_item_box";
					Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(Network_Web.Net_Data.GetInstance().m_staSingleItemPriceType[nTableIndex], Utility.GetInstance().Get_Item_Disable_Price(nPrice), false);
				}
				m_ItemPrice[i].text = nPrice.ToString();
			}
		}
		Frame_Top.GetInstance().CallBackGunyReflash(false);
		Frame_Top.GetInstance().CallBackCashReflash(false);
	}

	private void ItemBtnSprite(int nIndex, bool _isInit = false)
	{
		if (!_isInit)
		{
			m_ItemCover.gameObject.SetActive(true);
			m_ItemCover.localPosition = m_ItemObj[nIndex].transform.localPosition;
		}
		// Reloads m_bItem from the flags so the delegate receives the current state.
		m_bItem = Get_UseItemCheck();
		int nTableIndex = nIndex;
		if (nIndex == 0)
		{
			nTableIndex = 6;
		}
		// A showing checkmark means the slot is on, so this branch turns it off and refunds the
		// price. The other branch tries to charge.
		if (m_ItemCheck[nIndex].activeSelf)
		{
			m_ItemCheck[nIndex].SetActive(false);
			m_bItem[nIndex] = false;
			Set_ItemCheck(nIndex, m_bItem[nIndex]);
			m_ItemObj[nIndex].GetComponent<UISprite>().spriteName = "common2_item_box";
			int nPrice = VipMgr.GetInstance().DB_VIP_Sale(Network_Web.Net_Data.GetInstance().m_staSingleItemPrice[nTableIndex]);
			int nPriceType = Network_Web.Net_Data.GetInstance().m_staSingleItemPriceType[nTableIndex];
			Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(nPriceType, Utility.GetInstance().Get_Item_Disable_Price(nPrice), false);
		}
		else
		{
			int nPrice = VipMgr.GetInstance().DB_VIP_Sale(Network_Web.Net_Data.GetInstance().m_staSingleItemPrice[nTableIndex]);
			int nPriceType = Network_Web.Net_Data.GetInstance().m_staSingleItemPriceType[nTableIndex];
			// When the charge fails, nothing changes and no refresh or callback happens. Outside
			// init mode, PriceChecking reports the shortage for that currency type.
			if (!Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(nPriceType, Utility.GetInstance().Get_Item_Active_Price(nPrice), false))
			{
				if (!_isInit)
				{
					Utility.GetInstance().PriceChecking(nPriceType);
				}
				return;
			}
			m_ItemCheck[nIndex].SetActive(true);
			m_bItem[nIndex] = true;
			Set_ItemCheck(nIndex, m_bItem[nIndex]);
			m_ItemObj[nIndex].GetComponent<UISprite>().spriteName = "common2_item_box_active";
		}
		Frame_Top.GetInstance().CallBackGunyReflash(true);
		Frame_Top.GetInstance().CallBackCashReflash(true);
		m_ItemBoolen(nIndex, m_bItem[nIndex], SB_MODE_PLAYER_.ME);
	}

	public void Set_ItemCheck(int nIndex, bool bActive)
	{
		switch (nIndex)
		{
		case 0:
			MenuDirector.GetInstance().m_bHpDecineBtn = bActive;
			break;
		case 2:
			MenuDirector.GetInstance().m_bContBtn = bActive;
			break;
		}
	}

	public void SendNetWorkItemPacketCheck(int nIndex)
	{
		bool bToggle = true;
		if (m_LockCover.activeSelf)
		{
			return;
		}
		int nTableIndex = nIndex;
		if (nIndex == 0)
		{
			nTableIndex = 6;
		}
		// The relay path needs a game socket connection, a match state past MATCH_ING and
		// m_bDemyData false. In every other case the slot toggles locally.
		if (CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME) && (int)SeasonBattleModePage.GetInstance().m_eMatchState > (int)SB_MATCH_STATE.MATCH_ING && !Network.CPacketProcessFunction.GetInstance().m_bDemyData)
		{
			// Price is checked only when the slot would be turned on. Turning it off always
			// passes.
			if (GetPriceCheck(nIndex, !Get_UseItemCheck()[nIndex]))
			{
				bool[] useItemCheck = Get_UseItemCheck();
				// XOR with true flips only this slot. The packet carries the count, 4, and then
				// one signed byte per slot, 0 or 1. Local flags are not changed here.
				useItemCheck[nIndex] ^= bToggle;
				Network.RelayData relayData = new Network.RelayData(Network.E_TCP_RELAY.RELAYMSG_PUBLIC_ITEMINFO);
				relayData.SetInt32(useItemCheck.Length);
				for (int i = 0; i < useItemCheck.Length; i++)
				{
					relayData.SetInt8(Convert.ToSByte(useItemCheck[i]));
				}
				Network.CPacketProcessFunction.GetInstance().sendBattleRelayData(relayData, -1L);
			}
		}
		else
		{
			ItemBtnSprite(nIndex, false);
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 1;
			m_ItemExplain[0].text = Network_Web.Net_Data.GetInstance().m_staSingleItemName[nTableIndex];
			m_ItemExplain[1].text = Network_Web.Net_Data.GetInstance().m_staSingleItemDesc[nTableIndex];
		}
	}

	public void SetItemSprite(int nIndex, bool bItem)
	{
		// Acts only when the requested state differs from the checkmark. bItem is passed as the
		// init flag, so turning a slot on skips the cover move and the shortage prompt.
		if (nIndex < m_ItemCheck.Length && m_ItemCheck[nIndex].activeSelf != bItem)
		{
			ItemBtnSprite(nIndex, bItem);
		}
	}

	public bool GetPriceCheck(int nIndex, bool bItem)
	{
		int nTableIndex = nIndex;
		if (nIndex == 0)
		{
			nTableIndex = 6;
		}
		if (bItem)
		{
			int nPrice = VipMgr.GetInstance().DB_VIP_Sale(Network_Web.Net_Data.GetInstance().m_staSingleItemPrice[nTableIndex]);
			int nPriceType = Network_Web.Net_Data.GetInstance().m_staSingleItemPriceType[nTableIndex];
			// Passes true as the third argument, unlike the local toggle paths, and the result
			// decides whether the relay is sent.
			if (!Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(nPriceType, Utility.GetInstance().Get_Item_Active_Price(nPrice), true))
			{
				Utility.GetInstance().PriceChecking(nPriceType);
				return false;
			}
		}
		return true;
	}

	public bool[] Get_UseItemCheck()
	{
		// The array has four entries, but only indexes 0 and 2 can become true.
		bool[] itemChecks = new bool[4];
		for (int i = 0; i < 3; i++)
		{
			if (i == 0 && MenuDirector.GetInstance().m_bHpDecineBtn)
			{
				itemChecks[i] = true;
			}
			else if (i == 2 && MenuDirector.GetInstance().m_bContBtn)
			{
				itemChecks[i] = true;
			}
		}
		return itemChecks;
	}

	public int[] Get_UseItemCheckInt()
	{
		int[] itemChecks = new int[4];
		for (int i = 0; i < 3; i++)
		{
			if (i == 0 && MenuDirector.GetInstance().m_bHpDecineBtn)
			{
				itemChecks[i] = 1;
			}
			else if (i == 2 && MenuDirector.GetInstance().m_bContBtn)
			{
				// Slot 2 is stored as 3 rather than 1. The load path only tests for a value above
				// 0.
				itemChecks[i] = 3;
			}
		}
		return itemChecks;
	}

	public void CallBackHelthRecover()
	{
		SendNetWorkItemPacketCheck(0);
	}

	public void CallBackAutoProgress()
	{
		// Slot 1 has no case in Set_ItemCheck, so toggling it changes only its checkmark and
		// charge.
		SendNetWorkItemPacketCheck(1);
	}

	public void CallBackContact()
	{
		SendNetWorkItemPacketCheck(2);
	}

	public void CallBackRndItem()
	{
	}

	public void CallBack_VIP_Info()
	{
		VipMgr.GetInstance().CallBack_VIP_Info(EnumList.eVIP_REWARD_TYPE.GAME_ITEM_PRICE);
	}
}
