/*
 * Runs the grade-up retry popup. Start draws up to three candidate cards from Card_Utill's enchant
 * data. It also shows the retry price, with any percentage sale, and the player's balance in that
 * price's currency, then sets the finished markers from the retry count. CallBack_Select records
 * the chosen card. CallBack_Retry asks for confirmation before sending the retry request.
 * Set_Retry draws a new card into the slot given by the retry count and refreshes the price and
 * balance. Close sends the exchange request unless nothing is chosen, and CloseEvnet resets all
 * retry data and removes the popup.
 */
using UnityEngine;
using Util;

public class GradeUpRetryPopup : MonoBehaviour {

	public static GradeUpRetryPopup pInstance = null;
	/// <summary>
	/// Start assigns the live component to pInstance; before that, this builds one with new rather
	/// than finding the scene object.
	/// </summary>
	public static GradeUpRetryPopup GetInstance()
	{
		if(pInstance==null)
		{
			pInstance = new GradeUpRetryPopup();
		}
		return pInstance;
	}
	
	public GameObject[] m_CardBGEffect;
	public GameObject[] m_CardBG;
	public GameObject[] m_Finished;
	public UILabel[] m_RetryPrice;
	public UILabel[] m_RetryText;
	public UISprite[] m_RetryPriceType;
	public UISprite[] m_Select;
	/// <summary>
	/// Index into m_Select of the chosen card; Close treats -1 as no choice.
	/// </summary>
	public int m_nSelect =0;

