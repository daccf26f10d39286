/*
 * Drives the home-run battle item shop panel, where the player can switch up to five items on or
 * off. Initialize resets the panel from network item data and then restores the selection saved in
 * player prefs. Each toggle reserves or releases the item's price through the user's virtual-use
 * balance and mirrors the choice into the menu director's item array. When a game socket is
 * connected and the match is past CLOSE, a button press sends relay data instead of toggling
 * locally. Every completed toggle ends by calling the registered SetItemBoolen delegate.
 */
using UnityEngine;
using System;

public class HomerunShop_Item : MonoBehaviour 
{
	public delegate void SetItemBoolen(int nIndex, bool bBool, HB_MODE_PLAYER_ ePlayer);
	public GameObject[]		m_ItemObj;
	public GameObject[]		m_ItemCheck;
	public Transform        m_ItemCover;
	public UILabel[]		m_ItemName;
	public UILabel[]		m_ItemExplain;
	public UILabel[]		m_ItemPrice;
	public UISprite[]       m_RandomItem;
	public GameObject       m_LockCover;

	/// <summary>
	/// Called at the end of every completed toggle, so SetItemBoolen_Delegate must be set before
	/// any item can change.
	/// </summary>
	private SetItemBoolen   m_ItemBoolen;
	private UISprite[]      m_ItemPriceType = new UISprite[5];

	/// <summary>
	/// Local on/off state for the five slots, kept in step with the m_ItemCheck marks.
	/// </summary>
	private bool[]          m_bItem			= new bool[5];

	public void	SetItemBoolen_Delegate(SetItemBoolen _delegate)
	{
		m_ItemBoolen = _delegate;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// InitItem clears the flags and hides the cover first, so the saved selection is replayed onto
	/// a blank panel.
	/// </summary>
	public void Initialize()
	{
		InitItem();
		setItemInfo_HomerunBattle();
	}

	public void ReInitAndSaveItem()
	{
		// Writes the current selection to prefs as 1 or 0 per slot, then turns every slot off.
		for(int i = 0; i < Util.PlayerPrefabsDada.GetInstance().m_bHomerun_CheckItem.Length; i++)
		{
			Util.PlayerPrefabsDada.GetInstance().m_bHomerun_CheckItem[i] = Director.MenuDirector.GetInstance().m_nHomerunItem[i]? 1 : 0;
		}
		Util.PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.HOMERUNBATTLE, Util.PlayerPrefabsDada.GetInstance().m_bHomerun_CheckItem);
		resetItemInfo_HomerunBattle();
	}

	public void ItemSave()
	{
		for( int i = 0; i < Util.PlayerPrefabsDada.GetInstance().m_bHomerun_CheckItem.Length; i++)
		{
			Util.PlayerPrefabsDada.GetInstance().m_bHomerun_CheckItem[i] = Director.MenuDirector.GetInstance().m_nHomerunItem[i]? 1 : 0;
		}
		Util.PlayerPrefabsDada.GetInstance().Set_GameItem( EnumList.GAMEMODE.HOMERUNBATTLE, Util.PlayerPrefabsDada.GetInstance().m_bHomerun_CheckItem);
	}

	private void InitItem()
	{
		// Runs for all five slots, but only the first four get a name label.
		for (int i = 0; i < 5; i++)
		{
			m_bItem[i] = false;
			int nPrice1 = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_stHomerunItem[i].nPrice1);
			m_ItemPrice[i].text = nPrice1.ToString();
			if(m_ItemPriceType[i] == null)
			{
				m_ItemPriceType[i] = ObjectTools.findChild<UISprite>(m_ItemPrice[i].gameObject, "goldicon");
			}

			if(m_ItemPriceType[i] != null)
			{
				m_ItemPriceType[i].spriteName = CB_Util.GetInstance().Get_PriceType(Network_Web.Net_Data.GetInstance().m_stHomerunItem[i].nPriceType1);
			}

			// 아이템 개수가 4개 인데. 강제 5개 채우기 
			if(i < 4)
			{
				m_ItemName[i].text			= Network_Web.Net_Data.GetInstance().m_stHomerunItem[i].strName;
			}
		}
		m_ItemCover.gameObject.SetActive(false);
		m_ItemExplain[0].text = BpTextResourceManager.GetInstance ().GetStringWithKey("Menu_BattleVsItem_text2");
		m_ItemExplain[1].text = BpTextResourceManager.GetInstance ().GetStringWithKey("Menu_BattleVsItem_text3");


