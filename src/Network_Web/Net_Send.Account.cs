/*
 * Builds the JSON bodies of the account and boot requests and hands each one to the web manager.
 * Every builder opens a LitJson object on a StringBuilder, writes the common fields through
 * WritePublicPacket first, adds its own fields, closes the object and passes the text to Post. The
 * fields are read from the Net_Data, Database, PlayerData, UserInfo and MenuDirector singletons,
 * and from the team-creation screen, at the moment of sending. Post looks up the URL for the
 * request type and gives the reply to Net_Recv's callback along with that type. The builders only
 * read this shared state, so whatever screen fills a field must do so before it calls the builder.
 */
using System.Text;

using Data_Base;
using LitJson;

namespace Network_Web
{
	/// <summary>
	/// Builders of the boot and account requests: login, team creation, options, tutorial and
	/// lobby entry. Each sends the common fields first, then what its screen set before
	/// Web_Request.
	/// </summary>
	public partial class Net_Send
	{
		/// <summary>
		/// Every builder ends here. The URL comes from Net_Data for eType, the body is the finished
		/// JSON text, and the reply goes to Net_Recv's WWWCallbackDelegate with eType passed along.
		/// The remaining arguments are the same fixed values for every request sent through this
		/// method.
		/// </summary>
		private void Post(EnumList.eWEBCOMM eType, StringBuilder strWeb)
		{
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(eType), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, eType, 3, 10);
		}

		/// <summary>
		/// A request that carries only the common fields.
		/// </summary>
		private void PostPublicOnly(EnumList.eWEBCOMM eType)
		{
			// The object is opened and closed around WritePublicPacket so the body is still a
			// complete JSON object when no other fields follow.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WriteObjectEnd();

			Post(eType, strWeb);
		}

		/// <summary>
		/// The store product being bought: the exchange key when one is set, otherwise the in-app
		/// table entry at m_nExchangeKey (as ITEM_TEMP_CASHSAVE picks it).
		/// </summary>
		private string GetInAppProductID()
		{
			// Example: with m_strExchangeKey null, m_nExchangeKey 2 and five in-app entries,
			// m_strInApp[2] is returned. With an index of 5 or -1 the bounds check fails and an
			// empty id is returned instead of throwing.
			Net_Data data = Net_Data.GetInstance();
			if(data.m_strExchangeKey != null && data.m_strExchangeKey != string.Empty)
				return data.m_strExchangeKey;
			if(data.m_nExchangeKey >= 0 && data.m_nExchangeKey < data.m_strInApp.Length)
				return data.m_strInApp[data.m_nExchangeKey];
			return string.Empty;
		}

		/// <summary>
		/// REGIST, VERIFY and CONSUME share this one body of sns_idx, product id and tid. Only
		/// eType differs, and eType changes both the URL and how the reply is handled.
		/// </summary>
		private void Web_MakePost_RAVEN(EnumList.eWEBCOMM eType)
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("sns_idx");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WritePropertyName("product_id");
			// The product id is resolved at send time, so the exchange key or index must already
			// be set. When neither gives an id, an empty product id is sent.
			writer.Write(GetInAppProductID());
			writer.WritePropertyName("tid");
			// The transaction id is written as it is stored in Net_Data.
			writer.Write(Net_Data.GetInstance().m_strInAppTid);
			writer.WriteObjectEnd();