	// Use this for initialization
	void Start () 
	{
		
		pInstance = this;

		m_nSelect = 0;

		// Slot 0 always counts; slots 1 and 2 each add one when a batter or pitcher card is there,
		// so nCount runs from 1 to 3.
		int nCount = 1;

		Card_Utill.ST_ENCHANT_DATA stEnchant = Card_Utill.GetInstance().m_stEnchantData;

		// Each slot checks the batter array first, so a slot holding both draws only the batter.
		if(stEnchant.m_gradeRetryBat[0]!=null)
		{
			Utility.G_SetInt(stEnchant.m_gradeRetryBat[0].g_level,1);
			
			Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(stEnchant.m_gradeRetryBat[0],m_CardBG[0].transform,null);
		}
		else if(stEnchant.m_gradeRetryPit[0]!=null)
		{
			Utility.G_SetInt(stEnchant.m_gradeRetryPit[0].g_level,1);
			
			Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(stEnchant.m_gradeRetryPit[0],m_CardBG[0].transform,null);
		}
		
		
		if(stEnchant.m_gradeRetryBat[1]!=null)
		{
			Utility.G_SetInt(stEnchant.m_gradeRetryBat[1].g_level,1);
			
			Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(stEnchant.m_gradeRetryBat[1],m_CardBG[1].transform,null);
			
			nCount++;
		}
		else if(stEnchant.m_gradeRetryPit[1]!=null)
		{
			Utility.G_SetInt(stEnchant.m_gradeRetryPit[1].g_level,1);
			
			Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(stEnchant.m_gradeRetryPit[1],m_CardBG[1].transform,null);
			
			nCount++;
		}
		
		if(stEnchant.m_gradeRetryBat[2]!=null)
		{
			Utility.G_SetInt(stEnchant.m_gradeRetryBat[2].g_level,1);
			
			Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(stEnchant.m_gradeRetryBat[2],m_CardBG[2].transform,null);
			
			nCount++;
		}
		else if(stEnchant.m_gradeRetryPit[2]!=null)
		{
			Utility.G_SetInt(stEnchant.m_gradeRetryPit[2].g_level,1);
			
			Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(stEnchant.m_gradeRetryPit[2],m_CardBG[2].transform,null);
			
			nCount++;
		}
		
		
		
		m_RetryText[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text83");
		
		
		// Lights the effects for slots 0 through nCount − 1, going by count rather than by which
		// slots hold cards.
		for(int i = 0 ; i < nCount; i++)
		{
			m_CardBGEffect[i].SetActive(true);
		}
		

		int nPrice = 0;
		int nPreSailPrice = 0;
		int nPriceType = stEnchant.nRetryPriceType;
		int nSale = 0;

		m_RetryText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text2");

		m_RetryText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("User_UpGrade_label1");
		
		// Two or more cards use the second price and sale entries and a single card uses the
		// first, e.g. three cards read nRetryPrice[1].
		if(nCount >= 2)
		{
			nPreSailPrice = stEnchant.nRetryPrice[1];
			nSale = stEnchant.nRetrySailPur[1];
		}
		else
		{
			nPreSailPrice = stEnchant.nRetryPrice[0];
			nSale = stEnchant.nRetrySailPur[0];
		}
		
		
		if(nSale>0)
		{
			// nSale is a percent taken off the base, e.g. base 1000 with nSale 20 shows 1000 - 200
			// = 800 next to the struck 1000.
			nPrice = nPreSailPrice - (int)(nPreSailPrice*(nSale*0.01f));
			
			m_RetryPrice[0].text = Utility.ChangeStringCommaFormat (nPrice.ToString ());
			m_RetryPrice[1].text = Utility.ChangeStringCommaFormat (nPreSailPrice.ToString ());
			m_RetryPrice[1].gameObject.SetActive (true);
			
			m_RetryText[2].text = string.Format("{0}% Sale",nSale);
		}
		else
		{
			m_RetryPrice[0].text = Utility.ChangeStringCommaFormat (nPreSailPrice.ToString ());
		}
		
		
		// Price type 1 shows cash and sets buy tab 0, and type 0 shows nGuny and sets tab 1. Type
		// 4 shows social points without changing the tab. Any other type leaves the balance label
		// as it was.
		if(nPriceType==1)
		{
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 0;
			
			m_RetryPrice[2].text = Utility.ChangeStringCommaFormat (Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash.ToString());
		}
		else if(nPriceType == 0)
		{
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 1;
			
			m_RetryPrice[2].text = Utility.ChangeStringCommaFormat (Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny.ToString());
		}
		else if(nPriceType == 4)
		{
			m_RetryPrice[2].text = Utility.ChangeStringCommaFormat (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialPoint.ToString());
		}
		
		// The same price-type sprite goes on all three price icons.
		m_RetryPriceType[0].spriteName = m_RetryPriceType[2].spriteName = m_RetryPriceType[1].spriteName = CB_Util.GetInstance().Get_PriceType(nPriceType);

		Set_Finished ();
	}
	

	
	
	void Update () 
	{
	}


	
	/// <summary>
	/// Two or more retries leave only the first marker, moved to its parent's origin; fewer show
	/// both markers.
	/// </summary>
	private void Set_Finished()
	{
		Card_Utill.ST_ENCHANT_DATA stEnchantDate = Card_Utill.GetInstance().m_stEnchantData;
		if(stEnchantDate.nRetryCnt>=2)
		{
				m_Finished[0].SetActive(true);
				m_Finished[1].SetActive(false);
				m_Finished[0].transform.localPosition = Vector3.zero;
		}
		else
		{
				m_Finished[0].SetActive(true);
				m_Finished[1].SetActive(true);
		}
	}
	
	
	/// <summary>
	/// The button name must be a numeric index inside m_Select, or int.Parse or the array access
	/// throws. Every highlight is dimmed to 0.1 before the chosen one is raised.
	/// </summary>
	void CallBack_Select(GameObject _Button)
	{
		m_nSelect = int.Parse(_Button.name);
		for(int i = 0 ; i <m_Select.Length ; i++)
		{
			m_Select[i].alpha = 0.1f;
		}
		
		m_Select[m_nSelect].alpha = 255;
		
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_23);
	}
	
	
	void CallBack_Retry()
	{
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF02);
		
