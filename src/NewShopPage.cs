/*
 * Runs the shop screen as a scene singleton. The screen has a front page of category buttons and,
 * per category (normal and special scouts, items, packages, equipment, premium currency, gold,
 * bats), a recycled card list with a detail box and buy buttons. Each MiddlePanel_ entry point
 * first sends a list request when that list's m_bNetCheck flag is unset, and draws only on a later
 * call once the flag is set. A tap runs SelectMiddle_ and then the matching _SelectEvent, which
 * fills prices and m_nSelect. BUY_Button opens a confirmation popup whose answer reaches
 * BUY_Event, and BUY_Event sends the purchase request.
 */
using UnityEngine;
using Network;
using Network_Web;
using Data_Base;
using Util;
using System.Collections.Generic;
using EnumList;

/// <summary>
/// A MonoBehaviour whose inspector arrays are indexed by the enums below. Start must run before any
/// MiddlePanel_ call, because INIT clears m_bNetCheck and Start is what allocates it.
/// </summary>
public class NewShopPage : MonoBehaviour
{

	/// <summary>
	/// Root of the page; InitPage moves it back to local origin.
	/// </summary>
	public GameObject	m_NewShopPage;
	/// <summary>
	/// Low tabs inside the scout panel. Each value indexes m_LowPanel, m_LowTabButton and
	/// m_LowTabButtonEffect, and MAX is the loop bound LowTab uses to reset all of them.
	/// </summary>
	public enum L_TAB
	{
		SCOUT_N = 0,
		SCOUT_S,
		
		MAX
	};
	/// <summary>
	/// Middle categories. A value indexes m_MiddlePanel directly, is stored in m_nMiddleTab to
	/// route BUY_Button and BUY_Event, and is the value matched against
	/// MenuDirector.m_nShopStart[1] to pick the opening category.
	/// </summary>
	public enum M_TAB
	{
		SCOUT = 0,
		ITEM,
		PACKAGE,
		EQUIP,
		MAGU,
		GOLD,
		BAT,
		SPONSOR,

		MAX
	};
	// m_nSelect slots: a middle tab's selection sits at the tab + 1.
	public enum eSELECT { EQUIP = M_TAB.EQUIP + 1 }
	/// <summary>
	/// Top panels: SHOP is the front page of category buttons; CARD hosts scout, item and equipment
	/// lists; PRICE hosts package, premium currency, gold and bat lists. m_nTopTab holds the
	/// current one.
	/// </summary>
	public enum T_TAB
	{
		SHOP = 0,
		CARD,
		PRICE,
		SPONSOR,

		MAX
	};
	/// <summary>
	/// Private enum that nothing in this class indexes with.
	/// </summary>
	private enum eMAGUSHOP_ITEMNAME
	{
		eMAGUSHOP_ITEMNAME_LIST = 0,
		eMAGUSHOP_ITEMNAME_DISCOUNT,
		eMAGUSHOP_ITEMNAME_MAX,
	};
	/// <summary>
	/// Indexed by T_TAB; TopPanelChange leaves exactly one of the first T_TAB.MAX entries active.
	/// </summary>
	public GameObject[] m_TopPanel;
	/// <summary>
	/// Indexed by M_TAB; TopPanelChange hides entries 0 to 7 and shows the chosen one.
	/// </summary>
	public GameObject[] m_MiddlePanel;
	/// <summary>
	/// Indexed by L_TAB; entry 0 holds the normal scout list and entry 1 the special scout list.
	/// </summary>
	public GameObject[] m_LowPanel;

	/// <summary>
	/// The effect and button sprite of each low tab; LowTab swaps the selected one to
	/// "common_tab_btn_2" and the rest to "common_tab_btn_1".
	/// </summary>
	public GameObject[] m_LowTabButtonEffect;
	public UISprite[] m_LowTabButton;

	/// <summary>
	/// Never read in this class.
	/// </summary>
	public GameObject m_HaveCardBox;

	/// <summary>
	/// Detail text slots: 0 and 1 hold name and description for scout, item and equipment; 2 and 3
	/// hold the price-tab goods; 4 and 5 mirror the item text for the single-price box.
	/// </summary>
	public UILabel[] m_InboxDesc;
	//Param [start]
	public UILabel	m_HaveCardCnt;
	/// <summary>
	/// Two objects shown once a preferential-purchase countdown has reached zero. Start checks this
	/// once at launch, and Update re-checks it every frame on the normal scout tab.
	/// </summary>
	public GameObject[]	m_PreeBuyOpen;
	/// <summary>
	/// Hidden again by InitPage.
	/// </summary>
	public GameObject m_Mask;
	//Param [end]
	
	public UIDraggablePanel2[] m_ScrollView;
	
	//Purchase Button Text
	public UILabel[] m_CardBuyCnt;
	/// <summary>
	/// Per-bundle price labels. The bundle loops run over all but the last entry, and index 4 is
	/// written directly by the single-price displays.
	/// </summary>
	public UILabel[] m_CardBuyPrice;
	/// <summary>
	/// Currency sprites paired with m_CardBuyPrice; index 5 is also set by ITEM_SelectEvent for the
	/// single-price box.
	/// </summary>
	public UISprite[] m_CardBuyPriceType;
	// today scout
	public GameObject[] m_ScoutGrade;
	/// <summary>
	/// Never read in this class.
	/// </summary>
	public TweenRotation[] m_LeftBox;
	/// <summary>
	/// Grayed by GetSlotPrice when a slot item is already at its top tier; BUY_Button refuses the
	/// single-price purchase while it is gray.
	/// </summary>
	public UISprite m_ItemBuyBtnMask;
	//Scout Chang
	public GameObject[] m_ScoutOpen;
	/// <summary>
	/// Parents for the today-player card; the entry at m_nScoutCardBG receives a newly drawn card.
	/// </summary>
	public GameObject[] m_TodayCardBG;

	/// <summary>
	/// Pairs of time and price labels: time at m_nScoutTiemAndPrice (0 or 2), price at the next
	/// index.
	/// </summary>
	public UILabel[] m_ScoutTimeAndPrice;
	public UISprite m_ScoutTodayPriceType;
	/// <summary>
	/// Scout-button mask shown while m_nTodayScout is nonzero; indexed by m_nScoutCardBG.
	/// </summary>
	public GameObject[] m_ScoutButtonMask;
	/// <summary>
	/// Bundle button masks. The select events show mask i when bundle i has the same count as
	/// bundle 0, so buttons that repeat the first bundle are covered.
	/// </summary>
	public GameObject[] m_CardBuyButtonMask;

	/// <summary>
	/// Header text set by the package, equipment, currency, gold and bat panels.
	/// </summary>
	public UILabel m_ShopPageTitle;

	/// <summary>
	/// Sale-percentage badges per bundle; index 4 belongs to the single-price item box.
	/// </summary>
	public UILabel[] m_SaleEvnet;
	/// <summary>
	/// Both entries always receive the same event line from DrawEventText.
	/// </summary>
	public UILabel[] m_EventText;
	/// <summary>
	/// Label whose text names the current CARD-tab category.
	/// </summary>
	public UILabel m_ItemAndEquip;

	public UILabel[] m_SP_Point;
	//Param
	public GameObject	m_HaveCountOBJ;
	/// <summary>
	/// Label whose text DrawTodayPlayer switches according to m_nTodayScout.
	/// </summary>
	public UILabel		m_NewShopPage_label7;
	/// <summary>
	/// The highlight object of the current selection in each m_nSelect slot, so the old highlight
	/// can be hidden when another card is tapped. Start allocates 9 entries.
	/// </summary>
	private GameObject[] m_Select;

	/// <summary>
	/// Moved by MiddlePanel_Scout when the special scout tab is disabled.
	/// </summary>
	public GameObject	m_ScoutTabText;

	/// <summary>
	/// Never read in this class.
	/// </summary>
	public string cnt=string.Empty;
	/// <summary>
	/// Two item detail boxes: entry 0 holds the multi-bundle buttons and entry 1 the single-price
	/// box. Which one shows depends on the item's bundles.
	/// </summary>
	public GameObject[]	inbox;
	/// <summary>
	/// Price label of the single-price box, written by GetSlotPrice and by the sale branch of
	/// ITEM_SelectEvent.
	/// </summary>
	public UILabel Oneitem;

	/// <summary>
	/// Never read in this class.
	/// </summary>
	public UILabel mark;

	/// <summary>
	/// Scale tweens replayed on each tab entry: index 0 for scouts, 1 for items, 2 for equipment, 3
	/// for package, premium currency, gold and bat.
	/// </summary>
	public	TweenScale[]	m_LeftWebView;
	/// <summary>
	/// Rotation tweens from the same objects, fetched lazily once per index; the m_bLeftWeb flag
	/// guards the lookup.
	/// </summary>
	private	TweenRotation[] m_LeftWebView2;

	
	/// <summary>
	/// Local scale given to every recycled card, the same 1.25 factor the InitMiddle_ methods pass
	/// to SetTemplate.
	/// </summary>
	private Vector3 _templeteVec3 = new Vector3(1.25f, 1.25f, 1f);

	/// <summary>
	/// Cached today-player cards, one per player type: 0 batter, 1 pitcher, 2 staff. Each is
	/// created on its first draw and reused afterward.
	/// </summary>
	private GameObject[]	m_TodayCard = new GameObject[3];
	
	//Param
	public bool			m_bScoutTime = true;
	/// <summary>
	/// Category titles, filled in Start from eight text keys.
	/// </summary>
	public UILabel[] m_ItemTitle;

	/// <summary>
	/// Label filled in Start from "imagelabel_text11".
	/// </summary>
	public UILabel m_otherLabel;
	public UISprite[] m_ActiveGrade;


	//Stress System
	public GameObject m_StressParent;
	/// <summary>
	/// 0 holds the reward name, 1 a toggled description, 2 the percentage text.
	/// </summary>
	public UILabel[] m_StressText;
	public UIProgressBar m_StressBar;
	/// <summary>
	/// Built once on the first Set_StressSystem call and reused after that.
	/// </summary>
	private RewardCard m_RewardCard;
	//Scout Brush
	private RewardCard[] m_ScoutCard = new RewardCard[6];
	private RewardCard[] m_EventScoutCard = new RewardCard[6];
	private RewardCard[] m_ItemCard = new RewardCard[6];
	private RewardCard[] m_PackageCard = new RewardCard[6];
	private RewardCard[] m_EquipmentCard = new RewardCard[6];
	private RewardCard[] m_MaguCard = new RewardCard[6];
	private RewardCard[] m_GoldCard = new RewardCard[6];
	private RewardCard[] m_BatCard = new RewardCard[6];
	/// <summary>
	/// Discount list components. setDiscountItemList fills them through a slot counter that wraps
	/// at 7.
	/// </summary>
	private InappItem[] m_DiscountItemInfoList = new InappItem[24];
	//Param
	public bool			bWebCheck = true;
	/// <summary>
	/// Never read in this class.
	/// </summary>
	public bool			bBuyButtonLocking = false;

	/// <summary>
	/// 0 or 1, set by ScoutChange. It selects the today-card parent and the scout button mask.
	/// </summary>
	public int					m_nScoutCardBG = 0;


	/// <summary>
	/// Seconds left on each preferential-purchase entry. Start sizes it from m_PreeBuyData.Count,
	/// and Update recomputes it every frame.
	/// </summary>
	private int[]		m_nPreeBuyTime;
	/// <summary>
	/// Hours and minutes split from m_nPreeBuyTime for display.
	/// </summary>
	private int[]		m_nPreeBuyTime_Hour;
	private int[]		m_nPreeBuyTime_Minutes;
	/// <summary>
	/// Per entry, set once the countdown has expired and the scout list has been redrawn, so the
	/// redraw in Update happens only once per expiry.
	/// </summary>
	private bool[]		m_bPreeBuyTime;

	/// <summary>
	/// Index of the time label in m_ScoutTimeAndPrice: 0 for the first scout layout, 2 for the
	/// second. The price label sits at this index plus 1.
	/// </summary>
	private int			m_nScoutTiemAndPrice = 0;
	private int			m_nScoutHour;
	private	int			m_nScoutMinutes ;
	private	int			m_nScoutSeconds;
	/// <summary>
	/// Set by LowTab. Update shows preferential-purchase text only while this is SCOUT_N.
	/// </summary>
	private int			m_nLowTab;

	/// <summary>
	/// The current T_TAB value. BUY_Button and BUY_Event route purchases by it.
	/// </summary>
	public int			m_nTopTab = 0;
	/// <summary>
	/// The current M_TAB value. It is also set before a list request, so it records which category
	/// asked for data.
	/// </summary>
	public int			m_nMiddleTab = 0;
	/// <summary>
	/// Selected list index per slot. Slot 0 is the normal scout, slot 1 the special scout, and
	/// every other category uses its M_TAB value + 1 (item 2 through bat 7). A value of -1 means
	/// nothing is selected. INIT allocates 9 entries.
	/// </summary>
	public int[]		m_nSelect;

	/// <summary>
	/// Reset to -1 by INIT and several entry points; nothing in this class reads it.
	/// </summary>
	public int			m_BuyPopupKey = -1;

	/** 최근 조회한 선수 index */
	public int			m_nScoutSelect;
	/// <summary>
	/// Collects frame time for the today-player countdown and is flushed into nTime once it reaches
	/// one second.
	/// </summary>
	private float		m_fNextScoutTime;
	/// <summary>
	/// Set by INIT. Update does nothing until the first MiddlePanel_ call has run INIT.
	/// </summary>
	private bool		m_bInit;
	/** Animation 사운드 재생 여부 */
	public bool			m_bTabSound = false;

	/// <summary>
	/// One flag per left-banner tween index, recording whether its rotation tween has been fetched.
	/// A non-null array also marks INIT as already done.
	/// </summary>
	private bool[]		m_bLeftWeb;

	/// <summary>
	/// List-loaded flags, five entries allocated in Start and cleared by INIT. Entry 0 is checked
	/// for scouts, 1 for items and packages, 2 for equipment, and 3 for the goods purchase list
	/// that currency, gold and bat all request. Update runs its timers only once entry 0 is set.
	/// </summary>
	public bool[]		m_bNetCheck;

	public UILabel			m_PreeTimeText;
	public UILabel			m_Pree10BuyText;
	public UILabel			m_PreeBuyText;
	public UIProgressBar	m_PreeBuyProgressBar;
	/// <summary>
	/// Makes the OnEnable body run only the first time; nothing resets it.
	/// </summary>
	private bool			m_bEnable = false;

	/// <summary>
	/// Disabled by Open_Type before it places the buttons.
	/// </summary>
	public Animator			m_Anim;
	
	/// <summary>
	/// Front-page category buttons that Open_Type shows and positions.
	/// </summary>
	public GameObject[]		m_OpenButton;
	/// <summary>
	/// Event badge per category button: 0 card, 1 item, 2 package, 3 equipment, 4 currency, 5 gold,
	/// 6 bat.
	/// </summary>
	public UISprite[]		m_OpenButtonEventIcon;

	// NewShopPage2
	// 마구볼 상점 탭.
	public enum eMAGUSHOP_TAB
	{
		/// <summary>
		/// MiddlePanel_MaguBall compares these values with MenuDirector.m_nShopStart[2] to pick the
		/// opening premium-currency sub tab.
		/// </summary>
		eMAGUSHOP_TAB_PREMIUM	= 0,
		eMAGUSHOP_TAB_NORMAL,
		eMAGUSHOP_TAB_DISCOUNT,
		eMAGUSHOP_TAB_MAX,
	};
	// 광고 캐라셀에 표시되는 이벤트 문구.
	private List<string>	m_strEventText;

	/// <summary>
	/// Positions for five visible buttons, used when neither packages nor the new-equipment concept
	/// is active.
	/// </summary>
	private Vector3[] m_OpenType_00 = {
		new Vector3(-299f, 233f, 0f),
		new Vector3(-99f, 233f, 0f),
		new Vector3(0f, 53f, 0f),
		new Vector3(-200f, 53f, 0f),
		new Vector3(-400f, 53f, 0f)
	};
	
	/// <summary>
	/// Positions for six visible buttons, used when exactly one of packages or new-equipment is
	/// active.
	/// </summary>
	private Vector3[] m_OpenType_01 = {
		new Vector3(-373f, 233f, 0f),
		new Vector3(-188f, 233f, 0f),
		new Vector3(-2f, 233f, 0f),
		new Vector3(-2f, 53f, 0f),
		new Vector3(-188f, 53f, 0f),
		new Vector3(-373f, 53f, 0f)
	};
	
	/// <summary>
	/// Positions for seven visible buttons, used when both packages and new-equipment are active.
	/// </summary>
	private Vector3[] m_OpenType_02 = {
		new Vector3(-373f, 233f, 0f),
		new Vector3(-188f, 233f, 0f),
		new Vector3(-2f, 233f, 0f),
		new Vector3(-95f, 53f, 0f),
		new Vector3(-281f, 53f, 0f),
		new Vector3(-467f, 53f, 0f),
		new Vector3(91f, 53f, 0f)		
	};

	/// <summary>
	/// Together with m_PriceBuyInbox, toggled by setVisiblePriceBuyTabBox; hidden for premium
	/// currency and shown for package, gold and bat.
	/// </summary>
	public GameObject m_PriceBuyTab;
	public GameObject m_PriceBuyInbox;
	
	/// <summary>
	/// Premium-currency sub tabs: 0 premium, 1 normal, 2 discount. MiddlePanel_MaguBall hides and
	/// reflows them in steps of 124 units.
	/// </summary>
	public GameObject[] m_Maguball_SubTab;
	
	public UILabel[] m_Maguball_PriceText;
	public UISprite[] m_Maguball_PriceMark;
	public UILabel[] m_Maguball_GoodsName;
	public UILabel[] m_Maguball_GoodsDesc;
	public UILabel[] m_Maguball_EventText;
	
	public int m_nPremiumItem_Select;
	/// <summary>
	/// Index of the discount item that setDiscountItemList highlights.
	/// </summary>
	public int m_nDiscountItem_Select;
	
	/// <summary>
	/// Shown when no market has been chosen for in-app purchases.
	/// </summary>
	public MarketTypePopup m_MarketTypePopup;

	

	/// <summary>
	/// Cached singleton, filled lazily by GetInstance and cleared in OnDestroy.
	/// </summary>
	public static NewShopPage pInstance		= null;
	/// <summary>
	/// Searches the scene for the component only while the cache is empty.
	/// </summary>
	public static NewShopPage GetInstance() {
		if( pInstance == null ) {
			pInstance		= (NewShopPage) FindObjectOfType( typeof( NewShopPage ) );
		}
		return pInstance;
	}

	/// <summary>
	/// Clears the static cache so a later GetInstance call searches the scene again instead of
	/// returning a destroyed object.
	/// </summary>
	void OnDestroy()
	{
		if( pInstance != null ) {
			pInstance		= null;
		}
	}

	/// <summary>
	/// Runs its body only on the first enable; m_bEnable is never reset.
	/// </summary>
	private void OnEnable()
	{
		if( m_bEnable )
			return;

		m_bEnable = true;
		//Top
		Frame_Top.GetInstance().InitFrameTop(13);

		// Creates the shared banner web view if it does not exist yet. Start calls this again,
		// which does nothing once the view exists.
		LeftPromotion();
		
		//popup Toast
		Util.PopupBox.GetInstance().DeletePopupAll();
	}