			Post(eType, strWeb);
		}

		/// <summary>
		/// Asks the server to deliver the rewards the platform granted (coupon, review, weekly
		/// rank) into the mail box.
		/// </summary>
		public void Web_MakePost_RAVEN_VERIFYRM()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("sns_idx");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.RAVEN_VERIFYRM, strWeb);
		}

		public void Web_MakePost_RAVEN_REGIST()
		{
			Web_MakePost_RAVEN(EnumList.eWEBCOMM.RAVEN_REGIST);
		}

		public void Web_MakePost_RAVEN_VERIFY()
		{
			Web_MakePost_RAVEN(EnumList.eWEBCOMM.RAVEN_VERIFY);
		}

		public void Web_MakePost_RAVEN_CONSUME()
		{
			Web_MakePost_RAVEN(EnumList.eWEBCOMM.RAVEN_CONSUME);
		}

		/// <summary>
		/// The guest id the platform login stored in m_nLoginData.
		/// </summary>
		public void Web_MakePost_LOGIN_CHECKID()
		{
			// Sends the same sns_id and sns_idx pair that CHECKVER, GETCERTTOKEN and LOGIN also
			// send.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("sns_id");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_id);
			writer.WritePropertyName("sns_idx");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN_CHECKID, strWeb);
		}

		public void Web_MakePost_LOGIN_CHECKVER()
		{
			// The same id pair as LOGIN_CHECKID, plus the locale from Game_Setting.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("sns_id");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_id);
			writer.WritePropertyName("sns_idx");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WritePropertyName("local");
			writer.Write(Game_Setting.Get_Local());
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN_CHECKVER, strWeb);
		}

		public void Web_MakePost_LOGIN_GETCERTTOKEN()
		{
			// Adds channel_id to the id pair. The token this request returns is what LOGIN later
			// reads from m_strCertToken.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("sns_id");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_id);
			writer.WritePropertyName("sns_idx");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WritePropertyName("channel_id");
			writer.Write(Net_Data.GetInstance().m_nLoginData.channel_id);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN_GETCERTTOKEN, strWeb);
		}

		/// <summary>
		/// The account the platform signed in, with the token LOGIN_GETCERTTOKEN returned (empty
		/// in the editor, where no token is asked for).
		/// </summary>
		public void Web_MakePost_LOGIN()
		{
			// Cached once because every field below reads from the same Net_Data instance.
			Net_Data data = Net_Data.GetInstance();

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("sns_id");
			writer.Write(data.m_nLoginData.sns_id);
			writer.WritePropertyName("sns_idx");
			writer.Write(data.m_nLoginData.sns_idx);
			writer.WritePropertyName("channel_id");
			writer.Write(data.m_nLoginData.channel_id);
			writer.WritePropertyName("profile_url");
			// A missing or empty profile URL is sent as the literal "none", so the field never
			// goes out empty. Any other URL passes through Util.Utility.BPEncrypt_Base64 before it
			// is written.
			if(data.m_nLoginData.profile_url == null || data.m_nLoginData.profile_url == string.Empty)
				writer.Write("none");
			else
				writer.Write(Util.Utility.BPEncrypt_Base64(data.m_nLoginData.profile_url));
			writer.WritePropertyName("cert_token");
			// The token is written as stored, so LOGIN sends whatever LOGIN_GETCERTTOKEN's
			// handling left in m_strCertToken.
			writer.Write(data.m_strCertToken);
			writer.WritePropertyName("local");
			writer.Write(Game_Setting.Get_Local());
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN, strWeb);
		}

		public void Web_MakePost_GAME_GETUSERGAMEMODEINFO()
		{
			PostPublicOnly(EnumList.eWEBCOMM.GAME_GETUSERGAMEMODEINFO);
		}

		public void Web_MakePost_DAILYINFO()
		{
			PostPublicOnly(EnumList.eWEBCOMM.GAME_DAILYINFO);
		}

		/// <summary>
		/// The server-kept options, as the LOGIN reply's socialAccountInfo gives them back.
		/// </summary>
		public void Web_MakePost_LOGIN_OPTIONSTATECHANGE()
		{
			// Each flag goes out as 1 or 0 rather than a JSON boolean. For example, bGift true and
			// bScout false give "gift":1 and "scout":0.
			Database.ST_OPTION op = Database.GetInstance().m_stOption;

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("photo_public");
			writer.Write(op.bPhotoPublic ? 1 : 0);
			writer.WritePropertyName("event");
			writer.Write(op.bEvent ? 1 : 0);
			writer.WritePropertyName("gift");
			writer.Write(op.bGift ? 1 : 0);
			writer.WritePropertyName("reset");
			writer.Write(op.bReset ? 1 : 0);
			writer.WritePropertyName("battle");
			writer.Write(op.bBattle ? 1 : 0);
			writer.WritePropertyName("friend_explore");
			writer.Write(op.bfriendExplore ? 1 : 0);
			writer.WritePropertyName("scout");
			writer.Write(op.bScout ? 1 : 0);
			writer.WritePropertyName("pvp_invite");
			writer.Write(op.bPvPInvite ? 1 : 0);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN_OPTIONSTATECHANGE, strWeb);
		}

		public void Web_MakePost_LOGIN_KAKAOMSGSETTING()
		{
			// The message option is not part of the option set above. It is sent alone, again as 1
			// or 0.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("message");
			writer.Write(Database.GetInstance().m_stOption.bMessage ? 1 : 0);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN_KAKAOMSGSETTING, strWeb);
		}

		public void Web_MakePost_LOGIN_NICKNAMECHECK()
		{
			// m_strBufNickName is the same buffer that GAME_TEAMCREATE sends, so the name checked
			// here is the one created unless the buffer changes between the two calls.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("nickname");
			writer.Write(Net_Data.GetInstance().m_strBufNickName);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK, strWeb);
		}

		/// <summary>
		/// The checked nickname and the chosen team: the team-select page's pick (a DB index) when
		/// it made one, otherwise the older create page's client team number.
		/// </summary>
		public void Web_MakePost_GAME_TEAMCREATE()
		{
			// nTeam stays 0 when neither source gives a team, and that 0 is sent as team_idx.
			int nTeam = 0;
			CreateTeamDataManager pCreate = CreateTeamDataManager.instance;
			// Example: with m_iTeamIdx 2 and three entries, entry 2's m_TeamDBIdx is sent. With
			// -1, or with an index past the end, the page fallback runs.
			if(pCreate.m_iTeamIdx >= 0 && pCreate.m_iTeamIdx < pCreate.CreateTeamData.Count)
			{
				nTeam = pCreate.CreateTeamData[pCreate.m_iTeamIdx].m_TeamDBIdx;
			}
			else
			{
				// FindObjectOfType searches the loaded scene, so the fallback works only while a
				// CreateTeamPage exists. GetTeamIndexClientToDB maps its client team number to the
				// DB index.
				CreateTeamPage pPage = UnityEngine.Object.FindObjectOfType(typeof(CreateTeamPage)) as CreateTeamPage;
				if(pPage != null)
					nTeam = Database.GetInstance().GetTeamIndexClientToDB(pPage.m_nTeam);
			}

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("nickname");
			writer.Write(Net_Data.GetInstance().m_strBufNickName);
			writer.WritePropertyName("team_idx");
			writer.Write(nTeam);
			writer.WritePropertyName("sns_idx");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_TEAMCREATE, strWeb);
		}

		public void Web_MakePost_LOGIN_AIPLAYERINFO()
		{
			PostPublicOnly(EnumList.eWEBCOMM.LOGIN_AIPLAYERINFO);
		}

		public void Web_MakePost_LOGIN_ACCOUNTTEAMINFO()
		{
			PostPublicOnly(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO);
		}

		/// <summary>
		/// The other player as the screen named him: by nickname, by SNS id, or (home-run and
		/// season battle rooms, pages 3 and 4) by game account index.
		/// </summary>
		public void Web_MakePost_LOGIN_OTHERACCOUNTINFO()
		{
			Net_Data data = Net_Data.GetInstance();

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("nickname");
			// A null nickname or SNS id is written as an empty string, so both keys are always
			// present.
			writer.Write(data.m_strSend_OtherNick == null ? string.Empty : data.m_strSend_OtherNick);
			writer.WritePropertyName("sns_idx");
			writer.Write(data.m_strSend_OtherSnsIdx == null ? string.Empty : data.m_strSend_OtherSnsIdx);
			writer.WritePropertyName("friend_account_idx");
			// Only pages 3 and 4 send the account index; every other page sends 0. For example,
			// page 1 sends 0 even when m_receive_account_idx holds a value.
			if(Net_Recv.GetInstance().m_nOtherPage == 3 || Net_Recv.GetInstance().m_nOtherPage == 4)
				writer.Write(data.m_receive_account_idx);
			else
				writer.Write(0);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO, strWeb);
		}

		/// <summary>
		/// The tutorial steps done so far, one '1' or '0' per step, and which save this is
		/// (m_nTutorialSaveType: -1 team creation end, 1 shop, 2 card enchant, 4 battle, 5 home run
		/// and team).
		/// </summary>
		public void Web_MakePost_GAME_TUTORIALSAVE()
		{
			// The string follows the array's length and order. For example, {true,false,true,true}
			// becomes "1011", and an empty array sends an empty string.
			bool[] bData = Database.GetInstance().m_stTutorial.bTutorialData;
			StringBuilder strTutorial = new StringBuilder();
			for(int i = 0; i < bData.Length; i++)
			{
				strTutorial.Append(bData[i] ? '1' : '0');
			}

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("type");
			// The save type is read from Net_Data at send time, so the caller sets
			// m_nTutorialSaveType before calling.
			writer.Write(Net_Data.GetInstance().m_nTutorialSaveType);
			writer.WritePropertyName("tutorial");
			writer.Write(strTutorial.ToString());
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_TUTORIALSAVE, strWeb);
		}

		public void Web_MakePost_GAME_LEAVE()
		{
			// GAME_LEAVE and GAME_LEAVECANCEL send identical bodies; only the request type tells
			// them apart.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("sns_idx");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_LEAVE, strWeb);
		}

		public void Web_MakePost_GAME_LEAVECANCEL()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("sns_idx");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_LEAVECANCEL, strWeb);
		}

		public void Web_MakePost_GAME_SETDIFFICULTY()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			// The single-play level goes out under the key "difficult" as spelled here.
			writer.WritePropertyName("difficult");
			writer.Write(Net_Data.GetInstance().m_nSingleLevel);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_SETDIFFICULTY, strWeb);
		}

		public void Web_MakePost_LOGIN_EVENTPOUPINFO()
		{
			PostPublicOnly(EnumList.eWEBCOMM.LOGIN_EVENTPOUPINFO);
		}

		/// <summary>
		/// The reward of the tutorial stage MenuDirector.m_nTutorialReward names (1 card enchant,
		/// 2 the last team step).
		/// </summary>
		public void Web_MakePost_GAME_TUTORIALREWARD()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("type");
			// The stage is read from MenuDirector at send time, so it must be set before this
			// call.
			writer.Write(Director.MenuDirector.GetInstance().m_nTutorialReward);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_TUTORIALREWARD, strWeb);
		}

		public void Web_MakePost_GAME_TUTORIALSKIP()
		{
			PostPublicOnly(EnumList.eWEBCOMM.GAME_TUTORIALSKIP);
		}

		public void Web_MakePost_GAME_LOBBYCHECK()
		{
			PostPublicOnly(EnumList.eWEBCOMM.GAME_LOBBYCHECK);
		}

		public void Web_MakePost_LOGIN_GUESTMESSAGE()
		{
			// Carries only the locale, so the message returned follows Game_Setting's current
			// language.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("local");
			writer.Write(Game_Setting.Get_Local());
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.LOGIN_GUESTMESSAGE, strWeb);
		}

		/// <summary>
		/// The number of cards the client holds, which the server compares with its own count.
		/// </summary>
		public void Web_MakePost_GAME_PLAYERCOUNTCHECK()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("have_count");
			// The count of m_stHavePlayer at the moment of sending.
			writer.Write(PlayerData.GetInstance().m_stHavePlayer.count);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_PLAYERCOUNTCHECK, strWeb);
		}

		public void Web_MakePost_GAME_PLAYERCOUNTERRORLOG()
		{
			// Sends the client count next to m_Checking_HaveCount so that both numbers arrive in
			// one entry. For example, 120 held against 118 checked gives have_count 120 and
			// checking_count 118.
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("have_count");
			writer.Write(PlayerData.GetInstance().m_stHavePlayer.count);
			writer.WritePropertyName("checking_count");
			writer.Write(Net_Data.GetInstance().m_Checking_HaveCount);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_PLAYERCOUNTERRORLOG, strWeb);
		}

		public void Web_MakePost_GAME_INFO()
		{
			PostPublicOnly(EnumList.eWEBCOMM.GAME_INFO);
		}

		public void Web_MakePost_GAME_GETPERIODCASH()
		{
			PostPublicOnly(EnumList.eWEBCOMM.GAME_GETPERIODCASH);
		}

		/// <summary>
		/// The chat tip set to fetch, with the version the client already holds.
		/// </summary>
		public void Web_MakePost_GAME_CHATTINGMSGINFO()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("type");
			// nType and nLocalVer come from m_stChatMsgInfo, which must be filled before the call.
			writer.Write(Net_Data.GetInstance().m_stChatMsgInfo.nType);
			writer.WritePropertyName("local_ver");
			writer.Write(Net_Data.GetInstance().m_stChatMsgInfo.nLocalVer);
			writer.WritePropertyName("local");
			writer.Write(Game_Setting.Get_Local());
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_CHATTINGMSGINFO, strWeb);
		}

		/// <summary>
		/// The log the match left in m_sendparam: slot 11 the case, slot 12 the text.
		/// </summary>
		public void Web_MakePost_GAME_ClientErrorLog()
		{
			int nType = 0;
			// A missing or non-numeric slot 11 makes TryParse fail, and nType is then sent as 0.
			int.TryParse(Net_Data.GetInstance().m_sendparam[(int)ePARAM_INDEX.COMMON_11], out nType);
			string strLog = Net_Data.GetInstance().m_sendparam[(int)ePARAM_INDEX.COMMON_12];

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("type");
			writer.Write(nType);
			writer.WritePropertyName("log");
			// A null log is written as an empty string, so the key is always present.
			writer.Write(strLog == null ? string.Empty : strLog);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.GAME_CLIENTERRORLOG, strWeb);
		}

		public void Web_MakePost_ITEM_VIPREWARDLIST()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("version");
			// The VIP version the client holds, read from UserInfo at send time.
			writer.Write(UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion);
			writer.WriteObjectEnd();

			Post(EnumList.eWEBCOMM.ITEM_VIPREWARDLIST, strWeb);
		}
	}
}