		Card_Utill.ST_ENCHANT_DATA stEnchantDate = Card_Utill.GetInstance().m_stEnchantData;
		
		string title = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
		string desc = string.Empty;
		
		// Clamps the retry count to 0..1 to pick a price entry, e.g. a count of 2 reads
		// nRetryPrice[1].
		int nCount = stEnchantDate.nRetryCnt;
		
		if(nCount>1)
			nCount = 1;
		else if(nCount<0)
			nCount = 0;
		
		// Each price type wraps the price in its own currency text; other types leave desc empty.
		if(stEnchantDate.nRetryPriceType==1)
		{
			desc = BpTextResourceManager.GetInstance().GetStringWithKey("gradeRetryDesc",BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text2",stEnchantDate.nRetryPrice[nCount]));
		}
		else if(stEnchantDate.nRetryPriceType==0)
		{

			desc = BpTextResourceManager.GetInstance().GetStringWithKey("gradeRetryDesc",BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text5",stEnchantDate.nRetryPrice[nCount]));
		}
		else if(stEnchantDate.nRetryPriceType==4)
		{
			desc = BpTextResourceManager.GetInstance().GetStringWithKey("gradeRetryDesc",BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text4",stEnchantDate.nRetryPrice[nCount]));
		}
		
		// The yes/no answer comes back through CallBack_RetryEvent.
		PopupBox.GetInstance().SetPopupBox_TypeGradeUpRetry("YesNo", -1, 3320, title, desc, "common2_icon_nono", new PopupCtrl.SelectIconDelegate(CallBack_RetryEvent));
	}

	private void CallBack_RetryEvent(int value)
	{
		// Only the No button cancels; any other value sends the retry request.
		if(value==(int)EnumList.eBUTTON.NO)
		{
			return;
		}

		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CARDGRADEUPRETRY);
	}
	

	/// <summary>
	/// Fills the slot at the current retry count, treating indexes above 200000 as batters and the
	/// rest as pitchers. The arrays are the ones held in the enchant data, so the new card stays
	/// there after this call. nRetryCnt must be a valid slot for m_CardBGEffect, m_CardBG and both
	/// arrays.
	/// </summary>
	public void Set_Retry(int index)
	{
		Card_Utill.ST_ENCHANT_DATA stEnchantDate = Card_Utill.GetInstance().m_stEnchantData;
		
		Data_Base.BatterInfo[] battInfos = stEnchantDate.m_gradeRetryBat;
		Data_Base.PitcherInfo[] pitcInfos = stEnchantDate.m_gradeRetryPit;
		
		int nCount =stEnchantDate.nRetryCnt;
		
		m_CardBGEffect[nCount].SetActive(true);
		
		if(index>200000)
		{	
			battInfos[nCount] = Data_Base.PlayerData.GetInstance().GetBatterByIndex(index);
			
			Utility.G_SetInt(battInfos[nCount].g_level,1);
			
			Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(battInfos[nCount],m_CardBG[nCount].transform,null);
		}
		else
		{
			pitcInfos[nCount] = 
				Data_Base.PlayerData.GetInstance().GetPitcherByIndex(index);
			
			Utility.G_SetInt(pitcInfos[nCount].g_level,1);
			
			Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pitcInfos[nCount],m_CardBG[nCount].transform,null);
		}
		
		// Always uses the second price entry, with the same percent-off formula as Start.
		int nPreSailPrice= stEnchantDate.nRetryPrice[1];
		int nSale = stEnchantDate.nRetrySailPur[1];
		
		int nPrice = nPreSailPrice - (int)(nPreSailPrice*(nSale*0.01f));
		
		// A zero or negative result, such as from the -1 values CloseEvnet stores (-1 − 0 = -1),
		// leaves the price labels untouched.
		if(nPrice>0)
		{
			m_RetryPrice[0].text = Utility.ChangeStringCommaFormat (nPrice.ToString ());
			if(nSale>0)
			{
				m_RetryPrice[1].gameObject.SetActive(true);
				
				m_RetryPrice[1].text = Utility.ChangeStringCommaFormat(string.Format("{0}",nPreSailPrice));
				m_RetryPrice[2].text = string.Format("{0}% Sale",nSale);
			}
			else
			{
				m_RetryPrice[1].gameObject.SetActive(false);
			}
		}
		
		
		// Rewrites the balance label for the current price type once the card and price are
		// updated.
		Reflashed();
		
		// Resets the choice to slot 0 and dims every highlight.
		m_nSelect = 0;
		
		for(int i = 0 ; i <m_Select.Length ; i++)
		{
			m_Select[i].alpha = 0.1f;
		}
		
		Set_Finished ();
	}
	
	
	public void Close()
	{
		int nCount = Card_Utill.GetInstance().m_stEnchantData.nRetryCnt;
		
		// A choice of -1 shows a notice popup instead of sending the exchange request.
		if(m_nSelect == -1)
		{
			string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text72");
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, "", strDesc, null, -1,3400,-600);
			
		}
		else
		{
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE);
		}
	}
	

	
		
	/// <summary>
	/// Puts the retry data back to its empty values: card slots null, retry count 0, and prices,
	/// sale percents and price type -1. It also clears the selected-player data. Price type -1
	/// matches no branch in Start, CallBack_Retry or Reflashed.
	/// </summary>
	public void CloseEvnet()
	{
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);
		
		Sound_Control.GetInstance().Pause_Music_Main();
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN,true);
		
		// The pitcher array is cleared using the batter array's length, so it must be at least
		// that long.
		for(int i = 0 ; i <Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat.Length ; i++)
		{
			Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[i]=null;
			Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[i]=null;

			Card_Utill.GetInstance().m_stEnchantData.nRetryCnt = 0;
		}
		
		Card_Utill.GetInstance().m_stSelectPlayerData.Clear();
		
		
		Card_Utill.GetInstance().m_stEnchantData.nRetryPrice[0] = -1;
		Card_Utill.GetInstance().m_stEnchantData.nRetryPrice[1] = -1;

		Card_Utill.GetInstance().m_stEnchantData.nRetrySailPur[0] = -1;
		Card_Utill.GetInstance().m_stEnchantData.nRetrySailPur[1] = -1;
		
		Card_Utill.GetInstance().m_stEnchantData.nRetryPriceType = -1;
		
		
		// The popup's GameObject name must be its integer popup id, since DeletePopup gets
		// int.Parse of it.
		PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		
		
		Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
		
		// The top frame is rebuilt for the card-upgrade view only in the default view mode.
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.EVIEW_MODE.MODE_DEFAULT)
			Frame_Top.GetInstance().InitFrameTop(EnumList.eVIEW.M_CARDUPGRADE);
	}
	
	

	private void CallBack_PriceBuyBox()
	{	
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF11);
		
		PopupCtrl.GetInstance().PriceBuyEvent((int)EnumList.ePriceBuy.PRICE);
	}


	/// <summary>
	/// Updates only the balance label, picking the currency by price type as Start does, without
	/// changing the buy tab.
	/// </summary>
	public void Reflashed()
	{
		Card_Utill.ST_ENCHANT_DATA stEnchantDate = Card_Utill.GetInstance().m_stEnchantData;
		
		int priceType = stEnchantDate.nRetryPriceType;
		
		if(priceType==1)
		{
			m_RetryPrice[2].text = Utility.ChangeStringCommaFormat (Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash.ToString ());
		}
		else if(priceType==0)
		{
			m_RetryPrice[2].text = Utility.ChangeStringCommaFormat (Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny.ToString ());
		}
		else if(priceType==4)
		{
			m_RetryPrice[2].text = Utility. ChangeStringCommaFormat (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialPoint.ToString ());
		}
	}
}
