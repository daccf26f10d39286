using System;
using System.Collections.Generic;
using UnityEngine;

namespace Network_Web
{
	/// <summary>
	/// What m_nHelpAndBoastSend holds while a social message is on its way; the send result
	/// (Utility.KakaoCallbackDelegate) reads it back to say what was sent.
	/// </summary>
	public enum eNotiPopup_Type
	{
		PVP_INVITE = 4,
	}

	/// <summary>
	/// The player's friends: game friends, friends of the social account, those still to invite,
	/// and the requests that fill each list. A request keeps the screen's callback; the reply
	/// parser fills the list and calls RequestEnd, which hands on to that callback.
	/// </summary>
	public partial class Net_FriendManagement
	{
		private static Net_FriendManagement pInstance = null;

		public static Net_FriendManagement GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new Net_FriendManagement();
			}
			return pInstance;
		}

		/// <summary>The kind of a friend in the invite lists (ModeFriendListManager.eFRIEND_).</summary>
		public static class UserSocialType
		{
			public const ModeFriendListManager.eFRIEND_ _Kakao = ModeFriendListManager.eFRIEND_.KAKAO;
		}

		/// <summary>What a friend fields in a PvP match, and whether the friend can be invited now.</summary>
		public struct ST_PVP_INFO
		{
			public bool bLogin;
			public bool bInviteFlag;
			public int nTeamPow;
			public int pitcher1;
			public int pitcherLv;
			public int batter4;
			public int batterLv;
		}

		/// <summary>A friend of any list: the game account, the social account, and the state of invites and gifts.</summary>
		public struct ST_FRIEND_DATA
		{
			public int nUserIndex;
			public string strUserName;
			public int nUserGrade;
			public int nTeamIndex;
			public int nStadiumLevel;
			public int nLastConnTime;
			public int nSort;
			public string strKakaoID;
			public string strKakaoName;
			public string urlKakaoPhoto;
			public string strFBMessageID;
			public bool bKakaoFriend;
			public bool bMagumagu2013;
			public bool bDeviceSupport;
			public bool bBlocked;
			public bool bInvited;
			public bool bSelected;
			public bool bSocialPoint;
			public bool bPush;
			public int nGoal1;
			public int nGoal2;
			public int nGoal3;
			public ST_PVP_INFO stPvpInfo;
		}

		/// <summary>A reward for inviting social friends, given at a count of invites.</summary>
		public struct ST_FACEBOOK_REWARD
		{
		}

		/// <summary>A friend request received (with its id) or a player recommended as a friend.</summary>
		public struct ST_REQ_FRIEND_DATA
		{
			public int nRequestID;
			public int nUserIndex;
			public string strGameName;
			public string strKakaoID;
		}

		/// <summary>A friend whose stadium can be explored.</summary>
		public struct ST_FRIEND_STADIUM_DATA
		{
			public int UserIndex;
		}

		/// <summary>
		/// The friends of the social account, asked for a page at a time (FRIEND_KAKAO_FRIEND_INFO
		/// sends m_nPage). Once the last page is in, the list is final and a new request answers at
		/// once from it.
		/// </summary>
		public class ST_KAKAO_FRIEND_REQ
		{
			public int m_nPage = 0;
			private bool m_bDone = false;
			private Action m_onFirst = null;
			private Action m_onNext = null;

			/// <summary>
			/// bReset starts the list over. onFirst is called when the page that arrives is the
			/// first, onNext when it adds to pages already shown; either may be null.
			/// </summary>
			public void RequestData(bool bReset, Action onFirst, Action onNext)
			{
				if (bReset)
				{
					m_nPage = 0;
					m_bDone = false;
					Net_FriendManagement.GetInstance().m_listKakaoFriendData.Clear();
				}
				m_onFirst = onFirst;
				m_onNext = onNext;
				if (m_bDone)
				{
					CallBack(m_nPage <= 1);
					return;
				}
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_KAKAO_FRIEND_INFO);
			}

			public bool isDone()
			{
				return m_bDone;
			}

			/// <summary>A page has been added to m_listKakaoFriendData; bLastPage when no more follow.</summary>
			public void RequestEnd(bool bLastPage)
			{
				m_nPage++;
				m_bDone = bLastPage;
				CallBack(m_nPage == 1);
			}

			private void CallBack(bool bFirstPage)
			{
				Action onDone = bFirstPage ? (m_onFirst ?? m_onNext) : (m_onNext ?? m_onFirst);
				m_onFirst = null;
				m_onNext = null;
				if (onDone != null)
				{
					onDone();
				}
			}
		}

		/// <summary>The social friends not yet playing, to invite (m_listNonMG2UserData).</summary>
		public class ST_KAKAO_INVITE_REQ
		{
			public void RequestStart()
			{
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_KAKAO_INVITE_INFO);
			}
		}

		/// <summary>Friend requests received and players recommended as friends.</summary>
		public class ST_REQUEST_FRIEND_RECOMMANDS
		{
			public List<ST_REQ_FRIEND_DATA> m_listRecvReqFriend = new List<ST_REQ_FRIEND_DATA>();
			public List<ST_REQ_FRIEND_DATA> m_listRecommFriend = new List<ST_REQ_FRIEND_DATA>();
			private Action m_onDone = null;

			public void RequestData(Action onDone)
			{
				m_onDone = onDone;
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST);
			}

			public void RequestEnd()
			{
				Action onDone = m_onDone;
				m_onDone = null;
				if (onDone != null)
				{
					onDone();
				}
			}
		}

		/// <summary>The player's stadium level and the friends' stadiums to explore.</summary>
		public class ST_STADIUM_INFO
		{
			public int nStadiumLevel = 0;
			public List<ST_FRIEND_STADIUM_DATA> listFriendStadiumData = new List<ST_FRIEND_STADIUM_DATA>();
			/// <summary>Friends whose stadium has not been explored yet.</summary>
			public List<int> listExploreData = new List<int>();
			private Action m_onDone = null;

			public void RequestData(Action onDone)
			{
				m_onDone = onDone;
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_STADIUMBASICINFO);
			}

			/// <summary>Asks for the stadium level only (nStadiumLevel), as the achievements need it.</summary>
			public void RequestStadiumLevel()
			{
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_STADIUMLEVELINFO);
			}

			public void RequestEnd()
			{
				Action onDone = m_onDone;
				m_onDone = null;
				if (onDone != null)
				{
					onDone();
				}
			}
		}

		/// <summary>Friends from the other social network and the invites sent there.</summary>
		public class ST_FACEBOOK_INFO
		{
			public List<ST_FRIEND_DATA> m_listFBFriend = new List<ST_FRIEND_DATA>();
			/// <summary>The ids the last invite went to, comma separated, as FACEBOOK_INVITE sends them.</summary>
			public string m_strFBInvitedFriends = string.Empty;

			public void RequestStart()
			{
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FACEBOOK_INFO);
			}

			/// <summary>
			/// After the invite dialog: on success the invited ids are reported to the server; a
			/// failed or cancelled invite reports nothing.
			/// </summary>
			public void SendInvitedFriend(SeldeTraAccount.SeldeTraAccountEventType eResult)
			{
				m_strFBInvitedFriends = string.Empty;
				if (eResult != SeldeTraAccount.SeldeTraAccountEventType.InviteFriend_forFB_Success)
				{
					return;
				}
				SeldeTraAccount.SeldeTraAccountInviteFriendList pInvited = SeldeTraAccount.SeldeTraAccountManager.GetInstance().InviteFriendsList;
				if (pInvited == null || pInvited.InviteFriendIds.Count == 0)
				{
					return;
				}
				m_strFBInvitedFriends = string.Join(",", pInvited.InviteFriendIds.ToArray());
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FACEBOOK_INVITE);
			}
		}

		public List<ST_FRIEND_DATA> m_listGameFriendData = new List<ST_FRIEND_DATA>();
		public List<ST_FRIEND_DATA> m_listKakaoFriendData = new List<ST_FRIEND_DATA>();
		/// <summary>Friends of the social account who do not play yet.</summary>
		public List<ST_FRIEND_DATA> m_listNonMG2UserData = new List<ST_FRIEND_DATA>();
		/// <summary>Indexes into m_listGameFriendData of the friends a social point goes to.</summary>
		public List<int> m_sendGameFriend = new List<int>();
		public ST_KAKAO_FRIEND_REQ m_stKakaoFriendReq = new ST_KAKAO_FRIEND_REQ();
		public ST_KAKAO_INVITE_REQ m_stKakaoInviteReq = new ST_KAKAO_INVITE_REQ();
		public ST_REQUEST_FRIEND_RECOMMANDS m_stRequestFriendRecommands = new ST_REQUEST_FRIEND_RECOMMANDS();
		public ST_STADIUM_INFO m_stStadiumInfo = new ST_STADIUM_INFO();
		public ST_FACEBOOK_INFO m_stFacebookInfo = new ST_FACEBOOK_INFO();

		/// <summary>
		/// Opens the friend management: asks for the game friends (FRIEND_MAGUUSERLIST, first page
		/// when sent from outside the menu); its reply moves to the menu. The caller's busy
		/// indicator stays on until then.
		/// </summary>
		public void GoToFriendManagementMenu()
		{
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_MAGUUSERLIST);
		}

		/// <summary>
		/// Reloads the players this device has sent friend requests to, kept in PlayerPrefs
		/// "FriendList" as account indexes separated by '/'.
		/// </summary>
		public void LoadRequestFriendSendList()
		{
			Net_Data pNetData = Net_Data.GetInstance();
			pNetData.m_strFriendReqList = PlayerPrefs.GetString("FriendList");
			if (pNetData.m_stClientFriendReqList == null)
			{
				pNetData.m_stClientFriendReqList = new List<Net_Data.ST_GAME_REQ_FRIEND>();
			}
			else
			{
				pNetData.m_stClientFriendReqList.Clear();
			}

			string[] arrIdx = pNetData.m_strFriendReqList.Split('/');
			for (int i = 0; i < arrIdx.Length; i++)
			{
				int nIdx;
				if (int.TryParse(arrIdx[i], out nIdx))
				{
					Net_Data.ST_GAME_REQ_FRIEND st = new Net_Data.ST_GAME_REQ_FRIEND();
					st.idx = nIdx;
					pNetData.m_stClientFriendReqList.Add(st);
				}
			}
		}
	}
}
