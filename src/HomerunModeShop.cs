/*
 * Controls the homerun mode shop's four tabs: items, uniforms, batting training and a fourth page.
 * m_Tep holds each tab's root object, indexed by HOMERUN_SHOP_, and most public methods forward to
 * that tab's component. Tab buttons do nothing while the lock cover is showing, and most refresh
 * work is skipped while the friend box is open. ReflashUniformAndData calls the two stored
 * delegates, so SetUniform_Init and SetReflashPowCon_Delegate must run before the item or batting
 * tab buttons are used with the friend box closed.
 */
using UnityEngine;

public class HomerunModeShop : MonoBehaviour {

	/// <summary>
	/// Values index m_Tep and m_TepButton; TepBtnSprite assumes exactly four tabs.
	/// </summary>
	private enum HOMERUN_SHOP_ : int
	{
		ITEM = 0,
		UNIFORM,
		BATTEUP,
		RANDOM,
	};
	
	public GameObject[] m_VipIcon = new GameObject[3];
	public GameObject[] m_Tep;
	public GameObject[] m_TepButton;
	public GameObject[] m_LockTep;
	public GameObject m_FriendBox;
	public GameObject m_LockCover;
	
	public delegate void InitUniform_Setting();
	private InitUniform_Setting 	m_UniUniform;
	/// <summary>
	/// Kept here as well as forwarded, so ReflashUniformAndData can call it directly.
	/// </summary>
	private HomerunShop_Uniform.Reflash_PowCon	m_ReflashPowCon;

	private int		m_nCurrentTep;
	
	public void SetUniform_Init(InitUniform_Setting _delegate) {
		m_UniUniform = _delegate;
	}
	public void SetReflashBatter_Delegate(HomerunShop_Uniform.Reflash_Batter _delegate) {
		m_Tep[1].GetComponent<HomerunShop_Uniform>().SetReflashBatter_Delegate(_delegate);
	}
	public void SetReflashPowCon_Delegate(HomerunShop_Uniform.Reflash_PowCon _delegate) {
		m_Tep[1].GetComponent<HomerunShop_Uniform>().SetReflashPowCon_Delegate(_delegate);
		m_ReflashPowCon = _delegate;
	}
	public void SetItemBoolen_Delegate(HomerunShop_Item.SetItemBoolen _delegate) {
		m_Tep[0].GetComponent<HomerunShop_Item>().SetItemBoolen_Delegate(_delegate);
	}

