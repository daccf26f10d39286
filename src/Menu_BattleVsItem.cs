/*
 * Runs the two-tab panel of the battle room. The item tab lets the player toggle priced items and
 * shows the random item. The skill tab lists skill effects in a scrolling grid, where the player
 * can buy, level up or equip one. Init_BattleItemSkill runs first: it caches child widgets once,
 * builds the skill grid once, resets item choices when no gold is reserved, and opens the item
 * tab. Item toggles reserve or release currency through UserInfo's virtual-use totals and record
 * on or off in MenuDirector.m_nUseitem_state. Skill actions send web requests, and the public
 * CompleteNet_ and CompletePopoup_ methods write results into CB_DataBase.list_typeskilleffect and
 * the matching grid entry, with m_select_skill carrying the target between them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Menu_BattleVsItem : MonoBehaviour
{
	/*=======================================================*/
	// public
	/*=======================================================*/
	public UIButton[] 			m_skill_btn;					// 01. item/skill download button
	public GameObject[] 		m_Uifx_TapButton;				// 02. UIFX_ItemMenu
	public GameObject[] 		m_page_obj;						// 03. itemshop page,skillbuy page
	/// <summary>
	/// Use-item slots. Slot 3 is the random item: its entry in m_nUseitem_state holds the picked
	/// random index rather than an on/off flag, and every reset in this class skips it.
	/// </summary>
	public GameObject[] 		m_useitem;						// 04. item button
	/// <summary>
	/// Highlight frame that moves onto the last clicked use-item slot; it is hidden when the
	/// selection is cleared.
	/// </summary>
	public GameObject			m_curUseitem_box;				// 05. current useitem box
	public UISprite				m_random_sprite;				// 06. random item sprite
	public UILabel				m_random_sub;					// 07. random item subtitle
	public GameObject			m_random_particle;				// 08. random item particle
	public Menu_PopupLevelup	m_popuplevelup;					// 09. popuplevelup
	/// <summary>
	/// Reparented under whichever skill entry is selected; see Set_SelectCover.
	/// </summary>
	public GameObject			m_cover_obj;					// 10. Selection Cover 
	public GameObject 			m_VipSprite;   
	public UILabel				m_VipDesc;
	
	/*=======================================================*/
	// private
	/*=======================================================*/
	/* skillitem buy */
	private UIButton							m_SKILL_TYPEbtn;				// skillitem buy btn
	private UILabel								m_skill_btnsubtext;				// skillitem buy btn sub lbl
	private UILabel								m_SKILL_TYPEtext;				// skillitem buy btn lbl
	private UILabel								m_skill_price;					// skillitem buy btn price
	private UISprite							m_skill_pricemark;				// skillitem buy btn price icon
	private BATTLEITEM_LIST						m_item_mode;					// itemshop /skillbuy
	/// <summary>
	/// These three arrays get two slots on first setup, but only index 0 is filled and used.
	/// </summary>
	private UIScrollBar[] 						m_skillscrollbar;				// skill item scrollbar[2] 
	private UIScrollView[]						m_SkillScrollView;				// skill item scrollview[2]
	private UIGrid[]							m_SkillGrid;					// skill item grid[2]
	/// <summary>
	/// Carries the chosen skill from a click to the later buy, level-up and equip callbacks; null
	/// when nothing is selected.
	/// </summary>
	private Menu_BattleSkillItem				m_select_skill;					// skill item current select
	/// <summary>
	/// Filled two entries per grid prefab, so index i matches list_typeskilleffect[i]. The buy,
	/// level-up and equip callbacks index it by skilltype and rely on that match.
	/// </summary>
	private List<Menu_BattleSkillItem>			m_skillBuyitemList = new List<Menu_BattleSkillItem>();			// skill item buy item list
	private UILabel[]							m_sub_skillbuy;					// skill item buy item sub text,title,level

	/* useitem */
	private UILabel[]							m_useitem_price;				// item price
	private UISprite[]							m_useitem_pricetype;			// item priceType
	private UIButton[]							m_useitem_btn;					// price check button
	private UISprite[]							m_useitem_check;				// price check
	/// <summary>
	/// -1 means no slot is selected; otherwise it holds the last clicked normal slot.
	/// </summary>
	private int									m_useitemselect = -1;			// current select item index
	private UILabel								m_item_title;					// item buy text 
	private UILabel								m_item_sub;						// item buy text 

	/*=======================================================*/
	// initialize function
	/*=======================================================*/	
	public void Init_BattleItemSkill()
	{
		// m_SkillGrid doubles as the first-run flag: once it is set, every skill-page widget
		// lookup below is skipped.
		if(m_SkillGrid == null) // 처음초기화 이후 한번만 들어온다., level up 이나, mythItem 교체시는 다시 들어오지 않는다.
		{
			m_SkillScrollView = new UIScrollView[2];
			m_SkillGrid = new UIGrid[2];
			m_skillscrollbar = new UIScrollBar[2];
			
			// The skill page is switched on for the lookups and the grid build, then switched off
			// again before the item page is set up.
			m_page_obj[1].gameObject.SetActive(true);
			m_SkillScrollView[0] = ObjectTools.findChild(m_page_obj[1], "12_skillitem_scroll", true).GetComponent<UIScrollView>();
			m_skillscrollbar[0] = ObjectTools.findChild(m_page_obj[1],"12_skillitem_scroll_bar").GetComponent<UIScrollBar>();
			m_SkillGrid[0] = ObjectTools.findChild(m_SkillScrollView[0].gameObject, "12_skillitem_grid", true).GetComponent<UIGrid>();
			
			/* skill text */
			m_sub_skillbuy = new UILabel[3];
			m_sub_skillbuy[0] = ObjectTools.findChild(m_page_obj[1], "01_skillbuy_subtitle", true).GetComponent<UILabel>();
			m_sub_skillbuy[1] = ObjectTools.findChild(m_page_obj[1], "02_skillbuy_subtext", true).GetComponent<UILabel>();
			m_sub_skillbuy[2] = ObjectTools.findChild(m_page_obj[1], "01_skillbuy_level", true).GetComponent<UILabel>();

			m_SKILL_TYPEbtn = ObjectTools.findChild(m_page_obj[1], "03_skillbuy_btn", true).GetComponent<UIButton>();
			m_skill_btnsubtext = ObjectTools.findChild(m_page_obj[1], "08_btn_subtext", true).GetComponent<UILabel>();
			m_skill_price = ObjectTools.findChild(m_page_obj[1], "05_price_text", true).GetComponent<UILabel>();
			m_SKILL_TYPEtext = ObjectTools.findChild(m_page_obj[1], "06_btn_text", true).GetComponent<UILabel>();
			m_skill_pricemark = ObjectTools.findChild(m_page_obj[1], "07_price_guny", true).GetComponent<UISprite>();
		}
		
		if(m_skillBuyitemList.Count == 0) // item 은 한번만 초기화 한다.
		{
			GameObject itemobj;
			Menu_BattleSkillItemTwo items;
			// Each prefab carries two skill entries, so half as many prefabs as effects are made.
			// For example, 8 effects give 4 prefabs at x 0, 75, 150 and 225 and 8 list entries in
			// grid order.
			for(int i=0; i<CB_DataBase.GetInstance().list_typeskilleffect.Count/2; i++)
			{
				itemobj = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/a2_skill_item"));
				items = itemobj.GetComponent<Menu_BattleSkillItemTwo>();
				items.transform.name = String.Format("{0}",i);
				items.transform.parent = m_SkillGrid[0].transform;
				items.transform.localPosition = new Vector3(i*75,0,0);
				items.transform.localScale = Vector3.one;
				m_skillBuyitemList.Add(items.Get_Item(0));
				m_skillBuyitemList.Add(items.Get_Item(1));
			}
		}
		
		m_page_obj[1].gameObject.SetActive(false);
		/* useitem setting */
		
		m_page_obj[0].gameObject.SetActive(true);
		// A null m_useitem_check marks the first run for the use-item widget caches. They are
		// sized to m_useitem, so every per-slot array shares the same slot indexing.
		if(m_useitem_check == null)
		{
			m_useitem_check = new UISprite[m_useitem.Length];
			m_useitem_pricetype = new UISprite[m_useitem.Length];
			m_useitem_price = new UILabel[m_useitem.Length];
			m_useitem_btn = new UIButton[m_useitem.Length];
			for(int i=0; i<m_useitem.Length; i++)
			{
				m_useitem_check[i] = ObjectTools.findChild<UISprite>(m_useitem[i], "00_check");
				m_useitem_pricetype[i] = ObjectTools.findChild<UISprite>(m_useitem[i], "04_gold_mark");
				m_useitem_price[i] = ObjectTools.findChild<UILabel>(m_useitem[i], "03_item_price");
				m_useitem_btn[i] = m_useitem[i].GetComponent<UIButton>();
				if(i != 3)	// random
					Director.MenuDirector.GetInstance().m_nUseitem_state[i] = 0;
			}
			// Zeroing the reserved gold here makes the check below run Init_UseItem on first
			// setup. On later opens it runs only when no gold is reserved, so items the player has
			// already switched on are kept.
			Data_Base.UserInfo.GetInstance().DB_Set_UserInfo_VirtualUseGuny(0);
			
			m_sub_skillbuy[0] = ObjectTools.findChild(m_page_obj[1], "01_skillbuy_subtitle", true).GetComponent<UILabel>();
			m_sub_skillbuy[1] = ObjectTools.findChild(m_page_obj[1], "02_skillbuy_subtext", true).GetComponent<UILabel>();
			m_item_title = ObjectTools.findChild(m_page_obj[0], "01_item_title", true).GetComponent<UILabel>();
			m_item_sub = ObjectTools.findChild(m_page_obj[0], "02_item_sub", true).GetComponent<UILabel>();
		}
		
		if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny == 0)
		{// 한번만 초기화 한다.
			Init_UseItem();
		}
		
		// Every setup ends on the item tab, whichever tab was open before.
		Change_SkillType(BATTLEITEM_LIST.ITEM_TYPE);
	}
	
	/// <summary>
	/// Shows the page and tap effect for _index and hides the others. The tab sprite is set for
	/// both normal and hover so that hovering does not change a tab's look.
	/// </summary>
	private void Set_BattleItemActive(int _index)
	{
		for(int i=0; i<m_page_obj.Length; i++)
		{
			if(i == _index)
			{
				m_page_obj[i].SetActive(true);
				m_Uifx_TapButton[i].SetActive(true);
				m_skill_btn[i].normalSprite = "common_tab_btn_2";
				m_skill_btn[i].hoverSprite = "common_tab_btn_2";
			}
			else
			{
				m_page_obj[i].SetActive(false);
				m_Uifx_TapButton[i].SetActive(false);
				m_skill_btn[i].normalSprite = "common_tab_btn_1";
				m_skill_btn[i].hoverSprite = "common_tab_btn_1";
			}
		}
	}
	
	/// <summary>
	/// Stores the mode, which later skill-text refreshes reuse, then switches tabs. The skill
	/// branch also reloads every grid entry from CB_DataBase before scrolling to and selecting the
	/// equipped skill.
	/// </summary>
	public void Change_SkillType(BATTLEITEM_LIST _type)
	{
		m_item_mode = _type;
		switch(_type)
		{
		case BATTLEITEM_LIST.ITEM_TYPE:
			Set_BattleItemActive((int)_type);
			break;
		case BATTLEITEM_LIST.SKILL_TYPE:
			Set_BattleItemActive((int)_type);
			m_SkillScrollView[0].gameObject.SetActive(true);
			m_SkillScrollView[0].horizontalScrollBar.gameObject.SetActive(true);
			
			Network_Web.Net_Data.GetInstance().m_Send_BattleReflash = 0;
			// Reloads every entry from the database so that purchases, level-ups and equips made
			// since the page was last shown appear.
			for(int i=0; i<CB_DataBase.GetInstance().list_typeskilleffect.Count; i++)
			{
				/* list reloading */
				m_skillBuyitemList[i].Set_SkillEffectActive( true );
				m_skillBuyitemList[i].Set_ItemListData( CB_DataBase.GetInstance().list_typeskilleffect[i] );
			}
			// Asks the NGUI grid to lay out its children again on its next update.
			m_SkillGrid[0].repositionNow = true;
			
			// A value above -1 means a skill type is equipped, and it becomes the selection and
			// scroll target. Otherwise the selection is cleared and the empty-state texts are
			// shown.
			if(Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType > -1)
			{
				// The scroll value is the equipped type divided by one less than the column count.
				// With 8 effects there are 4 columns, so type 2 sets 2/3, about 0.67.
				m_SkillScrollView[0].horizontalScrollBar.value = Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType/(float)((CB_DataBase.GetInstance().list_typeskilleffect.Count/2)-1);
				Set_SkillSubText(m_skillBuyitemList[Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType], _type);
				m_select_skill = m_skillBuyitemList[Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType];
			}
			else
			{
				// null 로 되어있다.
				m_select_skill = null;
				Set_SkillSubText(m_select_skill, _type);
			}
			
			// The fail-count level-up request is sent only while recvBattleUpgradeFail is false,
			// with the busy indicator shown while it runs.
			if( !Data_Base.PlayerData.GetInstance().recvBattleUpgradeFail )
			{
				Indicator.GetInstance().setMainVisible( true );
				Network_Web.Net_Data.GetInstance().reqFailSkilltype = 4;
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_FAILCOUNTLEVELUP);
			}
			
			break;
		}
	}
	
	/*=======================================================*/
	// initUseItem
	/*=======================================================*/
	private void Init_UseItem()
	{
		// Resets every slot except the random one, prices each slot, then reapplies saved choices.
		// Slots inside m_CBNorItemList show that item's VIP-discounted price; any later slot, such
		// as random slot 3, shows the first random item's discounted price.
		m_useitemselect = -1;
		for(int i=0; i<m_useitem_price.Length; i++)
		{
			if(i != 3)	// random
				Director.MenuDirector.GetInstance().m_nUseitem_state[i] = 0;
			if(i < Network_Web.Net_Data.GetInstance().m_CBNorItemList.Count)
			{
				int price = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_CBNorItemList[i].itemprice );
				m_useitem_price[i].text = price.ToString();
				m_useitem_pricetype[i].spriteName = CB_Util.GetInstance().Get_PriceType(Network_Web.Net_Data.GetInstance().m_CBNorItemList[i].itempricetype);
			}
			else
			{
				// random
				int price = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_CBRandomItemList[0].itemprice );
				m_useitem_price[i].text = price.ToString();
				m_useitem_pricetype[i].spriteName = CB_Util.GetInstance().Get_PriceType(Network_Web.Net_Data.GetInstance().m_CBRandomItemList[0].itempricetype);
			}
		}
		// Called with -1, this hides the highlight, redraws the random slot and shows the default
		// title and text before the saved selections are reapplied.
		Select_UseItem(m_useitemselect, false);
		Select_SaveUseItem();
		
		VipMgr.GetInstance().Set_GameMenuUI(m_VipSprite, m_VipDesc, false);
	}
	
	private void Select_SaveUseItem()
	{
		// Re-selects the normal items saved for card battle that are not already on. An item stays off when
		// its cost can't be reserved. The saved array may also hold the random slot past the normal items
		// (m_CBNorItemList), which is not re-selected.
		int[] array_itemsetting = Util.PlayerPrefabsDada.GetInstance().Get_GameItem(EnumList.GAMEMODE.CARDBATTLE);
		bool isselect = false;
		for(int i=0; i<array_itemsetting.Length && i<Network_Web.Net_Data.GetInstance().m_CBNorItemList.Count; i++)
		{
			if(Director.MenuDirector.GetInstance().m_nUseitem_state[i] == 0 && array_itemsetting[i] == 1)
			{
                int price = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_CBNorItemList[i].itemprice );
                int pricetype = Network_Web.Net_Data.GetInstance().m_CBNorItemList[i].itempricetype;
                // The reservation call reports whether the cost could be reserved, and only then
                // does the slot turn on. A saved item the player can no longer afford stays off,
                // with no price message.
                if( Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(pricetype,
                                                                                Util.Utility.GetInstance().Get_Item_Active_Price(price), false) )
                {
					isselect = true;
					Director.MenuDirector.GetInstance().m_nUseitem_state[i] = 1;
				}
			}
		}
		
		// The top bar and check icons are refreshed only when at least one saved item was turned
		// on.
		if(isselect)
		{
			Frame_Top.GetInstance().CallBackGunyReflash(true);
			Frame_Top.GetInstance().CallBackCashReflash(true);
			
			Set_CheckAllUseItem();
		}
	}
	
	/// <summary>
	/// Toggles one normal slot. An off slot reserves its discounted cost and turns on only if that
	/// succeeds; otherwise PriceChecking runs for its price type. An on slot releases the cost and
	/// turns off. _selindex indexes m_CBNorItemList and a three-entry description array, so it must
	/// name a normal slot; -1 clears the selection instead.
	/// </summary>
	private void Select_UseItem(int _selindex, bool _isSelect)
	{
		m_useitemselect = _selindex;
		if(_selindex > -1)
		// buy useitem
		{
			// Clicking slot 1 twice first reserves Get_Item_Active_Price of its price, then
			// releases Get_Item_Disable_Price of the same price, leaving the slot off.
			if(Director.MenuDirector.GetInstance().m_nUseitem_state[_selindex] == 0)
			{
				int price = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_CBNorItemList[_selindex].itemprice );
				int pricetype = Network_Web.Net_Data.GetInstance().m_CBNorItemList[_selindex].itempricetype;
				if( Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(pricetype,
                                                                                Util.Utility.GetInstance().Get_Item_Active_Price(price), false) )
				{
					Director.MenuDirector.GetInstance().m_nUseitem_state[_selindex] = 1;
					// Within this class, _isSelect is true only for player clicks, so setup calls
					// play no sound.
					if(_isSelect)
						Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF07);
				}
				else
				{
					Util.Utility.GetInstance().PriceChecking(pricetype);
				}
			}
				// cancel useitem
			else
			{
				int price = VipMgr.GetInstance().DB_VIP_Sale( Network_Web.Net_Data.GetInstance().m_CBNorItemList[_selindex].itemprice );
				int pricetype = Network_Web.Net_Data.GetInstance().m_CBNorItemList[_selindex].itempricetype;
				Data_Base.UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(pricetype,
                                                                            Util.Utility.GetInstance().Get_Item_Disable_Price(price), false);
				Director.MenuDirector.GetInstance().m_nUseitem_state[_selindex] = 0;
			}
			
			Frame_Top.GetInstance().CallBackGunyReflash(true);
			Frame_Top.GetInstance().CallBackCashReflash(true);
			
			m_curUseitem_box.gameObject.SetActive(true);
			m_curUseitem_box.transform.localPosition = m_useitem[_selindex].transform.localPosition;
		}
		else // Clear Useitem
		{
			m_curUseitem_box.gameObject.SetActive(false);
			// random not reset
		}
		
		Set_CheckAllUseItem(); // usable check icon setting
		
		if(_selindex > -1)
		{
			// The three descriptions are indexed by slot, one per normal item.
			string[] randomdescription = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Menu_BattleVsItem_text1_1", 3);
			m_item_title.text = Network_Web.Net_Data.GetInstance().m_CBNorItemList[_selindex].itemname;
			m_item_sub.text = randomdescription[_selindex];
		}
		else
		{
			// Clearing the selection also redraws the random slot from its stored index, without
			// the particle.
			Set_RandomItem(false);
			m_item_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text2");
			m_item_sub.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text3");
		}
	}
	
	/// <summary>
	/// m_nUseitem_state[3] indexes both the five sprite names and the five descriptions, so it must
	/// stay within 0-4. When _ispaticle is true the method plays the sound and shows the particle;
	/// when false it hides the particle.
	/// </summary>
	public void Set_RandomItem(bool _ispaticle)
	{
		string[] randomItem = new string[5]{"battle_room_random_mulum", "battle_room_item_04", "battle_room_item_05", "battle_room_item_06", "battle_room_item_07"};
		string[] randomdescription = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Menu_BattleVsItem_text4_1", 5);
		int randomitemindex = Director.MenuDirector.GetInstance().m_nUseitem_state[3];
		
		if(_ispaticle)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF07);
		m_random_sprite.spriteName = randomItem[randomitemindex];
		m_random_sub.text = randomdescription[randomitemindex];
		m_random_particle.SetActive(_ispaticle);
		
		Set_CheckAllUseItem(); // usable check icon setting
	}
	
	private void Set_CheckAllUseItem()
	{
		// Draws each slot from m_nUseitem_state. A value of 0 shows the plain box with the check
		// hidden; any other value shows the active box with the check visible. The random slot
		// therefore appears checked whenever its stored index is not 0.
		for(int i=0; i<m_useitem_btn.Length; i++)
		{
			if(Director.MenuDirector.GetInstance().m_nUseitem_state[i] == 0)
			{
				m_useitem_check[i].alpha = 0;
				m_useitem_btn[i].normalSprite = "common2_item_box";
				m_useitem_btn[i].hoverSprite = "common2_item_box";
			}
			else
			{
				m_useitem_check[i].alpha = 1;
				m_useitem_btn[i].normalSprite = "common2_item_box_active";
				m_useitem_btn[i].hoverSprite = "common2_item_box_active";
			}
		}
	}
	
	/* skill selected cover */
	private void Set_SelectCover(bool _isActive, GameObject _rootobj = null)
	{
		m_cover_obj.SetActive(_isActive);
		// When shown, the cover is reparented under _rootobj and placed 28 units above its origin,
		// so _rootobj is required in that case.
		if(_isActive)
		{
			m_cover_obj.SetActive(true);
			m_cover_obj.transform.parent = _rootobj.transform;
			m_cover_obj.transform.localPosition = new Vector3(0,28,0);
		}
	}
	
	private void Set_SkillBtn(Menu_BattleSkillItem _skillitem, BATTLEITEM_LIST _skillmode)
	{
		// The button has four states. With no skill selected it is disabled with text5. A bought
		// skill whose levelup is 0, which Click_SkillItem treats as max level, is disabled with
		// text6. A bought skill that can still level up shows text7 with its price, and an
		// unbought skill shows text8 with its price. The price and sub-text alphas are swapped so
		// only one of them shows.
		if(_skillitem == null)
		{
			m_SKILL_TYPEbtn.isEnabled = false;
			m_skill_btnsubtext.alpha = 1;
			m_skill_btnsubtext.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text5");
			m_skill_price.alpha = 0;
			return;
		}
		
		if(_skillitem.Get_SkillEffect().isSkillbuy)
		{
			if(_skillitem.Get_SkillEffect().levelup == 0)
			{
				m_SKILL_TYPEbtn.isEnabled = false;
				m_skill_btnsubtext.alpha = 1;
				m_skill_btnsubtext.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text6");
				m_skill_price.alpha = 0;
			}
			else
			{
				m_SKILL_TYPEtext.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text7");
				m_SKILL_TYPEbtn.isEnabled = true;
				m_skill_btnsubtext.alpha = 0;
				m_skill_price.alpha = 1;
				m_skill_price.text = _skillitem.Get_BuyPrice();
				m_skill_pricemark.spriteName = _skillitem.Get_BuyUnit();
			}
		}
		else
		{
			m_SKILL_TYPEtext.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text8");
			m_SKILL_TYPEbtn.isEnabled = true;
			m_skill_btnsubtext.alpha = 0;
			m_skill_price.alpha = 1;
			m_skill_price.text = _skillitem.Get_BuyPrice();
			m_skill_pricemark.spriteName = _skillitem.Get_BuyUnit();
		}
	}
	
	private void Set_SkillSubText(Menu_BattleSkillItem _skillitem, BATTLEITEM_LIST _skillmode)
	{
		// Fills the three skill-page labels, moves the selection cover, then updates the button
		// through Set_SkillBtn, so a selection change needs only this one call.
		if(_skillitem == null)
		{
			m_sub_skillbuy[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text9");
			m_sub_skillbuy[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text10");
			m_sub_skillbuy[2].alpha = 0;
			Set_SelectCover(false);
		}
		else
		{
			m_sub_skillbuy[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text11");
			m_sub_skillbuy[1].text = _skillitem.Get_SkillEffect().description;
			// The level requirement appears only for unbought skills, coloured with an NGUI tag:
			// red when the player's level is below buy_level, green otherwise, with the trailing
			// [-] closing the tag. A level 5 player viewing a buy_level 10 skill sees it in red.
			if(_skillitem.Get_SkillEffect().isSkillbuy)
			{
				m_sub_skillbuy[2].alpha = 0;
			}
			else
			{
				string color = string.Empty;
				m_sub_skillbuy[2].alpha = 1;
				if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel < _skillitem.Get_SkillEffect().buy_level)
				{
					color = "[f00000]" ;
				}
				else
				{
					color = "[00f000]" ; 
				}
				m_sub_skillbuy[2].text = string.Format("{0}{1} {2}[-]", color, BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0",_skillitem.Get_SkillEffect().buy_level), BpTextResourceManager.GetInstance().GetStringWithKey("EQUIP_BUY_text1"));
			}
			Set_SelectCover(true, _skillitem.gameObject);
		}
			
		Set_SkillBtn(_skillitem, _skillmode);
	}
	
	/*=======================================================*/
	// button event
	/*=======================================================*/
	public void Click_Item1()
	{
		// Click_Item1 to Click_Item3 map to normal slots 0-2; the random slot has its own handler.
		Select_UseItem(0 ,true);
	}
	
	public void Click_Item2()
	{
		Select_UseItem(1 ,true);
	}
	
	public void Click_Item3()
	{
		Select_UseItem(2 ,true);
	}
	
	/// <summary>
	/// Compares gold with the random item's listed price plus the gold already reserved. With 500
	/// gold, 300 reserved and a price of 300, 500 &lt; 600, so the shortage popup opens. Otherwise
	/// the random-item popup opens and the particle is turned off.
	/// </summary>
	public void Click_ItemRandom()
	{
		if( Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny < Network_Web.Net_Data.GetInstance().m_CBRandomItemList[0].itemprice + Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny)
		{
			Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 1;
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
														BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0"), 
				                                         "common2_icon_nono", string.Empty, PopupCtrl.GetInstance().PriceBuyEvent);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
			m_random_particle.SetActive(false);
			Menu_Battle.GetInstance().m_popupbattle.Show_PopoupState( CBPOPUP_STATE.RANDOMITEM );
		}
	}
	
	/// <summary>
	/// Acts on m_select_skill, which Set_SkillBtn enables the button for only when a skill is
	/// selected. A skill in BUY state is checked for level first, then for gold when buy_magu is 0
	/// or for cash otherwise. A low level or a passing check opens the skill popup with
	/// Click_BuySkill as its callback, passing false only for the low-level case. Other states open
	/// the level-up popup while levelup is above 0, or the max-level popup otherwise.
	/// </summary>
	public void Click_SkillItem()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		
		Menu_BattleSkillItem select = m_select_skill;
		
		if(select.Get_SkillState() == BATTLESKILL_STATE.BUY)
		{
			// level check
			if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel < select.Get_SkillEffect().buy_level)
			{
				m_select_skill = select;
				Util.PopupBox.GetInstance().SetPopup_Skill(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text12"), 
				                                         BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text17"), 
														BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text13",BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0",select.Get_SkillEffect().buy_level)), 
				                                         select.Get_SkillEffect(), false, Click_BuySkill);
			}
			// guny, magu check
			else
			{
				if(select.Get_SkillEffect().buy_magu == 0)
				{
					if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny >= select.Get_SkillEffect().buy_gold)
					{
						m_select_skill = select;
						Util.PopupBox.GetInstance().SetPopup_Skill(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text14"), 
						                                         BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text15"), 
																BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text16"), 
						                                         select.Get_SkillEffect(), true, Click_BuySkill);
					}
					else
					{
						Util.Utility.GetInstance().PriceChecking(0);
					}
				}
				else
				{
					if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash >= select.Get_SkillEffect().buy_magu)
					{
						m_select_skill = select;
						Util.PopupBox.GetInstance().SetPopup_Skill(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text14"), 
						                                         BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text15"), 
																BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text16"), 
						                                         select.Get_SkillEffect(), true, Click_BuySkill);
					}
					else
					{
						Util.Utility.GetInstance().PriceChecking(1);
					}
				}
			}
		}
		else // Levelup
		{	
			if(select.Get_SkillEffect().levelup > 0)
			{		
				m_select_skill = select;
				m_popuplevelup.Set_LevelupData(select.Get_SkillEffect().skilltype, select.Get_SkillEffect().index);
			}
			else // max level check
			{
				// 최대 level  입니다.
				Menu_Battle.GetInstance().m_popupbattle.Show_PopoupState( CBPOPUP_STATE.MAXLEVEL );
			}
		}
	}
	
	/* buy skill event */
	private void Click_BuySkill(int value)
	{
		// Only a popup value of 1 sends the purchase. The third parameter is 1 when the player is
		// below buy_level and 0 otherwise.
		if(value == 1)
		{
			// Message Send
			Network_Web.Net_Data.GetInstance().m_sendparam[0] = Convert.ToString( m_select_skill.Get_SkillEffect().skilltype);
			Network_Web.Net_Data.GetInstance().m_sendparam[1] = Convert.ToString( m_select_skill.Get_SkillEffect().index);
			if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel < m_select_skill.Get_SkillEffect().buy_level)
			{
				Network_Web.Net_Data.GetInstance().m_sendparam[2] = Convert.ToString(1);
			}
			else
			{
				Network_Web.Net_Data.GetInstance().m_sendparam[2] = Convert.ToString(0);
			}
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_SKILLBUY);
		}
	}
	
	/// <summary>
	/// Marks the selected skill as bought, writes it back to list_typeskilleffect and the grid
	/// entry at its skilltype, then refreshes the button. When m_NetCB_nMySkill is -1 (nothing
	/// equipped), an equip request for the new skill follows.
	/// </summary>
	public void CompleteNet_BuySkill()
	{
		ST_SKILLEFFECT datatemp = m_select_skill.Get_SkillEffect();
		datatemp.isSkillbuy = true;
		int index = datatemp.skilltype;
		CB_DataBase.GetInstance().list_typeskilleffect[index] = datatemp;
		m_skillBuyitemList[index].Set_ItemListData( datatemp );
		Set_SkillBtn(m_select_skill, BATTLEITEM_LIST.SKILL_TYPE);
		
		if(Network_Web.Net_Data.GetInstance().m_NetCB_nMySkill == -1)
		{
			// 아무것도 없을때는 자동으로 장착 시키도록 
			Network_Web.Net_Data.GetInstance().m_sendparam[0] = Convert.ToString(m_select_skill.Get_SkillType());
			Network_Web.Net_Data.GetInstance().m_sendparam[1] = Convert.ToString(m_select_skill.Get_SkillEffect().index);
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_SKILLEQUIP);
		}
	}
	
	public void CompleteNet_LevelupSkill()
	{
		// The skill list itself is updated in CompletePopoup_LevelupSkill instead.
		m_popuplevelup.Change_LevelupState(PLEVELUP_STATE.PROCESS);
		Frame_Top.GetInstance().CallBackAllReflash(false);
	}
	
	public void CompletePopoup_LevelupSkill()
	{
		// Only result 1 applies. The stored skill index picks the new record from
		// array_useskilleffect. That record inherits the in-use flag of the entry it replaces, so
		// an equipped skill stays equipped, and the equipped ids then point at the new record.
		if(Network_Web.Net_Data.GetInstance().m_NetCB_nLevelupResult == 1) // Levelup success
		{
			// skill list update
			int skillindex = Network_Web.Net_Data.GetInstance().m_NetCB_nLevelupSkillindex; // net index = skill code number
			ST_SKILLEFFECT datetemp = CB_DataBase.GetInstance().array_useskilleffect[skillindex];
			datetemp.isSkillbuy = true;
			datetemp.isSkilluse = CB_DataBase.GetInstance().list_typeskilleffect[datetemp.skilltype].isSkilluse;
			if(datetemp.isSkilluse)
			{
				Network_Web.Net_Data.GetInstance().m_NetCB_nMySkill = datetemp.index;
				Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType = datetemp.skilltype;
			}
			CB_DataBase.GetInstance().list_typeskilleffect[datetemp.skilltype] = datetemp;
			m_skillBuyitemList[datetemp.skilltype].Set_ItemListData( datetemp );
			// skilltext update
			Set_SkillSubText(m_select_skill, m_item_mode);
		}
	}
	
	public void Click_TutorialSkillEquip()
	{
		// Selecting entry 0 before calling Click_SelectSkillItem makes the call count as a second
		// tap, so a bought, unequipped first skill gets an equip request at once.
		m_select_skill = m_skillBuyitemList[0];
		Set_SkillSubText(m_skillBuyitemList[0], m_item_mode);
		Click_SelectSkillItem(m_skillBuyitemList[0]);
	}
	
	public void Click_SelectSkillItem(Menu_BattleSkillItem _selectitem)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		
		// A first tap on an entry only selects it and redraws the texts. Tapping the already
		// selected entry again, when it is bought and not in use, sends an equip request with its
		// type and index. A second tap on an equipped entry sends nothing.
		if(m_select_skill == _selectitem && _selectitem.Get_SkillEffect().isSkillbuy)
		{
			m_select_skill = _selectitem;
			Network_Web.Net_Data.GetInstance().m_sendparam[0] = Convert.ToString(m_select_skill.Get_SkillType());
			Network_Web.Net_Data.GetInstance().m_sendparam[1] = Convert.ToString(m_select_skill.Get_SkillEffect().index);
			if(!_selectitem.Get_SkillEffect().isSkilluse)
			{// equip skill
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_SKILLEQUIP);
			}
		}
		else
		{
			m_select_skill = _selectitem;
			Set_SkillSubText(_selectitem, m_item_mode);
		}
	}
	
	public void CompleteNet_skillEquip()
	{
		int itemIndex = m_select_skill.Get_SkillEffect().index;
		int itemType = m_select_skill.Get_SkillEffect().skilltype;
		ST_SKILLEFFECT datatmp;
		
		// If the selected type is the one already equipped, its entry is toggled: equipping points
		// the ids at it, unequipping sets both to -1. Otherwise the previously equipped type, if
		// any, is marked not in use, and the chosen record is stored as equipped. With type 1
		// equipped and type 3 chosen, entry 1 goes off and entry 3 goes on.
		if(Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType == itemType)
		{
			datatmp = CB_DataBase.GetInstance().array_useskilleffect[itemIndex];
			datatmp.isSkillbuy = true;
			if(!m_select_skill.Get_SkillEffect().isSkilluse)
			{
				datatmp.isSkilluse = true;
				Network_Web.Net_Data.GetInstance().m_NetCB_nMySkill = datatmp.index;
				Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType = datatmp.skilltype;
			}
			else
			{
				datatmp.isSkilluse = false;
				Network_Web.Net_Data.GetInstance().m_NetCB_nMySkill = -1;
				Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType = -1;
			}
			CB_DataBase.GetInstance().list_typeskilleffect[datatmp.skilltype] = datatmp;
			m_skillBuyitemList[datatmp.skilltype].Set_ItemListData( datatmp );
		}
		else
		{
			if(Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType > -1)
			{
				datatmp = CB_DataBase.GetInstance().list_typeskilleffect[Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType];
				datatmp.isSkillbuy = true;
				datatmp.isSkilluse = false;
				CB_DataBase.GetInstance().list_typeskilleffect[datatmp.skilltype] = datatmp;
				m_skillBuyitemList[datatmp.skilltype].Set_ItemListData( datatmp );
			}
			
			datatmp = CB_DataBase.GetInstance().array_useskilleffect[itemIndex];
			datatmp.isSkillbuy = true;
			datatmp.isSkilluse = true;
			CB_DataBase.GetInstance().list_typeskilleffect[datatmp.skilltype] = datatmp;
			m_skillBuyitemList[datatmp.skilltype].Set_ItemListData( datatmp );
			Network_Web.Net_Data.GetInstance().m_NetCB_nMySkill = datatmp.index;
			Network_Web.Net_Data.GetInstance().m_NetCB_nMySkillType = datatmp.skilltype;
		}
	}
	
	public void Click_ItemBuy()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		Change_SkillType(BATTLEITEM_LIST.ITEM_TYPE);
	}

	/// <summary>
	/// Opening the skill tab reloads the whole skill list and may send the fail-count request (see
	/// Change_SkillType).
	/// </summary>
	public void Click_SkillBuy()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		Change_SkillType(BATTLEITEM_LIST.SKILL_TYPE);
	}
	
	public void CallBack_VIP_Info()
	{
		VipMgr.GetInstance().CallBack_VIP_Info(EnumList.eVIP_REWARD_TYPE.GAME_ITEM_PRICE);
	}
}
