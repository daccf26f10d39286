/*
 * Draws one card of a reward grid or shop grid. DrawRewardCard and DrawAttendCard look up the icon
 * and name for a reward type and index in the Database or PlayerData tables. DrawShopCard reads
 * one row from CardShopData, Net_Data or GunyCashData and adds its price, while DrawEmptyCard
 * hides everything except the empty marker. Every draw path goes through Show, which also turns
 * the empty marker back off, and through SetButton. DrawRewardCard stores the type and index so a
 * later Get_EquipItem call can redraw an equipment reward from the full equipment list.
 */
using UnityEngine;
using EnumList;
using Data_Base;

/// <summary>
/// 보상/상품 카드 프리팹("c_popup/RewardCard"). 보상 종류(eREWARD_TYPE)와 번호, 개수로 아이콘, 이름, 개수를
/// 그리고, 상점에서는 상품 목록(CardShopData, GunyCashData, Net_Data)의 한 칸과 가격을 그린다.
/// </summary>
public class RewardCard : MonoBehaviour
{
	public UISprite m_CardIcon;
	public UISprite m_CardIcon_BG;
	public UILabel m_CardName;
	public UILabel m_CardCount;
	public UILabel m_CardSerialCount;
	public UIButtonMessage m_Button;
	public GameObject m_Cover;			// 고른 카드 덮개
	public GameObject m_Empty;			// 빈 칸 표시
	public UISprite m_PriceType;
	public UILabel m_Price;

	/// <summary>
	/// Both stay -1 until DrawRewardCard sets them. DrawShopCard never sets them, so after a shop
	/// draw they still hold the last reward draw's values.
	/// </summary>
	private int m_nType = -1;
	private int m_nIndex = -1;

	/// <summary>
	/// A null target or an empty function name leaves the button's current value in place, so a
	/// reused card keeps its earlier handler for whatever is not passed.
	/// </summary>
	private void SetButton(GameObject _target, string _function)
	{
		if (m_Button == null)
			return;
		if (_target != null)
			m_Button.target = _target;
		if (!string.IsNullOrEmpty(_function))
			m_Button.functionName = _function;
	}

	/// <summary>
	/// Icon and name are always activated, even with an empty sprite name or text. The count label
	/// is shown only for a non-empty _count, and _count must not be null because of the Length
	/// check.
	/// </summary>
	private void Show(string _icon, string _name, string _count)
	{
		if (m_Empty != null)
			m_Empty.SetActive(false);
		if (m_CardIcon != null)
		{
			m_CardIcon.gameObject.SetActive(true);
			m_CardIcon.spriteName = _icon;
		}
		if (m_CardName != null)
		{
			m_CardName.gameObject.SetActive(true);
			m_CardName.text = _name;
		}
		if (m_CardCount != null)
		{
			m_CardCount.gameObject.SetActive(_count.Length > 0);
			m_CardCount.text = _count;
		}
	}

	/// <summary>
	/// D2 pads to at least two digits: 7 gives "card_icon_07" and 123 gives "card_icon_123".
	/// </summary>
	private static string ItemIcon(int _icon)
	{
		return string.Format("card_icon_{0:D2}", _icon);
	}