	/// <summary>
	/// One-time setup. It localizes labels, allocates m_bNetCheck, m_Select and the
	/// preferential-purchase arrays, and lays out the front page. It then opens the category that
	/// MenuDirector.m_nShopStart[1] requests. The arrays must exist before INIT and Update use
	/// them.
	/// </summary>
	private void Start()
	{
		// Releases a button lock held from the previous screen, so purchase buttons respond on
		// this one.
		Network_Web.Net_Data.GetInstance().SetButtonUnlock();

		m_otherLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text11");

		//Cash Data Post
		Net_Data.GetInstance().m_bCash_Btn_Flag = false;

		//bNetCheck 초기화
		m_bNetCheck = new bool[5];	// 마지막 인덱스 Max 번호

		UILabel premiumTextPos = null;
		UILabel	normalTextPos = null;
		UILabel BargainSaleTextPos = null;
		// Each label is looked up by name under the parent and filled only if found.
		premiumTextPos = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"PremiumLabel", true);
		normalTextPos = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"NormalLabel", true);
		BargainSaleTextPos = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"BargainSaleLabel", true);
		if(premiumTextPos != null){
			premiumTextPos.text	= BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text10");
		}

		if(normalTextPos != null){
			normalTextPos.text	= BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_label4");
		}

		if(BargainSaleTextPos != null){
			BargainSaleTextPos.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_label22");
		}

		// Buy masks start grayscale, and the select events then show or hide them per bundle.
		for(int j=0;j<m_CardBuyButtonMask.Length;j++) {
			m_CardBuyButtonMask[j].GetComponent<UISprite>().GrayScale(true);
		}
		m_ScoutButtonMask[0].GetComponent<UISprite>().GrayScale(true);

		// Fills labels named NewShopPage_label0 to NewShopPage_label25 from the key of the same
		// name. Labels 22 to 25 instead all get the "NewShopPage_label14" text, and missing labels
		// are skipped.
		for(int i=0;i<26;i++){
			UILabel Desc = ObjectTools.findChild<UILabel>( transform.parent.gameObject,string.Format("NewShopPage_label{0}",i), true);

			if( Desc == null )
				continue;

			if( i > 21 ) {
				Desc.text	= BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_label14");
				continue;
			}

			Desc.text		= BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("NewShopPage_label{0}",i));
		}
		// Owned cards out of card slots, for example "42/100".
		m_HaveCardCnt.text	= string.Format("{0}/{1}", PlayerData.GetInstance().m_stHavePlayer.count, UserInfo.GetInstance().m_stUserInfo.nSlot);

		//Middle
		m_Select	= new GameObject[(int)M_TAB.SPONSOR+2];

		// Must run before the category switch below, because it chooses which category buttons
		// exist.
		Open_Type();

		// All four arrays share the length of m_PreeBuyData. Update and SCOUT_SelectEvent loop
		// over m_nPreeBuyTime with that length.
		m_nPreeBuyTime = new int[Net_Data.GetInstance().m_PreeBuyData.Count];
		m_nPreeBuyTime_Hour = new int[Net_Data.GetInstance().m_PreeBuyData.Count];
		m_nPreeBuyTime_Minutes = new int[Net_Data.GetInstance().m_PreeBuyData.Count];
		m_bPreeBuyTime = new bool[Net_Data.GetInstance().m_PreeBuyData.Count];

		LeftPromotion();

		//Start Shop
		switch( Director.MenuDirector.GetInstance().m_nShopStart[(int)T_TAB.CARD] ) {
			case (int)M_TAB.SCOUT:		MiddlePanel_Scout();			break;
			case (int)M_TAB.ITEM:		MiddlePanel_ITEM();				break;
			case (int)M_TAB.PACKAGE:	MiddlePanel_Package();			break;
			case (int)M_TAB.EQUIP:		MiddlePanel_Equip();			break;
			case (int)M_TAB.MAGU:		MiddlePanel_MaguBall();			break;
			case (int)M_TAB.GOLD:		MiddlePanel_Gold();				break;
			case (int)M_TAB.BAT:		MiddlePanel_Bat();				break;
			default:
				TopPanelChange( 0, 0 );
				Util.Utility.GetInstance().Active_EventPopup( 1 );
				break;
		}

		//Scout Change
		ScoutChange();


		//Preferential purchase Bar
		for( int i = 0; i < Net_Data.GetInstance().m_PreeBuyData.Count; ++i ) {
			if( Net_Data.GetInstance().m_PreeBuyData[i].PreeBuyStartTime - ( (int)(Time.time - Net_Data.GetInstance().m_PreeBuyData[i].PreeBuyActionTime) ) <= 0 ) {
				m_PreeBuyOpen[0].SetActive(true);
				m_PreeBuyOpen[1].SetActive(true);
			}
		}

		//end
		Indicator.GetInstance().Disabled();
		Net_Data.GetInstance().m_bMenu_Btn_Flag	= false;


		// Index order follows M_TAB: scout, item, package, equip, currency, gold, bat, sponsor.
		m_ItemTitle[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text_00");
		m_ItemTitle[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_label23");
		m_ItemTitle[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text3");
		m_ItemTitle[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("Frame_Top_text01");
		m_ItemTitle[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text6");
		m_ItemTitle[5].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text7");
		m_ItemTitle[6].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text8");
		m_ItemTitle[7].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_label16");

		// The same text goes to the "GoldEvent" label under both preferential-purchase markers.
		UILabel premiumPos = ObjectTools.findChild<UILabel>(m_PreeBuyOpen[0], "GoldEvent", true);
		UILabel normalPos = ObjectTools.findChild<UILabel>(m_PreeBuyOpen[1], "GoldEvent", true);

		if(premiumPos != null)
		{
			premiumPos.text = normalPos.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text120");
		}
		
		// The following pairs of labels, with suffix 0 and 1, belong to the two scout layouts and
		// receive identical text.
		UILabel inboxlabel = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"inboxlabel0", true);
		if(inboxlabel != null){
			inboxlabel.text	= BpTextResourceManager.GetInstance().GetStringWithKey("TodayPlayerPopup_label0");
		}
		
		UILabel inboxlabel1 = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"inboxlabel1", true);
		if(inboxlabel1 != null){
			inboxlabel1.text	= BpTextResourceManager.GetInstance().GetStringWithKey("TodayPlayerPopup_label0");
		}
		
		UILabel TimeBoxlabel = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"TimeBoxlabel0", true);
		if(TimeBoxlabel != null){
			TimeBoxlabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoutPopup_label1");
		}
		
		UILabel TimeBoxlabel1 = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"TimeBoxlabel1", true);
		if(TimeBoxlabel1 != null){
			TimeBoxlabel1.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoutPopup_label1");
		}

		UILabel TodayScoutBtnlabel = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"TodayScoutBtnlabel0", true);
		if(TodayScoutBtnlabel != null){
			TodayScoutBtnlabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoutPopup_label3");
		}

		UILabel TodayScoutBtnlabel1 = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"TodayScoutBtnlabel1", true);
		if(TodayScoutBtnlabel1 != null){
			TodayScoutBtnlabel1.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoutPopup_label3");
		}

		UILabel TodayPriceCnt = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"TodayPriceCnt0", true);
		if(TodayPriceCnt != null){
			TodayPriceCnt.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoutPopup_label7");
		}

		UILabel TodayPriceCnt1 = ObjectTools.findChild<UILabel>( transform.parent.gameObject,"TodayPriceCnt1", true);
		if(TodayPriceCnt1 != null){
			TodayPriceCnt1.text = BpTextResourceManager.GetInstance().GetStringWithKey("ScoutPopup_label7");
		}
	}

	/// <summary>
	/// Re-runs the category dispatch from Start for a page that is already set up, without the
	/// event popup of Start's default case.
	/// </summary>
	public void DirectPage()
	{
		//Start Shop
		switch( Director.MenuDirector.GetInstance().m_nShopStart[(int)T_TAB.CARD] ) {
			case (int)M_TAB.SCOUT:		MiddlePanel_Scout();			break;
			case (int)M_TAB.ITEM:		MiddlePanel_ITEM();				break;
			case (int)M_TAB.PACKAGE:	MiddlePanel_Package();			break;
			case (int)M_TAB.EQUIP:		MiddlePanel_Equip();			break;
			case (int)M_TAB.MAGU:		MiddlePanel_MaguBall();			break;
			case (int)M_TAB.GOLD:		MiddlePanel_Gold();				break;
			case (int)M_TAB.BAT:		MiddlePanel_Bat();				break;
			default:
				TopPanelChange( 0, 0 );
				break;
		}
	}

	/// <summary>
	/// Lazy per-page setup, run at the top of every MiddlePanel_ call and skipped once m_bLeftWeb
	/// exists. It needs m_bNetCheck from Start and m_LeftWebView from the inspector.
	/// </summary>
	private void INIT()
	{
		if(m_bLeftWeb != null) {
			return;
		}

		m_bInit	= true;
		// Nine selection slots; see m_nSelect for the layout.
		m_nSelect	= new int[(int)M_TAB.SPONSOR+2];

		m_LeftWebView2	= new TweenRotation[m_LeftWebView.Length];

		m_bLeftWeb		= new bool[ m_LeftWebView.Length ];
		m_BuyPopupKey	= -1;
		bWebCheck		= true;

		// M_TAB.ITEM is 1, so this clears slot 1, the special-scout selection, not the item slot.
		m_nSelect[(int)M_TAB.ITEM]		= -1;
		// M_TAB.MAX is 8, the last of the nine slots.
		m_nSelect[(int)M_TAB.MAX]		= 0;

		int k;
		for( k = 0; k < m_bLeftWeb.Length; k++ ) {
			m_bLeftWeb[k]		= false;
		}

		// Every list is marked unloaded, so each category's first visit sends its list request.
		for( k = 0; k < m_bNetCheck.Length; k++ ) {
			m_bNetCheck[k]		= false;
		}
	}

	/// <summary>
	/// Chooses one of four front-page button layouts from two flags, package availability and the
	/// new-equipment concept. It hides every button first, shows only those in the layout and
	/// places them from the matching position array. It then sets each category's event badge.
	/// </summary>
	private void Open_Type()
	{
		// Package on: buttons 0, 1, 2, 4, 5, 6 are shown, plus button 3 when new-equip is also on,
		// which takes the seventh position of m_OpenType_02.
		if(Net_Data.GetInstance().m_nPackageActive == 1)
		{
            if(UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
			{
				m_Anim.enabled  = false;
				
				// Every button is hidden first, so one left on by an earlier layout does not stay
				// visible.
				for(int i = 0 ; i < m_OpenButton.Length ; i++)
					m_OpenButton[i].SetActive(false);
				
				m_OpenButton[0].SetActive(true);
				m_OpenButton[1].SetActive(true);
				m_OpenButton[2].SetActive(true);                        
				m_OpenButton[4].SetActive(true);
				m_OpenButton[5].SetActive(true);
				m_OpenButton[6].SetActive(true);
				m_OpenButton[3].SetActive(true);
				
				m_OpenButton[0].transform.localPosition = m_OpenType_02[0];
				m_OpenButton[1].transform.localPosition = m_OpenType_02[1];
				m_OpenButton[2].transform.localPosition = m_OpenType_02[2]; 
				m_OpenButton[4].transform.localPosition = m_OpenType_02[3];
				m_OpenButton[5].transform.localPosition = m_OpenType_02[4]; 
				m_OpenButton[6].transform.localPosition = m_OpenType_02[5];
				m_OpenButton[3].transform.localPosition = m_OpenType_02[6];
			}
			else
			{
				m_Anim.enabled  = false;
				
				for(int i = 0 ; i < m_OpenButton.Length ; i++)
					m_OpenButton[i].SetActive(false);
				
				m_OpenButton[0].SetActive(true);
				m_OpenButton[1].SetActive(true);
				m_OpenButton[2].SetActive(true);                        
				m_OpenButton[4].SetActive(true);
				m_OpenButton[5].SetActive(true);
				m_OpenButton[6].SetActive(true);
				
				m_OpenButton[0].transform.localPosition = m_OpenType_01[0];
				m_OpenButton[1].transform.localPosition = m_OpenType_01[1];
				m_OpenButton[2].transform.localPosition = m_OpenType_01[2]; 
				m_OpenButton[4].transform.localPosition = m_OpenType_01[3];
				m_OpenButton[5].transform.localPosition = m_OpenType_01[4]; 
				m_OpenButton[6].transform.localPosition = m_OpenType_01[5];
			}
		}
		else
		{
            // Package off: button 2 stays hidden. With new-equip, button 3 takes the third
            // position of m_OpenType_01; without it, five buttons use m_OpenType_00.
            if(UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
			{
				m_Anim.enabled  = false;
				
				for(int i = 0 ; i < m_OpenButton.Length ; i++)
					m_OpenButton[i].SetActive(false);

				m_OpenButton[0].SetActive(true);
				m_OpenButton[1].SetActive(true);
                m_OpenButton[3].SetActive(true);
                m_OpenButton[4].SetActive(true);
				m_OpenButton[5].SetActive(true);
				m_OpenButton[6].SetActive(true);
				m_OpenButton[0].transform.localPosition = m_OpenType_01[0];
				m_OpenButton[1].transform.localPosition = m_OpenType_01[1];
				m_OpenButton[3].transform.localPosition = m_OpenType_01[2];
                m_OpenButton[4].transform.localPosition = m_OpenType_01[3];
				m_OpenButton[5].transform.localPosition = m_OpenType_01[4]; 
				m_OpenButton[6].transform.localPosition = m_OpenType_01[5];
			}
			else
			{
				m_Anim.enabled  = false;
				
				for(int i = 0 ; i < m_OpenButton.Length ; i++)
					m_OpenButton[i].SetActive(false);

				m_OpenButton[0].SetActive(true);
				m_OpenButton[1].SetActive(true);
				m_OpenButton[4].SetActive(true);
				m_OpenButton[5].SetActive(true);
				m_OpenButton[6].SetActive(true);
				m_OpenButton[0].transform.localPosition = m_OpenType_00[0];
				m_OpenButton[1].transform.localPosition = m_OpenType_00[1];
				m_OpenButton[4].transform.localPosition = m_OpenType_00[2]; 
				m_OpenButton[5].transform.localPosition = m_OpenType_00[3];
				m_OpenButton[6].transform.localPosition = m_OpenType_00[4];
			}
		}

		// Badge values come from Net_Data per category; see Get_EventIconName for the mapping.
		Get_EventIconName(m_OpenButtonEventIcon[0],Net_Data.GetInstance().m_nShopCardEvnet);
		Get_EventIconName(m_OpenButtonEventIcon[1],Net_Data.GetInstance().m_nShopItemEvnet);
		Get_EventIconName(m_OpenButtonEventIcon[2],Net_Data.GetInstance().m_nShopPackageEvnet);
		Get_EventIconName(m_OpenButtonEventIcon[3],Net_Data.GetInstance().m_nShopEquipEvnet);
		Get_EventIconName(m_OpenButtonEventIcon[4],Net_Data.GetInstance().m_nShopMaguBallEvnet);
		Get_EventIconName(m_OpenButtonEventIcon[5],Net_Data.GetInstance().m_nShopGoldEvnet);
		Get_EventIconName(m_OpenButtonEventIcon[6],Net_Data.GetInstance().m_nShopBatEvnet);
	}
	
	/// <summary>
	/// Maps a badge code to a sprite: 0 hides the icon, and 1 to 4 show the sale, new, hot and
	/// event sprites. Any other code leaves the icon as it was.
	/// </summary>
	private void Get_EventIconName(UISprite Icon , int index)
	{
		switch(index)
		{
		    case 0:
			    Icon.gameObject.SetActive(false);
			    break;
		    case 1:
			    Icon.gameObject.SetActive(true);
			    Icon.spriteName = string.Format("common3_store_icon_sale");
			    break;
		    case 2:
			    Icon.gameObject.SetActive(true);
			    Icon.spriteName = string.Format("common3_store_icon_new");
			    break;
		    case 3:
			    Icon.gameObject.SetActive(true);
			    Icon.spriteName = string.Format("common3_store_icon_hot");
			    break;
		    case 4:
			    Icon.gameObject.SetActive(true);
			    Icon.spriteName = string.Format("common3_store_icon_event");
			    break;
		}
	}
	
	/// <summary>
	/// Per frame, once INIT has run and the scout list is loaded, this counts down the today-player
	/// timer. It also refreshes each preferential-purchase countdown. On the normal scout tab it
	/// updates the selected entry's text and progress, and hides the markers when no countdown has
	/// expired.
	/// </summary>
	private void Update()
	{
		if(!m_bInit){
			return;
		}

		if(m_bNetCheck[0]) {
			//Time Synk
			m_fNextScoutTime += RealTime.deltaTime;
			if(1f <= m_fNextScoutTime) {
				Net_Data.GetInstance().m_stTodayPlayerInfo.nTime -= m_fNextScoutTime;
				ScoutTime();
				m_fNextScoutTime	= 0;
			}
			else {
				// The label is redrawn every frame either way, so a refresh request fires as soon
				// as nTime reaches zero.
				ScoutTime();
			}

			// bTimeCheck records whether any entry has expired during this frame; it decides below
			// whether the markers stay visible.
			bool	bCheckIndex = false;
			bool	bTimeCheck = false;
			for( int k = 0; k < m_nPreeBuyTime.Length; k++ ) {
				bCheckIndex = false;
				// Remaining time is the start time minus the whole seconds since the action time.
				// Example: start time 7200 and 600 s elapsed give 6600 remaining.
				m_nPreeBuyTime[k] = (int)(Time.time - Net_Data.GetInstance().m_PreeBuyData[k].PreeBuyActionTime);
				m_nPreeBuyTime[k] = (int)Net_Data.GetInstance().m_PreeBuyData[k].PreeBuyStartTime - m_nPreeBuyTime[k];

				// Countdowns are recomputed on every tab, but text and markers are touched only on
				// the normal scout tab.
				if( m_nLowTab == (int)L_TAB.SCOUT_N ) {
					// The on-screen text follows only the entry whose index matches the currently
					// selected normal scout card.
					if( Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].nIdx == Net_Data.GetInstance().m_PreeBuyData[k].PreeBuyIndex ) {
						bCheckIndex = true;
					}

					if( m_nPreeBuyTime[k] > 0 ) {
						// 6600 s splits into 1 hour and (6600 % 3600) / 60 = 50 minutes.
						m_nPreeBuyTime_Hour[k]		= m_nPreeBuyTime[k] / 3600;
						m_nPreeBuyTime_Minutes[k]	= m_nPreeBuyTime[k] % 3600;
						m_nPreeBuyTime_Minutes[k]	= m_nPreeBuyTime_Minutes[k] / 60;
						m_bPreeBuyTime[k]			= false;

						if( bCheckIndex ) {
							m_PreeTimeText.text		= BpTextResourceManager.GetInstance().GetStringWithKey("freeplayercard_text2", new object[]{m_nPreeBuyTime_Hour[k], m_nPreeBuyTime_Minutes[k]});
							m_PreeBuyText.gameObject.SetActive(false);
							// The bar fills with (delay − remaining) / delay, so it grows as the
							// countdown runs down.
							m_PreeBuyProgressBar.value = ( Net_Data.GetInstance().m_PreeBuyData[k].PreeBuyDelayTime - m_nPreeBuyTime[k] ) / Net_Data.GetInstance().m_PreeBuyData[k].PreeBuyDelayTime;
						}
					}
					else {
						// An expired entry keeps the markers visible for this frame.
						bTimeCheck = true;

						if( bCheckIndex ) {
							m_PreeTimeText.text		= BpTextResourceManager.GetInstance().GetStringWithKey("freeplayercard_text1");
							if( !m_PreeBuyText.gameObject.activeSelf ) {
								m_PreeBuyText.gameObject.SetActive(true);
							}
							m_PreeBuyText.text		= BpTextResourceManager.GetInstance().GetStringWithKey("freeplayercard_text5");
							m_PreeBuyOpen[0].SetActive(true);
							m_PreeBuyOpen[1].SetActive(true);

							m_PreeBuyProgressBar.value = ( Net_Data.GetInstance().m_PreeBuyData[k].PreeBuyDelayTime - m_nPreeBuyTime[k] ) / Net_Data.GetInstance().m_PreeBuyData[k].PreeBuyDelayTime;

							// The scout list is redrawn once per expiry, so its cards can show the
							// new state; m_bPreeBuyTime blocks repeats on later frames.
							if( !m_bPreeBuyTime[k] ) {
								InitMiddle_SCOUT();
								m_bPreeBuyTime[k]	= true;
							}
						}
					}
				}
			}

			// With no expired entry this frame, the markers that Start or a past frame showed are
			// hidden again.
			if( m_nLowTab == (int)L_TAB.SCOUT_N ) {
				if( !bTimeCheck ) {
					m_PreeBuyOpen[0].SetActive(false);
					m_PreeBuyOpen[1].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Formats the today-player countdown into the current layout's time label. The first time it
	/// sees zero or less, it clamps to zero and requests fresh today-player info.
	/// </summary>
	public void ScoutTime()
	{
		// m_bScoutTime makes this a one-shot request.
		if( Net_Data.GetInstance().m_stTodayPlayerInfo.nTime <= 0  && m_bScoutTime ) {
			m_bScoutTime		= false;
			Net_Data.GetInstance().m_stTodayPlayerInfo.nTime = 0;
			Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO );
		}

		// nTime 3725.4 gives 3725 / 3600 = 1 hour, (3725.4 / 60 → 62) % 60 = 2 minutes and 3725 %
		// 60 = 5 seconds, so the label reads "01:02:05".
		m_nScoutHour		= (int)(Net_Data.GetInstance().m_stTodayPlayerInfo.nTime)/(3600);
		m_nScoutMinutes		= (int)(Net_Data.GetInstance().m_stTodayPlayerInfo.nTime/60)%(60);
		m_nScoutSeconds		= (int)(Net_Data.GetInstance().m_stTodayPlayerInfo.nTime)%(60);

		// The NGUI color tags show under an hour left in red and anything longer in green.
		if( m_nScoutHour < 1 ) {
			m_ScoutTimeAndPrice[m_nScoutTiemAndPrice].text = string.Format( "[ff0000]{0:00}:{1:00}:{2:00}[-]", m_nScoutHour, m_nScoutMinutes, m_nScoutSeconds );
		}
		else {
			m_ScoutTimeAndPrice[m_nScoutTiemAndPrice].text = string.Format( "[00ff00]{0:00}:{1:00}:{2:00}[-]", m_nScoutHour, m_nScoutMinutes, m_nScoutSeconds );
		}
	}

	//Today Player
	public void DrawTodayPlayer()
	{
		// Draws today's featured player into the current scout layout. nType 0 draws a batter, 1 a
		// pitcher and anything else a staff card; each type reuses its cached card and hides the
		// other two. The price, currency sprite and owned mask follow m_nTodayScout.
		int nType		= Net_Data.GetInstance().m_stTodayPlayerInfo.nType;
		int nIdx		= Net_Data.GetInstance().m_stTodayPlayerInfo.nIdx;
		int nPrice		= Net_Data.GetInstance().m_stTodayPlayerInfo.nPrice;
		int nPriceType	= Net_Data.GetInstance().m_stTodayPlayerInfo.nPriceType;

		Net_Data.GetInstance().bNetCheck = false;

		// A type's first draw creates the card under the layout's background; later draws redraw
		// into the cached object.
		if( nType == 0 ) {
			BatterInfo batter = PlayerData.GetInstance().GetBatterByIndex(nIdx);

			if( m_TodayCard[0] == null ) {
				m_TodayCard[0] = DrawPlayerCard.GetInstance().DrawBatterCard( batter, m_TodayCardBG[m_nScoutCardBG].transform, null, 0, true, false, -1, false, true);
			}
			else {
				m_TodayCard[0].SetActive(true);
				m_TodayCard[0] = DrawPlayerCard.GetInstance().DrawBatterCard( batter, null, m_TodayCard[0], 0, true, false, -1, false, true );
				
			}
			if( m_TodayCard[1] != null ) {
				m_TodayCard[1].SetActive(false);
			}
			if( m_TodayCard[2] != null ) {
				m_TodayCard[2].SetActive(false);
			}

			// At 0 the card is unmasked with the default label. Any other value shows the card's
			// have-mask with the mask's own label hidden, and switches the text to "Jp_text133".
			if( Net_Data.GetInstance().m_nTodayScout == 0 ) {
				m_TodayCard[0].GetComponent<PlayerCard_Piece>().Set_MI_HaveMask(false);
				m_NewShopPage_label7.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_label7");
			}
			else {
				m_TodayCard[0].GetComponent<PlayerCard_Piece>().Set_MI_HaveMask(true);
				GameObject haveMask = ObjectTools.findChild( m_TodayCard[0], "MI_HaveMask(Clone)", true );
				if( haveMask != null ) {
					GameObject maskLabel = ObjectTools.findChild( haveMask, "Label", true );
					if( maskLabel != null ) {
						maskLabel.SetActive(false);
					}
				}
				m_NewShopPage_label7.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text133");
			}
		}
		else if( nType == 1 ) {
			PitcherInfo pitcher = PlayerData.GetInstance().GetPitcherByIndex( nIdx );

			if( m_TodayCard[1] == null ) {
				m_TodayCard[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pitcher, m_TodayCardBG[m_nScoutCardBG].transform, null, 0, true, false, -1, false, true);
			}
			else {
				m_TodayCard[1].SetActive(true);
				m_TodayCard[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pitcher, null, m_TodayCard[1], 0, true, false, -1, false, true );
			}
			if( m_TodayCard[0] != null ) {
				m_TodayCard[0].SetActive(false);
			}
			if( m_TodayCard[2] != null ) {
				m_TodayCard[2].SetActive(false);
			}

			if( Net_Data.GetInstance().m_nTodayScout == 0 ) {
				m_NewShopPage_label7.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_label7");
				m_TodayCard[1].GetComponent<PlayerCard_Piece>().Set_MI_HaveMask(false);
			}
			else {
				m_TodayCard[1].GetComponent<PlayerCard_Piece>().Set_MI_HaveMask(true);
				GameObject haveMask = ObjectTools.findChild( m_TodayCard[1], "MI_HaveMask(Clone)", true );
				if( haveMask != null ) {
					GameObject maskLabel = ObjectTools.findChild( haveMask, "Label", true );
					if( maskLabel != null ) {
						maskLabel.SetActive(false);
					}
				}
				m_NewShopPage_label7.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text133");
			}
		}
		else {
			StaffInfo pService = PlayerData.GetInstance().GetStaffByIndex(nIdx);

			if( m_TodayCard[2] == null ) {
				m_TodayCard[2] = DrawPlayerCard.GetInstance().DrawCoachCard(pService, m_TodayCardBG[m_nScoutCardBG].transform, null, 0, true, false);
			}
			else {
				m_TodayCard[2].SetActive(true);
				m_TodayCard[2] = DrawPlayerCard.GetInstance().DrawCoachCard(pService, null, m_TodayCard[2], 0, true, false);
			}
			if( m_TodayCard[0] != null ) {
				m_TodayCard[0].SetActive(false);
			}
			if( m_TodayCard[1] != null ) {
				m_TodayCard[1].SetActive(false);
			}

			if( Net_Data.GetInstance().m_nTodayScout == 0 ) {
				m_NewShopPage_label7.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_label7");
				m_TodayCard[2].GetComponent<PlayerCard_Piece>().Set_MI_HaveMask(false);
			}
			else {
				m_TodayCard[2].GetComponent<PlayerCard_Piece>().Set_MI_HaveMask(true);
				GameObject haveMask = ObjectTools.findChild( m_TodayCard[2], "MI_HaveMask(Clone)", true );
				if( haveMask != null ) {
					GameObject maskLabel = ObjectTools.findChild( haveMask, "Label", true );
					if( maskLabel != null ) {
						maskLabel.SetActive(false);
					}
				}
				m_NewShopPage_label7.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text133");
			}
		}

		// The price label sits right after the layout's time label.
		m_ScoutTimeAndPrice[m_nScoutTiemAndPrice+1].text = string.Format( "{0}", nPrice );
		m_ScoutTodayPriceType.spriteName = CB_Util.GetInstance().Get_PriceType( nPriceType );

		// Same rule as the card mask: nonzero m_nTodayScout covers the scout button.
		if( Net_Data.GetInstance().m_nTodayScout == 0 ) {
			m_ScoutButtonMask[m_nScoutCardBG].SetActive(false);
		}
		else {
			m_ScoutButtonMask[m_nScoutCardBG].SetActive(true);
		}
	}

	//Scout
	void ScoutChange()
	{
		// m_nScoutActive 1 picks layout 0 with time and price labels 0 and 1. Any other value
		// picks layout 1 with labels 2 and 3.
		if( Net_Data.GetInstance().m_nScoutActive == 1 )
		{
			m_nScoutCardBG			= 0;
			m_nScoutTiemAndPrice	= 0;
			m_ScoutOpen[0].SetActive(true);
			m_ScoutOpen[1].SetActive(false);
		}
		else
		{
			m_nScoutCardBG			= 1;
			m_nScoutTiemAndPrice	= 2;
			m_ScoutOpen[0].SetActive(false);
			m_ScoutOpen[1].SetActive(true);
		}
	}

	public void MiddlePanel_Scout()
	{
		// Opens the scout category. On the first visit it only sends the player list request and
		// shows the loading indicator. Once m_bNetCheck[0] is set, it draws both lists, selects
		// the first normal card, plays the entry sounds and tweens, and opens either the requested
		// low tab or the special tab.
		INIT();

		inbox[0].SetActive(true);
		inbox[1].SetActive(false);

		// Set before drawing, so the selections made during setup play no tap sound, and cleared
		// below.
		m_bTabSound		= true;
		
		bWebCheck		= true;

		if( !m_bNetCheck[(int)M_TAB.SCOUT] ) {
			Indicator.GetInstance().Active();
			m_nMiddleTab	= (int)M_TAB.SCOUT;
			Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_PLAYERLIST );
		}
		else {
			if( !m_bLeftWeb[(int)M_TAB.SCOUT] ) {
				m_bLeftWeb[(int)M_TAB.SCOUT]	= true;
				m_LeftWebView2[(int)M_TAB.SCOUT]	= m_LeftWebView[ (int)M_TAB.SCOUT ].GetComponent<TweenRotation>();
			}

			// 스트레스 시스템 추가.
			Set_StressSystem();

			TopPanelChange( 1, (int)M_TAB.SCOUT );
			// With no selection, InitMiddle_SCOUT draws no highlight. The following
			// SelectMiddle_SCOUT then sees a changed index and sets the highlight on the normal
			// list, which TopPanelChange has just activated.
			m_nSelect[(int)M_TAB.SCOUT]		= -1;
			// The scout list's reply has set the scout flag: its buttons and layout are drawn on it.
			ScoutChange();
			InitMiddle_SCOUT();
			SelectMiddle_SCOUT( m_ScoutCard[0].gameObject );
			// With the special scout tab available, the normal tab is made current before any
			// requested tab is applied.
			if( Net_Data.GetInstance().m_nPMBuyActive == 1 ) {
				if( !m_bTabSound ) {
					Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
					m_bTabSound		= true;
				}

				LowTab( (int)L_TAB.SCOUT_N );
			}
			else {
				// Without special scouts only the normal tab exists, so its heading and the marker
				// are shifted.
				m_ScoutTabText.transform.localPosition	= new Vector3(-118, 149, 0);
				m_PreeBuyOpen[1].transform.localPosition = new Vector3(-125, 25, 0);
			}

			m_HaveCountOBJ.SetActive(true);
			m_ItemAndEquip.text			= BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text1");

			m_HaveCardCnt.text	= string.Format("{0}/{1}", PlayerData.GetInstance().m_stHavePlayer.count, UserInfo.GetInstance().m_stUserInfo.nSlot);
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
			if(!Director.MenuDirector.GetInstance().m_bTutorial)
			{
				// Range(0, 2) with integers yields 0 or 1, choosing one of two cheers.
				int rnd = UnityEngine.Random.Range(0,2);
				switch(rnd)
				{
					case 0:
						Sound_Control.GetInstance().Play_Cheer( 2601 ,-1);
						break;
					case 1:
						Sound_Control.GetInstance().Play_Cheer( 2602 ,-1);
						break;
				}
			}	
			m_bTabSound = false;

			m_LeftWebView[(int)M_TAB.SCOUT].ResetToBeginning();
			m_LeftWebView2[(int)M_TAB.SCOUT].ResetToBeginning();

			m_LeftWebView[(int)M_TAB.SCOUT].PlayForward();
			m_LeftWebView2[(int)M_TAB.SCOUT].PlayForward();

			// m_nShopStart[2] is a one-shot low-tab request; -1 means none. Without a request, the
			// special tab opens when it exists, since LowPanel_ScoutSpacial returns early when it
			// does not. A request is applied and then reset to -1.
			if( Director.MenuDirector.GetInstance().m_nShopStart[2] == -1 ) {
				m_nSelect[1]	= -1;
				LowPanel_ScoutSpacial();
				m_ScrollView[(int)M_TAB.SCOUT].horizontalScrollBar.value = 0f;
				if( Net_Data.GetInstance().m_nPMBuyActive == 1 ) {
					m_ScrollView[(int)M_TAB.SCOUT+1].horizontalScrollBar.value = 0f;
				}
			}
			else {
				switch(Director.MenuDirector.GetInstance().m_nShopStart[2]) {
					case (int)L_TAB.SCOUT_N:	LowPanel_ScoutNormal();			break;
					case (int)L_TAB.SCOUT_S:	LowPanel_ScoutSpacial();		break;
				}

				m_ScrollView[(int)M_TAB.SCOUT].horizontalScrollBar.value = 0f;
				if( Net_Data.GetInstance().m_nPMBuyActive == 1 ) {
					m_ScrollView[(int)M_TAB.SCOUT+1].horizontalScrollBar.value = 0f;
				}

				Director.MenuDirector.GetInstance().m_nShopStart[2]	= -1;
			}

			// Marks the player as busy in the shop for invite handling; Invoke_Return resets it.
			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.SHOP );
		}
	}

	//Item
	public void MiddlePanel_ITEM()
	{
		// Opens the item category. It shares m_bNetCheck[1] and the item list request with
		// packages. Once loaded, it draws the list, selects the first card, sets up event text and
		// optionally opens a requested item's buy popup.
		INIT();

		m_bTabSound		= true;
		bWebCheck		= true;
		
		if( !m_bNetCheck[(int)M_TAB.ITEM] ) {
			Indicator.GetInstance().Active();
			m_nMiddleTab	= (int)M_TAB.ITEM;
			Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_ITEMLIST );
 		}
		else {
			if( !m_bLeftWeb[(int)M_TAB.ITEM] ) {
				m_bLeftWeb[(int)M_TAB.ITEM]			= true;
				m_LeftWebView2[(int)M_TAB.ITEM]		= m_LeftWebView[ (int)M_TAB.ITEM ].GetComponent<TweenRotation>();
			}

			m_BuyPopupKey	= -1;
			
			TopPanelChange( 1, (int)M_TAB.ITEM );

            // Resets the description to its normal spot, because SCOUT_SelectEvent moves it when a
            // preferential purchase applies.
            m_InboxDesc[1].transform.localPosition = new Vector3(-258, -14, 0);

			InitMiddle_ITEM();

			// Slot 2 is the item selection; clearing it makes the following select draw the
			// highlight.
			m_nSelect[2]		= -1;
			SelectMiddle_ITEM( m_ItemCard[0].gameObject );

			m_ItemAndEquip.text			= BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");

			m_HaveCountOBJ.SetActive(false);
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
			m_bTabSound		= false;

			m_LeftWebView[(int)M_TAB.ITEM].ResetToBeginning();
			m_LeftWebView2[(int)M_TAB.ITEM].ResetToBeginning();

			m_LeftWebView[(int)M_TAB.ITEM].PlayForward();
			m_LeftWebView2[(int)M_TAB.ITEM].PlayForward();

			SetEvnetText();
			DrawEventText();

			//Use
			if( Director.MenuDirector.GetInstance().m_nShopStart[2] == 1 ) {
				int i = 0;
				for(i = 0; i < Data_Base.CardShopData.GetInstance().m_stCardShop.nGoodsUseItemCnt; i++){
					if(Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[i].nIdx == 99)
					{
						SelectMiddle_ITEM( m_ItemCard[i%6].gameObject );
						break;
					}
				}
				CARD_BUY_Button_0();
				Director.MenuDirector.GetInstance().m_nShopStart[2] = -1;
			}

			//Leftbanner
			if( !Net_Data.GetInstance().m_bLeftPromotion ) {
				Net_Data.GetInstance().m_bLeftPromotion = true;
				Invoke( "WepView_Active", 1f );
			}

			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.SHOP );
		}
	}

	//Package
	public void MiddlePanel_Package()
	{
		// Opens the package category on the item list's loaded flag and request. If no packages
		// are on sale, a warning popup appears and the previous panel stays.
		INIT();

		m_bTabSound		= true;
		bWebCheck		= true;
		
		if( !m_bNetCheck[(int)M_TAB.ITEM] ) {
			Indicator.GetInstance().Active();
			m_nMiddleTab	= (int)M_TAB.PACKAGE;
			Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_ITEMLIST );
		}
		else {
			if( Data_Base.CardShopData.GetInstance().m_stCardShop.nGoodsPackageItemCnt <= 0 ) {
				string temp = "Warnning!! Contents is not Open";

				PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION, string.Empty, temp );
				return;
			}

			if( !m_bLeftWeb[3] ) {
				m_bLeftWeb[3]			= true;
				m_LeftWebView2[3]		= m_LeftWebView[ 3 ].GetComponent<TweenRotation>();
			}

			// Shows the tab box of the price panel before drawing the list.
			setVisiblePriceBuyTabBox( true );

			TopPanelChange( 2, (int)M_TAB.PACKAGE );
						
			InitMiddle_PACKAGE();

			m_nSelect[3]		= -1;
			SelectMiddle_PACKAGE( m_PackageCard[0].gameObject );

			m_ShopPageTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text3");

			m_HaveCountOBJ.SetActive(false);
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
			m_bTabSound		= false;

			m_LeftWebView[3].ResetToBeginning();
			m_LeftWebView2[3].ResetToBeginning();

			m_LeftWebView[3].PlayForward();
			m_LeftWebView2[3].PlayForward();

			SetEvnetText();
			DrawEventText();

			// banner
			if( !Net_Data.GetInstance().m_bLeftPromotion ) {
				Net_Data.GetInstance().m_bLeftPromotion = true;
				Invoke( "WepView_Active", 1f );
			}

			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.SHOP );
		}
	}

	//Equip
	public void MiddlePanel_Equip()
	{
		// Opens the equipment category, guarded by m_bNetCheck[2] and the equipment list request.
		// The owned count reads the new-concept equipment list when new_equip is 1, and Net_Data's
		// count otherwise.
		INIT();

		m_bTabSound		= true;
		bWebCheck		= true;
		
		if( !m_bNetCheck[2] ) {
			Indicator.GetInstance().Active();
			m_nMiddleTab	= (int)M_TAB.EQUIP;
			Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EQUIPMENTLIST );
		}
		else {
			if( !m_bLeftWeb[2] ) {
				m_bLeftWeb[2]		= true;
				m_LeftWebView2[2]	= m_LeftWebView[ 2 ].GetComponent<TweenRotation>();
			}

			m_BuyPopupKey	= -1;
			
			TopPanelChange( 1, (int)M_TAB.EQUIP );

			m_InboxDesc[1].transform.localPosition = new Vector3(-258, -14, 0);

			InitMiddle_EQUIP();

			m_nSelect[4]		= -1;
			SelectMiddle_EQUIP( m_EquipmentCard[0].gameObject );

			m_ShopPageTitle.text		= BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text4");

			m_HaveCountOBJ.SetActive(true);
			m_ItemAndEquip.text			= BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text4");

            if(UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
			{
				m_HaveCardCnt.text	= string.Format("{0}/{1}", UserInfo.GetInstance().m_stTotalEquipHaveList_new.Count, UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
			}
			else
			{
				m_HaveCardCnt.text	= string.Format("{0}/{1}", Net_Data.GetInstance().m_nHaveEquipCnt, UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
			}

			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
			m_bTabSound		= false;

			m_LeftWebView[2].ResetToBeginning();
			m_LeftWebView2[2].ResetToBeginning();

			m_LeftWebView[2].PlayForward();
			m_LeftWebView2[2].PlayForward();

			//Leftbanner
			if( !Net_Data.GetInstance().m_bLeftPromotion ) {
				Net_Data.GetInstance().m_bLeftPromotion = true;
				Invoke( "WepView_Active", 1f );
			}

			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.SHOP );
		}
	}

	//Magu
	public void MiddlePanel_MaguBall() {
		// Opens the premium-currency category. It requests the goods list until both the list flag
		// and a market are known. Once loaded, it reflows the premium, normal and discount sub
		// tabs to the available goods and picks the opening sub tab from the one-shot request in
		// m_nShopStart[2].
		INIT();

		m_bTabSound		= true;
		bWebCheck		= true;


		// An undefined market sends the code down this path even when the list is loaded.
		// InitMarketType runs first, and if the market is still undefined, the market-type popup
		// opens instead of a request. Either way the method returns, and drawing waits for a later
		// call.
		if( !m_bNetCheck[3] || Network_Web.Net_Data.GetInstance().m_eInappMarketID == EnumList.BpSystem_CarrierID.NotDefined ) {
			// 마켓 관련 수정 : 초기화 됬는지 먼저 봐야한다.
			Network_Web.Net_Data.GetInstance().InitMarketType();
			if( Network_Web.Net_Data.GetInstance().m_eInappMarketID == EnumList.BpSystem_CarrierID.NotDefined ) {
				if( m_MarketTypePopup != null ) {
					m_MarketTypePopup.gameObject.SetActive( true );
					m_MarketTypePopup.m_bPriceBuyPopup = false;
				}
			} else {
				Indicator.GetInstance().Active();
				m_nMiddleTab	= (int)M_TAB.MAGU;
				Net_Mgr.GetInstance().Web_Request( eWEBCOMM.ITEM_GOODSPURCHASELIST );
			}
			return;
		}

		if( !m_bLeftWeb[3] ) {
			m_bLeftWeb[3]		= true;
			m_LeftWebView2[3]	= m_LeftWebView[ 3 ].GetComponent<TweenRotation>();
		}

		TopPanelChange( 2, (int)M_TAB.MAGU );
		SetEvnetText();
		// The currency panel hides the price tab box that gold and bat show.
		setVisiblePriceBuyTabBox( false );

		InitMiddle_MAGUBALL();

		m_nSelect[5]		= -1;
		SelectMiddle_MAGUBALL( m_MaguCard[0].gameObject );
		
		m_ShopPageTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text6");

		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
		if(!Director.MenuDirector.GetInstance().m_bTutorial)
		{
			Sound_Control.GetInstance().Play_Cheer( 2605 ,-1);
		}
		m_bTabSound		= false;

		m_LeftWebView[3].ResetToBeginning();
		m_LeftWebView2[3].ResetToBeginning();

		m_LeftWebView[3].PlayForward();
		m_LeftWebView2[3].PlayForward();


		// shop tab .
		bool isExistCanPurchasePremium = false;		// 선물가능한 구매 상품이 존재하는 지.
		bool isExistBargainSale = false;			// 특매제품이 존재하는 지 확인.
		bool isExistSmartPackage	= false;		// 스마트 패키지가 존재하는 지.

		// A smart-package list takes priority: while one exists, the monthly premium list is not
		// checked, so isExistCanPurchasePremium stays false.
		if( Data_Base.GunyCashData.GetInstance().m_stSmartPackageList.Count > 0)
		{
			isExistSmartPackage = true;
		}
		else if( Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList.Count > 0 )
		{
			for(int i=0; i<Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList.Count; i++)
			{
				if(Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[i].bPurchaseEnable)
				{
					isExistCanPurchasePremium = true;
					break;
				}
			}			
		}
		
		// Discount goods count only if at least one entry is still enabled.
		if( Data_Base.GunyCashData.GetInstance().m_stBargainSaleList.Count > 0 ) {
			for(int i=0; i<Data_Base.GunyCashData.GetInstance().m_stBargainSaleList.Count; i++) {
				if(Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[i].bEnable) {
					isExistBargainSale = true;
					break;
				}
			}
		}

		// With no purchasable premium, the premium tab is hidden and the other tabs move left:
		// discount takes normal's place, normal takes premium's.
		if(isExistSmartPackage) {
			MaguballShop.GetInstance().OnClickMaguballShopTab_Premium();
		}else if(!isExistCanPurchasePremium) {
			if(m_Maguball_SubTab[0].activeSelf) {
				m_Maguball_SubTab[2].transform.localPosition	= m_Maguball_SubTab[1].transform.localPosition;
				m_Maguball_SubTab[1].transform.localPosition	= m_Maguball_SubTab[0].transform.localPosition;
				m_Maguball_SubTab[0].SetActive(false);
			}
			MaguballShop.GetInstance().OnClickMaguballShopTab_Normal();
		}else if(!m_Maguball_SubTab[0].activeSelf) {
			m_Maguball_SubTab[0].SetActive(true);
			m_Maguball_SubTab[0].transform.localPosition = new Vector3(0, 0, 0);
			m_Maguball_SubTab[1].transform.localPosition = new Vector3(124, 0, 0);
			if(m_Maguball_SubTab[2].activeSelf) {
				m_Maguball_SubTab[2].transform.localPosition = new Vector3(248, 0, 0);
			}
		}

		// The discount tab sits 124 units right of the normal tab when it is shown again.
		if(!isExistBargainSale) {
			m_Maguball_SubTab[2].SetActive(false);
		}else if(!m_Maguball_SubTab[2].activeSelf) {
			m_Maguball_SubTab[2].SetActive(true);
			float pos = m_Maguball_SubTab[1].transform.localPosition.x;
			m_Maguball_SubTab[2].transform.localPosition = new Vector3(pos+124, 0, 0);
		}

		// 들어와서의 초기 탭 설정.
		switch(Director.MenuDirector.GetInstance().m_nShopStart[2]) {
				// Requested premium tab: with no purchasable premium it opens smart package when
				// discounts exist, normal otherwise. During a month event it opens discount or
				// normal instead of premium.
				case (int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_PREMIUM : {
					if(!isExistCanPurchasePremium) {
						if(isExistBargainSale) {
							MaguballShop.GetInstance().OnClickMaguballShopTab_SmartPackage();
						}else {
							MaguballShop.GetInstance().OnClickMaguballShopTab_Normal();
						}
					}else {
						if(Data_Base.UserInfo.GetInstance().IsMonthEvent()) {
							if(isExistBargainSale) {
								MaguballShop.GetInstance().OnClickMaguballShopTab_Discount();
							}else {
								MaguballShop.GetInstance().OnClickMaguballShopTab_Normal();
							}
						}else {
							MaguballShop.GetInstance().OnClickMaguballShopTab_Premium();
						}
					}
				} break;

				case (int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_NORMAL: {
					MaguballShop.GetInstance().OnClickMaguballShopTab_Normal();
				} break;

				case (int)eMAGUSHOP_TAB.eMAGUSHOP_TAB_DISCOUNT: {
					if(!isExistBargainSale) {
						MaguballShop.GetInstance().OnClickMaguballShopTab_Normal();
					}else {
						MaguballShop.GetInstance().OnClickMaguballShopTab_Discount();
					}
				} break;

				// No request: smart package first, then premium (or discount or normal during a
				// month event), then discount, then normal.
				default : {
					if(isExistSmartPackage) {
						MaguballShop.GetInstance().OnClickMaguballShopTab_Premium();
					}else if( isExistCanPurchasePremium ) {
						if(Data_Base.UserInfo.GetInstance().IsMonthEvent()) {
							if(!isExistBargainSale) {
								MaguballShop.GetInstance().OnClickMaguballShopTab_Normal();
							}else {
								MaguballShop.GetInstance().OnClickMaguballShopTab_Discount();
							}
						}else {
							MaguballShop.GetInstance().OnClickMaguballShopTab_Premium();
						}
					}else if(isExistBargainSale) {
						MaguballShop.GetInstance().OnClickMaguballShopTab_Discount();
					}else {
						MaguballShop.GetInstance().OnClickMaguballShopTab_Normal();
					}
				} break;
		}

		// The request is used once.
		Director.MenuDirector.GetInstance().m_nShopStart[2]	= -1;
		
		if( !Net_Data.GetInstance().m_bLeftPromotion ) {
			Net_Data.GetInstance().m_bLeftPromotion = true;
			Invoke( "WepView_Active", 1f );
		}

        // Unlike the card categories, the currency, gold and bat pages mark the busy state as PAY.
        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.PAY );
	}

	//Gold
	public void MiddlePanel_Gold() {
		// Opens the gold category. It shares m_bNetCheck[3] and the goods purchase list request
		// with currency and bat; once loaded, it draws the exchange list and selects the first
		// entry.
		setVisiblePriceBuyTabBox( true );
		INIT();

		m_bTabSound		= true;
		bWebCheck		= true;

		if( !m_bNetCheck[3] ) {
			Indicator.GetInstance().Active();
			m_nMiddleTab	= (int)M_TAB.GOLD;
			Net_Mgr.GetInstance().Web_Request( eWEBCOMM.ITEM_GOODSPURCHASELIST );
		}
		else {
			if( !m_bLeftWeb[3] ) {
				m_bLeftWeb[3]		= true;
				m_LeftWebView2[3]	= m_LeftWebView[ 3 ].GetComponent<TweenRotation>();
			}

			TopPanelChange( 2, (int)M_TAB.GOLD );

			InitMiddle_GOLD();

			m_nSelect[6]		= -1;
			SelectMiddle_GOLD( m_GoldCard[0].gameObject );

			m_ShopPageTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text7");

			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
			if(!Director.MenuDirector.GetInstance().m_bTutorial)
			{
                Sound_Control.GetInstance().Play_Cheer( 2606 ,-1);
			}
			m_bTabSound		= false;

			m_LeftWebView[3].ResetToBeginning();
			m_LeftWebView2[3].ResetToBeginning();

			m_LeftWebView[3].PlayForward();
			m_LeftWebView2[3].PlayForward();

			SetEvnetText();
			DrawEventText();

			// banner
			if( !Net_Data.GetInstance().m_bLeftPromotion ) {
				Net_Data.GetInstance().m_bLeftPromotion = true;
				Invoke( "WepView_Active", 1f );
			}

			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.PAY );
		}
	}

	//Bat
	public void MiddlePanel_Bat() 
	{
		// Opens the bat category on the same goods list flag and request as gold. The list length
		// is the full bat exchange array, with no zero-entry filtering.
		setVisiblePriceBuyTabBox( true );
		INIT();

		m_bTabSound		= true;
		bWebCheck		= true;
		
		if( !m_bNetCheck[3] ) {
			Indicator.GetInstance().Active();
			m_nMiddleTab	= (int)M_TAB.BAT;
			Net_Mgr.GetInstance().Web_Request( eWEBCOMM.ITEM_GOODSPURCHASELIST );
		}
		else {
			if( !m_bLeftWeb[3] ) {
				m_bLeftWeb[3]		= true;
				m_LeftWebView2[3]	= m_LeftWebView[ 3 ].GetComponent<TweenRotation>();
			}

			TopPanelChange( 2, (int)M_TAB.BAT );

			InitMiddle_BAT();

			m_nSelect[7]		= -1;
			SelectMiddle_BAT( m_BatCard[0].gameObject );

			m_ShopPageTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text8");

			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_20 );
			
			m_bTabSound		= false;

			m_LeftWebView[3].ResetToBeginning();
			m_LeftWebView2[3].ResetToBeginning();

			m_LeftWebView[3].PlayForward();
			m_LeftWebView2[3].PlayForward();
			
			SetEvnetText();
			DrawEventText();

			// banner
			if( !Net_Data.GetInstance().m_bLeftPromotion ) {
				Net_Data.GetInstance().m_bLeftPromotion = true;
				Invoke( "WepView_Active", 1f );
			}

			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.PAY );
		}
	}

	//
	public void TopPanelChange( int Top_idx, int Middle_idx )
	{

		// Shows only the chosen top panel and records it.
		for( int i = 0; i < (int)T_TAB.MAX; i++ ) {
			m_TopPanel[i].SetActive(false);
		}

		m_TopPanel[Top_idx].SetActive(true);

		m_nTopTab			= Top_idx;

		// M_TAB.SCOUT is 0, the same value as T_TAB.SHOP, so for the front page only the top panel
		// changes and the middle and low panels are left as they were.
		if( Top_idx != (int)M_TAB.SCOUT ) {
			// Hides middle panels 0 to 7, shows the chosen one and resets the low panels to the
			// normal scout list.
			for( int i = 0; i < (int)M_TAB.SPONSOR+1; i++ ) {
				m_MiddlePanel[i].SetActive(false);
			}

			m_MiddlePanel[Middle_idx].SetActive(true);
			m_nMiddleTab	= Middle_idx;

			m_LowPanel[0].SetActive(true);
			m_LowPanel[1].SetActive(false);
		}
	}

	// cash, gunyexchange 이벤트 문구를 랜덤하게 표시한다.
	private void DrawEventText() {
		// Writes one event line to both m_EventText labels and the first currency event label. It
		// does nothing until SetEvnetText has built the list.
		if(m_strEventText != null) {
			// Event-buy mode overrides the list with a fixed text.
			if( Network_Web.Net_Data.GetInstance().m_nEventBuyCheck == 1 )
			{
                m_EventText[0].text = m_EventText[1].text = m_Maguball_EventText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text44");
			}
			else if( m_strEventText.Count > 0 ) {
				if( m_strEventText.Count == 1 ) {
					m_EventText[0].text = m_EventText[1].text = m_Maguball_EventText[0].text = m_strEventText[0];
				}
				else {
					// Range with integers excludes the upper bound, so any entry can be drawn.
					m_EventText[0].text = m_EventText[1].text = m_Maguball_EventText[0].text = m_strEventText[UnityEngine.Random.Range( 0, m_strEventText.Count )];
				}
			} else {
				m_EventText[0].text = m_EventText[1].text = m_Maguball_EventText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text41");
			}
			// The second currency label always gets the same fixed text.
			m_Maguball_EventText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("special_maguball_text1");
		}
	}

	/// <summary>
	/// Builds the event line list once: one line per cash purchase with a bonus and one per gold
	/// exchange with a bonus. Later calls return early, so the list does not refresh while the page
	/// lives.
	/// </summary>
	private void SetEvnetText() {
		if(m_strEventText != null) {
			return;
		}

		m_strEventText = new List<string>();

		int i;
		string		cash_event_str = string.Empty;
		for( i = 0; i < Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList.Length; i++ ) {
			if( Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[i].nBounusCash > 0 ) {
				cash_event_str = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text41", new object[]{Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[i].nCash, Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[i].nBounusCash});
				m_strEventText.Add(cash_event_str);
			}
		}
		for( i = 0; i < Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList.Length; i++ ) {
			if( Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[i].nBounus > 0 ) {
				// The exchange bonus is divided by 10000 in integer math before formatting, so
				// 25000 shows as 2.
				cash_event_str = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text42", new object[]{Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[i].nGuny, Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[i].nBounus / 10000});
				m_strEventText.Add(cash_event_str);
			}
		}
	}

	//Panel#Scout#0#0
	public void LowPanel_ScoutNormal()
	{
		// Handler for the normal scout low tab. The tab sound plays only when no setup is in
		// progress, and the current normal selection is shown again.
		if( Net_Data.GetInstance().m_nPMBuyActive == 1 ) {
			if( !m_bTabSound ) {
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
				m_bTabSound		= true;
			}
			
			LowTab( (int)L_TAB.SCOUT_N );
		}

		SCOUT_SelectEvent( m_nSelect[(int)M_TAB.SCOUT] );
		m_bTabSound		= false;
	}

	//Panel#Scout#0#1
	public void LowPanel_ScoutSpacial()
	{
		// Handler for the special scout low tab; it does nothing when special scouts are off. With
		// no special selection yet, it selects the card in ring slot 0; otherwise it redraws the
		// stored selection.
		if( Net_Data.GetInstance().m_nPMBuyActive == 0 )
			return;

		if( !m_bTabSound ) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

			m_bTabSound		= true;
		}

		LowTab( (int)L_TAB.SCOUT_S );

		if( m_nSelect[1] == -1 ) {
			SelectMiddle_SCOUT( m_EventScoutCard[0].gameObject );
		}
		else {
			SCOUT_SelectEvent( m_nSelect[1] );
		}

		m_bTabSound		= false;
	}

	//Panel#Scout#0#LowTab
	public void LowTab( int Low_idx )
	{
		// Records the low tab for Update and makes its panel, effect and button sprite the only
		// selected ones.
		m_nLowTab		= Low_idx;

		for( int i = 0; i < (int)L_TAB.MAX; i++ ) {
			m_LowPanel[i].SetActive(false);
			m_LowTabButtonEffect[i].SetActive(false);

			m_LowTabButton[i].spriteName	= string.Format( "common_tab_btn_1" );
		}

		m_LowPanel[Low_idx].SetActive(true);
		m_LowTabButtonEffect[Low_idx].SetActive(true);
		m_LowTabButton[Low_idx].spriteName	= string.Format( "common_tab_btn_2" );
	}

	/// <summary>
	/// Rebuilds the normal scout list and, when special scouts are on, the special list. Lists
	/// shorter than five are padded to five with empty cards. Each low panel is turned on for its
	/// rebuild and then restored to its earlier state, and a rebuild keeps the scroll position
	/// while a first build starts at zero.
	/// </summary>
	public void InitMiddle_SCOUT()
	{
		int PlayerMAX = Data_Base.CardShopData.GetInstance().m_stCardShop.nGoodsPlayerCnt;
		int j = 0;
		int slot = 0;
		int slot2 = 0;

		float fTempScroll = 0f;
		float fRoundUpValue = 0f;
		bool isActivity = m_LowPanel[0].activeSelf;

		m_LowPanel[0].SetActive( true );

		// Padding example: 3 goods give j = 2, so five items are built and indexes 3 and 4 draw
		// empty cards.
		if( PlayerMAX < 5 )
		{
			j = 5 - PlayerMAX;
		}

		// The template is loaded only on the first build. Later builds save the scroll value so
		// the Update-driven redraw does not jump the list.
		if( m_ScrollView[(int)M_TAB.SCOUT].TemplatePrefab == null ) {
			m_ScrollView[(int)M_TAB.SCOUT].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}
		else {
			fTempScroll = m_ScrollView[(int)M_TAB.SCOUT].horizontalScrollBar.value;
		}

		m_ScrollView[(int)M_TAB.SCOUT].SetTemplate(PlayerMAX+j, 1.25f);
		// The callback stores each recycled item in the six-entry ring and names it with its list
		// index, which SelectMiddle_SCOUT later parses. Only the item whose index equals the
		// stored selection shows its cover.
		m_ScrollView[(int)M_TAB.SCOUT].Init((PlayerMAX+j), (UIListItem item, int index) => {
			m_ScoutCard[slot]		= item.Target.GetComponent<RewardCard>();
			m_ScoutCard[slot].name	= index.ToString();
			m_ScoutCard[slot].transform.localScale	= _templeteVec3;

			if(index < PlayerMAX) {
				if( index == m_nSelect[(int)M_TAB.SCOUT] ) {
					m_ScoutCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.SCOUT, index, 0, gameObject);
					m_Select[(int)M_TAB.SCOUT]= m_ScoutCard[slot].Get_Cover();
					if(m_Select[(int)M_TAB.SCOUT]!=null){
						m_ScoutCard[slot].Get_Cover().SetActive(true);
					}
				}
				else {
					m_ScoutCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.SCOUT, index, 0, gameObject);
					m_ScoutCard[slot].Get_Cover().SetActive(false);
				}
			}
			else {
				m_ScoutCard[slot].DrawEmptyCard((int)EnumList.eCARDSHOP_TYPE.SCOUT);
			}

			// The ring counter wraps from 5 to 0 independently of index.
			slot++;			
			if( slot > 5 )
				slot = 0;
		}, 1f);

		m_ScrollView[(int)M_TAB.SCOUT].horizontalScrollBar.value = fTempScroll;

		m_LowPanel[0].SetActive( isActivity );
		isActivity = m_LowPanel[1].activeSelf;
		m_LowPanel[1].SetActive( true );

		int EPlayerMAX = Data_Base.CardShopData.GetInstance().m_stCardShop.nGoodsEventPlayerCnt;
		int j2 = 0;

		if( EPlayerMAX < 5 )
		{
			j2 = 5 - EPlayerMAX;
		}

		// The special list follows the same pattern with its own ring counter, selection slot 1
		// and the special card type.
		if( Net_Data.GetInstance().m_nPMBuyActive == 1 ) {
			if( m_ScrollView[(int)M_TAB.SCOUT+1].TemplatePrefab == null ) {
				m_ScrollView[(int)M_TAB.SCOUT+1].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
			}
			else {
				fRoundUpValue = m_ScrollView[(int)M_TAB.SCOUT+1].horizontalScrollBar.value;
			}

			m_ScrollView[(int)M_TAB.SCOUT+1].SetTemplate(EPlayerMAX+j2, 1.25f);
			m_ScrollView[(int)M_TAB.SCOUT+1].Init((EPlayerMAX+j2), (UIListItem item, int index) => {
				m_EventScoutCard[slot2]		= item.Target.GetComponent<RewardCard>();
				m_EventScoutCard[slot2].name	= index.ToString();
				m_EventScoutCard[slot2].transform.localScale	= _templeteVec3;

				if(index < EPlayerMAX) {
					if( index == m_nSelect[1] ) {
						m_EventScoutCard[slot2].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.SCOUT_SPECIAL, index, 0, gameObject);
						m_Select[1] = m_EventScoutCard[slot2].Get_Cover();
						if(m_Select[1]!=null){
							m_EventScoutCard[slot2].Get_Cover().SetActive(true);
						}
					}
					else {
						m_EventScoutCard[slot2].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.SCOUT_SPECIAL, index, 0, gameObject);
						m_EventScoutCard[slot2].Get_Cover().SetActive(false);
					}
				}
				else {
					m_EventScoutCard[slot2].DrawEmptyCard((int)EnumList.eCARDSHOP_TYPE.SCOUT_SPECIAL);
				}

			slot2++;
			if( slot2 > 5 )
				slot2 = 0;
			}, 1f);

			m_LowPanel[1].SetActive( isActivity );
			m_ScrollView[(int)M_TAB.SCOUT+1].horizontalScrollBar.value = fRoundUpValue;
		}
		else {
			// With special scouts off, the normal tab widens to 546 units and the special tab
			// button disappears.
			m_LowTabButton[0].width = 546;
			m_LowTabButton[0].spriteName = string.Format( "common_tab_btn_1" );
			m_LowTabButton[1].gameObject.SetActive(false);
			m_LowTabButtonEffect[0].SetActive(false);
			m_LowPanel[1].SetActive( isActivity );
		}
	}

	/// <summary>
	/// Rebuilds the item list with exactly nGoodsUseItemCnt cards and no padding, highlighting
	/// selection slot 2, then scrolls to the start.
	/// </summary>
	public void InitMiddle_ITEM()
	{
		int slot = 0;
		int ItemMAX = Data_Base.CardShopData.GetInstance().m_stCardShop.nGoodsUseItemCnt;

		if( m_ScrollView[2].TemplatePrefab == null ) {
			m_ScrollView[2].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}

		m_ScrollView[2].SetTemplate(ItemMAX, 1.25f);
		m_ScrollView[2].Init(ItemMAX, (UIListItem item, int index) => {
			m_ItemCard[slot]		= item.Target.GetComponent<RewardCard>();
			m_ItemCard[slot].name	= index.ToString();
			m_ItemCard[slot].transform.localScale	= _templeteVec3;

			if( index == m_nSelect[2] ) {
				m_ItemCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.USE_ITEM, index, 0, gameObject);

				m_Select[2] = m_ItemCard[slot].Get_Cover();
				if(m_Select[2]!= null) {
					m_ItemCard[slot].Get_Cover().SetActive(true);
				}
			}
			else {
				m_ItemCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.USE_ITEM, index, 0, gameObject);
				m_ItemCard[slot].Get_Cover().SetActive(false);
			}
			slot++;
			if( slot > 5 )
				slot = 0;
		}, 1f);

		m_ScrollView[2].horizontalScrollBar.value = 0f;
	}

	/// <summary>
	/// Rebuilds the package list the same way, on selection slot 3.
	/// </summary>
	public void InitMiddle_PACKAGE()
	{
		int slot = 0;
		int PackageMAX = Data_Base.CardShopData.GetInstance().m_stCardShop.nGoodsPackageItemCnt;

		if( m_ScrollView[3].TemplatePrefab == null ) {
			m_ScrollView[3].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}

		m_ScrollView[3].SetTemplate(PackageMAX, 1.25f);
		m_ScrollView[3].Init(PackageMAX, (UIListItem item, int index) => {
			m_PackageCard[slot]			= item.Target.GetComponent<RewardCard>();
			m_PackageCard[slot].name	= index.ToString();
			m_PackageCard[slot].transform.localScale	= _templeteVec3;

			if( index == m_nSelect[3] ) {
				m_PackageCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.PACKAGE_ITEM, index, 0, gameObject);

				m_Select[3] = m_PackageCard[slot].Get_Cover();
				if(m_Select[3]!= null) {
					m_PackageCard[slot].Get_Cover().SetActive(true);
				}
			}
			else {
				m_PackageCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.PACKAGE_ITEM, index, 0, gameObject);
				m_PackageCard[slot].Get_Cover().SetActive(false);
			}
			slot++;
			if( slot > 5 )
				slot = 0;
		}, 1f);

		m_ScrollView[3].horizontalScrollBar.value = 0f;
		// With fewer than five packages the scroll view is disabled.
		if( PackageMAX < 5 ) {
			m_ScrollView[3].enabled = false;
		}
	}

	/// <summary>
	/// Rebuilds the equipment list from Net_Data's shop equipment. A short list is padded to five
	/// with empty cards, and selection slot 4 is highlighted.
	/// </summary>
	public void InitMiddle_EQUIP()
	{
		int max = Network_Web.Net_Data.GetInstance().m_stShopEquipData.Count;
		int j = 0;
		int slot = 0;

		if( max < 5 )
		{
			j = 5 - max;
		}

		if( m_ScrollView[4].TemplatePrefab == null ) {
			m_ScrollView[4].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}

		m_ScrollView[4].SetTemplate(max+j, 1.25f);
		m_ScrollView[4].Init((max+j), (UIListItem item, int index) => {
			m_EquipmentCard[slot]		= item.Target.GetComponent<RewardCard>();
			m_EquipmentCard[slot].name	= index.ToString();
			m_EquipmentCard[slot].transform.localScale	= _templeteVec3;

			if( index >= max )
				m_EquipmentCard[slot].DrawEmptyCard((int)EnumList.eCARDSHOP_TYPE.EQUIP);
			else {
				if( index == m_nSelect[4] ) {
					m_EquipmentCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.EQUIP, index, 0, gameObject);
					m_Select[4] = m_EquipmentCard[slot].Get_Cover();
					if(m_Select[4]!=null){
						m_EquipmentCard[slot].Get_Cover().SetActive(true);
					}
				}
				else {
					m_EquipmentCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.EQUIP, index, 0, gameObject);
					m_EquipmentCard[slot].Get_Cover().SetActive(false);
				}
			}
			slot++;
			if( slot > 5 ) {
				slot = 0;
			}
		}, 1f);
		m_ScrollView[4].horizontalScrollBar.value = 0f;
	}

	/// <summary>
	/// Rebuilds the premium-currency list. The count covers purchase entries with nonzero cash, and
	/// the callback draws indexes 0 to count − 1, so it expects those entries first in the array.
	/// Afterward it refreshes the description of an existing selection and the event text.
	/// </summary>
	public void InitMiddle_MAGUBALL() {
		int j;
		int max		= 0;
		int slot	= 0;

		for( j = 0; j < Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList.Length; j++ ) {
			if( Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[j].nCash != 0 )
				max++;

		}

		if( m_ScrollView[5].TemplatePrefab == null ) {
			m_ScrollView[5].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}

		m_ScrollView[5].SetTemplate(max, 1.25f);
		m_ScrollView[5].Init(max, (UIListItem item, int index) => {
			m_MaguCard[slot]		= item.Target.GetComponent<RewardCard>();
			m_MaguCard[slot].name	= index.ToString();
			m_MaguCard[slot].transform.localScale	= _templeteVec3;

			if( index == m_nSelect[5] ) {
				m_MaguCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.MAGU_BALL, index, 0, gameObject);
				m_Select[5] = m_MaguCard[slot].Get_Cover();
				if(m_Select[5]!=null){
					m_MaguCard[slot].Get_Cover().SetActive(true);
				}
			}
			else {
				m_MaguCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.MAGU_BALL, index, 0, gameObject);
				m_MaguCard[slot].Get_Cover().SetActive(false);
			}
			slot++;
			if( slot > 5 )
				slot = 0;
		}, 1f);

		m_ScrollView[5].horizontalScrollBar.value = 0f;

		// The description is redrawn only when slot 5 already holds a selection.
		if( m_nSelect[5] != -1 )
			MaguDesc( m_nSelect[5] );

		DrawEventText();
	}

	/// <summary>
	/// Rebuilds the gold list from exchange entries with nonzero gold, counted the same way as
	/// currency, on selection slot 6.
	/// </summary>
	public void InitMiddle_GOLD()
	{
		int j;
		int max = 0;
		int slot = 0;

		for( j = 0; j < Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList.Length; j++ ) {
			if( Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[j].nGuny != 0 )
				max++;
		}

		if( m_ScrollView[6].TemplatePrefab == null ) {
			m_ScrollView[6].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}

		m_ScrollView[6].SetTemplate(max, 1.25f);
		m_ScrollView[6].Init(max, (UIListItem item, int index) => {
			m_GoldCard[slot]		= item.Target.GetComponent<RewardCard>();
			m_GoldCard[slot].name	= index.ToString();
			m_GoldCard[slot].transform.localScale	= _templeteVec3;

			if( index == m_nSelect[6] ) {
				m_GoldCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.GOLD, index, 0, gameObject);
				m_Select[6] = m_GoldCard[slot].Get_Cover();
				if(m_Select[6] != null){
					m_GoldCard[slot].Get_Cover().SetActive(true);
				}
			}
			else {
				m_GoldCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.GOLD, index, 0, gameObject);
				m_GoldCard[slot].Get_Cover().SetActive(false);
			}
			slot++;
			if( slot > 5 )
				slot = 0;
		}, 1f);
		// With fewer than five entries the scroll view is disabled.
		if( max < 5 ) {
			m_ScrollView[6].enabled = false;
		}

		m_ScrollView[6].horizontalScrollBar.value = 0f;
	}

	/// <summary>
	/// Rebuilds the bat list on selection slot 7. Its length is the whole bat exchange array.
	/// </summary>
	public void InitMiddle_BAT()
	{
		int slot = 0;
		int max = Data_Base.GunyCashData.GetInstance().m_stBatExchangeList.Length;

		if( m_ScrollView[7].TemplatePrefab == null ) {
			m_ScrollView[7].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
		}

		m_ScrollView[7].SetTemplate(max, 1.25f);
		m_ScrollView[7].Init(max, (UIListItem item, int index) => {
			m_BatCard[slot]		= item.Target.GetComponent<RewardCard>();
			m_BatCard[slot].name	= index.ToString();
			m_BatCard[slot].transform.localScale	= _templeteVec3;

			if( index == m_nSelect[7] ) {
				m_BatCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.BAT, index, 0, gameObject);
				m_Select[7]= m_BatCard[slot].Get_Cover();

				if(m_Select[7]!=null){
					m_BatCard[slot].Get_Cover().SetActive(true);
				}
			}
			else {
				m_BatCard[slot].DrawShopCard((int)EnumList.eCARDSHOP_TYPE.BAT, index, 0, gameObject);
				m_BatCard[slot].Get_Cover().SetActive(false);
			}
			slot++;
			if( slot > 5 )
				slot = 0;
		}, 1f);
		m_ScrollView[7].horizontalScrollBar.value = 0f;
	}

	//Panel#MiddleSelect Event#SCOUT#(0~2)
	public void SelectMiddle_SCOUT( GameObject _Button )
	{
		// Card names are their list indexes, set in the Init callbacks, so the name parses back to
		// the index.
		int temp = int.Parse(_Button.name);

		// The active low panel decides whether slot 0 (normal) or slot 1 (special) receives the
		// highlight. Re-tapping the selected card keeps its highlight.
		if( m_LowPanel[0].activeSelf ) {
			if( temp != m_nSelect[(int)M_TAB.SCOUT] ) {
				if((m_Select[(int)M_TAB.SCOUT]!=null)){
					m_Select[(int)M_TAB.SCOUT].SetActive(false);
				}
				m_Select[(int)M_TAB.SCOUT]	= ObjectTools.findChild( _Button, "select", true );
				m_Select[(int)M_TAB.SCOUT].SetActive(true);
			}
		}
		else if( m_LowPanel[1].activeSelf) {
			if( temp != m_nSelect[1] ) {
				if((m_Select[1]!=null)){
					m_Select[1].SetActive(false);
				}
				m_Select[1]= ObjectTools.findChild( _Button, "select", true );
				m_Select[1].SetActive(true);
			}
		}

		// Prices and description are redrawn even for a repeated tap.
		SCOUT_SelectEvent( temp );
	}

	//Panel#MiddleSelect Event#ITEM#(0~28)
	public void SelectMiddle_ITEM( GameObject _Button )
	{
		// Moves the item highlight to the tapped card when the index changed, then redraws its
		// details.
		int temp = int.Parse(_Button.name);

		if( temp != m_nSelect[2] ) {
			if((m_Select[2]!=null)){
				m_Select[2].SetActive(false);
			}
			m_Select[2]	= ObjectTools.findChild( _Button, "select", true );
			m_Select[2].SetActive(true);
		}

		ITEM_SelectEvent( temp );
	}

	public void SelectMiddle_PACKAGE( GameObject _Button )
	{
		// Same highlight swap for packages on slot 3.
		int temp = int.Parse(_Button.name);

		if( temp != m_nSelect[3] ) {
			if((m_Select[3]!=null)){
				m_Select[3].SetActive(false);
			}
			m_Select[3]		= ObjectTools.findChild( _Button, "select", true );
			m_Select[3].SetActive(true);
		}

		PACKAGE_SelectEvent( temp );
	}

	//Panel#MiddleSelect Event#EQUIP#(0~33)
	public void SelectMiddle_EQUIP( GameObject _Button )
	{
		// Same highlight swap for equipment on slot 4. Details are drawn only when shop equipment
		// exists; otherwise the new highlight is turned back off.
		int temp = int.Parse(_Button.name);

		if( temp != m_nSelect[4] ) {
			if((m_Select[4]!=null)){
				m_Select[4].SetActive(false);
			}
			m_Select[4]	= ObjectTools.findChild( _Button, "select", true );
			m_Select[4].SetActive(true);
		}
		// Count is checked, so an allocated but empty list does not pass.
		if(Network_Web.Net_Data.GetInstance().m_stShopEquipData != null && Network_Web.Net_Data.GetInstance().m_stShopEquipData.Count > 0)
		{
			EQUIP_SelectEvent( temp );
		}
		else
		{
			ObjectTools.findChild( _Button, "select", true ).SetActive(false);
		}
	}

	//Panel#MiddleSelect Event#MAGUBALL#
	public void SelectMiddle_MAGUBALL( GameObject _Button )
	{
		// Same highlight swap for premium currency on slot 5.
		int temp = int.Parse(_Button.name);

		if( temp != m_nSelect[5] ) {
			if((m_Select[5]!=null)){
				m_Select[5].SetActive(false);
			}
			m_Select[5]= ObjectTools.findChild( _Button, "select", true );
			m_Select[5].SetActive(true);
		}

		MAGUBALL_SelectEvent( temp );
	}

	public void SelectMiddle_GOLD( GameObject _Button )
	{
		// Same highlight swap for gold on slot 6.
		int temp = int.Parse(_Button.name);

		if( temp != m_nSelect[6] ) {
			if((m_Select[6]!=null)){
				m_Select[6].SetActive(false);
			}
			m_Select[6]	= ObjectTools.findChild( _Button, "select", true );
			m_Select[6].SetActive(true);
		}

		GOLD_SelectEvent( temp );
	}

	public void SelectMiddle_BAT( GameObject _Button )
	{
		// Same highlight swap for bats on slot 7.
		int temp = int.Parse(_Button.name);

		if( temp != m_nSelect[7] ) {
			if((m_Select[7]!=null)){
				m_Select[7].SetActive(false);
			}
			m_Select[7]	= ObjectTools.findChild( _Button, "select", true );
			m_Select[7].SetActive(true);
		}

		BAT_SelectEvent( temp );
	}

	/// <summary>
	/// Fills the bundle buttons and detail text for scout entry index, from the normal list when
	/// the normal low panel is active and from the special list otherwise. The normal branch also
	/// handles preferential-purchase layout and bonus text and stores the selection in slot 0; the
	/// special branch uses slot 1.
	/// </summary>
	public void SCOUT_SelectEvent( int index )
	{
		// Tap sound only for user taps; setup paths hold m_bTabSound true.
		if( !m_bTabSound )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_23 );
		}
		if(m_LowPanel[(int)L_TAB.SCOUT_N].activeSelf)
		{
			// sale is a scaled rate: the badge shows rate × 0.0001 and the price discount uses
			// rate × 0.000001. For example, 150000 shows 15 and takes 15% off.
			int event_active = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].eventFlag;
			int event_rate = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].sale;

			int select_colum = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].priceType;
			string price_type = GetPriceType(select_colum);
			for(int i = 0 ; i < m_CardBuyPrice.Length - 1 ; ++i)
			{
				m_SaleEvnet[i].gameObject.SetActive(false);
				int selldayPrice = 0;
				// A sale price needs both a positive rate and eventFlag 1 or 3. Otherwise the list
				// price is shown.
				if(event_rate > 0)
				{
					//Sell  ex)  15%
					if(event_active == 1 || event_active == 3)
					{
						m_SaleEvnet[i].gameObject.SetActive(true);
						m_SaleEvnet[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text10", new object[]{event_rate*0.0001f});
						selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].nPrice[i];
						// With price 1000 and rate 150000 this gives 1000 − 150 = 850. For bundles
						// 0 to 3 the value is then replaced by the matching eventPrice field.
						selldayPrice = (int)(selldayPrice - (selldayPrice*(event_rate * 0.000001f)));
						if( i == 0 )
							selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].eventPrice1;
						if( i == 1 )
							selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].eventPrice2;
						if( i == 2 )
							selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].eventPrice3;
						if( i == 3 )
							selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].eventPrice4;
					}
					else
						selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].nPrice[i];
				}
				else
					selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].nPrice[i];

				int cnt = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].nBundle[i];

				m_CardBuyPrice[i].text = Utility.ChangeStringCommaFormat(string.Format("{0}", selldayPrice));
				m_CardBuyCnt[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text11", new object[]{cnt});
				m_CardBuyPriceType[i].spriteName = price_type;
			}

			// Buttons from index 1 are masked when their bundle count equals bundle 0's.
			for(int i = 1 ; i < m_CardBuyButtonMask.Length ; ++i)
			{
				int CardCountSelect = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].nBundle[i];
				if(CardCountSelect == Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].nBundle[0])
				{
					m_CardBuyButtonMask[i].SetActive((true));
				}
				else
				{
					m_CardBuyButtonMask[i].SetActive(false);
				}
			}

			m_InboxDesc[0].text = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].strName;
			m_InboxDesc[1].text = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].strDesc;

			//Preferntrial Price
			bool ch = false;
			// An entry with a preferential purchase moves the description up to make room for the
			// countdown text that Update fills.
			for( int i = 0; i < m_nPreeBuyTime.Length; ++i ) {
				if( Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].nIdx == Net_Data.GetInstance().m_PreeBuyData[i].PreeBuyIndex ) {
					ch = true;
					break;
				}
			}
			m_PreeBuyText.gameObject.SetActive(false);
			if( ch ) {
				m_InboxDesc[1].transform.localPosition	= new Vector3(-183, 13, 0);
				m_PreeTimeText.gameObject.SetActive(true);
			}
			else {
				m_InboxDesc[1].transform.localPosition	= new Vector3(-261, -14, 0);
				m_PreeTimeText.gameObject.SetActive(false);
			}

			m_Pree10BuyText.gameObject.SetActive( false );

			// If the entry has a bonus card record, its description appears under the buttons; the
			// first match wins.
			if( Net_Data.GetInstance().m_Bonus_Card_Data != null && Net_Data.GetInstance().m_Bonus_Card_Data.Count > 0 ) {
				for( int p = 0; p < Net_Data.GetInstance().m_Bonus_Card_Data.Count; p++ ) {
					if( Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].nIdx == Net_Data.GetInstance().m_Bonus_Card_Data[p].index ) {
						m_Pree10BuyText.gameObject.SetActive(true);
						m_Pree10BuyText.text = Net_Data.GetInstance().m_Bonus_Card_Data[p].desc;
						break;
					}
				}
			}

			m_nSelect[(int)M_TAB.SCOUT]	= index;

			// Grade markers are shown where the entry's grade flag is 1.
			for(int i = 0 ; i < m_ScoutGrade.Length ; ++i)
			{
				m_ScoutGrade[i].SetActive(GetGradeCheck(Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[index].gradeFlag[i]));
			}
		}
		else if(m_LowPanel[(int)L_TAB.SCOUT_S].activeSelf)
		{			
			// Special scouts use the same pricing rules on stGoodsEventPlayer, but never show
			// preferential-purchase text.
			int event_active = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].eventFlag;
			int event_rate = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].sale;

			int select_colum = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].priceType;
			string price_type = GetPriceType(select_colum);
			for(int i = 0 ; i < m_CardBuyPrice.Length - 1 ; ++i)
			{
				m_SaleEvnet[i].gameObject.SetActive(false);
				int selldayPrice = 0;
				if(event_rate > 0)
				{
					//Sell  ex)  15%
					if(event_active == 1 || event_active == 3)
					{
						m_SaleEvnet[i].gameObject.SetActive(true);
						m_SaleEvnet[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text10", new object[]{event_rate*0.0001f});
						selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].nPrice[i];
						selldayPrice = (int)(selldayPrice - (selldayPrice*(event_rate * 0.000001f)));
						if( i == 0 )
							selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].eventPrice1;
						if( i == 1 )
							selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].eventPrice2;
						if( i == 2 )
							selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].eventPrice3;
						if( i == 3 )
							selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].eventPrice4;
					}
					else
						selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].nPrice[i];
				}
				else
					selldayPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].nPrice[i];

				
				int cnt = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].nBundle[i];
				
				m_CardBuyPrice[i].text = Utility.ChangeStringCommaFormat(string.Format("{0}", selldayPrice));
				m_CardBuyCnt[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text11", new object[]{cnt});
				m_CardBuyPriceType[i].spriteName = price_type;
			}

			for(int i = 1 ; i < m_CardBuyButtonMask.Length ; ++i)
			{
				int CardCountSelect = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].nBundle[i];
				if(CardCountSelect == Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].nBundle[0])
				{
					m_CardBuyButtonMask[i].SetActive((true));
				}
				else
				{
					m_CardBuyButtonMask[i].SetActive(false);
				}
			}

			m_InboxDesc[0].text = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].strName;
			m_InboxDesc[1].text = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].strDesc;

			m_PreeBuyText.gameObject.SetActive(false);
			m_InboxDesc[1].transform.localPosition	= new Vector3(-261, -14, 0);
			m_PreeTimeText.gameObject.SetActive(false);

			m_nSelect[1]	= index;
			for(int i = 0 ; i < m_ScoutGrade.Length ; ++i)
			{
				m_ScoutGrade[i].SetActive(GetGradeCheck(Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].gradeFlag[i]));
			}

			m_Pree10BuyText.gameObject.SetActive( false );

			if( Net_Data.GetInstance().m_Bonus_Card_Data != null && Net_Data.GetInstance().m_Bonus_Card_Data.Count > 0 ) {
				for( int p = 0; p < Net_Data.GetInstance().m_Bonus_Card_Data.Count; p++ ) {
					if( Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[index].nIdx == Net_Data.GetInstance().m_Bonus_Card_Data[p].index ) {
						m_Pree10BuyText.gameObject.SetActive(true);
						m_Pree10BuyText.text = Net_Data.GetInstance().m_Bonus_Card_Data[p].desc;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills item details. When bundles 0 and 3 match, the item shows in the single-price box,
	/// priced by GetSlotPrice; otherwise it shows in the bundle box. The description of the four
	/// slot-expansion items has the current slot count formatted into it.
	/// </summary>
	public void ITEM_SelectEvent( int index )
	{
		if( !m_bTabSound )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_23 );
		}

		//price
		int select_colum = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].priceType;
		string price_type = GetPriceType(select_colum);
		int rate = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].sale;
		int saleFlag = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nFlag;
		
		// Equal first and last bundle counts select the single-price box.
		int slotCheck = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nBundle[3];
		//Slot Item #1
		if(slotCheck == Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nBundle[0])
		{
			inbox[0].SetActive(false);
			inbox[1].SetActive(true);

			if( !m_bTabSound )
			{
				Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_23 );
			}
			price_type = GetPriceType(Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].priceType);
			m_CardBuyPriceType[4].spriteName = price_type;
			// Writes the slot-tier price or "MAX" into Oneitem and may gray the buy mask.
			GetSlotPrice(index);
			m_CardBuyPriceType[5].spriteName = price_type;
			
			
			m_SaleEvnet[4].gameObject.SetActive(false);
			// && binds tighter than ||, so this reads (rate > 0 && saleFlag == 1) || saleFlag == 3: flag 3
			// shows the sale even when the rate is 0.
			if(rate > 0 && saleFlag == 1 || saleFlag == 3)
			{
				m_SaleEvnet[4].gameObject.SetActive(true);
				int PowderPearPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nEventPrice[0];
				Oneitem.text = string.Format("{0}", PowderPearPrice);
			}

			// Reformats whatever text slot 3 currently holds.
			m_InboxDesc[3].text = Utility.GetInstance().ChangeStringColorFormat(m_InboxDesc[3].text);
		}
		else
		{
			// In the bundle box every mask is hidden, so all bundle buttons stay usable for items.
			inbox[0].SetActive(true);
			inbox[1].SetActive(false);
			for(int i = 0 ; i < m_CardBuyPrice.Length - 1 ; ++i)
			{
				m_CardBuyButtonMask[i].SetActive(false);
				m_SaleEvnet[i].gameObject.SetActive(false);
				int powderpearPrice = 0;
				// Same grouping as above: flag 3 shows the event price even at rate 0.
				if(rate > 0 && saleFlag == 1 || saleFlag == 3)
				{
					//Sell  ex)  15%
					m_SaleEvnet[i].gameObject.SetActive(true);
					m_SaleEvnet[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text10", new object[]{rate*0.0001f});
					powderpearPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nEventPrice[i];
				}
				else
				{
					powderpearPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nPrice[i];
				}

				int cnt = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nBundle[i];
				m_CardBuyPrice[i].text = Utility.ChangeStringCommaFormat(string.Format("{0}", powderpearPrice));
				m_CardBuyCnt[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text11", new object[]{cnt});
				m_CardBuyPriceType[i].spriteName = price_type;
			}
		}
		
		m_PreeTimeText.gameObject.SetActive(false);
		int idx = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nIdx;
		string description = string.Empty;
		
		// Items 100, 98, 99 and 19 insert the equipment, bat, social and card slot counts into
		// their description. Other items use the plain description.
		switch(idx)
		{
			case 100 :
				description = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
				break;
			case 98 :
				description = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
				break;
            case 99:
                description = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc), UserInfo.GetInstance().m_stUserInfo.nSocialSlot);
                break;
            case 19:
				description = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot);
				break;
			default:
				description = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nIdx].strDesc;
				description = Utility.GetInstance().ChangeStringColorFormat(description);
				break;
		}

		// Name and description go to both the bundle box (0, 1) and the single box (4, 5), so
		// whichever box is visible is correct.
		m_InboxDesc[0].text = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nIdx].strName;
		m_InboxDesc[1].text = description;
		m_InboxDesc[4].text = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nIdx].strName;
		m_InboxDesc[5].text = description;


		
		m_nSelect[2]		= index;
	}

	//Panel#MiddleSelect Event#PACKAGE#()
	public void PACKAGE_SelectEvent( int index )
	{
		// Fills package details into slots 2 and 3. It shows nPrice[0] and replaces it with
		// nEventPrice[0] when the rate is positive and the flag is 1 or 3.
		if( !m_bTabSound )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_23 );
		}
		string price_type = GetPriceType(Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[index].priceType);
		int powderpearPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[index].nPrice[0];
		
		
		m_CardBuyPrice[4].text = Utility.ChangeStringCommaFormat(string.Format("{0}", powderpearPrice));
		m_CardBuyPriceType[4].spriteName = price_type;
		m_InboxDesc[2].text = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[index].nIdx].strName;
		m_InboxDesc[3].text = Data_Base.Database.GetInstance().m_stUseItemInfo[Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[index].nIdx].strDesc;
		m_InboxDesc[3].text = Utility.GetInstance().ChangeStringColorFormat(m_InboxDesc[3].text);

		m_nSelect[3]		= index;
		
		int saleFlag = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[index].nFlag;
		int rate = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[index].sale;
		if(rate > 0)
		{
			if(saleFlag == 1 || saleFlag == 3)
			{
				powderpearPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[index].nEventPrice[0];
				m_CardBuyPrice[4].text = Utility.ChangeStringCommaFormat(string.Format("{0}", powderpearPrice));
			}
		}
	}

	//Panel#MiddleSelect Event#EQUIP#()
	public void EQUIP_SelectEvent( int index )
	{
		// Fills equipment details from Net_Data. A positive nSalePur with event 1 or 3 shows the
		// sale badge and nEventPrice; otherwise it shows nPrice. Masks follow the same
		// equal-to-bundle-0 rule with nCount.
		if( !m_bTabSound )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_23 );
		}
		int event_active = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nEvent;
		int event_rate = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nSalePur;

		int select_colum = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nPriceType;
		inbox[0].SetActive(true);
		inbox[1].SetActive(false);
		string price_type = GetPriceType( select_colum );
		for(int i = 0 ; i < m_CardBuyPrice.Length - 1 ; ++i)
		{
			m_SaleEvnet[i].gameObject.SetActive(false);
			int selldayPrice = 0;
			if(event_rate > 0)
			{
				//Sell  ex)  15%
				if(event_active == 1 || event_active == 3)
				{
					m_SaleEvnet[i].gameObject.SetActive(true);
					m_SaleEvnet[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text10", new object[]{event_rate*0.0001f});
					selldayPrice = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nEventPrice[i];
				}
				else{
					
					selldayPrice = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nPrice[i];
				}
			}
			else
				selldayPrice = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nPrice[i];

			int cnt = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nCount[i];

			m_CardBuyPrice[i].text = Utility.ChangeStringCommaFormat(string.Format("{0}", selldayPrice));
			m_CardBuyCnt[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text11", new object[]{cnt});
			m_CardBuyPriceType[i].spriteName = price_type;
		}

		for(int i = 1 ; i < m_CardBuyButtonMask.Length ; ++i)
		{
			int CardCountSelect = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nCount[i];
			if(CardCountSelect == Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].nCount[0])
			{
				m_CardBuyButtonMask[i].SetActive((true));
			}
			else
			{
				m_CardBuyButtonMask[i].SetActive(false);
			}
		}

		m_PreeTimeText.gameObject.SetActive(false);

		string equipDesc = Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].strDesc;
		Utility.GetInstance().ChangeStringColorFormat(equipDesc);

		// Name and color-formatted description go into the bundle box slots.
		m_InboxDesc[0].text				= string.Format( "{0}", Network_Web.Net_Data.GetInstance().m_stShopEquipData[index].strName );
		m_InboxDesc[1].text				= string.Format( "{0}", Utility.GetInstance().ChangeStringColorFormat( equipDesc ) );
		m_nSelect[4]					= index;
	}

	/// <summary>
	/// Writes the currency description to both the currency panel and detail slot 3. The event-buy
	/// mode and whether the entry has bonus cash together pick one of four texts.
	/// </summary>
	private void MaguDesc(int index) {
		if( Network_Web.Net_Data.GetInstance().m_nEventBuyCheck == 1 ) {
			if(Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[index].nBounusCash > 0) {
				m_Maguball_GoodsDesc[1].text = m_InboxDesc[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text1" , new object[]{Utility.ChangeStringCommaFormat(string.Format("{0}" , Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[index].nCash)) , Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[index].nBounusCash});
			}else {
				m_Maguball_GoodsDesc[1].text = m_InboxDesc[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text3" , new object[]{Utility.ChangeStringCommaFormat(string.Format("{0}" , Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[index].nCash))});
			}
		}else {
			if(Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[index].nBounusCash > 0) {
				m_Maguball_GoodsDesc[1].text = m_InboxDesc[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text5" , new object[]{Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[index].nBounusCash});
			}else {
				m_Maguball_GoodsDesc[1].text = m_InboxDesc[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_MAGUBALL_TEXT2");
			}
		}
	}

	//Panel#MiddleSelect Event#MAGUBALL#()
	public void MAGUBALL_SelectEvent( int index )
	{
		// Shows the selected currency pack's price, always with price type 3, plus its name and
		// description, and stores slot 5.
		if( !m_bTabSound ) {
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_23 );
		}
		string price_type = GetPriceType( 3 );
		int price_ball = Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[index].nPrice;

		m_Maguball_PriceText[1].text = Utility.GetPriceString( price_ball );
		m_Maguball_PriceMark[1].spriteName = price_type;

		int nValue = Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[index].nCash;
		m_Maguball_GoodsName[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_MAGUBALL_TEXT1" , new object[]{Utility.ChangeStringCommaFormat(string.Format("{0}" , nValue))});
		MaguDesc(index);
		m_nSelect[5] = index;
	}

	public void GOLD_SelectEvent( int index )
	{
		if( !m_bTabSound )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_23 );
		}
		// Gold exchanges always show price type 1 and the nCash cost; the description names the
		// nGuny amount.
		string price_type = GetPriceType( 1 );
		int pgGunyBall = Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[index].nCash;

		m_CardBuyPrice[4].text = Utility.ChangeStringCommaFormat(string.Format("{0}", pgGunyBall));
		m_CardBuyPriceType[4].spriteName = price_type;
		
		int gGunyBall = Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[index].nGuny;

		m_InboxDesc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_GOLD_TEXT1", new object[]{Utility.ChangeStringCommaFormat(string.Format("{0}", gGunyBall))});
		m_InboxDesc[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_GOLD_TEXT2");
		m_nSelect[6]			= index;
	}

	/// <summary>
	/// Bat exchanges use their own price type and cost, with nGuny inserted into the title text.
	/// </summary>
	public void BAT_SelectEvent( int index )
	{
		if( !m_bTabSound )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_23 );
		}
		string price_type = GetPriceType( Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[index].nPriceType );
		int pgGunyBall = Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[index].nCash;
		
		m_CardBuyPrice[4].text = Utility.ChangeStringCommaFormat(string.Format("{0}", pgGunyBall));
		m_CardBuyPriceType[4].spriteName = price_type;
		
		m_InboxDesc[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text12", new object[]{Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[index].nGuny});
		m_InboxDesc[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text13");
		m_nSelect[7]			= index;
	}

	/// <summary>
	/// Returns true only for a flag of exactly 1.
	/// </summary>
	private bool GetGradeCheck( int gradeFlag )
	{
		if( gradeFlag == 1 )
			return true;

		return false;
	}


	/// <summary>
	/// Maps a price type code to a currency sprite name through CB_Util.
	/// </summary>
	private string GetPriceType( int priceType )
	{
		return CB_Util.GetInstance().Get_PriceType( priceType );
	}

	/// <summary>
	/// Picks the single-price for a slot-expansion item from the player's current slot count: each
	/// known count selects the next nPrice tier, and the top count shows "MAX" and grays the buy
	/// mask. For example, card slot item 19 at 150 slots shows nPrice[2]. A count matching no tier
	/// leaves the label with no price. The result is written to Oneitem and returned.
	/// </summary>
	public string GetSlotPrice(int index)
	{
		string price = string.Empty;
		// The mask is un-grayed first, so only a MAX item stays gray.
		m_ItemBuyBtnMask.GrayScale(false);
		switch(Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nIdx)
		{
			case 100:
				if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot==50)
				{
					Data_Base.ST_GOODS_USEITEM itemEquipWristSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemEquipWristSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemEquipWristSlotInfo.nPrice[0].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 100)
				{
					Data_Base.ST_GOODS_USEITEM itemEquipWristSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemEquipWristSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemEquipWristSlotInfo.nPrice[1].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 150)
				{
					Data_Base.ST_GOODS_USEITEM itemEquipWristSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemEquipWristSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemEquipWristSlotInfo.nPrice[2].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 200) {
					price = string.Format("MAX");
					m_ItemBuyBtnMask.GrayScale(true);
				}
				
				break;
			case 98:
				if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot == 5)
				{
					Data_Base.ST_GOODS_USEITEM itemEquipBatSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemEquipBatSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemEquipBatSlotInfo.nPrice[0].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot == 10)
				{
					Data_Base.ST_GOODS_USEITEM itemEquipBatSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemEquipBatSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemEquipBatSlotInfo.nPrice[1].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot == 15)
				{
					Data_Base.ST_GOODS_USEITEM itemEquipBatSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemEquipBatSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemEquipBatSlotInfo.nPrice[2].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot == 20) {
					price = string.Format("MAX");
					m_ItemBuyBtnMask.GrayScale(true);
				}
				break;
			case 99:
                if(UserInfo.GetInstance().m_stUserInfo.nSocialSlot== 500)
				{
					Data_Base.ST_GOODS_USEITEM itemEquipGloveSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemEquipGloveSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemEquipGloveSlotInfo.nPrice[0].ToString();
				}
                else if(UserInfo.GetInstance().m_stUserInfo.nSocialSlot == 750)
				{
					Data_Base.ST_GOODS_USEITEM itemEquipGloveSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemEquipGloveSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemEquipGloveSlotInfo.nPrice[1].ToString();
				}
                else if(UserInfo.GetInstance().m_stUserInfo.nSocialSlot == 1000) {
					price = string.Format("MAX");
					m_ItemBuyBtnMask.GrayScale(true);
				}
				break;
			case 19:
				if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot== 50)
				{
					Data_Base.ST_GOODS_USEITEM itemPlayerCardSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemPlayerCardSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemPlayerCardSlotInfo.nPrice[0].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 100)
				{
					Data_Base.ST_GOODS_USEITEM itemPlayerCardSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemPlayerCardSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemPlayerCardSlotInfo.nPrice[1].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 150)
				{
					Data_Base.ST_GOODS_USEITEM itemPlayerCardSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemPlayerCardSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemPlayerCardSlotInfo.nPrice[2].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 200)
				{
					Data_Base.ST_GOODS_USEITEM itemPlayerCardSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemPlayerCardSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemPlayerCardSlotInfo.nPrice[3].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 250)
				{
					Data_Base.ST_GOODS_USEITEM itemPlayerCardSlotInfo = new Data_Base.ST_GOODS_USEITEM();
					itemPlayerCardSlotInfo = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index];
					price = itemPlayerCardSlotInfo.nPrice[4].ToString();
				}
				else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 300) {
					price = string.Format("MAX");
					m_ItemBuyBtnMask.GrayScale(true);
				}
				break;
			// Items without slot tiers use their first price.
			default:
				price = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[index].nPrice[0].ToString();
				break;
		}

		Oneitem.text = string.Format("{0}", price);
		return string.Format("{0}", price);
	}

	//Card#MiddleSelect Event#CARD#(Left)
	public void CARD_BUY_Button_0()
	{
		// Ignored while Net_Data holds the button lock.
		if(Network_Web.Net_Data.GetInstance().CheckButtonLocking()) {
			return;
		}

		// A gift-enabled currency pack opens the present popup instead of buying.
		if(m_nTopTab == (int)T_TAB.PRICE
		&& m_nMiddleTab == (int)M_TAB.MAGU
		&& Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].bGiftEnable) {
			MaguballShop.GetInstance().showMaguballPresentPopup();
		}else {
			// A normal purchase clears the present target, so the goods go to the player.
			Network_Web.Net_Data.GetInstance().m_Present_AccountIdx = 0;
			Network_Web.Net_Data.GetInstance().m_Present_AccountNick = string.Empty;
			BUY_Button( 0 );
		}
	}
	//Card#MiddleSelect Event#CARD#(Midle)
	public void CARD_BUY_Button_1()
	{
		// The other bundle buttons always buy directly, with bundle index 1, 2 or 3.
		if(Network_Web.Net_Data.GetInstance().CheckButtonLocking()) {
			return;
		}

		BUY_Button( 1 );
	}
	//Card#MiddleSelect Event#CARD#(right)
	public void CARD_BUY_Button_2()
	{
		if(Network_Web.Net_Data.GetInstance().CheckButtonLocking()) {
			return;
		}

		BUY_Button( 2 );
	}
	//Card#MiddleSelect Event#CARD#(right2)
	public void CARD_BUY_Button_3()
	{
		if(Network_Web.Net_Data.GetInstance().CheckButtonLocking()) {
			return;
		}

		BUY_Button( 3 );
	}

	/// <summary>
	/// Prepares the purchase of bundle nBundle for the current category. CARD-tab goods and
	/// packages register the goods index with Net_Data and open a confirmation popup. Gold and bat
	/// open one as well, and currency goes straight to BUY_Event. The popup's answer comes back
	/// through BUY_Event.
	/// </summary>
	public void BUY_Button( int nBundle )
	{
		// A visible loading indicator means a request is in flight, so the tap is ignored.
		if( Indicator.GetInstance().ActiveSelf() ) {
			return;
		}

		int nValue = 0;
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		Network_Web.Net_Data.GetInstance().m_nCardBuyTutorial	= 0;
		// CARD tab: scouts, equipment and items.
		if( m_nTopTab == (int)T_TAB.CARD ) {
			if( m_nMiddleTab == (int)M_TAB.SCOUT ) {
				Indicator.GetInstance().Active();
				string str = string.Empty;
				if( m_LowPanel[(int)L_TAB.SCOUT_N].activeSelf ) {
					int[] gradeFlag = new int[6];
					gradeFlag = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].gradeFlag;

					int idx = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].nIdx;
					// Registers the goods index and bundle before the popup, so the later buy
					// request knows what was chosen.
					Network_Web.Net_Data.GetInstance().Web_SetPostData_CardBuy( idx, nBundle );

					//price
					int icon = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].icon;
					int nPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].nPrice[nBundle];
					int sale = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].sale;
					int eventflag = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].eventFlag;
					nValue = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].nBundle[nBundle];
					// Same scaled sale formula as SCOUT_SelectEvent: price 1000 at rate 150000
					// becomes 850.
					if( sale > 0 ) {
						if( eventflag == 1 || eventflag == 3 ) {
							nPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].nPrice[nBundle];
							nPrice = (int)( nPrice - ( nPrice * ( sale * 0.000001f ) ) );
						}
					}
					int type = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].priceType;
					
					string name = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].strName;
					string message = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text15", new object[]{name});
					str = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].strDesc;
					str	= Utility.GetInstance().ChangeStringColorFormat( str );

					// Buy type 0 is the plain normal purchase unless a preferential entry
					// overrides it below.
					Network_Web.Net_Data.GetInstance().m_nCardBuyType	= 0;
					// If this entry's preferential countdown has expired and its bundle matches,
					// the popup shows price 0 and the buy type becomes the entry's send index.
					for( int i = 0; i < Network_Web.Net_Data.GetInstance().m_PreeBuyData.Count; i++ ) {
						if( Network_Web.Net_Data.GetInstance().m_PreeBuyData[i].PreeBuyIndex == Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[m_nSelect[(int)M_TAB.SCOUT]].nIdx ) {
							if( Network_Web.Net_Data.GetInstance().m_PreeBuyData[i].PreeBuyStartTime - ( (int)(Time.time - Network_Web.Net_Data.GetInstance().m_PreeBuyData[i].PreeBuyActionTime) ) <= 0 ) {
								//조건 추가 player 번들구입
								//번들구입이 같은게 있는지 겁색해야함
								if( nBundle == Network_Web.Net_Data.GetInstance().m_PreeBuyData[i].nBundle ) {
									Network_Web.Net_Data.GetInstance().m_nCardBuyType	= Network_Web.Net_Data.GetInstance().m_PreeBuyData[i].PreeBuySendIndex;
									Util.PopupBox.GetInstance().SetCardBuyBox( 0, m_nSelect[(int)M_TAB.SCOUT], icon, 0, type, str, message, gradeFlag, nValue, new PopupCtrl.SelectIconDelegate( BUY_Event ) );
									Network_Web.Net_Data.GetInstance().SetButtonUnlock();
									return;
								}
							}
						}
					}

					// Otherwise the popup shows the computed price.
					Util.PopupBox.GetInstance().SetCardBuyBox( 0, m_nSelect[(int)M_TAB.SCOUT], icon, nPrice, type, str, message, gradeFlag, nValue, new PopupCtrl.SelectIconDelegate( BUY_Event ) );
					Network_Web.Net_Data.GetInstance().SetButtonUnlock();
				}
				else if( m_LowPanel[(int)L_TAB.SCOUT_S].activeSelf ) {
					int[] gradeFlag = new int[6];
					gradeFlag = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].gradeFlag;
					
					// Special scouts use buy type 1 and selection slot 1. They always pay the
					// computed price, with no preferential-purchase check.
					int idx = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].nIdx;
					Network_Web.Net_Data.GetInstance().Web_SetPostData_CardBuy( idx, nBundle );
					
					//price
					int icon = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].icon;
					int nPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].nPrice[nBundle];
					int sale = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].sale;
					int eventflag = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].eventFlag;
					nValue = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].nBundle[nBundle];
					if( sale > 0 ) {
						if( eventflag == 1 || eventflag == 3 ) {
							nPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].nPrice[nBundle];
							nPrice = (int)( nPrice - ( nPrice * ( sale * 0.000001f ) ) );
						}
					}
					int type = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].priceType;

					string name = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].strName;
					string message = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text15", new object[]{name});
					str = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[m_nSelect[1]].strDesc;
					str	= Utility.GetInstance().ChangeStringColorFormat( str );

					Network_Web.Net_Data.GetInstance().m_nCardBuyType	= 1;
					Util.PopupBox.GetInstance().SetCardBuyBox( 1, m_nSelect[1], icon, nPrice, type, str, message, gradeFlag, nValue, new PopupCtrl.SelectIconDelegate( BUY_Event ) );
					Network_Web.Net_Data.GetInstance().SetButtonUnlock();
				}
			}
			else if( m_nMiddleTab == (int)NewShopPage.M_TAB.EQUIP ) {
				// The web banner is hidden while the popup is up.
				WebViewDisable(0);
				Indicator.GetInstance().Active();
				string desc1 = string.Empty;
				string str = string.Empty;
				string desc3 = string.Empty;
				int nPrice = 0;
			
				int idx = Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nIndex;
				Util.PopupBox.GetInstance().m_nShopPriceType	= Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nPriceType;
				// Send type 2 is set on every item, equipment and price-tab path here.
				Network_Web.Net_Data.GetInstance().m_nSend_Type = 2;
				Network_Web.Net_Data.GetInstance().Web_SetPostData_CardBuy( idx, nBundle );
				// Bundle count is nBundle + 1 and is used as a 1-based index into nCount, nPrice
				// and nBundle below.
				Network_Web.Net_Data.GetInstance().m_nItemCnt = nBundle+1;

				string number = string.Empty;
				string name = string.Empty;
				number = Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nCount[Network_Web.Net_Data.GetInstance().m_nItemCnt-1].ToString();				
				desc1 = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text16", new object[]{name, number});

				//Event Setting
				int event_Active = Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nSalePur;
				int eventflag = Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nEvent;
				// Equipment uses the event price when nSalePur is positive and the flag is 1 or 3,
				// as in EQUIP_SelectEvent.
				if(event_Active > 0)
				{
					if(eventflag == 1 || eventflag == 3)
					{
						nPrice = Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nEventPrice[nBundle];
					}
					else
					{
						nPrice = Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nPrice[nBundle];
					}
				}
				else
				{
					nPrice = Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nPrice[nBundle];
				}
				str = Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].strDesc;
				str	= Utility.GetInstance().ChangeStringColorFormat( str );

				desc3 = string.Format("card_icon_{0}",Network_Web.Net_Data.GetInstance().m_stShopEquipData[m_nSelect[4]].nIcon);
				Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text17"), str, desc1, desc3, name,Util.PopupBox.GetInstance().m_nShopPriceType, nPrice, number, new PopupCtrl.SelectIconDelegate( BUY_Event ),null,1);
			}
			else if( m_nMiddleTab == (int)NewShopPage.M_TAB.ITEM ) {
				// A single-price item at its top slot tier, with a gray mask, is refused and the
				// lock released.
				if(inbox[1].activeSelf && m_ItemBuyBtnMask.IsGray()) {
					Network_Web.Net_Data.GetInstance().SetButtonUnlock();
					return;
				}
				Indicator.GetInstance().Active();
				WebViewDisable(0);
				
				string name = string.Empty;
				string desc1 = string.Empty;
				string desc2 = string.Empty;
				string desc3 = string.Empty;
				int nPrice = 0;
				
				int idx = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[m_nSelect[2]].nIdx;
				Network_Web.Net_Data.GetInstance().m_nSend_Type = 2;
				Network_Web.Net_Data.GetInstance().Web_SetPostData_CardBuy( idx, nBundle );
				Util.PopupBox.GetInstance().m_nShopPriceType	= Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[m_nSelect[2]].priceType;
				//Slot Item
				switch(idx)
				{
					// Slot-expansion items set m_nItemCnt from the current slot tier, so the price
					// and bundle read below match the next tier. For example, item 100 at 100
					// equipment slots gives m_nItemCnt 2 and nPrice[1].
					case 100 :
						if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot==50)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 1;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 100)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 2;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 150)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 3;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 200)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 4;
						}
						desc2 = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot);
						break;
					case 98 :
						if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot == 5)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 1;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot == 10)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 2;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot == 15)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 3;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot == 20)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 4;
						}
						desc2 = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
						break;
                    case 99:
                        if (UserInfo.GetInstance().m_stUserInfo.nSocialSlot == 500)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 1;
						}
                        else if (UserInfo.GetInstance().m_stUserInfo.nSocialSlot == 750)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 2;
						}
                        else if (UserInfo.GetInstance().m_stUserInfo.nSocialSlot == 1000)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 3;
						}
                        desc2 = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc), UserInfo.GetInstance().m_stUserInfo.nSocialSlot);
						break;
					case 19 :
						if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 50)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 1;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 100)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 2;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 150)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 3;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 200)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 4;
						}
						else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 250)
						{
							Network_Web.Net_Data.GetInstance().m_nItemCnt = 5;
						}
						desc2 = string.Format(Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc), Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot);
						break;
					// Other items use the tapped button: bundle nBundle is count nBundle + 1.
					default :
						Network_Web.Net_Data.GetInstance().m_nItemCnt = nBundle+1;
						desc2 = Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc;
						desc2 = Utility.GetInstance().ChangeStringColorFormat(desc2);
						break;
				}
				
				//Slot Item Info - End
				
				name = Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strName;
				// Both the bundle count and the price are read at m_nItemCnt − 1.
				string number = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[m_nSelect[2]].nBundle[Network_Web.Net_Data.GetInstance().m_nItemCnt-1].ToString();
				desc1 = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text16", new object[]{name , number});
				nPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[m_nSelect[2]].nPrice[Network_Web.Net_Data.GetInstance().m_nItemCnt-1];
				desc3 = string.Format("card_icon_{0}",Data_Base.Database.GetInstance().m_stUseItemInfo[idx].nIcon.ToString());

				string desc4_1 = string.Empty;
				int rate = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[m_nSelect[2]].sale;
				int saleFlag = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[m_nSelect[2]].nFlag;
				// Here only flag 1 applies the scaled sale discount to the popup price.
				if(rate > 0 && saleFlag == 1)
				{
					nPrice = (int)(nPrice - nPrice * (rate * 0.000001f));
				}

				// For card or equipment items the name is cleared before passing it to the popup.
				if(Utility.GetInstance().DB_Use_CardItemCheck(idx, false) || Utility.GetInstance().DB_Use_EquipItemCheck(idx, false))
				{
					name = string.Empty;
				}
				
				Util.PopupBox.GetInstance().SetPopupBox_TypeD(BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text17"), desc2, desc1, desc3, name,Util.PopupBox.GetInstance().m_nShopPriceType, nPrice, desc4_1,new PopupCtrl.SelectIconDelegate( BUY_Event ),null,1);
			}
		}
		else if( m_nTopTab == (int)T_TAB.PRICE ) {
			WebViewDisable(0);

			string desc1 = string.Empty;
			string desc2 = string.Empty;
			string desc3 = string.Empty;
			string desc4 = string.Empty;
			int nPrice = 0;
			int priceType = 0;
			int idx = 0;

			// PRICE tab: package, currency, gold and bat.
			Network_Web.Net_Data.GetInstance().m_nSend_Type = 2;
			if( m_nMiddleTab == (int)NewShopPage.M_TAB.PACKAGE ) {
				Indicator.GetInstance().Active();
				
				idx = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[m_nSelect[3]].nIdx;
				Util.PopupBox.GetInstance().m_nShopPriceType	= Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[m_nSelect[3]].priceType;

				// Packages use the tapped bundle, like the default item case.
				Network_Web.Net_Data.GetInstance().m_nItemCnt = nBundle+1;
				Network_Web.Net_Data.GetInstance().Web_SetPostData_CardBuy( idx, nBundle );
				desc1 = Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strName;
				desc2 = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[m_nSelect[3]].nBundle[Network_Web.Net_Data.GetInstance().m_nItemCnt-1].ToString();
				desc3 = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text16", new object[]{desc1, desc2});
				nPrice = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[m_nSelect[3]].nPrice[Network_Web.Net_Data.GetInstance().m_nItemCnt-1];
				desc4 = Utility.GetInstance().ChangeStringColorFormat(Data_Base.Database.GetInstance().m_stUseItemInfo[idx].strDesc);

				Util.PopupBox.GetInstance().SetPopupBox_TypeShop(3, m_nSelect[3], nPrice, Util.PopupBox.GetInstance().m_nShopPriceType, desc4, desc3, new PopupCtrl.SelectIconDelegate( BUY_Event ) );
			}
			else if( m_nMiddleTab == (int)NewShopPage.M_TAB.MAGU ) {
			
				// Premium currency skips the confirmation popup and calls BUY_Event(1) directly.
				nPrice = Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nPrice;
				priceType = 3;
				idx	= Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nIndex;

				desc3 = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text18", new object[]{Utility.ChangeStringCommaFormat(string.Format("{0}", Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nCash))});
				if(Network_Web.Net_Data.GetInstance().m_nEventBuyCheck == 1) {
					if(Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nBounusCash > 0) {
						desc4 = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text2",new object[]{Utility.ChangeStringCommaFormat(string.Format("{0}",Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nCash)) , Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nBounusCash , (Utility.ChangeStringCommaFormat(string.Format("{0}",(Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nCash*2) + Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nBounusCash)))});
					}else {
						desc4 = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text4",new object[]{Utility.ChangeStringCommaFormat(string.Format("{0}",Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nCash)),Utility.ChangeStringCommaFormat(string.Format("{0}",(Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nCash*2)))});
					}
				}else {
					if(Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nBounusCash > 0) {
						desc4 = BpTextResourceManager.GetInstance().GetStringWithKey("novemberevent_text5",new object[]{Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nBounusCash});
					}else {
						desc4 = BpTextResourceManager.GetInstance().GetStringWithKey("BUY_MAGUBALL_TEXT2");
					}
				}
				BUY_Event(1);
			}
			else if( m_nMiddleTab == (int)NewShopPage.M_TAB.GOLD ) {
				Indicator.GetInstance().Active();

				nPrice	= Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[m_nSelect[6]].nCash;
				idx		= Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[m_nSelect[6]].nIndex;
				priceType = Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[m_nSelect[6]].nPriceType;

				desc4	= BpTextResourceManager.GetInstance().GetStringWithKey("BUY_GOLD_TEXT2");
				desc3	= BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text19", new object[]{Utility.ChangeStringCommaFormat(string.Format("{0}", Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[m_nSelect[6]].nGuny))});

				// Gold and bat confirmations pass their category code and selection to the shop
				// popup.
				Util.PopupBox.GetInstance().SetPopupBox_TypeShop(6, m_nSelect[6], nPrice, priceType, desc4, desc3, new PopupCtrl.SelectIconDelegate( BUY_Event ) );
			}
			else if( m_nMiddleTab == (int)NewShopPage.M_TAB.BAT ) {
				Indicator.GetInstance().Active();

				nPrice	= Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[m_nSelect[7]].nCash;
				idx		= Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[m_nSelect[7]].nIndex;
				priceType	= Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[m_nSelect[7]].nPriceType;

				desc4	= BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text13");
				desc3	= BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text20", new object[]{Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[m_nSelect[7]].nGuny});

				Util.PopupBox.GetInstance().SetPopupBox_TypeShop(7, m_nSelect[7], nPrice, priceType, desc4, desc3, new PopupCtrl.SelectIconDelegate( BUY_Event ) );
			}
		}
	}

	/// <summary>
	/// Refreshes the page after returning to it: position, top frame, owned-card count, mask and
	/// stress gauge. A pending card-buy tutorial pop is closed.
	/// </summary>
	public void InitPage()
	{
		m_NewShopPage.transform.localPosition = Vector3.zero;

		Frame_Top.GetInstance().CallBackAllReflash( false );
		m_HaveCardCnt.text	= string.Format("{0}/{1}", PlayerData.GetInstance().m_stHavePlayer.count, UserInfo.GetInstance().m_stUserInfo.nSlot);

		//Option#Indicator#Disabled
		m_Mask.SetActive(false);

		if( Network_Web.Net_Data.GetInstance().m_nCardBuyTutorial == 1 ) {
			TutorialMgr.GetInstance().ClosePop();
		}

		Set_StressSystem();
	}

	/// <summary>
	/// Hides the banner before clearing bWebCheck. The reverse order would skip the hide, because
	/// WepView_Disable only acts while bWebCheck is true. The argument is not read.
	/// </summary>
	public void WebViewDisable( int value)
	{
		WepView_Disable();
		bWebCheck		= false;
	}
	/// <summary>
	/// Does nothing while a popup is visible; otherwise it sets the flag and shows the banner
	/// again.
	/// </summary>
	public void WebViewEnable( int value)
	{
		if( Util.PopupBox.GetInstance().IsPopupVisible() )
			return;

		bWebCheck		= true;
		WepView_Active();
	}

	//Buy Call
	public void BUY_Event( int value )
	{
		// 0 is the cancel answer: it releases the button lock and sends nothing.
		if( value == 0 ) {
			Network_Web.Net_Data.GetInstance().SetButtonUnlock();
			return;
		}

		if( m_nTopTab == (int)T_TAB.CARD ) {
			if( m_nMiddleTab == (int)M_TAB.SCOUT ) {
				int expectCnt = 0;
				// Blocks the scout purchase only when the slot total is exactly 200 and the player
				// already holds more cards than slots.
				if(UserInfo.GetInstance().m_stUserInfo.nSlot == 200 && PlayerData.GetInstance().m_stHavePlayer.count + expectCnt > UserInfo.GetInstance().m_stUserInfo.nSlot) {
					Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("TeamPage_label34"), "common2_icon_nono", string.Empty, null );
					Network_Web.Net_Data.GetInstance().SetButtonUnlock();
					return;
				}
			}

			// The request kind follows the category. Equipment uses the gear gamble request when
			// new_equip is 1.
			if( m_nMiddleTab == (int)M_TAB.SCOUT ) {
				Network_Web.Net_Data.GetInstance().m_nCardRepurchase = 0;
				Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_CARDBUY );
			}
			else if( m_nMiddleTab == (int)M_TAB.EQUIP ) {
				Network_Web.Net_Data.GetInstance().m_EquipReBuy = 0;
                if(UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
				{
					Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_GEARGAMBLEBUY );
				}
				else
				{
					Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EQUIPMENTBUY );
				}
			}
			else if( m_nMiddleTab == (int)M_TAB.ITEM ) {
				int idx	= Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[m_nSelect[2]].nIdx;
				Network_Web.Net_Data.GetInstance().m_nSend_Type = 2;

				// Item purchases branch by goods index: the four slot items send an expand-slot
				// request with their serial, 97 and 112 send reset requests, and 26 and 27 open
				// change boxes instead of buying.
				switch(idx)
				{
					case 100 :
						Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = 100;
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EXPANDSLOT );
						break;
					case 98 :
						Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = 98;
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EXPANDSLOT );
						break;
                    case 99:
                        Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = 99;
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EXPANDSLOT );
						break;
					case 19 :
						Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = 19;
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EXPANDSLOT );
						break;
					case 97 :
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET );
						break;
					case 26 :
						Util.PopupBox.GetInstance().SetNicNameChangeBox( null );
						break;
					case 27 :
						Util.PopupBox.GetInstance().SetTeamChangeBox( null );
						break;
					case 112 :
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_SINGLE_YEARRESET );
						break;
					default :
						Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_USEITEMBUY );
						break;
				}
			}
		}
		else if( m_nTopTab == (int)T_TAB.PRICE ) {
			if( m_nMiddleTab == (int)M_TAB.PACKAGE ) {
				Network_Web.Net_Data.GetInstance().m_nSend_Type = 2;
				Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_PACKAGEITEMBUY );
			}
			else if( m_nMiddleTab == (int)M_TAB.MAGU ) {
				// m_bCash_Btn_Flag guards against a second currency request while one is pending;
				// Start clears it.
				if( Network_Web.Net_Data.GetInstance().m_bCash_Btn_Flag ) {
					return;
				}

				// Currency buys proceed only while the currency panel is visible.
				if( !m_MiddlePanel[(int)M_TAB.MAGU].activeSelf ) {
					return;
				}

				Network_Web.Net_Data.GetInstance().m_bCash_Btn_Flag = true;
				// The selected pack's code, index, cash and price are stored in Net_Data for the
				// save request.
				Network_Web.Net_Data.GetInstance().m_strExchangeKey			= Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].strPriceCode;
				Network_Web.Net_Data.GetInstance().m_nExchangeKey			= m_nSelect[5];
				Network_Web.Net_Data.GetInstance().m_nExchangeCash			= Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nCash;
				Network_Web.Net_Data.GetInstance().m_nExchangePrice			= Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[m_nSelect[5]].nPrice;

				Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE );
			}
			else if( m_nMiddleTab == (int)M_TAB.GOLD ) {
				// Gold and bat send only the selected entry's index with their request.
				Network_Web.Net_Data.GetInstance().m_nExchangeCash = Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[m_nSelect[6]].nIndex;
				Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EXCHANGECASH );
			}
			else if( m_nMiddleTab == (int)M_TAB.BAT ) {
				Network_Web.Net_Data.GetInstance().m_nSend_BuyBatIndex = Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[m_nSelect[7]].nIndex;
				Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE );
			}
		}
	}

	//MainMenu FreeScout Button Click
	public void Other_SCOUT()
	{
		// Free-scout button on the main menu: it plays one of two cheers outside the tutorial and
		// requests scout report type 0.
		Indicator.GetInstance().setMainVisible( true );
		m_BuyPopupKey	= -1;
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		if(!Director.MenuDirector.GetInstance().m_bTutorial) {
			int nRandom = UnityEngine.Random.Range(0, 2);

			switch(nRandom) {
				case 0:
					Sound_Control.GetInstance().Play_Cheer( 2603 ,-1);
					break;
				case 1:
					Sound_Control.GetInstance().Play_Cheer( 2604 ,-1);
					break;
			}
		}
		Network_Web.Net_Data.GetInstance().m_nScoutReportType	= 0;
		Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO );
	}

	//MainMenu Today Scout Button Click
	public void Today_SCOUT()
	{
		// Today-scout button on the main menu: opens the today-player popup.
		Indicator.GetInstance().setMainVisible( true );
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );
		Util.PopupBox.GetInstance().SetTodayPlayerBox();
	}

	//Popups - CallBackReturnBtn
	public void CallBackReturnBtn()
	{
		// Close button: hides the banner at once and runs Invoke_Return 0.3 s later.
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22 );

		WepView_Disable();

		Invoke("Invoke_Return", 0.3f);
	}

	// 하위 일부 Top메뉴의 닫기버튼에 할당.
	private void Invoke_Return() {
		// On the front page this leaves the shop. From the item view it returns there with stadium
		// animation 6; otherwise it goes to the lobby with animation 0. On a category page it
		// returns to the front page and resets the invite busy state.
		if( m_TopPanel[0].activeSelf ) {
			Indicator.GetInstance().Active();
			if(UIManager.ViewManager.GetInstance().m_nMainPrevView == UIManager.eMANU.ITEM) {
				UIManager.ViewManager.GetInstance().SetPrevView();
				MainMenu.GetInstance().off_BackGround();
				MainMenu.GetInstance().SetMainLobbyCameraFlag( true );
				MainMenu.GetInstance().SetChangeStadiumAni( 6 );
			}else {
				UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
				UIManager.ViewManager.GetInstance().SetPrevView();
				MainMenu.GetInstance().off_BackGround();
				MainMenu.GetInstance().SetMainLobbyCameraFlag( true );
				MainMenu.GetInstance().SetChangeStadiumAni( 0 );
			}
		}
		else {
			// left banner
			WepView_Disable();
			TopPanelChange( 0, 0 );
			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Init();
		}
	}

	//Popups - CallBackItemBtn
	public void CallBackItemBtn()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_17 );
		Indicator.GetInstance().Active();

		UIManager.ViewManager.GetInstance().m_nMainPrevView		= UIManager.eMANU.SHOP;

		// The inventory button goes to the view for the current category: equipment to the
		// equipment view, scouts to the team view, anything else to the item view.
		if( m_nMiddleTab == (int)NewShopPage.M_TAB.EQUIP ) {
			UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.EQUIT );
		}
		else if(m_nMiddleTab == (int)NewShopPage.M_TAB.SCOUT){
			UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.TEAM );
		}
		else {
			UIManager.ViewManager.GetInstance().ChangeView( UIManager.eMANU.ITEM );
		}
	}

	//
	public void SlotBuy()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF09 );

		// Slot-purchase button. When the item list is loaded, the equipment or card slot box opens
		// directly with type None. Otherwise the slot type is recorded and the Set_ variant is
		// called.
		if( m_nMiddleTab == (int)NewShopPage.M_TAB.EQUIP ) {
			WebViewDisable(0);

			if(m_bNetCheck[(int)NewShopPage.M_TAB.ITEM])
			{
				OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.None;
				OutsidItemBuy_Util.GetInstance().Active_eSlotBuyBox();
			}
			else
			{
				OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.eSlot;
				OutsidItemBuy_Util.GetInstance().Set_eSlotBuyBox();
			}
		}
		else {
			if(m_bNetCheck[(int)NewShopPage.M_TAB.ITEM])
			{
				OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.None;
				OutsidItemBuy_Util.GetInstance().Active_pSlotBuyBox();
			}
			else
			{
				OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.pSlot;
				OutsidItemBuy_Util.GetInstance().Set_pSlotBuyBox();
			}
		}
	}

	public void SlotBuyEvent( int value )
	{

		// 0 is the cancel answer.
		if( value == 0 )
			return;

		if( m_nMiddleTab == (int)NewShopPage.M_TAB.EQUIP ) {
			// Equipment slots at 50, 100 and 150 map to counts 1 to 3 before the expand request
			// with serial 100.
			if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 50)
			{
				Network_Web.Net_Data.GetInstance().m_nItemCnt = 1;
			}
			else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 100)
			{
				Network_Web.Net_Data.GetInstance().m_nItemCnt = 2;
			}
			else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot == 150)
			{
				Network_Web.Net_Data.GetInstance().m_nItemCnt = 3;
			}
			
			Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = 100;
			Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EXPANDSLOT );
		} else {
			// No more slot.
			if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot >= 200 ) {
				// Card slots of 200 or more are refused with a popup and the lock is released.
				Util.PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text40"), "common2_icon_nono", string.Empty, null );
				Network_Web.Net_Data.GetInstance().SetButtonUnlock();
				return;
			}

			// Card slots at 50, 100 and 150 map to counts 1 to 3 before the expand request with
			// serial 19.
			if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 50)
			{
				Network_Web.Net_Data.GetInstance().m_nItemCnt = 1;
			}
			else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 100)
			{
				Network_Web.Net_Data.GetInstance().m_nItemCnt = 2;
			}
			else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot == 150)
			{
				Network_Web.Net_Data.GetInstance().m_nItemCnt = 3;
			}
			Network_Web.Net_Data.GetInstance().m_nItemSerialIdx = 19;
			Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_EXPANDSLOT );
		}
	}

	public void LeftPromotion()
	{
		// The banner web view is created once and kept in Net_Data, so later pages reuse it.
		if( Network_Web.Net_Data.GetInstance().webView == null ) {
			Network_Web.Net_Data.GetInstance().webView = new GameObject();
			Network_Web.Net_Data.GetInstance().webView.name = string.Format( "ShopWebView_{0:00}", 0 );
			Network_Web.Net_Data.GetInstance().webView.AddComponent<BpWebView.BpWebViewUnit>();

			//BpWebView
			Network_Web.Net_Data.GetInstance().web = Network_Web.Net_Data.GetInstance().webView.GetComponent<BpWebView.BpWebViewUnit>();
			// Vertical center scales with the aspect ratio: 1600×900 gives 1600 × 17 / (900 × 800)
			// ≈ 0.0378, used negated.
			float screen = Screen.width * 17.0f / (Screen.height * 800.0f);

			Network_Web.Net_Data.GetInstance().web.CenterX = -0.356875;
			Network_Web.Net_Data.GetInstance().web.CenterY = -screen;
			Network_Web.Net_Data.GetInstance().web.Width = 0.2375;
			// Height is 370 × width / (800 × height): 1600×900 gives 370 / 450 ≈ 0.822.
			float value = (370f / (Screen.height / (Screen.width / 800f)));
			Network_Web.Net_Data.GetInstance().web.Height = value;
			Network_Web.Net_Data.GetInstance().web.URL = Game_Setting.Get_BannerUrl();
			Network_Web.Net_Data.GetInstance().web.SetEnableWebView( true );
			// Created enabled but with its object inactive, so nothing shows until WepView_Active
			// runs.
			Network_Web.Net_Data.GetInstance().webView.SetActive( false );
		}
	}

	/// <summary>
	/// Tween-finished hooks; each only calls WepView_Active.
	/// </summary>
	public void WepView_OnFinished_00()
	{
		WepView_Active();
	}

	public void WepView_OnFinished_01()
	{
		WepView_Active();
	}

	public void WepView_OnFinished_02()
	{
		WepView_Active();
	}

	public void WepView_OnFinished_03()
	{
		WepView_Active();
	}

	void WepView_Active()
	{
		// Acts only while bWebCheck is set and the view exists, and only in the shop or item view.
		if ( bWebCheck && Network_Web.Net_Data.GetInstance().web != null ) {
			if( (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP) || (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)) {
				// On the front page the object is activated with the web view disabled; on a
				// category page it is enabled.
				if( m_TopPanel[(int)NewShopPage.T_TAB.SHOP].activeSelf ) {
					Network_Web.Net_Data.GetInstance().webView.SetActive( true );
					Network_Web.Net_Data.GetInstance().web.SetEnableWebView(false);
				}
				else {
					Network_Web.Net_Data.GetInstance().webView.SetActive( true );
					Network_Web.Net_Data.GetInstance().web.SetEnableWebView(true);
				}
			}
		}
	}
	void WepView_Disable()
	{
		// Hides the banner only while bWebCheck is true.
		if ( bWebCheck && Network_Web.Net_Data.GetInstance().web != null ) {
			Network_Web.Net_Data.GetInstance().web.SetEnableWebView(false);
		}
	}

	void OnDisable()
	{
		// Hides the banner when the page is disabled, if the view exists.
		if ( Network_Web.Net_Data.GetInstance().web != null ) {
			WepView_Disable();
		}
	}

	private	void	setVisiblePriceBuyTabBox( bool visible )
	{
		m_PriceBuyTab.SetActive(visible);
		m_PriceBuyInbox.SetActive(visible);
	}
	
	/// <summary>
	/// Builds the discount list from the bargain-sale entries, highlighting m_nDiscountItem_Select.
	/// MaguballShop keeps the highlight object. It does nothing when the list is empty.
	/// </summary>
	public	void	setDiscountItemList()
	{
		int maxCnt = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList.Count;
		int slot = 0;

		if(maxCnt > 0) {
			if( m_ScrollView[9].TemplatePrefab == null ) {
				m_ScrollView[9].TemplatePrefab	= AssetBundleManager.GetInstance().LoadAsset_GameObject("m_market/InappItem");
			}

			m_ScrollView[9].SetTemplate(maxCnt, 1f);
			m_ScrollView[9].Init(maxCnt, (UIListItem item, int index) => {
				m_DiscountItemInfoList[slot]		= item.Target.GetComponent<InappItem>();
				m_DiscountItemInfoList[slot].name	= index.ToString();
				
				m_DiscountItemInfoList[slot].SetItemInfo(Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[index]);
				
				if( index == m_nDiscountItem_Select ) {
					MaguballShop.GetInstance().m_nDiscountItem_HighlightObj = m_DiscountItemInfoList[slot].GetSelectLight();
					if(MaguballShop.GetInstance().m_nDiscountItem_HighlightObj!= null) {
						m_DiscountItemInfoList[slot].GetSelectLight().SetActive(true);
					}
				}
				else {
					m_DiscountItemInfoList[slot].GetSelectLight().SetActive(false);
				}
				
				slot++;
				// The component counter wraps at 7.
				if( slot >= 7  ) {
					slot = 0;
				}
			}, 1f);

			m_ScrollView[9].horizontalScrollBar.value = 0f;
		}
	}

	/// <summary>
	/// Handles one sale of discount entry nKey. Its quantity drops by one and the labels update
	/// while stock remains. At zero the entry is disabled, closed and removed. The list is then
	/// rebuilt from the first item, or, once it is empty, the normal sub tab opens and the discount
	/// tab hides.
	/// </summary>
	public	void	DiscountItem_Selling( int nKey )
	{
		Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity--;
		if( Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity > 0 ) {
			m_DiscountItemInfoList[nKey].SetQuantity(Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity);
			MaguballShop.GetInstance().SetQuantityLabel(Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].nQuantity);
		}
		else {
			// The buy button is blocked before removal, so the sold-out entry can't be bought
			// again.
			Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[nKey].bEnable = false;
			m_DiscountItemInfoList[nKey].CloseItem();
			MaguballShop.GetInstance().m_DiscountItem_BuyButton_Block.SetActive(true);
			
			// Removing shifts later entries down, so the list is rebuilt afterward.
			Data_Base.GunyCashData.GetInstance().m_stBargainSaleList.RemoveAt(nKey);
			if(Data_Base.GunyCashData.GetInstance().m_stBargainSaleList.Count > 0) {
				m_DiscountItemInfoList[0].OnClickInAppItem();
				setDiscountItemList();
			}else {
				MaguballShop.GetInstance().OnClickMaguballShopTab_Normal();
				m_Maguball_SubTab[2].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws the stress reward card, its title and the progress gauge from the card shop's stress
	/// data. The card is instantiated once under the stress parent, with its collider off so it
	/// ignores taps.
	/// </summary>
	public void Set_StressSystem() {
		int type = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nType;
		int index = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nIndex;
		int cnt = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nCount;
		int stress = CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.nStartValue;
		string stressTitle = Data_Base.CardShopData.GetInstance().m_stCardShop.stGoodsStressReward.strName;
		
		if(m_RewardCard == null) {
			GameObject go = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
			GameObject cardObject = null;
			cardObject = Instantiate(go, m_StressParent.transform.localPosition, m_StressParent.transform.rotation);
			// The collider is disabled, so the reward card cannot be tapped.
			cardObject.GetComponent<BoxCollider>().enabled = false;			

			m_RewardCard = cardObject.GetComponent<RewardCard>();
		}
		
		m_StressText[0].text = stressTitle;
		m_StressText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardStress_text1");
		m_RewardCard.DrawRewardCard(type, index, cnt, 0,m_StressParent, null, false, true);
	    // For card or equipment rewards the card's name label is hidden.
	    if(Utility.GetInstance().DB_Use_CardItemCheck(index) || Utility.GetInstance().DB_Use_EquipItemCheck(index))
		{
            m_RewardCard.m_CardName.gameObject.SetActive(false);
        }

		// stress 45000 fills the bar to 0.45 and shows "45%".
		m_StressBar.value = stress * 0.00001f;
		m_StressText[2].text = string.Format("{0}%", (int)(stress * 0.001f));
	}
	
	// right button event the stress get reward
	public void CallBack_StressDesc() {
		// Right-button callback: shows or hides the stress description text.
		m_StressText[1].gameObject.SetActive(!m_StressText[1].gameObject.activeSelf);
	}
}
