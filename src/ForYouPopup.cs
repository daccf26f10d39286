/*
 * Shows a one-time purchase offer built from the first event entry. InitData runs from Start. It
 * looks up that event's price and cash amount, fills in the item names and picks a price display
 * for the platform. CallBackBuy copies the joined item list and the price label text into a yes/no
 * confirmation. CallBackYes sends the purchase request once, guarded by a shared network flag. The
 * close path opens a separate cancel confirmation; its yes clears the user's offer index and
 * destroys the popup.
 */
using UnityEngine;

public class ForYouPopup : MonoBehaviour 
{
	public GameObject	m_pItemSprite	= null;
	public UILabel[]	m_pItemName		= null;
	public GameObject[]	m_PriceType		= null;
	public GameObject	m_pYesNoPop		= null;
	public UISprite		m_pPopItem		= null;
	public UILabel		m_pPopItemText	= null;
	public UILabel		m_pPopDesc		= null;
	public UILabel		m_pPopPrice		= null;
	public UISprite		m_pPopPriceType	= null;
	public GameObject	m_pCancelPop	= null;
	public UILabel		m_pCancelLabel	= null;

	public int			m_nPrice		= 0;
	UILabel				m_pPrice		= null; 

	string				m_strItemList	= string.Empty;

	static ForYouPopup	pInstance		= null;
	/// <summary>
	/// Finds the scene instance on first use and caches it. OnDestroy clears the cache, so a later
	/// call searches again.
	/// </summary>
	public static ForYouPopup GetInstance()
	{
		if( pInstance == null )
			pInstance = ( ForYouPopup )FindObjectOfType( typeof( ForYouPopup ) );
		return pInstance;
	} 

	void OnDestroy()
	{
		if( pInstance != null )
			pInstance = null;
	}

	// Use this for initialization
	void Start () 
	{
		CB_Util.GetInstance().LabelManegement( this.gameObject, "ForYouPopup_label0", 7 );


		// 튜토리얼중에는 축하 안하기 
		if( !Director.MenuDirector.GetInstance().m_bTutorial ) 
			Sound_Control.GetInstance().Play_Cheer( 2608 );
		// InitData must run before CallBackBuy, because it sets m_pPrice and m_strItemList, which
		// the confirmation copies.
		InitData();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void InitData()
	{
		m_pYesNoPop.SetActive( false );
		m_pCancelPop.SetActive( false );

		int i = 0;
		string strItemName = string.Empty;
		int nCash = 0;
		int nPrice = 0;
	
		// Scans the cash purchase table for the entry whose index matches the first event's index.
		// If none matches, nCash and nPrice stay 0 and the offer shows a zero price.
		for( i = 0; i < Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList.Length; ++i )
		{
			if(  Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[i].nIndex == Network_Web.Net_Data.GetInstance().m_stEvent_Info[0].index )
			{
				nCash = Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[i].nCash;
				nPrice = Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[i].nPrice;
				break;
			}
		}
		m_nPrice = nPrice;


		strItemName = BpTextResourceManager.GetInstance().GetStringWithKey( "BUY_MAGUBALL_TEXT1", nCash );

		if( Network_Web.Net_Data.GetInstance().m_stEvent_Info[0].rewardIndex[1] == 15 )
			m_pItemSprite.GetComponent<UISprite>().spriteName = string.Format( "for_you_{0}", 6 );
		else 
			m_pItemSprite.GetComponent<UISprite>().spriteName = string.Format( "for_you_{0}", 7 );

		m_pItemName[0].text		=	strItemName;
		// Slots 1 and 2 show reward entries 0 and 1. So with cash text A and rewards B and C, the
		// joined list becomes "A + B + C".
		for( i = 1; i < 3; ++i )
		{
			m_pItemName[i].text		= Util.Utility.GetItemBasicName( Network_Web.Net_Data.GetInstance().m_stEvent_Info[0].rewardType[i - 1], 
				Network_Web.Net_Data.GetInstance().m_stEvent_Info[0].rewardIndex[i - 1] );

			// " + 이벤트1 + 이벤트2" 형식으로 만들기 
			strItemName = string.Format( "{0} + {1}", strItemName, m_pItemName[i].text );
		}
		m_strItemList = strItemName;


		// 가격 설정하기 
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			m_PriceType[0].SetActive( false );
			m_PriceType[1].SetActive( true );
			m_pPrice = ObjectTools.findChild<UILabel>( m_PriceType[1], "Label" );
			// The int price becomes a double here, so a price of 3 prints as "2.99$".
			m_pPrice.text = string.Format( "{0}$", nPrice - 0.01 );		// 격을 넉넉하게 0.01을 빼서 0.99 이렇게 표시되게 한다 .
		}
		else 
		{
			m_PriceType[0].SetActive(  true );
			m_PriceType[1].SetActive( false );
			m_pPrice = ObjectTools.findChild<UILabel>( m_PriceType[0], "Label" );
			m_pPrice.text = BpTextResourceManager.GetInstance().GetStringWithKey( "Jp_text66", Util.Utility.ChangeStringCommaFormat( nPrice.ToString() ) );
		}
	}

	public void CallBackClose()
	{
		// The label's current text is used as the format template, so its {0} placeholder receives
		// the nickname.
		m_pCancelLabel.text = string.Format( m_pCancelLabel.text, Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName );
		m_pCancelPop.SetActive( true );
	}

	public void CallBackBuy()
	{
		// 판매를 알린다 
		m_pPopItem.spriteName	= string.Format( "magu_{0}", Network_Web.Net_Data.GetInstance().m_stEvent_Info[0].index );
		m_pPopItemText.text		= m_strItemList;
		m_pPopDesc.text			= string.Format( m_pPopDesc.text, Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName );
		m_pPopPrice.text		= m_pPrice.text;

		if( Application.platform == RuntimePlatform.IPhonePlayer )
			m_pPopPriceType.spriteName	= "common_gold_6";
		else 
			m_pPopPriceType.spriteName	= "common_gold_5";

		m_pYesNoPop.SetActive( true );
	}

	public void CallBackNo()
	{
		m_pYesNoPop.SetActive( false );
	}

	public void CallBackYes()
	{
		// 실제 결제를 시작한다 
		// 안전빵으로 한번 막아놓는다 
		if( Network_Web.Net_Data.GetInstance().m_bCash_Btn_Flag )
			return;

		// Set before the request, so further taps return at the check above for as long as the
		// flag stays set.
		Network_Web.Net_Data.GetInstance().m_bCash_Btn_Flag	= true;

		m_pYesNoPop.SetActive( false );
		// The offer index is sent negated, so 5 becomes -5. It is then zeroed locally right after
		// the request is issued.
		Network_Web.Net_Data.GetInstance().m_Present_AccountIdx = Data_Base.UserInfo.GetInstance().m_stUserInfo.nForYouIdx * -1;
		Network_Web.Net_Data.GetInstance().m_nExchangeCash	= 660;
		Network_Web.Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE );

		Data_Base.UserInfo.GetInstance().m_stUserInfo.nForYouIdx = 0;
	}

	public void CallBackCancelPopYes()
	{
		Data_Base.UserInfo.GetInstance().m_stUserInfo.nForYouIdx = 0;
		Destroy( this.gameObject );
	}

	public void CallBackCancelPopNo()
	{
		m_pCancelPop.SetActive( false );
	}
}
