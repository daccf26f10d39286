/*
 * Drives an inventory screen with three tabs (cards and equipment, mix items, other items). It
 * copies matching slots from the user's item data into per-tab lists, then feeds them two per row
 * into recycled scroll rows and tracks which element is highlighted. ChangeTab sets m_nSelectTab,
 * which SelectCard and the Button_*_Send handlers branch on. SelectCard updates m_nCover and
 * m_nSelect, which the send handlers use to fill Network_Web.Net_Data before issuing web requests
 * or opening popups. Each tab's list is built on its first visit after enable, and Reflashed
 * rebuilds the visible tab. A promotion web view shared through Net_Data is created once and shown
 * or hidden around actions, gated by bWebCheck.
 */
using UnityEngine;
using System.Collections.Generic;

public class HaveItemPage : MonoBehaviour {

	/// <summary>
	/// Tab identifiers in display order; their integer values index m_TabButton, m_TabEffect,
	/// m_TabPanel, m_HaveNewIcon, m_nSelect and m_nCover.
	/// </summary>
	public enum TAB
	{
		CARD,
		MIX,
		ITEM,
		MAX
	}
	/// <summary>
	/// Root of the page; Reflashed moves it off to the side or back to the origin instead of
	/// deactivating it.
	/// </summary>
	public GameObject m_HaveItemPage =null;
	
	public UISprite[] m_TabButton = null;
	public GameObject[] m_TabEffect = null;
	public GameObject[] m_TabPanel = null;
	
	/// <summary>
	/// One scroll per tab: [0] cards, [1] mix items, [2] other items; each loads its row template
	/// on first use if none is assigned.
	/// </summary>
	public UIDraggablePanel2[] m_Scroll = null;
	
	/// <summary>
	/// Positions 0 and 1 receive the empty-state texts, 2 and 3 the tab header text, and the
	/// CardIntroText positions the selected element's name and description.
	/// </summary>
	public UILabel[] m_InboxText =null;
	/// <summary>
	/// Indexed by INVENT_GBUTTON; SelectCard, Select_Cover and InitHaveItem show or hide these
	/// masks to match the current selection.
	/// </summary>
	public GameObject[] m_InboxButtonMask = null;
	/// <summary>
	/// Per tab; hidden by SelectCard once a real element is selected on that tab.
	/// </summary>
	public GameObject[] m_EmptyDesc = null;
	
	public GameObject m_LeftPromotion = null;
	
	/// <summary>
	/// Only -1 lets WebEnableEvent bring the web view back; Start and ChangeHaveMix reset it to -1.
	/// </summary>
	public int m_BuyPopupKey = 0;
	
	/// <summary>
	/// Gate for WepView_Active and WepView_Disable: while false both do nothing. The button
	/// handlers clear it after hiding the view, and WebEnableEvent and WebDisableEvent set it
	/// again.
	/// </summary>
	public bool bWebCheck = true;
	
	private GameObject m_SelectObject = null;
	
	public int m_CustomKey = -1;
	
	/// <summary>
	/// Per tab, indexed by TAB: m_nCover is the position of the highlighted element in that tab's
	/// list, and m_nSelect is the matching stUseItem slot for cards and items (for mix it equals
	/// the position). -1 means nothing chosen yet; Start writes -1 and the Change* handlers turn it
	/// into 0 on the first visit.
	/// </summary>
	public int[] m_nSelect = new int[3];
	public int[] m_nCover = new int[3];
	public int m_nCardWearBoxKey = 0;
	public int m_nSelectTab = 0;

	/// <summary>
	/// Index 0 holds card and equipment entries, index 1 the other items; the item tab uses the
	/// literal 1, not TAB.ITEM. Drawing and selecting read only element [0]'s stUseItem array,
	/// while the list's Count equals the number of matching slots and is what the empty checks use.
	/// </summary>
	public List<Data_Base.UserInfo.ST_USERINFO>[] m_stHaveCardData = new List<Data_Base.UserInfo.ST_USERINFO>[2];
	/// <summary>
	/// Maps each list position to the stUseItem slot it came from, in the same order as the
	/// entries, so position 2 maps to slot 5 when slots 3 and 4 were skipped.
	/// </summary>
	private List<int>[] m_nHavCardName = new List<int>[2];
	
	public GameObject[] m_HaveNewIcon = null;

	/// <summary>
	/// Pools for the recycled scroll rows. The Init callbacks fill them round-robin, wrapping after
	/// 7, 6 and 7 entries, so these sizes must match those wrap limits.
	/// </summary>
	private HaveItemList[] m_HaveCardList = new HaveItemList[7];
	private HaveItemList[] m_HaveMixList = new HaveItemList[6];
	private HaveItemList[] m_HaveItemList = new HaveItemList[7];

	/// <summary>
	/// Per tab, whether its list has been built since the last OnEnable; the Change* handlers use
	/// it to build a tab only on its first visit.
	/// </summary>
	private bool[] m_bStartTab = new bool[3]; 
	
	public static HaveItemPage pInstance = null; 
    /// <summary>
    /// Finds the scene instance on the first call and caches it; OnDestroy clears the cache so a
    /// later call searches again.
    /// </summary>
    public static HaveItemPage GetInstance() 
	{
	    if( pInstance == null)
	    {				
	        pInstance = FindObjectOfType(typeof (HaveItemPage)) as HaveItemPage;
	    }

	    return pInstance; 
	}
	
	void OnDestroy() 
	{
		pInstance = null; 		
	}

	void OnEnable()
	{
		// bEnable is cleared in OnDisable, so this setup runs once on each enable of the
		// component, including later re-enables.
		if (bEnable)
			return;
		bEnable = true;
		
		// Clearing these makes every tab rebuild its list the first time it is opened after this
		// enable.
		for (int i = 0; i < m_bStartTab.Length; i++)
			m_bStartTab[i] = false;

		Frame_Top.GetInstance().InitFrameTop(9);
		LeftPromotion();

		Util.PopupBox.GetInstance().DeletePopupAll();
	}
	
	/// <summary>
	/// Number of occupied mix slots from the last InitHaveMix; SelectCard and Button_0_Send treat 0
	/// as an empty mix tab.
	/// </summary>
	private int MixCnt = 0;
	private int m_nHaveCardCnt = 0;
	private int m_nHaveMixCnt = 0;
	private int m_nHaveItemCnt = 0;
	
	/// <summary>
	/// Set by OnEnable and cleared by OnDisable.
	/// </summary>
	bool bEnable;