	// Use this for initialization
	void Start()
	{
		m_nCurrentTep = 0;
		for(int i = 0; i < m_VipIcon.Length; i++)
			m_VipIcon[i].SetActive(false);
		// VIP icon 0 shows only when nVersion is not -1, bVip is set and bBuff_ItemSail is set;
		// every other icon stays hidden.
		if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1 && Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bVip)
		{
			if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_ItemSail)
				m_VipIcon[0].SetActive(true);
			else
				m_VipIcon[0].SetActive(false);
		}
		// The cover is turned on while its two labels are filled, then turned off, so the shop
		// opens unlocked.
		if(!m_LockCover.activeSelf)
			m_LockCover.SetActive(true);
		Util.Utility.GetInstance().SetLabel(m_LockCover, "Label01", "realtime_text57");
		Util.Utility.GetInstance().SetLabel(m_LockCover, "Label02", "realtime_text58");
		m_LockCover.SetActive(false);
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	//--------------------------------------
	public void InitPageShop() {
		m_Tep[(int)HOMERUN_SHOP_.ITEM].GetComponent<HomerunShop_Item>().Initialize();
		m_Tep[(int)HOMERUN_SHOP_.UNIFORM].GetComponent<HomerunShop_Uniform>().Initialize();
		m_Tep[(int)HOMERUN_SHOP_.BATTEUP].GetComponent<HomerunShop_BatteUp>().Initialize();

		// Initialization always ends with every tab unlocked.
		SetLockTep(false);
	}
	public void ResetInitShop() {
		m_Tep[(int)HOMERUN_SHOP_.ITEM].GetComponent<HomerunShop_Item>().ReInitAndSaveItem();
		m_Tep[(int)HOMERUN_SHOP_.UNIFORM].GetComponent<HomerunShop_Uniform>().ReInit();
	}
	public void SaveDataShop() {
		m_Tep[(int)HOMERUN_SHOP_.ITEM].GetComponent<HomerunShop_Item>().ItemSave();
	}
	public void UniformReflash(bool bBuy, bool bNetworkCheck = true)	{ 
		m_Tep[(int)HOMERUN_SHOP_.UNIFORM].GetComponent<HomerunShop_Uniform>().UniformReflash(bBuy, bNetworkCheck);
	}
	public void BatteUpReflash(int nLvel)	{
		m_Tep[(int)HOMERUN_SHOP_.BATTEUP].GetComponent<HomerunShop_BatteUp>().BatteUpReflash(nLvel);
	}
	
	public void TepBtnSprite(int Index)
	{
		// Picking the current tab does nothing. Because m_nCurrentTep starts at 0, the first press
		// of the item tab plays no sound and changes no sprite.
		if(m_nCurrentTep == Index)
			return;
		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		m_nCurrentTep = Index;
		
		// Every tab is hidden and reset first, then only the chosen one is shown with the
		// highlighted sprite.
		for(int i = 0; i < 4; i++)
		{
			m_TepButton[i].GetComponent<UISprite>().spriteName = "common_list_bg_L";
			m_Tep[i].SetActive(false);
		}
		
		m_Tep[m_nCurrentTep].SetActive(true);
		m_TepButton[m_nCurrentTep].GetComponent<UISprite>().spriteName = "common_list_bg_L_me";
	}
	
	public void CallBackItemTepBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		TepBtnSprite((int)HOMERUN_SHOP_.ITEM);
		
		// The item tab switches even while the friend box is open but refreshes only when it is
		// closed; the uniform and batting tabs do not switch at all while it is open.
		if(!m_FriendBox.activeSelf)
		{
			ReflashUniformAndData();
		}
	}
	public void CallBackDressTepBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		if(!m_FriendBox.activeSelf)
		{
			TepBtnSprite((int)HOMERUN_SHOP_.UNIFORM);
			m_Tep[(int)HOMERUN_SHOP_.UNIFORM].GetComponent<HomerunShop_Uniform>().SetTepInit();
		}
	}
	public void CallBackBatterUpTepBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		if(!m_FriendBox.activeSelf)
		{
			TepBtnSprite((int)HOMERUN_SHOP_.BATTEUP);
			ReflashUniformAndData();
			// Moves the selection cover back to the first training box each time the tab opens.
			m_Tep[(int)HOMERUN_SHOP_.BATTEUP].GetComponent<HomerunShop_BatteUp>().SetCoverPos(0);
		}
	}
	public void CallBackRankTepBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		TepBtnSprite((int)HOMERUN_SHOP_.RANDOM);
	}
	
	private void ReflashUniformAndData() {
		// Both delegates must already be set. The uniform reset runs first, then preview is turned
		// off, then the power and contact bars refresh with false.
		m_UniUniform();
		m_Tep[(int)HOMERUN_SHOP_.UNIFORM].GetComponent<HomerunShop_Uniform>().SetPreviewFlag(false);
		m_ReflashPowCon(false);
	}

	//---------------------------------------------------------------------------
	public void SetLockTep(bool bLock)
	{
		for(int i=0; i<m_LockTep.Length; ++i)
		{
			m_LockTep[i].SetActive(bLock);
		}
	}
	
	public void SetPreviewFlag(bool bFlag)
	{
		m_Tep[(int)HOMERUN_SHOP_.UNIFORM].GetComponent<HomerunShop_Uniform>().SetPreviewFlag(bFlag);
	}
	
	public void SetShopItemSpite(bool[] bItems) {
		// Entry i of bItems sets the sprite of item slot i on the item tab.
		for( int i = 0; i < bItems.Length; i++ ) {
			m_Tep[0].GetComponent<HomerunShop_Item>().SetItemSprite(i, bItems[i]);
		}
	}
	public void CallBack_VIP_Info() {
		VipMgr.GetInstance().CallBack_VIP_Info(EnumList.eVIP_REWARD_TYPE.GAME_ITEM_PRICE);
	}
}
