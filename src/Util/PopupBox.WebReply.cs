using UnityEngine;

namespace Util
{
	/// <summary>
	/// The popups the web replies open once the server has answered: team creation, club,
	/// purchase effects, roulettes, the scout report, the seven-day event and the cash offers. Like
	/// the others, each is the prefab named after its class, created under "Panel" and named with
	/// its key, and set up by its own class from what the reply stored.
	/// </summary>
	public partial class PopupBox
	{
		/// <summary>The last check before the team is made: the nickname, team and logo chosen.</summary>
		public void SetCreateTeamInfoCheckPopup()
		{
			CreateTeamInfoCheck popup = CreatePopup<CreateTeamInfoCheck>(MENU_POPUP, "CreateTeamInfoCheck", null);
			if (popup != null)
			{
				popup.Init();
			}
		}

		/// <summary>Another club's information, read from Net_Data.recvOtherClubInfo when it shows.</summary>
		public void SetClubInfoPopup()
		{
			CreatePopup<ClubInfoPopup>(MENU_POPUP, "ClubInfoPopup", null);
		}

		/// <summary>
		/// The gear just got (index, 10 entries, -1 empty; chatIndex the same gear for the chat
		/// notice), bought in the shop (bShop) or opened from the inventory. A gear effect still
		/// open (the player bought again from it) gives its place to the new one.
		/// </summary>
		public void SetEquipBuyPopup(int[] index, int[] chatIndex, bool bShop)
		{
			EquipBuyPopup old = Object.FindObjectOfType(typeof(EquipBuyPopup)) as EquipBuyPopup;
			if (old != null)
			{
				DeletePopup(KeyOf(old.gameObject));
			}
			EquipBuyPopup popup = CreatePopup<EquipBuyPopup>(MENU_POPUP, "EquipBuyPopup", null);
			if (popup != null)
			{
				popup.Init(index, chatIndex, bShop);
			}
		}

		/// <summary>
		/// The mid-season goal and golden glove popup, on the tab Net_Data.m_nSinglePopup chose. Its
		/// inner panels take the depths key + 1 and key + 2 and its close deletes those keys too,
		/// so both are kept from the next popups.
		/// </summary>
		public void SetMiddleAndGoldenPopup()
		{
			if (CreatePopup<MiddleAndGoldenPopup>(MENU_POPUP, "MiddleAndGoldenPopup", null) != null)
			{
				m_nNextKey += 2;
			}
		}

		/// <summary>
		/// The cards of a pack just bought in the shop or opened from the inventory (the pack item
		/// serial and the count left of it).
		/// </summary>
		public void SetCardBuyEffectPopup(long serial, int count)
		{
			CardBuyEffectPopup popup = CreatePopup<CardBuyEffectPopup>(MENU_POPUP, "CardBuyEffectPopup", null);
			if (popup != null)
			{
				popup.Set_CardBuyWear(serial, count);
			}
		}

		/// <summary>The mix item nIndex a gift box gave, of reward type nType, with its serial.</summary>
		public void SetGiftEffectPopup(int nIndex, int nType, long serial)
		{
			GiftEffect popup = CreatePopup<GiftEffect>(MENU_POPUP, "GiftEffect", null);
			if (popup != null)
			{
				popup.InitGiftEffect(nIndex, nType, serial);
			}
		}

		/// <summary>The gold roulette spinning to nGold.</summary>
		public void SetGoldRouletteBox(int nGold)
		{
			GoldRoulette popup = CreatePopup<GoldRoulette>(MENU_POPUP, "GoldRoulette", null);
			if (popup != null)
			{
				popup.InitRoulette(nGold);
			}
		}

		/// <summary>
		/// The scout report on the offers in Net_Data.m_stScoutReportInfo. It closes by the shop's
		/// NewShopPage.m_BuyPopupKey, which gets its key.
		/// </summary>
		public void SetScoutPopup()
		{
			ScoutPopup popup = CreatePopup<ScoutPopup>(MENU_POPUP, "ScoutPopup", null);
			if (popup != null && NewShopPage.GetInstance() != null)
			{
				NewShopPage.GetInstance().m_BuyPopupKey = KeyOf(popup.gameObject);
			}
		}

		/// <summary>
		/// The lucky roulette on the wheel in Net_Data.m_LuckyRoulette. Its close deletes key + 1
		/// with it, so that key is kept from the next popup.
		/// </summary>
		public void SetLuckyRoulettePopup()
		{
			LuckyRoulettePopup popup = CreatePopup<LuckyRoulettePopup>(MENU_POPUP, "LuckyRoulettePopup", null);
			if (popup == null)
			{
				return;
			}
			m_nNextKey++;
			popup.Init();
		}

		/// <summary>The seven-day card event, on the days and state the reply stored in Net_Data.</summary>
		public void SetSevenDaysPopup()
		{
			CreatePopup<SevenDays>(MENU_POPUP, "SevenDays", null);
		}

		/// <summary>
		/// The personal cash offer. It is not a keyed popup: it never reads its name and removes
		/// itself (Destroy) when refused, so it is kept in no list.
		/// </summary>
		public void SetForYouPopup()
		{
			ObjectTools.CreatePrefabs_AssetBundle("Panel", MENU_POPUP, "ForYouPopup");
		}

		/// <summary>The cash, gold and bat purchases, on the tab Net_Data.m_nPricebuyTab names.</summary>
		public void SetPriceBuyPopup()
		{
			CreatePopup<PriceBuyPopup>(MENU_POPUP, "PriceBuyPopup", null);
		}
	}
}
