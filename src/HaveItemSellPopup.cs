/*
 * Lets the player choose how many of one owned use item to sell and shows the resulting price. The
 * item is the inventory slot at index 2 of HaveItemPage's m_nSelect, and the unit price is that
 * item's nSell entry in the Database. Typing in the input and pressing the up and down buttons
 * each recompute the count and the price. Confirming passes the count to the server through
 * Net_Data, sends the ITEM_SELL request, closes the popup and rebuilds the item page.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UIManager;
using Data_Base;
using Network_Web;
using Util;

public class HaveItemSellPopup : MonoBehaviour {

	public GameObject	m_CardSlot;
	public UIInput		m_Input;
	
	
	public UILabel		m_Price;						//가격
	

	private int			m_nSaleCnt;						//판매 개수
	private int			m_nPrice;						//가격	
	
	// Use this for initialization
	void Start () {

		int nPos = HaveItemPage.GetInstance().m_nSelect[2];
		m_nSaleCnt = 1;

		// Price is the count times the item's unit sell value, so with nSell 30 the first price
		// shown is 1 × 30 = 30.
		m_nPrice = m_nSaleCnt*Database.GetInstance().m_stUseItemInfo[UserInfo.GetInstance().m_stUserInfo.stUseItem[nPos].nIdx].nSell;
		m_Price.text = string.Format("{0}", m_nPrice);
		
		CB_Util.GetInstance().LabelManegement(this.gameObject, "HaveItemSellPopup_label0", 2);
	}
	
	public void Init(GameObject _gameObject)
	{
		// The card shown in the slot is a new copy, and its BoxCollider is turned off so it is not
		// a hit target.
		GameObject o = Instantiate(_gameObject);
		
		o.transform.parent = m_CardSlot.transform;
		o.transform.localPosition = Vector3.zero;
		o.transform.localScale = Vector3.one;
		o.GetComponent<BoxCollider>().enabled = false;
		
		ObjectTools.findChild(m_CardSlot, "Sprite", true).SetActive(true);
	}
	
	public void CallBackOnChange()
	{
		// Removes every match of the pattern stored under this text key before the value is parsed
		// as a number.
		m_Input.value = Regex.Replace(m_Input.value, BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemSellPopup_text0"), string.Empty, RegexOptions.Singleline);
		
		// When the input is left empty, the previous count and price stay as they were.
		if(m_Input.value.Length < 1 )
			return;
			
		int nPos = HaveItemPage.GetInstance().m_nSelect[2];
		
		m_nSaleCnt = int.Parse(m_Input.value);
		// Keeps the typed count between 1 and the owned count: owning 5 and typing 9 gives 5, and
		// typing 0 gives 1.
		if(m_nSaleCnt > UserInfo.GetInstance().m_stUserInfo.stUseItem[nPos].nCount)
		{
			m_nSaleCnt = UserInfo.GetInstance().m_stUserInfo.stUseItem[nPos].nCount;
		}
		else if( m_nSaleCnt < 1 )
		{
			m_nSaleCnt = 1;
		}
		
		m_nPrice = m_nSaleCnt*Database.GetInstance().m_stUseItemInfo[UserInfo.GetInstance().m_stUserInfo.stUseItem[nPos].nIdx].nSell;
		m_Price.text = string.Format("{0}", m_nPrice);
		// Writes the clamped count back into the input, so the field and m_nSaleCnt agree.
		m_Input.value =  m_nSaleCnt.ToString();
	}
	
	public void CallBackBoxYes()
	{
		// The count travels to the request through Net_Data, so it has to be set before
		// Web_Request is called.
		Net_Data.GetInstance().m_nItemCnt = m_nSaleCnt;
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_SELL);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22 );
		// The popup's GameObject name is its numeric id in PopupBox.
		PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		
		HaveItemPage.GetInstance().InitHaveItem();
	}
	
	public void CallBackBoxClose()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21 );
		PopupBox.GetInstance().DeletePopup(int.Parse(this.name));

		// Page events are re-enabled only while the item view is the current view mode.
		if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
		{
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
	}
	
	public void CallBackBoxUp()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02 );
		
		m_nSaleCnt = int.Parse(m_Input.value);
		
		m_nSaleCnt ++;
		
		int nPos = HaveItemPage.GetInstance().m_nSelect[2];
		
		// Up wraps around: with 5 owned, 5 + 1 = 6 goes back to 1.
		if(m_nSaleCnt > UserInfo.GetInstance().m_stUserInfo.stUseItem[nPos].nCount)
		{
			m_nSaleCnt = 1;
		}
		
		
		m_nPrice = m_nSaleCnt*Database.GetInstance().m_stUseItemInfo[UserInfo.GetInstance().m_stUserInfo.stUseItem[nPos].nIdx].nSell;
		m_Price.text = string.Format("{0}", m_nPrice);
		m_Input.value =  m_nSaleCnt.ToString();
	}
	
	public void CallBackBoxDown()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02 );
		
		m_nSaleCnt = int.Parse(m_Input.value);
		m_nSaleCnt --;
		
		int nPos = HaveItemPage.GetInstance().m_nSelect[2];
		
		// Down wraps around: 1 − 1 = 0 goes to the owned count.
		if(m_nSaleCnt < 1)
		{
			m_nSaleCnt = UserInfo.GetInstance().m_stUserInfo.stUseItem[nPos].nCount;
		}
		
		m_nPrice = m_nSaleCnt*Database.GetInstance().m_stUseItemInfo[UserInfo.GetInstance().m_stUserInfo.stUseItem[nPos].nIdx].nSell;
		m_Price.text = string.Format("{0}", m_nPrice);
		m_Input.value =  m_nSaleCnt.ToString();
	}
}
