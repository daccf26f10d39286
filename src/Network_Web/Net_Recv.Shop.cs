using UnityEngine;
using System.Collections.Generic;

using BpJsonUnity;
using Util;
using Data_Base;
using UIManager;

namespace Network_Web
{
/// <summary>
/// Reply handlers of the shop, inventory, scout, mail, mission, achievement, attendance and
/// roulette requests. The keys each handler reads are listed on the line above it. Rows shared by
/// several replies:
///   card_list      [[serial, card index, type (PLAYER_TYPE), state, level], ...] - cards the player got
///   inventory_list [[slot_kind (0 equip, 1 use, 2 mix), serial, item index, count], ...] - count
///                  after the change, 0 when the item is gone
///   reward_list    [[type (REWARD_TYPE), index, count, serial], ...] - what the player got, to show
///   guny, cash, social_point, bat - the server's totals after the request
/// </summary>
public partial class Net_Recv
{
	//-------------------------------------------------------------------------------------
	// Shared readers
	//-------------------------------------------------------------------------------------
	/// <summary>
	/// The totals of gold, cash, social points and bats the reply carries; a key it leaves out
	/// keeps the client's value. The top bar shows the new totals.
	/// </summary>
	void ShopReadMoney(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		string strValue = jsonUnity.GetValueWithKey("guny");
		if(strValue != null)
			P.DB_Set_UserInfo_Guny(int.Parse(strValue));
		strValue = jsonUnity.GetValueWithKey("cash");
		if(strValue != null)
			P.DB_Set_UserInfo_Cash(int.Parse(strValue));
		strValue = jsonUnity.GetValueWithKey("social_point");
		if(strValue != null)
			P.DB_Set_UserInfo_SocialPoint(int.Parse(strValue));
		strValue = jsonUnity.GetValueWithKey("bat");
		if(strValue != null)
			MaguBallData.GetInstance().m_stMaguBat.nCount = int.Parse(strValue);

		if(Frame_Top.GetInstance() != null)
			Frame_Top.GetInstance().CallBackAllReflash();
	}

	/// <summary>
	/// Applies inventory_list rows to the owned equipment, use and mix items.
	/// </summary>
	void ShopReadItems(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("inventory_list");
		if(ja == null)
			return;

		UserInfo P = UserInfo.GetInstance();
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			long nSerial	= row.GetValueWithIndexLong(1);
			int nIndex		= row.GetValueWithIndexInt(2);
			int nCount		= row.GetValueWithIndexInt(3);

			switch(row.GetValueWithIndexInt(0))
			{
			case 0:
				if(nCount > 0)	P.DB_Insert_EquipItem(nSerial, nCount, nIndex);
				else			P.DB_Set_UserInfo_EquipItem(nSerial, 0);
				break;
			case 1:
				if(nCount > 0)	P.DB_Insert_UseItem(nSerial, nCount, nIndex);
				else			P.DB_Set_UserInfo_UseItem(nSerial, 0);
				break;
			case 2:
				ShopSetMixItem(nSerial, nIndex, nCount);
				break;
			}
		}
	}

	/// <summary>
	/// A mix item keeps its slot while it has a count; a new one takes the first empty slot.
	/// </summary>
	static void ShopSetMixItem(long nSerial, int nIndex, int nCount)
	{
		ST_ITEM[] items = UserInfo.GetInstance().m_stUserInfo.stMixItem;
		int nSlot = -1;
		for(int i = 0; i < items.Length; i++)
		{
			if(items[i].nIdx != -1 && items[i].nSerialIdx == nSerial)
			{
				nSlot = i;
				break;
			}
		}
		if(nSlot == -1)
		{
			if(nCount <= 0)
				return;
			for(int i = 0; i < items.Length; i++)
			{
				if(items[i].nIdx == -1 || items[i].nCount <= 0)
				{
					nSlot = i;
					break;
				}
			}
			if(nSlot == -1)
				return;
		}

		if(nCount <= 0)
		{
			items[nSlot].Clear();
			return;
		}
		items[nSlot].nSerialIdx	= nSerial;
		items[nSlot].nIdx		= nIndex;
		items[nSlot].nCount		= nCount;
		items[nSlot].nSlot		= nSlot;
	}

