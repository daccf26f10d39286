/*
 * Builds and sends JSON POST bodies for line-up, card upgrade, gear, mix and player book requests.
 * Each public method reads what screens and singletons have already left in shared state
 * (Net_Data, Card_Utill's enchant data, PlayerData's team, EquipPage_new, open popups) and writes
 * it into one LitJson object after the common fields from WritePublicPacket. It then hands the
 * text to WWWNetworkManager.BeginRequest, along with the URL that Net_Data.GetUrl gives for its
 * eWEBCOMM value and Net_Recv's WWWCallbackDelegate. Nothing is returned, and every value is read
 * at call time, so a screen must fill its fields before it calls a sender. Private helpers pick
 * the target card serial and flatten material arrays into "a|b|c" strings.
 */
namespace Network_Web
{
    using Data_Base;
    using LitJson;
    using Util;

    public partial class Net_Send
    {
        /// <summary>
        /// Reads m_nLineUpType and both change structs only when called. The screen must have set
        /// both records first; a stale second record is sent as it stands, because nothing here
        /// clears or checks it.
        /// </summary>
        public void Web_MakePost_GAME_LINEUPCHANGE()
        {
            // The JsonWriter writes straight into this builder. sb.ToString() after WriteObjectEnd
            // is the whole request body, and every sender below follows this same pattern.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            // WritePublicPacket runs right after WriteObjectStart so that the common fields land
            // inside the same object as the request's own properties. Every sender keeps this
            // order.
            WritePublicPacket(inJSON);
            // The two change records the team screen filled: the card that moves, the slot it
            // goes to (-1 = back to the owned list), its field position and whether it starts.
            inJSON.WritePropertyName("line_up_type");
            inJSON.Write(Net_Data.GetInstance().m_nLineUpType);
            inJSON.WritePropertyName("account_player_idx1");
            inJSON.Write(Net_Data.GetInstance().m_stLineUpChange1.nLineUpSerial);
            inJSON.WritePropertyName("line_up_slot1");
            inJSON.Write(Net_Data.GetInstance().m_stLineUpChange1.nLineUpSlot);
            inJSON.WritePropertyName("position1");
            inJSON.Write(Net_Data.GetInstance().m_stLineUpChange1.nLineUpPosition);
            inJSON.WritePropertyName("starting1");
            inJSON.Write(Net_Data.GetInstance().m_stLineUpChange1.nLineUpStarting);
            inJSON.WritePropertyName("account_player_idx2");
            inJSON.Write(Net_Data.GetInstance().m_stLineUpChange2.nLineUpSerial);
            inJSON.WritePropertyName("line_up_slot2");
            inJSON.Write(Net_Data.GetInstance().m_stLineUpChange2.nLineUpSlot);
            inJSON.WritePropertyName("position2");
            inJSON.Write(Net_Data.GetInstance().m_stLineUpChange2.nLineUpPosition);
            inJSON.WritePropertyName("starting2");
            inJSON.Write(Net_Data.GetInstance().m_stLineUpChange2.nLineUpStarting);
            inJSON.WriteObjectEnd();

            // The eWEBCOMM value goes both to GetUrl and to BeginRequest. When a sender is copied,
            // change both places together so the URL and the request kind that travels with the
            // callback stay the same. Every sender passes the same trailing arguments.
            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_LINEUPCHANGE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_LINEUPCHANGE, 3, 10f);
        }

