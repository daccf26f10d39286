using System.Text;

using Data_Base;
using LitJson;

namespace Network_Web
{
	/// <summary>
	/// Builders of the shop, inventory, scout, mail, mission, achievement, attendance and roulette
	/// requests. Each sends the common fields first, then what its screen set before Web_Request.
	/// </summary>
	public partial class Net_Send
	{
		private void BeginItemRequest(EnumList.eWEBCOMM eType, StringBuilder sb)
		{
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(eType), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, eType, 3, 10f);
		}

		/// <summary>
		/// A request that carries only the common fields: the server knows the rest from the account.
		/// </summary>
		private void BeginItemRequestPublicOnly(EnumList.eWEBCOMM eType)
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WriteObjectEnd();

			BeginItemRequest(eType, sb);
		}

		/// <summary>
		/// The goods the shop screens chose: the kind of goods, the shop index and the bundle step
		/// (Web_SetPostData_CardBuy).
		/// </summary>
		private void BeginShopBuyRequest(EnumList.eWEBCOMM eType)
		{
			Net_Data data = Net_Data.GetInstance();
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("buy_type");
			inJSON.Write(data.m_nSend_Type);
			inJSON.WritePropertyName("shop_index");
			inJSON.Write(data.m_nSend_Index);
			inJSON.WritePropertyName("bundle");
			inJSON.Write(data.m_nSend_ValueIdx);
			inJSON.WriteObjectEnd();

			BeginItemRequest(eType, sb);
		}

		/// <summary>
		/// An owned item to use: its inventory serial and its item index, as the inventory page
		/// stores them before the request.
		/// </summary>
		private void BeginInventoryItemRequest(EnumList.eWEBCOMM eType, long nSerial, int nItemIndex)
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("inventory_item_idx");
			inJSON.Write(nSerial);
			inJSON.WritePropertyName("item_idx");
			inJSON.Write(nItemIndex);
			inJSON.WriteObjectEnd();

			BeginItemRequest(eType, sb);
		}

		//-------------------------------------------------------------------------------------
		// Shop lists
		//-------------------------------------------------------------------------------------
		public void Web_MakePost_ITEM_ITEMLIST()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.ITEM_ITEMLIST);
		}

		/// <summary>
		/// The store products of the market the shop chose (InitMarketType or the market popup).
		/// </summary>
		public void Web_MakePost_ITEM_INAPPLIST()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("market_id");
			inJSON.Write((int)Net_Data.GetInstance().m_eInappMarketID);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.ITEM_INAPPLIST, sb);
		}

		public void Web_MakePost_ITEM_GOODSPURCHASELIST()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("market_id");
			inJSON.Write((int)Net_Data.GetInstance().m_eInappMarketID);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST, sb);
		}

		public void Web_MakePost_ITEM_ENERGYITEMLIST()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.ITEM_ENERGYITEMLIST);
		}

		//-------------------------------------------------------------------------------------
		// Purchases with game money
		//-------------------------------------------------------------------------------------
		/// <summary>
		/// A card pack: the shop index and bundle step, and whether it is a repurchase from the buy
		/// effect (m_nCardRepurchase 1) or a first buy from the shop (0).
		/// </summary>
		public void Web_MakePost_ITEM_CARDBUY()
		{
			Net_Data data = Net_Data.GetInstance();
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("shop_index");
			inJSON.Write(data.m_nSend_Index);
			inJSON.WritePropertyName("bundle");
			inJSON.Write(data.m_nSend_ValueIdx);
			inJSON.WritePropertyName("buy_type");
			inJSON.Write(data.m_nCardBuyType);
			inJSON.WritePropertyName("repurchase");
			inJSON.Write(data.m_nCardRepurchase);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.ITEM_CARDBUY, sb);
		}

		public void Web_MakePost_ITEM_USEITEMBUY()
		{
			BeginShopBuyRequest(EnumList.eWEBCOMM.ITEM_USEITEMBUY);
		}

		public void Web_MakePost_ITEM_PACKAGEITEMBUY()
		{
			BeginShopBuyRequest(EnumList.eWEBCOMM.ITEM_PACKAGEITEMBUY);
		}

		/// <summary>
		/// Bats bought with cash: the exchange entry the shop chose.
		/// </summary>
		public void Web_MakePost_ITEM_ENERGYITEMCHARGE()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("product_idx");
			inJSON.Write(Net_Data.GetInstance().m_nSend_BuyBatIndex);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE, sb);
		}

		/// <summary>
		/// Buys more time for the current scout report.
		/// </summary>
		public void Web_MakePost_ITEM_SCOUTEXTEND()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.ITEM_SCOUTEXTEND);
		}

		//-------------------------------------------------------------------------------------
		// Inventory
		//-------------------------------------------------------------------------------------
		/// <summary>
		/// Opens a card pack item. The custom key is the team the custom pack popups picked (-1 for
		/// none).
		/// </summary>
		public void Web_MakePost_ITEM_USEITEMCARD()
		{
			Net_Data data = Net_Data.GetInstance();
			int nCustomKey = -1;
			if (HaveItemPage.GetInstance() != null)
				nCustomKey = HaveItemPage.GetInstance().m_CustomKey;

			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("inventory_item_idx");
			inJSON.Write(data.m_nItemSerialIdx);
			inJSON.WritePropertyName("item_idx");
			inJSON.Write(data.m_nSend_Index);
			inJSON.WritePropertyName("custom_key");
			inJSON.Write(nCustomKey);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.ITEM_USEITEMCARD, sb);
		}

		public void Web_MakePost_ITEM_USEEQUIPITEMCARD()
		{
			BeginInventoryItemRequest(EnumList.eWEBCOMM.ITEM_USEEQUIPITEMCARD, Net_Data.GetInstance().m_nItemSerialIdx, Net_Data.GetInstance().m_nSend_Index);
		}

		public void Web_MakePost_ITEM_USEMATERIALCARD()
		{
			BeginInventoryItemRequest(EnumList.eWEBCOMM.ITEM_USEMATERIALCARD, Net_Data.GetInstance().m_nItemSerialIdx, Net_Data.GetInstance().m_nSend_Index);
		}

		/// <summary>
		/// Uses a gold roulette ticket of the item tab.
		/// </summary>
		public void Web_MakePost_ITEM_GOLDROULETTE()
		{
			BeginInventoryItemRequest(EnumList.eWEBCOMM.ITEM_GOLDROULETTE, Net_Data.GetInstance().m_nItemSerialIdx, Net_Data.GetInstance().m_nItemIndx);
		}

		/// <summary>
		/// Merges the split stacks of the same items into one.
		/// </summary>
		public void Web_MakePost_ITEM_INVENTORYCOMBINE()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.ITEM_INVENTORYCOMBINE);
		}

		//-------------------------------------------------------------------------------------
		// Today's player
		//-------------------------------------------------------------------------------------
		public void Web_MakePost_GAME_TODAYPLAYERINFO()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO);
		}

		/// <summary>
		/// Signs the player of the day that the last GAME_TODAYPLAYERINFO reply offered.
		/// </summary>
		public void Web_MakePost_GAME_SCOUTTODAYPLAYER()
		{
			Net_Data data = Net_Data.GetInstance();
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("player_type");
			inJSON.Write(data.m_stTodayPlayerInfo.nType);
			inJSON.WritePropertyName("player_idx");
			inJSON.Write(data.m_stTodayPlayerInfo.nIdx);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER, sb);
		}

		//-------------------------------------------------------------------------------------
		// Mail
		//-------------------------------------------------------------------------------------
		public void Web_MakePost_MESSAGE_LIST()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("page");
			inJSON.Write(Net_Recv.GetInstance().m_nGiftPage);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.MESSAGE_LIST, sb);
		}

		/// <summary>
		/// Sends a message to the account the screen put in m_receive_account_idx.
		/// </summary>
		public void Web_MakePost_MESSAGE_SEND()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("receive_account_idx");
			inJSON.Write(Net_Data.GetInstance().m_receive_account_idx);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.MESSAGE_SEND, sb);
		}

		/// <summary>
		/// Claims the gifts the mail page listed in m_nGiftIdx (positions in the gift list), sent
		/// as their serials in the same order.
		/// </summary>
		public void Web_MakePost_MESSAGE_RECEIVE()
		{
			ST_GIFT_INFO_LIST gifts = UserInfo.GetInstance().m_stGiftInfoList;
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("gift_idx_list");
			inJSON.WriteArrayStart();
			foreach (int nPos in Net_Data.GetInstance().m_nGiftIdx)
			{
				if (nPos >= 0 && nPos < gifts.nCount)
					inJSON.Write(gifts.stGiftInfo[nPos].nGiftSerialIndex);
			}
			inJSON.WriteArrayEnd();
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.MESSAGE_RECEIVE, sb);
		}

		//-------------------------------------------------------------------------------------
		// Achievements and missions
		//-------------------------------------------------------------------------------------
		/// <summary>
		/// The list the mission page shows: achievements (sub page 0) or a mission tab.
		/// </summary>
		public void Web_MakePost_GAME_ACHIEVELIST()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("sub_page");
			inJSON.Write(Net_Data.GetInstance().achieveListSubPage);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.GAME_ACHIEVELIST, sb);
		}

		public void Web_MakePost_GAME_ACHIEVEREWARD()
		{
			WriteAchieveLevelRequest(EnumList.eWEBCOMM.GAME_ACHIEVEREWARD);
		}

		public void Web_MakePost_GAME_ACHIEVEMENTGET()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.GAME_ACHIEVEMENTGET);
		}

		public void Web_MakePost_GAME_ACHIEVEMENTCOMPLETE()
		{
			WriteAchieveLevelRequest(EnumList.eWEBCOMM.GAME_ACHIEVEMENTCOMPLETE);
		}

		private void WriteAchieveLevelRequest(EnumList.eWEBCOMM eType)
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("achieve_level");
			inJSON.Write(AchieveManager.instance.currentLevel);
			inJSON.WriteObjectEnd();

			BeginItemRequest(eType, sb);
		}

		public void Web_MakePost_GAME_MISSIONANDACHIEVESAVE()
		{
			WriteMissionAndAchieveSave(false);
		}

		/// <summary>
		/// Saves again after the server said the missions changed under a reward claim (code 709);
		/// the reply brings the renewed missions.
		/// </summary>
		public void Web_MakePost_GAME_MISSIONANDACHIEVESAVE_FORCE()
		{
			WriteMissionAndAchieveSave(true);
		}

		/// <summary>
		/// The current achievement's level and progress, then one row per daily, weekly, monthly and
		/// guerrilla mission: [type, slot, id, progress, state].
		/// </summary>
		private void WriteMissionAndAchieveSave(bool bForce)
		{
			AchieveInfo achieve = AchieveManager.instance.GetCurrentAchieve();
			MISSIONTYPE[] types = { MISSIONTYPE.DAILY, MISSIONTYPE.WEEK, MISSIONTYPE.MONTH, MISSIONTYPE.GUERILLA };

			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("force");
			inJSON.Write(bForce ? 1 : 0);
			inJSON.WritePropertyName("achieve_level");
			inJSON.Write(AchieveManager.instance.currentLevel);
			inJSON.WritePropertyName("achieve_value");
			inJSON.Write(achieve != null ? achieve.currentValue : 0);
			inJSON.WritePropertyName("mission_list");
			inJSON.WriteArrayStart();
			foreach (MISSIONTYPE eType in types)
			{
				ST_ACHIEVE_DATA[] missions = MissionData.GetInstance().Get_MissionTargetArray(eType);
				if (missions == null)
					continue;
				for (int i = 0; i < missions.Length; i++)
				{
					inJSON.WriteArrayStart();
					inJSON.Write((int)eType);
					inJSON.Write(missions[i].nSlot);
					inJSON.Write(missions[i].nIndex);
					inJSON.Write(missions[i].nProgress);
					inJSON.Write(missions[i].nComplete);
					inJSON.WriteArrayEnd();
				}
			}
			inJSON.WriteArrayEnd();
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE, sb);
		}

		/// <summary>
		/// Claims what the mission page or an achievement item marked: the mission type (0 daily, 2
		/// weekly, 3 monthly, 10 guerrilla), the slot lists of each kind (-1 for none) and whether an
		/// achievement is claimed.
		/// </summary>
		public void Web_MakePost_GAME_MISSIONANDACHIEVEREWARD()
		{
			Net_Data data = Net_Data.GetInstance();
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("mission_type");
			inJSON.Write(data.m_nMissionType);
			inJSON.WritePropertyName("achieve");
			inJSON.Write(data.m_bIsAchieveSave ? 1 : 0);
			WriteIntList(inJSON, "mission_idx_list", data.m_nMissionIndex);
			WriteIntList(inJSON, "weekly_idx_list", data.m_nWeeklyMissionIndex.ToArray());
			WriteIntList(inJSON, "monthly_idx_list", data.m_nMonthlyMissionIndex.ToArray());
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD, sb);
		}

		private void WriteIntList(JsonWriter inJSON, string strKey, int[] values)
		{
			inJSON.WritePropertyName(strKey);
			inJSON.WriteArrayStart();
			for (int i = 0; i < values.Length; i++)
				inJSON.Write(values[i]);
			inJSON.WriteArrayEnd();
		}

		/// <summary>
		/// The reward for clearing all missions of the type the mission page last claimed.
		/// </summary>
		public void Web_MakePost_GAME_MISSIONCLEARREWARD()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("mission_type");
			inJSON.Write(Net_Data.GetInstance().m_nMissionType);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD, sb);
		}

		//-------------------------------------------------------------------------------------
		// Attendance
		//-------------------------------------------------------------------------------------
		public void Web_MakePost_ATTENDREWARDLISTREQUEST()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.ATTENDREWARDLISTREQUEST);
		}

		public void Web_MakePost_LOGIN_EVENTATDINFO()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO);
		}

		public void Web_MakePost_LOGIN_EVENTATDINFO_PLATINUM()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO_PLATINUM);
		}

		public void Web_MakePost_LOGIN_EVENTATDREWARD()
		{
			WriteSevenDaysReward(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD);
		}

		public void Web_MakePost_LOGIN_EVENTATDREWARD_PLATINUM()
		{
			WriteSevenDaysReward(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD_PLATINUM);
		}

		/// <summary>
		/// What the seven-day card popup asks for (SevenDays.reqAcceptReward: 2 take the card, 3 only
		/// show it) and the day of the card chosen.
		/// </summary>
		private void WriteSevenDaysReward(EnumList.eWEBCOMM eType)
		{
			Net_Data data = Net_Data.GetInstance();
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("reward_type");
			inJSON.Write(data.m_nSevenDays_reward);
			inJSON.WritePropertyName("select_day");
			inJSON.Write(data.m_sevendaySelectReward);
			inJSON.WriteObjectEnd();

			BeginItemRequest(eType, sb);
		}

		/// <summary>
		/// Starts the seven-day attendance again (after day 7) or retries the reward reel.
		/// </summary>
		public void Web_MakePost_LOGIN_ATDSEVENTDAYSRETRY()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("retry_count");
			inJSON.Write(UserInfo.GetInstance().m_stUserInfo.stUseAttendData.nRetryCount);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.LOGIN_ATDSEVENTDAYSRETRY, sb);
		}

		/// <summary>
		/// The reward the retry popup's reels stopped on: the choice list, where the popup left -1
		/// in every reel but the chosen one.
		/// </summary>
		public void Web_MakePost_LOGIN_ATDSEVENDAYSCHOICE()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			WriteIntList(inJSON, "choice_idx_list", UserInfo.GetInstance().m_stUserInfo.stUseAttendData.nChoice_idx);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.LOGIN_ATDSEVENDAYSCHOICE, sb);
		}

		/// <summary>
		/// Saves the progress of the current new/returning-user mission. bProgress is true when the
		/// progress moved; false after the server refused a reward claim because the mission changed
		/// (code 709), which forces the save as Web_MakePost_GAME_MISSIONANDACHIEVESAVE_FORCE does.
		/// </summary>
		public void Web_MakePost_LOGIN_NEWCOMBACKMISSIONSAVE(bool bProgress)
		{
			Mission_NewReturnUserMgr mgr = Mission_NewReturnUserMgr.instance;
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("force");
			inJSON.Write(bProgress ? 0 : 1);
			inJSON.WritePropertyName("mission_idx");
			inJSON.Write(mgr.currentMissionIdx);
			inJSON.WritePropertyName("progress");
			inJSON.Write(mgr.GetCurrentMissionInfo().currentValue);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONSAVE, sb);
		}

		public void Web_MakePost_LOGIN_NEWCOMBACKMISSIONREWARD()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("mission_idx");
			inJSON.Write(Mission_NewReturnUserMgr.instance.currentMissionIdx);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD, sb);
		}

		//-------------------------------------------------------------------------------------
		// Lucky roulette
		//-------------------------------------------------------------------------------------
		/// <summary>
		/// The wheel; go_check 1 when the player chose to go on collecting lucky balls.
		/// </summary>
		public void Web_MakePost_GAME_LUCKYROULETTEINFO()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("go_check");
			inJSON.Write(Net_Data.GetInstance().m_LuckyBallGoCheck);
			inJSON.WriteObjectEnd();

			BeginItemRequest(EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO, sb);
		}

		public void Web_MakePost_GAME_LUCKYROULETTEUSE()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.GAME_LUCKYROULETTEUSE);
		}

		public void Web_MakePost_GAME_LUCKYROULETTERESET()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.GAME_LUCKYROULETTERESET);
		}

		public void Web_MakePost_GAME_LUCKYROULETTEJACKPOTUSE()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.GAME_LUCKYROULETTEJACKPOTUSE);
		}

		//-------------------------------------------------------------------------------------
		// Reward card pick
		//-------------------------------------------------------------------------------------
		/// <summary>
		/// Pays to pick one more of the face-down reward cards after a match.
		/// </summary>
		public void Web_MakePost_GAME_REWARDAGAIN()
		{
			BeginItemRequestPublicOnly(EnumList.eWEBCOMM.GAME_REWARDAGAIN);
		}
	}
}