	/// <summary>
	/// 보상 한 장. 재화는 재화 아이콘과 수, 아이템은 아이템 표의 아이콘과 이름, 선수 카드는 카드 이름을 쓴다.
	/// _serial 이 있으면 시리얼 칸에 쓴다. _target 이 있으면 카드를 그 칸 아래에 놓고, _function 이 있으면 누를 때 그쪽으로 보낸다.
	/// </summary>
	public void DrawRewardCard(int _type, int _index, long _count, long _serial = 0, GameObject _target = null, string _function = null, bool _bName = true, bool _bCount = true)
	{
		m_nType = _type;
		m_nIndex = _index;
		// Both start empty, so a type the switch does not list, or an index missing from a table,
		// draws an empty sprite name and label instead of throwing.
		string icon = string.Empty, name = string.Empty;
		Database db = Database.GetInstance();
		switch ((eREWARD_TYPE)_type)
		{
		case eREWARD_TYPE.eREWARD_TYPE_GUNY: icon = "common_gold_2"; break;
		case eREWARD_TYPE.eREWARD_TYPE_CASH:
		case eREWARD_TYPE.eREWARD_TYPE_CASH_MAGU: icon = "common_gold_3"; break;
		case eREWARD_TYPE.eREWARD_TYPE_SOCIALPOINT: icon = "common_gold_4"; break;
		case eREWARD_TYPE.eREWARD_TYPE_BAT: icon = "common_gold_1"; break;
		case eREWARD_TYPE.eREWARD_TYPE_USEITEM:
		case eREWARD_TYPE.eREWARD_TYPE_USE_VOLATILITY:
			{
				Database.ST_USEITEM_INFO item;
				// TryGetValue leaves icon and name empty when the index is not in the table.
				if (db.m_stUseItemInfo.TryGetValue(_index, out item)) { icon = ItemIcon(item.nIcon); name = item.strName; }
			}
			break;
		case eREWARD_TYPE.eREWARD_TYPE_EQUIPITEM:
			{
				Database.ST_EQUIPITEM_INFO item;
				if (db.m_stEquipItemInfo.TryGetValue(_index, out item)) { icon = ItemIcon(item.nIcon); name = item.strName; }
			}
			break;
		case eREWARD_TYPE.eREWARD_TYPE_MIXITEM:
			// Mix items set only the name; the icon stays empty.
			name = db.GetMixItemInfo(_index).strName;
			break;
		case eREWARD_TYPE.eREWARD_TYPE_PLAYER:
		case eREWARD_TYPE.eREWARD_TYPE_COACH:
		case eREWARD_TYPE.eREWARD_TYPE_CHEER:
			// Player, coach and cheer cards set only the name, so their icon sprite name is empty.
			name = PlayerData.GetInstance().GetPlayerCardName(_index);
			break;
		}
		// For example, _count 3 gives "x3". A count of 0 or less, or _bCount false, gives an empty
		// string, which makes Show hide the count label.
		Show(icon, _bName ? name : string.Empty, _bCount && _count > 0 ? string.Format("x{0}", _count) : string.Empty);
		if (m_CardSerialCount != null)
			m_CardSerialCount.text = _serial > 0 ? _serial.ToString() : string.Empty;
		// The price is hidden here because a card last drawn as a shop row would otherwise keep
		// showing its price.
		if (m_Price != null)
			m_Price.gameObject.SetActive(false);
		if (_target != null)
			transform.parent = _target.transform;
		SetButton(_target, _function);
	}

	// 출석 보상: 누르지 않는 보상 카드
	public void DrawAttendCard(int _type, int _index, int _count)
	{
		// The int count widens to long, and no target or function is passed, so the card keeps its
		// parent and button settings.
		DrawRewardCard(_type, _index, _count);
		if (m_CardSerialCount != null)
			m_CardSerialCount.text = string.Empty;
	}

	private void ShowPrice(int _priceType, int _price)
	{
		if (m_Price != null)
		{
			m_Price.gameObject.SetActive(true);
			// Price type 0 selects the common_gold_2 sprite, and every other value selects
			// common_gold_3.
			m_Price.text = Util.Utility.ChangeStringCommaFormat(_price.ToString());
		}
		if (m_PriceType != null)
			m_PriceType.spriteName = _priceType == 0 ? "common_gold_2" : "common_gold_3";
	}

	private static int At(int[] _values, int _i)
	{
		// This gives 0 instead of throwing. With {100, 900}, index 1 gives 900, while index 2 or a
		// null array gives 0, so a missing bundle shows a price of 0.
		return _values != null && _i >= 0 && _i < _values.Length ? _values[_i] : 0;
	}

