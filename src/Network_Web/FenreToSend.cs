/*
 * Sends two ranking requests to the web server, each with a JSON body that StartPost begins, and
 * parses the replies into FenreToData. Each request stores its result callback in a field. The
 * matching receive handler reads that field, clears it and calls the callback once, so a second
 * call made before the reply replaces the first callback. The global request also records its
 * mode, which chooses the FenreToData slot the reply is written into.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BpJsonUnity;
using LitJson;

namespace Network_Web
{
	/// <summary>
	/// Asks the ranking for the player's place and the friends' scores, and stores the replies in
	/// FenreToData. Each request names the mode and a page (-1 for the one around the player) and
	/// goes to the web server of Game_Setting; the callback gets the reply's "value" (0 is success,
	/// -1 when no reply came).
	/// </summary>
	public class FenreToSend
	{
		/// <summary>
		/// Created on the first GetInstance call and reused after that.
		/// </summary>
		private static FenreToSend pInstance = null;

		public static FenreToSend GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new FenreToSend();
			}
			return pInstance;
		}

		private Action<int> m_onGlobalInfo = null;
		private Action<int> m_onFriendList = null;
		/// <summary>
		/// Set by each global request and read by RecvGlobalInfo as the index into m_stGlobalInfo.
		/// </summary>
		private FenreToData.MARBLERANK_MODE m_eGlobalMode = FenreToData.MARBLERANK_MODE.NONE;

		public void Web_MarblePost_GlobalInfo(FenreToData.MARBLERANK_MODE eMode, int nPage, Action<int> onResult)
		{
			m_eGlobalMode = eMode;
			m_onGlobalInfo = onResult;
			StringBuilder sb = new StringBuilder();
			// StartPost leaves the JSON object open. Each caller adds its own properties, closes
			// the object and then sends the body.
			JsonWriter writer = StartPost(sb, eMode, nPage);
			writer.WriteObjectEnd();
			WWWNetworkManager.GetInstance().BeginRequest(Game_Setting.Get_WebServerUrl() + "marble/globalinfo", sb.ToString(), RecvGlobalInfo, true);
		}

		public void Web_MarblePost_FriendList(List<string> listFriendID, FenreToData.MARBLERANK_MODE eMode, int nPage, Action<int> onResult)
		{
			m_onFriendList = onResult;
			StringBuilder sb = new StringBuilder();
			JsonWriter writer = StartPost(sb, eMode, nPage);
			// The friends array holds the given IDs in list order. An empty list sends an empty
			// array.
			writer.WritePropertyName("friends");
			writer.WriteArrayStart();
			foreach (string strID in listFriendID)
			{
				writer.Write(strID);
			}
			writer.WriteArrayEnd();
			writer.WriteObjectEnd();
			WWWNetworkManager.GetInstance().BeginRequest(Game_Setting.Get_WebServerUrl() + "marble/friendlist", sb.ToString(), RecvFriendList, true);
		}

		private JsonWriter StartPost(StringBuilder sb, FenreToData.MARBLERANK_MODE eMode, int nPage)
		{
			// Every body starts with channelUserId from the login data, mode as its integer value,
			// and page.
			JsonWriter writer = new JsonWriter(sb);
			writer.WriteObjectStart();
			writer.WritePropertyName("channelUserId");
			writer.Write(Net_Data.GetInstance().m_nLoginData.sns_idx);
			writer.WritePropertyName("mode");
			writer.Write((int)eMode);
			writer.WritePropertyName("page");
			writer.Write(nPage);
			return writer;
		}

		/// <summary>
		/// {"value":0,"rank":..,"score":..,"totalMember":..,"lastSeasonReward":[..],
		/// "rankEndUtcTimeStamp":..,"serverUtcTimeStamp":..,"scoreList":[user..]}
		/// </summary>
		private void RecvGlobalInfo(eWWWNetworkResult eResult, string strMessage, string strError, EnumList.eWEBCOMM eType)
		{
			JSonUnity json;
			// Parsing runs only for value 0. Any other value, including the -1 from ReadResult,
			// goes straight to the callback.
			int nResult = ReadResult(eResult, strMessage, out json);
			if (nResult == 0)
			{
				FenreToData pData = FenreToData.GetInstance();
				// The mode recorded at request time chooses which global info entry this reply
				// updates.
				FenreToData.MARBLE_GLOBAL_INFO info = pData.m_stGlobalInfo[(int)m_eGlobalMode];
				// long.Parse throws when a key is missing or not numeric, and then the callback is
				// never reached.
				info.rank = long.Parse(json.GetValueWithKey("rank"));
				info.score = long.Parse(json.GetValueWithKey("score"));
				info.totalMember = long.Parse(json.GetValueWithKey("totalMember"));
				// The reward and score lists are cleared and refilled, so they hold only this
				// reply's entries. A missing array leaves them empty.
				info.lastSeasonReward.Clear();
				JSonUnityArray arrReward = json.GetArrayWithKey("lastSeasonReward");
				for (int i = 0; arrReward != null && i < arrReward.Count; i++)
				{
					info.lastSeasonReward.Add(arrReward.GetValueWithIndex(i));
				}

				pData.m_stTotalUserList.rankEndUtcTimeStamp = long.Parse(json.GetValueWithKey("rankEndUtcTimeStamp"));
				pData.m_stTotalUserList.serverUtcTimeStamp = long.Parse(json.GetValueWithKey("serverUtcTimeStamp"));
				pData.m_stTotalUserList.stScorelist.Clear();
				JSonUnityArray arrUser = json.GetArrayWithKey("scoreList");
				for (int i = 0; arrUser != null && i < arrUser.Count; i++)
				{
					pData.m_stTotalUserList.stScorelist.Add(ReadUser(arrUser.GetObjectWithIndex(i)));
				}
			}
			// The callback is taken and cleared before it is called, so a new request started from
			// inside the callback keeps its own new handler.
			Action<int> onResult = m_onGlobalInfo;
			m_onGlobalInfo = null;
			if (onResult != null)
			{
				onResult(nResult);
			}
		}

		/// <summary>{"value":0,"scoreList":[user..]}: each friend's score, added to the friends' ranking.</summary>
		private void RecvFriendList(eWWWNetworkResult eResult, string strMessage, string strError, EnumList.eWEBCOMM eType)
		{
			JSonUnity json;
			int nResult = ReadResult(eResult, strMessage, out json);
			if (nResult == 0)
			{
				JSonUnityArray arrUser = json.GetArrayWithKey("scoreList");
				for (int i = 0; arrUser != null && i < arrUser.Count; i++)
				{
					// Each user is passed to SetFriendScore one at a time. Nothing is cleared
					// first here.
					FenreToData.GetInstance().SetFriendScore(ReadUser(arrUser.GetObjectWithIndex(i)));
				}
			}
			Action<int> onResult = m_onFriendList;
			m_onFriendList = null;
			if (onResult != null)
			{
				onResult(nResult);
			}
		}

		private int ReadResult(eWWWNetworkResult eResult, string strMessage, out JSonUnity json)
		{
			json = null;
			// A transport failure returns -1 and leaves json null.
			if (eResult != eWWWNetworkResult.RESULT_OK)
			{
				return -1;
			}
			json = new JSonUnity(strMessage);
			int nValue;
			// A JSON error or a non-integer value also returns -1, so the callback cannot tell
			// this case apart from a transport failure.
			if (!string.IsNullOrEmpty(json.GetError()) || !int.TryParse(json.GetValueWithKey("value"), out nValue))
			{
				return -1;
			}
			return nValue;
		}

		/// <summary>{"rank":..,"channelUserId":..,"nickName":..,"profileUrl":..,"score":..,"ticketPresentRejectFlag":true|false}</summary>
		private FenreToData.MARBLE_SCOREUSER_DATA ReadUser(JSonUnityObject userJson)
		{
			FenreToData.MARBLE_SCOREUSER_DATA user = new FenreToData.MARBLE_SCOREUSER_DATA();
			// rank and score are read with int.Parse and long.Parse, which throw on input that is
			// not numeric.
			user.rankindex = int.Parse(userJson.GetValueWithKey("rank"));
			user.channelUserId = userJson.GetValueWithKey("channelUserId");
			user.nickName = userJson.GetValueWithKey("nickName");
			user.profileUrl = userJson.GetValueWithKey("profileUrl");
			user.score = long.Parse(userJson.GetValueWithKey("score"));
			// Only the exact string "true" sets the flag; any other value leaves it false.
			user.ticketPresentRejectFlag = userJson.GetValueWithKey("ticketPresentRejectFlag") == "true";
			return user;
		}
	}
}
