/*
 * Plays a reveal for a mixed card. InitGiftEffect draws the resulting batter or pitcher card from
 * the mix item table and hides the card, its name and its description. It then schedules four
 * sounds plus ActiveCard, which shows everything at 5.5 seconds. The popup's object name is parsed
 * as its integer key, used both as the shop's current popup key and for deletion in Close. The
 * other callbacks go to the item view, offer a mix item purchase through a confirmation box, or
 * open a slot purchase.
 */
using UnityEngine;

public class GiftEffect : MonoBehaviour
{
	public	GameObject		m_CardBG;
	public	UILabel[]		m_InfoDesc;
	public	GameObject		m_Finish;
	public	UILabel			m_HavePlayerCnt;
	/// <summary>
	/// Static, so other code can reach the owned-player count label of the most recently
	/// initialised popup. InitGiftEffect points it at this instance's label.
	/// </summary>
	public	static UILabel	m_HaveCnt;
	
	GameObject				_Card;

	void Start ()
	{
		CB_Util.GetInstance().LabelManegement(this.gameObject, "GiftEffectPopup_label0", 3);
	}
	
	public void InitGiftEffect(int index, int type, long serial)
	{
		// Refreshes the owned item list before the reveal when the item view is on tab 2.
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM && HaveItemPage.GetInstance().m_nSelectTab == 2){
			HaveItemPage.GetInstance().InitHaveItem();
		}
		
		Data_Base.Database.ST_MIXITEM_INFO	data	= Data_Base.Database.GetInstance().GetMixItemInfo(index);
		
		int							grade	= 0;
		
		// A result type of 0 draws a batter card and 1 draws a pitcher card under m_CardBG. The
		// grade taken from the same record sets the name colour.
		if(data.nResultType == 0){
			Data_Base.BatterInfo	ref_data	= Data_Base.PlayerData.GetInstance().GetBatterByIndex(data.nResultCardIndex);
			_Card		= Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(ref_data, m_CardBG.transform, null, 0, true, false, -1);
			grade		= ref_data.grade;
		} else if(data.nResultType == 1){
			Data_Base.PitcherInfo	ref_data	= Data_Base.PlayerData.GetInstance().GetPitcherByIndex(data.nResultCardIndex);
			_Card		= Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(ref_data, m_CardBG.transform, null, 0, true, false, -1);
			grade		= ref_data.grade;			
		}
		
		_Card.SetActive(false);
		
		m_InfoDesc[0].text	= Util.Card_Utill.GetInstance().GetTextColor(grade) + data.strName;
		m_InfoDesc[1].text	= data.strDesc;
		
		m_InfoDesc[0].gameObject.SetActive(false);
		m_InfoDesc[1].gameObject.SetActive(false);
		
		// Sounds fire at 0.7, 1.2, 3.4 and 5.4 seconds, so the last one comes a tenth of a second
		// before the card appears at 5.5.
		Invoke("ActiveCard", 5.5f);
		Invoke("Sound01", 0.7f);
		Invoke("Sound02", 1.2f);
		Invoke("Sound03", 3.4f);
		Invoke("Sound04", 5.4f);
		
		NewShopPage.GetInstance().m_BuyPopupKey			= int.Parse(this.name);
		
		m_HaveCnt	= m_HavePlayerCnt;
		// Shown as owned over slots; for example, 12 players with 30 slots gives "12/30".
		string content	= string.Format("{0}/{1}", Data_Base.PlayerData.GetInstance().m_stHavePlayer.count, Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot);
		m_HavePlayerCnt.text		= content;
		m_HaveCnt.text				= content;
	}
	
	void Sound01()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF05);
	}
	
	void Sound02()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
	}
	
	void Sound03()		// 이펙트에 3.4초에 삽입되어 있는 효과음
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF24);
	}
	
	void Sound04()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
	}
	
	public void ActiveCard()
	{
		_Card.SetActive(true);
		
		m_InfoDesc[0].gameObject.SetActive(true);
		m_InfoDesc[1].gameObject.SetActive(true);
		
		m_Finish.SetActive(true);

		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM){
			HaveItemPage.GetInstance().InitHaveMix();
		}
	}
	
	public void CallBackScoutBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
		// In the item view the popup only closes. From any other view it also clears the
		// director's shop flag and sets its item tab to 1 before switching to the item view.
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM){
			Close();
			return;
		}
		
		Close();
		
		Director.MenuDirector.GetInstance().m_bShopPage		= false;
		Director.MenuDirector.GetInstance().m_HaveItemPageTab	= 1;
		
		Indicator.GetInstance().Active();
		UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.ITEM);
	}
	
	public void Close()
	{
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		// Reset to -1 after the popup is deleted, undoing the key set in InitGiftEffect.
		NewShopPage.GetInstance().m_BuyPopupKey	= -1;
		
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP && NewShopPage.GetInstance().m_nMiddleTab != 0){
			NewShopPage.GetInstance().WebViewEnable(0);
		}	
	}
	
	public void CallBackMixItemBuy()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
		
		string	strItemName	= Data_Base.Database.GetInstance().m_stUseItemInfo[96].strName;
		string	strDesc		= BpTextResourceManager.GetInstance().GetStringWithKey("GiftEffect_text0", Data_Base.Database.GetInstance().m_stUseItemInfo[96].strName);
		string	strDesc2	= Util.Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[96].strDesc);
		string	strEmpty	= string.Empty;
		
		// MixItemBuyEvent receives the box's answer. The item shown comes from use-item entry 96,
		// the same index the request later sends.
		Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("GiftEffect_text1"), strDesc2, strDesc, "card_icon_38", strItemName, 1, 20, strEmpty, MixItemBuyEvent);
	}
	
	public void MixItemBuyEvent(int value)
	{
		// An answer of 0 sends nothing. Any other value issues the buy request with the send
		// fields set below.
		if(value == 0){
			// 싫어요
			return;
		}
		
		Network_Web.Net_Data.GetInstance().m_nSend_Type			= 2;
		Network_Web.Net_Data.GetInstance().m_nSend_Index		= 96;
		Network_Web.Net_Data.GetInstance().m_nSend_ValueIdx		= 1;
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMBUY);
	}
	
	public void SlotBuy()
	{
		OutsidItemBuy_Util.GetInstance().m_ItemBuyType		= OutsidItemBuy_Util.eType.pSlot;
		OutsidItemBuy_Util.GetInstance().Set_pSlotBuyBox();
	}
}