        /// <summary>
        /// Sends the recommended line-up. Coach and cheer line-ups are always sent, but the batter
        /// fields only carry data when m_nLineUpScene is 1.
        /// </summary>
        public void Web_MakePost_GAME_RECOMMENDLINEUPCHANGE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            // Scene 1 is the deck popup, which sends the whole batter order it built
            // ("serial/slot=position|..."); any other scene leaves the order to the server.
            inJSON.WritePropertyName("line_up_scene");
            inJSON.Write(Net_Data.GetInstance().m_nLineUpScene);
            inJSON.WritePropertyName("batter_line_up");
            // The player string array is only indexed in scene 1. Callers from other scenes do not
            // need to fill m_strLineUpPlayer, and they send two empty strings instead.
            inJSON.Write(Net_Data.GetInstance().m_nLineUpScene == 1 ? Net_Data.GetInstance().m_strLineUpPlayer[0] : string.Empty);
            inJSON.WritePropertyName("batter_out");
            inJSON.Write(Net_Data.GetInstance().m_nLineUpScene == 1 ? Net_Data.GetInstance().m_strLineUpPlayer[1] : string.Empty);
            inJSON.WritePropertyName("coach_line_up");
            // An unset coach or cheer entry is sent as an empty string, the same form the other
            // scenes use for the batter fields. The arrays themselves must not be null, because
            // element 0 is read in every scene.
            inJSON.Write(Net_Data.GetInstance().m_strLineUpCoach[0] ?? string.Empty);
            inJSON.WritePropertyName("cheer_line_up");
            inJSON.Write(Net_Data.GetInstance().m_strLineUpCheer[0] ?? string.Empty);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE, 3, 10f);
        }

        /// <summary>
        /// Sends the starting pitcher slot that the team object already holds. The caller changes
        /// PitcherStartingSlot on the league team first, and this method only reports it.
        /// </summary>
        public void Web_MakePost_GAME_STARTPITCHERUPDATE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("pitcher_starting_slot");
            inJSON.Write(PlayerData.GetInstance().GetMyLeagueTeam().PitcherStartingSlot);
            inJSON.WriteObjectEnd();

            // The request enum here is GAME_STARTINGPITCHERUPDATE, which is spelled differently
            // from the method name. Both the URL and the request kind come from that enum.
            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_STARTINGPITCHERUPDATE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_STARTINGPITCHERUPDATE, 3, 10f);
        }

        /// <summary>
        /// Reports the pitchers' stamina from the team table as one string in the same
        /// "serial=value|..." form the server reads.
        /// </summary>
        public void Web_MakePost_GAME_UPDATEPITCHERSTAMINA()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The line-up pitchers' current stamina after the game, as "serial=stamina|...".
            // Empty pitcher slots (serial 0) are left out.
            string strStamina = string.Empty;
            TeamInfo cMyTeam = PlayerData.GetInstance().GetMyLeagueTeam();
            // Walks every pitcher slot of the team, not only the starters. So the length of
            // m_tblPI decides how many entries can appear.
            for (int i = 0; i < cMyTeam.m_tblPI.Length; i++)
            {
                if (cMyTeam.m_tblPI[i] == null || cMyTeam.m_tblPI[i].serial_idx == 0)
                    continue;

                // The stamina value at index 1 is cast to int, which drops any fraction toward
                // zero. For example, serial 1001 with 57.8 becomes "1001=57".
                string strOne = string.Format("{0}={1}", cMyTeam.m_tblPI[i].serial_idx, (int)cMyTeam.m_tblPI[i].current_stamina[1]);
                // The first entry goes in without a separator and each later one is appended after
                // "|". Entries "11=80" then "12=75" give "11=80|12=75". A team with no filled
                // slots sends an empty string.
                strStamina = (strStamina == string.Empty) ? strOne : string.Format("{0}|{1}", strStamina, strOne);
            }

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("pitcher_stamina");
            inJSON.Write(strStamina);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_UPDATEPITCHERSTAMINA), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_UPDATEPITCHERSTAMINA, 3, 10f);
        }

        /// <summary>
        /// The card the enchant popup works on, by its PLAYER_TYPE in nType. 0 when none is set.
        /// </summary>
        private long GetEnchantCardSerial()
        {
            // Uses nType to choose which card object to read: 0 batter, 1 pitcher, 2 staff, 3
            // cheer. It returns that object's serial_idx, or the struct's own serial_idx when that
            // object is null or nType is outside 0 to 3. For example, nType 1 with pitcher null
            // returns stEnchant.serial_idx.
            Card_Utill.ST_ENCHANT_DATA stEnchant = Card_Utill.GetInstance().m_stEnchantData;
            switch (stEnchant.nType)
            {
                case 0: return (stEnchant.batter != null) ? stEnchant.batter.serial_idx : stEnchant.serial_idx;
                case 1: return (stEnchant.pitcher != null) ? stEnchant.pitcher.serial_idx : stEnchant.serial_idx;
                case 2: return (stEnchant.staff != null) ? stEnchant.staff.serial_idx : stEnchant.serial_idx;
                case 3: return (stEnchant.cheer != null) ? stEnchant.cheer.serial_idx : stEnchant.serial_idx;
            }
            return stEnchant.serial_idx;
        }

        /// <summary>
        /// Sends the enchant popup's card and its mercenary item. The same nType is sent as
        /// card_type and also picks the serial, so type and serial always describe the same card.
        /// </summary>
        public void Web_MakePost_GAME_MERCENARYINIT()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("card_type");
            // card_type goes out as the raw nType value, so the server sees the same number that
            // GetEnchantCardSerial switched on.
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.nType);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(GetEnchantCardSerial());
            // -1 when the item toggle is off, so the server charges the price instead.
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.item_mercenary_index);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_MERCENARYINIT), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_MERCENARYINIT, 3, 10f);
        }

        /// <summary>
        /// Carries exactly the same three fields as the mercenary init request. Only the URL and
        /// request kind differ, so the popup's mercenary item index must be set for both.
        /// </summary>
        public void Web_MakePost_GAME_MERCENARYEMPLOY()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("card_type");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.nType);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(GetEnchantCardSerial());
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.item_mercenary_index);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_MERCENARYEMPLOY), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_MERCENARYEMPLOY, 3, 10f);
        }

        /// <summary>
        /// Opens a card's potential with the item in item_poten_index. The card comes from
        /// GetEnchantCardSerial, like the other enchant senders.
        /// </summary>
        public void Web_MakePost_GAME_POTENTIALENABLE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("card_type");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.nType);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(GetEnchantCardSerial());
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.item_poten_index);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_POTENTIALENABLE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_POTENTIALENABLE, 3, 10f);
        }

        /// <summary>
        /// Same body as potential enable, including the same item_poten_index. Only the request
        /// kind decides whether the server enables or resets.
        /// </summary>
        public void Web_MakePost_GAME_POTENTIALINIT()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("card_type");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.nType);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(GetEnchantCardSerial());
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.item_poten_index);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_POTENTIALINIT), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_POTENTIALINIT, 3, 10f);
        }

        /// <summary>
        /// Sends a staff card's leadership change with the shared potential item index. Only the
        /// card serial is chosen differently from the other enchant senders.
        /// </summary>
        public void Web_MakePost_GAME_LEADERSHIPENABLE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // Staff page 0 is the team info popup, which works on its own staff card; every other
            // caller works on the enchant popup's staff card.
            StaffInfo staff = Card_Utill.GetInstance().m_stEnchantData.staff;
            // The team info popup's staff card is used only when page 0 is set and that card
            // exists. Otherwise the enchant popup's staff card stays the choice.
            if (Net_Data.GetInstance().m_bStaffPage == 0 && TeamData.GetInstance().m_InfoData.staff != null)
                staff = TeamData.GetInstance().m_InfoData.staff;

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_player_idx");
            // When neither source has a staff card, serial 0 is sent instead of failing on a null
            // staff object.
            inJSON.Write((staff != null) ? staff.serial_idx : 0L);
            inJSON.WritePropertyName("inventory_item_idx");
            // This is the same item_poten_index field that the potential senders use, so the popup
            // must have set it before a leadership request.
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.item_poten_index);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_LEADERSHIPENABLE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_LEADERSHIPENABLE, 3, 10f);
        }

        /// <summary>
        /// The serials of the enchant popup's material slots that hold a card, as "serial|serial|...".
        /// </summary>
        private string GetEnchantMaterialList()
        {
            // Slots holding zero or a negative value count as empty and are skipped. Slots {501,
            // 0, 502, -1} give "501|502", and a null slot array gives an empty string.
            string strList = string.Empty;
            long[] slot = Card_Utill.GetInstance().m_stEnchantData.slot;
            if (slot == null)
                return strList;
            for (int i = 0; i < slot.Length; i++)
            {
                if (slot[i] <= 0)
                    continue;
                strList = (strList == string.Empty) ? slot[i].ToString() : string.Format("{0}|{1}", strList, slot[i]);
            }
            return strList;
        }

        /// <summary>
        /// Sends the enchant target and the material cards from the enchant popup's slots. The
        /// material list comes from GetEnchantMaterialList, so empty slots are never sent.
        /// </summary>
        public void Web_MakePost_GAME_CARDENCHANT()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("card_type");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.nType);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(GetEnchantCardSerial());
            inJSON.WritePropertyName("material_list");
            inJSON.Write(GetEnchantMaterialList());
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CARDENCHANT), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_CARDENCHANT, 3, 10f);
        }

        /// <summary>
        /// The serials of the grade-up materials the open tab picked (m_nGradeAndEvolutionType 1:
        /// the grade tab's gradeBat/Pit/Cheer, 0: the next tab's evolutionBat/Pit/Cheer), as
        /// "serial|serial|...".
        /// </summary>
        private string GetGradeMaterialList()
        {
            // m_nGradeAndEvolutionType 1 selects the grade arrays. Any other value selects the
            // evolution arrays, so the batter, pitcher and cheer arrays always come from the same
            // tab.
            Card_Utill.ST_ENCHANT_DATA st = Card_Utill.GetInstance().m_stEnchantData;
            bool bGrade = Net_Data.GetInstance().m_nGradeAndEvolutionType == 1;
            BatterInfo[] bat = bGrade ? st.gradeBat : st.evolutionBat;
            PitcherInfo[] pit = bGrade ? st.gradePit : st.evolutionPit;
            CheerInfo[] cheer = bGrade ? st.gradeCheer : st.evolutionCheer;
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            // The batter array decides how many slots are read, and the pitcher and cheer arrays
            // are indexed with the same i. So when they are non-null they must be at least as long
            // as the batter array. With a null batter array no slot is read at all.
            for (int i = 0; bat != null && i < bat.Length; i++)
            {
                // Each slot gives at most one serial, checked in order batter, then pitcher, then
                // cheer. Slot 0 with batter A and slot 1 with only pitcher P give "A|P" as
                // serials.
                if (bat[i] != null) list.Add(bat[i].serial_idx.ToString());
                else if (pit != null && pit[i] != null) list.Add(pit[i].serial_idx.ToString());
                else if (cheer != null && cheer[i] != null) list.Add(cheer[i].serial_idx.ToString());
            }
            // An empty list joins to an empty string, so a grade-up with no picked materials sends
            // "" rather than null.
            return string.Join("|", list);
        }

        /// <summary>
        /// Like the enchant request, but the materials come from the grade or evolution tab that
        /// Net_Data names, not from the enchant slots.
        /// </summary>
        public void Web_MakePost_GAME_CARDGRADEUP()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("card_type");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.nType);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(GetEnchantCardSerial());
            inJSON.WritePropertyName("material_list");
            inJSON.Write(GetGradeMaterialList());
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CARDGRADEUP), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_CARDGRADEUP, 3, 10f);
        }

        /// <summary>
        /// Reuses the enchant popup's slot list as its materials. The mix upgrade screen must
        /// therefore fill m_stEnchantData.slot the same way the enchant screen does.
        /// </summary>
        public void Web_MakePost_GAME_MIXUPGRADE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("card_type");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.nType);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(GetEnchantCardSerial());
            inJSON.WritePropertyName("material_list");
            inJSON.Write(GetEnchantMaterialList());
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_MIXUPGRADE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_MIXUPGRADE, 3, 10f);
        }

        /// <summary>
        /// Asks for another grade-up attempt on the result card, with the retry count the popup
        /// keeps in nRetryCnt.
        /// </summary>
        public void Web_MakePost_GAME_CARDGRADEUPRETRY()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // Slot 0 of the retry cards is the grade-up result the retry is for.
            Card_Utill.ST_ENCHANT_DATA stEnchant = Card_Utill.GetInstance().m_stEnchantData;
            // Falls back to the struct's serial when neither retry array has a slot 0 card. The
            // batter array is checked before the pitcher array.
            long serial = stEnchant.serial_idx;
            if (stEnchant.m_gradeRetryBat != null && stEnchant.m_gradeRetryBat[0] != null)
                serial = stEnchant.m_gradeRetryBat[0].serial_idx;
            else if (stEnchant.m_gradeRetryPit != null && stEnchant.m_gradeRetryPit[0] != null)
                serial = stEnchant.m_gradeRetryPit[0].serial_idx;

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(serial);
            inJSON.WritePropertyName("retry_count");
            // nRetryCnt is sent as it stands. Raising it between attempts is up to the caller.
            inJSON.Write(stEnchant.nRetryCnt);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CARDGRADEUPRETRY), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_CARDGRADEUPRETRY, 3, 10f);
        }

        /// <summary>
        /// Swaps the grade-up result for the card the player chose. It sends both the result
        /// serial, found the same way as in the retry request, and the chosen card's index.
        /// </summary>
        public void Web_MakePost_GAME_CARDGRADEUPEXCHANGE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The card the player picked among the grade-up result (slot 0) and its retries.
            int nSelect = 0;
            // The upgrade effect popup takes priority over the retry popup. With neither open,
            // nSelect stays 0, which means the original result in slot 0.
            if (UpGradeEffectPopup.pInstance != null)
                nSelect = UpGradeEffectPopup.pInstance.m_nSelect;
            else if (GradeUpRetryPopup.pInstance != null)
                nSelect = GradeUpRetryPopup.pInstance.m_nSelect;

            Card_Utill.ST_ENCHANT_DATA stEnchant = Card_Utill.GetInstance().m_stEnchantData;
            long serial = stEnchant.serial_idx;
            // Stays 0 when the chosen slot is empty in both retry arrays, so player_idx 0 then
            // goes out.
            int nIndex = 0;
            if (stEnchant.m_gradeRetryBat != null && stEnchant.m_gradeRetryBat[0] != null)
                serial = stEnchant.m_gradeRetryBat[0].serial_idx;
            else if (stEnchant.m_gradeRetryPit != null && stEnchant.m_gradeRetryPit[0] != null)
                serial = stEnchant.m_gradeRetryPit[0].serial_idx;
            // nSelect indexes both retry arrays directly, so it must be within their length. The
            // chosen card's Index is sent, not its serial.
            if (stEnchant.m_gradeRetryBat != null && stEnchant.m_gradeRetryBat[nSelect] != null)
                nIndex = stEnchant.m_gradeRetryBat[nSelect].Index;
            else if (stEnchant.m_gradeRetryPit != null && stEnchant.m_gradeRetryPit[nSelect] != null)
                nIndex = stEnchant.m_gradeRetryPit[nSelect].Index;

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(serial);
            inJSON.WritePropertyName("select_idx");
            inJSON.Write(nSelect);
            inJSON.WritePropertyName("player_idx");
            inJSON.Write(nIndex);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE, 3, 10f);
        }

        /// <summary>
        /// Sends the mix page's cards together with up to two bound items.
        /// </summary>
        public void Web_MakePost_GAME_PLAYERCOMPOSE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The mix page's filled slots as "type/serial|type/serial|...".
            string strList = string.Empty;
            Net_Data.stMIX_DATA[] mix = Net_Data.GetInstance().m_stMixCardInfo;
            for (int i = 0; mix != null && i < mix.Length; i++)
            {
                // Slots without a card are skipped. Slots (type 0, serial 7001) and (type 1,
                // serial 7002) give "0/7001|1/7002".
                if (mix[i].card == null)
                    continue;
                string strOne = string.Format("{0}/{1}", mix[i].type, mix[i].serial_idx);
                strList = (strList == string.Empty) ? strOne : string.Format("{0}|{1}", strList, strOne);
            }

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("material_list");
            inJSON.Write(strList);
            // -1 when no item is bound: the save item and the grade item.
            inJSON.WritePropertyName("inventory_item_idx1");
            // Both item fields are always sent, even when only one item or none is bound.
            inJSON.Write(Net_Data.GetInstance().m_MixItemSerial1);
            inJSON.WritePropertyName("inventory_item_idx2");
            inJSON.Write(Net_Data.GetInstance().m_MixItemSerial2);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE, 3, 10f);
        }

        /// <summary>
        /// Uses a formula item with its ingredient slots. Unlike the other lists, empty slots are
        /// written too, so each position in the string keeps its slot.
        /// </summary>
        public void Web_MakePost_GAME_COMPOSEFORMULAITMEUSE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The formula item and its five ingredient cards as "type/serial|..." (type -1 = none).
            Net_Data.stMIX_ITEM_DATA stMix = Net_Data.GetInstance().m_stMixItemData;
            string strList = string.Empty;
            // A null data array leaves the list empty while item_idx is still sent.
            for (int i = 0; stMix.data != null && i < stMix.data.Length; i++)
            {
                // An empty slot keeps its -1 type and its serial is forced to 0. Slots (1, 900)
                // and (-1, 55) give "1/900|-1/0".
                string strOne = string.Format("{0}/{1}", stMix.data[i].type, (stMix.data[i].type == -1) ? 0 : stMix.data[i].serial);
                strList = (strList == string.Empty) ? strOne : string.Format("{0}|{1}", strList, strOne);
            }

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(stMix.item_idx);
            inJSON.WritePropertyName("material_list");
            inJSON.Write(strList);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_COMPOSEFORMULAITMEUSE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_COMPOSEFORMULAITMEUSE, 3, 10f);
        }

        /// <summary>
        /// Sends only the formula item index. The formula page must have set
        /// m_stMixItemData.item_idx before calling.
        /// </summary>
        public void Web_MakePost_GAME_COMPOSEFORMULAPLAYERREGISTER()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // Registers the formula's target card: the formula item the formula page holds.
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Net_Data.GetInstance().m_stMixItemData.item_idx);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_COMPOSEFORMULAPLAYERREGISTER), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_COMPOSEFORMULAPLAYERREGISTER, 3, 10f);
        }

        /// <summary>
        /// One sender serves both requests: reqType picks the URL and is passed along to
        /// BeginRequest. The caller must pass one of the two compose enums.
        /// </summary>
        public void Web_MakePost_ITEM_COMPOSE_INFO_OR_RESET(EnumList.eWEBCOMM reqType)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // Info and reset carry nothing but the common fields; the URL tells them apart.
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(reqType), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType, 3, 10f);
        }

        /// <summary>
        /// Buys a formula by the index the page left in formulaBuyIndex. As with the method above,
        /// the caller chooses the request kind.
        /// </summary>
        public void Web_MakePost_ITEM_COMPOSE_BUY(EnumList.eWEBCOMM reqType)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("formula_idx");
            inJSON.Write(Net_Data.GetInstance().formulaBuyIndex);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(reqType), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType, 3, 10f);
        }

        /// <summary>
        /// The lock flag is sent as 1 for locked and 0 for unlocked, and m_LockSerial names the
        /// card it applies to.
        /// </summary>
        public void Web_MakePost_GAME_LOCKCARD()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(Net_Data.GetInstance().m_LockSerial);
            inJSON.WritePropertyName("lock");
            inJSON.Write(Net_Data.GetInstance().m_LockState ? 1 : 0);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_LOCKCARD), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_LOCKCARD, 3, 10f);
        }

        /// <summary>
        /// Asks for the player card list with only the common fields in the body.
        /// </summary>
        public void Web_MakePost_GAME_PLAYERLIST()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_PLAYERLIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_PLAYERLIST, 3, 10f);
        }

        /// <summary>
        /// The gear choice of the screen that asked: the enchant popup when it is open, else the
        /// equipment page. Both fill it before their request.
        /// </summary>
        private void GetGearWearData(out long playerSerial, out long equipSerial, out int equipIdx, out int equipPart)
        {
            // An open enchant popup wins over the equipment page, and all four values come from
            // the same source so they describe one choice. Without the popup, the equipment page's
            // selection is used even if that page did not set it.
            if (CardEnchantPopup.pInstance != null)
            {
                playerSerial = CardEnchantPopup.pInstance.m_SelectEquipData.player_serial;
                equipSerial = CardEnchantPopup.pInstance.m_SelectEquipData.equip_serial;
                equipIdx = CardEnchantPopup.pInstance.m_SelectEquipData.equip_idx;
                equipPart = CardEnchantPopup.pInstance.m_SelectEquipData.equip_part;
            }
            else
            {
                playerSerial = EquipPage_new.GetInstance().m_SelectEquipData.player_serial;
                equipSerial = EquipPage_new.GetInstance().m_SelectEquipData.equip_serial;
                equipIdx = EquipPage_new.GetInstance().m_SelectEquipData.equip_idx;
                equipPart = EquipPage_new.GetInstance().m_SelectEquipData.equip_part;
            }
        }

        /// <summary>
        /// Gear serials of a material list that hold an item, as "serial|serial|...".
        /// </summary>
        private string GetGearSerialList(UserInfo.ST_EQUIP_HAVE_LIST[] list)
        {
            // Entries with nSerial zero or below are skipped. A null list gives an empty string;
            // serials 31, 0 and 32 give "31|32".
            string strList = string.Empty;
            for (int i = 0; list != null && i < list.Length; i++)
            {
                if (list[i].nSerial <= 0)
                    continue;
                strList = (strList == string.Empty) ? list[i].nSerial.ToString() : string.Format("{0}|{1}", strList, list[i].nSerial);
            }
            return strList;
        }

        /// <summary>
        /// Equipping sends all four values of the current gear choice: the player card, the owned
        /// gear serial, the gear index and the part.
        /// </summary>
        public void Web_MakePost_ITEM_ACCOUNTGEAREQUIP()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            long playerSerial, equipSerial;
            int equipIdx, equipPart;
            GetGearWearData(out playerSerial, out equipSerial, out equipIdx, out equipPart);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(playerSerial);
            inJSON.WritePropertyName("account_equipment_idx");
            inJSON.Write(equipSerial);
            inJSON.WritePropertyName("equipment_idx");
            inJSON.Write(equipIdx);
            inJSON.WritePropertyName("parts");
            inJSON.Write(equipPart);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_ACCOUNTGEAREQUIP), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_ACCOUNTGEAREQUIP, 3, 10f);
        }

        /// <summary>
        /// Unequipping sends only the owned gear serial and the gear index, which are taken from
        /// the same choice as the equip request.
        /// </summary>
        public void Web_MakePost_ITEM_ACCOUNTGEARUNEQUIP()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            long playerSerial, equipSerial;
            int equipIdx, equipPart;
            GetGearWearData(out playerSerial, out equipSerial, out equipIdx, out equipPart);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_equipment_idx");
            inJSON.Write(equipSerial);
            inJSON.WritePropertyName("equipment_idx");
            inJSON.Write(equipIdx);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_ACCOUNTGEARUNEQUIP), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_ACCOUNTGEARUNEQUIP, 3, 10f);
        }

        /// <summary>
        /// Selling sends only the owned gear serial from the current gear choice.
        /// </summary>
        public void Web_MakePost_ITEM_GEARGAMBLESELL()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            long playerSerial, equipSerial;
            int equipIdx, equipPart;
            GetGearWearData(out playerSerial, out equipSerial, out equipIdx, out equipPart);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_equipment_idx");
            inJSON.Write(equipSerial);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_GEARGAMBLESELL), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_GEARGAMBLESELL, 3, 10f);
        }

        /// <summary>
        /// The materials come from the equipment page's grade-up slot list, with empty slots left
        /// out by GetGearSerialList.
        /// </summary>
        public void Web_MakePost_ITEM_GEARGRADEUP()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("material_list");
            inJSON.Write(GetGearSerialList(EquipPage_new.GetInstance().m_GradeUpSerial));
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_GEARGRADEUP), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_GEARGRADEUP, 3, 10f);
        }

        /// <summary>
        /// Same as the gear grade-up, but reading the evolution slot list instead.
        /// </summary>
        public void Web_MakePost_ITEM_GEAREVOLUTION()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("material_list");
            inJSON.Write(GetGearSerialList(EquipPage_new.GetInstance().m_EvolutionSerial));
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_GEAREVOLUTION), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_GEAREVOLUTION, 3, 10f);
        }

        /// <summary>
        /// Reads the equipment page directly, never the enchant popup, so the page must be the one
        /// that chose the gear and both options.
        /// </summary>
        public void Web_MakePost_ITEM_GEARTRADE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The traded gear and the two options the page picked for the one it asks for.
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_equipment_idx");
            inJSON.Write(EquipPage_new.GetInstance().m_ChangeSerial.nSerial);
            inJSON.WritePropertyName("change_type1");
            inJSON.Write(EquipPage_new.GetInstance().m_nChangeType1);
            inJSON.WritePropertyName("change_type2");
            inJSON.Write(EquipPage_new.GetInstance().m_nChangeType2);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_GEARTRADE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_GEARTRADE, 3, 10f);
        }

        public void Web_MakePost_ITEM_GEARGAMBLEBUY()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The same shop entry and bundle the equipment buy sends.
            Net_Data.stSHOP_EQUIP_DATA stShop = Net_Data.GetInstance().m_stShopEquipData[NewShopPage.GetInstance().m_nSelect[(int)NewShopPage.eSELECT.EQUIP]];

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("item_idx");
            inJSON.Write(stShop.nIndex);
            inJSON.WritePropertyName("value_num");
            inJSON.Write(Net_Data.GetInstance().m_nItemCnt);
            inJSON.WritePropertyName("repurchase");
            // repurchase and type pass through the values that were set for the equipment buy:
            // m_EquipReBuy and the entry's nEvent.
            inJSON.Write(Net_Data.GetInstance().m_EquipReBuy);
            inJSON.WritePropertyName("type");
            inJSON.Write(stShop.nEvent);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_GEARGAMBLEBUY), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_GEARGAMBLEBUY, 3, 10f);
        }

        /// <summary>
        /// Sends the owned box serial and its item index from Net_Data. Both must already be set by
        /// the item page.
        /// </summary>
        public void Web_MakePost_ITEM_GEARGAMBLEUSE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The gear box item the item page selected.
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Net_Data.GetInstance().m_nItemSerialIdx);
            inJSON.WritePropertyName("item_idx");
            inJSON.Write(Net_Data.GetInstance().m_nSend_Index);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_GEARGAMBLEUSE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_GEARGAMBLEUSE, 3, 10f);
        }

        /// <summary>
        /// Opens a custom gear box with the team and part the player picked on the EquipCustom
        /// screen.
        /// </summary>
        public void Web_MakePost_ITEM_CUSTOMGEARGAMBLEUSE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The custom box: its kind (0 team only, 1 team and part) and the choices made.
            EquipCustom custom = EquipCustom.GetInstance();

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Net_Data.GetInstance().m_nItemSerialIdx);
            inJSON.WritePropertyName("custom_type");
            inJSON.Write(custom.m_nType);
            inJSON.WritePropertyName("team");
            inJSON.Write(custom.m_nSelect[0]);
            inJSON.WritePropertyName("parts");
            // The part choice is read only for kind 1. Kind 0 sends -1, so m_nSelect needs a
            // second entry only for kind 1.
            inJSON.Write(custom.m_nType == 1 ? custom.m_nSelect[1] : -1);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_CUSTOMGEARGAMBLEUSE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_CUSTOMGEARGAMBLEUSE, 3, 10f);
        }

        /// <summary>
        /// Requests the account's gear info; the body holds only the common fields.
        /// </summary>
        public void Web_MakePost_ITEM_ACCOUNTGEARINFO()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_ACCOUNTGEARINFO), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_ACCOUNTGEARINFO, 3, 10f);
        }

        /// <summary>
        /// Requests batter info; the body holds only the common fields.
        /// </summary>
        public void Web_MakePost_GAME_BATTERINFO()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_BATTERINFO), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_BATTERINFO, 3, 10f);
        }

        /// <summary>
        /// Sends the batting order as the server should store it. Only the first nine batter slots
        /// are read.
        /// </summary>
        public void Web_MakePost_GAME_HITTERUPDATE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The batting order's nine starters, as "serial|serial|...".
            string strList = string.Empty;
            TeamInfo cMyTeam = PlayerData.GetInstance().GetMyLeagueTeam();
            // The i < Length check keeps a table shorter than nine slots safe. Empty slots are
            // skipped, so nine slots with the third one empty send eight serials, and the later
            // ones move forward.
            for (int i = 0; i < 9 && i < cMyTeam.m_tblBI.Length; i++)
            {
                if (cMyTeam.m_tblBI[i] == null || cMyTeam.m_tblBI[i].serial_idx == 0)
                    continue;
                strList = (strList == string.Empty) ? cMyTeam.m_tblBI[i].serial_idx.ToString() : string.Format("{0}|{1}", strList, cMyTeam.m_tblBI[i].serial_idx);
            }

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("hitter_list");
            inJSON.Write(strList);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_HITTERUPDATE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_HITTERUPDATE, 3, 10f);
        }

        /// <summary>
        /// Puts a specific card in using the index and kind that item flows store in m_nSend_Index
        /// and m_nSend_Type. They must be set right before the call, because other senders read the
        /// same fields.
        /// </summary>
        public void Web_MakePost_GAME_INSERTSPECIFICPLAYER()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The card to put in: its index and kind, as the item senders keep them in Net_Data.
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("player_idx");
            inJSON.Write(Net_Data.GetInstance().m_nSend_Index);
            inJSON.WritePropertyName("card_type");
            inJSON.Write(Net_Data.GetInstance().m_nSend_Type);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_INSERTSPECIFICPLAYER), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_INSERTSPECIFICPLAYER, 3, 10f);
        }

        /// <summary>
        /// Sends the batter and pitcher book marks, each copied into a string of the same length as
        /// the char array, one character per index.
        /// </summary>
        public void Web_MakePost_GAME_PLAYERBOOKSAVE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // The book marks of every batter and pitcher index ever owned ('1' = owned).
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("player_book_batter");
            inJSON.Write(new string(PlayerData.GetInstance().m_nCheckBat));
            inJSON.WritePropertyName("player_book_pitcher");
            inJSON.Write(new string(PlayerData.GetInstance().m_nCheckPit));
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_PLAYERBOOKSAVE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_PLAYERBOOKSAVE, 3, 10f);
        }

        /// <summary>
        /// Claims a book reward. The type and index must be set as a pair, because the meaning of
        /// the index depends on the type.
        /// </summary>
        public void Web_MakePost_GAME_PLAYERBOOKREWARD()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            // Book type 0 is a team book (year * 1000 + team), 1 an event book (its server index).
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("book_type");
            inJSON.Write(Net_Data.GetInstance().m_nBookType);
            inJSON.WritePropertyName("book_idx");
            inJSON.Write(Net_Data.GetInstance().m_nBookIndex);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD, 3, 10f);
        }

        /// <summary>
        /// Requests the book reward list; the body holds only the common fields.
        /// </summary>
        public void Web_MakePost_GAME_PLAYERBOOKREWARDLIST()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST, 3, 10f);
        }

        /// <summary>
        /// Requests the event player book list; the body holds only the common fields.
        /// </summary>
        public void Web_MakePost_GAME_EVENTPLAYERBOOKLIST()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_EVENTPLAYERBOOKLIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_EVENTPLAYERBOOKLIST, 3, 10f);
        }
    }
}