	/// <summary>
	/// 상점 한 칸: _shopType(eCARDSHOP_TYPE) 목록의 _index 번째 상품, _bundle 번째 묶음의 가격.
	/// </summary>
	public void DrawShopCard(int _shopType, int _index, int _bundle, GameObject _target, string _function = null)
	{
		// _index is not range-checked: it must be a valid position in the list the shop type
		// selects, or the indexer throws.
		ST_CARDSHOP shop = CardShopData.GetInstance().m_stCardShop;
		Database db = Database.GetInstance();
		switch ((eCARDSHOP_TYPE)_shopType)
		{
		case eCARDSHOP_TYPE.SCOUT:
		case eCARDSHOP_TYPE.SCOUT_SPECIAL:
			{
				// SCOUT reads stGoodsPlayer, and SCOUT_SPECIAL reads stGoodsEventPlayer.
				ST_GOODS_PLAYER goods = (eCARDSHOP_TYPE)_shopType == eCARDSHOP_TYPE.SCOUT ? shop.stGoodsPlayer[_index] : shop.stGoodsEventPlayer[_index];
				Show(ItemIcon(goods.icon), goods.strName, string.Empty);
				ShowPrice(goods.priceType, At(goods.nPrice, _bundle));
			}
			break;
		case eCARDSHOP_TYPE.USE_ITEM:
		case eCARDSHOP_TYPE.PACKAGE_ITEM:
			{
				ST_GOODS_USEITEM goods = (eCARDSHOP_TYPE)_shopType == eCARDSHOP_TYPE.USE_ITEM ? shop.stGoodsUseItem[_index] : shop.stGoodsPackageItem[_index];
				Database.ST_USEITEM_INFO item;
				db.m_stUseItemInfo.TryGetValue(goods.nIdx, out item);
				// A bundle size is shown only above 1: with nBundle {1, 10}, bundle 1 shows "x10"
				// and bundle 0 shows no count.
				Show(ItemIcon(item.nIcon), item.strName, At(goods.nBundle, _bundle) > 1 ? string.Format("x{0}", At(goods.nBundle, _bundle)) : string.Empty);
				ShowPrice(goods.priceType, At(goods.nPrice, _bundle));
			}
			break;
		case eCARDSHOP_TYPE.EQUIP:
			{
				Network_Web.Net_Data.stSHOP_EQUIP_DATA goods = Network_Web.Net_Data.GetInstance().m_stShopEquipData[_index];
				Show(ItemIcon(goods.nIcon), goods.strName, string.Empty);
				ShowPrice(goods.nPriceType, At(goods.nPrice, _bundle));
			}
			break;
		case eCARDSHOP_TYPE.MAGU_BALL:
			{
				ST_CASH_PURCHASE_DATA goods = GunyCashData.GetInstance().m_stCashPurchaseList[_index];
				// The shown count adds the bonus, so nCash 100 and nBounusCash 20 give "x120". The
				// price is written here without ShowPrice, so m_PriceType keeps whichever sprite
				// it last had.
				Show("common_gold_3", string.Empty, string.Format("x{0}", goods.nCash + goods.nBounusCash));
				if (m_Price != null)
				{
					m_Price.gameObject.SetActive(true);
					m_Price.text = Util.Utility.ChangeStringCommaFormat(goods.nPrice.ToString());
				}
			}
			break;
		case eCARDSHOP_TYPE.GOLD:
		case eCARDSHOP_TYPE.BAT:
			{
				ST_GUNY_EXCHANGE_DATA goods = (eCARDSHOP_TYPE)_shopType == eCARDSHOP_TYPE.GOLD
					? GunyCashData.GetInstance().m_stGunyExchangeList[_index] : GunyCashData.GetInstance().m_stBatExchangeList[_index];
				// GOLD reads the gold exchange list with the common_gold_2 icon, and BAT reads the
				// bat list with common_gold_1. Both are priced by nCash.
				Show((eCARDSHOP_TYPE)_shopType == eCARDSHOP_TYPE.GOLD ? "common_gold_2" : "common_gold_1", string.Empty, string.Format("x{0}", goods.nGuny + goods.nBounus));
				ShowPrice(goods.nPriceType, goods.nCash);
			}
			break;
		}
		if (m_CardSerialCount != null)
			m_CardSerialCount.text = string.Empty;
		// Without a function, _shopType indexes s_ShopSelect, so it must lie in 0..7. Indexes 0
		// and 1 share SelectMiddle_SCOUT. An unlisted type draws nothing in the switch but still
		// gets a button.
		SetButton(_target, _function ?? s_ShopSelect[_shopType]);
	}

	// A shop row's tap goes to its tab's selection on the page that drew it.
	static readonly string[] s_ShopSelect = { "SelectMiddle_SCOUT", "SelectMiddle_SCOUT", "SelectMiddle_ITEM", "SelectMiddle_PACKAGE",
		"SelectMiddle_EQUIP", "SelectMiddle_MAGUBALL", "SelectMiddle_GOLD", "SelectMiddle_BAT" };

	// 팔 상품이 없는 칸
	public void DrawEmptyCard(int _shopType)
	{
		// Only the icon, name, count and price are hidden. The serial text, cover and button keep
		// their state, and the next Show turns m_Empty back off.
		if (m_CardIcon != null) m_CardIcon.gameObject.SetActive(false);
		if (m_CardName != null) m_CardName.gameObject.SetActive(false);
		if (m_CardCount != null) m_CardCount.gameObject.SetActive(false);
		if (m_Price != null) m_Price.gameObject.SetActive(false);
		if (m_Empty != null) m_Empty.SetActive(true);
	}

	public GameObject Get_Cover()
	{
		return m_Cover;
	}

	/// <summary>
	/// 장비 보상이면 아이콘을 전체 장비 목록의 그 장비 그림으로 바꾼다.
	/// </summary>
	public void Get_EquipItem()
	{
		// This works only after DrawRewardCard drew an equipment reward, because it relies on the
		// stored m_nType and m_nIndex.
		if (m_nType != (int)eREWARD_TYPE.eREWARD_TYPE_EQUIPITEM || m_CardIcon == null)
			return;
		System.Collections.Generic.List<ST_EQUIP_LIST> list = PlayerData.GetInstance().m_stAllEquipList;
		// A linear search where the first entry whose nIndex matches wins. With no match, the card
		// stays as DrawRewardCard drew it.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].nIndex == m_nIndex)
			{
				// The icon number here comes from the list's nResource, not from the item table's
				// nIcon.
				m_CardIcon.spriteName = ItemIcon(list[i].nResource);
				if (m_CardName != null)
					m_CardName.text = list[i].strName;
				return;
			}
		}
	}
}
