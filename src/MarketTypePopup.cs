/*
 * Lets the user pick an in-app market, stores the choice in Net_Data.m_eInappMarketID and
 * continues the flow. When m_bPriceBuyPopup is false, close only hides the popup, and a pick opens
 * the shop currency panel. When it is true, the object's name is a PopupBox id, and a pick calls
 * PriceBuyEvent(1) before that popup is deleted.
 */
using UnityEngine;

public class MarketTypePopup : MonoBehaviour 
{
	public bool m_bPriceBuyPopup = false;
	public UILabel m_TitleLabel;
	public UILabel[] m_MarketTypeLabel;
	public UILabel m_CloseBtnLabel;
	
	void Start()
	{
		setText();
	}
	
	/// <summary>
	/// Each label is found by child name and skipped when absent.
	/// </summary>
	private void setText()
	{
		UILabel label = ObjectTools.findChild<UILabel>(this.gameObject, "Title_Label", true);
		if(label != null)
		{
			label.text = BpTextResourceManager.GetInstance().GetStringWithKey("select_market_title");
		}
		label = ObjectTools.findChild<UILabel>(this.gameObject, "Google_Label", true);
		if(label != null)
		{
			label.text = BpTextResourceManager.GetInstance().GetStringWithKey("text_google");
		}
		label = ObjectTools.findChild<UILabel>(this.gameObject, "Cayenne_Label", true);
		if(label != null)
		{
			label.text = BpTextResourceManager.GetInstance().GetStringWithKey("text_cayenne");
		}
		label = ObjectTools.findChild<UILabel>(this.gameObject, "CloseBtn_Label", true);
		if(label != null)
		{
			label.text = BpTextResourceManager.GetInstance().GetStringWithKey("text_close");
		}
	}
	
	public void CallbackClose()
	{
		if (m_bPriceBuyPopup == false)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			// The object's name must parse as an integer, or int.Parse throws.
			Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		}
	}
	
	public void CallbackGoogle()
	{
		Network_Web.Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.Android_Google;
		setNextProcess();
	}
	
	public void CallbackCayenne()
	{
		Network_Web.Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.Android_Cayenne;
		setNextProcess();
	}
	
	private void setNextProcess()
	{
		this.gameObject.SetActive(false);
		if (m_bPriceBuyPopup == false)
		{
			NewShopPage.GetInstance().MiddlePanel_MaguBall();
		}
		else
		{
			PopupCtrl.GetInstance().PriceBuyEvent(1);
			Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		}
	}
}