		//랜덤 아이템 있는 경우에 처리
		if(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.randomItem != -1)
		{
			//홈런 대전 시작되면서 처리 
			m_RandomItem[0].gameObject.SetActive(false);
			m_RandomItem[1].spriteName = string.Format("common2_homerunitem_ran_0{0}", (Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.randomItem - 20000) );
			m_RandomItem[1].MakePixelPerfect();

			m_ItemCheck[4].SetActive(true);
			m_bItem[4] = true;
		}
	}

	/// <summary>
	/// _isInit suppresses the cover highlight and the price warning, which is how silent restores
	/// work.
	/// </summary>
	private void ItemBtnSprite(int Index, bool _isInit = false)
	{
		if(!_isInit)
		{
			m_ItemCover.gameObject.SetActive(true);
			m_ItemCover.localPosition = m_ItemObj[Index].transform.localPosition;
		}

		// The check mark's active state, not m_bItem, decides the direction of the toggle.
		if ( m_ItemCheck[Index].activeSelf)
		{   // ON->OFF
			m_ItemCheck[Index].SetActive(false);
			m_bItem[Index] = false;

			Director.MenuDirector.GetInstance().m_nHomerunItem[Index] = m_bItem[Index];
			
			m_ItemObj[Index].GetComponent<UISprite>().spriteName = "common2_item_box";
			//배팅했던 금액 묶여있던거 풀어주기
			int nPrice1 = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_stHomerunItem[Index].nPrice1);
			int nPriceType = Network_Web.Net_Data.GetInstance().m_stHomerunItem[Index].nPriceType1;
			// Turning off releases the reserved amount, using the disable price derived from the
			// VIP-adjusted price.
			Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(nPriceType,  Util.Utility.GetInstance().Get_Item_Disable_Price(nPrice1), false);
		}
		else
		{   // OFF->ON
			//구매가능한지 체크하고..
			int nPrice1 = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_stHomerunItem[Index].nPrice1);
			int nPriceType = Network_Web.Net_Data.GetInstance().m_stHomerunItem[Index].nPriceType1;
			// If the reservation fails, the slot stays off and neither the top frame refresh nor
			// the delegate runs.
			if(!Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(nPriceType, Util.Utility.GetInstance().Get_Item_Active_Price(nPrice1), false))
			{
				if(!_isInit)
				{
					Util.Utility.GetInstance().PriceChecking(nPriceType);
				}
				return;
			}
		
			m_ItemCheck[Index].SetActive(true);
			m_bItem[Index] = true;

			Director.MenuDirector.GetInstance().m_nHomerunItem[Index] = m_bItem[Index];
			
			m_ItemObj[Index].GetComponent<UISprite>().spriteName = "common2_item_box_active";
		}

		Frame_Top.GetInstance().CallBackGunyReflash(true);
		Frame_Top.GetInstance().CallBackCashReflash(true);
		
		//아이템 셋팅창에 밧쌀 표시&시뮬레이션 
		m_ItemBoolen(Index, m_bItem[Index], HB_MODE_PLAYER_.ME) ;
	}

	/// <summary>
	/// Only switching on is checked; switching off returns true without any check.
	/// </summary>
	public bool GetPriceCheck(int nIndex, bool bItem )
	{
		if(bItem)
		{
			//구매가능한지 체크하고..
			int nPrice1 = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_stHomerunItem[nIndex].nPrice1);
			int nPriceType = Network_Web.Net_Data.GetInstance().m_stHomerunItem[nIndex].nPriceType1;
			if(!Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(nPriceType, Util.Utility.GetInstance().Get_Item_Active_Price(nPrice1), true))
			{
				Util.Utility.GetInstance().PriceChecking(nPriceType);
				return false;
			}
		}
		return true;
	}

	public void	SetItemSprite(int nIndex, bool bItem)
	{
		// Acts only when the shown state differs from the requested one. bItem is passed as the
		// init flag, so switching on shows no cover or warning, while switching off does.
		if(m_ItemCheck[nIndex].activeSelf != bItem)
		{
			ItemBtnSprite(nIndex, bItem);
		}
	}

	public void SendNetWorkItemPacketCheck(int nIndex)
	{
		// Presses are ignored while the lock cover is shown.
		if(m_LockCover.activeSelf)
			return;

		// 서버 아이템 체크 서버와 소켓 컨넥이 되어있을때 
		if( CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME) && HomerunBattleModePage.GetInstance().m_eMatchState > HB.MATCH_STATE.CLOSE )
		{	
			// The target state is the opposite of the current local flag.
			if(!GetPriceCheck(nIndex, !m_bItem[nIndex]))
				return;

			//서버에 패킷 전송
			bool[] bItem = Director.MenuDirector.GetInstance().m_nHomerunItem;
			bItem[nIndex] = !Director.MenuDirector.GetInstance().m_nHomerunItem[nIndex];
			// The toggled set is sent as relay data; no check mark changes in this branch.
			HomerunBattleModePage.GetInstance().SendRelayData_ItemData( bItem );
		}
		else
		{
			// Offline or before the match opens, the item toggles at once and the explain labels
			// show that item.
			ItemBtnSprite(nIndex);
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 1;
			m_ItemExplain[0].text = Network_Web.Net_Data.GetInstance().m_stHomerunItem[nIndex].strName;
			m_ItemExplain[1].text = Network_Web.Net_Data.GetInstance().m_stHomerunItem[nIndex].strDesc;
		}
	}

	public void CallBackPowerItemBtn()
	{
		SendNetWorkItemPacketCheck(0);
	}
	
	public void CallBackContItemBtn()
	{
		SendNetWorkItemPacketCheck(1);
	}
	
	public void CallBackStaItemBtn()
	{
		SendNetWorkItemPacketCheck(2);
	}
	
	public void CallBackConItemBtn()
	{
		SendNetWorkItemPacketCheck(3);
	}
	
	
	
	
	private void setItemInfo_HomerunBattle()
	{
		// Every saved slot with a value above zero is replayed as a silent toggle; one the user
		// can no longer afford stays off.
		int[] nHomerun = Util.PlayerPrefabsDada.GetInstance().Get_GameItem(EnumList.GAMEMODE.HOMERUNBATTLE);
		for( int Index = 0; Index < nHomerun.Length; ++Index )
		{
			if ( nHomerun[Index] > 0 )
			{
				ItemBtnSprite(Index, true);
			}
		}
	}

	private void resetItemInfo_HomerunBattle()
	{
		// Loops over m_ItemCheck, but only writes as many director entries as that array holds.
		for( int i = 0; i < m_ItemCheck.Length; ++i )
		{
			m_ItemCheck[i].SetActive(false);
			m_bItem[i] = false;

			m_ItemObj[i].GetComponent<UISprite>().spriteName = "common2_item_box";

			if( i< Director.MenuDirector.GetInstance().m_nHomerunItem.Length )
			{
				Director.MenuDirector.GetInstance().m_nHomerunItem[i] = m_bItem[i];
			}
		}	
		
		// Clears all reserved amounts at once, in place of releasing each slot's price.
		Data_Base.UserInfo.GetInstance().ResetVirtualUseGuny();
		// CallBack 갯수 증가 시키지 않고 그대로 취해야 한다. 
		Frame_Top.GetInstance().CallBackAllReflash(false);
	}
}