	/// <summary>
	/// The per-tab lists must be allocated here before any Init or SelectCard runs, since both read
	/// them. The tab requested through MenuDirector.m_HaveItemPageTab is built and its new-item
	/// flag is cleared both in memory and in PlayerPrefs; an unknown value falls back to the card
	/// tab.
	/// </summary>
	void Start () {
		Director.MenuDirector.GetInstance().m_nShopStart[2] = -1;
		CB_Util.GetInstance().LabelManegement(gameObject, "HaveItemPage_label0", 11);

		m_BuyPopupKey = -1;

		m_stHaveCardData[0] = new List<Data_Base.UserInfo.ST_USERINFO>();
		m_stHaveCardData[1] = new List<Data_Base.UserInfo.ST_USERINFO>();

		m_nHavCardName[0] = new List<int>();
		m_nHavCardName[1] = new List<int>();

		for (int i = 0; i < m_nSelect.Length; ++i) {
			m_nSelect[i] = -1;
			m_nCover[i] = -1;
		}

		UIManager.ViewManager.GetInstance().m_nSubPrevView = UIManager.eMANU.ITEM;
		
		m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].GetComponent<UISprite>().GrayScale(true);
		m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].GetComponent<UISprite>().GrayScale(true);
		m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.CHANGE].GetComponent<UISprite>().GrayScale(true);

		ObjectTools.findChild<UILabel>(m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.WEAR].gameObject, "ChangeCard", true).text = BpTextResourceManager.GetInstance().GetStringWithKey("cardchange_text1");
		ObjectTools.findChild<UILabel>(m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.CHANGE].gameObject, "ChangeCard", true).text = BpTextResourceManager.GetInstance().GetStringWithKey("cardchange_text1");

		if (Director.MenuDirector.GetInstance ().m_HaveItemPageTab == (int)TAB.CARD) {
			InitHaveCard ();

			Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.CARD] = false;
			PlayerPrefs.SetInt("m_bNewIcon_HaveItem[" + (int)TAB.CARD + "]",0);
		} else if (Director.MenuDirector.GetInstance().m_HaveItemPageTab == (int)TAB.MIX) {
			Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.MIX] = false;
			PlayerPrefs.SetInt("m_bNewIcon_HaveItem[" + (int)TAB.MIX+ "]",0);
		} else if (Director.MenuDirector.GetInstance().m_HaveItemPageTab == (int)TAB.ITEM) {
			InitHaveItem ();

			Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.ITEM] = false;
			PlayerPrefs.SetInt("m_bNewIcon_HaveItem[" + (int)TAB.ITEM+ "]",0);
		} else {
			Director.MenuDirector.GetInstance().m_HaveItemPageTab = (int)TAB.CARD;
			InitHaveCard ();
		}

		// When the mix tab is disabled, its button is hidden and the item button takes its
		// position, closing the gap.
		if (Network_Web.Net_Data.GetInstance ().m_nHaveMixTap == 1) {
			if (Director.MenuDirector.GetInstance ().m_HaveItemPageTab == (int)TAB.MIX) {
				InitHaveMix();
			}
		} else {
			m_TabButton[(int)TAB.MIX].gameObject.SetActive(false);
			m_TabButton[(int)TAB.ITEM].transform.localPosition = m_TabButton[(int)TAB.MIX].transform.localPosition;
		}

		m_HaveNewIcon[(int)TAB.CARD].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.CARD]);
		m_HaveNewIcon[(int)TAB.MIX].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.MIX]);
		m_HaveNewIcon[(int)TAB.ITEM].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.ITEM]);

		// ChangeTab must run before SelectCard, because SelectCard branches on the m_nSelectTab it
		// sets.
		ChangeTab (Director.MenuDirector.GetInstance ().m_HaveItemPageTab);
		
		SelectCard (0);

		// The request is consumed: the next opening defaults to the card tab unless someone sets
		// it again.
		Director.MenuDirector.GetInstance ().m_HaveItemPageTab = (int)TAB.CARD;
		
		m_LeftPromotion.SetActive(true);
		Indicator.GetInstance().setMainVisible(false);
		
		// Net_Data keeps this flag across openings, so the delayed one-second show happens only
		// once; later openings rely on WebEnableEvent.
		if (!Network_Web.Net_Data.GetInstance().m_bLeftPromotion)
		{
			Network_Web.Net_Data.GetInstance().m_bLeftPromotion = true;
			Invoke("WepView_Active", 1f);
		}
	}
	
	/// <summary>
	/// Scans every stUseItem slot and copies those that pass the card check (nType 0) or, failing
	/// that, the equipment check (nType 1) into consecutive positions of one ST_USERINFO. It
	/// records each source slot in m_nHavCardName and counts matches in nSlot. The scroll then
	/// shows two entries per row.
	/// </summary>
	public void InitHaveCard()
	{
		Data_Base.UserInfo.ST_USERINFO	userInfo;
		int nMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot;
		int[]		idx = new int[2];
		int[]		icon = new int[2];
		int[]		nName = new int[2];
		int[]		nCnt = new int[2];
		int[]		nCnt2 = new int[2];
		int nSlot = 0;
		int rowCount = 0;
		int select = -1;

		string[]	strName = new string[2];
		
		userInfo = new Data_Base.UserInfo.ST_USERINFO();

		m_nHaveCardCnt = 0;	
		m_stHaveCardData[(int)TAB.CARD].Clear();
		userInfo.Clear();
		m_nHavCardName[(int)TAB.CARD].Clear();

		for (int i=0; i<nMax; ++i) {
			if (Util.Utility.GetInstance().DB_Use_CardItemCheck(i, true))	{
				userInfo.stUseItem[nSlot].nCount = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount;
				userInfo.stUseItem[nSlot].nIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
				userInfo.stUseItem[nSlot].nSerialIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nSerialIdx;
				userInfo.stUseItem[nSlot].nSlot = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nSlot;
				userInfo.stUseItem[nSlot].nType = 0;

				m_nHavCardName[(int)TAB.CARD].Add(i);
				nSlot++;
				m_nHaveCardCnt++;
				m_stHaveCardData[(int)TAB.CARD].Add(userInfo);
			} else if (Util.Utility.GetInstance().DB_Use_EquipItemCheck(i, true)) {
				userInfo.stUseItem[nSlot].nCount = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount;
				userInfo.stUseItem[nSlot].nIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
				userInfo.stUseItem[nSlot].nSerialIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nSerialIdx;
				userInfo.stUseItem[nSlot].nSlot = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nSlot;
				userInfo.stUseItem[nSlot].nType = 1;

				m_nHavCardName[(int)TAB.CARD].Add(i);
				nSlot++;
				m_nHaveCardCnt++;
				m_stHaveCardData[(int)TAB.CARD].Add(userInfo);
			}
		}
		
		// Rows for two entries per row, that is nSlot / 2 rounded up: 5 entries give 3 rows, 4
		// give 2, none give 0.
		if (nSlot == 0) {
			rowCount = 0;
		} else if (nSlot <= 2) {
			rowCount = 1;
		} else {
			if (nSlot % 2 == 0) {
				rowCount = nSlot / 2;
			} else {
				rowCount = nSlot / 2 + 1;
			}
		}

		// The floor of 7 adds empty rows when entries are few, so 5 entries still produce 7 rows;
		// rows past the last entry are drawn empty below.
		if (rowCount < 7) {
			rowCount = 7;
		}

		int index = 0;
		if (m_Scroll[0].TemplatePrefab == null) {
			m_Scroll[0].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/HaveItemList");
		}
		// Called as each row item is bound: readIndex is the row, whose left entry is position
		// readIndex*2 and right entry readIndex*2+1. With nSlot 7, row 3 holds positions 6 and 7,
		// and only the left one is real.
		m_Scroll[0].Init(rowCount, delegate(UIListItem item, int readIndex) {
			m_HaveCardList[index] = item.Target.GetComponent<HaveItemList>();
			m_HaveCardList[index].transform.name = readIndex.ToString();
			m_HaveCardList[index].transform.localScale = Vector3.one;

			// When the list is empty, idx[0] is not reassigned, so the lookups below use its
			// previous value.
			nCnt[0] = 0;
			if (m_stHaveCardData[(int)TAB.CARD].Count > 0) {
				idx[0] = m_stHaveCardData[(int)TAB.CARD][0].stUseItem[readIndex*2].nIdx;
				nCnt[0] = m_stHaveCardData[(int)TAB.CARD][0].stUseItem[readIndex*2].nCount;
			}
			nName[0] = readIndex * 2;
			strName[0] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [0]].strName;
			icon[0] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [0]].nIcon;
			nCnt2[0] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [0]].nCount;

			// select tells the row which entry to highlight: CARD by default, FIRST or SECOND when
			// that entry's item index equals the item index at this tab's m_nCover. The comparison
			// is by item index, not position.
			select = (int)EnumList.CARD_SELECT.CARD;

			if (nName[0] < nSlot) {
				if (readIndex * 2 + 1 < nSlot) {
					idx[1] = m_stHaveCardData[(int)TAB.CARD][0].stUseItem[readIndex*2+1].nIdx;
					nName[1] = readIndex * 2 + 1;
					strName[1] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [1]].strName;
					icon[1] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [1]].nIcon;
					nCnt[1] = m_stHaveCardData[(int)TAB.CARD][0].stUseItem[readIndex*2+1].nCount;
					nCnt2[1] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [1]].nCount;

					// m_nCover is checked first because -1 would be an invalid index into
					// stUseItem.
					if (m_nCover[(int)TAB.CARD] > -1) {
						if (m_stHaveCardData[(int)TAB.CARD][0].stUseItem.Length > 0) {
							if (idx [0] == m_stHaveCardData [(int)TAB.CARD] [0].stUseItem [m_nCover [(int)TAB.CARD]].nIdx) {
								select = (int)EnumList.CARD_SELECT.FIRST;
							}

							if (idx [1] == m_stHaveCardData [(int)TAB.CARD] [0].stUseItem [m_nCover [(int)TAB.CARD]].nIdx) {
								select = (int)EnumList.CARD_SELECT.SECOND;
							}
						}
					}
				} else {
					if (m_nCover [(int)TAB.CARD] > -1) {
						if (m_stHaveCardData [(int)TAB.CARD] [0].stUseItem.Length > 0) {
							if (idx [0] == m_stHaveCardData [(int)TAB.CARD] [0].stUseItem [m_nCover [(int)TAB.CARD]].nIdx) {
								select = (int)EnumList.CARD_SELECT.FIRST;
							}
						}
					}

					idx[1] = -1;
					nName[1] = -1;
					strName[1] = string.Empty;
					icon[1] = -1;
					nCnt[1] = -1;
					nCnt2[1] = -1;
				}
				
				// A row with only a left entry passes the left entry's data twice; idx[1] being -1
				// is what tells the two cases apart.
				if (idx[1] != -1)
					m_HaveCardList[index].DrawCard (true,
				                                2, idx[0], nCnt[0], nName[0],
				                                2, idx[1], nCnt[1], nName[1], gameObject, select);
				else
					m_HaveCardList[index].DrawCard (true,
					                                2, idx[0], nCnt[0], nName[0],
					                                2, idx[0], nCnt[0], nName[0], gameObject, select);
			} else {
				// Rows beyond the last entry, added by the 7-row floor, are cleared.
				m_HaveCardList[index].InitEmptyHaveCard ();
			}
			
			++index;
			
			// Wraps into the 7-entry m_HaveCardList pool, so the pool slot, not readIndex, decides
			// which component is overwritten.
			if (index > 6)
				index = 0;
		}, 1f);
	}

	
	/// <summary>
	/// Counts occupied mix slots (nIdx above -1) but then reads stMixItem by display position
	/// 0..nSlot-1, so it relies on occupied slots being the first entries. MixCnt keeps the count
	/// for SelectCard and Button_0_Send.
	/// </summary>
	public void InitHaveMix()
	{
		Data_Base.Database.ST_MIXITEM_INFO	tempData;
		Data_Base.Database.ST_MIXITEM_INFO	tempData2;
		
		int i = 0;
		int[] idx = new int[2];
		int		nSlot = 0;
		int		nRow = 0;

		m_nHaveMixCnt = 0;
		
		for (i=0; i<Data_Base.UserInfo.GetInstance().MIX_ITEM_SLOT_MAX; ++i) {
			if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stMixItem[i].nIdx >-1) {
				m_nHaveMixCnt++;
				nSlot++;
			}
		}
		
		if (nSlot == 0) {
			nRow = 0;
		} else if (nSlot <= 2) {
			nRow = 1;
		} else {
			if (nSlot % 2 == 0) {
				nRow = nSlot / 2;
			} else {
				nRow = nSlot / 2 + 1;
			}
		}

		MixCnt = nSlot;
		
		// The floor here is 6 rows, matching the 6-entry m_HaveMixList pool.
		if (nRow < 6) {
			nRow = 6;
		}

		int index = 0;
		if (m_Scroll[1].TemplatePrefab == null) {
			m_Scroll[1].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/HaveItemList");
		}
		// Same two-per-row scheme as the card tab: idx holds the left and right positions for this
		// row.
		m_Scroll[1].Init (nRow, delegate(UIListItem item, int readIndex) {
			m_HaveMixList[index] = item.Target.GetComponent<HaveItemList>();
			
			m_HaveMixList[index].name = readIndex.ToString();
			m_HaveMixList[index].transform.localScale = Vector3.one;
			
			idx[0] = readIndex*2;
			idx[1] = readIndex*2 + 1;

			if (idx[0] < nSlot) {
				tempData = Data_Base.Database.GetInstance ().GetMixItemInfo ( Data_Base.UserInfo.GetInstance ().m_stUserInfo.stMixItem [idx [0]].nIdx);

				// If the lookup returns nIndex -1, the recycled row is left as it was.
				if (tempData.nIndex != -1) {
					
					if (idx[1] < nSlot) {
						tempData2 = Data_Base.Database.GetInstance ().GetMixItemInfo (Data_Base.UserInfo.GetInstance ().m_stUserInfo.stMixItem [idx [1]].nIdx);
						
						m_HaveMixList[index].InitMixCard (tempData, tempData2, idx, m_nSelect[(int)TAB.MIX], gameObject);
					} else {
						// A right-side -1 marks a single-entry row, and tempData is passed twice
						// to fill both arguments.
						idx[1] = -1;
						m_HaveMixList[index].InitMixCard (tempData, tempData, idx, m_nSelect[(int)TAB.MIX], gameObject);
					}
				}
			}else {
				m_HaveMixList[index].InitMixEmptyCard ();
			}
			
			++index;
			
			if (index > 5)
				index = 0;
		}, 1f);
		
		// Reselects only when the mix tab is on screen, since SelectCard acts on whatever
		// m_nSelectTab says.
		if (m_nSelectTab == (int)TAB.MIX) {
			SelectCard (m_nCover[(int)TAB.MIX]);
		}
	}
	
	/// <summary>
	/// Builds the item tab from the slots that pass neither the card check nor the equipment check,
	/// storing the source slot index i in nSlot. The row math (floor 7), the 7-entry wrap and the
	/// highlight logic mirror InitHaveCard, with DrawCard's first argument false.
	/// </summary>
	public void InitHaveItem()
	{
		Data_Base.UserInfo.ST_USERINFO	itemInfo;
		
		int nMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot;
		
		int[] idx = new int[2];
		int[] icon = new int[2];
		int[] nName = new int[2];
		int[] Cnt = new int[2];
		int nSlot = 0;
		int rowCount = 0;
		m_nHaveCardCnt = 0;

		int	select = 0;

		string[] strName = new string[2];
		
		itemInfo = new Data_Base.UserInfo.ST_USERINFO();

		m_stHaveCardData[1].Clear();
		itemInfo.Clear();
		m_nHavCardName[1].Clear();
		
		for (int i=0; i<nMax; ++i) {
			if (!Util.Utility.GetInstance().DB_Use_CardItemCheck(i, true) && !Util.Utility.GetInstance().DB_Use_EquipItemCheck(i, true))	{
				itemInfo.stUseItem[nSlot].nCount = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nCount;
				itemInfo.stUseItem[nSlot].nIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
				itemInfo.stUseItem[nSlot].nSerialIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nSerialIdx;
				itemInfo.stUseItem[nSlot].nSlot = i;
				
				m_nHavCardName[1].Add(i);
				nSlot++;
				m_nHaveItemCnt++;
				m_stHaveCardData[1].Add(itemInfo);
			}
		}
		
		if (nSlot == 0) {
			rowCount = 0;
		} else if (nSlot <= 2) {
			rowCount = 1;
		} else {
			if (nSlot % 2 == 0) {
				rowCount = nSlot / 2;
			} else {
				rowCount = nSlot / 2 + 1;
			}
		}

		if (rowCount < 7) {
			rowCount = 7;
		}

		int index = 0;
		
		if (m_Scroll[2].TemplatePrefab == null) {
			m_Scroll[2].TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/HaveItemList");
		}
		m_Scroll[2].Init (rowCount, delegate(UIListItem item, int readIndex) {
			m_HaveItemList[index] = item.Target.GetComponent<HaveItemList>();
			m_HaveItemList[index].transform.name = readIndex.ToString();
			m_HaveItemList[index].transform.localScale = Vector3.one;

			// As on the card tab, idx[0] keeps its previous value when the list is empty.
			if (m_stHaveCardData[1].Count > 0) {
				idx[0] = m_stHaveCardData[1][0].stUseItem[readIndex*2].nIdx;
				Cnt[0] = m_stHaveCardData[1][0].stUseItem[readIndex*2].nCount;
			}
			
			nName[0] = readIndex*2;
			strName[0] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [0]].strName;
			icon[0] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [0]].nIcon;

			select = (int)EnumList.CARD_SELECT.CARD;

			if (nName[0] < nSlot) {
				if (readIndex * 2 + 1 < nSlot) {
					idx[1] = m_stHaveCardData[1][0].stUseItem[readIndex*2+1].nIdx;
					nName[1] = readIndex * 2 + 1;
					strName[1] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [1]].strName;
					icon[1] = Data_Base.Database.GetInstance ().m_stUseItemInfo [idx [1]].nIcon;
					Cnt[1] = m_stHaveCardData[1][0].stUseItem[readIndex*2+1].nCount;

					if (m_nCover[(int)TAB.ITEM] > -1) {
						if (m_stHaveCardData[1][0].stUseItem.Length > 0) {
							if (idx [0] == m_stHaveCardData [1] [0].stUseItem [m_nCover [(int)TAB.ITEM]].nIdx) {
								select = (int)EnumList.CARD_SELECT.FIRST;
							}
							
							if (idx [1] == m_stHaveCardData [1] [0].stUseItem [m_nCover [(int)TAB.ITEM]].nIdx) {
								select = (int)EnumList.CARD_SELECT.SECOND;
							}
						}
					}
				} else {
					idx[1] = -1;
					nName[1] = -1;
					strName[1] = string.Empty;
					icon[1] = -1;
					Cnt[1] = -1;
					
					if (m_nCover[(int)TAB.ITEM] > -1) {
						if (m_stHaveCardData[1][0].stUseItem.Length > 0) {
							if (idx [0] == m_stHaveCardData [1] [0].stUseItem [m_nCover [(int)TAB.ITEM]].nIdx) {
								select = (int)EnumList.CARD_SELECT.FIRST;
							}
						}
					}
				}
				
				if (idx[1] != -1) {
					m_HaveItemList[index].DrawCard (false,
					                                2, idx[0], Cnt[0], nName[0],
					                                2, idx[1], Cnt[1], nName[1], gameObject, select);
				} else {
					m_HaveItemList[index].DrawCard (false,
					                                2, idx[0], Cnt[0], nName[0],
					                                2, idx[0], Cnt[0], nName[0], gameObject, select);
				}
			} else {
				m_HaveItemList[index].InitEmptyHaveItem ();
			}
			
			++index;
			
			if (index > 6)
				index = 0;
		}, 1f);
		
		// With no items, the USE and SELL masks are shown and the info texts switch to the
		// empty-state strings.
		if (m_stHaveCardData[1].Count <= 0) {
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].SetActive(true);
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].SetActive(true);
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.WEAR].SetActive(false);
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.CHANGE].SetActive(false);
			
			m_InboxText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text2");
			m_InboxText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text3");
		}
	}
	
	/// <summary>
	/// Builds the card list on the first visit since enable and shows the tab. It defaults the
	/// selection to position 0 and clears the new-item flag in memory, on the icon and in
	/// PlayerPrefs. It then reselects the covered element so the highlight and info panel match.
	/// </summary>
	public void ChangeHaveCard()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);	
		
		if (!m_bStartTab[(int)TAB.CARD]) {
			m_bStartTab[(int)TAB.CARD] = true;
			InitHaveCard ();
		}
		
		ChangeTab (0);
		
		if (m_nSelect[(int)TAB.CARD] == -1) {
			m_nSelect[(int)TAB.CARD] = 0;
			m_nCover[(int)TAB.CARD] = 0;
		}

		Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.CARD] = false;
		m_HaveNewIcon[(int)TAB.CARD].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.CARD]);
		PlayerPrefs.SetInt("m_bNewIcon_HaveItem[" + (int)TAB.CARD + "]",0);

		SelectCard (m_nCover[(int)TAB.CARD]);
		m_InboxText[3].text = m_InboxText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text0");
	}
	
	/// <summary>
	/// Same sequence as ChangeHaveCard for the mix tab; it also resets m_BuyPopupKey to -1 so
	/// WebEnableEvent can show the web view again.
	/// </summary>
	public void ChangeHaveMix()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);	
		
		if (!m_bStartTab[(int)TAB.MIX]) {
			m_bStartTab[(int)TAB.MIX] = true;
			InitHaveMix ();
		}
		
		ChangeTab (1);

		Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.MIX] = false;
		m_HaveNewIcon[(int)TAB.MIX].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.MIX]);
		PlayerPrefs.SetInt("m_bNewIcon_HaveItem[" + (int)TAB.MIX + "]",0);

		if (m_nSelect[(int)TAB.MIX] == -1) {
			m_nSelect[(int)TAB.MIX] = 0;
			m_nCover[(int)TAB.MIX] = 0;
		}
		
		SelectCard (m_nCover[(int)TAB.MIX]);
		
		m_BuyPopupKey = -1;
		m_InboxText[3].text = m_InboxText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text1");
	}
	
	/// <summary>
	/// Same sequence as ChangeHaveCard for the item tab.
	/// </summary>
	public void ChangeHaveItem()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);	
		
		if (!m_bStartTab[(int)TAB.ITEM]) {
			m_bStartTab[(int)TAB.ITEM] = true;
			InitHaveItem ();
		}
		
		ChangeTab (2);

		Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.ITEM] = false;
		m_HaveNewIcon[(int)TAB.ITEM].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[(int)TAB.ITEM]);
		PlayerPrefs.SetInt("m_bNewIcon_HaveItem[" + (int)TAB.ITEM + "]",0);

		if (m_nSelect[(int)TAB.ITEM] == -1) {
			m_nSelect[(int)TAB.ITEM] = 0;
			m_nCover[(int)TAB.ITEM] = 0;
		}
		
		SelectCard (m_nCover[(int)TAB.ITEM]);
		
		m_InboxText[3].text = m_InboxText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text0");
	}
	
	/// <summary>
	/// Resets every tab to its idle sprite and hides its effect and panel, then highlights the
	/// chosen one. index must be a valid position, and m_TabEffect and m_TabPanel must be at least
	/// as long as m_TabButton.
	/// </summary>
	public void ChangeTab(int index)
	{
		for (int i = 0; i < m_TabButton.Length; i++) {
			m_TabButton[i].spriteName = string.Format ("common_tab_btn_1");
			m_TabEffect[i].SetActive(false);
			m_TabPanel[i].SetActive(false);
		}

		m_TabButton[index].spriteName = string.Format ("common_tab_btn_2");
		m_TabEffect[index].SetActive (true);
		m_TabPanel[index].SetActive (true);

		m_nSelectTab = index;
	}
	
	/// <summary>
	/// The button's name must be the numeric list position, since int.Parse throws on anything
	/// else; the three Select handlers differ only in the sound they play.
	/// </summary>
	public void SelectHaveCard(GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);	
		
		int index = int.Parse (_Button.name);
		
		SelectCard (index);
	}
	
	public void SelectHaveMix(GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);	
		
		int index = int.Parse (_Button.name);

		SelectCard (index);
	}
	
	public void SelectHaveItem(GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);	
		
		int index = int.Parse (_Button.name);
		
		SelectCard (index);
	}

	/// <summary>
	/// Sums owned counts in three groups of item indexes, weighting each group's first index by 1,
	/// second by 3 and third by 5, and returns true once any group reaches 10. For example, 2 of
	/// index 12 and 1 of index 13 give 2*3 + 1*5 = 11, so true; 9 of index 11 alone give 9, so
	/// false. Groups are tested separately, so 5 in one group and 5 in another is still false.
	/// </summary>
	bool Checking_ChangeCard()
	{
		int		nMax 			   = Data_Base.UserInfo.GetInstance().m_stUserInfo.nCnt_UseItemSlot;
		int     count              = 0;
		
		int		card9count   = 0;
		int		card18count   = 0;
		int		card27count  = 0;
		
		for(count = 0; count < nMax; ++count)
		{
			switch(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nIdx)
			{
				case 11: card9count  += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount; break;
				case 12: card9count  += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount * 3; break;
				case 13: card9count  += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount * 5; break;
					
				case 101: card18count += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount; break;
				case 102: card18count += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount * 3; break;
				case 103: card18count += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount * 5; break;
					
				case 105: card27count += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount; break;
				case 106: card27count += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount * 3; break;
				case 107: card27count += Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[count].nCount * 5; break;
			}
		}
		
		if (card9count >= 10)
			return true;
		if (card18count >= 10)
			return true;
		if (card27count >= 10)
			return true;
		
		return false;
	}

	/// <summary>
	/// Highlights position index on the current tab, fills the name and description labels and
	/// decides which button masks are shown. On the card and item tabs, an index at or past the end
	/// falls back to 0; the recursion ends because the list is known not to be empty there.
	/// </summary>
	public void SelectCard(int index) {
		if (m_nSelectTab == (int)TAB.CARD) {
			// An empty card list shows the empty-state texts and leaves the selection fields
			// untouched.
			if (m_stHaveCardData[(int)TAB.CARD].Count <= 0) {
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].SetActive(true);
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].SetActive(false);
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.WEAR].SetActive(false);
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.CHANGE].SetActive(true);
				
				m_InboxText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text2");
				m_InboxText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text3");
				return;
			}
			
			if (index >= m_stHaveCardData[(int)TAB.CARD].Count) {
				SelectCard(0);
				return;
			}
			
			m_EmptyDesc [(int)TAB.CARD].SetActive(false);
			
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].SetActive(false);
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].SetActive(false);

			// Which of the WEAR and CHANGE masks shows depends on whether some group reached the
			// threshold in Checking_ChangeCard.
			if (Checking_ChangeCard()) {
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.WEAR].SetActive(true);
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.CHANGE].SetActive(false);
			} else {
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.WEAR].SetActive(false);
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.CHANGE].SetActive(true);
			}
			
			// Negative indexes pass the range check above and are clamped here, before any array
			// access.
			if (index < 0)
				index = 0;

			
			int nItemIdx = m_stHaveCardData[(int)TAB.CARD] [0].stUseItem [index].nIdx;
			
			for(int i = 0; i < m_HaveCardList.Length; ++i)
			{
				if (m_HaveCardList[i] != null)
					m_HaveCardList[i].SelectActive(index);
			}
			
			m_nCover[(int)TAB.CARD] = index;
			
			// m_nSelect receives the source stUseItem slot of this position, not the position
			// itself.
			if (m_nHavCardName[(int)TAB.CARD].Count > 0) {
				m_nSelect[(int)TAB.CARD] = m_nHavCardName[(int)TAB.CARD][index];
			}

			if (m_nSelect[(int)TAB.CARD] < 0) {
				m_nSelect[(int)TAB.CARD] = 0;
			}

			m_InboxText[(int)EnumList.CardIntroText.C_TermsName].text = Data_Base.Database.GetInstance().m_stUseItemInfo [nItemIdx].strName;
			m_InboxText[(int)EnumList.CardIntroText.C_TermsName].text = string.Format("[ff6600]{0}", m_InboxText[(int)EnumList.CardIntroText.C_TermsName].text, m_stHaveCardData[(int)TAB.CARD][0].stUseItem[index].nCount);
			m_InboxText[(int)EnumList.CardIntroText.C_TermsDescription].text = Data_Base.Database.GetInstance ().m_stUseItemInfo [nItemIdx].strDesc;
			m_InboxText[(int)EnumList.CardIntroText.C_TermsDescription].text = Util.Utility.GetInstance().ChangeStringColorFormat(m_InboxText[(int)EnumList.CardIntroText.C_TermsDescription].text);
		} else if (m_nSelectTab == (int)TAB.MIX) {
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].SetActive(false);
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].SetActive(true);
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.WEAR].SetActive(false);
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.CHANGE].SetActive(false);
			
			// MixCnt stays 0 until InitHaveMix has counted entries, so the mix tab shows the empty
			// state before its first build.
			if (MixCnt<=0) {
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].SetActive(true);
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].SetActive(true);

				m_InboxText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text4");
				m_InboxText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text5");
				return;
			}
			
			m_EmptyDesc [(int)TAB.MIX].SetActive(false);
			
			m_InboxButtonMask [(int)EnumList.INVENT_GBUTTON.USE].SetActive(false);
			m_InboxButtonMask [(int)EnumList.INVENT_GBUTTON.SELL].SetActive(true);
			
			if (index < 0)
				index = 0;
			for(int i = 0; i < m_HaveMixList.Length; ++i)
			{
				if (m_HaveMixList[i] != null)
					m_HaveMixList[i].SelectActive(index);
			}
			
			m_nCover[(int)TAB.MIX] = index;
			m_nSelect[(int)TAB.MIX] = index;
			
			// stMixItem is read at the display position, the same assumption InitHaveMix makes
			// about occupied slots.
			Data_Base.Database.ST_MIXITEM_INFO mixInfo = Data_Base.Database.GetInstance ().GetMixItemInfo ( Data_Base.UserInfo.GetInstance ().m_stUserInfo.stMixItem [index].nIdx);
			m_InboxText[(int)EnumList.CardIntroText.C_TermsName].text = string.Format("[ff6600]{0}", mixInfo.strName);
			// The description ends with (owned/required), where owned comes from
			// GetMixItemCheckPlayer and required from nNumber, for example (3/5).
			m_InboxText[(int)EnumList.CardIntroText.C_TermsDescription].text = string.Format("({0}/{1})", GetMixItemCheckPlayer(mixInfo), mixInfo.nNumber);
			m_InboxText[(int)EnumList.CardIntroText.C_TermsDescription].text = string.Format("{0} {1}", mixInfo.strDesc2, m_InboxText[(int)EnumList.CardIntroText.C_TermsDescription].text);
		} else if (m_nSelectTab == (int)TAB.ITEM) {
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.WEAR].SetActive(false);
			m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.CHANGE].SetActive(false);

			if (m_stHaveCardData[1].Count <= 0) {
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].SetActive(true);
				m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].SetActive(true);
				
				m_InboxText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text6");
				m_InboxText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text7");
				return;
			}
			
			if (index >= m_stHaveCardData[1].Count) {
				SelectCard(0);
				return;
			}
			
			if (index < 0)
				index = 0;
			
			m_EmptyDesc [(int)TAB.ITEM].SetActive(false);
			
			// Select_Cover decides the USE and SELL masks for the chosen item and pushes the
			// highlight to the rows.
			Select_Cover(index);
			
			m_nCover [(int)TAB.ITEM] = index;
			
			if (m_nHavCardName[1].Count > 0) {
				// As on the card tab, m_nSelect receives the source slot.
				m_nSelect[(int)TAB.ITEM] = m_nHavCardName[1][index];
			}
			
			m_InboxText [(int)EnumList.CardIntroText.C_TermsName].text = Data_Base.Database.GetInstance().m_stUseItemInfo [m_stHaveCardData [1] [0].stUseItem [index].nIdx].strName;
			m_InboxText [(int)EnumList.CardIntroText.C_TermsName].text = string.Format ("[ff6600]{0}", m_InboxText [(int)EnumList.CardIntroText.C_TermsName].text);
			
			m_InboxText [(int)EnumList.CardIntroText.C_TermsDescription].text = Data_Base.Database.GetInstance ().m_stUseItemInfo [m_stHaveCardData [1] [0].stUseItem [index].nIdx].strDesc;
			m_InboxText [(int)EnumList.CardIntroText.C_TermsDescription].text = Util.Utility.GetInstance().ChangeStringColorFormat(m_InboxText [(int)EnumList.CardIntroText.C_TermsDescription].text);
		}
	}
	
	/// <summary>
	/// The item indexes listed here get both the USE and SELL masks hidden, and any other item
	/// shows the USE mask. The highlight is then pushed to every bound row. index must be a valid
	/// position in element [0]'s stUseItem.
	/// </summary>
	public void Select_Cover(int index)
	{
		if (m_stHaveCardData.Length > 0) {
			if (m_stHaveCardData[1] .Count > 0) {
				if (m_stHaveCardData[1] [0].stUseItem [index].nIdx == 31
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 96
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 19
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 100
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 98
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 99
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 27
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 26
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 97
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 112
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 162
				    || m_stHaveCardData [1] [0].stUseItem [index].nIdx == 163) {
					m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].SetActive(false);
					m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].SetActive(false);
				} else {
					m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.USE].SetActive(true);
					m_InboxButtonMask[(int)EnumList.INVENT_GBUTTON.SELL].SetActive(false);
				}
			}
		}
		
		for(int i = 0; i < m_HaveItemList.Length; ++i) {
			if (m_HaveItemList[i] != null)
				m_HaveItemList[i].SelectActive(index);
		}
	}
	
	/// <summary>
	/// Use button. WebDisableEvent runs first, with bWebCheck forced true, so the web view really
	/// is hidden. bWebCheck is then cleared, so the view stays hidden until WebEnableEvent or
	/// WebDisableEvent sets it again. What happens next depends on the visible tab.
	/// </summary>
	public void Button_0_Send()
	{
		WebDisableEvent (0);
		bWebCheck = false;

		if (m_nSelectTab == (int)TAB.CARD) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			Indicator.GetInstance().Active();
			// The covered entry's serial and item index go into Net_Data, which the requests below
			// read.
			Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = m_stHaveCardData [(int)TAB.CARD][0].stUseItem [m_nCover [(int)TAB.CARD]].nSerialIdx;
			
			Network_Web.Net_Data.GetInstance().m_nSend_Index =  m_stHaveCardData [(int)TAB.CARD][0].stUseItem [m_nCover [(int)TAB.CARD]].nIdx;
			Network_Web.Net_Data.GetInstance().m_nSend_icon = Data_Base.Database.GetInstance ().m_stUseItemInfo [Network_Web.Net_Data.GetInstance().m_nSend_Index].nIcon;
	
			// nType 0 marks entries from the card check and 1 entries from the equipment check
			// (see InitHaveCard).
			if (m_stHaveCardData [(int)TAB.CARD] [0].stUseItem [m_nCover [(int)TAB.CARD]].nType == 0) {
				// How many slots using this card would add for the capacity check; indexes not
				// listed add 0.
				int nTotalCardCount = 0;
				
				switch (Network_Web.Net_Data.GetInstance().m_nSend_Index) {
				case 11:
				case 15:
				case 16:
				case 22:
				case 23:
				case 24:
				case 25:
				case 35:
				case 36:
					nTotalCardCount = 1;
					break;
					
				case 12:
					nTotalCardCount = 3;
					break;
				case 13:
					nTotalCardCount = 5;
					break;
				case 14:
					nTotalCardCount = 10;
					break;
				}
				
				// The capacity popup appears only when nSlot is exactly 200 and the owned players
				// plus the added amount exceed it; for example, 198 owned plus 3 gives 201 > 200.
				// Any other nSlot value skips the check.
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 200 && Data_Base.PlayerData.GetInstance().m_stHavePlayer.count + nTotalCardCount > Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot) {
					Util.PopupBox.GetInstance().SetPopupBox_TypeA(
						BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
						BpTextResourceManager.GetInstance().GetStringWithKey("TeamPage_label34"),
						"common2_icon_nono", string.Empty);
				} else {
					// Indexes 113 through 148 go to the material-card request, 161 opens a custom
					// popup, and everything else uses the generic card request.
					switch (Network_Web.Net_Data.GetInstance().m_nSend_Index) {
					case 113:
					case 114:
					case 115:
					case 116:
					case 117:
					case 118:
					case 119:
					case 120:
					case 121:
					case 122:
					case 123:
					case 124:
					case 125:
					case 126:
					case 127:
					case 128:
					case 129:
					case 130:
					case 131:
					case 132:
					case 133:
					case 134:
					case 135:
					case 136:
					case 137:
					case 138:
					case 139:
					case 140:
					case 141:
					case 142:
					case 143:
					case 144:
					case 145:
					case 146:
					case 147:
					case 148:
						Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEMATERIALCARD);
						break;

					case 161:
						Util.PopupBox.GetInstance().SetCustomPopup();
						break;

					default:
						Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMCARD);
						break;
					}

					// Only this path, not the capacity popup, starts the PvP-invite block.
					Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.USE_ITEM);
				}
			} else {
				// With new_equip set to 1, indexes 162 and 163 open the custom equip popup with 0
				// or 1, and other equipment goes to the gear gamble request; otherwise the
				// equip-card request is used.
				if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1) {
					switch (Network_Web.Net_Data.GetInstance().m_nSend_Index) {
					case 162:
						Util.PopupBox.GetInstance ().SetCustomEquip (0);
						break;

					case 163:
						Util.PopupBox.GetInstance ().SetCustomEquip (1);
						break;

					default:
						Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GEARGAMBLEUSE);
						break;
					}
				} else {
					Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEEQUIPITEMCARD);
				}
			}
		} else if (m_nSelectTab == (int)TAB.MIX) {
			if (MixCnt <= 0)
				return;
			
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
			// For mix, m_nSelect equals the highlighted position.
			Util.PopupBox.GetInstance().SetMixItemPopup(m_nSelect[(int)TAB.MIX]);
			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.USE_ITEM);
		} else if (m_nSelectTab == (int)TAB.ITEM) {
			if (m_stHaveCardData[1].Count <= 0)
				return;
			
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			
			int    nItemIdx = m_stHaveCardData[1][0].stUseItem[m_nCover[(int)TAB.ITEM]].nIdx;
			
			// The item must still be owned by index before anything is sent; the PvP-invite block
			// is also started only inside this check.
			if (Data_Base.UserInfo.GetInstance().DB_Count_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, nItemIdx) > 0) {
				Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = m_stHaveCardData [1][0].stUseItem [m_nCover [(int)TAB.ITEM]].nSerialIdx;
				Network_Web.Net_Data.GetInstance().m_nItemIndx = m_stHaveCardData [1][0].stUseItem [m_nCover [(int)TAB.ITEM]].nIdx;
				
				string x_icon	   = string.Empty;
				string x_title     = string.Empty;
				string x_desc      = string.Empty;
				string x_iconName  = string.Empty;

				// Only 31 and 96 send a request at once. 97 and 112 first ask for confirmation
				// through a popup whose answer arrives at ItemWear_Event. The other listed
				// indexes, and any unlisted one, send nothing from here.
				switch(nItemIdx) {
				case 17:
					break;
					
				case 11:
				case 12:
				case 13:
				case 23:
				case 24:
					break;
				
				case 43:
					break;
				
				case 46:
					break;
				
				case 45:
					break;
				
				case 31:
					Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GOLDROULETTE);	
					break;
				
				case 96:
					Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMBOX);
					break;
				
				case 19:
					break;
				
				case 98:
					break;
				
				case 100:
					break;
				
				case 99:
					break;
				
				case 26:
					break;
				
				case 27:
					break;
				
				case 97:
					x_icon	   = "card_icon_" + Data_Base.Database.GetInstance().m_stUseItemInfo[97].nIcon.ToString();
					x_title    = Data_Base.Database.GetInstance ().m_stUseItemInfo [97].strName;
					x_desc     = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text99", new object[1] {x_title});
					x_iconName = Util.Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance ().m_stUseItemInfo [97].strDesc);
					
					Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), x_iconName,
					                                              x_desc, x_icon, x_title,
					                                              -1, -1, string.Empty, ItemWear_Event, null, -1);
					break;
					
				case 112:
					x_icon	   = "card_icon_" + Data_Base.Database.GetInstance().m_stUseItemInfo[112].nIcon.ToString();
					x_title    = Data_Base.Database.GetInstance ().m_stUseItemInfo [112].strName;
					x_desc     = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text99", new object[1] {x_title});
					x_iconName = Util.Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance ().m_stUseItemInfo [112].strDesc);
					
					Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), x_iconName,
					                                              x_desc, x_icon, x_title,
					                                              -1, -1, string.Empty, ItemWear_Event, null, -1);
					break;
				}
				Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.USE_ITEM);
			}
		}
	}
	
	/// <summary>
	/// Receives the confirmation popup's answer, with 0 treated as cancel. On any other value the
	/// covered item is read again and checked for ownership, then 97 and 112 send the season- or
	/// year-reset request.
	/// </summary>
	private void ItemWear_Event(int value)
	{
		if (value == 0)
			return;

		int    nItemIdx = m_stHaveCardData[1][0].stUseItem[m_nCover[(int)TAB.ITEM]].nIdx;
		
		if (Data_Base.UserInfo.GetInstance().DB_Count_UserInfo_UseItem(EnumList.eSEARCH_TYPE.INDEX, nItemIdx) > 0) {
			Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = m_stHaveCardData [1][0].stUseItem [m_nCover [(int)TAB.ITEM]].nSerialIdx;
			Network_Web.Net_Data.GetInstance().m_nItemIndx = m_stHaveCardData [1][0].stUseItem [m_nCover [(int)TAB.ITEM]].nIdx;

			switch(nItemIdx) {
			case 17:
				break;
				
			case 11:
			case 12:
			case 13:
			case 23:
			case 24:
				break;
				
			case 43:
				break;
				
			case 46:
				break;
				
			case 45:
				break;
				
			case 31:
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GOLDROULETTE);	
				break;
				
			case 96:
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMBOX);
				break;
				
			case 19:
				break;
				
			case 98:
				break;
				
			case 100:
				break;
				
			case 99:
				break;
				
			case 26:
				break;
				
			case 27:
				break;
				
			case 97:
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET);
				break;
				
			case 112:
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_YEARRESET);
				break;
			}
		}
	}
	
	/// <summary>
	/// Sell button. WepView_Disable runs before bWebCheck is cleared, so it hides the view only if
	/// the flag was still set. Only the item tab acts: it records the covered item in Net_Data,
	/// finds the pooled row holding that position and passes that object to the sell popup.
	/// </summary>
	public void Button_1_Send()
	{
		WepView_Disable();
		bWebCheck = false;

		if (m_nSelectTab == (int)TAB.CARD) {
		} else if (m_nSelectTab == (int)TAB.MIX) {
			
		} else if (m_nSelectTab == (int)TAB.ITEM) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
			
			Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = m_stHaveCardData[1][0].stUseItem[m_nCover[(int)TAB.ITEM]].nSerialIdx;
			Network_Web.Net_Data.GetInstance().m_nItemIndx = m_stHaveCardData[1][0].stUseItem[m_nCover[(int)TAB.ITEM]].nIdx;
			for (int i = 0; i < m_HaveItemList.Length; ++i) {
				// The first row that returns an object for the position wins; if none does,
				// m_SelectObject keeps its previous value.
				if (m_HaveItemList[i].GetGameObject(m_nCover[(int)TAB.ITEM]) != null) {
					m_SelectObject = m_HaveItemList[i].GetGameObject(m_nCover[(int)TAB.ITEM]);
					break;
				}
			}

			Util.PopupBox.GetInstance().SetHaveItemSellBox(m_SelectObject);
		}
	}
	
	
	public void Button_2_Send()
	{
		// Sends the combine request directly, with no tab or selection check.
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_INVENTORYCOMBINE);
	}
	
	public void WebDisableEvent(int value)
	{
		// Setting the flag first matters, because WepView_Disable does nothing while it is false.
		bWebCheck = true;	
		
		WepView_Disable();
	}
	
	/// <summary>
	/// Brings the web view back unless a popup is showing or m_BuyPopupKey is anything but -1, and
	/// restores bWebCheck so WepView_Active can act.
	/// </summary>
	public void WebEnableEvent(int value)
	{		
		if (Util.PopupBox.GetInstance().IsPopupVisible())
			return;

		if (m_BuyPopupKey == -1) {
			bWebCheck = true;

			WepView_Active();
		}
	}
	
	/// <summary>
	/// Counts how many of the five required card indexes in stData.nCardIndex are found among the
	/// owned players. The inner break stops at the first match, so each required entry adds at most
	/// 1 and the result is 0 to 5; a required index listed twice counts twice if owned.
	/// </summary>
	private int GetMixItemCheckPlayer(Data_Base.Database.ST_MIXITEM_INFO stData)
	{
		//카드 확인
		int nCheck = 0;
		int i = 0;
		int j = 0;
		for(i=0; i<5; ++i) {
			for(j=0; j<Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; ++j) {
				if (Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[j].idx == stData.nCardIndex[i]) {
					nCheck++;
					break;
				}
			}
		}
		
		return nCheck;
	}

	/// <summary>
	/// When bCheck is true, the page is moved 1000 units to the right instead of being rebuilt.
	/// Otherwise the visible tab's list is rebuilt, its covered element is reselected and the page
	/// returns to the origin. Either way, WebEnableEvent then tries to restore the web view.
	/// </summary>
	public void Reflashed(bool bCheck = false)
	{
		m_CustomKey = -1;

		if (bCheck) {
			m_HaveItemPage.transform.localPosition = new Vector3(1000, 0, 0);
		} else {
			if (m_nSelectTab == (int)TAB.CARD) {
				InitHaveCard();
				// The card tab also rebuilds the item list, since both are filled from the same
				// stUseItem slots; an m_nCover now out of range falls back to 0 inside SelectCard.
				InitHaveItem();
				SelectCard(m_nCover[(int)TAB.CARD]);
			} else if (m_nSelectTab == (int)TAB.MIX) {
				InitHaveMix();
				SelectCard(m_nCover[(int)TAB.MIX]);
			} else if (m_nSelectTab == (int)TAB.ITEM) {
				InitHaveItem();
				SelectCard(m_nCover[(int)TAB.ITEM]);
			}

			m_HaveItemPage.transform.localPosition = Vector3.zero;
		}
		
		WebEnableEvent(0);
	}

	/// <summary>
	/// Opens a purchase confirmation for item index 96, with its name and description from the
	/// database; the answer goes to MixItemBuyEvent.
	/// </summary>
	public void CallBackMixItemBuy()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
		
		string strName = Data_Base.Database.GetInstance().m_stUseItemInfo[96].strName;
		string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text10", Data_Base.Database.GetInstance().m_stUseItemInfo[96].strName);
		string strDesc = Util.Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[96].strDesc);
		string strExtra = string.Empty;
		
		Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("HaveItemPage_text11")
		                                              , strDesc, strMessage, "card_icon_38", strName, 1, 20, strExtra, MixItemBuyEvent, null, 0);
	}

	/// <summary>
	/// 0 means cancel; any other value fills Net_Data with the send type, item index and value
	/// index, then sends the buy request.
	/// </summary>
	public void MixItemBuyEvent(int value)
	{
		if (value == 0)
			return;
		
		Network_Web.Net_Data.GetInstance().m_nSend_Type = 2;
		Network_Web.Net_Data.GetInstance().m_nSend_Index = 96;
		Network_Web.Net_Data.GetInstance().m_nSend_ValueIdx = 1;
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_USEITEMBUY);
	}
	
	public void CallBackReturn()
	{
		Indicator.GetInstance().Active();
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		
		// If the recorded previous main view is this screen, it is replaced by LOBBY first, so
		// SetPrevView does not lead back here.
		UIManager.eMANU prevView = UIManager.ViewManager.GetInstance().m_nMainPrevView;

		if (prevView == UIManager.eMANU.ITEM) {
			UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
		}

		UIManager.ViewManager.GetInstance().SetPrevView();

		// A zero previous main view after returning triggers the stadium animation.
		if (UIManager.ViewManager.GetInstance().m_nMainPrevView == 0) {
			MainMenu.GetInstance().SetStadiumAni (0);
		}
	}
	
	public void CallBackShop()
	{
		Indicator.GetInstance().Active();
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);	

		// Flags the shop page and clears its start slot in MenuDirector before the view change.
		Director.MenuDirector.GetInstance().m_bShopPage = true;
		Director.MenuDirector.GetInstance ().m_nShopStart [1] = -1;

		UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SHOP);
		
		// When no previous main view is recorded (zero), ITEM is recorded.
		if (UIManager.ViewManager.GetInstance().m_nMainPrevView == 0) {
			UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.ITEM;
		}
	}
	
	public void CallBackEquipBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
		Indicator.GetInstance().Active();

		UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.EQUIT);
		
		// Same rule as in CallBackShop: ITEM is recorded only when no previous main view is set.
		if (UIManager.ViewManager.GetInstance().m_nMainPrevView == 0) {
			UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.ITEM;
		}
	}
	
	/// <summary>
	/// Creates the shared promotion web view once and stores it in Net_Data; later calls find it
	/// there and do nothing. It starts inactive until WepView_Active turns it on.
	/// </summary>
	public void LeftPromotion()
	{
		if (Network_Web.Net_Data.GetInstance().webView == null)
		{
			Network_Web.Net_Data.GetInstance().webView = new GameObject ();
			Network_Web.Net_Data.GetInstance().webView.name = string.Format("ShopWebView_{0:00}", 0);
			Network_Web.Net_Data.GetInstance().webView.AddComponent<BpWebView.BpWebViewUnit>();
			
			Network_Web.Net_Data.GetInstance().web = Network_Web.Net_Data.GetInstance().webView.GetComponent<BpWebView.BpWebViewUnit>();
			
			// CenterY is -(width*17)/(height*800): at 1280x720 that is -21760/576000, about
			// -0.038. Height is 370*width/(800*height): at 1280x720 it is 370/(720/1.6) = 370/450,
			// about 0.82. CenterX and Width are fixed values.
			float ratio = (Screen.width * 17f) / (Screen.height * 800f);
			Network_Web.Net_Data.GetInstance().web.CenterX = -0.356875;
			Network_Web.Net_Data.GetInstance().web.CenterY = (-ratio);
			Network_Web.Net_Data.GetInstance().web.Width = 0.2375;

			float fWebHeight = 370f / (Screen.height/(Screen.width/800f));
			Network_Web.Net_Data.GetInstance().web.Height = fWebHeight;
			Network_Web.Net_Data.GetInstance().web.URL = Game_Setting.Get_BannerUrl ();
			Network_Web.Net_Data.GetInstance().web.SetEnableWebView (true);
			Network_Web.Net_Data.GetInstance().webView.SetActive (false);
			return;
		}
	}
	
	public void WepView_OnFinished_00()
	{
		WepView_Active();
	}
	
	public void WepView_Active()
	{
		// Shows the web view only when Net_Data.m_bHaveWeb is false, bWebCheck is set, the view
		// exists and the current view mode is SHOP or ITEM.
		if (Network_Web.Net_Data.GetInstance().m_bHaveWeb == false && bWebCheck)
		{
			if (Network_Web.Net_Data.GetInstance().web != null)
			{
				if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP || UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
				{
					LeftPromotion();
					Network_Web.Net_Data.GetInstance().webView.SetActive(true);
					Network_Web.Net_Data.GetInstance().web.SetEnableWebView(true);
				}
			}
		}
	}
	
	public void WepView_Disable()
	{
		// Does nothing while bWebCheck is false; callers that need the view hidden regardless set
		// the flag first (WebDisableEvent) or rely on OnDisable.
		if (bWebCheck)
		{
			if (Network_Web.Net_Data.GetInstance().web != null)
			{
				Network_Web.Net_Data.GetInstance().web.SetEnableWebView(false);
			}
		}
	}
	
	void OnDisable()
	{
		// Clearing bEnable lets OnEnable's setup run again on the next enable; the web view is
		// hidden here without checking bWebCheck.
		bEnable = false;

		if (Network_Web.Net_Data.GetInstance().web != null)
		{
			Network_Web.Net_Data.GetInstance().web.SetEnableWebView(false);
		}
	}
}
