/*
 * A shop popup with four tabs: balls bought for money, gold exchange, bat exchange and discount
 * items. Start builds position-to-entry tables from GunyCashData, opens the tab stored in
 * Net_Data.m_nPricebuyTab and shows its item 0. ChangeTab builds a tab's card list only on its
 * first visit. Card clicks pass through SelectMiddle_*, which move the highlight and call the
 * *Info method that fills the shared title, description and price labels and stores the selection.
 * BuyBtn reads the current tab and selection, then sends a request or opens a confirm popup whose
 * answer returns to BuyEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Data_Base;
using Network;
using Network_Web;
using Util;

public class PriceBuyPopup : MonoBehaviour
{
	/// <summary>
	/// Cached instance: Start sets it, OnDestroy clears it, and GetInstance searches the scene only
	/// while it is unset.
	/// </summary>
	static PriceBuyPopup pInstance = null;
	public static PriceBuyPopup GetInstance()
	{
		if( pInstance == null )
		{
			pInstance = GameObject.FindObjectOfType(typeof(PriceBuyPopup)) as PriceBuyPopup;
		}
		return pInstance;
	}

	/// <summary>
	/// The tab values are the indices into m_ScrollView, m_TabSprite and m_TabOBJ, the values of
	/// m_nSelectTab and the case labels 0 to 3 in BuyBtn and BuyEvent.
	/// </summary>
	enum eTabType : int { eMAGUBALL = 0, eGOLD, eBAT, eSPECIAL, MAX };
	/// <summary>
	/// In Start, every panel gets its depth from the object's numeric name. Panel 0 being active is
	/// required for a ball purchase in BuyEvent.
	/// </summary>
	public UIPanel[] 		m_Paenl;

	public GameObject[] 	m_TabOBJ;
	public GameObject[] 	m_TabEffect;
	public UISprite[] 		m_TabSprite;

	public UISprite 		m_PriceType;
	public UILabel 			m_Price;
	public UILabel[] 		m_NameDesc;

	/// <summary>
	/// Cover or "select" object of the highlighted card in each tab: slot 0 for balls, 1 for gold,
	/// 2 for bats. It is kept so the next selection can turn the old highlight off.
	/// </summary>
	GameObject[] 		m_Select;

	/// <summary>
	/// Maps a ball card's list position to its entry in m_stCashPurchaseList, leaving out entries
	/// with nCash 0 or bGiftEnable set. For example, entries {nCash 0, valid, gift, valid} give
	/// m_nMagu = {1, 3}.
	/// </summary>
	int[] m_nMagu = new int[GunyCashData.CASH_PURCHASE_LIST_MAX];
	/// <summary>
	/// Maps positions of gold exchange entries whose nGuny is nonzero. GoldInfo and BuyEvent index
	/// m_stGunyExchangeList with the list position directly.
	/// </summary>
	int[] m_nGold = new int[GunyCashData.GUNY_EXCHANGE_LIST_MAX];
	int[] m_nBat = new int[GunyCashData.BAT_EXCHANGE_LIST_MAX];

	/// <summary>
	/// The ball selection is a position in m_nMagu. The gold and bat selections index their
	/// exchange lists directly.
	/// </summary>
	public int 				m_nMaguSelect;
	public int				m_nGoldSelect;
	public int				m_nBatSelect;

	int 					m_nSelectTab; //0 = 마구볼 1=수 2=배트

	/// <summary>
	/// The popup's numeric object name. It sets the panel depth and is the key passed to
	/// DeletePopup on close.
	/// </summary>
	int nNameKey;

	/// <summary>
	/// Set only while a *Tab method runs, so the *Info call inside it skips the item-select sound
	/// after ChangeTab has played the tab sound.
	/// </summary>
	bool m_bTabSound;
	/// <summary>
	/// Stays false for the whole of Start, so the opening tab and item setup play no sounds.
	/// </summary>
	bool m_bStart;

	/// <summary>
	/// One flag per tab. ChangeTab sets each after the matching InitMiddle_* so each list is built
	/// once.
	/// </summary>
	bool m_bMaguBall;
	bool m_bGold;
	bool m_bBat;
	bool m_bSpecial;



	  /////////////////할인상품 추가

	public UIDraggablePanel2[]  m_ScrollView;
	public UILabel              m_TabLabel3;
	/// <summary>
	/// Discount cards kept by recycled slot. The slot counter in InitMiddle_Special wraps after 5,
	/// so only slots 0 to 5 are filled.
	/// </summary>
	private InappItem[]         m_DiscountItemInfoList = new InappItem[12 * 2];
	public UILabel              m_DiscountItem_Quantity;
	public GameObject           m_DiscountItem_BuyButton_Block;
	public int                  m_nSpecialSelect; 
	public GameObject           m_nDiscountItem_HighlightObj;

	/// <summary>
	/// Card references per tab, kept by the same wrapping slot counter of six.
	/// </summary>
	private RewardCard[] m_MaguCard = new RewardCard[6];
	private RewardCard[] m_GoldCard = new RewardCard[6];
	private RewardCard[] m_BatCard = new RewardCard[6];


	/// <summary>
	/// Scale applied to each ball, gold and bat card as it is bound.
	/// </summary>
	Vector3 _templeteVec3 = new Vector3(1.2f,1.2f,1f);


	/// <summary>
	/// Clears the cached instance and ends the PvP invite block started in Start. The null check
	/// keeps this to one run per instance.
	/// </summary>
	void OnDestroy()
	{
		if( pInstance != null )
		{
			
			pInstance = null;
			CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.PAY);
		}
	}

	void Start()
	{
		pInstance = this;

		Net_Data.GetInstance().SetButtonUnlock();

		CB_Util.GetInstance().LabelManegement(this.gameObject, "PriceBuyPopup_label0", 4);

		int nMagaCount = GunyCashData.GetInstance().m_stCashPurchaseList.Length;
		int pMaguShopCount = 0;
		int i;


		// With an upgrade effect or grade-up retry popup open, every panel's render queue rises by
		// 150 and the popup moves to z -700, so it draws in front of that popup.
		if(UpGradeEffectPopup.pInstance != null)
		{
			for( i = 0; i < m_Paenl.Length; i++ )
			{
				m_Paenl[i].startingRenderQueue = m_Paenl[i].startingRenderQueue + 150;
			}
			transform.localPosition = new Vector3(0.0f, 0.0f, -700.0f);
		}
		else if(GradeUpRetryPopup.pInstance != null)
		{
			for( i = 0; i < m_Paenl.Length; i++ )
			{
				m_Paenl[i].startingRenderQueue = m_Paenl[i].startingRenderQueue + 150;
			}
			transform.localPosition = new Vector3(0.0f, 0.0f, -700.0f);
		}
		// 로딩중
		m_bStart = false;

		m_nSelectTab = 0;

		m_nMaguSelect = 0;
		m_nGoldSelect = 0;
		m_nBatSelect = 0;
		// Nine slots are created here, but this code reads and writes only indices 0 to 2.
		m_Select = new GameObject[9];

		m_nSpecialSelect = 0;

		m_TabLabel3.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_label22") ;

		// The discount tab button shows only when bargain items exist. DiscountItem_Selling hides
		// it again when the last one is removed.
		if(GunyCashData.GetInstance().m_stBargainSaleList.Count > 0)
		{
			m_TabSprite[3].gameObject.SetActive(true);
		}

		// Fills m_nMagu with the same filter InitMiddle_MAGUBALL uses to count cards, so list
		// positions and table entries line up.
		for(i = 0;i < nMagaCount; i++)
		{
			if(GunyCashData.GetInstance().m_stCashPurchaseList[i].nCash == 0)
				continue;
			
			if(GunyCashData.GetInstance().m_stCashPurchaseList[i].bGiftEnable == true)
				continue;

			m_nMagu[pMaguShopCount] = i;
			pMaguShopCount++;
		}

		// The counter restarts so the gold table fills from position 0.
		pMaguShopCount = 0;

		nMagaCount = GunyCashData.GetInstance().m_stGunyExchangeList.Length;
		for(i = 0;i < nMagaCount; i++)
		{
			if(GunyCashData.GetInstance().m_stGunyExchangeList[i].nGuny == 0)
				continue;
			m_nGold[pMaguShopCount] = i;
			pMaguShopCount++;
		}

		// Bat positions 0 to 3 map to themselves.
		for(i = 0;i < 4; i++)
		{
			m_nBat[i] = i;
		}

		// The popup box names this object with its numeric key; int.Parse throws FormatException
		// on a non-numeric name.
		nNameKey = int.Parse(this.name);
		for( i = 0; i < m_Paenl.Length; i++ )
		{
			m_Paenl[i].depth = nNameKey;
		}

		// The assignment inside the call sets m_nSelectTab to the stored tab before ChangeTab
		// builds that tab. Item 0 of that tab is then shown.
		ChangeTab(m_nSelectTab	= Net_Data.GetInstance().m_nPricebuyTab);
		if(Net_Data.GetInstance().m_nPricebuyTab == 0)
			MaguBallInfo(0);
		else if(Net_Data.GetInstance().m_nPricebuyTab == 1)
			GoldInfo(0);
		else if(Net_Data.GetInstance().m_nPricebuyTab == 2)
			BatInfo(0);
		else if(Net_Data.GetInstance().m_nPricebuyTab == 3)
			SpecialInfo(0);
		
		// From here on, tab and item changes play their sounds.
		m_bStart = true;

		// While the popup is open, the shop's web view (when its middle tab isn't 0) or the item
		// page's web view is switched off. CloseBtn turns them back on.
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
		{
			if(NewShopPage.GetInstance().m_nMiddleTab != 0)
				NewShopPage.GetInstance().WebViewDisable(0);
		}
		else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
		{
			HaveItemPage.GetInstance().bWebCheck = false;
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}

		// Marks PvP invites as impossible for the popup's lifetime; OnDestroy ends it.
		CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.PAY);

	}

	/// <summary>
	/// Sets every tab sprite to the unselected image, then marks only the chosen tab. It also hides
	/// the discount quantity label and buy blocker, which only SpecialInfo turns on again. Each
	/// tab's list is built on its first visit.
	/// </summary>
	public void ChangeTab(int index)
	{
		// No sound during Start, where m_bStart is still false.
		if(m_bStart)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		int i;
		for(i = 0; i < m_TabSprite.Length; i++)
		{
			m_TabSprite[i].spriteName = string.Format("common_tab_btn_1");
			m_TabOBJ[i].SetActive(false);
		}

		m_TabSprite[index].spriteName = string.Format("common_tab_btn_2");
		m_TabOBJ[index].SetActive(true);

		m_nSelectTab = index;



		m_DiscountItem_Quantity.gameObject.SetActive(false);
		m_DiscountItem_BuyButton_Block.SetActive(false);


		if(m_nSelectTab == (int)eTabType.eMAGUBALL)
		{
			if(!m_bMaguBall)
			{
				InitMiddle_MAGUBALL();
				m_bMaguBall = true;
			}
		}
		else if(m_nSelectTab == (int)eTabType.eGOLD)
		{
			if(!m_bGold)
			{
				InitMiddle_GOLD();
				m_bGold = true;
			}
		}
		else if(m_nSelectTab == (int)eTabType.eBAT)
		{
			if(!m_bBat)
			{
				InitMiddle_BAT();
				m_bBat = true;
			}
		}
		else if(m_nSelectTab == (int)eTabType.eSPECIAL)
		{
			if(!m_bSpecial)
			{
				InitMiddle_Special();
				m_bSpecial = true;
			}
		}
			

	}

	#region MAGUBALL TAB
	/// <summary>
	/// Shows the ball tab again with its remembered selection. m_bTabSound stops MaguBallInfo from
	/// adding a second sound.
	/// </summary>
	public void MaguBallTab()
	{
		m_bTabSound = true;
		ChangeTab((int)eTabType.eMAGUBALL);
		MaguBallInfo(m_nMaguSelect);
		m_bTabSound = false;
	}

	/// <summary>
	/// Counts the ball cards with the filter used in Start, loads the card template once, then
	/// binds each visible list item. The list callback names the card with its list index
	/// (SelectMiddle_MAGUBALL reads it back), draws the entry found through m_nMagu, and shows the
	/// cover only on the selected card.
	/// </summary>
	public void InitMiddle_MAGUBALL()
	{
		int i;
		int nMaguLength = 0;
		int slot = 0;
		for(i = 0; i < GunyCashData.GetInstance().m_stCashPurchaseList.Length; i++)
		{
			if(GunyCashData.GetInstance().m_stCashPurchaseList[i].nCash == 0)
				continue;
			if(GunyCashData.GetInstance().m_stCashPurchaseList[i].bGiftEnable == true)
				continue;
			nMaguLength ++;
		}
		if(m_ScrollView[(int)eTabType.eMAGUBALL].TemplatePrefab == null)
		{
			m_ScrollView[(int)eTabType.eMAGUBALL].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}
		m_ScrollView[(int)eTabType.eMAGUBALL].SetTemplate(nMaguLength, 1.3f);
		m_ScrollView[(int)eTabType.eMAGUBALL].Init( nMaguLength, delegate(UIListItem item, int index )
		{
			// slot cycles 0 to 5 as items are bound. With 8 items, the callback fills slots 0..5,
			// then 0 and 1 again.
			m_MaguCard[slot] = item.Target.GetComponent<RewardCard>();
			
			m_MaguCard[slot].name = index.ToString();
			m_MaguCard[slot].transform.localScale = _templeteVec3;
			if(index == m_nMaguSelect)
			{
				
				m_MaguCard[slot].DrawShopCard(5, m_nMagu[index], 0, this.gameObject, null);
				// Remembers the selected card's cover so SelectMiddle_MAGUBALL can turn it off
				// when another card is picked.
				m_Select[0] = m_MaguCard[slot].Get_Cover();
				if(m_Select[0] != null)
				{
					m_MaguCard[slot].Get_Cover().SetActive(true);
				}
				
			}
			else
			{
				m_MaguCard[slot].DrawShopCard(5, m_nMagu[index], 0, this.gameObject, null);
				m_MaguCard[slot].Get_Cover().SetActive(false);
			}
			
			slot++;
			if(slot > 5)
			{
				slot = 0;
			}
		}, 1f );
		
		// With fewer than 5 cards, the list's scrolling component is disabled.
		if(nMaguLength < 5)
		{
			m_ScrollView[(int)eTabType.eMAGUBALL].enabled = false;
		}
		
		// A selection of -1 leaves the description as it is.
		if(m_nMaguSelect != -1)
			MaguDesc(m_nMaguSelect);
	}

	/// <summary>
	/// The button name is the card's list position. The highlight moves from the stored cover to
	/// the clicked card's "select" child; clicking the same card skips the move but still refreshes
	/// the info.
	/// </summary>
	public void SelectMiddle_MAGUBALL(GameObject _Button)
	{
		int nIndex = int.Parse(_Button.name);
		if(nIndex != m_nMaguSelect)
		{
			if(m_Select[0] != null)
				m_Select[0].SetActive(false);

			m_Select[0] = ObjectTools.findChild(_Button, "select", true);
			m_Select[0].SetActive(true);
		}

		MaguBallInfo(int.Parse(_Button.name));
	}

	/// <summary>
	/// Picks the description line in four cases. With the event flag at 1 and a bonus, it shows
	/// cash and bonus. With the event flag and no bonus, it shows cash only. With no event but a
	/// bonus, it shows the bonus only. Otherwise it shows the plain text.
	/// </summary>
	void MaguDesc(int index)
	{
		if(Net_Data.GetInstance().m_nEventBuyCheck == 1)
		{
			if(GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[index]].nBounusCash > 0)
			{
				m_NameDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text1", 
					Utility.ChangeStringCommaFormat(string.Format("{0}", GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[index]].nCash))
					, GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[index]].nBounusCash);
			}
			else
			{
				m_NameDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text3", 
					Utility.ChangeStringCommaFormat(string.Format("{0}", GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[index]].nCash)));				
			}
		}
		else
		{
			if(GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[index]].nBounusCash > 0)
			{
				m_NameDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text5", 
					GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[index]].nBounusCash);
			}
			else
			{
				m_NameDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_MAGUBALL_TEXT2");				
			}			
		}	
	}
	#region MAGUBALL
	/// <summary>
	/// Fills the title with the comma-formatted cash amount, the description and the price. The
	/// selection is stored last, and BuyBtn and BuyEvent read it.
	/// </summary>
	void MaguBallInfo(int index)
	{
		if(m_bStart && !m_bTabSound)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

		m_NameDesc[0].text = String.Format(BpTextResourceManager.GetInstance().GetStringWithKey("BUY_MAGUBALL_TEXT1"), Utility.ChangeStringCommaFormat( GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[index]].nCash.ToString()));

		MaguDesc(index);
		m_Price.text = Utility.GetPriceString(GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[index]].nPrice);
		m_PriceType.spriteName = CB_Util.GetInstance().Get_PriceType(3);

		m_nMaguSelect = index;

	}
	
	#endregion
	#endregion

	#region GOLD TAB
	public void GoldTab()
	{
		m_bTabSound = true;
		ChangeTab((int)eTabType.eGOLD);
		GoldInfo(m_nGoldSelect);
		m_bTabSound = false;
	}

	/// <summary>
	/// Counts gold entries with nonzero nGuny and binds cards as the ball tab does. Each gold card
	/// is drawn with its list index itself, and no info is filled here; GoldTab or Start calls
	/// GoldInfo afterwards.
	/// </summary>
	public void InitMiddle_GOLD()
	{
		int i;
		int nGoldLength = 0;
		int slot = 0;
		for(i = 0; i < GunyCashData.GetInstance().m_stGunyExchangeList.Length; i++)
		{
			if(GunyCashData.GetInstance().m_stGunyExchangeList[i].nGuny == 0)
				continue;

			nGoldLength ++;
		}
		if(m_ScrollView[(int)eTabType.eGOLD].TemplatePrefab == null)
		{
			m_ScrollView[(int)eTabType.eGOLD].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}
		m_ScrollView[(int)eTabType.eGOLD].SetTemplate(nGoldLength, 1.3f);
		m_ScrollView[(int)eTabType.eGOLD].Init( nGoldLength, delegate(UIListItem item, int index )
		{
			m_GoldCard[slot] = item.Target.GetComponent<RewardCard>();
			
			m_GoldCard[slot].name = index.ToString();
			m_GoldCard[slot].transform.localScale = _templeteVec3;
			if(index == m_nGoldSelect)
			{
				
				m_GoldCard[slot].DrawShopCard(6, index, 0, this.gameObject, null);
				m_Select[1] = m_GoldCard[slot].Get_Cover();
				if(m_Select[1] != null)
				{
					m_Select[1].SetActive(true);
				}
				
			}
			else
			{
				m_GoldCard[slot].DrawShopCard(6, index, 0, this.gameObject, null);
				m_GoldCard[slot].Get_Cover().SetActive(false);
			}
			
			slot++;
			if(slot > 5)
			{
				slot = 0;
			}
		}, 1f );
		
		if(nGoldLength < 5)
		{
			m_ScrollView[(int)eTabType.eGOLD].enabled = false;
		}

	}

	/// <summary>
	/// Same highlight move as the ball tab, using m_Select slot 1, then refreshes the gold info.
	/// </summary>
	public void SelectMiddle_GOLD(GameObject _Button)
	{
		int nIndex = int.Parse(_Button.name);
		if(nIndex != m_nGoldSelect)
		{
			if(m_Select[1] != null)
				m_Select[1].SetActive(false);
			
			m_Select[1] = ObjectTools.findChild(_Button, "select", true);
			m_Select[1].SetActive(true);
		}

		GoldInfo(int.Parse(_Button.name));
	}

	/// <summary>
	/// The title shows the comma-formatted gold amount. The price is the entry's nCash, shown with
	/// the common_gold_3 sprite.
	/// </summary>
	void GoldInfo(int index)
	{
		if(m_bStart && !m_bTabSound)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		m_NameDesc[0].text = String.Format(BpTextResourceManager.GetInstance().GetStringWithKey("BUY_GOLD_TEXT1"), Utility.ChangeStringCommaFormat(GunyCashData.GetInstance().m_stGunyExchangeList[index].nGuny.ToString()));
		m_NameDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_GOLD_TEXT2");
		m_Price.text = Utility.ChangeStringCommaFormat(GunyCashData.GetInstance().m_stGunyExchangeList[index].nCash.ToString());
		m_PriceType.spriteName = string.Format("common_gold_3");

		m_nGoldSelect = index;
	}

	#endregion
	#region BAT TAB
	public void BatTab()
	{
		m_bTabSound = true;
		ChangeTab((int)eTabType.eBAT);
		BatInfo(m_nBatSelect);
		m_bTabSound = false;
	}

	/// <summary>
	/// Unlike the other tabs, the bat list length is the full m_stBatExchangeList length, with no
	/// entries skipped.
	/// </summary>
	public void InitMiddle_BAT()
	{
		int slot = 0;

		int BatLength = GunyCashData.GetInstance().m_stBatExchangeList.Length;

		if(m_ScrollView[(int)eTabType.eBAT].TemplatePrefab == null)
		{
			m_ScrollView[(int)eTabType.eBAT].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}
		m_ScrollView[(int)eTabType.eBAT].SetTemplate(BatLength, 1.3f);
		m_ScrollView[(int)eTabType.eBAT].Init( BatLength, delegate(UIListItem item, int index )
		{
			m_BatCard[slot] = item.Target.GetComponent<RewardCard>();
			
			m_BatCard[slot].name = index.ToString();
			m_BatCard[slot].transform.localScale = _templeteVec3;
			if(index == m_nBatSelect)
			{
				
				m_BatCard[slot].DrawShopCard(7, index, 0, this.gameObject, null);
				m_Select[2] = m_BatCard[slot].Get_Cover();
				if(m_Select[2] != null)
				{
					m_BatCard[slot].Get_Cover().SetActive(true);
				}
				
			}
			else
			{
				m_BatCard[slot].DrawShopCard(7, index, 0, this.gameObject, null);
				m_BatCard[slot].Get_Cover().SetActive(false);
			}
			
			slot++;
			if(slot > 5)
			{
				slot = 0;
			}
		}, 1f );
		
		if(BatLength < 5)
		{
			m_ScrollView[(int)eTabType.eBAT].enabled = false;
		}
	}

	/// <summary>
	/// Same highlight move as the other tabs, using m_Select slot 2, then refreshes the bat info.
	/// </summary>
	public void SelectMiddle_BAT(GameObject _Button)
	{
		int nIndex = int.Parse(_Button.name);
		if(nIndex != m_nBatSelect)
		{
			if(m_Select[2] != null)
				m_Select[2].SetActive(false);

			m_Select[2] = ObjectTools.findChild(_Button, "select", true);
			m_Select[2].SetActive(true);
		}

		BatInfo(int.Parse(_Button.name));
	}

	/// <summary>
	/// Price type 4 shows the common_gold_4 sprite, and every other type shows common_gold_3.
	/// BuyEvent checks type 4 against social points and type 1 against cash.
	/// </summary>
	void BatInfo(int index)
	{
		if(m_bStart && !m_bTabSound)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		m_NameDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text0", 
		                                                                          Utility.ChangeStringCommaFormat(GunyCashData.GetInstance().m_stBatExchangeList[index].nGuny.ToString()));
		m_NameDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text1");
		m_Price.text = Utility.ChangeStringCommaFormat(GunyCashData.GetInstance().m_stBatExchangeList[index].nCash.ToString());
		// Only price type 4 gets the common_gold_4 sprite.
		if(GunyCashData.GetInstance().m_stBatExchangeList[index].nPriceType == 4)
		{
			m_PriceType.spriteName = string.Format("common_gold_4");
		}
		else
		{
			m_PriceType.spriteName = string.Format("common_gold_3");
		}
		m_nBatSelect = index;
	}
	#endregion

	/// <summary>
	/// Removes the popup through its numeric key and turns back on the web view that Start switched
	/// off for the current view mode.
	/// </summary>
	public void CloseBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		PopupBox.GetInstance().DeletePopup(nNameKey);
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
		{
			if(NewShopPage.GetInstance().m_nMiddleTab != 0)
				NewShopPage.GetInstance().WebViewEnable(0);
		}
		else if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
		{
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
	}

	/// <summary>
	/// Does nothing while Net_Data reports the buttons locked. Otherwise it plays a sound, shows
	/// the indicator and acts on the current tab and selection.
	/// </summary>
	public void BuyBtn()
	{
		if(Net_Data.GetInstance().CheckButtonLocking())
			return ;

		// nMagu carries the price and eType the price-type code passed to the confirm popup.
		int nMagu = 0;
		int eType = 0;
		string strContent = string.Empty;
		string strButton = string.Empty;
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		Indicator.GetInstance().Active();
		switch(m_nSelectTab)
		{
		// The ball tab opens no confirm popup; it calls BuyEvent(1) straight away, as if the
		// purchase had been confirmed.
		case 0:
			nMagu = GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nPrice;
			eType = 3;

			if(Net_Data.GetInstance().m_nEventBuyCheck == 1)
			{
				if(GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nBounusCash <= 0)
				{
					strButton = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text4", 
						Utility.ChangeStringCommaFormat(string.Format("{0}", GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nCash))
						, Utility.ChangeStringCommaFormat(string.Format("{0}", GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nCash*2)));
				}
				else
				{
					strButton = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text2", 
						Utility.ChangeStringCommaFormat(string.Format("{0}", GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nCash))
						, GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nBounusCash
						, Utility.ChangeStringCommaFormat(string.Format("{0}", GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nCash*2 + GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nBounusCash)));	
				}
			}
			else
			{
				if(GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nBounusCash > 0)
				{
					strButton = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text5", 
						GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nBounusCash);
				}
				else
				{
					strButton = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_MAGUBALL_TEXT2");				
				}
			}

			strContent = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text18",
			                                                                  Utility.ChangeStringCommaFormat(string.Format("{0}", GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nCash)));
			BuyEvent(1);
			break;
		case 1:
			nMagu = GunyCashData.GetInstance().m_stGunyExchangeList[m_nGoldSelect].nCash;
			eType = GunyCashData.GetInstance().m_stGunyExchangeList[m_nGoldSelect].nPriceType;
			strButton = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_GOLD_TEXT2");
			strContent = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text19",
			                                                                  Utility.ChangeStringCommaFormat(string.Format("{0}", GunyCashData.GetInstance().m_stGunyExchangeList[m_nGoldSelect].nGuny)));
			// Opens the confirm popup. Its answer comes back to BuyEvent, where 0 means declined.
			PopupBox.GetInstance().SetPopupBox_TypeShop(6, m_nGoldSelect, nMagu, eType, strButton, strContent, new PopupCtrl.SelectIconDelegate(BuyEvent));
			break;
		case 2:
			nMagu = GunyCashData.GetInstance().m_stBatExchangeList[m_nBatSelect].nCash;
			eType = GunyCashData.GetInstance().m_stBatExchangeList[m_nBatSelect].nPriceType;
			strButton = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text13");
			strContent = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text20", GunyCashData.GetInstance().m_stBatExchangeList[m_nBatSelect].nGuny);
			PopupBox.GetInstance().SetPopupBox_TypeShop(7, m_nBatSelect, nMagu, eType, strButton, strContent, new PopupCtrl.SelectIconDelegate(BuyEvent));
			break;
		// A disabled discount item stops here. Otherwise the product ID, index, cash and price go
		// into Net_Data and the temporary cash-save request is sent with no confirm step.
		case (int)eTabType.eSPECIAL:
			if(GunyCashData.GetInstance().m_stBargainSaleList[m_nSpecialSelect].bEnable == false)
			{
				return ;
			}
			
			/////////////결제 모듈에 전송/////////////

			Net_Data.GetInstance().m_strExchangeKey = GunyCashData.GetInstance().m_stBargainSaleList[m_nSpecialSelect].strProductID;
			Net_Data.GetInstance().m_nExchangeKey = GunyCashData.GetInstance().m_stBargainSaleList[m_nSpecialSelect].nIndex;
			Net_Data.GetInstance().m_nExchangeCash = GunyCashData.GetInstance().m_stBargainSaleList[m_nSpecialSelect].nCash;
			Net_Data.GetInstance().m_nExchangePrice = GunyCashData.GetInstance().m_stBargainSaleList[m_nSpecialSelect].nPrice;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE);
			
			break;
		}


	}



	/// <summary>
	/// Runs the purchase that was confirmed (value not 0) for the current tab. The gold and bat
	/// tabs check the balance first and show a shortage popup instead of sending a request.
	/// </summary>
	void BuyEvent(int value)
	{
		if(value == 0)
			return;
		switch(m_nSelectTab)
		{
		case 0:
			// While m_bCash_Btn_Flag is set, a ball purchase is refused. It is set here just
			// before the request goes out.
			if(Net_Data.GetInstance().m_bCash_Btn_Flag == true)
				return ;
			if(!m_Paenl[0].gameObject.activeSelf)
			{
				return ;
			}
			Net_Data.GetInstance().m_bCash_Btn_Flag = true;
			Net_Data.GetInstance().m_strExchangeKey = GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].strPriceCode;
			Net_Data.GetInstance().m_nExchangeKey = m_nMaguSelect;
			Net_Data.GetInstance().m_nExchangeCash = GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nCash;
			Net_Data.GetInstance().m_nExchangePrice = GunyCashData.GetInstance().m_stCashPurchaseList[m_nMagu[m_nMaguSelect]].nPrice;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE);
			break;
		case 1:
			// Available cash is nCash minus nVirtualUseMagu. For example, nCash 500 with 120 in
			// use leaves 380, below a price of 400, so the shortage popup opens; its yes answer
			// switches to the ball tab.
			if((Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseMagu) < Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[m_nGoldSelect].nCash)
			{
				// The popup's placement arguments change when an upgrade effect or grade-up retry
				// popup is open, as the layering in Start does.
				if(UpGradeEffectPopup.pInstance != null)
				{
					string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_SORT_1");
					PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strContents, new PopupCtrl.SelectIconDelegate(ChangeTabToMaguball), -1, 3400, -720);
				}
				else if(GradeUpRetryPopup.pInstance != null)
				{
					string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_SORT_1");
					PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strContents, new PopupCtrl.SelectIconDelegate(ChangeTabToMaguball), -1, 3400, -720);
				}
				else
				{
					string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_SORT_1");
					PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strContents, new PopupCtrl.SelectIconDelegate(ChangeTabToMaguball), -1, -1, -500);
				}
				
				return;
			}
			// When the exchange request is sent, m_nExchangeCash holds the selected entry's
			// nIndex.
			Net_Data.GetInstance().m_nExchangeCash = m_nGoldSelect;
			Net_Data.GetInstance().m_nExchangeCash = GunyCashData.GetInstance().m_stGunyExchangeList[m_nGoldSelect].nIndex;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_EXCHANGECASH);
			break;
		case 2:
			// Price type 4 is checked against social points, and its shortage popup has no
			// callback. Type 1 is checked against available cash like the gold tab. Other types go
			// to the request unchecked.
			if(GunyCashData.GetInstance().m_stBatExchangeList[m_nBatSelect].nPriceType == 4)
			{
				if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialPoint < GunyCashData.GetInstance().m_stBatExchangeList[m_nBatSelect].nCash )
				{
					if(UpGradeEffectPopup.pInstance != null)
					{
						string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7");
						PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strContents, null, -1, 3400, -720);
					}
					else if(GradeUpRetryPopup.pInstance != null)
					{
						string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7");
						PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strContents, null, -1, 3400, -720);
					}
					else
					{
						string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7");
						// With no upgrade popup open, the social-point shortage uses a type-A
						// popup instead of the free popup.
						PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), strContents, "common2_icon_nono", string.Empty, null, 0, 0, false, false, 0, 0);
					}
					return;
				}
			}
			else if(GunyCashData.GetInstance().m_stBatExchangeList[m_nBatSelect].nPriceType == 1)
			{
				if((Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseMagu) < GunyCashData.GetInstance().m_stBatExchangeList[m_nBatSelect].nCash)
				{
					if(UpGradeEffectPopup.pInstance != null)
					{
						string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_SORT_1");
						PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strContents, new PopupCtrl.SelectIconDelegate(ChangeTabToMaguball), -1, 3400, -720);
					}
					else if(GradeUpRetryPopup.pInstance != null)
					{
						string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_SORT_1");
						PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strContents, new PopupCtrl.SelectIconDelegate(ChangeTabToMaguball), -1, 3400, -720);
					}
					else
					{
						string strContents = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_SORT_1");
						PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strContents, new PopupCtrl.SelectIconDelegate(ChangeTabToMaguball), -1, -1, -500);
					}

					return;
				}
			}
			// The server receives the bat entry's nIndex, not its list position.
			Net_Data.GetInstance().m_nSend_BuyBatIndex = GunyCashData.GetInstance().m_stBatExchangeList[m_nBatSelect].nIndex;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE);
			break;
		case (int)eTabType.eSPECIAL:	
			break;
		}
	}

	/// <summary>
	/// Callback of the shortage popups: a 0 answer is ignored, anything else shows the ball tab
	/// through the cached instance.
	/// </summary>
	public void ChangeTabToMaguball(int value)
	{
		if(value == 0)
			return ;

		PriceBuyPopup.GetInstance().MaguBallTab();
	}


	#region DISCOUNT
	/// <summary>
	/// Shows the discount tab with its remembered selection, suppressing the item sound as the
	/// other *Tab methods do.
	/// </summary>
	public void SpecialTab()
	{
		m_bTabSound = true;
		ChangeTab((int)eTabType.eSPECIAL);
		SpecialInfo(m_nSpecialSelect);
		m_bTabSound = false;
	}

	/// <summary>
	/// Builds the discount list only when items exist, loading the in-app item template once. Each
	/// bound card gets its bargain entry and is named with its list index, and only the selected
	/// card's light is on. DiscountItem_Selling calls this again after removing an item, so it
	/// rebuilds the list.
	/// </summary>
	public void InitMiddle_Special()
	{
		int nSpecialLength = GunyCashData.GetInstance().m_stBargainSaleList.Count;
		int slot_num = 0;
		
		if(nSpecialLength > 0)
		{

			if(m_ScrollView[(int)eTabType.eSPECIAL].TemplatePrefab == null)
			{
				m_ScrollView[(int)eTabType.eSPECIAL].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_market/InappItem");
			}
			
			m_ScrollView[(int)eTabType.eSPECIAL].SetTemplate(nSpecialLength, 1.3f);
			m_ScrollView[(int)eTabType.eSPECIAL].Init(nSpecialLength, delegate(UIListItem item, int index){
				
				m_DiscountItemInfoList[slot_num] = item.Target.GetComponent<InappItem>();
				m_DiscountItemInfoList[slot_num].name = index.ToString();
				

				m_DiscountItemInfoList[slot_num].SetItemInfo(
					GunyCashData.GetInstance().m_stBargainSaleList[index] );


				if(index == m_nSpecialSelect)
				{
					// The selected card's light is kept in the public highlight field.
					m_nDiscountItem_HighlightObj = m_DiscountItemInfoList[slot_num].GetSelectLight();
					if(m_nDiscountItem_HighlightObj != null)
					{
						m_DiscountItemInfoList[slot_num].GetSelectLight().SetActive(true);
					}
					
				}
				else
				{					
					m_DiscountItemInfoList[slot_num].GetSelectLight().SetActive(false);
				}
				
				slot_num++;
				if(slot_num > 5)
				{
					slot_num = 0;
				}
			}, 1.0f);
		}
		
		// Fewer than 5 items, including none, turns scrolling off.
		if(nSpecialLength < 5)
		{
			m_ScrollView[(int)eTabType.eSPECIAL].enabled = false;
		}

		if(m_nSpecialSelect != -1)
			SpecialInfo(m_nSpecialSelect);
	}

	/// <summary>
	/// Fills the labels from the bargain entry and stores the selection. It shows the quantity
	/// label and turns the buy blocker on when the entry is disabled, undoing what ChangeTab hid.
	/// </summary>
	public void SpecialInfo(int index)
	{
		if(m_bStart && !m_bTabSound)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

		m_NameDesc[0].text = GunyCashData.GetInstance().m_stBargainSaleList[index].strGoodsName_Long;
		m_NameDesc[1].text = GunyCashData.GetInstance().m_stBargainSaleList[index].strGoodsDesc;
		m_PriceType.spriteName = CB_Util.GetInstance().Get_PriceType(3);
		m_Price.text = Utility.GetPriceString(GunyCashData.GetInstance().m_stBargainSaleList[index].nPrice);
		
		m_nSpecialSelect = index;


		SetQuantityLabel(GunyCashData.GetInstance().m_stBargainSaleList[index].nQuantity);


		if(GunyCashData.GetInstance().m_stBargainSaleList[index].bEnable == false)
		{   
			m_DiscountItem_BuyButton_Block.SetActive(true);
		}
		else
		{
			m_DiscountItem_BuyButton_Block.SetActive(false);	
		}
	}
	
	/// <summary>
	/// The quantity label shows only for 1 to 9999. Both 0 and 10000 hide it.
	/// </summary>
	private void SetQuantityLabel(int number)
	{
		if(number > 0 && number < 10000)
		{
			m_DiscountItem_Quantity.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text67", number);
			m_DiscountItem_Quantity.gameObject.SetActive(true);
		}
		else
		{
			m_DiscountItem_Quantity.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// True only while the discount tab (index 3) is selected.
	/// </summary>
	public bool bSpecialShop()
	{
		return (m_nSelectTab == 3);
	}
	
	/// <summary>
	/// Records the sale of discount item nKey by lowering its quantity. While stock remains, the
	/// card and the label show the new count. At zero the item is disabled, its card closed, buying
	/// blocked and the entry removed, so every later item's index drops by one. For example,
	/// selling the last unit of item 2 turns item 3 into item 2.
	/// </summary>
	public void DiscountItem_Selling(int nKey)
	{
		// The cards are kept by recycled slot, each named by the list index it shows; the sold
		// item's card is the one of that name, none when it is scrolled out of the list.
		InappItem card = Array.Find(m_DiscountItemInfoList, c => c != null && c.name == nKey.ToString());
		GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity--;
		
		if(GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity > 0)
		{
			if(card != null)
				card.SetQuantity(GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity);
			SetQuantityLabel(GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity);
		}
		else
		{
			GunyCashData.GetInstance().m_stBargainSaleList[nKey].bEnable = false;
			if(card != null)
				card.CloseItem();
			m_DiscountItem_BuyButton_Block.SetActive(true);
			
			//////List move
			GunyCashData.GetInstance().m_stBargainSaleList.RemoveAt(nKey);
			
			// When items remain, the first item is selected and the list is rebuilt from the
			// shortened list. When none remain, the view returns to the ball tab, showing its
			// selected ball, and the discount tab is hidden.
			if( GunyCashData.GetInstance().m_stBargainSaleList.Count > 0 )
			{
				SpecialInfo(0);
				InitMiddle_Special();
			}
			else
			{
				MaguBallTab();
				
				m_TabSprite[3].gameObject.SetActive(false);
			}
		}
	}

	#endregion

}
