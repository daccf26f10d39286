/*
 * Most methods here build a JSON request for item, equipment, scout-report, stadium or friend
 * actions and post it to the game server. The methods take no parameters. Instead, each one reads
 * its inputs at send time from singletons that the UI or earlier responses have filled, such as
 * Net_Data, Card_Utill, NewShopPage, FriendManagementDriven and Net_FriendManagement. The usual
 * path is to open a JSON object, let WritePublicPacket add the shared fields, append the request's
 * own fields and close the object. The text then goes to WWWNetworkManager.BeginRequest with the
 * URL from Net_Data.GetUrl and an eWEBCOMM code, and the reply arrives through
 * Net_Recv.WWWCallbackDelegate. Web_MakePost_ITEM_TEMP_CASHSAVE is the exception: it passes its
 * JSON to the in-app purchase manager instead of posting it.
 */
namespace Network_Web
{
    using SeldeTraInApp;
    using Data_Base;
    using Director;
    using LitJson;
    using UIManager;
    using Util;

    public partial class Net_Send
    {
        /// <summary>
        /// Posts an object that holds nothing but the WritePublicPacket fields. The trailing
        /// BeginRequest arguments (false, the eWEBCOMM code, 3 and 10.0f) match the ones the other
        /// requests in this file pass, so changing them here makes this request behave differently
        /// from its siblings.
        /// </summary>
        public void Web_MakePost_ITEM_PACKAGEITEMPURCHASECHECK()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The writer appends straight into sb, so sb.ToString() taken after WriteObjectEnd is
            // the complete request body.
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            inJSON.WriteObjectStart();
            // WritePublicPacket has to run while the object is open, right after WriteObjectStart,
            // because it adds properties to that object rather than starting its own.
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_PACKAGEITEMPURCHASECHECK), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_PACKAGEITEMPURCHASECHECK, 3, 10.0f);
        }

        /// <summary>
        /// Sells an inventory item. m_nItemSerialIdx and m_nItemCnt are read from Net_Data when the
        /// request is sent, so the caller must store the chosen item and quantity there first.
        /// </summary>
        public void Web_MakePost_ITEM_SELL()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Net_Data.GetInstance().m_nItemSerialIdx);
            inJSON.WritePropertyName("item_count");
            inJSON.Write(Net_Data.GetInstance().m_nItemCnt);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_SELL), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_SELL, 3, 10.0f);
        }

        /// <summary>
        /// The body carries only the shared fields, with no item or count field.
        /// </summary>
        public void Web_MakePost_ITEM_SINGLEITEMBUY()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_SINGLEITEMBUY), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_SINGLEITEMBUY, 3, 10f);
        }

        /// <summary>
        /// Deletes the card currently held in Card_Utill.m_stEnchantData. Its type and serial index
        /// are sent, so the card to delete must be placed there before the call.
        /// </summary>
        public void Web_MakePost_ITEM_CARDDELETE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("card_type");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.nType);
            inJSON.WritePropertyName("card_idx");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.serial_idx);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_CARDDELETE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_CARDDELETE, 3, 10.0f);
        }

        public void Web_MakePost_ITEM_EQUIP()
        {
        }

        /// <summary>
        /// Sends the serial_idx of Card_Utill.m_stEnchantData under the key account_player_idx.
        /// inventory_item_idx is written as the constant -1 rather than being read from Net_Data.
        /// </summary>
        public void Web_MakePost_ITEM_STAMINAREFRESH()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("account_player_idx");
            inJSON.Write(Card_Utill.GetInstance().m_stEnchantData.serial_idx);
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(-1);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_STAMINAREFRESH), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_STAMINAREFRESH, 3, 10.0f);
        }

        /// <summary>
        /// Shared fields only, like the list and info requests below.
        /// </summary>
        public void Web_MakePost_ITEM_CARDBOOSTERPRODUCT()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_CARDBOOSTERPRODUCT), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_CARDBOOSTERPRODUCT, 3, 10f);
        }

        /// <summary>
        /// Unlike the other builders, this one never calls WritePublicPacket and never posts to the
        /// game server. Its JSON holds only the nickname and the receiving account index, and it is
        /// handed to SeldeTraInAppManager.Purchase as the purchase payload.
        /// </summary>
        public void Web_MakePost_ITEM_TEMP_CASHSAVE()
        {
            // Unlike the other builders, this body starts without WritePublicPacket, so it carries
            // only the two properties written below.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            inJSON.WritePropertyName("nickname");
            inJSON.Write(UserInfo.GetInstance().m_stUserInfo.strNickName);
            inJSON.WritePropertyName("receive_account_idx");
            // receive_account_idx is written before the branch below, so a negative index still
            // goes into the payload even though the field is reset to 0 afterwards.
            inJSON.Write(Net_Data.GetInstance().m_Present_AccountIdx);
            inJSON.WriteObjectEnd();

            // A negative m_Present_AccountIdx selects this branch. The product id is "magu2_"
            // followed by nForYouIdx, and the last Purchase argument is true. Resetting the field
            // to 0 afterwards means the next call takes the else path unless someone sets the
            // field negative again.
            if (Net_Data.GetInstance().m_Present_AccountIdx < 0)
            {
                SeldeTraInAppManager.GetInstance().Purchase(string.Format("magu2_{0}", UserInfo.GetInstance().m_stUserInfo.nForYouIdx), sb.ToString(), true);
                Net_Data.GetInstance().m_Present_AccountIdx = 0;
            }
            else
            {
                
                // When the present index is 0 or more, a non-empty m_strExchangeKey is used
                // directly as the product id. If it is null or empty, m_nExchangeKey indexes
                // m_strInApp. For example, a null key with m_nExchangeKey 2 buys m_strInApp[2], so
                // that index must be inside the array.
                if(Net_Data.GetInstance().m_strExchangeKey == null || Net_Data.GetInstance().m_strExchangeKey == string.Empty)
                {
                    SeldeTraInAppManager.GetInstance().Purchase(Net_Data.GetInstance().m_strInApp[Net_Data.GetInstance().m_nExchangeKey], sb.ToString(), false);
                }
                else
                {
                    SeldeTraInAppManager.GetInstance().Purchase(Net_Data.GetInstance().m_strExchangeKey, sb.ToString(), false);
                }
                
            }
            
        }

        /// <summary>
        /// Shared fields only. The reply arrives under ITEM_EXCHANGELIST through the common
        /// callback.
        /// </summary>
        public void Web_MakePost_ITEM_EXCHANGELIST()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_EXCHANGELIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_EXCHANGELIST, 3, 10f);
        }


        // 다이아 => 금액 변환
        public void Web_MakePost_ITEM_EXCHANGECASH()
        {
            // The chosen product travels as product_idx and is read from Net_Data.m_nExchangeCash,
            // which must be set before the call.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("product_idx");
            inJSON.Write(Net_Data.GetInstance().m_nExchangeCash);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_EXCHANGECASH), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_EXCHANGECASH, 3, 10f);
        }



        /// <summary>
        /// Reuses the same two Net_Data fields as ITEM_SELL but sends them under the keys item_idx
        /// and value. Whoever calls this must therefore fill m_nItemSerialIdx and m_nItemCnt with
        /// the meaning this request expects.
        /// </summary>
        public void Web_MakePost_ITEM_EXPANDSLOT()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("item_idx");
            inJSON.Write(Net_Data.GetInstance().m_nItemSerialIdx);
            inJSON.WritePropertyName("value");
            inJSON.Write(Net_Data.GetInstance().m_nItemCnt);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_EXPANDSLOT), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_EXPANDSLOT, 3, 10f); 
        }


        /// <summary>
        /// inventory_item_idx is always sent as the constant 0 here and does not come from
        /// Net_Data.
        /// </summary>
        public void Web_MakePost_ITEM_CARDBOOSTERUSE()   // 카드면 지우기
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(0);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_CARDBOOSTERUSE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_CARDBOOSTERUSE, 3, 10f);
        }


        /// <summary>
        /// Opens the box whose inventory index is stored in Net_Data.m_nItemSerialIdx.
        /// </summary>
        public void Web_MakePost_ITEM_USEITEMBOX()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("inventory_item_idx");
            inJSON.Write(Net_Data.GetInstance().m_nItemSerialIdx);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_USEITEMBOX), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_USEITEMBOX, 3, 10f);
        }

        /// <summary>
        /// The new name comes from the m_strBufNickName buffer. item_idx and sns_type are fixed
        /// literals that are the same on every call.
        /// </summary>
        public void Web_MakePost_ITEM_NICKNAMECHANGE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("nickname");
            inJSON.Write(Net_Data.GetInstance().m_strBufNickName);
            inJSON.WritePropertyName("item_idx");
            inJSON.Write(26);
            inJSON.WritePropertyName("sns_type");
            inJSON.Write("003");

            // Both branches send the same sns_idx and differ only in profile_url. A guest always
            // sends "none". Any other user sends "none" only when profile_url is null; otherwise
            // the URL goes through Utility.BPEncrypt_Base64, and an empty but non-null URL is
            // encoded too.
            if(MenuDirector.GetInstance().m_bGuest)
            {
                inJSON.WritePropertyName("sns_idx");
                inJSON.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
                inJSON.WritePropertyName("profile_url");
                inJSON.Write("none"); 
            }
            else
            {
                inJSON.WritePropertyName("sns_idx");
                inJSON.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
                inJSON.WritePropertyName("profile_url");
                if (Net_Data.GetInstance().m_nLoginData.profile_url == null)
                {
                    inJSON.Write("none");
                }
                else
                {
                    inJSON.Write(Utility.BPEncrypt_Base64(Net_Data.GetInstance().m_nLoginData.profile_url));
                }  
            }

            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_NICKNAMECHANGE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_NICKNAMECHANGE, 3, 10f);
        }


        /// <summary>
        /// m_nBufTeam holds the client-side team index. Database.GetTeamIndexClientToDB converts it
        /// before sending, so the raw buffer value never goes out. item_idx is a fixed literal.
        /// </summary>
        public void Web_MakePost_ITEM_TEAMCHANGE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("team_idx");
            inJSON.Write(Database.GetInstance().GetTeamIndexClientToDB(Net_Data.GetInstance().m_nBufTeam));
            inJSON.WritePropertyName("item_idx");
            inJSON.Write(27);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_TEAMCHANGE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_TEAMCHANGE, 3, 10f);
        }


        public void Web_MakePost_ITEM_EQUIPMENTLIST()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_EQUIPMENTLIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_EQUIPMENTLIST, 3, 10f);
        }


        /// <summary>
        /// NewShopPage.m_nSelect[4] picks the row in m_stShopEquipData, and that one row supplies
        /// both item_idx and type. The selection must be a valid index when this runs. Quantity and
        /// the repurchase flag come from Net_Data.
        /// </summary>
        public void Web_MakePost_ITEM_EQUIPMENTBUY()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("item_idx");
            inJSON.Write(Net_Data.GetInstance().m_stShopEquipData[NewShopPage.GetInstance().m_nSelect[4]].nIndex);
            inJSON.WritePropertyName("value_num");
            inJSON.Write(Net_Data.GetInstance().m_nItemCnt);
            inJSON.WritePropertyName("repurchase");
            inJSON.Write(Net_Data.GetInstance().m_EquipReBuy);
            inJSON.WritePropertyName("type");
            inJSON.Write(Net_Data.GetInstance().m_stShopEquipData[NewShopPage.GetInstance().m_nSelect[4]].nEvent);   // 지급우선순위
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_EQUIPMENTBUY), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_EQUIPMENTBUY, 3, 10f);
        }


        /// <summary>
        /// Toggles whether the owned equipment at m_nBuyWearEquipIndex is worn, and asks the server
        /// for the new state.
        /// </summary>
        public void Web_MakePost_ITEM_EQUIPMENTUSE()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            int nSelect = Net_Data.GetInstance().m_nBuyWearEquipIndex;

            inJSON.WritePropertyName("account_equipment_idx");
            inJSON.Write(Net_Data.GetInstance().m_stEquipHaveList[nSelect].nSerial);
            inJSON.WritePropertyName("is_equip");

            // The entry is edited in stData and then stored back at nSelect, so the list itself
            // holds the changed nWear.
            Net_Data.ST_EQUIP_HAVE_LIST stData = Net_Data.GetInstance().m_stEquipHaveList[nSelect];

            // Only 0 flips to 1. Every other value, for example 1 or 2, becomes 0.
            if (Net_Data.GetInstance().m_stEquipHaveList[nSelect].nWear == 0)
            {
                stData.nWear = 1;
                Net_Data.GetInstance().m_stEquipHaveList[nSelect] = stData;
            }
            else
            {
                stData.nWear = 0;
                Net_Data.GetInstance().m_stEquipHaveList[nSelect] = stData;
            }
            
            // The value sent is the already flipped nWear, so the request carries the wanted
            // state. The local list changes before the server answers, and nothing here restores
            // it if the request fails.
            inJSON.Write(Net_Data.GetInstance().m_stEquipHaveList[nSelect].nWear);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE, 3, 10f);
        }


        /// <summary>
        /// The branch chooses how the other player is identified.
        /// </summary>
        public void Web_MakePost_GAME_OTHERACCOUNTEQUIPMENTLIST()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);

            // When Net_Recv.m_nOtherPage is 3 or 4, the player is identified by account index from
            // m_receive_account_idx. Any other page sends the stored receiver SNS id under
            // sns_idx.
            if (Net_Recv.GetInstance().m_nOtherPage == 3 || Net_Recv.GetInstance().m_nOtherPage == 4)
            {
                inJSON.WritePropertyName("friend_account_idx");
                inJSON.Write(Net_Data.GetInstance().m_receive_account_idx);
            }

            else
            {
                inJSON.WritePropertyName("sns_idx");
                inJSON.Write(Net_Data.GetInstance().m_strRecv_KakaoID);
            }

            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST, 3, 10f);
        }

        /// <summary>
        /// The report type comes from Net_Data.m_nScoutReportType and must be set before the call.
        /// </summary>
        public void Web_MakePost_GAME_SCOUTREPORTINFO()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("type");
            inJSON.Write(Net_Data.GetInstance().m_nScoutReportType);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO, 3, 10f);
        }

        /// <summary>
        /// Shared fields only. The slot to add is not named in the body.
        /// </summary>
        public void Web_MakePost_GAME_SCOUTREPORTADDSLOT()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SCOUTREPORTADDSLOT), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_SCOUTREPORTADDSLOT, 3, 10f);
        }


        public void Web_MakePost_GAME_SCOUTREPORTGETPLAYER()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("slot_number");
            // The selection is shifted by one before sending, so selection 0 goes out as
            // slot_number 1 and selection 2 as 3.
            inJSON.Write(NewShopPage.GetInstance().m_nScoutSelect + 1);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER, 3, 10f);
        }


        /// <summary>
        /// Shared fields only. The same is true of the stadium level-up request below.
        /// </summary>
        public void Web_MakePost_GAME_STADIUMBASICINFO()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_STADIUMBASICINFO), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_STADIUMBASICINFO, 3, 10f);
        }


        public void Web_MakePost_GAME_STADIUMLEVELUP()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_STADIUMLEVELUP), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_STADIUMLEVELUP, 3, 10f);
        }


        public void Web_MakePost_GAME_STADIUMVISIT()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            // FriendManagementDriven.m_nSelectNum indexes listFriendStadiumData here. The same
            // selection field also indexes the received friend-request list in
            // FRIEND_REQUESTRESULT, so its meaning depends on which list is on screen, and it must
            // be inside this list.
            int nSelect = FriendManagementDriven.GetInstance().m_nSelectNum;
            inJSON.WritePropertyName("friend_account_idx");
            inJSON.Write(Net_FriendManagement.GetInstance().m_stStadiumInfo.listFriendStadiumData[nSelect].UserIndex);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_STADIUMVISIT), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_STADIUMVISIT, 3, 10f);
        }


        public void Web_MakePost_GAME_STADIUMVISITREWARD()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            // The same friend lookup as the visit request, plus the player's own sns_idx from the
            // login data.
            int nSelect = FriendManagementDriven.GetInstance().m_nSelectNum;
            inJSON.WritePropertyName("friend_account_idx");
            inJSON.Write(Net_FriendManagement.GetInstance().m_stStadiumInfo.listFriendStadiumData[nSelect].UserIndex);
            inJSON.WritePropertyName("sns_idx");
            inJSON.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD, 3, 10f);
        }

        public void Web_MakePost_FRIEND_BUDDYSOCIALPOINTSEND()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            // send_type starts at 1 and becomes 0 only in the game-friend branch below.
            int nSendType = 1;
            int nNum = Net_Data.GetInstance().m_nSocialSelect;

            // If tab panel 1 is active, m_nSocialSelect indexes the game-friend list and only the
            // account index is sent. Otherwise it indexes the SNS friend list and sends both the
            // SNS id and the account index. The selection must therefore come from the list on the
            // visible tab.
            if(FriendManagementDriven.GetInstance().m_TabPanel[1].activeSelf == true)
            {
                nSendType = 0;

                inJSON.WritePropertyName("friend_account_idx");
                inJSON.Write(Net_FriendManagement.GetInstance().m_listGameFriendData[nNum].nUserIndex);
            }
            else
            {
                inJSON.WritePropertyName("friend_sns_idx");
                inJSON.Write(Net_FriendManagement.GetInstance().m_listKakaoFriendData[nNum].strKakaoID);
                inJSON.WritePropertyName("friend_account_idx");
                inJSON.Write(Net_FriendManagement.GetInstance().m_listKakaoFriendData[nNum].nUserIndex);
            }

            // sns_idx and send_type are written after the branch so that both cases carry them.
            inJSON.WritePropertyName("sns_idx");
            inJSON.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
            inJSON.WritePropertyName("send_type");
            inJSON.Write(nSendType);

            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND, 3, 10f);
        }

        public void Web_MakePost_FRIEND_MAGUUSERLIST()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);

            // If no friends fall in the chosen range, the loop never runs and this empty string is
            // sent as sns_idx.
            string strSendData = string.Empty;
            int nLoop = 0;
            int nStart = 0;
            int nEnd = 0;
            // In the FRIENDMANAGE view, m_stMaguUserCnt is a page number for pages of 50 friends.
            // With 120 friends and a count of 1, the range is 50 to 100. A count of 2 gives 100 to
            // 150, clamped to 120, so 20 ids are sent. A count of 3 starts at 150, which is past
            // the clamped end of 120, so an empty list is sent.
            if (ViewManager.GetInstance().m_eViewMode == eMANU.FRIENDMANAGE)
            {
                nStart = Net_Data.GetInstance().m_stMaguUserCnt * 50;
                nEnd = (Net_Data.GetInstance().m_stMaguUserCnt + 1) * 50;

                if (nEnd >= SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.NumOtherFriends)
                {
                    nEnd = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.NumOtherFriends;
                }

                nLoop = nStart;
                for (; nLoop < nEnd; nLoop++)
                {
                    // The first id is written alone, and each later one is appended after a comma.
                    // The result is a single comma-separated string rather than a JSON array.
                    if (nLoop == nStart)
                        strSendData = string.Format("{0}", SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.OtherFriendsList[nLoop].ID);
                    else
                        strSendData = string.Format("{0},{1}", strSendData, SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.OtherFriendsList[nLoop].ID);
                }
                // The counter advances after every call, including one that sent an empty list, so
                // the next call asks for the following page.
                Net_Data.GetInstance().m_stMaguUserCnt++;
            }
            else
            {
                // Any other view sends only the first 50 friends, or fewer if there are fewer.
                // Setting the counter to 1 makes a later FRIENDMANAGE call continue from index 50
                // instead of repeating this page.
                nEnd = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.NumOtherFriends;
                if (nEnd >= 50)
                {
                    nEnd = 50;
                }

                nLoop = 0;
                for (; nLoop < nEnd; nLoop++)
                {
                    if (nLoop == 0)
                        strSendData = string.Format("{0}", SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.OtherFriendsList[nLoop].ID);
                    else
                        strSendData = string.Format("{0},{1}", strSendData, SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.OtherFriendsList[nLoop].ID);
                }

                Net_Data.GetInstance().m_stMaguUserCnt = 1;
            }

            // The comma-joined ID string travels under the key sns_idx.
            inJSON.WritePropertyName("sns_idx");
            inJSON.Write(strSendData);

            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.FRIEND_MAGUUSERLIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.FRIEND_MAGUUSERLIST, 3, 10f);
        }

        /// <summary>
        /// Shared fields only.
        /// </summary>
        public void Web_MakePost_FRIEND_LIST()  // 구버전. 사용할 일 없음.
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.FRIEND_LIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.FRIEND_LIST, 3, 10f);
        }

        /// <summary>
        /// The target account is read from Net_Data.m_nFriendRequestUserIndex, which must be set
        /// before the call.
        /// </summary>
        public void Web_MakePost_FRIEND_REQUEST()   // 친구 요청
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("friend_account_idx");
            inJSON.Write(Net_Data.GetInstance().m_nFriendRequestUserIndex);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.FRIEND_REQUEST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.FRIEND_REQUEST, 3, 10f);

        }

        /// <summary>
        /// Shared fields only. Both lists come back in the single reply.
        /// </summary>
        public void Web_MakePost_FRIEND_REQUESTANDRECOMMENDLIST()   // 친구 요청 및  추천친구 목록
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST, 3, 10f);
        }

        public void Web_MakePost_FRIEND_REQUESTRESULT() // 친구 요청 승낙/거절
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);
            // The selection indexes m_listRecvReqFriend, so it must point into the
            // received-request list and not into the stadium list that the same field indexes
            // elsewhere.
            int nSelect = FriendManagementDriven.GetInstance().m_nSelectNum;

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("buddy_request_idx");
            inJSON.Write(Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend[nSelect].nRequestID);
            inJSON.WritePropertyName("is_accept");
            // The accept or decline choice comes from Net_Data.m_nFriend_Result and is sent as
            // is_accept.
            inJSON.Write(Net_Data.GetInstance().m_nFriend_Result);
            inJSON.WriteObjectEnd();
            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.FRIEND_REQUESTRESULT), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.FRIEND_REQUESTRESULT, 3, 10f);
        }


        /// <summary>
        /// The search text is read from Net_Data.m_strSearchFriend_ID and sent under the key
        /// nickname.
        /// </summary>
        public void Web_MakePost_FRIEND_GAMESEARCH()    // 게임 내 친구 검색
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LitJson.JsonWriter inJSON = new JsonWriter(sb);

            inJSON.WriteObjectStart();
            WritePublicPacket(inJSON);
            inJSON.WritePropertyName("nickname");
            inJSON.Write(Net_Data.GetInstance().m_strSearchFriend_ID);
            inJSON.WriteObjectEnd();

            WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.FRIEND_GAMESEARCH), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, EnumList.eWEBCOMM.FRIEND_GAMESEARCH, 3, 10f);
        }
    }
}