	/// <summary>
	/// Adds the card_list rows at the end of the owned cards and returns how many there were.
	/// </summary>
	int ShopReadCards(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("card_list");
		if(ja == null)
			return 0;

		PlayerData pd = PlayerData.GetInstance();
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			pd.DB_Insert_HavePlayer(row.GetValueWithIndexLong(0), row.GetValueWithIndexInt(1), row.GetValueWithIndexInt(2),
									row.GetValueWithIndexInt(3), row.GetValueWithIndexInt(4));
			AchieveManager.instance.SetAchieve_GetPlayer((EnumList.PLAYER_TYPE)row.GetValueWithIndexInt(2), row.GetValueWithIndexInt(1));
		}
		if(ja.Count > 0)
		{
			Net_Data.GetInstance().m_bTeamNewIcon = true;
			TeamData.GetInstance().setHaveList(false);
		}
		return ja.Count;
	}

	/// <summary>
	/// Fills the list with the reward_list rows (cleared first).
	/// </summary>
	static void ShopReadRewards(JSonUnity jsonUnity, List<ST_GIFT_INFO> list)
	{
		list.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("reward_list");
		if(ja == null)
			return;

		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			ST_GIFT_INFO gift = new ST_GIFT_INFO();
			gift.Clear();
			gift.nType				= row.GetValueWithIndexInt(0);
			gift.nMaillType			= gift.nType;
			gift.nIndex				= row.GetValueWithIndexInt(1);
			gift.nSumCount			= gift.nCount = row.GetValueWithIndexInt(2);
			gift.nGiftSerialIndex	= row.GetValueWithIndexLong(3);
			list.Add(gift);
		}
	}

	/// <summary>
	/// Shows what a reply granted, when it granted anything.
	/// </summary>
	void ShopShowRewards(JSonUnity jsonUnity)
	{
		ShopReadRewards(jsonUnity, Net_Data.GetInstance().m_RecvGiftList);
		if(Net_Data.GetInstance().m_RecvGiftList.Count > 0)
			PopupBox.GetInstance().Set_ItemAcquireBox(Net_Data.GetInstance().m_RecvGiftList, EnumList.eITEM_ACQUIRE.NORMAL);
	}

	/// <summary>
	/// The inventory page shows the items again after one was used, bought or sold.
	/// </summary>
	static void ShopReflashHaveItem()
	{
		if(ViewManager.GetInstance().m_eViewMode == eMANU.ITEM && HaveItemPage.GetInstance() != null)
			HaveItemPage.GetInstance().Reflashed(false);
	}

	//-------------------------------------------------------------------------------------
	// Shop lists
	//-------------------------------------------------------------------------------------
	// keys: use_item_list, package_item_list [[idx, state, price_type, flag, sale, stamp, [price x5], [bundle x5], [event_price x5]], ...]
	/// <summary>
	/// The use items and packages on sale. The slot and rename popups that asked for it open now;
	/// otherwise the shop shows the item or package tab it was opening.
	/// </summary>
	void Web_Parsing_ITEM_ITEMLIST(JSonUnity jsonUnity)
	{
		CardShopData shop = CardShopData.GetInstance();
		if(shop.m_stCardShop.stGoodsUseItem == null)
			shop.m_stCardShop.Clear();

		ShopReadGoodsUseItems(jsonUnity.GetArrayWithKey("use_item_list"), shop.m_stCardShop.stGoodsUseItem);
		ShopReadGoodsUseItems(jsonUnity.GetArrayWithKey("package_item_list"), shop.m_stCardShop.stGoodsPackageItem);
		shop.m_stCardShop.nGoodsUseItemCnt		= shop.m_stCardShop.stGoodsUseItem.Count;
		shop.m_stCardShop.nGoodsPackageItemCnt	= shop.m_stCardShop.stGoodsPackageItem.Count;

		NewShopPage pShop = NewShopPage.GetInstance();
		if(pShop != null)
			pShop.m_bNetCheck[(int)NewShopPage.M_TAB.ITEM] = true;

		OutsidItemBuy_Util pBuy = OutsidItemBuy_Util.GetInstance();
		switch(pBuy.m_ItemBuyType)
		{
		case OutsidItemBuy_Util.eType.pSlot:			pBuy.Active_pSlotBuyBox();			break;
		case OutsidItemBuy_Util.eType.sSlot:			pBuy.Active_sSlotBuyBox();			break;
		case OutsidItemBuy_Util.eType.eSlot:			pBuy.Active_eSlotBuyBox();			break;
		case OutsidItemBuy_Util.eType.TeamChange:		pBuy.Active_TeamChangeBox();		break;
		case OutsidItemBuy_Util.eType.nickNameChange:	pBuy.Active_NickNameChangeBox();	break;
		case OutsidItemBuy_Util.eType.SeasonReset:		pBuy.Active_SeasonResetBox();		break;
		case OutsidItemBuy_Util.eType.MixFortune:		pBuy.Active_MixFortuneBox();		break;
		default:
			if(pShop != null && ViewManager.GetInstance().m_eViewMode == eMANU.SHOP)
			{
				if(pShop.m_nMiddleTab == (int)NewShopPage.M_TAB.PACKAGE)
					pShop.MiddlePanel_Package();
				else
					pShop.MiddlePanel_ITEM();
			}
			break;
		}
	}

	static void ShopReadGoodsUseItems(JSonUnityArray ja, List<ST_GOODS_USEITEM> list)
	{
		list.Clear();
		if(ja == null)
			return;

		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			ST_GOODS_USEITEM goods = new ST_GOODS_USEITEM();
			goods.Clear();
			goods.nIdx		= row.GetValueWithIndexInt(0);
			goods.state		= row.GetValueWithIndexInt(1);
			goods.priceType	= row.GetValueWithIndexInt(2);
			goods.nFlag		= row.GetValueWithIndexInt(3);
			goods.sale		= row.GetValueWithIndexInt(4);
			goods.stamp		= row.GetValueWithIndexInt(5);
			ShopCopyInts(row.GetArrayWithIndex(6), goods.nPrice);
			ShopCopyInts(row.GetArrayWithIndex(7), goods.nBundle);
			ShopCopyInts(row.GetArrayWithIndex(8), goods.nEventPrice);
			list.Add(goods);
		}
	}

	// keys: stress_info [type, index, count, target_value, start_value, name] (the scout gauge's reward), goods_player_list, goods_event_player_list [[idx, state, price_type, icon, event_flag, sale, name, desc, [grade_flag x6], [price x4], [bundle x4]], ...]
	static void ShopReadGoodsPlayers(JSonUnity jsonUnity)
	{
		CardShopData shop = CardShopData.GetInstance();
		if(shop.m_stCardShop.stGoodsPlayer == null)
			shop.m_stCardShop.Clear();
		ShopReadGoodsPlayers(jsonUnity.GetArrayWithKey("goods_player_list"), shop.m_stCardShop.stGoodsPlayer);
		ShopReadGoodsPlayers(jsonUnity.GetArrayWithKey("goods_event_player_list"), shop.m_stCardShop.stGoodsEventPlayer);
		shop.m_stCardShop.nGoodsPlayerCnt		= shop.m_stCardShop.stGoodsPlayer.Count;
		shop.m_stCardShop.nGoodsEventPlayerCnt	= shop.m_stCardShop.stGoodsEventPlayer.Count;
		JSonUnityArray stress = jsonUnity.GetArrayWithKey("stress_info");
		if(stress != null)
		{
			shop.m_stCardShop.stGoodsStressReward.nType			= stress.GetValueWithIndexInt(0);
			shop.m_stCardShop.stGoodsStressReward.nIndex		= stress.GetValueWithIndexInt(1);
			shop.m_stCardShop.stGoodsStressReward.nCount		= stress.GetValueWithIndexInt(2);
			shop.m_stCardShop.stGoodsStressReward.nTargetValue	= stress.GetValueWithIndexInt(3);
			shop.m_stCardShop.stGoodsStressReward.nStartValue	= stress.GetValueWithIndexInt(4);
			shop.m_stCardShop.stGoodsStressReward.strName		= stress.GetValueWithIndex(5);
		}
	}

	static void ShopReadGoodsPlayers(JSonUnityArray ja, List<ST_GOODS_PLAYER> list)
	{
		list.Clear();
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			ST_GOODS_PLAYER goods = new ST_GOODS_PLAYER();
			goods.Clear();
			goods.nIdx		= row.GetValueWithIndexInt(0);
			goods.state		= row.GetValueWithIndexInt(1);
			goods.priceType	= row.GetValueWithIndexInt(2);
			goods.icon		= row.GetValueWithIndexInt(3);
			goods.eventFlag	= row.GetValueWithIndexInt(4);
			goods.sale		= row.GetValueWithIndexInt(5);
			goods.strName	= row.GetValueWithIndex(6);
			goods.strDesc	= row.GetValueWithIndex(7);
			ShopCopyInts(row.GetArrayWithIndex(8), goods.gradeFlag);
			ShopCopyInts(row.GetArrayWithIndex(9), goods.nPrice);
			ShopCopyInts(row.GetArrayWithIndex(10), goods.nBundle);
			list.Add(goods);
		}
	}

	static void ShopCopyInts(JSonUnityArray ja, int[] values)
	{
		for(int i = 0; i < ja.Count && i < values.Length; i++)
			values[i] = ja.GetValueWithIndexInt(i);
	}

	// keys: inapp_list [product_id, ...]
	/// <summary>
	/// The store's product ids by exchange key, for ITEM_TEMP_CASHSAVE when the screen names no
	/// product itself.
	/// </summary>
	void Web_Parsing_ITEM_INAPPLIST(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("inapp_list");
		string[] ids = new string[ja != null ? ja.Count : 0];
		for(int i = 0; i < ids.Length; i++)
			ids[i] = ja.GetValueWithIndex(i);
		Net_Data.GetInstance().m_strInApp = ids;
	}

	// keys: cash_list [[index, cash, bonus_cash, price, product_id, gift_enable], ...] (11), guny_list / bat_list [[index, cash, amount, price_type, bonus], ...] (4 / 5), monthly_list, bargain_list, bargain_bonus_list, smart_list (rows as GunyCashData.addData_* read them), event_buy (0/1)
	/// <summary>
	/// What cash buys: store packs, gold and bats. The personal offer or the price popup opens when
	/// it asked (an open price popup shows its tab again); else the shop shows its cash, gold or
	/// bat tab.
	/// </summary>
	void Web_Parsing_ITEM_GOODSPURCHASELIST(JSonUnity jsonUnity)
	{
		int i;
		GunyCashData cash = GunyCashData.GetInstance();

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("cash_list");
		for(i = 0; i < cash.m_stCashPurchaseList.Length; i++)
			cash.m_stCashPurchaseList[i].Clear();
		for(i = 0; ja != null && i < ja.Count && i < cash.m_stCashPurchaseList.Length; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			cash.m_stCashPurchaseList[i].nIndex			= row.GetValueWithIndexInt(0);
			cash.m_stCashPurchaseList[i].nCash			= row.GetValueWithIndexInt(1);
			cash.m_stCashPurchaseList[i].nBounusCash	= row.GetValueWithIndexInt(2);
			cash.m_stCashPurchaseList[i].nPrice			= row.GetValueWithIndexInt(3);
			cash.m_stCashPurchaseList[i].strPriceCode	= row.GetValueWithIndex(4);
			cash.m_stCashPurchaseList[i].bGiftEnable	= row.GetValueWithIndexInt(5) == 1;
		}
		ShopReadExchangeList(jsonUnity.GetArrayWithKey("guny_list"), cash.m_stGunyExchangeList);
		ShopReadExchangeList(jsonUnity.GetArrayWithKey("bat_list"), cash.m_stBatExchangeList);

		cash.m_stMonthlyCashPurchaseList.Clear();
		cash.m_stBargainSaleList.Clear();
		cash.m_stSmartPackageList.Clear();
		if(jsonUnity.GetArrayWithKey("monthly_list") != null)
			cash.addData_MonthlyCashPurchaseList(jsonUnity.GetArrayWithKey("monthly_list"));
		if(jsonUnity.GetArrayWithKey("bargain_list") != null)
			cash.addData_BargainSaleItemList(jsonUnity.GetArrayWithKey("bargain_list"), jsonUnity.GetArrayWithKey("bargain_bonus_list"));
		if(jsonUnity.GetArrayWithKey("smart_list") != null)
			cash.addData_SmartPackageList(jsonUnity.GetArrayWithKey("smart_list"));

		Net_Data data = Net_Data.GetInstance();
		data.m_nEventBuyCheck = GetKeyInt(jsonUnity, "event_buy", data.m_nEventBuyCheck);

		if(Director.MenuDirector.GetInstance().m_nForYouCheck)
		{
			Director.MenuDirector.GetInstance().m_nForYouCheck = false;
			PopupBox.GetInstance().SetForYouPopup();
			return;
		}
		if(data.m_bPriceCheck)
		{
			data.m_bPriceCheck = false;
			// An open price popup shows its tab again with the new prices.
			if(PriceBuyPopup.GetInstance() != null)
				PriceBuyPopup.GetInstance().ChangeTab(data.m_nPricebuyTab);
			else
				PopupBox.GetInstance().SetPriceBuyPopup();
			return;
		}

		NewShopPage pShop = NewShopPage.GetInstance();
		if(pShop != null && ViewManager.GetInstance().m_eViewMode == eMANU.SHOP)
		{
			pShop.m_bNetCheck[3] = true;
			if(pShop.m_nMiddleTab == (int)NewShopPage.M_TAB.GOLD)
				pShop.MiddlePanel_Gold();
			else if(pShop.m_nMiddleTab == (int)NewShopPage.M_TAB.BAT)
				pShop.MiddlePanel_Bat();
			else
				pShop.MiddlePanel_MaguBall();
		}
	}

	static void ShopReadExchangeList(JSonUnityArray ja, ST_GUNY_EXCHANGE_DATA[] list)
	{
		for(int i = 0; i < list.Length; i++)
			list[i].Clear();
		for(int i = 0; ja != null && i < ja.Count && i < list.Length; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			list[i].nIndex		= row.GetValueWithIndexInt(0);
			list[i].nCash		= row.GetValueWithIndexInt(1);
			list[i].nGuny		= row.GetValueWithIndexInt(2);
			list[i].nPriceType	= row.GetValueWithIndexInt(3);
			list[i].nBounus		= row.GetValueWithIndexInt(4);
		}
	}

	// keys: guny_list [[index, cash, amount, price_type, bonus], ...]
	/// <summary>
	/// The gold the cash buys (the exchange part of the goods list).
	/// </summary>
	void Web_Parsing_ITEM_EXCHANGELIST(JSonUnity jsonUnity)
	{
		ShopReadExchangeList(jsonUnity.GetArrayWithKey("guny_list"), GunyCashData.GetInstance().m_stGunyExchangeList);
	}

	// keys: bat_list [[index, cash, amount, price_type, bonus], ...]
	void Web_Parsing_ITEM_ENERGYITEMLIST(JSonUnity jsonUnity)
	{
		ShopReadExchangeList(jsonUnity.GetArrayWithKey("bat_list"), GunyCashData.GetInstance().m_stBatExchangeList);
	}

	// keys: package_active, pm_buy_active (0 can still be bought, 1 bought)
	/// <summary>
	/// Which one-time packages the player has bought already; the shop and the gear popup read the
	/// flags.
	/// </summary>
	void Web_Parsing_ITEM_PACKAGEITEMPURCHASECHECK(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nPackageActive	= GetKeyInt(jsonUnity, "package_active", data.m_nPackageActive);
		data.m_nPMBuyActive		= GetKeyInt(jsonUnity, "pm_buy_active", data.m_nPMBuyActive);
	}

	// keys: bonus_card_list [[shop index, desc], ...]
	/// <summary>
	/// The card packs that give a bonus card with a 10-pack, shown on the shop's pack button.
	/// </summary>
	void Web_Parsing_ITEM_CARDBOOSTERPRODUCT(JSonUnity jsonUnity)
	{
		List<Net_Data.stBONUS_CARD_DATA> list = Net_Data.GetInstance().m_Bonus_Card_Data;
		list.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("bonus_card_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stBONUS_CARD_DATA st = new Net_Data.stBONUS_CARD_DATA();
			st.index	= row.GetValueWithIndexInt(0);
			st.desc		= row.GetValueWithIndex(1);
			list.Add(st);
		}
	}

	/// <summary>
	/// A purchase is through: the buy buttons are free again and, in the shop, event offers tied
	/// to the goods bought count as bought.
	/// </summary>
	static void ShopBought()
	{
		Net_Data.GetInstance().SetButtonUnlock();
		if(ViewManager.GetInstance().m_eViewMode == eMANU.SHOP)
			Utility.GetInstance().Set_EventItem_Buy();
	}

	//-------------------------------------------------------------------------------------
	// Purchases
	//-------------------------------------------------------------------------------------
	// keys: card_list, guny, cash, social_point, repurchase_pur, stress_value, stress_reward (0/1), reward_list (a bonus with the pack)
	/// <summary>
	/// The cards of the pack just bought go to the end of the owned cards, where the buy effect
	/// draws them from; the pack's gauge moves to its new value.
	/// </summary>
	void Web_Parsing_ITEM_CARDBUY(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_stRecv_cardBuy.nCntRecvCard = ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);
		ShopReadRewards(jsonUnity, data.m_RecvGiftList);

		string strPur = jsonUnity.GetValueWithKey("repurchase_pur");
		if(strPur != null)
			data.m_nRepurchasePur = float.Parse(strPur);

		CardShopData shop = CardShopData.GetInstance();
		shop.m_stCardShop.stGoodsStressReward.nTargetValue	= GetKeyInt(jsonUnity, "stress_value", shop.m_stCardShop.stGoodsStressReward.nTargetValue);
		shop.m_stCardShop.stGoodsStressReward.n_bCheck		= GetKeyInt(jsonUnity, "stress_reward", 0) == 1;

		data.m_bMenu_Btn_Flag = false;
		ShopBought();

		if(CardBuyEffectPopup.GetInstance() != null)
			CardBuyEffectPopup.GetInstance().Set_CardBuyWear(data.m_nItemSerialIdx, 0);
		else
			PopupBox.GetInstance().SetCardBuyEffectPopup(data.m_nItemSerialIdx, 0);
	}

	// keys: card_list, item_count (of the pack item used), reward_list
	/// <summary>
	/// A card pack item opened from the inventory: its cards are shown by the buy effect, which
	/// also sets the pack item's remaining count.
	/// </summary>
	void Web_Parsing_ITEM_USEITEMCARD(JSonUnity jsonUnity)
	{
		ShopOpenCardPackItem(jsonUnity);
	}

	// keys: card_list, item_count (of the material pack used), reward_list
	void Web_Parsing_ITEM_USEMATERIALCARD(JSonUnity jsonUnity)
	{
		ShopOpenCardPackItem(jsonUnity);
	}

	void ShopOpenCardPackItem(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		int nCards = ShopReadCards(jsonUnity);
		int nItemCount = GetKeyInt(jsonUnity, "item_count", 0);
		data.m_stRecv_cardBuy.nCntRecvCard = nCards;
		// The buy effect lays the cards out by their count (1, 3, 5 or 10).
		data.m_nSend_ValueIdx = nCards;
		ShopReadRewards(jsonUnity, data.m_RecvGiftList);
		UserInfo.GetInstance().DB_Set_UserInfo_UseItem(data.m_nItemSerialIdx, nItemCount);
		data.m_bMenu_Btn_Flag = false;

		if(CardBuyEffectPopup.GetInstance() != null)
			CardBuyEffectPopup.GetInstance().Set_CardBuyWear(data.m_nItemSerialIdx, nItemCount);
		else
		{
			ShopReflashHaveItem();
			PopupBox.GetInstance().SetCardBuyEffectPopup(data.m_nItemSerialIdx, nItemCount);
		}
	}

	// keys: inventory_list, guny, cash, social_point, reward_list
	/// <summary>
	/// A use item bought in the shop, the mix page or the inventory.
	/// </summary>
	void Web_Parsing_ITEM_USEITEMBUY(JSonUnity jsonUnity)
	{
		ShopReadItems(jsonUnity);
		ShopReadMoney(jsonUnity);
		ShopBought();

		if(ViewManager.GetInstance().m_eViewMode == eMANU.CARDMIX)
			CardMixPage.GetInstance().ItemBuyReflashed();
		ShopReflashHaveItem();
		ShopShowRewards(jsonUnity);
	}

	// keys: inventory_list, card_list, guny, cash, social_point, package_active, pm_buy_active, reward_list
	void Web_Parsing_ITEM_PACKAGEITEMBUY(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ShopReadItems(jsonUnity);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);
		data.m_nPackageActive	= GetKeyInt(jsonUnity, "package_active", data.m_nPackageActive);
		data.m_nPMBuyActive		= GetKeyInt(jsonUnity, "pm_buy_active", data.m_nPMBuyActive);
		ShopBought();
		ShopShowRewards(jsonUnity);
	}

	// keys: inventory_list, guny, cash, reward_list
	/// <summary>
	/// An item of the single season's item shop.
	/// </summary>
	void Web_Parsing_ITEM_SINGLEITEMBUY(JSonUnity jsonUnity)
	{
		ShopReadItems(jsonUnity);
		ShopReadMoney(jsonUnity);
		Net_Data.GetInstance().SetButtonUnlock();
		ShopShowRewards(jsonUnity);
	}

	// keys: guny, cash, reward_list
	/// <summary>
	/// Cash exchanged for gold.
	/// </summary>
	void Web_Parsing_ITEM_EXCHANGECASH(JSonUnity jsonUnity)
	{
		ShopReadMoney(jsonUnity);
		ShopBought();
		ShopShowRewards(jsonUnity);
	}

	// keys: bat, cash, guny, reward_list
	/// <summary>
	/// Cash exchanged for bats.
	/// </summary>
	void Web_Parsing_ITEM_ENERGYITEMCHARGE(JSonUnity jsonUnity)
	{
		ShopReadMoney(jsonUnity);
		ShopBought();
		ShopShowRewards(jsonUnity);
	}

	// keys: slot, equip_slot, social_slot, bat_slot (the new sizes), cash, guny
	/// <summary>
	/// A bigger card, equipment, social or bat inventory; the team info's card count (its label kept in
	/// TeamInfoPopup.m_HaveCnt for the slot's buyer, once the popup was opened) reads the new card slots.
	/// </summary>
	void Web_Parsing_ITEM_EXPANDSLOT(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		P.DB_Set_UserInfo_Slot(GetKeyInt(jsonUnity, "slot", P.m_stUserInfo.nSlot));
		if(TeamInfoPopup.m_HaveCnt != null)
			TeamInfoPopup.m_HaveCnt.text = string.Format("{0}/{1}", PlayerData.GetInstance().m_stHavePlayer.count, P.m_stUserInfo.nSlot);
		P.m_stUserInfo.nEquipSlot	= GetKeyInt(jsonUnity, "equip_slot", P.m_stUserInfo.nEquipSlot);
		P.m_stUserInfo.nSocialSlot	= GetKeyInt(jsonUnity, "social_slot", P.m_stUserInfo.nSocialSlot);
		P.m_stUserInfo.nBatSlot		= GetKeyInt(jsonUnity, "bat_slot", P.m_stUserInfo.nBatSlot);
		ShopReadMoney(jsonUnity);

		Net_Data.GetInstance().SetButtonUnlock();
		OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.None;
	}

	// keys: scout_time (seconds left), cash, guny
	/// <summary>
	/// More time for the scout report; its countdown goes on from the new time.
	/// </summary>
	void Web_Parsing_ITEM_SCOUTEXTEND(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nScoutTime = GetKeyInt(jsonUnity, "scout_time", data.m_nScoutTime);
		ShopReadMoney(jsonUnity);
		data.SetButtonUnlock();
	}

	// keys: inventory_list
	/// <summary>
	/// The booster removed from the player's card face (its item used up).
	/// </summary>
	void Web_Parsing_ITEM_CARDBOOSTERUSE(JSonUnity jsonUnity)
	{
		ShopReadItems(jsonUnity);
		ShopReflashHaveItem();
	}

	// keys: cash, guny, reward_list
	/// <summary>
	/// The game server's answer to a store purchase it verified: the cash it holds now. Nothing is
	/// granted here beyond what the server counts after the store said paid.
	/// </summary>
	void Web_Parsing_ITEM_TEMP_CASHSAVE(JSonUnity jsonUnity)
	{
		ShopReadMoney(jsonUnity);
		Net_Data.GetInstance().m_bCash_Btn_Flag = false;
		ShopBought();
		ShopShowRewards(jsonUnity);
	}

	//-------------------------------------------------------------------------------------
	// Inventory
	//-------------------------------------------------------------------------------------
	// keys: guny, item_count (left of the item sold)
	void Web_Parsing_ITEM_SELL(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		UserInfo.GetInstance().DB_Set_UserInfo_UseItem(data.m_nItemSerialIdx, GetKeyInt(jsonUnity, "item_count", 0));
		ShopReadMoney(jsonUnity);
		ShopReflashHaveItem();
	}

	// keys: inventory_list (every item after the merge)
	/// <summary>
	/// The split stacks of the same items merged: the rows replace the owned items.
	/// </summary>
	void Web_Parsing_ITEM_INVENTORYCOMBINE(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		if(jsonUnity.GetArrayWithKey("inventory_list") != null)
		{
			for(int i = 0; i < P.m_stUserInfo.stUseItem.Length; i++)
				P.m_stUserInfo.stUseItem[i].Clear();
			for(int i = 0; i < P.m_stUserInfo.stEquipItem.Length; i++)
				P.m_stUserInfo.stEquipItem[i].Clear();
			for(int i = 0; i < P.m_stUserInfo.stMixItem.Length; i++)
				P.m_stUserInfo.stMixItem[i].Clear();
		}
		ShopReadItems(jsonUnity);
		P.DB_Update_CardShop_CountUseItemSlot();
		P.DB_Update_CardShop_CountEquipItemSlot();
		ShopReflashHaveItem();
	}

	// keys: inventory_list, card_list, guny, cash, social_point, mix_index, mix_serial (a mix item the box gave, -1 none), reward_list
	/// <summary>
	/// A gift box opened: a mix item it gave is revealed by the gift effect, anything else is
	/// shown as acquired.
	/// </summary>
	void Web_Parsing_ITEM_USEITEMBOX(JSonUnity jsonUnity)
	{
		ShopReadItems(jsonUnity);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);
		ShopReflashHaveItem();

		int nMixIndex = GetKeyInt(jsonUnity, "mix_index", -1);
		GiftEffect pGift = Object.FindObjectOfType(typeof(GiftEffect)) as GiftEffect;
		if(nMixIndex >= 0 && pGift != null)
			pGift.InitGiftEffect(nMixIndex, (int)EnumList.REWARD_TYPE.USEITEM, GetKeyLong(jsonUnity, "mix_serial", -1));
		else if(nMixIndex >= 0)
			PopupBox.GetInstance().SetGiftEffectPopup(nMixIndex, (int)EnumList.REWARD_TYPE.USEITEM, GetKeyLong(jsonUnity, "mix_serial", -1));
		else
			ShopShowRewards(jsonUnity);
	}

	// keys: gold (won), guny, ticket_count, inventory_list
	/// <summary>
	/// A gold roulette ticket used: the roulette spins to the gold won.
	/// </summary>
	void Web_Parsing_ITEM_GOLDROULETTE(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nGoldRouletteTicket = GetKeyInt(jsonUnity, "ticket_count", 0);
		ShopReadItems(jsonUnity);
		ShopReadMoney(jsonUnity);
		ShopReflashHaveItem();

		GoldRoulette pRoulette = Object.FindObjectOfType(typeof(GoldRoulette)) as GoldRoulette;
		if(pRoulette != null)
			pRoulette.InitRoulette(GetKeyInt(jsonUnity, "gold", 0));
		else
			PopupBox.GetInstance().SetGoldRouletteBox(GetKeyInt(jsonUnity, "gold", 0));
	}

	// keys: equip_list [[serial, equip index, parts, level, wear], ...] (gear the pack gave), item_count (of the pack used)
	/// <summary>
	/// A gear pack item opened: the gear joins the owned gear and the gear effect shows it, by
	/// equipment index in the new gear look, else by owned row (card) and equipment table row (chat).
	/// </summary>
	void Web_Parsing_ITEM_USEEQUIPITEMCARD(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		UserInfo.GetInstance().DB_Set_UserInfo_UseItem(data.m_nItemSerialIdx, GetKeyInt(jsonUnity, "item_count", 0));

		bool bNewEquip = UserInfo.GetInstance().m_stUiConcept.new_equip == 1;
		int[] nGot = new int[10];
		int[] nChat = new int[10];
		for(int i = 0; i < nGot.Length; i++)
			nGot[i] = nChat[i] = -1;

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("equip_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			Net_Data.ST_EQUIP_HAVE_LIST st = ReadEquipHave(ja.GetArrayWithIndex(i));
			data.m_stEquipHaveList.Add(st);
			data.m_nHaveEquipCnt++;
			if(i < nGot.Length)
			{
				nGot[i] = bNewEquip ? st.nIndex : data.m_stEquipHaveList.Count - 1;
				nChat[i] = bNewEquip ? st.nIndex : st.nDataIndex;
			}
		}
		data.m_bMenu_Btn_Flag = false;
		data.m_bNewIcon_Equipment = true;
		ShopReflashHaveItem();

		PopupBox.GetInstance().SetEquipBuyPopup(nGot, nChat, false);
	}
	//-------------------------------------------------------------------------------------
	// Scout report and today's player
	//-------------------------------------------------------------------------------------
	// keys: scout_list [[player_type (0 batter, 1 pitcher), player_idx, scouted (0/1), price, price_type], ...], scout_time (seconds left), reflash_price, reflash_price_type
	static void ShopReadScoutReport(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("scout_list");
		if(ja != null)
		{
			data.m_stScoutReportInfo.Clear();
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray row = ja.GetArrayWithIndex(i);
				Net_Data.stSCOUT_REPORT_INFO st = new Net_Data.stSCOUT_REPORT_INFO();
				st.nPlayerType	= row.GetValueWithIndexInt(0);
				st.nPlayerIdx	= row.GetValueWithIndexInt(1);
				st.nScoutCheck	= row.GetValueWithIndexInt(2);
				st.nPrice		= row.GetValueWithIndexInt(3);
				st.nPriceType	= row.GetValueWithIndexInt(4);
				data.m_stScoutReportInfo.Add(st);
			}
		}
		data.m_nScoutTime				= GetKeyInt(jsonUnity, "scout_time", data.m_nScoutTime);
		data.m_nScoutReflashedPrice		= GetKeyInt(jsonUnity, "reflash_price", data.m_nScoutReflashedPrice);
		data.m_nScoutReflashedPriceType	= GetKeyInt(jsonUnity, "reflash_price_type", data.m_nScoutReflashedPriceType);
	}

	// keys: scout_list, scout_time, reflash_price, reflash_price_type, cash, guny
	/// <summary>
	/// The players the scout offers: the scout popup opens on them, or a refresh (type 1, paid)
	/// redraws the open one.
	/// </summary>
	void Web_Parsing_GAME_SCOUTREPORTINFO(JSonUnity jsonUnity)
	{
		ShopReadScoutReport(jsonUnity);
		ShopReadMoney(jsonUnity);
		Indicator.GetInstance().setMainVisible(false);

		if(ScoutPopup.GetInstance() != null)
			ScoutPopup.GetInstance().PlayerReflashed();
		else
			PopupBox.GetInstance().SetScoutPopup();
	}

	// keys: scout_list (with the new slot), cash, guny
	void Web_Parsing_GAME_SCOUTREPORTADDSLOT(JSonUnity jsonUnity)
	{
		ShopReadScoutReport(jsonUnity);
		ShopReadMoney(jsonUnity);

		if(ScoutPopup.GetInstance() != null)
			ScoutPopup.GetInstance().SlotAddReflashed();
	}

	// keys: card_list (the player signed), scout_list, cash, guny, reward_list
	/// <summary>
	/// The chosen offer is signed: it joins the owned cards and its slot is covered.
	/// </summary>
	void Web_Parsing_GAME_SCOUTREPORTGETPLAYER(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ShopReadCards(jsonUnity);
		if(jsonUnity.GetArrayWithKey("scout_list") != null)
		{
			ShopReadScoutReport(jsonUnity);
		}
		else if(NewShopPage.GetInstance() != null)
		{
			int nSelect = NewShopPage.GetInstance().m_nScoutSelect;
			if(nSelect >= 0 && nSelect < data.m_stScoutReportInfo.Count)
			{
				Net_Data.stSCOUT_REPORT_INFO st = data.m_stScoutReportInfo[nSelect];
				st.nScoutCheck = 1;
				data.m_stScoutReportInfo[nSelect] = st;
			}
		}
		ShopReadMoney(jsonUnity);

		if(ScoutPopup.GetInstance() != null)
			ScoutPopup.GetInstance().DrawScoutCard();
		ShopShowRewards(jsonUnity);
	}

	// keys: player_type (0 batter, 1 pitcher, 2 staff), player_idx, price, price_type, time (seconds left), today_scout (0 not signed yet)
	/// <summary>
	/// Today's player: the shop's card is drawn again, or the lobby opens the offer.
	/// </summary>
	void Web_Parsing_GAME_TODAYPLAYERINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_stTodayPlayerInfo.nType		= GetKeyInt(jsonUnity, "player_type", 0);
		data.m_stTodayPlayerInfo.nIdx		= GetKeyInt(jsonUnity, "player_idx", 0);
		data.m_stTodayPlayerInfo.nPrice		= GetKeyInt(jsonUnity, "price", 0);
		data.m_stTodayPlayerInfo.nPriceType	= GetKeyInt(jsonUnity, "price_type", 0);
		data.m_stTodayPlayerInfo.nTime		= GetKeyInt(jsonUnity, "time", 0);
		data.m_nTodayScout					= GetKeyInt(jsonUnity, "today_scout", 0);

		if(ViewManager.GetInstance().m_eViewMode == eMANU.SHOP && NewShopPage.GetInstance() != null)
		{
			NewShopPage.GetInstance().m_bScoutTime = true;
			NewShopPage.GetInstance().DrawTodayPlayer();
		}
		else
		{
			PopupBox.GetInstance().SetTodayPlayerBox();
		}
	}

	// keys: card_list (the player signed), today_scout, cash, guny, social_point, reward_list
	/// <summary>
	/// Today's player is signed: the offer popup closes itself on bNetCheck, the shop draws the
	/// card as signed.
	/// </summary>
	void Web_Parsing_GAME_SCOUTTODAYPLAYER(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);
		data.m_nTodayScout = GetKeyInt(jsonUnity, "today_scout", 1);
		data.bNetCheck = true;
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CARD_DAYPLAYER, 1);

		if(ViewManager.GetInstance().m_eViewMode == eMANU.SHOP && NewShopPage.GetInstance() != null)
			NewShopPage.GetInstance().DrawTodayPlayer();
		ShopShowRewards(jsonUnity);
	}

	//-------------------------------------------------------------------------------------
	// Mail
	//-------------------------------------------------------------------------------------
	// keys: gift_list [[serial, type, index, count, sender_name, title, text, time], ...], new_mail (0/1)
	/// <summary>
	/// The gifts in the mail box (page 1 replaces the list, later pages add to it); the mail page
	/// opens, or shows them again when it is open.
	/// </summary>
	void Web_Parsing_MESSAGE_LIST(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		if(m_nGiftPage <= 1 || P.m_stGiftInfoList.stGiftInfo == null)
			P.m_stGiftInfoList.Clear();

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("gift_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			ST_GIFT_INFO gift = new ST_GIFT_INFO();
			gift.Clear();
			gift.nGiftSerialIndex	= row.GetValueWithIndexLong(0);
			gift.nType				= row.GetValueWithIndexInt(1);
			gift.nMaillType			= gift.nType;
			gift.nIndex				= row.GetValueWithIndexInt(2);
			gift.nSumCount			= gift.nCount = row.GetValueWithIndexInt(3);
			gift.strSenderName		= row.GetValueWithIndex(4);
			gift.strTitle			= row.GetValueWithIndex(5);
			gift.strText			= row.GetValueWithIndex(6);
			gift.nTime				= row.GetValueWithIndexInt(7);
			P.m_stGiftInfoList.stGiftInfo.Add(gift);
		}
		P.m_stGiftInfoList.nCount = P.m_stGiftInfoList.stGiftInfo.Count;

		Net_Data data = Net_Data.GetInstance();
		data.m_bNewIcon_Mail = GetKeyInt(jsonUnity, "new_mail", P.m_stGiftInfoList.nCount > 0 ? 1 : 0) == 1;

		// The mail is a popup over the view; an open one (the mail button tapped again) lists anew.
		if(Object.FindObjectOfType(typeof(MailPage)) != null)
		{
			data.m_bMail_Btn_Flag = false;
			Indicator.GetInstance().setMainVisible(false);
			MailPage.GetInstance().InitMailList();
		}
		else
		{
			ViewManager.GetInstance().ChangeView(eMANU.MAIL);
		}
	}

	// keys: -
	/// <summary>
	/// The message went out; the mail button is free again.
	/// </summary>
	void Web_Parsing_MESSAGE_SEND(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_bMail_Btn_Flag = false;
	}

	// keys: inventory_list, card_list, guny, cash, social_point, bat, reward_list
	/// <summary>
	/// The claimed gifts leave the mail box (m_nGiftIdx holds their positions, last first) and are
	/// shown as acquired.
	/// </summary>
	void Web_Parsing_MESSAGE_RECEIVE(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		Net_Data data = Net_Data.GetInstance();

		List<int> positions = new List<int>(data.m_nGiftIdx);
		positions.Sort();
		positions.Reverse();
		for(int i = 0; P.m_stGiftInfoList.stGiftInfo != null && i < positions.Count; i++)
		{
			if(positions[i] >= 0 && positions[i] < P.m_stGiftInfoList.stGiftInfo.Count)
				P.m_stGiftInfoList.stGiftInfo.RemoveAt(positions[i]);
		}
		if(P.m_stGiftInfoList.stGiftInfo != null)
			P.m_stGiftInfoList.nCount = P.m_stGiftInfoList.stGiftInfo.Count;
		data.m_nGiftIdx.Clear();
		data.m_bNewIcon_Mail = P.m_stGiftInfoList.nCount > 0;

		ShopReadItems(jsonUnity);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);

		if(Object.FindObjectOfType(typeof(MailPage)) != null)
			MailPage.GetInstance().InitMailList();
		ShopShowRewards(jsonUnity);
	}

	//-------------------------------------------------------------------------------------
	// Missions and achievements
	//-------------------------------------------------------------------------------------
	/// <summary>
	/// mission_list rows [type (MISSIONTYPE), slot, id, progress, state (0 going, 1 done, 2 rewarded)]
	/// replace the missions, sorted as the login sorts them.
	/// </summary>
	static void ShopReadMissions(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("mission_list");
		if(ja == null)
			return;

		MissionData missions = MissionData.GetInstance();
		missions.Init_MissionData(MISSIONTYPE.ALL);
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			missions.Init_MissionData((MISSIONTYPE)row.GetValueWithIndexInt(0), row.GetValueWithIndexInt(1), row.GetValueWithIndexInt(3),
									  row.GetValueWithIndexInt(2), row.GetValueWithIndexInt(4));
		}
		missions.Sort_MissionList(MISSIONTYPE.DAILY);
		missions.Convert_MissionListArry(MISSIONTYPE.DAILY);
		missions.Convert_MissionListArry(MISSIONTYPE.GUERILLA);
		missions.Convert_MissionListArry(MISSIONTYPE.WEEK);
		missions.Convert_MissionListArry(MISSIONTYPE.MONTH);
		missions.Sort_MissionList(MISSIONTYPE.WEEK);
		missions.Sort_MissionList(MISSIONTYPE.MONTH);
		missions.Clear_MissionInfoList();
	}

	/// <summary>
	/// achieve_level and achieve_value: the achievement the player is on and its progress (the list
	/// from that level, as the login loads it).
	/// </summary>
	static void ShopReadAchieve(JSonUnity jsonUnity)
	{
		string strLevel = jsonUnity.GetValueWithKey("achieve_level");
		if(strLevel == null)
			return;

		ushort nLevel = (ushort)int.Parse(strLevel);
		AchieveManager.instance.currentLevel = nLevel;
		AchieveManager.instance.LoadAchieves();
		AchieveManager.instance.SerServerInfo(nLevel, GetKeyInt(jsonUnity, "achieve_value", 0));
	}

	/// <summary>
	/// The mission page, when open, shows the tab of the missions just claimed again.
	/// </summary>
	static void ShopReflashMissionPage(bool bAchieve, int nMissionType)
	{
		if(ViewManager.GetInstance().m_eViewMode != eMANU.MiSSION)
			return;
		MissionPage page = MissionPage.GetInstance();
		if(page == null)
			return;

		if(bAchieve)
			page.RefreshAchieve();
		else if(nMissionType == 2)
			page.InitWeekly();
		else if(nMissionType == 3)
			page.InitMonthly();
		else
			page.InitDay();
	}

	// keys: mission_list, achieve_level, achieve_value
	/// <summary>
	/// The achievements and missions for the mission page, which opens on the sub page asked for.
	/// </summary>
	void Web_Parsing_GAME_ACHIEVELIST(JSonUnity jsonUnity)
	{
		ShopReadMissions(jsonUnity);
		ShopReadAchieve(jsonUnity);
		ViewManager.GetInstance().ChangeView(eMANU.MiSSION);
	}

	// keys: achieve_level, achieve_value (the next achievement), inventory_list, card_list, guny, cash, social_point, reward_list
	void Web_Parsing_GAME_ACHIEVEREWARD(JSonUnity jsonUnity)
	{
		ShopAchieveRewarded(jsonUnity);
	}

	// keys: achieve_level, achieve_value
	/// <summary>
	/// The achievement the server holds for the player.
	/// </summary>
	void Web_Parsing_GAME_ACHIEVEMENTGET(JSonUnity jsonUnity)
	{
		ShopReadAchieve(jsonUnity);
		ShopReflashMissionPage(true, 0);
	}

	// keys: achieve_level, achieve_value (the next achievement), inventory_list, card_list, guny, cash, social_point, reward_list
	void Web_Parsing_GAME_ACHIEVEMENTCOMPLETE(JSonUnity jsonUnity)
	{
		ShopAchieveRewarded(jsonUnity);
	}

	void ShopAchieveRewarded(JSonUnity jsonUnity)
	{
		ShopReadItems(jsonUnity);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);
		ShopReadAchieve(jsonUnity);
		ShopReflashMissionPage(true, 0);
		ShopShowRewards(jsonUnity);
	}

	// keys: mission_list (when the server renewed them), achieve_level, achieve_value
	/// <summary>
	/// The progress is saved. Missions the server renewed replace the client's.
	/// </summary>
	void Web_Parsing_GAME_MISSIONANDACHIEVESAVE(JSonUnity jsonUnity)
	{
		AchieveManager.instance.isAchieveSave = false;
		if(jsonUnity.GetArrayWithKey("mission_list") != null)
		{
			ShopReadMissions(jsonUnity);
			ShopReflashMissionPage(false, Net_Data.GetInstance().m_nMissionType);
		}
	}

	// keys: mission_list, achieve_level, achieve_value, inventory_list, card_list, guny, cash, social_point, bat, reward_list
	/// <summary>
	/// The claimed missions (or achievement) paid: the rewards go to m_RecvRewardList and are
	/// shown; the page that claimed shows its list again, a guerrilla mission shows its cheer.
	/// </summary>
	void Web_Parsing_GAME_MISSIONANDACHIEVEREWARD(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ShopReadMissions(jsonUnity);
		ShopReadAchieve(jsonUnity);
		ShopReadItems(jsonUnity);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);
		ShopReadRewards(jsonUnity, data.m_RecvRewardList);

		if(data.m_nMissionType == 10)
		{
			data.m_nMissionType = 0;
			MissionGuerrilla.GetInstance().Complete_RewardGuerrilla();
		}
		else
		{
			ShopReflashMissionPage(data.m_bIsAchieveSave, data.m_nMissionType);
		}

		if(data.m_RecvRewardList.Count > 0)
			PopupBox.GetInstance().Set_ItemAcquireBox(data.m_RecvRewardList, EnumList.eITEM_ACQUIRE.NORMAL);
	}

	// keys: inventory_list, card_list, guny, cash, social_point, bat, reward_list
	/// <summary>
	/// The reward for clearing every mission of the open tab: the tab's button turns to claimed.
	/// </summary>
	void Web_Parsing_GAME_MISSIONCLEARREWARD(JSonUnity jsonUnity)
	{
		ShopReadItems(jsonUnity);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);

		if(ViewManager.GetInstance().m_eViewMode == eMANU.MiSSION && MissionPage.GetInstance() != null)
			MissionPage.GetInstance().ReflashMissionClear();
		else
			Net_Data.GetInstance().nTodayRewardCheck = 1;
		ShopShowRewards(jsonUnity);
	}

	//-------------------------------------------------------------------------------------
	// Attendance
	//-------------------------------------------------------------------------------------
	// keys: attendance_count, attendance_list [[day, type, value, count], ...]
	/// <summary>
	/// The month's attendance rewards, shown in the attendance box.
	/// </summary>
	void Web_Parsing_ATTENDREWARDLISTREQUEST(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_stAttendance.nCnt = GetKeyInt(jsonUnity, "attendance_count", data.m_stAttendance.nCnt);
		data.m_stAttendanceReward.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("attendance_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stATTENDANCEREWARDLIST st = new Net_Data.stATTENDANCEREWARDLIST();
			st.nDay		= row.GetValueWithIndexInt(0);
			st.nType	= row.GetValueWithIndexInt(1);
			st.nValue	= row.GetValueWithIndexInt(2);
			st.nCnt		= row.GetValueWithIndexInt(3);
			data.m_stAttendanceReward.Add(st);
		}
		PopupBox.GetInstance().SetAttendanceBox();
	}

	// keys: day (of the event, 1-7), flag (0 new, 1 given up, 2 card taken, 3 card shown), seven_days_list [[day, player index], ...]
	/// <summary>
	/// The seven-day card event: the cards of its days and how far the player is. The event popup
	/// opens on them.
	/// </summary>
	void Web_Parsing_LOGIN_EVENTATDINFO(JSonUnity jsonUnity)
	{
		ShopReadSevenDays(jsonUnity);
		PopupBox.GetInstance().SetSevenDaysPopup();
	}

	// keys: day, flag, seven_days_list (as LOGIN_EVENTATDINFO, for the platinum event)
	void Web_Parsing_LOGIN_EVENTATDINFO_PLATINUM(JSonUnity jsonUnity)
	{
		ShopReadSevenDays(jsonUnity);
		PopupBox.GetInstance().SetSevenDaysPopup();
	}

	void ShopReadSevenDays(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nSevenDays_day	= GetKeyInt(jsonUnity, "day", data.m_nSevenDays_day);
		data.m_nSevenDays_flag	= GetKeyInt(jsonUnity, "flag", data.m_nSevenDays_flag);
		data.m_stSevenDaysList.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("seven_days_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stSEVEN_DAYS st = new Net_Data.stSEVEN_DAYS();
			st.nDay		= row.GetValueWithIndexInt(0);
			st.nIndex	= row.GetValueWithIndexInt(1);
			data.m_stSevenDaysList.Add(st);
		}
	}

	// keys: flag, card_list, cash, guny, reward_list
	/// <summary>
	/// The answer to the seven-day popup: showing today's card turns it over, taking it plays the
	/// signing, giving up closes the offer.
	/// </summary>
	void Web_Parsing_LOGIN_EVENTATDREWARD(JSonUnity jsonUnity)
	{
		ShopSevenDaysRewarded(jsonUnity);
	}

	// keys: flag, card_list, cash, guny, reward_list (as LOGIN_EVENTATDREWARD, for the platinum event)
	void Web_Parsing_LOGIN_EVENTATDREWARD_PLATINUM(JSonUnity jsonUnity)
	{
		ShopSevenDaysRewarded(jsonUnity);
	}

	void ShopSevenDaysRewarded(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		int nReq = data.m_nSevenDays_reward;
		data.m_nSevenDays_flag = GetKeyInt(jsonUnity, "flag", nReq);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);

		SevenDays page = SevenDays.GetInstance();
		if(page == null)
			return;
		switch(nReq)
		{
		case 1:		page.SetGiveUp();		break;
		case 2:		page.SetScoutPage();	break;
		default:	page.recvPlayerOpen();	break;
		}
	}

	// keys: retry_list [3 reels: [[choice_idx, type, index, count, name], ...]], retry_price, retry_price_type, cash, guny
	/// <summary>
	/// The reels of the reward retry: a new cycle after day 7, or a paid spin again. The retry box
	/// opens with them (the popups of the spin before are closed).
	/// </summary>
	void Web_Parsing_LOGIN_ATDSEVENTDAYSRETRY(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		UserInfo.ST_ATTEND_DATA att = P.m_stUserInfo.stUseAttendData;

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("retry_list");
		for(int reel = 0; ja != null && reel < ja.Count && reel < att.nChoice_idx.Length; reel++)
		{
			JSonUnityArray jaReel = ja.GetArrayWithIndex(reel);
			for(int j = 0; j < jaReel.Count && j < att.nRetry_type.GetLength(1); j++)
			{
				JSonUnityArray row = jaReel.GetArrayWithIndex(j);
				att.nChoice_idx[reel]		= row.GetValueWithIndexInt(0);
				att.nRetry_type[reel, j]	= row.GetValueWithIndexInt(1);
				att.nRetry_idx[reel, j]		= row.GetValueWithIndexInt(2);
				att.nRetry_count[reel, j]	= row.GetValueWithIndexInt(3);
				att.strRetryName[reel, j]	= Utility.GetInstance().ChangeStringColorFormat(row.GetValueWithIndex(4));
			}
		}
		att.nRetry_price		= GetKeyInt(jsonUnity, "retry_price", att.nRetry_price);
		att.nRetry_priceType	= GetKeyInt(jsonUnity, "retry_price_type", att.nRetry_priceType);
		att.bNoneSelect = true;

		int nRetryCount = att.nRetryCount;
		att.nRetryCount = 0;
		P.m_stUserInfo.stUseAttendData = att;
		ShopReadMoney(jsonUnity);

		if(nRetryCount == 1)
		{
			PopupBox.GetInstance().DeletePopup(att.nKey2);
			PopupBox.GetInstance().DeletePopup(att.nKey);
		}
		PopupBox.GetInstance().SetAttendanceRetryBox();
	}

	// keys: inventory_list, card_list, guny, cash, social_point, bat, reward_list
	/// <summary>
	/// The reward the reels stopped on is paid and shown.
	/// </summary>
	void Web_Parsing_LOGIN_ATDSEVENDAYSCHOICE(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		P.m_stUserInfo.stUseAttendData.bNoneSelect = false;
		ShopReadItems(jsonUnity);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);
		ShopShowRewards(jsonUnity);
	}

	// keys: mission_idx (the next mission, 255 when all are done), progress, inventory_list, card_list, guny, cash, social_point, bat, reward_list
	/// <summary>
	/// A new/returning-user mission paid: the next mission starts, or the mission window goes away
	/// after the last one.
	/// </summary>
	void Web_Parsing_LOGIN_NEWCOMBACKMISSIONREWARD(JSonUnity jsonUnity)
	{
		ShopReadItems(jsonUnity);
		ShopReadCards(jsonUnity);
		ShopReadMoney(jsonUnity);

		int nMission = GetKeyInt(jsonUnity, "mission_idx", 255);
		Mission_NewReturnUser window = Object.FindObjectOfType(typeof(Mission_NewReturnUser)) as Mission_NewReturnUser;
		if(nMission == 255)
		{
			Mission_NewReturnUserMgr.instance.EndNewReturnMission();
		}
		else
		{
			Mission_NewReturnUserMgr.instance.SetServerInfo((byte)nMission, GetKeyInt(jsonUnity, "progress", 0));
			if(window != null)
				window.InitInfos();
		}
		ShopShowRewards(jsonUnity);
	}

	//-------------------------------------------------------------------------------------
	// Lucky roulette
	//-------------------------------------------------------------------------------------
	/// <summary>
	/// slot_list [[type, index, count], ...] (the wheel's 8 slots), guny_reward_list [gold for 1, 2, 3
	/// lucky balls], lucky_ball_count, start_state, start_cash, reset_cash, reset_cash_type.
	/// </summary>
	static void ShopReadRoulette(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("slot_list");
		if(ja != null)
		{
			data.m_LuckyRoulette.type	= new int[ja.Count];
			data.m_LuckyRoulette.index	= new int[ja.Count];
			data.m_LuckyRoulette.count	= new int[ja.Count];
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray row = ja.GetArrayWithIndex(i);
				data.m_LuckyRoulette.type[i]	= row.GetValueWithIndexInt(0);
				data.m_LuckyRoulette.index[i]	= row.GetValueWithIndexInt(1);
				data.m_LuckyRoulette.count[i]	= row.GetValueWithIndexInt(2);
			}
		}
		if(jsonUnity.GetArrayWithKey("guny_reward_list") != null)
			data.m_LuckyRoulette.gunyReward = ModeKeyIntArray(jsonUnity, "guny_reward_list");
		data.m_LuckyRoulette.luckyBallCount	= GetKeyInt(jsonUnity, "lucky_ball_count", data.m_LuckyRoulette.luckyBallCount);
		data.m_LuckyRoulette.StartState		= GetKeyInt(jsonUnity, "start_state", data.m_LuckyRoulette.StartState);
		data.m_LuckyRoulette.StartCash		= GetKeyInt(jsonUnity, "start_cash", data.m_LuckyRoulette.StartCash);
		data.m_LuckyRoulette.resetCash		= GetKeyInt(jsonUnity, "reset_cash", data.m_LuckyRoulette.resetCash);
		data.m_LuckyRoulette.resetCashType	= GetKeyInt(jsonUnity, "reset_cash_type", data.m_LuckyRoulette.resetCashType);
	}

	// keys: slot_list, guny_reward_list, lucky_ball_count, start_state, start_cash, reset_cash, reset_cash_type
	/// <summary>
	/// The wheel: the popup opens (or sets itself up) when the lobby asked, or shows the new wheel.
	/// </summary>
	void Web_Parsing_GAME_LUCKYROULETTEINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ShopReadRoulette(jsonUnity);

		LuckyRoulettePopup popup = LuckyRoulettePopup.GetInstance();
		if(data.m_RouletteInit)
		{
			data.m_RouletteInit = false;
			if(popup != null)
				popup.Init();
			else
				PopupBox.GetInstance().SetLuckyRoulettePopup();
		}
		else if(popup != null)
		{
			popup.RouletteSetting();
		}
	}

	// keys: type, index, count, serial, max_count (the total the prize makes), lucky_ball_count, cash, guny
	/// <summary>
	/// The spin's prize: the wheel turns to it and pays it when it stops.
	/// </summary>
	void Web_Parsing_GAME_LUCKYROULETTEUSE(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_LuckyRouletteUse.type			= GetKeyInt(jsonUnity, "type", -1);
		data.m_LuckyRouletteUse.index			= GetKeyInt(jsonUnity, "index", 0);
		data.m_LuckyRouletteUse.count			= GetKeyInt(jsonUnity, "count", 0);
		data.m_LuckyRouletteUse.serial			= GetKeyLong(jsonUnity, "serial", 0);
		data.m_LuckyRouletteUse.maxCount		= GetKeyInt(jsonUnity, "max_count", 0);
		data.m_LuckyRouletteUse.luckyBallCount	= GetKeyInt(jsonUnity, "lucky_ball_count", 0);
		data.m_LuckyRoulette.luckyBallCount		= data.m_LuckyRouletteUse.luckyBallCount;
		ShopReadMoney(jsonUnity);

		if(LuckyRoulettePopup.GetInstance() != null)
			LuckyRoulettePopup.GetInstance().RoulettStart();
	}

	// keys: slot_list, guny_reward_list, lucky_ball_count, start_state, start_cash, reset_cash, reset_cash_type, cash, guny
	/// <summary>
	/// A paid reset: new slots on the wheel.
	/// </summary>
	void Web_Parsing_GAME_LUCKYROULETTERESET(JSonUnity jsonUnity)
	{
		ShopReadRoulette(jsonUnity);
		ShopReadMoney(jsonUnity);

		if(LuckyRoulettePopup.GetInstance() != null)
			LuckyRoulettePopup.GetInstance().ReRouletteSetting();
	}

	// keys: guny, lucky_ball_count (0 after the jackpot), reward_list, and the wheel keys of GAME_LUCKYROULETTEINFO when they change
	/// <summary>
	/// The lucky balls cashed in for their gold; the wheel starts collecting again.
	/// </summary>
	void Web_Parsing_GAME_LUCKYROULETTEJACKPOTUSE(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ShopReadMoney(jsonUnity);
		data.m_LuckyRoulette.luckyBallCount = 0;
		ShopReadRoulette(jsonUnity);
		data.m_LuckyRouletteUse.luckyBallCount = data.m_LuckyRoulette.luckyBallCount;

		if(LuckyRoulettePopup.GetInstance() != null)
			LuckyRoulettePopup.GetInstance().RouletteSetting();
		ShopShowRewards(jsonUnity);
	}

	//-------------------------------------------------------------------------------------
	// Reward card pick
	//-------------------------------------------------------------------------------------
	// keys: reward_type_list [4], reward_index_list [4] (reward 0 is the one won), reward_value (the card's serial or the amount), reward_item_count, card_list, inventory_list, cash, guny
	/// <summary>
	/// A paid second pick after a match: the new rewards are dealt and the pick page plays again.
	/// </summary>
	void Web_Parsing_GAME_REWARDAGAIN(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		int[] types = ModeKeyIntArray(jsonUnity, "reward_type_list");
		int[] indexes = ModeKeyIntArray(jsonUnity, "reward_index_list");
		for(int i = 0; i < types.Length && i < data.m_nGameRewardType.Length; i++)
			data.m_nGameRewardType[i] = types[i];
		for(int i = 0; i < indexes.Length && i < data.m_nGameRewardIndex.Length; i++)
			data.m_nGameRewardIndex[i] = indexes[i];
		data.m_nGameRewardValue		= GetKeyLong(jsonUnity, "reward_value", 0);
		data.m_nGameRewardItemCount	= GetKeyInt(jsonUnity, "reward_item_count", 0);
		ShopReadCards(jsonUnity);
		ShopReadItems(jsonUnity);
		ShopReadMoney(jsonUnity);

		SelectReward page = Object.FindObjectOfType(typeof(SelectReward)) as SelectReward;
		if(page != null)
			page.SetAginPage();
	}
}
}
